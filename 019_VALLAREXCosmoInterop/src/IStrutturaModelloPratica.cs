/*
 * Root of a template structure tree, exposing its Templates as a read-only list.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaModelloPratica : IStrutturaModelloPraticaRoot
    {
        ArrayList Templates { get; }
    }
}
