using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Suite.Tests
{
    // The stand-ins on loopback: the Cosmo server (out/CosmoServer.exe, its folder laid by each test) and the broker
    // (out/DSSaasBroker.exe) whose customers STUDIO1 and BLOCCATO (a blocking notice) are served by that server; compiled by
    // link into the test projects that start them.
    public sealed class Servers : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "startdsnet-servers-" + Guid.NewGuid().ToString("N"));
        public readonly string ServerDir, BrokerDir, ServerPort, BrokerUrl;
        private readonly Process m_Server, m_Broker;
        // The launcher keeps its server images in the machine's /WSIOTEMP, which no setting moves: the test projects
        // that run it take turns, each holding this file (with its process id) while its servers run.
        private readonly string m_Turn = Path.Combine(Path.GetTempPath(), "vallarex-launcher-tests.lock");

        public Servers()
        {
            while (true)
            {
                try
                {
                    using (StreamWriter turn = new StreamWriter(new FileStream(m_Turn, FileMode.CreateNew)))
                        turn.Write(Process.GetCurrentProcess().Id);
                    break;
                }
                catch (IOException)
                {
                    int holder;
                    if (int.TryParse(File.Exists(m_Turn) ? File.ReadAllText(m_Turn) : "", out holder) ? !Directory.Exists("/proc/" + holder)
                        : File.GetLastWriteTimeUtc(m_Turn) < DateTime.UtcNow.AddSeconds(-10))
                        File.Delete(m_Turn);
                    else
                        System.Threading.Thread.Sleep(500);
                }
            }
            ServerDir = Path.Combine(Dir, "server");
            BrokerDir = Path.Combine(Dir, "broker");
            Directory.CreateDirectory(ServerDir);
            Directory.CreateDirectory(BrokerDir);
            string listening;
            m_Server = Start("CosmoServer.exe", ServerDir, out listening);
            ServerPort = listening.Split(':')[2].Split('/')[0];
            string customer = "server='localhost' port='" + ServerPort + "' vdir='bpointds' secured='false'";
            File.WriteAllText(Path.Combine(BrokerDir, "customers.xml"), "<customers>" +
                "<customer code='STUDIO1' description='Studio Uno' " + customer + " studioid='ST01'/>" +
                "<customer code='BLOCCATO' description='Studio bloccato' " + customer + " studioid='ST02'>" +
                "<notification type='block'>Servizio sospeso</notification></customer></customers>");
            m_Broker = Start("DSSaasBroker.exe", Path.Combine(BrokerDir, "customers.xml"), out listening);
            BrokerUrl = listening.Substring("listening ".Length);
        }

        public static string Out(string file)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "VALLAREX.sln")))
                root = Path.GetDirectoryName(root);
            return Path.Combine(root, "out", file);
        }

        private static Process Start(string exe, string arg, out string listening)
        {
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Out(exe) + "\" \"" + arg + "\" 0")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            });
            listening = p.StandardOutput.ReadLine();
            Assert.StartsWith("listening ", listening);
            return p;
        }

        public string[] Calls(string dir)
        {
            string log = Path.Combine(dir, "calls.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        public void Dispose()
        {
            foreach (Process p in new[] { m_Server, m_Broker })
            {
                p.StandardInput.Close();
                if (!p.WaitForExit(10000))
                    p.Kill();
            }
            Directory.Delete(Dir, true);
            File.Delete(m_Turn);
        }
    }
}
