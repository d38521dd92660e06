/*
 * Looks up a control by the layout id and control id read from parameters 4 and 5. If the control
 * is a VALLAREXDataGrid or a VALLAREXDataGridBis, sets GestioneSpace on it and records which of
 * the two it was in _isDataGridBis. Any other control, or an id that is not found, raises an
 * exception.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.Windows.Forms;

using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Operation
{
    public class GestSpaceIcrea : Operation
    {
        protected Array _parametri;
        protected VALLAREXDataGrid _dg;
        protected VALLAREXDataGridBis _dgBis;
        protected string[] _split;

        protected SispacXmlLayout _lyt;
        /// <summary>
        /// True after a call that found a VALLAREXDataGridBis and false after a VALLAREXDataGrid;
        /// each call refreshes only one of _dg or _dgBis.
        /// </summary>
        protected bool _isDataGridBis = false;

        protected String _layoutId 			= String.Empty;
        protected String _controlId 		= String.Empty;
        protected String _separatore 		= String.Empty;
        protected String _tipoOperazione 	= String.Empty;


        public GestSpaceIcrea() : base() 
		{
		}

		/// <summary>
		/// Metodo con cui svolgere le operazioni previste.
		/// </summary>
		/// <param name="pMessage"></param>
		/// <returns></returns>
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) 
		{
			// Parametri ricevuti 
			// 1) codice operazione (stringa)
			// 2) id java (intero)
			// 3) id contesto (intero)
			// 4) id layout (stringa)
			// 5) id campo (stringa)

            int i = 4;

            // Slots 0 to 3 are not read here; this operation's own data starts at index 4.
            _parametri          = (Array)pMessage.GetParameter("pParameter").Value;

			_layoutId			= Utils.BAToString((byte[])_parametri.GetValue(i++));
			_controlId 			= Utils.BAToString((byte[])_parametri.GetValue(i++));

			_lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);

			// The `as` test returns null both for a missing key and for a control of another type,
			// so both cases fall through to the exception; VALLAREXDataGrid is tested before the
			// Bis type.
			if ((_lyt.ControlsHashtable[_controlId] as VALLAREXDataGrid) != null) 
			{
				_dg = (VALLAREXDataGrid)_lyt.ControlsHashtable[_controlId];
                _isDataGridBis = false; 
                _dg.GestioneSpace = true;
			}
            else if ((_lyt.ControlsHashtable[_controlId] as VALLAREXDataGridBis) != null)
            {
                _dgBis = (VALLAREXDataGridBis)_lyt.ControlsHashtable[_controlId];
                _isDataGridBis = true; //Indica che il display è di tipo BIS
                _dgBis.GestioneSpace = true;
            }
            else
			{
				throw new Exception("Errore chiamata GestSpaceIcrea: il campo " + _layoutId + " non è una datagrid");
			}
			
            // No result object is returned; success shows only as the absence of an exception.
            return null;
        }
	}

}
