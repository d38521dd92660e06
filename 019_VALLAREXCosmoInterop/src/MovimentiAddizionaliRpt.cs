/*
 * Holds the inputs and the output of a movement report: the report kind, the query objects for
 * committed and draft movements, the studio, the connected operator, and DataTables for the header
 * and the movement rows. It has no logic of its own; whoever fills it decides which query and
 * which tables are set.
 */
using System;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class MovimentiAddizionaliRpt
    {
        private DataTable _Testata;
        private DataTable _DettagliMovimenti;
        private TipoRpt _pTipoRptTestata;
        private MovimentoQry _MovQry;
        private BozzaQry _MovBozzaQry;
        private string _IdStudio;
        private string _OperatoreConnesso;

        /// <summary>
        /// Members start at 1. The field of a new instance holds 0, which matches none of them
        /// until TipoRptTestata is set.
        /// </summary>
        public enum TipoRpt
        {
            MovimentiClientePratica = 1,
            MovimentiOperatore = 2,
            MovimentiClientePraticaBozza = 3
        }

        public TipoRpt TipoRptTestata
        {
            get { return _pTipoRptTestata; }
            set { _pTipoRptTestata = value; }
        }

        public DataTable Testata
        {
            get { return _Testata; }
            set { _Testata = value; }
        }

        public DataTable DettagliMovimenti
        {
            get { return _DettagliMovimenti; }
            set { _DettagliMovimenti = value; }
        }

        public MovimentoQry MovQry
        {
            get { return _MovQry; }
            set { _MovQry = value; }
        }

        public BozzaQry MovBozzaQry
        {
            get { return _MovBozzaQry; }
            set { _MovBozzaQry = value; }
        }

        public string IdStudio
        {
            get { return _IdStudio; }
            set { _IdStudio = value; }
        }

        public string OperatoreConnesso
        {
            get { return _OperatoreConnesso; }
            set { _OperatoreConnesso = value; }
        }

    }
}
