using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VALLAREX.Windows;
using System.Threading; 

namespace VALLAREX.Windows.Forms {
	/// <summary>
	/// Summary description for FWaitForm.
	/// </summary>
	public class FWaitForm : System.Windows.Forms.Form {        
		/// <summary>
		/// Window class style bit that asks Windows to draw a drop shadow under the borderless
		/// dialog; applied only when DropShadowSupported is true.
		/// </summary>
		private const int CS_DROPSHADOW = 0x00020000;

		/// <summary>Delegate member used to set the message text from another thread.</summary>
		public delegate void SetDynamicMessageDelegate(string pMessage);
		/// <summary>Delegate member used to set the linear progress bar value from another thread.</summary>
		public delegate void SetLinearBarValueDelegate(int Value);
		/// <summary>Delegate member used to close the dialog from another thread.</summary>
		public delegate void StopDelegate();

		private BouncingProgressBar bouncebarWait;
		private System.Windows.Forms.Label staticMessage;
		private System.Windows.Forms.PictureBox pboxInternet;
		private System.Windows.Forms.Label dynamicMessage;
		private LinearProgressBar linearProgressBar;
		private int _minimum = 0;
		private int _maximum = 100;
		private System.Windows.Forms.ImageList iconImageList;
		private InfinitelyProgressBar infinitelyProgressBar;
		private waitFormStyle _waitFormStyle;
		private waitFormType _waitFormType;
		private System.Windows.Forms.PictureBox pboxGear;
		private System.Windows.Forms.PictureBox pboxCopy;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pboxHourglass;
		private bool _controlKeyPressed = false;
		private VALLAREXFormStartPosition _formStartPosition = VALLAREXFormStartPosition.CenterScreen;

		/// <summary>
		/// Set by Start once the window handle exists, so the thread that launched Start can wait
		/// on it before calling Stop or the Set methods.
		/// </summary>
		public AutoResetEvent m_AutoResetEvent = new AutoResetEvent(false);

		public FWaitForm(){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
			// For helping user
			DoubleClick +=new EventHandler(FWaitForm_DoubleClick);
		}

		protected override CreateParams CreateParams{
		
			[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode=true)]
			get {
				// CreateParams is read before the handle is created, so the class style must be
				// added here to take effect.
				CreateParams createParams = base.CreateParams;

				if(DropShadowSupported)
				
					createParams.ClassStyle |= CS_DROPSHADOW;

				return createParams;
			}
		}

		
		
		protected override void WndProc(ref Message m){// Lets the form be dragged by its client area

			// A double-click on the simulated caption (WM_NCLBUTTONDBLCLK on HTCAPTION) is raised
			// as DoubleClick instead of letting the system maximise the form.
			if (m.Msg == 0xA3 && m.WParam.ToInt32() == 2) {
				OnDoubleClick(EventArgs.Empty);
				return;
			}
			base.WndProc(ref m);

			// 0x84 is WM_NCHITTEST; turning a client-area result (1) into a caption result (2)
			// lets the user drag the borderless form by any point of its body.
			if (m.Msg == 0x84) 
				if (m.Result.ToInt32() == 0x1) m.Result = new System.IntPtr(0x2);
			
			
		}

		public FWaitForm(System.Drawing.Color pBackColor) : this(){
			BackColor = pBackColor;
		}

		// Control que soporta el drop shadow y estoy en xp
		public static bool DropShadowSupported{

			get {
				return IsWindowsXPOrAbove;
			}
		}
		
		public static bool IsWindowsXPOrAbove{

			get {

				System.OperatingSystem osInfo = Environment.OSVersion;
				bool isWinNT = (osInfo.Platform == PlatformID.Win32NT);
				// Version 5.1 is Windows XP; any NT-family version at or above it enables the drop
				// shadow.
				return (isWinNT && (osInfo.Version.CompareTo(new Version(5, 1, 0, 0)) >= 0));
			}
		}

