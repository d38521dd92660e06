namespace InstallerSetupClient
{
    using System;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.IO;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Microsoft.Win32;
    using VALLAREX.Configuration;
    using VALLAREX.Log;
    using VALLAREX.Utils;
    using System.Windows.Forms;
    using System.Collections;

    /// <summary>
    /// Installer class run by the setup's custom actions; state is kept in static fields because
    /// OnBeforeInstall sets paths and flags that Install, Rollback and Commit read later in the
    /// same process.
    /// </summary>
    [RunInstaller(true)]
    public class InstallerCustomActions : Installer
    {
        private IContainer components;
        internal static string _bpointRootPath = string.Empty;

        internal static string startdsnetsrc   = string.Empty;
        internal static string startconfsrc    = string.Empty;
        internal static string startdsnetdst   = string.Empty;
        internal static string startconfdst    = string.Empty;
        /// <summary>
        /// Set when the user declines removal of the older installer or the launcher exits with
        /// -100; Install and Uninstall then throw to abort.
        /// </summary>
        internal static bool   _forcerollback  = false;
        /// <summary>
        /// Set only when the user agrees to remove the older installer; Commit does the actual
        /// removal so nothing is deleted if the install fails.
        /// </summary>
        internal static bool   _removeishield  = false;
        private static Log     log             = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        /// <summary>
        /// Opens the log on construction so every later phase can write to it; Init swallows its
        /// own errors, so the log may be unusable.
        /// </summary>
        public InstallerCustomActions()
        {
            this.InitializeComponent();
            log = new Log();
            log.Init("SetupClient.log", "");
            log.Write("-------------- INIZIO LOG --------------");
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
            bool doit = true;

            // Both the native and the 32-bit registry views are checked, because the older
            // installer may have registered under either one.
            List<string> uninstallKeys = new List<string>() { "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{9EAFC3E0-F989-427E-A28C-09065FC9A967}", "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{9EAFC3E0-F989-427E-A28C-09065FC9A967}" };
            foreach (string uninstallKey in uninstallKeys)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKey, false))
                {
                    if (null != key)
                    {
                        log.Write("InstallShield find");
                        DialogResult result = MessageBox.Show("Trovata versione precedente del software di installazione., \n\nRimuoverla e proseguire con l'installazione?", "Direzione Studio Client", MessageBoxButtons.OKCancel);
                        switch (result)
                        {
                            case DialogResult.OK:
                                doit = true;
                                _removeishield = true;
                                log.Write("InstallShield remove");
                                break;

                            case DialogResult.Cancel:
                                doit = false;
                                _forcerollback = true;
                                log.Write("InstallShield cancel");
                                break;
                        }
                        // Stops after the first key found, so the user is asked only once even if
                        // both views hold the entry.
                        break;
                    }
                }
            }

            if (doit)
            {
                #region firewall
                // A marker file at the drive root skips the firewall change entirely.
                if (File.Exists("c:\\nofirewall.cfg"))
                {
                }
                else
                {
                    string retFW = Env.SetFirewall(false);
                    log.Write(retFW);
                }
                #endregion firewall

                #region esegui startdsnet
                // The launcher sits next to this assembly; "assemblypath" is supplied by the
                // installer context.
                string asspath = Path.GetDirectoryName(this.Context.Parameters["assemblypath"]);
                log.Write(asspath);

                startdsnetsrc  = asspath + "\\vallarex.startdsnet.exe";
                startconfsrc   = asspath + "\\vallarex.startdsnet.exe.config";
                // Destination is the parent folder of the install directory, one level above this
                // assembly.
                startdsnetdst  = asspath + "\\..\\vallarex.startdsnet.exe";
                startconfdst   = asspath + "\\..\\vallarex.startdsnet.exe.config";

                if (File.Exists(startdsnetdst))
                {
                    // Any existing launcher is renamed to .bck so Install (on a forced rollback)
                    // or Rollback can restore it; Commit deletes the backup.
                    File.Move(startdsnetdst, startdsnetdst + ".bck");
                }
                // Copy overwrites, but after the move the destination no longer exists anyway.
                File.Copy(startdsnetsrc, startdsnetdst, true);

                if (File.Exists(startconfdst))
                {
                    File.Move(startconfdst, startconfdst + ".bck");
                }
                File.Copy(startconfsrc, startconfdst, true);


                log.Write("run stardsnet");
                ProcessStartInfo psi = new ProcessStartInfo(startdsnetdst);
                psi.Arguments = "LAUNCHAPPAFTERUPDATE=FALSE CREATEMENUSHORTCUT=TRUE CREATEDESKTOPSHORTCUT=TRUE";
                // "runas" asks for elevation; if the user refuses, Process.Start throws and the
                // install fails.
                psi.Verb = "runas";
                Process ps = Process.Start(psi);
                // Blocks setup until the launcher ends, so its exit code can decide whether to
                // continue.
                ps.WaitForExit();
                if (ps.ExitCode != 0)
                {
                    log.Write("stardsnet ret=" + ps.ExitCode.ToString());
                    // Only -100 forces a rollback; other nonzero codes are logged and setup
                    // continues. Exit codes are one byte on Linux: -100 arrives as 156.
                    if ((sbyte)ps.ExitCode == -100)
                    {
                        _forcerollback = true;
                        return;
                    }
                }
                else
                {
                    log.Write("stardsnet done");
                }
                #endregion esegui startdsnet
            }
        }


        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            log.Write("Install");
         
            // The abort flag set before install is acted on here, since only throwing from Install
            // makes the installer roll back.
            if (_forcerollback)
            {
                log.Write("forcerollback");
                List<string> restored = new List<string>();
                if (File.Exists(startdsnetdst + ".bck"))
                {
                    if (File.Exists(startdsnetdst))
                        File.Delete(startdsnetdst);
                    // Restores the previous launcher and config from their .bck copies before the
                    // forced failure.
                    File.Move(startdsnetdst + ".bck", startdsnetdst);
                    restored.Add(Path.GetFullPath(startdsnetdst));
                }
                if (File.Exists(startconfdst + ".bck"))
                {
                    if (File.Exists(startconfdst))
                        File.Delete(startconfdst);
                    File.Move(startconfdst +  ".bck", startconfdst);
                    restored.Add(Path.GetFullPath(startconfdst));
                }

                string path = Path.GetDirectoryName(this.Context.Parameters["assemblypath"]);
                try
                {
                    // Every file in the parent folder but the restored launcher and config is
                    // deleted, so anything else placed there is lost too.
                    foreach (string fn in Directory.GetFiles(path + "\\.."))
                        if (!restored.Contains(Path.GetFullPath(fn)))
                            File.Delete(fn);
                    foreach (string fn in Directory.GetFiles(path))
                        if ((fn.ToLower().Contains("microsoft.services.midabase.dll")) ||
                            (fn.ToLower().Contains(".tmp")))
                            File.Delete(fn);

                }
                catch (Exception ex)
                {
                    log.Write("forcerollback ex=" + ex.Message);
                }
                log.Write("end forcerollback");
                // Throwing is what triggers the installer's rollback; the message is shown to the
                // user.
                throw new InstallException("\n\nProcedura di installazione interrotta dall'utente!");
            }
            log.Write("-------------- FINE LOG --------------");
        }



        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            log.Write("OnBeforeUninstall");
            // Reads the client root path before UninstallClient removes the stored settings that
            // hold it.
            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("BPOINT", "Client", "Path", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE, ref _bpointRootPath);
            try
            {
                string ret = VALLAREX.UninstallMe.clsUninstallBPOINTclient.UninstallClient(false);
                log.Write("clsUninstallBPOINTclient="+ret);
            }
            catch(Exception ex)
            {
                log.Write("clsUninstallBPOINTclient ex="+ex.Message);
            }

            try
            {
                // The "start" folder lies under the client root; a missing folder throws and is
                // only logged.
                foreach (string fn in System.IO.Directory.GetFiles(_bpointRootPath + "\\start"))
                    System.IO.File.Delete(fn);

                foreach (string fn in System.IO.Directory.GetFiles(_bpointRootPath + "\\start\\install"))
                    if ((fn.ToLower().Contains("microsoft.services.midabase.dll")) ||
                        (fn.Contains("tmp")))
                        System.IO.File.Delete(fn);
            }
            catch (Exception ex)
            {
                log.Write("UninstallClient=" + ex.Message);
            }

        }
   

        /// <summary>
        /// _forcerollback is normally false during uninstall, as it is only set by install steps.
        /// </summary>
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            log.Write("Uninstall");

            if (_forcerollback)
            {
                log.Write("uninstall rollback");
                throw new InstallException("\n\nProcedura di disintallazione interrotta!");
            }
            log.Write("-------------- FINE LOG --------------");
        }

        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
            log.Write("Rollback");
            // On rollback the .bck files are moved back over the new launcher and config; by then
            // Install has already moved them back if it forced the rollback.
            if (File.Exists(startdsnetdst + ".bck"))
            {
                if (File.Exists(startdsnetdst))
                    File.Delete(startdsnetdst);
                File.Move(startdsnetdst + ".bck", startdsnetdst);
            }
            if (File.Exists(startconfdst + ".bck"))
            {
                if (File.Exists(startconfdst))
                    File.Delete(startconfdst);
                File.Move(startconfdst + ".bck", startconfdst);
            }
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            log.Write("Commit");
            if (File.Exists(startdsnetdst + ".bck"))
            {
                File.Delete(startdsnetdst + ".bck");
            }
            if (File.Exists(startconfdst + ".bck"))
            {
                File.Delete(startconfdst + ".bck");
            }

            // Removal of the older installer is deferred to Commit so a failed install leaves it
            // intact.
            if (_removeishield)
            {
                log.Write("remove InstallShield");
                List<string> uninstallKeys = new List<string>() { "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall", "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall" };
                foreach (string uninstallKey in uninstallKeys)
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKey, true))
                    {
                        if (null != key)
                        {
                            // The false argument keeps a missing subkey from throwing.
                            key.DeleteSubKey("{9EAFC3E0-F989-427E-A28C-09065FC9A967}", false);
                        }
                    }
                }
                string FolderdirInstallTools = ProgramFilesx86() + @"\Common Files\InstallShield";
                if (System.IO.Directory.Exists(FolderdirInstallTools))
                {
                    System.IO.Directory.Delete(FolderdirInstallTools, true);
                } 
                log.Write("remove InstallShield done");
            }
        }


        /// <summary>
        /// Returns the 32-bit Program Files folder: a 64-bit process (pointer size 8) or a 32-bit
        /// process on 64-bit Windows (PROCESSOR_ARCHITEW6432 set) reads ProgramFiles(x86).
        /// </summary>
        private static string ProgramFilesx86()
        {
            if (8 == IntPtr.Size || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }
            return Environment.GetEnvironmentVariable("ProgramFiles");
        }

	}
}
