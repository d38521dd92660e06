// Stand-in for soldebex.exe, the native graphic client of the SIO family, which is not in the repository and is
// not rebuilt. It does the host's part only: it loads SIONET (VALLAREX.SIO.SAP.SoldeBex), calls
// SIONET.Initialize(<its own process id>) once, then SIONET.SIOParse(ref Array) once per COBOL call, and prints
// what comes back. The calls come from a script (format in Copione.cs) instead of the COBOL server.
//
//   soldebex [-script:<file>] [the options Start passes: -s:<server> -socket:<port> -u:<user> -wklc:... ]
//
// The script is <file>, else soldebex.sio beside soldebex.exe (where Start, 027, runs it as
// <client>\clientgrafico\bin\soldebex.exe, in the working folder <client>\bin). The other options are only
// recorded. Everything printed goes to standard output and to the script's name with .out (soldebex.out):
//   cwd <working folder>
//   arg <argument>                                   one line per argument, as received
//   call <code> <name> -> <result of SIOParse>       per call (0 done, 9 failed)
//     [i] "<element>"                                each element that came back changed, written as in the script
// SIONET and the client's libraries are looked up beside soldebex.exe, then in the working folder.
// Exit code: 0 once the script has run, 1 without a script, 2 for a script that can't be read.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Soldebex
{
    public static class Program
    {
        static TextWriter _file;

        [STAThread]
        static int Main(string[] args)
        {
            AppDomain.CurrentDomain.AssemblyResolve += DallaCartellaDiLavoro;
            // beside the exe, whose path may come with Windows separators: Start names it so, and MONO_IOMAP finds it
            string script = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar)), "soldebex.sio");
            foreach (string a in args)
                if (a.StartsWith("-script:"))
                    script = Path.GetFullPath(a.Substring(8));
            _file = new StreamWriter(Path.ChangeExtension(script, ".out")) { AutoFlush = true };
            Scrivi(Console.Out, "cwd " + Environment.CurrentDirectory);
            foreach (string a in args)
                Scrivi(Console.Out, "arg " + a);
            if (!File.Exists(script))
            {
                Scrivi(Console.Out, "no script " + script);
                return 1;
            }
            List<Chiamata> chiamate;
            try
            {
                using (StreamReader sr = new StreamReader(script, Copione.Cp1252))
                    chiamate = Copione.Leggi(sr, Path.GetDirectoryName(script));
            }
            catch (FormatException ex)
            {
                Scrivi(Console.Out, ex.Message);
                return 2;
            }
            Esegui(chiamate, Console.Out);
            _file.Close();
            return 0;
        }

        // An installation keeps the client's libraries in <client>\bin, the working folder Start gives.
        static Assembly DallaCartellaDiLavoro(object sender, ResolveEventArgs e)
        {
            string nome = new AssemblyName(e.Name).Name + ".dll";
            string file = Directory.GetFiles(Environment.CurrentDirectory)
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f), nome, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : Assembly.LoadFrom(file);
        }

        static void Scrivi(TextWriter pOut, string pRiga)
        {
            pOut.WriteLine(pRiga);
            if (_file != null)
                _file.WriteLine(pRiga);
        }

        /// <summary>
        /// The host's part of a session: one SIONET, told the caller's process id, handed each call in turn;
        /// the windows get their events between calls and during the waits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Esegui(List<Chiamata> pChiamate, TextWriter pOut)
        {
            VALLAREX.SIO.SAP.SoldeBex.SIONET sio = new VALLAREX.SIO.SAP.SoldeBex.SIONET();
            sio.Initialize(Process.GetCurrentProcess().Id);
            foreach (Chiamata c in pChiamate)
            {
                if (c.Elementi == null)
                {
                    Stopwatch sw = Stopwatch.StartNew();
                    while (sw.ElapsedMilliseconds < c.Attesa)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    continue;
                }
                byte[][] inviati = c.Elementi.Cast<byte[]>().ToArray();
                Array elementi = c.Elementi;
                c.Esito = sio.SIOParse(ref elementi);
                c.Elementi = elementi;
                Application.DoEvents();
                string nome = Enum.IsDefined(typeof(VALLAREX.SIO.SAP.SoldeBex.Costanti.SOLDEBEX), c.Codice)
                    ? ((VALLAREX.SIO.SAP.SoldeBex.Costanti.SOLDEBEX)c.Codice).ToString() : "";
                Scrivi(pOut, "call " + c.Codice + " " + nome + " -> " + c.Esito);
                for (int i = 1; i < elementi.Length; i++)
                {
                    byte[] e = (byte[])elementi.GetValue(i);
                    if (i >= inviati.Length || !e.SequenceEqual(inviati[i]))
                        Scrivi(pOut, "  [" + i + "] " + Copione.Scrivi(e));
                }
            }
        }
    }
}
