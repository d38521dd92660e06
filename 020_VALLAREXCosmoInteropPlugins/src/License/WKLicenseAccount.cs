/*
 * Serializable license account that ILicenseManager.Logon takes by reference. It carries the
 * license code, status, key data and owner, the return code and message, and the license file name
 * and path.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.License
{
    [Serializable]
    public class WKLicenseAccount
    {
        public DateTime _licenseDateLocal;
        public WKLicenseStatus _licenseStatus;
        public string _licenseCode;
        public string _licenseKeyValue;
        public string _licenseKeyData;
        public string _licenseOwner;
        public string _sistemaInformativo;
        public string _prodotto;
        public string _retMessage;
        public string _retCode;

        private string licenseFileName = string.Empty;

        public string LicenseFileName
        {
            get { return licenseFileName; }

            set { licenseFileName = value; }
        }

        private string licenseFilePath = string.Empty;

        public string LicenseFilePath
        {
            get { return licenseFilePath; }

            set { licenseFilePath = value; }
        }

        /// <summary>
        /// _retCode starts at "-1" and the date at DateTime.MinValue. The key value, key data,
        /// _sistemaInformativo and _prodotto stay null, while the file name and path start empty.
        /// </summary>
        public WKLicenseAccount()
        {
            _licenseDateLocal = DateTime.MinValue;
            _licenseStatus = new WKLicenseStatus();
            _licenseCode = string.Empty;
            _licenseOwner = string.Empty;
            _retMessage = string.Empty;
            _retCode = "-1";
        }
    }
}
