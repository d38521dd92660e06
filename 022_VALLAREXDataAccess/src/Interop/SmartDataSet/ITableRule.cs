/*
 * Rule contract over a whole DataTable, returning an int result and error description text.
 */
using System.Data;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public interface ITableRule
    {
		int TableRule(SmartContext p_SmartSession
            , System.Data.DataTable p_dt
            , out string p_errdescr
            );
    }
}
