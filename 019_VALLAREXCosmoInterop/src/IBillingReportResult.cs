/*
 * Top-level report result: a list of entry results, each with its own tables.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
  public interface IBillingReportResult
  {   

    /// <summary>
    /// import di risultati
    /// </summary>
    List<IBillingReportResultII> Results { get; }   
  }
}
