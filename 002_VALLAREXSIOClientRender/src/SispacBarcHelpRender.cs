/*
 * Base class for the windows that show a scrollable, checkable help list and turn each user
 * command into a request for the caller. The list is a ListView held by an InputBarcHelpManager.
 * Accept runs an input loop. Keys that can be served inside the window reset FunSelected to
 * KEYPRESS_NULL and the loop runs again: moving focus within the loaded page, opening the go-to or
 * save-as panel, exporting to CSV and showing the card panel are handled this way. Any other key
 * ends the loop, and the caller reads the final key through pSIOKeyCode, together with Action,
 * Status, GoToItemKey, RecordKey and the record counts, to decide what to fetch next. Subclasses
 * supply the form, toolbar, columns and sizing through the abstract members, and must have created
 * the form, list manager, toolbar, status bar and wait panel before Accept or Close run. The card
 * panel, the filter switch, the last read direction and the page size are static, so every
 * instance shares them.
 */
#region Using directives

using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;


using VALLAREX.Windows.Common;
using VALLAREX.Windows.Win32;
using VALLAREX.Windows.Forms;
using VALLAREX.Configuration;
using VALLAREX.Configuration.Win32;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Input;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

using System.Drawing;
using System.Windows.Forms;

#endregion Using directives

namespace VALLAREX.SIO.Client.Render
{
	/// <summary>
	/// Most SispacRender members are overridden here with empty bodies or null or empty results.
	/// The window's real work happens in Show, Accept and Close.
	/// </summary>
	public abstract class SispacBarcHelpRender : SispacRender
	{
        #region Define variable

        // Ampiezza in pixel ck
		protected    const int CHECKBOX_WIDTH           = 15;
        protected    const int CHECKBOX_HEIGHT          = 45;
        /// <summary>
        /// Added to the height of 16 list rows when Accept resizes the list.
        /// </summary>
        protected    const int LISTBOX_VERTICAL_PAD     = 8;

        protected const int BARCHELP_MIN_WIDTH        = 300;
        protected const int BARCHELP_KEYLIST_NUM      = 15;

        // Lunghezza campi di input
        private const int C_SPACE = 2;
        
		// Margini (5 sul termina)
		protected    const int BORDER_SIZE              = 2;

        // Export Excel
        protected    const string EXCEL_EXPORT_FILENAME = "barchelp";
        protected    const string EXCEL_EXPORT_EXT      = ".csv";
        protected    const string EXCEL_PROGRAMFILENAME = "excel.exe";
        /// <summary>
        /// Holds the CSV text built by the export key until saveDialog_FileOk writes it to disk and
        /// empties it again.
        /// </summary>
        protected    string _exportExcel                = "";
        // Filtri
	    protected    const string BUTTON_FILTER_NAME    = "Filter_";
        /// <summary>
        /// Tooltip on a column's filter button when ColumnsFilter holds no filter for that column.
        /// </summary>
        protected    const string TOOLTIP_DEFAULT_TEXT  = "Nessun filtro impostato";

        protected    const int LIST_HEIGHT_MIN          = 292;
        protected    const int LIST_HEIGHT_FIX          = 124;
        protected    const int LIST_COL_HEIGHT          = 20;

        protected    const int PAN_NAVIGATE_WIDTH       = 30;
        protected    const int BTN_COMMAND_WIDTH        = 60;
        protected    const int BTN_COMMAND_HEIGTH       = 22;
        protected    const int BTN_NAVIGATION_WIDTH     = 22;
        protected    const int BTN_NAVIGATION_HEIGTH    = 22;
        protected    const int BTN_GOTO_WIDTH           = 60;
        protected    const int BTN_GOTO_HEIGTH          = 22;
        /// <summary>
        /// Button sizes built from the constants above: 60 by 22 pixels for command and go-to
        /// buttons, and 22 by 22 pixels for navigation buttons.
        /// </summary>
        protected    System.Drawing.Size _controlButtonSize    = new Size(BTN_COMMAND_WIDTH, BTN_COMMAND_HEIGTH);
        protected    System.Drawing.Size _navigateButtonSize   = new Size(BTN_NAVIGATION_WIDTH, BTN_NAVIGATION_HEIGTH);
        protected    System.Drawing.Size _goToButtonSize       = new Size(BTN_GOTO_WIDTH, BTN_GOTO_HEIGTH);

        // viene la funzione premuta dall'utente
        public    const int ACTION_Avanti            = 0;
        public    const int ACTION_Indietro          = 1;
        public    const int ACTION_Jump              = 2;
        public    const int ACTION_Inizio            = 3;
        public    const int ACTION_Fine              = 4;
        public    const int ACTION_OK                = 5;
        public    const int ACTION_CANCEL            = 6;
        public    const int ACTION_FUN_KEY           = 7;
        public    const int ACTION_CHANGE_RENDER     = 8;
        // viene chiesto al programma applicativo di scorrere la lista
        public    const int ACTION_AGGIORNA_LISTA    = 9;
        // viene interrotto il caricamento della lista
        public    const int ACTION_STOP_LISTA        = 10;
        public    const int ACTION_CHANGE_MODE       = 11;
        // viene chiesta l'elaborazione dell'oggetto scelta (se il programma applicativo la riesce a prendere)
        public    const int ACTION_SELECT            = 12;
        public    const int ACTION_DESELECT          = 13;
        public    const int ACTION_SELECT_ALL        = 14;
        public    const int ACTION_DESELECT_ALL      = 15;
        /// <summary>
        /// Its value, 16, is also the row count Accept uses when it resizes the list height.
        /// </summary>
        public    const int ACTION_RICHIESTA_STATUS  = 16;
        public    const int ACTION_OPEN              = 17;
        public    const int ACTION_SET_OPTIONS       = 18;
        public    const int ACTION_SAVE_AS           = 19;
        public    const int ACTION_SAVE              = 20;
        public    const int ACTION_CONTINUE          = 21;
        public    const int ACTION_SELECT_GPD        = 22;
        public    const int ACTION_DESELECT_GPD      = 23;
        public    const int ACTION_DELETE            = 24;
        public    const int ACTION_EXCEL             = 25;
        public    const int ACTION_CARD_VIEW         = 26;

        /// <summary>
        /// _mainForm is the help window itself. _waitPanel is laid over the list while a full
        /// reload runs; ShowPre shows it, and the start of Accept hides it again.
        /// </summary>
        protected System.Windows.Forms.Form _mainForm;
        protected System.Windows.Forms.Panel _waitPanel;

        /// <summary>
        /// A new dialog is created for each export, and its FileOk handler reads the chosen
        /// FileName back from this field.
        /// </summary>
        protected System.Windows.Forms.SaveFileDialog _saveDialog;
        /// <summary>
        /// Set by the constructor to the temp subfolder of PathApplicativo. The export passes it as
        /// the default value when it reads the BarchelpExportDir client parameter.
        /// </summary>
        protected string _excelExportPathName;

        /// <summary>
        /// The row that should get focus on the next input round. Accept's navigation cases set it,
        /// and Accept calls SetOnAcceptItemFocus before each round.
        /// </summary>
        protected       FocusItem _onAcceptItemFocus;

        // BarcHelpToolbar
        protected SIOBarcHelpToolbar _barcHelpToolbar;

        // Info cartellina
        protected static System.Windows.Forms.Panel _cardPanel = null;
        /// <summary>
        /// Static switch flipped by KEYPRESS_FILTRO, so its value carries over to later instances.
        /// Close passes ColumnsFilter to RenderFactory.SetFiler only while the switch is on and the
        /// instance is a SispacBarcHelpFixRender.
        /// </summary>
        protected static bool _filterEnabled = false;

        // dati relativi all'aspetto della scheda
        protected    Color	_backColor;
        protected    Color	_labelForeColor;
        protected    Color	_textForeColor;
        protected    Color	_buttonForeColor;
        protected    Color	_buttonBackColor;

        // gestione lista sceglibili
        protected    bool      _helpConPrenotazione;
        /// <summary>
        /// Filled by OpzioniSelezione only when the options dialog is confirmed: the from and to
        /// codes converted to COBOL format, and the two flags. The arrays stay null until then.
        /// </summary>
        protected    byte[]    _opzSelDaCod;
        protected    byte[]    _opzSelACod;
        protected    bool      _opzSelPren;
        protected    bool      _opzSelSpren;

        protected    SispacMainRender _sispacMainRender;

        protected    ILayout                 _layout;
        /// <summary>
        /// Owns the ListView, the go-to and save-as panels, the navigation buttons, the menu and
        /// FunSelected, the key code that drives Accept's loop.
        /// </summary>
        protected    InputBarcHelpManager    _inputBarcHelpManager;
        protected    int                     _actualModality;

        /// <summary>
        /// Set to giveMeMore by the Accept cases that need further records, and to stopped by
        /// KEYPRESS_F4_STOP.
        /// </summary>
        public statusEnum Status;

