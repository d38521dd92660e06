/*
 * IReportable hands back its columns as a list. Each IReportableColumn has a name, a sort key and
 * a group key, and read-only flags for whether it can be sorted or grouped.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    public interface IReportable
    {
        List<IReportableColumn> ColumnsGet();
    }

    public interface IReportableColumn
    {
        string Name { get; set; }

        bool Sortable { get; }

        object SortKey { get; set; }

        /// <summary>
        /// Usato per l'usualizzazione gerarchica del documento
        /// </summary>
        object GroupKey { get; set; }

        bool Groupable { get; }
    }
}
