/*
 * Reports the outcome of two permission checks, one on an invoice issuer and one on a practice,
 * together with the issuer and practice id they refer to, and formats them on one line.
 */
using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// CheckPermissionResult
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.CheckPermission"/>
  [Serializable]
  public class CheckPermissionResult
  {
    #region constant

    /// <summary>
    /// Both enums start with undefined = 0, so a new instance reports undefined for both checks
    /// until they are assigned.
    /// </summary>
    public enum InvoiceIssuerCheckEnum
    {
      undefined = 0
      , ok = 1
      , notAssigned = 2
      , outOfDateLimits = 3
      , disabled = 4
    }

    public enum PracticeCheckEnum
    {
      undefined = 0
      , ok = 1
      , notAssigned = 2
    }
    #endregion

    #region variable

    public InvoiceIssuerCheckEnum InvoiceIssuerCheck;
	  public PracticeCheckEnum PracticeCheck;
    public string InvoiceIssuer;
    public int PracticeId;
    #endregion

    #region override method

    /// <summary>
    /// ToString
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // Enum values print by name, e.g. "InvoiceIssuerCheck = ok", and a null InvoiceIssuer prints
      // as nothing.
      sb.Append(
        "InvoiceIssuer = " + InvoiceIssuer
        + " ,PracticeId = " + PracticeId
        + " ,InvoiceIssuerCheck = " + InvoiceIssuerCheck.ToString()
        + " ,PracticeCheck= " + PracticeCheck.ToString()
      );
      return sb.ToString();
    }

    #endregion
  }
}
