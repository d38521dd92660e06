using System;
using System.Collections.Generic;
using System.Reflection;
using VALLAREX.Utils;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.Collections;
using VALLAREX.Utils.Trace;
using VALLAREX.Configuration;


namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    ///     Classe di provider dei canali di comunicazione fra client e server
    /// </summary>
    public class DynaCaller
    {
        #region Public API


        /// <summary>
        /// Key del file di parametri per i parametri del canale Host dinamico
        /// </summary>
        public const string C_HOSTKEY = "wcfhost";

        /// <summary>
        /// Key del file di parametri per i parametri del canale Port dinamico
        /// </summary>
        public const string C_PORTKEY = "wcfport";


        /// <summary>
        /// Key del file di parametri per i parametri del customercode
        /// </summary>
        public const string C_CUSTOMERCODE = "customercode";

        /// <summary>
        /// Nome del server sul quale sono posizionati gli oggetti remotizzati ed ai quali si conetterà il client
        /// </summary>
        public static String ms_server;


        /// <summary>
        /// Porta TCP definita per effetture la chiamata remota.
        /// </summary>
        private static String ms_channelPort;

        /// <summary>
        /// Protocollo di comunicazione
        /// </summary>
        private static String ms_protocol;

        /// <summary>
        /// Channel type (TCP | HTTP)
        /// </summary>
        private static String ms_channelType;
        private static String ms_rSecured;

        private static TcpChannel tcpChan;
        private static HttpChannel httpChan;

        internal static String mkport;

        // definisce i NOMI delle coppie  InterfaceType/EndPoint

        private static String endpointUser;     // UserManager.IUserManager
        private static String endPointClient;      // Client.IClientServices
        private static String endPointPrivacy;    // Privacy.IPrivacyServices
        private static String endPointWeb;        // Web.IWebServices
        private static String endPointProcess;     // Process.IProcessServices
        private static String endPointStorm;       // Storm.IStormdata, Storm.IStormServices
        private static String endPointPostgreSQL;  // PostgreSql.IPostgreSqlServices
        private static String endPointLicense;     // License.ILicenseServices
        private static String endPointEvents;      // VALLAREXRun.EventSink
        private static String endPointStudio;      // VALLAREXRun.Studio
        private static String endPointAnagra;      // Anagra
        private static String endPointSystem;      // System
        private static String endPointVALLAREXStream1;      // VALLAREXStrem1
        private static String endPointDebugInterface; // Debug   VALLAREX.Cosmo.Interop.IDebug
        private static String endPointMK;

        public static string CustomerCode
        {
            get { return ChannelCache.ms_wcfcustomercode; }
        }
        /// <summary>
        /// Server Name, default localhost
        /// </summary>
        public static string Server
        {
            get { return ChannelCache.ms_wcfserver; }
            set { ChannelCache.ms_wcfserver = value; ConnectionParameters.ms_ConnectionParametersFromConfig = ConnectionParameters.ms_ConnectionParametersFromConfigMK = null; }
        }

        /// <summary>
        /// WCF Port
        /// </summary>
        public static string Port
        {
            get { return ChannelCache.ms_wcfPort; }
            set { ChannelCache.ms_wcfPort = value; ConnectionParameters.ms_ConnectionParametersFromConfig = null; }
        }

        /// <summary>
        /// Protocol used to connect to TCP services
        /// </summary>
        public static string Protocol
        {
            get { return "net.tcp"; }
        }
        /// <summary>
        /// Base address of service
        /// </summary>
        public static string BaseAddress
        {
            get { return ChannelCache.ms_wcfbaseaddress; }
        }
        #endregion

        #region Constructor

        static DynaCaller()
        {
           ms_protocol = string.Empty;
           using (TraceContext o = new TraceContext())
           {
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", C_HOSTKEY, "localhost", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_server);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", C_PORTKEY, "9999", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_channelPort);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "channel", "tcp", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_channelType);

               // parametro di configurazione per crittazione
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "rsecured", "FALSE", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_rSecured);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint01", "ENDPOINT01", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endpointUser);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint02", "ENDPOINT02", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointClient);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint03", "ENDPOINT03", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointPrivacy);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint04", "ENDPOINT04", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointWeb);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint05", "ENDPOINT05", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointProcess);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint06", "ENDPOINT06", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointStorm);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint07", "ENDPOINT07", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointPostgreSQL);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint08", "ENDPOINT08", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointLicense);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint09", "ENDPOINT09", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointEvents);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint10", "ENDPOINT10", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointStudio);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint11", "ENDPOINT11", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointSystem);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint12", "ENDPOINT12", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointVALLAREXStream1);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint13", "ENDPOINT13", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointDebugInterface);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpoint14", "ENDPOINT14", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointAnagra);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "mkport", "9998", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref mkport);
               VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Remoting", "endpointmk", "ENDPOINTMK", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref endPointMK);

               if (ms_channelType.ToUpper() == "TCP")
               {

                   ms_protocol = "tcp://";
                   VALLAREX.Utils.Remoting.ClientSinkProvider clientProvider = new VALLAREX.Utils.Remoting.ClientSinkProvider();
                   IClientChannelSinkProvider lprovider = clientProvider;
                   IDictionary props = new Hashtable();
                   props["port"] = 0;
                   props["typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                   IClientChannelSinkProvider l_ClientFormatterSinkProvider = new BinaryClientFormatterSinkProvider();
                   lprovider.Next = l_ClientFormatterSinkProvider;
                   lprovider = l_ClientFormatterSinkProvider;

                   if (ms_rSecured.ToUpper() == "TRUE")
                   {
                       // criptazione dati
                       IClientChannelSinkProvider lClientChannelSinkProvider = new VALLAREX.Utils.Remoting.Encryption.SecureClientChannelSinkProvider();
                       lprovider.Next = lClientChannelSinkProvider;
                       lprovider = lClientChannelSinkProvider;
                   }

                   String lnetperfrem = null;
                   VALLAREXConfigStorage.GetParameter("SYSTEM", "Client", "Settings", "netperfrem", "FALSE", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lnetperfrem);
                   if (lnetperfrem.ToUpper() == "TRUE")
                   {
                       IClientChannelSinkProvider lClientFormatterSinkProviderRaw = new VALLAREX.Utils.Remoting.ClientSinkProviderRaw();
                       lprovider.Next = lClientFormatterSinkProviderRaw;
                       lprovider = lClientFormatterSinkProviderRaw;
                   }

                   tcpChan = new TcpChannel(props, clientProvider, new BinaryServerFormatterSinkProvider());
                   ChannelServices.RegisterChannel(tcpChan);

               }
               else if (ms_channelType.ToUpper() == "HTTP")
               {
                   ms_protocol = "http://";

                   IDictionary props = new Hashtable();
                   props["port"] = 0;
                   props["typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;


                   BinaryClientFormatterSinkProvider binaryProv = new BinaryClientFormatterSinkProvider();

                   VALLAREX.Utils.Remoting.ClientSinkProvider clientProvider = new VALLAREX.Utils.Remoting.ClientSinkProvider();
                   clientProvider.Next = binaryProv;

                   BinaryServerFormatterSinkProvider binaryserverprovider = new BinaryServerFormatterSinkProvider();
                   binaryserverprovider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

                   httpChan = new HttpChannel(props, clientProvider, binaryserverprovider);
                   ChannelServices.RegisterChannel(httpChan);
               }

           }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Overload del metodo di caricamento di un'oggetto di classe remotizzato sull’host utente
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static object Invoke(Type pType)
        {
            return (Invoke(pType, ConnectionParameters.FromConfig(pType), null));
        }


        /// <summary>
        /// Overload del metodo di caricamento di un'oggetto di classe remotizzato sull’host utente
        /// </summary>
        /// <param name="ptype">Tipo dell'oggetto da caricare</param>
        /// <param name="pCallBack">Callback object</param>
        /// <returns>L'oggetto caricato</returns>
        public static object Invoke(Type pType, object pCallBack)
        {
            return (Invoke(pType, ConnectionParameters.FromConfig(pType), pCallBack));
        }

        /// <summary>
        /// Overload del metodo di caricamento di un'oggetto di classe remotizzato sull’host utente
        /// </summary>
        /// <param name="ptype">Tipo dell'oggetto da caricare</param>
        /// <param name="pConnectionParameters">Parametri di connessione</param>
        /// <param name="pCallback">Callback object</param>
        /// <returns>L'oggetto caricato</returns>
        public static object Invoke(Type pType, ConnectionParameters pConnectionParameters, object pCallback)
        {
            return pfWCFInvoke(pType, pConnectionParameters, pCallback);
        }

        private static object pfWCFInvoke(Type pType, ConnectionParameters pConnectionParameters, object pCallBack)
        {
            if (pType == typeof(Interop.IEventServices))
            {
                if (pCallBack == null)
                {
                    pCallBack = new NullEventServicesCallBack();
                }
            }
            return ChannelCache.SmartCreateChannelWithSmartProxy(pType, pConnectionParameters, pCallBack);
        }

        /// <summary>
        /// Registra il mapping fra l’interfaccia dell'oggetto remotizzato e l’estremo della connessione sull’host dell’interfaccia utente client per poterlo caricare
        /// </summary>
        /// <param name="pType">Tipo dell'oggetto da registrare</param>
        /// <param name="pEndPoint">Estremo dello script di connessione utente sul quale registrarlo </param>
        public static void RegisterType(Type pType, string pEndPoint)
        {
            foreach (ActivatedClientTypeEntry entry in RemotingConfiguration.GetRegisteredActivatedClientTypes()) 
            { 
                if (entry.TypeName == pType.ToString()) 
                { 
                    return;
                } 
            }
            RemotingConfiguration.RegisterActivatedClientType(pType, pEndPoint); 
        }

        /// <summary>
        /// Caricamento e invocazione di un metodo di un'oggetto dato un'assembly file .dll
        /// </summary>
        /// <param name="assemblyPath">Percoorso completo dell'assembly del driver</param>
        /// <param name="classType">Tipo della classe del driver contenente il metodo da invocare dinamicamente</param>
        /// <param name="methodName">Metodo contenuto nell'assembly da invocare</param>
        /// <param name="parameterList">Lista parametri da passare al metodo</param>
        /// <returns></returns>
        public static object MethodInvoke(string pAssemblyPath, string pClassType, string pMethodName, object[] pParameterList)
        {
            Assembly assemF = Assembly.LoadFile(pAssemblyPath);
            Type classF = assemF.GetType(pClassType);

            object lobjectF = Activator.CreateInstance(classF);
            // Search for the method specified
            MethodInfo mi = classF.GetMethod(pMethodName);
            return (mi.Invoke(lobjectF, pParameterList));
        }

        /// <summary>
        /// Invoke to a method in the framework
        /// </summary>
        /// <param name="pAssemblyQualifiedClassName"></param>
        /// <param name="pMethodName"></param>
        /// <param name="pParameterList"></param>
        /// <param name="pIsStatic"></param>
        /// <returns></returns>
        public static object MethodInvoke2(string pAssemblyQualifiedClassName, string pMethodName, object[] pParameterList, Boolean pIsStatic)
        {
            return (MethodInvoke2(pAssemblyQualifiedClassName, pMethodName, pParameterList, pIsStatic, new Type[] { }));
        }

        /// <summary>
        /// Invoke to a method in the framework
        /// </summary>
        /// <param name="pAssemblyQualifiedClassName"></param>
        /// <param name="pMethodName"></param>
        /// <param name="pParameterList"></param>
        /// <param name="pIsStatic"></param>
        /// <param name="pSignature"></param>
        /// <returns></returns>
        public static object MethodInvoke2(string pAssemblyQualifiedClassName, string pMethodName, object[] pParameterList, Boolean pIsStatic, Type[] pSignature)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                try
                {
                    lTraceContext.TraceMessage("pAssemblyQualifiedClassName=" + pAssemblyQualifiedClassName + " pMethodName=" + pMethodName);

                    if (!pIsStatic)
                    {
                        Type ltype = Type.GetType(pAssemblyQualifiedClassName, true, true);
                        object lobject = Activator.CreateInstance(ltype);
                        MethodInfo mi = ltype.GetMethod(pMethodName, pSignature);

                        if (mi == null)
                        {
                            throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyQualifiedClassName);
                        }
                        return (mi.Invoke(lobject, pParameterList));
                    }
                    else
                    {
                        Type ltype = Type.GetType(pAssemblyQualifiedClassName, true, true);
                        MethodInfo mi = ltype.GetMethod(pMethodName, pSignature);
                        if (mi == null)
                        {
                            throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyQualifiedClassName);
                        }

                        return (mi.Invoke(null, pParameterList));
                    }
                }
                catch (Exception lexception)
                {
                    lTraceContext.TraceError(lexception, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }
        }

        /// <summary>
        /// Caricamento e invocazione assemblato/classe/metodo
        /// </summary>
        /// <param name="pAssemblyName">Path dell'assembly del driver</param>
        /// <param name="pClassname">Tipo della classe del driver contenente il metodo da invocare dinamicamente</param>
        /// <param name="pMethodName">Metodo da invocare dinamicamente</param>
        /// <param name="pParameterList">Lista parametri da passare al metodo</param>
        /// <param name="pIsStatic"></param>
        /// <returns></returns>
        public static object MethodInvoke2(string pAssemblyName, string pClassname, string pMethodName, object[] pParameterList, Boolean pIsStatic)
        {
            return (MethodInvoke2(pAssemblyName, pClassname, pMethodName, pParameterList, pIsStatic, new Type[] { }));
        }

        /// <summary>
        /// Caricamento e invocazione assemblato/classe/metodo
        /// </summary>
        /// <param name="pAssemblyName">Path dell'assembly del driver</param>
        /// <param name="pClassname">Tipo della classe del driver contenente il metodo da invocare dinamicamente</param>
        /// <param name="pMethodName">Metodo da invocare dinamicamente</param>
        /// <param name="pParameterList">Lista parametri da passare al metodo</param>
        /// <param name="pIsStatic"></param>
        /// <param name="pSignature"></param>
        /// <returns></returns>
        public static object MethodInvoke2(string pAssemblyName, string pClassname, string pMethodName, object[] pParameterList, Boolean pIsStatic, Type[] pSignature)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                try
                {
                    lTraceContext.TraceMessage("pAssemblyName=" + pAssemblyName + " pClassname=" + pClassname + " pMethodName=" + pMethodName);

                    if (!pIsStatic)
                    {
                        object lobject = Activator.CreateInstance(pAssemblyName, pClassname).Unwrap();

                        Type ltype = lobject.GetType();
                        MethodInfo mi = ltype.GetMethod(pMethodName, pSignature);

                        if (mi == null)
                        {
                            throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyName + "." + pClassname);
                        }
                        return (mi.Invoke(lobject, pParameterList));
                    }
                    else
                    {
                        Type ltype = Type.GetType(pClassname + ", " + pAssemblyName, true, true);
                        MethodInfo mi = ltype.GetMethod(pMethodName, pSignature);

                        if (mi == null)
                        {
                            throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyName + "." + pClassname);
                        }
                        return (mi.Invoke(null, pParameterList));
                    }
                }
                catch (Exception lexception)
                {
                    lTraceContext.TraceError(lexception, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }
        }

        /// <summary>
        /// Chiude e scarica tutti i canali aperti
        /// </summary>
        public static void DisconnectAll()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                ChannelCache.DisconnectAll();
            }
        }

        /// <summary>
        /// Chiude e scarica il canale aperto per uno specifco tipo di oggetto
        /// </summary>
        public static void Disconnect(Type ptype, object pCallBack)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                ChannelCache.Disconnect(ptype, ChannelCache.ms_wcfserver, ChannelCache.ms_wcfPort, ChannelCache.ms_wcfbaseaddress, pCallBack);
            }
        }

        #endregion

    }
}
