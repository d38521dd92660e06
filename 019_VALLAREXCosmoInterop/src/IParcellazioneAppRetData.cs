/*
 * Values returned for a billed item: parcella number, date, quantity, unit revenue and amount. All
 * except the number are nullable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IParcellazioneAppRetData
    {
        string ParcellaNr { get; set; }

        Nullable<DateTime> ParcellaData { get; set; }

        Nullable<decimal> ParcellaQuantita { get; set; }

        Nullable<decimal> ParcellaRicavoUnitario { get; set; }

        Nullable<decimal> ParcellaImporto { get; set; }
    }
}
