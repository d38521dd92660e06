using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;


namespace VALLAREX.Windows.Forms
{
	public class VALLAREXTextBox: System.Windows.Forms.TextBox, VALLAREX.Windows.Forms.IWKIControl
	{
		
		#region properties
		// campo di annotazione iconnesso ad un campo di escussione
		const string CAMPO_ANNOTAZIONE = "ca_";

		// click left o right mouse
		const int WM_LBUTTONDOWN        = 0x0201; // Left mousebutton down
		const int WM_RBUTTONDOWN        = 0x0204; // Right mousebutton down
		const int WM_PAINT              = 0x000F;
		const int WM_PASTE              = 0x0302;

		protected static Pen _borderLight = new Pen(Color.FromArgb(241, 202, 127));
		public int TopRC = 0;
		public int LeftRC = 0;
		private int intCurrentCursorPosition;

		protected bool _chromeLike = true;
		public bool ChromeLike
		{
			get { return this._chromeLike; }
			set { this._chromeLike = value; }
		}
		
		// Buffering
		protected bool _bufferig = false;
		public bool Buffering
		{
			get { return _bufferig; }
			set { _bufferig = value; }
		}

		public int HeightRC = 0;
		public int WidthRC = 0;
		public bool EnabledKey = false;
		public char[] KeyList;
		public int Tipo = 0; // 1=deve essere compilato
		public int Specie = 0; // 11=lettura; 12=lettura+compilazione; 13= compilazione+verifica; 14=compilazione;
		public int Chiusura = 0; // 1=sicura
		// stabilisce se ci sono solo cifre ed eventuell punteggiatura
		protected bool _isAlfaNumerico;
		public bool IsAlfaNumerico
		{
			get {return _isAlfaNumerico;}
			set {_isAlfaNumerico = value;}
		}

		// Stabilisce se una casella è alfabetica
		protected bool _isAlphabetical;
		public bool IsAlphabetical
		{
			get{return _isAlphabetical;}
			set{_isAlphabetical = value;}
		}

		protected bool _keyElab;
		protected int _keyPressTextLength;
		// Alfanumerica con possibilità di editazione
		protected bool _isAlfaNumericoEditato;
		public bool IsAlfaNumericoEditato
		{
			get {return _isAlfaNumericoEditato;}
			set {_isAlfaNumericoEditato = value;}
		}

		// Un campo di annotazione è connesso ad un campo di escussione
		// e quindi può avere unb colore diverso
		protected bool _isCampoAnnotazione;
		public bool IsCampoAnnotazione
		{
			get {return _isCampoAnnotazione;}
			set {_isCampoAnnotazione = value;}
		}

		// Serve per disabilitare delete e backspace
		protected bool _inputDisabled;
		public bool InputDisabled
		{
			set {_inputDisabled = value;}
		}

		private bool _decimalPressed;

		protected Pen _borderParent;

		protected bool _gestEventAssigned=false;
		public bool GestEventAssigned
		{
			get {return _gestEventAssigned;}
			set {_gestEventAssigned = value;}
		}

		private VALLAREX.Windows.Forms.VALLAREXTextBox.Format FormatSelected;
		private VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat DateFormatSelected; 
		public bool ThousandSeparator;
		private int DecimalDigitLen;
		private int IntegerDigitLen;
		private VALLAREX.Windows.Forms.VALLAREXTextBox.SignType _signValue;
		private VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat TextFormatSelected;
		public const char SEP_DECIMAL = ',';
		public const char SEP_THOUSAND = '.';
		public const char SIGN_PLUS = '+';
		public const char SIGN_MINUS = '-';
		public const char SEP_DATE = '/';

		protected bool _noInputChar = false;

		protected bool _redraw = true;
		protected bool _elabNumNewMode = true;
		protected string _pswText = "";

		public bool elabNumNewMode
		{
			get {return _elabNumNewMode;}
			set {_elabNumNewMode = value;}
		}
        #endregion
        #region overloaded methods
		public VALLAREXTextBox()
		{
			InitializeComponent();
			ThousandSeparator = false;
			DecimalDigitLen = 0;
			IntegerDigitLen = 10;
			Sign = VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.OnlyPositive;
		}

		private void InitializeComponent()
		{
			this.GotFocus += new System.EventHandler(gotFocus);
			this.Leave += new System.EventHandler(VALLAREXTextBox_Leave);
			this.KeyUp += new KeyEventHandler(VALLAREXTextBox_KeyUp);
		}

		private void gotFocus(object sender, EventArgs e)
		{
			VALLAREXTextBox c = null;
			try
			{
				c = (VALLAREXTextBox)sender;
			}
			catch (InvalidCastException)
			{
				c = null;
			}
		}

		public bool IsDate()
		{
			return ObjFormat == VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date;
		}

        /// <summary>
        /// Every key is treated as an input key, so Tab, arrows and Enter reach OnKeyDown and
        /// OnKeyPress instead of being used by the form for navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
		{
			return true;
		}

		/// <summary>
		/// Reformats after each key release except navigation, Tab and Shift, so that cursor
		/// movement does not rewrite the text.
		/// </summary>
		public void VALLAREXTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			if(!_inputDisabled && !isAMoveKey(e.KeyCode) && e.KeyCode!=Keys.Tab && e.KeyCode != Keys.ShiftKey)
			{
				switch (FormatSelected)
				{
					case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date:
						this.TextDate_KeyUp(sender, e);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number:
						this.TextNum_KeyUp(sender, e);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text:
						this.TextText_KeyUp(sender, e);
						break;
				}
			}
			_redraw = true;
		}

		//-------------------------------------------------------------------------------------------------------------
		private void VALLAREXTextBox_Leave(object sender, EventArgs e)
		{
			switch (FormatSelected)
			{
				case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date:
					if (fmtDateControl() != 0)
						errorProvider("Formato errato");
					break;
				case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number:
					if(_elabNumNewMode)
						fmtNumNewNoInput(true, base.Text);
					else
						fmtNum(Keys.Space,true);
					break;
				case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text:
					fmtText(true);
					break;
			}
		}

		public void VALLAREXTextBox_KeyDown(object sender, KeyEventArgs e)
		{
		}

		public void VALLAREXTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		//Gestione date
		private void TextDate_KeyPress(object sender, KeyPressEventArgs e)
		{
			this._keyElab = false;

			if (char.IsLetter(e.KeyChar))
			{
				e.Handled = true;
			}
			else if (char.IsDigit(e.KeyChar) || e.KeyChar == SEP_DATE)
			{
				e.Handled = false;
				this._keyElab = true;
			}
			else if (e.KeyChar == 8)
			{
				e.Handled = false;
				this._keyElab = false;
			}
			else
				e.Handled = true;
				
		}
		private void TextDate_KeyUp(object sender, KeyEventArgs e)
		{
			fmtDate(true);
		}


		//Gestione numeri
		private void TextNum_KeyUp(object sender, KeyEventArgs e)
		{
			// gestione pulsante shift premuto
			if (!_elabNumNewMode)
			{
				fmtNum(e.KeyCode,false);
			}
		
		}

		/// <summary>
		/// Older key filter: a digit is accepted only if the text with it inserted still fits the
		/// digit limits. '.' is always rejected, because thousands separators are added by the
		/// formatter, and ',' is accepted only when decimals are configured.
		/// </summary>
		private void TextNum_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (char.IsDigit(e.KeyChar))
			{

				// Prima di eseguire il controllo del formato, simula l'inserimento
				// del carattere in posizione di cursore
				string sNuovoValore = this.InsertChar(e.KeyChar);

				if (fmtNumControl(sNuovoValore))
					//se la cifra è accettabile
					e.Handled = false;
				else
					e.Handled = true;

				return;
			}

			if (e.KeyChar == 8)
			{
				//Se il carattere è un backspace
				e.Handled = false;
				return;
			}

			if (Char.IsControl(e.KeyChar))
			{
				e.Handled = false;
				return;
			}

			if (e.KeyChar == SEP_THOUSAND)
			{
				// separatore delle migliaia
				e.Handled = true;
				return;
			}
			
			if (e.KeyChar == SEP_DECIMAL)
			{
				//separatore dei decimali
				if(this.DecimalDigitLen > 0)
					e.Handled = false;
				else {
					e.Handled = true;
				}
				return;
			}
			
