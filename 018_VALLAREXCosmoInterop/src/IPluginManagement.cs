/*
 * Defines WCF operations for discovering, deploying and registering Jaldarel product plugins and
 * synchronizing studio information. GetJaldarelProductStudiosInfo is overloaded: the request form
 * is exposed as GetJaldarelProductStudiosInfoEx, while the parameterless form keeps the default
 * name and returns SyncronizationData, the same type SyncAllFromJaldarelIntegration takes.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IPluginManagement
    {
        [OperationContract]
        String GetManifestIntegrationName();

        [OperationContract]
        void DeployAndInstallJaldarelProductPlugin(DeployAndInstallPluginRequest pDeployAndInstallPluginRequest);

        [OperationContract]
        JaldarelProductDiscoveryResponse DoJaldarelProductDiscovery(JaldarelProductDiscoveryRequest pJaldarelProductDiscoveryRequest);
                
        [OperationContract(Name = "GetJaldarelProductStudiosInfoEx")]
        JaldarelProductGetStudiosInfoResponse GetJaldarelProductStudiosInfo(JaldarelProductGetStudiosInfoRequest pJaldarelProductGetStudiosInfoRequest);

        [OperationContract]
        SyncronizationData GetJaldarelProductStudiosInfo();

        /// <summary>
        /// Returns an untyped ArrayList, so callers must cast its elements.
        /// </summary>
        [OperationContract]
        ArrayList GetJaldarelProductsList();

        /// <summary>
        /// Unlike IConfigurationSyncronization's method of the same name, this one also takes
        /// pAddProfilesInfoToSyncronizationData.
        /// </summary>
        [OperationContract]
        SyncAllFromJaldarelIntegrationResponse SyncAllFromJaldarelIntegration(SyncronizationData pSyncronizationData, Boolean pAddProfilesInfoToSyncronizationData);

        /// <summary>
        /// Rimuove il manifest <PluggedMachineManifest.xml> relativo a DataServices
        /// </summary>
        [OperationContract]
        void RemoveRegisteredPluginManifest();

        /// <summary>
        /// Invoca la procedura presente sul database server per ottentere info sul file system da cui l'istanza di PostgreSql legge i dati
        /// </summary>
        /// <returns>The machine name.</returns>
        [OperationContract]
        String GetMachineNameOfArchiveFileSystem(String pPathOfCobolArchives);
    }//fine dell'interfaccia IPluginManagement
}
