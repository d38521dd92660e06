/*
 * Read-only custom properties of a document: description, multilingual group, usage, archive
 * dates, archive id and archive version. IDocumentPropertyRead combines it with the path,
 * identification and lock read views.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia in sola lettura per gestire le proprieta custom del documento
    /// </summary>
    public interface IDocumentPropertyCustomRead
    {
        /// <summary>
        /// Descrizione documento
        /// </summary>
        string Descrizione { get; }

        /// <summary>
        /// Codice gruppo per le versione multilingua
        /// </summary>
        Nullable<int> Group { get; }

        /// <summary>
        /// Indica se il documento viene usato per agendare una pratica/attivita o un lavoro
        /// </summary>
        DocumentUsageEnum GlobalUsage { get; }

        /// <summary>
        /// Unlike VersioneArchivio and Group, the dates and IdDocumentoArchivio are not nullable,
        /// so their type cannot mark a missing value.
        /// </summary>
        DateTime DataArchiviazione { get; }

        /// <summary>
        /// Versione archivio
        /// </summary>
        Nullable<int> VersioneArchivio { get; }

        DateTime DataStoricizzazione { get; }

        DateTime DataPubblicazione { get; }

        int IdDocumentoArchivio { get; }
    }
}
