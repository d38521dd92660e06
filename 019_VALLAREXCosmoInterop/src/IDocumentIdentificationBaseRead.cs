/*
 * Read-only document id that all the document identification interfaces here build on.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia in read only per l'identificazione base del documento
    /// </summary>
    public interface IDocumentIdentificationBaseRead
    {
        int IdDocumento { get; }
    }
}
