/*
 * Void contract taking a SmartContext and one DataRow, with no result or error output.
 */
using System.Data;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public interface IRowDefault
    {
		void RowDefault(SmartContext p_SmartSession
            , System.Data.DataRow p_dr
            );
    }
}
