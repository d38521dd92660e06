// Stand-in for gzcpio32.exe, the client's archiver, which is not in the repository (Start checks that it is
// in the client's bin folder). It makes the archives that wgdecpio unpacks: gzip-compressed cpio
// ("newc" format) of every file under a folder, named by their paths relative to it.
//   gzcpio32 -o <archive> <folder>
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Gzcpio32
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3 || args[0] != "-o")
            {
                Console.Error.WriteLine("gzcpio32 -o <archive> <folder>");
                return 2;
            }
            string folder = Path.GetFullPath(args[2]);
            using (Stream file = File.Create(args[1]))
            using (GZipStream gzip = new GZipStream(file, CompressionMode.Compress))
            {
                int ino = 1;
                foreach (string path in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    string name = path.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                    long mtime = (long)(File.GetLastWriteTimeUtc(path) - new DateTime(1970, 1, 1)).TotalSeconds;
                    Entry(gzip, ino++, 0x81A4, mtime, name, File.ReadAllBytes(path));
                }
                Entry(gzip, 0, 0, 0, "TRAILER!!!", new byte[0]);
            }
            return 0;
        }

        // header of 13 eight-digit hex fields, name, data, each padded to 4 bytes
        static void Entry(Stream s, int ino, int mode, long mtime, string name, byte[] data)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name + "\0");
            string header = "070701" + string.Format("{0:X8}{1:X8}{2:X8}{3:X8}{4:X8}{5:X8}{6:X8}{7:X8}{8:X8}{9:X8}{10:X8}{11:X8}{12:X8}",
                ino, mode, 0, 0, 1, mtime, data.Length, 0, 0, 0, 0, nameBytes.Length, 0);
            Write(s, Encoding.ASCII.GetBytes(header));
            Write(s, nameBytes);
            Write(s, new byte[(4 - (110 + nameBytes.Length) % 4) % 4]);
            Write(s, data);
            Write(s, new byte[(4 - data.Length % 4) % 4]);
        }

        static void Write(Stream s, byte[] b)
        {
            s.Write(b, 0, b.Length);
        }
    }
}
