/*
 * Exposes the IPostgreSQLServices operations on the client side by forwarding each call to a WCF
 * channel of the same interface, obtained through ChannelCache.SmartCreateChannel from settings
 * fixed at construction. Every method follows one pattern: it calls through the channel obtained
 * with pDiscardCurrentInstance false. If that throws a System.ServiceModel.CommunicationException,
 * it logs the exception as a warning inside a TraceContext and repeats the same call once on a
 * channel obtained with true. Any other exception, and any exception from the retry, reaches the
 * caller unchanged. No field changes after construction, so the methods need no particular call
 * order.
 */
namespace VALLAREX.Cosmo.Runtime {
	using System.Windows.Forms;
	using System.Data;
	using System.Diagnostics;

	using VALLAREX.Cosmo.Interop;
	using VALLAREX.Cosmo.Interop.Plugins;
	using VALLAREX.Utils;
	using VALLAREX.Utils.WCF;
	using VALLAREX.Utils.Trace;


	/// <summary>
	/// Implements the service interface itself, so code typed against IPostgreSQLServices can use
	/// this class without any WCF-specific handling.
	/// </summary>
	public class IPostgreSQLServices_wcfproxy : IPostgreSQLServices {
		/// <summary>
		/// These five fields are assigned only in the constructor and are passed unchanged, in this
		/// order, to every SmartCreateChannel call.
		/// </summary>
		private string mServer;
		private string mport;
		private string mwcfbaseaddress;
		private SecurityParameters mwcfSecurityParameters;
		private object mCallBack;
		/// <summary>
		/// Only stores the arguments. No channel is requested here; the first request happens on
		/// the first service call.
		/// </summary>
		public IPostgreSQLServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack) {
			mServer = pServer;
			mport = pport;
			mwcfbaseaddress = pwcfbaseaddress;
			mwcfSecurityParameters = pSecurityParameters;
			mCallBack = pCallBack;
		}

		/// <summary>
		/// Channels are obtained here on every call rather than kept in a field.
		/// pDiscardCurrentInstance is false for each first attempt and true only for the retry
		/// after a CommunicationException.
		/// </summary>
		private IPostgreSQLServices pfGetProxy(bool pDiscardCurrentInstance) {
			return ChannelCache.SmartCreateChannel<IPostgreSQLServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
		}

