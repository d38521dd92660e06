/*
 * Attaches a client-side WCF message inspector to endpoints, either through configuration as a
 * behavior extension or by adding the behavior directly. Before each request, the inspector stamps
 * the current SmartContext with the call side, the Windows user name and a random call id, and
 * sends it as the _SmartContext header. After each reply it reads the server's copy of that header
 * and clears the compression flags. When PerformanceTimer is active it also accumulates byte, time
 * and call-count totals. For fault replies it deserializes an allowed exception from the fault
 * detail and rethrows it on the client.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Security.Principal;
using System.ServiceModel;
using VALLAREX.Utils.Trace;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Diagnostics;

namespace VALLAREX.Utils.WCF
{
    /// <summary>
    /// Serves both as the configuration element, which creates a fresh instance of itself, and as
    /// the endpoint behavior that WCF applies to the client runtime.
    /// </summary>
    public class ClientSmartContextBehavior : System.ServiceModel.Configuration.BehaviorExtensionElement, System.ServiceModel.Description.IEndpointBehavior
    {

        public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {

        }
        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
            UseNetDataContractSerializerAttribute.ApplyIfDeclared(endpoint.Contract);
        }


        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
        }

        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            // One inspector per client runtime, so its start-time field is shared by every call
            // made through that runtime.
            ClientSmartContextInjector smartContextInjector = new ClientSmartContextInjector();
            clientRuntime.MessageInspectors.Add(smartContextInjector);
        }

        public override Type BehaviorType
        {
            get { return typeof(ClientSmartContextBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new ClientSmartContextBehavior();
        }
    }

    public class ClientSmartContextInjector : IClientMessageInspector
    {
        /// <summary>
        /// Written in BeforeSendRequest and read in AfterReceiveReply to measure the round trip.
        /// </summary>
        private DateTime m_BeforeSendRequestEnterTime;        
        private static Random ms_RemoteCallIdRandom = new Random();

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            using (TraceContext tc = new TraceContext(false))
            {
                m_BeforeSendRequestEnterTime = DateTime.Now;
                tc.TraceMessage("Action=" + request.Headers.Action, System.Diagnostics.TraceEventType.Information);
                SmartContext l_SmartContext = SmartContext.GetSmartContext();
                l_SmartContext.ExtendedInfo["CallSide"] = "Client";
                // The user name is resolved only when the context does not already carry one, so a
                // value set earlier is kept.
                string userName = l_SmartContext.ExtendedInfo["WinUserName"] as string;
                if (String.IsNullOrEmpty(userName))
                {
                    
                    AppDomain apse = Thread.GetDomain();
                    // Sets the AppDomain principal policy so Thread.CurrentPrincipal yields a
                    // Windows principal; if it still is not one, the current Windows identity is
                    // wrapped instead.
                    apse.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                    WindowsPrincipal apUser = Thread.CurrentPrincipal as WindowsPrincipal ?? new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    string us = apUser.Identity.Name;
                    l_SmartContext.ExtendedInfo["WinUserName"] = us;
                }
                // Random.Next's upper bound is exclusive, so the id lies in 1..999999 and can
                // repeat across calls.
                l_SmartContext.RemoteCallId = ms_RemoteCallIdRandom.Next(1, 1000000);                
                tc.TraceMessage("lSmartContext=" + l_SmartContext.ToString(), System.Diagnostics.TraceEventType.Information);                
                // Header name _SmartContext with an empty namespace; AfterReceiveReply looks up
                // the server's copy by the same pair.
                request.Headers.Add(MessageHeader.CreateHeader("_SmartContext", String.Empty, l_SmartContext));
                return null;
            }
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            using (TraceContext tc = new TraceContext(false))
            {
                DateTime AfterReceiveReply = DateTime.Now;
                // Client-measured round trip: a send at t=1.2 s and a reply at t=3.7 s give
                // Elapsed=2.5.
                TimeSpan actualCallTs = AfterReceiveReply - m_BeforeSendRequestEnterTime;
                tc.TraceMessage("Elapsed=" + actualCallTs.TotalSeconds + " Action=" + reply.Headers.Action, System.Diagnostics.TraceEventType.Information);
                // FindHeader returns -1 when the header is absent; then no metrics are updated and
                // only a trace line is written.
                int l_SmartContextHeaderPos = reply.Headers.FindHeader("_SmartContext", String.Empty);
                if (l_SmartContextHeaderPos != -1)
                {
                    SmartContext l_SmartContext = reply.Headers.GetHeader<SmartContext>(l_SmartContextHeaderPos);
                    tc.TraceMessage("SmartContextfromServer=" + l_SmartContext.ToString());

                    // Elaborazioni specifiche per il PerformanceTimer

                    SmartContext localSmartContext = SmartContext.GetSmartContext();
                    // These flags are removed from the local context after every reply that
                    // carries the server context, so they do not carry over to later calls.
                    if (localSmartContext.ExtendedInfo.ContainsKey("DisableCompressionOut"))
                        localSmartContext.ExtendedInfo.Remove("DisableCompressionOut");

                    if (localSmartContext.ExtendedInfo.ContainsKey("DisableCompressionIn"))
                        localSmartContext.ExtendedInfo.Remove("DisableCompressionIn");
                    try
                    {
                        if (PerformanceTimer.IsActivated)
                        {
                            long bySent = 0;
                            long byReceived = 0;
                            TimeSpan elabTimeOnServer = TimeSpan.Zero;

                            object val;
                            // Server processing time is ServerEndCall minus ServerStartCall from
                            // the server's context; it stays zero unless both are DateTime values.
                            if (l_SmartContext != null)
                            {
                                object startO = l_SmartContext.ExtendedInfo["ServerStartCall"];
                                if (startO is DateTime)
                                {
                                    object endO = l_SmartContext.ExtendedInfo["ServerEndCall"];
                                    if (endO is DateTime)
                                        elabTimeOnServer = ((DateTime)endO) - ((DateTime)startO);
                                }
                            }
                            
                            // Byte counts are read from CallContext; a missing or non-long value
                            // counts as 0.
                            val = CallContext.GetData("BytesSent");
                            if (val is long)
                                bySent =(long) val;
                            
                            val = CallContext.GetData("BytesReceived");
                            if (val is long)
                                byReceived = (long)val;

                            // Writes one tab-separated line per call to the netperfrem trace:
                            // action, bytes sent, bytes received, round-trip seconds and server
                            // seconds.
                            if (PerformanceTimer.WriteDetailsOnLog)
                            {
                                using (TraceContext nettc = new TraceContext("netperfrem"))
                                {
                                    nettc.TraceMessage(reply.Headers.Action + "\t" + bySent + "\t" + byReceived + "\t" + actualCallTs.TotalSeconds + "\t" + elabTimeOnServer.TotalSeconds,TraceEventType.Information);
                                }
                            }

                            // Each total starts at the first call's value and then accumulates:
                            // with 1200 bytes sent and then 800, TotalBytesSent goes 1200, then
                            // 2000. The casts require the stored values to stay long, TimeSpan and
                            // int; any other type throws and is traced below.
                            val = localSmartContext.ExtendedInfo["TotalBytesSent"];
                            if (val == null)
                                localSmartContext.ExtendedInfo["TotalBytesSent"] = bySent;
                            else
                                localSmartContext.ExtendedInfo["TotalBytesSent"] = bySent + (long)localSmartContext.ExtendedInfo["TotalBytesSent"];

                            val = localSmartContext.ExtendedInfo["TotalBytesReceived"];
                            if (val == null)
                                localSmartContext.ExtendedInfo["TotalBytesReceived"] = byReceived;
                            else
                                localSmartContext.ExtendedInfo["TotalBytesReceived"] = byReceived + (long)localSmartContext.ExtendedInfo["TotalBytesReceived"];

                            // This total adds the client-measured round trip, while
                            // TotalServerElabTime below adds the server's own processing time.
                            val = localSmartContext.ExtendedInfo["TotalServerElabTimeForClient"];
                            if (val == null)
                                localSmartContext.ExtendedInfo["TotalServerElabTimeForClient"] = actualCallTs;
                            else
                                localSmartContext.ExtendedInfo["TotalServerElabTimeForClient"] = actualCallTs + (TimeSpan)localSmartContext.ExtendedInfo["TotalServerElabTimeForClient"];


                            val = localSmartContext.ExtendedInfo["TotalServerElabTime"];
                            if (val == null)
                                localSmartContext.ExtendedInfo["TotalServerElabTime"] = elabTimeOnServer;
                            else
                                localSmartContext.ExtendedInfo["TotalServerElabTime"] = elabTimeOnServer + (TimeSpan)localSmartContext.ExtendedInfo["TotalServerElabTime"];


                            val = localSmartContext.ExtendedInfo["TotalRemoteCallsNumber"];
                            if (val == null)
                                localSmartContext.ExtendedInfo["TotalRemoteCallsNumber"] = 1;
                            else
                                localSmartContext.ExtendedInfo["TotalRemoteCallsNumber"] = (int)localSmartContext.ExtendedInfo["TotalRemoteCallsNumber"]+1;
                        }
                        // FINE puntamenti specifici performance timer
                    }
                    catch (Exception err)
                    {
                        // Metric failures are only traced as warnings, so the fault check below
                        // still runs.
                        tc.TraceError(err, TraceEventType.Warning);
                    }
                }
                else
                {
                    tc.TraceMessage("Entry _SmartContext NOT found in message headers");
                }

                if (reply.IsFault)
                {
                    // A message body can be read only once, so the fault is buffered: one copy is
                    // parsed here, and reply is replaced with a fresh copy for the proxy to read.
                    MessageBuffer buffer = reply.CreateBufferedCopy(Int32.MaxValue);
                    Message copy = buffer.CreateMessage();
                    reply = buffer.CreateMessage();

                    object detail = ReadFaultDetail(copy);

                    // Only an exception detail is rethrown; any other detail, or none, lets the
                    // fault reply continue to the proxy unchanged.
                    var ex = detail as Exception;
                    if (ex != null)
                    {
                        try
                        {
                            // Saves the server-side stack trace into Exception's private remote
                            // stack field so it stays in the trace text after throw resets
                            // StackTrace. If the field is not found, SetValue is called on null,
                            // throws, and only a warning is traced.
                            var remoteStackTraceStringField = typeof(Exception).GetField("_remoteStackTraceString", BindingFlags.NonPublic | BindingFlags.Instance);
                            remoteStackTraceStringField.SetValue(ex, ex.StackTrace + Environment.NewLine);
                        }
                        catch (Exception errField)
                        {
                            tc.TraceError(errField, TraceEventType.Warning);
                        }

                        // The caller of the proxy receives the deserialized server exception type.
                        throw ex;
                    }
                }
            }
        }


        /// <summary>
        /// Limits what fault-detail deserialization may create to exception types, primitives,
        /// enums, strings, DateTime, decimal, primitive arrays and the dictionary type behind
        /// Exception.Data. Anything else, or a name that does not resolve, throws
        /// SerializationException.
        /// </summary>
        private sealed class FaultDetailBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // NetDataContractSerializer names mscorlib "0".
                Type t = assemblyName == "0" ? typeof(object).Assembly.GetType(typeName, false) : Type.GetType(String.IsNullOrEmpty(assemblyName) ? typeName : typeName + ", " + assemblyName, false);
                if (t != null && (typeof(Exception).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal)
                    || (t.IsArray && t.GetElementType().IsPrimitive) || t.FullName == "System.Collections.ListDictionaryInternal"))
                    return t;
                throw new SerializationException("Type not allowed in fault detail: " + typeName);
            }
        }

        /// <summary>
        /// Scans forward to the first element named Detail anywhere in the body, steps to the next
        /// node and deserializes from there. Returns null when there is no Detail element, nothing
        /// follows it, or deserialization fails, including when the binder rejects a type.
        /// </summary>
        private static object ReadFaultDetail(Message reply)
        {
            using (var xr = reply.GetReaderAtBodyContents())
            {
                while (xr.Read())
                {
                    if (xr.NodeType == System.Xml.XmlNodeType.Element && xr.LocalName == "Detail")
                        break;
                }

                if (!(xr.NodeType == System.Xml.XmlNodeType.Element && xr.LocalName == "Detail"))
                {
                    return null;
                }

                if (!xr.Read())
                {
                    return null;
                }

                var s = new NetDataContractSerializer();
                s.Binder = new FaultDetailBinder();

                try
                {
                    return s.ReadObject(xr);
                }
                catch (Exception err)
                {
                    using (TraceContext tc = new TraceContext())
                    {
                        tc.TraceError(err, TraceEventType.Warning);
                        return null;
                    }
                }
            }
        }
    }
}
