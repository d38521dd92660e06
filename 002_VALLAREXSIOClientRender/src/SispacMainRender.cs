/*
 * Runs the main 80x24 character-screen window: it builds the form, menus, toolbar and status bar,
 * maps the shared WinImage character grid to pixels through a CoordinateManager, and repaints only
 * the invalidated part of that grid. Field input flows through Accept, which places the
 * InputMainManager text box over a field, runs its input loop and writes the value back into
 * WinImage with PrintField; LimboAccept does the same for the limbo control. Show draws the stored
 * invalidate area, so callers set it first with SetInvalidateArea; the three-integer overload also
 * hides overlapping XML windows and calls Show itself. Much of the state lives in static
 * SIOParameter settings and static SispacRender fields shared with other renders, and many menu
 * handlers save it through SIOParameter.Store.
 */
namespace VALLAREX.SIO.Client.Render {
	using System;
	using System.IO;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using VALLAREX.Windows.Forms;
	using VALLAREX.Windows.Common;
	using System.Reflection;
	using System.Collections;
	using System.Threading;
	using System.Diagnostics;
	using VALLAREX.Windows.Win32;
	using VALLAREX.Configuration;
	using VALLAREX.SIO.Client.Libraries.Log;
	using VALLAREX.SIO.Client.Layout;
	using VALLAREX.SIO.Client.Input;
	using System.Runtime.InteropServices;
	using VALLAREX.SIO.Client.Libraries.Utilities;
	using VALLAREX.SIO.Client.Libraries.Windows.Forms;

	/// <summary>
	/// Main render of the character screen. It owns the window and its bars, and it is also the
	/// render that Accept and LimboAccept use to collect keyboard input.
	/// </summary>
	public class SispacMainRender : SispacRender {

		/// <summary>
		/// Pixel inset between a grid cell and the input text box placed over it. It is static and
		/// the constructor lowers it to 1 when ChromeLike is set, so the value is shared by every
		/// instance.
		/// </summary>
		protected static int INPUT_OBJECT_PIXEL_CORRECTION = 2;
	
		//indici dellla status bar principale
		private const int PANEL_MAIN_INDEX			= 0;
		/// <summary>
		/// Positions follow the order in which SIOMainFormInitialize adds the panels: main 0,
		/// date-time 1, currency 2, operation 3. An optional system panel becomes index 4 only when
		/// NomeSistema is set.
		/// </summary>
		private const int PANEL_DATETIME_INDEX		= 1;
		private const int PANEL_VALUTA_INDEX		= 2;
		private const int PANEL_OPERATION_INDEX		= 3;

		public delegate void AddTextBoxDelegate(TextBox pTextBox);

		/// <summary>
		/// Win32 SendMessage. ScrollControl uses it to send WM_VSCROLL line steps to a panel's
		/// window handle.
		/// </summary>
		[DllImport("User32.dll", CharSet = CharSet.Auto)] private static extern Int32 SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

		//Variabili xml scrolling
		const int WM_VSCROLL = 0x115;
		/// <summary>
		/// Standard WM_VSCROLL request codes for scrolling one line up or down.
		/// </summary>
		const int SB_LINEUP = 0;
		const int SB_LINEDOWN = 1;

		/// <summary>
		/// Lower-case job names that UpdateMainStateBar compares against SIOEndCall.Lavoro after
		/// Trim and ToLower. The _LIGHT short forms are accepted only in SoldeBexLight mode.
		/// </summary>
		protected const string SELEZIONE = "selezione";
		protected const string CARICAMENTO = "caricamento";
		protected const string VARIAZIONE = "variazione";
		protected const string SELEZIONE_LIGHT = "sel";
		protected const string CARICAMENTO_LIGHT = "car";
		protected const string VARIAZIONE_LIGHT = "var";
		/// <summary>
		/// Prefix of the studio status text in panel 0. DisplayLinea24Msg keeps the panel 0 text
		/// only when it starts with this prefix.
		/// </summary>
		protected const string MAIN_FORM_STATUS = "Studio: ";
		/// <summary>
		/// Width in character columns of the situation panel that LimboAccept and Resize place from
		/// column 41.
		/// </summary>
		public const int SITUAZIONE_PANEL_WIDTH =40;

		/// <summary>
		/// When true, Refresh and the plain-field path of Accept repaint the whole grid once and
		/// then clear the flag.
		/// </summary>
		protected bool _xmlHidden;
		/// <summary>
		/// Favourites panel created by toolbar action -10. While it is visible, WinPaint does not
		/// give focus to the main input box.
		/// </summary>
		protected SIOPreferiti _pref;
		/// <summary>
		/// Splitter shown next to the favourites panel. It is created once and reused each time the
		/// panel is opened.
		/// </summary>
		protected Splitter _splitter;
		public StateBar _mainStateBar;
		private MenuBar _mainMenuBar;
		private ToolsBar _mainToolBar;
		/// <summary>
		/// Stack of open popup forms managed by the PopupForm setter. The last element is the
		/// current popup.
		/// </summary>
		protected ArrayList _popupList = new ArrayList();
		protected Form _popupForm;
		protected int _fieldIndex;
		/// <summary>
		/// Result of the last font dialog. The Apply and OK handlers reopen the dialog on an
		/// invalid font family only when this value is OK.
		/// </summary>
		private DialogResult _fontDialogResult;
		/// <summary>
		/// Namespace prefix of the embedded bitmaps and icons loaded through ResourceManager.
		/// </summary>
		private string _bitmapNS = "VALLAREX.SIO.Client.Render.Images.";
		protected Hashtable _parsedLayouts = new Hashtable();
		/// <summary>
		/// Field of the most recent Accept call, set as its last step.
		/// </summary>
		protected SispacField _lastInputField;
		/// <summary>
		/// Layout id and field name of the last accpocor field. When Accept is called again with
		/// the same pair, it continues the scroll session instead of starting a new one.
		/// </summary>
		protected string _currAccpocorFormat = "";
		protected string _currAccpocorField = "";
		/// <summary>
		/// Name of the field picked at the end of the last accpocor session that set _initAccpocor.
		/// It is emptied when nothing was picked.
		/// </summary>
		protected string _currAccpocorSelection = "";
		/// <summary>
		/// Set during an accpocor Accept when a session starts or a selection is made. Accept
		/// clears it before returning.
		/// </summary>
		protected bool _initAccpocor;
		/// <summary>
		/// Group-field bytes cached per accpocor field, keyed by layout id followed by field name.
		/// The first bytes seen for a key are kept and reused later.
		/// </summary>
		protected Hashtable _accpocorMessages = new Hashtable();
		/// <summary>
		/// Group-field bytes of the current accpocor session, passed to every Accept.ScrollAccept
		/// call.
		/// </summary>
		protected byte[] _accpocorMessage;
		/// <summary>
		/// Status-bar icons loaded once in the constructor so that UpdateMainStateBar can swap them
		/// without reloading bitmaps.
		/// </summary>
		protected Icon _icnSel;
		protected Icon _icnCar;
		protected Icon _icnVar;
		protected Icon _icnEur;
		/// <summary>
		/// Last XML render fetched from RenderFactory. Several methods refresh it before emptying
		/// its keyboard buffer.
		/// </summary>
		protected IRender _xmlRender;

		#region Menu Bar Items
		/// <summary>
		/// Menu entries are built and wired in SIOMainFormInitialize. WinPaint and
		/// SispacMainRender_LocationChanged later change whether the window-size entries are
		/// enabled.
		/// </summary>
		private MenuBarItem _menuItemVisualizza;
		private MenuBarItem _menuItemConfig;
		private MenuBarItem _menuItemDebug;
		private MenuBarItem _menuItemFinestra;
		private MenuBarItem _menuItemUtilita;
		private MenuBarItem _menuItemAiuto;
		private MenuBarItem _menuItemToolbar;
		private MenuBarItem _menuItemStatebar;
		private MenuBarItem _menuItemFont;
		private MenuBarItem _menuItemGridFont;
		private MenuBarItem _menuItemFunzGen;
		private MenuBarItem _menuItemVALLAREXConsole;
		private MenuBarItem _menuItemVALLAREXDupl;
		private MenuBarItem _menuColori;
		private MenuBarItem _menuLoghi;
		private MenuBarItem _menuItemLogoStudio;
		private MenuBarItem _menuItemLogoSfondo;
		private MenuBarItem _menuItemLogoReset;
		private MenuBarItem _menuItemBordo;
		private MenuBarItem _menuItemInvalidateAreaDrawing;
		private MenuBarItem _menuItemGrid;
		private MenuBarItem _menuItemMemVideo;
		private MenuBarItem _menuItemSep2;
		private MenuBarItem _menuItemSIOLabelCorrection;
		private MenuBarItem _menuItemFontCorrection;
		private MenuBarItem _menuItemSep3;
		private MenuBarItem _menuItemDump;
		private MenuBarItem _menuItemLog;
		private MenuBarItem _menuItemLock;
		private MenuBarItem _menuItemRiduci;
		private MenuBarItem _menuItemIngrandisci;
		private MenuBarItem _menuItemInformazioni;
		private bool _menuXmlEnabled;
		#endregion

		//Situazioni a video
		private ArrayList _situazione;
		/// <summary>
		/// Panel listing the lines of _situazione during LimboAccept. It is created once, cleared
		/// on reuse, and sized again in Resize while it is visible.
		/// </summary>
		private Panel _situazionePanel;

		//Gestione invalidate
		private ArrayList _toInvalidate = new ArrayList();
		/// <summary>
		/// Band of whole rows that Refresh reuses while it groups changed rows before each
		/// WinPaint.
		/// </summary>
		private Rectangle _invalidate = new Rectangle();

		//Situazione limbo
		private string _infoPosizioneLimbo = String.Empty;

		//Caricamento/variazione Modalità operativa
		protected bool _acceptLinea24;

		#region Properties
		public bool XmlHidden {
			get {
				return _xmlHidden;
			}
			set {
				_xmlHidden = value;
			}
		}

		public ToolsBar MainToolBar {
			get {
				return _mainToolBar;
			}
		}

		/// <summary>
		/// Works as a stack. Setting a form disables the main input object and pushes the form
		/// unless it is already listed. Setting null pops the top entry, makes the new top current
		/// and enables the input object again.
		/// </summary>
		public Form PopupForm{
			get{
				return _popupForm;
			}
			set {
				_popupForm = value;
				// Null means the current popup has closed.
				if (value == null) {
					if(this._popupList.Count > 0) {
						this._popupList.RemoveAt(this._popupList.Count-1);
						try {
							// After a pop leaves the list empty, the index -1 throws, and the
							// catch leaves no current popup.
							this._popupForm = (Form)this._popupList[this._popupList.Count-1];
						}
						catch {
							this._popupForm = null;
						}
					}
					this._objInputMainManager.InputObject.Enabled = true;
				}
				else {
					// Even a form that is already in the list disables input. Such a form is not
					// pushed again, so each form appears at most once.
					this._objInputMainManager.InputObject.Enabled = false;
					if(this._popupList.Contains(value)) {
						return;
					}
					this._popupList.Add(value);
				}
			}
		}

		/// <summary>
		/// Lines shown in the situation panel by LimboAccept; null means no panel is shown.
		/// </summary>
		public ArrayList Situazione
		{
			set
			{
				this._situazione = value;
			}
		}

		/// <summary>
		/// Tag that LimboAccept searches for to pick the item selected first; null or empty selects
		/// item 0, sub-item 1.
		/// </summary>
		public string InfoPosizioneLimbo
		{
			set
			{
				this._infoPosizioneLimbo = value;
			}
		}

		/// <summary>
		/// Lets the line-24 message handling run in Accept even in SoldeBexLight mode.
		/// </summary>
		public bool AcceptLinea24
		{
			set
			{
				this._acceptLinea24 = value;
			}
		}

		public CoordinateManager ObjCoordinateManager {
			get {
				return this._objCoordinateManager;
			}
		}

		#endregion

		/// <summary>
		/// Builds the 80x24 grid, the host control and the input managers, then the form contents.
		/// The order matters: SIOMainFormInitialize adds the input managers' controls, so the
		/// managers must exist first.
		/// </summary>
		public SispacMainRender(ILayout pLayout, ISIOControl pTargetRendering) {
			// This changes a static field, so the last instance built decides the value used by
			// every instance.
			if(SIOParameter.ChromeLike) {
				INPUT_OBJECT_PIXEL_CORRECTION = 1;
			}
			// Visual styles are enabled for every framework value except "8884".
			if(SIOParameter.Framework!="8884") {
				Application.EnableVisualStyles();
			}
			// For framework "8886", a KillerHandler is installed through ExceptionDispatcher.
			if(SIOParameter.Framework.Equals("8886")) {
				VALLAREX.ExceptionHandlers.ExceptionDispatcher.Install(new VALLAREX.ExceptionHandlers.KillerHandler());
			}
			// A caller-supplied control makes the render draw into that control instead of a
			// window of its own.
			if(pTargetRendering!=null) {
				SIOParameter.ActualRenderingType = SIOParameter.RenderingType.ExternalControl;
			}

			// The main render draws the whole grid from its top-left corner, so its start offsets
			// stay 0.
			this._startCol = 0;
			this._startRow = 0;

			// The character grid is a static of SispacRender, so every render reads and writes
			// this same instance.
			SispacRender._winImage = new WinImage(80,24);
			// The first paint covers the whole grid. Columns 0-79 and rows 0-23 are the only range
			// that SetInvalidateArea accepts.
			this.SetInvalidateArea(new System.Drawing.Rectangle(0,0,80,24));

			// For MdiChild the window is an outer SIOForm holding an SIOPanel docked to fill it.
			// _mainForm points at the panel, which is why Start shows both.
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.MdiChild) {
				this._mainContainer = new SIOForm(0,0,800,1100);
				this._mainForm = new SIOPanel(SIOParameter.MainFormPosition.Y, SIOParameter.MainFormPosition.X, SIOParameter.MainFormSize.Height, SIOParameter.MainFormSize.Width);

				this._mainContainer.Controls.Add((Control)this._mainForm);
				((SIOPanel)this._mainForm).Dock = DockStyle.Fill;
			}
			// For Form the window itself is the drawing surface, placed from the saved position
			// and size.
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.Form) {
				this._mainForm = new SIOForm(SIOParameter.MainFormPosition.Y, SIOParameter.MainFormPosition.X, SIOParameter.MainFormSize.Height, SIOParameter.MainFormSize.Width);
			}

			// The main manager receives the grid so it can work on the same WinImage that is
			// painted.
			_objInputMainManager = new InputMainManager(SispacRender._winImage);
			_objInputLimboManager = new InputLimboManager();

