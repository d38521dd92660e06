// Stand-in for wgdecpio.exe, which is not in the repository: Start (027, BPointSp) runs it to unpack an
// update package into the client folder.
//   wgdecpio <package> <client folder>
// The package is a gzip-compressed cpio archive ("newc" format, as gzcpio32 makes them) of paths relative to
// the client folder; files keep their times. On an error the message goes to WSIOTEMP\<user>\log\aggiorna.log,
// which Start looks for, and the exit code is 1.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Wgdecpio
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("wgdecpio <package> <client folder>");
                return 2;
            }
            try
            {
                string dest = args[1].Replace('\\', Path.DirectorySeparatorChar);
                using (Stream s = new GZipStream(File.OpenRead(args[0].Replace('\\', Path.DirectorySeparatorChar)), CompressionMode.Decompress))
                {
                    while (true)
                    {
                        string header = Encoding.ASCII.GetString(Read(s, 110));
                        if (!header.StartsWith("070701"))
                            throw new InvalidDataException("not a cpio (newc) archive");
                        int mode = Field(header, 1), size = Field(header, 6), nameSize = Field(header, 11);
                        long mtime = Field(header, 5);
                        string name = Encoding.UTF8.GetString(Read(s, nameSize), 0, nameSize - 1);
                        Read(s, (4 - (110 + nameSize) % 4) % 4);
                        if (name == "TRAILER!!!")
                            break;
                        byte[] data = Read(s, size);
                        Read(s, (4 - size % 4) % 4);
                        string path = Path.Combine(dest, name.Replace('/', Path.DirectorySeparatorChar));
                        if ((mode & 0xF000) == 0x4000)
                        {
                            Directory.CreateDirectory(path);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        File.WriteAllBytes(path, data);
                        File.SetLastWriteTimeUtc(path, new DateTime(1970, 1, 1).AddSeconds(mtime));
                        Console.WriteLine(path);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                string root = Path.GetPathRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.GetTempPath());
                string log = Path.Combine(root, "WSIOTEMP", Environment.UserName, "log");
                Directory.CreateDirectory(log);
                File.AppendAllText(Path.Combine(log, "aggiorna.log"), DateTime.Now + " " + args[0] + ": " + e.Message + Environment.NewLine);
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        static int Field(string header, int index)
        {
            return Convert.ToInt32(header.Substring(6 + 8 * index, 8), 16);
        }

        static byte[] Read(Stream s, int count)
        {
            byte[] b = new byte[count];
            for (int n = 0, r; n < count; n += r)
                if ((r = s.Read(b, n, count - n)) == 0)
                    throw new EndOfStreamException("archive cut short");
            return b;
        }
    }
}
