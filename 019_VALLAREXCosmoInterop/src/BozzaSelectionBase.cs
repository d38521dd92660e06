/*
 * Selection filters for drafts: customers, studio, AnnoNr ranges for practice, contract and draft
 * numbers, date and year ranges, practice and fee types, practice status flags, row source,
 * templates and ids. It also holds a nested movement query and a query alias. Some lists and both
 * nested objects are get-only, so callers fill the instances created here. BozzaQryBase copies
 * these properties by reflection, and Clone deep-copies them by binary serialization.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class BozzaSelectionBase
	{
        /// <summary>
        /// It is created with the selection and never replaced through the property, so MovQuery is
        /// not null. BozzaQryBase's copy fills its properties rather than swapping it.
        /// </summary>
        private BozzaMovQryBase _movQry = new BozzaMovQryBase();
        public BozzaMovQryBase MovQuery
        {
            get 
            { 
                return _movQry; 
            }
        }

		private System.Collections.ArrayList _clienti = new System.Collections.ArrayList();
		public System.Collections.ArrayList Clienti 
		{
			get { return _clienti; } 
			// Clienti and IdList have setters, so they can be swapped for another list or set to
			// null; Modelli has none.
			set {_clienti=value;}
		} 
		
		private string _idstudio;
		public string IdStudio
		{
			get { return _idstudio;}
			set { _idstudio = value;}
		} 

		
        /// <summary>
        /// Usare MovQuery.TitolareCostiRicavi
        /// </summary>
		private string _titolarecostiricavi;
		public string TitolareCostiRicavi
		{
			get { return _titolarecostiricavi; }
			set { _titolarecostiricavi = value; }
		}

		/// <summary>
		/// The AnnoNr range ends stay null until a caller assigns them.
		/// </summary>
		private AnnoNr _praticada; 
		public AnnoNr NrPraticaDa
		{
			get { return _praticada;}
			set { _praticada = value;}
		} 
		private AnnoNr _praticaa;
		public AnnoNr NrPraticaA
		{
			get { return _praticaa;}
			set { _praticaa = value;}
		} 

		private string _soggettofatturante;
		public string Soggettofatturante
		{
			get {return _soggettofatturante; }
			set {_soggettofatturante =value; }
		}


		private BozzaSelectionBase.TipoMovimentoEnum _tipoMovimento;
		public BozzaSelectionBase.TipoMovimentoEnum TipoMovimento
		{
			get {return _tipoMovimento;}
			set { _tipoMovimento=value;}
		}

		private AnnoNr _contrattoda;
		public AnnoNr NrContrattoDa
		{
			get { return _contrattoda; }
			set { _contrattoda = value; }
		}
		private AnnoNr _contrattoa;
		public AnnoNr NrContrattoA
		{
			get { return _contrattoa; }
			set { _contrattoa = value; }
		}

       private AnnoNr _bozzada;
		public AnnoNr NrBozzaDa
		{
			get { return _bozzada; }
			set { _bozzada = value; }
		}
		private AnnoNr _bozzaa;
		public AnnoNr NrBozzaA
		{
			get { return _bozzaa; }
			set { _bozzaa = value; }
		}
		
		private StrutturaQry.TipoPraticaEnum _tipoPratica = StrutturaQry.TipoPraticaEnum.tutte;
		public StrutturaQry.TipoPraticaEnum TipoPratica
		{
			get { return _tipoPratica; }
			set { _tipoPratica = value; }
		}
		private StrutturaQry.TipoOnorarioEnum _tipoOnorario = StrutturaQry.TipoOnorarioEnum.tutti;
		public StrutturaQry.TipoOnorarioEnum TipoOnorario
		{
			get { return _tipoOnorario; }
			set { _tipoOnorario = value; }
		}

		private NullableDatetime _dataDa = new NullableDatetime();
		public  DateTime? DataDa
		{
			get {return _dataDa.Get();}
			set {_dataDa.Set(value);}
		}

		private NullableDatetime _dataA = new NullableDatetime();
		public  DateTime? DataA
		{
			get {return _dataA.Get();}
			set {_dataA.Set(value);}
		}

		/// <summary>
		/// AnnoBozza is a plain int starting at 0, unlike the nullable AnnoDa and AnnoA, so it has
		/// no unset state separate from zero.
		/// </summary>
		private int _annoBozza = 0;
		public int AnnoBozza 
		{
			get {return _annoBozza;}
			set {_annoBozza=value;}
		}

		private NullableInt _annoda= new NullableInt();
		public  int? AnnoDa
		{
			get {return _annoda.Get();}
			set {_annoda.Set(value);}
		}
		private NullableInt _annoa= new NullableInt();
		public  int? AnnoA
		{
			get {return _annoa.Get();}
			set {_annoa.Set(value);}
		}

		private bool _calcTotals;
		public bool CalcTotals
		{
			get { return _calcTotals; }
			set { _calcTotals = value; }
		}

		private System.Collections.ArrayList _idList = new System.Collections.ArrayList();
		public System.Collections.ArrayList IdList 
		{
			get {return _idList;} 
			set {_idList=value;}
		}
		
		private System.Collections.ArrayList _modelli = new System.Collections.ArrayList();
		public System.Collections.ArrayList Modelli
		{
			get {return _modelli;}
		}
		
		/// <summary>
		/// The field is protected so BozzaQryBase's copy constructor can replace it with a clone,
		/// since Alias has no setter.
		/// </summary>
		protected AliasForQuery _alias = new AliasForQuery();
		public AliasForQuery Alias
		{
			get { return _alias; } 
		}

		#region enum PracticeStatusEnum
		/// <summary>
		/// Defaults to all three status flags, 0x07, which is the value GetPracticeStatusAll tests
		/// for.
		/// </summary>
		private PracticeStatusEnum _practiceStatus = PracticeStatusEnum.inprogress | PracticeStatusEnum.tobestarted | PracticeStatusEnum.closed;
		public PracticeStatusEnum PracticeStatus { get { return _practiceStatus; } set { _practiceStatus = value; } }
		
		/// <summary>
		/// Check se il filter stato pratica è impostato su "Tutti"
		/// </summary>
		/// <returns></returns>
		public Boolean GetPracticeStatusAll()
		{
			return this.GetPracticeStatus(PracticeStatusEnum.inprogress | PracticeStatusEnum.tobestarted | PracticeStatusEnum.closed);
		}

		/// <summary>
		/// Filtro Pratiche In corso/Da iniziare/Chiusa
		/// </summary>
		/// <returns></returns>
		public Boolean GetPracticeStatus(PracticeStatusEnum pPracticeStatus)
		{
			// True only if every bit of the argument is set. With status 0x05 (inprogress|closed),
			// asking for closed gives 0x05&0x04=0x04, so true. Asking for all three gives 0x05,
			// not 0x07, so false. An argument of 0 always gives true.
			return (this._practiceStatus & pPracticeStatus) == pPracticeStatus;
		}
		#endregion

        #region enum DraftRowsSourceEnum
        /// <summary>
		/// Indica la sorgente dei rigo bozza da utilizzare
        /// - all: tutte le sorgenti
        /// - practiceContract: Pratica o contratto
        /// - template: Modello
		/// </summary>
        public enum DraftRowsSourceEnum { all, practiceContract, template }

        /// <summary>
        /// Starts at all, the first member of the enum.
        /// </summary>
        private DraftRowsSourceEnum _draftRowsSource;
        public DraftRowsSourceEnum DraftRowsSource
        {
            get { return _draftRowsSource; }
            set { _draftRowsSource = value; }
        }
        #endregion
		
		#region Clone
		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public BozzaSelectionBase Clone()
		{	
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();

			bf.Serialize(mStr, this);
			mStr.Flush();

			mStr.Position = 0;
			// BinaryFormatter records the runtime type, so cloning a subclass through this method
			// returns an instance of that subclass, typed as BozzaSelectionBase.
			return (BozzaSelectionBase)bf.Deserialize(mStr);
		}
		#endregion

		#region enum
		/// <summary>
		/// The flag values are distinct powers of two, so statuses can be combined with | and
		/// tested with &amp;.
		/// </summary>
		[Flags]
		public enum PracticeStatusEnum
		{
			inprogress = 0x01,
			tobestarted = 0x02,
			closed = 0x04
		}
		public enum TipoMovimentoEnum{ tutti, noninbozza, inbozza }

		#endregion
	}
}
