/*
 * Category a diagnostic object reports under; undefined is the default value.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum DiagnosticsCategoryEnum
  {
    undefined,
    studioMasterData,
    generalStatistic,
    studioPractice,
    conversion,
    studioStatistic
  }
}
