using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Messaggio inviato ad utenti e gruppi, che possono accedere ad esso dal client.
	/// </summary>
	[Serializable()]
	public class BMessage
	{		
		#region Enumerations
		
		public enum State
		{
			unchanged,
			inserted,
			updated,
			deleted
		}
		#endregion
		
		#region Constants
		
		/// <summary>
		/// Single-letter codes, matching the varchar(1) columns they are stored in.
		/// </summary>
		public const string TIPO_UTENTE = "U";
		public const string TIPO_AMMINSTR = "A";
		public const string TIPO_SISTEMA = "S";

        public const string SOTTOTIPO_AVVERTENZA = "A";
        public const string SOTTOTIPO_MESSAGGIO = "M";
        public const string SOTTOTIPO_AVVISO = "V";
        public const string SOTTOTIPO_SEGNALAZ = "S";
        public const string SOTTOTIPO_ANNUNCIO = "N";
		
		/// <summary>
		/// Empty topic is the default for a new message.
		/// </summary>
		public const string ARGOM_VOID = "";
		public const string ARGOM_AGGIORN = "Aggiornamento";
		public const string ARGOM_BACKUP = "Backup";
		public const string ARGOM_DOCUM = "Documenti";
		public const string ARGOM_VARIE = "Varie";
		
		public const string DEST_TUTTI = "T";
		public const string DEST_AMMINISTR = "A";
		public const string DEST_GRUPPI = "G";

		public const string ATTIVO_Y = "S";
		public const string ATTIVO_N = "N";
	
		/// <summary>
		/// The only values BroadcastS accepts, besides the empty string.
		/// </summary>
		public const string BROADCAST_ALL = "ALL";
		public const string BROADCAST_ADMIN = "ADM";
		public const string BROADCAST_PROFILE = "PRF";
		
		/// <summary>
		/// Id value meaning no id has been assigned yet.
		/// </summary>
		public const int ID_UDEFINED = -1;
		#endregion
		
		#region Fields
		// tipo di messaggio: utente, amministrativo, sistema
		private string _tipo;//varchar(1)			
			// sottotipo di destinatari: avvertenza, messaggio			
		private string _sottotipo;//varchar(1)
		// argomento: aggiornamt, backup, documenti, varie
		private string _argomento;//varchar(50)
		private string _titolo;//varchar(50)
		private string _testo;//text
		/// <summary>
		/// Dates are kept as ticks; MinValue ticks (0) stands for no expiry date set.
		/// </summary>
		private long _dataScadenza;//datetime			
		public string TipoDestinatari;//varchar(1)
		private string _attivo;//varchar(1)
		private bool _broadcastB;//serve per utilizzare un controllo checkbox		
		private string _broadcastS;//serve per indicare da qual'è il gruppo in grado di leggere il BMessage
		/// <summary>
		/// First value ever accepted by BroadcastS, used to tell whether the broadcast choice has
		/// changed since.
		/// </summary>
		private string _broadcastSInit;
		public long _dataInserimento;//datetime		
		public long _dataInizioVisibilita;//datetime
		public string IdStudio;//varchar(?) id univoco studio
		
		private int _id;//warchar(?)	--> identificativo messaggio recuperato da TMP_MESSAGE
		private int _internalId;//warchar(?)	--> identificativo messaggio recuperato da TMP_MESSAGE_INTERN
		
		// utente / ruolo / gruppo proprietario 		
		private int _ownerId;
		private string _ownerUsername;
		
		private State _stato;
		private MsgProfileList _profileList;
		private bool _profileListChanged;
		#endregion

		#region Ctor
		/// <summary>
		/// Defaults are set first, then state, ids and owner are overwritten by the arguments. Both
		/// dates start at the local current time.
		/// </summary>
		public BMessage(State pStato, int pId, int pInternalId, string pOwnerUsername)
		{
			_tipo = TIPO_UTENTE;
			_sottotipo = SOTTOTIPO_MESSAGGIO;
			_argomento = ARGOM_VOID;
			_titolo = string.Empty;
			_testo = string.Empty;			
			_dataScadenza = DateTime.MinValue.Ticks;
			
			TipoDestinatari = DEST_TUTTI;
			_attivo = ATTIVO_Y;
			
			_broadcastB = true;
			// Set on the field, not through BroadcastS, so _broadcastSInit stays null until the
			// property is first set.
			_broadcastS = BROADCAST_ALL;
			
			_dataInserimento = DateTime.Now.Ticks;
			_dataInizioVisibilita = DateTime.Now.Ticks;

			_id = ID_UDEFINED;
			_internalId = ID_UDEFINED;
			_stato = State.inserted;
			_profileList = new MsgProfileList();
			
			_stato = pStato;
			_id = pId;
			_internalId = pInternalId;
			_ownerUsername = pOwnerUsername;
		
		}
		#endregion		

		#region Properties
		public int Id {set{_id=value;}get{return _id;}}
		public int InternalId {set{_internalId=value;}get{return _internalId;}}
		public string OwnerUsername {get{return _ownerUsername;}set{_ownerUsername=value;}}
		public string Tipo {get{return _tipo;}set{_tipo=value;}}
		public string Sottotipo{get{return _sottotipo;}set{_sottotipo= value;}}
		public string Argomento{get{return _argomento;}set{_argomento = value;}}
		public string Attivo{get{return _attivo;} set{_attivo = value;}}
		public string Titolo {get{return _titolo;}set{_titolo=value;}}
		public string Testo{get{return _testo;}set{_testo=value;}}			
		public State Stato{get{return _stato;}set{_stato = value;}}
		public DateTime DataScadenza{get{return new DateTime(_dataScadenza);}set{_dataScadenza = value.Ticks;}}
		public DateTime DataInserimento{get{return new DateTime(_dataInserimento);}set{_dataInserimento = value.Ticks;}}
		public DateTime DataInizioVisibilita{get{return new DateTime(_dataInizioVisibilita);}set{_dataInizioVisibilita = value.Ticks;}}
		public MsgProfileList ProfileList {get{return _profileList;}set{_profileList = value;}}
		public bool ProfileListChanged{get{return _profileListChanged;}set{_profileListChanged = value;}}
		
		/// <summary>
		/// Opzione selezionata per il broadcast.
		/// I valori possibili sono: stringa vuota, ALL, ADM, PRF.
		/// </summary>
		public string BroadcastS{get{return _broadcastS;}set{if(value == string.Empty || value == BROADCAST_ADMIN || value == BROADCAST_ALL || value == BROADCAST_PROFILE) {_broadcastS = value;_broadcastB = (_broadcastS == BROADCAST_ALL);if(_broadcastSInit == null)_broadcastSInit = _broadcastS;}}}
		/// <summary>
		/// Indica l'opzione di broadcast generica.
		/// </summary>
		public bool BroadcastB{get{return _broadcastB;}set{_broadcastB = value;}}

		/// <summary>
		/// Indica se nel session cache lo stato del messaggio presenta il cambio di selezione del broadcast
		/// </summary>
		public bool BroadcastSChanged { get { return _broadcastSInit != _broadcastS; } }
		#endregion
	}
}
