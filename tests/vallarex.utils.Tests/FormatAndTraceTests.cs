using System;
using System.IO;
using System.Threading;
using Xunit;

namespace VALLAREX.Utils.Tests
{
    public class FormatAndTraceTests
    {
        public class Pratica
        {
            public string Cliente;
            public DateTime Data;
            public Pratica Origine;
        }

        [Fact]
        public void StringBuilder2FormatsMembersOfALinkedObjectAndANullWithANumberFormat()
        {
            Pratica pratica = new Pratica { Cliente = "Rossi", Data = new DateTime(2024, 1, 15) };
            pratica.Origine = pratica;

            string members = StringBuilder2.Format("{0:Members2}", pratica);

            Assert.StartsWith("{Pratica: {Fields: {Cliente='Rossi'}, {Data='{DateTime: ", members);
            Assert.Contains("{Year='2024'}", members);
            Assert.EndsWith("{Origine='" + typeof(Pratica).FullName + "'}}", members);
            Assert.Equal("Importo: ", StringBuilder2.Format("Importo: {0:N2}", new object[] { null }));
        }

        [Fact]
        public void EncryptorAndXDSGiveBackTheAccentedTextTheyProtected()
        {
            Assert.Equal("Più virtù", Encryptor.Decrypt(Encryptor.Encrypt("Più virtù")));
            using (XDS xds = new XDS("chiave"))
                Assert.Equal("Città", xds.Decrypt(xds.Crypt("Città")));
        }

        // The wrapper of a scheduled job traces what the job throws (source "vallarex.utils"); a plain
        // program would end on an exception that escapes a timer, the test host only swallows it.
        [Fact]
        public void ScheduledDailyAndWeeklyJobsThatThrowAreTraced()
        {
            string dir = Path.Combine(Path.GetTempPath(), "utils024-sched-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string config = Path.Combine(dir, "trace.config");
            File.WriteAllText(config, "<configuration><system.diagnostics><sources>" +
                "<source name=\"vallarex.utils\" switchValue=\"All\"><listeners>" +
                "<add name=\"roll\" type=\"VALLAREX.Utils.Trace.RollFileListener, vallarex.utils\" " +
                "initializeData=\"logDirectory=" + Path.Combine(dir, "log") + ";baseFileName=sched\"/>" +
                "</listeners></source></sources></system.diagnostics></configuration>");
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("scheduler", null, setup);
            try
            {
                domain.DoCallBack(RunFailingJobs);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            string log = File.ReadAllText(Path.Combine(dir, "log", "sched_0.log"));
            Assert.Contains("job daily", log);
            Assert.Contains("job weekly", log);
        }

        static void RunFailingJobs()
        {
            if (DateTime.Now.AddSeconds(2).Date != DateTime.Now.Date)
                Thread.Sleep(3000);
            DateTime at = DateTime.Now.AddSeconds(2);
            ScheduleDailyTaskItem item = new ScheduleDailyTaskItem(at.Hour, at.Minute, at.Second);
            CountdownEvent ran = new CountdownEvent(2);
            ScheduledTaskDelegate job = state => { ran.Signal(); throw new InvalidOperationException("job " + state); };

            string daily = Scheduler.ScheduleDailyTask(null, item, job, "daily").Token;
            string weekly = Scheduler.ScheduleWeeklyTask(null, item, job, at.DayOfWeek, "weekly").Token;

            ran.Wait(10000);
            Thread.Sleep(1000);
            Scheduler.RemoveSchedule(daily);
            Scheduler.RemoveSchedule(weekly);
        }
    }
}
