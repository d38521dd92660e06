/*
 * Merges quantity-weighted amounts into a running total and stores the resulting quantity as a
 * fraction. Calc2 folds each list entry into pResult as a weighted average of the amounts. It then
 * turns the summed quantity back into a numerator and denominator through DecimalToFraction, with
 * a tolerance scaled to the final amount. Finalize applies the same conversion to a single value's
 * numerator.
 */
using System;
using Math = System.Math;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
	public static class MovSum
	{
		public static void Calc2 (List<IQuantXAmount> pValueList, IQuantXAmount pResult)
		{
			decimal Num = 0;
			decimal Den = 0;
			decimal accuracy;
			decimal avgQuant;


			// A zero denominator on the result is read as the numerator alone.
			decimal runQty = pResult.Quantita.Den == 0 ? pResult.Quantita.Num : pResult.Quantita.Num / pResult.Quantita.Den;
			foreach (IQuantXAmount movqty in pValueList)
			{
				// Each entry reweights the amount by quantity. With a running quantity of 2 and an
				// amount of 10, an entry of 3 at 20 gives (10*2+20*3)/5 = 16 and a running
				// quantity of 5.
				avgQuant = movqty.Quantita.Num / movqty.Quantita.Den;

				// The amount is kept as it is when the running quantity plus this quantity is zero.
				if (runQty + avgQuant != 0)
					pResult.Importo = (pResult.Importo * runQty + movqty.Importo * avgQuant) / (runQty + avgQuant);
				runQty = runQty + avgQuant;
			}

			Num = 0;
			Den = 0;
			// The fraction tolerance gets tighter as the amount grows: an amount of 1234 gives
			// 10^-5, and smaller amounts keep at least 10^-4. A zero amount keeps 10^-4, and a
			// negative amount is measured by its size.
			accuracy = pResult.Importo.Value == 0 ? 4 : Math.Max(4, 2 + (decimal)Math.Truncate(Math.Log10((double)Math.Abs(pResult.Importo.Value))));
			accuracy = (decimal)Math.Pow(10,(double)-accuracy);
			DecimalToFraction(runQty , ref Num, ref Den, accuracy);
			pResult.Quantita.Num = Num;
			pResult.Quantita.Den = Den;
		}
		
		public static void Finalize (IQuantXAmount pValue)
		{
			decimal Num = 0, Den = 0;
			decimal accuracy = pValue.Importo.Value == 0 ? 4 : Math.Max(4, 2 + (decimal)Math.Truncate(Math.Log10((double)Math.Abs(pValue.Importo.Value))));
			accuracy = (decimal)Math.Pow(10,(double)-accuracy);
			// Only the numerator is converted, and its former denominator is replaced by the one
			// found.
			DecimalToFraction(pValue.Quantita.Num , ref Num, ref Den, accuracy);
			pValue.Quantita.Num = Num;
			pValue.Quantita.Den = Den;
		}

		/// <summary>
		/// Builds the fraction by continued-fraction expansion: each step derives the next
		/// denominator from the previous two and rounds the numerator to the nearest integer. It
		/// stops when the error falls below AccuracyFactor or the expansion ends exactly. For 0.75
		/// the first step gives 1/1 with an error of 0.25, and the second gives 3/4 with no error.
		/// </summary>
		public static void DecimalToFraction(decimal f, ref decimal FractionNumerator, ref decimal FractionDenominator, decimal AccuracyFactor)
		{
			decimal WholeNumber;
			decimal FractionNumber;
			decimal TempDenominator;
			decimal Sign;
			decimal SaveDenominator;
			
			if (f < 0)
				Sign = -1;
			else
				Sign = 1;			
			
			f = Math.Abs(f);
			
			// Whole numbers return at once over a denominator of 1.
			if (f == Math.Truncate(f))
			{
				FractionNumerator = f * Sign;
				FractionDenominator = 1;
				return;
			}
			if (f < decimal.MinValue)
			{
				FractionNumerator = Sign;
				FractionDenominator = decimal.MaxValue;
				return;
			}
			if (f > decimal.MaxValue)
			{
				FractionNumerator = decimal.MaxValue * Sign;
				FractionDenominator = 1;
				return;
			}
          
			FractionNumber = f;
			TempDenominator = 0;
			FractionDenominator = 1;
			do
			{
				FractionNumber = 1/(FractionNumber - Math.Truncate(FractionNumber));
				SaveDenominator = FractionDenominator;
				FractionDenominator = (FractionDenominator * Math.Truncate(FractionNumber)) + TempDenominator;
				TempDenominator = SaveDenominator;
				FractionNumerator = Math.Truncate(f * FractionDenominator + 0.5M);
			}
			while (Math.Abs((Decimal)(f - (FractionNumerator / FractionDenominator))) >= ((Decimal)AccuracyFactor) && (FractionNumber != Math.Truncate(FractionNumber)));

			// The sign was removed so the loop works on the magnitude; it is put back on the
			// numerator only.
			FractionNumerator = Sign * FractionNumerator;
		}
		
		
	}
}
