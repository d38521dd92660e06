#region usings

using System;

#endregion

namespace VALLAREX.Cosmo.Interop {
	/// <summary>
	/// Search criteria; null fields add no filter.
	/// </summary>
	[Serializable]
	public class AgendaQry {
		public enum SortCriteriaEnum {
			no,
			bydate,
			bydatefirstduetoday

		}
		/// <summary>
		/// A null value adds no limit on the number of rows.
		/// </summary>
		private NullableInt _maxNumber = new NullableInt();
		public int? MaxNumber { get { return this._maxNumber.Get(); } set { this._maxNumber.Set(value); } }
		
		private NullableLong _id = new NullableLong();
		public long? Id { get { return this._id.Get(); } set { this._id.Set(value); } }

		private NullableInt _idsospeso = new NullableInt();
		public int? IdSospeso { get { return this._idsospeso.Get(); } set { this._idsospeso.Set(value); } }
		
		private NullableInt _idpratica = new NullableInt();
		public int? IdPratica { get { return this._idpratica.Get(); } set { this._idpratica.Set(value); } }
		
		private NullableInt _idattivita = new NullableInt();
		public int? IdAttivita { get { return this._idattivita.Get(); } set { this._idattivita.Set(value); } }
		
		private NullableInt _idlavoro = new NullableInt();
		public int? IdLavoro { get { return this._idlavoro.Get(); } set { this._idlavoro.Set(value); } }
		
		private string _username;
		public string Username { get { return this._username; } set { this._username = value; } }

		private Agenda.AppointmentTypeEnum _tipoimpegno;
		public Agenda.AppointmentTypeEnum TipoImpegno { get { return this._tipoimpegno; } set { this._tipoimpegno = value; } }

		/// <summary>
		/// The "A" (to) bounds go through _Date.SetA and the "Da" (from) bounds through
		/// _Date.SetDa, so the two ends of a range are stored differently.
		/// </summary>
		private long _datainizioA;
		public DateTime? DataInizioA { get { return _Date.Get(this._datainizioA); } set { this._datainizioA = _Date.SetA(value); } }

		private long _datainizioDa;
		public DateTime? DataInizioDa { get { return _Date.Get(this._datainizioDa); } set { this._datainizioDa = _Date.SetDa(value); } }

		private long _datafineDa;
		public DateTime? DataFineDa { get { return _Date.Get(this._datafineDa); } set { this._datafineDa = _Date.SetDa(value); } }

		private long _datafineA;
		public DateTime? DataFineA { get { return _Date.Get(this._datafineA); } set { this._datafineA = _Date.SetA(value); } }

		/// <summary>
		/// The warning bounds use plain _Date.Set, unlike the other Da/A range bounds.
		/// </summary>
		private long _dataavvisoDa;
		/// <summary>
		/// Data preavviso impegno da.
		/// </summary>
		public DateTime? DataAvvisoDa { get { return _Date.Get(this._dataavvisoDa); } set { this._dataavvisoDa = _Date.Set(value); } }
		
		private long _dataavvisoA;
		/// <summary>
		/// Data preavviso impegno a.
		/// </summary>
		public DateTime? DataAvvisoA { get { return _Date.Get(this._dataavvisoA); } set { this._dataavvisoA = _Date.Set(value); } }

        private long _dataavvisoCalc;
        /// <summary>
        /// Data preavviso impegno calcolata.
        /// </summary>
        public DateTime? DataAvvisoCalc { get { return _Date.Get(this._dataavvisoCalc); } set { this._dataavvisoCalc = _Date.Set(value); } }

        private NullableBool _chiuso = new NullableBool();
		public bool? Chiuso { get { return this._chiuso.Get(); } set { this._chiuso.Set(value); } }

		/// <summary>
		/// The field names are shifted: StatoLavoroIniziato reads _statoLavoroIniziato, declared on
		/// the next line, and so on; each property still reads and writes one field of its own.
		/// </summary>
		private string _statoLavoroNonIniziato;
		public bool? StatoLavoroIniziato { get { return _Bool.Get(this._statoLavoroIniziato); } set { this._statoLavoroIniziato = _Bool.Set(value); } }
		private string _statoLavoroIniziato;
		public bool? StatoLavoroConcluso { get { return _Bool.Get(this._statoLavoroConcluso); } set { this._statoLavoroConcluso = _Bool.Set(value); } }
		private string _statoLavoroConcluso;
		/// <summary>
		/// Per stato "Da cominciare"
		/// </summary>
		public bool? StatoLavoroNonIniziato { get { return _Bool.Get(this._statoLavoroNonIniziato); } set { this._statoLavoroNonIniziato = _Bool.Set(value); } }
		private string _scheduleImpegno;
		public bool? ScheduleImpegno { get { return _Bool.Get(this._scheduleImpegno); } set { this._scheduleImpegno = _Bool.Set(value); } }
		private string _scheduleAppuntamento;
		public bool? ScheduleAppuntamento { get { return _Bool.Get(this._scheduleAppuntamento); } set { this._scheduleAppuntamento = _Bool.Set(value); } }
		private string _schedulePromemoria;
		public bool? SchedulePromemoria { get { return _Bool.Get(this._schedulePromemoria); } set { this._schedulePromemoria = _Bool.Set(value); } }
		
