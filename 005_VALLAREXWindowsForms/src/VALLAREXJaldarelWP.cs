/*
 * A Windows Forms TextBox subclass that filters, reformats and masks what the user types or
 * pastes, according to a chosen format (number, date, text or password) and a sign policy.
 * Keystrokes go through OnKeyPress, which builds the text as it would look after the key with
 * elabChar, InsertCharCore and backSpaceElabCore. Numbers can be rebuilt by fmtNumNew,
 * fmtNumNewCore and AdjustDigit, which lay out the sign, the integer part, the decimal part and
 * the caret again. In password mode the real text lives in _pswText while the window shows
 * asterisks; the Text property, TextText_KeyDown and the WM_PASTE branch of WndProc keep the two
 * in step. WndProc also ignores clicks on read-only fields and paints a border on the parent,
 * OnMouseWheel scrolls the panel under the pointer, and helper methods read a file into the field
 * or write its wrapped lines out using code page 1252.
 */
namespace VALLAREX.Windows.Forms
{
	using System;
	using System.Text.RegularExpressions;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.IO;
	using System.Text;
	using System.Drawing;


    /// <summary>
    /// Summary description for VALLAREXJaldarelWP.
    /// </summary>
    public class VALLAREXJaldarelWP : TextBox, IWKIControl
    {
        /// <summary>
        /// Chrome Like value (def. true)
        /// </summary>
        public bool ChromeLike
        {
            // WndProc reads this flag on message 0x00F to decide whether to paint the border lines
            // around the control on the parent's surface.
            get { return _chromeLike; }
            set { _chromeLike = value; }
        }

        #region public constant
        /// <summary>
        /// Decimal separator char (,)
        /// </summary>
        public const char SEP_DECIMAL  = ',';
		/// <summary>
		/// Thousand separator char (.)
		/// </summary>
		public const char SEP_THOUSAND = '.';
		/// <summary>
		/// Sign plus char (+)
		/// </summary>
		public const char SIGN_PLUS = '+';
		/// <summary>
		/// Sign minus char (-)
		/// </summary>
		public const char SIGN_MINUS =  '-';
        /// <summary>
        /// Date separator char (/)
        /// </summary>
        public const char SEP_DATE = '/';

        /// <summary>
        /// Buffering value
        /// </summary>
        protected bool _bufferig = false;

        /// <summary>
        /// Property buffering
        /// </summary>
        public bool Buffering
        {
            get { return _bufferig; }
            set { _bufferig = value; }
        }

        /// <summary>
        /// Date char (_)
        /// </summary>
        public const char CHAR_DATE = '_';
        #endregion
		#region public field
		/// <summary>
		/// Top rc 
		/// </summary>
		public int TopRC=0;
		/// <summary>
		/// Left rc
		/// </summary>
		public int LeftRC=0;
		/// <summary>
		/// Height rc
		/// </summary>
		public int HeightRC=0;
		/// <summary>
		/// Width rc
		/// </summary>
		public int WidthRC=0;
		#endregion
		#region costanti
        /// <summary>
        /// Sent by OnMouseWheel to the scrollable panel found under the pointer.
        /// </summary>
        private const int WM_VSCROLL = 0x115;  //verticale

        #endregion

        #region folding
        /// <summary>
        /// These are wParam values for WM_VSCROLL; OnMouseWheel sends the line values twice per
        /// wheel event, so each event scrolls two lines.
        /// </summary>
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;
        private const int SB_PAGEUP = 2;
        private const int SB_PAGEDOWN = 3;
        /// <summary>
        /// WndProc discards these button-down messages while the control is ReadOnly, so clicking
        /// places no caret and makes no selection.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_RBUTTONDOWN = 0x204;

        /// <summary>
        /// WndProc intercepts this message to mask or filter clipboard text before the native paste
        /// can run.
        /// </summary>
        private const int WM_PASTE = 0x302;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_RBUTTONDBLCLK = 0x0206;


        #endregion

        #region DLLImport

        /// <summary>
        /// Several P/Invoke signatures for the same user32 function let callers pass the lParam as
        /// an IntPtr or as a StringBuilder, and the wParam as an int or an IntPtr.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(System.IntPtr hWnd , int wMsg, System.IntPtr wParam , System.IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetCaretPos")]
        private static extern bool GetCaretPos(out Point lpPoint);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// GetWrappedLines uses this overload so that WM_GETTEXT copies the window text into the
        /// builder's buffer.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, StringBuilder lParam);

        #endregion

        #region campi pubblici
		/// <summary>
		/// Variabile chiamante se Sign.Unsigned
		/// </summary>
		public int Tipo=0;
		/// <summary>
		/// Variabile Chiamante
		/// </summary>
        public int Specie=0;
		/// <summary>
		/// Varaibile Chiamante
		/// </summary>
		public int Chiusura = 0;
		/// <summary>
		/// Variabile chiamante se Sign.Unsigned
		/// </summary>
		public bool EnabledKey=false;//Se attiva le opzioni da promotore.
		/// <summary>
		/// Per Abilitazione delle variabile EnabledKey
		/// </summary>
		public char[]KeyList;//Variabile chiamante se Sign.Unsigned
		#endregion

		#region Field
        /// <summary>
        /// Setting ObjFormat to any of these values clears the displayed text; Text must be chosen
        /// before ObjTextFormat will take effect.
        /// </summary>
        public enum Format
        {
            None,
            Date,
            Number,
            Text
        };

        /// <summary>
        /// TextNum_KeyPressNew rejects both sign keys under OnlyPositive and only '+' under
        /// MinusSigned. fmtNumNewCore then drops every sign under OnlyPositive and a '+' under
        /// MinusSigned, so "+12" shows as "12".
        /// </summary>
        public enum SignType
        {
            OnlyPositive,
            Signed,
            MinusSigned
        };

        public enum TextFormat
        {
            None,
            Password,
            Lowercase,
            Uppercase
        };

        /// <summary>
        /// Each member's numeric value lines up with one entry of DateFormatStr set in the
        /// constructor, for example dd_mm_yyyy (7) with "__/__/____".
        /// </summary>
        public enum DateFormat
        {
            None,
            yy,
            mm_yy,
            yy_yy,
            mm_yyyy,
            yyyy_yyyy,
            dd_mm_yy,
            dd_mm_yyyy,
            yyyy
        }

        private int intCurrentCursorPosition;

