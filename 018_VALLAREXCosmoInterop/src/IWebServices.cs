/*
 * Declares the main web-facing WCF contract. It covers document lists, status and files, BD
 * credentials and links, operational guides, SMS, fax and mail sending, internet parameters, web
 * tickets, and document refresh settings. It inherits five other contracts, including IWebDesk, so
 * a client bound to IWebServices gets all their operations on one endpoint. Overloaded methods are
 * split on the wire by the Name property, usually with an Ex suffix.
 */
using System;
using System.Collections;
using System.Data;
using System.ServiceModel;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// WCF Service Interface 
    /// </summary>
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IWebServices: IARKManager
                                 , IARKManagerMamagement
                                 , IGallevex2
                                 , IAssistwente2
                                 , IWebDesk
    {
        [OperationContract]
        string Ping(string pIn);

        // Bpoint
        [OperationContract]
        void AbortDocumentFileServer(string pFileName);

        [OperationContract]
        void StopResumeDownloadDocumentFile(string pFileName, bool stop);


        /// <summary>
        /// pRegistrationDone is out, so it is returned in the reply next to the BDCredential
        /// result; the Ex overload adds pBDUserRegistrationMode and pSapCode before it.
        /// </summary>
        [OperationContract]
        BDCredential GetBDCredential(UserSessionServer pSession, PACKey pPacKey, ICollection pLinkedPacKey, out bool pRegistrationDone);

        [OperationContract(Name = "GetBDCredentialEx")]
        BDCredential GetBDCredential(UserSessionServer pSession, PACKey pPacKey, ICollection pLinkedPacKey, BDUserRegistrationMode pBDUserRegistrationMode,string pSapCode, out bool pRegistrationDone);

        [OperationContract]
        GetBDLinkResponse GetBDLink(LinkBDType pOpe, BDCredential pBDCredential);

        /// <summary>
        /// GetBDLinkEx returns a plain String, whereas GetBDLink returns a GetBDLinkResponse, so
        /// callers of the two names handle different result types.
        /// </summary>
        [OperationContract(Name = "GetBDLinkEx")]
        String GetBDLink(LinkBDType pOpe, BDCredential pBDCredential, string pProdName, string pCodCliSap);

        [OperationContract]
        long GetDocumentStatus(string pURL);

        /// <summary>
        /// pFileArray is ref: the caller's byte array is serialized into the request and replaced
        /// by the server's array in the reply, so a large array travels in both directions.
        /// </summary>
        [OperationContract]
        long GetDocumentFileClient(string pSectionCod, string pTabCod, string pCodServizio, string pObjectCod, string pURL, ref byte[] pFileArray);

        [OperationContract]
        XmlDocumentFile GetXmlDocumentFileFromDb(HomePageItem homePageItem);

        [OperationContract]
        XmlDocumentFile[] GetXmlDocumentFilesFromDb(HomePageItem[] homePageItems);

        [OperationContract]
        XmlDocumentFile GetDocumentFileXmlStringFromExtraInfoField(HomePageItem homePageItem);

        /// <summary>
        /// pUpdateFile is ref, so the server can hand back a different string;
        /// pIfFileExistsBehaviour selects a member of IfFileExistsBehaviour for a file already
        /// present on the client.
        /// </summary>
        [OperationContract]
        GetUpdateFileServerreturnCodes GetUpdateFileServer(ProductUpdateParameters lProductUpdateParameters, string pSectionCod, string pTabCod, string pCodServizio,  string pURL, string pObjectCod, ref string pUpdateFile, IfFileExistsBehaviour pIfFileExistsBehaviour);

        /// <summary>
        /// pDocumentList is ref, so the table the caller passes goes to the server and the server's
        /// table comes back in the reply beside the int result.
        /// </summary>
        [OperationContract]
        int GetDocumentListFromDb(ActiveContentType activeContentType, string pCodServizio, ref DataTable pDocumentList);

        [OperationContract]
        void UpdateDocumentStatus(HomePageItem homePageItem, int pStatus);

        [OperationContract]
        DataTable GetDocumentDetails(string pSectionCode, string pTabCode, string pObjectCode);

        [OperationContract]
        DataTable SearchDocuments(DocumentFilter documentFilter);

        [OperationContract]
        string SendDocumentFile(string pFileName, byte[] pFileData);

        [OperationContract(Name = "GetGuidaOperativaEx")]
        String GetGuidaOperativa(String pProduct, String pChiaveHW, String puser, String pPwd, int pidsw, String pBookmark);

        [OperationContract]
        GetGuidaOperativaResponse GetGuidaOperativa(string pBookmark);

        // ACL - Centro messaggi

        /// <param name="pSMSDestinationInfoOptions"></param>
        /// <param name="pFaxDestinationInfoOptions"></param>
        /// <param name="pMailDestinationInfoOptions"></param>
        [OperationContract]
        void GetClientDestinationInfo(DestinationType pDestinationType,UserSessionServer pUserSession, string pClientID, out SMSDestinationInfoOptions pSMSDestinationInfoOptions, out FaxDestinationInfoOptions pFaxDestinationInfoOptions, out MailDestinationInfoOptions pMailDestinationInfoOptions);
        /// <summary>
        /// SendSMSEx takes a session, an ArrayList of destinations and the content; the unnamed
        /// SendSMS takes one CommManagerSMSMessage, like SendFAX and SendMail.
        /// </summary>
        [OperationContract(Name = "SendSMSEx")]
        void SendSMS(UserSessionServer pSession, ArrayList pSMSDestinationInfo, SMSMessageContent pSMSMessageContent);

        [OperationContract]
        void SendSMS(CommManagerSMSMessage pSMSMessage);

        [OperationContract]
        void SendFAX(CommManagerFAXMessage pFAXMessage);

        [OperationContract]
        void SendMail(CommManagerMailMessage pMailMessage);

        [OperationContract]
        SenderInfo GetCommManagerMessageBaseInfo(UserSessionServer pUserSession);

        /// <summary>
        /// pAccount is ref, so the account returned by the server replaces the caller's one;
        /// pProductName travels only to the server.
        /// </summary>
        [OperationContract]
        bool GetInternetParameters(ref InternetAccount pAccount, string pProductName);

        [OperationContract]
        bool SetInternetParameters(InternetAccount pAccount);

        [OperationContract]
        string TestInternetConnection(InternetAccount pAccount);

        /// <summary>
        /// Published as TestInternetConnectionEx, it adds an id and a URL text to the account-only
        /// TestInternetConnection.
        /// </summary>
        [OperationContract(Name = "TestInternetConnectionEx")]
        String TestInternetConnection(InternetAccount pAccount, int pId, string pTextUrl);

        // ACL - Centro messaggi

        [OperationContract]
        DataTable GetACMList(string serviceLogin, string servicePassword, ActiveContentType activeContentType, string startDate, string dateFilter, string verbose);

        [OperationContract]
        void ForceDownloadDocumentListFromNetUpFromClient();

        [OperationContract]
        string GetWebTicketURL();

        [OperationContract]
        DataTable GetWebTicketContacts();

        /// <summary>
        /// allegato is a byte array sent whole in one message, so its size counts against the
        /// binding's message size limit.
        /// </summary>
        [OperationContract]
        string SendWebTicket(byte[] allegato, string codiceraccordo, string sistema, string problema, string emailcontatto, string extrapersona, string nome, string cellulare, string telprincipale, string telufficio2, string telufficio3, string modulo, string sottomodulo, string nomefile);

        [OperationContract]
        void SaveDocumentsDatesAndRefreshTimerToConfig(Hashtable htAllDocumentsOffsets, int downloadRefreshTimer);

        [OperationContract]
        Hashtable GetAllDocumentsOffsetsFromConfig();

        [OperationContract]
        int GetDownloadRefreshTimerFromConfig();
        
        [OperationContract]
        ArrayList GetDownloadRefreshTimerAllSectionFromConfig();
        
        [OperationContract]
        void SetDownloadRefreshTimerSingleSectionToConfig(SectionHP pHps, Int32 pTimerValue);
    }
}
