/*
 * Finds a grid control in a layout, then either sets one tooltip text across a rectangle of cells
 * or, for a summary grid whose first row is "-1", calls SetValueSummary with empty value, image
 * and colour arrays. Parameters are read in order from index 4: layout id, control id, first row,
 * first column, last row, last column and tooltip text. The type test assigns one of _dgv, _dgBis
 * or _dg, and each later branch uses the field that matches the control. Any other control type
 * ends the call with an exception.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;
using System.Windows.Forms;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    /// <summary>
    /// Sets a tooltip on a rectangular range of grid cells, or, for summary grids with first row
    /// "-1", refreshes the summary row instead, with no values to write.
    /// </summary>
    public class GestDataGridViewCellToolTip : Operation
    {
        /// <summary>
        /// Raw parameter array from the message; each entry used here is a byte array decoded with
        /// Utils.BAToString.
        /// </summary>
        protected Array _parametri;
        /// <summary>
        /// These four arrays start empty and nothing in this class fills them, so SetValueSummary
        /// always receives zero values, images and colours.
        /// </summary>
        protected string[] _valore = new string[0];
        protected string[] _immagine = new string[0];
        protected string[] _foreColor = new string[0];
        protected string[] _backColor = new string[0];

        /// <summary>
        /// Row and column bounds stay strings and go to the grid unparsed, which is why "-1" is
        /// matched by text comparison below.
        /// </summary>
        protected string _layoutId;
        protected string _controlId;
        protected string _rigaPrimaCella;
        protected string _colonnaPrimaCella;
        protected string _rigaUltimaCella;
        protected string _colonnaUltimaCella;
        protected string _testoToolTip;
        protected string _tmpVal;
        /// <summary>
        /// Read cursor into _parametri, reset to 4 at the start of every call so a reused instance
        /// reads the same slots each time.
        /// </summary>
        protected int _par;

        /// <summary>
        /// Only the field matching this call's control is assigned; the other two keep whatever an
        /// earlier call on the same instance left in them.
        /// </summary>
        protected VALLAREXDataGridView _dgv;
        protected VALLAREXDataGrid _dg;
        protected VALLAREXDataGridBis _dgBis;
        protected SispacField _sf;
        protected SispacXmlLayout _lyt;
        protected Control _control;



        public GestDataGridViewCellToolTip() : base() { }

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            _par = 4;
            //Valorizza Parametri.
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;

            // Each read advances _par, so the order of these seven lines fixes the slot order:
            // layout id at 4 through tooltip text at 10.
            _layoutId = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _controlId = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _rigaPrimaCella = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _colonnaPrimaCella = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _rigaUltimaCella = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _colonnaUltimaCella = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _testoToolTip = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            //Imposta valori campi.
            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);

            // A missing control id gives null from the hashtable, which fails every type test
            // below and reaches the exception.
            _control = (Control)_lyt.ControlsHashtable[_controlId];

           // VALLAREXDataGridBis is tested first, so a control of that type takes the first branch
           // even if it could also pass a later test.
           if (_control is VALLAREXDataGridBis)
                _dgBis = (VALLAREXDataGridBis)_control;
            else if(_control is VALLAREXDataGridView)
                _dgv = (VALLAREXDataGridView)_control;
            else if(_control is VALLAREXDataGrid)
                _dg = (VALLAREXDataGrid)_control;
           else
           {
               throw new Exception("Errore chiamata GestDataGridViewCellToolTip: il campo " + _controlId + " del formato " + _layoutId + " non è una datagridview\n");
           }

            // Summary grids are tested before the plain branches, so a summary grid with a real
            // first row still gets its tooltip through SetToolTipCellRange.
            if (_control as VALLAREXDataGridViewSummary != null)
            {
                if (_rigaPrimaCella.CompareTo("-1")==0)     // es. formato 'FLRQFAOPDAPR' - CONTROL IN ERRORE2
                {
                    // _dgv was assigned above because a summary grid is also a
                    // VALLAREXDataGridView.
                    VALLAREXDataGridViewSummary localDataGridViewSummary = (VALLAREXDataGridViewSummary)_dgv;
                    // This operation receives no values, images or colours, so their arrays go
                    // empty and the summary row keeps what it shows.
                    localDataGridViewSummary.SetValueSummary(_rigaPrimaCella, _colonnaPrimaCella, _rigaUltimaCella, _colonnaUltimaCella,
                        SIOParameter.PathImg, _valore, _immagine, _foreColor , _backColor,localDataGridViewSummary.SummaryRowSispacFormat);
                }
                else
                    _dgv.SetToolTipCellRange(_rigaPrimaCella, _colonnaPrimaCella, _rigaUltimaCella, _colonnaUltimaCella, _testoToolTip);

            }
            else if (_control as VALLAREX.Windows.Forms.VALLAREXDataGridBisSummary != null)
            {
                // The same "-1" switch applies to the Bis summary grid, which is cast from _dgBis.
                if (_rigaPrimaCella.CompareTo("-1") == 0)     // es. formato 'FLRQFAOPDAPR' - CONTROL IN ERRORE2
                {
                    VALLAREXDataGridBisSummary localDataGridViewSummary = (VALLAREXDataGridBisSummary)_dgBis;
                    localDataGridViewSummary.SetValueSummary(_rigaPrimaCella, _colonnaPrimaCella, _rigaUltimaCella, _colonnaUltimaCella,
                        SIOParameter.PathImg, _valore, _immagine, _foreColor, _backColor, localDataGridViewSummary.SummaryRowSispacFormat);
                }
                else
                    _dgBis.SetToolTipCellRange(_rigaPrimaCella, _colonnaPrimaCella, _rigaUltimaCella, _colonnaUltimaCella, _testoToolTip);
            }
            else if (_control as VALLAREXDataGridView != null && _control as VALLAREXDataGridViewSummary == null)
            {
                // Plain grid view, not a summary: the range and text go to the control unchanged.
                _dgv.SetToolTipCellRange(_rigaPrimaCella, _colonnaPrimaCella,
                                        _rigaUltimaCella, _colonnaUltimaCella,
                                        _testoToolTip);
            }
            else if (_control as VALLAREXDataGrid == null && _control as VALLAREXDataGridBis != null)
            {
                // Bis grid that is not a VALLAREXDataGrid: same range call as above, on _dgBis.
                _dgBis.SetToolTipCellRange(_rigaPrimaCella, _colonnaPrimaCella,
                                        _rigaUltimaCella, _colonnaUltimaCella,
                                        _testoToolTip);
            }
            // Returns null rather than an OperationResult, so the caller sees success only as the
            // absence of an exception.
            return null;
        }
    }
}
