/*
 * Subscriber contract for one layer that is given application info at start-up and at shutdown.
 */
using VALLAREX.Cosmo.Interop.Plugins.Manifest;

namespace VALLAREX.Cosmo.Interop.Plugins.AppicationEvents
{
    public interface IWKApplicationEventsSubscriber
    {
        LayerType LayerType { get; set; }

        void StartingUp(ApplicationInfo ApplicationInfo);
        void ShuttingDown(ApplicationInfo ApplicationInfo);
    }
}
