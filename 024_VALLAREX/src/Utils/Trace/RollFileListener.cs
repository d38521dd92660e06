/*
 * Trace listener that appends messages to a ring of files named baseFileName_N.log in a log
 * directory, N running from 0 to maxNumFiles - 1. Settings arrive as one "key=value;key=value"
 * string, which LoadAttributesCore parses before opening the current file for append. An empty
 * "baseFileName_N.Last" marker records the current index, so a later start resumes at the same
 * file. Each write path filters, takes an optional named mutex, reloads settings when the flag is
 * false, and rolls to the next index once the file reaches maxFileSize before appending. A roll
 * truncates a reused file and, when retention is set, zips a copy of the closed one on the thread
 * pool.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Specialized;

using System.IO;
using System.Reflection;

using VALLAREX.Configuration;
using VALLAREX.Utils;

namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// This Trace.listener will it write a rolling file
	/// rather than a single log file.
	/// </summary>
	public class RollFileListener : BaseListener
	{

        /// <summary>
        /// Shared by every instance in the process and held only while rolling over to the next
        /// file; the appends themselves run outside it.
        /// </summary>
        private static Object ms_lock = new Object();

		private string logDir;
		private string baseFileName;
		/// <summary>
		/// Number of files in the ring; the index runs from 0 to maxNumFiles - 1.
		/// </summary>
		private int maxNumFiles;
		/// <summary>
		/// Size limit in bytes, compared with the open file's length before each write.
		/// </summary>
		private int maxFileSize;
		/// <summary>
		/// Current ring index; both the log file name and the .Last marker name are built from it.
		/// </summary>
		private int curFileNumber;
        /// <summary>
        /// When true, setup and every write path wait on a named mutex, so processes in the same
        /// session using the same base file name take turns writing.
        /// </summary>
        private bool useInterProcessSyncronization;
        // Data (ConfigString as String)
        private string m_data = "";
        /// <summary>
        /// Starts as the process name and becomes baseFileName + "_mutex" when the mutex is first
        /// created.
        /// </summary>
        private string namedMutexName;
        private Mutex namedMutex;
        private StreamWriter fileStream;
		
		/// <summary>
		/// Create a default instance that will
		///  1. Log files as [process]_[n].log where process is current process name and n is the index into
		///      a collection of files, looping 0-20 rolling back to 0 when the limit is reached.
		///  2. Each file will be up to 5MB in size, at which point it rolls to another file.
		/// </summary>
		public RollFileListener()
		{
            // Defaults: with 20 files the index wraps to 0 after 19, and a file rolls once it
            // reaches 5,000,000 bytes.
            maxNumFiles = 20;
            maxFileSize = 5000000;
            curFileNumber = 0;

            using (Process ps = Process.GetCurrentProcess())
                this.baseFileName = ps.ProcessName;

            prefixTextFormatter = "{NOW};{PROCESSID};{THREADID};{SOURCE};";
            textFormatter = "Module: {SOURCE} {PROCESSID} - {THREADID} - {NOW} - {MESSAGE}{BR}";
            exceptionFormatter = "Modulo: {SOURCE} {EXCEPTION}{STACK}{PROCESSID} - {THREADID} - {NOW} - {MESSAGE}{BR}";
            useInterProcessSyncronization = false;
            namedMutexName = this.baseFileName;
            this.m_bufferSize = 1024;
            this.m_autoFlush = true;
        }

        public RollFileListener(string p_data):
            this()
        {
            // Kept so the write paths can parse the same string again whenever the loaded flag is
            // false.
            this.m_data = p_data;
            this.LoadAttributesCore(this.m_data);
        }

        private void LoadAttributesCore(string p_Data)
        {
            // Parsing runs before the try block, so a null string escapes as an exception from the
            // constructor. Pairs are split on ';' and then on '='. Entries without '=' are
            // skipped, and a value is cut at its next '=', so "a=b=c" stores "b". StringDictionary
            // keys are case-insensitive but not trimmed.
            string[] config = p_Data.Split(";".ToCharArray());

            StringDictionary col = new StringDictionary();
            foreach (string line in config)
            {
                string[] items = line.Split("=".ToCharArray());
                if (items.Length < 2)
                    continue;
                // StringDictionary.Add throws on a key listed twice, and this too happens outside
                // the try block.
                col.Add(items[0], items[1]);
            }
                
            try
            {
                // Holds a failure to resolve the temp path so it can be written into the log once
                // the file is open.
                string setupError = null;

                if (col.ContainsKey("textFormatter"))
                    this.textFormatter = col["textFormatter"];

                if (col.ContainsKey("exceptionFormatter"))
                    this.exceptionFormatter = col["exceptionFormatter"];

                if (col.ContainsKey("logDirectory"))
                {
                    string log = col["logDirectory"];

                    // se sono presenti delle variabili, le sostituisce con i rispettivi valori
                    if (log.Contains("#ROOTTEMPPATH#"))
                    {
                        try
                        {
                            // If the root temp path can't be resolved, the directory falls back to
                            // ".", relative to the current directory.
                            log = log.Replace("#ROOTTEMPPATH#", VALLAREX.Configuration.WSIOTempManager.GetRootTempPath());
                        }
                        catch (Exception ex)
                        {
                            setupError = ex.ToString();
                            log = ".";
                        }
                    }

                    // sostituisco il backslash con il separatore di sistema
                    log = log.Replace('\\', System.IO.Path.DirectorySeparatorChar);

                    logDir = log;
                }
                else
                {
                    // Without logDirectory, the files go in the process's current directory.
                    logDir = System.Environment.CurrentDirectory;
                }

                // A directory that can't be created throws into the catch below, and on a first
                // load this leaves fileStream unset.
                if (!Directory.Exists(this.logDir))
                    System.IO.Directory.CreateDirectory(this.logDir);
                
                if (col.ContainsKey("baseFileName"))
                    baseFileName = col["baseFileName"];
                // A malformed number or boolean throws FormatException into the catch: settings
                // read before it stay applied, but no file is opened.
                if (col.ContainsKey("maxFileNumber"))
                    maxNumFiles = Int32.Parse(col["maxFileNumber"]);
                if (col.ContainsKey("maxFileSize"))
                    maxFileSize = Int32.Parse(col["maxFileSize"]);
                if (col.ContainsKey("useInterProcessSyncronization"))
                    useInterProcessSyncronization = bool.Parse(col["useInterProcessSyncronization"]);
                if (col.ContainsKey("dontUseFormatPrefix"))
                    dontUseFormatPrefix = bool.Parse(col["dontUseFormatPrefix"]);
                if (col.ContainsKey("bufferSize"))
                    this.m_bufferSize = Int32.Parse(col["bufferSize"]);
                if (col.ContainsKey("autoFlush"))
                    this.m_autoFlush = bool.Parse(col["autoFlush"]);
                if (col.ContainsKey("logretentiondays"))
                {
                    // An unparseable value or 0 becomes -1, which disables backups; negative
                    // values are kept and disable them too, since backups need a positive count.
                    if (!Int32.TryParse(col["logretentiondays"], out m_logRetentionInDays))
                        this.m_logRetentionInDays = -1;
                    else if (this.m_logRetentionInDays == 0)
                        this.m_logRetentionInDays = -1;
                }
                // Resumes at the index recorded by the .Last marker, or at 0 if none exists.
                this.curFileNumber = this.GetLastFileNumber();

                // OpenOrCreate plus seeking to the end appends to existing content;
                // FileShare.ReadWrite lets other writers and readers open the same file.
                FileStream t_oFileStream = new FileStream(TraceFilePathName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, this.m_bufferSize);
                t_oFileStream.Seek(0, SeekOrigin.End);
                if (fileStream != null)
                    fileStream.Close();
                fileStream = new StreamWriter(t_oFileStream);

                if (setupError != null)
                {
                    fileStream.WriteLine("Error setting up RollFileListener. Using default dir=. Error is:" + setupError);
                }

                // Mutex waits are recursive for the owning thread, so when a write path already
                // holds the mutex this returns at once.
                AcquireMutexIfNeeded();
                CreateLastFileMarker();
                this.attributesLoaded = true;
            }
            catch (Exception e)
            {
                try
                {
                    // Setup failures are reported to the event log under the source "RollingFile";
                    // if even that fails the error is dropped, and the listener keeps whatever
                    // stream it had.
                    EventLog.WriteEntry("RollingFile", "An exception occurred during Rolling File tracing Initializing. Check the configuration file: " + e.ToString(), EventLogEntryType.Error);
                }
                catch 
                { 
                }
            }
            finally
            {
                ReleaseMutex();
            }
        }

        /// <summary>
        /// Creates the mutex lazily, not initially owned, under baseFileName + "_mutex", so the
        /// name follows the configured base name. WaitOne blocks with no timeout and throws
        /// AbandonedMutexException if a previous owner exited without releasing it.
        /// </summary>
        private void AcquireMutexIfNeeded()
        {
            if (!useInterProcessSyncronization)
                return;
            if (namedMutex == null)
            {
                this.namedMutexName = this.baseFileName + "_mutex";
                this.namedMutex = new Mutex(false, namedMutexName);
            }
            namedMutex.WaitOne();
        }
        

        private void ReleaseMutex()
        {
            if (!useInterProcessSyncronization || (namedMutex==null))
                return;
            namedMutex.ReleaseMutex();
        }

        private void CreateLastFileMarker()
        {
            // The marker is an empty file whose name records the current index for
            // GetLastFileNumber.
            if (!File.Exists(LastFileCreatedMarker))
            {
                FileStream fs = File.Create(LastFileCreatedMarker);
                fs.Close();
            }
        }

        // Existing code for the file rolling:
        private void CheckRollFile()
        {
            // Checked once without the lock to keep the common path cheap, then again under it,
            // because another thread may already have rolled the file.
            if ( (fileStream == null) || (fileStream.BaseStream.Length >= maxFileSize))
            {
                bool AcquiredLock = false;
                try
                {
                    Monitor.Enter(ms_lock, ref AcquiredLock);
                    if ((fileStream == null) || (fileStream.BaseStream.Length >= maxFileSize))
                    {
                        // declare variable to hold oldstream reference
                        StreamWriter oldStream = fileStream;

                        // set stream variable to null
                        fileStream = null;

                        oldStream.Close();

                        // The old index's marker is removed here and the new one is created after
                        // the new file opens, so after a successful roll only the current index
                        // has a marker.
                        File.Delete(LastFileCreatedMarker);
                        // Taken before the increment, since TraceFilePathName is derived from
                        // curFileNumber.
                        string lClosingFileName = this.TraceFilePathName;
                        curFileNumber++;
                        // Wraps the ring: with maxNumFiles = 20, index 19 is followed by 0.
                        if (curFileNumber >= maxNumFiles)
                            curFileNumber = 0;

                        try
                        {
                            FileStream fs=null;
                            // A slot being reused is truncated, so its earlier contents are lost
                            // unless a backup was made when it was closed.
                            if (File.Exists(TraceFilePathName))
                                fs = new FileStream(TraceFilePathName, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite, this.m_bufferSize);
                            else
                                fs = new FileStream(TraceFilePathName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, this.m_bufferSize);
                            fileStream = new StreamWriter(fs);
                            this.CreateLastFileMarker();
                            this.BackupLogFileIfRequired(lClosingFileName);
                        }
                        catch (Exception e)
                        {
                            // If opening the next file fails, fileStream stays null and the next
                            // write call throws the "FileStream is null" exception.
                            try
                            {
                                EventLog.WriteEntry("RollingFIle", "An exception occurred during Rolling File tracing Initializing. Check the configuration file: " + e.ToString(), EventLogEntryType.Error);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                finally
                {
                    if (AcquiredLock) Monitor.Exit(ms_lock);
                }
            }
        }

        /// <summary>
        /// Runs on a thread pool thread. It copies the closed log under a time-stamped name into
        /// the directory resolved from the closed file's directory and ..\logbackup, then zips the
        /// copy beside itself. It deletes .zip files in that directory whose creation time is more
        /// than m_logRetentionInDays days old, and finally deletes the unzipped copy.
        /// </summary>
        private void pfBackupLogFile(Object pClosingFileName)
        {
            try
            {
                string lClosingFileName = pClosingFileName as string;
                DateTime lNow = DateTime.Now;

                // create backup directory
                string lLogBackupDir = System.IO.Path.GetFullPath(Env.PreparePath(System.IO.Path.GetDirectoryName(lClosingFileName), @"..\logbackup"));
                if (!System.IO.Directory.Exists(lLogBackupDir))
                    System.IO.Directory.CreateDirectory(lLogBackupDir);

                // The local-time prefix keeps successive copies of the same slot distinct.
                string lTargetFileName = System.IO.Path.Combine(lLogBackupDir, lNow.ToString("yyyy-MM-dd-H-Hmm-ss") + "_" + System.IO.Path.GetFileName(lClosingFileName));

                // copy closed file to backup dir
                System.IO.File.Copy(lClosingFileName, lTargetFileName, true);
                // compress backup file
                VALLAREX.Utils.CZip.ZipFile(lTargetFileName, System.IO.Path.ChangeExtension(lTargetFileName, "zip"));
                // delete old zip in backup dir
                foreach (string lCurrentFileName in System.IO.Directory.GetFiles(lLogBackupDir, "*.zip"))
                {
                    try
                    {
                        // With a retention of 7, a zip created 7.5 days ago is deleted and one
                        // just made is kept; a file that can't be read or deleted is skipped.
                        DateTime lFileDate = System.IO.File.GetCreationTime(lCurrentFileName);
                        if ((lNow - lFileDate).TotalDays > this.m_logRetentionInDays)
                            System.IO.File.Delete(lCurrentFileName);
                    }
                    catch (Exception)
                    { }
                }
                // delete temp file in backup dir
                System.IO.File.Delete(lTargetFileName);
            }
            catch (Exception ex)
            {
                // Errors can't reach the logging caller from a pool thread, so they go to the
                // event log instead.
                EventLog.WriteEntry("RollingFIle", "An exception occurred during Rolling File tracing Initializing. Check the configuration file: " + ex.ToString(), EventLogEntryType.Error);
            }
        }

        private void BackupLogFileIfRequired(string lClosingFileName)
        {
            try
            {
                // Only a positive retention triggers a backup; the default -1 never does.
                if (this.m_logRetentionInDays > 0)
                {
                    // se il backup e' necessario, viene lanciato un comando asincrono per evitare
                    // di ritardare la produzione del log
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.pfBackupLogFile), lClosingFileName);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("RollingFIle", "An exception occurred during Rolling File tracing Initializing. Check the configuration file: " + ex.ToString(), EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Reads the index from the first "baseFileName_*.Last" file found, taking the digits
        /// between the last '_' and the last '.': "app_7.Last" gives 7 even when the base name
        /// contains underscores. No marker gives 0, and a non-numeric index throws FormatException
        /// into the setup catch. When several markers exist, the one chosen depends on the order
        /// GetFiles returns them in.
        /// </summary>
        private int GetLastFileNumber()
        {
            int retVal = 0;

            DirectoryInfo dir = new DirectoryInfo(this.logDir);
            string filter = string.Format("{0}_*.Last", baseFileName);
            FileInfo[] files = dir.GetFiles(filter);
            if (files.GetLength(0) > 0)
            {
                string sFound = files[0].Name;
                int numstart = sFound.LastIndexOf('_') + 1;
                int numstop = sFound.LastIndexOf('.');
                string val = sFound.Substring(numstart, numstop - numstart);
                retVal = Int32.Parse(val);
            }

            return retVal;
        }

        #region Trace management

		/// <summary>
		/// Help to adhoc debug this class.
		/// </summary>
		/// <param name="message"></param>
		[Conditional("DEBUG")]
		public void PrintDebugString(string message)
		{
		}
        #endregion

        #region overrides
        /// <summary>
        /// The writer is closed only on explicit disposal; the base class's Dispose runs in both
        /// cases.
        /// </summary>
        override protected void Dispose(bool disposing)
		{
			if (disposing && fileStream != null)
                fileStream.Close();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Get a list of the attributes supported.
		/// </summary>
		/// <returns></returns>
		override protected string[] GetSupportedAttributes()
		{
            // System.Diagnostics rejects configuration attributes outside this list; this class
            // reads its settings from the constructor string, not from Attributes.
            return new[] { "textFormatter", "exceptionFormatter", "baseFileName", "maxFileNumber", "maxFileSize", "logDirectory", "useInterProcessSyncronization", "dontUseFormatPrefix", "bufferSize", "autoFlush" };
		}

        public string TraceFilePathName
        {
            get
            {
                string lDirectory = this.logDir;
                string retVal;

                // Avoids a doubled separator: logDir "C:\logs" or "C:\logs\" with base "app" and
                // index 3 both give "C:\logs\app_3.log".
                if (lDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    retVal = string.Format(@"{0}{1}_{2}.log", this.logDir, baseFileName, curFileNumber.ToString());
                else
                    retVal = string.Format(@"{0}" + System.IO.Path.DirectorySeparatorChar + "{1}_{2}.log", this.logDir, baseFileName, curFileNumber.ToString());

                return retVal;
            }
        }

        public string LastFileCreatedMarker
        {
            get
            {
                // Unlike TraceFilePathName, this always inserts a separator; base "app" at index 3
                // gives "app_3.Last" in logDir.
                string retVal = string.Format(@"{0}" + System.IO.Path.DirectorySeparatorChar + "{1}_{2}.Last", this.logDir, this.baseFileName, curFileNumber.ToString());
                return retVal;
            }
        }

        /// <summary>
        /// After the filter, settings are reloaded if needed, the file is rolled if it is full, and
        /// then the message is appended. The null-stream exception reaches the caller after the
        /// finally runs, but write errors are only printed to the console.
        /// </summary>
        public override void TraceData(TraceEventCache eventCache, string sourceName, TraceEventType currentEventType, int id, object pars)
        {
            try
            {
                if (Filter != null)
                {
                    if (!Filter.ShouldTrace(eventCache, sourceName, currentEventType, id, null, null, pars, null))
                        return;
                }
                AcquireMutexIfNeeded();
                if (!this.attributesLoaded)
                    LoadAttributesCore(this.m_data);
                if (fileStream == null)
                {
                    throw new System.Exception("FileStream is null. Check that you have rights to write to " + this.logDir);
                }
                CheckRollFile();

                string l_message = TextFormat(eventCache, pars);

                try
                {
                    // Seeking to the end before each write places the text after anything another
                    // process added to the shared file.
                    fileStream.BaseStream.Seek(0, SeekOrigin.End);
                    fileStream.Write(l_message);
                    // With autoFlush off, text stays buffered until the buffer fills, a flush
                    // happens or the file closes.
                    if (m_autoFlush)
                        fileStream.Flush();
                }
                catch (Exception e)
                {
                    Console.WriteLine("error writing to trace file=" + e.ToString());
                }
            }
            finally
            {
                this.ReleaseMutex();
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string sourceName, TraceEventType currentEventType, int id, string msgString)
		{
            try
            {
                if (Filter != null)
                {
                    if (!Filter.ShouldTrace(eventCache, sourceName, currentEventType, id, msgString, null, null, null))
                        return;
                }
                AcquireMutexIfNeeded();
                if (!this.attributesLoaded)
                    LoadAttributesCore(this.m_data);
                if (fileStream == null)
                {
                    throw new System.Exception("FileStream is null. Check that you have rights to write to " + this.logDir);
                }

                CheckRollFile();

                string l_message = TextFormat(eventCache, msgString);

                try
                {
                    fileStream.BaseStream.Seek(0, SeekOrigin.End);
                    fileStream.Write(l_message);
                    if (m_autoFlush)
                        fileStream.Flush();
                    // Calls to PrintDebugString are compiled only in DEBUG builds, and its body is
                    // empty.
                    PrintDebugString(l_message);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error writing to trace file=" + e.ToString());
                }

            }
            finally
            {
                ReleaseMutex();
            }

		}

        /// <summary>
        /// Write skips the filter and TextFormat, so the message is written exactly as given.
        /// </summary>
        override public void Write(string message)
        {
            
            try
            {
                AcquireMutexIfNeeded();
                if (!this.attributesLoaded)
                    LoadAttributesCore(this.m_data);
                if (fileStream == null)
                {
                    throw new System.Exception("FileStream is null. Check that you have rights to write to " + this.logDir);
                }
                CheckRollFile();
                try
                {
                    fileStream.BaseStream.Seek(0, SeekOrigin.End);
                    fileStream.Write(message);
                    if (m_autoFlush)
                        fileStream.Flush();
                    PrintDebugString(message);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error writing to trace file=" + e.ToString());
                }

            }
            finally
            {
                ReleaseMutex();
            }

        }

        override public void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }

        override public void Close()
        {
            if (fileStream != null)
                fileStream.Close();
        }

        /// <summary>
        /// False makes TraceSource lock around calls into this listener; the named mutex and the
        /// roll lock cover only other processes and rollover.
        /// </summary>
        override public bool IsThreadSafe
        {
            get { return false; }
        }
        #endregion
    }
}
