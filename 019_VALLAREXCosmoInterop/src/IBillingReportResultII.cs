/*
 * One report entry: its result tables, a date, the subject type and code, a result code with a
 * message, and the billing application's log text.
 */
using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
  public interface IBillingReportResultII
  {

    /// <summary>
    /// Lista di tabelle di risultati ciascuna con indicazione del titolo 
    /// </summary>
    List<IBillingReportResultItem> Results { get; }

    DateTime Date { get; set; }

    string IISubjectTypeAndCode { get; }
    
    
    /// <summary>
    /// Codice di risultato: negativo in caso di errore. 
    /// </summary>
    int ResultCode { get; set; }

    string ResultMessage { get; set; }
    
    string BilligAppLog { get; }
  }
}
