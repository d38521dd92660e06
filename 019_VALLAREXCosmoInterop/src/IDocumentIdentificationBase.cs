/*
 * Adds a setter to the read-only document id, which gives the smallest writable document key.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per l'identificazione del documento base
    /// </summary>
    public interface IDocumentIdentificationBase: IDocumentIdentificationBaseRead
    {
        int IdDocumento { get; set; }
    }
}
