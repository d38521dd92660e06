/*
 * Builds a list-based input screen and turns every user gesture on it into an integer action code.
 * The screen has a list view, command and navigation panels, a state bar, a menu bar, and go-to
 * and save-as panels. Each keyboard, mouse, menu and dialog handler writes a KEY_ code into
 * _funSelected and then calls StopInput, so the caller reads FunSelected once input ends.
 * Subclasses build the command and navigation panels and handle column clicks. Initialize, run
 * after a layout is supplied, rebuilds the controls in tab order and wires the handlers. Function
 * keys are gated by the _definedFunctions table; column filters are one string per column, and
 * CheckFilter decides which rows of _scrollListView are copied into the visible list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Input
{
	/// <summary>
	/// Summary description for InputBarcHelpManager.
	/// </summary>
	public abstract class InputBarcHelpManager : InputManager
	{
		/// <summary>
		/// Layout given to Initialize(ILayout). The column sorter is built from it and
		/// PanGoToCreate casts it to BarcHelpLayout, so it must be set before either runs.
		/// </summary>
		protected VALLAREX.SIO.Client.Layout.ILayout _layout;

        
		/// <summary>
		/// Action codes stored in _funSelected. Values are not unique: KEY_GOTO_CHAR and KEY_INFO
		/// both equal 45, and KEY_EXCEL and SYNC_COBOL_POINTER_UP both equal 46, so a comparison on
		/// the number cannot tell those names apart.
		/// </summary>
		public const int KEY_NULL				= 0;
		public const int KEY_OK					= 1;
		public const int KEY_CANCEL				= 2;
		public const int KEY_AGGIORNA_LISTA		= 3;
		public const int KEY_STOP_LISTA			= 4;
		public const int KEY_UP_ASK				= 5;
		public const int READ_NEXT_RECORD_UP	= 6;
		public const int READ_NEXT_RECORD_UP_LOOP	= 7;
		public const int KEY_UP_SYNC			= 8;
		public const int KEY_START_READ			= 9;
		public const int KEY_PGUP_ASK			= 10;
		public const int KEY_PGUP_SYNC			= 11;
		public const int KEY_FIRST				= 12;
		public const int KEY_DOWN_ASK			= 13;
		public const int READ_NEXT_RECORD_DOWN	= 14;
		public const int READ_NEXT_RECORD_DOWN_LOOP	= 15;
		public const int KEY_DOWN_SYNC			= 16;
		public const int KEY_PGDOWN_ASK			= 18;
		public const int KEY_PGDOWN_SYNC		= 19;
		public const int KEY_LAST				= 20;
		public const int KEY_CHANGE_RENDER		= 21;
		public const int KEY_GOTO_CONFIRM		= 22;
		public const int KEY_GOTO_CLOSE			= 23;
		public const int KEY_GOTO_CHAR			= 45;
		public const int SYNC_COBOL_POINTER_UP	= 46;
		public const int SYNC_COBOL_POINTER_DOWN= 47;

		/// <summary>
		/// Codes for function keys and menu commands. They are not in numeric order:
		/// KEY_DESELECT_GPD (48) and KEY_SELECT_GPD (49) sit between 35 and 37.
		/// </summary>
		public const int KEY_F7					= 24;
		public const int KEY_F8					= 25;
		public const int KEY_F9					= 26;
		public const int KEY_F10				= 27;
		public const int KEY_F11				= 28;
		public const int KEY_OPEN				= 29;
		public const int KEY_SAVE				= 30;
		public const int KEY_SAVE_AS			= 31;
		public const int KEY_DELETE				= 32;
		public const int KEY_OPTIONS			= 33;
		public const int KEY_SELECT				= 34;
		public const int KEY_DESELECT			= 35;
		public const int KEY_SELECT_ALL			= 36;
		public const int KEY_DESELECT_GPD		= 48;
		public const int KEY_SELECT_GPD			= 49;
		public const int KEY_DESELECT_ALL		= 37;
		public const int KEY_CONTINUE			= 38;
		public const int KEY_CHKLIST			= 39;
		public const int KEY_CHKALL				= 40;
		public const int KEY_GOTO				= 41;
		public const int KEY_SHOW_PRE			= 42;
		public const int KEY_SAVEAS_CONFIRM		= 10043;
		public const int KEY_SAVEAS_CLOSE		= 44;
		public const int KEY_INFO				= 45;
		public const int _KEY_COUNT				= 10043;
	
		public const int KEY_EXCEL					= 46;
		public const int KEY_CARD_VIEW				= 58;
		public const int KEY_TAB_VIEW				= 59;
		public const int KEY_FILTER_VIEW			= 60;
        public const int KEY_REFRESH_FILTER_BUTTONS = 61;
		public bool _flgApri = false;
		public bool _flgSalva = false;
		public bool _flgSalvaConNome = false;
		public bool _flgRimuovi = false;

        /// <summary>
        /// Index of the row whose checkbox changed last. LvListView_ItemChecked sets it; the single
        /// select and deselect menu handlers reset it to -1, so -1 means the action came from the
        /// menu rather than from a checkbox.
        /// </summary>
        public int _elemCheckedIndex = -1;

        /// <summary>
        /// Static, so a pending request is shared by every instance of the class. StartInput
        /// consumes it, and AnalizeFunctionKey clears it on code 9926.
        /// </summary>
        public static bool _excelRequest = false; 

		protected const int BTN_COMMAND_WIDTH	= 60;
		protected const int BTN_COMMAND_HEIGTH	= 22;
		
		protected const int BTN_NAVIGATION_WIDTH  = 22;
		protected const int BTN_NAVIGATION_HEIGTH = 22;

		protected const int BTN_GOTO_WIDTH        = 26;
		protected const int BTN_GOTO_HEIGTH       = 24;

		protected const int BTN_SAVEAS_WIDTH      = 26;
		protected const int BTN_SAVEAS_HEIGTH     = 24;

		protected const string BUTTON_CANCEL_DESCR = "Annulla";

        protected const int BARCHELP_KEYLIST_NUM = 15;

		/// <summary>
		/// filter_Click expects the sending button to be named with this prefix followed by the
		/// column index, for example Filter_3 for column 3, and reads the index back by splitting
		/// on '_'.
		/// </summary>
		protected const string BUTTON_FILTER_NAME = "Filter_";
		protected const string TOOLTIP_DEFAULT_TEXT = "Nessun filtro impostato";

		/// <summary>
		/// One entry per list column, at the same index as the column; null or empty means that
		/// column is unfiltered. Each other entry is a ';'-separated run of operator, value and
		/// connector triples that CheckFilter evaluates.
		/// </summary>
		protected string[] _columnsFilter;

		protected Color _backColor;
		protected Color _labelForeColor;
		protected Color _textForeColor;
		protected Color _buttonForeColor;
		protected Color _buttonBackColor;
		
		//Indica l'elemento selezionato prima di
		//uscire dal readLine
		protected int _lvListViewPreviusItemSelected;
		/// <summary>
		/// Key of the selected row, taken from the item's Tag; null when nothing is selected.
		/// </summary>
		protected byte[] _selectedItemKey;
		protected bool _helpConPrenotazione = false;

		protected Size _controlButtonSize        = new Size(BTN_COMMAND_WIDTH   ,BTN_COMMAND_HEIGTH   );
		protected Size _navigateButtonSize       = new Size(BTN_NAVIGATION_WIDTH,BTN_NAVIGATION_HEIGTH);
		protected Size _goToButtonSize           = new Size(BTN_GOTO_WIDTH      ,BTN_GOTO_HEIGTH      );
		protected Size _saveAsButtonSize         = new Size(BTN_SAVEAS_WIDTH    ,BTN_SAVEAS_HEIGTH    );

		protected Form   _mainForm = null;

        /// <summary>
        /// _lvListView is the list the user sees. _scrollListView holds the full row set, from
        /// which the filtering code copies matching rows back into _lvListView.
        /// </summary>
        protected SIOListView _lvListView = null;
		protected SIOListView _scrollListView = null;
		protected ListViewItemComparer _lvwColumnSorter;

		protected Panel      _panCommand   = null;
		protected OverButton _btnOk        = null;
		protected OverButton _btnCancel    = null;
		
		protected Panel      _panNavigate  = null;
		protected OverButton _btnUp        = null;
		protected OverButton _btnPgUp      = null;
		protected OverButton _btnFirst     = null;
		protected OverButton _btnDown      = null;
		protected OverButton _btnPgDown    = null;
		protected OverButton _btnLast      = null;

		protected PanSelection _panGoTo        = null;
		protected PanSelection _panSaveAs      = null;

		protected VALLAREX.Windows.Forms.StateBar      _stbElenco    = null;

///     BARRA DI MENU:
		public VALLAREX.Windows.Forms.MenuBar   mainMenu1              = null;

		public VALLAREX.Windows.Forms.MenuBarItem _mnuArchivio          = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuModifica          = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuVisualizza        = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuHlp               = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuHelp              = null;
		
		public VALLAREX.Windows.Forms.MenuBarItem _mnuApri              = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuSalva             = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuSalvaCome         = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuElimina           = null;

		public VALLAREX.Windows.Forms.MenuBarItem _menuItem10           = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuEsci              = null;

		public VALLAREX.Windows.Forms.MenuBarItem _mnuOpzioniSel        = null;
		public VALLAREX.Windows.Forms.MenuBarItem _menuItem15           = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuSeleziona         = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuDeseleziona       = null;
		public VALLAREX.Windows.Forms.MenuBarItem _menuItem18           = null;


		public VALLAREX.Windows.Forms.MenuBarItem _mnuSelTutti          = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuDesTutti          = null;
		public VALLAREX.Windows.Forms.MenuBarItem _menuItem21           = null;

		public VALLAREX.Windows.Forms.MenuBarItem _mnuPrimo             = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuVai               = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuUltimo            = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuVisuaPre          = null;

		public VALLAREX.Windows.Forms.MenuBarItem _mnuHScroll           = null;

		public VALLAREX.Windows.Forms.MenuBarItem _mnuInf               = null;
		public VALLAREX.Windows.Forms.MenuBarItem _mnuGuida             = null;
		public VALLAREX.Windows.Forms.MenuBarItem _menuItem7            = null;

        protected int _funSelected;

        /// <summary>
        /// Indexed by the KEY_ codes. Only the slots filled in the constructor hold entries; the
        /// rest stay null and FindFunctionDescriptor skips them.
        /// </summary>
        protected Function[] _definedFunctions = new Function[10043];

        /// <summary>
        /// Subclasses add the command buttons to _panCommand here. Initialize calls it after
        /// creating the panel, carries the advanced pTabIndex on to the state bar, and hooks KeyUp
        /// on whatever controls the panel holds afterwards.
        /// </summary>
        protected abstract void PanCommandCreate(ref int pTabIndex);

        /// <summary>
        /// Called by Initialize before the command panel is built. _panNavigate may be left null,
        /// and Initialize checks for that before hooking keys.
        /// </summary>
        protected abstract void PanNavigateCreate(ref int pTabIndex);

        /// <summary>
        /// Supplied by the subclass; Initialize attaches it to the list's ColumnClick event.
        /// </summary>
        public abstract void ListColumnClick(Object sender, ColumnClickEventArgs e);

        /// <summary>
        /// Registers an enabled Function entry for each action code that has a key string. Several
        /// codes share "0", and FindFunctionDescriptor scans from index 0, so a lookup of "0"
        /// always returns KEY_NULL's entry. Codes 58 to 61, the GPD codes and the save-as codes get
        /// no entry.
        /// </summary>
        public InputBarcHelpManager()
        {
            _definedFunctions[KEY_NULL] = new Function("0", true);
            _definedFunctions[KEY_OK] = new Function("0271", true);
            _definedFunctions[KEY_CANCEL] = new Function("0287", true);
            _definedFunctions[KEY_AGGIORNA_LISTA] = new Function("9917", true);
            _definedFunctions[KEY_STOP_LISTA] = new Function("9918", true);
            _definedFunctions[KEY_UP_ASK] = new Function("9919", true);
            _definedFunctions[READ_NEXT_RECORD_UP] = new Function("0", true);
            _definedFunctions[READ_NEXT_RECORD_UP_LOOP] = new Function("0", true);
            _definedFunctions[KEY_UP_SYNC] = new Function("0", true);
            _definedFunctions[KEY_PGUP_ASK] = new Function("9920", true);
            _definedFunctions[KEY_PGUP_SYNC] = new Function("0", true);
            _definedFunctions[KEY_START_READ] = new Function("0", true);
            _definedFunctions[KEY_FIRST] = new Function("9921", true);
            _definedFunctions[KEY_DOWN_ASK] = new Function("9922", true);
            _definedFunctions[READ_NEXT_RECORD_DOWN] = new Function("0", true);
            _definedFunctions[READ_NEXT_RECORD_DOWN_LOOP] = new Function("0", true);
            _definedFunctions[KEY_DOWN_SYNC] = new Function("0", true);
            _definedFunctions[KEY_PGDOWN_ASK] = new Function("9923", true);
            _definedFunctions[KEY_PGDOWN_SYNC] = new Function("0", true);
            _definedFunctions[KEY_LAST] = new Function("9924", true);
            _definedFunctions[KEY_CHANGE_RENDER] = new Function("9915", true);
            _definedFunctions[KEY_GOTO_CONFIRM] = new Function("9913", true);
            _definedFunctions[KEY_GOTO_CLOSE] = new Function("9914", true);
            _definedFunctions[KEY_F7] = new Function("0301", true);
            _definedFunctions[KEY_F8] = new Function("0302", true);
            _definedFunctions[KEY_F9] = new Function("0303", true);
            _definedFunctions[KEY_F10] = new Function("0304", true);
            _definedFunctions[KEY_F11] = new Function("0305", true);
            _definedFunctions[KEY_OPEN] = new Function("9900", true);
            _definedFunctions[KEY_SAVE] = new Function("9901", true);
            _definedFunctions[KEY_SAVE_AS] = new Function("9902", true);
            _definedFunctions[KEY_DELETE] = new Function("9904", true);
            _definedFunctions[KEY_OPTIONS] = new Function("9903", true);
            _definedFunctions[KEY_SELECT] = new Function("9905", true);
            _definedFunctions[KEY_DESELECT] = new Function("9907", true);
            _definedFunctions[KEY_SELECT_ALL] = new Function("9906", true);
            _definedFunctions[KEY_DESELECT_ALL] = new Function("9908", true);
            _definedFunctions[KEY_CONTINUE] = new Function("9911", true);
            _definedFunctions[KEY_CHKLIST] = new Function("9909", true);
            _definedFunctions[KEY_CHKALL] = new Function("9910", true);
            _definedFunctions[KEY_GOTO] = new Function("9916", true);
            _definedFunctions[KEY_SHOW_PRE] = new Function("9912", true);
            _definedFunctions[KEY_EXCEL] = new Function("9926", true);
        }

		public Form MainForm
		{
			get
			{
				return _mainForm;
			}
			set
			{
				_mainForm = value;
			}
		}

        public ListViewItemComparer LvwColumnSorter
        {
            get
            {
                return _lvwColumnSorter;
            }
        }

        /// <summary>
        /// Action code the caller reads after input ends; handlers in this class write it just
        /// before calling StopInput.
        /// </summary>
        public int FunSelected
        {
            set { _funSelected = value; }
            get { return _funSelected; }
        }

        /// <summary>
        /// The setter casts to SIOListView, so assigning a plain ListView throws
        /// InvalidCastException.
        /// </summary>
        public System.Windows.Forms.ListView LvListView
        {
            set { _lvListView = (SIOListView)value; }
            get { return _lvListView; }
        }

        /// <summary>
        /// Full row set used as the source when filters rebuild the visible list; the setter has
        /// the same SIOListView cast.
        /// </summary>
        public System.Windows.Forms.ListView ScrollListView
        {
            set { _scrollListView = (SIOListView)value; }
            get { return _scrollListView; }
        }

        public System.Windows.Forms.Panel PanCommand
        {
            get { return _panCommand; }
        }

        public OverButton BtnOk
        {
            get { return _btnOk; }
        }

        public OverButton BtnCancel
        {
            get { return _btnCancel; }
        }

        public System.Windows.Forms.Panel PanNavigate
        {
            get { return _panNavigate; }
        }

        public OverButton BtnUp
        {
            get { return _btnUp; }
        }

        public OverButton BtnPgUp
        {
            get { return _btnPgUp; }
        }

        public OverButton BtnFirst
        {
            get { return _btnFirst; }
        }

        public OverButton BtnDown
        {
            get { return _btnDown; }
        }

        public OverButton BtnPgDown
        {
            get { return _btnPgDown; }
        }

        public OverButton BtnLast
        {
            get { return _btnLast; }
        }

        public PanSelection PanGoTo
        {
            get { return _panGoTo; }
        }

        public PanSelection PanSaveAs
        {
            get { return _panSaveAs; }
        }

        protected VALLAREX.Windows.Forms.StateBar StbElenco
        {
            get { return _stbElenco; }
        }

        public byte[] SelectedItemKey
        {
            get { return _selectedItemKey; }
            set { _selectedItemKey = value; }
        }

		public string[] ColumnsFilter
		{
			get{ return _columnsFilter; }
			set{ _columnsFilter = value; }
		}

		/// <summary>
		/// Escape closes the save-as panel and Return confirms it. Space is swallowed so it does
		/// not reach BtnKeyDown, where Space would end input. Any other key is passed on, so paging
		/// and function keys still work while the panel has focus.
		/// </summary>
		public void PanSaveAsKeyUp( Object sender , KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Escape )
			{
				_funSelected = KEY_SAVEAS_CLOSE;
				StopInput();
				return;
			}
			if ( e.KeyCode == Keys.Return )
			{
				_funSelected = KEY_SAVEAS_CONFIRM;
				StopInput();
				return;
			}
			if ( e.KeyCode == Keys.Space )
			{
				return;
			}
			BtnKeyDown( sender , e );
		}

		/// <summary>
		/// Same routing as PanSaveAsKeyUp, but with the go-to close and confirm codes.
		/// </summary>
		public void PanGoToKeyUp( Object sender , KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Escape )
			{
				_funSelected = KEY_GOTO_CLOSE;
				StopInput();
				return;
			}
			if ( e.KeyCode == Keys.Return )
			{
				_funSelected = KEY_GOTO_CONFIRM;
				StopInput();
				return;
			}
			if ( e.KeyCode == Keys.Space )
			{
				return;
			}
			
			BtnKeyDown( sender , e );
		}

		/// <summary>
		/// Records the focused row first, so whoever handles the action knows where the user was.
		/// PageDown (Keys.Next), PageUp (Keys.Prior), the arrows, Home and End always map to
		/// navigation codes. F7 to F9 and F11 act only when their key is enabled in
		/// _definedFunctions, and F10 opens go-to through key 9916. A disabled function key, or any
		/// unlisted key, leaves _funSelected as it was and input running. It is attached to KeyUp
		/// events despite its name.
		/// </summary>
		public void BtnKeyDown( Object sender , KeyEventArgs e )
		{
			_lvListViewPreviusItemSelected = GetListFocusedItem();
			if 		( e.KeyCode == Keys.Next ) 
			{
				_funSelected = KEY_PGDOWN_ASK;
				StopInput();
				return;
			}
			else if ( e.KeyCode == Keys.Prior ) 
			{
				_funSelected = KEY_PGUP_ASK;
				StopInput();
				return;
			}
			else if ( e.KeyCode == Keys.Down ) 
			{
				_funSelected = KEY_DOWN_ASK;
				StopInput();
				return;
			}
			else if ( e.KeyCode == Keys.Up ) 
			{
				_funSelected = KEY_UP_ASK;
				StopInput();
				return;
			}
			else if ( e.KeyCode == Keys.Home ) 
			{
				_funSelected = KEY_FIRST;
				StopInput();
				return;
			}
			else if ( e.KeyCode == Keys.End ) 
			{
				_funSelected = KEY_LAST;
				StopInput();
				return;
			}
			else if ( e.KeyCode == Keys.F7 ) 
			{
				if (EnableFunction("0301"))
				{
					_funSelected = KEY_F7;
					StopInput();
					return;
				}
			}
			else if ( e.KeyCode == Keys.F8 ) 
			{
				if (EnableFunction("0302"))
				{
					_funSelected = KEY_F8;
					StopInput();
					return;
				}
			}
			else if ( e.KeyCode == Keys.F9 ) 
			{
				if (EnableFunction("0303"))
				{
					_funSelected = KEY_F9;
					StopInput();
					return;
				}
			}
			else if ( e.KeyCode == Keys.F10 )
			{
				if (EnableFunction("9916"))
				{
					// Marked handled so the control does not process F10 any further.
					e.Handled = true;
					_funSelected = KEY_GOTO;
					StopInput();
					return;
				}
			}
			else if ( e.KeyCode == Keys.F11 )
			{
				if (EnableFunction("0305"))
				{
					_funSelected = KEY_F11;
					StopInput();
					return;
				}
			}
			else if ( e.KeyCode == Keys.Space )
			{
				// Space ends input without setting a code, so the caller sees whatever code was
				// stored last.
				StopInput();
				return;
			}
		}

		/// <summary>
		/// Works on characters, not keys. KEY_F10 is 27, which as a char is Escape, so Escape
		/// cancels here and Return confirms. Space ends input and keeps the previous code. Any
		/// other character ends input with its own code as the action, for example 'A' gives 65, so
		/// character codes share a numeric range with the KEY_ constants.
		/// </summary>
		public void LvListView_KeyPress( Object sender , KeyPressEventArgs e )
		{
			if (e.KeyChar == KEY_F10)
			{
				_funSelected = KEY_CANCEL;
				StopInput();
				return;
			}

			if ( e.KeyChar == '\r' )
			{
				_funSelected = KEY_OK;
				StopInput();
				return;
			}
			if ( e.KeyChar == ' ' )
			{
				StopInput();
				return;
			}
			_funSelected = e.KeyChar;
			StopInput();
		}

        /// <summary>
        /// Detaches itself first, so later check changes do not raise this handler again until it
        /// is attached once more. It records the row index and whether the box is now checked,
        /// processes pending window messages with Application.DoEvents, and only then ends input.
        /// </summary>
        public void LvListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            _lvListView.ItemChecked -= LvListView_ItemChecked;
            _elemCheckedIndex = e.Item.Index;

            if (e.Item.Checked)
            {
                _funSelected = KEY_SELECT;
            }
            else
            {
                _funSelected = KEY_DESELECT;
            }
            Application.DoEvents();
            StopInput();
        }

		/// <summary>
		/// Closing the form counts as cancel; e.Cancel is not set, so the close goes ahead.
		/// </summary>
		public void SispacBarcHelpRender_Closing( Object sender , System.ComponentModel.CancelEventArgs e )
		{
			_funSelected = KEY_CANCEL;
			StopInput();
		}

		/// <summary>
		/// Navigation buttons reuse the BtnKeyDown mapping, then mark the key handled and return
		/// focus to the list so later keys reach it.
		/// </summary>
		public void btnNavigateKeyUp( Object sender , KeyEventArgs e )
		{
			BtnKeyDown( sender , e );
			e.Handled = true;
			_lvListView.Focus();
		}

		/// <summary>
		/// The sender's name must look like Filter_&lt;column&gt;; for example, Filter_2 selects
		/// column 2 and its current filter string. The dialog fills filterInfo with a column name
		/// and a filter text. OK stores the new filter through SetColumnFilter, Cancel only
		/// refocuses the list, and No removes that column's filter. Any other result does nothing
		/// and leaves input running.
		/// </summary>
		public void filter_Click(Object sender, EventArgs e)
		{
			Hashtable filterInfo = new Hashtable();
			VALLAREX.Windows.Forms.BarchelpFilterDialog bff;
			string wName = ((System.Windows.Forms.Button)sender).Name;
			string[] splitName = wName.Split('_');

			// int.Parse throws if the part after '_' is missing or not a number, and
			// _columnsFilter must hold at least column+1 entries.
			int column = int.Parse(splitName[1]);
			string oldFilter = _columnsFilter[column];
			System.Windows.Forms.DialogResult dr;

			bff = new VALLAREX.Windows.Forms.BarchelpFilterDialog(ref filterInfo);
			bff.setFilterInfo(oldFilter);
			bff.SetColTitle(_lvListView.Columns[column].Text);


			// ShowDialog with _mainForm as owner blocks until the dialog closes, after which
			// filterInfo holds the user's choice.
			dr = bff.ShowDialog(_mainForm);

			if ( dr == DialogResult.OK )
			{
				string nomeCol = filterInfo["Column"].ToString();
				string vFil = filterInfo["Filter"].ToString();
				SetColumnFilter( nomeCol , vFil );
				return;				
			}
			if ( dr == DialogResult.Cancel )
			{
				_lvListView.Focus();
				
				return;
			}

			if ( dr == DialogResult.No )
			{
				string nomeCol = filterInfo["Column"].ToString();
				
				// Columns[string] looks a header up by its Name after the returned name is
				// trimmed. A name that matches no header gives null, and the next line then
				// throws.
				ColumnHeader chDest = _lvListView.Columns[nomeCol.Trim()];
				
				_columnsFilter[chDest.Index] = null;

				// If another column still has a filter, the visible list is rebuilt here. Once the
				// last filter is gone, KEY_CHANGE_RENDER asks the caller to render the list again
				// instead.
				bool exists = false;
				for (int i = 0; i < _columnsFilter.Length; i++)
				{
					if(_columnsFilter[i] != null)
					{
						exists = true;
						break;
					}
				}
				if (exists)
				{
					// Walks every row of _scrollListView, copies its texts into currRow, and
					// inserts the rows that pass CheckFilter at actualRow, so the filtered list
					// keeps the source order. The Tag holding the row key is copied too, so
					// selection still yields SelectedItemKey. currRow is reused across rows, so
					// each row is expected to fill every column slot.
					_lvListView.Items.Clear();

					string[] currRow = null;
					currRow = new string[_lvListView.Columns.Count];

					int actualRow = 0;
					for ( int i = 0 ; i < _scrollListView.Items.Count ; i++ )
					{
						for ( int k = 0; k < _scrollListView.Items[i].SubItems.Count; k++ )
						{
							currRow[k] = _scrollListView.Items[i].SubItems[k].Text;
						}
				
						if( CheckFilter(currRow) )
						{
							_lvListView.Items.Insert(actualRow , _scrollListView.Items[i].Text);
					
							for ( int j = 1; j < _scrollListView.Items[i].SubItems.Count; j++ )
							{
								_lvListView.Items[actualRow].SubItems.Add(_scrollListView.Items[i].SubItems[j].Text);
							}
							_lvListView.Items[actualRow].Tag = _scrollListView.Items[i].Tag;
							actualRow ++;
						}
					}
					// Tells the caller the visible rows changed and the filter buttons should
					// reflect the new state.
					_funSelected = InputBarcHelpManager.KEY_REFRESH_FILTER_BUTTONS;
				}
				else
				{
					_funSelected = InputBarcHelpManager.KEY_CHANGE_RENDER;
				}
				StopInput();
				return;
			}
		}

		/// <summary>
		/// Stores pValue as the filter of the column whose Name matches the trimmed pColumnName.
		/// For an InputBarcHelpFixManager it only reports KEY_CHANGE_RENDER. Otherwise it rebuilds
		/// _lvListView from _scrollListView the same way filter_Click does and reports
		/// KEY_REFRESH_FILTER_BUTTONS. Input ends in both cases.
		/// </summary>
		protected void SetColumnFilter(string pColumnName, string pValue)
		{
			ColumnHeader chDest = _lvListView.Columns[pColumnName.Trim()];

			_columnsFilter[chDest.Index] = pValue;

			// The is test also matches any subclass of InputBarcHelpFixManager.
			if (this is InputBarcHelpFixManager)
			{
				_funSelected = InputBarcHelpManager.KEY_CHANGE_RENDER;
			}
			else
			{
				_lvListView.Items.Clear();
                string[] currRow = null;
				currRow = new string[_lvListView.Columns.Count];

				int actualRow = 0;
				for ( int i = 0 ; i < _scrollListView.Items.Count ; i++ )
				{
					for ( int k = 0; k < _scrollListView.Items[i].SubItems.Count; k++ )
					{
						currRow[k] = _scrollListView.Items[i].SubItems[k].Text;
					}
				
					if( CheckFilter(currRow) )
					{
						_lvListView.Items.Insert(actualRow , _scrollListView.Items[i].Text);
					
						for ( int j = 1; j < _scrollListView.Items[i].SubItems.Count; j++ )
						{
							_lvListView.Items[actualRow].SubItems.Add(_scrollListView.Items[i].SubItems[j].Text);
						}
						_lvListView.Items[actualRow].Tag = _scrollListView.Items[i].Tag;
						actualRow ++;
					}
				}
				_funSelected = InputBarcHelpManager.KEY_REFRESH_FILTER_BUTTONS;
			}

			StopInput();
		}

		/// <summary>
		/// True only when _winCode is 13, the value of KEY_DOWN_ASK; every other code returns
		/// false.
		/// </summary>
		public bool ISKeyConfirm(SIOKeyDescriptor pKeyDescriptor)
		{
			bool confirm = false;
			int keyWin = pKeyDescriptor._winCode;
			switch (keyWin)
			{
				case InputBarcHelpManager.KEY_DOWN_ASK: 
					confirm = true;
					break;
				default:
					confirm = false;
					break;
			}
			return (confirm);
		}
		/// <summary>
		/// True only when _winCode is 27, the value of KEY_F10.
		/// </summary>
		public bool ISKeyCancel(SIOKeyDescriptor pKeyDescriptor)
		{
			bool confirm = false;
			int keyWin = pKeyDescriptor._winCode;
			switch (keyWin)
			{
				case InputBarcHelpManager.KEY_F10: 
					confirm = true;
					break;
				default:
					confirm = false;
					break;
			}
			return (confirm);
		}

		/// <summary>
		/// Maps a descriptor's numeric _sioCode to an action code. The literals go through
		/// int.Parse, so "0301" compares as 301. Open and Save act only when their menu items are
		/// enabled, so CreateMenu must have run first or _mnuApri and _mnuSalva are null. Every
		/// other listed code ends input without consulting _definedFunctions. An unlisted code
		/// changes nothing and leaves input running.
		/// </summary>
		public void AnalizeFunctionKey(SIOKeyDescriptor pKeyDescriptor)
		{
			if(pKeyDescriptor._sioCode == int.Parse("9900"))
			{
				if (_mnuApri.Enabled)
				{
					_funSelected = KEY_OPEN;
					StopInput();
					return;
				}
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9901"))
			{
				if (_mnuSalva.Enabled)
				{
					_funSelected = KEY_SAVE;
					StopInput();
					return;
				}
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9903"))
			{
				_funSelected = KEY_OPTIONS;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9906"))
			{
				_funSelected = KEY_SELECT_ALL;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9908"))
			{
				_funSelected = KEY_DESELECT_ALL;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9909"))
			{
				_funSelected = KEY_CHKLIST;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9910"))
			{
				_funSelected = KEY_CHKALL;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9911"))
			{
				_funSelected = KEY_CONTINUE;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9916"))
			{
				_funSelected = KEY_GOTO;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9915"))
			{
				_funSelected = KEY_CHANGE_RENDER;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9926"))
			{
				// Clears the shared request flag, so the same request is not acted on again by
				// StartInput.
				_excelRequest = false;
				_funSelected = KEY_EXCEL;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9927"))
			{
				_funSelected = KEY_CARD_VIEW;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9928"))
			{
				_funSelected = KEY_TAB_VIEW;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("9950"))
			{
				_funSelected = KEY_FILTER_VIEW;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("0301"))
			{
				_funSelected = KEY_F7;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("0302"))
			{
				_funSelected = KEY_F8;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("0303"))
			{
				_funSelected = KEY_F9;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("0304"))
			{
				_funSelected = KEY_F10;
				StopInput();
				return;
			}
			else if (pKeyDescriptor._sioCode == int.Parse("0305"))
			{
				_funSelected = KEY_F11;
				StopInput();
				return;
			}
		}

		/// <summary>
		/// Disposes only the list, the command panel and the state bar. The fields keep their old
		/// references until Initialize replaces them. _scrollListView, _panNavigate and the menu
		/// are not disposed here.
		/// </summary>
		protected void ReleaseObjects()
		{
			
			if ( _lvListView != null )	
				_lvListView.Dispose();
			if ( _panCommand != null)	
				_panCommand.Dispose();
			if ( _stbElenco != null)	
				_stbElenco.Dispose();
		}

		/// <summary>
		/// Stores the layout before calling Initialize(), so the column sorter built there receives
		/// it.
		/// </summary>
		public void Initialize(VALLAREX.SIO.Client.Layout.ILayout pLayout)
		{
			_layout = pLayout;

			Initialize();
		}

		/// <summary>
		/// Rebuilds all controls in a fixed tab order: the list takes 0, then whatever
		/// PanNavigateCreate and PanCommandCreate assign, then the state bar. It drops any go-to
		/// panel reference without destroying the panel. Colours such as _textForeColor are read
		/// here, so they must be set beforehand.
		/// </summary>
		public void Initialize()
		{			
			ReleaseObjects();
			int tabIndex = 0;

			// A fresh read starts from KEY_START_READ rather than from the previous action.
			_funSelected = KEY_START_READ;

			_panGoTo = null;

			_lvListView     = new SIOListView();
			_lvListView.TabIndex  = tabIndex++;
			_scrollListView = new SIOListView();

			// Navigation is created before the command panel, so its controls take the lower tab
			// indices.
			PanNavigateCreate( ref tabIndex );

			_panCommand = new Panel();
			_panCommand.Height = 30;
			_panCommand.BorderStyle = BorderStyle.None;
			PanCommandCreate( ref tabIndex );

			_stbElenco        = new VALLAREX.Windows.Forms.StateBar();
			_stbElenco.Style = SIOParameter.SIORenderingStyle;
			_stbElenco.Dock   = DockStyle.None;
			_stbElenco.Height = 22;
			_stbElenco.TabIndex = tabIndex ++;

			VALLAREX.Windows.Forms.StateBarPanel stbpAnag = new VALLAREX.Windows.Forms.StateBarPanel();
			VALLAREX.Windows.Forms.StateBarPanel stbpPre  = new VALLAREX.Windows.Forms.StateBarPanel();

			_stbElenco.Panels.Add(stbpAnag);
			_stbElenco.Panels.Add(stbpPre);

			_lvListView.ForeColor = _textForeColor;
			_lvListView.Visible = true;

			_lvListView.Activation           = ItemActivation.Standard;
			_lvListView.AutoArrange          = true;
			_lvListView.Scrollable           = true;
			_lvListView.MultiSelect          = false;
			_lvListView.Enabled              = true;
			_lvListView.BorderStyle          = BorderStyle.None;
			_lvListView.GridLines            = true;
			_lvListView.FullRowSelect        = true;
			_lvListView.SelectedIndexChanged += new EventHandler( ListSelectedIndexChanged );
			_lvListView.DoubleClick          += new EventHandler( ListDoubleClick );
			_lvListView.ColumnClick          += new ColumnClickEventHandler( ListColumnClick );

			// The comparer is built from _layout. If the parameterless Initialize runs before any
			// layout was supplied, it receives null.
			_lvwColumnSorter = new ListViewItemComparer (_layout);			

			_lvListView.ListViewItemSorter = _lvwColumnSorter;

			// KeyUp handlers are attached after PanCommandCreate so they reach the buttons the
			// subclass added. Navigation controls get btnNavigateKeyUp, which also returns focus
			// to the list.
			foreach( Control pc in _panCommand.Controls )
			{
				pc.KeyUp += new KeyEventHandler(BtnKeyDown);
			}
			if(_panNavigate!=null)
			{
				foreach( Control pc in _panNavigate.Controls )
				{
					pc.KeyUp += new KeyEventHandler(btnNavigateKeyUp);
				}
			}
		}


		/// <summary>
		/// Each item's Tag holds the row key as byte[]. A Tag of another type makes the cast throw;
		/// a null Tag gives a null key.
		/// </summary>
		protected void ListSelectedIndexChanged( Object sender , EventArgs e )
		{
			if (((SIOListView)sender).SelectedItems.Count > 0)
			{
				_selectedItemKey   = (byte[])((SIOListView)sender).SelectedItems[0].Tag;
			}
			else
			{
				_selectedItemKey = null;
			}
		}
		
		/// <summary>
		/// When checkboxes are shown, a double click does nothing here; without them, it confirms
		/// the row.
		/// </summary>
		public void ListDoubleClick( Object sender , EventArgs e )
		{
			if ( ((SIOListView)sender).CheckBoxes == false )
			{
				_funSelected = KEY_OK;
				StopInput();
			}
		}

		protected void ShowToDoMessage(string pFunction)
		{
			MessageBox.Show(pFunction + ": da completare");
		}

		/// <summary>
		/// Reacts only to the OK and Cancel buttons; the cast throws if sender is not an
		/// OverButton.
		/// </summary>
		protected void CommandButtonClick( Object sender , EventArgs e )
		{
			if ((OverButton)sender == _btnOk)
			{
				_funSelected = KEY_OK;
				StopInput();
			}
			else
				if ((OverButton)sender == _btnCancel)
			{
				_funSelected = KEY_CANCEL;
				StopInput();
			}
		}

		/// <summary>
		/// For Up and Down, focus is moved one row before input ends, within bounds. With row 0
		/// focused, Up does not move. With no focused row (-1), Down focuses row 0 because -1 &lt;
		/// Count-1. Paging, First and Last only set the code, and focus returns to the list in
		/// every case.
		/// </summary>
		protected void NavigateButtonClick( Object sender , EventArgs e )
		{
			_lvListViewPreviusItemSelected = GetListFocusedItem();

			if ( (Button)sender== _btnUp )
			{
				if(_lvListViewPreviusItemSelected>0)
					_lvListView.Items[_lvListViewPreviusItemSelected-1].Focused = true;
				_funSelected = KEY_UP_ASK;
				StopInput();
			}
			else if ( (Button)sender == _btnPgUp )
			{
				_funSelected = KEY_PGUP_ASK;
				StopInput();
			}
			else if ( (Button)sender == _btnFirst )
			{
				_funSelected = KEY_FIRST;
				StopInput();
			}
			else if ( (Button)sender == _btnDown )
			{
				if(_lvListViewPreviusItemSelected < _lvListView.Items.Count-1)
					_lvListView.Items[_lvListViewPreviusItemSelected+1].Focused = true;
				_funSelected = KEY_DOWN_ASK;
				StopInput();
			}
			else if ( (Button)sender == _btnPgDown )
			{
				_funSelected = KEY_PGDOWN_ASK;
				StopInput();
			}
			else if ( (Button)sender == _btnLast )
			{
				_funSelected = KEY_LAST;
				StopInput();
			}
			_lvListView.Focus();
		}

        /// <summary>
        /// A pending request in the static _excelRequest skips the base StartInput. The flag is
        /// cleared, and a descriptor with _sioCode 9929 and the Excel.bmp resource image is built
        /// and returned after StopInput. 9929 matches no branch of AnalizeFunctionKey, so that call
        /// leaves _funSelected as it was. Without a request, input runs through
        /// InputManager.StartInput.
        /// </summary>
        public override SIOKeyDescriptor StartInput(ref string pInputValue, bool pInputAccPoCor, bool pVisibleField)
		{
			if (_excelRequest == true)
			{
                _excelRequest = false;
                SIOKeyDescriptor pKeyDescriptor = new SIOKeyDescriptor(int.Parse("9929"), -1, false, false, false, 22, "", "", true, 0, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Input.Images.Excel.bmp", new Point(0, 0)));
                AnalizeFunctionKey(pKeyDescriptor);
                StopInput();
                return pKeyDescriptor;
            }
            return base.StartInput (ref pInputValue, pInputAccPoCor, pVisibleField);
		}

		/// <summary>
		/// _layout must be a BarcHelpLayout, and GetAlignment must return at least one entry. The
		/// text length limit comes from the layout's Input field, and the alignment from the first
		/// entry. OK and Cancel clicks, and Escape or Return on any control of the panel, produce
		/// KEY_GOTO_CONFIRM or KEY_GOTO_CLOSE.
		/// </summary>
		public void PanGoToCreate( ref int pTabIndex )
		{
			//Costruisco il pannello di selezione
			ArrayList aList = ((BarcHelpLayout)_layout).GetAlignment();
			SispacField myField = ((BarcHelpLayout)_layout).Input;
			int maxLunTxt = myField.Len;

			HorizontalAlignment alignm = (HorizontalAlignment)aList[0];
			
			_panGoTo = new PanSelection("Vai a:",ref pTabIndex,_buttonForeColor,_buttonBackColor,_goToButtonSize);
			_panGoTo.MaxLen = maxLunTxt; 
			_panGoTo.Allineamento = alignm;
			
			_panGoTo.BtnOk.Click += new EventHandler(btnGoToOk_Click);
			_panGoTo.BtnCancel.Click += new EventHandler(btnGoToCancel_Click); 

			foreach( Control pc in _panGoTo.Controls )
			{
				pc.KeyUp += new KeyEventHandler(PanGoToKeyUp);
			}
		}

		/// <summary>
		/// When no panel exists, only the field is cleared.
		/// </summary>
		public void PanGoToDestroy()
		{
			if(_panGoTo!=null)
			{
				_panGoTo.Destroy();
			}
			_panGoTo = null;
		}

		/// <summary>
		/// Like PanGoToCreate but with no length limit or alignment, so it does not need the
		/// layout.
		/// </summary>
		public void PanSaveAsCreate( ref int pTabIndex )
		{
			_panSaveAs = new PanSelection("Nome prenotazione: ",ref pTabIndex,_buttonForeColor,_buttonBackColor,_saveAsButtonSize);
			
			_panSaveAs.BtnOk.Click += new EventHandler(btnSaveAsOk_Click);
			_panSaveAs.BtnCancel.Click += new EventHandler(btnSaveAsCancel_Click); 

			foreach( Control pc in _panSaveAs.Controls )
			{
				pc.KeyUp += new KeyEventHandler(PanSaveAsKeyUp);
			}
		}

		public void PanSaveAsDestroy()
		{
			if(_panSaveAs!=null)
			{
				_panSaveAs.Destroy();
			}
			_panSaveAs = null;
		}

		private void btnGoToOk_Click( Object sender , EventArgs e )
		{
			_funSelected = KEY_GOTO_CONFIRM;
			StopInput();
		}

		private void btnGoToCancel_Click( Object sender , EventArgs e )
		{
			_funSelected = KEY_GOTO_CLOSE;
			StopInput();
		}

		private void btnSaveAsOk_Click( Object sender , EventArgs e )
		{
			_funSelected = KEY_SAVEAS_CONFIRM;
			StopInput();
		}

		private void btnSaveAsCancel_Click( Object sender , EventArgs e )
		{
			_funSelected = KEY_SAVEAS_CLOSE;
			StopInput();
		}


       /***
        * Verifica se la funzione è abilitata
        **/

		public bool KeyEnabled(string pKeyCode)
		{
			// False when the key is unknown or disabled; gives the same result as
			// EnableFunction(string).
			Function pFun = FindFunctionDescriptor(pKeyCode);
		
			return (pFun != null && pFun.Enabled);
		}

		/// <summary>
		/// Linear scan over all slots of _definedFunctions in which the first matching key wins,
		/// which matters for "0" because several codes share it.
		/// </summary>
		public Function FindFunctionDescriptor(string pKey)
		{
			for (int i = 0; i < _definedFunctions.Length; i++)
			{
				if (_definedFunctions[i] != null && _definedFunctions[i].Key == pKey)
				{
					return _definedFunctions[i];
				}
			}
			return (null);
		}

		/// <summary>
		/// Unknown keys are ignored without any error.
		/// </summary>
		public void EnableFunction(string pKey, bool pValue)
		{
			Function pFunction = FindFunctionDescriptor(pKey);
			if (pFunction != null)
				pFunction.Enabled = pValue;
		}
		public bool EnableFunction(string pKey)
		{
			Function pFunction = FindFunctionDescriptor(pKey);
			if (pFunction != null)
				return pFunction.Enabled;
			return (false);
		}


		/// <summary>
		/// Builds the menu tree. Archivio holds Apri, Salva, Salva con Nome, Elimina, a "-" item
		/// and Esci, followed by Modifica, Visualizza, Help and "?". The four file items start
		/// disabled. AnalizeFunctionKey reads _mnuApri and _mnuSalva, so this must run before it.
		/// </summary>
		public void CreateMenu()
		{
			//
			// CREAZIONI MENU
			//
			this.mainMenu1          = new VALLAREX.Windows.Forms.MenuBar();
			this.mainMenu1.Style    = SIOParameter.SIORenderingStyle;

			this._mnuArchivio = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuModifica          = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuVisualizza        = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuHlp               = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuHelp              = new VALLAREX.Windows.Forms.MenuBarItem();
		
			this._mnuApri              = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuSalva             = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuSalvaCome         = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuElimina           = new VALLAREX.Windows.Forms.MenuBarItem();

			this._menuItem10           = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuEsci              = new VALLAREX.Windows.Forms.MenuBarItem();

			this._mnuOpzioniSel        = new VALLAREX.Windows.Forms.MenuBarItem();
			this._menuItem15           = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuSeleziona         = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuDeseleziona       = new VALLAREX.Windows.Forms.MenuBarItem();
			this._menuItem18           = new VALLAREX.Windows.Forms.MenuBarItem();

			this._mnuSelTutti          = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuDesTutti          = new VALLAREX.Windows.Forms.MenuBarItem();
			this._menuItem21           = new VALLAREX.Windows.Forms.MenuBarItem();

			this._mnuPrimo             = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuVai               = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuUltimo            = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuVisuaPre          = new VALLAREX.Windows.Forms.MenuBarItem();

			this._mnuHScroll           = new VALLAREX.Windows.Forms.MenuBarItem();

			this._mnuInf               = new VALLAREX.Windows.Forms.MenuBarItem();
			this._mnuGuida             = new VALLAREX.Windows.Forms.MenuBarItem();
			this._menuItem7            = new VALLAREX.Windows.Forms.MenuBarItem();

			/// #APRI
			this._mnuApri.Text      = "&Apri";
			this._mnuApri.Enabled   = false;
			this._mnuApri.Click     += new EventHandler( this.mnuApri_Click );

			/// #SALVA
			this._mnuSalva.Text     = "&Salva";
			this._mnuSalva.Enabled  = false;
			this._mnuSalva.Click    += new EventHandler( this.mnuSalva_Click );

			///# SALVA CON NOME
			this._mnuSalvaCome.Text = "Sa&lva con Nome";
			this._mnuSalvaCome.Enabled = false;
			this._mnuSalvaCome.Click        += new EventHandler( this.mnuSalvaCome_Click );

			/// #ELIMINA
			this._mnuElimina.Text = "&Elimina";
			this._mnuElimina.Enabled = false;
			this._mnuElimina.Click        += new EventHandler( this.mnuElimina_Click );

			this._menuItem10.Text = "-";

			/// #ESCI
			this._mnuEsci.Text            = "&Esci";
			this._mnuEsci.Click           += new EventHandler( this.mnuEsci_Click );

			/// #ARCHIVIO
			this._mnuArchivio.MenuItems.Add(this._mnuApri);
			this._mnuArchivio.MenuItems.Add(this._mnuSalva);
			this._mnuArchivio.MenuItems.Add(this._mnuSalvaCome);
			this._mnuArchivio.MenuItems.Add(this._mnuElimina);
			this._mnuArchivio.MenuItems.Add(this._menuItem10);
			this._mnuArchivio.MenuItems.Add(this._mnuEsci);
			this._mnuArchivio.Text = "&Archivio";

			/// #OPZIONI di SELEZIONE
			/// ##Opzioni di Selezione
			this._mnuOpzioniSel.Text        = "&Opzioni di Selezione";
			this._mnuOpzioniSel.Click           += new EventHandler( this.mnuOpzioniSel_Click );

			/// ##SELEZIONA SINGOLO
			this._menuItem15.Text = "-";

			this._mnuSeleziona.Text = "&Seleziona Singolo";
			this._mnuSeleziona.Click           += new EventHandler( this.mnuSeleziona_Click );

			/// ##DESELEZIONA SINGOLO
			this._mnuDeseleziona.Text = "&Deseleziona Singolo";
			this._mnuDeseleziona.Click           += new EventHandler( this.mnuDeseleziona_Click );

			this._menuItem18.Text = "-";

			///##SELEZIONA TUTTI
			this._mnuSelTutti.Text = "Seleziona &Tutti";
			this._mnuSelTutti.Click           += new EventHandler( this.mnuSelTutti_Click );

			///##DESELEZIONA TUTTI
			this._mnuDesTutti.Text = "Deseleziona T&utti";
			this._mnuDesTutti.Click           += new EventHandler( this.mnuDesTutti_Click );

			this._menuItem21.Text = "-";
	
			///# PRIMO
			this._mnuPrimo.Text = "Vai al p&rimo";
			this._mnuPrimo.Click           += new EventHandler( this.mnuPrimo_Click );

			///# VAI A ...
			this._mnuVai.Text = "&Vai a ...";
			this._mnuVai.Click           += new EventHandler( this.mnuVai_Click );

			///# ULTIMO
			this._mnuUltimo.Text = "Vai all'&ultimo";
			this._mnuUltimo.Click           += new EventHandler( this.mnuUltimo_Click );

			/// #VISUALIZZA
			this._mnuVisuaPre.Text = "&Prenotati";
			this._mnuVisuaPre.Click        += new EventHandler( this.mnuVisuaPre_Click );

			this._mnuVisualizza.MenuItems.Add(this._mnuVisuaPre);
			this._mnuVisualizza.Text = "&Visualizza";

			/// #MODIFICA
			this._mnuModifica.MenuItems.Add(this._mnuOpzioniSel);
			this._mnuModifica.MenuItems.Add(this._menuItem15);
			this._mnuModifica.MenuItems.Add(this._mnuSeleziona);
			this._mnuModifica.MenuItems.Add(this._mnuDeseleziona);
			this._mnuModifica.MenuItems.Add(this._menuItem18);
			this._mnuModifica.MenuItems.Add(this._mnuSelTutti);
			this._mnuModifica.MenuItems.Add(this._mnuDesTutti);
			this._mnuModifica.MenuItems.Add(this._menuItem21);
			this._mnuModifica.MenuItems.Add(this._mnuPrimo);
			this._mnuModifica.MenuItems.Add(this._mnuVai);
			this._mnuModifica.MenuItems.Add(this._mnuUltimo);
			this._mnuModifica.Text = "&Modifica";


			/// #HLP
			/// ##HScroll
			
			this._mnuHScroll.Text     = "con &Ordinamento";
			this._mnuHScroll.Click        += new EventHandler( this.mnuHScroll_Click );
			
			this._mnuHlp.MenuItems.Add(this._mnuHScroll);
			this._mnuHlp.Text = "&Help";
		
			///# HELP
			

			///## Guida
			this._mnuGuida.Text        = "&Guida in linea";
			this._mnuGuida.Click           += new EventHandler( this.mnuGuida_Click );

			this._menuItem7.Text = "-";

			this._mnuInf.Text             = "&Informazioni";
			this._mnuInf.Click            += new EventHandler( this.mnuInf_Click );


			this._mnuHelp.MenuItems.Add(this._mnuGuida);
			this._mnuHelp.MenuItems.Add(this._menuItem7);
			this._mnuHelp.MenuItems.Add(this._mnuInf);
			this._mnuHelp.Text = "&?";


			/// #MAINMENU
			this.mainMenu1.MenuItems.Add(this._mnuArchivio);
			this.mainMenu1.MenuItems.Add(this._mnuModifica);
			this.mainMenu1.MenuItems.Add(this._mnuVisualizza);
			this.mainMenu1.MenuItems.Add(this._mnuHlp);
			this.mainMenu1.MenuItems.Add(this._mnuHelp);
		}

		/// <summary>
		/// Each menu handler stores one action code and ends input; Esci maps to KEY_CANCEL.
		/// </summary>
		private void mnuApri_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_OPEN;
			StopInput();
		}
		private void mnuSalva_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_SAVE;
			StopInput();
		}
		private void mnuSalvaCome_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_SAVE_AS;
			StopInput();
		}
		private void mnuElimina_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_DELETE;
			StopInput();
		}
		private void mnuEsci_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_CANCEL;
			StopInput();
		}
		private void mnuOpzioniSel_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_OPTIONS;
			StopInput();
		}
		private void mnuSeleziona_Click(Object sender, EventArgs e)
		{
			// Reset to -1 so the action is known to come from the menu, not from a checkbox.
			_funSelected = KEY_SELECT;
            _elemCheckedIndex = -1;
			StopInput();
		}
		private void mnuDeseleziona_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_DESELECT;
            _elemCheckedIndex = -1;
            StopInput();
		}
		private void mnuSelTutti_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_SELECT_ALL;
			StopInput();
		}
		private void mnuDesTutti_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_DESELECT_ALL;
			StopInput();
		}
		private void mnuPrimo_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_FIRST;
			StopInput();
		}
		private void mnuVai_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_GOTO;
			StopInput();
		}
		private void mnuUltimo_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_LAST;
			StopInput();
		}
		private void mnuVisuaPre_Click(Object sender, EventArgs e)
		{
			// Flips the check mark before reporting KEY_SHOW_PRE, so the caller can read the new
			// state from the item.
			if(((VALLAREX.Windows.Forms.MenuBarItem)sender).Checked)
				((VALLAREX.Windows.Forms.MenuBarItem)sender).Checked = false;
			else
				((VALLAREX.Windows.Forms.MenuBarItem)sender).Checked = true;
			_funSelected = KEY_SHOW_PRE;
			StopInput();
		}
		private void mnuInf_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_INFO;
			StopInput();
		}
		/// <summary>
		/// Empty: choosing this item neither sets a code nor ends input.
		/// </summary>
		private void mnuGuida_Click(Object sender, EventArgs e)
		{
		}

		public void mnuHScroll_Click(Object sender, EventArgs e)
		{
			_funSelected = KEY_CHANGE_RENDER;
			StopInput();
		}

		public int ListViewPreviusItemSelected
		{
			get{ return _lvListViewPreviusItemSelected; }
		}
		
		/// <summary>
		/// Returns false when the list is missing or empty, or the index is outside 0..Count-1;
		/// with 5 items, 5 fails and 4 succeeds. On success it focuses and scrolls to the item,
		/// leaves only that item selected, and updates _selectedItemKey from its Tag.
		/// </summary>
		public bool SetItemFocus(int pItemIndex)
		{
			if(_lvListView!=null && _lvListView.Items.Count > 0)
			{
				if(pItemIndex>=0 && pItemIndex<_lvListView.Items.Count)
				{
					_lvListView.Items[pItemIndex].Focused = true;
					_lvListView.EnsureVisible(_lvListView.FocusedItem.Index);
					for(int i=0;i<_lvListView.Items.Count;i++)
					{
						_lvListView.Items[i].Selected = i==pItemIndex ? true : false;
					}
					_selectedItemKey   = (byte[])_lvListView.Items[pItemIndex].Tag;
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		/// <summary>
		/// Returns -1 when no item has focus; _lvListView must already exist.
		/// </summary>
		public int GetListFocusedItem()
		{
			if(_lvListView.FocusedItem!=null)
				return _lvListView.FocusedItem.Index;
			else
				return -1;
		}

		/// <summary>
		/// True when the row passes every column filter. Columns are combined with AND, and
		/// checking stops at the first column that fails. Each filter splits on ';' into triples of
		/// operator name, value and connector ("and", "or", or "" after the last one). pRow[i],
		/// with trailing spaces removed, is tested against the filter of column i. A filter must
		/// split into at least three pieces.
		/// </summary>
		public bool CheckFilter(string[] pRow)
		{
			bool foundCurr = true;
			bool ret = true;
			bool foundCond = false;

			string[] condFilters;

			int j = 0;
			
			for (int i = 0; i < _columnsFilter.Length; i++)
			{
				if (_columnsFilter[i] != null && _columnsFilter[i] != "")
				{
					j = 0;

					// foundCurr is true whenever a column is reached, because a failed column ends
					// the outer loop; the connector read at j==0 then reseeds it.
					while (true)
					{
						condFilters = _columnsFilter[i].Split(';');
						// The values come back as they were typed, ';' and '%' included.
						for (int k = 0; k < condFilters.Length; k++)
							condFilters[k] = VALLAREX.Windows.Forms.BarchelpFilterDialog.FilterValue(condFilters[k]);
						
						string tmp;

						// The first condition uses the connector after it; later ones use the
						// connector before them (j-1). For example, the pieces [Uguale, ABC, or,
						// Inizia con, X, ""] give tmp "or" at j=0 and j=3, and "" at j=6.
						if(j==0)
							tmp = condFilters[j+2];
						else
							tmp = condFilters[j-1];

						if(j==0)
						{
							// Seeding true for "and" and false for "or" makes the first
							// condition's outcome equal foundCond in both cases.
							if(tmp.Equals("and"))
							{
								foundCurr = true;
							}
							else if(tmp.Equals("or"))
							{
								foundCurr = false;
							}
						}

						// An empty connector after the first triple marks the end of the
						// conditions.
						if(j>0 && tmp.Equals(""))
						{
							break;
						}

						
						//Devo verificare se l'elemento trovato coincide con
						//la condizione
						if(condFilters[j].Equals("Uguale"))
						{
							if((pRow[i].TrimEnd()).Equals(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}
						else if(condFilters[j].Equals("Diverso"))
						{
							if(!(pRow[i].TrimEnd()).Equals(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}
						else if(condFilters[j].Equals("Maggiore di"))
						{
							// Ordering operators compare as integers when both sides parse with
							// int.Parse, so "9" > "10" is false. If either side fails to parse,
							// they fall back to string.Compare, a culture-aware text comparison in
							// which "9" sorts after "10".
							int pRowNumeric     = 0;
							int condFiltNumeric = 0;
							bool isKindsOfNumber = false;
							
							try
							{
								pRowNumeric     = int.Parse(pRow[i].TrimEnd());
								condFiltNumeric = int.Parse(condFilters[j+1]);
								isKindsOfNumber = true;
							}
							catch
							{
								isKindsOfNumber = false;
							}
							if(isKindsOfNumber)
							{
								if(pRowNumeric > condFiltNumeric)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
							else
							{
								if(string.Compare((pRow[i].TrimEnd()),(condFilters[j+1]))>0)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
						}
						else if(condFilters[j].Equals("Maggiore o uguale a"))
						{
							int pRowNumeric     = 0;
							int condFiltNumeric = 0;
							bool isKindsOfNumber = false;
							
							try
							{
								pRowNumeric     = int.Parse(pRow[i].TrimEnd());
								condFiltNumeric = int.Parse(condFilters[j+1]);
								isKindsOfNumber = true;
							}
							catch
							{
								isKindsOfNumber = false;
							}
							if(isKindsOfNumber)
							{
								if(pRowNumeric >= condFiltNumeric)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
							else
							{
								if(string.Compare((pRow[i].TrimEnd()),(condFilters[j+1]))>=0)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
						}
						else if(condFilters[j].Equals("Minore di"))
						{
							int pRowNumeric     = 0;
							int condFiltNumeric = 0;
							bool isKindsOfNumber = false;
							
							try
							{
								pRowNumeric     = int.Parse(pRow[i].TrimEnd());
								condFiltNumeric = int.Parse(condFilters[j+1]);
								isKindsOfNumber = true;
							}
							catch
							{
								isKindsOfNumber = false;
							}
							if(isKindsOfNumber)
							{
								if(pRowNumeric < condFiltNumeric)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
							else
							{
								if(string.Compare((pRow[i].TrimEnd()),(condFilters[j+1]))<0)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
						}
						else if(condFilters[j].Equals("Minore o uguale a"))
						{
							int pRowNumeric     = 0;
							int condFiltNumeric = 0;
							bool isKindsOfNumber = false;
							
							try
							{
								pRowNumeric     = int.Parse(pRow[i].TrimEnd());
								condFiltNumeric = int.Parse(condFilters[j+1]);
								isKindsOfNumber = true;
							}
							catch
							{
								isKindsOfNumber = false;
							}
							if(isKindsOfNumber)
							{
								if(pRowNumeric <= condFiltNumeric)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
							else
							{
								if(string.Compare((pRow[i].TrimEnd()),(condFilters[j+1]))<=0)
								{
									foundCond = true;
								}
								else
								{
									foundCond = false;
								}
							}
						}
						
						// The text operators use separate if statements, but the names differ, so
						// at most one applies. An operator matching no name leaves foundCond as it
						// was set by the previous condition.
						if(condFilters[j].Equals("Inizia con"))
						{
							if((pRow[i].TrimEnd()).StartsWith(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}

						if(condFilters[j].Equals("Non inizia con"))
						{
							if(!(pRow[i].TrimEnd()).StartsWith(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}

						if(condFilters[j].Equals("Finisce con"))
						{
							if((pRow[i].TrimEnd()).EndsWith(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}

						if(condFilters[j].Equals("Non finisce con"))
						{
							if(!(pRow[i].TrimEnd()).EndsWith(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}

						if(condFilters[j].Equals("Contiene"))
						{
							if((pRow[i].TrimEnd()).Contains(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}
						
						if(condFilters[j].Equals("Non contiene"))
						{
							if(!(pRow[i].TrimEnd()).Contains(condFilters[j+1]))
							{
								foundCond = true;
							}
							else
							{
								foundCond = false;
							}
						}


						// With "and" or the final "", a miss makes foundCurr false and a hit keeps
						// it. With "or", a hit makes it true and a miss keeps it. Trace for "ABC "
						// with the pieces above: j=0 seeds false and Uguale ABC hits, giving true;
						// at j=3 Inizia con X misses but "or" keeps true; j=6 ends and the column
						// passes.
						if (foundCond)
						{
							if (tmp.Equals("and") || tmp.Equals(""))
							{
								foundCurr = foundCurr;
							}
							else
							{
								foundCurr = true;
							}
						}
						else
						{
							if (tmp.Equals("and") || tmp.Equals(""))
							{
								foundCurr = false;
							}
							else
							{
								foundCurr = foundCurr;
							}
						}
						
						// Stops at the end of the conditions, or once a condition joined by "and"
						// has left foundCurr false; later triples are then not read.
						if(tmp.Equals("") || (tmp.Equals("and") && foundCurr == false))
						{
							break;
						}

						j = j + 3;
					}

					// Columns are combined with AND, so the first failing column ends the loop and
					// the row is rejected.
					ret = ret & foundCurr;

					if (ret == false)
					{
						break;
					}
				}
			}

			return ret;

		}
	}
}
