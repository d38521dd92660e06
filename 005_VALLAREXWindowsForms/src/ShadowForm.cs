/*
 * A borderless, half-transparent form kept out of the taskbar that paints a drop shadow whose
 * thickness comes from the constructor. The constructor checks once whether the system supports
 * layered windows. OnPaint uses that result to choose how to draw. With layered windows it draws
 * dark-to-white gradient strips down the right edge and along the bottom, plus a square in the
 * bottom-right corner. Without them it fills the whole client area with a flat dark colour.
 */
#region Using directives
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

#endregion

namespace VALLAREX.Windows.Forms
{
	internal class ShadowForm : Form
	{
		#region Private Fields
		private bool _supportsLayered;
		/// <summary>
		/// The default of 4 is always replaced by the constructor argument.
		/// </summary>
		private int _shadowWidth = 4;
		#endregion

		#region Public Constructor
		public ShadowForm(int pShadowWidth)
		{
			this.ShowInTaskbar = false;
			this.BackColor = Color.White;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Opacity = 0.5;
			_shadowWidth = pShadowWidth;
			// A non-null version means layered windows are available. SupportsLayeredWindows
			// exposes this value and OnPaint branches on it.
			_supportsLayered = OSFeature.Feature.GetVersionPresent(OSFeature.LayeredWindows) != null;
		}
		#endregion

		#region Public Properties
		internal bool SupportsLayeredWindows
		{
			get
			{
				return _supportsLayered;
			}
		}
		#endregion
		
		#region Protected Methods
		protected override void OnPaint(PaintEventArgs pArgs)
		{
			Rectangle rect;
			// For example, with a width of 4 and a 100x50 client area, the right strip covers x
			// 96–100 and y 0–46. The bottom strip covers x 0–96 and y 46–50. The corner square
			// sits at (96,46) and is 4x4.
			if (_supportsLayered)
			{
				// Paint it right and bottom sides
				rect = new Rectangle(this.ClientRectangle.Right -
				  _shadowWidth, this.ClientRectangle.Top, _shadowWidth,
				  this.ClientRectangle.Height-_shadowWidth);
				using (LinearGradientBrush brush = new
				  LinearGradientBrush(rect, SystemColors.ControlDarkDark,
				  Color.White, 0f, true))
				{
					pArgs.Graphics.FillRectangle(brush, rect);
				}
				rect = new Rectangle(this.ClientRectangle.Left,
				  this.ClientRectangle.Bottom-_shadowWidth,
				  this.ClientRectangle.Width-_shadowWidth,
				  _shadowWidth);
				using (LinearGradientBrush brush = new LinearGradientBrush(
				  rect, SystemColors.ControlDarkDark, Color.White, 90f,
				  true))
				{
					pArgs.Graphics.FillRectangle(brush, rect);
				}
				rect = new Rectangle(this.ClientRectangle.Right -
				  _shadowWidth, this.ClientRectangle.Bottom-_shadowWidth,
				  _shadowWidth, _shadowWidth);
				// The gradient is laid out over a box that reaches one shadow width further up and
				// left, but only the corner square is filled. The corner therefore shows only the
				// far end of the 45-degree blend.
				using (LinearGradientBrush brush = new
				  LinearGradientBrush(new Rectangle(rect.X - _shadowWidth,
				  rect.Y-_shadowWidth,
				  rect.Width+_shadowWidth, rect.Height+_shadowWidth),
				  SystemColors.ControlDarkDark, Color.White, 45f, true))
				{
					pArgs.Graphics.FillRectangle(brush, rect);
				}
			}
			else
			{
				// Without layered windows the whole form becomes a solid dark block.
				using (SolidBrush brush = new
				 SolidBrush(SystemColors.ControlDark))
				{
					pArgs.Graphics.FillRectangle(brush,
					 this.ClientRectangle);
				}
			}
			base.OnPaint(pArgs);
		}
		#endregion
	}
}
