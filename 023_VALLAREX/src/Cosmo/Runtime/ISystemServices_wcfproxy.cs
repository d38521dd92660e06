/*
 * Gives callers a local object that implements six service interfaces and forwards every call to a
 * remote channel obtained from ChannelCache. The constructor stores the server, port, base
 * address, security parameters and callback object, and pfGetProxy passes those same values to
 * ChannelCache.SmartCreateChannel on each call. Every public method makes a first attempt on the
 * channel obtained with the discard flag false. If that attempt throws a CommunicationException,
 * the method traces it as a warning and repeats the identical call once on a channel obtained with
 * the flag true. A failure of that second attempt, or any exception that is not a
 * CommunicationException, reaches the caller unchanged. Apart from the five constructor values the
 * proxy keeps no state, so it imposes no call order of its own.
 */
namespace VALLAREX.Cosmo.Runtime
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.ServiceModel;
	using VALLAREX.Cosmo.Interop;
	using VALLAREX.Utils;
	using VALLAREX.Utils.Trace;
	using VALLAREX.DataAccess.Globalization;
	using System.Data;
	using VALLAREX.Utils.Computer;

	/// <summary>
	/// Holds no channel itself: each attempt in each public method fetches one through pfGetProxy,
	/// so consecutive calls may run on different channel instances if ChannelCache hands out a new
	/// one. A member added to any of the six implemented interfaces needs another body of the same
	/// two-attempt shape here.
	/// </summary>
	public class ISystemServices_wcfproxy : ISystemServices, IPluginManagement, IServerManifestInfo, IServerPathInfo, IJaldarelIntegrationRelatedServices, ISWUpdate
	{
		/// <summary>
		/// Server, port and base address are kept as strings and passed unchanged to ChannelCache
		/// on every attempt. The constructor is their only writer, so one proxy instance targets
		/// the same configured endpoint for its whole lifetime.
		/// </summary>
		string mServer;
		string mport;
		string mwcfbaseaddress;
		/// <summary>
		/// Security settings are kept by reference and forwarded with every channel request; this
		/// class never reads or alters them.
		/// </summary>
		SecurityParameters mwcfSecurityParameters;
		/// <summary>
		/// Typed as object and handed untouched to ChannelCache; nothing in this class calls or
		/// inspects it.
		/// </summary>
		object mCallBack;

		/// <summary>
		/// Only stores the five values. No channel is opened and nothing is validated here, so a
		/// wrong server name or port has no effect until the first service method asks ChannelCache
		/// for a channel.
		/// </summary>
		public ISystemServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
		{
			mServer = pServer;
			mport = pport;
			mwcfbaseaddress = pwcfbaseaddress;
			mwcfSecurityParameters = pSecurityParameters;
			mCallBack = pCallBack;
		}

		/// <summary>
		/// The single place where a channel is obtained. Every first attempt passes false and every
		/// retry passes true, and that flag is the only argument that differs between the two
		/// ChannelCache calls a method can make; the rest come from the fields.
		/// </summary>
		private ISystemServices pfGetProxy(bool pDiscardCurrentInstance)
		{
			return ChannelCache.SmartCreateChannel<ISystemServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
		}

		/// <summary>
		/// Void calls use the same two-attempt shape as value-returning ones; if the retry
		/// completes, the method completes normally and the caller cannot tell a retry happened.
		/// </summary>
		public void ImportDataBaseProcedure()
		{
			// Only CommunicationException and its subclasses are caught. TimeoutException, for
			// instance, derives from SystemException instead, so a timeout reaches the caller at
			// once without a retry.
			try
			{
				// First attempt, on the channel ChannelCache returns when the discard flag is
				// false.
				pfGetProxy(false).ImportDataBaseProcedure();
			}
			catch (CommunicationException ex)
			{
				// The using scope covers both the trace and the retry, so the TraceContext is
				// disposed only after the second call has returned or thrown.
				using (TraceContext lTraceContext = new TraceContext())
				{
					// Logged as a warning rather than an error because the operation is about to
					// be attempted again; a failure of that next attempt is not logged by this
					// method.
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					// Second and last attempt, with the discard flag true. There is no third try,
					// so any exception from this call leaves the method uncaught.
					pfGetProxy(true).ImportDataBaseProcedure();
				}
			}
		}
		/// <summary>
		/// Overload taking the text to import; both attempts send the same pImportText, and the
		/// string from whichever attempt succeeds is returned.
		/// </summary>
		public string ImportDataBaseProcedure(string pImportText)
		{
			try
			{
				// FaultException derives from CommunicationException, so an error the service
				// reports in its reply also lands in the catch below and is sent a second time,
				// not only transport failures.
				return (pfGetProxy(false).ImportDataBaseProcedure(pImportText));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).ImportDataBaseProcedure(pImportText));
				}
			}
		}
		/// <summary>
		/// The same pSession reference and completeExport flag are given to both attempts; nothing
		/// is reset or rebuilt between them.
		/// </summary>
		public void ExportDataBaseProcedure(UserSessionServer pSession, bool completeExport)
		{
			try
			{
				pfGetProxy(false).ExportDataBaseProcedure(pSession, completeExport);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).ExportDataBaseProcedure(pSession, completeExport);
				}
			}
		}
		/// <summary>
		/// pFQFileName is forwarded as given; the proxy does no path handling of its own.
		/// </summary>
		public void SetFullControlServer(string pFQFileName)
		{
			try
			{
				pfGetProxy(false).SetFullControlServer(pFQFileName);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).SetFullControlServer(pFQFileName);
				}
			}
		}
		/// <summary>
		/// Returns whatever string the succeeding attempt yields, null included; the proxy supplies
		/// no default value.
		/// </summary>
		public string GetDataBasePath()
		{
			try
			{
				return (pfGetProxy(false).GetDataBasePath());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetDataBasePath());
				}
			}
		}
		/// <summary>
		/// Trace: the first call throws EndpointNotFoundException, a CommunicationException
		/// subclass, so a warning is written, pfGetProxy(true) supplies a channel and that
		/// channel's version string is returned. If the second call throws too, its exception
		/// leaves this method.
		/// </summary>
		public string GetDataBaseVersion()
		{
			try
			{
				return (pfGetProxy(false).GetDataBaseVersion());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetDataBaseVersion());
				}
			}
		}

		/// <summary>
		/// The dictionary is returned exactly as the channel yields it; the proxy does not look at
		/// its keys or values.
		/// </summary>
		public System.Collections.IDictionary GetDataBaseConfig()
		{
			try
			{
				return (pfGetProxy(false).GetDataBaseConfig());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetDataBaseConfig());
				}
			}
		}

		/// <summary>
		/// The retry reuses the same pIdStudio and the same pCassaBanca list reference as the first
		/// attempt, so any change the caller makes to that list in the meantime would be what the
		/// retry sends.
		/// </summary>
		public string ExportCassaBanca(string pIdStudio, System.Collections.ArrayList pCassaBanca)
		{
			try
			{
				return (pfGetProxy(false).ExportCassaBanca(pIdStudio, pCassaBanca));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).ExportCassaBanca(pIdStudio, pCassaBanca));
				}
			}
		}

		/// <summary>
		/// The request object is built by the caller and sent unchanged on both attempts.
		/// </summary>
		public void PutAllInitDataFoundInProvidedDirectoryIntoDatabase(PutAllInitDataIntoDatabaseRequest pPutAllInitDataIntoDatabaseRequest)
		{
			try
			{
				pfGetProxy(false).PutAllInitDataFoundInProvidedDirectoryIntoDatabase(pPutAllInitDataIntoDatabaseRequest);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).PutAllInitDataFoundInProvidedDirectoryIntoDatabase(pPutAllInitDataIntoDatabaseRequest);
				}
			}
		}

		/// <summary>
		/// officeId and productLanguagesInfo pass straight through; since nothing is returned, a
		/// completed retry looks to the caller exactly like a first-try success.
		/// </summary>
		public void SetOfficeDisabledLanguages(string officeId, ProductLanguagesInfo productLanguagesInfo)
		{
			try
			{
				pfGetProxy(false).SetOfficeDisabledLanguages(officeId, productLanguagesInfo);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).SetOfficeDisabledLanguages(officeId, productLanguagesInfo);
				}
			}
		}

		/// <summary>
		/// usersList and documentsList are passed by ref to each attempt. The retry receives them
		/// as the variables stand after the failed call, and whatever the succeeding attempt leaves
		/// in them is what the caller sees.
		/// </summary>
		public bool CheckOfficeDisabledLanguages(string officeId, ProductLanguagesInfo newProductLanguagesInfo, ref System.Collections.Hashtable usersList, ref System.Collections.Hashtable documentsList)
		{
			try
			{
				return (pfGetProxy(false).CheckOfficeDisabledLanguages(officeId, newProductLanguagesInfo, ref usersList, ref documentsList));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).CheckOfficeDisabledLanguages(officeId, newProductLanguagesInfo, ref usersList, ref documentsList));
				}
			}
		}

		/// <summary>
		/// All four strings travel unchanged; the proxy gives typeOfEntity and opOfEntity no
		/// meaning of its own.
		/// </summary>
		public void CheckAndWriteEditedEntity(string idStudio, string idEntity, string typeOfEntity, string opOfEntity)
		{
			try
			{
				pfGetProxy(false).CheckAndWriteEditedEntity(idStudio, idEntity, typeOfEntity, opOfEntity);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).CheckAndWriteEditedEntity(idStudio, idEntity, typeOfEntity, opOfEntity);
				}
			}
		}

		/// <summary>
		/// The int comes solely from the service; the proxy neither computes nor adjusts it.
		/// </summary>
		public int FixEncodingWrongChars()
		{
			try
			{
				return (pfGetProxy(false).FixEncodingWrongChars());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).FixEncodingWrongChars());
				}
			}
		}

		/// <summary>
		/// Pairs with FixEncodingWrongChars only through the service; the proxy keeps no log text
		/// between the two calls.
		/// </summary>
		public string GetCharFixLog()
		{
			try
			{
				return (pfGetProxy(false).GetCharFixLog());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetCharFixLog());
				}
			}
		}

		/// <summary>
		/// idStudio is forwarded as is and the count-like int is the service's own result.
		/// </summary>
		public int GetEditedOrDeletedProfiles(string idStudio)
		{
			try
			{
				return (pfGetProxy(false).GetEditedOrDeletedProfiles(idStudio));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetEditedOrDeletedProfiles(idStudio));
				}
			}
		}

		/// <summary>
		/// The int result comes from the service unchanged; how it encodes the comparison is
		/// decided there, not in this proxy.
		/// </summary>
		public int CompareSPVersionOnServer(string versionToCompare)
		{
			try
			{
				return (pfGetProxy(false).CompareSPVersionOnServer(versionToCompare));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).CompareSPVersionOnServer(versionToCompare));
				}
			}
		}

		/// <summary>
		/// The SystemInfo object returned describes whatever the succeeding attempt's channel
		/// reports.
		/// </summary>
		public SystemInfo GetServerSystemInfo()
		{
			try
			{
				return (pfGetProxy(false).GetServerSystemInfo());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetServerSystemInfo());
				}
			}
		}
		/// <summary>
		/// keyName and attributeName are always sent together; the proxy has no cache, so each call
		/// reaches the service.
		/// </summary>
		public string GetServerParameter(string keyName, string attributeName)
		{
			try
			{
				return (pfGetProxy(false).GetServerParameter(keyName, attributeName));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetServerParameter(keyName, attributeName));
				}
			}
		}
		/// <summary>
		/// A false result is a normal return, not an exception, so it is handed back to the caller
		/// without a retry.
		/// </summary>
		public bool SetServerParameter(string keyName, string attributeName, string serverValue)
		{
			try
			{
				return (pfGetProxy(false).SetServerParameter(keyName, attributeName, serverValue));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).SetServerParameter(keyName, attributeName, serverValue));
				}
			}
		}
		/// <summary>
		/// The Hashtable is returned as the channel delivers it.
		/// </summary>
		public Hashtable GetAllProductsVersions()
		{
			try
			{
				return (pfGetProxy(false).GetAllProductsVersions());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetAllProductsVersions());
				}
			}
		}
		/// <summary>
		/// Takes no arguments; both attempts issue the same bare request.
		/// </summary>
		public void DeleteObsoleti()
		{
			try
			{
				pfGetProxy(false).DeleteObsoleti();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).DeleteObsoleti();
				}
			}
		}
		/// <summary>
		/// Sends pIn on each attempt and returns the service's string; the proxy does not compare
		/// the reply with pIn.
		/// </summary>
		public string Ping(string pIn)
		{
			try
			{
				return (pfGetProxy(false).Ping(pIn));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).Ping(pIn));
				}
			}
		}
		/// <summary>
		/// The out lists are assigned by whichever attempt completes. If both attempts throw, the
		/// exception propagates and the caller never reaches code that would read them.
		/// </summary>
		public void GetDupPathConfInfo(int pAnno, out System.Collections.ArrayList pListOfOnlineConfigurationInfo, out System.Collections.ArrayList pListOfDupConfigurationInfo)
		{
			try
			{
				pfGetProxy(false).GetDupPathConfInfo(pAnno, out pListOfOnlineConfigurationInfo, out pListOfDupConfigurationInfo);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).GetDupPathConfInfo(pAnno, out pListOfOnlineConfigurationInfo, out pListOfDupConfigurationInfo);
				}
			}
		}
		/// <summary>
		/// pTrademark is forwarded on both attempts; any files touched are on the service side, not
		/// local.
		/// </summary>
		public void RemoveExportFiles(string pTrademark)
		{
			try
			{
				pfGetProxy(false).RemoveExportFiles(pTrademark);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).RemoveExportFiles(pTrademark);
				}
			}
		}
		/// <summary>
		/// The returned string comes from the service; the proxy does not open or check it.
		/// </summary>
		public string GetZippedLogFiles()
		{
			try
			{
				return (pfGetProxy(false).GetZippedLogFiles());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetZippedLogFiles());
				}
			}
		}
		/// <summary>
		/// Both arguments are forwarded unchanged; the bool and the directory string are
		/// interpreted only by the service.
		/// </summary>
		public string GetZippedLogFilesLight(bool isPdlOnServer, string pclientsupportlightdirectory)
		{
			try
			{
				return (pfGetProxy(false).GetZippedLogFilesLight(isPdlOnServer, pclientsupportlightdirectory));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetZippedLogFilesLight(isPdlOnServer, pclientsupportlightdirectory));
				}
			}
		}
		/// <summary>
		/// A CommunicationException on the first attempt does not prove the service ignored it, so
		/// the resend can reach the service a second time with the same thirteen arguments and the
		/// same _bpspGUID.
		/// </summary>
		public int WriteTempiAdempimenti(string _bpspGUID, long ticksRilevazione, string _idTrademark, string _idStudio, string _idOperatore, string _operationType, string _customerID, string _serviceID, string _operationGroup, string _terminalID, string _windowsMachine, string _windowsUser, bool _onlineMode)
		{
			try
			{
				return (pfGetProxy(false).WriteTempiAdempimenti(_bpspGUID, ticksRilevazione, _idTrademark, _idStudio, _idOperatore, _operationType, _customerID, _serviceID, _operationGroup, _terminalID, _windowsMachine, _windowsUser, _onlineMode));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).WriteTempiAdempimenti(_bpspGUID, ticksRilevazione, _idTrademark, _idStudio, _idOperatore, _operationType, _customerID, _serviceID, _operationGroup, _terminalID, _windowsMachine, _windowsUser, _onlineMode));
				}
			}
		}
		/// <summary>
		/// Same as WriteTempiAdempimenti with _pathSis inserted before _onlineMode. All fourteen
		/// arguments except ticksRilevazione and _onlineMode are strings, so swapping two of them
		/// would still compile; keep the interface's order.
		/// </summary>
		public int WriteTempiAdempimenti2(string _bpspGUID, long ticksRilevazione, string _idTrademark, string _idStudio, string _idOperatore, string _operationType, string _customerID, string _serviceID, string _operationGroup, string _terminalID, string _windowsMachine, string _windowsUser, string _pathSis, bool _onlineMode)
		{
			try
			{
				return (pfGetProxy(false).WriteTempiAdempimenti2(_bpspGUID, ticksRilevazione, _idTrademark, _idStudio, _idOperatore, _operationType, _customerID, _serviceID, _operationGroup, _terminalID, _windowsMachine, _windowsUser, _pathSis, _onlineMode));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).WriteTempiAdempimenti2(_bpspGUID, ticksRilevazione, _idTrademark, _idStudio, _idOperatore, _operationType, _customerID, _serviceID, _operationGroup, _terminalID, _windowsMachine, _windowsUser, _pathSis, _onlineMode));
				}
			}
		}
		/// <summary>
		/// Takes no filter argument; whichever attempt reaches the service carries the same empty
		/// request.
		/// </summary>
		public void DeleteAllFromTempiAdempimenti()
		{

			try
			{
				pfGetProxy(false).DeleteAllFromTempiAdempimenti();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).DeleteAllFromTempiAdempimenti();
				}
			}
		}
		/// <summary>
		/// Both identifiers are forwarded and the string result is the service's, null included.
		/// </summary>
		public string GetAltIndexFromIdService(string pIdStudio, string pIdServizio)
		{
			try
			{
				return (pfGetProxy(false).GetAltIndexFromIdService(pIdStudio, pIdServizio));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetAltIndexFromIdService(pIdStudio, pIdServizio));
				}
			}
		}
		/// <summary>
		/// The same ArrayList of keys is handed to both attempts.
		/// </summary>
		public void SetStatoTempiAdempimenti(string pIdStudio, ArrayList pTempiAdempimentiKey)
		{
			try
			{
				pfGetProxy(false).SetStatoTempiAdempimenti(pIdStudio, pTempiAdempimentiKey);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).SetStatoTempiAdempimenti(pIdStudio, pTempiAdempimentiKey);
				}
			}
		}
		/// <summary>
		/// No arguments and no result; success is only the absence of an exception after at most
		/// two attempts.
		/// </summary>
		public void UpdateMenuFromClientRequest()
		{
			try
			{
				pfGetProxy(false).UpdateMenuFromClientRequest();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).UpdateMenuFromClientRequest();
				}
			}
		}
		/// <summary>
		/// pSpeedTestType and pElementNum are passed through unchecked; a zero or negative value
		/// goes to the service as given.
		/// </summary>
		public void TestSpeedServer(int pSpeedTestType, int pElementNum)
		{
			try
			{
				pfGetProxy(false).TestSpeedServer(pSpeedTestType, pElementNum);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).TestSpeedServer(pSpeedTestType, pElementNum);
				}
			}
		}
		/// <summary>
		/// pAnno is a short and the DataTable comes from the succeeding attempt; the proxy does not
		/// filter its rows.
		/// </summary>
		public DataTable GetOperatoriTrusted(UserSessionServer pSession, short pAnno)
		{
			try
			{
				return (pfGetProxy(false).GetOperatoriTrusted(pSession, pAnno));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetOperatoriTrusted(pSession, pAnno));
				}
			}
		}
		/// <summary>
		/// The bool and the out file name both come from the same attempt, so they always describe
		/// one service reply.
		/// </summary>
		public bool IsServerSPUpdating(out string sFileInUso)
		{
			try
			{
				return (pfGetProxy(false).IsServerSPUpdating(out sFileInUso));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).IsServerSPUpdating(out sFileInUso));
				}
			}
		}
		/// <summary>
		/// Same shape as IsServerSPUpdating: result and out value belong to the attempt that
		/// succeeded.
		/// </summary>
		public bool IsServerUpdating(out string sFileInUso)
		{
			try
			{
				return (pfGetProxy(false).IsServerUpdating(out sFileInUso));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).IsServerUpdating(out sFileInUso));
				}
			}
		}
		/// <summary>
		/// A false answer is returned as is; only a failure to complete the call leads to the
		/// retry.
		/// </summary>
		public bool IsServerBlank()
		{
			try
			{
				return (pfGetProxy(false).IsServerBlank());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).IsServerBlank());
				}
			}
		}
		/// <summary>
		/// Like IsServerBlank, the bool is the service's and is never replaced by a default when a
		/// call fails.
		/// </summary>
		public bool IsDatabaseBlank()
		{
			try
			{
				return (pfGetProxy(false).IsDatabaseBlank());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).IsDatabaseBlank());
				}
			}
		}
		/// <summary>
		/// A false result means the service answered; an unreachable service instead raises a
		/// CommunicationException, which gets one retry before reaching the caller.
		/// </summary>
		public bool CheckDBConnect()
		{
			try
			{
				return (pfGetProxy(false).CheckDBConnect());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).CheckDBConnect());
				}
			}
		}
		/// <summary>
		/// Void operation retried once on a CommunicationException, like the others.
		/// </summary>
		public void CopyManualiProcedure()
		{
			try
			{
				pfGetProxy(false).CopyManualiProcedure();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).CopyManualiProcedure();
				}
			}
		}
		/// <summary>
		/// Returns a System.Version object from the service; comparison with other versions is left
		/// to the caller.
		/// </summary>
		public Version GetProductMainVersion()
		{
			try
			{
				return (pfGetProxy(false).GetProductMainVersion());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetProductMainVersion());
				}
			}
		}
		/// <summary>
		/// String form of the same information as GetProductMainVersion, fetched by a separate
		/// round trip rather than derived here.
		/// </summary>
		public string GetProductMainVersionAsString()
		{
			try
			{
				return (pfGetProxy(false).GetProductMainVersionAsString());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetProductMainVersionAsString());
				}
			}
		}

		/// <summary>
		/// The request object is sent unchanged on both attempts.
		/// </summary>
		public void SetProductActiveLanguagesInfo(SetProductActiveLanguagesInfoRequest setProductActiveLanguagesInfoRequest)
		{
			try
			{
				pfGetProxy(false).SetProductActiveLanguagesInfo(setProductActiveLanguagesInfoRequest);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).SetProductActiveLanguagesInfo(setProductActiveLanguagesInfoRequest);
				}
			}
		}

		/// <summary>
		/// The languages info is built by the service; the proxy only relays it.
		/// </summary>
		public AvailableCountryLanguagesInfo GetAvailableCountryLanguagesInfo()
		{
			try
			{
				return (pfGetProxy(false).GetAvailableCountryLanguagesInfo());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetAvailableCountryLanguagesInfo());
				}
			}
		}

		/// <summary>
		/// Parameterless overload; the pIdStudio overload below follows the same two-attempt path.
		/// </summary>
		public ProductLanguagesInfo GetProductActiveLanguagesInfo()
		{
			try
			{
				return (pfGetProxy(false).GetProductActiveLanguagesInfo());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetProductActiveLanguagesInfo());
				}
			}
		}

		/// <summary>
		/// The culture string is returned as the service gives it; no fallback culture is applied
		/// here.
		/// </summary>
		public string GetDefaultCulture()
		{
			try
			{
				return (pfGetProxy(false).GetDefaultCulture());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetDefaultCulture());
				}
			}
		}

		/// <summary>
		/// Overload scoped by pIdStudio, forwarded unchanged to both attempts.
		/// </summary>
		public ProductLanguagesInfo GetProductActiveLanguagesInfo(string pIdStudio)
		{
			try
			{
				return (pfGetProxy(false).GetProductActiveLanguagesInfo(pIdStudio));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetProductActiveLanguagesInfo(pIdStudio));
				}
			}
		}

		#region ISystemServices Member
		/// <summary>
		/// The build version string comes solely from the service.
		/// </summary>
		public string GetProductBuildVersion()
		{
			try
			{
				return (pfGetProxy(false).GetProductBuildVersion());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetProductBuildVersion());
				}
			}
		}

		/// <summary>
		/// The Hashtable of tool versions is returned without inspection.
		/// </summary>
		public System.Collections.Hashtable GetProductToolsVersion()
		{
			try
			{
				return (pfGetProxy(false).GetProductToolsVersion());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetProductToolsVersion());
				}
			}
		}
		#endregion

		#region IPluginManagement Member

		/// <summary>
		/// The name string is whatever the succeeding attempt's channel returns.
		/// </summary>
		public string GetManifestIntegrationName()
		{
			try
			{
				return (pfGetProxy(false).GetManifestIntegrationName());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetManifestIntegrationName());
				}
			}
		}
		/// <summary>
		/// The request object is sent as is; installation work, if any, happens on the service
		/// side.
		/// </summary>
		public void DeployAndInstallJaldarelProductPlugin(DeployAndInstallPluginRequest pDeployAndInstallPluginRequest)
		{
			try
			{
				pfGetProxy(false).DeployAndInstallJaldarelProductPlugin(pDeployAndInstallPluginRequest);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).DeployAndInstallJaldarelProductPlugin(pDeployAndInstallPluginRequest);
				}
			}
		}
		/// <summary>
		/// Request in, response out; the proxy adds nothing to either.
		/// </summary>
		public JaldarelProductDiscoveryResponse DoJaldarelProductDiscovery(JaldarelProductDiscoveryRequest pJaldarelProductDiscoveryRequest)
		{
			try
			{
				return (pfGetProxy(false).DoJaldarelProductDiscovery(pJaldarelProductDiscoveryRequest));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).DoJaldarelProductDiscovery(pJaldarelProductDiscoveryRequest));
				}
			}
		}
		public JaldarelProductGetStudiosInfoResponse GetJaldarelProductStudiosInfo(JaldarelProductGetStudiosInfoRequest pJaldarelProductGetStudiosInfoRequest)
		{
			try
			{
				// The channel is typed ISystemServices, so the cast makes the compiler bind to the
				// IPluginManagement member of this name; at run time it succeeds only if the
				// channel object implements that interface.
				return (((IPluginManagement)(pfGetProxy(false))).GetJaldarelProductStudiosInfo(pJaldarelProductGetStudiosInfoRequest));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (((IPluginManagement)(pfGetProxy(true))).GetJaldarelProductStudiosInfo(pJaldarelProductGetStudiosInfoRequest));
				}
			}
		}

		public SyncronizationData GetJaldarelProductStudiosInfo()
		{
			try
			{
				// Parameterless overload; the cast again selects the IPluginManagement member,
				// here the one returning SyncronizationData.
				return (((IPluginManagement)(pfGetProxy(false))).GetJaldarelProductStudiosInfo());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (((IPluginManagement)(pfGetProxy(true))).GetJaldarelProductStudiosInfo());
				}
			}
		}

		/// <summary>
		/// The ArrayList comes from the service without copying or filtering by the proxy.
		/// </summary>
		public ArrayList GetJaldarelProductsList()
		{
			try
			{
				return (pfGetProxy(false).GetJaldarelProductsList());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetJaldarelProductsList());
				}
			}
		}
		/// <summary>
		/// pAddProfilesInfoToSyncronizationData is sent with the same value on both attempts, and
		/// the response is the one built by the attempt that succeeds.
		/// </summary>
		public SyncAllFromJaldarelIntegrationResponse SyncAllFromJaldarelIntegration(SyncronizationData pSyncronizationData, bool pAddProfilesInfoToSyncronizationData)
		{
			try
			{
				return (pfGetProxy(false).SyncAllFromJaldarelIntegration(pSyncronizationData, pAddProfilesInfoToSyncronizationData));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).SyncAllFromJaldarelIntegration(pSyncronizationData, pAddProfilesInfoToSyncronizationData));
				}
			}
		}

		/// <summary>
		/// No arguments; retried once on a CommunicationException.
		/// </summary>
		public void RemoveRegisteredPluginManifest()
		{
			try
			{
				pfGetProxy(false).RemoveRegisteredPluginManifest();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).RemoveRegisteredPluginManifest();
				}
			}
		}
		#endregion

		#region IServerManifestInfo Member

		/// <summary>
		/// The path argument is forwarded unchanged and the machine name is resolved by the
		/// service.
		/// </summary>
		public string GetMachineNameOfArchiveFileSystem(string pPathOfCobolArchives)
		{
			try
			{
				return (pfGetProxy(false).GetMachineNameOfArchiveFileSystem(pPathOfCobolArchives));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetMachineNameOfArchiveFileSystem(pPathOfCobolArchives));
				}
			}
		}

		/// <summary>
		/// The manifest string is returned as received.
		/// </summary>
		public string GetDSManifest()
		{
			try
			{
				return (pfGetProxy(false).GetDSManifest());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetDSManifest());
				}
			}
		}

		/// <summary>
		/// The comparison outcome is computed by the service; this proxy only relays it.
		/// </summary>
		public CompareManifestsResponse GetServerComparisonOutCome()
		{
			try
			{
				return (pfGetProxy(false).GetServerComparisonOutCome());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetServerComparisonOutCome());
				}
			}
		}
		#endregion

		#region IServerPathInfo Member

		/// <summary>
		/// Server name string from the service, null included.
		/// </summary>
		public string GetBpointServerName()
		{
			try
			{
				return (pfGetProxy(false).GetBpointServerName());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetBpointServerName());
				}
			}
		}

		/// <summary>
		/// The configuration string is relayed without parsing.
		/// </summary>
		public string GetSaasConfig()
		{
			try
			{
				return (pfGetProxy(false).GetSaasConfig());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetSaasConfig());
				}
			}
		}

		/// <summary>
		/// Server name string from the service, returned unchanged.
		/// </summary>
		public string GetCobolServerName()
		{
			try
			{
				return (pfGetProxy(false).GetCobolServerName());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetCobolServerName());
				}
			}
		}

		/// <summary>
		/// The PathCodes value is forwarded as given; an undefined enum value is not caught here.
		/// </summary>
		public string GetServerPath(PathCodes pPathCode)
		{
			try
			{
				return (pfGetProxy(false).GetServerPath(pPathCode));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetServerPath(pPathCode));
				}
			}
		}

		public string GetCobolInstDirAsUnc()
		{
			try
			{
				// The cast makes the compiler bind to IServerPathInfo's member of this name, as
				// with the IPluginManagement casts above.
				return (((IServerPathInfo)(pfGetProxy(false))).GetCobolInstDirAsUnc());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (((IServerPathInfo)(pfGetProxy(true))).GetCobolInstDirAsUnc());
				}
			}
		}

		public string GetCobolInstDirAsUnc(bool pReturnOnlyIfDSServerAndCobolServerAreDifferent)
		{
			try
			{
				// Overload with a bool flag; the same IServerPathInfo cast chooses the member, and
				// the flag is passed unchanged to both attempts.
				return (((IServerPathInfo)(pfGetProxy(false))).GetCobolInstDirAsUnc(pReturnOnlyIfDSServerAndCobolServerAreDifferent));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (((IServerPathInfo)(pfGetProxy(true))).GetCobolInstDirAsUnc(pReturnOnlyIfDSServerAndCobolServerAreDifferent));
				}
			}
		}

		/// <summary>
		/// The OperatingSystemFamily value comes from the service.
		/// </summary>
		public OperatingSystemFamily GetBPointServerOperatingSystem()
		{
			try
			{
				return (pfGetProxy(false).GetBPointServerOperatingSystem());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetBPointServerOperatingSystem());
				}
			}
		}

		/// <summary>
		/// Same relay as GetBPointServerOperatingSystem for the other server.
		/// </summary>
		public OperatingSystemFamily GetCobolServerOperatingSystem()
		{
			try
			{
				return (pfGetProxy(false).GetCobolServerOperatingSystem());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetCobolServerOperatingSystem());
				}
			}
		}

		/// <summary>
		/// Version string from the service, returned unchanged.
		/// </summary>
		public string GetMonoVer()
		{
			try
			{
				return (pfGetProxy(false).GetMonoVer());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetMonoVer());
				}
			}
		}

		/// <summary>
		/// No arguments; any file handling happens on the service side.
		/// </summary>
		public void CancellaFile()
		{
			try
			{
				pfGetProxy(false).CancellaFile();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).CancellaFile();
				}
			}
		}

		#endregion

		#region ISystemServices_wcfproxy Member (just a wrapper around ISystemServices)
		#region test di nuovo paradigma per download con dividi e digest
		/// <summary>
		/// Result type comes from the service unchanged.
		/// </summary>
		public DownLoadToClientForTest RequirementCheckDS()
		{
			try
			{
				return (pfGetProxy(false).RequirementCheckDS());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).RequirementCheckDS());
				}
			}
		}

		/// <summary>
		/// The parameter shares its type's name; inside the method the identifier refers to the
		/// parameter, which both attempts send unchanged.
		/// </summary>
		public DownLoadToClientResponse2 DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest DownLoadRequest)
		{

			try
			{
				return (pfGetProxy(false).DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest));
				}
			}
		}

		/// <summary>
		/// Same pattern as the previous download method, with the same parameter naming.
		/// </summary>
		public DownLoadToClientResponse2 DownloadDSComponentsToClient2(DownLoadRequest DownLoadRequest)
		{

			try
			{
				return (pfGetProxy(false).DownloadDSComponentsToClient2(DownLoadRequest));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).DownloadDSComponentsToClient2(DownLoadRequest));
				}
			}
		}

		/// <summary>
		/// Each chunk is its own call, so a CommunicationException retries only the current chunk
		/// request, not the whole download.
		/// </summary>
		public NextChunkResponse GetNextChunk(NextChunkRequest NextChunkRequest)
		{
			try
			{
				return (pfGetProxy(false).GetNextChunk(NextChunkRequest));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetNextChunk(NextChunkRequest));
				}
			}
		}
		#endregion

		#region ExportDataBase
		/// <summary>
		/// All three out values and the bool come from the same attempt, so age, pSoglia and
		/// sFileInUso always belong to one reply.
		/// </summary>
		public bool IsExportProcedureRunning(out double age, out double pSoglia, out string sFileInUso)
		{
			try
			{
				return (pfGetProxy(false).IsExportProcedureRunning(out age, out pSoglia, out sFileInUso));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).IsExportProcedureRunning(out age, out pSoglia, out sFileInUso));
				}
			}
		}


		/// <summary>
		/// Reads a flag the service holds for pSession; the proxy keeps no copy.
		/// </summary>
		public bool GetExportDataBaseRequested(UserSessionServer pSession)
		{
			try
			{
				return (pfGetProxy(false).GetExportDataBaseRequested(pSession));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetExportDataBaseRequested(pSession));
				}
			}
		}


		/// <summary>
		/// Writes the flag read by GetExportDataBaseRequested; pValue goes unchanged to both
		/// attempts.
		/// </summary>
		public void SetExportDataBaseRequested(UserSessionServer pSession, bool pValue)
		{
			try
			{
				pfGetProxy(false).SetExportDataBaseRequested(pSession, pValue);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).SetExportDataBaseRequested(pSession, pValue);
				}
			}
		}
		#endregion

		#region DuplicaAmbiente
		/// <summary>
		/// pAnno is forwarded as a short; the proxy does not range-check it.
		/// </summary>
		public void DuplicaAmbiente(short pAnno)
		{
			try
			{
				pfGetProxy(false).DuplicaAmbiente(pAnno);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).DuplicaAmbiente(pAnno);
				}
			}
		}

		/// <summary>
		/// pAnno and the path list are forwarded together on both attempts.
		/// </summary>
		public void RipristinaAmbiente(short pAnno, DupPathInfoList pListofDupPathInfo)
		{
			try
			{
				pfGetProxy(false).RipristinaAmbiente(pAnno, pListofDupPathInfo);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).RipristinaAmbiente(pAnno, pListofDupPathInfo);
				}
			}
		}
		#endregion

		/// <summary>
		/// The same parameters array reference is sent on both attempts, and the string result
		/// comes from the succeeding one.
		/// </summary>
		public string DllRunPrg(string studioid, string trade, string[] parameters)
		{
			try
			{
				return (pfGetProxy(false).DllRunPrg(studioid, trade, parameters));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).DllRunPrg(studioid, trade, parameters));
				}
			}

		}

		/// <summary>
		/// pPathSys is forwarded as given.
		/// </summary>
		public void WriteConfFileInfoToCobolServer(string pPathSys)
		{
			try
			{
				pfGetProxy(false).WriteConfFileInfoToCobolServer(pPathSys);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).WriteConfFileInfoToCobolServer(pPathSys);
				}
			}
		}

		/// <summary>
		/// The manifest content string is relayed without parsing.
		/// </summary>
		public string GetPluggedMachineCGManifestContent()
		{
			try
			{
				return (pfGetProxy(false).GetPluggedMachineCGManifestContent());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetPluggedMachineCGManifestContent());
				}
			}
		}

		/// <summary>
		/// A normal return means the service raised nothing; a refusal reported as a FaultException
		/// is a CommunicationException and so is sent once more before reaching the caller.
		/// </summary>
		public void CheckCanInstallDSReleaseOrFix(string pFileName)
		{
			try
			{
				pfGetProxy(false).CheckCanInstallDSReleaseOrFix(pFileName);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).CheckCanInstallDSReleaseOrFix(pFileName);
				}
			}
		}

		/// <summary>
		/// Its LivePatchType result is the type that ExecutePostOpenLivePatchActions accepts; the
		/// proxy itself does not chain the two calls.
		/// </summary>
		public LivePatchType OpenLivePatch(string pFileName, ProductUpdateParameters lProductUpdateParameters)
		{
			try
			{
				return (pfGetProxy(false).OpenLivePatch(pFileName, lProductUpdateParameters));
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).OpenLivePatch(pFileName, lProductUpdateParameters));
				}
			}
		}

		/// <summary>
		/// Both arguments are forwarded unchanged; the proxy keeps nothing from OpenLivePatch.
		/// </summary>
		public void ExecutePostOpenLivePatchActions(LivePatchType pLivePatchType, LivePatchUpdateExInfo pLivePatchUpdateExInfo)
		{
			try
			{
				pfGetProxy(false).ExecutePostOpenLivePatchActions(pLivePatchType, pLivePatchUpdateExInfo);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).ExecutePostOpenLivePatchActions(pLivePatchType, pLivePatchUpdateExInfo);
				}
			}
		}

		/// <summary>
		/// The outcome object is read from the service on each call; nothing is cached here.
		/// </summary>
		public MakeConvOutCome GetLastMakeConvForLivePatchOutCome()
		{
			try
			{
				return (pfGetProxy(false).GetLastMakeConvForLivePatchOutCome());
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					return (pfGetProxy(true).GetLastMakeConvForLivePatchOutCome());
				}
			}
		}

		/// <summary>
		/// No arguments; the work happens remotely and success is the absence of an exception.
		/// </summary>
		public void RunRemoteMakeConv()
		{
			try
			{
				pfGetProxy(false).RunRemoteMakeConv();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).RunRemoteMakeConv();
				}
			}
		}
		/// <summary>
		/// Execute remotly MakeConv with additional paramter MODULI.COM
		/// </summary>
		/// <param name="addParams">comma separated additional String</param>
		public void RunRemoteMakeConvParam(string addParams)
		{
			try
			{
				// addParams is forwarded as one string; the proxy does not split it on commas.
				pfGetProxy(false).RunRemoteMakeConvParam(addParams);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).RunRemoteMakeConvParam(addParams);
				}
			}
		}

		/// <summary>
		/// Both out lists are filled by the attempt that completes; if both attempts fail, the
		/// exception propagates before the caller can read them.
		/// </summary>
		public void GetRunningSessionsOnServer(out System.Collections.ArrayList pdesktopSessions, out System.Collections.ArrayList pWgimpo3SessionsSessions)
		{
			try
			{
				pfGetProxy(false).GetRunningSessionsOnServer(out pdesktopSessions, out pWgimpo3SessionsSessions);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext lTraceContext = new TraceContext())
				{
					lTraceContext.TraceError(ex, TraceEventType.Warning);
					pfGetProxy(true).GetRunningSessionsOnServer(out pdesktopSessions, out pWgimpo3SessionsSessions);
				}
			}
		}
		#endregion
	}
}
