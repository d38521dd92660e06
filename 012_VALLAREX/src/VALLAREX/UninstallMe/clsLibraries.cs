/*
 * Static helpers for an uninstaller that delete HKLM registry keys, files, folders, Start menu and
 * all-users desktop shortcuts, and InstallShield-registered applications. File and folder deletion
 * go through Env and repeat behind a Retry/Cancel message box until they succeed or the user
 * cancels. UninstallApplication finds the install folder through FindApplicationInstallFolder,
 * runs its setup.exe and waits for it, then calls RemoveApplication, which looks the folder up
 * again and deletes it through RemoveSafeFolder. Base paths are computed once, in the static
 * constructor.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.StartDSNet;

namespace VALLAREX.UninstallMe
{
    public sealed class clsLibraries
    {
        //defaults e costanti
        public static string _winrootPath;
        /// <summary>
        /// Program Files folder; FindApplicationInstallFolder builds its search root from it.
        /// </summary>
        public static string _programPath;
        public static string _tempUserPath;
        public const string MAIN_DEFAULT_PATH = "_path_not_found";
        public const string SERVER_TYPE_NETWORK = "NETWORK";//cosmo
        public const string SERVER_TYPE_STANDALIONE = "STANDALONE";//tutte le lL
        /// <summary>
        /// Reads one value from an INI file into the buffer, copying at most nSize characters, and
        /// falls back to lpDefault when the section, key or file is missing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString")]
        protected internal static extern int GetPrivateProfileString(string lpAppName, string lpKeyName,
        string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Runs once, before the first use of any member, so the path fields are set before any
        /// method reads them.
        /// </summary>
        static clsLibraries()
        {
            // Takes the parent of the system folder, e.g. C:\Windows\System32 gives C:\Windows. If
            // SystemDirectory is empty, the temp path (which ends in a backslash) is used, and
            // GetDirectoryName only strips that backslash, so the result is the temp folder
            // itself.
            _winrootPath = Path.GetDirectoryName(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.GetTempPath());
            _programPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // Parent of the roaming application data folder, e.g. C:\Users\name\AppData\Roaming
            // gives C:\Users\name\AppData.
            _tempUserPath = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        }


        /// <summary>
        /// Returns true only when the key existed under HKLM and was deleted. A missing key, a key
        /// that still has subkeys (DeleteSubKey throws), or missing rights all give false.
        /// </summary>
        public static bool RemoveRegistryKey(string pRegistryKey)
        //cancella la chiave di registry
        {
            using (var tc = new TraceContext())
            {
                try
                {
                    // A read-only open used only to test whether the key exists before deleting
                    // it.
                    Microsoft.Win32.RegistryKey lKeyExist = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(pRegistryKey);
                    if (lKeyExist != null)
                    {
                        Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(pRegistryKey);
                        return true;
                    }
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Returns the named value of an HKLM subkey as a string. It returns null when the key is
        /// missing or the value is absent, and also on any exception, including the failed cast
        /// when the value is not a string, such as a DWORD.
        /// </summary>
        public static string GetRegistryKey(string pRegistryKey, string pRegistryString)
        {
            try
            {
                Microsoft.Win32.RegistryKey lRegistryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(pRegistryKey);
                if (lRegistryKey != null)
                {
                    return (string)lRegistryKey.GetValue(pRegistryString);
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Deletes a file and shows a Retry/Cancel box on each failure. The loop repeats only while
        /// the user picks Retry.
        /// </summary>
        public static void RemoveSafeFile(string pFilePath)
        {
            using (var tc = new TraceContext())
            {
                tc.TraceMessage("pFilePath=" + pFilePath);
                System.Windows.Forms.DialogResult lDialogRes = System.Windows.Forms.DialogResult.None;
                do
                {
                    try
                    {
                        // Reset on every pass, so an attempt that succeeds leaves None and ends
                        // the loop.
                        lDialogRes = System.Windows.Forms.DialogResult.None;
                        string lOutMessage = Env.RemoveFile(pFilePath);
                        // Env.RemoveFile reports failure as a non-null message. Throwing it sends
                        // that failure down the same dialog path as a real exception.
                        if (lOutMessage != null)
                            throw (new Exception(lOutMessage));
                    }
                    catch (Exception ex)
                    {
                        String lMsgTemp = String.Format(Locale.CLSLIBRARIES_MSG_IMPCANCFILE, pFilePath, ex.Message);
                        lDialogRes = System.Windows.Forms.MessageBox.Show(lMsgTemp, String.Empty, System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                } while (lDialogRes != System.Windows.Forms.DialogResult.Cancel && lDialogRes != System.Windows.Forms.DialogResult.None);
            }
        }


        /// <summary>
        /// Same retry loop as RemoveSafeFile, but for a folder, and each failure is also traced as
        /// a warning.
        /// </summary>
        public static void RemoveSafeFolder(string pFolderPath)
        {
            using (var tc = new TraceContext())
            {
                tc.TraceMessage("pFolderPath=" + pFolderPath);

                System.Windows.Forms.DialogResult lDialogRes = System.Windows.Forms.DialogResult.None;
                do
                {
                    try
                    {
                        lDialogRes = System.Windows.Forms.DialogResult.None;
                        string lOutMessage = Env.RemoveFolder(pFolderPath);
                        tc.TraceMessage("delete for folder " + pFolderPath + " returned " + lOutMessage);
                        if (lOutMessage != null)
                        {
                            throw (new Exception(lOutMessage));
                        }
                    }
                    catch (Exception ex)
                    {
                        tc.TraceError(ex, TraceEventType.Warning);
                        // The third argument fills the message's third placeholder with an empty
                        // string.
                        String lMsgTemp = String.Format(Locale.CLSLIBRARIES_MSG_IMPCANCCARTELLA, pFolderPath, ex.Message, String.Empty);
                        lDialogRes = System.Windows.Forms.MessageBox.Show(lMsgTemp, String.Empty, System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                } while (lDialogRes != System.Windows.Forms.DialogResult.Cancel && lDialogRes != System.Windows.Forms.DialogResult.None);
            }
        }


        /// <summary>
        /// Deletes shortcuts from the all-users Start menu Programs subfolder pFolderName. An empty
        /// name removes the whole subfolder.
        /// </summary>
        public static void RemoveShortcut(string pShortcutName, string pFolderName)
        //cancella dal menu start l'icona
        {
            using (var tc = new TraceContext())
            {

                //creao il path del folder del menu startt
                string lDirCommonStartmenu = WindowsSpecialFolders.GetSpecialFolderPath(VALLAREX.StartDSNet.enuCSIDLPhysical.CommonStartMenu);
                // Only the leaf name of the current user's Programs folder is kept, e.g.
                // "Programs". It is then appended to the common Start menu path, giving ...\Start
                // Menu\Programs\pFolderName.
                string lDirPrograms = Path.GetFileName(Environment.GetFolderPath(Environment.SpecialFolder.Programs));
                string lDirProgrammi = Path.Combine(lDirCommonStartmenu, lDirPrograms);
                lDirProgrammi = Path.GetFullPath(lDirProgrammi);

                // path per cancellare la nostra cartella dal menu start
                string lPathToDelete = Path.Combine(lDirProgrammi, pFolderName);
                tc.TraceMessage("pathToDelete=" + lPathToDelete + " pathAllUsers=" + lDirCommonStartmenu + " dirPrograms=" + lDirPrograms + " ldir=" + lDirProgrammi);
                tc.TraceMessage("pShortcutName=" + pShortcutName);
                // Recursive deletion; a failure is only traced and the user is not told.
                if (String.IsNullOrEmpty(pShortcutName))
                {
                    tc.TraceMessage("pShortcutName nullo cancello tuta la dir " + lPathToDelete + " se esiste");
                    try
                    {
                        if (Directory.Exists(lPathToDelete))
                            Directory.Delete(lPathToDelete, true);
                    }
                    catch (Exception ex)
                    {
                        tc.TraceError(ex, TraceEventType.Warning);
                    }
                }
                else
                {
                    string lTempFile = "";
                    #region prova da cosmo
                    try
                    {
                        if (Directory.Exists(lPathToDelete))
                        {
                            tc.TraceMessage("Directory.Exists(" + lPathToDelete + ")=true");
                            // pShortcutName is used as a search pattern, so a wildcard such as
                            // "*.lnk" deletes every matching file in the folder.
                            foreach (var lCurrentFile in Directory.GetFiles(lPathToDelete, pShortcutName))
                            {
                                tc.TraceMessage("tempFile=" + lCurrentFile);
                                // Remembers the file being deleted so the error message can name
                                // the one that failed.
                                lTempFile = lCurrentFile;
                                File.Delete(lCurrentFile);
                            }
                        }
                        else
                            tc.TraceMessage("Directory.Exists(" + lPathToDelete + ")=false");
                    }
                    catch (Exception ex)
                    {
                        // The first failure stops the remaining deletions, and the box offers only
                        // OK, with no retry.
                        String lMsgTemp = String.Format(Locale.CLSLIBRARIES_MSG_IMPCANCFILEICONA, lPathToDelete, lTempFile, ex.Message);
                        System.Windows.Forms.MessageBox.Show(lMsgTemp, String.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    #endregion
                }
            }
        }


        /// <summary>
        /// pShortcutName must include the extension, e.g. "App.lnk". A missing file is skipped
        /// silently, and a failed delete shows an OK-only error box.
        /// </summary>
        public static void RemoveShortcutFromCommonDesktop(string pShortcutName)
        {
            using (var tc = new TraceContext())
            {
                // recupero il percorso comune dei desktop
                string lCommonDesktopDir = WindowsSpecialFolders.GetSpecialFolderPath(VALLAREX.StartDSNet.enuCSIDLPhysical.CommonDesktopDirectory); 

                // creo il percorso del file completo che mi interessa
                string lDsLinkNameCommonDesktop = Path.Combine(lCommonDesktopDir, pShortcutName);

                try
                {
                    tc.TraceMessage("lDsLinkNameCommonDesktop=" + lDsLinkNameCommonDesktop);
                    if (File.Exists(lDsLinkNameCommonDesktop))
                        File.Delete(lDsLinkNameCommonDesktop);
                }
                catch (Exception ex)
                {
                    String lMsgTemp = String.Format(Locale.CLSLIBRARIES_MSG_IMPCANCFILEICONA, lCommonDesktopDir, lDsLinkNameCommonDesktop, ex.Message);
                    System.Windows.Forms.MessageBox.Show(lMsgTemp, String.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// trova l'installazione dell'applicazione e ne restituisce il path d'installazione
        /// </summary>
        /// <returns>
        /// null = installazione non trovata
        /// path = installazione dell'applicazione
        /// </returns>
        public static string FindApplicationInstallFolder(string pApplicationName)
        {
            // The capacity matches the 1000 passed as nSize. The buffer is reused, and each call
            // overwrites it.
            StringBuilder lApplicationName = new StringBuilder("a", 1000);
            string lStartRoot = _programPath + @"\InstallShield Installation Information";
            string lFindFile = "setup.ini";
            String[] lFiles;
            // Returns null when InstallShield has no information folder under Program Files.
            if (!Directory.Exists(lStartRoot))
                return null;

            lFiles = Directory.GetDirectories(lStartRoot);
            foreach (String lCurrentFile in lFiles)
            {
                // A subfolder without setup.ini or without the appname key yields "_default_",
                // which cannot match a real application name. The comparison ignores case through
                // ToUpper, and the first matching subfolder in GetDirectories order wins.
                GetPrivateProfileString("startup", "appname", "_default_", lApplicationName, 1000, lCurrentFile + "\\" + lFindFile);
                if (lApplicationName.ToString().ToUpper() == pApplicationName.ToUpper())
                    return lCurrentFile;
            }
            return null;
        }

        public static void RemoveApplication(string pApplicationName)
        //cancella la dir di installazione di una Application
        {
            string lInstallFolder = FindApplicationInstallFolder(pApplicationName);
            RemoveSafeFolder(lInstallFolder);
        }
        /// <summary>
        /// Runs setup.exe from the application's install folder with the given arguments and waits
        /// for it to finish. Then it always calls RemoveApplication, even when no install folder
        /// was found.
        /// </summary>
        public static void UninstallApplication(string pApplicationName, string pApplicationParameters)
        //disistalla una Application
        //(passando un null parameter come secondo la funzione parte in auto uninstall standard)
        //la dir la rimuove.
        {
            string lInstallFolder = FindApplicationInstallFolder(pApplicationName);
            if (lInstallFolder != null)
            {
                string myLastSetupName = @"setup.exe";
                string myLastInstallFolder = lInstallFolder;
                string myLastParams = pApplicationParameters;
                System.Windows.Forms.DialogResult lResult = System.Windows.Forms.DialogResult.None;
                // The dialog is used only when setup.exe is missing, and it accepts only existing
                // files.
                System.Windows.Forms.OpenFileDialog lOpenDialog = new System.Windows.Forms.OpenFileDialog();
                lOpenDialog.CheckFileExists = true;
                lOpenDialog.CheckPathExists = true;
                try // try 1
                {
                    do
                    {
                        if (File.Exists(myLastInstallFolder + @"\" + myLastSetupName))
                        {
                            //avvio il setup
                            Process lUninstallProcess = new Process();
                            lUninstallProcess.StartInfo.FileName = myLastInstallFolder + @"\" + myLastSetupName;
                            lUninstallProcess.StartInfo.Arguments = myLastParams;
                            lUninstallProcess.Start();
                            int lPid = lUninstallProcess.Id;
                            // Blocks the calling thread until the setup process exits.
                            lUninstallProcess.WaitForExit();
                            // None ends the loop after one run of setup.
                            lResult = System.Windows.Forms.DialogResult.None;
                        }
                        else
                        {
                            string lMsgTemp = String.Format(Locale.CLSLIBRARIES_MSG_IMPTROVFILE, myLastInstallFolder, myLastSetupName);
                            System.Windows.Forms.MessageBox.Show(lMsgTemp, String.Empty, System.Windows.Forms.MessageBoxButtons.OK,
                                                   System.Windows.Forms.MessageBoxIcon.Error);

                            lOpenDialog.InitialDirectory = myLastInstallFolder;
                            // The loop repeats only when the user confirms a file (OK). Cancel
                            // ends it, and the failure box below is then shown.
                            lResult = lOpenDialog.ShowDialog();
                            // Only the chosen file's folder is kept; the program name stays
                            // setup.exe. Picking another file therefore retries setup.exe in that
                            // file's folder.
                            myLastInstallFolder = System.IO.Path.GetDirectoryName(lOpenDialog.FileName);

                        }
                    } while (lResult != System.Windows.Forms.DialogResult.Cancel && lResult != System.Windows.Forms.DialogResult.None);
                } // end of try 1
                catch (Exception myEx) // catch 1
                {
                    string lMsgTemp = String.Format(Locale.CLSLIBRARIES_MSG_IMPCANCELLARE, pApplicationName, myEx.Message);
                    System.Windows.Forms.MessageBox.Show(lMsgTemp, String.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                } // end of catch 1

                // Any result other than None means setup was never run, either because the user
                // cancelled or because an exception came after the dialog.
                if (lResult != System.Windows.Forms.DialogResult.None)
                {
                    string lMsgTemp = String.Format(Locale.CLSLIBRARIES_MSG_IMPCANCELLARE, pApplicationName);
                    System.Windows.Forms.MessageBox.Show(lMsgTemp, String.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            // Repeats the folder lookup, so if setup.exe already removed its InstallShield
            // subfolder, no match is found here.
            RemoveApplication(pApplicationName);
        }
    }
}
