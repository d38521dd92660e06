/*
 * Tooltip that hides itself once the mouse moves far enough from the point where it was last
 * recorded.
 */
using System;
using System.Linq;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for ToolTipEx.
	/// </summary>
	public class ToolTipEx : System.Windows.Forms.ToolTip
	{
		System.Drawing.Point lastPoint;

		public ToolTipEx() : base() {}

		public new void SetToolTip(System.Windows.Forms.Control control, string caption)
		{
			((System.Windows.Forms.ToolTip)this).SetToolTip(control, caption);
			// Removing the handler before adding it keeps a single subscription per control, even
			// when SetToolTip is called repeatedly for that control.
			control.MouseMove -= new System.Windows.Forms.MouseEventHandler(OnControlMouseMove);
			control.MouseMove += new System.Windows.Forms.MouseEventHandler(OnControlMouseMove);
		}

		private void OnControlMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Point.Empty is (0,0), so the first move only records a position, and a real pointer
			// position of (0,0) is treated the same way.
			if (lastPoint == System.Drawing.Point.Empty)
			{
				lastPoint = e.Location;
				return;
			}
			// Square of 32 pixels centred on the pointer: with the last point at (100,100) and the
			// pointer at (110,120), the square spans y 104 to 135, so the old point lies outside
			// it and the tip hides.
			System.Drawing.Rectangle rec = new System.Drawing.Rectangle(e.X - 16, e.Y - 16, 32, 32);
			if (!rec.Contains(lastPoint))
			{
				Hide(sender as System.Windows.Forms.Control);
				lastPoint = e.Location;
			}
		}

	}

}
