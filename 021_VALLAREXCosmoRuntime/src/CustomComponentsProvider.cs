/*
 * Maps a product configuration string such as "CENTRIC", "BPSTUDIO" or "BPOINT" to the feature
 * switches, icon and component type names the runtime should use. Several switches ignore their
 * argument and return a constant. Others compare it by exact, case-sensitive equality and throw
 * ApplicationException for any value outside the recognised set. The integration name and two
 * preference/capability objects, fetched through DynaCaller from IStudioServices, are cached in
 * static fields. The two settings caches share ms_lock with FlushCahedInfo, which nulls them so
 * the next getter call fetches them again.
 */
using System;

using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// Questa classe fornisce impostazioni e tipi di componenti in base alla configurazione del prodotto
    /// </summary>
    public static class CustomComponentsProvider
    {
        /// <summary>
        /// Cached, upper-cased integration name: null means not read yet, while an empty string
        /// means read and found absent.
        /// </summary>
        private static string m_IntegrationName = null;


        public static string IntegrationName
        {
            get
            {
                using (TraceContext trace = new TraceContext())
                {
                    // Only the first access queries the provider; every later access sees a
                    // non-null value, even an empty one, and skips straight to the trace.
                    if (m_IntegrationName == null)
                    {
                        // inizializza
                        m_IntegrationName = ClientPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName;
                        // Storing an empty string instead of null keeps the lazy check above from
                        // asking the provider again on every access when no name is configured.
                        if (m_IntegrationName == null)
                            m_IntegrationName = ""; // inizializza in ogni caso per non rileggere sempre

                        // Upper-casing once lets callers such as GetMainIcon compare against
                        // "CENTRIC" however the manifest spells it, e.g. "Centric" becomes
                        // "CENTRIC".
                        m_IntegrationName = m_IntegrationName.ToUpper();
                    }
                    trace.TraceMessage("m_IntegrationName=" + m_IntegrationName);
                    return m_IntegrationName;
                }
            }
        }

        /// <summary>
        /// icona principale, visualizzata come icona principale dell'applicazione
        /// </summary>
        public static System.Drawing.Icon GetMainIcon()
        {
            // Unlike the other members, the icon choice comes from the manifest integration name
            // and not from a productConfig argument. Any other name, including an empty one, falls
            // through to the bpoint icon.
            if (IntegrationName == "CENTRIC")
                return VALLAREX.Cosmo.Runtime.Images.ipsoasuite;

            return VALLAREX.Cosmo.Runtime.Images.bpoint;
        }

        /// <summary>
        /// indica se va visualizzato lo splash iniziale dell'applicazione
        /// </summary>
        public static bool ShowSplash(string productConfig)
        {
            // The argument is not consulted, so every product shows the splash.
            return true;
        }

        /// <summary>
        /// indica se va visualizzata la funzione di generazione bozza definitiva
        /// </summary>
        public static bool ShowGenerateDefinitiveDraft(string productConfig)
        {
            // Constant for every product, whatever is passed.
            return true;
        }

        /// <summary>
        /// indica se va lavorato con l'approccio "drivenby" o "definedby"
        /// </summary>
        public static bool WorkOnDefined(string productConfig)
        {
            // Exact comparison: "Centric" or null gives false, so only the upper-case value
            // selects the defined-by approach.
            return (productConfig == "CENTRIC");
        }

        /// <summary>
        /// indica se va visualizzata la gestione cassa e banca nella griglia documenti
        /// </summary>
        public static bool GetGestioneCassaBanca(string productConfig)
        {
            // productConfig is ignored; the answer comes from the cached studio settings. The
            // first use therefore triggers the IStudioServices fetch, and after FlushCahedInfo the
            // next call refetches.
            return GetStudioPreferencesAncCapabilitiesSettings().GestioneCassaEnabled;
        }

        /// <summary>
        /// indica se va visualizzata la gestione bozze nella griglia documenti
        /// </summary>
        public static bool GetGestioneBozze(string productConfig)
        {
            // Constant for every product.
            return true;
        }

        /// <summary>
        /// indica se va visualizza la tendina di selezione template
        /// </summary>
        public static bool GetDocumentTemplateSelection(string productConfig)
        {
            // Template selection is off for every product.
            return false;
        }

        /// <summary>
        /// indica se va calcolato l'utilizzo del documento padre spesa in base all'utilizzo del documento figlio padre ricavi
        /// </summary>
        public static bool ManageDocumentUsage(string productConfig)
        {
            // Document usage calculation is off for every product.
            return false;
        }

        /// <summary>
        /// indica se la base dati permette o meno la gestione della compartizione a più livelli
        /// </summary>
        public static bool GetMultilevelDataBank(string productConfig)
        {
            // Only the exact string "BPSTUDIO" returns true; unknown values return false here
            // instead of throwing as GetSistInfoCode does.
            if (productConfig == "BPSTUDIO")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Cache for the global preferences and capabilities; null means not fetched yet, or
        /// cleared by FlushCahedInfo.
        /// </summary>
        private static VALLAREX.Cosmo.Interop.GlobalPreferencesAncCapabilitiesSettings ms_globalPreferencesAncCapabilitiesSettings = null;
        public static VALLAREX.Cosmo.Interop.GlobalPreferencesAncCapabilitiesSettings GetGlobalPreferencesAncCapabilities()
        {
            using (new TraceContext())
            {
                // Double-checked locking: the unlocked test skips the lock once the value is
                // cached. The repeated test inside the lock stops a thread that waited on ms_lock
                // from fetching a second time after another thread stored the result.
                if (ms_globalPreferencesAncCapabilitiesSettings == null)
                {
                    lock (ms_lock)
                    {
                        if (ms_globalPreferencesAncCapabilitiesSettings == null)
                        {
                            // The service instance is resolved through DynaCaller only when a
                            // fetch happens and is not kept after the settings are stored.
                            IStudioServices studioServices = (IStudioServices)DynaCaller.Invoke(typeof(IStudioServices));
                            ms_globalPreferencesAncCapabilitiesSettings = studioServices.GetGlobalPreferencesAndCapabilities();
                        }
                    }
                }
                return ms_globalPreferencesAncCapabilitiesSettings;
            }
        }

        /// <summary>
        /// Cache for the studio preferences and capabilities, filled and cleared the same way as
        /// the global one; GetGestioneCassaBanca reads it.
        /// </summary>
        private static StudioPreferencesAncCapabilitiesSettings ms_StudioPreferencesAncCapabilitiesSettings = null;
        public static StudioPreferencesAncCapabilitiesSettings GetStudioPreferencesAncCapabilitiesSettings()
        {
            using (new TraceContext())
            {
                // Same double-checked pattern as the global settings, guarded by the same ms_lock.
                if (ms_StudioPreferencesAncCapabilitiesSettings == null)
                {
                    lock (ms_lock)
                    {
                        if (ms_StudioPreferencesAncCapabilitiesSettings == null)
                        {
                            IStudioServices studioServices = (IStudioServices)DynaCaller.Invoke(typeof(IStudioServices));
                            ms_StudioPreferencesAncCapabilitiesSettings = studioServices.GetStudioPreferencesAndCapabilities();
                        }
                    }
                }
                return ms_StudioPreferencesAncCapabilitiesSettings;
            }
        }

        /// <summary>
        /// ritorna il nome del definitivo della barmanager
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static string GetBarManagerDefinitionName(string culture)
        {
            // The culture is inserted verbatim, so "it-IT" yields "barmanager.it-IT.xml".
            return string.Format("barmanager.{0}.xml", culture);
        }

        /// <summary>
        /// Nome del processo del task manager
        /// </summary>
        /// <param name="productbehaviour"></param>
        public static string GetProcessName(string productbehaviour)
        {
            // The argument is ignored, and every product reports the same process name.
            return "bpoint";
        }

        /// <summary>
        /// ritorna le informazioni relative ai sistemi contabili
        /// </summary>
        public static VALLAREX.Cosmo.Interop.SistInfoCode GetSistInfoCode(string productConfig)
        {
            // "BPSTUDIO" and "BPOINT" share one accounting system code. Anything else, including
            // null or a lower-case variant, throws.
            if (productConfig == "CENTRIC")
                return VALLAREX.Cosmo.Interop.SistInfoCode.CENTRIC;
            else if (productConfig == "BPSTUDIO"
                || productConfig == "BPOINT")
                return VALLAREX.Cosmo.Interop.SistInfoCode.SISTE;
            else
                throw new System.ApplicationException("Invalid Product config: '" + productConfig + "'");
        }

        /// <summary>
        /// indica se va visualizzato il campo articolo a tariffario o no
        /// </summary>
        public static bool IsItemConfigVisible(string productConfig)
        {
            // Only "BPOINT" shows the tariff item field. The other two known configurations hide
            // it, and unknown ones throw.
            if (productConfig == "CENTRIC"
                || productConfig == "BPSTUDIO")
                return false;
            else if (productConfig == "BPOINT")
                return true;
            else
                throw new System.ApplicationException("Invalid Product config: '" + productConfig + "'");
        }

        /// <summary>
        /// indica se visualizzare il command di "eseguire applicazione esterna"
        /// </summary>
        public static bool ShowVALLAREXRunApplication(string productConfig)
        {
            // Only "BPOINT" gets the command; every other value, known or not, returns false
            // without throwing.
            if (productConfig == "BPOINT")
                return true;
            else
                return false;
        }

        /// <summary>
        /// indica se visualizzare il command di "prodotti grafici"
        /// </summary>
        public static bool ShowVALLAREXRunProdottiGrafici(string productConfig)
        {
            // Same rule as the external-application command: only the exact string "BPOINT" is
            // true.
            if (productConfig == "BPOINT")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds an assembly-qualified type name from namespace prefix, class name and assembly
        /// suffix. For example, "CENTRIC" gives "VALLAREX.Cosmo.Components.CentricStudioManager"
        /// followed by the VALLAREX.Cosmo.Components assembly identity.
        /// </summary>
        public static string GetStudioManagerType(string productConfig)
        {
            if (productConfig == "CENTRIC")
                return _nsVALLAREXCosmoComponents + "CentricStudioManager" + _infoVALLAREXCosmoComponents;
            else if (productConfig == "BPSTUDIO")
                return _nsVALLAREXCosmoComponents + "BPSStudioManager" + _infoVALLAREXCosmoComponents;
            else if (productConfig == "BPOINT")
                return _nsVALLAREXCosmoComponents + "BPointStudioManager" + _infoVALLAREXCosmoComponents;
            else
                throw new System.ApplicationException("Invalid Product config: '" + productConfig + "'");
        }

        /// <summary>
        /// Same three-way mapping as GetStudioManagerType, picking the user manager class for each
        /// product.
        /// </summary>
        public static string GetUserManagerType(string productConfig)
        {
            if (productConfig == "CENTRIC")
                return _nsVALLAREXCosmoComponents + "CentricUserManager" + _infoVALLAREXCosmoComponents;
            else if (productConfig == "BPSTUDIO")
                return _nsVALLAREXCosmoComponents + "BPSUserManager" + _infoVALLAREXCosmoComponents;
            else if (productConfig == "BPOINT")
                return _nsVALLAREXCosmoComponents + "BPointUserManager" + _infoVALLAREXCosmoComponents;
            else
                throw new System.ApplicationException("Invalid Product config: '" + productConfig + "'");
        }

        /// <summary>
        /// "BPSTUDIO" and "BPOINT" share the generic MenuNavigator class; only "CENTRIC" gets its
        /// own.
        /// </summary>
        public static string GetMenuNavigatorType(string productConfig)
        {
            if (productConfig == "CENTRIC")
                return _nsVALLAREXCosmoComponents + "CentricMenuNavigator" + _infoVALLAREXCosmoComponents;
            else if (productConfig == "BPSTUDIO"
                || productConfig == "BPOINT")
                return _nsVALLAREXCosmoComponents + "MenuNavigator" + _infoVALLAREXCosmoComponents;
            else
                throw new System.ApplicationException("Invalid Product config: '" + productConfig + "'");
        }

        /// <summary>
        /// The result is the same for every product. It uses the Report namespace and the
        /// Components.Studio assembly suffix, and productConfig appears only in the exception
        /// message.
        /// </summary>
        public static string GetGestStuReportLavScaStudioDialogType(string productConfig)
        {
            try
            {
                return _nsVALLAREXCosmoComponentsReport + "GestStuReportLavScaStudioDialog" + _infoVALLAREXCosmoComponentsStudio;
            }
            catch (System.Exception)
            {
                throw new System.ApplicationException("Invalid Product config: '" + productConfig + "'");
            }
        }

        /// <summary>
        /// Resets both settings caches under ms_lock, so the reset cannot interleave with a locked
        /// fetch; the next Get call fetches fresh values. The cached integration name is not
        /// cleared here.
        /// </summary>
        public static void FlushCahedInfo()
        {
            lock (ms_lock)
            {
                ms_StudioPreferencesAncCapabilitiesSettings = null;
                ms_globalPreferencesAncCapabilitiesSettings = null;
            }
        }



        /// <summary>
        /// Prefixes and suffixes concatenated around class names by the Get...Type methods. The
        /// suffixes begin with ", " so each result reads as namespace-qualified class, then
        /// assembly identity.
        /// </summary>
        private static string _nsVALLAREXCosmoComponents = "VALLAREX.Cosmo.Components.";
        private static string _nsVALLAREXCosmoComponentsReport = "VALLAREX.Cosmo.Components.Report.";
        private static string _infoVALLAREXCosmoComponents = ", VALLAREX.Cosmo.Components, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null";
        private static string _infoVALLAREXCosmoComponentsStudio = ", VALLAREX.Cosmo.Components.Studio, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null";
        /// <summary>
        /// One lock shared by both settings caches and FlushCahedInfo; m_IntegrationName is not
        /// guarded by it.
        /// </summary>
        private static object ms_lock = new object();
    }
}
