/*
 * Turns on Windows Forms visual styles and GDI+ text rendering on a single-threaded apartment
 * entry thread, then returns.
 */
using System;
using System.Windows.Forms;

namespace InstallerSetupClient
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
