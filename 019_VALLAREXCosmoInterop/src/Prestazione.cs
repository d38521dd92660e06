/*
 * Models a billable service with its pricing fields, and computes fees from tables of amount
 * bands. A Prestazione carries codes, tax and price-list fields, a validity range, a property bag
 * and a GroupClass. The GroupClass owns a band table (GroupTableClass) and a list of GroupSetClass
 * entries; each entry holds up to three AmountGroup variants of one band, and customer takes
 * priority over operator, which takes priority over standard. Pricing goes through
 * GroupClass.CalcIntermediateValues and CalcTotalAmount. Each creates a fresh CalcClass, which
 * picks one band with GetGroup or sums bands by level, and fills a CalcResult with flagged values,
 * a result code and annotations. Several classes deep-copy themselves by binary serialization, so
 * every object they reach has to be [Serializable].
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{

  /// <summary>
  /// Descrive una prestazione
  /// </summary>
  [Serializable]
  public class Prestazione : ValidityRange, IPrestazioneGroups, IExtendedProps
  {
    #region ... Types and Constants definitions ...
    /// <summary>
    /// Keys naming kinds of annotation entries about a price lookup. Changing a value changes what
    /// any stored or compared key must match.
    /// </summary>
    public const string ANNOTATION_QUERYDATE = "date";
    public const string ANNOTATION_PRICELISTCODE = "pricelistcode";
    public const string ANNOTATION_PRICELEVEL = "pricelistlevel";
    public const string ANNOTATION_APPLYGROUPS = "applygroups";
    public const string ANNOTATION_PRICEREDEFINEDCUSTOMER = "priceredefinedcustomer";
    public const string ANNOTATION_PRICEREDEFINEDUSER = "priceredefineduser";
    public const string ANNOTATION_PRICE = "price";
    public const string ANNOTATION_INVOICEISSUERCUSTOMERPRICELEVEL = "invoiceissuercustomerpricelevel";
    public const string ANNOTATION_GROUPTABLE = "groupTable";

    //ITEMS TO UTILZE INTO <Prestazione>._extProps
    public const string PRICEREDEFINED_CUSTOMER = "PRICEREDEFINED_CUSTOMER";
    /// <summary>
    /// Together with PRICEREDEFINED_CUSTOMER, this key indexes ExtendedProperties. ToString casts
    /// any value found under either key to PriceRedefined, so storing another type there makes
    /// ToString throw InvalidCastException.
    /// </summary>
    public const string PRICEREDEFINED_OPERATOR = "PRICEREDEFINED_OPERATOR";

   
    /// <summary>
    /// Fee type, as CalcTotal computes it: unitaria multiplies a unit amount by a quantity, forfait
    /// is a flat amount, and percentuale takes a percentage of an amount. The first three members
    /// take the values 0, 1 and 2. undef = -1 marks an unset type and is the starting value here
    /// and in GroupTableClass.
    /// </summary>
    public enum TipoTariffaEnum
    {
      unitaria, forfait, percentuale,
      undef = -1
    }

    /// <summary>
    /// Depth of data loaded for the service. _dataLevel starts at basic, the first member, until it
    /// is set.
    /// </summary>
    public enum DataLevelEnum
    {
      /// <summary>
      /// Basic Level : To use for selection of 'Prestazioni' in program utilities (not in final 'Parcella')
      /// </summary>
      basic,
      /// <summary>
      /// Basic Level + Intermediate Level : To use for CustomerPriceList and CustomerPrestazioneGroups with operator changes
      /// </summary>
      groupsAndCustomerOperatorCustomization
    }
    #endregion


    #region ... Variables ...


    /// <summary>
    /// The tri-state flags and ids below live in NullableBool and NullableInt wrappers. The
    /// properties expose them as bool? and int? through Get and Set.
    /// </summary>
    protected NullableBool _addebitocliente = new NullableBool();
    protected string _codiceIva = null;
    protected string _segnoContabile = null;
    /// <summary>
    /// The list is handed out by reference through Annotations, which has no setter, so callers add
    /// to or clear this same list.
    /// </summary>
    protected ArrayList _annotations = new ArrayList();
    protected NullableBool _flagRitenuta = new NullableBool();
    protected string _descrizione = null;
    protected NullableInt _idRigaTariffario = new NullableInt();
    protected NullableBool _applicascaglioni = new NullableBool();
    /// <summary>
    /// The service code. The CodicePrestazione setter trims it, so the property never stores
    /// leading or trailing spaces.
    /// </summary>
    protected string _codice = null;
    protected string _codiceListino = null;
    protected string _tipo = null;
    private NullableInt _serialId = new NullableInt();
    protected string _azionesucassa = null;
    protected string _contropartitaContabile = null;
    /// <summary>
    /// Cliente starts as an empty string, not null like the other string fields, so reading it
    /// before assignment does not give null.
    /// </summary>
    private string _cliente = string.Empty;
    /// <summary>
    /// PrestIndexValues returns this instance by reference and has no setter, so callers change it
    /// in place.
    /// </summary>
    protected PrestIndexValues _prestindexValues = new PrestIndexValues();


    /// <summary>
    /// Amount and percentage are plain decimals that default to 0, not to an unset state. ToString
    /// therefore always prints a number for them, never "--".
    /// </summary>
    decimal _importo = 0;
    decimal _percentuale = 0;
    protected string _tipoTrattamento = null;

    /// <summary>
    /// The band table and band sets of this service. It is created here and exposed through Groups
    /// with no setter, so callers fill it with Add, AddRange or AssignFrom.
    /// </summary>
    protected GroupClass _groups = new GroupClass();
    /// <summary>
    /// Backing for GroupTableId. It is stored separately from Groups.Table.GroupTableId, which is
    /// what GroupClass reports as its own table id.
    /// </summary>
    protected NullableInt _idTabellaScaglioni = new NullableInt();

    /// <summary>
    /// Fee type of the service. It stays undef until it is assigned, and ToString then prints
    /// "undef".
    /// </summary>
    protected TipoTariffaEnum _tipoTariffa = TipoTariffaEnum.undef;



    /// <summary>
    /// Only stored and returned through CustomerCustomized. Nothing in this class sets it from the
    /// other fields.
    /// </summary>
    private bool _customerCustomized = false;
    /// <summary>
    /// Dated price levels. The field stays null until assigned, and ToString checks for null before
    /// printing this section.
    /// </summary>
    private PriceLevelCustomerInvoiceIssuerList _priceLevelCustomerInvoiceIssuer;
    /// <summary>
    /// DataLevelEnum.basic is the default, since it is the first enum member.
    /// </summary>
    private DataLevelEnum _dataLevel;
    /// <summary>
    /// Free-form property bag behind ExtendedProperties. ToString reads PriceRedefined values from
    /// it under the two PRICEREDEFINED_ keys.
    /// </summary>
    private Hashtable _extProps = new Hashtable();
    #endregion

    #region ... Public Methods ...
    public string CodiceIva
    {
      get { return this._codiceIva; }

      set { this._codiceIva = value; }
    }

    public string SegnoContabile
    {
      get { return this._segnoContabile; }

      set { this._segnoContabile = value; }
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public ArrayList Annotations
    {
      get { return this._annotations; }
    }

    public string AzioneSuCassa
    {
      get { return this._azionesucassa; }

      set { this._azionesucassa = value; }
    }

    public string ContropartitaContabile
    {
      get { return this._contropartitaContabile; }

      set { this._contropartitaContabile = value; }
    }

    /// <summary>
    /// Backed by _addebitocliente. null means not set, as opposed to false.
    /// </summary>
    public bool? ChargedToCustomer
    {
      get { return this._addebitocliente.Get(); }
      set { this._addebitocliente.Set(value); }
    }
    public bool? FlagRitenuta
    {
      get { return this._flagRitenuta.Get(); }
      set { this._flagRitenuta.Set(value); }
    }
    public string Descrizione
    {
      get { return this._descrizione; }
      set { this._descrizione = value; }
    }
    public int? IdRigaTariffario
    {
      get { return this._idRigaTariffario.Get(); }
      set { this._idRigaTariffario.Set(value); }
    }
    /// <summary>
    /// Backed by _applicascaglioni. A null value means the choice was never set.
    /// </summary>
    public bool? ApplyGroups
    {
      get { return this._applicascaglioni.Get(); }
      set { this._applicascaglioni.Set(value); }
    }
    public string CodicePrestazione
    {
      get { return this._codice; }
      // Trimming happens on assignment. FindPos still trims and lowercases when it compares, so
      // codes that differ only in case also match.
      set { this._codice = (value != null) ? value.Trim() : null; }
    }
    public string PriceListCode
    {
      get { return this._codiceListino; }
      set { this._codiceListino = value; }
    }
    public string Tipo
    {
      get { return this._tipo; }
      set { this._tipo = value; }
    }
    public int? SerialId
    {
      get { return this._serialId.Get(); }
      set { this._serialId.Set(value); }
    }
    public string Cliente
    {
      get { return this._cliente; }
      set { this._cliente = value; }
    }

    /// <summary>
    /// Plain decimal, so there is no unset state: 0 may mean either unset or a real zero amount.
    /// </summary>
    public decimal Importo
    {
      get { return this._importo; }
      set { this._importo = value; }
    }
    public decimal Percentuale
    {
      get { return this._percentuale; }
      set { this._percentuale = value; }
    }
    public bool CustomerCustomized
    {
      get { return this._customerCustomized; }
      set { this._customerCustomized = value; }
    }

    public PrestIndexValues PrestIndexValues
    {
      get { return _prestindexValues; }
    }
    /// <summary>
    /// Same GroupClass instance every time. Replacing its contents needs AssignFrom or Clear
    /// followed by Add.
    /// </summary>
    public GroupClass Groups
    {
      get { return this._groups; }
    }
    /// <summary>
    /// Independent of Groups.GroupTableId. The two can hold different ids unless callers keep them
    /// in step.
    /// </summary>
    public int? GroupTableId
    {
      get { return this._idTabellaScaglioni.Get(); }
      set { this._idTabellaScaglioni.Set(value); }
    }
    public TipoTariffaEnum TipoTariffa
    {
      get { return this._tipoTariffa; }
      set { this._tipoTariffa = value; }
    }
    public string TipoTrattamento
    {
      get { return this._tipoTrattamento; }
      set { this._tipoTrattamento = value; }
    }
    public PriceLevelCustomerInvoiceIssuerList PriceLevelCustomerInvoiceIssuer
    {
      get { return this._priceLevelCustomerInvoiceIssuer; }
      set { this._priceLevelCustomerInvoiceIssuer = value; }
    }
    public DataLevelEnum DataLevel
    {
      get { return this._dataLevel; }
      set { this._dataLevel = value; }
    }
    #endregion

    #region ... methods ...
    /// <summary>
    /// Returns the zero-based index of the first Prestazione in pList whose code equals pCodice,
    /// ignoring case and outer spaces. It returns -1 when there is no match or when either argument
    /// is null. Every element must be a Prestazione, or the cast throws InvalidCastException.
    /// Example: codes "A1" and " b2 " searched with "B2" give index 1.
    /// </summary>
    public static int FindPos(ArrayList pList, string pCodice)
    {
      bool found = false;
      int pos = 0;

      if (pList != null && pCodice != null)
      {
        // break leaves the loop before pos++ runs, so pos still holds the matching index.
        for (pos = 0; pos < pList.Count && !found; pos++)
        {
          Prestazione presta = (Prestazione)pList[pos];

          // Items with a null code are skipped instead of being compared. Both sides are
          // lowercased and trimmed on every iteration.
          if (presta.CodicePrestazione != null &&
            presta.CodicePrestazione.ToLower().Trim() == pCodice.ToLower().Trim())
          {
            found = true;
            break;
          }
        }

        // After an unsuccessful scan pos equals pList.Count, so the found flag, not pos, decides
        // between the index and -1.
        return (found) ? pos : -1;
      }
      else
        return -1;
    }
    #endregion

    /// <summary>
    /// Builds a multi-line text for inspection. Key/value lines for the pricing fields come first,
    /// then optional sections for invoice-issuer levels, the two redefined prices and the groups,
    /// separated by blank lines. Null values print as "--", and dates use the current culture's
    /// short date format.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();

      //Prestazione
      AddDescLineBool(sb, "ApplyGroups", this.ApplyGroups);
      AddDescLine(sb, "PriceListCode", this.PriceListCode);
      AddDescLine(sb, "TipoTariffa", this.TipoTariffa.ToString());
      // StartDate and EndDate are inherited from ValidityRange and may be null, which prints "--".
      AddDescLineDateTime(sb, "StartDate", this.StartDate);
      AddDescLineDateTime(sb, "EndDate", this.EndDate);
      AddDescLineDecimal(sb, "Amount", this.Importo);
      AddDescLineDecimal(sb, "%", this.Percentuale);

      // Two newlines: the first ends the last key line, the second leaves a blank line before the
      // next section.
      sb.Append(Environment.NewLine);
      sb.Append(Environment.NewLine);

      //PriceLevelCustomerInvoiceIssuer
      if (this.PriceLevelCustomerInvoiceIssuer != null)
      {
        sb.AppendLine("PriceLevelCustomerInvoiceIssuer");
        sb.AppendLine("-------------------------------");
        // The list's own ToString puts one dated level on each line.
        sb.AppendLine(this.PriceLevelCustomerInvoiceIssuer.ToString());

        sb.Append(Environment.NewLine);
      }

      //PriceRedefined
      if (this.ExtendedProperties.ContainsKey(PRICEREDEFINED_CUSTOMER))
      {
        // Only keys that are present get printed. The value stored under the key must be a
        // PriceRedefined.
        PriceRedefined pr = (PriceRedefined)ExtendedProperties[PRICEREDEFINED_CUSTOMER];
        sb.AppendLine("PriceRedefinedCustomer");
        sb.AppendLine("Redefined: " + pr.Redefined);
        AddDescLineDateTime(sb, "StartDate", pr.StartDate);
        AddDescLineDateTime(sb, "EndDate", pr.EndDate);
        sb.Append(Environment.NewLine);
      }
      if (this.ExtendedProperties.ContainsKey(PRICEREDEFINED_OPERATOR))
      {
        PriceRedefined pr = (PriceRedefined)ExtendedProperties[PRICEREDEFINED_OPERATOR];
        sb.AppendLine("PriceRedefinedOperator");
        sb.AppendLine("Redefined: " + pr.Redefined);
        AddDescLineDateTime(sb, "StartDate", pr.StartDate);
        AddDescLineDateTime(sb, "EndDate", pr.EndDate);
        sb.Append(Environment.NewLine);
      }

      //Groups
      if (this.Groups != null)
      {
        // Section title, then an underline, then GroupClass.ToString, which prints the table and
        // one row block per band set.
        sb.Append("Groups");
        sb.Append(Environment.NewLine);
        sb.Append("------");
        sb.Append(Environment.NewLine);
        sb.Append(this.Groups.ToString());
        sb.Append(Environment.NewLine);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Prints "True" or "False" using bool.ToString, or "--" for null. Like every typed variant, it
    /// goes through AddDescLine, so line separation is handled in one place.
    /// </summary>
    private static void AddDescLineBool(StringBuilder sb, string pKey, bool? pValue)
    {
      if (pValue != null)
        AddDescLine(sb, pKey, ((bool)pValue).ToString());
      else
        AddDescLine(sb, pKey, "--");
    }
    /// <summary>
    /// Short date in the current culture, or "--" when there is no date.
    /// </summary>
    private static void AddDescLineDateTime(StringBuilder sb, string pKey, DateTime? pDate)
    {
      if (pDate != null)
        AddDescLine(sb, pKey, ((DateTime)pDate).ToShortDateString());
      else
        AddDescLine(sb, pKey, "--");
    }

    /// <summary>
    /// Writes a newline before the item only when the builder already has content. Text therefore
    /// never starts with a blank line, and the last item has no trailing newline. Example: two
    /// calls produce "A: 1", a newline, then "B: 2".
    /// </summary>
    private static void AddDescLine(StringBuilder sb, string pKey, string pText)
    {
      if (sb.Length > 0)
        sb.Append(Environment.NewLine);
      AddDescItem(sb, pKey, pText);
    }

    /// <summary>
    /// The decimal? parameter also accepts non-nullable decimals such as Importo. For those the
    /// "--" branch is never taken.
    /// </summary>
    private static void AddDescLineDecimal(StringBuilder sb, string pKey, decimal? pValue)
    {
      if (pValue != null)
        AddDescLine(sb, pKey, ((decimal)pValue).ToString());
      else
        AddDescLine(sb, pKey, "--");
    }

    /// <summary>
    /// Writes one fixed-width cell of a text table: the key when pTitle is true (the header row),
    /// otherwise the formatted value. Nulls print "--". int and decimal use their ToString,
    /// DateTime uses the short date, and anything else its own ToString. A positive pPad
    /// right-aligns within pPad characters; longer text is not cut. Example: pPad 4 and Level 2
    /// give "   2".
    /// </summary>
    private static void AddDescRow(StringBuilder sb, bool pTitle, int pPad, string pKey, object pValue)
    {
      if (pTitle)
      {
        if (pPad > 0)
          sb.Append(pKey.PadLeft(pPad));
        else
          sb.Append(pKey.PadRight(pPad));
      }
      else
      {
        string sc = "--";
        if (pValue != null)
        {
          // A boxed int? or decimal? with a value arrives as a boxed int or decimal, so nullable
          // properties land in the typed branches; without a value they arrive as null.
          if (pValue.GetType() == typeof(int))
            sc = ((int)pValue).ToString();
          else if (pValue.GetType() == typeof(decimal))
            sc = ((decimal)pValue).ToString();
          else if (pValue.GetType() == typeof(DateTime))
            sc = ((DateTime)pValue).ToShortDateString();
          else
            sc = pValue.ToString();
        }
        // The callers here always pass positive widths, so cells are right-aligned. With a width
        // of zero the text is written unchanged, and a negative width makes PadRight throw
        // ArgumentOutOfRangeException.
        if (pPad > 0)
          sb.Append(sc.PadLeft(pPad));
        else
          sb.Append(sc.PadRight(pPad));
      }
    }

    /// <summary>
    /// Same pattern as the bool and date variants, for int?.
    /// </summary>
    private static void AddDescLineInteger(StringBuilder sb, string pKey, int? pValue)
    {
      if (pValue != null)
        AddDescLine(sb, pKey, ((int)pValue).ToString());
      else
        AddDescLine(sb, pKey, "--");
    }
    /// <summary>
    /// Writes "key: text" with no newline. A null pText appends nothing after the colon.
    /// </summary>
    private static void AddDescItem(StringBuilder sb, string pKey, string pText)
    {
      sb.Append(pKey);
      sb.Append(": ");
      sb.Append(pText);
    }

    /// <summary>
    /// Deep copy through BinaryFormatter. It serializes the object graph into a memory stream,
    /// rewinds it and deserializes a new graph, so nested lists, groups and property-bag values are
    /// copied too. Every object reached, including anything stored in ExtendedProperties, must be
    /// serializable, or Serialize throws. Callers cast the returned object.
    /// </summary>
    public object Clone()
    {
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
      bf.Serialize(memoryStream, this);
      memoryStream.Flush();
      // Rewinding is required: without it, Deserialize would start reading at the end of the
      // stream.
      memoryStream.Position = 0;
      return (bf.Deserialize(memoryStream));
    }

    /// <summary>
    /// No setter, so entries are added and removed on this same Hashtable.
    /// </summary>
    public Hashtable ExtendedProperties
    {
      get { return this._extProps; }
    }


    #region ... GroupSetClass ...
    /// <summary>
    /// Contiene i gruppi di importi che concorrono a definire la tariffa di una prestazione
    /// </summary>
    [Serializable]
    public class GroupSetClass
    {
      /// <summary>
      /// An optional quantity and an optional amount, each kept in a NullableDecimal and exposed as
      /// decimal?.
      /// </summary>
      [Serializable]
      public class CalcInputValues
      {
        private NullableDecimal _quantity = new NullableDecimal();
        public decimal? Quantity
        {
          get { return _quantity.Get(); }
          set { _quantity.Set(value);}
        }
        private NullableDecimal _amount = new NullableDecimal();
        public decimal? Amount
        {
          get { return _amount.Get();}
          set { _amount.Set(value);}
        }
      }
    
   
      /// <summary>
      /// Key of this set inside GroupClass. Add sets it to the GroupId of the band that created the
      /// set, and GetAmountGroup matches on it.
      /// </summary>
      private int _serialId = new int();
      /// <summary>
      /// Table identity. Add passes the owning GroupClass's current _table, so GroupTableId, type
      /// and application below read from that object. Assigning a new GroupClass.Table later does
      /// not reach sets created earlier.
      /// </summary>
      IGroupTableIdentity _tableClass;

      /// <summary>
      /// One set per group id. It holds the standard, customer and operator variants of the same
      /// band in separate slots.
      /// </summary>
      public GroupSetClass(IGroupTableIdentity pTableClass)
      {
        _tableClass = pTableClass;
      }
      public int SerialId
      {
        get { return _serialId; }
        set { _serialId = value; }
      }
      /// <summary>
      /// Gruppo delle votazioni standard
      /// </summary>
      private AmountGroup _standardGroup = null;

      /// <summary>
      /// Gruppo delle eventuali votazioni liberamente 
      /// definite per l'intestatario.
      /// </summary>
      private AmountGroup _customerGroup = null;

      /// <summary>
      /// Gruppo delle eventuali votazioni liberamente
      /// definite per l'operatore.
      /// </summary>
      private AmountGroup _operatorGroup = null;


      /// <summary>
      /// Gruppo delle votazioni standard
      /// </summary>
      public AmountGroup Standard
      {
        get { return _standardGroup; }
        set { _standardGroup = value; }
      }

      /// <summary>
      /// Gruppo delle eventuali votazioni liberamente 
      /// definite per l'intestatario.
      /// </summary>
      public AmountGroup Customer
      {
        get { return _customerGroup; }
        set { _customerGroup = value; }
      }

      /// <summary>
      /// Gruppo delle eventuali votazioni liberamente
      /// definite per l'operatore.
      /// </summary>
      public AmountGroup Operator
      {
        get { return _operatorGroup; }
        set { _operatorGroup = value; }
      }


      /// <summary>
      /// These three read through the shared table identity, so they follow any later change to
      /// that table's fields.
      /// </summary>
      public int? GroupTableId
      {
        get { return _tableClass.GroupTableId; }
      }
      public TipoTariffaEnum GroupTableType
      {
        get { return _tableClass.GroupTableType; }
      }
      public GroupTableClass.ApplicationEnum GroupTableApplication
      {
        get { return _tableClass.GroupTableApplication; }
      }

      /// <summary>
      /// Azzera tutti gli importi
      /// </summary>
      public void Clear()
      {
        // Each variant runs its own Clear, inherited from ValidityRange. The variants stay in
        // their slots; nothing is set to null.
        if (_standardGroup != null)
          _standardGroup.Clear();

        if (_customerGroup != null)
          _customerGroup.Clear();

        if (_operatorGroup != null)
          _operatorGroup.Clear();
      }

      /// <summary>
      /// Restituisce il gruppo valido da utilizzare
      /// </summary>
      /// <returns></returns>
      public AmountGroup GetActiveGroup()
      {
        // Takes the first non-null slot in the order customer, operator, standard, and returns
        // null only when all three are empty. GetGroup and both level totals use the result
        // without a null check, so a set must hold at least one variant. Sets created by Add
        // always do.
        AmountGroup ag = null;
        if (this.Customer != null)
          ag = this.Customer;
        else if (this.Operator != null)
          ag = this.Operator;
        else if (this.Standard != null)
          ag = this.Standard;

        return ag;
      }

      /// <summary>
      /// Prints all three slots under their titles, with "--" for an empty slot.
      /// </summary>
      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        AddGroup(sb, "Standard group", _standardGroup);
        sb.Append(Environment.NewLine);

        AddGroup(sb, "Customer groups", _customerGroup);
        sb.Append(Environment.NewLine);

        AddGroup(sb, "Operator groups", _operatorGroup);
        sb.Append(Environment.NewLine);

        return sb.ToString();
      }
      /// <summary>
      /// With pShowTitle, emits only the header row. That row is built from a throwaway standard
      /// AmountGroup sharing this table, so its columns match the data rows. Otherwise it emits one
      /// row per present variant in standard, customer, operator order. The first row is prefixed
      /// with pIndex, and later rows with blanks of the same length, so they line up under it.
      /// Example: pIndex "1  " gives the prefix "1  ", then "   ".
      /// </summary>
      public string ToStringAsTable(string pIndex, bool pShowTitle)
      {
        StringBuilder sb = new StringBuilder();

        if (pShowTitle)
        {
          AmountGroup ag = new AmountGroup(_tableClass, AmountGroup.SpecializationEnum.standard);
          sb.Append(pIndex);
          sb.Append(ag.ToStringAsTable(pShowTitle));
          sb.Append(Environment.NewLine);
        }
        else
        {

          string index = null;
          if (this.Standard != null)
          {
            sb.Append(index == null ? pIndex : index);
            sb.Append(this.Standard.ToStringAsTable(pShowTitle));
            sb.Append(Environment.NewLine);
            // Later rows use blanks, so the set's number appears only once. pIndex must be
            // non-null here because its Length is read.
            index = new string(' ', pIndex.Length);
          }
          if (this.Customer != null)
          {
            sb.Append(index == null ? pIndex : index);
            sb.Append(this.Customer.ToStringAsTable(pShowTitle));
            sb.Append(Environment.NewLine);
            index = new string(' ', pIndex.Length);
          }
          if (this.Operator != null)
          {
            sb.Append(index == null ? pIndex : index);
            sb.Append(this.Operator.ToStringAsTable(pShowTitle));
            sb.Append(Environment.NewLine);
            index = new string(' ', pIndex.Length);
          }
        }
        return sb.ToString();
      }

      /// <summary>
      /// Writes the title line, then the group's own ToString or "--", then a newline.
      /// </summary>
      private void AddGroup(StringBuilder sb, string ptitle, AmountGroup pGroup)
      {
        sb.Append(ptitle);
        sb.Append(Environment.NewLine);
        if (pGroup != null)
          sb.Append(pGroup.ToString());
        else
          sb.Append("--");
        sb.Append(Environment.NewLine);
      }
    }
    #endregion







    #region ... GroupTableClass ...
    /// <summary>
    /// Header of a band table: id, unit, fee type, how bands are applied, optional min/max values,
    /// and a validity range inherited from ValidityRange. Through IGroupTableIdentity, GroupClass,
    /// GroupSetClass and AmountGroup all learn the table's type and application.
    /// </summary>
    [Serializable]
    public class GroupTableClass : ValidityRange, IGroupTableIdentity
    {
      /// <summary>
      /// fixedvalues makes GetGroup pick a band by its upper bound only. groups makes CalcTotal sum
      /// the bands of a level. minmax takes a min/max range from one band chosen by both bounds.
      /// </summary>
      public enum ApplicationEnum { fixedvalues, groups, minmax };

      private NullableInt _unitId = new NullableInt();
      public int? UnitId
      {
        get { return _unitId.Get(); }
        set { _unitId.Set(value); }
      }
      private NullableInt _groupTableId = new NullableInt();
      public int? GroupTableId
      {
        get { return _groupTableId.Get(); }
        set { _groupTableId.Set(value); }
      }

      /// <summary>
      /// The fee type starts as undef, and CalcClass then matches no case in its switches.
      /// </summary>
      private TipoTariffaEnum _groupTableType = TipoTariffaEnum.undef;
      public TipoTariffaEnum GroupTableType
      {
        get { return _groupTableType; }
        set { _groupTableType = value; }
      }

      /// <summary>
      /// No initializer, so a new table applies fixedvalues, the first enum member.
      /// </summary>
      private GroupTableClass.ApplicationEnum _groupTableApplication;
      public GroupTableClass.ApplicationEnum GroupTableApplication
      {
        get { return _groupTableApplication; }
        set { _groupTableApplication = value; }
      }

      private NullableDecimal _valuemin = new NullableDecimal();
      public decimal? ValueMin
      {
        get { return _valuemin.Get(); }
        set { _valuemin.Set(value); }
      }
      private NullableDecimal _valuemax = new NullableDecimal();
      public decimal? ValueMax
      {
        get { return _valuemax.Get(); }
        set { _valuemax.Set(value); }
      }

      private string _unitDescription;
      public string UnitDescription
      {
        get { return _unitDescription; }
        set { _unitDescription = value; }
      }

      /// <summary>
      /// Key lines for application, type, unit and validity dates. An empty unit description prints
      /// nothing after the colon.
      /// </summary>
      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        AddDescLine(sb, "Application", this.GroupTableApplication.ToString());
        AddDescLine(sb, "Type", this.GroupTableType.ToString());
        AddDescLine(sb, "UnitDescription", this.UnitDescription);
        AddDescLineDateTime(sb, "StartDate", this.StartDate);
        AddDescLineDateTime(sb, "EndDate", this.EndDate);
        return sb.ToString();
      }

      /// <summary>
      /// Same serialize-and-rewind deep copy. AssignFrom relies on it to give the receiving
      /// GroupClass a table of its own.
      /// </summary>
      public object Clone()
      {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                      new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        bf.Serialize(memoryStream, this);
        memoryStream.Flush();
        memoryStream.Position = 0;
        return (bf.Deserialize(memoryStream));
      }
    }

    #endregion


    #region ... GroupClass ...
    /// <summary>
    /// Semplifica la gestione di un gruppo di prezzi
    /// </summary>
    [Serializable]
    public class GroupClass : IGroupTableIdentity, ICloneable
    {
      #region ... private members ...
      /// <summary>
      /// Band sets in the order each group id was first added. The order matters: GetGroup keeps
      /// the first match, and the percentage total carries its base from one band to the next.
      /// </summary>
      private ArrayList _amountgroups = new ArrayList();
      /// <summary>
      /// Lines describing the latest level calculation. Each CalcTotalAmountUsing... call clears it
      /// first, and CalcTotal copies it into the CalcResult, so it reflects only the most recent
      /// level calculation on this instance.
      /// </summary>
      private ArrayList _calcAnnotations = new ArrayList();
      /// <summary>
      /// Table header. Band sets created by Add hold this same object as their IGroupTableIdentity.
      /// </summary>
      private GroupTableClass _table = new GroupTableClass();
      #endregion

      #region ... Constructors ...
      public GroupClass()
      {
      }
      #endregion


      #region ... members public ...
      /// <summary>
      /// Counts band sets, not individual bands. A set with three variants counts once.
      /// </summary>
      public int Count
      {
        get { return this._amountgroups.Count; }
      }

      /// <summary>
      /// GroupClass answers IGroupTableIdentity by delegating to _table, so these values change
      /// whenever the table is edited or replaced.
      /// </summary>
      public int? GroupTableId
      {
        get { return _table.GroupTableId; }
      }
      public TipoTariffaEnum GroupTableType
      {
        get { return _table.GroupTableType; }
      }

      public GroupTableClass.ApplicationEnum GroupTableApplication
      {
        get { return _table.GroupTableApplication; }
      }

      public GroupTableClass Table
      {
        get { return _table; }
        // Replaces only the reference held here. Sets created before keep the previous table.
        set { _table = value; }
      }
      public ArrayList CalcAnnotations
      {
        get { return _calcAnnotations; }
      }
      #endregion

      #region ... methods public ...
      /// <summary>
      /// Calls the table's inherited Clear and removes all band sets. CalcAnnotations is left
      /// unchanged.
      /// </summary>
      public void Clear()
      {
        _table.Clear();
        this._amountgroups.Clear();
      }
      /// <summary>
      /// Takes the other instance's band-set list and annotation list by reference, so later Add
      /// calls or calculations on either instance affect both. The table, by contrast, is cloned.
      /// The sets taken over keep pointing at the source's table object, not at the clone.
      /// </summary>
      public void AssignFrom(GroupClass group)
      {
        _amountgroups = group._amountgroups;
        _calcAnnotations = group._calcAnnotations;
        _table = (GroupTableClass)group._table.Clone();
      }

      /// <summary>
      /// Deep copy of the whole instance. BinaryFormatter keeps shared references within one graph,
      /// so the copied sets point at the copy's own table.
      /// </summary>
      public object Clone()
      {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                      new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        bf.Serialize(memoryStream, this);
        memoryStream.Flush();
        memoryStream.Position = 0;
        return (bf.Deserialize(memoryStream));
      }

      /// <summary>
      /// Trova il gruppo dove inserire l'importo in input.
      /// Supporta due logiche: 
      ///   - i gruppi con sola chiusura a destra: utilizza solo bound-upper per individuare
      ///     il Group di rifetimento, se non è stato trovato un group esatto ricerca quello 
      ///     con differenza a destra più bassa.
      ///   - i gruppi con chiusura su destra e sinistra : utilizza entrambi i valori per individuare
      ///     il Group di riferimento, se non è stato trovato un group esatto, ricerca quello
      ///     con la differenza minore tra i due bound
      /// </summary>
      /// <param name="pAmount"></param>
      /// <returns></returns>
      public AmountGroupResult GetGroup(decimal pAmount)
      {
        // A new AmountGroupResult defaults to notfound with no group, which is what comes back
        // when there are no sets.
        AmountGroupResult agr = new AmountGroupResult();
        AmountGroup agToUse = null;
        // agToUse holds an exact match. agNear holds the closest band that did not match, and
        // diffAgNear its distance.
        AmountGroup agNear = null;
        decimal diffAgNear = 0;

        // fixedvalues: only the upper bound counts. The first set in list order whose active band
        // is open-ended or ends at or above pAmount is taken, and the loop stops. Example: upper
        // bounds 10, 20 and open, amount 15: the 10 band fails, and the 20 band is taken.
        if (_table.GroupTableApplication == GroupTableClass.ApplicationEnum.fixedvalues)
        {
          foreach (GroupSetClass ags in _amountgroups)
          {
            //sceglie il gruppo da utilizzare a seconda della priorità: customer, operator, standard
            AmountGroup ag = ags.GetActiveGroup();
            if ((ag.BoundValueTo == null || ag.BoundValueTo.Value >= pAmount))
            {
              if (agToUse == null)
              {
                //non ne ho ancora trovati; questo ha bound-to = inifninito oppure bound-to >= pAmount
                agToUse = ag;
                break;
              }
              else if (ag.BoundValueTo == null)
              {
                //qui bound-to = inifinito
                break;
              }
              else if (agToUse.BoundValueTo == null)
              {
                //il precedente aveva bound-to infinito
                agToUse = ag;
              }
              else if (ag.BoundValueTo.Value - pAmount < agToUse.BoundValueTo.Value - pAmount)
              {
                //il corrente ha bound-to con un valore più vicino rispetto al precedente
                agToUse = ag;
              }
              break;
            }

            //il pAmount non è contenuto nell'intervallo
            //calcola quello che ha bound-to più vicino
            if (agNear == null)
            {
              // A band that fails here ends below pAmount, so pAmount - BoundValueTo is positive,
              // and the smallest distance marks the highest band below the amount. Example: bounds
              // 10 and 20, amount 25: distances 15 and 5, so the 20 band comes back as
              // foundApproximate.
              agNear = ag;
              diffAgNear = CalcGroupDifferenceUsingUpperBound(ag, pAmount);
            }
            else
            {
              decimal difference = CalcGroupDifferenceUsingUpperBound(ag, pAmount);
              // Strict less-than keeps the earlier band when two distances are equal.
              if (difference < diffAgNear)
              {
                agNear = ag;
                diffAgNear = difference;
              }
            }
          }
        }
        else
        {
          // groups and minmax: a band matches when BoundValueFrom <= pAmount <= BoundValueTo; a
          // null upper bound counts as open. A null BoundValueFrom makes the lifted comparison
          // false, so such a band never matches exactly and can only be returned as nearest. The
          // first match in list order wins.
          foreach (GroupSetClass ags in _amountgroups)
          {
            //sceglie il gruppo da utilizzare a seconda della priorità: customer, operator, standard
            AmountGroup ag = ags.GetActiveGroup();
            if (ag.BoundValueFrom <= pAmount && (ag.BoundValueTo == null || ag.BoundValueTo.Value >= pAmount))
            {
              agToUse = ag;
              break; //lo ha trovato
            }

            //il pAmount non è contenuto nell'intervallo
            //calcola quello che ha bound-to più vicino
            if (agNear == null)
            {
              agNear = ag;
              // Distance from CalcGroupDifferenceUsingBothBound. Again, the earliest band wins
              // ties.
              diffAgNear = CalcGroupDifferenceUsingBothBound(ag, pAmount);
            }
            else
            {
              decimal difference = CalcGroupDifferenceUsingBothBound(ag, pAmount);
              if (difference < diffAgNear)
              {
                agNear = ag;
                diffAgNear = difference;
              }
            }
          }
        }

        // An exact match gives ok, otherwise the nearest band gives foundApproximate. Because
        // every band that fails becomes a candidate, notfound comes only from an empty list.
        if (agToUse != null)
        {
          agr.Group = agToUse;
          agr.Result = AmountGroupResult.ResultEnum.ok;
        }
        else if (agNear != null)
        {
          agr.Group = agNear;
          agr.Result = AmountGroupResult.ResultEnum.foundApproximate;
        }
        else
          agr.Result = AmountGroupResult.ResultEnum.notfound;
        return agr;
      }

      /// <summary>
      /// Signed distance of pValue from a band: pValue - to is positive above the band, from -
      /// pValue is positive below it, and the larger of the two is returned. Example: band 10–20
      /// with value 25 gives max(5, -15) = 5, and value 5 gives max(-15, 5) = 5.
      /// </summary>
      private decimal CalcGroupDifferenceUsingBothBound(AmountGroup pAmountGroup, decimal pValue)
      {
        decimal difference = 0;
        decimal totalDifference = 0;

        if (pAmountGroup.BoundValueTo != null)
          difference = pValue - pAmountGroup.BoundValueTo.Value;
        if (pAmountGroup.BoundValueFrom != null)
          totalDifference = pAmountGroup.BoundValueFrom.Value - pValue;

        // Math.Max takes the signed values, so the side the value lies beyond (the positive
        // distance) is chosen; a missing bound contributes 0 to the comparison.
        return Math.Max(difference, totalDifference);
      }
      /// <summary>
      /// Returns pValue - BoundValueTo, or int.MaxValue for an open upper bound, so an open band
      /// ranks last among candidates. Example: bound 20 and value 25 give 5.
      /// </summary>
      private decimal CalcGroupDifferenceUsingUpperBound(AmountGroup pAmountGroup, decimal pValue)
      {
        decimal difference = 0;

        if (pAmountGroup.BoundValueTo != null)
          difference = pValue - pAmountGroup.BoundValueTo.Value;
        else
          difference = int.MaxValue;

        return difference;
      }

      /// <summary>
      /// Files the band into the set for its GroupId. On the first band with that id, it creates
      /// the set with this instance's current table and SerialId = GroupId. The band then goes into
      /// the slot for its specialization: customer, standard, or user into Operator. A later band
      /// with the same GroupId and specialization replaces the earlier one. A null argument throws
      /// on GroupId.
      /// </summary>
      public void Add(AmountGroup pAmountGroup)
      {
        //Adds and if the Amountgroup is part of "hierarchy" it will be summed to the right GroupSet

        //IF (EXIST AMOUNTGROUP WITH SPEC AND SAME GROUPID)
        //ADD TO EXISTING IN GROUPSET
        //ELSE
        //CREATE NEW GROUPSET AND SET ONE OF THE AMOUNTGROUP STANDARD/USER/CUSTOMER


        GroupSetClass ags = GetAmountGroup(pAmountGroup.GroupId);
        if (ags == null)
        {
          ags = new GroupSetClass(_table);
          ags.SerialId = pAmountGroup.GroupId;
          // New sets are appended, so list order follows the first Add for each group id.
          _amountgroups.Add(ags);
        }
        switch (pAmountGroup.Specialization)
        {
          case AmountGroup.SpecializationEnum.customer:
            ags.Customer = pAmountGroup;
            break;
          case AmountGroup.SpecializationEnum.standard:
            ags.Standard = pAmountGroup;
            break;
          case AmountGroup.SpecializationEnum.user:
            ags.Operator = pAmountGroup;
            break;
        }
      }

      /// <summary>
      /// Adds the elements in enumeration order, so bands sharing a group id end up in one set.
      /// Elements must be AmountGroup, or the foreach cast throws InvalidCastException.
      /// </summary>
      public void AddRange(ICollection pAmountGroups)
      {
        foreach (AmountGroup ag in pAmountGroups)
        {
          this.Add(ag);
        }
      }

      /// <summary>
      /// Gets the list of AmountGroups using the serialId
      /// </summary>
      /// <param name="pSerialId"></param>
      /// <returns></returns>
      private GroupSetClass GetAmountGroup(int pSerialId)
      {
        // Linear search that returns the first set with the given SerialId, or null. Sets created
        // by Add have distinct ids, so at most one of them matches.
        GroupSetClass rtnGroupSet = null;
        foreach (GroupSetClass agSet in _amountgroups)
        {
          if (agSet.SerialId == pSerialId)
          {
            rtnGroupSet = agSet;
            break;
          }
        }

        return rtnGroupSet;
      }

      /// <summary>
      /// Calculates the total amount using the quantity or the amount
      /// </summary>
      /// <param name="value"></param>
      /// <returns></returns>
      public decimal CalcTotalAmountUsingQuantityOrAmount(int pLevel, decimal pValue, bool pUseLowerBound)
      {
        // Sums ValueFixed over the active bands at level pLevel that pValue has reached.
        // ContainPartially covers bands pValue has passed, and ContainEnterely covers the band it
        // falls in. Bands with no level, at another level, or (in lower-bound mode) starting above
        // pValue add nothing. Example, lower-bound mode, value 15, bands 0–10 fixed 5, 11–20 fixed
        // 7 and 21–open fixed 9: the total is 5 + 7 = 12. In upper-bound mode every band at the
        // level passes one test or the other.
        decimal ret = 0;
        // Clearing first makes CalcAnnotations describe only this call. Each contributing band
        // then adds an interval note and a ValueFixed note.
        this._calcAnnotations.Clear();
        foreach (GroupSetClass ags in _amountgroups)
        {
          AmountGroup ag = ags.GetActiveGroup();
          if (ag.Level != null)
          {
            if (ag.Level.Value == pLevel)
            {
              if (ag.ContainPartially(pValue, this._calcAnnotations, pUseLowerBound))
              {
                // Contributing bands must have ValueFixed set, or .Value throws
                // InvalidOperationException.
                ret = ret + ag.ValueFixed.Value;
                this._calcAnnotations.Add("ag.ValueFixed.Value  --> " + ag.ValueFixed.Value.ToString());
              }
              else if (ag.ContainEnterely(pValue, this._calcAnnotations, pUseLowerBound))
              {
                ret = ret + ag.ValueFixed.Value;
                this._calcAnnotations.Add("ag.ValueFixed.Value  --> " + ag.ValueFixed.Value.ToString());
              }
            }
          }
        }

        return ret;
      }


      /// <summary>
      /// Calcula l'importo complessivo utilizzando la percentuale
      /// </summary>
      /// <param name="pLevel"></param>
      /// <param name="pAmount"></param>
      /// <returns></returns>
      public decimal CalcTotalAmountUsingPercent(int pLevel, decimal pAmount, bool pUseLowerBound)
      {
        // Tiered percentage. It walks the active bands of level pLevel in list order and charges
        // each band's PercFixed on a slice. The slice runs from a running base to the band's upper
        // bound (band passed) or to pAmount (band containing it). The base starts at 0 and moves
        // to the end of each charged slice, so bands must be listed in ascending order. Example:
        // bands 0–100 at 10% and 100–200 at 5%, amount 150: 10% of 100 = 10, plus 5% of 50 = 2.5,
        // total 12.5.
        decimal ret = 0;
        decimal basevalue = 0;

        this._calcAnnotations.Clear();
        foreach (GroupSetClass ags in _amountgroups)
        {
          AmountGroup ag = ags.GetActiveGroup();

          if (ag.Level != null)
          {
            if (ag.Level.Value == pLevel)
            {
              if (ag.ContainPartially(pAmount, this._calcAnnotations, pUseLowerBound))
              {
                // PercFixed / 100 turns the stored percent into a fraction. The slice starts at
                // the running base, not at BoundValueFrom, and PercFixed must be set.
                ret = ret + ((ag.PercFixed.Value / 100) * (ag.BoundValueTo.Value - basevalue));
                this._calcAnnotations.Add(
                  "(ag.PercFixed.Value / (decimal)100) * (ag.BoundValueTo.Value - basevalue); --> " +
                  (ag.PercFixed.Value / 100).ToString() + " * ( " +
                  ag.BoundValueTo.Value.ToString() + " - " +
                  basevalue.ToString() + ") --> " +
                  (((ag.PercFixed.Value / 100) * (ag.BoundValueTo.Value - basevalue))).ToString());
                // Moves the base to this band's top, so the next band charges only the part above
                // it.
                basevalue = (decimal)ag.BoundValueTo;
              }
              else if (ag.ContainEnterely(pAmount, this._calcAnnotations, pUseLowerBound))
              {
                ret = ret + ((ag.PercFixed.Value / 100) * (pAmount - basevalue));
                this._calcAnnotations.Add(
                  "(ag.PercFixed.Value / (decimal)100) * (pAmount - basevalue); --> " +
                  (ag.PercFixed.Value / 100).ToString() + " * ( " +
                  pAmount.ToString() + " - " +
                  basevalue.ToString() + ") --> " +
                  (((ag.PercFixed.Value / 100) * (pAmount - basevalue))).ToString());
                // After the containing band the base equals pAmount, so a later band that also
                // matches charges pAmount - pAmount = 0.
                basevalue = pAmount;
              }
            }
          }
        }

        return ret;
      }

      /// <summary>
      /// One calculation: the GroupClass it reads and the CalcResult it fills. The public methods
      /// create a new instance per call, so results never carry over between calls.
      /// </summary>
      private class CalcClass
      {
        private GroupClass _groupClass;
        private ArrayList _annotations = new ArrayList();
        /// <summary>
        /// Starts with Result 0 (RESULT_SUCCESS), no flags and no values. Branches that set nothing
        /// leave it like this.
        /// </summary>
        private GroupClass.CalcResult _result = new GroupClass.CalcResult();
        public CalcClass(GroupClass pGroupClass)
        {
          _groupClass = pGroupClass;
        }

        public GroupClass.CalcResult Result
        {
          get { return _result; }
        }

        /// <summary>
        /// Selection step: takes values from a single band according to the table's application and
        /// fee type, and records in CalcValues which values were set. An approximate band still
        /// fills the values but sets Result to RESULT_ERR_GROUFOUNDAPPROXIMATE, so callers must
        /// check Result and not rely on the flags alone.
        /// </summary>
        public void CalcValuesUsingGroup(int pLevel, decimal pAmount, decimal pQuantity)
        {
          // A null GroupClass leaves the result at its defaults, including Result 0.
          if (_groupClass != null)
          {
            if (_groupClass.GroupTableApplication == GroupTableClass.ApplicationEnum.fixedvalues)
            {
              switch (_groupClass.GroupTableType)
              {
                // Flat fee: the band is chosen by amount, the total becomes its ValueFixed, the
                // quantity is 1, and the chosen band's specialization is annotated.
                case TipoTariffaEnum.forfait:
                  AmountGroupResult agr = _groupClass.GetGroup(pAmount);
                  if (agr.Result != AmountGroupResult.ResultEnum.notfound)
                  {

                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          agr.Group.Specialization.ToString()));
                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.totalamount, true);
                    _result.TotalAmount = agr.Group.ValueFixed;

                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.quantity, true);
                    _result.Quantity.Init(1);
                  }
                  else
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          "not found"));
                  }
                  // The outcome code maps ok to 0, approximate to 1 and notfound to -1.
                  _result.Result = ConvertGroupClassResult(agr.Result);

                  break;
                // Unit fee: the band is chosen by quantity, and its ValueFixed becomes the unit
                // Amount. Example: quantity 3 in a 1–5 band with ValueFixed 12.50 gives Amount
                // 12.50, which CalcTotal later multiplies by 3.
                case TipoTariffaEnum.unitaria:
                  AmountGroupResult agr2 = _groupClass.GetGroup(pQuantity);
                  if (agr2.Result != AmountGroupResult.ResultEnum.notfound)
                  {
                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.amount, true);
                    _result.Amount = agr2.Group.ValueFixed;
                  }
                  else
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          "not found"));
                  }
                  _result.Result = ConvertGroupClassResult(agr2.Result);
                  break;
                // Percentage: the band is chosen by amount, and its PercFixed becomes Perc.
                // PercFixed must be set, or .Value throws.
                case TipoTariffaEnum.percentuale:
                  AmountGroupResult agr3 = _groupClass.GetGroup(pAmount);
                  if (agr3.Result != AmountGroupResult.ResultEnum.notfound)
                  {
                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.perc, true);
                    _result.Perc = agr3.Group.PercFixed.Value;
                  }
                  else
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          "not found"));
                  }
                  _result.Result = ConvertGroupClassResult(agr3.Result);
                  break;
                default:
                  break;
              }
            }
            else if (_groupClass.GroupTableApplication == GroupTableClass.ApplicationEnum.groups)
            {
              // In groups mode the values come from summing bands in CalcTotal. Here only a flat
              // fee sets quantity 1, and the other fee types leave the result unchanged.
              switch (_groupClass.GroupTableType)
              {
                case TipoTariffaEnum.forfait:
                  _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.quantity, true);
                  _result.Quantity.Init(1);
                  break;
                case TipoTariffaEnum.unitaria:
                  break;
                case TipoTariffaEnum.percentuale:
                  break;
                default:
                  break;
              }
            }
            else if (_groupClass.GroupTableApplication == GroupTableClass.ApplicationEnum.minmax)
            {
              // minmax: the band is chosen with both bounds, and the result carries that band's
              // allowed range instead of a single value. AmountMin/AmountMax or PercMin/PercMax
              // are flagged with amountMinmax or percMinmax.
              switch (_groupClass.GroupTableType)
              {
                case TipoTariffaEnum.forfait:
                  AmountGroupResult agr = _groupClass.GetGroup(pAmount);
                  if (agr.Result != AmountGroupResult.ResultEnum.notfound)
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          agr.Group.Specialization.ToString()));
                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.amountMinmax, true);
                    _result.AmountMin = agr.Group.ValueMin;
                    _result.AmountMax = agr.Group.ValueMax;

                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.quantity, true);
                    _result.Quantity.Num = 1;
                  }
                  else
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          "not found"));
                  }
                  _result.Result = ConvertGroupClassResult(agr.Result);
                  break;
                case TipoTariffaEnum.unitaria:
                  // A unit fee selects by quantity, as in the fixedvalues unit case. The range it
                  // returns is per unit.
                  AmountGroupResult agr2 = _groupClass.GetGroup(pQuantity);
                  if (agr2.Result != AmountGroupResult.ResultEnum.notfound)
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          agr2.Group.Specialization.ToString()));
                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.amountMinmax, true);
                    _result.AmountMin = agr2.Group.ValueMin;
                    _result.AmountMax = agr2.Group.ValueMax;
                  }
                  else
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          "not found"));
                  }
                  _result.Result = ConvertGroupClassResult(agr2.Result);
                  break;
                case TipoTariffaEnum.percentuale:
                  AmountGroupResult agr3 = _groupClass.GetGroup(pAmount);
                  if (agr3.Result != AmountGroupResult.ResultEnum.notfound)
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          agr3.Group.Specialization.ToString()));
                    _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.percMinmax, true);
                    _result.PercMin = agr3.Group.PercMin;
                    _result.PercMax = agr3.Group.PercMax;
                  }
                  else
                  {
                    _result.Annotations.Add(new AnnotationItem(GroupClass.CalcResult.ANNOTATION_PHASE_CALCUSINGGROUPS,
                                                          GroupClass.CalcResult.ANNOTATION_KEY_SELECTEDGROUP,
                                                          "not found"));
                  }
                  _result.Result = ConvertGroupClassResult(agr3.Result);
                  break;
                default:
                  break;
              }
            }


          }
        }
        /// <summary>
        /// Totalling step: computes TotalAmount from the values passed in and flags totalamount.
        /// fixedvalues and minmax use plain arithmetic: flat fee = pAmount, unit = pAmount ×
        /// pQuantity, percentage = pAmount × pPerc / 100. groups tables sum the bands of level
        /// pLevel in lower-bound mode. Examples: unit 12.50 × 3 = 37.50; percentage 200 × 15 / 100
        /// = 30. An undef fee type leaves the result empty.
        /// </summary>
        public void CalcTotal(int pLevel, decimal pAmount, decimal pQuantity, decimal pPerc)
        {
          if (_groupClass != null)
          {

            if (_groupClass.GroupTableApplication == GroupTableClass.ApplicationEnum.fixedvalues ||
              _groupClass.GroupTableApplication == GroupTableClass.ApplicationEnum.minmax)
            {
              switch (_groupClass.GroupTableType)
              {
                case TipoTariffaEnum.forfait:
                  _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.totalamount, true);
                  _result.TotalAmount = pAmount;
                  // The plain-arithmetic branches neither clear nor refill CalcAnnotations. What
                  // gets copied is whatever the last level calculation on this GroupClass wrote.
                  _result.Annotations.AddRange(_groupClass.CalcAnnotations);
                  break;
                case TipoTariffaEnum.unitaria:
                  _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.totalamount, true);
                  _result.TotalAmount = pAmount * pQuantity;
                  _result.Annotations.AddRange(_groupClass.CalcAnnotations);
                  break;
                case TipoTariffaEnum.percentuale:
                  _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.totalamount, true);
                  _result.TotalAmount = pAmount * pPerc / 100;
                  _result.Annotations.AddRange(_groupClass.CalcAnnotations);
                  break;
              }
            }
            else if (_groupClass.GroupTableApplication == GroupTableClass.ApplicationEnum.groups)
            {
              switch (_groupClass.GroupTableType)
              {
                case TipoTariffaEnum.forfait:
                  _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.totalamount, true);
                  // Under groups, a flat fee sums ValueFixed by amount, and a unit fee sums it by
                  // quantity.
                  _result.TotalAmount = _groupClass.CalcTotalAmountUsingQuantityOrAmount(pLevel, pAmount, true);
                  _result.Annotations.AddRange(_groupClass.CalcAnnotations);
                  break;
                case TipoTariffaEnum.unitaria:
                  _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.totalamount, true);
                  _result.TotalAmount = _groupClass.CalcTotalAmountUsingQuantityOrAmount(pLevel, pQuantity, true);
                  _result.Annotations.AddRange(_groupClass.CalcAnnotations);
                  break;
                case TipoTariffaEnum.percentuale:
                  _result.CalcValuesSet(GroupClass.CalcResult.CalcValuesEnum.totalamount, true);
                  // Under groups, a percentage fee uses the tiered sum on pAmount, and pPerc plays
                  // no part on this path.
                  _result.TotalAmount = _groupClass.CalcTotalAmountUsingPercent(pLevel, pAmount, true);
                  _result.Annotations.AddRange(_groupClass.CalcAnnotations);
                  break;
              }
            }
          }
        }

        /// <summary>
        /// Maps the lookup outcome to CalcResult codes: ok → 0, foundApproximate → 1, notfound →
        /// -1. Any other value stays RESULT_SUCCESS.
        /// </summary>
        private int ConvertGroupClassResult(AmountGroupResult.ResultEnum pResult)
        {
          int ret = GroupClass.CalcResult.RESULT_SUCCESS;
          switch (pResult)
          {
            case AmountGroupResult.ResultEnum.foundApproximate:
              ret = GroupClass.CalcResult.RESULT_ERR_GROUFOUNDAPPROXIMATE;
              break;
            case AmountGroupResult.ResultEnum.notfound:
              ret = GroupClass.CalcResult.RESULT_ERR_GROUPNOTFOUND;
              break;
            case AmountGroupResult.ResultEnum.ok:
              ret = GroupClass.CalcResult.RESULT_SUCCESS;
              break;
          }
          return ret;
        }

      }

      #region ... CalcResult ...
      /// <summary>
      /// Output of one calculation: a bit set telling which value fields were filled, the values
      /// themselves, annotations, error annotations and an integer code (0 success, 1 approximate
      /// band, -1 no band).
      /// </summary>
      public class CalcResult
      {
        public const string ANNOTATION_PHASE_CALCUSINGGROUPS = "CalcUsingGroups";
        public const string ANNOTATION_KEY_SELECTEDGROUPSPEC = "selectedGroupSpec";
        public const string ANNOTATION_KEY_SELECTEDGROUP = "selectedGroup";
        public const string ANNOTATION_KEY_SELECTEDGROUPAPPLICATION = "groupapplication";
        public const string ANNOTATION_KEY_SELECTEDSERVCODEFEETYPE = "feeType";

        public const int RESULT_SUCCESS = 0;
        public const int RESULT_ERR_GROUPNOTFOUND = -1;
        public const int RESULT_ERR_GROUFOUNDAPPROXIMATE = 1;

        #region ... CalcValuesEnum ...
        /// <summary>
        /// The flags are distinct powers of two, so several combine in one value. CalcValuesSet and
        /// IsCalcValuesSet work bit by bit.
        /// </summary>
        [Flags]
        public enum CalcValuesEnum
        {
          none = 0,
          amount = 1,
          quantity = 2,
          amountMinmax = 4,
          perc = 8,
          percMinmax = 16,
          totalamount = 32,
        }
        /// <summary>
        /// Starts at none (0), so IsCalcValuesSet is false for every real flag until a branch sets
        /// it.
        /// </summary>
        private CalcValuesEnum _calcValues;

        private NullableDecimal _amount = new NullableDecimal();
        public decimal? Amount
        {
          get { return _amount.Get(); }
          set { _amount.Set(value); }
        }
        private NullableDecimal _totalAmout = new NullableDecimal();
        public decimal? TotalAmount
        {
          get { return _totalAmout.Get(); }
          set { _totalAmout.Set(value); }
        }
        private NullableDecimal _perc = new NullableDecimal();
        public decimal? Perc
        {
          get { return _perc.Get(); }
          set { _perc.Set(value); }
        }
        private QuantityObject _quantity = new QuantityObject();
        public QuantityObject Quantity
        {
          get { return _quantity; }
          set { _quantity = value; }
        }
        /// <summary>
        /// _amountMin backs AmountMin and _amountMax backs AmountMax, even though each declaration
        /// sits next to the other property.
        /// </summary>
        private NullableDecimal _amountMax = new NullableDecimal();
        public decimal? AmountMin
        {
          get { return _amountMin.Get(); }
          set { _amountMin.Set(value); }
        }
        private NullableDecimal _amountMin = new NullableDecimal();
        public decimal? AmountMax
        {
          get { return _amountMax.Get(); }
          set { _amountMax.Set(value); }
        }
        private NullableDecimal _percMin = new NullableDecimal();
        public decimal? PercMin
        {
          get { return _percMin.Get(); }
          set { _percMin.Set(value); }
        }
        private NullableDecimal _percMax = new NullableDecimal();
        public decimal? PercMax
        {
          get { return _percMax.Get(); }
          set { _percMax.Set(value); }
        } 
        #endregion

        private ArrayList _annotations = new ArrayList();
        public ArrayList Annotations
        {
          get { return _annotations; }
        }
        private ArrayList _annotationerrors = new ArrayList();
        public ArrayList AnnotationErrors
        {
          get { return _annotationerrors; }
        }
        /// <summary>
        /// The public field and the Result property expose the same int.
        /// </summary>
        public int _result;
        public int Result
        {
          get { return _result; }
          set { _result = value; }
        }

        public CalcValuesEnum CalcValues
        {
          get { return _calcValues; }
        }
        /// <summary>
        /// Sets the given bits with OR, or clears them with AND NOT, leaving the other bits
        /// unchanged. Example: with amount|quantity = 3, clearing quantity leaves 1.
        /// </summary>
        public void CalcValuesSet(CalcValuesEnum pValue, bool pSet)
        {
          if (pSet)
          {
            _calcValues |= pValue;
          }
          else
          {
            _calcValues = _calcValues & ~pValue;
          }
        }
        /// <summary>
        /// True only when every bit of the argument is set. Example: with 3 set, asking for
        /// amount|perc (9) gives 3 &amp; 9 = 1, which is not 9, so false. Asking for none is always
        /// true.
        /// </summary>
        public bool IsCalcValuesSet(GroupClass.CalcResult.CalcValuesEnum pCalcValues)
        {
          return (_calcValues & pCalcValues) == pCalcValues;
        }
      }
      #endregion
      



      /// <summary>
      /// Calcola a partire da amount o quantity e percentuale gli importi e le percentuali
      /// </summary>
      /// <returns></returns>
      public CalcResult CalcIntermediateValues(int pLevel, decimal pAmount, decimal pQuantity)
      {
        // Runs only the selection step and returns its result.
        CalcClass calc = new CalcClass(this);
        calc.CalcValuesUsingGroup(pLevel, pAmount, pQuantity);

        return calc.Result;
      }

      /// <summary>
      /// aggiunto per gestire la tariffa unitaria con valori minmax
      /// </summary>
      public CalcResult CalcTotalAmount(int pLevel, decimal pAmount, decimal pQuantity, decimal pPerc)
      {
        // Runs only the totalling step, on the caller's amount, quantity and percentage, with a
        // new result, so flags from CalcIntermediateValues are not carried into it.
        CalcClass calc = new CalcClass(this);
        calc.CalcTotal(pLevel, pAmount, pQuantity, pPerc);

        return calc.Result;
      }
      #endregion
      
      #region ... ToString ...
      /// <summary>
      /// Writes "Table", immediately followed by the table's lines, then a blank line. A header row
      /// comes before the first set, then one row block per set, numbered from 1 and padded to
      /// three characters. With no sets there is no header.
      /// </summary>
      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("Table");
        sb.Append(this._table.ToString());
        sb.Append(Environment.NewLine);
        sb.Append(Environment.NewLine);

        int pos = 1;
        foreach (GroupSetClass ags in this._amountgroups)
        {
          if (pos == 1)
          {
            sb.Append(ags.ToStringAsTable("".PadRight(3), true));
            sb.Append(Environment.NewLine);
          }
          sb.Append(ags.ToStringAsTable(pos.ToString().PadRight(3), false));
          sb.Append(Environment.NewLine);
          pos++;
        }

        sb.Append(Environment.NewLine);
        return sb.ToString();
      }

      #endregion

    }
    #endregion




    #region ... AmountGroup ...
    /// <summary>
    /// Descrive un gruppo
    /// </summary>
    [Serializable]
    public class AmountGroup : ValidityRange
    {
      #region ... SpecializationEnum ...
      /// <summary>
      /// Which party a band belongs to. Add picks the GroupSetClass slot from it, and
      /// GetActiveGroup ranks customer over user over standard.
      /// </summary>
      public enum SpecializationEnum : int { standard = 0, customer = 1, user = 2 };
      #endregion

      #region ... Private Variables ...
      /// <summary>
      /// Column widths for values and dates in ToStringAsTable.
      /// </summary>
      private const int VALUELEN = 12;
      private const int DATELEN = 12;
      private SpecializationEnum _specialization;
      /// <summary>
      /// Table identity used by GroupTableId, GroupTableType, GroupTableApplication and
      /// ToStringAsTable. These throw if it is null.
      /// </summary>
      private IGroupTableIdentity _parent;

      /// <summary>
      /// GroupId decides which GroupSetClass the band joins in GroupClass.Add. SerialId is only
      /// stored.
      /// </summary>
      private int _groupId;
      private int _serialId;



      private NullableDecimal _valuemin = new NullableDecimal();
      private NullableDecimal _valuemax = new NullableDecimal();
      private NullableDecimal _valuefixed = new NullableDecimal();
      private NullableDecimal _percmin = new NullableDecimal();
      private NullableDecimal _percmax = new NullableDecimal();
      private NullableDecimal _percfixed = new NullableDecimal();
      private NullableInt _groupTableId = new NullableInt();
      private NullableInt _sequence = new NullableInt();
      private NullableDecimal _valuefrom = new NullableDecimal();
      private NullableDecimal _valueto = new NullableDecimal();
      private NullableInt _level = new NullableInt();

      #endregion

      #region ... Constructor e Destructor ...

      /// <summary>
      /// The specialization is fixed at construction; the property has no setter.
      /// </summary>
      public AmountGroup(IGroupTableIdentity pParent, SpecializationEnum pGroupClassOwner)
      {
        _specialization = pGroupClassOwner;
        _parent = pParent;
      }
      #endregion
      public SpecializationEnum Specialization
      {
        get { return _specialization; }
      }

      public int? Sequence
      {
        get { return this._sequence.Get(); }

        set { this._sequence.Set(value); }
      }

      public int? GroupTableId
      {
        get { return this._parent.GroupTableId; }
      }
      public TipoTariffaEnum GroupTableType
      {
        get { return this._parent.GroupTableType; }
      }
      public GroupTableClass.ApplicationEnum GroupTableApplication
      {
        get { return this._parent.GroupTableApplication; }
      }

      /// <summary>
      /// Valore minimo quando tipotariffaapplicazione = minmax
      /// </summary>
      public decimal? ValueMin
      {
        get { return this._valuemin.Get(); }

        set { this._valuemin.Set(value); }
      }

      /// <summary>
      /// Valore massimo quando tipotariffaapplicazione = minmax
      /// </summary>
      public decimal? ValueMax
      {
        get { return this._valuemax.Get(); }

        set { this._valuemax.Set(value); }
      }

      /// <summary>
      /// Valore fisso quando tipotariffaapplicazione = forfait | fissi
      /// </summary>
      public decimal? ValueFixed
      {
        get { return this._valuefixed.Get(); }

        set { this._valuefixed.Set(value); }
      }

      /// <summary>
      /// percentuale minima quando tipotariffaapplicazione = minmax
      /// </summary>
      public decimal? PercMin
      {
        get { return this._percmin.Get(); }

        set { this._percmin.Set(value); }
      }

      /// <summary>
      /// percentuale massima quando tipotariffaapplicazione = minmax
      /// </summary>
      public decimal? PercMax
      {
        get { return this._percmax.Get(); }

        set { this._percmax.Set(value); }
      }

      /// <summary>
      /// percentuale fissa quando tipotariffaapplicazione = forfait|unitaria
      /// </summary>
      public decimal? PercFixed
      {
        get { return this._percfixed.Get(); }

        set { this._percfixed.Set(value); }
      }
      /// <summary>
      /// UI
      /// </summary>
      public int SerialId
      {
        get { return _serialId; }
        set { _serialId = value; }
      }
      /// <summary>
      /// UI
      /// </summary>
      public int GroupId
      {
        get { return _groupId; }
        set { _groupId = value; }
      }

      /// <summary>
      /// Valore iniziale nel caso (bound-from = bound-to) -> composizione da quantità, con valori di bound discreti
      /// Valore iniziale nel caso (bound-from &lt; bound-to) -> composizione da quantità, con valori di bound ad intervallo
      /// 
      /// Valore di lower bound quando tipotariffaapplicazione = gruppi
      /// </summary>
      public decimal? BoundValueFrom
      {
        get { return this._valuefrom.Get(); }

        set { this._valuefrom.Set(value); }
      }
      /// <summary>
      /// Valore massimo nel caso (bound-from = bound-to) -> composizione da quantità, con valori di bound discreti
      /// Valore massimo nel caso (bound-from &lt; bound-to) -> composizione da quantità, con valori di bound inferiori al valore corrente
      /// Valore di Upper bound quando tipotariffaapplicazione = gruppi
      /// </summary>
      public decimal? BoundValueTo
      {
        get { return this._valueto.Get(); }

        set { this._valueto.Set(value); }
      }
      /// <summary>
      /// Valore di livello di partenza
      /// </summary>
      public int? Level
      {
        get { return this._level.Get(); }

        set { this._level.Set(value); }
      }

      #region ... Gestione Annotazioni ...
      /// <summary>
      /// Crea una nota sul contesto di utilizzo del gruppo di calcolo(AmountGroup).
      /// </summary>
      /// <returns></returns>
      internal static string AnnotationForIntervalContainPartially(AmountGroup ag, decimal pValue, bool pUseLowerBound)
      {
        // Tags the note "part" or "full". Both variants share AnnotationForInterval.
        return AnnotationForInterval(ag, pValue, "part", pUseLowerBound);
      }
      internal static string AnnotationForIntervalContainEnterely(AmountGroup ag, decimal pValue, bool pUseLowerBound)
      {
        return AnnotationForInterval(ag, pValue, "full", pUseLowerBound);
      }

      /// <summary>
      /// Formats "from-to kind value", for example "30-40 part 50" in lower-bound mode and " nc -40
      /// part 50" otherwise. An open upper bound prints "--".
      /// </summary>
      private static string AnnotationForInterval(AmountGroup ag, decimal pValue, string pContainDescription, bool pUseLowerBound)
      {
        if (pUseLowerBound)
          return ag.BoundValueFrom.ToString() + "-" + (ag.BoundValueTo.HasValue ? ((decimal)ag.BoundValueTo).ToString() : "--") + " " + pContainDescription + " " + pValue.ToString();
        else
          return " nc " + "-" + (ag.BoundValueTo.HasValue ? ((decimal)ag.BoundValueTo).ToString() : "--") + " " + pContainDescription + " " + pValue.ToString();
      }
      #endregion

      /// <summary>
      /// Verifica se un valore è contenuto parzialmente nel gruppo
      /// con bound-from = bound-to : valori discreti
      /// con bound-from &lt;&gt; bound-to : valori intermedi
      /// </summary>
      /// <param name="pValue"></param>
      /// <param name="pAnnotations"></param>
      /// <param name="pUseMinValue">Valore dell'indicazione di utilizzo: true = lower bound, false = upper bound</param>
      /// <returns></returns>
      public bool ContainPartially(decimal pValue, ArrayList pAnnotations, bool pUseMinValue)
      {
        // 50<=430-440
        bool ret = false;
        // Lower-bound mode: true when the band starts at or below pValue and ends below it, so
        // pValue has passed the whole band. Example, band 30–40: value 50 gives true, 35 and 20
        // give false. BoundValueFrom must be set, or .Value throws InvalidOperationException. An
        // open-ended band is never passed.
        if (pUseMinValue)
        {
          //la composizione deve definire la corrispondenza a -inf
          //se value minore del bound-from -> not contain
          ret = (BoundValueFrom.Value <= pValue && BoundValueTo != null && BoundValueTo.Value < pValue);
          if (ret && pAnnotations != null)
          {
            pAnnotations.Add(AmountGroup.AnnotationForIntervalContainPartially(this, pValue, pUseMinValue));
          }
        }
        else
        {
          // Upper-bound mode ignores the lower bound: any band that ends below pValue counts as
          // passed.
          ret = (BoundValueTo != null && BoundValueTo.Value < pValue);
          if (ret && pAnnotations != null)
          {
            pAnnotations.Add(AmountGroup.AnnotationForIntervalContainPartially(this, pValue, pUseMinValue));
          }
        }
        return ret;
      }

      /// <summary>
      /// Verifica se l'intervallo è contenuto totalmente nel gruppo
      /// </summary>
      /// <param name="pValue"></param>
      /// <param name="pAnnotations"></param>
      /// <param name="pUseLowerBound">Valore dell'indicazione di utilizzo: true = lower bound, false = upper bound</param>
      /// <returns></returns>
      public bool ContainEnterely(decimal pValue, ArrayList pAnnotations, bool pUseLowerBound)
      {
        //50<=430-440
        bool ret = false;
        // Lower-bound mode: from <= pValue <= to, with an open upper end allowed. Example, band
        // 30–40: 35 and 40 give true, 50 gives false. BoundValueFrom must be set.
        if (pUseLowerBound)
        {
          ret = (BoundValueFrom.Value <= pValue && (BoundValueTo == null || BoundValueTo.Value >= pValue));
          if (ret && pAnnotations != null)
          {
            pAnnotations.Add(AmountGroup.AnnotationForIntervalContainEnterely(this, pValue, pUseLowerBound));
          }
        }
        else
        {
          // Upper-bound mode is the exact complement of ContainPartially's: bands ending at or
          // above pValue, or open-ended, contain it.
          ret = (BoundValueTo == null || BoundValueTo.Value >= pValue);
          if (ret && pAnnotations != null)
          {
            pAnnotations.Add(AmountGroup.AnnotationForIntervalContainEnterely(this, pValue, pUseLowerBound));
          }
        }
        return ret;
      }
      #region ... Metodi pubblici ...



      /// <summary>
      /// One key line per field, with "--" for null values.
      /// </summary>
      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();

        //Pref
        AddDescLine(sb, "Specialization", this.Specialization.ToString());
        AddDescLineInteger(sb, "Level", this.Level);
        AddDescLineDecimal(sb, "BoundValueFrom", this.BoundValueFrom);
        AddDescLineDecimal(sb, "BoundValueTo", this.BoundValueTo);
        AddDescLineInteger(sb, "Sequence", this.Sequence);
        AddDescLineDateTime(sb, "StartDate", this.StartDate);
        AddDescLineDateTime(sb, "EndDate", this.EndDate);
        AddDescLineDecimal(sb, "PercMin", this.PercMin);
        AddDescLineDecimal(sb, "PercFixed", this.PercFixed);
        AddDescLineDecimal(sb, "PercMax", this.PercMax);
        AddDescLineDecimal(sb, "ValueFixed", this.ValueFixed);
        AddDescLineDecimal(sb, "ValueMin", this.ValueMin);
        AddDescLineDecimal(sb, "ValueMax", this.ValueMax);
        return sb.ToString();
      }

      /// <summary>
      /// One fixed-width row. The BoundFrom column appears only for groups and minmax tables, so a
      /// header and its rows line up only when they share the same table identity. The
      /// specialization is cut to four letters: "stan", "cust" or "user".
      /// </summary>
      public string ToStringAsTable(bool pShowTitle)
      {
        StringBuilder sb = new StringBuilder();

        //Pref
        AddDescRow(sb, pShowTitle, 4, "Lev", this.Level);
        AddDescRow(sb, pShowTitle, 4, "Seq", this.Sequence);
        AddDescRow(sb, pShowTitle, 5, "Spec", this.Specialization.ToString().Substring(0, 4));
        if ((_parent.GroupTableApplication == GroupTableClass.ApplicationEnum.groups ||
          _parent.GroupTableApplication == GroupTableClass.ApplicationEnum.minmax))
        {
          AddDescRow(sb, pShowTitle, VALUELEN, "BoundFrom", this.BoundValueFrom);
        }
        AddDescRow(sb, pShowTitle, VALUELEN, "BoundTo", this.BoundValueTo);
        AddDescRow(sb, pShowTitle, DATELEN, "StartDate", this.StartDate);
        AddDescRow(sb, pShowTitle, DATELEN, "EndDate", this.EndDate);
        AddDescRow(sb, pShowTitle, VALUELEN, "PercMin", this.PercMin);
        AddDescRow(sb, pShowTitle, VALUELEN, "PercFixed", this.PercFixed);
        AddDescRow(sb, pShowTitle, VALUELEN, "PercMax", this.PercMax);
        AddDescRow(sb, pShowTitle, VALUELEN, "ValueFixed", this.ValueFixed);
        AddDescRow(sb, pShowTitle, VALUELEN, "ValueMin", this.ValueMin);
        AddDescRow(sb, pShowTitle, VALUELEN, "ValueMax", this.ValueMax);

        return sb.ToString();
      }
      #endregion

    }
    #endregion

    #region ... AmountGroupResult ...
    /// <summary>
    /// Outcome of GetGroup. It defaults to notfound with a null Group, so a notfound result never
    /// carries a band.
    /// </summary>
    [Serializable]
    public class AmountGroupResult
    {
      public enum ResultEnum { ok, notfound, foundApproximate };
      public AmountGroup Group = null;
      public ResultEnum Result = ResultEnum.notfound;
    }
    #endregion

    #region ... AmountGroupOperator ...
    /// <summary>
    /// A band fixed to the user specialization, which Add places in the Operator slot. It also
    /// stores a username.
    /// </summary>
    [Serializable]
    public class AmountGroupOperator : Prestazione.AmountGroup
    {
      string _username;

      public AmountGroupOperator(IGroupTableIdentity pParent)
        : base(pParent, Prestazione.AmountGroup.SpecializationEnum.user)
      { }


      public string Username
      {
        get { return _username; }
        set { _username = value; }
      }
    }
    #endregion


    #region ... AmountGroupCustomer ...
    /// <summary>
    /// A band fixed to the customer specialization, the top priority in GetActiveGroup. It also
    /// stores a customer id and a charge flag.
    /// </summary>
    [Serializable]
    public class AmountGroupCustomer : Prestazione.AmountGroup
    {
      private NullableInt _customerSerialId = new NullableInt();
      public int? CustomerSerialId
      {
        get { return _customerSerialId.Get(); }
        set { _customerSerialId.Set(value);}
      }

      private NullableBool _customerCharge = new NullableBool();
      public bool? CustomerCharge
      {
        get { return _customerCharge.Get(); }
        set { _customerCharge.Set(value);}
      }

      public AmountGroupCustomer(IGroupTableIdentity pParent)
        : base(pParent, Prestazione.AmountGroup.SpecializationEnum.customer)
      { }
    }
    #endregion

    #region ... PriceLevelCustomerInvoiceIssuerList ...
    /// <summary>
    /// ArrayList of dated price levels. Every element must be a
    /// PriceLevelCustomerInvoiceIssuerItem, or GetItem and ToString throw InvalidCastException.
    /// </summary>
    [Serializable]
    public class PriceLevelCustomerInvoiceIssuerList : ArrayList
    {
      /// <summary>
      /// Returns the first item in list order whose validity range contains pDate according to
      /// ValidityRange.Contains, or null. With overlapping ranges, the earliest item wins.
      /// </summary>
      public PriceLevelCustomerInvoiceIssuerItem GetItem(DateTime pDate)
      {
        PriceLevelCustomerInvoiceIssuerItem tmp = null;
        foreach (PriceLevelCustomerInvoiceIssuerItem item in this)
        {
          if (item.Contains(pDate, false))
          {
            tmp = item;
            break;
          }
        }
        return tmp;
      }
      /// <summary>
      /// Writes each item as "start/end Level: n", with "--" for missing parts and a newline after
      /// each. Every item after the first is also preceded by " , ".
      /// </summary>
      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        foreach (PriceLevelCustomerInvoiceIssuerItem item in this)
        {
          if (sb.Length > 0)
            sb.Append(" , ");
          sb.Append(item.StartDate.HasValue ? item.StartDate.Value.ToShortDateString() : "--");
          sb.Append("/");
          sb.Append(item.EndDate.HasValue ? item.EndDate.Value.ToShortDateString() : "--");
          sb.Append(" Level: ");
          sb.Append(item.Level.HasValue ? item.Level.Value.ToString() : "--");
          sb.Append(Environment.NewLine);
        }
        return sb.ToString();
      }

      /// <summary>
      /// Deep copy by serialization; every item must be serializable.
      /// </summary>
      public object Clone()
      {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                      new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        bf.Serialize(memoryStream, this);
        memoryStream.Flush();
        memoryStream.Position = 0;
        return (bf.Deserialize(memoryStream));
      }
    }
    #endregion

    #region ... PriceLevelCustomerInvoiceIssuerItem ...
    [Serializable]
    public class PriceLevelCustomerInvoiceIssuerItem : ValidityRange
    {
      public PriceLevelCustomerInvoiceIssuerItem() { }

      /// <summary>
      /// Sets the level through the wrapper and the two dates through the inherited ValidityRange
      /// properties; null dates are allowed.
      /// </summary>
      public PriceLevelCustomerInvoiceIssuerItem(int level, DateTime? startDate, DateTime? endDate)
      {
        _level.Set(new int?(level));
        this.StartDate = startDate;
        this.EndDate = endDate;
      }
      private NullableInt _level = new NullableInt();
      public int? Level
      {
        get { return _level.Get(); }
        set { _level.Set(value);}
      }
    }
    #endregion


    #region ... PriceRedefined ...
    /// <summary>
    /// Whether a price was redefined, plus the period it applies to. Values are stored in
    /// ExtendedProperties under the PRICEREDEFINED_ keys.
    /// </summary>
    [Serializable]
    public class PriceRedefined : ValidityRange
    {
      private bool _redefined;
      public bool Redefined
      {
        get { return _redefined; }
        set { _redefined = value; }
      }
    }
    #endregion
  
    #region ... IGroupTableIdentity ...
    /// <summary>
    /// Read-only view of a band table's application, fee type and id. GroupTableClass implements it
    /// directly and GroupClass by delegating to its table. GroupSetClass and AmountGroup each hold
    /// one to answer the same questions.
    /// </summary>
    public interface IGroupTableIdentity
    {
      Prestazione.GroupTableClass.ApplicationEnum GroupTableApplication { get; }
      Prestazione.TipoTariffaEnum GroupTableType { get; }
      int? GroupTableId { get; }
    }
    #endregion
  }
}
