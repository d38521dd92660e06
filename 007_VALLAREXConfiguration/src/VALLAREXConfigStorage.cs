/*
 * Reads, writes, moves, copies and deletes named attribute values in XML configuration files,
 * addressed by product, section, key and attribute name. There are two files: a system file whose
 * path comes from the registry, and a client copy with the same file name under a per-user temp
 * folder. The static constructor resolves both paths and the schema path, and seeds empty files
 * before any other member runs. Each public operation picks a file by PARAMETER_TYPE, gets a
 * cached, schema-validated LayerXML for it through pf_GetLayer, and works on it under that layer's
 * reader/writer lock. Failures return false and leave details in the shared errorRT.
 */
using System;
using System.Timers;
using System.IO;
using System.Xml;
using System.Collections;
using System.Threading;
using VALLAREX.Configuration.Win32;
using Microsoft.Win32;


namespace VALLAREX.Configuration
{
	public class VALLAREXConfigStorage
	{

		public string schemaFileName
		{
			get 
			{
				return _schemaFileName;
			}
			set 
			{
				_schemaFileName = value ;
			}
		}

		public enum PARAMETER_TYPE
		{
			SYSTEM = 1,
			CLIENT = 2,
		}

		/// <summary>
		/// Sentinel default that MovParameter passes to GetParameter; if the value comes back
		/// unchanged, the attribute is treated as absent.
		/// </summary>
		public const string DEFAULT_VALUE = "__default_value__";
		/// <summary>
		/// Attribute name used by GetParameter when the caller passes null or an empty string.
		/// </summary>
		public const string DEFAULT_NAME  = "default";
		const string LC_DEFAULT = "default";
		const string VALLAREX_SUITE_JALDAREL="Software\\Solritia Dalnovik Italia\\SuiteJaldarel";
		const string CONFIG_FILE_NAME="WKICONFIG";
		const string SCHEMA_FILE_NAME="WKISCHEMA";

		private static string _configFileNameSystem="";
		private static string _configFileNameClient="";
		private static string _schemaFileName="";

		/// <summary>
		/// Serializes writes to the debug CSV in GetParameter, so concurrent readers do not both
		/// append the same record.
		/// </summary>
		private static object _lockObject=new object();
		/// <summary>
		/// Guards loading and replacing entries in _layerXML, so only one thread validates and
		/// loads a given file at a time.
		/// </summary>
		internal static object _lockObject2=new object();
		/// <summary>
		/// Single error slot shared by every caller and thread; each failure overwrites the fields
		/// it sets, so read it right after a false return.
		/// </summary>
		private static RTError _errorRT = new RTError();

