/*
 * Drives code entry for a SIOLimbo menu and a two-character text box, whose key presses,
 * highlights and selections all write into the shared _command and _key fields. StartInput
 * prepares the box and runs the base input. It loops until the key and the typed code get through
 * a SearchTag lookup, and it warns about codes that match no item. Menu events lead to
 * _limbo_Selected, which sets the command and key for the action and then calls StopInput. Callers
 * get the command through pInputValue and the key as the return value.
 */
using System;
using System.Windows.Forms;
using VALLAREX.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.VideoOffice;
using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Input {
	/// <summary>
	/// Summary description for InputLimboManager. It provides input management for Limbo menu
	/// </summary>
	public class InputLimboManager : InputManager {
		private string				_command;
		private SIOKeyDescriptor	_key;
		/// <summary>
		/// Set when a key press has already settled the result, so _limbo_Selected keeps _command,
		/// and on ExitMenu it clears the flag instead of overwriting the key.
		/// </summary>
		protected bool				_handled;
		public SIOLimbo				_limbo;

		public string Command {
			get { return _command; }
		}

		public SIOKeyDescriptor Key {
			get { return _key; }
		}

		

		public InputLimboManager() {
			// SIO Limbo initialization
			_limbo = new SIOLimbo();
			_limbo.Selected += new SIOLimboHandler(_limbo_Selected);
			_limbo.KeyPressed += new KeyPressEventHandler(_limbo_KeyPressed);
			_limbo.Highlighted += new CommandHandler(_limbo_Highlighted);
			// Text Box initialization
			_textboxObject.KeyPress += new KeyPressEventHandler(_textboxObject_KeyPress);

			_textboxObject.Width = 00;
			// Codes are at most two characters, and shorter ones are padded with a space before
			// lookup.
			_textboxObject.MaxLength = 2;
			_textboxObject.Text = string.Empty;

			// This is the result until a selection happens: the descriptor found for 27 (Escape),
			// with an empty command.
			_key = SIOMainToolbar.FindKeyDescriptor(27, false, false, false);
			_command = string.Empty;
		}

		private void _limbo_KeyPressed(object sender, KeyPressEventArgs e) {
			_limbo.LimboMenu.LimboKeyDown = true;

			// Escape leaves through the same path as a menu command, with a two-space value.
			if (e.KeyChar == 27) {
				_handled = true;
				SIOLimboEventArgs limboArgs = new SIOLimboEventArgs("  ", SIOLimbo.LimboKeys.LimboCommand);
				_limbo_Selected(limboArgs);
			}
			else if (e.KeyChar == 13) {
				_key = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
				string temp = _textboxObject.Text;

				// Special commands management
				if (temp.Equals("GO")) {
					_limbo.StartGO();
					_handled = true;
					_key = null;
					_textboxObject.Text = string.Empty;
				}
				else if (temp.Equals("GU")) {
					_limbo.StartGU();
					_handled = true;
					_key = null;
					_textboxObject.Text = string.Empty;
				}

				// A single character is padded to two, so "5" becomes "5 " before
				// CheckLimboSelection sees it.
				if (!temp.Equals(string.Empty)) {
					if (temp.Length < 2) {
						temp = temp + " ";
						_textboxObject.Text = temp;
					}
				}

				bool retVal = this.CheckLimboSelection(_textboxObject.Text);

				if (retVal)
					_command = _textboxObject.Text;
				else {
					_textboxObject.Text = string.Empty;
					this.Reset();
					
				}
					

				_handled = true;
			}
			else if (e.KeyChar == 118) {
				_handled = true;
				SIOLimboEventArgs limboArgs = new SIOLimboEventArgs(_textboxObject.Text, SIOLimbo.LimboKeys.LimboSearch);
				_limbo_Selected(limboArgs);
			}
			else if (e.KeyChar == 8) {
				// Removes the last character of the trimmed text, so "5 " becomes an empty box
				// rather than "5".
				if (_textboxObject.Text.Trim().Length > 0)
					_textboxObject.Text = _textboxObject.Text.Substring(0, _textboxObject.Text.Trim().Length - 1);
			}
			else if (e.KeyChar == '!' && _limbo.EnbleUpDown) {
				_command = "PU";
				_handled = true;
				SIOLimboEventArgs limboArgs = new SIOLimboEventArgs(_command, SIOLimbo.LimboKeys.LimboUpAndDown);
				_limbo_Selected(limboArgs);
			}
			else if (e.KeyChar == '"' && _limbo.EnbleUpDown) {
				_command = "PD";
				_handled = true;
				SIOLimboEventArgs limboArgs = new SIOLimboEventArgs(_command, SIOLimbo.LimboKeys.LimboUpAndDown);
				_limbo_Selected(limboArgs);
			}
			else {
				if (Char.IsLetterOrDigit(e.KeyChar)) {
					// When the box is full, a new character starts a fresh code: typing 1, 2, 3
					// shows 1, then 12, then 3.
					if (_textboxObject.Text.Length >= _textboxObject.MaxLength)
						_textboxObject.Text = e.KeyChar.ToString();
					else
						_textboxObject.Text += e.KeyChar;
				}
			}
		}

		private void _limbo_Highlighted(MenuBarItem e) {
			// Highlighting a menu entry puts its Tag in the box, so Enter then takes that code.
			_textboxObject.Text = (string) e.Tag;
		}

		public override SIOKeyDescriptor StartInput(ref string pInputValue, bool pInputAccPoCor, bool pVisibleField) {
			// A code still in the box was refused as the menu closed (ExitMenu): it is warned of first.
			// It is read here, as setting ObjFormat below empties the box.
			string notFoundCode = _textboxObject.Text;
			_handled = false;
			_inputObject = _textboxObject;
			base.InputVisible = true;
			this.InputFocus();
			_textboxObject.ObjFormat = VALLAREXTextBox.Format.Numeric;
			_textboxObject.ObjTextFormat = VALLAREXTextBox.TextFormat.FixedLen;
			LimboSearchTagResult tagResult = null;
			if (!notFoundCode.Equals(string.Empty))
				tagResult = _limbo.SearchTag(notFoundCode);
			
			// The loop repeats while no lookup has confirmed a code, that is while tagResult is
			// null or Item and SubItem are both zero.
			while (tagResult == null || (tagResult.Item == 0 && tagResult.SubItem == 0)) {
				
			// A non-null result at this point can only be a failed lookup, so the user is warned
			// and the next pass starts with no result.
			if (tagResult != null) {
				MessageBox.Show("Scelta " + notFoundCode + " non valida", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tagResult = null;
			}
			
				base.StartInput(ref pInputValue, pInputAccPoCor, pVisibleField);
				// A null key, as Reset leaves it, skips every check and runs input again without a
				// warning.
				if (_key != null) {
					// Any key other than code 271 ends the loop here. With 271, a lookup that
					// returns null ends the loop, and a result naming an item ends it through the
					// loop condition. A zero result saves the code as notFoundCode for the warning
					// on the next pass, and a blank box and command simply restart input.
					if (_key._sioCode != 271 || (!_textboxObject.Text.Trim().Equals(string.Empty)  ||  !_command.Trim().Equals(string.Empty))) {
						if (!_textboxObject.Text.Equals(string.Empty))
							tagResult = _limbo.SearchTag(_textboxObject.Text);
						if (_key._sioCode != 271 || tagResult == null) 
							break;
					
					
						notFoundCode = _textboxObject.Text;
						_textboxObject.Text = string.Empty;
					}
				}
			}
			pInputValue = _command;
			return _key;
		}

		private void _limbo_Selected(SIOLimboEventArgs pArgs) {
			// Unless a key press has already set it, the command is cleared for every action
			// except LimboUpAndDown and LimboSearch, which bring their own value.
			if (!_handled) {
				if (pArgs.Key != SIOLimbo.LimboKeys.LimboUpAndDown && pArgs.Key != SIOLimbo.LimboKeys.LimboSearch)
					_command = string.Empty;
			}

			switch (pArgs.Key) {
				case SIOLimbo.LimboKeys.LimboUpAndDown:
					_command = pArgs.Value;
					// SMS and EMAIL give a blank command with their own descriptors, 402 and 409.
					// Any other value goes into the box, with the Enter descriptor.
					if (_command.Equals("SMS")) {
						_command = "  ";
						_key = new SIOKeyDescriptor(402, 0, false, false, false, 0, "", "", false, 0, null);
						_textboxObject.Text = string.Empty;
					}
					else if (_command.Equals("EMAIL")) {
						_command = "  ";
						_key = new SIOKeyDescriptor(409, 0, false, false, false, 0, "", "", false, 0, null);
						_textboxObject.Text = string.Empty;
					}
					else {
						_textboxObject.Text = _command;
						_key = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
					}
					break;

				case SIOLimbo.LimboKeys.LimboSearch:
					_command = pArgs.Value;
					_textboxObject.Text = _command;
					_key = SIOMainToolbar.FindKeyDescriptor(118, false, false, false);
					_limbo.Close();
					break;

				case SIOLimbo.LimboKeys.ExitMenu:
					// When _handled is set, the key chosen earlier is kept and the flag is cleared
					// for the next exit.
					if (!_handled) {
						// An empty box takes the menu's value. A typed code is padded and must
						// pass CheckLimboSelection.
						if (_textboxObject.Text.Equals("")) {
							_command = pArgs.Value;
						}
						else {
							string temp = _textboxObject.Text;
							if (!_textboxObject.Text.Equals(string.Empty)) {
								if (_textboxObject.Text.Length < 2) {
									temp = temp + " ";
									_textboxObject.Text = temp;
								}
							}
							// A code typed in the box is taken only when the menu holds it enabled; else
							// StartInput refuses it with its warning.
							if (this.CheckLimboSelection(temp))
								_command = temp;
						}
						_key = SIOMainToolbar.FindKeyDescriptor(13, false, false, false);
					}
					else
						_handled = false;
					break;

				case SIOLimbo.LimboKeys.LimboCommand:
					_command = pArgs.Value;
					_key = SIOMainToolbar.FindKeyDescriptor(27, false, false, false);
					break;

				case SIOLimbo.LimboKeys.LimboCorrispettivoAccontoCommand:
					_key = SIOMainToolbar.FindKeyDescriptor(113, false, false, false);
					break;

				case SIOLimbo.LimboKeys.LimboPoliceCommand:
					_key = SIOMainToolbar.FindKeyDescriptor(118, false, false, false);
					break;
			}
			
			this.StopInput();
		}

		public override void StopInput() {
			// Up and down are turned off each time input stops, so EnbleUpDown must be set again
			// before the next run.
			_limbo.EnbleUpDown = false;
			_limbo.Close();
			base.StopInput();
		}

		/// <summary>
		/// It sets the Limbo menu visual object properties.
		/// </summary>
		/// <param name="pTop">TOP position of the menu</param>
		/// <param name="pLeft">LEFT position of the menu</param>
		/// <param name="pHeight">HEIGHT of the menu</param>
		/// <param name="pWidth">WIDTH of the menu</param>
		public void LocateLimboObject(int pTop, int pLeft, int pHeight, int pWidth) {
			_limbo.Top = pTop;
			_limbo.Left = pLeft;
			_limbo.Height = pHeight;
			_limbo.Width = pWidth;
		}

		/// <summary>
		/// It sets the Input(Text Box) visual object properties.
		/// </summary>
		/// <param name="pTop">TOP position of the text box</param>
		/// <param name="pLeft">LEFT position of the text box</param>
		/// <param name="pHeight">HEIGHT of the textbox</param>
		/// <param name="pWidth">WIDTH of the textbox</param>
		public void LocateInputObject(int pTop, int pLeft, int pHeight, int pWidth) {
			_textboxObject.Top = pTop;
			_textboxObject.Left = pLeft;
			_textboxObject.Height = pHeight;
			_textboxObject.Width = pWidth;

		}

		private void _textboxObject_KeyPress(object sender, KeyPressEventArgs e) {
			// Escape and Enter typed in the box take the menu paths: Escape as LimboCommand, and
			// Enter as ExitMenu with the padded text.
			if (e.KeyChar == 27) {
				SIOLimboEventArgs limboArgs = new SIOLimboEventArgs("  ", SIOLimbo.LimboKeys.LimboCommand);
				_limbo_Selected(limboArgs);
			}

			else if (e.KeyChar == 13) {
				string temp = _textboxObject.Text;

				if (!temp.Equals(string.Empty)) {
					if (temp.Length < 2) {
						temp = temp + " ";
						_textboxObject.Text = temp;
					}
				}

				SIOLimboEventArgs limboArgs = new SIOLimboEventArgs(temp, SIOLimbo.LimboKeys.ExitMenu);
				_limbo_Selected(limboArgs);
			}

			((VALLAREXTextBox) sender).Focus();
		}

		public VALLAREXTextBox GetTextBoxObject() {
			return _textboxObject;
		}

		protected bool CheckLimboSelection(string pSel) {
			bool retVal = false;

			// Accepts a code only when SearchTag finds it with a positive Item or SubItem. A null
			// result, or both values zero, rejects it.
			LimboSearchTagResult tagResult = _limbo.SearchTag(pSel);
			if (tagResult != null) {
				if (tagResult.Item > 0 || tagResult.SubItem > 0)
					retVal = true;
			}

			return retVal;

		}

		public void InitializeTextBox() {
			// Does the same preparation as the start of StartInput, but without its loop.
			_handled = false;
			_inputObject = _textboxObject;
			InputVisible = true;
			InputFocus();
			_textboxObject.ObjFormat = VALLAREXTextBox.Format.Numeric;
			_textboxObject.ObjTextFormat = VALLAREXTextBox.TextFormat.FixedLen;
		}

		public void Reset() {
			// A null key makes the StartInput loop run input again.
			this._command = string.Empty;
			this._key = null;
			
		}
	}
}
