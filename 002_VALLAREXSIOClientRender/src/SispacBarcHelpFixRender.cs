/*
 * Shows a fixed-size lookup window: a list that holds at most 15 records at a time, with a menu, a
 * toolbar, optional navigation, go-to and save-as panels, a command panel and a status bar.
 * Initialize builds the input manager and the toolbar. MainFormInitialize then creates the form
 * and adds the controls. AggiungiColonne sizes the columns and the window from the layout's field
 * lengths. AggiungiCampi is called once per incoming record: it places the row by the current
 * function code and sets Status to ask for more or to stop. DimensionaControlli lays the controls
 * out from top to bottom, both after column setup and on every resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Input;

using VALLAREX.Windows.Common;


namespace VALLAREX.SIO.Client.Render
{
    /// <summary>
    /// Summary description for SispacBarcHelpFixRender.
    /// </summary>
    public class SispacBarcHelpFixRender: SispacBarcHelpRender
    {
        /// <summary>
        /// Upper bound on how many rows the list holds at once. The constructor copies it into
        /// _maxDisplayedRecords, and MainFormInitialize uses it to cap the window height.
        /// </summary>
        public const int MAX_DISPLAYED_RECORD = 15;
        /// <summary>
        /// List height saved while a go-to or save-as panel is present. DimensionaControlli
        /// restores it once both panels are gone, and zero means nothing is saved.
        /// </summary>
        protected int _lvListViewHgt;

        protected string TB_BUTTON_ORDINA_TOOLTIP = "Help con ordinamento";

        /// <summary>
        /// Sets the row window to 15 before any loading, because Initialize reads
        /// _maxDisplayedRecords to seed _record2Read.
        /// </summary>
        public SispacBarcHelpFixRender(ILayout pLayout)
            : base(pLayout)
        {
            _maxDisplayedRecords = MAX_DISPLAYED_RECORD;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void Resize(object sender, System.EventArgs e)
        {
            // Every resize of the form reruns the full layout, so the list, the panels and the
            // status bar follow the new client area.
            DimensionaControlli();
        }

        protected override void DefineToolbar()
        {
            // Without a card panel the toolbar is built as the helpFix kind, otherwise as the
            // cardPanel kind. CreateToolbar calls this first, so the button set and the TB_BUTTON_
            // indexes come from the kind chosen here.
            if (_cardPanel == null)
                _barcHelpToolbar = new SIOBarcHelpToolbar(VALLAREX.SIO.Client.Input.SIOBarcHelpToolbar.BarchelpType.helpFix);
            else
                _barcHelpToolbar = new SIOBarcHelpToolbar(VALLAREX.SIO.Client.Input.SIOBarcHelpToolbar.BarchelpType.cardPanel);
            return;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void ItemsEnabling()
        {
            // A PrenotazioneHelp value of "0" gives a single-select list with all archive and
            // selection commands disabled. Any other value gives a multi-select list with the
            // selection commands on. This must run after CreateToolbar, because it indexes
            // ToolItems by the TB_BUTTON_ positions.
            FunKeysEnabling();

            if (((BarcHelpLayout)_layout).PrenotazioneHelp == "0")
            {
                _helpConPrenotazione = false;
                _inputBarcHelpManager._mnuArchivio.Enabled = false;
                _inputBarcHelpManager._mnuOpzioniSel.Enabled = false;
                _inputBarcHelpManager._mnuSeleziona.Enabled = false;
                _inputBarcHelpManager._mnuDeseleziona.Enabled = false;
                _inputBarcHelpManager._mnuSelTutti.Enabled = false;
                _inputBarcHelpManager._mnuDesTutti.Enabled = false;
                _inputBarcHelpManager._mnuVisualizza.Enabled = true;
                _inputBarcHelpManager._mnuVisuaPre.Enabled = false;
                _inputBarcHelpManager._mnuHelp.Enabled = true;

                _tlbElenco.Visible = true;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_APRI].Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SALVA].Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_OPZIONI].Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SELEZIONA].Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_DESELEZIONA].Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_CHK].Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_ALL].Enabled = false;
                _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_PROSEGUI].Enabled = false;
                // Single selection matches the disabled select and deselect commands: only one row
                // can be picked.
                _inputBarcHelpManager.LvListView.MultiSelect = false;
            }
            else
            {
                _helpConPrenotazione = true;
                _inputBarcHelpManager._mnuArchivio.Visible = true;
                
                _inputBarcHelpManager._mnuOpzioniSel.Enabled = true;
                _inputBarcHelpManager._mnuSeleziona.Enabled = true;
                _inputBarcHelpManager._mnuDeseleziona.Enabled = true;
                _inputBarcHelpManager._mnuSelTutti.Enabled = true;
                _inputBarcHelpManager._mnuDesTutti.Enabled = true;
                _inputBarcHelpManager._mnuVisualizza.Visible = true;
                _inputBarcHelpManager._mnuHelp.Visible = true;

                _tlbElenco.Visible = true;
                // Multi-select lets the user mark several rows, which the selection menu items act
                // on.
                _inputBarcHelpManager.LvListView.MultiSelect = true;

                // Funz02 needs at least one character, or Substring throws. When that first
                // character is a NUL character, the options, select-all and deselect-all commands
                // are turned off even in this mode.
                if (((BarcHelpLayout)_layout).Funz02.Substring(0,1) == Convert.ToString('\0') )
                {
                    _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_OPZIONI].Enabled = false;
                    _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SELEZIONA].Enabled = false;
                    _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_DESELEZIONA].Enabled = false;

                    _inputBarcHelpManager._mnuOpzioniSel.Enabled = false;
                    _inputBarcHelpManager._mnuSelTutti.Enabled = false;
                    _inputBarcHelpManager._mnuDesTutti.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void InitializeInputBarcHelpManager()
        {
            // The Fix manager replaces the base one. Every later step in Initialize uses
            // _inputBarcHelpManager, so this must run first.
            _inputBarcHelpManager = new InputBarcHelpFixManager();
            _inputBarcHelpManager.Initialize(_layout);
        }

        protected override void CreateToolbar()
        {
            // Decides which toolbar kind, and therefore which buttons, the loop below builds.
            DefineToolbar();

            // One toolbar item per descriptor slot. Descriptors are looked up 1-based, while the
            // item array and the TB_BUTTON_ constants are 0-based.
            VALLAREX.Windows.Forms.ToolsBarItem[] pulsanti = new VALLAREX.Windows.Forms.ToolsBarItem[_barcHelpToolbar.Length];
            for (int i = 0; i < _barcHelpToolbar.Length; i++)
            {
                pulsanti[i] = new VALLAREX.Windows.Forms.ToolsBarItem();
 
                // When no descriptor exists for a slot, an empty item is still added, so ToolItems
                // positions stay aligned with the TB_BUTTON_ indexes used in ItemsEnabling.
                SIOKeyDescriptor k = _barcHelpToolbar.FindKeyDescriptor(i + 1);
	            if ( k!= null )
                {
                    pulsanti[i].ToolTip = k._keyDescription;
                    pulsanti[i].ItemRectangle = new Rectangle(6, 3, 90, 26);
                    pulsanti[i].Style = VALLAREX.Windows.Forms.ToolsBarItemStyle.TextAndImage;
                    pulsanti[i].Visible = k._keyVisible;
                    pulsanti[i].Text += " " + k._keyName;
                    
                    // All buttons share one click handler. The Tag, set to the 1-based slot
                    // number, tells which one was pressed.
                    pulsanti[i].Click += new System.EventHandler(this._tlbElenco_ButtonClick);
                    pulsanti[i].Image = k._buttonImage;
                    pulsanti[i].ImageIndex = k._sioIndex;
                    pulsanti[i].Tag = (i + 1);

                    // Of the two list buttons, the one that matches _listAll starts checked.
                    // Checked rows only give the first button, all rows give the second.
                    if (i == _barcHelpToolbar.TB_BUTTON_LISTA_CHK && _listAll == false)
                        pulsanti[i].Checked=true;

                    if (i == _barcHelpToolbar.TB_BUTTON_LISTA_ALL && _listAll == true)
                        pulsanti[i].Checked=true;

                    // The spreadsheet export button is always created disabled here.
                    if ( i == _barcHelpToolbar.TB_BUTTON_EXCEL )
					    pulsanti[i].Enabled = false;
                }
                // The item is added whether or not it had a descriptor, which keeps the positions
                // aligned.
                _tlbElenco.ToolItems.Add(pulsanti[i]);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void Initialize(SispacMainRender pSispacMainRender)
        {
            // The order matters here. The manager must exist before the toolbar and menu are
            // built, _tlbElenco must exist before CreateToolbar fills it, and ItemsEnabling needs
            // the finished toolbar.
            InitializeInputBarcHelpManager();

			_sispacMainRender = pSispacMainRender;

			// Counters start at zero, so the first AggiungiCampi call inserts at the top.
			CalculateBackColor();
			
			_insertionPoint  = 0;
            _numRecord	 = 0;
            _action       = 0;
		
			//--preparazione toolbar
			_tlbElenco = new VALLAREX.Windows.Forms.ToolsBar();
            _tlbElenco.Style = VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.SIORenderingStyle;
		
			_tlbElenco.Height = 22;

           
			CreateToolbar();
            // The menu is created after the toolbar and before ItemsEnabling, which enables or
            // disables its items.
            _inputBarcHelpManager.CreateMenu();
            
            //--preparazione statebar
			_stbElenco = new VALLAREX.Windows.Forms.StateBar();
			_stbElenco.Style = VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.SIORenderingStyle;
			_stbElenco.Dock = DockStyle.None;
			_stbElenco.Height = 22;

			// Two status bar panels are added in a fixed order: the first is named for the count,
			// the second for help messages.
			VALLAREX.Windows.Forms.StateBarPanel pnlCount    = new VALLAREX.Windows.Forms.StateBarPanel();
			VALLAREX.Windows.Forms.StateBarPanel pnlMsgHelp  = new VALLAREX.Windows.Forms.StateBarPanel();

			_stbElenco.Panels.Add(pnlCount);
			_stbElenco.Panels.Add(pnlMsgHelp);
									
	        ItemsEnabling();
            // A full window of records is requested: AggiungiCampi counts this down by one per
            // record and stops at zero.
            _record2Read = _maxDisplayedRecords;
		    _initialized = true;
            _filterEnabled = false;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void MainFormInitialize(ILayout pLayout)
        {
        
			// Any earlier window is closed, so only one lookup form exists per render.
			if (_mainForm != null)				
				_mainForm.Close();						

			// Defaults are position 100,100 with the size of the primary screen's working area.
			// When the host form and its coordinate manager exist, the window is placed at the
			// host's origin plus the offset of cell (_startCol+1, _startRow+1) and takes the
			// host's size instead.
			int actualLocationX = 100;
			int actualLocationY = 100;			
			int actualHeight;
			int actualWidth;
			actualHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
			actualWidth  = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;

		    if (SispacRender._sispacCoordinateManager != null && (SispacRender._sispacForm != null))
			{							
				actualLocationX = SispacRender._sispacForm.Left + SispacRender._sispacCoordinateManager.RcLeft(_startCol + 1);
				actualLocationY = SispacRender._sispacForm.Top + SispacRender._sispacCoordinateManager.RcTop(_startRow + 1);					
				actualHeight = SispacRender._sispacForm.Height;
				actualWidth = SispacRender._sispacForm.Width;
			}
           
			// The DPI factor is read from the form's shared Graphics if there is one, otherwise
			// from a Graphics made on the main render's form. With neither, the factor stays 1.
			Graphics g = null;
			float hdpi = 1;
			if (_formGraphics != null)
				g = _formGraphics;
			else
			{
				if ((_sispacMainRender != null) && (_sispacMainRender._mainForm != null))
					g = _sispacMainRender._mainForm.CreateGraphics();
			}
			if (g != null)
			{
				// The factor is DpiX divided by 100. At 96 DPI that gives 0.96.
				hdpi = g.DpiX;
				hdpi = hdpi/100;
                // Only a Graphics created here is disposed; _formGraphics stays usable after this
                // call.
                if (g != _formGraphics)
                    g.Dispose();				
			}


            // The height is capped at 15 rows of 20 scaled pixels plus 124 for menu, toolbar,
            // panels and borders. At 96 DPI: 15 × 19.2 = 288, plus 124 = 412. The result is never
            // below LIST_HEIGHT_MIN.
            int actualMaxFormHeight = (int)(MAX_DISPLAYED_RECORD*(20*hdpi)) + 124;
			actualMaxFormHeight = Math.Max(actualMaxFormHeight,LIST_HEIGHT_MIN);
			if (actualHeight > actualMaxFormHeight)
				actualHeight = actualMaxFormHeight;

			_mainForm  = new System.Windows.Forms.Form();
			_mainForm.Top = actualLocationY;
			_mainForm.Left = actualLocationX;
			_mainForm.Height = actualHeight;			
			_mainForm.Width = actualWidth;
			// CenterScreen takes effect when the form is shown and centres it, so the Top and Left
			// above do not decide where it first appears. The size still applies.
			_mainForm.StartPosition = FormStartPosition.CenterScreen;
				
			_mainForm.BackColor = _backColor;
			_mainForm.ForeColor = _textForeColor;
            
            // The list is emptied of columns and items before being placed on the new form.
            // AggiungiColonne rebuilds it.
            _inputBarcHelpManager.LvListView.Clear();
            //-- Handler eventi da gestire
            _mainForm.Closing += new System.ComponentModel.CancelEventHandler(_inputBarcHelpManager.SispacBarcHelpRender_Closing);
            _mainForm.Resize += new System.EventHandler(this.Resize);
            _stbElenco.KeyUp += new System.Windows.Forms.KeyEventHandler(_inputBarcHelpManager.BtnKeyDown);
            _tlbElenco.KeyUp += new System.Windows.Forms.KeyEventHandler(_inputBarcHelpManager.BtnKeyDown);
            //--preparazione contesto form
            
            _mainForm.Controls.Add(_tlbElenco);
            _mainForm.Controls.Add(_inputBarcHelpManager.PanCommand);
            _mainForm.Controls.Add(_inputBarcHelpManager.PanNavigate);
            _mainForm.Controls.Add(_stbElenco);
            _mainForm.Controls.Add(_inputBarcHelpManager.LvListView);	

			_waitPanel = new Panel();
            _waitPanel.Visible = false;
            _waitPanel.BackColor = Color.White;
            _mainForm.Controls.Add(_waitPanel);

            _mainForm.Controls.Add(_inputBarcHelpManager.mainMenu1);
			//Settaggi per il form
			_mainForm.FormBorderStyle = FormBorderStyle.FixedSingle;
			_mainForm.MaximizeBox = false;
			_mainForm.MinimizeBox = false;

			// The title comes from the layout with trailing whitespace removed. AggiungiColonne
			// uses its length to set a minimum window width.
			_mainForm.Text =  ((BarcHelpLayout)pLayout).TitoloHelp.TrimEnd((char [])null);

            // The icon is chosen from the client product name and the framework setting, checked
            // in this order, with a default icon when none of these matches.
            if (VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.ClientProduct.ToLower().StartsWith("namirial"))
				_mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS + @"namirial.ico");
			else if (VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.Framework.Equals("8894"))
                _mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS + @"suite.ico");
            else if ( VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.JaldarelIcon() )
                _mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS + @"bpoint.ico");
            else if (VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.Framework.Equals("8884") || VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.Framework.Equals("8885"))
                _mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS + @"bpoint.ico");
            else
				_mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS + @"jaldarel.ico");

			// Brings the list to the front of the z-order over the other controls added above.
			_inputBarcHelpManager.LvListView.BringToFront();
		}		

        /// <summary>
        /// 
        /// </summary>
        public override void AggiungiColonne()
		{						
            // Places the controls first, so ClientSize and PanNavigate.Width below reflect the
            // current layout.
            DimensionaControlli();
		
			// The width starts as the frame size (outer width minus client width) plus the
			// navigation panel. Each column is added to it below.
			int totWidth = (_mainForm.Width) - _mainForm.ClientSize.Width;
			if (_inputBarcHelpManager.PanNavigate != null)
				totWidth += _inputBarcHelpManager.PanNavigate.Width;

			//Inizializza e definisci la listview relativa all'help
			_inputBarcHelpManager.LvListView.Clear();
			_inputBarcHelpManager.LvListView.View = View.Details;
			_inputBarcHelpManager.LvListView.AutoArrange = true;
			_inputBarcHelpManager.LvListView.Scrollable = true;
			_inputBarcHelpManager.LvListView.MultiSelect = true;
			_inputBarcHelpManager.LvListView.Enabled = true;
			_inputBarcHelpManager.LvListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;

            // In the reservation mode ("1") the window is made 45 pixels taller. In this mode
            // AggiungiCampi also turns on check boxes.
            if (((BarcHelpLayout)_layout).PrenotazioneHelp == "1")
                _mainForm.Height = _mainForm.Height + 45;

			//Inserisci le colonne
			int columnWidth;
			// One column per layout field. The width is about one font size plus a pixel per
			// character, at least as wide as the header text, plus 10.
			for (int i = 0; i < ((SispacLayout)((BarcHelpLayout)_layout)).Numcampi; i++)
			{				
				// Example: a font size that rounds to 8 and a field length of 10 give 10 × 9 = 90
				// pixels.
				columnWidth = (((SispacField)((SispacLayout)((BarcHelpLayout)_layout)).Fields[i]).Len * (Convert.ToInt32(_mainForm.Font.Size) + 1));     

                // The first column gets 15 extra pixels in reservation mode, where rows carry a
                // check box.
                if (((BarcHelpLayout)_layout).PrenotazioneHelp == "1" && i == 0)
                   columnWidth += 15;          

                ColumnHeader columnHeader = new System.Windows.Forms.ColumnHeader();
				if (((System.Windows.Forms.HorizontalAlignment)((BarcHelpLayout)_layout).GetAlignment()[i]) == System.Windows.Forms.HorizontalAlignment.Right)
					columnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

                columnHeader.Text = ((SispacField)((SispacLayout) ((BarcHelpLayout)_layout)).Fields[i]).Nome;
              
                columnHeader.Name = columnHeader.Text;

                int columnHeaderWidth = (columnHeader.Text.Length * (Convert.ToInt32(_mainForm.Font.Size) + 1));
                // Continuing the example, a 6-character header needs 54 pixels, so the width
                // becomes max(90, 54) + 10 = 100.
                columnWidth = Math.Max(columnWidth, columnHeaderWidth) + 10;
        
				columnHeader.Width = columnWidth;
				totWidth += columnWidth; 						
	
                //Aggiunta della colonna alla listview
				_inputBarcHelpManager.LvListView.Columns.Add(columnHeader);
			}
			_inputBarcHelpManager.LvListView.Refresh();

			// The window is at least wide enough for the title, at the same per-character rate,
			// plus 40.
			int minWidth = (_mainForm.Text.Length * (Convert.ToInt32(_mainForm.Font.Size) + 1));
			minWidth +=  40;
			totWidth = Math.Max(totWidth, minWidth);
				
			// Below BARCHELP_MIN_WIDTH, the window is widened to that minimum.
			if (totWidth < BARCHELP_MIN_WIDTH) {
				totWidth = BARCHELP_MIN_WIDTH;
				
                // A single narrower column is then stretched to fill the list.
                if (_inputBarcHelpManager.LvListView.Columns.Count == 1 && _inputBarcHelpManager.LvListView.Columns[0].Width < _inputBarcHelpManager.LvListView.Width)
                {
					// la colonna unica non riempiva la finestra allora
					int brdw = SystemInformation.FrameBorderSize.Width;
                    // The column gets the window width minus the navigation panel and two frame
                    // borders.
                    _inputBarcHelpManager.LvListView.Columns[0].Width = totWidth - _inputBarcHelpManager.PanNavigate.Width - 2*brdw;
                }
			}
			// The final width depends on the columns, so the next DimensionaControlli run (for
			// example on the Resize event) lays out against it.
			_mainForm.Width = totWidth;
		}

        /// <summary>
        /// 
        /// </summary>
        public override void AggiungiCampi(string pStringacampi, byte[] pCodiceRiga)
		{
			// The ItemChecked handler is detached, so setting Checked on new rows below does not
			// raise it. This method does not attach it again.
			_inputBarcHelpManager.LvListView.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(_inputBarcHelpManager.LvListView_ItemChecked);

			int InizioCampo, LunghezzaCampo;
			int i, j;
		
			System.Windows.Forms.ListViewItem	listViewItem;
			string selectorStr = new string('\0',1);
			int		row;

            // The current function code decides where the record goes and whether the list is
            // cleared first. Some codes only move through already loaded rows and return before
            // any row is added.
            switch (_inputBarcHelpManager.FunSelected)
			{
                // Codes 46 and 47 add no row. Each call advances _syncCounter until it reaches the
                // row count minus 2, then restores the previous code and resets the counter. With
                // 15 rows, the counter runs 0…12 and the fourteenth call restores. Status asks for
                // more, with the direction up for 46 and down for 47.
                case 46:
					_numRecord = 1;
					// la condizione e': attenzione se ci sono meno di maxDisplayedRecor-1 e non
					// dovrei fare alcuna scroll ho lv.Items.Count == count/(maxDisplayedRecor-1)
					// e quando inserisco un nuovo record non ho piu' sicurezza
	
					row = _inputBarcHelpManager.LvListView.Items.Count;
					if (_syncCounter < row - 2)
                        _syncCounter++;
					else
					{
						_inputBarcHelpManager.FunSelected = _previousFunSelected;
						_syncCounter = 0;
					}
					Status = SispacBarcHelpRender.statusEnum.giveMeMore;
                    _lastReadDirectionDonwn = false;
                    return;

                case 47:
					_numRecord = 1;
					// la condizione e': attenzione se ci sono meno di maxDisplayedRecor-1 e non
					// dovrei fare alcuna scroll ho lv.Items.Count == count/(maxDisplayedRecor-1)
					// e quando inserisco un nuovo record non ho piu' sicurezza
	
					row = _inputBarcHelpManager.LvListView.Items.Count;
					if (_syncCounter < row - 2)
                        _syncCounter++;
					else
					{
						_inputBarcHelpManager.FunSelected = _previousFunSelected;
						_syncCounter = 0;
					}
					Status = SispacBarcHelpRender.statusEnum.giveMeMore;
                    _lastReadDirectionDonwn = true;
                    return;

                // Code 45 restarts a full downward load. It clears the list, switches to code 15
                // and asks again for a full window of records.
                case 45:
					_inputBarcHelpManager.FunSelected = 15;
					_action = 0;
					_numRecord  = 1;
					_record2Read= _maxDisplayedRecords;
					_inputBarcHelpManager.LvListView.Items.Clear();
					_insertionPoint  = 0;
					_lastReadDirectionDonwn = true;
					break;
                // Code 20 clears the list and starts inserting at the top. After the first record,
                // the second switch turns it into code 7, which keeps inserting at the top.
                case 20:
                    _inputBarcHelpManager.LvListView.Items.Clear();
                    _insertionPoint = 0;
                    _lastReadDirectionDonwn = true;
                    break;

                // Codes 14 and 15 scroll down. When the window is full, the top row is dropped and
                // the new record is added at the bottom, so the count stays at
                // _maxDisplayedRecords.
                case 14:
                case 15:

                    if (_inputBarcHelpManager.LvListView.Items.Count == _maxDisplayedRecords)
                        _inputBarcHelpManager.LvListView.Items[0].Remove();

                    _insertionPoint = _inputBarcHelpManager.LvListView.Items.Count;

                    _lastReadDirectionDonwn = true;
                    break;
 
                // Code 3 loads downward into a cleared list. Code 12, below, does the same but
                // records the direction as upward.
                case 3:
                    _inputBarcHelpManager.LvListView.Items.Clear();
                    _insertionPoint = 0;
                    _lastReadDirectionDonwn = true;
                    break;
                case 12:
                    _inputBarcHelpManager.LvListView.Items.Clear();
                    _insertionPoint = 0;
                    _lastReadDirectionDonwn = false;
                    break;

                // Codes 6 and 7 scroll up. The new record goes to the top, and the bottom row is
                // dropped when the window is full.
                case 6:
                case 7:
                    _insertionPoint = 0;
                    //controlla se devo rimuovere l'ultimo elemento
                    if (_inputBarcHelpManager.LvListView.Items.Count == _maxDisplayedRecords)	
                        _inputBarcHelpManager.LvListView.Items[_inputBarcHelpManager.LvListView.Items.Count - 1].Remove();

                    _lastReadDirectionDonwn = false;
                    break;

                case 22:
                    _inputBarcHelpManager.LvListView.Items.Clear();
                    _insertionPoint = 0;
                    _lastReadDirectionDonwn = true;
                    break;

                // Code 9 adds the row where the current insertion point says. It marks the first
                // row to receive focus when the list is accepted, which SetOnAcceptItemFocus uses.
                case 9:
                    _onAcceptItemFocus = SispacBarcHelpRender.FocusItem.first;
                    break;

                case 4:
                    break;
                case 5:
                    break;
                case 8:
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 13:
                    break;
                case 21:
                    break;
            }

			// The record's first character is a selector: "C" unchecks the new row, "R" checks it,
			// and any other value leaves Checked at its default.
			this._numRecordRead++;
            selectorStr = pStringacampi.Substring(0,1);

			// CampoDiOffset holds 11 characters per field. Two digits give the 1-based start and
			// the next two give the length. The first field becomes the row's main text.
			InizioCampo   = (int.Parse(((BarcHelpLayout)_layout).CampoDiOffset.Substring(0, 2)) - 1);
			LunghezzaCampo =  int.Parse(((BarcHelpLayout)_layout).CampoDiOffset.Substring(2, 2));

			// FunSelected is captured before the insert and written back after it, so the switch
			// below sees the code that was in effect before the insert.
			int afun = _inputBarcHelpManager.FunSelected;
			listViewItem = _inputBarcHelpManager.LvListView.Items.Insert(_insertionPoint, pStringacampi.Substring(InizioCampo, LunghezzaCampo));
			_inputBarcHelpManager.FunSelected = afun;
			if (((BarcHelpLayout)_layout).PrenotazioneHelp == "1")
				_inputBarcHelpManager.LvListView.CheckBoxes = true;
			else 
				if (this._inputBarcHelpManager.LvListView.SmallImageList == null) {
					// Outside reservation mode, a 1×16 image list is attached once. This gives
					// rows a height of at least 16 pixels in details view without showing any
					// image.
					ImageList smallImageList = new ImageList();
					smallImageList.ImageSize = new Size(1, 16);
					this._inputBarcHelpManager.LvListView.SmallImageList = smallImageList;
				}

			// Questa cosa è stata aggiunta per eliminare i record in background.			
			// Quando verrà aggiunto un nuovo record all'interno di questa barra significa che 
			//	quello selezionato può essere eliminato dall'archivio dei record selezionati.
			if (selectorStr == "C")
				listViewItem.Checked = false;
			else 
				if (selectorStr == "R")
					listViewItem.Checked = true;

			// Every other field becomes a subitem with trailing whitespace trimmed. For field i,
			// the offset entry starts at i × 11, so field 2 is read from characters 22–25.
			j = 1;
            string fieldString = string.Empty;
            for (i = 1; i < ((SispacLayout)this._layout).Numcampi; i++)
			{
				int ii = i*11;
				InizioCampo    = (int.Parse(((BarcHelpLayout)_layout).CampoDiOffset.Substring(ii, 2)) - 1);
			    LunghezzaCampo =  int.Parse(((BarcHelpLayout)_layout).CampoDiOffset.Substring(ii+2, 2));

                fieldString = pStringacampi.Substring(InizioCampo, LunghezzaCampo).TrimEnd((char[])null);
                listViewItem.SubItems.Add(fieldString);
                j++;
			}

            // The raw row code travels with the item in its Tag.
            listViewItem.Tag = pCodiceRiga;

            // One record is counted against the window. Loading continues while any remain, and
            // stops at zero.
            _record2Read--;
            if (_record2Read > 0) {
                Status = SispacBarcHelpRender.statusEnum.giveMeMore;

                // After a record loads, the one-shot codes become continuation codes. Codes 3, 9,
                // 12 and 22 become 15 (append at the bottom), and code 20 becomes 7 (insert at the
                // top). Later records then follow the scrolling rules above.
                switch (_inputBarcHelpManager.FunSelected)
                {
                    case 3:
                        _inputBarcHelpManager.FunSelected = 15;
                        _numRecord = 1;
                        _action = 0;
                        break;
                    case 9:
                        _inputBarcHelpManager.FunSelected = 15;
                        _numRecord = 1;
                        break;
                    case 12:
                        _inputBarcHelpManager.FunSelected = 15;
                        _action = 0;
                        break;
                    case 20:
                        _inputBarcHelpManager.FunSelected = 7;
                        _action = 1;
                        break;
                    case 22:
                        _inputBarcHelpManager.FunSelected = 15;
                        _action = 0;
                        _numRecord = 1;
                        break;
                }
            } else
                Status = SispacBarcHelpRender.statusEnum.stopped;

            // A stop request overrides the status, even when records remain. The flag is cleared
            // so the next load runs, and "Interrotto" is shown in the panel message.
            if (_stopListLoading) 
            {
                _stopListLoading = false;
                Status = SispacBarcHelpRender.statusEnum.stopped;
                ShowPanelMessage("Interrotto");
            }
		}

        /// <summary>
        /// 
        /// </summary>
        protected override void DimensionaControlli()
		{
            // Controls are stacked from the top of the client area: menu, then toolbar, then list.
            // The status bar is anchored to the bottom with the command panel just above it.
            int actualWindowHeight = 0;

            int formDepClientHeigth = _mainForm.ClientRectangle.Height;
            int formDepClientWidth = _mainForm.ClientRectangle.Width;

            _inputBarcHelpManager.mainMenu1.Top = 0;
            _inputBarcHelpManager.mainMenu1.Left = 0;
            _inputBarcHelpManager.mainMenu1.Width = formDepClientWidth;
            actualWindowHeight = _inputBarcHelpManager.mainMenu1.Height;

            _tlbElenco.Top = actualWindowHeight;
			_tlbElenco.Left = 0;
			_tlbElenco.Width = formDepClientWidth;
            actualWindowHeight += _tlbElenco.Height;

            // The room left for the list is the client height minus menu, toolbar, status bar and
            // command panel.
            int lvListViewHgt = formDepClientHeigth - actualWindowHeight - _stbElenco.Height - _inputBarcHelpManager.PanCommand.Height;
            
            //gestione nuova del pannello navigazione
            int newWidth = 0;
            // The navigation panel, when present, takes its width from the list's right side.
            if (_inputBarcHelpManager.PanNavigate != null)
            {
                 PanNavigateDraw(actualWindowHeight,lvListViewHgt);
                 newWidth = _inputBarcHelpManager.PanNavigate.Width;  
            }
            int extH=0;
            // The go-to panel sits just above the command panel and status bar. The save-as panel
            // sits above the go-to panel, and each height is taken off the list.
            if (_inputBarcHelpManager.PanGoTo != null)
            {
                extH = _inputBarcHelpManager.PanGoTo.Height;
                PanGoToDraw(formDepClientHeigth - _inputBarcHelpManager.PanCommand.Height - _inputBarcHelpManager.PanGoTo.Height - _stbElenco.Height,
                            _mainForm.ClientSize.Width - newWidth);
            }

            int extH1 = 0;
            if (_inputBarcHelpManager.PanSaveAs != null)
            {
                extH1 = _inputBarcHelpManager.PanSaveAs.Height;
                PanSaveAsDraw(formDepClientHeigth - _inputBarcHelpManager.PanCommand.Height - _inputBarcHelpManager.PanSaveAs.Height - extH - _stbElenco.Height,
                            _mainForm.ClientSize.Width - newWidth);
            }


            _inputBarcHelpManager.LvListView.Left = 0;
            _inputBarcHelpManager.LvListView.Top = actualWindowHeight;
        
            // The list fills the width not used by the navigation panel.
            _inputBarcHelpManager.LvListView.Width = _mainForm.ClientSize.Width - newWidth;

            // While either extra panel exists, the list's current height is saved and the panel is
            // brought to the front, the go-to panel first. The list height itself is left
            // unchanged.
            if (_inputBarcHelpManager.PanGoTo != null || _inputBarcHelpManager.PanSaveAs != null)
            {
                _lvListViewHgt = _inputBarcHelpManager.LvListView.Height;
                if (_inputBarcHelpManager.PanGoTo != null)
                    _inputBarcHelpManager.PanGoTo.BringToFront();
                else
                    if (_inputBarcHelpManager.PanSaveAs != null)
                        _inputBarcHelpManager.PanSaveAs.BringToFront();

            }
            else if (_lvListViewHgt != 0)
            {
                // Once both panels are gone, the saved height is restored and the saved value is
                // cleared to zero. The next resize then falls through to the computed height.
                _inputBarcHelpManager.LvListView.Height = _lvListViewHgt;
                _inputBarcHelpManager.LvListView.BringToFront();
                _lvListViewHgt = 0;
            }
            else
            {
                // Normal case: the list takes the remaining height minus any extra panel heights.
                _inputBarcHelpManager.LvListView.Height = (lvListViewHgt - extH - extH1);
            }

            _stbElenco.Left = 0;
			_stbElenco.Top = formDepClientHeigth - _stbElenco.Height;
			_stbElenco.Width = _mainForm.ClientSize.Width;
            // The status bar is 2 pixels taller than its initial 22 when the Go-to panel is
            // present and 2 pixels shorter otherwise, so repeated resizes keep it the same size.
            if (_inputBarcHelpManager.PanGoTo != null)
                 _stbElenco.Height = 24;
            else
                 _stbElenco.Height = 20;
            
            // The command panel is placed directly above the status bar, using the status bar
            // height just set.
            PanCommandDraw(formDepClientHeigth - _inputBarcHelpManager.PanCommand.Height - _stbElenco.Height);
		}

        /// <summary>
        /// 
        /// </summary>
        protected override void PanCommandDraw(int pTop)
        {
            _inputBarcHelpManager.PanCommand.Left = 0;
            _inputBarcHelpManager.PanCommand.Top = pTop;
            _inputBarcHelpManager.PanCommand.Width = _mainForm.ClientSize.Width;
            // The OK and Cancel buttons are centred vertically. A 40-pixel panel with 24-pixel
            // buttons gives a top of 8.
            _inputBarcHelpManager.BtnOk.Top = (_inputBarcHelpManager.PanCommand.ClientSize.Height - _inputBarcHelpManager.BtnOk.Height) / 2;
            _inputBarcHelpManager.BtnCancel.Top = _inputBarcHelpManager.BtnOk.Top;
            // Cancel is right-aligned, and OK sits immediately to its left.
            _inputBarcHelpManager.BtnCancel.Left = _inputBarcHelpManager.PanCommand.Width - _inputBarcHelpManager.BtnCancel.Width;
            _inputBarcHelpManager.BtnOk.Left = _inputBarcHelpManager.BtnCancel.Left - _inputBarcHelpManager.BtnOk.Width;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void SetOnAcceptItemFocus()
        {
            // First focuses row 0 with no count check. Last focuses the final row only when the
            // list has rows.
            if (_onAcceptItemFocus == SispacBarcHelpRender.FocusItem.first)
            {
                _inputBarcHelpManager.SetItemFocus(0);
            }
            else if (_onAcceptItemFocus == SispacBarcHelpRender.FocusItem.last)
            {
                if (_inputBarcHelpManager.LvListView.Items.Count > 0)
                {
                    _inputBarcHelpManager.SetItemFocus(_inputBarcHelpManager.LvListView.Items.Count - 1);
                }
            }
            // The request is used once: it is reset, so a later accept does not repeat the focus
            // move.
            _onAcceptItemFocus = SispacBarcHelpRender.FocusItem.notSet;
        }

        /// <summary>
        /// 
        /// </summary>
        public override void InputFocus()
        {
        }
    }
}
