/*
 * Creates and caches WCF client channels over net.tcp for the service contracts in
 * VALLAREX.Cosmo.Interop. The static constructor reads the remoting settings from product
 * configuration once, and those strings then drive three lazily built custom bindings, a channel
 * factory cache and a channel cache, all held in static dictionaries shared by every caller.
 * SmartCreateChannel<I> builds a key from host, port, base address, contract name and optional
 * callback. It then either returns an open cached channel or calls pfCreateChannel, which reuses
 * or builds the factory for that key and replaces any channel stored under it.
 * SmartCreateChannelWithSmartProxy caches one wrapper proxy per key instead, while
 * ConnectionParameters and SecurityParameters supply shared defaults built from the same
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Security;
using System.Net;
using VALLAREX.Utils.Trace;
using VALLAREX.Configuration;


namespace VALLAREX.Cosmo.Runtime
{
  /// <summary>
  /// Every member is static, so settings and caches are process-wide, and the static constructor
  /// runs before any member is first used.
  /// </summary>
  internal static class ChannelCache
  {
    /// <summary>
    /// These four stay empty unless configured; pfCreateBinding applies each only when
    /// Int32.TryParse succeeds, so an empty or non-numeric value leaves the WCF or
    /// ServicePointManager default in place.
    /// </summary>
    private static string ms_DefaultConnectionLimit = "";
    private static string ms_ConnectionPoolSettings_IdleTimeoutInSeconds = "";
    private static string ms_ConnectionPoolSettings_LeaseTimeoutInSeconds = "";
    private static string ms_ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint = "";

    
    /// <summary>
    /// The internal fields are also read by ConnectionParameters.FromConfig and
    /// SecurityParameters.FromConfig to build their shared defaults.
    /// </summary>
    internal static string ms_wcfbaseaddress;
    internal static string ms_wcfsecured;
    internal static string ms_wcfrequiresclientcert;
    internal static string ms_wcfserver;
    internal static string ms_wcfcustomercode;
    internal static string ms_wcfPort;
    internal static string ms_wcfmkbaseaddress;
    internal static string ms_wcfmkport;
    private static string ms_wcfMaxReceivedMessageSize;
    private static string ms_wcfMaxStringContentLength;
    private static string ms_wcfmaxArrayLength;
    private static string ms_wcfMaxConnections;
    private static string ms_wcfReceiveTimeoutMinutes;
    private static string ms_wcfSendTimeoutMinutes;
    /// <summary>
    /// Parsed once in the static constructor and applied as OperationTimeout to each channel
    /// pfCreateChannel creates.
    /// </summary>
    private static int ms_wcfOperationTimeoutInSeconds;
    /// <summary>
    /// Compared to "TRUE" after ToUpper; any other value turns channel reuse off for every contract
    /// except IEventServices.
    /// </summary>
    private static string ms_enablechannelcache;
    /// <summary>
    /// Only "CLOSE" (any case) makes pfCreateChannel Close a replaced channel; every other value
    /// Aborts it, unless caching is off.
    /// </summary>
    private static string ms_CloseChannelMode;
    private static SecurityParameters ms_SecurityParametersFromConfig;


    /// <summary>
    /// One binding per security combination, built on first need by GetCustomBinding and then
    /// shared by every factory that needs it, so settings read by pfCreateBinding are fixed from
    /// that point on.
    /// </summary>
    static CustomBinding ms_CustomBindingNoSec = null;
    static CustomBinding ms_CustomBindingYesSecYesClientOut = null;
    static CustomBinding ms_CustomBindingYesSecNoClientOut = null;
    /// <summary>
    /// Keyed by pfMakeFullKey; holds ChannelFactory&lt;I&gt; or DuplexChannelFactory&lt;I&gt;
    /// objects. No method removes entries, so a factory lives for the process.
    /// </summary>
    static Dictionary<string, object> ms_ChannelFactoryCache = new Dictionary<string, object>();
    /// <summary>
    /// Holds the wrapper proxies created by SmartCreateChannelWithSmartProxy; no method removes
    /// entries.
    /// </summary>
    static Dictionary<string, object> ms_SmartProxyCache = new Dictionary<string, object>();
    /// <summary>
    /// At most one channel per key; pfCreateChannel replaces the entry, and Disconnect and
    /// DisconnectAll remove it.
    /// </summary>
    static Dictionary<string, object> ms_ChannelCache = new Dictionary<string, object>();

    #region Smart Channel

    /// <summary>
    /// Returns one wrapper proxy per key, creating it on the first request. Host, port and base
    /// address come from pConnectionParameters; Int32.Parse in pfMakeFullKey throws if Port is
    /// empty or not a number.
    /// </summary>
    public static object SmartCreateChannelWithSmartProxy(Type pType, ConnectionParameters pConnectionParameters, object pCallBack)
    {
      string pServer = pConnectionParameters.Host;
      string pwcfbaseaddress = pConnectionParameters.BaseAddress;
      string pport = pConnectionParameters.Port;

      SecurityParameters lSecurityParameters = pConnectionParameters.SecurityParameters;



      // The key does not include the security parameters, so a later request for the same address
      // with different security gets the proxy built for the first one.
      string lFullKey = pfMakeFullKey(pType, pServer, pport, pwcfbaseaddress, pCallBack);

      object lSmartChannel = null;

      // A cached proxy is returned as it is; its state is not checked here.
      if (ms_SmartProxyCache.ContainsKey(lFullKey))
      {
        lSmartChannel = ms_SmartProxyCache[lFullKey];
      }
      else
      {

        // Each known contract maps to its wrapper class, and every wrapper is given the same five
        // arguments.
        if (pType == typeof(VALLAREX.Cosmo.Interop.IUserServices))
        {
          lSmartChannel = new IUserServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IDebugInterface))
        {
          lSmartChannel = new IDebugInterface_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.ILicenseServices))
        {
          lSmartChannel = new ILicenseServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IWebServices))
        {
          lSmartChannel = new IWebServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IClientServices))
        {
          lSmartChannel = new IClientServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IPrivacyServices))
        {
          lSmartChannel = new IPrivacyServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IProcessServices))
        {
          lSmartChannel = new IProcessServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IPostgreSQLServices))
        {
          lSmartChannel = new IPostgreSQLServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IStormServices))
        {
          lSmartChannel = new IStormServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IStudioServices))
        {
          lSmartChannel = new IStudioServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IAnagServices))
        {
          lSmartChannel = new IAnagServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.ISystemServices))
        {
          lSmartChannel = new ISystemServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IWKIStream1))
        {
          lSmartChannel = new IWKIStream1_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IMakeConv))
        {
          lSmartChannel = new IMakeConv_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }
        else if (pType == typeof(VALLAREX.Cosmo.Interop.IEventServices))
        {
          lSmartChannel = new IEventServices_wcfproxy(pServer, pport, pwcfbaseaddress, lSecurityParameters, pCallBack);
        }

        else
        {
          // An unlisted type throws before anything is cached, so a retry fails the same way.
          throw new Exception("Unknown type=" + pType.Name);
        }

        // Stored only after successful construction; a wrapper constructor that throws leaves no
        // entry.
        ms_SmartProxyCache[lFullKey] = lSmartChannel;
        return lSmartChannel;
      }

      return lSmartChannel;
    }

    #endregion

    /// <summary>
    /// Runs once, before the first use of any ChannelCache member. If anything here throws, the
    /// runtime wraps it in TypeInitializationException and the class stays unusable for the rest of
    /// the process.
    /// </summary>
    static ChannelCache()
    {
      using (TraceContext lTracer = new TraceContext())
      {
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfbaseaddress", "bpointds", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfbaseaddress);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfsecured", "false", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfsecured);

        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfrequiresclientcert", "false", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfrequiresclientcert);


        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "customercode", "", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfcustomercode);

        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfhost", "localhost", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfserver);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfport", "808", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfPort);

        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "MaxReceivedMessageSize", "21000000", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfMaxReceivedMessageSize);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "MaxStringContentLength", "2147483647", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfMaxStringContentLength);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "maxArrayLength", "2147483647", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfmaxArrayLength);

        string lwcfOperationTimeoutInSeconds = "";
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "OperationTimeoutInSeconds", "43200", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref lwcfOperationTimeoutInSeconds);
        // Unlike the other settings, this one is parsed at load time with Int32.Parse, so a
        // non-numeric value fails the static constructor. With 43200, each channel's
        // OperationTimeout becomes 12 hours.
        ms_wcfOperationTimeoutInSeconds = Int32.Parse(lwcfOperationTimeoutInSeconds);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "MaxConnections", "20", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfMaxConnections);

        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfmkbaseaddress", "bpointdsmk", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfmkbaseaddress);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "wcfmkport", "808", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfmkport);

        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "enablechannelcache", "TRUE", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_enablechannelcache);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "CloseChannelMode", "Abort", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_CloseChannelMode);


        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "receivetimeoutminutes", "360", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfReceiveTimeoutMinutes);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "sendtimeoutminutes", "360", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_wcfSendTimeoutMinutes);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "DefaultConnectionLimit", "", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_DefaultConnectionLimit);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "ConnectionPoolSettings_IdleTimeoutInSeconds", "", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_ConnectionPoolSettings_IdleTimeoutInSeconds);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "ConnectionPoolSettings_LeaseTimeoutInSeconds", "", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_ConnectionPoolSettings_LeaseTimeoutInSeconds);
        VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "remoting", "ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint", "", VALLAREXConfigStorage.PARAMETER_TYPE.String, ref ms_ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint);

        // Built from the same two strings that SecurityParameters.FromConfig copies later.
        ms_SecurityParametersFromConfig = new SecurityParameters();
        ms_SecurityParametersFromConfig.Secured = ms_wcfsecured;
        ms_SecurityParametersFromConfig.RequiresClientCertificate = ms_wcfrequiresclientcert;

        // Called last, after every setting above has been read.
        EndpointsPinger.StartPinging();
      }
    }
    /// <summary>
    /// Chooses among the three cached bindings. A null, empty or non-"TRUE" Secured gives the
    /// unsecured binding, and RequiresClientCertificate is consulted only when Secured is "TRUE".
    /// For example, Secured "true" with RequiresClientCertificate "" gives the secured binding
    /// without a client certificate.
    /// </summary>
    private static CustomBinding GetCustomBinding(SecurityParameters pSecurityParameters)
    {

      if (!String.IsNullOrEmpty(pSecurityParameters.Secured) && pSecurityParameters.Secured.ToUpper() == "TRUE")
      {
        if (!String.IsNullOrEmpty(pSecurityParameters.RequiresClientCertificate) && pSecurityParameters.RequiresClientCertificate.ToUpper() == "TRUE")
        {
          if (ms_CustomBindingYesSecYesClientOut == null)
          {
            ms_CustomBindingYesSecYesClientOut = pfCreateBinding("true", "true");
          }

          return ms_CustomBindingYesSecYesClientOut;
        }
        else
        {
          if (ms_CustomBindingYesSecNoClientOut == null)
          {
            ms_CustomBindingYesSecNoClientOut = pfCreateBinding("true", "false");
          }

          return ms_CustomBindingYesSecNoClientOut;

        }           
    }
      else
      {
        if (ms_CustomBindingNoSec == null)
        {
          ms_CustomBindingNoSec = pfCreateBinding("false", "false");
        }

        return ms_CustomBindingNoSec;
      }
    }
    /// <summary>
    /// Builds a custom binding from compressing encoder, optional TLS stream security and TCP
    /// transport, in that order, which is the order WCF requires: message encoding first, stream
    /// upgrade next, transport last. Non-numeric required settings throw here, on the first channel
    /// that needs this binding.
    /// </summary>
    private static CustomBinding pfCreateBinding(string psecured, string prequiresclientcert)
    {
      using (TraceContext lTracer = new TraceContext())    
      {
        CustomBinding lcustbinding = new CustomBinding();

        // The dynamic encoder is set to GZip compression at Optimal level, with
        // BinaryMessageEncoding as its default inner encoding.
        VALLAREX.Utils.WCF.Encoders.DynamicEncoderMessageBindingElement lenc = new VALLAREX.Utils.WCF.Encoders.DynamicEncoderMessageBindingElement();
        lenc.DefaultMessageEncoding = "BinaryMessageEncoding";
        lenc.Providers = "CLR";
        lenc.Algorithms = VALLAREX.Utils.WCF.Encoders.CompressionAlgorithm.GZip;
        lenc.Levels = VALLAREX.Utils.WCF.Encoders.CompressionLevel.Optimal;


        BinaryMessageEncodingBindingElement lBinaryMessageEncodingbe = new BinaryMessageEncodingBindingElement();
        // Registered under the same name given to DefaultMessageEncoding, so the encoder can find
        // its default inner element.
        lenc.InnerBindingElements.Add("BinaryMessageEncoding", lBinaryMessageEncodingbe);

        lcustbinding.Elements.Add(lenc);

        // psecured and prequiresclientcert are always the literal strings passed by
        // GetCustomBinding, so ToUpper never meets null here.
        if (psecured.ToUpper() == "TRUE")
        {
          lTracer.TraceMessage("ms_wcfsecured=true. Adding SslStreamSecurityBindingElement");
          SslStreamSecurityBindingElement lssecurityElement = new SslStreamSecurityBindingElement();
          if (prequiresclientcert.ToUpper() == "TRUE")
          {
            lssecurityElement.RequireClientCertificate = true;
          }

          lcustbinding.Elements.Add(lssecurityElement);
        }

        // Must be the last element added, since WCF expects the transport at the bottom of the
        // custom binding stack.
        TcpTransportBindingElement ltransport = new TcpTransportBindingElement();

        lcustbinding.Elements.Add(ltransport);

        int lmaxConnections = 0;
        // The MaxConnections setting sets MaxPendingConnections. A value of 0 keeps the transport
        // default, while a value that is not an integer throws.
        if (!Int32.TryParse(ChannelCache.ms_wcfMaxConnections, out lmaxConnections))
        { throw new Exception("Canot convert ms_wcfMaxConnections=" + ChannelCache.ms_wcfMaxConnections + " to a valid integer value"); }
        if (lmaxConnections != 0)
        { ltransport.MaxPendingConnections = lmaxConnections; };

        int lDefaultConnectionLimit = 0;
        // ServicePointManager.DefaultConnectionLimit is process-wide, so it is set again each time
        // one of the three bindings is built.
        if (Int32.TryParse(ms_DefaultConnectionLimit, out lDefaultConnectionLimit))
        {
          ServicePointManager.DefaultConnectionLimit = lDefaultConnectionLimit;
        }


        int lIdleTimeoutInSeconds = 0;
        if (Int32.TryParse(ms_ConnectionPoolSettings_IdleTimeoutInSeconds, out lIdleTimeoutInSeconds))
        {
          // Seconds become a TimeSpan through the hours, minutes, seconds constructor; 90 gives
          // 00:01:30.
          ltransport.ConnectionPoolSettings.IdleTimeout = new TimeSpan(0, 0, lIdleTimeoutInSeconds);
        }

        int lLeaseTimeoutInSeconds = 0;
        if (Int32.TryParse(ms_ConnectionPoolSettings_LeaseTimeoutInSeconds, out lLeaseTimeoutInSeconds))
        {
          ltransport.ConnectionPoolSettings.LeaseTimeout = new TimeSpan(0, 0, lLeaseTimeoutInSeconds);
        }

        int lMaxOutboundConnectionsPerEndpoint = 0;
        if (Int32.TryParse(ms_ConnectionPoolSettings_MaxOutboundConnectionsPerEndpoint, out lMaxOutboundConnectionsPerEndpoint))
        {
          ltransport.ConnectionPoolSettings.MaxOutboundConnectionsPerEndpoint = lMaxOutboundConnectionsPerEndpoint;
        }

        // Logs the effective pool values, including the defaults left in place when a setting was
        // not parsed.
        lTracer.TraceMessage("DefaultConnectionLimit=" + ServicePointManager.DefaultConnectionLimit
          + " IdleTimeout=" + ltransport.ConnectionPoolSettings.IdleTimeout
          + " LeaseTimeout= " + ltransport.ConnectionPoolSettings.LeaseTimeout
          + " MaxOutboundConnectionsPerEndpoint=" + ltransport.ConnectionPoolSettings.MaxOutboundConnectionsPerEndpoint);


        // Array and string quotas come from configuration, and a non-integer value throws.
        int lmaxArrayLength = 0;
        if (!Int32.TryParse(ms_wcfmaxArrayLength, out lmaxArrayLength))
        { throw new Exception("Canot convert ms_wcfmaxArrayLength=" + ms_wcfmaxArrayLength + " to a valid integer value"); }
        lBinaryMessageEncodingbe.ReaderQuotas.MaxArrayLength = lmaxArrayLength;

        int lmaxStringContentLength = 0;
        if (!Int32.TryParse(ms_wcfMaxStringContentLength, out lmaxStringContentLength))
        { throw new Exception("Canot convert ms_wcfMaxStringContentLength=" + ms_wcfMaxStringContentLength + " to a valid integer value"); }
        lBinaryMessageEncodingbe.ReaderQuotas.MaxStringContentLength = lmaxStringContentLength;

        // Depth and bytes per read are not configurable and are set to the largest int.
        lBinaryMessageEncodingbe.ReaderQuotas.MaxDepth = Int32.MaxValue;
        lBinaryMessageEncodingbe.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;

        // Applied to the transport, which caps a whole incoming message; 21000000 allows about 21
        // MB.
        int lMaxReceivedMessageSize = 0;
        if (!Int32.TryParse(ms_wcfMaxReceivedMessageSize, out lMaxReceivedMessageSize))
        { throw new Exception("Canot convert ms_MaxReceivedMessageSize=" + ms_wcfMaxReceivedMessageSize + " to a valid integer value"); }
        ltransport.MaxReceivedMessageSize = lMaxReceivedMessageSize;


        int lwcfReceiveTimeoutMinutes = 0;
        if (!Int32.TryParse(ms_wcfReceiveTimeoutMinutes, out lwcfReceiveTimeoutMinutes))
        { throw new Exception("Canot convert ms_wcfReceiveTimeoutMinutes=" + ms_wcfReceiveTimeoutMinutes + " to a valid integer value"); }
        // Receive and send timeouts are in minutes; 360 gives 6 hours each.
        lcustbinding.ReceiveTimeout = TimeSpan.FromMinutes(lwcfReceiveTimeoutMinutes);


        int lwcfSendTimeoutMinutes = 0;
        if (!Int32.TryParse(ms_wcfSendTimeoutMinutes, out lwcfSendTimeoutMinutes))
        { throw new Exception("Canot convert ms_wcfSendTimeoutMinutes=" + ms_wcfSendTimeoutMinutes + " to a valid integer value"); }
        lcustbinding.SendTimeout = TimeSpan.FromMinutes(lwcfSendTimeoutMinutes);

        return lcustbinding;

      }

     
    }

    static string pfMakeFullAddress(Type pType, string pServer, string pport, string pwcfbaseaddress)
    {

      string lbaseaddresswithslash = String.IsNullOrEmpty(pwcfbaseaddress) ? "" : pwcfbaseaddress + "/";

      // Int32.Parse normalises the port, so "0808" becomes 808, and it throws on an empty or
      // non-numeric port.
      return "net.tcp://" + pServer + ":" + Int32.Parse(pport).ToString() + "/" + lbaseaddresswithslash + pType.Name + ".svc";
    }
    /// <summary>
    /// Uses the same URI as pfMakeFullAddress, plus "_" and the callback's hash code when a
    /// callback is given; with a callback hash of 42 the key ends "IUserServices.svc_42". Callbacks
    /// with different hashes therefore get separate factories and channels.
    /// </summary>
    static string pfMakeFullKey(Type pType, string pServer, string pport, string pwcfbaseaddress, object pCallback)
    {
      string lbaseaddresswithslash = String.IsNullOrEmpty(pwcfbaseaddress) ? "" : pwcfbaseaddress + "/";

      string lFullKey;

      lFullKey = "net.tcp://" + pServer + ":" + Int32.Parse(pport).ToString() + "/" + lbaseaddresswithslash + pType.Name + ".svc";

      if (pCallback != null)
      {
        lFullKey = lFullKey + "_" + pCallback.GetHashCode().ToString();
      }
      return lFullKey;
    }
    /// <summary>
    /// Closes and removes every cached channel, but leaves factories and smart proxies in place. A
    /// channel whose Close throws is traced and stays cached; the next SmartCreateChannel sees it
    /// is not Opened and replaces it.
    /// </summary>
    public static void DisconnectAll()
    {
      using (TraceContext lTracer = new TraceContext())
      {
        try
        {
          // The keys are copied first because removing from a Dictionary while enumerating its
          // Keys throws InvalidOperationException.
          List<string> lkeycollection = new List<string>(ms_ChannelCache.Keys);
          foreach (string lkey in lkeycollection)
          {
            ICommunicationObject lcommunicationobject = ms_ChannelCache[lkey] as ICommunicationObject;

            try
            {
              lcommunicationobject.Close();
              ms_ChannelCache.Remove(lkey);
            }
            catch (Exception ex)
            {
              lTracer.TraceError(ex, TraceEventType.Error);
            }
          }
        }
        catch (Exception ex)
        {
          lTracer.TraceError(ex, TraceEventType.Error);
        }
      }
    }
    /// <summary>
    /// Closes the one channel cached under the key built from the same arguments. The factory stays
    /// cached, so the next request reuses it.
    /// </summary>
    public static void Disconnect(Type pType, string pServer, string pport, string pwcfbaseaddress, object pCallBack)
    {
      using (TraceContext lTracer = new TraceContext())
      {

        try
        {
          string lFullKey = pfMakeFullKey(pType, pServer, pport, pwcfbaseaddress, pCallBack);


          if (ms_ChannelCache.ContainsKey(lFullKey))
          {

            ICommunicationObject lcommunicationobject = ms_ChannelCache[lFullKey] as ICommunicationObject;
            // Removed before Close, so the entry is gone even if Close throws; the error is only
            // traced.
            ms_ChannelCache.Remove(lFullKey);



            lcommunicationobject.Close();
          }
        }
        catch (Exception ex)
        {
          lTracer.TraceError(ex, TraceEventType.Error);
        }
      }

    }
    /// <summary>
    /// Same as the main overload without forcing a new channel.
    /// </summary>
    public static I SmartCreateChannel<I>(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack) where I : class
    { 
      return SmartCreateChannel<I>(pServer, pport, pwcfbaseaddress, pSecurityParameters, pCallBack, false);
    }
    /// <summary>
    /// With caching on (or for IEventServices), returns the cached channel for the key only when
    /// its state is Opened. Any other state, including Created for a channel not yet used and
    /// Faulted after an error, leads to a new channel through pfCreateChannel.
    /// </summary>
    public static I SmartCreateChannel<I>(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack, bool pForceCreateNewChannelInstance) where I : class
    {
      string lFullKey = pfMakeFullKey(typeof(I), pServer, pport, pwcfbaseaddress, pCallBack);

      // With the cache disabled, every call builds a fresh channel, except for IEventServices,
      // which always goes through the cache. The fresh channel is still stored in ms_ChannelCache
      // by pfCreateChannel, which replaces and closes the previous one, letting a call still
      // running on it end.
      if (ms_enablechannelcache.ToUpper() != "TRUE" && typeof(I) != typeof(VALLAREX.Cosmo.Interop.IEventServices))
      {
        return pfCreateChannel<I>(pServer, pport, pwcfbaseaddress, pSecurityParameters, pCallBack);
      }
      else
      {
        // pForceCreateNewChannelInstance skips the cache lookup, and pfCreateChannel then replaces
        // whatever channel is cached under the key.
        if (!pForceCreateNewChannelInstance)
        {
          if (ms_ChannelCache.ContainsKey(lFullKey))
          {
            ICommunicationObject lcommunicationobject = ms_ChannelCache[lFullKey] as ICommunicationObject;

            if (lcommunicationobject.State == CommunicationState.Opened)
            {
              return lcommunicationobject as I;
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
        else
        {
          return pfCreateChannel<I>(pServer, pport, pwcfbaseaddress, pSecurityParameters, pCallBack);
        }
      }


    }

    /// <summary>
    /// Gets or builds the factory for the key, creates a new channel from it, replaces the cached
    /// channel under that key and returns the new one. The new channel is not opened here.
    /// </summary>
    static I pfCreateChannel<I>(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack) where I : class
    {
      using (TraceContext lTracer = new TraceContext())
      {
        string lFullKey = pfMakeFullKey(typeof(I), pServer, pport, pwcfbaseaddress, pCallBack);
        string lFullAddress = pfMakeFullAddress(typeof(I), pServer, pport, pwcfbaseaddress);

        ChannelFactory<I> lchannelFactory = null;

        // Security parameters and callback are applied only when the factory is first built; later
        // calls with the same key reuse that factory whatever parameters they pass.
        if (!ms_ChannelFactoryCache.ContainsKey(lFullKey))
        {

          EndpointAddress lendpoint = new EndpointAddress(lFullAddress);

          if (pCallBack != null)
          {
            lTracer.TraceMessage("DuplexChannelFactory Before " + lFullAddress);

            // With a callback, a duplex factory wraps it in an InstanceContext, so server calls
            // are dispatched to pCallBack.
            InstanceContext lcontext = new InstanceContext(pCallBack);
            lchannelFactory = new DuplexChannelFactory<I>(lcontext, GetCustomBinding(pSecurityParameters), lendpoint);

            lTracer.TraceMessage("DuplexChannelFactory After " + lFullAddress);
          }
          else
          {
            lTracer.TraceMessage("DuplexChannelFactory Before " + lFullAddress);

            lchannelFactory = new ChannelFactory<I>(GetCustomBinding(pSecurityParameters), lendpoint);
            
            lTracer.TraceMessage("DuplexChannelFactory After " + lFullAddress);
          }

          lTracer.TraceMessage("ms_wcfsecured=" + pSecurityParameters.Secured);


          // The behavior is added before the first CreateChannel, because WCF opens the factory
          // then, and its endpoint behaviors cannot change after that.
          lchannelFactory.Endpoint.Behaviors.Add(new VALLAREX.Utils.WCF.ClientSmartContextBehavior());

          // As in GetCustomBinding, a null or empty Secured counts as false. A null
          // RequiresClientCertificate with Secured "TRUE" throws here.
          if (!String.IsNullOrEmpty(pSecurityParameters.Secured) && pSecurityParameters.Secured.ToUpper() == "TRUE")
          {
            lTracer.TraceMessage("ms_wcfsecured=true. ms_wcfrequiresclientcert=" + pSecurityParameters.RequiresClientCertificate);

            if (pSecurityParameters.RequiresClientCertificate.ToUpper() == "TRUE")
            {
              // The certificate comes from LoadCert and is loaded only for secured factories that
              // require a client certificate.
              lchannelFactory.Credentials.ClientCertificate.Certificate = LoadCert();
            }
          }


          // Add, not an indexer, is safe because this branch runs only when the key is absent.
          ms_ChannelFactoryCache.Add(lFullKey, lchannelFactory);
        }
        else
        {
          // The as cast works for both kinds because DuplexChannelFactory<I> derives from
          // ChannelFactory<I>.
          lchannelFactory = ms_ChannelFactoryCache[lFullKey] as ChannelFactory<I>;
        }


        lTracer.TraceMessage("CreateChannel before " + lFullAddress);
        // Each call returns a separate channel from the shared factory.
        I channel = lchannelFactory.CreateChannel();
        lTracer.TraceMessage("CreateChannel after " + lFullAddress);

        IContextChannel lContextChannel = channel as IContextChannel;
        // Built from seconds through the hours, minutes, seconds constructor, so a value over 59
        // seconds is carried into minutes and hours.
        lContextChannel.OperationTimeout = new TimeSpan(0, 0, ms_wcfOperationTimeoutInSeconds);


        object lOldIContextChannel = null;

        //close old channel
        if (ms_ChannelCache.TryGetValue(lFullKey, out lOldIContextChannel))
        {
          IContextChannel lOldChannel = lOldIContextChannel as IContextChannel;

          
          // Errors from Close or Abort are only traced, and the old entry is removed either way,
          // so the Add below never meets a duplicate key.
          try
          {
            //close old channel (with the cache disabled, always: an earlier caller may still be using it)
            if (ms_CloseChannelMode.ToUpper() == "CLOSE" || (ms_enablechannelcache.ToUpper() != "TRUE" && typeof(I) != typeof(VALLAREX.Cosmo.Interop.IEventServices)))
            {
              lTracer.TraceMessage("Close before " + lFullAddress);

              lOldChannel.Close();

              lTracer.TraceMessage("Close after " + lFullAddress);
            }
            else
            {
              lTracer.TraceMessage("Abort before " + lFullAddress);

              // Abort drops the old channel at once without waiting for calls in progress on it.
              lOldChannel.Abort();

              lTracer.TraceMessage("Abort after " + lFullAddress);
            }
          }
          catch (Exception ex)
          {
            lTracer.TraceError(ex, TraceEventType.Error);
          }

          ms_ChannelCache.Remove(lFullKey);
        }

        //add new channel
        ms_ChannelCache.Add(lFullKey, channel);

        // The caller receives the same instance now held in ms_ChannelCache.
        return channel;
      }
    }



    /// <summary>
    /// Loaded once by LoadCert and then shared by every secured factory that needs a client
    /// certificate.
    /// </summary>
    private static X509Certificate2 ms_dsclientcertificate;
    /// <summary>
    /// Loads the client certificate from the assembly's embedded .pfx resource on first call and
    /// returns the cached object afterwards.
    /// </summary>
    public static X509Certificate2 LoadCert()
    {
      using (TraceContext lTracer = new TraceContext())
      {
        if (ms_dsclientcertificate == null)
        {
          string lnamespace = "VALLAREX.Cosmo.Runtime";
          // Manifest resource names are the default namespace followed by the file name, so this
          // looks up VALLAREX.Cosmo.Runtime.dsclient.pfx.
          using (System.IO.Stream lcertificatestream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(lnamespace + ".dsclient.pfx"))
          {
            // The whole resource is read into one buffer sized to the stream length.
            byte[] lrawData = new byte[lcertificatestream.Length];
            lcertificatestream.Read(lrawData, 0, (int)lcertificatestream.Length);
            ms_dsclientcertificate = new X509Certificate2();
            // Import uses the password given in the call and DefaultKeySet for key storage.
            ms_dsclientcertificate.Import(lrawData, "CERTIFICATE_PASSWORD", X509KeyStorageFlags.DefaultKeySet);
          }
        }

        lTracer.TraceMessage("returning certificate=" + ms_dsclientcertificate.ToString());
        return ms_dsclientcertificate;
      }
    }
  }

  /// <summary>
  /// A callback that ignores every event. UseSynchronizationContext = false keeps callbacks off any
  /// UI context, and ConcurrencyMode.Multiple lets several callbacks run at once.
  /// </summary>
  [CallbackBehaviorAttribute(IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
  public class NullEventServicesCallBack : VALLAREX.Cosmo.Interop.IEventServicesCallBack
  {

    /// <summary>
    /// Each handler has an empty body, so events from the server are received and dropped.
    /// </summary>
    public void OnMsgPublish(VALLAREX.Cosmo.Interop.EventServicesMessage pMessaggio) { }

    public void OnMessageArrived(VALLAREX.Cosmo.Interop.ChannelMessage pDataChangedMessage) { }

    public void OnLogin(ArrayList pClientList) { }

    public void OnLogout(ArrayList pClientList) { }

    public void OnKeepAlive(string pClientID) { }

    public void OnServerStop() { }
  }

  /// <summary>
  /// Holds string flags that are compared to "TRUE" after ToUpper; the empty defaults mean
  /// unsecured and no client certificate.
  /// </summary>
  public class SecurityParameters
  {
    /// <summary>
    /// Built once by FromConfig and then shared by every caller.
    /// </summary>
    private static SecurityParameters ms_SecurityParametersfromConfig;
    public string Secured = "";
    public string RequiresClientCertificate = "";

    /// <summary>
    /// Reading ChannelCache fields runs the ChannelCache static constructor first, so the values
    /// are already loaded. Because the same instance is returned to every caller, changing its
    /// fields changes them for all later users.
    /// </summary>
    public static SecurityParameters FromConfig
    {
      get
      {
        if (SecurityParameters.ms_SecurityParametersfromConfig == null)
        {
          ms_SecurityParametersfromConfig = new SecurityParameters();
          ms_SecurityParametersfromConfig.Secured = ChannelCache.ms_wcfsecured;
          ms_SecurityParametersfromConfig.RequiresClientCertificate = ChannelCache.ms_wcfrequiresclientcert;
        }
        return ms_SecurityParametersfromConfig;
      }
    }
  }

  /// <summary>
  /// Groups host, port, base address and security for one endpoint. An empty Port throws as soon as
  /// a key or address is built from it.
  /// </summary>
  public class ConnectionParameters
  {
    public SecurityParameters SecurityParameters = new SecurityParameters();
    public string Host = "";
    public string Port = "";
    public string BaseAddress = "";


    /// <summary>
    /// Public static fields, so setting one to null makes FromConfig build it again from
    /// ChannelCache settings on the next call.
    /// </summary>
    public static ConnectionParameters ms_ConnectionParametersFromConfig;
    public static ConnectionParameters ms_ConnectionParametersFromConfigMK;
    /// <summary>
    /// IMakeConv uses its own port and base address and is always unsecured. Every other type
    /// shares one instance built from configuration. Both are built on first use, and again after
    /// DynaCaller.Server or Port is set, and returned by reference, so changes made by a caller
    /// affect later callers.
    /// </summary>
    public static ConnectionParameters FromConfig(Type ptype)
    {
      // IMakeConv reuses the normal host but takes its port and base address from the separate mk
      // settings.
      if (ptype == typeof(VALLAREX.Cosmo.Interop.IMakeConv))
      {
        if (ms_ConnectionParametersFromConfigMK == null)
        {
          ms_ConnectionParametersFromConfigMK = new ConnectionParameters();
          ms_ConnectionParametersFromConfigMK.Host = ChannelCache.ms_wcfserver;
          ms_ConnectionParametersFromConfigMK.Port = ChannelCache.ms_wcfmkport;
          ms_ConnectionParametersFromConfigMK.BaseAddress = ChannelCache.ms_wcfmkbaseaddress;
          ms_ConnectionParametersFromConfigMK.SecurityParameters = new SecurityParameters();
          // Hard-coded to unsecured, whatever the wcfsecured setting says.
          ms_ConnectionParametersFromConfigMK.SecurityParameters.Secured = "false";
          ms_ConnectionParametersFromConfigMK.SecurityParameters.RequiresClientCertificate = "false";
        }
        return ms_ConnectionParametersFromConfigMK;
      }
      else
      {
        if (ms_ConnectionParametersFromConfig == null)
        {
          ms_ConnectionParametersFromConfig = new ConnectionParameters();
          ms_ConnectionParametersFromConfig.Host = ChannelCache.ms_wcfserver;
          ms_ConnectionParametersFromConfig.Port = ChannelCache.ms_wcfPort;
          ms_ConnectionParametersFromConfig.BaseAddress = ChannelCache.ms_wcfbaseaddress;
          // Shares the SecurityParameters.FromConfig instance rather than copying it, so changing
          // security on this object also changes what SecurityParameters.FromConfig returns.
          ms_ConnectionParametersFromConfig.SecurityParameters = VALLAREX.Cosmo.Runtime.SecurityParameters.FromConfig;
        }
        return ms_ConnectionParametersFromConfig;
      }
    }

  }

}
