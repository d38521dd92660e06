/*
 * Sets the displayed text of one control in a loaded layout from values sent with the call. The
 * layout id, control id and new text are decoded from entries 4, 5 and 6 of the parameter array.
 * The layout is fetched from SispacLayoutManager, and the control is looked up by id in its
 * ControlsHashtable. Any Control type is accepted, not only a LinkLabel, and a fresh
 * OperationResult is returned.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public class GestLinkLabel : Operation
    {
        #region private variables

        protected IOperationResult _result;
        protected Array _parametri;
        protected string _layoutId;
        protected string _controlId;
        protected SispacXmlLayout _lyt;
        protected Hashtable _container;
        protected Control _control;
        #endregion

        #region Constructor
        public GestLinkLabel()
        {
        }
        #endregion

        #region Public methods

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {

            // Parametri della chiamata da stored procedure:
            // Paramertri fissi
            //               1) Packet Code
            //               2) ID Application window (RENDER_ID_CLASS)
            //               3) Entry point
            //               4) Layout ID
            //               5) ControlID                
            // Parametri variabili
            //               6) Testo da valorizzare nel campo LinkLabel

            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            this._layoutId = Utils.BAToString((byte[])(this._parametri.GetValue(4)));
            this._controlId = Utils.BAToString((byte[])(this._parametri.GetValue(5)));
            string pText = Utils.BAToString((byte[])(this._parametri.GetValue(6)));

            // Both ids must be non-empty before any lookup is made. The text may be empty, in
            // which case the control's text is cleared.
            if(_layoutId.Equals(string.Empty) || _controlId.Equals(string.Empty))
            {
                throw new Exception("Attenzione: nome formato o nome campo non valorizzati");
            }
            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            _container = _lyt.ControlsHashtable;
            // The id is used as the hashtable key exactly as decoded, so it must match the key
            // under which the layout registered the control.
            _control = (Control)_container[_controlId];
            _control.Text = pText;
            return new OperationResult();
        }
    	#endregion
    }
}
