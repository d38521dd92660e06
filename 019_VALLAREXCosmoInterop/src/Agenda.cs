#region usings

using System;
using System.Collections;

#endregion

namespace VALLAREX.Cosmo.Interop {
	/// <summary>
	/// Oggetto del modulo Agenda, che rappresenta un impegno dell'utente.
	/// </summary>
	[Serializable]
	public class Agenda : Reminder {
		/// <summary>
		/// Tipo di impegno
		/// </summary>
		[Flags]
		public enum AppointmentTypeEnum {
			/// <summary>
			/// Flag values are powers of two so they can be combined with bitwise OR; the first one
			/// used is 1 &lt;&lt; 1 (2), so bit value 1 is never assigned here.
			/// </summary>
			undefined = 0, 
			PostIt = 1 << 1, 
			ImpegnoPersonale = 1 << 2, 
			RiunioneAttivita = 1 << 3, 
			PianificazioneRiunioneAttivita = 1 << 4, 
			LavoroPratica = 1 << 5, 
			LavoroPraticaNonPianificato = 1 << 6, 
			Scadenza = 1 << 7, 
			/// <summary>
			/// 516 is 512 + 4, so ATTask also carries the ImpegnoPersonale bit; a
			/// HasFlag(ImpegnoPersonale) test is true for an ATTask value.
			/// </summary>
			ATTask = 516, 
			/// <summary>
			/// Appuntamento (1024) and PendingItem (2048) are single bits, so they combine cleanly
			/// with the shifted values above.
			/// </summary>
			Appuntamento = 1024, 
			PendingItem = 2048,
		}

		/// <summary>
		/// Tipo di riferimento sul quale agendarsi per generare l'impegno
		/// </summary>
		public enum RifTypeEnum {
			/// <summary>
			/// Non specificato rinvio ad altro elemento
			/// </summary>
			none, 
			/// <summary>
			/// rai_dettaglio
			/// </summary>
			detail,
			/// <summary>
			/// rai_collegamento
			/// </summary>
			link,
		}
		/// <summary>
		/// Stato oggetto
		/// </summary>
		public enum StatusEnum {
			/// <summary>
			/// Marks what to do with the object on save; unchanged is the default value of the
			/// field.
			/// </summary>
			unchanged, 
			updated, 
			inserted, 
			deleted, 
			userUpdate
		}

		/// <summary>
		/// Tipologie appuntamenti
		/// </summary>
		public enum TipologiaEnum {
			/// <summary>
			/// Appuntamento standard
			/// </summary>
			normal,
			/// <summary>
			/// Appuntamento non aggiornabile (scadenza norma)
			/// </summary>
			notupdatable,
			/// <summary>
			/// Appuntamento padre di appuntamenti nascosti
			/// </summary>
			root,
			/// <summary>
			/// Appuntamento nascosto
			/// </summary>
			hidden,
			/// <summary>
			/// Appuntamento padre di appuenti nascosti e non.
			/// </summary>
			hiddenroot,
            /// <summary>
            /// Appuntamento di tipo avviso. Aggiornabile ma non con le stesse regole di modifica dello "standard".
            /// </summary>
            avviso
		}

		/// <summary>
		/// Nullable ids are held in NullableInt wrappers rather than int? so the stored field keeps
		/// its own representation; the property only converts on get and set.
		/// </summary>
		private NullableInt _idsospeso = new NullableInt();
		/// <summary>
		/// Id sospeso
		/// </summary>
		public int? IdSospeso { get { return this._idsospeso.Get(); } set { this._idsospeso.Set(value); } }

		private NullableInt _idscadenzastudio = new NullableInt();
		/// <summary>
		/// Id scadenara studio
		/// </summary>
		public int? IdScadenzaStudio { get { return this._idscadenzastudio.Get(); } set { this._idscadenzastudio.Set(value); } }


        private NullableInt _idpratica = new NullableInt();
		/// <summary>
		/// Id pratica riferimento
		/// </summary>
		public int? PraticaId { get { return this._idpratica.Get(); } set { this._idpratica.Set(value); } }

		private NullableInt _idattivita = new NullableInt();
		/// <summary>
		/// Id attività di riferimento
		/// </summary>
		public int? AttivitaId { get { return this._idattivita.Get(); } set { this._idattivita.Set(value); } }

		private NullableInt _idlavoro = new NullableInt();
		/// <summary>
		/// Id lavoro di riferimento
		/// </summary>
		public int? LavoroId { get { return this._idlavoro.Get(); } set { this._idlavoro.Set(value); } }
		
		private NullableInt _idoperation = new NullableInt();
		/// <summary>
		/// Id Operazione di riferimento
		/// </summary>
		public int? IdOperation { get { return this._idoperation.Get(); } set { this._idoperation.Set(value); } }
		
