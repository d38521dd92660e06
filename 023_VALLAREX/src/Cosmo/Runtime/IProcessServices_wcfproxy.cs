/*
 * Implements the process-services interface as a client-side wrapper that sends every call to a
 * remote channel and retries it once after a communication failure. Each public method asks
 * pfGetProxy for a channel with the discard flag false and passes its arguments through unchanged.
 * If that call throws System.ServiceModel.CommunicationException, the method logs the exception at
 * Warning level, asks pfGetProxy again with the flag true and repeats the same call. The result or
 * exception of that second call then goes to the caller. The five connection settings captured by
 * the constructor are the only shared state, and any other exception type from the first attempt
 * passes straight through without a retry.
 */
namespace VALLAREX.Cosmo.Runtime
{

    /// <summary>
    /// Wrapper per la classe IProcessServices che ritenta la connessione in caso di eccezioni di tipo ServiceModel.CommunicationException.
    /// </summary>
    public class IProcessServices_wcfproxy : VALLAREX.Cosmo.Interop.IProcessServices
    {

        #region Variabili private

        /// <summary>
        /// Server value handed to ChannelCache.SmartCreateChannel on every channel request; it is
        /// set only in the constructor and never changed afterwards.
        /// </summary>
        private string mServer;

        /// <summary>
        /// Port kept as a string and passed on as is, so no parsing or range check happens in this
        /// class.
        /// </summary>
        private string mport;

        /// <summary>
        /// Base address passed alongside server and port on each request; this class never combines
        /// the three values itself.
        /// </summary>
        private string mwcfbaseaddress;

        /// <summary>
        /// Security settings sent with every channel request, the same instance for the whole
        /// lifetime of this wrapper.
        /// </summary>
        private VALLAREX.Cosmo.Runtime.SecurityParameters mwcfSecurityParameters;

        /// <summary>
        /// Callback typed as object and passed on untouched; this class never calls it or checks it
        /// for null.
        /// </summary>
        private object mCallBack;

        #endregion

        #region Inizializzazione

        /// <summary>
        /// Stores the five arguments as they are, without validation, so a null or bad value only
        /// shows up later, when a method first asks ChannelCache for a channel.
        /// </summary>
        public IProcessServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, VALLAREX.Cosmo.Runtime.SecurityParameters pSecurityParameters, object pCallBack)
        {
            mServer = pServer;
            mport = pport;
            mwcfbaseaddress = pwcfbaseaddress;
            mwcfSecurityParameters = pSecurityParameters;
            mCallBack = pCallBack;
        }


        /// <summary>
        /// Single point where every method gets the remote interface, so a change to how channels
        /// are obtained only needs to be made here. The flag is false on a first attempt and true
        /// on the retry after a CommunicationException.
        /// </summary>
        private VALLAREX.Cosmo.Interop.IProcessServices pfGetProxy(bool pDiscardCurrentInstance)
        {
            // The generic argument fixes the channel type to IProcessServices, and all five stored
            // settings travel together with the flag on each call.
            return ChannelCache.SmartCreateChannel<VALLAREX.Cosmo.Interop.IProcessServices>( mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance );
        }

        #endregion

        #region Implementazione proprietà

