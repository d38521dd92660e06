/*
 * Comparison depth passed to ICustomer.IsEqual, ranging from serial id alone to a complete match.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum CustomerCompareEnum { serialId, subjectTypeandCode, complete }
}
