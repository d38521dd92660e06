/*
 * Forwards each call of several service interfaces to a WCF channel of type IWebServices, giving
 * every call one retry. pfGetProxy hands the five connection settings stored by the constructor to
 * ChannelCache.SmartCreateChannel, together with a discard flag. Each public method first calls it
 * with false and invokes the same operation with the same arguments. If that throws
 * System.ServiceModel.CommunicationException, the method traces the exception as a warning inside
 * a TraceContext and repeats the call once through pfGetProxy(true). Any exception from the retry,
 * and any other exception type from the first attempt, reaches the caller unchanged.
 */
namespace VALLAREX.Cosmo.Runtime{
using System;
using System.Diagnostics;
using VALLAREX.Cosmo.Interop;
using System.Collections;
using System.Data;

using VALLAREX.Utils.Trace;
/// <summary>
/// Six interfaces are implemented, yet every member is forwarded through a single IWebServices
/// channel, so IWebServices must declare each of these operations for the calls below to compile. A
/// member added to any of the interfaces has to be added here too, keeping the same attempt, trace
/// and retry shape so its failures behave like the others.
/// </summary>
public class IWebServices_wcfproxy: IWebServices, IARKManager, IARKManagerMamagement, IGallevex2, IAssistwente2, IWebDesk
{
    /// <summary>
    /// Server, port, base address, security parameters and callback are assigned once in the
    /// constructor and read only by pfGetProxy, which passes all five together on every channel
    /// request; no method reassigns them, so one instance keeps targeting the same settings for its
    /// whole life.
    /// </summary>
    string mServer;
    string mport;
    string mwcfbaseaddress;
    SecurityParameters mwcfSecurityParameters;
    /// <summary>
    /// Kept as a plain object and handed on as the callback argument of SmartCreateChannel; nothing
    /// in this class reads or invokes it.
    /// </summary>
    object mCallBack;

	/// <summary>
	/// Stores the arguments as given without checking any of them, so a null or empty setting is
	/// only passed on later, at the first pfGetProxy call of some remote operation.
	/// </summary>
	public IWebServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress,   
        SecurityParameters pSecurityParameters, object pCallBack)
	{
        mServer = pServer;
        mport = pport;
        mwcfbaseaddress = pwcfbaseaddress;
        mwcfSecurityParameters = pSecurityParameters;
        mCallBack = pCallBack;
	}


    /// <summary>
    /// Calls SmartCreateChannel afresh on every use and keeps nothing itself, so any reuse of a
    /// channel between calls rests with ChannelCache. The flag is false on each first attempt and
    /// true only on the retry that follows a CommunicationException.
    /// </summary>
    private IWebServices pfGetProxy(bool pDiscardCurrentInstance)
    {
        return ChannelCache.SmartCreateChannel<IWebServices>(mServer, mport, mwcfbaseaddress, 
            mwcfSecurityParameters, 
            mCallBack,
            pDiscardCurrentInstance);
    }

    public string TestInternetConnection(VALLAREX.Cosmo.Interop.InternetAccount pAccount)
    {
        try
        {
            // Only System.ServiceModel.CommunicationException leads to a retry. In WCF a
            // FaultException sent back by the service derives from it, so a server fault is
            // retried as well, while a TimeoutException does not derive from it and reaches the
            // caller after the first attempt.
            return pfGetProxy(false).TestInternetConnection(pAccount);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            // The TraceContext is created only on the failure path and wraps both the trace and
            // the retry, so it is disposed once the retry has returned or thrown.
            using (TraceContext ctx = new TraceContext())
            {
                // Logged at Warning level and then dropped: the first exception is neither
                // rethrown nor attached to a later one, so its details survive only in this trace
                // entry.
                ctx.TraceError(ex, TraceEventType.Warning);
                // This second call sits outside any try, so a new CommunicationException here
                // propagates to the caller; no operation in this class is attempted more than
                // twice.
                return pfGetProxy(true).TestInternetConnection(pAccount);
            }
        }
    }

