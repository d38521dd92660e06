/*
 * Billing outcome of a movement: draft id, year-number and date, draft row and draft amount, and
 * the parcella number, date, amount and type. Ids, dates and amounts are nullable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IMovimentoParcellato
    {
        Nullable<int> BozzaId { get; set; }

        AnnoNr BozzaAnnoNr { get; set; }

        Nullable<int> RigoBozzaId { get; set; }

        Nullable<DateTime> BozzaData { get; set; }

        string ParcellaNr { get; set; }

        Nullable<DateTime> ParcellaData { get; set; }

        Nullable<decimal> ParcellaImporto { get; set; }

        string ParcellaTipo { get; set; }

        Nullable<decimal> BozzaImporto { get; set; }
    }
}