		private long _dataDa;
		public DateTime? DataDa { get { return _Date.Get(this._dataDa); } set { this._dataDa = _Date.SetDa(value); } }

		private long _dataA;
		public DateTime? DataA { get { return _Date.Get(this._dataA); } set { this._dataA = _Date.SetA(value); } }
		
		/// <summary>
		/// Zero ticks means unset; any DateTime at tick 0 (DateTime.MinValue) reads back as null.
		/// </summary>
		private long _promemScadenza;
		public DateTime? PromemScadenza { 
			get { 
				if(_promemScadenza > 0)
					return new DateTime(this._promemScadenza);
				else
					return null;
			}
			set {
				if(value != null)
					this._promemScadenza = ((DateTime)value).Ticks;
				else
					this._promemScadenza = 0;
			} 
		}

		/// <summary>
		/// Defaults to all, unlike ReminderQry, which leaves the enum default.
		/// </summary>
		private StrutturaQry.ActiveCustomerFlagEnum _activeCustomer = StrutturaQry.ActiveCustomerFlagEnum.all;
		public StrutturaQry.ActiveCustomerFlagEnum ActiveCustomer { get { return this._activeCustomer; } set { this._activeCustomer = value; } }
		
		private string _pianificatoGGSuccessivi;
		/// <summary>
		/// True se il lavoro è stato pianificato nei giorni successivi a quello iniziale 
		/// di lavoro che si sta cercando.
		/// </summary>
		public bool? PianificatoGGSuccessivi { get { return _Bool.Get(this._pianificatoGGSuccessivi); } set { this._pianificatoGGSuccessivi = _Bool.Set(value); } }

		/// <summary>
		/// The Read* and Get* flags default to true, so every related data set is loaded unless the
		/// caller turns it off.
		/// </summary>
		private bool _readAnagData = true;
		/// <summary>
		/// Per non leggere le info anag lavoro.
		/// </summary>
		public bool ReadAnagData { get { return this._readAnagData; } set { this._readAnagData = value; } }
		
		private bool _readCustomer = true;
		/// <summary>
		/// Per non leggere info anag soggetto fatturante lavoro.
		/// </summary>
		public bool ReadCustomer { get { return this._readCustomer; } set { this._readCustomer = value; } }
		
		private bool _readStructureData = true;
		/// <summary>
		/// Flag per leggere / non leggere le info sulla pianificazione
		/// </summary>
		public bool ReadPlanningData { get { return this._readStructureData; } set { this._readStructureData = value; } }

		private string _tipologia;
		/// <summary>
		/// Tipologia duplicato da selezionare (es: Appuntamenti non pianificati, vedi -> 
		/// AppuntamentoQry.LoadPlanningEnum.notscheduled)
		/// </summary>
		public string Tipologia { get { return this._tipologia; } set { this._tipologia = value; } } 
		
		private bool _getDistributionList = true;
		/// <summary>
		/// true se estrarre la lista delle distribuzioni; default true.
		/// </summary>
		public bool GetDistributionList { get { return this._getDistributionList; } set { this._getDistributionList = value; } }
		
		private bool _getBelonginDistributionList = true;
		/// <summary>
		/// true se estrarre la "lista delle distribuzioni dell'appartenente"; default true.
		/// </summary>
		public bool GetBelongingDistributionList { get { return this._getBelonginDistributionList; } set { this._getBelonginDistributionList = value; } }

		/// <summary>
		/// Three states: true gives only hidden, false only non-hidden, null both.
		/// </summary>
		private NullableBool _hidden = new NullableBool();
		/// <summary>
		/// Qualora valorizzato a true restituisce solo appuintamenti hidden, 
		/// se a false non hidden, se null entrambi.
		/// </summary>
		public bool? GetHidden { get { return this._hidden.Get(); } set { this._hidden.Set(value); } }

        private NullableBool _avvisi = new NullableBool();
        /// <summary>
        /// Qualora valorizzato a true restituisce solo appuntamenti avviso, 
        /// se a false non come avviso, se null entrambi.
        /// </summary>
        public bool? GetAvvisi { get { return this._avvisi.Get(); } set { this._avvisi.Set(value); } }

        private string _soggettoFatturante;
		/// <summary>
		/// Codice soggetto fatturante da filtrare in "equals"
		/// </summary>
		public string SoggettoFatturante { get { return this._soggettoFatturante; }set { this._soggettoFatturante = value; } }

		private AgendaQry.SortCriteriaEnum _sortCriteria;
		/// <summary>
		/// Per scegliere il tipo di sort
		/// </summary>
		public AgendaQry.SortCriteriaEnum SortCriteria { get { return this._sortCriteria; } set { this._sortCriteria = value; } }

		public AgendaQry() { }
	}
}
