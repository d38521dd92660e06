using System;
using System.Diagnostics;
using System.IO;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Suite.Tests
{
    // Gives each test host a display of its own: the test framework of every test project (tests/Directory.Build.props)
    // starts a private Xvfb before the first test and points DISPLAY at it, so the windows, focus and typed keys of
    // one project's programs never meet another's, whose tests run at the same time. It also gives the programs the
    // library path of the README's start lines (LD_LIBRARY_PATH=out), where every program finds the native stand-ins of
    // Windows' system libraries from whatever folder it runs, as on Windows.
    public class SchermoPrivato : XunitTestFramework
    {
        static readonly object s_Lock = new object();
        static Process s_Xvfb;

        public SchermoPrivato(IMessageSink pSink) : base(pSink)
        {
            lock (s_Lock)
            {
                if (s_Xvfb != null) return;
                // the display ends with the test host: the shell that starts it waits for this process to end; it is
                // not reset when its last client leaves (each program under test is often its only client), since a
                // program that connects while the server resets can fail to open the display
                ProcessStartInfo l_Start = new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -ac -noreset -nolisten tcp -screen 0 1280x1024x24 & x=$!; " +
                    "while kill -0 " + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $x\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                s_Xvfb = Process.Start(l_Start);
                s_Xvfb.ErrorDataReceived += delegate { };
                s_Xvfb.BeginErrorReadLine();
                Environment.SetEnvironmentVariable("DISPLAY", ":" + s_Xvfb.StandardOutput.ReadLine().Trim());
                string l_Root = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(l_Root, "VALLAREX.sln")))
                    l_Root = Path.GetDirectoryName(l_Root);
                Environment.SetEnvironmentVariable("LD_LIBRARY_PATH", Path.Combine(l_Root, "out"));
            }
        }
    }
}