        /// <summary>
        /// TextText_KeyUp calls fmtText(false) only when this is set.
        /// </summary>
        protected bool _keyElab;
        /// <summary>
        /// OnKeyPress sets this on every key press, and it is exposed read-only through
        /// KeyPressTextLength.
        /// </summary>
        protected int  _keyPressTextLength;
        /// <summary>
        /// Write-only through InputDisabled; while it is set, VALLAREXJaldarelWP_KeyUp skips the
        /// key-up formatting.
        /// </summary>
        protected bool _inputDisabled;
        /// <summary>
        /// When this is set, OnKeyPress clears it and marks the current key as handled.
        /// </summary>
        private bool _decimalPressed;
		/// <summary>
		/// Attivazione Input Solo Alfabetico
		/// </summary>
		protected bool _isAlphabetical;
		/// <summary>
		/// Attivazione Input AlfaNumerico
		/// </summary>
		protected bool _isAlfaNumerico;
		/// <summary>
		/// When set, OnKeyUp stores the caret position plus one, a 1-based column, in
		/// _nPosizioneCursore.
		/// </summary>
		protected bool _isCampoConContatore;
		protected int _nPosizioneCursore;
        protected int _nNumeroColonne;
		/// <summary>
		/// Attivazione Maschera solo AlfaNumerica e Virgola,Punto,/,-
		/// </summary>
		protected bool _isAlfaNumericoEditato;
		/// <summary>
		/// A new pen in the parent's BackColor is created on each paint while the control is
		/// unfocused, and is used to paint over the highlight border.
		/// </summary>
		protected Pen  _borderParent = null;
		protected bool _gestEventAssigned;


        /// <summary>
        /// An opaque string that is only stored and returned by Set/GetLayoutContainer and is not
        /// read anywhere else here.
        /// </summary>
        protected string _layoutContainer = "";

        /// <summary>
        /// Nine masks that use CHAR_DATE as the digit placeholder and SEP_DATE as the separator.
        /// </summary>
        private string[] DateFormatStr;

        /// <summary>
        /// When true, fmtNumNewCore puts a SEP_THOUSAND between every group of three integer
        /// digits, counting from the right.
        /// </summary>
        public bool ThousandSeparator;

        /// <summary>
        /// Both zero options are applied only in the final pass of fmtNumNewCore (pFinal true); the
        /// constructor turns both on.
        /// </summary>
        protected bool SuppressTrailingZeroVal;
        protected bool SuppressLeadingZeroVal;
        /// <summary>
        /// Maximum number of decimal and integer digits, which AdjustDigit enforces; they default
        /// to 0 and 10.
        /// </summary>
        private int DecimalDigitLen;
        private int IntegerDigitLen;

        private SignType _signValue ;

        private Format FormatSelected ;

        private DateFormat DateFormatSelected;

        private TextFormat TextFormatSelected;

		/// <summary>
		/// When set, OnKeyPress marks every key as handled, so no character reaches the box.
		/// </summary>
		protected bool _noInputChar;


        protected bool _chromeLike = true;

        /// <summary>
        /// Chooses whether fmtNumNewCore puts the sign before the digits (which also moves the
        /// caret one step) or after them.
        /// </summary>
        protected bool _signLeft=true;

        protected bool _redraw = true;
        #endregion

        /// <summary>
        /// OnKeyPress uses this flag, together with Format.Number, to choose which length it stores
        /// in _keyPressTextLength.
        /// </summary>
        protected bool _elabNumNewMode = true;
        protected bool _isCampoAnnotazione = true;
		/// <summary>
		/// Holds the real password; in Password mode base.Text holds the same number of '*'
		/// characters.
		/// </summary>
		protected string _pswText = "";

        /// <summary>
        /// A static pen shared by every instance, used to paint the focus border around an editable
        /// control.
        /// </summary>
        protected static Pen	_borderLight = new Pen(Color.FromArgb(241, 202, 127));


        public string GetLayoutContainer()
        {
            return _layoutContainer;

        }
        public void SetLayoutContainer(string pValue)
        {
            _layoutContainer = pValue;
        }

		/// <summary>
		/// Blocco del controllo
		/// </summary>
		/// <param name="keyData">Tasto che è stato premuto.</param>
		/// <returns></returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// Returning true for every key makes the control treat arrows, Tab and similar keys as
			// input for itself rather than as dialog navigation keys, so they reach its own key
			// handlers.
			return true;
		}


        /// <summary>
        /// Property to get and set flag GestEventAssigned
        /// </summary>
        public bool GestEventAssigned
        {
            get { return _gestEventAssigned; }
            set { _gestEventAssigned = value; }
        }

		/// <summary>
		/// Calcola se il campo contiene una data 
		/// </summary>
		/// <returns>true se contiene una data</returns>
		public bool IsDate()
		{
			// Compares only the selected format; the text is not checked for a valid date.
			return ObjFormat == VALLAREXJaldarelWP.Format.Date;
		}

        /// <summary>
        /// Property to get and set ElabNewMode
        /// </summary>
        public bool elabNumNewMode
        {
            get { return _elabNumNewMode; }
            set { _elabNumNewMode = value; }
        }


		/// <summary>
		/// Attiva input solo alfabetico
		/// </summary>
		public bool IsAlphabetical
		{
			get { return _isAlphabetical; }
			set { _isAlphabetical = value; }
		}

		/// <summary>
		/// Attiva input alfanumerico
		/// </summary>
		public bool IsAlfaNumerico
		{
			get { return _isAlfaNumerico; }
			set { _isAlfaNumerico = value; }
		}

		/// <summary>
		/// Attiva campo a contatore
		/// </summary>
		public bool IsCampoConContatore
		{
			get { return _isCampoConContatore;}
			set { _isCampoConContatore = value; }
		}


		/// <summary>
		/// Posizione cursore del campo
		/// </summary>
		public int PosizioneCursore
		{
			// Read-only; OnKeyUp updates it only while IsCampoConContatore is set.
			get {return _nPosizioneCursore;}
		}

		/// <summary>
		/// Numero del caratteri
		/// </summary>
		public int NumeroColonne
		{
			get {return _nNumeroColonne;}
			set{_nNumeroColonne = value;}
		}

		/// <summary>
		/// Attiva Maschera solo AlfaNumerica e Virgola,Punto,/,-
		/// </summary>
		public bool IsAlfaNumericoEditato
		{
			get{ return _isAlfaNumericoEditato; }
			set{ _isAlfaNumericoEditato = value;}
		}

		/// <summary>
		/// Attiva il campo annotazione cioè un campo alfa numerico editabile
		/// che ammette solo - , e /
		/// </summary>
		public bool IsCampoAnnotazione {
			get{ return _isCampoAnnotazione; }
			set{ _isCampoAnnotazione = value; }
		}

		/// <summary>
		/// Property to set flag InputDisabled
		/// </summary>
		public bool InputDisabled
		{
			// Write-only; the flag is read only by VALLAREXJaldarelWP_KeyUp.
			set { _inputDisabled = value;}
		}

        public VALLAREXJaldarelWP() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Defaults: up to 10 integer digits, no decimals, positive numbers only, and both
            // leading and trailing zeros removed on the final pass.
            ThousandSeparator = false;
			DecimalDigitLen = 0;
			IntegerDigitLen = 10;
            Sign = SignType.OnlyPositive;

            SuppressTrailingZeroVal = true;
            SuppressLeadingZeroVal = true;

