/*
 * Result of the date-limit check exposed by IStudioPreferencesAndCapabilities.DatesCheck: either a
 * date limit exists or there are none.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum DatesCheckStatus
  {
    ExistDateLimit,
    NoLimits
  }
}