        /// <summary>
        /// Shows the pattern every method below repeats: one call, at most one retry, and no delay
        /// or back-off between the two attempts. The FaseUtente overload of SetStato at the end of
        /// the class follows the same path.
        /// </summary>
        public string SetStato(VALLAREX.Cosmo.Interop.PhaseInstance pPhase)
        {
            // The default value never reaches the caller, because each path through the method
            // either assigns result or throws.
            string result = default(string);
            try
            {
                // First attempt, made on whatever channel pfGetProxy returns when the flag is
                // false.
                result = pfGetProxy(false).SetStato(pPhase);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // The trace context wraps both the logging and the retry, so it is disposed only
                // after the second call has returned or thrown.
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    // The first failure is logged at Warning rather than Error because a retry
                    // follows. A failure of the retry is not caught or logged in this method.
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // Retry with the flag true and the same pPhase argument; any exception from
                    // this call, CommunicationException included, propagates to the caller.
                    result = pfGetProxy(true).SetStato(pPhase);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the remote boolean as is. After a failed first attempt the value comes from the
        /// second call, never from the default false.
        /// </summary>
        public bool CreateStudioProcessTemplates(string pStudioID)
        {
            bool result = default(bool);
            try
            {
                result = pfGetProxy(false).CreateStudioProcessTemplates(pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // There is only one retry, so a second CommunicationException leaves this
                    // method uncaught.
                    result = pfGetProxy(true).CreateStudioProcessTemplates(pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// Goes through the same retry path as every other member, so a first failure is logged and
        /// retried before the caller sees any error.
        /// </summary>
        public string Ping(string pIn)
        {
            string result = default(string);
            try
            {
                result = pfGetProxy(false).Ping(pIn);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).Ping(pIn);
                }
            }
            return result;
        }

        /// <summary>
        /// Overload taking a PhaseCollection. The FaseCollection overload further down calls the
        /// remote method of the same name with its own collection type, and both return the long
        /// the service sends back.
        /// </summary>
        public long CreateProcess(string pProcess, VALLAREX.Cosmo.Interop.PhaseCollection pPhases, string pStudioID)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).CreateProcess(pProcess, pPhases, pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // The retry sends the same pPhases instance a second time; this class does not
                    // copy or reset it between the two attempts.
                    result = pfGetProxy(true).CreateProcess(pProcess, pPhases, pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// All four arguments, including the session object, are passed in the same order to the
        /// remote call on both attempts.
        /// </summary>
        public long IstanzaProcess(string pProcess, long pProcessID, VALLAREX.Cosmo.Interop.PhaseInstanceCollection pPhases, VALLAREX.Cosmo.Interop.UserSessionServer pSession)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).IstanzaProcess(pProcess, pProcessID, pPhases, pSession);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).IstanzaProcess(pProcess, pProcessID, pPhases, pSession);
                }
            }
            return result;
        }

