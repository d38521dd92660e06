/*
 * Two-state marker for a diagnostic finding: still to fix, or fixed.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum DiagnosticsStatus
  {
    ToFix,
    Fixed
  }
}
