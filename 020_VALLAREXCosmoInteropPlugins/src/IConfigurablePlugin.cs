using System.Xml; 

namespace VALLAREX.Cosmo.Interop.Plugins
{
    /// <summary>
    /// This is a plugin that can be configured inside a Manifest document. 
    /// Legacy plugins UI and server does not implement this interface, since they are configured through the legacy INI, temporizers,
    /// sincro present and NOT from the PlugInManager
    /// </summary>
    public interface IConfigurablePlugin
    {
        /// <summary>
        /// Implement this method to configure the plugin (e.g. to access the custom settings inside the manifest).
        /// </summary>
        /// <param name="pConfigurationNode">The whole configuration 'valid' XmlNode of the plugin's plugdll element. If you prefer to check the configuration yourself
        /// throuhg the mainifest.xsd, you must verify:
        /// - first that the pConfigurationNode.LocalName==ConfigurableType-PlugInNode-rootaXMLElement
        /// - second then you should serialize on prepare the inner data (the inner data is considered valid since the parser CANNOT be able to check
        /// the plugDLL's configuration data since is indipendent from the assembly that can be expanded with plugins. </param>
        void Configure(XmlNode pConfigurationNode);
    }
}
