/*
 * Draws a progress indicator that bounces back and forth instead of showing a value. A timer moves
 * a position one pixel on each tick and repaints. OnPaint draws a short train of blocks at that
 * position, fading from ProgressBarColor toward BackColor. UpdateValue reverses direction once the
 * whole train has passed beyond either edge, and OnResize keeps the right edge equal to the client
 * width. Start and Stop only switch the timer on and off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	public class BouncingProgressBar : System.Windows.Forms.UserControl
	{
		#region Designer generated

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer bounceTimer;

		#endregion

		#region Constructors
		public BouncingProgressBar()
		{
			InitializeComponent();
			
			// Double buffering, with all painting done in WM_PAINT, keeps the repaint every few
			// milliseconds from flickering.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
		#endregion
		#region Destructors
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// The container owns bounceTimer, so this also disposes the timer.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bounceTimer = new System.Windows.Forms.Timer(this.components);
			// 
			// bounceTimer
			// 
			this.bounceTimer.Interval = 10;
			this.bounceTimer.Tick += new System.EventHandler(this.bounceTimer_Tick);
			// 
			// BouncingProgressBar
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Name = "BouncingProgressBar";
			this.Size = new System.Drawing.Size(256, 16);

		}
		#endregion

		#region Private fields
		/// <summary>
		/// Right edge of travel; replaced by the client width on each resize.
		/// </summary>
		private int _max		= 100;
		private int _min		= 0;
		private int _blockNr	= 3;
		private int _blockSpace = 2;
		private int _blockWidth	= 10;
		private int _val		= 0;
		/// <summary>
		/// Direction of travel; it also decides on which side of _val the fading blocks trail.
		/// </summary>
		private bool _increasing = true;
		private Color _barColor = Color.DarkBlue;
		#endregion
		#region Public Properties

		public int BlockWidth
		{
			get	{ return _blockWidth;}
			set	
			{ 
				_blockWidth = value;
				// Negative widths become 1 and widths beyond the travel range become _max; zero is
				// kept as is.
				if (value < 0)
					_blockWidth = 1;
				if (value > _max)
					_blockWidth = _max;
				Invalidate();
			}
		}
		
		public int BlockNr
		{
			get	{ return _blockNr;}
			set	{ _blockNr = value; }
		}

		public Color ProgressBarColor
		{
			get	{ return _barColor; }
			set	
			{ 
				_barColor = value; 
				this.Invalidate(); 
			}
		}

		public int Speed
		{
			get { return bounceTimer.Interval; }
			set 
			{
				// Each tick moves one pixel, so this is milliseconds per pixel; values below 1 are
				// raised to 1.
				if (value < 1)
					bounceTimer.Interval = 1; 
				else
					bounceTimer.Interval = value; 
			}
		}
		public bool Started
		{
			get { return bounceTimer.Enabled;}
		}
		#endregion
		#region Public Methods

		public void Start()
		{
			bounceTimer.Enabled = true;
		}

		public void Stop()
		{
			bounceTimer.Enabled = false;
		}

		public void Reset()
		{
			// Restores the starting position and direction; the change appears on the next
			// repaint.
			_val = 0;
			_increasing = true;
		}
		#endregion
		#region Overridden methods
		protected override void OnResize(EventArgs e)
		{
			_max = this.ClientRectangle.Width;
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics gr = e.Graphics;
			// Gradient Background rectangle
			Rectangle rGBrush = new Rectangle( new Point(0,0), new Size(Math.Max(1, _blockWidth), Math.Max(1, this.Height / 2)));

            Color bar;
			Rectangle r;
			for (int i = 0; i < _blockNr; ++i)
			{
                // The lead block is fully opaque and later blocks blend more toward BackColor:
                // with 3 blocks the alphas are 255, 189 and 122.
                bar = Common.ColorManager.CalculateColor(_barColor, BackColor , 255- (i * 200/_blockNr)); 
                
                // Block i sits behind the lead in the travel direction. Moving right with width 10
                // and space 2, the blocks start at _val+2, _val-10 and _val-22, leaving gaps of 2
                // pixels.
                if (_increasing)
					r = new Rectangle(_val - (i * _blockWidth + (i-1) *_blockSpace), 0, _blockWidth, this.Height/2);
				else
					r = new Rectangle(_val + (i * _blockWidth + (i-1)*_blockSpace), 0, _blockWidth, this.Height/2);

				// Lower half of the block, directly under r.
				Rectangle rr = new Rectangle( r.X, r.Bottom ,_blockWidth, this.Height / 2);
				
				// The opposite gradient angles make the upper and lower halves fade between bar
				// and BackColor in mirrored directions.
				using( System.Drawing.Drawing2D.LinearGradientBrush flBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rGBrush, bar, this.BackColor, -90f))
				{
					gr.FillRectangle(flBrush, r);
				}
				
				using( System.Drawing.Drawing2D.LinearGradientBrush slBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rGBrush, bar, this.BackColor, 90f))
				{
					gr.FillRectangle(slBrush, rr);
				}
			}

			// Border
			Draw3DBorder(gr);
		}

		#endregion
		#region Private Methods
		private void Draw3DBorder(Graphics g)
		{
			// Pens.White is 1 pixel wide, so the right and bottom edges are drawn at Width-1 and
			// Height-1 to stay inside the client area.
			int PenWidth = (int) System.Drawing.Pens.White.Width;
			// Dark top and left lines with white bottom and right lines give a sunken border.
			g.DrawLine(System.Drawing.Pens.DarkGray, new Point(ClientRectangle.Left, ClientRectangle.Top), new Point(ClientRectangle.Width - PenWidth, ClientRectangle.Top));
			g.DrawLine(System.Drawing.Pens.DarkGray, new Point(ClientRectangle.Left, ClientRectangle.Top), new Point(ClientRectangle.Left, ClientRectangle.Height - PenWidth));
			g.DrawLine(System.Drawing.Pens.White, new Point(ClientRectangle.Left, ClientRectangle.Height - PenWidth), new Point(ClientRectangle.Width - PenWidth, ClientRectangle.Height - PenWidth));
			g.DrawLine(System.Drawing.Pens.White, new Point(ClientRectangle.Width - PenWidth, ClientRectangle.Top), new Point(ClientRectangle.Width - PenWidth, ClientRectangle.Height - PenWidth));
		}
		#endregion

		#region Private EVent Handlers
		private void bounceTimer_Tick(object sender, System.EventArgs e)
		{
			UpdateValue();
			Invalidate();
		}
		private void UpdateValue()
		{
			if (_increasing)
				++_val;
			else
				--_val;
            
			// Direction reverses only after the trailing block has left the area. With _max 100
			// and the default 3 blocks of width 10 spaced 2, max is 122 and min is -44. Passing
			// 122 restarts the train at 100 moving left; going below -44 restarts it at -10 moving
			// right.
			int max = _max + ((_blockNr -1) * _blockWidth + (_blockNr -2) * _blockSpace) ;
			int min = _min - ((_blockNr +1) * _blockWidth + (_blockNr -1) * _blockSpace) ;

			if (_val < min)
			{
				_val = _min - _blockWidth;
				_increasing = true;
			}
			else if (_val > max)
			{
				_val = _max;
				_increasing = false;
			}
		}
		#endregion
	}

}
