/*
 * Declares the system administration WCF contract: server update and blank checks, product version
 * and language information, database import, export and configuration, log collection and timing
 * records. It also inherits the operations of five other contracts, so a client bound to
 * ISystemServices reaches all of them through one endpoint. Overloads get distinct operation names
 * through the Name property of OperationContract, because WCF rejects a contract with two
 * operations of the same name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using VALLAREX.DataAccess.Globalization;
using VALLAREX.Utils.Computer;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{

    /// <summary>
    /// WCF Service Interface Services contract for the Admin Client
    /// </summary>
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface ISystemServices : IPluginManagement, IServerManifestInfo, IServerPathInfo, IJaldarelIntegrationRelatedServices, ISWUpdate
    {
        [OperationContract]
        string Ping(string pIn);

        /// <summary>
        /// Both lists are out parameters, so WCF carries them back only in the reply; the caller
        /// sends nothing for them and reads them after the call returns.
        /// </summary>
        [OperationContract]
        void GetDupPathConfInfo(int pAnno, out ArrayList pListOfOnlineConfigurationInfo, out ArrayList pListOfDupConfigurationInfo);

        [OperationContract]
        void RemoveExportFiles(string pTrademark);

        [OperationContract]
        string GetZippedLogFiles();

        [OperationContract]
        string GetZippedLogFilesLight(bool isPdlOnServer, string pclientsupportlightdirectory);

        [OperationContract]
        int WriteTempiAdempimenti(string _bpspGUID, Int64 ticksRilevazione, string _idTrademark, string _idStudio, string _idOperatore, string _operationType,
                                  string _customerID, string _serviceID, string _operationGroup, string _terminalID, string _windowsMachine,
                                  string _windowsUser, bool _onlineMode);

        /// <summary>
        /// Same parameters as WriteTempiAdempimenti plus _pathSis before _onlineMode; it is a
        /// separate operation name rather than an overload, so both are exposed side by side.
        /// </summary>
        [OperationContract]
        int WriteTempiAdempimenti2(string _bpspGUID, Int64 ticksRilevazione, string _idTrademark, string _idStudio, string _idOperatore, string _operationType,
                                  string _customerID, string _serviceID, string _operationGroup, string _terminalID, string _windowsMachine,
                                  string _windowsUser, string _pathSis, bool _onlineMode);

        [OperationContract]
        void DeleteAllFromTempiAdempimenti();

        [OperationContract]
        string GetAltIndexFromIdService(string pIdStudio, string pIdServizio);

        [OperationContract]
        void SetStatoTempiAdempimenti(string pIdStudio, ArrayList pTempiAdempimentiKey);
        
        [OperationContract]
        void UpdateMenuFromClientRequest();

        [OperationContract]
        void TestSpeedServer(int pSpeedTestType, int pElementNum);

        [OperationContract]
        DataTable GetOperatoriTrusted(UserSessionServer pSession, short pAnno);

        /// <summary>
        /// sFileInUso is an out parameter, returned in the reply together with the bool.
        /// </summary>
        [OperationContract]
        bool IsServerSPUpdating(out string sFileInUso);
        
        [OperationContract]
        bool IsServerUpdating(out string sFileInUso);


        [OperationContract]
        bool IsServerBlank();
        
        /// <summary>
        /// IsDatabaseBlank and CheckDBConnect lack OperationContract, so WCF does not expose them
        /// to remote clients; only code holding the implementing object directly can call them.
        /// </summary>
        bool IsDatabaseBlank();
        
        bool CheckDBConnect();
        
        [OperationContract]
        void CopyManualiProcedure();

        [OperationContract]
        Version GetProductMainVersion();

        [OperationContract]
        string GetProductMainVersionAsString();

        [OperationContract]
        void SetProductActiveLanguagesInfo(SetProductActiveLanguagesInfoRequest setProductActiveLanguagesInfoRequest);

        [OperationContract]
        AvailableCountryLanguagesInfo GetAvailableCountryLanguagesInfo();

        [OperationContract]
        ProductLanguagesInfo GetProductActiveLanguagesInfo();

        [OperationContract]
        string GetDefaultCulture();

        /// <summary>
        /// The Name GetProductActiveLanguagesInfoEx separates this overload on the wire from the
        /// parameterless GetProductActiveLanguagesInfo; changing it would break clients that call
        /// the Ex name.
        /// </summary>
        [OperationContract(Name = "GetProductActiveLanguagesInfoEx")]
        ProductLanguagesInfo GetProductActiveLanguagesInfo(string pIdStudio);

        [OperationContract]
        string GetProductBuildVersion();

        [OperationContract]
        Hashtable GetProductToolsVersion();

        [OperationContract]
        void ImportDataBaseProcedure();
        
        /// <summary>
        /// Same pattern: the string overload is published as ImportDataBaseProcedureEx, next to the
        /// parameterless ImportDataBaseProcedure.
        /// </summary>
        [OperationContract(Name = "ImportDataBaseProcedureEx")]
        string ImportDataBaseProcedure(string pImportText);
        
        [OperationContract]
        void ExportDataBaseProcedure(UserSessionServer pSession, bool completeExport);

        [OperationContract]
        void SetFullControlServer(string pFQFileName);

        [OperationContract]
        string GetDataBasePath();

        [OperationContract]
        string GetDataBaseVersion();

        [OperationContract]
        IDictionary GetDataBaseConfig();

        [OperationContract]
        string ExportCassaBanca(string pIdStudio, ArrayList pCassaBanca);

        [OperationContract]
        void PutAllInitDataFoundInProvidedDirectoryIntoDatabase(PutAllInitDataIntoDatabaseRequest pPutAllInitDataIntoDatabaseRequest);

        [OperationContract]
        void SetOfficeDisabledLanguages(string officeId, ProductLanguagesInfo productLanguagesInfo);

        /// <summary>
        /// usersList and documentsList are ref Hashtables: the caller's tables are sent to the
        /// server and replaced by the server's versions in the reply.
        /// </summary>
        [OperationContract]
        bool CheckOfficeDisabledLanguages(string officeId, ProductLanguagesInfo newProductLanguagesInfo, ref Hashtable usersList, ref Hashtable documentsList);

        [OperationContract]
        void CheckAndWriteEditedEntity(string idStudio, string idEntity, string typeOfEntity, string opOfEntity);

        [OperationContract]
        int FixEncodingWrongChars();

        [OperationContract]
        string GetCharFixLog();

        [OperationContract]
        int GetEditedOrDeletedProfiles(string idStudio);

        [OperationContract]
        int CompareSPVersionOnServer(string versionToCompare);

        [OperationContract]
        SystemInfo GetServerSystemInfo();

        [OperationContract]
        string GetServerParameter(string keyName, string attributeName);

        [OperationContract]
        bool SetServerParameter(string keyName, string attributeName, string serverValue);

        [OperationContract]
        Hashtable GetAllProductsVersions();

        [OperationContract]
        void DeleteObsoleti();
    }
}
