/*
 * Defines serializable data types for addresses and places: an Address record with nullable ids,
 * phone numbers and a validity range, plus lists, query filters and reference records for
 * countries, provinces, regions, localities and their subdivisions. AddressComparer walks two
 * Address instances field by field. It adds each field that differs, as a keyed fact, to a
 * FieldList named "Address". Address and ListOfAddress make deep copies by round-tripping
 * themselves through BinaryFormatter, so every object they reach must be serializable.
 * ListOfAddress, LocList and LocFrazioneList are untyped ArrayLists with id lookups, and
 * ContactDataTable is a DataTable with sixteen fixed string columns.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using VALLAREX.Utils;


namespace VALLAREX.Cosmo.Interop {

  #region Address
  /// <summary>
  /// Mutable address record whose integer ids live in NullableInt fields exposed as int?. Phone,
  /// fax, mobile, ids, validity and update parameters start as fresh objects, while the strings,
  /// AddressType and ContactType start at their type defaults. The [Serializable] mark is what lets
  /// Clone work.
  /// </summary>
  [Serializable()]  
  public class Address : IStatus
  {
  
    #region members
      /// <summary>
      /// Edit state; ListOfAddress.IsModified counts any value other than undefined or unchanged as
      /// a pending change.
      /// </summary>
      private StatusEnum _status;
      private int _id;
      /// <summary>
      /// Has no default instance, so reading AddressType.Type before one is assigned throws
      /// NullReferenceException, as AddressComparer.Compare does.
      /// </summary>
      private AddressType _addressType;
      private string _placeType;
      private string _locFrazione;
      private string _provinceacr;
      private string _addressTypeDescription;
      private string _anagType;
      private string _zipCode;
      private string _email;
      private NullableInt _locId = new NullableInt();
      /// <summary>
      /// One range holds both dates, read and written through DataInizioValidita and
      /// DataFineValidita.
      /// </summary>
      private ValidityRange _validity = new ValidityRange();
      private string _addressHouseNumber;
      private string _province;
      private string _address;
      private ContactType _contactType;
      private PhoneNumber _phone = new PhoneNumber();
      private PhoneNumber _fax = new PhoneNumber();
      private string _city;
      private PhoneNumber _mobile = new PhoneNumber();
      private NullableInt _locFrazioneId = new NullableInt();
      private NullableInt _countryId = new NullableInt();
      /// <summary>
      /// The only string field initialised to an empty string rather than null.
      /// </summary>
      private string _addressFlatNumber = "";
      private string _country;
      /// <summary>
      /// Reachable only through a getter, so callers change this instance in place, for example via
      /// Init or Clear, rather than replace it.
      /// </summary>
      private DataUpdateParam _dataUpdateParam = new DataUpdateParam();
      private NullableInt _masterDataId = new NullableInt();
    #endregion

    /// <summary>
    /// Leaves the address with a DataUpdateParam whose Date is the construction time and whose
    /// UpdateType is updatecurrent, via the null-argument path of DataUpdateParam.Init.
    /// </summary>
    public Address()
    {
      _dataUpdateParam = new DataUpdateParam();
    }



    #region accessor

    public AddressType AddressType {
      get { return _addressType; }
      set { _addressType = value; }
    }

    public int Id {
      get { return _id; }
      set { _id = value; }
    }

    public StatusEnum Status {
      get { return _status; }
      set { _status = value; }
    }

    public int? LocId 
    {
      get { return _locId.Get(); }
      set { _locId.Set(value); }
    }

    public int? LocFrazioneId {
      get { return _locFrazioneId.Get(); }
      set { _locFrazioneId.Set(value); }
    }

    public int? CountryId {
      get { return _countryId.Get(); }
      set { _countryId.Set(value); }
    }

    public DateTime? DataFineValidita
    {
      get { return _validity.EndDate; }
      set { _validity.EndDate = value; }
    }

    public DateTime? DataInizioValidita 
    {
      get { return _validity.StartDate; }
      set { _validity.StartDate = value; }
    }

    /// <summary>
    /// The phone, fax and mobile setters accept null, which AddressComparer.ComparePhoneNumber
    /// treats as its own case.
    /// </summary>
    public PhoneNumber PhoneNr 
    {
      get { return _phone; }
      set { _phone = value; }
    }

    public PhoneNumber FaxNr 
    {
      get { return _fax; }
      set { _fax = value; }
    }

    public PhoneNumber MobileNr 
    {
      get { return _mobile; }
      set { _mobile = value; }
    }

    public string PlaceType 
    {
      get { return _placeType; }
      set { _placeType = value; }
    }

    public string ProvinceAcronym 
    {
      get { return _provinceacr; }
      set { _provinceacr = value; }
    }

    public string LocFrazione 
    {
      get { return _locFrazione; }
      set { _locFrazione = value; }
    }

    public string AddressHouse 
    {
      get { return _address; }
      set { _address = value; }
    }

    public string ZipCode 
    {
      get { return _zipCode; }
      set { _zipCode = value; }
    }

    public string Email 
    {
      get { return _email; }
      set { _email = value; }
    }

    public string AddressHouseNumber 
    {
      get { return _addressHouseNumber; }
      set { _addressHouseNumber = value; }
    }

    public string AddressFlatNumber 
    {
      get { return _addressFlatNumber; }
      set { _addressFlatNumber = value; }
    }

    public string AddressTypeDescription 
    {
      get { return _addressTypeDescription; }
      set { _addressTypeDescription = value; }
    }

    public string AnagType
    {
      get { return _anagType; }
      set { _anagType = value; }
    }

    public string City 
    {
      get { return _city; }
      set { _city = value; }
    }

    public string Country 
    {
      get { return _country; }
      set { _country = value; }
    }

    public string Province 
    {
      get { return _province; }
      set { _province = value; }
    }

    public ContactType ContactType 
    {
      get { return _contactType; }
      set { _contactType = value; }
    }

    public DataUpdateParam DataUpdateParam
    {
      get { return _dataUpdateParam; }
    }

    public int? MasterDataId 
    {
      get { return _masterDataId.Get(); }
      set { _masterDataId.Set(value); }
    }

    #endregion

    #region method

    /// <summary>
    /// Clone the object and return cloned instance
    /// </summary>
    /// <returns>new instance</returns>
    public object Clone()
    {
      // Deep copy made by serializing the whole object graph into memory and reading it back, so
      // the nested phone, validity and update-parameter objects are new instances, not shared
      // ones. Any non-serializable object reached from a field makes Serialize throw
      // SerializationException. The result is typed object and must be cast to Address.
      BinaryFormatter lBinaryFormatter = new BinaryFormatter();
      MemoryStream lMemoryStream = new MemoryStream();
      lBinaryFormatter.Serialize(lMemoryStream, this);
      lMemoryStream.Flush();
      // Rewinds to the start, because Deserialize reads from the current position, which after
      // Serialize is the end of the stream.
      lMemoryStream.Position = 0;
      return lBinaryFormatter.Deserialize(lMemoryStream);
    }
    
    #endregion
	}
  #endregion

  #region AddressComparer class

  /// <summary>
  /// Builds the list of field-level differences between two addresses, tagging each one with a
  /// FieldKeyEnum value; DATATYPEKEY names the resulting list.
  /// </summary>
  [Serializable()]  
  public class AddressComparer : BaseComparer
  {
    /// <summary>
    /// One key per compared field. Each DataUpdateFactValue carries one of these keys to identify
    /// which field changed.
    /// </summary>
    public enum FieldKeyEnum
    {
      AddressFlatNumber,
      AddressHouse,
      AddressHouseNumber,
      AddressType,
      AnagType,
      City,
      ContactType,
      Country,
      CountryId,
      Email,
      FaxNr,
      LocFrazione,
      LocFrazioneId,
      LocId,
      MasterDataId,
      MobileNr,
      PhoneNr,
      PlaceType,
      Province,
      ZipCode
    }

    public const string DATATYPEKEY = "Address";
    #region method

    /// <summary>
    /// Both arguments must be non-null and carry a non-null AddressType, since their members are
    /// read directly. Each field is tested in turn and only differing ones are appended, so two
    /// equal addresses give an empty list. Nullable ids go through CompareNInt, strings through
    /// CompareStr, and phone numbers through ComparePhoneNumber.
    /// </summary>
    public static BaseComparer.FieldList Compare(Address pFirst,Address pSecond)
    {
      BaseComparer.FieldList lResult = new FieldList(DATATYPEKEY);

      BaseComparer.CompareStr(lResult,FieldKeyEnum.AddressFlatNumber,pFirst.AddressFlatNumber,pSecond.AddressFlatNumber);
      BaseComparer.CompareStr(lResult,FieldKeyEnum.AddressHouse,pFirst.AddressHouse,pSecond.AddressHouse);
      BaseComparer.CompareStr(lResult,FieldKeyEnum.AddressHouseNumber,pFirst.AddressHouseNumber,pSecond.AddressHouseNumber);
      // AddressType is compared by its Type enum alone, so a different Code or Description with
      // the same Type yields no fact. When Type differs, the whole AddressType objects are stored
      // as the two values.
      if (pFirst.AddressType.Type != pSecond.AddressType.Type)
        lResult.Add(new BaseComparer.DataUpdateFactValue(
          AddressComparer.FieldKeyEnum.AddressType,pFirst.AddressType,pSecond.AddressType)
          ); 
      BaseComparer.CompareStr(lResult,FieldKeyEnum.AnagType,pFirst.AnagType,pSecond.AnagType);
      BaseComparer.CompareStr(lResult,FieldKeyEnum.City,pFirst.City,pSecond.City);
      if (pFirst.ContactType != pSecond.ContactType) 
        lResult.Add( new BaseComparer.DataUpdateFactValue(
          AddressComparer.FieldKeyEnum.ContactType,pFirst.ContactType,pSecond.ContactType)
          ); 

      BaseComparer.CompareNInt(lResult,FieldKeyEnum.CountryId,pFirst.CountryId,pSecond.CountryId);
      BaseComparer.CompareStr(lResult,FieldKeyEnum.Email,pFirst.Email,pSecond.Email);
      ComparePhoneNumber(lResult,FieldKeyEnum.FaxNr,pFirst.FaxNr,pSecond.FaxNr);
      BaseComparer.CompareNInt(lResult,FieldKeyEnum.LocFrazioneId,pFirst.LocFrazioneId,pSecond.LocFrazioneId);
      BaseComparer.CompareNInt(lResult,FieldKeyEnum.LocId,pFirst.LocId,pSecond.LocId);
      BaseComparer.CompareNInt(lResult,FieldKeyEnum.MasterDataId,pFirst.MasterDataId,pSecond.MasterDataId);
      ComparePhoneNumber(lResult,FieldKeyEnum.MobileNr,pFirst.MobileNr,pSecond.MobileNr);
      ComparePhoneNumber(lResult,FieldKeyEnum.PhoneNr,pFirst.PhoneNr,pSecond.PhoneNr);
      BaseComparer.CompareStr(lResult,FieldKeyEnum.PlaceType,pFirst.PlaceType,pSecond.PlaceType);
      BaseComparer.CompareStr(lResult,FieldKeyEnum.Province,pFirst.Province,pSecond.Province);
      BaseComparer.CompareStr(lResult,FieldKeyEnum.ZipCode,pFirst.ZipCode,pSecond.ZipCode);
    
      return lResult;
    }

    /// <summary>
    /// Records at most one fact for a phone field. If both are null, nothing is added; if exactly
    /// one is null, a fact with both values is added. If both are present, the three parts are
    /// compared into a throwaway list. Example: equal IntPrefix and NatPrefix but a different
    /// Number give a temp count of 1 and one fact for pFieldKey.
    /// </summary>
    protected static void ComparePhoneNumber(BaseComparer.FieldList pResult,FieldKeyEnum pFieldKey,PhoneNumber pFirst,PhoneNumber pSecond)
    {
      if (pFirst!=null || pSecond!=null) 
      {
        // Reached only when at least one number is non-null, so this condition means exactly one
        // of them is null.
        if ((pFirst==null&&pSecond!=null) || (pFirst!=null&&pSecond==null)) 
        {
          pResult.Add(new BaseComparer.DataUpdateFactValue(pFieldKey,pFirst,pSecond));
        }
        else 
        {
          // The temporary list only counts differing parts and is then discarded. The caller
          // therefore sees one changed phone field holding both whole PhoneNumber objects, not one
          // fact per part.
          BaseComparer.FieldList lList = new FieldList("temp");
          BaseComparer.CompareStr(lList,pFieldKey,pFirst.IntPrefix,pSecond.IntPrefix);
          BaseComparer.CompareStr(lList,pFieldKey,pFirst.NatPrefix,pSecond.NatPrefix);
          BaseComparer.CompareStr(lList,pFieldKey,pFirst.Number,pSecond.Number);
          if (lList.Count>0)
            pResult.Add(new BaseComparer.DataUpdateFactValue(pFieldKey,pFirst,pSecond));
        }
      }
    }
    #endregion
  }
  #endregion

	#region ListOfAddress
  /// <summary>
  /// Untyped ArrayList of Address objects; members that loop with foreach (Address ...) throw
  /// InvalidCastException if an item of another type has been added.
  /// </summary>
  [Serializable()]  
	public class ListOfAddress : ArrayList
	{
		#region constructor

		public ListOfAddress() {}
    /// <summary>
    /// Copies the element references from pList, so the Address objects themselves are shared with
    /// the source collection.
    /// </summary>
    public ListOfAddress (ICollection pList) : base(pList)
    {
    }
		#endregion

		#region accessor

		/// <summary>
		/// True as soon as one address has a Status other than undefined or unchanged. An empty
		/// list, or one where every address is undefined or unchanged, gives false.
		/// </summary>
		public bool IsModified
		{
			get
			{
				bool lFind = false;
				foreach (Address lAddress in this)
					if (lAddress.Status != StatusEnum.undefined && lAddress.Status != StatusEnum.unchanged) 
					{
						lFind = true;
						break;
					}
				return lFind;
			}
		}
		#endregion 

		#region method

		/// <summary>
		/// Linear search that returns the first address with the given Id, or null if none matches;
		/// later duplicates of the same Id are never returned.
		/// </summary>
		public Address FindById(int pId)
		{
			Address lResult = null;
			foreach(Address lAddress in this)
			{
				if (lAddress.Id==pId)
				{
					lResult = lAddress;
					break;
				}
			}

			return lResult;
		}

    /// <summary>
    /// Clone the object and return cloned instance
    /// </summary>
    /// <returns>new instance</returns>
    public override object Clone()
    {
      // Overrides ArrayList.Clone, which copies only references, with a serialization round trip,
      // so both the list and every Address in it come back as new objects.
      BinaryFormatter lBinaryFormatter = new BinaryFormatter();
      MemoryStream lMemoryStream = new MemoryStream();
      lBinaryFormatter.Serialize(lMemoryStream, this);
      lMemoryStream.Flush();
      lMemoryStream.Position = 0;
      return lBinaryFormatter.Deserialize(lMemoryStream);
    }
    #endregion
	}
  #endregion

  #region AddressType
  /// <summary>
  /// Address category: a TypeEnum together with a code and a description. AddressComparer looks
  /// only at Type when deciding whether two addresses differ in category.
  /// </summary>
  [Serializable()]
public class AddressType
{
  public enum TypeEnum
  {
    /// <summary>
    /// As the first member, this is the Type of an AddressType built with the parameterless
    /// constructor.
    /// </summary>
    undefined,
    LegalRegisteredHeadquartersOrMainAddress, //Sede legale o Sede o Indirizzo Principale
    FiscalAddress, //Indirizzo fiscale
    OperationalHeadquartersOrAdditionalAddress, //Sede operativa o Indiriziio Aggiuntivo
    Other, // Altra Sede
    Custom //Custom address
    
  }

  #region constructors
  public AddressType()
  {
  }

  public AddressType(AddressType.TypeEnum pType,string pCode,string pDescription) 
  {
    _type = pType;
    _code = pCode;
    _description = pDescription;
  }
  #endregion

  #region acessors

  string _code;
  public string Code
  {
    get { return _code; }
    set{_code = value;}
  }

  string _description;
  public string Description
  {
    get { return _description; }
    set{_description = value;}
  }

  TypeEnum _type;
  public TypeEnum Type
  {
    get { return _type; }
    set{_type = value;}
  }
  #endregion

}
  #endregion

  #region AddressTypeQry
  /// <summary>
  /// Query filter holding two untyped lists, Included and Excluded. Both start empty, but the
  /// setters accept any list, including null.
  /// </summary>
  [Serializable()]
  public class AddressTypeQry
  {
    #region Ctor

    public AddressTypeQry()
    {
    }
    #endregion


    #region properties

    ArrayList _addressTypeIncluded = new ArrayList();
    public ArrayList Included
    {
      get{return _addressTypeIncluded;}
      set {_addressTypeIncluded = value;}
    }
    
    ArrayList _addressTypeExcluded = new ArrayList();
    public ArrayList Excluded
    {
      get{return _addressTypeExcluded;}
      set{_addressTypeExcluded = value;}
    }

    #endregion
  }
  #endregion

  #region DataUpdateParam
  /// <summary>
  /// Carries how and when an update applies: an UpdateType and a Date.
  /// </summary>
  [Serializable()]
  public class DataUpdateParam
  {
    #region enums
    /// <summary>
    /// Update type
    /// </summary>
    public enum UpdateTypeEnum
    {
      /// <summary>
      /// The first member, so it is the default for a new instance and the value Clear restores.
      /// </summary>
      updatecurrent,
      createupdatefact
    }
    #endregion

    #region Ctor

    /// <summary>
    /// Delegates to the copying constructor with null, which stamps the current time.
    /// </summary>
    public DataUpdateParam() : this(null) {}

    public DataUpdateParam (DataUpdateParam pDataUpdateParam) 
    {
      Init(pDataUpdateParam);
    }

    /// <summary>
    /// Copies Date and UpdateType from another instance. With null it sets Date to now and leaves
    /// UpdateType as it is. Calling Init(null) on an existing instance therefore does not reset
    /// UpdateType, whereas Clear does.
    /// </summary>
    public void Init (DataUpdateParam pDataUpdateParam) 
    {
      if (pDataUpdateParam!=null)
      {
        Date = pDataUpdateParam.Date;
        UpdateType = pDataUpdateParam.UpdateType;
      }
      else
      {
        Date = System.DateTime.Now;
      }
    }


    #endregion

    #region properties
    /// <summary>
    /// Update type
    /// </summary>
    UpdateTypeEnum _updateType;
    public UpdateTypeEnum UpdateType
    {
      get{return _updateType;}
      set{_updateType = value;}
    }
    
    /// <summary>
    /// Date of the update
    /// </summary>
    long _date;
    /// <summary>
    /// Stored as ticks in a long, so the getter builds a fresh DateTime on each call and the
    /// DateTimeKind of the assigned value is not kept. Example: a Local DateTime.Now set here reads
    /// back with the same ticks but Kind Unspecified.
    /// </summary>
    public System.DateTime Date
    {
      get{return new System.DateTime(_date);}
      set{_date = value.Ticks;}
    }
    #endregion

    #region methods
    /// <summary>
    /// Full reset to updatecurrent and the current time, unlike Init(null), which keeps UpdateType.
    /// </summary>
    public void Clear()
    {
      _updateType = UpdateTypeEnum.updatecurrent;
      Date = System.DateTime.Now;
    }
    #endregion
    }
  #endregion

  #region LocalitaQry
  /// <summary>
  /// Search criteria for localities; ids left unset read as null, and StatusList starts as an empty
  /// list.
  /// </summary>
  [Serializable()] 
  public class LocalitaQry
  {
    #region properties
    private string _nome;

    public string Name
    {
      get{return _nome;}
      set{_nome = value;}
    }
  
    private NullableInt _locId = new NullableInt();

    private string _istatCode;
    public string IstatCode
    {
      get{return _istatCode;}
      set{_istatCode = value;}
    }

    public int? LocId 
    {
      get { return _locId.Get(); }
      set { _locId.Set(value); }
    }
    
    private NullableInt _countryId = new NullableInt();

    public int? CountryId 
    {
      get { return _countryId.Get(); }
      set { _countryId.Set(value); }
    }

   
    private string _provinceId;
    public string ProvinceId
    {
      get{return _provinceId;}
      set{_provinceId = value;}
    }

    /// <summary>
    /// The same list is reachable through this public field and through the getter-only StatusList,
    /// so callers normally add to the existing instance.
    /// </summary>
    public System.Collections.ArrayList _statusList=new System.Collections.ArrayList();
    public ArrayList StatusList
    {
      get { return _statusList; }
    }
#endregion
  }
#endregion

  #region CountryQry
  /// <summary>
  /// Search criteria for countries; an unset Id reads as null and StatusList starts empty.
  /// </summary>
  [Serializable()] 
  public class CountryQry
  {
    #region properties
    private string _nome;
    public string Name
    {
      get{return _nome;}
      set{_nome = value;}
    }

    private string _citizenhood;
    public string Citizenhood
    {
      get{return _citizenhood;}
      set{_citizenhood = value;}
    }
    
    private NullableInt _id = new NullableInt();
    public int? Id 
    {
      get { return _id.Get(); }
      set { _id.Set(value); }
    }

    private string _fiscalcode;
    public string FiscalCode
    {
      get{return _fiscalcode;}
      set{_fiscalcode = value;}
    }

    private string _istatcode;
    public string IstatCode
    {
      get{return _istatcode;}
      set{_istatcode = value;}
    }

    public System.Collections.ArrayList _statusList=new System.Collections.ArrayList();
    public ArrayList StatusList
    {
      get { return _statusList; }
    }
#endregion
  }
#endregion

  #region RegioneQry
  /// <summary>
  /// Unlike the other query classes, Id and Codice are plain ints here, so an unset value reads as
  /// 0 rather than null.
  /// </summary>
  [Serializable()]
  public class RegioneQry 
  {
    private string _nome;
    public string Nome
    {
      get{return _nome;}
      set{_nome = value;}
    }

    private int _id;
    public int Id
    {
      get{return _id;}
      set{_id = value;}
    }  

    private int _codice;
    public int Codice
    {
      get{return _codice;}
      set{_codice = value;}
    }  
      
  }
#endregion
  
  #region ProvinceQry
  /// <summary>
  /// Province ids are strings here, matching the string Id of Province.
  /// </summary>
  [Serializable()]
  public class ProvinceQry 
  {
    private string _nome;
    public string Nome
    {
      get{return _nome;}
      set{_nome = value;}
    }

     private string _id;
    public string Id
    {
      get{return _id;}
      set{_id = value;}
    }  
  }
#endregion

  #region LocFrazioneQry
  /// <summary>
  /// Search criteria for subdivisions of a locality; both ids are nullable, so unset filters read
  /// as null.
  /// </summary>
  [Serializable()]
  public class LocFrazioneQry
  {   
    #region properties
    private string _name;
    public string Name
    {
      get{return _name;}
      set{_name = value;}
    }
    
    private NullableInt _id = new NullableInt();
    public int? Id 
    {
      get { return _id.Get(); }
      set { _id.Set(value); }
    }
    
    private NullableInt _locid = new NullableInt();
    public int? LocId 
    {
      get { return _locid.Get(); }
      set { _locid.Set(value); }
    }
    #endregion
  }
#endregion

    #region Localita
  /// <summary>
  /// Locality record whose ids and dates are nullable through NullableInt and NullableDatetime
  /// wrappers. LocList expects LocId to be set on every item it holds.
  /// </summary>
  [Serializable()]
  public class Localita : ExtendedProp
  {
    public Localita()
    {
    }

    public enum LocStatusEnum
    {
      undefined,
      comuneEsistente,
      statoEsistente,
      comuneEstintoAggregato,
      statoEstintoAggregato,
      comuneRidenenominato,
      statoRidenominato,
      comuneDoppiaDenominazione,
      statoDoppiaDenominazione
    }

    public enum ExtendedPropertyEnum
    {
      provinceSigla, //sigla della provincia
      provinceName, //nome della provincia
      countryName //nome del paese
    }

    #region accessor

    private NullableInt _idlocalita = new NullableInt();
    public int? LocId 
    {
      get { return _idlocalita.Get(); }
      set { _idlocalita.Set(value); }
    }
    
    private NullableInt _idpaese = new NullableInt();

    public int? CountryId 
    {
      get { return _idpaese.Get(); }
      set { _idpaese.Set(value); }
    }

    private string _nome;
    public string Name
    {
      get{return _nome;}
      set{_nome = value;}
    }

    private LocStatusEnum _stato;
    public LocStatusEnum Status
    {
      get {return _stato;}
      set {_stato = value;}
    }

    private NullableDatetime _datafinevalidita = new NullableDatetime();
    public Nullable<System.DateTime> DataFinevalidita
    {
      get{return _datafinevalidita.Get();}
      set{_datafinevalidita.Set(value);}
    }

    private NullableDatetime _datainiziovalidita = new NullableDatetime();
    public Nullable<System.DateTime> Datainiziovalidita
    {
      get{return _datainiziovalidita.Get();}
      set{_datainiziovalidita.Set(value);}
    }

    private NullableDatetime _datainserzione = new NullableDatetime();
    public Nullable<System.DateTime> DataInserzione
    {
      get{return _datainserzione.Get();}
      set{_datainserzione.Set(value);}
    }

    private NullableDatetime _datavariazione = new NullableDatetime();
    public Nullable<System.DateTime> DataVariazione
    {
      get{return _datavariazione.Get();}
      set{_datavariazione.Set(value);}
    }

    private string _provinceId;
    public string ProvinceId
    {
      get{return _provinceId;}
      set{_provinceId = value;}
    }

    private string _regionCapital;
    public string RegionCapital
    {
      get{return _regionCapital;}
      set{_regionCapital = value;}
    }

    private string _zipcode;

    public string ZipCode
    {
      get{return _zipcode;}
      set{_zipcode = value;}
    }
    
    private string _fiscalCode;
    public string FiscalCode
    {
      get{return _fiscalCode;}
      set{_fiscalCode = value;}
    }
	
    private string _phonePrefix;
    public string PhonePrefix
    {
      get{return _phonePrefix;}
      set{_phonePrefix = value;}
    }
    
    private string _zoneZip;
    public string ZoneZip
    {
      get{return _zoneZip;}
      set{_zoneZip = value;}
    }

    private string _istatCode;
    public string IstatCode
    {
      get{return _istatCode;}
      set{_istatCode = value;}
    }

    private string _loctype;
    public string LocType
    {
      get{return _loctype;}
      set{_loctype = value;}
    }
    #endregion
  }
  #endregion

  #region LocFrazione
  /// <summary>
  /// Unlike Address, the ids here are plain ints and Status starts explicitly at undefined.
  /// </summary>
  [Serializable()]
  public class LocFrazione
  {
    #region members
    private ValidityRange _validity = new ValidityRange();
    private StatusEnum _status = StatusEnum.undefined;
    private int _id;
    private int _locid;
    private string _name;
    #endregion

    #region accessor
    
    public Nullable<System.DateTime> DataFinevalidita
    {
      get{return _validity.StartDate;}
      set{_validity.StartDate = value;}
    }

    public Nullable<System.DateTime> Datainiziovalidita
    {
      get{return _validity.EndDate;}
      set{_validity.EndDate = value;}
    }

    public string Name
    {
      get{return _name;}
      set{_name = value;}
    }

    public int LocId
    {
      get{return _locid;}
      set{_locid = value;}
    }

    public int Id
    {
      get{return _id;}
      set{_id = value;}
    }
    
    public StatusEnum Status
    {
      get{return _status;}
      set{_status = value;}
    }
    #endregion
  }
  #endregion
	
	#region Regione
	/// <summary>
	/// Region record with plain int Id and Codice and nullable validity dates.
	/// </summary>
	[Serializable()]
	public class Regione
	{
    #region properties
    private int _id;	
    public int Id
    {
      get{return _id;}
      set{_id = value;}
    }
    
    private int _codice;	
    public int Codice
    {
      get{return _codice;}
      set{_codice = value;}
    }

    private string _nome;
    public string Nome
    {
      get{return _nome;}
      set{_nome = value;}
    }

    private NullableDatetime _datafinevalidita = new NullableDatetime();
    public Nullable<System.DateTime> DataFinevalidita
    {
      get{return _datafinevalidita.Get();}
      set{_datafinevalidita.Set(value);}
    }

    private NullableDatetime _datainiziovalidita = new NullableDatetime();
    public Nullable<System.DateTime> Datainiziovalidita
    {
      get{return _datainiziovalidita.Get();}
      set{_datainiziovalidita.Set(value);}
    }
	#endregion
			
	}
	#endregion
  
  #region Province
  /// <summary>
  /// Province record keyed by a string Id, with a plain int IdRegione and nullable validity dates.
  /// </summary>
  [Serializable()]
  public class Province
  {
    #region properties
    private string _id;
    public string Id
    {
      get{return _id;}
      set{_id = value;}
    }
    
    private int _idregione;
    public int IdRegione
    {
      get{return _idregione;}
      set{_idregione = value;}
    }

    private string _nome;
    public string Nome
    {
      get{return _nome;}
      set{_nome = value;}
    }

    private string _sigla;
    public string Sigla
    {
      get{return _sigla;}
      set{_sigla = value;}
    }

    private NullableDatetime _datafinevalidita = new NullableDatetime();
    public Nullable<System.DateTime> DataFinevalidita
    {
      get{return _datafinevalidita.Get();}
      set{_datafinevalidita.Set(value);}
    }

    private NullableDatetime _datainiziovalidita = new NullableDatetime();
    public Nullable<System.DateTime> Datainiziovalidita
    {
      get{return _datainiziovalidita.Get();}
      set{_datainiziovalidita.Set(value);}
    }
      #endregion
  }
#endregion

  #region Country
  /// <summary>
  /// Country record with nullable dates; CountryStatus starts at undefined, the first member of
  /// CountryStatusEnum.
  /// </summary>
  [Serializable()]
  public class Country
  {
    #region members

    public enum CountryStatusEnum
    {
      undefined,
      esistente,
      estintoaggregato,
      ridenominato,
      doppiaDenominazione
    }
    #endregion

    #region properties
    
    private int _id;
    public int Id
    {
      get{return _id;}
      set{_id = value;}
    }

    private string _name;
    public string Name
    {
      get{return _name;}
      set{_name = value;}
    }
    
    private string _phonePrefix;
    public string PhonePrefix
    {
      get{return _phonePrefix;}
      set{_phonePrefix = value;}
    }

    private string _citizenhood;
    public string Citizenhood
    {
      get{return _citizenhood;}
      set{_citizenhood = value;}
    }
    
    private string _fiscalcode;
    public string FiscalCode
    {
      get{return _fiscalcode;}
      set{_fiscalcode = value;}
    }

    private NullableDatetime _datainserzione = new NullableDatetime();
    public Nullable<System.DateTime> DataInserzione
    {
      get{return _datainserzione.Get();}
      set{_datainserzione.Set(value);}
    }

    private NullableDatetime _datavariazione = new NullableDatetime();
    public Nullable<System.DateTime> DataVariazione
    {
      get{return _datavariazione.Get();}
      set{_datavariazione.Set(value);}
    }

    private NullableDatetime _datafinevalidita = new NullableDatetime();
    public Nullable<System.DateTime> DataFinevalidita
    {
      get{return _datafinevalidita.Get();}
      set{_datafinevalidita.Set(value);}
    }

    private NullableDatetime _datainiziovalidita = new NullableDatetime();
    public Nullable<System.DateTime> Datainiziovalidita
    {
      get{return _datainiziovalidita.Get();}
      set{_datainiziovalidita.Set(value);}
    }

    private string _istatCode;
    public string IstatCode
    {
      get{return _istatCode;}
      set{_istatCode = value;}
    }

    private string _isoCode;
    public string IsoCode
    {
      get{return _isoCode;}
      set{_isoCode = value;}
    }

    private CountryStatusEnum _status;
    public CountryStatusEnum CountryStatus
    {
      get{return _status;}
      set{_status = value;}
    }
    #endregion
  }
#endregion

  #region Appellation
  /// <summary>
  /// Plain id, code and description record. AppellationQry mirrors it with a nullable Id, so an
  /// unset filter reads as null.
  /// </summary>
  [Serializable()]
  public class Appellation
  {
    #region properties
    private int _id;
    public int Id
    {
      get{return _id;}
      set{_id = value;}
    }
    
    private string _description;
    public string Description
    {
      get{return _description;}
      set{_description = value;}
    }

    private string _code;
    public string Code
    {
      get{return _code;}
      set{_code = value;}
    }
    #endregion
  }
#endregion
  
  #region AppellationQry
  [Serializable()]
  public class AppellationQry
  {
    #region properties
      
    private string _description;
    public string Description
    {
      get{return _description;}
      set{_description = value;}
    }

    private NullableInt _id = new NullableInt();
    public Nullable<int> Id
    {
      get{return _id.Get();}
      set{_id.Set(value);}
    }     

    private string _code;
    public string Code
    {
      get{return _code;}
      set{_code = value;}
    }       
	#endregion

  }
  #endregion  
  
  #region ContactDataTable
  /// <summary>
  /// DataTable with a fixed schema of sixteen string columns named by the COLUMN_ constants. The
  /// XmlSchemaProvider attribute tells XmlSerializer to call GetDataTableSchema when it needs the
  /// schema for this type.
  /// </summary>
  [Serializable()]
  [System.Xml.Serialization.XmlSchemaProvider("GetDataTableSchema")]
  public class ContactDataTable : System.Data.DataTable 
  {
    #region constructors
    public ContactDataTable()
    {
      // Both constructors call Initialize, so a table of this type starts with the same columns
      // whatever its name.
      Initialize();
    }

    public ContactDataTable(string pTableName) : base(pTableName)
    {
      Initialize();
    }
    #endregion


    private void Initialize () 
    {
      // Columns are added in alphabetical order of the constant names, not in the order the
      // constants are declared, so code that reads columns by index must follow this list.
      Columns.AddRange(new System.Data.DataColumn[] {
                      new System.Data.DataColumn(COLUMN_ADDRESS, typeof(string)),
                      new System.Data.DataColumn(COLUMN_CITYPLACE, typeof(string)),
                      new System.Data.DataColumn(COLUMN_COUNTRY, typeof(string)),
                      new System.Data.DataColumn(COLUMN_EMAIL, typeof(string)),
                      new System.Data.DataColumn(COLUMN_FAXNR, typeof(string)),
                      new System.Data.DataColumn(COLUMN_FAXPREFINT, typeof(string)),
                      new System.Data.DataColumn(COLUMN_FAXPREFNAZ, typeof(string)),
                      new System.Data.DataColumn(COLUMN_HOUSENUMBER, typeof(string)),
                      new System.Data.DataColumn(COLUMN_MOBILENR, typeof(string)),
                      new System.Data.DataColumn(COLUMN_MOBILEPREFINT, typeof(string)),
                      new System.Data.DataColumn(COLUMN_MOBILEPREFNAZ, typeof(string)),
                      new System.Data.DataColumn(COLUMN_PHONENR, typeof(string)),
                      new System.Data.DataColumn(COLUMN_PHONEPREFINT, typeof(string)),
                      new System.Data.DataColumn(COLUMN_PHONEPREFNAZ, typeof(string)),
                      new System.Data.DataColumn(COLUMN_PROVINCE, typeof(string)),
                      new System.Data.DataColumn(COLUMN_ZIPCODE, typeof(string)),
                      });
    }

    #region constants
    public const string COLUMN_HOUSENUMBER="numcivico";
    public const string COLUMN_ADDRESS="indirizzo";
    public const string COLUMN_CITYPLACE="localita";
    public const string COLUMN_ZIPCODE="cap";
    public const string COLUMN_PROVINCE="provincia";
    public const string COLUMN_PHONENR="telefononr";
    public const string COLUMN_PHONEPREFINT="telefonoprefint";
    public const string COLUMN_PHONEPREFNAZ="telefonoprefnaz";
    public const string COLUMN_FAXNR="faxnr";
    public const string COLUMN_FAXPREFINT="faxprefint";
    public const string COLUMN_FAXPREFNAZ="faxprefnaz";
    public const string COLUMN_EMAIL="email";
    public const string COLUMN_COUNTRY="country"; //this contains stato
    public const string COLUMN_MOBILENR="mobilenr"; 
    public const string COLUMN_MOBILEPREFINT="mobileprefint"; 
    public const string COLUMN_MOBILEPREFNAZ="mobileprefnaz"; 

    #endregion

    #region references
    /// <summary>
    /// The static method named by XmlSchemaProvider. It hides DataTable's static method of the same
    /// name with new and delegates to it, so it returns the general DataTable schema.
    /// </summary>
    public static new  System.Xml.Schema.XmlSchemaComplexType GetDataTableSchema(System.Xml.Schema.XmlSchemaSet schemaSet) 
    {
        return System.Data.DataTable.GetDataTableSchema(schemaSet);
    }
    #endregion
  }
  #endregion

  #region LocList
  /// <summary>
  /// list container for normal comuni and stati
  /// </summary>
  [Serializable()] 
  public class LocList : ArrayList
  {
    public LocList() 
    {
    }
    /// <summary>
    /// Returns the index of the first Localita whose LocId equals pId, or -1. Every item must be a
    /// Localita with LocId set: a null LocId makes .Value throw InvalidOperationException, and an
    /// item of another type throws InvalidCastException.
    /// </summary>
    public int FindPos (int pId) 
    {
      int lResult = -1; 
      for (int i=0; i<Count;i++) 
      {
        Localita lLoc = (Localita)this[i];
        if (lLoc.LocId.Value==pId) 
        {
          lResult=i;
          break;
        }
      }
      return lResult;
    }
    /// <summary>
    /// Insert-or-replace keyed on LocId. With items whose LocIds are 5 and 9, an item with LocId 9
    /// replaces index 1, while one with LocId 7 is appended at index 2. The argument's LocId must
    /// be set as well.
    /// </summary>
    public void UpdateItem (Localita l) 
    {
      int lIndex = FindPos(l.LocId.Value);
      if (lIndex>=0)
        this[lIndex] = l;
      else
        Add(l);
    }
  }
  #endregion
  
  #region LocFrazioneList
  [Serializable()]
  public class LocFrazioneList : ArrayList
  {
    public LocFrazioneList() 
    {
    }
    /// <summary>
    /// Same scan as LocList.FindPos but on the plain int Id, so there is no null case; returns -1
    /// when nothing matches.
    /// </summary>
    public int FindPos (int pId) 
    {
      int lResult = -1; 
      for (int i=0; i<Count;i++) 
      {
        LocFrazione lLoc = (LocFrazione)this[i];
        if (lLoc.Id==pId) 
        {
          lResult=i;
          break;
        }
      }
      return lResult;
    }
    /// <summary>
    /// Replaces the first item with the same Id or appends, so updates made through this method
    /// never add a second entry for an Id already present.
    /// </summary>
    public void UpdateItem (LocFrazione l) 
    {
      int lIndex = FindPos(l.Id);
      if (lIndex>=0)
        this[lIndex] = l;
      else
        Add(l);
    }
  }
  #endregion

  #region ResultItemNewLocAndLocFrazioni class

  /// <summary>
  /// ResultItem that keeps two Hashtables of ids inside the inherited Id collection, under the keys
  /// IDKEY_LOC and IDKEY_LOCFRAZ.
  /// </summary>
  [Serializable()]
  public class ResultItemNewLocAndLocFrazioni : ResultItem
  {
    private const string IDKEY_LOC="IDKEY_LOC";
    private const string IDKEY_LOCFRAZ="IDKEY_LOCFRAZ";
    /// <summary>
    /// Registers both keys with empty tables, so LocId and LocFrazioniId return a table on a new
    /// instance.
    /// </summary>
    public ResultItemNewLocAndLocFrazioni() : base()
    {
      this.Id.Add(IDKEY_LOC,new Hashtable() );
      this.Id.Add(IDKEY_LOCFRAZ,new Hashtable() );
    }

    /// <summary>
    /// Returns the stored table itself, so entries added to the result are seen by every later
    /// reader.
    /// </summary>
    public Hashtable LocId
    {
      get {return (Hashtable)this.Id[IDKEY_LOC];}
    }

    public Hashtable LocFrazioniId
    {
      get {return (Hashtable)this.Id[IDKEY_LOCFRAZ];}
    }

    /// <summary>
    /// Removes the key before adding it, so pLocId replaces the old entry instead of being added a
    /// second time; the given table is stored as is, not copied.
    /// </summary>
    public void SetLocIdList(Hashtable pLocId) 
    {
      this.Id.Remove(IDKEY_LOC);
      this.Id.Add(IDKEY_LOC,pLocId);
    }

    public void SetLocFrazioniIdList(Hashtable pLocFrazioneId) 
    {
      this.Id.Remove(IDKEY_LOCFRAZ);
      this.Id.Add(IDKEY_LOCFRAZ, pLocFrazioneId);
    }
  }
  #endregion
    #region IdCode class
  /// <summary>
  /// Simple id and code pair with a Hashtable for extra data; ExtraInfo starts empty.
  /// </summary>
  [Serializable()]
  public class IdCode
  {
    public int Id;
    public string Code;
    public Hashtable ExtraInfo = new Hashtable();
    /// <summary>
    /// Produces text such as "Id=3, Code=AB". A null Code prints as "Code=" because string
    /// concatenation treats null as empty, and ExtraInfo is not included.
    /// </summary>
    public override string ToString()
    {
      System.Text.StringBuilder lStr = new System.Text.StringBuilder();
      lStr.Append("Id=" + Id);
      lStr.Append(", Code=" + Code);
      return lStr.ToString();
    }
  }
  #endregion
}
