/*
 * Prepares a client installation and then starts soldebex.exe from clientgrafico\bin. Esegui
 * parses option tokens into fields, can run wgdecpio.exe on an update package and swap in .new
 * files, then has componenti.exe copy components out of bin\cpy and checks each copy by last-write
 * time. A failed check is stored as UltimoAggiornamento = KO in VALLAREXConfigStorage, so later
 * starts retry the copy until it reads OK. DeterminaParametriBPointSP must run before
 * ComponiLineaComandoSoldebex, which only reads the fields it fills. AggiornaLinkAmbientiDuplicati
 * separately retargets .lnk files from startnew.exe to startdup.exe.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using VALLAREX.Configuration;
using VelveDex;

namespace Start
{
    /// <summary>
    /// One instance serves one start. The constructor stores the folders and the log,
    /// DeterminaParametriBPointSP fills the option fields from _sArgs, and every later step reads
    /// those fields. Esegui and AggiornaLinkAmbientiDuplicati are the only public entry points.
    /// </summary>
    class BPointSp
    {
        #region CONSTANTS
        /// <summary>
        /// Esegui and AggiornaLinkAmbientiDuplicati return these ints rather than a bool, so
        /// success is 0 and failure is 1.
        /// </summary>
        private const int TRUE = 0;
        private const int FALSE = 1;
        /// <summary>
        /// DeterminaParametriBPointSP needs more tokens than this value. With NUM_PARAMETRI_MIN =
        /// 2, at least three tokens are required, and option parsing starts at index 3.
        /// </summary>
        private const byte NUM_PARAMETRI_MIN = 2;
        private const string PORTA_SOCKET_DEFAULT_WGPSRV = "2000";
        #endregion

        #region VARIABILI LOCALI
        /// <summary>
        /// Shared log writer. Every step of the class reports through it, including the full
        /// exception text on failures.
        /// </summary>
        private Log _Registratore;
        /// <summary>
        /// Raw command-line tokens, kept until Esegui passes them to DeterminaParametriBPointSP.
        /// </summary>
        private string[] _sArgs;
        private bool _bDebugModality;
        /// <summary>
        /// Set by /am. ComponiLineaComandoSoldebex turns it into the bare word debug on the client
        /// command line.
        /// </summary>
        private bool _bAnimateModality;
        /// <summary>
        /// Set by /rm. It makes Esegui run the component alignment and the WebView2 cleanup even
        /// when no package path was given.
        /// </summary>
        private bool _bRegistrationModality;
        /// <summary>
        /// Set by -trace and forwarded as -trace to soldebex.
        /// </summary>
        private bool _bTraceModality;
        /// <summary>
        /// Set by -ra. It selects ProcessStarter instead of Process for every launch of soldebex in
        /// Esegui.
        /// </summary>
        private bool _bRunAsLogonUser;
        /// <summary>
        /// True when fulllog.txt exists in the current directory. Log lines then also carry the
        /// client arguments with secrets masked, and the parsed-options dump lists more fields.
        /// </summary>
        private bool _bfullLog;

        /// <summary>
        /// Update package path from -pf. A non-empty value is what triggers the update branch of
        /// Esegui.
        /// </summary>
        private string _sPathPacco = string.Empty;
        /// <summary>
        /// Release from -rl. It is written to RelSistInfo only after a successful unpack.
        /// </summary>
        private string _sRelease = string.Empty;
        /// <summary>
        /// From -cl. When non-empty, Esegui will not update while soldebex processes are still
        /// running.
        /// </summary>
        private string _sReleaseLPClient = string.Empty;
        private string _sServerHost = string.Empty;
        private string _sServerUser = string.Empty;
        /// <summary>
        /// Secrets from -pw, -pwssh, -tokenSSL and -po are placed unchanged in the soldebex
        /// arguments. MascheraSegreti hides them only in the logged copy.
        /// </summary>
        private string _sServerPassword = string.Empty;
        private string _sPortaSocket = string.Empty;
        private string _sSSHServerUser = string.Empty;
        private string _sSSHServerPassword = string.Empty;
        private string _sSoketSSH = string.Empty;
        private string _sTokenSSL = string.Empty;
        private string _sSoketSSL = string.Empty;
        private string _sNextStudioOperatore = string.Empty;
        private string _sNextStudioPassword = string.Empty;
        private string _sTicketDORLEZO = string.Empty;
        private string _sAnnoFiscale = string.Empty;
        /// <summary>
        /// From -wklc. It is forwarded to soldebex as one quoted token.
        /// </summary>
        private string _sLineaComandoSoldebex = string.Empty;
        /// <summary>
        /// Value given with -ra. The same option also sets _bRunAsLogonUser.
        /// </summary>
        private string _sSessionId = string.Empty;
        private string _sInterfacciaGrafica = string.Empty;

        /// <summary>
        /// Folders supplied by the caller. _sPathClient roots every bin, cpy, reg and clientgrafico
        /// path below, and _sPathWsioTemp roots the log and temporary folders.
        /// </summary>
        private string _sPathServer = string.Empty;
        private string _sPathClient = string.Empty;
        /// <summary>
        /// Its parent folder, found by cutting at the last backslash, is also cleaned and checked
        /// for aggiorna.log.
        /// </summary>
        private string _sPathWsioTemp = string.Empty;
        #endregion

        #region COSTRUTTORI
        /// <summary>
        /// Costruttore di default
        /// </summary>
        public BPointSp(string[] args, string sPathServer, string sPathClient, string sPathWsioTemp, Log Registratore)
        {
            _sArgs = args;
            _Registratore = Registratore;
            _sPathServer = sPathServer;
            _sPathClient = sPathClient;
            _sPathWsioTemp = sPathWsioTemp;
            // The flag file is looked up in the process's current directory, not next to the
            // executable, so the result depends on the folder the program was started from.
            if (File.Exists(Directory.GetCurrentDirectory() + "\\fulllog.txt"))
            {
                _bfullLog = true;
            }
        }
        #endregion

        #region METODI PUBBLICI
        /// <summary>
        /// Runs the whole start sequence: parse the options, apply any pending update package,
        /// align client components, clean up, then start soldebex.exe. Returns TRUE only when the
        /// final launch is reached. Every early exit that still starts the client returns FALSE.
        /// </summary>
        public int Esegui()
        {
            try
            {
                // Both strings are rebuilt before each of the four launch points. The quoted exe
                // path is what gets logged, and the quotes are trimmed before Process uses it.
                string sProgramToRunBpSp = string.Empty;
                string sParametri = string.Empty;

                // aggiorno la path di sistema se necessario
                if (Utility.AggiornaVariabileAmbientePath(_sPathClient + @"\bin"))
                {
                    _Registratore.Write("Aggiornamento variabile ambiente path effettuata: " + _sPathClient + @"\bin");
                }
                // PRIMA DI TUTTO RECUPERO I PARAMETRI
                if (!DeterminaParametriBPointSP(_sArgs))
                {
                    // Parsing fails when fewer than three tokens were given or a token threw while
                    // being split. Nothing is launched in that case.
                    MessageBox.Show(string.Format("Formato Start <ambiente> <nome prodotto> [ -pf:PathPacco -rl:Release -s:Server -u:User -pw:Password -op:Operatore -po:PasswordOperatore ] [ /dm ]"),
                        "BPointSp", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _Registratore.Write("BPointSp - Errore parametri su riga di comando");
                    return FALSE;
                }
                // Inizializzo parametri esplicitando il pacco aggiornamento (_sPathPacco = Percorso Pacco)
                bool lanciaScompattazione = false;
                // A non-empty -pf value starts the update branch. Without it, and without /rm,
                // Esegui goes straight to the KO retry, the cleanup and the launch.
                if (_sPathPacco.Length > 0)
                {
                    Thread.Sleep(2000);
                    // After a two-second pause, a missing package file is treated as a postponed
                    // update: the user is told, the current client is started unchanged, and FALSE
                    // is returned.
                    if (!File.Exists(_sPathPacco))
                    {
                        MessageBox.Show("Aggiornamento incompleto !! \r\nNon è stato possibile recuperare i componenti da aggiornare,\r\nl'operazione sarà nuovamente avviata al prossimo ingresso.",
                            "B.Point Sp", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        _Registratore.Write("BPointSp - Esegui - Errore NON E' PRESENTE l'aggiornamento " + _sPathPacco);
                        sProgramToRunBpSp = string.Empty;
                        // Every launch in this method uses clientgrafico\bin\soldebex.exe with bin
                        // as the working directory, so the exe folder and the working folder
                        // differ.
                        sProgramToRunBpSp = "\"" + _sPathClient + "\\clientgrafico\\bin\\soldebex.exe\"";
                        sParametri = ComponiLineaComandoSoldebex();

                        if (_bRunAsLogonUser)
                        {
                            if (_bfullLog)
                            {
                                _Registratore.Write("BPointSp - Esegui - asLogonUser - sProgramToRunBpSp = " + sProgramToRunBpSp + "\r\n\t\tsParametri = " + MascheraSegreti(sParametri));
                            }
                            else
                            {
                                _Registratore.Write("BPointSp - Esegui - asLogonUser - sProgramToRunBpSp = " + sProgramToRunBpSp);
                            }

                            // With -ra, ProcessStarter receives the process name, the full path,
                            // the arguments and the working folder, and it is disposed as soon as
                            // Run returns.
                            ProcessStarter ps = new ProcessStarter("soldebex.exe", _sPathClient + "\\clientgrafico\\bin\\soldebex.exe", sParametri, _sPathClient + "\\bin");
                            ps.Run();
                            ps.Dispose();
                        }
                        else
                        {
                            if (_bfullLog)
                            {
                                _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp + "\r\n\t\tsParametri = " + MascheraSegreti(sParametri));
                            }
                            else
                            {
                                _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp);
                            }
                            // lancio il client grafico
                            Process processBpSp = new Process();
                            // The quotes added above are stripped because StartInfo.FileName takes
                            // the bare path. Dispose only releases this handle and leaves the
                            // started client running.
                            processBpSp.StartInfo.FileName = sProgramToRunBpSp.Trim('"');
                            processBpSp.StartInfo.Arguments = sParametri;
                            processBpSp.StartInfo.WorkingDirectory = _sPathClient + "\\bin";
                            processBpSp.StartInfo.CreateNoWindow = false;
                            processBpSp.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                            processBpSp.Start();
                            processBpSp.Dispose();
                        }
                        // FALSE here means the update was postponed, even though the client has
                        // been started.
                        return FALSE;
                    }
                    // prima di iniziare l'aggiornamento chiedo se voglio applicare la livepatch SOLO se presente
                    if (!string.IsNullOrEmpty(_sReleaseLPClient))
                    {
                        // The running-process check below happens only for a -cl release. Without
                        // -cl, the update proceeds whether or not soldebex sessions are open.
                        _Registratore.Write("BPointSp - Esegui - Applico LivePatch Client _sReleaseLPClient = " + _sReleaseLPClient);
                        bool bLivepatchClientOk = false;
                        // GetProcessesByName takes the name without .exe. If no process is
                        // running, the flag stays false and the update continues. Otherwise the
                        // user is asked to close the sessions, and one second after OK a second
                        // count decides.
                        if ((Process.GetProcessesByName("soldebex")).Length != 0)
                        {
                            MessageBox.Show("E' presente un nuovo aggiornamento delle componenti clienti,\r\nper poter applicare le novità rilasciate è necessario chiudere \r\ntutte le sessioni aperte prima di premere il tasto \"OK\".\r\n\r\nSe premi il tasto \"OK\" senza chiudere le sessioni, \r\nprocederai con la versione attuale e un nuovo tentativo di completamento \r\ndel processo di aggiornamento sarà eseguito al prossimo avvio. \r\n",
                                "B.Point Sp", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Thread.Sleep(1000);
                            if ((Process.GetProcessesByName("soldebex")).Length != 0)
                            {
                                // The flag becomes true only when soldebex is still running after
                                // the prompt, and in that case the update is skipped.
                                bLivepatchClientOk = true;
                            }
                        }
                        if (bLivepatchClientOk)
                        {
                            // Same launch as in the missing-package case. The client starts on the
                            // current version and the package is left for the next start.
                            _Registratore.Write("BPointSp - Esegui - NON E' STATO ESEGUITO l'aggiornamento della live patch in quanto processi soldebex.exe attivi !!");
                            sProgramToRunBpSp = string.Empty;
                            sProgramToRunBpSp = "\"" + _sPathClient + "\\clientgrafico\\bin\\soldebex.exe\"";
                            sParametri = ComponiLineaComandoSoldebex();
                            if (_bRunAsLogonUser)
                            {
                                if (_bfullLog)
                                {
                                    _Registratore.Write("BPointSp - Esegui - asLogonUser - sProgramToRunBpSp = " + sProgramToRunBpSp + "\r\n\t\tsParametri = " + MascheraSegreti(sParametri));
                                }
                                else
                                {
                                    _Registratore.Write("BPointSp - Esegui - asLogonUser - sProgramToRunBpSp = " + sProgramToRunBpSp);
                                }

                                ProcessStarter ps = new ProcessStarter("soldebex.exe", _sPathClient + "\\clientgrafico\\bin\\soldebex.exe", sParametri, _sPathClient + "\\bin");
                                ps.Run();
                                ps.Dispose();
                            }
                            else
                            {
                                if (_bfullLog)
                                {
                                    _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp + "\r\n\t\tsParametri = " + MascheraSegreti(sParametri));
                                }
                                else
                                {
                                    _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp);
                                }
                                // lancio il client grafico
                                Process processBpSp = new Process();
                                processBpSp.StartInfo.FileName = sProgramToRunBpSp.Trim('"');
                                processBpSp.StartInfo.Arguments = sParametri;
                                processBpSp.StartInfo.WorkingDirectory = _sPathClient + "\\bin";
                                processBpSp.StartInfo.CreateNoWindow = false;
                                processBpSp.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                                processBpSp.Start();
                                processBpSp.Dispose();
                            }
                            // This returns before wgdecpio.exe runs, so neither the package nor
                            // the .new files are touched.
                            return FALSE;
                        }
                    }
                    // The unpack result is not checked here. AggiornaCompCritici runs either way,
                    // and the value only decides later whether the release is recorded. Because
                    // LanciaScompattazioneAggiornamento waits for wgdecpio.exe to exit, that exe
                    // is no longer running when AggiornaCompCritici replaces it from wgdecpio.new.
                    lanciaScompattazione = LanciaScompattazioneAggiornamento();
                    if (AggiornaCompCritici())
                    {
                        _Registratore.Write("BPointSp - Esegui - Eseguito correttamente la scompattazione dell'aggiornamento");
                    }
                    else
                    {
                        _Registratore.Write("BPointSp - Esegui - PROBLEMA durante l'aggiornamento dei componenti critici.");
                        // This is the one update failure that returns without starting soldebex.
                        return FALSE;
                    }
                }
                // qui è meglio tenere il pacco aggiornamenti vuoto per saltare gli spostamenti reg->cpy
                if (_sPathPacco.Length > 0 || _bRegistrationModality)
                {
                    // bSonoAbilitato turns false once the misalignment message has been shown, so
                    // the soldebex.exe check further down does not show the same message a second
                    // time.
                    bool bSonoAbilitato = true;
                    string ver45 = Utility.Get45or451FromRegistry();
                    // An empty string or the fixed "No 4.5 or later" text from Utility both mean
                    // the framework was not found. Only then is the WebView2 loader step skipped.
                    if (ver45.Equals("") | ver45.Equals("No 4.5 or later version detected"))
                    {
                        _Registratore.Write("BPointSp - Esegui - Non e' presente il framework versione 4.5 o successivi");
                    }
                    else
                    {
                        _Registratore.Write("BPointSp - Esegui - E' presente il framework versione 4.5 o successivi");
                        // verifico se c'e' il file di WebView
                        if (File.Exists(_sPathClient + @"\bin\cpy\client\runtimes\win-x86\native\WebView2Loader.dll"))
                        {
                            // The loader is copied only when the destination file is absent, so an
                            // existing copy is left as it is. The native-folder CPY call below is
                            // the other step that writes into that folder.
                            if (!Directory.Exists(_sPathClient + @"\bin\runtimes\win-x86\native"))
                            {
                                Directory.CreateDirectory(_sPathClient + @"\bin\runtimes\win-x86\native");
                            }
                            if (!File.Exists(_sPathClient + @"\bin\runtimes\win-x86\native\WebView2Loader.dll"))
                            {
                                File.Copy(_sPathClient + @"\bin\cpy\client\runtimes\win-x86\native\WebView2Loader.dll", _sPathClient + @"\bin\runtimes\win-x86\native\WebView2Loader.dll", true);
                            }
                        }
                    }

                    // di seguito analizzo il contenuto dir reg/ e cpy/ utilizzando componenti.exe, se ha carattare di aggiornamento cpy/ oppure reg/ 
                    _Registratore.Write("BPointSp - Esegui - Lancio la gestione componenti.");
                    // The two CPY calls cover the client DLL folder and its x86 native subfolder.
                    // Their return values are discarded, and the timestamp checks that follow
                    // decide success.
                    GestioneComponenti(Enumerazioni.AzComponenti.CPY, _sPathClient + @"\bin\cpy\client", _sPathClient + @"\bin");
                    GestioneComponenti(Enumerazioni.AzComponenti.CPY, _sPathClient + @"\bin\cpy\client\runtimes\win-x86\native", _sPathClient + @"\bin\runtimes\win-x86\native");
                    // Effettuo ulteriore controllo verificando le date dei DLL essenziali dopo
                    // la copia da reg/ a cpy/
                    _Registratore.Write("BPointSp - Esegui - Verifico le DLL C# del SIO.");
                    // Alignment is judged by identical last-write times of every vallarex.*.dll
                    // between cpy\client and bin.
                    if (!VerificaAggiornamento(_sPathClient + @"\bin\cpy\client", _sPathClient + @"\bin"))
                    {
                        _Registratore.Write("BPointSp - Esegui - Aggiornamento NON e' andato a buon fine.");
                        MessageBox.Show("I componenti in uso non risultano allineati all'ultima versione disponibile!!\r\nVerificare eventuali sessioni attive oppure la presenza di processi soldebex.exe\r\ntramite Gestione Attività/TaskManager e terminarli.", "B.Point Sp",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        bSonoAbilitato = false;

                        // Running soldebex processes are killed before the forced copy so their
                        // locked files can be overwritten. The 1 second wait lets the handles
                        // close.
                        Process[] localByName = Process.GetProcessesByName("soldebex");
                        // A Kill that throws, for example on a process that has already exited or
                        // cannot be opened, is logged, and the loop carries on with the rest.
                        foreach (Process runningProcess in localByName)
                        {
                            try
                            {
                                runningProcess.Kill();
                            }
                            catch (Exception exKill)
                            {
                                _Registratore.Write("BPointSp - Esegui - Impossibile terminare soldebex.exe: " + exKill.Message);
                            }
                        }
                        Thread.Sleep(1000);
                        // Only the DLL folder gets the forced copy. The native folder is not
                        // retried here.
                        GestioneComponenti(Enumerazioni.AzComponenti.FORCECPY, _sPathClient + @"\bin\cpy\client", _sPathClient + @"\bin");
                        if (!VerificaAggiornamento(_sPathClient + @"\bin\cpy\client", _sPathClient + @"\bin"))
                        {
                            _Registratore.Write("BPointSp - Esegui - NONOSTANTE la forzatura ancora disallineati.");
                            // KO persists in the configuration store. The check after the update
                            // branch, and every later start, retries the copy until it succeeds.
                            VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Applicativi", "UltimoAggiornamento", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "KO");
                        }
                        else
                        {
                            VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Applicativi", "UltimoAggiornamento", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "OK");
                        }

                    }
                    else
                    {
                        // A clean first check also clears any KO left by an earlier start.
                        VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Applicativi", "UltimoAggiornamento", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "OK");
                    }
                    // Effettuo ulteriore controllo verificando le date di soldebex.new dopo 
                    // la copia da reg/ a cpy/
                    _Registratore.Write("BPointSp - Esegui - Verifico il soldebex.exe.");
                    // soldebex.exe itself lives under clientgrafico\bin and is checked separately
                    // from the DLLs. Its source is cpy\client\cg.
                    if (!VerificaAggioSoldebex(_sPathClient + @"\bin\cpy\client\cg", _sPathClient + @"\clientgrafico\bin"))
                    {
                        // Same kill-and-wait pattern as above, followed by a plain CPY of cg into
                        // clientgrafico\bin, not a forced one.
                        Process[] localByName = Process.GetProcessesByName("soldebex");
                        foreach (Process runningProcess in localByName)
                        {
                            try
                            {
                                runningProcess.Kill();
                            }
                            catch (Exception exKill)
                            {
                                _Registratore.Write("BPointSp - Esegui - Impossibile terminare soldebex.exe: " + exKill.Message);
                            }
                        }
                        Thread.Sleep(1000);

                        GestioneComponenti(Enumerazioni.AzComponenti.CPY, _sPathClient + @"\bin\cpy\client\cg", _sPathClient + @"\clientgrafico\bin");
                        if (!VerificaAggioSoldebex(_sPathClient + @"\bin\cpy\client\cg", _sPathClient + @"\clientgrafico\bin"))
                        {
                            // The message is shown only if the DLL check did not already show it
                            // in this run.
                            if (bSonoAbilitato)
                            {
                                MessageBox.Show("I componenti in uso non risultano allineati all'ultima versione disponibile!!\r\nVerificare eventuali sessioni attive oppure la presenza di processi soldebex.exe\r\ntramite Gestione Attività/TaskManager e terminarli.", "B.Point Sp",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            _Registratore.Write("BPointSp - Esegui - NONOSTANTE la copia ancora soldebex.exe non aggiornato.");
                            // A successful second soldebex.exe check writes nothing, so
                            // UltimoAggiornamento keeps whatever the DLL check stored.
                            VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Applicativi", "UltimoAggiornamento", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "KO");
                        }
                    }

                    // The release is recorded only when a wgdecpio.exe run exited with 0 and left
                    // no aggiorna.log. After a failed unpack, RelSistInfo keeps its previous
                    // release.
                    if (lanciaScompattazione)
                    {
                        VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Applicativi", "RelSistInfo", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, _sRelease);
                        VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Applicativi", "RipristinoDLL20", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "No");
                        _Registratore.Write("BPointSp - Esegui - Aggiornato alla release " + _sRelease);
                    }
                    // This runs on every update or /rm start. If it throws, the exception is not
                    // caught inside it and the outer catch ends Esegui without launching the
                    // client.
                    if (!CleanAllUsersWebView2Data())
                    {
                        _Registratore.Write("BPointSp - Esegui - Problema con la pulizia dei dati di WebView2");
                    }
                }

                string ultimoAggiornamento = string.Empty;
                // This check also runs on starts without a package, so a KO written by an earlier
                // start triggers another copy attempt here.
                VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Applicativi", "UltimoAggiornamento", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref ultimoAggiornamento);
                if (ultimoAggiornamento.Equals("KO"))
                {
                    _Registratore.Write("BPointSp - Esegui - In seguito ad aggiornamento non riuscito lancio la copia dei componenti client.");
                    // The retry uses a plain CPY on the DLL folder only. Success writes OK and
                    // ends the retries. Failure leaves KO in place for the next start.
                    GestioneComponenti(Enumerazioni.AzComponenti.CPY, _sPathClient + @"\bin\cpy\client", _sPathClient + @"\bin");
                    if (!VerificaAggiornamento(_sPathClient + @"\bin\cpy\client", _sPathClient + @"\bin"))
                    {
                        _Registratore.Write("BPointSp - Esegui - .");
                        MessageBox.Show("I componenti in uso non risultano allineati all'ultima versione disponibile!!", "B.Point Sp",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Applicativi", "UltimoAggiornamento", "default", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "OK");
                    }
                }
                // C.2015/-/02293 - Pulizia file temporanei
                if (!PuliziaCartellaTemporanea())
                {
                    _Registratore.Write("BPointSp - Esegui - Problema con la pulizia della cartella temporanea");
                }
                // C.2015/-/02293 - Cancellazione manifest soldebex
                if (!PuliziaObsoleti())
                {
                    _Registratore.Write("BPointSp - Esegui - Problema con la pulizia dei file obsoleti");
                }
                // lancio il client grafico
                sProgramToRunBpSp = string.Empty;
                // Final launch, reached on every path that did not return earlier. The arguments
                // come from the fields parsed at the start.
                sProgramToRunBpSp = "\"" + _sPathClient + "\\clientgrafico\\bin\\soldebex.exe\"";
                sParametri = ComponiLineaComandoSoldebex();
                if (_bfullLog)
                {
                    _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp + "\r\n\t\tsParametri = " + MascheraSegreti(sParametri));
                }
                else
                {
                    _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp);
                }
                if (_bRunAsLogonUser)
                {
                    if (_bfullLog)
                    {
                        _Registratore.Write("BPointSp - Esegui - asLogonUser - sProgramToRunBpSp = " + sProgramToRunBpSp + "\r\n\t\tsParametri = " + MascheraSegreti(sParametri));
                    }
                    else
                    {
                        _Registratore.Write("BPointSp - Esegui - asLogonUser - sProgramToRunBpSp = " + sProgramToRunBpSp);
                    }

                    // Path chosen by -ra, as in the earlier launches.
                    ProcessStarter ps = new ProcessStarter("soldebex.exe", _sPathClient + "\\clientgrafico\\bin\\soldebex.exe", sParametri, _sPathClient + "\\bin");
                    ps.Run();
                    ps.Dispose();
                }
                else
                {
                    if (_bfullLog)
                    {
                        _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp + "\r\n\t\tsParametri = " + MascheraSegreti(sParametri));
                    }
                    else
                    {
                        _Registratore.Write("BPointSp - Esegui - sProgramToRunBpSp = " + sProgramToRunBpSp);
                    }
                    // lancio il client grafico
                    Process processBpSp = new Process();
                    processBpSp.StartInfo.FileName = sProgramToRunBpSp.Trim('"');
                    processBpSp.StartInfo.Arguments = sParametri;
                    processBpSp.StartInfo.WorkingDirectory = _sPathClient + "\\bin";
                    processBpSp.StartInfo.CreateNoWindow = false;
                    processBpSp.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    processBpSp.Start();
                    processBpSp.Dispose();
                }
                // TRUE is returned as soon as the start call returns. The client's own exit is not
                // awaited.
                return TRUE;
            }
            catch (Exception ex)
            {
                // Any exception in the steps above ends here. The full exception is logged and
                // shown, and soldebex is not started.
                _Registratore.Write("BPointSp - Esegui - " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - Esegui",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return FALSE;
            }
        }

        /// <summary>
        /// Walks the two program folders returned by Utility.GetDirCommonPrograms and
        /// Utility.GetDirPrograms. It retargets each existing "dichiarazioni &lt;year&gt;.lnk" in
        /// the jaldarel, tormedex and quatevio subfolders. It does not read any parsed option, so
        /// it does not depend on Esegui.
        /// </summary>
        public int AggiornaLinkAmbientiDuplicati()
        {
            try
            {
                string dirComPrograms = "";
                dirComPrograms = Utility.GetDirCommonPrograms();
                _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati dirComPrograms = " + dirComPrograms);
                // ydoc runs from 2000 to 2009, which gives ten names per subfolder. For 2003, the
                // file tested is jaldarel\dichiarazioni 2003.lnk.
                for (int ydoc = 2000; ydoc < 2010; ydoc++)
                {
                    // verifico in ALLUSERSPROFILE e USERPROFILE
                    // JALDAREL
                    if (Directory.Exists(dirComPrograms + "jaldarel"))
                    {
                        // Directory.Exists above joins the folder name with no separator, so it
                        // finds the subfolder only when dirComPrograms already ends in a
                        // backslash. Path.Combine here inserts a backslash when one is needed.
                        string shortcutPathName = Path.Combine(dirComPrograms, @"jaldarel\dichiarazioni " + ydoc.ToString() + ".lnk");
                        if (File.Exists(shortcutPathName))
                        {
                            _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati shortcutPathName = " + shortcutPathName);
                            UpdateShortcut(shortcutPathName);
                        }
                    }
                    // TORMEDEX
                    if (Directory.Exists(dirComPrograms + "tormedex"))
                    {
                        string shortcutPathName = Path.Combine(dirComPrograms, @"tormedex\dichiarazioni " + ydoc.ToString() + ".lnk");
                        if (File.Exists(shortcutPathName))
                        {
                            _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati shortcutPathName = " + shortcutPathName);
                            UpdateShortcut(shortcutPathName);
                        }
                    }
                    // QUATEVIO
                    if (Directory.Exists(dirComPrograms + "quatevio"))
                    {
                        string shortcutPathName = Path.Combine(dirComPrograms, @"quatevio\dichiarazioni " + ydoc.ToString() + ".lnk");
                        if (File.Exists(shortcutPathName))
                        {
                            _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati shortcutPathName = " + shortcutPathName);
                            UpdateShortcut(shortcutPathName);
                        }
                    }
                }
                // Second pass: the same ten years and three subfolders, checked against the folder
                // from GetDirPrograms.
                dirComPrograms = "";
                dirComPrograms = Utility.GetDirPrograms();
                _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati dirPrograms = " + dirComPrograms);
                for (int ydoc = 2000; ydoc < 2010; ydoc++)
                {
                    // verifico in ALLUSERSPROFILE e USERPROFILE
                    // JALDAREL
                    if (Directory.Exists(dirComPrograms + "jaldarel"))
                    {
                        string shortcutPathName = Path.Combine(dirComPrograms, @"jaldarel\dichiarazioni " + ydoc.ToString() + ".lnk");
                        if (File.Exists(shortcutPathName))
                        {
                            _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati shortcutPathName = " + shortcutPathName);
                            UpdateShortcut(shortcutPathName);
                        }
                    }
                    // TORMEDEX
                    if (Directory.Exists(dirComPrograms + "tormedex"))
                    {
                        string shortcutPathName = Path.Combine(dirComPrograms, @"tormedex\dichiarazioni " + ydoc.ToString() + ".lnk");
                        if (File.Exists(shortcutPathName))
                        {
                            _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati shortcutPathName = " + shortcutPathName);
                            UpdateShortcut(shortcutPathName);
                        }
                    }
                    // QUATEVIO
                    if (Directory.Exists(dirComPrograms + "quatevio"))
                    {
                        string shortcutPathName = Path.Combine(dirComPrograms, @"quatevio\dichiarazioni " + ydoc.ToString() + ".lnk");
                        if (File.Exists(shortcutPathName))
                        {
                            _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati shortcutPathName = " + shortcutPathName);
                            UpdateShortcut(shortcutPathName);
                        }
                    }
                }
                // UpdateShortcut catches its own exceptions, so one bad shortcut does not stop the
                // loop, and TRUE is returned even if some shortcuts were not changed.
                return TRUE;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - AggiornaLinkAmbientiDuplicati " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - AggiornaLinkAmbientiDuplicati",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return FALSE;
            }
        }


        #endregion

        #region METODI PRIVATI
        /// <summary>
        /// Sostituisce con asterischi i valori di password e token presenti nella riga di comando.
        /// </summary>
        private static string MascheraSegreti(string sTesto)
        {
            // Null or empty text is returned unchanged, so callers may pass an empty argument
            // string.
            if (string.IsNullOrEmpty(sTesto))
            {
                return sTesto;
            }
            // Each listed option followed by a colon has its value, up to the next whitespace,
            // replaced. Example: " -u:ann -pw:x1 -pwssh:y2" becomes " -u:ann -pw:*** -pwssh:***".
            // -pwssh still matches because the engine moves on from -pw when no colon follows it.
            // Values of -u, -s and -wklc stay visible.
            return Regex.Replace(sTesto, @"(-pw|-pwssh|-po|-tokenSSL):\S+", "$1:***");
        }

        /// <summary>
        /// Opens the .lnk through the Windows Script Host COM object and rewrites it only when its
        /// target ends with startnew.exe. Any other target leaves the file untouched.
        /// </summary>
        private void UpdateShortcut(string shortcutPathname)
        {
            try
            {
                IWshRuntimeLibrary.WshShellClass shellClass = new IWshRuntimeLibrary.WshShellClass();
                _Registratore.Write("BPointSp - UpdateShortcut - shortcutPathname = " + shortcutPathname);
                IWshRuntimeLibrary.IWshShortcut shortcut =
                (IWshRuntimeLibrary.IWshShortcut)shellClass.CreateShortcut(shortcutPathname);
                String oldtargetpath = shortcut.TargetPath;
                _Registratore.Write("BPointSp - UpdateShortcut - oldtargetpath = " + oldtargetpath);
                // utilizzo la logica del bat che avvia il processo
                if (oldtargetpath.EndsWith("startnew.exe"))
                {
                    // Example: C:\app\bin\startnew.exe gives patseppos 10 and the new target
                    // C:\app\bin\startdup.exe.
                    int patseppos = oldtargetpath.LastIndexOf(@"\");
                    String newtargetpath = string.Empty;
                    if (patseppos > 0)
                    {
                        newtargetpath = oldtargetpath.Substring(0, patseppos) + @"\startdup.exe";
                        _Registratore.Write("BPointSp - UpdateShortcut - newtargetpath = " + newtargetpath);
                    }
                    shortcut.TargetPath = newtargetpath;
                    shortcut.Description = "Ambiente duplicato";
                    shortcut.Save();
                    _Registratore.Write("BPointSp - UpdateShortcut - Aggiornato il link " + shortcutPathname);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown but not rethrown, so the caller's loop continues
                // with the next shortcut.
                _Registratore.Write("BPointSp - UpdateShortcut " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - UpdateShortcut",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Determina i parametri dalla riga di comando dell'applicazione
        /// </summary>
        /// <param name="args">Parametri di input dell'applicazione</param>
        /// <returns>ritorna il valore true/false in base alla corretta elaborazione</returns>
        private bool DeterminaParametriBPointSP(string[] args)
        {
            try
            {   // una prima versione prevedeva il recupero dei parametri Smtp da inviare all'avvio
                // tali parametri sono stati rimossi in quanto la macchina sarà aggiornata a bypassare
                // tali problematiche. Per mantenere comunque la riga di comando uguale sono 
                // stati sostituiti con i parametri di Nextstudio.
                if (args.Length >= (NUM_PARAMETRI_MIN + 1))
                {
                    string sParametro;
                    string sParametroId = string.Empty;
                    string sParametroValore = string.Empty;
                    // Tokens 0 to 2 are not read here; options start at index 3.
                    for (int i = 3; i < args.Length; i++)
                    {
                        // An empty token makes Substring(0, 1) throw, and the catch turns that
                        // into false. Tokens starting with "-" are split at the first colon, and
                        // tokens starting with "/" use their first three characters as the id.
                        sParametro = args[i];
                        // altrimenti gestisco i parametri
                        if (sParametro.Substring(0, 1).Equals("-"))
                        {
                            // definisco parametro normale
                            int nPos = 0;
                            char[] chars = { ':' };
                            // Example: "-s:host:8080" gives nPos 2, id "-s" and value "host:8080",
                            // because only the first colon splits the token.
                            nPos = sParametro.IndexOf(chars[0]);
                            if (nPos > 0)
                            {
                                sParametroId = sParametro.Substring(0, nPos);
                                sParametroValore = sParametro.Substring(nPos + 1);
                            }
                            else
                            {
                                // A "-" token without a colon, such as -trace, becomes the id as a
                                // whole. sParametroValore keeps what the previous token left, and
                                // switch options like -trace do not read it.
                                sParametroId = sParametro;
                            }
                        }
                        // A "/" token shorter than three characters makes Substring throw, so "/d"
                        // ends parsing with false. "/dmx" is read as /dm.
                        if (sParametro.Substring(0, 1).Equals("/"))
                        {
                            // definisco /mm, /io, /ea, /aj, /xx parametro
                            sParametroId = sParametro.Substring(0, 3);
                        }
                        // Ids are compared exactly and case-sensitively. An unrecognised id is
                        // skipped without error.
                        if (sParametroId.Equals("-s"))
                        {
                            _sServerHost = sParametroValore;
                        }
                        else if (sParametroId.Equals("-u"))
                        {
                            _sServerUser = sParametroValore;
                        }
                        else if (sParametroId.Equals("-pw"))
                        {
                            _sServerPassword = sParametroValore;
                        }
                        else if (sParametroId.Equals("-ussh"))
                        {
                            _sSSHServerUser = sParametroValore;
                        }
                        else if (sParametroId.Equals("-pwssh"))
                        {
                            _sSSHServerPassword = sParametroValore;
                        }
                        else if (sParametroId.Equals("-sktssl"))
                        {
                            _sSoketSSL = sParametroValore;
                        }
                        else if (sParametroId.Equals("-tokenSSL"))
                        {
                            _sTokenSSL = sParametroValore;
                        }
                        else if (sParametroId.Equals("-sktssh"))
                        {
                            _sSoketSSH = sParametroValore;
                        }
                        else if (sParametroId.Equals("-socket"))
                        {
                            _sPortaSocket = sParametroValore;
                        }
                        else if (sParametroId.Equals("-op"))
                        {
                            _sNextStudioOperatore = sParametroValore;
                        }
                        else if (sParametroId.Equals("-po"))
                        {
                            _sNextStudioPassword = sParametroValore;
                        }
                        else if (sParametroId.Equals("-if"))
                        {
                            _sInterfacciaGrafica = sParametroValore;
                        }
                        else if (sParametroId.Equals("-tk"))
                        {
                            _sTicketDORLEZO = sParametroValore;
                        }
                        else if (sParametroId.Equals("-af"))
                        {
                            _sAnnoFiscale = sParametroValore;
                        }
                        else if (sParametroId.Equals("-pf"))
                        {
                            _sPathPacco = sParametroValore;
                        }
                        else if (sParametroId.Equals("-rl"))
                        {
                            _sRelease = sParametroValore;
                        }
                        else if (sParametroId.Equals("-cl"))
                        {
                            _sReleaseLPClient = sParametroValore;
                        }
                        else if (sParametroId.Equals("-ra"))
                        {
                            // -ra both stores its value and switches every launch to
                            // ProcessStarter.
                            _sSessionId = sParametroValore;
                            _bRunAsLogonUser = true;
                            _Registratore.Write("BPointSp - DeterminaParametriBPointSP - _bRunAsLogonUser VERO");
                        }
                        else if (sParametroId.Equals("-wklc"))
                        {
                            _sLineaComandoSoldebex = sParametroValore;
                        }
                        else if (sParametroId.Equals("-trace"))
                        {
                            _bTraceModality = true;
                        }
                        else if (sParametroId.Equals("/rm"))
                        {
                            _bRegistrationModality = true;
                            _Registratore.Write("BPointSp - DeterminaParametriBPointSP - _bRegistrationModality VERO");
                        }
                        else if (sParametroId.Equals("/am"))
                        {
                            _bAnimateModality = true;
                        }
                        else if (sParametroId.Equals("/dm"))
                        {
                            _bDebugModality = true;
                        }
                    }
                    // Both dumps replace set secret values with ***. The short dump, used without
                    // fulllog.txt, leaves out the SSH user and password and the operator fields.
                    // The -pw and -tk values appear in neither dump.
                    if (_bfullLog)
                    {
                        _Registratore.Write("BPointSp - DeterminaParametriBPointSP" +
                            "\r\n\t _sServerHost = " + _sServerHost +
                            "\r\n\t _sServerUser = " + _sServerUser +
                            "\r\n\t _sRelease = " + _sRelease +
                            "\r\n\t _sReleaseLPClient = " + _sReleaseLPClient +
                            "\r\n\t _sPathPacco = " + _sPathPacco +
                            "\r\n\t _sSSHServerUser = " + _sSSHServerUser +
                            "\r\n\t _sSSHServerPassword = " + (_sSSHServerPassword.Length > 0 ? "***" : string.Empty) +
                            "\r\n\t _sSoketSSH = " + _sSoketSSH +
                            "\r\n\t _sSoketSSL = " + _sSoketSSL +
                            "\r\n\t _sTokenSSL = " + (_sTokenSSL.Length > 0 ? "***" : string.Empty) +
                            "\r\n\t _sPortaSocket = " + _sPortaSocket +
                            "\r\n\t _sNextStudioOperatore = " + _sNextStudioOperatore +
                            "\r\n\t _sNextStudioPassword = " + (_sNextStudioPassword.Length > 0 ? "***" : string.Empty) +
                            "\r\n\t _sInterfacciaGrafica = " + _sInterfacciaGrafica +
                            "\r\n\t _sAnnoFiscale = " + _sAnnoFiscale +
                            "\r\n\t _sLineaComandoSoldebex = " + _sLineaComandoSoldebex);
                    }
                    else
                    {
                        _Registratore.Write("BPointSp - DeterminaParametriBPointSP" +
                            "\r\n\t _sServerHost = " + _sServerHost +
                            "\r\n\t _sServerUser = " + _sServerUser +
                            "\r\n\t _sRelease = " + _sRelease +
                            "\r\n\t _sReleaseLPClient = " + _sReleaseLPClient +
                            "\r\n\t _sPathPacco = " + _sPathPacco +
                            "\r\n\t _sSoketSSH = " + _sSoketSSH +
                            "\r\n\t _sPortaSocket = " + _sPortaSocket +
                            "\r\n\t _sSoketSSL = " + _sSoketSSL +
                            "\r\n\t _sTokenSSL = " + (_sTokenSSL.Length > 0 ? "***" : string.Empty) +
                            "\r\n\t _sInterfacciaGrafica = " + _sInterfacciaGrafica +
                            "\r\n\t _sAnnoFiscale = " + _sAnnoFiscale +
                            "\r\n\t _sLineaComandoSoldebex = " + _sLineaComandoSoldebex);
                    }
                    return true;
                }
                else { return false; }
            }
            catch (Exception ex)
            {
                // An exception while parsing returns false, so Esegui shows the usage message
                // after this error box.
                _Registratore.Write("BPointSp - DeterminaParametriBPointSP " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - DeterminaParametriBPointSP",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        /// <summary>
        /// Aggiorna i componenti critici (wkiconf.dll e wgdecpio.exe) a partire dai file .new
        /// </summary>
        /// <returns>ritorna il valore true/false in base alla corretta elaborazione</returns>
        private bool AggiornaCompCritici()
        {
            try
            {
                // Nothing happens when no .new file exists, so the method returns true on starts
                // where the package held no critical components.
                if (File.Exists(_sPathClient + @"\bin\cpy\system\wkiconf.new"))
                {
                    // The .new file is first copied over cpy\system\wkiconf.dll. The non-admin
                    // branch then uses that file as the source for the elevated copy.
                    File.Copy(_sPathClient + @"\bin\cpy\system\wkiconf.new",
                        _sPathClient + @"\bin\cpy\system\wkiconf.dll", true);
                    // With admin rights, the .new file is copied straight into the Windows system
                    // folder. Otherwise componenti.exe is started through Utility.RunElevated.
                    if (Utility.IsAdmin())
                    {
                        File.Copy(_sPathClient + @"\bin\cpy\system\wkiconf.new",
                            Environment.SystemDirectory + @"\wkiconf.dll", true);
                    }
                    else
                    {
                        string sProgramElevato = string.Empty;
                        string sParametriElevato = string.Empty;
                        sProgramElevato = "\"" + _sPathClient + "\\bin\\componenti.exe\"";
                        // The arguments come out as -source#"<client>\bin\cpy\system\wkiconf.dll"
                        // -dest#"<system dir>" -cpy, the same form that GestioneComponenti builds.
                        sParametriElevato = "-source#\"" + _sPathClient + @"\bin\cpy\system\wkiconf.dll" + "\" ";
                        sParametriElevato = sParametriElevato + "-dest#" + "\"" + Environment.SystemDirectory + "\" ";
                        sParametriElevato = sParametriElevato + "-cpy";
                        if (!Utility.RunElevated(sProgramElevato, sParametriElevato))
                        {
                            _Registratore.Write("BPointSp - AggiornaCompCritici - Problema nel lancio della copia con elevazione");
                            // Returning before the delete keeps wkiconf.new, so the next start
                            // tries the system copy again.
                            return false;
                        }

                    }
                    // The .new file is removed only after both copies, so a repeated run does
                    // nothing more.
                    File.Delete(_sPathClient + @"\bin\cpy\system\wkiconf.new");
                }
                if (File.Exists(_sPathClient + @"\bin\wgdecpio.new"))
                {
                    // wgdecpio.exe is replaced here after LanciaScompattazioneAggiornamento has
                    // waited for it to exit, so the executable being overwritten is not running.
                    File.Copy(_sPathClient + @"\bin\wgdecpio.new",
                         _sPathClient + @"\bin\wgdecpio.exe", true);
                    File.Delete(_sPathClient + @"\bin\wgdecpio.new");
                }
                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - AggiornaCompCritici " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - AggiornaCompCritici",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Any copy or delete failure returns false. Esegui then returns FALSE without
                // starting the client.
                return false;
            }
        }
        /// <summary>
        /// Runs wgdecpio.exe with the package path and the client root and waits for it. It reports
        /// success only when the exe exited with 0 and wrote no aggiorna.log.
        /// </summary>
        private bool LanciaScompattazioneAggiornamento()
        {
            string sComandoAggiornamento = string.Empty;
            string sParamAggiornamento = string.Empty;
            try
            {
                // Old aggiorna.log files are removed first, so the presence check after the run
                // reflects only this run.
                if (File.Exists(_sPathWsioTemp + @"\log\aggiorna.log"))
                {
                    File.Delete(_sPathWsioTemp + @"\log\aggiorna.log");
                }
                string sPathWsioTempSenzaUtente = _sPathWsioTemp.Substring(0, _sPathWsioTemp.LastIndexOf(@"\"));
                _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento - sPathWsioTempSenzaUtente " + sPathWsioTempSenzaUtente);
                if (File.Exists(sPathWsioTempSenzaUtente + @"\log\aggiorna.log"))
                {
                    File.Delete(sPathWsioTempSenzaUtente + @"\log\aggiorna.log");
                }
                sComandoAggiornamento = "\"" + _sPathClient + "\\bin\\wgdecpio.exe\"";
                // The arguments are the quoted package path followed by the quoted client root,
                // for example "D:\pkg\file" "C:\client".
                sParamAggiornamento = "\"" + _sPathPacco + "\" " + "\"" + _sPathClient + "\"";
                if (File.Exists(_sPathClient + "\\bin\\wgdecpio.exe"))
                {
                    _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento - sComandoAggiornamento = " + sComandoAggiornamento + "\r\n\t\tsParametri = " + sParamAggiornamento);
                    Process procInstallaPatch = new Process();
                    procInstallaPatch.StartInfo.FileName = sComandoAggiornamento.Trim('"');
                    procInstallaPatch.StartInfo.Arguments = sParamAggiornamento;
                    procInstallaPatch.StartInfo.CreateNoWindow = false;
                    procInstallaPatch.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    procInstallaPatch.Start();
                    // WaitForExit blocks without a timeout until the unpacker finishes.
                    procInstallaPatch.WaitForExit();
                    if (procInstallaPatch.ExitCode != 0)
                    {
                        _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento - ERRORE nell'esecuzione del processo di aggiornamento. " + procInstallaPatch.ExitCode.ToString());
                        procInstallaPatch.Dispose();
                        return false;
                    }
                    procInstallaPatch.Dispose();
                    // A log file in either the user temp folder or its parent counts as a failure
                    // even when the exit code was 0.
                    if (File.Exists(_sPathWsioTemp + @"\log\aggiorna.log"))
                    {
                        _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento - ERRORE nella aggiornamento dei file.");
                        return false;
                    }
                    if (File.Exists(sPathWsioTempSenzaUtente + @"\log\aggiorna.log"))
                    {
                        _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento - ERRORE nella aggiornamento dei file.");
                        return false;
                    }
                    _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento - TUTTO OK.");
                    return true;
                }
                else
                {
                    // A missing wgdecpio.exe counts as a failure, but Esegui still goes on to
                    // AggiornaCompCritici.
                    _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento - Non esiste il file " + sComandoAggiornamento);
                    return false;
                }
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - LanciaScompattazioneAggiornamento " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - LanciaScompattazioneAggiornamento",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Runs componenti.exe once for the chosen action and waits for it. Success requires exit
        /// code 0 and no componenti.err in the temp log folder. Esegui discards the result and
        /// relies on the timestamp checks instead.
        /// </summary>
        private bool GestioneComponenti(Enumerazioni.AzComponenti pAzione, string pSourcePath,
                                        string pDestPath)
        {
            string sComandoComponenti = string.Empty;
            string sParamComponenti = string.Empty;
            // definisco il comando principale del programma
            sComandoComponenti = "\"" + _sPathClient + "\\bin\\componenti.exe\"";
            // nella direttiva /cpr aggiungo la directory dell'albero /reg nel quale effettuare la scansione
            // al fine di effettuare la copia.
            try
            {
                // Example: CPY with source C:\c\bin\cpy\client and destination C:\c\bin gives
                // -source#"C:\c\bin\cpy\client" -dest#"C:\c\bin" -cpy. FORCECPY adds -force, REG
                // passes no destination, and CPR ends with -cpreg. Any other value leaves the
                // arguments empty.
                if (pAzione.Equals(Enumerazioni.AzComponenti.CPY))
                {
                    sParamComponenti = "-source#" + "\"" + pSourcePath + "\" ";
                    sParamComponenti = sParamComponenti + "-dest#" + "\"" + pDestPath + "\" ";
                    sParamComponenti = sParamComponenti + "-cpy";
                }
                else if (pAzione.Equals(Enumerazioni.AzComponenti.FORCECPY))
                {
                    sParamComponenti = "-source#" + "\"" + pSourcePath + "\" ";
                    sParamComponenti = sParamComponenti + "-dest#" + "\"" + pDestPath + "\" ";
                    sParamComponenti = sParamComponenti + "-cpy -force";
                }
                else if (pAzione.Equals(Enumerazioni.AzComponenti.REG))
                {
                    sParamComponenti = "-source#" + "\"" + pSourcePath + "\" ";
                    sParamComponenti = sParamComponenti + "-reg";
                }
                else if (pAzione.Equals(Enumerazioni.AzComponenti.CPR))
                {
                    sParamComponenti = "-source#" + "\"" + pSourcePath + "\" ";
                    sParamComponenti = sParamComponenti + "-dest#" + "\"" + pDestPath + "\" ";
                    sParamComponenti = sParamComponenti + "-cpreg";
                }
                // The destination is created even for REG, whose arguments do not use it.
                if (!Directory.Exists(pDestPath))
                {
                    Directory.CreateDirectory(pDestPath);
                }

                // A leftover componenti.err from an earlier call is removed so the check after
                // this run is not misread.
                if (File.Exists(_sPathWsioTemp + @"\log\componenti.err"))
                {
                    File.Delete(_sPathWsioTemp + @"\log\componenti.err");
                }
                _Registratore.Write("BPointSp - GestioneComponenti - sComando =" + sComandoComponenti);
                _Registratore.Write("BPointSp - GestioneComponenti - sParametri =" + sParamComponenti);
                Process procInstallaComp = new Process();
                procInstallaComp.StartInfo.FileName = sComandoComponenti.Trim('"');
                procInstallaComp.StartInfo.Arguments = sParamComponenti;
                procInstallaComp.StartInfo.CreateNoWindow = false;
                procInstallaComp.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                // The call blocks until componenti.exe exits. Calls therefore run one after
                // another, and the timestamp checks see finished copies.
                procInstallaComp.Start();
                procInstallaComp.WaitForExit();
                if (procInstallaComp.ExitCode != 0)
                {
                    procInstallaComp.Dispose();
                    _Registratore.Write("BPointSp - GestioneComponenti - ERRORE nell'esecuzione di componenti.exe.");
                    return false;
                }
                procInstallaComp.Dispose();
                if (File.Exists(_sPathWsioTemp + @"\log\componenti.err"))
                {
                    _Registratore.Write("BPointSp - GestioneComponenti - ERRORE nella copia dei file.");
                    return false;
                }
                _Registratore.Write("BPointSp - GestioneComponenti - TUTTO OK.");
                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - GestioneComponenti - " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - GestioneComponenti",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Returns false on the first vallarex.*.dll whose last-write time differs between source
        /// and destination. A destination file that does not exist reads as a different time and
        /// also fails. If there are no matching files in the source, the result is true.
        /// </summary>
        private bool VerificaAggiornamento(string sSourcePath, string sDestPath)
        {
            try
            {
                _Registratore.Write("BPointSp - VerificaAggiornamento - Inizio verifica ");
                DateTime dtmDDest = new DateTime();
                // Trailing backslashes are added so that plain concatenation with a file name
                // gives a valid path.
                if (!(sSourcePath.EndsWith("\\")))
                {
                    sSourcePath += "\\";
                }
                if (!(sDestPath.EndsWith("\\")))
                {
                    sDestPath += "\\";
                }
                // Only the top level of the source is searched. A missing source folder throws,
                // and the catch returns false with a message box.
                string[] fileVallarexDll = Directory.GetFiles(sSourcePath, "vallarex.*.dll");
                foreach (string fileVallarex in fileVallarexDll)
                {
                    #region CONTROLLO TUTTI I FILE IN ORDINE ALFABETICO
                    DateTime dtmS = File.GetLastWriteTime(fileVallarex);
                    string sFileName = Path.GetFileName(fileVallarex);
                    dtmDDest = File.GetLastWriteTime(sDestPath + sFileName);
                    // CompareTo demands equal ticks, so even a one-second difference counts as
                    // misaligned. Example: a source at 10:00:00 and a destination at 10:00:01
                    // return false at once, and later files are not checked.
                    if (dtmS.CompareTo(dtmDDest) != 0)
                    {
                        _Registratore.Write("BPointSp - VerificaAggiornamento - Problema " + fileVallarex + " data " + dtmS.ToString() +
                            "\r\n" + sDestPath + sFileName + " data " + dtmDDest.ToString());
                        return false;
                    }
                    #endregion
                }
                _Registratore.Write("BPointSp - VerificaAggiornamento - Le librerie risultano aggiornate.");
                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - VerificaAggiornamento " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - VerificaAggiornamento",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        /// <summary>
        /// Compares the last-write times of soldebex.exe in the two folders. If either file is
        /// missing, the check returns true, so no kill-and-copy is triggered.
        /// </summary>
        private bool VerificaAggioSoldebex(string sSourcePath, string sDestPath)
        {
            try
            {
                _Registratore.Write("BPointSp - VerificaAggioSoldebex - Inizio verifica ");
                DateTime dtmSDest = new DateTime();
                DateTime dtmDDest = new DateTime();
                // Same trailing-backslash handling as in VerificaAggiornamento.
                if (!(sSourcePath.EndsWith("\\")))
                {
                    sSourcePath += "\\";
                }
                if (!(sDestPath.EndsWith("\\")))
                {
                    sDestPath += "\\";
                }
                if (File.Exists(sSourcePath + @"soldebex.exe"))
                {
                    dtmSDest = File.GetLastWriteTime(sSourcePath + @"soldebex.exe");
                }
                else
                {
                    _Registratore.Write("BPointSp - VerificaAggioSoldebex - Il file " + sSourcePath + @"soldebex.exe non esiste.");
                    return true;
                }
                if (File.Exists(sDestPath + @"soldebex.exe"))
                {
                    dtmDDest = File.GetLastWriteTime(sDestPath + @"soldebex.exe");
                }
                else
                {
                    _Registratore.Write("BPointSp - VerificaAggioSoldebex - Il file " + sDestPath + @"soldebex.exe non esiste.");
                    return true;
                }
                // Exact tick comparison, as in VerificaAggiornamento. A newer destination fails
                // just like an older one.
                if (dtmSDest.CompareTo(dtmDDest) != 0)
                {
                    _Registratore.Write("BPointSp - VerificaAggioSoldebex - Problema soldebex.exe data " + dtmSDest.ToString() +
                        "\r\n" + sDestPath + @"soldebex.exe data " + dtmDDest.ToString());
                    return false;
                }
                _Registratore.Write("BPointSp - VerificaAggioSoldebex - Il soldebex.exe e' aggiornato.");
                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - VerificaAggioSoldebex " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - VerificaAggioSoldebex",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        /// <summary>
        /// Builds the soldebex arguments from the parsed fields in a fixed order. Each set value
        /// adds " -id:value" with a leading space, so the result is either empty or starts with a
        /// space.
        /// </summary>
        private string ComponiLineaComandoSoldebex()
        {
            string sParametri = string.Empty;
            try
            {
                // Example: host srv1, user ann and port 2000 give " -s:srv1 -u:ann -socket:2000".
                if (_sServerHost.Length > 0)
                {
                    sParametri += " -s:" + _sServerHost;
                }
                if (_sServerUser.Length > 0)
                {
                    sParametri += " -u:" + _sServerUser;
                }
                if (_sSSHServerUser.Length > 0)
                {
                    sParametri += " -ussh:" + _sSSHServerUser;
                }
                // Secret values go into the arguments unchanged. MascheraSegreti is applied only
                // to the copy that is logged.
                if (_sServerPassword.Length > 0)
                {
                    sParametri += " -pw:" + _sServerPassword;
                }
                if (_sSSHServerPassword.Length > 0)
                {
                    sParametri += " -pwssh:" + _sSSHServerPassword;
                }
                if (_sSoketSSH.Length > 0)
                {
                    sParametri += " -sktssh:" + _sSoketSSH;
                }
                if (_sSoketSSL.Length > 0)
                {
                    sParametri += " -sktssl:" + _sSoketSSL;
                }
                if (_sTokenSSL.Length > 0)
                {
                    sParametri += " -tokenSSL:" + _sTokenSSL;
                }
                if (_sPortaSocket.Length > 0)
                {
                    sParametri += " -socket:" + _sPortaSocket;
                }
                if (_sInterfacciaGrafica.Length > 0)
                {
                    sParametri += " -if:" + _sInterfacciaGrafica;
                }
                if (_sNextStudioOperatore.Length > 0)
                {
                    sParametri += " -op:" + _sNextStudioOperatore;
                }
                if (_sNextStudioPassword.Length > 0)
                {
                    sParametri += " -po:" + _sNextStudioPassword;
                }
                if (_sTicketDORLEZO.Length > 0)
                {
                    sParametri += " -tk:" + _sTicketDORLEZO;
                }
                if (_sAnnoFiscale.Length > 0)
                {
                    sParametri += " -af:" + _sAnnoFiscale;
                }
                if (_sLineaComandoSoldebex.Length > 0)
                {
                    // The whole -wklc token is quoted so that a value containing spaces reaches
                    // soldebex as one argument. It is not masked in the logs.
                    sParametri += " \"-wklc:" + _sLineaComandoSoldebex + "\"";
                }
                // /am is forwarded as the bare word debug, not as a dash option.
                if (_bAnimateModality)
                {
                    sParametri += " debug";
                }
                if (_bTraceModality)
                {
                    sParametri += " -trace";
                }

                return sParametri;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - ComponiLineaComandoSoldebex " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - ComponiLineaComandoSoldebex",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // On failure an empty string is returned, so the client is then started with no
                // options.
                return string.Empty;
            }
        }

        /// <summary>
        /// Deletes temporary files in three places and logs each file it cannot delete. Only an
        /// error outside the per-file handlers returns false.
        /// </summary>
        private bool PuliziaCartellaTemporanea()
        {
            try
            {
                _Registratore.Write("BPointSp - PuliziaCartellaTemporanea - Entro");
                // CANCELLAZIONE FILE TEMPORANEI WSIO/
                // se esiste non cancello solo il primero file, ci sono quelli temporanei della conversione
                if (Directory.Exists(_sPathWsioTemp + @"\wsio"))
                {
                    _Registratore.Write("BPointSp - PuliziaCartellaTemporanea - " + _sPathWsioTemp + @"\wsio");
                    DirectoryInfo di = new DirectoryInfo(_sPathWsioTemp + @"\wsio");
                    // Every top-level file in temp\wsio is deleted whatever its extension.
                    // Subfolders are left alone.
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        try
                        {
                            fi.Delete();
                        }
                        catch (Exception ex)
                        {
                            _Registratore.Write("BPointSp - PuliziaCartellaTemporanea " + _sPathWsioTemp + @"\wsio" +
                                fi.Name + " " + ex.ToString());
                        }
                    }
                }
                else
                {
                    Directory.CreateDirectory(_sPathWsioTemp + @"\wsio");
                }
                // CANCELLAZIONE FILE TEMPORANEI ..\..\
                // se esiste non cancello solo il primero file, ci sono quelli temporanei della conversione
                if (Directory.Exists(_sPathWsioTemp))
                {
                    _Registratore.Write("BPointSp - PuliziaCartellaTemporanea - " + _sPathWsioTemp);
                    DirectoryInfo di = new DirectoryInfo(_sPathWsioTemp);
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        try
                        {
                            // In the temp root only .pdf, .pcl, .tmp and .log files are deleted,
                            // matched case-insensitively. Files in the log subfolder, such as
                            // aggiorna.log, are not reached because GetFiles does not recurse.
                            if (fi.Name.EndsWith(".pdf", true, null) || fi.Name.EndsWith(".pcl", true, null) ||
                                fi.Name.EndsWith(".tmp", true, null) || fi.Name.EndsWith(".log", true, null))
                            {
                                fi.Delete();
                            }
                        }
                        catch (Exception ex)
                        {
                            _Registratore.Write("BPointSp - PuliziaCartellaTemporanea " + _sPathWsioTemp +
                                fi.Name + " " + ex.ToString());
                        }
                    }
                }
                else
                {
                    // CreateDirectory also creates any missing parent, so this recreates the temp
                    // root together with its wsio folder.
                    Directory.CreateDirectory(_sPathWsioTemp + @"\wsio");
                }
                // CANCELLAZIONE FILE TEMPORANEI ../../
                // se esiste non cancello solo il primero file, ci sono quelli temporanei della conversione
                string sPathWsioTempSenzaUtente = _sPathWsioTemp.Substring(0, _sPathWsioTemp.LastIndexOf(@"\"));
                // Unlike the other two places, the parent's wsio folder is not created when it is
                // absent.
                if (Directory.Exists(sPathWsioTempSenzaUtente + @"\wsio"))
                {
                    _Registratore.Write("BPointSp - PuliziaCartellaTemporanea - " + sPathWsioTempSenzaUtente + @"\wsio");
                    DirectoryInfo di = new DirectoryInfo(sPathWsioTempSenzaUtente + @"\wsio");
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        try
                        {
                            if (fi.Name.EndsWith(".pdf", true, null) || fi.Name.EndsWith(".pcl", true, null) ||
                                fi.Name.EndsWith(".tmp", true, null) || fi.Name.EndsWith(".log", true, null))
                            {
                                fi.Delete();
                            }
                        }
                        catch (Exception ex)
                        {
                            _Registratore.Write("BPointSp - PuliziaCartellaTemporanea " + sPathWsioTempSenzaUtente + @"\wsio" +
                                fi.Name + " " + ex.ToString());
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - PuliziaCartellaTemporanea " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - PuliziaCartellaTemporanea",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Conta il numero di elementi in una cartella WebView2 per la barra di progresso
        /// </summary>
        /// C.2026/-/00054
        private int ContaElementiWebView2(string wkicosimiPath)
        {
            // Counts every file and subfolder below the path, but not the path itself, to size the
            // progress bar. A missing folder or any error yields 1, so each path adds at least one
            // step.
            int count = 0;
            try
            {
                if (Directory.Exists(wkicosimiPath))
                {
                    // Example: two subfolders holding three files in total count 5, which is
                    // exactly the number of steps DeleteDirectoryWithProgress takes for that tree.
                    count += Directory.GetFiles(wkicosimiPath, "*", SearchOption.AllDirectories).Length;
                    count += Directory.GetDirectories(wkicosimiPath, "*", SearchOption.AllDirectories).Length;
                }
            }
            catch { }
            return count > 0 ? count : 1;
        }

        /// <summary>
        /// Cancella la cartella wkicosimi\webview2userdata per tutti i profili utente presenti sulla macchina.
        /// Usa la barra di progresso per mostrare l'avanzamento.
        /// </summary>
        /// C.2025/-/00011
        private bool CleanAllUsersWebView2Data()
        {
            _Registratore.Write("BPointSp - CleanAllUsersWebView2Data - Entro");
            // An empty list returns true without showing the form.
            List<string> wkicosimiPaths = GetAllUsersWebView2Paths();
            if (wkicosimiPaths.Count == 0)
            {
                _Registratore.Write("BPointSp - CleanAllUsersWebView2Data - Nessuna cartella da cancellare.");
                return true;
            }
            // Each path adds at least 1, so the total is never below the number of paths.
            int totalItems = 0;
            foreach (string dir in wkicosimiPaths)
                totalItems += ContaElementiWebView2(dir);
            ProgressBarForm progressForm = null;
            try
            {
                progressForm = new ProgressBarForm();
                progressForm.ProgressBar.Maximum = Math.Max(totalItems, 1); // evita maximum=0
                progressForm.ProgressBar.Value = 0;
                progressForm.Show();
                // The work runs on the calling thread, so Application.DoEvents lets the form
                // repaint between folders and files.
                foreach (string wkicosimiPath in wkicosimiPaths)
                {
                    _Registratore.Write("BPointSp - CleanAllUsersWebView2Data - Processo: " + wkicosimiPath);
                    try
                    {
                        progressForm.SetStatus("Cancellazione: " + wkicosimiPath);
                        // DeleteDirectoryWithProgress logs and swallows its own errors, so a user
                        // folder that cannot be removed does not stop the others.
                        DeleteDirectoryWithProgress(wkicosimiPath, progressForm);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        _Registratore.Write("BPointSp - CleanAllUsersWebView2Data - Accesso negato (ignorato): " + wkicosimiPath + " - " + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        _Registratore.Write("BPointSp - CleanAllUsersWebView2Data - Eccezione (ignorata): " + wkicosimiPath + " - " + ex.ToString());
                    }
                    Application.DoEvents();
                }
                progressForm.SetStatus("Cancellazione completata.");
                progressForm.SetProgress(progressForm.ProgressBar.Maximum); // force progress bar a 100%
                Application.DoEvents();
                Application.DoEvents(); // doppio evento per sicurezza che il form venga ridipinto
                Thread.Sleep(500); // mostra per un attimo lo stato completato
            }
            finally
            {
                // The form is closed even when an exception escapes. Such an exception is not
                // caught here and goes on to Esegui.
                if (progressForm != null)
                    progressForm.Close();
            }
            _Registratore.Write("BPointSp - CleanAllUsersWebView2Data - Esco");
            return true;
        }

        /// <summary>
        /// Elenca tutti i path wkicosimi\webview2userdata presenti per ogni utente del PC.
        /// Usa la cartella profili ufficiale di Windows (ProfileList) invece di inferire dalla struttura Users.
        /// </summary>
        /// C.2025/-/00011
        private List<string> GetAllUsersWebView2Paths()
        {
            List<string> paths = new List<string>();
            try
            {
                // ProfileList under HKLM has one subkey per profile SID. A missing key yields an
                // empty list and does not reach the fallback below.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList"))
                {
                    if (key != null)
                    {
                        foreach (string sid in key.GetSubKeyNames())
                        {
                            try
                            {
                                using (Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(sid))
                                {
                                    if (subKey == null) continue;
                                    // Values that are missing or not strings become null, and that
                                    // profile is skipped.
                                    string profilePath = subKey.GetValue("ProfileImagePath") as string;
                                    if (string.IsNullOrEmpty(profilePath)) continue;
                                    // Espande %SystemDrive% o altre variabili di ambiente
                                    profilePath = Environment.ExpandEnvironmentVariables(profilePath);
                                    string wkicosimiPath = Path.Combine(profilePath, @"AppData\Roaming\wkicosimi\webview2userdata");
                                    if (Directory.Exists(wkicosimiPath))
                                    {
                                        _Registratore.Write("BPointSp - GetAllUsersWebView2Paths - Trovata: " + wkicosimiPath);
                                        paths.Add(wkicosimiPath);
                                    }
                                }
                            }
                            catch (Exception exSid)
                            {
                                // An error on one SID is logged, and the loop moves on to the next
                                // profile.
                                _Registratore.Write("BPointSp - GetAllUsersWebView2Paths - Errore su SID " + sid + ": " + exSid.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The fallback runs only when ProfileList itself cannot be opened or listed. It
                // then checks the current user's roaming folder alone.
                _Registratore.Write("BPointSp - GetAllUsersWebView2Paths - Errore lettura ProfileList: " + ex.ToString());
                // Fallback: inferisce tramite SpecialFolder (profilo corrente uac)
                string fallbackPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "wkicosimi", "webview2userdata");
                if (Directory.Exists(fallbackPath))
                    paths.Add(fallbackPath);
            }
            return paths;
        }

        /// <summary>
        /// Cancella ricorsivamente una cartella avanzando la barra di progresso per ogni elemento.
        /// </summary>
        /// C.2025/-/00011
        private void DeleteDirectoryWithProgress(string targetDir, ProgressBarForm progressForm)
        {
            // Depth-first: the files of this folder first, then each subfolder recursively, then
            // the folder itself. Each file and each subfolder advances the bar by one step.
            try
            {
                foreach (string file in Directory.GetFiles(targetDir))
                {
                    // A file that cannot be deleted still advances the bar, so the step count
                    // matches ContaElementiWebView2.
                    try { File.Delete(file); } catch (Exception exFile) { _Registratore.Write("BPointSp - DeleteDirectoryWithProgress - file: " + file + " - " + exFile.ToString()); }
                    progressForm.SetStatus("Eliminazione file: " + Path.GetFileName(file));
                    // The value is capped so it never exceeds Maximum, even if more items are met
                    // than were counted.
                    if (progressForm.ProgressBar.Value < progressForm.ProgressBar.Maximum)
                        progressForm.ProgressBar.Value++;
                    Application.DoEvents();
                }
                foreach (string subDir in Directory.GetDirectories(targetDir))
                {
                    DeleteDirectoryWithProgress(subDir, progressForm);
                    progressForm.SetStatus("Eliminazione cartella: " + Path.GetFileName(subDir));
                    if (progressForm.ProgressBar.Value < progressForm.ProgressBar.Maximum)
                        progressForm.ProgressBar.Value++;
                    Application.DoEvents();
                }
                // This delete is not recursive. It succeeds only when everything inside was
                // removed; otherwise it throws and the catch below logs it.
                Directory.Delete(targetDir, false);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the parent level goes on with its next
                // subfolder.
                _Registratore.Write("BPointSp - DeleteDirectoryWithProgress - dir: " + targetDir + " - " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes soldebex.exe.manifest and the msxml4 files from reg\system and cpy\system when
        /// present. Each deletion failure is logged separately, so one locked file does not stop
        /// the others.
        /// </summary>
        private bool PuliziaObsoleti()
        {
            try
            {
                _Registratore.Write("BPointSp - PuliziaObsoleti - Entro");
                // Each of the four files is tested and deleted on its own, and the method returns
                // true even if some deletes failed.
                if (File.Exists(_sPathClient + @"\clientgrafico\bin\soldebex.exe.manifest"))
                {
                    _Registratore.Write("BPointSp - PuliziaObsoleti - Esiste il file " + _sPathClient + @"\clientgrafico\bin\soldebex.exe.manifest");
                    try
                    {
                        File.Delete(_sPathClient + @"\clientgrafico\bin\soldebex.exe.manifest");
                        _Registratore.Write("BPointSp - PuliziaObsoleti - Rimosso il file " + _sPathClient + @"\clientgrafico\bin\soldebex.exe.manifest");
                    }
                    catch (Exception ex)
                    {
                        _Registratore.Write("BPointSp - PuliziaObsoleti " + _sPathClient + @"\clientgrafico\bin\soldebex.exe.manifest " + ex.ToString());
                    }
                }
                _Registratore.Write("BPointSp - PuliziaObsoleti - Testo se esiste il file " + _sPathClient + @"\bin\reg\system\msxml4.dll");
                // This block has its own outer try, so even a failing existence check is only
                // logged.
                try
                {
                    if (File.Exists(_sPathClient + "\\bin\\reg\\system\\msxml4.dll"))
                    {
                        _Registratore.Write("BPointSp - PuliziaObsoleti - Esiste il file " + _sPathClient + "\\bin\\reg\\system\\msxml4.dll");
                        try
                        {
                            File.Delete(_sPathClient + "\\bin\\reg\\system\\msxml4.dll");
                            _Registratore.Write("BPointSp - PuliziaObsoleti - Rimosso il file " + _sPathClient + "\\bin\\reg\\system\\msxml4.dll");
                        }
                        catch (Exception ex)
                        {
                            _Registratore.Write("BPointSp - PuliziaObsoleti " + _sPathClient + "\\bin\\bin\\reg\\system\\msxml4.dll " + ex.ToString());
                        }
                    }
                    else
                    {
                        _Registratore.Write("BPointSp - PuliziaObsoleti - NON esiste il file " + _sPathClient + "\\bin\\reg\\system\\msxml4.dll");
                    }
                }
                catch (Exception ex)
                {
                    _Registratore.Write("BPointSp - PuliziaObsoleti " + _sPathClient + "\\bin\\bin\\reg\\system\\msxml4.dll " + ex.ToString());
                }
                // These two files come from cpy\system, while msxml4.dll is taken from reg\system.
                if (File.Exists(_sPathClient + "\\bin\\cpy\\system\\msxml4a.dll"))
                {
                    _Registratore.Write("BPointSp - PuliziaObsoleti - Esiste il file " + _sPathClient + "\\bin\\cpy\\system\\msxml4a.dll");
                    try
                    {
                        File.Delete(_sPathClient + "\\bin\\cpy\\system\\msxml4a.dll");
                        _Registratore.Write("BPointSp - PuliziaObsoleti - Rimosso il file " + _sPathClient + "\\bin\\cpy\\system\\msxml4a.dll");
                    }
                    catch (Exception ex)
                    {
                        _Registratore.Write("BPointSp - PuliziaObsoleti " + _sPathClient + "\\bin\\bin\\cpy\\system\\msxml4a.dll " + ex.ToString());
                    }
                }
                if (File.Exists(_sPathClient + "\\bin\\cpy\\system\\msxml4r.dll"))
                {
                    _Registratore.Write("BPointSp - PuliziaObsoleti - Esiste il file " + _sPathClient + "\\bin\\cpy\\system\\msxml4r.dll");
                    try
                    {
                        File.Delete(_sPathClient + "\\bin\\cpy\\system\\msxml4r.dll");
                        _Registratore.Write("BPointSp - PuliziaObsoleti - Rimosso il file " + _sPathClient + "\\bin\\cpy\\system\\msxml4r.dll");
                    }
                    catch (Exception ex)
                    {
                        _Registratore.Write("BPointSp - PuliziaObsoleti " + _sPathClient + "\\bin\\bin\\cpy\\system\\msxml4r.dll " + ex.ToString());
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("BPointSp - PuliziaObsoleti " + ex.ToString());
                MessageBox.Show(ex.ToString(), "BPointSp - PuliziaObsoleti",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        #endregion

    }
}
