/*
 * Shows or collapses a list of panels in one layout, driven by two parallel delimited strings. The
 * control ids and the actions are each split on their own one-character separator. The i-th action
 * is then applied to the i-th panel, looked up in the layout's ControlsHashtable. Afterwards
 * Application.DoEvents lets the form process pending messages so the size changes appear before
 * null is returned.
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
    public class GestMultiPanel : Operation
    {
        #region private variables

        protected Array _parametri;
        protected string _layoutId;
        protected string _controlId;
        protected SispacXmlLayout _lyt;
        protected Hashtable _container;
        protected Control _control;

        #endregion

        #region Constructor
        public GestMultiPanel()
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
            // 				 4) Nr. parametri da gestire
            //               5) Layout ID
            // Parametri variabili
            //              	 6) ControlID concatenati dalla stringa di separazione
            //               7) ControlID stringa di separazione
            //               8) Azione per multiPanel   concatenati dalla stringa di separazione
            //               9) Azione per multiPanel   stringa di separazione

            int startIndex = 1;
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;

            // With startIndex at 1, the layout id comes from index 4. The post-increments below
            // then read the control ids from index 5, their separator from 6, the actions from 7
            // and the action separator from 8.
            this._layoutId = Utils.BAToString((byte[])(this._parametri.GetValue(3 + startIndex)));

            _controlId = Utils.BAToString((byte[])(this._parametri.GetValue(4 + startIndex++)));

            string separator = Utils.BAToString((byte[])(this._parametri.GetValue(4 + startIndex++)));
            string operations = Utils.BAToString((byte[])(this._parametri.GetValue(4 + startIndex++)));
            string operationsSeparator = Utils.BAToString((byte[])(this._parametri.GetValue(4 + startIndex++)));

            // A trailing separator is dropped so that Split does not produce an empty last id.
            // Only one character is removed, which matches the single-character separator that
            // char.Parse requires.
            if (_controlId.EndsWith(separator))
            {
                _controlId = _controlId.Substring(0, _controlId.Length - 1);
            }
            // char.Parse throws if a separator is not exactly one character long. The actions list
            // must have at least as many entries as the ids list, because both are indexed by the
            // same i.
            string[] arrayCtrl = _controlId.Split(char.Parse(separator));
            string[] arrayOper = operations.Split(char.Parse(operationsSeparator));

            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            _container = _lyt.ControlsHashtable;

            for (int i = 0; i < arrayCtrl.Length; i++)
            {
                _control = (Control)_container[arrayCtrl[i]];
                if (_control is Panel)
                {
                    // The comparison ignores case, so "a" and "A" both let the panel size itself
                    // to its content. Any other action turns AutoSize off and shrinks the panel to
                    // 0 by 0, which hides it while leaving it in the layout.
                    if (arrayOper[i].ToUpper().Equals("A"))
                    {
                        ((Panel)_control).AutoSize = true;
                    }
                    else
                    {
                        ((Panel)_control).AutoSize = false;
                        ((Panel)_control).Width = 0;
                        ((Panel)_control).Height = 0;
                    }
                }
                else
                {
                    throw new Exception("Errore cobol: il campo " + _control.Name + " non è un Panel");
                }
            }
            Application.DoEvents();
            return null;
        }

    	#endregion
    }
}
