using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace VALLAREX.Utils.Windows.Forms
{
	/// <summary>
	/// Provides an enhanced splitter control, supporting both visual styles and custom settings.
	/// </summary>
	public class SplitterEx:Splitter
	{
		#region --- private fields ---
		/// <summary>
		/// Gap in pixels between grip dots. Each dot is a 2-pixel square, so dots repeat every 5
		/// pixels.
		/// </summary>
		private const short SPACE_BETWEEN_DOT = 3;
		private Color _startColor;
		private Color _endColor;
		private Color _gripUpColor;
		private Color _gripDownColor;
		private Color _gripMidColor;
		private float _angle;
		private short _gripDotNr = 9;
		private bool _useVS = false;
		#endregion

		#region --- constructor ---
		/// <summary>
		/// Creates a new instance of the SplitterEx class.
		/// </summary>
		public SplitterEx()
		{
			// default angle is 0 degrees for vertical splitters
			_angle = 0.0f; 
			
			// set the colors to the current visual style, or system color
			SetColors();
		}
		#endregion

		#region --- public accesors ---
		/// <summary>
		/// Gets or sets the number of dots that define the grip.
		/// </summary>
		/// <value>The number must be greater than 2 and smaller than 20;
		/// otherwise the property will remain unchanged.</value>
		[DefaultValue(9)]
		public short GripDots 
		{
			get 
			{
				return _gripDotNr;
			}
			set 
			{
				// Values of 2 or less and 20 or more are silently ignored, so the stored count
				// stays within 3..19.
				if(value>2 && value<20){
					_gripDotNr=value;
					// redraw the control
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets using visual styles when drawing the control.
		/// </summary>
		/// <value><c>true</c> if visual styles are used; otherwise <c>false</c>. Default value is <c>false</c>.</value>
		/// <remarks><para>This property is ignored if visual styles are false or the Windows XP theme is not applied.
		/// Then the standard system color is used for painting.</para>
		/// <para>If you switch visual styles on or off, both from Windows and your application, you must manually reset the colors
		/// using the SetColors() method.</para></remarks>
		/// <seealso cref="SetColors()"/>
		public bool UseVisualStyles 
		{
			get 
			{
				return _useVS;
			}
			set 
			{
				_useVS = value;
				// Colors are recomputed at once. With styles off, SetColors assigns BackColor,
				// which also repaints.
				SetColors();
			}
		}

		/// <summary>
		/// Gets or sets the background color of the SplitterEx.
		/// </summary>
		/// <value>Default value is defined by visual styles or system color.</value>
		public override Color BackColor 
		{
			get 
			{
				return base.BackColor;
			}
			set 
			{
				// apply backcolor
				base.BackColor = value;

				// set the gradien start and end colors
				_startColor = ControlPaint.LightLight(this.BackColor);
				// The gradient follows a custom BackColor. This replaces any themed gradient until
				// SetColors runs again.
				_endColor = ControlPaint.Dark(this.BackColor);
				
				// redraw the control
				this.Invalidate();
			}
		}
		#endregion

		#region --- protected methods ---
		/// <summary>
		/// Handles the Paint event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			#region *** paint gradient ***
			// get a reference to the context
			base.OnPaint(e); // dont remove this or splitter border will not draw
			using(Graphics g = e.Graphics) {

				// draw the background gradient
				using(LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle, 
							   _startColor, 
							   _endColor, 
							   _angle))
				{
					g.FillRectangle(brush, this.ClientRectangle);
				}
			#endregion

				#region *** paint grip ***
				// paint the grip elements
				using(SolidBrush dotBrush1 = new SolidBrush(_gripUpColor))
				using(SolidBrush dotBrush2 = new SolidBrush(_gripDownColor))
				using(SolidBrush dotBrush3 = new SolidBrush(_gripMidColor))
				{
					// calculate the start of the grip
					// use 5 = 2px (rect) + 3px (space between) 
					
					int start = 0;
					// Grip length is 2 px per dot plus 3 px between neighbours. With the default 9
					// dots that is 9*2 + 8*3 = 42 px. The start is half of what remains of the
					// splitter length.
					int size = _gripDotNr * 2 + (_gripDotNr - 1) * SPACE_BETWEEN_DOT; // 2 = rect height
					// Left or Right docking gives a vertical bar, so the dots run down the height.
					// Any other Dock value lays them across the width.
					if( (Dock == DockStyle.Left) || (Dock == DockStyle.Right))
					{
						// vertical start
						start = (this.Height - size) / 2;
						// display from top to bottom
						for(int i = 0; i < _gripDotNr; i++){
							// Each dot is drawn in layers: the lower square, then the upper square
							// shifted one pixel up and left, then one mid-color pixel. Later fills
							// cover earlier ones, so the order sets the look.
							g.FillRectangle(dotBrush2,
								this.Width / 2, start + i*(SPACE_BETWEEN_DOT + 2), 2, 2);
							g.FillRectangle(dotBrush1,
								this.Width / 2 - 1, start + i*(SPACE_BETWEEN_DOT + 2) - 1, 2, 2);
							g.FillRectangle(dotBrush3,
								this.Width / 2, start + i*(SPACE_BETWEEN_DOT + 2), 1, 1);
						}
					}else{
						// horizontal start
						start = (this.Width - size) / 2;
						// display from left to right
						for(int i = 0; i < _gripDotNr; i++){
							// This layout draws only the lower and upper squares, with no mid
							// pixel.
							g.FillRectangle(dotBrush2,
								start + i*(SPACE_BETWEEN_DOT + 2), this.Height / 2, 2, 2);
							g.FillRectangle(dotBrush1,
								start + i*(SPACE_BETWEEN_DOT + 2) - 1, this.Height / 2 - 1, 2, 2);
						}
					}
				} // end elements
			}// end g
			#endregion
		}

		/// <summary>
		/// Handles the DockChanged event.
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected override void OnDockChanged(EventArgs e)
		{
			base.OnDockChanged (e);

			// The angle is only stored here and takes effect at the next paint. Left or Right uses
			// 0 degrees, across the narrow bar. Other docks use 90 degrees, top to bottom.
			if((Dock == DockStyle.Left) || (Dock == DockStyle.Right))
			{
				// vertical gradient
				_angle = 0.0f;
			}else{
				// horizontal gradient
				_angle = 90.0f;
			}
		}

		/// <summary>
		/// Handles the Resize event.	
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The gradient and grip position both depend on the client size, so the whole control
			// repaints after every resize.
			this.Invalidate();
		}

		/// <summary>
		/// Handles the SystemColorsChanged event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged (e);

			// set colors to visual styles or system color
			SetColors();

			// redraw the control
			this.Invalidate();
		}
		#endregion

		#region --- private helper methods ---
		/// <summary>
		/// Sets the colors of the splitter based on OS and visual styles.
		/// </summary>
		/// <remarks>For visual styles on this method uses the VisualStyleInformation class. You don't need
		/// color tables or manual settings.
		/// <para>If the visual style is NormalColor, HomeStead or Metallic, it will automatically apply
		/// those color scheemes. Otherwise it defaults to the classic colors.</para></remarks>
		private void SetColors() 
		{
			// Themed colors apply only when visual styles are requested and the style reports
			// exactly this display name. Every other case falls through to colors derived from
			// SystemColors.Control.
			if(_useVS && VisualStyleInformation.DisplayName == "Windows XP style")
			{
				// get the name of the visual style now
				switch(VisualStyleInformation.ColorScheme)
				{
					case "NormalColor": 
						// normal colors - XP Blue
						_startColor = Color.FromArgb(77, 124, 205);
						_endColor = Color.FromArgb(15, 67, 157);
						// upper level dot color
						_gripUpColor = Color.FromArgb(42, 78, 138);
						// down level dot color
						_gripDownColor = Color.FromArgb(255, 255, 255);
						// middle level pixel
						_gripMidColor = Color.FromArgb(137, 149, 168);
						break;
					case "HomeStead": 
						// olive colors - XP
						_startColor = Color.FromArgb(165, 182, 121);
						_endColor = Color.FromArgb(110, 132, 77);
						// upper level dot color
						_gripUpColor = Color.FromArgb(108, 122, 74);
						// down level dot color
						_gripDownColor = Color.FromArgb(255, 255, 255);
						// middle level pixel
						_gripMidColor = Color.FromArgb(159, 163, 145);
						break;
					case "Metallic": 
						// gray colors - XP
						_startColor = Color.FromArgb(160, 159, 186);
						_endColor = Color.FromArgb(120, 119, 152);
						// upper level dot color
						_gripUpColor = Color.FromArgb(102, 100, 124);
						// down level dot color
						_gripDownColor = Color.FromArgb(255, 255, 255);
						// middle level pixel
						_gripMidColor = Color.FromArgb(153, 152, 162);
						break;
					// An unrecognised scheme within that style gets fixed classic colors.
					default: 
						// normal colors - Classic
						_startColor = Color.FromArgb(196, 192, 185);
						_endColor = Color.FromArgb(113, 112, 111);
						// upper level dot color
						_gripUpColor = Color.FromArgb(137, 136, 133);
						// down level dot color
						_gripDownColor = Color.FromArgb(255, 255, 255);
						// middle level pixel
						_gripMidColor = Color.FromArgb(175, 175, 175);
						break;
				}
				// Returns without touching BackColor, so under themed colors the base back color
				// stays as it was.
				return;
			}
			// get the system control colors
			BackColor = SystemColors.Control;
			// set the gradien start and end colors
			_startColor = ControlPaint.LightLight(this.BackColor);
			// Repeats what the BackColor setter just computed for the two gradient ends.
			_endColor = ControlPaint.Dark(this.BackColor);
			// upper level dot color
			_gripUpColor = ControlPaint.DarkDark(this.BackColor);
			// down level dot color
			_gripDownColor = Color.FromArgb(255, 255, 255);
			// middle level pixel
			_gripMidColor = ControlPaint.Light(this.BackColor);
		}
		#endregion
	}
}
