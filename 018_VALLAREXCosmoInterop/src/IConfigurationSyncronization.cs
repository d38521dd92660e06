/*
 * Plain interface for one synchronization call, not a WCF contract.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IConfigurationSyncronization
    {
        SyncAllFromJaldarelIntegrationResponse SyncAllFromJaldarelIntegration(SyncronizationData pSyncronizationData);
    }
}
