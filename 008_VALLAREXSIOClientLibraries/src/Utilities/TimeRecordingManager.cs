using System;
using System.Diagnostics;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Log;
using VALLAREX.Configuration;

namespace VALLAREX.SIO.Client.Libraries.Utilities
{
    /// <summary>
    /// All state is static and shared by the timer, the window procedure and the keyboard filter,
    /// each of which changes the recording state by calling bpspRecording.
    /// </summary>
    public class TimeRecordingManager
    {
        // parametri da configurare
        public static string FILE_PREFIX = "bpsp";
        /// <summary>
        /// Daily file names are FILE_PREFIX, then eight date digits in yyyyMMdd, then this suffix.
        /// RemoveOlderFile reads the digits right after the prefix, so changing the prefix or the
        /// date width changes which files it moves.
        /// </summary>
        public static string FILE_POSTFIX = "automatictimerecording.txt";
        public static string FOLDER_PREFIX = "bpsp_recording";
        public static string DELETED_FILE_PREFIX = "_";
        /// <summary>
        /// Idle threshold in milliseconds, used only as the configuration default; a configured
        /// value that fails to parse becomes 0 instead.
        /// </summary>
        public static long DEFAULT_RECORDING_SLEEP = 120000;
        /// <summary>
        /// Retention in days for RemoveOlderFile: files dated this many days back or older are
        /// moved away.
        /// </summary>
        public static int DEFAULT_RECORDING_PERIOD = 365;
        public static bool DEFAULT_RECORDING_ENABLED = true;
        #region variabili di campo

        public static string _operationType; 
        public static string _sessionCustomerID;
        public static string _sessionServiceID;
        public static string _sessionPathSIS;
        public static string _sessionDSIsInstalled;
        public static string _sessionCustomerCode;
        public static string _terminalID;
        public static string _officeID;
        
        public static string _recordingBuffer;
        public static string _recordingFolderRoot;
        public static bool _recordingEnabled;
        public static RecordingState _recordingState;

        public static string _recordingEnabledString;
        public static string _recordingPeriodString;
        public static string _recordingSleepString;
        public static int _recordingPeriodNumber;
        /// <summary>
        /// Idle threshold in milliseconds; a value of 0 or less leaves the keyboard timer stopped.
        /// </summary>
        public static int _recordingSleepNumber;
        public static string _recordingFolderName;
        /// <summary>
        /// Computed once in the static constructor from the current date, so a process still
        /// running after midnight keeps writing to the earlier day's file.
        /// </summary>
        public static string _recordingFileName;
        /// <summary>
        /// Stack of nested sessions. The top session supplies every field of a written line, and an
        /// sp of -1 is treated here as empty.
        /// </summary>
        public static TimeRecordingStack sessionStack;
        public static TimeRecordingEventManager eventManager;

        /// <summary>
        /// Time of the last key message, set by every W call even when that call changes no state.
        /// </summary>
        public static DateTime lastKeyPressed;
        /// <summary>
        /// Time of the previous timer tick; a gap larger than the idle threshold means ticks
        /// stopped arriving for a while.
        /// </summary>
        public static DateTime lastInterval;

        #endregion

        #region variabili private
        private TimeRecordingStack recordingStack = new TimeRecordingStack();
        private static System.Windows.Forms.Timer _keyboardTimer;

        /// <summary>
        /// Serializes bpspRecording. Because C# locks are reentrant on the same thread, its nested
        /// C and B calls do not deadlock.
        /// </summary>
        private static object lockObjectRecording = new object();
        /// <summary>
        /// Serializes appends to the recording file.
        /// </summary>
        private static object lockObjectWriting = new object();
        private static object lockObjectInserting = new object();

        #endregion