        // Stato della lista
        protected    int       _insertionPoint;
        protected    int       _numRecord;
        /// <summary>
        /// How many records the next read should return: 1 for single-row moves,
        /// _maxDisplayedRecords for page moves and 0 after a stop. At the top of each loop pass,
        /// Accept compares it with _numRecordRead to choose the status message.
        /// </summary>
        protected    int       _record2Read;
        protected    int       _action;
        /// <summary>
        /// Static direction of the last read. When a move goes the opposite way, Accept replaces
        /// FunSelected with KEYPRESS_DBL_RECORD and keeps the key the user wanted in
        /// _previousFunSelected.
        /// </summary>
        public static bool     _lastReadDirectionDonwn;
        /// <summary>
        /// A four-digit code string set for ESC, OK, cancel and the five function keys, exposed
        /// through KeyPressed.
        /// </summary>
        protected    string    _keyPressed;
        /// <summary>
        /// Key to jump to, already converted to the COBOL format of the layout's input field. It
        /// comes from the go-to text, from a typed character, or from the focused row on a one-row
        /// forward move.
        /// </summary>
        protected    byte[]    _goToItemKey;
        /// <summary>
        /// Static page size shared by every instance. It is both the record count for page reads
        /// and the row count at which the list counts as a full page.
        /// </summary>
        public static int      _maxDisplayedRecords;
        protected    bool      _stopListLoading;
        protected    bool      _initialized;
        protected    VALLAREX.Windows.Forms.ToolsBar _tlbElenco;
        protected    VALLAREX.Windows.Forms.StateBar _stbElenco;
        /// <summary>
        /// Set to 0 on a backward page move that has to return KEYPRESS_DBL_RECORD.
        /// </summary>
        protected    int       _syncCounter;
        /// <summary>
        /// The key the user actually pressed, kept whenever FunSelected is replaced by
        /// KEYPRESS_DBL_RECORD.
        /// </summary>
        protected    int       _previousFunSelected;
        /// <summary>
        /// Set back to 0 at the end of every Accept call.
        /// </summary>
        protected    int       _numRecordRead;
        protected    int       _numRecordFilter;
        /// <summary>
        /// Key of the row just checked or unchecked, copied from the ListViewItem Tag by
        /// SelezionaSingolo and DeselezionaSingolo and exposed as RecordKey.
        /// </summary>
        protected    byte[]    _recordKey;
        /// <summary>
        /// True after a forward key and false after a backward one. The top of Accept's loop
        /// combines it with the focused row to show Inizio or Fine.
        /// </summary>
        protected    bool      _directionDown = true;
        /// <summary>
        /// Starts true. ShowPre(true) sets it false and ShowPre(false) sets it true.
        /// KEYPRESS_INDIETRO moves locally on a short list only while it is false.
        /// </summary>
        public       bool      _listAll = true;
        public       string    _listName = "";
        /// <summary>
        /// Resource namespace prefix for the filter bitmaps loaded in AddFilterButtons.
        /// </summary>
        protected    string    _bitmapNS = "VALLAREX.SIO.Client.Render.Images.";
        #endregion Define variable

        #region Metodi astratti

        /// <summary>
        /// Each subclass must supply these: form creation, columns and fields, toolbar creation and
        /// enabling, control sizing, the command panel, and the focus that Accept sets before every
        /// input round.
        /// </summary>
        protected abstract void Resize(object sender, System.EventArgs e);
        protected abstract void ItemsEnabling();
        protected abstract void DefineToolbar();
        public abstract void InitializeInputBarcHelpManager();
        public abstract void Initialize(SispacMainRender pSispacMainRender);
        protected abstract void DimensionaControlli();
        protected abstract void PanCommandDraw(int pTop);
        protected abstract void MainFormInitialize(ILayout pLayout);
        public abstract void AggiungiColonne();
        public abstract void AggiungiCampi(string pStringacampi, byte[] pCodiceRiga);
        protected abstract void CreateToolbar();
        protected abstract void SetOnAcceptItemFocus();

        #endregion Metodi astratti

        #region Constructor

        /// <summary>
        /// Leaves every field at its default. Only the other constructor sets the layout, colours
        /// and export folder.
        /// </summary>
        public SispacBarcHelpRender()
		{
		}

		/// <summary>
		/// Any layout that is not a BarcHelpLayout throws InvalidCastException here. The rest of
		/// the class casts _layout to BarcHelpLayout in the same way.
		/// </summary>
		public SispacBarcHelpRender(ILayout pLayout)
		{
			_layout = (BarcHelpLayout)pLayout;
            _actualModality = 0;
            
            this.CalculateBackColor();
			
            _labelForeColor	= SIOParameter.SIOLabelNormalForeColor;
			
            // The button foreground takes the highlight back colour and the background takes the
            // highlight fore colour, so buttons show the highlight colours swapped.
            _buttonForeColor = SIOParameter.SIOLabelHighlightBackColor;
			_buttonBackColor = SIOParameter.SIOLabelHighlightForeColor;

            // Default folder for CSV exports; the export dialog opens here unless the client
            // parameter names another folder.
            _excelExportPathName = SIOParameter.PathApplicativo + "\\temp";
		}
        #endregion Constructor

        #region Funzioni pubbliche

        public byte[] OpzSelDaCod
        {
            get { return _opzSelDaCod; }
        }
        
        public byte[] OpzSelACod
        {
            get { return _opzSelACod; }
        }
        
        public bool OpzSelPren
        {
            get { return _opzSelPren; }
        }
        
        public bool OpzSelSpren
        {
            get { return _opzSelSpren; }
        }

        /// <summary>
        /// Filled by SelezionaSingolo and DeselezionaSingolo from the Tag of the row involved.
        /// </summary>
        public byte[] RecordKey
        {
            get { return _recordKey; }
        }
        
        /// <summary>
        /// No screen image, invalidate area or video stream is kept by this render. These overrides
        /// return null or an empty rectangle, or do nothing.
        /// </summary>
        public override WinImage GetWinImage()
        {
            return null;
        }

        public override System.Drawing.Rectangle GetInvalidateArea()
        {
            return new Rectangle ( 0, 0, 0, 0 );
        }

        public override void SetInvalidateArea(System.Drawing.Rectangle pInvalidateArea)
        {
        }

        public override void EraseScreen()
        {
        }

		public override void RefreshScreen()
		{
		}

        public override void EraseLayout(ILayout pLayput)
        {
        }

        public override System.IO.Stream ReadVideo()
        {
            return null;
        }

        public override void WriteVideo(System.IO.Stream pVideo)
        {
        }

		public override void Start()
		{
		}

		public override void End()
		{
		}

		public override void Write(IField pField)
		{
		}

