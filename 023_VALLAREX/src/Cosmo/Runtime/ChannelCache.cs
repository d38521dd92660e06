/*
 * Builds, caches and replaces WCF client channels over net.tcp for the runtime's service
 * contracts. The static constructor reads every remoting setting once from the product config.
 * pfCreateBinding turns those strings into a CustomBinding made of a compressing dynamic encoder
 * around binary encoding, optional SSL, and TCP transport. GetCustomBinding keeps one such binding
 * for each security combination. Every cache is keyed by the URL from pfMakeFullKey, with the
 * callback's hash code appended for duplex contracts. SmartCreateChannel returns an open cached
 * channel or calls pfCreateChannel, which reuses or builds a ChannelFactory, retires the previous
 * channel for that key and records the new one so that Disconnect and DisconnectAll can close it
 * later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Diagnostics;
using System.Net;
using System.ServiceModel.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Reflection;

using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.WCF;
using VALLAREX.Utils.WCF.Encoders;
using VALLAREX.Cosmo.Runtime;
//per gestire la gzip della comunicazione
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
//per la sescuring
using System.Security.Cryptography.X509Certificates;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// All state is static, so every caller in the process shares the same bindings, factories,
    /// channels and proxies.
    /// </summary>
    internal static class ChannelCache
    {
        /// <summary>
        /// Settings are kept as the raw strings read from config and are parsed where they are
        /// used. The internal ones are also read by ConnectionParameters and SecurityParameters to
        /// build their defaults.
        /// </summary>
        internal static string ms_wcfbaseaddress;
        internal static string ms_wcfsecured;
        internal static string ms_wcfrequiresclientcert;
        internal static string ms_wcfserver;
        internal static string ms_wcfcustomercode;
        internal static string ms_wcfPort;
        internal static string ms_wcfmkbaseaddress;
        internal static string ms_wcfmkport;
        /// <summary>
        /// These are parsed by pfCreateBinding, and a value that is not an integer makes binding
        /// creation throw.
        /// </summary>
        private static string ms_wcfMaxReceivedMessageSize;
        private static string ms_wcfMaxStringContentLength;
        private static string ms_wcfmaxArrayLength;
        private static string ms_wcfMaxConnections;
        private static string ms_wcfReceiveTimeoutMinutes;
        private static string ms_wcfSendTimeoutMinutes;
        /// <summary>
        /// The four pool and limit settings default to empty. An empty or non-numeric value fails
        /// int.TryParse in pfCreateBinding, so the WCF or ServicePointManager default is kept.
        /// </summary>
        private static string ms_DefaultConnectionLimit = "";
        private static string ms_ConnectionPoolSettings_IdleTimeoutInSeconds = "";
        private static string ms_ConnectionPoolSettings_LeaseTimeoutInSeconds = "";
        private static string ms_ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint = "";
        /// <summary>
        /// This is parsed in the static constructor and applied as OperationTimeout to each new
        /// channel.
        /// </summary>
        private static int ms_wcfOperationTimeoutInSeconds;
        /// <summary>
        /// It is compared with TRUE ignoring case. Any other value turns off channel reuse for
        /// every contract except IEventServices.
        /// </summary>
        private static string ms_enablechannelcache;
        private static string ms_CloseChannelMode;

        /// <summary>
        /// Built in the static constructor from the wcfsecured and wcfrequiresclientcert settings.
        /// </summary>
        private static SecurityParameters ms_SecurityParametersFromConfig;

        /// <summary>
        /// There is one lazily built binding per security combination, filled by GetCustomBinding.
        /// Each stays null until it is first requested.
        /// </summary>
        private static CustomBinding ms_CustomBindingNoSec = null;
        private static CustomBinding ms_CustomBindingYesSecYesClientOut = null;
        private static CustomBinding ms_CustomBindingYesSecNoClientOut = null;

        /// <summary>
        /// Holds ChannelFactory&lt;I&gt; objects keyed by pfMakeFullKey, so a factory is built once
        /// per address, contract and callback. No method here removes entries.
        /// </summary>
        private static Dictionary<string, object> ms_ChannelFactoryCache = new Dictionary<string, object>();
        /// <summary>
        /// Holds the wrappers from SmartCreateChannelWithSmartProxy under the same kind of key. No
        /// method here removes entries.
        /// </summary>
        private static Dictionary<string, object> ms_SmartProxyCache = new Dictionary<string, object>();

        //questo cache serve per il close di tutte le cxn
        private static Dictionary<string, object> ms_ChannelCache = new Dictionary<string, object>();

        //---------------------------------------------------------
        //static init
        //---------------------------------------------------------
        static ChannelCache()
        {
            // Each GetParameter call reads the Client/remoting section and falls back to the
            // default given. Only OperationTimeoutInSeconds is parsed here; the rest are checked
            // when a binding is built.
            using (TraceContext lTraceContext = new TraceContext())
            {
                //####################################MARCHE DI COSMO##############################################
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfbaseaddress", "bpointds", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfbaseaddress);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfsecured", "false", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfsecured);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfrequiresclientcert", "false", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfrequiresclientcert);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "customercode", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfcustomercode);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfhost", "localhost", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfserver);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfport", "808", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfPort);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "MaxReceivedMessageSize", "21000000", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfMaxReceivedMessageSize);
                // 2147483647 is Int32.MaxValue, so by default the string and array quotas impose
                // no practical limit.
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "MaxStringContentLength", "2147483647", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfMaxStringContentLength);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "maxArrayLength", "2147483647", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfmaxArrayLength);
                string lparStringValue = "";
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "OperationTimeoutInSeconds", "43200", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lparStringValue);
                // int.Parse throws on a non-numeric value. That fails the static constructor, and
                // with it every later use of ChannelCache.
                ms_wcfOperationTimeoutInSeconds = int.Parse(lparStringValue);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "MaxConnections", "20", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfMaxConnections);
                // This base address and port are used only for IMakeConv, through
                // ConnectionParameters.FromConfig. The host is the shared wcfhost.
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfmkbaseaddress", "bpointdsmk", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfmkbaseaddress);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfmkport", "808", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfmkport);
                
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "enablechannelcache", "TRUE", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_enablechannelcache);

                // Only CLOSE, in any letter case, closes the replaced channel gracefully. Any
                // other value, including the default, aborts it, unless caching is off.
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "CloseChannelMode", "Abort", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_CloseChannelMode);

                //----------------------------connection spec--------------------------------
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "receivetimeoutminutes", "360", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfReceiveTimeoutMinutes);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "sendtimeoutminutes", "360", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_wcfSendTimeoutMinutes);
                // This is empty by default, so ServicePointManager keeps its own limit unless one
                // is configured.
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "DefaultConnectionLimit", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_DefaultConnectionLimit);
                
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "ConnectionPoolSettings_IdleTimeoutInSeconds", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_ConnectionPoolSettings_IdleTimeoutInSeconds);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "ConnectionPoolSettings_LeaseTimeoutInSeconds", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_ConnectionPoolSettings_LeaseTimeoutInSeconds);
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ms_ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint);
                //corrente
                ms_SecurityParametersFromConfig = new SecurityParameters();
                // Secured and RequiresClientCertificate stay strings and are compared with TRUE
                // ignoring case wherever they are read.
                ms_SecurityParametersFromConfig.Secured = ms_wcfsecured;
                ms_SecurityParametersFromConfig.RequiresClientCertificate = ms_wcfrequiresclientcert;
            }
        }

        /// <summary>
        /// Maps the two flags onto one of three shared bindings and builds each on first use. Null
        /// or empty counts as false. The client-certificate flag only matters when Secured is TRUE,
        /// so Secured=false with RequiresClientCertificate=true still gets the unsecured binding.
        /// </summary>
        private static CustomBinding GetCustomBinding(SecurityParameters pSecurityParameters)
        {
            if (!string.IsNullOrEmpty(pSecurityParameters.Secured) && pSecurityParameters.Secured.ToUpper() == "TRUE")
            {
                //---->SECURE TRUE,CLIENT CERT TRUE
                if (!string.IsNullOrEmpty(pSecurityParameters.RequiresClientCertificate) && pSecurityParameters.RequiresClientCertificate.ToUpper() == "TRUE")
                {
                    if (ms_CustomBindingYesSecYesClientOut == null)
                    {
                        ms_CustomBindingYesSecYesClientOut = pfCreateBinding("true", "true");
                    }
                    return ms_CustomBindingYesSecYesClientOut;
                }
                else
                //---->SECURE TRUE,CLIENT CERT FALSE
                {
                    if (ms_CustomBindingYesSecNoClientOut == null)
                    {
                        ms_CustomBindingYesSecNoClientOut = pfCreateBinding("true", "false");
                    }
                    return ms_CustomBindingYesSecNoClientOut;
                }
            }
            else
            //---->SECURE FALSE
            {
                if (ms_CustomBindingNoSec == null)
                {
                    ms_CustomBindingNoSec = pfCreateBinding("false", "false");
                }
                return ms_CustomBindingNoSec;          
            }
        }

        /// <summary>
        /// Builds a binding with the encoder first, then the optional SSL stream security, then TCP
        /// transport. WCF needs the transport element last, so SSL has to be added before it.
        /// Required settings that are not integers throw, while the optional pool settings are
        /// skipped when they don't parse.
        /// </summary>
        private static CustomBinding pfCreateBinding(string psecured, string prequiresclientcert)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                CustomBinding binding = new CustomBinding();
                // The dynamic element wraps the binary encoder registered under the name
                // BinaryMessageEncoding, which is also its default encoding. It is set to all
                // compression algorithms at maximum level.
                DynamicEncoderMessageBindingElement dynamicBindingElement = new DynamicEncoderMessageBindingElement();
                dynamicBindingElement.DefaultMessageEncoding = "BinaryMessageEncoding"; ;
                dynamicBindingElement.Providers = "CLR";
                dynamicBindingElement.Algorithms = CompressionAlgorithm.All;
                dynamicBindingElement.Levels = CompressionLevel.Maximum;
                // This same binary element instance has its reader quotas set further down, after
                // it has already been added to the wrapper.
                BinaryMessageEncodingBindingElement lBinaryMessageEncodingBindingElement = new BinaryMessageEncodingBindingElement();
                dynamicBindingElement.InnerBindingElements.Add("BinaryMessageEncoding", lBinaryMessageEncodingBindingElement);
                binding.Elements.Add(dynamicBindingElement);

                if (psecured.ToUpper() == "TRUE")
                {
                    lTraceContext.TraceMessage("ms_wcfsecured=true. Adding SslStreamSecurityBindingElement");
                    SslStreamSecurityBindingElement lSslStreamSecurityBindingElement = new SslStreamSecurityBindingElement();
                    // When a client certificate is required, pfCreateChannel also puts the
                    // certificate from LoadCert on the factory's credentials.
                    if (prequiresclientcert.ToUpper() == "TRUE")
                    {
                        lSslStreamSecurityBindingElement.RequireClientCertificate = true;
                    }
                    binding.Elements.Add(lSslStreamSecurityBindingElement);
                }

                TcpTransportBindingElement tcpTransportElement = new TcpTransportBindingElement();
                binding.Elements.Add(tcpTransportElement);

                //transport parameters
                int lwcfMaxConnections = 0;
                if (!int.TryParse(ms_wcfMaxConnections, out lwcfMaxConnections))
                {
                    throw new Exception("Canot convert ms_wcfMaxConnections=" + ms_wcfMaxConnections + " to a valid integer value");
                }
                // Zero leaves MaxPendingConnections at its WCF default. MaxConnections must still
                // parse, or the binding throws.
                if (lwcfMaxConnections != 0)
                {
                    tcpTransportElement.MaxPendingConnections = lwcfMaxConnections;
                }

                int lDefaultConnectionLimit = 0;
                // ServicePointManager.DefaultConnectionLimit is a process-wide static setting. It
                // is set again every time a binding is built.
                if (int.TryParse(ms_DefaultConnectionLimit, out lDefaultConnectionLimit))
                {
                    ServicePointManager.DefaultConnectionLimit = lDefaultConnectionLimit;
                }

                int lIdleTimeoutInSeconds = 0;
                if (int.TryParse(ms_ConnectionPoolSettings_IdleTimeoutInSeconds, out lIdleTimeoutInSeconds))
                {                    
                    // TimeSpan(0, 0, s) takes seconds, so a setting of 90 gives 1 minute 30
                    // seconds.
                    tcpTransportElement.ConnectionPoolSettings.IdleTimeout = new TimeSpan(0, 0, lIdleTimeoutInSeconds);
                }

                int lLeaseTimeoutInSeconds = 0;
                if (int.TryParse(ms_ConnectionPoolSettings_LeaseTimeoutInSeconds, out lLeaseTimeoutInSeconds))
                {
                    tcpTransportElement.ConnectionPoolSettings.LeaseTimeout = new TimeSpan(0, 0, lLeaseTimeoutInSeconds);
                }

                int lMaxOutboundConnectionsPerEndpoint = 0;
                if (int.TryParse(ms_ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint, out lMaxOutboundConnectionsPerEndpoint))
                {
                    tcpTransportElement.ConnectionPoolSettings.MaxOutboundConnectionsPerEndpoint = lMaxOutboundConnectionsPerEndpoint;
                }

                // The trace shows the effective values, which are the WCF defaults when the
                // settings were left empty.
                lTraceContext.TraceMessage("DefaultConnectionLimit=" + ServicePointManager.DefaultConnectionLimit +
                " IdleTimeout=" + tcpTransportElement.ConnectionPoolSettings.IdleTimeout +
                " LeaseTimeout= " + tcpTransportElement.ConnectionPoolSettings.LeaseTimeout +
                " MaxOutboundConnectionsPerEndpoint=" + tcpTransportElement.ConnectionPoolSettings.MaxOutboundConnectionsPerEndpoint);
                //end of transport paramters

                //reader paramters
                int lwcfMaxArrayLength = 0;
                if (!int.TryParse(ms_wcfmaxArrayLength, out lwcfMaxArrayLength))
                {
                    throw new Exception("Canot convert ms_wcfmaxArrayLength=" + ms_wcfmaxArrayLength + " to a valid integer value");
                }
                lBinaryMessageEncodingBindingElement.ReaderQuotas.MaxArrayLength = lwcfMaxArrayLength;

                int lwcfMaxStringContentLength = 0;
                if (!int.TryParse(ms_wcfMaxStringContentLength, out lwcfMaxStringContentLength))
                {
                    throw new Exception("Canot convert ms_wcfMaxStringContentLength=" + ms_wcfMaxStringContentLength + " to a valid integer value");
                }
                lBinaryMessageEncodingBindingElement.ReaderQuotas.MaxStringContentLength = lwcfMaxStringContentLength;

                // Depth and bytes per read have no config setting and are always set to
                // Int32.MaxValue.
                lBinaryMessageEncodingBindingElement.ReaderQuotas.MaxDepth = Int32.MaxValue;
                lBinaryMessageEncodingBindingElement.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                //end of reader parameters


                //other paramters

                int lwcfMaxReceivedMessageSize = 0;
                if (!int.TryParse(ms_wcfMaxReceivedMessageSize, out lwcfMaxReceivedMessageSize))
                {
                    throw new Exception("Canot convert ms_MaxReceivedMessageSize=" + ms_wcfMaxReceivedMessageSize + " to a valid integer value");
                }
                // The default of 21000000 means a received message larger than 21,000,000 bytes is
                // rejected by the transport.
                tcpTransportElement.MaxReceivedMessageSize = lwcfMaxReceivedMessageSize;

                int lReceiveTimeoutMinutes = 0;
                if (!int.TryParse(ms_wcfReceiveTimeoutMinutes, out lReceiveTimeoutMinutes))
                {
                    throw new Exception("Canot convert ms_wcfReceiveTimeoutMinutes=" + ms_wcfReceiveTimeoutMinutes + " to a valid integer value");
                }
                // For example, the default of 360 minutes gives a 6-hour receive timeout.
                binding.ReceiveTimeout = TimeSpan.FromMinutes(lReceiveTimeoutMinutes);

                int lSendTimeoutMinutes = 0;
                if (!int.TryParse(ms_wcfSendTimeoutMinutes, out lSendTimeoutMinutes))
                {
                    throw new Exception("Canot convert ms_wcfSendTimeoutMinutes=" + ms_wcfSendTimeoutMinutes + " to a valid integer value");
                }
                binding.SendTimeout = TimeSpan.FromMinutes(lSendTimeoutMinutes);
                //end of other parameters


                return binding;
            }
        }

        private static string pfMakeFullAddress(Type pType, string pServer, string pport, string pwcfbaseaddress)
        {
            //0)handle nullable base address
            string lWCFBaseAddress = (string.IsNullOrEmpty(pwcfbaseaddress) ? "" : pwcfbaseaddress + "/");
            //1)prepare wcf url
            return "net.tcp://" + pServer + ":" + int.Parse(pport).ToString() + "/" + lWCFBaseAddress + pType.Name + ".svc";
        }

        /// <summary>
        /// The key is the same URL pfMakeFullAddress builds, so host, port, base address and
        /// contract name all tell keys apart. Security parameters are not part of the key.
        /// </summary>
        private static string pfMakeFullKey(Type pType, string pServer, string pport, string pwcfbaseaddress, object pCallback)
        {
            //0)handle nullable base address
            string lWCFBaseAddress = (string.IsNullOrEmpty(pwcfbaseaddress) ? "" : pwcfbaseaddress + "/");
            //1)prepare wcf url
            string lFullKey = "net.tcp://" + pServer + ":" + int.Parse(pport).ToString() + "/" + lWCFBaseAddress + pType.Name + ".svc";
            if (pCallback != null)
            {
                //lo faccio perche altrimenti la cache null-save non e azzerabile da xp perche non puo
                //conoscere l'oggetto di callback
                lFullKey = lFullKey + "_" + pCallback.GetHashCode().ToString();
            }
            return lFullKey;
        }

        /// <summary>
        /// Closes every channel recorded by pfCreateChannel. The keys are copied first because
        /// entries are removed inside the loop, and changing a Dictionary while enumerating it
        /// throws. A channel whose Close throws is traced and stays in the cache. The factory and
        /// proxy caches are left as they are.
        /// </summary>
        public static void DisconnectAll()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                try
                {
                    List<string> lKeyCollection = new List<string>(ms_ChannelCache.Keys);
                    foreach (string lKey in lKeyCollection)
                    {
                        ICommunicationObject lICommunicationObject = ms_ChannelCache[lKey] as ICommunicationObject;
                        try
                        {
                            lICommunicationObject.Close();
                            ms_ChannelCache.Remove(lKey);
                        }
                        catch (Exception E)
                        {
                            lTraceContext.TraceError(E, TraceEventType.Error);
                        }
                    }
                }
                catch (Exception E)
                {
                    lTraceContext.TraceError(E, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Rebuilds the key from the arguments, so the callback must have the same hash code as the
        /// one used at creation for the entry to be found. The entry is removed before Close, so it
        /// is gone even if Close throws, which is only traced. An unknown key does nothing.
        /// </summary>
        public static void Disconnect(Type pType, string pServer, string pport, string pwcfbaseaddress, object pCallBack)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                try
                {
                    string lFullKey;
                    lFullKey = pfMakeFullKey(pType, pServer, pport, pwcfbaseaddress, pCallBack);
                    if (ms_ChannelCache.ContainsKey(lFullKey))
                    {
                        ICommunicationObject lICommunicationObject = ms_ChannelCache[lFullKey] as ICommunicationObject;
                        ms_ChannelCache.Remove(lFullKey);
                        lICommunicationObject.Close();
                    }
                }
                catch (Exception E)
                {
                    lTraceContext.TraceError(E, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Returns one cached wrapper per key, creating the _wcfproxy class that matches pType from
        /// the fixed list below. Because security is not in the key, a later call for the same
        /// address with different SecurityParameters returns the wrapper built first.
        /// </summary>
        public static object SmartCreateChannelWithSmartProxy(Type pType, ConnectionParameters pConnectionParameters, object pCallBack)
        {
            string lHost = pConnectionParameters.Host;
            string lBaseAddres = pConnectionParameters.BaseAddress;
            string lPort = pConnectionParameters.Port;
            SecurityParameters lSecurityParameters = pConnectionParameters.SecurityParameters;

            object lSmartProxy = null;
            string lFullKey = pfMakeFullKey(pType, lHost, lPort, lBaseAddres, pCallBack);
            if (ms_SmartProxyCache.ContainsKey(lFullKey))
            {
                lSmartProxy = ms_SmartProxyCache[lFullKey];
            }
            else
            {
                if (pType == typeof(IUserServices))
                {
                    lSmartProxy = new IUserServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters,pCallBack);
                }
                else if (pType == typeof(IDebugInterface))
                {
                    lSmartProxy = new IDebugInterface_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(ILicenseServices))
                {
                    lSmartProxy = new ILicenseServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IWebServices))
                {
                    lSmartProxy = new IWebServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IClientServices))
                {
                    lSmartProxy = new IClientServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IPrivacyServices))
                {
                    lSmartProxy = new IPrivacyServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IProcessServices))
                {
                    lSmartProxy = new IProcessServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IPostgreSQLServices))
                {
                    lSmartProxy = new IPostgreSQLServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IStormServices))
                {
                    lSmartProxy = new IStormServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(ISystemServices))
                {
                    lSmartProxy = new ISystemServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IWKIStream1))
                {
                    lSmartProxy = new IWKIStream1_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IMakeConv))
                {
                    lSmartProxy = new IMakeConv_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }
                else if (pType == typeof(IEventServices))
                {
                    lSmartProxy = new IEventServices_wcfproxy(lHost, lPort, lBaseAddres, lSecurityParameters, pCallBack);
                }

                else
                {
                    // Unknown contract types throw here, before anything is cached.
                    throw new Exception("Unknown type=" + pType.Name);
                }

                ms_SmartProxyCache[lFullKey] = lSmartProxy;

            }
            return lSmartProxy;
        }

        /// <summary>
        /// Same as the overload below with pForceCreateNewChannelInstance set to false, so an open
        /// cached channel is reused.
        /// </summary>
        public static I SmartCreateChannel<I>(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack) where I : class
        {
            return SmartCreateChannel<I>(pServer, pport, pwcfbaseaddress, pSecurityParameters, pCallBack, false);
        }

        /// <summary>
        /// When enablechannelcache is not TRUE, every call creates a new channel, except for
        /// IEventServices, which always takes the cache path. Otherwise an open cached channel is
        /// returned. A missing entry, a forced request or a channel in any other state goes to
        /// pfCreateChannel, which replaces the entry.
        /// </summary>
        public static I SmartCreateChannel<I>(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack, bool pForceCreateNewChannelInstance) where I : class
        {
            string lFullKey = pfMakeFullKey(typeof(I), pServer, pport, pwcfbaseaddress, pCallBack);

            if (ms_enablechannelcache.ToUpper() != "TRUE" && typeof(I)!= typeof(IEventServices))
            {
                return pfCreateChannel<I>(pServer, pport, pwcfbaseaddress, pSecurityParameters, pCallBack);
            }
            else
            {
                //cache enable
                if (!pForceCreateNewChannelInstance && ms_ChannelCache.ContainsKey(lFullKey))
                {
                    ICommunicationObject lICommunicationObject = ms_ChannelCache[lFullKey] as ICommunicationObject;
                    // Only Opened counts, so a cached channel still in the Created, Faulted or
                    // Closed state is replaced by a new one.
                    if (lICommunicationObject.State == CommunicationState.Opened)
                    {
                        return lICommunicationObject as I;
                    }
                    else
                    {
                        return pfCreateChannel<I>(pServer, pport, pwcfbaseaddress, pSecurityParameters, pCallBack);
                    }
                }
                else
                {
                    return pfCreateChannel<I>(pServer, pport, pwcfbaseaddress, pSecurityParameters, pCallBack);
                }
            }
        }

        /// <summary>
        /// Creates a channel for the key, building and caching its ChannelFactory on first use. A
        /// non-null callback makes the factory duplex, with an InstanceContext around that callback
        /// object. The new channel gets the configured OperationTimeout, any earlier channel for
        /// the key is closed or aborted, and the new channel becomes the cache entry even when
        /// caching is off.
        /// </summary>
        private static I pfCreateChannel<I>(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack) where I : class
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                ChannelFactory<I> lChannelFactory;

                //---->
                string lFullKey = pfMakeFullKey(typeof(I), pServer, pport, pwcfbaseaddress, pCallBack);
                string lFullAddress = pfMakeFullAddress(typeof(I), pServer, pport, pwcfbaseaddress);

                //Prepare ChannelFactory
                if (!ms_ChannelFactoryCache.ContainsKey(lFullKey))
                {
                    //---->
                    EndpointAddress lEndPointaddress = new EndpointAddress(lFullAddress);
                    if (pCallBack != null)
                    {
                        InstanceContext lInstanceContext = new InstanceContext(pCallBack);
                        lTraceContext.TraceMessage("DuplexChannelFactory Before " + lFullAddress);
                        lChannelFactory = new DuplexChannelFactory<I>(lInstanceContext, GetCustomBinding(pSecurityParameters), lEndPointaddress);
                        lTraceContext.TraceMessage("DuplexChannelFactory After " + lFullAddress);
                    }
                    else
                    {
                        lTraceContext.TraceMessage("DuplexChannelFactory Before " + lFullAddress);
                        lChannelFactory = new ChannelFactory<I>(GetCustomBinding(pSecurityParameters), lEndPointaddress);
                        lTraceContext.TraceMessage("DuplexChannelFactory After " + lFullAddress);
                    }

                    lTraceContext.TraceMessage("ms_wcfsecured=" + pSecurityParameters.Secured);
                    // Every factory gets ClientSmartContextBehavior on its endpoint, so every
                    // channel made from it carries that behavior.
                    lChannelFactory.Endpoint.Behaviors.Add(new ClientSmartContextBehavior());
                    if (!string.IsNullOrEmpty(pSecurityParameters.Secured) && pSecurityParameters.Secured.ToUpper() == "TRUE")
                    {
                        lTraceContext.TraceMessage("ms_wcfsecured=true. ms_wcfrequiresclientcert=" + pSecurityParameters.RequiresClientCertificate);
                        if (pSecurityParameters.RequiresClientCertificate.ToUpper() == "TRUE")
                        {
                            // LoadCert loads the certificate once and hands the same instance to
                            // every factory that needs it.
                            lChannelFactory.Credentials.ClientCertificate.Certificate = LoadCert();
                        }
                    }

                    // Factories are cached even when channel caching is off, so later calls for
                    // the key only pay for CreateChannel.
                    ms_ChannelFactoryCache.Add(lFullKey, lChannelFactory);
                }
                else
                {
                    // The key contains I's name, so the factory stored under it was built for this
                    // contract.
                    lChannelFactory = ms_ChannelFactoryCache[lFullKey] as ChannelFactory<I>;
                }

                lTraceContext.TraceMessage("CreateChannel before " + lFullAddress);
                I lNewProxy = lChannelFactory.CreateChannel();
                lTraceContext.TraceMessage("CreateChannel after " + lFullAddress);

                //set timeout
                IContextChannel lIContextChannel = lNewProxy as IContextChannel;
                // For example, the default of 43200 seconds gives 12 hours, since TimeSpan
                // normalises seconds above 59.
                TimeSpan lTimeOut = new TimeSpan(0, 0, ms_wcfOperationTimeoutInSeconds);
                lIContextChannel.OperationTimeout = lTimeOut;

                //---->CLOSE previous channel
                object lOldProxy = null;
                // The previous channel for this key is closed or aborted. With caching off it is
                // closed, so that a call an earlier caller still runs on it can end. A failure is
                // only traced, and the entry is still replaced.
                if (ms_ChannelCache.TryGetValue(lFullKey, out lOldProxy))
                {
                    IContextChannel lOldIContextChannel = lOldProxy as IContextChannel;
                    try
                    {
                        // Abort drops the connection at once, so a caller still holding the old
                        // proxy sees it fail. Close lets a call in progress finish first.
                        if (ms_CloseChannelMode.ToUpper() == "CLOSE" || (ms_enablechannelcache.ToUpper() != "TRUE" && typeof(I) != typeof(IEventServices)))
                        {
                            lTraceContext.TraceMessage("Close before " + lFullAddress);
                            lOldIContextChannel.Close();
                            lTraceContext.TraceMessage("Close after " + lFullAddress);
                        }
                        else
                        {
                            lTraceContext.TraceMessage("Abort before " + lFullAddress);
                            lOldIContextChannel.Abort();
                            lTraceContext.TraceMessage("Abort after " + lFullAddress);
                        }
                    }
                    catch (Exception E)
                    {
                        lTraceContext.TraceError(E, TraceEventType.Error);
                    }
                    ms_ChannelCache.Remove(lFullKey);
                }

                // Add cannot hit a duplicate key, because any old entry was removed just above.
                ms_ChannelCache.Add(lFullKey, lNewProxy);
                return lNewProxy;
            }
        }

        /// <summary>
        /// Loaded once by LoadCert and shared by every factory that needs a client certificate.
        /// </summary>
        private static X509Certificate2 ms_dsclientcertificate;
        /// <summary>
        /// On the first call, reads the pfx embedded as a manifest resource of the executing
        /// assembly and imports it into an X509Certificate2. Later calls return that same instance.
        /// A missing resource gives a null stream, so the length read throws.
        /// </summary>
        public static X509Certificate2 LoadCert()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                if (ms_dsclientcertificate == null)
                {
                    string lIniName = "VALLAREX.StartDSNet";
                    using (Stream lStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(lIniName + ".dsclient.pfx"))
                    {

                        byte[] lFileContent = new Byte[lStream.Length];
                        lStream.Read(lFileContent, 0, (int)lStream.Length);
                        ms_dsclientcertificate = new X509Certificate2();
                        // Importing the pfx keeps its private key, so the certificate can
                        // authenticate the client in the SSL handshake.
                        ms_dsclientcertificate.Import(lFileContent, "<CLIENT_CERTIFICATE_PASSWORD>", X509KeyStorageFlags.DefaultKeySet);
                    }
                }
                lTraceContext.TraceMessage("returning certificate=" + ms_dsclientcertificate.ToString());
                return ms_dsclientcertificate;
            }
        }
    }

    /// <summary>
    /// Gives a duplex IEventServices channel a callback object whose handlers ignore every
    /// notification. Multiple concurrency without the synchronization context lets callbacks run on
    /// any thread, and the empty bodies make overlapping calls harmless.
    /// </summary>
    [CallbackBehavior(
        ConcurrencyMode = ConcurrencyMode.Multiple,
        UseSynchronizationContext = false,
        IncludeExceptionDetailInFaults = true)]
    public class NullEventServicesCallBack : IEventServicesCallBack
    {
        /// <summary>
        /// All six handlers are empty, so server notifications are accepted and dropped.
        /// </summary>
        public void OnKeepAlive(string pClientID)
        {
        }

        public void OnLogin(ArrayList pClientList)
        {
        }

        public void OnLogout(ArrayList pClientList)
        {
        }

        public void OnMessageArrived(ChannelMessage pDataChangedMessage)
        {
        }

        public void OnMsgPublish(EventServicesMessage pMessaggio)
        {
        }

        public void OnServerStop()
        {
        }
    }
}