        /// <summary>
        /// Runs once before the first use of any static member, so configuration is read and the
        /// timer is set up before the first recording call.
        /// </summary>
        static TimeRecordingManager()
        {
            SIOLog.WriteMessage("TimeRecordingManager - Inizio costruttore statico", SIOLogType.TIMERECORDINGWRITE);
            // init oggetti di sessione
            sessionStack = new TimeRecordingStack();
            eventManager = new TimeRecordingEventManager();
            _keyboardTimer = new System.Windows.Forms.Timer();

            // init variabili 
            lastKeyPressed = DateTime.Now;
            lastInterval = DateTime.Now;
            _recordingState = RecordingState.NO;

            // Period and sleep are read from the system file too; a non-numeric value reaches the
            // int.Parse fallbacks below.
            VALLAREXConfigStorage.GetParameter("System", "Applicativi", "timerecording", "recordingenabled", DEFAULT_RECORDING_ENABLED.ToString(), VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref _recordingEnabledString);
            VALLAREXConfigStorage.GetParameter("System", "Applicativi", "timerecording", "recordingperiod", DEFAULT_RECORDING_PERIOD.ToString(), VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref _recordingPeriodString);
            VALLAREXConfigStorage.GetParameter("System", "Applicativi", "timerecording", "recordingsleep", DEFAULT_RECORDING_SLEEP.ToString(), VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref _recordingSleepString);

            // A value other than true or false (case-insensitive) falls back to the default, which
            // keeps recording on.
            try { _recordingEnabled = bool.Parse(_recordingEnabledString); }
            catch (Exception exc)
            {
                _recordingEnabled = DEFAULT_RECORDING_ENABLED;
                SIOLog.WriteMessage("TimeRecordingManager - Caricamento default recording enabled (" + _recordingEnabled.ToString() + ") - " + exc.Message, SIOLogType.TIMERECORDINGWRITE);
            }

            try { _recordingPeriodNumber = int.Parse(_recordingPeriodString); }
            catch (Exception exc)
            {
                _recordingPeriodNumber = DEFAULT_RECORDING_PERIOD;
                SIOLog.WriteMessage("TimeRecordingManager - Caricamento default recording period (" + _recordingPeriodNumber.ToString() + "): - " + exc.Message, SIOLogType.TIMERECORDINGWRITE);
            }

            // Unlike the other two settings, a failed parse here gives 0 rather than the
            // configured default, which keeps the timer below from starting.
            try { _recordingSleepNumber = int.Parse(_recordingSleepString); }
            catch (Exception exc)
            {
                _recordingSleepNumber = 0;
                SIOLog.WriteMessage("TimeRecordingManager - Caricamento default recording sleep (" + _recordingSleepNumber.ToString() + "): - " + exc.Message, SIOLogType.TIMERECORDINGWRITE);
            }

            // Idle detection runs only for a positive threshold; the Windows Forms timer raises
            // Tick on the UI message loop once per second.
            if (_recordingSleepNumber > 0)
            {
                _keyboardTimer.Interval = 1000; // evento ogni secondo
                _keyboardTimer.Start();
                _keyboardTimer.Tick += new EventHandler(_keyboardTimer_Tick);
            }

            //variaibili funzionali
            _recordingFolderRoot = SIOParameter.PathApplicativo + "\\" + FOLDER_PREFIX;
            // The name is bpsp, then the day as eight digits, then automatictimerecording.txt.
            _recordingFileName = FILE_PREFIX + DateTime.Now.ToString("yyyyMMdd") + FILE_POSTFIX;
            _recordingBuffer = String.Empty;

            SIOLog.WriteMessage("TimeRecordingManager - Fine costruttore statico", SIOLogType.TIMERECORDINGWRITE);
        }

        /// <summary>
        /// Each second, sends S when the time since the last key, or since the previous tick,
        /// exceeds the threshold. With 120000 ms and the last key 121 seconds ago, S is recorded
        /// with the previous tick's time, about one second earlier. Later ticks keep calling S, but
        /// bpspRecording ignores S while the state is PAUSED or NO. The next key then sends W,
        /// which resumes.
        /// </summary>
        private static void _keyboardTimer_Tick(object sender, EventArgs e)
        {
            // verifica se il computer è stato in standby più del Sleep
            if ((DateTime.Now - lastInterval).TotalMilliseconds > _recordingSleepNumber)
            {
                // A gap between ticks only adds log lines here; the recording happens in the check
                // below.
                SIOLog.WriteMessage("TimeRecordingManager - Caso di Freeze - TickCheck lastInterval=" + lastInterval.ToString(), SIOLogType.TIMERECORDINGWRITE);
                SIOLog.WriteMessage("TimeRecordingManager - TickCheck DateTime.Now=" + DateTime.Now.ToString() + " lastInterval=" + lastInterval.ToString() + " lastKeyPressed=" + lastKeyPressed.ToString(), SIOLogType.TIMERECORDINGWRITE);            
            }
            // verifica se è passato più del Sleep sia dall'ultimo intervallo che dell'ultimo keyup
            if ((DateTime.Now - lastKeyPressed).TotalMilliseconds > _recordingSleepNumber ||
                (DateTime.Now - lastInterval).TotalMilliseconds > _recordingSleepNumber)
            { 
                // Dating S at lastInterval places the pause at the last moment the process was
                // known to be ticking, before any gap.
                bpspRecording("S", lastInterval); 
            }
            // Updated after the checks, so the next tick measures its gap from this one.
            lastInterval = DateTime.Now;
        }

