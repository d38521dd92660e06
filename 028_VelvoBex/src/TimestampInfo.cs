/*
 * Decodes a timestamp token as CMS signed data and reads the first signer's certificate details,
 * then walks the encapsulated TSTInfo content with ASN1DERHelper to pull out its serial number and
 * generation time.
 */
using System;
using System.Text;
using System.Security.Cryptography.Pkcs;
using System.Globalization;

namespace VelvoBex {
    public class TimestampInfo {
        public readonly string DigestAlgorithm;
        public readonly string SubjectName;
        public readonly string IssuerName;
        public readonly DateTime NotBefore;
        public readonly DateTime NotAfter;
        public readonly string SerialNumber;
        public readonly DateTime GeneralizedTime;

        internal TimestampInfo(byte[] data) {
            SignedCms signedData = new SignedCms();
            signedData.Decode(data);

            // Only SignerInfos[0] is read; any other signers are ignored.
            DigestAlgorithm = signedData.SignerInfos[0].DigestAlgorithm.FriendlyName;
            SubjectName = signedData.SignerInfos[0].Certificate.SubjectName.Name;
            IssuerName = signedData.SignerInfos[0].Certificate.IssuerName.Name;
            NotBefore = signedData.SignerInfos[0].Certificate.NotBefore;
            NotAfter = signedData.SignerInfos[0].Certificate.NotAfter;

            byte[] content = signedData.ContentInfo.Content;
            // Starting at the first element inside the TSTInfo sequence (version), three
            // NextTagPosition steps skip version, policy and messageImprint to land on
            // serialNumber.
            int tst_serial = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, 0))));
            // BitConverter.ToString renders the raw value as hyphenated hex, so bytes 01 A2 become
            // "01-A2".
            SerialNumber = BitConverter.ToString(ASN1DERHelper.TagValue(content, tst_serial));

            // genTime is the element right after serialNumber.
            int tst_time = ASN1DERHelper.NextTagPosition(content, tst_serial);
            // A GeneralizedTime with whole seconds, or up to seven fractional digits, and a
            // trailing Z parses.
            GeneralizedTime = DateTime.ParseExact(System.Text.Encoding.ASCII.GetString(ASN1DERHelper.TagValue(content, tst_time)), new string[] { @"yyyyMMddHHmmss\Z", @"yyyyMMddHHmmss.FFFFFFF\Z" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
