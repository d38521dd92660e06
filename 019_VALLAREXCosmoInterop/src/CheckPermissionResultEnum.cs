/*
 * Outcome of a permission check. ok is the default value 0, and each other member names one reason
 * for refusal.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum CheckPermissionResultEnum
  {
    ok,
    notAssignedToPractice,
    disabled,
    outOfDateLimit,
    notAssignedToInvoiceIssuer
  }
}