        /// <summary>
        /// Parses the fixed-layout session string into the shared session fields, then records the
        /// operation. The layout is: characters 0-6 customer ID, 7-13 service ID, 14-63 path, 64
        /// the installed flag, and 65 onward the customer code.
        /// </summary>
        public static void bpspRecording(string pOperationType, string pSessionData, string pTerminal, string pOffice)
        {
            _operationType = pOperationType;
            // These two cuts are outside any try, so a string shorter than 14 characters throws to
            // the caller before anything is recorded.
            _sessionCustomerID = pSessionData.Substring(0, 7);
            _sessionServiceID = pSessionData.Substring(7, 7);
            _terminalID = pTerminal;
            _officeID = pOffice;
            // Each later part becomes empty when the string is too short for it. A 40-character
            // string yields no path at all, since Substring(14, 50) needs 64 characters. A string
            // of exactly 65 characters gives an empty customer code without throwing.
            try { _sessionPathSIS = pSessionData.Substring(14, 50); }
            catch { _sessionPathSIS = String.Empty;  }
            try { _sessionDSIsInstalled = pSessionData.Substring(64,1); }
            catch { _sessionDSIsInstalled = String.Empty; }
            try { _sessionCustomerCode = pSessionData.Substring(65); }
            catch { _sessionCustomerCode = String.Empty; }
            
            SIOLog.WriteMessage("TimeRecordingManager - Parametri SIO ricevuti: \"" + pSessionData + "\"", SIOLogType.TIMERECORDINGWRITE);
            bpspRecording(pOperationType);
        }