			if (e.KeyChar == SIGN_PLUS || e.KeyChar == SIGN_MINUS)
			{
				//segno
				if (e.KeyChar == SIGN_PLUS)
				{
					// OnlyPositive accepts no sign at all, MinusSigned accepts only '-', and
					// Signed accepts both.
					if (this.Sign == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.OnlyPositive || 
						this.Sign == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.MinusSigned)
						e.Handled = true;
					else
						e.Handled = false;

					return;
				} 
				else if (e.KeyChar == SIGN_MINUS)
				{
					if (this.Sign == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.OnlyPositive)
						e.Handled = true;
					else
						e.Handled = false;

					return;
				}
			}
			e.Handled = true;

		}

		/// <summary>
		/// Keeps _pswText in step with Delete and Backspace in password mode, because the box only
		/// shows asterisks. Copy and paste with Ctrl are blocked.
		/// </summary>
		private void TextText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password)
			{
				if (e.Control)
				{
					// Ctrl-c e ctrl-v
					if (e.KeyCode == Keys.C || e.KeyCode == Keys.V)
					{
						e.Handled = true;
						return;
					} 
				}

				if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
				{
					// correggo la stringa Text per password
					if (this.SelectionLength > 0)
					{
						// This runs on KeyDown, before the base TextBox removes the selection, so
						// the current selection still describes what will be deleted.
						this._pswText = this._pswText.Substring(0, this.SelectionStart) + 
							this._pswText.Substring(this.SelectionStart + this.SelectionLength);
					}
					else if (e.KeyCode == Keys.Delete)
					{
						if (this.SelectionStart < this.Text.Length)
						{
							if (this.SelectionStart < this.Text.Length -1)
							{	
								this._pswText = this._pswText.Substring(0, this.SelectionStart) + 
									this._pswText.Substring(this.SelectionStart + 1);
							}
							else
								this._pswText = this._pswText.Substring(0, this.SelectionStart);
						}
					} 
					else if (e.KeyCode == Keys.Back)
					{
						if (this.SelectionStart > 0)
						{
							if (this.SelectionStart < this.Text.Length)
							{
								this._pswText = this._pswText.Substring(0, this.SelectionStart - 1) + 
									this._pswText.Substring(this.SelectionStart);
							}
							else
								this._pswText = this._pswText.Substring(0, this.SelectionStart - 1);
						}
					}
				}
			}
		}

		
		//Gestione text
		private void TextText_KeyUp(object sender, KeyEventArgs e)
		{
			if (this._keyElab)
				this.fmtText(false);
		}

		/// <summary>
		/// Filters and applies text keystrokes. In password mode the real characters go into
		/// _pswText while the box shows asterisks. In other modes the case conversion, the
		/// letter/digit rules and MaxLength are enforced, and the key is inserted manually.
		/// </summary>
		private void TextText_KeyPress(object sender, KeyPressEventArgs e)
		{
		
			// Fields named with the "ca_" prefix get no filtering at all.
			if(this.Name.StartsWith(CAMPO_ANNOTAZIONE))
				return;

			int selectionStart;
			
			if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password)
			{
				this._keyElab = false;

				// Only printable ASCII from '!' to '~' goes into the password; space is excluded.
				if ((e.KeyChar > ' ') && (e.KeyChar < 127)) 
				{
					// _pswText must stay the same length as the displayed asterisks, because the
					// displayed selection indices are used directly on it.
					this._pswText = this._pswText.Substring(0, this.SelectionStart) + e.KeyChar +
						this._pswText.Substring(this.SelectionStart + this.SelectionLength);
					selectionStart = this.SelectionStart;

					string s;
					if (this._pswText.Length == 0)
					{
						s = "";
					} else {
						s = new string('*', this._pswText.Length);
					}

					
					base.Text = s;

					
					if (s.Length > selectionStart)
						this.SelectionStart = selectionStart + 1;
					else
						this.SelectionStart = 0;

					e.Handled = true;
					return;
				} 
			
				if (e.KeyChar == 8) 
				{
					e.Handled = false;
					return;
				}

				e.Handled = true;
				
				
				return ;
			}


			if(Char.IsLetterOrDigit(e.KeyChar) || Char.IsPunctuation(e.KeyChar) || 
				Char.IsSeparator(e.KeyChar) ||Char.IsSymbol(e.KeyChar))
			{
				//Controllo valore validità dato numerico
				if (this._isAlfaNumericoEditato)
				{
					if (!this.SIOLetteraOrNumero(e.KeyChar))
					{
						e.Handled = true;
						return;
					}
				}

				// Controllo per alfabetico
				if (!SIOLetteraOrNumero(e.KeyChar) && !Char.IsSeparator(e.KeyChar) &&
					!Char.IsPunctuation(e.KeyChar) && this.IsAlfaNumerico)
				{
					e.Handled = true;
				}
				else
				{
					if (char.IsDigit(e.KeyChar) && this._isAlphabetical)
					{
						e.Handled = true;
						return;
					}

					if (this.IsAlfaNumerico)
					{
						if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.None ||
							this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Uppercase)
						{
							if (!this.SIOLetteraOrNumero(e.KeyChar))
							{	
								if (!e.KeyChar.Equals(' '))
								{
									e.Handled = true;
									return;
								}
							}
						}
					}

					this._keyElab = false;

					// Conversione maiuscolo e minuscolo
					char c = e.KeyChar;
				
					if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Uppercase ||
						this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Lowercase)
					{
						if (Char.IsLetter(c))
						{
							if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Uppercase
								&& Char.IsLower(e.KeyChar))
								c = Char.ToUpper(c);
							else if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Lowercase
								&& Char.IsUpper(e.KeyChar))
								c = Char.ToLower(c);
						}
					}
				
				
					string s_New = this.InsertChar(c);

					// Controlla se il suo inserimento non fa superare la lunghezza massima del campo
					if (s_New.Length > this.MaxLength)
					{
						// Se il cursore è prima dell'ultima posizione del campo
						if (this.SelectionStart < this.MaxLength - 1)
						{
							int cPos = this.SelectionStart;

							// Toglie il carattere inserito nell'ultima posizione valida del campo
							// ecd il successivo per far rispettare le dimensione del campo
							s_New = s_New.Substring(0, this.SelectionStart + 1) + 
								s_New.Substring(this.SelectionStart + 2, this.MaxLength - (this.SelectionStart + 1));
							

							this.Text = s_New;
							this.SelectionStart = cPos + 1;
							this.SelectionLength = 0;

							e.Handled = true;
						} 
						else 
						{
							// Se il cursore è nella posizione dell'ultimo carattere 
							// oppure oltre, inserisce il nuovo carattere nell'ultima posizione
							s_New = s_New.Substring(0, s_New.Length-2);
							this.Text = s_New;
							this.SelectionStart = s_New.Length;
							this.SelectionLength = 0;

							s_New = this.InsertChar(c);
							this.Text = s_New;
							this.SelectionStart = s_New.Length;
							this.SelectionLength = 0;

							e.Handled = true;
						}
					} 
					else 
					{
						// Inserimento nel campo
						selectionStart = this.SelectionStart;
						this.Text = s_New;

						// Controlla se la nuova posizione è valida, diversamente la
						// posizione è collocata all'inizio del campo
						if (s_New.Length > selectionStart)
							this.SelectionStart = selectionStart + 1;
						else
							this.SelectionStart = 0;
						e.Handled = true;
					}
				}
				return;
			}

			if (e.KeyChar == 8)
			{
				// Backspace after a trailing line break removes both characters of "\r\n" at once.
				if (this.Text.EndsWith("\r\n")) 
				{
					this.Text = this.Text.Substring(0, this.Text.Length - 2);
					this.SelectionStart = this.Text.Length;
					e.Handled = true;
					return;
				}
			
				// Simula la cancellazione che avverrà sulla stringa per vedere se
				// non superi la lunghezza massima del campo
				// Usa bElab per capire se può procedere alla cancellazione del cursore nel campo
				// o se il cursore si trova collocato all'inizio
				bool bElab = true;
				string s = "";
				if (this.SelectionLength > 0)
				{
					s = (
						this.Text.Substring(0, this.SelectionStart) + 
						this.Text.Substring(this.SelectionStart + this.SelectionLength)
						);
				} 
				else 
				{
					if (this.SelectionStart > 0)
					{
						s = (
							this.Text.Substring(0, this.SelectionStart - 1) +
							this.Text.Substring(this.SelectionStart + this.SelectionLength)
							);
					}
					else			
						bElab = false;
				}

				if (bElab)
				{
					// A deletion that still leaves the text longer than MaxLength is blocked, so
					// Text set from code beyond the limit cannot be shortened one character at a
					// time.
					if (s.Length > this.MaxLength)
					{
						// Si è tentato di fare l'overflow del campo, quindi non permette il backspace
						e.Handled = true;
						return;
					}
				
					int i = this.SelectionStart;
					int j = this.SelectionLength;

					this.Text = s;

					if (j == 0)
					{
						if (s.Length >= i)
						{
						
							if (s.Length > 0)
							{
								this.SelectionStart = i-1;
							} else {
								this.SelectionStart = 0;
							}
						}
						else 
						{
							this.SelectionStart = s.Length;
						}
			
					} else {
						this.SelectionStart = i;
					}

					e.Handled = true;
					return;
				}

				e.Handled = true;
				return ;
			}

			if (e.KeyChar == '\r' || e.KeyChar == 27 || e.KeyChar == '\t')
			{ 
				e.Handled = true;
				return;
			}
		}


		//funzioni generali
		public VALLAREX.Windows.Forms.VALLAREXTextBox.Format ObjFormat 
		{
			get {return FormatSelected;}
			// Changing the format clears the text, so the format must be set before any value is
			// assigned.
			set 	
			{
				FormatSelected = value;
				base.Text = string.Empty;
			}
		}

		public VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat ObjDateFormat
		{
			get 
			{
				if (this.FormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date)
					return DateFormatSelected ; 
				else
					return VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.None;
			}
			set 
			{
				if (this.FormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date)
				{
					DateFormatSelected = value;
					base.Text = "";
					// MaxLength follows the mask length, so the date format must be set after
					// ObjFormat is set to Date; before that, this setter does nothing.
					this.MaxLength = DateVoidField().Length;
				}
			}
		}

		public VALLAREX.Windows.Forms.VALLAREXTextBox.SignType Sign
		{ 
			get {return _signValue;}
			set {_signValue = value;}
		}

		public int DecimalDigit 
		{
			get {return DecimalDigitLen;}
			set {DecimalDigitLen = value;}
		}

		public VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat ObjTextFormat 
		{
			get 
			{
				if (this.FormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text)
					return TextFormatSelected ; 
				else 
					return VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.None;
			}
			set 
			{
				// In password mode the control is disabled and re-enabled.
				if (value == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password) 
				{
					// Abilita e ridisabilita il controllo 
					this.Enabled = false;
					this.Enabled = true;
				}
	
				// The text format is stored only when ObjFormat is already Text; otherwise the
				// value is ignored.
				if (this.FormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text)
				{
					TextFormatSelected = value;
					base.Text = "";
					this._pswText = "";
				}
			}
		}
		public int IntegerDigit 
		{
			get {return IntegerDigitLen;}
			set {IntegerDigitLen = value;}
		}

		/// <summary>
		/// Validates the date on leaving by building a DateTime from the parsed parts; an empty
		/// text or an untouched mask counts as valid. It always returns 0, so errors are reported
		/// only through errorProvider.
		/// </summary>
		private int fmtDateControl()
		{
			// Verifica validità data
			if (!this.Text.Equals(DateVoidField()) && !this.Text.Equals(""))
			{
				try
				{
					int gg = 1;
					int mm = 1;
					int aa = 1;

					switch (DateFormatSelected)
					{
						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yy:
						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yyyy:
							gg = this.day;
							mm = this.month;
							aa = this.year1;
                            // The constructed DateTime is discarded; it exists only so the
                            // constructor throws on an impossible date such as 31/02.
                            DateTime myDate = new System.DateTime(aa, mm, gg);
							break;

						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.mm_yy:
						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.mm_yyyy:
							mm = this.month;
							aa = this.year1;
                            // The day stays at 1 here, so only the month and year are checked.
                            DateTime myDate1 = new System.DateTime(aa, mm, gg);
							break;

						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yy:
						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yyyy:
							aa = this.year1;
                            DateTime myDate2 = new System.DateTime(aa, mm, gg);
							break;

						// A year range needs the second year to be strictly greater, so 2020/2020
						// is an error.
						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yy_yy:
						case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yyyy_yyyy:
							aa = this.year1;
							int aa1 = this.year2;
	
							if (aa1 <= aa)
							{
								errorProvider("Formato errato");
							}
							break;
					}
				}
				catch
				{
					errorProvider("Formato errato");
				}
			}

			return 0;

		}

		private int day 
		{
			get 
			{
				int ret = -1;
				switch (DateFormatSelected)
				{
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yy:
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yyyy:
						ret = this.val(0, 2);
						break;
				}
				return ret;

			}
			set{}
		}

		private int month 
		{
			get {
				int ret = -1;
				switch (DateFormatSelected)
				{
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.mm_yy:
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.mm_yyyy:
						ret = this.val(0, 2);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yy:
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yyyy:
						ret = this.val(3, 2);
						break;
				}
				return ret;
			}
			set{}
		}

		private int year1 
		{
			get {
				int ret = -1;
				switch (DateFormatSelected)
				{
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yy:
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yy_yy:
						ret = this.val(0, 2);
						ret = year224(ret);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yyyy_yyyy:
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yyyy:
						ret = this.val(0, 4);
						break;
					// Two-digit years are pivoted only for the yy and yy_yy formats; for mm_yy and
					// dd_mm_yy the raw value is returned, so "03/24" gives the year 24.
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.mm_yy:
						ret = this.val(3, 2);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.mm_yyyy:
						ret = this.val(3, 4);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yy:
						ret = this.val(6, 2);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.dd_mm_yyyy:
						ret = this.val(6, 4);
						break;
				}

				return ret;
			}
			set{}
		}

		private int year2 
		{
			get {
				int ret = -1;
				switch (DateFormatSelected)
				{
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yyyy_yyyy:
						ret = this.val(5, 4);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.DateFormat.yy_yy:
						ret = this.val(3, 2);
						break;
				}

				return ret;
			}
			set{}
		}

		/// <summary>
		/// Reads a fixed slice of the raw text as an integer. Substring throws when the text is
		/// shorter than posStart + length, and int.Parse throws on non-digits; fmtDateControl
		/// catches both as a format error.
		/// </summary>
		private int val (int posStart, int length) 
		{
			string s = base.Text.Substring(posStart,length);
			// A '_' at index 0 is not caught here, because the test is "> 0"; int.Parse then
			// throws on it instead.
			if (s.IndexOf("_") > 0)
				throw new System.Exception("errore nel formato");

			return int.Parse(s);
		} 

		/// <summary>
		/// Indexed by the DateFormat enum value, so the order of these masks must match the enum:
		/// each entry is the empty mask for that format, and its length becomes MaxLength.
		/// </summary>
		private string[] DateFormatStr = 
			{
				"", 
				"__", 
				"__/__",	
				"__/__",	
				"__/____",	
				"____/____",	
				"__/__/__",	
				"__/__/____",
				"____"
			};

		/// <summary>
		/// Returns the empty mask for the current date format; the date parser and the date
		/// formatter both rely on its '/' positions.
		/// </summary>
		private string DateVoidField()
		{
			// Setta composizione caratteri vuoti del campo data
			return DateFormatStr[(int)(DateFormatSelected)];
		}

		protected bool SuppressTrailingZeroVal = true;
		protected bool SuppressLeadingZeroVal = true;

		public bool SuppressLeadingZero
		{
			get { return this.SuppressLeadingZeroVal; }
			set { this.SuppressLeadingZeroVal = value; }
		}

		public bool SuppressTrailingZero
		{
			get { return this.SuppressTrailingZeroVal; }
			set { this.SuppressTrailingZeroVal = value; }
		}

		
		private void fmtNum(Keys pInputKey, bool pFinal)
		{
			// Elabora numero
			if (base.Text != "" && pInputKey != Keys.ShiftKey) 
			{
				string strNum = "";
				int iPosition = 0;
				this.fmtNumCore(pInputKey, pFinal, base.Text, ref strNum, ref iPosition);

				base.Text = strNum;

				if (!pFinal) 
				{
					this.SelectionStart = iPosition;
				}
			}
		}

		// Deprecated
		// sostituita da funzione fmtNumNewCore
		// che elabora numeri e punti (in input) escludendo i caratteri + e - dal computo
		private void fmtNumCore(Keys pInputKey, bool pFinal, string pSourceString,
			ref string pResultString, ref int pSelectionStart)
		{
			//Elab formati
			string segno = "";
			int pos = -1;
			string strNum = "";
			string strDecimal = null;
			string strInteger = null;
			int pp = 0;

			//Posizione del cursore
			int cpos = this.SelectionStart;

			//Intercetta i casi in cui il campo contenga una stringa di lunghezza maggiore di zero
			if (pSourceString != "")
			{
				//Stab posizione segno
				strNum = pSourceString;

				// Conteggia i minus e i plus x compensare il cursore
				int gg = this.countCharBeforePosition(strNum, SIGN_MINUS, cpos - 1);
				int hh = this.countCharBeforePosition(strNum, SIGN_PLUS, cpos - 1);

				//Stab segno
				if (pInputKey == Keys.OemMinus || pInputKey == Keys.Subtract)
				{
					segno = SIGN_MINUS.ToString();
				} else 
				if (pInputKey == Keys.Oemplus || pInputKey == Keys.Add)
				{
					segno = SIGN_PLUS.ToString();
				}  else 
				{
					pp = strNum.IndexOf(SIGN_MINUS);
					if (pp >= 0)
					{
						char c =SIGN_MINUS;
						segno = c.ToString();
					}
					else
					{
						segno = SIGN_PLUS.ToString();
					}
				}
				strNum = strNum.Replace(SIGN_MINUS.ToString(), "");
				strNum = strNum.Replace(SIGN_PLUS.ToString(), "");

				//Stab posizione separatore decimale
				pos = strNum.IndexOf(SEP_DECIMAL, 0);

				//Distingue se scrivere sia interi che decimali
				if (pos >= 0)
				{
					//Se ci sono i decimali
					//Stacca interi e decimali
					strInteger = strNum.Substring(0, pos);
					if (this.DecimalDigitLen > 0)
					{
						strDecimal = strNum.Substring(pos + 1).Replace(SEP_DECIMAL.ToString(), "");
					}
				} else 
				{
					//Se non ci sono decimali
					strInteger = strNum;
				}

				//Controlla se digit decimali, comprese cifre zero vanno in out
				if (pFinal && !this.SuppressTrailingZeroVal) 
				{
					if (strDecimal == null)
					{
						strDecimal = new string('0',this.DecimalDigitLen);
					} else {
						strDecimal = strDecimal + new string('0',this.DecimalDigitLen);
					}
				}

				// Conteggia le cifre di miglia precedenti alla posizione cursore per completare la compensazione
				// compensa partendo dalla posizione del cursore allineandosi alle cifre di migliara
				// dovrà essere compensato il numero degli spazi aggiunti per migliara
				int offset = this.countCharBeforePosition(strInteger, SEP_THOUSAND, cpos);

				//Toglie punteggiature parte intera
				strInteger = strInteger.Replace(SEP_THOUSAND.ToString(), "");


				//controllo valore massimo parte decimale
				//1) Se in formattazione finale
				//..a)elimino punti sulla parte intera
				bool bFollow;
				if (pFinal == true)
				{
					// Elimina gli zero all'inzio e allinea la stringa in base alla lunghezza massima
					if (this.SuppressLeadingZeroVal) 
					{
						// Sopprime gli zero iniziali oppure allinea la stringa aggiungendo gli 
						// zero in base alla lunghezza massima del campo
						bFollow = false;
						pp = 0;
						while(pp >= 0 && pp < strInteger.Length - 1 && !bFollow)  
						{
							if (strInteger.StartsWith("0"))
							{
								strInteger = strInteger.Substring(1);
							} else 
							{
								bFollow = true;
							}
						}
					} else 
					{
						// Controformattazione : allinea la stringa in base alla lunghezza massima del campo
						strInteger = new string('0',this.DecimalDigitLen)  + strInteger;
					}
					// Excess integer digits are cut from the left, so with 3 integer digits
					// "12345" becomes "345".
					strInteger = strInteger.Substring(Math.Max(0,strInteger.Length - this.IntegerDigitLen));
				
					//..b)se parte decimale
					if (strDecimal != null) 
					{
						strDecimal = strDecimal.Substring(0, Math.Min(strDecimal.Length , this.DecimalDigitLen));
						if (this.SuppressTrailingZeroVal) 
						{
							// Elimina gli zero finali
							bFollow = false;
							pp = 0;
							while(pp >= 0 && pp < strDecimal.Length && !bFollow) 
							{
								if (strDecimal.EndsWith("0"))
								{
									strDecimal = strDecimal.Substring(0, strDecimal.Length - 1);
								} else 
								{
									bFollow = true;
								}
							}
						}

						if (!strDecimal.Equals("")) 
						{
							strDecimal= SEP_DECIMAL + strDecimal;
						}
					}
				} else 
				{
					//2)
					//Elabora parte intera
					strInteger = strInteger.Substring(Math.Max(0, strInteger.Length - this.IntegerDigitLen));

					//Elabora parte decimale
					if (strDecimal != null) 
					{
						strDecimal = strDecimal.Substring(0,Math.Min(strDecimal.Length , this.DecimalDigitLen));
						strDecimal = SEP_DECIMAL + strDecimal;
					}

				}

				if (segno == "") 
				{
					if (this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.Signed)
						segno = SIGN_PLUS.ToString();
				} else 
				{
					if (this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.OnlyPositive)
						segno = "";
					else if(this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.MinusSigned && segno == SIGN_PLUS.ToString())
						segno = "";
				}

				// Conteggia le cifre di integer segno forzato e da miglia precedenti alla posizione cursore 
				// per completare la compensazione
				int gg1 = 0;
				//uso la procedura che mette thousands se è stata richiesta
				if (this.ThousandSeparator)
				{
					int i;
					for (i = strInteger.Length - 3; i > 0; i-= 3)
					{
						if (i <= cpos) 
						{
							gg1 = gg1 + 1;
						}
						strInteger = strInteger.Insert(i, SEP_THOUSAND.ToString());
					}
				}

				// posiziona il cursore in Atest
				cpos = Math.Max(0, this.SelectionStart + gg1 - (offset + gg + hh));

				//Distingue se posizionare il segno (e intero+decimale) prima o dopo
				if (this._signLeft == true) 
				{
					pResultString = segno + strInteger + strDecimal;
					// devo spostare il cursore in avanti di un posto se non c'è il segno
					if (segno != "")
						cpos = cpos + 1;

				} else 
				{
					pResultString = strInteger + strDecimal + segno;
				}

				pSelectionStart = cpos;
		
			}
		}

		// Conteggia i caratteri appartenenti alla stringa prima della posizione indicata
		//
		private int countCharBeforePosition(string pS, char pChar, int pPosition)
		{
			int k = 0;
			int t = 0;
			while (k >= 0 && k <= pPosition)
			{
				k = pS.IndexOf(pChar, k);
				if (k >= 0)
				{
					if (k <= pPosition)
					{
						t = t + 1;
					}
					k = k + 1;
				}
			}
			return t;
		}

		/// <summary>
		/// Checks a candidate number after the simulated keystroke. A sign is stripped only from
		/// the first or last position, then the integer and decimal digit counts are compared with
		/// the limits. Empty input is accepted.
		/// </summary>
		private bool fmtNumControl(string pNum)
		{
			// elabora stringa contenente il numero dato in input
			string segno = "";
			int pos = -1;
			string strInteger = "";
			string strDecimal = "";
			bool ret = true;

			if (pNum != "")
			{
				//Stab posizione segno
				segno = pNum.Substring(0, 1);

				//Segno inizio
				if (segno.Equals(SIGN_MINUS.ToString()) || segno.Equals(SIGN_PLUS.ToString()))
				{
					pNum = pNum.Substring(1);
				} else 
				{
					//Segno fine
					segno = pNum.Substring(pNum.Length - 1, 1);
					if (segno.Equals(SIGN_MINUS.ToString()) || segno.Equals(SIGN_PLUS.ToString()))
					{
						pNum = pNum.Substring(0, pNum.Length - 1);
					} else 
					{
						//segno assente
						segno = "";
					}
				}


				//Stab posizione separatore decimale
				pos = pNum.IndexOf(SEP_DECIMAL, 0);

				//Distingue se scrivere sia interi che decimali
				if (pos >= 0)
				{
					//Se ci sono i decimali
					//Stacca interi e decimali
					strInteger = pNum.Substring(0, pos);
					if (this.DecimalDigitLen > 0)
					{
						strDecimal = pNum.Substring(pos + 1).Replace(SEP_DECIMAL.ToString(), "");
					}
				} else 
				{
					//Se non ci sono decimali
					strInteger = pNum;
				}

				//Toglie punteggiature parte intera
				strInteger = strInteger.Replace(SEP_THOUSAND.ToString(), "");
				strDecimal = strDecimal.Replace(SEP_THOUSAND.ToString(), "");


				//Controllo valore massimo parte decimale
				//Elabora parte intera
				if (this.IntegerDigitLen < strInteger.Length)
				{
					ret = false;
				} else if (this.DecimalDigitLen < strDecimal.Length)
				{
					ret = false;
				}
			}

			return ret;
		}


		private void fmtTextCore(bool pFinal, string pSourceString,
			ref string pResultString, ref int pSelectionStart)
		{
			// Non elabora nulla
			pResultString = pSourceString;
		}

		//procedura elaborazione stringa
		private void fmtText(bool pFinal)
		{
		}

		//Procedure controllo data
		private void fmtDateCore(bool pFinal, string pSourceString,
			ref string pResultString, ref int pSelectionStart)
		{
			//controlla se dentro la DaTa ci sono "solo i numeri necessari)
			//al completamento della data corrente
			int gg = 0;
			int offset = 0;
			int cpos = this.SelectionStart;
			// Counts the '/' characters before the cursor in the old text, so the cursor can be
			// shifted back by that many once the separators are removed.
			do
			{
				gg = pSourceString.IndexOf(SEP_DATE,gg);
				// The test is "gg > 0", so a '/' at index 0 ends the loop without being counted.
				if (gg > 0)
				{
					if (gg < cpos)
					{
						offset = offset + 1;
					}
					gg = gg + 1;
				}
			}
			while (gg > 0 && gg < cpos);

			System.Text.StringBuilder Str_buff = new System.Text.StringBuilder(pSourceString);
			Str_buff.Replace("_", "");
			Str_buff.Replace(SEP_DATE.ToString(), "");

			string DataLiteralVoid = DateVoidField();
	
			int gg1 = 0;
			int gg2 = 0;

			while (gg1 >= 0 && gg1 < Str_buff.Length)
			{
				gg1 = DataLiteralVoid.IndexOf(SEP_DATE,gg1);
				if (gg1 >= 0 && gg1 < Str_buff.Length)
				{
					// The separator is inserted in place, so the next search resumes one position
					// later in the mask, and the mask and the buffer stay aligned.
					Str_buff.Insert(gg1, SEP_DATE);
					if (gg1 < cpos)
					{
						gg2 = gg2 + 1;
					}
					gg1 = gg1 + 1;
				}
			}
			//qui CE LE SLASH LO SONO TUTTI)
		
			// Cursore posizionato
			int cpos2 = Math.Max(0, this.SelectionStart + gg2 - offset); 
			
			//devo metterci per forza tutti i caratteri nello stesso ordine della maschera
			string xs =  Str_buff.ToString();
			// Typing past the end of the mask is truncated to the mask length.
			xs = xs.Substring(0, Math.Min(xs.Length, DataLiteralVoid.Length));
			pResultString = xs;
			pSelectionStart = cpos2;
		}

		private void fmtDate(bool pFinal)
		{
			string pString = base.Text;
			int pSelectionStart = 0;

			this.fmtDateCore(pFinal, pString, ref pString, ref pSelectionStart);

			base.Text = pString;
			this.SelectionStart = pSelectionStart;
		}

		/// <summary>
		/// Two-digit year pivot: 0-49 maps to 2000-2049 and 50-99 to 1950-1999, so 49 gives 2049
		/// and 50 gives 1950.
		/// </summary>
		private int year224(int y) 
		{
			if (y < 50)  
			{
				return y + 2000;
			}
			else
			{
				return y + 1900;
			}
		}

		//error handling generico
		private void errorProvider(string pMessage)
		{
		}

		//INIZIO PER VERSIONE ASTEST
		#endregion
		#region ATest
		//
		// ATest: overload delle proprietà
		//
		public override string Text
		{
			// In password mode the real text is returned from _pswText, not the displayed
			// asterisks.
			get
			{
				if (this.FormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text && 
                    this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password)
                {
					return this._pswText;
				}
                else
                {
					return base.Text;
				}
			}
			// The input is validated per format before being stored. Dates and numbers throw on
			// any character outside their allowed set, and then they are reformatted as final.
			// With Buffering, the number is stored without being reformatted.
			set
			{

				switch(FormatSelected)
				{
					case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date:
						// Controllo valore immesso
						CheckInputDate(value);
						base.Text = value;
						fmtDate(true);
						break;
					case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number:
						if(this._bufferig)
						{
							CheckInputNum(value);
							base.Text = value;
						} 
						else 
						{
							CheckInputNum(value);
							base.Text = value;

							if(_elabNumNewMode)
								fmtNumNewNoInput(true, base.Text);
							else
								fmtNum(Keys.Space,true);
						}
						break;

					case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text:
						if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password) 
						{
							string s;
							if (value.Length == 0) 
							{
								s = "";
							} else 
							{
								s = new string('*', value.Length);
							}
							base.Text = s;
							this._pswText = value ;
						} else 
						{
							base.Text = value;
						}

						break;

					default:
						base.Text = value;
						break;
				}
			}
		}

		public bool NoInputChar
		{
			get { return this._noInputChar; }
			set { this._noInputChar = value; }
		}

		protected string elabChar(char pC)
		{
			string resultString = "";
			bool elab = true;
			if (pC == 8)
			{
				backSpaceElabCore(base.Text, ref resultString, ref elab);
			} else {
				// inserimento carattere
				resultString = this.InsertCharCore(base.Text, pC);
			}
			return resultString;
		}


		private string InsertChar(char pC)
		{
			return this.InsertCharCore(base.Text, pC);
		}

		private string InsertCharCore(string pSourceString, char pC)
		{
			return (
				pSourceString.Substring(0, this.SelectionStart) +
				pC +
				pSourceString.Substring(this.SelectionStart + this.SelectionLength)
				);
		}


		protected void backSpaceElab(ref string pString, ref bool pElab)
		{
			this.backSpaceElabCore(base.Text, ref pString, ref pElab);
		}

		protected void backSpaceElabCore(string pSourceString, ref string pString, ref bool pElab)
		{
			// gestione pulsante backspace
			bool elab = true;
			string resultString = "";
			if (this.SelectionLength > 0)
			{
				resultString = (
					pSourceString.Substring(0, this.SelectionStart) + 
					pSourceString.Substring(this.SelectionStart + this.SelectionLength)
					);
			}
			else if (this.SelectionStart > 0)
			{
				resultString = (
					pSourceString.Substring(0, this.SelectionStart - 1) + 
					pSourceString.Substring(this.SelectionStart + this.SelectionLength)
					);
			}else
			{			
				elab = false;
				resultString = base.Text;
			}
			pString = resultString;
			pElab = elab;
		}


		//
		// Metodi di comodo
		//
		#region metodi di comodo
		private bool isAMoveKey(Keys pKeyCode)
		{
			return (
				pKeyCode == Keys.Left
				|| pKeyCode == Keys.Right
				|| pKeyCode == Keys.End
				|| pKeyCode == Keys.Home
				);
		}
		#endregion

		
		protected bool _signLeft = true;
		public bool SignLeft
		{
			get {return _signLeft;}
			set {_signLeft = value;}
		}
		#endregion
		
		public int KeyPressTextLength
		{
			get {return this._keyPressTextLength;}
		}
