/*
 * Defines a duplex WCF contract for client presence and messaging. The service calls clients back
 * through IEventServicesCallBack, whose operations are all one-way and push login, logout,
 * keep-alive, published messages, channel messages and server stop. Clients log in, subscribe to
 * or unsubscribe from a ChannelTopic, and publish. ChannelMessage is the type that
 * DispatchChannelMessage sends and OnMessageArrived receives.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract(CallbackContract=typeof(IEventServicesCallBack))]
    public interface IEventServices
    {
        [OperationContract]
        LoginResponse LoginWCF(ClientAccount pClientAccount);

        /// <summary>
        /// Has no OperationContract, so it is callable only in-process and takes the callback
        /// object directly; LoginWCF takes no callback parameter.
        /// </summary>
        LoginResponse Login(IEventServicesCallBack pIEventServicesCallBack, ClientAccount pClientAccount);
            
        [OperationContract]
        void Logout(ClientAccount pClientAccount);

        [OperationContract]
        void PublishMsg(EventServicesMessage pMessaggio);

        [OperationContract]
        void SubcribeToMessageChannel(ClientAccount pClientAccount, ChannelTopic pDataChangedTopic);

        [OperationContract]
        void UnSubcribeToMessageChannel(ClientAccount pClientAccount, ChannelTopic pDataChangedTopic);

        [OperationContract]
        KeepAliveResponse KeepAlive(ClientAccount pClientAccount);

        [OperationContract]
        void DispatchChannelMessage(ChannelMessage pDataChangedMessage);

        #region Legacy SPF implementation


        [OperationContract]
        ArrayList GetClientList();

        [OperationContract]
        void SetCobolSisPath();

        [OperationContract]
        Boolean IsNewSPCount();

        [OperationContract]
        int GetUtentiSPCount(String pStudio);

        /// <summary>
        /// Overload of GetClientList with a studio argument. The explicit Name gives it a separate
        /// wire name, because WCF rejects two operations with the same name in one contract.
        /// </summary>
        [OperationContract(Name = "GetClientListforStudio")]
        ArrayList GetClientList(String pStudio);

        [OperationContract]
        int GetClientListCount();

        #endregion
    }//fine dell'interfaccia IEventServices

    [ServiceContract]
    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    public interface IEventServicesCallBack
    {
        /// <summary>
        /// One-way: the service does not wait for the client to process the call, and no reply or
        /// fault comes back. The same holds for every callback below.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnLogin(ArrayList pClientList);

        [OperationContract(IsOneWay = true)]
        void OnLogout(ArrayList pClientList);

        [OperationContract(IsOneWay = true)]
        void OnMsgPublish(EventServicesMessage pMessaggio);

        [OperationContract(IsOneWay = true)]
        void OnKeepAlive(String pClientID);

        [OperationContract(IsOneWay = true)]
        void OnServerStop();

        [OperationContract(IsOneWay = true)]
        void OnMessageArrived(ChannelMessage pDataChangedMessage);
    }//fine dell'interfaccia IEventServicesCallBack
}
