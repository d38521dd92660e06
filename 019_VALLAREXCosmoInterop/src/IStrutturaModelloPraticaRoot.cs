/*
 * Shared node contract for template trees: child count, AddChild taking any object, and ordering
 * by a template id list.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaModelloPraticaRoot
    {
        int ChildCount { get; }

        void AddChild(object c);

        void SortByTemplateIdList(List<int> idList);
    }
}