            // The masks are listed in the order of the DateFormat members, so a member's numeric
            // value selects its mask.
            DateFormatStr = new string[9] {"", "__", "__/__", "__/__", "__/____", "____/____", "__/__/__", "__/__/____", "____" };
        }

		/// <summary>
		/// Hooks the focus, leave and key-up handlers; the KeyUp handler is raised from
		/// base.OnKeyUp, which the OnKeyUp override calls last.
		/// </summary>
		private void InitializeComponent() {
            this.GotFocus += new EventHandler(gotFocus);
            this.LostFocus += new EventHandler(lostFocus);
			this.Leave += new EventHandler(VALLAREXJaldarelWP_Leave);
            this.KeyUp += new KeyEventHandler(VALLAREXJaldarelWP_KeyUp);

        }

		/// <summary>
		/// Deseleziona il testo se il campo è in sola lettura
		/// </summary>
		/// <param name="sender">Campo</param>
		/// <param name="e">Evento</param>
		private void gotFocus(object sender, EventArgs e)
		{
			// For read-only fields the selection is collapsed to position 0, so the text is not
			// shown highlighted when the control gets focus.
			if ( sender is TextBox && ((TextBox)sender).ReadOnly)
			{
				 ((TextBox)sender).Select(0,0);
			}

			VALLAREXJaldarelWP Tx = null;
			try 
			{
				Tx = (VALLAREXJaldarelWP) sender;
			}
			catch (InvalidCastException)
			{
				Tx = null;
			}
		}
		private void lostFocus(Object sender, EventArgs e)
		{
		}


		#region event handlers

		public  void VALLAREXJaldarelWP_KeyUp(Object sender, KeyEventArgs e) {
            // Key-up formatting is skipped while input is disabled, and also for Left, Right,
            // Home, End, Tab and Shift, so moving the caret does not reformat the text.
            if (!_inputDisabled)
            {
                if (!isAMoveKey(e.KeyCode) && e.KeyCode != Keys.Tab && e.KeyCode != Keys.ShiftKey)
                {
                    TextText_KeyUp(sender, e);
                }
            }

            // This is set after every key-up, whether or not the key was processed.
            _redraw = true;

        }

        private void VALLAREXJaldarelWP_Leave(Object sender, EventArgs e)
        {
            // Leaving the control runs the final formatting pass (pFinal true).
            this.fmtText(true);
        }

        /// <summary>
        /// In Password mode this copies deletions into _pswText using the selection as it stands
        /// before the box removes anything, so the hidden text stays the same length as the
        /// asterisks. Ctrl+C and Ctrl+V are marked handled, which blocks copy and paste shortcuts
        /// on the masked text.
        /// </summary>
        private void TextText_KeyDown(object sender, KeyEventArgs e)
        {
            if (TextFormatSelected == TextFormat.Password)
            {
                if (e.Control)
                {
                    if (e.KeyCode == Keys.C || e.KeyCode == Keys.V)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                {
                    if (this.SelectionLength > 0)
                    {
                        // A selection is cut from the hidden text the same way it leaves the box:
                        // for "abcd" with start 1 and length 2 the result is "a"+"d" = "ad".
                        this._pswText = this._pswText.Substring(0, this.SelectionStart) + this._pswText.Substring(this.SelectionStart + this.SelectionLength);
                    }
                    else
                    {
                        if (e.KeyCode == Keys.Delete)
                        {
                            if (this.SelectionStart < this.Text.Length)
                            {
                                // Delete removes the character after the caret; when the caret
                                // sits before the last character, only the prefix is kept.
                                if (this.SelectionStart < this.Text.Length - 1)
                                {
                                    this._pswText = this._pswText.Substring(0, this.SelectionStart) + this._pswText.Substring(this.SelectionStart + 1);
                                }
                                else
                                {
                                    this._pswText = this._pswText.Substring(0, this.SelectionStart);
                                }
                            }
                        }
                        else if (e.KeyCode == Keys.Back)
                        {
                            if (this.SelectionStart > 0)
                            {
                                if (this.SelectionStart > this.Text.Length)
                                {
                                    this._pswText = this._pswText.Substring(0, this.SelectionStart - 1) + this._pswText.Substring(this.SelectionStart);
                                }
                                else
                                {
                                    if (this.SelectionLength == 0)
                                    {
                                        // Backspace removes the character before the caret: "abcd"
                                        // with the caret at 2 gives "a"+"cd" = "acd".
                                        string sPrima = this._pswText.Substring(0, this.SelectionStart - 1);
                                        string sDopo = this._pswText.Substring(this.SelectionStart);
                                        this._pswText = sPrima + sDopo;
                                    }
                                    else
                                    {
                                        this._pswText = this._pswText.Substring(0, this.SelectionStart - 1);
                                    }
 
                                }
                                
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// gestione della digitazione
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextText_KeyUp(object sender, KeyEventArgs e)
        {
            // Reformatting on key-up depends on _keyElab being set.
            if (_keyElab) {
                this.fmtText(false);
            }
        }

        private void TextText_KeyPress(object sender, KeyPressEventArgs e)
        {
        }		
		#endregion

        #region properties
        /// <summary>
        /// Property Format (ObjFormat)
        /// </summary>
        public Format ObjFormat 
        {
            get { 
                return FormatSelected; 
            }

            // Changing the format also clears the displayed text directly on base.Text, bypassing
            // the password masking in the Text setter.
            set { 
                FormatSelected = value; 
                base.Text = string.Empty; 
            }
        }

        /// <summary>
        /// Property Sign (Sign)
        /// </summary>
        public SignType Sign 
        {
            get { 
                return _signValue; 
            } 
		
            set { 
                _signValue = value; 
                return; 
            }
        }

        /// <summary>
        /// AdjustDigit truncates the decimal part to this many digits, and at 0 TextNum_KeyPressNew
        /// refuses the decimal separator.
        /// </summary>
        public int DecimalDigit 
        {
            get { 
                return DecimalDigitLen; 
            }
            set { 
                DecimalDigitLen = value; 
                return; 
            }
        }

        /// <summary>
        /// The getter reports None unless the format is Text. The setter stores the value only when
        /// ObjFormat is already Text, so ObjFormat must be set first, and it then clears both the
        /// visible text and the hidden password.
        /// </summary>
        public TextFormat ObjTextFormat
        {
            get {
                if (FormatSelected != Format.Text) {
                    return TextFormat.None ; 
                } else {
                    return TextFormatSelected; 
                }
            }

            set {
                if (value == TextFormat.Password) {
                    //aggiunto per uniformare il passwordchar vuol siglia che se un elemento
                    //contiene * e l'altro ° nella stessa pagina quando stampo è sbagliato
                    this.Enabled = false;
                    this.Enabled = true;
                }
                if (FormatSelected == Format.Text) {
                    TextFormatSelected = value;
                    this.Text = "";
                    _pswText = "";
                }
            }
        }

        /// <summary>
        /// When there are more integer digits than this, AdjustDigit either moves the extra digits
        /// into the decimals or cuts them off.
        /// </summary>
        public int IntegerDigit {
            get { 
                return IntegerDigitLen; 
            }
            set { 
                IntegerDigitLen = value; 
                return; 
            }
        }
        #endregion
        
        #region private methods
        /// <summary>
        /// Counts occurrences of pChar at indices 0 through pPosition inclusive. For "1.234.567"
        /// with '.' and position 5 it finds indices 1 and 5 and returns 2. A negative position
        /// never enters the loop and gives 0. The loop stops when IndexOf finds no more matches or
        /// when the next match lies past pPosition.
        /// </summary>
        private int countCharBeforePosition(string pS, char pChar, int pPosition) {
			int startIndex = 0;
			int charCount = 0;

			while (startIndex >=0 && startIndex <= pPosition) {
				startIndex = pS.IndexOf(pChar, startIndex);
				if (startIndex >= 0) {
					if (startIndex <= pPosition) {
						charCount ++;
					}
					startIndex ++;
				}
			}
			return charCount;
		}

		/// <summary>
		/// Copies the source to the result unchanged and leaves pSelectionStart as it was.
		/// </summary>
		private void fmtTextCore(bool pFinal, string pSourceString, ref string pResultString, ref int pSelectionStart) {
			pResultString = pSourceString;
		}

		private void fmtText(bool pFinal) {

		}

        /// <summary>
        /// Funzione di visualizzazione degli errori
        /// </summary>
        /// <param name="pMessage">Messaggio di errore</param>
        private void errorProvider(string pMessage) {
        }
		#endregion

        #region Proprieta relative al controllo
        /// <summary>
        /// In Password mode the getter returns the hidden _pswText and the setter shows one '*' per
        /// character, so setting "abc" shows "***". In every other case the value goes straight to
        /// and from base.Text.
        /// </summary>
        public override string Text {
            get {
                if (FormatSelected == VALLAREXJaldarelWP.Format.Text) {
                    if (TextFormatSelected == VALLAREXJaldarelWP.TextFormat.Password) {
                        return _pswText;
                    }
                    else {
                        return base.Text;
                    }
                }
                else {
                    return base.Text;
                }
            }
            set {
                if (FormatSelected == VALLAREXJaldarelWP.Format.Text) {
                    if (TextFormatSelected == VALLAREXJaldarelWP.TextFormat.Password) {
                        string s = "";
                        if (value != null && value.Length > 0)
                        {
                            s = new string('*', value.Length);
                        }
                        base.Text = s;
                        _pswText = value;
                    }
                    else {
                        base.Text = value;
                    }
                }
                else {
                    base.Text = value;
                }
            }
        }

        public bool SuppressLeadingZero {
            get { 
                return SuppressLeadingZeroVal; 
            }
            set { 
                SuppressLeadingZeroVal = value; 
                return; 
            }
        }

        public bool SuppressTrailingZero {
            get { 
                return SuppressTrailingZeroVal; 
            }
            set {
                SuppressTrailingZeroVal = value; 
                return; 
            }
        }


        /// <summary>
        /// Property to get and set flag NoInputChar
        /// </summary>
        public bool NoInputChar
        {
            get { return _noInputChar; }
            set { _noInputChar = value;}
        }
        
        #endregion

        #region text handling

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pC">Carattere da Elaborare.</param>
        /// <returns></returns>
        protected string elabChar(char pC) {
            // Returns the text as it would look after the key, without changing the box. Character
            // 8 is backspace. With "125", the caret at 2 and no selection, '7' gives "1275" and
            // backspace gives "15".
            string s = "";
            bool r = true;
            if (pC == 8) {
                backSpaceElabCore(base.Text, ref s, ref r);
            }
            else {
                s = InsertCharCore(base.Text, pC);
            }
            return s;
        }

        private string InsertChar(char pC) {
			return InsertCharCore(base.Text, pC);
		}

		/// <summary>
		/// Reads the selection from the control, not from pSourceString, so the source must line up
		/// with the current box text. A selection is replaced by the character; otherwise the
		/// character is inserted at the caret.
		/// </summary>
		private string InsertCharCore(string pSourceString, char pC) {
			string stmpResult = "";
			string stmpLeft = "";
			string stmpRight = "";
			int intSelectionLength = 0;
			int intSelectionStart = 0;

			stmpLeft = pSourceString;
			if (this.SelectionLength > 0) {
				intSelectionLength = this.SelectionLength;
				stmpLeft = stmpLeft.Substring(0, this.SelectionStart) + pC + stmpLeft.Substring(this.SelectionStart + this.SelectionLength);
			}
			else {
				if (this.SelectionStart == 0) {
				stmpLeft = pC + stmpLeft.Substring(0 );
				}
				else {
				stmpLeft = stmpLeft.Substring(0, this.SelectionStart) + pC + stmpLeft.Substring(this.SelectionStart);
				}
			}
			intSelectionStart = this.SelectionStart + 1 + intSelectionLength;
			stmpResult = stmpLeft + stmpRight;
			return stmpResult;
		}

		protected void backSpaceElab(ref string pString, ref bool pElab) {
			backSpaceElabCore(base.Text, ref pString, ref pElab);
		}

		/// <summary>
		/// Removes the selection if there is one, otherwise the character before the caret. With
		/// the caret at 0 it reports pElab false and returns base.Text, not pSourceString.
		/// </summary>
		protected void backSpaceElabCore(string pSourceString, ref string pString, ref bool pElab) {
			bool bElab = true;
			string stmpLeft = "";
			if (this.SelectionLength > 0) {
				stmpLeft = pSourceString.Substring(0, this.SelectionStart) + pSourceString.Substring(this.SelectionStart + this.SelectionLength);
			}
			else {
				if (this.SelectionStart > 0) {
					stmpLeft = pSourceString.Substring(0, this.SelectionStart - 1) + pSourceString.Substring(this.SelectionStart + this.SelectionLength);
				}
				else {
					bElab = false;
					stmpLeft = base.Text;
				}
			}
			pString = stmpLeft;
			pElab = bElab;
		}

        /// <summary>
        /// Only Left, Right, End and Home count as move keys; Up and Down do not.
        /// </summary>
        private bool isAMoveKey(System.Windows.Forms.Keys pKeyCode) {
            switch (pKeyCode) {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.End:
                case System.Windows.Forms.Keys.Home:
                    return true;
            }
            return false;
        }

        #endregion

        #region Proprietà private o protette

        public bool SignLeft
        {
            get
            {
                return _signLeft;
            }
            set
            {
                _signLeft = value;
            }
        }
        
		public int KeyPressTextLength
		{
			get
			{
				return _keyPressTextLength;
			}
		}
		#endregion
		#region Methods private o protette


		/// <summary>
		/// Accepts digits, ',', '.', '+' and '-' and throws a general Exception naming the value
		/// and the control for anything else, so "12,5" passes and "12a" throws. A null value
		/// passes without a check.
		/// </summary>
		protected void CheckInputNum(string pValue) {
			if (pValue != null) {
				char[] valueChrs = pValue.ToCharArray();
				for (int i=0; i<pValue.Length; i++) {
					if (!char.IsDigit(valueChrs[i]) && valueChrs[i] != SEP_DECIMAL && valueChrs[i] != SEP_THOUSAND && valueChrs[i] != SIGN_PLUS && valueChrs[i] != SIGN_MINUS ) {
						throw new Exception("Numero non valido: " + pValue + "\r\n Campo: " + this.Name);
					}
				}
			}
		}

		/// <summary>
		/// Digits are always handled here and inserted through fmtNumNew, so the TextBox does not
		/// add them itself. Backspace and other control characters pass through unchanged. '.' is
		/// always swallowed because thousand separators are generated, and ',' is accepted only
		/// when decimals are allowed.
		/// </summary>
		private void TextNum_KeyPressNew(object sender, KeyPressEventArgs e) {

			if (char.IsDigit(e.KeyChar)) {
				e.Handled = true;
				fmtNumNew(e.KeyChar, false, base.Text);
			}
			else {
				if (e.KeyChar == 8) {
					e.Handled = false;
				}
				else {
					if (char.IsControl(e.KeyChar)) {
						e.Handled = false;
					} else if (e.KeyChar == SEP_THOUSAND) {
						e.Handled = true;
					}
					else if (e.KeyChar == SEP_DECIMAL) {
						if (DecimalDigitLen > 0) {
							fmtNumNew(e.KeyChar, false, base.Text);
							e.Handled = true;
						}
						else {
							e.Handled = true;
						}
					}
					else if (e.KeyChar == SIGN_PLUS || e.KeyChar == SIGN_MINUS) {
						if (e.KeyChar == SIGN_PLUS) {
							// '+' is accepted only under Signed, while '-' is refused only under
							// OnlyPositive.
							if (this.Sign == SignType.OnlyPositive || this.Sign == SignType.MinusSigned) {
								e.Handled = true;
							}
							else {
								fmtNumNew(e.KeyChar, false, base.Text);
							}
						}
						else if (e.KeyChar == SIGN_MINUS) {
							if (this.Sign == SignType.OnlyPositive) {
								e.Handled = true;
							}
							else {
								fmtNumNew(e.KeyChar, false, base.Text);
							}
						}
					}
					else {
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// Writes the rebuilt text to base.Text, bypassing the password logic of Text, and then
		/// moves the caret to the computed position.
		/// </summary>
		private void fmtNumNew(char pInputKey, bool pFinal, string pSourceString) {
			string stmpResult = null;
			int intSelectionStart = 0;
			fmtNumNewCore(pInputKey, pFinal, pSourceString, ref stmpResult, ref intSelectionStart);

			base.Text = stmpResult;
			this.SelectionStart = intSelectionStart;
		}

		/// <summary>
		/// Passing '\0' reformats the existing text without inserting a key, and the caret is not
		/// moved.
		/// </summary>
		private void fmtNumNewNoInput(bool pFinal, string pSourceString) {
			string stmpResult = null;
			int intSelectionStart = 0;
			fmtNumNewCore('\0', pFinal, pSourceString, ref stmpResult, ref intSelectionStart);
			base.Text = stmpResult;
		}

		/// <summary>
		/// Rebuilds a number as sign, integer digits, optional ',' and decimals, and works out
		/// where the caret goes. The counts taken before the insertion let the caret skip over
		/// characters that are removed and then generated again. For example, "1.234" with
		/// ThousandSeparator, the caret at 5 and the key '5' becomes "1.2345", then "12345", then
		/// "12.345"; the caret is 5+1-1 = 5, and the final +1 puts it at 6, the end.
		/// </summary>
		private void fmtNumNewCore(char pInputKey, bool pFinal, string pSourceString, ref string pResultString, ref int pSelectionStart) {
			string sign = "";

			string integerPart = null;
			string decimalPart = null;
			string sString = null;
			int separatorPos = -1;

			int intInputSelectionStart = 0;
			int intPrevMinusCount = 0;
			int intPrevPlusCount = 0;
			int intPrevCommaCount = 0;
			int intPrevDotCount = 0; 
			int intThousandCount = 0;
			int intAddCount = 0;

			sString = pSourceString;

			intInputSelectionStart = this.SelectionStart;

			// Sign and comma counts use the caret position minus one, while the dot count includes
			// the caret position itself.
			intPrevMinusCount = countCharBeforePosition(sString, SIGN_MINUS, intInputSelectionStart - 1);
			intPrevPlusCount = countCharBeforePosition(sString, SIGN_PLUS, intInputSelectionStart - 1);
			intPrevCommaCount = countCharBeforePosition(sString, SEP_DECIMAL, intInputSelectionStart - 1);
			intPrevDotCount = countCharBeforePosition(sString, SEP_THOUSAND, intInputSelectionStart);

			if (pInputKey != '\0')
			{
				sString = InsertCharCore(sString, pInputKey);
			}

			int k;
			//Normalizza il segno ... Parte Negativa
			k = sString.IndexOf(SIGN_MINUS);
			if (k >= 0) {
				sign = SIGN_MINUS.ToString();
			}
			else {
				sign = SIGN_PLUS.ToString();
			}

			// Trasformo il segno + o - in ""
			sString = sString.Replace(SIGN_MINUS.ToString(), "");
			sString = sString.Replace(SIGN_PLUS.ToString(), "");

			// La parte intera
			separatorPos = sString.IndexOf(SEP_DECIMAL, 0);

			if (separatorPos >= 0)
			{
				integerPart = sString.Substring(0, separatorPos);
				if (DecimalDigitLen > 0) {
					decimalPart = sString.Substring(separatorPos + 1).Replace(SEP_DECIMAL.ToString(), "");
				}
			}
			else {
				integerPart = sString;
			}
			// When zeros are kept on the final pass, DecimalDigitLen zeros are appended and
			// AdjustDigit cuts them back: with 2 decimals, "5" becomes "500" and then ",50".
			if (pFinal && !SuppressTrailingZeroVal)
			{
				if (decimalPart == null)
				{
					decimalPart = new string('0', DecimalDigitLen);
				}
				else
				{
					decimalPart = decimalPart + new string('0', DecimalDigitLen);
				}
			}

			// Existing thousand separators are removed so they can be inserted again in the right
			// places.
			integerPart = integerPart.Replace(SEP_THOUSAND.ToString(), "");

			if (pFinal)
			{
				if (SuppressLeadingZeroVal)
				{
					bool exitWhile = false;
					k = 0;
					// Keeps at least one digit: "007" becomes "7" and "000" becomes "0", because
					// the loop runs only while the length is above 1.
					while (k >=0 && k < integerPart.Length - 1 && !exitWhile)
					{
						if (integerPart.StartsWith("0")){
							integerPart = integerPart.Substring(1);
						}
						else
						{
							exitWhile = true;
						}
					}
				}
				else {
					if (IntegerDigitLen > integerPart.Length) {
						// Pads on the left up to IntegerDigitLen, so "42" with 5 digits becomes
						// "00042".
						integerPart = new string('0', IntegerDigitLen - integerPart.Length ) + integerPart;
					}
				}
				if (decimalPart != null && decimalPart.Length > 0)
				{
					if (SuppressTrailingZeroVal)
					{
						bool exitWhile = false;
						k = 0;
						// Strips every trailing zero, so "500" becomes "5" and "000" becomes "",
						// in which case no comma is counted.
						while (k >=0 && k < decimalPart.Length && !exitWhile)
						{
							if (decimalPart.EndsWith("0"))
							{
								decimalPart = decimalPart.Substring(0, decimalPart.Length -1);
							}
							else
							{
								exitWhile = true;
							}
						}
					}
					if (!decimalPart.Equals(""))
					{
						// This counts the comma that AdjustDigit will put in front of a non-empty
						// decimal part, so the caret moves past it.
						intAddCount = 1;
					}
				}

				AdjustDigit(ref integerPart, ref decimalPart, IntegerDigitLen, DecimalDigitLen);

			}
			else {
				AdjustDigit(ref integerPart, ref decimalPart, IntegerDigitLen, DecimalDigitLen);
				if (decimalPart != null) {
					intAddCount = 1;
				}
			}
			if (sign == "") { // Nessun Segno
				if (_signValue == SignType.Signed)
				{
					sign = "+";
				}
			}
			else if (this.Sign == SignType.OnlyPositive) {
				sign = "";
			}
			else if (_signValue == SignType.MinusSigned && sign == "+") {
				sign = "";
			}

			if (ThousandSeparator) 
			{
				// Separators are inserted from the right: "1234567" becomes "1234.567" at k=4 and
				// then "1.234.567" at k=1. Each insertion at or before the original caret index
				// adds one to the caret shift.
				for (k = integerPart.Length - 3; k > 0; k -= 3) 
				{
					if (k <= intInputSelectionStart) {
						intThousandCount ++;
					}
					integerPart = integerPart.Insert(k, SEP_THOUSAND.ToString());
				}
			}
			// The caret is moved forward by the separators and the comma that were added and back
			// by the sign, comma and dot characters that were removed before it, and it never goes
			// below 0.
			int abc = Math.Max(0,intInputSelectionStart + (intThousandCount + intAddCount) - (intPrevMinusCount + intPrevPlusCount + intPrevCommaCount + intPrevDotCount));

			if (_signLeft)
			{
				// A number with no digits is written without its sign, so an empty field does not
				// show a lone '+' or '-'.
				if (integerPart.Equals(string.Empty) && decimalPart.Equals(string.Empty))
				{
					pResultString = integerPart + decimalPart;
				}
				else
				{
					pResultString = sign + integerPart + decimalPart;
				}
				// A sign written in front of the digits moves the caret one place to the right.
				if ( sign != "" )
				{
					abc++;
				}
			}
			else
			{
				if (integerPart.Equals(string.Empty) && decimalPart.Equals(string.Empty))
				{
					pResultString = integerPart + decimalPart;
				}
				else
				{
					pResultString = integerPart + decimalPart + sign;
				}
			}
			//Posizionamento cursore
			pSelectionStart = abc + 1;


		}

        /// <summary>
        /// When the integer part is too long and decimals are allowed, the extra digits are moved
        /// to the front of the decimals: with 3 and 2 digits, "12345" gives "123" and ",45".
        /// Without decimals the rightmost digits are kept, so "12345" gives "345". The decimals are
        /// then cut to pDecimalDigitLen and prefixed with SEP_DECIMAL.
        /// </summary>
        protected void AdjustDigit(ref string pIntegerPart, ref string pDecimalPart, int pIntegerDigitLen, int pDecimalDigitLen) {
            //Total size of the integer part
            if (pIntegerPart.Length > pIntegerDigitLen) { 
                if (pDecimalDigitLen > 0) { 
                    //Positive decimals; Remainder becomes decimal part
                    pDecimalPart = pIntegerPart.Substring(pIntegerDigitLen) + pDecimalPart;
                    pIntegerPart = pIntegerPart.Substring(0, pIntegerDigitLen);
                } else { 
                    //No decimals; Strip off what's too big to fit
                    pIntegerPart = pIntegerPart.Substring(Math.Max(0, pIntegerPart.Length - pIntegerDigitLen));
                }
            } 
            //Adjust decimal digits
            if (pDecimalPart != null && pDecimalPart.Length > 0) {
                pDecimalPart = pDecimalPart.Substring(0, Math.Min(pDecimalPart.Length, pDecimalDigitLen));
                pDecimalPart = SEP_DECIMAL + pDecimalPart;
            }
        }
		#endregion

		protected override void OnKeyDown(KeyEventArgs e) {

			// Only Tab reaches base.OnKeyDown, so subscribers to the KeyDown event see Tab and no
			// other key.
			if (e.KeyCode == System.Windows.Forms.Keys.Tab) {
				base.OnKeyDown(e);
			}
		}

		protected override void OnKeyUp (KeyEventArgs e) {
			// Counter fields record a 1-based caret column before the KeyUp event is raised.
			if (this.IsCampoConContatore)
			{
				// Posizione cursore per campi contatori
				_nPosizioneCursore = this.SelectionStart + 1;  
			}
			base.OnKeyUp (e);
			return;
        }

		protected override void OnKeyPress(KeyPressEventArgs e) {
			if (_noInputChar) {
				e.Handled = true;
			}
			else {
                TextText_KeyPress(this, e);
			}		
			if (e.Handled) {
				_redraw = true;
			}
			string s = "";
			string r = "";
			int i = 0;
			if (!e.Handled) {
				// The text the key would produce is worked out here; in Number format an empty
				// result, such as a backspace over the last character, clears the box at once.
				s = elabChar(e.KeyChar);
				if (this.FormatSelected.Equals(VALLAREXJaldarelWP.Format.Number) && s.Equals("")){
					base.Text = s;
				}
			}
			else {
				s = base.Text;
			}
			fmtTextCore(true, s, ref r, ref i);
			// With the number mode on, the stored length is the current box text, taken before the
			// TextBox applies the key; otherwise it is the length of the text worked out from the
			// key.
			if(_elabNumNewMode && this.FormatSelected == Format.Number ) {
				_keyPressTextLength = base.Text.Length;
			}
			else {
				_keyPressTextLength = r.Length;
			}

            // Se codice ad un decimal era stato premuto almeno una volta swallow handle
            // per prossima chiamata
			if (_decimalPressed) {
				_decimalPressed = false;
				e.Handled = true;
			}
			// In a single-line box, Enter, Escape and Tab are marked handled so they are not
			// inserted as characters.
			if (!this.Multiline) {
                if (e.KeyChar == Convert.ToChar(Keys.Return) || e.KeyChar == Convert.ToChar(Keys.Escape) || e.KeyChar == Convert.ToChar(Keys.Tab))
                    e.Handled = true;
			}
            base.OnKeyPress(e);
        }

        protected override void OnClick(System.EventArgs e) {
            base.OnClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A read-only field does not pass the click to base, so MouseDown subscribers are not
			// called; pending messages are processed first.
			if (ReadOnly)
			{
				Application.DoEvents();
				return;
			}
			base.OnMouseDown (e);
		}

        protected override void WndProc(ref System.Windows.Forms.Message m) {
			// On a read-only field, button-down and double-click messages return without reaching
			// base.WndProc, so no caret, selection or word selection happens.
			if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN)
			{
				if (this.ReadOnly)
				{
					return;
				}
			}
			if (m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_RBUTTONDBLCLK){
				if (this.ReadOnly) {
					return;
				}
			}
			// After drawing, this message still falls through to base.WndProc. The lines are drawn
			// one pixel outside the control's bounds on the parent's surface; Left, Top, Right and
			// Bottom are already in parent coordinates.
			if (m.Msg == 0x00F)
			{
				if (_chromeLike)
				{
					// A focused, editable, enabled control gets the light border; otherwise the
					// same rectangle is painted in the parent's BackColor to erase it.
					if ( this.Focused && this.Width > 0 && !this.ReadOnly && this.Enabled)
					{
						Graphics g = this.Parent.CreateGraphics();
						g.DrawLine(_borderLight,new Point(this.Left - 1, this.Top - 1), new Point(this.Right , this.Top - 1));
						g.DrawLine(_borderLight,new Point(this.Left-1, this.Top - 1), new Point(this.Left - 1, this.Bottom ));
						g.DrawLine(_borderLight,new Point(this.Left-1, this.Bottom), new Point(this.Right , this.Bottom));
						g.DrawLine(_borderLight,new Point(this.Right , this.Top - 1), new Point(this.Right , this.Bottom));
						g.Dispose();

					}
					else if ( !this.Focused && this.Width > 0 && this.Parent != null)
					{

						Graphics g = this.Parent.CreateGraphics();
						_borderParent = new Pen(Parent.BackColor);
						g.DrawLine(_borderParent,new Point(this.Left - 1, this.Top - 1), new Point(this.Right , this.Top - 1));
						g.DrawLine(_borderParent,new Point(this.Left-1, this.Top - 1), new Point(this.Left - 1, this.Bottom ));
						g.DrawLine(_borderParent,new Point(this.Left-1, this.Bottom), new Point(this.Right , this.Bottom));
						g.DrawLine(_borderParent,new Point(this.Right , this.Top - 1), new Point(this.Right , this.Bottom));
						g.Dispose();
					}
				}

			}
			else if (m.Msg ==	WM_PASTE) {
				// In Password mode a paste replaces the whole hidden text with the clipboard text
				// rather than inserting it at the caret, shows the matching asterisks, and never
				// lets the native paste run.
				if (this.TextFormatSelected == VALLAREXJaldarelWP.TextFormat.Password) {
					if (System.Windows.Forms.Clipboard.ContainsText())
					{
						this._pswText = System.Windows.Forms.Clipboard.GetText();
						base.Text = new string('*', _pswText.Length);
					}
					return;
				}
				else {
					string sPastedText = System.Windows.Forms.Clipboard.GetText();
					// Trailing CR and LF characters are trimmed before validation and before the
					// text is assigned.
					sPastedText = sPastedText.TrimEnd(new char[] {'\r', '\n'});
					string sRegex = string.Empty;
					//Verifica che il testo incollato contenga solo caratteri validi
					sRegex = @"^[\x00-\x7f\xA0-\xFF€\s]*$";
					if(!Regex.Match(sPastedText, sRegex, RegexOptions.IgnoreCase).Success)
					{
						System.Windows.Forms.Clipboard.Clear();
						MessageBox.Show("Attenzione il testo incollato\n" + sPastedText + "\ncontiene caratteri non ammessi.", "Errore", 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					//verifica che il testo incollato non contenga caratteri non consentiti

					sRegex = string.Empty;
					// The first flag that is set chooses the pattern, with the alphanumeric,
					// alphabetic and edited flags taking priority over the format. Because
					// IgnoreCase is used, the edited pattern also accepts lowercase letters.
					if (_isAlfaNumerico) 
					{
						sRegex = @"^[a-zA-Z0-9\s]*$";
					}
					else if (_isAlphabetical) 
					{
						sRegex = @"^[a-zA-Z\s]*$";
					}
					else if (_isAlfaNumericoEditato) 
					{
						sRegex = @"^[A-Z0-9\s,./-]*$";
					}
					else if (FormatSelected == VALLAREXJaldarelWP.Format.Date) 
					{
						sRegex = @"^[0-9/]*$";
					}
					else if (FormatSelected == VALLAREXJaldarelWP.Format.Number) 
					{
						sRegex = @"^[0-9+,.-]*$";
					}

					if (!sRegex.Equals(string.Empty))
					{
						if(Regex.Match(sPastedText, sRegex, RegexOptions.IgnoreCase).Success)
						{
							// Accepted text replaces the whole content through the Text setter
							// instead of being inserted at the caret, and base.WndProc is skipped.
							this.Text = sPastedText;
							return;
						}
						else 
						{
							System.Windows.Forms.Clipboard.Clear();
							MessageBox.Show("Attenzione il testo incollato\n" + sPastedText + "\ncontiene caratteri non ammessi.", "Errore", 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
			}
			// Reached when no pattern applies, so the native paste inserts the clipboard text at
			// the caret.
			base.WndProc(ref m);
		}

		/// <summary>
		/// char.IsDigit also accepts non-ASCII Unicode digits, while only the ASCII letters A-Z and
		/// a-z count as letters.
		/// </summary>
		public bool SIOLetteraOrNumero(char c)
		{
			bool b = false;
			if (char.IsDigit(c))
			{
				b = true;
			}
			else if (c >= 'A' && c <= 'Z')
			{
				b = true;
			}
			else if (c >= 'a' && c <= 'z')
			{
				b = true;
			}
			return b;
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e);

			// Converts the pointer position to form coordinates by adding this control's Left and
			// Top and the heights of the visible MenuBar and ToolsBar controls on the form.
			Form f = this.FindForm();
			int delta = 0;
			foreach (System.Windows.Forms.Control _c in f.Controls)
			{
				if (_c is MenuBar || _c is ToolsBar)
				{
					if (_c.Visible){
						delta += _c.Height;
					}
				}
			}

			Point menuPoint = new Point(this.Left + e.X, this.Top + e.Y + delta);

			Control control =  f.GetChildAtPoint(menuPoint); 

			if (control != null) {
				// The wheel is passed on to the scrollable panel under the pointer, so the
				// surrounding panel scrolls even while this box has focus.
				control = FindPanel(control, menuPoint);
				if (control != null) {
					if (e.Delta < 0) {
						// mouse scroll down 
						SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEDOWN, IntPtr.Zero);
						SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEDOWN, IntPtr.Zero);
					}
					else {
						// mouse scroll up 
						SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEUP, IntPtr.Zero);
						SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEUP, IntPtr.Zero);
					}
				}
			}

		}

		/// <summary>
		/// Walks down the chain of children under the point, converting the point into each child's
		/// coordinates by subtracting its Left and Top. It returns the first FlowLayoutPanel with
		/// AutoScroll on, or null if the chain ends without one.
		/// </summary>
		protected Panel FindPanel(Control pControl, Point pPoint) {
			if (pControl is FlowLayoutPanel && ((Panel)pControl).AutoScroll) {
				return (Panel)pControl;
			}
			else if (pControl.Controls.Count > 0) {
				Point menuPoint = new Point(pPoint.X - pControl.Left, pPoint.Y - pControl.Top);
				Control control =  pControl.GetChildAtPoint(menuPoint); 
				if (control != null) {
					return FindPanel(control, menuPoint);
				}
			}
			return null;
		}


		/// <summary>
		/// Legge il contenuto del file
		/// </summary>
		/// <param name="psNomefile">Nome del file</param>
		/// <returns></returns>
		public  string LeggiContenutoFile(string psNomefile) 
		{
			// Reads the whole file, converts the bytes from code page 1252 to UTF-16, and turns
			// each "\n" into Environment.NewLine. Any exception makes it return an empty string.
			try
			{
				string sLine = string.Empty;
				FileStream fs;

				fs = File.OpenRead(psNomefile);

				byte[] bContenuto  = new byte[fs.Length];
				
				fs.Read(bContenuto,0,Convert.ToInt32(fs.Length));
				fs.Close();

				byte[] unicodeBytes =Encoding.Convert(Encoding.GetEncoding(1252),Encoding.Unicode,bContenuto);

				//Trasform Byte to Caracther
				return Encoding.Unicode.GetString(unicodeBytes).Replace("\n", Environment.NewLine);

			}
			catch(Exception exc)
			{
				Exception e = new Exception(exc.Message + "\n" + exc.StackTrace);
				return "";
			}
		}

		/// <summary>
		/// EM_FMTLINES turns the insertion of soft line breaks into the text returned by WM_GETTEXT
		/// on and off.
		/// </summary>
		const uint EM_FMTLINES = 0x00c8;
		const uint WM_GETTEXT = 0x0D;
		const uint WM_GETTEXTLENGTH = 0x000E;

		/// <summary>
		/// Returns the text split into the lines as they are shown on screen, including lines that
		/// were wrapped. Soft-break formatting is switched on only while the text is read and is
		/// switched off on both paths. An empty box returns an empty array.
		/// </summary>
		private string[] GetWrappedLines()
		{
			IntPtr handle = this.Handle;
			// Set word wrap option.
			SendMessage(handle, EM_FMTLINES, 1, IntPtr.Zero);
			int intTextSize = SendMessage(handle, WM_GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero).ToInt32();
			if (intTextSize > 0) {
				// The buffer has one extra character of room for the string terminator written by
				// WM_GETTEXT.
				StringBuilder sBuilder = new StringBuilder(intTextSize+1);
				SendMessage(handle, WM_GETTEXT, sBuilder.Capacity, sBuilder); 
				SendMessage(handle, EM_FMTLINES, 0, IntPtr.Zero);
				string[] st = sBuilder.ToString().Split(new string[] {"\r\n"}, StringSplitOptions.None);
				for (int z = 0; z < st.Length; z ++) {
					string _sEol = string.Empty;
					int intLen = 0;
					
					intLen = st[z].Length;
					if (intLen > 1) {
						_sEol = st[z].Substring(intLen -1,1);
					}
					
					// A soft break comes back as "\r\r\n", so splitting on "\r\n" leaves a
					// trailing '\r' on wrapped lines, which is removed here.
					if (_sEol.Equals(((char)13).ToString())) {
						st[z] = st[z].Substring(0, intLen -1);
					}
				}
				return st;
			}
			else {
				SendMessage(handle, EM_FMTLINES, 0, IntPtr.Zero);
				return new string[0];
			}
		}
	
		/// <summary>
		/// Scrive all'interno del campo il testo di un file,
		/// se il campo è psw scirve i ****
		/// </summary>
		/// <param name="sPathFile">Percorso completo del file</param>
		/// <returns></returns>
		public  bool ScriviContenutoNelFile( string sPathFile)
		{
			// Creates or overwrites the file and writes each visual line as code page 1252 bytes
			// followed by "\n" alone. A last line that is only whitespace is left out. Any
			// exception makes it return false.
			try
			{
				string [] stTokens = GetWrappedLines();
				FileStream fsFileToAdd;
				fsFileToAdd = File.Create(sPathFile);

				string line = string.Empty;
				for(int i=0;i<stTokens.GetLength(0);i++)
				{
					line = stTokens[i];
					if (i == stTokens.GetUpperBound(0) ) 
					{
						if (  line.Trim().Equals("") )
							break; // esce dal ciclo.
						else 
						{
							Encoding enc = Encoding.GetEncoding(1252);
							byte[] bB = enc.GetBytes(line);
							fsFileToAdd.Write(bB,0,bB.Length);
							byte[] bBEnd = enc.GetBytes("\n");
							fsFileToAdd.Write(bBEnd,0,bBEnd.Length);
						}
					}
					else {
						Encoding enc = Encoding.GetEncoding(1252);

						byte[] bB = enc.GetBytes(line);
						fsFileToAdd.Write(bB,0,bB.Length);
						byte[] bBEnd = enc.GetBytes("\n");
						fsFileToAdd.Write(bBEnd,0,bBEnd.Length);
					}
				}

				fsFileToAdd.Close();

				return true;
			}
			catch(Exception exc)
			{
				Exception e = new Exception(exc.Message + "\n" + exc.StackTrace);
				return false;
			}
		}
		
		/// <summary>
		/// Metodo per settare e mantenere il nome del file collegato al campo
		/// </summary>
		/// <param name="sNomeFile">Nome file collegato</param>
		public void SetNomeFileDatiContenuti(string sNomeFile)
		{
			// The name is only stored here and returned by GetNomeFileDatiContenuti; the file
			// methods do not use it.
			_nomefiledaticontenuti = sNomeFile;
		}

		/// <summary>
		/// Metodo per recuperare il nome del file collegato al campo
		/// </summary>
		/// <returns>Nome file collegato</returns>
		public string GetNomeFileDatiContenuti()
		{
			return _nomefiledaticontenuti;
		}

		protected  string _nomefiledaticontenuti = "";

    }
}
