using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Panel of an XML layout that stands out from the window with a shadow along its right and
	/// bottom edges.
	/// </summary>
	public class ShadowPanel : Panel
	{
		private const int SHADOW_WIDTH = 4;

		public ShadowPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Brush shadow = new SolidBrush(ControlPaint.Dark(BackColor)))
			{
				e.Graphics.FillRectangle(shadow, Width - SHADOW_WIDTH, SHADOW_WIDTH, SHADOW_WIDTH, Height - SHADOW_WIDTH);
				e.Graphics.FillRectangle(shadow, SHADOW_WIDTH, Height - SHADOW_WIDTH, Width - SHADOW_WIDTH, SHADOW_WIDTH);
			}
		}
	}
}
