/*
 * Forwards every IUserServices call to a WCF channel, so callers use the remote service through
 * the same interface and get one retry when communication fails. Each wrapped method asks
 * pfGetProxy for a channel from ChannelCache. The channel is built from the server, port, base
 * address, security parameters and callback object that the constructor stores. The method then
 * calls the same-named operation with the same arguments. If that call throws
 * CommunicationException, the method traces the exception as a warning, asks pfGetProxy again with
 * the discard flag set to true, and repeats the call once, returning that result. A second failure
 * is not caught, and exceptions of other types pass straight through on the first attempt.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.ServiceModel;

using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Runtime
{
/// <summary>
/// Implementing IUserServices lets code written against the interface take this wrapper wherever a
/// direct service is expected. No member here changes an argument or a result; each one only
/// chooses which channel carries the call.
/// </summary>
public class IUserServices_wcfproxy : IUserServices
{
	/// <summary>
	/// Server name passed unchanged to ChannelCache on every channel request; it is set once in the
	/// constructor and never reassigned.
	/// </summary>
	private string mServer;
	/// <summary>
	/// Port kept as a string and passed as it is; nothing here parses or checks it.
	/// </summary>
	private string mport;
	/// <summary>
	/// Base address of the service, sent to ChannelCache together with the server and port on both
	/// the normal attempt and the retry.
	/// </summary>
	private string mwcfbaseaddress;
	/// <summary>
	/// Security settings forwarded on every channel request, so a retry uses the same security
	/// settings as the failed first attempt.
	/// </summary>
	private SecurityParameters mwcfSecurityParameters;
	/// <summary>
	/// Callback typed as object and never called by this class; it only travels to ChannelCache
	/// with the other four connection values.
	/// </summary>
	private object mCallBack;

	/// <summary>
	/// Only stores the five values, without validating them or opening a connection. A null or bad
	/// value therefore shows up only when the first wrapped method asks ChannelCache for a channel.
	/// </summary>
	public IUserServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
	{
		mServer = pServer;
		mport = pport;
		mwcfbaseaddress = pwcfbaseaddress;
		mwcfSecurityParameters = pSecurityParameters;
		mCallBack = pCallBack;
	}

	/// <summary>
	/// The only way to a channel. Every wrapped method passes false for its first attempt and true
	/// only inside its CommunicationException handler. Apart from that flag the arguments are
	/// always the five fields, so each request from one instance asks for the same endpoint
	/// configuration.
	/// </summary>
	private IUserServices pfGetProxy(bool pDiscardCurrentInstance)
	{
		// The generic argument IUserServices makes the returned channel expose the same operations
		// this class implements, which is why each wrapper can call its same-named member
		// directly.
		return ChannelCache.SmartCreateChannel<IUserServices>(this.mServer, this.mport, this.mwcfbaseaddress, this.mwcfSecurityParameters, this.mCallBack, pDiscardCurrentInstance);
	}



		#region Wrapped Methods


		/// <summary>
		/// First wrapped method; every other method follows its shape. Example: the call with
		/// pStudioID throws CommunicationException, so the warning is traced, a channel is
		/// requested with the discard flag true, and the DataTable from that second call is what
		/// the caller gets.
		/// </summary>
		public DataTable GetSoggettiRuolo(string pStudioID)
		{
			try
			{
				// Normal attempt with the flag false. A FaultException returned by the service
				// derives from CommunicationException, so it also takes the retry path. A
				// TimeoutException does not, so it reaches the caller with no retry.
				return pfGetProxy(false).GetSoggettiRuolo(pStudioID);
			}
			catch (CommunicationException ex)
			{
				// The using block covers both the trace and the retry, so the context is disposed
				// after the retry returns or after its exception leaves the block.
				using (TraceContext tc = new TraceContext ())
				{
					// Logged as a warning because a retry follows. The caught exception is not
					// rethrown, so if the retry succeeds the caller never sees it.
					tc.TraceError (ex, TraceEventType.Warning);
					// The retry sits outside any try, so a second CommunicationException, or any
					// other exception, goes to the caller once the trace context is disposed.
					return pfGetProxy(true).GetSoggettiRuolo(pStudioID);
				}
			}
		}


		/// <summary>
		/// The same pSoggetti reference is passed on both attempts, so the retry sends the
		/// collection as it stands when the handler runs.
		/// </summary>
		public bool UpdateSoggettiRuolo(string pIdStudio, System.Collections.ICollection pSoggetti)
		{
			try
			{
				// The service's bool is returned as is; a false result is an answer, not a
				// failure, and triggers no retry.
				return pfGetProxy(false).UpdateSoggettiRuolo(pIdStudio, pSoggetti);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateSoggettiRuolo(pIdStudio, pSoggetti);
				}
			}
		}


		/// <summary>
		/// The three collections and the studio id go to the service in the interface's order; the
		/// retry repeats them unchanged.
		/// </summary>
		public bool UpdateOrganigramma(ICollection pRoles, ICollection pRelations, ICollection pSubjects, string pIdStudio)
		{
			try
			{
				return pfGetProxy(false).UpdateOrganigramma(pRoles, pRelations, pSubjects, pIdStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateOrganigramma(pRoles, pRelations, pSubjects, pIdStudio);
				}
			}
		}


		/// <summary>
		/// Returns the Organigramma from whichever attempt succeeds; a null from the service comes
		/// back as null.
		/// </summary>
		public Organigramma GetOrganigramma(string pIdStudio)
		{
			try
			{
				return pfGetProxy(false).GetOrganigramma(pIdStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetOrganigramma(pIdStudio);
				}
			}
		}


		/// <summary>
		/// pFind is forwarded without inspection, so any filtering it describes happens on the
		/// service side.
		/// </summary>
		public BMessageList GetBMessage(string pIdStudio, string pUsername, VALLAREX.Cosmo.Interop.BMessageFind pFind)
		{
			try
			{
				return pfGetProxy(false).GetBMessage(pIdStudio, pUsername, pFind);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetBMessage(pIdStudio, pUsername, pFind);
				}
			}
		}


		/// <summary>
		/// The bool returned by the service reaches the caller unchanged.
		/// </summary>
		public bool UpdateBMessages(System.Collections.ICollection pBMessages, string pIdStudio)
		{
			try
			{
				return pfGetProxy(false).UpdateBMessages(pBMessages, pIdStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateBMessages(pBMessages, pIdStudio);
				}
			}
		}


		/// <summary>
		/// pBMessage goes out again on retry as the same object reference.
		/// </summary>
		public bool InsertBMessage(BMessage pBMessage, string pIdStudio)
		{
			try
			{
				return pfGetProxy(false).InsertBMessage(pBMessage, pIdStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertBMessage(pBMessage, pIdStudio);
				}
			}
		}


		/// <summary>
		/// Takes no arguments, so the retry is an identical call on a different channel request.
		/// </summary>
		public System.Collections.ICollection GetCosmoOperations()
		{
			try
			{
				return pfGetProxy(false).GetCosmoOperations();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetCosmoOperations();
				}
			}
		}


		/// <summary>
		/// A null pId is forwarded as null; no default is substituted here.
		/// </summary>
		public System.Collections.ICollection GetGestStuOperationsById(int? pId)
		{
			try
			{
				return pfGetProxy(false).GetGestStuOperationsById(pId);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetGestStuOperationsById(pId);
				}
			}
		}


		/// <summary>
		/// Returns the DataTable that the service produced on the attempt that completed.
		/// </summary>
		public System.Data.DataTable GetOperatoriDuplicati(string pStudioID, string pUsername)
		{
			try
			{
				return pfGetProxy(false).GetOperatoriDuplicati(pStudioID, pUsername);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetOperatoriDuplicati(pStudioID, pUsername);
				}
			}
		}


		/// <summary>
		/// Void: the method returns normally when either attempt succeeds, and nothing tells the
		/// caller which attempt ran.
		/// </summary>
		public void UpdateOperatoriDuplicati(string pStudioID, string pUsername, DataTable pTable)
		{
			try
			{
				pfGetProxy(false).UpdateOperatoriDuplicati(pStudioID, pUsername, pTable);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					pfGetProxy(true).UpdateOperatoriDuplicati(pStudioID, pUsername, pTable);
				}
			}
		}


		/// <summary>
		/// The returned string is handed back without any transformation by this class.
		/// </summary>
		public string GetUserPwd(string pIDStudio, string pUsername)
		{
			try
			{
				return pfGetProxy(false).GetUserPwd(pIDStudio, pUsername);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetUserPwd(pIDStudio, pUsername);
				}
			}
		}


		/// <summary>
		/// pUserSession travels to the service on both attempts.
		/// </summary>
		public System.Collections.ArrayList GetTPathNameTable(UserSessionServer pUserSession)
		{
			try
			{
				return pfGetProxy(false).GetTPathNameTable(pUserSession);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetTPathNameTable(pUserSession);
				}
			}
		}


		/// <summary>
		/// No arguments; the result comes straight from whichever call completes.
		/// </summary>
		public string GetCobolFavoritesFile()
		{
			try
			{
				return pfGetProxy(false).GetCobolFavoritesFile();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetCobolFavoritesFile();
				}
			}
		}


		/// <summary>
		/// The returned ArrayList comes from the service as it is; this class neither copies nor
		/// filters it.
		/// </summary>
		public System.Collections.ArrayList GetUserFavoriteOperations(VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).GetUserFavoriteOperations(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetUserFavoriteOperations(pOperator);
				}
			}
		}


		/// <summary>
		/// Void. The same favoriteOperations list is sent on the retry, and success is silent.
		/// </summary>
		public void InsertUserFavoriteOperations(VALLAREX.Cosmo.Interop.Operator pOperator, System.Collections.ArrayList favoriteOperations)
		{
			try
			{
				pfGetProxy(false).InsertUserFavoriteOperations(pOperator, favoriteOperations);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					pfGetProxy(true).InsertUserFavoriteOperations(pOperator, favoriteOperations);
				}
			}
		}


		/// <summary>
		/// The int comes from the service and is not interpreted here.
		/// </summary>
		public int InsertOperatorAndProfiles(Person pPerson, VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).InsertOperatorAndProfiles(pPerson, pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertOperatorAndProfiles(pPerson, pOperator);
				}
			}
		}


		/// <summary>
		/// Void. An exception from the retry is the caller's only sign that neither attempt
		/// completed.
		/// </summary>
		public void DeleteOperator(Operator pOperator)
		{
			try
			{
				pfGetProxy(false).DeleteOperator(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					pfGetProxy(true).DeleteOperator(pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the service's DataTable for pOperator.
		/// </summary>
		public System.Data.DataTable GetOperatorProfiles(Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).GetOperatorProfiles(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetOperatorProfiles(pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the bool from the attempt that completed.
		/// </summary>
		public bool InsertOperatorProfiles(Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).InsertOperatorProfiles(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertOperatorProfiles(pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the service's DataTable unchanged.
		/// </summary>
		public System.Data.DataTable GetStudioAccountDefaults(string pStudioID)
		{
			try
			{
				return pfGetProxy(false).GetStudioAccountDefaults(pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetStudioAccountDefaults(pStudioID);
				}
			}
		}


		/// <summary>
		/// The string overload, resolved at compile time against the IUserServices member with the
		/// same signature.
		/// </summary>
		public System.Data.DataTable GetStudioData(string pStudioID)
		{
			try
			{
				return pfGetProxy(false).GetStudioData(pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetStudioData(pStudioID);
				}
			}
		}


		/// <summary>
		/// The char-and-path overload; the retry calls the same overload, not the string one.
		/// </summary>
		public System.Data.DataTable GetStudioData(char pStudioTrademark, string pPathArcSis)
		{
			try
			{
				return pfGetProxy(false).GetStudioData(pStudioTrademark, pPathArcSis);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetStudioData(pStudioTrademark, pPathArcSis);
				}
			}
		}


		/// <summary>
		/// No arguments; the result comes from the service table as it is returned.
		/// </summary>
		public System.Data.DataTable GetStudioTypes()
		{
			try
			{
				return pfGetProxy(false).GetStudioTypes();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetStudioTypes();
				}
			}
		}


		/// <summary>
		/// The bool result from the service, passed through.
		/// </summary>
		public bool SetStudioData(Studio pStudio)
		{
			try
			{
				return pfGetProxy(false).SetStudioData(pStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).SetStudioData(pStudio);
				}
			}
		}


		/// <summary>
		/// pPerson and pOperator are forwarded in the same order on both attempts.
		/// </summary>
		public bool UpdateOperatorAndProfiles(Person pPerson, VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).UpdateOperatorAndProfiles(pPerson, pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateOperatorAndProfiles(pPerson, pOperator);
				}
			}
		}


		/// <summary>
		/// Both objects are sent again on retry.
		/// </summary>
		public bool DeletePersonAndOperator(Person pPerson, VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).DeletePersonAndOperator(pPerson, pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).DeletePersonAndOperator(pPerson, pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the service's bool for pPerson.
		/// </summary>
		public bool UpdatePerson(VALLAREX.Cosmo.Interop.Person pPerson)
		{
			try
			{
				return pfGetProxy(false).UpdatePerson(pPerson);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdatePerson(pPerson);
				}
			}
		}


		/// <summary>
		/// Returns the Operator object that the service built; a null from the service stays null.
		/// </summary>
		public VALLAREX.Cosmo.Interop.Operator GetOperator(string IdStudio, string username)
		{
			try
			{
				return pfGetProxy(false).GetOperator(IdStudio, username);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetOperator(IdStudio, username);
				}
			}
		}


		/// <summary>
		/// Returns the Profile from whichever attempt succeeds.
		/// </summary>
		public VALLAREX.Cosmo.Interop.Profile GetProfile(string studioId, string profileId)
		{
			try
			{
				return pfGetProxy(false).GetProfile(studioId, profileId);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetProfile(studioId, profileId);
				}
			}
		}


		/// <summary>
		/// Passes pOperator through and returns the service's bool.
		/// </summary>
		public bool UpdateUser(VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).UpdateUser(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateUser(pOperator);
				}
			}
		}


		/// <summary>
		/// Sends idProfilo on both attempts and returns the service's bool.
		/// </summary>
		public bool DeletePacProfili(string idProfilo)
		{
			try
			{
				return pfGetProxy(false).DeletePacProfili(idProfilo);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).DeletePacProfili(idProfilo);
				}
			}
		}


		/// <summary>
		/// Returns the DataTable that the service built for pProfileID.
		/// </summary>
		public System.Data.DataTable GetProfilePacList(string pProfileID)
		{
			try
			{
				return pfGetProxy(false).GetProfilePacList(pProfileID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetProfilePacList(pProfileID);
				}
			}
		}


		/// <summary>
		/// All four ids are forwarded in order; the retry repeats them.
		/// </summary>
		public System.Data.DataTable GetPacProfileList(string pIdStudio, string pIdApplicativo, string pIdServizio, string pIdPac)
		{
			try
			{
				return pfGetProxy(false).GetPacProfileList(pIdStudio, pIdApplicativo, pIdServizio, pIdPac);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetPacProfileList(pIdStudio, pIdApplicativo, pIdServizio, pIdPac);
				}
			}
		}


		/// <summary>
		/// No arguments; the table comes from the service.
		/// </summary>
		public System.Data.DataTable GetServiceTree()
		{
			try
			{
				return pfGetProxy(false).GetServiceTree();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetServiceTree();
				}
			}
		}


		/// <summary>
		/// Forwards pIDServizio and returns the service's table.
		/// </summary>
		public System.Data.DataTable GetApplicativiList(string pIDServizio)
		{
			try
			{
				return pfGetProxy(false).GetApplicativiList(pIDServizio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetApplicativiList(pIDServizio);
				}
			}
		}


		/// <summary>
		/// Forwards the user name and studio id and returns the service's table.
		/// </summary>
		public System.Data.DataTable GetApplicativiNonAssociati(string pUserName, string pIdStudio)
		{
			try
			{
				return pfGetProxy(false).GetApplicativiNonAssociati(pUserName, pIdStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetApplicativiNonAssociati(pUserName, pIdStudio);
				}
			}
		}


		/// <summary>
		/// Same arguments as GetApplicativiNonAssociati, sent to its own operation.
		/// </summary>
		public System.Data.DataTable GetApplicativiAssociati(string pUserName, string pIdStudio)
		{
			try
			{
				return pfGetProxy(false).GetApplicativiAssociati(pUserName, pIdStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetApplicativiAssociati(pUserName, pIdStudio);
				}
			}
		}


		/// <summary>
		/// Sends the same collection reference and pOperator on both attempts.
		/// </summary>
		public bool UpdateApplicativi(System.Collections.ICollection pApplicativi, VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).UpdateApplicativi(pApplicativi, pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateApplicativi(pApplicativi, pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the ICollection from the service as it is.
		/// </summary>
		public System.Collections.ICollection GetRuoli(string IdStudio)
		{
			try
			{
				return pfGetProxy(false).GetRuoli(IdStudio);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetRuoli(IdStudio);
				}
			}
		}


		/// <summary>
		/// Forwards pRoles and pStudioID and returns the service's bool.
		/// </summary>
		public bool UpdateRuoli(System.Collections.ICollection pRoles, string pStudioID)
		{
			try
			{
				return pfGetProxy(false).UpdateRuoli(pRoles, pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateRuoli(pRoles, pStudioID);
				}
			}
		}


		/// <summary>
		/// Returns the service's table for pStudioID.
		/// </summary>
		public System.Data.DataTable GetRelazioni(string pStudioID)
		{
			try
			{
				return pfGetProxy(false).GetRelazioni(pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetRelazioni(pStudioID);
				}
			}
		}


		/// <summary>
		/// Sends the same pRelations reference on retry.
		/// </summary>
		public bool UpdateRelations(System.Collections.ICollection pRelations, string pStudioID)
		{
			try
			{
				return pfGetProxy(false).UpdateRelations(pRelations, pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateRelations(pRelations, pStudioID);
				}
			}
		}


		/// <summary>
		/// Returns the service's table for pStudioID.
		/// </summary>
		public System.Data.DataTable GetSoggetti(string pStudioID)
		{
			try
			{
				return pfGetProxy(false).GetSoggetti(pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetSoggetti(pStudioID);
				}
			}
		}


		/// <summary>
		/// Returns the service's reply to pIn. Like every other method here, it gets one retry
		/// through a channel requested with the discard flag.
		/// </summary>
		public string Ping(string pIn)
		{
			try
			{
				return pfGetProxy(false).Ping(pIn);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).Ping(pIn);
				}
			}
		}


		/// <summary>
		/// No arguments; the result comes from the service.
		/// </summary>
		public System.Data.DataTable GetStudiosList()
		{
			try
			{
				return pfGetProxy(false).GetStudiosList();
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetStudiosList();
				}
			}
		}


		/// <summary>
		/// The three strings are forwarded in order; the table is returned unchanged.
		/// </summary>
		public System.Data.DataTable GetoperatorsThatCanHaveThisProfileAssigned(string pIdStudio, string pProfileId, string pProfileType)
		{
			try
			{
				return pfGetProxy(false).GetoperatorsThatCanHaveThisProfileAssigned(pIdStudio, pProfileId, pProfileType);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetoperatorsThatCanHaveThisProfileAssigned(pIdStudio, pProfileId, pProfileType);
				}
			}
		}


		/// <summary>
		/// Void. The operator name list, studio, profile and mode are sent again as they are on
		/// retry.
		/// </summary>
		public void AssignProfilesBatch(ArrayList pOPperatorsName, string pStudioID, string pProfile, VALLAREX.Cosmo.Interop.Profile.ProfileMode pProfileMode)
		{
			try
			{
				pfGetProxy(false).AssignProfilesBatch(pOPperatorsName, pStudioID, pProfile, pProfileMode);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					pfGetProxy(true).AssignProfilesBatch(pOPperatorsName, pStudioID, pProfile, pProfileMode);
				}
			}
		}


		/// <summary>
		/// Returns the Padlock that the service built from pKeys.
		/// </summary>
		public VALLAREX.Cosmo.Interop.Padlock GetPadlock(VALLAREX.Cosmo.Interop.KeyCollection pKeys)
		{
			try
			{
				return pfGetProxy(false).GetPadlock(pKeys);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetPadlock(pKeys);
				}
			}
		}


		/// <summary>
		/// Void. The same pKeys collection goes out on the retry.
		/// </summary>
		public void Unlock(VALLAREX.Cosmo.Interop.KeyCollection pKeys)
		{
			try
			{
				pfGetProxy(false).Unlock(pKeys);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					pfGetProxy(true).Unlock(pKeys);
				}
			}
		}


		/// <summary>
		/// Returns the service's bool for pOperator.
		/// </summary>
		public bool IsSysAdmin(Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).IsSysAdmin(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).IsSysAdmin(pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the service's bool for pOperator.
		/// </summary>
		public bool CheckLastAdminPresence(Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).CheckLastAdminPresence(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).CheckLastAdminPresence(pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the service's bool for pOperator.
		/// </summary>
		public bool IsAdmin(Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).IsAdmin(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).IsAdmin(pOperator);
				}
			}
		}


		/// <summary>
		/// Returns the service's bool for pOperator.
		/// </summary>
		public bool IsOnlyAdmin(Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).IsOnlyAdmin(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).IsOnlyAdmin(pOperator);
				}
			}
		}


		/// <summary>
		/// The ref variables are passed by reference to the channel call, so the values that the
		/// completing attempt writes back reach the caller. The retry sends whatever those
		/// variables hold when the handler runs.
		/// </summary>
		public bool CreateStudio(Studio pStudio, ref VALLAREX.Cosmo.Interop.Operator pOperator, ref Person pPerson)
		{
			try
			{
				return pfGetProxy(false).CreateStudio(pStudio, ref pOperator, ref pPerson);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).CreateStudio(pStudio, ref pOperator, ref pPerson);
				}
			}
		}


		/// <summary>
		/// Returns the session object from the service, which may be a different instance from
		/// pSession.
		/// </summary>
		public UserSessionClient CreateUserSession(UserSessionClient pSession)
		{
			try
			{
				return pfGetProxy(false).CreateUserSession(pSession);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).CreateUserSession(pSession);
				}
			}
		}


		/// <summary>
		/// Returns the Password object from the completing attempt.
		/// </summary>
		public Password GetUserPassword(VALLAREX.Cosmo.Interop.Operator pUser)
		{
			try
			{
				return pfGetProxy(false).GetUserPassword(pUser);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetUserPassword(pUser);
				}
			}
		}


		/// <summary>
		/// Forwards the user name and studio id and returns the service's string.
		/// </summary>
		public string GetUserFavouriteLanguage(string username, string studioID)
		{
			try
			{
				return pfGetProxy(false).GetUserFavouriteLanguage(username, studioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetUserFavouriteLanguage(username, studioID);
				}
			}
		}


		/// <summary>
		/// Returns the service's table for pStudioID.
		/// </summary>
		public System.Data.DataTable GetPeopleList(string pStudioID)
		{
			try
			{
				return pfGetProxy(false).GetPeopleList(pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetPeopleList(pStudioID);
				}
			}
		}


		/// <summary>
		/// Returns the service's table for pStudioID.
		/// </summary>
		public System.Data.DataTable GetProfileList(string pStudioID)
		{
			try
			{
				return pfGetProxy(false).GetProfileList(pStudioID);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetProfileList(pStudioID);
				}
			}
		}


		/// <summary>
		/// Returns the service's table for the studio and user.
		/// </summary>
		public System.Data.DataTable GetUserProfileList(string pStudioID, string pUsername)
		{
			try
			{
				return pfGetProxy(false).GetUserProfileList(pStudioID, pUsername);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).GetUserProfileList(pStudioID, pUsername);
				}
			}
		}


		/// <summary>
		/// Single-argument overload. The retry calls the same overload, so the PAC list variants
		/// are never used for it.
		/// </summary>
		public bool InsertProfile(Profile pProfile)
		{
			try
			{
				return pfGetProxy(false).InsertProfile(pProfile);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertProfile(pProfile);
				}
			}
		}


		/// <summary>
		/// pIgnoreFKErrors is forwarded as it is; any use of the flag happens on the service side.
		/// </summary>
		public bool InsertProfile(Profile pProfile, PACKey[] pPacList, bool pIgnoreFKErrors)
		{
			try
			{
				return pfGetProxy(false).InsertProfile(pProfile, pPacList, pIgnoreFKErrors);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertProfile(pProfile, pPacList, pIgnoreFKErrors);
				}
			}
		}


		/// <summary>
		/// Two-argument overload, matched by signature against the interface member.
		/// </summary>
		public bool InsertProfile(Profile pProfile, PACKey[] pPacList)
		{
			try
			{
				return pfGetProxy(false).InsertProfile(pProfile, pPacList);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertProfile(pProfile, pPacList);
				}
			}
		}


		/// <summary>
		/// Returns the service's bool for pProfile.
		/// </summary>
		public bool DeleteProfile(Profile pProfile)
		{
			try
			{
				return pfGetProxy(false).DeleteProfile(pProfile);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).DeleteProfile(pProfile);
				}
			}
		}


		/// <summary>
		/// Single-argument overload; the retry keeps the same signature.
		/// </summary>
		public bool UpdateProfile(Profile pProfile)
		{
			try
			{
				return pfGetProxy(false).UpdateProfile(pProfile);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateProfile(pProfile);
				}
			}
		}


		/// <summary>
		/// pIgnoreFKErrors is forwarded unchanged on both attempts.
		/// </summary>
		public bool UpdateProfile(Profile pProfile, PACKey[] pPacList, bool pIgnoreFKErrors)
		{
			try
			{
				return pfGetProxy(false).UpdateProfile(pProfile, pPacList, pIgnoreFKErrors);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateProfile(pProfile, pPacList, pIgnoreFKErrors);
				}
			}
		}


		/// <summary>
		/// Two-argument overload, sent to its matching interface member.
		/// </summary>
		public bool UpdateProfile(Profile pProfile, PACKey[] pPacList)
		{
			try
			{
				return pfGetProxy(false).UpdateProfile(pProfile, pPacList);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateProfile(pProfile, pPacList);
				}
			}
		}


		/// <summary>
		/// The same pPacList array reference is sent on both attempts.
		/// </summary>
		public bool UpdateProfilePacs(PACKey[] pPacList, string pProfile, bool pIgnoreFKErrors)
		{
			try
			{
				return pfGetProxy(false).UpdateProfilePacs(pPacList, pProfile, pIgnoreFKErrors);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).UpdateProfilePacs(pPacList, pProfile, pIgnoreFKErrors);
				}
			}
		}


		/// <summary>
		/// Returns the int from the service without interpreting it.
		/// </summary>
		public int InsertPerson(VALLAREX.Cosmo.Interop.Person pPerson)
		{
			try
			{
				return pfGetProxy(false).InsertPerson(pPerson);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertPerson(pPerson);
				}
			}
		}


		/// <summary>
		/// Returns the service's bool for pOperator.
		/// </summary>
		public bool InsertUser(VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).InsertUser(pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertUser(pOperator);
				}
			}
		}


		/// <summary>
		/// Last wrapped method; it returns the int from whichever attempt completes, with the same
		/// single retry as all the others.
		/// </summary>
		public int InsertOperator(Person pPerson, VALLAREX.Cosmo.Interop.Operator pOperator)
		{
			try
			{
				return pfGetProxy(false).InsertOperator(pPerson, pOperator);
			}
			catch (CommunicationException ex)
			{
				using (TraceContext tc = new TraceContext ())
				{
					tc.TraceError (ex, TraceEventType.Warning);
					return pfGetProxy(true).InsertOperator(pPerson, pOperator);
				}
			}
		}

		#endregion
 


}
}