    /// <summary>
    /// Overload of the single-argument version: pAccount, pId and pTextUrl are passed unchanged to
    /// both attempts, so the retry sends exactly the request that failed.
    /// </summary>
    public string TestInternetConnection(VALLAREX.Cosmo.Interop.InternetAccount pAccount, int pId, string pTextUrl)
    {
        try
        {
            return pfGetProxy(false).TestInternetConnection(pAccount, pId, pTextUrl);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).TestInternetConnection(pAccount, pId, pTextUrl);
            }
        }
    }

    public DataTable GetACMList(string serviceLogin, string servicePassword, VALLAREX.Cosmo.Interop.ActiveContentType activeContentType, string startDate, string dateFilter, string verbose)
    {
        try
        {
            // Example: the first call throws CommunicationException, a warning is traced,
            // pfGetProxy(true) supplies the channel for a second call, and that call's DataTable
            // is what the caller receives. If the first call instead returns null, the null is
            // passed back with no retry, since only exceptions trigger one.
            return pfGetProxy(false).GetACMList(serviceLogin, servicePassword, activeContentType, startDate, dateFilter, verbose);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetACMList(serviceLogin, servicePassword, activeContentType, startDate, dateFilter, verbose);
            }
        }
    }

    /// <summary>
    /// Void operation: success is signalled only by the absence of an exception, whether the first
    /// attempt or the retry completed.
    /// </summary>
    public void ForceDownloadDocumentListFromNetUpFromClient()
    {
        try
        {
             pfGetProxy(false).ForceDownloadDocumentListFromNetUpFromClient();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).ForceDownloadDocumentListFromNetUpFromClient();
            }
        }
    }

    public string GetWebTicketURL()
    {
        try
        {
            // No arguments, so the retry repeats an identical call; only the flag given to
            // pfGetProxy differs between the two attempts.
            return pfGetProxy(false).GetWebTicketURL();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetWebTicketURL();
            }
        }
    }

    public DataTable GetWebTicketContacts()
    {
        try
        {
            // The DataTable is returned exactly as the channel call produced it; this class
            // neither inspects nor changes its rows.
            return pfGetProxy(false).GetWebTicketContacts();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetWebTicketContacts();
            }
        }
    }

    /// <summary>
    /// The attachment array and the thirteen strings reach both attempts in the same order. Since
    /// thirteen parameters share the string type, two of them swapped in either call would still
    /// compile, so both argument lists must be kept in step with the IWebServices signature.
    /// </summary>
    public string SendWebTicket(byte[] allegato, string codiceraccordo, string sistema, string problema, string emailcontatto, string extrapersona, string nome, string cellulare, string telprincipale, string telufficio2, string telufficio3, string modulo, string sottomodulo, string nomefile)
    {
        try
        {
            return pfGetProxy(false).SendWebTicket(allegato, codiceraccordo, sistema, problema, emailcontatto, extrapersona, nome, cellulare, telprincipale, telufficio2, telufficio3, modulo, sottomodulo, nomefile);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).SendWebTicket(allegato, codiceraccordo, sistema, problema, emailcontatto, extrapersona, nome, cellulare, telprincipale, telufficio2, telufficio3, modulo, sottomodulo, nomefile);
            }
        }

    }

    /// <summary>
    /// Void setter: if both attempts fail, the caller sees only the retry's exception, while the
    /// first one exists only in the warning trace.
    /// </summary>
    public void SaveDocumentsDatesAndRefreshTimerToConfig(Hashtable htAllDocumentsOffsets, int downloadRefreshTimer)
    {
        try
        {
            pfGetProxy(false).SaveDocumentsDatesAndRefreshTimerToConfig(htAllDocumentsOffsets, downloadRefreshTimer);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).SaveDocumentsDatesAndRefreshTimerToConfig(htAllDocumentsOffsets, downloadRefreshTimer);
            }
        }
    }

    public Hashtable GetAllDocumentsOffsetsFromConfig()
    {
        try
        {
            // The Hashtable from the channel is returned directly; an empty table counts as a
            // normal result and causes no retry.
            return pfGetProxy(false).GetAllDocumentsOffsetsFromConfig();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetAllDocumentsOffsetsFromConfig();
            }
        }

    }

    /// <summary>
    /// An int cannot be null, so the caller gets a value from one of the two attempts or an
    /// exception; no default such as zero is substituted when both fail.
    /// </summary>
    public int GetDownloadRefreshTimerFromConfig()
    {
        try
        {
            return pfGetProxy(false).GetDownloadRefreshTimerFromConfig();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetDownloadRefreshTimerFromConfig();
            }
        }
    }

    /// <summary>
    /// The ArrayList comes back from whichever attempt succeeded; its content is not checked here.
    /// </summary>
    public ArrayList GetDownloadRefreshTimerAllSectionFromConfig()
    {
        try
        {
            return pfGetProxy(false).GetDownloadRefreshTimerAllSectionFromConfig();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetDownloadRefreshTimerAllSectionFromConfig();
            }
        }
    }


    /// <summary>
    /// pHps and pTimerValue are forwarded unchanged on both attempts; no range check is applied to
    /// the timer value in this class.
    /// </summary>
    public void SetDownloadRefreshTimerSingleSectionToConfig(SectionHP pHps, int pTimerValue)
    {
        try
        {
            pfGetProxy(false).SetDownloadRefreshTimerSingleSectionToConfig(pHps, pTimerValue);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).SetDownloadRefreshTimerSingleSectionToConfig(pHps, pTimerValue);
            }
        }
    }

    /// <summary>
    /// Ping follows the same retry, so a successful reply can come from the second channel after
    /// the first one failed; a caller that uses it to test reachability sees success in that case
    /// and the first failure only in the trace.
    /// </summary>
    public string Ping(string pIn)
    {
        try
        {
            return pfGetProxy(false).Ping(pIn);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).Ping(pIn);
            }
        }
    }

    /// <summary>
    /// Aborts the transfer of a document file, using the file name as key
    /// </summary>
    public void AbortDocumentFileServer(string pFileName)
    {
        try
        {
            // pFileName is the key sent to the server on both attempts; after a failed first call
            // the abort request is sent again with the same name.
            pfGetProxy(false).AbortDocumentFileServer(pFileName);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).AbortDocumentFileServer(pFileName);
            }
        }
    }

    /// <summary>
    /// Stop or Resume the download of a document file
    /// </summary>
    /// <param name="pFileName">the file name</param>
    /// <param name="stop">TRUE-stop</param>
    public void StopResumeDownloadDocumentFile(string pFileName,  bool stop)
    {
        try
        {
            // The stop flag is resent as given, so a retry repeats the same stop or resume request
            // rather than toggling state.
            pfGetProxy(false).StopResumeDownloadDocumentFile(pFileName, stop);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).StopResumeDownloadDocumentFile(pFileName, stop);
            }
        }
    }

    /// <summary>
    /// C# requires pRegistrationDone to be assigned before a normal return. On the failure path it
    /// is assigned by the retry call; if the retry throws, the method ends by exception and the
    /// caller never reads the out value.
    /// </summary>
    public BDCredential GetBDCredential(UserSessionServer pSession, PACKey pPacKey,
        ICollection pLinkedPacKey,
        out bool pRegistrationDone)
    {
        try
        {
            return pfGetProxy(false).GetBDCredential(pSession, pPacKey, pLinkedPacKey,
                out pRegistrationDone);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetBDCredential(pSession, pPacKey, pLinkedPacKey,
                    out pRegistrationDone);
            }
        }

    }


    /// <summary>
    /// Extends the shorter overload with pBDUserRegistrationMode and pSapCode, both forwarded
    /// unchanged; the out flag follows the same rule as there.
    /// </summary>
    public BDCredential GetBDCredential(UserSessionServer pSession,
                 PACKey pPacKey,
                  ICollection pLinkedPacKey,
                    BDUserRegistrationMode pBDUserRegistrationMode,
                    string pSapCode,
                 out Boolean pRegistrationDone)
    {
        try
        {
            return pfGetProxy(false).GetBDCredential(pSession, pPacKey, pLinkedPacKey,
                pBDUserRegistrationMode, pSapCode, out pRegistrationDone);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetBDCredential(pSession, pPacKey, pLinkedPacKey,
                   pBDUserRegistrationMode, pSapCode, out pRegistrationDone);
            }
        }
    }

    /// <summary>
    /// The two GetBDLink overloads differ in result type as well as parameters: this one returns a
    /// GetBDLinkResponse object, the four-argument one a plain string.
    /// </summary>
    public GetBDLinkResponse GetBDLink(
      LinkBDType pOpe,
      BDCredential pBDCredential)
    {
        try
        {
            return pfGetProxy(false).GetBDLink(pOpe, pBDCredential);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetBDLink(pOpe, pBDCredential);
            }
        }

    }


    public string GetBDLink(
      LinkBDType pOpe,
      BDCredential pBDCredential,
      string pProdName,
      string pCodCliSap)
    {
        try
        {
            // pProdName and pCodCliSap go to both attempts untouched; an empty string is sent as
            // is, since nothing here checks it.
            return pfGetProxy(false).GetBDLink(pOpe, pBDCredential, pProdName, pCodCliSap);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetBDLink(pOpe, pBDCredential, pProdName, pCodCliSap);
            }
        }
    }

