/*
 * Serializable data carriers for billing report extraction, plus a practice-to-template link set
 * and a filter for sospesi. BillingReportExtractQuery owns a BillingReportYearIIQuery, a Hashtable
 * that maps a year to a YearClass holding that year's code list, and the query's ToString
 * delegates to those entries. Clone on the query deep-copies the whole object graph by binary
 * serialization, so every reachable type must carry [Serializable], as the nested classes here do.
 * BillingReportExtractProcessQueryResult pairs a studio id, a start date and a query with a
 * BillingReportResultIIItemList, whose flags are computed by scanning result codes on each read,
 * with 0 counting as success. BillingReportSet groups Input lines, and each Input holds its own
 * copy of a result's DataSet.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop {
    /// <summary>
    /// riferimento fra studio e template di pratica
    /// </summary>
    [Serializable]
    public class PracticeReferenceToTemplateSet
    {

      /// <summary>
      /// Created in the constructor and exposed only through a getter, so callers add and remove
      /// links in place but cannot swap the list or set it to null.
      /// </summary>
      private List<PracticeReferenceToTemplateSet.Link> _links;

      /// <summary>
      /// id studio
      /// </summary>
      private int _practiceId = -1;

      /// <summary>
      /// Starts at -1, like the practice id, until the setter assigns a value; nothing here checks
      /// the value.
      /// </summary>
      private int _templateId = -1;


      /// <summary>
      /// Costruttore
      /// </summary>
      public PracticeReferenceToTemplateSet()
      {
        // Allocating here is what keeps Links non-null for every instance built through this
        // constructor.
        _links = new List<PracticeReferenceToTemplateSet.Link>();
      }

      public int PracticeId
      {
        get { return _practiceId; }
        set { _practiceId = value; }
      }
      public int TemplateId
      {
        get { return _templateId; }
        set { _templateId = value; }
      }
      public List<PracticeReferenceToTemplateSet.Link> Links
      {
        get { return _links; }
      }


      [Serializable]
      public class Link : ExtendedProp
      {
        #region Data
        /// <summary>
        /// Both ids are allocated up front, so a new Link never returns null from Practice or
        /// Template unless a caller assigns null through the setters or these public fields.
        /// </summary>
        public BaseIdStructure _practice = new BaseIdStructure();
        public BaseIdStructure _template= new BaseIdStructure();
        #endregion
        #region Public Properties
        public BaseIdStructure Practice
        {
          get { return _practice; }
          set { _practice = value; }
        }
        public BaseIdStructure Template
        {
          get { return _template; }
          set { _template = value; }
        }
        #endregion
   
        #region Constructors
        public Link()
        {
        }
        #endregion
      }


    }


    /// <summary>
    /// per ottenere i sospesi con tutti i dati relativi
    /// </summary>
    [Serializable]
    public class SospesiInstanceFilter
    {
      #region Data
      /// <summary>
      /// id operatori
      /// </summary>
      private ArrayList operatorsId;
      /// <summary>
      /// studio di cui si vuole ottenere i sospesi
      /// </summary>
      private string studioId;
      /// <summary>
      /// data di partenza da cui la funzione seleziona i sospesi
      /// </summary>
      private NullableDatetime fromDate=new NullableDatetime();
      /// <summary>
      /// data di fine da cui la funzione seleziona i sospesi
      /// </summary>
      private NullableDatetime toDate=new NullableDatetime();

      #endregion

      #region Public Properties
      /// <summary>
      /// An untyped ArrayList: any element type is accepted and nothing is validated, so consumers
      /// must cast each entry themselves.
      /// </summary>
      public ArrayList OperatorsId
      {
        get { return operatorsId; }
        set { operatorsId = value; }
      }
      public string StudioId
      {
        get { return studioId; }
        set { studioId = value; }
      }
      /// <summary>
      /// The nullable date is kept in a NullableDatetime that is allocated in the field
      /// initializer, so the getter and setter can always call Get and Set without a null check.
      /// </summary>
      public DateTime? FromDate
      {
        get { return fromDate.Get(); }
        set { fromDate.Set(value); }
      }
      public DateTime? ToDate
      {
        get { return toDate.Get(); }
        set { toDate.Set(value); }
      }
      #endregion
   
   
      #region Constructors
      public SospesiInstanceFilter()
      {
      }
      #endregion
   
   
    }
  [Serializable]
  public class BillingReportExtractParam
  {
    #region Data
    bool _logFiles;
    bool _logResult;
    #endregion

    #region Public Properties
    /// <summary>
    /// BackupFiles reads and writes the _logFiles field; the property name and the field name refer
    /// to the same flag.
    /// </summary>
    public bool BackupFiles
    {
      get { return _logFiles; }
      set { _logFiles = value; }
    }
    public bool LogResult
    {
      get { return _logResult; }
      set { _logResult = value; }
    }
    #endregion
    #region Constructors
    public BillingReportExtractParam()
    {
    }
    #endregion
  }
  [Serializable]
  public class BillingReportExtractQuery : ICloneable
  {
    #region Data
    string _rawParam;

    /// <summary>
    /// Allocated once and exposed only through a getter, so callers fill it through its Add methods
    /// rather than replacing it.
    /// </summary>
    BillingReportYearIIQuery _esercizioIVAList = new BillingReportYearIIQuery();
    #endregion
    #region Public Properties
    public BillingReportYearIIQuery YearForIIQuery
    {
      get { return _esercizioIVAList; }
    }
    public string RawParam
    {
      get { return _rawParam; }
      set { _rawParam = value; }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Only the year entries appear in the text; RawParam is left out.
    /// </summary>
    public override string ToString()
    {
      StringBuilder s = new StringBuilder();
      s.Append(YearForIIQuery.ToString());
      return s.ToString();
    }
    /// <summary>
    /// Serializing this object into memory and reading it back gives a copy that shares no
    /// references with the original, including the year Hashtable, its YearClass entries and their
    /// code lists. If any reachable object's type is not serializable, Serialize throws a
    /// SerializationException.
    /// </summary>
    public object Clone()
    {
      // NOTA: la deep copy esegue anche il clone di _esercizioIVAList non ho trovato una strada migliore: e' tollerato l' uso della deep copy
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      System.IO.MemoryStream stream = new System.IO.MemoryStream();
      serializer.Serialize(stream, this);
      stream.Flush();
      // Serialize leaves the stream positioned at its end, so it must be rewound; without this,
      // Deserialize would find no data and fail.
      stream.Position = 0;
      object r = serializer.Deserialize(stream);
      return r;
    }

    #endregion
    #region Constructors
    public BillingReportExtractQuery()
    {
    }
    #endregion

  }

  /// <summary>
  /// A Hashtable keyed by the boxed int year. The typed members below store and read YearClass
  /// values, but the inherited Hashtable members still accept any key or value.
  /// </summary>
  [Serializable]
  public class BillingReportYearIIQuery : Hashtable
  {
    #region Constructors
    public BillingReportYearIIQuery()
    {
    }
    /// <summary>
    /// Hashtable implements ISerializable, so the binary deserialization used by
    /// BillingReportExtractQuery.Clone calls this protected constructor to rebuild the table.
    /// Without it, deserialization throws.
    /// </summary>
    protected BillingReportYearIIQuery(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      :
    base(info, context)
    {
    }
    #endregion
    #region Public Properties
    /// <summary>
    /// The int is a hashtable key, not a position: this[5] looks up the entry stored under year 5.
    /// A missing year gives null, and a value of another type throws InvalidCastException on the
    /// cast. The setter adds the key or replaces the value already there.
    /// </summary>
    public YearClass this[int index]
    {
      get
      {
        return (YearClass)base[index]; ;
      }
      set
      {
        base[index] = value;
      }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// The key is taken from y, not from yclass.Year, so the two can disagree. Hashtable.Add throws
    /// ArgumentException if the year is already present.
    /// </summary>
    public void Add(int y, YearClass yclass)
    {
      base.Add(y, yclass);
    }
    /// <summary>
    /// Keys the entry by the YearClass's own Year, which keeps indexer lookups by year consistent
    /// with the stored object. A duplicate year throws ArgumentException, and a null argument
    /// throws NullReferenceException when Year is read.
    /// </summary>
    public void Add(YearClass y)
    {
      base.Add(y.Year, y);
    }
    public ListString II4Year(int year)
    {
      // Add stores YearClass objects under the year key, so the code list is taken from the
      // YearClass; any other stored value is cast to ListString. A missing year returns null.
      object v = base[year];
      YearClass yc = v as YearClass;
      return yc != null ? yc.IISubjectTypeAndCodeList : (ListString)v;
    }
    /// <summary>
    /// Concatenates each value's text with no separator, in Hashtable enumeration order, which need
    /// not follow the years. For example, entries for years 5 and 7 might give "Year: 5a,bYear:
    /// 7c".
    /// </summary>
    public override string ToString()
    {
      StringBuilder s = new StringBuilder();
      foreach (var item in this.Values)
      {
        if (item != null)
        {
          s.Append(item.ToString());
        }
        else
        {
          // Hashtable accepts null values though not null keys, so a year stored with a null value
          // (through the indexer or Add(int, YearClass)) shows up here as " null ".
          s.Append(" null ");
        }
      }
      return s.ToString();
    }
    #endregion
    #region Public classes
    //----------------------------
    // YearClass
    //--------------------------
    [Serializable]
    public class YearClass
    {
      #region Constructors
      /// <summary>
      /// Wraps the plain list through ListString's constructor, then chains to the main
      /// constructor, so the stored list is never null along this path.
      /// </summary>
      public YearClass(int y, List<String> iiSubjectTypeAndCodeList) : this(y, new ListString(iiSubjectTypeAndCodeList))
      {
      }
      #endregion


      #region Data
      /// <summary>
      /// Both constructors overwrite this initializer. Passing null to the ListString constructor
      /// therefore leaves the property null, and ToString would then throw.
      /// </summary>
      ListString _iiSubjectTypeAndCodeList = new ListString();

      /// <summary>
      /// There is no setter, so the year is fixed once the object is built; this matters because
      /// Add(YearClass) uses it as the hashtable key.
      /// </summary>
      int _year;
      #endregion
      #region Public Properties
      public int Year
      {
        get { return _year; }
      }
      public ListString IISubjectTypeAndCodeList
      {
        get { return _iiSubjectTypeAndCodeList; }
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Puts the items straight after the year, with no separator, and joins them with commas. For
      /// example, year 3 with items "a" and "b" gives "Year: 3a,b", and an empty list gives just
      /// "Year: 3".
      /// </summary>
      public override string ToString()
      {
        StringBuilder s = new StringBuilder();
        s.Append("Year: " + _year);
        String c = "";
        foreach (string item in _iiSubjectTypeAndCodeList)
        {
          s.Append(c + item);
          c = ",";
        }
        return s.ToString();
      }
      #endregion
      #region Constructors
      public YearClass(int y, ListString iiSubjectTypeAndCodeList)
      {
        _year = y;
        _iiSubjectTypeAndCodeList = iiSubjectTypeAndCodeList;
      }

     #endregion
    }
    #endregion
  }


  /// <summary>
  /// Holds report options as raw strings, the date range and the code list, with no validation of
  /// any of them. Unlike most types here it has no [Serializable] attribute, so the binary deep
  /// copy used elsewhere cannot carry it.
  /// </summary>
  public class BillingReportExtractQueryDataManager : IBillingReportExtractQuery, ICloneable
  {
    #region Data

    /// <summary>
    /// The FLD_ constants are column names; BillingReportSet refers here for column sizes, and
    /// FLD_DESCAGG1_LEN and FLD_VERSAMENTORITENUTA_LEN pair a length with the column named just
    /// above them.
    /// </summary>
    public const string FLD_CUSTOMER = "idcliente";
    public const string FLD_NAMESURNAMEDEN = "nameSurnameDen";
    public const string FLD_CODFISCPIVA = "codfiscpiva";
    public const string FLD_DATAEMISS = "dataemissione";
    public const string FLD_NUMDOC = "numerodocumento";
    public const string FLD_RAGGRUPPO = "raggruppo";
    public const string FLD_RAGGRUPPODESC = "descrizioneraggruppo";
    public const string FLD_CODPREST = "codiceprestazione";
    public const string FLD_PRESTDESC = "prestdesc";


    public const string FLD_DESCAGG1 = "descrizioneaggiuntivariga1";
    public const int FLD_DESCAGG1_LEN = 50;

    public const string FLD_PREZZO = "prezzounitario";
    public const string FLD_QUANTITA = "quantita";
    public const string FLD_IMPORTO = "importo";
    public const string FLD_TIPOTARIFFA = "tipotariffa";
    public const string FLD_TIPOPREST = "tipoprest";
    public const string FLD_CONTO = "contropartitacontabile";
    public const string FLD_DATAPRESTAZIONE = "dataprestazione";
    public const string FLD_SEZIONALE = "sezionale";
    public const string FLD_SEZIONALEDESC = "descrizionesezionale";
    public const string FLD_VOID = "void";
    public const string FLD_CODPAG = "codicepagamento";
    public const string FLD_TOTALEDOC = "totaledocumento";
    public const string FLD_NETTOAPAGARE = "nettoapagare";
    public const string FLD_IVA = "iva";
    public const string FLD_RITENUTA = "ritenuta";
    public const string FLD_VERSAMENTORITENUTA = "versamentoritenuta";
    public const int FLD_VERSAMENTORITENUTA_LEN = 20;

    public const string FLD_dataaddebito = "dataaddebito";
    public const string FLD_aggregazione = "aggregazione";
    public const string FLD_aggregazioneDesc = "descrizioneaaggregazione";

    public const string FLD_movimentoreale = "movimentoreale";

    public const int FLD_NUMERIC_DIGITS = 11;

    /// <summary>
    /// Set only by the two-argument constructor and read through a getter with no setter; the
    /// parameterless constructor leaves it null.
    /// </summary>
    string _esercizioIVA;
    string _emissioneSu;
    string _tipoTabulato;
    string _tipoStampa;
    string tipoMovimenti;
    string _modelloStampa;
    string _ordinamento;
    string _clienti;
    string _sezionale;
    string _pratiche;
    string _tipoDocumenti;
    string _raggruppamenti;
    string _documenti;
    string _prestazioni;
    string _statoDocumenti;
    string _tipoPagamento;
    string _aggregazione;
    string _estremiCliente;
    string _rawParam;

    /// <summary>
    /// Starts as an empty list, but the two-argument constructor replaces it with the caller's
    /// reference, which may be null.
    /// </summary>
    ListString _iiSubjectTypeAndCodeList = new ListString();
    NullableDatetime _dataDa = new NullableDatetime();
    NullableDatetime _dataA = new NullableDatetime();
    #endregion
    #region Public Properties
    public string EsercizioIVA
    {
      get { return _esercizioIVA; }
    }
    public string EmissioneSu
    {
      get { return _emissioneSu; }
      set { _emissioneSu = value; }
    }
    public string TipoTabulato
    {
      get { return _tipoTabulato; }
      set { _tipoTabulato = value; }
    }
    public string TipoStampa
    {
      get { return _tipoStampa; }
      set { _tipoStampa = value; }
    }
    public string TipoMovimenti
    {
      get { return tipoMovimenti; }
      set { tipoMovimenti = value; }
    }
    public string ModelloStampa
    {
      get { return _modelloStampa; }
      set { _modelloStampa = value; }
    }
    public string Ordinamento
    {
      get { return _ordinamento; }
      set { _ordinamento = value; }
    }
    public string Clienti
    {
      get { return _clienti; }
      set { _clienti = value; }
    }
    public string Sezionale
    {
      get { return _sezionale; }
      set { _sezionale = value; }
    }
    public string Pratiche
    {
      get { return _pratiche; }
      set { _pratiche = value; }
    }
    public string TipoDocumenti
    {
      get { return _tipoDocumenti; }
      set { _tipoDocumenti = value; }
    }
    public string Raggruppamenti
    {
      get { return _raggruppamenti; }
      set { _raggruppamenti = value; }
    }
    public string Documenti
    {
      get { return _documenti; }
      set { _documenti = value; }
    }
    public string Prestazioni
    {
      get { return _prestazioni; }
      set { _prestazioni = value; }
    }
    public string StatoDocumenti
    {
      get { return _statoDocumenti; }
      set { _statoDocumenti = value; }
    }
    public string TipoPagamento
    {
      get { return _tipoPagamento; }
      set { _tipoPagamento = value; }
    }
    public string Aggregazione
    {
      get { return _aggregazione; }
      set { _aggregazione = value; }
    }
   /// <summary>
   /// The from and to dates are stored separately, and nothing checks that DataDa comes before
   /// DataA.
   /// </summary>
   public DateTime? DataDa
    {
      get { return _dataDa.Get(); }
      set { _dataDa.Set(value); }
    }
    public DateTime? DataA
    {
      get { return _dataA.Get(); }
      set { _dataA.Set(value); }
    }
    public string EstremiCliente
    {
      get { return _estremiCliente; }
      set { _estremiCliente = value; }
    }
    public string RawParam
    {
      get { return _rawParam; }
      set { _rawParam = value; }
    }
    public ListString IISubjectTypeAndCodeList
    {
      get { return _iiSubjectTypeAndCodeList; }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// MemberwiseClone copies each field's value. Strings are immutable, so the copies act
    /// independently, but any field of reference type, such as the code list if ListString is a
    /// class, ends up shared, so changing it through the clone also changes the original.
    /// </summary>
    public object Clone()
    {
      // NOTA: dovrei fare un deep copy... mi limito a copiare i riferimenti
      object r = this.MemberwiseClone();
      return r;
    }
    #endregion
    #region Constructors
    public BillingReportExtractQueryDataManager()
    {
    }
    /// <summary>
    /// The year is turned into text through Anno.ToString2, and the code list is kept as the given
    /// reference rather than copied.
    /// </summary>
    public BillingReportExtractQueryDataManager(int esercizioIva, ListString iiSubjectTypeAndCodeList)
    {
      _esercizioIVA = Anno.ToString2(esercizioIva);
      _iiSubjectTypeAndCodeList= iiSubjectTypeAndCodeList;
    }

    #endregion
  }

  /// <summary>
  /// The fields are protected so derived query types can read and replace them directly instead of
  /// going through the properties.
  /// </summary>
  [Serializable]
  public class BillingReportQuery
  {
    #region Data
    protected string _idstudio;
    /// <summary>
    /// The operator list starts out allocated, but the setter accepts any ArrayList, including
    /// null.
    /// </summary>
    protected System.Collections.ArrayList _operatori = new System.Collections.ArrayList();
    protected NullableDatetime _dataDa = new NullableDatetime();
    protected NullableDatetime _dataA = new NullableDatetime();
    #endregion
    #region Public Properties
    public string IdStudio
    {
      get { return _idstudio; }
      set { _idstudio = value; }
    }
    public System.Collections.ArrayList Operatori
    {
      get { return _operatori; }
      set { _operatori = value; }
    }
    public DateTime? DataDa
    {
      get { return _dataDa.Get(); }
      set { _dataDa.Set(value); }
    }
    public DateTime? DataA
    {
      get { return _dataA.Get(); }
      set { _dataA.Set(value); }
    }
    #endregion
    #region Constructors
    public BillingReportQuery()
    {
    }

    #endregion
  }


  [Serializable]
  public class BillingReportStatusQuery
  {
    #region Constructors
    public BillingReportStatusQuery()
    {
    }


    #endregion
  }

  [Serializable]
  public class BillingReportStatus
  {
    #region Data
    /// <summary>
    /// Allocated once and exposed only through a getter, so callers add entries in place; being an
    /// untyped ArrayList, it enforces no element type.
    /// </summary>
    System.Collections.ArrayList _items = new System.Collections.ArrayList();
    #endregion
    #region Public Properties
    public System.Collections.ArrayList Items
    {
      get { return _items; }
    }
    #endregion
    #region Constructors
    public BillingReportStatus()
    {
    }

    #endregion

    [Serializable]
    public class BillingReportStatusItem
    {
      #region Data
      DateTime _date;
      string _iiSubjectTypeAndCode;
      int _year;
      #endregion
      #region Public Properties
      public DateTime Date
      {
        get { return _date; }
        set { _date = value; }
      }
      public string IISubjectTypeAndCode
      {
        get { return _iiSubjectTypeAndCode; }
        set { _iiSubjectTypeAndCode = value; }
      }
      public int Year
      {
        get { return _year; }
        set { _year = value; }
      }
      #endregion
   
      #region Constructors
      public BillingReportStatusItem()
      {
      }
      #endregion
   
    }
  }


  /// <summary>
  /// Each flag below rescans the list on every read, treating a ResultCode of 0 as success and
  /// anything else as an error.
  /// </summary>
  [Serializable]
  public class BillingReportResultIIItemList : List<BillingReportResultIIItem>
  {
    #region Public Properties
    /// <summary>
    /// An empty list gives false because r starts as Count &gt; 0. Codes {0, 0} give true, and {0,
    /// -1} give false, stopping at the second item.
    /// </summary>
    public bool AllOk
    {
      get
      {
        bool r = (Count > 0);
        foreach (BillingReportResultIIItem item in this)
        {
          if (item.ResultCode != 0)
          {
            r = false;
            break;
          }
        }
        return r;
      }
    }
    /// <summary>
    /// An empty list gives false. Codes {-1, 3} give true, and {-1, 0} give false. On a non-empty
    /// list this is always the opposite of OneOk.
    /// </summary>
    public bool AllError
    {
      get
      {
        bool r = (Count > 0);
        foreach (BillingReportResultIIItem item in this)
        {
          if (item.ResultCode == 0)
          {
            r = false;
            break;
          }
        }
        return r;
      }
    }
    /// <summary>
    /// Returns true at the first zero code. An empty list gives false, so on an empty list both
    /// OneOk and AllError are false.
    /// </summary>
    public bool OneOk
    {
      get
      {
        bool r = false;
        foreach (BillingReportResultIIItem item in this)
        {
          if (item.ResultCode == 0)
          {
            r = true ;
            break;
          }
        }
        return r;
      }
    }
    /// <summary>
    /// Returns true at the first nonzero code. On a non-empty list it equals !AllOk, and on an
    /// empty list it is false.
    /// </summary>
    public bool OneError
    {
      get
      {
        bool r = false;
        foreach (BillingReportResultIIItem item in this)
        {
          if (item.ResultCode != 0)
          {
            r = true;
            break;
          }
        }
        return r;
      }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Hides List.Add rather than overriding it, so calls made through a List&lt;T&gt; or IList
    /// reference reach the base method instead. The value returned here is always 0, whatever
    /// position the item takes.
    /// </summary>
    public new int Add(BillingReportResultIIItem item)
    {
      base.Add(item);
      return 0;
    }
    #endregion
    #region Constructors
    public BillingReportResultIIItemList()
    {
    }

    #endregion

    /// <summary>
    /// Also hides the base indexer and simply forwards to it; an index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException from List&lt;T&gt;.
    /// </summary>
    public new BillingReportResultIIItem this[int index]
    {
      get
      {
        return base[index];
      }
      set
      {
        base[index] = value;
      }
    }



  }

  [Serializable]
  public class BillingReportResultIIItem
  {
    #region Data
    public string IISubjectTypeAndCode;
    /// <summary>
    /// A value of 0 counts as success in BillingReportResultIIItemList's flags; any other value
    /// counts as an error.
    /// </summary>
    public int ResultCode;
    #region Constructors
    public BillingReportResultIIItem(string iiSubjectTypeAndCode, int resultCode)
    {
      IISubjectTypeAndCode = iiSubjectTypeAndCode;
      ResultCode = resultCode;
    }

    #endregion
    #endregion
    #region Public Methods
    public override string ToString()
    {
      StringBuilder s = new StringBuilder();
      // AppendLine ends the text with a newline, so when several items are joined, each appears on
      // its own line.
      s.AppendLine("Invoice issuer=" + IISubjectTypeAndCode + " res = " + ResultCode);
      return s.ToString();
    }
    #endregion




  }

  [Serializable]
  public class BillingReportExtractResult : ResultItemBase
  {
    #region Data
    public const Int32 RESCODE_EXPORTINPROGRESS = -1; // export in corso messaggio di errore di ritorno

    private string _key;
    /// <summary>
    /// A public, untyped Hashtable: callers may add any key and any value, and may also replace the
    /// whole table.
    /// </summary>
    public System.Collections.Hashtable Values = new System.Collections.Hashtable();

    #endregion
    #region Public Properties
    public string Key
    {
      get { return _key; }
      set { _key = value; }
    }
    #endregion
    #region Constructors
    public BillingReportExtractResult()
    {
    }

    #endregion
  }


  [Serializable]
  public class BillingReportExtractProcessQueryResult
  {
    #region Data
    string _studioId;
    NullableDatetime _startdate = new NullableDatetime();
    BillingReportExtractQuery _query;
    /// <summary>
    /// Allocated once with only a getter, so results are appended to this instance in place.
    /// </summary>
    BillingReportResultIIItemList _extractResult = new BillingReportResultIIItemList();
    #endregion
    #region Public Properties
    public string StudioId
    {
      get { return _studioId; }
      set { _studioId = value; }
    }
    public DateTime? Startdate
    {
      get { return _startdate.Get(); }
      set { _startdate.Set(value); }
    }
    public BillingReportExtractQuery Query
    {
      get { return _query; }
      set { _query = value; }
    }
    public BillingReportResultIIItemList ExtractResult
    {
      get { return _extractResult; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Writes one line for the studio, one for the start date and one for the query, then one line
    /// per result. The two branches print the same text, and a null element fails both type tests
    /// and is skipped.
    /// </summary>
    public override string ToString()
    {
      StringBuilder s = new StringBuilder();
      s.AppendLine("Studio: " + _studioId);
      s.AppendLine(" -Startdate: " + (_startdate.HasValue ? _startdate.ToString() : "null"));
      s.AppendLine(" -Query: " + (_query != null ? _query.ToString() : "null"));

      foreach (object item in _extractResult)
      {
        if (item is IBillingReportResultII)
        {
          IBillingReportResultII e = (IBillingReportResultII)item;
          s.AppendLine("Invoice issuer=" + e.IISubjectTypeAndCode + " res = " + e.ResultCode);
        }
        else
        {
          if (item is BillingReportResultIIItem)
          {
            BillingReportResultIIItem e = (BillingReportResultIIItem)item;
            s.AppendLine("Invoice issuer=" + e.IISubjectTypeAndCode + " res = " + e.ResultCode);
          }
        }
      }

      return s.ToString();
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Because date is a non-nullable DateTime, Startdate always has a value after construction.
    /// The query is stored by reference, not cloned, so later changes to it by the caller show up
    /// here.
    /// </summary>
    public BillingReportExtractProcessQueryResult(string studioId, DateTime date, BillingReportExtractQuery query)
    {
      _studioId = studioId;
      _startdate.Set(date); ;
      _query = query;
    }

    #endregion
  }


  /// <summary>
  /// Riferimento alla mappatura delle colonne di input sul extract di risposta
  /// </summary>
  [Serializable]
  public class BillingReportSet
  {
    #region Data
    // dimensioni e altri attribuiti delle colonne sono indicati in BillingReportExtractQueryDataManager
    private UpdateActionEnum _updateAction;
    private DateTime _date;
    private string _iiSubjectTypeAndCode;
    private int _year;
    /// <summary>
    /// An untyped ArrayList exposed only through a getter; entries are added in place, and nothing
    /// restricts their type.
    /// </summary>
    private ArrayList _inputList = new ArrayList();
    #endregion

    #region Constructors
    /// <param name="iiSubjectTypeAndCode">Identificativo del soggetto di fatturazioneche ha elaborto questo tabulato</param>
    public BillingReportSet(string iiSubjectTypeAndCode,int year, DateTime date, UpdateActionEnum updateAction)
    {
      _iiSubjectTypeAndCode = iiSubjectTypeAndCode;
      _year = year;
      _date = date;
      _updateAction = updateAction;
    }

    #endregion

    #region Public Properties
    public UpdateActionEnum UpdateAction
    {
      get { return _updateAction; }
      set { _updateAction = value; }
    }
    public DateTime Date
    {
      get { return _date; }
      set { _date = value; }
    }
    public string IISubjectTypeAndCode
    {
      get { return _iiSubjectTypeAndCode; }
      set { _iiSubjectTypeAndCode = value; }
    }
    public int Year
    {
      get { return _year; }
      set { _year = value; }
    }
    public ArrayList InputList
    {
      get { return _inputList; }
    }
    #endregion

    /// <summary>
    /// Una singola linea di input (ovverosia una linea di tabulato)
    /// </summary>
    [Serializable]
    public class Input
    {
      #region Constructors
      /// <summary>
      /// Name and Description are taken from the result, and DataSet.Copy duplicates both its
      /// structure and its rows, so later edits to r.Data do not reach this Input. A null r or a
      /// null r.Data throws NullReferenceException.
      /// </summary>
      public Input(IBillingReportResultItem r)
      {
        _name = r.Name;
        Description = r.Description;
        _data = r.Data.Copy();
      }

      #endregion

      #region Costanti
      public const string TABLE_AGG_NAME = "agg";
      public const string TABLE_SEZ_NAME = "sez";
      public const string TABLE_RAGG_NAME = "Ragg";
      public const string TABLE_RigoBrogliaccio_NAME = "RigoBrogliaccio";
      #endregion
      #region Data
      private string _name;
      private string _description;

      // _data  contiene la definizione del data set , dove Name e il nome della dataTable
      // quindi il nome del tabulato che lo contiene e Description la descrizione di questo tabulato
      private System.Data.DataSet _data;

      #endregion

      #region Public Properties
      public string Name
      {
        get { return _name; }
        set { _name = value; }
      }
      public string Description
      {
        get { return _description; }
        set { _description = value; }
      }
      /// <summary>
      /// Read-only at the property level only: the DataSet itself can still be changed through this
      /// reference.
      /// </summary>
      public System.Data.DataSet Data
      {
        get { return _data; }
      }
      #endregion
    }

  }


}
