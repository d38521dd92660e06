/*
 * Forwards calls for the system-services, plugin, manifest, path, integration and update contracts
 * to a remote WCF channel obtained from ChannelCache. The constructor stores the server, port,
 * base address, security parameters and a callback object. On every attempt, pfGetProxy hands
 * those same five values to ChannelCache.SmartCreateChannel, so the class itself holds no channel.
 * Each interface method first makes the call with the discard flag false. On a
 * CommunicationException it traces the exception as a warning and repeats the identical call once
 * with the flag true. The result, the out values or the exception from that second attempt go
 * straight back to the caller.
 */
using System;
using System.Collections;
using System.ServiceModel;
using System.Diagnostics;
using System.Data;

using VALLAREX.Cosmo.Interop;
using VALLAREX.DataAccess.Globalization;
using VALLAREX.Utils;
using VALLAREX.Utils.Computer;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
	#region class ISystemServices_wcfproxy


	/// <summary>
	/// pfGetProxy returns ISystemServices, and every method here is invoked on that result,
	/// including the members grouped under the other five interfaces. ISystemServices must
	/// therefore itself expose all of these members. The extra interfaces let callers hold this one
	/// proxy under a narrower type.
	/// </summary>
	public class ISystemServices_wcfproxy :
		ISystemServices
		, IPluginManagement
		, IServerManifestInfo
		, IServerPathInfo
		, IJaldarelIntegrationRelatedServices
		, ISWUpdate
	{
	/// <summary>
	/// The five fields are assigned only in the constructor and are never reassigned. They reach
	/// ChannelCache unchanged on every attempt, so pointing at another endpoint means building a
	/// new instance.
	/// </summary>
	private string mServer;
	private string mport;
	private string mwcfbaseaddress;
	private SecurityParameters mwcfSecurityParameters;
	/// <summary>
	/// Declared as a plain object and never read by this class except as the fifth argument passed
	/// to SmartCreateChannel.
	/// </summary>
	private object mCallBack;
	#region contructors


	/// <summary>
	/// Stores the arguments exactly as given and opens nothing. A null or empty value is kept as is
	/// and only reaches ChannelCache when the first service method calls pfGetProxy.
	/// </summary>
	public ISystemServices_wcfproxy(
		string pServer,
		string pport,
		string pwcfbaseaddress,
		SecurityParameters pSecurityParameters ,
		Object pCallBack
		)
	{
		this.mServer = pServer;
		this.mport = pport;
		this.mwcfbaseaddress = pwcfbaseaddress;
		this.mwcfSecurityParameters = pSecurityParameters;
		this.mCallBack = pCallBack;
	}
	#endregion

	/// <summary>
	/// The only input that differs between attempts is the bool: false for the first call, true for
	/// the retry after a communication failure. No channel reference is kept in a field, so each
	/// attempt uses whatever ChannelCache returns for these values at that moment.
	/// </summary>
	private ISystemServices pfGetProxy( bool pDiscardCurrentInstance )
	{
		return ChannelCache.SmartCreateChannel<ISystemServices>(
			this.mServer,
			this.mport,
			this.mwcfbaseaddress,
			this.mwcfSecurityParameters,
			this.mCallBack,
			pDiscardCurrentInstance
			);
	}
#region  ISystemServices Members


	/// <summary>
	/// All methods below share this two-attempt shape. If the first call throws a
	/// CommunicationException, including a FaultException, which derives from it, the exception is
	/// traced and the call is made once more. If the second call also throws, that exception
	/// reaches the caller and is not traced here.
	/// </summary>
	public
	void
		ImportDataBaseProcedure()
	{
		// Exceptions that do not derive from CommunicationException skip the catch and leave on
		// the first attempt with no retry. One example is TimeoutException, which in WCF is a
		// separate type.
		try
		{
			pfGetProxy(false).ImportDataBaseProcedure();
		}
		catch (CommunicationException cex)
		{
			// The retry runs inside the using block. The TraceContext therefore stays open until
			// the second call returns or throws, and is disposed in both cases.
			using (TraceContext tc = new TraceContext())
			{
				// Traced at Warning level because a retry follows. A failure of the retry itself
				// is not traced in this method.
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).ImportDataBaseProcedure();

			}
		}
		return;
	} // ImportDataBaseProcedure
	// ---------------------------------------------------------------
	public
		string
		ImportDataBaseProcedure( string pImportText )
	{
		// The text is sent unchanged on both attempts. In the retry path, the string returned is
		// the one from the second call.
		try
		{
			return pfGetProxy(false).ImportDataBaseProcedure( pImportText );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).ImportDataBaseProcedure( pImportText );
			}
		}
	} // ImportDataBaseProcedure
	// ---------------------------------------------------------------
	public
		void
		ExportDataBaseProcedure(
		UserSessionServer pSession,
		bool completeExport
		)
	{
		// The session and the bool are forwarded by position with no local validation. The same
		// session object is passed again if the first attempt fails.
		try
		{
			pfGetProxy(false).ExportDataBaseProcedure( pSession, completeExport );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).ExportDataBaseProcedure( pSession, completeExport );

			}
		}
		return;
	} // ExportDataBaseProcedure
	// ---------------------------------------------------------------
	public
		void
		SetFullControlServer( string pFQFileName )
	{
		// The file name goes out as given. No path check is made on this side, so a bad name only
		// shows up as whatever the service returns or throws.
		try
		{
			pfGetProxy(false).SetFullControlServer( pFQFileName );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).SetFullControlServer( pFQFileName );

			}
		}
		return;
	} // SetFullControlServer
	// ---------------------------------------------------------------
	public
		string
		GetDataBasePath()
	{
		// The returned string is passed through without inspection, so a null or empty answer
		// reaches the caller unchanged.
		try
		{
			return pfGetProxy(false).GetDataBasePath();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetDataBasePath();

			}
		}
	} // GetDataBasePath
	// ---------------------------------------------------------------
	public
		string
		GetDataBaseVersion()
	{
		try
		{
			return pfGetProxy(false).GetDataBaseVersion();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetDataBaseVersion();

			}
		}
	} // GetDataBaseVersion
	// ---------------------------------------------------------------
	public
		IDictionary
		GetDataBaseConfig()
	{
		// The dictionary comes back from the channel as is. Its keys and value types are set by
		// the service contract and are not checked here.
		try
		{
			return pfGetProxy(false).GetDataBaseConfig();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetDataBaseConfig();

			}
		}
	} // GetDataBaseConfig
	// ---------------------------------------------------------------
	public
		string
		ExportCassaBanca( string pIdStudio, ArrayList pCassaBanca )
	{
		// The ArrayList is handed to the channel untouched. Its elements must be types the service
		// contract can serialize.
		try
		{
			return pfGetProxy(false).ExportCassaBanca( pIdStudio, pCassaBanca );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).ExportCassaBanca( pIdStudio, pCassaBanca );

			}
		}
	} // ExportCassaBanca
	// ---------------------------------------------------------------
	public
		void
		PutAllInitDataFoundInProvidedDirectoryIntoDatabase(
		PutAllInitDataIntoDatabaseRequest pPutAllInitDataIntoDatabaseRequest
		)
	{
		// A single request object carries all the inputs, and the same object is sent again on the
		// retry.
		try
		{
			pfGetProxy(false).PutAllInitDataFoundInProvidedDirectoryIntoDatabase(
				pPutAllInitDataIntoDatabaseRequest
				);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).PutAllInitDataFoundInProvidedDirectoryIntoDatabase(
					pPutAllInitDataIntoDatabaseRequest
					);
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public
		void
		SetOfficeDisabledLanguages( string officeId, ProductLanguagesInfo productLanguagesInfo )
	{
		try
		{
			pfGetProxy(false).SetOfficeDisabledLanguages( officeId, productLanguagesInfo );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).SetOfficeDisabledLanguages( officeId, productLanguagesInfo );
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public
		bool
		CheckOfficeDisabledLanguages( string officeId, ProductLanguagesInfo newProductLanguagesInfo, ref Hashtable usersList, ref Hashtable documentsList )
	{
		// usersList and documentsList are ref parameters, so the forwarded call can replace the
		// caller's variables. On the retry the same variables are passed again, so the second call
		// starts from whatever they hold after the failed first attempt.
		try
		{
			return pfGetProxy(false).CheckOfficeDisabledLanguages( officeId, newProductLanguagesInfo, ref usersList, ref documentsList );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).CheckOfficeDisabledLanguages( officeId, newProductLanguagesInfo, ref usersList, ref documentsList );
			}
		}
	}
	// ---------------------------------------------------------------
	public
		void
		CheckAndWriteEditedEntity( string idStudio, string idEntity, string typeOfEntity, string opOfEntity )
	{
		// The four strings appear in the same positional order in both calls. Reordering them in
		// one call but not the other would send different values on the retry.
		try
		{
			pfGetProxy(false).CheckAndWriteEditedEntity( idStudio, idEntity, typeOfEntity, opOfEntity );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).CheckAndWriteEditedEntity( idStudio, idEntity, typeOfEntity, opOfEntity );
			}
		}
		return;
	} // CheckAndWriteEditedEntity
	// ---------------------------------------------------------------
	public
		int
		FixEncodingWrongChars()
	{
		try
		{
			return pfGetProxy(false).FixEncodingWrongChars();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).FixEncodingWrongChars();
			}
		}
	} // FixEncodingWrongChars
	// ---------------------------------------------------------------
	public
		string
		GetCharFixLog()
	{
		// Each method is its own round trip. Calling FixEncodingWrongChars and then GetCharFixLog
		// means two separate calls, each able to fail and retry on its own.
		try
		{
			return pfGetProxy(false).GetCharFixLog();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetCharFixLog();
			}
		}
	} // GetCharFixLog
	// ---------------------------------------------------------------
	public
		int
		GetEditedOrDeletedProfiles( string idStudio )
	{
		try
		{
			return pfGetProxy(false).GetEditedOrDeletedProfiles( idStudio );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetEditedOrDeletedProfiles( idStudio );
			}
		}
	} // GetEditedOrDeletedProfiles
	// ---------------------------------------------------------------
	public
		int
		CompareSPVersionOnServer( string versionToCompare )
	{
		// The comparison itself runs remotely. This side forwards the version string and returns
		// the integer exactly as received.
		try
		{
			return pfGetProxy(false).CompareSPVersionOnServer( versionToCompare );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).CompareSPVersionOnServer( versionToCompare );
			}
		}
	}
	// ---------------------------------------------------------------
	public
		 SystemInfo
		 GetServerSystemInfo()
	{
		try
		{
			return pfGetProxy(false).GetServerSystemInfo();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetServerSystemInfo();
			}
		}
	} // GetServerSystemInfo
	// ---------------------------------------------------------------
	public
		string
		GetServerParameter( string keyName, string attributeName )
	{
		try
		{
			return pfGetProxy(false).GetServerParameter( keyName, attributeName );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetServerParameter( keyName, attributeName );
			}
		}
	} // GetServerParameter
	// ---------------------------------------------------------------
	public
		bool
		SetServerParameter( string keyName, string attributeName, string serverValue )
	{
		// A set followed by GetServerParameter costs two independent round trips, each with its
		// own possible retry. The bool returned here is the service's answer, unchanged.
		try
		{
			return pfGetProxy(false).SetServerParameter( keyName, attributeName, serverValue );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).SetServerParameter( keyName, attributeName, serverValue );
			}
		}
	} // SetServerParameter
	// ---------------------------------------------------------------
	public
		Hashtable
		GetAllProductsVersions()
	{
		try
		{
			return pfGetProxy(false).GetAllProductsVersions();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetAllProductsVersions();
			}
		}
	} // GetAllProductsVersions
	// ---------------------------------------------------------------
	public
		void
		DeleteObsoleti()
	{
		try
		{
			pfGetProxy(false).DeleteObsoleti();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).DeleteObsoleti();
			}
		}
		return;
	} // DeleteObsoleti
	// ---------------------------------------------------------------
	public
		string
		Ping( string pIn )
	{
		// The smallest round trip in this class: one string goes out and the service's string
		// comes back, under the same single-retry rule.
		try
		{
			return pfGetProxy(false).Ping( pIn );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).Ping( pIn );
			}
		}
	}
	// ---------------------------------------------------------------

	public
		void
		GetDupPathConfInfo( int pAnno, out ArrayList pListOfOnlineConfigurationInfo, out ArrayList pListOfDupConfigurationInfo )
	{
		// Both out lists are assigned only by the forwarded call. The method compiles because
		// every normal exit passes through one of the two calls. If both attempts throw, the
		// caller gets the exception and no lists.
		try
		{
			pfGetProxy(false).GetDupPathConfInfo( pAnno, out pListOfOnlineConfigurationInfo, out pListOfDupConfigurationInfo );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).GetDupPathConfInfo( pAnno, out pListOfOnlineConfigurationInfo, out pListOfDupConfigurationInfo );
			}
		}
	} // GetDupPathConfInfo
	// ---------------------------------------------------------------
	public
		void
		RemoveExportFiles( System.String pTrademark )
	{
		try
		{
			pfGetProxy(false).RemoveExportFiles( pTrademark );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).RemoveExportFiles( pTrademark );
			}
		}
	} // RemoveExportFiles
	// ---------------------------------------------------------------
	public String GetZippedLogFiles()
	{
		try
		{
			return pfGetProxy(false).GetZippedLogFiles();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetZippedLogFiles();
			}
		}
	} // GetZippedLogFiles

	public String GetZippedLogFilesLight(bool isPdlOnServer, string pclientsupportlightdirectory)
	{
		try
		{
			return pfGetProxy(false).GetZippedLogFilesLight(isPdlOnServer, pclientsupportlightdirectory);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetZippedLogFilesLight(isPdlOnServer, pclientsupportlightdirectory);
			}
		}
	} // GetZippedLogFilesLight
	// ---------------------------------------------------------------
	public int WriteTempiAdempimenti(
		string _bpspGUID,
		long ticksRilevazione,
		System.String _idTrademark,
		System.String _idStudio,
		System.String _idOperatore,
		System.String _operationType,
		System.String _customerID,
		System.String _serviceID,
		System.String _operationGroup,
		System.String _terminalID,
		System.String _windowsMachine,
		System.String _windowsUser,
		bool _onlineMode)
	{
		// All thirteen arguments are written out twice, once per attempt. When the signature
		// changes, both argument lists must be edited together so the two attempts send the same
		// data.
		try
		{
			return pfGetProxy(false).WriteTempiAdempimenti(
				_bpspGUID,
				ticksRilevazione,
				_idTrademark,
				_idStudio,
				_idOperatore,
				_operationType,
				_customerID,
				_serviceID,
				_operationGroup,
				_terminalID,
				_windowsMachine,
				_windowsUser,
				_onlineMode);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).WriteTempiAdempimenti(
				_bpspGUID,
				ticksRilevazione,
				_idTrademark,
				_idStudio,
				_idOperatore,
				_operationType,
				_customerID,
				_serviceID,
				_operationGroup,
				_terminalID,
				_windowsMachine,
				_windowsUser,
				_onlineMode);
			}
		}
	} // WriteTempiAdempimenti

	// ---------------------------------------------------------------
	public int WriteTempiAdempimenti2(
		string _bpspGUID,
		long ticksRilevazione,
		System.String _idTrademark,
		System.String _idStudio,
		System.String _idOperatore,
		System.String _operationType,
		System.String _customerID,
		System.String _serviceID,
		System.String _operationGroup,
		System.String _terminalID,
		System.String _windowsMachine,
		System.String _windowsUser,
		System.String _pathSis,
		bool _onlineMode)
	{

	// Identical to WriteTempiAdempimenti except for _pathSis, which is inserted just before
	// _onlineMode for fourteen arguments in all. Arguments are matched by position, so that slot
	// must stay aligned with the interface in both calls.
	try
		{
			return pfGetProxy(false).WriteTempiAdempimenti2(
				_bpspGUID,
				ticksRilevazione,
				_idTrademark,
				_idStudio,
				_idOperatore,
				_operationType,
				_customerID,
				_serviceID,
				_operationGroup,
				_terminalID,
				_windowsMachine,
				_windowsUser,
				_pathSis,
				_onlineMode);
		}
	catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).WriteTempiAdempimenti2(
				_bpspGUID,
				ticksRilevazione,
				_idTrademark,
				_idStudio,
				_idOperatore,
				_operationType,
				_customerID,
				_serviceID,
				_operationGroup,
				_terminalID,
				_windowsMachine,
				_windowsUser,
				_pathSis,
				_onlineMode);
			}
		}
	} // WriteTempiAdempimenti2
	// ---------------------------------------------------------------
	public void DeleteAllFromTempiAdempimenti()
	{
		try
		{
			pfGetProxy(false).DeleteAllFromTempiAdempimenti();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).DeleteAllFromTempiAdempimenti();
			}
		}
	}
	// ---------------------------------------------------------------
	public String GetAltIndexFromIdService(string pIdStudio, string pIdServizio)
	{
		try
		{
			return pfGetProxy(false).GetAltIndexFromIdService(pIdStudio, pIdServizio);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetAltIndexFromIdService(pIdStudio, pIdServizio);
			}
		}
	} // GetAltIndexFromIdService
	// ---------------------------------------------------------------
	public void SetStatoTempiAdempimenti(
		string pIdStudio,
		ArrayList pTempiAdempimentiKey)
	{
		// The keys travel as one ArrayList. An empty list is forwarded as is, and nothing here
		// decides what an empty list means.
		try
		{
			pfGetProxy(false).SetStatoTempiAdempimenti(
		pIdStudio,
		pTempiAdempimentiKey);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).SetStatoTempiAdempimenti(
				pIdStudio,
				pTempiAdempimentiKey);
			}
		}
	}
	// ---------------------------------------------------------------
	public void UpdateMenuFromClientRequest()
	{
		try
		{
			pfGetProxy(false).UpdateMenuFromClientRequest();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).UpdateMenuFromClientRequest();
			}
		}
	}

	// ---------------------------------------------------------------
	public void TestSpeedServer(int pSpeedTestType, int pElementNum)
	{
		// Neither integer is range-checked here. Any value, including zero or a negative one, is
		// sent to the service as given.
		try
		{
			pfGetProxy(false).TestSpeedServer(pSpeedTestType, pElementNum);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).TestSpeedServer(pSpeedTestType, pElementNum);
			}
		}
	}

	// ---------------------------------------------------------------
	public DataTable GetOperatoriTrusted(UserSessionServer pSession, short pAnno)
	{
		// pAnno is a short, so a caller holding a larger integer year must narrow it before
		// calling. The DataTable comes back exactly as the channel returns it.
		try
		{
			return pfGetProxy(false).GetOperatoriTrusted(pSession, pAnno);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetOperatoriTrusted(pSession, pAnno);
			}
		}
	}

	public bool IsServerSPUpdating(out String sFileInUso)
	{
		try
		{
			return pfGetProxy(false).IsServerSPUpdating(out sFileInUso);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				// sFileInUso is filled only by the forwarded call. When the retry succeeds, both
				// the bool and the file name come from the second attempt.
				return pfGetProxy(true).IsServerSPUpdating(out sFileInUso);
			}
		}
	}

	// ---------------------------------------------------------------
	public bool IsServerUpdating(out String sFileInUso)
	{
		// A different remote operation from IsServerSPUpdating. Checking both states costs two
		// separate round trips.
		try
		{
			return pfGetProxy(false).IsServerUpdating(out sFileInUso);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).IsServerUpdating(out sFileInUso);
			}
		}
	}

	// ---------------------------------------------------------------
	public bool IsServerBlank()
	{
		try
		{
			return pfGetProxy(false).IsServerBlank();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).IsServerBlank();
			}
		}
	}

	// ---------------------------------------------------------------
	public bool IsDatabaseBlank()
	{
		try
		{
			return pfGetProxy(false).IsDatabaseBlank();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).IsDatabaseBlank();
			}
		}
	}

	// ---------------------------------------------------------------
	public bool CheckDBConnect()
	{
		// Returns the service's bool. If the channel itself fails on both attempts, the caller
		// gets an exception rather than false, so both outcomes need handling.
		try
		{
			return pfGetProxy(false).CheckDBConnect();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).CheckDBConnect();
			}
		}
	}

	// ---------------------------------------------------------------
	public void CopyManualiProcedure()
	{
		try
		{
			pfGetProxy(false).CopyManualiProcedure();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).CopyManualiProcedure();
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public Version GetProductMainVersion()
	{
		try
		{
			return pfGetProxy(false).GetProductMainVersion();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetProductMainVersion();
			}
		}
	}

	// ---------------------------------------------------------------
	public string GetProductMainVersionAsString()
	{
		// The string form is fetched by its own call. This class neither derives it from
		// GetProductMainVersion's Version nor caches either value.
		try
		{
			return pfGetProxy(false).GetProductMainVersionAsString();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetProductMainVersionAsString();
			}
		}
	}

	// ---------------------------------------------------------------

	public void SetProductActiveLanguagesInfo(
		 SetProductActiveLanguagesInfoRequest setProductActiveLanguagesInfoRequest
		 )
	{
		try
		{
			pfGetProxy(false).SetProductActiveLanguagesInfo(
				setProductActiveLanguagesInfoRequest
				);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).SetProductActiveLanguagesInfo(
					setProductActiveLanguagesInfoRequest
					);
			}
		}
	}
	// ---------------------------------------------------------------
	public AvailableCountryLanguagesInfo GetAvailableCountryLanguagesInfo()
	{
		try
		{
			return pfGetProxy(false).GetAvailableCountryLanguagesInfo();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetAvailableCountryLanguagesInfo();
			}
		}
	}
	// ---------------------------------------------------------------
	public ProductLanguagesInfo GetProductActiveLanguagesInfo()
	{
		try
		{
			return pfGetProxy(false).GetProductActiveLanguagesInfo();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetProductActiveLanguagesInfo();
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetDefaultCulture()
	{
		try
		{
			return pfGetProxy(false).GetDefaultCulture();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetDefaultCulture();
			}
		}
	}
	// ---------------------------------------------------------------
	public ProductLanguagesInfo GetProductActiveLanguagesInfo(string pIdStudio)
	{
		// Chosen by overload resolution when a studio id is supplied. It forwards to the channel
		// overload with the same parameter and never falls back to the parameterless version.
		try
		{
			return pfGetProxy(false).GetProductActiveLanguagesInfo(pIdStudio);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetProductActiveLanguagesInfo(pIdStudio);
			}
		}
	}
	// ---------------------------------------------------------------
	#region IJaldarelIntegrationRelatedServices Members

	public string GetProductBuildVersion()
	{
		// This member sits in a region named after IJaldarelIntegrationRelatedServices inside the
		// ISystemServices region. Regions do not decide which interface a member implements; the
		// interface declarations do.
		try
		{
			return pfGetProxy(false).GetProductBuildVersion();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetProductBuildVersion();
			}
		}
	}
	#endregion

	// ---------------------------------------------------------------
	public Hashtable GetProductToolsVersion()
	{
		try
		{
			return pfGetProxy(false).GetProductToolsVersion();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetProductToolsVersion();
			}
		}
	}
