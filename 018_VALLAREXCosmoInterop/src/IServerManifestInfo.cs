/*
 * WCF contract that returns the DS manifest as a string and the result of a manifest comparison.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.ServiceModel;
    using VALLAREX.Utils;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IServerManifestInfo
    {
        [OperationContract]
        String GetDSManifest();

        [OperationContract]
        CompareManifestsResponse GetServerComparisonOutCome();
    }//fine dell'interfaccia IServerManifestInfo
}