#region gestione chiusura edit numerico
		/// <summary>
		/// Allows only digits, ',', '.', '+' and '-'; it does not check their order. Null is
		/// accepted without an error.
		/// </summary>
		protected void CheckInputNum(string pValue)
		{
			if (pValue != null)
			{
				char[] s =  pValue.ToCharArray();

				for(int i = 0; i < pValue.Length; i++)
				{
					if (!char.IsDigit(s[i]) && s[i] != SEP_DECIMAL && s[i] != SEP_THOUSAND  
						&& s[i] != SIGN_PLUS  && s[i] != SIGN_MINUS )
					{
						throw new System.Exception("Numero non valido: " + pValue + "\r\n Campo: " + this.Name);
					}
				}
			}
		}
		//-------------------------------------------------------------------------------------------------------------------
		protected void CheckInputDate(string pValue)
		{
			if (pValue != null)
			{
				char[] s =  pValue.ToCharArray();

				for(int i = 0; i < pValue.Length; i++)
				{
					if (!char.IsDigit(s[i]) && s[i] != SEP_DATE)
					{
						throw new System.Exception("Data non valida: " + pValue);
					}
				}
			}

		}
		//----------------------------------------------------------------------------------------------------------------------
		protected string ResetNumericField() 
		{
			// Setta contenuto del campo custom con cifre nulle
			string ResultString = "0";
			if (this.DecimalDigitLen > 0)
			{
				ResultString = ResultString + SEP_DECIMAL;
				for (int i = 0; i < this.DecimalDigitLen; i++)
				{
					ResultString += "0";
				}
			} 

			if (this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.Signed)
			{
				if (this._signLeft) 
				{
					ResultString = SIGN_PLUS + ResultString;
				} else 
				{
					ResultString = ResultString + SIGN_PLUS;
				}
			}
			else if (this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.MinusSigned)
			{
				if (this._signLeft) 
				{
					ResultString = SIGN_MINUS + ResultString;
				} else 
				{
					ResultString = ResultString + SIGN_MINUS;
				}
			}
			
			return ResultString;
		}
		//------------------------------------------------------------------------------------
		protected void ResetDateField() 
		{
			// Setta contenuto del campo custom con tutti zero e formattazione data
			string DataResult;
			DataResult = DateVoidField();
			DataResult = DataResult.Replace('_','0');

			base.Text = DataResult;
			fmtDate(true);
		}
