/*
 * Contract for a plugin that returns the global preferences and capabilities settings.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.DataManager
{
    public interface IWKGlobalPreferencesAndCapabilities
    {
        WKGlobalPreferencesAndCapabilitiesSettings GetWKGlobalPreferencesAndCapabilities();

    }
}
