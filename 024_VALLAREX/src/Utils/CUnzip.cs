/*
 * Lists, tests and extracts ZIP archives with SharpZipLib. UnzipFile opens a file and hands its
 * stream to UnZipStream. UnZipStream walks the entries one by one, recreates their folders and
 * writes each file in 2048-byte chunks. Before writing, it uses IsInsideFolder to check that both
 * the folder and the file resolve inside the destination. Each method reports failure in its own
 * way: FileList throws, TestZipFile returns a stack trace as text, and UnZipStream returns -1.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;

namespace VALLAREX.Utils
{    
    public static class CUnzip
    {

        public static List<string> FileList(string pZipFile)
        {
            

            if (!File.Exists(pZipFile))
                throw new Exception("File " + pZipFile + " does not exists");

            ZipFile zf = new ZipFile(pZipFile);

            List<string> list = new List<string>();
                
            // Names are added in archive order and include folder entries as well as files.
            foreach (ZipEntry theEntry in zf)
            {
                list.Add(theEntry.Name);

            }
            return list;
        }

        

                     
        /// <summary>
        /// Prove un Stream del tipo FileStream
        /// </summary>
        public static string TestZipFile(String pZipFile)
        {
            // An empty result means every entry header was read to the end without error;
            // otherwise the result is the caught exception's stack trace, not its message.
            string temRit = "";
            try
            {
                using (System.IO.Stream stmMemory = System.IO.File.OpenRead(pZipFile))
                {
                    using (ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(stmMemory))
                    {
                        ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
                        // Reading every entry header walks the whole archive, and that walk is
                        // what raises an error on a damaged file.
                        while ((theEntry = s.GetNextEntry()) != null)
                        {
                            string directoryName = Path.GetDirectoryName(theEntry.Name);
                            string fileName = Path.GetFileName(theEntry.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                temRit = e.StackTrace;
            }
            
           
            return temRit;
        }

        public static int UnzipFile(string pZipFile, string pUnzipDir)
        {
                       
            using (System.IO.Stream stmMemory = System.IO.File.OpenRead(pZipFile))
            {
                return UnZipStream(stmMemory, pUnzipDir);
            }
        }

        public static int UnZipStream(Stream pStream,string pUnzipDir)
        {
            // The result is the number of files written, or -1 if any step throws; files extracted
            // before the failure stay on disk.
            int temRit = 0;

            string fileName = string.Empty;
            try
            {
                using (ZipInputStream s = new ZipInputStream(pStream))
                {
                    ZipEntry theEntry;
                    int cnt = 0;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        //ricostruisco la struttura delle directory prima di unzippare il file
                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName2 = Path.GetFileName(theEntry.Name);
                        string targetDir = Env.PreparePath(new string[] { pUnzipDir, directoryName });
                        // Rejects entries whose folder would resolve outside pUnzipDir, for
                        // example a name with ..\ segments; the exception is caught below and
                        // becomes -1.
                        if (!IsInsideFolder(targetDir, pUnzipDir))
                        {
                            throw new Exception("Entry " + theEntry.Name + " is outside the destination folder");
                        }
                        if (!Directory.Exists(targetDir))
                        {
                            Directory.CreateDirectory(targetDir);
                        }
                        // Folder entries have an empty file name, so only their directory is
                        // created and they are not counted.
                        if (fileName2 != String.Empty)
                        {
                            fileName = Env.PreparePath(new string[] { pUnzipDir, theEntry.Name });
                            if (!IsInsideFolder(fileName, pUnzipDir))
                            {
                                throw new Exception("Entry " + theEntry.Name + " is outside the destination folder");
                            }

                            cnt++;

                            using (FileStream streamWriter = File.Create(fileName))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // Read returns bytes of the current entry only and returns 0
                                    // at its end, which ends the copy loop.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);                                    
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                            // Set after the writer is closed, so no further write to the file
                            // follows and changes the timestamp taken from the archive.
                            File.SetLastWriteTime(fileName, theEntry.DateTime);
                        }
                    }
                    temRit = cnt;
                }
            }
            catch (Exception)
            {
                temRit = -1;
            }
            return temRit;
        }

        /// <summary>
        /// Normalises both paths with GetFullPath and compares them case-insensitively, each with a
        /// trailing separator; an empty folder means the current directory. Example: folder C:\out
        /// becomes C:\out\, so C:\out\a passes and C:\outside\a fails. C:\out itself also passes,
        /// because it is trimmed and then re-terminated.
        /// </summary>
        private static bool IsInsideFolder(string pPath, string pFolder)
        {
            string sep = Path.DirectorySeparatorChar.ToString();
            string folder = Path.GetFullPath(string.IsNullOrEmpty(pFolder) ? "." : pFolder);
            if (!folder.EndsWith(sep))
                folder += sep;
            string full = Path.GetFullPath(pPath).TrimEnd(Path.DirectorySeparatorChar) + sep;
            return full.StartsWith(folder, StringComparison.OrdinalIgnoreCase);
        }

        public static void FastUnZip(string pSource, string pUnzipDir)
        {
            ICSharpCode.SharpZipLib.Zip.FastZip fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
            // Extracts the archive through FastZip, passing null as the file filter argument.
            fz.ExtractZip(pSource, pUnzipDir, null);
        }
        
    }	
}