#endregion

		#region ELABORAZIONE NUMERI
		/// <summary>
		/// Newer key filter: digits, ',' and signs are marked handled and applied through
		/// fmtNumNew, so the textbox never inserts them itself. The formatted text is written
		/// directly.
		/// </summary>
		private void TextNum_KeyPressNew(object sender, KeyPressEventArgs e)
		{
			if (char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
				fmtNumNew(e.KeyChar, false, base.Text);
				return;
			}

			if (e.KeyChar == 8)
			{
				e.Handled = false;
				return;
			}

			if (Char.IsControl(e.KeyChar))
			{
				e.Handled = false;
				return;
			}

			if (e.KeyChar == SEP_THOUSAND)
			{
				// separatore delle migliaia
				e.Handled = true;
				return;
			}
			
			if (e.KeyChar == SEP_DECIMAL)
			{
				//separatore dei decimali
				if(this.DecimalDigitLen > 0)
				{
					fmtNumNew(e.KeyChar, false, base.Text);
					e.Handled = true;
					
				} else {
					e.Handled = true;
				}
				return;
			}
			
			if (e.KeyChar == SIGN_PLUS || e.KeyChar == SIGN_MINUS)
			{
				//segno
				if (e.KeyChar == SIGN_PLUS)
				{
					if (this.Sign == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.OnlyPositive || 
						this.Sign == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.MinusSigned)
					{
						e.Handled = true;
						return;
					}
					else
					{
						// Signs are applied through fmtNumNew and marked handled, so the base
						// TextBox does not insert the character again after the formatted text
						// has been written.
						e.Handled = true;
						fmtNumNew(e.KeyChar, false, base.Text);
						return;
					}
				} 
				else if (e.KeyChar == SIGN_MINUS)
				{
					if (this.Sign == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.OnlyPositive)
					{
						e.Handled = true;
						return;
					}
					else
					{
						e.Handled = true;
						fmtNumNew(e.KeyChar, false, base.Text);
						return;
					}
				}
			}
			e.Handled = true;
		}

		private void fmtNumNew(char pInputKey, bool pFinal, string pSourceString)
		{
			string pResultString = null;
			int pSelectionStart = 0;
			// Elab formati
			this.fmtNumNewCore(pInputKey, pFinal, pSourceString, ref pResultString, ref pSelectionStart);
			base.Text = pResultString;
			this.SelectionStart = pSelectionStart;
		}

		private void fmtNumNewNoInput(bool pFinal, string pSourceString)
		{
			string pResultString = null;
			int pSelectionStart = 0;
			// Elab formati
			this.fmtNumNewCore('\0', pFinal, pSourceString, ref pResultString, ref pSelectionStart);
			base.Text = pResultString;

		}

		/// <summary>
		/// Newer number formatter. It inserts pInputKey (when not '\0') at the cursor, splits the
		/// sign, integer and decimal parts, applies the digit limits, the zero suppression and the
		/// thousands grouping, and computes the new cursor position.
		/// </summary>
		private void fmtNumNewCore(char pInputKey, bool pFinal, string pSourceString,
			ref string pResultString, ref int pSelectionStart)
		{
			//Elab formati
			string segno = "";
			int pos = -1;
			string strNum = "";
			string strDecimal = null;
			string strInteger = null;
			int pp = 0;
	
			strNum = pSourceString;

			//Posizione del cursore, precedenza ai segni come prima cifra e forza al termine della stringa
			int cpos = this.SelectionStart;
			// The sign and decimal separator are counted before cpos-1, while the thousands
			// separator is counted through cpos. All of them are removed from the text, so the
			// cursor moves back by their count and forward again for the separators that are
			// reinserted.
			int gg = this.countCharBeforePosition(strNum, SIGN_MINUS, cpos-1);
			int hh = this.countCharBeforePosition(strNum, SIGN_PLUS, cpos-1);
			int vv = this.countCharBeforePosition(strNum, SEP_DECIMAL, cpos-1);
			int ww = this.countCharBeforePosition(strNum, SEP_THOUSAND, cpos);

			int offsetCursor = 0;
			int difLen = 0;

			if (pInputKey != 0)
				strNum = this.InsertCharCore(strNum, pInputKey);
			
			//Stab segno
			pp = strNum.IndexOf(SIGN_MINUS);
				
			if (pp >= 0)
			{
			    char c =SIGN_MINUS;
				segno = c.ToString();
			}
			else
			{
				segno = SIGN_PLUS.ToString();
			}

			strNum = strNum.Replace(SIGN_MINUS.ToString(), "");
			strNum = strNum.Replace(SIGN_PLUS.ToString(), "");

			//Stab posizione separatore decimale
			pos = strNum.IndexOf(SEP_DECIMAL, 0);
	
			//Distingue se scrivere sia interi che decimali
			if (pos >= 0)
			{
				//Se ci sono i decimali
				//Stacca interi e decimali
				strInteger = strNum.Substring(0, pos);
				if (this.DecimalDigitLen > 0)
				{
					// Extra decimal separators after the first are dropped, so "1,2,3" becomes the
					// integer 1 with decimals 23. When DecimalDigitLen is 0 the decimal part stays
					// null and its digits are discarded.
					strDecimal = strNum.Substring(pos + 1).Replace(SEP_DECIMAL.ToString(), "");
				}
			} else 
			{
				//Se non ci sono decimali
				strInteger = strNum;
			}

			//Controlla se digit decimali, comprese cifre zero vanno in out
			if (pFinal && !this.SuppressTrailingZeroVal) 
			{
				if (strDecimal == null)
				{
					strDecimal = new string('0',this.DecimalDigitLen);
				} else {
					strDecimal = strDecimal + new string('0',this.DecimalDigitLen);
				}
			}

			//Toglie punteggiature parte intera
			strInteger = strInteger.Replace(SEP_THOUSAND.ToString(), "");

			//controllo valore massimo parte decimale
			//1) Se in formattazione finale
			//..a)elimino punti sulla parte intera
			bool bFollow;
			if (pFinal == true)
			{
				// Elimina gli zero all'inzio e allinea la stringa in base alla lunghezza massima
				if (this.SuppressLeadingZeroVal) 
				{
					// Sopprime gli zero iniziali oppure allinea la stringa aggiungendo gli 
					// zero in base alla lunghezza massima del campo
					bFollow = false;
					pp = 0;
					// Leading zeros are stripped but at least one digit is left, so "0007" becomes
					// "7" and "000" becomes "0".
					while(pp >= 0 && pp < strInteger.Length - 1 && !bFollow)  
					{
						if (strInteger.StartsWith("0"))
						{
							strInteger = strInteger.Substring(1);
						} else 
						{
							bFollow = true;
						}
					}

				} else 
				{
					// Controformattazione : allinea la stringa in base alla lunghezza massima del campo
					if (IntegerDigitLen > strInteger.Length)
						strInteger = new string('0', IntegerDigitLen - strInteger.Length) + strInteger;
				}


				//..b)se parte decimale
				if (strDecimal != null && strDecimal.Length > 0) 
				{
					if (this.SuppressTrailingZeroVal) 
					{
						// Elimina gli zero finali
						bFollow = false;
						pp = 0;
						while(pp >= 0 && pp < strDecimal.Length && !bFollow) 
						{
							if (strDecimal.EndsWith("0"))
							{
								strDecimal = strDecimal.Substring(0, strDecimal.Length - 1);
							} else 
							{
								bFollow = true;
							}
						}
					}

					if (!strDecimal.Equals("")) 
					{
						// difLen adds one cursor position for the decimal separator that
						// AdjustDigit will prepend.
						difLen = 1;
					}
				}
				// riaggiusta le cifre intere e decimali
				this.AdjustDigit(ref strInteger, ref strDecimal, this.IntegerDigitLen, this.DecimalDigitLen);
			} else 
			{
				// riaggiusta le cifre intere e decimali
				this.AdjustDigit(ref strInteger, ref strDecimal, this.IntegerDigitLen, this.DecimalDigitLen);
				
				if(strDecimal != null)
				{
					difLen = 1;
				}
			}

			// ora riaggiusto il segno se in formattazione finale
			//e toglierò segno se campo vuoto
			if (segno == "") 
			{
				if (this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.Signed)
					segno = SIGN_PLUS.ToString();
			} else 
			{
				if (this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.OnlyPositive)
					segno = "";
				else if(this._signValue == VALLAREX.Windows.Forms.VALLAREXTextBox.SignType.MinusSigned && segno == SIGN_PLUS.ToString())
					segno = "";
			}
			
			// Conteggia le cifre di integer segno forzato e da miglia precedenti alla posizione cursore 
			// per completare la compensazione
			
			//uso la procedura che mette thousands se è stata richiesta
			if (this.ThousandSeparator)
			{
				int i;
				// Inserting from the right every three digits groups the number correctly:
				// "1234567" becomes "1.234.567". Each separator inserted at or before the cursor
				// moves the cursor right by one.
				for (i = strInteger.Length - 3; i > 0; i-= 3)
				{
					if (i <= cpos) 
					{
						offsetCursor = offsetCursor + 1;
					}
					strInteger = strInteger.Insert(i, SEP_THOUSAND.ToString());
				}
			}
		
			// posiziona il cursore in Atest
			cpos = Math.Max(0, cpos + (offsetCursor + difLen) - (hh + gg + vv + ww));

			//Distingue se posizionare il segno (e intero+decimale) prima o dopo
			if (this._signLeft == true) 
			{
				// Empty input stays empty, so the field is never left holding a lone sign.
				if (strInteger.Equals(string.Empty) && string.IsNullOrEmpty(strDecimal))
				{
					pResultString = strInteger + strDecimal;
				}
				else
				{
					pResultString = segno + strInteger + strDecimal;
				}
				// devo spostare il cursore in avanti di un posto se non c'è il segno
				if (segno != "")
					cpos = cpos + 1;

			} else 
			{
				if (strInteger.Equals(string.Empty) && string.IsNullOrEmpty(strDecimal))
				{
					pResultString = strInteger + strDecimal;
				}
				else
				{
					pResultString = strInteger + strDecimal + segno;
				}
			}
			// The extra +1 makes the cursor land after the character just inserted.
			pSelectionStart = cpos + 1;
		}

		/// <summary>
		/// Enforces the digit limits. When decimals are allowed, integer digits beyond
		/// IntegerDigitLen move to the front of the decimal part; with 3 integer digits and 2
		/// decimals, "12345" becomes "123" and ",45". With no decimals allowed, the leftmost excess
		/// digits are dropped instead.
		/// </summary>
		protected void AdjustDigit(ref string pIntegerPart, ref string pDecimalPart, 
			int pIntegerDigitLen, int pDecimalDigitLen)
		{
			// controlla la lunghezza massima e inserisce eventualmente la parte eccedente
			// nella parte decimale
			if (pIntegerPart.Length > pIntegerDigitLen)
			{
				if (pDecimalDigitLen > 0)
				{
					// Prende la parte eccedente della parte intera e la pone come aggiuntiva
					// nella parte decimale
					pDecimalPart = pIntegerPart.Substring(pIntegerDigitLen) + pDecimalPart;
					pIntegerPart = pIntegerPart.Substring(0, pIntegerDigitLen);
				} else 
				{
					// Taglia tutto quello che non rientra nella parte intera
					pIntegerPart = pIntegerPart.Substring(Math.Max(0,pIntegerPart.Length - pIntegerDigitLen));
				}
			}

			// Controlla la lunghezza massima e taglia la parte eccedente della parte decimale
			if(pDecimalPart != null && pDecimalPart.Length > 0) 
			{
				// The returned decimal part carries a leading ',' whenever it is not empty, so
				// callers must not add the separator again.
				pDecimalPart = pDecimalPart.Substring(0, Math.Min(pDecimalPart.Length , pDecimalDigitLen));
				pDecimalPart = SEP_DECIMAL + pDecimalPart;
			}
		}

		#endregion ELABORAZIONE NUMERI
		#region override eventi
		/// <summary>
		/// Pre-processes keys before the base TextBox sees them. The numeric-keypad decimal key is
		/// turned into ',' here, because its character depends on the keyboard layout.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
            // Fields with the "ca_" prefix only pass Tab on to the base; every other key is
            // dropped without reaching key handling.
            if (this.Name.StartsWith(CAMPO_ANNOTAZIONE))
            {
                if (e.KeyCode == Keys.Tab)
                    base.OnKeyDown(e);

                return;
            }
			if (e.KeyCode == Keys.F10)
			{
				e.Handled = true;
			}
			this._redraw = false;

			if (!this._inputDisabled)
			{
				if (!this._noInputChar)
				{
					if (!isAMoveKey(e.KeyCode) && e.KeyCode != Keys.Tab && 
						e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back)
					{
						if (e.KeyCode == Keys.Decimal && this.FormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number)
						{
							this._decimalPressed = true;
				
							// The selection is cleared first, so the ',' replaces it instead of
							// being inserted beside it.
							if (base.SelectionLength > 0)
							{
								// La selezione corrente viene cancellata
								base.SelectedText = string.Empty;
							}

							
							int cPosDecimal = this.SelectionStart;
							string newValDecimal = string.Empty;
							if (this.DecimalDigitLen > 0)
							{
								newValDecimal = base.Text.Substring(0, this.SelectionStart)+ SEP_DECIMAL + base.Text.Substring(this.SelectionStart);
							}
							else
							{
								// Without decimals the keypad decimal key inserts nothing, but the
								// cursor still moves forward by one.
								newValDecimal = base.Text.Substring(0, this.SelectionStart) + string.Empty + base.Text.Substring(this.SelectionStart);
							}
							base.Text = newValDecimal;
							this.SelectionStart = cPosDecimal + 1;
						}

						intCurrentCursorPosition = this.SelectionStart;
								
						
                        switch (this.FormatSelected)
						{
							case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date:
								break;
							case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number:
								break;
							case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text:
							{
								if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password)
								{
									this.TextText_KeyDown(this, e);
								}
							}
								break;
						}

					} else {
						if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
						{
							// The Number check is already implied by the Text check, so this fires
							// only for password text boxes.
							if (!(this.FormatSelected.Equals(VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number)) &&
								(this.FormatSelected.Equals(VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text)) &&
								this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password)
							{
								this.TextText_KeyDown(this, e);
							}
						}
					}
				}

				if (e.Handled)
					this._redraw = true;
			}
			else
			{
				// With input disabled, only Delete is suppressed here.
				if (e.KeyCode.Equals(Keys.Delete))
					e.Handled=true;

			}

			base.OnKeyDown(e);

		} //---- fine OnKeyDown ------
		

		
		/// <summary>
		/// Dispatches the keystroke to the filter for the current format, then dry-runs the
		/// formatter on the resulting text to record KeyPressTextLength, without writing the
		/// result.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{		
            if (this._noInputChar)
            {
                e.Handled = true;
            } else {
                // Dispatch sul tipo di formattazione
                switch (this.FormatSelected)
                {
                    case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date:
                        this.TextDate_KeyPress(this, e);
                        break;

                    case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number:
                        if (this._elabNumNewMode)
                        {
                            this.TextNum_KeyPressNew(this, e);
                        } else {
                            this.TextNum_KeyPress(this, e);
                        }
                        break;

                    case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text:
                        this.TextText_KeyPress(this, e);
                        break;
                }
            }

            if (e.Handled)
                this._redraw = true;

            // Elabora il nuovo valore in prova, senza scriverlo nel campo
            // per verificane la lunghezza e la correttezza
            string s_New = "";
            string s_Bkp = "";
            int i_New = 0;


            if (e.Handled == false)
            {
                // elabChar only simulates the edit; for numbers, an empty result is written
                // straight away so that deleting the last digit really clears the field.
                s_New = elabChar(e.KeyChar);
                if (this.FormatSelected.Equals(VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number) && s_New.Equals(""))
                {
                    base.Text = s_New;
                }
            } else {
                s_New = base.Text;
            }
			
            switch (this.FormatSelected)
            {
                case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Date:
                    this.fmtDateCore(false, s_New, ref s_Bkp, ref i_New);
                    break;

                case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number:
                    this.fmtNumCore(Keys.Space, false, s_New, ref s_Bkp, ref i_New);
                    break;

                case VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Text:
                    this.fmtTextCore(true, s_New, ref s_Bkp, ref i_New);
                    break;
            }

            if (this._elabNumNewMode && this.FormatSelected.Equals(VALLAREX.Windows.Forms.VALLAREXTextBox.Format.Number))
            {
                this._keyPressTextLength = base.Text.Length;
            } else {
                this._keyPressTextLength = s_Bkp.Length;
            }

            // The keypad decimal key was already applied in OnKeyDown, so its character is
            // swallowed here to avoid a second insertion.
            if (this._decimalPressed)
            {
                this._decimalPressed = false;
                e.Handled=true;
            }

            // In single-line mode, Enter, Esc and Tab are suppressed so the box does not beep and
            // no character is inserted.
            if (!this.Multiline)
            {
                if (e.KeyChar == '\r' || e.KeyChar == 27 || e.KeyChar == '\t')
                { 
                    e.Handled = true;
                }
            }
                
            base.OnKeyPress (e);
		}

		/// <summary>
		/// Clicking selects all the text so that typing replaces the whole value.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			this.SelectAll();
			base.OnClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A read-only box swallows mouse-down after pumping pending messages, so neither the
			// caret nor the selection changes.
			if (this.ReadOnly) 
			{
				System.Windows.Forms.Application.DoEvents();
			}
			else 
			{
				base.OnMouseDown(e);
			}
		}
		#endregion

		#region Ver 2.0
		protected string _layoutContainer = "";
		public string GetLayoutContainer()
		{
			return this._layoutContainer;
		}

		public void SetLayoutContainer( string pValue)
		{
			this._layoutContainer = pValue;
		}

		/// <summary>
		/// Clicks are ignored on read-only boxes. Painting adds a one-pixel highlight frame on the
		/// parent around a focused box, and paints it over in the parent's background colour when
		/// the box is not focused.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// Gestione click con mouse right e left
			if (m.Msg == WM_LBUTTONDOWN ||
				m.Msg == WM_RBUTTONDOWN)
			{
				if (this.ReadOnly)
					return;
			}

			if (m.Msg == WM_PAINT)
			{
				if (this._chromeLike)
				{
					if (this.Focused && this.Width > 0 && !this.ReadOnly && this.Enabled)
					{
						// The frame lies one pixel outside the control's bounds, so it is drawn
						// with the parent's Graphics.
						Graphics g = this.Parent.CreateGraphics();
						g.DrawLine(_borderLight, new Point(this.Left - 1, this.Top - 1), new Point(this.Right, this.Top - 1));
						g.DrawLine(_borderLight, new Point(this.Left - 1, this.Top - 1), new Point(this.Left - 1, this.Bottom));
						g.DrawLine(_borderLight, new Point(this.Left - 1, this.Bottom), new Point(this.Right, this.Bottom));
						g.DrawLine(_borderLight, new Point(this.Right, this.Top - 1), new Point(this.Right, this.Bottom));
						g.Dispose();
					}
						// Visualizza il bordo se control è senza focus e nessun altro controllo ce l'ha
					else if (!this.Focused && this.Width > 0 && this.Parent != null)
					{
						Graphics g = this.Parent.CreateGraphics();
						_borderParent = new Pen(this.Parent.BackColor);
						g.DrawLine(_borderParent, new Point(this.Left - 1, this.Top - 1), new Point(this.Right, this.Top - 1));
						g.DrawLine(_borderParent, new Point(this.Left - 1, this.Top - 1), new Point(this.Left - 1, this.Bottom));
						g.DrawLine(_borderParent, new Point(this.Left - 1, this.Bottom), new Point(this.Right, this.Bottom));
						g.DrawLine(_borderParent, new Point(this.Right, this.Top - 1), new Point(this.Right, this.Bottom));
						g.Dispose();
					}
				}
			}
				//Gestione incolla su caselle tipo PSW
			else if (m.Msg == WM_PASTE)
			{
				// In password mode a paste replaces the whole password with the clipboard text and
				// is not passed on to the base, so the real text never appears.
				if (this.TextFormatSelected == VALLAREX.Windows.Forms.VALLAREXTextBox.TextFormat.Password)
				{
					if(Clipboard.ContainsText())
					{
						this._pswText = Clipboard.GetText();
						base.Text = new string('*', this._pswText.Length);
					}

					return;
				}
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Only ASCII letters count; accented and other non-ASCII letters return false, while any
		/// Unicode digit returns true.
		/// </summary>
		public bool SIOLetteraOrNumero(char c)
		{
			//funzione che restituisce TRUE in caso l'uno o l'altro
			bool resul = false;
				
			//	'Controlla se è una cifra *
			if (char.IsDigit(c))
			{
				resul = true;
			} 
			else if (c >= 'A' && c <= 'Z')
			{
				resul = true;
			} else if (c >= 'a' && c <= 'z')
			{
				resul = true;
			}

			return resul;
		}

		
		
		#region WM_MOUSE_SCROLL_WHEEL


		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
		const int WM_VSCROLL = 0x115;		
		const int SB_LINEUP = 0;
		const int SB_LINEDOWN = 1;
		const int SB_PAGEUP = 2;
		const int SB_PAGEDOWN = 3;

		/// <summary>
		/// Turns a wheel movement over the box into two WM_VSCROLL line steps on the autoscrolling
		/// FlowLayoutPanel under the pointer, so the form scrolls even while the box has focus.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			
			// Trova la form corrente
			Form currentForm = this.FindForm();
			
			// Recupera eventuali alzate presenti nella form (alzata sx e alzata dx)
			int sxAlzataHeight = 0;
			// The heights of visible MenuBar and ToolsBar controls are added to Y so the point
			// matches the form's client coordinates.
			foreach (Control ctrl in currentForm.Controls)
			{
				if (ctrl is MenuBar || ctrl is ToolsBar)
				{
					if (ctrl.Visible)
					{
						sxAlzataHeight += ctrl.Height;
					}
				}
			}

			// Gestisce il child control su cui è presente la textbox selezionata
			Point location = new Point(this.Left + e.X, this.Top + e.Y + sxAlzataHeight );

			Control childCt = currentForm.GetChildAtPoint(location);

			if (childCt != null)
			{
				childCt = FindPanel(childCt, location);

				if (childCt != null)
				{
					// A negative Delta means the wheel was turned towards the user, so the panel
					// scrolls down.
					if (e.Delta < 0)
					{
						SendMessage(childCt.Handle, WM_VSCROLL, (IntPtr)SB_LINEDOWN, IntPtr.Zero);
						SendMessage(childCt.Handle, WM_VSCROLL, (IntPtr)SB_LINEDOWN, IntPtr.Zero);
					} else
					{
						SendMessage(childCt.Handle, WM_VSCROLL, (IntPtr)SB_LINEUP, IntPtr.Zero);						
						SendMessage(childCt.Handle, WM_VSCROLL, (IntPtr)SB_LINEUP, IntPtr.Zero);						
					}
				}
			}

		}

		
		/// <summary>
		/// Walks down the child controls under the point, making the point relative to each child
		/// in turn, until an autoscrolling FlowLayoutPanel is found. It returns null when none lies
		/// under the point.
		/// </summary>
		protected Panel FindPanel(Control pControl, Point pPoint)
		{
			// Ricerca flow layout panel con autoscroll a true

			if (pControl is FlowLayoutPanel && ((Panel)pControl).AutoScroll)
			{
				return (Panel)pControl;
			}
			else
			{
				if (pControl.Controls.Count > 0)
				{
					Point newPoint = new Point(pPoint.X - pControl.Left, pPoint.Y - pControl.Top);
					Control childCt = pControl.GetChildAtPoint(newPoint);
					if (childCt != null)
					{
						return FindPanel(childCt, newPoint);
					}
					
				} else
				{
					return null;
				}
			}
			return null;
		}
		#endregion
		
		#endregion


		


		// The input managers of the SIO client name the same values in their own words: those of
		// the character layouts (FormatTextBox...) and those of the XML layouts (Alpha...). Each
		// COBOL field kind (Specie, Len, Decimali) gets the same value under both names.
		public enum Format 
		{
			None = 0,
			Date = 1,
			Number = 2,
			Text = 3,
			FormatTextBox = Text, FormatNumData = Date, FormatNumber = Number,
			Alpha = Text, Numeric = Number
		}

		public enum DateFormat
		{
			None = 0,
			yy = 1,
			mm_yy = 2,
			yy_yy = 3,
			mm_yyyy = 4,
			yyyy_yyyy = 5,
			dd_mm_yy = 6,
			dd_mm_yyyy = 7,
			yyyy = 8,
			FormatDateMonthYear = mm_yy, MonthOfYear = mm_yy,
			FormatDateYearMonth = yy_yy, YearOfMonth = yy_yy,
			FormatDateFixed = dd_mm_yy, DayMonthYear = dd_mm_yy,
			FormatDateG = dd_mm_yyyy, YearMonthDay = dd_mm_yyyy,
			FormatDateDFixed = dd_mm_yy, HourMinuteSecond = dd_mm_yy,
			FormatDateFull = dd_mm_yyyy, HourMinuteSecondTenth = dd_mm_yyyy,
			FormatDateMonth = yy, YearMonthDayHourMinute = yy
		}

		public enum SignType
		{
			OnlyPositive = 0,
			Signed = 1,
			MinusSigned = 2,
			InVisibleSign = OnlyPositive, None = OnlyPositive,
			VisibleSign = Signed, Minus = Signed
		}

		public enum TextFormat
		{
			None = 0,
			Password = 1,
			Lowercase = 2,
			Uppercase = 3,
			FormatTextNone = None, Normal = None, FixedLen = None,
			FormatTextPassword = Password, PassWord = Password, Invisible = Password,
			FormatTextUpper = Uppercase
		}


	}
}
