/*
 * Rule contract for one column of a DataRow given its proposed value, returning an int and error
 * text.
 */
using System.Data;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public interface IFieldRule
    {
		int FieldRule(SmartContext p_SmartSession
            , System.Data.DataRow p_dr
            , string p_colname
            , object p_proposedvalue
            , out string p_errdescr
            );
    }
}
