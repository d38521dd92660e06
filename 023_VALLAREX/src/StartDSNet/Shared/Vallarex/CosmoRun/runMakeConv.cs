using System;
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;

namespace VALLAREX.StartDSNet.Shared.Vallarex.CosmoRun
{
    /// <summary>
    /// Runs the database conversion (MakeConv) of a server through its Remoting endpoint ENDPOINTMK, answering its
    /// callbacks: the parameters (addParams, application, visControl) are traced with the call.
    /// </summary>
    public class runMakeConv : MarshalByRefObject, IMakeConvCallBack
    {
        public string addParams = "";
        public bool visControl;
        public int application;
        public string server = "";
        public string port = "";
        private bool m_Finished;

        public void Run()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                string lUrl = "tcp://" + server + ":" + port + "/ENDPOINTMK";
                lTraceContext.TraceMessage("url=" + lUrl + " addParams=" + addParams + " application=" + application + " visControl=" + visControl);
                IMakeConv lMakeConv = (IMakeConv)Activator.GetObject(typeof(IMakeConv), lUrl);
                lMakeConv.Start(this);
                lTraceContext.TraceMessage("Finished=" + m_Finished);
            }
        }

        public string ProvidesaCredentials(out string pUserName, out string pPwd)
        {
            pUserName = "";
            pPwd = "";
            return "";
        }

        public void ProgressUpdate(string pStatusUpdateValue, StatusUpdateType pStatusUpdateType)
        {
            using (TraceContext lTraceContext = new TraceContext())
                lTraceContext.TraceMessage(pStatusUpdateType + " " + pStatusUpdateValue);
        }

        public void Finished()
        {
            m_Finished = true;
        }

        public string MessageBox_Show(string pMsg, string pTitle, string pButtons, string pIcon)
        {
            MessageBoxButtons lButtons = (MessageBoxButtons)Enum.Parse(typeof(MessageBoxButtons), pButtons, true);
            MessageBoxIcon lIcon = (MessageBoxIcon)Enum.Parse(typeof(MessageBoxIcon), pIcon, true);
            return MessageBox.Show(pMsg, pTitle, lButtons, lIcon).ToString();
        }
    }
}
