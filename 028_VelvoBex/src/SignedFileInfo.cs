using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.IO;

namespace VelvoBex {
    /// <summary>
    /// Read-only description of a file: its kind, its signers and, for timestamped-data files,
    /// every stamp it holds.
    /// </summary>
    public class SignedFileInfo {
        public enum ContentTypes { SignedData, TimestampedData, Unknown, NotCMS };

        public readonly ContentTypes ContentType;
        /// <summary>
        /// Start as empty arrays so NotCMS and Unknown results can be enumerated without null
        /// checks.
        /// </summary>
        public readonly SignatureInfo[] Signatures = new SignatureInfo[] { };
        public readonly TimestampInfo[] Timestamps = new TimestampInfo[] { };

        private SignedFileInfo(byte[] content) {
            try {
                // In caso di firma semplice o multipla.
                if (ASN1DERHelper.IsOID(SecurityIDs.OID_PKCS7_SIGNED_DATA, content, ASN1DERHelper.SequenceFirstTagPosition(content, 0))) {
                    ContentType = ContentTypes.SignedData;
                    SignedCms signedData = new SignedCms();
                    signedData.Decode(content);

                    Signatures = new SignatureInfo[signedData.SignerInfos.Count];
                    int i = 0;
                    foreach (SignerInfo signer in signedData.SignerInfos) {
                        Signatures[i] = new SignatureInfo(signer);
                        i++;
                    }
                }
                // In caso di marcatura temporale.
                else if (ASN1DERHelper.IsOID("1.2.840.113549.1.9.16.1.31", content, ASN1DERHelper.SequenceFirstTagPosition(content, 0))) {
                    ContentType = ContentTypes.TimestampedData;

                    List<TimestampInfo> t = new List<TimestampInfo>();
                    bool ended = false;
                    // Stamps are read by index 1, 2, 3... until ExtractTimeStamp throws
                    // ArgumentException for an index that does not exist.
                    while (!ended) {
                        try {
                            // Any exception other than ArgumentException leaves this loop and is
                            // not the ASN1DERException caught below, so the constructor fails.
                            t.Add(new TimestampInfo(TimeStamper.ExtractTimeStamp(content, t.Count + 1)));
                        } catch (ArgumentException) {
                            ended = true;
                        }
                    }
                    Timestamps = t.ToArray();

                    // The wrapped content may itself be a signed file; its signers are listed as
                    // well.
                    byte[] timestampedContent = TimeStamper.ExtractContent(content);
                    bool isCMS;
                    try {
                        isCMS = ASN1DERHelper.IsOID(SecurityIDs.OID_PKCS7_SIGNED_DATA, timestampedContent, ASN1DERHelper.SequenceFirstTagPosition(timestampedContent, 0));
                    } catch (ASN1DERException) {
                        isCMS = false;
                    }
                    if (isCMS) {
                        SignedCms signedData = new SignedCms();
                        signedData.Decode(timestampedContent);
                        Signatures = new SignatureInfo[signedData.SignerInfos.Count];
                        int i = 0;
                        foreach (SignerInfo signer in signedData.SignerInfos) {
                            Signatures[i] = new SignatureInfo(signer);
                            i++;
                        }
                    }
                }
                // In caso non si tratti di un file firmato, ma di un altro contenuto non specificatamente gestito.
                else {
                    ContentType = ContentTypes.Unknown;
                }
            }
            // In caso non sia un file CMS firmato, o una sua marcatura.
            catch (ASN1DERException) {
                ContentType = ContentTypes.NotCMS;
            }
        }

        /// <summary>
        /// Carica una descrizione di un file firmato cadesCMS/pades-PKCS7 (a partire dal suo contenuto).
        /// </summary>
        /// <param name="content">Contenuto del file firmato</param>
        public static SignedFileInfo Load(byte[] content) {
            return new SignedFileInfo(content);
        }
        /// <summary>
        /// Carica una descrizione di un file firmato cadesCMS/pades-PKCS7 (a partire dal suo percorso su disco).
        /// </summary>
        /// <param name="filePath">Percorso su disco del file firmato</param>
        public static SignedFileInfo Load(string filePath) {
            return new SignedFileInfo(File.ReadAllBytes(filePath));
        }
        /// <summary>
        /// Controlla se il file è firmato da una firma emessa con il certificato indicato tramite thumbprint.
        /// </summary>
        /// <param name="certificateThumbprint">thumbprint del certificato interessato</param>
        /// <returns>true se il file è firmato da una firma emessa con il certificato indicato tramite thumbprint.</returns>
        public bool IsAlreadySignedBy(string certificateThumbprint) {
            foreach (SignatureInfo s in Signatures) {
                // Exact, case-sensitive match against X509Certificate2.Thumbprint, which is
                // upper-case hex.
                if (s.CertificateThumbprint.Equals(certificateThumbprint)) {
                    return true;
                }
            }
            return false;
        }
    }
}