        /// <summary>
        /// Records the operation dated now.
        /// </summary>
        public static void bpspRecording(string pOperationType) { bpspRecording(pOperationType, DateTime.Now); }
        /// <summary>
        /// Runs the state step for the code, makes sure the folder exists, appends one line for the
        /// top session, and for F unwinds the stack. Codes with no state step (C, B, F and any
        /// other string) are always written. Exceptions inside the try are logged, not rethrown.
        /// </summary>
        public static void bpspRecording(string pOperationType, DateTime pRecordingDate)
        {
            lock (lockObjectRecording)
            {
                // Disabled recording makes every code a no-op, including I, so no hooks get
                // installed.
                if (!_recordingEnabled) { return; }
                try
                {
                    if (pOperationType == "I")
                    {
                        // stato
                        _recordingState = RecordingState.YES;
                        // creazione sessione
                        TimeRecordingSession rs = new TimeRecordingSession(Guid.NewGuid(), SIOParameter.ClientTrademark, _officeID, SIOParameter.ClientOperatore, _operationType, _sessionCustomerID, _sessionServiceID, 0, _terminalID, _sessionPathSIS);
                        // torno indietro se devo inserire su base dati
                        if (sessionStack.sp != -1)
                        {
                            // When a session is already open, a C line is written for it, with its
                            // own GUID and file, before the new session is pushed.
                            bpspRecording("C");
                        }

                        // push su stack
                        sessionStack.PushSession(rs);

                        // cartella del giorno
                        _recordingFolderName = _recordingFolderRoot + "\\" + sessionStack.GetSession()._bpspTerminalID;
                        
                        //imposto il buffer predefinito
                        _recordingBuffer = _recordingFolderName + "\\" + _recordingFileName;

                        //rimuovo file obsoleti
                        SIOLog.WriteMessage("TimeRecordingManager - Inizio rimozione file obsoleti", SIOLogType.TIMERECORDINGWRITE);
                        // Runs on each I, scanning the current terminal folder for files past the
                        // retention period.
                        RemoveOlderFile(_recordingFolderName, _recordingPeriodNumber);

                        // hook eventi utente
                        eventManager.Hook();
                    }
                    // P and S follow the same rule. They act only while active: they switch to
                    // PAUSED and write one line, so repeated pauses write nothing.
                    if (pOperationType == "P")
                    {
                        // controlli su stato
                        if (_recordingState == RecordingState.PAUSED || _recordingState == RecordingState.NO)
                        { return; }
                        _recordingState = RecordingState.PAUSED;
                    }
                    if (pOperationType == "S")
                    {
                        // controlli su stato
                        if (_recordingState == RecordingState.PAUSED || _recordingState == RecordingState.NO)
                        { return; }
                        _recordingState = RecordingState.PAUSED;
                    }
                    // R and W act only while PAUSED. They switch back to YES and raise the top
                    // session's operation group from n to n+1, so each active stretch after a
                    // pause carries its own group number.
                    if (pOperationType == "R")
                    {
                        // controlli su stato
                        if (_recordingState == RecordingState.YES || _recordingState == RecordingState.NO)
                        { return; }
                        _recordingState = RecordingState.YES;
                        sessionStack.GetSession()._bpspOperationGroup += 1;
                    }
                    // Key messages send W. lastKeyPressed is updated before the state check so
                    // that every key resets the idle timer, even while already active.
                    if (pOperationType == "W")
                    {
                        // salvo l'ultimo timestamp
                        lastKeyPressed = DateTime.Now;

                        // controlli su stato
                        if (_recordingState == RecordingState.YES || _recordingState == RecordingState.NO)
                        { return; }
                        _recordingState = RecordingState.YES;
                        sessionStack.GetSession()._bpspOperationGroup += 1;
                    }

                    //creo la cartella se non esiste
                    try
                    {
                        // A failure here is only logged; the write below then throws for the
                        // missing folder and the outer catch logs that too.
                        if (!Directory.Exists(_recordingFolderName))
                        {
                            SIOLog.WriteMessage("TimeRecordingManager - Creazione directory: " + _recordingFolderName, SIOLogType.TIMERECORDINGWRITE);
                            Directory.CreateDirectory(_recordingFolderName);
                        }
                    }
                    catch (Exception e) { SIOLog.WriteMessage("TimeRecordingManager - Errore in creazione directory: " + _recordingFolderName + " - " + e.Message, SIOLogType.TIMERECORDINGWRITE); }

                    //scrivo il record registro in base al tipo di operazione
                    WriteRecordingBPSPItem(pOperationType, pRecordingDate);
                    // Logged after the line is written, so a failed write skips this entry.
                    SIOLog.WriteMessage("\t" + System.DateTime.Now.ToString() + " chiamata WKISIO: " + pOperationType, SIOLogType.TIMERECORDINGWRITE);

                    // F writes its line for the closing session first, then pops it.
                    if (pOperationType == "F")
                    {
                        SIOLog.WriteMessage("**************************************************************", SIOLogType.TIMERECORDINGWRITE);
                        // stacco dallo stack corrente
                        sessionStack.PopSession();
                        // se siamo ancora all'interno di una sessione
                        // riaccodo la sessione del nidificante con un operation group +1
                        if (sessionStack.sp != -1)
                        {
                            // The outer session resumes with a new operation group and gets a B
                            // line, written by a reentrant call.
                            sessionStack.GetSession()._bpspOperationGroup++;
                            bpspRecording("B");
                        }
                        // altrimenti controllo se DSISPlayer è installato in questa cartella
                        // per avviare l'applicazione ad esso associata per l'invio dei record al server
                        else 
                        {
                            // aggiornamento stato
                            _recordingState = RecordingState.NO;
                            
                            // The flag is the character at position 64 of the last session string,
                            // compared against S after upper-casing.
                            if (_sessionDSIsInstalled.ToUpper() == "S") 
                            {
                                SIOLog.WriteMessage("TimeRecordingManager - DSIsInstalled is founded", SIOLogType.TIMERECORDINGWRITE);
                                // The program is started and not awaited. Its first argument is
                                // the recording root, not the terminal folder.
                                Process TimeRecording = new Process();
                                TimeRecording.StartInfo.FileName = SIOParameter.PathLocale + @"\..\..\bin\VALLAREX.TimeRecording.exe";
                                TimeRecording.StartInfo.Arguments = "\"" + _recordingFolderRoot + "\"";
                                if (!string.IsNullOrEmpty(_sessionCustomerCode))
                                {
                                    // Embedded double quotes are escaped with a backslash so the
                                    // code stays one quoted argument: ab"c is passed as "ab\"c".
                                    TimeRecording.StartInfo.Arguments += " \"" + _sessionCustomerCode.Replace("\"", "\\\"") + "\"";
                                }
                                try
                                {
                                    SIOLog.WriteMessage("TimeRecordingManager - Inizio esecuzione programma " + TimeRecording.StartInfo.FileName + " con parametri: " + TimeRecording.StartInfo.Arguments, SIOLogType.TIMERECORDINGWRITE);
                                    TimeRecording.Start();
                                }
                                catch (Exception exc)
                                { SIOLog.WriteMessage("TimeRecordingManager - Errore in esecuzione programma " + TimeRecording.StartInfo.FileName + " - " + exc.Message, SIOLogType.TIMERECORDINGWRITE); }                                
                            }
                            else
                            { 
                                SIOLog.WriteMessage("TimeRecordingManager - DSIsInstalled is NOT founded", SIOLogType.TIMERECORDINGWRITE);
                            }
                        }
                    }
                }
                catch (Exception ex) { SIOLog.WriteMessage("TimeRecordingManager - Errore in bpspRecording - " + ex.Message, SIOLogType.TIMERECORDINGWRITE); }
            }
        }

