/*
 * Declares the WebDesk WCF contract: reading and saving WebDeskSettings, obtaining a request id
 * and buffer size, uploading files, and publishing or updating customers. IWebServices inherits
 * it, so these operations are also reachable there.
 */
using System.ServiceModel;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IWebDesk
    {
        [OperationContract]
        WebDeskSettings RetrieveWebDeskSettings();

        [OperationContract]
        void PersistWebDeskSettings(WebDeskSettings pWebDeskSettings);

        // WEBDESK
        [OperationContract]
        string GetWDRequestId(WdUploadRequest02 pUploadRequest, byte[] fileByte, string Filename);

        /// <summary>
        /// Both values come back as out parameters in the reply.
        /// </summary>
        [OperationContract]
        void GetWDBufferSize(out int pGetBufferSize, out bool pGetBufferSizeResultSpecified);

        [OperationContract]
        string WDUploadFile(WdUploadData pUploadData);

        [OperationContract]
        string WDPublishAtCustomerCreationControl(string pIdRequest, WdCustomer pCustomer, WdOperator pOperator);

        [OperationContract]
        bool WDUpdateCustomer(WdCustomer pCustomer);
    }
}
