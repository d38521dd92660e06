using System;
using System.Xml;
using System.Collections.Generic;

using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
    /// <summary>Questa classe iniziaòizza le aree necessarie a definire una configurazione multipla
    /// La classe è progettata per poter essere istanziate senza query addizionali, è sufficientele in base
    /// ai parametri ricevuti nel programma di avvio.</summary>
    public class ConfigDriver
    {
        /// <summary>
        /// Private so that instances come only from Create, which guarantees at least one item and
        /// sets Position, IsFirst and IsLast on every item.
        /// </summary>
        private ConfigDriver()
        {
        }

        // Se inizializato da un file di configurazione e non da commandline
        // la generazione della collection non può avvenire se non in costruttore
        // per via del backwards compatibility solo con la lista delle collection
        // posso sempre testare la criticità dell esistenza della lista
        public List<ConfigItem> ConfigItems = new List<ConfigItem>();

        /// <summary>Questa funzione viene chiamata in automatico all 'avvio.
        /// Vuol dire che nessuno la viene forzata dall esterno
        /// si aspetta una sola configurazione obbligatoria
        /// oltre a quella SaaS : la configurazione da commandline </summary>
        /// <remarks>I valori sono presi dalla config da commandline passata al main dei process unit</remarks>
        public static ConfigDriver Create(string[] args)
        {
            // Builds the item list from the config file. Each product section whose name attribute
            // is exactly "Server" adds one unnamed item with a connection string. Create throws if
            // no such section exists. Duplicate Server sections each add their own item.
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                ConfigDriver lConfigDriver;
                lConfigDriver = new ConfigDriver();

                if (lConfigDriver.ConfigItems.Count == 0)
                {
                    lTraceContextProcInvocation.TraceMessage("No Saasconfig info in commandline. Reading from wkisuite config file", System.Diagnostics.TraceEventType.Information);
                    // la connessine sta altrove al di fuori del path Server
                    // ma cmq mi rendo disponibile fin da subito con Server perchè la commandline corrente va a seguire 
                    XmlDocument lWkiconfigXMLDoc = new XmlDocument();
                    // The path comes from WSIOTempManager. A missing or malformed file makes Load
                    // throw, and the exception leaves Create.
                    lWkiconfigXMLDoc.Load(WSIOTempManager.GetConfigFullPath());
                    // workaround percommons con configurazioni multiple
                    if (lConfigDriver.ConfigItems.Count == 0)
                    {
                        lTraceContextProcInvocation.TraceMessage("No named configs found. Searcing for the standard config. Wich can be a normal DS or a SAAS installation with no customer configured yet", System.Diagnostics.TraceEventType.Information);
                        foreach (XmlNode lNodeSection in lWkiconfigXMLDoc.SelectNodes("/VallarexConfig/Product[@name='" + SystemParameters.PRODUCT_CONFIG + "']/Section"))
                        {
                            XmlAttribute lAttrNameSection = lNodeSection.Attributes["name"];
                            // The match is case sensitive, and sections without a name attribute
                            // are skipped.
                            if (lAttrNameSection != null && lAttrNameSection.Value == "Server")
                            {
                                // tutte le info di DbLicenze e DbCosmo stanno dentro il path server
                                ConfigItem lConfigItem = new ConfigItem();
                                lConfigItem.ConfigName = string.Empty;
                                lConfigItem.HasConnectionString = true;
                                lTraceContextProcInvocation.TraceMessage("Adding item=" + lConfigItem.ConfigName + " lConfigItem.HasConnectionString=" + lConfigItem.HasConnectionString, System.Diagnostics.TraceEventType.Information);
                                lConfigDriver.ConfigItems.Add(lConfigItem);
                            }
                        }
                    }
                }
                // After this check callers can rely on ConfigItems holding at least one element.
                if (lConfigDriver.ConfigItems.Count == 0)
                {
                    throw new Exception("lConfigDriver.ConfigItems.Count ==0 (no server section found in config file?)");
                }
                lTraceContextProcInvocation.TraceMessage("lConfigDriver.ConfigItems.Count=" + lConfigDriver.ConfigItems.Count);

                for (int i = 0; i < lConfigDriver.ConfigItems.Count; i++)
                {
                    ConfigItem lConfigItem = lConfigDriver.ConfigItems[i];
                    // Position is 1-based, so three items get 1, 2 and 3.
                    lConfigItem.Position = i + 1;
                    if (i == 0)
                    {
                        lConfigItem.IsFirst = true;
                    }
                    else
                    {
                        lConfigItem.IsFirst = false;
                    }

                    // A single item is both first and last.
                    if (i == lConfigDriver.ConfigItems.Count - 1)
                    {
                        lConfigItem.IsLast = true;
                    }
                    else
                    {
                        lConfigItem.IsLast = false;
                    }
                    // With three items only the middle one reaches here, and it ends with both
                    // flags false.
                    if (i != 0 && i != lConfigDriver.ConfigItems.Count - 1)
                    {
                        lConfigItem.IsLast = false;
                        lConfigItem.IsFirst = false;
                    }
                    lTraceContextProcInvocation.TraceMessage("i=" + i + " config=" + lConfigItem.ConfigName +
                        " IsFirst=" + lConfigItem.IsFirst + " IsLast=" + lConfigItem.IsLast, System.Diagnostics.TraceEventType.Information);

                }

                return lConfigDriver;
            }
        }

        /// <summary>
        /// Both properties read ActiveConfig, so they throw NullReferenceException until
        /// SetActiveConfig has been called.
        /// </summary>
        public bool IsLast { get { return ActiveConfig.IsLast; } }

        public bool IsFirst { get { return ActiveConfig.IsFirst; } }
        public bool IsSaasEnvironment { get { return false; } }

        // Serve ad accultrare la config scelta dall'utente e da impostare come cfg di produttore .VallarexConfig.product.cfg

        ConfigItem m_ActiveConfig;
        public ConfigItem ActiveConfig
        {
            get { return m_ActiveConfig; }
        }

        /// <summary>
        /// The field is assigned before tracing, so a null argument is stored and then the trace
        /// line throws.
        /// </summary>
        public void SetActiveConfig(ConfigItem pConfigItem)
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext())
            {
                m_ActiveConfig = pConfigItem;
                lTraceContextProcInvocation.TraceMessage("ActiveConfig set to " + m_ActiveConfig.ConfigName, System.Diagnostics.TraceEventType.Information);
            }
        }

        /// <summary>
        /// True only with two or more items.
        /// </summary>
        public bool HasMultipleConfig
        {
            get
            {
                if (this.ConfigItems.Count > 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    /// <summary>Raggruppa tutte le informazioni di configurazione provenienti sia dal wkiconfig che dagli argomenti a linea di comando</summary>
    public class ConfigItem
    {
        /// <summary>
        /// Defaults describe a lone item: Position stays 0 until Create numbers it, and it is both
        /// first and last.
        /// </summary>
        public int Position = 0;
        // possibile distinguere tra 2 configurazioni tramite il fatto che una non punta subito
        // alla directory corretta di cosmoLocale fino a che la collezione non sarà stata correttamente
        // indirizzata
        public bool HasConnectionString = true;

        public string ConfigName = string.Empty;
        public bool IsLast = true;
        public bool IsFirst = true;
    }
}
