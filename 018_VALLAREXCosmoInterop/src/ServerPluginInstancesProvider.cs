/*
 * Gives server code its plugin provider, configured under a name built from SaaSConfig.
 */
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    public static class ServerPluginInstancesProvider
    {
        public static IPluginInstancesProvider ConfiguredProvider => PluginInstancesProvider.ConfiguredProvider(ServerConfigurationName);

        public static string ServerConfigurationName
        {
            get
            {
                // With a config set to "x", the name is "_x"; with none, it is the empty string.
                if (SaaSConfig.HasConfigSet)
                {
                    return "_" + SaaSConfig.Config;
                }
                return "";
            }
        }
    }
}
