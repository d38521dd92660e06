/*
 * Turns an XML plugin manifest into live plugin objects. For a configuration name it finds the
 * manifest path, then loads and caches the document. It answers typed requests by selecting an
 * element with XPath, creating the class that element names by reflection, and passing the new
 * object any child configuration element. ConfiguredProvider keeps one provider per configuration.
 * The lookup methods get the document through pfXMLDocManager, which swaps the document when the
 * registered path changes, while the nested manager reloads the same file when its write time
 * moves forward. Several getters add built-in default instances, and PlugInTypesAssemblyResolve
 * maps requested assembly names to paths listed in the manifest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using VALLAREX.Cosmo.Interop.Plugins.AppicationEvents;
using VALLAREX.Cosmo.Interop.Plugins.DataBankManagers;
using VALLAREX.Cosmo.Interop.Plugins.DataManager;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;
using VALLAREX.Cosmo.Interop.Plugins.Menues;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using VALLAREX.Cosmo.Interop.Plugins.PractiTemplatesProvider;
using VALLAREX.Cosmo.Interop.Plugins.StudioEvents;
using VALLAREX.Cosmo.Interop.Plugins.UIPlugins;
using VALLAREX.Cosmo.Interop.Plugins.DSEvents;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Cosmo.Interop.Plugins.Specific;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins.License;
using System.Collections;
using System.Diagnostics;



namespace VALLAREX.Cosmo.Interop.Plugins.Manifest
{
    /// <summary>
    /// Instances come only from ConfiguredProvider, since the constructor is private. Each instance
    /// holds one configuration name and the manifest state derived from it: the document manager,
    /// the cached legacy values and the assembly path table.
    /// </summary>
    public class PluginInstancesProvider : IPluginInstancesProvider
    {
        /// <summary>
        /// Owns the loaded document for one fixed manifest path and reloads it lazily when the
        /// file's last write time is later than the time recorded at the last load. Placeholders
        /// are resolved on every load, including reloads, so values read through ManifestXMLDoc
        /// have had the placeholder replaced.
        /// </summary>
        internal class XMLDocManager
        {
            /// <summary>
            /// Token inside configuration content and assemblypath values, replaced with the
            /// directory that holds the manifest file.
            /// </summary>
            const string C_PlaceHolder_PluginInstallDir = "%PluginInstallDir%";
            /// <summary>
            /// Replaced by a new document object on each reload; a caller still holding the
            /// previous reference keeps reading the previous content.
            /// </summary>
            XmlDocument m_XmlDocument = null;
            /// <summary>
            /// Write time taken just before the current document was parsed; ManifestXMLDoc reloads
            /// only when the file reports a later time than this.
            /// </summary>
            private DateTime m_CurrentDocDate;
            private string m_XMLPath;
            /// <summary>
            /// Serializes reloads started from ManifestXMLDoc so that concurrent readers do not
            /// each load the same change.
            /// </summary>
            private object m_LoadLock = new object();
            /// <summary>
            /// Loads eagerly, so a missing or malformed file makes construction throw and the
            /// caller receives no manager.
            /// </summary>
            public  XMLDocManager(string pXMLPath)
            {
                using (new TraceContext())
                {
                    pfLoadManifest(pXMLPath);
                }
            }
            /// <summary>
            /// Reads the write time before parsing, so a change that lands while the file is being
            /// read still leaves a later time on disk and causes another reload afterwards. The
            /// date and document fields are assigned only after Load succeeds. If parsing fails on
            /// a reload, the previous document and date stay in place, although m_XMLPath has
            /// already been set.
            /// </summary>
            private void pfLoadManifest(string pXMLPath)
            {

                using (TraceContext tc = new TraceContext(TraceEventType.Information))
                {
                    tc.TraceMessage("pXMLPath=" + pXMLPath);
                    m_XMLPath = pXMLPath;
                    DateTime l_DocDate = System.IO.File.GetLastWriteTime(m_XMLPath);
                    XmlDocument l_XmlDocument = new XmlDocument();
                    l_XmlDocument.Load(m_XMLPath);
                    m_CurrentDocDate = l_DocDate;
                    m_XmlDocument = l_XmlDocument;
                    // Traces the full document text as read, before placeholder resolution changes
                    // it.
                    tc.TraceMessage("m_XmlDocument.OuterXml" + m_XmlDocument.OuterXml, TraceEventType.Information);
                    pfResolvePlaceHolders_inplace();

                }
            }
            /// <summary>
            /// Rewrites the already-loaded document in place: the inner XML of every configuration
            /// element anywhere in the tree, and the value of every assemblypath attribute. Other
            /// attributes and elements keep any placeholder text they contain.
            /// </summary>
            private void  pfResolvePlaceHolders_inplace()
            {
                foreach (XmlNode l_configurationnodes in
                                m_XmlDocument.SelectNodes("//configuration"))
                {
                    l_configurationnodes.InnerXml =
                        pfResolvePlaceHolders(l_configurationnodes.InnerXml); ;
                }
                foreach (XmlNode l_assemblypath in
                                m_XmlDocument.SelectNodes("//@assemblypath"))
                {
                    l_assemblypath.InnerXml =
                        pfResolvePlaceHolders(l_assemblypath.InnerXml);
                }
            }

            /// <summary>
            /// Returns null for null input. Otherwise it replaces the placeholder through
            /// CaseInsensitiveReplace with the manifest directory. Example: with the manifest at
            /// C:\Plugins\manifest.xml, '%PluginInstallDir%\A.dll' becomes 'C:\Plugins\A.dll'.
            /// </summary>
            private string  pfResolvePlaceHolders(string p)
            {
                if (p == null)
                {
                    return null;
                }
                // Path.GetDirectoryName drops the file name, so the replacement carries no
                // trailing separator; the manifest text supplies the separator after the token.
                return(VALLAREX.Utils.Text.CaseInsensitiveReplace(p,C_PlaceHolder_PluginInstallDir,Path.GetDirectoryName(m_XMLPath)));
                
            }

            
            /// <summary>
            /// Double-checked reload. The unlocked comparison keeps the common unchanged case to a
            /// single file-time read. The second comparison inside the lock stops a thread that
            /// waited from reloading again after another thread has already picked up the change.
            /// Only a later write time triggers a reload, so a file replaced by one with an older
            /// time is not picked up.
            /// </summary>
            public XmlDocument    ManifestXMLDoc
                 {
                get
                {
                    if (System.IO.File.GetLastWriteTime(m_XMLPath) > m_CurrentDocDate )
                    {
                        lock (m_LoadLock)
                        {
                            if (System.IO.File.GetLastWriteTime(m_XMLPath) > m_CurrentDocDate)
                            {
                                using (TraceContext tc = new TraceContext(TraceEventType.Information  ))
                                {
                                    // The write time is read again for the trace, so the logged
                                    // value can differ from the one that passed the check if the
                                    // file changes in between.
                                    tc.TraceMessage("File.GetLastWriteTime(" + m_XMLPath + ") = " + System.IO.File.GetLastWriteTime(m_XMLPath) + " > " + m_CurrentDocDate, TraceEventType.Information  );
                                    pfLoadManifest(m_XMLPath);
                                }
                            }
                        }
                    }
                    return m_XmlDocument; 
                }
                
              }
            
        }

        /// <summary>
        /// Settings key for this instance's configuration, built by the static helper below from
        /// m_Configuration.
        /// </summary>
        internal string PlUGINMANIFESTPATHKey
        {
            get
            {
                return PluginManifestPathKeyFromConfigurationNaMe (m_Configuration);
            }
        }
        /// <summary>
        /// Appends the configuration name to the fixed prefix and treats null as empty. Example:
        /// 'Tax' gives 'PlugInManifestPathTax', and null gives 'PlugInManifestPath'.
        /// </summary>
        internal static string  PluginManifestPathKeyFromConfigurationNaMe(string pConfigurationName)
        {
            return C_ROOTPLUGINMANIFESTPATHREGISTRYKEY + (pConfigurationName == null ? "" : pConfigurationName);
        }
        const string C_ROOTPLUGINMANIFESTPATHREGISTRYKEY = "PlugInManifestPath";

       
        
        public const string VALLAREX_SUITE_EXTENSIONS = "Software\\Wolters Kluwer Italia\\SuiteExtensions";
        

        /// <summary>
        /// Attribute names that tell pfCreateInstanceAndConfigure how to build a plugin: either a
        /// single assemblyqualifiedclassname, or an assemblypath together with a classname.
        /// </summary>
        public const string C_assemblypath = "assemblypath";
        public const string C_assemblyqualifiedclassname = "assemblyqualifiedclassname";
        public const string C_classname = "classname";

        /// <summary>
        /// Element names from here on form the XPath paths that the getters query. Each list
        /// section pairs a container element with the repeated item element beneath it, and each
        /// item is matched on its name attribute when fetched singly.
        /// </summary>
        public const string C_PluginManifest = "PluginManifest";
        
        public const string C_DataBanksInvokers = "DataBanksInvokers";
        public const string C_DataBanksInvoker = "DataBanksInvoker";

        public const string C_DataBanksURLProviders = "DataBanksURLProviders";
        public const string C_DataBanksURLProvider = "DataBanksURLProvider";

        /// <summary>
        /// Executors sit under Operation elements filtered by their type attribute, and each
        /// Executor is matched on its subtype and name attributes by pfGetExecutorNode.
        /// </summary>
        public const string C_OperationExecutors = "OperationExecutors";
        public const string C_Operation = "Operation";
        public const string C_Executor = "Executor";
        public const string C_type = "type";
        public const string C_subtype = "subtype";

        public const string C_OperationProviders = "OperationProviders";
        public const string C_OperationProvider = "OperationProvider";

        public const string C_MenuExtenders = "MenuExtenders";
        public const string C_MenuExtender  = "MenuExtender";
        /// <summary>
        /// Name that, when present among the database menu extenders, stops GetMenuExtenders from
        /// adding its built-in base menu extender.
        /// </summary>
        public const string C_BaseMenu  = "basemenu";

        public const string C_ExtendedInfoManagers = "ExtendedInfoManagers";
        public const string C_ExtendedInfoType = "ExtendedInfoType";
        public const string C_ExtendedInfoManager = "ExtendedInfoManager";
        /// <summary>
        /// Holds the same value as C_type; both name the type attribute used as a filter on
        /// ExtendedInfoType elements.
        /// </summary>
        public const string C_exttype = "type";
        public const string C_name = "name";

        public const string C_UIPlugins = "UIPlugins";
        /// <summary>
        /// Holds the same value as C_ExtendedInfoType; the UI plugin queries build their paths with
        /// C_ExtendedInfoType.
        /// </summary>
        public const string C_UIExtendedInfoType = "ExtendedInfoType";
        public const string C_UIExtensionPlugin = "UIExtensionPlugin"; 
        

        public const string C_DataManagers = "DataManagers";
        public const string C_CustomerInfoDataManager  = "CustomerInfoDataManager";
        
        public const string C_StudioPreferencesAndCapabilities = "StudioPreferencesAndCapabilities";
        public const string C_GlobalPreferencesAndCapabilities = "GlobalPreferencesAndCapabilities";

        public const string C_Specific = "Specific";
      
        public const string C_Entry    = "Entry";


        /// <summary>
        /// Attribute names read from the legacyinfo element by GetLegacyInfo; integrationname is
        /// read from the PluginManifest root element instead.
        /// </summary>
        public const string C_LegacyInfo = "legacyinfo";
        public const string C_ProductBehaviour = "productbehaviour";
        public const string C_ProductName = "productname";
        public const string C_ProductDescription = "productdescription";
        public const string C_ProductCopyRight = "productcopyright";
        public const string C_ProductTradeMark = "producttrademark";
        public const string C_Integrationname = "integrationname";
        
        public const string C_UserEventSubscribers = "UserEventSubscribers";
        public const string C_UserEventSubscriber = "UserEventSubscriber"; 

        public const string C_StudioEventSubscribers = "StudioEventSubscribers";
        public const string C_StudioEventSubscriber = "StudioEventSubscriber";

        public const string C_InitDataProviders = "InitDataProviders";
        public const string C_InitDataProvider = "InitDataProvider";

        public const string C_ApplicationEventSubscribers = "ApplicationEventSubscribers";
        public const string C_ApplicationEventSubscriber = "ApplicationEventSubscriber";

        public const string C_LicenseManager = "LicenseManager";

        public const string C_PracticeTemplatesInfoProvider = "PracticeTemplatesInfoProvider";
        public const string C_Specific_LEGACY_CosmoOperationConfigInfoProvider = "LEGACY_CosmoOperationConfigInfoProvider";
        /// <summary>
        /// Specific entry name for which GetSpecificPlugin falls back to a built-in data manager
        /// when the manifest has no matching entry.
        /// </summary>
        public const string C_LEGACY_IBPointDataManager = "LEGACY_IBPointDataManager";

        public const string C_DSEventSubscribers = "DSEventSubscribers";
        public const string C_DSEventSubscriber = "DSEventSubscriber";

        
        
        


        /// <summary>
        /// Maps each lowercase assembly file name to a lowercase full path. pfGetHTableOfPaths
        /// builds it once on first use, and nothing in this class clears it, so ReloadConfiguration
        /// does not rebuild it.
        /// </summary>
        private Hashtable ms_HTableOfPaths = null;
        /// <summary>
        /// Re-checks the registered manifest path and swaps or drops the document manager when the
        /// path has changed. A changed file at an unchanged path is handled separately by the
        /// manager's write-time check.
        /// </summary>
        public void ReloadConfiguration()
        {
            using (TraceContext tc = new TraceContext(TraceEventType.Information))
            {
                pfLoadXMLDocManagerIfRequired();
            }
        }

        /// <summary>
        /// Builds the table under the static ms_loc lock, with a second null check so that only one
        /// thread fills it. Each assemblypath attribute gets its placeholder replaced before the
        /// file name and path are lowercased. Example: a manifest in C:\M with assemblypath
        /// '%PluginInstallDir%\Foo.Bar.dll' stores key 'foo.bar.dll' with value 'c:\m\foo.bar.dll'.
        /// When two entries share a file name, the later one in document order wins. A missing path
        /// or file leaves the table empty, and that empty table is kept.
        /// </summary>
        private Hashtable pfGetHTableOfPaths()
        {
            if (ms_HTableOfPaths == null)
            {
                lock (ms_loc)
                {
                    if (ms_HTableOfPaths == null)
                    {
                        using (TraceContext tc = new TraceContext())
                        {
                            ms_HTableOfPaths = new Hashtable();
                            string l_path = GetManifestLocation();
                            if (l_path != null && l_path != String.Empty)
                            {
                                                               
                                if (File.Exists(l_path))
                                {
                                    // A separate document is loaded here, so placeholders are
                                    // resolved against the manifest directory for each path.
                                    XmlDocument l_doc = new XmlDocument();
                                    // Reads the file directly from GetManifestLocation rather than
                                    // through XMLDocManager, so this table does not follow later
                                    // reloads of the manifest.
                                    l_doc.Load(l_path);
                                    foreach (XmlNode lnode in
                                        l_doc.SelectNodes("//@assemblypath"))
                                    {
                                        tc.TraceMessage("lnode=" + lnode.InnerText);
                                        string l_assemblyPath = VALLAREX.Utils.Text.CaseInsensitiveReplace(lnode.InnerText, "%PluginInstallDir%", Path.GetDirectoryName(l_path));
                                        ms_HTableOfPaths[Path.GetFileName(l_assemblyPath).ToLower()] =
                                            l_assemblyPath.ToLower();
                                    }
                                }
                                else
                                {
                                    tc.TraceMessage("Could not find file " + l_path);
                                }
                            }
                            else
                            {
                                tc.TraceMessage("PluginInstancesProvider.ConfiguredProvider.GetManifestLocation() returned null or empty");
                            }

                        }
                    }
                }
                
            }
            return ms_HTableOfPaths;   
        }

        public Assembly PlugInTypesAssemblyResolve(object sender, ResolveEventArgs args)
        {
            using (TraceContext tc = new TraceContext())
            {
                Hashtable l_ht = pfGetHTableOfPaths();
                string l_argsName = (args.Name.Split(',')[0] + ".dll").ToLower();
                tc.TraceMessage("args.Name =" + args.Name +" filename=" + l_argsName);
                string l_path = l_ht[l_argsName] as string;
                if (l_path!=null)
                {
                    tc.TraceMessage("match for " + l_argsName + " found");
                    if (File.Exists(l_path))
                    {
                        tc.TraceMessage("Loading Assembly=" + l_path);
                        // Assembly.LoadFrom loads from the full path, so the resolved assembly
                        // comes from the folder the manifest lists rather than from the
                        // application's probing paths.
                        return Assembly.LoadFrom(l_path);
                    }
                    else
                    {
                        tc.TraceMessage("Could not find file " + l_path);
                    }
                }
                else
                {
                    tc.TraceMessage(l_argsName.ToLower() + " not found");
                }
                return null;

            }            
        }
        
        /// <summary>
        /// Manifest path seen at the last registration check. The empty initial value differs from
        /// any non-empty path, so the first registered path always loads a manager.
        /// </summary>
        private string m_path="";
        /// <summary>
        /// Configuration name given to ConfiguredProvider. It stays fixed for the life of the
        /// instance and is passed to XMLPluginUtils.GetPath on every check.
        /// </summary>
        private string m_Configuration="";
        /// <summary>
        /// Long-lived trace context used by the methods that do not open their own context.
        /// </summary>
        private TraceContext ms_tc = new TraceContext(TraceEventType.Information  );


        /// <summary>
        /// Current document manager, or null while no manifest path is registered. Read it only
        /// through pfXMLDocManager so that the registration check runs first.
        /// </summary>
        private XMLDocManager m_XMLDocManagerField ;
        /// <summary>
        /// Runs the registration check on every call and returns the possibly replaced manager, so
        /// a getter can receive null right after an unregistration.
        /// </summary>
        private XMLDocManager pfXMLDocManager()
        {
            pfLoadXMLDocManagerIfRequired();
            return m_XMLDocManagerField;
        }



        /// <summary>
        /// Loads the manager at once when a path is registered. If the manifest cannot be read, the
        /// exception leaves the constructor, and ConfiguredProvider then caches nothing.
        /// </summary>
        private PluginInstancesProvider(string pConfiguration)
        {
            using (TraceContext tc = new TraceContext(TraceEventType.Information  ))
            {
                tc.TraceMessage("pConfiguration=" + pConfiguration, TraceEventType.Information  );
                this.m_Configuration = pConfiguration; 
                pfLoadXMLDocManagerIfRequired();
            }
        }

        /// <summary>
        /// Per-instance cache of legacyinfo values filled by GetLegacyInfo; null means the value
        /// has not been read yet.
        /// </summary>
        private string m_LegacyProductBehaviour = null;
        private string m_LegacyProductName = null;
        private string m_LegacyProductDescription = null;
        private string m_LegacyProductCopyRight  = null;
        private string m_LegacyProductTradeMark  = null;

        /// <summary>
        /// Called whenever the manager is replaced or dropped, so values taken from an earlier
        /// manifest are never returned for a new one.
        /// </summary>
        private void pfRemoveCachedInfo()
        {
            m_LegacyProductBehaviour = null;
            m_LegacyProductName = null;
            m_LegacyProductDescription = null;
            m_LegacyProductCopyRight = null;
            m_LegacyProductTradeMark = null;
        }
        
        /// <summary>
        /// Compares the registered path string with the one seen last. A different non-null path
        /// builds a new manager and clears the cache, and a null path drops any existing manager.
        /// m_path is updated on every successful call, including to null, so unregistering a path
        /// and then registering it again reloads the file. New content at an unchanged path is left
        /// to the manager's own write-time check.
        /// </summary>
        private void pfLoadXMLDocManagerIfRequired()
        {
            string l_path = XMLPluginUtils.GetPath(m_Configuration);
            if (l_path != null)
            {
                if (m_path != l_path)
                {
                    using (TraceContext tc = new TraceContext(TraceEventType.Information))
                    {
                        tc.TraceMessage("m_Configuration=" + this.m_Configuration, TraceEventType.Information  );
                        tc.TraceMessage("l_path=" + l_path + " m_path=" + m_path, TraceEventType.Information  );
                        tc.TraceMessage("Plugin Registration detected. Loading file=" + l_path, TraceEventType.Information);
                        // If XMLDocManager throws here, m_path keeps its old value and the old
                        // manager stays in place, so the next call tries the load again.
                        m_XMLDocManagerField = new XMLDocManager(l_path);
                        this.pfRemoveCachedInfo();
                    }
                }
            }
            else
            {
                if (m_XMLDocManagerField != null)
                {
                    using (TraceContext tc = new TraceContext())
                    {
                        tc.TraceMessage("Plugin Unregistration detected. Unloading Existing Instance XMLDocManager", TraceEventType.Information);
                        m_XMLDocManagerField = null;
                        pfRemoveCachedInfo();
                    }
                }
            }
            this.m_path = l_path;
        }
        /// <summary>
        /// Reads the registered path without loading anything or changing the current manager;
        /// returns null when nothing is registered.
        /// </summary>
        public string GetManifestLocation()
        {
            using (TraceContext tc = new TraceContext())
            {
                string l_path = XMLPluginUtils.GetPath(m_Configuration);
                tc.TraceMessage("l_path=" + (l_path==null  ? "NULL" : l_path));
                return l_path;
            }
        }

        /// <summary>
        /// Guards the one-time build of the assembly path table. Because it is static, it is shared
        /// by every provider instance, so tables for different configurations are built one at a
        /// time.
        /// </summary>
        private static object ms_loc = new object();
        /// <summary>
        /// Guards creation of providers stored in ms_Providers.
        /// </summary>
        private static object ms_lock = new object();
        /// <summary>
        /// One provider per configuration name; entries are added by ConfiguredProvider and never
        /// removed in this class.
        /// </summary>
        private static Hashtable ms_Providers = new Hashtable();
        /// <summary>
        /// Returns the cached provider for a configuration and creates it at most once under
        /// ms_lock. The unlocked first read avoids taking the lock once the provider exists. The
        /// Hashtable indexer throws on a null key, so a null configuration name is rejected here. A
        /// constructor failure leaves nothing cached, so a later call tries again.
        /// </summary>
        public static IPluginInstancesProvider ConfiguredProvider(string pConfiguration)
        {
            IPluginInstancesProvider l_IPluginInstancesProvider = ms_Providers[pConfiguration] as IPluginInstancesProvider;
            if (l_IPluginInstancesProvider == null)
            {
                lock (ms_lock)
                {
                    l_IPluginInstancesProvider = ms_Providers[pConfiguration] as IPluginInstancesProvider;
                    if (l_IPluginInstancesProvider == null)
                    {
                        using (TraceContext tc = new TraceContext(TraceEventType.Information  ))
                        {
                            tc.TraceMessage("Creating new PluginInstancesProvider for configuration=" + pConfiguration, TraceEventType.Information);
                            l_IPluginInstancesProvider = new PluginInstancesProvider(pConfiguration);
                            ms_Providers[pConfiguration] = l_IPluginInstancesProvider;
                        }
                    }
                }
            }
            return l_IPluginInstancesProvider;
        }

        /// <summary>
        /// Used by GetSpecificPlugin to choose its fallback. It goes through GetLegacyInfo, so it
        /// shares that method's cache and can throw for the same reasons.
        /// </summary>
        private string pfGetProductBehaviour()
        {
            return GetLegacyInfo(C_ProductBehaviour );
        }

        /// <summary>
        /// The manager is fetched before the cache is read, so a registration change clears the
        /// cache first. A write-time reload of the same file does not clear the cache, so cached
        /// values outlive that reload. Keys outside the five product keys are read from the
        /// manifest on every call, return null when absent, and are never cached.
        /// </summary>
        public string GetLegacyInfo(string pkey)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if ((pkey == C_ProductBehaviour) && (this.m_LegacyProductBehaviour != null))
                return m_LegacyProductBehaviour;
            
            if ((pkey == C_ProductName) && (this.m_LegacyProductName != null))
                return m_LegacyProductName;

            if ((pkey == C_ProductDescription) && (this.m_LegacyProductDescription != null))
                return m_LegacyProductDescription;
            
            if ((pkey == C_ProductCopyRight) && (this.m_LegacyProductCopyRight != null))
                return m_LegacyProductCopyRight;
            
            if ((pkey == C_ProductTradeMark) && (this.m_LegacyProductTradeMark != null))
                return m_LegacyProductTradeMark;

            using (TraceContext tc = new TraceContext(TraceEventType.Information  ))
            {

                string l_retValue = null;
                if (l_XMLDocManager != null)
                {
                    XmlNode lnode =
                        l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/legacyinfo/@" + pkey);
                    if (lnode != null)
                    {
                        l_retValue = lnode.InnerText;
                    }
                }
                if (l_retValue == null)
                {
                    if ((pkey == C_ProductBehaviour) ||
                        (pkey == C_ProductName) ||
                        (pkey == C_ProductDescription) ||
                        (pkey == C_ProductCopyRight) ||
                        (pkey == C_ProductTradeMark))
                    {
                        string l_IntegrationName = ManifestIntegrationName;
                        //In questo caso l'intgration name è null
                        if (string.IsNullOrEmpty(l_IntegrationName))
                        {
                            tc.TraceMessage("Request for /PluginManifestlegacyinfo/@" + pkey + " returned no info. Integration name is null or different than CENTRIC or BPOINT. Defaulting to BPSTUDIO parameters");
                            if (pkey == C_ProductBehaviour) l_retValue = "BPSTUDIO";
                            else if (pkey == C_ProductName) l_retValue = "Direzione Studio";
                            else if (pkey == C_ProductDescription) l_retValue = "Direzione Studio";
                            else if (pkey == C_ProductCopyRight) l_retValue = "©2015-" + DateTime.Now.Year.ToString() + " Northwind Software";
                            else if (pkey == C_ProductTradeMark) l_retValue = "Northwind Software";
                        }
                        //in tutti gli altri casi deve darmi una eccezione.
                        else throw new Exception("Couldn't get value for " + pkey + " for integration=" + l_IntegrationName);
                        
                    }
                }
                tc.TraceMessage("retValue=" + l_retValue, TraceEventType.Information);
                
                //Caching
                if (pkey == C_ProductBehaviour ) m_LegacyProductBehaviour = l_retValue;
                if (pkey == C_ProductName) m_LegacyProductName = l_retValue;
                if (pkey == C_ProductDescription) m_LegacyProductDescription = l_retValue;
                if (pkey == C_ProductCopyRight) m_LegacyProductCopyRight = l_retValue ;
                if (pkey == C_ProductTradeMark) m_LegacyProductTradeMark = l_retValue;                



                return l_retValue;
            }
        }
        
        /// <summary>
        /// Value of the integrationname attribute on the root element. It is an empty string when
        /// there is no manager or no attribute, and GetLegacyInfo treats that empty value as the
        /// case for defaults.
        /// </summary>
        public string ManifestIntegrationName
        {
            get
            {
                string l_retValue = "";
                XMLDocManager l_XMLDocManager = pfXMLDocManager();
                if (l_XMLDocManager != null)
                {
                    XmlNode lnode = l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/@" + C_Integrationname);
                    if (lnode != null)
                    {
                        l_retValue = lnode.InnerText;
                    }
                }
                ms_tc.TraceMessage("integrationname=" + l_retValue, TraceEventType.Information);
                return l_retValue; 
            }
        }


        /// <summary>
        /// Finds the invoker by its name attribute and creates a new instance on every call.
        /// Returns null when there is no manifest or no match, and throws when the created object
        /// does not implement the interface.
        /// </summary>
        public IDataBanksInvoker GetDataBankInvoker(string pluginName)
        {
			XMLDocManager l_XMLDocManager = pfXMLDocManager();
			if (l_XMLDocManager == null)
				return null;
			
			XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/" + C_PluginManifest + "/" + C_DataBanksInvokers + "/" + C_DataBanksInvoker + "[@" + C_name  + "='" + pluginName + "']");
			
            if (lnode == null) return null;
			
			object lobj = pfCreateInstanceAndConfigure(lnode);
            IDataBanksInvoker retValue  = lobj as IDataBanksInvoker;
			// A type mismatch throws rather than returning null, so null from this method always
			// means not configured.
			if (retValue == null)
				throw new Exception("Could not cast object " + lobj.GetType().Name + " to IDataBanksInvoker inteface");
			return retValue;
        }

        /// <summary>
        /// A configurable plugin receives the whole configuration element. Any other type that has
        /// a configuration element makes this throw, so settings in the manifest are never dropped
        /// silently.
        /// </summary>
        private void pfConfigureInstance(object pObject,  XmlNode p_configrationNode)
        {
            if (p_configrationNode == null)
                return;
            IConfigurablePlugin l_Conf =  pObject as IConfigurablePlugin;
            if (l_Conf != null)
            {
                ms_tc .TraceMessage(pObject.GetType().Name + " is Configrable");
                if (p_configrationNode != null)
                {
                    ms_tc.TraceMessage("found ConfigurationNode=" + p_configrationNode.OuterXml);
                    l_Conf.Configure(p_configrationNode);
                }
            }
            else
            {
                if (p_configrationNode != null)
                {
                    throw new Exception("Type " + pObject.GetType().Name + " does not implement IConfigurablePlugin but there is a child element named configure=" + p_configrationNode.OuterXml);
                }
            }
        }


        /// <summary>
        /// Type.GetType is called with throwOnError and ignoreCase set, so an unknown or unloadable
        /// type throws instead of returning null. Activator.CreateInstance needs a public
        /// parameterless constructor. The built-in defaults elsewhere in the class are created
        /// through this method.
        /// </summary>
        private object pfCreateInstanceFromAssemblyQualifiedClassName(string pAssemblyqualifiedclassname, XmlNode pXmlNode)
        {
            ms_tc.TraceMessage(string.Format("Assembly Qualified Class Name = '{0}'", pAssemblyqualifiedclassname));
            Type l_Type = Type.GetType(pAssemblyqualifiedclassname, true, true);
            ms_tc.TraceMessage(string.Format("Type.FullName = '{0}'", l_Type.FullName));
            object retValue = Activator.CreateInstance(l_Type);
            if (retValue == null)
            {
                throw new Exception(String.Format("Activator.CreateInstance for type '{0}' returned null", l_Type.FullName));
            }
            return retValue;
        }

        /// <summary>
        /// Loads the assembly from the already-resolved path and creates the class by name,
        /// ignoring case. Assembly.CreateInstance returns null when the type is not in that
        /// assembly, and that null is turned into an exception.
        /// </summary>
        private object pfCreateInstanceFromassemblyAndClassName (XmlAttribute p_Attributeassemblypath,XmlAttribute p_Attributeclassname,XmlNode  p_node)
        {
            Assembly l_Assembly = Assembly.LoadFrom(p_Attributeassemblypath.Value);
            object retValue = l_Assembly.CreateInstance(p_Attributeclassname.Value, true);
            if (retValue == null)
            {
                throw new Exception("Activator.CreateInstance for type " + p_Attributeclassname.Value + " returned null. This means that the type " +p_Attributeclassname.Value + " is not defined in the assembly " + p_Attributeassemblypath.Value);
            }
            return retValue;
        }


        /// <summary>
        /// An assemblyqualifiedclassname attribute takes precedence. assemblypath and classname are
        /// read only when it is absent, and both must then be present and non-empty. The child
        /// configuration element, if any, is applied afterwards, and its placeholders, like
        /// assemblypath, were resolved when the manifest loaded. Every call creates a new object,
        /// so callers never share plugin instances through this class.
        /// </summary>
        private object pfCreateInstanceAndConfigure(XmlNode p_node)
        {
            object newObject = null;
            XmlAttribute p_Attributeassemblyqualifiedclassname = p_node.Attributes[C_assemblyqualifiedclassname];
            if (p_Attributeassemblyqualifiedclassname  != null)
            {
                if (string.IsNullOrEmpty(p_Attributeassemblyqualifiedclassname.Value))
                {
                    throw new Exception("value of atribute assemblyqualifiedclassname in node " + p_node.OuterXml + " is null or empty");
                }
                newObject = pfCreateInstanceFromAssemblyQualifiedClassName(p_Attributeassemblyqualifiedclassname.Value, p_node);
            }
            else
            {
                XmlAttribute p_Attributeassemblypath = p_node.Attributes[C_assemblypath];
                if (p_Attributeassemblypath == null)
                {
                    throw new Exception("Could not find nor attribute assemblyqualifiedclassname nor attribute assemblypath in node=" + p_node.OuterXml  );
                }
                else
                {
                    // An empty attribute is rejected here with the node's XML in the message,
                    // before any assembly load is attempted.
                    if (string.IsNullOrEmpty(p_Attributeassemblypath.Value ))
                    {
                        throw new Exception("value of atribute assemblypath in node " + p_node.OuterXml + " is null or empty");
                    }
                }
                XmlAttribute p_Attributeclassname = p_node.Attributes[C_classname];
                if (p_Attributeclassname == null)
                {
                    throw new Exception("Could not find attribute classname in node=" + p_node.OuterXml );
                }
                else
                {
                    if (string.IsNullOrEmpty (p_Attributeclassname.Value))
                    {
                        throw new Exception("value of atribute classname in node " + p_node.OuterXml + " is null or empty");
                    }
                }
                ms_tc.TraceMessage("classname=" + p_Attributeclassname.Value + " Assembly path=" +  p_Attributeassemblypath.Value);
                newObject = pfCreateInstanceFromassemblyAndClassName (p_Attributeassemblypath,p_Attributeclassname,p_node );
            }
            // Only the first direct child element named configuration is passed on; configuration
            // elements nested deeper are not.
            XmlNode l_configNode = p_node.SelectSingleNode("configuration");
            if (l_configNode != null)
            {
                pfConfigureInstance(newObject, l_configNode);
            }
            return newObject;
        }

        /// <summary>
        /// Same lookup pattern as GetDataBankInvoker, applied to the DataBanksURLProviders section.
        /// </summary>
        public  IDataBanksURLProvider  GetDataBanksURLProvider(string pluginName)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null)
                return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/" + C_PluginManifest + "/" + C_DataBanksURLProviders + "/" + C_DataBanksURLProvider + "[@" + C_name  + "='" + pluginName + "']");
            
            if (lnode == null) return null;
            object lobj = pfCreateInstanceAndConfigure(lnode);
            IDataBanksURLProvider l_IDataBanksURLProvider = lobj as IDataBanksURLProvider;
            if (l_IDataBanksURLProvider == null)
                throw new Exception("Could not cast object " + lobj.GetType().Name + " to IDataBanksURLProvider inteface");
            return l_IDataBanksURLProvider;
        }

        /// <summary>
        /// Returns whether an IOperationExecutor is configured for the given IWKOperation.
        /// </summary>
        public bool  HasOperationExecutor(IWKOperation pWKOperation)
        {
            // Runs the same three-step match as GetOperationExecutor without creating an instance;
            // any error is traced and rethrown unchanged.
            try
            {
                XmlNode lnode = pfGetExecutorNode(pWKOperation);	
                return lnode == null ?false: true;
            }
            catch (Exception ex)
            {
                ms_tc.TraceError(ex);
                throw ;
            }

        }

        private XmlNode pfGetExecutorNode(IWKOperation pIWKOperation)
        {
            try
            {
                WKOperationType l_IOperationType = pIWKOperation.WKOperationType;
                string l_IOperationSubType = pIWKOperation.SubType;
                string l_IOperationName = pIWKOperation.Name;

                
                XmlNode lnode = null;
                XMLDocManager l_XMLDocManager = pfXMLDocManager();
                if (l_XMLDocManager != null)
                {
                    if (l_IOperationSubType == null) { l_IOperationSubType = ""; }
                    if (l_IOperationName == null) { l_IOperationName = ""; }
                    ms_tc.TraceMessage("loperationType=" + l_IOperationType 
                                + " loperationSubType=" + l_IOperationSubType
                                + " loperationName=" + l_IOperationName);

                    //Ricerco per type
                    lnode =
                        l_XMLDocManager.ManifestXMLDoc.SelectSingleNode(
                            "/PluginManifest/OperationExecutors/Operation"
                            + "[@type='" + l_IOperationType + "']"
                            + "/Executor" + "[@subtype='" + l_IOperationSubType + "' and @name='" + l_IOperationName + "']");
                    if (lnode == null)
                    {
                        //Ricerco per SubType, con il nome come jolly - stile SQL.
                        lnode =
                            l_XMLDocManager.ManifestXMLDoc.SelectSingleNode(
                                "/PluginManifest/OperationExecutors/Operation"
                                + "[@type='" + l_IOperationType + "']"
                                + "/Executor" + "[@subtype='" + l_IOperationSubType + "' and @name='*']");
                    }
                    // The last step matches only Executors lacking a name attribute entirely; one
                    // with an empty name was already matched by the first step for an empty
                    // operation name.
                    if (lnode == null)
                    {
                        //Ricerco per SubType, senza attributo name.
                        lnode =
                            l_XMLDocManager.ManifestXMLDoc.SelectSingleNode(
                                "/PluginManifest/OperationExecutors/Operation"
                                + "[@type='" + l_IOperationType + "']"
                                + "/Executor" + "[@subtype='" + l_IOperationSubType + "' and not(boolean(@name))]");
                    }
                }
                return lnode;



            }
            catch (Exception ex)
            {
                ms_tc.TraceError (ex);
                throw ;
            }
        }
        /// <summary>
        /// Returns an instance of the IOperationExecutor associated with the given IWKOperation.
        /// </summary>
        public IWKOperationExecutor GetOperationExecutor(IWKOperation pIWKOperation)
        {
            try
            {
                // A fresh executor is created on every call, and no match gives null rather than
                // an error.
                XmlNode lnode = pfGetExecutorNode (pIWKOperation);	
                if (lnode == null)
                {
                    return null;
                }
                else
                {
                    object lobj = pfCreateInstanceAndConfigure(lnode);
                    IWKOperationExecutor retValue = lobj as IWKOperationExecutor;
                    if (retValue == null)
                        throw new Exception("Could not cast object " + lobj.GetType().Name + " to IOperationExecutor inteface");
                    return retValue;
                }
            }
            catch (Exception ex)
            {
                ms_tc.TraceError (ex);
                throw ;
            }

        }

        /// <summary>
        /// Returns an list of the IOperationProvider 
        /// </summary>
        public IList<IOperationProvider> GetOperationProviders()
        {
            // Items are created in document order. A single failing item throws, so no partial
            // list is returned. A missing manifest or section gives an empty list.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return new List<IOperationProvider>();
                
                
            XmlNode lRootXmlNode =
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/OperationProviders");
			if (lRootXmlNode == null) return new List<IOperationProvider>();
            List<IOperationProvider> retValue = new List<IOperationProvider> ();
            foreach (XmlNode l_node in	lRootXmlNode.SelectNodes(C_OperationProvider))
            {
                object lobj = pfCreateInstanceAndConfigure(l_node);
                IOperationProvider l_IOperationProvider = lobj as IOperationProvider;
                if (l_IOperationProvider == null)
                    throw new Exception("Could not cast object " + lobj.GetType().Name + " to IOperationProvider inteface");
                retValue.Add(l_IOperationProvider);
            }
            return retValue;
        }
        /// <summary>
        /// Returns the IOperationProvider with the given name
        /// </summary>
        public IOperationProvider GetOperationProvider(string pluginName)
        {
            // Finds a single provider by name and builds a new instance each time; null when there
            // is no manifest or no match.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/OperationProviders/OperationProvider[@name='" + pluginName + "']");
			
            if (lnode == null) return null;
			
			object lobj = pfCreateInstanceAndConfigure(lnode);
            IOperationProvider retValue = lobj as IOperationProvider;
            if (retValue == null)
                throw new Exception("Could not cast object " + lobj.GetType().Name + " to IOperationProvider inteface");
			return retValue;
        }

        /// <summary>
        /// Returns an list of the IMenuExtender 
        /// </summary>
        public IList<IMenuExtender> GetMenuExtenders(MenuExtenderType menuExtenderType)
        {
            // The enum value's string form names the section under MenuExtenders. Names of the
            // created extenders are collected so that, for the database type, the built-in base
            // menu extender goes first unless one named basemenu exists. That check is
            // case-sensitive and also runs when no manifest is registered. Example: database
            // extenders named 'a' and 'b' give [built-in, a, b]; with 'basemenu' among them, no
            // built-in is added.
            List<IMenuExtender> retValue = new List<IMenuExtender>();
            XmlNodeList l_nl = null;
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            Hashtable l_HT = new Hashtable();
            if (l_XMLDocManager != null)
            {
                
                    
                    
                    XmlNode lRootXmlNode =
                        l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/MenuExtenders/" + menuExtenderType );

                    if (lRootXmlNode != null)
                    {
                        l_nl = lRootXmlNode.SelectNodes(C_MenuExtender);
                        foreach (XmlNode l_node in l_nl)
                        {
                            // An extender without a name attribute is still created and added, but
                            // it cannot stop the built-in from being added.
                            XmlAttribute l_NodeName = l_node.Attributes [C_name];
                            if (l_NodeName != null)
                            {
                                ms_tc .TraceMessage ("Adding menu named " + l_NodeName.Value);
                                l_HT[l_NodeName.Value] = l_NodeName.Value ;
                            }
                            object l_obj = pfCreateInstanceAndConfigure(l_node);
                            IMenuExtender l_iMenuExtender = l_obj as IMenuExtender;
                            if (l_iMenuExtender == null)
                                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IMenuExtender inteface");
                            retValue.Add(l_iMenuExtender);
                
                        }
                    }
            }


            if (menuExtenderType == MenuExtenderType.ToBeStoredInDataBase && ! l_HT.Contains (C_BaseMenu)  )
            {
                ms_tc.TraceMessage ("Add the product based Database menu extender since no menuprovider named basemenu for database was found");
                object l_obj =
                    pfCreateInstanceFromAssemblyQualifiedClassName(
                    "VALLAREX.Cosmo.Plugins.BuiltInBaseMenu_MenuExtender, vallarex.cosmo.plugins, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", null);
                if (l_obj == null)
                    throw new Exception("pfCreateInstanceFromAssemblyQualifiedClassName for 'VALLAREX.Cosmo.Plugins.BuiltInBaseMenu_MenuExtender, vallarex.cosmo.plugins, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb' returned null");
                IMenuExtender l_iMenuExtender = l_obj as IMenuExtender;
                if (l_iMenuExtender == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IMenuExtender inteface");
                // Inserted at index 0 so that the built-in comes before every manifest extender.
                retValue.Insert (0,l_iMenuExtender  );
            }
            return retValue;
        }

        /// <summary>
        /// Returns the IMenuExtender with the given name
        /// </summary>
        public IMenuExtender GetMenuExtender(MenuExtenderType menuExtenderType, string pluginName)
        {
            // Unlike the list version, this adds no built-in, so asking for basemenu when the
            // manifest lacks it gives null.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode =
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/MenuExtenders/"
                            + menuExtenderType + "/MenuExtender[@name='" + pluginName + "']");
            if (lnode == null) return null;


            object l_obj = pfCreateInstanceAndConfigure(lnode);
            IMenuExtender retValue = l_obj as IMenuExtender;
            if (retValue == null)
                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IMenuExtender inteface");
            return retValue;
        }

        /// <summary>
        /// Returns an list of the IExtendedInfoManager 
        /// </summary>
        public IList<IExtendedInfoManager> GetExtendedInfoManagers(string extendedInfoType)
        {
            // Selects the first ExtendedInfoType whose type attribute equals extendedInfoType and
            // creates each ExtendedInfoManager beneath it in document order. Any later
            // ExtendedInfoType with the same type is ignored.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null ) return new List<IExtendedInfoManager>();
            XmlNode lRootXmlNode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_ExtendedInfoManagers + "/" + C_ExtendedInfoType + "[@type='" + extendedInfoType + "']");
            
            if (lRootXmlNode == null) return new List<IExtendedInfoManager> ();
			List<IExtendedInfoManager> retValue = new List<IExtendedInfoManager> ();
            foreach (XmlNode l_node in
                lRootXmlNode.SelectNodes(C_ExtendedInfoManager))
            {

                object l_obj = pfCreateInstanceAndConfigure(l_node);
				if (l_obj != null)
				{
                    IExtendedInfoManager l_IExtendedInfoManager = l_obj as IExtendedInfoManager;
                    if (l_IExtendedInfoManager == null)
                        throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IExtendedInfoManager inteface");
					retValue.Add(l_IExtendedInfoManager );
				}
            }
            return retValue;
        }

        /// <summary>
        /// Returns the IExtendedInfoManager with the given name
        /// </summary>
        public IExtendedInfoManager GetExtendedInfoManager(string extendedInfoType, string pluginName)
        {
            // Matches both the type filter and the manager name in one XPath; null when either
            // does not match.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null)
            {
                return null;
            }
            XmlNode lnode = 
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_ExtendedInfoManagers + "/" + C_ExtendedInfoType + "[@type='" + extendedInfoType + "']/" + C_ExtendedInfoManager + "[@name='" + pluginName + "']" );
			
            if (lnode == null) return null;
			
			object l_obj = pfCreateInstanceAndConfigure(lnode);
            if (l_obj == null) return null;

            IExtendedInfoManager retValue = l_obj as IExtendedInfoManager;
            if (retValue == null)
                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IExtendedInfoManager inteface");
            return retValue ;
        }

        public IList<IWKUIPlugInExtension> GetUIExtensionPlugins(string extendedInfoType)
        {
            // Same scheme as GetExtendedInfoManagers, but it reads the UIPlugins section and
            // creates UIExtensionPlugin items.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return new List<IWKUIPlugInExtension>();
            XmlNode lRootXmlNode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_UIPlugins + "/" + C_ExtendedInfoType  + "[@type='" + extendedInfoType + "']");
            
            if (lRootXmlNode == null) return new List<IWKUIPlugInExtension>();
			List<IWKUIPlugInExtension> retValue = new List<IWKUIPlugInExtension> ();
            foreach (XmlNode l_node in
                lRootXmlNode.SelectNodes(C_UIExtensionPlugin))
            {

                object l_obj = pfCreateInstanceAndConfigure(l_node);
                IWKUIPlugInExtension l_IWKUIPlugInExtension = l_obj as IWKUIPlugInExtension;
                if (l_IWKUIPlugInExtension == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKUIPlugInExtension inteface");
				retValue.Add(l_IWKUIPlugInExtension);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the IWKUIPlugInExtension with the given name
        /// </summary>
        public IWKUIPlugInExtension GetUIExtensionPlugin(string extendedInfoType, string pluginName)
        {
            // Matches both the type filter and the plugin name; null when either does not match,
            // and an exception when the type is wrong.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_UIPlugins + "/" + C_ExtendedInfoType + "[@type='" + extendedInfoType + "']/" + C_UIExtensionPlugin + "[@name='" + pluginName + "']" );
			
            if (lnode == null) return null;
			
			object l_obj = pfCreateInstanceAndConfigure(lnode);
            IWKUIPlugInExtension retValue = l_obj as IWKUIPlugInExtension;
            if (retValue == null)
                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKUIPlugInExtension inteface");
            return retValue ;
			
        }


        /// <summary>
        /// Returns an instance of the IWKGlobalPreferencesAndCapabilities.
        /// </summary>
        public  IWKGlobalPreferencesAndCapabilities GetGlobalPreferencesAndCapabilities()
        {
            // Reads a single element under DataManagers. It returns null without a manifest or
            // without the element, since this getter has no built-in default.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/DataManagers/GlobalPreferencesAndCapabilities");
			
            if (lnode == null) return null;
			
			object lobj = pfCreateInstanceAndConfigure(lnode);
            IWKGlobalPreferencesAndCapabilities retValue  = lobj as IWKGlobalPreferencesAndCapabilities;
			if (retValue == null)
				throw new Exception("Could not cast object " + lobj.GetType().Name + " to IWKConfigGlobalPreferencesAndCapabilities inteface");
			return retValue;
        }

        /// <summary>
        /// Returns an instance of the IWKStudioPreferencesAndCapabilities by invoking the configured Plugin.
        /// </summary>
        public IWKStudioPreferencesAndCapabilities GetStudioPreferencesAndCapabilities()
        {
            // Same single-element pattern as GetGlobalPreferencesAndCapabilities, applied to
            // StudioPreferencesAndCapabilities.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/DataManagers/StudioPreferencesAndCapabilities");
			
            if (lnode == null) return null;
			
			object lobj = pfCreateInstanceAndConfigure(lnode);
            IWKStudioPreferencesAndCapabilities retValue  = lobj as IWKStudioPreferencesAndCapabilities;
			if (retValue == null)
				throw new Exception("Could not cast object " + lobj.GetType().Name + " to IWKConfigStudioPreferencesAndCapabilities inteface");
			return retValue;
        }


        /// <summary>
        /// Returns an instance of the IWKCustomerInfo .
        /// </summary>
        public IWKCustomerInfo  GetCustomerInfoDataManager()
        {
            // Same single-element pattern, applied to CustomerInfoDataManager under DataManagers.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/DataManagers/CustomerInfoDataManager");
			
            if (lnode == null) return null;
			
			object lobj = pfCreateInstanceAndConfigure(lnode);
            IWKCustomerInfo retValue = lobj as IWKCustomerInfo;
			if (retValue == null)
				throw new Exception("Could not cast object " + lobj.GetType().Name + " to ICustomerInfo inteface");
			return retValue;
        }


        /// <summary>
        /// Returns an instance of the specific plugin with the given name.
        /// </summary>
        public object GetSpecificPlugin(string pluginName)
        {
            // Returns the created object uncast, so the caller checks its type. For the
            // LEGACY_IBPointDataManager name only, when no entry or no manifest exists, a built-in
            // data manager is created if the product behaviour equals the default behaviour string
            // that GetLegacyInfo supplies. Any other behaviour throws. Other unknown names give
            // null.
            object retValue = null;
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager != null)
            {
                XmlNode lnode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/Specific/Entry[@name='" + pluginName + "']");

                if (lnode != null)
                {
                    retValue = pfCreateInstanceAndConfigure(lnode);
                    // Traces the concrete type name so the object handed back untyped can be
                    // identified in logs.
                    ms_tc.TraceMessage("Object type for pluginName " + pluginName + " is " + retValue.GetType().FullName);
                }
            }
            if (retValue== null && pluginName == C_LEGACY_IBPointDataManager) 
            {
                    // pfGetProductBehaviour can itself throw when an integration name is set but
                    // the manifest has no behaviour attribute.
                    if (pfGetProductBehaviour() == "BPSTUDIO")
                    {
                        ms_tc.TraceMessage("pfGetProductBehaviour == 'BPSTUDIO' pluginName == LEGACY_IBPointDataManager creating and returning default instance VALLAREX.Cosmo.Business.BPStudioDataManager, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb");
                        retValue = pfCreateInstanceFromAssemblyQualifiedClassName("VALLAREX.Cosmo.Business.BPStudioDataManager, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb" , null);
                        if (retValue == null)
                            throw new Exception("pfCreateInstanceFromAssemblyQualifiedClassName for 'VALLAREX.Cosmo.Business.BPStudioDataManager, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb' returned null");
                    }
                    else
                    {
                        throw new Exception("Could not determine any instance for the request LEGACY_IBPointDataManager");
                    }
            }
            return retValue;


        }


        /// <summary>
        /// The layer enum's string form names the section under StudioEventSubscribers. Each
        /// created subscriber has LayerType set to the requested layer before it is added.
        /// </summary>
        public IList<IWKStudioEventsSubscriber> GetWKStudioEventsSubscribers(LayerType layerType)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return new List<IWKStudioEventsSubscriber>();
            XmlNode lRootXmlNode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_StudioEventSubscribers + "/" + layerType  );
            
            if (lRootXmlNode == null) return new List<IWKStudioEventsSubscriber>();
			List<IWKStudioEventsSubscriber> retValue = new List<IWKStudioEventsSubscriber> ();
            foreach (XmlNode l_node in
                lRootXmlNode.SelectNodes(C_StudioEventSubscriber))
            {

                object l_obj = pfCreateInstanceAndConfigure(l_node);
                IWKStudioEventsSubscriber l_IWKStudioEventsSubscriber = l_obj as IWKStudioEventsSubscriber;
                if (l_IWKStudioEventsSubscriber == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKStudioEventsSubscriber inteface");
                l_IWKStudioEventsSubscriber.LayerType = layerType;
                retValue.Add(l_IWKStudioEventsSubscriber);
            }
            return retValue;
        }
        /// <summary>
        /// Single-subscriber lookup by layer and name; LayerType is set on the instance before it
        /// is returned.
        /// </summary>
        public IWKStudioEventsSubscriber GetWKStudioEventsSubscriber(LayerType layerType, string pluginName)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_StudioEventSubscribers + "/" + layerType + "/" + C_StudioEventSubscriber + "[@name='" + pluginName + "']" );
			
            if (lnode == null) return null;
			
			object l_obj = pfCreateInstanceAndConfigure(lnode);
            IWKStudioEventsSubscriber retValue = l_obj as IWKStudioEventsSubscriber;
            if (retValue == null)
                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKStudioEventsSubscriber inteface");
            retValue.LayerType = layerType;
			return retValue;
        }
        /// <summary>
        /// Same layered scheme as GetWKStudioEventsSubscribers, under UserEventSubscribers.
        /// </summary>
        public IList<IWKUserEventsSubscriber> GetWKUserEventsSubscribers(LayerType layerType)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return new List<IWKUserEventsSubscriber>();
            XmlNode lRootXmlNode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_UserEventSubscribers + "/" + layerType  );
            
            if (lRootXmlNode == null) return new List<IWKUserEventsSubscriber>();
			List<IWKUserEventsSubscriber> retValue = new List<IWKUserEventsSubscriber> ();
            foreach (XmlNode l_node in
                lRootXmlNode.SelectNodes(C_UserEventSubscriber))
            {

                object l_obj = pfCreateInstanceAndConfigure(l_node);
                IWKUserEventsSubscriber l_IWKUserEventsSubscriber = l_obj as IWKUserEventsSubscriber;
                if (l_IWKUserEventsSubscriber == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKUserEventsSubscriber inteface");
                l_IWKUserEventsSubscriber.LayerType = layerType;

				retValue.Add(l_IWKUserEventsSubscriber);
            }
            return retValue;
        }
        /// <summary>
        /// Single user-event subscriber by layer and name; null when there is no manifest or no
        /// match.
        /// </summary>
        public IWKUserEventsSubscriber GetWKUserEventsSubscriber(LayerType layerType, string pluginName)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_UserEventSubscribers + "/" + layerType + "/" + C_UserEventSubscriber + "[@name='" + pluginName + "']" );
			
            if (lnode == null) return null;
			
			object l_obj = pfCreateInstanceAndConfigure(lnode);
            IWKUserEventsSubscriber retValue = l_obj as IWKUserEventsSubscriber;
            if (retValue == null)
                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKUserEventsSubscriber inteface");
            retValue.LayerType = layerType  ;
			return retValue;
        }

        /// <summary>
        /// The built-in init data provider is always created first, even with no manifest
        /// registered, so a successful call never returns an empty list. Providers from the
        /// manifest follow in document order.
        /// </summary>
        public IList<IInitDataFileProvider> GetInitDataFileProviders()
        {
            List<IInitDataFileProvider> retValue = new List<IInitDataFileProvider>();
                ms_tc.TraceMessage("Add the InitDataFromMenuProvider. this is a builtinplugin to get PAC from menues. It must be alwayspresent and don0t have to be put in the config in any case", TraceEventType.Information);
                object l_obj =
                    pfCreateInstanceFromAssemblyQualifiedClassName(
                    "VALLAREX.Cosmo.Plugins.InitDataFromMenuProvider, vallarex.cosmo.plugins, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", null  );
                if (l_obj == null)
                    throw new Exception("pfCreateInstanceFromAssemblyQualifiedClassName for 'VALLAREX.Cosmo.Plugins.InitDataFromMenuProvider, vallarex.cosmo.plugins, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb' returned null");
                IInitDataFileProvider l_IInitDataFileProvider = l_obj as IInitDataFileProvider;
                if (l_IInitDataFileProvider == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IInitDataFileProvider inteface");
                retValue.Add(l_IInitDataFileProvider);

            
            // The manifest is consulted only after the built-in is created, so a failure creating
            // the built-in throws before any registration check runs.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager != null)
            {
                XmlNode lRootXmlNode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_InitDataProviders);
                if (lRootXmlNode != null)
                {
                    foreach (XmlNode l_node in
                             lRootXmlNode.SelectNodes(C_InitDataProvider))
                    {

                        object l_obj1 = pfCreateInstanceAndConfigure(l_node);
                        IInitDataFileProvider l_IInitDataFileProvider1 =
                            l_obj1 as IInitDataFileProvider;
                        if (l_IInitDataFileProvider1 == null)
                            throw new Exception("Could not cast object " + l_obj1.GetType().Name +
                                                " to IInitDataFileProvider inteface");
                        retValue.Add(l_IInitDataFileProvider1);
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Looks only in the manifest, so the built-in provider that GetInitDataFileProviders adds
        /// cannot be fetched by name here.
        /// </summary>
        public IInitDataFileProvider GetInitDataFileProvider(string pluginName)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_InitDataProviders + "/" + C_InitDataProvider + "[@name='" + pluginName + "']" );
			
            if (lnode == null) return null;
			

			object l_obj = pfCreateInstanceAndConfigure(lnode);
            IInitDataFileProvider retValue = l_obj as IInitDataFileProvider;
            if (retValue == null)
                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to lIInitDataFileProvider inteface");
			return retValue;
        }

        /// <summary>
        /// Manifest subscribers come first, then pfAddBuiltIn appends the built-ins. For the Server
        /// layer the built-ins are added even when no manifest is registered.
        /// </summary>
        public IList<IWKApplicationEventsSubscriber > GetWKApplicationEventsSubscribers (LayerType layerType)
        {
            List<IWKApplicationEventsSubscriber> lListIWKApplicationEventsSubscriber = new List<IWKApplicationEventsSubscriber>();

            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager != null)
            {
                XmlNode lRootXmlNode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_ApplicationEventSubscribers + "/" + layerType);
                if (lRootXmlNode != null)
                {
                    foreach (XmlNode l_node in
                             lRootXmlNode.SelectNodes(C_ApplicationEventSubscriber))
                    {

                        object l_obj = pfCreateInstanceAndConfigure(l_node);
                        IWKApplicationEventsSubscriber l_IWKApplicationEventsSubscriber =
                            l_obj as IWKApplicationEventsSubscriber;
                        if (l_IWKApplicationEventsSubscriber == null)
                            throw new Exception("Could not cast object " + l_obj.GetType().Name +
                                                " to IWKApplicationEventsSubscriber inteface");
                        // LayerType is set from the requested layer, matching what the built-ins
                        // receive in pfAddBuiltIn.
                        l_IWKApplicationEventsSubscriber.LayerType = layerType;
                        lListIWKApplicationEventsSubscriber.Add(l_IWKApplicationEventsSubscriber);
                    }
                }
            }
            return pfAddBuiltIn(lListIWKApplicationEventsSubscriber, layerType);
        }

        /// <summary>
        /// For the Server layer only, appends four built-in subscribers in a fixed order, each
        /// marked with the Server layer. Other layers get the list back unchanged. The list passed
        /// in is modified and then returned.
        /// </summary>
        private IList<IWKApplicationEventsSubscriber> pfAddBuiltIn(List<IWKApplicationEventsSubscriber> lListIWKApplicationEventsSubscriber, LayerType pLayerType)
        {
            if (pLayerType == LayerType.Server) 
            {

                object l_obj;

                l_obj =
                    pfCreateInstanceFromAssemblyQualifiedClassName(
                    "VALLAREX.Cosmo.Business.DbMaintenanceScheduler, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", null  );
                IWKApplicationEventsSubscriber l_IWKApplicationEventsSubscriber =
                    l_obj as IWKApplicationEventsSubscriber;
                if (l_IWKApplicationEventsSubscriber == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name +
                                        " to IWKApplicationEventsSubscriber inteface");
                l_IWKApplicationEventsSubscriber.LayerType = LayerType.Server;
                lListIWKApplicationEventsSubscriber.Add(l_IWKApplicationEventsSubscriber);

                l_obj =
                    pfCreateInstanceFromAssemblyQualifiedClassName(
                    "VALLAREX.Cosmo.Business.SendSystemInfoScheduler, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", null);
                l_IWKApplicationEventsSubscriber =
                    l_obj as IWKApplicationEventsSubscriber;
                if (l_IWKApplicationEventsSubscriber == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name +
                                        " to IWKApplicationEventsSubscriber inteface");
                l_IWKApplicationEventsSubscriber.LayerType = LayerType.Server;
                lListIWKApplicationEventsSubscriber.Add(l_IWKApplicationEventsSubscriber);

                l_obj =
                    pfCreateInstanceFromAssemblyQualifiedClassName(
                        "VALLAREX.Cosmo.Business.NetupDocumentsUpdater, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb",
                        null);
                l_IWKApplicationEventsSubscriber =
                    l_obj as IWKApplicationEventsSubscriber;
                if (l_IWKApplicationEventsSubscriber == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name +
                                        " to IWKApplicationEventsSubscriber inteface");
                l_IWKApplicationEventsSubscriber.LayerType = LayerType.Server;
                lListIWKApplicationEventsSubscriber.Add(l_IWKApplicationEventsSubscriber);

                l_obj =
                    pfCreateInstanceFromAssemblyQualifiedClassName(
                    "VALLAREX.Cosmo.Business.DbBackupScheduler, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", null);
                l_IWKApplicationEventsSubscriber =
                    l_obj as IWKApplicationEventsSubscriber;
                if (l_IWKApplicationEventsSubscriber == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name +
                                        " to IWKApplicationEventsSubscriber inteface");
                l_IWKApplicationEventsSubscriber.LayerType = LayerType.Server;
                lListIWKApplicationEventsSubscriber.Add(l_IWKApplicationEventsSubscriber);

            }
            return lListIWKApplicationEventsSubscriber;
        }


        /// <summary>
        /// Looks only in the manifest, so none of the Server built-ins can be fetched by name here.
        /// </summary>
        public IWKApplicationEventsSubscriber GetWKApplicationEventsSubscriber(LayerType layerType, string pluginName)
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return null;
            XmlNode lnode = 
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_ApplicationEventSubscribers + "/" + layerType + "/" + C_ApplicationEventSubscriber + "[@name='" + pluginName + "']" );
			
            if (lnode == null) 
                return null;
			
			object l_obj = pfCreateInstanceAndConfigure(lnode);
            IWKApplicationEventsSubscriber retValue = l_obj as IWKApplicationEventsSubscriber;
            if (retValue == null)
                throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKApplicationEventsSubscriber inteface");
            retValue.LayerType = layerType;
			return retValue;
        }

        /// <summary>
        /// Returns an instance of the ILicenseManager .
        /// </summary>
        public ILicenseManager GetLicenseManager()
        {
            // Falls back to the built-in license manager when there is no manifest, no
            // LicenseManager element, or a configured object that does not implement
            // ILicenseManager. Unlike the other getters, a wrong type is replaced instead of being
            // reported.
            object l_obj = null;
            ILicenseManager  retValue = null;
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager != null)
            {

                XmlNode lnode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/LicenseManager");
                if (lnode != null)
                {
                    l_obj = pfCreateInstanceAndConfigure(lnode);
                    retValue  = l_obj as ILicenseManager ;

                }
            }
            // A failing creation or cast of the built-in still throws, so this method returns a
            // non-null manager or an exception.
            if (retValue  == null)
            {
                    ms_tc.TraceMessage("Add default LicenseManager named basemenu for database was found");
                    l_obj =
                        pfCreateInstanceFromAssemblyQualifiedClassName(
                        "VALLAREX.Cosmo.Plugins.License.LicenseManager, vallarex.cosmo.plugins, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", null);
                    if (l_obj == null)
                        throw new Exception("pfCreateInstanceFromAssemblyQualifiedClassName for 'VALLAREX.Cosmo.Plugins.LicenseManager, vallarex.cosmo.plugins, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb' returned null");
                    retValue  = l_obj as ILicenseManager ;
                    if (retValue  == null)
                        throw new Exception("Could not cast object " + l_obj.GetType().Name + " to ILicenseManager inteface");
            }
            return retValue;
        }


        /// <summary>
        /// Creates the default provider type when there is no manifest or no
        /// PracticeTemplatesInfoProvider element. Type.GetType throws if that type cannot be
        /// loaded, and the as cast gives null if it does not implement the interface. A configured
        /// element that yields the wrong type throws.
        /// </summary>
        public IPracticeTemplatesInfoProvider GetPracticeTemplatesInfoProviderProvider()
        {
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null)
            {
                Type l_Type = Type.GetType("VALLAREX.Cosmo.Business.DirStudio.DefaultPracticeTemplatesInfoProvider, vallarex.cosmo.business.dirstudio, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", true, true);
                return Activator.CreateInstance(l_Type) as IPracticeTemplatesInfoProvider;

            }
            XmlNode lnode =
                l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/PracticeTemplatesInfoProvider");
            if (lnode == null)
            {
                Type l_Type = Type.GetType("VALLAREX.Cosmo.Business.DirStudio.DefaultPracticeTemplatesInfoProvider, vallarex.cosmo.business.dirstudio, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", true, true);
                return Activator.CreateInstance(l_Type)as IPracticeTemplatesInfoProvider;

            }
            object lobj = pfCreateInstanceAndConfigure(lnode);
            IPracticeTemplatesInfoProvider retValue = lobj as IPracticeTemplatesInfoProvider;
            if (retValue == null)
                throw new Exception("Could not cast object " + lobj.GetType().Name + " to lIPracticeTemplatesInfoProvider inteface");
            return retValue;

        }




        /// <summary>
        /// Returns an list of the IDSEventSubscriber 
        /// </summary>
        public IList<IDSEventSubscriber> GetDSEventsSubscribers(LayerType layerType)
        {
            // Same layered scheme as the other subscriber lists, applied under DSEventSubscribers;
            // each created subscriber gets the requested LayerType.
            XMLDocManager l_XMLDocManager = pfXMLDocManager();
            if (l_XMLDocManager == null) return new List<IDSEventSubscriber>();
            XmlNode lRootXmlNode =
                    l_XMLDocManager.ManifestXMLDoc.SelectSingleNode("/PluginManifest/" + C_DSEventSubscribers + "/" + layerType);

            if (lRootXmlNode == null) return new List<IDSEventSubscriber>();
            List<IDSEventSubscriber> retValue = new List<IDSEventSubscriber>();
            foreach (XmlNode l_node in
                lRootXmlNode.SelectNodes(C_DSEventSubscriber))
            {

                object l_obj = pfCreateInstanceAndConfigure(l_node);
                IDSEventSubscriber l_IWKDSEventsSubscriber = l_obj as IDSEventSubscriber;
                if (l_IWKDSEventsSubscriber == null)
                    throw new Exception("Could not cast object " + l_obj.GetType().Name + " to IWKUserEventsSubscriber inteface");
                l_IWKDSEventsSubscriber.LayerType = layerType;
                retValue.Add(l_IWKDSEventsSubscriber);
            }
            return retValue;
        }






    }
}
