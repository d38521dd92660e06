/*
 * Defines the WCF licensing contract: reading license parameters, variables, paths, module
 * information and service information per LicenseProductType; enabling or disabling software
 * licensing; and reading, updating or uploading license data and expiration details. Most
 * operations take a LicenseProductType first and carry an explicit Name ending in Ex, so each
 * overload has its own wire name. Several calls pass LicenseAccount by ref, so the account the
 * service sets comes back in the same reply.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Resources;
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface ILicenseServices
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        String ReadSistInfoCode(SistInfoCode pSistInfoCode);

        /// <summary>
        /// All three parameters are ref, so each is sent to the service and replaced by the value
        /// the service sets.
        /// </summary>
        [OperationContract]
        void ReadKeyParameter(ref LicenseAccount pLicenseAccount, ref String pKeyValue, ref String pKeyData);

        [OperationContract]
        Boolean SetSoftwareLicenseMode(Int32 type);

        /// <summary>
        /// ReadLicenseParameter has two overloads, one taking KnownLicenseParameter and one taking
        /// a raw Int32. The names ReadLicenseParameterExTyped and ReadLicenseParameterEx keep them
        /// apart on the wire, and renaming either breaks clients bound to it.
        /// </summary>
        [OperationContract(Name = "ReadLicenseParameterExTyped")]
        String ReadLicenseParameter(LicenseProductType productName, KnownLicenseParameter pParameter);

        [OperationContract(Name = "ReadLicensePathEx")]
        String ReadLicensePath(LicenseProductType productName);

        [OperationContract(Name = "ReadLicenseParameterEx")]
        String ReadLicenseParameter(LicenseProductType productName, Int32 pParameter);

        [OperationContract(Name = "ReadLicenseVariableEx")]
        String ReadLicenseVariable(LicenseProductType productName, Int32 pParameter);

        /// <summary>
        /// The ByPos variant identifies the module and variable by integer positions, while the
        /// ByName variant below uses names for the sistinf and module and keeps only the variable
        /// as a position.
        /// </summary>
        [OperationContract(Name = "ReadModuleInformationByPosEx")]
        String ReadModuleInformationByPos(LicenseProductType productName, ref LicenseAccount pLicenseAccount, Int32 pModulePos, Int32 pVariablePos);

        [OperationContract(Name = "ReadModuleInformationByNameEx")]
        String ReadModuleInformationByName(LicenseProductType productName, ref LicenseAccount pLicenseAccount, String pSistInfName, String pModuleName, Int32 pVariablePos);

        [OperationContract(Name = "ReadServiceInformationByNameEx")]
        String ReadServiceInformationByName(LicenseProductType productName, ref LicenseAccount pLicenseAccount, String pService, Int32 pParameter);

        [OperationContract]
        LicenseAccount GetLicenseAccount(LicenseProductType productName);

        /// <summary>
        /// IsEnabledLicenseSW, ReadKeyValueSW, DisableLicenseSW and EnableLicenseSW work on the
        /// same software-license state; only EnableLicenseSW takes a product type.
        /// </summary>
        [OperationContract]
        bool IsEnabledLicenseSW();

        [OperationContract]
        String ReadKeyValueSW();

        [OperationContract]
        string GetCAC_VALLAREX();

        [OperationContract]
        void DisableLicenseSW();

        /// <summary>
        /// The Name equals the method name, so the wire name is the same as the default one.
        /// </summary>
        [OperationContract(Name = "EnableLicenseSW")]
        String EnableLicenseSW(String pIVA, String licenzaKey, LicenseProductType _lPt);

        [OperationContract(Name = "GetLicenseDataEx")]
        LicenseData GetLicenseData(LicenseProductType productName, Int32 pLicenseDataGroup);

        [OperationContract(Name = "GetLicenseDataRptEx")]
        LicenseDataRpt GetLicenseDataRpt(LicenseProductType productName, Int32 pLicenseDataGroup);

        /// <summary>
        /// pLicenseData is ref, so the data the service sets after the update comes back to the
        /// caller.
        /// </summary>
        [OperationContract(Name = "UpdateLicenseDataEx")]
        void UpdateLicenseData(LicenseProductType productName, ref LicenseData pLicenseData, Int32 pLicenseDataGroup);

        /// <summary>
        /// Takes the license content as raw bytes and returns the resulting LicenseAccount.
        /// </summary>
        [OperationContract(Name = "UploadAndChekLicenseDataEx")]
        LicenseAccount UploadAndChekLicenseData(LicenseProductType productName, Byte[] pLicenseData);
        
        [OperationContract]
        void NewMethod(string xmlString);

        [OperationContract]
        OffLineDateCheckResult GetOffLineDateCheckResult(LicenseProductType licenseProductType);

        /// <summary>
        /// Both expiration operations return LicenseExpirationInfo for a product; the second one
        /// reads the suspended variant.
        /// </summary>
        [OperationContract]
        LicenseExpirationInfo GetLicenseExpirationInfo(LicenseProductType licenseProductType);
        [OperationContract]
        LicenseExpirationInfo GetLicenseSuspendedExpirationInfo(LicenseProductType licenseProductType);

    }//fine dell'interfaccia ILicenseServices
}
