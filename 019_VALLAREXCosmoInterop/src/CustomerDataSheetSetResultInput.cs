/*
 * Carries the input and per-row results of setting a customer data sheet: the section, customer
 * key and three dates stored as ids, plus a row report list stored as data on the ResultItem base.
 * ValueGet reads them back typed, ToString dumps them, and RowResult records each row's outcome.
 */
using System;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class CustomerDataSheetSetResultInput : ResultItem
	{   
        public const string DATAKEY_ROW_REPORT = "RowReport";
        public const string IDKEY_Section = "section";
        public const string IDKEY_from = "from";
        public const string IDKEY_to = "to";
        public const string IDKEY_date = "date";
        public const string IDKEY_customer = "customerSubjectTypeAndCode";

		/// <summary>
		/// Sets every id key the class knows and starts the row report as an empty ArrayList, so
		/// ValueGet does not find it missing.
		/// </summary>
		public CustomerDataSheetSetResultInput(string section, string customerSubjectTypeAndCode, DateTime d, DateTime from, DateTime to)
		{
            IdSet(IDKEY_Section, section);
            IdSet(IDKEY_from, from);
            IdSet(IDKEY_to, to);
            IdSet(IDKEY_date, d);
            IdSet(IDKEY_customer, customerSubjectTypeAndCode);
            DataSet(DATAKEY_ROW_REPORT, new ArrayList());
        }

        /// <summary>
        /// Reads a value by key and casts it to its type. A null date id comes back as
        /// DateTime.MinValue rather than null, and an unknown key throws NotImplementedException.
        /// </summary>
        public object ValueGet(string key)
        {
            switch (key)
            {
                case IDKEY_Section:
                case IDKEY_customer:
                    return (string)IdGet(key);
                case IDKEY_from:
                case IDKEY_to:
                case IDKEY_date:
                    return (DateTime?)IdGet(key) ?? DateTime.MinValue;
                case DATAKEY_ROW_REPORT:
                    return (ArrayList)DataGet(key);
                default:
                    throw new NotImplementedException("ValueGet: " + key);
            }
        }
        
        /// <summary>
        /// Writes one line per id, then the data entries. For the row report it writes the row
        /// count and then each row on its own line; other data entries are appended without a line
        /// break.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (string k in Id.Keys)
            {
                result.AppendLine(" -" + k + ": " + (Id[k] != null ? Id[k].ToString() : "null"));
            }
            foreach (string k in Data.Keys)
            {
                if (k == DATAKEY_ROW_REPORT)
                {
                    ArrayList rows = (ArrayList)Data[k];
                    result.Append(" -" + k + "= ");
                    if (rows != null)
                    {
                        result.AppendLine(rows.Count.ToString());
                        foreach (object r in rows)
                        {
                            result.AppendLine(r.ToString());
                        }
                    }
                    else
                        result.AppendLine("null");
                }
                else
                    result.Append(" -" + k + ": " + (Data[k] != null ? Data[k].ToString() : "null"));
            }

            return result.ToString();
        }

        /// <summary>
        /// Row list whose ToString puts each non-null entry on its own line.
        /// </summary>
        [Serializable]
        public class RowResultList : ArrayList
        {
            public override string ToString()
            {
                StringBuilder result = new StringBuilder();
                foreach (object o in this)
                {
                    if (o != null)
                        result.AppendLine(o.ToString());
                }

                return result.ToString();
            }

        }
        /// <summary>
        /// Outcome of one input row: its index, result code, optional error detail, action and
        /// serial id.
        /// </summary>
        [Serializable]
        public class RowResult
        {
            /// <summary>
            /// Zero means success; the negative codes mark a customer error and a number that is
            /// too big.
            /// </summary>
            public const int RESULT_SUCCESS = 0;
            public const int RESULT_ERR_CUSTOMER = -1;
            public const int RESULT_ERR_NUMEBERTOOBIG = -2;
            private int _rowIndex;
            private int _resultCode;
            private string _errDetail;
            public string _action;
            private NullableInt _serialId = new NullableInt();

            public RowResult(int rowIndex) { _rowIndex = rowIndex; } 
            public int? SerialId { get { return _serialId.Get(); } set { _serialId.Set(value); } }
            public int RowIndex { get { return _rowIndex; } set { _rowIndex = value; } }
            public int ResultCode { get { return _resultCode; } set { _resultCode = value; } }
            public string ErrDetail { get { return _errDetail; } set { _errDetail = value; } }
            public string Action { get { return _action; } set { _action = value; } }
            /// <summary>
            /// Records the serial id and resets the code to success.
            /// </summary>
            public void SetSuccess(int serialId) { SerialId = serialId; ResultCode = RESULT_SUCCESS; }
            /// <summary>
            /// Changes only the code, leaving any earlier serial id and detail in place.
            /// </summary>
            public void SetError(int errCode) { ResultCode = errCode; }
            public void SerErrorDetail(string errDetail) { ErrDetail = errDetail; }
            /// <summary>
            /// Produces one line such as " -SerialId: 5 -RowIndex: 2 -Action: … -ResultCode: 0";
            /// the error detail is appended only when it is non-empty.
            /// </summary>
            public override string ToString()
            {
                StringBuilder result = new StringBuilder();
                result.Append(" -SerialId: " + (SerialId.HasValue ? SerialId.Value.ToString() : "null"));
                result.Append(" -RowIndex: " + RowIndex.ToString());
                result.Append(" -Action: " + Action);
                result.Append(" -ResultCode: " + ResultCode.ToString());
                result.Append(!string.IsNullOrEmpty(ErrDetail) ? " -ErrDetail: " + ErrDetail : "");

                return result.ToString();
            }
        }
	}
}
