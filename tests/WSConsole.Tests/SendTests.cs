using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Xunit;

namespace WSConsole.Tests
{
    // Each test starts the stand-in (out/ConsoleWS.exe, on the port that out/WSConsole.exe.config names)
    // with a folder of its own, then out/WSConsole.exe on a parameters file it writes; the program's
    // errors are read back from Mono's file event log (MONO_EVENTLOG_TYPE) while its message box waits.
    public class SendTests : IDisposable
    {
        static readonly string Out = FindOut();
        readonly string dir = Path.Combine(Path.GetTempPath(), "wsconsole-" + Guid.NewGuid().ToString("N"));
        readonly string store;
        readonly Process service;

        public SendTests()
        {
            store = Path.Combine(dir, "store");
            Directory.CreateDirectory(dir);
            service = Start("ConsoleWS.exe", "\"" + store + "\"");
            Assert.StartsWith("ConsoleWS listening", service.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            service.Kill();
            service.WaitForExit();
        }

        static string FindOut()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "out", "WSConsole.exe")))
                d = Path.GetDirectoryName(d.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(d, "out");
        }

        Process Start(string exe, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Out, exe) + "\" " + args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(dir, "eventlog");
            return Process.Start(info);
        }

        static string Contact(string lastName, string city)
        {
            string xml = "";
            foreach (string c in "title firstName lastName company addressType street addressNumber addressDetails City stateOrProvince countryOrRegion zipOrPostalCode postalBox phone Fax mobile email".Split(' '))
                xml += "<" + c + ">" + (c == "lastName" ? lastName : c == "City" ? city : "") + "</" + c + ">";
            return xml;
        }

        string Params(string action, int documentSize, string coupon)
        {
            string document = Path.Combine(dir, "documento.pdf");
            byte[] bytes = new byte[documentSize];
            new Random(documentSize).NextBytes(bytes);
            File.WriteAllBytes(document, bytes);
            string file = Path.Combine(dir, "params.xml");
            File.WriteAllText(file, "<WSConsole><Config><Coupon>" + coupon + "</Coupon><SecurityCode>S1</SecurityCode><Login>studio</Login>" +
                "<License>L1</License><Name>COMmanager</Name></Config>" +
                "<Action><SMS>N</SMS><FAX>" + (action == "FAX" ? "S" : "N") + "</FAX><LOL>" + (action == "LOL" ? "S" : "N") +
                "</LOL><ROL>" + (action == "ROL" ? "S" : "N") + "</ROL></Action>" +
                "<FaxHeader><SenderFax>0611111</SenderFax><Document>" + document + "</Document></FaxHeader>" +
                "<FaxRecipient><Name>Rossi</Name><FAX>0222222</FAX></FaxRecipient>" +
                "<LOL-ROLHeader>" + Contact("Studio Bianchi", "Roma") + "<Document>" + document + "</Document></LOL-ROLHeader>" +
                "<LOL-ROLRecipient>" + Contact("Verdi", "Milano") + "</LOL-ROLRecipient></WSConsole>");
            return file;
        }

        // Runs WSConsole until it exits, or until its message box is up and its error is logged.
        string Run(string paramsFile, out int exitCode)
        {
            Process program = Start("WSConsole.exe", "\"" + paramsFile + "\"");
            string logDir = Path.Combine(dir, "eventlog");
            for (int i = 0; i < 600 && !program.HasExited; i++)
            {
                if (Directory.Exists(logDir) && Directory.GetFiles(logDir, "*.log", SearchOption.AllDirectories).Length > 0)
                {
                    Thread.Sleep(500);
                    break;
                }
                Thread.Sleep(100);
            }
            if (!program.HasExited)
                program.Kill();
            program.WaitForExit();
            exitCode = program.ExitCode;
            return Directory.Exists(logDir)
                ? string.Join("\n", Directory.GetFiles(logDir, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)) : "";
        }

        [Theory]
        [InlineData("FAX", "Rossi", "0611111")]
        [InlineData("LOL", "Verdi", "")]
        [InlineData("ROL", "Verdi", "")]
        public void SendsTheDocumentToEachRecipientOfTheAction(string type, string recipient, string senderFax)
        {
            int exitCode;
            string log = Run(Params(type, 1000, "C1"), out exitCode);

            Assert.Equal("", log);
            Assert.Equal(0, exitCode);
            Assert.Equal(new[] { "1-" + type + "-documento.pdf", "1-" + type + ".xml" }, Directory.GetFiles(store).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "documento.pdf")), File.ReadAllBytes(Path.Combine(store, "1-" + type + "-documento.pdf")));
            XmlDocument message = new XmlDocument();
            message.Load(Path.Combine(store, "1-" + type + ".xml"));
            XmlNamespaceManager ns = new XmlNamespaceManager(message.NameTable);
            ns.AddNamespace("c", "http://www.vendor.example/2007/10/console");
            Assert.Equal(type, message.SelectSingleNode("/c:message/c:type", ns).InnerText);
            Assert.Equal("studio", message.SelectSingleNode("/c:message/c:login", ns).InnerText);
            Assert.Equal("Studio Bianchi", message.SelectSingleNode("/c:message/c:from/c:lastName", ns).InnerText);
            Assert.Equal(senderFax, message.SelectSingleNode("/c:message/c:from/c:fax", ns).InnerText);
            Assert.Equal(recipient, message.SelectSingleNode("/c:message/c:to/c:lastName", ns).InnerText);
        }

        [Fact]
        public void PostHeaderWithoutAnOptionalElementKeepsTheOtherFieldsAndTheDocument()
        {
            string file = Params("LOL", 1000, "C1");
            string xml = File.ReadAllText(file);
            File.WriteAllText(file, xml.Remove(xml.IndexOf("<title></title>"), "<title></title>".Length));
            int exitCode;
            string log = Run(file, out exitCode);

            Assert.Equal("", log);
            Assert.Equal(0, exitCode);
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "documento.pdf")), File.ReadAllBytes(Path.Combine(store, "1-LOL-documento.pdf")));
            XmlDocument message = new XmlDocument();
            message.Load(Path.Combine(store, "1-LOL.xml"));
            XmlNamespaceManager ns = new XmlNamespaceManager(message.NameTable);
            ns.AddNamespace("c", "http://www.vendor.example/2007/10/console");
            Assert.Equal("Studio Bianchi", message.SelectSingleNode("/c:message/c:from/c:lastName", ns).InnerText);
        }

        [Fact]
        public void DocumentOverThreeMegabytesIsRefusedWithItsOwnMessage()
        {
            int exitCode;
            string log = Run(Params("LOL", 3000001, "C1"), out exitCode);

            Assert.Contains("Il documento elettronico non deve superare i 3 MB.", log);
            Assert.Empty(Directory.GetFiles(store));
        }

        [Fact]
        public void ServiceFaultShowsTheErrorTextOfItsCode()
        {
            int exitCode;
            string log = Run(Params("FAX", 1000, ""), out exitCode);

            Assert.Contains("Errore in fase di autenticazione.", log);
            Assert.Empty(Directory.GetFiles(store));
        }
    }
}
