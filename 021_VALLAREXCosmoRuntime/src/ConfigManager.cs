/*
 * Reads product configuration through VALLAREXConfigStorage, and queries remote services whose
 * proxies come from DynaCaller. Settings are looked up by product config name, section, key and
 * attribute, at User or Machine scope. PathRootBPoint tries the client path first, then the server
 * path, and throws if neither is set. LoadDefaultCulture picks a UI culture from the last user who
 * logged in, then from the system services default, then from the current thread. The system
 * services proxy and both server operating systems are cached in static fields by the first caller
 * and reused after that.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using VALLAREX.Utils.Trace;
using VALLAREX.Utils;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Computer;

namespace VALLAREX.Cosmo.Runtime
{
    public class ConfigManager
    {
        public const String PRODBEHAVIOR_INTEGRATED_JALDAREL = "BPOINT";
        public const String PRODBEHAVIOR_INTEGRATED_GALLEVEX = "CENTRIC";
        public const string PLUGINSRVIMAGE = "pluginsrvimage_saas";
        public const string DSSRVIMAGE = "dssrvimage_saas";
        public const string COBOLSRVIMAGE = "cobolsrvimage_saas";

        /// <summary>
        /// Returns the same strings as the matching ClientPathAndPluginInfo constants, rebuilt on
        /// every read; this one yields clientsaas\initdata.
        /// </summary>
        public static string PATH_CLIENTINITDATA_DS
        {
            get
            {
                return "clientsaas" + @"\" + "initdata";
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
                return "clientsaas" + @"\" + "bin";
            }
        }
        public static string PATH_CLIENTDOC_DS
        {
            get
            {
                return "clientsaas" + @"\" + "doc";
            }
        }

        /// <summary>
        /// Section and key names passed to VALLAREXConfigStorage.GetParameter.
        /// CONFIG_CHIAVE_PATHCLIENT and CONFIG_CHIAVE_PATHSERVER both hold "Path" and differ only
        /// by the section they are read under.
        /// </summary>
        public const String CONFIG_SEZIONE_CLIENT = "Client";
        public const String CONFIG_SEZIONE_SERVER = "Server";
        public const String CONFIG_CHIAVE_PATHCOSMO = "PathCosmo";
        public const String CONFIG_CHIAVE_PATHCLIENT = "Path";
        public const String CONFIG_CHIAVE_PATHSERVER = "Path";
        public const String CONFIG_CHIAVE_SETUP = "Setup";
        public const String CONFIG_CHIAVE_SERVERTYPE = "servertype";
        public const String CONFIG_CHIAVE_SETTINGS = "Settings";
        public const String CONFIG_CHIAVE_PROTECTION = "protection";
        public const String CONFIG_CHIAVE_ENABLEUSERPROCESS = "enableuserprocess";

        /// <summary>
        /// Static and shared by the whole process; it stays null until something assigns
        /// LOGIN_TYPE.
        /// </summary>
        private static String loginMode;
        public static String LOGIN_TYPE
        {
            get { return loginMode; }
            set { loginMode = value; }
        }

        /// <summary>
        /// Reads an attribute of Client/Settings at User scope, passing defaultValue and the
        /// requested type through to the storage; GetSClientSettings differs only by using Machine
        /// scope.
        /// </summary>
        public static object GetCClientSettings(String attributeName, object defaultValue, System.Type returned)
        {
            return VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_CLIENT, CONFIG_CHIAVE_SETTINGS, attributeName, defaultValue, VALLAREXConfigStorage.PARAMETER_TYPE.User, returned);
        }
        public static object GetSClientSettings(String attributeName, object defaultValue, System.Type returned)
        {
            return VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_CLIENT, CONFIG_CHIAVE_SETTINGS, attributeName, defaultValue, VALLAREXConfigStorage.PARAMETER_TYPE.Machine, returned);
        }

        /// <summary>
        /// Percorso configurato per il client; in sua assenza quello configurato per il server.
        /// </summary>
        public static String PathRootBPoint
        {
            get
            {
                // The sentinel "__default_value__" is passed as the default so that a missing key
                // can be told apart from a path that is set but empty.
                string PRes = String.Empty;
                VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_CLIENT, CONFIG_CHIAVE_PATHCLIENT, "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.Machine, ref PRes);
                if(PRes == "__default_value__")
                {
                    // Second attempt: the same "Path" key and "default" attribute, read from the
                    // Server section instead of Client.
                    VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_SERVER, CONFIG_CHIAVE_PATHSERVER, "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.Machine, ref PRes);
                    // The message always names the Client section and the Path key, even though
                    // the Server lookup was the last one tried.
                    if (PRes == "__default_value__")
                        throw new Exception(Locale.WKICOSMORUNTIME_GLOB_ERRREADFILECONFIG+"\n"+
                                            Locale.WKICOSMORUNTIME_GLOB_PRODOTTO+": " + ProductConfig + "\n"+
                                            Locale.WKICOSMORUNTIME_GLOB_SEZIONE+": "+CONFIG_SEZIONE_CLIENT+"\n"+
                                            Locale.WKICOSMORUNTIME_GLOB_CHIAVE+": "+CONFIG_CHIAVE_PATHCLIENT);
                }
                return PRes;
            }
        }
        public static String ProductName
        {
            get
            {
                // Resolved from ClientPluginInstancesProvider.ClientConfigurationName on each read
                // and not cached.
                string productfullname = SystemParameters.PRODUCT_NAME(ClientPluginInstancesProvider.ClientConfigurationName);
                return productfullname;
            }
        }
        public static String ProductConfig
        {
            get
            {
                return SystemParameters.PRODUCT_CONFIG;
            }
        }
        public static String ProductBehaviour
        {
            get
            {
                return SystemParameters.PRODUCT_BEHAVIOUR(ClientPluginInstancesProvider.ClientConfigurationName);
            }
        }
        public static void LoadDefaultCulture()
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    // An empty string means no culture chosen yet; each fallback below runs only
                    // while it is still empty.
                    string defaultCulture = String.Empty;

                    // Tenta di ripristinare l'ultima culture utilizzata dall'ultimo utente che accede alla configurazione
                    try
                    {
                        // Recupera il nome dell'ultimo utente e l'ultimo studio in uso
                        string lastUsername = String.Empty, lastStudio = String.Empty;
                        // Both reads use an empty default, so a missing value leaves the string
                        // empty and the user lookup is skipped.
                        VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_CLIENT, "Login", "LastUserName", "", VALLAREXConfigStorage.PARAMETER_TYPE.User, ref lastUsername);                        
                        VALLAREXConfigStorage.GetParameter(ProductConfig, CONFIG_SEZIONE_CLIENT, "Login", "LastTrademark", "", VALLAREXConfigStorage.PARAMETER_TYPE.User, ref lastStudio);

                        // Se ci sono entrambi
                        if (!String.IsNullOrEmpty(lastUsername) && !String.IsNullOrEmpty(lastStudio))
                        {
                            // GetUserFavouriteLanguage traces and rethrows, so a service failure
                            // lands in the catch below rather than reaching the database fallback.
                            string userCulture = GetUserFavouriteLanguage(lastUsername, lastStudio);

                            if (!String.IsNullOrEmpty(userCulture))
                            {
                                defaultCulture = userCulture;
                            }
                        }

                        // Se il metodo sopra ha fallito, ripiega sul database di base
                        if (String.IsNullOrEmpty(defaultCulture))
                        {
                            // Uses the cached ISystemServices proxy from pfGetISystemServices.
                            defaultCulture = pfGetISystemServices().GetDefaultCulture();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failure is traced as a warning, not an error, and the current UI
                        // culture name is used instead, for example "it-IT" on a thread running
                        // with that culture.
                        tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                        defaultCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                    }

                    tc.TraceMessage(String.Format("defaultCulture = '{0}'", defaultCulture));
                    // The culture is applied whichever source supplied it; an exception from this
                    // call is traced and rethrown by the outer catch.
                    LocalizationManager.GetCurrentThreadLocalizationManager().ChangeCulture(defaultCulture);
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }

        private static string GetUserFavouriteLanguage(string lastUsername, string lastStudio)
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    // A new IUserServices proxy is obtained on every call; unlike ISystemServices
                    // it is not cached.
                    IUserServices IUserServices_Stub = (IUserServices)DynaCaller.Invoke(typeof(IUserServices));
                    return IUserServices_Stub.GetUserFavouriteLanguage(lastUsername, lastStudio);
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                } 
            }
        }

        /// <summary>
        /// True whenever the Server section has a Path key, no matter which machine this code runs
        /// on.
        /// </summary>
        public static bool GetAnyServerPresence()
        {
            string PRes = String.Empty;
            VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, ConfigManager.CONFIG_SEZIONE_SERVER, ConfigManager.CONFIG_CHIAVE_PATHSERVER, "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.Machine, ref PRes);
            return PRes != "__default_value__";
        }

        /// <summary>
        /// Stricter than GetAnyServerPresence: the key must exist and this machine's name must
        /// equal the server name returned by the system services.
        /// </summary>
        public static bool GetServerPresence()
        {
            string PRes = String.Empty;
            VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, ConfigManager.CONFIG_SEZIONE_SERVER, ConfigManager.CONFIG_CHIAVE_PATHSERVER, "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.Machine, ref PRes);
            if (PRes == "__default_value__")//non ci sono configurazioni server per il path del bpoint.bid (significa che non sono su un server quindi server non presente)
                return false;

            // The string == operator compares case-sensitively, so "SRV01" and "srv01" count as
            // different machines.
            return Environment.MachineName == ConfigManager.GetBpointServerName();
        }

        /// <summary>
        /// Null means the value has not been fetched yet. After the first successful call the value
        /// is kept for the life of the process, and nothing shown resets it.
        /// </summary>
        private static OperatingSystemFamily? ms_BPointServerOperatingSystem = null;
        private static OperatingSystemFamily? ms_CobolServerOperatingSystem = null;

        public static OperatingSystemFamily GetBPointServerOperatingSystem()
        {            
            if (ms_BPointServerOperatingSystem == null)
                ms_BPointServerOperatingSystem = ((IServerPathInfo)pfGetISystemServices()).GetBPointServerOperatingSystem();

            return ms_BPointServerOperatingSystem.Value;
        }

        public static OperatingSystemFamily GetCobolServerOperatingSystem()
        {
            if (ms_CobolServerOperatingSystem == null)
                ms_CobolServerOperatingSystem = ((IServerPathInfo)pfGetISystemServices()).GetCobolServerOperatingSystem();

            return ms_CobolServerOperatingSystem.Value;
        }

		/// <summary>
		/// A single proxy shared by every method that goes through pfGetISystemServices; it is
		/// created on the first request.
		/// </summary>
		private static ISystemServices _systemSrv = null;

		/// <summary>
		/// Metodo centralizzato per la creazione di una nuova richiesta delle System Services.
		/// </summary>
		private static ISystemServices pfGetISystemServices()
		{
			if (_systemSrv == null)
				_systemSrv = ((ISystemServices)DynaCaller.Invoke(typeof(ISystemServices)));
			return _systemSrv;
        }

        /// <summary>
        /// Not cached: each call makes a new request to the system services.
        /// </summary>
        public static String GetBpointServerName()
        {
            return ((IServerPathInfo)pfGetISystemServices()).GetBpointServerName();
        }
    }
}
