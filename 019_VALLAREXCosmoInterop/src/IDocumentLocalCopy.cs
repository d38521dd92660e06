/*
 * Writable description of a document's local copy. It gives setters to the download path, source
 * path, local path and local file name of IDocumentLocalCopyRead. LocalFullPath is redeclared
 * without a setter, so callers cannot assign the full path directly; they can only set the parts
 * that sit next to it.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per la gestione delle informazioni della copia locale
    /// </summary>
    public interface IDocumentLocalCopy: IDocumentLocalCopyRead
    {
        /// <summary>
        /// Percorso download documento.
        /// Il motivo per cui è stata utilizzata un'altra proprietà per l'archiviazione temporanea è che 
        /// nelle applicazioni asp.net potremmo dover utilizzure il percorso HttpContext.Current.Server.MapPath()
        /// </summary>
        string LocalDownloadPath { get; set; }
        
        string LocalSourcePath { get; set; }

        /// <summary>
        /// Percorso del file all'interno della directory utente locale
        /// </summary>
        string LocalPath { get; set; }

        /// <summary>
        /// Percorso completo del file
        /// </summary>
        string LocalFullPath { get; }

        /// <summary>
        /// Nome file del documento
        /// </summary>
        string LocalFileName { get; set; }
    }
}
