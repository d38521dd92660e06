/*
 * A button that sets its text, colours, size and tab index in one call, and can instead take its
 * size from an embedded bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VALLAREX.Windows.Common;

namespace VALLAREX.SIO.Client.Input
{
	public class OverButton : System.Windows.Forms.Button
	{

		public void Init(string pText, System.Drawing.Color pForeColor, System.Drawing.Color pBackColor, System.Drawing.Size pSize ,ref int pTabIndex)
		{
			// Passing null for the bitmap name gives a text-only button.
			Init(pText, pForeColor, pBackColor, pSize ,ref pTabIndex, null);
		}

		private void InitializeComponent()
		{
		this.Name = "OverButton";
		}
		public void Init(string pText, System.Drawing.Color pForeColor, System.Drawing.Color pBackColor, System.Drawing.Size pSize, ref int pTabIndex, string pBitmapName)
		{
			Text = pText;
			ForeColor = pForeColor;
			BackColor = pBackColor;
			Size = pSize;
			// Post-increment: with pTabIndex 5 the button gets 5 and the caller's counter becomes
			// 6, so consecutive Init calls get consecutive tab stops.
			this.TabIndex = pTabIndex++;

			if (pBitmapName != null)
			{
				// Bitmaps are embedded resources under this namespace prefix, e.g. "BhOk.bmp" is
				// loaded as "VALLAREX.SIO.Client.Input.Images.BhOk.bmp".
				string RelativeImagesPath = "VALLAREX.SIO.Client.Input.Images.";
				Type thisType = this.GetType();
				Image = (Image)ResourceManager.LoadBitmap(thisType, RelativeImagesPath + pBitmapName, new Point(0, 0));
				// With a bitmap, pSize is overridden and the button is sized to the image plus 2
				// pixels each way.
				this.Height = this.Image.Height + 2;
				this.Width = this.Image.Width + 2;
				this.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			}
		}
	
	}
}
