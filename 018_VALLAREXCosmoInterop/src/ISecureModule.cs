/*
 * Plain interface for a module unlocked with a KeyCollection.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface ISecureModule
    {
        bool IsUnlocked { get; }

        void Unlock(KeyCollection pKeys);
    }//fine dell'interfaccia ISecureModule
}
