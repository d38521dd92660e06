/*
 * Static access point for product configuration and server facts. Setting lookups and path
 * resolution go through VALLAREXConfigStorage.GetParameter, keyed by the product configuration
 * name from SystemParameters and by the section and key constants defined here. Server presence
 * depends on whether a Server/Path "default" entry exists. GetServerPresence also compares the
 * local machine name with the server name reported by ISystemServices. That service object and the
 * two operating-system answers are fetched on first use and kept in static fields, so later calls
 * in the same process reuse them and never refresh them.
 */
using System;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Configuration;
using VALLAREX.Utils;
using VALLAREX.Strutturale.Folder;
using System.IO;
using VALLAREX.Utils.DTConfig;
using VALLAREX.Utils.DTConfig.Net;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Computer;

namespace VALLAREX.Cosmo.Runtime
{
    public class ConfigManager
    {
        #region Costanti

        public const string PRODBEHAVIOR_INTEGRATED_JALDAREL = "BPOINT";
        public const string PRODBEHAVIOR_INTEGRATED_GALLEVEX = "CENTRIC";
        public const string PLUGINSRVIMAGE = "pluginsrvimage_saas";
        public const string DSSRVIMAGE = "dssrvimage_saas";
        public const string COBOLSRVIMAGE = "cobolsrvimage_saas";
        public const string CONFIG_SEZIONE_CLIENT = "Client";
        public const string CONFIG_SEZIONE_SERVER = "Server";
        /// <summary>
        /// CONFIG_CHIAVE_PATHCLIENT and CONFIG_CHIAVE_PATHSERVER share the key text "Path". Client
        /// and server paths are told apart only by the section constant passed alongside them.
        /// </summary>
        public const string CONFIG_CHIAVE_PATHCOSMO = "PathCosmo";
        public const string CONFIG_CHIAVE_PATHCLIENT = "Path";
        public const string CONFIG_CHIAVE_PATHSERVER = "Path";
        public const string CONFIG_CHIAVE_SETUP = "Setup";
        public const string CONFIG_CHIAVE_SERVERTYPE = "servertype";
        public const string CONFIG_CHIAVE_SETTINGS = "Settings";
        public const string CONFIG_CHIAVE_PROTECTION = "protection";
        public const string CONFIG_CHIAVE_ENABLEUSERPROCESS = "enableuserprocess";

        #endregion 

        #region Globale

        /// <summary>
        /// These four properties return the same strings as the matching ClientPathAndPluginInfo
        /// constants; changing one set without the other makes them disagree.
        /// </summary>
        public static string PATH_CLIENTINITDATA_DS
        {
            get
            {
                return "clientsaas\\initdata";
            }
        }

        public static string PATH_CLIENTSTART_DS
        {
            get
            {
                return "startsaas";
            }
        }

        public static string PATH_CLIENTBIN_DS
        {
            get
            {
                return "clientsaas\\bin";
            }
        }

        public static string PATH_CLIENTDOC_DS
        {
            get
            {
                return "clientsaas\\doc";
            }
        }

        //Variabili globali
        private static string loginMode;

        /// <summary>
        /// Plain static storage with no validation; it stays null until some caller assigns it, and
        /// every reader in the process sees the last value written.
        /// </summary>
        public static string LOGIN_TYPE
        {
            get { return loginMode; }
            set { loginMode = value; }
        }

        /// <summary>
        /// Returns a Client/Settings attribute read with PARAMETER_TYPE.CLIENT, falling back to
        /// defaultValue and converted to the requested type; GetSClientSettings differs only in
        /// reading the SYSTEM parameter type.
        /// </summary>
        public static Object GetCClientSettings(string attributeName, Object defaultValue, Type returned)
        {
            return VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_CLIENT, CONFIG_CHIAVE_SETTINGS, attributeName, defaultValue, VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, returned);
        }

