using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace Suite.Tests
{
    // Answers the dialogs of a program under test on the Xvfb display, with xdotool and xwininfo (x11-utils);
    // compiled by link into the test projects that need it.
    static class Dialoghi
    {
        public static string Esegui(string exe, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(30000)) { p.Kill(); throw new TimeoutException(exe + " " + args); }
                return output.Result;
            }
        }

        // Clicks the button of the dialog with this title (the window names under Mono are the control texts).
        public static void Premi(string titolo, string pulsante)
        {
            string cerca = "search --onlyvisible --name \"^" + titolo + "$\"";
            // raise the dialog before the click, and click
            // again while it stays open; xdotool search stops at once (BadWindow) when another window closes
            bool premuto = false;
            for (int i = 0; i < 20; i++)
            {
                string finestra = Esegui("xdotool", premuto ? cerca : "search --sync" + cerca.Substring(6)).Split('\n')[0];
                if (finestra.Length == 0 && premuto && Esegui("xdotool", cerca).Length == 0) return;
                if (finestra.Length == 0) continue;
                Match m = Regex.Match(Esegui("xwininfo", "-tree -id " + finestra), @"(0x[0-9a-f]+) """ + Regex.Escape(pulsante) + @""":");
                if (!m.Success && premuto) continue;
                Assert.True(m.Success, pulsante + " not in " + titolo);
                Esegui("xdotool", "windowraise " + finestra + " mousemove --window " + m.Groups[1].Value + " 5 5 click 1");
                premuto = true;
                System.Threading.Thread.Sleep(1000);
            }
        }
    }
}
