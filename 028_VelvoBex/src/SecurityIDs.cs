namespace VelvoBex {
    /// <summary>
    /// "http://technet.microsoft.com/en-us/library/cc962057.aspx" impliedly defined.
    /// "http://msdn.microsoft.com/en-us/library/ms258286.aspx"    explicitly defined.
    /// </summary>
    internal static class SecurityIDs {
        /// <summary>
        /// "szOID_RSA_data"
        /// </summary>
        public const string OID_PKCS7_DATA = "1.2.840.113549.1.7.1";

        /// <summary>
        /// "szOID_RSA_signedData"
        /// </summary>
        public const string OID_PKCS7_SIGNED_DATA = "1.2.840.113549.1.7.2";

        /// <summary>
        /// "szOID_RSA_RSA"
        /// </summary>
        public const string OID_RSA = "1.2.840.113549.1.1.1";

        /// <summary>
        /// "szOID_X957_DSA"
        /// </summary>
        public const string OID_DSA = "1.2.840.10040.4.1";

        /// <summary>
        /// "szOID_ECC_PUBLIC_KEY"
        /// </summary>
        public const string OID_ECDSA = "1.2.840.10045.2.1";

        /// <summary>
        /// "szOID_RSA_contentType"
        /// </summary>
        public const string OID_CONTENT_TYPE = "1.2.840.113549.1.9.3";

        /// <summary>
        /// "szOID_RSA_messageDigest"
        /// </summary>
        public const string OID_MESSAGE_DIGEST = "1.2.840.113549.1.9.4";


        /// <summary>
        /// "szOID_RSA_signingTime"
        /// </summary>
        public const string OID_SIGNING_TIME = "1.2.840.113549.1.9.5";


        //http://oid-info.com/get/1.2.840.113583.1
        public const string OID_ADBE_REVOCATION = "1.2.840.113583.1.1.8";       // RevocationInfo v 1.7
        /// <summary>
        /// Adobe-arc OIDs in the 1.2.840.113583 namespace; the OCSP one is from the PKIX arc.
        /// </summary>
        public const string OID_TSA = "1.2.840.113583.1.1.9.1";                 // id-TSA
        public const string OID_OCSP = "1.3.6.1.5.5.7.48.1";                    // ocsp


        /// <summary>
        /// "szOID_RSA_SMIMEaa_signingCertificate"
        /// </summary>
        public const string OID_AA_SIGNING_CERTIFICATE_V1 = "1.2.840.113549.1.9.16.2.12";

        /// <summary>
        /// "szOID_RSA_SMIMEaa_signingCertificateV2"
        /// </summary>
        public const string OID_AA_SIGNING_CERTIFICATE_V2 = "1.2.840.113549.1.9.16.2.47";

        /// <summary>
        /// "szOID_RSA_SMIMEaa_timeStampToken"
        /// </summary>
        public const string OID_TIME_STAMP_TOKEN = "1.2.840.113549.1.9.16.2.14";

        /// <summary>
        /// "http://oid-info.com/get/2.16.840.1.101.3.4.2.1"
        /// </summary>
        public const string OID_OIWSEC_SHA256 = "2.16.840.1.101.3.4.2.1";

        /// <summary>
        /// "http://oid-info.com/get/2.16.840.1.101.3.4.2.2"
        /// </summary>
        public const string OID_OIWSEC_SHA384 = "2.16.840.1.101.3.4.2.2";

        /// <summary>
        /// "http://oid-info.com/get/2.16.840.1.101.3.4.2.3"
        /// </summary>
        public const string OID_OIWSEC_SHA512 = "2.16.840.1.101.3.4.2.3";

        /// <summary>
        /// "http://msdn.microsoft.com/en-us/library/system.security.cryptography.x509certificates.x509keyusageflags.aspx"
        /// </summary>
        public const string OID_KEY_USAGE = "2.5.29.15";

        /// <summary>
        /// "http://oid-info.com/get/1.2.840.113549.1.1.11"
        /// </summary>
        public const string OID_HASHALG_SHA256RSA = "1.2.840.113549.1.1.11";
    }
}
