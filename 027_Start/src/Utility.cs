using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Forms;

using Microsoft.Win32;

using VALLAREX.Configuration;

namespace Start
{
    /// <summary>
    /// Funzioni di servizio di Start: cartelle del client e dell'utente, variabile PATH, versioni del
    /// sistema e del framework, diritti di amministratore.
    /// </summary>
    static class Utility
    {
        /// <summary>
        /// Adds the folder to the PATH of this process, so the programs started from here find the
        /// libraries placed there. Returns true only when PATH was changed.
        /// </summary>
        public static bool AggiornaVariabileAmbientePath(string sDir)
        {
            string sPath = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
            foreach (string sVoce in sPath.Split(Path.PathSeparator))
            {
                if (string.Equals(sVoce.TrimEnd('\\', '/'), sDir.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            Environment.SetEnvironmentVariable("PATH", sPath.Length > 0 ? sPath + Path.PathSeparator + sDir : sDir);
            return true;
        }

        /// <summary>
        /// Name, version and build of the operating system, for the log.
        /// </summary>
        public static string GetOSVersionFromRegistry()
        {
            using (RegistryKey chiave = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                if (chiave == null)
                {
                    return Environment.OSVersion.VersionString;
                }
                return chiave.GetValue("ProductName") + " " + chiave.GetValue("CurrentVersion") + " build " + chiave.GetValue("CurrentBuild");
            }
        }

        /// <summary>
        /// The client folder, without a trailing separator: Start runs from its "start" subfolder.
        /// </summary>
        public static string GetSuitePath()
        {
            return Directory.GetParent(Application.StartupPath).FullName;
        }

        /// <summary>
        /// The user's temporary folder of the suite (WSIOTEMP), the one of the configuration store.
        /// Not inlined: Program.Main calls it, and the configuration store is an embedded assembly
        /// that may be loaded only once Main has registered FindAssembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMyTemp()
        {
            return VALLAREXConfigStorage.GetTempPath();
        }

        /// <summary>
        /// The .NET Framework 4.5 or later version that the registry records (NDP\v4\Full, Release);
        /// an empty string when the key is not there.
        /// </summary>
        public static string Get45or451FromRegistry()
        {
            using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                if (ndpKey == null || ndpKey.GetValue("Release") == null)
                {
                    return string.Empty;
                }
                int releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));
                if (releaseKey >= 528040) return "4.8 or later";
                if (releaseKey >= 461808) return "4.7.2";
                if (releaseKey >= 461308) return "4.7.1";
                if (releaseKey >= 460798) return "4.7";
                if (releaseKey >= 394802) return "4.6.2";
                if (releaseKey >= 394254) return "4.6.1";
                if (releaseKey >= 393295) return "4.6";
                if (releaseKey >= 379893) return "4.5.2";
                if (releaseKey >= 378675) return "4.5.1";
                if (releaseKey >= 378389) return "4.5";
                return "No 4.5 or later version detected";
            }
        }

        /// <summary>
        /// The Programs folder of the Start menu shared by all users, with a trailing separator.
        /// </summary>
        public static string GetDirCommonPrograms()
        {
            return CartellaProgrammi(Environment.SpecialFolder.CommonPrograms, Environment.SpecialFolder.CommonApplicationData);
        }

        /// <summary>
        /// The Programs folder of the current user's Start menu, with a trailing separator.
        /// </summary>
        public static string GetDirPrograms()
        {
            return CartellaProgrammi(Environment.SpecialFolder.Programs, Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// A system without a Start menu (Linux) keeps its menu entries in the "applications" folder of
        /// the data folder.
        /// </summary>
        private static string CartellaProgrammi(Environment.SpecialFolder programmi, Environment.SpecialFolder dati)
        {
            string sDir = Environment.GetFolderPath(programmi);
            if (sDir.Length == 0)
            {
                sDir = Path.Combine(Environment.GetFolderPath(dati), "applications");
            }
            return sDir + Path.DirectorySeparatorChar;
        }

        public static bool IsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Runs the program with administrator rights and waits for it. False when it fails or the
        /// user refuses the elevation.
        /// </summary>
        public static bool RunElevated(string sProgramma, string sParametri)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(sProgramma.Trim('"'), sParametri);
                psi.UseShellExecute = true;
                psi.Verb = "runas";
                using (Process p = Process.Start(psi))
                {
                    p.WaitForExit();
                    return p.ExitCode == 0;
                }
            }
            catch (Win32Exception)
            {
                return false;
            }
        }
    }
}
