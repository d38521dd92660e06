namespace VALLAREX.Cosmo.Runtime
{
	using System;
	/// <summary>
	/// WCF Proxy
	/// </summary>
	public class IWebServices_wcfproxy
	: VALLAREX.Cosmo.Interop.IWebServices
	, VALLAREX.Cosmo.Interop.IARKManager
	, VALLAREX.Cosmo.Interop.IARKManagerMamagement
	, VALLAREX.Cosmo.Interop.IGallevex2
	, VALLAREX.Cosmo.Interop.IAssistwente2
	, VALLAREX.Cosmo.Interop.IWebDesk
	{
		/// <summary>
		/// The server, port, base address, security parameters and callback are kept for the life
		/// of the proxy. Each channel request reuses them unchanged.
		/// </summary>
		private string mServer;
		private string mport;
		private string mwcfbaseaddress;
		private SecurityParameters mwcfSecurityParameters;
		/// <summary>
		/// The callback is held as a plain object and handed to the channel factory as it is. It is
		/// never read or cast in this class.
		/// </summary>
		private object mCallBack;

        /// <summary>
        /// Costructor
        /// </summary>
        /// <param name="pServer">Server</param>
        /// <param name="pport">Porta</param>
        /// <param name="pwcfbaseaddress">Address</param>
        /// <param name="pSecurityParameters">Security Parameters</param>
        /// <param name="pCallBack">CallBack object</param>
        public IWebServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
		{
			// Nothing is opened here. The values are only stored, and the first channel is
			// requested lazily on the first forwarded call.
			mServer = pServer;
			mport = pport;
			mwcfbaseaddress = pwcfbaseaddress;
			mwcfSecurityParameters = pSecurityParameters;
			mCallBack = pCallBack;
		}
				
		/// <summary>
		/// Ottiene il proxy e, solo in caso di eccezione, annulla e ricrea il canale di comunicazione
		/// </summary>
		private VALLAREX.Cosmo.Interop.IWebServices pfGetProxy(bool pDiscardCurrentInstance)
		{
			// Every call passes the same five constructor values, so the rebuilt channel uses the
			// same server, port, base address, security settings and callback as the one it
			// replaces. Passing true discards the current channel instance before a new one is
			// handed back. Passing false returns the existing channel.
			return ChannelCache.SmartCreateChannel<VALLAREX.Cosmo.Interop.IWebServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
		}
		/// <summary>
		/// Every member below follows one pattern. It calls through the current channel. On a
		/// CommunicationException it logs the exception as a Warning, rebuilds the channel and
		/// repeats the call exactly once. If the repeated call fails, that exception reaches the
		/// caller. Any exception that is not a CommunicationException skips the retry and
		/// propagates at once.
		/// </summary>
		public string TestInternetConnection(VALLAREX.Cosmo.Interop.InternetAccount pAccount)
		{
			try
			{
				return pfGetProxy(false).TestInternetConnection(pAccount);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				// The retry sits inside the using block, so the trace context spans both the
				// logging and the second call. It is disposed whether the retry returns or throws.
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					// The warning is written before the retry. A failed first attempt therefore
					// leaves a trace entry even when the second attempt succeeds.
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					// The second call sends the same arguments again. An operation the service had
					// already carried out before the failure reached the client is issued a second
					// time.
					return pfGetProxy(true).TestInternetConnection(pAccount);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public string TestInternetConnection(VALLAREX.Cosmo.Interop.InternetAccount pAccount, int pId, string pTextUrl)
		{
			try
			{
				return pfGetProxy(false).TestInternetConnection(pAccount, pId, pTextUrl);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).TestInternetConnection(pAccount, pId, pTextUrl);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Data.DataTable GetACMList(string serviceLogin, string servicePassword, VALLAREX.Cosmo.Interop.ActiveContentType activeContentType, string startDate, string dateFilter, string verbose)
		{
			try
			{
				return pfGetProxy(false).GetACMList(serviceLogin, servicePassword, activeContentType, startDate, dateFilter, verbose);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetACMList(serviceLogin, servicePassword, activeContentType, startDate, dateFilter, verbose);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void ForceDownloadDocumentListFromNetUpFromClient()
		{
			try
			{
						// For void operations the retry has no return value to pass back. Success
						// is signalled only by the absence of an exception.
						pfGetProxy(false).ForceDownloadDocumentListFromNetUpFromClient();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					// Only one retry happens. A second CommunicationException here is not caught,
					// and it leaves the method after the trace context is disposed.
					pfGetProxy(true).ForceDownloadDocumentListFromNetUpFromClient();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public string GetWebTicketURL()
		{
			try
			{
				return pfGetProxy(false).GetWebTicketURL();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetWebTicketURL();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Data.DataTable GetWebTicketContacts()
		{
			try
			{
				return pfGetProxy(false).GetWebTicketContacts();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetWebTicketContacts();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The attachment bytes and all ticket fields are sent again in full on the retry.
		/// </summary>
		public string SendWebTicket(byte[] allegato, string codiceraccordo, string sistema, string problema, string emailcontatto, string extrapersona, string nome, string cellulare, string telprincipale, string telufficio2, string telufficio3, string modulo, string sottomodulo, string nomefile)
		{
			try
			{
				return pfGetProxy(false).SendWebTicket(allegato, codiceraccordo, sistema, problema, emailcontatto, extrapersona, nome, cellulare, telprincipale, telufficio2, telufficio3, modulo, sottomodulo, nomefile);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					// The ticket request goes out a second time after a communication failure,
					// with the same attachment and contact data.
					return pfGetProxy(true).SendWebTicket(allegato, codiceraccordo, sistema, problema, emailcontatto, extrapersona, nome, cellulare, telprincipale, telufficio2, telufficio3, modulo, sottomodulo, nomefile);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void SaveDocumentsDatesAndRefreshTimerToConfig(System.Collections.Hashtable htAllDocumentsOffsets, int downloadRefreshTimer)
		{
			try
			{
						pfGetProxy(false).SaveDocumentsDatesAndRefreshTimerToConfig(htAllDocumentsOffsets, downloadRefreshTimer);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).SaveDocumentsDatesAndRefreshTimerToConfig(htAllDocumentsOffsets, downloadRefreshTimer);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Collections.Hashtable GetAllDocumentsOffsetsFromConfig()
		{
			try
			{
				return pfGetProxy(false).GetAllDocumentsOffsetsFromConfig();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetAllDocumentsOffsetsFromConfig();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public int GetDownloadRefreshTimerFromConfig()
		{
			try
			{
				return pfGetProxy(false).GetDownloadRefreshTimerFromConfig();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDownloadRefreshTimerFromConfig();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Collections.ArrayList GetDownloadRefreshTimerAllSectionFromConfig()
		{
			try
			{
				return pfGetProxy(false).GetDownloadRefreshTimerAllSectionFromConfig();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDownloadRefreshTimerAllSectionFromConfig();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void SetDownloadRefreshTimerSingleSectionToConfig(VALLAREX.Cosmo.Interop.SectionHP pHps, int pTimerValue)
		{
			try
			{
						pfGetProxy(false).SetDownloadRefreshTimerSingleSectionToConfig(pHps, pTimerValue);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).SetDownloadRefreshTimerSingleSectionToConfig(pHps, pTimerValue);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public string Ping(string pIn)
		{
			try
			{
				return pfGetProxy(false).Ping(pIn);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).Ping(pIn);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void AbortDocumentFileServer(string pFileName)
		{
			try
			{
						pfGetProxy(false).AbortDocumentFileServer(pFileName);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).AbortDocumentFileServer(pFileName);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void StopResumeDownloadDocumentFile(string pFileName, bool stop)
		{
			try
			{
						pfGetProxy(false).StopResumeDownloadDocumentFile(pFileName, stop);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).StopResumeDownloadDocumentFile(pFileName, stop);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// pRegistrationDone is an out parameter. Each path either assigns it through a completed
		/// call or leaves by an exception, so callers read it only after a call has succeeded.
		/// </summary>
		public VALLAREX.Cosmo.Interop.BDCredential GetBDCredential(VALLAREX.Cosmo.Interop.UserSessionServer pSession, VALLAREX.Cosmo.Interop.PACKey pPacKey, System.Collections.ICollection pLinkedPacKey, out bool pRegistrationDone)
		{
			try
			{
				return pfGetProxy(false).GetBDCredential(pSession, pPacKey, pLinkedPacKey, out pRegistrationDone);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					// When the retry succeeds, pRegistrationDone holds the value from this second
					// call.
					return pfGetProxy(true).GetBDCredential(pSession, pPacKey, pLinkedPacKey, out pRegistrationDone);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.BDCredential GetBDCredential(VALLAREX.Cosmo.Interop.UserSessionServer pSession, VALLAREX.Cosmo.Interop.PACKey pPacKey, System.Collections.ICollection pLinkedPacKey, VALLAREX.Cosmo.Interop.BDUserRegistrationMode pBDUserRegistrationMode, string pSapCode, out bool pRegistrationDone)
		{
			try
			{
				return pfGetProxy(false).GetBDCredential(pSession, pPacKey, pLinkedPacKey, pBDUserRegistrationMode, pSapCode, out pRegistrationDone);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetBDCredential(pSession, pPacKey, pLinkedPacKey, pBDUserRegistrationMode, pSapCode, out pRegistrationDone);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.GetBDLinkResponse GetBDLink(VALLAREX.Cosmo.Interop.LinkBDType pOpe, VALLAREX.Cosmo.Interop.BDCredential pBDCredential)
		{
			try
			{
				return pfGetProxy(false).GetBDLink(pOpe, pBDCredential);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetBDLink(pOpe, pBDCredential);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public string GetBDLink(VALLAREX.Cosmo.Interop.LinkBDType pOpe, VALLAREX.Cosmo.Interop.BDCredential pBDCredential, string pProdName, string pCodCliSap)
		{
			try
			{
				return pfGetProxy(false).GetBDLink(pOpe, pBDCredential, pProdName, pCodCliSap);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetBDLink(pOpe, pBDCredential, pProdName, pCodCliSap);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public long GetDocumentStatus(string pURL)
		{
			try
			{
				return pfGetProxy(false).GetDocumentStatus(pURL);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDocumentStatus(pURL);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// pFileArray is passed by ref. The retry passes whatever the variable holds once the first
		/// call has failed.
		/// </summary>
		public long GetDocumentFileClient(string pSectionCod, string pTabCod, string pCodServizio, string pObjectCod, string pURL, ref byte[] pFileArray)
		{
			try
			{
				return pfGetProxy(false).GetDocumentFileClient(pSectionCod, pTabCod, pCodServizio, pObjectCod, pURL, ref pFileArray);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDocumentFileClient(pSectionCod, pTabCod, pCodServizio, pObjectCod, pURL, ref pFileArray);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.XmlDocumentFile GetXmlDocumentFileFromDb(VALLAREX.Cosmo.Interop.HomePageItem homePageItem)
		{
			try
			{
				return pfGetProxy(false).GetXmlDocumentFileFromDb(homePageItem);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetXmlDocumentFileFromDb(homePageItem);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.XmlDocumentFile[] GetXmlDocumentFilesFromDb(VALLAREX.Cosmo.Interop.HomePageItem[] homePageItems)
		{
			try
			{
				return pfGetProxy(false).GetXmlDocumentFilesFromDb(homePageItems);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetXmlDocumentFilesFromDb(homePageItems);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.XmlDocumentFile GetDocumentFileXmlStringFromExtraInfoField(VALLAREX.Cosmo.Interop.HomePageItem homePageItem)
		{
			try
			{
				return pfGetProxy(false).GetDocumentFileXmlStringFromExtraInfoField(homePageItem);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDocumentFileXmlStringFromExtraInfoField(homePageItem);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// pUpdateFile is passed by ref. The retry receives the variable as it stands after the
		/// failed first attempt.
		/// </summary>
		public VALLAREX.Cosmo.Interop.GetUpdateFileServerreturnCodes GetUpdateFileServer(VALLAREX.Cosmo.Interop.ProductUpdateParameters lProductUpdateParameters, string pSectionCod, string pTabCod, string pCodServizio, string pURL, string pObjectCod, ref string pUpdateFile, VALLAREX.Cosmo.Interop.IfFileExistsBehaviour pIfFileExistsBehaviour)
		{
			try
			{
				return pfGetProxy(false).GetUpdateFileServer(lProductUpdateParameters, pSectionCod, pTabCod, pCodServizio, pURL, pObjectCod, ref pUpdateFile, pIfFileExistsBehaviour);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetUpdateFileServer(lProductUpdateParameters, pSectionCod, pTabCod, pCodServizio, pURL, pObjectCod, ref pUpdateFile, pIfFileExistsBehaviour);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// pDocumentList is passed by ref. The caller sees the table from whichever call completed.
		/// </summary>
		public int GetDocumentListFromDb(VALLAREX.Cosmo.Interop.ActiveContentType activeContentType, string pCodServizio, ref System.Data.DataTable pDocumentList)
		{
			try
			{
				return pfGetProxy(false).GetDocumentListFromDb(activeContentType, pCodServizio, ref pDocumentList);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDocumentListFromDb(activeContentType, pCodServizio, ref pDocumentList);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void UpdateDocumentStatus(VALLAREX.Cosmo.Interop.HomePageItem homePageItem, int pStatus)
		{
			try
			{
						pfGetProxy(false).UpdateDocumentStatus(homePageItem, pStatus);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).UpdateDocumentStatus(homePageItem, pStatus);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Data.DataTable GetDocumentDetails(string pSectionCode, string pTabCode, string pObjectCode)
		{
			try
			{
				return pfGetProxy(false).GetDocumentDetails(pSectionCode, pTabCode, pObjectCode);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDocumentDetails(pSectionCode, pTabCode, pObjectCode);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Data.DataTable SearchDocuments(VALLAREX.Cosmo.Interop.DocumentFilter documentFilter)
		{
			try
			{
				return pfGetProxy(false).SearchDocuments(documentFilter);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).SearchDocuments(documentFilter);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public string SendDocumentFile(string pFileName, byte[] pFileData)
		{
			try
			{
				return pfGetProxy(false).SendDocumentFile(pFileName, pFileData);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).SendDocumentFile(pFileName, pFileData);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public string GetGuidaOperativa(string pProduct, string pChiaveHW, string puser, string pPwd, int pidsw, string pBookmark)
		{
			try
			{
				return pfGetProxy(false).GetGuidaOperativa(pProduct, pChiaveHW, puser, pPwd, pidsw, pBookmark);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetGuidaOperativa(pProduct, pChiaveHW, puser, pPwd, pidsw, pBookmark);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.GetGuidaOperativaResponse GetGuidaOperativa(string pBookmark)
		{
			try
			{
				return pfGetProxy(false).GetGuidaOperativa(pBookmark);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetGuidaOperativa(pBookmark);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// All three out parameters are assigned by the channel call. When the first attempt fails
		/// they take their values from the retry, or are never read because an exception leaves the
		/// method.
		/// </summary>
		public void GetClientDestinationInfo(VALLAREX.Cosmo.Interop.DestinationType pDestinationType, VALLAREX.Cosmo.Interop.UserSessionServer pUserSession, string pClientID, out VALLAREX.Cosmo.Interop.SMSDestinationInfoOptions pSMSDestinationInfoOptions, out VALLAREX.Cosmo.Interop.FaxDestinationInfoOptions pFaxDestinationInfoOptions, out VALLAREX.Cosmo.Interop.MailDestinationInfoOptions pMailDestinationInfoOptions)
		{
			try
			{
						pfGetProxy(false).GetClientDestinationInfo(pDestinationType, pUserSession, pClientID, out pSMSDestinationInfoOptions, out pFaxDestinationInfoOptions, out pMailDestinationInfoOptions);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).GetClientDestinationInfo(pDestinationType, pUserSession, pClientID, out pSMSDestinationInfoOptions, out pFaxDestinationInfoOptions, out pMailDestinationInfoOptions);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The message is sent again on retry, so the same destinations can be contacted twice if
		/// the first send reached the service.
		/// </summary>
		public void SendSMS(VALLAREX.Cosmo.Interop.UserSessionServer pSession, System.Collections.ArrayList pSMSDestinationInfo, VALLAREX.Cosmo.Interop.SMSMessageContent pSMSMessageContent)
		{
			try
			{
						pfGetProxy(false).SendSMS(pSession, pSMSDestinationInfo, pSMSMessageContent);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).SendSMS(pSession, pSMSDestinationInfo, pSMSMessageContent);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void SendSMS(VALLAREX.Cosmo.Interop.CommManagerSMSMessage pSMSMessage)
		{
			try
			{
						pfGetProxy(false).SendSMS(pSMSMessage);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).SendSMS(pSMSMessage);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The fax message is forwarded again on retry.
		/// </summary>
		public void SendFAX(VALLAREX.Cosmo.Interop.CommManagerFAXMessage pFAXMessage)
		{
			try
			{
						pfGetProxy(false).SendFAX(pFAXMessage);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).SendFAX(pFAXMessage);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The mail message is forwarded again on retry.
		/// </summary>
		public void SendMail(VALLAREX.Cosmo.Interop.CommManagerMailMessage pMailMessage)
		{
			try
			{
						pfGetProxy(false).SendMail(pMailMessage);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					pfGetProxy(true).SendMail(pMailMessage);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.SenderInfo GetCommManagerMessageBaseInfo(VALLAREX.Cosmo.Interop.UserSessionServer pUserSession)
		{
			try
			{
				return pfGetProxy(false).GetCommManagerMessageBaseInfo(pUserSession);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetCommManagerMessageBaseInfo(pUserSession);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public bool GetInternetParameters(ref VALLAREX.Cosmo.Interop.InternetAccount pAccount, string pProductName)
		{
			try
			{
				return pfGetProxy(false).GetInternetParameters(ref pAccount, pProductName);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetInternetParameters(ref pAccount, pProductName);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public bool SetInternetParameters(VALLAREX.Cosmo.Interop.InternetAccount pAccount)
		{
			try
			{
				return pfGetProxy(false).SetInternetParameters(pAccount);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).SetInternetParameters(pAccount);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The channel is typed as IWebServices, and the cast relies on the channel object also
		/// implementing IARKManager. A failed cast throws InvalidCastException. That exception is
		/// not a CommunicationException, so it propagates without a retry.
		/// </summary>
		public VALLAREX.Cosmo.Interop.DocumentResultWS ArchiviaDocumento(VALLAREX.Cosmo.Interop.ARKDocumentoFullWS documentoWS, byte[] pDocContent)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(false)).ArchiviaDocumento(documentoWS, pDocContent);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					// The cast is repeated on the rebuilt channel, which must also implement
					// IARKManager.
					return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(true)).ArchiviaDocumento(documentoWS, pDocContent);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.DocumentResultWS NuovaVersioneDocumento(VALLAREX.Cosmo.Interop.ARKNuovaVersioneRequest pDocumentoWS, byte[] pDocContent)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(false)).NuovaVersioneDocumento(pDocumentoWS, pDocContent);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(true)).NuovaVersioneDocumento(pDocumentoWS, pDocContent);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.ARKRispostaWS StoricizzaDocumento(int pIdAnagraficaDocumento, int pVersione)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(false)).StoricizzaDocumento(pIdAnagraficaDocumento, pVersione);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(true)).StoricizzaDocumento(pIdAnagraficaDocumento, pVersione);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The document content is sent again on retry.
		/// </summary>
		public VALLAREX.Cosmo.Interop.DocumentResultWS ArchiviaeStoricizzaDocumento(VALLAREX.Cosmo.Interop.ARKDocumentoFullWS documentoWS, byte[] pDocContent)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(false)).ArchiviaeStoricizzaDocumento(documentoWS, pDocContent);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(true)).ArchiviaeStoricizzaDocumento(documentoWS, pDocContent);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.ARKDocumentoFullWS LeggeDocumento(VALLAREX.Cosmo.Interop.ARKDocumentoFullWS pDocumentoWS)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(false)).LeggeDocumento(pDocumentoWS);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManager)pfGetProxy(true)).LeggeDocumento(pDocumentoWS);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// This cast relies on the channel also implementing IARKManagerMamagement. A cast failure
		/// is not retried.
		/// </summary>
		public VALLAREX.Cosmo.Interop.ARKManagerSettings RetrieveArkManagerSettings()
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).RetrieveArkManagerSettings();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).RetrieveArkManagerSettings();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void PersistArkManagerSettings(VALLAREX.Cosmo.Interop.ARKManagerSettings aRKManagerSettings)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).PersistArkManagerSettings(aRKManagerSettings);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).PersistArkManagerSettings(aRKManagerSettings);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// Create calls are reissued on retry with the same data, so the outcome of the second call
		/// is what the caller sees.
		/// </summary>
		public void CreateStudio(VALLAREX.Cosmo.Interop.ARKStudioWS arkStudio)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).CreateStudio(arkStudio);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).CreateStudio(arkStudio);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void CreateSede(VALLAREX.Cosmo.Interop.ARKSedeWS pARKSedeWS)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).CreateSede(pARKSedeWS);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).CreateSede(pARKSedeWS);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void CreateOperator(VALLAREX.Cosmo.Interop.ARKOperatore aRKOperatore)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).CreateOperator(aRKOperatore);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).CreateOperator(aRKOperatore);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Data.DataSet ElencoStudi()
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).ElencoStudi();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).ElencoStudi();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Data.DataSet ElencoSediStudio(string pIdStudio)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).ElencoSediStudio(pIdStudio);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).ElencoSediStudio(pIdStudio);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.ARKOperatore FindOperator(string pOperatore)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).FindOperator(pOperatore);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).FindOperator(pOperatore);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public bool StudioExists(string pStudio)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).StudioExists(pStudio);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).StudioExists(pStudio);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public System.Data.DataSet ElencoOperatori(VALLAREX.Cosmo.Interop.ARKOperatore pOperatore)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).ElencoOperatori(pOperatore);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).ElencoOperatori(pOperatore);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// Credentials are sent again on the retry.
		/// </summary>
		public string pfGetAuthenticationTicket(string puser, string pPassword, string pLang)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(false)).pfGetAuthenticationTicket(puser, pPassword, pLang);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IARKManagerMamagement)pfGetProxy(true)).pfGetAuthenticationTicket(puser, pPassword, pLang);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// This cast relies on the channel implementing IGallevex2. A cast failure propagates without
		/// a retry.
		/// </summary>
		public VALLAREX.Cosmo.Interop.OpereURLIlFiscoResponse GetOpereURLIlFisco(VALLAREX.Cosmo.Interop.OpereURLIlFiscoRequest opereURLIlFiscoRequest)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IGallevex2)pfGetProxy(false)).GetOpereURLIlFisco(opereURLIlFiscoRequest);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IGallevex2)pfGetProxy(true)).GetOpereURLIlFisco(opereURLIlFiscoRequest);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public VALLAREX.Cosmo.Interop.OpereURLIPSOAResponse GetOpereURLIPSOA(VALLAREX.Cosmo.Interop.OpereURLIPSOARequest opereURLIPSOARequest)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IGallevex2)pfGetProxy(false)).GetOpereURLIPSOA(opereURLIPSOARequest);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IGallevex2)pfGetProxy(true)).GetOpereURLIPSOA(opereURLIPSOARequest);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// This cast relies on the channel implementing IAssistwente2. A cast failure propagates
		/// without a retry.
		/// </summary>
		public VALLAREX.Cosmo.Interop.Assistente2URLResponse GetAssistnt2URL(VALLAREX.Cosmo.Interop.Assistente2URLRequest lAssistente2URLRequest)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IAssistwente2)pfGetProxy(false)).GetAssistnt2URL(lAssistente2URLRequest);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IAssistwente2)pfGetProxy(true)).GetAssistnt2URL(lAssistente2URLRequest);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// This cast relies on the channel implementing IWebDesk. A cast failure propagates without
		/// a retry.
		/// </summary>
		public VALLAREX.Cosmo.Interop.WebDeskSettings RetrieveWebDeskSettings()
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(false)).RetrieveWebDeskSettings();
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(true)).RetrieveWebDeskSettings();
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public void PersistWebDeskSettings(VALLAREX.Cosmo.Interop.WebDeskSettings pWebDeskSettings)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(false)).PersistWebDeskSettings(pWebDeskSettings);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(true)).PersistWebDeskSettings(pWebDeskSettings);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The file bytes are uploaded again on retry.
		/// </summary>
		public string GetWDRequestId(VALLAREX.Cosmo.Interop.WdUploadRequest02 pUploadRequest, byte[] fileByte, string Filename)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(false)).GetWDRequestId(pUploadRequest, fileByte, Filename);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(true)).GetWDRequestId(pUploadRequest, fileByte, Filename);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// Both out values come from whichever call completed. No defaults are set here.
		/// </summary>
		public void GetWDBufferSize(out int pGetBufferSize, out bool pGetBufferSizeResultSpecified)
		{
			try
			{
						((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(false)).GetWDBufferSize(out pGetBufferSize, out pGetBufferSizeResultSpecified);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(true)).GetWDBufferSize(out pGetBufferSize, out pGetBufferSizeResultSpecified);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// The upload data is sent again in full on retry.
		/// </summary>
		public string WDUploadFile(VALLAREX.Cosmo.Interop.WdUploadData pUploadData)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(false)).WDUploadFile(pUploadData);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(true)).WDUploadFile(pUploadData);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		/// <summary>
		/// A retry issues this request again with the same request id, customer and operator.
		/// </summary>
		public string WDPublishAtCustomerCreationControl(string pIdRequest, VALLAREX.Cosmo.Interop.WdCustomer pCustomer, VALLAREX.Cosmo.Interop.WdOperator pOperator)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(false)).WDPublishAtCustomerCreationControl(pIdRequest, pCustomer, pOperator);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(true)).WDPublishAtCustomerCreationControl(pIdRequest, pCustomer, pOperator);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
		public bool WDUpdateCustomer(VALLAREX.Cosmo.Interop.WdCustomer pCustomer)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(false)).WDUpdateCustomer(pCustomer);
			}
			// -------------------------------------------------------------
			// Se si verifica un errore di comunicazione in fase di invocazione
			// del metodo, allora forziamo la ricostruzione del proxy
			// -------------------------------------------------------------
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext _Tt = new VALLAREX.Utils.Trace.TraceContext()) {
					_Tt.TraceError((System.Exception)ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IWebDesk)pfGetProxy(true)).WDUpdateCustomer(pCustomer);
				}
			}
			// -------------------------------------------------------------
			// Le altre eccezioni le propaghiamo!!!
			// -------------------------------------------------------------
		}
	}
}
