/*
 * Planning key made of nullable PraticaId, AttivitaId and LavoroId, so any level may be unset.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IPianificazioneKey
    {
        Nullable<int> PraticaId { get; set; }

        Nullable<int> AttivitaId { get; set; }

        Nullable<int> LavoroId { get; set; }
    }
}