/// <summary>
    /// Get Document status: calculate new doc and check
    /// doc is updated
    /// </summary>
    /// <returns>if 0, doc is up to date otherwise -1 means doc is not updated, 1 new document</returns>
    public long GetDocumentStatus(string pURL)
    {
        try
        {
            // The long from the channel is returned unchanged; a failed call never maps to one of
            // the status values above but stays an exception. The this qualifier makes no
            // difference to which pfGetProxy runs.
            return this.pfGetProxy(false).GetDocumentStatus(pURL);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return this.pfGetProxy(true).GetDocumentStatus(pURL);
            }
        }
    }


    /// <summary>
    /// Get Document File from the server, in client station (it will use client proxy)
    /// </summary>
    /// <returns>the file size in Bytes</returns>
    public long GetDocumentFileClient(
        string pSectionCod,
        string pTabCod,
        string pCodServizio,
        string pObjectCod,
        string pURL, ref byte[] pFileArray)
    {
        try
        {
            // pFileArray is passed by ref to both attempts: the retry receives whatever the
            // caller's variable holds after the failed first call, and the variable ends with what
            // the completed call leaves in it, alongside the returned size.
            return pfGetProxy(false).GetDocumentFileClient(pSectionCod, pTabCod, pCodServizio, pObjectCod, pURL, ref pFileArray);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetDocumentFileClient(pSectionCod, pTabCod, pCodServizio, pObjectCod, pURL, ref pFileArray);
            }
        }
    }

    public XmlDocumentFile GetXmlDocumentFileFromDb(HomePageItem homePageItem)
    {
        try
        {
            // A single HomePageItem goes out and a single XmlDocumentFile comes back; the plural
            // method below sends a whole array in one call instead.
            return pfGetProxy(false).GetXmlDocumentFileFromDb(homePageItem);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetXmlDocumentFileFromDb(homePageItem);
            }
        }
    }

    public XmlDocumentFile[] GetXmlDocumentFilesFromDb(HomePageItem[] homePageItems)
    {
        try
        {
            // The array is sent in one call, so a CommunicationException makes the retry resend
            // every item in homePageItems; the returned array is passed back as is.
            return pfGetProxy(false).GetXmlDocumentFilesFromDb(homePageItems);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetXmlDocumentFilesFromDb(homePageItems);
            }
        }
    }




    /// <summary>
    /// returns the document file as func result
    /// </summary>
    public XmlDocumentFile GetDocumentFileXmlStringFromExtraInfoField(HomePageItem homePageItem)
    {
        try
        {
            // Same attempt and retry as the other lookups; the result object is handed to the
            // caller without checks.
            return pfGetProxy(false).GetDocumentFileXmlStringFromExtraInfoField(homePageItem);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetDocumentFileXmlStringFromExtraInfoField(homePageItem);
            }
        }
    }


    /// <summary>
    /// Get Document File from the server, in client station (it will use client proxy)
    /// </summary>
    /// <param name="pUpdateFile">return the update file path</param>
    /// <param name="pIfFileExistsBehaviour">what to do if the file already exists</param>
    /// <returns>
    /// OK,err server file not  found, err cach file not found, err md5 doesn't match, resume
    /// download don't continue。。。
    /// </returns>

    public GetUpdateFileServerreturnCodes GetUpdateFileServer( ProductUpdateParameters lProductUpdateParameters,
        string pSectionCod,
        string pTabCod,
        string pCodServizio,
        string pURL,
        string pObjectCod,
        ref string pUpdateFile,
        IfFileExistsBehaviour pIfFileExistsBehaviour)
    {
        try
        {
            // Six inputs plus ref pUpdateFile and pIfFileExistsBehaviour go to both attempts in
            // the same order. A return code signalling an error is a normal result and is not
            // retried; only an exception causes a second attempt.
            return pfGetProxy(false).GetUpdateFileServer(lProductUpdateParameters, pSectionCod, pTabCod, pCodServizio, pURL, pObjectCod, ref pUpdateFile
                , pIfFileExistsBehaviour);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetUpdateFileServer(lProductUpdateParameters, 
                    pSectionCod, pTabCod, pCodServizio, pURL, pObjectCod, ref pUpdateFile
                , pIfFileExistsBehaviour);
            }
        }

    }

    /// <summary>
    /// Get list of Document File
    /// </summary>
    public int GetDocumentListFromDb(ActiveContentType activeContentType, string pCodServizio, ref System.Data.DataTable pDocumentList)
    {
        try
        {
            // Two outputs: the int result and the DataTable in pDocumentList, passed by ref to
            // both attempts, so after a retry the caller's table variable holds what the second
            // call left in it.
            return pfGetProxy(false).GetDocumentListFromDb(activeContentType, pCodServizio, ref pDocumentList);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetDocumentListFromDb(activeContentType, pCodServizio, ref pDocumentList);
            }
        }

    }

    /// <summary>
    /// Update the document status
    /// </summary>
    public void UpdateDocumentStatus(HomePageItem homePageItem, int pStatus)
    {
        try
        {
            // pStatus is an int sent unchanged; this class checks no range for it before either
            // attempt.
            pfGetProxy(false).UpdateDocumentStatus(homePageItem, pStatus);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).UpdateDocumentStatus(homePageItem, pStatus);
            }
        }
    }

    /// <summary>
    /// Get Document Details (Document Data Table) with Titolo, etc
    /// </summary>
    public DataTable GetDocumentDetails(string pSectionCode, string pTabCode, string pObjectCode)
    {
        try
        {
            // Section, tab and object codes pass through unchanged on both attempts; the returned
            // DataTable is not inspected.
            return pfGetProxy(false).GetDocumentDetails(pSectionCode, pTabCode, pObjectCode);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetDocumentDetails(pSectionCode, pTabCode, pObjectCode);
            }
        }
    }

    /// <summary>
    /// Execute a Search returning a Document Data Table
    /// </summary>
    public DataTable SearchDocuments(DocumentFilter documentFilter)
    {
        try
        {
            // The whole DocumentFilter is sent on each attempt; the search result table reaches
            // the caller as received from the channel.
            return pfGetProxy(false).SearchDocuments(documentFilter);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).SearchDocuments(documentFilter);
            }
        }

    }


    /// <summary>
    /// send document file
    /// </summary>
    public String SendDocumentFile(String pFileName, Byte[] pFileData)
    {
        try
        {
            // The file name and full byte array go out in a single call on each attempt, so a
            // retry resends the entire content rather than resuming partway.
            return pfGetProxy(false).SendDocumentFile(pFileName, pFileData);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).SendDocumentFile(pFileName, pFileData);
            }
        }

    }

    public string GetGuidaOperativa(string pProduct,
    string pChiaveHW,
    string puser,
    string pPwd,
    int pidsw,
    string pBookmark)
    {
        try
        {
            // Six arguments including pPwd are forwarded on both attempts; only the caught
            // exception, not the arguments, is passed to TraceError.
            return pfGetProxy(false).GetGuidaOperativa(pProduct, pChiaveHW, puser, pPwd,
                pidsw, pBookmark);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetGuidaOperativa(pProduct, pChiaveHW, puser, pPwd,
                pidsw, pBookmark);
            }
        }
    }


    public GetGuidaOperativaResponse GetGuidaOperativa(String pBookmark)
    {
        try
        {
            // Single-argument overload returning a GetGuidaOperativaResponse object instead of a
            // string; pBookmark is its only input.
            return pfGetProxy(false).GetGuidaOperativa(pBookmark);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetGuidaOperativa(pBookmark);
            }
        }
    }

