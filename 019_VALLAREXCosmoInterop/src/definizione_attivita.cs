using System;
using System.Xml;
using System.Data;
using System.Collections;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Rappresenta il singolo TEMA
	/// </summary>
	[Serializable()]
	public class Tema :
		IExtendedProps,
		IResultXml
	{
		public const string XML_ROOT = "tema";
		public const string XML_ATT_ID = "id";
		public const string XML_ATT_DESC = "desc";
		public const string XML_ATT_WK = "wk";

		public enum StatusEnum
		{
			updated,
			inserted,
			unchanged,
			deleted,
			rename
		}
    
		private string _id;
		private string _idStudio;
		private string _descrizione;
		private int _sequenza = -1;
		private StatusEnum _status = StatusEnum.unchanged;
		private ArrayList _argomenti = new ArrayList();
    private Hashtable _extProperties = new Hashtable();

		/// <summary>
		/// Identificativo del tema
		/// </summary>
		public string Id {get {return _id;} set {_id = value;}}
    
		/// <summary>
		/// Identificativo dello studio
		/// </summary>
		public string IdStudio {get {return _idStudio;} set {_idStudio = value;}}

    public bool Wk 
    {
      get
      {
        // A theme with no studio id (null or empty) counts as Wk; any non-empty studio id makes it
        // false.
        return string.IsNullOrEmpty(_idStudio);
      }
    }

		/// <summary>
		/// Descrizione del tema
		/// </summary>
		public string Descrizione {get {return _descrizione;} set {_descrizione = value;}}

		/// <summary>
		/// Descrizione del tema
		/// Identificativo con la descrizione
		/// </summary>
		public string DescrizioneFull {get {return _id + "-" + _descrizione;}}

		/// <summary>
		/// Sequenza del tema
		/// </summary>
		public int Sequenza {get {return _sequenza;} set {_sequenza = value;}}

		/// <summary>
		/// Stato del tema
		/// </summary>
		public StatusEnum Status {get {return _status;} set {_status = value;}}

		/// <summary>
		/// Lista degli ARGOMENTI
		/// </summary>
		public ArrayList Argomenti {get {return _argomenti;}}

		public Hashtable ExtendedProperties {get {return _extProperties;}}
    
		/// <summary>
		/// Sums the template counts of all subjects; an empty theme gives 0.
		/// </summary>
		public int TemplateCount()
		{
			int c = 0;
			// Cicliamo sugli ARGOMENTI
			foreach (Argomento pArg in _argomenti)
			{
         c += pArg.TemplateCount();
			}
			return c;
		}

    /// <summary>
    /// Restituisce le posizioni di un determinato modello di pratica.<br></br>
    /// La posizione è espressa tramite ARGOMENTO e Indice all'interno del ARGOMENTO
    /// </summary>
    /// <param name="pKey">id o nome del modello</param>
    /// <returns>Posizione di un determinato modello di pratica</returns>
    private ThemeSubjectTemplateIndex GetTemplatePositionX(object pKey, StudioQueryTypeEnum queryType)
    {
      ThemeSubjectTemplateIndex ret = null;

      int subjectCount = 0;
      int templateCount = 0;
      foreach (Argomento pArgomento in _argomenti)
      {
        // numero relativo di template
        // N.B. bisogna aggiungere il numero di template di tutti gli argomenti precedenti

        if (pKey is Int32)
          ret = pArgomento.GetTemplatePosition((int) pKey);
        else
          ret = pArgomento.GetTemplatePositionByName((string) pKey, queryType);

        if (ret != null)
        {
          // SubjectIndex is the zero-based position of the subject in Argomenti, not its Id.
          ret.SubjectIndex = subjectCount;
          // The found template's index is relative to its subject, so the counts of all earlier
          // subjects are added to make it absolute within the theme. Example: subjects holding 3
          // and 5 templates, match at index 2 of the second gives TemplateAbsoluteIndex 5 + 2 = 7.
          ret.TemplateAbsoluteIndex = ret.TemplateAbsoluteIndex + templateCount;
          break;
        }
        
        subjectCount++;

        // The count is accumulated only after a subject fails to match, so it always covers
        // exactly the subjects before the matching one.
        templateCount += pArgomento.TemplateCount();
      }
      return ret;
    }

    public ThemeSubjectTemplateIndex GetTemplatePositionByName(string pTemplateName, StudioQueryTypeEnum queryType)
    {
      return GetTemplatePositionX(pTemplateName, queryType);
    }

    /// <summary>
    /// Restituisce le posizioni di un determinato modello di pratica.<br></br>
    /// La posizione è espressa tramite ARGOMENTO e Indice all'interno del ARGOMENTO
    /// </summary>
    /// <param name="pTemplateId">id del modello</param>
    /// <returns>Posizione di un determinato modello di pratica</returns>
		public ThemeSubjectTemplateIndex GetTemplatePosition(int pTemplateId)
		{
      return GetTemplatePositionX(pTemplateId, StudioQueryTypeEnum.all);
    }

    /// <summary>
    /// Restituisce l'indice del ARGOMENTO con l'impostato id
    /// </summary>
		/// <param name="pSubjectId"></param>
		/// <returns></returns>
    public int GetSubjectIndex(string pSubjectId)
    {
      int subjectIdx = -1;
      int subjectCount = 0;
      foreach (Argomento pArgomento in _argomenti)
      {
        if (pArgomento.Id == pSubjectId)
        {
          subjectIdx = subjectCount;
          break;
        }
        subjectCount++;
      }
      return subjectIdx;
    }

    /// <summary>
    /// Restituisce un ARGOMENTO dato il suo id.<br></br>
    /// Se null non esiste.
    /// </summary>
		/// <param name="pSubjectId"></param>
		/// <returns></returns>
		public Argomento GetSubject(string pSubjectId)
		{
			Argomento ret = null;
      int idx = GetSubjectIndex(pSubjectId);
      if (idx >= 0)
        ret = (Argomento) _argomenti[idx];
			return ret;
		}

		/// <summary>
		/// Restituisce la lista dei template all'interno del tema
		/// </summary>
		/// <returns></returns>
		public ArrayList GetTemplateList()
		{
			ArrayList tl = new ArrayList();
			foreach (Argomento arg in _argomenti)
			{
				tl.AddRange(arg.Template);
			}
			return tl;
    }

    /// <summary>
    /// A null or empty search, or a match on the theme id or description, returns this same
    /// instance with all its subjects, not a copy. Otherwise returns a clone holding only the
    /// subjects that match, or null when none do.
    /// </summary>
    public Tema Filter(StringSearchParams pStringSearchDefinition)
    {
      bool addTheme = false;
      ArrayList subList = null;

      if ((pStringSearchDefinition == null) || (pStringSearchDefinition.IsEmpty) || (StringSearch.Check(_id, pStringSearchDefinition)))
        //se non c'è un filtro oppure l'id contiene la stringa
        addTheme = true;
      else if (StringSearch.Check(Descrizione, pStringSearchDefinition))
        addTheme = true;
      else
      {
        subList = new ArrayList();

        foreach (Argomento pArgomento in this.Argomenti)
        {
          Argomento iarg = pArgomento.Filter(pStringSearchDefinition);
          if (iarg != null)
            subList.Add(iarg);
        }
      }

      if (addTheme)
        return this;
      else
      {
        if (subList.Count > 0)
        {
          // The clone is taken before clearing so the original theme keeps its full subject list.
          Tema t = (Tema)this.Clone();
          t.Argomenti.Clear();
          foreach (Argomento arg in subList)
          {
            // Each matching subject is cloned again before being added, so the filtered tree
            // shares no subject object with the source.
            t.Argomenti.Add(arg.Clone());
          }
          return t;
        }
        else
          return null;
      }
    }

    /// <summary>
    /// Funzione che clona un oggetto serializzabile
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
      Tema obj;

      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter;
      System.IO.MemoryStream memStream;

      formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      memStream = new System.IO.MemoryStream();
      formatter.Serialize(memStream, this);

      memStream.Flush();
      // The stream must be rewound to the start, otherwise Deserialize would read from the end.
      memStream.Position = 0;

      obj = (Tema)formatter.Deserialize(memStream);

      return obj;
    }

    /// <summary>
    /// tree adds one child per subject (and recursively its templates); extendedp appends the
    /// extended properties node after them. Attribute order is id, desc, wk.
    /// </summary>
    public XmlNode GetXml(XmlDocument d, bool tree, bool extendedp)
    {
      XmlNode node = d.CreateElement(XML_ROOT);

      XmlAttribute attId = d.CreateAttribute(XML_ATT_ID);
      node.Attributes.Append(attId);
      attId.Value = this.Id;

      XmlAttribute attDesc = d.CreateAttribute(XML_ATT_DESC);
      node.Attributes.Append(attDesc);
      attDesc.Value = this.Descrizione;

      XmlAttribute attWk = d.CreateAttribute(XML_ATT_WK);
      node.Attributes.Append(attWk);
      // Written as Boolean.ToString(), so the attribute value is "True" or "False".
      attWk.Value = this.Wk.ToString();

      if (tree)
      {
        foreach (Argomento a in _argomenti)
        {
          node.AppendChild(a.GetXml(d, tree, extendedp));
        }
      }

      if (extendedp)
      {
        node.AppendChild(ExtendedProp.GetXml(d, this));
      }

      return node;
    }

		/// <summary>
		/// Default export includes the full subtree and the extended properties.
		/// </summary>
		public XmlNode GetXml(XmlDocument pDoc)
	  {
		  return GetXml(pDoc, true, true);
	  }
	}

  /// <summary>
  /// Struttura dati usata x passare al server i parametri di ricerca dei ARGOMENTI
  /// </summary>
  [Serializable()]
  public class ArgomentoQry
  {
    private string _id;
    private string _idTema;
    private StudioQueryTypeEnum _type;
    private ArrayList _themeSubjectIdList = new ArrayList();

    /// <summary>
    /// Id argomento da cercare/operare
    /// </summary>
    public string Id {get {return _id;} set {_id = value;}}

    /// <summary>
    /// Id tema da cercare/operare
    /// </summary>
    public string IdTema {get {return _idTema;} set {_idTema = value;}}

    /// <summary>
    /// Tipologia da cercare/operare
    /// </summary>
    public StudioQueryTypeEnum Type {get {return _type;} set {_type = value;}}

    /// <summary>
    /// Lista degli ids da escludere nella ricerca di un id ARGOMENTO
    /// </summary>
		public ArrayList ThemeSubjectIdList {get {return _themeSubjectIdList;}}

		[Serializable()]
		public class ThemeSubjId
    {
      public string ThemeId;
      public string SubjectId;
      /// <summary>
      /// Parameterless constructor keeps the nested type creatable by serializers.
      /// </summary>
      public ThemeSubjId()
      {

      }
      public ThemeSubjId(string pThemeId, string pSubjectId)
      {
        ThemeId = pThemeId;
        SubjectId = pSubjectId;
      }
    }
  }
	/// <summary>
	/// Rappresenta il singolo ARGOMENTO
	/// </summary>
	[Serializable()]
	public class Argomento :
		IExtendedProps,
		IResultXml 
	{
    public const string XML_ROOT = "Argomento";
    public const string XML_ATT_ID = "id";
    public const string XML_ATT_DESC = "desc";
    public const string XML_ATT_WK = "wk";

		/// <summary>
		/// The numeric order differs from Tema.StatusEnum (unchanged is 0 here), so the two enums
		/// must not be converted by value. Since _status has no initializer it starts as unchanged.
		/// </summary>
		public enum StatusEnum
		{
			unchanged,
			updated,
			inserted,
			deleted,
			relink,
			relinkupdate,
      rename
		}
    
		private string _id;
		private string _idStudio;
		private string _idTema;
		private string _descrizione;
    private int _sequenza = -1;
    private ArrayList _template = new ArrayList();
		private StatusEnum _status;
    private Hashtable _extProperties = new Hashtable();

		/// <summary>
		/// Identificativo dell'ARGOMENTO
		/// </summary>
		public string Id {get {return _id;} set {_id = value;}}

		/// <summary>
		/// Identificativo dello studio
		/// </summary>
    public string IdStudio { get { return _idStudio; } set { _idStudio = value; } }

    public bool Wk
    {
      get
      {
        return string.IsNullOrEmpty(_idStudio);
      }
    }

		/// <summary>
		/// Identificativo del TEMA
		/// </summary>
		public string IdTema {get {return _idTema;} set {_idTema = value;}}

		/// <summary>
		/// Descrizione ARGOMENTO
		/// </summary>
		public string Descrizione {get {return _descrizione;} set {_descrizione = value;}}

		/// <summary>
		/// Sequenza dell'ARGOMENTO
		/// </summary>
		public int Sequenza {get {return _sequenza;} set {_sequenza = value;}}

		/// <summary>
		/// Stato del ARGOMENTO
		/// </summary>
		public StatusEnum Status {get {return _status;} set {_status = value;}}

    /// <summary>
    /// Elenco dei Template collegati all'ARGOMENTO
    /// </summary>
		public ArrayList Template {get {return _template;}}

		/// <summary>
		/// Descrizione del ARGOMENTO
		/// Identificativo con la descrizione
		/// </summary>
		public string DescrizioneFull {get {return _id + "-" + _descrizione;}}

		/// <summary>
		/// Restituisce il numero di template all'interno del ARGOMENTO
		/// </summary>
		public int TemplateCount()
		{
			return this.Template.Count;
		}

    public Hashtable ExtendedProperties {get {return _extProperties;}}

    /// <summary>
    /// Restituisce l'indice di un template
    /// </summary>
    /// <param name="pTemplateId"></param>
    /// <returns></returns>
    public int GetTemplateIndex(int pTemplateId)
    {
      int templateIdx = -1;
      int templateCount = 0;
      foreach (StrutturaModelloPratica.Modello pTemplate in _template)
      {
        if (pTemplate.Id == pTemplateId)
        {
          templateIdx = templateCount;
          break;
        }
        templateCount++;
      }
      return templateIdx;
    }

    /// <summary>
    /// Restituisce l'indice di un template
    /// </summary>
    /// <param name="pTemplateName"></param>
    /// <returns></returns>
    public int GetTemplateIndexByName(string pTemplateName, StudioQueryTypeEnum queryType)
    {
      int templateIdx = -1;
      int templateCount = 0;
      foreach (StrutturaModelloPratica.Modello pTemplate in _template)
      {
        if (pTemplate.Nome == pTemplateName)
        {
          bool match;
          switch (queryType)
          {
            case StudioQueryTypeEnum.all:
            case StudioQueryTypeEnum.wkstudio:
              match = true;
              break;

            case StudioQueryTypeEnum.studio:
              match = !string.IsNullOrEmpty(pTemplate.IdStudio);
              break;

            case StudioQueryTypeEnum.wk:
              match = string.IsNullOrEmpty(pTemplate.IdStudio);
              break;

            default:
              match = false;
              break;
          }

          if (match)
          {
            templateIdx = templateCount;
            break;
          }
        }

        // The counter advances for every template, including same-named ones rejected by the query
        // type, so the index stays the position in Template.
        templateCount++;
      }
      return templateIdx;
    }

    public int GetTemplateIndexById(int templateId)
    {
      int ret = -1;
      int templateCount = 0;
      foreach (StrutturaModelloPratica.Modello pTemplate in _template)
      {
        if (pTemplate.Id == templateId)
        {
          ret = templateCount;
          break;
        }

        templateCount++;
      }
      return ret;
    }
    
		/// <summary>
		/// Restituisce un Modello dato il suo id.
		/// </summary>
		/// <param name="pTemplateId"></param>
		/// <returns>se null il modello non esiste</returns>
		public StrutturaModelloPratica.Modello GetTemplate(int pTemplateId)
		{
			StrutturaModelloPratica.Modello ret = null;
			int templateIdx = GetTemplateIndex(pTemplateId);
			if (templateIdx >= 0)
				ret = (StrutturaModelloPratica.Modello) _template[templateIdx];
			return ret;
		}
		
    /// <summary>
    /// Restituisce le posizioni di un determinato modello di pratica.<br></br>
    /// La posizione è espressa tramite ARGOMENTO e Indice all'interno del ARGOMENTO
    /// </summary>
    /// <param name="pTemplateId">id del modello</param>
    /// <returns>Posizione di un determinato modello di pratica</returns>
    public ThemeSubjectTemplateIndex GetTemplatePosition(int pTemplateId)
    {
      return GetTemplatePositionX(pTemplateId, StudioQueryTypeEnum.all);
    }

    /// <summary>
    /// Restituisce le posizioni di un determinato modello di pratica.<br></br>
    /// La posizione è espressa tramite ARGOMENTO e Indice all'interno del ARGOMENTO
    /// </summary>
    /// <param name="pTemplateName">nome del modello</param>
    /// <returns>Posizione di un determinato modello di pratica</returns>
    public ThemeSubjectTemplateIndex GetTemplatePositionByName(string pTemplateName, StudioQueryTypeEnum queryType)
    {
      return GetTemplatePositionX(pTemplateName, queryType);
    }

		/// <summary>
		/// At subject level the relative and absolute indexes are equal; the theme adds the offset
		/// of earlier subjects afterwards. Returns null when not found.
		/// </summary>
		private ThemeSubjectTemplateIndex GetTemplatePositionX(object pKey, StudioQueryTypeEnum queryType)
		{
			ThemeSubjectTemplateIndex ret = null;
			int templateIdx = -1;
      if (pKey is Int32)
        templateIdx = GetTemplateIndex((int)pKey);
      else
        templateIdx = GetTemplateIndexByName((string)pKey, queryType);
			if (templateIdx >= 0)
			{
				ret = new ThemeSubjectTemplateIndex();
				ret.TemplateIndex = templateIdx;
				ret.TemplateAbsoluteIndex = templateIdx;
			}
			return ret;
		}

    /// <summary>
    /// Same rules as the theme filter: a match on the subject returns this instance with all
    /// templates; otherwise a clone keeping only the matching templates, or null.
    /// </summary>
    public Argomento Filter(StringSearchParams pStringSearchDefinition)
    {
      bool addSubject = false;
      ArrayList modList = null;

      if ((pStringSearchDefinition == null) || (pStringSearchDefinition.IsEmpty) || (StringSearch.Check(_id, pStringSearchDefinition)))
        //se non c'è un filtro oppure l'id contiene la stringa
        addSubject = true;
      else if (StringSearch.Check(Descrizione, pStringSearchDefinition))
        addSubject = true;
      else
      {
        modList = new ArrayList();
        foreach (StrutturaModelloPratica.Modello mod in this.Template)
        {
          StrutturaModelloPratica.Modello t = mod.Filter(pStringSearchDefinition);
          if (t != null)
            modList.Add(t);
        }
      }

      if (addSubject)
        return this;
      else
      {
        if (modList.Count > 0)
        {
          // Clone first so that clearing Template does not touch the original subject.
          Argomento s = (Argomento)this.Clone();
          s.Template.Clear();
          foreach (StrutturaModelloPratica.Modello t in modList)
          {
            s.Template.Add(t.Clone());
          }
          return s;
        }
        else
          return null;
      }
    }

    public object Clone()
    {
      Argomento obj;

      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter;
      System.IO.MemoryStream memStream;

      formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      memStream = new System.IO.MemoryStream();
      formatter.Serialize(memStream, this);

      memStream.Flush();
      memStream.Position = 0;

      obj = (Argomento)formatter.Deserialize(memStream);

      return obj;
    }

    public XmlNode GetXml(XmlDocument d)
    {
      return GetXml(d, true, true);
    }

    /// <summary>
    /// Same layout as the theme node; the extendedp flag is passed on to each template.
    /// </summary>
    public XmlNode GetXml(XmlDocument d, bool tree, bool extendedp)
    {
      XmlNode node = d.CreateElement(XML_ROOT);

      XmlAttribute attId = d.CreateAttribute(XML_ATT_ID);
      node.Attributes.Append(attId);
      attId.Value = this.Id;

      XmlAttribute attDesc = d.CreateAttribute(XML_ATT_DESC);
      node.Attributes.Append(attDesc);
      attDesc.Value = this.Descrizione;

      XmlAttribute attWk = d.CreateAttribute(XML_ATT_WK);
      node.Attributes.Append(attWk);
      attWk.Value = this.Wk.ToString();

      if (tree)
      {
        foreach (StrutturaModelloPratica.Modello m in _template)
        {
          node.AppendChild(m.GetXml(d , extendedp));
        }
      }

      if (extendedp)
      {
        node.AppendChild(ExtendedProp.GetXml(d, this));
      }

      return node;
    }
	}

	/// <summary>
	/// Rappresenta la posizione all'interno della struttura
	/// che individua un determinato template
	/// </summary>
	[Serializable()]     
	public class ThemeSubjectTemplate
	{
		private string _studioId;
		/// <summary>
		/// Identificativo dello studio
		/// </summary>
		public string StudioId {get {return _studioId;} set {_studioId = value;}}

		private string _themeId;
		/// <summary>
		/// Identificativo del TEMA
		/// </summary>
		public string ThemeId {get {return _themeId;} set {_themeId = value;}}

		private string _subjectId;
		/// <summary>
		/// Identificativo dell'ARGOMENTO
		/// </summary>
		public string SubjectId {get {return _subjectId;} set {_subjectId = value;}}

		private int _templateId;
    /// <summary>
    /// Identificativo del template
    /// </summary>
    public int TemplateId { get { return _templateId; } set { _templateId = value; } }
	}

  /// <summary>
  /// Estende i campi di una struttura che individua un determinato template
  /// aggiungendo campi utili per l'etichetta dinamica
  /// </summary>
  [Serializable()]
  public class ThemeSubjectTemplateEx : ThemeSubjectTemplate
  {
    private string _themeDesc;
    private string _subjectDesc;
    private string _templateName;
    private string _templateDesc;

    private int _subjectsequence;

    public int TemplateSequence { get { return _templatesequence; } set { _templatesequence = value; } }
    private int _templatesequence;

    /// <summary>
    /// Sequenza dell'argomento
    /// </summary>
    public int SubjectSequence { get { return _subjectsequence; } set { _subjectsequence = value; } }

    /// <summary>
    /// Descrizione del Tema
    /// </summary>
    public string ThemeDesc { get { return _themeDesc; } set { _themeDesc = value; } }

    /// <summary>
    /// Descrizione dell'Argomento
    /// </summary>
    public string SubjectDesc { get { return _subjectDesc; } set { _subjectDesc = value; } }

    /// <summary>
    /// Nome del modello.
    /// </summary>
    public string TemplateName { get { return _templateName; } set { _templateName = value; } }

    /// <summary>
    /// Descrizione del modello.
    /// </summary>
    public string TemplateDesc { get { return _templateDesc; } set { _templateDesc = value; } }

    /// <summary>
    /// Null means no reference template; the value is kept in a NullableInt field.
    /// </summary>
    public int? TemplateReferenceId
    {
      get
      {
        return _templatereferenceid.Get();
      }
      set
      {
        _templatereferenceid.Set(value);
      }
    }
    private NullableInt _templatereferenceid = new NullableInt();
  }

  /// <summary>
  /// Struttura dei temi, argomenti, modelli
  /// </summary>
  [Serializable()]
  [System.Xml.Serialization.XmlSchemaProvider("GetDataTableSchema")]
  public class ThemeTreeDataTable : System.Data.DataTable
  {
    public const string TABLE_NAME = "Temi";
    public const string COL_SEQUENCE = "sequenza";
    public const string COL_DESCRIPTION = "descrizione";
    public const string COL_STUDIOID = "idstudio";
    public const string COL_ID = "id";

    public enum SortFieldEnum
    {
      none,
      id,
      sequence,
      description
    }

    /// <summary>
    /// Used through XmlSchemaProvider so the typed table exposes the standard DataTable schema.
    /// </summary>
    public static System.Xml.Schema.XmlSchemaComplexType GetDataTableSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
    {
      return System.Data.DataTable.GetDataTableSchema(schemaSet);
    }

    public ThemeTreeDataTable()
      : base(TABLE_NAME)
    {
    }

    /// <summary>
    /// Deserialization constructor required because the type is serializable and derives from
    /// DataTable.
    /// </summary>
    protected ThemeTreeDataTable(System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
  }

  /// <summary>
  /// Struttura dei temi, argomenti, modelli
  /// </summary>
  [Serializable()]
  [System.Xml.Serialization.XmlSchemaProvider("GetDataTableSchema")]
  public class SubjectTreeDataTable : System.Data.DataTable
  {
    public const string TABLE_NAME = "Argomenti";
    public const string COL_SEQUENCE = "sequenza";
    public const string COL_DESCRIPTION = "descrizione";
    public const string COL_STUDIOID = "idstudio";
    public const string COL_ID = "id";
    public const string COL_THEMEID = "idtema";

		public enum SortFieldEnum
		{
			none,
			id,
			sequence,
			description,
			themeid
		}

    public static System.Xml.Schema.XmlSchemaComplexType GetDataTableSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
    {
      return System.Data.DataTable.GetDataTableSchema(schemaSet);
    }

    public SubjectTreeDataTable()
      : base(TABLE_NAME)
    {
    }

    protected SubjectTreeDataTable(System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
  }

  /// <summary>
  /// Struttura dei temi, argomenti, modelli
  /// </summary>
  [Serializable()]
  [System.Xml.Serialization.XmlSchemaProvider("GetDataTableSchema")]
  public class TemplateTreeDataTable : System.Data.DataTable
  {
	  public const string TABLE_NAME = "Tree";

    public const string COL_THEMEID = "themeid";
    public const string COL_THEMEDESC = "desctema";
    public const string COL_THEMESTUDIO = "themestudio";

    public const string COL_SUBJECTID = "idarg";
    public const string COL_SUBJECTDESC = "descargo";
    public const string COL_SUBJECTSTUDIO = "subjstudio";

    public const string COL_SEQUENCE = "sequenza";
    public const string COL_TEMPLATEREFERENCEID = "idmodelloriferimento";
    public const string COL_ID = "id";
    public const string COL_TYPE = "tipologia";
    public const string COL_TIPOPIVOT = "tipolavoropivot";
    public const string COL_VERSION = "versione";
    public const string COL_VERSIONNR = "versionenr";
    public const string COL_VERSIONDESC = "versionedesc";
    public const string COL_VERSIONCOUNT = "versionCount";
    public const string COL_DESCRIPTION = "descrizione";
    public const string COL_UIC = "idcodiceuic";
    public const string COL_NOTE = "note";
    public const string COL_NAME = "nome";
    public const string COL_STUDIOID = "idstudio";
    public const string COL_ORIGINE = "origine";
    public const string COL_STARTDATE = "datainiziovalidita";
    public const string COL_ENDDATE = "datafinevalidita";
    public const string COL_VERSIONIDROOT = "idroot";
    public const string COL_VERSIONLAST = "last";
    public const string COL_VERSIONFIRST = "first";

    public static System.Xml.Schema.XmlSchemaComplexType GetDataTableSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
    {
      return System.Data.DataTable.GetDataTableSchema(schemaSet);
    }

    protected TemplateTreeDataTable(System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    public TemplateTreeDataTable()
      : base(TABLE_NAME)
    {
    }
  }

	/// <summary>
	/// Struttura di base per la gestione dei filtri
	/// </summary>
	[Serializable()]
  public class Filtro
  {
    private string _id;
    private string _username;
    private string _idStudio;
    private string _descrizione;
    private string _tipo;
    private string _filtroxml;
    /// <summary>
    /// Stored as DateTime ticks in a long.
    /// </summary>
    private long _data;

    public Filtro(string pIdStudio, string pUsername, string pId, string pDescrizione,
      string pFiltroXML, string pTipo, long pData)
    {
      _idStudio = pIdStudio;
      _username = pUsername;
      _id = pId;
      _descrizione = pDescrizione;
      _tipo = pTipo;
      _filtroxml = pFiltroXML;
      _data = pData;
    }

    ///<summary>Codice univoco del filtro</summary>
    public string Id { get { return _id; } set { _id = value; } }
    ///<summary>Username dell'utente a cui appartiene il filtro</summary>
    public string Username { get { return _username; } set { _username = value; } }
    ///<summary>Codice dello studio all'interno del quale l'utente lavora</summary>
    public string IdStudio { get { return _idStudio; } set { _idStudio = value; } }
    ///<summary>Descrizione del filtro</summary>
    public string Descrizione { get { return _descrizione; } set { _descrizione = value; } }
    ///<summary>Tipo di filtro: TEMPLATE/DOCUMENT/FUTURE_USE</summary>
    public string Tipo { get { return _tipo; } set { _tipo = value; } }
    ///<summary>Filtro di ricerca in formato xml</summary>
    public string Filtroxml { get { return _filtroxml; } set { _filtroxml = value; } }
    ///<summary>Data di inserimento e/o di modifica del filtro</summary>
    public DateTime Data 
    {
      get { 
        return new DateTime(_data);
        
      }
      // Only the ticks are kept, so the Kind of the assigned DateTime is lost and the getter
      // always returns an Unspecified value.
      set { if (value.Ticks != _data)
            _data = value.Ticks; 
      }
    }
  }

  /// <summary>
  /// Struttura di base usata per effettuare le interrogazioni su:
  /// TEMA-ARGOMENTO-MODELLO
  /// </summary>
  [Serializable()]
  public class FiltroModelliQry : ValidityQryAtEx, ICloneable
  {
    public enum TypeEnum
    {
      all,
      vallarex,
      studio
    }

    public enum HelpQueryClassFieldEnum
    { 
      name = 1,
      description = 2
    }

    private TypeEnum _type;
    private string _tema;
    private string _argomento;
    private bool _readHasVersions;
    private HelpQueryClass _helpQuery;
    private string _taskAltIndex;

    /// <summary>
    /// Resets type, theme, subject, template name and the id and name lists. The description query,
    /// version flag, help query, operator preferences and validity fields are left as they are.
    /// </summary>
    public void ClearAll()
    {
      _type = TypeEnum.all;
      _tema = null;
      _templateName.Clear();
      _argomento = null;
      _templateIdList.Clear();
      _templateNameList.Clear();
    }

    public bool FiltroModelliTutti { get { return (_type == TypeEnum.all); } }
    public bool FiltroModelliVALLAREX { get { return (_type == TypeEnum.vallarex); } }
    public bool FiltroModelliStudio { get { return (_type == TypeEnum.studio); } }

    public TypeEnum Type { get { return _type; } set { _type = value; } }

    public SingleFieldQry TemplateName { get { return _templateName; } }

    public SingleFieldQry TemplateDescription { get { return _templateDescription; } }

    public string Tema { get { return _tema; } set { _tema = value; } }

		public string Argomento { get { return _argomento; } set { _argomento = value; } }

    public ArrayList TemplateIdList { get { return _templateIdList; } }

		public ArrayList TemplateNameList { get { return _templateNameList; }
		}

    private ArrayList _templateIdList = new ArrayList();
    private ArrayList _templateNameList = new ArrayList();

    private SingleFieldQry _templateName = new SingleFieldQry();
    private SingleFieldQry _templateDescription = new SingleFieldQry();

		public bool ReadHasVersions
		{
			get
			{
				return _readHasVersions;
			} 
			set
			{
				_readHasVersions = value;
			}
		}

    public VALLAREX.Cosmo.Interop.OperatorPreferencesUseQuery OperatorPreferencesUse { get { return _useOperatorPref; } }
    private VALLAREX.Cosmo.Interop.OperatorPreferencesUseQuery _useOperatorPref = new VALLAREX.Cosmo.Interop.OperatorPreferencesUseQuery();
    
    public HelpQueryClass HelpQuery { get { return _helpQuery; } set { _helpQuery = value; } }

    public string TaskAltIndex { get { return _taskAltIndex; } set { _taskAltIndex = value; } }

    #region Clonazione oggetti
    /// <summary>
    /// Deep copy through binary serialization, so everything this query references must be
    /// serializable.
    /// </summary>
    public object Clone()
    {
      FiltroModelliQry obj;

      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter;
      System.IO.MemoryStream memStream;

      formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      memStream = new System.IO.MemoryStream();
      formatter.Serialize(memStream, this);

      memStream.Flush();
      memStream.Position = 0;
      obj = (FiltroModelliQry)formatter.Deserialize(memStream);

      return obj;
    }
    #endregion

  }

  /// <summary>
  /// Struttura usata x passare a EMR i parametri di ricerca dei TEMA-ARG-MODELLI
  /// </summary>
  [Serializable()]
  public class InsertModelloAttivitaTreeParams
  {
    public bool ReferenceIdCopy;
    public bool DocumentTemplateCopy;
  }

	[Serializable()]
	public class TemplateImportExport : ExtendedProp
	{
		[Serializable()]
		public class TemplateImportExportItem
		{
			private byte[] _byteArray;
			private string[] _path;

			public TemplateImportExportItem(string[] path)
			{
				_path = path;
			}

			public byte[] ByteArray
			{
				get
				{
					return _byteArray;
				}
				set
				{
					_byteArray = value;
				}
			}

			public string[] Dirs
			{
				get
				{
					return _path;
				}
				set
				{
					_path = value;
				}
			}
		}

		public System.Collections.ArrayList TemplateImportExportItemList = new System.Collections.ArrayList();
		
		private ExportTemplateVersionBehaviorList _exportTemplateVersionBehavior;


		/// <summary>
		/// Adds the item to the list and returns it so the caller can fill ByteArray afterwards.
		/// </summary>
		public TemplateImportExportItem AddNew(string[] path)
		{
			TemplateImportExportItem item = new TemplateImportExportItem(path);
			TemplateImportExportItemList.Add(item);
			return item;
		}

		public ExportTemplateVersionBehaviorList ExportTemplateVersionBehavior
		{
			get
			{
				return _exportTemplateVersionBehavior;
			}
			set
			{
				_exportTemplateVersionBehavior = value;
			}
		}
	}

	[Serializable()]
	public class TemplateImportExportCheck : TemplateImportExport
	{
		public ResultItemList ErrorAndWarning
		{
			get
			{
				return _messages;
			}
		}
		private ResultItemList _messages = new ResultItemList();
	}

	/// <summary>
  /// Classe per il passaggio dei campi di import export template
  /// </summary>
  [Serializable()]
  public class TemplateIEExportFlags
  {
		public enum ExportDocumentEnum
		{
			no,
			studio,
			all
		}
		
		public enum ExportOperationEnum
		{
			no,
			all,
			allButNotUsedInWkTemplate
		}

		private ExportOperationEnum _exportOperations;
		private ExportDocumentEnum _exportDocument;

		public ExportDocumentEnum ExportDocument
		{
			get
			{
				return _exportDocument;
			}
			set
			{
				_exportDocument = value;
			}
		}

		public ExportOperationEnum ExportOperations
		{
			get
			{
				return _exportOperations;
			}
			set
			{
				_exportOperations = value;
			}
		}

		/// <summary>
		/// Elenco dei flags attualmente valorizzati
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Text.StringBuilder ret = new System.Text.StringBuilder();

			ret.Append("Document= " + _exportDocument.ToString());
			ret.Append(System.Environment.NewLine);
			
			ret.Append(" -Operations= " + _exportOperations.ToString());
			ret.Append(System.Environment.NewLine);
			
			return ret.ToString();
		}
  }

  /// <summary>
  /// Classe per il passaggio dei campi di import export template
  /// </summary>
  [Serializable()]
  public class TemplateIEImportFlags
  {
    public enum ExportDocumentEnum
    {
      no,
      studio,
			all
    }

		public enum ClassificationEnum
		{
			no,
			reference,
			definition
		}

    /// <summary>
    /// The fields keep export names but back the import properties.
    /// </summary>
    private ClassificationEnum _exportTemplateTree;
    private bool _exportOperations;
    private ExportDocumentEnum _exportDocument;

    public ExportDocumentEnum ImportDocument
    {
      get
      {
        return _exportDocument;
      }
      set
      {
        _exportDocument = value;
      }
    }

    public bool ImportOperations
    {
      get
      {
        return _exportOperations;
      }
      set
      {
        _exportOperations = value;
      }
    }

    public ClassificationEnum TemplateTree
    {
      get
      {
        return _exportTemplateTree;
      }
      set
      {
        _exportTemplateTree = value;
      }
    }

    /// <summary>
    /// Elenco dei flags attualmente valorizzati
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      System.Text.StringBuilder ret = new System.Text.StringBuilder();

      ret.Append("Document= " + _exportDocument.ToString());
      ret.Append(System.Environment.NewLine);

      ret.Append(" -Operations= " + _exportOperations.ToString());
      ret.Append(System.Environment.NewLine);

      ret.Append(" -Tree= " + _exportTemplateTree.ToString());
      ret.Append(System.Environment.NewLine);

      return ret.ToString();
    }
  }


}
