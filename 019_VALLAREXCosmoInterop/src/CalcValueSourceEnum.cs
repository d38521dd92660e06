/*
 * Origin of a value entered in a DecimalAmount cell. undefined has the value 0, so a field left at
 * its default reads as undefined.
 */
namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Identificativi dell'origine del dato immesso in una cella di tipo DecimalAmount
  /// </summary>
  public enum CalcValueSourceEnum
  {
    /// <summary>
    ///  utente
    /// </summary>
    user = 1,
    /// <summary>
    /// importato da tabella listini
    /// </summary>
    pricelist = 2,
    /// <summary>
    /// importato da listini wk
    /// </summary>
    operatorED = 3,
    undefined = 0
  }
}
