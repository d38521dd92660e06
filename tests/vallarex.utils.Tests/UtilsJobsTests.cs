using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using VALLAREX.Configuration;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.WCF;
using VALLAREX.Utils.WCF.Encoders;
using Xunit;

namespace VALLAREX.Utils.Tests
{
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IIndexServices
    {
        [OperationContract]
        Hashtable Index(ArrayList words);
    }

    // Word -> ArrayList of positions: the DataContractSerializer cannot read that back, Mono's
    // NetDataContractSerializer neither.
    public class IndexServices : IIndexServices
    {
        public Hashtable Index(ArrayList words)
        {
            Hashtable index = new Hashtable();
            for (int i = 0; i < words.Count; i++)
            {
                if (!index.ContainsKey(words[i]))
                    index[words[i]] = new ArrayList();
                ((ArrayList)index[words[i]]).Add(i);
            }
            index["by"] = SmartContext.GetSmartContext().ExtendedInfo[SmartContext.WELLKNOWNEXTENDEDINFO_USERNAME];
            return index;
        }
    }

    // The config store reads HKLM\Software\Solritia Dalnovik Italia\SuiteJaldarel (as setup writes it) once, in its
    // static constructor: the registry (Mono's, in a folder of this test) and the system file are made first.
    public class UtilsJobsTests
    {
        static readonly string Id = Guid.NewGuid().ToString("N");
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "utils024-" + Id);
        static readonly string SystemFile = Path.Combine(Dir, "cfg" + Id + ".xml");

