/*
 * Duplex WCF contract: Start takes the callback object directly and is not exposed over WCF, while
 * StartWCF is the exposed operation.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract(CallbackContract = typeof(IMakeConvCallBack))]
    public interface IMakeConv
    {

        void Start(IMakeConvCallBack pIMakeConvCallBack);

        [OperationContract]
        void StartWCF();

    }//fine dell'interfaccia IMakeConv
}
