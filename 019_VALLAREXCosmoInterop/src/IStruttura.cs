/*
 * Root of a practice structure tree. It has the IStrutturaRoot child members, a read-only
 * Practices list, and SortTree, which orders activities and tasks by a sort key and a direction.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    public interface IStruttura : IStrutturaRoot
    {
        ArrayList Practices { get; }

        /// <summary>
        /// Ordina l'albero
        /// </summary>
        /// <param name="sort">Parametro di ordinamento</param>
        /// <param name="dir">Direzione ordinamento</param>
        void SortTree(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir);
    }
}
