/*
 * Implements IMakeConvCallBack by forwarding each of its four methods to a channel returned by
 * ChannelCache.SmartCreateChannel, which is built from the five values stored by the constructor.
 * Each method calls through pfGetProxy(false), and on a CommunicationException it traces the
 * exception as a Warning and repeats the call once through pfGetProxy(true). Unlike
 * IEventServices_wcfproxy, this class does not catch ObjectDisposedException, so that exception
 * reaches the caller from the first attempt.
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
    public class IMakeConvCallBack_wcfproxy : IMakeConvCallBack
    {

        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        private SecurityParameters mwcfSecurityParameters;
        private object mCallBack;

        public IMakeConvCallBack_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            this.mServer =pServer;
            this.mport = pport;
            mwcfbaseaddress=pwcfbaseaddress;
            this.mwcfSecurityParameters = pSecurityParameters;
            this.mCallBack = pCallBack;
        }

        /// <summary>
        /// Called with false on each first attempt and with true only on the retry inside a catch
        /// block.
        /// </summary>
        private IMakeConvCallBack pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<IMakeConvCallBack>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }


        /// <summary>
        /// The out parameters are assigned by whichever proxy call completes. When the first call
        /// throws, the retry assigns them again along with the returned string. If the retry also
        /// throws, the caller gets that exception instead of values.
        /// </summary>
        public string ProvidesaCredentials(out string pUserName, out string pPwd)
        {
            try
            {
                return pfGetProxy(false).ProvidesaCredentials(out pUserName, out pPwd);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).ProvidesaCredentials(out pUserName, out pPwd);
                }
            }
        }
        public void ProgressUpdate(string pStatusUpdateValue, StatusUpdateType pStatusUpdateType)
        {
            try
            {
                pfGetProxy(false).ProgressUpdate(pStatusUpdateValue, pStatusUpdateType);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).ProgressUpdate(pStatusUpdateValue, pStatusUpdateType);
                }
            }
        }
        /// <summary>
        /// Finished takes no arguments and returns nothing, so a failed retry is reported only
        /// through the exception that escapes the catch block.
        /// </summary>
        public void Finished()
        {
            try
            {
                pfGetProxy(false).Finished();
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).Finished();
                }
            }
        }
        /// <summary>
        /// All four string arguments, including pButtons and pIcon, are forwarded untouched, and
        /// the string result of the successful attempt is returned as is.
        /// </summary>
        public string MessageBox_Show(string pMsg, string pTitle, string pButtons, string pIcon)
        {
            try
            {
                return pfGetProxy(false).MessageBox_Show(pMsg, pTitle, pButtons, pIcon);
            }
            catch (CommunicationException ex)
            {
                using (var _TraceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    _TraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).MessageBox_Show(pMsg, pTitle, pButtons, pIcon);
                }
            }

        }
    }
}