#region CommManagerInterface

    public void GetClientDestinationInfo(DestinationType pDestinationType, UserSessionServer pUserSession, string pClientID, out SMSDestinationInfoOptions pSMSDestinationInfoOptions, out FaxDestinationInfoOptions pFaxDestinationInfoOptions, out MailDestinationInfoOptions pMailDestinationInfoOptions)
    {
        try
        {
            // Three out parameters are filled by whichever attempt completes; if the first throws,
            // their values come from the retry alone, and if the retry throws as well the caller
            // gets none of them.
            pfGetProxy(false).GetClientDestinationInfo(pDestinationType, pUserSession, pClientID,
                out  pSMSDestinationInfoOptions,
                out  pFaxDestinationInfoOptions,
                out  pMailDestinationInfoOptions);
        }
        catch(System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).GetClientDestinationInfo(pDestinationType, pUserSession, pClientID,
                    out  pSMSDestinationInfoOptions,
                    out  pFaxDestinationInfoOptions,
                    out  pMailDestinationInfoOptions);
            }
        }
    }

    public void SendSMS(UserSessionServer pSession, System.Collections.ArrayList pSMSDestinationInfo, SMSMessageContent pSMSMessageContent)
    {
        try
        {
            // pSMSDestinationInfo is an untyped ArrayList, so the compiler does not check its
            // items; they are forwarded unchanged on both attempts.
            pfGetProxy(false).SendSMS(pSession, pSMSDestinationInfo, pSMSMessageContent);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).SendSMS(pSession, pSMSDestinationInfo, pSMSMessageContent);
            }
        }
    }

    public void SendSMS(CommManagerSMSMessage pSMSMessage)
    {
        try
        {
            // Overload taking a single message object; the retry sends the same pSMSMessage
            // instance again.
            pfGetProxy(false).SendSMS(pSMSMessage);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).SendSMS(pSMSMessage);
            }
        }

    }

    public void SendFAX(CommManagerFAXMessage pFAXMessage)
    {
        try
        {
            // Same void pattern as SendSMS: completion without an exception is the only signal
            // that either attempt succeeded.
            pfGetProxy(false).SendFAX(pFAXMessage);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).SendFAX(pFAXMessage);
            }
        }

    }

    public void SendMail(CommManagerMailMessage pMailMessage)
    {
        try
        {
            // pMailMessage is passed to both attempts unchanged; the warning traced before the
            // retry is the only record kept of the first attempt.
            pfGetProxy(false).SendMail(pMailMessage);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).SendMail(pMailMessage);
            }
        }
    }


    public SenderInfo GetCommManagerMessageBaseInfo(UserSessionServer pUserSession)
    {
        try
        {
            // The SenderInfo for pUserSession comes from the channel without checks; a null result
            // would be returned as is, without a retry.
            return pfGetProxy(false).GetCommManagerMessageBaseInfo(pUserSession);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetCommManagerMessageBaseInfo(pUserSession);
            }
        }
    }
    #endregion



    #region INTERNET

    /// <summary>
    /// Get internet values from the Server working station
    /// </summary>
    /// <returns>FALSE if service doesn't exist in SW or user doesn't have any write right to Server Config</returns>
    public bool GetInternetParameters(ref  InternetAccount pAccount, string pProductName)
    {
        try
        {
            // A false result is passed back as a normal answer without retry; only an exception
            // starts the second attempt. pAccount is ref, so after a retry the caller's variable
            // holds what the second call left in it.
            return pfGetProxy(false).GetInternetParameters(ref pAccount, pProductName);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetInternetParameters(ref pAccount, pProductName);
            }
        }

    }

    /// <summary>
    /// Set Internet accounts into the remote client
    /// </summary>
    /// <returns>FALSE if service doesn't exist in SW or user doesn't have any write right to Server Config</returns>
    public bool SetInternetParameters(InternetAccount pAccount)
    {
        try
        {
            // pAccount is passed by value here, unlike the ref parameter of GetInternetParameters,
            // so the caller's variable is never replaced by this call.
            return pfGetProxy(false).SetInternetParameters(pAccount);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).SetInternetParameters(pAccount);
            }
        }
    }

    #endregion

    #region ARK Manager
    public DocumentResultWS ArchiviaDocumento(ARKDocumentoFullWS documentoWS, Byte[] pDocContent)
    {
        try
        {
            // documentoWS and pDocContent are forwarded whole on each attempt, so a retry resends
            // the full content array.
            return pfGetProxy(false).ArchiviaDocumento(documentoWS, pDocContent);
        }
         catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).ArchiviaDocumento(documentoWS, pDocContent);
            }
        }
    }
    
    public DocumentResultWS NuovaVersioneDocumento(ARKNuovaVersioneRequest pDocumentoWS, Byte[] pDocContent)
    {
        try
        {
            // Follows ArchiviaDocumento in shape, with an ARKNuovaVersioneRequest in place of the
            // full document object; the DocumentResultWS is returned as received.
            return pfGetProxy(false).NuovaVersioneDocumento(pDocumentoWS, pDocContent);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).NuovaVersioneDocumento(pDocumentoWS, pDocContent);
            }
        }
    }

    public ARKRispostaWS StoricizzaDocumento(int pIdAnagraficaDocumento, int pVersione)
    {

        try
        {
            // Both ints go to both attempts as given; no check for zero or negative values is made
            // in this class.
            return pfGetProxy(false).StoricizzaDocumento(pIdAnagraficaDocumento, pVersione);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).StoricizzaDocumento(pIdAnagraficaDocumento, pVersione);
            }
        }
    }


    public DocumentResultWS ArchiviaeStoricizzaDocumento(ARKDocumentoFullWS documentoWS, Byte[] pDocContent)
    {
        try
        {
            // Same two inputs as ArchiviaDocumento, forwarded to a separate remote operation;
            // result handling is identical.
            return pfGetProxy(false).ArchiviaeStoricizzaDocumento(documentoWS, pDocContent);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).ArchiviaeStoricizzaDocumento(documentoWS, pDocContent);
            }
        }
    }


    public ARKDocumentoFullWS LeggeDocumento(ARKDocumentoFullWS pDocumentoWS)
    {
        try
        {
            // Argument and result share the type ARKDocumentoFullWS, but the method gives back the
            // channel's result; pDocumentoWS serves only as input here.
            return pfGetProxy(false).LeggeDocumento(pDocumentoWS);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).LeggeDocumento(pDocumentoWS);
            }
        }
    }

    public ARKManagerSettings RetrieveArkManagerSettings()
    {
        try
        {
            // Settings are fetched remotely on every call; this class keeps no copy between calls.
            return pfGetProxy(false).RetrieveArkManagerSettings();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).RetrieveArkManagerSettings();
            }
        }
    }

    public void PersistArkManagerSettings( ARKManagerSettings aRKManagerSettings)
    {
        try
        {
            // Counterpart of RetrieveArkManagerSettings: the object passed in is sent on each
            // attempt, and nothing is cached locally.
            pfGetProxy(false).PersistArkManagerSettings(aRKManagerSettings);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).PersistArkManagerSettings(aRKManagerSettings);
            }
        }
    }

    public void CreateStudio(ARKStudioWS arkStudio)
    {
        try
        {
            // Void create call: arkStudio is sent as is, and the caller learns of success only
            // through the absence of an exception.
            pfGetProxy(false).CreateStudio(arkStudio);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).CreateStudio(arkStudio);
            }
        }
    }

    public void CreateSede(ARKSedeWS pARKSedeWS)
    {
        try
        {
            // Same create pattern as CreateStudio, with pARKSedeWS as the only input.
            pfGetProxy(false).CreateSede(pARKSedeWS);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).CreateSede(pARKSedeWS);
            }
        }
    }

    public void CreateOperator(ARKOperatore aRKOperatore)
    {
        try
        {
            // Third create call in this group, forwarding aRKOperatore the same way as
            // CreateStudio and CreateSede.
            pfGetProxy(false).CreateOperator(aRKOperatore);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).CreateOperator(aRKOperatore);
            }
        }
    }

    public System.Data.DataSet ElencoStudi()
    {
        try
        {
            // The DataSet is returned as built by the remote call; an empty DataSet is a normal
            // result and is not retried.
            return pfGetProxy(false).ElencoStudi();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).ElencoStudi();
            }
        }
    }

    public System.Data.DataSet ElencoSediStudio(string pIdStudio)
    {
        try
        {
            // pIdStudio is a string sent unchanged to both attempts; no format check happens here.
            return pfGetProxy(false).ElencoSediStudio(pIdStudio);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).ElencoSediStudio(pIdStudio);
            }
        }
    }

    public ARKOperatore FindOperator(string pOperatore)
    {
        try
        {
            // The ARKOperatore result is returned as received; a null result is passed on without
            // retry.
            return pfGetProxy(false).FindOperator(pOperatore);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).FindOperator(pOperatore);
            }
        }
    }

    public bool StudioExists(string pStudio)
    {
        try
        {
            // A false answer is a normal result; only an exception, not a negative answer, leads
            // to the second attempt.
            return pfGetProxy(false).StudioExists(pStudio);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).StudioExists(pStudio);
            }
        }
    }

    public System.Data.DataSet ElencoOperatori(ARKOperatore pOperatore)
    {
        try
        {
            // Takes an ARKOperatore where FindOperator takes a string, and returns a DataSet; both
            // forward the same way.
            return pfGetProxy(false).ElencoOperatori(pOperatore);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).ElencoOperatori(pOperatore);
            }
        }
    }

    #endregion
    public string pfGetAuthenticationTicket(string puser, string pPassword,
       string pLang)
    {
        try
        {
            // puser, pPassword and pLang go to both attempts; the ticket string is returned from
            // whichever attempt completes, and only the caught exception is handed to TraceError.
            return pfGetProxy(false).pfGetAuthenticationTicket(puser,
       pPassword,
       pLang);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).pfGetAuthenticationTicket(puser,
       pPassword,
       pLang);
            }
        }
    }

    public OpereURLIlFiscoResponse GetOpereURLIlFisco(OpereURLIlFiscoRequest opereURLIlFiscoRequest)
    {
        try
        {
            // Request object in, response object out, both forwarded unchanged; the next method
            // has the same shape for its own request type.
            return pfGetProxy(false).GetOpereURLIlFisco(opereURLIlFiscoRequest);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetOpereURLIlFisco(opereURLIlFiscoRequest);
            }
        }
    }

    public OpereURLIPSOAResponse GetOpereURLIPSOA(OpereURLIPSOARequest opereURLIPSOARequest)
    {
        try
        {
            // Same shape as GetOpereURLIlFisco, with its own request and response types.
            return pfGetProxy(false).GetOpereURLIPSOA(opereURLIPSOARequest);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetOpereURLIPSOA(opereURLIPSOARequest);
            }
        }
    }

    public Assistente2URLResponse GetAssistnt2URL(Assistente2URLRequest lAssistente2URLRequest)
    {
        try
        {
            // Forwarded under the member name as the interface declares it; renaming it here would
            // leave that interface member unimplemented and the class would not compile.
            return pfGetProxy(false).GetAssistnt2URL(lAssistente2URLRequest);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).GetAssistnt2URL(lAssistente2URLRequest);
            }
        }
    }


    public WebDeskSettings RetrieveWebDeskSettings()
    {
        try
        {
            // Fetched on every call with no local copy, like RetrieveArkManagerSettings.
            return pfGetProxy(false).RetrieveWebDeskSettings();
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).RetrieveWebDeskSettings();
            }
        }
    }

    public void PersistWebDeskSettings(WebDeskSettings pWebDeskSettings)
    {
        try
        {
            // Void write; on failure the same settings object is sent once more through the retry
            // channel.
            pfGetProxy(false).PersistWebDeskSettings(pWebDeskSettings);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).PersistWebDeskSettings(pWebDeskSettings);
            }
        }

    }


