/*
 * Serializable holders for license check results. WKLicenseStatus keeps a result and description
 * for the hardware key, the license file read, the license file write and the web check. It also
 * keeps an offline description, the license type and an expiration record. Each check result
 * starts as UNDEFINED (-1) until a caller sets it. WKLicenseExpirationInfo keeps the status and
 * expiry date as strings and formats both as one line of text.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.License
{
    [Serializable()]
    public class WKLicenseStatus
    {
        /// <summary>
        /// In these result enums, OK is 0, UNDEFINED is -1 (not yet set) and positive values are
        /// non-OK outcomes. HWKEY also has ILLEGAL at -2.
        /// </summary>
        public enum HWKEY { UNDEFINED = -1, ILLEGAL = -2, OK = 0, NO = 1 };
        public enum FILE_READ { UNDEFINED = -1, OK = 0, NOT_PRESENT = 1, ERROR = 2 };
        public enum FILE_WRITE { UNDEFINED = -1, OK = 0, NO = 1 };
        public enum WEBINFO { UNDEFINED = -1, OK = 0, ERROR = 1, UNAVAILABLE = 2, UNCHECKABLE = 3 };
        /// <summary>
        /// LICENSETYPE has no UNDEFINED member, so _licenseType defaults to OK (0) because nothing
        /// initializes it.
        /// </summary>
        public enum LICENSETYPE { OK = 0, DIDATTICA = 1, RIGENERATA = 2 };

        private HWKEY _hardwareKey = HWKEY.UNDEFINED;
        /// <summary>
        /// The error code stays 0 and the descriptions stay null until a caller sets them.
        /// </summary>
        private int _hardwareKeyErrCode;
        private string _hardwareKeyErrDesc;

        private FILE_READ _fileRead = FILE_READ.UNDEFINED;
        private string _fileReadDesc;

        private FILE_WRITE _fileWrite = FILE_WRITE.UNDEFINED;
        private string _fileWriteDesc;

        private WEBINFO _webInfo = WEBINFO.UNDEFINED;
        private string _webInfoCode;
        private string _webInfoDesc;

        private string _offlineDesc;
        private LICENSETYPE _licenseType;

        /// <summary>
        /// Created up front, so LicenseExpirationInfo is non-null unless a caller assigns null.
        /// </summary>
        private WKLicenseExpirationInfo _wkLicenseExpirationInfo = new WKLicenseExpirationInfo();

        #region public constructors
        /// <summary>
        /// Reassigns the same UNDEFINED values the field initializers already give. The description
        /// strings remain null.
        /// </summary>
        public WKLicenseStatus()
        {
            _hardwareKey = HWKEY.UNDEFINED;
            _fileRead = FILE_READ.UNDEFINED;
            _fileWrite = FILE_WRITE.UNDEFINED;
            _webInfo = WEBINFO.UNDEFINED;
        }
        #endregion


        #region Properties

        public HWKEY HardwareKey
        {
            get { return _hardwareKey; }
            set { _hardwareKey = value; }
        }

        public int HardwareKeyErrCode
        {
            get { return _hardwareKeyErrCode; }
            set { _hardwareKeyErrCode = value; }
        }

        public string HardwareKeyErrDesc
        {
            get { return _hardwareKeyErrDesc; }
            set { _hardwareKeyErrDesc = value; }
        }

        public FILE_READ FileRead
        {
            get { return _fileRead; }
            set { _fileRead = value; }
        }

        public string FileReadDesc
        {
            get { return _fileReadDesc; }
            set { _fileReadDesc = value; }
        }

        public FILE_WRITE FileWrite
        {
            get { return _fileWrite; }
            set { _fileWrite = value; }
        }

        public string FileWriteDesc
        {
            get { return _fileWriteDesc; }
            set { _fileWriteDesc = value; }
        }

        public WEBINFO WebInfo
        {
            get { return _webInfo; }
            set { _webInfo = value; }
        }

        public string WebInfoCode
        {
            get { return _webInfoCode; }
            set { _webInfoCode = value; }
        }

        public string WebInfoDesc
        {
            get { return _webInfoDesc; }
            set { _webInfoDesc = value; }
        }

        public string OfflineDesc
        {
            get { return _offlineDesc; }
            set { _offlineDesc = value; }
        }

        public WKLicenseExpirationInfo LicenseExpirationInfo
        {
            get { return _wkLicenseExpirationInfo; }
            set { _wkLicenseExpirationInfo = value; }
        }

        public LICENSETYPE LicenseType
        {
            get { return _licenseType; }
            set { _licenseType = value; }
        }
        #endregion

    }

    /// <summary>
    /// Both strings start empty rather than null.
    /// </summary>
    [Serializable()]
    public class WKLicenseExpirationInfo
    {
        private string status = string.Empty;
        private string expiryDate = string.Empty;

        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// A fresh instance formats as "Status = '' - ExpiryDate = ''".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Status = '{0}' - ExpiryDate = '{1}'",
                this.status, this.expiryDate);
        }

    }
}
