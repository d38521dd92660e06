/*
 * Keeps parameters in two XML files, a system file whose path is read from a LocalMachine registry
 * value and a client copy under a per-user temp folder. The static constructor finds both paths
 * and creates either file as an empty root element if it is missing or zero length. Every Get, Set
 * and Del call picks one of the two files by PARAMETER_TYPE and gets a cached LayerXML through
 * pf_GetLayer, which validates and reloads the file when it has changed on disk. It then holds
 * that layer's reader or writer lock while navigating. Failures do not throw; they return false
 * and copy the details into the shared static errorRT, which the caller reads afterwards.
 */
using System;
using Microsoft.Win32;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using System.Security.Cryptography;
using VALLAREX.Configuration.Win32;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections;

namespace VALLAREX.Configuration
{
    public class VALLAREXConfigStorage
    {
        /// <summary>
        /// Sentinel passed as the default by MovParameter, so that getting it back unchanged means
        /// the attribute was not found.
        /// </summary>
        public const String DEFAULT_VALUE = "__default_value__";
        public const String DEFAULT_NAME = "default";
        /// <summary>
        /// Attribute name used by GetParameter and SetParameter when the caller passes null or an
        /// empty string.
        /// </summary>
        private const String LC_DEFAULT = "default";

        /// <summary>
        /// LocalMachine subkey that holds the registry values named by CONFIG_FILE_NAME and
        /// SCHEMA_FILE_NAME.
        /// </summary>
        private const String VALLAREX_SUITE_JALDAREL = @"Software\Solritia Dalnovik Italia\SuiteJaldarel";
        private const String CONFIG_FILE_NAME = "WKICONFIG";
        private const String SCHEMA_FILE_NAME = "WKISCHEMA";

        /// <summary>
        /// Both paths stay empty until the static constructor reads the registry; if it fails, they
        /// stay empty.
        /// </summary>
        static string _configFileNameSystem = "";
        static string _configFileNameClient = "";

        /// <summary>
        /// Schema path used by pf_GetLayer to validate each file before loading it.
        /// </summary>
        static string _schemaFileName = "";

        #region Lock

        /// <summary>
        /// Serializes pfLogIfRequired's read-then-append on the csv file within this process.
        /// </summary>
        static object _lockObject = new object();
		/// <summary>
		/// Guards creation and replacement of entries in _layerXML.
		/// </summary>
		internal static object _lockObject2 = new object();

        #endregion

        #region Proprieta'

        /// <summary>
        /// Instance property backed by a static field, so setting it changes the schema used for
        /// every later load by all callers.
        /// </summary>
        public string schemaFileName
        {
            set { _schemaFileName = value; }
            get { return _schemaFileName; }
        }

        public static string ConfigFileNameSystem
        {
            get { return _configFileNameSystem; }
        }

        #endregion

        #region Variabili Private

        /// <summary>
        /// One error record shared by all threads and calls; each failure overwrites the fields it
        /// sets, and fields it does not set keep older values.
        /// </summary>
        private static RTError _errorRT;

        /// <summary>
        /// Cache of loaded LayerXML objects keyed by the lower-cased full path of the file, so
        /// differently cased or relative paths to the same file share one entry.
        /// </summary>
        private static Hashtable _layerXML = new Hashtable();

        #endregion

        #region RTERROR

        public static RTError errorRT
        {
            get { return _errorRT; }
        }
		#endregion RTERROR

        #region GetConfigPath
        /// <summary>
        /// Reads the registry on each call and returns only the directory part of the configured
        /// file path. Unlike the static constructor, it does not check for a missing key or value,
        /// so either one surfaces as an exception.
        /// </summary>
        public static string GetConfigPath()
        {
            string strPath = string.Empty;

            Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey key;

            // CONFIG
            key = hklm.OpenSubKey(VALLAREX_SUITE_JALDAREL);
            strPath = System.IO.Path.GetDirectoryName(key.GetValue(CONFIG_FILE_NAME).ToString());
            key.Close();

            hklm.Close();

            return strPath;
        }
        #endregion GetConfigPath

