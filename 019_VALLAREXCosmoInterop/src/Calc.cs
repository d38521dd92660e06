/*
 * Rounds amounts and quantities to the decimal places set in NumericPrecision, using
 * decimal.Round's default midpoint-to-even rounding.
 */
namespace VALLAREX.Cosmo.Interop
{
    public static class Calc
    {
        public static decimal AmountRoundToPrecision(decimal pValue)
        {
            return decimal.Round(pValue, NumericPrecision.AMOUNT);
        }

        public static decimal QuantityRoundToPrecision(decimal pValue)
        {
            return decimal.Round(pValue, NumericPrecision.QUANTITY);
        }
    }

}
