/*
 * Shows a borderless, screen-centred splash window that stays out of the taskbar and closes itself
 * when its timer ticks, unless mustNotCloseAfterTimer is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VALLAREX.Utils.Windows.Forms
{
	public class SplashForm : VALLAREX.Windows.Forms.DropShadowForm
	{
        public static int Interval = 3000;
        private System.ComponentModel.IContainer components;
        private Timer _tmr;
        public bool mustNotCloseAfterTimer = false;

		public SplashForm()
		{
            InitializeComponent();
            // Replaces the 1000 ms set in InitializeComponent with the static Interval. Changing
            // Interval affects only forms built afterwards, while ShowTime adjusts a single
            // instance.
            _tmr.Interval = SplashForm.Interval;
        }
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            _tmr = new Timer(this.components);
            _tmr.Interval = 1000;
            _tmr.Tick += new System.EventHandler(this._tmr_Tick);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 268);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashForm";
            this.TopMost = false;
            this.VisibleChanged += new System.EventHandler(this.SplashForm_VisibleChanged);
		}
		#endregion

        public int ShowTime
        {
            get { return _tmr.Interval; }
            set { _tmr.Interval = value; }
        }

        private void _tmr_Tick(object sender, System.EventArgs e)
        {
            if (!this.mustNotCloseAfterTimer) this.Close();
        }

		private void okButton_Click(object sender, EventArgs e)
		{
			this.Close();
        }

        private void SplashForm_VisibleChanged(object sender, EventArgs e)
        {
        }

	}
}
