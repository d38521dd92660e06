/*
 * Color helpers: one blends a front color over a back color by an alpha weight, the other derives
 * a lighter tab background from a base color.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Common
{
	public class ColorManager
	{
		public static Color CalculateColor(Color pFront, Color pBack, int pAlpha)
		{
			// Source alpha is replaced by 255, so only RGB enters the blend.
			Color frontColor = Color.FromArgb(255, pFront);
			Color backColor  = Color.FromArgb(255, pBack);
			float frontRed = frontColor.R;
			float frontGreen = frontColor.G;
			float frontBlue = frontColor.B;
			float backRed = backColor.R;
			float backGreen = backColor.G;
			float backBlue = backColor.B;

			// Weighted average that is truncated to a byte below: alpha 255 gives the front color
			// and 0 the back. Front red 255 over back red 0 at alpha 51 gives 51.
			float fRed = frontRed*pAlpha/255f + backRed*((255-pAlpha)/255f);
			float fGreen = frontGreen*pAlpha/255f + backGreen*((255-pAlpha)/255f);
			float fBlue = frontBlue*pAlpha/255f + backBlue*((255-pAlpha)/255f);
			byte newRed = (byte)(fRed);
			byte newGreen = (byte)(fGreen);
			byte newBlue = (byte)(fBlue);

			return System.Drawing.Color.FromArgb(255, newRed, newGreen, newBlue);
		}

		public static Color TabBackgroundFromBaseColor(Color pBackColor)
		{
			Color back;
			// Two exact base colors map to fixed tints instead of using the formula.
			if (pBackColor.R == 212 && pBackColor.G == 208 && pBackColor.B == 200)
			{
				back = Color.FromArgb(247,243,233);
			}
			else if (pBackColor.R == 236 && pBackColor.G == 233 && pBackColor.B == 216)
			{
				back = Color.FromArgb(255,251,233);
			}
			else
			{
				// Halves the distance to white with integer division: a channel of 100 becomes 255
				// - 155/2 = 178.
				int red = 255 - (255 - pBackColor.R) / 2;
				int gre = 255 - (255 - pBackColor.G) / 2;
				int blu = 255 - (255 - pBackColor.B) / 2;
				back = Color.FromArgb(red,gre,blu);
			}
			return back;
		}
	}
}
