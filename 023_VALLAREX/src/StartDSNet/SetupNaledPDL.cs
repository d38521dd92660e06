/*
 * Makes sure the machine and the client configuration are ready before the program goes on, and
 * asks for the customer code only when none is stored. SetupPdlIfRequired always runs the one-time
 * machine checks first. Where something is missing, these create the install folder, registry
 * entry, config file and schema file and grant full control. They throw when the user lacks the
 * admin rights the work needs. If a customer code is already in the configuration, it then returns
 * true; otherwise it falls through to SetupPDL, which shows the server connection dialog and, on
 * OK, writes the code and related client settings.
 */
using System;
using System.IO;
using System.Text;
using VALLAREX.Utils.WCF;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32;
using VALLAREX.Utils.Win32;
using VALLAREX.Configuration;
using VALLAREX.Utils;

namespace VALLAREX.StartDSNet
{
    internal static class SetupNaledPDL
    {
        /// <summary>
        /// Registry path under HKLM whose access rights are checked and, for an admin, set to full
        /// control; the configuration key lives beneath it.
        /// </summary>
        private const string C_Software_Solritia_Dalnovik_Italia = @"Software\Solritia Dalnovik Italia";
        /// <summary>
        /// Checks five conditions: the registry config entry is present, the registry key has full
        /// control, the config file exists, the install folder exists, and the install folder has
        /// full control. When all hold, it does nothing. Otherwise a non-admin user gets an
        /// exception for the first of three blocking problems, and the rest is repaired in order.
        /// Any exception is traced and rethrown, so SetupPdlIfRequired stops too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void MakeOneTimeSetupActionsIfRequired()
        {
            using (var lTraceContext = new VALLAREX.Utils.Trace.TraceContext())
            {
                try
                {
                    // A null or empty result means the registry entry for the config path is
                    // missing. The file is checked only when a path exists, so File.Exists never
                    // receives an empty path.
                    string lConfigfile = WSIOTempManager.GetConfigFullPath();
                    bool lEntryinRegExists = !string.IsNullOrEmpty(lConfigfile);
                    bool lEntryinRegHasCorrectRights = SecurityUtils.RegistryKeyAsFullControl(Microsoft.Win32.Registry.LocalMachine, C_Software_Solritia_Dalnovik_Italia);
                    bool lConfigFileExists = false;
                    if (lEntryinRegExists)
                    {
                        lConfigFileExists = File.Exists(lConfigfile);
                    }

                    // The install folder is fixed under Program Files, for example C:\Program
                    // Files\VALLAREXCosimi, whatever the registry says.
                    String lInstallDir = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"VALLAREXCosimi"));
                    lTraceContext.TraceMessage("lInstallDir=" + lInstallDir);
                    bool linstalldirexists = Directory.Exists(lInstallDir);
                    bool linstalldirhasfullcontroleveryone = false;
                    if (linstalldirexists)
                    {
                        linstalldirhasfullcontroleveryone = SecurityUtils.DirectoryAsFullControl(lInstallDir);                    
                    }
                    lTraceContext.TraceMessage("lEntryinRegExists=" + lEntryinRegExists 
                        + " lConfigFileExists=" + lConfigFileExists
                        + " lEntryinRegHasCorrectRights="+ lEntryinRegHasCorrectRights 
                        + " linstalldirexists="+ linstalldirexists 
                        + " linstalldirhasfullcontroleveryone="+ linstalldirhasfullcontroleveryone);

                    // All five checks must be true to skip setup. The schema file is not among
                    // them, so a missing schema file alone triggers no repair.
                    if (lEntryinRegExists
                        && lEntryinRegHasCorrectRights != false
                        && lConfigFileExists != false
                        && linstalldirexists != false
                        && linstalldirhasfullcontroleveryone != false)
                    {
                        lTraceContext.TraceMessage("All is ok no stup actiosn to do");
                    }
                    else
                    {
                        string lReasonIfNotEnoughRights = "";
                        // Only a non-admin is stopped, and only for a missing registry entry, a
                        // missing install folder or a folder without full control. These are
                        // checked in that order, so the first one found supplies the message. A
                        // missing config file or wrong registry rights let a non-admin go on.
                        bool lUserIsWindowsAdmin = Utils.IsWindowsAdmin();
                        if (!lUserIsWindowsAdmin)
                        {
                            if (!lEntryinRegExists)
                            {
                                lReasonIfNotEnoughRights = "Chiave del registry indicante la posizione del file di configurazione non trovata. (Software\\Solritia Dalnovik Italia\\SuiteJaldarel)";
                            }
                            else if (!linstalldirexists)
                            {
                                lReasonIfNotEnoughRights = "Richiesta la creazione della cartella " + lInstallDir;
                            }
                            else if (!linstalldirhasfullcontroleveryone)
                            {
                                lReasonIfNotEnoughRights = "Occorre impostare le proprietà della cartella " + lInstallDir+" a fullcontrol/everyone";
                            }
                            if (!string.IsNullOrEmpty(lReasonIfNotEnoughRights))
                            {
                                // This call always throws, so nothing below it runs for a blocked
                                // non-admin.
                                pfRaiseNotEnoughRightsException(lReasonIfNotEnoughRights);
                            }
                        }

                        // The folder is created before rights are set and before the config file
                        // is written into it, since both steps need it to exist.
                        if (!linstalldirexists)
                        {
                            Directory.CreateDirectory(lInstallDir);
                        }
                        if (!linstalldirhasfullcontroleveryone)
                        {
                            lTraceContext.TraceMessage("Setting full control to " + lInstallDir);
                            VALLAREX.Utils.Env.SetFullControl(lInstallDir);
                            lTraceContext.TraceMessage("Done Setting full control to " + lInstallDir);
                        }

                        // The schema path always points into the install folder, even when the
                        // registry entry names a config file elsewhere.
                        string lSchemaFilename = System.IO.Path.Combine(lInstallDir, @"wkisuite.schema.xsd");
                        // Only when the entry is missing is the config path moved into the install
                        // folder and both paths written to the registry; an existing entry keeps
                        // its path.
                        if (!lEntryinRegExists)
                        {
                            lConfigfile = System.IO.Path.Combine(lInstallDir, @"wkisuite.config.xml");

                            using (RegistryKey lHklm = Microsoft.Win32.Registry.LocalMachine)
                            {
                                using (RegistryKey lKLevelKey = lHklm.CreateSubKey("Software\\Solritia Dalnovik Italia\\SuiteJaldarel"))
                                {
                                    // CreateSubKey returns null when the key cannot be opened for
                                    // writing, and that case is turned into an InteropException.
                                    if (lKLevelKey == null)
                                    {
                                        throw new InteropException("Impossibile avere l'accesso in scrittura o creare la chiave Software\\Solritia Dalnovik Italia\\SuiteJaldarel");
                                    }
                                    lKLevelKey.SetValue("WKICONFIG", lConfigfile);
                                    lKLevelKey.SetValue("WKISCHEMA", lSchemaFilename);
                                }
                            }
                            // Reloading after the write makes VALLAREXConfigStorage pick up the
                            // new config path before SetupPdlIfRequired reads parameters from it.
                            VALLAREXConfigStorage.ReloadInfoFromRegistryKeys();
                        }

                        if (!lEntryinRegHasCorrectRights)
                        {
                            // Only an admin changes the key rights; a non-admin who reaches this
                            // point leaves them as they are.
                            if (lUserIsWindowsAdmin==true)//==>!!! altrimenti se non sono abbastanza non dovrei arrivare qui
                            {
                                SecurityUtils.SetFullControlToRegistryKey(Microsoft.Win32.Registry.LocalMachine, C_Software_Solritia_Dalnovik_Italia);
                            }
                        }


                        // A missing config file is created with an empty root element, either at
                        // the registry path or at the new install-folder path.
                        if (!File.Exists(lConfigfile))
                        {
                            System.IO.File.WriteAllText(lConfigfile, "<VallarexConfig></VallarexConfig>", Encoding.UTF8);
                        }
                        if (!File.Exists(lSchemaFilename))
                        {
                            // The schema is copied from a resource embedded in this assembly. A
                            // missing resource throws rather than leaving no schema file.
                            string lResourceName = "VALLAREX.StartDSNet.wkisuite.schema.xsd";
                            using (Stream lSchemaStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(lResourceName))
                            {
                                if (lSchemaStream == null)
                                {
                                    throw new Exception("lexecAssembly.GetManifestResourceStream('" + lResourceName + " ') returnd null");
                                }
                                byte[] data = new byte[lSchemaStream.Length];
                                lSchemaStream.Read(data, 0, (int)lSchemaStream.Length);
                                System.IO.File.WriteAllBytes(lSchemaFilename, data);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lTraceContext.TraceError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Always throws an InteropException carrying the given reason. On Windows 8 or Server
        /// 2012, a user in the admin group is told to start the program explicitly as
        /// administrator. Everyone else gets the plain request for administrator rights.
        /// </summary>
        private static void pfRaiseNotEnoughRightsException(string pPreambleMessage)
        {
            if (Platform.IsWin2012Server() || Platform.IsWinEight())
            {
                if (Utils.IsUserInAdminGroup())
                {
                    throw new InteropException(pPreambleMessage + "\r\nPer procedere occorre lanciare il programma con espliciti privilegi di amministratore\r\n(tasto destro/esegui come amministratore)");
                }
            }
            throw new InteropException(pPreambleMessage + "\r\nPer procedere il programma deve essere eseguito con i diritti di amministratore");
        }


        /// <summary>
        /// Returns true when a customer code is stored or entered in the dialog, and false when the
        /// dialog closes without OK. The one-time setup runs first so that the config storage is
        /// usable before it is read.
        /// </summary>
        internal static bool SetupPdlIfRequired()
        {
            using (var lTraceContext = new VALLAREX.Utils.Trace.TraceContext())
            {
                MakeOneTimeSetupActionsIfRequired();


                string lCustcode = "";

                // With AlwaysShowClientConfig set, the stored code is ignored and the dialog
                // always appears.
                if (PrivateProgram.ExecOptions.AlwaysShowClientConfig == false)
                {
                    try
                    {
                        // A customer code given in the exec options overwrites the stored one
                        // before it is read back, so the option wins over the configuration.
                        if (!String.IsNullOrEmpty(PrivateProgram.ExecOptions.CustomerCode))
                        {
                            lTraceContext.TraceMessage("Forcing CustomerCode=" + PrivateProgram.ExecOptions.CustomerCode + " to config");
                            VALLAREXConfigStorage.SetParameter(VALLAREX.Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "remoting", "customercode", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, PrivateProgram.ExecOptions.CustomerCode);
                        }
                        VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "remoting", "customercode", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lCustcode);
                    }
                    catch (Exception lEXC)
                    {
                        // Read or write failures are only traced. lCustcode stays empty, so the
                        // dialog is shown instead.
                        lTraceContext.TraceError(lEXC);
                    }

                    if (!String.IsNullOrEmpty(lCustcode))
                    {
                        lTraceContext.TraceMessage("found customercode in config=" + lCustcode);
                        return true;
                    }
                    else
                    {
                        lTraceContext.TraceMessage("customercode not found in config trying to setup the PDL");
                    }
                }

                return SetupPDL();
            }
        }

        /// <summary>
        /// Shows the server connection dialog. On OK, it stores the customer code with the client
        /// path and server type under the BPOINT behaviour and creates desktop links. When the
        /// product behaviour is BPOINT, it also drops registered plugin manifests and the plugin
        /// image folder. For any other dialog result it writes nothing and returns false, and
        /// exceptions from building or showing the dialog propagate.
        /// </summary>
        internal static bool SetupPDL()
        {
            using (var lTraceContext = new VALLAREX.Utils.Trace.TraceContext())
            {
                System.Windows.Forms.DialogResult lDr;
                string lCustomerCode = "";
                try
                {
                    ConnectionToServerInfoSaas lSvrInfo = new ConnectionToServerInfoSaas();

                    bool lAllowConfigBrowsing = false;
                    BrokerBrowserLocation lBBL = BrokerBrowserLocation.Test;
                    string lBrowserFilter="";

                    // The option is converted by member name through ToString and Enum.Parse, so
                    // both enums need the same names; a name missing from BrokerBrowserLocation
                    // throws.
                    lBBL = (BrokerBrowserLocation)
                        Enum.Parse(typeof(BrokerBrowserLocation), PrivateProgram.ExecOptions.BrokerBrowserLocation.ToString());
                    lAllowConfigBrowsing = PrivateProgram.ExecOptions.AllowConfigBrowsing;
                    lBrowserFilter = PrivateProgram.ExecOptions.BrowserFilter;

                    lSvrInfo.Init(lAllowConfigBrowsing, lBBL, lBrowserFilter);

                    lDr = lSvrInfo.ShowDialog();
                    if (lDr == System.Windows.Forms.DialogResult.OK)
                    {
                        lCustomerCode = lSvrInfo.CustomerCode;
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                lTraceContext.TraceMessage("lDialogResult=" + lDr);
                if (lDr == System.Windows.Forms.DialogResult.OK)
                {
                    string lBehaviour = "BPOINT";
                    string lClientPathDefault = WSIOTempManager.GetConfigDirectory();
                    // The client default path is the config directory plus BPoint; for example,
                    // C:\cfg becomes C:\cfg\BPoint.
                    lClientPathDefault = Path.Combine(lClientPathDefault, "BPoint");

                    lTraceContext.TraceMessage("writing to config customercode=" + lCustomerCode);
                    // These three settings are always written to the BPOINT behaviour, not to the
                    // current product behaviour read further down.
                    VALLAREXConfigStorage.SetParameter(lBehaviour, "Client", "remoting", "customercode", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, lCustomerCode);
                    VALLAREXConfigStorage.SetParameter(lBehaviour, "Client", "Path", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, lClientPathDefault);
                    VALLAREXConfigStorage.SetParameter(lBehaviour, "Client", "Setup", "servertype", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "remoting");// Non si sa mai che ci siano scritture errate in ambver e bpambver proviene dalla bpointver  

                    CreateDSDesktopLinks.CreateIfRequired();

                    try
                    {
                        // ToUpper makes the match case-insensitive, so bpoint or BPoint also
                        // trigger the plugin cleanup.
                        if (VALLAREX.Cosmo.Runtime.ConfigManager.ProductBehaviour.ToUpper() == "BPOINT")
                        {
                            VALLAREX.Cosmo.Components.ClientManifestInstallAndUpdateEx lcmiau = new VALLAREX.Cosmo.Components.ClientManifestInstallAndUpdateEx();
                            lTraceContext.TraceMessage("Rimozione plugin");
                            lcmiau.RemoveRegisteredPluginManifest();
                            try
                            {
                                if (Directory.Exists(VALLAREXPaths.ImagePluginRoot))
                                {
                                    lTraceContext.TraceMessage("cancellazione " + VALLAREXPaths.ImagePluginRoot);
                                    // Deletes the folder recursively. A failure here is traced as
                                    // a warning and does not change the true result.
                                    Directory.Delete(VALLAREXPaths.ImagePluginRoot,true);
                                }
                            }
                            catch (Exception lEXC)
                            {
                                lTraceContext.TraceError(lEXC, System.Diagnostics.TraceEventType.Warning);
                            }
                        }
                    }
                    catch (Exception lExc)
                    {
                        // Any failure in the cleanup is only a warning, because the customer code
                        // is already stored.
                        lTraceContext.TraceError(lExc, System.Diagnostics.TraceEventType.Warning);
                    }


                    return true;
                }
                return false;
            }
        }
    }
}
