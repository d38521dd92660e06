/*
 * Forwards every IClientServices and IReportRepository call to a WCF channel from ChannelCache.
 * Each channel is requested with the server, port, base address, security parameters and callback
 * object fixed at construction. Every public method follows the same path: it calls through the
 * channel from pfGetProxy(false), and if that throws a CommunicationException it traces the
 * exception as a warning and calls once more through the channel from pfGetProxy(true). The class
 * keeps no state beyond the five constructor values, so whether a channel instance is reused
 * between calls is decided by ChannelCache. A second failure, or any exception that is not a
 * CommunicationException, reaches the caller unchanged.
 */
using System;
using System.Collections;
using System.ServiceModel;
using System.Data;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Runtime;
using System.Windows.Forms;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// The method bodies differ only in which remote operation they call and with which arguments,
    /// so a new operation added here should copy the same try, trace and retry shape to behave like
    /// the rest.
    /// </summary>
    public class IClientServices_wcfproxy : IClientServices, IReportRepository
    {
        /// <summary>
        /// These connection settings are read by pfGetProxy on every call and never reassigned
        /// after the constructor, so one instance of this class always targets the same endpoint.
        /// </summary>
        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        private SecurityParameters mwcfSecurityParameters;
        /// <summary>
        /// Kept as a plain object and handed to ChannelCache untouched on each channel request;
        /// nothing in this class reads or casts it.
        /// </summary>
        private object mCallBack;

        /// <summary>
        /// Stores the arguments without checking them, so a null or malformed server, port or
        /// address only surfaces when the first call asks ChannelCache for a channel.
        /// </summary>
        public IClientServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            this.mServer = pServer;
            this.mport = pport;
            this.mwcfbaseaddress = pwcfbaseaddress;
            this.mwcfSecurityParameters = pSecurityParameters;
            this.mCallBack = pCallBack;
        }

        /// <summary>
        /// Every remote call in this class goes through here, so changing what is passed to
        /// SmartCreateChannel changes the endpoint for all operations at once. Callers pass false
        /// on the first attempt and true only inside their catch block, so the flag named
        /// pDiscardCurrentInstance is set only after a communication failure.
        /// </summary>
        private IClientServices pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<IClientServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }

        #region IClientServices Members

        public string Ping(string pIn)
        {

            // First attempt. Only CommunicationException is caught below. In WCF that type also
            // covers FaultException, so a fault reported by the service triggers a retry too,
            // while a TimeoutException is not a CommunicationException and goes straight to the
            // caller without a retry.
            try { return this.pfGetProxy(false).Ping(pIn); }
            catch (CommunicationException wcfCommunicationException)
            {
                // The using block disposes the trace context when the block ends, including when
                // the retry inside it throws.
                using (TraceContext lTraceContext = new TraceContext())
                {
                    // The first failure is traced at Warning level because the call is about to be
                    // tried again; a failure of the second attempt is not traced here.
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    // There is exactly one retry and no loop: an exception thrown by this call
                    // leaves the catch block and propagates to the caller.
                    return this.pfGetProxy(true).Ping(pIn);
                }
            }
        }

        public HomePageResult CreateHomePage(UserSessionServer pSession, bool pRunWitLowTracing, string currentClientAccountId, bool extended)
        {

            // Both attempts send the same argument values; for example, extended=true on the first
            // call is still true on the retry, because nothing between the two attempts touches
            // the parameters.
            try { return this.pfGetProxy(false).CreateHomePage(pSession, pRunWitLowTracing, currentClientAccountId, extended); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).CreateHomePage(pSession, pRunWitLowTracing, currentClientAccountId, extended);
                }
            }
        }

        public string RefreshHomePageSections(HomePageSections homePageSectionsToUdpate, UserSessionClient pSession, string currentClientAccountId)
        {

            try { return this.pfGetProxy(false).RefreshHomePageSections(homePageSectionsToUdpate, pSession, currentClientAccountId); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).RefreshHomePageSections(homePageSectionsToUdpate, pSession, currentClientAccountId);
                }
            }
        }

        public ICollection FindClientInformation(string pObjectToFind, int pMinLen)
        {

            try { return this.pfGetProxy(false).FindClientInformation(pObjectToFind, pMinLen); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).FindClientInformation(pObjectToFind, pMinLen);
                }
            }
        }

        /// <summary>
        /// Each call makes a fresh remote request for the array; the proxy caches no results, so
        /// repeated calls cost a round trip each.
        /// </summary>
        public short[] GetMenuYears()
        {

            try { return this.pfGetProxy(false).GetMenuYears(); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).GetMenuYears();
                }
            }
        }

        public DataSet GetMenuData()
        {

            // The DataSet returned is the one produced by whichever attempt succeeded; the failed
            // attempt leaves nothing behind for the caller.
            try { return this.pfGetProxy(false).GetMenuData(); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).GetMenuData();
                }
            }
        }

        public DataSet GetSubMenuData(string pSubmenuID)
        {

            try { return this.pfGetProxy(false).GetSubMenuData(pSubmenuID); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).GetSubMenuData(pSubmenuID);
                }
            }
        }

        public DataSet GetSubMenuDataSisPac(string pSubmenuID)
        {

            try { return this.pfGetProxy(false).GetSubMenuDataSisPac(pSubmenuID); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).GetSubMenuDataSisPac(pSubmenuID);
                }
            }
        }

        public string GetDocument(string pIdStudio, DocumentQry pQry, string culture, ref byte[] pFileArray)
        {

            // pFileArray is passed by ref on both attempts, so the retry receives the same
            // variable. Whatever it holds after the failed first attempt is what the second
            // attempt starts from, and the caller sees the value left by the attempt that
            // completed.
            try { return this.pfGetProxy(false).GetDocument(pIdStudio, pQry, culture, ref pFileArray); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).GetDocument(pIdStudio, pQry, culture, ref pFileArray);
                }
            }
        }

        public SectionHPList GetHPSectionFromDB(string idStudio, string username, SectionHP psection)
        {

            try { return this.pfGetProxy(false).GetHPSectionFromDB(idStudio, username, psection); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).GetHPSectionFromDB(idStudio, username, psection);
                }
            }
        }

        public void SetHPSection(string pIdStudio, string pUsername, SectionHP pHpSection)
        {

            // For operations with no result, the retry sends the identical request again, and
            // neither attempt returns anything that shows which one took effect on the service.
            try { this.pfGetProxy(false).SetHPSection(pIdStudio, pUsername, pHpSection); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    this.pfGetProxy(true).SetHPSection(pIdStudio, pUsername, pHpSection); 
                }               
            }
        }

        public void ResetHPSection(string pIdStudio, string pUsername, SectionHP pHpSection)
        {

            // Same void pattern as SetHPSection: the first CommunicationException is swallowed
            // after tracing, and only an exception from the retry reaches the caller.
            try { this.pfGetProxy(false).ResetHPSection(pIdStudio, pUsername, pHpSection); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    this.pfGetProxy(true).ResetHPSection(pIdStudio, pUsername, pHpSection);
                }
            }
        }

        public SkinGetResult SkinGet(string pIdStudio, string pUsername, SkinQry query)
        {

            try { return this.pfGetProxy(false).SkinGet(pIdStudio, pUsername, query); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).SkinGet(pIdStudio, pUsername, query);
                }
            }
        }

        public string ProgressExecutionCreate(string pIdStudio, string operatorUsername)
        {

            // The string returned comes from the attempt that completed; the identifiers passed in
            // are sent unchanged both times.
            try { return this.pfGetProxy(false).ProgressExecutionCreate(pIdStudio, operatorUsername); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).ProgressExecutionCreate(pIdStudio, operatorUsername);
                }
            }
        }

        public ProgressExecutionStatus ProgressExecutionGet(string pIdStudio, string operatorUsername, string key)
        {

            // The key string is passed through as given on both attempts; this proxy does not
            // check whether it came from an earlier ProgressExecutionCreate call.
            try { return this.pfGetProxy(false).ProgressExecutionGet(pIdStudio, operatorUsername, key); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).ProgressExecutionGet(pIdStudio, operatorUsername, key);
                }
            }
        }

        public bool ProgressExecutionRemove(string pIdStudio, string operatorUsername, string key)
        {

            // The boolean is the service's answer from the attempt that succeeded; a
            // CommunicationException on both attempts surfaces as an exception rather than as
            // false.
            try { return this.pfGetProxy(false).ProgressExecutionRemove(pIdStudio, operatorUsername, key); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).ProgressExecutionRemove(pIdStudio, operatorUsername, key);
                }
            }
        }

        #endregion

        #region IReportRepository Members

        /// <summary>
        /// This IReportRepository member is called directly on the channel typed as
        /// IClientServices, which compiles only because that channel type also exposes the member.
        /// </summary>
        public ReportCategoryMetadata RetrieveReportMetadata(string pReportCategoryCode)
        {

            try { return this.pfGetProxy(false).RetrieveReportMetadata(pReportCategoryCode); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).RetrieveReportMetadata(pReportCategoryCode);
                }
            }
        }

        public ReportItemFullInfo RetrieveReportItem(ReportItem pReportItem)
        {

            // The ReportItem argument is sent as given on both attempts; the proxy neither copies
            // nor validates it before the call.
            try { return this.pfGetProxy(false).RetrieveReportItem(pReportItem); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).RetrieveReportItem(pReportItem);
                }
            }
        }

        public void PersistReport(ReportPersistRequest pReportItemFullInfo)
        {

            // Void operation with one retry: if the first request fails with a
            // CommunicationException, the same request object is sent again through the channel
            // from pfGetProxy(true).
            try { this.pfGetProxy(false).PersistReport(pReportItemFullInfo); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    this.pfGetProxy(true).PersistReport(pReportItemFullInfo);
                }
            }
        }

        public void DeleteReport(DeleteReportRequest pReportItem)
        {

            // Follows the same retry rule as PersistReport; no result is returned to distinguish a
            // delete done on the first attempt from one done on the retry.
            try { this.pfGetProxy(false).DeleteReport(pReportItem); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    this.pfGetProxy(true).DeleteReport(pReportItem);
                }
            }
        }

        public ReportItem GetDefaultReport(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext)
        {

            // Both the scope and the context object are sent unchanged on the retry, so the
            // default report is looked up with exactly the same inputs twice.
            try { return this.pfGetProxy(false).GetDefaultReport(pReportCategoryCode, pReportScope, pScopeContext); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).GetDefaultReport(pReportCategoryCode, pReportScope, pScopeContext);
                }
            }
        }

        public void SetDefaultReport(string pReportCategoryCode, ScopeContext pScopeContext, ReportItem pReportItem)
        {

            // Void call; after a traced first failure, the retry repeats the same three arguments
            // against the channel from pfGetProxy(true).
            try { this.pfGetProxy(false).SetDefaultReport(pReportCategoryCode, pScopeContext, pReportItem); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    this.pfGetProxy(true).SetDefaultReport(pReportCategoryCode, pScopeContext, pReportItem);
                }
            }
        }

        public ArrayList GetReportItemsList(ArrayList pReportCategoryCodes, ReportScope pReportScope, ScopeContext pScopeContext, Boolean pdoNotApplyContextFilter)
        {

            // The cast makes the call bind to IReportRepository's overload that takes an ArrayList
            // of category codes. If the channel object did not implement IReportRepository, the
            // cast would throw InvalidCastException, which is not a CommunicationException and so
            // would escape without a retry.
            try { return ((IReportRepository)this.pfGetProxy(false)).GetReportItemsList(pReportCategoryCodes, pReportScope, pScopeContext, pdoNotApplyContextFilter); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    // The retry casts again, so it binds to the same ArrayList overload as the
                    // first attempt rather than relying on overload resolution against
                    // IClientServices.
                    return ((IReportRepository)this.pfGetProxy(true)).GetReportItemsList(pReportCategoryCodes, pReportScope, pScopeContext, pdoNotApplyContextFilter);
                }
            }
        }

        public ArrayList GetReportItemsList(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext, Boolean pdoNotApplyContextFilter)
        {

            // Single category code overload, cast for the same reason as the ArrayList overload
            // above; the boolean flag is forwarded unchanged on both attempts.
            try { return ((IReportRepository)this.pfGetProxy(false)).GetReportItemsList(pReportCategoryCode, pReportScope, pScopeContext, pdoNotApplyContextFilter); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return ((IReportRepository)this.pfGetProxy(true)).GetReportItemsList(pReportCategoryCode, pReportScope, pScopeContext, pdoNotApplyContextFilter);
                }
            }
        }

        public DataSet TestWhereBuild(ReportItem pReportItem)
        {

            // Returns the DataSet from the attempt that succeeded; the ReportItem is sent
            // unchanged the second time.
            try { return this.pfGetProxy(false).TestWhereBuild(pReportItem); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).TestWhereBuild(pReportItem);
                }
            }
        }
        #endregion


        #region IClientServices Members


        public void BuildTemplateGraphics()
        {
            // No arguments and no result, so the retry is an identical call; if both attempts
            // fail, the caller sees the second CommunicationException, not the first.
            try { this.pfGetProxy(false).BuildTemplateGraphics(); }
            catch (CommunicationException wcfCommunicationException)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(wcfCommunicationException, System.Diagnostics.TraceEventType.Warning);
                    // After this line the using block disposes the trace context whether this call
                    // returns normally or throws.
                    this.pfGetProxy(true).BuildTemplateGraphics();
                }
            }


        }

        #endregion
    }
}