#region "Il Fisco"
    public string GetWDRequestId(WdUploadRequest02 pUploadRequest,
        byte[] fileByte,
        string Filename)
        {
            try
            {
                // The request, the file bytes and Filename are sent together, so a retry uploads
                // the whole byte array again; the returned id string comes from the attempt that
                // completed.
                return pfGetProxy(false).GetWDRequestId(
                    pUploadRequest,
                     fileByte,
                    Filename);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetWDRequestId(
                        pUploadRequest,
                         fileByte,
                        Filename);
                }
            }
        }

    public void GetWDBufferSize(out int pGetBufferSize, out bool pGetBufferSizeResultSpecified)
    {
        try
        {
            // Both out values come from the completed attempt and are passed on without being read
            // here; if both attempts throw, the caller receives neither.
            pfGetProxy(false).GetWDBufferSize(out  pGetBufferSize, out pGetBufferSizeResultSpecified);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                pfGetProxy(true).GetWDBufferSize(out  pGetBufferSize, out pGetBufferSizeResultSpecified);
            }
        }
    }

    public string WDUploadFile(WdUploadData pUploadData)
    {
        try
        {
            // pUploadData is sent whole on each attempt; the returned string is passed back
            // unread.
            return pfGetProxy(false).WDUploadFile(
                pUploadData);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).WDUploadFile(
                    pUploadData);
            }
        }
    }

    public string WDPublishAtCustomerCreationControl(string pIdRequest,
            WdCustomer pCustomer,
            WdOperator pOperator
            )
    {  
        try
        {
            // pIdRequest, pCustomer and pOperator are forwarded in the order the channel method
            // declares; a failed first call sends all three again.
            return pfGetProxy(false).WDPublishAtCustomerCreationControl(
                pIdRequest,
                pCustomer,
                pOperator
                );
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).WDPublishAtCustomerCreationControl(
                    pIdRequest,
                    pCustomer,
                    pOperator
                    );
            }
        }
    }


    public bool WDUpdateCustomer(WdCustomer pCustomer)
    {
        try
        {
            // A false result is returned as is; only an exception from the first call leads to the
            // retry.
            return pfGetProxy(false).WDUpdateCustomer(pCustomer);
        }
        catch (System.ServiceModel.CommunicationException ex)
        {
            using (TraceContext ctx = new TraceContext())
            {
                ctx.TraceError(ex, TraceEventType.Warning);
                return pfGetProxy(true).WDUpdateCustomer(pCustomer);
            }
        }
    }

    #endregion

}
}
