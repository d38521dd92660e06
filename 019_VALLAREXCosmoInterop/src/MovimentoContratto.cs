/*
 * Carries movement exclusion data and contract movements as serializable objects.
 * MovementExcludeFields copies exclusion state from any IMovementExcludeFields through Initialize.
 * MovementExcludeFieldsComplete redeclares most of those members with its own fields; its
 * Initialize fills both the inherited copies and its own, and InitializeEx adds the description
 * and year-number values. MovimentoContratto extends that chain, hides Id and ItemClass once more,
 * and keeps all three Id copies equal through its setter. MovimentoContrattoQry holds nullable
 * search criteria, and AnagraficaClienteSaConfig bundles a client record with update parameters.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	#region MovementExcludeFields
	/// <summary>
	/// Flat copy of exclusion state. ItemClass has no setter and only Initialize assigns it, so an
	/// instance built with the parameterless constructor keeps the enum's default value.
	/// </summary>
	[Serializable]
	public class MovementExcludeFields : IMovementExcludeFields
	{
		/// <summary>
		/// Copies everything from mov at construction; a null mov makes Initialize throw a
		/// NullReferenceException on its first member read.
		/// </summary>
		public MovementExcludeFields(IMovementExcludeFields mov)
		{
			this.Initialize(mov);
		}

		public MovementExcludeFields(){}
		
		/// <summary>
		/// Overwrites every field from mov, including Id and ItemClass. The method is not virtual,
		/// so a call made through a MovementExcludeFields-typed reference runs this version even on
		/// derived objects.
		/// </summary>
		public void Initialize(
			IMovementExcludeFields mov)
		{
			_excludeChanged = mov.ExcludeChanged;
			_excludeDateExcl.Set( mov.ExcludeDate );
			_excludeDraftId.Set( mov.ExcludeDraftId );
			_excluded = mov.Excluded;
			_excludefrom = mov.ExcludeFrom;
			_excludeUsername = mov.ExcludeUsername;
			_itemClass = mov.ItemClass;
			_id = mov.Id;
		}
		
		MovementExclude.ItemClassEnum _itemClass;
		public MovementExclude.ItemClassEnum ItemClass
		{
			get{ return _itemClass; }
		}

		int _id;
		public int Id
		{
			get{ return _id; }
			set{ _id = value; }
		}

		/// <summary>
		/// Set to false explicitly; the other flag relies on the bool default, which is also false.
		/// </summary>
		bool _excludeChanged = false;
		public bool ExcludeChanged
		{
			get{ return _excludeChanged; }
			set{ _excludeChanged = value; }
		}
		
		bool _excluded;
		public bool Excluded
		{
			get{ return _excluded; }
			set{ _excluded = value; }
		}
		
		/// <summary>
		/// undefined is the last member, so a freshly built instance reads insertExclude, the zero
		/// value, not undefined.
		/// </summary>
		public enum ExcludeFromEnum
		{
			insertExclude,
			updateExclude,
			updateRestore,
			draftExclude,
			draftpreviewExclude,
			undefined
		}
		ExcludeFromEnum _excludefrom;
		public ExcludeFromEnum ExcludeFrom
		{
			get{ return _excludefrom; }
			set{ _excludefrom = value; }
		}

		string _excludeUsername;
		public string ExcludeUsername
		{
			get{ return _excludeUsername; }
			set{ _excludeUsername = value; }
		}
		
		/// <summary>
		/// Both helpers are created inline and never reassigned in this class, so ExcludeDate and
		/// ExcludeDraftId always have a backing object.
		/// </summary>
		NullableDatetime _excludeDateExcl = new NullableDatetime();
		public Nullable<DateTime> ExcludeDate
		{
			get{ return _excludeDateExcl.Get(); }
			set{ _excludeDateExcl.Set( value ); }
		}
		
		NullableInt _excludeDraftId = new NullableInt();
		public Nullable<int> ExcludeDraftId
		{
			get{ return _excludeDraftId.Get(); }
			set{ _excludeDraftId.Set( value ); }
		}
	}
	
	/// <summary>
	/// Adds description, year-number and further nullable id fields. It also redeclares Id,
	/// ExcludeChanged, Excluded, ExcludeFrom, ExcludeUsername, ExcludeDate and ExcludeDraftId with
	/// fields of its own. Each of those values therefore exists twice, and which copy is read
	/// depends on the reference used to reach it.
	/// </summary>
	[Serializable]
	public class MovementExcludeFieldsComplete : MovementExcludeFields, IMovementExcludeFieldsComplete
	{
		public MovementExcludeFieldsComplete(){}
		
		/// <summary>
		/// The extended fields stay unset.
		/// </summary>
		public MovementExcludeFieldsComplete(IMovementExcludeFields mov)
		{
			// This call resolves to the new Initialize declared below, not the base one, so both
			// copies of the shared fields are filled.
			this.Initialize(mov);
		}
		
		/// <summary>
		/// Calls the base Initialize, which fills the base-class fields, and copies the same
		/// values into the hiding fields declared here.
		/// </summary>
		public new void Initialize(
			IMovementExcludeFields mov)
		{
			// ItemClass is not redeclared in this class, so this base call is the only step that
			// sets it.
			base.Initialize(mov);
			_id = mov.Id;
			_excludeChanged = mov.ExcludeChanged;
			_excluded = mov.Excluded;
			_excludefrom = mov.ExcludeFrom;
			_excludeUsername = mov.ExcludeUsername;
			_excludeDateExcl.Set( mov.ExcludeDate );
			_excludeDraftId.Set( mov.ExcludeDraftId );
		}
		
		/// <summary>
		/// Initialize fills the base-class fields and the fields declared here. ExcludeUsernameDesc
		/// and the three AnnoNr values are copied, and each AnnoNr is cloned only when it is not
		/// null. A null source AnnoNr leaves the existing value in place instead of clearing it.
		/// </summary>
		public void InitializeEx(
			IMovementExcludeFieldsComplete mov)
		{
			// Resolves to the new Initialize, so both copies of the shared fields are written
			// before the extended ones.
			this.Initialize(mov);
			_excludeUsernameDesc = mov.ExcludeUsernameDesc;
			if (mov.ExcludeDraftYearNr != null) _excludeDraftYearNr = mov.ExcludeDraftYearNr.Clone();
			if (mov.ExcludePracticeYearNr != null) _excludePracticeYearNr = mov.ExcludePracticeYearNr.Clone();
			if (mov.ExcludeContractYearNr != null) _excludeContractYearNr = mov.ExcludeContractYearNr.Clone();
		}

		#region fields

		/// <summary>
		/// Hides MovementExcludeFields.Id without override; through a MovementExcludeFields
		/// reference, the base field is read instead.
		/// </summary>
		int _id;
		public int Id
		{
			get{ return _id; }
			set{ _id = value; }
		}

		bool _excludeChanged = false;
		public bool ExcludeChanged
		{
			get{ return _excludeChanged; }
			set{ _excludeChanged = value; }
		}
		
		bool _excluded;
		public bool Excluded
		{
			get{ return _excluded; }
			set{ _excluded = value; }
		}
		
		MovementExcludeFields.ExcludeFromEnum _excludefrom;
		public MovementExcludeFields.ExcludeFromEnum ExcludeFrom
		{
			get{ return _excludefrom; }
			set{ _excludefrom = value; }
		}

		string _excludeUsername;
		public string ExcludeUsername
		{
			get{ return _excludeUsername; }
			set{ _excludeUsername = value; }
		}

		string _excludeUsernameDesc;
		public string ExcludeUsernameDesc
		{
			get{ return _excludeUsernameDesc; }
			set{ _excludeUsernameDesc = value; }
		}
		
		NullableDatetime _excludeDateExcl = new NullableDatetime();
		public Nullable<DateTime> ExcludeDate
		{
			get{ return _excludeDateExcl.Get(); }
			set{ _excludeDateExcl.Set( value ); }
		}

		AnnoNr _excludeDraftYearNr;
		public AnnoNr ExcludeDraftYearNr
		{
			get{ return _excludeDraftYearNr; }
			set{ _excludeDraftYearNr = value; }
		}
		
		NullableInt _excludeDraftId = new NullableInt();
		public Nullable<int> ExcludeDraftId
		{
			get{ return _excludeDraftId.Get(); }
			set{ _excludeDraftId.Set( value ); }
		}
		
		/// <summary>
		/// ExcludePracticeId, ExcludeTemplateId, ExcludeContractId and ExcludeContractRowId exist
		/// only in this class, and neither Initialize nor InitializeEx writes them.
		/// </summary>
		NullableInt _excludePracticeId = new NullableInt();
		public Nullable<int> ExcludePracticeId
		{
			get{ return _excludePracticeId.Get(); }
			set{ _excludePracticeId.Set( value ); }
		}
		
		NullableInt _excludeTemplateId = new NullableInt();
		public Nullable<int> ExcludeTemplateId
		{
			get{ return _excludeTemplateId.Get(); }
			set{ _excludeTemplateId.Set( value ); }
		}

		AnnoNr _excludePracticeYearNr;
		public AnnoNr ExcludePracticeYearNr
		{
			get{ return _excludePracticeYearNr; }
			set{ _excludePracticeYearNr = value; }
		}
		
		NullableInt _excludeContractId = new NullableInt();
		public Nullable<int> ExcludeContractId
		{
			get{ return _excludeContractId.Get(); }
			set{ _excludeContractId.Set( value ); }
		}

		AnnoNr _excludeContractYearNr;
		public AnnoNr ExcludeContractYearNr
		{
			get{ return _excludeContractYearNr; }
			set{ _excludeContractYearNr = value; }
		}

		NullableInt _excludeContractRowId = new NullableInt();
		public Nullable<int> ExcludeContractRowId
		{
			get{ return _excludeContractRowId.Get(); }
			set{ _excludeContractRowId.Set( value ); }
		}
		#endregion
	}
	#endregion

	#region MovimentoContratto
	
	/// <summary>
	/// Contract movement. It hides Id and ItemClass again; setting Id here sets the hidden base
	/// copies too, while ItemClass still depends on the static type used to reach it.
	/// </summary>
	[Serializable]
	public class MovimentoContratto : MovementExcludeFieldsComplete, IMovementExcludeFields
	{
		/// <summary>
		/// Re-listing IMovementExcludeFields maps interface calls to the members declared here.
		/// Through the interface, ItemClass returns rate and Id returns this class's _id.
		/// </summary>
		public MovimentoContratto(){}
		
		public const string TIPO_CONTRATTO = "C";
		public const string TIPO_RIGOCONTRATTO = "R";
		public const string TIPO_PRATICA = "P";

		/// <summary>
		/// Third copy of Id. The inherited Initialize and InitializeEx write only the two inherited
		/// copies, so this one changes only through the setter below.
		/// </summary>
		private int _id;		
		public int Id
		{
			get{ return _id; }
			set
			{
				_id = value;
				// Writes the hiding field in MovementExcludeFieldsComplete, and the cast on the
				// next line writes the one in MovementExcludeFields, so an Id of 5 set here reads
				// 5 through every static type.
				base.Id = value;
				((MovementExcludeFields)this).Id = value;
			}
		}
		
		private int _rigocontrattoid;
		public int IdRigoContratto
		{
			get{ return _rigocontrattoid; }
			set{ _rigocontrattoid = value; }
		}

		private int _contrattoId;
		public int IdContratto
		{
			get{ return _contrattoId; }
			set{ _contrattoId = value; }
		}
		
		private int _praticaId;
		public int IdPratica
		{
			get{ return _praticaId; }
			set{ _praticaId = value; }
		}
		
		private string _operatoreIdStudio;
		public string OperatoreIdStudio
		{
			get { return _operatoreIdStudio; }
			set { _operatoreIdStudio = value; }
		}
		
		private string _operatoreUsername;
		public string OperatoreUsername
		{
			get { return _operatoreUsername; }
			set { _operatoreUsername = value; }
		}
		
		private string _tipomovimento;
		public string TipoMovimento
		{
			get { return _tipomovimento; }
			set { _tipomovimento = value; }
		}

		/// <summary>
		/// Tick storage: DateTimeKind is lost, and an unset value reads DateTime.MinValue.
		/// </summary>
		private long _dataorainizio;
		public DateTime DataOraInizio
		{
			get
			{
				return new DateTime(_dataorainizio);
			}
			set
			{
				_dataorainizio = value.Ticks;
			}
		}
		private string _descrizione;
		public string Descrizione
		{
			get { return _descrizione; }
			set { _descrizione = value; }
		}
		
		private string _tcrUsername;
		public string TcrUsername
		{
			get{ return _tcrUsername; }
			set{ _tcrUsername = value; }
		}
		
		private string _tcrIdSoggettoFatturante;
		public string TcrIdSoggettoFatturante
		{
			get{ return _tcrIdSoggettoFatturante; }
			set{ _tcrIdSoggettoFatturante = value; }
		}
		
		#region System Fields
		/// <summary>
		/// The third StatusEnum in this namespace. It is separate from Contratto.StatusEnum even
		/// though the members match, so values need a cast to move between them. A new movement
		/// reads unchanged.
		/// </summary>
		public enum StatusEnum { unchanged, updated, inserted, deleted }
		private StatusEnum _status;
		public StatusEnum Status
		{
			get { return _status; }
			set { _status = value; }
		}
		#endregion
		
		#region Online Fields
		private bool _closed;
		private string _codicePrestazione;
		private decimal _importo;
		#endregion
		
		
		
		public string CodicePrestazione
		{
			get{ return _codicePrestazione; }
			set{ _codicePrestazione = value; }
		}
		/// <summary>
		/// The decimal amount is stored as given; nothing here computes it from Quantita.
		/// </summary>
		public decimal Importo
		{
			get{ return _importo; }
			set{ _importo = value; }
		}
		
		private int _idbozza;
		public int IdBozza
		{
			get{ return _idbozza; }
			set{ _idbozza = value; }
		}
		
		private bool _travasato;
		public bool Travasato
		{
			get{ return _travasato; }
			set{ _travasato = value; }
		}
		
		#region fields
		
		private bool _modificato;
		private string _nrparcella;
		private string _tipoparcella;
		/// <summary>
		/// The nullable helpers are created inline, so DataParcella, Descrittivo, IdMovimentoRif
		/// and RigoBozzaId always have a backing object.
		/// </summary>
		private NullableDatetime _dataparcella = new NullableDatetime();
		private NullableBool _descrittivo = new NullableBool();
		private NullableInt _idmovimentorif = new NullableInt();
		private AnnoNr _annonrbozza;
		
		private NullableInt _rigoBozzaId = new NullableInt();
		
		#endregion

		public bool Modificato
		{
			get{ return _modificato; }
			set{ _modificato = value; }
		}

		public string NrParcella
		{
			get{ return _nrparcella; }
			set{ _nrparcella = value; }
		}

		public string TipoParcella
		{
			get{ return _tipoparcella; }
			set{ _tipoparcella = value; }
		}
		
		public Nullable<DateTime> DataParcella
		{
			get{ return _dataparcella.Get(); }
			set{ _dataparcella.Set( value ); }
		}
		
		public Nullable<bool> Descrittivo
		{
			get{ return _descrittivo.Get(); }
			set{ _descrittivo.Set( value ); }
		}
		
		public Nullable<int> IdMovimentoRif
		{
			get{ return _idmovimentorif.Get(); }
			set{ _idmovimentorif.Set( value ); }
		}
	
		public AnnoNr AnnoNrBozza
		{
			get{ return _annonrbozza; }
			set{ _annonrbozza = value; }
		}

		/// <summary>
		/// A plain int that reads 0 when unset, with no range check.
		/// </summary>
		private int _quantita;
		public int Quantita
		{
			get{ return _quantita; }
			set{ _quantita = value; }
		}
		
		public Nullable<int> RigoBozzaId
		{
			get{ return _rigoBozzaId.Get(); }
			set{ _rigoBozzaId.Set( value ); }
		}
		
		/// <summary>
		/// Returns the constant rate with no backing field, so whatever Initialize copies into the
		/// base ItemClass does not change what this property returns.
		/// </summary>
		public MovementExclude.ItemClassEnum ItemClass
		{
			get{ return MovementExclude.ItemClassEnum.rate; }
		}
	}
	#endregion

	#region MovimentoContrattoQry

	/// <summary>
	/// Query criteria. Ids, flags and dates are held in nullable helpers and exposed as nullable
	/// types, while strings and AnnoNr bounds are plain fields, so each criterion can be left
	/// without a value.
	/// </summary>
	[Serializable]
	public class MovimentoContrattoQry
	{
		public MovimentoContrattoQry(){}
		
		#region fields
		
		private NullableInt _id = new NullableInt();
		private NullableInt _rigocontrattoid = new NullableInt();
		private NullableInt _idContratto = new NullableInt();
		private NullableInt _idpratica = new NullableInt();
		private NullableInt _idrigocontrattopratica = new NullableInt();
		
		private string _idcliente;
		private string _operatoreIdStudio;
		private string _operatoreUsername;
		private string _tipomovimento;
		private NullableDatetime _dataorainizioDa = new NullableDatetime();
		private NullableDatetime _dataorainizioA = new NullableDatetime();
		
		private AnnoNr _nrPraticaDa;
		private AnnoNr _nrPraticaA;

		private NullableBool _travasato = new NullableBool();

		private NullableBool _modificato = new NullableBool();

		private NullableBool _descrittivo = new NullableBool();
		
		private NullableInt _idmovimentorif = new NullableInt();
		
		private NullableInt _idbozza = new NullableInt();
		
		#endregion

		public Nullable<int> Id
		{
			get{ return _id.Get(); }
			set{ _id.Set( value ); }
		}
		
		public Nullable<int> IdRigoContratto
		{
			get{ return _rigocontrattoid.Get(); }
			set{ _rigocontrattoid.Set( value ); }
		}
		
		public Nullable<int> IdContratto
		{
			get{ return _idContratto.Get(); }
			set{ _idContratto.Set( value ); }
		}
		
		public Nullable<int> IdPratica
		{
			get{ return _idpratica.Get(); }
			set{ _idpratica.Set( value ); }
		}
		
		public Nullable<int> IdRigoContrattoPratica
		{
			get{ return _idrigocontrattopratica.Get(); }
			set{ _idrigocontrattopratica.Set( value ); }
		}
		
		public string IdCliente
		{
			get{ return _idcliente; }
			set{ _idcliente = value; }
		}
		
		public string OperatoreIdStudio
		{
			get { return _operatoreIdStudio; }
			set { _operatoreIdStudio = value; }
		}
		
		public string OperatoreUsername
		{
			get { return _operatoreUsername; }
			set { _operatoreUsername = value; }
		}
		
		public string TipoMovimento
		{
			get { return _tipomovimento; }
			set { _tipomovimento = value; }
		}
		
		/// <summary>
		/// DataOraInizioDa and DataOraInizioA are set independently; no check orders them.
		/// </summary>
		public Nullable<DateTime> DataOraInizioDa
		{
			get{ return _dataorainizioDa.Get(); }
			set{ _dataorainizioDa.Set( value ); }
		}
		
		public Nullable<DateTime> DataOraInizioA
		{
			get{ return _dataorainizioA.Get(); }
			set{ _dataorainizioA.Set( value ); }
		}

		public AnnoNr NrPraticaDa
		{
			get{ return _nrPraticaDa; }
			set{ _nrPraticaDa = value; }
		}
		
		public AnnoNr NrPraticaA
		{
			get{ return _nrPraticaA; }
			set{ _nrPraticaA = value; }
		}
		
		public Nullable<int> IdBozza
		{
			get{ return _idbozza.Get(); }
			set{ _idbozza.Set( value ); }
		}
		
		/// <summary>
		/// Named Travaso but backed by _travasato, the counterpart of MovimentoContratto.Travasato.
		/// </summary>
		public Nullable<bool> Travaso
		{
			get{ return _travasato.Get(); }
			set{ _travasato.Set( value ); }
		}

		public Nullable<bool> Modificato
		{
			get{ return _modificato.Get(); }
			set{ _modificato.Set( value ); }
		}

		public Nullable<bool> Descrittivo
		{
			get{ return _descrittivo.Get(); }
			set{ _descrittivo.Set( value ); }
		}
		
		public Nullable<int> IdMovimentoRif
		{
			get{ return _idmovimentorif.Get(); }
			set{ _idmovimentorif.Set( value ); }
		}
		
	}
	#endregion
	#region AnagraficaClienteSa

	/// <summary>
	/// Bundles a client record with two update parameter sets and a NewLocsAndFrazioni instance.
	/// The record is fixed at construction because AnagraficaSa has no setter.
	/// </summary>
	[Serializable]
	public class AnagraficaClienteSaConfig
	{
		/// <summary>
		/// The parameterless form creates a fresh AnagraficaClienteSa, so AnagraficaSa is non-null.
		/// The other constructor stores whatever it is given, null included.
		/// </summary>
		public AnagraficaClienteSaConfig()
		{
			_anagraficaclientesa = new AnagraficaClienteSa();
		}
		
		public AnagraficaClienteSaConfig( AnagraficaClienteSa pAnagraficaSa )
		{
			_anagraficaclientesa = pAnagraficaSa;
		}

		/// <summary>
		/// Public fields rather than properties; callers assign them directly, and this class never
		/// sets them.
		/// </summary>
		public DataUpdateParam DataUpdateParamMain;

		public DataUpdateParam DataUpdateParamLinked;

		/// <summary>
		/// Created inline, so every config starts with its own instance.
		/// </summary>
		public NewLocsAndFrazioni DataNewLocsAndFrazioni = new NewLocsAndFrazioni();

		AnagraficaClienteSa _anagraficaclientesa;
		public AnagraficaClienteSa AnagraficaSa
		{
			get{ return _anagraficaclientesa; }
		}
	}

	#endregion
	
}
