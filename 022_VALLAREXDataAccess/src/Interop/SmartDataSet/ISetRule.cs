/*
 * Rule contract evaluated against a parent DataRow, returning an int result and error text.
 */
using System.Data;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public interface ISetRule
    {
		int SetRule(SmartContext p_SmartSession
            , System.Data.DataRow p_drParent
            , out string p_errdescr
            );
    }
}
