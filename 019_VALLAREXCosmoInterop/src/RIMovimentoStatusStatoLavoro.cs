/*
 * Defines result items about task and practice progress. Two RIMovimentoStatus subclasses register
 * under their own keys. The task-status one also carries the action names and error codes it can
 * report. A separate result item holds an optional check code, wrapped in NullableInt inside the
 * shared Data dictionary.
 */
using System;

using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class RIMovimentoStatusStatoLavoro : RIMovimentoStatus
  {
    public const string KEY = "StatusUpdate";

    public const string ACTION_UPDATELAVORO_OPEN      = "UpdateLavoroOpen";
    public const string ACTION_UPDATELAVORO_CLOSE     = "UpdateLavoroClose";
    public const string ACTION_UPDATELAVORO_UPDATE    = "UpdateLavoroUpdate";
    public const string ACTION_UPDATEATTIVITA         = "UpdateAttivita";
    public const string ACTION_CHIUSURAATTIVITA       = "ChiusuraAttivita";
    public const string ACTION_CHIUSURAPRATICA        = "ChiusuraPratica";

    /// <summary>
    /// These codes are negative. The CHECK_ codes in ResultItemCheckMovimenti are positive.
    /// </summary>
    public const int ERR_LAVORO_CHIUSO = -11;
    public const int ERR_LAVORO_CHIUSURA_LAVORO = -12;

    public RIMovimentoStatusStatoLavoro () : base(KEY) {}
  }

  [Serializable()]
  public class RIMovimentoStatusAvanzamentoPratica : RIMovimentoStatus
  {
    public const string KEY = "UpdateAvanzamentoPratica";

    public RIMovimentoStatusAvanzamentoPratica () : base(KEY) {}
  }


  [Serializable()]
  public class ResultItemCheckMovimenti : ResultItem
  {
    public const int CHECK_LAVORO_CHIUSO = 223;
    public const int CHECK_LAVORO_CHIUSO_MODIFICADATA = 224;

    string CHECK = "check";

    public System.Nullable<int> CheckResult
    {
      get
      {
        // Unwraps the stored NullableInt, and returns null if the key is missing.
        if (this.Data.ContainsKey(CHECK))
          return ((NullableInt)Data[CHECK]).Get();
        return null;
      }
      set
      {
        Data.Remove(CHECK);
        // Even a null value is stored wrapped in a NullableInt, so the getter's cast always finds
        // that type.
        Data.Add(CHECK, new NullableInt(value));
      }
    }
    
    public ResultItemCheckMovimenti() 
    {
      // The entry is created empty here, so CheckResult reads a wrapper from the start.
      Data.Add(CHECK, new NullableInt());
    }
    
  }
}
