using System;
using System.IO;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Diagnostics;
using VALLAREX.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace VALLAREX.SIO.Client.Input
{
	public class InputXmlManager : InputMainManager
	{
		public SispacField ColumnField
		{
			get
			{
				return _columnField;
			}
			set
			{
				 _columnField = value;
			}
		}
		/// <summary>
		/// Stays -1 until a click, key or timer handler records a column; SetDataGrid,
		/// DataGridClick and SetDemoDataGrid put it back to -1.
		/// </summary>
		public int DataGridColPressed
		{
			get
			{
				return _dataGridColPressed;
			}
		}
		/// <summary>
		/// When no row has been recorded (-1), the grid's CurrentRowIndex is returned instead, so a
		/// caller gets a row whenever a DataGrid is assigned to _dataGridObject.
		/// </summary>
		public int DataGridRowPressed
		{
			get
			{
				if (_dataGridRowPressed == -1)
					return _dataGridObject.CurrentRowIndex;
				else
					return _dataGridRowPressed;
			}
		}
		/// <summary>
		/// Write-only and static on InputManager, so the descriptor set here is the same one every
		/// handler below reads and overwrites.
		/// </summary>
		public SIOKeyDescriptor InputKeyDescriptor
		{
			set
			{
				InputManager._inputKeyDescriptor = value;
			}
		}
		/// <summary>
		/// Set by GestisciAttivazioneAssistente when help opens; DataGridView_CellMouseUp clears it
		/// and ignores that one mouse-up.
		/// </summary>
		protected bool _showHelp;
		/// <summary>
		/// Same pattern as _showHelp, but for the calendar assistant.
		/// </summary>
		protected bool _showCalendar;
		protected SispacField _columnField;
		/// <summary>
		/// Static, so every instance shares one timer. DataGridObject_MouseUp starts it, and t_Tick
		/// or DataGridObject_DoubleClick stop it.
		/// </summary>
		protected static Timer _timer = new Timer();
		/// <summary>
		/// _top, _left and _width are scaled by ResizeInputPos and copied back from the matching
		/// *Orig fields by ResetInputPos.
		/// </summary>
		protected int _top;
		protected int _topOrig;
		protected int _left;
		protected int _leftOrig;
		protected int _width;
		protected int _widthOrig;
		/// <summary>
		/// For all four pressed fields, -1 means no cell has been picked.
		/// </summary>
		protected int _dataGridColPressed = -1;
		protected int _dataGridRowPressed = -1;
		protected int _dataGridViewColPressed = -1;
		protected int _dataGridViewRowPressed = -1;
		/// <summary>
		/// The grid that got the last mouse-up or double click. t_Tick reads it because the sender
		/// of a Tick is the timer, not the grid.
		/// </summary>
		protected object _senderObj;
		/// <summary>
		/// Set by a double click so the pending t_Tick discards the single click, and so
		/// SetDataGrid hooks MouseUp again.
		/// </summary>
		protected bool _doubleClick = false;

		public InputXmlManager():base()
		{
			Initialize();
		}
		/// <summary>
		/// Passes -1 as the key code, so the four-argument overload runs without a code.
		/// </summary>
		public override SIOKeyDescriptor StartInput(ref string pInputValue, bool pInputAccPoCor, bool pVisibleField)
		{
			return StartInput(ref pInputValue, pInputAccPoCor, pVisibleField, -1);
		}
		public SIOKeyDescriptor StartInput(ref string pInputValue, bool pInputAccPoCor, bool pVisibleField, int pSioKeyCode)
		{
			// Runs before base.StartInput, so the static navigation fields are prepared first. The
			// control's state is read only after the base call returns.
			InputObjec3DEffect = true;
            // Cleared so that the Button branch at the end can record a sender only when no
            // handler filled it during this input.
            InputManager._sender = string.Empty;
            // When the field name differs from the control's name, no target field is preset. When
            // the names match, only a combo box or text box presets itself as _newField.
            if (!_inputField.Nome.Equals(_inputObject.Name))
                InputManager._newField = string.Empty;
            else if (_inputObject is ComboBox || _inputObject is TextBox)
                InputManager._newField = _inputObject.Name;
            else
                InputManager._newField = string.Empty;

			SIOKeyDescriptor retKey = base.StartInput(ref pInputValue, pInputAccPoCor, pVisibleField, pSioKeyCode);
            int SelectedIndex = 0;
			if (_inputObject is ListBox)
			{
				// A one-based index: the first item gives "1", and no selection (SelectedIndex -1)
				// gives "0".
				SelectedIndex = _listBoxObject.SelectedIndex + 1;
				pInputValue = SelectedIndex.ToString();
			}
			else if (_inputObject is ComboBox )
			{
                // Starts from SelectedIndex + 1. The block below replaces it when the selected
                // item's text does not match SelectedText, or when nothing is selected but text
                // was typed.
                SelectedIndex = _comboBoxObject.SelectedIndex + 1;
                try
                {
                    // If SelectedIndex is -1 and SelectedText is empty, Items[-1] throws. The
                    // catch then leaves SelectedIndex at 0, so the value returned is "0".
                    if ((_comboBoxObject.SelectedIndex < 0 && _comboBoxObject.SelectedText != string.Empty) || !_comboBoxObject.Items[_comboBoxObject.SelectedIndex].ToString().Equals(_comboBoxObject.SelectedText))
                    {
                        string sel = "";
                        // When the first item is an empty string, the whole Text is used as the
                        // search key; otherwise the highlighted SelectedText is used.
                        if (_comboBoxObject.Items[0].ToString().Equals(string.Empty))
                            sel = _comboBoxObject.Text;
                        else
                            sel = _comboBoxObject.SelectedText;

                        // Linear search where the first match wins, so duplicate texts resolve to
                        // the lowest index. With no match, the earlier SelectedIndex + 1 is kept.
                        for (int i = 0; i < _comboBoxObject.Items.Count; i++)
                        {
                            if (_comboBoxObject.Items[i].ToString().Equals(sel))
                            {
                                SelectedIndex = i + 1;
                                break;
                            }
                        }
                    }
                }
                catch { }
				pInputValue = SelectedIndex.ToString();
			}
			else if (_inputObject is RadioButton)
			{
				// A radio button returns "S" when checked and "N" otherwise.
				if (_radioButtonObject.Checked)
					pInputValue = "S";
				else
					pInputValue = "N";
				pSioKeyCode = InputManager._inputKeyDescriptor._sioCode;
			}
			else if (_inputObject is CheckBox)
			{
				// Checked returns CheckRetValue when it is non-empty, else "S". Unchecked returns
				// "N" when CheckRetValue is null or empty; otherwise it returns UncheckRetValue.
				if (((CheckBox)_checkboxObject).Checked)
				{
					if (_checkboxObject.CheckRetValue == null)
						pInputValue = "S";
					else if (_checkboxObject.CheckRetValue != string.Empty)
						pInputValue = _checkboxObject.CheckRetValue;
					else
						pInputValue = "S";
				}
				else
				{
					if (_checkboxObject.CheckRetValue == null)
						pInputValue = "N";
					else if (_checkboxObject.CheckRetValue != string.Empty)
						pInputValue = _checkboxObject.UncheckRetValue;
					else
						pInputValue = "N";
				}
			}
			else if (_inputObject is DataGrid)
			{
				// SetDataGrid subscribes DoubleClick again on every call, so it is detached here
				// once the input has ended.
				_dataGridObject.DoubleClick -= new EventHandler(DataGridObject_DoubleClick);
			}
			else if (_inputObject.Equals(_dataGridTextboxObject))
			{
				// The in-cell editor ends: both text boxes are hidden, and the typed text is
				// written into the grid's current cell through SetCellValue.
				_textboxObject.Visible = false;
				_dataGridTextboxObject.Visible = false;
				int row, col;
				DataGridCell cell = _dataGridObject.CurrentCell;
				row = cell.RowNumber;
				col = _dataGridObject.CurrentCell.ColumnNumber;
				((VALLAREXDataGrid) _dataGridObject).SetCellValue(row, col, _dataGridTextboxObject.Text);
			}
			else if (_inputObject is DataGridViewVallarexTextBoxEditingControl)
			{
				pSioKeyCode = InputManager._inputKeyDescriptor._sioCode;
			}
            else if (_inputObject is Button && InputManager._sender.Equals(string.Empty))
            {
                // Records the runtime type name of the button only when no handler has already set
                // _sender during this input.
                InputManager._sender = _inputObject.GetType().Name;
            }
			return retKey;
		}
		/// <summary>
		/// Same as the three-argument overload with pAddEvents true, so MouseDown is hooked as
		/// well.
		/// </summary>
		public VALLAREXTextBox InitializeVALLAREXTextBox(SispacField pField, VALLAREXTextBox pTextBox)
		{
			return InitializeVALLAREXTextBox(pField, pTextBox, true);
		}
		/// <summary>
		/// Detaches the handlers that SetTextBox and InitializeVALLAREXTextBox attach. Removing a
		/// handler that is not attached has no effect on these standard Control events.
		/// </summary>
		public void RemoveEventsVALLAREXTextBox(VALLAREXTextBox pTextBox)
		{
			pTextBox.KeyPress -= new KeyPressEventHandler(_inputObject_KeyPress);
			pTextBox.KeyDown -= new KeyEventHandler(_inputObject_KeyDown);
			pTextBox.DoubleClick -= new EventHandler(_inputObject_DoubleClick);
			pTextBox.MouseDown -= new MouseEventHandler(pTextBox_MouseDown);
		}
		/// <summary>
		/// Configures the text box's format, length, sign and read-only state from the field. When
		/// NuoveFunz is "1" or "2", the box is returned unchanged and no events are added.
		/// </summary>
		public VALLAREXTextBox InitializeVALLAREXTextBox(SispacField pField, VALLAREXTextBox pTextBox, bool pAddEvents)
		{
            switch (pField.NuoveFunz)
            {
                case "1":
                case "2":
                    return pTextBox;
            }

			// Multiline follows Utils.IsCampoAnnotazione, so every other box is forced to a single
			// line.
			if(VALLAREX.SIO.Client.Libraries.Utilities.Utils.IsCampoAnnotazione(pTextBox)){
				pTextBox.Multiline = true;
			}else{
				pTextBox.Multiline = false;
			}
			pTextBox.TextAlign = HorizontalAlignment.Left;
			// MaxLength comes from VideoFieldSize, so the typed length follows the field's display
			// size.
			pTextBox.MaxLength = pField.VideoFieldSize();
			// ReadOnly is only ever set here, never cleared. A box that is already read-only stays
			// read-only and is not re-enabled.
			if (pField.TestKeyListAllN(pField.TabF))
			{
				pTextBox.ReadOnly = true;
			}else{
                if (!pTextBox.ReadOnly)
			    	pTextBox.Enabled = true;
            }
			pTextBox.NoInputChar = pField.IsNoInput();
			// For non-numeric fields, IsInvisible switches to the Invisible format. Specie 1 is
			// checked afterwards, so PassWord wins when both hold.
			if (!(pField.IsNum()))
			{
				pTextBox.ObjFormat = VALLAREXTextBox.Format.Alpha;
				pTextBox.ObjTextFormat = VALLAREXTextBox.TextFormat.Normal;
				pTextBox.RightToLeft = RightToLeft.No;
				if (pField.IsInvisible())
					pTextBox.ObjTextFormat = VALLAREXTextBox.TextFormat.Invisible;
				if (pField.Specie == 1)
					pTextBox.ObjTextFormat = VALLAREXTextBox.TextFormat.PassWord;
			}
			else
			{
				// Date format mapping: Specie 3 with Len 4 gives MonthOfYear for Decimali 0 or 1
				// and YearOfMonth for 2; Len 6 gives DayMonthYear; Len 8 gives YearMonthDay.
				// Specie 4 gives time formats and Specie 5 gives YearMonthDayHourMinute. Any other
				// combination leaves ObjDateFormat as it was.
				if (pField.IsNumData())
				{
					pTextBox.RightToLeft = RightToLeft.No;
					pTextBox.ObjFormat = VALLAREXTextBox.Format.Date;
					switch (pField.Specie)
					{
						case 3:
							switch (pField.Len)
							{
								case 4:
									switch (pField.Decimali)
									{
										case 0:
											pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.MonthOfYear;
											break;
										case 1:
											pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.MonthOfYear;
											break ;
										case 2:
											pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.YearOfMonth;
											break ;
									}
									break;
								case 6:
									pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.DayMonthYear;
									break;
								case 8:
									pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.YearMonthDay;
									break;
							}
							break;
						case 4:

							switch (pField.Len)
							{
								case 6:
									// With Len 6, HourMinuteSecond is chosen whatever Decimali
									// holds.
									if (pField.Decimali == 0)
										pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.HourMinuteSecond;
									else
										pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.HourMinuteSecond;
									break;
								case 8:
									pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.HourMinuteSecondTenth;
									break;
							}
							break;
						case 5:
							pTextBox.ObjDateFormat = VALLAREXTextBox.DateFormat.YearMonthDayHourMinute;
							break;
					}
				}
				else
				{
					pTextBox.ObjFormat = VALLAREXTextBox.Format.Numeric;
					// The integer part is the total length minus the decimals. For example, Len 9
					// with Decimali 2 gives 7 integer digits and 2 decimal digits.
					pTextBox.IntegerDigit = pField.Len - pField.Decimali;
					pTextBox.DecimalDigit = pField.Decimali;
					pTextBox.SuppressLeadingZero = true;
					pTextBox.SuppressTrailingZero = false;
					pTextBox.RightToLeft = RightToLeft.No;
					pTextBox.TextAlign = HorizontalAlignment.Right;
					// The minus sign is shown only when the field allows it; IsSegnoDestra places
					// it on the right, otherwise it goes on the left.
					if (pField.IsSegnoVisibile())
					{
						pTextBox.Sign = VALLAREXTextBox.SignType.Minus;
						if (pField.IsSegnoDestra())
						{
							pTextBox.SignLeft = false;
						}
						else
						{
							pTextBox.SignLeft = true;
						}
					}
					else
					{
						pTextBox.Sign = VALLAREXTextBox.SignType.None;
					}
					if (pField.IsNumPunti())
						pTextBox.ThousandSeparator = true;
					else
						pTextBox.ThousandSeparator = false;
					// Runs after SuppressLeadingZero was set to true above, so IsNumCarattere
					// fields keep their leading zeros.
					if (pField.IsNumCarattere())
						pTextBox.SuppressLeadingZero = false;
				}
			}
			// With pAddEvents, a mouse press on the box goes through _inputObject_GotFocus, just
			// like a focus change.
			if (pAddEvents)
				pTextBox.MouseDown += new MouseEventHandler(pTextBox_MouseDown);
			
			return pTextBox;
		}

		/// <summary>
		/// Passes null event args. _inputObject_GotFocus reads its args only for tab controls,
		/// which never reach it from here.
		/// </summary>
		private void pTextBox_MouseDown(object sender, MouseEventArgs e)
		{
			_inputObject_GotFocus(sender, null);
		}
		/// <summary>
		/// Copies Chiusura into the box and routes its Click to CheckBox_Click, which decides
		/// whether the click ends the current input.
		/// </summary>
		public VALLAREXCheckBox InitializeVALLAREXCheckBox(SispacField pField, VALLAREXCheckBox pCheckBox)
		{
			pCheckBox._chiusura = pField.Chiusura;
			pCheckBox.Click  += new EventHandler(this.CheckBox_Click);
			return pCheckBox;
		}

		/// <summary>
		/// A click on a box that is not the current input inverts Checked, records the box in the
		/// base-class change fields and its layout, and ends the input with the Enter descriptor
		/// (key code 13) so focus can move to it.
		/// </summary>
		public void CheckBox_Click(object sender, System.EventArgs e)
		{
			if (!((VALLAREXCheckBox) sender).Name.Equals(_inputObject.Name))
			{
				((CheckBox)((VALLAREXCheckBox) sender)).Checked =  !((CheckBox)((VALLAREXCheckBox) sender)).Checked;
				_checkBoxChangeStateName = ((VALLAREXCheckBox) sender).Name;
				_checkBoxChangeState = true;
                InputManager._newLayout = ((IWKIControl)sender).GetLayoutContainer();
                InputManager._newField = ((Control)sender).Name;
                InputManager._sender = sender.GetType().Name;
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
				StopInput();
			}
			else
			{
				// On the current box, the click ends the input only when Chiusura was 1; otherwise
				// the user keeps editing.
				if (((VALLAREXCheckBox) sender)._chiusura == 1)
				{
                    InputManager._newLayout = ((IWKIControl)sender).GetLayoutContainer();
                    InputManager._newField = ((Control)sender).Name;
					InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
					StopInput();			
				}
			}
		}

		public void RemoveEventsVALLAREXCheckBox(VALLAREXCheckBox pCheckBox)
		{
			pCheckBox.Click  -= new EventHandler(this.CheckBox_Click);
			pCheckBox.KeyPress -= new KeyPressEventHandler(_inputObject_KeyPress);
			pCheckBox.KeyDown -= new KeyEventHandler(_inputObject_KeyDown);
		}

		/// <summary>
		/// Focus changes and committed selections are routed into the input logic. The combo box is
		/// disabled under the same TestKeyListAllN test that makes text boxes read-only.
		/// </summary>
		public VALLAREXComboBox InitializeVALLAREXComboBox(SispacField pField, VALLAREXComboBox pComboBox)
		{
			pComboBox._chiusura = pField.Chiusura;
			pComboBox.GotFocus += new EventHandler(_inputObject_GotFocus);
			pComboBox.LostFocus += new EventHandler(_inputObject_LostFocus);
			pComboBox.SelectionChangeCommitted += new EventHandler(ComboBox_SelectionChangeCommitted);
            if (pField.TestKeyListAllN(pField.TabF))
                pComboBox.Enabled = false;
			return pComboBox;
		}

        /// <summary>
        /// Also removes the key handlers that SetComboBox attaches.
        /// </summary>
        public void RemoveEventsVALLAREXComboBox(VALLAREXComboBox pComboBox)
        {
            pComboBox.GotFocus -= new EventHandler(_inputObject_GotFocus);
            pComboBox.LostFocus -= new EventHandler(_inputObject_LostFocus);
            pComboBox.SelectionChangeCommitted -= new EventHandler(ComboBox_SelectionChangeCommitted);
            pComboBox.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
            pComboBox.KeyDown -= new KeyEventHandler(ControlObject_KeyDown);
        }

		/// <summary>
		/// Only focus is hooked here; SetListBox adds the key handlers.
		/// </summary>
		public VALLAREXListBox InitializeVALLAREXListBox(SispacField pField, VALLAREXListBox pListBox)
		{
			pListBox.GotFocus +=new EventHandler(_inputObject_GotFocus);
			return pListBox;
		}

		public void RemoveEventsVALLAREXListBox(VALLAREXListBox pListBox)
		{
			pListBox.GotFocus -= new EventHandler(_inputObject_GotFocus);
			pListBox.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
			pListBox.KeyDown -= new KeyEventHandler(ControlObject_KeyDown);
		}

		/// <summary>
		/// The button's Click goes through the focus handler, which always ends the input for a
		/// button unless it returns early.
		/// </summary>
		public void ButtonClick(Button pButton)
		{
			pButton.Click +=new EventHandler(_inputObject_GotFocus);
		}

		public void RemoveButtonEvents(Button pButton)
		{
			pButton.Click -= new EventHandler(_inputObject_GotFocus);
			pButton.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
			pButton.KeyDown -= new KeyEventHandler(ControlObject_KeyDown);
			pButton.PreviewKeyDown -= new System.Windows.Forms.PreviewKeyDownEventHandler(Button_PreviewKeyDown);
		}

		/// <summary>
		/// Removing before adding keeps exactly one Selecting subscription, however many times this
		/// is called.
		/// </summary>
		public void TabControlClick(TabControl pTabControl)
		{
			pTabControl.Selecting -= new TabControlCancelEventHandler(this._inputObject_GotFocus);
			pTabControl.Selecting += new TabControlCancelEventHandler(this._inputObject_GotFocus);
		}

		/// <summary>
		/// Accepts null, so it can be called for a form without a tab control.
		/// </summary>
		public void RemoveTabControlClick(TabControl pTabControl)
		{
			if(pTabControl != null)
				pTabControl.Selecting -= new TabControlCancelEventHandler(this._inputObject_GotFocus);
		}

		public void RadioButtonClick(RadioButton pRadioButton)
		{
			pRadioButton.Click +=new EventHandler(_inputObject_GotFocus);
		}

		public void RemoveEventsRadioButton(RadioButton pRadioButton)
		{
			pRadioButton.Click -= new EventHandler(_inputObject_GotFocus);
			pRadioButton.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
			pRadioButton.PreviewKeyDown -= new System.Windows.Forms.PreviewKeyDownEventHandler(RadioButton_PreviewKeyDown);
			pRadioButton.CheckedChanged -= new EventHandler(RadioButton_CheckedChanged);
		}
		/// <summary>
		/// Only a change on the focused button sets TestVariazione; changes to buttons without
		/// focus are ignored.
		/// </summary>
		public void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Focused)
			{
				SIOParameter.TestVariazione = true;
			}
		}
		/// <summary>
		/// Common activation handler for focus, clicks, tab selection and text box mouse presses.
		/// It moves the target to the activated control and ends the running input.
		/// </summary>
		private void _inputObject_GotFocus(object sender, EventArgs e)
		{
			// Once input has stopped with a descriptor whose code is not 271, activations of
			// controls other than radio buttons and tab controls clear the target field and are
			// ignored.
			if(InputManager._inputStopped && InputManager._inputKeyDescriptor != null && InputManager._inputKeyDescriptor._sioCode != 271){
				if(!(sender is RadioButton) && !(sender is TabControl)){
					InputManager._newField = string.Empty;
					return;
				}
			}

			// Read-only text boxes can never become the target.
			if (sender is VALLAREXTextBox && ((VALLAREXTextBox)sender).ReadOnly)
				return;

			// Setto come sfondo il colore tipico dei campi inseribili
			if (!(sender is Button) && !(sender is RadioButton) && !(sender is LinkLabel) && !(sender is CheckBox) && !(sender is ComboBox) && !(sender is ListBox))
			{
				if (!(sender is TextBox) || !((VALLAREXTextBox)sender).ReadOnly)
					((Control) sender).BackColor = SIOParameter.DEFAULT_ACTIVEACCEPT_BACKCOLOR;
			}
			// Activating the field that is already the target does nothing, but a button always
			// proceeds, so repeated clicks on it keep ending input.
			if (!((Control) sender).Name.Equals(InputManager._newField) || sender is Button)
			{
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
				// For a tab control, the target becomes the name of the selected tab, and
				// Selecting is cancelled so the page switch is left to whatever handles _newField.
				if(sender is VALLAREXTabControl)
				{
					InputManager._newField = ((TabControl) sender).SelectedTab.Name;
					((TabControlCancelEventArgs)(object) e).Cancel = true;		
				}
				else
				{
					InputManager._newField = ((Control) sender).Name;
				}

                InputManager._sender = sender.GetType().Name;
                if (sender is IWKIControl)
					InputManager._newLayout = ((IWKIControl) sender).GetLayoutContainer();
				// If input has already stopped, a check box only updates the navigation fields and
				// skips the change flags and StopInput.
				if (sender is VALLAREXCheckBox)
				{
					if (InputManager._inputStopped) 
						return;
					
					_checkBoxChangeStateName = ((VALLAREXCheckBox) sender).Name;
					_checkBoxChangeState = true;
				}
				else if (sender is VALLAREXComboBox)
				{
					// A combo box activated after input has stopped clears the target instead of
					// moving to it.
					if (InputManager._inputStopped)
					{
						InputManager._newField = string.Empty;
						return;
					}
					_comboBoxChangeStateName = ((VALLAREXComboBox) sender).Name;
					_comboBoxChangeState = true;
				}
				else if (sender is LinkLabel)
				{
					((LinkLabel) sender).LinkVisited = true;
				}
				StopInput();
			}
		}
		private void _inputObject_LostFocus(object sender, EventArgs e)
		{
            // The cast to VALLAREXTextBox assumes every TextBox that reaches this handler is that
            // type.
            if(!(sender is TextBox) || !((VALLAREXTextBox)sender).ReadOnly){
                // Check boxes keep their own background colour when they lose focus.
                if(!(sender is CheckBox))
                    ((Control) sender).BackColor = SIOParameter.DEFAULT_ACTIVEACCEPT_BACKCOLOR;
			}
		}
		/// <summary>
		/// Makes pTextBox the current input. Leaving the "tb_sel" box for a different one first
		/// empties the keyboard buffer.
		/// </summary>
		public void SetTextBox(VALLAREXTextBox pTextBox)
		{
			if (_textboxObject.Name.Equals("tb_sel") && !pTextBox.Name.Equals("tb_sel"))
				EmptyKeyboardBuffer();

			// Boxes are compared by name and parent, so two boxes with the same name in different
			// containers still count as different.
			if (!pTextBox.Name.Equals(_textboxObject.Name) || pTextBox.Parent != _textboxObject.Parent)
			{
				_textboxObject = pTextBox;
				_inputObject = _textboxObject;
				// GestEventAssigned keeps key and double-click handlers from being added twice
				// when a box becomes current again.
				if(!_textboxObject.GestEventAssigned)
				{
					_textboxObject.KeyPress += new KeyPressEventHandler(_inputObject_KeyPress);
					_textboxObject.KeyDown += new KeyEventHandler(_inputObject_KeyDown);
					_textboxObject.DoubleClick += new EventHandler(_inputObject_DoubleClick);
					_textboxObject.GestEventAssigned = true;
				}

				// Reset every time a different box becomes current.
				_textboxObject.elabNumNewMode = false;
			}
        }
		/// <summary>
		/// Handlers are removed before being added so that repeated calls leave one subscription.
		/// The try block swallows any error from the removal.
		/// </summary>
		public void SetCheckBox(VALLAREXCheckBox pCheckBox)
		{
			_checkboxObject = pCheckBox;
			try
			{
				_checkboxObject.KeyPress -= new KeyPressEventHandler(_inputObject_KeyPress);
				_checkboxObject.KeyDown -= new KeyEventHandler(_inputObject_KeyDown);
			}
			catch{}
			_checkboxObject.KeyPress += new KeyPressEventHandler(_inputObject_KeyPress);
			_checkboxObject.KeyDown += new KeyEventHandler(_inputObject_KeyDown);
			_inputObject = _checkboxObject;
		}

		public void SetListBox(ListBox pListBox)
		{
			_listBoxObject = pListBox;
			_listBoxObject.KeyPress += new KeyPressEventHandler(ControlObject_KeyPress);
			_listBoxObject.KeyDown += new KeyEventHandler(ControlObject_KeyDown);
			_inputObject = _listBoxObject;
			// An empty list keeps SelectedIndex at -1, which StartInput turns into "0".
			if (_listBoxObject.Items.Count > 0)
				_listBoxObject.SelectedIndex = 0;
		}

		/// <summary>
		/// Uses the same remove-then-add pattern as SetCheckBox, with the generic key handlers that
		/// clear and step the selection.
		/// </summary>
		public void SetComboBox(ComboBox pComboBox)
		{
			_comboBoxObject = pComboBox;
			try
			{
				_comboBoxObject.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
				_comboBoxObject.KeyDown -= new KeyEventHandler(ControlObject_KeyDown);
			}
			catch{}
			_comboBoxObject.KeyPress += new KeyPressEventHandler(ControlObject_KeyPress);
			_comboBoxObject.KeyDown += new KeyEventHandler(ControlObject_KeyDown);
			_inputObject = _comboBoxObject;
		}

		/// <summary>
		/// Remove-then-add keeps a single KeyPress and PreviewKeyDown handler on the radio button.
		/// </summary>
		public void SetRadioButton(RadioButton pRadioButton)
		{
			_radioButtonObject = pRadioButton;
			_radioButtonObject.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
			_radioButtonObject.KeyPress += new KeyPressEventHandler(ControlObject_KeyPress);
			_radioButtonObject.PreviewKeyDown -= new System.Windows.Forms.PreviewKeyDownEventHandler(RadioButton_PreviewKeyDown);
			_radioButtonObject.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(RadioButton_PreviewKeyDown);			
			_inputObject = _radioButtonObject;

		}

		/// <summary>
		/// PreviewKeyDown is de-duplicated, but KeyPress and KeyDown are added on every call.
		/// </summary>
		public void SetButton(Button pButton)
		{
			_buttonObject = pButton;
			_buttonObject.KeyPress += new KeyPressEventHandler(ControlObject_KeyPress);
			_buttonObject.KeyDown += new KeyEventHandler(ControlObject_KeyDown);
			_buttonObject.PreviewKeyDown -= new System.Windows.Forms.PreviewKeyDownEventHandler(Button_PreviewKeyDown);
			_buttonObject.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Button_PreviewKeyDown);
			_inputObject = _buttonObject;
		}
		

		/// <summary>
		/// Ctrl+Shift+F1 shows the control's name and its layout container in a message box instead
		/// of navigating.
		/// </summary>
		private void RadioButton_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
            if ((e.KeyCode == Keys.F1) && e.Control && e.Shift)
            {
                string info = "Nome campo: " + ((Control)sender).Name +
                    "\nNome formato: " + ((IWKIControl)sender).GetLayoutContainer();
                MessageBox.Show(info, "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Each navigation key ends input first and then sets the descriptor: Tab gives 406,
            // Shift+Tab gives 408, Right uses key code 40 (Keys.Down) and Left uses 38 (Keys.Up).
            if (e.KeyCode == Keys.Tab)
			{
				StopInput();
				if (e.Shift)
					InputManager._inputKeyDescriptor = new SIOKeyDescriptor(408, 408, e.Shift, false, false, 0, "", "", false, 0, null);
				else
					InputManager._inputKeyDescriptor = new SIOKeyDescriptor(406, 406, e.Shift, false, false, 0, "", "", false, 0, null);
			}
			else if (e.KeyCode == Keys.Right)
			{
				StopInput();
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(40, false, false, false);
			}
			else if (e.KeyCode == Keys.Left)
			{
				StopInput();
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(38, false, false, false);
			}
			else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.End || e.KeyCode == Keys.Escape)
			{
				StopInput();
				SIOKeyDescriptor key = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
				InputManager._inputKeyDescriptor = key;
			}
		}

		/// <summary>
		/// Same diagnostic and Tab handling as the radio version. Right and Left act like Tab and
		/// Shift+Tab (406/408), and Escape is not handled here.
		/// </summary>
		private void Button_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
            if ((e.KeyCode == Keys.F1) && e.Control && e.Shift)
            {
                string info = "Nome campo: " + ((Control)sender).Name +
                    "\nNome formato: " + ((IWKIControl)sender).GetLayoutContainer();
                MessageBox.Show(info, "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

			if (e.KeyCode == Keys.Tab)
			{
				StopInput();
				if (e.Shift)
					InputManager._inputKeyDescriptor = new SIOKeyDescriptor(408, 408, e.Shift, false, false, 0, "", "", false, 0, null);
				else
					InputManager._inputKeyDescriptor = new SIOKeyDescriptor(406, 406, e.Shift, false, false, 0, "", "", false, 0, null);
			}
			else if (e.KeyCode == Keys.Right)
			{
				StopInput();
				InputManager._inputKeyDescriptor = new SIOKeyDescriptor(406, 406, e.Shift, false, false, 0, "", "", false, 0, null);
			}
			else if (e.KeyCode == Keys.Left)
			{
				StopInput();
				InputManager._inputKeyDescriptor = new SIOKeyDescriptor(408, 408, e.Shift, false, false, 0, "", "", false, 0, null);
			}
			else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.End)
			{
				StopInput();
				SIOKeyDescriptor key = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
				InputManager._inputKeyDescriptor = key;
			}
			else if (e.KeyCode == Keys.Space)
			{
				StopInput();
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
				InputManager._newField = ((Control)sender).Name;
			}
		} 
		/// <summary>
		/// Makes pDataGrid the current input. A read-only grid is used directly; an editable one
		/// gets a new in-cell text box at the cell encoded by pSioKeyCode.
		/// </summary>
		public void SetDataGrid(DataGrid pDataGrid, int pSioKeyCode)
		{
			_dataGridColPressed = -1;
			_dataGridRowPressed = -1;
			// Remove-then-add keeps one Tick handler on the shared timer.
			_timer.Tick -= new EventHandler(t_Tick);
			_timer.Tick += new EventHandler(t_Tick);
			// DoEvents lets a pending timer tick or mouse message run before the running timer is
			// checked.
			Application.DoEvents();
			// A running timer means a single click is still pending, so it is cancelled. MouseUp
			// is hooked again on the grid held before the reassignment below.
			if (_timer.Enabled)
			{
				_timer.Stop();
				_dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
				_dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);
			}
			else
			{
				_dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
				_dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);
			}
			_dataGridObject = pDataGrid;
			_dataGridObject.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
			_dataGridObject.KeyPress += new KeyPressEventHandler(ControlObject_KeyPress);
			_dataGridObject.KeyDown -= new KeyEventHandler(ControlObject_KeyDown);
            _dataGridObject.KeyDown += new KeyEventHandler(ControlObject_KeyDown);
			// KeyUp navigation is hooked only for fields whose Chiusura is 1.
			if((_inputField.Chiusura == 1))
            {
				_dataGridObject.KeyUp -= new KeyEventHandler(DataGridObject_KeyUp);
				_dataGridObject.KeyUp += new KeyEventHandler(DataGridObject_KeyUp);
			}
			// Added on each call; StartInput and DataGridObject_DoubleClick remove it.
			_dataGridObject.DoubleClick +=new EventHandler(DataGridObject_DoubleClick);
			if (pDataGrid.ReadOnly)
			{
				_inputObject = _dataGridObject;
			}
			else
			{
				// The code holds the row in its first two digits and the column in its last two,
				// both one-based, after left-padding to four digits. For example, 305 becomes
				// "0305", giving row 2 and column 4; 1203 gives row 11 and column 2. Codes need
				// three or four digits.
				string t = pSioKeyCode.ToString();
				pSioKeyCode = -1;
				if (t.Length < 4)
					t = "0" + t;
				string colPressed = t.Substring(2, 2);
				string rowPressed = t.Substring(0, 2);
				int col = Int32.Parse(colPressed) - 1;
				int row = Int32.Parse(rowPressed) - 1;
				_dataGridObject.CurrentCell = new DataGridCell(row, col);
				// A new editor is created on each call. It is first placed under _textboxObject's
				// parent, and LocateInputObject later reparents it into the grid.
				_dataGridTextboxObject = new VALLAREXTextBox();
				_dataGridTextboxObject.BorderStyle = BorderStyle.None;
				_dataGridTextboxObject.Multiline = true;
				_dataGridTextboxObject.elabNumNewMode = false; // inizializzare elabNumNewMode PRIMA dell'assegnamento del parent
				_dataGridTextboxObject.Parent = _textboxObject.Parent;
				_dataGridTextboxObject.BringToFront();
				_dataGridTextboxObject.Focus();
				// Questi due eventi vengono associati ogni volta e non solo una perchè l'evento text_changed è sulla textbox della textbox corrente TCurrent.
				_dataGridTextboxObject.KeyPress -= new KeyPressEventHandler(_inputObject_KeyPress);
				_dataGridTextboxObject.KeyPress += new KeyPressEventHandler(_inputObject_KeyPress);
				_dataGridTextboxObject.KeyDown -= new KeyEventHandler(_inputObject_KeyDown);
				_dataGridTextboxObject.KeyDown += new KeyEventHandler(_inputObject_KeyDown);
				
				// Scroll and Resize hide and reposition the editor so it stays over the current
				// cell.
				_dataGridObject.Scroll -= new EventHandler(DataGridObject_Scroll);
				_dataGridObject.Scroll +=new EventHandler(DataGridObject_Scroll);
				_dataGridObject.Resize -= new EventHandler(DataGridObject_Resize);
				_dataGridObject.Resize +=new EventHandler(DataGridObject_Resize);
				_inputObject = _dataGridTextboxObject;
				// The column's field replaces _inputField, so the editor is formatted for that
				// column before the cell's text is loaded.
				_inputField = (SispacField) ((VALLAREXDataGrid) _dataGridObject).Fields[col];

				InitializeInputObjectProperties(true);
				string text = ((VALLAREXDataGrid) _dataGridObject).GetCellValue(row, col);
				InitializeInputObjectValue(text);

			}
			// After a double click, the flag is cleared and MouseUp is hooked again, because the
			// double-click path leaves it detached.
			if (_doubleClick)
			{
				_doubleClick = false;
				_dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
				_dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);
			}
			((VALLAREXDataGrid) _dataGridObject).RefreshScrollbar();
		}
		/// <summary>
		/// Paging and arrow keys record the row they landed on and end input with that key's
		/// descriptor, but only for grids hooked with Chiusura 1.
		/// </summary>
		private void DataGridObject_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Home || e.KeyCode == Keys.End  || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.PageUp)
			{
				_dataGridRowPressed = _dataGridObject.CurrentRowIndex;
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
				StopInput();
			}
		}

		/// <summary>
		/// ColumnWidthChanged is de-duplicated, but CellMouseUp is added on every call.
		/// </summary>
		public void DataGridViewClick(VALLAREXDataGridView pDataGridView)
		{
			pDataGridView.CellMouseUp += new DataGridViewCellMouseEventHandler(this.DataGridView_CellMouseUp);
			pDataGridView.ColumnWidthChanged -= new DataGridViewColumnEventHandler(this.DataGridView_ColumnWidthChanged);
			pDataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.DataGridView_ColumnWidthChanged);
		}
		/// <summary>
		/// The first mouse-up after help or the calendar opens is swallowed. A header cell (index
		/// -1) just returns focus to the input.
		/// </summary>
		private void DataGridView_CellMouseUp(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{
			if (_showCalendar)
			{
				_showCalendar = false;
				return;
			}

			if (_showHelp)
			{
				_showHelp = false;
				return;
			}

			// A data cell records its position and ends input with the Enter descriptor (key code
			// 13), targeting the grid.
			if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
			{
				_dataGridColPressed = e.ColumnIndex;
				_dataGridRowPressed = e.RowIndex;
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
				InputManager._newField = ((Control) sender).Name;
                InputManager._sender = sender.GetType().Name;
				if (sender is IWKIControl)
					InputManager._newLayout = ((IWKIControl) sender).GetLayoutContainer();
				StopInput();
			}
			else
			{
				InputFocus();
			}
		}

		public void LinkLabelClick(LinkLabel pLinkLabel)
		{
			pLinkLabel.Click -= new EventHandler(_inputObject_GotFocus);
			pLinkLabel.Click += new EventHandler(_inputObject_GotFocus);
		}
		public void RemoveEventsLinkLabel(LinkLabel pLinkLabel)
		{
			pLinkLabel.Click -=new EventHandler(_inputObject_GotFocus);
		}

		public void RemoveEventsDataGridView(VALLAREXDataGridView pDataGridView)
		{
			pDataGridView.CellClick -= new DataGridViewCellEventHandler(this.DataGridViewObject_CellClick);
			pDataGridView.ColumnWidthChanged -= new DataGridViewColumnEventHandler(this.DataGridView_ColumnWidthChanged);
		}

		/// <summary>
		/// Resizing a column steals focus, so focus goes back to the input.
		/// </summary>
		private void DataGridView_ColumnWidthChanged(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
		{
			InputFocus();
		}
		/// <summary>
		/// Only stores the grid and resets its pressed cell; the key code is not read here.
		/// </summary>
		public void SetDataGridView(VALLAREXDataGridView pDataGridView, int pSioKeyCode)
		{
			_dataGridViewColPressed = -1;
			_dataGridViewRowPressed = -1;
			_dataGridViewObject = pDataGridView;
		}
		/// <summary>
		/// Works like DataGridView_CellMouseUp but without the help and calendar checks.
		/// </summary>
		private void DataGridViewObject_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
			{
				_dataGridColPressed = e.ColumnIndex;
				_dataGridRowPressed = e.RowIndex;
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
				InputManager._newField = ((Control) sender).Name;
                InputManager._sender = sender.GetType().Name;
				if (sender is IWKIControl)
					InputManager._newLayout = ((IWKIControl) sender).GetLayoutContainer();
				StopInput();
			}
			else
			{
				InputFocus();
			}
		}

		/// <summary>
		/// The editor is hidden first. DoEvents and Invalidate repaint the grid, the font is taken
		/// from the grid's parent, and the editor is placed again over the current cell.
		/// </summary>
		private void DataGridObject_Resize(object sender, System.EventArgs e)
		{
			if (_dataGridTextboxObject != null)
				_dataGridTextboxObject.Visible = false;
			Application.DoEvents();
			((Control) sender).Invalidate();
			_dataGridTextboxObject.Font = _dataGridObject.Parent.Font;
			LocateInputObject((Control) sender);	
		}

		/// <summary>
		/// Same as Resize, without the font update.
		/// </summary>
		private void DataGridObject_Scroll(object sender, System.EventArgs e)
		{
			if (_dataGridTextboxObject != null)
				_dataGridTextboxObject.Visible = false;
			Application.DoEvents();
			_dataGridObject.Invalidate();
			LocateInputObject(_dataGridObject);
		}


		/// <summary>
		/// Stopping the timer and setting _doubleClick keeps the pending single click from firing.
		/// The double click ends input with descriptor 407 on the current row, with column forced
		/// to 0.
		/// </summary>
		private void DataGridObject_DoubleClick(object sender, System.EventArgs e)
		{
			_timer.Stop();
			_timer.Enabled = false;
			_dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
			_dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);

			Application.DoEvents();
			_doubleClick = true;
			_senderObj = sender;
			_dataGridRowPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentRowIndex;
			_dataGridColPressed = 0;
			if (_dataGridColPressed > -1 && _dataGridRowPressed > -1)
			{
				InputManager._inputKeyDescriptor = new SIOKeyDescriptor(407, 407, false, false, false, 0, "", "", false, 9, null);
				InputManager._newField = ((Control) sender).Name;
                InputManager._sender = sender.GetType().Name;
				if (sender is IWKIControl)
					InputManager._newLayout = ((IWKIControl) sender).GetLayoutContainer();
				StopInput();
			}
			((Control) sender).DoubleClick -= new EventHandler(DataGridObject_DoubleClick);
		}

		/// <summary>
		/// Prepares a grid for mouse picking: it resets the pressed cell, hooks MouseUp once, and
		/// marks column width changes through TestColonne.
		/// </summary>
		public void DataGridClick(DataGrid pDataGrid)
		{
			_dataGridColPressed = -1;
			_dataGridRowPressed = -1;
			_dataGridObject = pDataGrid;
			_dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
			_dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);
			((VALLAREXDataGrid) _dataGridObject).ColumnWidthChanged += new VALLAREXDataGrid.CommandHandler(DataGrid_ColumnWidthChanged);
		}
		private void DataGrid_ColumnWidthChanged()
		{
			SIOParameter.TestColonne = true;
		}
		public void RemoveEventsDataGrid(DataGrid pDataGrid)
		{
			pDataGrid.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
			pDataGrid.KeyPress -= new KeyPressEventHandler(ControlObject_KeyPress);
			pDataGrid.KeyDown -= new KeyEventHandler(ControlObject_KeyDown);
			pDataGrid.DoubleClick -= new EventHandler(DataGridObject_DoubleClick);
			if (pDataGrid is VALLAREXDataGrid)
			{
				((VALLAREXDataGrid) pDataGrid).ColumnWidthChanged -= new VALLAREXDataGrid.CommandHandler(DataGrid_ColumnWidthChanged);
			}
		}

		/// <summary>
		/// Enter (\r) or Escape (27) ends the input. On a combo box, Backspace (8) clears the text
		/// and selection, and every other key press is marked handled so typing does not edit the
		/// text.
		/// </summary>
		protected void ControlObject_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r' 
			 || e.KeyChar == (char) 27)
			{
				StopInput();
			}
			else if (sender is ComboBox)
			{
				if (e.KeyChar == (char) 8) 
				{
					_comboBoxObject.Text = "";
					_comboBoxObject.SelectedIndex = -1;
					_inputObject.Text ="";
				}
				e.Handled = true;
			}
		}

        /// <summary>
        /// Ctrl+Shift+F1 shows diagnostic names. Grid shortcuts come next; Enter, Escape and Tab
        /// end input for any control; combo boxes and grids then get their own arrow and key
        /// handling.
        /// </summary>
        protected void ControlObject_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if ((e.KeyCode == Keys.F1) && e.Control && e.Shift)
            {
                string info = "Nome campo: " + ((Control)sender).Name +
                    "\nNome formato: " + ((IWKIControl)sender).GetLayoutContainer();
                MessageBox.Show(info, "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

			// Ctrl+Shift+Tab walks up to the nearest TabControl and targets the previous page,
			// wrapping around: with 3 pages and page 0 selected, page 2 is targeted. Without a
			// TabControl ancestor, control falls through to the Tab check below.
			if (sender is VALLAREXDataGrid && e.KeyCode == Keys.Tab && e.Control && e.Shift)
			{
				Control owner = (Control) sender;
				while (owner.Parent != null)
				{
					if (owner.Parent is TabControl)
					{
						int tabIndex = ((TabControl) owner.Parent).SelectedIndex;
						if (tabIndex == 0)
							tabIndex = ((TabControl) owner.Parent).TabPages.Count -1;
						else 
							tabIndex = tabIndex - 1;
						InputManager._newField = ((TabControl) owner.Parent).TabPages[tabIndex].Name;
						StopInput();
						return;
					}
					owner = owner.Parent;
				}
			}
			else if (sender is VALLAREXDataGrid && e.KeyCode == Keys.Tab && e.Control)
			{
				Control owner = (Control) sender;
				while (owner.Parent != null)
				{
					if (owner.Parent is TabControl)
					{
						int tabIndex = ((TabControl) owner.Parent).SelectedIndex;
						if (tabIndex == ((TabControl) owner.Parent).TabPages.Count -1)
							tabIndex = 0;
						else 
							tabIndex = tabIndex + 1;
						InputManager._newField = ((TabControl) owner.Parent).TabPages[tabIndex].Name;
						StopInput();
						return;
					}
					owner = owner.Parent;
				}
			}
			else if (sender is VALLAREXDataGrid && e.KeyCode == Keys.N && e.Alt) 
			{
				StopInput();
				InputManager._inputKeyDescriptor = new SIOKeyDescriptor(403, 403, false, false, false, 0, "", "", false, 0, null);
				return;
			}
			else if (sender is VALLAREXDataGrid && e.KeyCode == Keys.M && e.Alt)
			{
				StopInput();
				InputManager._inputKeyDescriptor = new SIOKeyDescriptor(404, 404, false, false, false, 0, "", "", false, 0, null);
				return;
			}
			else if (sender is VALLAREXDataGrid && e.KeyCode == Keys.C && e.Alt)
			{
				StopInput();
				InputManager._inputKeyDescriptor = new SIOKeyDescriptor(405, 405, false, false, false, 0, "", "", false, 0, null);
				return;
			}
			else if (sender is VALLAREXDataGrid && e.KeyCode == Keys.Tab) // Tab
			{
				StopInput();
				if (e.Shift)
					InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control,  e.Alt);
				else
					InputManager._inputKeyDescriptor = new SIOKeyDescriptor(406, 406, e.Shift, false, false, 0, "", "", false, 0, null);
				return;
			}
			else if (sender is VALLAREXDataGrid && e.KeyCode == Keys.Enter) 
			{
				StopInput();
				InputManager._inputKeyDescriptor = new SIOKeyDescriptor(407, 407, false, false, false, 0, "", "", false, 0, null);
				return;
			}
			else if (sender is RadioButton && e.KeyCode == Keys.Tab)
			{
				StopInput();
				if (e.Shift)
					InputManager._inputKeyDescriptor = new SIOKeyDescriptor(408, 408, e.Shift, false, false, 0, "", "", false, 0, null);
				else
					InputManager._inputKeyDescriptor = new SIOKeyDescriptor(406, 406, e.Shift, false, false, 0, "", "", false, 0, null);
				return;
			}

			else if (sender is RadioButton && e.KeyCode == Keys.End)
			{
				StopInput();
				SIOKeyDescriptor key = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
				InputManager._inputKeyDescriptor = key;
			}
			// Enter, Escape and Tab on any other sender end input, with that key's descriptor
			// assigned after StopInput.
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Tab)
			{
				StopInput();
				SIOKeyDescriptor key = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
			    InputManager._inputKeyDescriptor = key;
			}

			else if (sender is ComboBox)
			{
				SIOKeyDescriptor key = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
				if (e.KeyCode == Keys.Delete)
				{
					_comboBoxObject.Text = "";
					_comboBoxObject.SelectedIndex = -1;
					_inputObject.Text ="";
				}
				else if (e.KeyCode == Keys.Down)
				{
					if (_comboBoxObject.SelectedIndex < (_comboBoxObject.Items.Count - 1))
					{
						_comboBoxObject.SelectedIndex += 1;
					}
				}
				else if (e.KeyCode == Keys.Up)
				{
					if (_comboBoxObject.SelectedIndex > 0)
					{
						_comboBoxObject.SelectedIndex -= 1;
					}
				}
				else if (ISKeyStopping(key))
				{
					StopInput();
				}
				e.Handled = true;
			}
			else if (sender is VALLAREXDataGrid)
			{
				SIOKeyDescriptor key = SIOMainToolbar.FindKeyDescriptor((int) e.KeyCode, e.Shift, e.Control, e.Alt);
				if (e.KeyCode == Keys.Down)
					_dataGridRowPressed = _dataGridObject.CurrentRowIndex;
				else if (e.KeyCode == Keys.Up)
					_dataGridRowPressed = _dataGridObject.CurrentRowIndex;
				else if (ISKeyStopping(key))
				{
					StopInput();
				}
			}
		}

		/// <summary>
		/// When Chiusura is 1, committing a selection ends input with the End descriptor (key code
		/// 35).
		/// </summary>
		private void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (((VALLAREXComboBox) sender)._chiusura == 1)
			{
				InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(35, false, false, false);
				StopInput();
			}
		}

		/// <summary>
		/// Exports the grid that owns the context menu to a CSV file in the folder named by
		/// DIR_TEMP_CLI_GRAF, and opens it with the executable under SIOParameter.PathBOffice.
		/// r.Next(1000) gives a file number from 0 to 999. If the variable is unset, Path.Combine
		/// throws ArgumentNullException.
		/// </summary>
		private void Export_Click(object sender, EventArgs e)
		{
			Random r=new Random();

			string auxFile = Path.Combine(Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF"), "excel"+r.Next(1000)+".csv");

            VALLAREXDataGrid control = (VALLAREXDataGrid)((MenuItem)sender).GetContextMenu().SourceControl;

			// The menu is disposed before exporting; DataGridObject_MouseUp builds a new one when
			// ContextMenu is null.
			control.ContextMenu.Dispose();
			control.ExportToCsv(auxFile);

			string fileName = Path.Combine(SIOParameter.PathBOffice, "boffice.exe");
			// Quoted arguments passed to the process, in order: "E", "N", the CSV path, ";", then
			// 0 without quotes.
			string options = "\"" + "E" + "\" \"" +
				"N" + "\" \"" +
				auxFile + "\" \"" +
				";" + "\" " +
				"0";

			Process.Start(fileName, options);
		}

		/// <summary>
		/// A right click builds the export menu if needed and shows it at the pointer. A left click
		/// is ignored while the timer runs, which is how a second click within 500 ms is skipped.
		/// </summary>
		private void DataGridObject_MouseUp(object sender, MouseEventArgs e)
		{
		    if (e.Button == System.Windows.Forms.MouseButtons.Right)
		    {
				if(((DataGrid)sender).ContextMenu == null)
				{
					ContextMenu cm = new ContextMenu();
					MenuItem item = new MenuItem("Esporta in Excel");
					item.Click  += new EventHandler(Export_Click);
					cm.MenuItems.Add(item);
					((DataGrid)sender).ContextMenu = cm;
				}
				((DataGrid) sender).ContextMenu.Show((Control)((DataGrid) sender), new Point(e.X, e.Y));
		    }
			else
			{
				// MouseUp is detached until t_Tick, SetDataGrid or a double click hooks it again.
				if (_timer.Enabled)
					return;
				((VALLAREXDataGrid) sender).MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
				_dataGridObject = (VALLAREXDataGrid) sender;
				_senderObj = sender;
				// A click whose Y is within one cell height of the grid top (the header band) only
				// refocuses the input and hooks MouseUp again.
				if (e.Location.Y <= ((VALLAREXDataGrid)_dataGridObject).GetCurrentCellBounds().Height)
				{
					((VALLAREXDataGrid) sender).MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
					((VALLAREXDataGrid) sender).MouseUp +=new MouseEventHandler(DataGridObject_MouseUp);
					_inputObject.Focus();
				}
				else
				{
					// Button columns and the plain case take the current cell. With row headers
					// visible, column 0 and the current row are used instead.
					if (((VALLAREXDataGrid) _dataGridObject).IsButtonCol(((VALLAREXDataGrid)_dataGridObject).CurrentCell.ColumnNumber))
					{
						_dataGridColPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.ColumnNumber;
						_dataGridRowPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.RowNumber;
					}
					else if (((VALLAREXDataGrid)_dataGridObject).RowHeadersVisible)
					{
						_dataGridColPressed = 0;
						_dataGridRowPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentRowIndex;
					}
					else
					{
						_dataGridColPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.ColumnNumber;
						_dataGridRowPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.RowNumber;
					}

					// The click is handled only after 500 ms, which leaves time for a double click
					// to cancel it.
					_timer.Interval = 500;
					_timer.Tick -= new EventHandler(t_Tick);
					_timer.Tick += new EventHandler(t_Tick);
					_timer.Start();
				}
			}
		}
		
		/// <summary>
		/// Fires 500 ms after a left click. After a double click it only hooks MouseUp again;
		/// otherwise it recomputes the cell as MouseUp does and ends input.
		/// </summary>
		private void t_Tick(object sender, EventArgs e)
		{
			_timer.Stop();
		    if (_doubleClick)
		    {
                _dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
                _dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);
                _doubleClick = false;
                return;
            }
		    try
			{
				if (((VALLAREXDataGrid) _dataGridObject).IsButtonCol(((VALLAREXDataGrid)_dataGridObject).CurrentCell.ColumnNumber))
				{
					_dataGridColPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.ColumnNumber;
					_dataGridRowPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.RowNumber;
				}
				else if (((VALLAREXDataGrid)_dataGridObject).RowHeadersVisible)
				{
					_dataGridColPressed = 0;
					_dataGridRowPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentRowIndex;
				}
				else
				{
					_dataGridColPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.ColumnNumber;
					_dataGridRowPressed = ((VALLAREXDataGrid)_dataGridObject).CurrentCell.RowNumber;
				}

				if (_dataGridColPressed > -1 && _dataGridRowPressed > -1)
				{
					// With Chiusura 1 the click acts as key code 40 (Keys.Down); otherwise it acts
					// as Enter (13).
					if(_inputField.Chiusura == 1)
						InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(40, false, false, false);
					else
						InputManager._inputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
					InputManager._newField = ((Control) _senderObj).Name;
                    InputManager._sender = _senderObj.GetType().Name;
					if (_senderObj is IWKIControl)
						InputManager._newLayout = ((IWKIControl) _senderObj).GetLayoutContainer();
					StopInput();
				}
			    _dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
				_dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);
			}
			catch
			{
				_dataGridObject.MouseUp -= new MouseEventHandler(DataGridObject_MouseUp);
				_dataGridObject.MouseUp += new MouseEventHandler(DataGridObject_MouseUp);
			}
		}

		/// <summary>
		/// The grid itself tracks the pressed cell; this only copies its ColPressed and RowPressed.
		/// </summary>
		public void _demoDataGridObject_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_dataGridColPressed = ((VALLAREXDataGrid) _dataGridObject).ColPressed;
			_dataGridRowPressed = ((VALLAREXDataGrid) _dataGridObject).RowPressed;
		}

		public void SetDemoDataGrid(DataGrid pDataGrid)
		{
			_dataGridColPressed = -1;
			_dataGridRowPressed = -1;
			_dataGridObject = pDataGrid;
			_dataGridObject.MouseUp += new MouseEventHandler(_demoDataGridObject_MouseUp);
		}
		/// <summary>
		/// Places the input control, and for other controls also the visible assistant buttons
		/// beside it. An editable DataGrid instead gets its in-cell editor over the current cell.
		/// </summary>
		public void LocateInputObject(Control pInput)
		{
			Rectangle rect;
			int txtOffset;
			if (pInput is DataGrid && !((DataGrid) pInput).ReadOnly)
			{
				DataGridCell cell = ((DataGrid) pInput).CurrentCell;
				
				int row = cell.RowNumber;
				int col = ((DataGrid) pInput).CurrentCell.ColumnNumber;
			
				// The editor is reparented into the grid and sized to the cell bounds plus one
				// pixel on each side. A cell at (50,20) sized 80x18 gives an editor at (49,19)
				// sized 82x20.
				_dataGridTextboxObject.Parent = pInput;
				rect = ((DataGrid) pInput).GetCellBounds(((DataGrid) pInput).CurrentCell);
				_inputTop = rect.Top - 1;
				_inputLeft = rect.Left - 1;
				_inputHeight = rect.Height + 2;
				_inputWidth = rect.Width + 2;
				_inputObject.Top = _inputTop ;
				_inputObject.Left = _inputLeft;
				_inputObject.Height = _inputHeight;
				_inputObject.Width = _inputWidth;

				// When the editor's top falls within one row height of the grid top, it is hidden
				// instead of covering the header band.
				if (_inputObject.Top < rect.Height)
				{
					_dataGridTextboxObject.Visible = false;
				}
				else
				{
					_dataGridTextboxObject.Visible = true;
				}
				return;
			}
			else if (pInput.GetType() != _inputObject.GetType()) 
			{
				_inputObject = pInput;
			}
			{
				_inputTop = pInput.Top;
				_inputLeft = pInput.Left;
				_inputHeight = pInput.Height;
				_inputWidth = pInput.Width;
				_inputObject.Top = pInput.Top;
				_inputObject.Left = pInput.Left;
				_inputObject.Height = pInput.Height;
				if (_inputObject.Width != 0)
					_inputObject.Width = pInput.Width;
			}
			// Assistants are laid out left to right after the input, each with a width of half the
			// input height. For example, Left 100, width 120, height 20 with ChromeLike gives 222,
			// and a field assistant there pushes the next one to 232.
			txtOffset = pInput.Left + _inputObject.Width;
			if (SIOParameter.ChromeLike)
				txtOffset += 2;
			if (_fieldAssistantObjectVisible)
			{
				// Only the field assistant is added to pInput's parent here; the others are
				// positioned in whatever container already holds them.
				pInput.Parent.Controls.Add(_fieldAssistantObject);
				_fieldAssistantObject.Top = pInput.Top;
				_fieldAssistantObject.Left = txtOffset;
				_fieldAssistantObject.Height = pInput.Height;
				_fieldAssistantObject.Width = pInput.Height / 2;
				txtOffset = txtOffset + _fieldAssistantObject.Width;
			}
			if (_calendarAssistantObjectVisible)
			{
				_calendarAssistantObject.Top = pInput.Top;
				_calendarAssistantObject.Left = txtOffset;
				_calendarAssistantObject.Height = pInput.Height;
				_calendarAssistantObject.Width = pInput.Height / 2;
				txtOffset = txtOffset + _calendarAssistantObject.Width;
			}
			if (_selectionAssistantObjectVisible)
			{
				_selectionAssistantObject.Top = pInput.Top;
				_selectionAssistantObject.Left = txtOffset;
				_selectionAssistantObject.Height = pInput.Height;
				_selectionAssistantObject.Width = pInput.Height / 2;
				txtOffset = txtOffset + _selectionAssistantObject.Width;
			}
			if (_calcAssistantObjectVisible)
			{
				// Uses _inputTop and _inputHeight, which the branch above copied from pInput.
				_calcAssistantObject.Top = _inputTop;
				_calcAssistantObject.Left = txtOffset;
				_calcAssistantObject.Height = _inputHeight;
				_calcAssistantObject.Width = _inputHeight / 2;
				txtOffset = txtOffset + _calcAssistantObject.Width;
			}
			pInput.BringToFront();
		}

		/// <summary>
		/// Casting truncates: _top 15 with a factor of 1.5 gives 22. Repeated calls compound, and
		/// ResetInputPos restores the *Orig values.
		/// </summary>
		public void ResizeInputPos(float pWScaleFactor, float pHScaleFactor)
		{
			_top = (int) (_top * pHScaleFactor);
			_left = (int) (_left * pWScaleFactor);
			_width = (int) (_width * pWScaleFactor);
		}

		public void ResetInputPos()
		{
			_top = _topOrig;
			_left = _leftOrig;
			_width = _widthOrig;
		}



        public new void SetCurrentCell(int pdataGridViewCol, int pdataGridViewRow)
		{
			base.SetCurrentCell(pdataGridViewCol, pdataGridViewRow);
		}




		/// <summary>
		/// Handles an assistant request from a grid text cell: help ends input with the F2
		/// descriptor, the calculator writes its result into the input and ends input, and the
		/// calendar opens beside the current DataGridView cell.
		/// </summary>
		public void GestisciAttivazioneAssistente(object objectsender, AttivaAssistenteEventArgs e)
		{
			switch(e.TipoAssistente)
			{
				case VALLAREXTextBoxCell.TipoAssistente.Help:
				{
					_showHelp = true;
					// GetHashCode on an enum returns its underlying value, so this looks up key
					// code 113 (Keys.F2).
					InputManager._inputKeyDescriptor= SIOMainToolbar.FindKeyDescriptor(Keys.F2.GetHashCode(), false, false, false);
					StopInput();
					break;

				}
				case VALLAREXTextBoxCell.TipoAssistente.Calculator:
				{
					WinCalc wCal = new WinCalc();

					wCal.ContenutoDisplay = _inputObject.Text;
					wCal.AttivaCalcolatrice();
					
					// E' una calcolatrice quindi dovrebbe fare solo operazioni matematiche che
					// comprendono anche il carattere '-' lo stesso nella finestra non e' integrata la funzione
					// cas nelle textbox.
					// per gestire la visualizzazione nelle texteditor di valori negativi viene fatto un controllo
					// se la textbox di origine non ammette il segno e il valore e' negativo viene assegnato 0
					// come valore.
					// Esempi per far visualizzare correttamente numeri negativi :
					// 1 -5
					// 2 -1-1
					// 3 5-25
					// ecc..
					// 8 -(5+5)

					try 
					{
						// If ValoreCalc cannot be parsed, the catch leaves the input text
						// unchanged, and focus and StopInput still run.
						if (!_inputField.IsSegnoVisibile() && double.Parse(wCal.ValoreCalc)<0)
						{
							wCal.ValoreCalc = "0";
						}
						_inputObject.Text = wCal.ValoreCalc;
						Application.DoEvents();
					}
					catch {}
					InputFocus();
					StopInput();
					break;

				}

                case VALLAREXTextBoxCell.TipoAssistente.Calendar:
				{		
					_showCalendar = true;
					System.Drawing.Rectangle rCellCorrente = _dataGridViewObject.GetCellDisplayRectangle(
						_dataGridViewObject.CurrentCell.ColumnIndex, _dataGridViewObject.CurrentCell.RowIndex, false);
					// The calendar's top is the cell's top inside the grid plus the grid's Top
					// plus 2, and its left is the cell's right edge.
					_calendarAssistantObject.Top = rCellCorrente.Top + _dataGridViewObject.Top + 2;
					_calendarAssistantObject.Left = rCellCorrente.Right;
                //Si forza l'attivazione della griglia dei giorni del calendario (saltando l'intera gestione del dialogo)
                _calendarAssistantObject.GridCalendarClick();
					break;
				}

			}
		}
        public void RemoveFormClosing(Form pForm)
        {
            pForm.FormClosing -= new FormClosingEventHandler(Form_FormClosing);        
        }		
        /// <summary>
        /// Routes closing the form through the input cycle instead of letting the form close
        /// directly.
        /// </summary>
        public void FormClosing(Form pForm)
		{
			pForm.FormClosing += new FormClosingEventHandler(Form_FormClosing);
		}

        /// <summary>
        /// Closing is always cancelled. Input ends with descriptor 412, and the code handling that
        /// descriptor decides what happens next.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            InputManager._inputKeyDescriptor = new SIOKeyDescriptor(412, 412, false, false, false, 0, "", "", false, 0, null);
            StopInput();
        }	
	}
}
