/*
 * Writable exclusion state of a movement: whether it is excluded, who excluded it and when, at
 * what level, and the draft row when the level is the draft. ExcludeChanged marks that the
 * exclusion was edited.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia utilizzata per gestire i campi di esclusione di un movimento
    /// </summary>
    public interface IMovementExcludeFields : IMovementExcludeFieldsRead
    {
        /// <summary>
        /// Vero se l'esclusione  è stata modificata (serve per le update lunghe!)
        /// </summary>
        bool ExcludeChanged { get; set; }

        /// <summary>
        /// Se vero il movimento è escluso
        /// </summary>
        bool Excluded { get; set; }

        /// <summary>
        /// Identificativo
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// ExcludeUsername has no read-only counterpart in IMovementExcludeFieldsRead while
        /// ExcludeDate does, so a holder of the read view sees when a movement was excluded but not
        /// who excluded it.
        /// </summary>
        string ExcludeUsername { get; set; }

        Nullable<DateTime> ExcludeDate { get; set; }

        /// <summary>
        /// Indica il livello di esclusione
        /// </summary>
        MovementExcludeFields.ExcludeFromEnum ExcludeFrom { get; set; }

        /// <summary>
        /// Id bozza rigo se ExcludeFrom = Bozza
        /// </summary>
        Nullable<int> ExcludeDraftId { get; set; }
    }
}
