/*
 * Brings the client installation up to date at startup. It aborts if the server reports an update
 * in progress. Otherwise it asks the download service whether the DS component image and, for one
 * product behaviour, the SP component image need refreshing; when they do, it copies them into the
 * execution folders, registers COM components and finalizes each image. A leftover subdirectory in
 * an image root marks an unfinished copy, so that image counts as stale until
 * pfFlagAllFilesHaveBennSuccessfullyCopied deletes the subdirectories and promotes
 * manifest.xml.new. Afterwards it runs the Visual C++ and ReportViewer setups whose configuration
 * flags are not "NO"; each setup writes "NO" once it succeeds or is found unnecessary. Update is
 * the entry point, the static tracer and lazily created ISystemServices proxy are shared, and a
 * finally step copies the running assembly into the start folder when it runs from the temporary
 * update location.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using VALLAREX.Utils;
using VALLAREX.Utils.Computer;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.VALLAREXRun;
using VALLAREX.Cosmo.Components;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Configuration;
using Microsoft.Win32;
using VALLAREX.Utils.Windows;
using VALLAREX.Utils.Windows.Forms;
using System.ServiceModel.Security;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Net.Security;
using System.Runtime.CompilerServices;
using VALLAREX.Utils.Pdl;
using System.Reflection;
using VALLAREX.Utils.Windows.Win32;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Exceptions;

namespace VALLAREX.StartDSNet
{
    internal static class UpdateProduct
    {
        private const string MSG_NOADMIN = @"Per il corretto funzionamento il sistema richiede 
                                       l'aggiornamento di alcuni componenti.\nL'utente corrente non dispone 
                                       dei privilegi necessari per effettuare tale operazione, impossibile proseguire.";

        /// <summary>
        /// Set once by the static constructor from the admin-or-elevatable check.
        /// </summary>
        private static bool m_isadminuser = false;
        /// <summary>
        /// Shared tracer used by Update, UpdateStartDSIFRequired and the install methods; the other
        /// methods open their own TraceContext in a using block.
        /// </summary>
        private static TraceContext tracer = null;

        /// <summary>
        /// Runs once before the class is first used: it records whether the user is, or could
        /// become by elevation, an administrator, and creates the shared tracer.
        /// </summary>
        static UpdateProduct()
        {
            m_isadminuser = Utils.IsWindowsAdminOrCouldBeWindowsAdminIfElevated();

            if (tracer == null)
            {
                tracer = new TraceContext();
            }
        }

        internal const string WKIRUN_FILENAME = "wkirun";
        internal const string ASSEMBLYLAUNCHER_FILENAME = "vallarex.assemblylauncher";
        internal const string BPOINT_FILENAME = "bpoint";
        private const string FILE_AMBIENTE = "ambver" ;
        private const string FILE_AMBIENTE_DS = "bpambver" ;

        /// <summary>
        /// Cached proxy, null until the property below first creates it through DynaCaller.Invoke.
        /// After that, the same instance serves both the server-update check and the file-cleanup
        /// call.
        /// </summary>
        private static ISystemServices ms_ISystemServices = null;

        private static ISystemServices ISystemServices
        {
            get
            {
                if (ms_ISystemServices == null)
                {
                    ms_ISystemServices = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));
                }
                return ms_ISystemServices;
            }
        }

        //------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Update()
        {
            // Shows the wait text before any work, so every later step runs with the wait form
            // visible. The try/finally guarantees the self-copy step even when an earlier step
            // throws, for example when the server-update check aborts.
            VALLAREX.Utils.Windows.Forms.CWaitForm.displayDynamicMessage("Esecuzione aggiornamento componenti");
            try
            {
                PerformanceTimer.StartClock("UpdateProd");

               

                    // Ensures the wsio subfolders exist first; because this runs before the server
                    // check, they are created even when the update is then aborted.
                    CreaWsioTemp_wsio();

                    // Attendo completamento aggiornamento da parte del server
                    pfControllaAinCorso();


                    VALLAREX.Utils.Windows.Forms.CWaitForm.displayDynamicMessage("Controllo se sono da eseguire dei setup");
                    {
                        string l_value ="";
                        // Each flag starts at 1 and becomes 0 whenever the stored value is
                        // anything but "NO", and runRequiredSetups later receives the negation. So
                        // a value of "" gives 0 and the setup runs, while "NO" keeps 1 and the
                        // setup is skipped.
                        int lRunSetup1 = 1; // default
                        VALLAREXConfigStorage.GetParameter("System", "General", "VcRedistSp1", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref l_value);
                        tracer.TraceMessage ("System/General/VcRedistSp1/default="+l_value);
                        if (l_value != "NO")
                        {
                            lRunSetup1 = 0;
                        }

                        // Same rule for the ReportViewer 2005 flag, which InstallReportViewerSp1
                        // sets to "NO" once that setup is done or found unnecessary.
                        int lRunSetup2 = 1; // default
                        VALLAREXConfigStorage.GetParameter("System", "General", "ReportViewrSp1", "default", "",  VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref l_value);
                        tracer.TraceMessage ("System/General/ReportViewrSp1/default="+l_value);
                        if (l_value != "NO")
                        {
                            lRunSetup2 = 0;
                        }

                        // Same rule for the ReportViewer 2010 flag, stored under its own parameter
                        // name.
                        int lRunSetup3 = 1; // default
                        VALLAREXConfigStorage.GetParameter("System", "General", "ReportViewrSp1_10", "default", "",  VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref l_value);
                        tracer.TraceMessage ("System/General/ReportViewrSp1_10/default="+l_value);
                        if (l_value != "NO")
                        {
                            lRunSetup3 = 0;
                        }

                        DownloadForClientOutome l_DSCopy;
                        DownloadForClientOutome l_SPCopy;
                        // First pass: it sets the request's check-only flag and asks for the
                        // plugin refresh. Its two outcomes decide whether the heavier branch below
                        // is entered at all.
                        pfDownloadDSAndSPComponentsToClienSrvImage(out l_DSCopy, out l_SPCopy,true,true);


                        // Al termine del check verifico che siano già disponibili tutti i componenti.
                        bool lRitornaSubito = false;
                        bool l_flagDSok=false;
                        bool l_flagSPok=false;
                   
                          
                        // Each flag is true only when the outcome is not Required and the image
                        // root holds no leftover subdirectory, so a NotAppicable SP outcome counts
                        // as up to date.
                        l_flagDSok = IsDSUPToDate(l_DSCopy);                        
                        l_flagSPok = IsSPUPToDate(l_SPCopy);
                            
                       
                                          

                        // Any stale image enters this branch. When both images are current,
                        // lRitornaSubito stays false and only the final steps below run.
                        if ((!l_flagDSok) || (!l_flagSPok))
                        {
                            // The lock is attempted before anything is downloaded again or copied
                            // into the client folders.
                            UpdatePDLLockManager.TryAcquireLock();

                            // scrivo anche ambiente
                            Utils.WriteLogAmbiente();

                            // Second pass: it clears the check-only flag and skips the plugin
                            // refresh already done in the first pass. Its outcomes overwrite the
                            // first ones and drive the copies below.
                            pfDownloadDSAndSPComponentsToClienSrvImage(out l_DSCopy, out l_SPCopy, false, false);

                            // In this branch the timer stops here, so the measured span covers
                            // checks and downloads but not the copies.
                            PerformanceTimer.StopClock("UpdateProd");

                            // If another session is in place, return
                            Utils.CheckOtherSessionsActive(out lRitornaSubito);
                            // When another session is found, the copies and all final steps are
                            // skipped; only the finally block still runs.
                            if (!lRitornaSubito)
                            {
                                // A Required DS outcome sets the client setting
                                // Deactivate43Scaling to "true" before the DS files are copied.
                                if (l_DSCopy == DownloadForClientOutome.Required)
                                {
                                    tracer.TraceMessage("Scrittura per rendering WSIO.");
                                    VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Settings", "Deactivate43Scaling", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "true");
                                }

                                // lato DS
                                pfCopyFromSrvImagetoLorneTroDS(l_DSCopy);

                                // lato SP
                                pfCopyFromSrvImagetoLorneTroSP(l_SPCopy);
                            }

                        }
                        // These steps also run when nothing needed copying, provided no other
                        // session was detected.
                        if (!lRitornaSubito)
                        {
                            // The pull is skipped only when the product has no SP part
                            // (NotAppicable); Required and every other outcome trigger it.
                            if (l_SPCopy != DownloadForClientOutome.NotAppicable)
                            {
                                Utils.PullwgdecpioFromServerIfRequired();
                            }

                            Utils.RenameNews();

                            Utils.GestioneObsoleti();

                            // Effettuo eventuali setup richiesti in QUALSIASI caso
                            runRequiredSetups(!(lRunSetup1 == 1), !(lRunSetup2 == 1), !(lRunSetup3 == 1));

                            CreateDSDesktopLinks.CreateIfRequired();
                        }
                    }
                
            }
            finally
            {
                // Runs even after an exception, such as the UserFriendlyException raised when the
                // server is updating.
                UpdateStartDSIFRequired();
            }
        }

       

        /// <summary>
        /// Promotes a freshly delivered manifest.xml.new to manifest.xml. The old file is deleted
        /// first because File.Move throws when the destination already exists. With no .new file
        /// present, the current manifest stays unchanged.
        /// </summary>
        private static void pfMakeNewManifestPublic(string p_DownLoadDir)
        {
            string lfmanifestnew = Path.Combine(p_DownLoadDir, @"manifest.xml.new");
            string manifest = Path.Combine(p_DownLoadDir, @"manifest.xml");

            if (File.Exists(lfmanifestnew))
            {
                if (File.Exists(manifest))
                {
                    File.Delete(manifest);
                }
                File.Move(lfmanifestnew, manifest);
            }

        }

       

        /// <summary>
        /// Copies the running assembly into the start folder under PathBpoint when the copy there
        /// is missing or has an older last-write time. For example, source 10:05 and target 10:00
        /// is copied; equal times are left alone. Copy failures are traced, not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void pfCopyMyself()
        {
            using (TraceContext ltrace = new TraceContext())
            {
                ltrace.TraceMessage("Copio me stesso in bpoint\\start");
                // Location is the path this assembly was loaded from, so the instance running from
                // the temporary folder is the one copied.
                string lsource = Assembly.GetExecutingAssembly().Location;

                string ltarget = Path.Combine(Path.Combine(VALLAREXPaths.PathBpoint, ConfigManager.PATH_CLIENTSTART_DS), Path.GetFileName(lsource));
                try
                {
                    if (!File.Exists(ltarget))
                    {
                        File.Copy(lsource, ltarget, true);
                    }
                    else
                    {
                        if (File.GetLastWriteTime(lsource) > File.GetLastWriteTime(ltarget))
                        {
                            File.Copy(lsource, ltarget, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ltrace.TraceMessage("Fallita copia in " + ltarget+" error is="+ex.ToString ());                    
                }
            }
        }

        /// <summary>
        /// Only an instance running from the temporary folder copies itself. Errors are traced
        /// here, so this step in Update's finally block never replaces an exception already in
        /// flight.
        /// </summary>
        private static void UpdateStartDSIFRequired()
        {
            if (UpdatePDLLockManager.IsRunningInTempFolder)
            {
                tracer.TraceMessage("I am in app data. This means I am an update instance");
                try
                {
                    pfCopyMyself();
                }
                catch (Exception ex)
                {
                    tracer.TraceError(ex);
                }
            }
        }
        
        /// <summary>
        /// Creates the wsio subfolder under both the temp path and the root temp path given by
        /// WSIOTempManager; folders that already exist are left as they are.
        /// </summary>
        private static void CreaWsioTemp_wsio()
        {
            using (TraceContext l_trace = new TraceContext())
            {
                string l_cartellawsio = WSIOTempManager.GetTempPath ();
                string l_cartellawsio2 = Path.Combine(l_cartellawsio, "wsio");
                if (!Directory.Exists(l_cartellawsio2))
                {
                    Directory.CreateDirectory(l_cartellawsio2);
                }

                l_cartellawsio = WSIOTempManager.GetRootTempPath();
                l_cartellawsio2 = Path.Combine(l_cartellawsio, "wsio");
                if (!Directory.Exists(l_cartellawsio2))
                {
                    Directory.CreateDirectory(l_cartellawsio2);
                }
            }
        }


        /// <summary>
        /// Aborts the whole update with a UserFriendlyException when ISystemServices reports a
        /// server update, quoting the file path the check returned. Returning normally means the
        /// server was not updating.
        /// </summary>
        private static void pfControllaAinCorso()
        {

            using (TraceContext ltrace = new TraceContext())
            {
                VALLAREX.Utils.Windows.Forms.CWaitForm.displayDynamicMessage("Controllo aggiornamento in corso su server");
                string lfullfilepathtocheck;
                if (ISystemServices.IsServerUpdating(out lfullfilepathtocheck))
                {
                throw new UserFriendlyException("E' stato rilevato un aggiornamento in corso di Direzione Studio, impossibile proseguire.\n(Verificare la presenza del file \"" + lfullfilepathtocheck + " \").\n\nPremere Ok per interrompere l'esecuzione.", null);
               }
                ltrace.TraceMessage("ISystemServices.ServerUpdating returned false");
            }
        }

                

        /// <summary>
        /// Creates pdir unless it exists; Directory.CreateDirectory also creates any missing parent
        /// folders.
        /// </summary>
        private static void CreaCartella(string pdir)
        {
            if (!Directory.Exists(pdir))
            {
                Directory.CreateDirectory(pdir);
            }
        }

        /// <summary>
        /// Deletes the files in pdir that match pFileName, which acts as a Directory.GetFiles
        /// search pattern, so wildcards select several files. A missing folder is ignored, while a
        /// file that cannot be deleted throws.
        /// </summary>
        private static void CancellaFile(string pdir,string pFileName)
        {
            using (TraceContext ltrace = new TraceContext())
            {
                ltrace.TraceMessage("pdir=" + pdir + " pFileName=" + pFileName);
                if (Directory.Exists(pdir))
                {
                    string[] lelementi_da_eliminare = Directory.GetFiles(pdir, pFileName);
                    foreach (string lfile in lelementi_da_eliminare)
                    {
                        ltrace.TraceMessage("Deleting File " + lfile);
                        File.Delete(lfile);
                    }
                }
            }

        }

        /// <summary>
        /// Ensures the Immagini, Exe, Stampe and Documenti folders exist under PathBpoint, then
        /// asks ISystemServices to run its file cleanup; it is called only after a real SP copy and
        /// registration.
        /// </summary>
        private static void pfAttivitàVarieSP()
        {
            using (TraceContext l_trace = new TraceContext())
            {
                CreaCartella(VALLAREXPaths.PathBpoint+@"\Immagini");
                CreaCartella(VALLAREXPaths.PathBpoint+@"\\Exe");
                CreaCartella(VALLAREXPaths.PathBpoint+@"\\Stampe");
                CreaCartella(VALLAREXPaths.PathBpoint+ @"\\Documenti") ;
                ISystemServices.CancellaFile();
            }
        }

        // nel parametro pTargetDir gli passo il path che ho nel server
        private static void RegistraComponenti(string pTargetDir)
        {
            // Registers every file directly in pTargetDir, excluding subfolders. A missing folder
            // is only traced here, unlike the two-argument overload, which throws.
            using (TraceContext l_trace = new TraceContext())
            {
                l_trace.TraceMessage("pTargetDir=" + pTargetDir);
                if (!Directory.Exists(pTargetDir))
                {
                    l_trace.TraceMessage("Directory " + pTargetDir + " does not exists");
                }
                else
                {
                    List <string > l_LFiles =new List <string > (Directory.GetFiles(pTargetDir) ) ;
                    // passo solo la lista
                    RegistraComponenti(l_LFiles);

                }
            }
        }

        /// <summary>
        /// Runs regsvr32 /s on each file in turn and waits for each one to exit before starting the
        /// next. Missing files and any path ending in teechart.ocx (compared trimmed and
        /// lower-cased) are skipped. The exit code is only traced, so a failed registration does
        /// not stop the loop.
        /// </summary>
        private static void RegistraComponenti(List <string > pFileList)
        {
            using (TraceContext l_trace = new TraceContext())
            {
                    foreach (string lfilename in pFileList)
                    {
                        l_trace.TraceMessage("lfilename=" + lfilename);


                        if (!File.Exists(lfilename))
                        {
                            l_trace.TraceMessage("File " + lfilename + " does not exists");
                        }
                        else
                        {
                            if (lfilename.Trim().ToLower().EndsWith("teechart.ocx"))
                            {
                                l_trace.TraceMessage("Registration of " + lfilename + " skipped");
                            }
                            else
                            {
                                // The path is wrapped in quotes so that names containing spaces
                                // reach regsvr32 as a single argument.
                                Process lprocess = System.Diagnostics.Process.Start("regsvr32", "/s \"" + lfilename + "\"");
                                lprocess.WaitForExit();
                                l_trace.TraceMessage("ExitCode=" + lprocess.ExitCode);

                            }
                        }
                    }
            }
        }

        // nel parametro pTargetDir gli passo lo stesso valore che ho nel lname_dir del common
        private static void RegistraComponenti(string pTargetDir, List <string> pFileList)
        {

            // Builds full paths by combining pTargetDir with each bare file name, then registers
            // them through the list overload. A missing folder throws, while a null list is only
            // traced as a warning.
            using (TraceContext l_trace = new TraceContext())
            {
                l_trace.TraceMessage("pTargetDir=" + pTargetDir);
                if (!Directory.Exists(pTargetDir))
                {
                    throw new Exception("Directory " + pTargetDir + " does not exists");
                }
                else
                {
                    // solo se passo un oggetto filenamelist istanziato
                    if (pFileList == null)
                    {
                        l_trace.TraceMessage("pFileList is null", System.Diagnostics.TraceEventType.Warning);
                    }
                    else

                    {
                        l_trace.TraceMessage("pTargetDir=" + pFileList.Count);

                        List<string> l_lfilename = new List<string>();
                        string l_fullfilename;

                        // Path.Combine would ignore pTargetDir for a rooted name; the names passed
                        // here are bare file names taken with Path.GetFileName.
                        foreach (string lfilename in pFileList)
                        {
                            // compongo il path
                            l_fullfilename = Path.Combine (pTargetDir,lfilename);
                            l_trace.TraceMessage("lfullname=" + l_fullfilename);

                            // invio solo l'array già composto
                            l_lfilename.Add(l_fullfilename);
                        }

                        RegistraComponenti(l_lfilename);

                    }

                }
            }
        }



        // ---------------CLIENT -------------------------------------------------      
        /// <summary>
        /// Return true if there is NOTHING to update DS (when false occorre unzippare e scrivere in client come da manifest)
        /// </summary>
        private static bool IsDSUPToDate(DownloadForClientOutome pRequiresCopy)
        {
            return IsProducutUPToDate(pRequiresCopy, VALLAREXPaths.ImageDSRoot);
        }

        private static bool IsSPUPToDate(DownloadForClientOutome pRequiresCopy)
        { 
            return IsProducutUPToDate(pRequiresCopy, VALLAREXPaths.ImageSPRoot); 
        }

        /// <summary>
        /// Returns true only when the outcome is not Required and the image root has no
        /// subdirectories left by an unfinished copy. Examples: Required gives false without
        /// touching the folder; another outcome with image\prg still present gives false; another
        /// outcome with no subfolders, or no root, gives true.
        /// </summary>
        private static bool IsProducutUPToDate(DownloadForClientOutome pRequiresCopy, string pImageRoot)
        {
            using (TraceContext l_trace = new TraceContext())
            {
                bool l_flagok = false;

                l_trace.TraceMessage("RequiresCopy=" + pRequiresCopy);
                
                if (pRequiresCopy != DownloadForClientOutome.Required )
                {
                    l_flagok = true;
                }

                if (l_flagok)
                {
                    // ma se ho dei file nella directory che segnalano un errore precedente, rifaccio
                    // tutto il giro
                    l_flagok = pfHaveAllFilesalreadyBeingCopied(pImageRoot);
                }
                l_trace.TraceMessage ("IsDSUPToDate="+l_flagok);
                return l_flagok;
            }
        }

          
        /// <summary>
        /// When IsDSUPToDate is false, copies the DS image tree into the client bin, Windows
        /// system, start, img and init-data folders. The list is built first, then checked, then
        /// copied, and bpambver is copied next. The image is finalized last, so an exception before
        /// that leaves its subdirectories in place and the next start copies again.
        /// </summary>
        private static void pfCopyFromSrvImagetoLorneTroDS(DownloadForClientOutome pRequiresDsCopy)
        {
            using (TraceContext l_trace = new TraceContext())
            {
                string l_imageDSRoot = VALLAREXPaths.ImageDSRoot;
                string l_PathBpoint = VALLAREXPaths.PathBpoint;
                string l_PathWindowsSystem = VALLAREXPaths.WindowsSystemDirectory;
                string l_PathClient = VALLAREXPaths.PathOfSuite;

                l_trace.TraceMessage("vsPathbpoint=" + l_PathBpoint + " imageDSRoot= " + l_imageDSRoot + " vsPathSystem=" + l_PathWindowsSystem);

               

                // DS                
                if (!IsDSUPToDate(pRequiresDsCopy))
                {
                    VALLAREX.Utils.Windows.Forms.CWaitForm.displayDynamicMessage("Copia componenti Bpoint DS nella directory di esecuzione");

                        // Non faccio CheckTargetFile perchè il file può esistere e non matchare (es. cambio ClientPlugged e non aggiornato registry)
                    CopyFiles lcopyfiles = new CopyFiles();
                    // Sources mirror their destinations: the suite bin folder, the Windows system
                    // folder, then the DS client bin for the bpoint, 3thlib and dirstudio trees.
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bin\cpy\client", l_PathClient + @"\bin", false, true, true, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bin\cpy\system", l_PathWindowsSystem, false, false, true, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\bin\cpy\system", l_PathWindowsSystem, false, false));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\bin\cpy\client", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS,false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\bin\cpy\shared", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS, false, true));
                    
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\3thlib\bin\cpy\client", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS,false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\3thlib\bin\cpy\shared", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS, false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\dirstudio\bin\cpy\client", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS,false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\dirstudio\bin\cpy\shared", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS, false, true));

                    // Localized en-US resources go to a matching en-US subfolder of the DS client
                    // bin.
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\bin\cpy\client\en-US", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS + @"\en-US", false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\bin\cpy\shared\en-US", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS + @"\en-US", false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\dirstudio\bin\cpy\client\en-US", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS + @"\en-US", false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\dirstudio\bin\cpy\shared\en-US", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTBIN_DS + @"\en-US", false, true));

                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\start\cpy\client", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTSTART_DS, false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\img", l_PathBpoint + @"\img", false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\initdata\menues\cpy\client", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTINITDATA_DS + @"\menues", false, true));
                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\initdata\operations\cpy\client", l_PathBpoint + @"\" + ConfigManager.PATH_CLIENTINITDATA_DS + @"\operations", false, true));
                    // The add-in folder lies under the Program Files special folder. Its three
                    // DLLs are listed only when that folder already exists, so nothing is created
                    // there.
                    string lpathaddin = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), @"Lornetro\MailAddinBPointSetup");
                    l_trace.TraceMessage("pathaddin=" + lpathaddin);
                    if (System.IO.Directory.Exists(lpathaddin))
                    {
                        lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\bin\cpy\shared\vallarex.utils.dll", lpathaddin, false, false, false, false));
                        lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\bin\cpy\client\vallarex.cosmo.runtime.dll", lpathaddin, false, false, false, false));
                        lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\setup\bpdsclient\mailaddinbpoint.dll", lpathaddin, false, false, false, false));
                    }
                    else
                    {
                        l_trace.TraceMessage("pathaddin=" + lpathaddin + " NON ESISTE");
                    }

                    lcopyfiles.Add(new ItemToCopy(l_imageDSRoot + @"\prg\com\bpoint\setup\bpdsclient", l_PathBpoint + @"\setup\bpdsclient", false, true));
                   
                    // Check runs over the whole list before DoCopy starts copying anything.
                    lcopyfiles.Check();
                    lcopyfiles.DoCopy();

                    // parallelismo con so368 su server
                    // copia anche bpambver in wsiotemp
                    string lPathRoot = WSIOTempManager.GetRootTempPath();
                    // The existing target is overwritten, and a missing source file is silently
                    // skipped.
                    string lsourcebpambver = Env.PreparePath(l_imageDSRoot, @"\prg\etc\bpambver");
                    string ltargetbpambver = VALLAREXPaths.bpambverInRootWSIO;
                    if (File.Exists(lsourcebpambver))
                    {
                        File.Copy(lsourcebpambver, ltargetbpambver, true);
                    }

                    // Final step on success: it removes the image subdirectories and promotes the
                    // new manifest, which makes IsDSUPToDate true on the next check.
                    pfFlagAllFilesHaveBennSuccessfullyCopied(l_imageDSRoot);

                }
                else
                {
                    l_trace.TraceMessage("BPOINT DS uptodate. Doing nothing");
                }

            }
        }

        /// <summary>
        /// True when the folder is missing or contains no subdirectories; any subdirectory means an
        /// earlier copy never reached the finalizing step. Example: a root holding only
        /// manifest.xml gives true, while a root still holding prg gives false.
        /// </summary>
        private static bool pfHaveAllFilesalreadyBeingCopied(string p_DownLoadDir)
        {
            using (TraceContext l_trace = new TraceContext())
            {
                // se non esiste la directory "distribuzione" la creo piazzandoci dentro i file correttamente
                // unzippati. Se esiste controllo i file .old
                if (!Directory.Exists(p_DownLoadDir))
                {
                    l_trace.TraceMessage("Directory " + p_DownLoadDir + " does not exists");
                    return true;
                }
                else
                {
                    bool l_FlagOk = !(Directory.GetDirectories(p_DownLoadDir).Length > 0);
                    l_trace.TraceMessage("HaveAllFilesalreadyBeingCopied=" + l_FlagOk);
                    return l_FlagOk;
                }
            }
        }

        /// <summary>
        /// Deletes each subdirectory of the image root recursively, tracing failures as warnings
        /// instead of stopping, then promotes manifest.xml.new. Any subdirectory that could not be
        /// deleted keeps the image marked as not fully copied.
        /// </summary>
        private static void pfFlagAllFilesHaveBennSuccessfullyCopied(string p_DownLoadDir)
        {


            // sopprimo le directory che contengono i files (distribution\distribution\distribution\...)
            // in modo da non creare errori di permesso se devono essere rilasciati files nuovi
            using (TraceContext l_trace = new TraceContext())
            {
                if (Directory.Exists(p_DownLoadDir))
                {
                    string[] l_subdirList = Directory.GetDirectories(p_DownLoadDir);
                    foreach (string l_subdir in l_subdirList)
                    {
                        try
                        {
                            Directory.Delete(l_subdir, true);
                        }
                        catch (Exception ex)
                        {
                            l_trace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                        }
                    }
                    pfMakeNewManifestPublic(p_DownLoadDir);
                }
                else
                {
                    l_trace.TraceMessage("directory " + p_DownLoadDir + " does not exist");
                }
            }
        }

                

        /// <summary>
        /// Copies the SP image into the suite and Windows system folders, registers its COM
        /// components and finalizes the image. It returns at once when the product has no SP part
        /// (NotAppicable).
        /// </summary>
        private static void pfCopyFromSrvImagetoLorneTroSP(DownloadForClientOutome pRequiresPluggedCopy)
        {
            using (TraceContext l_trace = new TraceContext())
            {
                if (pRequiresPluggedCopy == DownloadForClientOutome.NotAppicable)
                {
                    l_trace.TraceMessage("pRequiresPluggedCopy == DownloadForClientOutome.NotAppicable. Doing nothing");
                    return;

                }
           

                string l_PathClient = VALLAREXPaths.PathOfSuite ;
                string l_PathWindowsSystem = VALLAREXPaths.WindowsSystemDirectory;
                string l_imageSPRoot = VALLAREXPaths.ImageSPRoot;
                

              
                if (!IsSPUPToDate (pRequiresPluggedCopy))
                {
                    // componenti da registrare
                    List<string> l_fileList = new List<string>();
                    CWaitForm.displayDynamicMessage("Copia componenti Bpoint SP nella directory di esecuzione");
                    CopyFiles lcopyfiles1 = new CopyFiles();
                    l_trace.TraceMessage("vsPathClient=" + l_PathClient + " imageSPRoot= " + l_imageSPRoot + " vsPathSystem=" + l_PathWindowsSystem);
                    // Both the cpy\client subfolder and the prg\com\bin folder have the suite bin
                    // folder as target.
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\bin\cpy\client", l_PathClient + @"\bin", false, true));
                    
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\bin", l_PathClient + @"\bin", false, true));

                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\img", l_PathClient + @"\img", false, true));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\office", l_PathClient + @"\office", true, true));


                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\cs", l_PathClient + @"\cs", true, true));


                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\guidaope", l_PathClient + @"\guidaope", true, true));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\st_barre", l_PathClient + @"\st_barre", true, true));

                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\xml", l_PathClient + @"\xml", true, true));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\delpdf", l_PathClient + @"\delpdf", true, true));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\htm", l_PathClient + @"\htm", true, true));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\modelli\gestud", l_PathClient + @"\modelli\gestud", true, true));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\fbw97\bin", l_PathClient + @"\fbw97\bin", true, true));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\clientgrafico", l_PathClient + @"\clientgrafico", true, true));

                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\dssmartsaas", l_PathClient + @"\dssmartsaas", true, true));
                    
                    // Files from bin\reg\system are copied to the system folder; their bare names
                    // are collected so they can be registered there after DoCopy.
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\bin\cpy\system", l_PathWindowsSystem, false, false));
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\bin\reg\system", l_PathWindowsSystem, false, false));
                    // Names come from the image source folder, so the list holds only files this
                    // image delivers rather than everything in the system folder.
                    string l_source = l_imageSPRoot + @"\prg\com\bin\reg\system";
                    if (Directory.Exists(l_source))
                    {
                        string[] l_list = Directory.GetFiles(l_source);
                        foreach (string l_file in l_list)
                        {
                            l_fileList.Add( Path.GetFileName(l_file));
                        }
                    }
                    // The client and server reg folders are copied whole and later registered in
                    // full by the folder overload.
                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\bin\reg\client", l_PathClient + @"\bin\reg\client", false, true));

                    lcopyfiles1.Add(new ItemToCopy(l_imageSPRoot + @"\prg\com\bin\reg\server", l_PathClient + @"\bin\reg\server", false, true));

                    lcopyfiles1.Check();
                    lcopyfiles1.DoCopy();

                    // Registration follows DoCopy because regsvr32 needs the files already present
                    // in their destination folders.
                    CWaitForm.displayDynamicMessage("Registrazione Componenti");

                    RegistraComponenti(l_PathWindowsSystem, l_fileList);

                    RegistraComponenti(l_PathClient + @"\bin\reg\client");
                    RegistraComponenti(l_PathClient + @"\bin\reg\server");

                    // Folder creation and cleanup run only after a real SP copy.
                    pfAttivitàVarieSP();

                    // copia anche ambver in wsiotemp
                    string lPathRoot = WSIOTempManager.GetRootTempPath();
                    // ambver is copied the same way as bpambver on the DS side; a missing source
                    // is skipped.
                    string lsourceambver = Env.PreparePath(l_imageSPRoot, @"\prg\etc\ambver");
                    string ltargetambver = VALLAREXPaths.ambverInRootWSIO;
                    if (File.Exists(lsourceambver))
                    {
                        File.Copy(lsourceambver, ltargetambver, true);
                    }

                        // Because finalizing comes last, a failure during copying or registration
                        // leaves the SP image marked stale for the next start.
                        pfFlagAllFilesHaveBennSuccessfullyCopied(l_imageSPRoot);


                }
                else
                {
                    l_trace.TraceMessage("BPOINT SP uptodate . Doing nothing");
                }
            }

        }

            
        /// <summary>
        /// Asks the download service for the DS components and, for the product behaviour tested
        /// below, the SP components, returning each DownloadForClientOutome. The same request
        /// object is reused for the SP call, so only the component type changes between the two
        /// calls. For any other behaviour, the SP outcome is NotAppicable.
        /// </summary>
        private static void pfDownloadDSAndSPComponentsToClienSrvImage(out DownloadForClientOutome pRequiresDsCopy, out DownloadForClientOutome pRequiresPluggedCopy, bool pCheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents, bool pupdatePluginsIfRequired)
        {
            using (TraceContext l_trace = new TraceContext())
            {
                DownLoadComponentsRequest l_DownLoadComponentsRequest = new DownLoadComponentsRequest();

                // These settings are made once and apply to both the DS and the SP request.
                l_DownLoadComponentsRequest.DeletesrvImageIfUptoDate = false;
                l_DownLoadComponentsRequest.ShowWaitFormWhileDownloading = false;
                l_DownLoadComponentsRequest.CheckRootWSIO = true;
                l_DownLoadComponentsRequest.CheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents = pCheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents;

                l_DownLoadComponentsRequest.ClientComponentsDownLoadType = ClientComponentsDownLoadType.DS;

                CWaitForm.displayDynamicMessage("Aggiornamento componenti Direzione Studio…");
                DownLoadToClientResponse lDownLoadToClientResponse = runDownLoadCGComponents.RunDownLoadComponents(l_DownLoadComponentsRequest);
                pRequiresDsCopy = lDownLoadToClientResponse.DownloadForClientOutome;
                l_trace.TraceMessage("DS lDownLoadToClientResponse=" + lDownLoadToClientResponse.DownloadForClientOutome);
                // Plugin registration is refreshed after the DS download and before the SP one,
                // only when asked; Update asks for it only in its first pass.
                if (pupdatePluginsIfRequired)
                {
                    pfAggiornamentoPluginIfRequired();
                }

                // Se il prodotto è B.Point 
                if (ConfigManager.ProductBehaviour == "BPOINT")
                {
                    // aggiornando il DS devo ricontrollare se occorre aggiornare lato SP
                    l_DownLoadComponentsRequest.ClientComponentsDownLoadType = ClientComponentsDownLoadType.JALDAREL;
                    CWaitForm.displayDynamicMessage("Aggiornamento componenti prodotto B.Point SP…"); 
                    lDownLoadToClientResponse = runDownLoadCGComponents.RunDownLoadComponents(l_DownLoadComponentsRequest);
                    pRequiresPluggedCopy = lDownLoadToClientResponse.DownloadForClientOutome;
                    l_trace.TraceMessage("JALDAREL lDownLoadToClientResponse=" + lDownLoadToClientResponse.DownloadForClientOutome);
                }
                else
                {
                    pRequiresPluggedCopy = DownloadForClientOutome.NotAppicable;
                }

            }
        }

        /// <summary>
        /// Shows the wait text, then has a new ClientManifestInstallAndUpdateEx refresh plugin
        /// registration.
        /// </summary>
        private static void pfAggiornamentoPluginIfRequired()
        {
            using (TraceContext l_trace = new TraceContext())
            {
                CWaitForm.displayDynamicMessage("Aggiornamento plugin");


                ClientManifestInstallAndUpdateEx lClientManifestInstallAndUpdateEx = new ClientManifestInstallAndUpdateEx();
                lClientManifestInstallAndUpdateEx.RefreshPluginsRegistration();


            }
        }
        /// <summary>
        /// Esegue un check sul registry per verificare se è presente l'installazione di visual c++ microsoft
        /// redistributable 2005 sp1. Nel mondo dei clienti avviene spesso che client dichiarino di avere un'installazione
        /// di VC++ 2005_SP1 (e quindi si suppone anche di Vc++ 2005 SP1 Redistributable) mentre invece in realtà ci sia soltanto
        /// una release non aggiornata del framework.
        /// </summary>
        private static bool InstallVcRedistSp1()
        {
            
            // Returns true when an accepted runtime is found or the silent install exits with 0;
            // both cases set VcRedistSp1 to "NO" so the check stops. Every other path returns
            // false and leaves the flag, so the check runs again at the next start.
            bool lResult=false;
            tracer.TraceMessage("Verifica presenza Microsoft Installer");
            RegistryKey lParentKey = null;
            string currentKeyVal = "";
            string keyVal = "";
            int yearinstalled = 0;
            bool l_isInstalled = false;
            
            try
            {
                //  local machine key
                lParentKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");

                string[] keyNames = lParentKey.GetSubKeyNames();
                RegistryKey msi = null;
                object value = null;
                // Stops at the first uninstall entry whose DisplayName mentions both the runtime
                // name and Redistributable and yields a year above 2000.
                foreach (string keyName in keyNames)
                {
                    msi = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + keyName);

                    try
                    {
                        value = msi.GetValue("DisplayName");
                    }
                    catch
                    {
                        value = "";
                    }
                    if (value != null)
                    {
                        try
                        {
                            // La key sotto uninstall esiste ed ha il valore cercato
                            currentKeyVal = (string)value;
                            if (currentKeyVal.Length > 0)
                            {
                                l_isInstalled = ((currentKeyVal.Contains("Microsoft Visual C++")) &&
                                               (currentKeyVal.Contains("Redistributable")));
         
                                if (l_isInstalled)
                                {
                                    // Worked example: "Microsoft Visual C++ 2005 Redistributable"
                                    // becomes "2005 Redistributable", whose first four characters
                                    // "2005" parse to 2005; this is accepted and ends the scan.
                                    string yearInstallerAsString = currentKeyVal.Trim().Replace("Microsoft Visual C++", "").Trim();
                                    if (yearInstallerAsString.Length > 4)
                                    {
                                        keyVal = (OSCore.Left(yearInstallerAsString, 4));
                                        try
                                        {
                                            yearinstalled = int.Parse(keyVal);
                                            // The > 2000 test rejects small numbers. A prefix such
                                            // as "10.0" fails to parse, resets yearinstalled to 0
                                            // and lets the scan continue.
                                            if (yearinstalled > 2000)
                                            {
                                                tracer.TraceMessage("Microsoft Visual C++ " + keyVal + " Redistributable found!");
                                                break;
                                            }
                                        }
                                        catch
                                        {
                                            yearinstalled = 0;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
			            }
                    }
                }

            }
            catch
            {
            }
     

            // Only 2005 counts as present; a first match such as 2008 parses fine but still leads
            // to the install branch below.
            if (yearinstalled == 2005)    // C++ 2005 is fine!
            {
                VALLAREXConfigStorage.SetParameter("System", "General", "VcRedistSp1", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "NO");
                lResult = true;
            }
            else
            {
                try
                {
                    // OpenSubKey returns null rather than throwing when the key is absent, so the
                    // null test below skips the install in that case; the catch covers access
                    // errors and shows a message.
                    lParentKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Installer");
                }
                catch (Exception)
                {
                    VALLAREXMessageBox.ShowExclamation(@"Microsoft Installer non è presente nel sistema oppure l'utente non ha privilegi necessari per accedere al registro.");
                    lParentKey = null;
                }

                if (lParentKey != null)
                {
                    if (Utils.IsWindowsAdminOrCouldBeWindowsAdminIfElevated())
                    {
                        // The installer is looked for in the WSIO temp root and downloaded there
                        // only when missing. The request asks for an exception when the resource
                        // is not found, and nothing in this method catches it.
                        string pathToEXE = Env.PreparePath(VALLAREXPaths.WsioInTempRoot, @"vcredist_x86.exe");
                        if (!File.Exists (pathToEXE))
                        {

                            DownloadAsSpecifiedFileRequest req = new DownloadAsSpecifiedFileRequest();
                            req.FileName = pathToEXE;
                            req.RaiseEXceptionIfResourceNotFound = true;
                            req.StreamRequest1.Name ="prg\\com\\bpoint\\setup\\vcred2005\\vcredist_x86.exe";
                            VALLAREXStreamDownloadProxy.GetDataAsFile(req);
                        }




                        if (File.Exists(pathToEXE))
                        {
                            // Runs silently with /Q and waits for it; only exit code 0 records
                            // success, and any other code leaves the flag so the install is
                            // retried next time.
                            ProcessStartInfo localStartInfo = new ProcessStartInfo(pathToEXE, "/Q");	
                            tracer.TraceMessage("Arguments=" + localStartInfo.Arguments, System.Diagnostics.TraceEventType.Information);
                            Process localProcess = System.Diagnostics.Process.Start(localStartInfo);
                            localProcess.WaitForExit();
                            int lExitcode = localProcess.ExitCode;
                            tracer.TraceMessage("Aggiornato vcredist con exit code=" + lExitcode);
                            if (lExitcode == 0)
                            {
                                VALLAREXConfigStorage.SetParameter("System", "General", "VcRedistSp1", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "NO");
                                lResult = true;
                            }
                        }
                    }
                    else
                    {
                        // Without administrator rights, the user is told and false is returned;
                        // the flag stays unset, so a later start by an administrator performs the
                        // install.
                        MessageBox.Show("E' necessario procedere all'installazione del VcRedist 2005 SP1, ma l'utente corrente non ha i diritti di amministratore.\n" +
                                                "L'installazione verrà eseguita al primo ingresso eseguito da un utente con diritti di amministratore",
                                                "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        lResult = false;
                    }
                }
               
            }
            return lResult;
        }
        /// <summary>
        /// Esegue una verifica per determinare se il setup del reportviewr 2010 sp1 (lato client) è stato fatto
        /// Inoltre determina se è possibile eseguire il setup. Nel caso esista il flag, viene memorizzato e
        /// in nessun caso viene eseguito.
        /// </summary>
        /// <returns></returns>
        private static bool InstallReportViewerSp1(string year)
        {
            // Maps the year to its configuration parameter. Callers pass only "2005" or "2010",
            // the two values both switches here handle.
            bool lResult = false;
            string regvalue = "";
            switch(year)
            {
                case  "2005":
                    regvalue = "ReportViewrSp1";
                    break;
                case  "2010":
                    regvalue  = "ReportViewrSp1_10";;
                    break;
            }
        
            tracer.TraceMessage("Aggiornamento Report Viewer richiesto");
            tracer.TraceMessage("Verifica presenza Microsoft Installer");
            Int32 l_setupminorrequired = CheckReportViewerKey(year);
            switch (l_setupminorrequired)
            {
                case -1:
                    break;
                case 0:
                    break;
                case 1:
                    break;
            }
            // The setup is skipped only when CheckReportViewerKey returns 1; 0, -1 for an
            // unreadable key and -100 for a non-Int32 value all lead to installing. When it is
            // skipped, the flag is still written as "NO", so later starts do not check again.
            bool lrunsetup = !(l_setupminorrequired == 1);
            if (lrunsetup)
            {
                RegistryKey lParentKey = null;
                try
                {
                    lParentKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Installer");
                }
                catch (Exception)
                {
                    lParentKey = null;
                }

                // With the Installer key absent, the user is warned and true is returned, but the
                // flag is not written, so the check repeats at the next start.
                if (lParentKey == null)
                {
                    MessageBox.Show("Microsoft Installer non è presente nel sistema. Impossibile prcedere all'installazione del report viewer SP1",
                            "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    lResult = true;
                }
                else if (Utils.IsWindowsAdminOrCouldBeWindowsAdminIfElevated())
                {

                    string exefile ="";
                    string @params = "";
                    // Each year has its own package name and silent switches; the package is
                    // expected in the DS client bin under PathBpoint.
                    switch(year)
                    {
                        case  "2005":
                            exefile = "ReportViewer2005_SP1.exe";
                            @params = "/q:a /c:\"install.exe /q\"";
                            break;
                        case  "2010":
                            exefile = "ReportViewer2010_SP1.exe";
                            @params = "/Q";
                            break;
                    }
                    string pathToEXE = Env.PreparePath(VALLAREXPaths.PathBpoint + @"\" +
                                                        ConfigManager.PATH_CLIENTBIN_DS + @"\" + exefile);
                
                    tracer.TraceMessage("Lancio " + pathToEXE + " params=" + @params);

                    if (File.Exists(pathToEXE))
                    {
                        Process localProcess = System.Diagnostics.Process.Start(pathToEXE, @params);
                        localProcess.WaitForExit();
                        int lExitcode = localProcess.ExitCode;
                        tracer.TraceMessage("Aggiornato ReportViewrSp1 con exit code=" + lExitcode);
                        // Exit code 0 writes "NO" for this year's parameter; any other code
                        // returns false, and the setup is tried again next time.
                        if (lExitcode == 0)
                        {
                            VALLAREXConfigStorage.SetParameter("System", "General", regvalue, "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "NO");
                            lResult = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Non trovo il Setup richiesto nel percorso " + pathToEXE,
                            "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tracer.TraceMessage("Report Viewer :" + pathToEXE + " NON trovato");
                        lResult = false;
                    }


                }
                else
                {
                    // Without administrator rights, the user is warned, false is returned, and the
                    // flag stays unset, so an administrator's later start runs the setup.
                    MessageBox.Show("Sulla postazione corrente è necessario installare il componente \"ReportViewer SP1 " +  year.ToString() +"\" ma non si dispone dei necessari "
                    +"diritti di amministrazione.\n\nL'installazione verrà eseguita al primo accesso da parte di un operatore avente i "
                    +"privilegi richiesti.\n\nPremere Ok per proseguire", Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lResult = false;
                }
            }
            else
            {
                tracer.TraceMessage("Installazione report viewer non necessaria");
                VALLAREXConfigStorage.SetParameter("System", "General", regvalue, "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "NO");
                lResult = true;
            }
            return lResult;

        }

        /// <summary>
        /// Runs the requested setups one after another in a fixed order: the Visual C++ runtime,
        /// ReportViewer 2005, then ReportViewer 2010. Each runs independently of the others'
        /// results.
        /// </summary>
        private static void runRequiredSetups(bool req1, bool req2, bool req3)
        {
            CWaitForm.displayDynamicMessage("Esecuzione Setup");
            if (req1)
            {
                InstallVcRedistSp1();
            }
            if (req2)
            {
                InstallReportViewerSp1("2005");
            }
            if (req3)
            {
                InstallReportViewerSp1("2010");
            }
        }


        /// <summary>
        /// Reads the Install value for the requested ReportViewer version from HKLM, under
        /// Wow6432Node on 64-bit systems. It returns that value (for example 1 when installed), -1
        /// when the read throws, -100 when the value cannot be unboxed to Int32, and 0 when nothing
        /// replaced the initial value.
        /// </summary>
        private static Int32 CheckReportViewerKey(string year)
        {
            Int32 ret = 0;
            // Starts as a boxed Int32 0, so an unmatched year or an untouched ref value yields 0
            // instead of a cast failure.
            Object value = 0;
            WinRegistry winreg = new WinRegistry(RegistryHive.LocalMachine);
            // On 64-bit Windows, the 32-bit registry view lives under Wow6432Node, which is why
            // the two branches use different paths.
            if (winreg.Isx64())
            {
                String x64_viewer_2005 = "Software\\Wow6432Node\\Microsoft\\ReportViewer\\v2.0.50727";
                String x64_viewer_2010 = "Software\\Wow6432Node\\Microsoft\\ReportViewer\\v10.0";
                try
                {
                    switch(year)
                    {
                        case "2005":
                            winreg.GetRegValue(x64_viewer_2005, "Install", ref value);
                            break;
                        case "2010":
                            winreg.GetRegValue(x64_viewer_2010, "Install", ref value);
                            break;
                    }
                }
                catch
                {
                    ret = -1;
                }
            }
            else
            {
                String viewer_2005 = "Software\\Microsoft\\ReportViewer\\v2.0.50727";
                String viewer_2010 = "Software\\Microsoft\\ReportViewer\\v10.0";
                try
                {
                    switch(year)
                    {
                        case "2005":
                            winreg.GetRegValue(viewer_2005, "Install", ref value);
                            break;
                        case "2010":
                            winreg.GetRegValue(viewer_2010, "Install", ref value);
                            break;
                    }
                }
                catch
                {
                    ret = -1;
                }
            }
            if (ret != -1)
            {
                try
                {
                    // Unboxing requires an exact Int32; a stored string such as "1" fails here and
                    // gives -100.
                    ret = (Int32)value;
                }
                catch
                {
                    ret = -100;
                }
            }
            return ret;
        }

    }
}
