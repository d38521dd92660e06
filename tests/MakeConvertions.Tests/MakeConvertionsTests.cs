using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Xml;
using VALLAREX.Cosmo.Interop;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Utils;
using Xunit;

namespace MakeConvertions.Tests
{
    /// <summary>
    /// An installation of the test's own: a folder with the product and server folders, Mono's registry naming a
    /// BPOINT config, and a database name on the PostgreSQL of this machine (localhost:5432, postgres/postgres, as
    /// .ci/run starts it), dropped at the end. The database server gets, once, what the product's PostgreSQL setup
    /// would have made and the given SQL cannot make on PostgreSQL 15: its superaccount sa, the roles wkiadmin and
    /// wkiuser, the group wkigroup and the tablespace wkicosmo in a folder of the server.
    /// </summary>
    public class Installation : IDisposable
    {
        const string Postgres = "Server=localhost;Port=5432;User ID=postgres;Password=postgres;Database=";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "makeconv-" + Guid.NewGuid().ToString("N"));
        public readonly string Db = "makeconv_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public string Cosmo { get { return Path.Combine(Dir, "cosmo"); } }
        public string BPoint { get { return Path.Combine(Dir, "bpoint"); } }
        string ConfigFile { get { return Path.Combine(Dir, "wkiconfig.xml"); } }

        static Installation()
        {
            Admin("postgres",
                "DO $$ BEGIN " +
                "IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'sa') THEN CREATE ROLE sa LOGIN SUPERUSER; END IF; " +
                "IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'wkiadmin') THEN CREATE ROLE wkiadmin LOGIN CREATEDB; END IF; " +
                "IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'wkiuser') THEN CREATE ROLE wkiuser LOGIN; END IF; " +
                "IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'wkigroup') THEN CREATE ROLE wkigroup WITH ROLE wkiuser; END IF; " +
                "END $$",
                "ALTER ROLE sa PASSWORD '<SUPERACCOUNT_PASSWORD>'",
                "ALTER ROLE wkiadmin PASSWORD '<ADMIN_PASSWORD>'");
            if (Scalar("postgres", "SELECT count(*) FROM pg_tablespace WHERE spcname = 'wkicosmo'").ToString() == "0")
            {
                // A tablespace folder must belong to the server's account: the server makes it itself.
                string l_Folder = Path.GetDirectoryName(Scalar("postgres", "SHOW data_directory").ToString().TrimEnd('/')) + "/wkicosmo";
                Admin("postgres", "COPY (SELECT 1) TO PROGRAM 'mkdir -p " + l_Folder + "'",
                    "CREATE TABLESPACE wkicosmo OWNER wkiadmin LOCATION '" + l_Folder + "'");
            }
        }

        public Installation(string pRemotingPort = "9998")
        {
            string l_Registry = Path.Combine(Dir, "registry", "LocalMachine", "software", "solritia dalnovik italia", "suitejaldarel");
            Directory.CreateDirectory(l_Registry);
            Directory.CreateDirectory(Cosmo);
            Directory.CreateDirectory(BPoint);
            File.WriteAllText(Path.Combine(l_Registry, "values.xml"),
                "<values><value name=\"WKICONFIG\" type=\"string\">" + ConfigFile + "</value><value name=\"WKISCHEMA\" type=\"string\"></value></values>");
            File.WriteAllText(ConfigFile,
                "<VallarexConfig><Product name=\"BPOINT\"><Section name=\"Server\">" +
                "<Key name=\"PathCosmo\"><Attribute name=\"Locale\" value=\"" + Cosmo + "\"/><Attribute name=\"default\" value=\"" + Cosmo + "\"/></Key>" +
                "<Key name=\"Path\"><Attribute name=\"default\" value=\"" + BPoint + "\"/></Key>" +
                "<Key name=\"Database\"><Attribute name=\"cnstring\" value=\"Server=localhost;Port=5432;User Id=wkiadmin;Password=&lt;ADMIN_PASSWORD&gt;;Database=" + Db + "\"/></Key>" +
                "<Key name=\"Remoting\"><Attribute name=\"mkport\" value=\"" + pRemotingPort + "\"/></Key>" +
                "</Section></Product></VallarexConfig>");
        }

