/*
 * Contract for supplying a ConnectionStringInfo, either for a given SmartContext or without one.
 */
using VALLAREX.Utils;
using VALLAREX.DataAccess.Utils;

namespace VALLAREX.DataAccess.Interop
{
    public interface IContextBasedConnectionStringInfoProvider
    {
        ConnectionStringInfo GetConnectionStringInfo(SmartContext p_SmartContext);
        ConnectionStringInfo GetConnectionStringInfo();
    }
}
