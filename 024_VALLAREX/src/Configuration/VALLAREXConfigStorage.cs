/*
 * Reads and writes string-valued configuration attributes, addressed by product, section, key and
 * attribute name, in two XML files: a system file whose path comes from the registry and a client
 * copy under the temp folder. The static constructor runs ReloadInfoFromRegistryKeys, which
 * resolves both paths and creates either file with an empty root when it is missing or
 * zero-length. Get, Set and Del each pick a file, fetch its parsed LayerXML from a cache keyed by
 * lowercased full path, and call Navigate or DeleteNode under that layer's reader/writer lock. The
 * cache reloads a layer when the file on disk changes, and failures are copied into one shared
 * error record.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Microsoft.Win32;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// Servizi di lettura/scrittura delle informazioni di configurazione presenti
	/// nei file di configurazione (di sistema e client).
	/// </summary>
	public static class VALLAREXConfigStorage
	{
		/// <summary>
		/// Selects the target file: every public operation compares only against CLIENT, so CLIENT
		/// and its aliases use the client file and every other value uses the system file.
		/// </summary>
		public enum PARAMETER_TYPE
		{
			SYSTEM = 1,
			CLIENT = 2,
			// other names the callers use: the per-user ones mean the client copy, the rest the system file
			USER = CLIENT, User = CLIENT, PT_USER = CLIENT, USER_PARAMETER = CLIENT,
			Machine = SYSTEM, LICENSE = SYSTEM, VALUE = SYSTEM, STRING = SYSTEM, String = SYSTEM, LOCAL = SYSTEM, PLAIN_TEXT = SYSTEM, HKEY_LOCAL_MACHINE = SYSTEM
		}
		/// <summary>
		/// Sentinel default that MovParameter passes to GetParameter; if it comes back unchanged
		/// the source attribute is taken as not stored.
		/// </summary>
		public const string DEFAULT_VALUE = "__default_value__";
		/// <summary>
		/// Attribute name substituted by GetParameter and SetParameter when the caller passes null
		/// or an empty string.
		/// </summary>
		public const string DEFAULT_NAME = "default";
		const string LC_DEFAULT = "default";

		/// <summary>
		/// Both paths are filled by ReloadInfoFromRegistryKeys; while the static constructor's
		/// reload fails they stay empty, and every read or write then throws from pf_GetLayer.
		/// </summary>
		private static string _configFileNameSystem = "";
		private static string _configFileNameClient = "";
		private static string _schemaFileName ="";
		/// <summary>
		/// Serializes access to the CSV log in pfLogIfRequired.
		/// </summary>
		static object _lockObject = new object();
        /// <summary>
        /// Taken by pf_GetLayer so that only one thread at a time reloads a layer and replaces its
        /// cache entry.
        /// </summary>
        internal static object _lockObject2 = new object();

		/// <summary>
		/// Imposta una variabile globale con il nome del file .XSD
		/// </summary>
		public static string SchemaFileName {
			get { return _schemaFileName; }
			set
			{
				_schemaFileName = value;
			}
		}
		public static string ConfigFileNameSystem {
			get { return _configFileNameSystem; }
		}

		/// <summary>
		/// Maps the lowercased full path of a config file to its parsed LayerXML. Entries are added
		/// only by pf_GetLayer, after a successful load.
		/// </summary>
		static System.Collections.Hashtable m_layersXML = new Hashtable();

        /// <summary>
        /// Last error seen by any thread. Failed Navigate/DeleteNode calls and exceptions overwrite
        /// its fields, so concurrent failures replace each other.
        /// </summary>
        public static RTError errorRT 
		{
            get { return _errorRT; }
		}
        private static RTError _errorRT;

        /// <summary>
        /// Empties the whole cache, so the next access to each file parses it again from disk.
        /// LayerXML instances already obtained are not affected.
        /// </summary>
        public static void FlushInMemoryConfigs()
        {
            using (TraceContext ev = new TraceContext())
            {
                try
                {
                    if (m_layersXML != null)
                        m_layersXML.Clear();
                }

                catch (Exception err)
                {
                    ev.TraceError(err);
                    throw;
                }
            }

        }

        /// <summary>
        /// Resolves the system, client and schema paths from the registry, then makes sure both
        /// config files exist and are not empty, creating a bare root document where needed. If a
        /// ".enablebck" marker exists, it also makes a one-time backup. Any failure is traced and
        /// rethrown.
        /// </summary>
        public static void ReloadInfoFromRegistryKeys()
        {
            using (TraceContext ev = new TraceContext())
            {

                try
                {
                    // A fresh error record on each reload; earlier error details are discarded.
                    _errorRT = new RTError();

                    String systemTempFolder = WSIOTempManager.GetTempPath();

                    using (RegistryKey registryKeyLocalMachine = Registry.LocalMachine)
                    using (RegistryKey registryKey = registryKeyLocalMachine.OpenSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
                    {
                        // A missing registry key or WKICONFIG value ends the reload with an
                        // exception before any path is changed.
                        if (registryKey == null)
                        {
                            throw new Exception(@"Software\Solritia Dalnovik Italia\SuiteJaldarel key not found");
                        }

                        object obj = registryKey.GetValue("WKICONFIG");

                        if (obj == null)
                        {
                            throw new Exception(@"WKICONFIG key not found");
                        }

                        _configFileNameSystem = obj.ToString();

                        // The client path is derived only once, from the temp folder plus the
                        // system file's name. For example, temp folder "C:\Temp" and system path
                        // "D:\cfg\wki.xml" give "C:\Temp\wki.xml". Later reloads keep that first
                        // value even if WKICONFIG changes.
                        if (string.IsNullOrEmpty(_configFileNameClient))
                            _configFileNameClient = systemTempFolder + "\\" + System.IO.Path.GetFileName(_configFileNameSystem);

                        // WKISCHEMA must be present. If GetValue returns null, ToString throws,
                        // and the file checks below are skipped for this reload.
                        _schemaFileName = registryKey.GetValue("WKISCHEMA").ToString();

                        ev.TraceMessage("_configFileNameSystem=" + _configFileNameSystem +
                            " _configFileNameClient=" + _configFileNameClient +
                            " _schemaFileName=" + _schemaFileName,
                            System.Diagnostics.TraceEventType.Information
                            );
                    }

                    //file system
                    bool lfileexists = System.IO.File.Exists(_configFileNameSystem);
                    // A zero-length file is treated the same as a missing one and replaced below.
                    bool lfilevuoto = (System.IO.File.Exists(_configFileNameSystem) && new FileInfo(_configFileNameSystem).Length == 0);
                    ev.TraceMessage("lfileexists=" + lfileexists + " lfilevuoto=" + lfilevuoto);
                    if (!lfileexists || lfilevuoto)
                    {
                        // devo ricrearlo perche non esiste
                        ev.TraceMessage("file " + _configFileNameSystem + " non esistente o vuoto. Ne ricreo uno di base", System.Diagnostics.TraceEventType.Warning);

                        XmlDocument doc = new XmlDocument();
                        // An empty root element is enough for later Navigate calls to start from;
                        // the Save overwrites a zero-length file.
                        doc.LoadXml("<VallarexConfig></VallarexConfig>");
                        doc.Save(_configFileNameSystem);
                    }
                    else
                    {
                        if (File.Exists(_configFileNameSystem + ".enablebck") &&
                            !File.Exists(_configFileNameSystem + ".bck"))
                        {
                            try
                            {
                                ev.TraceMessage("enter first time bck copy");
                                XmlDocument doc = new XmlDocument();
                                // With no resolver, external resources referenced by the document
                                // are not fetched while parsing.
                                doc.XmlResolver = null;
                                doc.Load(_configFileNameSystem);
                                // Only a file that parses and whose root has at least one child is
                                // copied, so an empty or unreadable config never becomes the
                                // backup. Errors here are only traced and do not stop the reload.
                                if (doc.DocumentElement.ChildNodes.Count > 0)
                                {
                                    ev.TraceMessage("Do a first copy of the bck file since it does not exists and the curent config file is valid and the root elemen has child nodes");
                                    File.Copy(_configFileNameSystem, _configFileNameSystem + ".bck",true);
                                }
                            }
                            catch (Exception err)
                            {
                                ev.TraceError(err,System.Diagnostics.TraceEventType.Error);
                            }
                        }
                    }

                    //file client
                    ev.TraceMessage("_configFileNameClient=" + _configFileNameClient);
                    // Same recreation rule as for the system file, applied to the client copy; the
                    // two trace branches only tell missing and empty apart.
                    if (!System.IO.File.Exists(_configFileNameClient)
                        ||
                        (System.IO.File.Exists(_configFileNameClient) && new FileInfo(_configFileNameClient).Length == 0)
                        )
                    {
                        if (!System.IO.File.Exists(_configFileNameClient))
                            ev.TraceMessage("file " + _configFileNameClient + " non esistente . Ne ricreo uno di base", System.Diagnostics.TraceEventType.Warning);
                        else
                            ev.TraceMessage("file " + _configFileNameClient + " vuoto. Ne ricreo uno di base", System.Diagnostics.TraceEventType.Warning);

                        // devo ricrearlo perche non esiste
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml("<VallarexConfig></VallarexConfig>");
                        doc.Save(_configFileNameClient);
                    }
                }
                catch (Exception err)
                {
                    ev.TraceError(err);
                    throw;
                }
            }
        }

		/// <summary>
		/// Runs the registry reload once, before first use of the class. Errors are traced and
		/// swallowed, so a bad setup shows up later as exceptions from the read and write methods
		/// instead of a type initializer failure.
		/// </summary>
		static VALLAREXConfigStorage()
		{
			using (TraceContext ev = new TraceContext())
			{
                try
                {
                    ReloadInfoFromRegistryKeys();
                }
                catch (Exception err)
                {
                    ev.TraceError(err, System.Diagnostics.TraceEventType.Error);
                }
			}
		}

        public static void FlushConfigInMemoryCache(string pConfigFullPath)
        {
            using (TraceContext ev = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                // Normalized exactly as pf_GetLayer builds its keys (full path, then lowercase),
                // so relative or differently cased paths remove the same entry.
                pConfigFullPath = Path.GetFullPath(pConfigFullPath);

                if (m_layersXML.ContainsKey(pConfigFullPath.ToLower()))
                    m_layersXML.Remove(pConfigFullPath.ToLower());
            }
        }

		/// <summary>
		/// Returns the cached layer for a file, reloading it when absent or stale, with
		/// double-checked locking. The first check runs without the lock, and the second, under
		/// _lockObject2, stops a thread that waited from reloading again what another thread just
		/// refreshed. A failed load leaves the previous entry in the cache, records the error and
		/// rethrows.
		/// </summary>
		private static void pf_GetLayer(string configFileName,out LayerXML p_LayerXML)
		{
            p_LayerXML = null;

			try
			{
            if (string.IsNullOrEmpty(configFileName))
                throw new Exception("A null or empty config fielname was sprovided");

			// ATTENZIONE: operava alcuni in unc, mentre altri no perchè qua non arrivavano uguali  readerWriterLock
			//             bisogna normalizzare il nome, e metterselo salvato cosi oppure usare lo stesso nome ricevuto
                    configFileName = Path.GetFullPath(configFileName);
                    // The lowercase key makes "C:\Cfg\A.xml" and "c:\cfg\a.xml" share one entry.
                    p_LayerXML = m_layersXML[configFileName.ToLower()] as LayerXML;
                    if (p_LayerXML == null || pfInMemoryFileRequiresRefresh(p_LayerXML))
                    {
                        lock (_lockObject2)
                        {
                            p_LayerXML = m_layersXML[configFileName.ToLower()] as LayerXML;
                            if (p_LayerXML == null || pfInMemoryFileRequiresRefresh(p_LayerXML))
                            {
                                if (p_LayerXML == null)
                                {
                                    using (TraceContext t = new TraceContext())
                                        t.TraceMessage("p_LayerXML == null for " + configFileName.ToLower(), System.Diagnostics.TraceEventType.Information);
                                }

                                p_LayerXML = new LayerXML();
                                try
                                {
                                    // The cache entry is replaced only after LoadDocument
                                    // succeeds; other threads keep using the old layer until then.
                                    p_LayerXML.LoadDocument(configFileName);
                                    m_layersXML[configFileName.ToLower()] = p_LayerXML;
                                }
                                catch (Exception err)
                                {
                                    _errorRT.errorMessage = err.ToString();
                                    _errorRT.errorSource = err.Source;
                                    throw;
                                }
                            }
                        }
                    }
                }
                catch (Exception )
                {
                    
                    // Rethrows with the original stack; the outer try adds no handling of its own.
                    throw;
                }

		}

        /// <summary>
        /// Reports a cached layer as stale when the file's last write time on disk is later than
        /// the one stored at load, or when the file no longer exists. For example, a layer loaded
        /// before the file is saved again gives true, and pf_GetLayer then reloads it. A null layer
        /// gives false.
        /// </summary>
        private static bool pfInMemoryFileRequiresRefresh(LayerXML pLayerXML)
        {
            if (pLayerXML != null)
            {
                // A deleted file also triggers a reload.
                if (File.Exists(pLayerXML.DocumentPath))
                {
                    DateTime ldate = File.GetLastWriteTime(pLayerXML.DocumentPath);
                    if (pLayerXML.LastWriteTime < ldate)
                    {
                        using (TraceContext t = new TraceContext(System.Diagnostics.TraceEventType.Information))
                        {
                            t.TraceMessage("CONFIG CHANGE File " +
                                    pLayerXML.DocumentPath + "=  pLayerXML.LastWriteTime=" +
                                    pLayerXML.LastWriteTime + " <  File.GetLastWriteTime(pLayerXML.DocumentPath)= " +
                                     ldate, System.Diagnostics.TraceEventType.Information);
                            return true;
                        }
                    }
                }
                else
                    return true; //il file in memoria non esiste piu
            }

            return false;
        }

		#region utility
		/// <summary>
		/// Unparsable or empty text gives 0, e.g. "abc" -&gt; 0.
		/// </summary>
		private static int string2int(string s)
		{
			int x = 0;
			int.TryParse(s, out x);
			return x;
		}

		/// <summary>
		/// Text that is not a date gives the current time, not a fixed value.
		/// </summary>
		private static DateTime string2datetime(string s)
		{
			DateTime x = DateTime.Now;
			if (!DateTime.TryParse(s, out x))
				x = DateTime.Now;
			return x;
		}

		/// <summary>
		/// Accepts only "true"/"false" in any case; "1" or "yes" give false.
		/// </summary>
		private static bool string2bool(string s)
		{
			bool x = false;
			bool.TryParse(s, out x);
			return x;
		}
		#endregion

		#region GetParameter.
				/// <summary>
				/// Reads the value as a string with the default converted to text, then converts it
				/// to the requested type. For example, with returned int and default 5: when the
				/// attribute is absent, s stays "5" and the result is 5. An empty s gives
				/// defaultValue cast to bool or DateTime, which requires a default of that exact
				/// type, or 0 for int. An unsupported type gives "".
				/// </summary>
				public static object GetParameter(string productName, string sectionName,
			string keyName, string attributeName, object defaultValue, PARAMETER_TYPE attributeType, Type returned)
		{
			string s = string.Empty;
			// A null default becomes "" here, which then goes down the empty-string branches
			// below.
			string sd = System.Convert.ToString(defaultValue);
			GetParameter(productName, sectionName, keyName, attributeName, sd, attributeType, ref s);
			if (returned == typeof(bool)) {
				if (s == "") return (bool)defaultValue; else return string2bool(s);
			} else if (returned == typeof(string)) {
				return s;
			} else if (returned == typeof(System.DateTime)) {
				if (s == "") return (System.DateTime)defaultValue; else { return string2datetime(s); }
			} else if (returned == typeof(int)) {
				if (s == "") return 0; else { return string2int(s); }
			} else {
				return "";
			}


		}
		/// <summary>
		/// Core read. Adjusts the section name through SaaSConfig, picks the file, and passes
		/// attributeValue, preset to defaultValue, by ref to Navigate in mode 1 under a reader
		/// lock. Returns false, with the layer's error copied to errorRT, when Navigate fails.
		/// Exceptions are traced, recorded and rethrown.
		/// </summary>
		public static bool GetParameter(string productName, string sectionName,
			string keyName, string attributeName, string defaultValue, PARAMETER_TYPE attributeType, ref string attributeValue)
		{
            sectionName = SaaSConfig.ManipulateServerSectionNameforSaaSIfRequired(productName, sectionName, keyName);
            bool bRet = true;
			if (attributeName == null || attributeName == string.Empty)
			{
                attributeName = DEFAULT_NAME;
			}

			// otteniamo il file corretto da leggere, configurazione di sistema o utente
			string filename;
			if (attributeType == PARAMETER_TYPE.CLIENT)
				filename = _configFileNameClient;
			else

				filename = _configFileNameSystem;
            LayerXML l = null;

			// otteniamo la struttura xml interna per poterci lavorare
			pf_GetLayer(filename, out l);

			if (!bRet)
				return bRet;
			// valore di default
			attributeValue = defaultValue;
			
			// ATTENZIONE: e' necessario porre un lock per multithreading
			try
			{
                // A timeout of -1 waits indefinitely. Reader locks let concurrent reads of the
                // same layer proceed, while SetParameter and DelParameter take the writer lock.
                l.ReaderWriterLock.AcquireReaderLock(-1);
                if (!l.Navigate(1, productName, sectionName, keyName, attributeName, ref attributeValue))
                {
                    _errorRT.errorModule = l.errorRT.errorModule;
                    _errorRT.errorProcedure = l.errorRT.errorProcedure;
                    _errorRT.errorCode = l.errorRT.errorCode;
                    _errorRT.errorMessage = l.errorRT.errorMessage;
                    _errorRT.errorSource = l.errorRT.errorSource;
                    _errorRT.debugParam = l.errorRT.debugParam;
                    _errorRT.errorLineNumber = l.errorRT.errorLineNumber;
                    _errorRT.errorLinePosition = l.errorRT.errorLinePosition;
                    bRet = false;
                }

                // Logging runs whether or not Navigate succeeded, so defaults that were returned
                // are logged too.
                pfLogIfRequired(productName, sectionName, keyName, attributeName, defaultValue, attributeType, attributeValue);
            }
			catch (Exception err)
			{
				// probabilmente l'xml e' incoerente
				using (TraceContext ev = new TraceContext())
				{
					ev.TraceError(err);
				}
                _errorRT.errorMessage = err.ToString();
				_errorRT.errorSource = err.Source;
                bRet = false;
                throw;
			}
            finally
            {
                // ReleaseLock frees the lock on every path, including the rethrow above.
                l.ReaderWriterLock.ReleaseLock();
            }
            return bRet;
		}

        #endregion
        /// <summary>
        /// Logging is switched on only by the presence of "&lt;system file&gt;.debug" and appends
        /// to "&lt;system file&gt;.csv" in the header's column order. Each read is written once:
        /// the file is scanned for an identical line first, so the cost grows with the log's size.
        /// Every error is swallowed, so logging never changes the outcome of a read.
        /// </summary>
        private static void pfLogIfRequired(string productName, string sectionName, string keyName,
                        string attributeName, string defaultValue, PARAMETER_TYPE attributeType, string attributeValue)
        {
            //scrive nel log il nome e il valore di tutte le variabili lette.
            //rimane in ascolto sul file filename+debug se non c'e il file finisce qui.
            // se il file e' presente scrive il file filename+log
            string debugfile = _configFileNameSystem + ".debug";
            string logFile = _configFileNameSystem + ".csv";

            if (File.Exists(debugfile))
            {
                lock (_lockObject)
                {
                    try
                    {
                        //creiamo il file di log se non esiste con l'intestazione.
                        if (!File.Exists(logFile))
                        {
                            // The header is written only when the CSV is first created.
                            StreamWriter sw = new StreamWriter(logFile);
                            sw.WriteLine("prodotto;sezione;chiave;attributo;default;valore;type");
                            sw.Close();
                        }

                        bool lfound = false;
                        string line = "";
                        using (StreamReader sr = new StreamReader(logFile))
                        {
                            line = productName + ";" + sectionName + ";" + keyName + ";" + attributeName + ";" + defaultValue + ";" + attributeValue + ";" + attributeType;
                            // The scan stops at the first identical line.
                            while (!sr.EndOfStream && !lfound)
                            {
                                lfound = (sr.ReadLine() == line);
                            }
                        }
                        if (!lfound)
                        {
                            using (StreamWriter sWriter = new StreamWriter(logFile, true))
                            {
                                sWriter.WriteLine(line);
                            }
                        }
                    }
                    catch
                    {
                    }

                }

            }
        }
		#region MovParameter
		public static bool MovParameter(string oldProductName, string oldSectionName,
			string oldKeyName, string oldAttributeName, string newProductName, string newSectionName, string newKeyName, string newAttributeName, PARAMETER_TYPE attributeType)
		{
			string s = string.Empty;
            oldSectionName = SaaSConfig.ManipulateServerSectionNameforSaaSIfRequired(oldProductName, oldSectionName, oldKeyName);
            newSectionName = SaaSConfig.ManipulateServerSectionNameforSaaSIfRequired(newProductName, newSectionName, newKeyName);
            // A stored value that literally equals DEFAULT_VALUE cannot be told apart from an
            // absent one and is not moved.
            if (!(GetParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName, DEFAULT_VALUE,attributeType, ref s)))
				return false;

			if (s == DEFAULT_VALUE)
				return false;

			// The old value is deleted before the new one is written; if SetParameter then fails
			// the value is written back to the old place.
			if (!(DelParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName,attributeType)))
				return false;

			if (!(SetParameter(newProductName,newSectionName,newKeyName,newAttributeName,attributeType,s)))
			{
				// The result of the write-back is not checked; the method returns false either
				// way.
				SetParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName, attributeType, s);
				return false;
			}

			return true;
		}
        #endregion

        #region CopyParameter
        // Anche in questo caso i dati vengono manipolati come stringhe
        public static bool CopyParameter(string oldProductName, string oldSectionName,
            string oldKeyName, string oldAttributeName, string newProductName, string newSectionName, string newKeyName, string newAttributeName, PARAMETER_TYPE attributeType)
        {
            string s = string.Empty;
            // A local sentinel. An absent source counts as success with nothing copied, unlike
            // MovParameter, which returns false in that case.
            string sdefault = "_DEF_VALUE_";
            if (!(GetParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName, sdefault, attributeType, ref s)))
                return false;

            if (s == sdefault)
                return true;

            // Only the destination is written; the source stays unchanged.
            if (!(SetParameter(newProductName, newSectionName, newKeyName, newAttributeName, attributeType, s)))
                return false;

            return true;
        }
        #endregion

        #region SetParameter
        // Anche in questo caso i dati vengono manipolati come stringhe
        public static bool SetParameter(string productName, string sectionName,
            string keyName, string attributeName, PARAMETER_TYPE attributeType, object attributeValue)
        {
            // The section name passed on to Navigate is the one returned by SaaSConfig, not the
            // caller's.
            sectionName = SaaSConfig.ManipulateServerSectionNameforSaaSIfRequired(productName, sectionName, keyName);
            bool bRet = true;
            // The value is stored as its ToString text, so a null attributeValue throws before any
            // file is touched.
            string value = attributeValue.ToString();
            if (attributeName == null || attributeName == string.Empty)
            {
                attributeName = DEFAULT_NAME;
            }

            // otteniamo il file corretto da leggere, configurazione di sistema o utente
            string filename;
            if (attributeType == PARAMETER_TYPE.CLIENT)
                filename = _configFileNameClient;
            else
                filename = _configFileNameSystem;
            LayerXML l = null;

            // otteniamo la struttura xml interna per poterci lavorare
            pf_GetLayer(filename, out l);

            if (!bRet)
                return bRet;

            // ATTENZIONE: e' necessario porre un lock per multithreading
            try
            {
                // The writer lock excludes readers and other writers on this layer while Navigate
                // changes it.
                l.ReaderWriterLock.AcquireWriterLock(-1);

                // Mode 2 of Navigate writes the value; on failure the layer's error is copied to
                // errorRT.
                if (!l.Navigate(2, productName, sectionName, keyName, attributeName, ref value))
                {
                    _errorRT.errorModule = l.errorRT.errorModule;
                    _errorRT.errorProcedure = l.errorRT.errorProcedure;
                    _errorRT.errorCode = l.errorRT.errorCode;
                    _errorRT.errorMessage = l.errorRT.errorMessage;
                    _errorRT.errorSource = l.errorRT.errorSource;
                    _errorRT.debugParam = l.errorRT.debugParam;
                    _errorRT.errorLineNumber = l.errorRT.errorLineNumber;
                    _errorRT.errorLinePosition = l.errorRT.errorLinePosition;
                    bRet = false;
                    // Returning inside the try still runs the finally, so the writer lock is
                    // released.
                    return bRet;
                }

            }
            catch (Exception err)
            {
                // probabilmente l'xml e' incoerente
                using (TraceContext ev = new TraceContext())
                {
                    ev.TraceError(err);
                }
                _errorRT.errorMessage = err.ToString();
                _errorRT.errorSource = err.Source;
                bRet = false;
                throw;
            }
            finally
            {
                l.ReaderWriterLock.ReleaseLock();
            }

            return bRet;
        }
        #endregion
        #region DelParameter
        /// <summary>
        /// Removes an attribute under the layer's writer lock, reporting failures through errorRT
        /// like SetParameter. Unlike Get and Set, an empty attributeName is passed to DeleteNode as
        /// is, not replaced with DEFAULT_NAME.
        /// </summary>
        public static bool DelParameter(string productName, string sectionName,
            string keyName, string attributeName, PARAMETER_TYPE attributeType)

        {
            sectionName = SaaSConfig.ManipulateServerSectionNameforSaaSIfRequired(productName, sectionName, keyName);
            bool bRet = true;

            // otteniamo il file corretto da leggere, configurazione di sistema o utente
            string filename;
            if (attributeType == PARAMETER_TYPE.CLIENT)
                filename = _configFileNameClient;
            else
                filename = _configFileNameSystem;
 
            LayerXML l = null;

            // otteniamo la struttura xml interna per poterci lavorare
            pf_GetLayer(filename, out l);

            if (!bRet)
                return bRet;

            // ATTENZIONE: e' necessario porre un lock per multithreading
            try
            {
                l.ReaderWriterLock.AcquireWriterLock(-1);
                if (!l.DeleteNode(productName, sectionName, keyName, attributeName))
                {
                    _errorRT.errorModule = l.errorRT.errorModule;
                    _errorRT.errorProcedure = l.errorRT.errorProcedure;
                    _errorRT.errorCode = l.errorRT.errorCode;
                    _errorRT.errorMessage = l.errorRT.errorMessage;
                    _errorRT.errorSource = l.errorRT.errorSource;
                    _errorRT.debugParam = l.errorRT.debugParam;
                    _errorRT.errorLineNumber = l.errorRT.errorLineNumber;
                    _errorRT.errorLinePosition = l.errorRT.errorLinePosition;
                    bRet = false;
                    return bRet;
                }

            }
            catch (Exception err)
            {
                // probabilmente l'xml e' incoerente
                using (TraceContext ev = new TraceContext())
                {
                    ev.TraceError(err);
                }
                _errorRT.errorMessage = err.ToString();
                _errorRT.errorSource = err.Source;
                bRet = false;
                throw;
            }
            finally
            {
                // Releases the writer lock on success, on DeleteNode failure and on exception
                // alike.
                l.ReaderWriterLock.ReleaseLock();
            }

            return bRet;
        }
        #endregion
    }
}
