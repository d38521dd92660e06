using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Progress bar that advances on its own, ever more slowly, while loading.
	/// </summary>
	public class InfinitelyProgressBar : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private int _minimum;
		private ProgressBar progressBar;
		/// <summary>
		/// Default range 0..1500, so the bar first slows at 750 under the constructor's halving.
		/// </summary>
		private int _maximum = 1500;
		private System.Windows.Forms.Timer timerInfinitely;
		private int _divisor = 500;	       //This is for half of the total progress bar, so at 500, we'll update the timer to not loop so quickly
		private System.Drawing.Color _barColor = Color.DarkBlue;  //Color of the progress bar
		public InfinitelyProgressBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// User painting and double buffering cut flicker from redrawing every 10 ms.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			progressBar.Minimum = _minimum;
			progressBar.Maximum = _maximum;
			// The slowdown point comes from the maximum; the maximum setter sets it again.
			_divisor = _maximum / 2;
		} //New

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.timerInfinitely = new System.Windows.Forms.Timer(this.components);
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
			// timerInfinitely
			// 
			this.timerInfinitely.Interval = 10;
			this.timerInfinitely.Tick += new System.EventHandler(this.timerInfinitely_Tick);
			// 
			// InfinitelyProgressBar
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.progressBar);
			this.Name = "InfinitelyProgressBar";
			this.Size = new System.Drawing.Size(256, 16);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		public	Color ProgressBarColor
		{
			get {return _barColor;}
			set 
			{
				_barColor = value;
				this.Invalidate();
			}
		}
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
				_divisor = Math.Max(1, _maximum / 2);
			}
		}

		/// <summary>
		/// Example with the defaults: at 750 the divisor becomes 375 and the interval 20 ms. At
		/// 1125 they become 187 and 40 ms, at 1309 they become 93 and 80 ms, and so on, so the bar
		/// never reaches the end on its own.
		/// </summary>
		private void timerInfinitely_Tick(object sender, System.EventArgs e)
		{
			//While loading infinitely the bar stops 10 steps short of the maximum.
			if (progressBar.Value < _maximum -10)
			{
				progressBar.Value = progressBar.Value + 1;
				if (progressBar.Value % _divisor == 0)
				{
					_divisor = _divisor / 2;  //We'll cut in half time is took to go the next half of the Progress Bar
					// Keeps the modulo divisor non-zero once repeated halving drops it below 1.
					if (_divisor <= 0) _divisor = 1;
					//The more time that goes by, the slower it goes, at the rate of double.
					timerInfinitely.Interval = timerInfinitely.Interval + timerInfinitely.Interval; 
				}
			}
		}

		public void Start()
		{
			// Does not reset the value or interval, so a restart continues from where the bar
			// stopped.
			timerInfinitely.Enabled = true;
		} //StartInfinitelyLoop

		public void Stop()
		{
			timerInfinitely.Enabled = false;

		} //StopInfinitelyLoop

		public void Reset()
		{
			// Only the value goes back to the minimum. The interval and divisor keep any slowdown from the
			// last run.
			progressBar.Value = progressBar.Minimum;
		}
	}//InfiniteProgressBar
}