		private NullableInt _praticaAnno = new NullableInt();
		/// <summary>
		/// Anno della pratica
		/// </summary>
		public int? PraticaAnno { get { return this._praticaAnno.Get(); } set { this._praticaAnno.Set(value); } }

		private NullableInt _praticaNr = new NullableInt();
		/// <summary>
		/// Numero della pratica
		/// </summary>
		public int? PraticaNr { get { return this._praticaNr.Get(); } set { this._praticaNr.Set(value); } }

		private StatusEnum _status;
		/// <summary>
		/// Stato oggetto
		/// </summary>
		public StatusEnum Status {
			get { return this._status; }
			set { this._status = value; }
		}

		private NullableInt _rifAgenda = new NullableInt();
		/// <summary>
		/// Id dell'appuntamento  (record rai_agenda)  del 
		/// cui l'appuntamento è "collegamento"
		/// </summary>
		public int? RifAgenda { get { return this._rifAgenda.Get(); } set { this._rifAgenda.Set(value); } }
		
		private string _descPratica;
		/// <summary>
		/// Descrizione pratica
		/// </summary>
		public string PraticaDesc { get { return this._descPratica; } set { this._descPratica = value; } }
		private string _descAttivita;
		/// <summary>
		/// Descrizione attività
		/// </summary>
		public string AttivitaDesc { get { return this._descAttivita; } set { this._descAttivita = value; } }
		private string _descLavoro;
		/// <summary>
		/// Descrizione lavoro
		/// </summary>
		public string LavoroDesc { get { return this._descLavoro; } set { this._descLavoro = value; } }
		
		private string _oggetto;
		/// <summary>
		/// Oggetto appuntamento
		/// </summary>
		public string Oggetto { get { return this._oggetto; } set { this._oggetto = value; } }
		private string _luogo;
		/// <summary>
		/// Luogo appuntamento
		/// </summary>
		public string Luogo { get { return this._luogo; } set { this._luogo = value; } }

		/// <summary>
		/// Defaults to ImpegnoPersonale, not undefined, so a new instance is a personal commitment
		/// unless the caller sets another type.
		/// </summary>
		private AppointmentTypeEnum _tipoimpegno = AppointmentTypeEnum.ImpegnoPersonale;
		/// <summary>
		/// Tipo di impegno
		/// </summary>
		public AppointmentTypeEnum TipoImpegno { get { return this._tipoimpegno; } set { this._tipoimpegno = value; } }

		/// <summary>
		/// Dates are stored as long through _Date, and the property exposes them as DateTime?.
		/// </summary>
		private long _lavorodatainizio;
		/// <summary>
		/// Data inizio lavoro
		/// </summary>
		public DateTime? LavoroDataInizio { get { return _Date.Get(this._lavorodatainizio); } set { this._lavorodatainizio = _Date.Set(value); } }

		private long _lavorodatafine;
		/// <summary>
		/// Data fine lavoro
		/// </summary>
		public DateTime? LavoroDataFine { get { return _Date.Get(this._lavorodatafine); } set { this._lavorodatafine = _Date.Set(value); } }

        private string _lavoroUsername;
        /// <summary>
        /// Username responsabile del Lavoro associato all'agenda
        /// </summary>
        public string LavoroUsername { get { return this._lavoroUsername; } set { this._lavoroUsername = value; } }
		
		private NullableBool _lavoroNonRilevante = new NullableBool();
		/// <summary>
		/// Indica se il lavoro collegato all'agenda è "non rilevante" o no.
		/// </summary>
		public bool? LavoroNonRilevante { get { return this._lavoroNonRilevante.Get(); } set { this._lavoroNonRilevante.Set(value); } }
        
        /// <summary>
        /// Stored as a string and converted by _Bool, so three states (true, false, null) survive
        /// on the field.
        /// </summary>
        private string _chiuso;
        /// <summary>
        /// True: impegno concluso, 
        /// False: impegno aora aperto
        /// </summary>
        public bool? Chiuso { get { return _Bool.Get(this._chiuso); } set { this._chiuso = _Bool.Set(value); } }

		private RifTypeEnum _rifTipo;
		/// <summary>
		/// Tipo di riferimento sul quale agendarsi per generare l'impegno
		/// </summary>
		public RifTypeEnum RifTipo { get { return this._rifTipo; } set { this._rifTipo = value; } }

		private string _clienteDesc;
		/// <summary>
		/// Descrizione cliente 
		/// </summary>
		public string ClienteDesc { get { return this._clienteDesc; } set { this._clienteDesc = value; } }

