/*
 * Subscriber contract for one layer, notified while a user is logging in and after the login.
 */
using VALLAREX.Cosmo.Interop.Plugins.Manifest;

namespace VALLAREX.Cosmo.Interop.Plugins.StudioEvents
{
    public interface IWKUserEventsSubscriber
    {
        LayerType LayerType { get; set; }

        void UserLoggedIn(UserLoggedInInfo userLoggedInInfo);
        void UserLoggingIn(UserLoggingInInfo userLoggingInInfo);
    }
}
