/*
 * Forwards every IClientServices and IReportRepository call to a remote server over a WCF channel
 * obtained from ChannelCache. Each public method has the same shape: it calls through the channel
 * returned by pfGetProxy(false), and if that throws a System.ServiceModel.CommunicationException
 * it logs the exception as a warning and repeats the same call once on the channel returned by
 * pfGetProxy(true). The connection settings are fixed in the constructor and handed to
 * ChannelCache on every call. No other state is kept, so methods may be called in any order.
 */
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// IClientServices_wcfproxy es un extremo IClientServices remoto que se comunica con el server a través de WCF.
    /// </summary>
    public class IClientServices_wcfproxy : IClientServices, IReportRepository
    {
        /// <summary>
        /// The five fields below are only assigned in the constructor and are read by pfGetProxy on
        /// every call, so each channel request uses the same server, port, base address, security
        /// settings and callback.
        /// </summary>
        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        /// <summary>
        /// Passed unchanged to ChannelCache.SmartCreateChannel; the proxy does not read or validate
        /// it itself.
        /// </summary>
        private SecurityParameters mwcfSecurityParameters;
        /// <summary>
        /// Typed as object and forwarded as is to SmartCreateChannel, which gets the same instance
        /// for every channel this proxy requests.
        /// </summary>
        private object mCallBack;

        /// <summary>
        /// No argument is checked here, so a null or empty server, port or address only surfaces
        /// when the first remote call asks ChannelCache for a channel.
        /// </summary>
        public IClientServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            mServer = pServer;
            mport = pport;
            mwcfbaseaddress = pwcfbaseaddress;
            mwcfSecurityParameters = pSecurityParameters;
            mCallBack = pCallBack;
        }

        /// <summary>
        /// Single point where every method gets its channel: false is passed on the first attempt
        /// and true on the retry after a CommunicationException, as the pDiscardCurrentInstance
        /// argument.
        /// </summary>
        private IClientServices pfGetProxy(bool pDiscardCurrentInstance)
        {
            // The generic argument is IClientServices, so the returned object is used directly for
            // client-service calls and is cast for the report-repository calls further down.
            return ChannelCache.SmartCreateChannel<IClientServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }

        #region IClientServices Members

        /// <summary>
        /// First attempt goes through pfGetProxy(false); only CommunicationException triggers the
        /// retry, so any other exception, such as a timeout or a fault not derived from it, reaches
        /// the caller without a second attempt.
        /// </summary>
        public string Ping(string pIn)
        {
            // The try covers both getting the channel and the remote call, so a
            // CommunicationException thrown while ChannelCache builds the channel also leads to
            // the retry.
            try
            {
                return pfGetProxy(false).Ping(pIn);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // The TraceContext is disposed when the using block ends, whether the retry
                // returns or throws.
                using (var traceContext = new TraceContext())
                {
                    // Logged with TraceEventType.Warning because the call is still retried. If the
                    // retry succeeds, the log entry is the only trace of the first failure.
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    // Exactly one retry: this call is outside the try, so a second
                    // CommunicationException propagates to the caller with the TraceContext
                    // disposed on the way out.
                    return pfGetProxy(true).Ping(pIn);
                }
            }
        }

        /// <summary>
        /// Same two-attempt pattern as Ping; all four arguments, including the session object, are
        /// passed unchanged to both attempts.
        /// </summary>
        public HomePageResult CreateHomePage(UserSessionServer pSession, bool pRunWitLowTracing, string currentClientAccountId, bool extended)
        {
            try
            {
                return pfGetProxy(false).CreateHomePage(pSession, pRunWitLowTracing, currentClientAccountId, extended);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    // The retry gets the same pSession instance as the first attempt, so any
                    // change the first attempt made to it before failing is carried into the
                    // retry.
                    return pfGetProxy(true).CreateHomePage(pSession, pRunWitLowTracing, currentClientAccountId, extended);
                }
            }
        }

        /// <summary>
        /// The HomePageSections argument and the client session are sent as given; the string
        /// result comes straight from whichever attempt succeeds.
        /// </summary>
        public string RefreshHomePageSections(HomePageSections homePageSectionsToUdpate, UserSessionClient pSession, string currentClientAccountId)
        {
            try
            {
                return pfGetProxy(false).RefreshHomePageSections(homePageSectionsToUdpate, pSession, currentClientAccountId);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).RefreshHomePageSections(homePageSectionsToUdpate, pSession, currentClientAccountId);
                }
            }
        }

        /// <summary>
        /// pMinLen is only forwarded; any rule about the minimum length of pObjectToFind is applied
        /// on the remote side, not here.
        /// </summary>
        public ICollection FindClientInformation(string pObjectToFind, int pMinLen)
        {
            try
            {
                return pfGetProxy(false).FindClientInformation(pObjectToFind, pMinLen);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).FindClientInformation(pObjectToFind, pMinLen);
                }
            }
        }
        /// <summary>
        /// Takes no arguments, so the retry is an identical request on the channel obtained with
        /// the discard flag set.
        /// </summary>
        public short[] GetMenuYears()
        {
            try
            {
                return pfGetProxy(false).GetMenuYears();
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetMenuYears();
                }
            }
        }

        /// <summary>
        /// The DataSet is returned as the channel delivers it; the proxy neither copies nor
        /// inspects it.
        /// </summary>
        public DataSet GetMenuData()
        {
            try
            {
                return pfGetProxy(false).GetMenuData();
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetMenuData();
                }
            }
        }

        /// <summary>
        /// pSubmenuID is forwarded as is to both attempts; a null or unknown id is handled by the
        /// remote side.
        /// </summary>
        public DataSet GetSubMenuData(string pSubmenuID)
        {
            try
            {
                return pfGetProxy(false).GetSubMenuData(pSubmenuID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetSubMenuData(pSubmenuID);
                }
            }
        }


        /// <summary>
        /// Separate remote operation from GetSubMenuData with the same signature and the same retry
        /// handling.
        /// </summary>
        public DataSet GetSubMenuDataSisPac(string pSubmenuID)
        {
            try
            {
                return pfGetProxy(false).GetSubMenuDataSisPac(pSubmenuID);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetSubMenuDataSisPac(pSubmenuID);
                }
            }
        }

        /// <summary>
        /// pFileArray is passed by ref to both attempts, so the caller's variable ends up holding
        /// whatever the successful attempt leaves in it.
        /// </summary>
        public string GetDocument(string pIdStudio, DocumentQry pQry, string culture, ref byte[] pFileArray)
        {
            try
            {
                return pfGetProxy(false).GetDocument(pIdStudio, pQry, culture, ref pFileArray);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    // If the first attempt assigned pFileArray before failing, this retry starts
                    // from that value rather than from the caller's original one.
                    return pfGetProxy(true).GetDocument(pIdStudio, pQry, culture, ref pFileArray);
                }
            }
        }

        /// <summary>
        /// Returns the section list from whichever attempt succeeds; psection is sent unchanged
        /// both times.
        /// </summary>
        public SectionHPList GetHPSectionFromDB(string idStudio, string username, SectionHP psection)
        {
            try
            {
                return pfGetProxy(false).GetHPSectionFromDB(idStudio, username, psection);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetHPSectionFromDB(idStudio, username, psection);
                }
            }
        }

        /// <summary>
        /// void operation: success is signalled only by the absence of an exception, and the caller
        /// sees nothing if the retry succeeds.
        /// </summary>
        public void SetHPSection(string pIdStudio, string pUsername, SectionHP pHpSection)
        {
            try
            {
                pfGetProxy(false).SetHPSection(pIdStudio, pUsername, pHpSection);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    // Same arguments as the first attempt, sent over the channel obtained with
                    // pfGetProxy(true).
                    pfGetProxy(true).SetHPSection(pIdStudio, pUsername, pHpSection);
                }
            }
        }

        /// <summary>
        /// Same structure as SetHPSection, with identical arguments on both attempts.
        /// </summary>
        public void ResetHPSection(string pIdStudio, string pUsername, SectionHP pHpSection)
        {
            try
            {
                pfGetProxy(false).ResetHPSection(pIdStudio, pUsername, pHpSection);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).ResetHPSection(pIdStudio, pUsername, pHpSection);
                }
            }
        }

        /// <summary>
        /// The SkinQry object is forwarded unchanged to both attempts; the result comes from the
        /// remote side.
        /// </summary>
        public SkinGetResult SkinGet(string pIdStudio, string pUsername, SkinQry query)
        {
            try
            {
                return pfGetProxy(false).SkinGet(pIdStudio, pUsername, query);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).SkinGet(pIdStudio, pUsername, query);
                }
            }
        }

        /// <summary>
        /// The returned string is what ProgressExecutionGet and ProgressExecutionRemove take as
        /// their key argument.
        /// </summary>
        public string ProgressExecutionCreate(string pIdStudio, string operatorUsername)
        {
            try
            {
                return pfGetProxy(false).ProgressExecutionCreate(pIdStudio, operatorUsername);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).ProgressExecutionCreate(pIdStudio, operatorUsername);
                }
            }
        }

        /// <summary>
        /// key is expected to be a value returned earlier by ProgressExecutionCreate; the proxy
        /// passes it through without checking it.
        /// </summary>
        public ProgressExecutionStatus ProgressExecutionGet(string pIdStudio, string operatorUsername, string key)
        {
            try
            {
                return pfGetProxy(false).ProgressExecutionGet(pIdStudio, operatorUsername, key);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).ProgressExecutionGet(pIdStudio, operatorUsername, key);
                }
            }
        }

        /// <summary>
        /// The bool result comes from the remote side; a communication failure on both attempts
        /// surfaces as an exception, not as false.
        /// </summary>
        public bool ProgressExecutionRemove(string pIdStudio, string operatorUsername, string key)
        {
            try
            {
                return pfGetProxy(false).ProgressExecutionRemove(pIdStudio, operatorUsername, key);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).ProgressExecutionRemove(pIdStudio, operatorUsername, key);
                }
            }
        }
        #endregion

        #region IReportRepository Members

        /// <summary>
        /// Report-repository methods use the same two-attempt pattern, but the channel is requested
        /// as IClientServices and cast before each call.
        /// </summary>
        public ReportCategoryMetadata RetrieveReportMetadata(string pReportCategoryCode)
        {
            try
            {
                // The explicit cast assumes the channel object also implements IReportRepository.
                // If it does not, an InvalidCastException is thrown, which the catch does not
                // handle, so no retry follows.
                return ((IReportRepository)pfGetProxy(false)).RetrieveReportMetadata(pReportCategoryCode);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return ((IReportRepository)pfGetProxy(true)).RetrieveReportMetadata(pReportCategoryCode);
                }
            }
        }

        public ReportItemFullInfo RetrieveReportItem(ReportItem pReportItem)
        {
            try
            {
                return ((IReportRepository)pfGetProxy(false)).RetrieveReportItem(pReportItem);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return ((IReportRepository)pfGetProxy(true)).RetrieveReportItem(pReportItem);
                }
            }
        }

        /// <summary>
        /// void call: the request object is sent on the first attempt and sent again on the retry
        /// if a CommunicationException occurs.
        /// </summary>
        public void PersistReport(ReportPersistRequest pReportItemFullInfo)
        {
            try
            {
                ((IReportRepository)pfGetProxy(false)).PersistReport(pReportItemFullInfo);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    ((IReportRepository)pfGetProxy(true)).PersistReport(pReportItemFullInfo);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as PersistReport, with the delete request forwarded unchanged
        /// to both attempts.
        /// </summary>
        public void DeleteReport(DeleteReportRequest pReportItem)
        {
            try
            {
                ((IReportRepository)pfGetProxy(false)).DeleteReport(pReportItem);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    ((IReportRepository)pfGetProxy(true)).DeleteReport(pReportItem);
                }
            }
        }

        /// <summary>
        /// Scope and context are forwarded as given; the proxy adds no filtering or defaulting of
        /// its own.
        /// </summary>
        public ReportItem GetDefaultReport(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext)
        {
            try
            {
                return ((IReportRepository)pfGetProxy(false)).GetDefaultReport(pReportCategoryCode, pReportScope, pScopeContext);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return ((IReportRepository)pfGetProxy(true)).GetDefaultReport(pReportCategoryCode, pReportScope, pScopeContext);
                }
            }
        }

        /// <summary>
        /// Argument order here (category, context, item) differs from GetDefaultReport's (category,
        /// scope, context); each is forwarded in its own order.
        /// </summary>
        public void SetDefaultReport(string pReportCategoryCode, ScopeContext pScopeContext, ReportItem pReportItem)
        {
            try
            {
                ((IReportRepository)pfGetProxy(false)).SetDefaultReport(pReportCategoryCode, pScopeContext, pReportItem);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    ((IReportRepository)pfGetProxy(true)).SetDefaultReport(pReportCategoryCode, pScopeContext, pReportItem);
                }
            }
        }

        /// <summary>
        /// Overload taking a list of category codes; the C# compiler picks it over the string
        /// overload by the static type of the first argument.
        /// </summary>
        public ArrayList GetReportItemsList(ArrayList pReportCategoryCodes, ReportScope pReportScope, ScopeContext pScopeContext, bool pdoNotApplyContextFilter)
        {
            try
            {
                return ((IReportRepository)pfGetProxy(false)).GetReportItemsList(pReportCategoryCodes, pReportScope, pScopeContext, pdoNotApplyContextFilter);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return ((IReportRepository)pfGetProxy(true)).GetReportItemsList(pReportCategoryCodes, pReportScope, pScopeContext, pdoNotApplyContextFilter);
                }
            }
        }

        /// <summary>
        /// Single-code overload; apart from the first parameter type it matches the ArrayList
        /// version and uses the same retry handling.
        /// </summary>
        public ArrayList GetReportItemsList(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext, bool pdoNotApplyContextFilter)
        {
            try
            {
                return ((IReportRepository)pfGetProxy(false)).GetReportItemsList(pReportCategoryCode, pReportScope, pScopeContext, pdoNotApplyContextFilter);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return ((IReportRepository)pfGetProxy(true)).GetReportItemsList(pReportCategoryCode, pReportScope, pScopeContext, pdoNotApplyContextFilter);
                }
            }
        }

        /// <summary>
        /// The DataSet result comes from the remote side; the proxy only relays pReportItem and the
        /// result.
        /// </summary>
        public DataSet TestWhereBuild(ReportItem pReportItem)
        {
            try
            {
                return ((IReportRepository)pfGetProxy(false)).TestWhereBuild(pReportItem);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    return ((IReportRepository)pfGetProxy(true)).TestWhereBuild(pReportItem);
                }
            }
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so a completed call without an exception is the
        /// only sign of success.
        /// </summary>
        public void BuildTemplateGraphics()
        {
            try
            {
                ((IReportRepository)pfGetProxy(false)).BuildTemplateGraphics();
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (var traceContext = new TraceContext())
                {
                    traceContext.TraceError(ex, TraceEventType.Warning);
                    ((IReportRepository)pfGetProxy(true)).BuildTemplateGraphics();
                }
            }
        }

        #endregion
    }
}
