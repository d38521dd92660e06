/*
 * Plain holder pairing two path strings, PathFileDati and PathFileLog, each a property over a
 * private field that starts as null.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Specific.GALLEVEX
{
    public class DatiTravaso
    {
        public string PathFileDati
        {
            get { return _pathFileDati; }
            set { _pathFileDati = value; }
        }

        public string PathFileLog
        {
            get { return _pathFileLog; }
            set { _pathFileLog = value; }
        }

        private string _pathFileDati;
        private string _pathFileLog;
    }
}
