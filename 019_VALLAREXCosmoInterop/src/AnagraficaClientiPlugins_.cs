/*
 * Holds the data types for customer master records: two query objects that carry filter values and
 * sort lists, an id/code pair, a wrapper that forwards IMasterDataEx members to one inner object,
 * a customer entity built on that wrapper, and address and contact holders. Every forwarded
 * customer property reads and writes that inner instance. Fields declared in the subclass are
 * stored next to it. Five of the classes copy themselves through an in-memory BinaryFormatter
 * round trip, which gives a deep copy of the object graph. Several dates are kept as long values
 * converted by _Date, and optional integers sit in NullableInt holders behind int? properties.
 */
using System;
using System.Collections;

using System.IO;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
	#region Classi che implementano i contratti
	[Serializable]
	public class AnagraficaClienteSaQry : ICloneable, IMasterDataQryEx
	{
		#region Members
		private bool _isended = false;
		private string _idcliente;
		private string _codice;
		private string _subjectType;
		private string _denominazione;
		private string _idtiposoggetto;
		private string _cognome;
		private string _nome;
		private string _partitaIVA;
		private string _codicefiscale;
		private string _codsf;
		private string _codtcr;
		#endregion

		#region Valori per l'ordinamento (ascendente/discendenti) case-insensitive

		/// <summary>
		/// Sort field names and sort directions live in two independent lists. This class does not
		/// tie them together, so keeping an entry in one list matched with an entry in the other is
		/// up to whoever fills them.
		/// </summary>
		private ArrayList _campiorderby = new ArrayList();
		private ArrayList _dirorderby = new ArrayList();

		public ArrayList CampiOrderBy
		{
			get {return _campiorderby;}
			set {_campiorderby = value;}
		}
		
		public ArrayList DirOrderBy
		{
			get {return _dirorderby;}
			set {_dirorderby = value;}
		}
		#endregion

		/// <summary>
		/// Starts as an empty NullableInt holder rather than null, so the getter returns a holder
		/// unless a caller assigns null.
		/// </summary>
		private NullableInt _idNaturaGiuridica = new NullableInt();
		public NullableInt IdNaturaGiuridica
		{
			get { return _idNaturaGiuridica; }
			set { _idNaturaGiuridica = value; }
		}

		/// <summary>
		/// Single backing store for both Id and SerialId.
		/// </summary>
		NullableInt _serialId = new NullableInt();
		
		public int Id
		{
			// Maps a missing value to 0. SerialId null gives Id 0, and SerialId 42 gives Id 42.
			get
			{
				if (this.SerialId.HasValue == false)
					return 0;
				else
					return this.SerialId.Value;
			}
			// Zero is stored as null. So Id = 0 leaves SerialId reading null, and Id = 7 stores 7.
			// This makes 0 and "no id" the same state for both properties.
			set
			{
				this._serialId.Set(value == 0 ? null : new int?(value));
			}
		}
		public int? SerialId 
		{ 
			get { return this._serialId.Get(); } 
			set { this._serialId.Set(value); } 
		}
		private bool _LightQryOnlyAnagInformation = false;
		/**Se LightQryOnlyAnagInformation è true
		  la query viene eseguita escludendo dal set di risultati, lo storico sui campi: indirizzi, PIVA, CF speciali.*/
		public bool LightQryOnlyAnagInformation
		{
			get { return _LightQryOnlyAnagInformation;}
			set { _LightQryOnlyAnagInformation = value; }
		}

		/// <summary>
		/// Stato della Anagrafica
		/// </summary>
		public bool isEnded { get { return _isended; } set { _isended = value; } }

		private bool _isdeleted;
		/// <summary>
		/// Se true i record del cliente vengono filtrati per data di modifica
		/// </summary>
		public bool isDeleted { get { return _isdeleted;} set { _isdeleted = value;}}

		public string IdCliente { get { return _idcliente; } set { _idcliente = value; } }

		public string SubjectTypeAndCode
		{
			get
			{
				// Both parts must be present. An empty code or an empty subject type yields an
				// empty string, never half a value. Example: SubjectType "C" with MnemonicCode
				// "123" yields "C123", and a null code yields "". The first check reads _codice,
				// the same field that MnemonicCode returns.
				if (string.IsNullOrEmpty(_codice)) { return ""; }
				if (string.IsNullOrEmpty(SubjectType)) { return "";}
				return this.SubjectType + this.MnemonicCode;

			}
			set
			{
				// A non-empty value is split by MasterData.SplitCode and
				// MasterData.SplitSubjectType into the code and subject-type fields, which
				// MnemonicCode and SubjectType then expose. Null or empty clears both fields
				// together.
				if (string.IsNullOrEmpty(value) == false)
				{
					_codice = MasterData.SplitCode(value);
					_subjectType = MasterData.SplitSubjectType(value);
				}
				else
				{
					_codice = null;
					_subjectType = null;
				}
			}
		}
		public string MnemonicCode
		{
			get{return _codice;}
			set{_codice = value;}
		}
		public string SubjectTypeDetail { set { _idtiposoggetto = value; } get { return _idtiposoggetto; } }
		public string SubjectType  { set { this._subjectType = value; } get { return this._subjectType; } }
		public string Denominazione { set { _denominazione = value; } get { return _denominazione; } }

		public string Vat		   { set { _partitaIVA = value; } get { return _partitaIVA; } }
		public string FiscalCode     { set { _codicefiscale = value; } get { return _codicefiscale; } }

		public string Surname { set { _cognome = value; } get { return _cognome; } }
		public string Name { set { _nome = value; } get { return _nome; } }

		public string CodSoggettoFatturante { set { _codsf = value; } get { return _codsf; } }
		public string CodTitolareCR { set { _codtcr = value; } get { return _codtcr; } }

		/// <summary>
		/// The property is get-only, but the list itself is mutable, so callers add entries
		/// directly. It starts empty, never null, and Clone copies its contents.
		/// </summary>
		private ArrayList _subjectTypeAndCodeList = new ArrayList();
		public ArrayList SubjectTypeAndCodeList { get { return this._subjectTypeAndCodeList; } }

		bool _readOnlyId = false;
		/// <summary>
		/// Valore true indica che il risultato della query restituirà gli elementi desiderati in modalità read-only.
		/// Valore false indica che il risultato della query restituirà gli elementi desiderati in modalità read-write.
		/// Valore di default = false
		/// </summary>
		public bool ReadOnlyId
		{
			get { return this._readOnlyId; }
			set { this._readOnlyId = value; }
		}

		bool _readLastModifyDate;
		/// <summary>
		/// Torna anche i dati relativi alla data e ora di ultima modifica sul master data
		/// true indica di tornare anche i dati relativi alla data e ora di ultima modifica sul master data
		/// false indica di non tornare anche i dati relativi alla data e ora di ultima modifica sul master data
		/// default = false
		/// </summary>
		public bool ReadLastModifyDate
		{
			get { return this._readLastModifyDate; }
			set { this._readLastModifyDate = value; }
		}

		#region ICloneable Members

		/// <summary>
		/// Deep copy via BinaryFormatter. Every field, including the ArrayLists and the NullableInt
		/// holders, is serialized and rebuilt, so the copy shares no mutable objects with the
		/// original. Serialization throws if any reachable object's type is not serializable.
		/// </summary>
		public object Clone()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms,this);
			// Rewinding is required because Serialize leaves the position at the end of the
			// stream. Without it, Deserialize would start reading past the written data.
			ms.Flush();
			ms.Position= 0;

			return (AnagraficaClienteSaQry)bf.Deserialize(ms);			
		}

		#endregion
	}

	/// <summary>
	/// Paged query filter whose text criteria are SingleFieldQry objects rather than plain strings.
	/// It also carries sort lists and flags for end state, deletion, read-only results and linked
	/// master data.
	/// </summary>
	[Serializable]
	public class AnagraficaClientePagedQry : IAnagraficaClientePagedQry
	{
		#region Valori per l'ordinamento (ascendente/discendenti) case-insensitive

		private ArrayList _campiorderby;
		private ArrayList _dirorderby;

		/// <summary>
		/// Creates every sort list and criterion object up front, so callers can set values on
		/// FiscalCode, Surname and the rest without checking for null. A property setter can still
		/// replace one of them with null afterwards.
		/// </summary>
		public AnagraficaClientePagedQry()
		{
			_campiorderby = new ArrayList();
			_dirorderby = new ArrayList();

			this._surname = new SingleFieldQry();
			this._name = new SingleFieldQry();
			this._fiscalcode = new SingleFieldQry();
			this._vatnumber = new SingleFieldQry();
			this._code = new SingleFieldQry();
			this._companyname = new SingleFieldQry();
			this._denomination = new SingleFieldQry();
		}

		public ArrayList CampiOrderBy
		{
			get {return _campiorderby;}
			set {_campiorderby = value;}
		}
		
		public ArrayList DirOrderBy
		{
			get {return _dirorderby;}
			set {_dirorderby = value;}
		}
		#endregion

		#region Members

		private SingleFieldQry		_fiscalcode;
		private SingleFieldQry		_vatnumber;

		private SingleFieldQry		_surname;
		private SingleFieldQry		_name;

		private SingleFieldQry		_companyname;
		private SingleFieldQry		_code;
		private SingleFieldQry		_denomination;

		private NullableInt _idNaturaGiuridica = new NullableInt();
		/// <summary>
		/// Exposed as int? while stored in a NullableInt, unlike the query above, which exposes the
		/// holder itself.
		/// </summary>
		public int? IdNaturaGiuridica
		{
			get { return _idNaturaGiuridica.Get(); }
			set { _idNaturaGiuridica.Set(value); }
		}
		
		public SingleFieldQry FiscalCode {get{ return this._fiscalcode;} set{ this._fiscalcode = value; }}
		public SingleFieldQry VatNumber { get { return this._vatnumber; } set { this._vatnumber = value; } }
		public SingleFieldQry Surname { get { return this._surname; } set { this._surname = value; } }
		public SingleFieldQry Name { get { return this._name; } set { this._name = value; } }
		public SingleFieldQry CompanyName { get { return this._companyname; } set { this._companyname = value; } }
		public SingleFieldQry Code { get { return this._code; } set { this._code = value; } }
		public SingleFieldQry Denomination { get { return this._denomination; } set { this._denomination = value; } }
		private bool _fieldConditionSum;
		public bool FieldConditionSum { get { return this._fieldConditionSum; } set { this._fieldConditionSum = value; } }
		/// <summary>
		/// Hands pQuery and this object to the shared helper SubjectQuery.InitFromSubjectQuery, so
		/// that logic lives in one place for every query type that uses it.
		/// </summary>
		public void InitFromSubjectQuery(ISubjectQuery pQuery) { SubjectQuery.InitFromSubjectQuery(pQuery, this); }

		/// <summary>
		/// Holds the enum's zero value until a caller sets it.
		/// </summary>
		private MasterDataQry.MasterDataTypeEnum _subjectTypeQry;
		public MasterDataQry.MasterDataTypeEnum SubjectTypeQry 
		{
			get { return this._subjectTypeQry; }
			set { this._subjectTypeQry = value; }
		}

		/// <summary>
		/// A plain int that defaults to 0, with no mapping to null, unlike the Id of
		/// AnagraficaClienteSaQry.
		/// </summary>
		private int _id;
		/// <summary>
		/// Valori viene passato come parametro per la query ma NON restituendo più l'Id della anagrafica nei risultati della query
		/// </summary>
		public int Id 
		{ 
			get { return this._id; }
			set { this._id = value; }
		}
      

		private bool _isended = false;
		/// <summary>
		/// Stato della Anagrafica
		/// </summary>
		public bool isEnded { get { return _isended; } set { _isended = value; } }

		private bool _isdeleted;
		/// <summary>
		/// Se true i record del cliente vengono filtrati per data di modifica
		/// </summary>
		public bool isDeleted { get { return _isdeleted;} set { _isdeleted = value;}}

		private string _subjectTypeDetail;
		public string SubjectTypeDetail { set { _subjectTypeDetail = value; } get { return _subjectTypeDetail; } }
		#endregion
		
		string _codsf;
		public string CodSoggettoFatturante { set { _codsf = value; } get { return _codsf; } }

		string _codtcr;
		public string CodTitolareCR { set { _codtcr = value; } get { return _codtcr; } }

		/// <summary>
		/// Same get-only, starts-empty list as in the other query. Entries are added directly to
		/// the returned list.
		/// </summary>
		private ArrayList _subjectTypeAndCodeList = new ArrayList();
		public ArrayList SubjectTypeAndCodeList { get { return this._subjectTypeAndCodeList; } }

		private bool _readOnlyId = false;
		/// <summary>
		/// Valore true indica che il risultato della query restituirà gli elementi desiderati in modalità read-only.
		/// Valore false indica che il risultato della query restituirà gli elementi desiderati in modalità read-write.
		/// Valore di default = false
		/// </summary>
		public bool ReadOnlyId
		{
			get { return this._readOnlyId; }
			set { this._readOnlyId = value; }
		}

		#region ICloneable Members

		/// <summary>
		/// Same BinaryFormatter round trip as the other query. The SingleFieldQry criteria, and
		/// HelpQuery when set, are copied too, so their types must also be serializable.
		/// </summary>
		public object Clone()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms,this);
			ms.Flush();
			ms.Position= 0;

			return (AnagraficaClientePagedQry)bf.Deserialize(ms);			
		}

		#endregion
		#region ISubjectQuery Members

		/// <summary>
		/// Starts null. Nothing in this class creates it.
		/// </summary>
		private HelpQueryClass _helpQuery;
		/// <summary>
		/// Indica i dati opzionali da tagliare per la query corrente.
		/// </summary>
		public HelpQueryClass HelpQuery { get { return this._helpQuery; } set { this._helpQuery = value; } }


		#endregion

		bool _readLinkedMasterData = true;
		/// <summary>
		/// Indica se devono essere letti anche i dati relativi alla Anagrafica linkata
		/// true indica di leggere anche i dati relativi alla Anagrafica linkata
		/// false indica di NON leggere anche i dati relativi alla Anagrafica linkata
		/// default = true
		/// </summary>
		public bool ReadLinkedMasterData
		{
			get { return this._readLinkedMasterData; }
			set { this._readLinkedMasterData = value; }
		}
	}

	/// <summary>
	/// Pairs a numeric id with the combined subject-type-and-code string. No conversion between the
	/// two happens here.
	/// </summary>
	[Serializable]
	public class AnagraficaClienteId : IAnagraficaClienteId
	{
		int _id;
		public int Id { get { return this._id; } set { this._id = value; } }

		string _subjectTypeAndCode;
		public string SubjectTypeAndCode { get { return this._subjectTypeAndCode; } set { this._subjectTypeAndCode = value; } }

	}

	/// <summary>
	/// Adapter that implements IMasterDataEx by forwarding every property, and
	/// UpdateFactListPositionGet, to one inner instance. Only ExtendedProperties is held by the
	/// wrapper itself.
	/// </summary>
	[Serializable]
	public class MasterDataExWrapper : IMasterDataEx
	{
		#region Constructors

		/// <summary>
		/// Inner object that all forwarded members read and write. It must be non-null, or every
		/// forwarded member throws NullReferenceException.
		/// </summary>
		IMasterDataEx _mdex;
		/// <summary>
		/// Per-wrapper table, created empty and never filled from the inner object. Two wrappers
		/// around the same instance therefore have separate extended properties.
		/// </summary>
		Hashtable _extendedProperties = new Hashtable();

		public MasterDataExWrapper(IMasterDataEx mdex, bool copy)
		{
			// With copy true, the wrapper works on a fresh MasterDataEx filled by
			// MasterDataEx.CopyTo, so its setters change that new object and not mdex. With copy
			// false it shares mdex, and every setter writes straight into the caller's object.
			if (copy) 
			{
				this._mdex = new MasterDataEx();
				MasterDataEx.CopyTo(mdex, this._mdex);
			}
			else
			{
				this._mdex = mdex;
			}
		}

		#endregion

		#region IMasterDataEx Members
		public string Group
		{
			get { return this._mdex.Group; }
			set { this._mdex.Group = value; }
		}

		#endregion


		#region IMasterData Members

		public string Nationality
		{
			get{ return this._mdex.Nationality; }
			set{ this._mdex.Nationality = value; }
		}

		public int? CitizenshipId
		{
			get{ return this._mdex.CitizenshipId; }
			set{ this._mdex.CitizenshipId = value; }
		}

		public int? BirthHamletId
		{
			get{ return this._mdex.BirthHamletId; }
			set{ this._mdex.BirthHamletId = value; }
		}

		public string BirthHamletName
		{
			get{ return this._mdex.BirthHamletName; }
			set{ this._mdex.BirthHamletName = value; }
		}

		public MasterData.GenderEnum Gender
		{
			get{ return this._mdex.Gender; }
			set{ this._mdex.Gender = value; }
		}

		public int? MasterDataId
		{
			get{ return this._mdex.MasterDataId; }
			set{ this._mdex.MasterDataId = value; }
		}

		public string EmailAddress
		{
			get { return this._mdex.EmailAddress; }
			set { this._mdex.EmailAddress = value; }
		}

		public DateTime? BirthDate
		{
			get { return this._mdex.BirthDate; }
			set { this._mdex.BirthDate = value; }
		}

		public int? NaturaGiuridicaId
		{
			get { return this._mdex.NaturaGiuridicaId; }
			set { this._mdex.NaturaGiuridicaId = value; }
		}

		public int? BirthCountryId
		{
			get { return this._mdex.BirthCountryId; }
			set { this._mdex.BirthCountryId = value; }
		}

		public int? BirthPlaceId
		{
			get { return this._mdex.BirthPlaceId; }
			set { this._mdex.BirthPlaceId = value; }
		}

		#endregion

		/// <summary>
		/// Returns the inner object's ValidityRange. The wrapper offers no setter for it.
		/// </summary>
		public ValidityRange ValidityRange { get { return this._mdex.ValidityRange; } }

		public MasterDataEx.UpdateFactListPostionEnum UpdateFactListPositionGet()
		{
			return this._mdex.UpdateFactListPositionGet();
		}

		#region IMasterData Members


		public string Sign
		{
			get { return this._mdex.Sign; }
			set { this._mdex.Sign = value; }
		}

		#endregion

		#region IMasterDataEx Members

		public int? AppellationId
		{
			get { return this._mdex.AppellationId; }
			set { this._mdex.AppellationId = value; }
		}

		public bool NotCommercialEntity
		{
			get { return this._mdex.NotCommercialEntity; }
			set { this._mdex.NotCommercialEntity = value; }
		}

		public Appellation AppellationComplete
		{
			get { return this._mdex.AppellationComplete; }
			set { this._mdex.AppellationComplete = value; }
		}

		public IMasterDataEx LinkedMasterData
		{
			get { return this._mdex.LinkedMasterData; }
			set { this._mdex.LinkedMasterData = value; }
		}

		public StatusEnum Status
		{
			get { return this._mdex.Status; }
			set { this._mdex.Status = value; }
		}

		public string SubjectTypeAndCodeSaved
		{
			get { return this._mdex.SubjectTypeAndCodeSaved; }
			set { this._mdex.SubjectTypeAndCodeSaved = value; }
		}

		/// <summary>
		/// Read-only, because only the getter is forwarded.
		/// </summary>
		public string Description
		{
			get { return this._mdex.Description; }
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Serializes the inner object along with the wrapper. The clone therefore owns a separate
		/// inner instance even when the original was built with copy false, provided the inner
		/// runtime type is serializable. The formatter records the runtime type, so cloning a
		/// subclass through this method still yields the subclass.
		/// </summary>
		public object Clone()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms,this);
			ms.Flush();
			ms.Position= 0;

			return (MasterDataExWrapper)bf.Deserialize(ms);			
		}

		#endregion

		#region IMasterDataEx Members


		public string SubjectTypeAndCode
		{
			get
			{
				return this._mdex.SubjectTypeAndCode;
			}
			set
			{
				this._mdex.SubjectTypeAndCode = value;
			}
		}

		public string MnemonicCode
		{
			get
			{
				return this._mdex.MnemonicCode;
			}
			set
			{
				this._mdex.MnemonicCode = value;
			}
		}

		public string Denominazione
		{
			get
			{
				return this._mdex.Denominazione;
			}
			set
			{
				this._mdex.Denominazione = value;
			}
		}

		public string Denominazione2
		{
			get
			{
				return this._mdex.Denominazione2;
			}
			set
			{
				this._mdex.Denominazione2 = value;
			}
		}

		public string Surname
		{
			get
			{
				return this._mdex.Surname;
			}
			set
			{
				this._mdex.Surname = value;
			}
		}

		public string Name
		{
			get
			{
				return this._mdex.Name;
			}
			set
			{
				this._mdex.Name = value;
			}
		}

		public string FiscalCode
		{
			get
			{
				return this._mdex.FiscalCode;
			}
			set
			{
				this._mdex.FiscalCode = value;
			}
		}

		public string Vat
		{
			get
			{
				return this._mdex.Vat;
			}
			set
			{
				this._mdex.Vat = value;
			}
		}

		public string SubjectTypeDetail
		{
			get
			{
				return this._mdex.SubjectTypeDetail;
			}
			set
			{
				this._mdex.SubjectTypeDetail = value;
			}
		}

		public string SubjectType
		{
			get
			{
				return this._mdex.SubjectType;
			}
			set
			{
				this._mdex.SubjectType = value;
			}
		}

		public string LinkedMasterDataSubjectTypeAndCode
		{
			get
			{
				return this._mdex.LinkedMasterDataSubjectTypeAndCode;
			}
			set
			{
				this._mdex.LinkedMasterDataSubjectTypeAndCode = value;
			}
		}

		public DateTime? DataInizioValidita
		{
			get
			{
				return this._mdex.DataInizioValidita;
			}
			set
			{
				this._mdex.DataInizioValidita = value;
			}
		}

		public DateTime? DataFineValidita
		{
			get
			{
				return this._mdex.DataFineValidita;
			}
			set
			{
				this._mdex.DataFineValidita = value;
			}
		}

		public Hashtable ExtendedProperties
		{
			get { return this._extendedProperties; }
		}

		#endregion
	}

	/// <summary>
	/// Customer entity. All master-data properties come from the wrapped IMasterDataEx. Deletion,
	/// validity and last-change dates, the customer id, the cessation date and the birth locality
	/// and country names are stored in this class.
	/// </summary>
	[Serializable]
	public class AnagraficaClienteSa : MasterDataExWrapper, IAnagraficaClienteId, IMasterDataEntity
	{
		#region Constructors

		/// <summary>
		/// Works on a copy, so later edits to this customer do not write into pMasterDataEx.
		/// </summary>
		public AnagraficaClienteSa(IMasterDataEx pMasterDataEx) : 
			base(pMasterDataEx, true)
		{}

		/// <summary>
		/// Wraps a brand-new MasterDataEx directly. No other code holds a reference to it, so
		/// copying is not needed.
		/// </summary>
		public AnagraficaClienteSa() : 
			base(new MasterDataEx(), false)
		{}

		#endregion

		#region Members

		private StatusEnum _statusas;
		/// <summary>
		/// Dates stored as long values. The DateTime? properties below convert through _Date.Get
		/// and _Date.Set on every access.
		/// </summary>
		private long		_datacancellazione;
		private long		_validoal;
		private long		_dataum;
		private int _idcliente;

		/// <summary>
		/// Holds the cessation date. DataCessazione reads and writes its DisabledDate.
		/// </summary>
		protected Disabling _disabling = new Disabling();
		public DateTime? DataCessazione
		{ 
			get{ return this._disabling.DisabledDate; } 
			set{ this._disabling.DisabledDate = value; } 
		}

		public DateTime? DataCancellazione			{ get { return _Date.Get(this._datacancellazione);} set { this._datacancellazione = _Date.Set(value);}}
		public DateTime? DataUltimaModifica			{ get { return _Date.Get(this._dataum); } set { this._dataum = _Date.Set(value); } }
		public DateTime? ValidoAl					{ get { return _Date.Get(this._validoal); } set { this._validoal = _Date.Set(value); } }


		/// <summary>
		/// Reports -1 when MasterDataId is null, for example 12 for MasterDataId 12. Setting Id
		/// always stores a value, so MasterDataId cannot be cleared back to null through this
		/// property.
		/// </summary>
		public int Id {
			get {
				return this.MasterDataId == null ? -1 : this.MasterDataId.Value;
			}
			set {
				this.MasterDataId = value;
			}
		}
		/// <summary>
		/// Separate from Id. This customer number is stored here and not forwarded to the master
		/// data.
		/// </summary>
		public int IdCliente { set { _idcliente = value; } get { return _idcliente; } }

		[Obsolete("Use Gender")]
		public string Sesso 
		{ 
			// Maps Gender to a one-letter code: female gives "F", male gives "M", and any other
			// value gives an empty string. There is no setter.
			get
			{
				switch(this.Gender)
				{
					case MasterData.GenderEnum.female:
						return "F" ;
					case MasterData.GenderEnum.male:
						return "M" ;
					default :
						return string.Empty;
				}
			}
		}

		/// <summary>
		/// Kept apart from the forwarded Status, so the two values can differ.
		/// </summary>
		public StatusEnum StatusAnagraficaSec { set {_statusas = value ; } get { return _statusas; } }
		private string _localitanascita;
		/// <summary>
		/// LocalitaNascita and StatoNaascita are stored in this class only. They are not linked to
		/// BirthPlaceId or BirthCountryId on the wrapped object.
		/// </summary>
		public string LocalitaNascita { get{ return this._localitanascita; } set{ this._localitanascita = value; } }
		private string _statonascita;
		public string StatoNaascita { get{ return this._statonascita; } set{ this._statonascita = value; } } 
		/// <summary>
		/// Unlike the two properties above, this one forwards to BirthHamletName on the wrapped
		/// object.
		/// </summary>
		public string FrazioneNascita { get{ return base.BirthHamletName; } set{ base.BirthHamletName = value; } }
		#endregion
		
		#region ICloneable Members

		/// <summary>
		/// Same round trip as the base Clone. The wrapped object, the Disabling holder and the
		/// local fields are all copied in one serialization pass.
		/// </summary>
		public object Clone()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms,this);
			ms.Flush();
			ms.Position= 0;

			return (AnagraficaClienteSa)bf.Deserialize(ms);			
		}

		#endregion
		/// <summary>
		/// Builds a single-line summary of key = 'value' pairs joined by " - ", for example "Id =
		/// '-1' - Codice = '...' - ...". Null dates print as "null". Other nulls print as nothing
		/// between the quotes, because String.Format writes null arguments as empty.
		/// </summary>
		public override string ToString()
		{
			string ret;
			try
			{
				System.Text.StringBuilder messaggio = new System.Text.StringBuilder();
				messaggio.Append(String.Format("Id = '{0}' - ", this.Id.ToString()));
				messaggio.Append(String.Format("Codice = '{0}' - ", this.MnemonicCode));
				messaggio.Append(String.Format("Raggruppamento = '{0}' - ", this.Group));
				messaggio.Append(String.Format("CodiceAnagrafico = '{0}' - ", this.SubjectTypeAndCode));
				messaggio.Append(String.Format("Denominazione = '{0}' - ", this.Denominazione));
				messaggio.Append(String.Format("Description = '{0}' - ", this.Description));
				// Uses DataInizioValiditaEntity, the locally held value, not the forwarded
				// DataInizioValidita.
				messaggio.Append(String.Format("DataInizioValidita = '{0}' - ", this.DataInizioValiditaEntity.HasValue ? this.DataInizioValiditaEntity.Value.ToShortDateString() : "null"));
				messaggio.Append(String.Format("DataCessazione = '{0}' - ", this.DataCessazione.HasValue ? this.DataCessazione.Value.ToShortDateString() : "null"));
				messaggio.Append(String.Format("IdCliente = '{0}' - ", this.IdCliente));
				messaggio.Append(String.Format("IdTipoSoggetto = '{0}' - ", this.SubjectTypeDetail));
				messaggio.Append(String.Format("MasterDataId = '{0}' - ", this.MasterDataId));
				messaggio.Append(String.Format("TipoSoggetto = '{0}' - ", this.SubjectType));
				messaggio.Append(String.Format("Status = '{0}'", this.Status));

				ret = messaggio.ToString();
			}
			catch(Exception )
			{
				// Used if any getter throws. MasterDataExWrapper does not override ToString, so
				// this is Object.ToString and returns the type name.
				ret = base.ToString ();
			}
			return ret;
		}
		/// <summary>
		/// Stato di blocco o meno dell'oggetto.
		/// </summary>
		EntityLockStatusEnum _entityLockStatus;
		public EntityLockStatusEnum LockStatus { get{ return this._entityLockStatus; } set{ this._entityLockStatus = value; } }

		/// <summary>
		/// Local validity start date, kept apart from the forwarded DataInizioValidita.
		/// </summary>
		NullableDatetime _dataInizioValiditaEntity = new NullableDatetime();
		public System.Nullable<System.DateTime> DataInizioValiditaEntity
		{
			get { return this._dataInizioValiditaEntity.Get(); }
			set { this._dataInizioValiditaEntity.Set(value); }
		}
	}

	/// <summary>
	/// Result item that adds a name and a message to ResultItemBase.
	/// </summary>
	[Serializable]
	public class ResultItemIndirizzo : ResultItemBase 
	{
		string _nome;
		string _message;

		public string Nome
		{
			get { return _nome; }
			set { _nome = value; }
		}

		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

	}
	#endregion

	/// <summary>
	/// Read-only view over an address, a contact and a reference type. Address accessors
	/// dereference Indirizzo and contact accessors dereference Contatto. Reading any of them before
	/// the matching object is set therefore throws NullReferenceException.
	/// </summary>
	public class RiferimentoCliente
	{
		private IndirizzoCliente _indir;
		private ContattoCliente _contact;
		private TipoRiferimento _tiporif;

		public IndirizzoCliente Indirizzo
		{
			set{ _indir = value;}
			get{ return _indir;}
		}

		public string DescTipoIndirizzo			{ 	get{ return _indir.DescTipoIndirizzo;}	}
		public int TipoIndirizzo				{ 	get{ return _indir.TipoIndirizzo;} 		}
		public string Via						{	get{ return _indir.Via;}				}
		public string NumeroCivico				{	get{ return _indir.NumeroCivico;}		}
		public string Citta						{	get{ return _indir.Citta;}				}
		public string Provincia					{	get{ return _indir.Provincia;}			}
		public string StatoEstero				{	get{ return _indir.StatoEstero;}		}
		public string IndirizzoEmail			{	get{ return _indir.Email;	}			}
		public string NrTelefonoPrefissoInt		{	get{ return _indir.NrTelefonoPrefissoInt;}	}
		public string NrTelefonoPrefissoNAz		{	get{ return _indir.NrTelefonoPrefissoNaz;}	}
		public string Telefono					{	get{ return _indir.Telefono;}			}
		public int IdAnagrafica					{	get{ return _indir.IdAnagrafica;}		}
		public string Tipologia					{	get{ return _indir.Tipologia;}			}
		public string Frazione					{	get{ return _indir.Frazione;	}		}


		public int IdContatto	{ get{ return _contact.Id;} }
		/// <summary>
		/// Joins first name and surname with one space. A null part becomes empty, so Nome null
		/// with Cognome "B" gives " B".
		/// </summary>
		public string DescContatto		{ get { return _contact.Nome+" "+_contact.Cognome;} }
		public string ContattoEmail				{ get{ return _contact.Email;}}
		public string contattotel1				{ get{ return _contact.RecapitoTel1;}}

		
		/// <summary>
		/// IdIndirizzo comes from the address, while IdIndirizzoContatto comes from the contact's
		/// own address link. Nothing here checks that the two agree.
		/// </summary>
		public int IdIndirizzo					{ get{ return _indir.Id;} }
		public int IdIndirizzoContatto			{ get{ return _contact.IdIndirizzo;} }

		public ContattoCliente Contatto
		{
			set{ _contact = value;}
			get{ return _contact;}
		}

		public TipoRiferimento Tipo
		{
			set{ _tiporif = value;}
			get{ return _tiporif;}
		}
	}

	//	---------------------------------------------------------------------------------------------------------
	//	Indirizzi di Recapito dell'anagrafica cliente
	//	---------------------------------------------------------------------------------------------------------

	/// <summary>
	/// Classe per la creazione del filtro per la query
	/// </summary>
	[Serializable]
	public class IndirizzoClienteQry
	{
		/// <summary>
		/// Fields for an address query. Its validity dates are stored as long and converted through
		/// _Date, as in the customer entity.
		/// </summary>
		int _id;
		int _idanagrafica;
		int _tipoindirizzo;
		long _datainizio;
		long _datafine;
		StatusEnum _status;
		bool _ended;

		public int Id { get { return _id; } set { _id = value; } }
		public int IdAnagrafica { get { return _idanagrafica; } set { _idanagrafica = value; } }
		public int TipoIndirizzo { get { return _tipoindirizzo; } set { _tipoindirizzo = value; } }
		public DateTime? DataInizioValidita { set { _datainizio = _Date.Set(value); } get { return _Date.Get(_datainizio); } }
		public DateTime? DataFineValidita { set { _datafine = _Date.Set(value); } get { return _Date.Get(_datafine); } }

		public StatusEnum Status { get { return _status; } set { _status = value; } }
		public bool isEnded { set { _ended = value; } get { return _ended; } }
	}

	/// <summary>
	/// Indirizzo del riferimento di un cliente
	/// </summary>
	[Serializable]
	public class IndirizzoCliente
	{
		/// <summary>
		/// Address record. Most fields are plain values. The NullableInt holders, the
		/// DataUpdateParam and the contact list are objects, and Clone copies them along with the
		/// rest.
		/// </summary>
		int		_id;
		int		_idanagrafica;
		int		_tipoindirizzo;
		string	_desctipoindirizzo;
		string	_via;
		string	_nr;
		string	_citta;
		string	_pv;
		string	_cap;
		string	_cell;
		string	_statoestero;
		string  _fax;
		string  _tel;
		string  _email;
		string  _frazione;
		StatusEnum _status;
		string _nrtelefonoprefissoint;
		string _nrtelefonoprefissonaz;
		string _nrcellulareprefissonaz;
		string _nrcellulareprefissoint;
		string _nrfaxprefissoint;
		string _nrfaxprefissonaz;
		string _tipologia;
		string _codicefiscale;

		#region Queste due variabili vengono utilizzate solo per le applicazioni FLUSSO
		long _datainizio;
		long _datafine;
		#endregion

		string _addressTypeDescription;

		/// <summary>
		/// Creates DataUpdateParam so a new address never starts with it null.
		/// </summary>
		public IndirizzoCliente()
		{
			this._dataUpdateParam = new DataUpdateParam();
		}

		public string AddressTypeDescription
		{
			get { return this._addressTypeDescription; }
			set { this._addressTypeDescription = value; }
		}

		DataUpdateParam _dataUpdateParam;
		public DataUpdateParam DataUpdateParam
		{
			get { return _dataUpdateParam; }
			set { _dataUpdateParam = value; }
		}

		public int Id { get { return _id; } set { _id = value; } }
		public int IdAnagrafica { get { return _idanagrafica; } set { _idanagrafica = value; } }
		/// <summary>
		/// Optional ids kept in NullableInt holders and exposed as int?, so a missing locality
		/// reads as null rather than 0.
		/// </summary>
		NullableInt _idlocalita = new NullableInt();
		public int? IdLocalita
		{
			get { return _idlocalita.Get(); }
			set { _idlocalita.Set(value); }
		}
		public string DescTipoIndirizzo { get { return _desctipoindirizzo; } set { _desctipoindirizzo = value; } }
		public int TipoIndirizzo { get { return _tipoindirizzo; } set { _tipoindirizzo = value; } }
		public string Via { get { return _via; } set { _via = value; } }
		public string Telefono { get { return _tel; } set { _tel = value; } }
		public string Fax { get { return _fax; } set { _fax = value; } }
		public string Email { get { return _email; } set { _email = value; } }
		public string Cellulare { get { return _cell; } set { _cell = value; } }
		public string NumeroCivico { get { return _nr; } set { _nr = value; } }
		public string Citta { get { return _citta; } set { _citta = value; } }
		public string Provincia { get { return _pv; } set { _pv = value; } }
		public string Cap { get { return _cap; } set { _cap = value; } }
		public string StatoEstero { get { return _statoestero; } set { _statoestero = value; } }
		public DateTime? DataInizioValidita { set { _datainizio = _Date.Set(value); } get { return _Date.Get(_datainizio); } }
		public DateTime? DataFineValidita { set { _datafine = _Date.Set(value); } get { return _Date.Get(_datafine); } }
		public StatusEnum Status { get { return _status; } set { _status = value; } }
		NullableInt _idfrazione = new NullableInt();
		public int? IdFrazione
		{
			get { return _idfrazione.Get(); }
			set { _idfrazione.Set(value); }
		}
		public string Frazione { get { return _frazione; } set { _frazione = value; } }

		NullableInt _idpaese = new NullableInt();
		public int? IdPaese
		{
			get { return _idpaese.Get(); }
			set { _idpaese.Set(value); }
		}
		public string NrTelefonoPrefissoInt { get { return _nrtelefonoprefissoint; } set { _nrtelefonoprefissoint = value; } }
		public string NrTelefonoPrefissoNaz { get { return _nrtelefonoprefissonaz; } set { _nrtelefonoprefissonaz = value; } }
		public string NrCellularePrefissoNaz { get { return _nrcellulareprefissonaz; } set { _nrcellulareprefissonaz = value; } }
		public string NrCellularePrefissoInt { get { return _nrcellulareprefissoint; } set { _nrcellulareprefissoint = value; } }
		public string NrFaxPrefissoInt { get { return _nrfaxprefissoint; } set { _nrfaxprefissoint = value; } }
		public string NrFaxPrefissoNaz { get { return _nrfaxprefissonaz; } set { _nrfaxprefissonaz = value; } }
		public string Tipologia
		{
			get { return _tipologia; }
			set { _tipologia = value; }
		}
		public string CodiceFiscale
		{
			get { return _codicefiscale; }
			set { _codicefiscale = value; }
		}

		NullableInt _masterDataId = new NullableInt();

		/// <summary>
		/// Deep copy by serialization, like the other classes, though this class does not declare
		/// ICloneable. The contact list and its entries are copied too. BinaryFormatter keeps
		/// object identity within one graph, so if a contact refers back to this address, the
		/// copied contact points to the copy rather than the original.
		/// </summary>
		public object Clone()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms, this);
			ms.Flush();
			ms.Position = 0;

			return (IndirizzoCliente)bf.Deserialize(ms);
		}

		/// <summary>
		/// Starts empty. The setter can replace it, including with null.
		/// </summary>
		ArrayList _arraycontatti = new ArrayList();
		/// <summary>
		/// Associazione bidirezionale
		/// </summary>
		public ArrayList ContattiIndirizzo
		{
			get { return _arraycontatti; }
			set { _arraycontatti = value; }
		}
	}
}
