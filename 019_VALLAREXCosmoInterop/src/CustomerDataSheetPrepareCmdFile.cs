/*
 * Two flags for preparing a command file: EndProcessLock, false by default and stored in
 * _closeProcess, and WriteParamFile, true by default.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
	public class CustomerDataSheetPrepareCmdFile
	{

        private bool _closeProcess = false;
        public bool EndProcessLock
        {
            get { return _closeProcess; }
            set { _closeProcess = value; }
        }

        private bool _writeParamfile = true;
        public bool WriteParamFile
        {
            get { return _writeParamfile; }
            set { _writeParamfile = value; }
        }
    }
}
