/*
 * Runs on the remote side of a conversion run and relays its progress messages, message boxes,
 * completion signal and credential prompts to an IMakeConvCallBack supplied by the caller. Start
 * must come first: it stores the callback and moves the status from waitforstart to running, and
 * the relay methods then go through that stored callback. ProgressUpdate maps a MessageBoxIcon to
 * a StatusUpdateType. When CosmoDB.MakeConvDriver.IsFakeCall is set, it makes the callback on a
 * separate thread that is aborted after five seconds. Dialog results travel as enum names in
 * strings and are parsed back into DialogResult on return.
 */
using System;
using VALLAREX.Utils;
using System.Windows.Forms;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Cosmo.Interop;
using System.Threading;
using VALLAREX.Utils.Trace;
using System.Diagnostics;
using VALLAREX.Cosmo;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// Questa classe viene eseguita come eseguibile separato
    /// deve fare tutte le attivita' "rallentanti" senza usare callback
    /// perche nel caso della wcf, callback non è supportata
    /// e nel caso del .net remoting non è supportata una callback remota .NET
    /// ma la rimonto io in modo che questa classe.
    /// </summary>
    public class RemoteMakeConv : MarshalByRefObject, IMakeConv
    {
        /// <summary>
        /// Set only by Start. MessageBox_Show treats null as no listener, while ProgressUpdate,
        /// Finished and ProvidesaCredentials call it directly.
        /// </summary>
        VALLAREX.Cosmo.Interop.IMakeConvCallBack m_IMakeConvCallBack;

        /// <summary>
        /// Moves from waitforstart to running only in Start. A Start call made in any state other
        /// than waitforstart throws InteropException.
        /// </summary>
        public RemoteMakeConvStatus m_RemoteMakeConvStatus = RemoteMakeConvStatus.waitforstart;

        /// <summary>
        /// Set to true when a fake-call progress update is aborted after its timeout. Nothing in
        /// this class resets it.
        /// </summary>
        public bool isFakeAborted;

        public override Object InitializeLifetimeService()
        {
            // A null lease tells .NET remoting to keep this object alive for as long as its
            // hosting domain, so the relay is not collected between remote calls.
            return null;
        }

        public void StartWCF()
        {
            VALLAREX.Cosmo.Interop.IMakeConvCallBack pIMakeConvCallBack = null;
            this.Start(pIMakeConvCallBack);
        }

        public void Start(IMakeConvCallBack pIMakeConvCallBack)
        {
            using (new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                // The null check sits inside the status check, so a call made in the wrong state
                // reports the current status rather than the missing callback.
                if (m_RemoteMakeConvStatus == RemoteMakeConvStatus.waitforstart)
                {

                    if (pIMakeConvCallBack == null)
                    {
                        throw new Exception("pIMakeConvCallBack==null");
                    }
                    m_IMakeConvCallBack = pIMakeConvCallBack;
                    m_RemoteMakeConvStatus = RemoteMakeConvStatus.running;
                }
                else
                {
                    throw new VALLAREX.Cosmo.Interop.InteropException("Cannot call Start when the MakeConversionStatus is not set to waitforstart. Current status is " + m_RemoteMakeConvStatus);
                }
            }
        }



        public void ProgressUpdate(string ptext, MessageBoxIcon pMessageBoxIcon)
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    lTraceContextProcInvocation.TraceMessage("ptext=" + ptext, System.Diagnostics.TraceEventType.Information);

                    if (CosmoDB.MakeConvDriver.IsFakeCall == true)
                    {
                        // In fake-call mode the callback runs on a worker thread, so a callback
                        // that does not return holds this caller for only about 5000 ms.
                        // Exceptions from the worker are captured in lThreadExc and rethrown on
                        // this thread.
                        Stopwatch mySW = new Stopwatch();
                        Exception lThreadExc = null;
                        ThreadStart lts = () =>
                             {
                               try
                               {
                                 // None and Asterisk map to StatusUpdateType.Information. Every other
                                 // icon maps to Warning.
                                 if (pMessageBoxIcon == MessageBoxIcon.None || pMessageBoxIcon == MessageBoxIcon.Asterisk)
                                 {
                                     m_IMakeConvCallBack.ProgressUpdate(ptext, StatusUpdateType.Information);
                                 }
                                 else
                                 {
                                     m_IMakeConvCallBack.ProgressUpdate(ptext, StatusUpdateType.Warning);
                                 }
                               }
                               catch (Exception texc)
                               {
                                   // The abort from the timeout below raises ThreadAbortException
                                   // inside the worker. That exception is not stored, so an
                                   // aborted update is not rethrown to the caller.
                                   if (!(texc is ThreadAbortException))
                                   {
                                       lThreadExc = texc;
                                   }
                               }
                             };
                        Thread lth = new Thread(lts);
                        mySW.Start();
                        lth.Start();
                        // Polls the thread state instead of calling Join, so the stopwatch can be
                        // checked on each pass. The loop ends when the thread leaves Running or
                        // after 5000 ms.
                        while (lth.ThreadState == System.Threading.ThreadState.Running)
                        {
                            if (mySW.ElapsedMilliseconds > 5000)
                            {
                                lTraceContextProcInvocation.TraceMessage("FakeCall Abort", System.Diagnostics.TraceEventType.Warning);
                                isFakeAborted = true;
                                lth.Abort();
                                break;
                            }
                        }
                        mySW = null;
                        lth = null;
                        if (lThreadExc != null)
                        {
                            // Rethrows the worker's exception here, where the outer catch traces
                            // it and throws it again.
                            throw lThreadExc;
                        }
                        lTraceContextProcInvocation.TraceMessage("FakeCall End", System.Diagnostics.TraceEventType.Warning);
                    }
                    else
                    {
                        // Same mapping as in the worker. MessageBoxIcon.Information has the same
                        // value as Asterisk, so it also reports Information, while Error, Hand,
                        // Stop, Warning, Exclamation and Question report Warning.
                        if (pMessageBoxIcon == MessageBoxIcon.None || pMessageBoxIcon == MessageBoxIcon.Asterisk)
                        {
                            m_IMakeConvCallBack.ProgressUpdate(ptext, StatusUpdateType.Information);
                        }
                        else
                        {
                            m_IMakeConvCallBack.ProgressUpdate(ptext, StatusUpdateType.Warning);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Every failure is traced and then propagated unchanged to the caller.
                    lTraceContextProcInvocation.TraceError(exc, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }
        }

        internal DialogResult MessageBox_Show(string pMsg, string pTitle, MessageBoxButtons pButtons, MessageBoxIcon pIcon)
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    lTraceContextProcInvocation.TraceMessage("pMsg=" + pMsg + " pTitle=" + pTitle, System.Diagnostics.TraceEventType.Information);
                    // Without a registered callback, the dialog is only traced and treated as
                    // answered with OK.
                    if (m_IMakeConvCallBack == null)
                    {
                        lTraceContextProcInvocation.TraceMessage("m_IMakeConvCallBack == null just logging and returning OK");
                        return DialogResult.OK;
                    }
                    // Buttons and icon are sent as enum names such as "YesNo" and "Warning". The
                    // reply must be a DialogResult member name, e.g. "Yes" parses to
                    // DialogResult.Yes.
                    string ret = m_IMakeConvCallBack.MessageBox_Show(pMsg, pTitle, pButtons.ToString(), pIcon.ToString());
                    lTraceContextProcInvocation.TraceMessage("DialogResult=" + ret, System.Diagnostics.TraceEventType.Information);
                    return (DialogResult)Enum.Parse(typeof(DialogResult), ret);
                }
                catch (Exception exc)
                {
                    lTraceContextProcInvocation.TraceError(exc, System.Diagnostics.TraceEventType.Error);
                    // Any failure, including a reply that Enum.Parse cannot match, is traced and
                    // answered with OK instead of being thrown.
                    return DialogResult.OK;
                }
            }
        }

        public void Finished()
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    // Unlike MessageBox_Show, a failing or missing callback here is traced and
                    // rethrown.
                    m_IMakeConvCallBack.Finished();
                }
                catch (Exception exc)
                {
                    lTraceContextProcInvocation.TraceError(exc, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }
        }

        // 01.08.2013: veniva lanciata su DS la dialog di richiesta credenziali ma l'utente è sempre sa, basta ch passino
        // come parametri di istanza delle classi installer perchè se finiscono nella static dell engine cosmodb mi si bloccano cose sul successivo setupinfo
        public DialogResult ProvidesaCredentials(out string lUserName, out string lpwd)
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                // The user name is traced but the password is not. A reply that is not a
                // DialogResult name makes Enum.Parse throw, and nothing in this method catches it.
                string ret = m_IMakeConvCallBack.ProvidesaCredentials(out lUserName, out lpwd);
                lTraceContextProcInvocation.TraceMessage("DialogResult=" + ret + " lUserName=" + lUserName, System.Diagnostics.TraceEventType.Information);

                return (DialogResult)Enum.Parse(typeof(DialogResult), ret);
            }
        }
    }
}
