using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Counterpart of CUnzip: packs one file into a zip archive (RollFileListener's old logs).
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
                ZipEntry entry = new ZipEntry(Path.GetFileName(pSourceFile));
                entry.DateTime = File.GetLastWriteTime(pSourceFile);
                zos.PutNextEntry(entry);
                using (FileStream fs = File.OpenRead(pSourceFile))
                {
                    fs.CopyTo(zos);
                }
                zos.CloseEntry();
            }
        }
    }
}
