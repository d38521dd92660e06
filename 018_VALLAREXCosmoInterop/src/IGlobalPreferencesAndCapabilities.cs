/*
 * Interface with one parameterless method that returns a GlobalPreferencesAncCapabilitiesSettings
 * object.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IGlobalPreferencesAndCapabilities
    {
        GlobalPreferencesAncCapabilitiesSettings GetGlobalPreferencesAndCapabilities();
    }
}
