/*
 * Subscriber contract for one layer, notified while a studio is being created and after it is
 * created.
 */
using VALLAREX.Cosmo.Interop.Plugins.Manifest;

namespace VALLAREX.Cosmo.Interop.Plugins.StudioEvents
{
    public interface IWKStudioEventsSubscriber
    {
        LayerType LayerType { get; set; }
        void StudioCreated(StudioCreatedInfo studioCreatedInfo);

        void StudioCreating(StudioCreatingInfo studioCreatingInfo);
    }
}
