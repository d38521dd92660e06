/*
 * Plain serializable record of one row outcome: an integer code, a field name and the row text.
 * All three keep their default values until set.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class CustomerDataSheetRowResult
    {
        private int _code;
        private string _field;
        private string _row;

        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Field
        {
            get { return _field; }
            set { _field = value; }
        }

        public string Row
        {
            get { return _row; }
            set { _row = value; }
        }

       }
}
