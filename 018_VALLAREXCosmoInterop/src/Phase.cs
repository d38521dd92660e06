/*
 * Serializable description of one step of a process: step number, text, an IOperation to perform,
 * and a program path with its parameters. Clone gives a new Phase whose fields match this one.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class Phase : System.ICloneable
	{
        private int _step;
        private string _description = string.Empty;
        /// <summary>
        /// Null until assigned; no default operation is created.
        /// </summary>
        private IOperation _operation;
        private string _pathprogramma = string.Empty;
        private string _parametri = string.Empty;

        public Phase()
        {
        }

        public int Step
        {
            get { return _step; }
            set { _step = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public IOperation Operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        public string Pathprogramma
        {
            get { return _pathprogramma; }
            set { _pathprogramma = value; }
        }

        public string Parametri
        {
            get { return _parametri; }
            set { _parametri = value; }
        }

        /// <summary>
        /// Shallow copy: the clone holds the same IOperation object, so state changed through one
        /// is seen through the other.
        /// </summary>
        public object Clone()
        {
            Phase c = new Phase();
            c.Step = _step;
            c.Description = _description;
            c.Operation = _operation;
            c._pathprogramma = _pathprogramma;
            c._parametri = _parametri;
            return c;
        }
	}
}
