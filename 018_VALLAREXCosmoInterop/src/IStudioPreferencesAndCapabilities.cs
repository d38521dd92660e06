/*
 * Contract returning a studio's preference and capability settings by id.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStudioPreferencesAndCapabilities
    {
        StudioPreferencesAncCapabilitiesSettings GetStudioPreferencesAndCapabilties(string pIdStudio);
    }
}
