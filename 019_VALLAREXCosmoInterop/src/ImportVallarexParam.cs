/*
 * Holds the options for one import run: whether to add warnings, a log file name, a list of
 * models, a switch to force a template update and a switch to import as a test. It only stores
 * values; no member checks or combines them.
 */
using System;
using System.Collections;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class ImportVallarexParam
    {
        private bool _addwarnings;
        public bool AddWarnings
        {
            get { return _addwarnings; }
            set { _addwarnings = value; }
        }

        private string _logFileName;
        public string LogFileName
        {
            get { return _logFileName; }
            set { _logFileName = value; }
        }
      
        /// <summary>
        /// Null until a list is assigned, and the untyped ArrayList puts no limit on what its
        /// elements are.
        /// </summary>
        private ArrayList _listaModelli;
        public ArrayList ListaModelli
        {
            get { return _listaModelli; }
            set { _listaModelli = value; }
        }
        private bool _forceUpdate;
        public bool ForceTemplateUpdate
        {
            get { return _forceUpdate; }
            set { _forceUpdate = value; }
        }
        private bool _importAsTest;
        public bool ImportAsTest
        {
            get { return _importAsTest; }
            set { _importAsTest = value; }
        }
    }
}
