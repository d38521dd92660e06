/*
 * Kind of draft row; undefined is the default value.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum DraftRowTypeEnum
  {
    undefined,
    movexpense,
    contract,
    contractrow,
    practice
  }
}
