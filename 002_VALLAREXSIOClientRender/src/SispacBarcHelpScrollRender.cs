/*
 * Shows a scrolling barcode help list in a fixed-size floating form, holding up to
 * MAX_DISPLAYED_RECORD rows. Initialize builds the input manager, toolbar, menu and status bar,
 * and MainFormInitialize then creates the form and places them on it. AggiungiColonne builds the
 * list columns from the layout fields and widens the form to fit them. The host then feeds records
 * one at a time to AggiungiCampi, which inserts each at the top or bottom according to the
 * selected function, drops the far row when the list is full, and sets Status to ask for more or
 * to stop. DimensionaControlli stacks the controls from top to bottom and runs again on each form
 * resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VALLAREX.Windows;
using VALLAREX.Windows.Forms;
using VALLAREX.Windows.Common;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Input;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Render
{
	/// <summary>
	/// Summary description for SispacBarcHelpScrollRender.
	/// </summary>
	public class SispacBarcHelpScrollRender: SispacBarcHelpRender
	{
		#region EnumElements
		protected string TB_BUTTON_ORDINA_TOOLTIP = "Help Standard";
		#endregion //EnumElements
		#region Constructor
		/// <summary>
		/// Sets the record cap to MAX_DISPLAYED_RECORD. Initialize later copies it into
		/// _record2Read, so a reading asks the host for more until that many records have arrived
		/// or loading is stopped.
		/// </summary>
		public SispacBarcHelpScrollRender(ILayout pLayout) :base (pLayout)
		{
			_maxDisplayedRecords = MAX_DISPLAYED_RECORD;
		}
		#endregion // Constructor
		#region VerticalScrollBar
		private const int WS_HSCROLL = 0x00100000;
		/// <summary>
		/// Win32 window style bit for a vertical scroll bar, tested against the style word that
		/// GetWindowLong returns for GWL_STYLE.
		/// </summary>
		private const int WS_VSCROLL = 0x00200000;
		private const int GWL_STYLE = -16;
		protected const int MAX_DISPLAYED_RECORD = 99999;
		// Where the window opens when no main window gives the field position (as the fixed help).
		protected const int BARC_DEFAULT_START_X = 100;
		protected const int BARC_DEFAULT_START_Y = 100;
		protected static string[] row;

		[System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern int GetWindowLong(IntPtr hwnd, int nIndex);

		/// <summary>
		/// Returns false before reading Handle when the control has no handle yet, because reading
		/// Control.Handle would create one. Otherwise it tests WS_VSCROLL in the window style,
		/// which is set when the list has more rows than fit.
		/// </summary>
		internal static bool IsVerticalScrollBarVisible(Control ctrl)
		{       
			if (!ctrl.IsHandleCreated)
			{
				return false;
			}
			return((GetWindowLong(ctrl.Handle, GWL_STYLE)&WS_VSCROLL)!=0);
		}
		#endregion
		#region Methods

		/// <summary>
		/// Lays out controls in client coordinates from top to bottom: menu at 0, toolbar below it,
		/// then the list. The list height is h = client height minus menu, toolbar, status bar and
		/// command panel, reduced further by the GoTo and SaveAs heights. Example: client 400, menu
		/// 24, toolbar 22 gives top 46; status 22 and command 40 give h = 292; a 30 px GoTo panel
		/// leaves the list 262.
		/// </summary>
		protected override void DimensionaControlli()
		{

			int w, H;
			int top;
			int larghezza;
			H = _mainForm.ClientRectangle.Height;
			w = _mainForm.Width - _mainForm.ClientSize.Width;
			w = w / 2;

			_inputBarcHelpManager.mainMenu1.Top = 0;
			_inputBarcHelpManager.mainMenu1.Left =0;
			_inputBarcHelpManager.mainMenu1.Width = _mainForm.ClientSize.Width;
			top = _inputBarcHelpManager.mainMenu1.Height;

			_tlbElenco.Top = top;
			_tlbElenco.Left = 0;
			_tlbElenco.Width = _mainForm.ClientSize.Width;
			top += _tlbElenco.Height;

			int h;
			h = H - top - _stbElenco.Height - _inputBarcHelpManager.PanCommand.Height;

			larghezza = 0;

			// The navigation panel's width is subtracted from the width handed to the GoTo and
			// SaveAs panels, while the list itself still spans the full client width.
			if (_inputBarcHelpManager.PanNavigate !=null)
			{
				PanNavigateDraw(top,h );
				larghezza = _inputBarcHelpManager.PanNavigate.Width;
			}
			int H2 = 0;
			if (_inputBarcHelpManager.PanGoTo !=null)
			{
				H2 = _inputBarcHelpManager.PanGoTo.Height;
				PanGoToDraw(H - _inputBarcHelpManager.PanCommand.Height - _inputBarcHelpManager.PanGoTo.Height - _stbElenco.Height, _mainForm.ClientSize.Width- larghezza);
			}
			int H3 = 0;
			// SaveAs is stacked just above GoTo, since H2 is subtracted from its top, and GoTo
			// sits directly above the command panel and status bar.
			if (_inputBarcHelpManager.PanSaveAs !=null)
			{
				H3 = _inputBarcHelpManager.PanSaveAs.Height;
				PanSaveAsDraw(H  - _inputBarcHelpManager.PanCommand.Height - _inputBarcHelpManager.PanSaveAs.Height- H2 - _stbElenco.Height, _mainForm.ClientSize.Width- larghezza);
			}
			_inputBarcHelpManager.LvListView.Left = 0;
			_inputBarcHelpManager.LvListView.Top = top;
			_inputBarcHelpManager.LvListView.Width = _mainForm.ClientSize.Width;
			_inputBarcHelpManager.LvListView.Height = h - H2 - H3;

			_stbElenco.Left = 0;
			_stbElenco.Top = H - _stbElenco.Height;
			_stbElenco.Width = _mainForm.ClientSize.Width;
			// Each layout pass gives the status bar its initial height, so repeated resizes keep it
			// the same size.
			_stbElenco.Height = 22;
			// The command panel sits directly above the status bar. PanCommandDraw positions the
			// OK button, so it has to run before the stop and refresh buttons copy its Top. Those
			// two buttons are 60 px each, side by side from the panel's left edge.
			PanCommandDraw (H - _inputBarcHelpManager.PanCommand.Height - _stbElenco.Height);
			((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnStopLista.Width=60;
			((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnAggiornaLista.Width=60;
			((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnStopLista.Left= 0;
			((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnAggiornaLista.Left= ((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnStopLista.Left + ((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnStopLista.Width;
			((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnStopLista.Top= _inputBarcHelpManager.BtnOk.Top;
			((InputBarcHelpScrollManager) _inputBarcHelpManager).BtnAggiornaLista.Top= _inputBarcHelpManager.BtnOk.Top;

		}
		/// <summary>
		/// Fits the columns to the list width by changing only the widest column: it changes by the
		/// gap between the summed widths and the list width, and shrinks again by the scroll bar
		/// width when one shows. If that leaves zero or less, its former width is restored.
		/// Example: list 500, columns 100, 300 and 150 (sum 550) make the 300 column 250, or 233
		/// with a 17 px scroll bar. It needs at least one column, since Columns[iIndexMax] is read
		/// unconditionally.
		/// </summary>
		public void RidimensionaColonne()
		{	
			int maxNumCarAll=-1;
			int maxNumCar=-1;
			int iIndexMax=0;
			int sizeALLColumns = _inputBarcHelpManager.LvListView.Width;
			int sizeColumn=0;
			int i;
			for (i=0;i<((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView.Columns.Count;i++) 
			{
				maxNumCar=((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView.Columns[i].Width;  
				sizeColumn+=maxNumCar;
				// Strict comparison, so on ties the first of the widest columns is changed.
				if (maxNumCar>maxNumCarAll){
					maxNumCarAll = maxNumCar;
					iIndexMax = i;
				}
			}
			int widthFirstCol=((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView.Columns[iIndexMax].Width;
			((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView.Columns[iIndexMax].Width-=sizeColumn-sizeALLColumns;

			if(IsVerticalScrollBarVisible(((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView))
				((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView.Columns[iIndexMax].Width-= SystemInformation.VerticalScrollBarWidth;
			if (((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView.Columns[iIndexMax].Width<=0)
				((InputBarcHelpScrollManager)_inputBarcHelpManager).LvListView.Columns[iIndexMax].Width = widthFirstCol;
		}
		/// <summary>
		/// Hooked to the form's Resize in MainFormInitialize, so any size change, including those
		/// AggiungiColonne makes, lays the controls out again.
		/// </summary>
		protected override void Resize(System.Object sender, System.EventArgs e)
		{	   
			DimensionaControlli();
		}

		/// <summary>
		/// The toolbar kind depends on whether a card panel exists.
		/// </summary>
		protected override void DefineToolbar()
		{
			if (_cardPanel == null)
				_barcHelpToolbar = new SIOBarcHelpToolbar (SIOBarcHelpToolbar.BarchelpType.BARCHELPMOD);
			else
				_barcHelpToolbar = new SIOBarcHelpToolbar (SIOBarcHelpToolbar.BarchelpType.BARCHELPTREEMOD);
		}
		/// <summary>
		/// PrenotazioneHelp "0" gives a single-selection help with archive, selection and view
		/// commands and their toolbar buttons disabled. Any other value turns on reservation with
		/// multi-selection. In that mode the options, select and deselect items are disabled again
		/// when Funz02 begins with the null character.
		/// </summary>
		protected override void ItemsEnabling()
		{
			FunKeysEnabling();
			_inputBarcHelpManager._mnuHScroll.Checked= true;
			if (((BarcHelpLayout)_layout).PrenotazioneHelp=="0") 
			{
				_helpConPrenotazione=false;
				_inputBarcHelpManager._mnuArchivio.Enabled=false;
				_inputBarcHelpManager._mnuOpzioniSel.Enabled=false;
				_inputBarcHelpManager._mnuSeleziona.Enabled=false;
				_inputBarcHelpManager._mnuDeseleziona.Enabled=false;
				_inputBarcHelpManager._mnuSelTutti.Enabled=false;
				_inputBarcHelpManager._mnuDesTutti.Enabled=false;
				_inputBarcHelpManager._mnuVisualizza.Enabled=false;
				_inputBarcHelpManager._mnuVisuaPre.Enabled=false;
				_inputBarcHelpManager._mnuHelp.Enabled=true;
				_tlbElenco.Visible=true;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_APRI].Enabled =false;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SALVA].Enabled =false;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_OPZIONI].Enabled =false;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SELEZIONA].Enabled =false;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_DESELEZIONA].Enabled =false;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_CHK].Enabled =false;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_LISTA_ALL].Enabled =false;
				_tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_PROSEGUI].Enabled =false;
				_inputBarcHelpManager.LvListView.MultiSelect=false;

			}
			else
			{
				_helpConPrenotazione=true;
				_inputBarcHelpManager._mnuArchivio.Visible=true;
				_inputBarcHelpManager._mnuOpzioniSel.Enabled=true;
				_inputBarcHelpManager._mnuSeleziona.Enabled=true;
				_inputBarcHelpManager._mnuDeseleziona.Enabled=true;
				_inputBarcHelpManager._mnuSelTutti.Enabled=true;
				_inputBarcHelpManager._mnuDesTutti.Enabled=true;
				_inputBarcHelpManager._mnuVisualizza.Visible=true;
				_inputBarcHelpManager._mnuHelp.Visible=true;
				_tlbElenco.Visible=true;
				_inputBarcHelpManager.LvListView.MultiSelect=true;
			  if  (((BarcHelpLayout)_layout).Funz02.Substring(0,1)=="\0")
			  {
				 _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_OPZIONI].Enabled =false;
				 _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_SELEZIONA].Enabled =false;
				 _tlbElenco.ToolItems[_barcHelpToolbar.TB_BUTTON_DESELEZIONA].Enabled =false;
				 _inputBarcHelpManager._mnuOpzioniSel.Enabled=false;
				 _inputBarcHelpManager._mnuSelTutti.Enabled=false;
				 _inputBarcHelpManager._mnuDesTutti.Enabled=false;
			  }
			}
			// These two hold in both modes.
			_inputBarcHelpManager._mnuSalvaCome.Enabled=true;
			_inputBarcHelpManager._mnuModifica.Enabled=false;
		}
		/// <summary>
		/// Creates the scroll variant of the input manager, which DimensionaControlli and
		/// RidimensionaColonne cast back to InputBarcHelpScrollManager. It has to exist before the
		/// toolbar, menu and form are built.
		/// </summary>
		public override void InitializeInputBarcHelpManager()
		{	
			_inputBarcHelpManager = new InputBarcHelpScrollManager();
			_inputBarcHelpManager.Initialize(_layout);
		}
		/// <summary>
		/// Builds one toolbar item per key. Descriptors are looked up 1-based (i + 1) and that
		/// number goes into Tag, while the TB_BUTTON_* constants compared with i are 0-based
		/// indices.
		/// </summary>
		protected override void CreateToolbar()
		{
			DefineToolbar();
			ToolsBarItem [] items = new ToolsBarItem[_barcHelpToolbar.Length];
			for (int i=0; i<_barcHelpToolbar.Length; i++) 
			{
				items[i] = new ToolsBarItem();
				SIOKeyDescriptor key = _barcHelpToolbar.FindKeyDescriptor(i + 1);
				if (key !=null) 
				{
					items[i].ToolTip = key._keyDescription;
					items[i].ItemRectangle = new Rectangle(6, 3, 90, 26); 

					items[i].Style = ToolsBarItemStyle.Button; 
					items[i].Visible = key._keyVisible;
					items[i].Text += " " + key._keyName;  		
					items[i].Click += new EventHandler(this._tlbElenco_ButtonClick);
					items[i].Image = (Image) key._buttonImage;
					items[i].ImageIndex = key._sioIndex;
					items[i].Tag = i+1;

					// The two list buttons form a pair: _listAll decides which one is checked. The
					// sort button is always checked, and the filter button only when filtering is
					// on.
					if (i == _barcHelpToolbar.TB_BUTTON_LISTA_CHK  && !_listAll)
						items[i].Checked = true;
					if (i == _barcHelpToolbar.TB_BUTTON_LISTA_ALL && _listAll)
						items[i].Checked = true;
					if (i == _barcHelpToolbar.TB_BUTTON_ORDINA)
						items[i].Checked = true;
					if (i == _barcHelpToolbar.TB_BUTTON_FILTRO && _filterEnabled)
						items[i].Checked = true;

				}
				// Items without a descriptor are still added, blank, so ToolItems indices keep
				// matching the TB_BUTTON_* constants.
				_tlbElenco.ToolItems.Add(items[i]);
			}
		}
			
		/// <summary>
		/// Order matters here: the manager must exist before the toolbar and menu are created, and
		/// ItemsEnabling needs both. The read budget is set from _maxDisplayedRecords only after
		/// setup, and _initialized then marks the render ready.
		/// </summary>
		public override void Initialize(SispacMainRender pSispacMainRender)
		{
			InitializeInputBarcHelpManager();

			_sispacMainRender = pSispacMainRender;
			CalculateBackColor();

			_insertionPoint = 0;
			_numRecord = 0;
			_action = 0;

			_tlbElenco = new ToolsBar();
			_tlbElenco.Style = SIOParameter.SIORenderingStyle;
			_tlbElenco.Height = 22;
			CreateToolbar();

			_inputBarcHelpManager.CreateMenu();

			_stbElenco = new StateBar();
			_stbElenco.Style = SIOParameter.SIORenderingStyle;
			_stbElenco.Dock = DockStyle.None;
			_stbElenco.Height = 22;

			StateBarPanel minAltezzaLista = new StateBarPanel();
			StateBarPanel altezzaLista = new StateBarPanel();
			_stbElenco.Panels.Add(minAltezzaLista);
			_stbElenco.Panels.Add(altezzaLista);

			ItemsEnabling();

			_record2Read = _maxDisplayedRecords;
			_initialized = true;
		}	

		/// <summary>
		/// Closes any earlier form and builds a new one. The position defaults to
		/// BARC_DEFAULT_START_X/Y with the primary working-area size. When the coordinate manager
		/// and main form exist, the field's cell (start column and row, made 1-based) gives the
		/// position, offset by the main form's corner, and the main form's size is used.
		/// </summary>
		protected override void MainFormInitialize(ILayout pLayout)
		{
			if (_mainForm != null)
				_mainForm.Close();

			int left = BARC_DEFAULT_START_X;
			int top = BARC_DEFAULT_START_Y;
			int height,width, maximageHeight;

			// Inizializza le Dimensioni
			Rectangle rc = Screen.PrimaryScreen.WorkingArea;
			height = rc.Height;
			width = Screen.PrimaryScreen.WorkingArea.Width;
			
			if (SispacRender._sispacCoordinateManager != null && SispacRender._sispacForm != null) 
			{
				left = SispacRender._sispacForm.Left + SispacRender._sispacCoordinateManager.RcLeft( _startCol + 1);
				top = SispacRender._sispacForm.Top + SispacRender._sispacCoordinateManager.RcTop( _startRow + 1);
				height = SispacRender._sispacForm.Height;
				width = SispacRender._sispacForm.Width;
			}

			maximageHeight = 424;	 // altezza necessaria a visualizzare le immagini
			maximageHeight = Math.Max(maximageHeight, LIST_HEIGHT_MIN);

			// Example: a working area 1040 high is cut to 424, or to LIST_HEIGHT_MIN if that is
			// larger.
			if (height > maximageHeight) 
				height = maximageHeight;

			// Barcodes Helps are opened within a floating form
			// that the user cannot resize.
			_mainForm = new Form();
			_mainForm.Top = top;
			_mainForm.Left = left;
			_mainForm.Height = height;
			_mainForm.Width = width;
			_mainForm.StartPosition = FormStartPosition.CenterScreen;
			_mainForm.BackColor = _backColor;
			_mainForm.ForeColor = _textForeColor;

			_inputBarcHelpManager.LvListView.Clear();

			// Closing goes to the input manager, resizing to DimensionaControlli, and key releases
			// on the status bar and toolbar go to the manager's key handler.
			_mainForm.Closing += new System.ComponentModel.CancelEventHandler(_inputBarcHelpManager.SispacBarcHelpRender_Closing);
			_mainForm.Resize += new EventHandler(this.Resize);
			_stbElenco.KeyUp += new KeyEventHandler(_inputBarcHelpManager.BtnKeyDown);
			_tlbElenco.KeyUp += new KeyEventHandler(_inputBarcHelpManager.BtnKeyDown);
			_mainForm.Controls.Add(this._tlbElenco);
			_mainForm.Controls.Add(_inputBarcHelpManager.PanCommand);
			_mainForm.Controls.Add(_inputBarcHelpManager.PanNavigate);
			_mainForm.Controls.Add(_stbElenco);
			_mainForm.Controls.Add(_inputBarcHelpManager.LvListView);
			
			_waitPanel = new Panel();
			_waitPanel.Visible=false;
			_waitPanel.BackColor = Color.White;
			_mainForm.Controls.Add(_waitPanel);

			_mainForm.Controls.Add(_inputBarcHelpManager.mainMenu1);
			// The user cannot resize or maximize, so size changes come only from code, such as
			// AggiungiColonne's height and width changes.
			_mainForm.FormBorderStyle = FormBorderStyle.FixedSingle;
			_mainForm.MaximizeBox = false;			
			_mainForm.MinimizeBox = false;
			_mainForm.Text = ((BarcHelpLayout)pLayout).TitoloHelp;
			// The icon is picked from the client product and framework settings; the first test
			// that matches wins, and the last icon is the fallback.
			if (SIOParameter.ClientProduct.ToLower().StartsWith("namirial"))
				_mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS+"namirial.ico");
			else if (SIOParameter.Framework.Equals("8894"))
				_mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS+"suite.ico");
			else if (SIOParameter.JaldarelIcon())
				_mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS+"bpoint.ico");
			else if (SIOParameter.Framework.Equals("8884")||SIOParameter.Framework.Equals("8885"))
				_mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS+"bpoint.ico");
			else
			    _mainForm.Icon = ResourceManager.LoadIcon(this.GetType(), _bitmapNS+"jaldarel.ico");			
		}
		/// <summary>
		/// Lays out the controls, then rebuilds the columns from the layout fields and sizes the
		/// form to them. The width starts with the form border (outer minus client width), adds the
		/// navigation panel, then adds each column.
		/// </summary>
		public override void AggiungiColonne()
		{
			DimensionaControlli();
			int wNavigationPanel = _mainForm.Width-_mainForm.ClientSize.Width;
			if (_inputBarcHelpManager.PanNavigate!=null) 
				wNavigationPanel+= _inputBarcHelpManager.PanNavigate.Width;
			_inputBarcHelpManager.LvListView.Clear();

			_inputBarcHelpManager.LvListView.View = View.Details;
			_inputBarcHelpManager.LvListView.AutoArrange = true;
			_inputBarcHelpManager.LvListView.Scrollable=true;
			_inputBarcHelpManager.LvListView.MultiSelect=true;
			_inputBarcHelpManager.LvListView.Enabled = true;
			if (((BarcHelpLayout)_layout).PrenotazioneHelp =="1")
				_mainForm.Height = _mainForm.Height + 1;

			int wColumn;
			int i;

			for( i = 0; i < ((SispacLayout)_layout).Numcampi; i++)
			{
				// A column is the field length times the rounded font size plus one, at least as
				// wide as its header text, plus 10. In reservation mode the first column also gets
				// 15 for the check box. Example: Len 8 at font 8.25 gives 8 × 9 = 72; a
				// 6-character header gives 54; the column is 82.
				wColumn = ((SispacField)((BarcHelpLayout)_layout).Fields[i]).Len*(Convert.ToInt32(_mainForm.Font.Size) + 1);
				if (((BarcHelpLayout)_layout).PrenotazioneHelp =="1" && i == 0 )
					wColumn += 15;
				ColumnHeader header = new ColumnHeader();
				if ((HorizontalAlignment)((BarcHelpLayout)_layout).GetAlignment()[i] == HorizontalAlignment.Right)
					header.TextAlign = HorizontalAlignment.Right;

				header.Text = ((SispacField)((BarcHelpLayout)_layout).Fields[i]).Nome;
				int wHeader = header.Text.Length*(Convert.ToInt32(_mainForm.Font.Size) + 1);
				wColumn = Math.Max(wColumn,wHeader)+ 10;
				header.Width = wColumn;
				wNavigationPanel+=wColumn;
				header.Name = header.Text;
				_inputBarcHelpManager.LvListView.Columns.Add (header);
			}
			this._inputBarcHelpManager.LvListView.Refresh();
			// The title also needs room: trimmed length × (font + 1) + 40, and the form is at
			// least that wide.
			int wTitolo =  _mainForm.Text.TrimEnd().Length*(Convert.ToInt32(_mainForm.Font.Size) + 1) + 40;
			wNavigationPanel = Math.Max(wNavigationPanel,wTitolo);

			// Widths below BARCHELP_MIN_WIDTH are raised to it. Widths beyond the main render
			// form's width are set to this form's current width. A single column narrower than the
			// list is then stretched to that width, less the navigation panel and two frame
			// borders.
			if (wNavigationPanel < BARCHELP_MIN_WIDTH) 
				wNavigationPanel = BARCHELP_MIN_WIDTH;
			else if (wNavigationPanel > _sispacMainRender._mainForm.Width) 
			{
				wNavigationPanel = _mainForm.Width;
				if (_inputBarcHelpManager.LvListView.Columns.Count==1) 
				{
					if (_inputBarcHelpManager.LvListView.Columns[0].Width< _inputBarcHelpManager.LvListView.Width) 
					{
						int borderWidth = SystemInformation.FrameBorderSize.Width;
						_inputBarcHelpManager.LvListView.Columns[0].Width = wNavigationPanel -  (_inputBarcHelpManager.PanNavigate != null ? _inputBarcHelpManager.PanNavigate.Width : 0) - 2* borderWidth;

					}
				}
			} 
			// Changing Width raises Resize, which lays the controls out again.
			_mainForm.Width =wNavigationPanel;	
		}			
		/// <summary>
		/// Adds one host record to the list, by the same rules as the fixed help; the list keeps
		/// up to MAX_DISPLAYED_RECORD rows, so a whole archive scrolls in the window.
		/// </summary>
		public override void AggiungiCampi(string pStringacampi, byte[] pCodiceRiga)
		{
			ListView lista = _inputBarcHelpManager.LvListView;
			// Checking rows from the record's selector is not a user reservation.
			lista.ItemChecked -= new ItemCheckedEventHandler(_inputBarcHelpManager.LvListView_ItemChecked);
			// The selected function decides where the row goes and whether the list is cleared
			// first.
			int funzione = _inputBarcHelpManager.FunSelected;
			switch (funzione)
			{
				// The host re-reads records to bring its pointer in line: no row is added, and
				// after Items.Count-1 records the function asked before comes back.
				case InputBarcHelpManager.SYNC_COBOL_POINTER_UP:
				case InputBarcHelpManager.SYNC_COBOL_POINTER_DOWN:
					_numRecord = 1;
					// With 5 rows the counter climbs from 0 to 3 over three records, and the
					// fourth record restores the function.
					if (_syncCounter < lista.Items.Count - 2)
						_syncCounter++;
					else
					{
						_inputBarcHelpManager.FunSelected = _previousFunSelected;
						_syncCounter = 0;
					}
					Status = statusEnum.giveMeMore;
					_lastReadDirectionDonwn = funzione == InputBarcHelpManager.SYNC_COBOL_POINTER_DOWN;
					return;
				// A new reading fills an empty list.
				case InputBarcHelpManager.KEY_GOTO_CHAR:
					// Turns into a looping downward read with a fresh full budget, then clears the
					// list like the other keys below.
					_inputBarcHelpManager.FunSelected = InputBarcHelpManager.READ_NEXT_RECORD_DOWN_LOOP;
					_action = 0;
					_numRecord = 1;
					_record2Read = _maxDisplayedRecords;
					goto case InputBarcHelpManager.KEY_AGGIORNA_LISTA;
				case InputBarcHelpManager.KEY_AGGIORNA_LISTA:
				case InputBarcHelpManager.KEY_FIRST:
				case InputBarcHelpManager.KEY_LAST:
				case InputBarcHelpManager.KEY_GOTO_CONFIRM:
					lista.Items.Clear();
					_insertionPoint = 0;
					// Every clearing key except KEY_FIRST marks the last read as downward.
					_lastReadDirectionDonwn = funzione != InputBarcHelpManager.KEY_FIRST;
					break;
				case InputBarcHelpManager.READ_NEXT_RECORD_DOWN:
				case InputBarcHelpManager.READ_NEXT_RECORD_DOWN_LOOP:
					// Downward reads append at the bottom. At the cap the top row is dropped
					// first, so the count never exceeds _maxDisplayedRecords.
					if (lista.Items.Count == _maxDisplayedRecords)
						lista.Items[0].Remove();
					_insertionPoint = lista.Items.Count;
					_lastReadDirectionDonwn = true;
					break;
				case InputBarcHelpManager.READ_NEXT_RECORD_UP:
				case InputBarcHelpManager.READ_NEXT_RECORD_UP_LOOP:
					// Upward reads insert at the top, dropping the bottom row when the list is at
					// the cap.
					_insertionPoint = 0;
					if (lista.Items.Count == _maxDisplayedRecords)
						lista.Items[lista.Items.Count - 1].Remove();
					_lastReadDirectionDonwn = false;
					break;
				case InputBarcHelpManager.KEY_START_READ:
					// Keeps the current insertion point and asks SetOnAcceptItemFocus to focus the
					// first row.
					_onAcceptItemFocus = FocusItem.first;
					break;
			}

			_numRecordRead++;
			// CampoDiOffset: 11 characters a field, 1-based start column (2 digits) and length (2).
			BarcHelpLayout layout = (BarcHelpLayout)_layout;
			// The first field becomes the item text, untrimmed. Example: an entry starting "0108"
			// takes 8 characters from index 0.
			int inizio = int.Parse(layout.CampoDiOffset.Substring(0, 2)) - 1;
			int lunghezza = int.Parse(layout.CampoDiOffset.Substring(2, 2));
			// Inserting can raise list events that change the function: it is kept.
			int corrente = _inputBarcHelpManager.FunSelected;
			ListViewItem riga = lista.Items.Insert(_insertionPoint, pStringacampi.Substring(inizio, lunghezza));
			_inputBarcHelpManager.FunSelected = corrente;
			// Reservation mode shows check boxes. Otherwise a 1×16 image list is attached once,
			// which keeps detail rows at least 16 px tall without showing an image.
			if (layout.PrenotazioneHelp == "1")
				lista.CheckBoxes = true;
			else if (lista.SmallImageList == null)
			{
				ImageList altezzaRiga = new ImageList();
				altezzaRiga.ImageSize = new Size(1, 16);
				lista.SmallImageList = altezzaRiga;
			}
			// The first character selects: "C" unchecked, "R" checked (reserved).
			string selettore = pStringacampi.Substring(0, 1);
			// Any other selector leaves the row's check state as inserted.
			if (selettore == "C")
				riga.Checked = false;
			else if (selettore == "R")
				riga.Checked = true;
			// The other fields become subitems with trailing whitespace trimmed. Field i reads its
			// entry at offset i × 11, so field 2 uses characters 22 to 25 of CampoDiOffset.
			for (int i = 1; i < ((SispacLayout)_layout).Numcampi; i++)
			{
				inizio = int.Parse(layout.CampoDiOffset.Substring(i * 11, 2)) - 1;
				lunghezza = int.Parse(layout.CampoDiOffset.Substring(i * 11 + 2, 2));
				riga.SubItems.Add(pStringacampi.Substring(inizio, lunghezza).TrimEnd((char[])null));
			}
			// The row keeps the host's row code so that later commands can refer back to it.
			riga.Tag = pCodiceRiga;

			// While records are still expected the host is asked for more, and a one-shot read
			// goes on as its continuation.
			_record2Read--;
			// Example: with a fresh budget of 99999, the first record leaves 99998 and asks for
			// more; the record that brings it to 0 stops the reading.
			if (_record2Read > 0)
			{
				Status = statusEnum.giveMeMore;
				// One-shot keys become looping reads: refresh, GoTo confirm and start-read go
				// downward one record at a time, first goes downward with _action 0, and last goes
				// upward with _action 1. Other functions are left as they are.
				switch (_inputBarcHelpManager.FunSelected)
				{
					case InputBarcHelpManager.KEY_AGGIORNA_LISTA:
					case InputBarcHelpManager.KEY_GOTO_CONFIRM:
						_numRecord = 1;
						_action = 0;
						_inputBarcHelpManager.FunSelected = InputBarcHelpManager.READ_NEXT_RECORD_DOWN_LOOP;
						break;
					case InputBarcHelpManager.KEY_START_READ:
						_numRecord = 1;
						_inputBarcHelpManager.FunSelected = InputBarcHelpManager.READ_NEXT_RECORD_DOWN_LOOP;
						break;
					case InputBarcHelpManager.KEY_FIRST:
						_action = 0;
						_inputBarcHelpManager.FunSelected = InputBarcHelpManager.READ_NEXT_RECORD_DOWN_LOOP;
						break;
					case InputBarcHelpManager.KEY_LAST:
						_action = 1;
						_inputBarcHelpManager.FunSelected = InputBarcHelpManager.READ_NEXT_RECORD_UP_LOOP;
						break;
				}
			}
			else
				Status = statusEnum.stopped;

			// A stop request overrides Status even when more records were expected. The flag is
			// cleared, so the message is shown once.
			if (_stopListLoading)
			{
				_stopListLoading = false;
				Status = statusEnum.stopped;
				ShowPanelMessage("Interrotto");
			}
		}

		/// <summary>
		/// The panel spans the client width at pTop. OK and Cancel are centred vertically and
		/// right-aligned, with Cancel at the right edge. Example: panel 400 and buttons 75 wide put
		/// Cancel at 325 and OK at 250.
		/// </summary>
		protected override void PanCommandDraw(int pTop)
		{
			_inputBarcHelpManager.PanCommand.Left = 0;
			_inputBarcHelpManager.PanCommand.Top = pTop;
			_inputBarcHelpManager.PanCommand.Width = _mainForm.ClientSize.Width;

			_inputBarcHelpManager.BtnOk.Top = ( _inputBarcHelpManager.PanCommand.ClientSize.Height - _inputBarcHelpManager.BtnOk.Height)/2;
			_inputBarcHelpManager.BtnCancel.Top = _inputBarcHelpManager.BtnOk.Top;

			_inputBarcHelpManager.BtnCancel.Left = _inputBarcHelpManager.PanCommand.Width - _inputBarcHelpManager.BtnCancel.Width;
			_inputBarcHelpManager.BtnOk.Left = _inputBarcHelpManager.BtnCancel.Left - _inputBarcHelpManager.BtnOk.Width;
		}
		/// <summary>
		/// Applies the requested focus once, then resets it to notSet. "first" focuses row 0
		/// without checking the row count, while "last" needs at least one row.
		/// </summary>
		protected override void SetOnAcceptItemFocus()
		{
			if (_onAcceptItemFocus == FocusItem.first) 
			{
				_inputBarcHelpManager.SetItemFocus(0);
			}
			else if (_onAcceptItemFocus == FocusItem.last) 
			{
				if ( _inputBarcHelpManager.LvListView.Items.Count>0)
					_inputBarcHelpManager.SetItemFocus(_inputBarcHelpManager.LvListView.Items.Count-1);
			} 
			_onAcceptItemFocus = FocusItem.notSet;
		}
		#endregion
		#region IFormDialog
		#region InputFocus
		/// <summary>
		/// Intentionally empty: this render takes no focus action of its own.
		/// </summary>
		public override void InputFocus()
		{
		}
		#endregion //InputFocus
		#endregion //IFormDialog
	}
}
