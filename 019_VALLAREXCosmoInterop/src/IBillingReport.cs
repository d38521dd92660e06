/*
 * Report contract for billing plugins: it extracts results for a query, and it reports
 * availability as a number plus an out message.
 */
namespace VALLAREX.Cosmo.Interop
{
  public interface IBillingReport
  {
    IBillingReportResult BillingReportExtract(
      string pIdStudio
      , string pOperatorUsername
      , IBillingReportExtractQuery query
      , SubjectTypeHelper subjectTypeHelper
      , BillingReportExtractParam par);

    int BillingReportAvailability(out string message);
  }
}