		/// <summary>
		/// Cache of loaded LayerXML objects, keyed by the lowercased full path of the config file,
		/// so differently cased spellings of one path share an entry.
		/// </summary>
		private static Hashtable _layerXML = new Hashtable();
		public static string ConfigFileNameSystem
		{
			get { return _configFileNameSystem ; }
		}
		public static RTError errorRT
		{
			get { return _errorRT ; }
		}
		/// <summary>
		/// Reads the configured file path from the registry and returns only its directory. For
		/// example, a stored value "D:\Cfg\app.xml" yields "D:\Cfg".
		/// </summary>
		public static string GetConfigPath()
		{
			// Questa funzione ritorna il path completo in cui è collocato il file di configurazione

			string pathConfig = string.Empty;
			RegistryKey localKey = Registry.LocalMachine;
			RegistryKey rkVALLAREX  = localKey.OpenSubKey(VALLAREX_SUITE_JALDAREL);
			pathConfig = Path.GetDirectoryName(rkVALLAREX.GetValue(CONFIG_FILE_NAME).ToString());

			rkVALLAREX.Close();
			localKey.Close();

			return pathConfig;
		}
		/// <summary>
		/// Runs once before the first use of the class. Any failure is recorded in _errorRT rather
		/// than thrown, so the file names can stay empty and later calls then fail through
		/// pf_GetLayer.
		/// </summary>
		static VALLAREXConfigStorage()
		{
			//--- Recupero del nome dei file di configurazione e schema
			
			string tempFolder = GetTempPath();

			try
			{
                if (!Directory.Exists(tempFolder.ToString()))
                {
                    Directory.CreateDirectory(tempFolder.ToString());
                }

				RegistryKey localKey = Registry.LocalMachine;
				RegistryKey rkVALLAREX  = localKey.OpenSubKey(VALLAREX_SUITE_JALDAREL);
				if(rkVALLAREX == null)
				{
					// Key non trovata
					throw new Exception(VALLAREX_SUITE_JALDAREL + " key not found");
				}

				object objConfigFile = rkVALLAREX.GetValue(CONFIG_FILE_NAME);
				if(objConfigFile == null)
				{
					throw new Exception( CONFIG_FILE_NAME + " key not found");
				}

				_configFileNameSystem = objConfigFile.ToString();

				// The client file keeps the system file's name but lives in the temp folder. For
				// example, "D:\Cfg\app.xml" with temp folder "C:\WSIOTEMP\<user>" gives
				// "C:\WSIOTEMP\<user>\app.xml".
				if (string.IsNullOrEmpty(_configFileNameClient))
				{
                    _configFileNameClient = tempFolder + @"\" + Path.GetFileName(_configFileNameSystem);
				}

				_schemaFileName = rkVALLAREX.GetValue(SCHEMA_FILE_NAME).ToString();
				
				rkVALLAREX.Close();
				localKey.Close();

				// A config file that is missing or zero bytes long is replaced with an empty
				// <VallarexConfig> root, so later loads and validation have a well-formed document
				// to work on.
				if( File.Exists(_configFileNameSystem) == false || (File.Exists(_configFileNameSystem) && (new FileInfo(_configFileNameSystem)).Length == 0))
				{
					XmlDocument messageConfigXML = new XmlDocument();
					messageConfigXML.LoadXml("<VallarexConfig></VallarexConfig>");
					if((File.Exists(_configFileNameSystem) == false) || (File.Exists(_configFileNameSystem) && (new FileInfo(_configFileNameSystem)).Length == 0))
					{
						messageConfigXML.Save(_configFileNameSystem);
					}
				}
				// The client copy gets the same treatment, receiving its own empty root element
				// instead of a copy of the system file's content.
				if( File.Exists(_configFileNameClient) == false || (File.Exists(_configFileNameClient) && (new FileInfo(_configFileNameClient)).Length == 0))
				{
					XmlDocument messageConfigXML = new XmlDocument();
					messageConfigXML.LoadXml("<VallarexConfig></VallarexConfig>");
					if((File.Exists(_configFileNameClient) == false) || (File.Exists(_configFileNameClient) && (new FileInfo(_configFileNameClient)).Length == 0))
					{
						messageConfigXML.Save(_configFileNameClient);
					}
				}
			}
			catch(Exception e)
			{
				_errorRT.errorMessage = e.ToString() ;
				_errorRT.errorSource  = e.Source ;
			}
			
			
		}

        public static string GetRootTempPath()
        {
            return pf_GetTempPath(false);
        }
        public static string GetTempPath()
        {
            return pf_GetTempPath(true);
        }
        /// <summary>
        /// Builds the folder on the system drive's root. p_AddUserNameInPath adds a per-user
        /// subfolder, except on the OS versions matched below, where the shared folder is always
        /// used. The folder is created if absent.
        /// </summary>
        private static string pf_GetTempPath(bool p_AddUserNameInPath)
        {
            string tempFolder = string.Empty;

            // Uses the system directory's root, for example "C:\Windows\system32" gives "C:\". It
            // falls back to the root of the user temp path only when the system directory string
            // is empty.
            string systemVolume = Path.GetPathRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.GetTempPath());
            
