/*
 * Rule contract for a DataRow together with its DataRowAction, returning an int result and error
 * description.
 */
using System.Data;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public interface IRowRule
    {
		int RowRule(SmartContext p_SmartSession
            , System.Data.DataRow p_dr
            , System.Data.DataRowAction p_datarowaction
            , out string p_errdescr
            );
    }
}
