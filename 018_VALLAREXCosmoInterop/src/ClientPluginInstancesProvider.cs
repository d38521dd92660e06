/*
 * Gives client code its plugin provider: each read of ConfiguredProvider asks
 * PluginInstancesProvider for the provider configured under the fixed name "saas_client".
 */
using VALLAREX.Cosmo.Interop.Plugins.Manifest;

namespace VALLAREX.Cosmo.Interop
{
    public static class ClientPluginInstancesProvider
    {
        public const string PATH_CLIENTPLUGIN_DS = "clientsaas\\plugin";

        public static IPluginInstancesProvider ConfiguredProvider
        {
            get
            {
                string confPart = ClientConfigurationName;

                return PluginInstancesProvider.ConfiguredProvider(confPart);
            }
        }

        public static string ClientConfigurationName => "saas_client";
    }
}
