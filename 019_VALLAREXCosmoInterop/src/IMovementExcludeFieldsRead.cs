/*
 * Read view of a movement exclusion: item class, id, date, level and draft row id. ItemClass is
 * declared only here, and the Excluded flag and the user are left out.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IMovementExcludeFieldsRead
    {
        /// <summary>
        /// Tipo di elemento
        /// </summary>
        MovementExclude.ItemClassEnum ItemClass {get;}

        /// <summary>
        /// Identificativo
        /// </summary>
        int Id { get; }

        Nullable<DateTime> ExcludeDate { get; }

        /// <summary>
        /// Indica il livello di esclusione
        /// </summary>
        MovementExcludeFields.ExcludeFromEnum ExcludeFrom { get; }

        /// <summary>
        /// Id bozza rigo se ExcludeFrom = Bozza
        /// </summary>
        Nullable<int> ExcludeDraftId { get; }
    }
}
