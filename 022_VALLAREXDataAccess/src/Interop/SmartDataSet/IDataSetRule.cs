/*
 * Rule contract over a whole DataSet, returning an int result and error description.
 */
using System.Data;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public interface IDataSetRule
    {
		int DataSetRule(SmartContext p_SmartSession
            , System.Data.DataSet p_ds
            , out string p_errdescr
            );
    }
}
