/*
 * Defines WCF operations for the Jaldarel integration: downloading component packages to the
 * client, fetching data through GetNextChunk, checking and flagging a database export, duplicating
 * and restoring an environment by year, running a program on the server, and reading the plugged
 * machine manifest.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.ServiceModel;
    using VALLAREX.DataAccess.Interop;
    using VALLAREX.Utils;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IJaldarelIntegrationRelatedServices
    {
        [OperationContract]
        void CancellaFile();

        [OperationContract]
        DownLoadToClientForTest RequirementCheckDS();

        [OperationContract]
        DownLoadToClientResponse2 DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest DownLoadRequest);

        [OperationContract]
        DownLoadToClientResponse2 DownloadDSComponentsToClient2(DownLoadRequest DownLoadRequest);
        
        [OperationContract]
        NextChunkResponse GetNextChunk(NextChunkRequest NextChunkRequest);

        /// <summary>
        /// Besides the Boolean result, two Double values and a file name come back through out
        /// parameters.
        /// </summary>
        [OperationContract]
        Boolean IsExportProcedureRunning(out Double age, out Double pSoglia, out String sFileInUso);

        /// <summary>
        /// Forms a get/set pair with SetExportDataBaseRequested; the flag is read and written per
        /// UserSessionServer.
        /// </summary>
        [OperationContract]
        Boolean GetExportDataBaseRequested(UserSessionServer pSession);

        [OperationContract]
        void SetExportDataBaseRequested(UserSessionServer pSession, Boolean pValue);

        [OperationContract]
        void DuplicaAmbiente(short pAnno);

        /// <summary>
        /// DuplicaAmbiente takes only the year, while RipristinaAmbiente also needs a
        /// DupPathInfoList, so the caller must supply the path information for the restore.
        /// </summary>
        [OperationContract]
        void RipristinaAmbiente(short pAnno, DupPathInfoList pListofDupPathInfo);

        [OperationContract]
        String DllRunPrg(String studioid, String trade, String[] parameters);

        /// <summary>
        /// Writes environment information to a configuration file on the cobol server.
        /// </summary>
        /// <param name="pPathSys">Physical folder of the environment where the file is to be written.</param>
        [OperationContract]
        void WriteConfFileInfoToCobolServer(string pPathSys);

        [OperationContract]
        string GetPluggedMachineCGManifestContent();
    }//fine dell'interfaccia IJaldarelIntegrationRelatedServices
}
