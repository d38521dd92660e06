// The service contracts as the stand-in serves them: each one carries the name of the interop contract it stands
// for (same contract name, default namespace, operation names and Name=, parameter names and types), so the
// runtime's proxies reach it with their own contracts, but only with the operations that the client jobs call.
// An operation is added by copying its declaration from vallarex.cosmo.interop into the contract here (into the
// base contract where the interop one declares it, as IServerPathInfo for ISystemServices) and writing its body in
// CosmoServices.
using System;
using System.Data;
using System.ServiceModel;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Computer;
using VALLAREX.Utils.WCF;

namespace CosmoServer
{
    [ServiceContract(Name = "IServerPathInfo")]
    [UseNetDataContractSerializer]
    public interface IServerPathInfoService
    {
        [OperationContract]
        String GetBpointServerName();

        [OperationContract]
        OperatingSystemFamily GetBPointServerOperatingSystem();

        [OperationContract]
        OperatingSystemFamily GetCobolServerOperatingSystem();

        [OperationContract]
        String GetCobolServerName();

        [OperationContract]
        String GetServerPath(PathCodes pPathCode);
    }

    [ServiceContract(Name = "IPluginManagement")]
    [UseNetDataContractSerializer]
    public interface IPluginManagementService
    {
        [OperationContract]
        String GetManifestIntegrationName();
    }

    [ServiceContract(Name = "IJaldarelIntegrationRelatedServices")]
    [UseNetDataContractSerializer]
    public interface IJaldarelIntegrationRelatedServicesService
    {
        [OperationContract]
        void CancellaFile();

        [OperationContract]
        DownLoadToClientResponse2 DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest DownLoadRequest);

        [OperationContract]
        DownLoadToClientResponse2 DownloadDSComponentsToClient2(DownLoadRequest DownLoadRequest);

        [OperationContract]
        NextChunkResponse GetNextChunk(NextChunkRequest NextChunkRequest);
    }

    [ServiceContract(Name = "ISystemServices")]
    [UseNetDataContractSerializer]
    public interface ISystemServicesService : IServerPathInfoService, IPluginManagementService, IJaldarelIntegrationRelatedServicesService
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        int WriteTempiAdempimenti(string _bpspGUID, Int64 ticksRilevazione, string _idTrademark, string _idStudio, string _idOperatore, string _operationType,
                                  string _customerID, string _serviceID, string _operationGroup, string _terminalID, string _windowsMachine,
                                  string _windowsUser, bool _onlineMode);

        [OperationContract]
        string GetServerParameter(string keyName, string attributeName);

        [OperationContract]
        bool IsServerUpdating(out string sFileInUso);
    }

    [ServiceContract(Name = "IDebugInterface")]
    [UseNetDataContractSerializer]
    public interface IDebugInterfaceService
    {
        [OperationContract]
        void PingInfo(out bool ping, out int pingInterval);
    }

    [ServiceContract(Name = "ILicenseServices")]
    [UseNetDataContractSerializer]
    public interface ILicenseServicesService
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        String ReadSistInfoCode(SistInfoCode pSistInfoCode);

        [OperationContract(Name = "ReadModuleInformationByNameEx")]
        String ReadModuleInformationByName(LicenseProductType productName, ref LicenseAccount pLicenseAccount, String pSistInfName, String pModuleName, Int32 pVariablePos);

        [OperationContract(Name = "ReadServiceInformationByNameEx")]
        String ReadServiceInformationByName(LicenseProductType productName, ref LicenseAccount pLicenseAccount, String pService, Int32 pParameter);

        [OperationContract]
        void ReadKeyParameter(ref LicenseAccount pLicenseAccount, ref String pKeyValue, ref String pKeyData);
    }

    [ServiceContract(Name = "IClientServices")]
    [UseNetDataContractSerializer]
    public interface IClientServicesService
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        DataSet GetMenuData();
    }

    [ServiceContract(Name = "IUserServices")]
    [UseNetDataContractSerializer]
    public interface IUserServicesService
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        UserSessionClient CreateUserSession(UserSessionClient pSession);
    }

    [ServiceContract(Name = "IStudioServices")]
    [UseNetDataContractSerializer]
    public interface IStudioServicesService
    {
        [OperationContract]
        string Ping(string pIn);
    }

    [ServiceContract(Name = "IWebServices")]
    [UseNetDataContractSerializer]
    public interface IWebServicesService
    {
        [OperationContract]
        string Ping(string pIn);
    }

    [ServiceContract(Name = "IPostgreSQLServices")]
    [UseNetDataContractSerializer]
    public interface IPostgreSQLServicesService
    {
        [OperationContract]
        string Ping(string pIn);
    }

    [ServiceContract(Name = "IWKIStreamDownload1")]
    [UseNetDataContractSerializer]
    public interface IWKIStreamDownload1Service
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        StreamResponse1 GetStream(StreamRequest1 StreamRequest);

        [OperationContract]
        NextChunkResponse1 GetNextchunk(NextChunkRequest1 NextChunkRequest1);
    }

    [ServiceContract(Name = "IWKIStream1")]
    [UseNetDataContractSerializer]
    public interface IWKIStream1Service : IWKIStreamDownload1Service
    {
    }
}
