/*
 * Pairs a nullable amount with a QuantityObject quantity.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IQuantXAmount
    {
        Nullable<decimal> Importo { get; set; }

        QuantityObject Quantita { get; set; }
    }
}