        static UtilsJobsTests()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
            {
                key.SetValue("WKICONFIG", SystemFile);
                key.SetValue("WKISCHEMA", Path.Combine(Dir, "wkiconfig.xsd"));
            }
            File.WriteAllText(SystemFile, "<VallarexConfig>" +
                "<Product name=\"BPOINT\"><Section name=\"Server\"><Key name=\"Port\"><Attribute name=\"default\" value=\"1000\"/></Key></Section>" +
                "<Section name=\"Server_cfg1\"><Key name=\"Port\"><Attribute name=\"default\" value=\"2000\"/></Key></Section></Product>" +
                "<Product name=\"sti\"><Section name=\"Server\"><Key name=\"Name\"><Attribute name=\"default\" value=\"studisrv\"/></Key></Section></Product>" +
                "</VallarexConfig>");
        }

        static string Get(string product, string section, string key, VALLAREXConfigStorage.PARAMETER_TYPE type)
        {
            string value = "";
            VALLAREXConfigStorage.GetParameter(product, section, key, "default", VALLAREXConfigStorage.DEFAULT_VALUE, type, ref value);
            return value;
        }

        [Fact]
        public void ConfigStoreReadsAndWritesTheSystemFileAndTheClientCopy()
        {
            Assert.Equal("studisrv", Get("sti", "Server", "Name", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));

            VALLAREXConfigStorage.SetParameter("sti", "Server", "Port", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "2001");
            Assert.Equal(2001, VALLAREXConfigStorage.GetParameter("sti", "Server", "Port", "default", 0, VALLAREXConfigStorage.PARAMETER_TYPE.Machine, typeof(int)));
            XmlDocument doc = new XmlDocument();
            doc.Load(SystemFile);
            Assert.NotNull(doc.SelectSingleNode("//Product[@name='sti']/Section[@name='Server']/Key[@name='Port']/Attribute[@name='default'][@value='2001']"));

            // A per-user setting goes to the client copy beside WSIOTEMP, never to the system file.
            VALLAREXConfigStorage.SetParameter("sti", "Login", "LastUserName", "default", VALLAREXConfigStorage.PARAMETER_TYPE.User, "mario");
            Assert.Equal("mario", Get("sti", "Login", "LastUserName", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT));
            Assert.Equal(VALLAREXConfigStorage.DEFAULT_VALUE, Get("sti", "Login", "LastUserName", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));
            string clientFile = Path.Combine(WSIOTempManager.GetTempPath(), Path.GetFileName(SystemFile));
            Assert.Contains("mario", File.ReadAllText(clientFile));
            File.Delete(clientFile);

            VALLAREXConfigStorage.DelParameter("sti", "Server", "Port", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM);
            Assert.Equal(VALLAREXConfigStorage.DEFAULT_VALUE, Get("sti", "Server", "Port", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM));
        }

        [Fact]
        public void TempAndConfigPathsComeFromTheSystemVolumeAndTheRegistry()
        {
            Assert.Equal(SystemFile, WSIOTempManager.GetConfigFullPath());
            Assert.Equal(Dir, WSIOTempManager.GetConfigDirectory());

            string root = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP");
            Assert.Equal(root, WSIOTempManager.GetRootTempPath());
            Assert.Equal(Path.Combine(root, "support"), WSIOTempManager.GetRootSupportPath());
            // Outside Windows the temp folder is per user.
            Assert.Equal(Path.Combine(root, Environment.UserName), WSIOTempManager.GetTempPath().Replace('\\', '/'));
            Assert.True(Directory.Exists(WSIOTempManager.GetTempPath()));
        }

        [Fact]
        public void SaaSConfigFromTheCommandLineMovesServerSectionsAndTempFolder()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vallarex.utils.Tests.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" -AP cfg1");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Dir, "registry");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            string[] lines;
            using (Process p = Process.Start(psi))
            {
                lines = p.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                string errors = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, errors);
            }
            string root = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP");
            Assert.Equal(new[] { "cfg1", "2000", Path.Combine(root, "cfg1") }, lines);
            File.Delete(Path.Combine(root, "cfg1", Environment.UserName, Path.GetFileName(SystemFile)));
        }

        [Fact]
        public void RollFileListenerFromAnAppConfigWritesRollsAndZipsTheTrace()
        {
            string config = Path.Combine(Dir, "trace.config");
            File.WriteAllText(config, "<configuration><system.diagnostics><sources>" +
                "<source name=\"vallarex.utils.Tests\" switchValue=\"All\"><listeners>" +
                "<add name=\"roll\" type=\"VALLAREX.Utils.Trace.RollFileListener, vallarex.utils\" " +
                "initializeData=\"logDirectory=" + Path.Combine(Dir, "log") + ";baseFileName=job;maxFileSize=600;maxFileNumber=3;logretentiondays=5\"/>" +
                "</listeners></source></sources></system.diagnostics></configuration>");
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("trace", null, setup);
            try
            {
                domain.DoCallBack(WriteTrace);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            string first = File.ReadAllText(Path.Combine(Dir, "log", "job_0.log"));
            Assert.Contains("-> static UtilsJobsTests.WriteTrace", first);
            Assert.Contains("message 0", first);
            Assert.Matches(new Regex(@"<- \(\d+[.,]\d{3} sec\.\) UtilsJobsTests\.WriteTrace"), File.ReadAllText(Path.Combine(Dir, "log", "job_1.log")));
            string zip = Directory.GetFiles(Path.Combine(Dir, "logbackup"), "*_job_0.zip").Single();
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            using (StreamReader reader = new StreamReader(archive.Entries.Single().Open()))
            {
                Assert.Contains("message 0", reader.ReadToEnd());
            }
        }

        static void WriteTrace()
        {
            using (TraceContext tc = new TraceContext())
            {
                for (int i = 0; i < 6; i++)
                    tc.TraceMessage("message " + i, TraceEventType.Information);
            }
            // The old file is zipped on a pool thread.
            string backup = Path.Combine(Dir, "logbackup");
            for (int i = 0; i < 100 && !(Directory.Exists(backup) && Directory.GetFiles(backup, "*.zip").Length > 0); i++)
                System.Threading.Thread.Sleep(100);
        }

        [Fact]
        public void ManifestCompareReportsChangedAndMissingFiles()
        {
            string reference = Path.Combine(Dir, "ref"), target = Path.Combine(Dir, "target");
            Directory.CreateDirectory(reference);
            Directory.CreateDirectory(target);
            DateTime when = new DateTime(2024, 1, 15, 10, 30, 0);
            foreach (string name in new[] { "same.dll", "older.dll", "missing.dll", "hourshift.dll", "dell'anno.dll" })
            {
                File.WriteAllText(Path.Combine(reference, name), name);
                File.SetLastWriteTime(Path.Combine(reference, name), when);
            }
            foreach (string name in new[] { "same.dll", "older.dll", "hourshift.dll", "dell'anno.dll" })
                File.WriteAllText(Path.Combine(target, name), name);
            File.SetLastWriteTime(Path.Combine(target, "same.dll"), when);
            File.SetLastWriteTime(Path.Combine(target, "dell'anno.dll"), when);
            File.SetLastWriteTime(Path.Combine(target, "older.dll"), when.AddMinutes(-10));
            File.SetLastWriteTime(Path.Combine(target, "hourshift.dll"), when.AddHours(-1));

            CompareManifestsRequest request = new CompareManifestsRequest();
            DirectoryManifestRequest refRequest = DirectoryManifestRequest.Create(".dll");
            refRequest.DirPaths.Add(reference);
            request.ReferenceManifest = DirectoryManifest.ProduceDirectoryManifest(refRequest);
            DirectoryManifestRequest targetRequest = DirectoryManifestRequest.Create(".dll");
            targetRequest.DirPaths.Add(target);
            request.ToCheckManifest = DirectoryManifest.ProduceDirectoryManifest(targetRequest);

            CompareManifestsResponse response = DirectoryManifest.CompareManifests(request);

            Assert.Equal(5, response.AllResponseItems.Count);
            var failed = response.FailedResponseItems.Cast<CompareManifestsResponseItem>().ToDictionary(i => i.FileName, i => i.CompareOutcome);
            Assert.Equal(2, failed.Count);
            Assert.Equal(CompareOutcome.DateMismatch, failed["older.dll"]);
            Assert.Equal(CompareOutcome.TargetDoesNotExists, failed["missing.dll"]);
        }

        // The binding element as 021's ChannelCache builds it.
        static DynamicEncoderMessageBindingElement RuntimeEncoding()
        {
            DynamicEncoderMessageBindingElement encoding = new DynamicEncoderMessageBindingElement();
            encoding.DefaultMessageEncoding = "BinaryMessageEncoding";
            encoding.Providers = "CLR";
            encoding.Algorithms = CompressionAlgorithm.GZip;
            encoding.Levels = VALLAREX.Utils.WCF.Encoders.CompressionLevel.Optimal;
            encoding.InnerBindingElements.Add("BinaryMessageEncoding", new BinaryMessageEncodingBindingElement());
            return encoding;
        }

        [Fact]
        public void DynamicEncoderCompressesAndReadsBackAMessage()
        {
            // Mono's net.tcp channel drives the stream form of the encoder.
            MessageEncoder encoder = RuntimeEncoding().CreateMessageEncoderFactory().Encoder;
            string body = string.Concat(Enumerable.Repeat("dichiarazione dei redditi ", 300));
            MemoryStream wire = new MemoryStream();

            encoder.WriteMessage(Message.CreateMessage(encoder.MessageVersion, "urn:job", body), wire);

            Assert.Equal(SampleEncoderConstants.MAGICTRIPLE, wire.ToArray().Take(3).ToArray());
            Assert.True(wire.Length < body.Length / 10);
            wire.Position = 0;
            Message received = encoder.ReadMessage(wire, int.MaxValue);
            Assert.Equal("urn:job", received.Headers.Action);
            Assert.Equal(body, received.GetBody<string>());
        }

        [Fact]
        public void DynamicEncoderReadsNoMoreThanTheBindingsMaxReceivedMessageSizeOutOfACompressedMessage()
        {
            // The buffered form, which .NET's net.tcp session drives, of the encoder that Mono's transport takes from the
            // binding's own element once the binding builds its channel factory. Its inner encoding is text, as Mono's
            // binary encoder has no buffered form; Mono's text encoder fills the whole size it may write.
            DynamicEncoderMessageBindingElement encoding = RuntimeEncoding();
            encoding.DefaultMessageEncoding = "TextMessageEncoding";
            encoding.InnerBindingElements.Add("TextMessageEncoding", new TextMessageEncodingBindingElement());
            new CustomBinding(encoding, new TcpTransportBindingElement { MaxReceivedMessageSize = 65536 }).BuildChannelFactory<IDuplexSessionChannel>();
            MessageEncoder encoder = encoding.CreateMessageEncoderFactory().Encoder;
            BufferManager buffers = BufferManager.CreateBufferManager(0, 1 << 20);
            Func<string, int, ArraySegment<byte>> write = (body, size) =>
                encoder.WriteMessage(Message.CreateMessage(encoder.MessageVersion, "urn:job", body), size, buffers);

            Assert.Equal("dichiarazione", encoder.ReadMessage(write("dichiarazione", 65536), buffers).GetBody<string>());
            ArraySegment<byte> large = write(string.Concat(Enumerable.Repeat("dichiarazione dei redditi ", 5000)), 1 << 20);
            Assert.True(large.Count < 65536);
            Assert.Throws<QuotaExceededException>(() => encoder.ReadMessage(large, buffers));
        }

        [Fact]
        public void ContractWithNetDataContractSerializerCarriesCollectionsAndTheSmartContextOverTheRuntimeBinding()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            CustomBinding binding = new CustomBinding(RuntimeEncoding(), new TcpTransportBindingElement());
            string address = "net.tcp://localhost:" + port + "/index";

            using (ServiceHost host = new ServiceHost(typeof(IndexServices)))
            {
                host.AddServiceEndpoint(typeof(IIndexServices), binding, address);
                // Mono's ServiceHost does not collect service behaviours from the class's attributes.
                host.Description.Behaviors.Add(new ServerSmartContextInjectorAttribute());
                host.Open();
                ChannelFactory<IIndexServices> factory = new ChannelFactory<IIndexServices>(binding, address);
                factory.Endpoint.Behaviors.Add(new ClientSmartContextBehavior());
                IIndexServices proxy = factory.CreateChannel();
                SmartContext.GetSmartContext().ExtendedInfo[SmartContext.WELLKNOWNEXTENDEDINFO_USERNAME] = "mario";
                Hashtable index = proxy.Index(new ArrayList { "iva", "irpef", "iva" });
                ((IClientChannel)proxy).Close();
                factory.Close();

                Assert.Equal(new object[] { 0, 2 }, ((ArrayList)index["iva"]).ToArray());
                Assert.Equal(new object[] { 1 }, ((ArrayList)index["irpef"]).ToArray());
                Assert.Equal("mario", index["by"]);
            }
        }
    }
}
