/*
 * A serializable scope tag made of a type plus studio and operator strings; ToString prints the
 * studio and operator but not the type.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for ScopeContext.
    /// </summary>
    [Serializable()]
    public class ScopeContext
    {
        public ScopeType Type;
        public string Studio;
        public string Operator;

        public override string ToString()
        {
            return "Studio" + Studio + " Operator=" + Operator;
        }
    }
}
