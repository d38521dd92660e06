/*
 * Sets the tooltip text of a link label or a button found by layout id and control id. Slots 4, 5
 * and 6 of pParameter carry the layout id, control id and tooltip text; the layout comes from
 * SispacLayoutManager and the control from its controls table. Any other control type, or a lookup
 * that yields null, raises an exception; otherwise the text is applied and null is returned.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml.Xsl;
using VALLAREX.SIO.Client.Libraries;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;
using VALLAREX.Windows.Forms;
using System.Resources;
using System.Web;

namespace VALLAREX.SIO.Client.Operation
{
    public class SetControlToolTip : Operation
    {
        protected Array _parametri;
        protected string _layoutId;
        protected string _controlId;
        protected string _testoToolTip;
        protected string _tmpVal;
        protected int _par;
        protected VALLAREXLinkLabel _VallarexLinkLabel;
        protected VALLAREXButton _VallarexButton;
        protected SispacField _sf = null;

        protected SispacXmlLayout _lyt;
        protected Control _control;

        public SetControlToolTip()
        {
        }

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // Reading starts at slot 4, and _par advances after each of the three reads.
            _par = 4;
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            _layoutId = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _controlId = Utils.BAToString((byte[])_parametri.GetValue(_par++));
            _testoToolTip = Utils.BAToString((byte[])_parametri.GetValue(_par++));

            // The cast requires the layout registered under this id to be a SispacXmlLayout;
            // otherwise InvalidCastException is thrown before any control is touched.
            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            _control = (Control)_lyt.ControlsHashtable[_controlId];

            if (_control is VALLAREXLinkLabel)
            {
                _VallarexLinkLabel = (VALLAREXLinkLabel)_control;
                _VallarexLinkLabel.SetToolTip(_testoToolTip);
            }
            else if (_control is VALLAREXButton)
            {
                _VallarexButton = (VALLAREXButton)_control;
                _VallarexButton.SetToolTip(_testoToolTip);
            }
            else
            {
                throw (new Exception("Errore chiamata SetControlToolTip: il campo " + _controlId + " del formato " + _layoutId + " non è un controllo gestito \n"));
            }

            return null;
        }
    }
}