		private string _clienteId;
		/// <summary>
		/// Parte numerica del codice cliente 
		/// </summary>
		public string ClienteId { get { return this._clienteId; } set { this._clienteId = value; } }

		/// <summary>
		/// May be null; ScadenzaNormativa, ScadenzaOperativa and StatusLavoro all check it and fall
		/// back to null or noniniziato.
		/// </summary>
		private PianificazioneBase _pianificazione;
		/// <summary>
		/// Info pianificazione
		/// </summary>
		public PianificazioneBase Pianificazione { get { return this._pianificazione; } set { this._pianificazione = value; } }

		/// <summary>
		/// Scadenza normativa (qui solo per risparmiare la ricerca a BEToolSet), se la pianificazione
		/// è valorizzata, in sincrono allinterno di pianificazione.
		/// </summary>
		public DateTime? ScadenzaNormativa { get { if (this._pianificazione != null) return this._pianificazione.ScadenzaNormativa; else return null; } }
		/// <summary>
		/// Scadenza operativa (qui solo per risparmiare la ricerca a BEToolSet), se la pianificazione
		/// è valorizzata, in sincrono allinterno di pianificazione.
		/// </summary>
		public DateTime? ScadenzaOperativa { get { if (this._pianificazione != null) return this._pianificazione.ScadenzaOperativa; else return null; } }

		private string _pianificatoGiorniSuccessivi;
		/// <summary>
		/// True se il lavoro è stato pianificato nei giorni successivi a quello iniziale 
		/// di lavoro che si sta cercando.
		/// </summary>
		public bool? PianificatoGiorniSuccessivi { get { return _Bool.Get(this._pianificatoGiorniSuccessivi); } set { this._pianificatoGiorniSuccessivi = _Bool.Set(value); } }

		/// <summary>
		/// Stato del lavoro. Disponibile solo dopo una lettura da Acsys.
		/// </summary>
		public StatusLavoroEnum StatusLavoro {
			// A start date with no end date gives iniziato, and both dates give concluso; with no
			// planning or no start date the result is noniniziato, even if an end date is present.
			get {
				if (this._pianificazione != null)
					if(this._pianificazione.DataInizio != null)
						if(this._pianificazione.DataFine != null)
							return StatusLavoroEnum.concluso;
						else
							return StatusLavoroEnum.iniziato;
					else
						return StatusLavoroEnum.noniniziato;
				else
					return StatusLavoroEnum.noniniziato;
			}
		}
		
		/// <summary>
		/// Both lists start empty rather than null, but the setters accept any value, including
		/// null.
		/// </summary>
		private ArrayList _distributionList = new ArrayList();
		/// <summary>
		/// Lista di oggetti relativi ai nominativi cui inviare "copie" 
		/// degli avvisi (se il sistema di gestione è Outlook)
		/// </summary>
		public System.Collections.ArrayList DistributionList { get => _distributionList; set => _distributionList = value; }

		private ArrayList _belongingdistributionList = new ArrayList();
		/// <summary>
		/// Lista di oggetti relativi ai nominativi cui inviare "copie" 
		/// degli avvisi di appartenenza
		/// </summary>
		public System.Collections.ArrayList BelongingDistributionList { get => _belongingdistributionList; set => _belongingdistributionList = value; }
        
        private TipologiaEnum _tipologia;
		/// <summary>
		/// Tipologia appuntamento
		/// </summary>
		public TipologiaEnum Tipologia { get { return this._tipologia; } set { this._tipologia = value; } }

		private string _cdEsterno;
		/// <summary>
		/// Cd esterno collegato all'appuntamento
		/// </summary>
		public string CdEsterno { get { return this._cdEsterno; } set { this._cdEsterno = value; } }

        /// <summary>
        /// Works out the warning date from this appointment's DataInizio and Avviso.
        /// </summary>
        public DateTime? DataAvvisoCalc()
        {
            return DataAvvisoCalc(this.DataInizio, this.Avviso);
        }
        /// <summary>
        /// No Avviso or type none gives null; type data returns the fixed date; any other type
        /// subtracts the interval's lead time from pDate.
        /// </summary>
        public static DateTime? DataAvvisoCalc(DateTime? pDate, Avviso pAvviso)
        {
            if (pAvviso == null || pAvviso.Tipo == Avviso.TipoAvvisoEnum.no)
                return null;

            if (pAvviso.Tipo == Avviso.TipoAvvisoEnum.data)
                return pAvviso.Data;

            // pDate.Value throws if pDate is null, so a relative warning needs a start date. For
            // example, a 10:00 start with a one-hour lead gives 09:00.
            return pDate.Value.Subtract(Avviso.GetTimeSpanPreavviso(pAvviso.Intervallo));
        }
    }
}