		private void FWaitForm_DoubleClick(object sender, EventArgs e) {
			WindowState = FormWindowState.Minimized;
		}
		private void FWaitForm_KeyUp(object sender, KeyEventArgs e) {
			if (e.Control) {
				MessageBox.Show("Control up");
				_controlKeyPressed = false;
			}
		}
		private void FWaitForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.Control) {
				MessageBox.Show("Control down");
				_controlKeyPressed = true;
			}
			else _controlKeyPressed = false;
		}
		private void FWaitForm_MouseUp(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left && _controlKeyPressed)
				WindowState = FormWindowState.Minimized;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FWaitForm));
			this.staticMessage = new System.Windows.Forms.Label();
			this.pboxInternet = new System.Windows.Forms.PictureBox();
			this.dynamicMessage = new System.Windows.Forms.Label();
			this.iconImageList = new System.Windows.Forms.ImageList(this.components);
			this.pboxGear = new System.Windows.Forms.PictureBox();
			this.pboxCopy = new System.Windows.Forms.PictureBox();
			this.pboxHourglass = new System.Windows.Forms.PictureBox();
			this.infinitelyProgressBar = new VALLAREX.Windows.Forms.InfinitelyProgressBar();
			this.linearProgressBar = new VALLAREX.Windows.Forms.LinearProgressBar();
			this.bouncebarWait = new VALLAREX.Windows.Forms.BouncingProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.pboxInternet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxGear)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxCopy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxHourglass)).BeginInit();
			this.SuspendLayout();
			// 
			// staticMessage
			// 
			this.staticMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.staticMessage.Location = new System.Drawing.Point(76, 16);
			this.staticMessage.Name = "staticMessage";
			this.staticMessage.Size = new System.Drawing.Size(300, 16);
			this.staticMessage.TabIndex = 1;
			this.staticMessage.Text = "..Testo Statico...";
			this.staticMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pboxInternet
			// 
			this.pboxInternet.Image = ((System.Drawing.Image)(resources.GetObject("pboxInternet.Image")));
			this.pboxInternet.Location = new System.Drawing.Point(14, 22);
			this.pboxInternet.Name = "pboxInternet";
			this.pboxInternet.Size = new System.Drawing.Size(48, 48);
			this.pboxInternet.TabIndex = 2;
			this.pboxInternet.TabStop = false;
			this.pboxInternet.Visible = false;
			// 
			// dynamicMessage
			// 
			this.dynamicMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dynamicMessage.Location = new System.Drawing.Point(76, 64);
			this.dynamicMessage.Name = "dynamicMessage";
			this.dynamicMessage.Size = new System.Drawing.Size(300, 16);
			this.dynamicMessage.TabIndex = 3;
			this.dynamicMessage.Text = "..Testo Dinamico...";
			this.dynamicMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// iconImageList
			// 
			this.iconImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconImageList.ImageStream")));
			this.iconImageList.TransparentColor = System.Drawing.Color.Empty;
			this.iconImageList.Images.SetKeyName(0, "");
			this.iconImageList.Images.SetKeyName(1, "");
			this.iconImageList.Images.SetKeyName(2, "");
			this.iconImageList.Images.SetKeyName(3, "");
			// 
			// pboxGear
			// 
			this.pboxGear.Image = ((System.Drawing.Image)(resources.GetObject("pboxGear.Image")));
			this.pboxGear.Location = new System.Drawing.Point(14, 22);
			this.pboxGear.Name = "pboxGear";
			this.pboxGear.Size = new System.Drawing.Size(48, 48);
			this.pboxGear.TabIndex = 6;
			this.pboxGear.TabStop = false;
			this.pboxGear.Visible = false;
			// 
			// pboxCopy
			// 
			this.pboxCopy.Image = ((System.Drawing.Image)(resources.GetObject("pboxCopy.Image")));
			this.pboxCopy.Location = new System.Drawing.Point(14, 22);
			this.pboxCopy.Name = "pboxCopy";
			this.pboxCopy.Size = new System.Drawing.Size(48, 48);
			this.pboxCopy.TabIndex = 7;
			this.pboxCopy.TabStop = false;
			this.pboxCopy.Visible = false;
			// 
			// pboxHourglass
			// 
			this.pboxHourglass.Image = ((System.Drawing.Image)(resources.GetObject("pboxHourglass.Image")));
			this.pboxHourglass.Location = new System.Drawing.Point(14, 22);
			this.pboxHourglass.Name = "pboxHourglass";
			this.pboxHourglass.Size = new System.Drawing.Size(48, 48);
			this.pboxHourglass.TabIndex = 8;
			this.pboxHourglass.TabStop = false;
			// 
			// infinitelyProgressBar
			// 
			this.infinitelyProgressBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.infinitelyProgressBar.Location = new System.Drawing.Point(79, 40);
			this.infinitelyProgressBar.Name = "infinitelyProgressBar";
			this.infinitelyProgressBar.ProgressBarColor = System.Drawing.Color.DarkBlue;
			this.infinitelyProgressBar.Size = new System.Drawing.Size(297, 12);
			this.infinitelyProgressBar.TabIndex = 5;
			this.infinitelyProgressBar.Visible = false;
			// 
			// linearProgressBar
			// 
			this.linearProgressBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.linearProgressBar.Location = new System.Drawing.Point(79, 40);
			this.linearProgressBar.Name = "linearProgressBar";
			this.linearProgressBar.ProgressBarColor = System.Drawing.Color.DarkBlue;
			this.linearProgressBar.Size = new System.Drawing.Size(297, 12);
			this.linearProgressBar.TabIndex = 4;
			this.linearProgressBar.Visible = false;
			// 
			// bouncebarWait
			// 
			this.bouncebarWait.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.bouncebarWait.BlockNr = 7;
			this.bouncebarWait.BlockWidth = 10;
			this.bouncebarWait.Location = new System.Drawing.Point(76, 40);
			this.bouncebarWait.Name = "bouncebarWait";
			this.bouncebarWait.ProgressBarColor = System.Drawing.Color.LimeGreen;
			this.bouncebarWait.Size = new System.Drawing.Size(300, 12);
			this.bouncebarWait.Speed = 10;
			this.bouncebarWait.TabIndex = 0;
			this.bouncebarWait.Visible = false;
			// 
			// FWaitForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.ClientSize = new System.Drawing.Size(388, 92);
			this.Controls.Add(this.pboxHourglass);
			this.Controls.Add(this.pboxCopy);
			this.Controls.Add(this.pboxGear);
			this.Controls.Add(this.infinitelyProgressBar);
			this.Controls.Add(this.linearProgressBar);
			this.Controls.Add(this.dynamicMessage);
			this.Controls.Add(this.pboxInternet);
			this.Controls.Add(this.staticMessage);
			this.Controls.Add(this.bouncebarWait);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FWaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WaitForm";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.pboxInternet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxGear)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxCopy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxHourglass)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets image that is shown to the left of the bouncing progress bar.
		/// </summary>
		public Image Image{
			get {
				return (pboxInternet.Image);
			}
			set {
				pboxInternet.Image = value;
			}
		}
		/// <summary>
		/// Sets message shown above the bouncing progress bar.
		/// </summary>
		public string MsgText{
			get {
				return staticMessage.Text;
			}
			set {
				staticMessage.Text = value;
			}
		}
		/// <summary>
		/// The minimum value that the bar can hold
		/// </summary>
		public int minimum{
			set {
				_minimum = value;
			}
		}
		/// <summary>
		/// The maximum value that the bar can hold
		/// </summary>
		public int maximum{
			set {
				_maximum = value;
			}
		}
		/// <summary>
		/// If true, the progress bar is shown.
		/// </summary>
		public bool ShowBar{
			get {
				return bouncebarWait.Visible;
			}
			set {
				bouncebarWait.Visible = value;
			}
		}

		/// <summary>Handle PaintEvent. Render black borders around dialog.</summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs	e){
			base.OnPaint(e);

			// Create a rectangle... 
			using(Pen pen = new Pen(Color.Navy)) {
				Rectangle r = new Rectangle(new Point(0, 0), new Size(Width - 1, Height - 1));
				// ... and frame around it.
				e.Graphics.DrawRectangle(pen, r); 
			}
		}


		/// <summary>
		/// Overrides OnLoad of the Form.
		/// </summary>
		protected override void OnLoad(EventArgs e){
			base.OnLoad (e);
			
			// If it's a wait form type start waitbar
			// else start the linear progress bar
			if (_waitFormType == waitFormType.Wait) {
				bouncebarWait.Visible = true;
				linearProgressBar.Visible = false;
				infinitelyProgressBar.Visible = false;
				bouncebarWait.Start();
			}
			else if (_waitFormType == waitFormType.Infinitively) {
				infinitelyProgressBar.Visible = true;
				bouncebarWait.Visible = false;
				linearProgressBar.Visible = false;
				infinitelyProgressBar.Start();
			}
			else {
				linearProgressBar.Visible = true;
				bouncebarWait.Visible = false;
				infinitelyProgressBar.Visible = false;
				// Only the linear bar takes the minimum and maximum; they must be set before Start
				// to apply.
				linearProgressBar.minimum = _minimum;
				linearProgressBar.maximum = _maximum;
			}
			// Visualize upper image
			switch (_waitFormStyle) {
				case waitFormStyle.Internet :
				// The default label shares the Internet branch, so any unlisted style shows the
				// Internet icon.
				default :
					pboxInternet.Visible = true;
					pboxGear.Visible = false;
					pboxCopy.Visible = false;
					pboxHourglass.Visible = false;
					break;
				case waitFormStyle.Copy :
					pboxCopy.Visible = true;
					pboxInternet.Visible = false;
					pboxGear.Visible = false;
					pboxHourglass.Visible = false;
					break;
				case waitFormStyle.Gear :
					pboxGear.Visible = true;
					pboxInternet.Visible = false;
					pboxCopy.Visible = false;
					pboxHourglass.Visible = false;
					break;
				case waitFormStyle.Hourglass :
					pboxGear.Visible = false;
					pboxInternet.Visible = false;
					pboxCopy.Visible = false;
					pboxHourglass.Visible = true;
					break;
			}
		}
   
		/// <summary>
		/// Overrides the OnClosed method of the Form.
		/// </summary>
		protected override void OnClosed(EventArgs e){
			try{
				base.OnClosed (e);
				// Stop the running progressbar
				if (_waitFormType == waitFormType.Wait) {
					bouncebarWait.Stop();
					bouncebarWait.Reset();
				}
				else if (_waitFormType == waitFormType.Infinitively) {
					infinitelyProgressBar.Stop();
					infinitelyProgressBar.Reset();
				}
			}
			catch (System.Threading.ThreadAbortException ex) {
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Start is called in a separate thread. Usually, it's the new thread that created
		/// this instance of WaitForm.
		/// </summary>
		public void Start(){
			// Forces handle creation before signalling the event, so other threads can marshal
			// calls to this form from that point on.
			this.CreateHandle();
			m_AutoResetEvent.Set();
			if (_formStartPosition == VALLAREXFormStartPosition.DownRight) {			
				StartPosition = FormStartPosition.Manual;
				// Here we Need to position the Window Properly
				int width = SystemInformation.WorkingArea.Width;
				int height = SystemInformation.WorkingArea.Height;
				// Places the form one tenth of the working area in from the right and bottom
				// edges; for a 1920x1040 area and a 388x92 form this gives (1340, 844). Negative
				// results clamp to 0.
				width = width - this.Width - width/10;
				if(width<0) width = 0;
				height = height - this.Height - height/10;
				if(height<0) height = 0;
				Point pt = new Point(width, height);
				this.DesktopLocation = pt;
			}
			else {
				try {	
					// Casts the custom enum straight onto FormStartPosition, so its other values
					// must match the Windows Forms numbering.
					StartPosition = (System.Windows.Forms.FormStartPosition)_formStartPosition;
				}
				catch {}
			}
			// Blocks this thread in a modal loop until Stop closes the form.
			ShowDialog();
		}

		// Can not be private, since other thread should be able to stop it.
		/// <summary>
		/// Called to stop the FWaitForm instance.
		/// </summary>
		public void Stop(){
			if (_waitFormType == waitFormType.Wait) {
				// Only the bouncing bar is stopped here; OnClosed also stops the endless bar on
				// close.
				bouncebarWait.Stop();
				bouncebarWait.Reset();
			}
			// Should only be used for closing this form, when the other calculation has
			// ended.
			Close();
			// Dispose resources.
			base.Dispose();
		}
		/// <summary>
		/// Sets the message shown.
		/// </summary>
		public void SetStaticMessage(string pMessage){
			staticMessage.Text = pMessage;
		}
		/// <summary>
		/// Sets the message shown.
		/// </summary>
		public void SetDynamicMessage(string pMessage){
			dynamicMessage.Text = pMessage;
		}
		/// <summary>
		/// Sets the Value of the linear progress bar
		/// </summary>
		public void SetLinearBarValue(int pValue){
			linearProgressBar.value = pValue;
		}
		/// <summary>
		/// Sets the type (wait, infinite or linear)
		/// The default value is wait
		/// </summary>
		public waitFormType WaitFormType {
			set {
				_waitFormType = value;
			}
		}
		/// <summary>
		/// Sets the waitform style
		/// The default value is Internet
		/// </summary>
		public waitFormStyle WaitFormStyle {
			set {
				_waitFormStyle = value;
			}
		}
		/// <summary>
		/// Sets the VALLAREXFormStartPosition.
		/// The default value is CenterScreen.
		/// </summary>
		public VALLAREXFormStartPosition VALLAREXFormStartPosition {
			set {
				_formStartPosition = value;
			}
		}
	} // End of class
} //End of namespace
