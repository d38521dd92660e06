// Stand-in for componenti.exe, the client's component manager, which is not in the repository; only the
// copy that Start (027, BPointSp) asks for:
//   componenti -source#<folder or file> -dest#<folder> -cpy [-force]
// copies the files of the source folder (not its subfolders), or the one source file, into the destination,
// keeping their times; a file whose time already matches is left alone, unless -force is given. A file that
// cannot be copied is written to WSIOTEMP\<user>\log\componenti.err and the exit code is 1.
using System;
using System.IO;

namespace Componenti
{
    class Program
    {
        static int Main(string[] args)
        {
            string source = null, dest = null;
            bool copy = false, force = false;
            foreach (string arg in args)
            {
                if (arg.StartsWith("-source#")) source = arg.Substring(8).Replace('\\', Path.DirectorySeparatorChar);
                else if (arg.StartsWith("-dest#")) dest = arg.Substring(6).Replace('\\', Path.DirectorySeparatorChar);
                else if (arg == "-cpy") copy = true;
                else if (arg == "-force") force = true;
            }
            if (source == null || dest == null || !copy)
            {
                Console.Error.WriteLine("componenti -source#<folder or file> -dest#<folder> -cpy [-force]");
                return 2;
            }
            string[] files = File.Exists(source) ? new[] { source } : Directory.Exists(source) ? Directory.GetFiles(source) : new string[0];
            string errors = "";
            Directory.CreateDirectory(dest);
            foreach (string file in files)
            {
                string target = Path.Combine(dest, Path.GetFileName(file));
                try
                {
                    if (!force && File.Exists(target) && File.GetLastWriteTimeUtc(target) == File.GetLastWriteTimeUtc(file))
                        continue;
                    File.Copy(file, target, true);
                    File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(file));
                    Console.WriteLine(file + " -> " + target);
                }
                catch (Exception e)
                {
                    errors += file + " -> " + target + ": " + e.Message + Environment.NewLine;
                }
            }
            if (errors.Length == 0)
                return 0;
            // the error file of the suite's temporary folder, which Start looks for
            string root = Path.GetPathRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.GetTempPath());
            string log = Path.Combine(root, "WSIOTEMP", Environment.UserName, "log");
            Directory.CreateDirectory(log);
            File.WriteAllText(Path.Combine(log, "componenti.err"), errors);
            Console.Error.Write(errors);
            return 1;
        }
    }
}
