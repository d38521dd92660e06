/*
 * Defines WCF operations for updates. A caller checks that a file can be installed, opens a live
 * patch to get its LivePatchType, then passes that type to ExecutePostOpenLivePatchActions.
 * MakeConv can also be run remotely, and its last outcome read back.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface ISWUpdate
    {
        [OperationContract]
        void CheckCanInstallDSReleaseOrFix(string pFileName);

        [OperationContract]
        LivePatchType OpenLivePatch(string pFileName, ProductUpdateParameters lProductUpdateParameters);

        [OperationContract]
        void ExecutePostOpenLivePatchActions(LivePatchType pLivePatchType, LivePatchUpdateExInfo pLivePatchUpdateExInfo);
        
        [OperationContract]
        MakeConvOutCome GetLastMakeConvForLivePatchOutCome();

        [OperationContract]
        void RunRemoteMakeConv();

        [OperationContract]
        void RunRemoteMakeConvParam(String addParams);

        /// <summary>
        /// Both session lists come back through out parameters as untyped ArrayLists.
        /// </summary>
        [OperationContract]
        void GetRunningSessionsOnServer(out ArrayList pdesktopSessions, out ArrayList pWgimpo3SessionsSessions);

    }
}