        /// <summary>
        /// Appends one line of thirteen pipe-separated fields to the current buffer file. The file
        /// is opened in append mode and closed on each call, so earlier lines are kept.
        /// </summary>
        public static void WriteRecordingItem(string sessionID, string sessionDateStart, string sessionTrademark,
                    string sessionOffice, string sessionUsername, string operationType, string sessionCustomerID,
                    string sessionServiceID, string sessionOperationGroup, string sessionTerminalID,
                    string sessionWindowsMachine, string sessionWindowsUser, string sessionPathSis)
        {
            lock (lockObjectWriting)
            {
                SIOLog.WriteMessage("TimeRecordingManager - Apertura stream writer file: " + _recordingBuffer, SIOLogType.TIMERECORDINGWRITE);
                // Throws when _recordingBuffer is empty or its folder is missing; bpspRecording
                // catches and logs that.
                StreamWriter sw = new StreamWriter(_recordingBuffer, true);
                sw.WriteLine(
                    sessionID + "|" +
                    sessionDateStart + "|" +
                    sessionTrademark + "|" +
                    sessionOffice + "|" +
                    sessionUsername + "|" +
                    operationType + "|" +
                    sessionCustomerID + "|" +
                    sessionServiceID + "|" +
                    sessionOperationGroup + "|" +
                    sessionTerminalID + "|" +
                    sessionWindowsMachine + "|" +
                    sessionWindowsUser + "|" +
                    sessionPathSis
                );
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// Builds the line from the top of the stack, so the record belongs to whichever session is
        /// innermost at call time. For F this runs before the pop.
        /// </summary>
        public static void WriteRecordingBPSPItem(string pOperationType, DateTime pRecordingDate)
        {
            // In the date pattern, '/' becomes the current culture's date separator while the dots
            // are literal, so the written date text depends on the machine's culture.
            WriteRecordingItem(sessionStack.GetSession()._bpspGUID.ToString(),
                                 pRecordingDate.ToString("dd/MM/yyyy HH.mm.ss"),
                                 sessionStack.GetSession()._bpspTrademark,
                                 sessionStack.GetSession()._bpspOffice,
                                 sessionStack.GetSession()._bpspUsername,
                                 pOperationType,
                                 sessionStack.GetSession()._bpspCustomerID,
                                 sessionStack.GetSession()._bpspServiceID,
                                 sessionStack.GetSession()._bpspOperationGroup.ToString(),
                                 sessionStack.GetSession()._bpspTerminalID,
                                 sessionStack.GetSession()._windowsMachine,
                                 sessionStack.GetSession()._windowsUser,
                                 sessionStack.GetSession()._bpspPathSis
                             );
        }

        /// <summary>
        /// Moves, rather than deletes, files matching the prefix and .txt whose name date is on or
        /// before the cutoff, putting them into a subfolder named after their year. The cutoff is
        /// today minus the period, as a yyyyMMdd integer, and such integers order like the dates.
        /// With a period of 365, a file dated exactly 365 days ago is moved and one dated 364 days
        /// ago stays.
        /// </summary>
        private static void RemoveOlderFile(string _recordingFolder, int nRecordingPeriod)
        {
            SIOLog.WriteMessage("TimeRecordingManager - RemoveOlderFile preparing data", SIOLogType.TIMERECORDINGWRITE);
            string dateToDeleteString; 
            int dateToDeleteInt;
            string fileDate = "00000000";
            int fileDateInt = 0;
            DateTime dateToDelete; 
            string[] fileList = new string[0];

            //calcolo data di cancellazione
            dateToDelete = DateTime.Now;
            dateToDelete = dateToDelete.AddDays(-nRecordingPeriod);
            dateToDeleteString = dateToDelete.ToString("yyyyMMdd");
            dateToDeleteInt = int.Parse(dateToDeleteString);

            SIOLog.WriteMessage("TimeRecordingManager - Checking older file in: " + _recordingFolder, SIOLogType.TIMERECORDINGWRITE);
            //definisco i file da considerare
            fileList = new string[0];
            if(Directory.Exists(_recordingFolder))
            {
                // Only the top level is searched, so files already moved into year subfolders are
                // not scanned again; a missing folder leaves the list empty.
                fileList = Directory.GetFiles(_recordingFolder, FILE_PREFIX + "*.txt");
            }
            // The logged count covers every matching file, before any date check.
            SIOLog.WriteMessage("TimeRecordingManager - Founded " + fileList.Length.ToString() + " file(s) to remove", SIOLogType.TIMERECORDINGWRITE);

            string fileName = string.Empty;
            foreach(string fileToCheck in fileList)
            {
                // ricavo la data dal nome del file
                try
                { 
                    fileName = System.IO.Path.GetFileName(fileToCheck);
                    // The eight characters after the prefix are the date. A name that is too short
                    // or not numeric there gets int.MaxValue and is never moved.
                    fileDate = fileName.Substring(FILE_PREFIX.Length, 8);
                    fileDateInt = int.Parse(fileDate); 
                }
                catch { fileDateInt = int.MaxValue; }

                //controllo se è il caso di eliminarlo
                if (fileDateInt <= dateToDeleteInt)
                {
                    // componente il percorso completo
                    fileName = _recordingFolder + "\\" + fileName;

                    SIOLog.WriteMessage("TimeRecordingManager - Removing older file: " + fileName, SIOLogType.TIMERECORDINGWRITE);

                    // sposta il file da cancellare nella SottoDirectory AAAA (in base all'anno dello stesso)
                    string year = fileDate.Substring(0, 4);
                    // The first four date digits name the subfolder, which is created beside the
                    // files; the moved file keeps its name.
                    string strDir = System.IO.Path.GetDirectoryName(fileName) + @"\" + year;
                    if (!Directory.Exists(strDir))
                    {
                        try { Directory.CreateDirectory(strDir);}
                        catch { }
                    }
                    // Failures to create the folder or to move the file are skipped silently,
                    // including when the name already exists in the year folder; the file then
                    // stays for the next scan.
                    try { System.IO.File.Move(fileName, strDir + @"\" + System.IO.Path.GetFileName(fileName)); }
                    catch { }
                }
            }
            SIOLog.WriteMessage("TimeRecordingManager - RemoveOlderFile terminated", SIOLogType.TIMERECORDINGWRITE);
        }

        #region enumeratori
        /// <summary>
        /// Lists the letter codes; bpspRecording compares plain strings against these letters.
        /// </summary>
        public enum OperationType { I, P, R, S, W, C, B, F };
        /// <summary>
        /// States used by bpspRecording: YES active, PAUSED after P or S, NO with no open session.
        /// </summary>
        public enum RecordingState { YES, NO, PAUSED };
        #endregion
    }

    /// <summary>
    /// Subclasses the window procedure of a hidden form to turn application activation changes into
    /// R and P. It also registers a message filter that turns key messages into W.
    /// </summary>
    public class TimeRecordingEventManager
    {
        /// <summary>
        /// Win32 message sent when activation moves to or from the application; wParam is nonzero
        /// on activation.
        /// </summary>
        private const long WM_ACTIVATEAPP = 28;
        /// <summary>
        /// Index for SetWindowLong that replaces a window's procedure.
        /// </summary>
        private const int GWL_WNDPROC = -4;
        #region variabili di campo

        public static IntPtr lpPrevWndProc;
        public static IntPtr gHW;
        /// <summary>
        /// Hidden form that is never shown; reading its Handle creates the window that receives the
        /// activation messages.
        /// </summary>
        public static System.Windows.Forms.Form LocalForm = new System.Windows.Forms.Form();
        /// <summary>
        /// Keeps the delegate handed to native code referenced, so the garbage collector cannot
        /// free it while the window still calls it.
        /// </summary>
        public static TimeRecordingEventManager.WinProc x;
        public static bool _alreadyHooked = false;
        public static Keyboardhook mc;

        #endregion

        [System.Runtime.InteropServices.DllImportAttribute("user32", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr newProc);

        [System.Runtime.InteropServices.DllImportAttribute("user32", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, TimeRecordingEventManager.WinProc newProc);

        [System.Runtime.InteropServices.DllImportAttribute("user32", EntryPoint = "DefWindowProc")]
        private static extern IntPtr DefWindowProc(IntPtr hWnd, int uMsg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImportAttribute("user32", EntryPoint = "CallWindowProc")]
        private static extern IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Installs both hooks once per process. It has to run on the thread that owns the
        /// application's message loop, since the form's window and the message filter belong to the
        /// calling thread.
        /// </summary>
        public void Hook()
        {
            if (!TimeRecordingManager._recordingEnabled || _alreadyHooked) { return; }
            _alreadyHooked = true;
            gHW = LocalForm.Handle;
            x = new WinProc(WindowProc);
            // The previous procedure is kept so WindowProc can chain to it and Unhook can restore
            // it.
            lpPrevWndProc = SetWindowLong(gHW, GWL_WNDPROC, x);
            mc = new Keyboardhook();
            System.Windows.Forms.Application.AddMessageFilter(mc);
        }

        /// <summary>
        /// Puts the saved procedure back. The keyboard filter and _alreadyHooked are left as they
        /// are, so a later Hook call does nothing.
        /// </summary>
        public void Unhook()
        {
            IntPtr UnWndProc = SetWindowLong(gHW, GWL_WNDPROC, lpPrevWndProc);
        }

        public delegate IntPtr WinProc(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Records R when the application becomes active and P when it loses activation. It then
        /// always passes the message to the previous procedure, so the form keeps its normal
        /// handling.
        /// </summary>
        public static IntPtr WindowProc(IntPtr hWnd, int uMsg, int wParam, int lParam)
        {
            if (uMsg == WM_ACTIVATEAPP)
            {
                if (wParam != 0)
                {
                    TimeRecordingManager.bpspRecording("R");
                }
                else
                {
                    TimeRecordingManager.bpspRecording("P");
                }
            }
            return CallWindowProc(lpPrevWndProc, hWnd, uMsg, wParam, lParam);
        }
    }

    /// <summary>
    /// Message filter that records W for every key down, key up, system key and hotkey message
    /// passing through the application's message loop.
    /// </summary>
    public class Keyboardhook : IMessageFilter
    {
        // this function will respond to all Windows messages
        // that pertain to the keyboard

        //WM_CHAR              258 //The WM_CHAR message is posted to the window with the keyboard focus when a WM_KEYDOWN message is translated by the TranslateMessage function. 
        //WM_KEYDOWN           256 //no chars
        //WM_KEYUP             257 //no chars
        //WM_SYSCHAR           262 // The WM_CHAR message is posted to the window with the keyboard focus when a WM_SYSKEYDOWN message is translated by the TranslateMessage function. WM_DEADCHAR
        //WM_SYSKEYDOWN        260 //no chars
        //WM_SYSKEYUP          261 //no chars
        //WM_UNICHAR           265
        
        private const int
            WM_KEYDOWN = 0x100,
            WM_KEYUP = 0x101,
            WM_SYSKEYDOWN = 0x104,
            WM_SYSKEYUP = 0x105,
            WM_HOTKEY = 0x312,
            WM_SYSCOMMAND = 0x0112;

        #region IPreFilterMessage Members

        public bool PreFilterMessage(ref Message m)
        {
            // One keystroke gives at least two W calls, down and up. Only the first after a pause
            // changes state; the rest just refresh lastKeyPressed.
            if (m.Msg == WM_KEYUP ||
                m.Msg == WM_KEYDOWN ||
                m.Msg == WM_SYSKEYDOWN ||
                m.Msg == WM_SYSKEYUP ||
                m.Msg == WM_HOTKEY)
            {
                TimeRecordingManager.bpspRecording("W");
            }
            // Returning false lets every message go on to its window unchanged.
            return false;
        }

        #endregion
    }
}
