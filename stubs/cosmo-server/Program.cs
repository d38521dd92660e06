// Stand-in for the Cosmo WCF server that vallarex.cosmo.runtime (021) and its callers (StartDSNet 023, UpdateGraf 014)
// reach through DynaCaller/ChannelCache. The server is not rebuilt: this host serves, on loopback, only the
// operations that the client jobs call (Contracts.cs), with the binding the client builds from its config
// (ChannelCache.pfCreateBinding without SSL: DynamicEncoderMessageBindingElement over binary encoding, GZip, then
// TCP), each contract at net.tcp://localhost:<port>/<baseaddress>/<Contract>.svc, the SmartContext read as the
// server does (ServerSmartContextInjectorAttribute), parameters through the UseNetDataContractSerializer formatter.
// Every licence operation refuses: the licence of a module is "not found" (-110), and the DS-SMART licence and trial
// settings (Setup/activationsmart, serversmart, trialperiodsmart, forcedsmart, forcedpremium, setupsmart) are never
// answered, whatever the settings say.
//
// An operation is added as Contracts.cs says: its declaration there, its body in CosmoServices.cs.
//
// Start: mono CosmoServer.exe <folder> [port]   (port 0 or none: a free one; prints "listening <base address>" when
// ready; stops at the end of its input)
//
// The folder is the server's installation, the root of the names it is asked for:
//   cosmoserver.xml        its settings, all optional:
//                          <cosmoserver baseaddress="bpointds" ping="true" pinginterval="120" chunksize="1048576">
//                            <parameter key="Setup" attribute="language" value="it-IT"/>  (GetServerParameter;
//                          </cosmoserver>                                  keys and attributes without case)
//                          baseaddress is the client's Client/remoting/wcfbaseaddress; ping and pinginterval answer
//                          IDebugInterface.PingInfo; chunksize is the largest piece the stream service sends at once.
//                          Also inside: <operator studio="ST01" username="rossi" password="..."/>, the operators that
//                          IUserServices.CreateUserSession authenticates on their studio (studio and name without case),
//                          and <path code="COBOL_SETUP_REMOTO" value="/u/bpointsp"/>, IServerPathInfo.GetServerPath's
//                          answers.
//   menu.xml               the menu DataSet (schema menuds of the interop) that IClientServices.GetMenuData answers
//   <any path>             the files IWKIStream1.GetStream serves, named from the folder with \ or / ("prg\com\...")
//   forclients/            the plugins distributed to the clients: GetStream's special name #forclients# (zipped into
//                          forclients.zip beside it, less the subfolders named by EXCLUDESUBDIRS=a,b), and its
//                          manifest.xml's integrationname is the answer of ISystemServices.GetManifestIntegrationName
//   dssrvimage/, cobolsrvimage/  the client components of Direzione Studio and of the graphic client
//                          (DownloadDSComponentsToClient2, DownloadJALDARELClientGraficoComponentsToClient2: the tree
//                          zipped with its manifest as manifest.xml.new into <image>.zip beside it, in chunks; none:
//                          not applicable)
//   updating.lck           while it stands, ISystemServices.IsServerUpdating answers true
// and it writes there:
//   calls.log              one line "<contract>.<operation>" per call received
//   tempiadempimenti.txt   one line per time-recording row received (ISystemServices.WriteTempiAdempimenti), the
//                          fields in the call's order joined by '|', the time as yyyy-MM-dd HH:mm:ss
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using VALLAREX.Utils.WCF;
using VALLAREX.Utils.WCF.Encoders;

namespace CosmoServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: CosmoServer <folder> [port]");
                return 2;
            }
            int port = args.Length == 2 ? int.Parse(args[1]) : 0;
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            CosmoServices services = new CosmoServices(Path.GetFullPath(args[0]));
            string baseAddress = "net.tcp://localhost:" + port + "/" + services.BaseAddress + "/";

            ServiceHost host = new ServiceHost(services);
            ServiceBehaviorAttribute behavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            behavior.InstanceContextMode = InstanceContextMode.Single;
            behavior.ConcurrencyMode = ConcurrencyMode.Multiple;
            behavior.IncludeExceptionDetailInFaults = true;
            // Mono's ServiceHost does not collect service behaviours from the class's attributes.
            host.Description.Behaviors.Add(new ServerSmartContextInjectorAttribute());
            Binding binding = CreateBinding();
            Type[] contracts = typeof(CosmoServices).GetInterfaces();
            foreach (Type contract in contracts)
            {
                // A base contract (IServerPathInfo, IWKIStreamDownload1) is served by the endpoint of the contract
                // that the client opens, where its operations reach it.
                if (Array.Exists(contracts, other => other != contract && contract.IsAssignableFrom(other)))
                    continue;
                ServiceContractAttribute name = (ServiceContractAttribute)Attribute.GetCustomAttribute(contract, typeof(ServiceContractAttribute), false);
                host.AddServiceEndpoint(contract, binding, baseAddress + name.Name + ".svc");
            }
            host.Open();
            Console.WriteLine("listening " + baseAddress);
            while (Console.In.ReadLine() != null)
            {
            }
            host.Abort();
            return 0;
        }

        /// <summary>
        /// The client's binding without SSL (ChannelCache.pfCreateBinding with its default settings).
        /// </summary>
        private static Binding CreateBinding()
        {
            DynamicEncoderMessageBindingElement encoding = new DynamicEncoderMessageBindingElement();
            encoding.DefaultMessageEncoding = "BinaryMessageEncoding";
            encoding.Providers = "CLR";
            encoding.Algorithms = CompressionAlgorithm.GZip;
            encoding.Levels = CompressionLevel.Optimal;
            BinaryMessageEncodingBindingElement binary = new BinaryMessageEncodingBindingElement();
            binary.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binary.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binary.ReaderQuotas.MaxDepth = int.MaxValue;
            binary.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            encoding.InnerBindingElements.Add("BinaryMessageEncoding", binary);
            TcpTransportBindingElement transport = new TcpTransportBindingElement();
            transport.MaxReceivedMessageSize = 21000000;
            CustomBinding binding = new CustomBinding(encoding, transport);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(360);
            binding.SendTimeout = TimeSpan.FromMinutes(360);
            return binding;
        }
    }
}
