using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// UserControl hosting a ProgressBar docked to fill it; minimum, maximum and value are
    /// write-only and pass straight to that bar.
    /// </summary>
    public class LinearProgressBar : System.Windows.Forms.UserControl
	{
				/// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Private Variables
        private int _minimum = 0;
        private int _maximum = 100;
        private int _value = 0;
        private Color _barColor = Color.DarkBlue;
        private System.Windows.Forms.ProgressBar progressBar;
        #endregion

        #region Constructor and Component Methods
        /// <summary>Creates an instance of the linearProgressBar class</summary>
        public LinearProgressBar()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // These styles skip the background erase and paint through an off-screen buffer, which
            // reduces flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is disposed only on an explicit Dispose; the inner progressBar sits in
            // Controls, so the base Dispose releases it.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            progressBar.Location = new System.Drawing.Point(0, 0);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(256, 16);
            progressBar.TabIndex = 0;
            // 
            // linearProgressBar
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(progressBar);
            this.Name = "linearProgressBar";
            this.Size = new System.Drawing.Size(256, 16);
            this.ResumeLayout(false);

        }
        #endregion
       
        #endregion

        #region Public Properties  
        /// <summary>
        /// Get/Sets the ProgressBar's fill colour (defaults to DarkBlue)  
        /// </summary>
        public Color ProgressBarColor 
        {
            get{return _barColor;}
            set
            {
                _barColor = value;
                // This repaints only this control; the colour is not handed to the inner
                // progressBar.
                Invalidate();
            }
        }
        /// <summary>
        /// Sets the Progressbar's minimum value
        /// </summary>
        public int minimum
        {
            set {
                _minimum = value;
                // ProgressBar.Minimum throws ArgumentOutOfRangeException for a negative value; a
                // minimum above the current maximum raises the maximum to match.
                progressBar.Minimum = _minimum;
            }
        }
        /// <summary>
        /// Sets the progressbar's maximum value
        /// </summary>
        public int maximum
        {
            set{
                _maximum = value;
                // ProgressBar.Maximum throws for a negative value; a maximum below the current
                // minimum lowers the minimum to match.
                progressBar.Maximum = _maximum;
            }
        }
        /// <summary>
        /// Sets the progressbar's current value
        /// </summary>
        public int value
        {
            set {
                _value = value;
                // ProgressBar.Value throws ArgumentOutOfRangeException outside the range, so set
                // minimum and maximum first; with 0..100, 150 throws. _value is stored before the
                // call and keeps the rejected number.
                progressBar.Value = _value;
            }
        }
        #endregion    
    }

}
