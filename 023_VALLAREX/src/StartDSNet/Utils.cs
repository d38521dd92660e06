using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using VALLAREX.Cosmo.Components;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Win32;

namespace VALLAREX.StartDSNet
{
    /// <summary>
    /// The launcher's helpers: the user's administrator rights, the environment log, and the chores after the
    /// components' copy (other sessions, wgdecpio, .new files, obsolete files).
    /// </summary>
    internal static class Utils
    {
        private const int TokenElevationType = 18;
        private const int TokenLinkedToken = 19;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr TokenHandle, int TokenInformationClass, IntPtr TokenInformation, int TokenInformationLength, out int ReturnLength);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// The current token is in the Administrators role (under UAC, only when elevated).
        /// </summary>
        internal static bool IsWindowsAdmin()
        {
            return SecurityUtils.IsInWindowsAdministratorsGroup();
        }

        /// <summary>
        /// The user belongs to the Administrators group, even when UAC gave the process the filtered token: then the
        /// linked (full) token is the one checked.
        /// </summary>
        internal static bool IsUserInAdminGroup()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
                return IsWindowsAdmin();
            using (WindowsIdentity lIdentity = WindowsIdentity.GetCurrent())
            {
                if (pfGetTokenInt(lIdentity.Token, TokenElevationType) != (int)TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited)
                    return IsWindowsAdmin();
                IntPtr lLinkedToken = (IntPtr)pfGetTokenInt(lIdentity.Token, TokenLinkedToken);
                try
                {
                    using (WindowsIdentity lLinked = new WindowsIdentity(lLinkedToken))
                        return new WindowsPrincipal(lLinked).IsInRole(WindowsBuiltInRole.Administrator);
                }
                finally
                {
                    CloseHandle(lLinkedToken);
                }
            }
        }

        private static long pfGetTokenInt(IntPtr pToken, int pInformationClass)
        {
            IntPtr lBuffer = Marshal.AllocHGlobal(IntPtr.Size);
            try
            {
                int lLength;
                if (!GetTokenInformation(pToken, pInformationClass, lBuffer, IntPtr.Size, out lLength))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                return pInformationClass == TokenLinkedToken ? Marshal.ReadIntPtr(lBuffer).ToInt64() : Marshal.ReadInt32(lBuffer);
            }
            finally
            {
                Marshal.FreeHGlobal(lBuffer);
            }
        }

        internal static bool IsWindowsAdminOrCouldBeWindowsAdminIfElevated()
        {
            return IsWindowsAdmin() || IsUserInAdminGroup();
        }

        /// <summary>
        /// Traces the workstation and the versions of the environment (ambver, bpambver) before an update.
        /// </summary>
        internal static void WriteLogAmbiente()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                lTraceContext.TraceMessage("MachineName=" + Environment.MachineName + " UserName=" + Environment.UserName +
                    " OSVersion=" + Environment.OSVersion + " CLR=" + Environment.Version, TraceEventType.Information);
                foreach (string lFile in new string[] { VALLAREXPaths.ambverInRootWSIO, VALLAREXPaths.bpambverInRootWSIO })
                {
                    if (File.Exists(lFile))
                        lTraceContext.TraceMessage(lFile + "=" + File.ReadAllText(lFile).Trim(), TraceEventType.Information);
                }
            }
        }

        /// <summary>
        /// The client's programs running in another session (another user of this machine) hold its files: then the
        /// copy is left for a later start and pOtherSessionsActive is true.
        /// </summary>
        internal static void CheckOtherSessionsActive(out bool pOtherSessionsActive)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                pOtherSessionsActive = false;
                int lMySession = Process.GetCurrentProcess().SessionId;
                foreach (string lName in new string[] { UpdateProduct.WKIRUN_FILENAME, UpdateProduct.ASSEMBLYLAUNCHER_FILENAME, UpdateProduct.BPOINT_FILENAME })
                {
                    foreach (Process lProcess in Process.GetProcessesByName(lName))
                    {
                        if (lProcess.SessionId != lMySession)
                        {
                            lTraceContext.TraceMessage(lName + " is running in session " + lProcess.SessionId);
                            pOtherSessionsActive = true;
                        }
                    }
                }
                if (pOtherSessionsActive)
                    MessageBox.Show("Direzione Studio è in uso da un'altra sessione di lavoro su questa postazione.\n" +
                        "I componenti aggiornati saranno copiati al primo avvio senza altre sessioni attive.",
                        "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// wgdecpio, which unpacks the graphic client's packages, comes from the server when the client's copy is missing
        /// or differs.
        /// </summary>
        internal static void PullwgdecpioFromServerIfRequired()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                string lTarget = Path.Combine(Path.Combine(VALLAREXPaths.PathOfSuite, "bin"), "wgdecpio.exe");
                DownloadAsSpecifiedFileRequest lRequest = new DownloadAsSpecifiedFileRequest();
                lRequest.FileName = lTarget;
                lRequest.StreamRequest1.Name = VALLAREXPaths.PRG_COM_BIN + @"\wgdecpio.exe";
                lRequest.StreamRequest1.CheckIfUpToDate = true;
                lRequest.StreamRequest1.ContentCurrentHash = File.Exists(lTarget) ? VALLAREX.Utils.Hash.MD5CalcFile(lTarget) : "";
                DownloadResponse lResponse = VALLAREXStreamDownloadProxy.GetDataAsFile(lRequest);
                lTraceContext.TraceMessage("NameExists=" + lResponse.NameExists + " UpToDate=" + lResponse.UpToDate);
            }
        }

        /// <summary>
        /// A file that could not be replaced while in use was copied as name.new: it takes the place of name.
        /// </summary>
        internal static void RenameNews()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                foreach (string lDir in pfClientBinFolders())
                {
                    if (!Directory.Exists(lDir))
                        continue;
                    foreach (string lNew in Directory.GetFiles(lDir, "*.new"))
                    {
                        string lTarget = lNew.Substring(0, lNew.Length - ".new".Length);
                        lTraceContext.TraceMessage("Renaming " + lNew + " to " + lTarget);
                        if (File.Exists(lTarget))
                            File.Delete(lTarget);
                        File.Move(lNew, lTarget);
                    }
                }
            }
        }

        /// <summary>
        /// obsoleti_client.xml (from the server, in the client's bin) names the files that the client no longer uses:
        /// &lt;obsoleti&gt;&lt;file&gt;name&lt;/file&gt;...&lt;/obsoleti&gt;, each removed from the client's bin.
        /// </summary>
        internal static void GestioneObsoleti()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                string lBin = Path.Combine(VALLAREXPaths.PathBpoint, ConfigManager.PATH_CLIENTBIN_DS);
                string lList = Path.Combine(lBin, "obsoleti_client.xml");
                if (!File.Exists(lList))
                    return;
                XmlDocument lDoc = new XmlDocument();
                lDoc.XmlResolver = null;
                lDoc.Load(lList);
                foreach (XmlNode lFile in lDoc.SelectNodes("/obsoleti/file"))
                {
                    string lObsolete = Path.Combine(lBin, lFile.InnerText.Trim());
                    if (File.Exists(lObsolete))
                    {
                        lTraceContext.TraceMessage("Deleting obsolete " + lObsolete);
                        File.Delete(lObsolete);
                    }
                }
            }
        }

        private static string[] pfClientBinFolders()
        {
            return new string[] { Path.Combine(VALLAREXPaths.PathOfSuite, "bin"), Path.Combine(VALLAREXPaths.PathBpoint, ConfigManager.PATH_CLIENTBIN_DS) };
        }
    }
}
