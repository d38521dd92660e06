/*
 * Loads extended info into an entity and saves it back.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo
{
    public interface IExtendedInfoManager
    {
        void Retrieve(IEntityWithExtendedInfo entity);
        void Persist(IEntityWithExtendedInfo entityWithExtendedInfo);
    }
}
