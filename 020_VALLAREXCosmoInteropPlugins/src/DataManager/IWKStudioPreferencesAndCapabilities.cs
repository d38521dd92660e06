namespace VALLAREX.Cosmo.Interop.Plugins.DataManager
{
    /// <summary>
    /// When called the interface must provide a key value collection of UserSettings and Capabilities. Insteanded the
    /// COSMO PlugIn Manager does not apply the response to IDb it pass it to the Server COSMO engine so the componet is not dependend
    /// from IDB structure
    /// </summary>
    public interface IWKStudioPreferencesAndCapabilities
    {
        /// <summary>
        /// Returns the preferences and capabilities of one studio. The result is passed on to the
        /// server engine and not written to the database.
        /// </summary>
        WKStudioPreferencesAncCapabilitiesSettings GetStudioPreferencesAndCapabilties(string IdStudio);

    }
}