		/// <summary>
		/// Runs one input round. It prepares the window and then calls StartInput repeatedly while
		/// FunSelected is KEYPRESS_NULL. Local cases reset FunSelected to stay in the loop. The
		/// other cases set _action, Status, _record2Read, _onAcceptItemFocus and keys, and the
		/// final FunSelected is returned in pSIOKeyCode.
		/// </summary>
		public override void Accept(SispacLayout pLayout, SispacField pInputField, ref string pInputValue, ref int pSIOKeyCode, byte[] pGroupField)
        {
            // Controllo se il wait form č visibile lo disabilito.
            if (this._waitPanel.Visible)
            {
                this._waitPanel.Visible = false;
                CWaitForm.removeWaitForm();
                User32.EnableCloseButton(this._mainForm.Handle.ToInt32(), true); 
                this._inputBarcHelpManager.mainMenu1.Enabled = true;
                this._tlbElenco.Enabled = true;
            }

            int pixel;
            // The height is only recomputed when a first row exists to measure. Example: rows 17
            // pixels high give 17 * 16 + 8 = 280 pixels.
            if (_inputBarcHelpManager.LvListView.Items.Count > 0)
            {
                pixel = this._inputBarcHelpManager.LvListView.Items[0].GetBounds(ItemBoundsPortion.Entire).Height;
                _inputBarcHelpManager.LvListView.Height = (pixel * ACTION_RICHIESTA_STATUS) + LISTBOX_VERTICAL_PAD;
            }

            _mainForm.Cursor = Cursors.Default;

            // The title comes from the layout passed in, not from _layout, and is only assigned
            // when it is empty or differs.
            if (_mainForm.Text.Equals("") || !_mainForm.Text.Equals(((BarcHelpLayout)pLayout).TitoloHelp))
            {
                _mainForm.Text = ((BarcHelpLayout)pLayout).TitoloHelp;
            }

            // ----------------------------------------------------------------
            // DISPLAY DELL'ULTIMO MESSAGGIO SUL RIQUADRO 24 RIGHE
            //------------------------------------------------------------------
            if (!SIOParameter.SoldeBexLight)
            {
                string messaggio = "";
                messaggio = VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToString(SIOEndCall.Messaggio);

                if (messaggio != null)
                {
                    if (!messaggio.StartsWith("<<#@#"))
                    {
                        this._sispacMainRender.DisplayLinea24Msg(messaggio);
                    }
                }
            }
            //------------------------------------------------------------------
            // FINE DISPLAY
            // ----------------------------------------------------------------

            _inputBarcHelpManager.LvListView.ItemChecked += new ItemCheckedEventHandler(_inputBarcHelpManager.LvListView_ItemChecked);
            _inputBarcHelpManager.LvListView.KeyDown += new KeyEventHandler(_inputBarcHelpManager.BtnKeyDown);
            _inputBarcHelpManager.LvListView.KeyPress += new KeyPressEventHandler(_inputBarcHelpManager.LvListView_KeyPress);
            _inputBarcHelpManager.LvListView.SelectedIndexChanged += new EventHandler(LvListView_SelectedIndexChanged);

            string inputValue = null;

            // Each pass shows a status message, sets focus, waits in StartInput for a key, then
            // reacts to the code the manager left in FunSelected.
            do
            {
                inputValue = null;
                // Only while fewer records were read than were asked for: the first row focused
                // while moving up shows Inizio, the last row focused while moving down shows Fine,
                // and any other row clears the message.
                if (_numRecordRead < _record2Read)
                {
                    if (_inputBarcHelpManager.ListViewPreviusItemSelected == 0 && !_directionDown)
                    {
                        ShowPanelMessage("Inizio");
                    }
                    else if (_inputBarcHelpManager.ListViewPreviusItemSelected == (_inputBarcHelpManager.LvListView.Items.Count - 1) && _directionDown)
                    {
                        ShowPanelMessage("Fine");
                    }
                    else
                    {
                        ShowPanelMessage("");
                    }
                }

                _mainForm.Focus();
                
                // While the go-to or save-as panel is open the list does not take focus, so typing
                // goes to the panel's text box.
                if ((((_inputBarcHelpManager.PanGoTo == null) && (_inputBarcHelpManager.PanSaveAs == null))))
                {
                    _inputBarcHelpManager.LvListView.Focus();
                }

                SetOnAcceptItemFocus();
                // Returns once the manager has a key. Its code is then in FunSelected; inputValue
                // is not used afterwards.
                _inputBarcHelpManager.StartInput(ref inputValue, false, false);

                //inputValue e' null!
                //vado a ritornare nelle variabili private di sispacBarchelp il valore 
                //della funzione

                {
                    switch (_inputBarcHelpManager.FunSelected)
                    {
                        // One row forward. If the focused row is not the last, or the list is
                        // shorter than a page, focus moves within the loaded rows and the loop
                        // continues. Example with a page of 15: 15 rows with focus on row 14 need
                        // one more record from the caller.
                        case SispacHotKeyDescriptor.KEYPRESS_AVANTI:

                            if (_inputBarcHelpManager.PanGoTo == null && _inputBarcHelpManager.LvListView.Items.Count > 0)
                            {
                                if ((_inputBarcHelpManager.ListViewPreviusItemSelected < (_inputBarcHelpManager.LvListView.Items.Count - 1)) || (_inputBarcHelpManager.LvListView.Items.Count < _maxDisplayedRecords))
                                {
                                    _inputBarcHelpManager.SetItemFocus(_inputBarcHelpManager.LvListView.FocusedItem.Index);
                                    _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                                    ShowPanelMessage("");
                                }
                                else if (_inputBarcHelpManager.GetListFocusedItem() >= 0)
                                {
                                    _goToItemKey = _inputBarcHelpManager.SelectedItemKey;
                                    _record2Read = 1;
                                    // If the last read was also downward, the caller gets
                                    // KEYPRESS_SELECT_ALL. After an upward read it gets
                                    // KEYPRESS_DBL_RECORD instead, with KEYPRESS_SELECT_ALL kept
                                    // in _previousFunSelected.
                                    if (_lastReadDirectionDonwn)
                                    {
                                        _action = ACTION_Avanti;
                                        this.Status = statusEnum.giveMeMore;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_SELECT_ALL;
                                        _onAcceptItemFocus = FocusItem.last;
                                    }
                                    else
                                    {
                                        _action = ACTION_Avanti;
                                        this.Status = statusEnum.giveMeMore;
                                        _previousFunSelected = SispacHotKeyDescriptor.KEYPRESS_SELECT_ALL;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_DBL_RECORD;
                                        _onAcceptItemFocus = FocusItem.last;
                                    }
                                    ShowPanelMessage("Continua");
                                }
                                else
                                {
                                    _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                                }
                            }
                            else
                            {
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            _directionDown = true;
                            break;
                        // FunSelected is left unchanged, so the loop ends at once with a
                        // one-record forward request.
                        case SispacHotKeyDescriptor.KEYPRESS_F2_JUMP:
                            _action = ACTION_Avanti;
                            _numRecord = 1;
                            _record2Read = 1;
                            break;

                        // Page forward. Only a full list, with at least _maxDisplayedRecords rows,
                        // asks for a new page. A shorter list only aims the next focus at its last
                        // row, and the loop still ends with KEYPRESS_F9_PGDN.
                        case SispacHotKeyDescriptor.KEYPRESS_F9_PGDN:
                            if (_inputBarcHelpManager.PanGoTo == null && _inputBarcHelpManager.LvListView.Items.Count > 0)
                            {
                                if (_inputBarcHelpManager.LvListView.Items.Count >= _maxDisplayedRecords)
                                {
                                    // After a downward read the caller gets KEYPRESS_F10_PGUP.
                                    // After an upward read it gets KEYPRESS_DBL_RECORD, with
                                    // KEYPRESS_F10_PGUP kept in _previousFunSelected.
                                    if (_lastReadDirectionDonwn)
                                    {
                                        _record2Read = _maxDisplayedRecords;
                                        _action = ACTION_Avanti;
                                        this.Status = statusEnum.giveMeMore;
                                        _onAcceptItemFocus = FocusItem.last;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_F10_PGUP;
                                    }
                                    else
                                    {
                                        _record2Read = _maxDisplayedRecords;
                                        _action = ACTION_Avanti;
                                        this.Status = statusEnum.giveMeMore;
                                        _onAcceptItemFocus = FocusItem.last;
                                        _previousFunSelected = SispacHotKeyDescriptor.KEYPRESS_F10_PGUP;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_DBL_RECORD;
                                    }
                                    ShowPanelMessage("Continua");
                                }
                                else
                                {
                                    _onAcceptItemFocus = FocusItem.last;
                                }
                            }
                            else
                            {
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            _directionDown = true;
                            break;

                        // With rows loaded and no go-to panel open, this asks for a full page from
                        // the start with focus on the first row and shows a wait cursor. Otherwise
                        // the key is dropped and the loop continues.
                        case SispacHotKeyDescriptor.KEYPRESS_ENTER:
                            if (_inputBarcHelpManager.PanGoTo == null && _inputBarcHelpManager.LvListView.Items.Count > 0)
                            {
                                _record2Read = _maxDisplayedRecords;
                                _action = ACTION_Inizio;
                                _onAcceptItemFocus = FocusItem.first;
                                this.ShowPanelMessage("Inizio");
                                Cursor.Current = Cursors.WaitCursor;
                            }
                            else
                            {
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            _directionDown = false;
                            break;

                        // One row back. Focus moves locally when the focused row is below the
                        // first, or when a short list is shown with _listAll false. Otherwise one
                        // record before the first row is requested.
                        case SispacHotKeyDescriptor.KEYPRESS_INDIETRO:

                            if (_inputBarcHelpManager.PanGoTo == null)
                            {
                                if (_inputBarcHelpManager.ListViewPreviusItemSelected > 0 || (_inputBarcHelpManager.LvListView.Items.Count < _maxDisplayedRecords && !_listAll))
                                {
                                    if (_inputBarcHelpManager.LvListView.FocusedItem != null)
                                    {
                                        _inputBarcHelpManager.SetItemFocus(_inputBarcHelpManager.LvListView.FocusedItem.Index);
                                    }
                                    _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                                    ShowPanelMessage("");
                                }	
                                else
                                {
                                    // After a downward read on a list of more than one row, the
                                    // caller gets KEYPRESS_DBL_RECORD with KEYPRESS_TAB kept in
                                    // _previousFunSelected. Otherwise it gets KEYPRESS_TAB itself.
                                    if (_lastReadDirectionDonwn && (_inputBarcHelpManager.LvListView.Items.Count > 1))
                                    {
                                        _action = ACTION_Indietro;
                                        _record2Read = 1;
                                        this.Status = statusEnum.giveMeMore;
                                        _previousFunSelected = SispacHotKeyDescriptor.KEYPRESS_TAB;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_DBL_RECORD;
                                        _onAcceptItemFocus = FocusItem.first;
                                    }
                                    else
                                    {
                                        _action = ACTION_Indietro;
                                        _record2Read = 1;
                                        this.Status = statusEnum.giveMeMore;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_TAB;
                                        _onAcceptItemFocus = FocusItem.first;
                                    }
                                    ShowPanelMessage("Continua");
                                }
                            }
                            else
                            {
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            _directionDown = false;
                            break;

                        // A TAB code from the manager ends the loop as a one-record backward
                        // request, the counterpart of KEYPRESS_F2_JUMP.
                        case SispacHotKeyDescriptor.KEYPRESS_TAB:
                            _action = ACTION_Indietro;
                            _numRecord = 1;
                            _record2Read = 1;
                            break;

                        // Page back. With rows loaded it always requests _maxDisplayedRecords
                        // earlier records and follows the same direction rule: KEYPRESS_BACKTAB,
                        // or KEYPRESS_DBL_RECORD with BACKTAB remembered and _syncCounter reset.
                        case SispacHotKeyDescriptor.KEYPRESS_F7_BWDPG:
                            if (_inputBarcHelpManager.PanGoTo == null && _inputBarcHelpManager.LvListView.Items.Count > 0)
                            {
                                if (_inputBarcHelpManager.LvListView.Items.Count > 0)
                                {
                                    if (_lastReadDirectionDonwn && (_inputBarcHelpManager.LvListView.Items.Count > 1))
                                    {
                                        _record2Read = _maxDisplayedRecords;
                                        this.Status = statusEnum.giveMeMore;
                                        _action = ACTION_Indietro;
                                        _onAcceptItemFocus = FocusItem.first;
                                        _previousFunSelected = SispacHotKeyDescriptor.KEYPRESS_BACKTAB;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_DBL_RECORD;
                                        _syncCounter = 0;
                                    }
                                    else
                                    {
                                        _record2Read = _maxDisplayedRecords;
                                        this.Status = statusEnum.giveMeMore;
                                        _action = ACTION_Indietro;
                                        _onAcceptItemFocus = FocusItem.first;
                                        _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_BACKTAB;
                                    }
                                    ShowPanelMessage("Continua");
                                }
                            }
                            else
                            {
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            _directionDown = false;
                            break;

                        // Jump to the end: a full page ending at the last record, with focus on
                        // the last row and a wait cursor.
                        case SispacHotKeyDescriptor.KEYPRESS_F4_END:
                            if (_inputBarcHelpManager.PanGoTo == null && _inputBarcHelpManager.LvListView.Items.Count > 0)
                            {
                                _record2Read = _maxDisplayedRecords;
                                _action = ACTION_Fine;
                                _onAcceptItemFocus = FocusItem.last;
                                ShowPanelMessage("Fine");
                                Cursor.Current = Cursors.WaitCursor;
                            }
                            else
                            {
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            _directionDown = true;
                            break;

                        // FunSelected is not reset, so ESC always ends the loop with
                        // ACTION_CANCEL, whichever panel is open.
                        case SispacHotKeyDescriptor.KEYPRESS_ESC:
                            _keyPressed = "0287";
                            _action = ACTION_CANCEL;
                            break;

                        // Confirm. When _helpConPrenotazione is set and rows are checked, it
                        // becomes a KEYPRESS_PRENOTAZIONE request with ACTION_CONTINUE. An empty
                        // list always cancels with the same code as ESC. Any other case confirms
                        // with ACTION_OK.
                        case SispacHotKeyDescriptor.KEYPRESS_SHIFTF9:
                            if (_helpConPrenotazione)
                            {
                                if (_inputBarcHelpManager.LvListView.CheckedIndices.Count > 0)
                                {
                                    _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_PRENOTAZIONE;
                                    _action = ACTION_CONTINUE;
                                }
                                else if (_inputBarcHelpManager.LvListView.Items.Count == 0)
                                {
                                    _keyPressed = "0287";
                                    _action = ACTION_CANCEL;
                                }
                                else
                                {
                                    _keyPressed = "0271";
                                    _action = ACTION_OK;
                                }
                            }
                            else
                            {
                                if (_inputBarcHelpManager.LvListView.Items.Count == 0)
                                {
                                    _keyPressed = "0287";
                                    _action = ACTION_CANCEL;
                                }
                                else
                                {
                                    _keyPressed = "0271";
                                    _action = ACTION_OK;
                                }
                            }
                            break;

                        // Reload from scratch: the list is emptied here, before the caller refills
                        // it with a full page.
                        case SispacHotKeyDescriptor.KEYPRESS_F3_START:
                            _inputBarcHelpManager.LvListView.Items.Clear();
                            _record2Read = _maxDisplayedRecords;
                            this.Status = statusEnum.giveMeMore;
                            _action = ACTION_AGGIORNA_LISTA;
                            ShowPanelMessage("Continua");
                            break;

                        // Stop loading: no records are requested, and Status becomes stopped,
                        // which shares its value with statusEnum.Error.
                        case SispacHotKeyDescriptor.KEYPRESS_F4_STOP:
                            _record2Read = 0;
                            this.Status = statusEnum.stopped;
                            _action = ACTION_STOP_LISTA;
                            ShowPanelMessage("Interrotto");
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_F6_REFRESH:
                            _action = ACTION_CHANGE_RENDER;
                            break;

                        // Reads the go-to panel's text box, so the panel must be open when this
                        // key arrives. Trailing spaces are cut, and the text is converted to bytes
                        // and then to the input field's COBOL format. A page starting at that key
                        // is requested and the panel is closed. Blank text refocuses the box and
                        // keeps looping.
                        case SispacHotKeyDescriptor.KEYPRESS_F7_GOTO:
                            if (_inputBarcHelpManager.PanGoTo.Txt.Text.Trim() != "")
                            {
                                SispacField inputField = ((BarcHelpLayout)_layout).Input;
                                string campo = _inputBarcHelpManager.PanGoTo.Txt.Text.TrimEnd(new char[] { ' ' });
                                byte[] appo = VALLAREX.SIO.Client.Libraries.Utilities.Utils.StringToBA(campo);
                                appo = SIOConversion.AcceptToCobolFormat(inputField, appo);
                                _goToItemKey = appo;

                                _record2Read = _maxDisplayedRecords;
                                _action = ACTION_Jump;
                                this.Status = statusEnum.giveMeMore;
                                _onAcceptItemFocus = FocusItem.first;
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_PERS;
                                GoToElab(false);
                            }
                            else
                            {
                                _goToItemKey = null;
                                _inputBarcHelpManager.PanGoTo.Txt.Focus();
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            ShowPanelMessage("");
                            break;

                        // Closes the go-to panel without jumping and gives focus back to the
                        // focused row. LvListView.FocusedItem must not be null at this point.
                        case SispacHotKeyDescriptor.KEYPRESS_GOTO_ESC:
                            GoToElab(false);
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            _inputBarcHelpManager.SetItemFocus(_inputBarcHelpManager.LvListView.FocusedItem.Index);
                            ShowPanelMessage("");
                            break;

                        // A non-blank name, trimmed at both ends, closes the save-as panel and
                        // ends the loop with ACTION_SAVE_AS and the name in _listName. A blank
                        // name refocuses the text box and loops.
                        case SispacHotKeyDescriptor.KEYPRESS_SAVEAS_OK:
                            string nomeLista = _inputBarcHelpManager.PanSaveAs.Txt.Text.Trim();
                            if (nomeLista != "")
                            {
                                _action = ACTION_SAVE_AS;
                                _listName = nomeLista;
                                this.SaveAsElab(false);
                            }
                            else
                            {
                                _inputBarcHelpManager.PanSaveAs.Txt.Focus();
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            }
                            ShowPanelMessage("");
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_SAVEAS_ESC:
                            SaveAsElab(false);
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            ShowPanelMessage("");
                            break;

                        // Export: builds the CSV text in _exportExcel, with one header row and
                        // then one row per item. Each cell is followed by a semicolon and each row
                        // by a newline. Example: headers Codice and Descrizione with one item A1,
                        // X give "Codice;Descrizione;" and "A1;X;" on two lines. The loop
                        // continues after the dialog closes.
                        case SispacHotKeyDescriptor.KEYPRESS_SHIFT2:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            _exportExcel = "";

                            for (int columnIndex = 0; columnIndex < _inputBarcHelpManager.LvListView.Columns.Count; columnIndex++)
                            {
                                ColumnHeader col = _inputBarcHelpManager.LvListView.Columns[columnIndex];
                                _exportExcel += col.Text + ";";
                            }
                            _exportExcel += "\n";
                            for (int itemIndex = 0; itemIndex < _inputBarcHelpManager.LvListView.Items.Count; itemIndex++)
                            {
                                ListViewItem item = _inputBarcHelpManager.LvListView.Items[itemIndex];
                                for (int subItemIndex = 0; subItemIndex < item.SubItems.Count; subItemIndex++)
                                {
                                    ListViewItem.ListViewSubItem subItem = item.SubItems[subItemIndex];
                                    _exportExcel += subItem.Text + ";";
                                }
                                _exportExcel += "\n";
                            }

                            // A random number gives a suggested name such as barchelp123456.csv.
                            // The start folder comes from the BarchelpExportDir client parameter,
                            // which defaults to _excelExportPathName.
                            Random randomNum = new Random();
                            int randomValue = randomNum.Next();
                            string exportFileName = EXCEL_EXPORT_FILENAME + randomValue + EXCEL_EXPORT_EXT;
                            string outputPath = string.Empty;

                            VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName, "ExportDir", "BarchelpExportDir", "default", 
                                _excelExportPathName, VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT,  ref outputPath);

                            _saveDialog = new SaveFileDialog();
                            _saveDialog.DefaultExt = EXCEL_EXPORT_EXT;
                            _saveDialog.Filter = "Microsoft Excel Comma Separated Values File (*.csv)|*.csv";
                            _saveDialog.InitialDirectory = outputPath;
                            _saveDialog.FileName = exportFileName;
                            // The file is written only when the user confirms the dialog; see
                            // saveDialog_FileOk.
                            _saveDialog.FileOk += new CancelEventHandler(saveDialog_FileOk);
                            _saveDialog.ShowDialog();
                            break;

                        // F1 to F5 end the loop with ACTION_FUN_KEY and the codes 0301 to 0305.
                        // These are the same codes FunctionEnable and FunKeysEnabling use to
                        // enable each function.
                        case SispacHotKeyDescriptor.KEYPRESS_F1:
                            _keyPressed = "0301";
                            _action = ACTION_FUN_KEY;
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_F2:
                            _keyPressed = "0302";
                            _action = ACTION_FUN_KEY;
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_F3:
                            _keyPressed = "0303";
                            _action = ACTION_FUN_KEY;
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_F4:
                            _keyPressed = "0304";
                            _action = ACTION_FUN_KEY;
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_F5:
                            _keyPressed = "0305";
                            _action = ACTION_FUN_KEY;
                            break;

                        // Open, Save and Delete only set an action and leave FunSelected
                        // unchanged, so the loop ends and the caller performs them.
                        case SispacHotKeyDescriptor.KEYPRESS_OPEN:
                            this.Open();
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_SAVE:
                            _action = ACTION_SAVE;
                            break;

                        // Opens the save-as panel. The loop keeps running until KEYPRESS_SAVEAS_OK
                        // or KEYPRESS_SAVEAS_ESC arrives.
                        case SispacHotKeyDescriptor.KEYPRESS_SAVEAS:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            this.SaveAs();
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_DELETE:
                            _action = ACTION_DELETE;
                            break;

                        // The options dialog is modal. OpzioniSelezione may replace the reset
                        // FunSelected with a GPD key, which ends the loop; otherwise input
                        // continues.
                        case SispacHotKeyDescriptor.KEYPRESS_OPZ_SELEZIONE:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            this.OpzioniSelezione();
                            break;

                        // Single select and deselect keep FunSelected, so the loop ends with the
                        // row's key in RecordKey and the matching action set.
                        case SispacHotKeyDescriptor.KEYPRESS_SEL_SEL:
                            this.Select(_inputBarcHelpManager._elemCheckedIndex);
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_DESEL_SEL:
                            this.Deselect(_inputBarcHelpManager._elemCheckedIndex);
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_SEL_TUTTO:
                            this.SelectAll();
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_DESEL_TUTTO:
                            this.DeselectAll();
                            break;

                        // Starts a full reload. ShowPre(true) locks the window, a bouncing wait
                        // form appears, and DoEvents lets it paint before the loop ends. The next
                        // Accept call removes both.
                        case SispacHotKeyDescriptor.KEYPRESS_LISTA_ALL:
                            this.ShowPre(true);
                            CWaitForm.displayWaitFormBouncing("Caricamento dati in corso", String.Empty, waitFormStyle.normal, SIOParameter.SIOLabelNormalBackColor);
                            Application.DoEvents();
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_LISTA_CHK:
                            this.ShowPre(false);
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_GOTO:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            this.GoToElab(true);
                            break;

                        // The list button switches to the mode opposite the current one: the full
                        // reload while _listAll is true, and the checked-only mode otherwise.
                        case SispacHotKeyDescriptor.KEYPRESS_BTN_LISTA:
                            if (_listAll)
                            {
                                this.ShowPre(true);
                                CWaitForm.displayWaitFormBouncing("Caricamento dati in corso", String.Empty, waitFormStyle.normal, SIOParameter.SIOLabelNormalBackColor);
                                Application.DoEvents();
                            }
                            else
                            {
                                this.ShowPre(false);
                            }
                            break;

                        // Ends the loop with the PRENOTAZIONE key and ACTION_CONTINUE, the same
                        // result as the confirm with checked rows.
                        case SispacHotKeyDescriptor.KEYPRESS_PRENOTAZIONE:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_PRENOTAZIONE;
                            _action = ACTION_CONTINUE;
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_MSGINFO:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            DisplayInfoMessage();
                            break;

                        // Opening and closing the card view happen inside the loop, so input on
                        // the list goes on afterwards.
                        case SispacHotKeyDescriptor.KEYPRESS_CARD_EXPANDED:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            PanCardDraw();
                            break;

                        case SispacHotKeyDescriptor.KEYPRESS_CARD_NORMAL:
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            PanCardHide();
                            break;

                        // Flips the static filter switch, mirrors it on the toolbar button, and
                        // adds or removes the per-column filter buttons.
                        case SispacHotKeyDescriptor.KEYPRESS_FILTRO:
                            _filterEnabled = !_filterEnabled;
                            _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_FILTRO].Checked = _filterEnabled;
                            this.AddFilterButtons();
                            _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_NULL;
                            break;

                        // Any other code is taken as a typed character to jump to. It is cast to
                        // char, upper-cased when the input field's Specie is 1, converted to a
                        // COBOL key and used for a page read. Example: typing m on such a field
                        // gives the key M.
                        default:
                            {
                                char value = (char)_inputBarcHelpManager.FunSelected;
                                SispacField input = ((BarcHelpLayout)_layout).Input;
                                string campo = value.ToString();
                                if (input.Specie == 1)
                                {
                                    campo = campo.ToUpper();
                                }
                                byte[] appo = VALLAREX.SIO.Client.Libraries.Utilities.Utils.StringToBA(campo);
                                appo = SIOConversion.AcceptToCobolFormat(input, appo);
                                _goToItemKey = appo;

                                _record2Read = _maxDisplayedRecords;
                                _action = ACTION_Jump;
                                this.Status = statusEnum.giveMeMore;
                                _onAcceptItemFocus = FocusItem.first;
                                _inputBarcHelpManager.FunSelected = SispacHotKeyDescriptor.KEYPRESS_PERS;
                                break;
                            }
                    }
                }
            } while (_inputBarcHelpManager.FunSelected == SispacHotKeyDescriptor.KEYPRESS_NULL);

            // All four handlers are detached when the loop ends, because they are attached again
            // on every call to Accept.
            _inputBarcHelpManager.LvListView.ItemChecked -= new ItemCheckedEventHandler(_inputBarcHelpManager.LvListView_ItemChecked);
            _inputBarcHelpManager.LvListView.KeyDown -= new KeyEventHandler(_inputBarcHelpManager.BtnKeyDown);
            _inputBarcHelpManager.LvListView.KeyPress -= new KeyPressEventHandler(_inputBarcHelpManager.LvListView_KeyPress);
            _inputBarcHelpManager.LvListView.SelectedIndexChanged -= new EventHandler(LvListView_SelectedIndexChanged);

            // The caller receives the final key, which may differ from the key pressed, for
            // example KEYPRESS_DBL_RECORD. The read counter starts again from 0 for the next
            // round.
            pSIOKeyCode     = _inputBarcHelpManager.FunSelected;
            _numRecordRead  = 0;
		}

		/// <summary>
		/// Closes and disposes the window and clears the static card panel, so the next instance
		/// starts with the card view closed.
		/// </summary>
		public override void Close(ILayout pLayout)
		{
            _mainForm.Close();
            _mainForm.Dispose();
            _mainForm = null;
            _cardPanel = null;

            this._initialized = false;

            // Only a SispacBarcHelpFixRender with filtering on passes its column filters to
            // RenderFactory. Every other close passes null.
            if (_filterEnabled && this is SispacBarcHelpFixRender)
            {
                RenderFactory.SetFiler(_inputBarcHelpManager.ColumnsFilter);
            }
            else
            {
                RenderFactory.SetFiler(null);
            }

            // Pulizia di waset
            Process proc;
            proc = Process.GetCurrentProcess();
            // Passing -1 for both sizes asks Windows to trim the process working set once the
            // window is gone. DoEvents then processes pending messages.
            Kernel32.SetProcessWorkingSetSize(proc.Handle, -1, -1);
            Application.DoEvents();
        }


        /// <summary>
        /// Does nothing for a null layout. Otherwise it builds the form and then its columns, shows
        /// the window modeless under the main render's owner, and primes the state for the first
        /// read: insertion point 0, a full page to read, and FunSelected set to KEY_START_READ.
        /// </summary>
        public override void Show(ILayout pLayout)
        {
            if (pLayout == null)
                return;

            this.MainFormInitialize(pLayout);
            this.AggiungiColonne();

            if (_actualModality == 0)
            {
                _mainForm.Show();
                _mainForm.Owner = _sispacMainRender._mainForm.Owner;
            }
            else
            {
                _mainForm.Show();
                _mainForm.Owner = _sispacMainRender._mainForm.Owner;
            }

            _insertionPoint = 0;
            _record2Read = _maxDisplayedRecords;
            _inputBarcHelpManager.FunSelected = InputBarcHelpManager.KEY_START_READ;
            _mainForm.MaximizeBox = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Lays the go-to panel across the form at the left edge, at pTop and pWidth wide.
        /// PanSaveAsDraw below does the same for the save-as panel.
        /// </summary>
        protected void PanGoToDraw(int pTop, int pWidth)
        {
            _inputBarcHelpManager.PanGoTo.Left = 0;
            _inputBarcHelpManager.PanGoTo.Top = pTop;
            _inputBarcHelpManager.PanGoTo.Width = pWidth;
        }

        protected void PanSaveAsDraw(int pTop, int pWidth)
        {
            _inputBarcHelpManager.PanSaveAs.Left = 0;
            _inputBarcHelpManager.PanSaveAs.Top = pTop;
            _inputBarcHelpManager.PanSaveAs.Width = pWidth;
        }

        /// <summary>
        /// Docks the navigation panel, PAN_NAVIGATE_WIDTH wide, to the right edge of the form and
        /// gives all six buttons BtnUp's centred Left. First, PgUp and Up stack down from 24 with
        /// 2-pixel gaps; Last, PgDown and Down stack up from the bottom. Example with 22-pixel
        /// buttons in a 300-pixel panel: tops 24, 48, 72 and 278, 254, 230.
        /// </summary>
        protected void PanNavigateDraw(int pTop, int pHeight)
        {
            if (_inputBarcHelpManager.PanNavigate != null)
            {
                _inputBarcHelpManager.PanNavigate.Width = PAN_NAVIGATE_WIDTH;
                _inputBarcHelpManager.PanNavigate.Top = pTop;
                _inputBarcHelpManager.PanNavigate.Left = _mainForm.ClientSize.Width - _inputBarcHelpManager.PanNavigate.Width;
                _inputBarcHelpManager.PanNavigate.Height = pHeight;
                _inputBarcHelpManager.PanNavigate.BackColor = _backColor;
                _inputBarcHelpManager.BtnUp.Left = (_inputBarcHelpManager.PanNavigate.ClientSize.Width - _inputBarcHelpManager.BtnUp.Width) / 2;
                _inputBarcHelpManager.BtnPgUp.Left = _inputBarcHelpManager.BtnUp.Left;
                _inputBarcHelpManager.BtnFirst.Left = _inputBarcHelpManager.BtnUp.Left;
                _inputBarcHelpManager.BtnLast.Left = _inputBarcHelpManager.BtnUp.Left;
                _inputBarcHelpManager.BtnPgDown.Left = _inputBarcHelpManager.BtnUp.Left;
                _inputBarcHelpManager.BtnDown.Left = _inputBarcHelpManager.BtnUp.Left;
                _inputBarcHelpManager.BtnFirst.Top = 24;
                _inputBarcHelpManager.BtnPgUp.Top = _inputBarcHelpManager.BtnFirst.Top + _inputBarcHelpManager.BtnFirst.Height + 2;
                _inputBarcHelpManager.BtnUp.Top = _inputBarcHelpManager.BtnPgUp.Top + _inputBarcHelpManager.BtnPgUp.Height + 2;
                _inputBarcHelpManager.BtnLast.Top = _inputBarcHelpManager.PanNavigate.ClientSize.Height - _inputBarcHelpManager.BtnLast.Height;
                _inputBarcHelpManager.BtnPgDown.Top = _inputBarcHelpManager.BtnLast.Top - _inputBarcHelpManager.BtnPgDown.Height - 2;
                _inputBarcHelpManager.BtnDown.Top = _inputBarcHelpManager.BtnPgDown.Top - _inputBarcHelpManager.BtnPgDown.Height - 2;
            }
        }

        public override int GetStartRow()
        {
            return _startRow;
        }

        public override int GetStartCol()
        {
            return _startCol;
        }

        #endregion Funzioni pubbliche

        #region Proprieta'pubbliche
        /// <summary>
        /// The number of rows now in the list. Accept compares the same count with
        /// MaxDisplayedRecords to decide whether a page is full.
        /// </summary>
        public int DisplayedRecords { get { return _inputBarcHelpManager.LvListView.Items.Count; } }
        public int MaxDisplayedRecords { get { return _maxDisplayedRecords; } }
        public int NumRecord { get { return _numRecord; } }
        public int Action { get { return _action; } set { _action = value; } }
        public string KeyPressed { get { return _keyPressed; } }
        public byte[] SelectedItemKey { get { return _inputBarcHelpManager.SelectedItemKey; } }
        public byte[] GoToItemKey { get { return _goToItemKey; } }
        #endregion Proprieta'pubbliche

        #region Events

        #region ToolsBar events
        /// <summary>
        /// Each toolbar item's Tag must hold an int id. The id is mapped to its key descriptor,
        /// which is passed to the manager's AnalizeFunctionKey.
        /// </summary>
        protected void _tlbElenco_ButtonClick ( object sender, System.EventArgs e )
        {
            _inputBarcHelpManager.AnalizeFunctionKey( _barcHelpToolbar.FindKeyDescriptor( (int)((ToolsBarItem)sender).Tag));
        }
        #endregion ToolsBar events

        #region Altri eventi
        #endregion Altri eventi

        #endregion Events

        #region Funzioni protette

        /// <summary>
        /// Enabled and Visible are always set. The tooltip is replaced only when the button is
        /// visible and pToolTip is not empty; otherwise the earlier tooltip stays.
        /// </summary>
        protected void EnableTbButton(int pIdButton, bool pEnable, bool pVisible, string pToolTip)
        {
            _tlbElenco.ToolItems[pIdButton].Enabled = pEnable;
            _tlbElenco.ToolItems[pIdButton].Visible = pVisible;
            if (pVisible && pToolTip != "")
            {
                _tlbElenco.ToolItems[pIdButton].ToolTip = pToolTip;
            }
        }//EnableTbButton

        #region Accessori
        public bool Initialized { get { return _initialized; } set { _initialized = value; } }

        /// <summary>
        /// FunctionEnable runs first so that the EnableFunction queries below see the states it has
        /// just set. Buttons F7 to F11 are always enabled, but each is visible only if its function
        /// from 0301 to 0305 is enabled. Each button's tooltip is the layout's Funz01 to Funz05
        /// text.
        /// </summary>
        protected void FunKeysEnabling()
        {
            // Funzioni richieste
            FunctionEnable();
            // Bottoni funzione
            this.EnableTbButton(_barcHelpToolbar.TB_BUTTON_F7,
                        true,
                        this._inputBarcHelpManager.EnableFunction("0301"),
                        ((BarcHelpLayout)_layout).Funz01);
            this.EnableTbButton(_barcHelpToolbar.TB_BUTTON_F8,
                        true,
                        this._inputBarcHelpManager.EnableFunction("0302"),
                        ((BarcHelpLayout)_layout).Funz02);
            this.EnableTbButton(_barcHelpToolbar.TB_BUTTON_F9,
                        true,
                        this._inputBarcHelpManager.EnableFunction("0303"),
                        ((BarcHelpLayout)_layout).Funz03);
            this.EnableTbButton(_barcHelpToolbar.TB_BUTTON_F10,
                        true,
                        this._inputBarcHelpManager.EnableFunction("0304"),
                        ((BarcHelpLayout)_layout).Funz04);
            this.EnableTbButton(_barcHelpToolbar.TB_BUTTON_F11,
                        true,
                        this._inputBarcHelpManager.EnableFunction("0305"),
                        ((BarcHelpLayout)_layout).Funz05);
        }

        /// <summary>
        /// Shows the options dialog modally. Only on confirm are the from and to codes converted to
        /// COBOL format and the flags stored. The pren flag takes precedence over spren, and with
        /// neither set FunSelected is left as it was. In every case the list sort is reset to the
        /// first column, ascending.
        /// </summary>
        protected void OpzioniSelezione()
        {
            BarchelpOptionLayout barchelpOptionLayout = new BarchelpOptionLayout();
            barchelpOptionLayout.ShowDialog(_mainForm);

            ((BarcHelpLayout)_layout).GetAlignment();

            SispacField fieldDaCod = (SispacField)((BarcHelpLayout)_layout).GetField(0);  // pos = 0
            int i = fieldDaCod.Len;  // non usato

            if (barchelpOptionLayout._confirm)
            {
                SispacField input = ((BarcHelpLayout)_layout).Input;
                byte[] appo;

                appo = VALLAREX.SIO.Client.Libraries.Utilities.Utils.StringToBA(barchelpOptionLayout._daCod);
                appo = SIOConversion.AcceptToCobolFormat(input, appo);

                _opzSelDaCod = appo;

                appo = VALLAREX.SIO.Client.Libraries.Utilities.Utils.StringToBA(barchelpOptionLayout._aCod);
                appo = SIOConversion.AcceptToCobolFormat(input, appo);
                _opzSelACod = appo;

                _opzSelPren = barchelpOptionLayout._pren;
                _opzSelSpren = barchelpOptionLayout._spren;

                if (_opzSelPren)
                {
                    _inputBarcHelpManager.FunSelected = InputBarcHelpManager.KEY_SELECT_GPD;
                    _action = ACTION_SELECT_GPD;
                }
                else if (_opzSelSpren)
                {
                    _inputBarcHelpManager.FunSelected = InputBarcHelpManager.KEY_DESELECT_GPD;
                    _action = ACTION_DESELECT_GPD;
                }
            }
            _inputBarcHelpManager.LvwColumnSorter.SortColumn = 0;
            _inputBarcHelpManager.LvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
        }

        /// <summary>
        /// A negative index means the focused row, which is also checked here; otherwise pIndex
        /// must be a valid row. The row's Tag must hold its byte[] key.
        /// </summary>
        protected void SelezionaSingolo(int pIndex)
        {
            if (pIndex < 0)
            {
                pIndex = _inputBarcHelpManager.LvListView.FocusedItem.Index;
                _inputBarcHelpManager.LvListView.Items[pIndex].Checked = true;
            }

            ListViewItem item = _inputBarcHelpManager.LvListView.Items[pIndex];
            _recordKey = (byte[])item.Tag;

            _action = ACTION_SELECT;
        }

        /// <summary>
        /// Each flag enables or disables its menu item. pFlgSalva also drives the toolbar's save
        /// button.
        /// </summary>
        public void SetStatus(bool pFlgApri, bool pFlgSalva, bool pFlgSalvaCN, bool pFlgRimuovi)
        {
            if (pFlgApri)
            {
                _inputBarcHelpManager._mnuApri.Enabled = true;
            }
            else
            {
                _inputBarcHelpManager._mnuApri.Enabled = false;
            }

            if (pFlgSalva)
            {
                _inputBarcHelpManager._mnuSalva.Enabled = true;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SALVA].Enabled = true;
            }
            else
            {
                _inputBarcHelpManager._mnuSalva.Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SALVA].Enabled = false;
            }

            if (pFlgSalvaCN)
            {
                _inputBarcHelpManager._mnuSalvaCome.Enabled = true;
            }
            else
            {
                _inputBarcHelpManager._mnuSalvaCome.Enabled = false;
            }

            if (pFlgRimuovi)
            {
                _inputBarcHelpManager._mnuElimina.Enabled = true;
            }
            else
            {
                _inputBarcHelpManager._mnuElimina.Enabled = false;
            }
        }


        /// <summary>
        /// Mirror of SelezionaSingolo: a negative index unchecks the focused row, the row's Tag key
        /// goes to _recordKey, and the action becomes ACTION_DESELECT.
        /// </summary>
        public void DeselezionaSingolo(int pIndex)
        {
            if (pIndex < 0)
            {
                pIndex = _inputBarcHelpManager.LvListView.FocusedItem.Index;
                _inputBarcHelpManager.LvListView.Items[pIndex].Checked = false;
            }

            ListViewItem item = _inputBarcHelpManager.LvListView.Items[pIndex];
            _recordKey = (byte[])item.Tag;
            _action = ACTION_DESELECT;
        }

        protected void ShowToDoMessage(string pFunction)
        {
            // Shows pFunction followed by ": da completare" in the warning box.
            ShowMessage(pFunction + ": da completare");
        }

        /// <summary>
        /// Shows the save-as panel or takes it away. Repeated calls change nothing, because
        /// creation happens only when the panel is absent and removal only when it is present.
        /// DimensionaControlli lays the form out again after each change, and maxlen starts at 1000
        /// and is passed by reference to the creation.
        /// </summary>
        protected void SaveAsElab(bool pShow)
        {
            int maxlen = 1000;

            if (pShow)
            {
                if (_inputBarcHelpManager.PanSaveAs == null)
                {
                    _inputBarcHelpManager.PanSaveAsCreate(ref maxlen);
                    _mainForm.Controls.Add(_inputBarcHelpManager.PanSaveAs);
                    DimensionaControlli();
                    _inputBarcHelpManager.PanSaveAs.Txt.Focus();
                }
            }
            else
            {
                if (_inputBarcHelpManager.PanSaveAs != null)
                {
                    _mainForm.Controls.Remove(_inputBarcHelpManager.PanSaveAs);
                    _inputBarcHelpManager.PanSaveAsDestroy();
                    DimensionaControlli();
                }
            }
        }

        /// <summary>
        /// Same pattern for the go-to panel. Accept checks PanGoTo for null to know whether the
        /// panel is open.
        /// </summary>
        protected void GoToElab(bool pShow)
        {
            int maxlen = 1000;

            if (pShow)
            {
                if (_inputBarcHelpManager.PanGoTo == null)
                {
                    _inputBarcHelpManager.PanGoToCreate(ref maxlen);
                    _mainForm.Controls.Add(_inputBarcHelpManager.PanGoTo);
                    DimensionaControlli();
                    _inputBarcHelpManager.PanGoTo.Txt.Focus();
                }
            }
            else
            {
                if (_inputBarcHelpManager.PanGoTo != null)
                {
                    _mainForm.Controls.Remove(_inputBarcHelpManager.PanGoTo);
                    _inputBarcHelpManager.PanGoToDestroy();
                    DimensionaControlli();
                }
            }
        }
        #endregion Accessori

        #region Colori
        /// <summary>
        /// Reads the main form colour from SIOParameter; the constructor calls it first.
        /// </summary>
        protected void CalculateBackColor()
        {
            _backColor = SIOParameter.SIOMainformBackColor;
        }

        #endregion colori

        #region Filtri di comunicazione

        /// <summary>
        /// Only records the request. Accept leaves FunSelected unchanged, so the caller receives
        /// ACTION_OPEN.
        /// </summary>
        protected void Open()
        {
            _action = ACTION_OPEN;
        }
        protected void Save()
        {

        }
        /// <summary>
        /// Opens the save-as panel; SaveAsElab does nothing if the panel is already shown.
        /// </summary>
        protected void SaveAs()
        {
            SaveAsElab(true);
        }
        protected void Delete()
        {
        }        
        /// <summary>
        /// Select and Deselect accept a negative index for the focused row; see SelezionaSingolo.
        /// </summary>
        public void Select(int pIndex)
        {
            //metodo utilizzato per riportare alla schermata_pilota
            //un elemento appena selezionato

            SelezionaSingolo(pIndex);
        }
        public void Deselect(int pIndex)
        {
            //metodo utilizzato per riportare alla schermata_pilota
            //un elemento appena deselezionato

            DeselezionaSingolo(pIndex);
        }
        /// <summary>
        /// Unchecks the row at the manager's _elemCheckedIndex, which must still be a valid row
        /// index.
        /// </summary>
        public void PrenotationErrorSingle()
        {
            //metodo utilizzato per togliere la spunta a un record selezionato (e giŕ sottoposto a prenotazione)

            _inputBarcHelpManager.LvListView.Items[_inputBarcHelpManager._elemCheckedIndex].Checked = false;
        }
        /// <summary>
        /// Checks every row, which raises ItemChecked for each row that changes while Accept has
        /// its handler attached. It then sets ACTION_SELECT_ALL and resets the sort to the first
        /// column, ascending.
        /// </summary>
        protected void SelectAll()
        {
            this.CheckAllListView(true);

            _action = ACTION_SELECT_ALL;
            _inputBarcHelpManager.LvwColumnSorter.SortColumn = 0;
            _inputBarcHelpManager.LvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
        }
        /// <summary>
        /// Same as SelectAll, but it unchecks every row and sets ACTION_DESELECT_ALL.
        /// </summary>
        protected void DeselectAll()
        {
            this.CheckAllListView(false);

            _action = ACTION_DESELECT_ALL;
            _inputBarcHelpManager.LvwColumnSorter.SortColumn = 0;
            _inputBarcHelpManager.LvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
        }
        /// <summary>
        /// With pValue true it starts a full reload. _listAll becomes false, the toolbar check
        /// moves to LISTA_CHK, the close button, menu and toolbar are disabled, and the wait panel
        /// is laid over the list. Accept re-enables them when it finds the wait panel visible. With
        /// pValue false only the flag and the checks flip back. Both end with ACTION_SET_OPTIONS
        /// and a first-column ascending sort.
        /// </summary>
        protected void ShowPre(bool pValue)
        {
            if (pValue)	// Si sceglie "Lista completa"
            {
                _listAll = false;
                _action = ACTION_SET_OPTIONS;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_ALL].Checked = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_CHK].Checked = true;
                // Disabilito il tasto di chiusura, la barra dei menu e la toolbar
                User32.EnableCloseButton(this._mainForm.Handle.ToInt32(), false);
                this._inputBarcHelpManager.mainMenu1.Enabled = false;
                this._tlbElenco.Enabled = false;
                // Cambio il tipo di Cursore
                this._mainForm.Cursor = Cursors.WaitCursor;
                // Aggiorno la posizione del waitpanel.
                _waitPanel.Top     = this._inputBarcHelpManager.LvListView.Top;
                _waitPanel.Left    = this._inputBarcHelpManager.LvListView.Left;
                _waitPanel.Width   = this._inputBarcHelpManager.LvListView.Width;
                _waitPanel.Height  = this._inputBarcHelpManager.LvListView.Height;
                // Visualizzo il wait form
                _waitPanel.Visible = true;
                _waitPanel.BringToFront();
            }
            else
            {
                _listAll = true;
                _action  = ACTION_SET_OPTIONS;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_CHK].Checked = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_ALL].Checked = true;
            }
            _inputBarcHelpManager.LvwColumnSorter.SortColumn = 0;
            _inputBarcHelpManager.LvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;            
        }
 
