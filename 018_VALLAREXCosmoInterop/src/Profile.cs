using System;
using System.Data;
using System.Collections;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Rappresenta un profilo utente.
	/// </summary>
	[Serializable]
	public class Profile : ICloneable, IEntityWithExtendedInfo
	{
		/// <summary>
		/// Partizione di riferimento.
		/// Questa proprietà settata assume che l'istanza di Profile rappresenti un profilo partizionato,
		/// rappresenta per tanto il nome della partizione associata al profilo in oggetto.
		/// </summary>
		private string m_Partition;

		/// <summary>
		/// Proprietà che se settata indica il nuovo id assegnatogli. Da passare come stringa vuota se non deve essere cambiato.
		/// </summary>
		private string m_OriginalID;

		/// <summary>
		/// Tipo di modalità del profilo, @see Profile.ProfileMode.
		/// </summary>
		public enum ProfileMode { Open, 
								  /// <summary>
								  /// Stored as "A" for Open and "C" for Closed; see FromDataRow and
								  /// GetModeChar.
								  /// </summary>
								  Closed } ;

		/// <summary>
		/// indica se il valore della proprietà Name è cambiato.
		/// </summary>
		private bool _nameChanged = false;
		/// <summary>
		/// indica se il valore della proprietà Description è cambiato.
		/// </summary>
		private bool _descriprionChanged = false;

		/// <summary>
		/// Modalità del profilo.
		/// </summary>
		private ProfileMode _type;
		/// <summary>
		/// indica se la proprietà Mode è cambiato o meno.
		/// </summary>
		private bool _typeChanged = false;

		/// <summary>
		/// Flag che indica se il profilo tale è o non è presente nel db.
		/// </summary>
		public bool NotInDB = false;

		/// <summary>
		/// Metodo responsabile di restituire il valore della partizione.
		/// </summary>
		public string Partition
		{
			get {return m_Partition;}
			set {m_Partition = value;}
		}

		/// <summary>
		/// Metodo responsabile di restituire il valore per l'originalid;
		/// </summary>
		public string OriginalID
		{
			get {return m_OriginalID;}
			set 
			{
				// Null or empty input is ignored, so once set the value cannot be cleared through
				// the property.
				if(String.IsNullOrEmpty(value))
					return;
				m_OriginalID = value;
			}
		}


        /// <summary>
        /// Crea profilo a partire da una data row.
        /// </summary>
        /// <param name="pRow">DataRow da processare.</param>
        /// <returns>Profilo da DataRow.</returns>
        static public Profile FromDataRow(DataRow pRow)
        {
            // Columns are read with "as string", so a DBNull in id or idstudio becomes null rather
            // than throwing; a missing column throws ArgumentException.
            Profile profile = new Profile(pRow["id"] as string, pRow["idstudio"] as string);

            profile.Description = pRow["descrizione"] as string;
            // When tipoprofilo is DBNull, Mode stays at its default, Open, and the flag is not
            // set.
            if (pRow["tipoprofilo"] != System.DBNull.Value)
            {
                string profileType = pRow["tipoprofilo"] as string;
                // Only "A" maps to Open; any other non-null value, including lowercase "a", maps
                // to Closed.
                profile.Mode = profileType == "A" ? Profile.ProfileMode.Open : Profile.ProfileMode.Closed;
            }

            // Assigning through the setters marks Name, Description and Mode as changed whenever
            // the row differs from the defaults, so a freshly loaded profile usually reports
            // Changed until Reset is called.
            profile.Name = pRow["denominazione"] as string;
            profile.Partition = pRow["partition"] as string;
            profile.OriginalID = pRow["originalid"] as string;

            return profile;
        }

		/// <summary>
		/// Rappresenta l'id univoco di profilo
		/// </summary>
		private string _id = string.Empty;
		/// <summary>
		/// Nome profilo
		/// </summary>
		private string _name = string.Empty;
		/// <summary>
		/// Descrizione
		/// </summary>
		private string _descriprion = string.Empty;
		/// <summary>
		/// Id studio di riferimento.
		/// </summary>
		private string _idstudio = string.Empty;

		/// <summary>
		/// Indica lo stato corrente degli oggetti di classe Profile
		/// </summary>
		private EntityState entityState = EntityState.Unmodified;
		/// <summary>
		/// Contiene delle informazioni aggiuntive in chiave/valore legate all'oggetto in uso.
		/// </summary>
		private Hashtable extendedInfo = new Hashtable();

		/// <summary>
		/// Costruttore secondario del profilo
		/// </summary>
		/// <param name="pID">id univoco del profilo.</param>
		/// <param name="pStudioID">id studio dello studio di riferimento.</param>
		public Profile(string pID, string pStudioID)
		{
			_id = pID;
			_idstudio = pStudioID;
		}

		#region Properties
		/// <summary>
		/// Metodo responsabile di restituire e assegnare l'id del profilo.
		/// </summary>
		public string ID
		{
			get
			{
				return _id;
			}
			set
			{
				// ID and StudioID are not change-tracked; renaming a profile does not make Changed
				// true.
				_id = value;
			}
		}
		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name != value)
				{
					_name = value;
					_nameChanged = true;
				}
			}
		}

		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool NameChanged 
		{
			get {return _nameChanged;}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public string Description
		{
			get
			{
				return _descriprion;
			}
			set
			{
				if (_descriprion != value)
				{
					_descriprion = value;
					_descriprionChanged = true;
				}
			}
		}

		/// <summary>
		/// Metodo responsabile di restituire se la proprietà della classe è cambiata.
		/// </summary>
		public bool DescriptionChanged 
		{
			get {return _descriprionChanged;}
		}

		/// <summary>
		/// Metodo responsabile di restituire e assegnare l'id dello studio di riferimento.
		/// </summary>
		public string StudioID
		{
			get
			{
				return _idstudio;
			}
			set
			{
				_idstudio = value;
			}
		}

		/// <summary>
		/// Metodo responsabile di assegnare nel caso di cambiamenti il nuovo
		/// valore se è cambiato e settare il flag di tracciamento delle modifiche.
		/// </summary>
		public ProfileMode Mode
		{
			get
			{
				return _type;
			}
			set
			{
				if (_type != value)
				{
					_type = value;
					_typeChanged = true;
				}
			}
		}

		/// <summary>
		/// Metodo responsabile di restituire se una proprietà del profilo è cambiata.
		/// </summary>
		public bool Changed
		{
			// Only Name, Description and Mode feed this; Partition, OriginalID and NotInDB do not.
			get{ return (this._nameChanged | this._descriprionChanged | this._typeChanged);}
		}
		#endregion

		/// <summary>
		/// Metodo responsabile di azzerare i flag per tenere traccia delle modifiche.
		/// </summary>
		public void Reset()
		{
			this._nameChanged = false;
			this._descriprionChanged = false;
			this._typeChanged = false;
		}

		#region clone()
		/// <summary>
		/// Metodo responsabile di effettuare il clone dell'oggetto Profile.
		/// </summary>
		/// <returns>il clone dell'oggetto.</returns>
		public Object Clone()
		{
			// Mode, Partition, OriginalID, EntityState and ExtendedInfo are copied; ExtendedInfo
			// is a shallow copy of the source table.
			Profile clone = new Profile(this._id, this._idstudio);
			clone.Name = this._name;
			clone.Description = this._descriprion;
			clone.NotInDB = this.NotInDB;
			clone.Mode = this._type;
			clone.m_Partition = this.m_Partition;
			clone.m_OriginalID = this.m_OriginalID;
			clone.entityState = this.entityState;
			clone.extendedInfo = (Hashtable)this.extendedInfo.Clone();
			// Clears the flags raised by the setters above, so every clone starts clean regardless
			// of the source's change state.
			clone.Reset();
			return clone;
		}
		#endregion

		/// <summary>
		/// Metodo responsabile di restituire il carattere identificativo per ogni modalità.
		/// </summary>
		/// <returns>Il tipo associato ad un determinato profilo.</returns>
		public string GetModeChar()
		{
			string res = string.Empty;
			// Every mode other than Open yields "C", matching the reverse mapping in FromDataRow.
			if (_type == ProfileMode.Open)
				res = "A";
			else
				res = "C";

			return res;
		}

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
	}
}
