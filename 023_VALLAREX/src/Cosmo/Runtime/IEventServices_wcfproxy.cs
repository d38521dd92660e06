/*
 * Implements IEventServices by forwarding each call, with its arguments unchanged, to a channel
 * returned by ChannelCache.SmartCreateChannel, which is built from the server, port, base address,
 * security parameters and callback object captured by the constructor. Every method first calls
 * through pfGetProxy(false). If that throws a CommunicationException or an
 * ObjectDisposedException, the exception is traced as a Warning and the identical call is made
 * once more through pfGetProxy(true), and that call's result, if any, is returned. The two catch
 * blocks in each method are identical, so a failure of either kind leads to exactly one retry, and
 * a failure of the retry reaches the caller. The fields never change after construction, so the
 * methods can be called in any order.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Diagnostics;
using System.Collections;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Runtime
{
    [CompilerGenerated]
    public class IEventServices_wcfproxy : IEventServices
    {
        /// <summary>
        /// Assigned once in the constructor and passed as they are on every pfGetProxy call, so the
        /// first attempt and the retry both resolve a channel from the same five values.
        /// </summary>
        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        private SecurityParameters mwcfSecurityParameters;
        private object mCallBack;

        public IEventServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            this.mServer = pServer;
            this.mport = pport;
            this.mwcfbaseaddress = pwcfbaseaddress;
            this.mwcfSecurityParameters = pSecurityParameters;
            this.mCallBack = pCallBack;
        }

        /// <summary>
        /// Returns the channel that each method calls for this interface. Every method passes false
        /// on its first attempt and true only on its single retry, so pDiscardCurrentInstance is
        /// set only after a caught failure.
        /// </summary>
        private IEventServices pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<IEventServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }



        /// <summary>
        /// Takes only a ClientAccount, unlike Login, which also sends an IEventServicesCallBack.
        /// Both return the service's LoginResponse unchanged from whichever attempt succeeds.
        /// </summary>
        public LoginResponse LoginWCF(ClientAccount pClientAccount)
        {
            try
            {
                return pfGetProxy(false).LoginWCF(pClientAccount);
            }
            catch (CommunicationException ex)
            {
                // The retry's return value is evaluated inside the using block, so the trace
                // context is disposed and then the second attempt's LoginResponse is returned. If
                // the retry throws, its new exception propagates in place of ex.
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).LoginWCF(pClientAccount);
                }
            }
            catch (ObjectDisposedException ex)
            {
                // WCF throws ObjectDisposedException when a closed channel is used. This exception
                // gets the same trace-and-retry handling as a CommunicationException, with
                // pfGetProxy(true) supplying the channel for the second attempt.
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).LoginWCF(pClientAccount);
                }
            }
        }

        /// <summary>
        /// Sends the caller's IEventServicesCallBack to the service together with the account. The
        /// retry resends the same two arguments unchanged.
        /// </summary>
        public LoginResponse Login(IEventServicesCallBack pIEventServicesCallBack, ClientAccount pClientAccount)
        {
            try
            {
                return pfGetProxy(false).Login(pIEventServicesCallBack, pClientAccount);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).Login(pIEventServicesCallBack, pClientAccount);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).Login(pIEventServicesCallBack, pClientAccount);
                }
            }
        }


        /// <summary>
        /// Void operations like this one return nothing, so to the caller a successful retry looks
        /// the same as a successful first attempt. The Warning trace is the only sign that a retry
        /// happened.
        /// </summary>
        public void Logout(ClientAccount pClientAccount)
        {
            try
            {
                pfGetProxy(false).Logout(pClientAccount);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).Logout(pClientAccount);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).Logout(pClientAccount);
                }
            }
        }


        public void PublishMsg(EventServicesMessage pMessaggio)
        {
            try
            {
                pfGetProxy(false).PublishMsg(pMessaggio);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).PublishMsg(pMessaggio);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).PublishMsg(pMessaggio);
                }
            }
        }

        /// <summary>
        /// Subcribe and UnSubcribe take the same ClientAccount and ChannelTopic pair and follow the
        /// same pattern. This proxy keeps no record of subscriptions, so any pairing of the two
        /// calls is left to the caller and the service.
        /// </summary>
        public void SubcribeToMessageChannel(ClientAccount pClientAccount, ChannelTopic pDataChangedTopic)
        {
            try
            {
                pfGetProxy(false).SubcribeToMessageChannel(pClientAccount, pDataChangedTopic);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).SubcribeToMessageChannel(pClientAccount, pDataChangedTopic);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).SubcribeToMessageChannel(pClientAccount, pDataChangedTopic);
                }
            }
        }

        public void UnSubcribeToMessageChannel(ClientAccount pClientAccount, ChannelTopic pDataChangedTopic)
        {
            try
            {
                pfGetProxy(false).UnSubcribeToMessageChannel(pClientAccount, pDataChangedTopic);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).UnSubcribeToMessageChannel(pClientAccount, pDataChangedTopic);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).UnSubcribeToMessageChannel(pClientAccount, pDataChangedTopic);
                }
            }
        }

        /// <summary>
        /// Returns the service's KeepAliveResponse. A keep-alive that fails with either caught
        /// exception type is sent once more with pDiscardCurrentInstance set to true before any
        /// failure reaches the caller.
        /// </summary>
        public KeepAliveResponse KeepAlive(ClientAccount pClientAccount)
        {
            try
            {
                return pfGetProxy(false).KeepAlive(pClientAccount);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).KeepAlive(pClientAccount);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).KeepAlive(pClientAccount);
                }
            }
        }

        /// <summary>
        /// The message goes to the service with no return value. The catch blocks send the same
        /// pDataChangedMessage instance on the retry.
        /// </summary>
        public void DispatchChannelMessage(ChannelMessage pDataChangedMessage){
            try
            {
                pfGetProxy(false).DispatchChannelMessage(pDataChangedMessage);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).DispatchChannelMessage(pDataChangedMessage);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).DispatchChannelMessage(pDataChangedMessage);
                }
            }
        }

        /// <summary>
        /// This parameterless overload of GetClientList(string) returns whatever ArrayList the
        /// successful attempt yields, without inspecting it.
        /// </summary>
        public ArrayList GetClientList()
        {
            try
            {
                return pfGetProxy(false).GetClientList();
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetClientList();
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetClientList();
                }
            }
        }

        /// <summary>
        /// Takes no argument and returns nothing, so only an exception tells the caller that both
        /// attempts failed.
        /// </summary>
        public void SetCobolSisPath()
        {
            try
            {
                pfGetProxy(false).SetCobolSisPath();
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).SetCobolSisPath();
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).SetCobolSisPath();
                }
            }

        }
        /// <summary>
        /// Returns the service's bool as is, from the first attempt or from the single retry.
        /// </summary>
        public bool IsNewSPCount()
        {
            try
            {
                return pfGetProxy(false).IsNewSPCount();
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).IsNewSPCount();
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).IsNewSPCount();
                }
            }
        }
        /// <summary>
        /// pStudio is passed through unchecked, so a null or empty value goes to the service
        /// unchanged on both attempts.
        /// </summary>
        public int GetUtentiSPCount(string pStudio)
        {
            try
            {
                return pfGetProxy(false).GetUtentiSPCount(pStudio);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetUtentiSPCount(pStudio);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetUtentiSPCount(pStudio);
                }
            }
        }

        public ArrayList GetClientList(string pStudio)
        {
            try
            {
                return pfGetProxy(false).GetClientList(pStudio);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetClientList(pStudio);
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetClientList(pStudio);
                }
            }
        }

        /// <summary>
        /// This is a separate remote call from GetClientList. The count and the list therefore come
        /// from different requests and can disagree if the service's list changes between them.
        /// </summary>
        public int GetClientListCount()
        {
            try
            {
                return pfGetProxy(false).GetClientListCount();
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetClientListCount();
                }
            }
            catch (ObjectDisposedException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetClientListCount();
                }
            }
        }

    }
}
