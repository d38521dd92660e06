using System;
using System.Data;
using System.Collections;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Rappresenta un operatore.
	/// </summary>
	/// <remarks>
	/// Viene utilizzata per ritornare le informazioni in qualsiasi tabella operator
	/// </remarks>
	[Serializable]
	public class Operator : ICloneable, IEntityWithExtendedInfo, IDisposable
	{
		/// <summary>
		/// Rappresenta l'id univoco dello studio all'intero del quale è definito l'operatore
		/// </summary>
		protected string _studioID = string.Empty;
		/// <summary>
		/// Nome operatore
		/// </summary>
		protected string _username = string.Empty;

		/// <summary>
		/// true se il valore della proprietà StudioId è cambiato.
		/// </summary>
		protected bool _studioIDChanged = false;
		/// <summary>
		/// true se il valore della proprietà Username è cambiato.
		/// </summary>
		protected bool _usernameChanged = false;
		/// <summary>
		/// id della persona di riferimento.
		/// </summary>
		private int _personID = -1;
		/// <summary>
		/// true se il valore della proprietà PersonId è cambiato.
		/// </summary>
		private bool _personIDChanged = false;
		/// <summary>
		/// true se l'account è disabilitato.
		/// </summary>
		protected bool _disabled = false;
		/// <summary>
		/// true se il valore della proprietà Disabled è cambiato.
		/// </summary>
		protected bool _disabledChanged = false;
		/// <summary>
		/// true se l'account è per utenti esterni.
		/// </summary>
		protected bool _esterno = false;
		/// <summary>
		/// true se il valore della proprietà Esterno è cambiato.
		/// </summary>
		protected bool _esternoChanged = false;
		/// <summary>
		/// Periodo di inattivita' superato il quale l'account 
		/// verra' disabilitato
		/// </summary>
		protected int _inactivePeriod = 0;
		/// <summary>
		/// true se il valore della proprietà InactivityPeriod è cambiato.
		/// </summary>
		protected bool _inactivePeriodChanged = false;
		/// <summary>
		/// Data dell'ultimo accesso
		/// </summary>
		protected DateTime _lastLogin = DateTime.MinValue;
		/// <summary>
		/// true se il valore della proprietà LastLogin è cambiato.
		/// </summary>
		protected bool _lastLoginChanged = false;
		/// <summary>
		/// contiene la password relativa all'utente corrente
		/// </summary>
		protected Password _pwd = null;
		/// <summary>
		/// Collezione di profili associati all'op.
		/// </summary>
		protected ProfileCollection _profiles = new ProfileCollection();
		/// <summary>
		/// Flag che indica che la PROPRIETA m_Elenostampe è cambiata
		/// </summary>
		protected bool m_ElencostampeChanged=false;
		/// <summary>
		/// Defaults to "G" on both constructors; a clone copies the value and its change flag as
		/// they stand.
		/// </summary>
		protected string m_Elencostampe="G";
		/// <summary>
		/// Flag che indica che la PROPRIETA ELENCOCODICIPRENOTATI è cambiata
		/// </summary>
		protected bool m_ElencocodiciprenotatiChanged=false;
		/// <summary>
		/// Same "G" default as Elencostampe; it is tracked independently and cleared by Reset.
		/// </summary>
		protected string m_Elencocodiciprenotati="G";

		/// <summary>
		/// Flag che indica che la proprieta' è cambiata
		/// </summary>
		protected bool m_MultiSessioneChanged=false;
		/// <summary>
		/// Indica se l'utente puo' compiere una sessione in multi sessione o no
		/// </summary>
		protected bool m_MultiSessione=true;

		/// <summary>
		/// Metodo responsabile di indicare se un utente è di tipo
		/// amministratore o meno.
		/// </summary>
		public bool IsAdmin
		{
			get
			{
                // The trace context is disposed on every return path, including the early null
                // return.
                using (TraceContext tc = new TraceContext())
                {
                    // Profiles has a public setter that accepts null, so a null collection is
                    // treated as "not an administrator" rather than throwing.
                    if (Profiles == null)
                    {
                        tc.TraceMessage("this.Profiles == null. return false");
                        return false;
                    }

                    foreach (Profile p in this.Profiles)
                    {
                        // The match is exact and case-sensitive: only a profile whose ID is
                        // exactly "ADMIN" counts, and a SYSADMIN profile does not make this true.
                        if (p.ID == "ADMIN")
                        {
                            // Traces only the matching profile, unlike IsSysAdmin, which traces
                            // every profile it visits.
                            tc.TraceMessage("Pocess profile " + p.ID);
                            return true;
                        }
                    }
                    tc.TraceMessage("ADMIN not found. return false");
                    return false;
                }
			}
		}

        /// <summary>
        /// Metodo responsabile di indicare se un utente ha il profilo 'SYSADMIN' attivo
        /// </summary>
        public bool IsSysAdmin
        {
            get
            {
                using (TraceContext tc = new TraceContext())
                {
                    if (Profiles == null)
                    {
                        tc.TraceMessage("this.Profiles == null. return false");
                        return false;
                    }

                    foreach (Profile p in this.Profiles)
                    {
                        // Every profile visited before the match is traced, so a long profile list
                        // produces one trace line per entry.
                        tc.TraceMessage("Pocess profile " + p.ID);
                        // Exact, case-sensitive comparison; an "ADMIN" profile alone leaves this
                        // false.
                        if (p.ID == "SYSADMIN")
                        {
                            return true;
                        }
                    }
                    tc.TraceMessage("SYSADMIN not found. return false");
                    return false;
                }
            }
        }

        /// <summary>
        /// Metodo responsabile di indicare se un utente è di tipo
        /// amministratore o meno. considera anche il superuser
        /// </summary>
        public bool IsAdminOrSysAdmin
        {
            get
            {       
                   // Returns the same result as IsAdmin || IsSysAdmin, in a single pass and
                   // without tracing.
                   if(Profiles==null)
                       return false;

                    foreach(Profile p in this.Profiles)
                    {
                       if(p.ID=="ADMIN" || p.ID=="SYSADMIN")
                            return true;
                    }
                return false;
            }
		}

		/// <summary>
		/// Metodo responsabile di effettuare delle operazioni di pulizia 
		/// prima dell'utilizzo reale
		/// </summary>
		public void Dispose()
		{
			// Calls the overridable hook first, then suppresses finalization; the base hook does
			// nothing, so subclasses holding resources must override Dispose(bool).
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Metodo responsabile di effettuare delle operazioni di pulizia 
		/// prima dell'utilizzo reale
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			
		}
		/// <summary>
		/// Indica lo stato corrente degli oggetti di classe Operator
		/// </summary>
		private EntityState entityState = EntityState.Unmodified;
		/// <summary>
		/// Contiene delle informazioni aggiuntive in chiave/valore legate all'oggetto in uso.
		/// </summary>
		private Hashtable extendedInfo = new Hashtable();

		/// <summary>
		/// Costruttore di default
		/// </summary>
		public Operator()
		{
			// Password is always non-null after construction, which PasswordChanged, Changed,
			// Reset and Clone rely on because they dereference _pwd without a check.
			_pwd = new Password();
		}

		/// <summary>
		/// Costruttore secondario
		/// </summary>
		/// <param name="pStudioID">id studio all'interno del quale è definito l'operatore.</param>
		/// <param name="pUsername">Nome Operatore.</param>
		public Operator(string pStudioID, string pUsername)
		{
			// Values are assigned to the fields directly, so a freshly constructed operator
			// reports StudioIDChanged and UsernameChanged as false.
			_studioID = pStudioID;
			_username = pUsername;
			_pwd = new Password();
		}

		#region Properties
		#region Campi stampati nel FILESISTEMA
		/// <summary>
		/// Contiene informazioni stampate su file
		/// </summary>
		public string Elencostampe
		{
			get{ return m_Elencostampe;}
			set
			{
				// Assigning the value it already holds leaves the flag untouched, so only a real
				// difference marks the field as dirty.
				if(value != m_Elencostampe)
				{
					m_Elencostampe = value;
					m_ElencostampeChanged = true;
				}
			}
		}
		public bool ElencostampeChanged
		{
			get{	return m_ElencostampeChanged;}
		}
		#endregion
		#region Campi che stampa sul file filesistema per prenotazione ADMISSION
		public string Elencocodiciprenotati
		{
			get{ return m_Elencocodiciprenotati;}
			set
			{
				if(value != m_Elencocodiciprenotati)
				{
					m_Elencocodiciprenotati = value;
					m_ElencocodiciprenotatiChanged = true;
				}
			}
		}
		public bool ElencocodiciprenotatiChanged
		{
			get{	return m_ElencocodiciprenotatiChanged;}
		}
		#endregion
		#region MultiSessione
		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public bool MultiSessione
		{
			get
			{
				return m_MultiSessione;
			}
			set
			{
				if(value != m_MultiSessione)
				{
					m_MultiSessione = value;
					m_MultiSessioneChanged = true;
				}
			}
		}
		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool MultiSessioneChanged
		{
			get{	return m_MultiSessioneChanged;}
		}
		#endregion
		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public string StudioID
		{
			get
			{
				return _studioID;
			}
			set
			{
				if (value != _studioID)
				{
					_studioID = value;
					_studioIDChanged = true;
				}
			}
		}
		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool StudioIDChanged
		{
			get{	return _studioIDChanged;}
		}
		
		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public string Username
		{
			get
			{
				return _username;
			}
			set
			{
				// Unlike the other setters, the comparison ignores case: changing "mario" to
				// "MARIO" stores the new text but does not raise UsernameChanged. A change between
				// null and non-null always sets the flag.
				if 
					(((value == null) && (_username != null))
					|| ((value != null) && (_username == null))
					|| ((value != null) && (value.ToUpper() != _username.ToUpper())))

					_usernameChanged = true;
				// The new value is stored even when the flag stays false, so case-only edits are
				// kept in memory but can be skipped by a save that checks only the flag.
				_username = value;
			}

		}

		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool UsernameChanged
		{
			get{	return _usernameChanged;}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public int PersonID
		{
			get
			{
				return _personID;
			}
			set
			{
				if (value != _personID)
				{
					_personID = value;
					_personIDChanged = true;
				}
			}
		}

		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool PersonIDChanged
		{
			get{	return _personIDChanged;}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public bool Disabled
		{
			get
			{
				return _disabled;
			}
			set
			{
				if (value != _disabled)
				{
					_disabled = value;
					_disabledChanged = true;
				}
			}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public bool Esterno
		{
			get
			{
				return _esterno;
			}
			set
			{
				if (value != _esterno)
				{
					_esterno = value;
					_esternoChanged = true;
				}
			}
		}
		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool EsternoChanged
		{
			get{	return _esternoChanged;}
		}

        
		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool DisabledChanged
		{
			get{	return _disabledChanged;}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public int InactivePeriod
		{
			get
			{
				return _inactivePeriod;
			}
			set
			{
				if (value != _inactivePeriod)
				{
					_inactivePeriod = value;
					_inactivePeriodChanged = true;
				}
			}
		}

		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool InactivePeriodChanged
		{
			get{	return _inactivePeriodChanged;}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public DateTime LastLogin
		{
			get
			{
				return _lastLogin;
			}
			set
			{
				if (value != _lastLogin)
				{
					_lastLogin = value;
					_lastLoginChanged = true;
				}
			}
		}

		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool LastLoginChanged 
		{
			get{	return _lastLoginChanged;}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato.
		/// </summary>
		public Password Password
		{
			get
			{
				return _pwd;
			}
			set
			{
				// Swapping the Password object sets no flag of its own; PasswordChanged reads the
				// new object's Changed state, so a clean replacement reports false.
				if (value != _pwd)
					_pwd = value;
			}
		}

		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool PasswordChanged
		{
			get{	return _pwd.Changed;}
		}

		/// <summary>
		/// Metodo responsabile di restituire se l'oggetto o una sua proprietà sono cambiati.
		/// </summary>
		public bool Changed
		{
			// Only these fields feed the aggregate. Changes to InactivePeriod, LastLogin,
			// MultiSessione, Elencostampe, Elencocodiciprenotati, SuperOp,
			// AllowAccessAfterAggiornamento and PrivacyAccepted, and to the profile collection,
			// leave Changed false.
			get{	return (	this._studioIDChanged |
                                this._usernameChanged | 
								this._disabledChanged | 
								this._personIDChanged | 
                                this._pwd.Changed | 
								this._esternoChanged);
				}
		}

		/// <summary>
        /// Collezione di profili associati a questo operatore
		/// </summary>
		public ProfileCollection Profiles
		{
			get
			{
				return _profiles;
			}
			set
			{
				// The collection is replaced by reference and may be set to null; the admin checks
				// guard against that, but Clone does not copy profiles.
				_profiles = value;
			}
		}

		/// <summary>
		/// Metodo responsabile di azzerarne i valori di cambiamento sui flag.
		/// </summary>
		public void Reset()
		{
			// Clears every operator flag and the password flag, but not the profile collection's
			// or the individual profiles' flags.
			_personIDChanged = false;
			_studioIDChanged = false;
			_usernameChanged = false;
			_disabledChanged = false;
			_inactivePeriodChanged = false;
			_lastLoginChanged = false;
			_esternoChanged = false;

			m_MultiSessioneChanged = false;
			m_ElencocodiciprenotatiChanged = false;
			m_ElencostampeChanged = false;
            m_SuperOpChanged = false;
            m_AllowAccessAfterAggiornamentoChanged = false;
            m_PrivacyAcceptedChanged = false;

			// Must stay last, and _pwd must be non-null here; setting Password to null makes this
			// throw.
			_pwd.Reset();
		}

		#endregion //Properties

		#region clone()
		/// <summary>
		/// Metodo responsabile di effettuare il clone dell'oggetto Operator pronto
		/// a venir modificato.
		/// </summary>
		/// <returns>Un oggetto operator clonato e indipendente.</returns>
		public object Clone()
		{
			// Going through the constructor gives the clone a fresh Password, ExtendedInfo and
			// empty ProfileCollection. Profiles, ExtendedInfo and EntityState are not carried
			// over, so the clone starts Fetched with no profiles.
			Operator clone = new Operator(this._studioID, this._username);

			// Change flags are copied as well as values, so a clone of a dirty operator is dirty
			// too.
			clone._studioIDChanged = this._studioIDChanged;
			clone._usernameChanged = this._usernameChanged;

			clone._personID = this._personID;
			clone._personIDChanged = this._personIDChanged;

			clone._disabled = this._disabled;
			clone._disabledChanged = this._disabledChanged;

			clone._esterno = this._esterno;
			clone._esternoChanged = this._esternoChanged;

			clone._inactivePeriod = this._inactivePeriod;
			clone._inactivePeriodChanged = this._inactivePeriodChanged;

			clone._lastLogin = this._lastLogin;
			clone._lastLoginChanged = this._lastLoginChanged;

			// Uses the property setter, which replaces the constructor's Password with a copy of
			// this one; any change state it carries comes from Password.Clone.
			clone.Password = (Password) this._pwd.Clone();

			clone.m_Elencocodiciprenotati = this.m_Elencocodiciprenotati;
			clone.m_ElencocodiciprenotatiChanged = this.m_ElencocodiciprenotatiChanged;

			clone.m_Elencostampe = this.m_Elencostampe;
			clone.m_ElencostampeChanged = this.m_ElencostampeChanged;

			clone.m_MultiSessione = this.m_MultiSessione;
			clone.m_MultiSessioneChanged = this.m_MultiSessioneChanged;

            clone.m_SuperOp = this.m_SuperOp;
            clone.m_SuperOpChanged = this.m_SuperOpChanged;

            clone.m_AllowAccessAfterAggiornamento = this.m_AllowAccessAfterAggiornamento;
            clone.m_AllowAccessAfterAggiornamentoChanged = this.m_AllowAccessAfterAggiornamentoChanged;

            clone.m_PrivacyAccepted = this.m_PrivacyAccepted;
            clone.m_PrivacyAcceptedChanged = this.m_PrivacyAcceptedChanged;

			return clone;
		}
		#endregion

        /// <summary>
        /// Metodo responsabile di restituire e assegnare lo stato dell'oggetto.
        /// </summary>
        public EntityState EntityState
        {
            get
            {
                return entityState;
            }
            set
            {
                entityState = value;
            }
        }

        /// <summary>
        /// Metodo responsabile di restituire le informazioni aggiuntive.
        /// </summary>
        public Hashtable ExtendedInfo
        {
            get
            {
                return extendedInfo;
            }
        }
		/// <summary>
		/// Defaults to true; the flag starts clear and is cleared again by Reset.
		/// </summary>
		private bool m_AllowAccessAfterAggiornamentoChanged = false;
		private bool m_AllowAccessAfterAggiornamento = true;
		public bool AllowAccessAfterAggiornamentoChanged {get{return m_AllowAccessAfterAggiornamentoChanged;}}
		public bool AllowAccessAfterAggiornamento
		{
			get{return m_AllowAccessAfterAggiornamento;} 
			set
			{
				if(value != m_AllowAccessAfterAggiornamento)
				{
					m_AllowAccessAfterAggiornamento = value;
					m_AllowAccessAfterAggiornamentoChanged = true;
				}
			}
		}

        private bool m_PrivacyAcceptedChanged = false;
        /// <summary>
        /// Defaults to true, so a new operator reads as having accepted unless the value is set to
        /// false.
        /// </summary>
        private bool m_PrivacyAccepted = true;
        public bool PrivacyAcceptedChanged { get { return m_PrivacyAcceptedChanged; } }
        public bool PrivacyAccepted
        {
            get { return m_PrivacyAccepted; }
            set
            {
                if (value != m_PrivacyAccepted)
                {
                    m_PrivacyAccepted = value;
                    m_PrivacyAcceptedChanged = true;
                }
            }
        }

        /// <summary>
        /// Tracked separately from the profile-based IsSysAdmin check; this flag does not affect
        /// IsAdmin, IsSysAdmin or IsAdminOrSysAdmin.
        /// </summary>
        private bool m_SuperOp = false;
        private bool m_SuperOpChanged = false;
        public bool SuperOpChanged { get { return m_SuperOpChanged; } }
        public bool SuperOp
        {
            get { return m_SuperOp; }
            set
            {
                if (value != m_SuperOp)
                {
                    m_SuperOp = value;
                    m_SuperOpChanged = true;
                }
            }
        }
    }

    /// <summary>
    /// Rappresenta la collezione di lookup di operatori.
    /// </summary>
    [Serializable]
    public class OperatorDataCollection : CollectionBase
    {
        /// <summary>
        /// Typed wrapper over CollectionBase; an index out of range throws
        /// ArgumentOutOfRangeException, and unlike ProfileCollection no change tracking is kept.
        /// </summary>
        public OperatorData this[int pIndex]
        {
            get
            {
                return (OperatorData)List[pIndex];
            }
        }

        public OperatorData Add(OperatorData pOperatorData)
        {
            List.Add(pOperatorData);
            return pOperatorData;
        }

        public void Remove(OperatorData pOperatorData)
        {
            List.Remove(pOperatorData);
        }

        public bool Contains(OperatorData pOperatorData)
        {
            return List.Contains(pOperatorData);
        }

        public int IndexOf(OperatorData pOperatorData)
        {
            return List.IndexOf(pOperatorData);
        }
    }
}
