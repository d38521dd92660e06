using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Counterpart of CUnzip: packs one file (RollFileListener's old logs) or a folder (the support files) into a zip archive.
    /// </summary>
    public static class CZip
    {
        /// <summary>
        /// Writes pZipFile with a single entry named after pSourceFile; an existing archive is replaced.
        /// </summary>
        public static void ZipFile(string pSourceFile, string pZipFile)
        {
            using (ZipOutputStream zos = new ZipOutputStream(File.Create(pZipFile)))
            {
                pfAddFile(zos, pSourceFile);
            }
        }

        private static void pfAddFile(ZipOutputStream zos, string pSourceFile)
        {
            ZipEntry entry = new ZipEntry(Path.GetFileName(pSourceFile));
            entry.DateTime = File.GetLastWriteTime(pSourceFile);
            zos.PutNextEntry(entry);
            using (FileStream fs = File.OpenRead(pSourceFile))
            {
                fs.CopyTo(zos);
            }
            zos.CloseEntry();
        }

        /// <summary>
        /// Writes pZipFile with the files of pSourceDir and its subfolders, named from pSourceDir.
        /// </summary>
        public static void ZipDir(string pSourceDir, string pZipFile)
        {
            new FastZip().CreateZip(pZipFile, pSourceDir, true, null);
        }

        /// <summary>
        /// Writes pZipFile with the files of pLogDir (not its subfolders); pZipFile may lie in pLogDir itself.
        /// </summary>
        public static void GetZippedLogFiles(string pLogDir, string pZipFile)
        {
            string lName = Path.GetFileName(pZipFile);
            string[] lFiles = Directory.GetFiles(pLogDir);
            using (ZipOutputStream zos = new ZipOutputStream(File.Create(pZipFile)))
            {
                foreach (string lFile in lFiles)
                {
                    if (Path.GetFileName(lFile) != lName)
                        pfAddFile(zos, lFile);
                }
            }
        }
    }
}
