/*
 * Read-only database path and file name of a document; IDocumentPathProperty adds the setters.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per la gestione delle informazioni del percorso del file nel database
    /// </summary>
    public interface IDocumentPathPropertyRead
    {
        string PathDb { get; }

        string FileName { get; }
    }
}
