/*
 * Appends a batch of messages to rotating log files, one set per section, under a given root
 * directory. A marker file named section_NN.last records which section_NN.log is current. Under a
 * static lock, each call reads that index and moves to the next index when the current log is over
 * 10,000,000 bytes, then writes every message through a LogWriter. Indices wrap modulo the backup
 * count, so a section keeps at most that many log files. Failures go to a TraceContext and are not
 * rethrown.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace VALLAREX.Utils
{
    /// <summary>Permet de gérer les logs des plateformes logicielles.</summary>
    public static class ApplicationLog
    {
        #region Constant ------------------------------------------------------
        //Number of log files by default
        private const int BKFILESNUM_DEFAULT = 3;

        #endregion

        #region Private Fields ------------------------------------------------
        private static readonly object _writeLog = new object();
        #endregion

        #region Static Service Publique ---------------------------------------
        /// <summary>Ecrit les messages dans le log.</summary>
        /// <param name="logType">see LogTypeEnum</param>
        /// <param name="logRoot"></param>
        /// <param name="pSection"></param>
        /// <param name="pBackupFileNum"></param>
        /// <param name="pMessageList"></param>
        public static void WriteLog(LogWriter.LogTypeEnum logType, string logRoot, string pSection, int pBackupFileNum, ArrayList pMessageList)
        {
            try
            {
                //Limitation of Files stored 
                int BkFilesNum = pBackupFileNum;
                // Zero or negative counts fall back to 3, which also keeps the rotation modulo
                // from dividing by zero.
                if (BkFilesNum <= 0)
                {
                    BkFilesNum = BKFILESNUM_DEFAULT;
                }

                //Define current log root
                string logRootServer = logRoot;
                Env.CreatePath(logRootServer);

                //log.last init
                string logsection_last = Env.PreparePath(logRootServer, pSection + ".last");

                // Reading the marker, rotating and writing all run under one lock shared by every
                // section, so two threads of this process cannot both advance the index or delete
                // a file the other is writing.
                lock (_writeLog)
                {
                    //Get current section
                    int dCurrent = 0;
                    GetLastFile(pSection, dCurrent);

                    //Get Lastfile
                    string[] last_log_files = Array.FindAll(Directory.GetFiles(logRootServer, pSection + "_*.last"), f => IsSectionMarker(f, pSection));
                    if (last_log_files.Length > 0)
                    {
                        // Only the first marker found is used. Example for section app:
                        // app_02.last loses its extension to give app_02, then the app_ prefix to
                        // leave 02, which parses to 2.
                        string last_log_file = Path.GetFileNameWithoutExtension(last_log_files[0]);
                        last_log_file = Path.GetFileNameWithoutExtension(last_log_file.Substring(pSection.Length + 1));
                        try
                        {
                            dCurrent = int.Parse(last_log_file);
                        }
                        catch { }
                    }
                    else
                    {
                        // With no marker yet, one for index 0 is created so the next call finds
                        // it, and writing goes to index 0.
                        FileStream fsin = File.Create(Env.PreparePath(logRootServer, GetLastFile(pSection, dCurrent)));
                        fsin.Close();
                    }

                    string filePath = Env.PreparePath(logRootServer, GetCurrentFile(pSection, dCurrent));

                    //Determine current section log file (filesize) 
                    if (File.Exists(filePath))
                    {
                        FileInfo fi = new FileInfo(filePath);
                        // The size is checked before writing, so a batch can push a file past the
                        // limit. Example with 3 backups: index 2 becomes (2 + 1) % 3 = 0,
                        // section_00.log is deleted and restarted, old markers are removed and
                        // section_00.last is created.
                        if (fi.Length > 10 * 1000 * 1000)                                   // Taille fixe à 10Mo
                        {
                            //set the new section
                            dCurrent = (dCurrent + 1) % BkFilesNum;
                            filePath = Env.PreparePath(logRootServer, GetCurrentFile(pSection, dCurrent));

                            //Delete all files that use new section
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }

                            //Delete existing *.last files if exists in the directory
                            foreach (string file in last_log_files)
                            {
                                File.Delete(file);
                            }

                            //Create 'log.last.dCurrent'
                            FileStream fsin = File.Create(Env.PreparePath(logRootServer, GetLastFile(pSection, dCurrent)));
                            fsin.Close();
                        }
                    }

                    //Write log to the determined file section
                    try
                    {
                        // The log is opened once per call and closed after the whole batch; a
                        // failure here is only traced and does not undo a rotation already done.
                        LogWriter logWriter = new LogWriter(filePath);
                        foreach (string messageLibelle in pMessageList)
                        {
                            logWriter.Write(logType, messageLibelle);
                        }
                        logWriter.Close();

                    }
                    catch (Exception e)
                    {
                        using (VALLAREX.Utils.Trace.TraceContext traceContext = new VALLAREX.Utils.Trace.TraceContext())
                        {
                            traceContext.TraceMessage("Write File");
                            traceContext.TraceError(e);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Failures outside the write step, such as directory or marker access, are traced
                // here instead of reaching the caller.
                using (VALLAREX.Utils.Trace.TraceContext traceContext = new VALLAREX.Utils.Trace.TraceContext())
                {
                    traceContext.TraceMessage("Write Log");
                    traceContext.TraceError(err);
                }
            }
        }

        #endregion

        #region Static Methode Privée -----------------------------------------
        private static string GetLastFile(string pSection, int pLastIndex)
        {
            return Env.PreparePath(pSection + "_" + pLastIndex.ToString("00") + ".last");
        }

        /// <summary>
        /// Accepts a name whose part before the extension is the section, an underscore, then
        /// digits only; the prefix test ignores case and NumberStyles.None rejects signs and
        /// spaces. For section app, app_01 passes, app_ fails the length test and app_-1 fails
        /// parsing.
        /// </summary>
        private static bool IsSectionMarker(string pFile, string pSection)
        {
            string name = Path.GetFileNameWithoutExtension(pFile);
            int index;
            return name.Length > pSection.Length + 1
                && name.StartsWith(pSection + "_", StringComparison.OrdinalIgnoreCase)
                && int.TryParse(name.Substring(pSection.Length + 1), NumberStyles.None, CultureInfo.InvariantCulture, out index);
        }

        /// <summary>
        /// The index is padded to at least two digits, as in the marker name: app and 2 give
        /// app_02.log.
        /// </summary>
        private static string GetCurrentFile(string pSection, int pCurrentIndex)
        {
            return Env.PreparePath(pSection + "_" + pCurrentIndex.ToString("00") + ".log");
        }
        #endregion
    }

}