        #endregion Filtri di comunicazione
        #region Funzioni chiave

        /// <summary>
        /// Each of the five functions is enabled only when the first character of its label is not
        /// NUL and PrenotazioneHelp is not "1". Each label needs at least one character for
        /// Substring. Example: Funz03 starting with NUL disables 0303 alone, while PrenotazioneHelp
        /// "1" disables all five.
        /// </summary>
        protected void FunctionEnable()
        {
            bool enabled;            

            if ((((BarcHelpLayout)_layout).Funz01.Substring(0,1) == "\0") || ((BarcHelpLayout)_layout).PrenotazioneHelp == "1")
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
            _inputBarcHelpManager.EnableFunction("0301", enabled);
            
            if ((((BarcHelpLayout)_layout).Funz02.Substring(0,1) == "\0") || ((BarcHelpLayout)_layout).PrenotazioneHelp == "1")
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
            _inputBarcHelpManager.EnableFunction("0302", enabled);
            
            if ((((BarcHelpLayout)_layout).Funz03.Substring(0,1) == "\0") || ((BarcHelpLayout)_layout).PrenotazioneHelp == "1")
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
            _inputBarcHelpManager.EnableFunction("0303", enabled);
            
            if ((((BarcHelpLayout)_layout).Funz04.Substring(0,1) == "\0") || ((BarcHelpLayout)_layout).PrenotazioneHelp == "1")
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
            _inputBarcHelpManager.EnableFunction("0304", enabled);
            
            if ((((BarcHelpLayout)_layout).Funz05.Substring(0,1) == "\0") || ((BarcHelpLayout)_layout).PrenotazioneHelp == "1")
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
            _inputBarcHelpManager.EnableFunction("0305", enabled);
        }

