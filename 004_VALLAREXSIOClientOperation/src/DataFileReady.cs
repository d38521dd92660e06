/*
 * Initializes one data-bearing control of a layout that is already open. The layout id and control
 * id are read from the message's parameter array, and the layout is looked up. The control is then
 * passed to the render initializer that matches its type. An unknown layout, or a control of any
 * other type, raises an exception; otherwise the method returns null.
 */
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Operation;
using VALLAREX.SIO.Client.Render;
using VALLAREX.Windows.Forms;
using System;
namespace VALLAREX.SIO.Client.Operation
{
    public class DataFileReady : Operation
    {
        protected Array _parametri;
        protected string _layoutId;
        protected string _controlId;
        protected SispacXmlLayout _lyt;
        public DataFileReady() { }
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // Positions 4 and 5 of this array must hold byte arrays; a shorter array, or other
            // non-null element types there, makes the following lines throw.
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            _layoutId = Utils.BAToString((byte[])_parametri.GetValue(4));
            _controlId = Utils.BAToString((byte[])_parametri.GetValue(5));
            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            if (_lyt == null) throw new Exception("Errore chiamata DataFileReady : il formato " + _layoutId + " non è stato aperto");
            _render = (SispacXmlRender)RenderFactory.GetRender(_lyt);
            // The type checks run in this order and the first match picks the initializer;
            // anything else ends in the exception below.
            if (_lyt.ControlsHashtable[_controlId] is VALLAREXDataGridView)
                ((SispacXmlRender)_render).InitializeDataGridView(_lyt, (VALLAREXDataGridView)_lyt.ControlsHashtable[_controlId]);
            else if (_lyt.ControlsHashtable[_controlId] is VALLAREXDataGrid)
                ((SispacXmlRender)_render).InitializeDataGridNew(_lyt, (VALLAREXDataGrid)_lyt.ControlsHashtable[_controlId]);
            else if (_lyt.ControlsHashtable[_controlId] is System.Windows.Forms.TreeView)
                ((SispacXmlRender)_render).InitializeTreeView(_lyt, (System.Windows.Forms.TreeView)_lyt.ControlsHashtable[_controlId]);
            else if (_lyt.ControlsHashtable[_controlId] is VALLAREXDataGridBis)
                ((SispacXmlRender)_render).InitializeDataGridBis(_lyt, (VALLAREXDataGridBis)_lyt.ControlsHashtable[_controlId]);
            else
                throw new Exception("Errore chiamata DataFileReady: il campo " + _controlId + " del formato " + _layoutId + " non è una datagrid");

            // No result object is produced, so callers receive null on success.
            return null;
        }
    }
}