#endregion
	/// ---------------------------------------------------------------
#region IPluginManagement Members

	public string GetManifestIntegrationName()
	{
		try
		{
			return pfGetProxy(false).GetManifestIntegrationName();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetManifestIntegrationName();
			}
		}
	}

	// ---------------------------------------------------------------
	public void DeployAndInstallJaldarelProductPlugin(
		 DeployAndInstallPluginRequest pDeployAndInstallPluginRequest
		 )
	{
		try
		{
			pfGetProxy(false).DeployAndInstallJaldarelProductPlugin(
				pDeployAndInstallPluginRequest
				);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).DeployAndInstallJaldarelProductPlugin(
					pDeployAndInstallPluginRequest
					);
			}
		}
	}
	// ---------------------------------------------------------------
	public JaldarelProductDiscoveryResponse DoJaldarelProductDiscovery(
		 JaldarelProductDiscoveryRequest pJaldarelProductDiscoveryRequest
		 )
	{
		try
		{
			return pfGetProxy(false).DoJaldarelProductDiscovery(
				pJaldarelProductDiscoveryRequest
				);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).DoJaldarelProductDiscovery(
					pJaldarelProductDiscoveryRequest
					);
			}
		}
	}
	// ---------------------------------------------------------------
	public JaldarelProductGetStudiosInfoResponse GetJaldarelProductStudiosInfo(
		 JaldarelProductGetStudiosInfoRequest pJaldarelProductGetStudiosInfoRequest
		 )
	{
		try
		{
			return pfGetProxy(false).GetJaldarelProductStudiosInfo(
				pJaldarelProductGetStudiosInfoRequest
				);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetJaldarelProductStudiosInfo(
					pJaldarelProductGetStudiosInfoRequest
					);
			}
		}
	}
	// ---------------------------------------------------------------
	public SyncronizationData GetJaldarelProductStudiosInfo()
	{
		// Shares its name with the request-based overload above but takes no arguments and returns
		// SyncronizationData. The compiler picks between the two by argument list alone.
		try
		{
			return pfGetProxy(false).GetJaldarelProductStudiosInfo();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetJaldarelProductStudiosInfo();
			}
		}
	}
	// ---------------------------------------------------------------
	public ArrayList GetJaldarelProductsList()
	{
		try
		{
			return pfGetProxy(false).GetJaldarelProductsList();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetJaldarelProductsList();
			}
		}
	}
	// ---------------------------------------------------------------
	public SyncAllFromJaldarelIntegrationResponse SyncAllFromJaldarelIntegration(
		 SyncronizationData pSyncronizationData,
		 bool pAddProfilesInfoToSyncronizationData
		 )
	{
		// The synchronization data and the bool are sent together on each attempt. The response
		// object is returned unchanged, and any checking of it is left to the caller.
		try
		{
			return pfGetProxy(false).SyncAllFromJaldarelIntegration(
				pSyncronizationData,
				pAddProfilesInfoToSyncronizationData
				);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).SyncAllFromJaldarelIntegration(
					pSyncronizationData,
					pAddProfilesInfoToSyncronizationData
					);
			}
		}
	}
	// ---------------------------------------------------------------
	public void RemoveRegisteredPluginManifest()
	{
		try
		{
			pfGetProxy(false).RemoveRegisteredPluginManifest();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).RemoveRegisteredPluginManifest();
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public String GetMachineNameOfArchiveFileSystem(string pPathOfCobolArchives)
	{
		// The path is sent as given. The machine name is not resolved on this side; the answer is
		// whatever the service computes.
		try
		{
			return pfGetProxy(false).GetMachineNameOfArchiveFileSystem(
			pPathOfCobolArchives
			);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetMachineNameOfArchiveFileSystem(
				pPathOfCobolArchives
				);
			}
		}
	}
