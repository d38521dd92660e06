using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.SAP.SoldeBex;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.SIORun
{
    /// <summary>
    /// The COBOL program sessions of this process, one CosmoAccount for each module and program: AddEmbedded runs a
    /// session to its end, Remove forgets it.
    /// </summary>
    public static class CosmoManager
    {
        /// <summary>
        /// True while a session runs.
        /// </summary>
        public static bool _cosmoIsRunning = false;

        private static Hashtable _accounts = new Hashtable();

        /// <summary>
        /// Fills a CosmoAccount from the session, the program and the "ConfigInfo" of the CallContext, and runs it on
        /// a thread of its own (STA: the SIO windows and the clipboard live there) with a SIONET and the ISIOControl
        /// that pContainer is, if any; waits for its end, keeping the caller's windows alive. An error of the session
        /// is thrown to the caller.
        /// </summary>
        public static void AddEmbedded(UserSession pSession, string pModulo, string pProgramma, string pOpzionali, object pContainer, short pAnno)
        {
            using (TraceContext tc = new TraceContext())
            {
                ConfigInfo config = (ConfigInfo)CallContext.GetData("ConfigInfo");

                CosmoAccount account = new CosmoAccount();
                account._cosmoCode = pModulo + "." + pProgramma;
                account.mUserSession = pSession;
                account._AccessModeFromClient = config.AccessModeFromClient;
                account._ChiaveProdottoBpoint = config.ChiaveProdottoBpoint;
                account._linuxHost = new StringBuilder(config.CobolServerName);
                account._linuxPort = config.CobolServicePort;
                account._linuxLogin = new StringBuilder(config.Login);
                account._linuxPassword = new StringBuilder(config.Pwd);
                account._tipo = new StringBuilder(config.Tipo);
                account._trademark = new StringBuilder(pSession.Trademark);
                account._Pathsys = new StringBuilder(pSession.Pathsys);
                account._operatore = new StringBuilder(pSession.Operator);
                account._password = new StringBuilder(pSession.OperatorPwd);
                account._modulo = new StringBuilder(pModulo);
                account._programma = new StringBuilder(pProgramma);
                account._opzionali = new StringBuilder(pOpzionali);
                account._anno = pAnno;
                account._pathAmbDup = new StringBuilder();
                account._cosmoSIONet = new SIONET();
                account._cosmoSIONet.Initialize(Process.GetCurrentProcess().Id);
                account._cosmoSIOControl = pContainer as ISIOControl;
                lock (_accounts)
                {
                    _accounts[account._cosmoCode] = account;
                }

                Exception error = null;
                account._cosmoTh = new Thread(delegate()
                {
                    try
                    {
                        account.StartCosmoSingleThread();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
                account._cosmoTh.SetApartmentState(ApartmentState.STA);
                _cosmoIsRunning = true;
                account._cosmoTh.Start();
                while (!account._cosmoTh.Join(100))
                {
                    Application.DoEvents();
                }
                _cosmoIsRunning = false;
                tc.TraceMessage("session " + account._cosmoCode + " ended");

                if (error != null)
                {
                    ExceptionDispatchInfo.Capture(error).Throw();
                }
            }
        }

        /// <summary>
        /// Forgets the session of this module and program.
        /// </summary>
        public static void Remove(StringBuilder pModulo, StringBuilder pProgramma)
        {
            lock (_accounts)
            {
                _accounts.Remove(pModulo + "." + pProgramma);
            }
        }
    }
}
