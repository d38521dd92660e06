/*
 * Exposes a document's lock through the writable lock fields interface.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IDocumentPropertyLock
    {
        IDocumentPropertyLockFields Lock { get; }
    }
}
