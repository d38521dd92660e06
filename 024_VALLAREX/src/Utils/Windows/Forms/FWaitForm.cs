/*
 * A borderless, topmost wait window that shows a static and a dynamic message, one of four icons
 * and one of three progress bars. Callers set WaitFormType, WaitFormStyle, the start position and
 * the minimum/maximum range before calling Start. Start creates the handle, signals
 * m_AutoResetEvent and then blocks in ShowDialog. While the form loads, OnLoad reads those
 * settings to pick which bar and icon are visible, and starts the animated bars. OnClosed and Stop
 * stop and reset those bars again. WndProc makes the client area behave like a caption, so the
 * form can be dragged and a double-click minimises it. In smart view mode OnPaintBackground draws
 * a rounded, shadowed gradient shape built by A1PanelGraphics.GetRoundPath, and OnPaint then draws
 * a navy frame in every mode.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VALLAREX.Utils.Windows.Forms
{
    public class FWaitForm : Form
    {     
      #region A1PanelGraphics - support for smart WaitForm 
      #region enum CornersEnum
    
        /// <summary>
        /// Corners which can be set to round or standard 90 degree angles    
        /// </summary>
        [Flags]
        public enum CornersEnum
        {
            /// <summary>
            /// Each corner is a separate bit, so corners combine with | and IsCornerSet tests them
            /// one at a time.
            /// </summary>
            topleft = 0x01,
            topright = 0x02,
            bottomleft = 0x04,
            bottomright = 0x08,
        }
    
        #endregion //enum CornersEnum

        #region enum ViewModeEnum

        /// <summary>
        /// Visualization mode (standard or smart)
        /// </summary>
        public enum ViewModeEnum
        {
            /// <summary>
            /// Smart turns on the custom drawing in OnPaintBackground and makes the ViewMode setter
            /// load the alternate icon set. Standard leaves the base background painting alone.
            /// </summary>
            standard = 0,
            smart = 1,
        }

        #endregion //enum ViewModeEnum
    
    
        #region class A1PanelGraphics
    
        /// <summary>
        /// Builds the outline that OnPaintBackground fills for both the body and the shadow.
        /// </summary>
        internal class A1PanelGraphics
        {
            #region Public static methods - GetRoundPath
    
            /// <summary>
            /// Returns a GraphicsPath that represents a closed rounded rectangle
            /// </summary>
            /// <param name="r">Base Rectangle</param>
            /// <param name="depth">The diameter of the arc used to form the rounded corners</param>
            /// <returns></returns>
            public static GraphicsPath GetRoundPath(Rectangle r, int depth)
            {
                // Passes all four corner flags, so every corner is rounded.
                return GetRoundPath(r, depth, CornersEnum.topleft | CornersEnum.topright | CornersEnum.bottomleft | CornersEnum.bottomright);
            }
    
            /// <summary>
            /// Returns a GraphicsPath that represents a closed rounded rectangle
            /// </summary>
            /// <param name="r">Base Rectangle</param>
            /// <param name="depth">The diameter of the arc used to form the rounded corners</param>
            /// <param name="corners">Corners which angle is altered to be round</param>
            /// <returns></returns>
            public static GraphicsPath GetRoundPath(Rectangle r, int depth, CornersEnum corners)
            {
                // The path goes clockwise from top-left to top-right, bottom-right and
                // bottom-left. A rounded corner adds a 90-degree arc inscribed in a depth×depth
                // square at that corner. GraphicsPath joins consecutive segments with straight
                // lines, so the straight edges come from those joins. Example with r =
                // (0,0,100,50) and depth 10: the top-left arc lies in box (0,0,10,10) and starts
                // at 180°, and the top-right arc lies in (90,0,10,10) and starts at 270°.
                var path = new GraphicsPath();

                // Top-left
                if(IsCornerSet(corners, CornersEnum.topleft))                
                    path.AddArc(r.X, r.Y, depth, depth, 180, 90);                
                else                
                    path.AddLines(new[]{ new Point(r.X, r.Y - depth), new Point(r.X, r.Y), new Point(r.X + depth, r.Y),});
                

                // Top-Right
                if (IsCornerSet(corners, CornersEnum.topright))
                    path.AddArc(r.X + r.Width - depth, r.Y, depth, depth, 270, 90);
                else
                    path.AddLines(new[]{ new Point(r.X + r.Width - depth, r.Y), new Point(r.X + r.Width, r.Y), new Point(r.X, r.Y + depth), });
                

                // Bottom-Right
                if (IsCornerSet(corners, CornersEnum.bottomright))
                    path.AddArc(r.X + r.Width - depth, r.Y + r.Height - depth, depth, depth, 0, 90);
                else
                    path.AddLines(new[]{ new Point(r.X + r.Width, r.Y + r.Height - depth), new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X + r.Width - depth, r.Y + r.Height),});
                

                // Bottom-Left
                if(IsCornerSet(corners, CornersEnum.bottomleft))
                    path.AddArc(r.X, r.Y + r.Height - depth, depth, depth, 90, 90);
                else
                    path.AddLines(new[]{ new Point(r.X + depth, r.Y + r.Height), new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y + r.Height - depth),});
                

                // CloseFigure joins the last bottom-left point back to the start, which forms the
                // left edge.
                path.CloseFigure();
                return path;
            }
    
            #endregion
    
            #region Private methods - IsCornerSet
    
            private static bool IsCornerSet(CornersEnum flag, CornersEnum value)
            {
                // Returns true only when every bit of value is present in flag. Example: flag =
                // topleft|bottomright (0x09) and value = topright (0x02) gives 0x09 & 0x02 = 0,
                // which is not 0x02, so the result is false.
                return (flag & value) == value;
            }
            #endregion

        }
    
        #endregion //class A1PanelGraphics

      #endregion

        #region Campi Globali della classe FWaitForm        
        /// <summary>
        /// Starts unsignalled. Start sets it after CreateHandle and before the blocking ShowDialog,
        /// so a thread released by it finds the window handle already created. As an AutoResetEvent
        /// it releases one waiter and then resets itself.
        /// </summary>
        public AutoResetEvent m_AutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// _minimum and _maximum reach the linear bar only in OnLoad, so changes made after the
        /// form has loaded do not affect it.
        /// </summary>
        private int _minimum = 0;
        private int _maximum = 100;
        private waitFormStyle _waitFormStyle = waitFormStyle.Internet;
        private waitFormType _waitFormType = waitFormType.Bouncing;
        private VALLAREXFormStartPosition _formStartPosition = VALLAREXFormStartPosition.CenterScreen;

        #region Dichiarazione campi riservati alla versione SMART
        private bool _rounded = true;

        /// <summary>
        /// Diameter of the corner arcs, passed as depth to GetRoundPath. OnPaintBackground clamps
        /// it to Width-2 and Height-2.
        /// </summary>
        private int _roundCornerRadius = 5;

        /// <summary>
        /// With the default of 0, the shadow rectangle and the body rectangle coincide.
        /// </summary>
        private int _shadowOffSet = 0;

        private System.Drawing.Image _image = null;

        /// <summary>
        /// Where _image is drawn, unscaled, in smart mode.
        /// </summary>
        private System.Drawing.Point _imageLocation;

        /// <summary>
        /// Zero means OnPaintBackground draws no border.
        /// </summary>
        private int _borderWidth = 0;

        /// <summary>
        /// OnBackColorChanged overwrites both gradient colours with BackColor, so the gradient
        /// comes out as one flat colour.
        /// </summary>
        private Color _gradientStartColor;

        private Color _gradientEndColor;

        /// <summary>
        /// Reset to SystemColors.ActiveBorder on every BackColor change.
        /// </summary>
        private Color _borderColor;

        /// <summary>
        /// Corners which takes effect only if Rounded  is true
        /// </summary>
        private CornersEnum _corners = CornersEnum.topleft | CornersEnum.topright | CornersEnum.bottomleft | CornersEnum.bottomright;

        /// <summary>
        /// Visualization mode (standard or smart)
        /// </summary>
        private ViewModeEnum _viewMode;
        #endregion
        #endregion

        #region Costruttore

        #region FWaitForm con parametri []
        /// <summary>
        /// Initialize a new instance of the FWaitForm class.
        /// </summary>
        public FWaitForm()
        {
            // InitializeComponent sets BackColor. When that differs from the current colour it
            // raises OnBackColorChanged, which seeds the gradient and border colours before any
            // painting.
            InitializeComponent();
            // Combined with WndProc, a double-click on the form's own surface ends up in
            // FWaitForm_DoubleClick and minimises the form.
            this.DoubleClick += new EventHandler(FWaitForm_DoubleClick);
        }

        protected override void WndProc(ref Message m)
        {
            // A double-click on the simulated caption (WM_NCLBUTTONDBLCLK on HTCAPTION) is raised
            // as DoubleClick instead of letting the system maximise the form.
            if (m.Msg == 0xA3 && m.WParam.ToInt32() == 2)
            {
                // Returning without calling base stops the system's default caption double-click
                // action from running.
                OnDoubleClick(EventArgs.Empty);
                return;
            }
            // Base runs first so that m.Result holds the system's own hit-test answer before the
            // switch changes it.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0x84:
                    // Trap WM_NCHITTEST
                    if (m.Result.ToInt32() == 1)
                    { // Trap client area
                        // Turning HTCLIENT (1) into HTCAPTION (2) lets a left-drag on the form's
                        // surface move this borderless window. A double-click there then arrives
                        // as the non-client message handled above.
                        m.Result = (IntPtr)2;	// Pretend it's the title area
                    }
                    break;
            }
        }


        /// <summary>
        /// Chains to the parameterless constructor first, so the picture boxes exist before the
        /// ViewMode setter assigns their images.
        /// </summary>
        public FWaitForm(ViewModeEnum viewMode, Color pBackColor)
            : this()
        {
            // The setter replaces all four icon images from the resources that match this mode.
            ViewMode = viewMode;
            this.BackColor = pBackColor;
        }
        #endregion
        #endregion

        #region Support for smart FWaitForm
        /// <summary>
        /// Every BackColor change resets both gradient colours and the border colour, so values
        /// stored in those fields earlier are lost.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            _gradientStartColor = this.BackColor;
            _gradientEndColor = this.BackColor;
            _borderColor = SystemColors.ActiveBorder;
        }

        /// <summary>
        /// Standard mode uses only the base background painting. Smart mode first draws a shadow,
        /// then the gradient body, then the optional border and image, in that order.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (_viewMode == ViewModeEnum.smart)
            {
                // Clamps the shadow offset and corner radius so they never exceed Width-2 or
                // Height-2. For the designer's 388×92 form the radius stays 5, while a 4×3 form
                // would give min(5, 2, 1) = 1.
                int shadowOffSet = Math.Min(Math.Min(_shadowOffSet, this.Width - 2), this.Height - 2);

                int roundCornerRadius = Math.Min(Math.Min(_roundCornerRadius, this.Width - 2), this.Height - 2);

                if (this.Width > 1 && this.Height > 1)
                {

                    //Recalculate the Form Rectangle
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // The body starts at the origin and the shadow is the same size moved by the
                    // offset. With offset 0 both rectangles are (0,0,W-1,H-1), so a 388×92 form
                    // gives 387×91 and the right and bottom edges stay inside the window.
                    System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, this.Width - shadowOffSet - 1, this.Height - shadowOffSet - 1);
                    System.Drawing.Rectangle shadowRectangle = new System.Drawing.Rectangle(shadowOffSet, shadowOffSet, this.Width - shadowOffSet - 1, this.Height - shadowOffSet - 1);
                    System.Drawing.Drawing2D.GraphicsPath pathShadow = A1PanelGraphics.GetRoundPath(shadowRectangle, roundCornerRadius, _corners);
                    System.Drawing.Drawing2D.GraphicsPath path = A1PanelGraphics.GetRoundPath(rectangle, roundCornerRadius, _corners);

                    //Draw the shadow
                    if (roundCornerRadius > 0)
                    {
                        // The shadow is drawn only when the clamped radius is positive.
                        using (PathGradientBrush pthGrBrush = new PathGradientBrush(pathShadow))
                        {
                            //Set the wrap mode
                            pthGrBrush.WrapMode = WrapMode.Clamp;
                            //Set the color blend
                            ColorBlend clrBlend = new ColorBlend(3);
                            // For a PathGradientBrush, position 0 is the path boundary and 1 is
                            // its centre. The edge is therefore transparent, reaches semi-opaque
                            // dim grey 10% of the way in, and stays that colour up to the centre.
                            clrBlend.Colors = new Color[3] {  Color.Transparent,
																Color.FromArgb(180, Color.DimGray), 
																Color.FromArgb(180, Color.DimGray)
														};
                            clrBlend.Positions = new float[3] { 0, 0.1f, 1f };
                            pthGrBrush.InterpolationColors = clrBlend;
                            e.Graphics.FillPath(pthGrBrush, pathShadow);
                        }
                    }
                    //Paint the back ground

                    using (System.Drawing.Drawing2D.LinearGradientBrush bkgrBrush = new LinearGradientBrush(rectangle, _gradientStartColor, _gradientEndColor, LinearGradientMode.BackwardDiagonal))
                    {
                        // The body is filled over the shadow, so only the part of the shadow
                        // outside the body stays visible. With offset 0 the two paths coincide and
                        // the body covers the whole shadow.
                        e.Graphics.FillPath(bkgrBrush, path);
                        //Draw the border rectangle
                        if (_borderWidth > 0)
                        {
                            // The border uses _borderColor at alpha 180 and is stroked along the
                            // same path as the body.
                            using (System.Drawing.Pen pen = new Pen(Color.FromArgb(180, _borderColor), (float)_borderWidth))
                            {
                                e.Graphics.DrawPath(pen, path);
                            }
                        }

                        //Draw the image

                        if (_image != null)
                        {
                            // Drawn at its native size, so it is neither fitted nor clipped to the
                            // rounded body.
                            e.Graphics.DrawImageUnscaled(_image, _imageLocation);
                        }
                    }
                }
            }
        }
        #endregion

        #region Gestione Eventi utente
        /// <summary>
        /// Reached through the DoubleClick subscription made in the constructor.
        /// </summary>
        private void FWaitForm_DoubleClick(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// When Ctrl is involved, clears _controlKeyPressed after showing a message box.
        /// </summary>
        private void FWaitForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                MessageBox.Show("Control up");
                _controlKeyPressed = false;
            }
        }

        /// <summary>
        /// Shared state of the key and mouse handlers: KeyDown sets it, KeyUp clears it, and
        /// MouseUp reads it.
        /// </summary>
        private bool _controlKeyPressed = false;


        /// <summary>
        /// Sets the flag for Ctrl and clears it for any other key, so only an unbroken Ctrl press
        /// counts.
        /// </summary>
        private void FWaitForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                MessageBox.Show("Control down");
                _controlKeyPressed = true;
            }
            else
                _controlKeyPressed = false;
        }

        /// <summary>
        /// A left-button release while the flag is set minimises the form.
        /// </summary>
        private void FWaitForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && _controlKeyPressed)
            {
                this.WindowState = FormWindowState.Minimized;
            }

        }
        #endregion

        #region Clean up any resources being used.

        /// <summary>
        /// Override del metodo Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container owns iconImageList, which was created with this.components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Codice generato da Windows Form Designer


        /// <summary>
        /// Required method for Designer support, do not modify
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
            this.infinitelyProgressBar = new VALLAREX.Utils.Windows.Forms.InfinitelyProgressBar();
            this.linearProgressBar = new VALLAREX.Utils.Windows.Forms.LinearProgressBar();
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
            this.pboxInternet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pboxInternet.TabIndex = 2;
            this.pboxInternet.TabStop = false;
            this.pboxInternet.Visible = false;
            // 
            // dynamicMessage
            // 
            this.dynamicMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.pboxGear.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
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
            this.pboxCopy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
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
            this.pboxHourglass.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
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
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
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

        #region Private control's member variables

        /// <summary>
        /// The four picture boxes all sit at (14,22) and the three bars share the strip near y=40.
        /// In each of its switches, OnLoad makes exactly one member of each group visible.
        /// </summary>
        private VALLAREX.Windows.Forms.BouncingProgressBar bouncebarWait;
        private System.Windows.Forms.Label staticMessage;
        private System.Windows.Forms.PictureBox pboxInternet;
        private System.Windows.Forms.Label dynamicMessage;
        private LinearProgressBar linearProgressBar;
        private System.Windows.Forms.ImageList iconImageList;
        private InfinitelyProgressBar infinitelyProgressBar;
        private System.Windows.Forms.PictureBox pboxGear;
        private System.Windows.Forms.PictureBox pboxCopy;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pboxHourglass;
        #endregion

        #region Proprietà public situate sotto ad ogni PictureBox

        /// <summary>
        /// Reads and writes only pboxInternet, whatever icon WaitFormStyle selects. The ViewMode
        /// setter also replaces this image.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return pboxInternet.Image; }
            set { pboxInternet.Image = value; }
        }

        /// <summary>
        /// staticMessage is the label behind MsgText, SetStaticMessage and StaticMessage.
        /// </summary>
        public string MsgText
        {
            get { return staticMessage.Text; }
            set { staticMessage.Text = value; }
        }

        public int minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        public int maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        /// <summary>
        /// Affects only the bouncing bar. OnLoad sets that bar's visibility again when the form
        /// loads, so a value set earlier can be overwritten.
        /// </summary>
        public bool ShowBar
        {
            get { return this.bouncebarWait.Visible; }
            set { this.bouncebarWait.Visible = value; }
        }
        /// <summary>
        /// Getter \ Setter for _viewMode (visualization mode (standard or smart)). 
        /// </summary>
        public ViewModeEnum ViewMode
        {
            get { return _viewMode; }
            set
            {
                _viewMode = value;
                // Each assignment creates a new resource manager and loads new Image objects by
                // key.
                ComponentResourceManager resources = new ComponentResourceManager(typeof(FWaitForm));

                switch (_viewMode)
                {
                    case ViewModeEnum.smart:
                        pboxGear.Image = ((System.Drawing.Image)(resources.GetObject("1426772895_internt_web_technology-02-32")));
                        pboxInternet.Image = ((System.Drawing.Image)(resources.GetObject("1426772623_internt_web_technology-01-32")));
                        pboxCopy.Image = ((System.Drawing.Image)(resources.GetObject("1426772974_content-copy-32")));
                        pboxHourglass.Image = ((System.Drawing.Image)(resources.GetObject("1426772701_hourglass-32")));
                        break;

                    case ViewModeEnum.standard:
                    // Any value other than smart restores the images that the designer assigned.
                    default:
                        pboxGear.Image = ((System.Drawing.Image)(resources.GetObject("pboxGear.Image")));
                        pboxInternet.Image = ((System.Drawing.Image)(resources.GetObject("pboxInternet.Image")));
                        pboxCopy.Image = ((System.Drawing.Image)(resources.GetObject("pboxCopy.Image")));
                        pboxHourglass.Image = ((System.Drawing.Image)(resources.GetObject("pboxHourglass.Image")));
                        break;

                }
            }
        }

        #endregion

        #region Disegno cornice di colore BLU cobalto

        /// <summary>
        /// Runs after OnPaintBackground, so the navy frame is drawn over the smart shape as well as
        /// in standard mode.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Pen pen = new Pen(Color.Navy))
            {
                // The size is one pixel smaller because DrawRectangle with a 1-pixel pen covers
                // width+1 pixels. For 388×92 the outline runs from (0,0) to (387,91), the last
                // visible pixels.
                Rectangle r = new Rectangle(new Point(0, 0),
                                new Size(this.Width - 1, this.Height - 1));
                e.Graphics.DrawRectangle(pen, r);
            }
        }
        #endregion

        #region Overrides Metodi relativi all'evento il compaimento (OnLoad) e all'evento la scomparsa (OnClosed) 

        /// <summary>
        /// Runs inside ShowDialog, which Start calls, so the type, style and range must already be
        /// set by then.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            switch (_waitFormType)
            {
                case waitFormType.Bouncing:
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
                    // Any type other than Bouncing and Infinitively falls through to the linear
                    // bar.
                    break;
                // Any type other than Bouncing and Infinitively uses the linear bar. It is not
                // started; it moves only through SetLinearBarValue.
                default:
                    this.linearProgressBar.Visible = true;
                    this.bouncebarWait.Visible = false;
                    this.infinitelyProgressBar.Visible = false;

                    // The range is copied once, while the form loads.
                    this.linearProgressBar.minimum = _minimum;
                    this.linearProgressBar.maximum = _maximum;
                    break;
            }

            switch (_waitFormStyle)
            {
                case waitFormStyle.Internet:
                // Internet is used both for its own value and for any value not listed.
                default:
                    pboxInternet.Visible = true;
                    pboxGear.Visible = false;
                    pboxCopy.Visible = false;
                    pboxHourglass.Visible = false;
                    break;
                case waitFormStyle.Copy:
                    pboxCopy.Visible = true;
                    pboxInternet.Visible = false;
                    pboxGear.Visible = false;
                    pboxHourglass.Visible = false;
                    break;
                case waitFormStyle.Gear:
                    pboxGear.Visible = true;
                    pboxInternet.Visible = false;
                    pboxCopy.Visible = false;
                    pboxHourglass.Visible = false;
                    break;
                case waitFormStyle.Hourglass:
                    pboxGear.Visible = false;
                    pboxInternet.Visible = false;
                    pboxCopy.Visible = false;
                    pboxHourglass.Visible = true;
                    break;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            try
            {
                base.OnClosed(e);
                // Stops and resets the animated bar chosen by the current _waitFormType. The
                // linear bar needs nothing here.
                switch (_waitFormType)
                {
                    case waitFormType.Bouncing:
                        this.bouncebarWait.Stop();
                        this.bouncebarWait.Reset();
                        break;
                    case waitFormType.Infinitively:
                        this.infinitelyProgressBar.Stop();
                        this.infinitelyProgressBar.Reset();
                        break;
                    default:
                        break;
                }
            }
            catch (System.Threading.ThreadAbortException _exc)
            {
                // The runtime raises a ThreadAbortException again at the end of its catch block,
                // so the abort continues after the message box.
                System.Windows.Forms.MessageBox.Show(_exc.Message);
            }
        }

        #endregion

        #region Overrides metodi Start e Stop

        public void Start()
        {
            // The handle is created before the event is set, so code woken by the event can
            // already use it.
            this.CreateHandle();
            m_AutoResetEvent.Set();

            if (_formStartPosition == VALLAREXFormStartPosition.DownRight)
            {
                // default position was set to DownRight
                this.StartPosition = FormStartPosition.Manual;
                int X, Y;
                //Get the Size of waitform 
                Rectangle workingArea =
                    SystemInformation.WorkingArea;
                X = workingArea.Width;
                Y = System.Windows.Forms.SystemInformation.WorkingArea.Height;

                // Keeps a margin of one tenth of the working area from the right and bottom edges.
                // Example with a 1920×1040 area and a 388×92 form: X = 1920 - 388 - 192 = 1340 and
                // Y = 1040 - 92 - 104 = 844. Negative results are clamped to 0.
                X = X - this.Width - X / 10;
                if (X < 0) X = 0;

                Y = Y - this.Height - Y / 10;
                if (Y < 0) Y = 0;

                Point location = new Point(X, Y);
                this.DesktopLocation = location;
                // ShowDialog blocks this thread until the form closes.
                this.ShowDialog();
            }
            else
            {
                try
                {
                    // The value is cast numerically. If it is not a valid FormStartPosition the
                    // property setter throws, and the empty catch keeps the designer's
                    // CenterScreen.
                    this.StartPosition = (FormStartPosition)_formStartPosition;
                }
                catch { }
                this.ShowDialog();
            }
        }

        /// <summary>
        /// Stops the bouncing bar, closes the form so ShowDialog returns, then disposes it. After
        /// that the instance cannot be shown again.
        /// </summary>
        public void Stop()
        {
            switch (_waitFormType)
            {
                case waitFormType.Bouncing:
                    this.bouncebarWait.Stop();
                    this.bouncebarWait.Reset();
                    break;
                default:
                    break;
            }
            this.Close();
            base.Dispose();
        }

        #endregion
        #region Methods to fire delegates

        /// <summary>
        /// Like any control property, these setters belong on the thread that owns the form's
        /// handle.
        /// </summary>
        public void SetStaticMessage(string pMessage)
        {
            this.staticMessage.Text = pMessage;
        }

        /// <summary>
        /// This delegate has the same signature as SetDynamicMessage, so it can wrap it for
        /// Control.Invoke.
        /// </summary>
        public delegate void SetDynamicMessageDelegate(string pMessage);
        public void SetDynamicMessage(string pMessage)
        {
            this.dynamicMessage.Text = pMessage;
        }

        /// <summary>
        /// These delegates match SetLinearBarValue and Stop in the same way.
        /// </summary>
        public delegate void SetLinearBarValueDelegate(int Value);

        public delegate void StopDelegate();
        #endregion

        #region Properties

        public string StaticMessage
        {
            get { return staticMessage.Text; }
        }

        public string DynamicMessage
        {
            get { return dynamicMessage.Text; }
        }

        /// <summary>
        /// Has a visible effect only when the linear bar was chosen in OnLoad, that is when the
        /// type is neither Bouncing nor Infinitively.
        /// </summary>
        public void SetLinearBarValue(int pValue)
        {
            this.linearProgressBar.value = pValue;
        }
        #endregion

        #region Getter Setter Proprietà WaitFormType,WaitFormStyle,VALLAREXFormStartPosition
        /// <summary>
        /// OnLoad, OnClosed and Stop each read the current value, so the type should be set before
        /// Start and left unchanged while the form is shown.
        /// </summary>
        public waitFormType WaitFormType
        {
            get { return _waitFormType; }
            set { _waitFormType = value; }
        }

        public waitFormStyle WaitFormStyle
        {
            get { return _waitFormStyle; }
            set { _waitFormStyle = value; }
        }
        /// <summary>
        /// The property has the same name as its enum type. Start reads it to decide how to
        /// position the form.
        /// </summary>
        public VALLAREXFormStartPosition VALLAREXFormStartPosition
        {
            get { return _formStartPosition; }
            set { _formStartPosition = value; }
        }
        #endregion
    }
}
