/*
 * Abstract base for an input control that blocks its caller until input ends, then hands back the
 * text and the key descriptor that ended it. StartInput keeps the Windows message loop running
 * until StopInput sets a flag. The value and descriptor it returns are read from static fields
 * that other code sets while that loop runs. The stop flag, value, descriptor, layout, field and
 * sender fields are static, so every instance of every subclass shares them. Position, size, font
 * and the two key buffers belong to each instance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Threading;
using VALLAREX.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Input {
    /// <summary>
    /// Gestisce l'oggeto per l'input.
    /// </summary>
    public abstract class InputManager {
        #region Variabili di istanza
        protected Control _inputObject;
        protected Color _mainBackColor;
        /// <summary>
        /// Static, so calling StopInput on any manager ends the wait loop of whichever StartInput
        /// is running.
        /// </summary>
        protected static bool _inputStopped;
        protected ArrayList _keyboardBufferKeyDown = new ArrayList();
        protected ArrayList _keyboardBufferKeyPress = new ArrayList();
        protected bool _inputAccPoCor;
        /// <summary>
        /// Null means nothing was stored. StartInput turns null into an empty string and resets
        /// this field to null after each read.
        /// </summary>
        protected static string _inputValue;
        protected static SIOKeyDescriptor _inputKeyDescriptor;
        protected VALLAREXTextBox _textboxObject = new VALLAREXTextBox();
        protected VALLAREXTextBox _dataGridTextboxObject = new VALLAREXTextBox();
        public SispacField _inputField;
        protected static string _newField = "";
        protected static string _newLayout = "";
        protected static string _sender = "";
        private Font _inputFont;
        private int _inputTopRC;
        private int _inputLeftRC;
        private int _inputHeightRC;
        private int _inputWidthRC;
        protected int _inputTop;
        protected int _inputLeft;
        protected int _inputHeight;
        protected int _inputWidth;
        private bool _inputVisible;
        #endregion
        #region Proprietà
        /// <summary>
        /// Restituisce o imposta l'Object di riferimento.
        /// </summary>
        public Control InputObject {
            get { return _inputObject; }
            set { _inputObject = value; }
        }
        /// <summary>
        /// Restituisce o imposta il colore di sfondo principale.
        /// </summary>
        public Color MainBackColor {
            get { return _mainBackColor; }
            set { _mainBackColor = value; }
        }
        public Font InputFont {
            get { return _inputFont; }
            set {
                _inputFont = value;
                // The setter writes straight through to the control, so _inputObject must be
                // assigned before the font is set.
                _inputObject.Font = value;
            }
        }
        protected int InputTop {
            get { return _inputTop; }
            set { _inputTop = value; }
        }
        protected int InputLeft {
            get { return _inputLeft; }
            set { _inputLeft = value; }
        }
        protected int InputWidth {
            get { return _inputWidth; }
            set { _inputWidth = value; }
        }
        protected int InputHeight {
            get { return _inputHeight; }
            set { _inputHeight = value; }
        }
        public int InputTopRC {
            get { return _inputTopRC; }
            set { _inputTopRC = value; }
        }
        public int InputLeftRC {
            get { return _inputLeftRC; }
            set { _inputLeftRC = value; }
        }
        public int InputWidthRC {
            get { return _inputWidthRC; }
            set { _inputWidthRC = value; }
        }
        public int InputHeightRC {
            get { return _inputHeightRC; }
            set { _inputHeightRC = value; }
        }
        public virtual bool InputVisible {
            get { return _inputVisible; }
            set {
                _inputVisible = value;
                if (value) {
                    _inputObject.Visible = value;
                } else {
                    // Hiding leaves the input control's Visible unchanged. Instead it shrinks the
                    // textbox width to zero.
                    _textboxObject.Width = 0;
                }
            }
        }
        public String NewLayout {
            get { return _newLayout; }
            set { _newLayout = value;}
        }
        public String NewField {
            get { return _newField; }
            set { _newField = value; }
        }
        public String Sender {
            get { return _sender; }
        }
        #endregion
        #region Metodi
        public InputManager() {
        }
        /// <summary>
        /// Gestisce il focus del controllo in input.
        /// </summary>
        public void InputFocus() {
            _inputObject.Focus();
        }
        /// <summary>
        /// Porta il controllo in in primo piano nel proprio containerControl.
        /// </summary>
        public void InputBringToFront() {
            _inputObject.BringToFront();
        }
        /// <summary>
        /// Porta il controllo in in ultimo piano nel proprio containerControl.
        /// </summary>
        public void InputSendToBack() {
            _inputObject.SendToBack();
        }
        /// <summary>
        /// Inizio dell'evento di Input.
        /// </summary>
        /// <param name="pInputValue">Variabile in ingresso: contenuto del controllo.</param>
        /// <param name="pInputAccPoCor">Variabile in ingresso: tipo inserimento.</param>
        /// <param name="pVisibleField">Variabile in ingresso: se il controllo è nascosto o meno.</param>
        public virtual SIOKeyDescriptor StartInput(ref string pInputValue, bool pInputAccPoCor, bool pVisibleField) {
            _inputAccPoCor = pInputAccPoCor;
            // Resetting here means any StopInput called before StartInput starts has no effect.
            _inputStopped = false;

            // DoEvents lets pending event handlers run, and one of them can call StopInput.
            // Sleep(1) keeps the loop from spinning the CPU at full load while it waits.
            while (!_inputStopped) {
                Application.DoEvents();
                Thread.Sleep(1);
            }

            if (_inputValue != null) {
                // A value made only of a line break counts as empty.
                if (_inputValue.Equals("\r\n"))
                    _inputValue = string.Empty;
                else if (_inputValue.Contains("\r\n"))
                {
                    // Any other line breaks are flattened to spaces, so "via Roma\r\n12" becomes
                    // "via Roma 12". An annotation field keeps its line breaks only while its
                    // TextBox has shortcuts enabled. The cast assumes an annotation field is a
                    // TextBox.
                    if (Utils.IsCampoAnnotazione(_inputObject))
                    {
                        if (((TextBox)_inputObject).ShortcutsEnabled == false)
                        {
                            _inputValue = _inputValue.Replace("\r\n", " ");
                        }
                    }
                    else
                    {
                        _inputValue = _inputValue.Replace("\r\n", " ");
                    }
                }
            }

            pInputValue = _inputValue == null ? "" : _inputValue;
            // Clearing the value stops the next StartInput from returning it again if nothing new
            // is stored. The key descriptor is not cleared and is returned as it stands.
            _inputValue = null;

            return _inputKeyDescriptor;
        }
        /// <summary>
        /// Fine dell'evento di Input.
        /// </summary>
        public virtual void StopInput() {
            // This only sets the flag. The wait loop sees it on its next pass, after the current
            // event handler returns.
            _inputStopped = true;
        }
        /// <summary>
        /// Azzera il buffer contenente i tasti premuti.
        /// </summary>
        public void EmptyKeyboardBuffer() {
            // RemoveRange from index 0 over Count empties both lists. On an empty list it removes
            // nothing.
            _keyboardBufferKeyDown.RemoveRange(0, _keyboardBufferKeyDown.Count);
            _keyboardBufferKeyPress.RemoveRange(0, _keyboardBufferKeyPress.Count);
        }
        #endregion
    }
}
