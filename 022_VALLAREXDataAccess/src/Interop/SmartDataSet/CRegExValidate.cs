/*
 * Tests a proposed value against a regular expression, returning 0 with an empty error on a match,
 * or -1 with "Invalid data". Any substring match counts, so the pattern needs ^ and $ to validate
 * the whole value.
 */
using System.Text.RegularExpressions;
using VALLAREX.Utils;


namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public class CRegExValidate
    {
        #region Constructor

        private CRegExValidate()
        {
        }

        #endregion

        public static int ValidateRegEx(string p_regexp, string p_proposed, out string p_Error)
        {
            Regex r = new Regex(p_regexp);
            Match m = r.Match(p_proposed);
            if (m.Success)
            {
                p_Error = "";
                return 0;
            }
            p_Error = "Invalid data";
            return -1;
        }
    }
}
