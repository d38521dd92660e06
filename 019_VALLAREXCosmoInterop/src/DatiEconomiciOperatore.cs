/*
 * Models an operator's hourly cost and revenue: a query object of optional date ranges, an
 * abstract base holding cost and revenue with XML attribute reading and writing, a dated per-user
 * item, a per-practice item, and a list searched by date. Each concrete ToXml creates its own root
 * element, appends its own attributes and then calls the base to append cost and revenue. Each
 * FillFromXml reads only when the node name matches its root, then lets the base read cost and
 * revenue. The two roots differ only in case, "ROOT" and "Root", so a node written by one kind is
 * ignored by the other's FillFromXml. Find on the list relies on the items being sorted by start
 * date.
 */
using System;
using System.Collections;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{

  #region DatiEconomiciOperatoreQuery

  /// <summary>
  /// Query specification for DatiEconomiciOperatore list
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.FindVisibilitaDatiEconomici"/>
  /// <seealso cref="StudioModificaDatiEconomiciOperatoreWCF.FindAllDatiEconomici"/>
  [Serializable]
  public class DatiEconomiciOperatoreQuery
  {
    /// <summary>
    /// IdStudio
    /// </summary>
    public string IdStudio
    {
      get { return this._idstudio; }
      set { this._idstudio = value; }
    }

    /// <summary>
    /// username
    /// </summary>
    public string Username
    {
      get { return this._username; }
      set { this._username = value; }
    }

    /// <summary>
    /// DataInizioDa
    /// </summary>
    public System.DateTime? DataInizioDa
    {
      // Each optional date is stored as a long and the optional flag as a string; _Date.Set and
      // _Date.Get, and _Bool for the flag, convert both ways, so the backing fields are only
      // touched through these properties.
      get { return _Date.Get(this._datainizioda); }
      set { this._datainizioda = _Date.Set(value); }
    }

    /// <summary>
    /// DataInizioA
    /// </summary>
    public System.DateTime? DataInizioA
    {
      get { return _Date.Get(this._datainizioa); }
      set { this._datainizioa = _Date.Set(value); }
    }

    /// <summary>
    /// DataFineDa
    /// </summary>
    public System.DateTime? DataFineDa
    {
      get { return _Date.Get(this._datafineda); }
      set { this._datafineda = _Date.Set(value); }
    }

    /// <summary>
    /// DataFineA
    /// </summary>
    public System.DateTime? DataFineA
    {
      get { return _Date.Get(this._datafinea); }
      set { this._datafinea = _Date.Set(value); }
    }

    /// <summary>
    /// DataDa
    /// </summary>
    public System.DateTime? DataDa
    {
      get { return _Date.Get(this._datada); }
      set { this._datada = _Date.Set(value); }
    }

    /// <summary>
    /// DataA
    /// </summary>
    public System.DateTime? DataA
    {
      get { return _Date.Get(this._dataa); }
      set { this._dataa = _Date.Set(value); }
    }

    /// <summary>
    /// VisibilitaDatiEconomici
    /// </summary>
    public bool? VisibilitaDatiEconomici
    {
      get { return _Bool.Get(this._visibilitadatieconomici); }
      set { this._visibilitadatieconomici = _Bool.Set(value); }
    }

    private long _datada;
    private long _dataa;
    private long _datainizioda;
    private long _datainizioa;
    private long _datafineda;
    private long _datafinea;
    private string _visibilitadatieconomici;

    #region Variable

    private string _idstudio;
    private string _username;
    #endregion
  }
  #endregion

  #region DatiEconomiciOperatoreBase

  /// <summary>
  /// Base DatiEconomiciOperatoreBase
  /// </summary>
  [Serializable]
  public abstract class DatiEconomiciOperatoreBase
  {
    #region constant

    /// <summary>
    /// Each concrete subclass returns one fixed value: practice = 0 for per-practice data, user = 1
    /// for per-user items.
    /// </summary>
    public enum SourceTypeEnum
    {
      practice = 0
      , user = 1
    }

    #endregion

    #region constructor

    protected DatiEconomiciOperatoreBase()
    {
    }
    #endregion

    #region abstract property

    /// <summary>
    /// Abstract so that each concrete type states its own kind; ToString prints it first.
    /// </summary>
    public abstract SourceTypeEnum SourceType
    {
      get;
    }
    #endregion

    #region public property

    private Decimal _costoorario;
    private Decimal _ricavoorario;

    /// <summary>
    /// CostoOrario
    /// </summary>
    public Decimal CostoOrario
    {
      get { return _costoorario; }
      set { _costoorario = value; }
    }

    /// <summary>
    /// RicavoOrario
    /// </summary>
    public Decimal RicavoOrario
    {
      get { return _ricavoorario; }
      set { _ricavoorario = value; }
    }

    #endregion

    #region public override method

    /// <summary>
    /// ToString
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      String str;
      // Example: a user item with cost 30 and revenue 45.5 gives "user C: 30 R: 45.5"; decimals
      // keep their scale, so 30.00 prints as "30.00", and the decimal separator follows the
      // current culture.
      str = this.SourceType.ToString() + " C: " + _costoorario.ToString() + " R: " + _ricavoorario.ToString();
      return str;
    }
    #endregion

    #region method

    /// <summary>
    /// ToXml
    /// </summary>
    /// <param name="d"></param>
    /// <param name="n"></param>
    protected virtual void ToXml(XmlDocument d, XmlNode n)
    {
      // Appends the two attributes to a node the subclass has already created; being protected, it
      // is reached through the subclasses' public ToXml after they add their own attributes.
      XmlAttribute a;

      //append costo orario attribute
      a = d.CreateAttribute(XML_CostoOrario);
      a.Value = StudioClassesUtils.XMLHelper.AttributeDecWrite(_costoorario);
      n.Attributes.Append(a);

      //append ricavo orario attribute
      a = d.CreateAttribute(XML_RicavoOrario);
      a.Value = StudioClassesUtils.XMLHelper.AttributeDecWrite(_ricavoorario);
      n.Attributes.Append(a);

    }


    /// <summary>
    /// Riempie a partire dall'xml
    /// </summary>
    public virtual void FillFromXml(XmlNode n)
    {
      XmlAttribute a;

      //read costo orario attribute
      a = n.Attributes[XML_CostoOrario];
      // A missing attribute leaves the current value unchanged; a present one is parsed by
      // AttributeDecRead with 0 as its second argument.
      if (a != null) _costoorario = StudioClassesUtils.XMLHelper.AttributeDecRead(a.Value, 0);

      //read ricavo orario attribute
      a = n.Attributes[XML_RicavoOrario];
      if (a != null) _ricavoorario = StudioClassesUtils.XMLHelper.AttributeDecRead(a.Value, 0);

    }
    /// <summary>
    /// Attribute names are public instance fields rather than constants, so they can differ per
    /// instance and travel through binary serialization with the data.
    /// </summary>
    public string XML_CostoOrario = "CostoOrario";
    public string XML_RicavoOrario = "RicavoOrario";
    #endregion

  }
  #endregion

  #region DatiEconomiciOperatoreItem

  /// <summary>
  /// Represents a item collection of DatiEconomiciOperatoreItem structures.
  /// </summary>
  [Serializable]
  public class DatiEconomiciOperatoreItem : DatiEconomiciOperatoreBase, ICloneable
  {
    #region constant
    /// <summary>
    /// Root element name for user items; it differs only in case from the practice root "Root", and
    /// XML element names are case-sensitive.
    /// </summary>
    public string XML_ROOT = "ROOT";

    public string XML_Username = "Username";
    public string XML_DataInizio = "DataInizio";
    public string XML_DataFine = "DataFine";
    #endregion

    #region public property

    /// <summary>
    /// Denominazione
    /// </summary>
    public string Denominazione
    {
      get { return this._denominazione; }
      set { this._denominazione = value; }
    }

    /// <summary>
    /// Id studio
    /// </summary>
    public string IdStudio
    {
      get { return _idstudio; }
      set { _idstudio = value; }
    }

    /// <summary>
    /// Username
    /// </summary>
    public string Username
    {
      get { return _username; }
      set { _username = value; }
    }

    /// <summary>
    /// DataInizio
    /// </summary>
    public System.DateTime DataInizio
    {
      // Dates are stored as ticks, so a DataInizio that was never set reads back as
      // DateTime.MinValue, and any time of day that was assigned is kept.
      get { return new System.DateTime(_datainizio); }
      set { _datainizio = value.Ticks; }
    }

    /// <summary>
    /// DataInizio as saved on XML
    /// </summary>
    public System.DateTime DataInizioSaved
    {
      // Not touched by ToXml or FillFromXml; it changes only through its own setter or a Clone.
      get { return new System.DateTime(_datainizioSaved); }
      set { _datainizioSaved = value.Ticks; }
    }

    /// <summary>
    /// DataFine
    /// </summary>
    public DateTime? DataFine
    {
      // Unlike DataInizio the end date is optional; null stands for an open-ended period, which
      // Find treats as covering any later date.
      get { return _datafine.Get(); }
      set { _datafine.Set(value); }
    }

    /// <summary>
    /// Get Status of the defined user
    /// </summary>
    public StatusEnum Status
    {
      get { return this._status; }
      set { this._status = value; }
    }
    #endregion

    #region variables
    long _datainizioSaved;
    long _datainizio;
    NullableDatetime _datafine = new NullableDatetime();
    private string _idstudio;
    private string _username;
    private string _denominazione;
    private StatusEnum _status;
    #endregion

    #region override property

    /// <summary>
    /// SourceType
    /// </summary>
    public override SourceTypeEnum SourceType
    {
      get { return SourceTypeEnum.user; }
    }
    #endregion

    #region public method

    /// <summary>
    /// Clonable
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
      DatiEconomiciOperatoreItem o = new DatiEconomiciOperatoreItem();
      // Deep copy by a BinaryFormatter round trip in memory, so the clone shares no
      // NullableDatetime or other reference with the original; every type reachable from the
      // fields must be [Serializable] or Serialize throws.
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter s = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();


      System.IO.MemoryStream m = new System.IO.MemoryStream();
      s.Serialize(m, this);

      m.Flush();
      // Rewinding is needed because Serialize leaves the position at the end of the stream, where
      // Deserialize would fail.
      m.Position = 0;
      o = (DatiEconomiciOperatoreItem)s.Deserialize(m);

      return o;
    }

    /// <summary>
    /// ToXml
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public XmlNode ToXml(XmlDocument d)
    {
      XmlNode n = d.CreateElement(this.XML_ROOT);

      StudioClassesUtils.XMLHelper.AttributeAppend(d, n, this.XML_Username, this._username);
      // Dates are written as YYYYMMDD strings, dropping the time of day; DataFine is passed as a
      // nullable value, null included.
      StudioClassesUtils.XMLHelper.AttributeAppend(d, n, this.XML_DataInizio, StudioClassesUtils.XMLHelper.AttributeDateWriteAsYYYYMMDD(this.DataInizio));
      StudioClassesUtils.XMLHelper.AttributeAppend(d, n, this.XML_DataFine, StudioClassesUtils.XMLHelper.AttributeDateWriteAsYYYYMMDD(this.DataFine));
      // The base's CostoOrario and RicavoOrario attributes are appended after the item's own.
      base.ToXml(d, n);
      return n;
    }

    /// <summary>
    /// FillFromXml
    /// </summary>
    /// <param name="n"></param>
    public override void FillFromXml(XmlNode n)
    {
      // A node with any other name is ignored, and the object keeps its values without an error.
      if (n.Name == this.XML_ROOT)
      {
        this._username = StudioClassesUtils.XMLHelper.AttributeValueGet(n, this.XML_Username);

        string s = StudioClassesUtils.XMLHelper.AttributeValueGet(n, this.XML_DataInizio);
        if (s != null)
        {
          DateTime? d = StudioClassesUtils.XMLHelper.AttributeDateReadAsYYYYMMDD(s);
          // A missing DataInizio attribute leaves the date unchanged; one that is present but
          // parses to null sets DateTime.MinValue.
          if (d != null) this.DataInizio = (DateTime)d; else this.DataInizio = System.DateTime.MinValue;
        }

        string fine = StudioClassesUtils.XMLHelper.AttributeValueGet(n, this.XML_DataFine);
        // When the attribute exists its parse result is assigned as is, so a null result sets
        // DataFine to null.
        if (fine != null) this.DataFine = StudioClassesUtils.XMLHelper.AttributeDateReadAsYYYYMMDD(fine);

        base.FillFromXml(n);
      }


    }

    #endregion
  }
  #endregion

  #region DatiEconomiciOperatorePratica

  /// <summary>
  /// Class that describes financial data of practices
  /// </summary>
	[Serializable]
  public class DatiEconomiciOperatorePratica : DatiEconomiciOperatoreBase
	{
    #region constant

    /// <summary>
    /// XML_ROOT
    /// </summary>
    public const string XML_ROOT = "Root";

    /// <summary>
    /// XML_Username
    /// </summary>
    public const string XML_Username = "Username";

    /// <summary>
    /// XML_IdPratica
    /// </summary>
    public const string XML_IdPratica = "IdPratica";
    #endregion

    #region public property

    /// <summary>
    /// Id studio
    /// </summary>
    public string IdStudio
    {
      get { return _idstudio; }
      set { _idstudio = value; }
    }

    /// <summary>
    /// Username
    /// </summary>
    public string Username
    {
      get { return _username; }
      set { _username = value; }
    }

    /// <summary>
    /// IdPratica
    /// </summary>
    public int IdPratica
    {
      get { return _idPratica; }
      set { _idPratica = value; }
    }

    #endregion

    #region variables

    private string _idstudio;
    private string _username;
    private int _idPratica;
    #endregion

    #region override property

    /// <summary>
    /// SourceType
    /// </summary>
    public override SourceTypeEnum SourceType
    {
      get { return SourceTypeEnum.practice; }
    }
    #endregion

    #region public method

    /// <summary>
    /// ToXml
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public System.Xml.XmlNode ToXml(System.Xml.XmlDocument d)
    {
      System.Xml.XmlNode n = d.CreateElement(XML_ROOT);

      StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XML_Username, this._username);
      StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XML_IdPratica, StudioClassesUtils.XMLHelper.AttributeIntWrite(this._idPratica));
      base.ToXml(d, n);
      return n;
    }

    /// <summary>
    /// FillFromXml
    /// </summary>
    /// <param name="n"></param>
    public override void FillFromXml(System.Xml.XmlNode n)
    {
      if (n.Name == XML_ROOT)
      {
        this._username = StudioClassesUtils.XMLHelper.AttributeValueGet(n, XML_Username);

        string s = StudioClassesUtils.XMLHelper.AttributeValueGet(n, XML_IdPratica);
        // A missing IdPratica attribute leaves the id unchanged; a present one is read with -1 as
        // the second argument.
        if (s != null) this._idPratica = StudioClassesUtils.XMLHelper.AttributeIntRead(s, -1);

        base.FillFromXml(n);
      }
    }
    #endregion

	}
  #endregion

  #region DatiEconomiciOperatoreList
  /// <summary>
  /// Represents an entity collection of DatiEconomiciOperatoreItem structures.
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.FindVisibilitaDatiEconomici"/>
  /// <seealso cref="StudioModificaDatiEconomiciOperatoreWCF.FindAllDatiEconomici"/>
  [Serializable]
  public class DatiEconomiciOperatoreList : ArrayList
  {
    #region method
		/// <summary>
		/// Find
		/// </summary>
		/// <param name="pDate"></param>
		/// <returns></returns>
    public DatiEconomiciOperatoreItem Find(DateTime pDate)
    {
			// Searches the whole list; an empty list calls FindI(0, -1), which returns null at
			// once.
			return FindI(pDate, 0, this.Count - 1);
    }
		/// <summary>
		///  Find
		/// </summary>
		/// <param name="pDate"></param>
		/// <param name="pIndexFrom"></param>
		/// <param name="pIndexTo"></param>
		/// <returns></returns>
		private DatiEconomiciOperatoreItem FindI(DateTime pDate, int pIndexFrom, int pIndexTo)
		{
			if (pIndexTo >= pIndexFrom)
			{
        // The midpoint is taken as the lower bound plus half the span, so the sum of two large
        // indexes never overflows an int.
        int m = pIndexFrom + (pIndexTo - pIndexFrom) / 2;

				DatiEconomiciOperatoreItem o = (DatiEconomiciOperatoreItem)this[m];

				// Binary search assuming items sorted by DataInizio with non-overlapping periods.
				// Example: starts on days 1, 10 and 20, the first two ending on days 9 and 19, the
				// last open; for day 25, m = 1 starts before but ends on day 19, so range [2,2] is
				// searched, where m = 2 has no end and is returned. The stored start, with any
				// time of day, is compared with the date part of pDate.
				if (o.DataInizio <= pDate.Date)
				{
					DateTime? dataFineVal = o.DataFine;
					if (dataFineVal == null || o.DataFine.Value.Date >= pDate.Date) 
					{
						return o;
					}
					else
					{
						// The period ends before the date, so only items to the right can match.
						return FindI(pDate, m + 1, pIndexTo);
					}
				}
				else 
				{
					// The item starts after the date, so only items to the left can match.
					return FindI(pDate, pIndexFrom, m - 1);
				}
			}
			else 
			{				
				return null;
			}
		}
    
    #endregion
	}
  #endregion
}
