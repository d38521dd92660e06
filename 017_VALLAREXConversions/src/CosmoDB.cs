/*
 * Drives creation and upgrade of the product database. CreateCosmoDB picks an engine-specific
 * subclass from the connection's stack type, and the static CreateLogins and CreateDatabase
 * connect to the engine's maintenance database to run that subclass's abstract steps. BuildCommon
 * runs Build, writes a baseline version row and then applies the ordered conversion classes, all
 * inside one transaction on the handler _dh. GetVersion, SetVersion and Internal read and write
 * the version table that those steps depend on. Other static helpers settle the product country,
 * connection pools and an optional reindex from local configuration, several of them logging
 * through the static ms_log.
 */
using System;
using System.Reflection;
using System.Text;
using System.Data;
using System.Configuration;
using System.Windows.Forms;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Instances come only from CreateCosmoDB, since the constructor is internal, and keep the
	/// handler and log they were built with; the instance methods that run SQL issue it through
	/// _dh.
	/// </summary>
	public abstract class CosmoDB 
	{
		#region private methods 

		protected const string SQL_CREATE_LANGUAGE_plpgsql = "CREATE LANGUAGE plpgsql";
		protected const string SQL_WKIADMIN = "CREATE USER wkiadmin  ENCRYPTED PASSWORD '<PASSWORD_HASH>' CREATEDB NOCREATEUSER";
		protected const string SQL_WKIUSER = "CREATE USER wkiuser ENCRYPTED PASSWORD '<PASSWORD_HASH>' NOCREATEDB NOCREATEUSER";
		protected const string SQL_WKIGROUP = "CREATE GROUP wkigroup WITH USER wkiuser";
		protected const string SQL_TABLESPACE = "CREATE TABLESPACE wkicosmo OWNER wkiadmin LOCATION '#datafolder#'";
		/// <summary>
		/// Used by SetVersion when no row exists for the given major, minor and build; SetVersion
		/// assigns its parameter values by index in the order it adds them.
		/// </summary>
		private const string SQL_VERINS = "INSERT INTO cosmonet.version (major, minor, build, internal, notes)VALUES(:major, :minor, :build, :internal, :note)";
		/// <summary>
		/// Used by SetVersion when a row already exists; only internal and notes change, while the
		/// three version numbers select the row.
		/// </summary>
		private const string SQL_VERUPD = "UPDATE cosmonet.version SET internal = :internal , notes=:note WHERE  major = :major AND minor = :minor AND build = :build";
		private const string DB_COSMO = "cosmo";
		/// <summary>
		/// Subfolder name that GetDataPath appends to the server path.
		/// </summary>
		protected const string DB_DATAPATH = "db";
		private const string MISSING_PARAM = "PARAM_NOT_FOUND";
		#endregion
		private static MakeConvDriver m_MakeConvDriver = null;
		public static MakeConvDriver MakeConvDriver
		{
			get { return m_MakeConvDriver; }
			set { m_MakeConvDriver = value; }
		}

		/// <summary>
		/// The static methods in this class that log write through ms_log, so it must be assigned
		/// before UpdatelanguagesinfoTable, InferCountry, InferCountryFromPlugins or
		/// ReindexIfRequired run.
		/// </summary>
		public static LogWriter ms_log = null;
		public static RemoteMakeConv RemoteMakeConv = null;
		
		/// <summary>
		/// Every command of the instance methods goes through this handler; its runtime type also
		/// selects the assembly that CallUpdateOnProvidedClassList loads conversion classes from.
		/// </summary>
		protected DBHandler _dh;
		protected LogWriter _log;

		#region Abstract Method
		/// <summary>
		/// Engine-specific steps: the static CreateLogins and CreateDatabase call the first two on
		/// a connection to the maintenance database, and BuildCommon calls Build inside its
		/// transaction.
		/// </summary>
		public abstract void CreateLogins(string pDataBaseName,string plogin, string pwd);
		public abstract void CreateDatabase(string pDataBaseName,string plogin, string pwd);
		public abstract void Build();
		public abstract bool CheckDbIntegrity();
		public abstract bool CheckUserExists(string pname);
		#endregion

		#region Static Methods

		
		/// <summary>
		/// Settles the product country. If active language info already exists, its country is
		/// written back unchanged. Otherwise a BPSTUDIO configuration infers the country through
		/// InferCountry, and any other configuration uses IT. For example, a new non-BPSTUDIO
		/// installation with zero available languages sends IT. Errors are traced and rethrown.
		/// </summary>
		public static void UpdatelanguagesinfoTable(DBHandler p_dbh)
		{
			using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				try
				{
					
					// Set only by InferCountry when it maps a legacy culture value; it then
					// triggers removal of that culture key once the country is saved.
					bool clearobsoletekey = false;
					//leggi i language info esistenti
					
					VALLAREX.Cosmo.Business.SystemServices svcs = new VALLAREX.Cosmo.Business.SystemServices();
					VALLAREX.DataAccess.Globalization.ProductLanguagesInfo productLanguagesInfo = svcs.GetProductActiveLanguagesInfo();
					
					ms_log.WriteMessage("productLanguagesInfo.Country=" + productLanguagesInfo.Country);
					ms_log.WriteMessage("productLanguagesInfo.DefaultLanguage=" + productLanguagesInfo.DefaultLanguage);
					ms_log.WriteMessage("productLanguagesInfo.Count=" + productLanguagesInfo.LanguagesInfoListAvailable.Count.ToString());
					ms_log.WriteMessage("productLanguagesInfo.LanguagesInfoAvailable.Count=" + productLanguagesInfo.LanguagesInfoAvailable.Count.ToString());
					//se non ne esistono continua a vedere cosa fare, se invece ne esistono richiamanle e basta
					VALLAREX.Cosmo.Interop.SetProductActiveLanguagesInfoRequest setProductActiveLanguagesInfoRequest = new VALLAREX.Cosmo.Interop.SetProductActiveLanguagesInfoRequest();
					// A non-zero count means languages were saved before, so the existing country
					// is reused and no inference runs.
					if (productLanguagesInfo.LanguagesInfoAvailable.Count > 0)
					{
						tc.TraceMessage("productLanguagesInfo.LanguagesInfoAvailable.Count=" + productLanguagesInfo.LanguagesInfoAvailable.Count + 
							" calling systemServices.SetProductActiveLanguagesInfo with the existing country=" + productLanguagesInfo.Country, System.Diagnostics.TraceEventType.Information);
						setProductActiveLanguagesInfoRequest.Country = productLanguagesInfo.Country;
					}
					else
					{
						tc.TraceMessage("productLanguagesInfo.LanguagesInfoAvailable.Count=0. this is a new installation. Determining countryu to use", System.Diagnostics.TraceEventType.Information);
						if (VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG == "BPSTUDIO")
						{
							ms_log.WriteMessage("SystemParameters.PRODUCT_CONFIG == 'BPSTUDIO'. Evaluating what LanguagesInfo data to Insert");
							setProductActiveLanguagesInfoRequest.Country = CosmoDB.InferCountry(out clearobsoletekey);
						}
						else
						{
							ms_log.WriteMessage("SystemParameters.PRODUCT_CONFIG != 'BPSTUDIO'. Using country IT");
							setProductActiveLanguagesInfoRequest.Country = "IT";
						}
					}
					ms_log.WriteMessage("Calling SetProductActiveLanguagesInfo with country:" + setProductActiveLanguagesInfoRequest.Country);
					// The call is made on every branch, so an existing installation also rewrites
					// its own country.
					svcs.SetProductActiveLanguagesInfo(setProductActiveLanguagesInfoRequest);
					
					// Removal happens only after SetProductActiveLanguagesInfo has returned, so a
					// failed save leaves the legacy key in place for the next run.
					if (clearobsoletekey)
					{
						ms_log.WriteMessage("Removing obsolete key 'culture in Configuration file");
						string configurationKey = "culture";
						string configurationSection = "Settings";
						string configurationGroup = "Server";
						VALLAREX.Configuration.VALLAREXConfigStorage.DelParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, configurationGroup, configurationSection, configurationKey, VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.LOCAL);
						ms_log.WriteMessage("Obsolete key 'culture in Configuration file removed");
					}
					
				}
				catch(Exception ex)
				{
					tc.TraceError(ex, System.Diagnostics.TraceEventType.Information);
					throw;
				}
			}
		}

		/// <summary>
		/// Maps configuration to a country code with three outcomes. When there is no culture key,
		/// it returns the country from plugin files, or IntEN when there are none. The value it-IT
		/// gives IntIT and en-US gives BE, and both set clearobsoletekey. Any other value throws.
		/// Exceptions are logged and rethrown, and the finally block logs the exit in every case.
		/// </summary>
		internal static string InferCountry(out bool clearobsoletekey)
		{
			try
			{
				// Assigned first so that every return which does not map a legacy value reports
				// false.
				clearobsoletekey = false;
				ms_log.WriteMessage("Enter InferCountry. Since productLanguagesInfo.Count=0 this is a new installation or the first update to the new database globalization system");
				string productCulture = string.Empty;
				string configurationSection = "settings";
				string configurationKey = "culture";
				string configurationGroup = "Server";
				// An empty string is passed as the default, so an absent key leaves productCulture
				// empty and selects the new-installation branch.
				VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, configurationGroup, configurationSection, configurationKey, "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.LOCAL, ref productCulture);
				
				//se la Config chiave è assente è una nuova installattazione. In questo caso inferisco il country dalle dll dei plugin nella cartella di install
				//se viceversa la chiave esiste vuol dire che abbiamo un aggiornamento di una installazione esistente.

				if (string.IsNullOrEmpty(productCulture))
				{
					ms_log.WriteMessage("Obsolete culture key value in config file is=empty. This means it is a new installation");
					
					//Siamo in un caso di prima installazione. Determino il country da usare a partire dalle dll di plugin della cartella di installazione
					string country = InferCountryFromPlugins();
					if (string.IsNullOrEmpty(country))
					{
						ms_log.WriteMessage("No Country has been inferred by plugins. This appears to be a basic BPSTUDIO installation without plugins. Setting country to IntEN");
						country = "IntEN";
					}
					else
					{
						ms_log.WriteMessage("Country " + country + " has been inferred by plugins");
					}
					return country;
				}
				else
				{
					ms_log.WriteMessage("Obsolete culture key value in config file is=" + productCulture +" this means it is an existing installation");
					// The comparisons are exact and case-sensitive, so it-it or en-us fall through
					// to the throwing branch.
					if (productCulture == "it-IT")
					{
						//è una installazione pre globalizzazione in italia
						ms_log.WriteMessage("returninng country IT");
						clearobsoletekey = true;
						return "IntIT";
					}
					else if (productCulture == "en-US")
					{
						//è una installazione pre globalizzazione in belgio
						ms_log.WriteMessage("returninng country BE (it's an hack since all installations prior this new gloablization mechanism are in Belgium");
						clearobsoletekey = true;
						return "BE";
					}
					else
					{
						throw new Exception("Unexpcted value found in productCulture=" + productCulture);
					}
				
				}
				
			}
			catch (Exception ex) 
			{
				ms_log.WriteException(ex, false);
				throw;
			}
			finally
			{
				ms_log.WriteMessage("Exit InferCountry");
			}
			

		}

		/// <summary>
		/// Reads the country from the names of the productcountryinfo XML files in
		/// prg\com\bpoint\initdata under the locale server path. It returns an empty string when no
		/// file matches, returns the shared country when every file agrees, and throws when two
		/// files disagree.
		/// </summary>
		internal static string InferCountryFromPlugins()
		{
			try
			{
				string lretcountry = null;
				ms_log.WriteMessage("Enter InferCountryFromPlugins");
				string installdir = string.Empty;
				installdir = VALLAREX.Cosmo.Business.CosmoNetServices.ServerPathCosmoLocale;
				// The last segment is a wildcard mask; GetDirectoryName and GetFileName split the
				// result back into folder and mask for GetFiles, and only that folder is searched,
				// not its subfolders.
				string pattern = VALLAREX.Utils.Env.PreparePath(installdir, @"prg\com\bpoint\initdata",  "productcountryinfo.??.??-??.xml");
				
				ms_log.WriteMessage("Searching for files with pattern " + pattern);
				
				string[] filesFound = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(pattern), System.IO.Path.GetFileName(pattern), System.IO.SearchOption.TopDirectoryOnly);
				// The empty string returned here makes InferCountry fall back to IntEN.
				if (filesFound.Length == 0)
				{
					ms_log.WriteMessage("No files found satisfying the pattern " + System.IO.Path.GetFileName(pattern) + " in directory " + System.IO.Path.GetDirectoryName(pattern) + " returning empty country");
					lretcountry = "";
				}
				else
				{
					ms_log.WriteMessage("found " + filesFound.Length.ToString() + " satisfying the pattern " + System.IO.Path.GetFileName(pattern) + " in directory " + System.IO.Path.GetDirectoryName(pattern) + " returning empty country");
					foreach (string file in filesFound)
					{
						ms_log.WriteMessage("found file " + file);
					}
					//tutti i file trovati derivum la stessa country
					foreach (string file in filesFound)
					{
						// The country is the two characters right after the prefix and its dot:
						// productcountryinfo.BE.nl-BE.xml loses .xml, and then Substring(19, 2)
						// returns BE.
						string currentFileCountry = System.IO.Path.GetFileNameWithoutExtension(file).Substring("productcountryinfo".Length + 1, 2);
						ms_log.WriteMessage("file " + file + " defines country " + currentFileCountry);
						//tutti i file sopno inconsistenti. sollevo errore se inncosistenza trovata 
						if (lretcountry != null && lretcountry != currentFileCountry)
						{
							throw new Exception("Inconsistency found while Inferring product country. Country: " + currentFileCountry + " defined in file " + file + " is different than previous country " + lretcountry + " found in previous parsed file(s). All files matching the pattern productcountryinfo.??.??-??.xml in the directory " + System.IO.Path.GetDirectoryName(pattern) + " MUST define the same country");
						}
						lretcountry = currentFileCountry;
					}
					ms_log.WriteMessage("returning country " + lretcountry);
				}
				ms_log.WriteMessage("Exit InferCountryFromPlugins");
				return lretcountry;
			}
			catch(Exception ex)
			{
				ms_log.WriteException(ex, false);
				throw;
			}
		}
		#endregion

		/// <summary>
		/// Each name in steps is prefixed with "VALLAREX.Conversions." and created from the
		/// assembly that defines the runtime type of _dh. The steps run in array order, so a step
		/// may rely on the schema left by the steps before it.
		/// </summary>
		public void CallUpdateOnProvidedClassList(string[] steps)
		{
			for (int i = 0; i < steps.Length; i++)
			{

				Assembly myAssemblyRef = Assembly.GetAssembly(_dh.GetType());
				string fullClassName = "VALLAREX.Conversions." + steps[i];
				_log.WriteMessage("Creating class " + fullClassName);
				// CreateInstance ignores case in the name and returns null when no such type
				// exists, and the as cast yields null when the type lacks IConversion, so both
				// cases throw before any later step runs.
				IConversion conv = myAssemblyRef.CreateInstance(fullClassName, true) as IConversion;
				if (conv == null)
				{
					throw new Exception("Class classname in assembly assembly " + myAssemblyRef.FullName + " does implement interface IConversion");
				}
				_log.WriteMessage("Class " + fullClassName + " created");
				// CosmoInstance hands over the same handler and log before Update, so every step
				// works on the caller's connection and any transaction open on it.
				conv.CosmoInstance(_dh, _log);
				StringBuilder message = new StringBuilder();
				// The step's Version is logged before Update, so a failure inside Update follows a
				// log line naming that version.
				message.Append(string.Format(Locale.CLSMAIN_MSG_AGGVS, conv.Version));
				_log.WriteMessage(message.ToString());
				_log.WriteMessage("Calling method Update on class " + fullClassName);
				conv.Update();
				_log.WriteMessage("Method Update on class " + fullClassName + " called");
			}
		}
		/// <summary>
		/// Chooses the subclass from the connection's stack type: Npgsql gives the PostgreSQL
		/// variant, SQLServer gives the SQL Server one, and any other value throws.
		/// </summary>
		public static CosmoDB CreateCosmoDB(DBHandler pDBHandler, LogWriter pLog)
		{
			switch (pDBHandler.Connection.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.Npgsql:
					return new CosmoDBPostGreSQL(pDBHandler, pLog);
				case DbStackType.SQLServer:
					return new CosmoDBSQLServer(pDBHandler, pLog);
				default:
					throw new Exception("UnHandled DbStackType=" + pDBHandler.Connection.ConnectionStringInfo.DbStackType.ToString());

			}
		}
		internal CosmoDB(DBHandler pDBHandler, LogWriter pLog)
		{
			_dh = pDBHandler;
			_log = pLog;
		}

		/// <summary>
		/// Restituisce il path dello storage del database
		/// </summary>
		/// <returns></returns>
		protected string GetDataPath()
		{
			//Prelevo dal registry la path per la server application 
			//sotto la quale  va creata la cartella db per i database di cosmo
			string serverpath = VALLAREX.Cosmo.Business.CosmoNetServices.ServerPathBPoint;

			// Appends the db subfolder to the server path. If CreatePath returns false, this
			// becomes a DataConversionException with code 1070 and the localized message;
			// otherwise the full path is returned.
			string owner_data_path = Env.PreparePath(serverpath, DB_DATAPATH);
			
			if (!Env.CreatePath(owner_data_path))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(string.Format(Locale.COSMODB_MSG_CREATEFOLDERKO, owner_data_path));

				throw new DataConversionException(1070, sb.ToString());
			}
			
			return owner_data_path;
		}

		/// <summary>
		/// Verifica il settaggio delle chiavi di registro per posizionarsi
		/// nel giusto ambiente LATIN1 x WIN e UTF-8 x Linux Suse
		/// </summary>
		public void CheckConfiguration()
		{
			VALLAREX.Cosmo.Business.PostgreSQLServices postgreSQLServices = new VALLAREX.Cosmo.Business.PostgreSQLServices();
			string result;
			// The result is a flag set, and each check masks one flag. If several flags are set,
			// only the first matching message is thrown, with the service's text result appended.
			VALLAREX.Cosmo.Interop.CheckConfigurationResult configurationValues = postgreSQLServices.CheckConfiguration2(_dh.Connection.ConnectionStringInfo, out result);
			if ( (configurationValues & VALLAREX.Cosmo.Interop.CheckConfigurationResult.ConfigEncodingError ) == VALLAREX.Cosmo.Interop.CheckConfigurationResult.ConfigEncodingError) 
				{
					throw new VALLAREX.Cosmo.Interop.InteropException(-1000, "Il Database server non è configurato correttamente per un problema di encoding. (LATIN1 atteso). Controllare il file di configurazione di PostgreSQL (postgresql.conf), occorre sia presente la entry client_encoding = latin1." + Environment.NewLine + Environment.NewLine + " La procedura sarà terminata." + Environment.NewLine + Environment.NewLine + "(Result=" + result+ ")");
				}
			// Reached only when the encoding configuration flag is clear, because the earlier
			// throw ends the method.
			if ( (configurationValues & VALLAREX.Cosmo.Interop.CheckConfigurationResult.OSEncodingError ) == VALLAREX.Cosmo.Interop.CheckConfigurationResult.OSEncodingError) 
				{
					throw new VALLAREX.Cosmo.Interop.InteropException(-1000, "Il Database server non è configurato correttamente in quanto è stata rilevata una anomalia di encoding all’interno  del file “/etc/sysconfig/i18n" + Environment.NewLine + "Controllare che il suddetto file di configurazione contenga l’entry “LANG” terminante con la sequenza di caratteri “UTF-8" + Environment.NewLine + Environment.NewLine + "La procedura sarà terminata." + Environment.NewLine + Environment.NewLine + "(Result=" + result+ ")");
				}
		}

		/// <summary>
		/// Connects to the engine's maintenance database with the administrative connection info,
		/// because the target database named in that info may not exist yet, and passes that target
		/// name to the subclass. A DataConversionException with code 1040 is rethrown. Any other
		/// DataConversionException code is only logged and the method returns normally, while other
		/// exception types propagate.
		/// </summary>
		public static void CreateLogins(ConnectionStringInfo p_ConnectionStringInfoSA, string plogin, string pwd, LogWriter pLog)
		{
			try
			{
				string databaseName = "";
				// The maintenance database (template1 or master) follows DbEngineType, while
				// CreateCosmoDB selects the subclass from the connection's DbStackType.
				switch(p_ConnectionStringInfoSA.DbEngineType)
				{
					case DbEngineType.PostGreSQL:
						databaseName = "template1";
						break;
					case DbEngineType.SQLServer:
						databaseName = "master";
						break;
					default:
						throw new Exception("DbEngineType=" + p_ConnectionStringInfoSA.DbEngineType.ToString() + " not supported in CosmoDB.Create");
				}

				//***** Connessione a database master per creazione e acceso al database
				using (DBHandler dh = new DBHandler(pLog, p_ConnectionStringInfoSA, databaseName))
				{
					CosmoDB cosmodb = CreateCosmoDB(dh, pLog);
					cosmodb.CreateLogins(p_ConnectionStringInfoSA.DataBase, plogin, pwd);
				}
			}
			catch (DataConversionException dx)
			{
				if (dx.Code == 1040)
					//Se già esiste il database rilancio l'eccezione
					throw;
				else
					pLog.WriteException(dx);	
			}
		}

		/// <summary>
		/// Uses the same connection choice and error handling as the static CreateLogins, but runs
		/// the subclass's CreateDatabase; code 1040 reaches the caller, and other conversion codes
		/// are swallowed after logging.
		/// </summary>
		public static void CreateDatabase(ConnectionStringInfo p_ConnectionStringInfoSA, string plogin, string pwd, LogWriter pLog)
		{

			try
			{
				string databaseName = "";
				switch(p_ConnectionStringInfoSA.DbEngineType)
				{
					case DbEngineType.PostGreSQL:
						databaseName = "template1";
						break;
					case DbEngineType.SQLServer:
						databaseName = "master";
						break;
					default:
						throw new Exception("DbEngineType=" + p_ConnectionStringInfoSA.DbEngineType.ToString() + " not supported in CosmoDB.Create");
				}
			
				//***** Connessione a database master per creazione e acceso al database
				using (DBHandler dh = new DBHandler(pLog, p_ConnectionStringInfoSA, databaseName))
				{
					CosmoDB cosmodb = CreateCosmoDB(dh, pLog);
					cosmodb.CreateDatabase(p_ConnectionStringInfoSA.DataBase, plogin, pwd);
				}
			}
			catch (DataConversionException dx)
			{
				if (dx.Code == 1040)
					//Se già esiste il database rilancio l'eccezione
					throw;
				else
					pLog.WriteException(dx);	
			}

		}

		/// <summary>
		/// Metodo che provvede alla aggiunta degli elementi a livello data base
		/// </summary>
		public void BuildCommon()
		{
			using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				try
				{
					// Build, the baseline version row and every conversion share this transaction;
					// Commit is the last step and is reached only when all of them returned
					// without an exception.
					using (SmartTransaction st = _dh.BeginTransaction())
					{
						Build();
						//Metto la versione (ampia) qualora la base sia Appena stata creata
						_log.WriteMessage("Setting Version to the first release with deltas: 04.20.00 internal=0. All Conversion Classes from this point to the most recent one wil be executed");
						// SetVersion's insert-or-update writes the baseline row, and GetVersion
						// then reads it back into CurrentVersion before the class list is
						// requested.
						SetVersion(4, 10, 0, 0, Locale.COSMODB_MSG_PRIMARELEASE);

						//Eseguo la lista degli aggiornamenti
						ConversionInfo cinfo = new ConversionInfo(_log);
						cinfo.CurrentVersion = GetVersion();
						StringBuilder mex = new StringBuilder();
						// Internal() runs a second query, so this log line shows both the
						// formatted version and the internal value.
						mex.Append(string.Format(Locale.CLSMAIN_MSG_VSDB, cinfo.CurrentVersion + " Internal " + Internal().ToString()));
						_log.WriteMessage(mex.ToString());
						string[] l = cinfo.Classes();
						CallUpdateOnProvidedClassList(l);
						st.Commit();
					}
				}
				catch(DataConversionException cx)
				{
					_log.WriteException(cx);
					tc.TraceError(cx);
					throw;
				}

			}
	
		}


		/// <summary>
		/// Zero-pads each of the three dot-separated numbers to two digits. For example, with
		/// 4.10.0 the first dot at index 1 gives 04., the next dot at index 4 gives 10., and the
		/// rest gives 00, so the result is 04.10.00. A value with fewer than two dots, or with a
		/// non-numeric part, makes Substring or int.Parse throw.
		/// </summary>
		public string GetVersion()
		{
			string lver = string.Empty;
			string strSQL = "SELECT cosmonet.getversion()";
			SmartCommand cmd = _dh.GetCommand(strSQL);
			string strVer  = (string)cmd.ExecuteScalar();

			int firstdot = strVer.IndexOf(".",0);
			lver = string.Format("{0:D2}.",  int.Parse(strVer.Substring(0,firstdot)));
			int prevpos = firstdot;
			firstdot = strVer.IndexOf(".",firstdot+1);
 
			lver = lver + string.Format("{0:D2}.",  int.Parse(strVer.Substring(prevpos + 1, firstdot - (prevpos + 1))));
			prevpos = firstdot;
			lver = lver + string.Format("{0:D2}",  int.Parse(strVer.Substring(prevpos +1 , strVer.Length - (prevpos + 1))));
			return lver;
		}

		/// <summary>
		/// Inserts or updates the row keyed by major, minor and build: a count above zero selects
		/// SQL_VERUPD, otherwise SQL_VERINS. It returns true when the final statement touched at
		/// least one row; exceptions are logged and rethrown.
		/// </summary>
		public bool SetVersion(int pMajor, int pMinor, int pBuild, int pInternal, string pNote)
		{
			bool lton = false;
			SmartCommand cmd = null;
			string strSQL = string.Empty;

			try
			{
				strSQL = "SELECT cast(count(*) as int) FROM cosmonet.version ";
				strSQL += "WHERE major = :major AND minor = :minor AND build = :build";
				cmd = _dh.GetCommand(strSQL);

				cmd.Parameters.Add(cmd.CreateParameter("major", SmartDbType.Int));
				cmd.Parameters.Add(cmd.CreateParameter("minor", SmartDbType.Int));
				cmd.Parameters.Add(cmd.CreateParameter("build", SmartDbType.Int));
				
				cmd.Parameters[0].Value = pMajor;
				cmd.Parameters[1].Value = pMinor;
				cmd.Parameters[2].Value = pBuild;
				
				if ((int)cmd.ExecuteScalar() > 0)
				{
					// The same command object is reused, so the count query's parameters are
					// cleared and re-added in the order the new statement lists them, because
					// their values are then assigned by index.
					strSQL = SQL_VERUPD;
					cmd.CommandText = strSQL;
					cmd.Parameters.Clear();
					cmd.Parameters.Add(cmd.CreateParameter("internal", SmartDbType.Int));
					cmd.Parameters.Add(cmd.CreateParameter("note", SmartDbType.String));
					cmd.Parameters.Add(cmd.CreateParameter("major", SmartDbType.Int));
					cmd.Parameters.Add(cmd.CreateParameter("minor", SmartDbType.Int));
					cmd.Parameters.Add(cmd.CreateParameter("build", SmartDbType.Int));
				
					cmd.Parameters[0].Value = pInternal;
					cmd.Parameters[1].Value = pNote;
					cmd.Parameters[2].Value = pMajor;
					cmd.Parameters[3].Value = pMinor;
					cmd.Parameters[4].Value = pBuild;

				}
				else
				{
					strSQL = SQL_VERINS;
					cmd.CommandText = strSQL;
					cmd.Parameters.Clear();
					cmd.Parameters.Add(cmd.CreateParameter("major", SmartDbType.Int));
					cmd.Parameters.Add(cmd.CreateParameter("minor", SmartDbType.Int));
					cmd.Parameters.Add(cmd.CreateParameter("build", SmartDbType.Int));
					cmd.Parameters.Add(cmd.CreateParameter("internal", SmartDbType.Int));
					cmd.Parameters.Add(cmd.CreateParameter("note", SmartDbType.String));
				
					cmd.Parameters[0].Value = pMajor;
					cmd.Parameters[1].Value = pMinor;
					cmd.Parameters[2].Value = pBuild;
					cmd.Parameters[3].Value = pInternal;
					cmd.Parameters[4].Value = pNote;
				}
				
				// The affected-row count decides the result; zero rows gives false without an
				// exception.
				if (cmd.ExecuteNonQuery() > 0)
				{
					lton = true;
				}
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				throw;
			}

			return lton;
		}

		/// <summary>
		/// Logs a localized message first and then empties cosmonet.syspac with TRUNCATE, which
		/// removes every row without a filter.
		/// </summary>
		public void TruncateSYSPACTable()
		{
			_log.WriteMessage(Locale.COSMODB_MSG_VUOTATABELLAPAC);
			string strSQL = "TRUNCATE TABLE cosmonet.syspac";
			SmartCommand cmd = _dh.GetCommand(strSQL);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Expects cosmonet.getinternal() to return text and parses it as an int; a non-numeric
		/// result is logged and rethrown.
		/// </summary>
		public int Internal()
		{
			int lret = 0;
			string strSQL = "SELECT cosmonet.getinternal()";
			SmartCommand cmd = _dh.GetCommand(strSQL);

			try
			{
				lret = int.Parse((string)cmd.ExecuteScalar());
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				throw;
			}

			return lret;
		}

		/// <summary>
		/// Looks the table up in PostgreSQL's pg_tables catalog by exact schema and table name; a
		/// count above zero means the table is present.
		/// </summary>
		public bool TableExists(string pSchemaName, string pTableName)
		{
			bool ldec = false;
			string strSQL = "SELECT cast(count(*) as int) FROM pg_tables WHERE schemaname = :schema AND tablename = :table";
			SmartCommand cmd = _dh.GetCommand(strSQL);

			cmd.Parameters.Add(cmd.CreateParameter("schema", SmartDbType.String));
			cmd.Parameters.Add(cmd.CreateParameter("table", SmartDbType.String));

			cmd.Parameters[0].Value = pSchemaName;
			cmd.Parameters[1].Value = pTableName;

			if ((int)cmd.ExecuteScalar() > 0)
			{
				ldec = true;
			}
			
			return ldec;
		}
		/// <summary>
		/// Metodo che provvede all'aggiornamento del profilo SYSADMIN sui record di profilooperatore
		/// </summary>
		public void UpdateSysAdminProfile()
		{
			using (TraceContext tc = new TraceContext())
			{
				SmartCommand cmd = null;
				// The transaction is opened before the try so that the catch can roll it back; it
				// is committed only after every delete and the update have run.
				SmartTransaction bt = _dh.BeginTransaction();
				try
				{
					cmd = _dh.GetCommand("DELETE FROM cosmonet.pacprofilo WHERE idprofilo = 'SYSADMIN'");
					cmd.ExecuteNonQuery();

					// Marks every operator row holding SYSADMIN with profile type A before the
					// list of those operators is read.
					string update = @"UPDATE cosmonet.profilooperatore SET tipoprofilo = 'A' 
									WHERE idprofilo = 'SYSADMIN'";
					cmd.CommandText = update;
					cmd.ExecuteNonQuery();
					

					string select = @"SELECT * from cosmonet.profilooperatore where idprofilo = 'SYSADMIN'";
					using (SmartDataAdapter da = _dh.Connection.CreateDataAdapter(select))
					{
						DataTable dt_list = new DataTable();
						da.Fill(dt_list);
						tc.TraceMessage("number of user with sysadmin profile=" + dt_list.Rows.Count.ToString(), System.Diagnostics.TraceEventType.Information);
						// For each operator holding SYSADMIN, identified by idstudio and username,
						// this removes that operator's other profile rows, so the operator keeps
						// only SYSADMIN. For example, an operator with SYSADMIN and USER rows
						// loses the USER row.
						foreach (DataRow dr in dt_list.Rows)
						{
							select = @"DELETE FROM cosmonet.profilooperatore 
							WHERE idprofilo <> 'SYSADMIN' AND idstudio=:idstudio and username=:username";
							tc.TraceMessage("deleting cosmonet.profilooperatore row with command=" + select, System.Diagnostics.TraceEventType.Information);
							// The same command is reused; its parameters are cleared on each pass
							// and rebound from the current row.
							cmd.CommandText = select;
							cmd.Parameters.Clear();
							cmd.Parameters.Add(cmd.CreateParameter("idstudio", SmartDbType.String));
							cmd.Parameters.Add(cmd.CreateParameter("username", SmartDbType.String));
							cmd.Parameters[0].Value = dr["idstudio"];
							cmd.Parameters[1].Value = dr["username"];
							int rowdel = cmd.ExecuteNonQuery();
							tc.TraceMessage("Delete of row returned " + rowdel.ToString(), System.Diagnostics.TraceEventType.Information);
						}

					}
					bt.Commit();
				}
				catch (Exception ex)
				{
					_log.WriteException(ex);
					tc.TraceError(ex, System.Diagnostics.TraceEventType.Information);
					
					// Rolls back the deletes and the update of this call before rethrowing.
					if(bt != null)
						bt.Rollback();
					throw;
				}

			}
			
		}

		/// <summary>
		/// Metodo che provvede alla aggiunta delle applicazioni al profilo ADMIN
		/// </summary>
		public void UpdateAdminProfile()
		{
			SmartCommand cmd = null;
			string strSQL = null;
			// The ADMIN rows are rebuilt in one transaction, so the delete and the insert are
			// committed together or rolled back together on error.
			SmartTransaction bt = _dh.BeginTransaction();

			try
			{
				cmd = _dh.GetCommand("DELETE FROM cosmonet.pacprofilo WHERE idprofilo = 'ADMIN'");
				cmd.ExecuteNonQuery();

				// Copies only pac entries whose id is RESVSTU and whose tipo is not C, so ADMIN
				// ends with at most the rows for that id.
				strSQL = @"INSERT INTO cosmonet.pacprofilo(idservizio, idapplicativo, 
				idpac, idprofilo) SELECT idservizio, idapplicativo, id, 'ADMIN' 
				FROM cosmonet.pac WHERE tipo <> 'C' AND id = 'RESVSTU'";
				cmd.CommandText = strSQL;
				//la insert asta qualce secondo, imposti esplicitamente a 120s
				cmd.CommandTimeout = 120;
				cmd.ExecuteNonQuery();
				bt.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (bt != null)
					bt.Rollback();

				throw;
			}

		}
		/// <summary>
		/// Metodo che provvede alla aggiunta degli elementi residui al profilo USER
		/// </summary>
		public void UpdateUserProfile()
		{
			using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				try
				{
					using (SmartTransaction bt = _dh.BeginTransaction())
					{
						SmartCommand cmd = null;
						// USER rows are deleted on every call but refilled only when a USER
						// profile exists in cosmonet.profilo; otherwise the commit leaves USER
						// with no pac rows.
						cmd = _dh.GetCommand("DELETE FROM cosmonet.pacprofilo WHERE idprofilo = 'USER'");
						cmd.ExecuteNonQuery();
						// GetCommand returns a new command here, so the timeout set below applies
						// to this command and to the insert it is reused for.
						cmd = _dh.GetCommand("select cast(count(*) as int) from cosmonet.profilo WHERE id = 'USER'");
						if ((int)cmd.ExecuteScalar() > 0)
						{
							//Determino e popolo la tabella se è stato creato il nuovo profilo USER
							string strSQL = @"INSERT INTO cosmonet.pacprofilo(idservizio, idapplicativo, 
						  idpac, idprofilo) SELECT idservizio, idapplicativo, id, 'USER' 
						  FROM cosmonet.pac WHERE tipo = 'C'";
							cmd.CommandTimeout = 60;
							cmd.CommandText = strSQL;
							cmd.ExecuteNonQuery();
						}
						bt.Commit();
					}

				}
				catch (Exception ex)
				{
					tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
					_log.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Acts only when GetVersion returns 01.30.00; for any other version it returns false
		/// without touching the database. It then counts the tables in the cosmonet schema: fewer
		/// than 66 relabels the 1.30.0 row as 1.0.0, and 66 or more relabels it as 1.40.0, each
		/// with its own internal number. Errors are logged and swallowed, which leaves the result
		/// false.
		/// </summary>
		public bool FixVersion()
		{
			bool ldec = false;
			string ver = GetVersion();
			
			switch(ver)
			{
				case "01.30.00":
				
					try
					{
						SmartCommand cmd = null;
						string strSQL = string.Empty;

						/// ---------------------------------------------------
						/// Verifico il numero di tavole su cosmonet
						/// Se maggiore di 65 allora sono sulla versione buona
						/// altrimenti sono sulla versione a 1.30.00 corretta
						/// ---------------------------------------------------
						
						strSQL = "SELECT cast(count(*) as int) FROM pg_tables WHERE schemaname = 'cosmonet'";
						cmd = _dh.GetCommand(strSQL);
						int tables = (int)cmd.ExecuteScalar();

						// Example: 70 tables selects the second statement, so the row becomes
						// 1.40.0 with internal 525.
						if (tables < 66)
							strSQL = "UPDATE cosmonet.version SET major = 1, minor = 0, build = 0, internal = 2214 WHERE major = 1 AND minor = 30 AND build = 0";
						else
							strSQL = "UPDATE cosmonet.version SET major = 1, minor = 40, build = 0, internal = 525 WHERE major = 1 AND minor = 30 AND build = 0";

						cmd.CommandText = strSQL;
						cmd.ExecuteNonQuery();
			
						ldec = true;
					}
					catch(Exception fx)
					{
						_log.WriteException(fx);
					}
					break;

			}

			return ldec;
		}

		/// <summary>
		/// Trova il nome del servizio del database server PostgreSQL
		/// </summary>
		public string DbServerServiceName()
		{
			string servicename = "";
			using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				// Only PostgreSQL connections are examined; any other engine returns an empty
				// name.
				if ( _dh.Connection.ConnectionStringInfo.DbEngineType == DbEngineType.PostGreSQL)
				{
					//recupero versione PostgreSQL
					//postgresql-8.3 , postgresql-8.4 , pgsql 

					string pgversion = "";
					SmartCommand cmd = _dh.Connection.CreateCommand("select version()");
					pgversion = cmd.ExecuteScalar() as string;
					tc.TraceMessage("pgversion=" + pgversion, System.Diagnostics.TraceEventType.Information);

					pgversion = pgversion.Replace("PostgreSQL ", "").Trim();

					string cleanpgversion = "";
					// Keeps the leading run of digits and dots and stops at the first other
					// character; for example, 8.4.2 on i686 becomes 8.4.2.
					foreach (char c in pgversion)
					{ 
						if (char.IsNumber(c))
						{
							cleanpgversion = cleanpgversion + c;
						}
						else
						{
							if (c.ToString() == ".")
							{
								cleanpgversion = cleanpgversion + c;
							}
							else
							{
								break;
							}
						}
					}
					if (!string.IsNullOrEmpty(cleanpgversion))
					{
						tc.TraceMessage("pgversion cleaned =" + cleanpgversion, System.Diagnostics.TraceEventType.Information);
						// Version needs at least a major and a minor part, so a cleaned string
						// such as 8 or 8. makes the constructor throw.
						Version pgversionobj = new Version(cleanpgversion);
						// Examples: 8.2.x gives pgsql-8.2, 8.4.x gives postgresql-8.4, and 9.6.x
						// gives postgresql-9.6; the two version 8 branches differ only in the
						// prefix.
						if (pgversionobj.Major == 8 && pgversionobj.Minor < 3)
						{	
							servicename = "pgsql-8." + pgversionobj.Minor;
						}
						else if (pgversionobj.Major == 8 && pgversionobj.Minor > 2)
						{
							servicename = "postgresql-8." + pgversionobj.Minor;
						}
						else
						{
							servicename = "postgresql-" + pgversionobj.Major + "." + pgversionobj.Minor;
						}
					}
				}
				tc.TraceMessage("serviceName=" + servicename, System.Diagnostics.TraceEventType.Information);
				return servicename;
			}
		}

		/// <summary>
		/// SQLServer clears the SQL Server pools, and every other engine type clears the Npgsql
		/// pools; failures are traced as warnings and not rethrown.
		/// </summary>
		public static void ClearConnectionPool(DbEngineType pDbEngineType)
		{
			using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				try
				{
					if (pDbEngineType == DbEngineType.SQLServer)
					{
						SmartConnection.ClearAllPools(DbStackType.SQLServer);
					}
					else
					{
						SmartConnection.ClearAllPools(DbStackType.Npgsql);
					}
				}
				catch (Exception ex)
				{
					tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
				}
			}
		}

		/// <summary>
		/// Reads runreindex from the local Server/Settings configuration, defaulting to
		/// SystemParameters.FALSE. It returns false only when the value equals FALSE ignoring case;
		/// any other text, including an empty string, returns true.
		/// </summary>
		public static bool MustRunReindex()
		{
			using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				string runReindex = VALLAREX.Cosmo.Interop.SystemParameters.FALSE;
				string configurationGroup = "Server";
				string configurationSection = "Settings";
				string configurationKey = "runreindex";
				VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, configurationGroup, configurationSection, configurationKey, VALLAREX.Cosmo.Interop.SystemParameters.FALSE, VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.LOCAL, ref runReindex);
				tc.TraceMessage("lrunReindex=" + runReindex, System.Diagnostics.TraceEventType.Information);
				if (runReindex.ToUpper() == "FALSE")
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Reads reindextimeout into the same variable that holds its default of 90, and a value
		/// that is not an integer falls back to 90. For example, 300 gives 300, abc gives 90, and
		/// -5 passes through unchanged.
		/// </summary>
		private static int pfReindexTimeOut()
		{
			string reindexTimeOutDefault = "90";
			string configurationGroup = "Server";
			string configurationSection = "Settings";
			string configurationKey = "reindextimeout";
			VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, configurationGroup, configurationSection, configurationKey, reindexTimeOutDefault, VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.LOCAL, ref reindexTimeOutDefault);
			int lReindexTimeOut = 0;
			if (!int.TryParse(reindexTimeOutDefault, out lReindexTimeOut))
			{
				lReindexTimeOut = 90;
			}
			return lReindexTimeOut;
		}

		/// <summary>
		/// Runs a normal vacuum with reindex through PostgreSQLServices only when MustRunReindex
		/// returns true. Any failure is logged through ms_log and traced as a warning, then
		/// swallowed so that the caller continues.
		/// </summary>
		public static void ReindexIfRequired()
		{
			using (TraceContext tc = new TraceContext())
			{
				bool lRunReindex = MustRunReindex();
				tc.TraceMessage("lRunReindex()=" + lRunReindex, System.Diagnostics.TraceEventType.Information);
				if (!lRunReindex)
				{
					ms_log.WriteMessage("Skipping Reindex");
				}
				else
				{
					try
					{
						VALLAREX.Cosmo.Interop.IPostgreSQLServices iCosmosvcs = new VALLAREX.Cosmo.Business.PostgreSQLServices();
						int lReindexTimeOut = pfReindexTimeOut();
						//handle lunghe
						ms_log.WriteMessage("Calling Reindex lReindexTimeOut=" + lReindexTimeOut);
						VALLAREX.Cosmo.Interop.VacuumRequest vacuumRequest = new VALLAREX.Cosmo.Interop.VacuumRequest();
						vacuumRequest.VacuumMode = VALLAREX.Cosmo.Interop.VacuumMode.Normal;
						vacuumRequest.ReIndex = true;
						vacuumRequest.TimeoutInSeconds = lReindexTimeOut;
						// The timeout in seconds comes from pfReindexTimeOut, so it is 90 unless
						// configured otherwise.
						iCosmosvcs.Vacuum(vacuumRequest);
					}
					catch (Exception exreindex)
					{
						ms_log.WriteException(exreindex, false);
						tc.TraceError(exreindex, System.Diagnostics.TraceEventType.Warning);
					}
				}
			}
		}

	}
}
