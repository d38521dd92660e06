/*
 * Given a context and counter name, writes an id through ref.
 */
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop
{
    public interface ICounter
    {
        void counter(SmartContext p_SmartContext, string p_counterName, ref int l_newid);
    }
}
