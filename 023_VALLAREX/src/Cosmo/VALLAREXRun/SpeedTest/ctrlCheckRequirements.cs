/*
 * Runs a set of pre-installation checks on the client machine and against a remote server, stores
 * each outcome in a shared static dictionary keyed by CheckType, and turns the failures into a
 * user message. The button handler validates the server and port fields, then calls the
 * parameterless GestioneRequisitiDS, which copies them into the static _server/_port and calls the
 * three-argument overload. That overload resets the dictionary and runs local file, registry,
 * AppDomain and process checks. It then calls the server over .NET Remoting, merges the server's
 * own results, and probes a remote conversion call on a worker thread with retries. Results are
 * shown in frmCheckList and returned as a message that is empty when every check passed; because
 * the fields are static, all instances and callers share the same server, port and results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using VALLAREX.Cosmo.Interop;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace VALLAREX.Cosmo.VALLAREXRun.SpeedTest
{
    public partial class ctrlCheckRequirements : UserControl
    {
        /// <summary>
        /// Shared by all instances: set by either constructor and overwritten from the text boxes
        /// by the parameterless GestioneRequisitiDS; used in trace lines and failure messages,
        /// while the endpoint itself is built from the host and port arguments.
        /// </summary>
        public static string _server = String.Empty;
        public static string _port = String.Empty;
        /// <summary>
        /// Static result table rebuilt on every GestioneRequisitiDS run and handed by reference to
        /// frmCheckList, so each run replaces the entries seen by anyone holding it.
        /// </summary>
        public static Dictionary<CheckType, CheckRequirementsElement> CheckRequirementsList = new Dictionary<CheckType, CheckRequirementsElement>();

        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the designer added container-owned components; the
            // child controls are disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stores the given server and port into the static fields without reading configuration;
        /// the text boxes keep their designer values.
        /// </summary>
        public ctrlCheckRequirements(string server, string port)
        {
            InitializeComponent();
            ctrlCheckRequirements._server = server;
            ctrlCheckRequirements._port = port;
        }

        public ctrlCheckRequirements()
        {
            InitializeComponent();
            // Reads the host from the client remoting configuration, falling back to "localhost"
            // when the parameter is missing; the value lands in the static field by ref.
            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "Remoting", "wcfhost", "localhost", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ctrlCheckRequirements._server);
            // Same lookup for the port, default "9999"; neither value is copied into the text
            // boxes here.
            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "Remoting", "wcfport", "9999", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ctrlCheckRequirements._port);
        }

        /// <summary>
        /// Entry point used by the button: takes whatever is in the two text boxes, stores it in
        /// the static fields and always shows the result dialog by passing true.
        /// </summary>
        public string GestioneRequisitiDS()
        {
            _server = textBox_ServerName.Text;
            _port = textBox_Port.Text;
            return GestioneRequisitiDS(_server, _port, true);
        }
        ///<summary>
        /// Gestione Requisiti su DS
        ///</summary>
        public string GestioneRequisitiDS(string host, string port, bool showcl)
        {
            // Empty means no check failed; any failure turns it into the full message built at the
            // end.
            string retval = string.Empty;
            // Captured before any work and passed to TryCallThread, where a null value triggers
            // unregistering the tcp channel before the conversion probe.
            System.Runtime.Remoting.Channels.IChannel ch = ChannelServices.GetChannel("tcp");

            // Clearing first is required because Add throws on a duplicate key, so a second run on
            // the same static table would fail without it.
            CheckRequirementsList.Clear();

            CheckRequirementsList.Add(CheckType.Connect, new CheckRequirementsElement());
            CheckRequirementsList.Add(CheckType.AccessPath, new CheckRequirementsElement());
            CheckRequirementsList.Add(CheckType.Registry, new CheckRequirementsElement());
            CheckRequirementsList.Add(CheckType.Antivirus, new CheckRequirementsElement());
            CheckRequirementsList.Add(CheckType.Soldebex, new CheckRequirementsElement());
            // The presence of this marker file on the C: root leaves RemoteMK out of the table, so
            // the conversion probe below is skipped and no RemoteMK message can appear; server
            // results for that key are ignored too, since the merge only touches keys present
            // here.
            if (!File.Exists(@"c:\nomakeconv.cfg"))
            {
                CheckRequirementsList.Add(CheckType.RemoteMK, new CheckRequirementsElement());
                CheckRequirementsList[CheckType.RemoteMK]._checkDescrizione = "Controllo funzionalità MakeConversion da remoto";
            }
            // Config, Internet, Server and SendingFile are never tested locally; their outcome
            // comes only from the server reply merged below.
            CheckRequirementsList.Add(CheckType.Config, new CheckRequirementsElement());
            CheckRequirementsList.Add(CheckType.Internet, new CheckRequirementsElement());
            CheckRequirementsList.Add(CheckType.Server, new CheckRequirementsElement());
            CheckRequirementsList.Add(CheckType.SendingFile, new CheckRequirementsElement());

            CheckRequirementsList[CheckType.Connect]._checkDescrizione = "Controllo Accesso al Server";
            CheckRequirementsList[CheckType.AccessPath]._checkDescrizione = "Controllo Accesso Percorsi sul client";
            CheckRequirementsList[CheckType.Registry]._checkDescrizione = "Controllo Accesso Registro di Windows";
            CheckRequirementsList[CheckType.Antivirus]._checkDescrizione = "Controllo blocco antivirus";
            CheckRequirementsList[CheckType.Soldebex]._checkDescrizione = "Controllo processi Soldebex";
            CheckRequirementsList[CheckType.Config]._checkDescrizione = "Verificato file di configurazione";
            CheckRequirementsList[CheckType.Internet]._checkDescrizione = "Verificata connessione internet";
            CheckRequirementsList[CheckType.SendingFile]._checkDescrizione = "Controllo Ricezione Dati dal server";
            CheckRequirementsList[CheckType.Server]._checkDescrizione = "Controllo Accesso Percorsi sul server";

            frmCheckList objCheckList;
            using (VALLAREX.Utils.Trace.TraceContext objTrace = new VALLAREX.Utils.Trace.TraceContext())
            {
                // The wait form stays up across all checks, including retry sleeps that add up to
                // 75 seconds, and is removed before the message is built.
                global::VALLAREX.Utils.Windows.Forms.CWaitForm.displayWaitFormBouncing("Verifica requisiti in corso al server " + _server, "Attendere prego..", VALLAREX.Utils.Windows.Forms.waitFormStyle.Gear, VALLAREX.Utils.Windows.Forms.VALLAREXFormStartPosition.DownRight);

                string endpointname = "tcp://" + host + ":" + port + @"/" + "ENDPOINT11";
                string productclient = "client";
                string productserver = "server";
                // Tracks the path under test so the catch blocks can report which directory or
                // file failed.
                string pathpermission = string.Empty;
                //Temp
                string pathcheck1 = VALLAREX.Configuration.WSIOTempManager.GetRootTempPath();
                // Download folder under the temp root; it is also where the server's test package
                // is unzipped later, and its subfolders get deleted after a successful check.
                string pathcheck4 = global::VALLAREX.Utils.Env.PreparePath(VALLAREX.Configuration.WSIOTempManager.GetRootTempPath(), @"wsio\downloadtempfiles");
                //VALLAREXCosimi
                string pathcheck2 = global::VALLAREX.Utils.Env.PreparePath(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), "VALLAREXCosimi");
                //VALLAREXCosimi Bpoint/Client/Bin
                string pathcheck3 = global::VALLAREX.Utils.Env.PreparePath(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), @"VALLAREXCosimi\Bpoint\client\bin");

                #region client path permission check

                if (CheckRequirementsList.ContainsKey(CheckType.AccessPath))
                {
                    // Check del permessi su wkicosimi.
                    try
                    {
                        // Each path must exist, accept full control, expose its ACL and allow a
                        // file to be created, renamed and deleted; the first exception stops the
                        // loop and fails the check for that path.
                        List<string> lPaths = new List<string>();
                        lPaths.Add(pathcheck1);
                        lPaths.Add(pathcheck2);
                        lPaths.Add(pathcheck3);
                        lPaths.Add(pathcheck4);
                        foreach (string s in lPaths)
                        {
                            pathpermission = s;
                            if (!Directory.Exists(s))
                            {
                                Directory.CreateDirectory(s);
                            }
                            // GetAccessControl runs after full control is granted; either call
                            // throwing sends control to the catch with pathpermission naming this
                            // folder.
                            global::VALLAREX.Utils.Env.SetFullControl(s);
                            Directory.GetAccessControl(s);
                            objTrace.TraceMessage("GestioneRequisitiDS-Permessi sul path=" + s);

                            // test di scrittura di un file ed eliminazione.
                            string file = global::VALLAREX.Utils.Env.PreparePath(s, "testfileclient.txt");
                            // If a leftover test file already exists, the write, rename and delete
                            // test is skipped for this folder and the folder counts as passing.
                            if (!File.Exists(file))
                            {
                                File.Create(file).Close();
                                objTrace.TraceMessage("GestioneRequisitiDS-file di test creato=" + file);
                                //cambiare estensione e provare delete
                                string m_file = Path.GetExtension(file);
                                // Replace acts on the whole path string, turning for example
                                // "...\Temp\testfileclient.txt" into
                                // "...\Temp\testfileclient.exe"; the folder must then allow a file
                                // with an executable extension to be renamed into place and
                                // removed.
                                string n_file = file.Replace(m_file, ".exe");
                                File.Move(file, n_file);
                                file = n_file;
                                objTrace.TraceMessage("GestioneRequisitiDS-file di test rinominato=" + file);
                                File.Delete(file);
                                objTrace.TraceMessage("GestioneRequisitiDS-cancellazione=" + file);
                            }
                        }
                        // Set only after all four folders pass; the system folder test below can
                        // still turn it to false.
                        CheckRequirementsList[CheckType.AccessPath]._checkResult = true;
                    }
                    catch (Exception clientside)
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-clientside=" + clientside);
                        CheckRequirementsList[CheckType.AccessPath]._checkDS = pathpermission;
                        CheckRequirementsList[CheckType.AccessPath]._checkSide = productclient;
                        CheckRequirementsList[CheckType.AccessPath]._checkException = clientside.Message;
                        CheckRequirementsList[CheckType.AccessPath]._checkMessage = pathpermission;
                        CheckRequirementsList[CheckType.AccessPath]._checkResult = false;
                    }

                    // Check del permessi su winfows/system32.
                    try
                    {
                        // Second access test on the Windows system folder; it runs even when the
                        // folder test failed and only ever sets false, so an earlier failure is
                        // kept, but its own failure overwrites the reported path with the system
                        // file.
                        string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                        string file = global::VALLAREX.Utils.Env.PreparePath(s, "testfileclient.txt");
                        pathpermission = file;
                        File.Create(file).Close();
                        objTrace.TraceMessage("GestioneRequisitiDS-creato file su system32=" + file);
                        File.Delete(file);
                        objTrace.TraceMessage("GestioneRequisitiDS-cancellazione=" + file);
                    }
                    catch (Exception ex)
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-system32=" + ex);
                        CheckRequirementsList[CheckType.AccessPath]._checkDS = pathpermission;
                        CheckRequirementsList[CheckType.AccessPath]._checkSide = productclient;
                        CheckRequirementsList[CheckType.AccessPath]._checkException = ex.Message;
                        CheckRequirementsList[CheckType.AccessPath]._checkMessage = pathpermission;
                        CheckRequirementsList[CheckType.AccessPath]._checkResult = false;
                    }
                }
                #endregion

                if (CheckRequirementsList.ContainsKey(CheckType.Registry))
                {
                    try
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-chiave di registro");
                        // Opens the machine-wide Run key for writing; lacking rights makes
                        // OpenSubKey throw, which marks the check failed. When the key does not
                        // exist rk is null and the check still passes.
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                        if (rk != null)
                        {
                            // Writes and immediately removes a dummy value to prove write access
                            // without leaving anything behind.
                            rk.SetValue("MyApp", "MyValue");
                            rk.DeleteValue("MyApp");
                            rk.Close();
                        }

                        CheckRequirementsList[CheckType.Registry]._checkResult = true;
                    }
                    catch (Exception ex)
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-chiavediregistro=" + ex);
                        // No exception text is stored for this check; the message built later is
                        // fixed text.
                        CheckRequirementsList[CheckType.Registry]._checkDS = "";
                        CheckRequirementsList[CheckType.Registry]._checkSide = productclient;
                        CheckRequirementsList[CheckType.Registry]._checkResult = false;
                    }
                }

                if (CheckRequirementsList.ContainsKey(CheckType.Antivirus))
                {
                    try
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-bloccoantivirus");
                        // Loads the utilities assembly into a separate shadow-copied AppDomain and
                        // tries to execute it; the outcome is judged by the exception type alone.
                        string testassembly = "vallarex.utils.dll";
                        AppDomainSetup domainSetup = new AppDomainSetup();
                        domainSetup.ApplicationName = testassembly;
                        string basepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        domainSetup.ConfigurationFile = Path.Combine(basepath, testassembly);
                        // AppDomainSetup takes the string "true" here, so assembly files are
                        // copied to a cache before loading.
                        domainSetup.ShadowCopyFiles = "true";
                        AppDomain testDomain = AppDomain.CreateDomain(testassembly, null, domainSetup);
                        testDomain.ExecuteAssemblyByName(testassembly, null, new string[0]);
                        CheckRequirementsList[CheckType.Antivirus]._checkResult = true;
                    }
                    catch (SerializationException sex)
                    {
                        // A SerializationException is the only case treated as a failure, recorded
                        // against the client install folder pathcheck2.
                        objTrace.TraceMessage("GestioneRequisitiDS-bloccoantivirus=" + sex);
                        CheckRequirementsList[CheckType.Antivirus]._checkDS = pathcheck2;
                        CheckRequirementsList[CheckType.Antivirus]._checkSide = productclient;
                        CheckRequirementsList[CheckType.Antivirus]._checkException = sex.Message;
                        CheckRequirementsList[CheckType.Antivirus]._checkResult = false;
                    }
                    catch (Exception ex)
                    {
                        // Any other exception still counts as passing; a FileNotFoundException is
                        // not even traced.
                        CheckRequirementsList[CheckType.Antivirus]._checkResult = true;
                        if (ex.GetType().FullName != "System.IO.FileNotFoundException")
                        {
                            objTrace.TraceMessage("GestioneRequisitiDS-bloccoantivirus non bloccante=" + ex);
                        }
                    }
                }

                if (CheckRequirementsList.ContainsKey(CheckType.Soldebex))
                {
                    // Fails when any process named "soldebex" is running on this machine;
                    // GetProcessesByName matches the name without the .exe extension.
                    if (Process.GetProcessesByName("soldebex").Length > 0)
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-soldebex rilevati in esecuzione");
                        CheckRequirementsList[CheckType.Soldebex]._checkDS = "soldebex.exe";
                        CheckRequirementsList[CheckType.Soldebex]._checkSide = productclient;
                        CheckRequirementsList[CheckType.Soldebex]._checkResult = false;
                    }
                    else
                    {
                        CheckRequirementsList[CheckType.Soldebex]._checkResult = true;
                    }
                }

                try
                {
                    objTrace.TraceMessage("GestioneRequisitiDS-endpoint=" + endpointname);

                    // Connect only builds a proxy for the endpoint; no network traffic happens
                    // until the first method call.
                    ISystemServices system =
                        (ISystemServices)RemotingServices.Connect(
                        typeof(ISystemServices),
                        endpointname
                        );

                    try
                    {
                        objTrace.TraceMessage("Trying remote call with values server=" + _server + " port=" + _port);
                        // First real round trip; its return value is ignored, and only success or
                        // failure of the call decides the Connect check. A failure here does not
                        // stop the server-side requirement call below.
                        system.GetManifestIntegrationName();
                        CheckRequirementsList[CheckType.Connect]._checkResult = true;
                    }
                    catch (Exception ex)
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-serverside=" + ex);
                        CheckRequirementsList[CheckType.Connect]._checkSide = productserver;
                        CheckRequirementsList[CheckType.Connect]._checkException = ex.Message;
                        CheckRequirementsList[CheckType.Connect]._checkResult = false;
                    }
                    //effettua chiamata sul server per eseguire la verifica controllo rechirementlist.
                    objTrace.TraceMessage("GestioneRequisitiDS-RequirementCheckDS");
                    system.RequirementCheckDS();
                    // The reply carries the server's own CheckRequirementsList and a zipped
                    // Content payload used by the SendingFile test.
                    DownLoadToClientForTest lDownload = system.RequirementCheckDS();
                    foreach (CheckType ct in lDownload.CheckRequirementsList.Keys)
                    {
                        // Only keys already in the local table are copied, so a RemoteMK entry
                        // from the server is dropped when the marker file removed it locally, and
                        // the server also overwrites results of local checks it reports.
                        if (CheckRequirementsList.ContainsKey(ct))
                        {
                            CheckRequirementsElement remoteElement = (CheckRequirementsElement)lDownload.CheckRequirementsList[ct];
                            CheckRequirementsList[ct]._checkDS = remoteElement._checkDS;
                            CheckRequirementsList[ct]._checkException = remoteElement._checkException;
                            CheckRequirementsList[ct]._checkMessage = remoteElement._checkMessage;
                            CheckRequirementsList[ct]._checkResult = remoteElement._checkResult;
                            CheckRequirementsList[ct]._checkSide = remoteElement._checkSide;

                            // Gestione delle risposte
                            if (ct == CheckType.SendingFile && CheckRequirementsList[CheckType.SendingFile]._checkResult)
                            {
                                try
                                {
                                    // Unzips into the download folder; the two expected files must
                                    // then exist for the round trip to be confirmed.
                                    VALLAREX.Utils.CUnzip.UnZipStream(new MemoryStream(lDownload.Content), pathcheck4);

                                    string testFilePath = global::VALLAREX.Utils.Env.PreparePath(pathcheck4, @"tempterm\testfile.exe");
                                    string obsoletiver = global::VALLAREX.Utils.Env.PreparePath(pathcheck4, @"com\bpoint\bin\cpy\client\obsoleti_client.xml");
                                    // When either file is missing after unzipping, nothing here
                                    // changes the result, so the server's true value stands.
                                    if (File.Exists(testFilePath) && File.Exists(obsoletiver))
                                    {
                                        File.Delete(testFilePath);
                                        File.Delete(obsoletiver);
                                        //rimuovere path generati
                                        if (Directory.Exists(pathcheck4))
                                        {
                                            // Deletes every subfolder created by the unzip; a
                                            // folder that cannot be removed is only traced as a
                                            // warning and does not fail the check.
                                            string[] paths = Directory.GetDirectories(pathcheck4);
                                            foreach (string p in paths)
                                            {
                                                try
                                                {
                                                    Directory.Delete(p, true);
                                                }
                                                catch (Exception ex)
                                                {
                                                    objTrace.TraceError(ex, TraceEventType.Warning);
                                                }
                                            }
                                        }

                                        objTrace.TraceMessage("GestioneRequisitiDS-file ricevuto e cancellato=" + testFilePath);

                                        CheckRequirementsList[CheckType.SendingFile]._checkResult = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any error while unpacking or deleting marks SendingFile
                                    // failed on the client side, with host:port as the detail
                                    // shown in the message.
                                    CheckRequirementsList[CheckType.SendingFile]._checkDS = host + ":" + port;
                                    CheckRequirementsList[CheckType.SendingFile]._checkSide = productclient;
                                    CheckRequirementsList[CheckType.SendingFile]._checkResult = false;
                                    CheckRequirementsList[CheckType.SendingFile]._checkException = ex.Message;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // exception super
                    objTrace.TraceMessage("GestioneRequisitiDS-serverside=" + ex);
                    // Reached when the proxy, the requirement call or the merge throws; only
                    // Connect is marked failed, and the other server-fed entries keep whatever
                    // they held.
                    CheckRequirementsList[CheckType.Connect]._checkDS = host + ":" + port;
                    CheckRequirementsList[CheckType.Connect]._checkSide = productserver;
                    CheckRequirementsList[CheckType.Connect]._checkResult = false;
                    CheckRequirementsList[CheckType.Connect]._checkException = ex.Message;
                }

                if (CheckRequirementsList.ContainsKey(CheckType.RemoteMK))
                {
                    // TryCallThread returns 1 when the probe finished within 5 seconds without
                    // error, 2 when it reported an exception, and 0 when it was still running or
                    // setup failed.
                    int i = TryCallThread(ch, host, port);

                    objTrace.TraceMessage("GestioneRequisitiDS-TryCallThread ret1=" + i.ToString());
                    // Only result 2 triggers a retry, with waits of 15, 25 and 35 seconds; for
                    // example results 2, 2, 1 pass after 40 seconds of waiting, while a 0 at any
                    // step ends the retries and fails the check.
                    if (i == 2)
                    {
                        System.Threading.Thread.Sleep(15000);
                        // secondo tentativo
                        objTrace.TraceMessage("GestioneRequisitiDS-TryCallThread secondo tentativo");
                        i = TryCallThread(ch, host, port);
                        objTrace.TraceMessage("GestioneRequisitiDS-TryCallThread ret2=" + i.ToString());
                        if (i == 2)
                        {
                            System.Threading.Thread.Sleep(25000);
                            // terzo tentativo
                            objTrace.TraceMessage("GestioneRequisitiDS-TryCallThread terzo tentativo");
                            i = TryCallThread(ch, host, port);
                            objTrace.TraceMessage("GestioneRequisitiDS-TryCallThread ret3=" + i.ToString());
                            if (i == 2)
                            {
                                System.Threading.Thread.Sleep(35000);
                                // quarto tentativo
                                objTrace.TraceMessage("GestioneRequisitiDS-TryCallThread quarto tentativo");
                                i = TryCallThread(ch, host, port);
                                objTrace.TraceMessage("GestioneRequisitiDS-TryCallThread ret4=" + i.ToString());
                            }
                        }
                    }
                    // Only a final 1 passes; 0 and 2 both fail.
                    if (i == 1)
                    {
                        CheckRequirementsList[CheckType.RemoteMK]._checkResult = true;
                    }
                    else
                    {
                        CheckRequirementsList[CheckType.RemoteMK]._checkResult = false;
                    }
                    CheckRequirementsList[CheckType.RemoteMK]._checkSide = productserver;
                }
                global::VALLAREX.Utils.Windows.Forms.CWaitForm.removeWaitForm();

                #region build response message string

                 // Header prepended only when at least one failure line was collected; {0} is the
                 // product name from configuration.
                 string pText = string.Format("Gentile Cliente\n\nil sistema ha rilevato la mancata disponibilità di uno o più requisiti di sistema, necessari per il completamento dell’installazione di {0}:\n",
                         Cosmo.Runtime.ConfigManager.ProductName);

                string pSuffix = string.Format("\n\nSi consiglia di verificare con l’Amministratore di Sistema quanto indicato, valutando il setting eventuale sia dell’Antivirus che del Firewall lato {0}.",
                        productclient);

                // One line per failed check, in the dictionary's enumeration order; a check type
                // without a case here adds nothing even if it failed.
                foreach (CheckType chk in CheckRequirementsList.Keys)
                {
                    if (!CheckRequirementsList[chk]._checkResult)
                    {
                        switch (chk)
                        {
                            case CheckType.Config:
                                retval = retval + "\n" + string.Format("> Accesso in lettura al file di configurazione {0} non consentito lato server",
                                    CheckRequirementsList[chk]._checkDS) + "\n";
                                break;
                            case CheckType.Internet:
                                // The server detail from _checkDS is followed by a fixed site hint
                                // inside the same format argument.
                                retval = retval + "\n" + string.Format("> Accesso alla rete internet non consentito sul server {0}", 
                                    CheckRequirementsList[chk]._checkDS + @". Verificare l'accesso al sito http://files.example/SharedWebFile/") + "\n";
                                break;
                            case CheckType.AccessPath:
                                retval = retval + "\n" + string.Format("> Accesso in lettura/scrittura alla directory {0} non consentito lato {1}",
                                    CheckRequirementsList[chk]._checkDS, CheckRequirementsList[chk]._checkSide) + "\n";
                                break;
                            case CheckType.SendingFile:
                                retval = retval + "\n" + string.Format("> Comunicazione non consentita sulla porta IP {0} tra client e server",
                                    CheckRequirementsList[chk]._checkDS) + "\n";
                                break;
                            case CheckType.Server:
                                retval = retval + "\n" + string.Format("> Errore in ricezione dal server. Verificare {0} ",
                                    CheckRequirementsList[chk]._checkDS) + "\n";
                                break;
                            case CheckType.Registry:
                                retval = retval + "\n" + string.Format("> Impossibile accedere alle chiavi di registro. Verificare i diritti di amministrazione.", 
                                    CheckRequirementsList[chk]._checkDS) + "\n";
                                break;
                            case CheckType.Connect:
                                // Uses the static _server rather than the host argument, so a
                                // direct three-argument call with a different host reports the
                                // stored server name.
                                retval = retval + "\n" + string.Format("> Impossibile connettersi con il server {0}. Verificare lo stato del servizio di {1}", _server, Cosmo.Runtime.ConfigManager.ProductName) + "\n";
                                break;
                            case CheckType.RemoteMK:
                                retval = retval + "\n" + string.Format("> Impossibile chiamare servizio di MakeConvertions. Verificare la configurazione di eventuali antivirus sul server {0}", _server) + "\n";
                                break;
                            case CheckType.Antivirus:
                                retval = retval + "\n" + string.Format("> Impossibile allocare uno o più componenti necessari a Direzione Studio. Verificare la configurazione di eventuali antivirus sul server {0}", _server) + "\n";
                                break;
                            case CheckType.Soldebex:
                                retval = retval + "\n" + string.Format("> Impossibile proseguire in presenza di uno o più finestre di B.Point SP attive. Verificare la presenza di altri eventuali processi {0} in esecuzione", CheckRequirementsList[chk]._checkDS) + "\n";
                                break;
                        }
                    }
                }

                // An all-pass run returns string.Empty, which callers can test for success.
                if (retval != string.Empty)
                {
                    retval = pText + retval + pSuffix;
                }
                #endregion
            }
            // The dialog is always shown when showcl is true, and also for a silent run that found
            // failures; it receives the same static table by reference.
            if (showcl || retval != string.Empty)
            {
                objCheckList = new frmCheckList();
                objCheckList.CheckRequirementsList = CheckRequirementsList;
                objCheckList.Server = _server;
                // Runs before ShowDialog, after the table and server name are assigned just above.
                objCheckList.GestioneCheckList();
                objCheckList.ShowDialog();
            }
            return retval;
        }

        /// <summary>
        /// Runs the conversion probe on a worker thread with a 5-second limit so a hung remote call
        /// cannot block the check indefinitely.
        /// </summary>
        private int TryCallThread(System.Runtime.Remoting.Channels.IChannel lIChannel, string host, string port)
        {
            using (VALLAREX.Utils.Trace.TraceContext objTrace = new VALLAREX.Utils.Trace.TraceContext())
            {
                int ret = 0;
                Stopwatch sWatcher = null;
                Thread thr = null;
                string mkout = string.Empty;
                try
                {
                    objTrace.TraceMessage("GestioneRequisitiDS-trycallremotemk");
                    // When the caller found no tcp channel at the start, any tcp channel
                    // registered since then is removed before the probe.
                    if (lIChannel == null)
                    {
                        System.Runtime.Remoting.Channels.IChannel ch = System.Runtime.Remoting.Channels.ChannelServices.GetChannel("tcp");
                        if (ch != null)
                        {
                            System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(ch);
                        }
                    }
                    sWatcher = new System.Diagnostics.Stopwatch();

                    ThreadStart mainwt = () =>
                    {
                        // The lambda writes mkout, which the finally block reads after Join; it
                        // stays empty when the probe succeeds or is still running.
                        TryCallRemoteMk(host, port, out mkout);
                    };
                    thr = new Thread(mainwt);
                    sWatcher.Start();
                    thr.Start();

                    // Join returns false after 5000 ms while the thread is still running; the
                    // timeout is only traced here, and the IsAlive test below decides the result.
                    if (!thr.Join(5000))
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-threadremotemk time passed");
                    }
                    objTrace.TraceMessage("GestioneRequisitiDS-ThreadState=" + thr.ThreadState);
                    // A finished thread gives 1 even if it failed, because the finally block then
                    // overrides it with 2 when mkout holds an exception.
                    if (thr.IsAlive)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 1;
                    }
                }
                catch (Exception ex)
                {
                    objTrace.TraceMessage("GestioneRequisitiDS-threadremotemk ex=" + ex);
                }
                finally
                {                    
                    if(mkout != string.Empty)
                    {
                        objTrace.TraceMessage("GestioneRequisitiDS-threadremotemk mkout=" + mkout);
                        // An error text from the probe always wins, so a probe that threw is
                        // reported as 2 and can be retried by the caller.
                        ret = 2;
                    }
                    // A thread still running after the wait is aborted; a finished one is left
                    // alone.
                    if (ret != 1 && thr.IsAlive)
                    {
                        thr.Abort();
                    }
                    sWatcher.Stop();
                    thr = null;
                    sWatcher = null;
                }
                return ret;
            }
        }

        /// <summary>
        /// Issues a fake conversion request (FAKECALL=TRUE, no visible control) to the given host
        /// and port; mkex is empty on success or holds the full exception text, which TryCallThread
        /// uses to choose result 2.
        /// </summary>
        private void TryCallRemoteMk(string host, string port, out string mkex)
        {
            using (VALLAREX.Utils.Trace.TraceContext objTrace = new VALLAREX.Utils.Trace.TraceContext())
            {
                try
                {
                    VALLAREX.StartDSNet.Shared.Vallarex.CosmoRun.runMakeConv objRunMk = new VALLAREX.StartDSNet.Shared.Vallarex.CosmoRun.runMakeConv();
                    objRunMk.addParams = @"FAKECALL=TRUE";
                    objRunMk.visControl = false;
                    objRunMk.application = 1;
                    objRunMk.server = host;
                    objRunMk.port = port;
                    objRunMk.Run();
                    mkex = string.Empty;
                }
                catch (Exception ex)
                {
                    mkex = ex.ToString();
                    objTrace.TraceMessage("GestioneRequisitiDS-trycallremotemk=" + ex.ToString());
                }
            }
        }

        private void cmdRequirements_Click(object sender, EventArgs e)
        {
            using (VALLAREX.Utils.Trace.TraceContext objTrace = new VALLAREX.Utils.Trace.TraceContext())
            {
                // Each missing or invalid field shows a warning and returns without running any
                // check.
                if (String.IsNullOrEmpty(textBox_ServerName.Text))
                {
                    MessageBox.Show("Valorizzare il nome del server", "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (String.IsNullOrEmpty(textBox_Port.Text))
                {
                    MessageBox.Show("Valorizzare il valore della porta", "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                int o;
                // Port must parse as an int; no range is enforced here, so for example "70000"
                // passes this test.
                if (!int.TryParse(textBox_Port.Text, out o))
                {
                    MessageBox.Show("Il valore della porta deve essere un numero", "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The returned message is discarded here, since the result dialog already shows
                // the outcome.
                GestioneRequisitiDS();
            }
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            string demoUrl = string.Empty;
            // The video address comes from client settings, with a built-in default; Process.Start
            // passes it to the shell, which opens it with the registered handler.
            Configuration.VALLAREXConfigStorage.GetParameter(Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "Settings", "rollingdemourlsetup", "http://files.example/sharedwebfile/video/Installazione.mp4", Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref demoUrl);
            System.Diagnostics.Process.Start(demoUrl);
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            string demoUrl = string.Empty;
            // Same as the installation video, but reads the firewall video setting.
            Configuration.VALLAREXConfigStorage.GetParameter(Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "Settings", "rollingdemourlfirewall", "http://files.example/sharedwebfile/video/Configurazione_firewall.mp4", Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref demoUrl);
            System.Diagnostics.Process.Start(demoUrl);
        }
    }
}
