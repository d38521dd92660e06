using System;
using System.Diagnostics;

namespace Start
{
    /// <summary>
    /// Starts a program for the user logged on to the machine (Start's -ra option). Start runs as
    /// that user, so the program is started from here, in the given folder, and left running; the
    /// name is the program's file name.
    /// </summary>
    class ProcessStarter : IDisposable
    {
        private readonly string _sProgramma;
        private readonly string _sParametri;
        private readonly string _sCartella;
        private Process _processo;

        public ProcessStarter(string sNome, string sProgramma, string sParametri, string sCartella)
        {
            _sProgramma = sProgramma;
            _sParametri = sParametri;
            _sCartella = sCartella;
        }

        public void Run()
        {
            ProcessStartInfo psi = new ProcessStartInfo(_sProgramma, _sParametri);
            psi.WorkingDirectory = _sCartella;
            psi.UseShellExecute = false;
            _processo = Process.Start(psi);
        }

        public void Dispose()
        {
            if (_processo != null)
            {
                _processo.Dispose();
                _processo = null;
            }
        }
    }
}
