using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace VelvoBex
{
    /// <summary>
    /// Consente di effettuare rapidamente le operazioni di firma, verifica e timestamp su standard CADES (versioni baseline .ETSI.CADES.detached).
    /// </summary>
    public static class CadesSigner
    {

        #region OIDs
        /// <summary>
        /// OID (Object IDentifier) dell'attributo SigningCertificateV2 come da specifiche ETSI: 1.2.840.113549.1.9.16.2.47
        /// </summary>
        private const string szOID_SIGNING_CERTIFICATE_V2 = "1.2.840.113549.1.9.16.2.47";
        /// <summary>
        /// OID (Object IDentifier) dell'attributo SigningTime di PKCS9: 1.2.840.113549.1.9.5
        /// </summary>
        private const string szOID_SIGNING_TIME = "1.2.840.113549.1.9.5";
        /// <summary>
        /// OID (Object IDentifier) dell'attributo SignatureTimeStamp: 1.2.840.113549.1.9.16.2.14
        /// </summary>
        private const string szOID_RFC3161_TIMESTAMP = "1.2.840.113549.1.9.16.2.14";
        /// <summary>
        /// OID (Object IDentifier) dell'algoritmo di digest SHA256: 2.16.840.1.101.3.4.2.1
        /// </summary>
        private const string SHA256_DIGEST_ALGORITHM_OID = "2.16.840.1.101.3.4.2.1";
        #endregion

        #region Utilities

        /// <summary>
        /// Only the two universal tags the rebuild in SignerTimeStamp writes by name. SET (0x31)
        /// and the context tags are written as literals.
        /// </summary>
        private static class ASN1
        {
            public const byte SEQUENCE_DER = 0x30;
            public const byte OCTET_STRING_DER = 0x04;
        }

        #region ChooseCertificate

        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente.
        /// </summary>
        /// <returns>Thumbprint del certificato scelto o NULL se è stato annullato.</returns>
        public static string ChooseCertificate()
        {
            return ChooseCertificate(IntPtr.Zero);
        }
        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente.
        /// </summary>
        /// <param name="hWndParent">Handle (HWND) della Form (o altra UI) da cui provoca la dialog (consente il blocco).</param>
        /// <returns>Thumbprint del certificato scelto o NULL se è stato annullato.</returns>
        public static string ChooseCertificate(IntPtr hWndParent)
        {
            bool noValidCertificateFound;
            return ChooseCertificate(out noValidCertificateFound, hWndParent);
        }
        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente.
        /// </summary>
        /// <param name="noValidCertificateFound">True se non sono stati trovati certificati di sottoscrizione validi (Implica la restituzione di NULL).</param>
        /// <returns>Thumbprint del certificato scelto o NULL se è stato annullato.</returns>
        public static string ChooseCertificate(out bool noValidCertificateFound)
        {
            return ChooseCertificate(out noValidCertificateFound, IntPtr.Zero);
        }
        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente.
        /// </summary>
        /// <param name="noValidCertificateFound">True se non sono stati trovati certificati di sottoscrizione validi (Implica la restituzione di NULL).</param>
        /// <param name="hWndParent">Handle (HWND) della Form (o altra UI) da cui provoca la dialog (consente il blocco).</param>
        /// <returns>Thumbprint del certificato scelto o NULL se è stato annullato.</returns>
        public static string ChooseCertificate(out bool noValidCertificateFound, IntPtr hWndParent)
        {
            // The dialog's certificate is reduced to its thumbprint, which Sign(byte[], string)
            // later looks up in the CurrentUser\My store.
            X509Certificate2 certificate = CertHelper.ChooseCertificate(out noValidCertificateFound, hWndParent);

            if (certificate == null)
            {
                return null;
            }

            return certificate.Thumbprint;
        }
        #endregion

        #region CmsSigner
        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente e restituisce il relativo CmsSigner pronto ad uso di firma.
        /// </summary>
        /// <returns>CmsSigner del certificato scelto o NULL se è stato annullato.</returns>
        public static CmsSigner BuildCmsSigner()
        {
            bool noValidCertificateFound;
            return BuildCmsSigner(out noValidCertificateFound, IntPtr.Zero);
        }
        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente e restituisce il relativo CmsSigner pronto ad uso di firma.
        /// </summary>
        /// <param name="hWndParent">Handle (HWND) della Form (o altra UI) da cui provoca la dialog (consente il blocco).</param>
        /// <returns>CmsSigner del certificato scelto o NULL se è stato annullato.</returns>
        public static CmsSigner BuildCmsSigner(IntPtr hWndParent)
        {
            bool noValidCertificateFound;
            return BuildCmsSigner(out noValidCertificateFound, hWndParent);
        }
        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente e restituisce il relativo CmsSigner pronto ad uso di firma.
        /// </summary>
        /// <param name="noValidCertificateFound">True se non sono stati trovati certificati di sottoscrizione validi (Implica la restituzione di NULL).</param>
        /// <returns>CmsSigner del certificato scelto o NULL se è stato annullato.</returns>
        public static CmsSigner BuildCmsSigner(out bool noValidCertificateFound)
        {
            return BuildCmsSigner(out noValidCertificateFound, IntPtr.Zero);
        }
        /// <summary>
        /// Visualizza la Dialog dei Certificati per l'utente e restituisce il relativo CmsSigner pronto ad uso di firma.
        /// </summary>
        /// <param name="noValidCertificateFound">True se non sono stati trovati certificati di sottoscrizione validi (Implica la restituzione di NULL).</param>
        /// <param name="hWndParent">Handle (HWND) della Form (o altra UI) da cui provoca la dialog (consente il blocco).</param>
        /// <returns>CmsSigner del certificato scelto o NULL se è stato annullato.</returns>
        public static CmsSigner BuildCmsSigner(out bool noValidCertificateFound, IntPtr hWndParent)
        {
            X509Certificate2 certificate;
            // Keeps showing the dialog until a hardware-backed certificate is picked or the user
            // cancels. Cancelling returns null with noValidCertificateFound set by CertHelper.
            while (true)
            {
                certificate = CertHelper.ChooseCertificate(out noValidCertificateFound, hWndParent);

                if (certificate == null)
                {
                    return null;
                }

                if (CertHelper.IsHardwareCertificate(certificate))
                {
                    break;
                }

                System.Windows.Forms.MessageBox.Show("Non è possibile effettuare la firma elettronica con un certificato non proveniente da un dispositivo hardware.");
            }

            // IssuerAndSerialNumber gives SignerInfo version 1. Verify reads SignerInfos without
            // depending on this.
            CmsSigner cmsSigner = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, certificate);
            // Only the signer's own certificate goes into the CMS, not its chain.
            cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;
            cmsSigner.DigestAlgorithm = new Oid(SHA256_DIGEST_ALGORITHM_OID);
            // A signing-time attribute is required. Verify rejects any SignerInfo without one.
            cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime());

            Oid oid = new Oid(szOID_SIGNING_CERTIFICATE_V2);
            // The SHA-256 of the DER certificate is the only field written into
            // SigningCertificateV2. Verify recomputes it from signerInfo.Certificate and compares.
            byte[] certificateHashValue = new SHA256Managed().ComputeHash(cmsSigner.Certificate.RawData);
            List<byte> bytes = new List<byte>();
            // Three nested SEQUENCEs and an OCTET STRING with single-byte short-form lengths. With
            // a 32-byte hash the header is 30 26 30 24 30 22 04 20, which is 40 bytes in total.
            // This only works while each length stays at or below 127. The hash algorithm is left
            // out, so SHA-256 is implied.
            bytes.AddRange(new byte[] { ASN1.SEQUENCE_DER, BitConverter.GetBytes(certificateHashValue.Length + 6)[0], ASN1.SEQUENCE_DER, BitConverter.GetBytes(certificateHashValue.Length + 4)[0], ASN1.SEQUENCE_DER, BitConverter.GetBytes(certificateHashValue.Length + 2)[0], ASN1.OCTET_STRING_DER, BitConverter.GetBytes(certificateHashValue.Length)[0] });
            bytes.AddRange(certificateHashValue);

            AsnEncodedData signingCertificateValues = new AsnEncodedData(oid, bytes.ToArray());

            // AsnEncodedData is added as a raw signed attribute, so these bytes are covered by the
            // signature.
            cmsSigner.SignedAttributes.Add(signingCertificateValues);

            return cmsSigner;
        }
        #endregion

        #region Sign
        /// <summary>
        /// Effettua la firma elettronica di un contenuto passato come Array di Byte (content).
        /// </summary>
        /// <param name="content">Contenuto da firmare.</param>
        /// <param name="thumbprint">Thumbprint del certificato espresso in esadecimale.</param>
        /// <returns>Se dataToBeSigned è encoded in DER ed è un FileSignatureInfo restituisce
        /// un Array di Byte representativo dell'oggetto SignedInfo con il contenuto non firmato (MimeType: FileSignatureInfo), altrimenti 
        /// un Array di Byte representativo del file P7M.</returns>
        public static byte[] Sign(byte[] content, string thumbprint)
        {
            //Carico lo store dei certificati utente
            X509Store certificateStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // Read-only is enough because the store is only searched, never modified.
            certificateStore.Open(OpenFlags.ReadOnly);

            X509Certificate2 certificate = null;

            //Cerco il certificato corrispondente al Thumbprint passato
            if (!string.IsNullOrEmpty(thumbprint))
            {
                // The last argument false lets expired or otherwise invalid certificates match.
                // Validity is checked at verification time, not here.
                X509Certificate2Collection certificateFound = certificateStore.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);

                if (certificateFound.Count > 0)
                {
                    certificate = certificateFound[0];
                }
            }

            // A null or empty thumbprint and a thumbprint that matches nothing both end up here.
            if (certificate == null)
            {
                throw new Exception("Certificato non trovato.");
            }

            CmsSigner cmsSigner = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, certificate);

            // The hardware check runs before any signed attributes are built, so a software key
            // never reaches ComputeHash or ComputeSignature.
            if (!CertHelper.IsHardwareCertificate(certificate))
            {
                throw new Exception("Non è possibile effettuare la firma elettronica con un certificato non proveniente da un dispositivo hardware.");
            }

            cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;
            cmsSigner.DigestAlgorithm = new Oid(SHA256_DIGEST_ALGORITHM_OID);
            cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime());

            Oid oid = new Oid(szOID_SIGNING_CERTIFICATE_V2);
            // This must hash the same certificate passed to CmsSigner, or Verify will report that
            // SigningCertificateV2 does not match.
            byte[] certificateHashValue = new SHA256Managed().ComputeHash(certificate.RawData);
            List<byte> bytes = new List<byte>();
            bytes.AddRange(new byte[] { ASN1.SEQUENCE_DER, BitConverter.GetBytes(certificateHashValue.Length + 6)[0], ASN1.SEQUENCE_DER, BitConverter.GetBytes(certificateHashValue.Length + 4)[0], ASN1.SEQUENCE_DER, BitConverter.GetBytes(certificateHashValue.Length + 2)[0], ASN1.OCTET_STRING_DER, BitConverter.GetBytes(certificateHashValue.Length)[0] });
            bytes.AddRange(certificateHashValue);

            AsnEncodedData signingCertificateValues = new AsnEncodedData(oid, bytes.ToArray());

            cmsSigner.SignedAttributes.Add(signingCertificateValues);

            return Sign(content, cmsSigner);
        }

        /// <summary>
        /// Effettua la firma elettronica di un contenuto passato come Array di Byte (content).
        /// </summary>
        /// <param name="content">Contenuto da firmare.</param>
        /// <param name="cmsSigner">Certificato da utilizzare per la firma.</param>
        /// <returns>Se dataToBeSigned è encoded in DER ed è un FileSignatureInfo restituisce
        /// un Array di Byte representativo dell'oggetto SignedInfo con il contenuto non firmato (MimeType: FileSignatureInfo), altrimenti 
        /// un Array di Byte representativo del file P7M.</returns>
        public static byte[] Sign(byte[] content, CmsSigner cmsSigner)
        {
            // A no-op logger by default, so the catch below can call Log unconditionally.
            Action<string> Log = delegate (string s) { return; };
            if (CertHelper.LogEnabled)
            {
                // The log file is relative to the current working directory, not the assembly
                // folder.
                Log = delegate (string s) { File.AppendAllText(".\\VelvoBex.log", DateTime.Now.ToString() + " " + s + "\r\n"); };
            }

            SignedCms signedCms;
            // An existing signature file is decoded and countersigned in parallel:
            // ComputeSignature adds a new SignerInfo next to the existing ones. Any other content
            // is wrapped as new attached content.
            if (SignedFileInfo.Load(content).ContentType == SignedFileInfo.ContentTypes.SignedData)
            {
                signedCms = new SignedCms(SubjectIdentifierType.IssuerAndSerialNumber);
                signedCms.Decode(content);
            }
            else
            {
                // detached = false embeds the content in the P7M, so ExtractContent can return it
                // later.
                signedCms = new SignedCms(SubjectIdentifierType.IssuerAndSerialNumber, new ContentInfo(content), false);
            }

            try
            {
                // silent = false allows the platform to show a PIN or key-access prompt for the
                // hardware token.
                signedCms.ComputeSignature(cmsSigner, false);
            }
            catch (CryptographicException ex)
            {
                if (CertHelper.LogEnabled)
                {
                    StringBuilder eccInformation = new StringBuilder();

                    for (Exception e = ex; e != null; e = e.InnerException)
                    {
                        eccInformation.AppendLine(string.Format("{0}: {1}", e.GetType(), e.Message));
                    }

                    Log("Errore nella funzione di Sign:");
                    Log(eccInformation.ToString());
                }

                // Signing failures, including a cancelled PIN prompt, return null instead of
                // throwing. Callers must check for null.
                return null;
            }

            return signedCms.Encode();
        }


        /// <summary>
        /// Effettua la firma elettronica del contenuto di un file.
        /// </summary>
        /// <param name="filePath">Percorso del file da firmare.</param>
        /// <param name="thumbprint">Thumbprint del certificato espresso in esadecimale.</param>
        /// <returns>Se il file contiene un dataToBeSigned encoded in DER ed è un FileSignatureInfo restituisce
        /// un Array di Byte representativo dell'oggetto SignedInfo con il contenuto non firmato (MimeType: FileSignatureInfo), altrimenti 
        /// un Array di Byte representativo del file P7M.</returns>
        public static byte[] Sign(string filePath, string thumbprint)
        {
            return Sign(File.ReadAllBytes(filePath), thumbprint);
        }
        /// <summary>
        /// Effettua la firma elettronica del contenuto di un file.
        /// </summary>
        /// <param name="filePath">Percorso del file da firmare.</param>
        /// <param name="cmsSigner">Certificato da utilizzare per la firma.</param>
        /// <returns>Se il file contiene un dataToBeSigned encoded in DER ed è un FileSignatureInfo restituisce
        /// un Array di Byte representativo dell'oggetto SignedInfo con il contenuto non firmato (MimeType: FileSignatureInfo), altrimenti 
        /// un Array di Byte representativo del file P7M.</returns>
        public static byte[] Sign(string filePath, CmsSigner cmsSigner)
        {
            return Sign(File.ReadAllBytes(filePath), cmsSigner);
        }
        #endregion

        #region Verify
        /// <summary>
        /// Verifica di validità di una firma elettronica, dato il contenuto firmato come Array di Byte.
        /// </summary>
        /// <param name="content">Contenuto contenente la firma.</param>

        public static void Verify(byte[] content, CertHelper.CLRVerification clrMode, DateTime verificationTime, string cnipaFilePath)
        {
            try
            {
                SignedCms signedCms = new SignedCms();
                // Decode parses the structure but does not check any signature.
                signedCms.Decode(content);

                // Si verifica la correttezza della firma contestualmente alla conformità all'algoritmo
                signedCms.CheckSignature(true);

                // The 1-based index of the SignerInfo being checked. It is used in error messages
                // and to find the matching SignerInfo bytes in content for the timestamp check.
                int iSinger = 0;

                foreach (SignerInfo signerInfo in signedCms.SignerInfos)
                {
                    iSinger++;

                    try
                    {
                        //
                        // Verifica (1/2): L'algoritmo di Hashing dell'impronta del contenuto deve essere quello atteso (SHA256)
                        // 
                        if (signerInfo.DigestAlgorithm.Value != SHA256_DIGEST_ALGORITHM_OID)
                        {
                            // Only SHA-256 content digests are accepted, matching what
                            // BuildCmsSigner and Sign set.
                            throw new CryptographicException("Digest algorithm non sha256.");
                        }

                        //
                        // Verifica (2/2): Oltre agli attributi della firma obbligatori, necessita della presenza di
                        //                 questi due
                        //
                        //  a. Attributo Data/Ora firma
                        //  b. Attributo SigningCertificateV2 -> Questo per verificare che sia stato utilizzato un
                        //     certificato esatto ed “integro” durante la generazione della firma.
                        //
                        bool signingTimeFound = false;
                        bool signingCertificateV2Found = false;

                        foreach (CryptographicAttributeObject cao in signerInfo.SignedAttributes)
                        {
                            switch (cao.Oid.Value)
                            {
                                case szOID_SIGNING_TIME:
                                    signingTimeFound = true;

                                    // Exactly one value is allowed, and it must decode as
                                    // Pkcs9SigningTime.
                                    if (cao.Values.Count != 1 || !(cao.Values[0] is Pkcs9SigningTime))
                                    {
                                        throw new CryptographicException("Attributo SigningTime malformato.");
                                    }

                                    break;

                                case szOID_SIGNING_CERTIFICATE_V2:
                                    signingCertificateV2Found = true;

                                    if (cao.Values.Count != 1)
                                    {
                                        throw new CryptographicException("Attributo SigningCertificateV2 malformato.");
                                    }

                                    byte[] signingCertificateV2Data = cao.Values[0].RawData;

                                    int signingCertificateV2PosHashAlgorithmOID;

                                    byte[] signingCertificateV2HashValue;
                                    try
                                    {
                                        // Descends three SEQUENCE levels to reach the OCTET STRING
                                        // holding the hash. This matches the layout written by
                                        // Sign, which has no hash algorithm field before the hash.
                                        // An attribute that includes one would land on the wrong
                                        // tag.
                                        signingCertificateV2PosHashAlgorithmOID = ASN1DERHelper.SequenceFirstTagPosition(signingCertificateV2Data, ASN1DERHelper.SequenceFirstTagPosition(signingCertificateV2Data, ASN1DERHelper.SequenceFirstTagPosition(signingCertificateV2Data, 0)));
                                        signingCertificateV2HashValue = ASN1DERHelper.TagValue(signingCertificateV2Data, signingCertificateV2PosHashAlgorithmOID);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any parse failure, including an out-of-range index, is
                                        // reported as a malformed attribute so the per-signer
                                        // wrapper below adds the signer number.
                                        throw new CryptographicException("Attributo SigningCertificateV2 malformato.", ex);
                                    }

                                    SHA256Managed certificateHashValueAlgorithm = new SHA256Managed();
                                    byte[] certificateHashValue = certificateHashValueAlgorithm.ComputeHash(signerInfo.Certificate.RawData);

                                    // The certificate carried in the CMS must hash to the value
                                    // fixed in the signed attributes. This ties the certificate to
                                    // the signature.
                                    if (!ASN1DERHelper.Equals(signingCertificateV2HashValue, certificateHashValue))
                                    {
                                        throw new CryptographicException("Attributo SigningCertificateV2 non corrispondente al certificato utilizzato per la firma.");
                                    }

                                    break;
                            }
                        }

                        // Both attributes are mandatory. They are checked after the loop so that
                        // their order among the signed attributes does not matter.
                        if (!signingTimeFound)
                        {
                            throw new CryptographicException("Attributo SigningTime non presente.");
                        }
                        if (!signingCertificateV2Found)
                        {
                            throw new CryptographicException("Attributo SigningCertificateV2 non presente.");
                        }

                        //
                        // Verifica (3/3): Il controllo di Validità del Certificato alla data della verifica deve avvenire
                        //                 per tramite del controllo della correttezza della firma del certificato,
                        //                 della data di emissione, compatibilità con l’utilizzo e verifica della presenza 
                        //                 sulla CRL.
                        //
                        CertHelper.IsSignerCertificate(signerInfo.Certificate);
                        // Revocation is only checked online when the caller asks for it. Otherwise
                        // NoCheck is used. verificationTime sets the date the certificate must be
                        // valid at.
                        CertHelper.VerifyCertificate(signerInfo.Certificate, clrMode == CertHelper.CLRVerification.OnLine ? X509RevocationMode.Online : X509RevocationMode.NoCheck, verificationTime, cnipaFilePath);

                        //
                        // Verifica (4/4): L’eventuale presenza della marca temporale nell’attributo unsignedAttrs di
                        //                 tipo unsignedAttrValue con OID identificativo intestazione 
                        //                 “1.2.840.113549.1.9.16.2.14” va verificata come ulteriore controllo.
                        //
                        foreach (CryptographicAttributeObject cao in signerInfo.UnsignedAttributes)
                        {
                            // Only RFC 3161 signature timestamps are checked. Other unsigned
                            // attributes are ignored.
                            if (cao.Oid.Value != szOID_RFC3161_TIMESTAMP)
                            {
                                continue;
                            }

                            try
                            {
                                if (cao.Values.Count != 1)
                                {
                                    throw new CryptographicException();
                                }

                                // ContentInfo SEQUENCE, then the contentType OID, then [0] holding
                                // SignedData. The timestamp covers the raw SignatureValue bytes,
                                // so they are located by hand in content.
                                int signatureValueTagPosition = ASN1DERHelper.ContextSpecificFirstTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, 0)), 0);

                                if (signatureValueTagPosition == -1)
                                {
                                    throw new Exception("CMS senza contenuto.");
                                }

                                // Inside SignedData, this skips version, digestAlgorithms and
                                // encapContentInfo to land on the optional certificates [0], crls
                                // [1], or the signerInfos SET.
                                signatureValueTagPosition = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, signatureValueTagPosition))));

                                if (ASN1DERHelper.ContextSpecificFirstTagPosition(content, signatureValueTagPosition, 0) != -1)
                                {
                                    signatureValueTagPosition = ASN1DERHelper.NextTagPosition(content, signatureValueTagPosition);

                                }
                                if (ASN1DERHelper.ContextSpecificFirstTagPosition(content, signatureValueTagPosition, 1) != -1)
                                {
                                    signatureValueTagPosition = ASN1DERHelper.NextTagPosition(content, signatureValueTagPosition);
                                }

                                signatureValueTagPosition = ASN1DERHelper.SetFirstTagPosition(content, signatureValueTagPosition);
                                // Steps to the SignerInfo with the same index as the one SignedCms
                                // is enumerating. This assumes SignerInfos keeps the encoded
                                // order.
                                for (int i = 1; i < iSinger; i++)
                                {
                                    signatureValueTagPosition = ASN1DERHelper.NextTagPosition(content, signatureValueTagPosition);
                                }
                                // Inside SignerInfo, this skips version, sid and digestAlgorithm
                                // to land on the optional signedAttrs [0] or on
                                // signatureAlgorithm.
                                signatureValueTagPosition = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, signatureValueTagPosition))));

                                if (ASN1DERHelper.ContextSpecificFirstTagPosition(content, signatureValueTagPosition, 0) != -1)
                                {
                                    signatureValueTagPosition = ASN1DERHelper.NextTagPosition(content, signatureValueTagPosition);
                                }

                                // The tag after signatureAlgorithm must be the signature OCTET
                                // STRING.
                                int signatureValuePosition = ASN1DERHelper.NextTagPosition(content, signatureValueTagPosition);

                                if (content[signatureValuePosition] != ASN1.OCTET_STRING_DER)
                                {
                                    throw new Exception("Atteso un SignatureValue alla posizione: " + signatureValuePosition + " del CMS.");
                                }

                                // The timestamp token is checked against the signature bytes it
                                // was issued for, using the same revocation mode and date.
                                TimeStamper.VerifyTimeStamp(ASN1DERHelper.TagValue(content, signatureValuePosition), cao.Values[0].RawData, clrMode, verificationTime, cnipaFilePath);
                            }
                            catch (Exception ex)
                            {
                                // Any failure in locating or verifying the timestamp becomes a
                                // CryptographicException, so the outer catch reports it as a
                                // verification failure.
                                throw new CryptographicException("Attributo della marca temporale mal formato.", ex);
                            }
                        }
                    }
                    catch (CryptographicException ex)
                    {
                        // The message carries the 1-based number of the failing signer.
                        // Verification stops at the first signer that fails.
                        throw new CryptographicException("Verifica non riuscita per la firma N." + iSinger + ".", ex);
                    }
                }
            }
            catch (CryptographicException ex)
            {
                // Every cryptographic failure reaches callers as VerificationFailedException.
                // Other exception types propagate unchanged.
                throw new VerificationFailedException("Verifica fallita.", ex);
            }
        }

        /// <summary>
        /// Verifica di validità di una firma elettronica del contenuto di un file.
        /// </summary>
        /// <param name="filePath">Percorso del file del file contenente la firma.</param>
        public static void Verify(string filePath, CertHelper.CLRVerification clrMode, DateTime verificationTime, string cnipaFilePath)
        {
            Verify(File.ReadAllBytes(filePath), clrMode, verificationTime, cnipaFilePath);
        }
        #endregion

        #region Extraction Functions (Certificate/Content)
        /// <summary>
        /// Estrae il contenuto firmato dell'Array di Byte content (Se la firma non è detached).
        /// </summary>
        /// <param name="content">Array di Byte representativo del file P7M o di una SignedInfo FileSignatureInfo.</param>
        /// <returns>Precedente Contenuto firmato prima che venisse effettuata la firma.</returns>
        public static byte[] ExtractContent(byte[] content)
        {
            SignedCms signedCms = new SignedCms();
            signedCms.Decode(content);

            // A detached signature holds no content, so this throws instead of returning an empty
            // array.
            if (signedCms.Detached)
            {
                throw new ArgumentException("Non è possibile estrarre il contenuto da un file di firma.");
            }

            return signedCms.ContentInfo.Content;
        }

        /// <summary>
        /// Estrae il contenuto firmato del file salvato in filePath (Se la firma non è detached).
        /// </summary>
        /// <param name="filePath">Percorso del file.</param>
        /// <returns>Precedente Contenuto firmato prima che venisse effettuata la firma.</returns>
        public static byte[] ExtractContent(string filePath)
        {
            return ExtractContent(File.ReadAllBytes(filePath));
        }

        /// <summary>
        /// Estrae il certificato di firma dell'Array di Byte content.
        /// </summary>
        /// <param name="content">Array di Byte representativo del file P7M o di una SignedInfo FileSignatureInfo.</param>
        /// <param name="signerNumber">Numero del Signer.</param>
        /// <returns>Certificato di Firma.</returns>
        public static byte[] ExtractCertificate(byte[] content, int signerNumber = 1)
        {
            SignedCms signedCms = new SignedCms();
            signedCms.Decode(content);

            // signerNumber is 1-based, matching the numbering in Verify's messages.
            if (signerNumber < 1 || signerNumber > signedCms.SignerInfos.Count)
            {
                throw new ArgumentOutOfRangeException("signerNumber", "Non presente.");
            }

            // Exported as DER X.509 bytes.
            return signedCms.SignerInfos[signerNumber - 1].Certificate.Export(X509ContentType.Cert);
        }

        /// <summary>
        /// Estrae il certificato di firma del file salvato in filePath.
        /// </summary>
        /// <param name="filePath">Percorso del file.</param>
        /// <returns>Certificato di Firma.</returns>
        public static byte[] ExtractCertificate(string filePath, int signerNumber = 1)
        {
            return ExtractCertificate(File.ReadAllBytes(filePath), signerNumber);
        }
        #endregion

        #region TimeStamp

        /// <summary>
        /// Effettua il sign time stamping dell'Array di Byte passato.
        /// </summary>
        /// <param name="content">Contenuto da marcare temporalmente.</param>
        /// <param name="signerNumber">Numero del firmatario da marcare temporalmente.</param>
        /// <param name="serverURL">URL del servizio TSA utilizzato per la marcatura temporale.</param>
        /// <param name="userName">Username di autenticazione al servizio (Basic Authorization).</param>
        /// <param name="passWord">Password di autenticazione al servizio (Basic Authorization).</param>
        /// <returns>Contenuto firmato con la firma marcata temporalmente.</returns>
        public static byte[] SignerTimeStamp(byte[] content, int signerNumber, string serverURL, string userName, string passWord)
        {
            SignedCms signedCms = new SignedCms();

            signedCms.Decode(content);

            // Si verifica la correttezza della firma contestualmente alla conformità all'algoritmo
            signedCms.CheckSignature(true);

            if (signerNumber < 1 || signerNumber > signedCms.SignerInfos.Count)
            {
                throw new ArgumentOutOfRangeException("signerNumber", "Non valido.");
            }



            // A signer is timestamped at most once. The rebuild below always appends a new
            // attribute.
            foreach (CryptographicAttributeObject cao in signedCms.SignerInfos[signerNumber - 1].UnsignedAttributes)
            {
                if (cao.Oid.Value == szOID_RFC3161_TIMESTAMP)
                {
                    throw new ArgumentException("Firma già marcata temporalmente.", "signerNumber");
                }
            }

            // Position of the [0] content wrapper that follows the ContentInfo contentType.
            int signedDataTag = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, 0));

            int signatureValueTag = ASN1DERHelper.ContextSpecificFirstTagPosition(content, signedDataTag, 0);

            if (signatureValueTag == -1)
            {
                throw new ArgumentException("CMS senza contenuto.", "content");
            }

            // sequenceTag is the SignedData SEQUENCE. Its length header is rewritten further down.
            int sequenceTag = signatureValueTag;

            // Skips version, digestAlgorithms and encapContentInfo, as in Verify.
            signatureValueTag = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, sequenceTag))));

            if (ASN1DERHelper.ContextSpecificFirstTagPosition(content, signatureValueTag, 0) != -1)
            {
                signatureValueTag = ASN1DERHelper.NextTagPosition(content, signatureValueTag);

            }
            if (ASN1DERHelper.ContextSpecificFirstTagPosition(content, signatureValueTag, 1) != -1)
            {
                signatureValueTag = ASN1DERHelper.NextTagPosition(content, signatureValueTag);
            }

            // setTag is the signerInfos SET. Its length also has to grow.
            int setTag = signatureValueTag;

            int signerInfoTag = ASN1DERHelper.SetFirstTagPosition(content, setTag);
            // Moves to the requested SignerInfo. signerNumber has already been range-checked
            // against the decoded count.
            for (int i = 1; i < signerNumber; i++)
            {
                signerInfoTag = ASN1DERHelper.NextTagPosition(content, signerInfoTag);
            }

            // Inside SignerInfo, this skips version, sid and digestAlgorithm.
            signatureValueTag = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, signerInfoTag))));

            if (ASN1DERHelper.ContextSpecificFirstTagPosition(content, signatureValueTag, 0) != -1)
            {
                signatureValueTag = ASN1DERHelper.NextTagPosition(content, signatureValueTag);
            }

            int signatureValuePosition = ASN1DERHelper.NextTagPosition(content, signatureValueTag);

            if (content[signatureValuePosition] != ASN1.OCTET_STRING_DER)
            {
                throw new ArgumentException("Atteso un SignatureValue alla posizione: " + signatureValuePosition + ".", "content");
            }

            // The TSA is asked to stamp the raw signature bytes without the OCTET STRING header,
            // which is the same input Verify passes to VerifyTimeStamp.
            byte[] timeStamp = TimeStamper.GetTimeStamp(ASN1DERHelper.TagValue(content, signatureValuePosition), serverURL, userName, passWord);
            // nextTag is either the existing unsignedAttrs [1] or -1 when the signature is the
            // last field of the data.
            int nextTag = ASN1DERHelper.NextTagPosition(content, signatureValuePosition);

            using (MemoryStream sign = new MemoryStream())
            {
                byte[] timeStampValueDERLenght = ASN1DERHelper.DerValueLength(timeStamp.Length);
                byte[] attributeIDDER = CryptoConfig.EncodeOID(szOID_RFC3161_TIMESTAMP);

                // The Attribute SEQUENCE value is the OID, a SET tag byte, the SET length and the
                // token. The token is placed directly as the SET's only value.
                int unsignedAttrDERLenght = attributeIDDER.Length + 1 + timeStampValueDERLenght.Length + timeStamp.Length;
                byte[] unsignedAttrValueDERLenght = ASN1DERHelper.DerValueLength(unsignedAttrDERLenght);

                // Adds the SEQUENCE tag and its length octets. From here on, unsignedAttrDERLenght
                // is the number of bytes the new data adds to every enclosing tag.
                unsignedAttrDERLenght += 1 + unsignedAttrValueDERLenght.Length;

                // Default when an existing [1] uses indefinite length: the 0x80 header is kept and
                // nothing grows at this level.
                byte[] signerInfoUnsignedAttribute = new byte[] { 0x80 };
                // No existing [1]: a new [1] header is created, and its tag and length bytes add
                // to the growth.
                if (nextTag == -1 || ASN1DERHelper.ContextSpecificFirstTagPosition(content, nextTag, 1) == -1)
                {
                    signerInfoUnsignedAttribute = ASN1DERHelper.DerValueLength(unsignedAttrDERLenght);
                    unsignedAttrDERLenght += 1 + signerInfoUnsignedAttribute.Length;
                }
                else
                {
                    if (content[nextTag + 1] != 0x80)
                    {
                        // An existing definite-length [1] gets a new length. If the number of
                        // length bytes changes, for example from 0x81 xx to 0x82 xx xx, the
                        // difference is also added to the growth.
                        signerInfoUnsignedAttribute = ASN1DERHelper.DerValueLength(ASN1DERHelper.TagValueLenght(content, nextTag) + unsignedAttrDERLenght);
                        unsignedAttrDERLenght += signerInfoUnsignedAttribute.Length - ASN1DERHelper.TagValueLenghtBytesCount(content, nextTag);
                    }
                }


                // Each enclosing header, from SignerInfo outward to ContentInfo, is re-encoded
                // with the accumulated growth. An indefinite-length header (0x80) is kept as is
                // and adds nothing. The order matters: each level must include the header size
                // changes of the levels inside it.
                byte[] signerInfoDERLenght = new byte[] { 0x80 };
                if (content[signerInfoTag + 1] != 0x80)
                {
                    signerInfoDERLenght = ASN1DERHelper.DerValueLength(ASN1DERHelper.TagValueLenght(content, signerInfoTag) + unsignedAttrDERLenght);
                    unsignedAttrDERLenght += signerInfoDERLenght.Length - ASN1DERHelper.TagValueLenghtBytesCount(content, signerInfoTag);
                }

                byte[] setDERLenght = new byte[] { 0x80 };
                if (content[setTag + 1] != 0x80)
                {
                    setDERLenght = ASN1DERHelper.DerValueLength(ASN1DERHelper.TagValueLenght(content, setTag) + unsignedAttrDERLenght);
                    unsignedAttrDERLenght += setDERLenght.Length - ASN1DERHelper.TagValueLenghtBytesCount(content, setTag);
                }

                byte[] sequenceDERLenght = new byte[] { 0x80 };
                if (content[sequenceTag + 1] != 0x80)
                {
                    sequenceDERLenght = ASN1DERHelper.DerValueLength(ASN1DERHelper.TagValueLenght(content, sequenceTag) + unsignedAttrDERLenght);
                    unsignedAttrDERLenght += sequenceDERLenght.Length - ASN1DERHelper.TagValueLenghtBytesCount(content, sequenceTag);
                }

                byte[] ceckDERLenght = new byte[] { 0x80 };
                if (content[signedDataTag + 1] != 0x80)
                {
                    ceckDERLenght = ASN1DERHelper.DerValueLength(ASN1DERHelper.TagValueLenght(content, signedDataTag) + unsignedAttrDERLenght);
                    unsignedAttrDERLenght += ceckDERLenght.Length - ASN1DERHelper.TagValueLenghtBytesCount(content, signedDataTag);
                }

                // ContentInfo's own length header, which is written first.
                byte[] result = new byte[] { 0x80 };
                if (content[signedDataTag + 1] != 0x80)
                {
                    result = ASN1DERHelper.DerValueLength(ASN1DERHelper.TagValueLenght(content, 0) + unsignedAttrDERLenght);
                }

                // ContentInfo

                sign.WriteByte(ASN1.SEQUENCE_DER);
                sign.Write(result, 0, result.Length);

                // ContentType
                sign.Write(content, ASN1DERHelper.TagValueStartPosition(content, 0), signedDataTag - ASN1DERHelper.TagValueStartPosition(content, 0));

                // Content (0xA0)
                sign.WriteByte(0xA0);
                sign.Write(ceckDERLenght, 0, ceckDERLenght.Length);

                // SignedData (Sequence)
                sign.WriteByte(ASN1.SEQUENCE_DER);
                sign.Write(sequenceDERLenght, 0, sequenceDERLenght.Length);

                // version + DigestAlgorithms(Set) + EncapsulatedContentInfo + certificati
                sign.Write(content, ASN1DERHelper.TagValueStartPosition(content, sequenceTag), setTag - ASN1DERHelper.TagValueStartPosition(content, sequenceTag));

                // SignerInfos (Set)
                sign.WriteByte(0x31);
                sign.Write(setDERLenght, 0, setDERLenght.Length);

                // SignerInfo precedenti
                sign.Write(content, ASN1DERHelper.TagValueStartPosition(content, setTag), signerInfoTag - ASN1DERHelper.TagValueStartPosition(content, setTag));

                // SignerInfo (Sequence)
                sign.WriteByte(ASN1.SEQUENCE_DER);
                sign.Write(signerInfoDERLenght, 0, signerInfoDERLenght.Length);

                // SignerInfo Fino all'UnsignedAttr
                sign.Write(content, ASN1DERHelper.TagValueStartPosition(content, signerInfoTag), nextTag != -1 ? nextTag - ASN1DERHelper.TagValueStartPosition(content, signerInfoTag) : ASN1DERHelper.TagValue(content, signerInfoTag).Length);

                sign.WriteByte(0xA1);
                sign.Write(signerInfoUnsignedAttribute, 0, signerInfoUnsignedAttribute.Length);

                // Existing unsigned attributes are kept ahead of the new timestamp attribute.
                if (nextTag != -1 && ASN1DERHelper.ContextSpecificFirstTagPosition(content, nextTag, 1) != -1)
                {
                    byte[] tagValue = ASN1DERHelper.TagValue(content, nextTag);

                    sign.Write(tagValue, 0, tagValue.Length);
                }

                // TimeStamp
                sign.WriteByte(ASN1.SEQUENCE_DER);
                sign.Write(unsignedAttrValueDERLenght, 0, unsignedAttrValueDERLenght.Length);
                sign.Write(attributeIDDER, 0, attributeIDDER.Length);

                sign.WriteByte(0x31);
                sign.Write(timeStampValueDERLenght, 0, timeStampValueDERLenght.Length);
                sign.Write(timeStamp, 0, timeStamp.Length);

                // Copies everything after the modified SignerInfo: later signers and any trailing
                // bytes. Indefinite-length end-of-contents markers of the outer tags are carried
                // over here.
                int lastUsedTagPosition = signerInfoTag + ASN1DERHelper.TagLength(content, signerInfoTag);
                int value = content.Length - lastUsedTagPosition;
                if (value > 0)
                {
                    sign.Write(content, lastUsedTagPosition, value);
                }

                return sign.ToArray();
            }
        }

        /// <summary>
        /// Effettua la marcatura temporale della firma di un file.
        /// </summary>
        /// <param name="content">Contenuto dal marcare temporalmente.</param>
        /// <param name="signerNumber">Numero del firmatario da marcare temporalmente.</param>
        /// <param name="serverURL">URL del servizio TSA utilizzato per la marcatura temporale.</param>
        /// <param name="userName">Username di autenticazione al servizio (Basic Authorization).</param>
        /// <param name="passWord">Password di autenticazione al servizio (Basic Authorization).</param>
        /// <returns>Contenuto del file firmato con la firma marcata temporalmente.</returns>
        public static byte[] SignerTimeStamp(string filePath, int signerNumber, string serverURL, string userName, string passWord)
        {
            return SignerTimeStamp(File.ReadAllBytes(filePath), signerNumber, serverURL, userName, passWord);
        }


        /// <summary>
        /// Estrae il contenuto della marca temporale, se la firma non è stata marcata temporalmente solleva un'eccezione.
        /// </summary>
        /// <param name="content">Firma del quale estrarre la marca temporale.</param>
        /// <param name="signerNumber">Numero del firmatario.</param>
        /// <returns>Contenuto della marca temporale.</returns>
        public static byte[] ExtractSignerTimeStamp(byte[] content, int signerNumber = 1)
        {
            SignedCms signedCms = new SignedCms();
            signedCms.Decode(content);

            if (signerNumber < 1 || signerNumber > signedCms.SignerInfos.Count)
            {
                throw new ArgumentOutOfRangeException("signerNumber", "Non presente.");
            }

            foreach (CryptographicAttributeObject cao in signedCms.SignerInfos[signerNumber - 1].UnsignedAttributes)
            {
                if (cao.Oid.Value == szOID_RFC3161_TIMESTAMP)
                {
                    // Returns the raw DER of the first timestamp value, which is the token as
                    // stored in the attribute.
                    return cao.Values[0].RawData;
                }
            }

            throw new Exception("La firma n." + signerNumber + " non è marcata temporalmente.");
        }
        /// <summary>
        /// Estrae il contenuto della marca temporale, se la firma non è stata marcata temporalmente solleva un'eccezione.
        /// </summary>
        /// <param name="filePath">File con firma del quale estrarre la marca temporale.</param>
        /// <param name="signerNumber">Numero del firmatario.</param>
        /// <returns>Contenuto della marca temporale.</returns>
        public static byte[] ExtractSignerTimeStamp(string filePath, int signerNumber = 1)
        {
            return ExtractSignerTimeStamp(File.ReadAllBytes(filePath), signerNumber);
        }
        #endregion
        #endregion
    }
}
