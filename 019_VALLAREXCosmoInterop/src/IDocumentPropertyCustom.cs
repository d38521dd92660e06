/*
 * Writable custom properties of a document: description, multilingual group, usage, archiving,
 * history and publication dates, archive document id and archive version. They are redeclared with
 * setters over IDocumentPropertyCustomRead. IDocumentProperties inherits this interface.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per gestire le proprieta custom del documento
    /// </summary>
    public interface IDocumentPropertyCustom : IDocumentPropertyCustomRead
    {
        /// <summary>
        /// Descrizione documento
        /// </summary>
        string Descrizione { get; set; }

        /// <summary>
        /// Codice gruppo per le versione multilingua
        /// </summary>
        Nullable<int> Group { get; set; }

        /// <summary>
        /// Indica se il documento viene usato per agendare una pratica/attivita o un lavoro
        /// </summary>
        DocumentUsageEnum GlobalUsage { get; set; }

        

        /// <summary>
        /// The three dates are non-nullable DateTime values, so each always holds a value, and an
        /// unassigned one reads as default(DateTime).
        /// </summary>
        DateTime DataArchiviazione { get; set; }

        DateTime DataStoricizzazione { get; set; }

        DateTime DataPubblicazione { get; set; }

        int IdDocumentoArchivio { get; set; }

        /// <summary>
        /// Versione archivio
        /// </summary>
        Nullable<int> VersioneArchivio { get; set; }
    }
}
