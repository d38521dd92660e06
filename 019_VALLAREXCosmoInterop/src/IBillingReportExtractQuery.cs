/*
 * Read-only filter set for a billing report extract. Nearly every criterion is a plain string, so
 * interpreting the values is left to the implementation. DataDa and DataA are nullable, so either
 * end of the date range can be left open, and RawParam exposes one further raw string.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  public interface IBillingReportExtractQuery
  {   

    /// <summary>
    /// Per selezione dell'oggetto cliente per intero - deprecate: usare IISubjectTypeAndCodeList
    /// </summary>
    ListString IISubjectTypeAndCodeList { get; }
    string EsercizioIVA { get; }
    string EmissioneSu { get; }
    string TipoTabulato { get; }
    string TipoStampa { get; }
    string TipoMovimenti { get; }
    string ModelloStampa { get; }
    string Ordinamento { get; }
    string Clienti { get; }
    string Sezionale { get; }
    string Pratiche { get; }
    string TipoDocumenti { get; }
    string Raggruppamenti { get; }
    string Documenti { get; }
    string Prestazioni { get; }
    string StatoDocumenti { get; }
    string TipoPagamento { get; }
    string Aggregazione { get; }

    DateTime? DataDa { get; }
    DateTime? DataA { get; }
    string EstremiCliente { get; }
    string RawParam { get; }
  }
}
