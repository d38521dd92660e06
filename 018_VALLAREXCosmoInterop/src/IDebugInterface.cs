/*
 * Diagnostic WCF contract: PingInfo returns through out parameters, and SpeedTest takes a payload,
 * a reply size and a delay in seconds.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IDebugInterface
    {
        [OperationContract]
        void PingInfo(out bool ping, out int pingInterval);
            
        [OperationContract]
        byte[] SpeedTest(byte[] pIn, int pReplaySize, int pDelayInSeconds);
    }
}
