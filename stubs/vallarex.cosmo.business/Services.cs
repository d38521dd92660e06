// Stand-in for the server business layer vallarex.cosmo.business (the Cosmo server is not rebuilt): the members
// that MakeConvertions (013, 017) calls, as far as a database upgrade needs them.
// - Paths come from the BPOINT config (Server/PathCosmo, Server/Path); product name and behaviour, the plugin
//   data manager and the plugin update from the plugin framework (020).
// - Languages are kept in cosmonet.languagesinfo, bulletin-board messages in cosmonet.bmessage; init data is every
//   *.sql file of the init-data folder, run into the database in name order; vacuum and reindex run on PostgreSQL.
// - Menus, manuals, geographic data, price lists, practice-model import, update documents and obsolete-file
//   cleanup are the server's own work: here they are traced only. The licence service always refuses. Members of
//   the service interfaces that MakeConvertions never calls throw NotSupportedException.
using System;
using System.Collections;
using System.Data;
using System.IO;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Business.DataLayer;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Globalization;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils;
using VALLAREX.Utils.Computer;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Business
{
    public static class ServerSystemParameters
    {
        public static string PRODUCT_NAME { get { return SystemParameters.PRODUCT_NAME(ServerPluginInstancesProvider.ServerConfigurationName); } }
        public static string PRODUCT_BEHAVIOUR { get { return SystemParameters.PRODUCT_BEHAVIOUR(ServerPluginInstancesProvider.ServerConfigurationName); } }
    }

    public static class CosmoNetServices
    {
        /// <summary>Server/PathCosmo/Locale: the product folder.</summary>
        public static string ServerPathCosmoLocale { get { return pfGet("PathCosmo", "Locale"); } }

        /// <summary>Server/Path/default: the server application folder.</summary>
        public static string ServerPathBPoint { get { return pfGet("Path", "default"); } }

        internal static string pfGet(string pKey, string pAttribute)
        {
            string lValue = "";
            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", pKey, pAttribute, "", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lValue);
            return lValue;
        }
    }

    public class CobolRootPaths
    {
        public string PathLocale = "";
        public string PathDefault = "";
    }

    public class CosmoDataManager
    {
        public static CosmoDataManager GetConfiguredCosmoDataManager()
        {
            return new CosmoDataManager();
        }

        /// <summary>Server/PathCosmo, attributes Locale and default.</summary>
        public CobolRootPaths GetCobolRootPaths()
        {
            CobolRootPaths lPaths = new CobolRootPaths();
            lPaths.PathLocale = CosmoNetServices.pfGet("PathCosmo", "Locale");
            lPaths.PathDefault = CosmoNetServices.pfGet("PathCosmo", "default");
            return lPaths;
        }
    }

    public static class BPointDataManager
    {
        /// <summary>The billing plugin of the installed manifest.</summary>
        public static IBPointDataManager GetBPointDataManager()
        {
            object lPlugin = ServerPluginInstancesProvider.ConfiguredProvider.GetSpecificPlugin(PluginInstancesProvider.C_LEGACY_IBPointDataManager);
            IBPointDataManager lManager = lPlugin as IBPointDataManager;
            if (lManager == null)
                throw new InteropException("No IBPointDataManager plugin is installed");
            return lManager;
        }
    }

    public class ManifestInstallAndUpdateEx
    {
        private ManifestInstallAndUpdate m_ManifestInstallAndUpdate = new ManifestInstallAndUpdate(ServerPluginInstancesProvider.ServerConfigurationName);

        /// <summary>Merges the manifest template deployed beside the installed manifest into it.</summary>
        public void DeployAndUpdatePluginsInstallation()
        {
            m_ManifestInstallAndUpdate.UpdatePluginsInstallation();
        }
    }

    public class SystemServices
    {
        /// <summary>The init-data folder of the product: prg\com\bpoint\initdata.</summary>
        public static string MainInitDataSource()
        {
            return Env.PreparePath(CosmoNetServices.ServerPathCosmoLocale, @"prg\com\bpoint\initdata");
        }

        public SystemInfo GetServerSystemInfo()
        {
            return OSCore.getComputerInfo();
        }

        public OperatingSystemFamily GetCobolServerOperatingSystem()
        {
            return Environment.OSVersion.Platform == PlatformID.Unix ? OperatingSystemFamily.LINUX : OperatingSystemFamily.WINDOWS;
        }

        /// <summary>The default language of the product; it-IT while none is stored.</summary>
        public string GetDefaultCulture()
        {
            ProductLanguagesInfo lInfo = GetProductActiveLanguagesInfo();
            return string.IsNullOrEmpty(lInfo.DefaultLanguage) ? "it-IT" : lInfo.DefaultLanguage;
        }

        public ProductLanguagesInfo GetProductActiveLanguagesInfo()
        {
            ProductLanguagesInfo lInfo = new ProductLanguagesInfo();
            using (SmartConnection lConnection = Connections.OpenConnection())
            using (SmartDataAdapter lAdapter = lConnection.CreateDataAdapter("SELECT language, country, position, available, isdefault FROM cosmonet.languagesinfo ORDER BY position"))
            {
                DataTable lTable = new DataTable();
                lAdapter.Fill(lTable);
                foreach (DataRow lRow in lTable.Rows)
                {
                    lInfo.Country = (string)lRow["country"];
                    if ((bool)lRow["isdefault"])
                        lInfo.DefaultLanguage = (string)lRow["language"];
                    lInfo.AddLanguageInfo(new LanguageInfo((string)lRow["language"], (int)lRow["position"], (bool)lRow["available"]));
                }
            }
            return lInfo;
        }

        /// <summary>
        /// The languages of the country are those of the productcountryinfo.&lt;country&gt;.&lt;culture&gt;.xml files
        /// of the init-data folder (it-IT when there is none); the first is the default. Languages already
        /// stored stay unless the request drops them.
        /// </summary>
        public void SetProductActiveLanguagesInfo(SetProductActiveLanguagesInfoRequest pRequest)
        {
            ArrayList lLanguages = new ArrayList();
            string lDir = MainInitDataSource();
            if (Directory.Exists(lDir))
            {
                string[] lFiles = Directory.GetFiles(lDir, "productcountryinfo." + pRequest.Country + ".*.xml");
                Array.Sort(lFiles, StringComparer.OrdinalIgnoreCase);
                foreach (string lFile in lFiles)
                    lLanguages.Add(Path.GetFileNameWithoutExtension(lFile).Substring(("productcountryinfo." + pRequest.Country + ".").Length));
            }
            if (lLanguages.Count == 0)
                lLanguages.Add("it-IT");
            using (SmartConnection lConnection = Connections.OpenConnection())
            using (SmartTransaction lTransaction = lConnection.BeginTransaction())
            using (SmartCommand lCmd = lConnection.CreateCommand())
            {
                if (pRequest.DropExistingSettings)
                {
                    lCmd.CommandText = "DELETE FROM cosmonet.languagesinfo";
                    lCmd.ExecuteNonQuery();
                }
                lCmd.CommandText = "UPDATE cosmonet.languagesinfo SET country = :country";
                lCmd.Parameters.Add(lCmd.CreateParameter("country", SmartDbType.String, pRequest.Country));
                lCmd.ExecuteNonQuery();
                lCmd.CommandText = "SELECT cast(count(*) as int) FROM cosmonet.languagesinfo";
                int lPosition = (int)lCmd.ExecuteScalar();
                foreach (string lLanguage in lLanguages)
                {
                    lCmd.CommandText = "INSERT INTO cosmonet.languagesinfo (language, country, position, available, isdefault) " +
                        "SELECT :language, :country, :position, true, :isdefault WHERE NOT EXISTS (SELECT 1 FROM cosmonet.languagesinfo WHERE language = :language)";
                    lCmd.Parameters.Clear();
                    lCmd.Parameters.Add(lCmd.CreateParameter("language", SmartDbType.String, lLanguage));
                    lCmd.Parameters.Add(lCmd.CreateParameter("country", SmartDbType.String, pRequest.Country));
                    lCmd.Parameters.Add(lCmd.CreateParameter("position", SmartDbType.Int32, lPosition));
                    lCmd.Parameters.Add(lCmd.CreateParameter("isdefault", SmartDbType.Boolean, lPosition == 0));
                    lPosition += lCmd.ExecuteNonQuery();
                }
                lTransaction.Commit();
            }
        }

        /// <summary>Runs every *.sql file of the folder into the database, in name order, in one transaction.</summary>
        public void PutAllInitDataFoundInProvidedDirectoryIntoDatabase(PutAllInitDataIntoDatabaseRequest pRequest)
        {
            using (TraceContext lTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                if (!Directory.Exists(pRequest.DirectoryToParse))
                {
                    lTc.TraceMessage("Init data folder " + pRequest.DirectoryToParse + " not found", System.Diagnostics.TraceEventType.Warning);
                    return;
                }
                string[] lFiles = Directory.GetFiles(pRequest.DirectoryToParse, "*.sql");
                Array.Sort(lFiles, StringComparer.OrdinalIgnoreCase);
                using (SmartConnection lConnection = Connections.OpenConnection())
                using (SmartTransaction lTransaction = lConnection.BeginTransaction())
                using (SmartCommand lCmd = lConnection.CreateCommand())
                {
                    foreach (string lFile in lFiles)
                    {
                        lTc.TraceMessage("Init data " + lFile, System.Diagnostics.TraceEventType.Information);
                        lCmd.CommandText = File.ReadAllText(lFile);
                        lCmd.ExecuteNonQuery();
                    }
                    lTransaction.Commit();
                }
            }
        }

        /// <summary>The product version is the version of its database.</summary>
        public Hashtable GetAllProductsVersions()
        {
            Hashtable lVersions = new Hashtable();
            using (SmartConnection lConnection = Connections.OpenConnection())
            using (SmartCommand lCmd = lConnection.CreateCommand("SELECT cosmonet.getversion()"))
            {
                lVersions["BPOINTDS"] = new Version((string)lCmd.ExecuteScalar());
            }
            return lVersions;
        }

        public void UpdateMenu()
        {
            pfTraceOnly("UpdateMenu");
        }

        public void CopyManualiProcedure()
        {
            pfTraceOnly("CopyManualiProcedure");
        }

        public void DeleteOldSetupPrograms()
        {
            pfTraceOnly("DeleteOldSetupPrograms");
        }

        public void DeleteObsoleti()
        {
            pfTraceOnly("DeleteObsoleti");
        }

        public void DuplicaAmbiente(short pAnno)
        {
            pfTraceOnly("DuplicaAmbiente " + pAnno);
        }

        internal static void pfTraceOnly(string pWhat)
        {
            using (TraceContext lTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                lTc.TraceMessage(pWhat + ": server work, not done by the stand-in", System.Diagnostics.TraceEventType.Information);
            }
        }
    }

    public class PostgreSQLServices : IPostgreSQLServices
    {
        /// <summary>The superaccount that the product's PostgreSQL setup creates (013 CheckDbPostgreSQL).</summary>
        public static string SYSADMINLOGIN { get { return "sa"; } }
        public static string SYSADMINPWD { get { return "<SUPERACCOUNT_PASSWORD>"; } }

        /// <summary>
        /// The LATIN1 client encoding and UTF-8 system locale of the former Windows and Linux servers are not
        /// checked (Npgsql talks UTF-8): OK.
        /// </summary>
        public CheckConfigurationResult CheckConfiguration2(ConnectionStringInfo pConnectionStringInfo, out string pResult)
        {
            pResult = "";
            return CheckConfigurationResult.OK;
        }

        public void Vacuum(VacuumRequest pVacuumRequest)
        {
            using (SmartConnection lConnection = Connections.OpenConnection())
            using (SmartCommand lCmd = lConnection.CreateCommand())
            {
                lCmd.CommandTimeout = pVacuumRequest.TimeoutInSeconds;
                if (pVacuumRequest.VacuumMode != VacuumMode.None)
                {
                    lCmd.CommandText = pVacuumRequest.VacuumMode == VacuumMode.Full ? "VACUUM FULL ANALYZE" : "VACUUM ANALYZE";
                    lCmd.ExecuteNonQuery();
                }
                if (pVacuumRequest.ReIndex)
                {
                    lCmd.CommandText = "REINDEX DATABASE \"" + lConnection.Database.Replace("\"", "\"\"") + "\"";
                    lCmd.ExecuteNonQuery();
                }
            }
        }

        public bool IsInitDataCurrentStepalreadySone(string pTopic, string pVersion) { throw new NotSupportedException(); }
        public void SetInitDataCurrentVersion(string pTopic, string pVersion) { throw new NotSupportedException(); }
        public string Ping(string pIn) { throw new NotSupportedException(); }
        public DoMigrateResponse ChangePath(DoMigrateRequest pDoMigrateRequest) { throw new NotSupportedException(); }
        public DataTable QueryDB(string pCommand) { throw new NotSupportedException(); }
        public string MakeBackup() { throw new NotSupportedException(); }
        public string MakeBackupFullParam(string pServer, string pPort, string pUser, string pPassword, string pDatabase, string pFileName) { throw new NotSupportedException(); }
        public string MakeRestore(string pServer, string pPort, string pUser, string pPassword, string pDatabase, string pFileName) { throw new NotSupportedException(); }
        public string GetPGServer() { throw new NotSupportedException(); }
        public string GetPGUser() { throw new NotSupportedException(); }
        public string GetPGPort() { throw new NotSupportedException(); }
        public string GetPGPassword() { throw new NotSupportedException(); }
        public string GetPGDatabase() { throw new NotSupportedException(); }
        public string GetSysAdminUser() { throw new NotSupportedException(); }
        public void CreatePgPass(string pServer, string pPort, string pUser, string pPassword, string pDatabase) { throw new NotSupportedException(); }
        public string GetSysAdminPwd() { throw new NotSupportedException(); }
        public string GetDefaultBackupPath() { throw new NotSupportedException(); }
        public string GetDefaultBackupFile() { throw new NotSupportedException(); }
        public void SaveScheduledBackupSettings(ScheduleSettings SaveScheduledBackupSettingsRequest) { throw new NotSupportedException(); }
        public ScheduleSettings ReadScheduledBackupSettings() { throw new NotSupportedException(); }
    }

    public class UserServices
    {
        public bool InsertBMessage(BMessage pBMessage, string pIdStudio)
        {
            using (SmartConnection lConnection = Connections.OpenConnection())
            using (SmartCommand lCmd = lConnection.CreateCommand("INSERT INTO cosmonet.bmessage (idstudio, tipo, sottotipo, argomento, titolo, testo, broadcast, attivo) " +
                "VALUES (:idstudio, :tipo, :sottotipo, :argomento, :titolo, :testo, :broadcast, :attivo)"))
            {
                lCmd.Parameters.Add(lCmd.CreateParameter("idstudio", SmartDbType.String, (object)pIdStudio ?? DBNull.Value));
                lCmd.Parameters.Add(lCmd.CreateParameter("tipo", SmartDbType.String, pBMessage.Tipo));
                lCmd.Parameters.Add(lCmd.CreateParameter("sottotipo", SmartDbType.String, pBMessage.Sottotipo));
                lCmd.Parameters.Add(lCmd.CreateParameter("argomento", SmartDbType.String, pBMessage.Argomento));
                lCmd.Parameters.Add(lCmd.CreateParameter("titolo", SmartDbType.String, pBMessage.Titolo));
                lCmd.Parameters.Add(lCmd.CreateParameter("testo", SmartDbType.String, pBMessage.Testo));
                lCmd.Parameters.Add(lCmd.CreateParameter("broadcast", SmartDbType.String, pBMessage.BroadcastS));
                lCmd.Parameters.Add(lCmd.CreateParameter("attivo", SmartDbType.String, pBMessage.Attivo));
                return lCmd.ExecuteNonQuery() == 1;
            }
        }
    }

    public class WebServices
    {
        public void UpdateDocumentStatus(HomePageItem pHomePageItem, int pStatus)
        {
            SystemServices.pfTraceOnly("UpdateDocumentStatus " + pHomePageItem.ObjectCode + "=" + pStatus);
        }

        public void DeleteOldUpdateDocuments()
        {
            SystemServices.pfTraceOnly("DeleteOldUpdateDocuments");
        }
    }

    public class StudioServices
    {
        /// <summary>No practice model to import: no messages.</summary>
        public ArrayList ImportVallarexS(string pLogFileName, bool pSkipHashCheck, bool pRaiseExceptionifOneFails)
        {
            SystemServices.pfTraceOnly("ImportVallarexS " + pLogFileName);
            return new ArrayList();
        }

        public static class CommonDataIE
        {
            public static bool IsImportBootStrapEnabled()
            {
                return false;
            }
        }
    }

    public static class CallStudioCreatedOnAllStudios
    {
        public static void Do()
        {
            throw new NotSupportedException();
        }
    }

    public class DefaultGeograficoTopicPostInitDataAction
    {
        public void Do()
        {
            SystemServices.pfTraceOnly("DefaultGeograficoTopicPostInitDataAction");
        }
    }

    public class DefaultListiniTopicPostInitDataAction
    {
        public void Do()
        {
            SystemServices.pfTraceOnly("DefaultListiniTopicPostInitDataAction");
        }
    }

    /// <summary>The licence server: it always refuses.</summary>
    public class LicenseServices
    {
        public LicenseExpirationInfo GetLicenseExpirationInfo(LicenseProductType pLicenseProductType)
        {
            LicenseExpirationInfo lInfo = new LicenseExpirationInfo();
            lInfo.Status = LicenseExpirationInfo.licenseStatus_DISATTIVO;
            return lInfo;
        }
    }

    /// <summary>The client services of the server: only the graphics-template build is reached (traced only).</summary>
    public class ClientServices : IClientServices
    {
        public string Ping(string pIn) { throw new NotSupportedException(); }
        public HomePageResult CreateHomePage(UserSessionServer pSession, bool pRunWitLowTracing, string currentClientAccountId, bool extended) { throw new NotSupportedException(); }
        public string RefreshHomePageSections(HomePageSections homePageSectionsToUdpate, UserSessionClient pSession, string currentClientAccountId) { throw new NotSupportedException(); }
        public ICollection FindClientInformation(String pObjectToFind, int pMinLen) { throw new NotSupportedException(); }
        public short[] GetMenuYears() { throw new NotSupportedException(); }
        public System.Data.DataSet GetMenuData() { throw new NotSupportedException(); }
        public System.Data.DataSet GetSubMenuData(String pSubmenuID) { throw new NotSupportedException(); }
        public System.Data.DataSet GetSubMenuDataSisPac(String pSubmenuID) { throw new NotSupportedException(); }
        public String GetDocument(String pIdStudio, DocumentQry pQry, string culture, ref byte[] pFileArray) { throw new NotSupportedException(); }
        public SectionHPList GetHPSectionFromDB(String idStudio, String username, SectionHP psection) { throw new NotSupportedException(); }
        public void SetHPSection(String pIdStudio, String pUsername, SectionHP pHpSection) { throw new NotSupportedException(); }
        public void ResetHPSection(String pIdStudio, String pUsername, SectionHP pHpSection) { throw new NotSupportedException(); }
        public SkinGetResult SkinGet(String pIdStudio, String pUsername, SkinQry query) { throw new NotSupportedException(); }
        public String ProgressExecutionCreate(String pIdStudio, String operatorUsername) { throw new NotSupportedException(); }
        public ProgressExecutionStatus ProgressExecutionGet(String pIdStudio, String operatorUsername, String key) { throw new NotSupportedException(); }
        public bool ProgressExecutionRemove(String pIdStudio, String operatorUsername, String key) { throw new NotSupportedException(); }
        public ReportCategoryMetadata RetrieveReportMetadata(string pReportCategoryCode) { throw new NotSupportedException(); }
        public ReportItemFullInfo RetrieveReportItem(ReportItem pReportItem) { throw new NotSupportedException(); }
        public void PersistReport(ReportPersistRequest pReportItemFullInfo) { throw new NotSupportedException(); }
        public void DeleteReport(DeleteReportRequest pReportItem) { throw new NotSupportedException(); }
        public ReportItem GetDefaultReport(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext) { throw new NotSupportedException(); }
        public void SetDefaultReport(string pReportCategoryCode, ScopeContext pScopeContext, ReportItem pReportItem) { throw new NotSupportedException(); }
        public ArrayList GetReportItemsList(ArrayList pReportCategoryCodes, ReportScope pReportScope, ScopeContext pScopeContext, bool pdoNotApplyContextFilter) { throw new NotSupportedException(); }
        public ArrayList GetReportItemsList(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext, bool pdoNotApplyContextFilter) { throw new NotSupportedException(); }
        public DataSet TestWhereBuild(ReportItem pReportItem) { throw new NotSupportedException(); }
        public void BuildTemplateGraphics() { SystemServices.pfTraceOnly("BuildTemplateGraphics"); }
    }
}
