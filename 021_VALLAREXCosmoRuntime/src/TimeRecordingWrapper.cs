using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace VALLAREX.Cosmo.Runtime
{
    public class TimeRecordingWrapper
    {

        #region Gestione interscambio chiamate con dello sviluppo client


        public class TimerecordingDebug
        {
            public static string _clientLog;

            public static void WriteLog(string pMessage)
            {

            }
        }

        #endregion

        public delegate void NewFileAcquiredHandler(object source, String pRecFile);
        private const string DELETED_FILE_PREFIX = "_";
        private static object oo;
        private static Type t;
        private static Timer processTimer;

        #region Gestione FileWatcher SYSTEM.TVIEW

        private static NewFileAcquiredHandler NewFileAcquiredHandlerInstance;

        #endregion

        #region imports
        //Import DLL to get handle ID for current process
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        //Import DLL to get process ID by using handle ID
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        //Import DLL to End process by using process ID
        [DllImport("kernel32.dll")]
        private static extern bool TerminateProcess(uint hProcess, int exitCode);
       
        //Import DLL to locate the parent process
        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr hProcess, int processInformationClass, ref PROCESS_BASIC_INFORMATION processBasicInformation, uint processInformationLength, out uint returnLength);

        // structure to receive obtained data
        private struct PROCESS_BASIC_INFORMATION
        {
            public int ExitStatus;
            public int PebBaseAddress;
            public int AffinityMask;
            public int BasePriority;
            public UInt32 UniqueProcessId;
            public UInt32 InheritedFromUniqueProcessId;
        }
        #endregion

        public static bool isBPSP
        {
            get
            {
                return true;
            }
        }

        static TimeRecordingWrapper()
        {
            processTimer = new Timer();

            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(VallarexCosimiAssemblyResolve);
            processTimer.Interval = 1000;
            /* NEL TIMER DI CHIUSURA PROCESSO */
            processTimer.Tick += new EventHandler(processTimer_Tick);

            if (TimeRecordingWrapper.isBPSP)
            {
                t = Type.GetType("VALLAREX.SIO.Client.Libraries.Utilities.TimeRecordingManager, VALLAREX.SIO.Client.Libraries", true, true);
                oo = Activator.CreateInstance(t);
            }
        }
        public static Assembly VallarexCosimiAssemblyResolve(Object sender, System.ResolveEventArgs args)
        {
            using (TraceContext PfTc = new TraceContext())
            {
                try
                {
                    string PfAssembly = args.Name;
                    PfTc.TraceMessage("Searching for assembly " + PfAssembly);
                    string PfFile=(args.Name).Split(',')[0];
                    PfFile = PfFile + ".dll";
                    PfFile = Env.PreparePath(new String[] { ConfigManager.PathRootBPoint, @"..\bin", PfFile});
                    if (File.Exists(PfFile))
                    {
                        PfTc.TraceMessage("File " + PfFile + " Exists. Loading it");
                        Assembly ass = Assembly.LoadFrom(PfFile);
                        PfTc.TraceMessage("Returning Assembly " + ass.FullName + " requested assembly was " + PfAssembly);
                        return ass;
                    }
                    else
                    {
                        PfTc.TraceMessage("File " + PfFile + " does not Exists. returning null");
                        return null;

                    }
                }
                catch (Exception Exc)
                {
                    PfTc.TraceError(Exc, System.Diagnostics.TraceEventType.Error);
                    return null;
                }
            }

        }
        public static event NewFileAcquiredHandler NewFileAcquiredEvent
        {
            add
            {
                NewFileAcquiredHandler PfDummyHandlerAdd = NewFileAcquiredHandlerInstance;
                NewFileAcquiredHandler PfHandlerAdd;
                do
                {
                    PfHandlerAdd = PfDummyHandlerAdd;
                    NewFileAcquiredHandler PfNewHandlerAdd = (NewFileAcquiredHandler)Delegate.Combine(PfHandlerAdd, value);
                    PfDummyHandlerAdd = System.Threading.Interlocked.CompareExchange(ref NewFileAcquiredHandlerInstance, PfNewHandlerAdd, PfHandlerAdd);
                } while (PfDummyHandlerAdd != PfHandlerAdd);
            }
            remove
            {
                NewFileAcquiredHandler PfDummyHandlerRemove = NewFileAcquiredHandlerInstance;
                NewFileAcquiredHandler PfHandlerRemove;
                do
                {
                    PfHandlerRemove = PfDummyHandlerRemove;
                    NewFileAcquiredHandler PfNewHandlerRemove = (NewFileAcquiredHandler)Delegate.Remove(PfHandlerRemove, value);
                    PfDummyHandlerRemove = System.Threading.Interlocked.CompareExchange(ref NewFileAcquiredHandlerInstance, PfNewHandlerRemove, PfHandlerRemove);
                } while (PfDummyHandlerRemove != PfHandlerRemove);
            }
        }



        public static bool GetTimeRecordedAllFile(string pRecordingRootPath, bool pOnlineMode)
        {
            return GetTimeRecordedAllFile(pRecordingRootPath, pOnlineMode, false);
        }


        public static bool GetTimeRecordedAllFile(string pRecordingRootPath, bool pOnlineMode, Boolean pCancel)
        {
            bool ret = false;
            using (TraceContext pfTc = new TraceContext())
            {
                string[] fileList = Directory.GetFiles(pRecordingRootPath, "bpsp*.txt",  SearchOption.AllDirectories);

                foreach (string pRecordingFile in fileList)
                {
                    string pathFile = Path.GetDirectoryName(pRecordingFile);
                    string fileName = Path.GetFileName(pRecordingFile);
                    if (fileName.StartsWith(DELETED_FILE_PREFIX))
                        continue;
                    if (pCancel)
                    {
                        break;
                    }

                    ret = GetTimeRecordedSingle(pRecordingFile, pOnlineMode);
                    if (ret)
                    {
                        try
                        {
                            File.Delete(pRecordingFile);
                        }
                        catch (Exception e)
                        {
                            pfTc.TraceMessage("Errore nella rimozione del file: \"" + pRecordingFile + "\"\n(" + e.Message + ")");
                        }

                        if (Directory.GetFiles(pathFile, "*.*").Length == 0)
                        {
                            try
                            {
                                Directory.Delete(pathFile);
                            }
                            catch (Exception e)
                            {
                                pfTc.TraceMessage("Errore nella rimozione della cartella: \"" + pathFile + "\"\n(" + e.Message + ")");
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            File.Move(pRecordingFile, pathFile + "\\" + DELETED_FILE_PREFIX + fileName);
                        }
                        catch (Exception e)
                        {
                            pfTc.TraceMessage("Errore in rinomina del file: \"" + pRecordingFile + "\"\n(" + e.Message + ")");
                        }
                    }


                    if (NewFileAcquiredHandlerInstance != null)
                        NewFileAcquiredHandlerInstance(new Object(), pRecordingFile);
                }
            }
            return ret;
        }


        /// <summary>
        /// Scrive su DB le righe di un file di registrazione tempi.
        /// </summary>
        /// <param name="pOnlineMode">se true scrive direttamente su DB via sp, se false accoda su vendor</param>
        /// <returns>true se tutti i record o nessuno sono stati scritti su DB correttamente false se uno o piu record non sono stati scritti su DB</returns>
        public static bool GetTimeRecordedSingle(string pRecordingFile, bool pOnlineMode)
        {
            ISystemServices _servicesSrv = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));

            bool hasOkResult = true;
            using (TraceContext pfTc = new TraceContext())
            {
                // Open the file to read from.
                StreamReader readFile = new StreamReader(pRecordingFile);

                string rowFileText;
                while (!readFile.EndOfStream)
                {
                    rowFileText = readFile.ReadLine();
                    try
                    {
                        string COD_ADEMP = rowFileText.Split('|')[0];
                        int dataGiorno = int.Parse(rowFileText.Split('|')[1].Substring(0, 2));
                        int dataMese = int.Parse(rowFileText.Split('|')[1].Substring(3, 2));
                        int dataAnno = int.Parse(rowFileText.Split('|')[1].Substring(6, 4));
                        int pDataOraOra = int.Parse(rowFileText.Split('|')[1].Substring(11, 2));
                        int pDataOraMinuti = int.Parse(rowFileText.Split('|')[1].Substring(14, 2));
                        int pDataOraSecondi = int.Parse(rowFileText.Split('|')[1].Substring(17, 2));

                        DateTime pDataOra = new DateTime(dataAnno, dataMese, dataGiorno, pDataOraOra, pDataOraMinuti, pDataOraSecondi);

                        string COD_MECC = rowFileText.Split('|')[2];
                        string COD_COSIMI_LAST = rowFileText.Split('|')[3];
                        string DESC_HOST = rowFileText.Split('|')[4];

                        string COD_PROC = rowFileText.Split('|')[5];
                        string FILE_CAMPIONE = rowFileText.Split('|')[6].TrimEnd();
                        string DATI_SQL = rowFileText.Split('|')[7];
                        string DATI_PAR = rowFileText.Split('|')[8];
                        string SESS_BPSP = rowFileText.Split('|')[9];
                        string SESSION_STAMP = "-";
                        string COD_WKICOSMI_PROGRESSIVE = "-";
                        try
                        {
                            SESSION_STAMP = rowFileText.Split('|')[10];
                            COD_WKICOSMI_PROGRESSIVE = rowFileText.Split('|')[11];
                        }
                        catch {}

                        try
                        {
                            _servicesSrv.WriteTempiAdempimenti(COD_ADEMP,
                                pDataOra.Ticks,
                                COD_MECC,
                                COD_COSIMI_LAST,
                                DESC_HOST,
                                COD_PROC,
                                FILE_CAMPIONE,
                                DATI_SQL,                                
                                DATI_PAR,
                                SESS_BPSP,
                                SESSION_STAMP,
                                COD_WKICOSMI_PROGRESSIVE,
                                pOnlineMode
                            );
                        }
                        catch (Exception exw)
                        {
                            if (!(exw.Message.Contains("Primary key violation") ||
                                exw.Message.Contains("Duplicate key value violates unique constraint") ||
                                exw.Message.Contains("Duplicazione della chiave primaria")))
                            {
                                pfTc.TraceMessage("Errore in inserimento riga su DB: " + rowFileText + "\nFile: " + pRecordingFile + "\n(" + exw.Message + ")");
                                hasOkResult = false;
                                break;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        if (rowFileText.TrimEnd() != string.Empty)
                        {
                            pfTc.TraceMessage("Errore in parsing riga: " + rowFileText + "\nFile: " + pRecordingFile + "\n(" + ex.Message + ")");
                            hasOkResult = false;
                        }
                    }
                }

                readFile.Close();
            }

            return hasOkResult;
        }

        public static Boolean RecordingEnabled
        {
            get
            {
                #region MANUTENZIONE PRODOTTO;

                if (!TimeRecordingWrapper.isBPSP)
                    return false;

                return (GetFieldValue("_recordingEnabled").ToUpper() == "TRUE");
                #endregion
            }
        }

        public static string RecordingFolderRoot
        {
            get
            {
                string lret = string.Empty;
#if !NETCF
                #region MANUTENZIONE PRODOTTO;
                if (TimeRecordingWrapper.isBPSP)
                {
                    lret = GetFieldValue("_recordingFolderRoot");
                    if (lret == "")
                        lret = Path.GetDirectoryName(RecordingBuffer) + "\\..";
                }
                #endregion
#endif
                return lret;
            }
        }

        public static Boolean RecordingEnded
        {
            get
            {
                #region MANUTENZIONE PRODOTTO;

                if (!TimeRecordingWrapper.isBPSP)
                    return false;


                return ((GetFieldValue("_recordingState").ToUpper() == "NO") && (File.Exists(RecordingBuffer)));
                #endregion
            }
        }
        public static string SIOParameters
        {
            get
            {
                if (!TimeRecordingWrapper.isBPSP)
                    return string.Empty;

                return GetFieldValue("__par1") + "-" +
                            GetFieldValue("__par2") + "-" +
                            GetFieldValue("__par3");
            }
        }

        public static Boolean RecordingStarted
        {
            get
            {
                #region MANUTENZIONE PRODOTTO;

                if (!TimeRecordingWrapper.isBPSP)
                    return false;

                #endregion
                return true;
            }
        }

        public static string RecordingBuffer
        {
            get
            {
                #region MANUTENZIONE PRODOTTO;

                if (!TimeRecordingWrapper.isBPSP)
                    return string.Empty;

                #endregion

                return GetFieldValue("_recordingBuffer");
            }
        }
        public static string RECORDING_FOLDER_PREFIX
        {
            get
            {
                #region MANUTENZIONE PRODOTTO;

                if (!TimeRecordingWrapper.isBPSP)
                    return string.Empty;

                #endregion

                return GetFieldValue("FOLDER_PREFIX");
            }
        }



        private static string GetFieldValue(string pFieldname)
        {
            try
            {

                FieldInfo fi = oo.GetType().GetField(pFieldname);
                string lRetStr = fi.GetValue(oo).ToString();
                return lRetStr;
            }
            catch
            {
                return String.Empty;
            }
        }
        private static void SetFieldValue(string pFieldname, string pFieldValue)
        {
            try
            {

                FieldInfo fi = oo.GetType().GetField(pFieldname);
                fi.SetValue(oo, pFieldValue);
            }
            catch (Exception)
            {
                return;
            }
        }

        private static void ExecMethod(string pMethodName, object[] parameters)
        {
            try
            {
                MethodInfo mi = oo.GetType().GetMethod(pMethodName);
                mi.Invoke(oo, parameters);
            }
            catch (Exception)
            {
                return;
            }
        }


        static void processTimer_Tick(object sender, EventArgs e)
        {
            //Get process ID
            uint ProcessID = 0;
            IntPtr hwnd = GetForegroundWindow();
            GetWindowThreadProcessId(hwnd, out ProcessID);
            //Get process name from process ID by using System.Diagnostics.Process
            string activeProcName = Process.GetProcessById(((int)ProcessID)).ProcessName;
            Process CurProc = Process.GetCurrentProcess();
            bool PIsAfather = false;
            NavigateProcessTree((UInt32)CurProc.Id, (UInt32)CurProc.Id, 0, ProcessID, ref PIsAfather);
        }

        public static void NavigateProcessTree(UInt32 processRoot, UInt32 processID, int ldepth, UInt32 activeProcess, ref bool isChild)
        {
             if (activeProcess != processRoot)
                if (activeProcess == processID)
            {       isChild=true;
            }
            Process[] q = Process.GetProcesses();

            foreach (Process p in q)
            {

                PROCESS_BASIC_INFORMATION pbi = new PROCESS_BASIC_INFORMATION();
                uint len;
                try
                {
                    NtQueryInformationProcess(p.Handle, 0, ref pbi, (UInt32)Marshal.SizeOf(pbi), out len);
                    if (pbi.InheritedFromUniqueProcessId == processID)
                    {
                        //cerco i suoi figli
                        NavigateProcessTree(processRoot, pbi.UniqueProcessId, ldepth + 1, activeProcess, ref isChild);
                    }
                }
                catch (Exception)
                {
                    //ignora errori per tutti processi che non si possono visitare (non ho diritti per visualizzarli)
                }
            }
        }
    }
}
