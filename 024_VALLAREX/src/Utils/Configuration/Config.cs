using System;
using System.IO;
using System.Xml;
using System.Configuration;
using System.Collections;

namespace VALLAREX.Utils.Configuration
{
    /// <summary>
    /// Reads configuration entries from XML documents, one per application name, that are loaded
    /// through Documents.XMLDoc.
    /// </summary>
    public class Config
    {
        

        /// <summary>
        /// Cache of config objects keyed on Config file name and with values HashTables of DateTime and XMLDocuments
        /// </summary>
        private static Hashtable ms_CachedFiles = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Delegate usato per cambio del file di configurazione
        /// </summary>
        /// <param name="p_source">The source of the event</param>
        /// <param name="p_ConfigFileChangedEventArgs">The directory or file path of the changed file or directory</param>
        public delegate void ConfigFileChangedEventHandler(object p_source, ConfigFileChangedEventArgs p_ConfigFileChangedEventArgs);

        //**************************************************************************
        /// <summary>
        /// Called if the file is changed and the configuration setting is set to autoreset
        /// </summary>
        public static event ConfigFileChangedEventHandler ConfigFileChangedEvent;


        #region accessoria
        /// <summary>
        /// internal function invoked on the static event
        /// </summary>
        /// <param name="p_configname">the name that identify the path on configuration</param>
        /// <param name="p_path">the path on file system involved on the event</param>
        internal static void FileChanged(string p_configname, string p_path)
        {

            //--invoca l'evento di cambiamento del file
            if (ConfigFileChangedEvent != null)
            {
                // The event is static, so it is raised with a null sender. The handler is read
                // twice, so it can become null between the check and the call if the last
                // subscriber leaves.
                ConfigFileChangedEvent(null, new ConfigFileChangedEventArgs(p_path, p_configname));
            }

        }
        #endregion

        /// <summary>
        /// cerca il nodo relativo al pAppName e con la chiave specificata
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static XmlNode XMLNodeEntry(string appName, string key)
        {
            return XMLNodeEntry(appName, key, true);
        }

        /// <summary>
        /// restituisce la lista dei nodi relativi alla chiave
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static XmlNodeList XMLNodeListEntry(string appName, string key)
        {
            XmlDoc lxdoc = GetDocTransparent(appName);
            try
            {
                // A timeout of -1 waits forever for the reader lock. The nodes are returned after
                // the lock is released, so callers read them without the lock.
                lxdoc.ReaderWriterLock.AcquireReaderLock(-1);
                return lxdoc.Document.SelectNodes(pf_Root(appName) + key);
            }
            finally
            {
                lxdoc.ReaderWriterLock.ReleaseLock();
            }
        }
        /// <summary>
        /// Recupera la configurazione parametrica
        /// </summary>
        /// <param name="appName">nome dell'applicazione utilizzato per evitare sovrapposizioni</param>
        /// <param name="key">chiave utilizzata per la ricerca nella configurazione del param file</param>
        /// <param name="p_raiseerror"></param>
        /// <returns></returns>
        public static XmlNode XMLNodeEntry(string appName, string key, bool p_raiseerror)
        {

            try
            {
                XmlDoc lxdoc = GetDocTransparent(appName);
                try
                {
                    lxdoc.ReaderWriterLock.AcquireReaderLock(-1);

                    // With p_raiseerror, XMLUtils.GetNodeSafe is used. Without it,
                    // SelectSingleNode returns null when the key is missing.
                    if (p_raiseerror)
                    {
                        return XMLUtils.GetNodeSafe(lxdoc.Document, pf_Root(appName) + key);
                    }
                    else
                    {
                        return lxdoc.Document.SelectSingleNode(pf_Root(appName) + key);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    lxdoc.ReaderWriterLock.ReleaseLock();
                }
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Recupera la configurazione parametrica
        /// </summary>
        /// <param name="appName">nome dell'applicazione utilizzato per evitare sovrapposizioni</param>
        /// <param name="key">chiave utilizzata per la ricerca nella configurazione del param file</param>
        /// <returns></returns>
        public static string Entry(string appName, string key)
        {
            return Entry(appName, key, true);
        }

        /// <summary>
        /// Recupera la configurazione parametrica
        /// </summary>
        /// <param name="appName">nome dell'applicazione utilizzato per evitare sovrapposizioni</param>
        /// <param name="key">chiave utilizzata per la ricerca nella configurazione del param file</param>
        /// <param name="p_raiseError"></param>
        /// <returns></returns>
        public static string Entry(string appName, string key, bool p_raiseError)
        {

            if (p_raiseError)
            {
                // This overload reads the document without taking the reader lock, unlike the
                // other read methods.
                return XMLUtils.GetNodeSafe(GetDocTransparent(appName).Document, pf_Root(appName) + key).InnerText;
            }
            else
            {

                XmlNode ln = GetDocTransparent(appName).Document.SelectSingleNode(pf_Root(appName) + key);
                //--se non esiste il nodo
                if (ln == null)
                {
                    return null;
                }
                return ln.InnerText;
            }
        }

        /// <summary>
        /// Esegue un controllo di presenza sul configurazione
        /// </summary>
        /// <param name="appName">nome dell'applicazione utilizzato per evitare sovrapposizioni</param>
        /// <param name="key">chiave utilizzata per la ricerca nella configurazione del param file</param>
        /// <returns></returns>
        public static bool Contains(string appName, string key)
        {
            XmlDoc lxdoc = GetDocTransparent(appName);
            try
            {
                lxdoc.ReaderWriterLock.AcquireReaderLock(-1);

                // The path is built with pf_Root, so it looks in the same place as Entry does.
                XmlNode ln = lxdoc.Document.SelectSingleNode(pf_Root(appName) + key);
                if (ln == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            finally
            {
                lxdoc.ReaderWriterLock.ReleaseLock();
            }
        }

        /// <summary>
        /// restutuisce il path di base da dove costruire i Path per il file di configurazione
        /// </summary>
        /// <param name="p_appName"></param>
        /// <returns></returns>
        public static string ConfigBaseLocation(string p_appName)
        {
            //--se il nome è uguale a #CONFIG# restituisce il path del file di configurazione
            if (p_appName == "#CONFIG#")
            {
                return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            }
            //--recupera il nome della directory da dove caricarlo dall'appsetting, 
            string lpath = ConfigurationSettings.AppSettings[p_appName];
            if (lpath != null)
            {
                return lpath;
            }
            else
            {

                throw new Exception("appName:'" + p_appName + "' not found in configuration settings");
            }

        }

        /// <summary>
        /// recupera lo schema radice di acceso ai nodi
        /// </summary>
        /// <param name="p_Appname"></param>
        /// <returns></returns>
        static private string pf_Root(string p_Appname)
        {
            //--se il nome è uguale a #CONFIG# la radice è vuota
            if (p_Appname == "#CONFIG#")
            {
                // For "#CONFIG#" the key is used as a full XPath, so callers must include its root
                // themselves.
                return "";
            }
            else
            {
                return "/root/";
            }
        }

        //--trasparenza temporale nell'utilizzo della parte BUSINESS of RGP
        internal static XmlDoc GetDocTransparent(string appName)
        {
            return Documents.XMLDoc(appName);
        }
    }

}
