/*
 * State of a draft row: row id and external id, parcella number, date, unit price, quantity and
 * total, plus _idmovRiferimento, _bozzaid, _bozzaAnnoNr, _tiporigo and _statodb.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    public interface IRigoBozzaStato
    {
        string ExternalId { get; set; }

        string ParcellaNr { get; set; }

        Nullable<DateTime> ParcellaData { get; set; }

        Nullable<decimal> ImportoUnitario { get; set; }

        Nullable<decimal> ParcellaQuantita { get; set; }

        Nullable<decimal> ImportoTotale { get; set; }

        int IdRigoBozza { get; set; }

        ArrayList _idmovRiferimento { get; }

        Nullable<int> _bozzaid { get; set; }

        AnnoNr _bozzaAnnoNr { get; set; }

        DraftRowTypeEnum _tiporigo { get; set; }

        string _statodb { get; set; }
    }
}