        /// <summary>
        /// Runs the program with these arguments; its log is the cnv*.log of this run in the shared temp folder.
        /// </summary>
        public int Run(params string[] pArgs)
        {
            DirectoryInfo l_Root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(l_Root.FullName, "out", "MakeConvertions.exe"))) l_Root = l_Root.Parent;
            ProcessStartInfo l_Start = new ProcessStartInfo("mono", "\"" + Path.Combine(l_Root.FullName, "out", "MakeConvertions.exe") + "\" " + string.Join(" ", pArgs));
            l_Start.UseShellExecute = false;
            l_Start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Dir, "registry");
            l_Start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Runs in the same second append to the same log: only what this run adds counts.
            string l_LogFolder = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP", "log");
            Dictionary<string, long> l_Before = Directory.Exists(l_LogFolder) ?
                Directory.GetFiles(l_LogFolder, "cnv*.log").ToDictionary(f => f, f => new FileInfo(f).Length) : new Dictionary<string, long>();
            using (Process l_Process = Process.Start(l_Start))
            {
                Assert.True(l_Process.WaitForExit(300000));
                Log = Directory.GetFiles(l_LogFolder, "cnv*.log")
                    .Select(f => System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(f).Skip((int)(l_Before.ContainsKey(f) ? l_Before[f] : 0)).ToArray()))
                    .FirstOrDefault(t => t.Contains(Dir)) ?? "";
                return l_Process.ExitCode;
            }
        }

        public string Log { get; private set; }

        /// <summary>Server/Settings/lastmakeconvexitcode, written at the end of each run.</summary>
        public string ExitCode
        {
            get
            {
                XmlDocument l_Doc = new XmlDocument();
                l_Doc.Load(ConfigFile);
                return l_Doc.SelectSingleNode("//Section[@name='Server']/Key[@name='Settings']/Attribute[@name='lastmakeconvexitcode']/@value").Value;
            }
        }

        public object Scalar(string pSql) { return Scalar(Db, pSql); }

        static object Scalar(string pDb, string pSql)
        {
            using (SmartConnection l_Conn = new SmartConnection(new ConnectionStringInfo(Postgres + pDb)))
            {
                l_Conn.Open();
                return l_Conn.CreateCommand(pSql).ExecuteScalar();
            }
        }

        public static void Admin(string pDb, params string[] pSql)
        {
            using (SmartConnection l_Conn = new SmartConnection(new ConnectionStringInfo(Postgres + pDb)))
            {
                l_Conn.Open();
                foreach (string l_Sql in pSql)
                    l_Conn.CreateCommand(l_Sql).ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            SmartConnection.ShutDown(true);
            Admin("postgres", "DROP DATABASE IF EXISTS " + Db);
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    public class MakeConvertionsTests
    {
        [Fact]
        public void DbconvBuildsTheEmptyDatabaseThenFindsItCurrent()
        {
            using (Installation l_Inst = new Installation())
            {
                Assert.Equal(0, l_Inst.Run("DBCONV"));
                Assert.Equal("OK", l_Inst.ExitCode);
                // The new database has no cosmonet.version yet: a warning, no exception (nor its box).
                Assert.Contains("WRN] Le entità del database non sono presenti", l_Inst.Log);
                Assert.DoesNotContain("Exception", l_Inst.Log);
                // Built at 4.10.0, then one version row per step from 4.20.0 to 11.2.0.
                Assert.Equal("11.2.0", l_Inst.Scalar("SELECT cosmonet.getversion()"));
                Assert.Equal(43L, l_Inst.Scalar("SELECT count(*) FROM cosmonet.version"));
                Assert.Contains("Executing Script bpoint.sql", l_Inst.Log);
                Assert.Contains("Method Update on class VALLAREX.Conversions.Conv042000 called", l_Inst.Log);
                Assert.Contains("Method Update on class VALLAREX.Conversions.Conv110200 called", l_Inst.Log);
                // Release 09.20.00 records its in-code step 8 (on SQL Server the recovery model) as done.
                Assert.Equal(8, l_Inst.Scalar("SELECT internal FROM cosmonet.version WHERE major = 9 AND minor = 20 AND build = 0"));
                // Step 05.70.00 gives the studio its archive folder under the product folder.
                Assert.Equal(Path.Combine(l_Inst.Cosmo, "arc", "sis"), l_Inst.Scalar("SELECT pathsis FROM cosmonet.studio"));

                Assert.Equal(0, l_Inst.Run("DBCONV"));
                Assert.Equal("OK", l_Inst.ExitCode);
                Assert.Equal(43L, l_Inst.Scalar("SELECT count(*) FROM cosmonet.version"));
                // Only the step of the current release is looked at again; it has nothing left to do.
                Assert.Contains("Versione del database: 11.02.00", l_Inst.Log);
                Assert.DoesNotContain("Executing Script", l_Inst.Log);
                Assert.DoesNotContain("Creating class VALLAREX.Conversions.Conv107000", l_Inst.Log);
                Assert.Contains("Creating class VALLAREX.Conversions.Conv110200", l_Inst.Log);
            }
        }

        [Fact]
        public void DbconvStopsWhenTheDatabaseCannotBeCreated()
        {
            using (Installation l_Inst = new Installation())
            {
                // A database server without the product's tablespace, which can't take the product's folder for it
                // (the folder is not the server's own): the database can't be made, and the run says so.
                Installation.Admin("postgres", "ALTER TABLESPACE wkicosmo RENAME TO wkicosmo_altrove");
                try
                {
                    Assert.Equal(0, l_Inst.Run("DBCONV"));
                }
                finally
                {
                    Installation.Admin("postgres", "ALTER TABLESPACE wkicosmo_altrove RENAME TO wkicosmo");
                }
                Assert.Equal("GenericError", l_Inst.ExitCode);
                Assert.Contains("42704: tablespace \"wkicosmo\" does not exist", l_Inst.Log);
                Assert.DoesNotContain("Database " + l_Inst.Db + ": creazione eseguita", l_Inst.Log);
            }
        }

        [Fact]
        public void InitdataAndMenuFillLanguagesInitDataAndProfiles()
        {
            using (Installation l_Inst = new Installation())
            {
                string l_InitData = Path.Combine(l_Inst.Cosmo, "prg", "com", "bpoint", "initdata");
                Directory.CreateDirectory(l_InitData);
                File.WriteAllText(Path.Combine(l_InitData, "productcountryinfo.IT.it-IT.xml"), "<productcountryinfo/>");
                File.WriteAllText(Path.Combine(l_InitData, "pac.sql"),
                    "INSERT INTO cosmonet.profilo (id, descrizione) VALUES ('USER', 'Utente');" +
                    "INSERT INTO cosmonet.pac (idservizio, idapplicativo, id, descrizione, tipo) VALUES ('STUDIO', 'STUDIO', 'AGENDA', 'Agenda', 'C');");

                Assert.Equal(0, l_Inst.Run("DBCONV", "INITDATA", "MENU"));

                Assert.Equal("OK", l_Inst.ExitCode);
                Assert.Equal("IT it-IT", l_Inst.Scalar("SELECT country || ' ' || language FROM cosmonet.languagesinfo WHERE isdefault"));
                Assert.Equal("ADMIN:RESVSTU USER:AGENDA", l_Inst.Scalar("SELECT string_agg(idprofilo || ':' || idpac, ' ' ORDER BY idprofilo) FROM cosmonet.pacprofilo"));
                Assert.Contains("Exit OK MenuSyncronize", l_Inst.Log);
            }
        }

        // The server's copy folders of every part and kind, and the empty client bin folder that SC copies into.
        static string CopyFolders(Installation pInst, out string pBin)
        {
            string l_Cpy = Path.Combine(pInst.Cosmo, "prg", "com", "bpoint");
            foreach (string l_Part in new[] { "3thlib/bin", "bin", "dirstudio/bin" })
                foreach (string l_Kind in new[] { "server", "shared" })
                    Directory.CreateDirectory(Path.Combine(l_Cpy, l_Part, "cpy", l_Kind));
            pBin = Path.Combine(pInst.BPoint, "bin");
            Directory.CreateDirectory(pBin);
            return l_Cpy;
        }

        [Fact]
        public void ScCopiesTheServerFilesAndRollsBackAFailedCopy()
        {
            using (Installation l_Inst = new Installation())
            {
                string l_Bin;
                string l_Cpy = CopyFolders(l_Inst, out l_Bin);
                File.WriteAllText(Path.Combine(l_Cpy, "bin", "cpy", "server", "a.dll"), "a 2");
                File.WriteAllText(Path.Combine(l_Cpy, "3thlib", "bin", "cpy", "shared", "b.dll"), "b 2");
                File.WriteAllText(Path.Combine(l_Bin, "a.dll"), "a 1");
                File.SetLastWriteTime(Path.Combine(l_Bin, "a.dll"), new DateTime(2020, 1, 1));

                Assert.Equal(0, l_Inst.Run("SC"));
                Assert.Equal("OK", l_Inst.ExitCode);
                Assert.Equal("a 2", File.ReadAllText(Path.Combine(l_Bin, "a.dll")));
                Assert.Equal("b 2", File.ReadAllText(Path.Combine(l_Bin, "b.dll")));
                Assert.Equal("a 1", File.ReadAllText(Path.Combine(l_Inst.Cosmo, "prg", "tempterm", "bckdir", "a.dll")));

                // a.dll is replaced again, then c.dll cannot be written (its place links into a missing folder):
                // the copy stops and a.dll comes back from the backup.
                File.WriteAllText(Path.Combine(l_Cpy, "bin", "cpy", "server", "a.dll"), "a 3");
                File.WriteAllText(Path.Combine(l_Cpy, "dirstudio", "bin", "cpy", "shared", "c.dll"), "c 3");
                // The program copies only over a file of another time, and it reads the link's own time: Linux gives the
                // files made within one clock tick (4 ms here) one time, so the new c.dll gets a time of its own.
                File.SetLastWriteTime(Path.Combine(l_Cpy, "dirstudio", "bin", "cpy", "shared", "c.dll"), new DateTime(2021, 1, 1));
                using (Process l_Ln = Process.Start("ln", "-s \"" + Path.Combine(l_Inst.Dir, "missing", "c.dll") + "\" \"" + Path.Combine(l_Bin, "c.dll") + "\""))
                    l_Ln.WaitForExit();

                Assert.Equal(0, l_Inst.Run("SC"));
                Assert.Equal("CouldNotCopyFiles", l_Inst.ExitCode);
                Assert.Equal("a 2", File.ReadAllText(Path.Combine(l_Bin, "a.dll")));
                Assert.Contains("Fallita copia di " + Path.Combine(l_Bin, "c.dll"), l_Inst.Log);
            }
        }

        /// <summary>
        /// The client side of the remote mode, in the test: progress and end; a Retry/Cancel box answered Retry as many
        /// times as Retries says, then Cancel; other message boxes answered OK.
        /// </summary>
        public class CallBack : MarshalByRefObject, IMakeConvCallBack
        {
            public readonly List<string> Progress = new List<string>();
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public int Retries, RetryCancelBoxes;
            public override object InitializeLifetimeService() { return null; }
            public string ProvidesaCredentials(out string pUserName, out string pPwd) { pUserName = ""; pPwd = ""; return "Cancel"; }
            public void ProgressUpdate(string pStatusUpdateValue, StatusUpdateType pStatusUpdateType) { lock (Progress) Progress.Add(pStatusUpdateValue); }
            public void Finished() { Done.Set(); }
            public string MessageBox_Show(string pMsg, string pTitle, string pButtons, string pIcon)
            {
                if (pButtons != "RetryCancel") return "OK";
                return Interlocked.Increment(ref RetryCancelBoxes) <= Retries ? "Retry" : "Cancel";
            }
        }

        /// <summary>A port that nothing listens on, for the program's remote mode.</summary>
        static string FreePort()
        {
            TcpListener l_Free = new TcpListener(IPAddress.Loopback, 0);
            l_Free.Start();
            string l_Port = ((IPEndPoint)l_Free.LocalEndpoint).Port.ToString();
            l_Free.Stop();
            return l_Port;
        }

        /// <summary>
        /// Runs the program in remote mode (REMOTEMK=TRUE) on the installation's remoting port, started by this client,
        /// and gives back its exit code once the client has been told the end.
        /// </summary>
        static int RunRemote(Installation pInst, string pPort, CallBack pCallBack, params string[] pArgs)
        {
            IDictionary l_Props = new Hashtable();
            l_Props["port"] = 0;
            BinaryServerFormatterSinkProvider l_Server = new BinaryServerFormatterSinkProvider();
            l_Server.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
            TcpChannel l_Channel = new TcpChannel(l_Props, new BinaryClientFormatterSinkProvider(), l_Server);
            ChannelServices.RegisterChannel(l_Channel, false);
            try
            {
                int l_ExitCode = -1;
                Thread l_Program = new Thread(() => l_ExitCode = pInst.Run(pArgs.Concat(new[] { "REMOTEMK=TRUE" }).ToArray()));
                l_Program.Start();
                IMakeConv l_MakeConv = (IMakeConv)Activator.GetObject(typeof(IMakeConv), "tcp://localhost:" + pPort + "/ENDPOINTMK");
                // The program waits up to a minute for the client.
                for (int i = 0; ; i++)
                {
                    try { l_MakeConv.Start(pCallBack); break; }
                    catch (Exception) { if (i == 200) throw; Thread.Sleep(250); }
                }
                Assert.True(pCallBack.Done.WaitOne(120000));
                l_Program.Join();
                return l_ExitCode;
            }
            finally
            {
                ChannelServices.UnregisterChannel(l_Channel);
            }
        }

        [Fact]
        public void RemoteModeReportsToTheClientThatStartsIt()
        {
            string l_Port = FreePort();
            using (Installation l_Inst = new Installation(l_Port))
            {
                CallBack l_CallBack = new CallBack();
                Assert.Equal(0, RunRemote(l_Inst, l_Port, l_CallBack, "NOTHING"));
                Assert.Equal("OK", l_Inst.ExitCode);
                Assert.Contains("Procedura di aggiornamento in corso...", l_CallBack.Progress);
                Assert.Contains("Procedura di aggiornamento terminata", l_CallBack.Progress);
            }
        }

        [Fact]
        public void ScAsksAgainWhenTheCopyTheUserRetriesFailsAgain()
        {
            string l_Port = FreePort();
            using (Installation l_Inst = new Installation(l_Port))
            {
                string l_Bin;
                string l_Cpy = CopyFolders(l_Inst, out l_Bin);
                File.WriteAllText(Path.Combine(l_Cpy, "bin", "cpy", "server", "c.dll"), "c 1");
                File.SetLastWriteTime(Path.Combine(l_Cpy, "bin", "cpy", "server", "c.dll"), new DateTime(2021, 1, 1));
                // c.dll cannot be written (its place links into a missing folder), on the retry as at first.
                using (Process l_Ln = Process.Start("ln", "-s \"" + Path.Combine(l_Inst.Dir, "missing", "c.dll") + "\" \"" + Path.Combine(l_Bin, "c.dll") + "\""))
                    l_Ln.WaitForExit();
                CallBack l_CallBack = new CallBack { Retries = 1 };

                Assert.Equal(0, RunRemote(l_Inst, l_Port, l_CallBack, "SC", "UIALLOWED=TRUE"));
                // The failed retry is put to the user again, who cancels: the update stops.
                Assert.Equal(2, l_CallBack.RetryCancelBoxes);
                Assert.Equal("CouldNotCopyFiles", l_Inst.ExitCode);
                Assert.Contains("Fallita copia di " + Path.Combine(l_Bin, "c.dll"), l_Inst.Log);
            }
        }
    }
}
