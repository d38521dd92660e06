/*
 * Defines the main client WCF contract. It inherits every IReportRepository operation, so report
 * calls are served on the same endpoint as home page building, menu data, document retrieval,
 * per-user section settings and skin settings. The progress operations work together through a
 * string key: ProgressExecutionCreate returns the key, and callers pass it to ProgressExecutionGet
 * to poll the status and to ProgressExecutionRemove when they are done.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;
    using System.ServiceModel;

    /*
     * IMPORTANTE
     * affinchè nel WCF venga utilizzato il NetDataContractSerializer bisogna applicare l'attributo utilizzando la
     * seguente sintassi secondo una delle opzioni.
     * Opzione 1:
     * [VALLAREX.Utils.WCF.UseNetDataContractSerializer()]
     * Opzione 2:
     * [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
     */

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IClientServices : IReportRepository
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        HomePageResult CreateHomePage(UserSessionServer pSession, bool pRunWitLowTracing, string currentClientAccountId, bool extended);

        /// <summary>
        /// Takes a UserSessionClient, whereas CreateHomePage takes a UserSessionServer, so callers
        /// need the client-side session type here.
        /// </summary>
        [OperationContract]
        string RefreshHomePageSections(HomePageSections homePageSectionsToUdpate, UserSessionClient pSession, string currentClientAccountId);

        /// <summary>
        /// Returns an untyped ICollection, so the element types inside it must be types that both
        /// client and service can deserialize.
        /// </summary>
        [OperationContract]
        ICollection FindClientInformation(String pObjectToFind, int pMinLen);

        [OperationContract]
        short[] GetMenuYears();

        [OperationContract]
        System.Data.DataSet GetMenuData();

        [OperationContract]
        System.Data.DataSet GetSubMenuData(String pSubmenuID);

        [OperationContract]
        System.Data.DataSet GetSubMenuDataSisPac(String pSubmenuID);

        /// <summary>
        /// pFileArray is passed by ref: its bytes travel to the service, and the array the service
        /// sets comes back in the reply alongside the string result.
        /// </summary>
        [OperationContract]
        String GetDocument(String pIdStudio, DocumentQry pQry, string culture, ref byte[] pFileArray);
        
        [OperationContract]
        SectionHPList GetHPSectionFromDB(String idStudio, String username, SectionHP psection);
        
        /// <summary>
        /// SetHPSection and ResetHPSection take identical arguments, so only the operation chosen
        /// tells the service whether to store the section or reset it.
        /// </summary>
        [OperationContract]
        void SetHPSection(String pIdStudio, String pUsername, SectionHP pHpSection);
        
        [OperationContract]
        void ResetHPSection(String pIdStudio, String pUsername, SectionHP pHpSection);

        [OperationContract]
        SkinGetResult SkinGet(String pIdStudio, String pUsername, SkinQry query);

        //Progress execution Part
        [OperationContract]
        String ProgressExecutionCreate(String pIdStudio, String operatorUsername);

        [OperationContract]
        ProgressExecutionStatus ProgressExecutionGet(String pIdStudio, String operatorUsername, String key);

        [OperationContract]
        bool ProgressExecutionRemove(String pIdStudio, String operatorUsername, String key);
    }//fine dell'interfaccia IClientServices
}
