/*
 * Reads, writes, moves, copies and deletes configuration values addressed by product, section, key
 * and attribute in XML files. These are either the system file named in the registry or a per-user
 * copy under a WSIOTEMP folder. The static constructor resolves both file paths and the schema
 * path, creating skeleton files that are missing. Each public call picks a file by PARAMETER_TYPE,
 * gets a cached, validated LayerXML for it through pf_GetLayer, then works on it under that
 * layer's reader or writer lock. Failures return false and copy their details into the shared
 * static errorRT instead of throwing.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;
using Microsoft.Win32;
using VALLAREX.UpdateGraf; 
namespace VALLAREX.UpdateGraf
{

	/// <summary>
	/// VALLAREXConfigStorage consente di gestire la cartella di memorizzazione dei parametri
	/// di configurazione dei prodotti.
	/// <br>L'implementazione attuale memorizza i parametri in un file xml al cui nome completo
	/// è possibile accedere tramite il valore di registro <i>WKICONFIG</i>.
	/// <br>La struttura di WKICONFIG è:
	/// <p></p>
	/// <b>&lt;VallarexConfig&gt;</b>
	/// <p></p>
	/// - rappresenta la struttura radice
	/// <p><b>&nbsp;&nbsp&nbsp&nbsp&lt;Product name="CLIENT" productName="AssociaFormule"&gt;</b></p>
	/// - contiene informazioni riguardanti il <i>prodotto</i> di cui si vogliono memorizzare i
	/// parametri. Tali informazioni non devono chiaramente confliggere con quelle aventi la
	/// stessa chiave nelle sezioni.
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Section name="privileges"&gt;</b>
	/// <p>
	/// - contiene l'insieme delle chiavi.
	/// </p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Key name="superclient"&gt;</b>
	/// <p>
	/// - contiene l'insieme degli attributi <i>associati</i> alla chiave in oggetto.
	/// </p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Attribute name="default"&gt;on&lt;/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Attribute name="gdpr"&gt;on&lt;/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Key&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Key name="backupcatalog"&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Attribute name="default"&gt;on&lt;/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Key&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Section&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Section name="keyserver"&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Key name="main"&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;Attribute name="default"&gt;ks01&lt;/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Attribute&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Key&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&lt;/Section&gt;</b>
	/// <p></p>
	/// <b>&nbsp&nbsp&nbsp&nbsp&lt;/Product&gt;</b>
	/// <p></p>
	/// <b>&lt;/VallarexConfig&gt;</b>
	/// 
	/// </summary>
	public class VALLAREXConfigStorage
	{
	 
		/// <summary>
		/// Sentinel that MovParameter passes as the default; getting it back means the attribute
		/// was not found.
		/// </summary>
		public const string		DEFAULT_VALUE	= "__default_value__";
		/// <summary>
		/// Attribute name that GetParameter and SetParameter substitute when the caller passes null
		/// or empty.
		/// </summary>
		public const string		DEFAULT_NAME		= "default";


		private const string		LC_DEFAULT						= "default";

		/// <summary>
		/// Subkey under HKEY_LOCAL_MACHINE whose values name the system config file and the schema
		/// file.
		/// </summary>
		private const string		VALLAREX_SUITE_JALDAREL					= @"Software\Solritia Dalnovik Italia\SuiteJaldarel";
		private const string		CONFIG_FILE_NAME				= "WKICONFIG";
		private const string		SCHEMA_FILE_NAME				= "WKISCHEMA";

		/// <summary>
		/// Full path of the system config file, read from the registry value WKICONFIG; it stays
		/// empty if the static constructor fails before reading it.
		/// </summary>
		private static string		_configFileNameSystem			= "";
		/// <summary>
		/// Per-user config file: the system file's name placed in the folder returned by
		/// GetTempPath.
		/// </summary>
		private static string		_configFileNameClient			= "";
		private static string		_schemaFileName					= "";
		/// <summary>
		/// _lockObject serializes the debug CSV trace in GetParameter, and _lockObject2 serializes
		/// creation of cached layers in pf_GetLayer.
		/// </summary>
		private static object		_lockObject						= new object();
		private static object		_lockObject2					= new object();

		/// <summary>
		/// Last error from any static call. Each failure overwrites it and no method here clears it
		/// on success, so it is meaningful only right after a false return.
		/// </summary>
		private static RTError		_errorRT						= new RTError();

		/// <summary>
		/// Cache of loaded layers, keyed by the lower-cased full path of the config file.
		/// </summary>
		private static Hashtable	_layerXML						= new Hashtable();

		//---------------------------------------------------------
		public string schemaFileName
		{
			get { return _schemaFileName; }
			// The instance setter writes the static field. The change reaches only layers created
			// afterwards, since layers already cached are not validated again.
			set { _schemaFileName = value; }
		}

		//---------------------------------------------------------
		public enum PARAMETER_TYPE
		{
			/// <summary>
			/// SYSTEM selects the registry-named file. GetParameter, SetParameter and DelParameter
			/// send any value other than CLIENT there as well.
			/// </summary>
			SYSTEM=1,
			CLIENT=2
		}

		//---------------------------------------------------------
		//---------------------------------------------------------
		public static string ConfigFileNameSystem
		{
			get { return _configFileNameSystem; }
		}

		public static RTError errorRT
		{
			get {return _errorRT;}
		}

		//---------------------------------------------------------
		/// <summary>
		/// Restituisce il path del file vallarex config.xml
		/// </summary>
		/// <returns></returns>
		public static string GetConfigPath()
		{
			string configPath = string.Empty;
			RegistryKey LM_Key = Registry.LocalMachine;
			RegistryKey regKeyVALLAREX = LM_Key.OpenSubKey(VALLAREX_SUITE_JALDAREL);
			configPath = Path.GetDirectoryName(regKeyVALLAREX.GetValue(CONFIG_FILE_NAME).ToString());
			regKeyVALLAREX.Close();
			LM_Key.Close();
			return configPath;
		}

		//---------------------------------------------------------
		static VALLAREXConfigStorage()
		{
			// The temp folder is resolved first because the client file lives there. Later errors
			// are stored in errorRT instead of escaping, since an exception from a static
			// constructor would leave the type unusable.
			string vallarexTemp = GetTempPath();
			try
			{
				if(!Directory.Exists(vallarexTemp.ToString()))
					Directory.CreateDirectory(vallarexTemp.ToString());

				RegistryKey				LM_Key			= Registry.LocalMachine;
				RegistryKey				regKeyVALLAREX		= LM_Key.OpenSubKey(VALLAREX_SUITE_JALDAREL);
				if(regKeyVALLAREX == null)
					throw (new Exception(VALLAREX_SUITE_JALDAREL + @" key not found"));

				object regValue = regKeyVALLAREX.GetValue(CONFIG_FILE_NAME);
				if(regValue == null)
					throw (new Exception(CONFIG_FILE_NAME + " key not found"));

				_configFileNameSystem = regValue.ToString();

				if(string.IsNullOrEmpty(_configFileNameClient))
					_configFileNameClient = vallarexTemp + "\\" + Path.GetFileName(_configFileNameSystem);

				// A missing WKISCHEMA value makes ToString throw and lands in the catch, so the
				// skeleton files below are then not created.
				_schemaFileName = regKeyVALLAREX.GetValue(SCHEMA_FILE_NAME).ToString();
				regKeyVALLAREX.Close();
				LM_Key.Close();

				// A missing file gets a minimal document with an empty VallarexConfig root, so
				// LayerXML has a document to open.
				if(File.Exists(_configFileNameSystem)==false)
				{
					StreamWriter configSystem   = new StreamWriter(_configFileNameSystem);
					configSystem.WriteLine(@"<?xml version=""1.0"" encoding=""ISO-8859-1""?>");
					configSystem.WriteLine(@"<VallarexConfig>");
					configSystem.WriteLine(@"</VallarexConfig>");
					configSystem.Close();
				}
				
				if(File.Exists(_configFileNameClient)==false)
				{
					StreamWriter configClient   = new StreamWriter(_configFileNameClient);
					configClient.WriteLine(@"<?xml version=""1.0"" encoding=""ISO-8859-1""?>");
					configClient.WriteLine(@"<VallarexConfig>");
					configClient.WriteLine(@"</VallarexConfig>");
					configClient.Close();
				}
			}
			catch (Exception exc)
			{
				_errorRT.errorMessage = exc.ToString();
				_errorRT.errorSource = exc.Source;
			}
		}


		/// <summary>
		/// Returns the cached layer for a config file, creating it on first use by validating the
		/// file against the schema and then loading it. Only a layer that passes both steps is
		/// cached, so a failing file is tried again on the next call. The lookup is repeated inside
		/// the lock so that two threads missing the cache at once build only one layer.
		/// </summary>
		private static bool pf_GetLayer(string configFileName, out LayerXML p_LayerXML)
		{
			p_LayerXML = null;
			try
			{
				// Normalizing to a full, lower-cased path makes relative and differently cased
				// names of one file share a single cache entry.
				configFileName = Path.GetFullPath(configFileName);

				p_LayerXML = (LayerXML)_layerXML[configFileName.ToLower()];
				if(p_LayerXML==null)
				{
					lock(_lockObject2)
					{
						p_LayerXML = (LayerXML)_layerXML[configFileName.ToLower()];
						if(p_LayerXML==null)
						{
							p_LayerXML = new LayerXML();
							try
							{
								// On a validation failure, the layer's error fields are copied
								// into the shared errorRT and the layer is left out of the cache.
								if(p_LayerXML.ValidateDocument(_schemaFileName, configFileName)==false)
								{
									_errorRT.errorModule		= p_LayerXML.errorRT.errorModule;
									_errorRT.errorProcedure		= p_LayerXML.errorRT.errorProcedure;
									_errorRT.errorCode			= p_LayerXML.errorRT.errorCode;
									_errorRT.errorMessage		= p_LayerXML.errorRT.errorMessage;
									_errorRT.errorSource		= p_LayerXML.errorRT.errorSource;
									_errorRT.debugParam			= p_LayerXML.errorRT.debugParam;
									_errorRT.errorLineNumber	= p_LayerXML.errorRT.errorLineNumber;
									_errorRT.errorLinePosition	= p_LayerXML.errorRT.errorLinePosition;
									return false;
								}
							}
							catch(Exception exc)
							{
								_errorRT.errorMessage = exc.ToString();
								_errorRT.errorSource = exc.Source;
								return false;
							}
							try
							{
								if(p_LayerXML.LoadDocument(configFileName)==false)
								{
									_errorRT.errorModule		= p_LayerXML.errorRT.errorModule;
									_errorRT.errorProcedure		= p_LayerXML.errorRT.errorProcedure;
									_errorRT.errorCode			= p_LayerXML.errorRT.errorCode;
									_errorRT.errorMessage		= p_LayerXML.errorRT.errorMessage;
									_errorRT.errorSource		= p_LayerXML.errorRT.errorSource;
									_errorRT.debugParam			= p_LayerXML.errorRT.debugParam;
									_errorRT.errorLineNumber	= p_LayerXML.errorRT.errorLineNumber;
									_errorRT.errorLinePosition	= p_LayerXML.errorRT.errorLinePosition;
									return false;
								}
							}
							catch(Exception exc)
							{
								_errorRT.errorMessage = exc.ToString();
								_errorRT.errorSource = exc.Source;
								return false;
							}
							// Hashtable supports concurrent readers alongside a single writer,
							// which this lock ensures; that is what permits the unlocked read
							// above.
							_layerXML.Add(configFileName.ToLower(), p_LayerXML);
						}
					}
				}
				return true;
			}
			catch (Exception exc)
			{
				_errorRT.errorMessage = exc.ToString();
				_errorRT.errorSource = exc.Source;
				return false;
			}
		}


		//---------------------------------------------------------
		public static bool GetParameter(
			string productName,
			string sectionName, 
			string keyName, 
			string attributeName, 
			string defaultValue, 
			PARAMETER_TYPE attributeType, 
			ref string attributeValue)
		{
			bool								bret				= true;
			if(attributeName==null || attributeName==string.Empty)
				attributeName = DEFAULT_NAME;
			string								configFileName;
			if(attributeType == PARAMETER_TYPE.CLIENT)
				configFileName = _configFileNameClient;
			else
				configFileName = _configFileNameSystem;
		
			LayerXML layerXML = null;
			bret = pf_GetLayer(configFileName, out layerXML);
			if(bret == false)
				return bret;

			// The default is set only after the layer is obtained, so when pf_GetLayer fails,
			// attributeValue keeps whatever the caller passed in. It then reaches Navigate by ref
			// as the starting value.
			attributeValue = defaultValue;
			try
			{
				// A timeout of -1 waits indefinitely, and the finally block releases whichever
				// lock is held.
				layerXML.ReaderWriterLock.AcquireReaderLock(-1);

				if(layerXML.Navigate(
					(int)NavigationModality.nmRead,
					productName, 
					sectionName, 
					keyName, 
					attributeName,
					ref attributeValue)==false)
				{
					_errorRT.errorModule		= layerXML.errorRT.errorModule;
					_errorRT.errorProcedure		= layerXML.errorRT.errorProcedure;
					_errorRT.errorCode			= layerXML.errorRT.errorCode;
					_errorRT.errorMessage		= layerXML.errorRT.errorMessage;
					_errorRT.errorSource		= layerXML.errorRT.errorSource;
					_errorRT.debugParam			= layerXML.errorRT.debugParam;
					_errorRT.errorLineNumber	= layerXML.errorRT.errorLineNumber;
					_errorRT.errorLinePosition	= layerXML.errorRT.errorLinePosition;
					bret = false;
					return bret;
				}
				// A file with the .debug suffix next to the system config turns on tracing, and
				// each distinct lookup becomes one row in a .csv beside it. For example, product
				// P, section S, key K, attribute default, default 0, value 1 and type CLIENT give
				// "P;S;K;default;0;1;CLIENT".
				string debugFileName = _configFileNameSystem + ".debug";
				string debugFileName2 = _configFileNameSystem + ".csv";
				if(File.Exists(debugFileName))
				{
					lock(_lockObject)
					{
						try
						{
							if(File.Exists(debugFileName2)==false)
							{
								StreamWriter	debugFileWriter	= new StreamWriter(debugFileName2);
								debugFileWriter.WriteLine(@"prodotto;sezione;chiave;attributo;default;valore;type");
								debugFileWriter.Close();
							}
							StreamReader reader = new StreamReader(debugFileName2);
							bool trovato = false;
							string riga = 
								productName + ";" +
								sectionName + ";" +
								keyName + ";" +
								attributeName + ";" +
								defaultValue + ";" +
								attributeValue + ";" +
								attributeType.ToString();
							// The whole file is scanned for an identical row, so a repeated lookup
							// is logged once. Any trace error is swallowed and does not change the
							// result.
							while(reader.EndOfStream==false && trovato==false)
							{
								trovato = (reader.ReadLine() == riga);
							}
							reader.Close();
							if(trovato==false)
							{
								StreamWriter	debugFileWriter	= new StreamWriter(debugFileName2, true);
								debugFileWriter.WriteLine(riga);
								debugFileWriter.Close();
							}
						}
						catch
						{
						}
					}
				}
				return bret;
			}
			catch (Exception exc)
			{
				_errorRT.errorMessage = exc.ToString();
				_errorRT.errorSource = exc.Source;
				bret = false;
				return bret;
			}
			finally
			{
				layerXML.ReaderWriterLock.ReleaseLock();
			}
		}

		//---------------------------------------------------------
		public static bool MovParameter(
			string oldProductName,
			string oldSectionName, 
			string oldKeyName, 
			string oldAttributeName, 
			string newProductName,
			string newSectionName, 
			string newKeyName, 
			string newAttributeName, 
			PARAMETER_TYPE attributeType)
		{
			// Moves a value by reading, deleting and then writing it. An attribute absent at the
			// old place returns false with no changes. If the write to the new place fails, the
			// value is written back to the old place and the method still returns false.
			string attributeValue = string.Empty;
			string defaultValue = DEFAULT_VALUE;
			if(GetParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName, defaultValue, attributeType, ref attributeValue)==false)
				return false;

			if(attributeValue == DEFAULT_VALUE)
				return false;

			if(DelParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName, attributeType)==false)
				return false;

			if(SetParameter(newProductName, newSectionName, newKeyName, newAttributeName, attributeType, attributeValue)==false)
			{
				// the value goes back to the old place
				SetParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName, attributeType, attributeValue);
				return false;
			}

			return true;
		}

		//---------------------------------------------------------
		public static bool CopyParameter(
			string oldProductName,
			string oldSectionName, 
			string oldKeyName, 
			string oldAttributeName, 
			string newProductName,
			string newSectionName, 
			string newKeyName, 
			string newAttributeName, 
			PARAMETER_TYPE attributeType)
		{
			string attributeValue = string.Empty;
			// Copying an absent attribute counts as success with nothing written, unlike
			// MovParameter, which returns false in that case.
			string defaultValue = "_DEF_VALUE_";
			if(GetParameter(oldProductName, oldSectionName, oldKeyName, oldAttributeName, defaultValue, attributeType, ref attributeValue)==false)
				return false;

			if(attributeValue == defaultValue)
				return true;

			if(SetParameter(newProductName, newSectionName, newKeyName, newAttributeName, attributeType, attributeValue)==false)
				return false;

			return true;
		}


		//---------------------------------------------------------
		public static bool SetParameter(
			string productName,
			string sectionName, 
			string keyName, 
			string attributeName, 
			PARAMETER_TYPE attributeType, 
			object attributeValue)
		{
			bool								bret				= true;
			// ToString runs before any check, so attributeValue must not be null. Every value is
			// stored as its string form, so 42 becomes "42".
			string								attributeString		= attributeValue.ToString();
			if(attributeName==null || attributeName==string.Empty)
				attributeName = DEFAULT_NAME;
			string								configFileName;
			if(attributeType == PARAMETER_TYPE.CLIENT)
				configFileName = _configFileNameClient;
			else
				configFileName = _configFileNameSystem;

			LayerXML layerXML = null;
			bret = pf_GetLayer(configFileName, out layerXML);
			if(bret == false)
				return bret;

			try
			{
				// The writer lock keeps readers and other writers of this file's layer out while
				// Navigate changes the document.
				layerXML.ReaderWriterLock.AcquireWriterLock(-1);
				if(layerXML.Navigate(
					(int)NavigationModality.nmWrite,
					productName, 
					sectionName, 
					keyName, 
					attributeName, 
					ref attributeString)==false)
				{
					_errorRT.errorModule		= layerXML.errorRT.errorModule;
					_errorRT.errorProcedure		= layerXML.errorRT.errorProcedure;
					_errorRT.errorCode			= layerXML.errorRT.errorCode;
					_errorRT.errorMessage		= layerXML.errorRT.errorMessage;
					_errorRT.errorSource		= layerXML.errorRT.errorSource;
					_errorRT.debugParam			= layerXML.errorRT.debugParam;
					_errorRT.errorLineNumber	= layerXML.errorRT.errorLineNumber;
					_errorRT.errorLinePosition	= layerXML.errorRT.errorLinePosition;
					bret = false;
					return bret;
				}
			
				return bret;
			}
			catch (Exception exc)
			{
				_errorRT.errorMessage = exc.ToString();
				_errorRT.errorSource = exc.Source;
				bret = false;
				return bret;
			}
			finally
			{
				layerXML.ReaderWriterLock.ReleaseLock();
			}
		}

		//---------------------------------------------------------
		public static bool DelParameter(
			string productName,
			string sectionName, 
			string keyName, 
			string attributeName, 
			PARAMETER_TYPE attributeType)
		{
			bool								bret			= true;
			string								configFileName;
			if(attributeType == PARAMETER_TYPE.CLIENT)
				configFileName = _configFileNameClient;
			else
				configFileName = _configFileNameSystem;
			
			LayerXML layerXML = null;
			bret = pf_GetLayer(configFileName, out layerXML);
			if(bret == false)
				return bret;

			try
			{
				layerXML.ReaderWriterLock.AcquireWriterLock(-1);
				// attributeName is passed as given; unlike in Get and Set, null or empty is not
				// replaced by the default name.
				if(layerXML.DeleteNode(productName, sectionName, keyName, attributeName)==false)
				{
					_errorRT.errorModule		= layerXML.errorRT.errorModule;
					_errorRT.errorProcedure		= layerXML.errorRT.errorProcedure;
					_errorRT.errorCode			= layerXML.errorRT.errorCode;
					_errorRT.errorMessage		= layerXML.errorRT.errorMessage;
					_errorRT.errorSource		= layerXML.errorRT.errorSource;
					_errorRT.debugParam			= layerXML.errorRT.debugParam;
					_errorRT.errorLineNumber	= layerXML.errorRT.errorLineNumber;
					_errorRT.errorLinePosition	= layerXML.errorRT.errorLinePosition;
					bret = false;
					return bret;
				}
			}
			catch (Exception exc)
			{
				_errorRT.errorMessage = exc.ToString();
				_errorRT.errorSource = exc.Source;
				bret = false;
				return bret;
			}
			finally
			{
				layerXML.ReaderWriterLock.ReleaseLock();
			}
			return bret;
		}

		/// <summary>
		/// GetRootTempPath gives the shared WSIOTEMP folder, and GetTempPath gives the per-user one
		/// except on the OS versions flagged in pf_GetTempPath.
		/// </summary>
		public static string GetRootTempPath()
		{
			return pf_GetTempPath(false);
		}

		public static string GetTempPath()
		{
			return pf_GetTempPath(true);
		}

		/// <summary>
		/// Builds the temp folder on the root of the system drive, such as C:\WSIOTEMP, adding the
		/// user name as a subfolder when asked, and tries to create it. A creation failure is only
		/// printed to the console, and the path is still returned.
		/// </summary>
		private static string pf_GetTempPath(bool p_AddUserNameInPath)
		{
			string vallarexTemp = string.Empty;

			string pathRoot = Path.GetPathRoot(System.Environment.SystemDirectory.Length > 0 ? System.Environment.SystemDirectory : Path.GetTempPath());
			bool win7 = false;

			OperatingSystem myOS = System.Environment.OSVersion;
			// The flag is set for version 5.1 on the Win32NT platform, or for version 6.0 on any
			// platform; when set, no user subfolder is added.
			if(myOS.Platform == PlatformID.Win32NT &&
				myOS.Version.Major == 5 && myOS.Version.Minor == 1 ||   // winxp
				myOS.Version.Major == 6 && myOS.Version.Minor == 0)     // vista
				win7 = true;

			try
			{
				if(win7==true || p_AddUserNameInPath == false)
					vallarexTemp = pathRoot + "WSIOTEMP";
				else
					vallarexTemp = pathRoot + @"WSIOTEMP\" + Environment.UserName;
			}
			catch
			{
				// If reading the user name throws, the shared root folder is used instead.
				vallarexTemp = pathRoot + "WSIOTEMP";
			}

			if(!Directory.Exists(vallarexTemp))
			{
				try
				{
					Directory.CreateDirectory(vallarexTemp);
				}
				catch (Exception e)
				{
					System.Console.WriteLine(string.Format(Locale.WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER, vallarexTemp, e.ToString()));
				}
			}
			return vallarexTemp;
		}
		//---------------------------------------------------------


	}
}
