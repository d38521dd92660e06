/*
 * Entity-level dates and lock state of a master data subject: the validity start read from the
 * entity, the cessation date, the last change date and an EntityLockStatusEnum. The dates are
 * nullable, so each one can be missing on its own.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IMasterDataEntityPoperties
    {
        /// <summary>
        /// Data in cui è stata solo letta l'entità per creare MasterDataEx
        /// </summary>
        DateTime? DataInizioValiditaEntity { get; set; }

        /// <summary>
        /// Data cessazione
        /// </summary>
        DateTime? DataCessazione { get; set; }

        /// <summary>
        /// Valore che indica lo stato di blocco del soggetto
        /// </summary>
        EntityLockStatusEnum LockStatus { get; set; }

        /// <summary>
        /// Data ultima modifica
        /// </summary>
        DateTime? DataUltimaModifica { get; set; }
    }
}
