using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Threading;
using System.Globalization;

namespace VALLAREX.Utils.WCF
{
    /// <summary>
    /// For each incoming call, sets the thread cultures from the client's SmartContext and stores
    /// the context for the service. It then returns the context in the reply header and restores
    /// the thread's original cultures.
    /// </summary>
    public class SmartContextServerInjector : IDispatchMessageInspector
    {
        /// <summary>
        /// These fields carry state from AfterReceiveRequest to BeforeSendReply. The original
        /// cultures travel to BeforeSendReply in the correlation state returned to WCF.
        /// </summary>
        private CultureInfo m_OriginalUiCulture;
        private CultureInfo m_OriginalCulture;
        private DateTime m_ServerStartCall;

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            using (VALLAREX.Utils.Trace.TraceContext ctx = new Trace.TraceContext(false))
            {
                try
                {
                    // Local time; BeforeSendReply uses it for the ServerStartCall entry and the
                    // total call time.
                    this.m_ServerStartCall = DateTime.Now;

                    //Check if the request has a Smart header:
                    String l_action = OperationContext.Current.IncomingMessageHeaders.Action;
                    ctx.TraceMessage("Enter action=" + l_action);

                    // The cultures are saved before any change so BeforeSendReply can restore
                    // them. The same thread may serve later calls.
                    CultureInfo l_OriginalUiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    CultureInfo l_OriginalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

                    SmartContext l_sc = null;

                    // The header is named _SmartContext with an empty namespace. It must match
                    // what clients send and what BeforeSendReply writes.
                    Int32 l_index = request.Headers.FindHeader("_SmartContext", String.Empty);
                    if (l_index != -1)
                    {
                        // A header that is present but deserializes to null sets both cultures to
                        // it-IT.
                        l_sc = request.Headers.GetHeader<SmartContext>(l_index);

                        string l_culture = null;
                        string l_UiCulture = null;

                        //Reset culture
                        if (l_sc == null)
                        {
                            ctx.TraceMessage("SmartContext is null Setting it-IT for CurrentUICulture and CurrentCulture", TraceEventType.Information);
                            l_culture = "it-IT";
                            l_UiCulture = "it-IT";
                        }
                        else
                        {
                            ctx.TraceMessage("SmartContext=" + l_sc.ToString(), TraceEventType.Information);

                            l_culture = l_sc.Culture;
                            // Culture and UICulture fall back to it-IT independently when missing
                            // or empty.
                            if (String.IsNullOrEmpty(l_culture))
                            {
                                ctx.TraceMessage("l_sc.Culture IsNullOrEmpty. Defaulting to it-IT");
                                l_culture = "it-IT";
                            }

                            l_UiCulture = l_sc.UICulture;
                            if (String.IsNullOrEmpty(l_UiCulture))
                            {
                                ctx.TraceMessage("l_sc.UICulture IsNullOrEmpty. Defaulting to it-IT");
                                l_UiCulture = "it-IT";
                            }
                        }

                        ctx.TraceMessage("setting culture=" + l_culture + " UiCulture=" + l_UiCulture);


                        // useUserOverride false uses the culture's standard settings, ignoring the
                        // server account's regional customisations. An unknown culture name throws
                        // here, and the catch traces it and rethrows it.
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(l_UiCulture, false);
                        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(l_culture, false);
                    }
                    else
                    {
                        // Without the header, the thread cultures are left unchanged.
                        ctx.TraceMessage("Entry _SmartContext non trovata");
                    }

                    if (l_sc == null)
                    {
                        // A missing or null header still gives the service a freshly created
                        // context.
                        l_sc = SmartContext.CreateSmartContext(true);
                    }

                    ctx.TraceMessage("Impostazione smartcontext in callcontext");
                    // Marks the context as server side before it is stored for the call.
                    l_sc.ExtendedInfo["CallSide"] = "Server";
                    SmartContext.SetSmartContext(l_sc);

                    return new CultureInfo[] { l_OriginalUiCulture, l_OriginalCulture };

                }
                catch (Exception l_ex)
                {
                    ctx.TraceError(l_ex);
                    // Rethrown after tracing, so the failure still reaches WCF.
                    throw;
                }
            }
        }


        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            using (VALLAREX.Utils.Trace.TraceContext ctx = new Trace.TraceContext(false))
            {
                string l_action = OperationContext.Current.IncomingMessageHeaders.Action;
                ctx.TraceMessage("Exit action=" + l_action);

                ctx.TraceMessage("Adding SmartConext to _SmartContext header");
                SmartContext l_sc = SmartContext.GetSmartContext();
                // Both timestamps travel back to the client inside the context.
                l_sc.ExtendedInfo["ServerEndCall"] = DateTime.Now;
                l_sc.ExtendedInfo["ServerStartCall"] = this.m_ServerStartCall;

                ctx.TraceMessage("Total Server Call Time=" + (DateTime.Now - this.m_ServerStartCall).TotalSeconds);

                // Remove jaldarel integration log
                if (l_sc.ExtendedInfo["JaldarelIntegrationLog"] != null)
                    l_sc.ExtendedInfo.Remove("JaldarelIntegrationLog");

                // Add SmartConext to _SmartContext header
                reply.Headers.Add(MessageHeader.CreateHeader("_SmartContext", String.Empty, l_sc));
                
                // Cultures are restored only after the context has been added to the reply, so the
                // thread goes back to its own cultures for the next call.
                CultureInfo[] l_originals = correlationState as CultureInfo[];
                CultureInfo l_OriginalUiCulture = l_originals != null ? l_originals[0] : null;
                CultureInfo l_OriginalCulture = l_originals != null ? l_originals[1] : null;
                if (l_OriginalUiCulture != null)
                {
                    ctx.TraceMessage("Resetting Thread CurrentUICulture to its orignal value:" + l_OriginalUiCulture);
                    System.Threading.Thread.CurrentThread.CurrentUICulture = l_OriginalUiCulture;
                }
                if (l_OriginalCulture != null)
                {
                    ctx.TraceMessage("Resetting Thread CurrentCulture to its orignal value:" + l_OriginalCulture);
                    System.Threading.Thread.CurrentThread.CurrentCulture = l_OriginalCulture;
                }
            }
        }
    }
}
