/*
 * Forwards each reporting, economic-data, preference, import and diagnostic call of the
 * implemented service interfaces to the object returned by pfGetProxy, with at most one retry.
 * Every member first calls pfGetProxy(false) and hands back its result, or its out or ref values,
 * without inspecting them. If that call throws System.ServiceModel.CommunicationException, the
 * member traces the exception at Warning level inside a TraceContext. It then repeats the
 * identical call with the same arguments on pfGetProxy(true). The caller gets that second outcome,
 * whether a result or an exception. No proxy reference or other state is kept in these members, so
 * each invocation asks pfGetProxy afresh.
 */
using System.Collections;
using System.Data;
using System.Diagnostics;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
    public partial class IStudioServices_wcfproxy
        : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
    {
        #region IStudioServices Members

        /// <summary>
        /// Every argument, including the pClienti list, the pFiltroQry object and the pAll flag,
        /// goes to both attempts unchanged. The DataTable comes from whichever attempt completes
        /// and is returned as received.
        /// </summary>
        public DataTable RPTElencoPraticheDaRinnovare(string pIdStudio, FiltroPraticheQry pFiltroQry, string pOperatoreUsr, ArrayList pClienti, string pModello, decimal pPercentuale, string pArrotondamento, bool pAll)
        {
            // Only CommunicationException is caught. In WCF, FaultException derives from it, so a
            // fault reported by the service also triggers the second call. TimeoutException is not
            // a CommunicationException, so it and every other exception type propagate at once
            // without a retry.
            try
            {
                // pfGetProxy(false) is evaluated on each invocation rather than read from a field,
                // so the proxy used for the first attempt is whatever that method yields at call
                // time.
                return pfGetProxy(false).RPTElencoPraticheDaRinnovare(pIdStudio, pFiltroQry, pOperatoreUsr, pClienti, pModello, pPercentuale, pArrotondamento, pAll);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                // The using block disposes the TraceContext when the retry returns or throws. An
                // exception from the second attempt therefore leaves this method after the context
                // is closed, and TraceError here never records it.
                using (TraceContext tx = new TraceContext())
                {
                    // Only the first exception, c, is recorded, and at Warning severity, because
                    // the operation still gets its second attempt right after.
                    tx.TraceError(c, TraceEventType.Warning);
                    // This is the only place pfGetProxy(true) is requested. A
                    // CommunicationException here is not caught again, so each invocation makes at
                    // most two calls.
                    return pfGetProxy(true).RPTElencoPraticheDaRinnovare(pIdStudio, pFiltroQry, pOperatoreUsr, pClienti, pModello, pPercentuale, pArrotondamento, pAll);
                }
            }
        }
        /// <summary>
        /// The same pListPratiche ArrayList instance is handed to both attempts. The returned
        /// Hashtable is passed back exactly as the proxy produced it, with no check on null or
        /// contents.
        /// </summary>
        public Hashtable GetBozzeDatiEconomiciPraticaRPT(string pIdStudio, string pIdOperatoreConnesso, ArrayList pListPratiche)
        {
            try
            {
                return pfGetProxy(false).GetBozzeDatiEconomiciPraticaRPT(pIdStudio, pIdOperatoreConnesso, pListPratiche);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                // Example: if the first call throws CommunicationException and the retry returns a
                // Hashtable, the caller receives that Hashtable and one Warning entry is traced.
                // If the retry also throws, the caller sees the second exception instead.
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetBozzeDatiEconomiciPraticaRPT(pIdStudio, pIdOperatoreConnesso, pListPratiche);
                }
            }
        }
        /// <summary>
        /// pOrderBy is forwarded as given, so any ordering or validation of it happens in the
        /// proxy's implementation, not here.
        /// </summary>
        public DataTable GetPrestazioniDaListinoRPT(string pIdStudio, PrestazioneSAQry pQry, string pOrderBy)
        {
            try
            {
                return pfGetProxy(false).GetPrestazioniDaListinoRPT(pIdStudio, pQry, pOrderBy);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetPrestazioniDaListinoRPT(pIdStudio, pQry, pOrderBy);
                }
            }
        }
        /// <summary>
        /// The ScaglioniQry object is sent unchanged to both attempts. Any changes the first
        /// attempt made to it before failing are still visible to the retry.
        /// </summary>
        public DataTable GetScaglioniPrestazioneRPT(string pIdStudio, ScaglioniQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetScaglioniPrestazioneRPT(pIdStudio, pQry);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetScaglioniPrestazioneRPT(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// This member follows the same single-retry rule as GetPrestazioniDaListinoRPT, but it
        /// takes no ordering argument.
        /// </summary>
        public DataTable GetSoggettiFattutrantiDaListinoRPT(string pIdStudio, PrestazioneSAQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetSoggettiFattutrantiDaListinoRPT(pIdStudio, pQry);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetSoggettiFattutrantiDaListinoRPT(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// The DataSet overload returns the data directly. The overload just below takes the same
        /// DataFilter but yields only an identifier through an out parameter.
        /// </summary>
        public DataSet GetMovimentiRPT(DataFilter pDataFilter)
        {
            try
            {
                return pfGetProxy(false).GetMovimentiRPT(pDataFilter);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetMovimentiRPT(pDataFilter);
                }
            }
        }
        /// <summary>
        /// pFileIdentifier is assigned only by the proxy call that completes. If the first attempt
        /// throws, the retry's call writes it. If both throw, the method ends with an exception, so
        /// the caller gets no identifier.
        /// </summary>
        public void GetMovimentiRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                // With an out argument, the C# compiler requires the callee to assign it before
                // returning normally. So a normal return from either line guarantees
                // pFileIdentifier is set.
                pfGetProxy(false).GetMovimentiRPT(pDataFilter, out pFileIdentifier);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    pfGetProxy(true).GetMovimentiRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }
        /// <summary>
        /// The same DataFilter instance drives both attempts, so the retry asks for exactly the
        /// selection the first attempt did.
        /// </summary>
        public DataSet GetPraticheRPT(DataFilter pDataFilter)
        {
            try
            {
                return pfGetProxy(false).GetPraticheRPT(pDataFilter);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetPraticheRPT(pDataFilter);
                }
            }
        }

        /// <summary>
        /// This overload pairs with GetPraticheRPT(DataFilter) in the same way as the
        /// GetMovimentiRPT pair: an identifier through the out parameter instead of a DataSet.
        /// </summary>
        public void GetPraticheRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                pfGetProxy(false).GetPraticheRPT(pDataFilter, out pFileIdentifier);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    pfGetProxy(true).GetPraticheRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }

        /// <summary>
        /// Retry behaviour matches the other DataFilter-based report calls. Only the proxy member
        /// invoked differs.
        /// </summary>
        public DataSet GetSospesiRPT(DataFilter pDataFilter)
        {
            try
            {
                return pfGetProxy(false).GetSospesiRPT(pDataFilter);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetSospesiRPT(pDataFilter);
                }
            }
        }

        /// <summary>
        /// As with the other out overloads, no default is given to pFileIdentifier here. Its value
        /// always comes from the proxy call that returns.
        /// </summary>
        public void GetSospesiRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                pfGetProxy(false).GetSospesiRPT(pDataFilter, out pFileIdentifier);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    pfGetProxy(true).GetSospesiRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }
        /// <summary>
        /// Any null or empty DataFilter is passed straight through. How such input is handled
        /// depends entirely on the proxy's implementation.
        /// </summary>
        public DataSet GetTempiAdempimentiRPT(DataFilter pDataFilter)
        {
            try
            {
                return pfGetProxy(false).GetTempiAdempimentiRPT(pDataFilter);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetTempiAdempimentiRPT(pDataFilter);
                }
            }
        }
        /// <summary>
        /// A second CommunicationException from the retry reaches the caller with pFileIdentifier
        /// unassigned from the caller's point of view.
        /// </summary>
        public void GetTempiAdempimentiRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                pfGetProxy(false).GetTempiAdempimentiRPT(pDataFilter, out pFileIdentifier);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    pfGetProxy(true).GetTempiAdempimentiRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }
        /// <summary>
        /// Returns the DataSet from the first successful attempt. The caller cannot tell from the
        /// result whether a retry happened, only from the Warning trace.
        /// </summary>
        public DataSet GetBozzeRPT(DataFilter pDataFilter)
        {
            try
            {
                return pfGetProxy(false).GetBozzeRPT(pDataFilter);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetBozzeRPT(pDataFilter);
                }
            }
        }
        /// <summary>
        /// Same out-parameter pattern as the other report overloads, with the identifier written by
        /// whichever attempt completes.
        /// </summary>
        public void GetBozzeRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                pfGetProxy(false).GetBozzeRPT(pDataFilter, out pFileIdentifier);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    pfGetProxy(true).GetBozzeRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }
        /// <summary>
        /// The retry sends the same pOperationReplace again. The int returned comes from the second
        /// call alone, and nothing here checks what the first attempt did before it threw.
        /// </summary>
        public int UpdateOperationRefModel(GestStuOperationReplace pOperationReplace)
        {
            try
            {
                return pfGetProxy(false).UpdateOperationRefModel(pOperationReplace);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateOperationRefModel(pOperationReplace);
                }
            }
        }
        /// <summary>
        /// Mirrors UpdateOperationRefModel with the same GestStuOperationReplace argument. The
        /// count returned is whatever the completing call reports.
        /// </summary>
        public int UpdateOperationRefPratiche(GestStuOperationReplace pOperationReplace)
        {
            try
            {
                return pfGetProxy(false).UpdateOperationRefPratiche(pOperationReplace);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateOperationRefPratiche(pOperationReplace);
                }
            }
        }
        /// <summary>
        /// The DataBankAccess object is returned as the proxy built it. A null from the proxy
        /// reaches the caller unchanged.
        /// </summary>
        public VALLAREX.Cosmo.Interop.DataBankAccess GetDataBankAccess(string pIdStudio, DataBankAccessQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetDataBankAccess(pIdStudio, pQry);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetDataBankAccess(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// pOperationId is an int passed by value, so both attempts query the same id even if the
        /// first one fails.
        /// </summary>
        public ArrayList GetOperationById(string pIdStudio, int pOperationId)
        {
            try
            {
                return pfGetProxy(false).GetOperationById(pIdStudio, pOperationId);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetOperationById(pIdStudio, pOperationId);
                }
            }
        }
        /// <summary>
        /// Because Ping also retries, a successful return shows only that one of the two attempts
        /// answered, not that pfGetProxy(false) yielded a working proxy. The reply string is
        /// whatever the proxy returns for pIn.
        /// </summary>
        public string Ping(string pIn)
        {
            try
            {
                return pfGetProxy(false).Ping(pIn);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).Ping(pIn);
                }
            }
        }
        /// <summary>
        /// With no arguments, the retry is an identical call. The Hashtable is returned without
        /// inspection.
        /// </summary>
        public Hashtable GetStatisticsInfo()
        {
            try
            {
                return pfGetProxy(false).GetStatisticsInfo();
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetStatisticsInfo();
                }
            }
        }
        /// <summary>
        /// The import is re-run with the same pLogFileName, pSkipHashCheck and
        /// pRaiseExceptionifOneFails values. The ArrayList returned comes from the attempt that
        /// completed.
        /// </summary>
        public ArrayList ImportVallarexS(string pLogFileName, bool pSkipHashCheck, bool pRaiseExceptionifOneFails)
        {
            try
            {
                return pfGetProxy(false).ImportVallarexS(pLogFileName, pSkipHashCheck, pRaiseExceptionifOneFails);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).ImportVallarexS(pLogFileName, pSkipHashCheck, pRaiseExceptionifOneFails);
                }
            }
        }
        /// <summary>
        /// plogfilename is an out parameter filled by the completing attempt. If the first attempt
        /// fails, the name reported is the one produced by the retry.
        /// </summary>
        public ArrayList ImportVallarexS(bool pSkipHashCheck, bool pRaiseExceptionifOneFails, out string plogfilename)
        {
            try
            {
                // The first attempt also takes plogfilename by out, so the compiler guarantees it
                // is assigned only when this call returns normally.
                return pfGetProxy(false).ImportVallarexS(pSkipHashCheck, pRaiseExceptionifOneFails, out plogfilename);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).ImportVallarexS(pSkipHashCheck, pRaiseExceptionifOneFails, out plogfilename);
                }
            }
        }
        /// <summary>
        /// The caller's DataSet pData is passed as the same reference to both attempts, together
        /// with the log file name.
        /// </summary>
        public ArrayList ImportVallarexS(DataSet pData, string pLogFileName)
        {
            try
            {
                return pfGetProxy(false).ImportVallarexS(pData, pLogFileName);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).ImportVallarexS(pData, pLogFileName);
                }
            }
        }
        /// <summary>
        /// Takes no arguments and returns the settings object from the completing attempt.
        /// </summary>
        public GlobalPreferencesAncCapabilitiesSettings GetGlobalPreferencesAndCapabilities()
        {
            try
            {
                return pfGetProxy(false).GetGlobalPreferencesAndCapabilities();
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetGlobalPreferencesAndCapabilities();
                }
            }
        }
        /// <summary>
        /// This overload forwards pIdStudio. The parameterless overload below calls the proxy's
        /// parameterless member instead, not this one.
        /// </summary>
        public StudioPreferencesAncCapabilitiesSettings GetStudioPreferencesAndCapabilities(string pIdStudio)
        {
            try
            {
                return pfGetProxy(false).GetStudioPreferencesAndCapabilities(pIdStudio);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetStudioPreferencesAndCapabilities(pIdStudio);
                }
            }
        }
        /// <summary>
        /// Calls the proxy's parameterless GetStudioPreferencesAndCapabilities, so nothing in this
        /// method chooses a studio.
        /// </summary>
        public StudioPreferencesAncCapabilitiesSettings GetStudioPreferencesAndCapabilities()
        {
            try
            {
                return pfGetProxy(false).GetStudioPreferencesAndCapabilities();
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetStudioPreferencesAndCapabilities();
                }
            }
        }
        /// <summary>
        /// The query object pQry is shared by both attempts. The list returned is whatever the
        /// completing call yields.
        /// </summary>
        public VALLAREX.Cosmo.Interop.DatiEconomiciOperatoreList GetDatiEconomiciOperatore(string pIdStudio, VALLAREX.Cosmo.Interop.DatiEconomiciOperatoreQuery pQry)
        {
            try
            {
                return pfGetProxy(false).GetDatiEconomiciOperatore(pIdStudio, pQry);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetDatiEconomiciOperatore(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// pUsername, pQry and pIdPratica all go to both attempts unchanged. The returned object is
        /// not checked for null here.
        /// </summary>
        public VALLAREX.Cosmo.Interop.DatiEconomiciOperatorePraticaFull GetDatiEconomiciOperatorePratica(string pIdStudio, string pUsername, VALLAREX.Cosmo.Interop.DatiEconomiciOperatoreQuery pQry, int pIdPratica)
        {
            try
            {
                return pfGetProxy(false).GetDatiEconomiciOperatorePratica(pIdStudio, pUsername, pQry, pIdPratica);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetDatiEconomiciOperatorePratica(pIdStudio, pUsername, pQry, pIdPratica);
                }
            }
        }
        /// <summary>
        /// Has the same retry rule as GetDatiEconomiciOperatorePratica, but without a query object.
        /// </summary>
        public VALLAREX.Cosmo.Interop.DatiEconomiciOperatorePratica DatiEconomiciPraticaGet(string pIdStudio, string pUsername, int pIdPratica)
        {
            try
            {
                return pfGetProxy(false).DatiEconomiciPraticaGet(pIdStudio, pUsername, pIdPratica);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).DatiEconomiciPraticaGet(pIdStudio, pUsername, pIdPratica);
                }
            }
        }
        /// <summary>
        /// The pDatiEconomiciOperatore list is sent again on the retry. The int result reflects
        /// only the second call when a retry occurs.
        /// </summary>
        public int SetDatiEconomiciOperatore(string pIdStudio, ArrayList pDatiEconomiciOperatore)
        {
            try
            {
                return pfGetProxy(false).SetDatiEconomiciOperatore(pIdStudio, pDatiEconomiciOperatore);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).SetDatiEconomiciOperatore(pIdStudio, pDatiEconomiciOperatore);
                }
            }
        }

        /// <summary>
        /// ParamSearch is passed by ref to both attempts, so any value the first attempt wrote into
        /// it before throwing is what the retry receives. The caller's variable holds whatever the
        /// completing call left.
        /// </summary>
        public DataTable GetAnagByPage(ref VALLAREX.Cosmo.Interop.CFindAnag ParamSearch)
        {
            try
            {
                // Each call can replace ParamSearch in the caller, because ref passes the caller's
                // variable itself, not a copy.
                return pfGetProxy(false).GetAnagByPage(ref ParamSearch);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GetAnagByPage(ref ParamSearch);
                }
            }
        }

        /// <summary>
        /// The four string arguments are forwarded in the same order to both attempts.
        /// ReadInvoiceIssuerAnag below takes the identical parameter list.
        /// </summary>
        public VALLAREX.Cosmo.Interop.MasterDataList ReadCustomerAnag(string pIdStudio, string ope, string keyCod, string pAnagtype)
        {
            try
            {
                return pfGetProxy(false).ReadCustomerAnag(pIdStudio, ope, keyCod, pAnagtype);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).ReadCustomerAnag(pIdStudio, ope, keyCod, pAnagtype);
                }
            }
        }

        /// <summary>
        /// Apart from the proxy member called, this is the same as ReadCustomerAnag, including the
        /// single retry.
        /// </summary>
        public VALLAREX.Cosmo.Interop.MasterDataList ReadInvoiceIssuerAnag(string pIdStudio, string ope, string keyCod, string pAnagtype)
        {
            try
            {
                return pfGetProxy(false).ReadInvoiceIssuerAnag(pIdStudio, ope, keyCod, pAnagtype);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).ReadInvoiceIssuerAnag(pIdStudio, ope, keyCod, pAnagtype);
                }
            }
        }

        /// <summary>
        /// pTest is forwarded unchanged, so the retry runs in the same mode as the first attempt.
        /// </summary>
        public ResultItem ConvertDocuments2Multistudio(bool pTest)
        {
            try
            {
                return pfGetProxy(false).ConvertDocuments2Multistudio(pTest);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).ConvertDocuments2Multistudio(pTest);
                }
            }
        }

        /// <summary>
        /// pParam is typed object and passed through as-is. Its meaning is defined only by the
        /// proxy's TestFunction.
        /// </summary>
        public ResultItem TestFunction(string pIdStudio, object pParam)
        {
            try
            {
                return pfGetProxy(false).TestFunction(pIdStudio, pParam);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).TestFunction(pIdStudio, pParam);
                }
            }
        }

        /// <summary>
        /// The bool result comes from the completing attempt. A CommunicationException on both
        /// attempts surfaces as an exception, never as false.
        /// </summary>
        public bool CheckIfDsAnagSyncIsRequired(string pIDStudio)
        {
            try
            {
                return pfGetProxy(false).CheckIfDsAnagSyncIsRequired(pIDStudio);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).CheckIfDsAnagSyncIsRequired(pIDStudio);
                }
            }
        }

        /// <summary>
        /// Pairs with CheckIfDsAnagSyncIsRequired. Both take only pIDStudio and both retry once on
        /// CommunicationException.
        /// </summary>
        public VALLAREX.Cosmo.Interop.DoDSSyncIfRequiredResponse DoDSSyncIfRequired(string pIDStudio)
        {
            try
            {
                return pfGetProxy(false).DoDSSyncIfRequired(pIDStudio);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).DoDSSyncIfRequired(pIDStudio);
                }
            }
        }

        /// <summary>
        /// Returns nothing, so once the retry succeeds the caller cannot tell from the call itself
        /// that the first attempt failed. Only the Warning trace shows it.
        /// </summary>
        public void ForceImport(bool masterData, bool serviceCode, object masterDataParams, object serviceCodeParams)
        {
            try
            {
                pfGetProxy(false).ForceImport(masterData, serviceCode, masterDataParams, serviceCodeParams);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    pfGetProxy(true).ForceImport(masterData, serviceCode, masterDataParams, serviceCodeParams);
                }
            }
        }

        /// <summary>
        /// idstudio, operatorUsername and qry go unchanged to both attempts. The ArrayList is
        /// returned without inspection.
        /// </summary>
        public ArrayList ContractGet(string idstudio, string operatorUsername, VALLAREX.Cosmo.Interop.ContractQry qry)
        {
            try
            {
                return pfGetProxy(false).ContractGet(idstudio, operatorUsername, qry);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).ContractGet(idstudio, operatorUsername, qry);
                }
            }
        }
        /// <summary>
        /// checkId and param are forwarded as given. The object result comes from whichever attempt
        /// completes.
        /// </summary>
        public object GenericCheck(string idstudio, string operatorUsername, int checkId, object param)
        {
            try
            {
                return pfGetProxy(false).GenericCheck(idstudio, operatorUsername, checkId, param);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GenericCheck(idstudio, operatorUsername, checkId, param);
                }
            }
        }
        /// <summary>
        /// Returns the proxy's Hashtable unchanged. The query object is the same instance on both
        /// attempts.
        /// </summary>
        public Hashtable GenericDataGet(string studioid, string operatorUsername, VALLAREX.Cosmo.Interop.GenericDataQuery query)
        {
            try
            {
                return pfGetProxy(false).GenericDataGet(studioid, operatorUsername, query);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).GenericDataGet(studioid, operatorUsername, query);
                }
            }
        }

        /// <summary>
        /// pListPratiche, qrym and strLoc are reference types shared by both attempts, so the retry
        /// sees any changes the first attempt made to them.
        /// </summary>
        public DataTable RPTGetPratiche(string pStudio, string pOperatoreUsr, ArrayList pListPratiche, MovimentoQry qrym, Hashtable strLoc)
        {
            try
            {
                return pfGetProxy(false).RPTGetPratiche(pStudio, pOperatoreUsr, pListPratiche, qrym, strLoc);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).RPTGetPratiche(pStudio, pOperatoreUsr, pListPratiche, qrym, strLoc);
                }
            }
        }

        /// <summary>
        /// The record r is sent again on the retry. The ResultItem returned comes from the
        /// completing call only.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem InsertPersonalizzazioneTariffeClienteSA(VALLAREX.Cosmo.Interop.PersonalizzazionetariffeclienteSA r)
        {
            try
            {
                return pfGetProxy(false).InsertPersonalizzazioneTariffeClienteSA(r);
            }
            catch (System.ServiceModel.CommunicationException c)
            {
                using (TraceContext tx = new TraceContext())
                {
                    tx.TraceError(c, TraceEventType.Warning);
                    return pfGetProxy(true).InsertPersonalizzazioneTariffeClienteSA(r);
                }
            }
        }

        #endregion
    }
}
