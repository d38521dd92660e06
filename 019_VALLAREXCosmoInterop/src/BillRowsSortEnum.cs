/*
 * Sort orders for bill rows, from no sorting to progressively finer groupings that start with the
 * practice.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum BillRowsSortEnum { nosort, practice, practiceTypeCalctype, practiceActivityTaskServicecodeTypeCalctype, practiceActivityServiceCodeTypeCalctype, practiceServiceCodeTypeCalctype }
}
