using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Exceptions;
using VALLAREX.Utils.Computer;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Windows.Forms;

namespace VALLAREX.StartDSNet
{
    /// <summary>
    /// The launcher's start: options, first setup of the workstation (customer code), connection parameters from the
    /// broker, self-update, update of the product's components, then the client program (APPTORUN with APPPARAM).
    /// </summary>
    internal static class PrivateProgram
    {
        /// <summary>
        /// Returned when the client configuration is cancelled; the installer's custom action rolls back on it.
        /// </summary>
        internal const int EXITCODE_CONFIGURATION_CANCELLED = -100;

        /// <summary>
        /// The client program started when APPTORUN is not given, from the suite's bin folder.
        /// </summary>
        private const string DEFAULT_APPTORUN = "wkirun.exe";

        /// <summary>
        /// The folder of the launcher that the user started; the copy it starts from the temp folder (SelfUpdate) loads
        /// the libraries from there.
        /// </summary>
        private const string ENV_LAUNCHERFOLDER = "VALLAREXSTARTDSNET_FOLDER";

        internal static ExecOptions ExecOptions;

        /// <summary>
        /// Not inlined: the resolver is in place before pfMain, whose code needs the suite's libraries, is compiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Main(string[] args)
        {
            string lMyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ENV_LAUNCHERFOLDER)))
                Environment.SetEnvironmentVariable(ENV_LAUNCHERFOLDER, lMyFolder);
            AppDomain.CurrentDomain.AssemblyResolve += pfLauncherFolderAssemblyResolve;
            return pfMain(args);
        }

        private static Assembly pfLauncherFolderAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string lFile = Path.Combine(Environment.GetEnvironmentVariable(ENV_LAUNCHERFOLDER), new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(lFile) ? Assembly.LoadFrom(lFile) : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int pfMain(string[] args)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                ExecOptions = ExecOptions.GetExecOptions(args);
                lTraceContext.TraceMessage("ExecOptions=" + ExecOptions);
                if (ExecOptions.LaunchDebuggerOnStart)
                    Debugger.Launch();
                Application.EnableVisualStyles();
                try
                {
                    if (!ExecOptions.SkipOSCheck)
                    {
                        SystemInfo lSystemInfo = OSCore.getComputerInfo();
                        if (lSystemInfo.osIsSupported == OSSupport.NotSupported)
                            throw new UserFriendlyException("Il sistema operativo " + lSystemInfo.osName + " non è più supportato da Direzione Studio.", null);
                    }

                    if (!SetupNaledPDL.SetupPdlIfRequired())
                    {
                        lTraceContext.TraceMessage("Client configuration cancelled");
                        return EXITCODE_CONFIGURATION_CANCELLED;
                    }

                    ConnectionToDSBrokerManagerProxy.DownloadAndWriteConnectionInfo();

                    bool lExitProcess;
                    SelfUpdate.UpdateMeIfRequired(out lExitProcess);
                    if (lExitProcess)
                        return 0;

                    bool lLaunch = ExecOptions.LaunchAppAfterUpdate;
                    if (ExecOptions.DoConfigOnly)
                        lLaunch = ExecOptions.LaunchAfterCheckOnStart;
                    else
                        UpdateProduct.Update();

                    if (lLaunch)
                        pfLaunchApp();
                    return 0;
                }
                catch (InteropException lException)
                {
                    // The launcher's own stops (rights, cancelled connection, server updating, blocking notice): their
                    // message is meant for the user.
                    lTraceContext.TraceError(lException);
                    CWaitForm.removeWaitForm();
                    MessageBox.Show(lException.Message, "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return -1;
                }
                finally
                {
                    CWaitForm.removeWaitForm();
                }
            }
        }

        private static void pfLaunchApp()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                string lApp = string.IsNullOrEmpty(ExecOptions.AppToRun) ? DEFAULT_APPTORUN : ExecOptions.AppToRun;
                if (!Path.IsPathRooted(lApp))
                    lApp = Path.Combine(Path.Combine(VALLAREXPaths.PathOfSuite, "bin"), lApp);
                lTraceContext.TraceMessage("Starting " + lApp + " " + ExecOptions.AppParams);
                ProcessStartInfo lStartInfo = new ProcessStartInfo(lApp, ExecOptions.AppParams);
                lStartInfo.WorkingDirectory = Path.GetDirectoryName(lApp);
                Process.Start(lStartInfo);
            }
        }
    }
}