			// Bitmaps are turned into icons through their HICON handles. UpdateMainStateBar reuses
			// these icons.
			this._icnSel = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType(), this._bitmapNS+"Sel.bmp", new Point(0,0)).GetHicon());
			this._icnCar = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType(), this._bitmapNS+"Car.bmp", new Point(0,0)).GetHicon());
			this._icnVar = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType(), this._bitmapNS+"Var.bmp", new Point(0,0)).GetHicon());
			this._icnEur = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType(), this._bitmapNS+"Euro.bmp", new Point(0,0)).GetHicon());

			// Builds the form contents and creates _objCoordinateManager, so this call must come
			// before the two static assignments below.
			this.SIOMainFormInitialize(pTargetRendering);
			// These statics expose the coordinate mapping and the drawing surface to the other
			// renders.
			SispacRender._sispacCoordinateManager=this._objCoordinateManager;
			SispacRender._sispacForm=this._mainForm;
		}

		public override WinImage GetWinImage() {
			return SispacRender._winImage;
		}

		/// <summary>
		/// This render keeps no video stream, so ReadVideo returns null and WriteVideo ignores its
		/// input.
		/// </summary>
		public override Stream ReadVideo() {
			return null;
		}

		public override void WriteVideo(Stream pVideo) {
		}
		
		/// <summary>
		/// Shows the surface that fits the rendering type. For Form, the window is shown only when
		/// ShowMainForm is set; MdiChild shows the container and then the panel.
		/// </summary>
		public override void Start() {
			//Aggiorna alla font attuale l'inputmanager
			this._objInputMainManager.InputFont = this.GetActualRenderingFont();
			//Rende visibile l'oggetto grafico
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.Form && SIOParameter.ShowMainForm) {
				this._mainForm.Show();
			}
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.ExternalControl) {
				this._mainForm.Show();
			}
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.MdiChild) {
				this._mainContainer.Show();
				this._mainForm.Show();
			}
			// With font correction on, a font that fails checkFontSize is replaced by
			// CorrectFont's result once the surface is visible.
			if(SIOParameter.EnableFontCorrection && !this.checkFontSize(this.GetActualRenderingFont())) {
				SIOParameter.ActualRenderingFont = CorrectFont(SIOParameter.ActualRenderingFont);
			}
		}
		
		/// <summary>
		/// Closes and disposes the window, then saves the settings that menus and resizing changed
		/// during the session.
		/// </summary>
		public override void End() {
			this._mainForm.Close();
			this._mainForm.Dispose();
			SIOParameter.Store();
		}

		/// <summary>
		/// The layout is not used. Passing -1, -1 to SetProcessWorkingSetSize asks Windows to trim
		/// the process working set.
		/// </summary>
		public override void Close(ILayout pLayout) {
			pLayout=null;
			Process ps=Process.GetCurrentProcess();
			VALLAREX.Configuration.Win32.Kernel32.SetProcessWorkingSetSize(ps.Handle,-1,-1);
		}

		/// <summary>
		/// Updates the status bar and hides XML panels lying under the layout about to be drawn. In
		/// SoldeBexLight mode it paints the invalidate area; otherwise it rewrites the header line
		/// when it differs from the screen.
		/// </summary>
		public override void Show(ILayout pLayout) {
			SispacLayout layoutToDraw = pLayout as SispacLayout;
			//Aggiornamento della status bar
			UpdateMainStateBar();

			// A null layout only updates the status bar and runs the header or paint step, which
			// is how other methods use Show(null) as a plain repaint.
			if(pLayout !=null) {
				//Procedura che fa sparire un eventuale Xml in overlap con il Layout in oggetto
				int startcol = layoutToDraw.Startcol;
				int startlin = layoutToDraw.Startlin;
				int numcol = layoutToDraw.Numcol;
				int numlin  = layoutToDraw.Numlin;

				// Repeated layouts take Numlin times Ripetizioni rows; for example, 3 lines
				// repeated 4 times cover 12 rows.
				if(layoutToDraw.Ripetizioni > 1) {
					numlin = numlin * layoutToDraw.Ripetizioni;
				}
				if (startlin +numlin==25){
					System.Console.WriteLine("");}
				// SetInvalidateArea throws when the layout reaches beyond 80 columns or 24 rows,
				// and that exception leaves Show.
				this.SetInvalidateArea(new Rectangle(startcol,startlin,numcol,numlin));

				// Grid rows are 1-based for RcTop, so row startlin is passed as startlin+1. The
				// result is the layout's area in pixels.
				int leftRC = this._objCoordinateManager.RcLeft(startcol);
				int topRC = this._objCoordinateManager.RcTop(startlin+1);
				int widthRC = this._objCoordinateManager.RcWidth(numcol);
				int heightRC =  this._objCoordinateManager.RcHeight(numlin);

				foreach(Control control in this._mainForm.Controls) {
					if(control is Panel) {
						int xPanel = control.Left;
						int yPanel = control.Top;
						int widthPanel = control.Width;
						int heightPanel = control.Height;

						// Any Panel control overlapped by the layout is hidden, and the XML
						// render's key buffer is emptied so that keys typed for the hidden panel
						// are dropped.
						if(control.Bounds.IntersectsWith(new Rectangle(leftRC,topRC,widthRC,heightRC))) {
							control.Visible = false;
							this._xmlRender = RenderFactory.GetXmlRender();
							if(this._xmlRender!=null) {
								((SispacXmlRender)this._xmlRender).EmptyKeyboardBuffer();
							}
						}
					}
				}

			}

			// Light mode paints straight from the stored invalidate area.
			if(SIOParameter.SoldeBexLight) {
				this.WinPaint(this.GetInvalidateArea());
			}

			if(!SIOParameter.SoldeBexLight) {
				// The header from SIOEndCall.Intestazione is compared with the text on row 2 from
				// column 1, and it is rewritten only when the two differ.
				string intestazione = Utils.BAToString(SIOEndCall.Intestazione);
				string gestitro = Utils.BAToString(SispacRender._winImage.GetCharsAt(2,1,intestazione.Length)).Trim();
				if(!intestazione.Equals(gestitro)) {
					//Utilizziamo dei blank finali per ripulire il resto dell'intestazione
					int numBlank = SIOEndCall.Intestazione.Length - intestazione.Length -1;
					string strBlank = String.Empty;
					if(numBlank>0) {
						strBlank = new String(' ',numBlank);
					}
					intestazione = intestazione + strBlank;
					// The header is written with attribute 8, and only that one row is invalidated
					// and painted.
					SispacRender._winImage.SetCharsAt(2,1,intestazione, 8);
					this.SetInvalidateArea(new Rectangle(1,2,intestazione.Length,1));
					this.WinPaint(this.GetInvalidateArea());
				}
			}
		}

		public override void Write(IField pField) {
		}

		#region Costruzione del MainForm
		/// <summary>
		/// Configures the host control, creates the coordinate mapping, input controls, menus,
		/// toolbar and status bar, and wires every event handler. The constructor calls it once.
		/// </summary>
		private void SIOMainFormInitialize(ISIOControl pTargetControl) {
			// A locked Form becomes a fixed dialog covering the primary screen's working area,
			// without a maximize box.
			if(this._mainForm is Form && SIOParameter.LockedWindow) {
				((Form)this._mainForm).FormBorderStyle = FormBorderStyle.FixedDialog;
				((Form)this._mainForm).Top = 0;
				((Form)this._mainForm).Left = 0;
				((Form)this._mainForm).Width = Screen.PrimaryScreen.WorkingArea.Width;
				((Form)this._mainForm).Height = Screen.PrimaryScreen.WorkingArea.Height;
				((Form)this._mainForm).MaximizeBox = false;
				System.Drawing.Font currfont = this.GetActualRenderingFont();

				int resWidth = Screen.PrimaryScreen.WorkingArea.Width;
				int resHeight = Screen.PrimaryScreen.WorkingArea.Height;
				float newRapp = (float)resWidth / resHeight;

				this._mainForm.Font = this.GetActualRenderingFont();
				SIOParameter.ActualRenderingFont = ((Form)this._mainForm).Font;
			}

			// A caller-supplied control replaces the surface built by the constructor. Everything
			// after this point configures that control.
			if(pTargetControl!=null) {
				_mainForm = pTargetControl;
			}

			// This Graphics object is kept for direct drawing in WinPaint and the toolbar
			// handlers. Resize creates it again because the surface size changes.
			this._formGraphics =_mainForm.CreateGraphics();

			// Maps the 80x24 character grid onto the surface's pixels; it is recomputed whenever
			// bars or the window size change.
			this._objCoordinateManager = new CoordinateManager(new Size(80,24), this._mainForm);

			// The input text box, check box, limbo box and four assistants are children of the
			// surface, so they can be positioned in its pixel coordinates.
			this._mainForm.Controls.Add(this._objInputMainManager.GetTextBoxObject());
			this._mainForm.Controls.Add(this._objInputMainManager.GetCheckBoxObject());
			this._mainForm.Controls.Add(this._objInputLimboManager.GetTextBoxObject());
			this._mainForm.Controls.Add(this._objInputMainManager.GetCalendarAssistantObject());
			this._mainForm.Controls.Add(this._objInputMainManager.GetFieldAssistantObject());
			this._mainForm.Controls.Add(this._objInputMainManager.GetRichAssistantObject());
			this._mainForm.Controls.Add(this._objInputMainManager.GetSelectionAssistantObject());

			// Paint and Resize keep the grid drawing and the coordinate mapping in step with the
			// window.
			this._mainForm.Paint += new PaintEventHandler(Paint);
			this._mainForm.Resize += new System.EventHandler(Resize);


			// Only a standalone Form loads its position and follows LocationChanged to store its
			// position.
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.Form) {
				this._mainForm.Load += new System.EventHandler(SispacMainRender_Load);
				if(SIOParameter.LockedWindow) {
					((Form)this._mainForm).Top = 0;
					((Form)this._mainForm).Left = 0;
				}
				else {
					this._mainForm.Top = SIOParameter.MainFormPosition.Y;
					this._mainForm.Left = SIOParameter.MainFormPosition.X;
				}

				this._mainForm.LocationChanged += new System.EventHandler(SispacMainRender_LocationChanged);
			}
			this._mainForm.MouseMove += new System.Windows.Forms.MouseEventHandler(SispacMainRender_MouseMove);
			this._mainForm.Activated += new System.EventHandler(SispacMainRender_Activated);
			this._mainForm.LostFocus += new System.EventHandler(SispacMainRender_LostFocus);
			// Only a Form receives the wheel handler, because the handler casts its sender to
			// Form.
			if(this._mainForm is Form) {
				((Form)this._mainForm).MouseWheel+= new System.Windows.Forms.MouseEventHandler(this.SispacMainRender_MouseWheel);
			}

			// A locked window starts centred; otherwise it starts at the saved position set above.
			if(SIOParameter.LockedWindow) {
				this._mainForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			}
			else {
				this._mainForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			}

			//Impostiamo l'icona della finestra in base al framework
			if(SIOParameter.Framework.Equals("8894")) {
				this._mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType() ,this._bitmapNS+"suite.ico");
			}
			else {
				if(SIOParameter.JaldarelIcon()) {
					this._mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType() ,this._bitmapNS+"bpoint.ico");	
				}
				else if(SIOParameter.Framework.Equals("8884") || SIOParameter.Framework.Equals("8885")) {
					this._mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType() ,this._bitmapNS+"bpoint.ico");
				}
				else {
					this._mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType() ,this._bitmapNS+"jaldarel.ico");
				}
			}

			// Stepped resizing settings apply unless the surface is a locked Form.
			this._mainForm.Font = this.GetActualRenderingFont();
			if(!(this._mainForm is Form) || !SIOParameter.LockedWindow) {
				this._mainForm.DiscreteResize = false;
				this._mainForm.ResizingStepNumber = 12;
				this._mainForm.MinFormSizeInScreenPercent = 30f;
			}

			// The four assistants take the same colour as the main surface. SetColors repeats this
			// step when the colours change.
			this._mainForm.BackColor = SIOParameter.SIOMainformBackColor;

			//Stile e colore degli assistenti
			((Assistant)this._objInputMainManager.GetCalendarAssistantObject()).Style = SIOParameter.SIORenderingStyle;
			((Assistant)this._objInputMainManager.GetFieldAssistantObject()).Style = SIOParameter.SIORenderingStyle;
			((Assistant)this._objInputMainManager.GetRichAssistantObject()).Style = SIOParameter.SIORenderingStyle;
			((Assistant)this._objInputMainManager.GetSelectionAssistantObject()).Style = SIOParameter.SIORenderingStyle;
			this._objInputMainManager.GetCalendarAssistantObject().BackColor = this._mainForm.BackColor;
			this._objInputMainManager.GetFieldAssistantObject().BackColor = this._mainForm.BackColor;
			this._objInputMainManager.GetRichAssistantObject().BackColor = this._mainForm.BackColor;
			this._objInputMainManager.GetSelectionAssistantObject().BackColor = this._mainForm.BackColor;

			//Rimuoviamo il pulsante di chiusura della finestra di MainForm
			if(SIOParameter.ActualRenderingType == SIOParameter.RenderingType.Form) {
				User32.DisableCloseButton(((SIOForm)this._mainForm).Handle.ToInt32());
			}

			//Costruzione delle barre
			this._mainMenuBar = new MenuBar();
			this._mainToolBar = new ToolsBar();
			this._mainStateBar = new StateBar();
			StateBarPanel panelDateTime = new StateBarPanel();
			StateBarPanel panelMain = new StateBarPanel();
			StateBarPanel panelValuta = new StateBarPanel();
			StateBarPanel panelOperation = new StateBarPanel();
			StateBarPanel panelSistema = new StateBarPanel();
			System.Windows.Forms.Timer timeClock = new System.Windows.Forms.Timer();

			this._mainStateBar.AnimateStyle = Animation.System;
			this._mainStateBar.AnimateTime = 100;
			this._mainStateBar.BackColor = SystemColors.ActiveCaption;
			this._mainStateBar.Cursor = Cursors.Arrow;
			this._mainStateBar.Dock = DockStyle.Bottom;
			this._mainStateBar.HighlightBackColor = Color.Orange;
			this._mainStateBar.HighlightBorderColor = SystemColors.ActiveCaption;
			this._mainStateBar.HighlightTextColor = SystemColors.MenuText;
			// Docking to the bottom later decides the real position, so this location and size are
			// only starting values.
			this._mainStateBar.Location = new Point(0, 448);
			this._mainStateBar.Panels.Add(panelMain);
			this._mainStateBar.Panels.Add(panelDateTime);
			this._mainStateBar.Panels.Add(panelValuta);
			this._mainStateBar.Panels.Add(panelOperation);
			// The system panel is added only when a system name is configured. With it there are
			// five panels, and index 4 is this one.
			if(SIOParameter.NomeSistema != null && !SIOParameter.NomeSistema.Equals(String.Empty)) {
				this._mainStateBar.Panels.Add(panelSistema);
			}
			this._mainStateBar.SelectedBackColor = SystemColors.ActiveCaption;
			this._mainStateBar.SelectedBorderColor = SystemColors.ActiveCaption;
			this._mainStateBar.SelectedTextColor = SystemColors.MenuText;
			this._mainStateBar.Size = new Size(648, 24);
			this._mainStateBar.Style = SIOParameter.SIORenderingStyle;
			this._mainStateBar.TabStop = false;
			this._mainStateBar.Text = "_mainStateBar";
			this._mainStateBar.TextColor = SystemColors.MenuText;
			this._mainStateBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8f);

			panelMain.Alignment = HorizontalAlignment.Left;
			panelMain.AutoSize = StateBarPanelAutoSize.Spring;
			panelMain.BorderStyle = StateBarPanelBorderStyle.Sunken;
			panelMain.Icon = null;
			panelMain.MinWidth = 10;
			panelMain.ShowIcon = true;
			panelMain.Style = StateBarPanelStyle.Text;
			panelMain.Text = "";
			panelMain.ToolTipText = "";

			panelDateTime.Alignment = HorizontalAlignment.Center;
			panelDateTime.AutoSize = StateBarPanelAutoSize.None;
			panelDateTime.BorderStyle = StateBarPanelBorderStyle.Sunken;
			panelDateTime.Icon = null;
			panelDateTime.MinWidth = 10;
			panelDateTime.ShowIcon = false;
			panelDateTime.Style = StateBarPanelStyle.Text;
			panelDateTime.Text = "";
			panelDateTime.ToolTipText = "";
			panelDateTime.Width = 150;

			panelValuta.Alignment = HorizontalAlignment.Center;
			panelValuta.AutoSize = StateBarPanelAutoSize.None;
			panelValuta.BorderStyle = StateBarPanelBorderStyle.Sunken;
			panelValuta.MinWidth = 10;
			panelValuta.ShowIcon = false;
			panelValuta.Style = StateBarPanelStyle.Text;
			panelValuta.Text = "";
			panelValuta.ToolTipText = "";
			panelValuta.Width = 50;

			panelOperation.Alignment = HorizontalAlignment.Center;
			panelOperation.AutoSize = StateBarPanelAutoSize.None;
			panelOperation.BorderStyle = StateBarPanelBorderStyle.Sunken;
			panelOperation.Icon = null;
			panelOperation.MinWidth = 10;
			panelOperation.ShowIcon = false;
			panelOperation.Style = StateBarPanelStyle.Text;
			panelOperation.Text = "";
			panelOperation.ToolTipText = "";

			panelSistema.Alignment = HorizontalAlignment.Center;
			panelSistema.AutoSize = StateBarPanelAutoSize.None;
			panelSistema.BorderStyle = StateBarPanelBorderStyle.Sunken;
			panelSistema.Icon = null;
			panelSistema.MinWidth = 10;
			panelSistema.ShowIcon = false;
			panelSistema.Style = StateBarPanelStyle.Text;
			// The system panel text is fixed at startup from the system name and the session.
			panelSistema.Text = "Sistema " + SIOParameter.NomeSistema + " - Sessione " + SIOParameter.Sessione;
			panelSistema.ToolTipText = "";
			panelSistema.Width = 270;

			// Ticks each second to refresh the date-time panel through timeClock_Tick.
			timeClock.Enabled = true;
			timeClock.Interval = 1000;
			timeClock.Tick += new System.EventHandler(this.timeClock_Tick);

			this._mainToolBar.Size = new Size(648, 32);
			this._mainToolBar.Style = SIOParameter.SIORenderingStyle;

			// Menu captions and descriptions are in Italian and shown as they are; & marks the
			// access key.
			this._menuItemVisualizza = new MenuBarItem("Visualizza");
			this._menuItemConfig = new MenuBarItem("Configurazione");
			this._menuItemDebug = new MenuBarItem("&Debug");
			this._menuItemFinestra = new MenuBarItem("Finestra");
			this._menuItemUtilita = new MenuBarItem("Utilità");
			this._menuItemAiuto = new MenuBarItem("Aiuto");
			//Item del menù Visualizza
			this._menuItemToolbar = new MenuBarItem("Visualizza barra dei &bottoni");
			this._menuItemStatebar = new MenuBarItem("Visualizza barra di &stato");
			//Item del menù Configurazione
			this._menuItemFont = new MenuBarItem("&Font");
			this._menuItemFont.Image = (Image) VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this._objInputMainManager.GetType(), "VALLAREX.SIO.Client.Input.Images.Font2.bmp", new Point(0,0));
			this._menuItemGridFont = new MenuBarItem("F&ont griglie");
			this._menuItemGridFont.Image = (Image) VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this._objInputMainManager.GetType(), "VALLAREX.SIO.Client.Input.Images.GridFont.bmp", new Point(0,0));
			this._menuItemFunzGen = new MenuBarItem("&Funzioni Generali");
			//Item del menù Utilità
			this._menuItemVALLAREXConsole = new MenuBarItem("Attivazione &VALLAREXConsole");
			this._menuItemVALLAREXConsole.Image = (Image) VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this._objInputMainManager.GetType(), "VALLAREX.SIO.Client.Input.Images.Workplace.bmp", new Point(0,0));
			this._menuItemVALLAREXDupl = new MenuBarItem("Attivazione ambienti du&plicati");
			this._menuItemVALLAREXDupl.Image = (Image) VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this._objInputMainManager.GetType(), "VALLAREX.SIO.Client.Input.Images.Workplace.bmp", new Point(0,0));
			//Item del menu Loghi
			this._menuColori = new MenuBarItem("&Colori");
			this._menuColori.Image = (Image) VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this._objInputMainManager.GetType(), "VALLAREX.SIO.Client.Input.Images.New_Palette.bmp", new Point(0,0));
			this._menuLoghi = new MenuBarItem("&Desktop");
			this._menuItemLogoStudio = new MenuBarItem("&Logo Studio");
			this._menuItemLogoSfondo = new MenuBarItem("&Immagine Sfondo");
			this._menuItemLogoSfondo.Image = (Image) VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this._objInputMainManager.GetType(), "VALLAREX.SIO.Client.Input.Images.Photo.bmp", new Point(0,0));
			this._menuItemLogoReset = new MenuBarItem("&Ripristina default");
			//Item del menù Debug
			this._menuItemBordo = new MenuBarItem("&Bordo SIOLabel");
			this._menuItemInvalidateAreaDrawing = new MenuBarItem("&Rectangle di Invalidate");
			this._menuItemGrid = new MenuBarItem("&Griglia caratteri");
			this._menuItemMemVideo = new MenuBarItem("Dettaglio &variabili");
			this._menuItemSep2 = new MenuBarItem("-");
			this._menuItemSIOLabelCorrection = new MenuBarItem("Abilita correzione delle &SIOLabel");
			this._menuItemFontCorrection = new MenuBarItem("&Abilita correzione del Font");
			this._menuItemSep3 = new MenuBarItem("-");
			this._menuItemDump = new MenuBarItem("Elenco &oggetti grafici");
			this._menuItemLog = new MenuBarItem("Visualizza &log");
			//Item del menù Finestra
			this._menuItemRiduci = new MenuBarItem("&Riduci finestra");
			this._menuItemIngrandisci = new MenuBarItem("&Ingrandisci finestra");
			this._menuItemLock = new MenuBarItem("&Schermo intero");
			this._menuItemLock.Checked = SIOParameter.LockedWindow;
			this._menuItemInformazioni = new MenuBarItem("&Informazioni");
			this._menuItemInformazioni.Image = (Image) VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.SIO.Client.Render.Images.Info2.bmp", new Point(0,0));

			//Setting tooltip menù
			this._menuItemVisualizza.Description = "Abilita/Disabilita la visualizzazione della barra dei bottoni e/o della barra di stato";
			this._menuItemStatebar.Description = "Abilita/Disabilita la visualizzazione della barra di stato";
			this._menuItemToolbar.Description = "Abilita/Disabilita la visualizzazione della barra dei bottoni";
			this._menuItemConfig.Description = "Modifica alcuni parametri di configurazione del sistema";
			this._menuItemFont.Description = "Modifica il font corrente";
			this._menuItemGridFont.Description = "Modifica il font corrente per le griglie";
			this._menuLoghi.Description = "Personalizza loghi";
			this._menuItemLogoStudio.Description = "Modifica il logo dello studio";
			this._menuItemLogoSfondo.Description = "Modifica il logo di sfondo";
			this._menuItemLogoReset.Description = "Ripristina i loghi di defult";
			this._menuItemFinestra.Description = "Modifica le dimensioni della finestra principale";
			this._menuItemIngrandisci.Description = "Ingrandisce la finestra pricipale";
			this._menuItemRiduci.Description = "Riduce la finestra pricipale";
			this._menuItemLock.Description = "Blocca il ridimensionamento della finestra pricipale";
			this._menuItemAiuto.Description = "Informazioni e/o assistenza sull'uso del programma";
			this._menuItemInformazioni.Description = "Informazioni sul sistema";

			// Debug menu entries are still created and wired when the menu is hidden, so their
			// handlers can run only while EnableDebug is set.
			if(!SIOParameter.EnableDebug) {
				_menuItemDebug.Visible = false;
			}
			//Setting finestre menù
			this._menuItemBordo.Checked = (SIOParameter.EnableSIOLabelBorder?true:false);
			this._menuItemInvalidateAreaDrawing.Checked = (SIOParameter.EnableInvalidateAreaDrawing?true:false);
			this._menuItemGrid.Checked = (SIOParameter.EnableGridDrawing?true:false);
			this._menuItemMemVideo.Checked = (SIOParameter.EnableGridDetail?true:false);
			this._menuItemSIOLabelCorrection.Checked = (SIOParameter.EnableSIOLabelCorrection?true:false);
			this._menuItemFontCorrection.Checked = SIOParameter.EnableFontCorrection;
			this._menuItemToolbar.Checked = (SIOParameter.ShowToolBar?true:false);
			this._menuItemStatebar.Checked = (SIOParameter.ShowStateBar?true:false);
			this._mainToolBar.Visible = SIOParameter.ShowToolBar;
			this._mainStateBar.Visible = SIOParameter.ShowStateBar;

			//Popolamento menù
			this._mainMenuBar.MenuItems.Add(this._menuItemVisualizza);
			this._mainMenuBar.MenuItems.Add(this._menuItemConfig);
			this._mainMenuBar.MenuItems.Add(this._menuItemDebug);
			this._mainMenuBar.MenuItems.Add(this._menuItemFinestra);
			this._mainMenuBar.MenuItems.Add(this._menuItemUtilita);
			this._mainMenuBar.MenuItems.Add(this._menuItemAiuto);

			this._menuItemVisualizza.MenuItems.Add(this._menuItemToolbar);
			this._menuItemVisualizza.MenuItems.Add(this._menuItemStatebar);
			this._menuItemConfig.MenuItems.Add(this._menuItemFont);
			this._menuItemConfig.MenuItems.Add(this._menuItemGridFont);
			this._menuItemConfig.MenuItems.Add(this._menuItemFontCorrection);

			this._menuItemUtilita.MenuItems.Add(this._menuItemVALLAREXConsole);
			this._menuItemUtilita.MenuItems.Add(this._menuItemVALLAREXDupl);

			// Colours and Desktop logos are offered only for framework values "8880" and "8886".
			// The Logo Studio entry is never added to any menu.
			if(SIOParameter.Framework.Equals("8880") || SIOParameter.Framework.Equals("8886")) {
				this._menuItemConfig.MenuItems.Add(this._menuColori);
				this._menuItemConfig.MenuItems.Add(this._menuLoghi);
				this._menuLoghi.MenuItems.Add(this._menuItemLogoSfondo);
				this._menuLoghi.MenuItems.Add(this._menuItemLogoReset);
			}
			this._menuItemDebug.MenuItems.Add(this._menuItemBordo);
			this._menuItemDebug.MenuItems.Add(this._menuItemInvalidateAreaDrawing);
			this._menuItemDebug.MenuItems.Add(this._menuItemGrid);
			this._menuItemDebug.MenuItems.Add(this._menuItemMemVideo);
			this._menuItemDebug.MenuItems.Add(this._menuItemSep2);
			this._menuItemDebug.MenuItems.Add(this._menuItemSIOLabelCorrection);
			this._menuItemDebug.MenuItems.Add(this._menuItemFontCorrection);
			this._menuItemDebug.MenuItems.Add(this._menuItemSep3);
			this._menuItemDebug.MenuItems.Add(this._menuItemDump);
			this._menuItemDebug.MenuItems.Add(this._menuItemLog);

			this._menuItemFinestra.MenuItems.Add(this._menuItemRiduci);
			this._menuItemFinestra.MenuItems.Add(this._menuItemIngrandisci);
			this._menuItemFinestra.MenuItems.Add(this._menuItemLock);
			
			this._menuItemAiuto.MenuItems.Add(this._menuItemInformazioni);

			this._menuItemToolbar.Click += new System.EventHandler(this.menuItemToolbar_Click);
			this._menuItemStatebar.Click += new System.EventHandler(this.menuItemStatebar_Click);
			this._menuItemFont.Click += new System.EventHandler(this.menuItemFont_Click);
			this._menuItemGridFont.Click+= new System.EventHandler(menuItemGrigFont_Click);
			this._menuColori.Click += new EventHandler(_menuColori_Click);
			this._menuItemLogoStudio.Click += new EventHandler(this.menuItemLogoStudio_Click);
			this._menuItemLogoSfondo.Click += new EventHandler(this.menuItemLogoSfondo_Click);
			this._menuItemLogoReset.Click += new EventHandler(this.menuItemLogoReset_Click);
			this._menuItemVALLAREXConsole.Click += new System.EventHandler(this.menuItemVALLAREXConsole_Click);
			this._menuItemVALLAREXDupl.Click += new EventHandler(this.menuItemVALLAREXDupl_Click);
			this._menuItemBordo.Click += new System.EventHandler(this.menuItemBordo_Click);
			this._menuItemInvalidateAreaDrawing.Click += new System.EventHandler(this._menuItemInvalidateAreaDrawing_Click);
			this._menuItemGrid.Click += new System.EventHandler(this.menuItemGrid_Click);
			this._menuItemMemVideo.Click += new System.EventHandler(this.menuItemMemVideo_Click);
			this._menuItemDump.Click += new System.EventHandler(this.menuItemDump_Click);
			this._menuItemFontCorrection.Click += new System.EventHandler(this.menuItemFontCorrection_Click);
			this._menuItemSIOLabelCorrection.Click += new System.EventHandler(this.menuItemSIOLabelCorrection_Click);
			this._menuItemLog.Click += new System.EventHandler(this.menuItemLog_Click);
			this._menuItemRiduci.Click += new System.EventHandler(this.menuItemRiduci_Click);
			this._menuItemIngrandisci.Click += new System.EventHandler(this.menuItemIngrandisci_Click);
			this._menuItemLock.Click += new System.EventHandler(this.MenuItemLock_Click);
			this._menuItemInformazioni.Click += new System.EventHandler(this.menuItemInformazioni_Click);

			//Costruzione ToolBar
			ToolsBarItem[] objToolsBarItem =new ToolsBarItem[58];
			for(int i=0;i<56;i++) {
				objToolsBarItem[i]= new ToolsBarItem();
				//Aggiunta dei bottoni della Toolbar
				for(int j=0; j<SIOMainToolbar.SIOToolbar.Length;j++) {
					if(SIOMainToolbar.SIOToolbar[j]._toolbarIndex==i+1 && SIOMainToolbar.SIOToolbar[j]._style == ToolsBarItemStyle.Text) {
						objToolsBarItem[i].ToolTip = SIOMainToolbar.SIOToolbar[j]._keyDescription;
						objToolsBarItem[i].ItemRectangle = new Rectangle(6,3,90,26);
						objToolsBarItem[i].Style = ToolsBarItemStyle.Text;
						objToolsBarItem[i].Visible = SIOMainToolbar.SIOToolbar[j]._keyVisible;
						// A non-negative _sioIndex is a key sent through _mainToolBar_Click. -3
						// opens the font dialog. Any other negative value runs ExtraButton_Click,
						// which switches on ImageIndex.
						if (SIOMainToolbar.SIOToolbar[j]._sioIndex >= 0) {
							objToolsBarItem[i].Click +=new EventHandler(this._mainToolBar_Click);
						}
						else {
							if (SIOMainToolbar.SIOToolbar[j]._sioIndex == -3)
							{
								objToolsBarItem[i].Click+=new EventHandler(this.menuItemFont_Click);
							}
							else
							{
								objToolsBarItem[i].Click += new System.EventHandler(ExtraButton_Click);
							}
						}
						// ImageIndex keeps _sioIndex for ExtraButton_Click, and Tag keeps the
						// 1-based slot that SIOMainToolbar.FindKeyDescriptor looks up.
						objToolsBarItem[i].Image = SIOMainToolbar.SIOToolbar[j]._buttonImage;
						objToolsBarItem[i].ImageIndex = SIOMainToolbar.SIOToolbar[j]._sioIndex;
						objToolsBarItem[i].Tag = i+1;
						// Every button starts disabled, and SIOToolBarDraw enables them for each
						// accepted field.
						objToolsBarItem[i].Enabled = false;
						break;
					}
					else {
						if(SIOMainToolbar.SIOToolbar[j]._toolbarIndex==i+1 && SIOMainToolbar.SIOToolbar[j]._style == ToolsBarItemStyle.Separator) {
							objToolsBarItem[i].Style = ToolsBarItemStyle.Separator;
							objToolsBarItem[i].Visible = SIOMainToolbar.SIOToolbar[j]._keyVisible;
						}
					}
				}
				_mainToolBar.ToolItems.Add(objToolsBarItem[i]);
			}

			//Icone della status bar
			Icon icn;
			// The currency panel shows the euro icon only when SIOEndCall.UnitaDiContoEuro is
			// true.
			if(SIOEndCall.UnitaDiContoEuro()) {
				Icon icnValuta = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType() , 
					_bitmapNS+"Euro.bmp",new Point(0,0)).GetHicon());
				this._mainStateBar.Panels[2].Alignment = HorizontalAlignment.Center;
				this._mainStateBar.Panels[2].Icon = icnValuta;
				this._mainStateBar.Panels[2].ShowIcon = true;
			}
			else {
				this._mainStateBar.Panels[2].ShowIcon = false;
			}

			// The operation icon follows the current job text. Any job other than the three names
			// falls back to the selection icon.
			this._mainStateBar.Panels[3].Alignment = HorizontalAlignment.Center;
			if(Utils.BAToString(SIOEndCall.Lavoro).Trim().Equals("SELEZIONE")) {
				icn = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType() , 
					_bitmapNS+"Sel.bmp",new Point(0,0)).GetHicon());
			}
			else {
				if(Utils.BAToString(SIOEndCall.Lavoro).Trim().Equals("CARICAMENTO")) {
					icn = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType() , 
						_bitmapNS+"Car.bmp",new Point(0,0)).GetHicon());	
				}
				else {
					if(Utils.BAToString(SIOEndCall.Lavoro).Trim().Equals("VARIAZIONE")) {
						icn = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType() , 
							_bitmapNS+"Var.bmp",new Point(0,0)).GetHicon());	
					}
					else {
						icn = Icon.FromHandle(VALLAREX.Windows.Common.ResourceManager.LoadBitmap(this.GetType() , 
							_bitmapNS+"Sel.bmp",new Point(0,0)).GetHicon());
					}
				}
			}
			this._mainStateBar.Panels[3].Icon = icn;
			this._mainStateBar.Panels[3].ShowIcon = true;
			// A panel wider than the icon takes the currency panel's width; otherwise it is set to
			// the icon width plus 10 pixels.
			if(this._mainStateBar.Panels[3].Width > icn.Width) {
				this._mainStateBar.Panels[3].Width = this._mainStateBar.Panels[2].Width;
			}
			else {
				this._mainStateBar.Panels[3].Width = icn.Width+10;
			}

			//Inizializzazione Timer
			this.timeClock_Tick(this,null);

			// The menu bar is left out for framework "8894"; the toolbar and status bar are always
			// added.
			this._mainForm.Controls.Add(this._mainToolBar);
			if(!SIOParameter.Framework.Equals("8894")) {
				this._mainForm.Controls.Add(this._mainMenuBar);
			}
			this._mainForm.Controls.Add(this._mainStateBar);

			// Recalculated after all bars are added, as it is again whenever a bar is shown or
			// hidden.
			this._objCoordinateManager.Recalculate();
		}

		/// <summary>
		/// The two console entries differ only in the login placed into the configured command
		/// template.
		/// </summary>
		private void menuItemVALLAREXConsole_Click(object sender, System.EventArgs e) {
			this.StartConsole("wkiconsole");
		}//fine menuItemVALLAREXConsole_Click

		private void menuItemVALLAREXDupl_Click(object sender, System.EventArgs e) {
			this.StartConsole("wkidup");
		}//fine menuItemVALLAREXDupl_Click

		private void SispacMainRender_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
		}

		#endregion

		#region Paint di un test

		/// <summary>
		/// Turns the pixel clip rectangle into a band of whole rows across the full 80 columns and
		/// paints it, with the flag that makes the debug outline green.
		/// </summary>
		public void Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			int startRow = 0;
			int startCol = 0;
			int heightInChar = 24;
			int widthInChar	= 80;

			//Determiniamo il Top del rettangolo di paint in coordinate di WinImage
			for (int row=0; row<24; row++) {
				// The band starts one row above the first row whose top lies at or below the clip
				// top, so a row that is only partly covered is still drawn.
				if (this._objCoordinateManager.RcTop(row+1) >= e.ClipRectangle.Y) {
					startRow = row - 1;
					break;
				}
			}
			
			//Determiniamo l'altezza del rettangolo di paint in coordinate di WinImage
			for (int row=0; row<24; row++) {
				// For example, if the row found above is 5 (startRow 4) and RcTop(9) is the first
				// top past the clip bottom (row 8), the height is 8-4-1 = 3 and rows 4-6 are
				// painted.
				if (this._objCoordinateManager.RcTop(row+1) > e.ClipRectangle.Y+e.ClipRectangle.Height) {
					heightInChar = row-startRow-1;
					break;
				}
			}
			// Clamps the band so it ends by row 23, since SetInvalidateArea and WinPrint accept
			// only 24 rows.
			if(startRow + heightInChar > 23) {
				heightInChar = 23 - startRow;
			}
			// A clip whose first row is row 0 gives -1 above; it is raised to 0.
			if(startRow < 0) {
				startRow = 0;
			}
			if(heightInChar == 23) {
				return;
			}
			// Paint always covers all 80 columns, whatever the clip width.
			Rectangle paintRectangle = new Rectangle(startCol, startRow, widthInChar, heightInChar);
			Rectangle actualInvalidate = paintRectangle;
			this.WinPaint(actualInvalidate, true);
		}

		#endregion

		#region Loop sulla WinImage
		/// <summary>
		/// Repaints a character rectangle of the grid, updates which window-size menu entries are
		/// enabled, draws debug overlays and gives focus back to the active input box. Any extra
		/// argument only turns the debug outline green.
		/// </summary>
		public void WinPaint(Rectangle pPaintArea, params bool[] pRectangleType) {
			// During a non-suspending accept, pending window messages are processed first so input
			// is not blocked while painting.
			if(this._objInputMainManager.AcceptNonSospensiva) {
				Application.DoEvents();
			}

			//Se siamo qui senza la definizione di un main form usciamo
			if(this._mainForm == null){
				return;
			}

			#region Abilitiamo o disabilitiamo il menu sulla finestra
			// Enabled states: locked or maximized disables both entries; WindowSize Maximized
			// alone enables only reduce; Original enables only enlarge; any other size enables
			// both.
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.Form || SIOParameter.ActualRenderingType==SIOParameter.RenderingType.MdiChild) {
				if(SIOParameter.LockedWindow) {
					this._menuItemIngrandisci.Enabled = false;
					this._menuItemRiduci.Enabled = false;
				}
				else {
					if(this._mainForm.WindowState == System.Windows.Forms.FormWindowState.Maximized) {
						this._menuItemIngrandisci.Enabled = false;
						this._menuItemRiduci.Enabled = false;
					}
					else {
						if(this._mainForm.WindowSize == FormWindowSize.Maximized && this._mainForm.WindowState != System.Windows.Forms.FormWindowState.Maximized) {
							this._menuItemIngrandisci.Enabled = false;
							this._menuItemRiduci.Enabled = true;
						}
						else {
							if(this._mainForm.WindowSize == FormWindowSize.Original) {
								this._menuItemRiduci.Enabled = false;
								this._menuItemIngrandisci.Enabled = true;
							}
							else {
								this._menuItemIngrandisci.Enabled = true;
								this._menuItemRiduci.Enabled = true;
							}
						}
					}
				}
			}
			else {
				// An external control or other host has no window sizes to change, so the size
				// entries and the information entry are disabled.
				this._menuItemIngrandisci.Enabled = false;
				this._menuItemRiduci.Enabled = false;
				this._menuItemInformazioni.Enabled = false;
			}
			#endregion


			// WinPrint chooses the drawing routine and then redraws the borders of the visible
			// SIOQuadriPanel controls.
			WinPrint(this._mainForm, pPaintArea);

			// Debug grid lines run at each column boundary from 1 to 81 and at each row boundary
			// from 1 to 25, so all cells are outlined.
			if(SIOParameter.EnableGridDrawing) {
				Point m_point, m_point2;
				for (int i=1; i <= SispacRender._winImage.WinImageSize.Width+1; i++)	{		

					m_point = new Point(this._objCoordinateManager.RcLeft(i), this._objCoordinateManager.RcTop(0+(1)));
					m_point2 = new Point(this._objCoordinateManager.RcLeft(i),this._objCoordinateManager.RcTop(24+(1)));
					this._formGraphics.DrawLine(SispacRender.penR,m_point, m_point2);
				}

				for (int j=1;j <= SispacRender._winImage.WinImageSize.Height+1;j++) {		
					m_point = new Point(this._objCoordinateManager.RcLeft(1), this._objCoordinateManager.RcTop(j));
					m_point2 = new Point(this._objCoordinateManager.RcLeft(80+1),this._objCoordinateManager.RcTop(j));
					this._formGraphics.DrawLine(SispacRender.penR,m_point, m_point2);
				}
			}

			// Focus goes to the limbo box when it is visible; otherwise it goes to the main box.
			if((this._objInputLimboManager!=null) && (this._mainForm.ActiveControl!=null)) {
				if(this._objInputLimboManager.InputVisible) {
					this._objInputLimboManager.InputFocus();
				}
				else {
					if(this._objInputMainManager.InputVisible) {
						if(SIOParameter.ChromeLike) {
							// In ChromeLike mode the field is highlighted before focusing, except
							// for accpocor fields, whose box is kept behind other controls.
							if(this._objInputMainManager._inputField!=null && !this._objInputMainManager._inputField.IsInputAccpocor()) {
								this.TextBoxHighLight(_formGraphics, new Rectangle(this._objInputMainManager.InputLeftRC, this._objInputMainManager.InputTopRC, this._objInputMainManager.InputWidthRC, 1));							
							}
						}
						// The favourites panel keeps keyboard focus while it is visible.
						if(this._pref == null || !this._pref.Visible) {
							this._objInputMainManager.InputFocus();
						}
					}
				}
			}

			// The debug outline is red when WinPaint gets no extra argument and green when Paint
			// passes one.
			if(SIOParameter.EnableInvalidateAreaDrawing) {
				if(pRectangleType.Length == 0) {
					this._formGraphics.DrawRectangle(new Pen(Color.Red),this._objCoordinateManager.RcLeft(pPaintArea.X+1), this._objCoordinateManager.RcTop(pPaintArea.Y+1), this._objCoordinateManager.RcWidth(pPaintArea.Width), this._objCoordinateManager.RcHeight(pPaintArea.Height));
				}
				else {
					this._formGraphics.DrawRectangle(new Pen(Color.Green),this._objCoordinateManager.RcLeft(pPaintArea.X+1), this._objCoordinateManager.RcTop(pPaintArea.Y+1), this._objCoordinateManager.RcWidth(pPaintArea.Width), this._objCoordinateManager.RcHeight(pPaintArea.Height));
				}
			}
		}
		#endregion

		#region Gestione degli ingrandimenti e riduzioni di dimensione della finestra
		/// <summary>
		/// The window's PreviousFormSize and NextFormSize step through its sizes; WinPaint and
		/// LocationChanged keep these entries enabled only where a step exists.
		/// </summary>
		private void menuItemRiduci_Click(object sender, System.EventArgs e) {
			this._mainForm.PreviousFormSize();
		}//fine menuItemRiduci_Click

		private void menuItemIngrandisci_Click(object sender, System.EventArgs e) {
			this._mainForm.NextFormSize();
		}//fine menuItemIngrandisci_Click

		/// <summary>
		/// Only the saved setting and the check mark change, and the window is rebuilt at the next
		/// start, as the message tells the user.
		/// </summary>
		private void MenuItemLock_Click(object sender,EventArgs e) {
			SIOParameter.LockedWindow = !SIOParameter.LockedWindow;
			this._menuItemLock.Checked = SIOParameter.LockedWindow;
			MessageBox.Show("Riavviare l'applicativo affinchè le modifiche abbiamo effetto","Attenzione",MessageBoxButtons.OK,MessageBoxIcon.Warning);

		}//fine MenuItemLock_Click

		#endregion

		#region Gestione delle dimensioni del font

		/// <summary>
		/// Opens a font dialog starting from the current font. With font correction on, the largest
		/// size offered is CorrectFont's size rounded to whole points.
		/// </summary>
		private void menuItemFont_Click(object sender, System.EventArgs e) {
			this._fontDialogResult = DialogResult.Cancel;
			FontDialog myFontDialog = new FontDialog();

			myFontDialog.Font = this.GetActualRenderingFont();
			myFontDialog.FontMustExist = true;
			myFontDialog.ShowApply = true;
			myFontDialog.ShowColor = false;
			myFontDialog.ShowEffects = false;
			myFontDialog.AllowScriptChange = false;
			myFontDialog.ScriptsOnly = true;
			myFontDialog.AllowVerticalFonts = false;
			myFontDialog.AllowVectorFonts = false;
			//Eventi
			myFontDialog.Apply += new System.EventHandler(this.myFontDialog_Apply);
			//Sempre oltre la dimensione minima grafica o inferiore alla dimensione massima grafica
			if(SIOParameter.EnableFontCorrection) {
				System.Drawing.Font objFont = CorrectFont(myFontDialog.Font);
				float dimFont = objFont.Size;
				myFontDialog.MaxSize = (int)Math.Round(dimFont,0);
			}

			// Only OK is handled here; the Apply button is handled by myFontDialog_Apply while the
			// dialog is open.
			this._fontDialogResult=myFontDialog.ShowDialog();
			if(this._fontDialogResult == DialogResult.OK) {
				myFontDialog_Ok(myFontDialog, new EventArgs());
			}
		}//fine menuItemFont_Click

		/// <summary>
		/// Fills the dialog only when a positive grid font size is stored, and saves the new size
		/// only on OK.
		/// </summary>
		private void menuItemGrigFont_Click(object sender, System.EventArgs e)	{
			SIOGridFontSizeDialog objSIOGridFontSizeDialog = new SIOGridFontSizeDialog();
			if(SIOParameter.GridFontSize >0){
				objSIOGridFontSizeDialog.FontSize = SIOParameter.GridFontSize;
			}
			DialogResult dialogResult = objSIOGridFontSizeDialog.ShowDialog();
			if(dialogResult==DialogResult.OK) {
				SIOParameter.GridFontSize = objSIOGridFontSizeDialog.FontSize;
				SIOParameter.Store();
			}
			objSIOGridFontSizeDialog.Dispose();
		}//fine menuItemGrigFont_Click

		#endregion

		#region Gestione dei loghi nel xml

		private void _menuColori_Click(object sender,EventArgs e) {
			//setta la gestione della temi
			this.SetColors();
		}//fine _menuColori_Click

		/// <summary>
		/// Lets the user edit the label colours for normal, reverse and highlight text and two
		/// extra colours. On OK it applies them to the surface, assistants and XML section bar,
		/// repaints everything and saves.
		/// </summary>
		protected void SetColors() {
			Color backupSIOLabelNormalForeColor = SIOParameter.SIOLabelNormalForeColor;
			Color backupSIOLabelNormalBackColor = SIOParameter.SIOLabelNormalBackColor;
			Color backupSIOLabelReverseForeColor = SIOParameter.SIOLabelReverseForeColor;
			Color backupSIOLabelReverseBackColor = SIOParameter.SIOLabelReverseBackColor;
			Color backupSIOLabelHighlightForeColor = SIOParameter.SIOLabelHighlightForeColor;
			Color backupSIOLabelHighlightBackColor = SIOParameter.SIOLabelHighlightBackColor;
			Color backupForecolorToUse = SIOParameter.Color1;
			Color backupBackcolorToUse = SIOParameter.Color2;
			SIOColorPanel objGetColors = new SIOColorPanel(backupSIOLabelNormalForeColor, backupSIOLabelNormalBackColor, backupSIOLabelReverseForeColor, backupSIOLabelReverseBackColor, backupSIOLabelHighlightForeColor, backupSIOLabelHighlightBackColor, backupForecolorToUse, backupBackcolorToUse);
			DialogResult result = objGetColors.ShowDialog();
			// Cancel leaves every setting as it was, because the panel received only copies of the
			// current colours.
			if(result == DialogResult.OK) {
				SIOParameter.SIOLabelNormalForeColor = objGetColors.DefaultFore;
				SIOParameter.SIOLabelNormalBackColor = objGetColors.DefaultBack;
				SIOParameter.SIOLabelReverseForeColor = objGetColors.ReverseFore;
				SIOParameter.SIOLabelReverseBackColor = objGetColors.ReverseBack;
				SIOParameter.SIOLabelHighlightForeColor = objGetColors.HighlightFore;
				SIOParameter.SIOLabelHighlightBackColor = objGetColors.HighlightBack;
				// The main surface background follows the new normal-text background.
				SIOParameter.SIOMainformBackColor = objGetColors.DefaultBack;
				SIOParameter.Color1 = objGetColors.Color1;
				SIOParameter.Color2 = objGetColors.Color2;

				//Applichiamo la modifica ai colori
				this._mainForm.BackColor = objGetColors.DefaultBack;
				// The full grid is invalidated so every cell is drawn again in the new colours.
				this.SetInvalidateArea(new Rectangle(0,0,80,24));
				// The three static brushes of SispacRender are cleared along with the colour
				// change.
				SispacRender._defaultRenderingBrush = null;
				SispacRender._reverseRenderingBrush = null;
				SispacRender._highlightRenderingBrush = null;
				// Only a current XML render receives the new assistant colour.
				IRender objRender = RenderFactory.GetCurrentRender();
				if(objRender is SispacXmlRender) {
					((SispacXmlRender)objRender).ChangeAssistantColor(objGetColors.DefaultBack);
				}
				this._objInputMainManager.GetCalendarAssistantObject().BackColor = this._mainForm.BackColor;
				this._objInputMainManager.GetFieldAssistantObject().BackColor = this._mainForm.BackColor;
				this._objInputMainManager.GetRichAssistantObject().BackColor = this._mainForm.BackColor;
				this._objInputMainManager.GetSelectionAssistantObject().BackColor = this._mainForm.BackColor;
				// The XML section bar is coloured only when it exists.
				if(SIOParameter.MenuXmlSectionBar != null){
					SIOParameter.MenuXmlSectionBar.SetColors(SIOutlookbar.ColorTypes.ButtonText, objGetColors.DefaultFore);
					SIOParameter.MenuXmlSectionBar.SetColors(SIOutlookbar.ColorTypes.IconTray, objGetColors.DefaultBack);
					SIOParameter.MenuXmlSectionBar.SetColors(SIOutlookbar.ColorTypes.ButtonFloatingTrayText, objGetColors.ReverseFore);
					SIOParameter.MenuXmlSectionBar.SetColors(SIOutlookbar.ColorTypes.ButtonFloatingTray, objGetColors.ReverseBack);
					SIOParameter.MenuXmlSectionBar.SetColors(SIOutlookbar.ColorTypes.SelectedTabBackNormal, objGetColors.HighlightFore);
					SIOParameter.MenuXmlSectionBar.SetColors(SIOutlookbar.ColorTypes.SelectedTabBack, objGetColors.HighlightBack);
				}
				//Ridisegnamo i controlli
				this._mainForm.Invalidate(true);
				SIOParameter.Store();
			}
		}//fine SetColors

		#region Logo Studio

		/// <summary>
		/// Asks for an image file, saves its path under the client "Menu"/"LogoStudio" setting, and
		/// loads it into the logo picture box of the XML menu layout.
		/// </summary>
		private void menuItemLogoStudio_Click(object sender, EventArgs e) {
			OpenFileDialog objFileDialog = new OpenFileDialog();
			string pathOld = string.Empty;
			// The saved path, or an empty string when none exists, fills the dialog's file name.
			VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName, "Menu", "LogoStudio", "Image", "", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref pathOld);
			objFileDialog.Title = "Logo Studio";
			objFileDialog.FileName = pathOld;
			objFileDialog.Filter = "Image Files (*.bmp,*.gif,*.ico,*.jpg,*.png)|*.bmp;*.gif;*.ico;*.jpg;*.png||";
			DialogResult objDialog = objFileDialog.ShowDialog();
			if (objDialog == DialogResult.OK) {
				// The path is saved before the layout update, so it is kept even when the layout
				// step below throws.
				VALLAREXConfigStorage.SetParameter(SIOParameter.ProductName, "Menu", "LogoStudio", "Image", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, objFileDialog.FileName);

				try {
					SispacXmlLayout layout = (SispacXmlLayout)SispacLayoutManager.GetLayout(SIOParameter.FRM_MENUXML);
					Panel objTop = (Panel)layout.ControlsHashtable["pn_titoloMenuXml"];
					PictureBox objLogo = (PictureBox)objTop.Controls["pb_logo"];
					objLogo.Image = System.Drawing.Image.FromFile(objFileDialog.FileName);
					// Images wider than the box are stretched to fit; smaller ones are centred.
					if(objLogo.Image.Width>objLogo.Width){
						objLogo.SizeMode = PictureBoxSizeMode.StretchImage;
					}
					else{
						objLogo.SizeMode = PictureBoxSizeMode.CenterImage;
					}
					MessageBox.Show("Il logo è stato correttamente aggiornato");
				}
				catch(Exception) {
					MessageBox.Show("Il logo è stato correttamente aggiornato");
				}
			}
		}//fine menuItemLogoStudio_Click

		#endregion

		#region Logo Sfondo

		/// <summary>
		/// Same flow as the studio logo, but it stores "LogoSfondo" and sets the background image
		/// of the layout's "pn_logo" panel.
		/// </summary>
		private void menuItemLogoSfondo_Click(object sender, EventArgs e) {
			OpenFileDialog objFileDialog = new OpenFileDialog();
			string pathOld= string.Empty;
			VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName,"Menu","LogoSfondo","Image","",VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT,ref pathOld);
			objFileDialog.Title = "Logo Sfondo";
			objFileDialog.FileName=pathOld;
			objFileDialog.Filter = "Image Files (*.bmp,*.gif,*.ico,*.jpg,*.png)|*.bmp;*.gif;*.ico;*.jpg;*.png||";
			DialogResult objDialog = objFileDialog.ShowDialog();
			if(objDialog == DialogResult.OK) {
				VALLAREXConfigStorage.SetParameter(SIOParameter.ProductName,"Menu","LogoSfondo","Image", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT,objFileDialog.FileName);

				try {
					SispacXmlLayout layout = (SispacXmlLayout)SispacLayoutManager.GetLayout(SIOParameter.FRM_MENUXML);
					Panel objMain = (Panel)layout.ControlsHashtable["pn_logo"];
					objMain.BackgroundImage = System.Drawing.Image.FromFile(objFileDialog.FileName);
					MessageBox.Show("Il logo è stato correttamente aggiornato");
				}
				catch(Exception) {
					MessageBox.Show("Il logo è stato correttamente aggiornato");
				}
			}
		}//fine menuItemLogoSfondo_Click

		#endregion

		#region Logo iniziale
		/// <summary>
		/// Deletes every client setting under "Menu" and puts back the default logo and background
		/// images; errors end the method without any message.
		/// </summary>
		private void menuItemLogoReset_Click(object sender, EventArgs e) {
			try {
				VALLAREXConfigStorage.DelParameter(SIOParameter.ProductName,"Menu","","",VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT);
				SispacXmlLayout layout = (SispacXmlLayout)SispacLayoutManager.GetLayout(SIOParameter.FRM_MENUXML);
				Panel objTop = (Panel)layout.ControlsHashtable["pn_titoloMenuXml"];
				PictureBox objLogo = (PictureBox)objTop.Controls["pb_logo"];
				objLogo.Image = SIOParameter.ImgLogo;
				if(objLogo.Image.Width>objLogo.Width){
					objLogo.SizeMode = PictureBoxSizeMode.StretchImage;
				}
				else{
					objLogo.SizeMode = PictureBoxSizeMode.CenterImage;
				}
				Panel objMain = (Panel)layout.ControlsHashtable["pn_logo"];
				objMain.BackgroundImage = SIOParameter.ImgSfonfo;
				MessageBox.Show("Loghi ripristinati");
			}
			catch(Exception) {
			}
		}//fine menuItemLogoReset_Click
		#endregion

		#endregion

		#region Gestione del debug (attivazione all'avvio da queste voci del menù)
		/// <summary>
		/// The three debug toggles flip their setting and check mark, invalidate the full grid and
		/// invalidate every child so the effect appears at once.
		/// </summary>
		private void menuItemBordo_Click(object sender, System.EventArgs e) {
			SIOParameter.EnableSIOLabelBorder = (SIOParameter.EnableSIOLabelBorder?false:true);
			((MenuBarItem)sender).Checked = (((MenuBarItem)sender).Checked?false:true);
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
		}

		private void _menuItemInvalidateAreaDrawing_Click(object sender, System.EventArgs e) {
			SIOParameter.EnableInvalidateAreaDrawing = (SIOParameter.EnableInvalidateAreaDrawing?false:true);
			((MenuBarItem)sender).Checked = (((MenuBarItem)sender).Checked?false:true);
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
		}

		private void menuItemGrid_Click(object sender, System.EventArgs e) {
			SIOParameter.EnableGridDrawing = (SIOParameter.EnableGridDrawing?false:true);
			((MenuBarItem)sender).Checked = (((MenuBarItem)sender).Checked?false:true);
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
		}

		/// <summary>
		/// Shows or hides the toolbar, then recomputes the grid mapping, resizes every open XML
		/// layout and moves the input box to the pixels its field now occupies.
		/// </summary>
		private void menuItemToolbar_Click(object sender, System.EventArgs e) {
			SIOParameter.ShowToolBar = !SIOParameter.ShowToolBar;
			this._mainToolBar.Visible = !this._mainToolBar.Visible;
			((MenuBarItem)sender).Checked = !((MenuBarItem)sender).Checked;
			this._objCoordinateManager.Recalculate();
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
			// One XML render is fetched from the first XML layout found and reused for the others.
			SispacXmlRender objSispacXmlRender = null;
			foreach(DictionaryEntry entry in SispacLayoutManager.GetOpenLayouts()) {
				ILayout layout=(ILayout)((SispacLayout)entry.Value);
				if(Utils.IsXmlLayout(layout.GetId())) {
					if(objSispacXmlRender==null){
						objSispacXmlRender = (SispacXmlRender)RenderFactory.GetRender(layout);
					}
					objSispacXmlRender.ResizeLayout(layout, false);
				}
			}
			// ChromeLike adds one more pixel of inset on each side. For example, a field 50 pixels
			// wide with a correction of 1 gets 50-1-2 = 47 pixels; a negative result becomes 0.
			if(SIOParameter.ChromeLike){
				this._objInputMainManager.LocateInputObject(
					this._objCoordinateManager.RcTop(this._objInputMainManager.InputTopRC)+INPUT_OBJECT_PIXEL_CORRECTION+1,
					this._objCoordinateManager.RcLeft(this._objInputMainManager.InputLeftRC)+INPUT_OBJECT_PIXEL_CORRECTION+1,
					this._objCoordinateManager.RcHeight(this._objInputMainManager.InputHeightRC, this._objInputMainManager.InputTopRC)-INPUT_OBJECT_PIXEL_CORRECTION-2,
					(this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION-2 > 0 ? 
					this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION-2 : 0));
				this.TextBoxHighLight(_formGraphics, new Rectangle(this._objInputMainManager.InputLeftRC, this._objInputMainManager.InputTopRC, this._objInputMainManager.InputWidthRC, 1));
			}
			else {
				this._objInputMainManager.LocateInputObject(this._objCoordinateManager.RcTop(this._objInputMainManager.InputTopRC)+INPUT_OBJECT_PIXEL_CORRECTION, 
					this._objCoordinateManager.RcLeft(this._objInputMainManager.InputLeftRC)+INPUT_OBJECT_PIXEL_CORRECTION, 
					this._objCoordinateManager.RcHeight(this._objInputMainManager.InputHeightRC, this._objInputMainManager.InputTopRC)-INPUT_OBJECT_PIXEL_CORRECTION, 
					(this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION > 0 ? 
					this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION : 0));
			}
			if(this._objInputMainManager.InputVisible) {
				this._objInputMainManager.InputFocus();
			}
			// The new visibility is saved so the toolbar keeps it at the next start.
			SIOParameter.Store();
		}

		/// <summary>
		/// Same steps as the toolbar toggle, applied to the status bar.
		/// </summary>
		private void menuItemStatebar_Click(object sender, System.EventArgs e) {
			SIOParameter.ShowStateBar = !SIOParameter.ShowStateBar;
			this._mainStateBar.Visible = !this._mainStateBar.Visible;
			((MenuBarItem)sender).Checked = !((MenuBarItem)sender).Checked;
			this._objCoordinateManager.Recalculate();
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
			SispacXmlRender objSispacXmlRender = null;
			foreach(DictionaryEntry entry in SispacLayoutManager.GetOpenLayouts()) {
				ILayout layout=(ILayout)((SispacLayout)entry.Value);
				if(Utils.IsXmlLayout(layout.GetId())) {
					if(objSispacXmlRender==null) {
						objSispacXmlRender = (SispacXmlRender)RenderFactory.GetRender(layout);
					}
					objSispacXmlRender.ResizeLayout(layout, false);
				}
			}

			if(SIOParameter.ChromeLike){
				this._objInputMainManager.LocateInputObject(
					this._objCoordinateManager.RcTop(this._objInputMainManager.InputTopRC)+INPUT_OBJECT_PIXEL_CORRECTION+1,
					this._objCoordinateManager.RcLeft(this._objInputMainManager.InputLeftRC)+INPUT_OBJECT_PIXEL_CORRECTION+1,
					this._objCoordinateManager.RcHeight(this._objInputMainManager.InputHeightRC, this._objInputMainManager.InputTopRC)-INPUT_OBJECT_PIXEL_CORRECTION-2,
					(this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION -2> 0 ? 
					this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION-2 : 0));
				this.TextBoxHighLight(_formGraphics, new Rectangle(this._objInputMainManager.InputLeftRC, this._objInputMainManager.InputTopRC, this._objInputMainManager.InputWidthRC, 1));
			}
			else {
				this._objInputMainManager.LocateInputObject(this._objCoordinateManager.RcTop(this._objInputMainManager.InputTopRC)+INPUT_OBJECT_PIXEL_CORRECTION, 
					this._objCoordinateManager.RcLeft(this._objInputMainManager.InputLeftRC)+INPUT_OBJECT_PIXEL_CORRECTION, 
					this._objCoordinateManager.RcHeight(this._objInputMainManager.InputHeightRC, this._objInputMainManager.InputTopRC)-INPUT_OBJECT_PIXEL_CORRECTION, 
					(this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION > 0 ? 
					this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION : 0));
			}

			if(this._objInputMainManager.InputVisible) {
				this._objInputMainManager.InputFocus();
			}
			SIOParameter.Store();
		}

		/// <summary>
		/// Flips the setting that makes SispacMainRender_MouseMove show the details of the cell
		/// under the mouse pointer.
		/// </summary>
		private void menuItemMemVideo_Click(object sender, System.EventArgs e) {
			SIOParameter.EnableGridDetail = (SIOParameter.EnableGridDetail?false:true);
			((MenuBarItem)sender).Checked = (((MenuBarItem)sender).Checked?false:true);
		}

		/// <summary>
		/// Lists every SIOLabel in the grid with its text, position, size and attribute in a modal
		/// grid, then repaints the main surface.
		/// </summary>
		private void menuItemDump_Click(object sender, System.EventArgs e) {	
			VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOForm objForm = new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOForm(10,10,800,800);
			DataGrid objDataGrid = new DataGrid();
			DataSet objDataSet = new DataSet();
			objForm.Resize += new System.EventHandler(this.Resize);
			objDataGrid.Top =0;
			objDataGrid.Left = 0;
			objDataGrid.Width = objForm.Width;
			objDataGrid.Height = objForm.Height-100;
			objDataGrid.DataSource=objDataSet;
			objDataGrid.Dock = DockStyle.Fill;
			objDataSet.Tables.Add("ControlliForm");
			objDataSet.Tables[0].Columns.Add("Tipo");
			objDataSet.Tables[0].Columns.Add("Valore");
			objDataSet.Tables[0].Columns.Add("TopRC");
			objDataSet.Tables[0].Columns.Add("LeftRC");
			objDataSet.Tables[0].Columns.Add("HeightRC");
			objDataSet.Tables[0].Columns.Add("WidthRC");
			objDataSet.Tables[0].Columns.Add("Attribute");
			// One row buffer is reused, because DataRowCollection.Add copies the values into a new
			// row.
			object[] arrRows = new object[7];
			for(int i=0; i<SispacRender._winImage.SIOLabelArray.Count; i++) {
				arrRows[0]="SIOLabel";
				arrRows[1]="'"+((SIOLabel)SispacRender._winImage.SIOLabelArray[i]).Text+"'";
				arrRows[2]=((SIOLabel)SispacRender._winImage.SIOLabelArray[i]).Top;
				arrRows[3]=((SIOLabel)SispacRender._winImage.SIOLabelArray[i]).Left;
				arrRows[4]=((SIOLabel)SispacRender._winImage.SIOLabelArray[i]).HeightRC;
				arrRows[5]=((SIOLabel)SispacRender._winImage.SIOLabelArray[i]).WidthRC;
				arrRows[6]=((SIOLabel)SispacRender._winImage.SIOLabelArray[i]).LabelAttribute;
				objDataSet.Tables[0].Rows.Add(arrRows);
			}
			objDataGrid.CaptionText="N. controlli: " + SispacRender._winImage.SIOLabelArray.Count;
			objForm.Controls.Add(objDataGrid);
			objForm.ShowDialog();
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
		}

		/// <summary>
		/// With font correction on, a font family outside the allowed list is rejected. The dialog
		/// is reopened only when the last dialog result was OK.
		/// </summary>
		private void myFontDialog_Apply(object sender, System.EventArgs e) {

			if(SIOParameter.EnableFontCorrection) {
				if(!this.CheckFontFamily((FontDialog)sender)) {
					MessageBox.Show("Tipo di font selezionato non corretto, selezionare un nuovo valore.","Font",MessageBoxButtons.OK,MessageBoxIcon.Stop);
					if(this._fontDialogResult==DialogResult.OK) {
						this.menuItemFont_Click(sender, e);
					}
					return;
				}
				if(!this.checkFontSize(((FontDialog)sender).Font)) {
					SIOParameter.ActualRenderingFont = CorrectFont(((FontDialog)sender).Font);
				}
			}
			// The font is rebuilt from the chosen family at a whole-point size. Math.Round rounds
			// halves to even, so 10.5 becomes 10 and 11.5 becomes 12.
			SIOParameter.ActualRenderingFont = new System.Drawing.Font(((FontDialog)sender).Font.FontFamily,(float)Math.Round(((FontDialog)sender).Font.Size,0));
			this._objInputMainManager.InputFont = this.GetActualRenderingFont();
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
		}

		/// <summary>
		/// Same checks as Apply; on success it also notifies help, saves the settings and processes
		/// pending messages.
		/// </summary>
		private void myFontDialog_Ok(object sender, System.EventArgs e) {

			if(SIOParameter.EnableFontCorrection) {
				if(!this.CheckFontFamily((FontDialog)sender)) {
					MessageBox.Show("Tipo di font selezionato non corretto, selezionare un nuovo valore.","Font",MessageBoxButtons.OK,MessageBoxIcon.Stop);
					if(this._fontDialogResult==DialogResult.OK) {
						this.menuItemFont_Click(sender, e);
					}
					return;
				}
				if(!this.checkFontSize(((FontDialog)sender).Font)) {
					SIOParameter.ActualRenderingFont = CorrectFont(((FontDialog)sender).Font);
				}
			}
			SIOParameter.ActualRenderingFont = new System.Drawing.Font(((FontDialog)sender).Font.FontFamily,(float)Math.Round(((FontDialog)sender).Font.Size,0));
			this._objInputMainManager.InputFont = this.GetActualRenderingFont();
			this.SetInvalidateArea(new Rectangle(0,0,80,24));
			this._mainForm.Invalidate(true);
			RenderFactory.NotifyHelp();
			SIOParameter.Store();
			Application.DoEvents();
		}
		
		/// <summary>
		/// Accepts only nine fixed family names, compared case-sensitively.
		/// </summary>
		private bool CheckFontFamily(FontDialog pFontDialog){
			bool isFontOK = false;
			//Se il tipo di font non è adatto canivello tutto
			string fontName = pFontDialog.Font.FontFamily.Name.ToString();
			isFontOK = (fontName.Equals("Courier New") || fontName.Equals("Microsoft Sans Serif") || fontName.Equals("Comic Sans MS") || fontName.Equals("Times New Roman") || fontName.Equals("Verdana") || fontName.Equals("Arial Black") || fontName.Equals("Arial Narrow") || fontName.Equals("Arial Unicode MS") || fontName.Equals("Arial"));
			return(isFontOK);
		}

		#region Informazioni
		private void menuItemInformazioni_Click(object sender, System.EventArgs e) {
			DisplayInfoMessage();
		}
		#endregion

		/// <summary>
		/// Key buttons from the toolbar. With an XML render active, the key is passed to it and
		/// nothing else runs; otherwise the key stops the current input when it is a stopping key.
		/// </summary>
		private void _mainToolBar_Click(object sender, System.EventArgs e) {
			if(RenderFactory.GetCurrentRender() is SispacXmlRender) {
				this._xmlRender = RenderFactory.GetCurrentRender();
				((SispacXmlRender)this._xmlRender).ToolbarClick(SIOMainToolbar.FindKeyDescriptor((int)((ToolsBarItem)sender).Tag));
				return;
			}
			Control objInputObject = null;
			SispacField storeCurrentField=null;
			if(RenderFactory.GetCurrentRender() is SispacXmlRender) {
				SispacXmlRender objSISpacXmlRender = (SispacXmlRender)RenderFactory.GetCurrentRender();
				try {		
					objInputObject = this._objInputMainManager.InputObject;
					this._objInputMainManager.InputObject = objSISpacXmlRender.GetInputObject();
					this._objInputMainManager.SetInputObjectText(objSISpacXmlRender.GetInputObject().Text);
					if(objSISpacXmlRender.GetColumnField()!=null) {
						storeCurrentField = this._objInputMainManager._inputField;
						this._objInputMainManager._inputField=objSISpacXmlRender.GetColumnField();
					}
				}
				catch(Exception) {
				}
			}
			// The slot stored in Tag leads to the key descriptor that the input manager tests.
			if(_objInputMainManager.ISKeyStopping(SIOMainToolbar.FindKeyDescriptor((int)((ToolsBarItem)sender).Tag))) {
				this._objInputMainManager.StopInput();
			}
			if((int)((ToolsBarItem)sender).Tag==10 && RenderFactory.GetCurrentRender() is SispacXmlRender) {
				SispacXmlRender objSispacXmlRender = (SispacXmlRender)RenderFactory.GetCurrentRender();
				try {
					objSispacXmlRender.GetInputObject().Text = this._objInputMainManager.InputObject.Text;
					objSispacXmlRender.GetInputObject().Focus();
					if(storeCurrentField!=null) {
						this._objInputMainManager._inputField=storeCurrentField;
					}
				}
				catch(Exception) {
				}
			}
			if(RenderFactory.GetCurrentRender() is SispacXmlRender) {
				this._objInputMainManager.InputObject = objInputObject;
			}
		}//fine _mainToolBar_Click

		/// <summary>
		/// Runs the action for a negative _sioIndex stored in the button's ImageIndex; values
		/// without a case do nothing.
		/// </summary>
		public void ExtraButton_Click(object sender, System.EventArgs e) {
			int index = ((ToolsBarItem)sender).ImageIndex;
			string login = string.Empty;
			switch (index) {
				// -1 and -2 start a console with one of two logins, using the same command
				// template as the Utilità menu.
				case -1:
					login = "wkiconsole";
					this.StartConsole(login);
					break;
				case -2:
					login = "wkidup";
					this.StartConsole(login);
					break;
				case -4:
					this.SetColors();
					break;
				case -5:
					this._objInputMainManager.AttivaGuidaOperativa();
					break;
				case -6:
					this.DisplayInfoMessage();
					break;
				case -7:
					Utils.AttivaLineaComando("_utils", "bcomunin", "TOOLBAR-COMMAN", "");
					break;
				// Programs started by name fail without any message when they cannot be found.
				case -8:
					try	{
						Process.Start("Excel");
					}
					catch {
					}
					break;
				case -9:
					try {
						Process.Start("WinWord");
					}
					catch {
					}
					break;
				// The button's check mark tracks whether the favourites panel is open; clearing
				// the mark closes the panel through HidePreferiti.
				case -10:
					((ToolsBarItem)sender).Checked = !((ToolsBarItem)sender).Checked;
					if(((ToolsBarItem)sender).Checked) {
						try {
							this._pref = new SIOPreferiti(SIOParameter.PreferitiFileName);
							this._pref.Dock = DockStyle.Left;
							this._pref.Width = 305;
							this._pref.Close += new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOPreferiti.CommandHandler(this.ClosePref);
							// The splitter is created once and kept across openings, while each
							// opening builds a new favourites panel.
							if(this._splitter == null) {
								this._splitter = new Splitter();
							}
							this._splitter.Left = this._pref.Right;
							this._splitter.Top = 0;
							this._splitter.Width = 3;
							this._splitter.Height = this._pref.Height;
							this._splitter.SplitterMoved += new SplitterEventHandler(SplitterMoved);
							this._splitter.BackColor = Color.Silver;
							this._splitter.BorderStyle = BorderStyle.FixedSingle;
							this._mainForm.Controls.Add(this._splitter);
							this._mainForm.Controls.Add(this._pref);
							this._pref.BringToFront();
							this._splitter.BringToFront();
							this._pref.InputFocus();
						}
						catch {
							// When the file cannot be loaded, the file name is cleared and button
							// 27, the favourites slot, is disabled.
							MessageBox.Show("Preferiti non accessibili","Attenzione",MessageBoxButtons.OK,MessageBoxIcon.Stop);
							((ToolsBarItem)sender).Checked = false;
							SIOParameter.PreferitiFileName = String.Empty;
							_mainToolBar.ToolItems[27].Enabled = false;
						}
					}
					else {
						this.HidePreferiti();
					}
					break;
				case -12:
					Utils.AttivaLineaComando("_utils", "bcomunin", "TOOLBAR-MAILER", "");
					break;
				// -13 clears the XML menu, then ends the current input with this button's key
				// descriptor.
				case -13:
					this._xmlRender = RenderFactory.GetCurrentRender();
					if((this._xmlRender != null) && (this._xmlRender is SispacXmlRender)) {
						((SispacXmlRender)this._xmlRender).ClearMenu();
					}
					_objInputMainManager.InputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int)((ToolsBarItem)sender).Tag);
					this._objInputMainManager.StopInput();
					break;
				case -14:
					Utils.AttivaLineaComando("_utils", "bmanbpsp", "", "");
					break;
				case -15:
					Utils.AttivaLineaComando("_utils", "bipsocap", "TOOLBAR", "");
					break;
				default:
					break;
			}

		}

		//Chiamate da post-it
		private void ClosePref() {
			// Called from the favourites panel's Close event, and it refocuses the current render.
			this.HidePreferiti();
		}//fine Close

		/// <summary>
		/// Keeps the panel and the splitter above the other controls after the splitter is dragged.
		/// </summary>
		private void SplitterMoved(Object sender, SplitterEventArgs e) {
			this._pref.BringToFront();
			((Splitter)sender).BringToFront();
		}//fine SplitterMoved

		public void HidePreferiti() {
			this.HidePreferiti(true);
		}//fine HidePreferiti

		/// <summary>
		/// Saves the favourites to their file, removes the panel and splitter, and clears the mark
		/// on button 27. Refocusing the current render is optional, and Accept passes false.
		/// </summary>
		public void HidePreferiti(bool pReFocus) {
			if(this._pref!=null) {
				if(this._pref.Visible) {
					this._pref.ScriviXml(SIOParameter.PreferitiFileName);
					this._mainForm.Controls.Remove(this._pref);
					this._mainForm.Controls.Remove(this._splitter);
					this._pref.Visible = false;
					this._mainToolBar.ToolItems[27].Checked  = false;
					if(pReFocus) {
						IRender objRender = RenderFactory.GetCurrentRender();
						objRender.InputFocus();
					}
				}
			}
		}//fine HidePreferiti

		/// <summary>
		/// Fills %LOGIN% in the configured command and splits it at the first space. For example,
		/// "startemul -x %LOGIN%" with "wkidup" runs PathLocale\..\bin\startemul with argument "-x
		/// wkidup".
		/// </summary>
		protected void StartConsole(string pLogin) {
			string cmd = SIOParameter.CmdAttEmulatore;
			if(cmd!=null && !cmd.Equals(String.Empty)) {
				// A null or empty template does nothing, and start failures are swallowed.
				cmd = cmd.Replace("%LOGIN%",pLogin);
				int index = cmd.IndexOf(" ");
				string exe;
				string arg;
				if(index < 0) {
					exe = cmd.Trim();
					arg = String.Empty;
				}
				else {
					exe = cmd.Substring(0, index).Trim();
					arg = cmd.Substring(index).Trim();
				}
				// Only the bare name "startemul" is resolved against the local path; other
				// executables are started as written.
				if(exe.Equals("startemul")) {
					exe = SIOParameter.PathLocale+@"\..\bin\" + exe;
				}
				try {
					Process.Start(exe, arg);
				}
				catch {
				}			//fine try
			}
		}//fine StartConsole
		#endregion

		/// <summary>
		/// Skipped while minimized. Otherwise it enforces a minimum or an aspect ratio, rebuilds
		/// the Graphics and grid mapping, scales the font, moves the input boxes and situation
		/// panel, and saves the size.
		/// </summary>
		private void Resize(object sender, System.EventArgs e) {
			if(this._mainForm.WindowState != System.Windows.Forms.FormWindowState.Minimized){
				//Se l'ambiente è 8894 la dimensione minima di elaborazione è di 1024
				if(SIOParameter.Framework.Equals("8894")) {
					// For framework "8894" the width is raised to 1024 and the height set to 70%
					// of it, 716 pixels after the cast.
					if(this._mainForm.Width <= 1024) {
						Application.DoEvents();
						// The handler unhooks itself while it changes the size, so those changes
						// do not run Resize again.
						this._mainForm.Resize -= new System.EventHandler(this.Resize);
						this._mainForm.Width = 1024;
						Application.DoEvents();
						this._mainForm.Height = (int)(this._mainForm.Width * 0.7f);
						this._mainForm.Height = (int)(this._mainForm.Width * 0.7f);
						this._mainForm.Resize += new System.EventHandler(this.Resize);
					}
				}

				else {
					// An MdiChild or external control derives its width from its height; for
					// example, a height of 576 gives a width of 800.
					if(SIOParameter.ActualRenderingType == SIOParameter.RenderingType.MdiChild || SIOParameter.ActualRenderingType == SIOParameter.RenderingType.ExternalControl) {
						this._mainForm.Width = (int)(this._mainForm.Height / 0.72);
					}
				}
				this.SetInvalidateArea(new Rectangle(0, 0, 80, 24));
				// The Graphics object is created again so drawing uses the surface's new size.
				this._formGraphics =this._mainForm.CreateGraphics();

				// The mapping must be recalculated before the font scaling below reads
				// LastResizeFactor.
				this._objCoordinateManager.Recalculate();

				//Aggiorniamo la dimensione della font dopo il ridimensionamento
				if(SIOParameter.Framework.Equals("8894"))
				{
					// Framework "8894" always uses 10-point text; the others scale the current
					// size by the resize factor.
					SIOParameter.ActualRenderingFont = new System.Drawing.Font(this.GetActualRenderingFont().FontFamily, 10.0f, this.GetActualRenderingFont().Style);	
				}
				else {
					SIOParameter.ActualRenderingFont = new System.Drawing.Font(this.GetActualRenderingFont().FontFamily, this.GetActualRenderingFont().Size*this._objCoordinateManager.LastResizeFactor, this.GetActualRenderingFont().Style);
				}

				//Per salvare i nuovi settaggi nel registry
				SIOParameter.MainFormSize = this._mainForm.Size;
				//Aggiorniamo l'InputObject con le nuove coordinate centrali
				if(RenderFactory.GetCurrentRender() is SispacMainRender) {
					// Input boxes are moved only while the main render is current; otherwise
					// another render owns the input.
					this._objInputMainManager.InputFont = this.GetActualRenderingFont();
					if(SIOParameter.ChromeLike){
						this._objInputMainManager.LocateInputObject(
							this._objCoordinateManager.RcTop(this._objInputMainManager.InputTopRC)+INPUT_OBJECT_PIXEL_CORRECTION+1,
							this._objCoordinateManager.RcLeft(this._objInputMainManager.InputLeftRC)+INPUT_OBJECT_PIXEL_CORRECTION+1,
							this._objCoordinateManager.RcHeight(this._objInputMainManager.InputHeightRC, this._objInputMainManager.InputTopRC)-INPUT_OBJECT_PIXEL_CORRECTION-2,
							(this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION-2 > 0 ? 
							this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION-2 : 0));
						this.TextBoxHighLight(_formGraphics, new Rectangle(this._objInputMainManager.InputLeftRC, this._objInputMainManager.InputTopRC, this._objInputMainManager.InputWidthRC, 1));
					}
					else {
						this._objInputMainManager.LocateInputObject(this._objCoordinateManager.RcTop(this._objInputMainManager.InputTopRC)+INPUT_OBJECT_PIXEL_CORRECTION, 
							this._objCoordinateManager.RcLeft(this._objInputMainManager.InputLeftRC)+INPUT_OBJECT_PIXEL_CORRECTION, 
							this._objCoordinateManager.RcHeight(this._objInputMainManager.InputHeightRC, this._objInputMainManager.InputTopRC)-INPUT_OBJECT_PIXEL_CORRECTION, 
							(this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION > 0 ?
							this._objCoordinateManager.RcWidth(this._objInputMainManager.InputWidthRC, this._objInputMainManager.InputLeftRC)-INPUT_OBJECT_PIXEL_CORRECTION : 0));
					}
					// The limbo control is placed one pixel below its top row, and its size is
					// computed from its character size and location.
					this._objInputLimboManager.LocateLimboObject(this._objCoordinateManager.RcTop(this._objInputLimboManager._limbo.LocationInChar.Y)+1, this._objCoordinateManager.RcLeft(this._objInputLimboManager._limbo.LocationInChar.X),
						this._objCoordinateManager.RcHeight(this._objInputLimboManager._limbo.SizeInChar.Height,this._objInputLimboManager._limbo.LocationInChar.Y),
						this._objCoordinateManager.RcWidth(this._objInputLimboManager._limbo.SizeInChar.Width,this._objInputLimboManager._limbo.LocationInChar.X));
					// The limbo command box sits 2 pixels under the limbo, over its last three
					// columns.
					if(_objInputLimboManager.InputVisible){
						this._objInputLimboManager.LocateInputObject(this._objInputLimboManager._limbo.Bottom + 2, 
							this._objCoordinateManager.RcLeft(this._objInputLimboManager._limbo.LocationInChar.X+this._objInputLimboManager._limbo.SizeInChar.Width-3), 
							this._objCoordinateManager.RcHeight(1),
							this._objCoordinateManager.RcWidth(3));
					}
					if((this._objInputMainManager != null) && (this._objInputMainManager.InputVisible)) {
						this._objInputMainManager.InputFocus();
					}
				}
				this._mainForm.Invalidate();
				// Help is notified only when help is open in the new modality.
				if(RenderFactory.GetOpenHelpNewModality()) {
					RenderFactory.NotifyHelp();
				}
				// The situation panel is moved only while it is visible, using the same layout
				// rules as LimboAccept.
				if(this._situazionePanel!=null){
					if (this._situazionePanel.Visible){
						this._situazionePanel.Top = this._objCoordinateManager.RcTop(23 - this._situazione.Count);
						this._situazionePanel.Height = this._objCoordinateManager.RcHeight(this._situazione.Count);
						this._situazionePanel.Left = this._objCoordinateManager.RcLeft(41);
						this._situazionePanel.Width = this._objCoordinateManager.RcWidth(SITUAZIONE_PANEL_WIDTH);
						this._situazionePanel.Font = new Font("Verdana",GetActualRenderingFont().Size -1);
					}
				}
				// Size and font are saved only for a real Form.
				if(this._mainForm is Form) {
					SIOParameter.Store();
				}
			}
		}

		/// <summary>
		/// Shows the short date and the long time in panel 1.
		/// </summary>
		private void timeClock_Tick(object sender, System.EventArgs e) {
			this._mainStateBar.Panels[1].Text = DateTime.Now.ToShortDateString() + "   " + DateTime.Now.ToLongTimeString();
		}

		/// <summary>
		/// Sets the position again once the form has loaded, hooks LocationChanged, and recomputes
		/// the mapping for the loaded size.
		/// </summary>
		private void SispacMainRender_Load(object sender, System.EventArgs e) {
			if(SIOParameter.LockedWindow) {
				this._mainForm.Top = 0;
				this._mainForm.Left = 0;
			}
			else {
				this._mainForm.Top = SIOParameter.MainFormPosition.Y;
				this._mainForm.Left = SIOParameter.MainFormPosition.X;
			}
			this._mainForm.LocationChanged += new System.EventHandler(SispacMainRender_LocationChanged);
			this._objCoordinateManager.Recalculate();
		}

		#region Accept di un campo
		/// <summary>
		/// Collects one field's value. The method handles line-24 prompts, places the input box
		/// over the field, then runs either the accpocor scroll selection or plain editing. It
		/// returns the value and the key code through the ref parameters and updates the grid.
		/// </summary>
		public override void Accept(SispacLayout pLayout, SispacField pInputField, ref string pInputValue, ref int pSIOKeyCode, byte[] pGroupField) {
			// Accept.Initialize receives this render before any ScrollAccept call below.
			VALLAREX.SIO.Client.Render.Accept.Initialize(this);
			int topInput, leftInput, widthInput, heightInput;
			SispacField selectedField = null;
			int startKeyCode = pSIOKeyCode;
			SIOKeyDescriptor keyDescriptor = null;
			// Light mode refreshes the studio status in the status bar before each input.
			if(SIOParameter.SoldeBexLight) {
				IRender objRender = RenderFactory.GetMainRender();
				((SispacMainRender)objRender).UpdateStatusBar();
			}

			//Gestione del messaggio di linea 24
			if(!SIOParameter.SoldeBexLight || this._acceptLinea24) {
				string messaggio = Utils.BAToString(SIOEndCall.Messaggio);
				// A message starting with "." and ending with this prompt is treated as a change
				// confirmation on any row.
				if(messaggio.StartsWith(".") && messaggio.EndsWith("CONFERMA VARIAZIONE (S/N):")) {
					this.ConfirmLinea24("CONFERMA VARIAZIONE (S/N):", MessageBoxDefaultButton.Button1, ref pInputValue, ref pSIOKeyCode);
					return;
				}
				// The field's screen row, 1-based; the prompt table below applies only on row 24.
				int rigaInput = pInputField.Riga + pLayout.Startlin + 1;
				if(rigaInput == 24) {
					// Information messages are shown in a box and answered with an empty value and
					// Enter; confirmations become Yes/No boxes whose answer returns S or N.
					switch(messaggio.TrimStart(new char[] { ' '})) {
						case "CODICE PRENOTATO DA ALTRO TERMINALE ":
						case "CALCOLO INESEGUIBILE!!":
						case "NON ESISTONO RECORDS DA STAMPARE":
							this.DisplayLinea24Msg("");
							MessageBox.Show(messaggio.TrimStart(new char[] { ' '}), "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
							// The descriptor found for 13, the virtual-key code of Enter, with no
							// modifiers supplies the returned key code.
							pSIOKeyCode = SIOMainToolbar.FindKeyDescriptor(13, false, false, false)._sioCode;
							pInputValue = "";
							this.EmptyKeyboardBuffer();
							this.ResetInvalidateArea();
							Application.DoEvents();
							return;
						// For these prompts Yes is the default button.
						case "CONFERMA CARICAMENTO (S/N):":
						case "CONFERMA VARIAZIONE (S/N):":
						case "CONFERMA IMPOSTAZIONI (S/N):":
						case "CONFERMA DATI (S/N):":
							this.ConfirmLinea24(messaggio, MessageBoxDefaultButton.Button1, ref pInputValue, ref pSIOKeyCode);
							return;
						// For these prompts No is the default button (Button2), so a quick Enter
						// does not confirm the action.
						case "CONFERMA CANCELLAZIONE (S/N):":
						case "CONFERMA USCITA SENZA REGISTRAZIONE (S/N):":
						case "CONFERMA UTILIZZO CREDITO (S/N):":
							this.ConfirmLinea24(messaggio, MessageBoxDefaultButton.Button2, ref pInputValue, ref pSIOKeyCode);
							return;
						default:
							this.DisplayLinea24Msg(messaggio);
							break;
					}
				}
				else {
					this.DisplayLinea24Msg(messaggio);
				}
			}

			//Posizionamento dell'oggetto di input
			bool accpocorCursor = pInputField.IsInputAccpocor() && (pInputField.TabF.StartsWith("+") || pInputField.TabF.StartsWith("<"));
			// An accpocor cursor keeps the previous InputTopRC; every other field moves it to the
			// field's 1-based row.
			if(!accpocorCursor) {
				this._objInputMainManager.InputTopRC = pInputField.Riga + pLayout.Startlin + 1;
			}
			// Column of the input, 1-based: field column plus the field's tab offset plus the
			// layout's start column, plus one.
			this._objInputMainManager.InputLeftRC = pInputField.Colonna + pInputField.TabCol + pLayout.Startcol + 1;
			this._objInputMainManager.InputWidthRC = pInputField.VideoFieldSize();
			this._objInputMainManager.InputHeightRC = 1;
			// Accpocor cursors put the box just below the status bar top and send it behind other
			// controls, so keys are read while the grid shows the selection.
			if(accpocorCursor) {
				topInput = this._mainStateBar.Top + 3;
				leftInput = this._objCoordinateManager.RcLeft(pInputField.Colonna + pLayout.Startcol + 1);
				heightInput = this._objCoordinateManager.RcHeight(1, pInputField.Riga + 1);
				if(this._objInputMainManager.InputWidthRC > 0) {
					widthInput = this._objCoordinateManager.RcWidth(pInputField.VideoFieldSize(), pInputField.Colonna + 1) + (int)(this._objCoordinateManager.CharSize.Width / 3f);
				}
				else {
					widthInput = 0;
				}
			}
			else if(SIOParameter.ChromeLike) {
				// ChromeLike insets the box by one more pixel, and its width runs from one pixel
				// inside the first cell to one pixel before the cell after the field.
				topInput = this._objCoordinateManager.RcTop(pInputField.Riga + pLayout.Startlin + 1) + INPUT_OBJECT_PIXEL_CORRECTION + 1;
				leftInput = this._objCoordinateManager.RcLeft(pInputField.Colonna + pInputField.TabCol + pLayout.Startcol + 1) + INPUT_OBJECT_PIXEL_CORRECTION + 1;
				heightInput = this._objCoordinateManager.RcHeight(1, pInputField.Riga + pLayout.Startlin + 1) - INPUT_OBJECT_PIXEL_CORRECTION - 2;
				if(this._objInputMainManager.InputWidthRC > 0) {
					Point startPoint = new Point(this._objCoordinateManager.RcLeft(pInputField.Colonna + pInputField.TabCol + pLayout.Startcol + 1) + 1, this._objCoordinateManager.RcTop(pInputField.Riga + pLayout.Startlin + 1) + 1);
					Point endPoint = new Point(this._objCoordinateManager.RcLeft(pInputField.Colonna + pInputField.TabCol + pLayout.Startcol + 1 + pInputField.VideoFieldSize()) - 1, this._objCoordinateManager.RcTop(pInputField.Riga + pLayout.Startlin + 1) + 1);
					widthInput = endPoint.X - startPoint.X - 1;
				}
				else {
					widthInput = 0;
				}
			}
			else {
				// Standard placement insets top and left by the correction and shrinks height and
				// width by it. A zero-width field gets a zero-width box.
				topInput = this._objCoordinateManager.RcTop(pInputField.Riga + pLayout.Startlin + 1) + INPUT_OBJECT_PIXEL_CORRECTION;
				leftInput = this._objCoordinateManager.RcLeft(pInputField.Colonna + pInputField.TabCol + pLayout.Startcol + 1) + INPUT_OBJECT_PIXEL_CORRECTION;
				heightInput = this._objCoordinateManager.RcHeight(1, pInputField.Riga + pLayout.Startlin + 1) - INPUT_OBJECT_PIXEL_CORRECTION;
				if(this._objInputMainManager.InputWidthRC > 0) {
					widthInput = this._objCoordinateManager.RcWidth(pInputField.VideoFieldSize(), pInputField.Colonna + 1) - INPUT_OBJECT_PIXEL_CORRECTION;
				}
				else {
					widthInput = 0;
				}
			}
			// The rendering font is applied both to the manager and directly to its text box.
			this._objInputMainManager.InputFont = this.GetActualRenderingFont();
			VALLAREXTextBox inputTextBox = this._objInputMainManager.GetTextBoxObject();
			if(inputTextBox != null) {
				inputTextBox.Font = this.GetActualRenderingFont();
			}
			this._objInputMainManager.LocateInputObject(topInput, leftInput, heightInput, widthInput);
			// Called after LocateInputObject so the accpocor box stays behind other controls.
			if(accpocorCursor) {
				this._objInputMainManager.InputSendToBack();
			}
			// SIOToolBarDraw reads this field's TabF, so it is set before the toolbar is drawn.
			this._objInputMainManager._inputField = pInputField;
			this.SIOToolBarDraw();
			// Any open popup is disabled and popped, so the field's input takes over.
			if(this._popupForm != null) {
				this._popupForm.Enabled = false;
				this.PopupForm = null;
			}

			// Accpocor fields pick one row of a scroll list instead of taking typed text.
			if(pInputField.IsInputAccpocor()) {
				// Light mode reads once with an empty starting value and returns at once.
				if(SIOParameter.SoldeBexLight) {
					pInputValue = String.Empty;
					bool showInput = !accpocorCursor;
					string previousValue = pInputValue;
					this._objInputMainManager.CurrentLayout = pLayout.GetId();
					keyDescriptor = this._objInputMainManager.StartInput(ref pInputValue, true, showInput);
					this._objInputMainManager.CurrentLayout = String.Empty;
					pSIOKeyCode = keyDescriptor._sioCode;
					// With an empty starting value, key 271 becomes 270 when any text was entered.
					if(pSIOKeyCode == 271 && !pInputValue.Equals(previousValue)) {
						pSIOKeyCode = 270;
					}
					this._objInputMainManager.InputVisible = false;
					return;
				}

				// Group bytes used by later ScrollAccept calls; the first-call branch below may
				// replace them with the cached message.
				byte[] groupField = pGroupField;
				int currentIndex;
				// The same layout and field as last time continue the session. The stored
				// selection field, or the field itself, is read from the screen.
				if(pLayout.GetId().Equals(this._currAccpocorFormat) && pInputField.Nome.Equals(this._currAccpocorField)) {
					string selectionValue;
					if(this._currAccpocorSelection.Trim().Equals("")) {
						selectionValue = Utils.BAToString(this.ReadField(pLayout, pLayout.GetField(this._currAccpocorField))).Trim();
					}
					else {
						try {
							selectionValue = Utils.BAToString(this.ReadField(pLayout, pLayout.GetField(this._currAccpocorSelection))).Trim();
						}
						catch {
							selectionValue = Utils.BAToString(this.ReadField(pLayout, pLayout.GetField(this._currAccpocorField))).Trim();
						}
					}
					byte[] plusMessage = Utils.StringToBA("+");
					// A one-byte group field opens with a "+" message. Input equal to the stored
					// message reuses it; any other input is replaced by the stored message.
					if(groupField.Length == 1) {
						currentIndex = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, 'I', Utils.IntToBA(startKeyCode, 4), pInputValue, plusMessage);
					}
					else if(pGroupField.Equals(this._accpocorMessage)) {
						currentIndex = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, 'I', Utils.IntToBA(startKeyCode, 4), pInputValue, groupField);
					}
					else {
						groupField = this._accpocorMessage;
						currentIndex = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, 'I', Utils.IntToBA(startKeyCode, 4), pInputValue, this._accpocorMessage);
					}
					this._initAccpocor = false;
				}
				else {
					// A new session records the layout and field. The group bytes first seen for
					// them are cached, and later sessions reuse the cached copy.
					this._currAccpocorFormat = pLayout.GetId();
					this._currAccpocorField = pInputField.Nome;
					string accpocorKey = this._currAccpocorFormat + this._currAccpocorField;
					if(this._accpocorMessages[accpocorKey] != null) {
						this._accpocorMessage = (byte[])this._accpocorMessages[accpocorKey];
						groupField = this._accpocorMessage;
					}
					else {
						this._accpocorMessages.Add(accpocorKey, pGroupField);
						this._accpocorMessage = pGroupField;
					}
					// 'I' opens the scroll list. The index returned is the row selected at the
					// start.
					currentIndex = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, 'I', Utils.IntToBA(startKeyCode, 4), pInputValue, this._accpocorMessage);
					this._initAccpocor = true;
				}
				// The starting value is kept so that later a changed value can be matched against
				// the screen.
				string startValue = pInputValue;
				this.ResetInvalidateArea();

				bool charSelected = false;
				// Reads keys until a character picks a row or a stopping or cancel key ends the
				// loop. Scroll keys move the selection; other keys are ignored.
				while(true) {
					pInputValue = "";
					bool showInput = !accpocorCursor;
					this._objInputMainManager.CurrentLayout = pLayout.GetId();
					keyDescriptor = this._objInputMainManager.StartInput(ref pInputValue, true, showInput);
					pSIOKeyCode = keyDescriptor._sioCode;
					// A single byte is typed text; longer or empty input is treated as a function
					// key.
					byte[] inputBytes = Utils.StringToBA(pInputValue);
					if(inputBytes.Length == 1) {
						byte inputChar = inputBytes[0];
						// Only ASCII letters and digits count. Any other single character is
						// ignored and input restarts.
						bool isAlphaNumeric = (inputChar >= 65 && inputChar <= 90) || (inputChar >= 97 && inputChar <= 122) || (inputChar >= 48 && inputChar <= 57);
						if(!isAlphaNumeric) {
							continue;
						}
						// A TabF starting with '<' enables search by character. 'C' returns the
						// matching row index, or a negative value when no row matches, and then
						// the previous index is kept.
						if(pInputField.TabF[0] == '<') {
							int previousIndex = currentIndex;
							currentIndex = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, 'C', Utils.IntToBA(startKeyCode, 4), pInputValue, groupField);
							if(currentIndex >= 0) {
								selectedField = (SispacField)pLayout.GetField(currentIndex);
								// Picked rows are returned as accpocor#text#name; for example,
								// text "ABC" on field F05 gives "accpocor#ABC#F05".
								pInputValue = "accpocor#" + pInputValue + "#" + selectedField.Nome;
								this._initAccpocor = true;
								charSelected = true;
								break;
							}
							currentIndex = previousIndex;
						}
					}
					else if(this._objInputMainManager.ISKeyScroll(keyDescriptor)) {
						// The key's 1-based _sioIndex selects its action character in TabF. Only
						// '-', '+', '<' and '>' move the list, so other keys do nothing.
						char scrollAction = pInputField.TabF[keyDescriptor._sioIndex - 1];
						if(scrollAction != '-' && scrollAction != '+' && scrollAction != '<' && scrollAction != '>') {
							continue;
						}
						if(pInputField.IsInputAccpocor()) {
							currentIndex = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, scrollAction, Utils.IntToBA(startKeyCode, 4), pInputValue, groupField);
						}
						// Repaints after each scroll so the new selection is visible.
						this.Show(null);
					}
					else if(this._objInputMainManager.ISKeyStopping(keyDescriptor) || this._objInputMainManager.ISKeyCancel(keyDescriptor)) {
						break;
					}
				}

				// Without a pick by character, the final key decides the value.
				if(!charSelected) {
					this._objInputMainManager.InputVisible = false;
					// 27 is the Windows virtual-key code for Escape. A '-' list returns "accpocor
					// "; other lists return the text and name of the current row.
					if(keyDescriptor._winCode == 27) {
						if(pInputField.TabF[0] == '-') {
							pInputValue = "accpocor ";
						}
						else {
							selectedField = (SispacField)pLayout.GetField(currentIndex);
							string fieldText = this.ReadScreenText(pLayout.Startlin + selectedField.Riga, pLayout.Startcol + selectedField.Colonna, pInputField.VideoFieldSize());
							pInputValue = "accpocor#" + fieldText + "#" + selectedField.Nome;
						}
						this._initAccpocor = true;
					}
					else {
						// With a stopping key and empty input, the current row is returned: a '-'
						// list returns only "accpocor" plus the field name, other lists return
						// text and name.
						if(this._objInputMainManager.ISKeyStopping(keyDescriptor)) {
							this._objInputMainManager.StopInput();
							if(pInputValue.Equals("")) {
								selectedField = (SispacField)pLayout.GetField(currentIndex);
								if(pInputField.TabF.StartsWith("-")) {
									pInputValue = "accpocor" + selectedField.Nome;
									this._initAccpocor = true;
								}
								else {
									string fieldText = this.ReadScreenText(pLayout.Startlin + selectedField.Riga, pLayout.Startcol + selectedField.Colonna, pInputField.VideoFieldSize());
									pInputValue = "accpocor#" + fieldText + "#" + selectedField.Nome;
								}
							}
							else {
								SispacField currField = null;
								// Typed text is matched against selection fields that pass the
								// filter (0 matches any attribute). A changed value on a '-' list
								// must match the screen text at that field.
								for(int fieldIndex = 0; fieldIndex < pLayout.Numcampi; fieldIndex++) {
									currField = (SispacField)pLayout.GetField(fieldIndex);
									if(currField.IsSelezioneAccpocor()) {
										if(VALLAREX.SIO.Client.Render.Accept._filter == currField.Attributo || VALLAREX.SIO.Client.Render.Accept._filter == 0) {
											if(!startValue.Equals(pInputValue) && pInputField.TabF.StartsWith("-")) {
												string screenText = this.ReadScreenText(pLayout.Startlin + currField.Riga, pLayout.Startcol + currField.Colonna, pInputValue.Trim().Length);
												if(!screenText.Equals(pInputValue)) {
													continue;
												}
												pInputValue = "accpocor" + currField.Nome;
												break;
											}
											// Otherwise the current row's text is read over the
											// typed length and returned with its name.
											currField = (SispacField)pLayout.GetField(currentIndex);
											string currText = this.ReadScreenText(pLayout.Startlin + currField.Riga, pLayout.Startcol + currField.Colonna, pInputValue.Trim().Length);
											pInputValue = "accpocor#" + currText + "#" + currField.Nome;
											this._initAccpocor = true;
											break;
										}
									}
								}
								// When no selection field matched, the value becomes
								// accpocor?name?text, naming the current row and keeping the text.
								if(!pInputValue.StartsWith("accpocor")) {
									currField = (SispacField)pLayout.GetField(currentIndex);
									pInputValue = "accpocor?" + currField.Nome + "?" + pInputValue;
								}
							}
							// 'F' ends the scroll session with the final value and the stored
							// group message.
							VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, 'F', Utils.IntToBA(startKeyCode, 4), pInputValue, this._accpocorMessage);
						}
						else {
							// Cancel returns "accpocor " and forgets the session, so the next call
							// starts a new one.
							pInputValue = "accpocor ";
							this._currAccpocorFormat = "";
							this._currAccpocorField = "";
							this._initAccpocor = true;
						}
						// The full grid is invalidated because the list selection may have changed
						// anywhere.
						this.SetInvalidateArea(new Rectangle(0, 0, 80, 24));
					}
				}
				this._objInputMainManager.CurrentLayout = String.Empty;
			}
			else {
				// Plain fields start from what the screen shows: numbers are trimmed, blank
				// numbers become Len zeros (Len 5 gives "00000"), blank text becomes empty.
				byte[] fieldValue = this.ReadField(pLayout, pInputField);
				string fieldText = Utils.BAToString(fieldValue);
				if(!fieldText.Trim().Equals("")) {
					if(pInputField.IsNum()) {
						pInputValue = fieldText.Trim();
					}
					else {
						pInputValue = fieldText;
					}
				}
				else if(pInputField.IsNum()) {
					for(int i = 0; i < pInputField.Len; i++) {
						fieldValue[i] = 48;
					}
					pInputValue = Utils.BAToString(fieldValue);
				}
				else {
					pInputValue = "";
				}
				// NewField is cleared so the input loop below runs at least once.
				this._objInputMainManager.NewField = "";
				keyDescriptor = null;
				// A pending full repaint after hidden XML is done before the field is highlighted.
				if(this._xmlHidden) {
					this._xmlHidden = false;
					this.ResetInvalidateArea();
					this.WinPrint(this._mainForm, this.GetInvalidateArea());
					Application.DoEvents();
				}
				this.TextBoxHighLight(_formGraphics, new Rectangle(pInputField.Colonna + pInputField.TabCol + pLayout.Startcol + 1, pInputField.Riga + pLayout.Startlin + 1, pInputField.VideoFieldSize(), 1));
				// StartInput runs again whenever it leaves NewField different from this field's
				// name; each pass first sets NewField back to the field's name.
				while(this._objInputMainManager.NewField != pInputField.Nome) {
					this._objInputMainManager.NewField = pInputField.Nome;
					this._objInputMainManager.CurrentLayout = pLayout.GetId();
					keyDescriptor = this._objInputMainManager.StartInput(ref pInputValue, false, true, pSIOKeyCode);
				}
				this._objInputMainManager.CurrentLayout = String.Empty;
				// The entered value is logged unless the field is invisible.
				if(!pInputField.IsInvisible()) {
					SIOLog.WriteMessage("pInputValue " + pInputValue);
				}
				if(SIOParameter.ChromeLike) {
					this.TextBoxRefresh(_formGraphics, new Rectangle(pInputField.Colonna + pInputField.TabCol + pLayout.Startcol + 1, pInputField.Riga + pLayout.Startlin + 1, pInputField.VideoFieldSize(), 1));
				}
				if(pInputValue == null) {
					pInputValue = "";
				}
				// Values longer than the field's on-screen size are cut to that size.
				if(pInputValue.Length > pInputField.VideoFieldSize()) {
					pInputValue = pInputValue.Substring(0, pInputField.VideoFieldSize());
				}
				this._objInputMainManager.InputVisible = false;
				pSIOKeyCode = keyDescriptor._sioCode;
				// In ChromeLike mode, when an assistant was visible, the rest of the row after the
				// field is repainted.
				if(SIOParameter.ChromeLike) {
					if(this._objInputMainManager.FieldAssistantObjectVisible || this._objInputMainManager.CalendarAssistantObjectVisible || this._objInputMainManager.SelectionAssistantObjectVisible) {
						int startColAfterField = pLayout.Startcol + pInputField.Colonna + pInputField.VideoFieldSize();
						this.WinPrint(this._mainForm, new Rectangle(startColAfterField, pLayout.Startlin + pInputField.Riga, 80 - startColAfterField, 1));
					}
				}
				// Light mode only repaints the field's area and leaves its contents to the caller.
				if(SIOParameter.SoldeBexLight) {
					int startrow = pLayout.Startlin - GetStartRow() + pInputField.Riga;
					int startcol = pLayout.Startcol - GetStartCol() + pInputField.Colonna;
					int attCol = pInputField.TabCol;
					int fieldLen = pInputField.VideoFieldSize();
					Rectangle tmpInvalidateArea = new Rectangle(startcol, startrow, fieldLen + attCol, 1);
					this.SetInvalidateArea(tmpInvalidateArea);
					this.Show(null);
					Application.DoEvents();
				}
				else if(pInputValue.Equals(String.Empty)) {
					// An empty numeric value is still formatted and printed; an empty text field
					// is cleared.
					if(pInputField.IsNum()) {
						byte[] displayValue = SIOConversion.AcceptToDisplayFormat(pInputField, Utils.StringToBA(pInputValue));
						this.PrintField(pLayout, pInputField, displayValue);
					}
					else {
						this.ClearField(pLayout, pInputField);
					}
				}
				else {
					byte[] displayValue = SIOConversion.AcceptToDisplayFormat(pInputField, Utils.StringToBA(pInputValue));
					this.PrintField(pLayout, pInputField, displayValue);
				}
			}
			// Favourites are closed without refocusing, because this Accept is ending.
			this.HidePreferiti(false);
			// The picked row's name is kept for the next session. A session start without a pick
			// empties it.
			if(this._initAccpocor && selectedField != null) {
				this._currAccpocorSelection = selectedField.Nome;
			}
			else if(this._initAccpocor && selectedField == null) {
				this._currAccpocorSelection = "";
			}
			this._initAccpocor = false;
			// Combo values are dropped so they do not carry over to the next field.
			this._objInputMainManager.ComboValues(null);
			if(!SIOParameter.SoldeBexLight) {
				SispacRender._winImage.SetCharsAt(23, 1, new String(' ', 79), 0);
			}
			this._lastInputField = pInputField;
		}

		private void ConfirmLinea24(string pMessage, MessageBoxDefaultButton pDefaultButton, ref string pInputValue, ref int pSIOKeyCode) {
			this.EmptyKeyboardBuffer();
			this._xmlRender = RenderFactory.GetXmlRender();
			if(this._xmlRender != null) {
				((SispacXmlRender)this._xmlRender).EmptyKeyboardBuffer();
			}
			this.DisplayLinea24Msg("");
			string domanda = pMessage.TrimStart(new char[] { ' '});
			// The last seven characters, a space and "(S/N):", become " ?". For example, "CONFERMA
			// DATI (S/N):" (20 chars) becomes "CONFERMA DATI ?".
			domanda = domanda.Substring(0, domanda.TrimStart(new char[] { ' '}).Length - 7) + " ?";
			if(MessageBox.Show(domanda, "Scelta", MessageBoxButtons.YesNo, MessageBoxIcon.Question, pDefaultButton) == DialogResult.No) {
				pInputValue = "N";
			}
			else {
				pInputValue = "S";
			}
			pSIOKeyCode = SIOMainToolbar.FindKeyDescriptor(13, false, false, false)._sioCode;
			// Keys pressed while the box was open are discarded.
			this.EmptyKeyboardBuffer();
			this.ResetInvalidateArea();
			Application.DoEvents();
		}

		/// <summary>
		/// Builds a string from pLength grid cells starting at the given 0-based row and column.
		/// The first cell is always read, so a length of 0 or less still returns one character.
		/// </summary>
		private string ReadScreenText(int pRow, int pCol, int pLength) {
			string text = Convert.ToString(Convert.ToChar(SispacRender._winImage.GetCharAt(pRow, pCol)));
			for(int i = 1; i < pLength; i++) {
				text += Convert.ToString(Convert.ToChar(SispacRender._winImage.GetCharAt(pRow, pCol + i)));
			}
			return text;
		}
		#endregion

		/// <summary>
		/// With grid details on, panel 0 shows the 1-based column and row under the mouse, the
		/// cell's character and attributes, the accept format, the memory in use and the guide
		/// state.
		/// </summary>
		private void SispacMainRender_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(SIOParameter.EnableGridDetail) {
				// The column is counted back by two cells, and the row is measured below the menu
				// bar and toolbar, plus one.
				int rcX = (int)((e.X/this._objCoordinateManager.CharSize.Width)-2);
				int rcY = (int)((e.Y-this._mainMenuBar.Height-this._mainToolBar.Height)/this._objCoordinateManager.CharSize.Height)-(-1);
				if(rcX>0 && rcX<=SispacRender._winImage.WinImageSize.Width && rcY>0 && rcY<=SispacRender._winImage.WinImageSize.Height) {
					// A full collection is forced before the memory figure is read.
					GC.Collect();
					// The cell attribute is shown through two fixed masks, and values of 128 or
					// more are flagged, exactly as the masks in this line give them.
					this._mainStateBar.Panels[0].Text = rcX+" | "+rcY+" - CHAR: "+SispacRender._winImage.GetCharAt(rcY-1, rcX-1)+" - ATTR(G): "+(SispacRender._winImage.GetAttributeAt(rcY-1, rcX-1)& 0x4D)+" - ATTR(F): "+(SispacRender._winImage.GetAttributeAt(rcY-1, rcX-1)& 0x32);
					this._mainStateBar.Panels[0].Text+=(SispacRender._winImage.GetAttributeAt(rcY-1, rcX-1)>= 128)?" - TAPPO - ": " - NO - ";
					this._mainStateBar.Panels[0].Text += " - Accept: '"+SIOParameter.SIOAcceptFormat+"'";
					this._mainStateBar.Panels[0].Text += " - Memory: '"+GC.GetTotalMemory(true)+"'";
					this._mainStateBar.Panels[0].Text+=" - GO: "+(int)SIOParameter.StatoGuidaOperativa;
				}
				else {
					this._mainStateBar.Panels[0].Text = "";
				}
			}
		}

		/// <summary>
		/// Disables every button except the last two items of the toolbar list.
		/// </summary>
		public void SIOToolBarDisable() {
			for(int i=0;i<this._mainToolBar.ToolItems.Count-2;i++) {
				this._mainToolBar.ToolItems[i].Enabled = false;
			}
		}

		/// <summary>
		/// Enables buttons for the current input field. Key buttons are enabled when the field's
		/// TabF allows their key; special buttons follow settings; with no field every button stays
		/// disabled.
		/// </summary>
		private void SIOToolBarDraw() {
			for(int i=0;i<this._mainToolBar.ToolItems.Count-2;i++) {
				this._mainToolBar.ToolItems[i].Enabled = false;
				if(this._objInputMainManager._inputField!=null) {
					// The 1-based toolbar slot i+1 gives the button's key descriptor.
					int currSioIndex = SIOMainToolbar.FindKeyDescriptor(i+1)._sioIndex;
					SIOKeyDescriptor item = SIOMainToolbar.FindKeyDescriptor(i+1);
					if(currSioIndex>=0) {
						// TabF holds one action character per key at _sioIndex-1, and the code for
						// action 0 marks a key the field does not accept.
						if(this._objInputMainManager._inputField.TabF[currSioIndex-1] != SIOMainToolbar.GetSIOKeyActionCode(0)) {
							this._mainToolBar.ToolItems[i].Enabled = true;
							// Unshifted F7, F8 and F9 (virtual keys 118-120) and the FunzFree04
							// key take their descriptions and tooltips from the four free function
							// texts.
							if(item._winCode == 118 && !item._reqShift && !item._reqAlt && !item._reqControl) {
								item._keyDescription = Utils.BAToString(SIOEndCall.FunzFree1);
								SIOMainToolbar.UpdateKeyDescriptor(item);
								this._mainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree1);
							}
							else {
								if(item._winCode == 119 && !item._reqShift && !item._reqAlt && !item._reqControl) {
									item._keyDescription = Utils.BAToString(SIOEndCall.FunzFree2);
									SIOMainToolbar.UpdateKeyDescriptor(item);
									this._mainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree2);
								}
								else {
									if(item._winCode == 120 && !item._reqShift && !item._reqAlt && !item._reqControl) {
										item._keyDescription = Utils.BAToString(SIOEndCall.FunzFree3);
										SIOMainToolbar.UpdateKeyDescriptor(item);
										this._mainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree3);
									}
									else {
										if(item._winCode == SIOMainToolbar.GetFunzFree04()._winCode && !item._reqShift && !item._reqAlt && !item._reqControl) {
											item._keyDescription = Utils.BAToString(SIOEndCall.FunzFree4);
											SIOMainToolbar.UpdateKeyDescriptor(item);
											this._mainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree4);
										}
									}
								}
							}
						}
					}
					else {
						// Special buttons by 0-based slot: 24 depends on Concentratore, 27 on
						// Preferiti, 17 is always off, 23 on Mail, 15 on MyHomePage and 31 on
						// AnnoFiscale.
						if(i==24) {
							this._mainToolBar.ToolItems[i].Enabled = SIOParameter.Concentratore;
						}
						else {
							if(i==27) {
								if(SIOParameter.Preferiti) {
									this._mainToolBar.ToolItems[i].Enabled = true;
								}
								else {
									this._mainToolBar.ToolItems[i].Enabled = false;
								}
							}
							else {
								if(i==17) {
									this._mainToolBar.ToolItems[i].Enabled = false;
								}
								else {
									if(i==23) {
										this._mainToolBar.ToolItems[i].Enabled = SIOParameter.Mail;
									}
									else {
										if(i==15) {
											this._mainToolBar.ToolItems[i].Enabled = SIOParameter.MyHomePage;
										}
										else {
											if(i==31) {
												this._mainToolBar.ToolItems[i].Enabled = SIOParameter.AnnoFiscale;
											}
											else {
												// Slot 12 needs a trademark or an operator name;
												// slot 14 needs the guide to be active; any other
												// special slot is enabled.
												if(i==12) {
													if(SIOParameter.ClientTrademark.Equals(String.Empty) && SIOParameter.ClientOperatore.Equals(String.Empty)) {
														this._mainToolBar.ToolItems[i].Enabled = false;
													}
													else {
														this._mainToolBar.ToolItems[i].Enabled = true;
													}
												}
												else {
													if(i==14) {
														if(SIOParameter.StatoGuidaOperativa==SIOParameter.GuideState.Active) {
															this._mainToolBar.ToolItems[i].Enabled = true;
														}
														else {
															this._mainToolBar.ToolItems[i].Enabled = false;
														}
													}
													else {
														this._mainToolBar.ToolItems[i].Enabled = true;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		#region Logica di scrittura di un video macchina
		/// <summary>
		/// Erasing and refreshing the screen or a layout do nothing in this render.
		/// </summary>
		public override void EraseScreen() {
		}
		public override void RefreshScreen() {
		}
		public override void EraseLayout(ILayout pLayput) {
		}
		#endregion

		#region Gestione del ridisegno mirato
		public override Rectangle GetInvalidateArea() {
			return this._invalidateArea;
		}

		/// <summary>
		/// Stores a character rectangle that must lie within columns 0-79 and rows 0-23 and have
		/// positive size. For example, (70,0,11,1) ends at 81 and throws.
		/// </summary>
		public override void SetInvalidateArea(Rectangle pInvalidateArea) {
			if((pInvalidateArea.X>=0) && 
				(pInvalidateArea.Y>=0) && 
				(pInvalidateArea.Width>0) && 
				(pInvalidateArea.Height>0) && 
				(pInvalidateArea.X+pInvalidateArea.Width <= 80) && 
				(pInvalidateArea.Y+pInvalidateArea.Height <= 24)
				) {
				this._invalidateArea = pInvalidateArea;
			}
			else {
				throw (new Exception("Area di invalidate errata: X="+pInvalidateArea.X+" Y="+pInvalidateArea.Y+" WIDTH="+pInvalidateArea.Width+" HEIGHT="+pInvalidateArea.Height+" (Errore interno SispacMainRender)"+'\r'));//fine messagelog
			}
		}

		/// <summary>
		/// Sets the whole grid without the bounds check and without the side effects of the other
		/// setters.
		/// </summary>
		public void ResetInvalidateArea() {
			this._invalidateArea=new Rectangle(0,0,80,24);
		}

		/// <summary>
		/// Invalidates the row, or rows, touched by a text of pLenght characters written from pRow,
		/// pCol. It then handles line-24 messages, hides overlapping XML windows and repaints.
		/// </summary>
		public void SetInvalidateArea(int pRow, int pCol, int pLenght) {
			//Se riusciamo a farli stare in una riga tutti allora invalidiamo direttamente la riga
			int pMaxRowInvalidate=0;
			int pMinRowInvalidate=0;
			int pMinColInvalidate=0;
			int pMaxColInvalidate=0;
			// Text ending before column 80 invalidates one row: only its span in nostalgia mode,
			// otherwise the whole row.
			if((pCol + pLenght<80)) {
				pMaxRowInvalidate = pRow+1;
				if(SIOParameter.ModalitaNostalgia) {
					SetInvalidateArea(new Rectangle(pCol, pRow, pLenght, 1));
				}
				else {
					SetInvalidateArea(new Rectangle(0, pRow, 80, 1));
				}
			}
			else {	
				//Se non riusciamo a concludere la stringa nello spazio rimasto sulla riga allora invalidiamo le righe intere
				int widthChar = 80 - pCol;
				// For wrapping text, whole rows from the start row onward are invalidated. For
				// example, row 10, column 70, length 30 leaves 20 characters for row 11, giving
				// (0,10,80,2).
				pMinColInvalidate = 0;
				pMinRowInvalidate = pRow++;
				pLenght = pLenght - widthChar;
				// Each further full 80 characters adds a row, and any remainder adds the last row.
				for(;pLenght-80 >0;pLenght -=80) {
					pMaxRowInvalidate=pRow=pRow+1;
				}
				//Ultima riga se necessario:
				if(pLenght>0) {
					pMaxRowInvalidate=pRow=pRow+1;
				}
				pMaxColInvalidate = 80;
				// When no extra row was needed, the band is the single start row.
				if(pMaxRowInvalidate == 0) {
					pMaxRowInvalidate = pMinRowInvalidate + 1;
				}
				SetInvalidateArea(new Rectangle(pMinColInvalidate, pMinRowInvalidate, pMaxColInvalidate, pMaxRowInvalidate-pMinRowInvalidate));
			}
			// An area ending at row 24 copies the line-24 text to the status bar when a visible
			// XML layout covers 24 or more lines, unless the text starts with the "<<#$#" marker.
			if(pMaxRowInvalidate == 24) {
				foreach(DictionaryEntry entry in SispacLayoutManager.GetOpenLayouts()) {
					SispacLayout objLayout = (SispacLayout)entry.Value;
					if((objLayout is SispacXmlLayout) && objLayout.Numlin>=24 && ((SispacXmlLayout)objLayout).MainContainer.Visible) {
						string linea24 = Utils.BAToString(SispacRender._winImage.GetCharsAt(23, 0 , 80)).Trim();
						if(!linea24.Equals(String.Empty) && !linea24.StartsWith("<<#$#")){
							IRender objRender = RenderFactory.GetMainRender();
							((SispacMainRender)objRender).DisplayLinea24Xml(linea24);
						}
						break;
					}
				}
			}
			
			//Nostalgia
			if(pMaxRowInvalidate == 24 && SIOParameter.SoldeBexLight) {
				// In light mode, known line-24 prompts are overwritten with 79 blanks, because
				// Accept shows them in dialog boxes instead.
				string linea24 = Utils.BAToString(SispacRender._winImage.GetCharsAt(23, 0 , 80)).Trim();
				if(!linea24.Equals(String.Empty))
					switch(linea24.TrimStart(new char[] { ' '})) {
						case "CODICE PRENOTATO DA ALTRO TERMINALE "://da form
						case "CALCOLO INESEGUIBILE!!":
						case "NON ESISTONO RECORDS DA STAMPARE":
						case "CONFERMA CARICAMENTO (S/N):":
						case "CONFERMA VARIAZIONE (S/N):":
						case "CONFERMA CANCELLAZIONE (S/N):":
						case "CONFERMA USCITA SENZA REGISTRAZIONE (S/N):":
						case "CONFERMA IMPOSTAZIONI (S/N):":
						case "CONFERMA UTILIZZO CREDITO (S/N):":
						case "CONFERMA DATI (S/N):":
							string strLin24 = new String(' ', 79);
							DisplayLinea24Msg(strLin24);
							break;
						default:
							break;
					}
			}

			//Nascondiamo le finestre Xml in sovrapposizione con l'area invalidate
			Control objSispacForm = null;
			// Pixel rectangle of the invalidated cells, used to find XML windows lying under it.
			Rectangle invalidateRectangle = new Rectangle(this._objCoordinateManager.RcLeft(this._invalidateArea.X), this._objCoordinateManager.RcTop(this._invalidateArea.Y + 1), this._objCoordinateManager.RcWidth(this._invalidateArea.Width), this._objCoordinateManager.RcHeight(this._invalidateArea.Height));
			bool emptyXmlBuffer = true;
			// XML windows are checked only when the area reaches row 4 and starts above row 23.
			if(this._invalidateArea.Y + this._invalidateArea.Height >= 4 && this._invalidateArea.Y < 23) {
				foreach (DictionaryEntry entry in SispacLayoutManager.GetOpenLayouts()) {
					SispacLayout currLayout = (SispacLayout)entry.Value;
					if(Utils.IsXmlLayout(currLayout.GetId())) {
						objSispacForm = ((SispacXmlLayout)currLayout).MainContainer;
						Rectangle formBounds = objSispacForm.Bounds;
						// Only XML layouts without an external container are hidden, and only
						// while pRow is under 24.
						if((((SispacXmlLayout)currLayout).ExternalContainer == null) && formBounds.IntersectsWith(invalidateRectangle)) {
							if(objSispacForm.Visible && pRow < 24) {
								objSispacForm.Visible = false;
							}
							// The XML keyboard buffer is emptied at most once per call, the first
							// time an overlap is found.
							if(emptyXmlBuffer) {
								this._xmlRender = RenderFactory.GetXmlRender();
								if(this._xmlRender!=null) {
									((SispacXmlRender)this._xmlRender).EmptyKeyboardBuffer();
								}
								emptyXmlBuffer = false;
							}
						}
					}
				}
			}
			//Occorre comunque ridisegnare l'area invalidate
			try {
				// The area is always repainted, and errors from Show are ignored.
				this.Show(null);
			}
			catch {

			}
		}

		/// <summary>
		/// Nostalgia mode draws with WinPrint2009; other modes use the base routine. Visible
		/// SIOQuadriPanel borders are then redrawn, because grid painting may cover them.
		/// </summary>
		public void WinPrint(ISIOControl pMainForm, Rectangle pPaintArea) {
			if(SIOParameter.ModalitaNostalgia) {
				WinPrint2009(pMainForm, pPaintArea);
			}
			else {
				base.WinPrint(pMainForm, pPaintArea);
			}
			foreach(Control control in this._mainForm.Controls) {
				if(control is SIOQuadriPanel && control.Visible) {
					((SIOQuadriPanel)control).DrawBorder();
				}
			}
		}

		#endregion

		#region Aggiornamento della status bar
		/// <summary>
		/// Writes "Studio: trademark - Operatore: operator" to panel 0, and only when the text
		/// differs from what is shown.
		/// </summary>
		public void UpdateStatusBar() {
			//Update della stringa relativa al ruolo dello SpinMainRender
			string stato = MAIN_FORM_STATUS + SIOParameter.ClientTrademark;
			stato+=" - Operatore: "+SIOParameter.ClientOperatore;
			if(!this._mainStateBar.Panels[0].Text.Equals(stato)) {
				this._mainStateBar.Panels[0].Text = stato;
			}
		}//fine UpdateStatuBar

		#endregion
		public override int GetStartRow() {
			return this._startRow;
		}

		public override int GetStartCol() {
			return this._startCol;
		}

		/// <summary>
		/// Saves the new position for Form and MdiChild. Unless the window is locked, it also
		/// updates the enlarge and reduce entries for the window's size.
		/// </summary>
		private void SispacMainRender_LocationChanged(object sender, System.EventArgs e) {
			if(SIOParameter.ActualRenderingType==SIOParameter.RenderingType.Form || SIOParameter.ActualRenderingType==SIOParameter.RenderingType.MdiChild) {
				SIOParameter.MainFormPosition=new Point(this._mainForm.Left, this._mainForm.Top);
			}
			//Abilitazione degli item di menù ingrandisci e riduci
			if(SIOParameter.LockedWindow) {
				return;
			}
			// These checks only disable entries at the size limits, and the Medium case enables
			// both; other cases keep the previous states.
			if(this._mainForm.WindowSize == FormWindowSize.Maximized) {
				this._menuItemIngrandisci.Enabled = false;
			}
			if(this._mainForm.WindowSize == FormWindowSize.Original) {
				this._menuItemRiduci.Enabled = false;
			}
			if(this._mainForm.WindowSize == FormWindowSize.Medium && this._mainForm.WindowState != System.Windows.Forms.FormWindowState.Maximized) {
				this._menuItemIngrandisci.Enabled = true;
				this._menuItemRiduci.Enabled = true;
			}
		}

		/// <summary>
		/// Opens the log, then repaints everything the log may have covered.
		/// </summary>
		private void menuItemLog_Click(object sender, System.EventArgs e) {
			SIOLog.ShowLog();
			this._mainForm.Invalidate(true);
		}//fine menuItemLog_Click

		#region Gestione della limbo
		/// <summary>
		/// Shows the limbo control with its quadri and changes, waits for a command or key, then
		/// hides it and returns both. An optional situation panel is shown next to it.
		/// </summary>
		public void LimboAccept(string pLimboPathname, ref string pCommand, ref int pKey, StateQuadro[] pQuadri, LimboChanges[] pVariation) {
			// The limbo control is added here and removed at the end, so it exists on the surface
			// only during this call.
			this._mainForm.Controls.Add(this._objInputLimboManager._limbo);
			if(!SIOParameter.SoldeBexLight) {
				this.DisplayLinea24Msg("");
				this.Refresh();
			}
			// Both keyboard buffers are emptied so earlier keys do not answer the limbo.
			this.EmptyKeyboardBuffer();
			this._xmlRender = RenderFactory.GetXmlRender();
			if(this._xmlRender!=null) {
				((SispacXmlRender)this._xmlRender).EmptyKeyboardBuffer();
			}
			//Aggiorniamo l'area della Limbo ed effettuiamo il redraw
			this._objInputLimboManager._limbo.Initialize(pLimboPathname, (ImageList)null);
			// Variations are applied after Initialize loads the limbo from its path, and then the
			// button states are set from the quadri.
			this._objInputLimboManager._limbo.Update(pVariation);
			this._objInputLimboManager._limbo.UpdateButtons(pQuadri);
			// The limbo is placed from its character location and size; the command box goes 2
			// pixels below it over its last three columns, so a limbo at column 10 with width 40
			// has the box at column 47.
			this._objInputLimboManager._limbo.Top = this._objCoordinateManager.RcTop(this._objInputLimboManager._limbo.LocationInChar.Y);
			this._objInputLimboManager._limbo.Left = this._objCoordinateManager.RcLeft(this._objInputLimboManager._limbo.LocationInChar.X);
			this._objInputLimboManager._limbo.Width = this._objCoordinateManager.RcWidth(this._objInputLimboManager._limbo.SizeInChar.Width, this._objInputLimboManager._limbo.LocationInChar.X);
			this._objInputLimboManager._limbo.Height = this._objCoordinateManager.RcHeight(this._objInputLimboManager._limbo.SizeInChar.Height, this._objInputLimboManager._limbo.LocationInChar.Y);
			this._objInputLimboManager._limbo.Visible = true;
			//Locate il focus message
			this._objInputLimboManager.LocateInputObject(this._objInputLimboManager._limbo.Bottom + 2, 
				this._objCoordinateManager.RcLeft(this._objInputLimboManager._limbo.LocationInChar.X+this._objInputLimboManager._limbo.SizeInChar.Width-3), 
				this._objCoordinateManager.RcHeight(1),
				this._objCoordinateManager.RcWidth(3));
			//Resetta la toolbar principale
			this.SIOToolBarDisable();
			// The toolbar is disabled above because only limbo keys apply here; outside light mode
			// the full grid is redrawn.
			if(!SIOParameter.SoldeBexLight) {
				this.SetInvalidateArea(new Rectangle(0,0,80,24));
				this.Show(null);
			}

			//Se abbiamo una situazione l'aggiungiamo al paint
			if(this._situazione!=null){
				// The situation panel rises from row 23 by one row per line, starts at column 41
				// and is 40 columns wide; with 4 lines, each row takes 25% of the height.
				if(this._situazionePanel==null){
					this._situazionePanel = new Panel();
				} else {
					this._situazionePanel.Controls.Clear();
				}
				this._situazionePanel.Top = this._objCoordinateManager.RcTop(23 - this._situazione.Count);
				this._situazionePanel.Height = this._objCoordinateManager.RcHeight(this._situazione.Count);
				this._situazionePanel.Left = this._objCoordinateManager.RcLeft(41);
				this._situazionePanel.Width = this._objCoordinateManager.RcWidth(SITUAZIONE_PANEL_WIDTH);
				this._situazionePanel.Font = new Font("Verdana",GetActualRenderingFont().Size -1);
				this._situazionePanel.BorderStyle = BorderStyle.Fixed3D;
				this._situazionePanel.Visible = true;
				TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
				tableLayoutPanel.ColumnCount=1;
				tableLayoutPanel.RowCount=this._situazione.Count;
				tableLayoutPanel.Dock = DockStyle.Fill;
				float percRow = (100f/this._situazione.Count);
				for(int i=0;i<this._situazione.Count;i++){
					tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, percRow));
					Label objLabel = new Label();
					objLabel.AutoSize = false;
					objLabel.Dock = DockStyle.Fill;
					objLabel.Text = this._situazione[i].ToString().Trim();
					objLabel.Name="label"+i;
					objLabel.TextAlign = ContentAlignment.MiddleLeft;
					// The first line is a heading shown in reverse colours and centred.
					if(i==0){
						objLabel.BackColor = SIOParameter.SIOLabelReverseBackColor;
						objLabel.ForeColor = SIOParameter.SIOLabelReverseForeColor;
						objLabel.TextAlign = ContentAlignment.MiddleCenter;
					}
					tableLayoutPanel.Controls.Add(objLabel,0,i);
				}
				this._situazionePanel.Controls.Add(tableLayoutPanel);
				this._mainForm.Controls.Add(this._situazionePanel);
			}
			// The manager's command and key are reset so the wait loop below starts with nothing
			// pending.
			this._objInputLimboManager.Reset();

			LimboSearchTagResult objLimboSearchTagResult = new LimboSearchTagResult();

			// Without a position tag, item 0, sub-item 1 is selected.
			if(this._infoPosizioneLimbo != null && this._infoPosizioneLimbo != String.Empty){
				objLimboSearchTagResult = this._objInputLimboManager._limbo.SearchTag(this._infoPosizioneLimbo);
			}
			else{
				objLimboSearchTagResult.Item = 0;
				objLimboSearchTagResult.SubItem = 1;
			}
		
			this._objInputLimboManager.GetTextBoxObject().Enabled = true;
			
			this._objInputLimboManager.InitializeTextBox();
			// Waits until the manager has a command or a key. While the surface or the limbo box
			// has focus, the start item is selected again on every pass; otherwise the loop sleeps
			// 100 ms and processes messages.
			while((this._objInputLimboManager.Command.Equals(String.Empty)) && (this._objInputLimboManager.Key == null) ) {
				if(this._mainForm.Focused || this._objInputLimboManager.GetTextBoxObject().Focused) {
					this._objInputLimboManager._limbo.SelectedItem(objLimboSearchTagResult.Item, objLimboSearchTagResult.SubItem);
				}
				else {
					Thread.Sleep(100);
					Application.DoEvents();
					continue;
				}
				this._objInputLimboManager.LocateInputObject(this._objInputLimboManager._limbo.Bottom + 2, 
					this._objCoordinateManager.RcLeft(this._objInputLimboManager._limbo.LocationInChar.X+this._objInputLimboManager._limbo.SizeInChar.Width-3), 
					this._objCoordinateManager.RcHeight(1),
					this._objCoordinateManager.RcWidth(3));
			}
			SIOKeyDescriptor keyDescriptor = null;
			// Without a command, typed input is read. A collapsed box is first reset and placed
			// again.
			if(this._objInputLimboManager.Command.Equals(String.Empty)) {
				if(this._objInputLimboManager.GetTextBoxObject().Width==0) {
					this._objInputLimboManager._limbo.Reset();
					this._objInputLimboManager.LocateInputObject(this._objInputLimboManager._limbo.Bottom + 2, 
						this._objCoordinateManager.RcLeft(this._objInputLimboManager._limbo.LocationInChar.X+this._objInputLimboManager._limbo.SizeInChar.Width-3), 
						this._objCoordinateManager.RcHeight(1),
						this._objCoordinateManager.RcWidth(3));
				}
				keyDescriptor = this._objInputLimboManager.StartInput(ref pCommand, false, false);
			}
			else {
				// A command set during the wait is returned with the key that ended it.
				pCommand = this._objInputLimboManager.Command;
				keyDescriptor = this._objInputLimboManager.Key;
			}
			//Aggiorniamo l'area grafica della Limbo
			this._objInputLimboManager._limbo.Visible = false;
			// The limbo is hidden and removed from the surface, and the box width is set to 0 so
			// it cannot keep focus.
			this._mainForm.Controls.Remove(this._objInputLimboManager._limbo);
			this._objInputLimboManager.InputVisible = false;
			//Per far si che non mantenga il focus
			this._objInputLimboManager.GetTextBoxObject().Width=0;
			// The situation panel is hidden and removed but kept for the next call.
			if(this._situazionePanel!=null){
				this._situazionePanel.Visible = false;
				this._mainForm.Controls.Remove(this._situazionePanel);
			}
			this._objInputLimboManager.GetTextBoxObject().Enabled = false;
			// The key code is taken from whichever key descriptor the branch above set.
			pKey = keyDescriptor._sioCode;
		}//fine LimboAccept

		/// <summary>
		/// On activation the full grid is repainted, unless help in the new modality or the
		/// selection or calendar assistant is showing.
		/// </summary>
		private void SispacMainRender_Activated(object sender, System.EventArgs e) {
			if(!RenderFactory.GetOpenHelpNewModality() && 
				!this._objInputMainManager.SelectionAssistantObjectVisible && 
				!this._objInputMainManager.CalendarAssistantObjectVisible) {
				this.SetInvalidateArea(new Rectangle(0,0,80,24));
				this._mainForm.Invalidate(true);
			}
		}
		#endregion

		/// <summary>
		/// The check mark follows the setting. Turning correction on corrects the current font at
		/// once, and the choice is saved.
		/// </summary>
		private void menuItemFontCorrection_Click(object sender, System.EventArgs e) {
			SIOParameter.EnableFontCorrection = !SIOParameter.EnableFontCorrection;
			((MenuBarItem)sender).Checked = SIOParameter.EnableFontCorrection;
			if(SIOParameter.EnableFontCorrection && !this.checkFontSize(this.GetActualRenderingFont())) {
				SIOParameter.ActualRenderingFont = CorrectFont(SIOParameter.ActualRenderingFont);
			}
			this._mainForm.Invalidate(true);
			SIOParameter.Store();
		}

		/// <summary>
		/// Flips label correction and its mark, then repaints; this setting is not saved here.
		/// </summary>
		private void menuItemSIOLabelCorrection_Click(object sender, System.EventArgs e) {
			SIOParameter.EnableSIOLabelCorrection = (SIOParameter.EnableSIOLabelCorrection?false:true);
			((MenuBarItem)sender).Checked = (((MenuBarItem)sender).Checked?false:true);
			this._mainForm.Invalidate(true);
		}

		private void SispacMainRender_LostFocus(object sender, System.EventArgs e) {
		}

		#region Gestione della rotella del mouse
		/// <summary>
		/// Each wheel notch scrolls the first scrollable flow panel found by 25 lines, up for a
		/// positive delta and down for a negative one.
		/// </summary>
		protected void SispacMainRender_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) {
			Control wheelScrollPanel = this.SearchScrollPanel((Form)sender);
			if(wheelScrollPanel!=null) {
				if(e.Delta > 0) {
					for(int i = 0;i<25; i++) {
						ScrollControl(wheelScrollPanel, -1);
					}
				}
				else {
					if(e.Delta < 0) {
						for(int i = 0;i<25; i++) {
							ScrollControl(wheelScrollPanel, 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Searches the control tree depth first for a FlowLayoutPanel whose vertical scroll bar is
		/// visible. It descends only into the first child with children of its own and returns that
		/// result.
		/// </summary>
		protected Control SearchScrollPanel(Control pRoot) {
			if(pRoot!=null) {
				foreach(Control control in pRoot.Controls) {
					if(control is FlowLayoutPanel && ((FlowLayoutPanel)control).VerticalScroll.Visible) {
						return control;
					}
					else {
						if(control.Controls.Count > 0) {
							return SearchScrollPanel(control);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A direction of 1 sends one line down and -1 one line up; other values send nothing.
		/// Messages are processed after each step.
		/// </summary>
		public static void ScrollControl(Control control, int pDirection) {
			if(pDirection==1) {
				SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEDOWN, (IntPtr)0);
			}
			else {
				if(pDirection==-1) {
					SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEUP, (IntPtr)0);
				}
			}
			Application.DoEvents();

		}
		#endregion
		#region Write from winImage...

		public void DisplayLinea24Msg(string pMessage) {
			if(!this._mainStateBar.Panels[0].Text.StartsWith(MAIN_FORM_STATUS)) {
				this._mainStateBar.Panels[0].Text = String.Empty;
			}
			int lenght = pMessage.Length;
			// Messages shorter than 80 are padded to 79 characters; for example, 30 characters get
			// 49 blanks.
			if(lenght < 80) {
				string blanks = new String(' ', 80-lenght-1);
				pMessage = pMessage + blanks;
			}
			SispacRender._winImage.SetCharsAt(23,1, pMessage, 8);
			// Only columns 1-78 of row 23 are invalidated.
			this.SetInvalidateArea(new System.Drawing.Rectangle(1,23,78,1));
			// Light mode repaints through Show; otherwise Refresh repaints the changed rows, and
			// errors are ignored.
			if(SIOParameter.SoldeBexLight) {
				this.Show(null);
			}
			else {
				try {
					this.Refresh();
				}
				catch {

				}
			}
			// A message beginning with this text is also shown in panel 0 at once.
			if(pMessage.Trim().StartsWith("Verifica validita` protezione Software")) { 
				this._mainStateBar.Panels[0].Text = pMessage;
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Shows XML line-24 text in status panel 0 and processes messages so it appears at once.
		/// </summary>
		public void DisplayLinea24Xml(string pMessage) {
			this._mainStateBar.Panels[0].Text = pMessage;
			Application.DoEvents();
		}

		#endregion

		/// <summary>
		/// A disposed surface counts as not focused.
		/// </summary>
		public bool MainFormHasFocus() {
			if(this._mainForm.IsDisposed) {
				return false;
			}
			return this._mainForm.Focused;
		}

		/// <summary>
		/// The rendering font is the shared SIOParameter setting, so font changes made anywhere
		/// apply here.
		/// </summary>
		protected override Font GetActualRenderingFont() {
			return SIOParameter.ActualRenderingFont;
		}

		/// <summary>
		/// Turns key capture on the surface on or off; turning it off also discards keys already
		/// captured.
		/// </summary>
		public void ProcessMessage(bool pValue) {
			this._mainForm.ProcessMsg = pValue;
			if(!pValue) {
				this._mainForm.KeyPressed.RemoveRange(0, this._mainForm.KeyPressed.Count);
			}
		}

		public void SetAcceptNonSospensiva(bool pValue) {
			this._objInputMainManager.AcceptNonSospensiva = pValue;
		}//fine SetAcceptNonSospensiva

		/// <summary>
		/// Returns the most recent captured key as a string, or empty when none is pending.
		/// </summary>
		public string KeyboardBuffer() {
			int countPress = this._mainForm.KeyPressed.Count;
			if(countPress > 0) {
				return (string)this._mainForm.GetKeyPressed(countPress - 1);
			}
			return "";
		}

		public void EmptyKeyboardBuffer() {
			this._objInputMainManager.EmptyKeyboardBuffer();
		}

		public override void ComboValues(ArrayList pValues) {
			this._objInputMainManager.ComboValues(pValues);
		}

		/// <summary>
		/// Writes a field value into the grid at its screen position, updates the field's attribute
		/// and repaints its area. Null or non-Sispac arguments do nothing.
		/// </summary>
		public override void PrintField(ILayout pLayout, IField pField, byte[] pValue) {
			SispacLayout layoutToDraw = pLayout as SispacLayout;
			SispacField fieldToDraw = pField as SispacField;
			if((layoutToDraw!=null) && (fieldToDraw!=null)) {
				// Field position relative to this render's start, which is always 0,0 here.
				int startrow = layoutToDraw.Startlin-GetStartRow() + fieldToDraw.Riga;
				int startcol = layoutToDraw.Startcol-GetStartCol() + fieldToDraw.Colonna;

				SispacRender._winImage = this.GetWinImage();

				int fieldLen = fieldToDraw.VideoFieldSize();
				int attCol = fieldToDraw.TabCol;

				// Invisible fields leave the characters unchanged but still get their attribute
				// and repaint.
				if(!fieldToDraw.IsInvisible()) {
					// Numbers other than dates are right-aligned after the tab offset. For
					// example, "123" in 6 cells with TabCol 2 fills columns +2..+7 with "   123".
					if((fieldToDraw.IsNum() || fieldToDraw.IsNumComp3() || fieldToDraw.IsNumValuta() || fieldToDraw.IsNumCarattere()) && !fieldToDraw.IsNumData()) {
						int currBa = pValue.Length;
						startcol=startcol+attCol;
						for (int i = fieldLen - 1; i >= 0; i--) {
							if (currBa > 0) {
								SispacRender._winImage.SetCharAt(startrow, startcol+i, pValue[currBa-1]);
							} else {
								SispacRender._winImage.SetCharAt(startrow, startcol+i, 32);
							}
							currBa--;
						}
						startcol=startcol-attCol;
					}
					else {
						// Other values are left-aligned, and blanks (byte 32) fill the cells past
						// the value.
						for (int i = 0; i < fieldLen; i++) {
							if(i<pValue.Length) {
								SispacRender._winImage.SetCharAt(startrow, startcol+i, pValue[i]);
							} else {
								SispacRender._winImage.SetCharAt(startrow, startcol+i, 32);
							}
						}
					}
				}
				byte attr = (byte)fieldToDraw.Attributo;
				
				this.UpdateFieldAttribute(layoutToDraw, fieldToDraw, attr);

				// The repainted area spans the tab offset plus the field width on one row.
				Rectangle tmpInvalidateArea = new Rectangle(startcol, startrow, fieldLen + attCol, 1);
				this.SetInvalidateArea(tmpInvalidateArea);
				this.Show(null);
				if(SIOParameter.SoldeBexLight){
					Application.DoEvents();
				}
			}

		}//fine PrintField

		/// <summary>
		/// Sets the field whose TabF SIOToolBarDraw uses to enable buttons.
		/// </summary>
		public void SetInputField(SispacField pField) {
			this._objInputMainManager._inputField = pField;
		}

		//////////////////////////////////////////////////////////////////////
		/// Gestione Ridisegno Semplice
		/////////////////////////////////////////////////////////////////////
		public override void Refresh() {
			// Repaints only the changed rows. Rows 1-23 are compared with the last painted copy,
			// the row of the input field is added, consecutive rows are merged into bands, and the
			// copy is updated. After hidden XML, the whole grid is painted and the copy reset.
			if(this._xmlHidden) {
				this._xmlHidden=false;
				this.WinPrint(this._mainForm, new Rectangle(0,0,80,24));
				SispacRender._lastPaintedWinImage = new WinImage(80,24);
				return;
			}
			//Verifichiamo se nella lastpainted c'è qualcosa o è vuota
			if(SispacRender._lastPaintedWinImage==null) {
				// The copy starts blank, so on the first call every row holding text counts as
				// changed.
				SispacRender._lastPaintedWinImage = new WinImage(80,24);
			}
			int attr;
			char actualChar;
			int lastPaintedAttr;
			char lastPaintedChar;
			for (int i=0; i<24; i++) {
				// Row 0 is never compared, so changes there are not repainted by this method.
				if (i!=0) {
					for (int j=0; j<80; j++) {
						attr = SispacRender._winImage.GetAttributeAt(i,j);
						actualChar = (char)SispacRender._winImage.GetCharAt(i,j);
						lastPaintedAttr = SispacRender._lastPaintedWinImage.GetAttributeAt(i,j);
						lastPaintedChar = (char)SispacRender._lastPaintedWinImage.GetCharAt(i,j);
						if(attr!=lastPaintedAttr || !actualChar.Equals(lastPaintedChar)) {
							this._toInvalidate.Add(i);
							break;
						}
					}
				}
			}
			// InputTopRC is 1-based, so this is the 0-based row of the input field. It is added
			// when it lies below row 0.
			int invalidateBeforeInputLine = this._objInputMainManager.InputTopRC - 1;
			if(invalidateBeforeInputLine>0 && !this._toInvalidate.Contains(invalidateBeforeInputLine)){
				this._toInvalidate.Add(invalidateBeforeInputLine);
			}

			this._invalidate.X = 0;
			this._invalidate.Y = 0;
			this._invalidate.Width = 80;
			this._invalidate.Height = 0;
			// Rows are merged only when each follows the previous one in list order. For example,
			// [3,4,7] paints rows 3-4 and then row 7.
			int pre = -1;
			Application.DoEvents();
			foreach(int n in this._toInvalidate) {
				if(pre == -1) {
					this._invalidate.Y = n;
					pre = n-1;
				}
				if(n-pre == 1) {
					this._invalidate.Height++;
					pre = n;
				}
				else {
					this.WinPaint(this._invalidate);
					this._invalidate.Y = n;
					this._invalidate.Height = 1;
					pre = n;
				}
			}
			// After the last band is painted, the current grid is copied into the last-painted
			// copy, so the next call compares against it.
			if(this._toInvalidate.Count > 0) {
				this.WinPaint(this._invalidate);
				SispacRender._winImage.GetVideoImage().CopyTo(SispacRender._lastPaintedWinImage.GetVideoImage(), 0);
				this._toInvalidate.Clear();
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Shows the euro icon when it applies and chooses the job icon using the preloaded icons.
		/// An unknown job shows the selection icon.
		/// </summary>
		public void UpdateMainStateBar() {
			Icon icn = null;
			if(SIOEndCall.UnitaDiContoEuro()) {
				this._mainStateBar.Panels[2].Alignment = HorizontalAlignment.Center;
				this._mainStateBar.Panels[2].Icon = this._icnEur;
				this._mainStateBar.Panels[2].ShowIcon = true;
			}
			else {
				this._mainStateBar.Panels[2].ShowIcon = false;
			}

			this._mainStateBar.Panels[3].Alignment = HorizontalAlignment.Center;
			// Job names are lower-cased, so both case styles match.
			string currLavoro = Utils.BAToString(SIOEndCall.Lavoro).Trim().ToLower();
			// Light mode also accepts the three-letter short job names.
			if(SIOParameter.SoldeBexLight) {
				if(currLavoro.Equals(SELEZIONE_LIGHT) || currLavoro.Equals(SELEZIONE)) {
					icn = this._icnSel;
				}
				else if(currLavoro.Equals(CARICAMENTO_LIGHT) || currLavoro.Equals(CARICAMENTO)) {
					icn = this._icnCar;
				}
				else if(currLavoro.Equals(VARIAZIONE_LIGHT) || currLavoro.Equals(VARIAZIONE)) {
					icn = this._icnVar;
				}
				else {
					icn = this._icnSel;
				}
			}
			else if(currLavoro.Equals(SELEZIONE)) {
				icn = this._icnSel;
			}
			else if(currLavoro.Equals(CARICAMENTO)) {
				icn = this._icnCar;
			}
			else if(currLavoro.Equals(VARIAZIONE)) {
				icn = this._icnVar;
			}
			else {
				icn = this._icnSel;
			}
			this._mainStateBar.Panels[3].Icon = icn;
			this._mainStateBar.Panels[3].ShowIcon = true;
		}

		/// <summary>
		/// Picks a point size for the current family from the primary screen's working area.
		/// Width-to-height ratios under 1.5 use the first table, wider screens the second.
		/// </summary>
		protected Font GetFontFromScreenResolution() {
			//Recupera il font
			Font currFont = null;
			Font currSispacFont = this.GetActualRenderingFont();
			int width = Screen.PrimaryScreen.WorkingArea.Width;
			int height = Screen.PrimaryScreen.WorkingArea.Height;
			float rapp = (float)width/height;
			// For example, 1280x1024 (ratio 1.25) gives 12 points.
			if(rapp<1.5) {
				if(width < 1024) {
					currFont = new System.Drawing.Font(currSispacFont.FontFamily, 8); //4:3
				}
				else {
					if(width >= 1024 && Screen.PrimaryScreen.WorkingArea.Width < 1152) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 10);
					} else if(width >= 1152 && Screen.PrimaryScreen.WorkingArea.Width < 1280) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 10);
					} else if(width >= 1280 && Screen.PrimaryScreen.WorkingArea.Width < 1400) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 12);
					} else if(width >= 1400 && Screen.PrimaryScreen.WorkingArea.Width < 1600) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 14);
					} else if(width >= 1600 && Screen.PrimaryScreen.WorkingArea.Width < 2048) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 16);
					} else if(width >= 2048 && Screen.PrimaryScreen.WorkingArea.Width < 2560) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 18);
					} else if(width >= 2560) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 20);
					}
				}
			}
				//Schermi panoramici
			else {
				// For example, 1920x1040 (ratio about 1.85) gives 14 points.
				if(width < 1024) {
					currFont = new System.Drawing.Font(currSispacFont.FontFamily, 6); //4:3
				}
				else {
					if(width >= 1024 && Screen.PrimaryScreen.WorkingArea.Width < 1280) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 8);
					} else if(width >= 1280 && Screen.PrimaryScreen.WorkingArea.Width < 1680) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 10);
					} else if(width >= 1680 && Screen.PrimaryScreen.WorkingArea.Width < 1920) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 12);
					} else if(width >= 1920 && Screen.PrimaryScreen.WorkingArea.Width < 2560) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 14);
					} else if(width >= 2560) {
						currFont = new System.Drawing.Font(currSispacFont.FontFamily, 18);
					}
				}
			}
			// Each width reaches exactly one branch, so the result is never null.
			return currFont;
		}

		/// <summary>
		/// Focuses the main input box only when it is visible.
		/// </summary>
		public override void InputFocus() {
			if(this._objInputMainManager.InputVisible) {
				this._objInputMainManager.InputFocus();
			}
		}
		
		/// <summary>
		/// The icon name is taken relative to the embedded images namespace.
		/// </summary>
		public void SetIcon(string pIcon){
			this._mainForm.Icon = VALLAREX.Windows.Common.ResourceManager.LoadIcon(this.GetType() ,	this._bitmapNS+pIcon);
		}

	}//fine classe SispacMainRender
}//fine namespace
