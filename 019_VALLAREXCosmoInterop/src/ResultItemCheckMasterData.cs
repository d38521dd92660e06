/*
 * Holds the outcome of a master-data check as keyed report sections, and compares two master-data
 * records field by field. ResultItemCheckMasterData reads its sections from the inherited Data
 * collection and maps each key to a heading through Titles. Its ToString prints the known keys in
 * a fixed order before any others and skips sections whose text is empty. The nested list classes
 * wrap ArrayList with typed indexers, first-match lookups and text dumps of validity range pairs,
 * validity checks and movement dates. CheckMasterDataQry carries a subject code and a set of
 * combinable check flags. MasterDataComparer collects the fields of two IMasterDataEx records into
 * a FieldList and can be limited to chosen field keys.
 */
using System;
using System.ServiceModel;
using System.Collections;
using System.Text;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// The report sections live in the inherited Data, keyed by the KEYDATA strings below, and
	/// ToString renders them under the headings kept in Titles.
	/// </summary>
	[Serializable]
	public class ResultItemCheckMasterData : ResultItem
	{
		/// <summary>
		/// Each of these strings is a key in Data and also in Titles, so changing one changes which
		/// heading and which ToString position a stored section gets.
		/// </summary>
		public static string KEYDATA_CustomerWithoutAnagSA = "CustomerWithoutAnagSA";
		public static string KEYDATA_IIWithoutAnagSA = "IIWithoutAnagSA";
		public static string KEYDATA_CustSAWithoutCustomer = "CustSAWithoutCustomer";
		public static string KEYDATA_IISAWithoutII = "IISAWithoutII";
		public static string KEYDATA_AnagSAWithoutIIAndCustomer = "AnagSAWithoutIIAndCustomer";
		public static string KEYDATA_AnagSAWithoutIIAndCustomerSA = "AnagSAWithoutIIAndCustomerSA";
		public static string KEYDATA_ListAllAnagSA = "ListAllAnagSA";
		public static string KEYEXTRA_II = "idcliente";
		public static string KEYEXTRA_CUSTOMER = "idsoggfatt";

		public static string KEYDATA_DATECHECK = "dateCheck";
		public static string KEYDATA_MOVEMENTCUSTOMERCHECK = "movementCustomerCheck";
		public static string KEYDATA_MOVEMENTINVISSCHECK = "movementIICheck";
		public static string KEYDATA_MOVEMENTSERVCODECHECK = "movementSCCheck";

		/// <summary>
		/// The constructor creates these four column descriptors once, and the FldXxx properties
		/// expose them read-only; callers can still change each Field's Value.
		/// </summary>
		private ResultItemCheckMasterData.Field _fldId;
		private ResultItemCheckMasterData.Field _fldCode;
		private ResultItemCheckMasterData.Field _fldInvoiceIssuerId;
		private ResultItemCheckMasterData.Field _fldCustomerId;
		/// <summary>
		/// Maps a section key to its heading and is filled in the constructor. ToString prints a
		/// heading only when the key is present here, so a Data key missing from Titles is printed
		/// without one.
		/// </summary>
		public System.Collections.Hashtable Titles = new System.Collections.Hashtable();
		#region ResultItemCheckMasterData Classes

		[Serializable]
		public class Field
		{
			public string Title;
			public string Value;
			public int Pad;

			public Field(String pTitle, int pPad)
			{
				this.Title = pTitle;
				this.Pad = pPad;
			}
		}

		[Serializable]
		public class DisplayResultLayout
		{
			public Boolean IdPresent;
			public Boolean CodePresent;
			public Boolean InvoiceIssuerPresent;
			public Boolean CustomerPresent;

			public DisplayResultLayout()
			{
			}

			public DisplayResultLayout(Boolean pIdPresent, Boolean pCodePresent, Boolean pInvoiceIssuerPresent, Boolean pCustomerPresent)
			{
				this.IdPresent = pIdPresent;
				this.CodePresent = pCodePresent;
				this.InvoiceIssuerPresent = pInvoiceIssuerPresent;
				this.CustomerPresent = pCustomerPresent;
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				return sb.ToString();
			}
		}


		[Serializable]
		public class ValidityRangePair
		{
			private ValidityRange _v1;
			private ValidityRange _v2;

			public ValidityRangePair()
			{
			}

			public ValidityRangePair(ValidityRange pV1, ValidityRange pV2)
			{
				this.V1 = pV1;
				this.V2 = pV2;
			}

			public ValidityRange V1
			{
				get { return _v1; }
				set { _v1 = value; }
			}

			public ValidityRange V2
			{
				get { return _v2; }
				set { _v2 = value; }
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(this.V1.ToString());
				sb.Append(Environment.NewLine);
				sb.Append(this.V2.ToString());
				sb.Append(Environment.NewLine);
				return sb.ToString();
			}
		}

		[Serializable]
		public class ValidityRangePairList : System.Collections.ArrayList
		{
			/// <summary>
			/// This new indexer hides ArrayList's object indexer and casts on read, so an element
			/// added through Add(object) that is not a ValidityRangePair throws
			/// InvalidCastException here. Code that holds the list as a plain ArrayList uses the
			/// base indexer and skips the cast.
			/// </summary>
			public new ValidityRangePair this[int index]
			{
				get { return (ValidityRangePair)base[index]; }
				set { base[index] = value; }
			}

			/// <summary>
			/// Each pair's text already ends with a newline, so the extra newline leaves a blank
			/// line between pairs.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				foreach (ValidityRangePair pair in this)
				{
					sb.Append(pair.ToString());
					sb.Append(System.Environment.NewLine);
				}
				return sb.ToString();
			}
		}

		[Serializable]
		public class MovementServiceCodeCheckResult
		{
			private string _priceListCode;
			private string _serviceCode;
			private ServiceCodeDataUpdateFactList _dataUpdateFactList;
			/// <summary>
			/// The list starts empty, so a default-constructed result can take dates through
			/// MovementDates.Add.
			/// </summary>
			private System.Collections.Generic.List<DateTime> _movementDates = new System.Collections.Generic.List<DateTime>();

			public MovementServiceCodeCheckResult()
			{
			}

			public string PriceListCode
			{
				get { return _priceListCode; }
				set { _priceListCode = value; }
			}

			public string ServiceCode
			{
				get { return _serviceCode; }
				set { _serviceCode = value; }
			}

			public System.Collections.Generic.List<DateTime> MovementDates
			{
				get { return _movementDates; }
				set { _movementDates = value; }
			}

			public ServiceCodeDataUpdateFactList DataUpdateFactList
			{
				get { return _dataUpdateFactList; }
				set { _dataUpdateFactList = value; }
			}

			/// <summary>
			/// The date list is stored by reference and not copied, so later changes made by the
			/// caller show up here; passing null replaces the default empty list.
			/// </summary>
			public MovementServiceCodeCheckResult(ServiceCodeDataUpdateFactList pDataUpdateFactList, string pPriceListCode, string pServiceCode, System.Collections.Generic.List<DateTime> pDates)
			{
				this._dataUpdateFactList = pDataUpdateFactList;
				this.PriceListCode = pPriceListCode;
				this.ServiceCode = pServiceCode;
				this.MovementDates = pDates;
			}

			/// <summary>
			/// Prints the code lines, the fact list, then one short date per movement with the time
			/// of day dropped; the date format follows the current culture. DataUpdateFactList must
			/// be set, or the call throws.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("PriceListCode: " + this.PriceListCode);
				sb.Append(System.Environment.NewLine);
				sb.Append("ServiceCode: " + this.ServiceCode);
				sb.Append(System.Environment.NewLine);
				sb.Append("Validity: ");
				sb.Append(System.Environment.NewLine);
				sb.Append(this._dataUpdateFactList.ToString());
				sb.Append(System.Environment.NewLine);
				sb.Append("Mov: ");
				sb.Append(System.Environment.NewLine);
				foreach (DateTime dt in this.MovementDates)
				{
					sb.Append(dt.Date.ToShortDateString());
					sb.Append(System.Environment.NewLine);
				}
				return sb.ToString();
			}
		}

		[Serializable]
		public class MovementServiceCodeCheckResultList : System.Collections.ArrayList
		{
			/// <summary>
			/// Set only in the constructor, and printed as the first line of ToString.
			/// </summary>
			private string _key;

			public MovementServiceCodeCheckResultList(string pKey)
			{
				this._key = pKey;
			}

			public string Key { get { return _key; } }

			public new MovementServiceCodeCheckResult this[int index]
			{
				get { return (MovementServiceCodeCheckResult)base[index]; }
				set { base[index] = value; }
			}

			/// <summary>
			/// Returns the price-list codes in list order as a new ArrayList the caller owns,
			/// keeping duplicates and nulls.
			/// </summary>
			public System.Collections.ArrayList GetPriceListCodeList()
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				foreach (MovementServiceCodeCheckResult item in this)
				{
					list.Add(item.PriceListCode);
				}
				return list;
			}

			/// <summary>
			/// Scans the list in order and returns the first item whose code equals the argument by
			/// string value, or null if none does; a null argument matches the first item whose
			/// code is null.
			/// </summary>
			public MovementServiceCodeCheckResult FindByPriceListCode(string pPriceListCode)
			{
				MovementServiceCodeCheckResult item = null;
				foreach (MovementServiceCodeCheckResult itemLoop in this)
				{
					if (itemLoop.PriceListCode == pPriceListCode)
					{
						item = itemLoop;
						break;
					}
				}
				return item;
			}

			/// <summary>
			/// Each result is followed by two newlines, so the results under the key line are
			/// separated by blank lines.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(this._key);
				sb.Append(System.Environment.NewLine);
				foreach (MovementServiceCodeCheckResult result in this)
				{
					sb.Append(result.ToString());
					sb.Append(System.Environment.NewLine);
					sb.Append(System.Environment.NewLine);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Its names are printed as declared; for example, MovementCheckResultList.ToString writes
		/// "customer".
		/// </summary>
		public enum EntityEnum { invoiceissuer, customer };
		[Serializable]
		public class ValidityCheck
		{
			private string _subjectTypeAndCode;
			private ValidityRangePairList _overlaps = new ValidityRangePairList();
			private ValidityRangePairList _gaps = new ValidityRangePairList();

			/// <summary>
			/// Copies the incoming pairs into fresh lists, so later changes to the caller's lists
			/// do not alter this check, although the pair objects themselves are shared. A null
			/// argument leaves the matching list empty.
			/// </summary>
			public ValidityCheck(string pSubjectTypeAndCode, ValidityRangePairList pOverlaps, ValidityRangePairList pGaps)
			{
				this.SubjectTypeAndCode = pSubjectTypeAndCode;
				this.Overlaps = new ValidityRangePairList();
				if (pOverlaps != null)
				{
					this.Overlaps.AddRange(pOverlaps);
				}
				this.Gaps = new ValidityRangePairList();
				if (pGaps != null)
				{
					this.Gaps.AddRange(pGaps);
				}

			}

			public string SubjectTypeAndCode
			{
				get { return _subjectTypeAndCode; }
				set { _subjectTypeAndCode = value; }
			}

			public ValidityRangePairList Overlaps
			{
				get { return _overlaps; }
				set { _overlaps = value; }
			}

			public ValidityRangePairList Gaps
			{
				get { return _gaps; }
				set { _gaps = value; }
			}

			/// <summary>
			/// A section with no pairs is left out, so a check with neither overlaps nor gaps
			/// prints only its code line.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Code: " + this.SubjectTypeAndCode);
				sb.Append(System.Environment.NewLine);
				if (this.Overlaps.Count > 0)
				{
					sb.Append("Overlaps: ");
					sb.Append(System.Environment.NewLine);
					sb.Append(Overlaps.ToString());
					sb.Append(System.Environment.NewLine);
				}
				if (this.Gaps.Count > 0)
				{
					sb.Append("Gaps: ");
					sb.Append(System.Environment.NewLine);
					sb.Append(Gaps.ToString());
					sb.Append(System.Environment.NewLine);
				}
				return sb.ToString();
			}
		}


		[Serializable]
		public class ValidityCheckList : System.Collections.ArrayList
		{
			public new ValidityCheck this[int index]
			{
				get { return (ValidityCheck)base[index]; }
				set { base[index] = value; }
			}

			/// <summary>
			/// Uses the same rule as the other finders: string value equality, the first hit wins,
			/// and null is returned when nothing matches.
			/// </summary>
			public ValidityCheck FindBySubjectTypeAndCode(String pSubjectTypeAndCode)
			{

				ValidityCheck item = null;
				foreach (ValidityCheck itemLoop in this)
				{
					if (itemLoop.SubjectTypeAndCode == pSubjectTypeAndCode)
					{
						item = itemLoop;
						break;
					}
				}
				return item;
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				foreach (ValidityCheck item in this)
				{
					sb.Append(item.ToString());
					sb.Append(System.Environment.NewLine);
				}
				return sb.ToString();
			}

		}

		[Serializable]
		public class MovementCheckResult
		{
			private string _subjectTypeAndCode;
			private EntityEnum _entity;
			private DataUpdateFactList _masterDataValidityList;
			public System.Collections.Generic.List<DateTime> _movementDates = new System.Collections.Generic.List<DateTime>();

			public MovementCheckResult()
			{
			}

			/// <summary>
			/// The date list is kept by reference; the entity kind is stored only in the private
			/// field.
			/// </summary>
			public MovementCheckResult(EntityEnum pEntity, DataUpdateFactList pMasterDataValidityList, string pSubjectTypeAndCode, System.Collections.Generic.List<DateTime> pDates)
			{
				this.SubjectTypeAndCode = pSubjectTypeAndCode;
				this.MovementDates = pDates;
				this._entity = pEntity;
				this._masterDataValidityList = pMasterDataValidityList;
			}

			public string SubjectTypeAndCode
			{
				get { return _subjectTypeAndCode; }
				set { _subjectTypeAndCode = value; }
			}

			public System.Collections.Generic.List<DateTime> MovementDates
			{
				get { return _movementDates; }
				set { _movementDates = value; }
			}

			public DataUpdateFactList MasterDataValidityList
			{
				get { return _masterDataValidityList; }
				set { _masterDataValidityList = value; }
			}

			/// <summary>
			/// No "Mov:" label is printed, so the dates follow the validity text directly.
			/// MasterDataValidityList must be non-null.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Code: " + this.SubjectTypeAndCode);
				sb.Append(System.Environment.NewLine);
				sb.Append("Validity: ");
				sb.Append(System.Environment.NewLine);
				sb.Append(this._masterDataValidityList.ToString());
				sb.Append(System.Environment.NewLine);
				foreach (DateTime dt in this.MovementDates)
				{
					sb.Append(dt.Date.ToShortDateString());
					sb.Append(System.Environment.NewLine);
				}
				return sb.ToString();
			}
		}

		[Serializable]
		public class MovementCheckResultList : System.Collections.ArrayList
		{
			private string _key;
			private EntityEnum _entity;

			/// <summary>
			/// The key and the entity are fixed here and become the first two lines of ToString.
			/// </summary>
			public MovementCheckResultList(EntityEnum pEntity, string pKey)
			{
				this._entity = pEntity;
				this._key = pKey;
			}

			public String Key { get { return _key; } }

			public new MovementCheckResult this[int index]
			{
				get { return (MovementCheckResult)base[index]; }
				set { base[index] = value; }
			}

			public MovementCheckResult FindBySubjectTypeAndCode(String pSubjectTypeAndCode)
			{

				MovementCheckResult item = null;
				foreach (MovementCheckResult itemLoop in this)
				{
					if (itemLoop.SubjectTypeAndCode == pSubjectTypeAndCode)
					{
						item = itemLoop;
						break;
					}
				}
				return item;
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(this._key);
				sb.Append(System.Environment.NewLine);
				sb.Append(this._entity.ToString());
				sb.Append(System.Environment.NewLine);
				foreach (MovementCheckResult result in this)
				{
					sb.Append(result.ToString());
					sb.Append(System.Environment.NewLine);
				}
				return sb.ToString();
			}
		}

		#endregion ResultItemCheckMasterData Classes

		#region Contructors

		/// <summary>
		/// Builds the column descriptors, with a pad of 10 for the ids and 40 for the code, and
		/// then the section headings. Hashtable.Add throws ArgumentException on a repeated key, so
		/// every KEYDATA value must stay distinct.
		/// </summary>
		public ResultItemCheckMasterData()
		{
			this._fldId = new Field("Id", 10);
			this._fldCode = new Field(ResultItemCheckMasterData.DESCKEY_RESULTCODE, 40);
			this._fldInvoiceIssuerId = new Field("I.I. id", 10);
			this._fldCustomerId = new Field("Customer id", 10);
			Titles.Add(ResultItemCheckMasterData.KEYDATA_CustomerWithoutAnagSA, "Clienti STUDIO senza definizione in SA");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_IIWithoutAnagSA, "Sogg. fatt. STUDIO senza definizione in SA");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_CustSAWithoutCustomer, "Clienti SA senza definizione in STUDIO");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_IISAWithoutII, "Sogg. fatt. SA senza definizione in STUDIO");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_AnagSAWithoutIIAndCustomer, KEYDATA_AnagSAWithoutIIAndCustomer);
			Titles.Add(ResultItemCheckMasterData.KEYDATA_AnagSAWithoutIIAndCustomerSA, KEYDATA_AnagSAWithoutIIAndCustomerSA);
			Titles.Add(ResultItemCheckMasterData.KEYDATA_ListAllAnagSA, "Tutte le anagrafice");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_DATECHECK, "Date di validità");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_MOVEMENTCUSTOMERCHECK, "Clienti nei movimenti");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_MOVEMENTINVISSCHECK, "Sogg. Fatt. nei movimenti");
			Titles.Add(ResultItemCheckMasterData.KEYDATA_MOVEMENTSERVCODECHECK, "Prestazioni nei movimenti");
		}

		#endregion Contructors

		#region Methods
		/// <summary>
		/// Appends a fixed suffix, so "dateCheck" becomes "dateCheck_display"; a null key gives
		/// "_display".
		/// </summary>
		public static string GetDisplayKey(string pKey)
		{
			return pKey + "_display";
		}
		#region Public fields
		public ResultItemCheckMasterData.Field FldId
		{ get { return _fldId; } }
		public ResultItemCheckMasterData.Field FldCode
		{ get { return _fldCode; } }
		public ResultItemCheckMasterData.Field FldInvoiceIssuerId
		{ get { return _fldInvoiceIssuerId; } }
		public ResultItemCheckMasterData.Field FldCustomerId
		{ get { return _fldCustomerId; } }
		#endregion Public Fields

		public ArrayList GetMDCodeList()
		{
			ArrayList result = new ArrayList();
			return result;
		}

		/// <summary>
		/// Orders Data's keys: first those named in pSortOrder, in that order, then the rest in the
		/// order Data.Keys yields them. Matching uses string equality, so a non-string key is never
		/// moved forward. Example: keys "x", "movementIICheck" and "ListAllAnagSA" with the full
		/// order become ListAllAnagSA, movementIICheck, x. A listed name absent from Data is
		/// skipped, and a name repeated in pSortOrder is taken once because it is removed on first
		/// use.
		/// </summary>
		private List<object> SortList(params string[] pSortOrder)
		{
			List<object> sortedList = new List<object>();
			foreach (object item in this.Data.Keys)
			{
				sortedList.Add(item);
			}

			List<object> result = new List<object>();
			foreach (string sortItem in pSortOrder)
			{
				if (sortedList.Contains(sortItem))
				{
					result.Add(sortItem);
					sortedList.Remove(sortItem);
				}
			}
			result.AddRange(sortedList);
			return result;
		}

		/// <summary>
		/// Prints every section in SortList order: the heading line if Titles has one, then the
		/// value's text and a blank line. A section whose text is empty is left out entirely,
		/// heading included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			List<object> l = SortList(KEYDATA_CustomerWithoutAnagSA, KEYDATA_IIWithoutAnagSA,
				KEYDATA_CustSAWithoutCustomer, KEYDATA_IISAWithoutII,
				KEYDATA_AnagSAWithoutIIAndCustomer, KEYDATA_AnagSAWithoutIIAndCustomerSA, KEYDATA_ListAllAnagSA,
				KEYDATA_DATECHECK, KEYDATA_MOVEMENTCUSTOMERCHECK, KEYDATA_MOVEMENTINVISSCHECK, KEYDATA_MOVEMENTSERVCODECHECK);
			foreach (var item in l)
			{
				// Each stored value is rendered through its own ToString, so a value that is one
				// of the list classes above supplies its text from the overrides in this file.
				string value = Data[item].ToString();
				if (!String.IsNullOrEmpty(value))
				{
					if (Titles.ContainsKey(item))
					{
						sb.Append(Titles[item]);
						sb.Append(Environment.NewLine);
					}
					sb.Append(value);
					sb.Append(Environment.NewLine);
					sb.Append(Environment.NewLine);
				}
				
			}
			return sb.ToString();
		}

		#endregion Methods
	}

	[Serializable]
	public class CheckMasterDataQry
	{
		private FlagCheckEnum _flagCheck;
		public String SubjectTypeAndCode;

		public FlagCheckEnum FlagCheck
		{
			get
			{
				return _flagCheck;
			}
			set
			{
				_flagCheck = value;
			}
		}


		/// <summary>
		/// These bit flags are meant to be OR-ed together; for example, masterdataList |
		/// checkValidityDate gives 0x05. An unset FlagCheck is none (0).
		/// </summary>
		[Flags]
		public enum FlagCheckEnum
		{
			none = 0x00,
			masterdataList = 0x1,
			checkEntity = 0x2,
			checkValidityDate = 0x04,
			checkMovementMD = 0x08,
			checkMovementSC = 0x10
		}
	}

	[Serializable]
	public class MasterDataComparer : BaseComparer
	{

		#region Constructors
		public MasterDataComparer()
		{

		}
		#endregion Constructors

		#region Public methods
		/// <summary>
		/// Passed to every FieldList this class creates, so each result carries the same data-type
		/// key.
		/// </summary>
		public const String DATATYPEKEY = "MasterData";
		#endregion

		#region Private methods

		#region Enums
		/// <summary>
		/// The order of these members does not set the result order; the block order in
		/// CompareFieldList does. mdInsegna and Group have no block there, so selecting them adds
		/// nothing.
		/// </summary>
		public enum FieldKeyEnum { AppellationId, BirthCountryId, BirthDate, BirthHamletId, BirthPlaceId, CitizenshipId, 
			Code, FiscalCode, Denominazione, Denominazione2, FormaGiuridica, mdInsegna, LegaleRappresentante, Gender, Group, Name, 
			Nationality, SubjectType, SubjectTypeDetail, Sign, Surname, Vat };
		#endregion Enums

		/// <summary>
		/// Compares a fixed subset of eight fields in this order, with no key list involved. Both
		/// records must be non-null.
		/// </summary>
		public static FieldList Compare2XML(IMasterDataEx pFirst, IMasterDataEx pSecond)
		{
			FieldList result = new FieldList(DATATYPEKEY);
			CompareStr(result, FieldKeyEnum.Code, pFirst.MnemonicCode, pSecond.MnemonicCode);
			CompareStr(result, FieldKeyEnum.Denominazione, pFirst.Denominazione, pSecond.Denominazione);
			CompareStr(result, FieldKeyEnum.FiscalCode, pFirst.FiscalCode, pSecond.FiscalCode);
			CompareStr(result, FieldKeyEnum.LegaleRappresentante, pFirst.LinkedMasterDataSubjectTypeAndCode, pSecond.LinkedMasterDataSubjectTypeAndCode);
			CompareStr(result, FieldKeyEnum.Name, pFirst.Name, pSecond.Name);
			CompareNInt(result, FieldKeyEnum.FormaGiuridica, pFirst.NaturaGiuridicaId, pSecond.NaturaGiuridicaId);
			CompareStr(result, FieldKeyEnum.Surname, pFirst.Surname, pSecond.Surname);
			CompareStr(result, FieldKeyEnum.Vat, pFirst.Vat, pSecond.Vat);
			return result;
		}

		/// <summary>
		/// A null key list makes CmpCond pass for every field, so every field that has a block in
		/// CompareFieldList is compared.
		/// </summary>
		public static FieldList Compare(IMasterDataEx pFirst, IMasterDataEx pSecond)
		{
			return CompareFieldList(pFirst, pSecond, null /* includal all */);
		}

		/// <summary>
		/// Walks each comparable field in a fixed order and skips those that CmpCond rejects. An
		/// empty list compares nothing and returns an empty FieldList, unlike null.
		/// </summary>
		public static FieldList CompareFieldList(IMasterDataEx pFirst, IMasterDataEx pSecond, System.Collections.ArrayList pFieldKeyList)
		{
			FieldList result = new FieldList(DATATYPEKEY);

			if (CmpCond(FieldKeyEnum.AppellationId, pFieldKeyList))
			{
				CompareNInt(result, FieldKeyEnum.AppellationId, pFirst.AppellationId, pSecond.AppellationId);
			}
			if (CmpCond(FieldKeyEnum.BirthCountryId, pFieldKeyList))
			{
				CompareNInt(result, FieldKeyEnum.BirthCountryId, pFirst.BirthCountryId, pSecond.BirthCountryId);
			}
			if (CmpCond(FieldKeyEnum.BirthDate, pFieldKeyList))
			{
				CompareNDate(result, FieldKeyEnum.BirthDate, pFirst.BirthDate, pSecond.BirthDate);
			}
			if (CmpCond(FieldKeyEnum.BirthHamletId, pFieldKeyList))
			{
				CompareNInt(result, FieldKeyEnum.BirthHamletId, pFirst.BirthHamletId, pSecond.BirthHamletId);
			}
			if (CmpCond(FieldKeyEnum.BirthPlaceId, pFieldKeyList))
			{
				CompareNInt(result, FieldKeyEnum.BirthPlaceId, pFirst.BirthPlaceId, pSecond.BirthPlaceId);
			}
			if (CmpCond(FieldKeyEnum.CitizenshipId, pFieldKeyList))
			{
				CompareNInt(result, FieldKeyEnum.CitizenshipId, pFirst.CitizenshipId, pSecond.CitizenshipId);
			}
			if (CmpCond(FieldKeyEnum.Code, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Code, pFirst.MnemonicCode, pSecond.MnemonicCode);
			}
			if (CmpCond(FieldKeyEnum.Denominazione, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Denominazione, pFirst.Denominazione, pSecond.Denominazione);
			}
			if (CmpCond(FieldKeyEnum.Denominazione2, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Denominazione2, pFirst.Denominazione2, pSecond.Denominazione2);
			}
			if (CmpCond(FieldKeyEnum.FiscalCode, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.FiscalCode, pFirst.FiscalCode, pSecond.FiscalCode);
			}
			// Gender is compared inline, and a DataUpdateFactValue holding both values is added
			// only when they differ.
			if (CmpCond(FieldKeyEnum.Gender, pFieldKeyList))
			{
				if (pFirst.Gender != pSecond.Gender)
				{
					result.Add(new DataUpdateFactValue(FieldKeyEnum.Gender, pFirst.Gender, pSecond.Gender));
				}
			}
			if (CmpCond(FieldKeyEnum.LegaleRappresentante, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.LegaleRappresentante, pFirst.LinkedMasterDataSubjectTypeAndCode, pSecond.LinkedMasterDataSubjectTypeAndCode);
			}
			if (CmpCond(FieldKeyEnum.Name, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Name, pFirst.Name, pSecond.Name);
			}
			if (CmpCond(FieldKeyEnum.Nationality, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Nationality, pFirst.Nationality, pSecond.Nationality);
			}
			if (CmpCond(FieldKeyEnum.FormaGiuridica, pFieldKeyList))
			{
				CompareNInt(result, FieldKeyEnum.FormaGiuridica, pFirst.NaturaGiuridicaId, pSecond.NaturaGiuridicaId);
			}
			if (CmpCond(FieldKeyEnum.Sign, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Sign, pFirst.Sign, pSecond.Sign);
			}
			if (CmpCond(FieldKeyEnum.SubjectType, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.SubjectType, pFirst.SubjectType, pSecond.SubjectType);
			}
			if (CmpCond(FieldKeyEnum.SubjectTypeDetail, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.SubjectTypeDetail, pFirst.SubjectTypeDetail, pSecond.SubjectTypeDetail);
			}
			if (CmpCond(FieldKeyEnum.Surname, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Surname, pFirst.Surname, pSecond.Surname);
			}
			if (CmpCond(FieldKeyEnum.Vat, pFieldKeyList))
			{
				CompareStr(result, FieldKeyEnum.Vat, pFirst.Vat, pSecond.Vat);
			}
			return result;
		}

		/// <summary>
		/// Returns true when no filter is given or when the list contains the key.
		/// ArrayList.Contains uses Equals on boxed values, so the list must hold FieldKeyEnum
		/// members; an int or a name string does not match.
		/// </summary>
		public static bool CmpCond(FieldKeyEnum pKey, System.Collections.ArrayList pFieldKeyList)
		{
			return (pFieldKeyList == null || pFieldKeyList.Contains(pKey));
		}

		#endregion
	}
}
