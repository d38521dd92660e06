/*
 * Holds the values and status results used when working out movements. RapportinoStatus keeps its
 * nullable flags as strings. The RIMovimentoStatus types keep every value inside the inherited
 * Data dictionary under fixed string keys. CalcoloMovimentiVal groups three sets of Valori:
 * estimated, actual and billed. CalcoloMovimenti adds a movement's identity and prints a
 * fixed-width report row; its column widths must stay in step with GetHeader1 and GetHeader2 so
 * headers and rows line up. MovimentiParcellati only groups two lists.
 */
using System;
using System.Collections;
using System.Text;

using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class RapportinoStatus
  {
    /// <summary>
    /// Each flag is stored as the string produced by _Bool.Set and turned back into a bool? by
    /// _Bool.Get on every read.
    /// </summary>
    private string _visible;
    private string _approved;
    private string _approvedBy;

    public bool? Visible 
    { 
      get { return _Bool.Get(this._visible); }
      set { this._visible = _Bool.Set(value); } 
    }

    public bool? Approved 
    {
      get { return _Bool.Get(this._approved); }
      set { this._approved = _Bool.Set(value); } 
    }

    public string ApprovedBy 
    {
      get { return this._approvedBy; }
      set { this._approvedBy = value; } 
    }

  }


  [Serializable()]
  public abstract class RIMovimentoStatus : ResultItem
  {
    /// <summary>
    /// This is the key under which Action lives in Data.
    /// </summary>
    string ACTION = "action";

    public RIMovimentoStatus() {}

    public RIMovimentoStatus(string pKey) : base (pKey) {}

    public String Action
    {
      get 
      { 
        // Returns null when no action was ever set, instead of failing on a missing key.
        if (this.Data.ContainsKey(ACTION))
          return (String) Data[ACTION];
        return null;
      }
      set 
      { 
        // Removing before adding lets a later set replace the stored value instead of adding a
        // second entry under the same key.
        Data.Remove(ACTION);
        Data.Add(ACTION, value);
      }
    }

  }


  [Serializable()]
  public class RIMovimentoStatusUpdateTime : RIMovimentoStatus
  {

    /// <summary>
    /// This KEY has the same text as RIMovimentoStatusCustomerUpdateTime.KEY, so the key alone does
    /// not tell the two result types apart.
    /// </summary>
    public const string KEY = "TimeUpdate";
    public const string KEY_MOVLIST = "MovList";

		public RIMovimentoStatusUpdateTime() : base(KEY)
		{
			// The list is created here so that MovList can cast the entry directly without first
			// checking it exists.
			Data.Add(KEY_MOVLIST, new ArrayList());
		}

    public ArrayList MovList
    {
      get { return (ArrayList)this.Data[KEY_MOVLIST]; }
    }
  }


  [Serializable()]
  public class RIMovimentoStatusCustomerUpdateTime : RIMovimentoStatus
  {
    public const string KEY = "TimeUpdate";
    public const string IDKEY_CUSTOMERID = "cusotmer"; ///< movimenti di un cliente

    public const string KEY_MOVLIST = "MovList";

		public RIMovimentoStatusCustomerUpdateTime() : base(KEY)
		{
			Data.Add(KEY_MOVLIST, new ArrayList());
		}

    public ArrayList MovList
    {
      get { return (ArrayList)this.Data[KEY_MOVLIST]; }
    }
  }


  [Serializable()]
  public class CalcoloMovimentiVal
  {
    /// <summary>
    /// Each group is its own instance, so changing one never affects the others.
    /// </summary>
    public Valori Stimato      = new Valori();
    public Valori Consuntivo   = new Valori();

    public Valori Parcellato   = new Valori();

    [Serializable()]
    public class Valori
    {
      /// <summary>
      /// Tempo in minuti
      /// </summary>
      public int TimeInMins;
      public decimal ExpenseChargeable;
      public decimal ExpenseNotChargeable;

      public decimal Costi;
      public decimal Ricavi;

      /// <summary>
      /// A printed group is 7 + 11 + 11 + 11 + 11 = 51 characters wide. GetHeader1 uses the same
      /// sum for its dashed title. PadLeft never truncates, so a longer value pushes the following
      /// columns right.
      /// </summary>
      private const int COL_TIME   = 7;
      private const int COL_SPESE  = 11;
      private const int COL_COSTI  = 11;
      private const int COL_RICAVI = 11;
      private const string FMT = "#######0.00";

      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        // Minutes become ticks through long arithmetic, and the result prints as hours and
        // minutes: 135 minutes gives "02:15". ts.Hours counts only the hours left after whole
        // days, so 1500 minutes prints as "01:00".
        TimeSpan ts = new TimeSpan(this.TimeInMins * TimeSpan.TicksPerMinute);
        sb.Append((ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00")).PadLeft(COL_TIME));
        // FMT always gives two decimals and at least one integer digit. For example, 12.5 becomes
        // "12.50", left-padded to 11 characters.
        sb.Append(this.ExpenseChargeable.ToString(FMT).PadLeft(COL_SPESE));
        sb.Append(this.ExpenseNotChargeable.ToString(FMT).PadLeft(COL_SPESE));
        sb.Append(this.Costi.ToString(FMT).PadLeft(COL_COSTI));
        sb.Append(this.Ricavi.ToString(FMT).PadLeft(COL_RICAVI));
        return sb.ToString();
      }

      public static string GetHeader2()
      {
        return "Durata".PadLeft(COL_TIME) + 
                "Spese Rif.".PadLeft(COL_SPESE) +
                "Spese non rif.".PadLeft(COL_SPESE) +
                "Costi".PadLeft(COL_COSTI) +
                "Ricavi".PadLeft(COL_RICAVI);
      }

      public static string GetHeader1(string pText)
      {
        // Pads the group title with dashes to the full group width. "Stimato" becomes "Stimato"
        // followed by 44 dashes.
        return pText.PadRight(COL_TIME + COL_SPESE + COL_SPESE + COL_COSTI + COL_RICAVI, '-');
      }

      /// <summary>
      /// Restituisce un clone dell'oggetto
      /// </summary>
      public Valori Clone()
      {
        // A shallow copy is enough here, because every field is a value type.
        Valori v = (Valori)this.MemberwiseClone();
        return v;
      }
    }

    public CalcoloMovimentiVal Clone()
    {
      CalcoloMovimentiVal mc = new CalcoloMovimentiVal();
      // Makes a deep copy by writing the object to memory with BinaryFormatter and reading it
      // back. Every object it reaches must be [Serializable], or Serialize throws. For a
      // CalcoloMovimenti instance, the copy has the derived type and includes
      // DatiEconomiciOperatore.
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      System.IO.MemoryStream stream = new System.IO.MemoryStream();
      formatter.Serialize(stream, this);
      stream.Flush( );
      // The position must go back to the start, or Deserialize would read from the end of the
      // stream.
      stream.Position = 0;
      mc = (CalcoloMovimentiVal)formatter.Deserialize(stream);
      return mc;
    }
  }


  [Serializable()]
  public class CalcoloMovimenti : CalcoloMovimentiVal
  {
    /// <summary>
    /// GetHeader pads each column to its width plus 1 to match the space that ToString writes
    /// before each field.
    /// </summary>
    private const int COL_ID     = 6;
    private const int COL_TIPOTARIFFA = 10;
    private const int COL_TIPO     = 2;
    private const int COL_TIPOCALCOLO = 15;
    private const int COL_PRESTAZIONE = 6;
    private const int COL_USERNAME = 30;

    /// <summary>
    /// -1 is the Id when the parameterless constructor is used.
    /// </summary>
    public int Id = -1;
    public DateTime             Date;
    public Prestazione.TipoTariffaEnum TipoTariffa;
    public Movimento.TipoCalcoloEnum TipoCalcolo;
    public string               Tipo;
    public string               Username;
    public string               Prestazione;
    
    private DatiEconomiciOperatoreBase _datieco = null;

    /// <summary>
    /// Costruttore
    /// </summary>
    public CalcoloMovimenti() {}

    /// <summary>
    /// Costruttore
    /// </summary>
    /// <param name="pId">ID del movimento di riferimento</param>
    public CalcoloMovimenti(int pId)
    {
      this.Id = pId;
    }

    /// <summary>
    /// Dati economici dell'operatore
    /// </summary>
    public DatiEconomiciOperatoreBase DatiEconomiciOperatore
    {
      get { return this._datieco; }
      set { this._datieco = value; }
    }

    /// <summary>
    /// Calcolo dell'utile
    /// </summary>
    public decimal Utile
    {
      // Uses only the actual values: revenue minus costs minus non-chargeable expenses. For
      // example, 1000 - 600 - 50 = 350. Chargeable expenses are not subtracted.
      get { return this.Consuntivo.Ricavi - this.Consuntivo.Costi - this.Consuntivo.ExpenseNotChargeable; }
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      try
      {
        // The date is always 10 characters, which matches the 10 + 1 width GetHeader gives it.
        // Null text fields are printed as blank padding.
        sb.Append(this.Id.ToString().PadRight(COL_ID));
        sb.Append(" " + this.Date.ToString("dd/MM/yyyy"));
        sb.Append(" " + (this.Tipo != null ? this.Tipo : String.Empty).PadRight(COL_TIPO));
        sb.Append(" " + (this.Username != null ? this.Username : String.Empty).PadRight(COL_USERNAME));
        sb.Append(" " + (this.Prestazione != null ? this.Prestazione : String.Empty).PadRight(COL_PRESTAZIONE));
        sb.Append(" " + this.TipoTariffa.ToString().PadRight(COL_TIPOTARIFFA));
        sb.Append(" " + this.TipoCalcolo.ToString().PadRight(COL_TIPOCALCOLO));
        // Only the estimated and actual groups are printed, matching the two groups in the
        // headers. Parcellato does not appear in the row.
        sb.Append(this.Stimato.ToString() + this.Consuntivo.ToString());

        if (this._datieco != null)
        {
          sb.Append(" ");
          sb.Append(this._datieco.ToString());
        }
      }
      catch (Exception ex)
      {
        // Any failure is logged through a trace context, and the text built so far is returned, so
        // ToString never throws.
        using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
        {
          tc.TraceError(ex);
        }
      }
      return sb.ToString();
    }

    public static string GetHeader1()
    {
      StringBuilder sb = new StringBuilder();
      // The first line leaves the identity columns blank and places the dashed group titles above
      // the value columns.
      sb.Append(GetHeader("", "", "", "", "", "", ""));
      sb.Append(CalcoloMovimentiVal.Valori.GetHeader1("Stimato"));
      sb.Append(CalcoloMovimentiVal.Valori.GetHeader1("Consuntivo"));
      return sb.ToString();
    }

    public static string GetHeader2()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(GetHeader("ID", "Data", "Tp", "Operatore", "Prest", "Tariffa", "Tipo calcolo"));
      sb.Append(CalcoloMovimentiVal.Valori.GetHeader2());
      sb.Append(CalcoloMovimentiVal.Valori.GetHeader2());
      return sb.ToString();
    }

    private static string GetHeader(string pId, string pData, string pTp, string pUsername, string pPrest, string pTariffa, string pTipoCalc)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(pId.PadRight(COL_ID + 1));
      sb.Append(pData.PadRight(10 + 1));
      sb.Append(pTp.PadRight(COL_TIPO + 1));
      sb.Append(pUsername.PadRight(COL_USERNAME + 1));
      sb.Append(pPrest.PadRight(COL_PRESTAZIONE + 1));
      sb.Append(pTariffa.ToString().PadRight(COL_TIPOTARIFFA + 1));
      // 16 is COL_TIPOCALCOLO plus the one-space separator.
      sb.Append(pTipoCalc.ToString().PadRight(16));
      return sb.ToString();
    }
  }

  /// <summary>
  /// Movimenti relativi alle pratiche parcellate
  /// </summary>
  [Serializable()]
  public class MovimentiParcellati
  {
    /// <summary>
    /// PRO FORMA : ArrayList di MovimentoEx
    /// </summary>
    public ArrayList ProForma = new ArrayList();
    /// <summary>
    /// REALE : ArrayList di MovimentoEx
    /// </summary>
    public ArrayList Reale = new ArrayList();
  }
}
