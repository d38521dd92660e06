/*
 * Implements IEventServicesCallBack by forwarding each of its six methods to a channel returned by
 * ChannelCache.SmartCreateChannel, which is built from the server, port, base address, security
 * parameters and callback object captured by the constructor. Every method follows one pattern. It
 * first calls through pfGetProxy(false), and on a CommunicationException it traces the exception
 * as a Warning and makes the same call once more through pfGetProxy(true). The instance holds no
 * state beyond those five constructor values, so its methods can be called in any order.
 */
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
    public class IEventServicesCallBack_wcfproxy : IEventServicesCallBack
    {
        /// <summary>
        /// These five fields are set only in the constructor and read only by pfGetProxy, so every
        /// channel request from this instance uses the same endpoint and security values.
        /// </summary>
        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        private SecurityParameters mwcfSecurityParameters;
        private object mCallBack;

        public IEventServicesCallBack_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            this.mServer = pServer;
            this.mport = pport;
            this.mwcfbaseaddress = pwcfbaseaddress;
            this.mwcfSecurityParameters = pSecurityParameters;
            this.mCallBack = pCallBack;
        }

        /// <summary>
        /// Passes the stored values and the flag straight to ChannelCache.SmartCreateChannel. The
        /// methods pass false on their first attempt and true only after catching a
        /// CommunicationException.
        /// </summary>
        private IEventServicesCallBack pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<IEventServicesCallBack>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }

       

        public void OnLogin(ArrayList pClientList)
        {
            try
            {
                pfGetProxy(false).OnLogin(pClientList);
            }
            catch (CommunicationException ex)
            {
                // On the retry path the exception is traced at Warning level, then the call is
                // repeated once on the channel from pfGetProxy(true). If that second call throws,
                // its exception leaves the method after the trace context is disposed. In WCF,
                // FaultException derives from CommunicationException, so a service fault is also
                // retried, while a TimeoutException is not caught.
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).OnLogin(pClientList);
                }
            }
        }
        public void OnLogout(ArrayList pClientList)
        {
            try
            {
                pfGetProxy(false).OnLogout(pClientList);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).OnLogout(pClientList);
                }
            }
        }
        public void OnMsgPublish(EventServicesMessage pMessaggio)
        {
            try
            {
                pfGetProxy(false).OnMsgPublish(pMessaggio);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).OnMsgPublish(pMessaggio);
                }
            }
        }

        public void OnKeepAlive(string pClientID)
        {
            try
            {
                pfGetProxy(false).OnKeepAlive(pClientID);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).OnKeepAlive(pClientID);
                }
            }
        }


        public void OnServerStop()
        {
            try
            {
                pfGetProxy(false).OnServerStop();
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).OnServerStop();
                }
            }
        }

        /// <summary>
        /// Uses the same single-retry pattern as OnLogin. Exceptions other than
        /// CommunicationException, such as ObjectDisposedException, are not caught in this class
        /// and reach the caller from the first attempt.
        /// </summary>
        public void OnMessageArrived(ChannelMessage pDataChangedMessage){
            try
            {
                pfGetProxy(false).OnMessageArrived(pDataChangedMessage);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).OnMessageArrived(pDataChangedMessage);
                }
            }
                
        }


    }
}
