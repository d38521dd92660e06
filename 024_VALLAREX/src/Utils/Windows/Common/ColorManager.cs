using System.Drawing;

namespace VALLAREX.Utils.Windows.Common
{
	/// <summary>
	/// Color helpers for form skins. Every color they return is fully opaque.
	/// </summary>
	public class ColorManager
	{
		/// <summary>
		/// Ricalcolo dei valori di colore di frontColor in base a pAlpha in presenza di backColor
		/// </summary>
		/// <param name="pFront">frontColor Color</param>
		/// <param name="pBack">backColor Color</param>
		/// <param name="pAlpha">opacity int</param>
		/// <returns></returns>
		public static Color CalculateColor(Color pFront, Color pBack, int pAlpha)
		{
			// The alpha of both inputs is discarded. Only pAlpha weights the blend.
			Color l_frontColor = Color.FromArgb(255, pFront);
			Color l_backColor = Color.FromArgb(255, pBack);

			float l_fR = l_frontColor.R;
			float l_fG = l_frontColor.G;
			float l_fB = l_frontColor.B;

			float l_bR = l_backColor.R;
			float l_bG = l_backColor.G;
			float l_bB = l_backColor.B;

			// pAlpha is meant as 0..255: 255 returns pFront and 0 returns pBack. Example: front
			// 200, back 100, alpha 128 gives 200*128/255 + 100*127/255 = 100.39 + 49.80 = 150.2.
			float l_nR = l_fR * pAlpha / 255f + l_bR * ((255 - pAlpha) / 255f);
			float l_nG = l_fG * pAlpha / 255f + l_bG * ((255 - pAlpha) / 255f);
			float l_nB = l_fB * pAlpha / 255f + l_bB * ((255 - pAlpha) / 255f);

			// The cast truncates toward zero, so 150.2 becomes 150.
			byte l_byR = (byte)l_nR;
			byte l_byG = (byte)l_nG;
			byte l_byB = (byte)l_nB;

			return Color.FromArgb(255, l_byR, l_byG, l_byB);
		}

		/// <summary>
		/// Elaborazione di colore per la background del tab
		/// in base al colore base del form
		/// </summary>
		/// <param name="pBackColor">BaseColor</param>
		public static Color TabBackgroundFromBaseColor(Color pBackColor)
		{
			// scarso equilibrio di colore riscontrato con questi colori convenzionali
			// evidenziate eccezioni di colore
			Color l_retVal;
			// These two base colors get fixed results instead of the general formula below.
			if (pBackColor.R == 212 && pBackColor.G == 208 && pBackColor.B == 200)
			{
				l_retVal = Color.FromArgb(247, 243, 233);
			}
			else if (pBackColor.R == 236 && pBackColor.G == 233 && pBackColor.B == 216)
			{
				l_retVal = Color.FromArgb(255, 251, 233);
			}
			else
			{
				// per gli altri colori vi e'un buon equilibrio di valore di colore base 
				// di colore spostato verso il bianco x 50%
				int l_r = 255 - (255 - pBackColor.R) / 2;
				// Each channel moves halfway toward white using integer division. Example: R 100
				// gives 255 - 155/2 = 255 - 77 = 178. The input alpha is dropped.
				int l_g = 255 - (255 - pBackColor.G) / 2;
				int l_b = 255 - (255 - pBackColor.B) / 2;
				l_retVal = Color.FromArgb(l_r, l_g, l_b);
			}
			return l_retVal;
		}

	}
}
