/*
 * Like FieldRule in IFieldRule but without the proposed value: row, column name, int result, error
 * text.
 */
using System.Data;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public interface IPostFieldRule
    {
		int FieldRule(SmartContext p_SmartSession
            , System.Data.DataRow p_dr
            , string p_colname
            , out string p_errdescr
            );
    }
}
