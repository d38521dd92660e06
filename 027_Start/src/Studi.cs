/*
 * Checks that a study workstation is ready, then starts the graphical client soldebex.exe with a
 * command line built from cfg files under the server path and from the shared VALLAREX
 * configuration store. Esegui is the only public method besides the constructor, and it calls the
 * rest in a fixed order: PATH update, argument parsing, file checks, the studisrv service check,
 * command-line composition, the wait on the conversion lock file, and finally the process start.
 * Argument parsing has to come first, because it sets the silent and SAAS flags that every later
 * method reads. Those flags decide whether error boxes appear, which checks are skipped and which
 * cfg file supplies the server name and port. Building the command line also writes server path,
 * name, port and share entries back into the configuration store as a side effect.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using VALLAREX.Configuration;
using VelveDex;

namespace Start
{
    /// <summary>
    /// Launches the graphical terminal client for the sector-study programs. It first checks the
    /// command line, the required files, the compile service and any running conversion. It then
    /// aligns the shared configuration and starts soldebex.exe. Esegui returns 0 on success and
    /// non-zero codes for each failure.
    /// </summary>
    class Studi
    {
        /// <summary>
        /// Integer status codes in exit-code style: TRUE is 0 and FALSE is 1, so a success test
        /// compares with 0 and must never treat these like booleans.
        /// </summary>
        const int TRUE = 0;
        const int FALSE = 1;
        /// <summary>
        /// Number of leading arguments that option parsing skips. DeterminaParametriStudi starts
        /// scanning at index NUM_PARAMETRI_MIN + 1, which is 3, so args[0] to args[2] are never
        /// read here, and fewer than three arguments fails parsing.
        /// </summary>
        const byte NUM_PARAMETRI_MIN = 2;
        /// <summary>
        /// Port that GetPortaSocket returns when prg\etc\studisrv.cfg does not exist. It is kept as
        /// a string because it goes straight into the configuration store and onto the command
        /// line.
        /// </summary>
        const string PORTA_SOCKET_DEFAULT_STUDISRV = "2000";
        private Log _Registratore;
        string[] _sArgs;
        /// <summary>
        /// Text after the "-d" prefix. A first letter F or f turns on silent mode. A first letter c
        /// or C picks the "bcrusti " suffix inside the -wklc argument. The value is padded to 32
        /// characters there.
        /// </summary>
        string _sParametri = string.Empty;
        /// <summary>
        /// Text after the "-as" prefix. It is required for parsing to succeed, and
        /// OttieniAnnualitaJaldarel maps it to the -af flag.
        /// </summary>
        string _sAnnoSolare = string.Empty;
        /// <summary>
        /// The whole "-test..." argument, prefix included. When it is non-empty, Esegui waits for
        /// soldebex and returns its exit code, and silent mode is forced.
        /// </summary>
        string _sModalitaTest = string.Empty;
        /// <summary>
        /// Server root. Every path built from it appends "prg\..." with no separator, so it is
        /// expected to end with a backslash. ComponiLineaComandoSoldebex drops that last character
        /// before storing the path.
        /// </summary>
        string _sPathServer = string.Empty;
        /// <summary>
        /// Client root. Paths built from it begin with "\bin" or "\clientgrafico", so it is
        /// expected without a trailing backslash.
        /// </summary>
        string _sPathClient = string.Empty;
        /// <summary>
        /// When true, the error message boxes are suppressed and errors are only logged. It is
        /// false until DeterminaParametriStudi sets it, so failures during parsing can still show a
        /// box.
        /// </summary>
        bool _bModalitaSilente;
        /// <summary>
        /// Set when prg\etc\sistemasti.cfg exists. It skips the server-file checks, the studisrv
        /// check and the lock-file wait, and it takes server name and port from sistemasti.cfg.
        /// </summary>
        bool _bModalitaSAAS;

        /// <summary>
        /// Stores the two roots and the logger only. Nothing is checked or read from disk until
        /// Esegui runs.
        /// </summary>
        public Studi(string[] args, string sPathServer, string sPathClient,Log Registratore)
        {
            _sArgs = args;
            _Registratore = Registratore;
            _sPathServer = sPathServer;
            _sPathClient = sPathClient;
            _Registratore.Write("Studi costruttore: _sPathServer = " + _sPathServer + " _sPathClient = " + _sPathClient);
        }

        /// <summary>
        /// Runs the whole launch sequence. Return codes: 0 means started or the test passed. 1
        /// means a bad command line, a conversion still in progress, or an exception. 90 means the
        /// compile service is not running. -2 means soldebex.exe is missing. Negative codes from
        /// VerificaFileCritici are passed through unchanged. In test mode, the exit code of soldebex
        /// is returned.
        /// </summary>
        public int Esegui()
        {
            // Declared outside the try so that the catch block can log how far the launch got
            // before an exception.
            string sProgramToRunSTI = string.Empty;
            string sParametri = string.Empty;

            try
            {
                // The client bin folder is added to PATH before anything is launched, so that
                // soldebex.exe can find the DLLs placed there.
                if (Utility.AggiornaVariabileAmbientePath(this._sPathClient + "\\bin"))
                {
                    _Registratore.Write("EseguiStudi - Aggiornamento variabile ambiente path effettuata: " + this._sPathClient + "\\bin");
                }
                // Parsing must come before every other step, because the flags it sets decide
                // below whether message boxes appear and which checks run.
                if (!this.DeterminaParametriStudi(this._sArgs))
                {
                    if (!this._bModalitaSilente)
                    {
                        // string.Format is called with no arguments, so it returns the usage text
                        // unchanged.
                        MessageBox.Show(string.Format("Formato Start <ambiente> <nome prodotto> -as -d", new object[0]), "EseguiStudi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    _Registratore.Write("EseguiStudi - Errore parametri su riga di comando");
                    return FALSE;
                }
                // The result is 0 when every required file exists, otherwise the negative code of
                // the first missing file, or -100 on an exception. Any non-zero result is returned
                // to the caller as it is.
                int iEsitoFileCritici = this.VerificaFileCritici();
                if (iEsitoFileCritici != 0)
                {
                    _Registratore.Write("EseguiStudi - Errore mancano alcuni file fondamentali");
                    return iEsitoFileCritici;
                }

                
                // When any of these three server executables exists, or in SAAS mode, the running
                // check on studisrv.exe is skipped and only logged.
                string sPathTest =
                    this._sPathServer + "prg\\com\\cosimi\\bin\\studisrvb.exe" ;
                string sPathTest2 = this._sPathServer + "prg\\com\\cosimi\\bin\\studisrvt.exe";
                string sPathTest3 = this._sPathServer + "prg\\com\\cosimi\\bin\\studisrvq.exe";
               
                // Example: in a non-SAAS install where none of studisrvb, studisrvt or studisrvq
                // exists, ServizioStudiInEsecuzione runs. If studisrvq.exe alone exists, the else
                // branch only writes the log line.
                if (!File.Exists(sPathTest) && !File.Exists(sPathTest2) && !File.Exists(sPathTest3)  && !_bModalitaSAAS)
                {
                    // ServizioStudiInEsecuzione returns the integer constants. FALSE (1) here
                    // means studisrv.exe could be opened for writing, which is read as not
                    // running.
                    if (ServizioStudiInEsecuzione() == FALSE)
                    {
                        if (!this._bModalitaSilente)
                        {
                            MessageBox.Show(string.Format("Il servizio di compilazione degli studi non e' in esecuzione.\nImpossibile proseguire.", new object[0]), "EseguiStudi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        _Registratore.Write("EseguiStudi - Servizio di compilazione degli studi NON e' in esecuzione");
                        // 90 differs from every other return code, so the caller can tell a
                        // stopped compile service apart from file or parameter errors.
                        return 90;
                    }
                }
                else
                {
                    _Registratore.Write("EseguiStudi - NON verifico studisrv.exe in esecuzione in quanto sono in un multistudio.");
                }
                sProgramToRunSTI = string.Empty;
                // The quoted form only ends up in the log message. Every use as a process file
                // name trims the quotes first, and the existence test uses the bare path.
                sProgramToRunSTI = "\"" + this._sPathClient + "\\clientgrafico\\bin\\soldebex.exe\"";
                if (File.Exists(this._sPathClient + "\\clientgrafico\\bin\\soldebex.exe"))
                {
                    // Besides building the arguments, this call writes entries into the
                    // configuration store. Those writes stay in place even if the lock-file test
                    // below then refuses the launch.
                    sParametri = this.ComponiLineaComandoSoldebex();
                    if (sParametri.Length > 0)
                    {
                        // Runs after the command line is built. It can wait about a minute for
                        // prg\etc\jstuset.lock to go away, and it may ask the user whether to go
                        // on.
                        if (this.TestConversioniInCorso())
                        {
                            #region Caso test connessione
                            // In test mode the launcher waits for soldebex to exit and reports its
                            // exit code. In normal mode it starts the client and returns at once
                            // without waiting.
                            if (this._sModalitaTest.Length > 0)
                            {
                                _Registratore.Write("EseguiStudi - Lancio soldebex in modalita test connessione");
                                Process processTestConnessione = new Process();
                                // Trim removes the surrounding quotes, because StartInfo.FileName
                                // takes a bare path and the arguments are passed separately.
                                processTestConnessione.StartInfo.FileName = sProgramToRunSTI.Trim('"');
                                processTestConnessione.StartInfo.Arguments = sParametri;
                                // The working directory is the client bin folder, the same folder
                                // added to PATH at the start, so relative lookups by soldebex
                                // resolve there.
                                processTestConnessione.StartInfo.WorkingDirectory = this._sPathClient + "\\bin";
                                processTestConnessione.StartInfo.CreateNoWindow = false;
                                processTestConnessione.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                                processTestConnessione.Start();
                                // Blocks with no timeout until soldebex exits. A test run lasts as
                                // long as the client does.
                                processTestConnessione.WaitForExit();
                                if (processTestConnessione.ExitCode != 0)
                                {
                                    _Registratore.Write("EseguiStudi - Test connessione KO codice = " + processTestConnessione.ExitCode.ToString());
                                    //controllare se errore 5
                                    if (processTestConnessione.ExitCode == 5)
                                    {
                                        // vuol dire errore nella gethostbyname del server
                                        _Registratore.Write("EseguiStudi - Test connessione KO errore della gethostbyname");
                                        // Reads the address from IndIpServer.cfg. An empty result,
                                        // meaning the file or the key is absent, leaves STI Server
                                        // Name untouched.
                                        string sNomeMacchina = GetIndirizzoIpServer();
                                        if (sNomeMacchina != string.Empty)
                                        {
                                            //riscrivo la chiave STI_Server_Name reimpostando l'indirizzo ip

                                            VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("STI", "Server", "Name", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sNomeMacchina);
                                            _Registratore.Write("EseguiStudi - Ripristinato il nome del server " + sNomeMacchina);
                                        }
                                    }
                                    // Returns the client's own exit code, such as 5, even after
                                    // the server name was rewritten, so the caller still sees the
                                    // failed test and can run it again.
                                    return processTestConnessione.ExitCode;
                                }
                                else
                                {
                                    _Registratore.Write("EseguiStudi - Test connessione OK ");
                                    // Dispose only releases the local Process object. The child
                                    // has already exited at this point.
                                    processTestConnessione.Dispose();
                                    return 0;
                                }
                            }
                            #endregion

                            #region Caso normale
                            // Normal launch. The same file name, arguments and working directory
                            // as in the test case, but the launcher does not wait. Dispose
                            // releases the handle and does not stop the started client.
                            Process processSoldebex = new Process{
                                StartInfo = { 
                                FileName = sProgramToRunSTI.Trim('"'), 
                                Arguments = sParametri, 
                                WorkingDirectory = this._sPathClient + "\\bin", 
                                CreateNoWindow = false, 
                                WindowStyle = ProcessWindowStyle.Normal } };
                            processSoldebex.Start();
                            processSoldebex.Dispose();
                            return TRUE;
                            #endregion
                        }
                        // Reached when TestConversioniInCorso returned false: either the lock file
                        // was still present and the user answered No, or an exception occurred
                        // there.
                        _Registratore.Write("EseguiStudi - Coversioni ancora in corso");
                        return FALSE;
                    }
                    // An empty argument string means ComponiLineaComandoSoldebex found no STI
                    // server name outside SAAS mode, or caught an exception.
                    _Registratore.Write("EseguiStudi - Errore nella riga di comando per gli studi");
                    return FALSE;
                }
                _Registratore.Write("EseguiStudi - Errore manca il file " + sProgramToRunSTI);
                // -2 is kept apart from the negative codes of VerificaFileCritici (-3 to -5, -10
                // to -13, -100), so a missing client executable can be told apart.
                return -2;
            }
            catch (Exception ex)
            {
                // Any exception in the sequence, including a failed Process.Start, ends here.
                // After logging the state reached, the method returns 1, the same code used for a
                // bad command line.
                _Registratore.Write("Studi - Esegui - " + ex.ToString());
                _Registratore.Write("Studi - Esegui - sProgramToRunSTI = " + sProgramToRunSTI);
                _Registratore.Write("Studi - Esegui - sParametri = " + sParametri);
                _Registratore.Write("Studi - Esegui - WorkingDirectory = " + this._sPathClient + "\\bin");
                if (!this._bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - Esegui", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return FALSE;
            }
        }

        /// <summary>
        /// Scans args[3] onward and fills the option fields, then detects SAAS mode and decides
        /// silent mode. It returns true only when the year is set and at least one of -d or -test
        /// is set. Example: {"a","b","c","-as2024","-dFC"} stores "2024" and "FC" and turns on
        /// silent mode because "FC" starts with F. The same array without "-as2024" returns false.
        /// </summary>
        private bool DeterminaParametriStudi(string[] args)
        {
            try
            {
                // With fewer than three arguments there are no options at all, and the method
                // returns false without checking for SAAS mode.
                if (args.Length >= NUM_PARAMETRI_MIN + 1)
                {
                    for (int i = NUM_PARAMETRI_MIN + 1; i < args.Length; i++)
                    {
                        string sParametro = args[i];
                        // The order of these tests matters. "-d" is tested first, so any argument
                        // starting with "-d" is taken as the study parameter. Only "-test" is
                        // stored whole, with its prefix, because it is passed on verbatim to
                        // soldebex.
                        if (sParametro.Substring(0, 2).Equals("-d"))
                        {
                            this._sParametri = sParametro.Substring(2);
                            _Registratore.Write("Studi - DeterminaParametriStudi - sParametri = " + _sParametri);
                        }
                        else if (sParametro.Substring(0, 3).Equals("-as"))
                        {
                            // Example: "-as2025" stores "2025", which OttieniAnnualitaJaldarel
                            // later turns into an -af flag.
                            this._sAnnoSolare = sParametro.Substring(3);
                            _Registratore.Write("Studi - DeterminaParametriStudi - sAnnoSolare = " + _sAnnoSolare);
                        }
                        else if (sParametro.Substring(0, 5).Equals("-test"))
                        {
                            this._sModalitaTest = sParametro;
                            _Registratore.Write("Studi - DeterminaParametriStudi - _sModalitaTest = " + _sModalitaTest);
                        }
                    }

                    // SAAS detection happens after the loop but before the validity test, so the
                    // flag is already set when parsing then fails.
                    if (File.Exists(this._sPathServer + "prg\\etc\\sistemasti.cfg"))
                    {
                        this._bModalitaSAAS = true;
                        _Registratore.Write("Studi - DeterminaParametriStudi - Sono in modalita' SAAS ");
                    }

                    // A -test run needs no -d value, but the -as year is always required.
                    if ((this._sParametri.Length != 0 || this._sModalitaTest.Length != 0) && (this._sAnnoSolare.Length != 0))
                    {
                        // Silent mode is on for any test run, or when the -d value starts with F
                        // or f. When _sParametri is empty, the condition above ensures the test
                        // flag is non-empty, so the OR stops before Substring is reached.
                        if (this._sModalitaTest.Length > 0 || this._sParametri.Substring(0, 1).ToUpper().Equals("F"))
                        {
                            this._bModalitaSilente = true;
                            _Registratore.Write("Studi - DeterminaParametriStudi - Sono in modalita' silente ");
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception exception)
            {
                // Parsing errors are logged and shown unless silent mode was already set, and the
                // method reports failure as a bad command line.
                _Registratore.Write("Studi - DeterminaParametriStudi " + exception.ToString());
                if (!this._bModalitaSilente)
                {
                    MessageBox.Show(exception.ToString(), "Studi - DeterminaParametriStudi", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the studisrv socket port: the text after "SOCKET=" on the first matching line of
        /// prg\etc\studisrv.cfg. Lines starting with # and lines shorter than two characters are
        /// skipped. The value is cut at the key's length from the start of the line, so the key is
        /// expected at column 0; "SOCKET=2001" gives "2001". A missing file gives the default
        /// "2000". An existing file with no match gives an empty string.
        /// </summary>
        private string GetPortaSocket()
        {
            string sPathFilecfg;
            string sFilePortaSocket = string.Empty;

            try
            {
                sPathFilecfg = this._sPathServer + "prg\\etc\\studisrv.cfg";
                _Registratore.Write("Studi - GetPortaSocket - sPathFilecfg = " + sPathFilecfg);
                if (File.Exists(sPathFilecfg))
                {
                    // All lines are first read into a list and the reader is closed, and only then
                    // is the list scanned for the key.
                    StreamReader reader = new StreamReader(sPathFilecfg);
                    String sContenuto = "";
                    ArrayList sListaSocket = new ArrayList();

                    while (sContenuto != null)
                    {
                        sContenuto = reader.ReadLine();
                        if (sContenuto != null)
                            sListaSocket.Add(sContenuto);
                    }
                    reader.Close();
                    foreach (string sOutput in sListaSocket)
                    {
                        _Registratore.Write("Studi - GetPortaSocket - sOutput = " + sOutput);
                        if (sOutput.Length > 1 && !sOutput.Substring(0, 1).Equals("#"))
                        {
                            int index = 0;
                            string sStrCercato = "SOCKET=";
                            // A line no longer than the key itself cannot carry a value, so it is
                            // not searched.
                            if (sOutput.Length > sStrCercato.Length)
                            {
                                index = sOutput.IndexOf(sStrCercato);
                                _Registratore.Write("Studi - GetPortaSocket - found = " + index.ToString());
                                if (index != -1)
                                {
                                    sFilePortaSocket = sOutput.Substring(sStrCercato.Length);
                                    _Registratore.Write("Studi - GetPortaSocket - Letta la porta " + sFilePortaSocket);
                                    // The first matching line wins, and later SOCKET= lines are
                                    // ignored.
                                    break;
                                }

                            }
                        }
                    }
                }
                else
                    sFilePortaSocket = PORTA_SOCKET_DEFAULT_STUDISRV;

                _Registratore.Write("Studi - GetPortaSocket - ritorno la porta " + sFilePortaSocket);
                return sFilePortaSocket;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - GetPortaSocket - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - GetPortaSocket", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // On an exception, returns whatever had been found before it, usually an empty
                // string, and no default is applied.
                return sFilePortaSocket;
            }
        }

        /// <summary>
        /// Returns the text after "INDIRIZZO IP =" on the first line of prg\etc\IndIpServer.cfg
        /// that contains it, or an empty string when the file or the key is missing. Unlike
        /// GetPortaSocket, it skips no # lines and has no default. The key includes the space
        /// before "=", so a line "INDIRIZZO IP =x" yields "x". Esegui calls it after a test
        /// connection fails with code 5.
        /// </summary>
        private string GetIndirizzoIpServer()
        {
            string sPathFilecfg;
            string sFileNomeMacchina = string.Empty;

            try
            {
                sPathFilecfg = this._sPathServer + "prg\\etc\\IndIpServer.cfg";
                _Registratore.Write("Studi - GetIndirizzoIpServer - sPathFilecfg = " + sPathFilecfg);

                if (File.Exists(sPathFilecfg))
                {
                    StreamReader reader = new StreamReader(sPathFilecfg);
                    String sContenuto = "";
                    ArrayList sFileEntri = new ArrayList();

                    while (sContenuto != null)
                    {
                        sContenuto = reader.ReadLine();
                        if (sContenuto != null)
                            sFileEntri.Add(sContenuto);
                    }
                    reader.Close();
                    foreach (string sOutput in sFileEntri)
                    {
                        _Registratore.Write("Studi - GetIndirizzoIpServer - sOutput = " + sOutput);
                        if (sOutput.Length > 1 )
                        {
                            int index = 0;
                           
                            string sStrCercato = "INDIRIZZO IP =";
                            if (sOutput.Length > sStrCercato.Length)
                            {
                                index = sOutput.IndexOf(sStrCercato);
                                _Registratore.Write("Studi - GetIndirizzoIpServer - found = " + index.ToString());
                                if (index != -1)
                                {
                                    // Like the other readers, the value is taken from the key's
                                    // length onward, so the key is expected at the start of the
                                    // line.
                                    sFileNomeMacchina = sOutput.Substring(sStrCercato.Length);
                                    _Registratore.Write("Studi - GetIndirizzoIpServer - Letta IP " + sFileNomeMacchina);
                                    break;
                                }

                            }
                        }
                    }
                }
                else
                {
                    _Registratore.Write("Studi - GetIndirizzoIpServer - ERRORE il file " + sPathFilecfg + " NON e' presente");
                }

                return sFileNomeMacchina;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - GetIndirizzoIpServer - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - GetIndirizzoIpServer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return sFileNomeMacchina;
            }
        }

        /// <summary>
        /// Returns the server machine name. It first looks for "NOME MACCHINA =" in
        /// IndIpServer.cfg. If that file is missing, it asks Windows for the UNC name behind the
        /// drive of _sPathServer and keeps the host part. An existing file without the key gives an
        /// empty string with no drive lookup. VerificaNomeServer ignores an empty result.
        /// </summary>
        private string GetNomeServer()
        {
            string sPathFilecfg;
            string sNomeServer = string.Empty;

            try
            {
                sPathFilecfg = this._sPathServer + "prg\\etc\\IndIpServer.cfg";
                _Registratore.Write("Studi - GetNomeServer - sPathFilecfg = " + sPathFilecfg);


                if (File.Exists(sPathFilecfg))
                {
                    StreamReader reader = new StreamReader(sPathFilecfg);
                    String sContenuto = "";
                    ArrayList sFileEntri = new ArrayList();

                    while (sContenuto != null)
                    {
                        sContenuto = reader.ReadLine();
                        if (sContenuto != null)
                            sFileEntri.Add(sContenuto);
                    }
                    reader.Close();
                    foreach (string sOutput in sFileEntri)
                    {
                        _Registratore.Write("Studi - GetNomeServer - sOutput = " + sOutput);
                        if (sOutput.Length > 1 )
                        {
                            int index = 0;

                            string sStrCercato = "NOME MACCHINA =";
                            if (sOutput.Length > sStrCercato.Length)
                            {
                                index = sOutput.IndexOf(sStrCercato);
                                _Registratore.Write("Studi - GetNomeServer - found = " + index.ToString());
                                if (index != -1)
                                {
                                    sNomeServer = sOutput.Substring(sStrCercato.Length);
                                    _Registratore.Write("Studi - GetNomeServer - Letta nome macchina " + sNomeServer);
                                    break;
                                }

                            }
                        }
                    }
                }
                else
                {
                    _Registratore.Write("Studi - GetNomeServer - ERRORE il file " + sPathFilecfg + " NON e' presente");
                    // vado a prenderlo da path
                    _Registratore.Write("Studi - GetNomeServer - entro GetRemoteNameInfo con " + this._sPathServer.Substring(0, 2));
                    // Substring(0, 2) is the drive letter and colon of the server root, which only
                    // makes sense when the root is on a mapped drive.
                    RemoteNameInfo di = WNet.GetRemoteNameInfo(this._sPathServer.Substring(0, 2));
                    _Registratore.Write("Studi - GetNomeServer - GetRemoteNameInfo ritorna " + di.universalName);
                    // Cuts out the host. Example: "\\host\share" has its last backslash at index
                    // 6, so Substring(2, 4) gives "host". Start index 2 skips the two leading
                    // backslashes.
                    sNomeServer = di.universalName.Substring(2, di.universalName.LastIndexOf('\\') - 2);
                    _Registratore.Write("Studi - GetNomeServer - sNomeServer " + sNomeServer);

                }
                return sNomeServer;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - GetNomeServer - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - GetNomeServer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Any failure, including a drive that is not mapped, returns the name found so
                // far, usually an empty string.
                return sNomeServer;
            }
        }

        /// <summary>
        /// Reads prg\etc\sistemasti.cfg with every line upper-cased, so the "NOME MACCHINA =" match
        /// ignores case and the returned name is in upper case. sNomeServer keeps its incoming
        /// value when the file or the key is missing. Returns true unless an exception occurs, and
        /// its only caller does not check the result.
        /// </summary>
        private bool GetNomeServerSAAS(ref string sNomeServer)
        {
            string sPathFilecfg;

            try
            {
                sPathFilecfg = this._sPathServer + "prg\\etc\\sistemasti.cfg";
                _Registratore.Write("Studi - GetNomeServerSAAS - sPathFilecfg = " + sPathFilecfg);


                if (File.Exists(sPathFilecfg))
                {
                    StreamReader reader = new StreamReader(sPathFilecfg);
                    String sContenuto = "";
                    ArrayList sFileEntri = new ArrayList();

                    while (sContenuto != null)
                    {
                        sContenuto = reader.ReadLine();
                        if (sContenuto != null)
                            sFileEntri.Add(sContenuto.ToUpper());
                    }
                    reader.Close();
                    foreach (string sOutput in sFileEntri)
                    {
                        _Registratore.Write("Studi - GetNomeServerSAAS - sOutput = " + sOutput);
                        if (sOutput.Length > 1 )
                        {
                            int index = 0;

                            string sStrCercato = "NOME MACCHINA =";
                            if (sOutput.Length > sStrCercato.Length)
                            {
                                index = sOutput.IndexOf(sStrCercato);
                                _Registratore.Write("Studi - GetNomeServerSAAS - found = " + index.ToString());
                                if (index != -1)
                                {
                                    sNomeServer = sOutput.Substring(sStrCercato.Length);
                                    _Registratore.Write("Studi - GetNomeServerSAAS - Letta nome macchina " + sNomeServer);
                                    break;
                                }

                            }
                        }
                    }
                }
                else
                {
                    _Registratore.Write("Studi - GetNomeServerSAAS - ERRORE il file " + sPathFilecfg + " NON e' presente");
                }

                // True even when the file is missing, so false only ever means an exception.
                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - GetNomeServerSAAS - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - GetNomeServerSAAS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
        }

        /// <summary>
        /// Same upper-cased scan of sistemasti.cfg, this time for "SOCKET=". Unlike GetPortaSocket,
        /// # lines are not skipped and no default applies, so sPorta keeps its incoming value when
        /// nothing matches.
        /// </summary>
        private bool GetPortaSocketSAAS(ref string sPorta)
        {
            string sPathFilecfg;

            try
            {
                sPathFilecfg = this._sPathServer + "prg\\etc\\sistemasti.cfg";
                _Registratore.Write("Studi - GetPortaSocketSAAS - sPathFilecfg = " + sPathFilecfg);


                if (File.Exists(sPathFilecfg))
                {
                    StreamReader reader = new StreamReader(sPathFilecfg);
                    String sContenuto = "";
                    ArrayList sFileEntri = new ArrayList();

                    while (sContenuto != null)
                    {
                        sContenuto = reader.ReadLine();
                        if (sContenuto != null)
                            sFileEntri.Add(sContenuto.ToUpper());
                    }
                    reader.Close();
                    foreach (string sOutput in sFileEntri)
                    {
                        _Registratore.Write("Studi - GetPortaSocketSAAS - sOutput = " + sOutput);
                        if (sOutput.Length > 1)
                        {
                            int index = 0;

                            string sStrCercato = "SOCKET=";
                            if (sOutput.Length > sStrCercato.Length)
                            {
                                index = sOutput.IndexOf(sStrCercato);
                                _Registratore.Write("Studi - GetPortaSocketSAAS - found = " + index.ToString());
                                if (index != -1)
                                {
                                    sPorta = sOutput.Substring(sStrCercato.Length);
                                    _Registratore.Write("Studi - GetPortaSocketSAAS - Letta nome macchina " + sPorta);
                                    break;
                                }

                            }
                        }
                    }
                }
                else
                {
                    _Registratore.Write("Studi - GetPortaSocketSAAS - ERRORE il file " + sPathFilecfg + " NON e' presente");
                }

                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - GetPortaSocketSAAS - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - GetPortaSocketSAAS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
        }

        /// <summary>
        /// Derives a folder name from _sPathServer: the text before the first "\studi\" (any case),
        /// minus its first three characters. Example: "D:\apps\studi\sti\" finds the key at index
        /// 7, so the root is "D:\apps" and the result is "apps". "D:\studi\sti\" leaves "D:", which
        /// ends with a colon, so "root" is returned. With no "\studi\", or with it at index 0, the
        /// result is empty.
        /// </summary>
        private string OttieniRootDirecoryInterscambio()
        {
            try
            {
                _Registratore.Write("Studi - OttieniRootDirecoryInterscambio - entro _sPathServer = " + _sPathServer);
                int sIndice = 0;
                string sStringaCercata = @"\studi\";
                sIndice = _sPathServer.ToLower().IndexOf(sStringaCercata);
                if (sIndice > 0)
                {
                    string sRoot = _sPathServer.Substring(0, sIndice);
                    if (sRoot.EndsWith(":"))
                    {
                        _Registratore.Write("Studi - OttieniRootDirecoryInterscambio - ritorno root");
                        return "root";
                    }
                    else
                    {
                        _Registratore.Write("Studi - OttieniRootDirecoryInterscambio - ritorno " + sRoot.Substring(3));
                        return sRoot.Substring(3);
                    }

                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - OttieniRootDirecoryInterscambio - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - OttieniRootDirecoryInterscambio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a calendar year to the soldebex -af flag, including its quotes and a trailing space.
        /// For example, "2024" gives "\"-af:e\" ". A year outside 2010–2026 gives an empty string,
        /// so no -af flag is sent.
        /// </summary>
        private string OttieniAnnualitaJaldarel(string sAnnoSolare)
        {

            // Built by appending to an empty string, so an unmapped year, or an exception, yields
            // "" and the caller adds nothing to the command line.
            string sAnnualitaJaldarel = string.Empty;

            try
            {
                // Years 2026 down to 2015 are separate if statements, and 2014 down to 2010 form
                // an else-if chain. Because the year equals at most one of these texts, at most
                // one flag is ever appended.
                if (sAnnoSolare.Equals("2026"))
                    sAnnualitaJaldarel += "\"-af:*\" ";
                
                if (sAnnoSolare.Equals("2025"))
                    sAnnualitaJaldarel += "\"-af:f\" ";

                if (sAnnoSolare.Equals("2024"))
                    sAnnualitaJaldarel += "\"-af:e\" ";

                if (sAnnoSolare.Equals("2023"))
                    sAnnualitaJaldarel +="\"-af:d\" ";
                
                if (sAnnoSolare.Equals("2022"))
                    sAnnualitaJaldarel +="\"-af:c\" ";
                
                if (sAnnoSolare.Equals("2021"))
                    sAnnualitaJaldarel +="\"-af:b\" ";
                
                if (sAnnoSolare.Equals("2020"))
                    sAnnualitaJaldarel +="\"-af:a\" ";
                
                if (sAnnoSolare.Equals("2019"))
                    sAnnualitaJaldarel +="\"-af:9\" ";
                
                if (sAnnoSolare.Equals("2018"))
                    sAnnualitaJaldarel +="\"-af:8\" ";
                
                if (sAnnoSolare.Equals("2017"))
                    sAnnualitaJaldarel +="\"-af:7\" ";
                
                if (sAnnoSolare.Equals("2016"))
                    sAnnualitaJaldarel +="\"-af:6\" ";
                
                if (sAnnoSolare.Equals("2015"))
                    sAnnualitaJaldarel +="\"-af:5\" ";
                
                if (sAnnoSolare.Equals("2014"))
                    sAnnualitaJaldarel +="\"-af:4\" ";
                else if (sAnnoSolare.Equals("2013"))
                    sAnnualitaJaldarel +="\"-af:3\" ";
                else if (sAnnoSolare.Equals("2012"))
                    sAnnualitaJaldarel +="\"-af:2\" ";
                else if (sAnnoSolare.Equals("2011"))
                    sAnnualitaJaldarel +="\"-af:1\" ";
                else if (sAnnoSolare.Equals("2010"))
                    sAnnualitaJaldarel +="\"-af:0\" ";

                _Registratore.Write("Studi - OttieniAnnualitaJaldarel - ritorno " + sAnnualitaJaldarel);
                return sAnnualitaJaldarel;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - OttieniAnnualitaJaldarel - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - OttieniAnnualitaJaldarel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return sAnnualitaJaldarel;
            }
        }

        /// <summary>
        /// Builds the soldebex argument string and, on the way, aligns the STI and SOLDEBEX entries
        /// in the shared configuration. It returns an empty string when the STI server name is
        /// unset in non-SAAS mode, or on any exception. Esegui treats an empty result as a failure.
        /// </summary>
        private string ComponiLineaComandoSoldebex()
        {
            string stringParametri = string.Empty;

            try
            {
                string sNomeServerSAAS = string.Empty;
                string sNumeroPortaSAAS = string.Empty;
                string sNomeServerFileXml = string.Empty;
                bool bRetVal = false;

                // "__default_value__" is passed as the default. The STI name counts as set only
                // when the read succeeds and returns some other text.
                bRetVal = VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("STI", "Server", "Name", "default", "__default_value__", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref sNomeServerFileXml); 
                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - sNomeServer = " + sNomeServerFileXml);


                // Stores the server root without its last character, the trailing backslash. This
                // write happens before any check, so it takes effect even when the method later
                // returns an empty string.
                VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("STI", "Server", "Path", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, this._sPathServer.Substring(0, this._sPathServer.Length - 1));
                
                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - Riscrivo _sPathServer = " + this._sPathServer.Substring(0, this._sPathServer.Length - 1));

                // In SAAS mode, the name from sistemasti.cfg replaces the one read from the store,
                // and bRetVal is forced to true. If the file gives no name, the store's value,
                // possibly the sentinel, remains and is still tested below.
                if (this._bModalitaSAAS)
                {
                    // le informazioni le prendiamo dal file C:\Norvabex\Studi\sti\prg\etc\sistemasti.cfg
                    LeggiNomeEPortaServerSAAS(ref sNomeServerFileXml, ref sNumeroPortaSAAS);
                    bRetVal = true;
                }
                
                // Everything from here to the return needs a real server name. Otherwise the
                // method logs the error and returns an empty string.
                if (bRetVal && !sNomeServerFileXml.Equals("__default_value__"))
                {
                    // Outside SAAS, VerificaNomeServer may replace the name, both here and in STI
                    // Server Name, with one from IndIpServer.cfg or from the mapped drive.
                    if (!this._bModalitaSAAS)
                        this.VerificaNomeServer(ref sNomeServerFileXml);
                    else
                    {
                        // This second read fills separate variables. The SAAS name and port
                        // written into the SOLDEBEX system and onto the command line come from
                        // sNomeServerSAAS and sNumeroPortaSAAS.
                        bRetVal = this.LeggiNomeEPortaServerSAAS(ref sNomeServerSAAS, ref sNumeroPortaSAAS);
                    }
                    
                    string sNumeroSistemi = string.Empty;
                    // "Sistemi" holds the count of SOLDEBEX SistemaN groups, which are numbered
                    // from Sistema0 to the count minus one.
                    bRetVal = VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Connessione", "Sistemi", "default", "__default_value__", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref sNumeroSistemi);
                    _Registratore.Write("Studi - ComponiLineaComandoSoldebex - sNumeroSistemi = " + sNumeroSistemi);
                    if (bRetVal && !sNumeroSistemi.Equals("__default_value__"))
                    {
                        bool bAltriSistemi = false;
                        string sSistemaLogin = string.Empty;
                        // Convert.ToInt32 throws on non-numeric text. The catch then turns that
                        // into an empty result, which Esegui treats as a failure.
                        int iNumeroSistemi = Convert.ToInt32(sNumeroSistemi);
                        int i = 0;
                        // Looks for the first group whose login is "studi", in any case. After the
                        // break, i is that group's index and is reused below to update it. If none
                        // matches, i ends equal to the count.
                        for (; i < iNumeroSistemi; i++)
                        {
                            bRetVal = VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + i.ToString(), "login", "default", "__default_value__", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref sSistemaLogin);
                            _Registratore.Write("Studi - ComponiLineaComandoSoldebex - sSistemaLogin = " + sSistemaLogin);
                            if (sSistemaLogin.ToLower().Equals("studi"))
                            {
                                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - trovato sistema studi nel file di configurazione XML");
                                bAltriSistemi = true;
                                break; // ipotizziamo che ce n'e' solo 1
                            }
                        }
                        //se non ci sono altri sistemi lo aggiungo 
                        if (!bAltriSistemi)
                        {
                            // Appends a new studi group at the index equal to the old count.
                            // Example: with Sistemi "2", the group Sistema2 is written and the
                            // count becomes "3".
                            VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + sNumeroSistemi, "nome", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sNomeServerFileXml);
                            VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + sNumeroSistemi, "login", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "studi");
                            VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + sNumeroSistemi, "sharesamba", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, this._sPathServer + "prg\\com\\");
                            VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + sNumeroSistemi, "interfaccia", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "VallarexSIOC#");
                            // The port for the new group comes from studisrv.cfg, even in SAAS
                            // mode, where the command line uses the SAAS port instead.
                            VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + sNumeroSistemi, "portasocket", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, GetPortaSocket());
                            iNumeroSistemi++;
                            VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "connessione", "sistemi", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, iNumeroSistemi.ToString());
                        }
                        else //c'e' giá
                        {
                            //se ce ne sono su vado a vedere se ci sono gia i dati corretti e se non li ha riscritti
                            if (!this._bModalitaSAAS)
                            {
                                //Porta socket
                                string sPortaSocket = string.Empty;
                                // Outside SAAS, the existing group's port, name and share are each
                                // compared with the current value and rewritten only when they
                                // differ. Every rewrite is logged.
                                bRetVal = VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + i.ToString(), "portasocket", "default", "__default_value__", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref sPortaSocket);
                                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - Porta Socket letta da file configurazione XML " + sPortaSocket);
                                // studisrv.cfg is read again here. A missing file gives "2000", so
                                // a stored port that differs from "2000" is overwritten.
                                string sPortaSocketRileggere = GetPortaSocket();
                                if (!sPortaSocket.Equals(sPortaSocketRileggere))
                                {
                                    VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + i.ToString(), "portasocket", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sPortaSocketRileggere);
                                    _Registratore.Write("Studi - ComponiLineaComandoSoldebex - Reimposto la porta socket " + sPortaSocketRileggere + " per il sistema" + i.ToString());
                                }

                                // Nome server
                                string sNomeServerXml = string.Empty;
                                bRetVal = VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + i.ToString(), "nome", "default", "__default_value__", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref sNomeServerXml);
                                // This comparison is case-sensitive, unlike the case-insensitive
                                // check in VerificaNomeServer.
                                if (!sNomeServerXml.Equals(sNomeServerFileXml))
                                {
                                    VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + i.ToString(), "nome", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sNomeServerFileXml);
                                    _Registratore.Write("Studi - ComponiLineaComandoSoldebex - Reimposto il nome del server " + sNomeServerFileXml + " per il sistema" + i.ToString());
                                }

                                // share samba
                                string sSistemaShareSamba = string.Empty;
                                bRetVal = VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + i.ToString(), "sharesamba", "default", "__default_value__", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref sSistemaShareSamba);
                                // The expected share is the server root plus "prg\com\", the same
                                // value written when a group is created.
                                if (!sSistemaShareSamba.Equals(this._sPathServer + "prg\\com\\"))
                                {
                                    VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + i.ToString(), "sharesamba", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, this._sPathServer + "prg\\com\\");
                                    _Registratore.Write("Studi - ComponiLineaComandoSoldebex - Reimposto la share samba " + this._sPathServer + "prg\\com\\" + " per il sistema" + i.ToString());
                                }

                            }
                            else // caso saas
                            {
                                // reimposto il nome del serverSAAS
                                VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + i.ToString(), "nome", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sNomeServerSAAS);
                                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - Reimposto il nome del serverSAAS " + sNomeServerSAAS + " per il sistema" + i.ToString());
                                // reimposto la porta socketSAAS
                                VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema" + i.ToString(), "portasocket", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sNumeroPortaSAAS);
                                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - Reimposto la porta socketSAAS " + sNumeroPortaSAAS + " per il sistema" + i.ToString());
                            }
                        }
                    }
                    else
                    {
                        // quando non ci sono sistemi creo di base il sistema studi
                        VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema0", "nome", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sNomeServerFileXml);
                        VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema0", "login", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "studi");
                        VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema0", "sharesamba", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, this._sPathServer + "prg\\com\\");
                        VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema0", "interfaccia", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "VallarexSIOC#");
                        VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Sistema0", "portasocket", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, GetPortaSocket());
                        VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("SOLDEBEX", "connessione", "sistemi", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, "1");

                    }
                    // The -s flag carries the upper-cased SAAS name, or the STI name as checked by
                    // VerificaNomeServer.
                    if (this._bModalitaSAAS == true)
                        stringParametri = "-s:" + sNomeServerSAAS + " ";
                    else
                        stringParametri = "-s:" + sNomeServerFileXml + " ";

                    // In SAAS mode the port comes from sistemasti.cfg and may be empty when the
                    // key is missing. Otherwise studisrv.cfg is read again.
                    if (this._bModalitaSAAS == true)
                        stringParametri = stringParametri + "-socket:" + sNumeroPortaSAAS + " ";
                    else
                    {
                        //recupero porta
                        string sPortaSocket = string.Empty;
                        sPortaSocket = this.GetPortaSocket();
                        stringParametri = stringParametri + "-socket:" + sPortaSocket + " ";
                    }

                    // The current user's local application data folder. The whole -appdata option
                    // is quoted because the path may contain spaces.
                    string strAppDataDirectory = @Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    stringParametri = stringParametri + "\"-appdata:" + strAppDataDirectory + "\" ";
                    stringParametri = stringParametri + "-u:studi ";
                    // Adds the -af flag, which brings its own trailing space, or nothing for a
                    // year outside the mapped range.
                    stringParametri = stringParametri + this.OttieniAnnualitaJaldarel( _sAnnoSolare );

                    // Opens the quoted -wklc argument, a fixed-width text: "STI" plus 12 spaces,
                    // "aa1" plus 4 spaces, "_studi", a suffix chosen from _sParametri, the padded
                    // value, and then blank runs up to the closing quote.
                    stringParametri = stringParametri + "\"-wklc:STI" + (new string(' ', 12));

                    stringParametri = stringParametri + ("aa1" + (new string(' ', 4)));
                    stringParametri = stringParametri + "_studi";

                    if (this._sParametri.Length > 0)
                    {
                        // A value starting with c or C appends "bcrusti " with a trailing space.
                        // Any other value appends "tssstart" with none, so the value follows it
                        // directly.
                        if (this._sParametri.Substring(0, 1).ToLower().Equals("c"))
                        {
                            stringParametri += "bcrusti ";
                        }
                        else
                        {
                            //Nel caso di un parametro corretto (ovvero -dfc / -dlc) aggiungo "tssstart
                            stringParametri += "tssstart";
                        }

                        // Pads the value to 32 (0x20) characters. Example: "FC" gets 30 spaces. A
                        // value longer than 32 characters makes the count negative, so new string
                        // throws and the catch returns an empty string.
                        stringParametri = stringParametri + this._sParametri + (new string(' ', 0x20 - this._sParametri.Length));
                    }
                    else
                    {
                        // With no -d value, as in a test-only run, 40 spaces fill the place of the
                        // suffix and the padded value.
                        stringParametri += (new string(' ', 40));
                    }
                    // Three fixed blank runs of 16, 50 and 60 characters end the -wklc field
                    // before its closing quote.
                    stringParametri += (new string(' ', 0x10));
                    stringParametri += (new string(' ', 50));
                    stringParametri += (new string(' ', 60));
                    stringParametri += "\"";
                    if (this._sModalitaTest.Length > 0)
                    {
                        // The test option is appended after the closing quote, as a separate
                        // argument to soldebex.
                        stringParametri = stringParametri + " " + this._sModalitaTest;
                    }
                    _Registratore.Write("Studi - ComponiLineaComandoSoldebex - ritorno " + stringParametri);
                    return stringParametri;
                }
                // Reached when the STI name is still the sentinel or could not be read. Outside
                // SAAS this is the only non-exception path to an empty result.
                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - ERRORE nella lettura del nome del server");
                return string.Empty;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - ComponiLineaComandoSoldebex - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - ComponiLineaComandoSoldebex", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Decides whether studisrv.exe is running by trying to open the executable for writing,
        /// since Windows refuses write access to an image that is in use. Any exception is read as
        /// running and returns TRUE (0); a missing file or denied access counts too. A successful
        /// open returns FALSE (1).
        /// </summary>
        private int ServizioStudiInEsecuzione()
        {
            try
            {
                _Registratore.Write("Studi - ServizioStudiInEsecuzione - Entro " + this._sPathServer + "prg\\com\\cosimi\\bin\\studisrv.exe");
                File.OpenWrite(this._sPathServer + "prg\\com\\cosimi\\bin\\studisrv.exe");
                _Registratore.Write("Studi - ServizioStudiInEsecuzione - Esco con FALSE");
                return FALSE;
            }
            catch (Exception exception)
            {
                _Registratore.Write("Studi - ServizioStudiInEsecuzione - " + exception.ToString());
                _Registratore.Write("Studi - ServizioStudiInEsecuzione - Esco con TRUE");
                return TRUE;
            }
        }

        /// <summary>
        /// Checks the required files in a fixed order and returns the code of the first one
        /// missing: -3, -4 and -5 for client files, then, outside SAAS only, -10 to -13 for server
        /// files. Returns 0 when every file exists and -100 on an exception. Before the checks,
        /// outside SAAS, it deletes prg\aincorso.tst if present; that file never causes a failure.
        /// </summary>
        private int VerificaFileCritici()
        {
            try
            {
                if (!_bModalitaSAAS && File.Exists(this._sPathServer + "prg\\aincorso.tst"))
                {
                    _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathServer + "prg\\aincorso.tst e' presente.");
                    File.Delete(this._sPathServer + "prg\\aincorso.tst");
                    // Waits one second after the deletion before checking again. If the file is
                    // still there, the only effect is that the removal is not logged.
                    Thread.Sleep(1000);
                    if (!File.Exists(this._sPathServer + "prg\\aincorso.tst"))
                    {
                        _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathServer + "prg\\aincorso.tst e' stato rimosso.");
                    }
                }
                _Registratore.Write("Studi - VerificaFileCritici - Entro");
                if (!File.Exists(this._sPathClient + "\\bin\\vallarex.sio.sap.soldebex.dll"))
                {
                    if (!this._bModalitaSilente)
                    {
                        MessageBox.Show(string.Format("E' stata rilevata l'assenza del seguente file " + this._sPathClient + "\\bin\\vallarex.sio.sap.soldebex.dll\nNon e' possibile procedere.", new object[0]), "VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathClient + "\\bin\\vallarex.sio.sap.soldebex.dll non e' presente.");
                    _Registratore.Write("Studi - VerificaFileCritici - ritorno -3");
                    return -3;
                }
                if (!File.Exists(this._sPathClient + "\\bin\\gzcpio32.exe"))
                {
                    if (!this._bModalitaSilente)
                    {
                        MessageBox.Show(string.Format("E' stata rilevata l'assenza del seguente file " + this._sPathClient + "\\bin\\gzcpio32.exe\nNon e' possibile procedere.", new object[0]), "VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathClient + "\\bin\\gzcpio32.exe non e' presente.");
                    _Registratore.Write("Studi - VerificaFileCritici - ritorno -4");
                    return -4;
                }
                if (!File.Exists(this._sPathClient + "\\bin\\wgdedir.exe"))
                {
                    if (!this._bModalitaSilente)
                    {
                        MessageBox.Show(string.Format("E' stata rilevata l'assenza del seguente file " + this._sPathClient + "\\bin\\wgdedir.exe\nNon e' possibile procedere.", new object[0]), "VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathClient + "\\bin\\wgdedir.exe non e' presente.");
                    _Registratore.Write("Studi - VerificaFileCritici - ritorno -5");
                    return -5;
                }
                // Server-side executables are only required outside SAAS mode. The order of these
                // checks decides which code is returned when several files are missing.
                if (!_bModalitaSAAS)
                {
                    if (!File.Exists(this._sPathServer + "prg\\com\\cs\\chksogei.exe"))
                    {
                        if (!this._bModalitaSilente)
                        {
                            MessageBox.Show(string.Format("E' stata rilevata l'assenza del seguente file " + this._sPathServer + "prg\\com\\cs\\chksogei.exe\nNon e' possibile procedere.", new object[0]), "VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathServer + "prg\\com\\cs\\chksogei.exe non e' presente.");
                        _Registratore.Write("Studi - VerificaFileCritici - ritorno -10");
                        return -10;
                    }
                    if (!File.Exists(this._sPathServer + "prg\\com\\bin\\wgdedir.exe"))
                    {
                        if (!this._bModalitaSilente)
                        {
                            MessageBox.Show(string.Format("E' stata rilevata l'assenza del seguente file " + this._sPathServer + "prg\\com\\bin\\wgdedir.exe\nNon e' possibile procedere.", new object[0]), "VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathServer + "prg\\com\\bin\\wgdedir.exe non e' presente.");
                        _Registratore.Write("Studi - VerificaFileCritici - ritorno -11");
                        return -11;
                    }
                    if (!File.Exists(this._sPathServer + "prg\\com\\cosimi\\bin\\wginpo3.exe"))
                    {
                        if (!this._bModalitaSilente)
                        {
                            MessageBox.Show(string.Format("E' stata rilevata l'assenza del seguente file " + this._sPathServer + "prg\\com\\cosimi\\bin\\wginpo3.exe\nNon e' possibile procedere.", new object[0]), "VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathServer + "prg\\com\\cosimi\\bin\\wginpo3.exe non e' presente.");
                        _Registratore.Write("Studi - VerificaFileCritici - ritorno -12");
                        return -12;
                    }
                    if (!File.Exists(this._sPathServer + "prg\\com\\cosimi\\bin\\studisrv.exe"))
                    {
                        if (!this._bModalitaSilente)
                        {
                            MessageBox.Show(string.Format("E' stata rilevata l'assenza del seguente file " + this._sPathServer + "prg\\com\\cosimi\\bin\\studisrv.exe\nNon e' possibile procedere.", new object[0]), "VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        _Registratore.Write("Studi - VerificaFileCritici - Il file " + this._sPathServer + "prg\\com\\cosimi\\bin\\studisrv.exe non e' presente.");
                        _Registratore.Write("Studi - VerificaFileCritici - ritorno -13");
                        return -13;
                    }
                }

                _Registratore.Write("Studi - VerificaFileCritici - Esco ritorno 0 tutto OK");

                return 0;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - VerificaFileCritici - " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - VerificaFileCritici", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return -100;
            }
        }

        /// <summary>
        /// Returns true when the launch may go ahead: at once in SAAS mode, or as soon as
        /// prg\etc\jstuset.lock is absent. While the lock exists it polls up to 30 times, sleeping
        /// 2 seconds before each look, about 60 seconds in total. A lock not written for more than
        /// 45 seconds is deleted, and the launch goes ahead. After the last poll the user is asked,
        /// and Yes deletes the lock.
        /// </summary>
        private bool TestConversioniInCorso()
        {
            try
            {
                if (this._bModalitaSAAS)
                {
                    _Registratore.Write("Studi - TestConversioniInCorso - caso SAAS procedo senza verifica conversioni");
                    return true;
                }

                // i runs from 1 to 30, so there are at most 30 sleeps of 2 seconds before the
                // prompt.
                for (int i = 1; i < 31; i++)
                {
                    if (File.Exists(this._sPathServer + @"\prg\etc\jstuset.lock"))
                    {
                        _Registratore.Write("Studi - TestConversioniInCorso - Presente il file jstuset.lock ATTENDO");
                        Thread.Sleep(2000);
                        DateTime dtUltimaScrittura = File.GetLastWriteTime(this._sPathServer + @"\prg\etc\jstuset.lock");
                        _Registratore.Write("Studi - TestConversioniInCorso - Data ultima scrittura del file " + dtUltimaScrittura.ToString());
                        DateTime now = DateTime.Now;
                        _Registratore.Write("Studi - TestConversioniInCorso - Ora " + now.ToString());
                        TimeSpan span = now.Subtract(dtUltimaScrittura);
                        // 0x2d is 45 seconds. Example: a lock last written 50 seconds ago is
                        // deleted on the first poll. One written 10 seconds ago keeps the loop
                        // going until it ages past 45 seconds or the polls run out.
                        if (span.TotalSeconds > 0x2d)
                        {
                            _Registratore.Write("Studi - TestConversioniInCorso - Elimino il file Trascorsi piu' di 45 secondi");
                            File.Delete(this._sPathServer + @"\prg\etc\jstuset.lock");
                            _Registratore.Write("Studi - TestConversioniInCorso - PROCEDO");
                            return true;
                        }
                        continue;
                    }
                    _Registratore.Write("Studi - TestConversioniInCorso - PROCEDO");
                    return true;
                }
                _Registratore.Write("Studi - TestConversioniInCorso - Il file jstuset.lock e' ancora presente");
                // This prompt is shown whatever the silent flag says, so a silent or test run can
                // stop here and wait for an answer.
                DialogResult result = MessageBox.Show("E' stata riscontrata un anomalia in accesso agli studi.\nSi desidera procedere ?", "Studi di settore",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    _Registratore.Write("Studi - TestConversioniInCorso - Elimino il file");
                    File.Delete(this._sPathServer + @"\prg\etc\jstuset.lock");
                    _Registratore.Write("Studi - TestConversioniInCorso - PROCEDO");
                    return true;
                }
                // No leaves the lock in place and returns false. Esegui then logs that conversions
                // are still in progress and returns 1.
                return false;
            }
            catch (Exception exception)
            {
                _Registratore.Write("Studi - TestConversioniInCorso " + exception.ToString());
                if (!this._bModalitaSilente)
                {
                    MessageBox.Show(exception.ToString(), "Studi - TestConversioniInCorso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
        }

        /// <summary>
        /// Fills both ref values from sistemasti.cfg through the two SAAS readers. Each value keeps
        /// its incoming content when its key or the file is missing. The readers' own results are
        /// not checked, so this returns true unless an exception reaches its catch.
        /// </summary>
        private bool LeggiNomeEPortaServerSAAS(ref string sNomeServer, ref string sNumeroPorta)
        {
            try
            {
                _Registratore.Write("Studi - LeggiNomeEPortaServerSAAS - Entro con sNomeServer = " + sNomeServer);
                GetNomeServerSAAS(ref sNomeServer);
                _Registratore.Write("Studi - LeggiNomeEPortaServerSAAS - sNomeServer = " + sNomeServer);
                GetPortaSocketSAAS(ref sNumeroPorta);
                _Registratore.Write("Studi - LeggiNomeEPortaServerSAAS - sNumeroPorta = " + sNumeroPorta);
                return true;
            }
            catch (Exception exception)
            {
                _Registratore.Write("Studi - LeggiNomeEPortaServerSAAS " + exception.ToString());
                if (!this._bModalitaSilente)
                {
                    MessageBox.Show(exception.ToString(), "Studi - LeggiNomeEPortaServerSAAS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
        }

        /// <summary>
        /// Checks the STI server name and may replace it, both in the ref argument and in STI
        /// Server Name. A name with exactly three dots is treated as an address. It is accepted
        /// when the server root is on a non-remote drive, or when studisrv.cfd can be reached
        /// through that address on the mapped share. Otherwise, a non-empty name from GetNomeServer
        /// replaces it when it differs, ignoring case. Returns false only on an exception.
        /// </summary>
        private bool VerificaNomeServer(ref string sNomeServerFileXml)
        {
            try
            {
                _Registratore.Write("Studi - VerificaNomeServer - Entro con sNomeServerFileXml = " + sNomeServerFileXml);

                // vado a vedere quanti punti ci sono nella stringa del nome server, perche' se la macchina e' un sistema vedo un indirizzo ip che mi da
                // lui e non riesce mai a verificare per eventuali ip cambiati
                int iNumeroPunti = FindAllChar('.', sNomeServerFileXml);
                _Registratore.Write("Studi - VerificaNomeServer - trovati numero " + iNumeroPunti.ToString() + " caratteri . ");
                if (iNumeroPunti == 3)
                {
                    // questo e' il caso ip ethernet
                    if (WNet.GetDriveType(_sPathServer.Substring(0, 3)) == WNet.DriveType.Remote)
                    {
                        _Registratore.Write("Studi - VerificaNomeServer - " + this._sPathServer.Substring(0, 3) + "e' un drive di rete.");
                        //recupero il nome share dal drive
                        RemoteNameInfo di = WNet.GetRemoteNameInfo(this._sPathServer.Substring(0, 2));
                        _Registratore.Write("Studi - VerificaNomeServer - universalName = " + di.universalName);
                        string strNomeShare = string.Empty;
                        if (di.universalName.LastIndexOf('\\') != -1)
                        {
                            // strNomeShare keeps its leading backslash. Example: "\\host\share"
                            // gives "\share", which is joined directly after the address below.
                            strNomeShare = di.universalName.Substring(di.universalName.LastIndexOf('\\'));
                            _Registratore.Write("Studi - VerificaNomeServer - sNomeShare = " + strNomeShare);
                        }
                        string sPathTest = string.Empty;
                        // The subfolder depends on which of two installation folder names appears
                        // in the server root. With neither, sPathTest stays empty, File.Exists
                        // returns false, and the fallback below runs.
                        if (this._sPathServer.ToLower().IndexOf("norvabex") != -1)
                        {
                            sPathTest = @"\\" + sNomeServerFileXml + strNomeShare + @"\ipsoware\studi\sti\prg\etc\studisrv.cfd";
                        }
                        else if (this._sPathServer.ToLower().IndexOf("pragmaw") != -1)
                        {
                            sPathTest = @"\\" + sNomeServerFileXml + strNomeShare + @"\pragmaw\studi\sti\prg\etc\studisrv.cfd";
                        }
                        _Registratore.Write("Studi - VerificaNomeServer - sPathTest = " + sPathTest);
                        if (!File.Exists(sPathTest))
                        {
                            _Registratore.Write("Studi - VerificaNomeServer - NON esiste il file sPathTest = " + sPathTest);
                        }
                        else
                        {
                            _Registratore.Write("Studi - VerificaNomeServer - il file sPathTest = " + sPathTest + " e' raggiungibile quindi ip ok");
                            return true;
                        }
                    }
                    else // e' un drive fisso
                    {
                        _Registratore.Write("Studi - VerificaNomeServer - " + this._sPathServer.Substring(0, 3) + " e' un drive fisso.");
                        return true;
                    }
                }

                // Reached for any name that is not a three-dot address, and for an address on a
                // remote drive whose share test failed.
                string sNomeServer = string.Empty;
                //recuperiamo il nome server 
                sNomeServer = GetNomeServer();

                _Registratore.Write("Studi - VerificaNomeServer - Entro con sNomeServer = " + sNomeServer);

                if (sNomeServer != string.Empty)
                {
                    // Case-insensitive, so a name differing only in case is left as it is and
                    // nothing is written.
                    if (!sNomeServerFileXml.ToLower().Equals(sNomeServer.ToLower()))
                    {
                        VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter("STI", "Server", "Name", "default", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, sNomeServer);
                        sNomeServerFileXml = sNomeServer;
                        _Registratore.Write("Studi - VerificaNomeServer - Aggiornato sNomeServerFileXml = " + sNomeServerFileXml);

                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                _Registratore.Write("Studi - VerificaNomeServer " + ex.ToString());
                if (!_bModalitaSilente)
                {
                    MessageBox.Show(ex.ToString(), "Studi - VerificaNomeServer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
        }

        /// <summary>
        /// Counts how often target occurs in searched by calling IndexOf repeatedly, each search
        /// starting one position after the last hit. Example: "a.b.c.d" gives 3, and an empty
        /// string gives 0. The count argument, Length - firstIndex - 1, is exactly the remaining
        /// text, so a hit on the last character ends with a zero-length search that returns -1.
        /// </summary>
        static int FindAllChar(char target, string searched)
        {
            int firstIndex = -1;
            int numberOfDotsInString = 0;
            while (true)
            {
                firstIndex = searched.IndexOf(target, firstIndex + 1, searched.Length - firstIndex - 1);
                if (firstIndex < 0)
                    break;
                numberOfDotsInString = numberOfDotsInString + 1;
            }

            return numberOfDotsInString;
        }

        /// <summary>
        /// Returns true only when opening the file for exclusive read-write fails with an
        /// IOException whose Win32 code is a sharing or lock violation. A successful open, a
        /// missing file or any other error returns false.
        /// </summary>
        private bool FileBloccato(string filePath)
        {
            try
            {
                File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                return false;
            }
            catch (Exception ex)
            {
                if (ex is IOException)
                {
                    if (IsFileLocked(ex))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The low 16 bits of the HRESULT hold the Win32 error code. 32 is ERROR_SHARING_VIOLATION
        /// and 33 is ERROR_LOCK_VIOLATION, the two codes meaning another process holds the file.
        /// </summary>
        private static bool IsFileLocked(Exception exception)
        {
            int errorCode = System.Runtime.InteropServices.Marshal.GetHRForException(exception) & ((1 << 16) - 1);
            return errorCode == 32 || errorCode == 33;
        }

    }
}
