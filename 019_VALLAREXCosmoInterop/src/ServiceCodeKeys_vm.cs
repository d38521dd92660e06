namespace VALLAREX.Cosmo.Interop
{
	using System;
	using System.Collections;
	using System.Text;
	using System.Data.SqlClient;
  using System.Xml;
  using System.Globalization;

  #region aggiornamento del codice prestazione: codici prestazione (chiave)
  /// <summary>
  /// NON IN USO
  /// </summary>
	[Serializable]
	public class ServiceCodeKey : ValidityRange
  {
    private const string XMLKEY_ROOT = "key";
    private const string XMLKEY_PRICELISTCODE = "priceListCode";
    private const string XMLKEY_CODE = "code";
    private const string XMLKEY_WITHDATES = "withdates";
    private const string XMLKEY_STARTDATE = "startdate";
    private const string XMLKEY_ENDDATE = "enddate";
    private const string DATEFMT = "yyyyMMdd";

    private string _priceListCode;
    private string _code;
    private bool _withDates;  // specifica se la chiave viene considerata con le date nel accesso alle tabelle di struttura del codice

		public ServiceCodeKey() {}
    public ServiceCodeKey(string pPriceListCode, string pCode)
    {
      _priceListCode = pPriceListCode;
      _code = pCode;
      _withDates = false;
    }
    public ServiceCodeKey(string pPriceListCode, string pCode, DateTime? pStartDate, DateTime? pEndDate)
      : this(pPriceListCode, pCode)
    {
      StartDate = pStartDate;
      EndDate = pEndDate;
      // Only this constructor turns on WithDates; the two-argument form always leaves it false.
      _withDates = true;
    }
    public ServiceCodeKey(Prestazione p) :
      this(p.PriceListCode, p.CodicePrestazione, p.StartDate, p.EndDate) {}

		#region property

    public virtual string PriceListCode
    {
      get { return _priceListCode; }
      set { _priceListCode = value; }
    }
		public virtual string Code
    {
			get { return _code; }
			set { _code = value; }
		}
    public bool WithDates
    {
      get { return _withDates; }
      set { _withDates = value; }
    }
      
    #endregion


    #region funzionalità

    /// <summary>
    /// When doc is null, a new document is created, but the returned node belongs to that new
    /// document, so it cannot be appended to a different one. Missing dates are written as empty
    /// attributes, not left out.
    /// </summary>
    public XmlNode GetXml(XmlDocument doc)
    {
      if (doc == null)
        doc = new XmlDocument();

      XmlNode n = doc.CreateElement(XMLKEY_ROOT);

      XmlAttribute a = doc.CreateAttribute(XMLKEY_PRICELISTCODE);
      a.Value = this.PriceListCode;
      n.Attributes.Append(a);

      a = doc.CreateAttribute(XMLKEY_CODE);
      a.Value = this.Code;
      n.Attributes.Append(a);

      a = doc.CreateAttribute(XMLKEY_WITHDATES);
      a.Value = this.WithDates.ToString();
      n.Attributes.Append(a);

      a = doc.CreateAttribute(XMLKEY_STARTDATE);
      a.Value = (this.StartDate.HasValue ?
        a.Value = this.StartDate.Value.Date.ToString(DATEFMT) :
        string.Empty);
      n.Attributes.Append(a);

      a = doc.CreateAttribute(XMLKEY_ENDDATE);
      a.Value = (this.EndDate.HasValue ?
        a.Value = this.EndDate.Value.Date.ToString(DATEFMT) :
        string.Empty);
      n.Attributes.Append(a);

      return n;
    }
    /// <summary>
    /// Missing or unparsable attributes are ignored and leave the default value, so a malformed
    /// node still yields a key instead of throwing. An empty date attribute gives a null date.
    /// </summary>
    public static ServiceCodeKey BuildFromXml(XmlNode ngroup)
    {
      ServiceCodeKey sck = new ServiceCodeKey();
      // A fixed culture with an exact "yyyyMMdd" format keeps the round-trip with GetXml
      // independent of the server's culture.
      IFormatProvider provider = new CultureInfo("en-US", true);
      
      XmlAttribute a = ngroup.Attributes[XMLKEY_PRICELISTCODE];
      if (a != null)
        sck.PriceListCode = a.Value;
      a = ngroup.Attributes[XMLKEY_CODE];
      if (a != null)
        sck.Code = a.Value;
      a = ngroup.Attributes[XMLKEY_WITHDATES];
      if (a != null)
      {
        try
        {
          // bool.Parse accepts the "True"/"False" text written by GetXml.
          sck.WithDates = bool.Parse(a.Value);
        }
        catch { }
      }
      // in formato yyyyMMdd
      a = ngroup.Attributes[XMLKEY_STARTDATE];
      if (a != null)
      {
        try
        {
          sck.StartDate = (!string.IsNullOrEmpty(a.Value) ?
            DateTime.ParseExact(a.Value, DATEFMT, provider) :
            (DateTime?)null);
        }
        catch { }
      }
      // in formato yyyyMMdd
      a = ngroup.Attributes[XMLKEY_ENDDATE];
      if (a != null)
      {
        try
        {
          sck.EndDate = (!string.IsNullOrEmpty(a.Value) ?
            DateTime.ParseExact(a.Value, DATEFMT, provider) :
            (DateTime?)null);
        }
        catch { }
      }
      return sck;

    }
    public string ShortDesc()
    {
      StringBuilder ret = new StringBuilder();
      ret.Append(this.PriceListCode);
      ret.Append("/");
      ret.Append(this.Code);
      return ret.ToString();
    }
    #endregion

  }

  #region


  /// <summary>
  /// NON IN USO
  /// consente di trattare a livello di chiave il codice non valido
  /// utilizzato dall'agent di DWH per diversificare le prestazioni che non hanno trovato
  /// una corrispondenza di prestazioni nel contrtatto nelle prestazioni che non hanno trovato
  /// il contratto alla data
  /// </summary>
  [Serializable]
  public class NullServiceCodeKey : ServiceCodeKey
  {
    public const string PRESTVOID      = "-prestNull-";
    /// <summary>
    /// Setters are deliberately empty, so this key always reports the fixed placeholder code and
    /// null list and dates, whatever is assigned, including during XML loading.
    /// </summary>
    public override string Code
    {
      get { return PRESTVOID; }
      set {  }
    }
    public override string PriceListCode
    {
      get { return null; }
      set {  }
    }
    public override DateTime? StartDate
    {
      get { return null; }
      set {  }
    }
    public override DateTime? EndDate
    {
      get { return null; }
      set {  }
    }
  }
  

  #endregion
  
  #endregion
  
  /// <summary>
  /// NON IN USO
  /// </summary>
  [Serializable]
  public class ServiceCodeKeyGroup : ArrayList 
  {
    private const string XMLKEY_ROOT = "group";
     
    public new ServiceCodeKey this[int index] 
    {
			get { return (ServiceCodeKey)base[index]; } 
			set { base[index] = value; }
		}
    /// <summary>
    /// Conosce per codice e data la prestazione
    /// </summary>
    public ServiceCodeKey Find(string pCode, DateTime pDate)
    {
      ServiceCodeKey ret = null;
      // scorro la lista delle prestazioni
      foreach (ServiceCodeKey ew in this)
      {
        if ((ew.Code == pCode)
          && (ew.Contains(pDate, true) ))
        {
          ret = ew;
          break;
        }
      }
      return ret;

    }
    /// <summary>
    /// Determina se la lista di prestazioni contiene una prestazione per un tariffario
    /// </summary>
    public bool Contains(string pCode, string pPriceListCode)
    {
      bool ret = false;
      // scorro la lista delle prestazioni
      foreach (ServiceCodeKey ew in this)
      {
        if ((ew.Code == pCode)
          && (ew.PriceListCode == pPriceListCode))
        {
          ret = true;
          break;
        }
      }
      return ret;
    }
    /// <summary>
    /// Determina se la lista di prestazioni contiene una prestazione per un tariffario e data
    /// </summary>
    public bool Contains(string pCode, string pPriceListCode, DateTime? pServiceCodeStartDate)
    {
      bool ret = false;
      // scorro la lista delle prestazioni
      foreach (ServiceCodeKey ew in this)
      {
        if ((ew.Code == pCode)
          && (ew.PriceListCode == pPriceListCode))
        {
          if ((!pServiceCodeStartDate.HasValue && !ew.StartDate.HasValue)
            || (pServiceCodeStartDate.HasValue && 
                  (ew.StartDate.HasValue && (pServiceCodeStartDate.Value.Date == ew.StartDate.Value.Date))))
          { 
            ret = true;
            break;
          }
        }
      }
      return ret;
    }

    #region funzionalità

    public XmlNode GetXml(XmlDocument doc)
    {
      if (doc == null)
        doc = new XmlDocument();

      XmlNode n = doc.CreateElement(XMLKEY_ROOT);
      
      foreach (ServiceCodeKey ew in this)
      {
        n.AppendChild(ew.GetXml(doc));
      }
      return n;
    }
    public static ServiceCodeKeyGroup BuildFromXml(XmlNode ngroup)
    {
      ServiceCodeKeyGroup scklist = new ServiceCodeKeyGroup();
      // Every child node is read as a key, so any non-key children must not be present.
      foreach (XmlNode ew in ngroup.ChildNodes)
      {
        scklist.Add(ServiceCodeKey.BuildFromXml(ew));
      }
      return scklist;
    }
    public ArrayList ToArrayListTree()
    {
      ArrayList ret = new ArrayList();
      foreach (ServiceCodeKey ew in this)
      {
        ret.Add(ew.ShortDesc());
      }
      return ret;
    }
    /// <summary>
    /// Produces a comma-separated list of "priceList/code" entries, for example "L1/A,L1/B", and
    /// returns an empty string for an empty group.
    /// </summary>
    public string ToArrayListLinear()
    {
      StringBuilder ret = new StringBuilder();
      foreach (ServiceCodeKey ew in this)
      {
        if (ret.Length > 0)
          ret.Append(",");
        ret.Append(ew.ShortDesc());
      }
      return ret.ToString();
    }
    #endregion





  }
  #region riga di estrazione dati storici di una singola prestazione

  [Serializable]
  public class ServiceCodeDataUpdateFactElement : ValidityRange
  {
    private int _serialId;                      // id della stratificazione di prestazione
    private string _code;                       // codice della prestazione
    private string _priceListCode;              // codice del listino
    public int SerialId
    {
      get { return _serialId; }
      set { _serialId = value; }
    }
    public string Code
    {
      get { return _code; }
      set { _code = value; }
    }
    public string PriceListCode
    {
      get { return _priceListCode; }
      set { _priceListCode = value; }
    }
    public Hashtable ExtraInfo
    {
       get { return _extraInfo; }
    }
    public override string ToString()
    {
      StringBuilder ret = new StringBuilder();
       ret.Append("Code = " + _code);
       ret.Append(",");
       ret.Append("StartDate = " + (StartDate.HasValue ?
         StartDate.Value.Date.ToString() :
         string.Empty));
       ret.Append(",");
       ret.Append("EndDate = " + (EndDate.HasValue ?
         EndDate.Value.Date.ToString() :
         string.Empty));
      return ret.ToString();
    }




    // l'implementazione di Hashtable permette di caricare a piacere informazioni
    // del caricamento storico
    private Hashtable _extraInfo = new Hashtable();
  }

  [Serializable]
  public class ServiceCodeDataUpdateFactList : ArrayList
  {
    /// <summary>
    /// Mescola a una lista in ordine decrescente o crescente un'altra lista
    /// </summary>
    /// <param name="pList"></param>
    /// <param name="pSortDirection"></param>
    public void AddMerge(ServiceCodeDataUpdateFactList pList, SortDirectionEnum pSortDirection)
    {
      // scorro tutti gli elementi della lista passata
      foreach (DataUpdateFactElement uf in pList)
      {
        int insertFlag = -1;
        for (int i = 0; i < this.Count; i += 1)
        {
          DataUpdateFactElement item = (DataUpdateFactElement)this[i];
          // Uses DateCompare, so an element with no start date sorts as the oldest.
          int comp = this.DateCompare(uf.StartDate, item.StartDate);
          if ( (pSortDirection == SortDirectionEnum.fromNewToOld &&  comp > 0) ||
                (pSortDirection == SortDirectionEnum.fromOldToNew &&  comp < 0))
          {
            insertFlag = i;
            break; // ho trovato la posizione
          }
          
        }
        // inserisco nella posizione corretta
        if (insertFlag >= 0)
          this.Insert(insertFlag, uf);
        else
          this.Add(uf);
      }
    }

        
    /// <summary>
    /// Effettua l'ordinamento per data di inizio validità crescente o decrescente
    /// </summary>
    /// <param name="pSortDirection"></param>
    public void SortByStartDate(SortDirectionEnum pSortDirection)
    {
      for (int i = 0; i < this.Count - 1; i += 1)
      {
        for (int j = i + 1; j < this.Count; j += 1)
        {
          // The items are re-read on every pass because a swap in an earlier iteration may have
          // replaced this[i].
          DataUpdateFactElement iItem = (DataUpdateFactElement)this[i];
          DataUpdateFactElement jItem = (DataUpdateFactElement)this[j];
          
          int comp = DateCompare(iItem.StartDate, jItem.StartDate);
          if ((pSortDirection == SortDirectionEnum.fromNewToOld && comp < 0) ||
                (pSortDirection == SortDirectionEnum.fromOldToNew && comp > 0))
          {
            // scambio
            this[i] = jItem;
            this[j] = iItem;
          }
        }
      }

    }
    public ServiceCodeDataUpdateFactElement FindById(int pSerialId)
    {
      // tenta di conoscere tramite chiave un elemento della lista
      ServiceCodeDataUpdateFactElement ret = null;
      int position = this.FindPositionById(pSerialId);
      if (position >= 0)
        ret = (ServiceCodeDataUpdateFactElement)this[position];
      return ret;
    }
    /// <summary>
    /// Returns the index of the first element with the given SerialId, or -1 if none matches.
    /// Duplicate ids resolve to the first occurrence.
    /// </summary>
    private int FindPositionById(int pSerialId)
    {
      int ret = -1; // elemento non trovato
      // cerco nella lista l'elemento
      for (int i = 0; i < this.Count; i += 1)
      {
        ServiceCodeDataUpdateFactElement item = (ServiceCodeDataUpdateFactElement)this[i];
        if (item.SerialId == pSerialId)
        { 
          ret = i; // elemento trovato, salvo la posizione
          break;
        }
      }
      return ret;
    }
    public ServiceCodeDataUpdateFactElement FindLast(DataUpdateFactElement pElement)
    {
      // conosce tramite l'elemento passato l'ultimo di una stratificazione
      // utilizzato per reperire le stratificazioni delle date di fine alterate nel caricamento
      ServiceCodeDataUpdateFactElement ret = null;
      // An open-ended layer (no end date) can have no successor, so null is returned without
      // searching.
      if (pElement.EndDate.HasValue)
      {
        int position = this.FindPositionById(pElement.SerialId);
        if (position >= 0)
        { 
          // cerco nella lista l'elemento con data inizio - 1 = data fine
          for (int i = position + 1; i <= this.Count - 1; i += 1)
          {
            ServiceCodeDataUpdateFactElement item = (ServiceCodeDataUpdateFactElement)this[i];
            if (item.StartDate.HasValue)
            {
              // Only the date part is compared, so a time of day on either value never blocks a
              // match.
              if (item.StartDate.Value.Date.AddDays(-1) == pElement.EndDate.Value.Date)
              {
                ret = item; // elemento trovato
                break;
              }
            }
          }
        }
      }
      return ret;
    }
    public ServiceCodeDataUpdateFactElement FindNext(ServiceCodeDataUpdateFactElement pElement)
    {
      // Data una stratificazione uguale per prestazione e listino conosce una successiva
      // alla data fine. Utilizzato per trovare la prestazione successiva a quella passata.
      ServiceCodeDataUpdateFactElement ret = null;
      if (pElement.EndDate.HasValue)
      {
        int position = this.FindPositionById(pElement.SerialId);
        if (position >= 0)
        {
          // cerco nella lista l'elemento con data inizio - 1 = data fine
          for (int i = position + 1; i <= this.Count - 1; i += 1)
          {
            ServiceCodeDataUpdateFactElement item = (ServiceCodeDataUpdateFactElement)this[i];
            if (item.StartDate.HasValue)
            {
              if (item.StartDate.Value.Date.AddDays(-1) == pElement.EndDate.Value.Date)
              {
                ret = item; // elemento trovato
                break;
              }
            }
          }
        }
      }
      return ret;
    }
    public ServiceCodeDataUpdateFactElement FindPrevious(ServiceCodeDataUpdateFactElement pElement)
    {
      // Data una stratificazione uguale per prestazione e listino conosce quella precedente
      // alla data di inizio. Utilizzato per trovare la stratificazione precedente a quella passata
      // quando c'è un vuoto attribuito ad una non-prestazione.
      ServiceCodeDataUpdateFactElement ret = null;
      // A layer with no start date has nothing before it, so null is returned.
      if (pElement.StartDate.HasValue)
      {
        int position = this.FindPositionById(pElement.SerialId);
        if (position >= 0)
        {
          // cerco nella lista l'elemento con data fine + 1 = data inizio
          for (int i = position - 1; i >= 0; i -= 1)
          {
            ServiceCodeDataUpdateFactElement item = (ServiceCodeDataUpdateFactElement)this[i];
            if (item.EndDate.HasValue)
            {
              if (item.EndDate.Value.Date.AddDays(+1) == pElement.StartDate.Value.Date)
              {
                ret = item; // elemento trovato
                break;
              }
            }
          }
        }
      }
      return ret;
    }
    /// <summary>
    /// Ordering rule: a missing end date counts as the newest and comes first. Otherwise a later
    /// end date comes first, and on equal end dates the earlier start comes first. When both end
    /// dates are missing, the later start comes first.
    /// </summary>
    private bool IsPrior(ServiceCodeDataUpdateFactElement pItem, ServiceCodeDataUpdateFactElement pComparedTo)
    { 
      // verifica se un valore viene prima dell'altro secondo le regole utilizzate dal merge:
      // prima si ordina per data fine decrescente, poi per data di inizio ascendente
      
      bool ret = false;
      if (pItem.EndDate.HasValue && pComparedTo.EndDate.HasValue)
      {
        if (pItem.EndDate.Value.Date == pComparedTo.EndDate.Value.Date)
          ret = (DateCompare(pItem.StartDate, pComparedTo.StartDate) < 0);
        else
          ret = (pItem.EndDate.Value.Date > pComparedTo.EndDate.Value.Date);
      }
      else if (!pItem.EndDate.HasValue && pComparedTo.EndDate.HasValue)
        ret = true;
      else if (pItem.EndDate.HasValue && !pComparedTo.EndDate.HasValue)
        ret = false;
      else
        ret = (DateCompare(pItem.StartDate, pComparedTo.StartDate) > 0);
      return ret;
    }
    /// <summary>
    /// A missing date sorts before any set date, and two missing dates are equal. Example: null
    /// against 01/01 gives -1, and 01/02 against 01/01 gives 1.
    /// </summary>
    private int DateCompare(DateTime? pItem, DateTime? pComparedTo)
    {
      // eseguo confronto tra chiavi tenendo conto delle date non valorizzate
      int ret = 0;
      if (pItem.HasValue && pComparedTo.HasValue)
      {
        if (pItem.Value.Date == pComparedTo.Value.Date)
          ret = 0;
        else if (pItem.Value.Date < pComparedTo.Value.Date)
          ret = -1;
        else
          ret = 1;
      }
      else if (!pItem.HasValue && pComparedTo.HasValue)
        ret = -1;
      else if (pItem.HasValue && !pComparedTo.HasValue)
        ret = 1;
      else
        ret = 0;
      return ret;
    }
    /// <summary>
    /// Removing the key first lets an existing key be overwritten, because Hashtable.Add throws on
    /// a duplicate key.
    /// </summary>
    public void AddExtraInfo(string pKey, object pValue)
    {
      foreach (ServiceCodeDataUpdateFactElement item in this)
      {
        item.ExtraInfo.Remove(pKey); // se già esisteva lo tolgo
        item.ExtraInfo.Add(pKey, pValue);
      }
    }
    /// <summary>
    /// Returns the first element, in list order, that contains the date. When layers overlap, the
    /// list order decides which one wins.
    /// </summary>
    public ServiceCodeDataUpdateFactElement FindAtDate(DateTime pDateAt)
    {
      ServiceCodeDataUpdateFactElement ret = null;
      for (int i = 0; i < this.Count; i += 1)
      {
        ServiceCodeDataUpdateFactElement item = (ServiceCodeDataUpdateFactElement)this[i];
        if (item.Contains(pDateAt, true))
        {
          ret = item;
          break;
        }
      }
      return ret;

    }
    // debug
    public override string ToString()
    {
      StringBuilder ret = new StringBuilder();
      foreach (ServiceCodeDataUpdateFactElement item in this)
      {
        ret.Append(item.StartDate.HasValue ? item.StartDate.Value.Date.ToShortDateString() : "...");
        ret.Append("-");
        ret.Append(item.EndDate.HasValue ? item.EndDate.Value.Date.ToShortDateString() : "...");
        ret.Append(System.Environment.NewLine);
      }
      return ret.ToString();

    }



    /// <summary>
    /// Definisce il direzione ordinamento
    /// </summary>
    public enum SortDirectionEnum { fromOldToNew, fromNewToOld };


  }

  #endregion


  #region query per il caricamento storico dei codici prestazione


  [Serializable]
  public class ServiceCodeDataUpdateFactQry : ValidityQry
  {
    private string _servicecode;
    private string _priceListCode;
    public string Code
    {
      get { return _servicecode; }
      set { _servicecode = value; }
    }
    public string PriceListCode
    {
      get { return _priceListCode; }
      set { _priceListCode = value; }
    }
  }

  #endregion




  
  [Serializable]
  public class ServCodePriceLevels : ArrayList 
  {
    public new PriceLevel this[int index] 
    {
			get { return (PriceLevel)base[index]; } 
			set { base[index] = value; }
		}

    /// <summary>
    /// Returns the first price level with the given number, or null when none matches.
    /// </summary>
    public PriceLevel SearchByLevel(int pLevel)
    {
      PriceLevel ret = null;
      foreach (PriceLevel pl in this)
      {
        if (pl.Level == pLevel)
        {
          ret = pl;
          break;
        }
      }
      return ret;
    }

    [Serializable]
    public class PriceLevel
    {
      private int _id;
      private int _servCodeSerialId;
      private int _level;
      private NullableDecimal _value = new NullableDecimal();
      public int Id
      {
        get { return _id; }
        set { _id = value; }
      }
      public int ServCodeSerialId
      {
        get { return _servCodeSerialId; }
        set { _servCodeSerialId = value; }
      }
      public int Level
      {
        get { return _level; }
        set { _level = value; }
      }
      public Decimal? Value
      {
        get { return _value.Get(); }
        set { _value.Set(value); }
      }
    }
  }
}
