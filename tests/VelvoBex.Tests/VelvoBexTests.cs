using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Xunit;

namespace VelvoBex.Tests
{
    // Certificates made with openssl: a CA, a signer with the qualified-signature profile; a P7M signed by it as the
    // library signs (SHA-256, SigningTime, SigningCertificateV2); a CNIPA list (zip of the CA, CMS-signed with the key of
    // the embedded UfficioSicurezzaDigitPA certificate); the timestamp stand-in on a free loopback port.
    public sealed class Fixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "velvobex-" + Guid.NewGuid().ToString("N"));
        public readonly byte[] Content = Encoding.UTF8.GetBytes("Contenuto del documento firmato.");
        public readonly X509Certificate2 Signer;
        public readonly string TsaUrl;
        private readonly Process tsa;

        public Fixture()
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllBytes(F("doc.txt"), Content);
            File.WriteAllText(F("ext.cnf"),
                "[signer]\nkeyUsage=critical,nonRepudiation\ncertificatePolicies=@pol\n" +
                "crlDistributionPoints=URI:http://crl.example.test/ca.crl\nauthorityKeyIdentifier=keyid\nsubjectKeyIdentifier=hash\n" +
                // qcStatements: QcCompliance, QcRetentionPeriod 20, QcSSCD.
                "1.3.6.1.5.5.7.1.3=DER:30:23:30:08:06:06:04:00:8e:46:01:01:30:0b:06:06:04:00:8e:46:01:03:02:01:14:30:08:06:06:04:00:8e:46:01:04\n" +
                "[pol]\npolicyIdentifier=2.999.1\nCPS.1=http://cps.example.test/cps\n");
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -sha256 -days 30 -keyout ca.key -out ca.pem -subj /C=IT/O=Certificatore/CN=CA_di_prova");
            OpenSsl("x509 -in ca.pem -outform der -out ca.cer");
            // The signer's key is a fixed one: Mono's store loses about one key in 25 that certmgr stores (it pads D, DP, DQ or
            // InverseQ with a zero byte that BoringSSL refuses as DER), and the example then finds the certificate without its key.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "signer.key"), F("signer.key"));
            OpenSsl("req -new -key signer.key -out signer.csr -subj /C=IT/O=VALLAREX/CN=Rossi_Mario/GN=Mario/SN=Rossi/serialNumber=TINIT-RSSMRA80A01H501U/dnQualifier=1");
            OpenSsl("x509 -req -in signer.csr -CA ca.pem -CAkey ca.key -set_serial 2 -days 30 -sha256 -extfile ext.cnf -extensions signer -out signer.pem");
            OpenSsl("pkcs12 -export -in signer.pem -inkey signer.key -out signer.pfx -passout pass:prova -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
            Signer = new X509Certificate2(F("signer.pfx"), "prova", X509KeyStorageFlags.Exportable);

            File.WriteAllBytes(F("doc.txt.p7m"), SignP7m(Content, true));
            using (MemoryStream zip = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                using (Stream entry = archive.CreateEntry("CA_di_prova.cer").Open())
                {
                    entry.Write(File.ReadAllBytes(F("ca.cer")), 0, (int)new FileInfo(F("ca.cer")).Length);
                }
                X509Certificate2 digitPA = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UfficioSicurezzaDigitPA.pfx"), "velvobex");
                File.WriteAllBytes(F("cnipa.zip.p7m"), Cms(zip.ToArray(), new CmsSigner(digitPA)));
                File.WriteAllBytes(F("other.zip.p7m"), Cms(zip.ToArray(), new CmsSigner(Signer)));
            }

            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            tsa = Start(Path.Combine(Root, "out", "TimestampServer.exe") + " " + port + " utente segreto");
            tsa.StandardInput.AutoFlush = true;
            Assert.StartsWith("listening", tsa.StandardOutput.ReadLine());
            TsaUrl = "http://127.0.0.1:" + port + "/";
        }

        public string F(string name) { return Path.Combine(Dir, name); }

        // A P7M as CadesSigner.Sign writes it; without SigningCertificateV2 when asked.
        public byte[] SignP7m(byte[] content, bool signingCertificateV2)
        {
            CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, Signer);
            signer.IncludeOption = X509IncludeOption.EndCertOnly;
            signer.DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1");
            signer.SignedAttributes.Add(new Pkcs9SigningTime());
            if (signingCertificateV2)
            {
                byte[] hash = new SHA256Managed().ComputeHash(Signer.RawData);
                byte[] value = new byte[8 + hash.Length];
                new byte[] { 0x30, 0x26, 0x30, 0x24, 0x30, 0x22, 0x04, 0x20 }.CopyTo(value, 0);
                hash.CopyTo(value, 8);
                signer.SignedAttributes.Add(new AsnEncodedData(new Oid("1.2.840.113549.1.9.16.2.47"), value));
            }
            return Cms(content, signer);
        }

        private static byte[] Cms(byte[] content, CmsSigner signer)
        {
            SignedCms cms = new SignedCms(new ContentInfo(content), false);
            cms.ComputeSignature(signer);
            return cms.Encode();
        }

        // Runs the example with its own certificate stores (Mono keeps them under XDG_CONFIG_HOME).
        public int Example(out string output, params string[] args)
        {
            Process p = Start(Path.Combine(Root, "out", "VelvoBexExample.exe") + " \"" + string.Join("\" \"", args) + "\"");
            output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode;
        }

        public Process Start(string arguments, string program = "mono")
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Dir
            };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = F("config");
            return Process.Start(info);
        }

        private void OpenSsl(string arguments)
        {
            Process p = Start(arguments, "openssl");
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, "openssl " + arguments);
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "VALLAREX.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        public void Dispose()
        {
            tsa.StandardInput.Close();
            tsa.WaitForExit(5000);
            Directory.Delete(Dir, true);
        }
    }

    public class VelvoBexTests : IClassFixture<Fixture>
    {
        private readonly Fixture f;

        public VelvoBexTests(Fixture fixture) { f = fixture; }

        [Fact]
        public void VerifyChecksSignatureAndAttributesThenTheSignerProfile()
        {
            string output;
            // Signature, SHA-256 and both CAdES attributes pass; Mono's X509Extension.Format gives certificatePolicies
            // as hex, so the profile check of the signer certificate stops there (before the crypt32 chain check).
            Assert.Equal(1, f.Example(out output, "verify", f.F("doc.txt.p7m"), f.F("cnipa.zip.p7m")));
            Assert.Contains("Verifica non riuscita per la firma N.1.", output);
            Assert.Contains("\"certificatePolicies\" correttamente valorizzata", output);

            File.WriteAllBytes(f.F("nov2.p7m"), f.SignP7m(f.Content, false));
            f.Example(out output, "verify", f.F("nov2.p7m"), f.F("cnipa.zip.p7m"));
            Assert.Contains("Attributo SigningCertificateV2 non presente.", output);

            byte[] altered = File.ReadAllBytes(f.F("doc.txt.p7m"));
            altered[Find(altered, f.Content)] ^= 1;
            File.WriteAllBytes(f.F("altered.p7m"), altered);
            Assert.Equal(1, f.Example(out output, "verify", f.F("altered.p7m"), f.F("cnipa.zip.p7m")));
            Assert.Contains("Verifica fallita.", output);
            Assert.DoesNotContain("firma N.1", output);
        }

        [Fact]
        public void InfoListsTheSigner()
        {
            string output;
            Assert.Equal(0, f.Example(out output, "info", f.F("doc.txt.p7m")));
            Assert.Contains("Tipo: SignedData", output);
            Assert.Contains("Firma 1: " + f.Signer.SubjectName.Name + " | emittente " + f.Signer.IssuerName.Name + " | " + f.Signer.Thumbprint + " | sha256", output);
            Assert.Matches(@"\| firmata 20\d\d-\d\d-\d\dT", output);
        }

        [Fact]
        public void ExtractGivesContentAndSignerCertificate()
        {
            string output;
            Assert.Equal(0, f.Example(out output, "extract", f.F("doc.txt.p7m"), f.F("out.txt"), f.F("out.cer")));
            Assert.Equal(f.Content, File.ReadAllBytes(f.F("out.txt")));
            Assert.Equal(f.Signer.RawData, File.ReadAllBytes(f.F("out.cer")));
        }

        [Fact]
        public void StampMakesATsdThatReadsBack()
        {
            string output;
            Assert.Equal(0, f.Example(out output, "stamp", f.F("doc.txt"), f.F("doc.tsd"), f.TsaUrl, "utente", "segreto"));
            Assert.Equal(0, f.Example(out output, "info", f.F("doc.tsd")));
            Assert.Contains("Tipo: TimestampedData", output);
            Assert.Matches(@"Marca 1: 20\d\d-\d\d-\d\dT.* \| seriale \d+ \| CN=TSA locale di prova", output);
            Assert.Equal(0, f.Example(out output, "extract", f.F("doc.tsd"), f.F("tsd.txt")));
            Assert.Equal(f.Content, File.ReadAllBytes(f.F("tsd.txt")));

            // The TSA refuses other credentials.
            Assert.Equal(1, f.Example(out output, "stamp", f.F("doc.txt"), f.F("bad.tsd"), f.TsaUrl, "utente", "altro"));
            Assert.Contains("401", output);
            Assert.False(File.Exists(f.F("bad.tsd")));
        }

        [Fact]
        public void StampTakesAReplySentWithoutContentLength()
        {
            // A relay in front of the TSA stand-in sends its reply chunked, as servers without Content-Length do.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener relay = new HttpListener();
            relay.Prefixes.Add(url);
            relay.Start();
            Thread serve = new Thread(() =>
            {
                HttpListenerContext context = relay.GetContext();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(f.TsaUrl);
                request.Method = "POST";
                request.ContentType = context.Request.ContentType;
                request.Headers["Authorization"] = context.Request.Headers["Authorization"];
                using (Stream body = request.GetRequestStream()) context.Request.InputStream.CopyTo(body);
                using (WebResponse reply = request.GetResponse())
                {
                    context.Response.SendChunked = true;
                    reply.GetResponseStream().CopyTo(context.Response.OutputStream);
                }
                context.Response.Close();
            });
            serve.Start();
            try
            {
                string output;
                Assert.Equal(0, f.Example(out output, "stamp", f.F("doc.txt"), f.F("chunked.tsd"), url, "utente", "segreto"));
                Assert.Equal(0, f.Example(out output, "info", f.F("chunked.tsd")));
                Assert.Contains("Tipo: TimestampedData", output);
            }
            finally
            {
                serve.Join(10000);
                relay.Close();
            }
        }

        [Fact]
        public void SignatureTimestampIsAddedAndExtracted()
        {
            string output;
            Assert.Equal(0, f.Example(out output, "sigstamp", f.F("doc.txt.p7m"), f.F("ts.p7m"), f.TsaUrl, "utente", "segreto"));
            Assert.Equal(0, f.Example(out output, "info", f.F("ts.p7m")));
            Assert.Matches(@"\| marca 20\d\d-\d\d-\d\dT.* CN=TSA locale di prova", output);
            Assert.Equal(0, f.Example(out output, "sigtoken", f.F("ts.p7m"), f.F("ts.tst")));
            SignedCms token = new SignedCms();
            token.Decode(File.ReadAllBytes(f.F("ts.tst")));
            token.CheckSignature(true);
            Assert.Equal("1.2.840.113549.1.9.16.1.4", token.ContentInfo.ContentType.Value);

            // The rebuilt P7M keeps its signature and content; a signer is stamped once only.
            SignedCms stamped = new SignedCms();
            stamped.Decode(File.ReadAllBytes(f.F("ts.p7m")));
            stamped.CheckSignature(true);
            Assert.Equal(f.Content, stamped.ContentInfo.Content);
            Assert.Equal(1, f.Example(out output, "sigstamp", f.F("ts.p7m"), f.F("ts2.p7m"), f.TsaUrl, "utente", "segreto"));
            Assert.Contains("Firma già marcata temporalmente.", output);
        }

        [Fact]
        public void SignStopsAtTheHardwareDeviceCheck()
        {
            Process certmgr = f.Start("-add -c -p prova My " + f.F("signer.pfx"), "certmgr");
            certmgr.StandardOutput.ReadToEnd();
            certmgr.WaitForExit();

            string output;
            Assert.Equal(1, f.Example(out output, "sign", f.F("doc.txt"), f.F("signed.p7m"), f.Signer.Thumbprint));
            Assert.Contains("Non è possibile effettuare la firma elettronica con un certificato non proveniente da un dispositivo hardware.", output);
            Assert.False(File.Exists(f.F("signed.p7m")));

            Assert.Equal(1, f.Example(out output, "sign", f.F("doc.txt"), f.F("signed.p7m"), "00"));
            Assert.Contains("Certificato non trovato.", output);
        }

        [Fact]
        public void TrustListMustBeSignedByTheEmbeddedCertificate()
        {
            string output;
            Assert.Equal(0, f.Example(out output, "trustlist", f.F("cnipa.zip.p7m")));
            Assert.Single(Directory.GetFiles(f.F("config/.mono/certs/Trust")));

            Assert.Equal(1, f.Example(out output, "trustlist", f.F("other.zip.p7m")));
            Assert.Contains("Firma effettuata con un certificato non previsto.", output);
        }

        private static int Find(byte[] data, byte[] part)
        {
            for (int i = 0; ; i++)
            {
                int j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length) return i;
            }
        }
    }
}
