/*
 * Updates the image and caption of tab pages and buttons in one layout from pairs of parameters.
 * After the layout id at index 4, entries are read two at a time from index 5: first a control id,
 * then a text. The first character of the text is an image index and the rest is the new caption.
 * Controls that are neither TabPage nor Button are skipped, but their pair is still consumed.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public class GestTabPage : Operation
    {
        #region private variables

        /// <summary>
        /// _maxParam is the index of the next entry to read, and it advances by two for each pair.
        /// </summary>
        protected int _maxParam;
        protected Array _parametri;
        protected string _layoutId;
        protected string _controlId;
        protected string _text;
        protected string _index;
        protected Control _control;
        protected PropertyInfo _pi;
        protected SispacXmlLayout _lyt;
        #endregion

        #region Constructor
        public GestTabPage()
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
            // Parametri variabili
            //               5) ControlID
            //               6) TesxInfo

            _maxParam = 5;

            _parametri = (Array) pMessage.GetParameter("pParameter").Value;
            this._layoutId = Utils.BAToString((byte[])(this._parametri.GetValue(4)));
			_controlId = String.Empty;
			_text = String.Empty;
			_index = String.Empty;
			_control = null;
			_pi = null;   
			_lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout( _layoutId );

            // The loop runs while at least two entries remain past the cursor, after
            // Utils.TestSioEndCall's adjustment. With 7 entries and an adjustment of 0, the test 7
            // > 6 passes, so entries 5 and 6 are read and the cursor moves to 7. Then 7 > 8 fails
            // and the loop ends.
            while (_parametri.Length > _maxParam + 1 + Utils.TestSioEndCall(_parametri))
            {
                this._controlId = Utils.BAToString((byte[])(this._parametri.GetValue(_maxParam++)));
                this._text = Utils.BAToString((byte[])(this._parametri.GetValue(_maxParam++)));
                _control = (Control)_lyt.ControlsHashtable[_controlId];
                if (_control is TabPage || _control is Button)
                {

                    // For the text "3Anagrafica", the index is "3" and the caption is
                    // "Anagrafica". A one-character text leaves an empty caption, so only the
                    // image changes.
                    _index = _text.Length > 0 ? _text.Substring(0, 1) : String.Empty;
                    _text = _text.Length > 0 ? _text.Substring(1) : _text;
                    if(!_index.Equals(String.Empty))
                    {
                        // "9" becomes ImageIndex -1, which means no image, and a button also gets
                        // FlatStyle.System.
                        if (_index == "9")
                        {
                            _index = "-1";
                            if (_control is Button)
                            { ((Button)_control).FlatStyle = FlatStyle.System; }
                        }
                        // ImageIndex is set through reflection so that one call serves both
                        // control types. A non-numeric index or a failing setter is swallowed by
                        // the empty catch, and the caption is still applied afterwards.
                        try
                        {
                            _pi = _control.GetType().GetProperty("ImageIndex");
                            _pi.SetValue(_control, int.Parse(_index), null);
                            // A button that shows a real image is reset to standard system colors,
                            // with the image placed before its text.
                            if (_control is Button && !_index.Equals("-1"))
                            {
                                ((Button)_control).BackColor = SystemColors.Control;
                                ((Button)_control).FlatStyle = FlatStyle.Standard;
                                ((Button)_control).UseVisualStyleBackColor = true;
                                ((Button)_control).TextImageRelation = TextImageRelation.ImageBeforeText;
                                ((Button)_control).ForeColor = SystemColors.ControlText;
                            }
                        }
                        catch { }
                    }
                    /* Impongo il testo della tab se valorizzato */
                    if (!_text.Equals(String.Empty))
                    {
                        _control.Text = this._text;
                    }
                }
            }
            return null;
        }
    	#endregion
    }
}
