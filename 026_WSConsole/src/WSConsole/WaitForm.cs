/*
 * Shows a borderless, topmost wait window with an icon, a fixed message line, a changing message
 * line, and one of two progress bars. The _bouncingBar and _linearBar flags are kept opposite by
 * their setters. OnLoad reads them to decide which bar is visible: it either starts the animated
 * bounce bar or passes the min/max range to the linear bar. Start() shows the form modally, which
 * blocks the calling thread until the form is closed. The closing path (Stop or OnClosed) halts
 * the bounce animation and resets it to its initial position.
 */
namespace WSConsole
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	
	#region WaitForm
	///<summary>
	///WaitForm class.<br></br>
	///Visualizza finestra di attesa in caso di operazioni lunghe, può essere richiamata in un Thread a parte.</summary>
	public class WaitForm : Form
	{
        #region delegate
        
        /// <summary>
        /// Has the same signature as SetStaticMessage and SetDynamicMessage, so either method can
        /// be wrapped in this delegate.
        /// </summary>
        public delegate void SetMsgDelegate( string pMessage );
        
        #endregion delegate
        
		#region private fields
		
        /// <summary>
        /// The range defaults to 0..100. It is handed to the linear bar only in OnLoad or Start, so
        /// setting minimum or maximum after the form has loaded does not change the bar.
        /// </summary>
        private int _minimum;
		private int _maximum			=	100;
		private Boolean _linearBar;
		/// <summary>
		/// Defaults select the bounce bar. Only one of the two bar flags is ever true after a
		/// setter runs.
		/// </summary>
		private Boolean _bouncingBar	=	true;
		private Boolean _centerWindows	=	true;
		private Boolean _centerClient;
        
		#region private controls
        private bouncingProgressBar bouncebarWait;
		private System.Windows.Forms.Label staticMessage;
		private System.Windows.Forms.PictureBox pboxIcon;
		private System.Windows.Forms.Label dynamicMessage;
        private VALLAREX.Windows.Forms.LinearProgressBar linearProgressBar;
		#endregion private controls
		
		#region required designer variable
		private System.ComponentModel.Container components = null;
		#endregion required designer variable
		
		#endregion private fields
		
		#region Constructors and Finalizer
		
		public WaitForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Constructors and Finalizer

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitForm));
			this.staticMessage = new System.Windows.Forms.Label();
			this.pboxIcon = new System.Windows.Forms.PictureBox();
			this.dynamicMessage = new System.Windows.Forms.Label();
            this.linearProgressBar = new VALLAREX.Windows.Forms.LinearProgressBar();
            this.bouncebarWait = new WSConsole.bouncingProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.pboxIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// staticMessage
			// 
			this.staticMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.staticMessage.Location = new System.Drawing.Point(91, 18);
			this.staticMessage.Name = "staticMessage";
			this.staticMessage.Size = new System.Drawing.Size(360, 19);
			this.staticMessage.TabIndex = 1;
			this.staticMessage.Text = "..Testo Statico...";
			this.staticMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pboxIcon
			// 
			this.pboxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pboxIcon.Image")));
            this.pboxIcon.Location = new System.Drawing.Point(14, 25);
            this.pboxIcon.Name = "pboxIcon";
            this.pboxIcon.Size = new System.Drawing.Size(58, 56);
            this.pboxIcon.TabIndex = 2;
            this.pboxIcon.TabStop = false;
            // 
            // dynamicMessage
            // 
            this.dynamicMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.dynamicMessage.Location = new System.Drawing.Point(91, 66);
            this.dynamicMessage.Name = "dynamicMessage";
            this.dynamicMessage.Size = new System.Drawing.Size(360, 18);
            this.dynamicMessage.TabIndex = 3;
            this.dynamicMessage.Text = "..Testo Dinamico...";
            this.dynamicMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // linearProgressBar
            // 
            this.linearProgressBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.linearProgressBar.Location = new System.Drawing.Point(95, 46);
            this.linearProgressBar.Name = "linearProgressBar";
            this.linearProgressBar.ProgressBarColor = System.Drawing.Color.DarkBlue;
            this.linearProgressBar.Size = new System.Drawing.Size(356, 14);
            this.linearProgressBar.TabIndex = 4;
            this.linearProgressBar.Visible = false;
            // 
            // bouncebarWait
            // 
            this.bouncebarWait.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.bouncebarWait.BlockNr = 7;
            this.bouncebarWait.BlockWidth = 10;
            this.bouncebarWait.Location = new System.Drawing.Point(91, 46);
            this.bouncebarWait.Name = "bouncebarWait";
            this.bouncebarWait.ProgressBarColor = System.Drawing.Color.LimeGreen;
            this.bouncebarWait.Size = new System.Drawing.Size(360, 14);
            this.bouncebarWait.Speed = 10;
            this.bouncebarWait.TabIndex = 0;
            this.bouncebarWait.Visible = false;
            // 
            // WaitForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.ClientSize = new System.Drawing.Size(464, 92);
            this.Controls.Add(this.linearProgressBar);
            this.Controls.Add(this.dynamicMessage);
            this.Controls.Add(this.pboxIcon);
            this.Controls.Add(this.staticMessage);
            this.Controls.Add(this.bouncebarWait);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WaitForm";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pboxIcon)).EndInit();
            this.ResumeLayout(false);

		}
		
		#endregion Windows Form Designer generated code

		#region public properties
		
		public System.Drawing.Image Image
		{ 	
	        get { return this.pboxIcon.Image; }
	        set { this.pboxIcon.Image = value; }
		}

		public string MsgText
		{ 	
	        get { return this.staticMessage.Text; }
	        set { this.staticMessage.Text = value; }
		}
		
		public int minimum
		{
			set { this._minimum = value; }
		}
		
		public int maximum
		{
			set { this._maximum = value; }			
		}

		/// <summary>
		/// Touches only the bounce bar. OnLoad sets its visibility again from _bouncingBar, so a
		/// value assigned before the form loads is overridden.
		/// </summary>
		public Boolean ShowBar
		{
	        get { return this.bouncebarWait.Visible; }
	        set { this.bouncebarWait.Visible = value; }
		}
		
        /// <summary>
        /// Whichever of bouncingBar and linearBar is assigned last decides the bar. For example,
        /// setting linearBar = true makes _bouncingBar false, so OnLoad shows the linear bar with
        /// the stored range.
        /// </summary>
        public bool bouncingBar
        {
            set 
            {
                this._bouncingBar	=   value; 
                this._linearBar     =   !this._bouncingBar ;
            }
        }
        
        public bool linearBar
        {
            set 
            {
                this._linearBar     =   value;
                this._bouncingBar	=   !this._linearBar; 
            }
        }
        
        public bool centerWindows
        {
            set 
            {
                this._centerWindows	=   value; 
                this._centerClient  =   !this._centerWindows;
            }
        }

		#endregion public properties
		
		#region private methodts
		
        /// <summary>
        /// Draws a one-pixel navy frame because the form has no border of its own. Width-1 and
        /// Height-1 keep the right and bottom edges inside the window: at 464 pixels wide, the
        /// frame spans x = 0 through 463.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
            using ( Pen pen = new Pen(Color.Navy) )
            {
                Rectangle r = new Rectangle(new Point(0,0), new System.Drawing.Size(this.Width-1,this.Height-1));
                e.Graphics.DrawRectangle(pen, r);
            }
        }

        /// <summary>
        /// Runs when the form is first shown. This is where the chosen bar is made visible and
        /// either starts animating or receives its range.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad (e);
            if ( this._bouncingBar )
            {
                this.bouncebarWait.Visible              =   true;
                this.linearProgressBar.Visible          =   false;
                // Inizia ad animare la barra bouncing
                this.bouncebarWait.Start();
            }
            else
            {
                this.linearProgressBar.Visible          =   true;
                this.bouncebarWait.Visible              =   false;
                this.linearProgressBar.minimum          =   this._minimum;
                this.linearProgressBar.maximum          =   this._maximum; 
            }
        }
        
        /// <summary>
        /// Stopping and resetting the bounce bar here puts it back at its start position and
        /// direction, so a later show begins from the left edge.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            try
            {
                base.OnClosed (e);
                if ( this._bouncingBar )
                {
                    // Ferma e Resetta la barra bouncing
                    this.bouncebarWait.Stop();
                    this.bouncebarWait.Reset();
                }
            }
            catch ( System.Threading.ThreadAbortException ex )
            {
				System.Windows.Forms.MessageBox.Show(@"Errore non previsto: """+ex.Message+@"""", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion private methodts

        #region public methodts

        /// <summary>
        /// Mostra il form di attesa e avvia la barra.
        /// <br></br><b>!ATTENZIONE!</b> Se questa operazione è sincrona 
        /// NON DEVE ESSERE INVOCATA nel thread principale.</summary>
        public void Start()
        {
            // Creating the handle first means controls can be updated through it before and while
            // the dialog is shown.
            this.CreateHandle();
            // ShowDialog does not return until the form is closed (for example by Stop). That is
            // why the summary above warns against calling Start synchronously on the main thread.
            this.ShowDialog();
            
            if ( this._bouncingBar )
            {
                this.bouncebarWait.Visible              =   true;
                this.linearProgressBar.Visible          =   false;
                // Resetta, se necessario, la barra bouncing
                this.bouncebarWait.Reset();
                // Inizia ad animare la barra bouncing
                this.bouncebarWait.Start();
            }
            else
            {
                this.linearProgressBar.Visible          =   true;
                this.bouncebarWait.Visible              =   false;
                this.linearProgressBar.minimum          =   this._minimum;
                this.linearProgressBar.maximum          =   this._maximum; 
            }
        }

        /// <summary>
        /// Chiude e distrugge il form di attesa.</summary>
        public void Stop()
        {
            // Stops the bounce timer before closing the form. Close then raises OnClosed, which
            // stops and resets the bar once more.
            if ( this._bouncingBar )
            {
                // Ferma e Resetta la barra bouncing
                this.bouncebarWait.Stop();
                this.bouncebarWait.Reset();
            }
            this.Close();
        }
        
        public void SetStaticMessage( string pMessage )
        {
            this.staticMessage.Text = pMessage;
        }
        
        public void SetDynamicMessage( string pMessage )
        {
            this.dynamicMessage.Text = pMessage;
        }
        
        /// <summary>
        /// Only the linear bar is affected. When the bounce bar was chosen, the value changes a bar
        /// that is not visible.
        /// </summary>
        public void SetLinearBarValue( int pValue )
        {
            this.linearProgressBar.value =   pValue;
        }
        #endregion public methodts
	}
	#endregion WaitForm
}
