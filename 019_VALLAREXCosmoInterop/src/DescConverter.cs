/*
 * Delegate that maps one description string to another, so callers can plug in a conversion.
 */
namespace VALLAREX.Cosmo.Interop
{
  public delegate string DescConverter(string pDescrizione);
}
