/*
 * Runs the update procedure once for each configuration item held by
 * CosmoDB.MakeConvDriver.ConfigDriver. Run walks the items and calls RunInt for each one; RunInt
 * may publish a .NET Remoting endpoint for a remote client, calls Update, and then records and
 * persists the return code. Update runs a fixed sequence of phases. Each phase is gated by
 * MakeConvDriver.MustExcutePhase, by whether the item is first or last, and by CanAccessDatabase.
 * The sequence is: service or app-pool stop, plugin deployment, cleanup, executable copy with
 * rollback, database creation and conversion, init data, menus, imports and notifications, and
 * finally the restart. Progress goes to formMessage and to the log writer kept in CosmoDB.ms_log.
 * Most state lives in static fields shared by every item, so the first non-OK code stored through
 * SetUpdateReturnCodeField stays in force for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Security.Principal;
using System.Diagnostics;
using System.Xml;
using System.Text.RegularExpressions;
using System.Net;
using System.Threading;
using System.Net.Mail;
using Microsoft.Win32;
using System.Collections;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Runtime.CompilerServices;

using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils.Computer;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;
using VALLAREX.Cosmo.Business;
using VALLAREX.Cosmo.Utils;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Configuration;
using System.Runtime.Serialization.Formatters;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;

namespace VALLAREX.Conversions
{
    public class clsMain
    {
        /// <summary>
        /// MAIN_SERVICE_NAME is the Windows service that StopBpointService and StartBpointService
        /// stop and start around the phases outside a SaaS environment. PROT_SERVICE_NAME_BPOINT is
        /// the service that AggSrvProt stops and restarts while it renames its parameter file.
        /// </summary>
        private const string MAIN_SERVICE_NAME = "BPoint Server";
        private const string PROT_SERVICE_NAME_BPOINT = "JaldarelKey";
        private const string PROT_SERVICE_NAME_COSMO = "PrtCOSMO";
        private const string PROT_SERVICE_NAME_MITOS = "ProtezMitos";
        private const string PROT_SERVICE_NAME_SISPAC32 = "PrtSISPAC";
        private const string MAIN_LINUXPROCESS_NAME = "BPointServer";
        private const string STUDIO_FILEPATH = @"prg\com\bpoint\dirstudio";
        private const string STUDIO_FILENAME = @"studio.xml";

        // Variabili di comodo, sostituiranno quelle usate nel COBOL
        internal static bool ms_UpdateDone;
        /// <summary>
        /// Return code for the whole process. It is written only through SetUpdateReturnCodeField,
        /// so it keeps the first failure reported by any item. RunInt traces it and
        /// pfSetExitCodeToConfig stores it in the lastmakeconvexitcode parameter.
        /// </summary>
        private static VALLAREX.Cosmo.Interop.MakeConvReturnCode ms_UpdateReturnCodeField;

        /// <summary>
        /// First-error-wins setter: the new code is taken only while the field still equals OK.
        /// Example: CopyFile sets CouldNotCopyFiles and throws. Update's catch then passes
        /// GenericError, which is ignored, so CouldNotCopyFiles is the value that gets persisted.
        /// </summary>
        private static void SetUpdateReturnCodeField(VALLAREX.Cosmo.Interop.MakeConvReturnCode pUpdateReturnCode)
        {
            if (ms_UpdateReturnCodeField == VALLAREX.Cosmo.Interop.MakeConvReturnCode.OK)
            {
                ms_UpdateReturnCodeField = pUpdateReturnCode;
            }
        }

        /// <summary>
        /// Line separator used to build the body of the notification mail in
        /// NotifyEndOfConversions.
        /// </summary>
        private static string CRLF = '\r'.ToString() + '\n'.ToString();
        /// <summary>
        /// Administrative login used for the SA connection info. Update resets both values from
        /// PostgreSQLServices.SYSADMINLOGIN and SYSADMINPWD for each item that can reach the
        /// database. UpdateDB can replace them with fixed alternatives or with values typed by the
        /// user, and ConnectDB logs the current user name.
        /// </summary>
        private static string user, pwd;
        /// <summary>
        /// Connection info carrying the administrative credentials. Update derives it from the
        /// WKIADMIN string by swapping in user and pwd, and UpdateDB rebuilds it whenever those
        /// credentials change. It is used to create logins and databases, to test the
        /// administrative login in ConnectDB, and by UpdateConfigFile.
        /// </summary>
        private static VALLAREX.DataAccess.Utils.ConnectionStringInfo m_ConnectionStringInfo_SA = null;
        /// <summary>
        /// Connection info for the application login, taken from the current SmartContext in
        /// Update. ConnectDB uses it to test whether the database exists and is intact, and every
        /// DBHandler opened for conversions and init data is built from it.
        /// </summary>
        private static VALLAREX.DataAccess.Utils.ConnectionStringInfo m_ConnectionStringInfo_WKIADMIN = null;

        /// <summary>
        /// Progress sink shared by every step. It is not assigned in this class. The steps call
        /// UpdateMessage on it directly, and only the final CloseForm call checks it for null, so
        /// it has to be set before Run starts.
        /// </summary>
        internal static IMessageForm formMessage = null;
        /// <summary>
        /// Scratch builder that is replaced with a freshly formatted message before each log or
        /// message-box call. It carries nothing from one step to the next.
        /// </summary>
        private static StringBuilder str = new StringBuilder();
        /// <summary>
        /// Minimum-duration timer. A step calls Start, does its work, and then, in a full run where
        /// IsElapsed is still false, sleeps for RemainingMills. Each such step therefore lasts at
        /// least the interval passed here (2000.0).
        /// </summary>
        private static Elapser ms_elap = new Elapser(2000.0);
        /// <summary>
        /// Collects one labelled split per phase through Start, Split and Stop. LogChrono writes
        /// the collected intervals and the total to the conversion log at the end of Update.
        /// </summary>
        private static VALLAREX.Utils.Chrono ms_cron = new VALLAREX.Utils.Chrono();
        /// <summary>
        /// Installation path read by RunInt from the PathCosmo parameter under Locale. The sentinel
        /// "__default_value__" means the parameter is missing, and Update then stops the item with
        /// ErrGettingCosmoPath.
        /// </summary>
        internal static string ms_cosmoPath = String.Empty;
        // variablie per memorizzare i percorsi dalla chiave di registro
        private static string ms_bpointPath = String.Empty;

        /// <summary>
        /// Channel registered by pfSetupRemoting and unregistered by pfTearDownRemoting. It stays
        /// null when the configured channel type is neither tcp nor http.
        /// </summary>
        private static IChannel ms_Channel;
        /// <summary>
        /// The single remotely published object. It is also stored in CosmoDB.RemoteMakeConv, where
        /// RunInt polls its status, RemoteConsole sends progress through it and UpdateDB asks the
        /// remote client for credentials.
        /// </summary>
        private static RemoteMakeConv ms_RemoteMakeConv;

        /// <summary>
        /// Bit flags returned by ConnectDB; several can be set together. For example, CON_ERR_NODB
        /// | CON_ERR_LOGINSA = 6 means the database is missing and the administrative login also
        /// failed. Flags are tested with (status &amp; flag) == flag, and only CON_OK (0) lets the
        /// loop in UpdateDB finish.
        /// </summary>
        [Flags]
        private enum DbStatus : int
        {
            CON_OK = 0,
            CON_ERR_NOSERVER = 1,
            CON_ERR_LOGINSA = 2,
            CON_ERR_NODB = 4,
            CON_ERR_DBEMPTY = 8,
            CON_ERR_LOGINWKIADMIN = 16,
        }

        /// <summary>
        /// Progress sink used when the update is driven remotely: every message goes to
        /// CosmoDB.RemoteMakeConv.ProgressUpdate with the Asterisk icon.
        /// </summary>
        public class RemoteConsole : IMessageForm
        {
            public void UpdateMessage(string pMessage)
            {
                // In a SaaS environment the active configuration name is appended in parentheses.
                // For example, message "X" with configuration "C01" is sent as "X (C01)"; an empty
                // or null name adds nothing.
                String lAppendToMessage = "";
                if (CosmoDB.MakeConvDriver.ConfigDriver.IsSaasEnvironment)
                {
                    lAppendToMessage = CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName;
                    if (!String.IsNullOrEmpty(lAppendToMessage))
                    {
                        lAppendToMessage = " (" + lAppendToMessage + ")";
                    }
                }
                CosmoDB.RemoteMakeConv.ProgressUpdate(pMessage + lAppendToMessage, MessageBoxIcon.Asterisk);
            }

            public void CloseForm()
            {
            }
        }

        /// <summary>
        /// Console sink: each progress message is written on its own line, and closing does
        /// nothing.
        /// </summary>
        public class messageConsole : IMessageForm
        {
            public void UpdateMessage(string pMessage)
            {
                System.Console.WriteLine(pMessage);
            }

            public void CloseForm()
            {
            }
        }

        #region FileCopyHistory
        /// <summary>
        /// Remembers which destination files were overwritten and where their previous content was
        /// saved, so that CopyFile can undo a failed copy through RollBack.
        /// </summary>
        internal class FileCopyHistoryManager
        {
            /// <summary>
            /// Static, so every instance shares the same map and the constructor never clears it.
            /// The key is the destination path and the value is the backup path; adding the same
            /// destination again replaces its backup entry.
            /// </summary>
            private static Hashtable ms_FilesCopied = new Hashtable();
            private String mBackUpPath = "";

            internal String BackUpPath
            {
                get
                {
                    return this.mBackUpPath;
                }
            }

            /// <summary>
            /// Starts from an empty backup folder: an existing folder is deleted recursively, any
            /// failure is ignored, and the folder is recreated if it is missing. If the delete
            /// failed, older backups stay in place and new ones overwrite them by file name.
            /// </summary>
            internal FileCopyHistoryManager(String pBackUpPath)
            {
                this.mBackUpPath = pBackUpPath;
                if (Directory.Exists(this.mBackUpPath))
                {
                    try
                    {
                        Directory.Delete(this.mBackUpPath, true);
                    }
                    catch (Exception)
                    {
                        //if this happens we may not be able to rollback
                    }
                }
                if (!Directory.Exists(this.mBackUpPath))
                {
                    Directory.CreateDirectory(this.mBackUpPath);
                }

            }

            /// <summary>
            /// Records that pDestPath was replaced and that its earlier content is in pBackUpPath.
            /// CopyFileAndBkp calls this only after the copy itself has succeeded.
            /// </summary>
            internal void AddElement(String pDestPath, String pBackUpPath)
            {
                ms_FilesCopied[pDestPath] = pBackUpPath;
            }

            /// <summary>
            /// Copies each saved backup back over its destination through CopyFileCore, in
            /// Hashtable order. Only files that already existed before the copy were recorded, so
            /// files newly created by CopyFileAndBkp remain after a rollback. A failing restore
            /// throws and stops the remaining restores.
            /// </summary>
            internal void RollBack()
            {
                foreach (DictionaryEntry currDictEntry in ms_FilesCopied)
                {
                    CopyFileCore(currDictEntry.Value as String, currDictEntry.Key as String);
                }
            }
        }
        #endregion

        /// <summary>
        /// Created by the first CopyFileAndBkp call with the backup folder prg\tempterm\bckdir
        /// under cosmoPath. It is then kept for the rest of the process, across all configuration
        /// items.
        /// </summary>
        private static FileCopyHistoryManager ms_FileCopyHistoryManager = null;

        /// <summary>
        /// Processes every configuration item in turn, then writes a summary entry with the elapsed
        /// time. Exceptions end the loop early and are only traced. Failures inside an item are
        /// mostly absorbed by RunInt and reported through ms_UpdateReturnCodeField and Message.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void Run(object pargs)
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    lgTc.TraceMessage("ConfigItems.Count =" + CosmoDB.MakeConvDriver.ConfigDriver.ConfigItems.Count, System.Diagnostics.TraceEventType.Information);
                    DateTime ldt1 = DateTime.Now;
                    Message.AddMessageBoxEntry("Inizio procedura di aggiornamento", "", System.Windows.Forms.MessageBoxIcon.Asterisk);
                    foreach (ConfigItem currCfgItem in CosmoDB.MakeConvDriver.ConfigDriver.ConfigItems)
                    {
                        // The order is: clear SaaSConfig, activate the item in ConfigDriver, then
                        // set SaaSConfig to the item name. Update reads both
                        // ConfigDriver.ActiveConfig and SaaSConfig.Config, so both must name the
                        // same item before RunInt is called.
                        SaaSConfig.SetConfig("");
                        lgTc.TraceMessage("Processing config=" + currCfgItem.ConfigName + "IsFirst=" + currCfgItem.IsFirst + " IsLsst=" + currCfgItem.IsLast, System.Diagnostics.TraceEventType.Information);
                        CosmoDB.MakeConvDriver.ConfigDriver.SetActiveConfig(currCfgItem);
                        SaaSConfig.SetConfig(currCfgItem.ConfigName);
                        RunInt(pargs);
                    }
                    SaaSConfig.SetConfig("");
                    // Only the Minutes and Seconds components of the TimeSpan are printed. A run
                    // of 1 h 2 min 3 s is reported as 2 min, 3 sec.
                    TimeSpan lts1 = DateTime.Now - ldt1;
                    Message.AddMessageBoxEntry("Fine procedura di aggiornamento tempo impiegato " + lts1.Minutes + " min., " + lts1.Seconds + " sec.", "", System.Windows.Forms.MessageBoxIcon.Asterisk);

                    // When message boxes were not shown during execution, the logged entries are
                    // gathered into a file and opened at the end. This happens only if
                    // MakeConvDriver allows user interaction.
                    if (!Message.ShowMsgBoxWhileExecuting)
                    {
                        if (CosmoDB.MakeConvDriver != null)
                        {
                            if (CosmoDB.MakeConvDriver.UserInteractionAllowed)
                            {
                                pfShowMessages();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }
            }
        }


        /// <summary>
        /// Writes every logged message-box entry, with time, configuration and text separated by
        /// blank lines, into a file, then opens it. Nothing is written when no entry was logged.
        /// Any failure is traced as a warning and not rethrown.
        /// </summary>
        private static void pfShowMessages()
        {
            try
            {
                if (Message.LoggedMessagesBox.Count == 0)
                {
                    return;
                }

                StringBuilder lMessages = new StringBuilder();
                lMessages.Append("I seguenti messaggi sono stati emessi dall'applicazione durante l'esecuzione" + Environment.NewLine + Environment.NewLine);
                foreach (LoggedMessageBox currMessage in Message.LoggedMessagesBox)
                {
                    lMessages.Append( currMessage.Time + "\tCodice cliente: " + currMessage.Config + " - " + currMessage.Message + Environment.NewLine + Environment.NewLine);
                }
                pfCreateFileAndOpenIt(lMessages.ToString());
            }
            catch (Exception ex)
            {
                using (TraceContext lgTc = new TraceContext())
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                }
            }
        }

        /// <summary>
        /// The file goes to the log folder under WSIOTempManager's root temp path, named
        /// cnv_Update_ plus a yyyyMMddHHmmss stamp. Process.Start with a file name opens it in the
        /// application associated with .log files.
        /// </summary>
        private static void pfCreateFileAndOpenIt(String p)
        {
            String fileName = Env.PreparePath(WSIOTempManager.GetRootTempPath() + @"\" + @"log\");
            String fileName2 = Env.PreparePath(fileName, "cnv_Update_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log");
            System.IO.File.WriteAllText(fileName2, p);
            Process.Start(fileName2);
        }

        /// <summary>
        /// Handles one configuration item from start to end. The outer catch records GenericError
        /// and shows the exception text. The outer finally always runs four independently guarded
        /// steps and then sets ms_UpdateDone. On the last item, Application.Exit is requested here,
        /// before Run prints its summary.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void RunInt(object pargs)
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {

                try
                {

                    // Only the persisted lastmakeconvexitcode is reset to OK.
                    // ms_UpdateReturnCodeField keeps any code set while processing an earlier
                    // item, and pfSetExitCodeToConfig writes that value back in the finally.
                    pfResetExitCodeToConfig();

                    // Recupero il path da utilizzare all'interno della procedura di aggiornamento
                    VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "PathCosmo", "Locale", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref ms_cosmoPath);
                    // Both path parameters fall back to the literal "__default_value__" when they
                    // are missing. Update compares against that sentinel to detect a missing path.
                    VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Path", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref ms_bpointPath);
                    // In a full run the marker file prg\aincorso.tst is created before any work
                    // and removed in the outer finally. Its presence on disk therefore marks a run
                    // that is still going or one that ended without reaching that finally.
                    if (CosmoDB.MakeConvDriver.IsFUllMK)
                    {
                        pfScriviFileIncorso();
                    }


                    lgTc.TraceMessage("IsRemoteMK=" + CosmoDB.MakeConvDriver.IsRemoteMK, System.Diagnostics.TraceEventType.Information);
                    // Remote mode publishes the endpoint, then polls once a second until the
                    // remote client sets the status to running. A fake call gives up after 5
                    // seconds and any other call after 1 minute. The exception goes to the outer
                    // catch, so Update is skipped and GenericError is recorded.
                    if (CosmoDB.MakeConvDriver.IsRemoteMK)
                    {
                        //Setup Remoting
                        pfSetupRemoting();
                        DateTime ldtstart = DateTime.Now;
                        while (CosmoDB.RemoteMakeConv.m_RemoteMakeConvStatus != RemoteMakeConvStatus.running)
                        {
                            lgTc.TraceMessage("Waiting for start", System.Diagnostics.TraceEventType.Information);

                            if (CosmoDB.MakeConvDriver.IsFakeCall && (DateTime.Now - ldtstart) > new TimeSpan(0, 0, 5))
                            {
                                throw new Exception("More than 5 seconds has passed waiting for client to connect");
                            }

                            if ((DateTime.Now - ldtstart) > new TimeSpan(0, 1, 00))
                            {
                                throw new Exception("More than 1 minute has passed waiting for client to connect");
                            }
                            Thread.Sleep(1000);
                        }
                    }

                    // Update handles most failures itself. Anything it does throw is traced here
                    // and rethrown to the outer catch, after the finally below has closed the
                    // remote session.
                    try
                    {
                      
                        Update();
                      
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                        throw;
                    }
                    finally
                    {
                        // In remote mode the client is told the run has finished, unless this was
                        // a fake call that the client already aborted. The endpoint and channel
                        // are then released, so each item publishes and removes its own endpoint.
                        lgTc.TraceMessage("ms_UpdateReturnCode1=" + ms_UpdateReturnCodeField, System.Diagnostics.TraceEventType.Information);

                        //Terminate remoting
                        if (CosmoDB.MakeConvDriver.IsRemoteMK)
                        {
                            lgTc.TraceMessage("isFakeAborted=" + CosmoDB.RemoteMakeConv.isFakeAborted, System.Diagnostics.TraceEventType.Information);
                            if (!CosmoDB.RemoteMakeConv.isFakeAborted)
                            {
                                CosmoDB.RemoteMakeConv.Finished();
                            }
                            pfTearDownRemoting();

                        }
                    }
                }
                catch (Exception ex)
                {
                    // GenericError is stored only if no more specific code was recorded earlier.
                    // The full exception text is then shown through Message.
                    clsMain.SetUpdateReturnCodeField(VALLAREX.Cosmo.Interop.MakeConvReturnCode.GenericError);
                    Message.Show(ex.ToString());
                }
                finally
                {
                    lgTc.TraceMessage("ms_UpdateReturnCode2=" + ms_UpdateReturnCodeField, System.Diagnostics.TraceEventType.Information);
                    // Each closing step has its own try, so a failure in one cannot skip the
                    // others. The document status runs before the exit code is written, so a
                    // GenericError set by that step is included in the persisted value.
                    try
                    {
                        pfSetUPdocumentStatusIfRequired();
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                        SetUpdateReturnCodeField(VALLAREX.Cosmo.Interop.MakeConvReturnCode.GenericError);
                    }
                    try
                    {
                        pfSetExitCodeToConfig();
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    }

                    try
                    {
                        // Application.Exit is requested only while processing the last item. It
                        // runs before the marker file is removed and before Run writes its final
                        // summary entry.
                        if (CosmoDB.MakeConvDriver.ConfigDriver.IsLast)
                        {
                            pfShutDownApp();
                        }
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    }
                    try
                    {
                        if (CosmoDB.MakeConvDriver.IsFUllMK)
                        {
                            pfRimuoviFileIncorso();
                        }
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    }
                    // Set after every item, whether it succeeded or failed.
                    ms_UpdateDone = true;
                }
            }
        }

        /// <summary>
        /// Runs only when the item finished with the field still OK and MakeConvDriver carries
        /// LivePatchUpdateExInfo. It sets the related document, identified by section, tab and
        /// object codes, to the fixed status value 3 through WebServices.UpdateDocumentStatus.
        /// Errors are traced and not rethrown.
        /// </summary>
        private static void pfSetUPdocumentStatusIfRequired()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    if (ms_UpdateReturnCodeField == VALLAREX.Cosmo.Interop.MakeConvReturnCode.OK)
                    {
                        LivePatchUpdateExInfo llLivePatchUpdateExInfo = CosmoDB.MakeConvDriver.LivePatchUpdateExInfo;
                        if (llLivePatchUpdateExInfo != null)
                        {
                            lgTc.TraceMessage("lLivePatchUpdateExInfo=" + llLivePatchUpdateExInfo.ToString(), System.Diagnostics.TraceEventType.Information);
                            WebServices lgWebServices = new WebServices();
                            ActiveContentType lact = new ActiveContentType(llLivePatchUpdateExInfo.codSezione, llLivePatchUpdateExInfo.codTab);
                            HomePageItem lhpi = new HomePageItem(lact, llLivePatchUpdateExInfo.codOggetto);
                            Int32 lStatus = 3;
                            lgWebServices.UpdateDocumentStatus(lhpi, lStatus);
                        }
                        else
                        {
                            lgTc.TraceMessage("lLivePatchUpdateExInfo=null", System.Diagnostics.TraceEventType.Information);
                        }

                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Called at the start of each item: writes OK into the
        /// Server/Settings/lastmakeconvexitcode parameter, so a crash before the end leaves OK
        /// rather than the previous run's code. Failures are only traced.
        /// </summary>
        private static void pfResetExitCodeToConfig()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    lgTc.TraceMessage("clsMain.ms_UpdateReturnCodeField=" + clsMain.ms_UpdateReturnCodeField, System.Diagnostics.TraceEventType.Information);
                    VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Settings", "lastmakeconvexitcode", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, MakeConvReturnCode.OK);
                }
                catch (Exception ex)
                {lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Stores the current ms_UpdateReturnCodeField in the same lastmakeconvexitcode parameter
        /// that pfResetExitCodeToConfig cleared. Failures are only traced.
        /// </summary>
        private static void pfSetExitCodeToConfig()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    lgTc.TraceMessage("clsMain.ms_UpdateReturnCodeField=" + clsMain.ms_UpdateReturnCodeField, System.Diagnostics.TraceEventType.Information);
                    VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Settings", "lastmakeconvexitcode", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, clsMain.ms_UpdateReturnCodeField);
                }
                catch (Exception ex)
                {lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }
            }
        }
        /// <summary>
        /// Runs the phases for the active configuration item. Early returns (fake call, missing
        /// paths, non-administrator first item) skip every phase but still reach the outer finally.
        /// That finally shuts down SmartConnection, closes the log, may send mail and records the
        /// end time. The phases themselves sit in a try whose finally restarts the service or app
        /// pools whenever LivePatchType.RequiresServerRestart, so an exception or early return
        /// after the stop still restarts them. Exceptions are logged and turned into GenericError,
        /// which takes effect only if nothing was set before.
        /// </summary>
        internal static void Update()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                DateTime lStart = DateTime.Now;
                try
                {
                    // The start entry shows the configuration and its position, for example
                    // "Inizio C01 (2/5)" for the second of five items.
                    Message.AddMessageBoxEntry("Inizio " + SaaSConfig.Config +
                                                        " (" + CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.Position +
                                                        "/" + CosmoDB.MakeConvDriver.ConfigDriver.ConfigItems.Count +
                                                            ")", "", System.Windows.Forms.MessageBoxIcon.Asterisk);

                    
                    // Each item gets a new log file named cnv plus a yyyyMMddHHmmss stamp, stored
                    // in CosmoDB.ms_log. Later steps and the outer finally write to it, and
                    // ImportModelliDiPratica derives its import file name from it.
                    string lLogTempFolder = Env.PreparePath(WSIOTempManager.GetRootTempPath() + @"\log\");
                    Env.CreatePath(lLogTempFolder);
                    string lLogPath = Env.PreparePath(lLogTempFolder, "cnv" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log");
                    CosmoDB.ms_log = new LogWriter(lLogPath);
                    CosmoDB.ms_log.WriteMessage("IsRemoteMK=" + CosmoDB.MakeConvDriver.IsRemoteMK);

                    //se richiesto un test di chiamata ricevendo la request non effuettio altro e chiudo
                    #region Test di chiamata
                    if (CosmoDB.MakeConvDriver.IsFakeCall)
                    {
                        // A fake call only proves that the request arrives: it logs and returns
                        // before any phase. The outer finally still runs but skips the mail and
                        // the end messages because IsFakeCall is checked there.
                        formMessage.UpdateMessage("Test di chiamata alla MakeConv");
                        CosmoDB.ms_log.WriteMessage("IsFakeCall=" + CosmoDB.MakeConvDriver.IsFakeCall); 
                        return;
                    }
                    #endregion

                    // The UI culture is chosen from the database default, or it-IT, before any
                    // phase runs.
                    SetUpCurrentUICulture();

                    //Controllo la presenza di ambiente operativo supportato dal prodotto + data fine validità
                    #region osCheck
                    try
                    {
                        // The operating-system warning is shown only in a full run, and only when
                        // the server reports OSSupport.Supported. It gives the release and period
                        // from which certification ends. A failing check is only traced.
                        SystemServices srv = new SystemServices();
                        SystemInfo sysInfo = srv.GetServerSystemInfo();
                        if (sysInfo.osIsSupported == OSSupport.Supported && CosmoDB.MakeConvDriver.IsFUllMK)
                        {
                            string messageToShow = "Direzione Studio " + "\n" + Environment.MachineName + " - " + sysInfo.osName;
                            messageToShow += string.Format("\nAttenzione: Per il sistema operativo del server corrente e' prevista la dismissione della certificazione a partire dalla rel. {0} ({1})", sysInfo.osDuedateRelease, sysInfo.osDuedatePeriod);
                            Message.Show(messageToShow, "Informazioni di Sistema", System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    }
                    #endregion

                    // Turns off the Windows Forms cross-thread call check for the whole process.
                    Control.CheckForIllegalCrossThreadCalls = false;

                    // Starts the chrono; each later phase records a split with its own label, and
                    // LogChrono prints them at the end.
                    ms_cron.Start(Locale.CLSMAIN_MSG_INAGG);

                   
                    // A missing path ends the item before any service is stopped. The code is
                    // recorded and the message shown, but nothing else is undone because nothing
                    // has changed yet.
                    if (ms_cosmoPath == "__default_value__")
                    {
                        CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_VALKEYPATHCOSMOKO);
                        Message.Show(Locale.CLSMAIN_MSG_VALKEYPATHCOSMOKO, ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                        clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.ErrGettingCosmoPath);
                        return;
                    }

                    if (ms_bpointPath == "__default_value__")
                    {
                        CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_VALKEYPATHKO);
                        Message.Show(Locale.CLSMAIN_MSG_VALKEYPATHKO2, ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_PROCAGGINT);
                        clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.ErrGettingBPointPath);
                        return;
                    }

                    //attesa inizio aggiornamento
                    ms_elap.Start();
                    // Start of the update proper; the ms_elap interval started just above pads
                    // this message step in a full run.
                    formMessage.UpdateMessage(Locale.CLSMAIN_MSG_INPROCAGG);
                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_INPROCAGG);

                    // The nested ifs mean the padding sleep happens only in a full run and only
                    // when the interval has not yet passed; partial runs never wait.
                    if (!ms_elap.IsElapsed)
                    if (CosmoDB.MakeConvDriver.IsFUllMK)
                    {
                        Thread.Sleep((int)ms_elap.RemainingMills);
                    }

                    // The administrator check runs only for the first item. The AppDomain
                    // principal policy is set to WindowsPrincipal so that Thread.CurrentPrincipal
                    // can be cast to WindowsPrincipal and tested for the Administrator role. A
                    // failure records NoAdmin and returns before anything is stopped.
                    if (CosmoDB.MakeConvDriver.ConfigDriver.IsFirst)
                    {
                    #region utente non amministratore
                    ms_elap.Start();
                    formMessage.UpdateMessage(Locale.CLSMAIN_MSG_VERAMM);
                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_VERAMM);
                    AppDomain myDomain = Thread.GetDomain();
                    myDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                    WindowsPrincipal p = (WindowsPrincipal)Thread.CurrentPrincipal;
                    if (!p.IsInRole(WindowsBuiltInRole.Administrator))
                    {
                        CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_UTENTEKO);
                        Message.Show(Locale.CLSMAIN_MSG_UTENTEKO2, ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_PROCAGGINT);
                        clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.NoAdmin);
                        return;
                    }
                    #endregion // utente non amministratore
                    }

                    //attesa di completamento delle operazioni
                    if (!ms_elap.IsElapsed)
                    if (CosmoDB.MakeConvDriver.IsFUllMK)
                    {
                        Thread.Sleep((int)ms_elap.RemainingMills);
                    }
                    //in base al tipo di aggiornamento in livepatch va fatto lo start/stop ;
                    // in caso di full va fatto sempre
                    if (CosmoDB.MakeConvDriver.LivePatchType.RequiresServerRestart)
                    {
                        StopBpointService();
                    }

                    //copiatura degli eseguibili e altri file all'interno degli address space
                    try
                    {

                            #region stop servizio
                            // Records the time spent up to here, including the stop, as its own
                            // split.
                            ms_cron.Split(Locale.CLSMAIN_MSG_STOPSERVIZIO2);
                            #endregion

                            // PLUGIN phase: reloads the plugin provider's configuration, then
                            // deploys and updates the plugin installations through
                            // ManifestInstallAndUpdateEx.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("PLUGIN"))
                            {
                                VALLAREX.Cosmo.Interop.ServerPluginInstancesProvider.ConfiguredProvider.ReloadConfiguration();
                                VALLAREX.Cosmo.Business.ManifestInstallAndUpdateEx lManifestInstallAndUpdateEx = new ManifestInstallAndUpdateEx();
                                lManifestInstallAndUpdateEx.DeployAndUpdatePluginsInstallation();
                            }

                            #region pulizie
                            // Cleanup runs for every item and every phase selection. Each cleanup
                            // inside is guarded on its own.
                            pfPuliziaFileECartelle();
                            #endregion

                            #region copia dei file eseguibili
                            // Executables are copied only with the SC phase and only for the first
                            // item. CopyFile may roll back and throw InteropException, which skips
                            // every later phase and goes to the outer catch.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("SC"))
                            {
                                if (CosmoDB.MakeConvDriver.ConfigDriver.IsFirst)
                                {
                                    CopyFilesToServerExecutionDirectories();
                                }
                            }
                            #endregion
                            #region rimozione lock files
                            // FULL phase, first item only: removes the lock file
                            // prg\tempterm\agbp.lck.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("FULL"))
                            {
                                if (CosmoDB.MakeConvDriver.ConfigDriver.IsFirst)
                                {
                                    pfRemoveLocksetupprodottigrafici();
                                }
                            }
                            #endregion

                            #region aggiornamento licenza
                            // FULL phase: writes the protection-mode file through AggLicnza, for
                            // every item.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("FULL"))
                            {
                                AggLicnza();
                            }
                            #endregion

                            // Only when the item has a connection string. If serversmart is
                            // ACTIVE, the PostgreSQL server is checked or installed first; a
                            // failure returns, which skips every later phase but still restarts
                            // the service. Both connection infos are then rebuilt. The
                            // administrative user and password are reset each time because
                            // UpdateDB may have replaced them while processing an earlier item.
                            if (CanAccessDatabase)
                            {
                            #region Controllo che il server DB sia installato
                            string strStatoCosmoSmart = "";
                            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "serversmart", "", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref strStatoCosmoSmart);
                            if (strStatoCosmoSmart.ToUpper() == "ACTIVE")
                            {
                                var lDbPostgreSQLOk = CheckDbPostgreSQL();
                                if (!lDbPostgreSQLOk)
                                {
                                    return;
                                }
                            }
                            #endregion

                            //la gestione delle autenticazioni avviene nel checkdb in quanto deve verificare
                            //se la password del sa è stata cambiata o meno

                                user = PostgreSQLServices.SYSADMINLOGIN;
                                pwd = PostgreSQLServices.SYSADMINPWD;
                                #region connectionStrings
                                // WKIADMIN info comes from the current SmartContext. The SA info
                                // is the same provided string with the administrative user and
                                // password swapped in, so both point to the same server, port and
                                // database.
                                m_ConnectionStringInfo_WKIADMIN = VALLAREX.DataAccess.Interop.SmartContextBasedConnectionStringInfoProvider.GetConnectionStringInfo(SmartContext.GetSmartContext());
                                m_ConnectionStringInfo_SA = new VALLAREX.DataAccess.Utils.ConnectionStringInfo(VALLAREX.DataAccess.Utils.ConnectionStringInfo.ReplaceUserNameAndPwdInCnString(m_ConnectionStringInfo_WKIADMIN.ProvidedCnString, user, pwd));
                                #endregion
                            }
                            
                            // Every database phase needs both its phase name and
                            // CanAccessDatabase. UpdateDB relies on the two connection infos set
                            // just above under the same CanAccessDatabase test.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("DBCONV"))
                            {
                                if (CanAccessDatabase)
                                {
                                    UpdateDB();
                                }
                            }
                            // INITDATA phase: languages, init data, profiles, geographic data and
                            // price lists through UpdateInitData.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("INITDATA"))
                            {
                                if (CanAccessDatabase)
                                {
                                    UpdateInitData();
                                }
                            }
                            // UpdateConfigFile runs for FULL even without a connection string. It
                            // reads m_ConnectionStringInfo_SA, which was set above only when
                            // CanAccessDatabase held.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("FULL"))
                            {
                                UpdateConfigFile();
                            }

                            if (CosmoDB.MakeConvDriver.MustExcutePhase("MENU"))
                            {
                                if (CanAccessDatabase)
                                {
                                    UpdateMenues();
                                }
                            }

                            if (CosmoDB.MakeConvDriver.MustExcutePhase("MODPRA"))
                            {
                                if (CanAccessDatabase)
                                {
                                    ImportModelliDiPratica();
                                }
                            }

                            // The integration marker files are written for every item, whatever
                            // phases are selected.
                            pfWriteIntegrationFileForSP();

                            // FULL phase with database access: CosmoDB decides whether a reindex
                            // is needed; failures are logged as warnings only.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("FULL"))
                            {
                                if (CanAccessDatabase)
                                {
                                    ReindexIFRequired();
                                }
                            }

                            #region Installazione/Aggiornamento Srv e Plus Service
                            // FULL phase: the update service and the plus service are handled,
                            // each only for the first item and each with its own error handling.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("FULL"))
                            {
                                InstallAggSrvAndPlusSrv();
                            }
                            #endregion Installazione/Aggiornamento Srv

                            #region Copia Manuali
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("COPYMANUAL"))
                            {
                                CopyManuali();
                            }
                            #endregion
                            #region Messaggio in bacheca
                            // The bulletin message is attempted for every item; the method itself
                            // returns at once when the item has no database access.
                            UpdateMessaggioInBacheca();
                            #endregion Messaggio in bacheca

                            // FULL phase: protection service parameter file rename through
                            // AggSrvProt.
                            if (CosmoDB.MakeConvDriver.MustExcutePhase("FULL"))
                            {
                                AggSrvProt();
                            }
                        
                    }
                    finally
                    {
                        // Matches the stop above. StartBpointService catches and logs its own
                        // errors, so a failed start does not hide an exception thrown by the
                        // phases.
                        if (CosmoDB.MakeConvDriver.LivePatchType.RequiresServerRestart)
                        {
                            StartBpointService();
                        }
                    }

                    //finalizzazione

                    ms_cron.Stop(Locale.CLSMAIN_MSG_TERMINEPROC);
                    // The chrono is stopped only when the phases completed. After an exception no
                    // timing summary is written to the log.
                    LogChrono(ms_cron);

                }
                catch (Exception ex)
                {
                    // ms_log is null when the failure happened before the log writer was created,
                    // for example while preparing the log folder.
                    if (CosmoDB.ms_log != null)
                    {
                        CosmoDB.ms_log.WriteException(ex);
                    }
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    SetUpdateReturnCodeField(MakeConvReturnCode.GenericError);
                    return;
                }
                finally
                {
                    try
                    {
                        // Runs after every item, whatever the outcome. Errors are written to the
                        // log without rethrowing, so the log close and mail below still run.
                        VALLAREX.DataAccess.Core.SmartConnection.ShutDown(true);
                    }
                    catch (Exception ex)
                    {
                        if (CosmoDB.ms_log != null)
                        {
                            CosmoDB.ms_log.WriteException(ex, false);
                        }
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    }
                    try
                    {
                        if (CosmoDB.ms_log != null)
                            CosmoDB.ms_log.Close();


                        // Mail goes out only for FULL, non-fake runs. The log file is closed
                        // first, so NotifyEndOfConversions attaches the finished file.
                        if (CosmoDB.MakeConvDriver.MustExcutePhase("FULL"))
                        {
                            if (!CosmoDB.MakeConvDriver.IsFakeCall)
                            {
                                formMessage.UpdateMessage("Invio mail di notifica");
                                CosmoDB.ms_log.WriteMessage("Invio mail di notifica");
                                NotifyEndOfConversions();
                            }
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                        CosmoDB.ms_log.WriteException(ex);
                    }
                    
                    if (!CosmoDB.MakeConvDriver.IsFakeCall)
                    {
                        formMessage.UpdateMessage(Locale.CLSMAIN_MSG_PROCAGGTERM);
                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_PROCAGGTERMOK);
                    }
                    // On the last item the progress form is closed. A final information message is
                    // then shown, unless serversmart is ACTIVE or the call was fake.
                    if (CosmoDB.MakeConvDriver.ConfigDriver.IsLast)
                    {
                        if (formMessage != null)
                        {
                            formMessage.CloseForm();
                        }

                        String strStatoCosmoSmart = "";
                        VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "serversmart", "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref strStatoCosmoSmart);
                        if (strStatoCosmoSmart.ToUpper() != "ACTIVE" && (!CosmoDB.MakeConvDriver.IsFakeCall))
                        {
                            Message.Show(Locale.CLSMAIN_MSG_PROCAGGTERM, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Information, false);
                        }
                    }

                    // The end entry carries the item's elapsed time as Minutes and Seconds
                    // components, like the start entry, for example "Fine C01 (2/5) tempo
                    // impiegato 3 min., 12 sec.".
                    TimeSpan ts = DateTime.Now - lStart;
                    Message.AddMessageBoxEntry("Fine " + SaaSConfig.Config +
                                                        " (" + CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.Position +
                                                        "/" + CosmoDB.MakeConvDriver.ConfigDriver.ConfigItems.Count +
                                                            ") tempo impiegato " + ts.Minutes + " min., " + ts.Seconds + " sec.", "", System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
        }


        /// <summary>
        /// Requests Application.Exit; RunInt calls it only while processing the last configuration
        /// item.
        /// </summary>
        private static void pfShutDownApp()
        {
            Application.Exit();
        }

        /// <summary>
        /// Writes one log line per chrono interval, pairing label i+1 with interval i, followed by
        /// the formatted total time.
        /// </summary>
        private static void LogChrono(VALLAREX.Utils.Chrono pCron)
        {
            CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_TEMESECCONV);
            for (int i = 0; i < pCron.Count; i++)
            {
                CosmoDB.ms_log.WriteMessage("\t" + pCron.Labels[i + 1] + ":  " + Format(pCron.Intervals[i]) + " mm:ss");
            }
            str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_TEMTOTESECCONV, Format(pCron.TotalTime)));
            CosmoDB.ms_log.WriteMessage(str.ToString());
        }

        /// <summary>
        /// Minutes and Seconds components with two digits each: 75 seconds gives "01:15". Hours are
        /// not shown, so 1 h 2 min 3 s gives "02:03".
        /// </summary>
        private static string Format(TimeSpan pSpan)
        {
            return String.Format("{0:D2}:{1:D2}", pSpan.Minutes, pSpan.Seconds);
        }


        /// <summary>
        /// Disconnects the published object and then unregisters the channel, skipping whichever is
        /// null. Errors are traced as warnings so that RunInt's finally can continue.
        /// </summary>
        private static void pfTearDownRemoting()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    if (ms_RemoteMakeConv != null)
                    {
                        RemotingServices.Disconnect(ms_RemoteMakeConv);
                    }
                    if (ms_Channel != null)
                    {
                        ChannelServices.UnregisterChannel(ms_Channel);
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                }
            }

        }

        /// <summary>
        /// Reads mkport (default "9998") and mkchannel (default "tcp", matched in any case). It
        /// registers a TCP or HTTP channel, applies the remoting config file, and publishes a new
        /// RemoteMakeConv at the endpointmk URI (default "ENDPOINTMK"). A channel value other than
        /// tcp or http registers no channel here. Errors are traced and rethrown, so RunInt's outer
        /// catch records GenericError.
        /// </summary>
        private static void pfSetupRemoting()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    String lmkPort = "";
                    VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Remoting", "mkport", "9998", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lmkPort);

                    String lmkChannel = "";
                    VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Remoting", "mkchannel", "tcp", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lmkChannel);

                    if (lmkChannel.ToUpper() == "TCP")
                    {
                        IDictionary props = new Hashtable();
                        try
                        {
                            // A port that does not parse as an integer falls back to 9998 for TCP.
                            props["port"] = int.Parse(lmkPort);
                        }
                        catch
                        {
                            props["port"] = 9998;
                        }
                        // TypeFilterLevel.Full is set both in the channel properties and on the
                        // server formatter provider, letting the binary formatter deserialize any
                        // serializable type received from the client.
                        props["typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
                        // Create the channel sink providers and 
                        // specify the required security level.
                        BinaryClientFormatterSinkProvider clientProvider =
                            new BinaryClientFormatterSinkProvider();
                        BinaryServerFormatterSinkProvider serverProvider =
                            new BinaryServerFormatterSinkProvider();
                        VALLAREX.Utils.Remoting.LoggingServerSinkProvider lLoggingServerSinkProvider = new VALLAREX.Utils.Remoting.LoggingServerSinkProvider();
                        // Next places the logging sink after the binary formatter in the server
                        // sink chain, so incoming calls pass through it once they are
                        // deserialized.
                        serverProvider.Next = lLoggingServerSinkProvider;
                        serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

                        ms_Channel = new TcpChannel(props, clientProvider, serverProvider);
                        ChannelServices.RegisterChannel(ms_Channel);
                    }

                    if (lmkChannel.ToUpper() == "HTTP")
                    {
                        IDictionary props1 = new Hashtable();
                        try
                        {
                            props1["port"] = int.Parse(lmkPort);
                        }
                        catch
                        {
                            // For HTTP the fallback port is 9999. For example, mkport "abc" with
                            // channel http listens on 9999, while the same value with tcp listens
                            // on 9998.
                            props1["port"] = 9999;
                        }
                        props1["typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

                        // Create the channel sink providers and 
                        // specify the required security level.
                        BinaryClientFormatterSinkProvider clientProvider =
                            new BinaryClientFormatterSinkProvider();
                        BinaryServerFormatterSinkProvider serverProvider =
                            new BinaryServerFormatterSinkProvider();
                        VALLAREX.Utils.Remoting.LoggingServerSinkProvider lLoggingServerSinkProvider = new VALLAREX.Utils.Remoting.LoggingServerSinkProvider();
                        serverProvider.Next = lLoggingServerSinkProvider;
                        serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

                        ms_Channel = new HttpChannel(props1, clientProvider, serverProvider);
                        ChannelServices.RegisterChannel(ms_Channel);
                    }

                    // The file makeconvertions.exe.config in the application base directory is
                    // applied after the channel is registered, whatever channel was chosen.
                    String lconfigFile = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory.ToString(), "makeconvertions.exe.config");
                    RemotingConfiguration.Configure(lconfigFile);

                    String lendPointMk = "";
                    VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Remoting", "endpointmk", "ENDPOINTMK", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lendPointMk);

                    ms_RemoteMakeConv = new RemoteMakeConv();

                    lgTc.TraceMessage("endPointMK=" + lendPointMk);
                    // Marshal publishes this single instance at the configured URI. Storing it in
                    // CosmoDB.RemoteMakeConv lets RunInt wait for its status and lets UpdateDB ask
                    // the remote client for credentials.
                    RemotingServices.Marshal(ms_RemoteMakeConv, lendPointMk);
                    CosmoDB.RemoteMakeConv = ms_RemoteMakeConv;
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    throw;
                }
            }

        }

        /// <summary>
        /// The check is skipped when checklicenseonupdate equals "false" in any case. Otherwise the
        /// license status for LicenseProductType.BPOINTDS must be exactly "ATTIVO", or an
        /// InteropException aborts the caller.
        /// </summary>
        private static void checkCanUpdateAccordingToLicence()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                String lcheckLicense = "true";
                LicenseProductType lLicenseProductType = LicenseProductType.BPOINTDS;
                VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Settings", "checklicenseonupdate", "true", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lcheckLicense);
                if (lcheckLicense.ToUpper() == "FALSE")
                {
                    return;
                }
                else
                {
                    LicenseServices lLicenseServices = new LicenseServices();
                    LicenseExpirationInfo lLicenseExpirationInfo = lLicenseServices.GetLicenseExpirationInfo(lLicenseProductType);
                    lgTc.TraceMessage("lLicenseExpirationInfo.Status=" + lLicenseExpirationInfo.Status);
                    if ("ATTIVO" != lLicenseExpirationInfo.Status)
                    {
                        throw new InteropException("Lo stato della licenza è " + lLicenseExpirationInfo.Status + ". Impossibile aggiornare");
                    }
                }
            }
        }

        /// <summary>
        /// Languages are updated through their own handler first. Then the init-data import and the
        /// three profile updates run in one transaction, and Commit is skipped if any of them
        /// throws. Geographic data and price lists follow after the commit, and each catches its
        /// own errors, so a failure there leaves the committed data in place. Exceptions from the
        /// transactional part reach Update's catch.
        /// </summary>
        private static void UpdateInitData()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                
                ms_elap.Start();

                #region Language Info
                using (DBHandler lDBHandler = new DBHandler(CosmoDB.ms_log, m_ConnectionStringInfo_WKIADMIN))
                {
                    CosmoDB.ms_log.WriteMessage("Updating languagesinfo Table");
                    CosmoDB.UpdatelanguagesinfoTable(lDBHandler);
                    CosmoDB.ms_log.WriteMessage("Updated languagesinfo Table");
                }
                #endregion Language Info

                formMessage.UpdateMessage(Locale.CLSMAIN_MSG_ESECAGGPAC);
                CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_INIMPPAC);

                using (DBHandler lDBHandler = new DBHandler(CosmoDB.ms_log, m_ConnectionStringInfo_WKIADMIN))
                {
                    using (SmartTransaction lTransaction = lDBHandler.BeginTransaction())
                    {
                        CosmoDB lCosmoDB = CosmoDB.CreateCosmoDB(lDBHandler, CosmoDB.ms_log);

                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_CREALISTAPAC);
                        // The init-data directory comes from SystemServices.MainInitDataSource and
                        // is passed in the request as DirectoryToParse; the request then imports
                        // every data file found there.
                        String lDataSourcePath = SystemServices.MainInitDataSource();
                        PutAllInitDataIntoDatabaseRequest lRequest = new PutAllInitDataIntoDatabaseRequest();
                        lRequest.DirectoryToParse = lDataSourcePath;
                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_INSINCRPACDB);
                        CosmoDB.ms_log.WriteMessage("Calling PutAllInitDataFoundInProvidedDirectoryIntoDatabase with pRequest.DirectoryToParse = " + lDataSourcePath);

                        SystemServices webServicesSystem = new SystemServices();
                        webServicesSystem.PutAllInitDataFoundInProvidedDirectoryIntoDatabase(lRequest);

                        CosmoDB.ms_log.WriteMessage("Called PutAllInitDataFoundInProvidedDirectoryIntoDatabase");

                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_SICRTERMINATA);
                        // Profiles are refreshed after the import and inside the same transaction,
                        // so they see the imported data and are committed with it.
                        lCosmoDB.UpdateSysAdminProfile();
                        lCosmoDB.UpdateAdminProfile();
                        lCosmoDB.UpdateUserProfile();

                        lTransaction.Commit();
                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_IMPPACOK);
                    }
  
                    // Both actions run inside the second handler's using block but after the
                    // transaction has committed.
                    pfInsertGeographicsData();
                    pfInsertListiniPrecaricati();

                    //attesa
                    if (!ms_elap.IsElapsed)
                    if (CosmoDB.MakeConvDriver.IsFUllMK)
                    {
                        // Padding for a full run, as in the other steps; ms_elap was started at
                        // the top of this method.
                        Thread.Sleep((int)ms_elap.RemainingMills);
                    }
                }

                
            }
        }

        /// <summary>
        /// Runs DefaultGeograficoTopicPostInitDataAction. Any failure is written to the conversion
        /// log with a fixed message and the exception, and is not rethrown.
        /// </summary>
        private static void pfInsertGeographicsData()
        {
            try
            {
            formMessage.UpdateMessage(Locale.CLSMAIN_MSG_GEOSTART);
            CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_GEOSTART);
                DefaultGeograficoTopicPostInitDataAction lAction = new DefaultGeograficoTopicPostInitDataAction();
                lAction.Do();
            CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_GEOEND);
            }
            catch (Exception ex)
            {
                CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_IMPCUSTKO);
                CosmoDB.ms_log.WriteException(ex);
            }

        }

        /// <summary>
        /// Runs DefaultListiniTopicPostInitDataAction. A failure is traced and logged but not
        /// rethrown.
        /// </summary>
        private static void pfInsertListiniPrecaricati()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                try
                {
                    formMessage.UpdateMessage( "Caricamento listini predefiniti");
                    DefaultListiniTopicPostInitDataAction lAction = new DefaultListiniTopicPostInitDataAction();
                    lAction.Do();
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex);
                }
            }

        }

        /// <summary>
        /// Calls ConnectDB repeatedly until it returns CON_OK, repairing one problem per pass, then
        /// runs the class conversions. Example: pass 1 reports CON_ERR_NODB, so the database is
        /// created; pass 2 reports CON_ERR_DBEMPTY, so common entities are built; pass 3 reports
        /// CON_OK, so CheckConfiguration runs and the loop ends. A missing server, or credentials
        /// the user refuses to supply, records a code and returns without converting.
        /// </summary>
        private static void UpdateDB()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                //attesa

                ms_elap.Start();

                #region ConversioneDB DBQA
                formMessage.UpdateMessage(Locale.CLSMAIN_MSG_EXECCONVDB);
                CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_INCONVDB);

                // A new SmartContext is created for this thread with ExtendedInfo
                // "RunGenMenuOnlyOnceInthisThread" set to "TRUE" before the conversions run.
                SmartContext lcontext = SmartContext.CreateSmartContext(true);
                lcontext.ExtendedInfo["RunGenMenuOnlyOnceInthisThread"] = "TRUE";

                try
                {
                    DbStatus lDbStatus = DbStatus.CON_OK;
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_CONNDB, m_ConnectionStringInfo_SA.DataBase, m_ConnectionStringInfo_SA.ServiceName, m_ConnectionStringInfo_SA.Port.ToString()));
                    CosmoDB.ms_log.WriteMessage(str.ToString());
                    // riapertura database
                    int lcount = 0;
                    // lcount counts passes and selects the credential fallback below. lDBCreated
                    // and lLoginsCreated allow each repair only once; a second identical failure
                    // throws.
                    bool lDBCreated = false;
                    bool lLoginsCreated = false;
                    do
                    {
                        // Reset on each pass. When credentials change, the repair block is skipped
                        // and the loop goes straight to another ConnectDB with the new
                        // administrative login.
                        bool lSaCredentialsChanged = false;
                        CosmoDB.ms_log.WriteMessage("...");
                        lDbStatus = ConnectDB();
                        #region server DB non attivo
                        // No server, which ConnectDB also reports for a locked database: the item
                        // ends with ErrConnectDB before any repair is tried.
                        if ((lDbStatus & DbStatus.CON_ERR_NOSERVER) == DbStatus.CON_ERR_NOSERVER)
                        {
                            str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_POSTGRESQLKO, m_ConnectionStringInfo_SA.ServiceName));
                            CosmoDB.ms_log.WriteException(str.ToString());
                            str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_PROCAGGINT, new object[0]));
                            CosmoDB.ms_log.WriteMessage(str.ToString());
                            Message.Show(Locale.CLSMAIN_MSG_SERVPOSTGRESQLKO, ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                            clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.ErrConnectDB);
                            return;
                        }
                        #endregion // server DB non attivo
                        #region account o db wkiadmin DBQA
                        // The administrative credentials are replaced only when CON_ERR_LOGINSA is
                        // present. ConnectDB sets it only together with CON_ERR_NODB or
                        // CON_ERR_LOGINWKIADMIN.
                        if ((lDbStatus & DbStatus.CON_ERR_LOGINWKIADMIN) == DbStatus.CON_ERR_LOGINWKIADMIN || (lDbStatus & DbStatus.CON_ERR_NODB) == DbStatus.CON_ERR_NODB)
                        {
                                #region acquisizione login sa dall'utente
                                if ((lDbStatus & DbStatus.CON_ERR_LOGINSA) == DbStatus.CON_ERR_LOGINSA)
                                {
                                    // With PRODUCT_BEHAVIOUR CENTRIC, pass 0 retries with a fixed
                                    // alternative password and pass 1 with a second fixed password
                                    // and user. From pass 2, or in any other behaviour, new
                                    // credentials are requested. If interaction is not allowed,
                                    // DBLoginFailed ends the item.
                                    if (lcount == 0 && VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_BEHAVIOUR == "CENTRIC")
                                    {
                                        CosmoDB.ms_log.WriteMessage("lcount == 0 && SystemParameters.PRODUCT_CONFIG == 'CENTRIC'. try with old sa PWD");
                                        pwd = "<LEGACY_SA_PASSWORD_1>";
                                    }
                                    else
                                    {
                                        if (lcount == 1 && VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_BEHAVIOUR == "CENTRIC")
                                        {
                                            CosmoDB.ms_log.WriteMessage("lcount == 1 && SystemParameters.PRODUCT_CONFIG == 'CENTRIC'. try with old sa PWD");
                                            pwd = "<LEGACY_SA_PASSWORD_2>";
                                            user = "legacyadmin";
                                        }
                                        else
                                        {
                                            str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_LOGINKO, user));
                                            CosmoDB.ms_log.WriteWarning(str.ToString());
                                            if (!CosmoDB.MakeConvDriver.UserInteractionAllowed)
                                            {
                                                CosmoDB.ms_log.WriteMessage("Login Failed and UserInteractionAllowed=false. Exiting");
                                                CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_PROCAGGINT);
                                                Message.Show(Locale.CLSMAIN_MSG_CONVDATIKO, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                                clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.DBLoginFailed);
                                                return;
                                            }
                                            // A remote run asks the remote client for the
                                            // credentials; a local run shows frmLoginDB.
                                            // Cancelling either records DBLoginFailed and returns.
                                            if (CosmoDB.MakeConvDriver.IsRemoteMK)
                                            {
                                                Message.Show(Locale.CLSMAIN_MSG_ERRLOGIN, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                                String lstrAdminLogin = "";
                                                String lstrAdminPwd = "";
                                                DialogResult lres = CosmoDB.RemoteMakeConv.ProvidesaCredentials(out lstrAdminLogin, out lstrAdminPwd);
                                                if (lres == DialogResult.OK)
                                                {
                                                    user = lstrAdminLogin;
                                                    pwd = lstrAdminPwd;
                                                }
                                                else
                                                {
                                                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_PROCAGGINT);
                                                    Message.Show(Locale.CLSMAIN_MSG_CONVDATIKO, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                                    clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.DBLoginFailed);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                Message.Show(Locale.CLSMAIN_MSG_ERRLOGIN, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                                frmLoginDB lLoginDB = new frmLoginDB();
                                                lLoginDB.DialogResult = DialogResult.None;
                                                if (lLoginDB.ShowDialog() == DialogResult.OK)
                                                {
                                                    //modifica connectionstring
                                                    user = lLoginDB.PgAdmin;
                                                    pwd = lLoginDB.PgPassword;
                                                }
                                                else
                                                {
                                                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_PROCAGGINT);
                                                    Message.Show(Locale.CLSMAIN_MSG_CONVDATIKO, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                                    clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.DBLoginFailed);
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    CosmoDB.ms_log.WriteMessage("count=" + lcount + " manually provided user=" + user);
                                    CosmoDB.ms_log.WriteMessage("manually provided pwd=********");
                                    // The SA info is rebuilt from its own current string with the
                                    // new user and password, so server, port and database stay the
                                    // same.
                                    m_ConnectionStringInfo_SA = new VALLAREX.DataAccess.Utils.ConnectionStringInfo(VALLAREX.DataAccess.Utils.ConnectionStringInfo.ReplaceUserNameAndPwdInCnString(m_ConnectionStringInfo_SA.ProvidedCnString, user, pwd));
                                    lSaCredentialsChanged = true;
                                }
                                #endregion // acquisizione dati sa connect

                                
                        }
                    #endregion // account DB o dsa QA DBQA
                    #region database assente o da creare DBQA
                    // Repair step, skipped in a pass that changed credentials. The else-if chain
                    // below handles only one problem per pass, in the order application login,
                    // missing database, empty database; the next ConnectDB shows what is left.
                    if (!lSaCredentialsChanged &&
                            ((lDbStatus & DbStatus.CON_ERR_NODB) == DbStatus.CON_ERR_NODB
                            || (lDbStatus & DbStatus.CON_ERR_LOGINWKIADMIN) == DbStatus.CON_ERR_LOGINWKIADMIN
                            || (lDbStatus & DbStatus.CON_ERR_DBEMPTY) == DbStatus.CON_ERR_DBEMPTY))
                    {
                        try
                        {
                            #region non accede all'account
                            // The application login cannot connect: logins for the WKIADMIN user
                            // and password are created through the administrative connection. If
                            // that was already done in an earlier pass, the configuration is
                            // treated as wrong and an InteropException ends the item.
                            if ((lDbStatus & DbStatus.CON_ERR_LOGINWKIADMIN) == DbStatus.CON_ERR_LOGINWKIADMIN)
                            {
                                if (lLoginsCreated)
                                {
                                    throw new InteropException("Credentials for user " + m_ConnectionStringInfo_WKIADMIN.User + " in connectionstring are invalid or not correctly set to access the " + m_ConnectionStringInfo_WKIADMIN.DataBase + " database. Please check its configuration in the database server (logins)");
                                }
                                str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_DBKO, m_ConnectionStringInfo_SA.DataBase));
                                CosmoDB.ms_log.WriteWarning(str.ToString());
                                // testo se posso creare i login con questo account altrimenti fallisco con eccezione
                                try
                                {
                                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_INCREAZDB, m_ConnectionStringInfo_SA.DataBase));
                                    CosmoDB.ms_log.WriteMessage(str.ToString());
                                    CosmoDB.CreateLogins(m_ConnectionStringInfo_SA, m_ConnectionStringInfo_WKIADMIN.User, m_ConnectionStringInfo_WKIADMIN.Pwd, CosmoDB.ms_log);
                                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_DBOK, m_ConnectionStringInfo_SA.DataBase));
                                    CosmoDB.ms_log.WriteMessage(str.ToString());
                                    lLoginsCreated = true;
                                }
                                catch (DataConversionException ex)
                                {
                                    // Only locked-database and locked-user codes are handled here:
                                    // they record ErrorCreateDB, show a message and rethrow. Other
                                    // DataConversionException codes fall through, leaving
                                    // lLoginsCreated false.
                                    if (ex.Code == (int)ConversionException.ConversionExceptionCode.SqlServerErrDatabaseLocked ||
                                        ex.Code == (int)ConversionException.ConversionExceptionCode.SqlServerRegUsrLocked)
                                    {
                                        CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_ERRCREAZDB);
                                        CosmoDB.ms_log.WriteException(ex);
                                        Message.Show(Locale.CLSMAIN_MSG_ERRCREAZDB, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                        CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_PROCAGGINT);
                                        clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.ErrorCreateDB);
                                        throw;
                                    }
                                }
                            }
                            #endregion //non accede all'account
                            #region non accede al database
                            else if ((lDbStatus & DbStatus.CON_ERR_NODB) == DbStatus.CON_ERR_NODB)
                            {
                                // The database is missing: it is created through the
                                // administrative connection for the WKIADMIN user. A second report
                                // after creation throws, because the database then exists but the
                                // application login still cannot use it.
                                if (lDBCreated)
                                {
                                    throw new InteropException("Credentials for user " + m_ConnectionStringInfo_WKIADMIN.User + " in connectionstring are invalid or not correctly set to access the " + m_ConnectionStringInfo_WKIADMIN.DataBase + " database. Please check its configuration in the database server (nodb)");
                                }
                                //altrimenti prima di tutto provo a creare il database, solo se ho credenziali sa
                                //altrimenti uscirò la prossima volta
                                //se il database viene creato con successo potrebbe essere un'utenza mappata mantenente un db differente
                                //se alla prossima sarà così l'errore dovrà essere reso atto in modo inequivocabile
                                str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_DBKO, m_ConnectionStringInfo_SA.DataBase));
                                CosmoDB.ms_log.WriteWarning(str.ToString());
                                // testo se posso creare il db con questo account altrimenti fallisco con eccezione
                                try
                                {
                                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_INCREAZDB, m_ConnectionStringInfo_SA.DataBase));
                                    CosmoDB.ms_log.WriteMessage(str.ToString());
                                    CosmoDB.CreateDatabase(m_ConnectionStringInfo_SA, m_ConnectionStringInfo_WKIADMIN.User, m_ConnectionStringInfo_WKIADMIN.Pwd, CosmoDB.ms_log);
                                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_DBOK, m_ConnectionStringInfo_SA.DataBase));
                                    CosmoDB.ms_log.WriteMessage(str.ToString());
                                    lDBCreated = true;
                                }
                                catch (DataConversionException ex)
                                {
                                    if (ex.Code == (int)ConversionException.ConversionExceptionCode.SqlServerErrDatabaseLocked ||
                                        ex.Code == (int)ConversionException.ConversionExceptionCode.SqlServerRegUsrLocked)
                                    {
                                        CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_ERRCREAZDB);
                                        CosmoDB.ms_log.WriteException(ex);
                                        Message.Show(Locale.CLSMAIN_MSG_ERRCREAZDB, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                        CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_PROCAGGINT);
                                        clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.ErrorCreateDB);
                                        throw;
                                    }
                                }
                            }
                            #endregion //non accede al database
                            #region database vuoto
                            else if ((lDbStatus & DbStatus.CON_ERR_DBEMPTY) == DbStatus.CON_ERR_DBEMPTY)
                            {
                                // The database exists but failed the integrity check: common
                                // entities are built with the application login, and the next pass
                                // checks again.
                                CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_INCREAZENTITA);
                                using (DBHandler dbHandler = new DBHandler(CosmoDB.ms_log, m_ConnectionStringInfo_WKIADMIN))
                                {
                                    CosmoDB lcosmoDB = CosmoDB.CreateCosmoDB(dbHandler, CosmoDB.ms_log);
                                    lcosmoDB.BuildCommon();
                                }
                            }
                            #endregion //database vuoto
                        }
                        #region gestione errori database
                        catch (DataConversionException ex)
                        {
                            // Locked database records DbLocked and a build failure records
                            // ErrorCreateDBEntities; other codes are only traced and the loop goes
                            // on. Because the first code wins, a lock during creation keeps the
                            // ErrorCreateDB already set by the inner handler.
                            if (ex.Code == (int)ConversionException.ConversionExceptionCode.SqlServerErrDatabaseLocked)
                            {
                                CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_DBTEMPL1LOCKATO);
                                CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_PROCAGGINT);
                                Message.Show(Locale.CLSMAIN_MSG_ERRCONVDBLOCKATO, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.DbLocked);
                                throw;
                            }
                            if (ex.Code == (int)ConversionException.ConversionExceptionCode.SqlServerErrBuildDb)
                            {
                                CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_PROCAGGINT);
                                Message.Show(Locale.CLSMAIN_MSG_ERRCREAZENTITADB, VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                                clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.ErrorCreateDBEntities);
                                throw;
                            }
                            lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                        }
                        catch (InteropException ex)
                        {
                            lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                            CosmoDB.ms_log.WriteException(ex);
                            throw;
                        }
                        catch (Exception ex)
                        {
                            lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                            CosmoDB.ms_log.WriteException(ex);
                            throw;
                        }
                        #endregion //gestione errori database
                    }
                    #endregion // database assente o da creare
                    #region database integro (si presume) DBQA
                    // Only a fully clean status reaches the configuration check, and the same
                    // value ends the loop.
                    if (lDbStatus == DbStatus.CON_OK)
                    {
                        using (DBHandler dbHandler = new DBHandler(CosmoDB.ms_log, m_ConnectionStringInfo_WKIADMIN))
                        {
                            CosmoDB lcosmoDB = CosmoDB.CreateCosmoDB(dbHandler, CosmoDB.ms_log);
                            lcosmoDB.CheckConfiguration();
                        }
                    }
                    #endregion // database integro (si presume) DBQA
                    lcount++;
                    } while (lDbStatus != DbStatus.CON_OK);

                    // ConversionInfo lists the conversion classes, and
                    // CallUpdateOnProvidedClassList runs them against the database whose version
                    // and internal value are logged first.
                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_ISTCONVERSIONINFO);
                    ConversionInfo info = new ConversionInfo(CosmoDB.ms_log);
                    using (DBHandler dbHandler = new DBHandler(CosmoDB.ms_log, m_ConnectionStringInfo_WKIADMIN))
                    {
                        CosmoDB lcosmoDB = CosmoDB.CreateCosmoDB(dbHandler, CosmoDB.ms_log);
                        info.CurrentVersion = lcosmoDB.GetVersion();
                        str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_VSDB, info.CurrentVersion + " Internal " + lcosmoDB.Internal()));
                        CosmoDB.ms_log.WriteMessage(str.ToString());
                        string[] classList = info.Classes();
                        lcosmoDB.CallUpdateOnProvidedClassList(classList);

                    }

                    //attesa
                    if (!ms_elap.IsElapsed)
                    if (CosmoDB.MakeConvDriver.IsFUllMK)
                    {
                        Thread.Sleep((int)ms_elap.RemainingMills);
                    }
                    // Two splits are recorded back to back. The second, for DB maintenance, covers
                    // almost no time because no work runs between them.
                    ms_cron.Split(Locale.CLSMAIN_MSG_CONVDB);

                    #region Ottimizzazione DB
                    ms_cron.Split(Locale.CLSMAIN_MSG_DBMAINTENANCE);
                    #endregion
                    #endregion ConversioneDB
                }
                catch (DataConversionException ex)
                {
                    // A database consistency error records DBVERSIONERROR. Every exception is
                    // rethrown, and Update's catch then records GenericError only if nothing else
                    // was set.
                    CosmoDB.ms_log.WriteException(ex);
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    if (ex.Code == (int)ConversionException.ConversionExceptionCode.ConsistencyOfDatabaseCorrupted)
                    {
                        Message.Show(Locale.CLSMAIN_MSG_ERRVSDBKO2, ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                        clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.DBVERSIONERROR);
                    }
                    throw;
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex);
                    throw;
                }
            }
        }

        
        /// <summary>
        /// Builds a DbStatus for the current connection infos. DataBaseExists is tested with the
        /// application login: a yes leads to a handler and an integrity check that adds
        /// CON_ERR_DBEMPTY on failure, while a no adds CON_ERR_NODB. Known DataConversionException
        /// codes become flags instead of exceptions, and any other exception is traced and
        /// rethrown. SqlServerNotConnectable maps to CON_ERR_LOGINWKIADMIN when raised while
        /// opening or checking, but to CON_ERR_NODB when raised by DataBaseExists.
        /// </summary>
        private static DbStatus ConnectDB()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {

                DbStatus lDbStatus = DbStatus.CON_OK;
                try
                {
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_CONNDBSERVER, m_ConnectionStringInfo_SA.ServiceName, m_ConnectionStringInfo_SA.Port.ToString(), m_ConnectionStringInfo_SA.DataBase, user));
                    CosmoDB.ms_log.WriteMessage(str.ToString());

                    if (DBHandler.DataBaseExists(m_ConnectionStringInfo_WKIADMIN, m_ConnectionStringInfo_SA.DataBase, CosmoDB.ms_log))
                    {
                        try
                        {
                            using (DBHandler dbHandler = new DBHandler(CosmoDB.ms_log, m_ConnectionStringInfo_WKIADMIN))
                            {
                                str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_CONNDBOK, m_ConnectionStringInfo_SA.DataBase));
                                CosmoDB.ms_log.WriteMessage(str.ToString());
                                CosmoDB lCosmoDB = CosmoDB.CreateCosmoDB(dbHandler, CosmoDB.ms_log);
                                if (!lCosmoDB.CheckDbIntegrity())
                                {
                                    lDbStatus |= DbStatus.CON_ERR_DBEMPTY;
                                    lgTc.TraceMessage("added to result DbStatus.CON_ERR_DBEMPTY", System.Diagnostics.TraceEventType.Information);
                                }
                            }
                        }
                        catch (DataConversionException ex)
                        {
                            CosmoDB.ms_log.WriteWarning(ex.Message);
                            lgTc.TraceError(ex);
                            switch (ex.Code)
                            {
                                case (int)ConversionException.ConversionExceptionCode.SqlServerErrNoService:
                                    lgTc.TraceMessage("added to result DbStatus.CON_ERR_NOSERVER", System.Diagnostics.TraceEventType.Information);
                                    lDbStatus |= DbStatus.CON_ERR_NOSERVER;
                                    break;
                                case (int)ConversionException.ConversionExceptionCode.NoConnectionDataForVALLAREXAccess:
                                    lgTc.TraceMessage("added to result DbStatus.CON_ERR_LOGINWKIADMIN", System.Diagnostics.TraceEventType.Information);
                                    lDbStatus |= DbStatus.CON_ERR_LOGINWKIADMIN;
                                    break;
                                // A locked database is reported as CON_ERR_NOSERVER, so UpdateDB
                                // stops with ErrConnectDB instead of trying to create anything.
                                case (int)ConversionException.ConversionExceptionCode.SqlServerErrDatabaseLocked:
                                    lgTc.TraceMessage("added to result DbStatus.CON_ERR_NOSERVER", System.Diagnostics.TraceEventType.Information);
                                    lDbStatus |= DbStatus.CON_ERR_NOSERVER;
                                    break;
                                case (int)ConversionException.ConversionExceptionCode.SqlServerNotConnectable:
                                    lgTc.TraceMessage("1 added to result DbStatus.CON_ERR_NODB", System.Diagnostics.TraceEventType.Information);
                                    lDbStatus |= DbStatus.CON_ERR_LOGINWKIADMIN;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        lgTc.TraceMessage("2 added to result DbStatus.CON_ERR_NODB", System.Diagnostics.TraceEventType.Information);
                        lDbStatus |= DbStatus.CON_ERR_NODB;
                    }

                }
                catch (DataConversionException ex)
                {
                    CosmoDB.ms_log.WriteWarning(ex.Message);
                    lgTc.TraceError(ex);
                    switch (ex.Code)
                    {
                        case (int)ConversionException.ConversionExceptionCode.SqlServerErrNoService:
                            lgTc.TraceMessage("added to result DbStatus.CON_ERR_NOSERVER", System.Diagnostics.TraceEventType.Information);
                            lDbStatus |= DbStatus.CON_ERR_NOSERVER;
                            break;
                        case (int)ConversionException.ConversionExceptionCode.NoConnectionDataForVALLAREXAccess:
                            lgTc.TraceMessage("added to result DbStatus.CON_ERR_LOGINWKIADMIN", System.Diagnostics.TraceEventType.Information);
                            lDbStatus |= DbStatus.CON_ERR_LOGINWKIADMIN;
                            break;
                        case (int)ConversionException.ConversionExceptionCode.SqlServerErrDatabaseLocked:
                            lgTc.TraceMessage("added to result DbStatus.CON_ERR_NOSERVER", System.Diagnostics.TraceEventType.Information);
                            lDbStatus |= DbStatus.CON_ERR_NOSERVER;
                            break;
                        case (int)ConversionException.ConversionExceptionCode.SqlServerNotConnectable:
                            lgTc.TraceMessage("3 added to result DbStatus.CON_ERR_NODB", System.Diagnostics.TraceEventType.Information);
                            lDbStatus |= DbStatus.CON_ERR_NODB;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceMessage("ex type=" + ex.GetType().Name, System.Diagnostics.TraceEventType.Warning);
                    try
                    {
                        lgTc.TraceMessage("tostring()=" + ex.ToString(), System.Diagnostics.TraceEventType.Warning);
                    }
                    catch (Exception)
                    {
                    }

                    throw;
                }

                //controllo credenziali del sa solo se database inesistente oppure inaccessibile dall'utenza di uso

                if ((lDbStatus & DbStatus.CON_ERR_NODB) == DbStatus.CON_ERR_NODB || (lDbStatus & DbStatus.CON_ERR_LOGINWKIADMIN) == DbStatus.CON_ERR_LOGINWKIADMIN)
                {
                    // The administrative login is tested only when the database is missing or
                    // unreachable for the application login, and the server itself answered. The
                    // result of DataBaseExists is ignored; only a
                    // NoConnectionDataForVALLAREXAccess error matters, adding CON_ERR_LOGINSA.
                    // Example: missing database with a wrong administrative password gives 4 | 2 =
                    // 6. Any other error is rethrown.
                    if ((lDbStatus & DbStatus.CON_ERR_NOSERVER) != DbStatus.CON_ERR_NOSERVER)
                    {
                        lgTc.TraceMessage("CON_ERR_NODB e/o CON_ERR_LOGINWKIADMIN are set. Check if SA crexentials are ok");
                        try
                        {
                            DBHandler.DataBaseExists(m_ConnectionStringInfo_SA, m_ConnectionStringInfo_SA.DataBase, CosmoDB.ms_log);
                        }
                        catch (DataConversionException ex)
                        {
                            if (ex.Code == (int)ConversionException.ConversionExceptionCode.NoConnectionDataForVALLAREXAccess)
                            {
                                lgTc.TraceMessage("added to result DbStatus.CON_ERR_LOGINSA", System.Diagnostics.TraceEventType.Information);
                                lDbStatus |= DbStatus.CON_ERR_LOGINSA;
                            }
                            else
                            {
                                throw;
                            }
                        }
                        catch (Exception ex)
                        {
                            lgTc.TraceMessage("ex2 type=" + ex.GetType().Name, System.Diagnostics.TraceEventType.Warning);
                            try
                            {
                                lgTc.TraceMessage("tostring()=" + ex.ToString(), System.Diagnostics.TraceEventType.Warning);
                            }
                            catch
                            { }

                            throw;
                        }
                    }
                }
                lgTc.TraceMessage("final result=" + lDbStatus, System.Diagnostics.TraceEventType.Information);
                return lDbStatus;
            }
        }

        /// <summary>
        /// Asks CosmoDB to reindex when it judges it necessary. Any failure is logged and traced as
        /// a warning and never stops the update.
        /// </summary>
        private static void ReindexIFRequired()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    formMessage.UpdateMessage(Locale.CLSMAIN_MSG_DBMAINTENANCE);
                    CosmoDB.ReindexIfRequired();
                }
                catch (Exception ex)
                {
                    CosmoDB.ms_log.WriteException(ex.ToString(), false);
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                }
            }
        }

        /// <summary>
        /// Rebuilds template graphics through ClientServices.BuildTemplateGraphics; any exception
        /// goes to the caller unchanged.
        /// </summary>
        private static void UpdateModelliGrafici()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    IClientServices lIClientServices = new ClientServices();
                    lIClientServices.BuildTemplateGraphics();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Imports through StudioServices.ImportVallarexS using a name derived from the log file:
        /// "cnv123.log" gives "Import123", every "cnv" being replaced. A non-empty result always
        /// logs a warning, but the message box appears only when some entry is null or contains
        /// neither of the two accepted phrases. Errors are logged and the split is recorded in
        /// every case.
        /// </summary>
        private static void ImportModelliDiPratica()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                SystemServices webServicesSystem = new SystemServices();
                formMessage.UpdateMessage(Locale.CLSMAIN_MSG_ESIMPDIRST);

                try
                {
                    string filename = Path.GetFileNameWithoutExtension(CosmoDB.ms_log.LogFile).Replace("cnv", "Import");
                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_IMPWKIBEGIN);
                    StudioServices lSS = new StudioServices();
                    ArrayList result = lSS.ImportVallarexS(filename, false, false);
                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_IMPWKIEND);
                    if (result != null)
                    {
                        if (result.Count > 0)
                        {
                            // Starts as true and turns false at the first entry that is null or
                            // not one of the two tolerated messages; an all-tolerated list
                            // suppresses only the message box.
                            bool lIsOnlyMessageOperazioneRidefinita = true;
                            foreach (string currMsg in result)
                            {
                                if (currMsg == null)
                                {
                                    lIsOnlyMessageOperazioneRidefinita = false;
                                    break;
                                }
                                string lStrMsg = currMsg;
                                if (!lStrMsg.Contains("Operazione non aggiornata in quanto ridefinita") &&
                                    !lStrMsg.Contains("operazioni fanno riferimento allo stesso nome"))
                                {
                                    lIsOnlyMessageOperazioneRidefinita = false;
                                    break;
                                }
                            }

                            CosmoDB.ms_log.WriteWarning(string.Format(Locale.CLSMAIN_MSG_KO2, CosmoDB.ms_log.LogFile, filename));
                            if (!lIsOnlyMessageOperazioneRidefinita)
                            {
                                Message.Show(string.Format(Locale.CLSMAIN_MSG_KO2, CosmoDB.ms_log.LogFile, filename),
                                    ServerSystemParameters.PRODUCT_NAME);
                            }
                            foreach (string currMsg in result)
                            {
                                CosmoDB.ms_log.WriteMessage(currMsg);
                            }
                        }
                        else
                            CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_SUCCESS);
                    }
                    else
                        CosmoDB.ms_log.WriteMessage("result == null");
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex);
                }
                ms_cron.Split(Locale.CLSMAIN_MSG_ALLDATIGESTSTUDIO);
            }
        }

        /// <summary>
        /// Runs only when PRODUCT_BEHAVIOUR is BPOINT in any case. It writes empty marker files
        /// under the CobolRootPaths PathLocale folder: the integration path only when serversmart
        /// is not ACTIVE and setupsmart is not TRUE, and the installed path always. Missing parent
        /// folders are created and existing files are truncated. Errors are logged as warnings.
        /// </summary>
        private static void pfWriteIntegrationFileForSP()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                try
                {
                    String lstrStatoCosmoSmart = string.Empty;
                    VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "serversmart", "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lstrStatoCosmoSmart);
                    String lstrStatoSetupsmart = string.Empty;
                    VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "setupsmart", "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lstrStatoSetupsmart);
                    String lproductBehaviour = VALLAREX.Cosmo.Business.ServerSystemParameters.PRODUCT_BEHAVIOUR.ToUpper();
                    lgTc.TraceMessage("PRODUCT_BEHAVIOUR=" + lproductBehaviour, System.Diagnostics.TraceEventType.Information);

                    VALLAREX.Cosmo.Business.CosmoDataManager lmanager = CosmoDataManager.GetConfiguredCosmoDataManager();
                    if (lproductBehaviour == "BPOINT")
                    {
                        List<string> lpath = new List<string>();
                        if (lstrStatoCosmoSmart.ToUpper() != "ACTIVE" && lstrStatoSetupsmart.ToUpper() != "TRUE")
                        {
                            lpath.Add(Env.PreparePath(lmanager.GetCobolRootPaths().PathLocale, VALLAREX.Utils.SaaSConfig.GetDsIntegrationPath()));
                        }
                        lpath.Add(Env.PreparePath(lmanager.GetCobolRootPaths().PathLocale, VALLAREX.Utils.SaaSConfig.GetDsInstalledPath()));


                        lgTc.TraceMessage("Creating file lpath=" + lpath, System.Diagnostics.TraceEventType.Information);

                        foreach (var currpath in lpath)
                        {

                            String ldircontaining = Path.GetDirectoryName(currpath);
                            if (!Directory.Exists(ldircontaining))
                            {
                                Directory.CreateDirectory(ldircontaining);
                            }

                            File.WriteAllText(currpath, "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    CosmoDB.ms_log.WriteException(ex, false);
                }
            }
        }

        /// <summary>
        /// Synchronizes menus through SystemServices.UpdateMenu. A failure is logged with a fixed
        /// message and the exception, and the split is recorded either way.
        /// </summary>
        private static void UpdateMenues()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                #region sincronizzazione menu
                formMessage.UpdateMessage(Locale.CLSMAIN_MSG_ESALLINMENU);
                try
                {
                    CosmoDB.ms_log.WriteMessage("Enter MenuSyncronize");
                    SystemServices webServicesSystem = new SystemServices();
                    webServicesSystem.UpdateMenu();

                    CosmoDB.ms_log.WriteMessage("Exit OK MenuSyncronize");
                }
                catch (Exception ex)
                {
                    CosmoDB.ms_log.WriteException(Locale.CLSMAIN_MSG_IMPMENUKO);
                    CosmoDB.ms_log.WriteException(ex);
                }
                ms_cron.Split(Locale.CLSMAIN_MSG_ALLMENU);
                #endregion
            }
        }

        /// <summary>
        /// Both services are handled only for the first item. Each step has its own try, so a
        /// failure starting or installing the update service does not prevent the plus-service
        /// step; errors are only logged.
        /// </summary>
        private static void InstallAggSrvAndPlusSrv()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                #region Aggiornamento servizio updwkiservice SrvAgg
                try
                {
                    if (CosmoDB.MakeConvDriver.ConfigDriver.IsFirst)
                    {
                        pfStartOrInstallUpdateService();
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex.ToString());
                }
                #endregion

                #region Install plus
                try
                {
                    if (CosmoDB.MakeConvDriver.ConfigDriver.IsFirst)
                    {
                        pfInstallPlusServiceIfRequired();
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex.ToString());
                }
                #endregion
            }
        }

        /// <summary>
        /// Removes the servertype parameter, then adjusts serversmart and wizardsmart. Nothing here
        /// is guarded by a try, so an exception reaches Update's catch and skips the remaining
        /// phases.
        /// </summary>
        private static void UpdateConfigFile()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "servertype", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE);

                String lstrStatoCosmoSmart = string.Empty;
                VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "serversmart", "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lstrStatoCosmoSmart);
                // serversmart becomes "integrated" when it is empty and SQLUtils finds the system
                // database through the administrative connection, or when it is "STARTED" in any
                // case.
                if ((lstrStatoCosmoSmart.ToUpper() == string.Empty && DataAccess.Utils.SQLUtils.GetSysDBPresence(m_ConnectionStringInfo_SA)) || lstrStatoCosmoSmart.ToUpper() == "STARTED")
                {
                    VALLAREXConfigStorage.SetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "serversmart", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, "integrated");
                }

                String lstrwizardsmart = string.Empty;
                VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "wizardsmart", "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lstrwizardsmart);
                // Compares the serversmart value read before the update above. An empty or STARTED
                // value sets wizardsmart to "started", even when serversmart was just changed to
                // integrated.
                if (lstrStatoCosmoSmart.ToUpper() == "" || lstrStatoCosmoSmart.ToUpper() == "STARTED")
                {
                    VALLAREXConfigStorage.SetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Setup", "wizardsmart", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, "started");
                }
                lstrStatoCosmoSmart = "";
                if (lstrStatoCosmoSmart.ToUpper() == "INTEGRATED")
                {
                    VALLAREX.Cosmo.Business.CosmoDataManager lmanager = CosmoDataManager.GetConfiguredCosmoDataManager();

                    String lpath = Env.PreparePath(lmanager.GetCobolRootPaths().PathLocale, VALLAREX.Utils.SaaSConfig.GetDsInstalledPath());
                    lgTc.TraceMessage("Creating file lpath=" + lpath);
                    File.WriteAllText(lpath, "");
                }

                ms_cron.Split(Locale.CLSMAIN_MSG_AGGXML);
            }
        }

        /// <summary>
        /// Posts a bulletin message of type S, subtype V, broadcast to ALL and active, announcing
        /// the installed product versions. Without database access it returns at once, also
        /// skipping the split. A failed version lookup only leaves the version text empty; any
        /// other failure is logged with the ERRAGGMESSBAC message.
        /// </summary>
        private static void UpdateMessaggioInBacheca()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    if (!CanAccessDatabase)
                        return;

                    BMessage lObj = new BMessage(BMessage.State.inserted, -1, -1, null);
                    lObj.Tipo = "S";
                    lObj.Sottotipo = "V";
                    lObj.Argomento = "Aggiornamento";

                    StringBuilder lString = new StringBuilder();
                    StringBuilder lString1 = new StringBuilder();
                    try
                    {
                        SystemServices lServiceSystem = new SystemServices();
                        Hashtable lVersions = lServiceSystem.GetAllProductsVersions();

                        if (lVersions.ContainsKey("BPOINTDS"))
                        {
                            lString.Append(" - " + ProductUpdateParameters.GetProductDescr("BPOINTDS") + " (" + VersionManager.GetVersionStringWithoutRevision(lVersions["BPOINTDS"] as Version) + ")");
                            lString1.AppendLine(ProductUpdateParameters.GetProductDescr("BPOINTDS") + ": " + VersionManager.GetVersionStringWithoutRevision(lVersions["BPOINTDS"] as Version));
                        }

                        if (lVersions.ContainsKey("BPOINTSP"))
                        {

                            var linvalidvesion = new Version(99, 99, 99);
                            var linvalidvesion1 = new Version(99, 99, 99, 0);
                            var linvalidvesion2 = new Version(0, 0, 0);
                            var linvalidvesion3 = new Version(0, 0, 0, 0);

                            var lValue = lVersions["BPOINTSP"] as Version;

                            if (lValue.CompareTo(linvalidvesion2) == 0 || lValue.CompareTo(linvalidvesion3) == 0 || lValue.CompareTo(linvalidvesion) == 0 || lValue.CompareTo(linvalidvesion1) == 0)
                            {
                                lgTc.TraceMessage(String.Format("version '{0}' skipped", lValue.ToString()));
                            }
                            else
                            {
                                lString.Append(" - " + ProductUpdateParameters.GetProductDescr("BPOINTSP") + " (" + VersionManager.GetVersionStringWithoutRevision(lValue) + ")");
                                lString1.AppendLine(ProductUpdateParameters.GetProductDescr("BPOINTSP") + ": " + VersionManager.GetVersionStringWithoutRevision(lValue));
                            }

                        }

                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex);
                    }

                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_EFFAGGNEW, lString));
                    lObj.Titolo = str.ToString();
                    // The text carries the current time as dd/MM/yyyy HH:mm and one line per
                    // listed product with its version.
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_COMNOTERILNEW, DateTime.Now.ToString("dd/MM/yyyy HH:mm"), lString1.ToString()));
                    lObj.Testo = str.ToString();

                    lObj.BroadcastS = "ALL";
                    lObj.Attivo = "S";

                    UserServices lServices = new UserServices();
                    lServices.InsertBMessage(lObj, null);
                }
                catch (Exception ex)
                {
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_ERRAGGMESSBAC, ex.ToString()));
                    CosmoDB.ms_log.WriteMessage(str.ToString());
                }
                ms_cron.Split(Locale.CLSMAIN_MSG_AGGMESSBAC);
            }
        }

        /// <summary>
        /// Copies executables and web content into the execution folders, then pads the step in a
        /// full run and records a split. An exception from CopyFile skips both the padding and the
        /// split.
        /// </summary>
        private static void CopyFilesToServerExecutionDirectories()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
               
                //attesa
                ms_elap.Start();
                formMessage.UpdateMessage(Locale.CLSMAIN_MSG_AGGCOMPSERVCLT);
                CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_AGGCOMPSERVCLT);

                // CopyFilesToServer builds its paths from the public cosmoPath and bpointPath, so
                // they must be copied from the configured paths before CopyFile runs.
                cosmoPath = ms_cosmoPath;
                bpointPath = ms_bpointPath;

                CopyFile();

                if (!ms_elap.IsElapsed)

                if (CosmoDB.MakeConvDriver.IsFUllMK)
                {
                    Thread.Sleep((int)ms_elap.RemainingMills);
                }
                
            }
            ms_cron.Split(Locale.CLSMAIN_MSG_AGGCOMPSERV);
        }

        /// <summary>
        /// True when the active configuration has a connection string. It is evaluated again on
        /// each read and traces the answer, so it follows ConfigDriver.ActiveConfig as Run switches
        /// items.
        /// </summary>
        private static Boolean CanAccessDatabase
        {
            get
            {
                using (TraceContext lgTc = new TraceContext())
                {
                    var iscachable = CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.HasConnectionString;
                    lgTc.TraceMessage("CanAccessDatabase for config " + CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName + "return " + iscachable, System.Diagnostics.TraceEventType.Information);
                    return iscachable;
                }
            }
        }

        /// <summary>
        /// Sets the UI culture of the current thread to the database default culture when the item
        /// has database access, otherwise to it-IT. If creating that culture or reading the default
        /// fails, it falls back to it-IT, and a failure there is only traced.
        /// </summary>
        private static void SetUpCurrentUICulture()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {

                    //Locale per la migrazione da utilizzare per la creazione di dati di default.
                    //  http://msdn.microsoft.com/it-it/library/system.globalization.cultureinfo.aspx
                    String lGetDefaultCulture = "it-IT";

                    if (CanAccessDatabase)
                    {
                        SystemServices webServiceSystem = new SystemServices();
                        lGetDefaultCulture = webServiceSystem.GetDefaultCulture();
                        lgTc.TraceMessage("srvSystem.GetDefaultCulture()=" + lGetDefaultCulture, System.Diagnostics.TraceEventType.Information);
                    }

                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(lGetDefaultCulture);
                }
                catch (Exception ex)
                {
                    lgTc.TraceMessage("Error calling  Thread.CurrentThread.CurrentUICulture = new CultureInfo(srvSystem.GetDefaultCulture()) error is " + ex.ToString(), System.Diagnostics.TraceEventType.Warning);
                    lgTc.TraceMessage("Try to get uiculture form languagesinfo (if any). If fails default to italian", System.Diagnostics.TraceEventType.Information);

                    String lGetDefaultCulture = "it-IT";
                    try
                    {
                        lgTc.TraceMessage("lGetDefaultCulture=" + lGetDefaultCulture, System.Diagnostics.TraceEventType.Information);
                        Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lGetDefaultCulture);
                    }
                    catch (Exception ex1)
                    {
                        lgTc.TraceError(ex1, System.Diagnostics.TraceEventType.Warning);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Outside SaaS it starts the Windows service. In SaaS it starts the app pools only while
        /// the last item is active; earlier items do nothing. Errors are logged and not rethrown,
        /// and the step is padded in a full run.
        /// </summary>
        private static void StartBpointService()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                //attesa
                ms_elap.Start();

                #region avvio servizio
                try
                {
                    if (!CosmoDB.MakeConvDriver.ConfigDriver.IsSaasEnvironment)
                    {
                        #region non saas
                        str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_AVVIOSERV, MAIN_SERVICE_NAME));
                        formMessage.UpdateMessage(str.ToString());
                        str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_AVVIOSERV, MAIN_SERVICE_NAME));
                        CosmoDB.ms_log.WriteMessage(str.ToString());
                        VALLAREX.Utils.Win32.Service.Start(MAIN_SERVICE_NAME, false);
                        #endregion // non saas
                    }
                    else if (CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.IsLast)
                    {
                        #region saas e come ultimo
                        str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_AVVIOSERV, MAIN_SERVICE_NAME));
                        formMessage.UpdateMessage(str.ToString());
                        str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_AVVIOSERV, MAIN_SERVICE_NAME));
                        CosmoDB.ms_log.WriteMessage(str.ToString());
                        lgTc.TraceMessage(CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName + " is last. starting app pools", System.Diagnostics.TraceEventType.Information);
                        pfStartOrStopAppPools("start");
                        #endregion // saas e come ultimo
                    }
                    else
                    {
                        lgTc.TraceMessage(CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName + " is not last. doing nothing", System.Diagnostics.TraceEventType.Information);
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    CosmoDB.ms_log.WriteException(ex);
                }
                #endregion // avvio servizio

                //attesa
                if (!ms_elap.IsElapsed)
                if (CosmoDB.MakeConvDriver.IsFUllMK)
                {
                    Thread.Sleep((int)ms_elap.RemainingMills);
                }
                ms_cron.Split(Locale.CLSMAIN_MSG_AVVIOSERVPRINC);
            }
        }

        /// <summary>
        /// Runs appcmd for every configured item's app pool with the given command. For "stop",
        /// pools that are not running are skipped. A non-zero exit code throws and leaves the later
        /// pools untouched; StartBpointService catches that exception, StopBpointService does not.
        /// </summary>
        private static void pfStartOrStopAppPools(String pCommand)
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {


                foreach (ConfigItem currConfig in CosmoDB.MakeConvDriver.ConfigDriver.ConfigItems)
                {
                    // The loop stops at the first item with an empty name. For names "C01", "",
                    // "C02", only C01 is handled.
                    if (String.IsNullOrEmpty(currConfig.ConfigName))
                    {
                        break;
                    }

                    if (pCommand == "stop")
                {
                        if (!pfIsAppPoolRunning(currConfig.ConfigName))
                    {
                            lgTc.TraceMessage("AppPool " + currConfig.ConfigName + " is already stopped", System.Diagnostics.TraceEventType.Information);
                            CosmoDB.ms_log.WriteMessage("AppPool " + currConfig.ConfigName + " is already stopped");
                            continue;
                        }
                    }

                    ProcessStartInfo sinfo = new ProcessStartInfo();
                    sinfo.UseShellExecute = false;
                    sinfo.RedirectStandardError = true;
                    sinfo.RedirectStandardOutput = true;
                    sinfo.FileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), @"inetsrv\AppCmd.exe");
                    // Double quotes are stripped so the name stays one quoted argument. For
                    // example, pool C"01 with "stop" gives: stop apppool /apppool.name:"C01".
                    sinfo.Arguments = pCommand + " apppool /apppool.name:\"" + currConfig.ConfigName.Replace("\"", "") + "\"";
                    lgTc.TraceMessage("FileName=" + sinfo.FileName + "Arguments=" + sinfo.Arguments, System.Diagnostics.TraceEventType.Information);
                    CosmoDB.ms_log.WriteMessage("Command=" + sinfo.Arguments);
                    System.Diagnostics.Process lprocess = System.Diagnostics.Process.Start(sinfo);
                    lprocess.WaitForExit();

                    String lstdout = lprocess.StandardOutput.ReadToEnd();
                    String lstderr = lprocess.StandardError.ReadToEnd();
                    lgTc.TraceMessage("lstdout=" + lstdout + " lstderr=" + lstderr, System.Diagnostics.TraceEventType.Information);

                    int lretcod = lprocess.ExitCode;
                    // The message includes the exit code and both captured streams; the warning
                    // names the active configuration rather than the pool that failed.
                    if (lretcod != 0)
                    {
                        String msg = sinfo.FileName + " " + sinfo.Arguments + " returned " + lretcod + " lstdout=" + lstdout + " lstderr=" + lstderr;
                        CosmoDB.ms_log.WriteWarning(pCommand + " apppool " + CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName + " returned  " + msg);
                        lgTc.TraceMessage(msg);
                        throw new Exception(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Asks appcmd to list the named pool and returns true when the output contains
        /// "state:Started". A non-zero exit code throws with the captured output.
        /// </summary>
        private static Boolean pfIsAppPoolRunning(String pAppPoolName)
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                ProcessStartInfo sinfo = new ProcessStartInfo();
                sinfo.UseShellExecute = false;
                sinfo.RedirectStandardError = true;
                sinfo.RedirectStandardOutput = true;
                sinfo.FileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), @"inetsrv\AppCmd.exe");
                sinfo.Arguments = "list  apppool /apppool.name:\"" + pAppPoolName.Replace("\"", "") + "\"";
                lgTc.TraceMessage("FileName=" + sinfo.FileName + "Arguments=" + sinfo.Arguments, System.Diagnostics.TraceEventType.Information);
                CosmoDB.ms_log.WriteMessage("Command=" + sinfo.Arguments);
                System.Diagnostics.Process lprocess = System.Diagnostics.Process.Start(sinfo);
                lprocess.WaitForExit();

                String lstdout = lprocess.StandardOutput.ReadToEnd();
                String lstderr = lprocess.StandardError.ReadToEnd();

                lgTc.TraceMessage("lstdout=" + lstdout + " lstderr=" + lstderr, System.Diagnostics.TraceEventType.Information);


                int lretcod = lprocess.ExitCode;
                if (lretcod != 0)
                {
                    String msg = sinfo.FileName + " " + sinfo.Arguments + " returned " + lretcod + " lstdout=" + lstdout + " lstderr=" + lstderr;
                    CosmoDB.ms_log.WriteWarning(sinfo.Arguments + " returned  " + msg);
                    lgTc.TraceMessage(msg);
                    throw new Exception(msg);
                }
                // A plain substring test, so other text in the output does not matter as long as
                // "state:Started" appears.
                var lret = lstdout.Contains("state:Started");

                return lret;
            }
        }

        private static String pfGetURL()
        {
            String lmkServer = "";
            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "host", "localhost", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lmkServer);

            String lmkPort = "";
            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "port", "9999", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lmkPort);

            String lmkEnpoint = "";
            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "endpoint09", "ENDPOINT09", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lmkEnpoint);

            String lmkChannel = "";
            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "channel", "tcp", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lmkChannel);

            String lstrChannel = "";
            if (lmkChannel.ToUpper() == "HTTP")
            {
                lstrChannel = "http://";
            }
            else
            {
                lstrChannel = "tcp://";
            }
            lstrChannel = lstrChannel + lmkServer + ":" + lmkPort + "/" + lmkEnpoint;

            return lstrChannel;
        }

        /// <summary>
        /// Outside SaaS it stops the Windows service. In SaaS it stops the app pools only while the
        /// first item is active; later items do nothing. A failing app-pool stop throws to the
        /// caller.
        /// </summary>
        private static void StopBpointService()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                //attesa
                ms_elap.Start();

                #region stop servizio
                if (!CosmoDB.MakeConvDriver.ConfigDriver.IsSaasEnvironment)
                {
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_STOPSERVIZIO, MAIN_SERVICE_NAME));
                    formMessage.UpdateMessage(str.ToString());
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_STOPSERVIZIO, MAIN_SERVICE_NAME));
                    CosmoDB.ms_log.WriteMessage(str.ToString());
                    VALLAREX.Utils.Win32.Service.Stop(MAIN_SERVICE_NAME, false);
                }
                else if (CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.IsFirst)
                {
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_STOPSERVIZIO, MAIN_SERVICE_NAME));
                    formMessage.UpdateMessage(str.ToString());
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_STOPSERVIZIO, MAIN_SERVICE_NAME));
                    CosmoDB.ms_log.WriteMessage(str.ToString());
                    lgTc.TraceMessage(CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName + " is first. stopping app pools", System.Diagnostics.TraceEventType.Information);
                    pfStartOrStopAppPools("stop");
                }
                else
                {
                    lgTc.TraceMessage(CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName + " is not first. doing nothng", System.Diagnostics.TraceEventType.Information);
                }

                // A fixed 3-second pause follows in every case, even when nothing was stopped. The
                // padding below then adds only what remains of the ms_elap interval.
                System.Threading.Thread.Sleep(3000);
                #endregion // stop servizio

                //attesa
                if (!ms_elap.IsElapsed)
                if (CosmoDB.MakeConvDriver.IsFUllMK)
                    {
                        Thread.Sleep((int)ms_elap.RemainingMills);
                    }
            }
        }

        #region aggiorna semaforo conversione in volo
        /// <summary>
        /// Creates the empty marker file prg\aincorso.tst under the server path unless it already
        /// exists. The using block closes the new file at once. Errors are only traced.
        /// </summary>
        private static void pfScriviFileIncorso()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    String lcosmoPath = "";
                    lcosmoPath = CosmoNetServices.ServerPathCosmoLocale;
                    lcosmoPath = Env.PreparePath(lcosmoPath, "prg\\aincorso.tst");
                    lgTc.TraceMessage("lcosmoPath=" + lcosmoPath, System.Diagnostics.TraceEventType.Information);
                    if (!System.IO.File.Exists(lcosmoPath))
                    {
                        lgTc.TraceMessage("creo file semaforo " + lcosmoPath);
                        using (System.IO.File.Create(lcosmoPath)) { }
                    }

                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }
            }

        }
        /// <summary>
        /// Deletes the marker file written by pfScriviFileIncorso if it exists; errors are only
        /// traced.
        /// </summary>
        private static void pfRimuoviFileIncorso()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    String lcosmoPath = "";
                    lcosmoPath = CosmoNetServices.ServerPathCosmoLocale;
                    lcosmoPath = Env.PreparePath(lcosmoPath, "prg\\aincorso.tst");
                    lgTc.TraceMessage("lcosmoPath=" + lcosmoPath, System.Diagnostics.TraceEventType.Information);
                    if (System.IO.File.Exists(lcosmoPath))
                    {
                        lgTc.TraceMessage("cancello file semaforo " + lcosmoPath);
                        System.IO.File.Delete(lcosmoPath);
                    }

                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }

            }

        }
        #endregion // aggiorna semaforo conversione in volo

        #region aggiornamento eseguibili di protezione
        /// <summary>
        /// When the protection service's AppParameters registry value is "cosmo.ini", it stops that
        /// service, renames cosmo.ini to bpoint.ini in the Windows folder, updates the value and
        /// restarts the service. A failure shows an error with the exception text.
        /// </summary>
        private static void AggSrvProt()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {

                RegistryKey lk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Services\JaldarelKey\Parameters\", true);
                String lstrApplicationDescription = string.Empty;
                if (lk != null)
                {
                    lstrApplicationDescription = (String)lk.GetValue(@"AppParameters");
                    if (lstrApplicationDescription == "cosmo.ini")
                    {
                        try
                        {
                            // The Windows folder is the parent of the system folder, for example
                            // C:\Windows\System32 gives C:\Windows.
                            String windir = Path.GetDirectoryName(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System));
                            VALLAREX.Utils.Win32.Service.Stop(PROT_SERVICE_NAME_BPOINT);

                            System.IO.File.Move(windir + @"\cosmo.ini", windir + @"\bpoint.ini");
                            lk.SetValue("AppParameters", "bpoint.ini");

                            VALLAREX.Utils.Win32.Service.Start(PROT_SERVICE_NAME_BPOINT);
                        }
                        catch (Exception ex)
                        {
                            str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_ERRMODPARSERV, PROT_SERVICE_NAME_BPOINT, ex.ToString()));
                            Message.Show(str.ToString(), ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                        }
                        lk.Close();
                    }
                }
                ms_cron.Split(Locale.CLSMAIN_MSG_AGGSERPROT);
            }
        }
        #endregion

        #region aggiornamento licenza
        /// <summary>
        /// Writes cripta.txt in the system folder: "0" when global preferences report
        /// ProtectionMode.Software, "1" for any other mode. Errors are logged and traced, and the
        /// split is recorded in every case.
        /// </summary>
        private static void AggLicnza()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    IBPointDataManager lmanager = BPointDataManager.GetBPointDataManager();
                    GlobalPreferencesAncCapabilitiesSettings lGlobalPreferencesAncCapabilitiesSettings = lmanager.GetGlobalPreferencesAndCapabilities();
                    ProtectionMode lProtectionMode = lGlobalPreferencesAncCapabilitiesSettings.ProtectionMode;
                    lgTc.TraceMessage("ProtectionMode=" + lProtectionMode, System.Diagnostics.TraceEventType.Information);


                    String lSystemDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                    String lNomeFile = Env.PreparePath(lSystemDirectory, "cripta.txt");
                    lgTc.TraceMessage("File Modalità licenza=" + lNomeFile, System.Diagnostics.TraceEventType.Information);
                    if (lProtectionMode == ProtectionMode.Software)
                    {
                        lgTc.TraceMessage("Creating File " + lNomeFile + " with the value 0 (ProtectionMode=Software", System.Diagnostics.TraceEventType.Information);
                        File.WriteAllText(lNomeFile, "0");
                    }
                    else
                    {
                        lgTc.TraceMessage("Creating File " + lNomeFile + " with the value 1 (ProtectionMode=Software", System.Diagnostics.TraceEventType.Information);
                        File.WriteAllText(lNomeFile, "1");
                    }

                }
                catch (Exception ex)
                {
                    CosmoDB.ms_log.WriteException(ex, true);
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }
                ms_cron.Split(Locale.CLSMAIN_MSG_AGGLICENZA);
            }
        }
        #endregion

        /// <summary>
        /// Runs only when the manifest integration name is BPOINT in any case. If starting the
        /// wgpsrv service fails, wgpsrv.new is copied over wgpsrv.exe when present, and the
        /// executable is run with -i and then -start. A missing executable or a non-zero exit code
        /// throws, and the exception is rethrown to InstallAggSrvAndPlusSrv.
        /// </summary>
        private static void pfInstallPlusServiceIfRequired()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    String lintegrationname = VALLAREX.Cosmo.Interop.ServerPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName;
                    lgTc.TraceMessage("lGetManifestIntegrationName=" + lintegrationname, System.Diagnostics.TraceEventType.Information);
                    if (lintegrationname.ToUpper() != "BPOINT")
                    {
                        lgTc.TraceMessage("ManifestIntegrationName=" + lintegrationname + " is not BPOINT. Exiting", System.Diagnostics.TraceEventType.Information);
                        return;
                    }
                    Boolean lstartsuccess = false;
                    try
                    {
                        VALLAREX.Utils.Win32.Service.Start("wgpsrv", false);
                        lstartsuccess = true;
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Information);
                    }
                    if (!lstartsuccess)
                    {
                        lgTc.TraceMessage("Could not start wgpsrv. Trying to install it", System.Diagnostics.TraceEventType.Information);

                        String _shardbin = System.IO.Path.GetFullPath(Env.PreparePath(VALLAREX.Cosmo.Business.CosmoNetServices.ServerPathCosmoLocale, @"prg\com\cosimi\bin"));
                        String _filedest = Env.PreparePath(_shardbin, @"wgpsrv.exe");
                        String _filesrc = Env.PreparePath(_shardbin, @"wgpsrv.new");
                        if (!File.Exists(_filesrc))
                        {
                            lgTc.TraceMessage("file " + _filesrc + " not found", System.Diagnostics.TraceEventType.Warning);
                        }
                        else
                        {
                            File.Copy(_filesrc, _filedest, true);
                        }

                        if (!File.Exists(_filedest))
                        {
                            throw new Exception("file " + _filedest + " not found");
                        }
                        //install
                        ProcessStartInfo lProcessStartInfo = new ProcessStartInfo(_filedest, "-i");
                        lgTc.TraceMessage("FileName=" + lProcessStartInfo.FileName + " Arguments=" +
                                          lProcessStartInfo.Arguments, System.Diagnostics.TraceEventType.Information);
                        Process lProcess = Process.Start(lProcessStartInfo);
                        lProcess.WaitForExit();

                        if (lProcess.ExitCode != 0)
                        {
                            lgTc.TraceMessage("Service install command returned " + lProcess.ExitCode, System.Diagnostics.TraceEventType.Error);
                            throw new Exception("Service install command returned " + lProcess.ExitCode);
                        }
                        //start
                        lProcessStartInfo = new ProcessStartInfo(_filedest, "-start");
                        lgTc.TraceMessage("FileName=" + lProcessStartInfo.FileName + " Arguments=" +
                                          lProcessStartInfo.Arguments, System.Diagnostics.TraceEventType.Information);
                        lProcess = Process.Start(lProcessStartInfo);
                        lProcess.WaitForExit();
                        if (lProcess.ExitCode != 0)
                        {
                            lgTc.TraceMessage("Service start command returned " + lProcess.ExitCode, System.Diagnostics.TraceEventType.Error);
                            throw new Exception("Service start command returned " + lProcess.ExitCode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    throw;
                }
            }
        }




        // Copia documenti manuali
        private static void CopyManuali()
        {
            // Delegates to SystemServices.CopyManualiProcedure; any exception reaches Update's
            // catch.
            SystemServices lService1 = new SystemServices();
            lService1.CopyManualiProcedure();
        }


        /// <summary>
        /// First installs the older C++ redistributable once, then tries to start the SrvAgg
        /// service. If the start failed, agfprogsrv.exe is missing and agfprogsrv.new is present,
        /// the service is installed from the .new file. If the start worked and a .new file is
        /// present, updwkiservice.exe replaces the running executable. A failed start with the
        /// executable present does nothing more. Errors are traced and rethrown.
        /// </summary>
        private static void pfStartOrInstallUpdateService()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    SystemServices lService1 = new SystemServices();

                    #region Install vc redist
                    String lInstallVC1 = "YES";
                    // Any value except exactly "NO" (default "YES") runs the installer with /Q.
                    // The parameter is then set to "NO" whatever the exit code, so this runs once
                    // per machine.
                    VALLAREXConfigStorage.GetParameter("SYSTEM", "General", "VcRedistSp1", "default", "YES", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lInstallVC1);
                    if (lInstallVC1 != "NO")
                    {
                        String _filesrcVC1 = System.IO.Path.GetFullPath(Env.PreparePath(VALLAREX.Cosmo.Business.CosmoNetServices.ServerPathCosmoLocale, @"\prg\com\bpoint\setup\vcred2005\vcredist_x86.exe"));
                        if (!File.Exists(_filesrcVC1))
                        {
                            throw new Exception("File " + _filesrcVC1 + " not found");
                        }
                        //Run
                        ProcessStartInfo lProcessStartInfoVC1 = new ProcessStartInfo(_filesrcVC1, "/Q");
                        lgTc.TraceMessage("Arguments=" + lProcessStartInfoVC1.Arguments, System.Diagnostics.TraceEventType.Information);
                        Process lProcessVC1 = Process.Start(lProcessStartInfoVC1);
                        lProcessVC1.WaitForExit();

                        VALLAREXConfigStorage.SetParameter("SYSTEM", "General", "VcRedistSp1", "default", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, "NO");
                    }
                    #endregion Install vc redist

                    #region create send request
                    Boolean lstartsuccess = false;
                    try
                    {
                        VALLAREX.Utils.Win32.Service.Start("SrvAgg", false);
                        lstartsuccess = true;
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Information);
                    }
                    lgTc.TraceMessage("lStartSuccess=" + lstartsuccess);

                    String _shardbin = System.IO.Path.GetFullPath(Env.PreparePath(VALLAREX.Cosmo.Business.CosmoNetServices.ServerPathCosmoLocale, @"prg\com\cosimi\bin"));
                    lgTc.TraceMessage("sharedbin=" + _shardbin, System.Diagnostics.TraceEventType.Information);
                    if (!System.IO.Directory.Exists(_shardbin))
                    {
                        throw new Exception("Directory " + _shardbin + " does not exists");
                    }
                    String _filesrv = Env.PreparePath(_shardbin, @"agfprogsrv.exe");
                    String _filesrcnew = Env.PreparePath(_shardbin, @"agfprogsrv.new");
                    String _pUpdateService = Env.PreparePath(_shardbin, @"updwkiservice.exe");

                    Boolean lsrvexeExist = File.Exists(_filesrv);
                    Boolean lsrvnewExist = File.Exists(_filesrcnew);
                    lgTc.TraceMessage("lsrvexeExist=" + lsrvexeExist + " lsrvnewExist=" + lsrvnewExist, System.Diagnostics.TraceEventType.Information);
                    // Example: the start fails, agfprogsrv.exe is absent and agfprogsrv.new
                    // exists. Installer 3.1 is checked, the 2010 redistributable is installed
                    // passively with a log in the temp log folder, .new is renamed to .exe, and
                    // the service is installed and started.
                    if (!lstartsuccess)
                    {
                        if (!lsrvexeExist)
                        {
                            if (lsrvnewExist)
                            {
                                lgTc.TraceMessage("Installing update service", System.Diagnostics.TraceEventType.Information);
                                pfCheckInstaller31isPresent();



                                // Install vc redist 2010
                                String _filesrcVC2 = Env.PreparePath(VALLAREX.Cosmo.Business.CosmoNetServices.ServerPathCosmoLocale, @"prg\com\bpoint\setup\vcred2010\vcredist_x86.exe");
                                if (!File.Exists(_filesrcVC2))
                                {
                                    throw new Exception("File " + _filesrcVC2 + " does not exists");
                                }
                                lgTc.TraceMessage("Installing vcredist", System.Diagnostics.TraceEventType.Information);
                                ProcessStartInfo lProcessStartInfoVC2 = new ProcessStartInfo(_filesrcVC2, "/passive /promptrestart /log " + Env.PreparePath(WSIOTempManager.GetRootTempPath(), @"log\vcredistlog_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log"));
                                lgTc.TraceMessage("Arguments=" + lProcessStartInfoVC2.Arguments, System.Diagnostics.TraceEventType.Information);
                                Process lProcessVC2 = Process.Start(lProcessStartInfoVC2);
                                lProcessVC2.WaitForExit();
                                int lRetCode = lProcessVC2.ExitCode;
                                lgTc.TraceMessage("Installed vcredist. lret=" + lRetCode, System.Diagnostics.TraceEventType.Information);

                                //change the name to executable file
                                File.Move(_filesrcnew, _filesrv);
                                //Install Via cli
                                lgTc.TraceMessage("Installing Update Service", System.Diagnostics.TraceEventType.Information);
                                ProcessStartInfo lProcessStartInfo = new ProcessStartInfo(_filesrv, "-i");
                                Process lProcess = Process.Start(lProcessStartInfo);
                                lProcess.WaitForExit();
                                if (lProcess.ExitCode != 0)
                                {
                                    // On a failed install or start the executable is renamed back
                                    // to .new, so the next run finds the same state and tries
                                    // again.
                                    File.Move(_filesrv, _filesrcnew);
                                    throw new Exception("Launch of " + _filesrv + " -i" + " returned exit code " + lProcess.ExitCode);
                                }
                                lgTc.TraceMessage("Update Service Installed", System.Diagnostics.TraceEventType.Information);
                                //Start services
                                lgTc.TraceMessage("Starting Update Service", System.Diagnostics.TraceEventType.Information);
                                lProcessStartInfo = new ProcessStartInfo(_filesrv, "-start");
                                lProcess = Process.Start(lProcessStartInfo);
                                lProcess.WaitForExit();
                                if (lProcess.ExitCode != 0)
                                {
                                    File.Move(_filesrv, _filesrcnew);
                                    throw new Exception("Launch of " + _filesrv + " -start" + " returned exit code " + lProcess.ExitCode);
                                }
                                lgTc.TraceMessage("Update Service Started", System.Diagnostics.TraceEventType.Information);




                            }

                        }
                    }
                    else if (lsrvexeExist)
                        {
                            // The service started and a newer .new file is waiting. The updater is
                            // run with the current and new file names, so the swap happens now.
                            if (lsrvnewExist)
                            {
                                lgTc.TraceMessage("Il servizio di aggiornaemnto c'è ma l'ultimo pacco ha scaricot un .new .. \r\n                faccio qui l'aggiornaemnto per evetare che sia scaricato alla prima chiamata", System.Diagnostics.TraceEventType.Information);
                                lgTc.TraceMessage("Updating service already installed", System.Diagnostics.TraceEventType.Information);
                                lgTc.TraceMessage("lupdservice=" + _pUpdateService, System.Diagnostics.TraceEventType.Information);

                                if (!File.Exists(_pUpdateService))
                                {
                                    throw new Exception("File " + _pUpdateService + " not found");
                                }
                                // The updater gets bare file names, so the working folder is
                                // switched to the shared bin folder and restored in the finally
                                // even when the updater fails.
                                String lolddir = Directory.GetCurrentDirectory();
                                try
                                {
                                    Directory.SetCurrentDirectory(_shardbin);
                                    ProcessStartInfo lProcessStartInfo = new ProcessStartInfo(_pUpdateService, Path.GetFileName(_filesrv) + " " + Path.GetFileName(_filesrcnew));
                                    lgTc.TraceMessage("Filename=" + lProcessStartInfo.FileName + " Arguments=" + lProcessStartInfo.Arguments, System.Diagnostics.TraceEventType.Information);
                                    Process lProcess = Process.Start(lProcessStartInfo);
                                    lProcess.WaitForExit();
                                    if (lProcess.ExitCode != 0)
                                    {
                                        lgTc.TraceMessage("Launch of " + _pUpdateService + " " + Path.GetFileName(_filesrv) + " " + Path.GetFileName(_filesrcnew) + " returned exit code " + lProcess.ExitCode, System.Diagnostics.TraceEventType.Error);
                                        throw new Exception("Launch of " + Path.GetFileName(_pUpdateService) + " " + Path.GetFileName(_filesrv) + " " + Path.GetFileName(_filesrcnew) + " returned exit code " + lProcess.ExitCode);
                                    }
                                }
                                finally
                                {
                                    Directory.SetCurrentDirectory(lolddir);
                                }
                            }
                        }

                    #endregion create send request
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    throw;
                }
            }
        }

        /// <summary>
        /// Finds MSI.DLL in the folder named by the registry value InstallerLocation, or in the
        /// system folder when that key or value is missing. It throws unless the DLL exists and its
        /// product version is at least 3.1.
        /// </summary>
        private static void pfCheckInstaller31isPresent()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    String _regentry = @"Software\Microsoft\Windows\CurrentVersion\Installer";
                    String lsystemdir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                    using (RegistryKey lregkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_regentry))
                    {
                        if (lregkey == null)
                        {
                            lgTc.TraceMessage("Entry " + _regentry + " not found in registry", System.Diagnostics.TraceEventType.Warning);
                        }
                        else
                        {
                            String lval = lregkey.GetValue("InstallerLocation") as String;
                            if (String.IsNullOrEmpty(lval))
                            {
                                lgTc.TraceMessage("Key InstallerLocation not found", System.Diagnostics.TraceEventType.Warning);
                            }
                            else
                            {
                                lsystemdir = lval;
                            }
                        }
                    }
                    {
                        String _installerlocation = lsystemdir;
                        lgTc.TraceMessage("Installer location=" + _installerlocation, System.Diagnostics.TraceEventType.Information);
                        _installerlocation = Path.Combine(_installerlocation, "MSI.DLL");
                        if (File.Exists(_installerlocation))
                        {
                            FileVersionInfo lver = FileVersionInfo.GetVersionInfo(_installerlocation);
                            // ProductVersion is parsed by System.Version. For example,
                            // "4.5.6001.22159" is at least 3.1 and passes, while "3.0.3790.2180"
                            // is lower and throws.
                            System.Version lcurrver = new Version(lver.ProductVersion);
                            lgTc.TraceMessage("Installer version=" + lcurrver, System.Diagnostics.TraceEventType.Information);
                            System.Version lreqVer = new Version(3, 1);
                            if (lcurrver < lreqVer)
                            {
                                throw new Exception("MsInstaller 3.1 or higher is required to install the C++ runtime redistributable (version 10). Please install msInstaller version 3.1 or above");
                            }
                        }
                        else
                        {
                            throw new Exception("File " + _installerlocation + " not found");
                        }
                    }

                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    throw;
                }
            }
        }



        /// <summary>
        /// Deletes prg\tempterm\agbp.lck under the server path if it exists; errors are traced as
        /// warnings only.
        /// </summary>
        private static void pfRemoveLocksetupprodottigrafici()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                try
                {
                    // Specifiche: UIMakeProd_setupg_prodottigrafici_02.doc_Rimozione_file_lck_e_tmp
                    String lPathFileLock = Env.PreparePath(CosmoNetServices.ServerPathCosmoLocale, "prg", "tempterm", "agbp.lck");
                    lgTc.TraceMessage("lPathFileLock=" + lPathFileLock, System.Diagnostics.TraceEventType.Information);
                    if (System.IO.File.Exists(lPathFileLock))
                    {
                        lgTc.TraceMessage("Deleting file=" + lPathFileLock);
                        System.IO.File.Delete(lPathFileLock);
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                }
            }
        }

        #region pulizie file ecartelle
        /// <summary>
        /// Runs the cleanups in order: program XML logs, old update documents (with database access
        /// only), graphics files, config logs, old setup programs and obsolete components. Each has
        /// its own catch, so one failure does not stop the others. The end line is always logged
        /// and the split always recorded.
        /// </summary>
        private static void pfPuliziaFileECartelle()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    try
                    {
                        CosmoDB.ms_log.WriteMessage("Starting File Cleaning");
                        try
                        {
                            pfPuliziaFileLog();
                        }
                        catch (Exception ex)
                        {
                            lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                            CosmoDB.ms_log.WriteException(ex, false);
                        }

                        #region Pulizia documenti aggiornabili
                        try
                        {
                            if (CanAccessDatabase)
                            {
                                WebServices lWebServices = new WebServices();
                                CosmoDB.ms_log.WriteMessage("Calling WebServices.DeleteOldUpdateDocuments");

                                lWebServices.DeleteOldUpdateDocuments();
                            }
                        }
                        catch (Exception ex)
                        {
                            lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                            CosmoDB.ms_log.WriteException(ex, false);
                        }
                        #endregion Pulizia documenti aggiornabili


                        #region Pulizia file grafici
                        pfDeleteOldGrafici();
                        #endregion
                        #region Pulizia file di configurazione lanciati sul client
                        pfDeleteOldConfigLogFiles();
                        #endregion
                        #region automatic setup programs cleanup
                        try
                        {
                            SystemServices lWebServices = new SystemServices();
                            CosmoDB.ms_log.WriteMessage("Calling SystemServices.DeleteOldSetupPrograms");
                            lWebServices.DeleteOldSetupPrograms();
                        }
                        catch (Exception ex)
                        {
                            lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                            CosmoDB.ms_log.WriteException(ex, false);
                        }
                        #endregion automatic setup programs cleanup

                        #region delete obsoleti
                        try
                        {
                            SystemServices lWebServices = new SystemServices();
                            CosmoDB.ms_log.WriteMessage("Calling SystemServices.DeleteUnusedComponents");
                            lWebServices.DeleteObsoleti();
                        }
                        catch (Exception ex)
                        {
                            lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                            CosmoDB.ms_log.WriteException(ex, false);
                        }
                        #endregion delete obsoleti
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                        CosmoDB.ms_log.WriteException(ex,false);
                    }
                }
                finally
                {
                    CosmoDB.ms_log.WriteMessage("End File Cleaning");
                }

                ms_cron.Split(Locale.CLSMAIN_MSG_RIMCOMPOBSOLETI);
            }
        }

        /// <summary>
        /// Deletes ConfigLog_*.log files in the temp log folder. A file that cannot be deleted is
        /// skipped silently, and a missing folder is only logged.
        /// </summary>
        private static void pfDeleteOldConfigLogFiles()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                try
                {
                    string lPath = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "log");
                    if (System.IO.Directory.Exists(lPath))
                    {
                        string lpatter = "ConfigLog_*.log";
                        CosmoDB.ms_log.WriteMessage("Deleting files matching " + lpatter + " in " + lPath);
                        foreach (String currfile in System.IO.Directory.GetFiles(lPath, lpatter))
                        {
                            try
                            {
                                System.IO.File.Delete(currfile);
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        CosmoDB.ms_log.WriteMessage("Directory " + lPath + " not found");
                    }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex, false);
                }
            }
        }

        /// <summary>
        /// Deletes cblprog_*.xml files in the temp log folder. Each failing delete is traced and
        /// the rest continue; a missing folder is traced as a warning.
        /// </summary>
        private static void pfPuliziaFileLog()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    try
                    {
                        CosmoDB.ms_log.WriteMessage("Starting Log File Cleaning");
                        try
                        {
                            String lprogfiledef = Env.PreparePath(WSIOTempManager.GetRootTempPath(), @"log");
                            if (System.IO.Directory.Exists(lprogfiledef))
                            {

                                String[] lArrFiles = System.IO.Directory.GetFiles(lprogfiledef, "cblprog_*.xml");
                                foreach (String lCurrFileXml in lArrFiles)
                                {
                                    try
                                    {
                                        System.IO.File.Delete(lCurrFileXml);
                                    }
                                    catch (Exception ex12)
                                    {
                                        lgTc.TraceError(ex12, System.Diagnostics.TraceEventType.Error);
                                    }
                                }
                            }
                            else
                            {
                                lgTc.TraceMessage("Log Directory " + lprogfiledef + " not found", System.Diagnostics.TraceEventType.Warning);
                            }
                        }
                        catch (Exception ex1)
                        {
                            lgTc.TraceError(ex1, System.Diagnostics.TraceEventType.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                        CosmoDB.ms_log.WriteException(ex, false);
                    }
                }
                finally
                {
                    CosmoDB.ms_log.WriteMessage("End Log File Cleaning");
                }
            }
        }
        /// <summary>
        /// Two passes over the graphics folders under ms_cosmoPath. The first pass looks at every
        /// file whose folder name ends with builtin and deletes those whose name does not start
        /// with a lower-case letter and two digits. The second pass goes over bpspredditi\builtin
        /// and keeps only names starting with r, two digits and gestioneredditi. Files that cannot
        /// be deleted are logged and skipped.
        /// </summary>
        private static void pfDeleteOldGrafici()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                try
                {
                    String lPathGrafici = Env.PreparePath(ms_cosmoPath, @"prg\com\bpoint\grafici\studio");
                    CosmoDB.ms_log.WriteMessage("Valuating path in order to remove graphics: " + lPathGrafici);
                    if (System.IO.Directory.Exists(lPathGrafici))
                    {
                        foreach (String currgraphfile in System.IO.Directory.GetFiles(lPathGrafici, "*.*",System.IO.SearchOption.AllDirectories))
                        {
                            try
                            {
                                // The match is case-sensitive: "a12x.xml" is kept, while "x.xml"
                                // and "A12x.xml" are deleted. In a builtin folder, a file of the
                                // bpspredditi tree such as "r12other" survives this pass but is
                                // deleted by the second one.
                                if (System.IO.Path.GetDirectoryName(currgraphfile).EndsWith("builtin") &&
                                    !System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetFileName(currgraphfile), @"^[a-z][0-9][0-9]"))
                                {
                                    CosmoDB.ms_log.WriteMessage("Deleting graphics file matching criteria: " + currgraphfile);
                                    System.IO.File.Delete(currgraphfile);
                                }
                            }
                            catch
                            {
                                CosmoDB.ms_log.WriteMessage("Error removing graphics: " + currgraphfile);
                            }
                        }
                    }
                    else
                    {
                        CosmoDB.ms_log.WriteMessage("Directory " + lPathGrafici + " not found");
                    }
                    // This folder is also covered by the first pass, so only names that passed the
                    // first rule but do not start with r, two digits and gestioneredditi are
                    // removed here.
                    lPathGrafici = Env.PreparePath(ms_cosmoPath, @"prg\com\bpoint\grafici\studio\bpspredditi\builtin");
                    CosmoDB.ms_log.WriteMessage("Valuating path in order to remove graphics: " + lPathGrafici);
                    if (System.IO.Directory.Exists(lPathGrafici))
                    {
                        foreach (String currgraphfile in System.IO.Directory.GetFiles(lPathGrafici, "*.*", System.IO.SearchOption.AllDirectories))
                        {
                            try
                            {
                                if (System.IO.Path.GetDirectoryName(currgraphfile).EndsWith("builtin") &&
                                    !System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetFileName(currgraphfile), @"^r[0-9][0-9]gestioneredditi"))
                                {
                                    CosmoDB.ms_log.WriteMessage("Deleting graphics file matching criteria: " + currgraphfile);
                                    System.IO.File.Delete(currgraphfile);
                                }
                            }
                            catch
                            {
                                CosmoDB.ms_log.WriteMessage("Error removing graphics: " + currgraphfile);
                            }
                        }
                    }
                    else
                    {
                        CosmoDB.ms_log.WriteMessage("Directory " + lPathGrafici + " not found");
                    }

                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex, false);
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs only when the smtpenable parameter is "true" in any case. It mails every address in
        /// smtptofield through smtpserver on port 25, attaching the conversion log. The body gives
        /// the machine name, operating system, the identity running the update and the first line
        /// of the product date and version files. A value that cannot be read is replaced by a
        /// fixed "not available" text.
        /// </summary>
        private static void NotifyEndOfConversions()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                String lEnableSmtpMail = string.Empty;
                VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "settings", "smtpenable", "false", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lEnableSmtpMail);
                if (lEnableSmtpMail.ToUpper() == "TRUE")
                {
                    String lpathCosmo = "";
                    String lservername = "";
                    String lfromfield = "";
                    String ltoField = "";
                    String latt = "";
                    String lmachine = "";
                    String lsender = "";
                    String lstrMainLanguageStamentFile = "";
                    String lversionstr = "";
                    System.Net.Mail.MailAddressCollection ldestAddrCol = new MailAddressCollection();
                    Attachment att = new Attachment(CosmoDB.ms_log.LogFile);
                    att.Name = System.IO.Path.GetFileName(CosmoDB.ms_log.LogFile);
                    att.ContentType = new System.Net.Mime.ContentType("text/richtext");
                    SystemServices lsystemservices = new SystemServices();

                    int lsucc = 0;

                    lpathCosmo = CosmoNetServices.ServerPathCosmoLocale;

                    VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "settings", "smtptofield", null, VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref ltoField);

                    VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "settings", "smtpserver", "mail", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lservername);

                    VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "settings", "smtpfromfield", "helpdesk@updates.example", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lfromfield);

                    lgTc.TraceMessage("strSMTPServer=" + lservername, System.Diagnostics.TraceEventType.Information);
                    lgTc.TraceMessage("strSMTPFromField=" + lfromfield + " strSMTPFromField=" + lfromfield, System.Diagnostics.TraceEventType.Information);
                    SmtpClient smtp = new SmtpClient(lservername, 25);
                    System.Net.Mail.MailAddress sender = new MailAddress(lfromfield, lfromfield);

                    // A trailing separator is appended before tokenizing, and reading stops at the
                    // first null or empty token. For example, "a;b" yields two recipients.
                    ltoField = ltoField + ";";
                    StringTokenizer lSt = new StringTokenizer(ltoField, ";");
                    String ls = lSt.NextToken();
                    while (ls != null && ls != string.Empty)
                    {
                        ldestAddrCol.Add(new MailAddress(ls, ls));
                        ls = lSt.NextToken();
                    }
                    try
                    {
                        lmachine = System.Net.Dns.GetHostName();
                    }
                    catch
                    {
                        lmachine = "non disponibile";
                    }
                    try
                    {
                        lsender = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                    }
                    catch
                    {
                        lsender = "non disponibile";
                    }

                    try
                    {
                        StreamReader lSR = File.OpenText(Env.PreparePath(lpathCosmo, "prg", "etc", "bpambver"));
                        lstrMainLanguageStamentFile = lSR.ReadLine();
                        lSR.Close();
                    }
                    catch
                    {
                        lstrMainLanguageStamentFile = "non disponile";
                    }

                    try
                    {
                        StreamReader lSR = File.OpenText(Env.PreparePath(lpathCosmo, "prg", "etc", "bpointver"));
                        lversionstr = lSR.ReadLine();
                        lSR.Close();
                    }
                    catch
                    {
                        lversionstr = "non disponile";
                    }

                    latt = "Notifica aggiornamento " + SystemParameters.PRODUCT_CONFIG + ": " + lmachine;

                    String lmsgtext = "Nome macchina:\t\t\t" + lmachine + CRLF;
                    lmsgtext = lmsgtext + "Sistema operativo:\t\t" + lsystemservices.GetCobolServerOperatingSystem().ToString() + CRLF;
                    lmsgtext = lmsgtext + "Effettuato da:\t\t\t" + lsender + CRLF + CRLF;
                    lmsgtext = lmsgtext + "Data aggiornamento prodotto:\t" + lstrMainLanguageStamentFile + CRLF;
                    lmsgtext = lmsgtext + "Versione prodotto:\t\t" + lversionstr + CRLF + CRLF;
                    lmsgtext = lmsgtext + "---------------------------------------------------" + CRLF;
                    lmsgtext = lmsgtext + "Per favore, non rispondere direttamente a questa e-mail. Questo messaggio risulta inviato da un account automatico." + CRLF;
                    lmsgtext = lmsgtext + "Per qualunque segnalazione scrivere a: support@updates.example";



                    // One message per recipient, all sharing the same Attachment object. A failed
                    // send is logged as a warning and the loop goes on to the next address.
                    foreach (MailAddress currAddr in ldestAddrCol)
                    {
                        try
                        {
                            lgTc.TraceMessage("Sending to " + currAddr.Address, System.Diagnostics.TraceEventType.Information);
                            MailMessage mm = new MailMessage(sender, currAddr);
                            mm.Subject = latt;
                            mm.Body = lmsgtext;
                            mm.Attachments.Add(att);
                            smtp.Send(mm);
                            lsucc = 0;
                            lgTc.TraceMessage("Sent mail to " + currAddr.Address, System.Diagnostics.TraceEventType.Information);
                        }
                        catch (Exception tx)
                        {
                            lsucc = lsucc + 1;
                            lgTc.TraceMessage("Invio mail fallito: " + tx.ToString(), System.Diagnostics.TraceEventType.Warning);
                            CosmoDB.ms_log.WriteWarning("Invio mail fallito: " + tx.ToString());
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs DoDSSyncIfRequired only when the manifest integration name is BPOINT in any case.
        /// Errors are traced and logged, never rethrown.
        /// </summary>
        private static void pfRunImportDsAnagIfRequired()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {

                String lintegrationname = VALLAREX.Cosmo.Interop.ServerPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName;
                lgTc.TraceMessage("l_integrationname=" + lintegrationname, System.Diagnostics.TraceEventType.Information);
                if (lintegrationname.ToUpper() == "BPOINT")
                {
                    DoDSSyncIfRequired();
                }
                }
                catch (Exception ex)
                {
                    lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    CosmoDB.ms_log.WriteException(ex);
                } 
            }
        }

        /// <summary>
        /// The sync is required while the step named by C_DSAngImport, version "1.0.0", is not yet
        /// marked as done in PostgreSQLServices.
        /// </summary>
        private static bool CheckIfDsAnagSyncIsRequired()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                PostgreSQLServices lPostgreSQLServices = new PostgreSQLServices();
                Boolean lSyncIsRequired = !lPostgreSQLServices.IsInitDataCurrentStepalreadySone(C_DSAngImport, "1.0.0");

                lgTc.TraceMessage("Query for Topic DSAngImport for version 1.0.0 returned isrequired=" + lSyncIsRequired, System.Diagnostics.TraceEventType.Information);

                return lSyncIsRequired;
            }
        }
        /// <summary>
        /// Step name under which DoDSSyncIfRequired records that the import ran, together with
        /// version "1.0.0".
        /// </summary>
        public const string C_DSAngImport = "DSAngImport";

        /// <summary>
        /// Imports only when the import bootstrap is enabled and the step is not yet marked done.
        /// After CallStudioCreatedOnAllStudios.Do succeeds, the step is recorded at version 1.0.0,
        /// so later runs skip it. If the import throws, nothing is recorded.
        /// </summary>
        private static void DoDSSyncIfRequired()
        {
            using (TraceContext lgTc = new TraceContext())
            {
                Boolean lIsEnabled = VALLAREX.Cosmo.Business.StudioServices.CommonDataIE.IsImportBootStrapEnabled();
                lgTc.TraceMessage("IsImportBootStrapEnabled=" + lIsEnabled, System.Diagnostics.TraceEventType.Information);
                if (!lIsEnabled)
                {
                    lgTc.TraceMessage("IsImportBootStrapEnabled=" + lIsEnabled + " exiting", System.Diagnostics.TraceEventType.Information);
                }

                Boolean ISRequired = CheckIfDsAnagSyncIsRequired();
                if (ISRequired && lIsEnabled)
                {
                    formMessage.UpdateMessage("Esecuzione import anagrafiche DS");

                    CallStudioCreatedOnAllStudios.Do();

                    PostgreSQLServices lPostgreSQLServices = new PostgreSQLServices();
                    lPostgreSQLServices.SetInitDataCurrentVersion(C_DSAngImport, "1.0.0");
                }

            }
        }

        /// <summary>
        /// Public roots read by CopyFilesToServer. CopyFilesToServerExecutionDirectories sets them
        /// from ms_cosmoPath and ms_bpointPath before copying.
        /// </summary>
        public static string cosmoPath = String.Empty;
        public static string bpointPath = String.Empty;

        /// <summary>
        /// Maps each source folder under cosmoPath to a destination folder under bpointPath. The
        /// six server and shared folders always map to the bin folder. Locale folders and webroot
        /// entries are added only when their source exists. Several sources share one destination,
        /// so a file found in more than one of them is copied from each in turn.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> CopyFilesToServer()
        {
            System.Collections.Generic.Dictionary<string, string> lRet = new System.Collections.Generic.Dictionary<string, string>();

            // Copia degli eseguibili lato server e condivisi
            lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\3thlib\\bin\\cpy\\server", cosmoPath), String.Format(@"{0}\bin\", bpointPath));
            lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\3thlib\\bin\\cpy\\shared", cosmoPath), String.Format(@"{0}\bin\", bpointPath));
            lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\bin\\cpy\\server", cosmoPath), String.Format(@"{0}\bin\", bpointPath));
            lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\bin\\cpy\\shared", cosmoPath), String.Format(@"{0}\bin\", bpointPath));
            lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\dirstudio\\bin\\cpy\\server", cosmoPath), String.Format(@"{0}\bin\", bpointPath));
            lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\dirstudio\\bin\\cpy\\shared", cosmoPath), String.Format(@"{0}\bin\", bpointPath));

            // --------------- localizzazione -----------------
            if (VALLAREX.Utils.Env.CreatePath(bpointPath + @"\bin\en-us"))
            {
                if (Directory.Exists(String.Format("{0}\\prg\\com\\bpoint\\bin\\cpy\\server\\en-us", cosmoPath)))
                {
                    lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\bin\\cpy\\server\\en-us", cosmoPath), String.Format("{0}\\bin\\en-us", bpointPath));
                }
                if (Directory.Exists(String.Format("{0}\\prg\\com\\bpoint\\bin\\cpy\\shared\\en-us", cosmoPath)))
                {
                    lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\bin\\cpy\\shared\\en-us", cosmoPath), String.Format("{0}\\bin\\en-us", bpointPath));
                }
                if (Directory.Exists(String.Format("{0}\\prg\\com\\bpoint\\dirstudio\\bin\\cpy\\server\\en-us", cosmoPath)))
                {
                    lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\dirstudio\\bin\\cpy\\server\\en-us", cosmoPath), String.Format("{0}\\bin\\en-us", bpointPath));
                }
                if (Directory.Exists(String.Format("{0}\\prg\\com\\bpoint\\dirstudio\\bin\\cpy\\shared\\en-us", cosmoPath)))
                {
                    lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\dirstudio\\bin\\cpy\\shared\\en-us", cosmoPath), String.Format("{0}\\bin\\en-us", bpointPath));
                }
            }

            //copia della webroot
            if (Directory.Exists(cosmoPath + @"\prg\com\bpoint\webroot\"))
            {
                // The webroot folder goes to the root of bpointPath. Its bin and app_code
                // subfolders need their own entries because CopyFileAndBkp lists only the top
                // level of each source.
                lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\webroot\\", cosmoPath), String.Format(@"{0}", bpointPath));
            }
            if (Directory.Exists(cosmoPath + @"\prg\com\bpoint\webroot\bin"))
            {
                lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\webroot\\bin", cosmoPath), String.Format(@"{0}\bin\", bpointPath));
            }
            if (Directory.Exists(cosmoPath + @"\prg\com\bpoint\webroot\app_code"))
            {
                lRet.Add(String.Format("{0}\\prg\\com\\bpoint\\webroot\\app_code", cosmoPath), String.Format(@"{0}\app_code\", bpointPath));
            }

            return lRet;
        }

        /// <summary>
        /// Copies every top-level file of each mapped source into its destination and keeps a
        /// backup of each file it replaces. It returns "" when every copy worked, otherwise
        /// "path|message" for the last failing file. With retEx false, source and copy errors are
        /// not reported in the return value.
        /// </summary>
        public static String CopyFileAndBkp(Boolean retEx)
        {
            String ret = string.Empty;
            System.Collections.Generic.Dictionary<string, string> dirs = CopyFilesToServer();

            foreach (System.Collections.Generic.KeyValuePair<string, string> kvp in dirs)
            {
                string source = kvp.Key;
                string destination = kvp.Value;
                if (ms_FileCopyHistoryManager == null)
                    ms_FileCopyHistoryManager = new FileCopyHistoryManager(Env.PreparePath(cosmoPath, @"prg\tempterm\bckdir"));

                source = Env.PreparePath(source);
                destination = Env.PreparePath(destination);

                // A missing source throws only when retEx is set.
                if (!Directory.Exists(source))
                {
                    if (retEx)
                        throw (new Exception("Directory " + source + " does not exists"));
                }

                if (!Directory.Exists(destination))
                {
                    VALLAREX.Utils.Env.CreateDirectoryRecursive(destination, retEx);
                }

                String[] files = Directory.GetFiles(source, "*.*");

                for (int i = 0; i < files.Length; i++)
                {

                    string fileFullPath = Env.PreparePath(destination, Path.GetFileName(files[i]));

                    // The lower-cased destination path is used for the existence check, the copy
                    // and the history record.
                    string key = fileFullPath.ToLower();
                    try
                    {
                        FileVersionInfo SorVerInfo = FileVersionInfo.GetVersionInfo(files[i]);
                        System.DateTime SorVerDate = File.GetLastWriteTime(files[i]);
                        if (File.Exists(key))
                        {
                            FileVersionInfo DestVerInfo = FileVersionInfo.GetVersionInfo(key);
                            System.DateTime DestVerDate = File.GetLastWriteTime(key);
                            // Only a different last-write time triggers a copy, newer or older;
                            // equal timestamps count as already up to date, and the file is left
                            // alone.
                            if (SorVerDate != DestVerDate)
                            {
                                string lbackupname = "";
                                if (File.Exists(key))
                                {
                                    // The backup is stored under the file name only, in the single
                                    // backup folder. Two destinations with the same file name
                                    // share one backup slot, and the later backup overwrites the
                                    // earlier.
                                    lbackupname = Env.PreparePath(ms_FileCopyHistoryManager.BackUpPath, Path.GetFileName(key));
                                    CopyFileCore(key, lbackupname);
                                }
                                CopyFileCore(files[i], key);
                                ms_FileCopyHistoryManager.AddElement(key, lbackupname);

                            }
                        }
                        else
                        {
                            CopyFileCore(files[i], key);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is kept as "path|message" and the loop continues. A later
                        // failure replaces an earlier one, and CopyFile splits this value on '|'.
                        if (retEx)
                        {
                            ret = key + "|" + ex.Message.ToString();
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// When the destination exists, full control and ownership are set first so that File.Copy
        /// can overwrite it. They are set again afterwards on the new copy.
        /// </summary>
        public static void CopyFileCore(String pSource, String pDest)
        {
            if (File.Exists(pDest))
            {
                Env.SetFullControl(pDest);
                Env.SetOwnership(pDest, "root");
            }
            File.Copy(pSource, pDest, true);
            Env.SetFullControl(pDest);
            Env.SetOwnership(pDest, "root");
        }

        /// <summary>
        /// Copies with backup; on failure it asks to retry or cancel. Without user interaction the
        /// answer defaults to cancel: the return code becomes CouldNotCopyFiles, every replaced
        /// file is restored from its backup, and an InteropException aborts the item.
        /// </summary>
        private static void CopyFile()
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                //copia all'interno della dir di cosmo
                String err = CopyFileAndBkp(true);
                if (err != string.Empty)
                {
                    CosmoDB.ms_log.WriteException(err.Split('|')[1], false);
                    str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_ERRCOPIACOMP, err.Split('|')[1]));
                    System.Windows.Forms.DialogResult result = DialogResult.Cancel;

                    if (CosmoDB.MakeConvDriver.UserInteractionAllowed)
                    {
                        result = Message.ShowUI(str.ToString(), ServerSystemParameters.PRODUCT_NAME, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                        // When ShowUI returns OK, the choice is read from the console: a line "R"
                        // means retry and "C" means cancel, and any other line is ignored and read
                        // again.
                        if (result == DialogResult.OK)
                        {
                            String k;
                            do
                            {
                                k = Console.ReadLine();
                                if (k == "R")
                                {
                                    result = DialogResult.Retry;
                                    break;
                                }
                                if (k == "C")
                                {
                                    result = DialogResult.Cancel;
                                    break;
                                }
                            } while (true);
                        }
                    }
                    // The error text shown is the failing path taken from the part before '|'. The
                    // rollback happens before the exception, so the destination folders get their
                    // previous files back.
                    if (result == DialogResult.Cancel)
                    {
                        str = new StringBuilder(string.Format(Locale.CLSMAIN_MSG_ERRAGGCOMP2, err.Split('|')[0]));
                        Message.Show(str.ToString(), ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);

                        lgTc.TraceMessage("Raising Exception to Abort update procedure");

                        clsMain.SetUpdateReturnCodeField(MakeConvReturnCode.CouldNotCopyFiles);
                        ms_FileCopyHistoryManager.RollBack();
                        throw new InteropException("Update Procedure Aborted. Fallita copia di " + err.Split('|')[0]);
                    }
                    else if (result == DialogResult.Retry)
                    {
                        // Retry repeats the whole copy. Files that already match by timestamp are
                        // skipped, so only the failed and remaining files are copied again.
                        CopyFile();
                    }
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Walks pdir and its subfolders recursively and rewrites the name attribute of /root/block
        /// elements in every *.filters.xml file: mp.nome, mp.descrizione, lv.descrizione and
        /// mv.descrizione become nomemodello, descrmodello, descrlavoro and descrmovimento. A file
        /// is saved only when something changed, and a failing file is traced and skipped.
        /// </summary>
        private static void pfprocessdir(String pdir)
        {
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                lgTc.TraceMessage("processing dir " + pdir, System.Diagnostics.TraceEventType.Information);
                foreach (String currFile in System.IO.Directory.GetFiles(pdir, "*.filters.xml"))
                {
                    try
                    {
                        XmlDocument lDoc = new XmlDocument();
                        lDoc.Load(currFile);
                        lgTc.TraceMessage("Processing " + currFile + " with content " + lDoc.OuterXml, System.Diagnostics.TraceEventType.Information);
                        Boolean lhaschanged = false;
                        foreach (XmlNode currFilterBlock in lDoc.SelectNodes("/root/block"))
                        {
                            XmlAttribute lXSAttr = currFilterBlock.Attributes["name"];
                            if (lXSAttr == null)
                            {
                                lgTc.TraceMessage("Attribute name not found in " + lDoc.OuterXml, System.Diagnostics.TraceEventType.Information);
                            }
                            else
                            {
                                String currname = lXSAttr.Value;
                                if (currname == "mp.nome")
                                {
                                    lgTc.TraceMessage("replacing mp.nome with nomemodello", System.Diagnostics.TraceEventType.Information);
                                    lXSAttr.Value = "nomemodello";
                                    lhaschanged = true;
                                }
                                if (currname == "mp.descrizione")
                                {
                                    lgTc.TraceMessage("replacing mp.descrizione with descrmodello", System.Diagnostics.TraceEventType.Information);
                                    lXSAttr.Value = "descrmodello";
                                    lhaschanged = true;
                                }
                                if (currname == "lv.descrizione")
                                {
                                    lgTc.TraceMessage("replacing lv.descrizione with descrlavoro", System.Diagnostics.TraceEventType.Information);
                                    lXSAttr.Value = "descrlavoro";
                                    lhaschanged = true;
                                }
                                if (currname == "mv.descrizione")
                                {
                                    lgTc.TraceMessage("replacing mv.descrizione with descrmovimento", System.Diagnostics.TraceEventType.Information);
                                    lXSAttr.Value = "descrmovimento";
                                    lhaschanged = true;
                                }
                            }
                        }
                        if (lhaschanged)
                        {
                            lgTc.TraceMessage("Save file " + currFile, System.Diagnostics.TraceEventType.Information);
                            lDoc.Save(currFile);
                        }
                    }
                    catch (Exception ex)
                    {
                        lgTc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                }
                foreach (String currCatDir in System.IO.Directory.GetDirectories(pdir))
                {
                    pfprocessdir(currCatDir);
                }
            }
        }

        /// <summary>
        /// Returns false when PostgreSQL could not be installed or configured, after showing an
        /// error; Update then skips the remaining phases for the item. Without a PostgreSQL
        /// service, an installer in the setup folder is reused, or downloaded and unzipped, and run
        /// unattended. When the cnstring parameter is empty, the configuration files are adjusted
        /// and a connection string is written.
        /// </summary>
        private static Boolean CheckDbPostgreSQL()
        {

            Boolean lret = true;
            Boolean lSetupError = false;
            Boolean lConfigError = false;
            Boolean lDownloadError = false;
            String lSetupPath = String.Empty;
            using (TraceContext lgTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                #region controllo e installazione del db
                lgTc.TraceMessage("Controllo che il db sia installato", System.Diagnostics.TraceEventType.Information);

                String lServiceName = DataAccess.Utils.SQLUtils.GetPostgreSQLServiceName();

                #region installa postgresql
                // An empty service name means PostgreSQL is not installed; otherwise the
                // installation part is skipped entirely.
                if (string.IsNullOrEmpty(lServiceName))
                {
                    formMessage.UpdateMessage(Locale.CLSMAIN_MSG_INSTDBPG);
                    CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_INSTDBPG);

                    String lInstallPath = String.Empty;
                    String lUrlDBPG = "http://downloads.example/SharedWebFile/";
                    String lSetupFolderPostgresql = @"prg\com\bpoint\setup\postgresql\";
                    String lSetupFileZip = "postgresql-8.4.7-1-windows.zip";
                    String lSetupFile = "postgresql-8.4.7-1-windows.exe";
                    lgTc.TraceMessage("Setup di PostgreSql in=" + ms_cosmoPath + "\\" + lSetupFolderPostgresql, System.Diagnostics.TraceEventType.Information);
                    #region controllo directory locale
                    if (!System.IO.Directory.Exists(ms_cosmoPath + "\\" + lSetupFolderPostgresql))
                    {
                        System.IO.Directory.CreateDirectory(ms_cosmoPath + "\\" + lSetupFolderPostgresql);
                    }

                    DirectoryInfo lDinfoPostgreSQL = new DirectoryInfo(ms_cosmoPath + "\\" + lSetupFolderPostgresql);
                    FileInfo[] lArrPostgreSQL = lDinfoPostgreSQL.GetFiles(lSetupFile, System.IO.SearchOption.AllDirectories);
                    #endregion

                    // An installer already present anywhere below the setup folder is reused, and
                    // no download happens.
                    if (System.IO.Directory.Exists(ms_cosmoPath + "\\" + lSetupFolderPostgresql) && lArrPostgreSQL.Length > 0)
                    {
                        lInstallPath = lArrPostgreSQL[0].DirectoryName;
                        lgTc.TraceMessage("Setup di PostgreSql già presente in=" + lInstallPath + "\\" + lSetupFile, System.Diagnostics.TraceEventType.Information);
                    }
                    else
                    {
                        #region scarica
                        // The default system proxy is used with the process's default credentials.
                        // After unzipping, the archive is deleted. A failure sets lDownloadError
                        // and makes the method return false.
                        try
                        {
                            System.Net.WebClient wbclientPostgreSQL = new System.Net.WebClient();
                            System.Net.IWebProxy lwebproxy = System.Net.WebRequest.DefaultWebProxy;
                            lwebproxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                            wbclientPostgreSQL.Proxy = lwebproxy;
                            wbclientPostgreSQL.DownloadFile(lUrlDBPG + lSetupFileZip, ms_cosmoPath + "\\" + lSetupFolderPostgresql + "\\" + lSetupFileZip);
                            CUnzip.FastUnZip(ms_cosmoPath + "\\" + lSetupFolderPostgresql + "\\" + lSetupFileZip, ms_cosmoPath + "\\" + lSetupFolderPostgresql);
                            string lsetupZipFilePath = Env.PreparePath(ms_cosmoPath, lSetupFolderPostgresql, lSetupFileZip);
                            //Faccio un controllo per cancellare file Zip se esistente
                            if (File.Exists(lsetupZipFilePath))
                            {
                                File.Delete(lsetupZipFilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            lret = false;
                            lDownloadError = true;
                            lgTc.TraceMessage("Errore nello scaricamento del PostgreSql=" + ex.ToString(), System.Diagnostics.TraceEventType.Information);
                        }
                        #endregion
                        lArrPostgreSQL = lDinfoPostgreSQL.GetFiles(lSetupFile, System.IO.SearchOption.AllDirectories);
                        if (lArrPostgreSQL.Length > 0)
                        {
                            lInstallPath = lArrPostgreSQL[0].DirectoryName;
                            lgTc.TraceMessage("Setup di PostgreSql trovato in=" + lInstallPath + "\\" + lSetupFile, System.Diagnostics.TraceEventType.Information);
                        }
                    }
                    #region installa
                    if (lInstallPath != string.Empty)
                    {
                        if (lret)
                        {
                            try
                            {
                                #region cancella settaggi precedenti
                                // Any previous postgres account removal is started without waiting
                                // for it, and its failures are ignored.
                                try
                                {
                                    ProcessStartInfo info = new ProcessStartInfo("net");
                                    info.Arguments = "user postgres delete";
                                    info.UseShellExecute = false;
                                    System.Diagnostics.Process p1 = Process.Start(info);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion
                                #region installazione silente
                                lgTc.TraceMessage("Installazione silente del setup=" + lSetupFile, System.Diagnostics.TraceEventType.Information);
                                //Create our process object
                                ProcessStartInfo sinfo = new ProcessStartInfo(lInstallPath + "\\" + lSetupFile);
                                // Unattended install with no UI, locale C and fixed super and
                                // service accounts; the method waits for the installer to exit
                                // before looking up the service.
                                sinfo.Arguments = "--mode unattended --unattendedmodeui none --locale C --create_shortcuts 1 --superaccount sa --superpassword <SUPERACCOUNT_PASSWORD> --serviceaccount postgres --servicepassword <SERVICEACCOUNT_PASSWORD> ";
                                //Set startup info
                                sinfo.UseShellExecute = true;
                                //Execute Process
                                Process p = Process.Start(sinfo);
                                //Wait for process to end
                                p.WaitForExit();
                                #endregion
                                #region stopstartservizio
                                // The service name is read again after installing, then the
                                // service is stopped and restarted; a failed restart is only
                                // traced.
                                lServiceName = DataAccess.Utils.SQLUtils.GetPostgreSQLServiceName();
                                lgTc.TraceMessage("Nome del servizio del database trovato=" + lServiceName, System.Diagnostics.TraceEventType.Information);
                                Boolean bresult = VALLAREX.Utils.Win32.Service.Stop(lServiceName, false);
                                lgTc.TraceMessage("Stop servizio PostgreSql result=" + bresult, System.Diagnostics.TraceEventType.Information);
                                try
                                {
                                    bresult = VALLAREX.Utils.Win32.Service.Start(lServiceName, false);
                                    lgTc.TraceMessage("Start servizio PostgreSql result=" + bresult, System.Diagnostics.TraceEventType.Information);
                                }
                                catch (Exception ex)
                                {
                                    lgTc.TraceMessage("Errore durante riavvio di PostgreSql=" + ex.Message, System.Diagnostics.TraceEventType.Error);
                                }
                                #endregion
                                lgTc.TraceMessage("Fine Installazione silente del setup=" + lSetupFile, System.Diagnostics.TraceEventType.Information);
                            }
                            catch (Exception ex)
                            {
                                lret = false;
                                lSetupError = true;
                                lgTc.TraceMessage("Errore all'installazione di PostgreSql=" + ex.Message, System.Diagnostics.TraceEventType.Error);
                            }
                        }
                    }
                    #endregion
                    lgTc.TraceMessage("Fine procedura installazione DB e servizio attivo", System.Diagnostics.TraceEventType.Information);
                }
                #endregion
                #endregion


                String lcCnString = null;
                VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Database", "cnstring", "", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lcCnString);
                // Configuration happens only when no cnstring is stored and nothing has failed so
                // far; an existing connection string leaves PostgreSQL untouched.
                if (String.IsNullOrEmpty(lcCnString))
                {
                    //imposta stringa di connessione
                    if (lret)
                    {
                        string DBServicePort = "5432";
                        formMessage.UpdateMessage(Locale.CLSMAIN_MSG_CONFDBPG);
                        CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_CONFDBPG);
                        #region configurazioni
                        try
                        {
                            #region cerco dove è stato installato
                            lServiceName = DataAccess.Utils.SQLUtils.GetPostgreSQLServiceName();
                            if (!string.IsNullOrEmpty(lServiceName))
                            {
                                if (lret)
                                {
                                    lgTc.TraceMessage("Procedura modifica file di config del PostgreSql", System.Diagnostics.TraceEventType.Information);
                                    #region info servizio PostgreSql
                                    // Estraggo la versione in base al nome del servizio
                                    string versionPgSql = lServiceName.Substring(lServiceName.Length - 3);
                                    // The version is the last three characters of the service
                                    // name, for example "postgresql-8.4" gives "8.4". It selects
                                    // the data folder under Program Files (x86) or Program Files.
                                    lgTc.TraceMessage("Versione del PostgreSql=" + versionPgSql, System.Diagnostics.TraceEventType.Information);
                                    string conf = "postgresql.conf";
                                    string hba = "pg_hba.conf";
                                    string cPostgreSQLConfigPathx86 = @"C:\Program Files (x86)\PostgreSQL\" + versionPgSql + @"\data";
                                    string cPostgreSQLConfigPathx64 = @"C:\Program Files\PostgreSQL\" + versionPgSql + @"\data";
                                    bool lconffileexists = false;
                                    lgTc.TraceMessage("Nome servizio del PostgreSql=" + lServiceName, System.Diagnostics.TraceEventType.Information);
                                    #endregion

                                    #region ricerca del file di configurazione
                                    Boolean bresult = VALLAREX.Utils.Win32.Service.Stop(lServiceName, false);
                                    lgTc.TraceMessage("Stop servizio PostgreSql result=" + bresult, System.Diagnostics.TraceEventType.Information);
                                    DirectoryInfo lDinfoApache = null;
                                    FileInfo[] lArrFilesApache = null;
                                    // The x86 folder wins when it exists; the x64 folder is looked
                                    // at only when the x86 folder is absent.
                                    if (System.IO.Directory.Exists(cPostgreSQLConfigPathx86))
                                    {
                                        lDinfoApache = new DirectoryInfo(cPostgreSQLConfigPathx86);
                                        lArrFilesApache = lDinfoApache.GetFiles(conf);
                                        if (lArrFilesApache.Length > 0)
                                        {
                                            lconffileexists = true;
                                            lgTc.TraceMessage("File di configurazione del PostgreSql in=" + cPostgreSQLConfigPathx86, System.Diagnostics.TraceEventType.Information);
                                        }
                                    }
                                    else if (System.IO.Directory.Exists(cPostgreSQLConfigPathx64))
                                    {
                                        lDinfoApache = new DirectoryInfo(cPostgreSQLConfigPathx64);
                                        lArrFilesApache = lDinfoApache.GetFiles(conf);
                                        if (lArrFilesApache.Length > 0)
                                        {
                                            lconffileexists = true;
                                            lgTc.TraceMessage("File di configurazione del PostgreSql in=" + cPostgreSQLConfigPathx64, System.Diagnostics.TraceEventType.Information);
                                        }
                                    }
                                    if (lconffileexists)
                                    {
                                        lSetupPath = lArrFilesApache[0].DirectoryName;
                                        //scrittura in file di configurazione
                                        if (System.IO.File.Exists(lSetupPath + "\\" + conf))
                                        {
                                            #region file standard postgresql
                                            lgTc.TraceMessage("File config trovato=" + conf, System.Diagnostics.TraceEventType.Information);
                                            string appConfigFile = System.IO.File.ReadAllText(lSetupPath + "\\" + conf);
                                            // The replacements act only on the exact commented
                                            // default lines. A file where those lines were already
                                            // edited is written back unchanged.
                                            appConfigFile = appConfigFile.Replace("#client_encoding = sql_ascii", "client_encoding = latin1");
                                            appConfigFile = appConfigFile.Replace("#standard_conforming_strings = on", "standard_conforming_strings = off");
                                            System.IO.File.WriteAllText(lSetupPath + "\\" + conf, appConfigFile);
                                            lgTc.TraceMessage("File config modificato=" + conf, System.Diagnostics.TraceEventType.Information);

                                            //per determinare la porta
                                            string lStrStartPort = "port =";
                                            string lStrEndPort = "#";
                                            int lintStart = 0;
                                            int lintEnd = 0;
                                            int lintLength = 0;
                                            // The port is the text between "port =" and the next
                                            // "#". For example, "port = 5433    # comment" gives
                                            // "5433". When either marker is not found, the default
                                            // 5432 is kept.
                                            lintStart = (appConfigFile.IndexOf(lStrStartPort));
                                            lintEnd = appConfigFile.IndexOf(lStrEndPort, (lintStart + lStrStartPort.Length));
                                            if (lintStart > 0 && lintEnd > 0)
                                            {
                                                lintLength = (lintEnd - lintStart - lStrStartPort.Length);
                                                string lStrCurrentPort = (appConfigFile.Substring(lintStart + lStrStartPort.Length, lintLength));
                                                DBServicePort = lStrCurrentPort.Trim();
                                            }

                                            #endregion
                                        }
                                        #region file di configurazione hba di postgresql
                                        if (System.IO.File.Exists(lSetupPath + "\\" + hba))
                                        {
                                            lgTc.TraceMessage("File config trovato=" + hba, System.Diagnostics.TraceEventType.Information);
                                            string appConfigFile = System.IO.File.ReadAllText(lSetupPath + "\\" + hba);
                                            appConfigFile = appConfigFile.Replace("127.0.0.1/32", ("0.0.0.0\t\t0.0.0.0"));
                                            System.IO.File.WriteAllText(lSetupPath + "\\" + hba, appConfigFile);
                                            lgTc.TraceMessage("File config modificato=" + hba, System.Diagnostics.TraceEventType.Information);
                                        }
                                        #endregion
                                        #region stopstartservizio
                                        try
                                        {
                                            bresult = VALLAREX.Utils.Win32.Service.Start(lServiceName, false);
                                            lgTc.TraceMessage("Start servizio PostgreSql result=" + bresult, System.Diagnostics.TraceEventType.Information);
                                        }
                                        catch (Exception ex)
                                        {
                                            lgTc.TraceMessage("Errore durante riavvio di PostgreSql=" + ex.Message, System.Diagnostics.TraceEventType.Error);
                                        }
                                        #endregion
                                        lgTc.TraceMessage("Fine Configurazione postgresql=" + lSetupPath + "\\" + conf, System.Diagnostics.TraceEventType.Information);
                                    }
                                    #endregion
                                }
                             }
                            #endregion
                            //write connection string
                            String DBConnection = "Server=localhost;Port=" + DBServicePort + ";User Id=wkiadmin;Password=<ADMIN_PASSWORD>;Database=cosmo";
                            // The stored connection string uses the parsed port, or 5432 when no
                            // configuration file was found or no port could be read.
                            VALLAREXConfigStorage.SetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "Database", "cnstring", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, DBConnection);
                            lgTc.TraceMessage("Stringa di connessione nel file di configurazione=" + DBConnection, System.Diagnostics.TraceEventType.Information);
                        }
                        catch (Exception ex)
                        {
                            lret = false;
                            lConfigError = true;
                            lgTc.TraceMessage("Errore durante la configurazione di PostgreSql=" + ex.Message, System.Diagnostics.TraceEventType.Error);
                        }
                        #endregion
                    }
                }
                #region show message if not success
                // Download errors take precedence in the message, then setup errors, then
                // configuration errors. After a setup error, the failed installation is removed
                // before the message is shown.
                if (!lret)
                {
                    string ls = "Errore nell'installazione/configurazione del PostgreSql. Si prega di procedere manualmente.";
                    if (lDownloadError)
                    {
                        ls = "Non è stato possibile collegarsi al seguente sito per scaricare il setup del PostgreSql:\n http://downloads.example/SharedWebFile/ \n\nSi prega di procedere manualmente.";
                    }
                    else if (lSetupError)
                    {
                        ls = ls + "\n\nSulla postazione server " + System.Environment.MachineName + ", eseguire manualmente il seguente comando, seguendo le istruzioni a video:\n" + ms_cosmoPath + "\\prg\\com\\bpoint\\setup\\postgresql\\postgresql-8.4.7-1-windows.exe";

                        #region rimozione dell'installazione non riuscita
                        try
                        {
                            // Cleanup for a failed install: the postgresql-8.4 service is deleted,
                            // the Program Files PostgreSQL folders are removed (retrying each
                            // folder once after 1 second), matching registry subkeys are deleted
                            // and the postgres account is removed. Any failure is only traced.
                            String lServicePostgresqlName = "postgresql-8.4";
                            ProcessStartInfo info = new ProcessStartInfo("sc");
                            info.Arguments = "delete " + lServicePostgresqlName;
                            info.UseShellExecute = true;
                            System.Diagnostics.Process p1 = Process.Start(info);
                            p1.WaitForExit();
                            lgTc.TraceMessage("Rimosso servizio del Posgresql", System.Diagnostics.TraceEventType.Information);

                            System.Threading.Thread.Sleep(1000);
                            string lpath = Env.PreparePath(System.Environment.GetEnvironmentVariable("ProgramFiles") + @"Postgresql");
                            if (System.IO.Directory.Exists(lpath))
                            {
                                foreach (String currdir in System.IO.Directory.GetDirectories(lpath))
                                {
                                    try
                                    {
                                        System.IO.Directory.Delete(currdir, true);
                                    }
                                    catch (Exception)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        System.IO.Directory.Delete(currdir, true);
                                    }
                                }
                                System.IO.Directory.Delete(lpath);
                                lgTc.TraceMessage("Cancellata directory del Posgresql", System.Diagnostics.TraceEventType.Information);
                            }

                            using (RegistryKey lregkeyProg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PostgreSQL\Services", RegistryKeyPermissionCheck.ReadWriteSubTree))
                            {
                                if (lregkeyProg != null)
                                {
                                    foreach (String lCurrSubKey in lregkeyProg.GetSubKeyNames())
                                    {
                                        if (lCurrSubKey.Contains(lServicePostgresqlName))
                                        {
                                            lregkeyProg.DeleteSubKeyTree(lServicePostgresqlName);
                                            lgTc.TraceMessage("Eliminata chiave registro del Posgresql", System.Diagnostics.TraceEventType.Information);
                                        }
                                    }
                                }
                            }
                            using (RegistryKey lregkeyInst = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PostgreSQL\Installations", RegistryKeyPermissionCheck.ReadWriteSubTree))
                            {
                                if (lregkeyInst != null)
                                {
                                    foreach (String lCurrSubKey in lregkeyInst.GetSubKeyNames())
                                    {
                                        if (lCurrSubKey.Contains(lServicePostgresqlName))
                                        {
                                            lregkeyInst.DeleteSubKeyTree(lServicePostgresqlName);
                                            lgTc.TraceMessage("Eliminata chiave registro del Posgresql", System.Diagnostics.TraceEventType.Information);
                                        }
                                    }
                                }
                            }


                            info = new ProcessStartInfo("net");
                            info.Arguments = "user postgres /delete";
                            info.UseShellExecute = true;
                            System.Diagnostics.Process p = Process.Start(info);
                            p.WaitForExit();
                            lgTc.TraceMessage("Rimossa utenza del Posgresql", System.Diagnostics.TraceEventType.Information);

                        }
                        catch (Exception ex)
                        {
                            lgTc.TraceMessage("Errore durante la pulizia di PostgreSql=" + ex.Message, System.Diagnostics.TraceEventType.Error);
                        }
                        #endregion
                    }
                    else if (lConfigError)
                    {
                        ls = "Errore nella configurazione del PostgreSql. Si prega di verificare che nel file\n" + lSetupPath + "\\postgresql.conf \\n\\nSia presenta il seguente settaggio:\\nclient_encoding = latin1";
                    }
                    Message.Show(ls, ServerSystemParameters.PRODUCT_NAME, MessageBoxIcon.Error);
                }
                #endregion
                // The progress message is reset to the component-update text whatever the outcome,
                // before the result is returned.
                formMessage.UpdateMessage(Locale.CLSMAIN_MSG_AGGCOMPSERVCLT);
                CosmoDB.ms_log.WriteMessage(Locale.CLSMAIN_MSG_AGGCOMPSERVCLT);
                return lret;
            }
        }
    }
}
