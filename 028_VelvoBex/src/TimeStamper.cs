using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security.Cryptography.Pkcs;
using VelvoBex.Properties;

namespace VelvoBex {
    public static class TimeStamper {
        /// <summary>
        /// Richiede E Verifica la validità del token di marcatura temporale.
        /// </summary>
        /// <param name="content">Risorsa da marcare temporalmente</param>
        /// <returns>Token di marcatura temporale</returns>
        /// <exception cref="VerificationFailedException">Se la marcatura temporale non supera la verifica</exception>
        internal static byte[] GetTimeStamp(byte[] content, string serverURL, string userName, string passWord) {
            // Token Rilasciato se:
            //  PKIStatus in 0 (accepted) oppure
            //                  1 (grantedWithMods)
            //  firma valida oppure NON trusted
            //  hashedMessage è tramite algoritmo SHA-256
            // quando un token è non verificabile, il client deve rigettarlo.
            if (content == null || content.Length == 0) {
                throw new ArgumentException("Contenuto da marcare temporalmente vuoto o non specificato.", "content");
            }

            // hashAlgorithme OID per SHA-256
            byte[] OIDSHA256 = CryptoConfig.EncodeOID(SecurityIDs.OID_OIWSEC_SHA256);



            // Hashing del contenuto da marcare temporalmente.
            // SHA256
            SHA256Managed SHA256 = new SHA256Managed();
            byte[] hashedContent = SHA256.ComputeHash(content);

            // TimeStampToken Request
            // crea l'hashedMessage
            //                              (hashAlgorithmIdentifier SHA-256 30 0d 06 09, hashedMessage SHA-256 04 20, [32byte])
            // il mimetype è application/timestamp-query
            // Non occorreno firma del server o del client
            byte[] derTag4lenght = BitConverter.GetBytes(hashedContent.Length);
            byte[] hashedMessage = new byte[hashedContent.Length + 2];
            hashedMessage[0] = 0x04;
            // Only the low byte of the length is used; a 32-byte SHA-256 digest fits the one-byte
            // DER short form.
            hashedMessage[1] = derTag4lenght[0];
            hashedContent.CopyTo(hashedMessage, 2);
            // The nonce is the 8 little-endian bytes of the clock value. A leading byte of 0x80 or
            // higher would read as negative in DER INTEGER.
            byte[] nonce = BitConverter.GetBytes(Math.Abs(DateTime.Now.ToBinary()));
            byte[] derTag2lenght = BitConverter.GetBytes(nonce.Length);
            byte[] nonceValue = new byte[nonce.Length + 2];
            nonceValue[0] = 0x02;
            nonceValue[1] = derTag2lenght[0];
            nonce.CopyTo(nonceValue, 2);

            // hashAlgorithme SHA-256 concatenato a hashedMessage in una sequenza di segmenti
            byte[] messageImprint;
            using (MemoryStream ms = new MemoryStream()) {
                ms.WriteByte(0x30);
                // Length of the TimeStampReq body: version (3 bytes) + messageImprint header (2) +
                // AlgorithmIdentifier header (2) + NULL (2) = 9 extra bytes. It must stay below
                // 128 for this single byte.
                ms.WriteByte(BitConverter.GetBytes(nonceValue.Length + hashedMessage.Length + OIDSHA256.Length + 9)[0]);
                // version INTEGER 1.
                ms.WriteByte(0x02);
                ms.WriteByte(0x01);
                ms.WriteByte(0x01);
                ms.WriteByte(0x30);
                ms.WriteByte(BitConverter.GetBytes(hashedMessage.Length + OIDSHA256.Length + 4)[0]);
                ms.WriteByte(0x30);
                ms.WriteByte(BitConverter.GetBytes(OIDSHA256.Length + 2)[0]);
                ms.Write(OIDSHA256, 0, OIDSHA256.Length);
                // NULL parameters of the AlgorithmIdentifier, counted in the "+ 2" and "+ 4"
                // above.
                ms.WriteByte(0x05);
                ms.WriteByte(0x00);
                ms.Write(hashedMessage, 0, hashedMessage.Length);
                ms.Write(nonceValue, 0, nonceValue.Length);
                messageImprint = ms.ToArray();
            }

            // Create a request.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(serverURL);
            req.Proxy = WebRequest.DefaultWebProxy;
            req.Proxy.Credentials = CredentialCache.DefaultCredentials;
            req.Credentials = CredentialCache.DefaultCredentials;
            req.Method = "POST";
            req.ContentType = "application/timestamp-query";
            // HTTP Basic authentication with user:password in ASCII, sent in addition to the
            // default Windows credentials.
            req.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(userName + ":" + passWord)));
            req.ContentLength = messageImprint.Length;

