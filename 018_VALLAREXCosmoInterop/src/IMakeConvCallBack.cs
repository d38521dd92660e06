/*
 * Callback operations the service invokes on the client: two-way calls ask for credentials and a
 * message-box answer, while one-way calls report progress and completion.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IMakeConvCallBack
    {

        /// <summary>
        /// Two-way: the user name and password come back through out parameters alongside the
        /// string result.
        /// </summary>
        [OperationContract]
        String ProvidesaCredentials(out String pUserName, out String pPwd);

        [OperationContract(IsOneWay=true)]
        void ProgressUpdate(String pStatusUpdateValue, StatusUpdateType pStatusUpdateType);

        [OperationContract(IsOneWay = true)]
        void Finished();

        [OperationContract]
        String MessageBox_Show(String pMsg, String pTitle, String pButtons, String pIcon);

    }//fine dell'interfaccia IMakeConvCallBack
}