		/// <summary>
		/// Example trace: the first Ping throws a CommunicationException, so a warning is traced
		/// and Ping is sent again with the discard flag true. If that second call also throws, the
		/// exception leaves this method.
		/// </summary>
		public string Ping(string pIn) {
			try {
				return pfGetProxy(false).Ping(pIn);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					// The trace is written before the retry, so the first failure is recorded even
					// when the retry also throws.
					loTraceContext.TraceError(e, TraceEventType.Warning);
					// The retry sits inside the using block, so the TraceContext is disposed only
					// after the second call returns or throws. The retry is not wrapped in a try,
					// so a second failure is not caught here.
					return pfGetProxy(true).Ping(pIn);
				}
			}
		}

		/// <summary>
		/// The same request object is sent again, unchanged, on the retry.
		/// </summary>
		public DoMigrateResponse ChangePath(DoMigrateRequest pDoMigrateRequest) {
			try {
				return pfGetProxy(false).ChangePath(pDoMigrateRequest);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).ChangePath(pDoMigrateRequest);
				}
			}
		}

		/// <summary>
		/// A void operation: success shows only as the absence of an exception after at most two
		/// attempts.
		/// </summary>
		public void Vacuum(VacuumRequest pVacuumRequest) {
			try {
				pfGetProxy(false).Vacuum(pVacuumRequest);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					pfGetProxy(true).Vacuum(pVacuumRequest);
				}
			}
		}

		/// <summary>
		/// pCommand is passed through as given. Nothing is cached here, so each call reaches the
		/// service and the DataTable is whatever it returns.
		/// </summary>
		public DataTable QueryDB(string pCommand) {
			try {
				return pfGetProxy(false).QueryDB(pCommand);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).QueryDB(pCommand);
				}
			}
		}

		public string MakeBackup() {
			try {
				return pfGetProxy(false).MakeBackup();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).MakeBackup();
				}
			}
		}

		/// <summary>
		/// All six arguments are forwarded as given on both attempts. Nothing is validated or
		/// defaulted on this side.
		/// </summary>
		public string MakeBackupFullParam(string pServer, string pPort, string pUser, string pPassword, string pDatabase, string pFileName) {
			try {
				return pfGetProxy(false).MakeBackupFullParam(pServer, pPort, pUser, pPassword, pDatabase, pFileName);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).MakeBackupFullParam(pServer, pPort, pUser, pPassword, pDatabase, pFileName);
				}
			}
		}

		/// <summary>
		/// Same forwarding as MakeBackupFullParam: the arguments go through as given on both
		/// attempts, and the result string is returned as received.
		/// </summary>
		public string MakeRestore(string pServer, string pPort, string pUser, string pPassword, string pDatabase, string pFileName) {
			try {
				return pfGetProxy(false).MakeRestore(pServer, pPort, pUser, pPassword, pDatabase, pFileName);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).MakeRestore(pServer, pPort, pUser, pPassword, pDatabase, pFileName);
				}
			}
		}

		/// <summary>
		/// This getter and the ones after it take no arguments. The values come from the service at
		/// call time, not from this proxy's own fields.
		/// </summary>
		public string GetPGServer() {
			try {
				return pfGetProxy(false).GetPGServer();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetPGServer();
				}
			}
		}

		public string GetPGUser() {
			try {
				return pfGetProxy(false).GetPGUser();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetPGUser();
				}
			}
		}

		public string GetPGPort() {
			try {
				return pfGetProxy(false).GetPGPort();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetPGPort();
				}
			}
		}

		public string GetPGPassword() {
			try {
				return pfGetProxy(false).GetPGPassword();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetPGPassword();
				}
			}
		}

		public string GetPGDatabase() {
			try {
				return pfGetProxy(false).GetPGDatabase();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetPGDatabase();
				}
			}
		}

		public string GetSysAdminUser() {
			try {
				return pfGetProxy(false).GetSysAdminUser();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetSysAdminUser();
				}
			}
		}

		/// <summary>
		/// All five arguments are forwarded in the same order on both attempts. Like the other void
		/// members, it returns nothing to check.
		/// </summary>
		public void CreatePgPass(string pServer, string pPort, string pUser, string pPassword, string pDatabase) {
			try {
				pfGetProxy(false).CreatePgPass(pServer, pPort, pUser, pPassword, pDatabase);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					pfGetProxy(true).CreatePgPass(pServer, pPort, pUser, pPassword, pDatabase);
				}
			}
		}

		public string GetSysAdminPwd() {
			try {
				return pfGetProxy(false).GetSysAdminPwd();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetSysAdminPwd();
				}
			}
		}

		public string GetDefaultBackupPath() {
			try {
				return pfGetProxy(false).GetDefaultBackupPath();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetDefaultBackupPath();
				}
			}
		}

		public string GetDefaultBackupFile() {
			try {
				return pfGetProxy(false).GetDefaultBackupFile();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).GetDefaultBackupFile();
				}
			}
		}

		/// <summary>
		/// The parameter name differs from the other methods, but the pattern is the same: the
		/// ScheduleSettings object is sent as is, and sent again on the retry.
		/// </summary>
		public void SaveScheduledBackupSettings(ScheduleSettings SaveScheduledBackupSettingsRequest) {
			try {
				pfGetProxy(false).SaveScheduledBackupSettings(SaveScheduledBackupSettingsRequest);
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					pfGetProxy(true).SaveScheduledBackupSettings(SaveScheduledBackupSettingsRequest);
				}
			}
		}

		/// <summary>
		/// Returns the ScheduleSettings produced by the service. Nothing in this class links this
		/// call to SaveScheduledBackupSettings; any relation between them is up to the service.
		/// </summary>
		public ScheduleSettings ReadScheduledBackupSettings() {
			try {
				return pfGetProxy(false).ReadScheduledBackupSettings();
			} catch (System.ServiceModel.CommunicationException e) {
				using (TraceContext loTraceContext = new TraceContext()) {
					loTraceContext.TraceError(e, TraceEventType.Warning);
					return pfGetProxy(true).ReadScheduledBackupSettings();
				}
			}
		}
	}
}
