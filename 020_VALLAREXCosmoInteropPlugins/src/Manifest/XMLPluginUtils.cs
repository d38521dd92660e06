/*
 * Reads the registered plugin manifest path for a configuration from the SuiteExtensions key under
 * HKEY_LOCAL_MACHINE. The value name is the one PluginInstancesProvider derives from the
 * configuration name, which is also the value RegisterPluginsOnRegistry writes.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Manifest
{
    using System.IO;

    using Microsoft.Win32;

    internal static class XMLPluginUtils
    {
        /// <summary>
        /// Returns null when the key or the value is missing, meaning nothing is registered. A
        /// registered path whose file no longer exists throws instead, with a message naming the
        /// registry value to delete or rename.
        /// </summary>
        internal static string GetPath(string pConfiguration)
        {
            string m_XMLPath = null;

            RegistryKey lCUKey = Registry.LocalMachine;
            // The key is opened without write access, which is enough for reading the value.
            RegistryKey lCUKeySoftware = lCUKey.OpenSubKey(@"Software\Example Vendor\SuiteExtensions");

            if (lCUKeySoftware == null)

                return null;

            string l_PLUGINMANIFESTPATHKey = PluginInstancesProvider.PluginManifestPathKeyFromConfigurationNaMe(pConfiguration);
            object lKeyValue = lCUKeySoftware.GetValue(l_PLUGINMANIFESTPATHKey);

            if (lKeyValue == null)

                return null;
            
            m_XMLPath = lKeyValue.ToString();

            if (!File.Exists(m_XMLPath))

                throw new System.Exception("Il file Manifest del Plugin ("+ m_XMLPath +  ") non esiste. Se si volesse rimuovere il motore del plugin cancellare o rinominare la chiave Software\\Example Vendor\\SuiteExtensions/" + PluginInstancesProvider.PluginManifestPathKeyFromConfigurationNaMe(pConfiguration));

            return m_XMLPath;
        }
    }
} 
