/*
 * Reads a layout id and a grid control id from elements 4 and 5 of the message's parameter array,
 * then fetches that layout from SispacLayoutManager and its render from RenderFactory. It calls
 * the render's grid initializer that matches the control's type. The ids, layout and render stay
 * in fields after the call.
 */
#region Using
using System;
using System.Windows.Forms;

using VALLAREX.ExceptionHandlers;
using VALLAREX.Windows.Forms;

using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

#endregion


namespace VALLAREX.SIO.Client.Operation
{
    public class InfoDataGridView : Operation
    {

        #region Membri

        protected System.Array _parametri;
        protected string _layoutId;
        protected string _controlId;
        protected SispacXmlLayout _lyt;

        #endregion

        #region Construttore/Distruttore

        public InfoDataGridView() : base()
        {
        }

        #endregion

        #region Interfaccia pubblica


        /// <summary>
        /// Inizializza la griglia indicata nel messaggio.
        /// </summary>
        /// <param name="pMessage">
        /// Messaggio il cui parametro "pParameter" contiene:
        /// 4) Id del layout, 
        /// 5) Id del controllo griglia
        ///</param>
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // The "pParameter" value must be an array whose elements 4 and 5 are byte arrays, or
            // the casts here and below throw.
            _parametri = (System.Array)pMessage.GetParameter("pParameter").Value;
            _layoutId = Utils.BAToString((byte[])_parametri.GetValue(4));
            _controlId = Utils.BAToString((byte[])_parametri.GetValue(5));
            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            // The factory must return a SispacXmlRender for this layout, or this cast throws
            // InvalidCastException.
            _render = (SispacXmlRender)RenderFactory.GetRender(_lyt);

            // An id missing from ControlsHashtable yields null, which fails both type tests and
            // reaches the exception below.
            if (_lyt.ControlsHashtable[_controlId] is VALLAREXDataGridView)
            {
                ((SispacXmlRender)_render).InitializeDataGridView(_lyt, _controlId);
            }
            else if (_lyt.ControlsHashtable[_controlId] is VALLAREXDataGrid)
            {
                ((SispacXmlRender)_render).InitializeDataGridNew(_lyt, _controlId);
            }
            else
            {
                throw new Exception("Errore chiamata InfoDataGridView: il campo " + _layoutId + " non è una datagrid");
            }
            // Returns null rather than an OperationResult, so callers must not dereference the
            // result.
            return null;
        }// ExecuteCommand

        #endregion


    }

}