#endregion

#region IServerManifestInfo Members

	/// <summary>
	/// Returns the manifest string exactly as the service sends it. Nothing here parses or
	/// validates it.
	/// </summary>
	public String GetDSManifest()
	{
		try
		{
			return pfGetProxy(false).GetDSManifest();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetDSManifest();
			}
		}

	}
	// ---------------------------------------------------------------
	public CompareManifestsResponse GetServerComparisonOutCome()
	{
		try
		{
			return pfGetProxy(false).GetServerComparisonOutCome();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetServerComparisonOutCome();
			}
		}

	}
#endregion

#region IServerPathInfo Members

	/// <summary>
	/// Like every member here, it is invoked on the ISystemServices channel from pfGetProxy, not on
	/// a separate IServerPathInfo channel.
	/// </summary>
	public string GetBpointServerName()
	{
		try
		{
			return pfGetProxy(false).GetBpointServerName();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetBpointServerName();
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetSaasConfig()
	{
		try
		{
			return pfGetProxy(false).GetSaasConfig();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetSaasConfig();
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetCobolServerName()
	{
		try
		{
			return pfGetProxy(false).GetCobolServerName();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetCobolServerName();
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetServerPath(PathCodes pPathCode)
	{
		// The PathCodes value is forwarded unchecked. A C# enum can hold a value that matches no
		// named member, and such a value would be sent as is.
		try
		{
			return pfGetProxy(false).GetServerPath(
			 pPathCode
			 );
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetServerPath(
				 pPathCode
				 );
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetCobolInstDirAsUnc()
	{
		try
		{
			return pfGetProxy(false).GetCobolInstDirAsUnc();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetCobolInstDirAsUnc();
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetCobolInstDirAsUnc(bool pReturnOnlyIfDSServerAndCobolServerAreDifferent)
	{
		// Forwards to the channel overload that takes the same bool. It does not call the
		// parameterless GetCobolInstDirAsUnc, so the two are independent round trips.
		try
		{
			return pfGetProxy(false).GetCobolInstDirAsUnc(pReturnOnlyIfDSServerAndCobolServerAreDifferent);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetCobolInstDirAsUnc(pReturnOnlyIfDSServerAndCobolServerAreDifferent);
			}
		}
	}
	// ---------------------------------------------------------------
	public OperatingSystemFamily GetBPointServerOperatingSystem()
	{
		try
		{
			return pfGetProxy(false).GetBPointServerOperatingSystem();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetBPointServerOperatingSystem();
			}
		}
	}
	// ---------------------------------------------------------------
	public OperatingSystemFamily GetCobolServerOperatingSystem()
	{
		try
		{
			return pfGetProxy(false).GetCobolServerOperatingSystem();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetCobolServerOperatingSystem();
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetMonoVer()
	{
		try
		{
			return pfGetProxy(false).GetMonoVer();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetMonoVer();
			}
		}
	}
#endregion

#region IJaldarelIntegrationRelatedServices
	// ---------------------------------------------------------------
	public void CancellaFile()
	{
		// No arguments and no result. Completion is signalled only by the absence of an exception
		// after at most two attempts.
		try
		{
			pfGetProxy(false).CancellaFile();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).CancellaFile();
			}
		}
	}
	// ---------------------------------------------------------------
	public DownLoadToClientForTest RequirementCheckDS()
	{
		try
		{
			return pfGetProxy(false).RequirementCheckDS();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).RequirementCheckDS();
			}
		}
	}
	// ---------------------------------------------------------------
	public DownLoadToClientResponse2 DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest DownLoadRequest)
	{
		try
		{
			return pfGetProxy(false).DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).DownloadJALDARELClientGraficoComponentsToClient2(DownLoadRequest);
			}
		}
	}
	// ---------------------------------------------------------------
	public DownLoadToClientResponse2 DownloadDSComponentsToClient2(DownLoadRequest DownLoadRequest)
	{
		try
		{
			return pfGetProxy(false).DownloadDSComponentsToClient2(DownLoadRequest);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).DownloadDSComponentsToClient2(DownLoadRequest);
			}
		}
	}
	// ---------------------------------------------------------------
	public NextChunkResponse GetNextChunk(NextChunkRequest NextChunkRequest)
	{
		// Each chunk request is its own round trip with its own retry. A failed chunk is requested
		// again with the same NextChunkRequest, and the order of successive requests is left to
		// the caller.
		try
		{
			return pfGetProxy(false).GetNextChunk(NextChunkRequest);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetNextChunk(NextChunkRequest);
			}
		}

	}
	// ---------------------------------------------------------------
	public bool IsExportProcedureRunning(out Double age, out Double pSoglia, out String sFileInUso)
	{
		// Three out values come back alongside the bool. All of them come from whichever attempt
		// completes, and none reaches the caller if both attempts throw.
		try
		{
			return pfGetProxy(false).IsExportProcedureRunning(out age, out pSoglia, out sFileInUso);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).IsExportProcedureRunning(out age, out pSoglia, out sFileInUso);
			}
		}
	}
	// ---------------------------------------------------------------
	public bool GetExportDataBaseRequested(
	UserSessionServer pSession
	)
	{
		try
		{
			return pfGetProxy(false).GetExportDataBaseRequested(pSession);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetExportDataBaseRequested(pSession);
			}
		}
	}
	// ---------------------------------------------------------------
	public void SetExportDataBaseRequested(
	UserSessionServer pSession,
	bool pValue
	)
	{
		// Setter counterpart of GetExportDataBaseRequested. Both take the session, and this class
		// keeps no local copy of the flag, so reading it back always goes through the service.
		try
		{
			pfGetProxy(false).SetExportDataBaseRequested(pSession, pValue);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).SetExportDataBaseRequested(pSession, pValue);
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public void DuplicaAmbiente(Int16 pAnno)
	{
		// The Int16 year is forwarded unchanged and is sent again with the same value if the first
		// attempt fails.
		try
		{
			pfGetProxy(false).DuplicaAmbiente(pAnno);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).DuplicaAmbiente(pAnno);
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public void RipristinaAmbiente(Int16 pAnno, DupPathInfoList pListofDupPathInfo)
	{
		try
		{
			pfGetProxy(false).RipristinaAmbiente(pAnno, pListofDupPathInfo);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).RipristinaAmbiente(pAnno, pListofDupPathInfo);
			}
		}
	}
	// ---------------------------------------------------------------
	public String DllRunPrg(string studioid, string trade, string[] parameters)
	{
		// The parameters array is forwarded as is, including when it is null or empty. Nothing
		// here checks its length or contents.
		try
		{
			return pfGetProxy(false).DllRunPrg(studioid, trade, parameters);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).DllRunPrg(studioid, trade, parameters);
			}
		}
	}
	// ---------------------------------------------------------------
	public void WriteConfFileInfoToCobolServer(string pPathSys)
	{
		try
		{
			pfGetProxy(false).WriteConfFileInfoToCobolServer(pPathSys);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).WriteConfFileInfoToCobolServer(pPathSys);
			}
		}
	}
	// ---------------------------------------------------------------
	public string GetPluggedMachineCGManifestContent()
	{
		try
		{
			return pfGetProxy(false).GetPluggedMachineCGManifestContent();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetPluggedMachineCGManifestContent();
			}
		}
	}

