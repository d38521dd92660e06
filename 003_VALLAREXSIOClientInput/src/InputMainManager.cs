/*
 * Runs one field-input session on a Windows Forms screen. It picks an input control from the
 * field's NuoveFunz code and formats it from the field description. It places up to five small
 * assistant buttons to the right of the control, replays keystrokes that were queued while no
 * input was active, and then hands control to the base InputManager.StartInput. Key and click
 * handlers call ISKeyStopping, which checks whether a key descriptor is enabled in the field's
 * TabF table; when it is, StopInput copies the control's value into _inputValue, hides the
 * assistants and calls the base StopInput. While the shared _inputStopped flag is set, KeyDown and
 * KeyPress events go into two parallel buffers, with null placeholders keeping the entries paired
 * index by index, and StartInput drains them pair by pair. The assistant-placement methods must
 * run in a fixed order, because each assistant's Left depends on the visibility flags computed
 * before it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using VALLAREX.Windows.Forms;

using System.Diagnostics;
using VALLAREX.Windows.Common;

using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Input
{
	/// <summary>
	/// Fields used here but not declared here, such as _inputObject, _textboxObject, _inputField,
	/// _inputValue, _inputKeyDescriptor, the two keyboard buffers and _inputStopped, come from
	/// InputManager. _inputStopped is static (it is also read as InputManager._inputStopped), so
	/// every manager instance sees the same flag.
	/// </summary>
	public class InputMainManager : InputManager
	{
		/// <summary>
		/// Assistant buttons created once in Initialize and reused for every field; each
		/// Init*Properties method only repositions them and sets the matching visibility flag.
		/// </summary>
		protected CalendarAssistant _calendarAssistantObject;
		protected CommandAssistant _fieldAssistantObject;		
		protected CommandAssistant _richAssistantObject ;
		/// <summary>
		/// Set only by LocateInputObject when the control ended up shorter than the requested
		/// height. When they are above zero, the placement methods use this top and height instead
		/// of the control's own, and the width becomes height / 2 - 2 instead of height / 2.
		/// </summary>
		protected int _assistantObjectTop;
		protected int _assistantObjectHeight;
		protected CommandAssistant _calcAssistantObject;
		protected SelectionAssistant _selectionAssistantObject;
		protected VALLAREXCheckBox _checkboxObject;
		protected ListBox _listBoxObject;
		protected ComboBox _comboBoxObject;
		protected RadioButton _radioButtonObject;
		protected Button _buttonObject;
		protected DataGrid _dataGridObject;
		protected VALLAREXDataGridView _dataGridViewObject;
		/// <summary>
		/// Column and row of the DataGridView cell that NuoveFunz "9" edits; SetCurrentCell must
		/// set them before StartInput is called for such a field.
		/// </summary>
		protected int _dataGridViewCol;
		protected int _dataGridViewRow;
		/// <summary>
		/// Items are cast to SIOListObject wherever they are read (DisplayStr for the popup width,
		/// ValueStr for matching). A null or empty list keeps the selection assistant hidden.
		/// </summary>
		protected ArrayList _comboValues = new ArrayList();
		/// <summary>
		/// Prefix typed while the selection assistant has focus. It grows one character per key and
		/// is capped at the field's VideoFieldSize by replacing its last character.
		/// </summary>
		protected string _typedValue = "";
		/// <summary>
		/// These five flags record whether each assistant should be shown for the current field.
		/// The InputVisible setter combines them with the requested visibility, and the placement
		/// methods read them to chain the Left positions.
		/// </summary>
		protected bool _calendarAssistantObjectVisible;
		protected bool _fieldAssistantObjectVisible;		
		protected bool _richAssistantObjectVisible ;		
		protected bool _calcAssistantObjectVisible;
		protected bool _selectionAssistantObjectVisible;
		protected WinImage _winImage;
		/// <summary>
		/// When true, the key handlers process events even after the input has stopped, instead of
		/// queueing them.
		/// </summary>
		protected bool _acceptNonSospensiva = false;

	    /// <summary>
	    /// Set when a KeyDown was queued with a null KeyPress placeholder, so that the KeyPress
	    /// which follows it can take that placeholder's slot and the two buffers stay paired.
	    /// </summary>
	    protected bool _KeyDownLost = false;

	    /// <summary>
	    /// One-shot requests read by InitializeInputObjectValue: toggle the checkbox, or open the
	    /// combo's list, but only when the control's Name equals the stored name.
	    /// InitializeInputObjectValue clears all four on every call.
	    /// </summary>
	    protected bool _checkBoxChangeState = false;
	    protected string _checkBoxChangeStateName = "";
	    protected bool _comboBoxChangeState = false;
	    protected string _comboBoxChangeStateName = "";

	    public int DataGridViewCol { get { return this._dataGridViewCol; } }

        /// <summary>
        /// Selects the bordered, ChromeLike look in InitializeInputObjectProperties; when false,
        /// the text box is drawn without a border.
        /// </summary>
        protected bool _inputObjec3DEffect = false;

	    /// <summary>
	    /// Layout name shown by the Ctrl+Shift+F1 information box when the field is not in an XML
	    /// layout and the optimized mode is off.
	    /// </summary>
	    protected string _currentLayout = string.Empty;

        #region Property
        /// <summary>
        /// These report the computed flags, not the Visible state of the controls;
        /// InputVisible(false) hides the buttons but leaves the flags as they were.
        /// </summary>
        public bool CalendarAssistantObjectVisible { get { return _calendarAssistantObjectVisible; } }
		public bool FieldAssistantObjectVisible { get { return _fieldAssistantObjectVisible; } }		
		public bool RichAssistantObjectVisible { get { return _richAssistantObjectVisible; } }		
		public bool CalcAssistantObjectVisible { get { return _calcAssistantObjectVisible; } }
		public bool SelectionAssistantObjectVisible { get { return _selectionAssistantObjectVisible; } }
        public bool InputObjec3DEffect { get { return _inputObjec3DEffect; } set { _inputObjec3DEffect = value; } }
		public bool AcceptNonSospensiva { get { return _acceptNonSospensiva; } set { _acceptNonSospensiva = value; } }
		/// <summary>
		/// Descriptor of the key that ended, or will end, the input. It is set by ISKeyStopping and
		/// the handlers, and StartInput returns it when queued keys end the input.
		/// </summary>
		public SIOKeyDescriptor InputKeyDescriptor { get { return _inputKeyDescriptor; } set { _inputKeyDescriptor = value; } } 
		public string CurrentLayout { get { return _currentLayout; } set { _currentLayout = value; } }
        #endregion

        /// <summary>
        /// The WinImage is needed only by the Ctrl+F1 screen copy; the parameterless constructor
        /// leaves _winImage null, so that shortcut needs this overload.
        /// </summary>
        public InputMainManager(WinImage pWinImage)
		{
            _winImage = pWinImage;
            Initialize();
		}
        public InputMainManager()
        {
            Initialize();
        }

        #region Metodi Protected

        /// <summary>
        /// Builds the assistants, checkbox and list box and wires the key handlers. It relies on
        /// _textboxObject already existing, because it subscribes to its events. The checkbox gets
        /// KeyPress and KeyDown but not DoubleClick.
        /// </summary>
        protected void Initialize()
		{
			// Starting in the stopped state means keys typed before the first StartInput are
			// queued rather than acted on.
			_inputStopped = true;
            //Inizializza oggetti
			InitializeCalendarAssistantObject();
			InitializeSelectionAssistantObject();
			InitializeFieldAssistantObject();			
			InitializeRichAssistantObject();
			InitializeCalcAssistantObject();
			_checkboxObject = new VALLAREXCheckBox();
			_listBoxObject = new ListBox();
			//Disattiva visibilità e inserisce eventi
			_textboxObject.Visible = false;
			_checkboxObject.Visible = false;
			_textboxObject.KeyPress += new KeyPressEventHandler(_inputObject_KeyPress);
			_textboxObject.KeyDown += new KeyEventHandler(_inputObject_KeyDown);
			_textboxObject.DoubleClick += new EventHandler(this._inputObject_DoubleClick);
			_checkboxObject.KeyPress += new KeyPressEventHandler(_inputObject_KeyPress);
			_checkboxObject.KeyDown += new KeyEventHandler(_inputObject_KeyDown);
			// The text box is the default input control until StartInput picks another one from
			// NuoveFunz.
			_inputObject = _textboxObject;
		}
				
		/// <summary>
		/// Clicking this button is handled like pressing F2 (virtual key 113); see
		/// _fieldAssistantObject_Click.
		/// </summary>
		protected void InitializeFieldAssistantObject()
		{
			_fieldAssistantObject = new CommandAssistant();
			_fieldAssistantObject.Visible = false;
			_fieldAssistantObject.Size = new Size(20,10);
			// Each assistant gets its icon from a bitmap embedded as a resource in this assembly.
			_fieldAssistantObject.Image = ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.Help.bmp", new Point(0, 0));
			_fieldAssistantObject.CommandFired += new EventHandler(_fieldAssistantObject_Click);
		}
		
		/// <summary>
		/// Clicking this button is handled like F9 (virtual key 120); InputVisible shows it only
		/// when SIOParameter.ArricchimentoAnagrafico is also true.
		/// </summary>
		protected void InitializeRichAssistantObject()
		{
			_richAssistantObject = new CommandAssistant();
			_richAssistantObject.Visible = false;
			_richAssistantObject.Size = new Size(20,10);
			_richAssistantObject.Image = ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.findanag.bmp", new Point(0, 0));
			_richAssistantObject.CommandFired += new EventHandler(RichAssistantObject_Click);
		}

		/// <summary>
		/// Clicking this button is handled like F6 (virtual key 117), which ISKeyStopping turns
		/// into the calculator.
		/// </summary>
		protected void InitializeCalcAssistantObject()
		{
			_calcAssistantObject = new CommandAssistant();
			_calcAssistantObject.Visible = false;
			_calcAssistantObject.Size = new Size(20,10);
			_calcAssistantObject.Image = ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.Calculator.bmp", new Point(0, 0));
			_calcAssistantObject.CommandFired += new EventHandler(_calcAssistantObject_Click);
		}

		/// <summary>
		/// DateChanged writes the picked date back into the text box; Activated recomputes size,
		/// position and starting date before the calendar is used.
		/// </summary>
		protected void InitializeCalendarAssistantObject()
		{
			_calendarAssistantObject = new CalendarAssistant();
			_calendarAssistantObject.Visible = false;
			_calendarAssistantObject.Size = new Size(20,10);
			_calendarAssistantObject.Image = ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.Calendar.bmp", new Point(0, 0));
			_calendarAssistantObject.DateChanged += new EventHandler(_calendarAssistantObject_DateChanged);
			_calendarAssistantObject.Activated += new EventHandler(_calendarAssistantObject_Activated);
			
		}

		/// <summary>
		/// Unlike the command buttons, the selection assistant forwards its own key events, which
		/// _selectionAssistantObject_KeyPress and _selectionAssistantObject_KeyDown use to keep the
		/// text box in step with the list.
		/// </summary>
		protected void InitializeSelectionAssistantObject()
		{
			_selectionAssistantObject = new SelectionAssistant();
			_selectionAssistantObject.Visible = false;
			_selectionAssistantObject.Size = new Size(20,10);
			_selectionAssistantObject.Image = ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.ComboAssistant.bmp", new Point(0, 0));
			_selectionAssistantObject.ItemSelected += new EventHandler(_selectionAssistantObject_ItemSelected);
			_selectionAssistantObject.SendKeyPress += new KeyPressEventHandler(_selectionAssistantObject_KeyPress);
			_selectionAssistantObject.SendKeyDown += new KeyEventHandler(_selectionAssistantObject_KeyDown);
		}

		/// <summary>
		/// Each call loads a new bitmap from the embedded resource; nothing is cached.
		/// </summary>
		public Image GetHelpImage()
		{
			return ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.Help.bmp", new Point(0, 0));			
		}

		public Image GetCalcImage()
		{
			return ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.Calculator.bmp", new Point(0, 0));			
		}

		public Image GetCalendarImage()
		{
			return ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.Calendar.bmp", new Point(0, 0));			
		}

		/// <summary>
		/// Puts the starting value into whichever control StartInput selected. A checkbox is only
		/// toggled on request; combo "3" only opens its list on request; text-style controls get
		/// the value and a selection. Called after InputFocus in StartInput.
		/// </summary>
		protected void InitializeInputObjectValue(String pInputValue)
		{
			if(this._inputObject is VALLAREX.Windows.Forms.VALLAREXCheckBox)
			{
                // The toggle happens only when a change-state request is pending for this exact
                // control name, so an ordinary checkbox keeps its current state.
                if(_checkBoxChangeState && _inputObject.Name.Equals(_checkBoxChangeStateName))
                    ((VALLAREXCheckBox)this._inputObject).Checked = !((VALLAREXCheckBox)this._inputObject).Checked;
			}
			else
			{    
                switch (_inputField.NuoveFunz)
                {
                    case "4":
                        break;
                    case "8":
                        break;
                    case "5":
                        break;
                    case "2":
                        break;
                    case "6":
                        break;
                    case "9":
                        break;
                    case "1":
                        if (pInputValue == "S")
                        {
                            ((VALLAREXCheckBox)this._inputObject).Checked = true;
                        }
                        else
                        {
                            ((VALLAREXCheckBox)this._inputObject).Checked = false;
                        }
                        break;
                    case "3":
                        if(_comboBoxChangeState && _inputObject.Name.Equals(_comboBoxChangeStateName))
                            ((VALLAREXComboBox)this._inputObject).DroppedDown = true;
                        break;
                    // elabNumNewMode is cleared before the text is set, so the value is shown with
                    // the control's normal formatting. If the setter throws for a value the format
                    // rejects, "0" is shown instead.
                    default:
                        ((VALLAREXTextBox)this._inputObject).elabNumNewMode = false;
                        try
                        {
                            ((VALLAREXTextBox)this._inputObject).Text = pInputValue;
                        }
                        catch
                        {
                            ((VALLAREXTextBox)this._inputObject).Text = "0";
                        }
                        // Annotation fields put the caret at the start; all other fields select
                        // the whole text, so the first key typed replaces the old value.
                        if (Utils.IsCampoAnnotazione(_inputObject))
                        {
                            ((TextBoxBase) _inputObject).SelectionStart = 0;
                        }
                        else
                        {
                            ((TextBoxBase)_inputObject).SelectAll();
                        }
                        break;
                }
			}
			// Cleared on every path, so a change-state request affects only the next field
			// initialization.
			_checkBoxChangeState = false;
	        _checkBoxChangeStateName = "";
            _comboBoxChangeState = false;
            _comboBoxChangeStateName = "";
		}

		/// <summary>
		/// Handles typed characters for the text box, the checkbox and a grid editing control. It
		/// queues them while stopped, ends the input for Escape, Enter, auto-close and AccPoCor
		/// rules, and maps letters to the checkbox state.
		/// </summary>
		protected void _inputObject_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Se la sospensiva è terminata non si deve più sollevare l'evento
			if( _inputStopped  && !_acceptNonSospensiva) 
			{
				// Se è rimasto il keydown prcedente
				// bufferizza l'evento
			    if (_KeyDownLost)
			    {
			        // The preceding KeyDown left a null KeyPress placeholder at the end; it is
			        // removed so this event occupies that slot. Example: Down buffer [e1], Press
			        // buffer [null] become Down [e1], Press [p1].
			        if (_keyboardBufferKeyPress.Count > 0 && _keyboardBufferKeyPress[_keyboardBufferKeyPress.Count - 1] == null)
			            _keyboardBufferKeyPress.RemoveAt(_keyboardBufferKeyPress.Count - 1);
			        _KeyDownLost = false;
					_keyboardBufferKeyPress.Add(e);
				// Altrimenti salta anchegli eventi validi di KeyDown
				// processa normalmente se utente preme tab
				}
				else
			    {
			        // Char 9 is Tab. A Tab with no pending KeyDown is dropped; any other character
			        // is queued with a null KeyDown placeholder so the buffers stay the same
			        // length.
			        if (e.KeyChar != 9)
			        {
			            _keyboardBufferKeyDown.Add(null);
			            _keyboardBufferKeyPress.Add(e);
			        }
			    }
			    return;
			}

			// Verifica se escape è tra i caratteri disabilitati dal processo locale
			if(e.KeyChar == 27 )
			{
				// Char 27 is Escape. TabF is indexed by _sioIndex - 1; an entry equal to
				// GetSIOKeyActionCode(0) means the key does not end the input for this field.
				// Invisible fields never stop here on Escape.
				_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(27, false, false, false);
				if(_inputField.TabF[_inputKeyDescriptor._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0)
				   && !_inputField.IsInvisible())
				{
					StopInput();
					return;
				}

			}
			// This exact type-name comparison matches only VALLAREXTextBox itself, not derived
			// controls, unlike the `is` test further down.
			if(this._inputObject.GetType().ToString() == "VALLAREX.Windows.Forms.VALLAREXTextBox")
			{
				((VALLAREXTextBox)this._inputObject).elabNumNewMode = false;
				// For numeric auto-close fields (Chiusura 1), digits are also collected in
				// _inputValue. Once the control reports KeyPressTextLength equal to
				// VideoFieldSize, the collected digits overwrite the text.
				if(_inputField.Chiusura == 1 && _inputField.IsNum()	&& Char.IsDigit(e.KeyChar))
				{
					_inputValue = _inputValue == null ? e.KeyChar.ToString() : _inputValue + e.KeyChar.ToString();
					if(((VALLAREXTextBox)this._inputObject).KeyPressTextLength == _inputField.VideoFieldSize())
					{
						((VALLAREXTextBox)this._inputObject).Text = _inputValue != null ? _inputValue : "";
					}
				}
			}
			// Campo di tutti caratteri chiude in ACC/POC/COR
			// Se il campo non è numerico suppone che la chiusura sia già inclusa nel margine
			// se il campo è numerico il margine dovrebbe concidere con l'input per cui
			// se digitato carattere per numerico è richiesta chiusura
			if(_inputField.Len == 1 || _inputField.Chiusura == 1)
			{
				// In AccPoCor mode, a one-character or auto-close field ends on the first
				// character in the ASCII ranges 65-90, 97-122 or 48-57 (A-Z, a-z, 0-9). The ending
				// is reported as the descriptor for char 13 (Enter).
				if(_inputAccPoCor)
				{
					int keyChar;
					keyChar = Convert.ToInt32(e.KeyChar);
					if((keyChar >= 65 && keyChar <= 90) || (keyChar >= 97 && keyChar <= 122) || (keyChar >= 48 && keyChar <= 57))
					{
			    		// Read as (digit and numeric field) or non-numeric field: a numeric field
			    		// closes only on a digit, and other fields close on any letter or digit.
			    		if (char.IsDigit(e.KeyChar) && _inputField.IsNum() || !_inputField.IsNum())
						{
							_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
							StopInput();
							return;
						}
					}
				}
			}
			if(this._inputObject is VALLAREX.Windows.Forms.VALLAREXTextBox)
			{
				// Enter stops the input when it is enabled in TabF. Password-format text boxes
				// stop on Enter even when it is not enabled.
				if(e.KeyChar == '\r')
				{
					_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
					if(_inputField.TabF[_inputKeyDescriptor._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0))
					{
						StopInput();
						return;
					}
					if (_textboxObject.ObjTextFormat == VALLAREXTextBox.TextFormat.FormatTextPassword)
					{
						StopInput();
						return;
					}
				}
				// An auto-close field whose typed length reaches VideoFieldSize stops with the
				// descriptor found for key code 270 instead of the Enter descriptor.
				if(_inputField.Chiusura == 1 && ((VALLAREXTextBox)this._inputObject).KeyPressTextLength == _inputField.VideoFieldSize())
				{				
					_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(270, false, false, false);
					StopInput();
					return;
				}
			}			
			// The checkbox branch also uses an exact type-name match, so a derived checkbox class
			// would skip the Enter handling and the letter mapping.
			if(_inputObject.GetType().ToString() == "VALLAREX.Windows.Forms.VALLAREXCheckBox")
			{
				if(e.KeyChar == '\r')
				{
					_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
					if(_inputField.TabF[_inputKeyDescriptor._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0))
					{
						StopInput();
						return;
					}
				}


                // The typed character is upper-cased before the comparison, so a letter matches
                // only when CheckRetValue is stored in upper case. A match checks the box and ends
                // handling.
                if (((VALLAREXCheckBox)_inputObject).CheckRetValue != null)
                {

                    if (!((VALLAREXCheckBox)_inputObject).CheckRetValue.Equals(string.Empty))
                    {
                        if (e.KeyChar.ToString().ToUpper().Equals(((VALLAREXCheckBox)_inputObject).CheckRetValue))
                        {
                            ((VALLAREXCheckBox)_inputObject).Checked = true;
                            return;
                        }
                    }
                }
                if (((VALLAREXCheckBox)_inputObject).UncheckRetValue != null)
                {
                    if (!((VALLAREXCheckBox)_inputObject).UncheckRetValue.Equals(string.Empty))
                    {
                        if (e.KeyChar.ToString().ToUpper().Equals(((VALLAREXCheckBox)_inputObject).UncheckRetValue))
                        {
                            // When UncheckRetValue is a space, that key toggles the box; any other
                            // matching value always clears it.
                            if (((VALLAREXCheckBox)_inputObject).UncheckRetValue.Equals(" "))
                            {
                                ((VALLAREXCheckBox)_inputObject).Checked = !((VALLAREXCheckBox)_inputObject).Checked;
                            }
                            else
                            {
                                ((VALLAREXCheckBox)_inputObject).Checked = false;
                            }
                        }
                    }
                }

				
			}
		}

        /// <summary>
        /// Returns true when the descriptor should end the current input, storing it in
        /// _inputKeyDescriptor. Some enabled keys are handled on the spot and return false: F1
        /// shows the key list, F6 opens the calculator, and the editing keys move inside the field.
        /// A null descriptor or no current field gives false.
        /// </summary>
        public bool ISKeyStopping(SIOKeyDescriptor pKeyDescriptor)
        {
			if(pKeyDescriptor == null || _inputField == null)
			{
				return false;
			}

            // Virtual key 118 with Shift only is Shift+F7. It is tested before the _sioIndex
            // check, so it works even for a descriptor with no TabF slot. When the operating guide
            // is enabled, the guide is launched and input continues; otherwise the key ends the
            // input.
            if (pKeyDescriptor._winCode == 118 && pKeyDescriptor._reqShift == true &&
                pKeyDescriptor._reqAlt == false && pKeyDescriptor._reqControl == false) // Shift+F7
            {
                if (SIOParameter.StatoGuidaOperativa == SIOParameter.GuideState.Enabled)
                    AttivaGuidaOperativa();
                else
                {
                    _inputKeyDescriptor = pKeyDescriptor;
                    return true;
                }
                return false;
            }

			// A descriptor with _sioIndex below 1 has no TabF slot and can never end the input.
			if(pKeyDescriptor._sioIndex < 1)
				return false;

			if(_inputField.TabF[pKeyDescriptor._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0))
			{
				// Plain F1 (virtual key 112) builds a help list from key descriptors 1 to 37. Each
				// visible key enabled in TabF adds a line with the name padded to 20 and the
				// description padded to 40, ending in '\r'. Shift+F7 is listed when the guide is
				// enabled, so it can appear twice if it is also enabled in TabF.
				if(pKeyDescriptor._winCode == 112 
					   && pKeyDescriptor._reqAlt == false
					   && pKeyDescriptor._reqControl == false
					   && pKeyDescriptor._reqShift == false)
				{
					// Si tratta dell'invocazione dell'help. Visualizza l'elenco dei 
					// tasti funzione utilizzabili
					string helpString = "";
					for (int index=0;index<37;index++)
					{
						SIOKeyDescriptor keyDesc = SIOMainToolbar.FindKeyDescriptor(index+1);
						if(keyDesc._sioIndex > 0 && keyDesc._keyVisible)
						{
							if(_inputField.TabF[keyDesc._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0))
							{
								helpString += String.Format("{0,-20}{1,-40}", keyDesc._keyName, keyDesc._keyDescription);
							    helpString += '\r';
							}
                            if (keyDesc._winCode == 118 && 
                                keyDesc._reqShift == true &&
                                keyDesc._reqAlt == false && 
                                keyDesc._reqControl == false && 
                                SIOParameter.StatoGuidaOperativa == SIOParameter.GuideState.Enabled) // Shift+F7
                            {
                                helpString += String.Format("{0,-20}{1,-40}", keyDesc._keyName, keyDesc._keyDescription);
                                helpString += '\r';
                            }
						}
					}
					MessageBox.Show(helpString, "Help tasti funzione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Focus goes back to the input control after the modal box closes, and false
					// keeps the input running.
					this.InputFocus();
					return false;
				}
				else
					if(pKeyDescriptor._winCode == 117 
						&& pKeyDescriptor._reqAlt == false
						&& pKeyDescriptor._reqControl == false
						&& pKeyDescriptor._reqShift == false)
					{
						// Richiamata calcolatrice
						WinCalc calc = new WinCalc();
						calc.ContenutoDisplay  = _inputObject.Text;
						calc.AttivaCalcolatrice();
						// Scrive nell'input la stringa di ritorno
						try
						{
							if(!_inputField.IsSegnoVisibile())
							{
								if(Double.Parse(calc.ValoreCalc) < 0)
								{
									calc.ValoreCalc = "0";
								}
							}
							_inputObject.Text = calc.ValoreCalc;
							Application.DoEvents();
						}
						catch{}
						this.InputFocus();
						return false;
					}
					else
						if(pKeyDescriptor._winCode == 39 || pKeyDescriptor._winCode == 37 || pKeyDescriptor._winCode == 8
							|| pKeyDescriptor._winCode == 45 || pKeyDescriptor._winCode == 46)
					{
						// Permette di muoversi nel campo in accesso passivo in presenza di campi
						// multipli
						if(!_inputAccPoCor)
							if(_inputField.TabF[pKeyDescriptor._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(2))
						{
							return false;
						}
					}

				// In AccPoCor mode Backspace never ends the input.
				if(_inputAccPoCor && pKeyDescriptor._winCode == 8)
					return false;

				_inputKeyDescriptor = pKeyDescriptor;

				// Down (virtual key 40) in an annotation field returns false so the multi-line box
				// can move the caret, although _inputKeyDescriptor has already been set to it.
				if (pKeyDescriptor._winCode == 40 && Utils.IsCampoAnnotazione(_inputObject))
				    return false;

				return true;
			}
			return false;
        }

        /// <summary>
        /// Handles non-character keys. It queues them while stopped and serves the diagnostic
        /// shortcuts. It ends the input for enabled keys, scrolls the containing panel for paging
        /// keys, and otherwise keeps the focused control visible inside an auto-scroll panel.
        /// </summary>
        protected void _inputObject_KeyDown(object sender, KeyEventArgs e) {
            if (((Control) sender) is DataGridViewVallarexTextBoxEditingControl &&
                e.KeyCode == Keys.Tab && e.Shift && !e.Control) {
                // Shift+Tab inside a DataGridView editing control always stops the input, whatever
                // TabF holds, and then records a fixed descriptor with code 408 as the ending key.
                StopInput();
                _inputKeyDescriptor = new SIOKeyDescriptor(408, 408, false, false, false, 0, string.Empty, string.Empty,
                                                           false, 0, null);
                return;
            }

            // Se la sospensiva è terminata non si deve più sollevare l'evento
            if (InputManager._inputStopped && !this._acceptNonSospensiva) 
			{
				// Bufferizza gli eventi keydown e keypress
				this._keyboardBufferKeyPress.Add(null);
				// The KeyPress buffer gets a null placeholder and _KeyDownLost is set, so the
				// KeyPress that Windows raises next can take that slot (see
				// _inputObject_KeyPress).
				this._keyboardBufferKeyDown.Add(e);
                _KeyDownLost = true;
				return;
			}

            // Ctrl+Shift+F1 shows the field and layout names. Grid editors use the owning grid's
            // name, and XML layouts use the sender's name. Optimized mode reports that no details
            // are available, and any other case falls back to _inputField.Nome and _currentLayout.
            if(e.KeyCode == Keys.F1 && e.Control && e.Shift) // ctrl+shift+F1
            {
                string msg = string.Empty;
                if (sender is DataGridViewVallarexTextBoxEditingControl)
                {
                    msg = "Nome campo: " + ((DataGridViewVallarexTextBoxEditingControl) sender).DataGridViewOwner.Name +
                          "\nNome formato: " +
                          ((IWKIControl) ((DataGridViewVallarexTextBoxEditingControl) sender).DataGridViewOwner).GetLayoutContainer();
                }
                else if (Utils.IsXmlLayout(((IWKIControl) sender).GetLayoutContainer()))
                {
                    msg = "Nome campo: " + ((Control) sender).Name + "\nNome formato: " +
                          ((IWKIControl) sender).GetLayoutContainer();
                }
                else if(SIOParameter.SoldeBexLight)
                {
                    msg = "Modalità ottimizzata, informazioni non disponibili";
                }
                else
                {
                    msg ="Nome campo: " + _inputField.Nome + "\nNome formato: " +  _currentLayout;
                }
                MessageBox.Show(msg, "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Ctrl+Shift+Alt+F12 shows an embedded picture in a modal window when the current text
            // equals one of two fixed strings; any other text just returns.
            if (e.KeyCode == Keys.F12 && e.Shift && e.Control && e.Alt)
            {
                Form f = new Form();
                PictureBox pb = new PictureBox();
                if (_inputObject.Text == "anselmo") {
                    pb.Image =
                        ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.SIOTeam.jpg",
                                                   new Point(0, 0));
                }
                else if(_inputObject.Text == "bruno"){
                    pb.Image =
                        ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.bruno.jpg",
                                                   new Point(0, 0));
                }else
                {
                    return;
                }
                pb.Dock = DockStyle.Fill;
                f.Size = pb.Image.Size;
                f.Controls.Add(pb);
                f.ShowDialog();
                return;
            }
            // Ctrl+F1 copies the screen buffer as text to the clipboard. Cells whose attribute is
            // 64 are translated from the letters A-K to '+', '-' or '|', and other characters with
            // that attribute are dropped; all other cells are copied as they are. Rows end with
            // '\r', and NUL characters become spaces. _winImage must not be null.
            if (e.KeyCode == Keys.F1 && e.Shift == false && e.Control && e.Alt == false) // ctrl+F1
            {
                string schermata = string.Empty;
                for (int incRighe = 0; incRighe < _winImage.WinImageSize.Height; incRighe++)
                {
                    for (int incColonne = 0; incColonne < _winImage.WinImageSize.Width; incColonne++)
                    {
                        if (_winImage.GetAttributeAt(incRighe, incColonne) == 64)
                        {
                            switch ((char)_winImage.GetCharAt(incRighe, incColonne))
                            {
                                case 'A':schermata += '+'; break;
                                case 'F': schermata += '-'; break;
                                case 'I': schermata += '-'; break;
                                case 'B': schermata += '+'; break;
                                case 'E': schermata += '|'; break;
                                case 'G': schermata += '+'; break;
                                case 'K':schermata += '+'; break;
                                case 'H':schermata += '|'; break;
                                case 'C': schermata += '+'; break;
                                case 'J':schermata += '-'; break;
                                case 'D': schermata += '+'; break;
                                default:    break;
                            }
                        }
                        else
                        {
                            schermata += ((char)_winImage.GetCharAt(incRighe, incColonne)).ToString();
                        }
                    }
                    schermata += '\r';
                }

                schermata = schermata.Replace('\x0000', ' ');
                Clipboard.SetDataObject(schermata);
                MessageBox.Show("Copia contenuto memoria video effettuata." + '\r' + '\r' + "Premere OK per continuare.",
                                "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }



            // Ctrl+Alt+F4 kills the process whose id is SIOParameter.CallerID. There is no return,
            // so the key then goes on through the normal handling below.
            if (e.KeyCode == Keys.F4 && e.Shift == false && e.Control && e.Alt) // ctrl+alt+F4
            {
                Process.GetProcessById(SIOParameter.CallerID).Kill();
            }

            // Shift e control non sollevano eventi
            if( e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Alt || e.KeyCode == Keys.Menu) return;
			// Escape è gestito localmente per cui non può sollevare un evento
			// se non l'escape proveniente da sospensiva corrente
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                return;
            }
            // The lookup includes the modifier state, so Shift+F7 and plain F7 resolve to
            // different descriptors.
            SIOKeyDescriptor keyDisp = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
            if(keyDisp != null)
			{
                // A key that maps to a descriptor but does not stop the input returns either way.
                // Page Down, Page Up, End and Home scroll the panel first, so only keys with no
                // descriptor reach the code below.
                if(ISKeyStopping(keyDisp))
				{
					StopInput();
				}
				else 
				{
					// Verifica se i tasti sollevano uno scroll
					if(e.KeyCode == Keys.Next)
					{
					    ScrollPanel(Direction.Down);
					    return;
					}
					else
						if (e.KeyCode == Keys.Prior)
					{
						ScrollPanel(Direction.Up);
						return;
					}
					else
						if(e.KeyCode == Keys.End)
					{
						ScrollPanel(Direction.End);
						return;
					}
					else
						if(e.KeyCode == Keys.Home)
					{
						ScrollPanel(Direction.Home);
					}
					return;
				}
			}

			// F2 on the text box clears elabNumNewMode. This is reached only when F2 has no key
			// descriptor, because any mapped key has already returned.
			if(e.KeyCode == Keys.F2 && _inputObject.GetType().ToString() == "VALLAREX.Windows.Forms.VALLAREXTextBox")
			{
				// Ripristina segni di formattazione
				((VALLAREXTextBox)this._inputObject).elabNumNewMode = false;
			}
			// Verifica se la sospensiva corrente è multipla
			// Si tratta di campi di input multipli liberamente spostabili
			// Agisce sul panel contenitore
			int contTop = ((Control)sender).Top;
			int scrollMove = 0;
			Panel pnlScroll;
			pnlScroll = FindScrollPanel();
			if(pnlScroll != null)
			{
				// Sono stati rivelati scrollbar attivi
				// verifica se l'ultimo campo è ancora visibile
				Control control = (Control)sender;
				for(control = control.Parent; control != pnlScroll && control != null; control = control.Parent) {
					contTop += control.Top;
				}

				if(contTop < 0 || contTop > pnlScroll.Height)
				{
					scrollMove = pnlScroll.AutoScrollPosition.Y;
					scrollMove = Math.Abs(scrollMove);
					pnlScroll.AutoScrollPosition = new System.Drawing.Point(0,scrollMove + contTop);
				}
			}
		}

		/// <summary>
		/// Impostazioni dell'oggetto input prima dell'attivazione
		/// </summary>
		/// <param name="pVisibleField"></param>
		protected void InitializeInputObjectProperties(bool pVisibleField)
		{
            switch (_inputField.NuoveFunz)
            {
                case "6":
                    // Selecting the current row can throw, for example on an empty grid; any
                    // exception is swallowed so the input still starts.
                    try
                    {
                        ((Windows.Forms.VALLAREXDataGrid)_inputObject).Select(((Windows.Forms.VALLAREXDataGrid)_inputObject).CurrentRowIndex);
                    }
                    catch
                    {
                    }
                    break;
                case "1":
                case "4":
                case "5":
                case "2":
                case "3":
                case "8":
                    break;
                default:
                    ((VALLAREXTextBox)this._inputObject).TextAlign = HorizontalAlignment.Left;
                    ((VALLAREXTextBox)this._inputObject).MaxLength = this._inputField.VideoFieldSize();
                    // With the 3D effect, a grid editing control stays borderless and single-line,
                    // and other boxes get a Fixed3D border and become multi-line only for
                    // annotation fields. ChromeLike is then set true for both branches.
                    if (_inputObjec3DEffect)
                    {
                        if (_inputObject is DataGridViewVallarexTextBoxEditingControl)
                        {
                            ((VALLAREXTextBox)this._inputObject).BorderStyle = BorderStyle.None;
                            ((VALLAREXTextBox)this._inputObject).Multiline = false;
                            ((VALLAREXTextBox)this._inputObject).ChromeLike = false;
                        }
                        else
                        {
                            ((VALLAREXTextBox)this._inputObject).BorderStyle = BorderStyle.Fixed3D;
                            if(Utils.IsCampoAnnotazione(_inputObject))
                            {
                                ((VALLAREXTextBox)this._inputObject).Multiline = true;
                                ((VALLAREXTextBox)this._inputObject).IsCampoAnnotazione = true;
                            }else
                            {
                                ((VALLAREXTextBox)this._inputObject).Multiline = false;
                                ((VALLAREXTextBox)this._inputObject).IsCampoAnnotazione = false;
                            }
                        }
                        ((VALLAREXTextBox)this._inputObject).ChromeLike = true;
                    }
                    else
                    {
                        ((VALLAREXTextBox)this._inputObject).ChromeLike = false;
                        ((VALLAREXTextBox)this._inputObject).BorderStyle = BorderStyle.None;
                    }
                    // A hidden field keeps a zero width, so the control takes no room on screen
                    // but can still receive keys.
                    if (!pVisibleField)
                    {
                        InputWidth = 0;
                        ((VALLAREXTextBox)this._inputObject).Width = InputWidth;
                    }
                    ((VALLAREXTextBox)this._inputObject).NoInputChar = this._inputField.IsNoInput();
                    // Later assignments win: an invisible field becomes a password box, Specie 1
                    // then switches it to upper case, and an edited alphanumeric field switches
                    // again to right-aligned upper case. An invisible field with Specie 1
                    // therefore ends up upper case, not masked.
                    if (this._inputField.IsNum() == false)
                    {
                        ((VALLAREXTextBox)this._inputObject).ObjFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.Format.FormatTextBox;
                        ((VALLAREXTextBox)this._inputObject).ObjTextFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.FormatTextNone;
                        this._inputObject.RightToLeft = RightToLeft.No;
                        ((VALLAREXTextBox)this._inputObject).IsAlphabetical = this._inputField.IsAlfaBetico();
                        ((VALLAREXTextBox)this._inputObject).IsAlfaNumerico = this._inputField.IsAlfaNumerico();
                        if (this._inputField.IsInvisible())
                        {
                            ((VALLAREXTextBox)this._inputObject).ObjTextFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.FormatTextPassword;
                        }
                        if (this._inputField.Specie == 1)
                        {
                            ((VALLAREXTextBox)this._inputObject).ObjTextFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.FormatTextUpper;
                        }
                        if (this._inputField.IsAlfaNumericoEditato())
                        {
                            this._inputObject.RightToLeft = RightToLeft.No;
                            ((VALLAREXTextBox)this._inputObject).TextAlign = HorizontalAlignment.Right;
                            ((VALLAREXTextBox)this._inputObject).IsAlfaNumericoEditato = true;
                            ((VALLAREXTextBox)this._inputObject).ObjTextFormat = VALLAREXTextBox.TextFormat.FormatTextUpper;
                        }
                        else ((VALLAREXTextBox)this._inputObject).IsAlfaNumericoEditato = false;
                    }
                    else
                    {

                        // The date format is chosen from Specie, Len and Decimali. Specie 3 with
                        // Len 4 gives month-year for Decimali 0 or 1 and year-month for 2; Len 6
                        // gives Fixed and Len 8 gives G. Specie 4 gives DFixed for Len 6 and Full
                        // for Len 8, and Specie 5 gives Month. Any other combination leaves
                        // ObjDateFormat as the previous field set it, since the text box is
                        // reused.
                        if (this._inputField.IsNumData())
                        {
                            this._inputObject.RightToLeft = RightToLeft.No;
                            ((VALLAREXTextBox)this._inputObject).ObjFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.Format.FormatNumData;
                            switch (this._inputField.Specie)
                            {
                                case 3:
                                    if (this._inputField.Len == 4)
                                    {
                                        if (this._inputField.Decimali == 0)
                                        {
                                            ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateMonthYear;
                                        }
                                        else if (this._inputField.Decimali == 1)
                                        {
                                            ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateMonthYear;
                                        }
                                        else if (this._inputField.Decimali == 2)
                                        {
                                            ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateYearMonth;
                                        }
                                    }
                                    else if (this._inputField.Len == 6)
                                    {
                                        ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateFixed;
                                    }
                                    else if (this._inputField.Len == 8)
                                    {
                                        ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateG;
                                    }
                                    break;
                                case 4:

                                    if (this._inputField.Len == 6)
                                    {
                                        if (this._inputField.Decimali == 0)
                                        {
                                            ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateDFixed;
                                        }
                                        else ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateDFixed;
                                    }
                                    else if (this._inputField.Len == 8)
                                    {
                                        ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateFull;
                                    }
                                    break;
                                case 5:
                                    ((VALLAREXTextBox)this._inputObject).ObjDateFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.FormatDateMonth;
                                    break;
                            }
                        }
                        else
                        {
                            ((VALLAREXTextBox)this._inputObject).ObjFormat = VALLAREX.Windows.Forms.VALLAREXTextBox.Format.FormatNumber;
                            ((VALLAREXTextBox)this._inputObject).IntegerDigit = this._inputField.Len - this._inputField.Decimali;
                            ((VALLAREXTextBox)this._inputObject).DecimalDigit = this._inputField.Decimali;
                            ((VALLAREXTextBox)this._inputObject).SuppressLeadingZero = true;
                            ((VALLAREXTextBox)this._inputObject).SuppressTrailingZero = false;
                            this._inputObject.RightToLeft = RightToLeft.No;
                            ((VALLAREXTextBox)this._inputObject).TextAlign = HorizontalAlignment.Right;
                            // The sign is displayed on the right or left as the field says; fields
                            // without a visible sign hide it.
                            if (this._inputField.IsSegnoVisibile())
                            {
                                ((VALLAREXTextBox)this._inputObject).Sign = VALLAREXTextBox.SignType.VisibleSign;
                                if (this._inputField.IsSegnoDestra())
                                {
                                    ((VALLAREXTextBox)this._inputObject).SignLeft = false;
                                }
                                else
                                {
                                    ((VALLAREXTextBox)this._inputObject).SignLeft = true;
                                }
                            }
                            else
                            {
                                ((VALLAREXTextBox)this._inputObject).Sign = VALLAREXTextBox.SignType.InVisibleSign;
                            }

                            if (this._inputField.IsNumPunti())
                            {
                                ((VALLAREXTextBox)this._inputObject).ThousandSeparator = true;
                            }
                            else
                            {
                                ((VALLAREXTextBox)this._inputObject).ThousandSeparator = false;
                            }
                            // Fields flagged IsNumCarattere keep their leading zeros, undoing the
                            // suppression set a few lines above.
                            if (this._inputField.IsNumCarattere())
                            {
                                ((VALLAREXTextBox)this._inputObject).SuppressLeadingZero = false;
                            }
                        }
                    }
                    break;
            }
		}
				
		/// <summary>
		/// Writes the calendar's date back as digits without separators: day, month and two-digit
		/// year for DFixed, or day, month and four-digit year for Full. The input control must be a
		/// VALLAREXTextBox, since it is cast unconditionally.
		/// </summary>
		protected void _calendarAssistantObject_DateChanged(object sender, EventArgs e)
		{
			if(((VALLAREX.Windows.Forms.VALLAREXTextBox)_inputObject).ObjDateFormat == VALLAREXTextBox.DateFormat.FormatDateDFixed)
			{
				((VALLAREXTextBox)this._inputObject).Text = _calendarAssistantObject.Value.ToString("dd") + _calendarAssistantObject.Value.ToString("MM") + _calendarAssistantObject.Value.ToString("yy");
			}
			if(((VALLAREX.Windows.Forms.VALLAREXTextBox)_inputObject).ObjDateFormat == VALLAREXTextBox.DateFormat.FormatDateFull)
			{
				((VALLAREXTextBox)this._inputObject).Text = _calendarAssistantObject.Value.ToString("dd") + _calendarAssistantObject.Value.ToString("MM") + _calendarAssistantObject.Value.ToString("yyyy");
			}
		}

		/// <summary>
		/// Any text that DateTime.Parse rejects, including an empty field, starts the calendar on
		/// the current date instead.
		/// </summary>
		protected void InitializeCalendarObjectValue(String pInputValue)
		{
			try
			{
				_calendarAssistantObject.Value = DateTime.Parse(pInputValue);
			}
			catch
			{
				_calendarAssistantObject.Value = DateTime.Now;
			}
		}

		/// <summary>
		/// The calendar button appears only for visible date fields with Specie 4 and Len 6 or 8,
		/// the two formats that _calendarAssistantObject_DateChanged can write back. It sits after
		/// the field-help button when that is visible, otherwise right after the control, plus 2
		/// pixels under ChromeLike. Example: a control height of 20 gives a width of 10; a stored
		/// assistant height of 24 gives 24 / 2 - 2 = 10.
		/// </summary>
		protected void InitializeCalendarObjectProperties(bool pVisibleField)
		{
			this._calendarAssistantObjectVisible = false;
			if(pVisibleField)
				if(_inputField.IsNumData()) 
					if(_inputField.Specie == 4)
			{
				if(_inputField.Len == 6 || _inputField.Len == 8)
				{
					InitializeCalendarObjectValue(this._inputObject.Text);
					this._calendarAssistantObjectVisible = true;
					this._calendarAssistantObject.BackColor = _inputObject.Parent.BackColor;
					if(_assistantObjectTop > 0)
					{
						_calendarAssistantObject.Top = _assistantObjectTop;
					}
					else
					{
						_calendarAssistantObject.Top = this._inputObject.Top;
					}
					if(_assistantObjectHeight > 0)
					{
						_calendarAssistantObject.Height = _assistantObjectHeight;
						_calendarAssistantObject.Width = _assistantObjectHeight / 2 - 2;
					}
					else
					{
						_calendarAssistantObject.Height = this._inputObject.Height;
						_calendarAssistantObject.Width = this._inputObject.Height / 2;
					}
					if(_fieldAssistantObjectVisible)
					{
						_calendarAssistantObject.Left = _fieldAssistantObject.Left + _fieldAssistantObject.Width;
					}
					else
					if(SIOParameter.ChromeLike)
					{
						_calendarAssistantObject.Left = this._inputObject.Left + this._inputObject.Width + 2;
					}
					else
					{
						_calendarAssistantObject.Left = this._inputObject.Left + this._inputObject.Width;
					}
				}
			}
		}
		protected void InitializeSelectionObjectProperties(bool pVisibleField)
		{
			this._selectionAssistantObjectVisible = false;
			// The flag is reset first, so a field without values, or a hidden field, never keeps
			// the list from the previous field.
			if(pVisibleField)
			{
				if(_comboValues != null && _comboValues.Count > 0)
				{
					_selectionAssistantObject.Height = _inputObject.Height;
					_selectionAssistantObject.Width = _inputObject.Height / 2;
					_selectionAssistantObject.Top = this._inputObject.Top;
					_selectionAssistantObject.DataSource = _comboValues;
					_selectionAssistantObject.DisplayMember = "DisplayStr";
					_selectionAssistantObject.ValueMember = "ValueStr";
					_selectionAssistantObjectVisible = true;
					this._selectionAssistantObject.BackColor = _inputObject.Parent.BackColor;

					// Calcola la dimensione del popup in base al numero di elementi ed al contenuto
					Graphics gra = _selectionAssistantObject.CreateGraphics();
					SizeF strSize;
					Font font = _selectionAssistantObject.DropDownListFont;
					int maxWidth = 0;
					string itemStr = "";
					for(int incCombo = 0; incCombo < _comboValues.Count; incCombo++)
					{
						itemStr = ((SIOListObject)_comboValues[incCombo]).DisplayStr;
						strSize = gra.MeasureString(itemStr,font);
						maxWidth = (int)Math.Max(maxWidth,strSize.Width);
					}

					float i = _selectionAssistantObject.Font.SizeInPoints;
					_selectionAssistantObject.FormWidth = maxWidth;
					_selectionAssistantObject.Font.GetHeight();
					int itemHeight = _selectionAssistantObject.Font.Height;
					_selectionAssistantObject.FormHeight = _comboValues.Count * itemHeight;
					
				}
				else
				{
					_selectionAssistantObjectVisible = false;
				}
				// Left follows the calculator, calendar or help button, whichever visible one
				// comes first in that order. This is why StartInput computes those flags before
				// this method. Left is set even when the list is empty and the button stays
				// hidden.
				if(_calcAssistantObjectVisible)
				{
					this._selectionAssistantObject.Left = this._calcAssistantObject.Left + this._calcAssistantObject.Width;
				}
				else
				if(_calendarAssistantObjectVisible)
				{
					_selectionAssistantObject.Left = _calendarAssistantObject.Left + _calendarAssistantObject.Width;
				}
				else
				if(_fieldAssistantObjectVisible)
				{
					_selectionAssistantObject.Left = _fieldAssistantObject.Left + _fieldAssistantObject.Width;
				}
				else
				if(SIOParameter.ChromeLike)
				{
						_selectionAssistantObject.Left = this._inputObject.Left + this._inputObject.Width + 2;
				}
				else
				{
					_selectionAssistantObject.Left = this._inputObject.Left + this._inputObject.Width;
				}
			}
		}
		/// <summary>
		/// The field-help button is shown only for a visible field whose TabF enables F2 (virtual
		/// key 113). It is the first button after the control, 2 pixels further right under
		/// ChromeLike.
		/// </summary>
		protected void InitializeFieldAssistantObjectProperties(bool pVisibleField)
		{
			this._fieldAssistantObjectVisible = false;
			if(pVisibleField 
				&& _inputField.TabF[SIOMainToolbar.FindKeyDescriptor(113, false, false, false)._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0))
			{
				if(_assistantObjectTop > 0)
				{
					_fieldAssistantObject.Top = _assistantObjectTop;
				}
				else
				{
				_fieldAssistantObject.Top = this._inputObject.Top;
				}
				if(_assistantObjectHeight > 0)
				{
					_fieldAssistantObject.Height = _assistantObjectHeight;
					_fieldAssistantObject.Width = _assistantObjectHeight / 2 - 2;
				}
				else
				{
					_fieldAssistantObject.Height = this._inputObject.Height;
					_fieldAssistantObject.Width = this._inputObject.Height / 2;
				}
				if(SIOParameter.ChromeLike)
				{
					_fieldAssistantObject.Left = this._inputObject.Left + this._inputObject.Width + 2;
				}
				else
				{
					_fieldAssistantObject.Left = this._inputObject.Left + this._inputObject.Width;
				}
                
				this._fieldAssistantObjectVisible = true;
				this._fieldAssistantObject.BackColor = _inputObject.Parent.BackColor;
				_fieldAssistantObject.BringToFront();
			}
		}
		
		/// <summary>
		/// The rich-lookup button is shown for a visible field whose TabF enables F9 (virtual key
		/// 120). It is the last in the chain, so it is placed after the selection, calculator,
		/// calendar or help button, whichever visible one comes first in that order.
		/// </summary>
		protected void InitializeRichAssistantObjectProperties(bool pVisibleField)
		{
			this._richAssistantObjectVisible = false;
			if(pVisibleField 
				&& _inputField.TabF[SIOMainToolbar.FindKeyDescriptor(120, false, false, false)._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0))
			{
				if(_assistantObjectTop > 0)
				{
					_richAssistantObject.Top = _assistantObjectTop;
				}
				else
				{
					_richAssistantObject.Top = this._inputObject.Top;
				}
				if(_assistantObjectHeight > 0)
				{
					_richAssistantObject.Height = _assistantObjectHeight;
					_richAssistantObject.Width = _assistantObjectHeight / 2 - 2;
				}
				else
				{
					_richAssistantObject.Height = this._inputObject.Height;
					_richAssistantObject.Width = this._inputObject.Height / 2;
				}
				if(_selectionAssistantObjectVisible)
				{
					_richAssistantObject.Left = _selectionAssistantObject.Left + _selectionAssistantObject.Width;
				}
				else
				if(_calcAssistantObjectVisible)
				{
					_richAssistantObject.Left = this._calcAssistantObject.Left + this._calcAssistantObject.Width;
				}
				else
				if(_calendarAssistantObjectVisible)
				{
					_richAssistantObject.Left = _calendarAssistantObject.Left + _calendarAssistantObject.Width;
				}
				else
				if(_fieldAssistantObjectVisible)
				{
					_richAssistantObject.Left = _fieldAssistantObject.Left + _fieldAssistantObject.Width;
				}
				else
				if(SIOParameter.ChromeLike)
				{
					_richAssistantObject.Left = this._inputObject.Left + this._inputObject.Width + 2;
				}
				else
				{
					_richAssistantObject.Left = this._inputObject.Left + this._inputObject.Width;
				}
                
				this._richAssistantObjectVisible = true;
				this._richAssistantObject.BackColor = _inputObject.Parent.BackColor;
				_richAssistantObject.BringToFront();
			}
		}

		/// <summary>
		/// The calculator button is shown for a visible field whose TabF enables F6 (virtual key
		/// 117). It follows the calendar or help button, so those flags must be computed before
		/// this method runs.
		/// </summary>
		protected void InitializeCalcAssistantObjectProperties(bool pVisibleField)
		{
			this._calcAssistantObjectVisible = false;
			if(pVisibleField 
				&& _inputField.TabF[SIOMainToolbar.FindKeyDescriptor(117, false, false, false)._sioIndex - 1] != SIOMainToolbar.GetSIOKeyActionCode(0))
			{
				
				if(_calendarAssistantObjectVisible)
				{
					_calcAssistantObject.Left = _calendarAssistantObject.Left + _calendarAssistantObject.Width;
				}
				else
				if(_fieldAssistantObjectVisible)
				{
					_calcAssistantObject.Left = _fieldAssistantObject.Left + _fieldAssistantObject.Width;
				}
				else
				if(SIOParameter.ChromeLike)
				{
					this._calcAssistantObject.Left = this._inputObject.Left + this._inputObject.Width + 2;
				}
				else
				{
					this._calcAssistantObject.Left = this._inputObject.Left + this._inputObject.Width;
				}
				if(_assistantObjectTop > 0)
				{
					_calcAssistantObject.Top = _assistantObjectTop;
				}
				else
				{
					_calcAssistantObject.Top = this._inputObject.Top;
				}
				if(_assistantObjectHeight > 0)
				{
					_calcAssistantObject.Height = _assistantObjectHeight;
					_calcAssistantObject.Width = _assistantObjectHeight / 2 - 2;
				}
				else
				{
					_calcAssistantObject.Height = this._inputObject.Height;
					_calcAssistantObject.Width = this._inputObject.Height / 2;
				}
                
				this._calcAssistantObjectVisible = true;
				this._calcAssistantObject.BackColor = this._inputObject.Parent.BackColor;
				_calcAssistantObject.BringToFront();
			}
		}

		/// <summary>
		/// The base signature carries no cursor code; -1 means no cursor positioning.
		/// </summary>
		public override SIOKeyDescriptor StartInput(ref string pInputValue, bool pInputAccPoCor, bool pVisibleField)
		{
			return StartInput(ref pInputValue, pInputAccPoCor, pVisibleField, -1);
		}

		/// <summary>
		/// Runs a full input. It picks and positions the control, formats it, sets up the
		/// assistants and the starting value, and applies the cursor code. It then replays queued
		/// keystrokes, returning early if one of them ends the input, and otherwise continues with
		/// base.StartInput. pInputValue is updated with the typed text when the replay ends the
		/// input with a changed value.
		/// </summary>
		public SIOKeyDescriptor StartInput(ref string pInputValue, bool pInputAccPoCor, bool pVisibleField,
                                           int pSioKeyCode)
		{
		    int posCur;
		    // Control by NuoveFunz: "1" checkbox, "4" list box, "3" combo, "6" the grid itself
		    // when read-only or a grid text box otherwise, "9" the DataGridView cell editor, "8"
		    // button. "2" and "5" keep the current control, and anything else uses the text box.
		    // The choice is made with the field as it was passed in, before "9" replaces
		    // _inputField.
		    switch (_inputField.NuoveFunz)
		    {
		        case "1":
		            _inputObject = _checkboxObject;
		            break;
		        case "4":
		            _inputObject = _listBoxObject;
		            break;
		        case "3":
		            _inputObject = _comboBoxObject;
		            break;
		        case "6":
		            if (_dataGridObject.ReadOnly)
		                _inputObject = _dataGridObject;
		            else {
		                // The cursor code is dropped for the editable grid text box, so no caret
		                // positioning is applied there.
		                pSioKeyCode = -1;
		                _inputObject = _dataGridTextboxObject;
		            }
		            break;
		        case "9":
		            ((DataGridView) _dataGridViewObject).CurrentCell =
		                ((DataGridView) _dataGridViewObject).Rows[_dataGridViewRow].Cells[_dataGridViewCol];
		            // A cell whose display rectangle has Right 0, or extends past the grid's
		            // width, is not fully on screen, so the grid scrolls horizontally to put that
		            // column first before editing starts.
		            Rectangle cellRect = _dataGridViewObject.GetCellDisplayRectangle(
		                _dataGridViewCol,
		                _dataGridViewRow,
		                false);

		            if (cellRect.Right == 0 || cellRect.Right > ((Control) _dataGridViewObject).Width)
		            {
		                // Vuol dire che la colonna non viene gestito totalmente a video
		                _dataGridViewObject.FirstDisplayedScrollingColumnIndex = _dataGridViewCol;
		            }
                    // Attiva editing textbox direttamente sul controllo della cella selezionata della dataGridView
		            _dataGridViewObject.BeginEdit(true); // valori grid differenti con BeginEdit true e false (gestita DataGridViewCheckbox)
                    // The cell's editing control becomes the input. If it is a TextBox, it also
                    // replaces _textboxObject, so later text-box steps such as value setup and key
                    // replay act on the grid editor.
                    _inputObject = _dataGridViewObject.EditingControl;
                    if(_dataGridViewObject.EditingControl is TextBox)
                        _textboxObject = (VALLAREXTextBox)_dataGridViewObject.EditingControl;
                    // A read-only column yields no editing control; this is reported as an
                    // exception rather than leaving the input without a control.
                    if (_inputObject == null && ((DataGridView)_dataGridViewObject).Columns[_dataGridViewCol].ReadOnly)
                    {
                        throw new Exception("ERRORE COBOL: Accept su colonna ReadOnly");
                    }
		            // Removing each handler before adding it keeps exactly one subscription when
		            // the grid hands back the same editing control for a later cell.
		            _inputObject.KeyPress -= new KeyPressEventHandler(_inputObject_KeyPress);
		            _inputObject.KeyPress += new KeyPressEventHandler(_inputObject_KeyPress);
		            _inputObject.KeyDown -= new KeyEventHandler(_inputObject_KeyDown);
		            _inputObject.KeyDown += new KeyEventHandler(_inputObject_KeyDown);

                    // For grid cells, the field description comes from the grid's field list at
                    // this column, so all later formatting uses the column's field.
                    _inputField =
		                (SispacField) _dataGridViewObject.Fields[_dataGridViewCol];
		            break;
		        case "8":
		            _inputObject = _buttonObject;
		            break;
		        case "5":
		        case "2":
		            break;
		        default:
                    _inputObject = _textboxObject;
		            break;
		    }
			if(_inputObject is VALLAREX.Windows.Forms.VALLAREXTextBox)
			{
                if (_inputField.IsNoInput())
                {
                    ((VALLAREXTextBox) _inputObject).InputDisabled = true;
                }
                else
                {
                    ((VALLAREXTextBox) _inputObject).InputDisabled = false;
                }
			}

            // Only free-standing controls take the stored geometry; list, combo, grids and grid
            // editors keep the place their container gives them.
            if (!(_inputObject is ListBox) &&
                !(_inputObject is ComboBox) &&
                !(_inputObject is DataGrid) &&
                !(_inputObject is VALLAREXDataGridView) && !(_inputObject is DataGridViewVallarexTextBoxEditingControl))
            {
                _inputObject.Width = InputWidth;
                _inputObject.Height = InputHeight;
                _inputObject.Top = InputTop;
                _inputObject.Left = InputLeft;
                if(this is InputXmlManager && _inputObject is TextBox)
                    if (!_inputObject.Parent.Visible)
                        _inputObject.Parent.Visible = true;
            }
			// Setting formats, borders or Multiline can change a TextBox's height, so InputHeight
			// is applied again afterwards.
			InitializeInputObjectProperties(pVisibleField);
			if(_inputObject.Height != InputHeight)
			{
				this._inputObject.Height = InputHeight;
			}
            // Grid cell editors get every assistant hidden by passing false. Otherwise the order
            // of calls matters: help, calendar, calculator, selection, then rich, because each
            // uses the flags set before it.
            if (_inputObject is DataGridViewVallarexTextBoxEditingControl)
            {
                // Inizializza solo oggetti di input nuove funz non ammessi sulla griglia
                InitializeFieldAssistantObjectProperties(false);
                InitializeCalcAssistantObjectProperties(false);
                InitializeCalendarObjectProperties(false);
                InitializeSelectionObjectProperties(false);
                InitializeRichAssistantObjectProperties(false);
            }
            else
            {
                InitializeFieldAssistantObjectProperties(pVisibleField);
                InitializeCalendarObjectProperties(pVisibleField);
                InitializeCalcAssistantObjectProperties(pVisibleField);
                InitializeSelectionObjectProperties(pVisibleField);
                InitializeRichAssistantObjectProperties(pVisibleField);
            }
			InputVisible = true;
            // In optimized mode, spaces are stripped from numeric values before display, so " 12
            // 345" becomes "12345".
            if (SIOParameter.SoldeBexLight && _inputField.IsNum())
                pInputValue = pInputValue.Replace(" ", "");
			InputFocus();
			InitializeInputObjectValue(pInputValue);


            // A cursor code starting with '1' carries the caret column in its third and fourth
            // digits, so it needs at least four digits or Substring throws. Example: 10305 gives
            // column 30, so SelectionStart 29 and the rest selected. A column of 0 or 99 means the
            // end: with 7 characters, posCur becomes 8 and then 7, selecting nothing.
            if (pSioKeyCode > 0)
            {
                string tempCode = pSioKeyCode.ToString();
                if (tempCode.StartsWith("1"))
                {
                    // Posizionamento cursore
                    posCur = Convert.ToInt32(tempCode.Substring(2, 2));
                    int inputLength = _textboxObject.Text.Length;
                    string testoCampo = _textboxObject.Text;
                    int cursPosition = -1;
                    if (posCur == 0 || posCur == 99)
                    {
                        cursPosition = inputLength;
                    }
                    if (cursPosition >= 0) posCur = cursPosition + 1;

                    posCur--;

                    _textboxObject.SelectionStart = posCur;
                    int testoSelezionato = (_textboxObject.Text.Length) - posCur;
                    if (testoSelezionato < 0) testoSelezionato = 0;
                    _textboxObject.SelectionLength = testoSelezionato;
                }
            }
		    // With a selection list, an empty value shows the first item's value. Otherwise the
		    // first item whose ValueStr equals the value, ignoring trailing white space, is
		    // selected and shown. The pending events are processed before the drop-down opens.
		    if (this._selectionAssistantObjectVisible)
			{
				if(pInputValue.Equals(""))
				{
					this._textboxObject.Text = ((SIOListObject)_comboValues[0]).ValueStr;
				}
				else
				{
					for(int incCombo = 0; incCombo < _comboValues.Count; incCombo++)
					{
						String comboValue = ((SIOListObject)_comboValues[incCombo]).ValueStr; 
						if(comboValue.TrimEnd(new char[]{}).Equals(pInputValue.TrimEnd(new char[]{})))
						{
							_selectionAssistantObject.SelectedIndex = incCombo;
							this._textboxObject.Text = comboValue;
							break;
						}
					}
				}
				Application.DoEvents();
				this._selectionAssistantObject.DropDownVisible = true;
			}
			// Replays queued keys as KeyDown/KeyPress pairs taken from index 0 of both buffers. It
			// relies on both buffers having the same length, since the KeyPress buffer is read
			// without a count check. _inputStopped is cleared each round so the handlers act on
			// the keys instead of queueing them again.
			SIOKeyDescriptor returnKey = null;
			bool stopKeyReached = false;
			string typedValuesClearInput2Num = "";
		    KeyEventArgs lastDown = null;
			while(_keyboardBufferKeyDown.Count > 0 && !stopKeyReached)
			{
				_inputStopped = false;
				_inputAccPoCor = pInputAccPoCor;
				
				if(_keyboardBufferKeyDown[0] == null)
				{
					_keyboardBufferKeyDown.RemoveAt(0);
					lastDown = null;
				}
				else
				{
					// Verifico se il tasto premuto determina la chiusura della sospensiva
					// in mancanza della terminazione lo stesso viene passato al campo
					returnKey = SIOMainToolbar.FindKeyDescriptor((int)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode, false, false, false);
					if(returnKey != null && ISKeyStopping(returnKey))						
					{
						stopKeyReached = true;
					}
					this._inputObject_KeyDown(_textboxObject, (KeyEventArgs)_keyboardBufferKeyDown[0]);

                    // In framework "8886", the typed text is rebuilt from KeyDown values, with
                    // numpad digits mapped to '0'-'9' and the numpad decimal key mapped to ','. In
                    // every other framework the KeyPress branch below rebuilds it instead.
                    if (SIOParameter.Framework.Equals("8886"))
                    {
                        if (Char.IsLetterOrDigit((Char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue)
                            || Char.IsSymbol((Char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue)
                            || ((Char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue == '.')
                            || ((Char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue == ',')
                            || ((Char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue == '+')
                            || ((Char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue == '-')
                            || ((Char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue == '/')
                            )
                        {
                            if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad0)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "0";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad1)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "1";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad2)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "2";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad3)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "3";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad4)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "4";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad5)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "5";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad6)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "6";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad7)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "7";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad8)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "8";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.NumPad9)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + "9";
                            }
                            else if (((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyCode == Keys.Decimal)
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num + ",";
                            }
                            else
                            {
                                typedValuesClearInput2Num = typedValuesClearInput2Num +
                                                            (char)((KeyEventArgs)_keyboardBufferKeyDown[0]).KeyValue;
                            }
                            
                            // Without a cursor code, the accumulated text replaces the box
                            // content, with '.' turned into ',' for numeric fields. Example: 1, 2,
                            // '.', 5 shows "12,5". Buffering is switched on before the text is
                            // written.
                            if (pSioKeyCode.ToString().StartsWith("1") == false)
                            {
                                try
                                {
                                    if (_inputField.IsNum())
                                        typedValuesClearInput2Num = typedValuesClearInput2Num.Replace('.', ',');

                                    _textboxObject.Buffering = true;
                                    this._textboxObject.Text = typedValuesClearInput2Num;
                                    _textboxObject.SelectionStart += typedValuesClearInput2Num.Length;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else if (returnKey != null)
                    {
                        // Outside framework "8886", a queued Delete (46) or Backspace (8) that
                        // maps to a descriptor empties the box and puts the caret at the start.
                        if (returnKey._winCode == 46 || returnKey._winCode == 8)
                        {
                            try
                            {
                                this._textboxObject.Text = string.Empty;
                                this._textboxObject.SelectionStart = 0;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    lastDown = (KeyEventArgs) _keyboardBufferKeyDown[0];
                    _keyboardBufferKeyDown.RemoveAt(0);
                }        
				if(_keyboardBufferKeyPress[0] == null)
				{
					_keyboardBufferKeyPress.RemoveAt(0);
				
				}
				else
				{
					// Verifico se il tasto premuto determina la chiusura della sospensiva
					// in mancanza della terminazione lo stesso viene passato al campo
					returnKey = SIOMainToolbar.FindKeyDescriptor((int)((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar, false, false, false);
					if(returnKey != null && ISKeyStopping(returnKey))						
					{
						stopKeyReached = true;
					}
					this._inputObject_KeyPress(_textboxObject, (KeyPressEventArgs)_keyboardBufferKeyPress[0]);
                    if (!SIOParameter.Framework.Equals("8886"))
                    {
                        if (Char.IsLetterOrDigit(((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar)
                            || Char.IsSymbol(((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar)
                            || (((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar == '.')
                            || (((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar == ',')
                            || (((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar == '+')
                            || (((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar == '-')
                            || (((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar == '/')
                            )
                        {
                            // Specie 1 fields accumulate typed characters in upper case, matching
                            // the upper-case format set in InitializeInputObjectProperties.
                            String KeyChar
                                =
                                ((KeyPressEventArgs)_keyboardBufferKeyPress[0]).KeyChar.
                                    ToString();
                            if (_inputField.Specie == 1)
                                KeyChar = KeyChar.ToUpper();


                            typedValuesClearInput2Num = typedValuesClearInput2Num + KeyChar;

                            if (pSioKeyCode.ToString().StartsWith("1") == false)
                            {
                                try
                                {
                                    if (_inputField.IsNum())
                                        typedValuesClearInput2Num = typedValuesClearInput2Num.Replace('.', ',');

                                    _textboxObject.Buffering = true;
                                    this._textboxObject.Text = typedValuesClearInput2Num;
                                    _textboxObject.SelectionStart += typedValuesClearInput2Num.Length;
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // An auto-close field whose rebuilt text reaches VideoFieldSize ends
                            // the replay as if Enter had been pressed.
                            if (this._inputField.Chiusura == 1)
                            {
                                if (this._textboxObject.Text.Length == this._inputField.VideoFieldSize())
                                {
                                    returnKey = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
                                    stopKeyReached = true;
                                }
                            }
                        }
                    }
					// Rimuove evento dal buffer di input
					_keyboardBufferKeyPress.RemoveAt(0);
				}
                // A KeyUp is raised by hand for the last replayed KeyDown, since queued keys never
                // produce a real one.
                if (lastDown != null)
                {
                    _textboxObject.VALLAREXTextBox_KeyUp(_textboxObject, lastDown);
                }
                // Date fields filled during replay get the caret moved to the end of the text.
                if(_textboxObject.IsDate()) // Se la data viene impostata nelle fasi iniziali, viene forzato il cursore alla fine del testo
                    _textboxObject.SelectionStart = _textboxObject.Text.Length;
				
				// When a replayed key ends the input, the text is compared with the starting
				// value. Unchanged text returns the recorded descriptor at once. Changed text is
				// passed back through pInputValue; if the key still stops it returns, otherwise
				// buffering is switched off and base.StartInput continues the input.
				if(stopKeyReached)
				{
					if(pInputValue == null)
					{
						pInputValue = "";
					}
                    _inputStopped = true;
                    if (_inputObject.Text.Equals(pInputValue))
                    {
                        return _inputKeyDescriptor;
                    }else
                    {
                        pInputValue = _inputObject.Text;
                        if (returnKey != null && ISKeyStopping(returnKey))
                        {
                            return _inputKeyDescriptor;
                        }else
                        {
                            _textboxObject.Buffering = false;
                            return base.StartInput(ref pInputValue, pInputAccPoCor, pVisibleField);
                        }
                    }
					

				}
			}
            // Buffering is switched off and single-line mode is restored for non-annotation boxes
            // before the base input runs.
            _textboxObject.Buffering = false;

            if (_inputObject is VALLAREXTextBox && !((VALLAREXTextBox)_inputObject).IsCampoAnnotazione)
                ((VALLAREXTextBox)_inputObject).Multiline = false;
            
            SIOKeyDescriptor ret = base.StartInput(ref pInputValue, pInputAccPoCor, pVisibleField);
            if (_inputObject is DataGridViewVallarexTextBoxEditingControl && _inputKeyDescriptor._sioCode == 408)
                            {
                                // Sollevare evento Shift Tab così da permettere proseguimento su richiamante
                                pSioKeyCode = _inputKeyDescriptor._sioCode;
                            }
            // For XML layouts, a one-pixel frame is painted just outside the text box or combo in
            // the parent's background color.
            if(this is InputXmlManager)
            {
                
                if (_inputObject is TextBox || _inputObject is ComboBox)
                {
                    if (_inputObject.Parent != null)
                    {

                        System.Drawing.Graphics graphicsobj;
                        graphicsobj = _inputObject.Parent.CreateGraphics();
                        System.Drawing.Pen myPen = new System.Drawing.Pen(_inputObject.Parent.BackColor);
                        graphicsobj.DrawLine(myPen, new Point(_inputObject.Left - 1, _inputObject.Top - 1),
                                             new Point(_inputObject.Right, _inputObject.Top - 1));
                        graphicsobj.DrawLine(myPen, new Point(_inputObject.Left - 1, _inputObject.Top - 1),
                                             new Point(_inputObject.Left - 1, _inputObject.Bottom));
                        graphicsobj.DrawLine(myPen, new Point(_inputObject.Left - 1, _inputObject.Bottom),
                                             new Point(_inputObject.Right, _inputObject.Bottom));
                        graphicsobj.DrawLine(myPen, new Point(_inputObject.Right, _inputObject.Top - 1),
                                             new Point(_inputObject.Right, _inputObject.Bottom));
                    }
                }
            }

		    return ret;
		}

		/// <summary>
		/// Copies the result into _inputValue: checkboxes give "S" or "N", type "2" leaves it
		/// untouched, and all others take the control's text. It then hides every assistant and
		/// calls the base StopInput. With no current field it does nothing, not even the base call.
		/// </summary>
		public override void StopInput()
		{
            if(_inputField != null)
            {
                switch (_inputField.NuoveFunz)
                {
                    case "2":
                        break;
                    case "1":
                        if (_checkboxObject.Checked)
                        {
                            _inputValue = "S";
                        }
                        else
                        {
                            _inputValue = "N";
                        }
                        break;
                    default:
                        _inputValue = _inputObject.Text;
                        break;
                }

                _selectionAssistantObject.Visible = false;
                _calendarAssistantObject.Visible = false;
                _fieldAssistantObject.Visible = false;
                _calcAssistantObject.Visible = false;
                _richAssistantObject.Visible = false;
                base.StopInput();
            }
		}

		/// <summary>
		/// Stores and applies the requested geometry. If the control stays shorter than asked, it
		/// is centered: a height of 30 with an actual height of 20 moves it down by 5, and the
		/// assistants keep the full top and height. Otherwise a single-line text box becomes
		/// multi-line so it can take that height.
		/// </summary>
		public void LocateInputObject(int pTop, int pLeft, int pHeight, int pWidth)
		{
			_inputTop = pTop;
			_inputLeft = pLeft;
			_inputHeight = pHeight;
			_inputWidth = pWidth;
			_inputObject.Top = pTop;
			_inputObject.Left = pLeft;
			_inputObject.Height = pHeight;
			if(_inputObject.Height < pHeight)
			{
				_inputObject.Top += ((pHeight - _inputObject.Height) / 2);
				_inputTop = _inputObject.Top;
				_assistantObjectTop = pTop;
				_assistantObjectHeight = pHeight;
			}
			else if(_inputObject is TextBox && !((TextBox)_inputObject).Multiline)
			    ((TextBox) _inputObject).Multiline = true;

		    // A zero width marks a hidden field and is kept, so the assistant chain starts right
		    // at pLeft.
		    if (_inputObject.Width != 0)
				_inputObject.Width = pWidth;
			
			// Visible assistants are laid out left to right in the order help, calendar,
			// selection, calculator, rich, each pHeight / 2 wide. Example: pLeft 100, width 80,
			// ChromeLike, height 20, with help and calculator visible, puts help at 182 and the
			// calculator at 192.
			int left = pLeft + _inputObject.Width;
			if(SIOParameter.ChromeLike)
			{
				left += 2;
			}
			if(_fieldAssistantObjectVisible)
			{
				this._fieldAssistantObject.Top = pTop;
				this._fieldAssistantObject.Left = left;
				this._fieldAssistantObject.Height = pHeight;
				this._fieldAssistantObject.Width = pHeight / 2;
				left += _fieldAssistantObject.Width;
			}
			
			if(_calendarAssistantObjectVisible)
			{
				this._calendarAssistantObject.Top = pTop;
				this._calendarAssistantObject.Left = left;
				this._calendarAssistantObject.Height = pHeight;
				this._calendarAssistantObject.Width = pHeight / 2;
				left += _calendarAssistantObject.Width;
			}
			if(_selectionAssistantObjectVisible)
			{
				_selectionAssistantObject.Top = pTop;
				_selectionAssistantObject.Left = left;
				_selectionAssistantObject.Height = pHeight;
				_selectionAssistantObject.Width = pHeight / 2;
				left += _selectionAssistantObject.Width;
			}
			if(_calcAssistantObjectVisible)
			{
				this._calcAssistantObject.Top = pTop;
				this._calcAssistantObject.Left = left;
				this._calcAssistantObject.Height = pHeight;
				this._calcAssistantObject.Width = pHeight / 2;
				left += _calcAssistantObject.Width;
			}
			if(_richAssistantObjectVisible)
			{
				this._richAssistantObject.Top = pTop;
				this._richAssistantObject.Left = left;
				this._richAssistantObject.Height = pHeight;
				this._richAssistantObject.Width = pHeight / 2;
				left += _richAssistantObject.Width;
			}
		}

		/// <summary>
		/// Setting the property shows each assistant only when its flag is also set. The
		/// rich-lookup button also needs SIOParameter.ArricchimentoAnagrafico. Hiding sets the
		/// input width to 0 before the base setter runs.
		/// </summary>
		public override bool InputVisible
		{
			get
			{
				return base.InputVisible;
			}
			set
			{
				_fieldAssistantObject.Visible	    = value && _fieldAssistantObjectVisible;
				_calcAssistantObject.Visible	    = value && _calcAssistantObjectVisible;
				_calendarAssistantObject.Visible    = value && _calendarAssistantObjectVisible;
				_selectionAssistantObject.Visible   = value && _selectionAssistantObjectVisible;
				_richAssistantObject.Visible        = value && _richAssistantObjectVisible && SIOParameter.ArricchimentoAnagrafico;
				if(!value)
				{
					this._inputObject.Width = 0;
				}
				base.InputVisible = value;
			}
		}

        /// <summary>
        /// Only TextBox-based controls take the text; for any other control the call does nothing.
        /// </summary>
        public void SetInputObjectText(String pInputObjectText)
        {
            if (_inputObject is TextBox)
                ((TextBox) _inputObject).Text = pInputObjectText;
        }
        #endregion
        #region Metodi eventi
        
		/// <summary>
		/// Each button click behaves like its function key. The input stops only if ISKeyStopping
		/// accepts that key for the field, which also records it as the ending key.
		/// </summary>
		protected void _fieldAssistantObject_Click(object sender, EventArgs e)
		{
			if(ISKeyStopping(SIOMainToolbar.FindKeyDescriptor(113, false, false, false)))
			{
				StopInput();
			}
		}

		protected void RichAssistantObject_Click(object sender, EventArgs e)
		{
			if(ISKeyStopping(SIOMainToolbar.FindKeyDescriptor(120, false, false, false)))
			{
				StopInput();
			}
		}

		protected void _calcAssistantObject_Click(object sender, EventArgs e)
		{
			if(ISKeyStopping(SIOMainToolbar.FindKeyDescriptor(117, false, false, false)))
			{
				StopInput();
			}
		}

		/// <summary>
		/// Re-running the placement with true before the calendar opens updates its starting date
		/// from the current text.
		/// </summary>
		protected void _calendarAssistantObject_Activated(object sender, EventArgs e)
		{
			this.InitializeCalendarObjectProperties(true);
		}
		/// <summary>
		/// A double-click stops the input first and then records the Enter descriptor as the ending
		/// key.
		/// </summary>
		protected void _inputObject_DoubleClick(object sender, EventArgs e)
		{
			StopInput();
			_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
		}

		/// <summary>
		/// Picking an item writes SelectedItem.ToString() to the control, records Enter as the
		/// ending key and stops the input.
		/// </summary>
		protected void _selectionAssistantObject_ItemSelected(object sender, EventArgs e)
		{
			((VALLAREXTextBox)this._inputObject).Text = _selectionAssistantObject.SelectedItem.ToString();
			_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
			StopInput();
		}
		
		protected void _selectionAssistantObject_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Escape in the list ends the whole input with the Escape descriptor, whatever TabF
			// holds.
			char keyChar = e.KeyChar;
			if(keyChar == 27 )
			{
				_inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(27, false, false, false);
				StopInput();
				return;
			}
			// Letters, digits and symbols extend the search prefix. Example: with a field size of
			// 3, "AB" plus "C" gives "ABC", and a further "D" gives "ABD". The first ValueStr
			// starting with the prefix is selected, and the text box shows the prefix itself
			// rather than the full value.
			if(Char.IsLetterOrDigit(keyChar)
				|| Char.IsSymbol(keyChar))
			{
				int maxLen = _inputField.VideoFieldSize();
				if(_typedValue.Length == maxLen)
				{
					// Elimina l'ultimo carattere dato che lo ha sostituito
					_typedValue = _typedValue.Substring(0, maxLen - 1);
				}
				_typedValue += keyChar;
				for(int incCombo = 0; incCombo < _comboValues.Count; incCombo++)
				{
					String comboValue = ((SIOListObject)_comboValues[incCombo]).ValueStr;
					if(comboValue.StartsWith(_typedValue))
					{
						_selectionAssistantObject.SelectedIndex = incCombo;
						this._textboxObject.Text = _typedValue;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors list navigation in the text box by showing the neighbouring item's ValueStr: Up
		/// shows the item before the selected one, Down the item after. Page Up or Home shows the
		/// first item, Page Down or End the last. SelectedIndex is not changed here, and Up on the
		/// first item or Down on the last does nothing.
		/// </summary>
		protected void _selectionAssistantObject_KeyDown(object sender, KeyEventArgs e)
		{
			
			int index = _selectionAssistantObject.SelectedIndex;
			if(e.KeyCode == Keys.Up && index > 0)
			{
				this._textboxObject.Text = ((SIOListObject)_comboValues[index - 1]).ValueStr;
			}
			else
				if(e.KeyCode == Keys.Down && index < _comboValues.Count - 1)
			{
				this._textboxObject.Text = ((SIOListObject)_comboValues[index + 1]).ValueStr;
			}
			else
				if(e.KeyCode == Keys.Prior || e.KeyCode == Keys.Home)
			{
				this._textboxObject.Text = ((SIOListObject)_comboValues[0]).ValueStr;
			}
			else
				if(e.KeyCode == Keys.Next || e.KeyCode == Keys.End)
			{
				this._textboxObject.Text = ((SIOListObject)_comboValues[_comboValues.Count - 1]).ValueStr;
			}
			
		}



        #endregion
        #region Metodi di uso generale

        public bool ISKeyConfirmTODELETE(SIOKeyDescriptor pKeyDescriptor)
        {
			// Any non-null descriptor returns true before the later tests are reached.
			if(pKeyDescriptor != null)
			{
				return true;
			}
			if(pKeyDescriptor._winCode == 9 && pKeyDescriptor._reqShift == false)
			{
				return true;
			}
			if(pKeyDescriptor._winCode == 118 && pKeyDescriptor._reqShift == true)
			{
				MessageBox.Show("Guida operativa non disponibile", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return false;
        }

        /// <summary>
        /// True only for virtual key 27 (Escape). The descriptor must not be null, since its
        /// _winCode is read straight away.
        /// </summary>
        public bool ISKeyCancel(SIOKeyDescriptor pKeyDescriptor)
        {
            bool isCancel = false;
            int winCode = pKeyDescriptor._winCode;

            switch (winCode)
            {
                case 27: //ESCAPE
                    isCancel = true;
                    break;
                default:
                    isCancel = false;
                    break;
            }
            return isCancel;
        }

        /// <summary>
        /// Arrow keys (37 to 40) always count as scrolling; Tab (9) counts only when the descriptor
        /// requires Shift.
        /// </summary>
        public bool ISKeyScroll(SIOKeyDescriptor pKeyDescriptor)
        {
            bool isScroll = false;
            int winCode = pKeyDescriptor._winCode;

            switch (winCode)
            {
                case 37: //LEFT
                case 38: //UP
                case 39: //RIGHT
                case 40: //DOWN
                    isScroll = true;
                    break;
                case 9: //TAB -> SHIFT-TAB
                    if (pKeyDescriptor._reqShift)
                        isScroll = true;
                    else
                        isScroll = false;
                    break;
                default:
                    isScroll = false;
                    break;
            }

            return isScroll;
        }
        public VALLAREX.Windows.Forms.VALLAREXTextBox GetTextBoxObject()
        {
            return _textboxObject;
        }
        public VALLAREX.Windows.Forms.VALLAREXCheckBox GetCheckBoxObject()
        {
            return _checkboxObject;
        }
        /// <summary>
        /// A disposed assistant is rebuilt with its image and event wiring. The rebuild does not
        /// add it to any parent control, so the caller has to place it.
        /// </summary>
        public CalendarAssistant GetCalendarAssistantObject()
        {
            if(_calendarAssistantObject.IsDisposed)
            {
                InitializeCalendarAssistantObject();
            }
            return _calendarAssistantObject;
        }
        /// <summary>
        /// The setter only swaps the reference; the handlers wired by the
        /// Initialize*AssistantObject methods are not attached to the new instance here.
        /// </summary>
        public void SetCalendarAssistantObject(CalendarAssistant pAssistant)
        {
            _calendarAssistantObject = pAssistant;
        }
        public CommandAssistant GetFieldAssistantObject()
        {
            if(_fieldAssistantObject.IsDisposed)
            {
                InitializeFieldAssistantObject();
            }
            return _fieldAssistantObject;
        }
        public void SetFieldAssistantObject(CommandAssistant pAssistant)
        {
            _fieldAssistantObject = pAssistant;
        }
        public CommandAssistant GetRichAssistantObject()
        {
            if(_richAssistantObject.IsDisposed)
            {
                InitializeRichAssistantObject();
            }
            return _richAssistantObject;
        }
        public void SetRichAssistantObject(CommandAssistant pAssistant)
        {
            _richAssistantObject = pAssistant;
        }
        public CommandAssistant GetCalcAssistantObject()
        {
            if(_calcAssistantObject.IsDisposed)
            {
                InitializeCalcAssistantObject();
            }
            return _calcAssistantObject;
        }
        public void SetCalcAssistantObject(CommandAssistant pAssistant)
        {
            _calcAssistantObject = pAssistant;
        }
        public SelectionAssistant GetSelectionAssistantObject()
        {
            if(_selectionAssistantObject.IsDisposed)
            {
                InitializeSelectionAssistantObject();
            }
            return _selectionAssistantObject;
        }
        public void SetSelectionAssistantObject(SelectionAssistant pAssistant)
        {
            _selectionAssistantObject = pAssistant;
        }

		/// <summary>
		/// The list is kept by reference. InitializeSelectionObjectProperties reads it on the next
		/// StartInput, and a null or empty list hides the selection button.
		/// </summary>
		public void ComboValues(ArrayList pValues)
		{
			_comboValues = pValues;
		}

		public void SetCurrentCell(int pdataGridViewCol, int pdataGridViewRow)
		{
			_dataGridViewCol = pdataGridViewCol;
			_dataGridViewRow = pdataGridViewRow;
		}

		/// <summary>
		/// Targets for ScrollPanel: Home and End go to the top and bottom, and Up and Down move by
		/// one panel height.
		/// </summary>
		protected enum Direction
		{
			Home,
			Up,
			Down,
			End
		}

		/// <summary>
		/// Moves the nearest auto-scroll panel around the input. Up and Down shift the current
		/// offset by the panel's height, Home goes to 0 and End goes to the full DisplayRectangle
		/// height. Pending events are then processed so the panel repaints before input resumes.
		/// Without such a panel nothing happens.
		/// </summary>
		protected void ScrollPanel(Direction pDirection)
		{
			Panel pnlScroll;
			pnlScroll = FindScrollPanel();
			if(pnlScroll != null)
			{
				if(pDirection == Direction.Home)
				{
					pnlScroll.AutoScrollPosition = new System.Drawing.Point(0,0);
				}
				else
				if(pDirection == Direction.Up)
				{
					pnlScroll.AutoScrollPosition = new System.Drawing.Point(0, Math.Abs(pnlScroll.AutoScrollPosition.Y) - pnlScroll.Height);
				}
				else
					if(pDirection == Direction.Down)
				{
					pnlScroll.AutoScrollPosition = new System.Drawing.Point(0, Math.Abs(pnlScroll.AutoScrollPosition.Y) + pnlScroll.Height);
				}
				else
					if(pDirection == Direction.End)
				{
					pnlScroll.AutoScrollPosition = new System.Drawing.Point(0, pnlScroll.DisplayRectangle.Height);
				}
				Application.DoEvents();
			}

		}

		/// <summary>
		/// Walks up from the input control's parent and returns the first Panel that auto-scrolls
		/// and does not auto-size, or null if there is none.
		/// </summary>
		protected Panel FindScrollPanel()
		{
			Control tempControl = this._inputObject.Parent;
			
			for(;tempControl != null; tempControl = tempControl.Parent) 
			{
				if(tempControl is Panel)
				{
					if(((Panel)tempControl).AutoScroll && 
						(!((Panel)tempControl).AutoSize)) 
					{
						return (Panel)tempControl;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Launches the operating-guide program when the guide is enabled. Graphic mode uses the
        /// application path; otherwise the share path is used if TestShareSamba accepts it, or a
        /// path relative to the local path if not. Arguments are the guide application, the screen,
        /// then the input's text for three named applications or NuoveFunz for the rest, then
        /// InfoGuidaOpe.
        /// </summary>
        public void AttivaGuidaOperativa()
		{
			String path, arguments;
			if(SIOParameter.StatoGuidaOperativa == SIOParameter.GuideState.Enabled)
            {
		    	path = string.Empty;
		    	arguments = string.Empty;
		    	if(SIOParameter.IsGraphic)
                {
		    		path = SIOParameter.PathApplicativo;
		    		path += "\\prg\\com\\guidaope\\guidacap.exe";
		    	}
                else
                {
		    		if(Utils.TestShareSamba(SIOParameter.PathShare, 0))
                    {
		    			path = SIOParameter.PathShare;
		    			path += "guidaope\\guidacap.exe ";
		    		}else
                    {
		    			path = SIOParameter.PathLocale;
		    			path += @"\..\..\guidaope\guidacap.exe ";
		    		}
		    	}
		    	arguments = SIOParameter.ApplicativoGuidaOperativa + " " + SIOParameter.QuadroGuidaOperativa;
                if (SIOParameter.ApplicativoGuidaOperativa != "SISCOG" && SIOParameter.ApplicativoGuidaOperativa != "SISFOR" && SIOParameter.ApplicativoGuidaOperativa != "SISPRO")
                    arguments = arguments + " " + _inputField.NuoveFunz;
                else
                    arguments = arguments + " " + ((TextBox)_inputObject).Text;
                arguments = arguments + " " + SIOParameter.InfoGuidaOpe;
		    	try
		    	{
		    		// If the process cannot be started, the error box shows the path that was
		    		// tried, and input then continues.
		    		Process.Start(path, arguments);
		    	}catch
		    	{
		    		string perror = "Impossibile attivare la Guida Operativa" + "\n\n" + "Comando:" + "\n    ";
		    		perror += path;
		    		MessageBox.Show(perror, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
		    	}
			}
		}
        #endregion
	}
}
