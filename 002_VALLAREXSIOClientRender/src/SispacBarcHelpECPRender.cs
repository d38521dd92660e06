/*
 * Shows a barcode help list in a separate window: a toolbar, a details list view, a command panel
 * with OK and Cancel, and a status bar, stacked top to bottom. Initialize must run first, since it
 * creates the input manager that owns the list view, panel and buttons. Show then rebuilds the
 * form, sizes it and adds one column per layout field. The caller fills rows through
 * AggiungiCampi, each from a fixed-position record string, and Accept loops on the manager's input
 * until OK with a selection or Cancel is chosen. Resizing the form re-stacks the controls, and
 * Close discards the form and clears the initialized flag.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using VALLAREX.SIO;
using VALLAREX.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Input;

namespace VALLAREX.SIO.Client.Render
{
    public class SispacBarcHelpEcpRender : SispacBarcHelpRender
	{		
		#region Members

		protected const int MAX_DISPLAYED_RECORD = 99999;
		/// <summary>
		/// Character offsets and lengths of the fields inside a record string read by
		/// AggiungiCampi. Each field is followed by a two-character gap, so the operator field ends
		/// at index 77 and a record must be at least 78 characters long.
		/// </summary>
		protected const int CODICE_START = 0;
		protected const int CODICE_LEN = 8;
		protected const int NOME_START = 10;
		protected const int NOME_LEN = 35;
		protected const int DATA_START = 47;
		protected const int DATA_LEN = 10;
		protected const int ORA_START = 59;
		protected const int ORA_LEN = 8;
		protected const int OPERATORE_START = 69;
		protected const int OPERATORE_LEN = 9;

		/// <summary>
		/// Created by InitializeInputBarcHelpManager from Initialize. It owns the list view,
		/// command panel and buttons, and its FunSelected value drives the Accept loop. Every
		/// member that touches it fails with a null reference until Initialize has run.
		/// </summary>
		protected InputBarcHelpEcpManager _inputBarcHelpEcpManager;

		#endregion
		#region Properties

		/// <summary>
		/// Forwards the key held by the input manager, so it is available only after Initialize.
		/// </summary>
		public byte[] SelectedItemKey
		{
            get{return _inputBarcHelpEcpManager.SelectedItemKey;}
		}

		#endregion
		#region Costructors

		public SispacBarcHelpEcpRender()
		{
	
		}

		/// <summary>
		/// The layout must be a BarcHelpEcpLayout, or the cast throws. The button colors take the
		/// label highlight colors with fore and back swapped.
		/// </summary>
		public SispacBarcHelpEcpRender(ILayout pLayout)
		{
            _layout = (BarcHelpEcpLayout)pLayout;
			_actualModality = 0;

			CalculateBackColor();

			_labelForeColor = SIOParameter.SIOLabelNormalForeColor;
			_buttonForeColor = SIOParameter.SIOLabelHighlightBackColor;
			_buttonBackColor = SIOParameter.SIOLabelHighlightForeColor;

		}
		#endregion
		#region Overrided Methods

		/// <summary>
		/// Must run before Show, Accept or SelectedItemKey. It creates the input manager first,
		/// then the toolbar and a two-panel status bar. MainFormInitialize places these on each new
		/// form, so they are kept across Show calls while the form itself is rebuilt.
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

			_stbElenco = new StateBar();
			_stbElenco.Style = SIOParameter.SIORenderingStyle;			
			_stbElenco.Dock = System.Windows.Forms.DockStyle.None;
			_stbElenco.Height = 22;
			StateBarPanel sbpriga1 = new StateBarPanel();
			StateBarPanel sbpriga2 = new StateBarPanel();
			_stbElenco.Panels.Add(sbpriga1);
			_stbElenco.Panels.Add(sbpriga2);

			_record2Read = _maxDisplayedRecords;

			_initialized = true;
		}


		/// <summary>
		/// Rebuilds the form on every call, adds the columns and shows it with the main form's
		/// owner. It then resets the insertion point, so new rows start again at index 0.
		/// </summary>
		public override void Show(ILayout pLayout)
		{
            if (pLayout == null)
                return;

			MainFormInitialize(pLayout);

			AggiungiColonne();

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
			_record2Read    = _maxDisplayedRecords;

            _inputBarcHelpEcpManager.FunSelected = 9;
			_mainForm.MaximizeBox = false;

            // Processes pending window messages, so the new form is painted before control returns
            // to the caller.
            System.Windows.Forms.Application.DoEvents();
        }


		protected override void MainFormInitialize(ILayout pLayout)
		{
			// A 1x16 image list on the list view gives rows a 16-pixel height without showing any
			// icon.
			ImageList il = new ImageList();
			il.ImageSize = new Size(1, 16);
            _inputBarcHelpEcpManager.LvListView.SmallImageList = il;


			// Any earlier form is closed before a new one replaces it, so only one help window
			// exists per render.
			if (_mainForm != null)
				_mainForm.Close();

			int x = SIOParameter.SispacHelpStartX;
			int y = SIOParameter.SispacHelpStartY;

			int button_height = 31; //button.Height
			int mainFormX = 5; //main titlebar height + borders + client margin (2 ,1 ,2)

			int height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
			int width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
						
			// When tied to a terminal form, the window starts at the screen cell one past the
			// start row and column and takes that form's width and height. Otherwise it uses the
			// configured start point and the primary screen's working area.
			if (_sispacCoordinateManager != null && _sispacForm != null)
			{
				x = _sispacForm.Left + (_sispacCoordinateManager.RcLeft(_startCol + 1));
				y = _sispacForm.Top + (_sispacCoordinateManager.RcTop(_startRow + 1));
				height = _sispacForm.Height;
                width = _sispacForm.Width;
			}
			
			// Preferred height is a 280-pixel list area plus toolbar, status bar, one button row
			// and the frame allowance, raised to the configured minimum. With 22-pixel bars and a
			// 200 minimum: 280 + 22 + 22 + 31 + 5 = 360.
			int mainFormHeight = 280 + SIOParameter.Telecontrol2000ToolbarHeight + SIOParameter.Telecontrol2000StatebarHeight + button_height + mainFormX;
            mainFormHeight = Math.Max(mainFormHeight, SIOParameter.Telecontrol2000MinimunHeight);

			// The height chosen above is only ever lowered to this value, never raised.
			if (height > mainFormHeight)
				height = mainFormHeight;

			_mainForm = new Form();
			_mainForm.Top             = y;
            _mainForm.Left            = x;
			_mainForm.Height          = height;
            _mainForm.Width           = width;
			// CenterScreen makes Windows Forms center the form when it is first shown, so Top and
			// Left above do not decide its first position.
			_mainForm.StartPosition   = FormStartPosition.CenterScreen;
			_mainForm.BackColor       = _backColor;
			_mainForm.ForeColor       = _textForeColor;
            _inputBarcHelpEcpManager.LvListView.Clear();
            // Closing and key-up events go to the input manager, and resizing re-runs the layout
            // through Resize.
            _mainForm.Closing += new System.ComponentModel.CancelEventHandler(_inputBarcHelpEcpManager.SispacBarcHelpRender_Closing);
			_mainForm.Resize += new EventHandler(Resize);
            _stbElenco.KeyUp += new KeyEventHandler(_inputBarcHelpEcpManager.BtnKeyDown);
            _tlbElenco.KeyUp += new KeyEventHandler(_inputBarcHelpEcpManager.BtnKeyDown);
			_mainForm.Controls.Add(_tlbElenco);
            _mainForm.Controls.Add(_inputBarcHelpEcpManager.PanCommand);
			_mainForm.Controls.Add(_stbElenco);
            _mainForm.Controls.Add(_inputBarcHelpEcpManager.LvListView);

			_mainForm.FormBorderStyle = FormBorderStyle.FixedSingle;
			_mainForm.MaximizeBox = true;
			_mainForm.MinimizeBox = true;

			// An empty TitoloHelp gives the default caption.
			string titoloHelp = ((BarcHelpEcpLayout)pLayout).TitoloHelp;

			if (titoloHelp.Equals(string.Empty))
                _mainForm.Text = "Barchelp";
			else
                _mainForm.Text = ((BarcHelpEcpLayout)pLayout).TitoloHelp;

			// The first matching condition, checked in this order, picks the embedded icon under
			// _bitmapNS. The product check ignores case.
			if (SIOParameter.ClientProduct.ToLower().StartsWith("quatevio"))
                _mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType(), _bitmapNS + "quatevio.ico");
			else if (SIOParameter.Framework.Equals("8894"))
				_mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType(), _bitmapNS + "suite.ico");
			else if (SIOParameter.JaldarelIcon())
                _mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType(), _bitmapNS + "bpoint.ico");
			else if (SIOParameter.Framework.Equals("8884") || SIOParameter.Framework.Equals("8885"))
				_mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType(), _bitmapNS + "bpoint.ico");
			else
                _mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType(), _bitmapNS + "jaldarel.ico");

            
		}


		/// <summary>
		/// Lays out the controls, then adds one column per layout field at 8 pixels per character
		/// of field length, and widens the form to the frame width plus all columns. For fields of
		/// length 8 and 35 and a 16-pixel frame, the form becomes 16 + 64 + 280 = 360 pixels wide.
		/// Clearing the list view first drops any previous columns and rows.
		/// </summary>
		public override void AggiungiColonne()
		{
			DimensionaControlli();

			int size;
			int bordo = _mainForm.Width - _mainForm.ClientSize.Width;
            
            _inputBarcHelpEcpManager.LvListView.Clear();
            _inputBarcHelpEcpManager.LvListView.View = View.Details;
            _inputBarcHelpEcpManager.LvListView.AutoArrange = true;
            _inputBarcHelpEcpManager.LvListView.Scrollable  = true;
            _inputBarcHelpEcpManager.LvListView.MultiSelect = true;
            _inputBarcHelpEcpManager.LvListView.Enabled = true;

            for (int i = 0; i < ((BarcHelpEcpLayout)_layout).Numcampi; i++)
			{
				size = ((SispacField)((BarcHelpEcpLayout)_layout).Fields[i]).Len * 8;
				bordo = bordo + size;
				ColumnHeader num = new ColumnHeader();
				num.Text = ((SispacField)((BarcHelpEcpLayout)_layout).Fields[i]).Nome; 
				num.Width = size;
                _inputBarcHelpEcpManager.LvListView.Columns.Add(num);             
			}
            
            _inputBarcHelpEcpManager.LvListView.Refresh();
			_mainForm.Width = bordo; 
		}


		/// <summary>
		/// Splits a fixed-position record into five columns and inserts the row at _insertionPoint,
		/// which then advances, so rows keep their arrival order. The gaps between fields are
		/// dropped, and a string shorter than 78 characters makes Substring throw. The row key is
		/// kept in Tag.
		/// </summary>
		public override void AggiungiCampi(String pStringacampi, byte[] pCodiceRiga)
		{
            string codice        = pStringacampi.Substring(0, CODICE_LEN);
            string nome          = pStringacampi.Substring(NOME_START, NOME_LEN);
            string data          = pStringacampi.Substring(DATA_START, DATA_LEN);
            string ora			 = pStringacampi.Substring(ORA_START, ORA_LEN);
            string operatore	 = pStringacampi.Substring(OPERATORE_START, OPERATORE_LEN);

            ListViewItem item = _inputBarcHelpEcpManager.LvListView.Items.Insert(_insertionPoint++, codice);
            item.SubItems.Add(nome);
            item.SubItems.Add(data);
            item.SubItems.Add(ora);
            item.SubItems.Add(operatore);
            item.Tag = pCodiceRiga;
        }

		/// <summary>
		/// Stacks the controls in the client area: toolbar at the top, list view below it, then the
		/// command panel, with the status bar on the bottom edge. With a 300-pixel client height,
		/// 22-pixel bars and a 40-pixel panel, the list view is 300 - 22 - 22 - 40 = 216 high, the
		/// panel starts at 238 and the status bar at 278.
		/// </summary>
		protected override void DimensionaControlli()
		{
			int top		= 0;
			int main_h	= 0;
			
			main_h = _mainForm.ClientRectangle.Height; 

            int bordo = 0;

			_tlbElenco.Top = top;
			_tlbElenco.Left = 0;
			_tlbElenco.Width = _mainForm.ClientSize.Width;
			top = top + _tlbElenco.Height;

            _inputBarcHelpEcpManager.LvListView.Left = bordo ;
            _inputBarcHelpEcpManager.LvListView.Top  = top;
            _inputBarcHelpEcpManager.LvListView.Width = _mainForm.ClientSize.Width;
            _inputBarcHelpEcpManager.LvListView.Height = main_h - top - _stbElenco.Height - _inputBarcHelpEcpManager.PanCommand.Height;
			
			_stbElenco.Left = 0;
			_stbElenco.Top	= main_h - _stbElenco.Height;
			_stbElenco.Width = _mainForm.ClientSize.Width;
            PanCommandDraw(main_h - _inputBarcHelpEcpManager.PanCommand.Height - _stbElenco.Height );
        }

        /// <summary>
        /// Places the panel at pTop across the full width and centers both buttons vertically in
        /// it. Cancel is right-aligned, with OK directly to its left.
        /// </summary>
        protected override void PanCommandDraw(int pTop)
        {
            _inputBarcHelpEcpManager.PanCommand.Left = 0;
            _inputBarcHelpEcpManager.PanCommand.Top = pTop;
            _inputBarcHelpEcpManager.PanCommand.Width = _mainForm.ClientSize.Width;

            _inputBarcHelpEcpManager.BtnOk.Top = ( _inputBarcHelpEcpManager.PanCommand.ClientSize.Height - _inputBarcHelpEcpManager.BtnOk.Height) / 2;
            _inputBarcHelpEcpManager.BtnCancel.Top = _inputBarcHelpEcpManager.BtnOk.Top;
            _inputBarcHelpEcpManager.BtnCancel.Left = _inputBarcHelpEcpManager.PanCommand.Width - _inputBarcHelpEcpManager.BtnCancel.Width;
            _inputBarcHelpEcpManager.BtnOk.Left = _inputBarcHelpEcpManager.BtnCancel.Left - _inputBarcHelpEcpManager.BtnOk.Width;
        }
        /// <summary>
        /// This window draws no screen image and keeps no invalidate area, video stream or field
        /// output, so these overrides return null or empty values or do nothing.
        /// </summary>
        public override WinImage GetWinImage()
		{
			return null;
		}

		public override Rectangle GetInvalidateArea()
		{
	 		return new Rectangle(0, 0, 0, 0);
		}

		public override void SetInvalidateArea(Rectangle pInvalidateArea)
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

		public override Stream ReadVideo()
		{
			return null;
		}

		public override void WriteVideo(Stream pVideo)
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

		public override int GetStartRow()
		{
			return _startRow;
		}

		public override int GetStartCol()
		{
			return _startCol;
		}


		/// <summary>
		/// Discards the form and clears _initialized. The input manager is kept, and a second Close
		/// before a new Show throws because _mainForm is null.
		/// </summary>
		public override void Close(ILayout pLayout)
		{
            _mainForm.Close();
			_mainForm = null;
			_initialized = false;
		}

		/// <summary>
		/// Applies the requested focus once, then resets the request to notSet. The last-item case
		/// checks for rows; the first-item case passes index 0 even when the list is empty.
		/// </summary>
		protected override void SetOnAcceptItemFocus()
		{
            if (_onAcceptItemFocus == FocusItem.first)
                _inputBarcHelpEcpManager.SetItemFocus(0);
            else if (_onAcceptItemFocus == FocusItem.last)
            {
                if (_inputBarcHelpEcpManager.LvListView.Items.Count> 0)
                    _inputBarcHelpEcpManager.SetItemFocus(_inputBarcHelpEcpManager.LvListView.Items.Count - 1);
            }
            _onAcceptItemFocus = FocusItem.notSet;
		}

		/// <summary>
		/// Focuses the first row and shows the pending end-call message on the main render's
		/// message line, unless it starts with the "&lt;&lt;#@#" prefix. It then loops on the input
		/// manager until FunSelected is nonzero and returns the chosen function through
		/// pSIOKeyCode.
		/// </summary>
		public override void Accept(SispacLayout pLayout, SispacField pInputField,
			ref string pInputValue, ref int pSIOKeyCode, byte[] pGroupField)
		{
			string queryResult;
            
            _onAcceptItemFocus = FocusItem.first;
            SetOnAcceptItemFocus();
            
            string msg = Utils.BAToString(SIOEndCall.Messaggio);
            if (msg != null && !msg.StartsWith("<<#@#"))
            {
                _sispacMainRender.DisplayLinea24Msg(msg);
            }

            do
            {
                queryResult = null;
                _inputBarcHelpEcpManager.StartInput(ref queryResult, false, false);

                switch (_inputBarcHelpEcpManager.FunSelected)
                {
                    // OK is accepted only with at least one selected row. Otherwise a message is
                    // shown and FunSelected goes back to 0, so the loop asks again.
                    case 1:
                        Action = 5;
                        if (_inputBarcHelpEcpManager.LvListView.SelectedItems.Count > 0)
                        {
                            _keyPressed = "0271";
                            _action = 5;
                        }
                        else
                        {
                            ShowMessage("Nessun valore selezionato");
                            _inputBarcHelpEcpManager.FunSelected = 0;
                        }
                        break;
                    // Cancel() sets FunSelected to 2, which ends the loop. Any other nonzero value
                    // also ends the loop, with no action set.
                    case 2:
                        Action = 6;
                        _keyPressed = "0287";
                        Cancel();
                        break;
                }
            } while (_inputBarcHelpEcpManager.FunSelected == 0);

			pSIOKeyCode = _inputBarcHelpEcpManager.FunSelected;
		}

        /// <summary>
        /// Replaces the input manager with a new one each time, so the previous manager's controls
        /// and selection are not carried over.
        /// </summary>
        public override void InitializeInputBarcHelpManager()
        {
            _inputBarcHelpEcpManager = new InputBarcHelpEcpManager();
            _inputBarcHelpEcpManager.Initialize();
        }

        protected void Cancel()
        {
            _inputBarcHelpEcpManager.FunSelected = 2;
        }

        protected override void DefineToolbar()
		{
		}

		protected override void ItemsEnabling()
		{
			
		}

		/// <summary>
		/// Wired to the form's Resize event, it re-stacks the controls to the new client size.
		/// Column widths are not recomputed.
		/// </summary>
		protected override void Resize(object sender, EventArgs e)
		{
			DimensionaControlli();
		}

        #endregion

        protected override void CreateToolbar() { }

        public override void InputFocus()
        {
          
        }
	}
}
