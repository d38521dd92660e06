/*
 * Declares a WCF service contract whose two operations each take one request object and return one
 * response object.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IGallevex2
    {
        /// <summary>
        /// Only methods marked OperationContract are exposed by the service; removing the attribute
        /// hides the operation from callers.
        /// </summary>
        [OperationContract]
        OpereURLIlFiscoResponse GetOpereURLIlFisco(OpereURLIlFiscoRequest opereURLIlFiscoRequest); 

        [OperationContract]
        OpereURLIPSOAResponse GetOpereURLIPSOA(OpereURLIPSOARequest opereURLIPSOARequest); 
    }
}