#endregion
	/// ---------------------------------------------------------------
#region ISWUpdate Members

	public void CheckCanInstallDSReleaseOrFix(string pFileName)
	{
		// Returns nothing, so a refusal can only reach the caller as an exception. If the service
		// reports it as a FaultException, which derives from CommunicationException, it is first
		// traced and the call is retried once before the second exception propagates.
		try
		{
			pfGetProxy(false).CheckCanInstallDSReleaseOrFix(pFileName);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).CheckCanInstallDSReleaseOrFix(pFileName);
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public LivePatchType OpenLivePatch(string pFileName, ProductUpdateParameters lProductUpdateParameters)
	{
		// The returned LivePatchType is the type that ExecutePostOpenLivePatchActions takes as its
		// first argument. This class does not link the two calls, so the caller must pass the
		// value along.
		try
		{
			return pfGetProxy(false).OpenLivePatch(pFileName, lProductUpdateParameters);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).OpenLivePatch(pFileName, lProductUpdateParameters);
			}
		}
	}
	// ---------------------------------------------------------------
	public void ExecutePostOpenLivePatchActions(LivePatchType pLivePatchType, LivePatchUpdateExInfo pLivePatchUpdateExInfo)
	{
		try
		{
			pfGetProxy(false).ExecutePostOpenLivePatchActions(pLivePatchType, pLivePatchUpdateExInfo);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).ExecutePostOpenLivePatchActions(pLivePatchType, pLivePatchUpdateExInfo);
			}
		}
		return;
	}
	// ---------------------------------------------------------------
	public MakeConvOutCome GetLastMakeConvForLivePatchOutCome()
	{
		// A separate round trip. This class keeps no state between RunRemoteMakeConv and this
		// call, so any link between them is outside this proxy.
		try
		{
			return pfGetProxy(false).GetLastMakeConvForLivePatchOutCome();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				return pfGetProxy(true).GetLastMakeConvForLivePatchOutCome();
			}
		}
	}
	// ---------------------------------------------------------------
	public void RunRemoteMakeConv()
	{
		try
		{
			pfGetProxy(false).RunRemoteMakeConv();
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).RunRemoteMakeConv();
			}
		}
	}
	// ---------------------------------------------------------------
	public void RunRemoteMakeConvParam(string addParams)
	{
		// The extra parameter string is forwarded verbatim, with no quoting or splitting on this
		// side.
		try
		{
			pfGetProxy(false).RunRemoteMakeConvParam(addParams);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).RunRemoteMakeConvParam(addParams);
			}
		}
	}
	// ---------------------------------------------------------------
	public void GetRunningSessionsOnServer(out ArrayList pdesktopSessions, out ArrayList pWgimpo3SessionsSessions)
	{
		// Both session lists are out values filled only by the forwarded call. After a successful
		// retry they hold what the second attempt returned.
		try
		{
			pfGetProxy(false).GetRunningSessionsOnServer(out pdesktopSessions, out pWgimpo3SessionsSessions);
		}
		catch (CommunicationException cex)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(cex, TraceEventType.Warning);

				pfGetProxy(true).GetRunningSessionsOnServer(out pdesktopSessions, out pWgimpo3SessionsSessions);
			}
		}
	}
#endregion
}
#endregion
}
