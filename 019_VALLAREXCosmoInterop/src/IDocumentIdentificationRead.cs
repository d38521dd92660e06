/*
 * Read-only document identification: studio, language, type, type detail and name over the base
 * id, plus Clone. IDocumentPropertyRead also declares Clone, so one public Clone in an
 * implementation satisfies both.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per l'identificazione del documento in sola lettura
    /// </summary>
    public interface IDocumentIdentificationRead: IDocumentIdentificationBaseRead
    {
        string IdStudio { get; }

        string LanguageId { get; }

        DocumentTypeEnum TipoDocumento { get; }

        DocumentTypeDetailEnum TipoDocumentoDetail { get; }

        /// <summary>
        /// Nome file nas senza estensione (campo char nr 255 nel master della tabella documento)
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Clone del documento
        /// </summary>
        /// <returns></returns>
        object Clone();
    }
}