        /// <summary>
        /// Same shape as CreateProcess with pProcessID added in second position; the long result is
        /// returned exactly as received.
        /// </summary>
        public long UpdateProcess(string pProcess, long pProcessID, VALLAREX.Cosmo.Interop.PhaseCollection pPhases, string pStudioID)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).UpdateProcess(pProcess, pProcessID, pPhases, pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).UpdateProcess(pProcess, pProcessID, pPhases, pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors IstanzaProcess with the same four arguments, calling the remote update member
        /// instead.
        /// </summary>
        public long UpdateIstanzaProcess(string pProcess, long pProcessID, VALLAREX.Cosmo.Interop.PhaseInstanceCollection pPhases, VALLAREX.Cosmo.Interop.UserSessionServer pSession)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).UpdateIstanzaProcess(pProcess, pProcessID, pPhases, pSession);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).UpdateIstanzaProcess(pProcess, pProcessID, pPhases, pSession);
                }
            }
            return result;
        }

        /// <summary>
        /// The collection is returned without being inspected, so a null or empty result from the
        /// service reaches the caller unchanged.
        /// </summary>
        public VALLAREX.Cosmo.Interop.PhaseCollection GetPhases(long pProcessID)
        {
            VALLAREX.Cosmo.Interop.PhaseCollection result = default(VALLAREX.Cosmo.Interop.PhaseCollection);
            try
            {
                result = pfGetProxy(false).GetPhases(pProcessID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetPhases(pProcessID);
                }
            }
            return result;
        }

        /// <summary>
        /// Two-argument overload; it is routed to the remote two-argument member, separate from the
        /// date-range overload below.
        /// </summary>
        public VALLAREX.Cosmo.Interop.PhaseInstanceCollection GetUserActivities(string pStudioID, string pUsername)
        {
            VALLAREX.Cosmo.Interop.PhaseInstanceCollection result = default(VALLAREX.Cosmo.Interop.PhaseInstanceCollection);
            try
            {
                result = pfGetProxy(false).GetUserActivities(pStudioID, pUsername);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetUserActivities(pStudioID, pUsername);
                }
            }
            return result;
        }

        /// <summary>
        /// Four-argument overload that adds a date range. pFromDate and pToDate are passed on
        /// without any check of their order.
        /// </summary>
        public VALLAREX.Cosmo.Interop.PhaseInstanceCollection GetUserActivities(string pStudioID, string pUsername, System.DateTime pFromDate, System.DateTime pToDate)
        {
            VALLAREX.Cosmo.Interop.PhaseInstanceCollection result = default(VALLAREX.Cosmo.Interop.PhaseInstanceCollection);
            try
            {
                result = pfGetProxy(false).GetUserActivities(pStudioID, pUsername, pFromDate, pToDate);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetUserActivities(pStudioID, pUsername, pFromDate, pToDate);
                }
            }
            return result;
        }

        /// <summary>
        /// FaseCollection counterpart of the PhaseCollection CreateProcess above, with the same
        /// single-retry behaviour.
        /// </summary>
        public long CreateProcess(string pProcess, VALLAREX.Cosmo.Interop.FaseCollection Fasi, string pStudioID)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).CreateProcess(pProcess, Fasi, pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).CreateProcess(pProcess, Fasi, pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// FaseIstanzaCollection counterpart of IstanzaProcess; idProc and session are passed
        /// through in the same positions as the PhaseInstance overload.
        /// </summary>
        public long IstanzaProcess(string pProcess, long idProc, VALLAREX.Cosmo.Interop.FaseIstanzaCollection Fasi, VALLAREX.Cosmo.Interop.UserSessionServer session)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).IstanzaProcess(pProcess, idProc, Fasi, session);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).IstanzaProcess(pProcess, idProc, Fasi, session);
                }
            }
            return result;
        }

        /// <summary>
        /// FaseCollection counterpart of UpdateProcess, returning the remote long as is.
        /// </summary>
        public long UpdateProcess(string pProcess, long idProc, VALLAREX.Cosmo.Interop.FaseCollection Fasi, string pStudioID)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).UpdateProcess(pProcess, idProc, Fasi, pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).UpdateProcess(pProcess, idProc, Fasi, pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// FaseIstanzaCollection counterpart of UpdateIstanzaProcess; all arguments are resent
        /// unchanged on the retry.
        /// </summary>
        public long UpdateIstanzaProcess(string pProcess, long idProc, VALLAREX.Cosmo.Interop.FaseIstanzaCollection Fasi, VALLAREX.Cosmo.Interop.UserSessionServer session)
        {
            long result = default(long);
            try
            {
                result = pfGetProxy(false).UpdateIstanzaProcess(pProcess, idProc, Fasi, session);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).UpdateIstanzaProcess(pProcess, idProc, Fasi, session);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the remote boolean. A false result comes only from the service, because
        /// communication failures end in an exception, not in false.
        /// </summary>
        public bool DeleteProcess(long idProc, string pStudioID)
        {
            bool result = default(bool);
            try
            {
                result = pfGetProxy(false).DeleteProcess(idProc, pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).DeleteProcess(idProc, pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// Same signature as DeleteProcess but calls the remote DeleteProcessIstanziati member.
        /// </summary>
        public bool DeleteProcessIstanziati(long idProc, string pStudioID)
        {
            bool result = default(bool);
            try
            {
                result = pfGetProxy(false).DeleteProcessIstanziati(idProc, pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).DeleteProcessIstanziati(idProc, pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// PhaseInstance overload; overload resolution on the argument type picks between this
        /// method and the FaseIstanza overload below.
        /// </summary>
        public System.Data.DataTable GetProcessIstanziati( VALLAREX.Cosmo.Interop.PhaseInstance pPhase)
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetProcessIstanziati( pPhase);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetProcessIstanziati( pPhase);
                }
            }
            return result;
        }

        /// <summary>
        /// The DataTable comes back from the service and is returned as received, with no filtering
        /// or copying here.
        /// </summary>
        public System.Data.DataTable GetProcess(string pStudioID)
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetProcess(pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetProcess(pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// FaseIstanza overload of GetProcessIstanziati, routed to the matching remote overload.
        /// </summary>
        public System.Data.DataTable GetProcessIstanziati(VALLAREX.Cosmo.Interop.FaseIstanza Fase)
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetProcessIstanziati(Fase);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetProcessIstanziati(Fase);
                }
            }
            return result;
        }

        /// <summary>
        /// Differs from GetProcessIstanziati by its name and by taking a studio id string, and it
        /// calls the remote member of exactly this name.
        /// </summary>
        public System.Data.DataTable GetProcessiIstanziati(string pStudioID)
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetProcessiIstanziati(pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetProcessiIstanziati(pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the remote FaseCollection for idProcess unchanged, null included.
        /// </summary>
        public VALLAREX.Cosmo.Interop.FaseCollection GetFasi(long idProcess)
        {
            VALLAREX.Cosmo.Interop.FaseCollection result = default(VALLAREX.Cosmo.Interop.FaseCollection);
            try
            {
                result = pfGetProxy(false).GetFasi(idProcess);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetFasi(idProcess);
                }
            }
            return result;
        }

        /// <summary>
        /// Table form of the data behind GetFasi, passed through as a DataTable.
        /// </summary>
        public System.Data.DataTable GetFasiTable(long idProcess)
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetFasiTable(idProcess);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetFasiTable(idProcess);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the same idProcess key as GetFasi and GetFasiTable but calls a different remote
        /// member.
        /// </summary>
        public System.Data.DataTable GetFasiIstanziate(long idProcess)
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetFasiIstanziate(idProcess);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetFasiIstanziate(idProcess);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the remote DataTable for pStudioID; the studio id is not checked for null or
        /// empty here.
        /// </summary>
        public System.Data.DataTable GetOperatori(string pStudioID)
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetOperatori(pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetOperatori(pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes no parameters, so the retry simply repeats the call on the channel obtained with
        /// the flag true.
        /// </summary>
        public string GetStatoOpen()
        {
            string result = default(string);
            try
            {
                result = pfGetProxy(false).GetStatoOpen();
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetStatoOpen();
                }
            }
            return result;
        }

        /// <summary>
        /// Parameterless like GetStatoOpen, and follows the same single-retry pattern.
        /// </summary>
        public System.Data.DataTable GetStati()
        {
            System.Data.DataTable result = default(System.Data.DataTable);
            try
            {
                result = pfGetProxy(false).GetStati();
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).GetStati();
                }
            }
            return result;
        }

        /// <summary>
        /// Because result is set only by a completed call, a communication failure on both attempts
        /// throws instead of returning false.
        /// </summary>
        public bool VerificaNameProcess(string Name, string pStudioID, long idProc)
        {
            bool result = default(bool);
            try
            {
                result = pfGetProxy(false).VerificaNameProcess(Name, pStudioID, idProc);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).VerificaNameProcess(Name, pStudioID, idProc);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the same Name, pStudioID and idProc arguments as VerificaNameProcess but calls the
        /// remote Ist variant.
        /// </summary>
        public bool VerificaNameProcessIst(string Name, string pStudioID, long idProc)
        {
            bool result = default(bool);
            try
            {
                result = pfGetProxy(false).VerificaNameProcessIst(Name, pStudioID, idProc);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).VerificaNameProcessIst(Name, pStudioID, idProc);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the process id first and the studio id second, the reverse of the argument order
        /// in the two VerificaName methods above.
        /// </summary>
        public bool VerificaProcessIst(long IdProc, string pStudioID)
        {
            bool result = default(bool);
            try
            {
                result = pfGetProxy(false).VerificaProcessIst(IdProc, pStudioID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    result = pfGetProxy(true).VerificaProcessIst(IdProc, pStudioID);
                }
            }
            return result;
        }

        /// <summary>
        /// FaseUtente overload of SetStato. The argument type decides whether this method or the
        /// PhaseInstance overload at the top of the class is called.
        /// </summary>
        public string SetStato(VALLAREX.Cosmo.Interop.FaseUtente Fase)
        {
            string result = default(string);
            try
            {
                result = pfGetProxy(false).SetStato(Fase);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracz = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracz.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // Last retry site in the class: a second attempt with the flag true, and any
                    // exception from it goes to the caller.
                    result = pfGetProxy(true).SetStato(Fase);
                }
            }
            return result;
        }

        #endregion

    }
}
