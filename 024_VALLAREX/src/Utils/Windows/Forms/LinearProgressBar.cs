/*
 * A user control that wraps a docked, filling standard ProgressBar and forwards write-only
 * minimum, maximum and value settings to it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALLAREX.Utils.Windows.Forms
{
	public class LinearProgressBar : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
        private int _maximum = 100;
        private int _minimum;
        private System.Windows.Forms.ProgressBar progressBar;
        private int _value;
        private Color _barColor=System.Drawing.Color.DarkBlue;
		public LinearProgressBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Turns on double-buffered user painting for this control; the inner ProgressBar draws
			// its own bar.
			SetStyle( ControlStyles.AllPaintingInWmPaint |
				ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(256, 16);
            this.progressBar.TabIndex = 0;
            // 
            // linearProgressBar
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.progressBar);
            this.Name = "linearProgressBar";
            this.Size = new System.Drawing.Size(256, 16);
            this.ResumeLayout(false);
		}

		#endregion



        /// <summary>
        /// Setting the colour repaints this control; it does not change the inner ProgressBar's
        /// colour.
        /// </summary>
        public Color ProgressBarColor
        {
            get{
                    return _barColor;
               }
            set {
                    _barColor = value;
                    this.Invalidate(); 
                }
        }

        /// <summary>
        /// The setters pass values straight to the inner ProgressBar, which throws
        /// ArgumentOutOfRangeException for a value outside its range. Set minimum and maximum
        /// before value: for example, value 150 with the default maximum of 100 throws.
        /// </summary>
        public int minimum
        {
            set
            {
                _minimum = value;
                progressBar.Minimum = _minimum;
            }
        }
        public int maximum
        {
            set
            {
                _maximum = value;
                progressBar.Maximum = _maximum;
            }
        }

        public int value
        {
            set
            {
                _value = value;
                progressBar.Value = _value;
            }

        }
    }
}
