namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Tipi di azione di import dello show
  /// </summary>
  public enum DoDSSyncIfRequiredResponse
  {
    /// <summary>
    /// Se non se ne richiede l'esecuzione
    /// </summary>
    NotRequired = 0,
    /// <summary>
    /// Se risulta già essere in corso di esecuzione
    /// </summary>
    RunningInOtherSession = 1,
    /// <summary>
    /// Terminato con successo
    /// </summary>
    Done = 2
  }
}
