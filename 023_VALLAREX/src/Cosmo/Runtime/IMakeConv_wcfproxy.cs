/*
 * Implements IMakeConv by forwarding Start and StartWCF to a channel returned by
 * ChannelCache.SmartCreateChannel, which is built from the constructor's five stored values. Each
 * method first calls through pfGetProxy(false). On a CommunicationException it traces a Warning
 * and calls once more through pfGetProxy(true), so a second failure, or any other exception type,
 * reaches the caller.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Diagnostics;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Runtime
{
    [CompilerGenerated]
    public class IMakeConv_wcfproxy : IMakeConv
    {
        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        private SecurityParameters mwcfSecurityParameters;
        private object mCallBack;

        public IMakeConv_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            this.mServer =pServer;
            this.mport = pport;
            mwcfbaseaddress=pwcfbaseaddress;
            this.mwcfSecurityParameters = pSecurityParameters;
            this.mCallBack = pCallBack;
        }

        private IMakeConv pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<IMakeConv>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }


        /// <summary>
        /// Start hands the caller's IMakeConvCallBack to the service on both attempts, while
        /// StartWCF sends no callback argument. The local _IMakeConv holds the channel only for
        /// that one call.
        /// </summary>
        public void Start(IMakeConvCallBack pIMakeConvCallBack)
        {
            try
            {
                IMakeConv _IMakeConv = pfGetProxy(false);
                _IMakeConv.Start(pIMakeConvCallBack);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    IMakeConv _IMakeConv = pfGetProxy(true);
                    _IMakeConv.Start(pIMakeConvCallBack);
                }
            }
        }
        public void StartWCF()
        {
            try
            {
                IMakeConv _IMakeConv = pfGetProxy(false);
                _IMakeConv.StartWCF();
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    IMakeConv _IMakeConv = pfGetProxy(true);
                    _IMakeConv.StartWCF();
                }
            }
        }
    }
}
