/*
 * Copies files and folder trees in a batch that is validated and then executed in two passes.
 * Callers register ItemToCopy entries through Add, which rejects empty paths. Check walks the same
 * files that DoCopy would copy, selected by the shared timestamp rule in pfMustCopy, and probes
 * each existing target for write access. It gathers the paths that cannot be opened and throws
 * CopyFilesCheckException listing them. DoCopy creates target folders, copies the selected files
 * with overwrite and recurses into subfolders when asked. Nothing forces Check to run before
 * DoCopy; a caller that wants the lock report must call Check first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Windows.Forms;

namespace VALLAREX.StartDSNet
{
    /// <summary>
    /// Classe che permette di creare diversi perorsi da copiare
    /// </summary>
    class CopyFiles
    {
        /// <summary>
        /// Items are processed in the order they were added, by both Check and DoCopy.
        /// </summary>
        private List<ItemToCopy> m_ItemsToCopy = new List<ItemToCopy>();
        /// <summary>
        /// Tolerance for timestamp comparisons: differences up to and including one minute count as
        /// "same file" in pfMustCopy.
        /// </summary>
        internal static System.TimeSpan ms_OneMinuteDifference = (new System.TimeSpan(0, 1, 0)).Duration();

        /// <summary>
        /// Only opens and closes a trace scope; the item list is already initialized by its field
        /// initializer.
        /// </summary>
        internal CopyFiles()
        {
            using (TraceContext lTrace = new TraceContext())
           {
            }
        }

        /// <summary>
        /// Validation happens here only, so fields of an ItemToCopy changed after it is added are
        /// not checked again.
        /// </summary>
        internal void Add(ItemToCopy pItemToCopy)
        {
            if (pItemToCopy == null)
                throw new Exception("pItemToCopy==null");
            pItemToCopy.CheckIsValid();
            this.m_ItemsToCopy.Add(pItemToCopy);
        }

        internal void Check()
        {
            using (TraceContext lTrace = new TraceContext())
            {
                // Shared across all items and all recursion levels, so a single exception reports
                // every locked target at once.
                List<string> locked = new List<string>();
                CWaitForm.displayDynamicMessage("Controllo file da copiare non in uso");

                foreach (ItemToCopy lItem in this.m_ItemsToCopy)
                {
                    CheckComponenti(lItem.SourcePath, lItem.TargetPath, lItem.Recursive, lItem.RaiseExceptionIfCannotCopy, lItem.AvoidOverWritingNewerFiles, lItem.SourceISDirectory, locked);
                }

                // Throws only after every item has been examined; if no target is locked, Check
                // returns normally.
                if (locked.Count > 0)
                {
                    throw new CopyFilesCheckException(locked);
                }

            }
        }

        /// <summary>
        /// Copies items in sequence; an exception from one item stops the loop, leaving later items
        /// uncopied and earlier ones already copied.
        /// </summary>
        internal void DoCopy()
        {
            using (TraceContext lTrace = new TraceContext())
            {
                CWaitForm.displayDynamicMessage("Copia files");
                foreach (ItemToCopy lItem in this.m_ItemsToCopy)
                {
                    CopiaComponenti(lItem.SourcePath, lItem.TargetPath, lItem.Recursive, lItem.RaiseExceptionIfCannotCopy, lItem.AvoidOverWritingNewerFiles, lItem.SourceISDirectory);
                } 
            }

        }
        /// <summary>
        /// Works on one folder level, or on one file, and calls itself for each subfolder when
        /// precursive is set. A missing source is logged and skipped rather than treated as an
        /// error, so an item with a missing source copies nothing and raises nothing.
        /// </summary>
        private void CopiaComponenti(string pSource, string pTargetDir, bool precursive, bool pRaiseExceptionIfCannotCopy, bool pAvoidOverWritingNewerFiles, bool pSourceIsDirectory)
        {
            using (TraceContext lTrace = new TraceContext()) 
            {
                lTrace.TraceMessage("pSourceDir=" + pSource + " pTargetrDir=" + pTargetDir + " precursive=" + precursive + " pRaiseExceptionIfCannotCopy=" + pRaiseExceptionIfCannotCopy);
                //First check the directory serve double check if source is direcotyr or file
                if (pSourceIsDirectory)
                {
                    if (Directory.Exists(pSource) == false)
                    {
                        lTrace.TraceMessage("Source Directory=" + pSource + " does not exists. Exiting", System.Diagnostics.TraceEventType.Warning);
                        return;
                    }
                }
                else
                {
                    if (File.Exists(pSource) == false)
                    {
                        lTrace.TraceMessage("Source File=" + pSource + " does not exists. Exiting", System.Diagnostics.TraceEventType.Warning);
                        return;
                    }
                }
                //check directory that must be created
                if (!Directory.Exists(pTargetDir))
                {
                    Directory.CreateDirectory(pTargetDir);
                }

                //with foreach copy all file
                string[] sourceFullPath;
                // GetFiles returns only the files directly in this folder; deeper levels are
                // reached through the recursion below.
                if (pSourceIsDirectory)
                {
                    sourceFullPath = Directory.GetFiles(pSource);
                }
                else
                {
                    sourceFullPath = new string[]{pSource};
                } 
                foreach (string sourceFileFullpath in sourceFullPath)
                {
                    string ltargetFileFuullpath = Path.Combine(pTargetDir, Path.GetFileName(sourceFileFullpath));
                    lTrace.TraceMessage("Source=" + sourceFileFullpath + " ltargetFileFuullpath=" + ltargetFileFuullpath);
                    // Files judged unchanged by the one-minute timestamp rule are skipped and
                    // never opened, so they cannot cause copy errors.
                    bool lmustCopy = pfMustCopy(sourceFileFullpath, ltargetFileFuullpath, pAvoidOverWritingNewerFiles);
                    if (lmustCopy)
                    {
                        CWaitForm.displayDynamicMessage("Copia file " + sourceFileFullpath);
                        try
                        {
                            //Eccezione di unicità Mutex per sovrascrittura DLL vallarex.cosmo.runtime.dll durante l'avvio DirectoryStudio
                            if (sourceFileFullpath.ToLower().Contains("mailaddinbpoint") || sourceFileFullpath.ToLower().Contains("microsoft.office.interop.outlook.dll") || sourceFileFullpath.ToLower().Contains("office.dll")
                                || sourceFileFullpath.ToLower().Contains("vallarex.cosmo.runtime.dll") || sourceFileFullpath.ToLower().Contains("vallarex.utils.dll"))
                            {
                                // For these name fragments an in-use target only triggers a
                                // warning dialog; after the user closes it, the copy below is
                                // attempted anyway. A non-IO exception from IsFileInUse goes to
                                // the catch block below.
                                if (File.Exists(ltargetFileFuullpath) && IsFileInUse(ltargetFileFuullpath))
                                {
                                    System.Windows.Forms.MessageBox.Show("Si sta cercando di aggiornare un componente in uso.\nSi prega di chiudere Microsoft Outlook prima di continuare!", "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                            // Overwrite is enabled, so an existing target file is replaced in
                            // place.
                            File.Copy(sourceFileFullpath, ltargetFileFuullpath, true);
                        }
                        catch (Exception ex)
                        {
                            // A copy failure on the launcher executable itself is always logged
                            // and ignored, whatever pRaiseExceptionIfCannotCopy says.
                            if (Path.GetFileName(ltargetFileFuullpath).ToUpper() == "VALLAREX.STARTDSNET.EXE")
                            {
                                lTrace.TraceMessage("Errore Copia " + ltargetFileFuullpath + " ignoro l'eccezione. vuol dire che c'è un altro processo di startdsnet in wait sul mutex. Errore è=" + ex.ToString());
                            }
                            else
                            {
                                // With the flag set, any other copy failure aborts the whole
                                // DoCopy run and keeps the original error as inner exception.
                                if ((pRaiseExceptionIfCannotCopy))
                                    throw new Exception("Cannot copy file " + sourceFileFullpath + " to " + ltargetFileFuullpath, ex);
                                // With the flag cleared, an existing older target is accepted and
                                // the loop moves on to the next file.
                                if (File.Exists(ltargetFileFuullpath))
                                    lTrace.TraceMessage("Errore Copia in " + ltargetFileFuullpath + " ignoro l'eccezione siccome pRaiseExceptionIfCannotCopy=" + pRaiseExceptionIfCannotCopy + " e il file esiste già. Error is " + ex.ToString());
                                else
                                {
                                    // Flag cleared but no target exists: the file is missing
                                    // altogether, so the user sees a fixed message asking to run
                                    // with administrator rights and an InteropException stops the
                                    // copy.
                                    string msg = "Si è verificato un errore durante la copia del file msvcm80.dll (accesso al percorso c:\\windows\\system32\\msvcm80.dll negato)\n\n" +
                                    "Per completare l'operazione occorre eseguire Direzione Studio con espliciti privilegi di amministratore:\n\n" +
                                    "Tasto destro del mouse sull'icona di Direzione Studio -> \"Esegui come amministratore\"\n\n" +
                                    "Premere Ok  per interrompere";
                                    System.Windows.Forms.MessageBox.Show(msg, "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    lTrace.TraceMessage("Errore Copia in " + ltargetFileFuullpath + " pRaiseExceptionIfCannotCopy=true, ma il file non esiste. Rilancio l'eccezione. Error is " + ex.ToString());
                                    throw new InteropException(msg + "\nL'errore è: " + ex.Message);
                                }
                            }

                        }
                    }
                }
                // The same flags, including pSourceIsDirectory, are passed down to each subfolder.
                if (precursive)
                {
                    foreach (string subDir in Directory.GetDirectories(pSource))
                    {
                        // The last path segment is the subfolder name; if the path ends with a
                        // separator, the last segment is empty and the one before it is used. For
                        // example "C:\a\b\" splits into "C:", "a", "b", "" and yields "b".
                        string[] splitted = subDir.Split(Path.DirectorySeparatorChar);
                        string lSubDirName = splitted[splitted.Length - 1];
                        if (string.IsNullOrEmpty(lSubDirName))
                            lSubDirName = splitted[splitted.Length - 2];
                        // The target for the subfolder is built from the current target folder and
                        // that name, so the source tree shape is mirrored under pTargetDir.
                        string lsubDirFullPathTarget = Env.PreparePath(pTargetDir, lSubDirName);
                        lTrace.TraceMessage("Subdir source=" + subDir + " subdir target=" + lsubDirFullPathTarget);
                        CopiaComponenti(subDir, lsubDirFullPathTarget, precursive, pRaiseExceptionIfCannotCopy, pAvoidOverWritingNewerFiles, pSourceIsDirectory);
                    }
                }
            }

        }

        /// <summary>
        /// Decides whether a source file should be copied over its target, using last-write times
        /// only; file contents and versions are not compared. A missing target always means copy.
        /// </summary>
        private bool pfMustCopy(string psourceFileFullpath, string ptargetFileFullpath, bool pAvoidOverWritingNewerFiles)
        {
            using (TraceContext lTrace = new TraceContext())
            {
                bool lret = true;
                if (File.Exists(ptargetFileFullpath))
                {
                    DateTime sourceFileFullpathdate = File.GetLastWriteTime(psourceFileFullpath);
                    DateTime targetFileFullpathdate = File.GetLastWriteTime(ptargetFileFullpath);
                    lTrace.TraceMessage("lsourceFileFullpath_GetLastWriteTime=" + sourceFileFullpathdate + " ltargetFileFullpath_GetLastWriteTime=" + targetFileFullpathdate + " pAvoidOverWritingNewerFiles=" + pAvoidOverWritingNewerFiles);
                    // Example: source 10:05, target 10:03 gives a difference of 2 minutes, which
                    // is more than 1, so the file is copied. Source 10:00:30 and target 10:00:00
                    // differ by only 30 seconds, so it is not copied. A source older than its
                    // target gives a negative difference and is never copied here.
                    if (pAvoidOverWritingNewerFiles)//Copia solo se il file sorgente è più nuovo di quello destinazione di oltre un minuto
                    {
                        // The comparison is strict, so a difference of exactly one minute does not
                        // copy.
                        if(sourceFileFullpathdate - targetFileFullpathdate>ms_OneMinuteDifference)
                        {
                            lTrace.TraceMessage("Date of source (" + sourceFileFullpathdate + ") is BIGGER for more than one minute then target date (" + targetFileFullpathdate + ") file must be copied");
                            lret = true;
                        }
                        else
                        {
                            lret = false;
                        }
                    }
                    else
                    {
                        // Duration makes the difference absolute, so an older source also replaces
                        // a newer target. For example, source 09:50 and target 10:00 differ by 10
                        // minutes, so the file is copied.
                        if ((sourceFileFullpathdate - targetFileFullpathdate).Duration() > ms_OneMinuteDifference)
                        {
                            lTrace.TraceMessage("Date of source (" + sourceFileFullpathdate + ") is DIFFERENT for more than one minute then target date (" + targetFileFullpathdate + ") file must be copied");
                            lret = true;
                        }
                        else
                        {
                            lret = false;
                        }
                    }
                }
                else//Targetfile does not exists copy it
                {
                    // This also covers a first install, where every file is copied.
                    lTrace.TraceMessage("File " + ptargetFileFullpath + " does not exists. It must be copied");
                    lret = true;
                }
                lTrace.TraceMessage("lret=" + lret);
                return lret;
            }
        }

        /// <summary>
        /// Mirrors CopiaComponenti without writing anything. It applies the same source checks,
        /// file selection, pfMustCopy decision and subfolder recursion, but instead of copying it
        /// probes each target that would be overwritten and appends the locked ones to
        /// pCheckResult.
        /// </summary>
        private void CheckComponenti(string pSource, string pTargetDir, bool precursive, bool pRaiseExceptionIfCannotCopy, bool pAvoidOverWritingNewerFiles, bool pSourceIsDirectory, List<string> pCheckResult)
        {
            using (TraceContext lTrace = new TraceContext())
            {
                lTrace.TraceMessage("pSourceDir=" + pSource + " pTargetrDir=" + pTargetDir + " precursive=" + precursive + " pRaiseExceptionIfCannotCopy=" + pRaiseExceptionIfCannotCopy);
                //First check the directory serve double check if source is direcotyr or file
                if (pSourceIsDirectory)
                {
                    if (Directory.Exists(pSource) == false)
                    {
                        lTrace.TraceMessage("Source Directory=" + pSource + " does not exists. Exiting", System.Diagnostics.TraceEventType.Warning);
                        return;
                    }
                    // Unlike the copy pass, a missing target folder ends the check for this level
                    // and its subfolders: there is nothing there to be locked yet.
                    if (Directory.Exists(pTargetDir) == false)
                    {
                        lTrace.TraceMessage("Target Directory=" + pTargetDir + " does not exists. Exiting", System.Diagnostics.TraceEventType.Warning);
                        return;

                    }
                }
                else
                {
                    if (File.Exists(pSource) == false)
                    {
                        lTrace.TraceMessage("Source File=" + pSource + " does not exists. Exiting", System.Diagnostics.TraceEventType.Warning);
                        return;
                    }
                }
                //with foreach copy all file
                string[] sourceFullPath;
                // For a single-file item no target-folder check is made; if the folder is missing,
                // File.Exists below is false and nothing is probed.
                if (pSourceIsDirectory)
                {
                    sourceFullPath = Directory.GetFiles(pSource);
                }
                else
                {
                    sourceFullPath = new string[]{pSource};
                } 
                foreach (string sourceFileFullpath in sourceFullPath)
                {
                    string ltargetFileFuullpath = Path.Combine(pTargetDir, Path.GetFileName(sourceFileFullpath));
                    lTrace.TraceMessage("Source=" + sourceFileFullpath + " ltargetFileFuullpath=" + ltargetFileFuullpath);
                    // Files that would not be copied are never probed, so a locked but up-to-date
                    // target does not block the run.
                    bool lmustCopy = pfMustCopy(sourceFileFullpath, ltargetFileFuullpath, pAvoidOverWritingNewerFiles);
                    if (lmustCopy)
                    {
                        try
                        {
                            // Only existing targets can be locked, and the launcher executable is
                            // skipped, matching the copy pass that ignores failures on it.
                            if (File.Exists(ltargetFileFuullpath) 
                                && Path.GetFileName(ltargetFileFuullpath).ToUpper() != "VALLAREX.STARTDSNET.EXE")
                            {
                                // Opens the target for writing and closes it at once; this is only
                                // a probe, and success means a copy over it should be possible.
                                using (FileStream fileStream = new System.IO.FileStream(ltargetFileFuullpath, FileMode.Open, FileAccess.Write)) { }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception counts here, not only sharing violations; for example,
                            // an access-denied error also marks the file as not writable.
                            lTrace.TraceError(ex);
                            // Only items whose copy failures would abort DoCopy are reported; for
                            // the others the lock is just logged, since DoCopy will tolerate it.
                            if (pRaiseExceptionIfCannotCopy)
                            {
                                lTrace.TraceMessage("File " + ltargetFileFuullpath + " should be copied but is locked", System.Diagnostics.TraceEventType.Warning);
                                pCheckResult.Add(ltargetFileFuullpath);
                            }
                            else
                            {
                                lTrace.TraceMessage("File " + ltargetFileFuullpath + " should be copied but is locked. pRaiseExceptionIfCannotCopy=" + pRaiseExceptionIfCannotCopy, System.Diagnostics.TraceEventType.Warning);
                            }
                        }
                    }
                }
                // Recursion shares pCheckResult, so locked files from every depth end up in the
                // same list.
                if (precursive)
                {
                    foreach (string subDir in Directory.GetDirectories(pSource))
                    {
                        string[] splitted = subDir.Split(Path.DirectorySeparatorChar);
                        string lSubDirName = splitted[splitted.Length - 1];
                        if (string.IsNullOrEmpty(lSubDirName))
                            lSubDirName = splitted[splitted.Length - 2];
                        string lsubDirFullPathTarget = Env.PreparePath(pTargetDir, lSubDirName);
                        lTrace.TraceMessage("Subdir source=" + subDir + " subdir target=" + lsubDirFullPathTarget);
                        CheckComponenti(subDir, lsubDirFullPathTarget, precursive, pRaiseExceptionIfCannotCopy, pAvoidOverWritingNewerFiles, pSourceIsDirectory, pCheckResult);
                    }
                }
            }
        }

        /// <summary>
        /// Same open-for-write probe as in CheckComponenti, but narrower: only IOException means
        /// "in use".
        /// </summary>
        static bool IsFileInUse(string path)
        {
            try
            {
                // The CanWrite test has no effect; opening the stream is what performs the check,
                // and disposing it releases the handle right away.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Write))
                {
                    if (stream.CanWrite) { };
                }
                return false;
            }
            catch (IOException)
            {
                // Other exception types, such as access denied, are not caught and propagate to
                // the caller.
                return true;
            }
        }

    }



    /// <summary>
    /// Specifica l'elemento da copiare
    /// </summary>
    class ItemToCopy
    {
        /// <summary>
        /// Shorthand for the common case: timestamps are compared with the absolute one-minute
        /// rule, and the source is treated as a folder.
        /// </summary>
        internal ItemToCopy(string pSource, string pTarget, bool pRecursive, bool pRaiseExceptionIfCannotCopy)
            : this(pSource, pTarget, pRecursive, pRaiseExceptionIfCannotCopy, false, true)
        {
        }

        /// <summary>
        /// Public mutable fields, read directly by CopyFiles on every pass. Their defaults only
        /// matter until a constructor runs, and both constructors overwrite all of them.
        /// </summary>
        public bool AvoidOverWritingNewerFiles = false;
        public bool Recursive = false;
        public bool SourceISDirectory = true;
        public bool RaiseExceptionIfCannotCopy = true;
        public string SourcePath = "";
        public string TargetPath = "";

        /// <summary>
        /// pCheckDateAndVersion sets AvoidOverWritingNewerFiles, which selects the one-sided
        /// timestamp rule in pfMustCopy. With pSourceISDirectory false, SourcePath names a single
        /// file that is copied into the TargetPath folder.
        /// </summary>
        internal ItemToCopy(string pSource, string pTarget, bool pRecursive, bool pRaiseExceptionIfCannotCopy, bool pCheckDateAndVersion, bool pSourceISDirectory)
        {
            RaiseExceptionIfCannotCopy = pRaiseExceptionIfCannotCopy;
            SourcePath = pSource;
            TargetPath = pTarget;
            Recursive = pRecursive;
            AvoidOverWritingNewerFiles = pCheckDateAndVersion;
            SourceISDirectory = pSourceISDirectory;
        }

        /// <summary>
        /// Called by CopyFiles.Add before the item is stored. Both paths must be non-empty;
        /// existence on disk is not checked, and missing sources are handled later by skipping
        /// them.
        /// </summary>
        internal void CheckIsValid()
        {
            // Empty strings are rejected too, even though the message mentions only null.
            if (string.IsNullOrEmpty(SourcePath))
                throw new Exception("SourcePath==null");
            if (string.IsNullOrEmpty(TargetPath))
                throw new Exception("TargetPath==null");
        }
    }

    /// <summary>
    /// Thrown by CopyFiles.Check when at least one target that must be overwritten cannot be opened
    /// for writing. It is built with the parameterless base constructor, so Message is the default
    /// exception text; the details are in LockedFiles.
    /// </summary>
    class CopyFilesCheckException : Exception
    {
        /// <summary>
        /// The initial empty list is replaced by the constructor argument, so this field holds the
        /// caller's list itself rather than a copy.
        /// </summary>
        internal List<string> LockedFiles = new List<string>();

        internal CopyFilesCheckException(List<string> pLockedFileList)
        {
            // Holds full target paths in the order CheckComponenti found them.
            this.LockedFiles = pLockedFileList;
        }
    }
}