            bool isVista = false;
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform == PlatformID.Win32NT)
            {
                // isVista is set when the reported major/minor version and product type match one
                // of the three listed combinations; on any other version, or a non-NT platform,
                // the user name is added when requested.
                OSVersionInfo info = OSInfo.GetWinOS();
                if ((info.dwMajorVersion == 5 && info.dwMinorVersion == 1)
                    || (info.dwMajorVersion == 6 && info.dwMinorVersion == 0 && info.wProductType == 1)
                    || (info.dwMajorVersion == 6 && info.dwMinorVersion == 1 && info.wProductType == 1))
                {

                    isVista = true;
                }
            }
            try
            {
                if (isVista || !p_AddUserNameInPath)
                {
                    tempFolder = systemVolume + @"WSIOTEMP";
                }
                else
                {
                    tempFolder = systemVolume + @"WSIOTEMP" + @"\" + Environment.UserName;
                }
            }
            catch
            {
                // If reading the user name throws, the shared folder without a user segment is
                // used.
                tempFolder = systemVolume + @"WSIOTEMP";
            }

            if (!System.IO.Directory.Exists(tempFolder))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(tempFolder);
                }
                catch (Exception e)
                {
                    string errMessage = string.Format(Locale.WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER, tempFolder, e.ToString());
                    Console.WriteLine(errMessage);
                }
            }

            return tempFolder;
        }

		/// <summary>
		/// Returns the cached layer for a file, building a new one when there is none or the file
		/// on disk is newer. Checking first without the lock keeps cache hits cheap. The second
		/// check inside the lock stops two threads from both reloading. A new layer is validated
		/// against the schema, then loaded, and is cached only if both succeed. On failure the old
		/// cache entry, if any, stays in place.
		/// </summary>
		private static bool pf_GetLayer(string configFileName, out LayerXML p_LayerXML)
		{
			p_LayerXML = null;
			try
			{
				// Normalizing to a full path before lowercasing makes relative and absolute
				// spellings of the same file hit one cache key.
				configFileName = System.IO.Path.GetFullPath(configFileName);
		
				p_LayerXML = (LayerXML) _layerXML[configFileName.ToLower()];

				if(p_LayerXML == null || pfInMemoryFileRequiresRefresh(p_LayerXML))
				{
					lock(_lockObject2)
					{
						p_LayerXML = (LayerXML) _layerXML[configFileName.ToLower()];

						if(p_LayerXML == null || pfInMemoryFileRequiresRefresh(p_LayerXML))
						{
							p_LayerXML = new LayerXML();

							try
							{
								bool documentValidated=p_LayerXML.ValidateDocument(_schemaFileName, configFileName);

								if(documentValidated == false)
								{
									_errorRT.errorModule		 = p_LayerXML.errorRT.errorModule ;
									_errorRT.errorProcedure		 = p_LayerXML.errorRT.errorProcedure ;
									_errorRT.errorCode           = p_LayerXML.errorRT.errorCode ;
									_errorRT.errorMessage        = p_LayerXML.errorRT.errorMessage ;
									_errorRT.errorSource         = p_LayerXML.errorRT.errorSource ;
									_errorRT.debugParam          = p_LayerXML.errorRT.debugParam ;
									_errorRT.errorLineNumber     = p_LayerXML.errorRT.errorLineNumber ;
									_errorRT.errorLinePosition   = p_LayerXML.errorRT.errorLinePosition ;
									return false;
								}
							}
							catch(Exception e)
							{
								_errorRT.errorMessage = e.ToString() ;
								_errorRT.errorSource  = e.Source ;
								return false;
							}

							try
							{
								if(p_LayerXML.LoadDocument(configFileName) == false)
								{
									_errorRT.errorModule		 = p_LayerXML.errorRT.errorModule ;
									_errorRT.errorProcedure		 = p_LayerXML.errorRT.errorProcedure ;
									_errorRT.errorCode           = p_LayerXML.errorRT.errorCode ;
									_errorRT.errorMessage        = p_LayerXML.errorRT.errorMessage ;
									_errorRT.errorSource         = p_LayerXML.errorRT.errorSource ;
									_errorRT.debugParam          = p_LayerXML.errorRT.debugParam ;
									_errorRT.errorLineNumber     = p_LayerXML.errorRT.errorLineNumber ;
									_errorRT.errorLinePosition   = p_LayerXML.errorRT.errorLinePosition ;
									return false;
								}
							}
							catch(Exception e)
							{
								_errorRT.errorMessage = e.ToString() ;
								_errorRT.errorSource  = e.Source ;
								return false;
							}
							_layerXML[configFileName.ToLower()]=p_LayerXML;
						}
					}
				}
			}
			catch(Exception e)
			{
				_errorRT.errorMessage = e.ToString() ;
				_errorRT.errorSource  = e.Source ;
				return false;
			}

			return true;
		}
		/// <summary>
		/// True only when the backing file still exists and its last write time is later than the
		/// time stored in the layer. A deleted file therefore keeps serving its cached copy.
		/// </summary>
		private static bool pfInMemoryFileRequiresRefresh(LayerXML pLayerXML)
		{
			if(pLayerXML!=null && System.IO.File.Exists(pLayerXML.DocumentPath) &&
				pLayerXML.LastWriteTime < System.IO.File.GetLastWriteTime(pLayerXML.DocumentPath))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns false, with attributeValue untouched, if the layer cannot be obtained. Otherwise
		/// attributeValue starts as defaultValue and Navigate is run with 1 under a reader lock.
		/// </summary>
		public static bool GetParameter(string productName,
			string sectionName,
			string keyName,
			string attributeName,
			string defaultValue,
			PARAMETER_TYPE attributeType,
			ref string attributeValue)
		{
			bool isSuccess=true;

			if(attributeName == null || attributeName==string.Empty) attributeName = DEFAULT_NAME;
			
			string configFileName;
			if(attributeType == PARAMETER_TYPE.CLIENT){
				configFileName = _configFileNameClient;
			} else {
				configFileName = _configFileNameSystem;
			}

			LayerXML p_LayerXML=null;
			isSuccess = pf_GetLayer(configFileName, out p_LayerXML);
			if(isSuccess == false)
				return isSuccess;
			attributeValue = defaultValue;


			try
			{
				p_LayerXML.ReaderWriterLock.AcquireReaderLock(-1);
				if (p_LayerXML.Navigate(1, 
					productName,
					sectionName,
					keyName,
					attributeName,
					ref attributeValue) == false)
				{
					_errorRT.errorModule		 = p_LayerXML.errorRT.errorModule ;
					_errorRT.errorProcedure		 = p_LayerXML.errorRT.errorProcedure ;
					_errorRT.errorCode           = p_LayerXML.errorRT.errorCode ;
					_errorRT.errorMessage        = p_LayerXML.errorRT.errorMessage ;
					_errorRT.errorSource         = p_LayerXML.errorRT.errorSource ;
					_errorRT.debugParam          = p_LayerXML.errorRT.debugParam ;
					_errorRT.errorLineNumber     = p_LayerXML.errorRT.errorLineNumber ;
					_errorRT.errorLinePosition   = p_LayerXML.errorRT.errorLinePosition ;
					isSuccess = false;
					return isSuccess;
				}

				// Tracing is switched on by the presence of a ".debug" file next to the system
				// config. Each distinct lookup is then recorded once in a ".csv" file beside it.
				string debugFileName,debugFileNameCSV;
				debugFileName = _configFileNameSystem + ".debug";
				debugFileNameCSV = _configFileNameSystem + ".csv";
				if(File.Exists(debugFileName))
				{
					lock(_lockObject)
					{
						try
						{
							if(File.Exists(debugFileNameCSV)==false)
							{
								StreamWriter swCSV;
								swCSV = new StreamWriter(debugFileNameCSV);
								swCSV.WriteLine("prodotto;sezione;chiave;attributo;default;valore;type");
								swCSV.Close();
							}
							StreamReader srCSV;
							srCSV = new StreamReader(debugFileNameCSV);
							bool exists = false;
							// The record joins the inputs and the resolved value with semicolons;
							// attributeType is written as its enum name, for example "...;CLIENT".
							// A line is appended only if no identical line already exists.
							string newRecordString = productName+";"+sectionName+";"+keyName+";"+attributeName+";"+defaultValue+";"+attributeValue+";"+attributeType;
							while(!srCSV.EndOfStream && (exists==false))
							{
								exists=(srCSV.ReadLine()==newRecordString);
							}
							srCSV.Close();
							if(exists==false)
							{
								StreamWriter swCSV;
								swCSV = new StreamWriter(debugFileNameCSV,true);
								swCSV.WriteLine(newRecordString);
								swCSV.Close();
							}
						}
						catch{}
					}
				}
				return isSuccess;
			}
			catch(Exception e)
			{
				_errorRT.errorMessage = e.ToString() ;
				_errorRT.errorSource  = e.Source ;
				isSuccess = false;
				return isSuccess;
			}
			finally
			{
				// p_LayerXML is non-null here because the method returned before the try when
				// pf_GetLayer failed.
				p_LayerXML.ReaderWriterLock.ReleaseLock ();
			}
		}

		/// <summary>
		/// Implemented as read, delete, then write. It returns false when the source attribute is
		/// absent (detected through DEFAULT_VALUE) and also when any step fails.
		/// </summary>
		public static bool MovParameter(string oldProductName, string oldSectionName, string oldKeyName, string oldAttributeName,
			string newProductName, string newSectionName, string newKeyName, string newAttributeName,
			PARAMETER_TYPE attributeType)
		{
			//--- Sposto l'attributo
			string attributeValue=string.Empty;
			
			if( GetParameter(oldProductName,
							 oldSectionName,
							 oldKeyName,
							 oldAttributeName,
							 DEFAULT_VALUE,
							 attributeType,
							 ref attributeValue) == false)
				return false;

			if( attributeValue == DEFAULT_VALUE )
			{
				//--- L'attributo da spostare non esiste quindi non c'e' nulla da fare

				return false;
			}

			//--- Cancello il vecchio attributo
			if( DelParameter(oldProductName,
				oldSectionName,
				oldKeyName,
				oldAttributeName,
							 attributeType) == false)
				return false;

			//--- Setto il nuovo attributo
			if( SetParameter(newProductName,
				newSectionName,
				newKeyName,
				newAttributeName,
							 attributeType,
							 attributeValue) == false)
			{
				//--- Rimetto il vecchio attributo
				SetParameter(oldProductName,
					oldSectionName,
					oldKeyName,
					oldAttributeName,
					attributeType,
					attributeValue);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Unlike MovParameter, a missing source attribute counts as success here: nothing is
		/// written and true is returned. The source is left in place.
		/// </summary>
		public static bool CopyParameter(string oldProductName, string oldSectionName, string oldKeyName, string oldAttributeName,
			string newProductName, string newSectionName, string newKeyName, string newAttributeName,
			PARAMETER_TYPE attributeType)
		{
			//--- Copio l'attributo
			string attributeValue=string.Empty;
			// Local sentinel default; a value equal to it after the read means the attribute was
			// not found.
			string DEF_VALUE = "_DEF_VALUE_";
			
			if( GetParameter(oldProductName,
							 oldSectionName,
							 oldKeyName,
							 oldAttributeName,
							 DEF_VALUE,
				attributeType,
							 ref attributeValue) == false)
				return false;

			if( attributeValue == DEF_VALUE )
			{
				//--- L'attributo da copiare non esiste quindi non c'e' nulla da fare

				return true;
			}

			//--- Setto il nuovo attributo
			if( SetParameter(newProductName,
				newSectionName,
				newKeyName,
				newAttributeName,
							 attributeType,
							 attributeValue) == false)
				return false;

			return true;
		}
		/// <summary>
		/// The value is stored as its ToString() text. An empty or null attribute name becomes
		/// "default", matching GetParameter. Navigate runs with 2 while a writer lock blocks
		/// concurrent readers of the same layer.
		/// </summary>
		public static bool SetParameter(string productName,
			string sectionName,
			string keyName,
			string attributeName,
			PARAMETER_TYPE attributeType,
			object attributeValue)
		{
			string p_AttributeValue=attributeValue.ToString();

			bool isSuccess = true;

			if(attributeName==null   || attributeName==string.Empty)   attributeName="default";

			string configFileName;
			if(attributeType == PARAMETER_TYPE.CLIENT){
				configFileName = _configFileNameClient;
			} else {
				configFileName = _configFileNameSystem;
			}

			LayerXML p_LayerXML=null;
			isSuccess = pf_GetLayer(configFileName, out p_LayerXML);
			if(isSuccess == false)
				return isSuccess;
			try
			{
				p_LayerXML.ReaderWriterLock.AcquireWriterLock(-1);
				if (p_LayerXML.Navigate(2, 
					productName,
					sectionName,
					keyName,
					attributeName,
					ref p_AttributeValue) == false)
				{
					_errorRT.errorModule		 = p_LayerXML.errorRT.errorModule ;
					_errorRT.errorProcedure		 = p_LayerXML.errorRT.errorProcedure ;
					_errorRT.errorCode           = p_LayerXML.errorRT.errorCode ;
					_errorRT.errorMessage        = p_LayerXML.errorRT.errorMessage ;
					_errorRT.errorSource         = p_LayerXML.errorRT.errorSource ;
					_errorRT.debugParam          = p_LayerXML.errorRT.debugParam ;
					_errorRT.errorLineNumber     = p_LayerXML.errorRT.errorLineNumber ;
					_errorRT.errorLinePosition   = p_LayerXML.errorRT.errorLinePosition ;
					isSuccess = false;
					return isSuccess;
				}
			}
			catch(Exception e)
			{
				_errorRT.errorMessage = e.ToString() ;
				_errorRT.errorSource  = e.Source ;
				isSuccess = false;
				return isSuccess;
			}
			finally
			{
				p_LayerXML.ReaderWriterLock.ReleaseLock();
			}
			return isSuccess;
		}

		/// <summary>
		/// Removes the node through LayerXML.DeleteNode under the layer's writer lock, using the
		/// same file selection and error copying as SetParameter. The attribute name is passed as
		/// given, with no "default" substitution.
		/// </summary>
		public static bool DelParameter(string productName,
			string sectionName,
			string keyName,
			string attributeName,
			PARAMETER_TYPE attributeType)
		{
			bool isSuccess = true;

			string configFileName;
			if(attributeType == PARAMETER_TYPE.CLIENT){
				configFileName = _configFileNameClient;
			} else {
				configFileName = _configFileNameSystem;
			}

			LayerXML p_LayerXML=null;
			isSuccess = pf_GetLayer(configFileName, out p_LayerXML);
			if(isSuccess == false)
				return isSuccess;
			try
			{
				p_LayerXML.ReaderWriterLock.AcquireWriterLock(-1);
				if (p_LayerXML.DeleteNode(productName,
					sectionName,
					keyName,
					attributeName) == false)
				{
					_errorRT.errorModule		 = p_LayerXML.errorRT.errorModule ;
					_errorRT.errorProcedure		 = p_LayerXML.errorRT.errorProcedure ;
					_errorRT.errorCode           = p_LayerXML.errorRT.errorCode ;
					_errorRT.errorMessage        = p_LayerXML.errorRT.errorMessage ;
					_errorRT.errorSource         = p_LayerXML.errorRT.errorSource ;
					_errorRT.debugParam          = p_LayerXML.errorRT.debugParam ;
					_errorRT.errorLineNumber     = p_LayerXML.errorRT.errorLineNumber ;
					_errorRT.errorLinePosition   = p_LayerXML.errorRT.errorLinePosition ;
					isSuccess = false;
					return isSuccess;
				}
			}
			catch(Exception e)
			{
				_errorRT.errorMessage = e.ToString() ;
				_errorRT.errorSource  = e.Source ;
				isSuccess = false;
				return isSuccess;
			}
			finally
			{
				p_LayerXML.ReaderWriterLock.ReleaseLock();
			}

			return isSuccess;
		}
	}
}