            // Get the response
            req.GetRequestStream().Write(messageImprint, 0, messageImprint.Length);
            req.GetRequestStream().Close();
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();

            if (res == null) {
                throw new Exception("Non c'è risposta alla richiesta di creazione della marca temporale.");
            }

            // When the server sends no Content-Length (-1), the whole body is read until the end.
            byte[] tstReply = new byte[Math.Max(res.ContentLength, 0)];
            using (BufferedStream rs = new BufferedStream(res.GetResponseStream())) {
                int totalRead = 0;
                int read;
                while (totalRead < tstReply.Length && (read = rs.Read(tstReply, totalRead, tstReply.Length - totalRead)) > 0) {
                    totalRead += read;
                }
                if (totalRead < res.ContentLength) {
                    throw new Exception("Errore nella ricezione della marca temporale; risposta del server solo parzialmente ricevuta.");
                }
                if (res.ContentLength < 0) {
                    using (MemoryStream body = new MemoryStream()) {
                        byte[] chunk = new byte[4096];
                        int count;
                        while ((count = rs.Read(chunk, 0, chunk.Length)) > 0) {
                            body.Write(chunk, 0, count);
                        }
                        tstReply = body.ToArray();
                    }
                }
                try {
                    int statusPosition = ASN1DERHelper.SequenceFirstTagPosition(tstReply, 0);
                    int statusValuePosition = ASN1DERHelper.SequenceFirstTagPosition(tstReply, statusPosition);
                    // Reads the PKIStatus value byte past the INTEGER tag and length, assuming a
                    // one-byte length.
                    switch (tstReply[statusValuePosition + 2]) {
                        // Accepted o grantedWithMods
                        case 0:
                        case 1:
                            int tstPosition = ASN1DERHelper.NextTagPosition(tstReply, statusPosition);
                            // TagLength is used as the whole TLV size: the token is copied
                            // starting at its tag byte.
                            byte[] tstToken = new byte[ASN1DERHelper.TagLength(tstReply, tstPosition)];
                            Array.Copy(tstReply, tstPosition, tstToken, 0, tstToken.Length);

                            // Verifica Risposta TST
                            SignedCms signedData = new SignedCms();
                            signedData.Decode(tstToken);
                            // true means only the signature is checked; the TSA chain is not
                            // validated at this point.
                            signedData.CheckSignature(true);
                            if (signedData.SignerInfos.Count > 1) {
                                throw new CryptographicException("Il TimeStampToken non può contenere altra firma oltre a quella della TSA.");
                            }

                            byte[] tstReplyContent = signedData.ContentInfo.Content;
                            // In questa porzione di implementazione il codice è semplicisticamente orientato alla verifica delle marche temporali emesse dal server Infocert,
                            // con alcuni sporadici controlli di conformità alle ASN della struttura TimeStampToken.
                            int tstInfo_MessageImprint, tstInfo_HashAlgorithm, tstInfo_HashedMessage, tstInfo_Nonce;
                            try {
                                tstInfo_MessageImprint = ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, 0)));
                            } catch (Exception e) {
                                throw new Exception("TSTInfo mal formato.", e);
                            }
                            try {
                                tstInfo_HashAlgorithm = ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, tstInfo_MessageImprint));
                            } catch (Exception e) {
                                throw new Exception("TSTInfo mal formato.", e);
                            }
                            if (tstReplyContent[tstInfo_HashAlgorithm] != 0x06) {
                                throw new Exception("TSTInfo mal formato, non trovato il tag hashAlgorithm.");
                            }
                            for (int i = 0; i < OIDSHA256.Length; i++) {
                                // Compares the OID TLV byte by byte, since EncodeOID returns tag
                                // and length as well.
                                if (tstReplyContent[tstInfo_HashAlgorithm + i] != OIDSHA256[i]) {
                                    throw new Exception("TSTInfo indica un hashAlgorithm differente da quello richiesto.");
                                }
                            }
                            tstInfo_HashedMessage = ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, tstInfo_MessageImprint));
                            if (tstReplyContent[tstInfo_HashedMessage] != 0x04) {
                                throw new Exception("TSTInfo mal formato, non trovato il tag hashedMessage.");
                            }
                            for (int i = 0; i < hashedMessage.Length; i++) {
                                // hashedMessage includes the 04 20 prefix, so tag, length and
                                // digest must all match.
                                if (tstReplyContent[tstInfo_HashedMessage + i] != hashedMessage[i]) {
                                    throw new Exception("TSTInfo indica un hashedMessage differente da quello inviato.");
                                }
                            }
                            tstInfo_Nonce = ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.NextTagPosition(tstReplyContent, tstInfo_MessageImprint)));
                            // Walks forward past optional fields until it reaches the first
                            // INTEGER, taken to be the nonce.
                            while (tstInfo_Nonce != -1 && tstReplyContent[tstInfo_Nonce] != 0x02) {
                                tstInfo_Nonce = ASN1DERHelper.NextTagPosition(tstReplyContent, tstInfo_Nonce);
                            }
                            if (tstInfo_Nonce == -1) {
                                throw new Exception("TSTInfo mal formato, Nonce incluso nella richiesta ma non nella risposta.");
                            }
                            for (int i = 0; i < nonceValue.Length; i++) {
                                // Comparing the whole TLV also requires the server to keep the
                                // same 8-byte encoding of the nonce.
                                if (tstReplyContent[tstInfo_Nonce + i] != nonceValue[i]) {
                                    throw new Exception("TSTInfo indica un Nonce differente da quello inviato.");
                                }
                            }

                            return tstToken;
                        // Rejection
                        case 2:
                            throw new Exception("Il valore PKIStatus è \"rejection\"");
                        // Waiting
                        case 3:
                            throw new Exception("Il valore PKIStatus è \"waiting\"");
                        // revocationWarning
                        case 4:
                            throw new Exception("Il valore PKIStatus è \"revocationWarning\"");
                        // revocationNotification
                        case 5:
                            throw new Exception("Il valore PKIStatus è \"revocationNotification\"");
                        default:
                            throw new Exception("Il valore PKIStatus non è previsto.");
                    }
                }
                catch (Exception e) {
                    // Wraps every failure, including a rejection status, and attaches both raw
                    // messages for diagnosis.
                    throw new VerificationFailedException("Risposta del server della marca temporale negativa o mal formata.", e) { Data = { { "RequestContent", messageImprint }, { "ResponseContent", tstReply } } };
                }
            }
        }

        /// <summary>
        /// Checks the token signature, a single signer, a SHA-256 imprint equal to the hash of
        /// content, and the TSA certificate at verificationTime.
        /// </summary>
        internal static void VerifyTimeStamp(byte[] content, byte[] timeStampToken, CertHelper.CLRVerification clrMode, DateTime verificationTime, string cnipaFilePath) {
            // Verifica Risposta TST
            SignedCms signedData = new SignedCms();
            signedData.Decode(timeStampToken);
            signedData.CheckSignature(true);
            if (signedData.SignerInfos.Count > 1) {
                throw new CryptographicException("La marca temporale non può contenere altra firma oltre a quella della TSA.");
            }

            // Verifica del match tra il messageImprint nella marca temporale e il contenuto.
            byte[] tstReplyContent = signedData.ContentInfo.Content;
            // In questa porzione di implementazione il codice è semplicisticamente orientato alla verifica delle marche temporali emesse dal server Infocert,
            // con alcuni sporadici controlli di conformità alle ASN della struttura TimeStampToken.
            int tstInfo_HashedAlgorithm, tstInfo_HashedMessage;
            int tstInfo_MessageImprint = ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, 0)));
            tstInfo_HashedAlgorithm = ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, tstInfo_MessageImprint));
            tstInfo_HashedMessage = ASN1DERHelper.NextTagPosition(tstReplyContent, ASN1DERHelper.SequenceFirstTagPosition(tstReplyContent, tstInfo_MessageImprint));
            if (!ASN1DERHelper.IsOID(SecurityIDs.OID_OIWSEC_SHA256, tstReplyContent, tstInfo_HashedAlgorithm)) {
                throw new CryptographicException("Tag hashAlgorithm mancante od errato.");
            }
            if (tstReplyContent[tstInfo_HashedMessage] != 0x04) {
                throw new CryptographicException("Non trovato il tag hashedMessage.");
            }

            // Verifica dell'hash calcolato per il contenuto 
            SHA256Managed SHA256 = new SHA256Managed();
            byte[] hashedContent = SHA256.ComputeHash(content);
            if (!ASN1DERHelper.Equals(ASN1DERHelper.TagValue(tstReplyContent, tstInfo_HashedMessage), hashedContent)) {
                throw new CryptographicException("La marca temporale non è applicabile alla firma indicata.");
            }

            // The return value is not checked here; only an exception from this call stops
            // verification.
            CertHelper.IsTimestampCertificate(signedData.SignerInfos[0].Certificate);
            // Revocation is checked online only in OnLine mode; every other mode skips it.
            CertHelper.VerifyCertificate(signedData.SignerInfos[0].Certificate, clrMode.Equals(CertHelper.CLRVerification.OnLine) ? X509RevocationMode.Online : X509RevocationMode.NoCheck, verificationTime, cnipaFilePath);
        }

        /// <summary>
        /// Builds ContentInfo(timestamped-data) { version 1, content OCTET STRING, [0] { token } },
        /// computing the lengths from the inside out.
        /// </summary>
        public static byte[] StampData(byte[] content, string serverURL, string userName, string passWord) {
            // Ricerca marcatura temporale contenuta nel file passato.
            try {
                // A file that is already timestamped is refused; a content that is not DER is
                // stamped as it is.
                if (ASN1DERHelper.IsOID("1.2.840.113549.1.9.16.1.31", content, ASN1DERHelper.SequenceFirstTagPosition(content, 0))) {
                    throw new NotImplementedException("Non è implementata la doppia marcatura temporale di un file.");
                }
            }
            catch (ASN1DERException) {
                // Il file non contiene una marcatura temporale; continuare normalmente.
            }

            // Permette di ottenere un file con la struttura TimeStampData seguendo le indicazione riportate nel documento "infocert001-ita.doc" (disponibile sul sito dell'Authority a pagina http://www.firma.infocert.it/area_download.php)
            // OID               06 0b  2a 86 48 86 f7 0d 01 09 10 01 1f (2a86... - 0 ... rappresenta 1.2.840.113549.1.9.16.1.31)

            byte[] oidBytes = CryptoConfig.EncodeOID("1.2.840.113549.1.9.16.1.31");
            byte[] contentLength = ASN1DERHelper.DerValueLength(content.Length);
            // Requested only after the input has been accepted, so a refused file uses no
            // timestamp credit.
            byte[] timeStampToken = GetTimeStamp(content, serverURL, userName, passWord);
            byte[] timeStampTokenLength = ASN1DERHelper.DerValueLength(timeStampToken.Length);
            // Each fixed number counts the single-byte tags and fixed fields at that level. For
            // example, [0] holds 1 (0x30 tag) + token length bytes + token.
            byte[] timeStampAndCRLLength = ASN1DERHelper.DerValueLength(1 + timeStampTokenLength.Length + timeStampToken.Length);
            // 6 = 3 for version INTEGER 1 + 1 for the OCTET STRING tag + 1 for the [0] tag + 1 for
            // the inner 0x30 tag.
            byte[] signedDataContentValueLength = ASN1DERHelper.DerValueLength(6 + contentLength.Length + content.Length + timeStampAndCRLLength.Length + timeStampTokenLength.Length + timeStampToken.Length);
            byte[] signedDataContentLength = ASN1DERHelper.DerValueLength(7 + signedDataContentValueLength.Length + contentLength.Length + content.Length + timeStampAndCRLLength.Length + timeStampTokenLength.Length + timeStampToken.Length);
            byte[] contentInfoLength = ASN1DERHelper.DerValueLength(8 + signedDataContentLength.Length + oidBytes.Length + signedDataContentValueLength.Length + contentLength.Length + content.Length + timeStampAndCRLLength.Length + timeStampTokenLength.Length + timeStampToken.Length);
            using (MemoryStream ms = new MemoryStream()) {
                ms.WriteByte(0x30);
                ms.Write(contentInfoLength, 0, contentInfoLength.Length);
                ms.Write(oidBytes, 0, oidBytes.Length);
                ms.WriteByte(0xa0);
                ms.Write(signedDataContentLength, 0, signedDataContentLength.Length);
                ms.WriteByte(0x30);
                ms.Write(signedDataContentValueLength, 0, signedDataContentValueLength.Length);
                ms.WriteByte(0x02);
                ms.WriteByte(0x01);
                ms.WriteByte(0x01);
                ms.WriteByte(0x04);
                ms.Write(contentLength, 0, contentLength.Length);
                ms.Write(content, 0, content.Length);
                ms.WriteByte(0xa0);
                ms.Write(timeStampAndCRLLength, 0, timeStampAndCRLLength.Length);
                ms.WriteByte(0x30);
                // Writes the token directly after this header. The length counts only the token,
                // which is itself a full TLV.
                ms.Write(timeStampTokenLength, 0, timeStampTokenLength.Length);
                ms.Write(timeStampToken, 0, timeStampToken.Length);
                return ms.ToArray();
            }
        }

        public static byte[] StampData(string filePath, string serverURL, string userName, string passWord) {
            return StampData(File.ReadAllBytes(filePath), serverURL, userName, passWord);
        }

        /// <summary>
        /// Estraie il contenuto marcato temporalmente da file. Lancia un'eccezione in caso succeda un errore o il file non contenga una marca temporale.
        /// </summary>
        /// <param name="content">Contenuto del file marcato temporalmente</param>
        public static byte[] ExtractContent(byte[] content) {
            try {
                if (!ASN1DERHelper.IsOID("1.2.840.113549.1.9.16.1.31", content, ASN1DERHelper.SequenceFirstTagPosition(content, 0))) {
                    throw new ArgumentException("Il contenuto non è di tipo TimeStampData.", "content");
                }
                // Estrazione record content di contentInfo
                int contentInfo_content = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, 0));
                if (contentInfo_content == -1) {
                    throw new CryptographicException("Attributo content del contentInfo è mancante.");
                }
                // Enters [0] of ContentInfo, then the sequence; the element after the version is
                // the first optional field.
                int signedData_content = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, ASN1DERHelper.ContextSpecificFirstTagPosition(content, contentInfo_content, 0)));
                // Optionally skips a dataUri (IA5String) and a metaData sequence to reach the
                // OCTET STRING content.
                if (content[signedData_content] == 0x16) {
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                if (content[signedData_content] == 0x30) {
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                if (content[signedData_content] != 0x04) {
                    throw new CryptographicException("Attributo content del TimeStampedData non presente.");
                }
                // Only a primitive, single OCTET STRING is returned; detached content has none and
                // throws.
                return ASN1DERHelper.TagValue(content, signedData_content);
            }
            catch (Exception e) {
                throw new Exception("Estrazione contenuto fallita.", e);
            }
        }
        
        /// <summary>
        /// Estraie il contenuto marcato temporalmente da file. Lancia un'eccezione in caso succeda un errore o il file non contenga una marca temporale.
        /// </summary>
        /// <param name="filePath">Percorso del file marcato temporalmente</param>
        public static byte[] ExtractContent(string filePath) {
            return ExtractContent(File.ReadAllBytes(filePath));
        }

        /// <summary>
        /// Estraie una delle marche temporali (TimeStampAndCRL) da file. Lancia una ArgumentException in caso la marca dichiarata non esista, un'eccezione se il file non contenga una marca temporale.
        /// </summary>
        /// <param name="content">Contenuto del file marcato temporalmente</param>
        /// <param name="number">Numero della marca temporale da estrarre.</param>
        public static byte[] ExtractTimeStamp(byte[] content, int number = 1) {
            // number is 1-based.
            if (number < 1) {
                throw new ArgumentException("Parametro non valido.", "number");
            }
            try {
                if (!ASN1DERHelper.IsOID("1.2.840.113549.1.9.16.1.31", content, ASN1DERHelper.SequenceFirstTagPosition(content, 0))) {
                    throw new Exception("Il contenuto non è di tipo TimeStampData.");
                }
                // Estrazione record content di contentInfo
                int contentInfo_content = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, 0));
                if (contentInfo_content == -1) {
                    throw new Exception("Attributo content del contentInfo è mancante.");
                }
                int signedData_content = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, ASN1DERHelper.ContextSpecificFirstTagPosition(content, contentInfo_content, 0)));
                if (content[signedData_content] == 0x16) {
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                if (content[signedData_content] == 0x30) {
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                if (content[signedData_content] == 0x04) {
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                // Looks for the first [0] element after the content, which holds the stamp
                // sequences.
                signedData_content = ASN1DERHelper.ContextSpecificFirstTagPosition(content, signedData_content, 0);
                if (signedData_content == -1) {
                    throw new Exception("Attributo tstEvidence non presente.");
                }
                // Each further sequence is another stamp; a non-sequence or the end of the data
                // means it is not there.
                for (int i = 1; i < number; i++) {
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                    if (signedData_content == -1 || content[signedData_content] != 0x30) {
                        throw new ArgumentException("Marca non presente in posizione " + i + ".", "number");
                    }
                }
                // Returns the first element of the stamp sequence, that is, the token without any
                // CRL data.
                signedData_content = ASN1DERHelper.SequenceFirstTagPosition(content, signedData_content);
                byte[] TimeStampToken = new byte[ASN1DERHelper.TagLength(content, signedData_content)];
                Array.Copy(content, signedData_content, TimeStampToken, 0, TimeStampToken.Length);
                return TimeStampToken;
            }
            catch (ArgumentException e) {
                // ArgumentException is rethrown as is, so SignedFileInfo can tell "no more stamps"
                // apart from a broken file.
                throw e;
            }
            catch (Exception e) {
                throw new Exception("Estrazione della marca temporale n."+number+" fallita.", e);
            }
        }

        /// <summary>
        /// Estraie una delle marche temporali (TimeStampAndCRL) da file. Lancia una ArgumentException in caso la marca dichiarata non esista, un'eccezione se il file non contenga una marca temporale.
        /// </summary>
        /// <param name="filePath">Percorso del file marcato temporalmente</param>
        /// <param name="number">Numero della marca temporale da estrarre.</param>
        public static byte[] ExtractTimeStamp(string filePath, int number = 1) {
            return ExtractTimeStamp(File.ReadAllBytes(filePath), number);
        }
        
        /// <summary>
        /// Estrae il messageImprint (in questo caso digest sha256) del contenuto del file marcato temporalmente.
        /// </summary>
        /// <param name="content">Contenuto del file marcato temporalmente</param>
        public static byte[] ContentDigest(byte[] content) {
            byte[] signedData = ExtractContent(content);
            SHA256Managed sha256 = new SHA256Managed();
            return sha256.ComputeHash(signedData);
        }

        /// <summary>
        /// Estrae il messageImprint (in questo caso digest sha256) del contenuto del file marcato temporalmente.
        /// </summary>
        /// <param name="filePath">Percorso del file marcato temporalmente</param>
        public static byte[] ContentDigest(string filePath) {
            return ContentDigest(File.ReadAllBytes(filePath));
        }

        /// <summary>
        /// Verifica lo stato di tutte le marche temporali (TimeStampAndCRL) di un file marcato temporalmente e l'integrità del contenuto.
        /// Lancia una VerificationFailedException in caso succeda un errore, la verifica fallisca o il file non contenga una marca temporale.
        /// </summary>
        /// <param name="content">Contenuto del file marcato temporalmente</param>
        /// <param name="clrMode">Controllo online della verifica del certificato della TSA.</param>
        /// <param name="verificationTime">l'orario nel quale fare la verifica; potrebbe non essere necessariamente corrispondente a quello di sistema.</param>
        /// <param name="cnipaFilePath">Percorso del file .pem con la presunta catena di certificati della TSA.</param>
        /// /// <exception cref="VerificationFailedException">Se è fallita la verifica.</exception>
        public static void Verify(byte[] content, CertHelper.CLRVerification clrMode, DateTime verificationTime, string cnipaFilePath) {
            // Controllo che il file contenga la marca temporale codificata correttamente e nel messageDigest del relativo TimeStampToken.
            // Una caratteristica è che NON implementa la possibilità che esistano più marche temporali (rfc3161 - 3.3.1).
            try {
                // Ricerca marcatura
                if (!ASN1DERHelper.IsOID("1.2.840.113549.1.9.16.1.31", content, ASN1DERHelper.SequenceFirstTagPosition(content, 0))) {
                    throw new CryptographicException("Il contenuto non è di tipo TimeStampData.");
                }
                // Estrazione record content di contentInfo
                int contentInfo_content = ASN1DERHelper.NextTagPosition(content, ASN1DERHelper.SequenceFirstTagPosition(content, 0));
                if (contentInfo_content == -1) {
                    throw new CryptographicException("Attributo content del contentInfo è mancante.");
                }
                // Controllo versione
                int signedData_version = ASN1DERHelper.SequenceFirstTagPosition(content, ASN1DERHelper.ContextSpecificFirstTagPosition(content, contentInfo_content, 0));
                // Verifica che le versioni siano coincidenti.
                if (!ASN1DERHelper.Equals(ASN1DERHelper.TagValue(content, signedData_version), new byte[] { 0x01 })) {
                    throw new CryptographicException("Versione del TimeStamData non supportata.");
                }
                // Controllo contenuto
                // Estrazione elemento content della struttura definita per il tipo di record timeStampData
                // Si deve controllare che sia un OctetString.
                int signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_version);
                if (content[signedData_content] == 0x16) {
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                List<byte> A1 = new List<byte>();
                if (content[signedData_content] == 0x30) {
                    // Metadata is included in the hash only when its first field is a BOOLEAN
                    // whose value is not false.
                    if (content[ASN1DERHelper.SequenceFirstTagPosition(content, signedData_content)] == 0x01 && content[ASN1DERHelper.SequenceFirstTagPosition(content, signedData_content) + 2] != 0x00) {
                        A1.AddRange(ASN1DERHelper.TagValue(content, signedData_content));
                    }
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                if (content[signedData_content] == 0x04) {
                    A1.AddRange(ASN1DERHelper.TagValue(content, signedData_content));
                    signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                }
                else {
                    // Detached content cannot be hashed here, so it is refused.
                    throw new NotImplementedException("TimeStampData con attributo content non valorizzato non supportata.");
                }
                // Controllo firma
                // Ora il content mi da A1=signedContent, posso procedere alla verifica della firma con chiave da certificato.
                signedData_content = ASN1DERHelper.ContextSpecificFirstTagPosition(content, signedData_content, 0);
                int counter = 0;
                bool stop = false;
                // The loop requires at least one stamp; a second stamp makes verification fail.
                while (!stop) {
                    if (signedData_content != -1 && content[signedData_content] == 0x30) {
                        counter++;
                        try {
                            if (counter == 1) {
                                byte[] TimeStampToken = new byte[ASN1DERHelper.TagLength(content, ASN1DERHelper.SequenceFirstTagPosition(content, signedData_content))];
                                Array.Copy(content, ASN1DERHelper.SequenceFirstTagPosition(content, signedData_content), TimeStampToken, 0, TimeStampToken.Length);
                                VerifyTimeStamp(A1.ToArray(), TimeStampToken, clrMode, verificationTime, cnipaFilePath);
                            }
                            else {
                                throw new NotImplementedException("Non sono supportati file con più di una marca temporale.");
                            }
                        }
                        catch (Exception e) {
                            throw new CryptographicException("Fallita verifica della marca temporale N." + counter + ".", e);
                        }
                        signedData_content = ASN1DERHelper.NextTagPosition(content, signedData_content);
                    }
                    else if (counter > 0) {
                        stop = true;
                    }
                    else {
                        throw new CryptographicException("Nessun attributo TimeStampAndCRL presente.");
                    }
                }
            }
                // In caso di errori si riscontri nella verifica.
            catch (Exception e) {
                // Every failure, including NotImplementedException, is reported as
                // VerificationFailedException.
                throw new VerificationFailedException("Verifica del file marcato temporalmente fallita.", e);
            }
        }

        /// <summary>
        /// Verifica lo stato di tutte le marche temporali (TimeStampAndCRL) di un file marcato temporalmente e l'integrità del contenuto.
        /// Lancia una VerificationFailedException in caso succeda un errore, la verifica fallisca o il file non contenga una marca temporale.
        /// </summary>
        /// <param name="filePath">Percorso del file marcato temporalmente</param>
        /// <param name="clrMode">Controllo online della verifica del certificato della TSA.</param>
        /// <param name="verificationTime">l'orario nel quale fare la verifica; potrebbe non essere necessariamente corrispondente a quello di sistema.</param>
        /// <param name="cnipaFilePath">Percorso del file .pem con la presunta catena di certificati della TSA.</param>
        /// /// <exception cref="VerificationFailedException">Se è fallita la verifica.</exception>
        public static void Verify(string filePath, CertHelper.CLRVerification clrMode, DateTime verificationTime, string cnipaFilePath) {
            Verify(File.ReadAllBytes(filePath), clrMode, verificationTime, cnipaFilePath);
        }

        /// <summary>
        /// Richiede quante marche temporali rimangono acquistate.
        /// </summary>
        /// <param name="userName">Nome utente.</param>
        /// <param name="passWord">Password.</param>
        public static string InfocertTimeStampCounter(string userName, string passWord) {
            WebClient webClient = new WebClient();
            webClient.Proxy = WebRequest.DefaultWebProxy;
            webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
            webClient.Credentials = CredentialCache.DefaultCredentials;
            webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            string serverAddress = "https://marte.infocert.it/cdie/DtsService";
            // Empty values are sent for null credentials, since EscapeDataString would throw on
            // null.
            string parameters = "fTIPO=CONTA-MARCA&fUSER=" + Uri.EscapeDataString(userName ?? "") + "&fPSW=" + Uri.EscapeDataString(passWord ?? "");
            string response = webClient.UploadString(serverAddress, parameters);
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(response, @"DESCR = (.+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Success requires both MSGNO = 100 and a DESCR line; DESCR holds the rest of that
            // line.
            if (System.Text.RegularExpressions.Regex.IsMatch(response, @"MSGNO = 100", System.Text.RegularExpressions.RegexOptions.IgnoreCase) && match.Success) {
                return match.Groups[1].ToString();
            }
            throw new Exception("Risposta del server inattesa: " + response);
        }
    }
}
