/*
 * One imported section: its source file, preview id and label, destination table and key fields,
 * the column holding the subject type, the section data as a DataTable, a date range, errors, and
 * a result code with its message. It is IDisposable, so the owner should dispose it after using
 * Table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
  public interface ICustomerDataSheetExtractResult : IDisposable
  {
    DateTime Date { get; set; }

    /// <summary>
    /// Codice di risultato: negativo in caso di errore. 
    /// </summary>
    int ResultCode { get; set; }

    string ResultMessage { get; set; }

    string BilligAppLog { get; }
    /// <summary>
    /// File intero sorgente dell'import dati
    /// </summary>
    string SourceFile { get; }
    /// <summary>
    /// è l'id con cui la sezione comparirà nella preview
    /// </summary>
    string Name { get; }
    /// <summary>
    /// nome della tabella di destinazione. Utilizzabile dalla logica che propone la cancellazione delle sezioni pre-operazione (funzionalità ereditato)
    /// </summary>
    string DBTableName { get; }
    /// <summary>
    /// nome da mostrare all'interno del cnfigurazione preview
    /// </summary>
    string Description { get; }
    /// <summary>
    /// contenuto della sezione in forma di tabella
    /// </summary>
    DataTable Table { get; set; }
    
    /// <summary>
    /// DateFrom and DateTo are not nullable, so every section reports both ends of its range.
    /// </summary>
    DateTime DateFrom { get; }

    DateTime DateTo { get; }

     /// <summary>
    /// Sezione come letta dal comandificio di sistema ES 20030
    /// </summary>
    string Sezione { get; }

    /// <summary>
    /// Nome della colonna della tabella di destinazione che normalmente contiene 
    /// la tipologia del soggetto importato
    /// </summary>
    string CustomerColumnName { get;}

    List<string> UcKeyFields { get; }

    string CustomerSubjectTypeAndCode { get;}

    System.Collections.ArrayList Errors { get;}

    /// <summary>
    /// Tells whether the import table is still updated when errors are present.
    /// </summary>
    bool UpdateImportTableIfErrors { get;}
  }
}
