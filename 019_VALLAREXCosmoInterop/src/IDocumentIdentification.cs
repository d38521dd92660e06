/*
 * Writable document identification, which adds setters for studio, language, type, type detail and
 * name over the document id. It inherits both IDocumentIdentificationBase and its read view, so
 * IdDocumento is declared once read-only and once settable.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per l'identificazione del documento
    /// </summary>
    public interface IDocumentIdentification : IDocumentIdentificationBase, IDocumentIdentificationBaseRead
    {
        string IdStudio { get; set; }

        string LanguageId { get; set; }

        DocumentTypeEnum TipoDocumento { get; set; }

        DocumentTypeDetailEnum TipoDocumentoDetail { get; set; }

        /// <summary>
        /// Nome file nas senza estensione (campo char nr 255 nel master della tabella documento)
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Clone del documento
        /// </summary>
        /// <returns></returns>
        object Clone();
    }
}
