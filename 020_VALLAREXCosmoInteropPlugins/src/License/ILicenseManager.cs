namespace VALLAREX.Cosmo.Interop.Plugins.License
{
    /// <summary>
    /// Classe che esegue le operazioni di logon 
    /// </summary>
    public interface ILicenseManager
    {
        /// <summary>
        /// Effettua la procedura di logon  lato client
        /// 
        /// </summary>
        void Logon(ref WKLicenseAccount licenseAccount);

        /// <summary>
        /// Turns off the software license.
        /// </summary>
        void DisableLicenseSW();
    }
}
