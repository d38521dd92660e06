/*
 * Result that also renders to XML and lists its errors, with warnings added when asked.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Result built on Trace
    /// </summary>
    public interface IResultTrace : IResult, IResultXml
    {
        ArrayList GetErrors(bool AddWarnings);
    }
}
