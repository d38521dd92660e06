/*
 * Shows a borderless, top-most modal wait window with a web browser area, two buttons, a static
 * and a dynamic message line, one of three progress bars and one of four icons. Callers set the
 * type, style, start position, range, owner and URL before calling Start, because OnLoad reads
 * those values to choose the visible bar and icon when the dialog first loads. Start creates the
 * window handle, signals m_AutoResetEvent, positions the form and then blocks in ShowDialog. Stop
 * halts the bouncing bar, then closes and disposes the form. The button clicks set flags that
 * callers read back with GetLike and GetApri.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Security.Permissions;

namespace VALLAREX.Windows.Forms
{
    public class FWaitWithHookForm : System.Windows.Forms.Form
    {
        const int CS_DROPSHADOW = 0x00020000;
        private int _minimum;
        private int _maximum = 100;
        private waitFormStyle _waitFormStyle;
        private waitFormType _waitFormType;
        private VALLAREXFormStartPosition _formStartPosition = VALLAREXFormStartPosition.CenterScreen;
        /// <summary>
        /// Start signals this after the window handle exists and before ShowDialog blocks, so a
        /// thread waiting on it resumes once the form can receive calls. As an auto-reset event it
        /// releases one waiter and then resets itself.
        /// </summary>
        public AutoResetEvent m_AutoResetEvent = new AutoResetEvent(false);
        private BouncingProgressBar bouncebarWait;
        private System.Windows.Forms.Label staticMessage;
        private System.Windows.Forms.PictureBox pboxInternet;
        private System.Windows.Forms.Label dynamicMessage;
        private LinearProgressBar linearProgressBar;
        private ImageList iconImageList;
        private InfinitelyProgressBar infinitelyProgressBar;
        private PictureBox pboxGear;
        private PictureBox pboxCopy;
        private IContainer components;
        private PictureBox pboxHourglass;
        /// <summary>
        /// Set by the key handlers and read in MouseUp; a left click while it is true minimizes the
        /// form.
        /// </summary>
        private bool _controlKeyPressed = false;
        /// <summary>
        /// When set, Start centres the form horizontally over this form.
        /// </summary>
        private Form _owner;
        private WebBrowser webBrowser;
        private string _url;
        private Button btnLike;
        /// <summary>
        /// Set to true by the Like button click and never cleared here; read back with GetLike.
        /// </summary>
        private bool _bLike = false;
        private Button btnApri;
        /// <summary>
        /// Set to true by the Apri button click before the URL is opened; read back with GetApri.
        /// </summary>
        private bool _bApri = false;
        public void SetOwner(Form pFormOwner)
        {
            _owner = pFormOwner;
        }
        public void SetURL(string psURL)
        {
            // The value is stored before the Uri is built, so a null or malformed string makes the
            // Uri constructor throw after _url has already changed.
            _url = psURL;
            Uri tp = new Uri(_url);
        }
        public bool GetLike()
        {
            return _bLike;
        }
        public bool GetApri()
        {
            return _bApri;
        }
        /// <summary>
        /// Initializes a new instance of the WaitWithHookForm class.
        /// </summary>
        public FWaitWithHookForm()
        {

            InitializeComponent();
            // Double-clicking the form's own surface, not its child controls, minimizes it.
            this.DoubleClick += new EventHandler(FWaitWithHookForm_DoubleClick);
        }
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
            get
            {
                // The base window parameters are returned unchanged.
                CreateParams cp = base.CreateParams;
                return cp;
            }
        }   
        /// <summary>
        /// The default constructor runs first, so pBackColor replaces the designer back colour
        /// afterwards.
        /// </summary>
        public FWaitWithHookForm(System.Drawing.Color pBackColor):this()
        {
            this.BackColor = pBackColor;
        }
        /// <summary>
        /// Does the current operating environment support the drop shadow effect?
        /// </summary>
        public static bool DropShadowSupported
        {
            get
            {
                // Drop shadow support is treated as the same thing as running on Windows XP or
                // later.
                return IsWindowsXPOrAbove;
            }
        }

        /// <summary>
        /// Is current operating system Windows XP or above?
        /// </summary>
        public static bool IsWindowsXPOrAbove
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                // Needs the NT platform and a version of at least 5.1; for example 6.1.7601
                // compares greater and gives true, while 5.0 compares lower and gives false.
                return (os.Platform == PlatformID.Win32NT && os.Version.CompareTo(new Version(5, 1, 0, 0)) >= 0);
            }

        }
        private void FWaitWithHookForm_DoubleClick(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        private void FWaitWithHookForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key while Control is held shows a message box and clears the flag.
            if (e.Control)
            {
                MessageBox.Show("Control up");
                _controlKeyPressed = false;
            }
        }

        private void FWaitWithHookForm_KeyDown(object sender, KeyEventArgs e)
        {
            // A key pressed with Control sets the flag after a message box; any other key clears
            // it, so MouseUp only minimizes if the last key down carried Control.
            if (e.Control)
            {
                MessageBox.Show("Control down");
                _controlKeyPressed = true;
            }
            else
            {
                _controlKeyPressed = false;
            }
        }

        private void FWaitWithHookForm_MouseUp(object sender, MouseEventArgs e)
        {
            // Needs both a left button release and the Control flag; other buttons are ignored.
            if ((e.Button == MouseButtons.Left) && (_controlKeyPressed))
            {
                this.WindowState = FormWindowState.Minimized;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the ImageList, so disposing it frees the icon images; the child
                // controls are disposed by the base Form.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FWaitWithHookForm));
            this.staticMessage = new System.Windows.Forms.Label();
            this.pboxInternet = new System.Windows.Forms.PictureBox();
            this.dynamicMessage = new System.Windows.Forms.Label();
            this.iconImageList = new System.Windows.Forms.ImageList(this.components);
            this.pboxGear = new System.Windows.Forms.PictureBox();
            this.pboxCopy = new System.Windows.Forms.PictureBox();
            this.pboxHourglass = new System.Windows.Forms.PictureBox();
            this.btnLike = new System.Windows.Forms.Button();
            this.btnApri = new System.Windows.Forms.Button();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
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
            this.staticMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.staticMessage.Location = new System.Drawing.Point(85, 462);
            this.staticMessage.Name = "staticMessage";
            this.staticMessage.Size = new System.Drawing.Size(515, 18);
            this.staticMessage.TabIndex = 1;
            this.staticMessage.Text = "..Testo Statico...";
            this.staticMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pboxInternet
            // 
            this.pboxInternet.Image = ((System.Drawing.Image)(resources.GetObject("pboxInternet.Image")));
            this.pboxInternet.Location = new System.Drawing.Point(11, 468);
            this.pboxInternet.Name = "pboxInternet";
            this.pboxInternet.Size = new System.Drawing.Size(57, 56);
            this.pboxInternet.TabIndex = 2;
            this.pboxInternet.TabStop = false;
            this.pboxInternet.Visible = false;
            // 
            // dynamicMessage
            // 
            this.dynamicMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dynamicMessage.Location = new System.Drawing.Point(85, 517);
            this.dynamicMessage.Name = "dynamicMessage";
            this.dynamicMessage.Size = new System.Drawing.Size(515, 18);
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
            this.pboxGear.Location = new System.Drawing.Point(11, 468);
            this.pboxGear.Name = "pboxGear";
            this.pboxGear.Size = new System.Drawing.Size(57, 56);
            this.pboxGear.TabIndex = 6;
            this.pboxGear.TabStop = false;
            this.pboxGear.Visible = false;
            // 
            // pboxCopy
            // 
            this.pboxCopy.Image = ((System.Drawing.Image)(resources.GetObject("pboxCopy.Image")));
            this.pboxCopy.Location = new System.Drawing.Point(11, 468);
            this.pboxCopy.Name = "pboxCopy";
            this.pboxCopy.Size = new System.Drawing.Size(57, 56);
            this.pboxCopy.TabIndex = 7;
            this.pboxCopy.TabStop = false;
            this.pboxCopy.Visible = false;
            // 
            // pboxHourglass
            // 
            this.pboxHourglass.Image = ((System.Drawing.Image)(resources.GetObject("pboxHourglass.Image")));
            this.pboxHourglass.Location = new System.Drawing.Point(11, 468);
            this.pboxHourglass.Name = "pboxHourglass";
            this.pboxHourglass.Size = new System.Drawing.Size(57, 56);
            this.pboxHourglass.TabIndex = 8;
            this.pboxHourglass.TabStop = false;
            // 
            // btnLike
            // 
            this.btnLike.Image = ((System.Drawing.Image)(resources.GetObject("btnLike.Image")));
            this.btnLike.Location = new System.Drawing.Point(446, 429);
            this.btnLike.Name = "btnLike";
            this.btnLike.Size = new System.Drawing.Size(65, 29);
            this.btnLike.TabIndex = 10;
            this.btnLike.UseVisualStyleBackColor = true;
            this.btnLike.Click += new System.EventHandler(this.btnLike_Click);
            // 
            // btnApri
            // 
            this.btnApri.Location = new System.Drawing.Point(517, 429);
            this.btnApri.Name = "btnApri";
            this.btnApri.Size = new System.Drawing.Size(83, 29);
            this.btnApri.TabIndex = 11;
            this.btnApri.Text = "Apri";
            this.btnApri.UseVisualStyleBackColor = true;
            this.btnApri.Click += new System.EventHandler(this.btnApri_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Location = new System.Drawing.Point(14, 12);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(586, 392);
            this.webBrowser.TabIndex = 9;
            // 
            // infinitelyProgressBar
            // 
            this.infinitelyProgressBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.infinitelyProgressBar.Location = new System.Drawing.Point(89, 489);
            this.infinitelyProgressBar.Name = "infinitelyProgressBar";
            this.infinitelyProgressBar.ProgressBarColor = System.Drawing.Color.DarkBlue;
            this.infinitelyProgressBar.Size = new System.Drawing.Size(511, 14);
            this.infinitelyProgressBar.TabIndex = 5;
            this.infinitelyProgressBar.Visible = false;
            // 
            // linearProgressBar
            // 
            this.linearProgressBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.linearProgressBar.Location = new System.Drawing.Point(89, 489);
            this.linearProgressBar.Name = "linearProgressBar";
            this.linearProgressBar.ProgressBarColor = System.Drawing.Color.DarkBlue;
            this.linearProgressBar.Size = new System.Drawing.Size(511, 14);
            this.linearProgressBar.TabIndex = 4;
            this.linearProgressBar.Visible = false;
            // 
            // bouncebarWait
            // 
            this.bouncebarWait.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.bouncebarWait.BlockNr = 7;
            this.bouncebarWait.BlockWidth = 10;
            this.bouncebarWait.Location = new System.Drawing.Point(85, 489);
            this.bouncebarWait.Name = "bouncebarWait";
            this.bouncebarWait.ProgressBarColor = System.Drawing.Color.LimeGreen;
            this.bouncebarWait.Size = new System.Drawing.Size(515, 14);
            this.bouncebarWait.Speed = 10;
            this.bouncebarWait.TabIndex = 0;
            this.bouncebarWait.Visible = false;
            // 
            // FWaitWithHookForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.ClientSize = new System.Drawing.Size(511, 477);
            this.Controls.Add(this.btnApri);
            this.Controls.Add(this.btnLike);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.pboxHourglass);
            this.Controls.Add(this.pboxCopy);
            this.Controls.Add(this.pboxGear);
            this.Controls.Add(this.infinitelyProgressBar);
            this.Controls.Add(this.linearProgressBar);
            this.Controls.Add(this.dynamicMessage);
            this.Controls.Add(this.pboxInternet);
            this.Controls.Add(this.staticMessage);
            this.Controls.Add(this.bouncebarWait);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FWaitWithHookForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WaitWithHookForm";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pboxInternet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxGear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxHourglass)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Reads and writes only the internet icon's image; the other three icons keep their
        /// resource images.
        /// </summary>
        public Image Image
        {
            get
            {
                return this.pboxInternet.Image;
            }
            set
            {
                this.pboxInternet.Image = value;
            }
        }
        /// <summary>
        /// Uses the same label as SetStaticMessage and GetStaticMessage.
        /// </summary>
        public string MsgText
        {
            get
            {
                return this.staticMessage.Text;
            }
            set
            {
                this.staticMessage.Text = value;
            }
        }
        /// <summary>
        /// Write-only; OnLoad copies it into the linear bar, so setting it after the form has
        /// loaded does not reach the bar.
        /// </summary>
        public int minimum
        {
            set
            {
                _minimum = value;
            }
        }
        /// <summary>
        /// Defaults to 100 and, like minimum, reaches the linear bar only in OnLoad.
        /// </summary>
        public int maximum
        {
            set
            {
                _maximum = value;
            }
        }
        /// <summary>
        /// Toggles only the bouncing bar; OnLoad overwrites this visibility from the wait type when
        /// the form loads.
        /// </summary>
        public bool ShowBar
        {
            get
            {
                return this.bouncebarWait.Visible;
            }
            set
            {
                this.bouncebarWait.Visible = value;

            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(Color.Navy))
            {
                // One pixel smaller than the form because DrawRectangle covers width plus one
                // pixels; on a 511 by 477 form the frame runs from 0,0 to 510,476, the last
                // visible pixels.
                Rectangle rect = new Rectangle(new Point(0, 0), new Size(this.Width - 1, this.Height - 1));
                e.Graphics.DrawRectangle(pen, rect);                
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Bounce and Infinitively each show and start their own bar; every other type falls to
            // the linear bar, which gets the stored range but is not started and moves only
            // through SetLinearBarValue.
            switch (_waitFormType)
            {
                case waitFormType.Bounce:
                    this.bouncebarWait.Visible = true;
                    this.linearProgressBar.Visible = false;
                    this.infinitelyProgressBar.Visible = false;
                    this.bouncebarWait.Start();
                    break;
                case waitFormType.Infinitively:
                    this.infinitelyProgressBar.Visible = true;
                    this.bouncebarWait.Visible = false;
                    this.linearProgressBar.Visible = false;
                    this.infinitelyProgressBar.Start();
                    break;
                default:
                    this.linearProgressBar.Visible = true;
                    this.bouncebarWait.Visible = false;
                    this.infinitelyProgressBar.Visible = false;
                    this.linearProgressBar.minimum =_minimum;
                    this.linearProgressBar.maximum = _maximum;
                    break;
            }
            // Each listed style shows exactly one icon; any other value keeps the designer
            // visibility, in which only the hourglass is shown.
            switch (_waitFormStyle)
            {
                case waitFormStyle.Internet:
                    this.pboxInternet.Visible = true;
                    this.pboxGear.Visible = false;
                    this.pboxCopy.Visible = false;
                    this.pboxHourglass.Visible = false;
                    break;
                case waitFormStyle.Copy:
                    this.pboxCopy.Visible = true;
                    this.pboxInternet.Visible = false;
                    this.pboxGear.Visible = false;
                    this.pboxHourglass.Visible = false;
                    break;
                case waitFormStyle.Gear:
                    this.pboxGear.Visible = true;
                    this.pboxInternet.Visible = false;
                    this.pboxCopy.Visible = false;
                    this.pboxHourglass.Visible = false;
                    break;
                case waitFormStyle.Hourglass:
                    this.pboxGear.Visible = false;
                    this.pboxInternet.Visible = false;
                    this.pboxCopy.Visible = false;
                    this.pboxHourglass.Visible = true;
                    break;
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                base.OnClosed(e);
                // Only the two animated bars are stopped and reset; the linear bar is left as it
                // is.
                switch (_waitFormType)
                {
                    case waitFormType.Bounce:
                        this.bouncebarWait.Stop();
                        this.bouncebarWait.Reset();
                        break;
                    case waitFormType.Infinitively:
                        this.infinitelyProgressBar.Stop();
                        this.infinitelyProgressBar.Reset();
                        break;
                }
            }
            catch (ThreadAbortException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Has the signature of Stop, so Stop can be wrapped in it for a call through
        /// Control.Invoke from another thread.
        /// </summary>
        public delegate void StopDelegate();
        public void Start()
        {
            // Reading Handle creates the window handle now, before the event is signalled, so a
            // thread released by the event can already marshal calls through Control.Invoke.
            IntPtr h = this.Handle;
            m_AutoResetEvent.Set();
            // DownRight keeps a margin of a tenth of the working area from the right and bottom
            // edges; a 1920 by 1040 area and a 511 by 477 form give x = 1920 - 511 - 192 = 1217
            // and y = 1040 - 477 - 104 = 459, and negative results are clamped to 0.
            if (_formStartPosition == VALLAREXFormStartPosition.DownRight)
            {
                this.StartPosition = FormStartPosition.Manual;
                //screen size
                int xWidthCoordinates = System.Windows.Forms.SystemInformation.WorkingArea.Width;
                int yHeightCoordinates = System.Windows.Forms.SystemInformation.WorkingArea.Height;
                //form size
                xWidthCoordinates = xWidthCoordinates - this.Width - (xWidthCoordinates / 10);//shift di 10% dall'inizio
                if (xWidthCoordinates < 0) xWidthCoordinates = 0;
                yHeightCoordinates = yHeightCoordinates - this.Height - (yHeightCoordinates / 10);//shift di 10% dall'inizio
                if (yHeightCoordinates < 0) yHeightCoordinates = 0;
                Point tp = new Point(xWidthCoordinates, yHeightCoordinates);
                this.DesktopLocation = tp;
            }
            else
            {
                try
                {
                    // This cast relies on the matching members of VALLAREXFormStartPosition having
                    // the same numeric values as FormStartPosition. An invalid value throws and is
                    // swallowed, leaving the previous start position in place.
                    this.StartPosition = (FormStartPosition)_formStartPosition;
                }
                catch
                {

                }
            }
            // When an owner was set, the form is then switched to Manual and centred horizontally
            // on the owner. If SetOwner was never called, the start position chosen above is kept.
            try
            {
                if (_owner != null)
                {
                    this.StartPosition = FormStartPosition.Manual;
                    // Integer division halves the width difference; an owner at Left 100 and 800
                    // wide gives 100 + 289 / 2 = 244. The vertical position is not changed.
                    int x = _owner.Left + (_owner.Width - this.Width) / 2; ;
                    this.Left = x;
                }
                // ShowDialog blocks this thread until the form is closed, for example by Stop; any
                // exception thrown here is swallowed by the catch below.
                ShowDialog();
            }
            catch (Exception ex)
            {

            }
        }
        public void Stop()
        {
            // Only the bouncing bar is stopped here; Close below raises OnClosed, which also stops
            // and resets the infinite bar.
            switch (_waitFormType)
            {
                case waitFormType.Bounce:
                    this.bouncebarWait.Stop();
                    this.bouncebarWait.Reset();
                    break;
            }

            try
            {
                // Close raises OnClosed before Dispose releases the form, so an instance cannot be
                // shown again after Stop.
                this.Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                String error = "Si è verificato un errore nel metodo FWaitWithHookForm.Stop. Errore " + ex.Message + "\n" + ex.StackTrace;

            }
        }
        /// <summary>
        /// Has the signature of SetDynamicMessage, so that method can be wrapped for
        /// Control.Invoke.
        /// </summary>
        public delegate void SetDynamicMessageDelegate(string pMessage);
        public void SetStaticMessage(string pMessage)
        {
            this.staticMessage.Text = pMessage;
        }
        public String GetStaticMessage()
        {
            return this.staticMessage.Text;
        }
        public void SetDynamicMessage(string pMessage)
        {
            this.dynamicMessage.Text = pMessage;
        }
        /// <summary>
        /// Has the signature of SetLinearBarValue, for marshalling it through Control.Invoke.
        /// </summary>
        public delegate void SetLinearBarValueDelegate(int Value);
        public void SetLinearBarValue(int pValue)
        {
            // The value goes straight to the linear bar, which is visible only when OnLoad chose
            // it for the wait type.
            this.linearProgressBar.value = pValue;
        }
        /// <summary>
        /// Write-only; OnLoad and OnClosed read it, so it must be set before Start.
        /// </summary>
        public waitFormType WaitFormType
        {
            set
            {
                this._waitFormType = value;
            }
        }
        /// <summary>
        /// Read only in OnLoad, so it must be set before Start to choose the icon.
        /// </summary>
        public waitFormStyle WaitFormStyle
        {
            set
            {
                this._waitFormStyle = value;
            }
        }
        /// <summary>
        /// Read by Start: DownRight is computed there, while other values are cast to
        /// FormStartPosition.
        /// </summary>
        public VALLAREXFormStartPosition VALLAREXFormStartPosition
        {
            set
            {
                this._formStartPosition = value;
            }
        }

        private void btnLike_Click(object sender, EventArgs e)
        {
            // The grey back colour shows the button has been pressed; the flag stays true for the
            // life of the form.
            btnLike.BackColor = Color.LightGray;
            _bLike = true;

        }

        private void btnApri_Click(object sender, EventArgs e)
        {
            // The flag is set before Process.Start, so it stays true even if opening _url throws.
            _bApri = true;
            System.Diagnostics.Process.Start(_url);
        }
    }
}
