/*
 * Read-only access to a document's lock fields, the counterpart of IDocumentPropertyLock.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IDocumentPropertyLockRead
    {
        IDocumentPropertyLockFieldsRead Lock { get; }
    }
}
