using System;
using System.IO;
using System.Reflection;
using System.Threading;
using VALLAREX.Configuration;
using VALLAREX.StartDSNet;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils.Pdl
{
    /// <summary>
    /// One update of the workstation (PDL) at a time: the lock file WSIOTEMP\wsio\updatepdl.lck. A lock older than five
    /// minutes is taken as left by a launcher that crashed. The launcher that starts its updated copy from the temp
    /// folder keeps the lock for it; the copy holds it from its start and releases it when it ends.
    /// </summary>
    internal static class UpdatePDLLockManager
    {
        private static bool ms_Held;
        private static bool ms_ReleaseOnExit = true;

        static UpdatePDLLockManager()
        {
            if (IsRunningInTempFolder && File.Exists(LockFile))
                TryAcquireLock();
        }

        private static string LockFile
        {
            get { return Path.Combine(Path.Combine(WSIOTempManager.GetRootTempPath(), "wsio"), "updatepdl.lck"); }
        }

        internal static bool IsRunningInTempFolder
        {
            get
            {
                string lMyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return string.Equals(Path.GetFullPath(lMyFolder).TrimEnd(Path.DirectorySeparatorChar),
                    Path.GetFullPath(SelfUpdate.TempFolder).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
            }
        }

        internal static void TryAcquireLock()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                if (ms_Held)
                    return;
                string lLockFile = LockFile;
                // The copy in the temp folder takes over the lock that its launcher kept.
                while (!IsRunningInTempFolder && File.Exists(lLockFile) && DateTime.Now - File.GetLastWriteTime(lLockFile) < TimeSpan.FromMinutes(5))
                {
                    lTraceContext.TraceMessage("Another launcher is updating this workstation: waiting for " + lLockFile);
                    Thread.Sleep(1000);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(lLockFile));
                File.WriteAllText(lLockFile, "");
                ms_Held = true;
                AppDomain.CurrentDomain.ProcessExit += pfReleaseOnExit;
            }
        }

        internal static void DoNotReleaseLockOnExit()
        {
            ms_ReleaseOnExit = false;
        }

        private static void pfReleaseOnExit(object sender, EventArgs e)
        {
            if (ms_ReleaseOnExit && File.Exists(LockFile))
                File.Delete(LockFile);
        }
    }
}