        /// <summary>
        /// Runs once before first use of the class. Any exception is caught and recorded in
        /// _errorRT, so a failed start shows up as empty paths and later false returns rather than
        /// a type initialization failure.
        /// </summary>
        static VALLAREXConfigStorage()
        {
            try
            {
                // Created first so that the catch block below always has a record to write into.
                _errorRT = new RTError();

                String pathTemp = GetTempPath();
                
                if (!Directory.Exists(pathTemp.ToString()))
                {
                    Directory.CreateDirectory(pathTemp.ToString());
                }

                Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey key;

                // CONFIG
                key = hklm.OpenSubKey(VALLAREX_SUITE_JALDAREL);
                if (key == null)
                {
                    throw new Exception(VALLAREX_SUITE_JALDAREL + " key not found");
                }

                object objConfigFile = key.GetValue(CONFIG_FILE_NAME);
                if (objConfigFile == null)
                {
                    throw new Exception(CONFIG_FILE_NAME + " key not found");
                }

                _configFileNameSystem = objConfigFile.ToString();
                // Client file name is the system file's name placed in the per-user temp folder;
                // for example, a system path D:\conf\app.xml with temp folder C:\WSIOTEMP\someuser
                // gives C:\WSIOTEMP\someuser\app.xml.
                if (string.IsNullOrEmpty(_configFileNameClient))
                {
                    _configFileNameClient = pathTemp + "\\" + System.IO.Path.GetFileName(_configFileNameSystem);
                }

                // SCHEMA
                _schemaFileName = key.GetValue(SCHEMA_FILE_NAME).ToString();
                // A missing schema value makes ToString throw before this point, so the keys are
                // not closed and the empty-file creation below is skipped.
                key.Close();

                hklm.Close();

                // A file that is missing or has zero length is treated the same way and replaced
                // by a document with just the root element.
                if (!System.IO.File.Exists(_configFileNameSystem) ||
                    System.IO.File.Exists(_configFileNameSystem) && (new System.IO.FileInfo(_configFileNameSystem).Length == 0))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml("<VallarexConfig></VallarexConfig>");

                    // ripeto il test potrebbe essere stato creato il file in parallelo
                    if (!System.IO.File.Exists(_configFileNameSystem) ||
                        System.IO.File.Exists(_configFileNameSystem) && (new System.IO.FileInfo(_configFileNameSystem).Length == 0))
                    {
                        // The test is repeated just before saving to narrow the window in which
                        // another process may have created the file; no lock is taken between the
                        // two checks.
                        doc.Save(_configFileNameSystem);
                    }
                }

                if (!System.IO.File.Exists(_configFileNameClient) ||
                    System.IO.File.Exists(_configFileNameClient) && (new System.IO.FileInfo(_configFileNameClient).Length == 0))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml("<VallarexConfig></VallarexConfig>");

                    // ripeto il test potrebbe essere stato creato il file in parallelo
                    if (!System.IO.File.Exists(_configFileNameClient) ||
                        System.IO.File.Exists(_configFileNameClient) && (new System.IO.FileInfo(_configFileNameClient).Length == 0))
                    {
                        // Same creation step for the client copy, which starts empty rather than
                        // as a copy of the system file.
                        doc.Save(_configFileNameClient);
                    }
                }
            }
            catch (Exception e)
            {
                _errorRT.errorMessage = e.ToString();
                _errorRT.errorSource = e.Source;
            }
        }

        #region GetRootTempPath()

        /// <summary>
        /// Shared temp folder without the user name; used by callers that need the common root.
        /// </summary>
        public static string GetRootTempPath()
        {
            return pf_GetTempPath(false);
        }

        #endregion GetRootTempPath()
        #region GetTempPath()

        /// <summary>
        /// Per-user temp folder; the static constructor places the client file here.
        /// </summary>
        public static string GetTempPath()
        {
            return pf_GetTempPath(true);
        }

        #endregion GetTempPath()
        #region pf_GetTempPath(p_AddUserNameInPath)

        /// <summary>
        /// Builds the fixed folder name under the root of the system drive and appends the user
        /// name only when asked and when the OS check below leaves the flag false. Creation
        /// failures are only printed to the console, so the returned folder may not exist.
        /// </summary>
        private static string pf_GetTempPath(bool p_AddUserNameInPath)
        {
            string pathTemp = string.Empty;
            String root = System.IO.Path.GetPathRoot(Environment.SystemDirectory);

            bool isVistaOrLater = false;
            OperatingSystem osInfo = System.Environment.OSVersion; // getting OS info
            if (osInfo.Platform == PlatformID.Win32NT)
            {
                VALLAREX.Configuration.Win32.OSVersionInfo win32OSInfo = VALLAREX.Configuration.Win32.OSInfo.GetWinOS();
                // The flag is set only for these exact version pairs: 5.1 with any product type,
                // or 6.0 or 6.1 when the product type is workstation. Any other NT version keeps
                // the per-user subfolder.
                if ((win32OSInfo.dwMajorVersion == 5 && win32OSInfo.dwMinorVersion == 1) ||
                    (win32OSInfo.dwMajorVersion == 6 && win32OSInfo.dwMinorVersion == 0 && win32OSInfo.wProductType == (byte)VALLAREX.Configuration.Win32.WindowsProductType.VER_NT_WORKSTATION) ||
                    (win32OSInfo.dwMajorVersion == 6 && win32OSInfo.dwMinorVersion == 1 && win32OSInfo.wProductType == (byte)VALLAREX.Configuration.Win32.WindowsProductType.VER_NT_WORKSTATION)
                    )
                {
                    isVistaOrLater = true;
                }
            }

            try
            {
                // With the flag set, every user shares the same folder even when
                // p_AddUserNameInPath is true.
                if (isVistaOrLater || !p_AddUserNameInPath)
                {
                    pathTemp = root + "WSIOTEMP";
                }
                else
                {
                    pathTemp = root + "WSIOTEMP\\" + Environment.UserName;
                }
            }
            catch
            {
                // If reading Environment.UserName throws, the shared folder is used instead.
                pathTemp = root + "WSIOTEMP";
            }
            if (!System.IO.Directory.Exists(pathTemp))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(pathTemp);
                }
                catch (Exception e)
                {
                    string err = String.Format(Locale.WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER, pathTemp, e.ToString());
                    Console.WriteLine(err);
                }
            }

            return pathTemp;
        }

        #endregion pf_GetTempPath(p_AddUserNameInPath)

        #region pf_GetLayer(configFileName)

        /// <summary>
        /// Double-checked lookup: a first read outside the lock, then a second read under
        /// _lockObject2, so only one thread rebuilds a missing or stale layer. A layer that fails
        /// validation or loading is not cached, so the next call tries again.
        /// </summary>
        private static bool pf_GetLayer(String configFileName, out LayerXML p_LayerXML)
        {
            p_LayerXML = null;

            try
            {
                // Normalizing to a full path before lower-casing is what makes the cache key
                // stable.
                configFileName = System.IO.Path.GetFullPath(configFileName);
                p_LayerXML = (LayerXML)_layerXML[configFileName.ToLower()];
                if (p_LayerXML == null || pfInMemoryFileRequiresRefresh(p_LayerXML))
                {
                    lock (_lockObject2)
                    {
                        p_LayerXML = (LayerXML)_layerXML[configFileName.ToLower()];
                        if (p_LayerXML == null || pfInMemoryFileRequiresRefresh(p_LayerXML))
                        {
                            // A fresh LayerXML replaces the stale one; threads that already hold
                            // the old object keep using it and its own lock.
                            p_LayerXML = new LayerXML();

                            try
                            {
                                // Validation against the schema runs before loading, so an invalid
                                // file never reaches the cache.
                                if (!p_LayerXML.ValidateDocument(_schemaFileName, configFileName))
                                {
                                    _errorRT.errorModule = p_LayerXML.errorRT.errorModule;
                                    _errorRT.errorProcedure = p_LayerXML.errorRT.errorProcedure;
                                    _errorRT.errorCode = p_LayerXML.errorRT.errorCode;
                                    _errorRT.errorMessage = p_LayerXML.errorRT.errorMessage;
                                    _errorRT.errorSource = p_LayerXML.errorRT.errorSource;
                                    _errorRT.debugParam = p_LayerXML.errorRT.debugParam;
                                    _errorRT.errorLineNumber = p_LayerXML.errorRT.errorLineNumber;
                                    _errorRT.errorLinePosition = p_LayerXML.errorRT.errorLinePosition;

                                    return false;
                                }
                            }
                            catch (Exception e)
                            {
                                _errorRT.errorMessage = e.ToString();
                                _errorRT.errorSource = e.Source;

                                return false;
                            }

                            try
                            {
                                if (!p_LayerXML.LoadDocument(configFileName))
                                {
                                    _errorRT.errorModule = p_LayerXML.errorRT.errorModule;
                                    _errorRT.errorProcedure = p_LayerXML.errorRT.errorProcedure;
                                    _errorRT.errorCode = p_LayerXML.errorRT.errorCode;
                                    _errorRT.errorMessage = p_LayerXML.errorRT.errorMessage;
                                    _errorRT.errorSource = p_LayerXML.errorRT.errorSource;
                                    _errorRT.debugParam = p_LayerXML.errorRT.debugParam;
                                    _errorRT.errorLineNumber = p_LayerXML.errorRT.errorLineNumber;
                                    _errorRT.errorLinePosition = p_LayerXML.errorRT.errorLinePosition;

                                    return false;
                                }
                            }
                            catch (Exception e)
                            {
                                _errorRT.errorMessage = e.ToString();
                                _errorRT.errorSource = e.Source;

                                return false;
                            }

                            // Stored only after both steps succeed.
                            _layerXML[configFileName.ToLower()] = p_LayerXML;
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                _errorRT.errorMessage = e.ToString();
                _errorRT.errorSource = e.Source;

                return false;
            }
        }

        #endregion pf_GetLayer(configFileName)

        /// <summary>
        /// Returns true only when the file still exists and its last-write time is later than the
        /// one the layer recorded. A deleted file keeps its cached contents.
        /// </summary>
        private static bool pfInMemoryFileRequiresRefresh(LayerXML pLayerXML)
        {
            bool bRet = false;
            if (pLayerXML != null)
            {
                if (System.IO.File.Exists(pLayerXML.DocumentPath))
                {
                    if (pLayerXML.LastWriteTime < System.IO.File.GetLastWriteTime(pLayerXML.DocumentPath))
                    {
                        bRet = true;
                    }
                }
            }
            return bRet;
        }

        #region GetParameter()


        /// <summary>
        /// Returns false both for a failed load and for a failed navigation. Because the default is
        /// assigned only after the layer is obtained, a load failure leaves attributeValue with the
        /// caller's value.
        /// </summary>
        public static bool GetParameter( String productName,
            String sectionName, String keyName, String attributeName,
            String defaultValue, PARAMETER_TYPE attributeType, ref String attributeValue)
        {
            bool ret = true;

            if (attributeName == null || attributeName == String.Empty)
                attributeName = LC_DEFAULT;

            String configFileName;
            // CLIENT selects the per-user copy; every other value, including SYSTEM, selects the
            // system file.
            if (attributeType == PARAMETER_TYPE.CLIENT)
            {
                configFileName = _configFileNameClient;
            }
            else
            {
                configFileName = _configFileNameSystem;
            }

            LayerXML workLayerXML = null;
            ret = pf_GetLayer(configFileName, out workLayerXML);
            if (!ret)
                return ret;

            // Pre-filled so that a lookup that does not write attributeValue hands the default
            // back; MovParameter and CopyParameter detect a missing attribute this way.
            attributeValue = defaultValue;

            try
            {
                // A timeout of -1 waits without limit; readers can run together but wait behind a
                // writer in SetParameter or DelParameter.
                workLayerXML.ReaderWriterLock.AcquireReaderLock(-1);

                // Mode 1 is the read mode; SetParameter passes 2 for create.
                ret = workLayerXML.Navigate(
                    1,						// leggi
                    productName, sectionName, keyName, attributeName,		// navigazione
                    ref attributeValue);				// valori di ref

                if (!ret)
                {
                    _errorRT.errorModule = workLayerXML.errorRT.errorModule;
                    _errorRT.errorProcedure = workLayerXML.errorRT.errorProcedure;
                    _errorRT.errorCode = workLayerXML.errorRT.errorCode;
                    _errorRT.errorMessage = workLayerXML.errorRT.errorMessage;
                    _errorRT.errorSource = workLayerXML.errorRT.errorSource;
                    _errorRT.debugParam = workLayerXML.errorRT.debugParam;
                    _errorRT.errorLineNumber = workLayerXML.errorRT.errorLineNumber;
                    _errorRT.errorLinePosition = workLayerXML.errorRT.errorLinePosition;

                    ret = false;
                }

                // Logging runs whether or not navigation succeeded, and while the reader lock is
                // still held.
                pfLogIfRequired(
                    productName, sectionName, keyName,
                    attributeName, defaultValue, attributeType, attributeValue);

                return ret;
            }
            catch (Exception e)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(e);

                    _errorRT.errorMessage = e.ToString();
                    _errorRT.errorSource = e.Source;
                    ret = false;

                    return ret;
                }
            }
            finally
            {
                // Runs on every path after the try is entered, including the early return from the
                // catch, so the lock is always released.
                workLayerXML.ReaderWriterLock.ReleaseLock();
            }
        }

        #endregion GetParameter()

        #region pfLogIfRequired()

        /// <summary>
        /// Active only while a file named like the system file plus ".debug" exists. Each distinct
        /// read is then appended once to a matching ".csv" file.
        /// </summary>
        private static void pfLogIfRequired(String productName, String sectionName, String keyName, String attributeName, String defaultValue, PARAMETER_TYPE attributeType, String attributeValue)
        {
            String debugFile = _configFileNameSystem + ".debug";
            String csvFile = _configFileNameSystem + ".csv";

            if (System.IO.File.Exists(debugFile))
            {
                lock (_lockObject)
                {
                    try
                    {
                        if (!System.IO.File.Exists(csvFile))
                        {
                            // A new csv gets the header row first.
                            System.IO.StreamWriter newFileWriter = new StreamWriter(csvFile);
                            newFileWriter.WriteLine("prodotto;sezione;chiave;attributo;default;valore;type");
                            newFileWriter.Close();
                        }

                        bool existsRow = false;
                        String newRow = "";
                        using (StreamReader csvFileReader = new StreamReader(csvFile))
                        {
                            // Row example: product P, section S, key K, attribute default, default
                            // 0, value 1, type CLIENT gives "P;S;K;default;0;1;CLIENT".
                            newRow = productName + ";" + sectionName + ";" + keyName + ";" + attributeName + ";" + defaultValue + ";" + attributeValue + ";" + attributeType.ToString();
                            // Scans the whole file line by line and stops at the first exact
                            // match, so the cost grows with the file size.
                            while (!csvFileReader.EndOfStream && !existsRow)
                            {
                                existsRow = (csvFileReader.ReadLine() == newRow);
                            }
                        }

                        if (!existsRow)
                        {
                            using (System.IO.StreamWriter csvFileWriter = new StreamWriter(csvFile, true))
                            {
                                csvFileWriter.WriteLine(newRow);
                            }
                        }
                    }
                    catch 
                    { }
                }
            }

        }

        #endregion pfLogIfRequired()

        #region MovParameter

        /// <summary>
        /// Returns false when the source attribute is missing or any step fails.
        /// </summary>
        public static bool MovParameter( String oldProductName, String oldSectionName, String oldKeyName, String oldAttributeName, String newProductName, String newSectionName, String newKeyName, String newAttributeName, PARAMETER_TYPE attributeType)
        {
            String attributeValue = String.Empty;

            if (!GetParameter(
                oldProductName,
                oldSectionName,
                oldKeyName,
                oldAttributeName,
                DEFAULT_VALUE,
                attributeType,
                ref attributeValue))
                return false;

            // An attribute whose stored value equals the sentinel string is also treated as
            // missing.
            if (attributeValue == DEFAULT_VALUE) // attributo non trovato
                return false;

            // The source is deleted before the target is written. If SetParameter then fails, the
            // value is written back to the source.
            if (!DelParameter(
                oldProductName,
                oldSectionName,
                oldKeyName,
                oldAttributeName,
                attributeType))
                return false;

            if (!SetParameter(
                newProductName,
                newSectionName,
                newKeyName,
                newAttributeName,
                attributeType,
                attributeValue))
            {
                // rimetto il valore nell'origine
                SetParameter(
                    oldProductName,
                    oldSectionName,
                    oldKeyName,
                    oldAttributeName,
                    attributeType,
                    attributeValue);
                // The result of the restoring write is ignored; false is returned either way.
                return false;
            }

            return true;
        }
        #endregion MovParameter

        #region CopyParameter

        /// <summary>
        /// Unlike MovParameter, a missing source counts as success, so copying nothing returns
        /// true.
        /// </summary>
        public static bool CopyParameter(String oldProductName, String oldSectionName, String oldKeyName, String oldAttributeName, String newProductName, String newSectionName, String newKeyName, String newAttributeName, PARAMETER_TYPE attributeType)
        {
            String attributeValue = String.Empty;
            // A local sentinel different from DEFAULT_VALUE, matched in the same way: getting it
            // back means the source attribute was not found.
            String param_default = "_DEF_VALUE_";

            if (!GetParameter(
                oldProductName,
                oldSectionName,
                oldKeyName,
                oldAttributeName,
                param_default,
                attributeType,
                ref attributeValue))
                return false;

            if (attributeValue == param_default) // attributo non trovato
                return true;

            if (!SetParameter(
                newProductName,
                newSectionName,
                newKeyName,
                newAttributeName,
                attributeType,
                attributeValue))
                return false;

            return true;
        }
        #endregion CopyParameter

        #region SetParameter()

        /// <summary>
        /// Any object is stored as its ToString text.
        /// </summary>
        public static bool SetParameter(String productName,
            String sectionName, String keyName, String attributeName,
            PARAMETER_TYPE attributeType, object attributeValue)
        {
            bool ret = true;
            // Called before any try block, so a null attributeValue throws to the caller instead
            // of returning false.
            string ao_Param = attributeValue.ToString();

            if (attributeName == null || attributeName == String.Empty)
                attributeName = LC_DEFAULT;

            String configFileName;
            if (attributeType == PARAMETER_TYPE.CLIENT)
            {
                configFileName = _configFileNameClient;
            }
            else
            {
                configFileName = _configFileNameSystem;
            }

            LayerXML workLayerXML = null;
            ret = pf_GetLayer(configFileName, out workLayerXML);
            if (!ret)
                return ret;

            try
            {
                // The writer lock excludes readers and other writers on this layer for the whole
                // navigation.
                workLayerXML.ReaderWriterLock.AcquireWriterLock(-1);

                // Mode 2 creates any missing product, section, key or attribute along the path and
                // sets the value.
                ret = workLayerXML.Navigate(
                    2,						// crea
                    productName, sectionName, keyName, attributeName,		// navigazione
                    ref ao_Param);							// valori di ref

                if (!ret)
                {
                    _errorRT.errorModule = workLayerXML.errorRT.errorModule;
                    _errorRT.errorProcedure = workLayerXML.errorRT.errorProcedure;
                    _errorRT.errorCode = workLayerXML.errorRT.errorCode;
                    _errorRT.errorMessage = workLayerXML.errorRT.errorMessage;
                    _errorRT.errorSource = workLayerXML.errorRT.errorSource;
                    _errorRT.debugParam = workLayerXML.errorRT.debugParam;
                    _errorRT.errorLineNumber = workLayerXML.errorRT.errorLineNumber;
                    _errorRT.errorLinePosition = workLayerXML.errorRT.errorLinePosition;

                    ret = false;

                    return ret;
                }

                return ret;
            }
            catch (Exception e)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(e);

                    _errorRT.errorMessage = e.ToString();
                    _errorRT.errorSource = e.Source;
                    ret = false;

                    return ret;
                }
            }
            finally
            {
                workLayerXML.ReaderWriterLock.ReleaseLock();
            }
        }

        #endregion SetParameter()


        #region DelParameter()
        /// <summary>
        /// Unlike GetParameter and SetParameter, a null or empty attributeName is passed to
        /// DeleteNode as is and is not replaced by the default name.
        /// </summary>
        public static bool DelParameter(String productName,
            String sectionName, String keyName, String attributeName,
            PARAMETER_TYPE attributeType)
        {
            bool ret = true;

            String configFileName;
            if (attributeType == PARAMETER_TYPE.CLIENT)
            {
                configFileName = _configFileNameClient;
            }
            else
            {
                configFileName = _configFileNameSystem;
            }
            LayerXML workLayerXML = null;
            ret = pf_GetLayer(configFileName, out workLayerXML);
            if (!ret)
                return ret;

            try
            {
                workLayerXML.ReaderWriterLock.AcquireWriterLock(-1);

                // Deletion happens under the writer lock; a false result copies the layer's error
                // details into _errorRT.
                ret = workLayerXML.DeleteNode(
                    productName, sectionName, keyName, attributeName);		// navigazione

                if (!ret)
                {
                    _errorRT.errorModule = workLayerXML.errorRT.errorModule;
                    _errorRT.errorProcedure = workLayerXML.errorRT.errorProcedure;
                    _errorRT.errorCode = workLayerXML.errorRT.errorCode;
                    _errorRT.errorMessage = workLayerXML.errorRT.errorMessage;
                    _errorRT.errorSource = workLayerXML.errorRT.errorSource;
                    _errorRT.debugParam = workLayerXML.errorRT.debugParam;
                    _errorRT.errorLineNumber = workLayerXML.errorRT.errorLineNumber;
                    _errorRT.errorLinePosition = workLayerXML.errorRT.errorLinePosition;

                    ret = false;

                    return ret;
                }

                return ret;
            }
            catch (Exception e)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(e);

                    _errorRT.errorMessage = e.ToString();
                    _errorRT.errorSource = e.Source;
                    ret = false;

                    return ret;
                }
            }
            finally
            {
                workLayerXML.ReaderWriterLock.ReleaseLock();
            }
        }
        #endregion DelParameter()


        #region enum PARAMETER_TYPE

        /// <summary>
        /// The numeric values are fixed at 1 and 2; the three methods that choose a file test only
        /// for CLIENT.
        /// </summary>
        public enum PARAMETER_TYPE
        {
            SYSTEM = 1,
            CLIENT = 2
        }

        #endregion enum PARAMETER_TYPE
    }
}