        public static Object GetSClientSettings(string attributeName, Object defaultValue, Type returned)
        {
            return VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_CLIENT, CONFIG_CHIAVE_SETTINGS, attributeName, defaultValue, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, returned);
        }

        /// <summary>
        /// Resolves the root path from the "default" attribute of Client/Path, then of Server/Path,
        /// and throws when neither is configured, so callers never receive the sentinel text.
        /// </summary>
        public static string PathRootBPoint
        {
            get
            {
                string result = string.Empty;
                // "__default_value__" is passed as the default so that a missing entry can be told
                // apart from a configured value, including an empty one.
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, CONFIG_SEZIONE_CLIENT, CONFIG_CHIAVE_PATHCLIENT, "default", "__default_value__",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref result);
                if (result == "__default_value__")
                {
                    // Fallback: a machine with only a server entry still resolves a root path,
                    // taken from Server/Path.
                    VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, ConfigManager.CONFIG_SEZIONE_SERVER, CONFIG_CHIAVE_PATHSERVER, "default", "__default_value__",
                                                  VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref result);
                
                    // Reached only when both lookups returned the sentinel; the thrown message
                    // carries the product configuration name to help locate the missing entry.
                    if (result == "__default_value__")
                        throw new Exception(Locale.WKICOSMORUNTIME_GLOB_ERRREADFILECONFIG + "\n" + Locale.WKICOSMORUNTIME_GLOB_PRODOTTO + ": " + ConfigManager.ProductConfig + "\n" + Locale.WKICOSMORUNTIME_GLOB_SEZIONE + ": Client" + "\n" + Locale.WKICOSMORUNTIME_GLOB_CHIAVE + ": Path");
                }
                
                return result;
            }
        }

        /// <summary>
        /// Name and behaviour are both looked up per client configuration name through
        /// SystemParameters, while ProductConfig below takes no argument.
        /// </summary>
        public static string ProductName
        {
            get 
	        {
                string result = SystemParameters.PRODUCT_NAME(ClientPluginInstancesProvider.ClientConfigurationName);
		        return result;
	        }
        }

        public static string ProductConfig
        {
            get
            {
                return SystemParameters.PRODUCT_CONFIG;
            }
        }

        public static string ProductBehaviour
        {
            get 
	        {
                string result = SystemParameters.PRODUCT_BEHAVIOUR(ClientPluginInstancesProvider.ClientConfigurationName);
		            return result;
	        }
        }

        /// <summary>
        /// True whenever a Server/Path "default" entry exists, whatever machine this code runs on;
        /// the same sentinel comparison as in PathRootBPoint decides the result.
        /// </summary>
        public static bool GetAnyServerPresence()
        {
            string path = string.Empty;

            VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, CONFIG_SEZIONE_SERVER, CONFIG_CHIAVE_PATHSERVER, "default", "__default_value__",
                                             VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref path);

            return path != "__default_value__";
        }

        /// <summary>
        /// Stricter than GetAnyServerPresence: the server entry must exist and this machine must be
        /// the configured server.
        /// </summary>
        public static bool GetServerPresence()
        {
            string path = string.Empty;

            VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, CONFIG_SEZIONE_SERVER, CONFIG_CHIAVE_PATHSERVER, "default", "__default_value__",
                                             VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref path);

            if (path == "__default_value__")
                return false;

            // Plain string equality, so the comparison is case-sensitive; e.g. "SRV01" against
            // "srv01" yields false.
            string sMachineName = Environment.MachineName;
            return sMachineName == GetBpointServerName();
        }

        /// <summary>
        /// Null means "not asked yet"; after the first successful call the cached family is
        /// returned without contacting ISystemServices again.
        /// </summary>
        private static VALLAREX.Utils.Computer.OperatingSystemFamily? ms_BPointServerOperatingSystem = null;

        /// <summary>
        /// If the service call throws, nothing is cached and the next call asks again.
        /// </summary>
        public static VALLAREX.Utils.Computer.OperatingSystemFamily GetBPointServerOperatingSystem()
        {
            if(ms_BPointServerOperatingSystem.HasValue == false)
                ms_BPointServerOperatingSystem = pfGetISystemServices().GetBPointServerOperatingSystem();
            return ms_BPointServerOperatingSystem.Value;
        }

        private static VALLAREX.Utils.Computer.OperatingSystemFamily? ms_CobolServerOperatingSystem = null;

        public static VALLAREX.Utils.Computer.OperatingSystemFamily GetCobolServerOperatingSystem()
        {
            if(ms_CobolServerOperatingSystem.HasValue == false)
                ms_CobolServerOperatingSystem = pfGetISystemServices().GetCobolServerOperatingSystem();
            return ms_CobolServerOperatingSystem.Value;
        }
        /// <summary>
        /// Lazily created service instance shared by the operating-system getters and
        /// GetBpointServerName.
        /// </summary>
        private static VALLAREX.Cosmo.Interop.ISystemServices _systemSrv = null;

        private static VALLAREX.Cosmo.Interop.ISystemServices pfGetISystemServices()
        {
            if (ConfigManager._systemSrv == null)
            {
                // The instance is obtained by interface type through DynaCaller and cast to
                // ISystemServices; it is created only while the field is still null.
                ConfigManager._systemSrv = (VALLAREX.Cosmo.Interop.ISystemServices)DynaCaller.Invoke(typeof(VALLAREX.Cosmo.Interop.ISystemServices));
            }
            return ConfigManager._systemSrv;
        }
        /// <summary>
        /// Not cached: each call asks the service again, so GetServerPresence reflects the current
        /// answer.
        /// </summary>
        public static string GetBpointServerName()
        {
            return pfGetISystemServices().GetBpointServerName();
        }

        #endregion
    }
}
