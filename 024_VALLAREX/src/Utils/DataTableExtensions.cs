using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Collection of helper methods for the DataTable class
    /// </summary>
    public static class DATAUtils
    {
        /// <summary>
        /// Converts an array of datarows into a standalone datatable.
        /// This re-creates the whole datatable and copies the values - so be careful about the performance.
        /// </summary>
        /// <param name="arrDataRow"></param>
        /// <returns></returns>
        public static DataTable DataRowToDataTable(DataRow[] arrDataRow)
        {
            // Column names come from the first row's table, so every row is assumed to share that
            // schema. Columns are added untyped, so the copy keeps names but not types or
            // constraints.
            DataTable dtRes = new DataTable("dest");
            // An empty array gives an empty table named "dest" with no columns.
            if (arrDataRow.Length > 0)
            {
                bool isFirstRow = true;
                foreach (DataRow dr in arrDataRow)
                {
                    DataRow drNew = dtRes.NewRow();
                    if (isFirstRow)
                    {
                        int nCol = 0;
                        foreach (DataColumn c in dr.Table.Columns)
                        {
                            dtRes.Columns.Add();
                            dtRes.Columns[nCol].ColumnName = c.ColumnName;
                            nCol++;
                        }
                        isFirstRow = false;
                    }
                    // ItemArray is assigned by position, so a row with more values than the first
                    // row's table has columns throws.
                    drNew.ItemArray = dr.ItemArray;
                    dtRes.Rows.Add(drNew);
                }
            }
            return dtRes;
        }

        /// <summary>
        /// sorts the given datatable on given field and return to the same datatable.
        /// </summary>
        /// <param name="dt">datatable to be sorted</param>
        /// <param name="field">field to be sorted on</param>
        /// <param name="sDesc">if the field is to be sorted in desending</param>
        /// <param name="SortFieldAsInteger">the value in the sorting field will be compared as integer - otherwise as string</param>
        /// <returns></returns>
        public static void Sort(ref DataTable dt, string field, bool sDesc, bool SortFieldAsInteger)
        {

            // A null table is left as it is. On the integer path a failed sort keeps the original
            // order, while on the string path a bad sort field sets dt to null.
            if (dt != null)
            {
                if (SortFieldAsInteger)
                {
                    // The padded copy is a string column, so the sort runs on text that has been
                    // made fixed-width.
                    dt.Columns.Add(new DataColumn("my_" + field, System.Type.GetType("System.String")));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Left-padding to ten characters makes text order match numeric order for
                        // non-negative values, for example 7 becomes "0000000007" and sorts before
                        // 12 as "0000000012". Values longer than ten digits are cut to their last
                        // ten, and a minus sign ends up in the middle of the text.
                        dt.Rows[i]["my_" + field] = Computer.OSCore.Right("0000000000" + dt.Rows[i][field], 10);
                    }
                    try
                    {
                        // Select with "1=1" takes every row. The result is rebuilt through
                        // DataRowToDataTable, so the column types become the default and, when
                        // there are rows, dt now points to a new table.
                        DataRow[] arrSorted = dt.Select("1=1", "my_" + field + (sDesc ? " desc" : ""));
                        if (arrSorted.Length > 0)
                            dt = DataRowToDataTable(arrSorted);
                    }
                    catch (Exception)
                    {
                        //Sort failed - will sort on original order
                    }
                    try
                    {
                        // This removes the helper column from whichever table dt holds now, the
                        // sorted copy or the original one.
                        dt.Columns.Remove("my_" + field);
                    }
                    catch (Exception)
                    {
                        //Removing new column failed
                    }
                }
                else
                {
                    try
                    {
                        DataRow[] arrSorted = dt.Select("1=1", field + (sDesc ? " desc" : ""));
                        if (arrSorted.Length > 0)
                            dt = DataRowToDataTable(arrSorted);
                    }
                    catch (Exception)
                    {
                        dt = null;
                        //sort field is wrong!
                    }
                }
            }
        }

        /// <summary>
        /// Creates a standalone datatable from an array of field definition.
        /// The field definition is in the format of "<columnname>:<datatype>
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public static DataTable CreateDataTable(string nome, string[] fields)
        {
            DataTable dtRes = new DataTable(nome);
            DataColumn dcIDENTITY = new DataColumn();
            // The auto-increment key column is named "id" followed by the table name and starts at
            // 1, so it always comes first and the requested fields follow it.
            dcIDENTITY.ColumnName = ("id" + nome);
            dcIDENTITY.DataType = System.Type.GetType("System.Int32");
            dcIDENTITY.AutoIncrementSeed = 1L;
            dcIDENTITY.AutoIncrementStep = 1L;
            dcIDENTITY.AutoIncrement = true;
            dtRes.Columns.Add(dcIDENTITY);
            for (int i = 0; i < fields.Length; i++)
            {
                string sFieldType = fields[i];
                // sFieldType is passed by ref, so it comes back stripped of its ":type" suffix and
                // is then used as the column name.
                System.Type tType = StringToType(ref sFieldType);
                dtRes.Columns.Add(new DataColumn(sFieldType, tType));
            }
            return dtRes;
        }

        /// <summary>
        /// Gets a .NET datatype by number
        /// use by the CreateDataTable
        /// </summary>
        /// <param name="fieldtype"></param>
        /// <returns></returns>
        private static Type StringToType(ref string fieldtype)
        {
            //I accept FieldName:Type pairs - if not defined it will use string
            //Field types; 1=int,2=date,3=bool,4=decimal

            int ftype = 0;
            System.Type result = typeof(string);

            // The position of the first colon is used. A colon at index 0 is not treated as a
            // separator, and the whole text becomes a string column name.
            int pp = fieldtype.IndexOf(':');
            string IDType;
            if (fieldtype.IndexOf(':') > 0)
            {
                IDType = fieldtype.Substring(pp + 1).Trim();
                fieldtype = fieldtype.Substring(0, pp).Trim();
                // The type code must be numeric or int.Parse throws, and that failure escapes
                // CreateDataTable. Codes other than 1 to 4 fall back to string.
                ftype = int.Parse(IDType);
            }
            else
            {
                ftype = 0;
            }

            switch(ftype)
            {
                case 1://int
                    result = typeof(int);
                    break;
                case 2://date
                    result = typeof(System.DateTime);
                    break;
                case 3://bool
                    result = typeof(bool);
                    break;
                case 4://decimal
                    result = typeof(decimal);
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// Support methods for the UI controls
    /// </summary>
    public static class CTLUTILS
    {
        /// <summary>
        /// Sets up the given grid to default values.
        /// </summary>
        /// <param name="gd"></param>
        public static void gridsetup(ref System.Windows.Forms.DataGridView gd)
        {
            // A new style object is assigned, so any DefaultCellStyle set on the grid earlier is
            // replaced as a whole.
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            gd.AllowUserToAddRows = false;
            gd.AllowUserToDeleteRows = false;
            gd.AllowUserToResizeColumns = false;
            gd.AllowUserToResizeRows = false;
            gd.BackgroundColor = System.Drawing.Color.White;
            gd.CausesValidation = false;
            gd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            DataGridViewCellStyle1.Font = new System.Drawing.Font("Times New Roman", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            DataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            DataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            gd.DefaultCellStyle = DataGridViewCellStyle1;
            gd.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            gd.GridColor = System.Drawing.Color.FromArgb(224, 224, 224);
            gd.MultiSelect = false;
            gd.RowHeadersVisible = false;
            gd.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            gd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            gd.ShowCellErrors = false;
            gd.ShowCellToolTips = false;
            gd.ShowEditingIcon = false;
            gd.ShowRowErrors = false;
            gd.TabStop = false;
            // Only columns that exist at this moment are made unsortable. Columns added later keep
            // their own sort mode.
            foreach (System.Windows.Forms.DataGridViewColumn clmn in gd.Columns)
            {
                clmn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Check the given string to verify if is a valid email.
        /// </summary>
        /// <param name="strIn">email string to check</param>
        /// <returns>true if the string is a valid email otherwise false</returns>
        public static bool IsValidEmail(string strIn)
        {
            using (Trace.TraceContext lTraceContext = new Trace.TraceContext())
            {
                try
                {

                    bool lReturn = false;
                    // The address part before @ allows word characters, hyphens and dots. The
                    // domain is either a dotted host ending in a 2 to 4 letter suffix or a
                    // bracketed IPv4-style address.
                    lReturn = System.Text.RegularExpressions.Regex.IsMatch(strIn,
                        "^([\\w-\\.]+)@((\\[[0-9]{1,3}" + "\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\" + ".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$");
                    lTraceContext.TraceMessage("outlook::IsValidEmail(strIn=" + strIn + ")=>ret=" + lReturn);
                    return lReturn;
                }
                catch (Exception ex)
                {
                    lTraceContext.TraceError(ex);
                    // Any exception is logged and reported as not valid. A null input therefore
                    // gives false here instead of throwing.
                    return false;
                }
            }
        }

    }
}
