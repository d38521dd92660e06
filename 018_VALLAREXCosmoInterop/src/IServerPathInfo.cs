/*
 * Defines WCF operations that report server names, paths and operating system families for the
 * Bpoint and Cobol servers, plus configuration strings.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.ServiceModel;
    using VALLAREX.Utils.Computer;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IServerPathInfo
    {
        [OperationContract]
        String GetBpointServerName();

        [OperationContract]
        String GetSaasConfig();

        [OperationContract]
        String GetCobolServerName();

        [OperationContract]
        String GetServerPath(PathCodes pPathCode);

        [OperationContract]
        String GetCobolInstDirAsUnc();

        /// <summary>
        /// Boolean overload exposed as GetCobolInstDirAsUncEx, because WCF needs a separate name
        /// for each overload.
        /// </summary>
        [OperationContract(Name="GetCobolInstDirAsUncEx")]
        String GetCobolInstDirAsUnc(Boolean pReturnOnlyIfDSServerAndCobolServerAreDifferent);

        [OperationContract]
        OperatingSystemFamily GetBPointServerOperatingSystem();

        [OperationContract]
        OperatingSystemFamily GetCobolServerOperatingSystem();

        [OperationContract]
        String GetMonoVer();
    }//fine dell'interfaccia IServerPathInfo
}
