/*
 * Holds one studio's registry, contact, credential and configuration values. Most values are
 * paired with a dirty flag that their setter raises only when a differing value is assigned;
 * Changed ORs those flags and Reset lowers them. The trademark, password and lock periods,
 * GestioneStudio, the paths and the configuration description are stored without any flag.
 * FromStudioDataTable builds an instance from a single data row through the setters, so loaded
 * values that differ from the defaults come back already flagged. Clone copies fields directly,
 * and Initialize copies public properties by reflection from another instance with the same ID.
 */
using System;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for Studio.
	/// </summary>
    [Serializable]
	public class Studio : ICloneable
	{
		/// <summary>
		/// Members start at 1, so default(TipoContabilita), which is 0, matches neither of them.
		/// </summary>
		public enum TipoContabilita
		{
			Ordinaria = 1 ,
			Professionisti = 2
		}

		#region Fields
		bool _idChanged;
		/// <summary>
		/// The constructor writes this field directly, so a new studio's IDChanged stays false.
		/// Only a later differing assignment through ID raises the flag.
		/// </summary>
		string _id = String.Empty;
        
        /// <summary>
        /// Trademark has no Changed flag: setting it never marks the studio as changed.
        /// </summary>
        char _trademark;

		/// <summary>
		/// Backs StudioType. It is compared as an int, so setting the same number leaves its flag
		/// down.
		/// </summary>
		int _idStudioType;
		bool _idStudioTypeChanged;

		bool _nameChanged;
		string _name = String.Empty;

		bool _pivaChanged;
		string _piva = String.Empty;

		bool _codfiscChanged;
		string _codfisc = String.Empty;

		bool _studioLegalAddrChanged;
		string _studioLegalAddr = String.Empty;

		bool _LocalitaChanged;
		string _Localita = String.Empty;

		bool _studioOpeAddrChanged;
		string _studioOpeAddr = String.Empty;

		bool _telChanged;
		string _tel = String.Empty;

		bool _faxChanged;
		string _fax = String.Empty;

		bool _emailChanged;
		string _email = String.Empty;

		/// <summary>
		/// Bool fields follow the same pattern: the flag is raised only when the value flips, such
		/// as AdvEnabled going from false to true. Flipping the value back does not lower the flag.
		/// </summary>
		bool _advEnabled;
		bool _advEnabledChanged;

		/// <summary>
		/// Derived from WebSite and has no field of its own. It is true for any non-null, non-empty
		/// text, so even a single space counts. Because it has no setter, Initialize skips it.
		/// </summary>
		public bool StudioConProprioSito 
		{
			get {return !string.IsNullOrEmpty ( WebSite );}
		}
		bool _webChanged;
		string _web = String.Empty;

		bool _privacy;
		bool _privacyChanged;
		
		
		bool _costres;
		bool _costresChanged;

		bool _intranet;
		bool _intranetChanged;

		bool _archiveWeb;
		bool _archiveWebChanged;
	
		
		/// <summary>
		/// Each credential string uses the same compare-then-flag pattern, and each of their flags
		/// is part of Changed and cleared by Reset.
		/// </summary>
		bool _FiscoUserNameChanged;
		string _FiscoUserName = string.Empty;

		
		bool _FiscoPwdChanged;
		string _FiscoPwd = string.Empty;

		
		bool _GallevexUserNameChanged;
		string _GallevexUserName = string.Empty;

		
		bool _GallevexPwdChanged;
		string _GallevexPwd = String.Empty;
		#endregion

		#region Constructors
		/// <summary>
		/// Stores pID without raising IDChanged, so a freshly built studio reports Changed as
		/// false. A null pID is accepted, but it makes Initialize copy nothing into this instance.
		/// </summary>
		public Studio(string pID)
		{
			_id = pID;
		}
		#endregion

		#region Propert
		public string FiscoUserName
		{
			get { return _FiscoUserName; }
			set
			{
				// The string != operator compares content, so assigning equal text leaves the flag
				// down. Assigning null over the empty default raises the flag.
				if(value != _FiscoUserName)
				{
					_FiscoUserName = value;
					_FiscoUserNameChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if FiscoUserName has been changed
		/// </summary>
		public bool FiscoUserNameChanged
		{
			get { return _FiscoUserNameChanged; }
		}
		public string FiscoPwd
		{
			get { return _FiscoPwd; }
			set
			{
				if(value != _FiscoPwd)
				{
					_FiscoPwd = value;
					_FiscoPwdChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if FiscoPwd has been changed
		/// </summary>
		public bool FiscoPwdChanged
		{
			get { return _FiscoPwdChanged; }
		}
		public string GallevexUserName
		{
			get { return _GallevexUserName; }
			set
			{
				if(value != _GallevexUserName)
				{
					_GallevexUserName = value;
					_GallevexUserNameChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if GallevexUserName has been changed
		/// </summary>
		public bool GallevexUserNameChanged
		{
			get { return _GallevexUserNameChanged; }
		}
		public string GallevexPwd
		{
			get { return _GallevexPwd; }
			set
			{
				if(value != _GallevexPwd)
				{
					_GallevexPwd = value;
					_GallevexPwdChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if GallevexPwd has been changed
		/// </summary>
		public bool GallevexPwdChanged
		{
			get { return _GallevexPwdChanged; }
		}
		
		public string ID
		{
			get { return _id; }
			set 
			{
				// Changing the ID after construction raises IDChanged. It also decides whether
				// Initialize copies anything, since Initialize requires both IDs to match.
				if(value != _id)
				{
					_id = value;
					_idChanged = true;
				}
			}
		}

		public char Trademark
		{
			get { return _trademark; }
			set 
			{
				if ( value != _trademark )
				{
					_trademark = value;
					//Non dovrebbe servire un nuovo flag in quanto quando si crea lo studio questo è impostato a NO, e viene 
					//variato solo dal via di avanzata. A quell'ora _idChanged+_trademarkChanged sono già diventati true a causa della
					//creazione e quindi non influiscono più sulla creazione
				}
			}
		}

		
		/// <summary>
		/// Check if Id has been changed
		/// </summary>
		public bool IDChanged
		{
			get {return _idChanged;}
		}

		// Impostare da codice se eseguire la procedura di inizializzazione dell'emittente fattura alla creazione dello studio
		bool m_AutomaticInvoiceIssuerAtStudioCreation;
		/// <summary>
		/// A plain switch with no flag. Clone and Initialize both carry its value to the target
		/// studio.
		/// </summary>
		public bool AutomaticInvoiceIssuerAtStudioCreation
		{
			get {return m_AutomaticInvoiceIssuerAtStudioCreation;}
			set {m_AutomaticInvoiceIssuerAtStudioCreation = value;}
		}

		/// <summary>
		/// FromStudioDataTable fills this from an int column. Any value other than 0 raises the
		/// flag on load.
		/// </summary>
		public int StudioType
		{
			get {return _idStudioType;}
			set 
			{
				if(value != _idStudioType)
				{
					_idStudioType = value;
					_idStudioTypeChanged = true;
				}
			}
		}
		public bool StudioTypeChanged
		{
			get {return _idStudioTypeChanged;}
		}

		public string Name
		{
			get {return _name;}
			set 
			{
				if(value != _name)
				{
					_name = value;
					_nameChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Name has been changed
		/// </summary>
		public bool NameChanged
		{
			get {return _nameChanged;}
		}

		public string PIVA
		{
			get {return _piva;}
			set 
			{
				if(value != _piva)
				{
					_piva = value;
					_pivaChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if PIVA has been changed
		/// </summary>
		public bool PIVAChanged
		{
			get {return _pivaChanged;}
		}

		public string CodiceFiscale
		{
			get {return _codfisc;}
			set 
			{
				if(value != _codfisc)
				{
					_codfisc = value;
					_codfiscChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if CodiceFiscale has been changed
		/// </summary>
		public bool CodiceFiscaleChanged
		{
			get {return _codfiscChanged;}
		}

		public string StudioLegalAddress
		{
			get {return _studioLegalAddr;}
			set 
			{
				if(value != _studioLegalAddr)
				{
					_studioLegalAddr = value;
					_studioLegalAddrChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if IndirizzoSedeLegale has been changed
		/// </summary>
		public bool StudioLegalAddressChanged
		{
			get {return _studioLegalAddrChanged;}
		}
		public string Localita
		{
			get {return _Localita;}
			set 
			{
				if(value != _Localita)
				{
					_Localita = value;
					_LocalitaChanged = true;
				}
			}
		}
		
		public bool LocalitaChanged
		{
			get {return _LocalitaChanged;}
		}
		public string StudioOpeAddress
		{
			get {return _studioOpeAddr;}
			set 
			{
				if(value != _studioOpeAddr)
				{
					_studioOpeAddr = value;
					_studioOpeAddrChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if IndirizzoSedeOperativa has been changed
		/// </summary>
		public bool StudioOpeAddressChanged
		{
			get {return _studioOpeAddrChanged;}
		}

		public string Telephone
		{
			get {return _tel;}
			set 
			{
				if(value != _tel)
				{
					_tel = value;
					_telChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Tel has been changed
		/// </summary>
		public bool TelephoneChanged
		{
			get {return _telChanged;}
		}

		public string Fax
		{
			get {return _fax;}
			set 
			{
				if(value != _fax)
				{
					_fax = value;
					_faxChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Fax has been changed
		/// </summary>
		public bool FaxChanged
		{
			get {return _faxChanged;}
		}

		public string Email
		{
			get {return _email;}
			set 
			{
				if(value != _email)
				{
					_email = value;
					_emailChanged = true;
				}
			}
		}

		/// <summary>
		/// Setting this bool to the opposite value raises AdvEnabledChanged. Setting it back to the
		/// original value leaves the flag raised.
		/// </summary>
		public bool AdvEnabled
		{
			get { return _advEnabled; }
			set
			{
				if( value != _advEnabled )
				{
					_advEnabled = value;
					_advEnabledChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Adv Enabled has been changed
		/// </summary>
		public bool AdvEnabledChanged
		{
			get { return _advEnabledChanged; }
		}
		/// <summary>
		/// Check if Email has been changed
		/// </summary>
		public bool EmailChanged
		{
			get {return _emailChanged;}
		}

		/// <summary>
		/// Also drives StudioConProprioSito, so assigning null or empty text here makes that
		/// property false.
		/// </summary>
		public string WebSite
		{
			get {return _web;}
			set 
			{
				if(value != _web)
				{
					_web = value;
					_webChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if WebSite has been changed
		/// </summary>
		public bool WebSiteChanged
		{
			get {return _webChanged;}
		}

		public bool PrivacyActivate
		{
			get {return _privacy;}
			set 
			{
				if(value != _privacy)
				{
					_privacy = value;
					_privacyChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if PrivacyActivate has been changed
		/// </summary>
		public bool PrivacyActivateChanged
		{
			get {return _privacyChanged;}
		}



		/// <summary>
		/// The three period values are compared before they are assigned but raise no flag, so they
		/// never affect Changed. Clone copies all three.
		/// </summary>
		int  _pwdExpirePeriod;
		public int  PwdExpirePeriod
		{
			get { return _pwdExpirePeriod; }
			set 
			{
				if ( _pwdExpirePeriod != value )
				{
					_pwdExpirePeriod = value;
				}
			}
		}

		int _pwdExpiringWarningPeriod ;
		public int  PwdExpiringWarningPeriod
		{
			get { return _pwdExpiringWarningPeriod; }
			set 
			{
				if ( _pwdExpiringWarningPeriod != value )
				{
					_pwdExpiringWarningPeriod = value;
				}
			}
		}

		int _lockByInactivityPeriod;
		public int  LockPeriod
		{
			get { return _lockByInactivityPeriod; }
			set 
			{
				if ( _lockByInactivityPeriod != value )
				{
					_lockByInactivityPeriod = value;
				}
			}
		}

		/// <summary>
		/// This and the path properties below are plain values with no change tracking.
		/// </summary>
		bool _gestioneStudio;
		public bool GestioneStudio
		{
			get { return _gestioneStudio; }
			set { _gestioneStudio = value; }
		}

		
		#region Path
		/// <summary>
		/// Plain storage: assignments never raise a flag and null is accepted. FromStudioDataTable
		/// can store null here, because as string yields null for a DBNull cell.
		/// </summary>
		string _pathAnag = string.Empty;
		public string PathAnag
		{
			get { return _pathAnag; }
			set { _pathAnag = value; }
		}

		string _pathComuni = string.Empty;
		public string PathComuni
		{
			get { return _pathComuni; }
			set { _pathComuni = value; }
		}

		string _pathTabelle = string.Empty;
		public string PathTabelle
		{
			get { return _pathTabelle; }
			set { _pathTabelle = value; }
		}

		string _pathTemp = string.Empty;
		public string PathTemp
		{
			get { return _pathTemp; }
			set { _pathTemp = value; }
		}

		string _pathJobSpool = string.Empty;
		public string PathJobSpool
		{
			get { return _pathJobSpool; }
			set { _pathJobSpool = value; }
		}

		string _pathCondivisi = string.Empty;
		public string PathCondivisi
		{
			get { return _pathCondivisi; }
			set { _pathCondivisi = value; }
		}

		string _pathDicTelem = string.Empty;
		public string PathDicTelem
		{
			get { return _pathDicTelem; }
			set { _pathDicTelem = value; }
		}

		string _pathSis = string.Empty;
		public string PathSis
		{
			get { return _pathSis; }
			set { _pathSis = value; }
		}

		string _ConfigurationDescription = string.Empty;
		public string ConfigurationDescription
		{
			get { return _ConfigurationDescription; }
			set { _ConfigurationDescription = value; }
		}
		#endregion

		/// <summary>
		/// Has no initializer, so it starts as null rather than empty text. Assigning empty text
		/// therefore counts as a change and raises the flag.
		/// </summary>
		string m_Pwdstudio;
		bool m_PwdstudioChanged;
		public string Pwdstudio
		{
			get { return m_Pwdstudio; }
			set
			{
				if ( value != m_Pwdstudio )
				{
					m_Pwdstudio = value;
					m_PwdstudioChanged = true;
				}
			}
		}
		public bool PwdstudioChanged
		{
			get { return m_PwdstudioChanged; }
		}

        /// <summary>
        /// Starts at 0. FromStudioDataTable substitutes 40 for a DBNull cell; since 40 differs from
        /// 0, loading such a row raises MaxjobspoolChanged.
        /// </summary>
        int m_maxjobspool;
        bool m_maxjobspoolChanged;
        public int Maxjobspool
        {
            get { return m_maxjobspool; }
            set
            {
                if (value != m_maxjobspool)
                {
                    m_maxjobspool = value;
                    m_maxjobspoolChanged = true;
                }
            }
        }
        public bool MaxjobspoolChanged
        {
            get { return m_maxjobspoolChanged; }
        }

		/// <summary>
		/// Starts with the same text that FromStudioDataTable substitutes for a DBNull cell. A row
		/// with no value therefore leaves TipoaccessoChanged down.
		/// </summary>
		string m_tipoaccesso = "L";
		bool m_tipoaccessoChanged;
		public string Tipoaccesso
		{
			get { return m_tipoaccesso; }
			set
			{
				if ( value != m_tipoaccesso )
				{
					m_tipoaccesso = value;
					m_tipoaccessoChanged = true;
				}
			}
		}
		public bool TipoaccessoChanged
		{
			get { return m_tipoaccessoChanged; }
		}

		/// <summary>
		/// Starts with the same text that FromStudioDataTable uses as its DBNull fallback, so a
		/// null cell leaves GuidaopChanged down.
		/// </summary>
		string m_guidaop = "I";
		bool m_guidaopChanged;
		public string Guidaop
		{
			get { return m_guidaop; }
			set
			{
				if ( value != m_guidaop )
				{
					m_guidaop = value;
					m_guidaopChanged = true;
				}
			}
		}
		public bool GuidaopChanged
		{
			get { return m_guidaopChanged; }
		}

		/// <summary>
		/// Starts false, which matches the DBNull fallback in FromStudioDataTable, so a null cell
		/// leaves DisablehelpChanged down.
		/// </summary>
		bool m_disablehelp;
		bool m_disablehelpChanged;
		public bool Disablehelp
		{
			get { return m_disablehelp; }
			set
			{
				if ( value != m_disablehelp )
				{
					m_disablehelp = value;
					m_disablehelpChanged = true;
				}
			}
		}
		public bool DisablehelpChanged
		{
			get { return m_disablehelpChanged; }
		}


		#endregion

		#region Methods
		/// <summary>
		/// Check if any property of the class has been changed
		/// </summary>
		public bool Changed
		{
			// The untracked flags are left out, so a change to only those reports false here.
			get{return (
						_idChanged || 
						_idStudioTypeChanged || 
						_nameChanged || 
						_pivaChanged || 
						_codfiscChanged || 
						_studioLegalAddrChanged ||
						_LocalitaChanged ||
						_studioOpeAddrChanged || 
						_telChanged || 
						_faxChanged || 
						_emailChanged || 
						_advEnabledChanged || 
                        _webChanged || 
						_privacyChanged || 
						_FiscoUserNameChanged || 
						_FiscoPwdChanged || 
						_GallevexUserNameChanged || 
						_GallevexPwdChanged || 
						m_PwdstudioChanged ||
                        m_maxjobspoolChanged ||
						m_tipoaccessoChanged ||
						m_guidaopChanged ||
						m_disablehelpChanged
					);
			}
		}

		/// <summary>
		/// Lowers every flag that Changed reads and leaves all values as they are, so Changed is
		/// false afterwards. For example, calling Reset right after FromStudioDataTable makes the
		/// loaded studio read as unchanged while it keeps the loaded values.
		/// </summary>
		public void Reset()
		{
            _idChanged = false;
			_nameChanged = false;
            _pivaChanged = false;
			_codfiscChanged = false;
            _studioLegalAddrChanged = false;
			_LocalitaChanged = false;
			_studioOpeAddrChanged = false;
            _telChanged = false;
			_faxChanged = false;
            _emailChanged = false;
			_webChanged = false;
            _privacyChanged = false;
			_idStudioTypeChanged = false;
			_costresChanged = false;
			_intranetChanged = false;
			_archiveWebChanged = false;
			_advEnabledChanged = false;
			_FiscoUserNameChanged = false;
			_FiscoPwdChanged = false;
			_GallevexUserNameChanged = false;
			_GallevexPwdChanged = false;
			m_PwdstudioChanged = false;
            m_maxjobspoolChanged = false;
			m_tipoaccessoChanged = false;
			m_guidaopChanged = false;
			m_disablehelpChanged = false;
		}

		// ICloneable Implementation
		public object Clone()
		{
			// The constructor takes the ID without raising a flag, which is why the flag is copied
			// explicitly on the next line. All later fields are written directly rather than
			// through setters, so flags come across exactly as they are instead of being raised.
			Studio s = new Studio(this.ID);
			
			s._idChanged = _idChanged;
			s._trademark = _trademark;
			s._idStudioType = _idStudioType;
			s._idStudioTypeChanged = _idStudioTypeChanged;
			s._Localita = _Localita;
			s._LocalitaChanged = _LocalitaChanged;
			s._advEnabled = _advEnabled;
			s._advEnabledChanged = _advEnabledChanged;
			// Untracked values are copied the same way, so the copy also matches the source in the
			// periods, the paths and the configuration description.
			s._pwdExpirePeriod = _pwdExpirePeriod;
			s._pwdExpiringWarningPeriod = _pwdExpiringWarningPeriod;
			s._lockByInactivityPeriod = _lockByInactivityPeriod;
			s._gestioneStudio = _gestioneStudio;
			s._pathAnag = _pathAnag;
			s._pathComuni = _pathComuni;
			s._pathTabelle = _pathTabelle;
			s._pathTemp = _pathTemp;
			s._pathJobSpool = _pathJobSpool;
			s._pathCondivisi = _pathCondivisi;
			s._pathDicTelem = _pathDicTelem;
			s._pathSis = _pathSis;
			s._ConfigurationDescription = _ConfigurationDescription;
			s.m_AutomaticInvoiceIssuerAtStudioCreation = m_AutomaticInvoiceIssuerAtStudioCreation;
			s._name = _name;
			s._nameChanged = _nameChanged;
			s._piva = _piva;
			s._pivaChanged = _pivaChanged;
			s._codfisc = _codfisc;
			s._codfiscChanged = _codfiscChanged;
			s._studioLegalAddr = _studioLegalAddr;
			s._studioLegalAddrChanged = _studioLegalAddrChanged;
			s._studioOpeAddr = _studioOpeAddr;
			s._studioOpeAddrChanged = _studioOpeAddrChanged;
			s._tel = _tel;
			s._telChanged = _telChanged;
			s._fax = _fax;
			s._faxChanged = _faxChanged;
			s._email = _email;
			s._emailChanged = _emailChanged;
			s._web = _web;
			s._webChanged = _webChanged;
			s._privacy = _privacy;
			s._privacyChanged = _privacyChanged;
			s._FiscoUserName = _FiscoUserName;
			s._FiscoUserNameChanged = _FiscoUserNameChanged;
			s._FiscoPwd = _FiscoPwd;
			s._FiscoPwdChanged = _FiscoPwdChanged;
			s._GallevexUserName = _GallevexUserName;
			s._GallevexUserNameChanged = _GallevexUserNameChanged;
			s._GallevexPwd = _GallevexPwd;
			s._GallevexPwdChanged = _GallevexPwdChanged;

			// Versione 10
			s.m_Pwdstudio = m_Pwdstudio;
			s.m_PwdstudioChanged = m_PwdstudioChanged;
            s.m_maxjobspool = m_maxjobspool;
            s.m_maxjobspoolChanged = m_maxjobspoolChanged;
			s.m_tipoaccesso = m_tipoaccesso;
			s.m_tipoaccessoChanged = m_tipoaccessoChanged;
			s.m_guidaop = m_guidaop;
			s.m_guidaopChanged = m_guidaopChanged;
			s.m_disablehelp = m_disablehelp;
			s.m_disablehelpChanged = m_disablehelpChanged;
			// Strings are immutable, so a later assignment on either studio leaves the other
			// unchanged.
			return s;
		}

		
		public void Initialize( Studio pStudio )
		{
			// pStudio must not be null, because its ID is read before any other check.
			System.Type t = typeof(Studio);

			// Nothing is copied when either ID is null or when the two IDs differ. For example,
			// IDs "10" and "11" leave this studio untouched.
			if ( pStudio.ID != null && this.ID != null )
			{
				if ( this.ID == pStudio.ID )
				{
					// copio tutte le proprietà che non terminano per changed
					System.Reflection.MemberInfo [] l_PropertiesChanged = t.GetProperties();
					// Walks every public property of Studio. Names ending in Changed are skipped,
					// and properties without a setter, such as StudioConProprioSito, fail the
					// CanWrite test below.
					foreach ( System.Reflection.MemberInfo mi in l_PropertiesChanged )
					{
						if ( !mi.Name.ToString().EndsWith("Changed") )
						{
							// Looks the property up again by name on this instance's runtime type
							// before reading and writing through it.
							System.Reflection.PropertyInfo pi = this.GetType().GetProperty( mi.Name.ToString() );

							if ( pi.CanWrite && pi.CanRead )
							{
								// Writes through the public setter, so tracked values that differ
								// raise this object's flags; the flags of pStudio are not copied.
								// If this Name is "A" and pStudio.Name is "B", Name becomes "B"
								// and NameChanged turns true. ID is copied too, but it is already
								// equal, so IDChanged stays as it was.
								pi.SetValue( this, pi.GetValue( pStudio, null ), null );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Throws a plain Exception unless the table has exactly one row, so an empty table and a
		/// two-row table are both rejected.
		/// </summary>
		public static Studio FromStudioDataTable(DataTable pStudioDataTable)
		{
			if(pStudioDataTable.Rows.Count != 1)
			{
				throw new Exception("Provided Table must have 1 row");
			}
			else
			{
				// The ID goes through the constructor, so IDChanged stays false. Every setter
				// below raises its flag whenever the column value differs from the field's
				// default, so a typical loaded studio reports Changed as true until Reset is
				// called.
				Studio s = new Studio(pStudioDataTable.Rows[0]["id"] as string);
				// as string turns DBNull, or any other non-string value, into null. Null differs
				// from the empty default, so the setter stores null and raises the flag.
				s.Name = pStudioDataTable.Rows[0]["denominazione"] as string;
				s.PIVA = pStudioDataTable.Rows[0]["piva"] as string;
				s.CodiceFiscale = pStudioDataTable.Rows[0]["codicefiscale"] as string;
				// A direct cast needs a cell that holds exactly that type. A DBNull cell throws
				// InvalidCastException instead of falling back to a default.
				s.StudioType = (int)pStudioDataTable.Rows[0]["idtipostudio"];
                // Takes the first character of the trademark text. The cell must hold a non-empty
                // string; null throws on the index and empty text throws IndexOutOfRangeException.
                s.Trademark = (pStudioDataTable.Rows[0]["trademark"] as string)[0];
				// Unboxes to bool, so this cell must hold a bool; the flag is raised only when the
				// value is true, since the field starts false.
				s.AdvEnabled = (bool) pStudioDataTable.Rows[0]["pubblicita"]; 
				s.StudioLegalAddress = pStudioDataTable.Rows[0]["indirizzosedelegale"] as string;
				s.StudioOpeAddress = pStudioDataTable.Rows[0]["indirizzosedeoperativa"] as string;
				s.Telephone = pStudioDataTable.Rows[0]["telefono"] as string;
				s.Fax = pStudioDataTable.Rows[0]["fax"] as string;
				s.WebSite = pStudioDataTable.Rows[0]["sitoweb"] as string;
				s.Email = pStudioDataTable.Rows[0]["email"] as string;
				s.PrivacyActivate = (bool)pStudioDataTable.Rows[0]["gestioneprivacy"];
				
				// These two periods are stored without flags, so they have no effect on Changed.
				s.PwdExpirePeriod = (int) pStudioDataTable.Rows[0]["periodovaliditapwd"];
				s.PwdExpiringWarningPeriod = (int) pStudioDataTable.Rows[0]["periodoavvisoscadenzapwd"];

				// Path
				s.PathAnag = pStudioDataTable.Rows[0]["pathanag"] as string;
				s.PathComuni = pStudioDataTable.Rows[0]["pathcomuni"] as string;
				s.PathTabelle = pStudioDataTable.Rows[0]["pathtabelle"] as string;
				s.PathTemp = pStudioDataTable.Rows[0]["pathtemporanei"] as string;
				s.PathJobSpool = pStudioDataTable.Rows[0]["pathjobspool"] as string;
				s.PathCondivisi = pStudioDataTable.Rows[0]["pathcondivisi"] as string;
				s.PathDicTelem = pStudioDataTable.Rows[0]["pathdictelem"] as string;
				// A DBNull cell stores null for PathSis here and for ConfigurationDescription on
				// the next line.
				s.PathSis = pStudioDataTable.Rows[0]["pathsis"] == DBNull.Value ?  null : pStudioDataTable.Rows[0]["pathsis"] as string;
				s.ConfigurationDescription = pStudioDataTable.Rows[0]["descrizioneconfigurazione"] == DBNull.Value ? null : pStudioDataTable.Rows[0]["descrizioneconfigurazione"] as string;

				// From here on, a DBNull cell is replaced by a fallback: empty text, 40, "L", "I"
				// or false. Only the empty text and 40 differ from the field defaults, so a row of
				// nulls flags just Pwdstudio and Maxjobspool.
				s.Pwdstudio = pStudioDataTable.Rows[0]["pwdstudio"] == DBNull.Value ? "" : pStudioDataTable.Rows[0]["pwdstudio"] as string;
                // The int cast unboxes only a non-null int cell. A cell of 25 gives Maxjobspool
                // 25, and a DBNull cell gives 40.
                s.Maxjobspool = pStudioDataTable.Rows[0]["maxjobspool"] == DBNull.Value ? 40 : (int)pStudioDataTable.Rows[0]["maxjobspool"] ;
				s.Tipoaccesso = pStudioDataTable.Rows[0]["tipoaccesso"] == DBNull.Value ? "L" : pStudioDataTable.Rows[0]["tipoaccesso"] as string;
				s.Guidaop = pStudioDataTable.Rows[0]["guidaop"] == DBNull.Value ? "I" : pStudioDataTable.Rows[0]["guidaop"] as string;
				// The bool cast needs a bool cell, while DBNull yields false. A cell of true
				// raises DisablehelpChanged; false, whether from the cell or from the fallback,
				// leaves it down.
				s.Disablehelp = pStudioDataTable.Rows[0]["disablehelp"] == DBNull.Value ? false : (bool) pStudioDataTable.Rows[0]["disablehelp"];

				return s;
			}
		}
		#endregion
	}
}
