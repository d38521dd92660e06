/*
 * Snapshots one CMS signer into read-only fields: certificate identity and validity come straight
 * from the signer's certificate, the signing time from its signed attributes, and an RFC 3161
 * timestamp token, when present, from its unsigned attributes, which TimestampInfo then parses.
 */
using System;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography;

namespace VelvoBex {
    public class SignatureInfo {
        public readonly string CertificateThumbprint;
        public readonly string DigestAlgorithm;
        public readonly string SubjectName;
        public readonly string IssuerName;
        public readonly DateTime NotBefore;
        public readonly DateTime NotAfter;
        public readonly DateTime SigningTime;
        public readonly TimestampInfo TimeStamp;

        internal SignatureInfo(SignerInfo signer) {
            CertificateThumbprint = signer.Certificate.Thumbprint;
            DigestAlgorithm = signer.DigestAlgorithm.FriendlyName;
            SubjectName = signer.Certificate.SubjectName.Name;
            IssuerName = signer.Certificate.IssuerName.Name;
            NotBefore = signer.Certificate.NotBefore;
            NotAfter = signer.Certificate.NotAfter;

            // Attributes are matched by value type rather than OID; if several match, the last one
            // wins, and with none SigningTime stays DateTime.MinValue.
            foreach(CryptographicAttributeObject attribute in signer.SignedAttributes) {
                if (attribute.Values[0] is Pkcs9SigningTime) {
                    SigningTime = ((Pkcs9SigningTime)attribute.Values[0]).SigningTime;
                }
            }

            // Only the timestamp-token OID is used; TimeStamp stays null when the signer has no
            // such unsigned attribute.
            foreach (CryptographicAttributeObject attribute in signer.UnsignedAttributes) {
                if (attribute.Oid.Value == SecurityIDs.OID_TIME_STAMP_TOKEN) {
                    TimeStamp = new TimestampInfo(attribute.Values[0].RawData);
                }
            }
        }
    }
}