		#endregion Funzioni chiave

		#region Messaggi
		/// <summary>
		/// Writes to the first panel of the status bar; an empty string clears it.
		/// </summary>
		protected void ShowPanelMessage(string pText)
		{
			_stbElenco.Panels[0].Text = pText;
		}

		/// <summary>
		/// Shows a modal warning box with the title Attenzione and an OK button.
		/// </summary>
		protected void ShowMessage(string pText)
		{
			MessageBox.Show(pText, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		#endregion Messaggi

        #region gestione lista con i check
        /// <summary>
        /// Sets Checked on every row; an empty list is left untouched.
        /// </summary>
        protected void CheckAllListView(bool pCheck)
        {
            ListViewItem item;
            int i;

            for (i = 0; i < _inputBarcHelpManager.LvListView.Items.Count; i++)
            {
                item = _inputBarcHelpManager.LvListView.Items[i];
                item.Checked = pCheck;
            }
        }
        #endregion gestione lista con i check

        /// <summary>
        /// Empties the list and primes the same state Show sets for a first read, so the next round
        /// starts from the top.
        /// </summary>
        public void ResetListView()
        {
            _insertionPoint = 0;
            this._inputBarcHelpManager.LvListView.Items.Clear();
            _inputBarcHelpManager.FunSelected = InputBarcHelpManager.KEY_START_READ;
            _record2Read = _maxDisplayedRecords;
        }

        protected override Font GetActualRenderingFont()
        {
            return SIOParameter.ActualRenderingFont;
        }

        /// <summary>
        /// Overwrites any existing file of the chosen name with the CSV text, empties the buffer,
        /// and passes the file to AttivazioneExcel. A failure in AttivazioneExcel is ignored.
        /// </summary>
        protected void saveDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileStream excelfile = new System.IO.FileStream(_saveDialog.FileName, FileMode.Create);
            byte[] bytes = Utils.StringToBA(_exportExcel);
            excelfile.Write(bytes, 0, bytes.Length);
            excelfile.Flush();
            excelfile.Close();
            _exportExcel = "";

            string outputPath = System.IO.Path.GetDirectoryName(_saveDialog.FileName);

            try
            {
                AttivazioneExcel(_saveDialog.FileName);
            }
            catch
            { 
            }
        }

        public override void ComboValues(ArrayList pValues)
        {
        }
        public override void PrintField(ILayout pLayout, IField pField, byte[] pValue)
        {
        }

        protected void PanCardDraw()
        {
            PanCardDraw(false);
        }
        /// <summary>
        /// Shows the selected row as a card on a panel laid over the list to the right of column 0.
        /// The card has one label and one read-only text box per column after the first. Nothing
        /// happens without a selected row. pScroll true makes the panel as tall as the list;
        /// otherwise it is 7 pixels shorter.
        /// </summary>
        protected void PanCardDraw(bool pScroll)
        {                   
            if (_inputBarcHelpManager.LvListView.SelectedItems.Count > 0)
            {
                // List scrolling is turned off while the card is shown.
                _inputBarcHelpManager.LvListView.Scrollable = false;
                Label labelColumn;
                TextBox textBox;
                int currentFontHeight, focusItem, listviewItem, labelReadWidth;

                if (_cardPanel == null)
                {
                    _cardPanel = new Panel();
                    _cardPanel.Top = _inputBarcHelpManager.LvListView.Top;
                    _cardPanel.Left = _inputBarcHelpManager.LvListView.Left + _inputBarcHelpManager.LvListView.Columns[0].Width;
                    _cardPanel.Width = _inputBarcHelpManager.LvListView.Width - _inputBarcHelpManager.LvListView.Columns[0].Width;
                    if (pScroll)
                    {
                        _cardPanel.Height = _inputBarcHelpManager.LvListView.Height;
                    }
                    else
                    {
                        _cardPanel.Height = _inputBarcHelpManager.LvListView.Height - 7;
                    }
                    _cardPanel.BackColor = SystemColors.InactiveCaptionText;
                    _cardPanel.AutoScroll = true;

                    string longestString;
                    longestString = "";
                    int labelIndex;
                    // The longest header text among columns 1 and up sets one label width for all
                    // rows, measured with the form font plus one pixel.
                    for (labelIndex = 1; labelIndex < _inputBarcHelpManager.LvListView.Columns.Count; labelIndex++)
                        if (_inputBarcHelpManager.LvListView.Columns[labelIndex].Text.Length > longestString.Length)
                            longestString = _inputBarcHelpManager.LvListView.Columns[labelIndex].Text;

                    Graphics graphics = _mainForm.CreateGraphics();
                    labelReadWidth = (int)(graphics.MeasureString(longestString, _mainForm.Font)).Width + 1;

                    for (int columnIndex = 1; columnIndex < _inputBarcHelpManager.LvListView.Columns.Count; columnIndex++)
                    {
                        labelColumn = new Label();
                        textBox = new TextBox();
                        currentFontHeight = _mainForm.Font.Height;

                        // Rows are two font heights apart, starting 10 pixels from the top.
                        // Example with a 13-pixel font: column 1 at 10, column 2 at 36, column 3
                        // at 62. Each text box starts 10 pixels right of its label and is as wide
                        // as its column.
                        labelColumn.Top = 10 + currentFontHeight * 2 * (columnIndex - 1);
                        labelColumn.Left = 10;
                        labelColumn.Width = labelReadWidth;
                        labelColumn.Height = currentFontHeight;
                        labelColumn.Text = _inputBarcHelpManager.LvListView.Columns[columnIndex].Text;

                        textBox.BorderStyle = BorderStyle.FixedSingle;
                        textBox.ReadOnly = true;
                        textBox.Top = labelColumn.Top;
                        textBox.Left = labelColumn.Left + labelColumn.Width + 10;
                        textBox.Height = labelColumn.Height;
                        textBox.Width = _inputBarcHelpManager.LvListView.Columns[columnIndex].Width;

                        // spostamento della linea a seconda di come viene fatto lo scorrimento della lista
                        if (_inputBarcHelpManager.LvListView.SelectedItems.Count > 0)
                        {
                            focusItem = _inputBarcHelpManager.LvListView.SelectedItems[0].Index;
                        }
                        else
                        {
                            focusItem = _inputBarcHelpManager.GetListFocusedItem();
                        }

                        // Either branch reads row focusItem, which is the selected row whenever
                        // one exists.
                        listviewItem = _inputBarcHelpManager.GetListFocusedItem();
                        if (listviewItem == focusItem)
                        {
                            textBox.Text = _inputBarcHelpManager.LvListView.Items[listviewItem].SubItems[columnIndex].Text;
                        }
                        else
                        {
                            textBox.Text = _inputBarcHelpManager.LvListView.Items[focusItem].SubItems[columnIndex].Text;
                        }

                        // The text box is named after its column index so that the update branch
                        // below can find it again.
                        textBox.Name = columnIndex.ToString();

                        _cardPanel.Controls.Add(labelColumn);
                        _cardPanel.Controls.Add(textBox);
                    }
                }
                else
                {
                    // The panel already exists, so only the text boxes are refreshed for the
                    // current row. Column 0 has no box and finds no match.
                    textBox = null;
                    Control control;
                    for (int columnIndex = 0; columnIndex < _inputBarcHelpManager.LvListView.Columns.Count; columnIndex++)
                    {
                        for (int controlIndex = 0; controlIndex < _cardPanel.Controls.Count; controlIndex++)
                        {
                            control = _cardPanel.Controls[controlIndex];
                            if (control is TextBox && control.Name.Equals(columnIndex.ToString()))
                            {
                                textBox = (TextBox)_cardPanel.Controls[controlIndex];

                                // spostamento della linea a seconda di come viene fatto lo scorrimento della lista
                                if (_inputBarcHelpManager.LvListView.SelectedItems.Count > 0)
                                {
                                    focusItem = _inputBarcHelpManager.LvListView.SelectedItems[0].Index;
                                }
                                else
                                {
                                    focusItem = _inputBarcHelpManager.GetListFocusedItem();
                                }

                                listviewItem = _inputBarcHelpManager.GetListFocusedItem();
                                if (listviewItem == focusItem)
                                {
                                    textBox.Text = _inputBarcHelpManager.LvListView.Items[listviewItem].SubItems[columnIndex].Text;
                                }
                                else
                                {
                                    textBox.Text = _inputBarcHelpManager.LvListView.Items[focusItem].SubItems[columnIndex].Text;
                                }
                            }
                        }
                    }
                }
                // When the panel is first added, the toolbar is rebuilt and re-enabled;
                // PanCardHide does the same when the panel is removed.
                if (!_mainForm.Controls.Contains(_cardPanel))
                {
                    _tlbElenco.ToolItems.Clear();
                    this.CreateToolbar();
                    this.ItemsEnabling();
                    _mainForm.Controls.Add(_cardPanel);
                }
                _cardPanel.BringToFront();
                _mainForm.Show();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Removes the static panel and sets it to null, repaints, and rebuilds the toolbar. After
        /// this, LvListView_SelectedIndexChanged no longer redraws a card.
        /// </summary>
        protected void PanCardHide()
        {
            _mainForm.Controls.Remove(_cardPanel);
            _cardPanel = null;
            _mainForm.Show();
            Application.DoEvents();
            _tlbElenco.ToolItems.Clear();
            this.CreateToolbar();
            this.ItemsEnabling();
        }

        /// <summary>
        /// Attached only during Accept. It keeps an open card in step with the list selection, and
        /// does nothing when no card is open or no row has focus.
        /// </summary>
        protected void LvListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cardPanel != null && _inputBarcHelpManager.GetListFocusedItem() >= 0)
            {
                this.PanCardDraw();
            }
        }

        /// <summary>
        /// With the filter on, it makes sure there is one filter slot per column, removes the old
        /// filter buttons, and adds one button per column. With the filter off, it drops the
        /// filters and the buttons, but only if filters existed.
        /// </summary>
        protected void AddFilterButtons()
        {
            if (_filterEnabled)
            {
                Control ctr;
                if (_inputBarcHelpManager.ColumnsFilter == null)
                {
                    _inputBarcHelpManager.ColumnsFilter = new string[_inputBarcHelpManager.LvListView.Columns.Count];
                }
                // Each outer pass removes at most one control whose Name starts with Filter_, so
                // up to one per column are removed, matching the one per column added below.
                for (int columnIndex = 0; columnIndex < _inputBarcHelpManager.LvListView.Columns.Count; columnIndex++)
                {
                    for (int controlIndex = 0; controlIndex < _mainForm.Controls.Count; controlIndex++)
                    {
                        ctr = _mainForm.Controls[controlIndex];
                        if (ctr != null && ctr.Name.StartsWith(BUTTON_FILTER_NAME))
                        {
                            _mainForm.Controls.Remove(ctr);
                            break;
                        }
                    }
                }
                int pLvwTop, pLvwLeft;
                Button btnFilter;
                ToolTip toolTip;

                // pLvwLeft walks along the header so that each button sits at the right end of its
                // column. Example: list Left 0 and columns 100 and 80 wide give buttons at 76 and
                // 156.
                pLvwTop = _inputBarcHelpManager.LvListView.Top + 1;
                pLvwLeft = _inputBarcHelpManager.LvListView.Left;
                for (int index = 0; index < _inputBarcHelpManager.LvListView.Columns.Count; index++)
                {
                    btnFilter = new Button();
                    btnFilter.Name = BUTTON_FILTER_NAME + index;
                    btnFilter.Image = ResourceManager.LoadBitmap(this.GetType(), _bitmapNS + "FilterBlack.bmp");
                    // A column that has a filter gets the blue bitmap instead of the black one.
                    if (_inputBarcHelpManager.ColumnsFilter[index] != null)
                    {
                        btnFilter.Image = ResourceManager.LoadBitmap(this.GetType(), _bitmapNS + "FilterBlue.bmp");
                    }
                    btnFilter.Width = 24;
                    btnFilter.Height = 20;
                    // A SispacBarcHelpFixRender puts the buttons at the list's top edge; other
                    // renders place them one pixel lower.
                    if (this is SispacBarcHelpFixRender)
                    {
                        btnFilter.Top = pLvwTop - 1;
                    }
                    else
                    {

                        btnFilter.Top = pLvwTop;
                    }
                    btnFilter.Left = pLvwLeft + _inputBarcHelpManager.LvListView.Columns[index].Width - btnFilter.Width;
                    pLvwLeft = pLvwLeft + _inputBarcHelpManager.LvListView.Columns[index].Width;
                    btnFilter.Click += new System.EventHandler(_inputBarcHelpManager.filter_Click);
                    _mainForm.Controls.Add(btnFilter);
                    btnFilter.BringToFront();
                    btnFilter.Show();
                    toolTip = new ToolTip();
                    toolTip.IsBalloon = true;
                    if (_inputBarcHelpManager.ColumnsFilter[index] != null)
                    {
                        // The semicolons between a filter's fields are shown as spaces in the
                        // tooltip, its values as they were typed.
                        toolTip.SetToolTip(btnFilter, BarchelpFilterDialog.FilterValue(_inputBarcHelpManager.ColumnsFilter[index].Replace(';', ' ')));
                    }
                    else
                    {
                        toolTip.SetToolTip(btnFilter, TOOLTIP_DEFAULT_TEXT);
                    }
                }
            }
            else
            {
                // The filter array is dropped before the buttons are removed, so the next time
                // filtering is switched on, every column starts without a filter.
                if (_inputBarcHelpManager.ColumnsFilter != null)
                {
                    _inputBarcHelpManager.ColumnsFilter = null;
                    Control ctr;
                    for (int columnIndex = 0; columnIndex < _inputBarcHelpManager.LvListView.Columns.Count; columnIndex++)
                    {
                        for (int controlIndex = 0; controlIndex < _mainForm.Controls.Count; controlIndex++)
                        {
                            ctr = _mainForm.Controls[controlIndex];
                            if (ctr != null && ctr.Name.StartsWith(BUTTON_FILTER_NAME))
                            {
                                _mainForm.Controls.Remove(ctr);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the manager's column filters. While filtering is on, AddFilterButtons shows
        /// them as blue buttons with tooltips.
        /// </summary>
        public void SetFilter(string[] pFilter)
        {
            _inputBarcHelpManager.ColumnsFilter = pFilter;
        }
       

        /// <summary>
        /// First writes format_excel.txt beside the CSV, with one entry per layout column
        /// alignment: NUMERO; for right-aligned columns and TESTO; for all others. Example: Left,
        /// Right, Left gives TESTO;NUMERO;TESTO;. It then starts boffice.exe from PathBOffice with
        /// the quoted "E" "N" flags, the CSV path and ";" 0 as arguments. Any exception is
        /// swallowed.
        /// </summary>
        protected void AttivazioneExcel(string pFileName)
        {
            try
            {
                string pathProcess;
                pathProcess = System.IO.Path.Combine(SIOParameter.PathBOffice, "boffice.exe");
                string[] argv;
                argv = new string[2];
                argv[0] = "\"E\" \"N\" ";
                argv[1] = "\"" + pFileName + "\" \";\" 0";
                string FileName = @argv[0] + argv[1];
                string pathFile = System.IO.Path.GetDirectoryName(pFileName);
                StreamWriter pFileStreamWriter = System.IO.File.CreateText(System.IO.Path.Combine(pathFile,"format_excel.txt"));

                System.Collections.ArrayList _allineamentoItem = ((BarcHelpLayout)_layout).GetAlignment();
                foreach (HorizontalAlignment hAlignment in _allineamentoItem)
                {
                    if (hAlignment == HorizontalAlignment.Right)
                    {
                        pFileStreamWriter.Write("NUMERO" + ";");
                    }
                    else
                    {
                        pFileStreamWriter.Write("TESTO" + ";");
                    }
                }
                pFileStreamWriter.Close();
                Process.Start(pathProcess, FileName);
            }
            catch
            { 
            }
        }

 		
		#endregion Funzioni protette

		#region Enum 
		/// <summary>
		/// Indica quale elemento della lista deve essere preso il focus una volta che il giro
		/// di input č terminato.
		/// </summary>
		protected enum FocusItem
		{
			/// <summary>
			/// notSet is the 0 default, so a FocusItem field that was never assigned reads as
			/// notSet.
			/// </summary>
			notSet = 0,
			first,
			last
		}

        /// <summary>
        /// Error is an alias of stopped. Both share one value, so a status set to either cannot be
        /// told apart from the other.
        /// </summary>
        public enum statusEnum
        {
            giveMeMore,
            stopped,
            // the name read by the BarcHelp operation (004) once the page is complete
            Error = stopped
        }
		#endregion Enum
    }

}
