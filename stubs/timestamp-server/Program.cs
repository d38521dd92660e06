// Stand-in for the RFC 3161 timestamp authority (TSA) that VelvoBex (TimeStamper.StampData, CadesSigner.SignerTimeStamp)
// calls over HTTP. It listens on loopback, takes "application/timestamp-query" POSTs with Basic authentication and answers
// real TimeStampResp tokens: a TSTInfo over the request's messageImprint and nonce, signed (CMS, SHA-256) with a TSA key
// and certificate made at start, the certificate always carried in the token. BouncyCastle does the ASN.1 and the signature.
// Start: mono TimestampServer.exe <port> [user password]   (prints "listening <url>" when ready; stops on end of input)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cmp;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Tsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace TimestampServer
{
    internal static class Program
    {
        private static readonly DerObjectIdentifier Policy = new DerObjectIdentifier("2.999.3161.1");
        private static AsymmetricCipherKeyPair key;
        private static BcCertificate certificate;
        private static long serial;

        private static int Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 3)
            {
                Console.Error.WriteLine("usage: TimestampServer <port> [user password]");
                return 2;
            }
            // The client's nonce is 8 raw bytes, not always minimal DER: it is read and echoed as sent.
            Environment.SetEnvironmentVariable(DerInteger.AllowUnsafeProperty, "true");
            MakeTsaCertificate();

            string prefix = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
            string authorization = args.Length == 3 ? "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(args[1] + ":" + args[2])) : null;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => { while (Console.In.ReadLine() != null) { } listener.Close(); }) { IsBackground = true }.Start();
            Console.WriteLine("listening " + prefix);

            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { break; }
                try { Answer(context, authorization); }
                catch (Exception e) { Console.Error.WriteLine(e.Message); context.Response.StatusCode = 400; }
                context.Response.Close();
            }
            return 0;
        }

        private static void Answer(HttpListenerContext context, string authorization)
        {
            if (context.Request.HttpMethod != "POST" || context.Request.ContentType != "application/timestamp-query")
            {
                context.Response.StatusCode = 400;
                return;
            }
            if (authorization != null && context.Request.Headers["Authorization"] != authorization)
            {
                context.Response.StatusCode = 401;
                return;
            }
            MemoryStream body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            byte[] reply = Stamp(TimeStampReq.GetInstance(Asn1Object.FromByteArray(body.ToArray()))).GetDerEncoded();
            context.Response.ContentType = "application/timestamp-reply";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
        }

        private static TimeStampResp Stamp(TimeStampReq request)
        {
            if (!request.MessageImprint.HashAlgorithm.Algorithm.Equals(NistObjectIdentifiers.IdSha256)
                || request.MessageImprint.GetHashedMessage().Length != 32)
            {
                return new TimeStampResp(new PkiStatusInfo((int)PkiStatus.Rejection, null, new PkiFailureInfo(PkiFailureInfo.BadAlg)), null);
            }
            TstInfo tstInfo = new TstInfo(Policy, request.MessageImprint, new DerInteger(Interlocked.Increment(ref serial)),
                new Asn1GeneralizedTime(DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "Z"), null, null, request.Nonce, null, null);

            // RFC 3161 2.4.2: the token carries an ESS signing-certificate attribute naming the TSA certificate.
            EssCertIDv2 certId = new EssCertIDv2(DigestUtilities.CalculateDigest("SHA256", certificate.GetEncoded()));
            Asn1EncodableVector signedAttributes = new Asn1EncodableVector();
            signedAttributes.Add(new Org.BouncyCastle.Asn1.Cms.Attribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(new SigningCertificateV2(certId))));

            CmsSignedDataGenerator generator = new CmsSignedDataGenerator();
            generator.AddSigner(key.Private, certificate, CmsSignedGenerator.DigestSha256, new Org.BouncyCastle.Asn1.Cms.AttributeTable(signedAttributes), null);
            generator.AddCertificate(certificate);
            CmsSignedData token = generator.Generate(PkcsObjectIdentifiers.IdCTTstInfo.Id, new CmsProcessableByteArray(tstInfo.GetDerEncoded()), true);
            return new TimeStampResp(new PkiStatusInfo((int)PkiStatus.Granted), token.ContentInfo);
        }

        private static void MakeTsaCertificate()
        {
            RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            key = keyGenerator.GenerateKeyPair();

            X509Name name = new X509Name("C=IT, O=VALLAREX, CN=TSA locale di prova");
            Org.BouncyCastle.X509.X509V3CertificateGenerator generator = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            generator.SetPublicKey(key.Public);
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature));
            generator.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping));
            certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", key.Private));
        }
    }
}
