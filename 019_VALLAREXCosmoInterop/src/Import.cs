/*
 * Defines the in-memory tables that template, activity, task, classification, document and
 * operation data pass through, each a DataTableEx subclass with a fixed table name, column set and
 * comparison rule. LoadImportTableFromDataTable picks the wrapper class from a DataTable's name.
 * Each wrapper either adopts a given table or builds its own columns when none is given. A
 * comparison starts at CompareTable, which stores an optional column list in shared state, then
 * runs the subclass's CompareTableInt, which picks a key and matches rows by DataTable.Select
 * filters or by position. CompareRow2 and CompareValues then record per-column differences in a
 * RowCompareResult. The CompareTableWithMapTable variants first map this set's template ids to the
 * ids of same-named templates in the other set, so rows still match when ids differ.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;
using System.Linq;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// A container for constants, static row helpers and the nested table types; it holds no
    /// instance state of its own.
    /// </summary>
    public class Import
    {        
        #region public consts

        public const string SCADENZA_NORMATIVA = "NORM";
        public const string SCADENZA_OPERATIVA = "OPER";
        public const string TIPO_PIVOT_PRATICA = "P";
        public const string TIPO_PIVOT_ATTIVITA = "A";
        /// <summary>
        /// Three consecutive values at the bottom of the Int32 range, distinct from one another and
        /// from any non-negative int.
        /// </summary>
        public const int WRK_PIVOT_PRATICA = Int32.MinValue;
        public const int WRK_PIVOT_ATTIVITA = Int32.MinValue + 1;
        public const int WRK_DELETE = Int32.MinValue + 2;
        public const string DOCUPD_OPERATION_RENAME = "Ren";
        public const string DOCUPD_OPERATION_DELETE = "Del";
        /// <summary>
        /// Table names given to the two free-standing tables built by Adempimenti and
        /// OperazioniAdempimenti.
        /// </summary>
        public const string DATATABLE_ADEMPIMENTI = "Adempimenti";
        public const string DATATABLE_OPERAZIONI_ADEMPIMENTI = "OperazioniAdempimenti";
        public const string DATATABLECHK_FUNCTIONRELEASED = "ChkFunctionReleased";
        /// <summary>
        /// Column names shared by Adempimenti and OperazioniAdempimenti; both tables carry
        /// Servizio, Applicativo and Adempimento under these exact names.
        /// </summary>
        public const string ADEMP_COL_SERVIZIO = "Servizio";
        public const string ADEMP_COL_APPLICATIVO = "Applicativo";
        public const string ADEMP_COL_ADEMPIMENTO = "Adempimento";
        public const string ADEMP_COL_DESCRIZIONE = "Descrizione";
        public const string ADEMP_COL_NOTE = "Note";
        public const string ADEMP_COL_DATAINIZIO = "DataInizio";
        public const string ADEMP_COL_DATAFINE = "DataFine";
        /// <summary>
        /// Name of the Int32 column OperazioniAdempimenti adds next to the operation name.
        /// </summary>
        public const string OPEADEMP_COL_OPEID = "opeid";

        public const string CHKOPER_COL_NOME = "nome";
        public const string CHKOPER_COL_MODELLO = "modello";
        /// <summary>
        /// STRMODEL_COL_NOME has the same text as the literal first column of
        /// TableStrutturaModelli; the two STRSUBMODEL names supply that table's other two columns.
        /// </summary>
        public const string STRMODEL_COL_NOME = "nome";
        public const string STRMODEL_COL_ID = "id";
        public const string STRSUBMODEL_COL_NOME = "nomesub";
        public const string STRSUBMODEL_COL_HASDEFINITION = "subdef";

        #endregion

        #region public static methods

        /// <summary>
        /// Chooses the wrapper class whose NAME constant equals t.TableName and wraps t in it.
        /// Because t is non-null, the wrapper keeps t's own columns instead of building them. A C#
        /// switch on string compares exactly, so letter case matters. Any name not listed,
        /// including those of TableErrors, TableDeletedEntities, TableModelloVersioning or the
        /// *Versione tables, leaves the result null, and a null t fails on the TableName read.
        /// </summary>
        public static DataTableEx LoadImportTableFromDataTable(DataTable t)
        {
            DataTableEx newTable = null;

            switch (t.TableName)
            {
                case TableAttivita.NAME:
                    newTable = new TableAttivita(t);
                    break;
                case TableAttivitaDesc.NAME:
                    newTable = new TableAttivitaDesc(t);
                    break;
                case TableClassifArgomenti.NAME:
                    newTable = new TableClassifArgomenti(t);
                    break;
                case TableClassifArgomentiDesc.NAME:
                    newTable = new TableClassifArgomentiDesc(t);
                    break;
                case TableClassifTemaArgomentoModello.NAME:
                    newTable = new TableClassifTemaArgomentoModello(t);
                    break;
                case TableClassifTemaArgomentoModelloEx.NAME:
                    newTable = new TableClassifTemaArgomentoModelloEx(t);
                    break;
                case TableClassifTemaArgomentoModelloOnTheFly.NAME:
                    newTable = new TableClassifTemaArgomentoModelloOnTheFly(t);
                    break;
                case TableClassifTemi.NAME:
                    newTable = new TableClassifTemi(t);
                    break;
                case TableClassifTemiDesc.NAME:
                    newTable = new TableClassifTemiDesc(t);
                    break;
                case TableDocument.NAME:
                    newTable = new TableDocument(t);
                    break;
                case TableDocumentTemplateActivityTask.NAME:
                    newTable = new TableDocumentTemplateActivityTask(t);
                    break;
                case TableDocumentUpdate.NAME:
                    newTable = new TableDocumentUpdate(t);
                    break;
                case TableExportDocumentInfo.NAME:
                    newTable = new TableExportDocumentInfo(t);
                    break;
                case TableExportInfo.NAME:
                    newTable = new TableExportInfo(t);
                    break;
                case TableFileModelli.NAME:
                    newTable = new TableFileModelli(t);
                    break;
                case TableInfo.NAME:
                    newTable = new TableInfo(t);
                    break;
                case TableLang.NAME:
                    newTable = new TableLang(t);
                    break;
                case TableLang4Check.NAME:
                    newTable = new TableLang4Check(t);
                    break;
                case TableLavoro.NAME:
                    newTable = new TableLavoro(t);
                    break;
                case TableLavoroDesc.NAME:
                    newTable = new TableLavoroDesc(t);
                    break;
                case TableModello.NAME:
                    newTable = new TableModello(t);
                    break;
                case TableModelloDesc.NAME:
                    newTable = new TableModelloDesc(t);
                    break;
                case TableModelloNote.NAME:
                    newTable = new TableModelloNote(t);
                    break;
                case TableModelloVerDesc.NAME:
                    newTable = new TableModelloVerDesc(t);
                    break;
                case TableOperationParams.NAME:
                    newTable = new TableOperationParams(t);
                    break;
                case TableOperazioni.NAME:
                    newTable = new TableOperazioni(t);
                    break;
                case TableOperazioniDesc.NAME:
                    newTable = new TableOperazioniDesc(t);
                    break;
                case TableProgressCheckPoint.NAME:
                    newTable = new TableProgressCheckPoint(t);
                    break;
                case TableProgressCheckPointDesc.NAME:
                    newTable = new TableProgressCheckPointDesc(t);
                    break;
                case TableProgressCheckPointItem.NAME:
                    newTable = new TableProgressCheckPointItem(t);
                    break;
                case TableProgressionReport.NAME:
                    newTable = new TableProgressionReport(t);
                    break;
                case TableProgressionReportDesc.NAME:
                    newTable = new TableProgressionReportDesc(t);
                    break;
                case TableUic.NAME:
                    newTable = new TableUic(t);
                    break;                    
            }

            return newTable;
        }

        /// <summary>
        /// Builds a free-standing DataTable named DATATABLE_ADEMPIMENTI with five string columns
        /// and two DateTime columns; it has no wrapper, no key and no compare rule.
        /// </summary>
        public static DataTable Adempimenti()
        {
            DataTable t = new DataTable(DATATABLE_ADEMPIMENTI);
            t.Columns.Add(ADEMP_COL_SERVIZIO, System.Type.GetType("System.String"));
            t.Columns.Add(ADEMP_COL_APPLICATIVO, System.Type.GetType("System.String"));
            t.Columns.Add(ADEMP_COL_ADEMPIMENTO, System.Type.GetType("System.String"));
            t.Columns.Add(ADEMP_COL_DESCRIZIONE, System.Type.GetType("System.String"));
            t.Columns.Add(ADEMP_COL_NOTE, System.Type.GetType("System.String"));
            t.Columns.Add(ADEMP_COL_DATAINIZIO, System.Type.GetType("System.DateTime"));
            t.Columns.Add(ADEMP_COL_DATAFINE, System.Type.GetType("System.DateTime"));

            // Unspecified DateTimeMode keeps both dates free of time-zone adjustment when the
            // table is serialized, so a value reads back with the clock time it was written with.
            t.Columns[ADEMP_COL_DATAINIZIO].DateTimeMode = DataSetDateTime.Unspecified;
            t.Columns[ADEMP_COL_DATAFINE].DateTimeMode = DataSetDateTime.Unspecified;
            return t;
        }

        /// <summary>
        /// Builds the link table between operation names and Adempimenti entries. Its first column
        /// reuses TableOperazioni.COL_NOME ("nome"), opeid is Int32, and the last three columns
        /// share their names with the Adempimenti table.
        /// </summary>
        public static DataTable OperazioniAdempimenti()
        {
            System.Data.DataTable operazioniAdempimenti = new System.Data.DataTable(DATATABLE_OPERAZIONI_ADEMPIMENTI);
            operazioniAdempimenti.Columns.Add(TableOperazioni.COL_NOME, System.Type.GetType("System.String"));
            operazioniAdempimenti.Columns.Add(OPEADEMP_COL_OPEID, System.Type.GetType("System.Int32"));
            operazioniAdempimenti.Columns.Add(ADEMP_COL_SERVIZIO, System.Type.GetType("System.String"));
            operazioniAdempimenti.Columns.Add(ADEMP_COL_APPLICATIVO, System.Type.GetType("System.String"));
            operazioniAdempimenti.Columns.Add(ADEMP_COL_ADEMPIMENTO, System.Type.GetType("System.String"));
            return operazioniAdempimenti;
        }

        /// <summary>
        /// Returns a new empty TableOperazioni. The null source makes the base constructor run
        /// Initialize, so the result has the full Operazioni column set and no rows.
        /// </summary>
        public static TableOperazioni CheckFunctionReleased()
        {
            return new TableOperazioni((System.Data.DataTable)null);
        }

        #endregion

        #region private static method

        /// <summary>
        /// Writes a nullable bool, storing DBNull when it has no value; callers that pass a plain
        /// bool, as the AddRow methods do, always get the value stored.
        /// </summary>
        private static void AddValueBool(System.Data.DataRow t, string pColumnName, bool? pValue)
        {
            if (pValue.HasValue)
                t[pColumnName] = pValue.Value;
            else
                t[pColumnName] = DBNull.Value;
        }

        /// <summary>
        /// Accepts a raw database value. Only a boxed bool is stored; DBNull, a null reference and
        /// any other type, such as an int 1 or the string "true", all become DBNull rather than
        /// being converted.
        /// </summary>
        private static void AddValueObjBool(System.Data.DataRow t, string pColumnName, object pValue)
        {
            if (pValue != DBNull.Value && (pValue is bool))
                AddValueBool(t, pColumnName, (bool)pValue);
            else
                t[pColumnName] = DBNull.Value;
        }

        /// <summary>
        /// Stores the string, or DBNull for null; an empty string is kept as an empty string, not
        /// turned into DBNull.
        /// </summary>
        private static void AddValueStr(System.Data.DataRow t, string pColumnName, string pValue)
        {
            if (pValue != null)
                t[pColumnName] = pValue;
            else
                t[pColumnName] = DBNull.Value;
        }

        /// <summary>
        /// Any value other than DBNull is cast to string, so a value of another type raises
        /// InvalidCastException. A null reference passes the cast and is stored as DBNull through
        /// AddValueStr.
        /// </summary>
        private static void AddValueObjStr(System.Data.DataRow t, string pColumnName, object pValue)
        {
            if (pValue != DBNull.Value)
                AddValueStr(t, pColumnName, (string)pValue);
            else
                t[pColumnName] = DBNull.Value;
        }

        /// <summary>
        /// Stores the result of the wrapper's Get() as returned; DBNull is written when either the
        /// wrapper itself or the result of Get() is null.
        /// </summary>
        private static void AddValueNInt(System.Data.DataRow t, string pColumnName, NullableInt pValue)
        {
            if (pValue != null && pValue.Get() != null)
                t[pColumnName] = pValue.Get();
            else
                t[pColumnName] = DBNull.Value;
        }

        /// <summary>
        /// Unboxes through Nullable&lt;Int32&gt;, which accepts a boxed int: boxed 5 is stored as
        /// 5. A value of another type, such as a long or a string, raises InvalidCastException,
        /// while null and DBNull store DBNull.
        /// </summary>
        private static void AddValueObjNInt(System.Data.DataRow t, string pColumnName, object pValue)
        {
            if (pValue != null && pValue != DBNull.Value)
                t[pColumnName] = ((Nullable<Int32>)pValue).Value;
            else
                t[pColumnName] = DBNull.Value;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted literal of a DataTable
        /// filter expression: "l'anno" becomes "l''anno". Null and empty input are returned
        /// unchanged, so a null name concatenated into a filter contributes nothing.
        /// </summary>
        public static string SafeString(string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                return value.Replace("'", "''");
            }
            else
            {
                return value;
            }
        }
        #endregion

        #region public classes

        /// <summary>
        /// Base of every compare-capable wrapper. It adds to DataTableWrapper a two-step
        /// construction, a debug dump, and key-based or position-based row comparison. Subclasses
        /// supply InitializeBase (the table name), Initialize (the columns), Copy, Clone, the
        /// default compared columns, and CompareTableInt, which chooses the key and the matching
        /// strategy.
        /// </summary>
        public abstract class DataTableEx : DataTableWrapper, IImportTableComparable
        {
            /// <summary>
            /// Optional override of the compared columns. Each CompareTable call sets it and
            /// CompareRow reads it. It stays set until the next CompareTable call, so a
            /// CompareTableWithMapTable call made later compares the columns of that earlier call
            /// instead of CompareColsGet.
            /// </summary>
            private string[] _compareColKeys;

            /// <summary>
            /// Each subclass wraps _table.Copy() in a new instance of its own type. The non-null
            /// argument means Initialize is skipped and the columns come from the copy.
            /// </summary>
            public abstract DataTableEx Copy();

            /// <summary>
            /// Creates an empty table with the subclass's columns. The int argument only selects
            /// this overload and its value is ignored; a null table is forwarded, so both
            /// InitializeBase and Initialize run.
            /// </summary>
            public DataTableEx(int i) : this((System.Data.DataTable)null) { }

            /// <summary>
            /// Takes the table named tablename from pDataSet when it is there. When the DataSet is
            /// null or lacks that table, Initialize builds the columns.
            /// </summary>
            public DataTableEx(DataSet pDataSet, string tablename) : base(pDataSet, tablename)
            {
                InitializeBase();
                if (pDataSet == null || !pDataSet.Tables.Contains(tablename))
                {
                    Initialize();
                }
            }

            /// <summary>
            /// Wraps an existing table, or a new one when dt is null. InitializeBase always runs,
            /// but Initialize runs only for a null dt, so a supplied table must already have the
            /// columns the subclass methods read. Both are virtual calls made from a base
            /// constructor, before any subclass constructor body, so the overrides use only
            /// constants, as every one here does.
            /// </summary>
            public DataTableEx(System.Data.DataTable dt) : base(dt)
            {
                InitializeBase();
                if (dt == null)
                {
                    Initialize();
                }
            }

            /// <summary>
            /// Each subclass wraps _table.Clone(), a table with the same columns and no rows.
            /// </summary>
            public abstract DataTableEx Clone();

            /// <summary>
            /// Produces a multi-line dump for diagnostics: a first line such as "Row count = 2",
            /// then one line per row made of "[0] " and that row's ToString(0) text.
            /// </summary>
            public override string ToString()
            {
                System.Text.StringBuilder print = new System.Text.StringBuilder();
                print.Append("Row count = " + this.Rows.Count);
                for (int j = 0; j < this.Rows.Count; j++)
                {
                    print.Append(Environment.NewLine);
                    print.Append("[" + j + "] " + this.ToString(j));
                }
                return print.ToString();
            }

            /// <summary>
            /// Lists every column as "name= value;" in column order, writing "DBNull" for database
            /// nulls. For columns id and nome, row (7, DBNull) gives "id= 7;nome= DBNull;". An
            /// index below zero or past the last row yields an empty string.
            /// </summary>
            public string ToString(int pRowIndex)
            {
                System.Text.StringBuilder query = new System.Text.StringBuilder();
                if (pRowIndex >= 0 && this.Rows.Count > pRowIndex)
                {
                    string s;
                    foreach (System.Data.DataColumn c in this.Columns)
                    {
                        object o = this.Rows[pRowIndex][c.ColumnName];
                        s = o != DBNull.Value ? o.ToString() : "DBNull";
                        query.Append(c.ColumnName + "= " + s + ";");
                    }
                }
                return query.ToString();
            }


            /// <summary>
            /// Doubles quotes like Import.SafeString but has no null or empty check, so value must
            /// be non-null. The name filters in FilterByName, GetIdByName, SearchByTemplateName,
            /// GetActualDesc and CreateMapTable go through it.
            /// </summary>
            public static string SafeString(string value)
            {
                return value.Replace("'", "''");
            }

            /// <summary>
            /// Adds the subclass's columns; it is called only when the wrapper creates its own
            /// table.
            /// </summary>
            protected abstract void Initialize();
            /// <summary>
            /// Sets the table name; it is called on every construction path, before Initialize.
            /// </summary>
            protected abstract void InitializeBase();

            /// <summary>
            /// Holds a comparison's outcome. OnlyIn1 keeps rows of the calling table with no
            /// counterpart and OnlyIn2 rows of the other table with no counterpart. Different maps
            /// a key label from KeyCreate to a Hashtable of column name to CompareValueResult. Rows
            /// that match and agree leave no trace.
            /// </summary>
            [Serializable()]
            public class RowCompareResult
            {
                public System.Collections.ArrayList OnlyIn1 = new System.Collections.ArrayList();
                public System.Collections.ArrayList OnlyIn2 = new System.Collections.ArrayList();
                public System.Collections.Hashtable Different = new System.Collections.Hashtable();

                /// <summary>
                /// True when any of the three collections has an entry, so comparing two empty
                /// tables gives false.
                /// </summary>
                public bool IsDifferent()
                {
                    return (OnlyIn1.Count > 0 || OnlyIn2.Count > 0 || Different.Count > 0);
                }
            }
            /// <summary>
            /// Pairs the value from the calling table (V1) with the value from the other table
            /// (V2). CompareRow2 puts the text "Column not present" in the slot of a table that
            /// lacks the column.
            /// </summary>
            public class CompareValueResult
            {
                public object V1;
                public object V2;
                public CompareValueResult(object v1, object v2) { V1 = v1; V2 = v2; }
                /// <summary>
                /// Renders as "V1: [3] -V2: [4]"; a DBNull value shows as empty brackets, since
                /// DBNull prints as an empty string.
                /// </summary>
                public override string ToString()
                {
                    System.Text.StringBuilder s = new System.Text.StringBuilder();
                    s.Append("V1: [" + V1.ToString() + "]");
                    s.Append(" -V2: [" + V2.ToString() + "]");
                    return s.ToString();
                }
            }
            /// <summary>
            /// Shape of CompareRow: it returns column name to CompareValueResult for each mismatch,
            /// or an empty Hashtable when the rows agree.
            /// </summary>
            protected delegate System.Collections.Hashtable CompareRowDelegate(System.Data.DataRow r1, System.Data.DataRow r2, bool chkColsNotPresent);
            /// <summary>
            /// Turns a row into the label used as a key of RowCompareResult.Different.
            /// </summary>
            protected delegate string KeyCreateDelegate(System.Data.DataRow r);
            /// <summary>
            /// Turns a row into a DataTable.Select filter that finds its counterpart in the other
            /// table; returning null means no counterpart can exist.
            /// </summary>
            protected delegate string SqlKeyCondDelegate(System.Data.DataRow r);
            /// <summary>
            /// Holds a key as an ordered list of column names and renders a row's key either as a
            /// Select filter or as a "$"-joined label. Each CompareTableInt override creates one
            /// per comparison and passes its methods as delegates.
            /// </summary>
            protected class CTKey
            {
                private string[] _colKeys;
                /// <summary>
                /// Copies the list into a private array, so later changes to the caller's list do
                /// not reach the key.
                /// </summary>
                public CTKey(List<string> colKeys)
                {
                    _colKeys = new string[colKeys.Count];
                    for (int j = 0; j < _colKeys.Length;j++)
                        _colKeys[j] = colKeys[j];
                }
                /// <summary>
                /// Keeps the params array itself rather than a copy.
                /// </summary>
                public CTKey(params string[] colKeys)
                {
                    _colKeys = colKeys;
                }
                /// <summary>
                /// Joins one condition per key column with " AND ". A non-null value gives column
                /// name, tag, " = " and a literal, so key (idmodellopratica, idAttivita) on row (7,
                /// 3) gives "idmodellopratica = 7 AND idAttivita = 3", and with tag "_curr" it
                /// gives "idmodellopratica_curr = 7 AND idAttivita_curr = 3". A DBNull value gives
                /// "colName is null " with no tag.
                /// </summary>
                private string SqlKeyCondI(System.Data.DataRow r, string tag)
                {
                    System.Text.StringBuilder s = new System.Text.StringBuilder();
                    string and = "";
                    foreach (string colName in _colKeys)
                    {
                        s.Append(and);
                        if (r[colName] == DBNull.Value)
                            s.Append(colName + " is null ");
                        else
                            s.Append(colName + tag + " = " + CondField(r[colName]));
                        and = " AND ";
                    }
                    return s.ToString();
                }
                /// <summary>
                /// Untagged form, matching columns of the same names in the other table.
                /// </summary>
                public string SqlKeyCond(System.Data.DataRow r)
                {
                    return SqlKeyCondI(r, string.Empty);
                }
                /// <summary>
                /// Targets the _curr columns of a map table built by CTKeyMapTemplate, to find the
                /// map row for an id of the calling table.
                /// </summary>
                public string SqlKeyCondMap(System.Data.DataRow r)
                {
                    return SqlKeyCondI(r, "_curr");
                }
                /// <summary>
                /// Targets the _new columns, to find the map row for an id of the other table.
                /// </summary>
                public string SqlKeyCondMapReverse(System.Data.DataRow r)
                {
                    return SqlKeyCondI(r, "_new");
                }
                /// <summary>
                /// Joins the raw key values with "$" in key order: (7, 3) gives "7$3". A DBNull
                /// value adds an empty string, so (7, DBNull) gives "7$".
                /// </summary>
                public string KeyCreate(System.Data.DataRow r)
                {
                    System.Text.StringBuilder k = new System.Text.StringBuilder();
                    string and = "";
                    foreach (string colName in _colKeys)
                    {
                        k.Append(and);
                        k.Append(r[colName]);
                        and = "$";
                    }
                    return k.ToString();
                }

                /// <summary>
                /// Formats a value as a filter literal. Strings are quoted with inner quotes
                /// doubled ("l'anno" becomes "'l''anno'"), ints are bare, and bools are "true" or
                /// "false". DateTimes are quoted in the text of DateTime.ToString(), which follows
                /// the current culture. Any other type, long and decimal included, throws, and a
                /// null reference fails at GetType.
                /// </summary>
                public static string CondField(object v1)
                {
                    string s = string.Empty;
                    if (v1.GetType() == typeof(string))
                        s = "'" + ((string)v1).Replace("'","''") + "'";
                    else if (v1.GetType() == typeof(int))
                        s = v1.ToString();
                    else if (v1.GetType() == typeof(bool))
                        s = v1.ToString().ToLower();
                    else if (v1.GetType() == typeof(DateTime))
                        s = "'" + ((DateTime)v1).ToString() + "'";
                    else
                        throw new Exception("Data type not supported: " + v1.GetType());
                    return s;
                }
            }
            /// <summary>
            /// Builds the filter for the far side of a mapped comparison. Column names are written
            /// without a tag. Each map key column takes its value from the map row's _curr or _new
            /// column, while the other key columns keep the row's own value.
            /// </summary>
            protected class CTKey2
            {
                private List <string> _mapKeys;
                private List<string> _colKeys;
                /// <summary>
                /// Stores the caller's lists by reference, unlike CTKey's list constructor, which
                /// copies.
                /// </summary>
                public CTKey2(List<string> mapKeys, List<string> colKeys)
                {
                    _mapKeys = mapKeys;
                    _colKeys = colKeys;
                }
                /// <summary>
                /// Uses the map row's _curr value, giving a filter that finds the row in the
                /// calling table.
                /// </summary>
                public string SqlKeyCond(System.Data.DataRow r, System.Data.DataRow mapRow)
                {
                    return SqlKeyCondI(r, mapRow, "_curr");
                }
                /// <summary>
                /// Example with map keys {idmodellopratica}, key columns {idmodellopratica,
                /// idAttivita}, row (12, 3) and map row (_curr 7, _new 12): tag "_curr" gives
                /// "idmodellopratica = 7 AND idAttivita = 3". A DBNull in the row gives "colName is
                /// null " even for a map key column.
                /// </summary>
                private string SqlKeyCondI(System.Data.DataRow r, System.Data.DataRow mapRow, string tag)
                {
                    System.Text.StringBuilder s = new System.Text.StringBuilder();
                    string and = "";
                    foreach (string colName in _colKeys)
                    {
                        s.Append(and);
                        if (r[colName] == DBNull.Value)
                        {
                            s.Append(colName + " is null ");
                        }
                        else if(_mapKeys.Contains(colName))
                        {
                            s.Append(colName + " = " + CTKey.CondField(mapRow[colName + tag]));
                        }
                        else
                        {
                            s.Append(colName + " = " + CTKey.CondField(r[colName]));
                        }
                        and = " AND ";
                    }
                    return s.ToString();
                }
                /// <summary>
                /// Uses the map row's _new value, giving a filter for the other table: row (7, 3)
                /// with map row (7, 12) gives "idmodellopratica = 12 AND idAttivita = 3".
                /// </summary>
                public string SqlKeyCondReverse(System.Data.DataRow r, System.Data.DataRow mapRow)
                {
                    return SqlKeyCondI(r, mapRow, "_new");
                }
            }
            /// <summary>
            /// Holds the single step that translates template ids between two data sets by template
            /// name.
            /// </summary>
            protected class CTKeyMapTemplate
            {
                /// <summary>
                /// Returns a table with Int32 columns COL_ID+"_curr" and COL_ID+"_new", one row per
                /// distinct id of dtThis whose name in dtMapThis also appears in dtMapT. Example:
                /// dtThis ids 7, 7, 9; dtMapThis 7 "A" and 9 "B"; dtMapT 12 "A". The result is one
                /// row (7, 12), and 9 is left out because "B" has no counterpart. Each id must be a
                /// non-null int with a row in dtMapThis, as tr[0] is read directly.
                /// </summary>
                public static System.Data.DataTable CreateMapTable(System.Data.DataTable dtThis, TableModello dtMapThis, TableModello dtMapT, string COL_ID)
                {
                    string col_id1 = COL_ID + "_curr";
                    string col_id2 = COL_ID + "_new";

                    System.Data.DataTable m = new System.Data.DataTable();
                    m.Columns.Add(new System.Data.DataColumn(col_id1, System.Type.GetType("System.Int32")));
                    m.Columns.Add(new System.Data.DataColumn(col_id2, System.Type.GetType("System.Int32")));
                    // tabella NomiModelli <current.templateId, newId>
                    foreach (System.Data.DataRow r in dtThis.Rows)
                    {
                        Int32 t_id = (Int32)r[COL_ID];
                        // Skips ids already mapped, so each id is looked up once however many rows
                        // carry it.
                        if (m.Select(col_id1 + "=" + t_id).Length == 0)
                        {
                            System.Data.DataRow[] tr = dtMapThis.Select(TableModello.COL_ID + "=" + t_id);
                            string t_name = (string)tr[0][TableModello.COL_NOME];
                            // The name is put into the filter with its quotes doubled. When several
                            // templates share the name, the first one returned is used.
                            System.Data.DataRow[] trD = dtMapT.Select(TableModello.COL_NOME + "='" + DataTableEx.SafeString(t_name) + "'");
                            if (trD.Length > 0)
                            {
                                Int32 newT_id = (Int32)trD[0][TableModello.COL_ID];
                                System.Data.DataRow mr = m.NewRow();
                                mr[col_id1] = t_id;
                                mr[col_id2] = newT_id;
                                m.Rows.Add(mr);
                            }
                        }
                    }
                    return m;
                }
            }
            /// <summary>
            /// Bundles the map table with two keys. A CTKey over the map key columns finds the map
            /// row, and a CTKey2 over all key columns writes the translated filter. Its three
            /// methods fill the delegate slots of CompareTableRowSelectedByKey.
            /// </summary>
            protected class CTKeyMap
            {
                CTKey _keyCurrent;
                CTKey2 _keyNew;
                List<string> _colKeys;
                System.Data.DataTable _dMap;
                public CTKeyMap(System.Data.DataTable dMap, List<string> mapKeys, List<string> colKeys)
                {
                    _dMap = dMap;
                    _colKeys = colKeys;
                    _keyCurrent = new CTKey(mapKeys);
                    _keyNew = new CTKey2(mapKeys, colKeys);
                }
                /// <summary>
                /// Forward direction: finds the row's id in the _curr column and substitutes the
                /// _new id. It returns null when the template has no mapping, and the caller then
                /// records the row as only in this table.
                /// </summary>
                public string SqlKeyCond(System.Data.DataRow r)
                {
                    System.Data.DataRow[] m = _dMap.Select(_keyCurrent.SqlKeyCondMap(r));
                    if(m.Length > 0)
                        return _keyNew.SqlKeyCondReverse(r, m[0]);
                    return null;
                }
                /// <summary>
                /// Runs for rows of the other table. It finds the map row whose _new column holds
                /// the row's id, then writes a filter with the _curr id to find the row here. Row
                /// (12, 3) with map row (7, 12) gives "idmodellopratica = 7 AND idAttivita = 3". An
                /// id that maps nowhere returns null, and the row is counted in OnlyIn2.
                /// </summary>
                public string SqlKeyCondReverse(System.Data.DataRow r)
                {
                    System.Data.DataRow[] m = _dMap.Select(_keyCurrent.SqlKeyCondMapReverse(r));
                    if (m.Length > 0)
                        return _keyNew.SqlKeyCond(r, m[0]);
                    return null;
                }
                /// <summary>
                /// Labels a row with its own untranslated key values joined by "$", so labels in
                /// Different carry the calling table's ids.
                /// </summary>
                public string KeyCreate(System.Data.DataRow r)
                {
                    System.Text.StringBuilder k = new System.Text.StringBuilder();
                    string and = "";
                    foreach (string colName in _colKeys)
                    {
                        k.Append(and);
                        k.Append(r[colName]);
                        and = "$";
                    }
                    return k.ToString();
                }
            }
            /// <summary>
            /// Key-based comparison in two passes. The first pass walks this table's rows, finds
            /// each counterpart in t with sqlCond, and either adds the row to OnlyIn1 or compares
            /// it with the first match. The second pass walks t's rows and adds to OnlyIn2 those
            /// sqlCondReverse cannot find here. A pair that matches but differs is reported once,
            /// in Different, and Hashtable.Add requires the keyCreate labels of differing rows to
            /// be unique.
            /// </summary>
            protected RowCompareResult CompareTableRowSelectedByKey(DataTableEx t, SqlKeyCondDelegate sqlCond, SqlKeyCondDelegate sqlCondReverse, KeyCreateDelegate keyCreate, CompareRowDelegate compareRow, bool chkColsNotPresent)
            {
                RowCompareResult r = new RowCompareResult();
                System.Data.DataRow[] fr;
                System.Collections.Hashtable h;
                foreach (System.Data.DataRow dr in this.Rows)
                {
                    // An empty or malformed condition string makes Select throw. A null condition
                    // means the row has no counterpart, so it counts as only in this table.
                    string row_cond = sqlCond(dr);
                    fr = row_cond != null ? t.Select(row_cond) : new System.Data.DataRow[0];
                    if (fr.Length == 0)
                        r.OnlyIn1.Add(dr);
                    else
                    {
                        // When several rows of t match, only the first one Select returns is
                        // compared. Select matches strings by t's CaseSensitive setting (false
                        // unless changed), while CompareValues compares them exactly, so a key
                        // that differs only in letter case can match and then be reported in
                        // Different.
                        h = compareRow(dr, fr[0], chkColsNotPresent);
                        // An empty Hashtable means every compared column agreed, so nothing is
                        // recorded for this row.
                        if (h.Keys.Count > 0)
                        {
                            r.Different.Add(keyCreate(dr), h);
                        }
                    }
                }
                // The second pass only checks existence; t rows that have a counterpart here were
                // already compared in the first pass.
                foreach (System.Data.DataRow dr in t.Rows)
                {
                    string row_condReverse = sqlCondReverse(dr);
                    if (row_condReverse != null)
                    {
                        System.Data.DataRow[] rr = this.Select(row_condReverse);
                        if (rr.Length == 0)
                            r.OnlyIn2.Add(dr);
                    }
                    else
                        r.OnlyIn2.Add(dr);
                }

                return r;
            }
            /// <summary>
            /// Pairs row i of this table with row i of t, with no key lookup, so the result depends
            /// on row order. With 4 rows here and 2 in t, rows 0 and 1 are compared and rows 2 and
            /// 3 go to OnlyIn1. With 3 here and 5 in t, t rows 3 and 4 go to OnlyIn2. keyCreate
            /// only labels entries of Different.
            /// </summary>
            protected RowCompareResult CompareTableRowComparedByPosition(DataTableEx t, KeyCreateDelegate keyCreate, CompareRowDelegate compareRow, bool chkColsNotPresent)
            {
                RowCompareResult r = new RowCompareResult();
                for (int i1 = 0; i1 < this.Rows.Count; i1++)
                {
                    System.Data.DataRow dr = this.Rows[i1];
                    if (i1 >= t.Rows.Count)
                    {
                        r.OnlyIn1.Add(dr);
                    }
                    else
                    {
                        System.Data.DataRow dr2 = t.Rows[i1];
                        System.Collections.Hashtable h = compareRow(dr, dr2, chkColsNotPresent);
                        if (h.Keys.Count > 0)
                        {
                            r.Different.Add(keyCreate(dr), h);
                        }   
                    }
                }
                // Runs only when t is longer, starting at the first index this table lacks.
                for (int i2 = this.Rows.Count; i2 < t.Rows.Count; i2++)
                {
                    System.Data.DataRow dr2 = t.Rows[i2];
                    r.OnlyIn2.Add(dr2);
                }

                return r;
            }

            /// <summary>
            /// Joins the fields with "$", as CTKey.KeyCreate does for row values: ("7", "3") gives
            /// "7$3", and no fields gives an empty string.
            /// </summary>
            public static string KeyCreate(params string[] fields)
            {
                System.Text.StringBuilder k = new System.Text.StringBuilder();
                string and = "";
                foreach(string s in fields)
                {
                    k.Append(and);
                    k.Append(s);
                    and = "$";
                }
                return k.ToString();
            }

            /// <summary>
            /// Reverses KeyCreate by splitting on "$": "7$3" gives ["7", "3"]. A field that itself
            /// contains "$" comes back as two elements, and an empty key gives a list holding one
            /// empty string.
            /// </summary>
            public static List<string> KeySplit(string key)
            {
                string[] elems = key.Split('$');
                return new List<string> (elems);
            }

            /// <summary>
            /// Compares two rows over the named columns and returns column name to
            /// CompareValueResult for each mismatch. A column in both rows' tables goes through
            /// CompareRowValues. A column in only one is recorded against "Column not present" when
            /// chkColNotPresent is true and ignored otherwise. A column in neither is never
            /// recorded, so rows from tables with different column sets can still be compared.
            /// </summary>
            public static System.Collections.Hashtable CompareRow2(System.Data.DataRow r1, System.Data.DataRow r2, bool chkColNotPresent, params string[] colNames)
            {
                System.Collections.Hashtable result = new System.Collections.Hashtable();
                foreach (string colName in colNames)
                {
                    if (r1.Table.Columns.Contains(colName) && r2.Table.Columns.Contains(colName))
                    {
                        CompareRowValues(result, r1, r2, colName);
                    }
                    else if (r1.Table.Columns.Contains(colName))
                    {
                        if (chkColNotPresent)
                            result.Add(colName, new CompareValueResult(r1[colName], "Column not present"));
                    }
                    else if (r2.Table.Columns.Contains(colName))
                    {
                        if (chkColNotPresent)
                            result.Add(colName, new CompareValueResult("Column not present", r2[colName]));
                    }
                    else if (r2.Table.Columns.Contains(colName))
                    {
                        if (chkColNotPresent)
                            result.Add(colName, new CompareValueResult("Column not present", "Column not present"));
                    }
                }
                return result;
            }

            /// <summary>
            /// Adds an entry only when CompareValues reports inequality. result must not already
            /// hold colname, since Hashtable.Add rejects a repeated key, as would happen with a
            /// column named twice in the list.
            /// </summary>
            protected static void CompareRowValues(System.Collections.Hashtable result, System.Data.DataRow r1, System.Data.DataRow r2, string colname)
            {
                if (!CompareValues(r1[colname], r2[colname]))
                    result.Add(colname, new CompareValueResult(r1[colname], r2[colname]));
            }

            /// <summary>
            /// Two DBNulls are equal. DBNull against a value is unequal, and so are values of
            /// different runtime types, such as an int 5 and a long 5. Values of one type are
            /// compared only for string, int, bool and DateTime. Strings compare exactly and
            /// case-sensitively, and DateTimes by ticks whatever their Kind. Two values of any
            /// other shared type, such as Int64 or decimal, throw.
            /// </summary>
            protected static bool CompareValues(object v1, object v2)
            {
                bool r = false;
                if (v1 == DBNull.Value && v2 == DBNull.Value)
                    r = true;
                else if (v1 != DBNull.Value && v2 != DBNull.Value && v1.GetType() == v2.GetType())
                {
                    if (v1.GetType() == typeof(string))
                        r = ((string)v1 == (string)v2);
                    else if (v1.GetType() == typeof(int))
                        r = ((int)v1 == (int)v2);
                    else if (v1.GetType() == typeof(bool))
                        r = ((bool)v1 == (bool)v2);
                    else if (v1.GetType() == typeof(DateTime))
                        r = ((DateTime)v1 == (DateTime)v2);
                    else
                        throw new Exception("Data type not supported: " + v1.GetType());
                }
                return r;
            }

            /// <summary>
            /// Lists the columns compared by default, used when CompareTable was given no column
            /// names.
            /// </summary>
            protected abstract string[] CompareColsGet();

            /// <summary>
            /// Public entry point and the IImportTableComparable member. colKeys replaces the
            /// compared column list for this call and for later ones until the next call; passing
            /// none restores CompareColsGet. It does not change the matching key, which each
            /// CompareTableInt fixes.
            /// </summary>
            public RowCompareResult CompareTable(DataTableEx t, bool chkColsNotPresent, params string[] colKeys)
            {
                _compareColKeys = colKeys;
                return CompareTableInt(t, chkColsNotPresent);
            }

            /// <summary>
            /// Subclass hook that chooses the key and the matching strategy. Every override here
            /// passes CompareRow as the compareRow delegate, which is what makes the stored column
            /// override apply.
            /// </summary>
            protected abstract RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent);

            /// <summary>
            /// Uses the override stored by CompareTable when it has at least one name; a null or
            /// empty override falls back to the subclass's CompareColsGet.
            /// </summary>
            protected System.Collections.Hashtable CompareRow(System.Data.DataRow r1, System.Data.DataRow r2, bool chkColsNotPresent)
            {
                if (_compareColKeys != null && _compareColKeys.Length > 0)
                {
                    return CompareRow2(r1, r2, chkColsNotPresent, _compareColKeys);
                }
                else
                {
                    return CompareRow2(r1, r2, chkColsNotPresent, CompareColsGet());
                }
            }
        }
        /// <summary>
        /// Wraps the ExportInfo table of two string columns, exportdocs and exportoperations.
        /// </summary>
        public class TableExportInfo : DataTableEx
        {
            public const string NAME = "ExportInfo";
            public const string COL_EXPORTDOCS = "exportdocs";
            public const string COL_EXPORTOPES = "exportoperations";

            public TableExportInfo(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_EXPORTDOCS, System.Type.GetType("System.String"));
                Columns.Add(COL_EXPORTOPES, System.Type.GetType("System.String"));
            }

            /// <summary>
            /// The first parameter fills exportoperations and the second exportdocs, the reverse of
            /// the column order.
            /// </summary>
            public void AddRow(string pExportOpes, string pExportDocs)
            {
                System.Data.DataRow r = this.NewRow();
                r[COL_EXPORTDOCS] = pExportDocs;
                r[COL_EXPORTOPES] = pExportOpes;
                this.Rows.Add(r);
            }

            public override DataTableEx Copy()
            {
                return new TableExportInfo(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableExportInfo(_table.Clone());
            }
            #region DataTableWrapper<TableLang> Members

            /// <summary>
            /// Both columns form the key and are also the compared columns, so a changed value
            /// normally shows as one row in OnlyIn1 and one in OnlyIn2. Different can only hold
            /// matches that Select accepted but exact string comparison rejects, such as a
            /// case-only change.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColNotPresent)
            {
                CTKey comp = new CTKey(COL_EXPORTDOCS, COL_EXPORTOPES);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_EXPORTDOCS, COL_EXPORTOPES };
            }

            #endregion
        }
        /// <summary>
        /// Lists exported documents by name and language, with a reference flag holding
        /// REFERENCE_VALUE_SUPPLIED or REFERENCE_VALUE_REFERENCE. SelectDoc and SelectDocEx look up
        /// one document.
        /// </summary>
        public class TableExportDocumentInfo : DataTableEx
        {
            public const string NAME = "ExportDocumentInfo";
            public const string COL_NAME = "docname";
            public const string COL_LANGUAGE = "langid";
            public const string COL_REFERENCE = "reference";            
            public const string REFERENCE_VALUE_SUPPLIED = "S";   //S (default) Document supplied in the export
            public const string REFERENCE_VALUE_REFERENCE = "R";  //R Indicates that the exported document is only a reference

            public TableExportDocumentInfo(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_NAME, System.Type.GetType("System.String"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_REFERENCE, System.Type.GetType("System.String"));
            }

            /// <summary>
            /// pUsage is written to the reference column as given; nothing limits it to "S" or "R".
            /// </summary>
            public void AddRow(string pName, string pLanguage, string pUsage)
            {
                System.Data.DataRow r = this.NewRow();
                r[COL_NAME] = pName;
                r[COL_LANGUAGE] = pLanguage;
                r[COL_REFERENCE] = pUsage;
                this.Rows.Add(r);
            }

            /// <summary>
            /// Result of SelectDocEx: the raw reference text and whether it equals
            /// REFERENCE_VALUE_REFERENCE.
            /// </summary>
            public class DocFlag
            {
                public string Reference;
                public bool IsAReference;
            }

            /// <summary>
            /// Finds the row for a name and language pair. One match returns it, none returns null,
            /// and more than one throws, so each pair must be unique. Quotes in pName are doubled
            /// first, so "l'anno" is looked up as 'l''anno', while pLanguage goes in as given.
            /// pName must be non-null.
            /// </summary>
            public System.Data.DataRow SelectDoc(string pName, string pLanguage)
            {
                string _doname = pName;
                //' => '' if present in string...
                if (_doname.Contains("'"))
                    _doname = _doname.Replace("'", "''");
                System.Data.DataRow[] r = this.Select(COL_NAME + "='" + _doname + "' AND " + COL_LANGUAGE + "='" + pLanguage + "'");
                if (r.Length == 1)
                    return r[0];
                else if (r.Length == 0)
                    return null;

                throw new Exception("Too many rows found");
            }

            /// <summary>
            /// Wraps SelectDoc's row as a DocFlag, or returns null when there is none. A found
            /// row's reference column must hold a string, since it is cast directly. IsAReference
            /// is true only for "R"; "S" or any other text gives false.
            /// </summary>
            public DocFlag SelectDocEx(string pName, string pLanguage)
            {
                System.Data.DataRow r = SelectDoc(pName, pLanguage);
                if (r != null)
                {
                    DocFlag df = new DocFlag();
                    df.Reference = (string)r[COL_REFERENCE];
                    df.IsAReference = df.Reference == REFERENCE_VALUE_REFERENCE;
                    return df;
                }
                return null;
            }

            public override DataTableEx Copy()
            {
                return new TableExportDocumentInfo(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableExportDocumentInfo(_table.Clone());
            }
            #region DataTableWrapper<TableLang> Members

            /// <summary>
            /// The key is the document name alone, so a row is compared with the first row of t
            /// carrying that name, whatever its language. Language and reference then count as
            /// compared values.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_NAME);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_NAME, COL_LANGUAGE, COL_REFERENCE };
            }

            #endregion
        }
        /// <summary>
        /// Lists documents by name and language with a bool wk flag. Its lookups follow
        /// TableExportDocumentInfo's, but SelectDocEx reports the wk flag instead of a reference.
        /// </summary>
        public class TableDocument : DataTableEx
        {
            public const string NAME = "Document";
            public const string COL_NAME = "docname";
            public const string COL_LANGUAGE = "langid";
            public const string COL_WK = "wk";

            public TableDocument(System.Data.DataTable pData)
                : base(pData)
            { }
            /// <summary>
            /// Parameterless form: an empty table with the Document columns.
            /// </summary>
            public TableDocument()
                : base(0)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_NAME, System.Type.GetType("System.String"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_WK, System.Type.GetType("System.Boolean"));
            }

            /// <summary>
            /// Parameters come in the order name, wk flag, language, which differs from the column
            /// order name, language, wk.
            /// </summary>
            public void AddRow(string pName, bool pIsWk, string pLanguage)
            {
                System.Data.DataRow r = this.NewRow();
                r[COL_NAME] = pName;
                r[COL_LANGUAGE] = pLanguage;
                r[COL_WK] = pIsWk;
                this.Rows.Add(r);
            }

            public class DocFlag
            {
                public bool IsWk;
            }

            /// <summary>
            /// Same lookup rules as TableExportDocumentInfo.SelectDoc: a unique match, null for
            /// none, and an exception for duplicates.
            /// </summary>
            public System.Data.DataRow SelectDoc(string pName, string pLanguage)
            {
                string _doname = pName;
                //' => '' if present in string...
                if (_doname.Contains("'"))
                    _doname = _doname.Replace("'", "''");
                System.Data.DataRow[] r = this.Select(COL_NAME + "='" + _doname + "' AND " + COL_LANGUAGE + "='" + pLanguage + "'");
                if (r.Length == 1)
                    return r[0];
                else if (r.Length == 0)
                    return null;

                throw new Exception("Too many rows found");
            }

            /// <summary>
            /// A found row's wk column must hold a bool, since it is unboxed directly; DBNull there
            /// raises InvalidCastException.
            /// </summary>
            public DocFlag SelectDocEx(string pName, string pLanguage)
            {
                System.Data.DataRow r = SelectDoc(pName, pLanguage);
                if (r != null)
                {
                    DocFlag df = new DocFlag();
                    df.IsWk = (bool)r[COL_WK];
                    return df;
                }
                return null;
            }

            public override DataTableEx Copy()
            {
                return new TableDocument(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableDocument(_table.Clone());
            }
            #region DataTableWrapper<TableLang> Members

            /// <summary>
            /// Keyed by name only, with language and wk compared as values.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_NAME);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_NAME, COL_LANGUAGE, COL_WK};
            }

            #endregion
        }
        /// <summary>
        /// Describes an export set in one table: product, country, version, description, date,
        /// format number, default language and studio flag.
        /// </summary>
        public class TableInfo : DataTableEx
        {
            public const int CURRENT_FORMAT = 2;


            public const string NAME = "Info";
            public const string COL_COUNTRY = "Country";
            public const string COL_PRODUCT = "Product";
            public const string COL_VERSION = "Version";
            public const string COL_DESC = "Desc";
            public const string COL_DATE = "Date";
            public const string COL_FORMAT = "Format";
            public const string COL_DEFAULTLANG = "DefaultLang";
            public const string COL_STUDIO = "studio";

            public TableInfo()
                : base(0)
            { }

            /// <summary>
            /// Takes the table named "Info" from the DataSet; the literal equals NAME.
            /// </summary>
            public TableInfo(DataSet pDataSet)
                : base(pDataSet, "Info")
            { }

            public TableInfo(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }


            /// <summary>
            /// Calls InitializeBase again, which only sets the same name a second time. The date
            /// column uses Unspecified DateTimeMode so serializing does not shift it by time zone.
            /// </summary>
            protected override void Initialize()
            {
                InitializeBase();
                Columns.Add(COL_PRODUCT, System.Type.GetType("System.String"));
                Columns.Add(COL_COUNTRY, System.Type.GetType("System.String"));
                Columns.Add(COL_VERSION, System.Type.GetType("System.String"));
                Columns.Add(COL_DESC, System.Type.GetType("System.String"));
                Columns.Add(COL_DATE, System.Type.GetType("System.DateTime"));
                Columns.Add(COL_FORMAT, System.Type.GetType("System.Int32"));
                Columns.Add(COL_DEFAULTLANG, System.Type.GetType("System.String"));
                Columns[COL_DATE].DateTimeMode = DataSetDateTime.Unspecified;
                Columns.Add(COL_STUDIO, System.Type.GetType("System.Boolean"));
            }

            public override DataTableEx Copy()
            {
                return new TableInfo(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableInfo(_table.Clone());
            }
            #region DataTableWrapper<TableInfo> Members

            /// <summary>
            /// Rows are paired by position rather than looked up, and Version only labels a
            /// difference. A set with a single Info row therefore compares that row with the other
            /// set's first row.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_VERSION);
                return CompareTableRowComparedByPosition(t, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            /// <summary>
            /// The studio column is left out, so a change in it is not reported unless CompareTable
            /// is given an explicit column list that names it.
            /// </summary>
            protected override string[] CompareColsGet()
            {
                return new string[] { COL_PRODUCT, COL_COUNTRY, COL_VERSION, COL_DESC, COL_DATE, COL_FORMAT, COL_DEFAULTLANG };
            }

            #endregion
        }
        /// <summary>
        /// Lists language ids in one string column, which is both the key and the only compared
        /// column.
        /// </summary>
        [Serializable()]
        public class TableLang : DataTableEx
        {
            public const string NAME = "Languages";
            public const string COL_ID = "langid";

            public TableLang(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableLang(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableLang(_table.Clone());
            }
            #region DataTableWrapper<TableLang> Members

            /// <summary>
            /// Two language lists differ only through OnlyIn1 and OnlyIn2, apart from case-only
            /// differences that the other table's Select may accept.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID };
            }

            #endregion
        }
        /// <summary>
        /// Language table with a folder and a description, keyed by id.
        /// </summary>
        [Serializable()]
        public class TableLang4Check : DataTableEx
        {
            public const string NAME = "Languages4Check";
            public const string COL_ID = "id";
            public const string COL_FOLDER = "dir";
            public const string COL_DESC = "desc";

            public TableLang4Check(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.String"));
                Columns.Add(COL_FOLDER, System.Type.GetType("System.String"));
                Columns.Add(COL_DESC, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableLang4Check(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableLang4Check(_table.Clone());
            }
            #region DataTableWrapper<TableLang4Check> Members

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID);
                // The reverse lookup uses the same key condition as the forward one.
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);

            }

            /// <summary>
            /// id is compared as well as used as the key, so Different reports folder or
            /// description changes.
            /// </summary>
            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_FOLDER, COL_DESC };
            }

            #endregion
        }
        /// <summary>
        /// Collects error codes per template, activity and optional task. AddActivity and AddTask
        /// read ids from a source row, and AddEntity writes one row.
        /// </summary>
        public class TableErrors : DataTableEx
        {
            public const int CURRENT_FORMAT = 2;
            public const string NAME = "Errors";
            public const string COL_TEMPLATEID = "id";
            public const string COL_ACTIVITYID = "idAttivita";
            public const string COL_TASKID = "idlavoro";
            public const string COL_ERRCODE = "ErrCode";

            public TableErrors()
                : base(0)
            { }

            public TableErrors(DataSet pDataSet)
                : base(pDataSet, "Errors")
            { }

            public TableErrors(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                InitializeBase();
                Columns.Add(COL_TEMPLATEID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_ACTIVITYID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_TASKID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_ERRCODE, System.Type.GetType("System.Int32"));
            }

            public override DataTableEx Copy()
            {
                return new TableErrors(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableErrors(_table.Clone());
            }

            #region DataTableWrapper<TableInfo> Members

            /// <summary>
            /// Rows are paired by position and labelled "template$activity$task", and only ErrCode
            /// is compared. Two error lists must therefore list the same entities in the same order
            /// for their codes to be compared pairwise.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMPLATEID, COL_ACTIVITYID, COL_TASKID);
                return CompareTableRowComparedByPosition(t, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ERRCODE };
            }

            /// <summary>
            /// Reads "idmodellopratica" (TableAttivita.COL_MODELLOID) and "idAttivita", the same
            /// name as TableAttivita.COL_ID, so r fits a TableAttivita row. No task is recorded, so
            /// idlavoro stays DBNull. Both ids must be non-null ints.
            /// </summary>
            public void AddActivity(System.Data.DataRow r, int errCode)
            {
                AddEntity(
                    (int)r[TableAttivita.COL_MODELLOID],
                    (int)r[COL_ACTIVITYID],
                    null,
                    errCode);
            }

            /// <summary>
            /// Reads idmodellopratica, idattivita (TableLavoro.COL_IDATTIVITA) and idlavoro, the
            /// names TableLavoro gives its template, activity and task id columns.
            /// </summary>
            public void AddTask(System.Data.DataRow r, int errCode)
            {
                AddEntity(
                    (int)r[TableAttivita.COL_MODELLOID],
                    (int)r[TableLavoro.COL_IDATTIVITA],
                    (int)r[COL_TASKID],
                    errCode);
            }
            /// <summary>
            /// Writes directly to _table; a null taskId leaves the task column DBNull.
            /// </summary>
            public void AddEntity(int templateId, int activityId, int? taskId, int errCode)
            {
                System.Data.DataRow r = _table.NewRow();
                r[COL_TEMPLATEID] = templateId;
                r[COL_ACTIVITYID] = activityId;
                if (taskId != null) r[COL_TASKID] = taskId;
                r[COL_ERRCODE] = errCode;
                _table.Rows.Add(r);
            }

            #endregion
        }
        /// <summary>
        /// Records deleted activities and tasks with the version string they belong to. AddActivity
        /// and AddTask read the same row columns as those of TableErrors.
        /// </summary>
        public class TableDeletedEntities : DataTableEx
        {
            public const int CURRENT_FORMAT = 2;
            public const string NAME = "DeletedEntities";
            public const string COL_VERSION = "Version";
            public const string COL_TEMPLATEID = "id";
            public const string COL_ACTIVITYID = "idAttivita";
            public const string COL_TASKID = "idlavoro";

            public TableDeletedEntities()
                : base(0)
            { }

            public TableDeletedEntities(DataSet pDataSet)
                : base(pDataSet, "DeletedEntities")
            { }

            public TableDeletedEntities(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                InitializeBase();
                Columns.Add(COL_VERSION, System.Type.GetType("System.String"));
                Columns.Add(COL_TEMPLATEID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_ACTIVITYID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_TASKID, System.Type.GetType("System.Int32"));
            }

            public override DataTableEx Copy()
            {
                return new TableDeletedEntities(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableDeletedEntities(_table.Clone());
            }
            #region DataTableWrapper<TableInfo> Members

            /// <summary>
            /// Rows are paired by position and labelled by their version string alone.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_VERSION);
                return CompareTableRowComparedByPosition(t, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            /// <summary>
            /// Only the three id columns are compared; the version string is not.
            /// </summary>
            protected override string[] CompareColsGet()
            {
                return new string[] { COL_TEMPLATEID, COL_ACTIVITYID, COL_TASKID };
            }

            public void AddActivity(string version, System.Data.DataRow r)
            {
                AddEntity(version,
                    (int)r[TableAttivita.COL_MODELLOID],
                    (int)r[COL_ACTIVITYID],
                    null);
            }

            public void AddTask(string version, System.Data.DataRow r)
            {
                AddEntity(version,
                    (int)r[TableAttivita.COL_MODELLOID],
                    (int)r[TableLavoro.COL_IDATTIVITA],
                    (int)r[COL_TASKID]);
            }
            /// <summary>
            /// A null taskId, as AddActivity passes, leaves idlavoro DBNull.
            /// </summary>
            public void AddEntity(string version, int templateId, int activityId, int? taskId)
            {
                System.Data.DataRow r = _table.NewRow();
                r[COL_VERSION] = version;
                r[COL_TEMPLATEID] = templateId;
                r[COL_ACTIVITYID] = activityId;
                if (taskId != null) r[COL_TASKID] = taskId;
                _table.Rows.Add(r);
            }

            #endregion
        }
        /// <summary>
        /// Converts between UsageEnum and its stored text: reference is "R" and insupd is "IU".
        /// </summary>
        public static class ClassifDefinitions
        {
            /// <summary>
            /// USAGE_NO is not produced by EnumToDB, and DBToEnum reads it back as undefined.
            /// </summary>
            public const string USAGE_REFERENCE = "R";
            public const string USAGE_INSUPD = "IU";
            public const string USAGE_NO = "N";


            public enum UsageEnum
            {
                undefined,
                reference,
                insupd
            }

            /// <summary>
            /// undefined, or any value outside the two cases, becomes DBNull, so a round trip
            /// through DBToEnum returns undefined.
            /// </summary>
            public static object EnumToDB(UsageEnum pUsage)
            {
                object r = DBNull.Value;
                switch (pUsage)
                {
                    case UsageEnum.reference:
                        r = USAGE_REFERENCE;
                        break;
                    case UsageEnum.insupd:
                        r = USAGE_INSUPD;
                        break;
                }
                return r;
            }

            /// <summary>
            /// Anything other than exactly "R" or "IU" yields undefined, including null, DBNull,
            /// "N", lower-case "r" and a non-string.
            /// </summary>
            public static UsageEnum DBToEnum(object pUsage)
            {
                UsageEnum r = UsageEnum.undefined;
                if (pUsage != null && pUsage != DBNull.Value && (pUsage is string))
                {
                    switch ((string)pUsage)
                    {
                        case USAGE_REFERENCE:
                            r = UsageEnum.reference;
                            break;
                        case USAGE_INSUPD:
                            r = UsageEnum.insupd;
                            break;
                    }
                }
                return r;
            }
        }
        /// <summary>
        /// Holds themes with a string id, description, Int32 sequence and wk flag, keyed by id.
        /// AddRow takes typed values and AddRowFromDb raw database values, both through the
        /// AddValue helpers.
        /// </summary>
        public class TableClassifTemi : DataTableEx
        {
            public const string NAME = "classtemi";
            public const string COL_ID = "temaid";
            public const string COL_DESC = "temadesc";
            public const string COL_SEQ = "sequenza";
            public const string COL_WK = "wk";

            public TableClassifTemi(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.String"));
                Columns.Add(COL_DESC, System.Type.GetType("System.String"));
                Columns.Add(COL_SEQ, System.Type.GetType("System.Int32"));
                Columns.Add(COL_WK, System.Type.GetType("System.Boolean"));
            }

            public DataRow[] SelectById(string pId)
            {
                return SelectById(this.Table, pId);
            }

            /// <summary>
            /// Filters on temaid equal to pId as a quoted literal; the instance overload runs the
            /// same filter on its own Table.
            /// </summary>
            public static DataRow[] SelectById(System.Data.DataTable pTableClassifTemi, string pId)
            {
                return pTableClassifTemi.Select(COL_ID + "='" + pId + "'");
            }

            /// <summary>
            /// pSequenza may be null or hold no value; either way the sequence is stored as DBNull.
            /// </summary>
            public void AddRow(bool pWk, string pId, string pDescription, NullableInt pSequenza)
            {
                DataRow r = this.NewRow();

                AddValueBool(r, COL_WK, pWk);
                AddValueStr(r, COL_DESC, pDescription);
                AddValueNInt(r, COL_SEQ, pSequenza);
                AddValueStr(r, COL_ID, pId);

                this.Rows.Add(r);
            }
            /// <summary>
            /// A non-bool wk becomes DBNull and a non-string id or description raises
            /// InvalidCastException. pSequenza must be DBNull, null or a boxed int.
            /// </summary>
            public void AddRowFromDb(object pWk, object pId, object pDescription, object pSequenza)
            {
                DataRow r = this.NewRow();

                AddValueObjBool(r, COL_WK, pWk);
                AddValueObjStr(r, COL_DESC, pDescription);
                AddValueObjNInt(r, COL_SEQ, pSequenza);
                AddValueObjStr(r, COL_ID, pId);

                this.Rows.Add(r);
            }
            public override DataTableEx Copy()
            {
                return new TableClassifTemi(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableClassifTemi(_table.Clone());
            }
            #region DataTableWrapper<TableClassifTm> Members

            /// <summary>
            /// Keyed by id; wk, description and sequence are compared as values.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_WK, COL_DESC, COL_SEQ };
            }

            #endregion
        }
        /// <summary>
        /// One row per theme and language, holding the translated description.
        /// </summary>
        public class TableClassifTemiDesc : DataTableEx
        {
            public const string NAME = "classtemidesc";
            public const string COL_ID = "temaid";
            public const string COL_DESC = "temadesc";
            public const string COL_LANGUAGE = "langid";

            public TableClassifTemiDesc(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.String"));
                Columns.Add(COL_DESC, System.Type.GetType("System.String"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
            }

            /// <summary>
            /// Collects language id to description for one theme; each matched row's language and
            /// description must be strings. How List4Language handles a repeated language is up to
            /// that type.
            /// </summary>
            public static List4Language GetDesc(System.Data.DataTable pDtClassifTemiDesc, string pIdTema)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtClassifTemiDesc.Select(COL_ID + "='" + pIdTema + "'");

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESC]);
                }

                return v;
            }

            /// <summary>
            /// Instance form, writing into this wrapper's own Table.
            /// </summary>
            public void AddRows(VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, string pThemeId, string pValueList)
            {
                AddRows(this.Table, pLanguageInfo, pThemeId, pValueList);
            }
            /// <summary>
            /// Adds nothing unless both the theme id and the value list are strings, so a DBNull
            /// list silently produces no rows.
            /// </summary>
            public static void AddRowsFromDb(System.Data.DataTable pDtThemeDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, object pThemeId, object pValueList)
            {
                if (pThemeId != DBNull.Value && (pThemeId is string) && pValueList != DBNull.Value && (pValueList is string))
                    AddRows(pDtThemeDesc, pLanguageInfo, (string)pThemeId, (string)pValueList);
            }
            /// <summary>
            /// FromValueListToDictionary turns the value list into language id to text, and one row
            /// is added per entry, so an empty dictionary adds no rows.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtThemeDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, string pThemeId, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);
                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtThemeDesc.NewRow();
                    r[COL_ID] = pThemeId;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_DESC] = v[languageId];
                    pDtThemeDesc.Rows.Add(r);
                }
            }
            public override DataTableEx Copy()
            {
                return new TableClassifTemiDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableClassifTemiDesc(_table.Clone());
            }
            #region DataTableWrapper<TableClassifTemiDesc> Members

            /// <summary>
            /// The key is the theme id without the language, so each row is compared with the first
            /// row of t for that theme, whatever its language.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_LANGUAGE, COL_DESC };
            }

            #endregion
        }
        /// <summary>
        /// Subjects, each with an id, a description, the owning theme id in argomentotemaid, a
        /// sequence and a wk flag.
        /// </summary>
        public class TableClassifArgomenti : DataTableEx
        {
            public const string NAME = "classargomenti";
            public const string COL_ID = "argomentoid";
            public const string COL_DESC = "argomentodesc";
            public const string COL_TEMAID = "argomentotemaid";
            public const string COL_SEQ = "sequenza";
            public const string COL_WK = "wk";

            public TableClassifArgomenti(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.String"));
                Columns.Add(COL_DESC, System.Type.GetType("System.String"));
                Columns.Add(COL_TEMAID, System.Type.GetType("System.String"));
                Columns.Add(COL_SEQ, System.Type.GetType("System.Int32"));
                Columns.Add(COL_WK, System.Type.GetType("System.Boolean"));
            }

            public DataRow[] SelectById(string pId)
            {
                return SelectById(this.Table, pId);
            }

            /// <summary>
            /// Filters on argomentoid alone, so it returns the subject's rows under every theme.
            /// </summary>
            public static DataRow[] SelectById(System.Data.DataTable pTableClassifArgomenti, string pId)
            {
                return pTableClassifArgomenti.Select(COL_ID + "='" + pId + "'");
            }

            /// <summary>
            /// The theme id is the second parameter but is written last, into argomentotemaid.
            /// </summary>
            public void AddRow(bool pWk, string pThemeId, string pId, string pDescription, NullableInt pSequenza)
            {
                DataRow r = this.NewRow();

                AddValueBool(r, COL_WK, pWk);
                AddValueStr(r, COL_DESC, pDescription);
                AddValueNInt(r, COL_SEQ, pSequenza);
                AddValueStr(r, COL_ID, pId);
                AddValueStr(r, COL_TEMAID, pThemeId);

                this.Rows.Add(r);
            }
            /// <summary>
            /// Same conversions as TableClassifTemi.AddRowFromDb, plus the theme id, which must be
            /// a string or DBNull.
            /// </summary>
            public void AddRowFromDb(object pWk, object pThemeId, object pId, object pDescription, object pSequenza)
            {
                DataRow r = this.NewRow();

                AddValueObjBool(r, COL_WK, pWk);
                AddValueObjStr(r, COL_DESC, pDescription);
                AddValueObjNInt(r, COL_SEQ, pSequenza);
                AddValueObjStr(r, COL_ID, pId);
                AddValueObjStr(r, COL_TEMAID, pThemeId);

                this.Rows.Add(r);
            }

            public override DataTableEx Copy()
            {
                return new TableClassifArgomenti(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableClassifArgomenti(_table.Clone());
            }
            #region DataTableWrapper<TableClassifArgomenti> Members

            /// <summary>
            /// Key (theme, id): the same subject id under two themes counts as two separate rows.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMAID, COL_ID);

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_TEMAID, COL_ID, COL_WK, COL_SEQ, COL_DESC };
            }

            #endregion
        }
        /// <summary>
        /// Per-language subject descriptions, filled and read like TableClassifTemiDesc.
        /// </summary>
        public class TableClassifArgomentiDesc : DataTableEx
        {
            public const string NAME = "classargomentidesc";
            public const string COL_ID = "argomentoid";
            public const string COL_DESC = "argomentodesc";
            public const string COL_LANGUAGE = "langid";

            public TableClassifArgomentiDesc(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.String"));
                Columns.Add(COL_DESC, System.Type.GetType("System.String"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableClassifArgomentiDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableClassifArgomentiDesc(_table.Clone());
            }
            /// <summary>
            /// Language id to description for one subject; matched rows must hold strings in both
            /// columns.
            /// </summary>
            public static List4Language GetDesc(System.Data.DataTable pDtClassifArgomentiDesc, string pIdArgomento)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtClassifArgomentiDesc.Select(COL_ID + "='" + pIdArgomento + "'");

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESC]);
                }

                return v;
            }

            public void AddRows(VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, string pSubjId, string pValueList)
            {
                AddRows(Table, pLanguageInfo, pSubjId, pValueList);
            }
            /// <summary>
            /// One row per entry that FromValueListToDictionary returns for the value list, all for
            /// pSubjId.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtSubjDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, string pSubjId, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);
                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtSubjDesc.NewRow();
                    r[COL_ID] = pSubjId;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_DESC] = v[languageId];
                    pDtSubjDesc.Rows.Add(r);
                }
            }
            /// <summary>
            /// Adds rows only when both the subject id and the value list are strings.
            /// </summary>
            public static void AddRowsFromDb(System.Data.DataTable pDtSubjDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, object pSubjId, object pValueList)
            {
                if (pSubjId != DBNull.Value && (pSubjId is string) && pValueList != DBNull.Value && (pValueList is string))
                    AddRows(pDtSubjDesc, pLanguageInfo, (string)pSubjId, (string)pValueList);
            }

            #region DataTableWrapper<TableClassifArgomentiDesc> Members

            /// <summary>
            /// Keyed by subject id alone, so language rows are matched to the first row of t for
            /// that subject.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID);

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_LANGUAGE, COL_DESC };
            }
            #endregion
        }
        /// <summary>
        /// Templates with an int id, studio id, name and many attributes. FilterByName and
        /// GetIdByName select by name. The id list from GetIdByName fits the FilterById methods of
        /// the desc, version-desc and note tables, and two TableModello sets feed CreateMapTable.
        /// </summary>
        public class TableModello : DataTableEx
        {
            public const string NAME = "Modelli";
            public const string COL_ID = "id";
            public const string COL_IDSTUDIO = "idstudio";
            public const string COL_NOME = "nome";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_ADEMPIMENTO = "idadempimento";
            public const string COL_UIF = "uif";
            public const string COL_FROMSCRATCH = "fromscratch";
            public const string COL_FROMSCRATCH_OPERATOR = "fromscratchoperator";
            public const string COL_FROMSCRATCH_VERSION = "fromscratchversion";
            public const string COL_VERSION = "version";
            public const string COL_FORCEUPDATE = "forceupdate";
            public const string COL_LANGUAGE = "langid";
            public const string COL_BOOKMARK = "bookmark";
            public const string COL_DATABANK = "databank";
            public const string COL_IDENTKEY = "identkey";
            public const string COL_CREATEASNEWVERSION = "createnewversion";
            public const string COL_CREATEASNEWSTARTDATE = "createnewversionstartdate";
            public const string COL_CREATEASNEWENDDATE = "createnewversionenddate";

            /// <summary>
            /// Parameterless form: an empty table with the Modelli columns.
            /// </summary>
            public TableModello()
                : base(0)
            { }
            public TableModello(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableModello(DataSet pDataSet) 
                : base(pDataSet, "Modelli")
            { }


            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDSTUDIO, System.Type.GetType("System.String"));
                Columns.Add(COL_NOME, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
                Columns.Add(COL_ADEMPIMENTO, System.Type.GetType("System.String"));
                Columns.Add(COL_FROMSCRATCH, System.Type.GetType("System.Boolean"));
                Columns.Add(COL_FROMSCRATCH_OPERATOR, System.Type.GetType("System.String"));
                Columns.Add(COL_FROMSCRATCH_VERSION, System.Type.GetType("System.String"));
                Columns.Add(COL_VERSION,System.Type.GetType("System.String"));
                Columns.Add(COL_FORCEUPDATE, System.Type.GetType("System.Boolean"));
                Columns.Add(COL_BOOKMARK, System.Type.GetType("System.String"));
                Columns.Add(COL_DATABANK, System.Type.GetType("System.String"));
                Columns.Add(COL_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_UIF, System.Type.GetType("System.String"));
                Columns.Add(COL_CREATEASNEWVERSION, System.Type.GetType("System.Boolean"));
                Columns.Add(COL_CREATEASNEWSTARTDATE, System.Type.GetType("System.DateTime"));
                Columns.Add(COL_CREATEASNEWENDDATE, System.Type.GetType("System.DateTime"));
            }
            public override DataTableEx Copy()
            {
                return new TableModello(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableModello(_table.Clone());
            }

            /// <summary>
            /// A non-empty name yields a new table with the Modelli columns, holding the rows of
            /// that name imported one by one. A null or empty name yields a full copy, so the
            /// result is never null.
            /// </summary>
            public TableModello FilterByName(string pName)
            {
                TableModello r = null;
                if (!string.IsNullOrEmpty(pName))
                {
                    r = new TableModello((System.Data.DataTable)null);
                    DataRow[] rr = this.Select(COL_NOME + "='" + DataTableEx.SafeString(pName) + "'");
                    foreach (DataRow dr in rr)
                    {
                        r.ImportRow(dr);
                    }
                }
                else
                {
                    r = (TableModello)this.Copy();
                }
                return r;
            }

            /// <summary>
            /// Returns the ids as boxed ints in an ArrayList: those of rows with that name, or
            /// every id when the name is null or empty. Ids must be non-null. Rows (7, "A"), (9,
            /// "B") and (12, "A") with name "A" give [7, 12].
            /// </summary>
            public System.Collections.ArrayList GetIdByName(string pName)
            {
                System.Collections.ArrayList id = new System.Collections.ArrayList();
                if (!string.IsNullOrEmpty(pName))
                {
                    DataRow[] rr = this.Select(COL_NOME + "='" + DataTableEx.SafeString(pName) + "'");
                    foreach (DataRow dr in rr)
                    {
                        id.Add((int)dr[COL_ID]);
                    }
                }
                else
                {
                    foreach (DataRow dr in Rows)
                    {
                        id.Add((int)dr[COL_ID]);
                    }
                }
                return id;
            }

            #region DataTableWrapper<TableModello> Members

            /// <summary>
            /// Keyed by (name, studio id) rather than by id, so the same template can match across
            /// sets with different ids. The id is a compared value and then shows in Different.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_NOME, COL_IDSTUDIO);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] {COL_ID, COL_IDSTUDIO, COL_NOME, COL_DESCRIZIONE, COL_ADEMPIMENTO, COL_FROMSCRATCH, COL_FROMSCRATCH_OPERATOR, COL_FROMSCRATCH_VERSION, COL_VERSION, COL_FORCEUPDATE, COL_BOOKMARK, COL_DATABANK, COL_IDENTKEY, COL_UIF, COL_CREATEASNEWVERSION, COL_CREATEASNEWSTARTDATE, COL_CREATEASNEWENDDATE };
            }

            #endregion
        }
        /// <summary>
        /// Per-language template descriptions keyed by template id.
        /// </summary>
        public class TableModelloDesc : DataTableEx
        {
            public const string NAME = "Modellidesc";
            public const string COL_ID = "id";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_LANGUAGE = "langid";

            public TableModelloDesc()
                : base(0)
            { }
            public TableModelloDesc(DataSet pDataSet) 
                : base(pDataSet, "Modellidesc")
            { }
            public TableModelloDesc(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableModelloDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableModelloDesc(_table.Clone());
            }

            /// <summary>
            /// Adds one row per language entry that FromValueListToDictionary returns, all for
            /// pIdModello.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtModelloDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, int pIdModello, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);

                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtModelloDesc.NewRow();
                    r[COL_ID] = pIdModello;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_DESCRIZIONE] = v[languageId];
                    pDtModelloDesc.Rows.Add(r);
                }
            }
            /// <summary>
            /// Reads every description row of one template as language id to text.
            /// </summary>
            public static List4Language GetDesc(System.Data.DataTable pDtModelloDesc, int pIdModello)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtModelloDesc.Select(COL_ID + "=" + pIdModello);

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESCRIZIONE]);
                }

                return v;
            }

            /// <summary>
            /// Builds a subset for the ids in pIdList, such as those from TableModello.GetIdByName;
            /// each element must be a boxed Int32, as the foreach converts it. An empty list gives
            /// an empty table, while a null list gives a full copy.
            /// </summary>
            public TableModelloDesc FilterById(System.Collections.ArrayList pIdList)
            {
                TableModelloDesc r = null;
                if (pIdList != null)
                {
                    r = new TableModelloDesc((System.Data.DataTable)null);
                    foreach (Int32 id in pIdList)
                    {
                        DataRow[] rr = this.Select(COL_ID + "=" + id);
                        foreach (DataRow dr in rr)
                        {
                            r.ImportRow(dr);
                        }
                    }
                }
                else
                {
                    r = (TableModelloDesc)this.Copy();
                }
                return r;
            }

            #region DataTableWrapper<TableModello> Members

            /// <summary>
            /// The reverse lookup uses the same id and language key as the forward one.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                // Only the description is compared, since id and language already matched through
                // the key.
                CTKey comp = new CTKey(COL_ID, COL_LANGUAGE);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_DESCRIZIONE };
            }

            #endregion

            /// <summary>
            /// Compares descriptions whose template ids differ between the two sets, translating
            /// ids through the template names found in dtMapThis and dtMapT. Rows of this table
            /// whose template has no same-named counterpart are counted as only in this table.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                // Map rows pair this set's template ids with the other set's by name. The key
                // columns are the id alone, so language is not part of the match and each row
                // meets the first row of t for the mapped id.
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_ID);

                CTKeyMap comp =
                    new CTKeyMap(tmpTab, new List<string>() { COL_ID }, new List<string>() { COL_ID });

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

        }
        /// <summary>
        /// Per-language template version descriptions, built, read and compared like
        /// TableModelloDesc.
        /// </summary>
        public class TableModelloVerDesc : DataTableEx
        {
            public const string NAME = "ModelliVerDesc";
            public const string COL_ID = "id";
            public const string COL_VERDESC = "verdesc";
            public const string COL_LANGUAGE = "langid";

            public TableModelloVerDesc()
                : base(0)
            { }
            public TableModelloVerDesc(DataSet pDataSet)
                : base(pDataSet, "ModelliVerDesc")
            { }
            public TableModelloVerDesc(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_VERDESC, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableModelloVerDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableModelloVerDesc(_table.Clone());
            }

            /// <summary>
            /// One row per language entry from the value list, all for pIdModello, with the text in
            /// verdesc.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtModelloDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, int pIdModello, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);
                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtModelloDesc.NewRow();
                    r[COL_ID] = pIdModello;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_VERDESC] = v[languageId];
                    pDtModelloDesc.Rows.Add(r);
                }
            }
            /// <summary>
            /// Language id to version description for one template id.
            /// </summary>
            public static List4Language GetVerDesc(System.Data.DataTable pDtModelloDesc, int pIdModello)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtModelloDesc.Select(COL_ID + "=" + pIdModello);

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_VERDESC]);
                }

                return v;
            }

            /// <summary>
            /// Same subset rules as TableModelloDesc.FilterById: a null list copies everything and
            /// an empty list gives no rows.
            /// </summary>
            public TableModelloVerDesc FilterById(System.Collections.ArrayList pIdList)
            {
                TableModelloVerDesc r = null;
                if (pIdList != null)
                {
                    r = new TableModelloVerDesc((System.Data.DataTable)null);
                    foreach (Int32 id in pIdList)
                    {
                        DataRow[] rr = this.Select(COL_ID + "=" + id);
                        foreach (DataRow dr in rr)
                        {
                            r.ImportRow(dr);
                        }
                    }
                }
                else
                {
                    r = (TableModelloVerDesc)this.Copy();
                }
                return r;
            }

            #region DataTableWrapper<TableModello> Members

            /// <summary>
            /// Key (id, language); only verdesc is compared.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID, COL_LANGUAGE);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_VERDESC };
            }

            #endregion
            /// <summary>
            /// Maps template ids by name as TableModelloDesc does, with the id alone as key column.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_ID);

                CTKeyMap comp =
                    new CTKeyMap(tmpTab, new List<string>() { COL_ID }, new List<string>() { COL_ID });

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }
        }
        /// <summary>
        /// Per-language template notes keyed by template id.
        /// </summary>
        public class TableModelloNote : DataTableEx
        {
            public const string NAME = "Modellinote";
            public const string COL_ID = "id";
            public const string COL_NOTE = "Note";
            public const string COL_LANGUAGE = "langid";

            public TableModelloNote()
                : base(0)
            { }
            public TableModelloNote(DataSet pDataSet)
                : base(pDataSet, "Modellinote")
            { }
            public TableModelloNote(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_NOTE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableModelloNote(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableModelloNote(_table.Clone());
            }

            /// <summary>
            /// One row per language entry from the value list, with the text in the Note column.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtModelloNoteDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, int pIdModello, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);

                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtModelloNoteDesc.NewRow();
                    r[COL_ID] = pIdModello;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_NOTE] = v[languageId];
                    pDtModelloNoteDesc.Rows.Add(r);
                }
            }
            /// <summary>
            /// Language id to note text for one template id.
            /// </summary>
            public static List4Language GetNote(System.Data.DataTable pDtModelloDesc, int pIdModello)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtModelloDesc.Select(COL_ID + "=" + pIdModello);

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_NOTE]);
                }

                return v;
            }

            /// <summary>
            /// Same subset rules as the other FilterById methods: a null list copies everything.
            /// </summary>
            public TableModelloNote FilterById(System.Collections.ArrayList pIdList)
            {
                TableModelloNote r = null;
                if (pIdList != null)
                {
                    r = new TableModelloNote((System.Data.DataTable)null);
                    foreach (Int32 id in pIdList)
                    {
                        DataRow[] rr = this.Select(COL_ID + "=" + id);
                        foreach (DataRow dr in rr)
                        {
                            r.ImportRow(dr);
                        }
                    }
                }
                else
                {
                    r = (TableModelloNote)this.Copy();
                }
                return r;
            }

            #region DataTableWrapper<TableModello> Members

            /// <summary>
            /// Key (id, language); id, language and note are all compared, so only the note can
            /// differ once a pair has matched.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID, COL_LANGUAGE);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_LANGUAGE, COL_NOTE };
            }

            #endregion
        }
        /// <summary>
        /// Per-template version ident key and behaviour text, keyed by id.
        /// </summary>
        public class TableModelloVersioning : DataTableEx
        {
            public const string NAME = "ModelliVers";
            public const string COL_ID = "id";
            public const string COL_TEMPLATEVERIDENTKEY = "templateveridentkey";
            public const string COL_TEMPLATEVERBEHAVIOR = "templateverbehavior";
            public TableModelloVersioning()
                : base(0)
            { }
            public TableModelloVersioning(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableModelloVersioning(DataSet pDataSet)
                : base(pDataSet, "ModelliVers")
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_TEMPLATEVERIDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_TEMPLATEVERBEHAVIOR, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableModelloVersioning(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableModelloVersioning(_table.Clone());
            }

            /// <summary>
            /// Always returns a new table, empty when no row has that id.
            /// </summary>
            public TableModelloVersioning FilterById(int id)
            {
                TableModelloVersioning r = null;
                
                    r = new TableModelloVersioning((System.Data.DataTable)null);
                    DataRow[] rr = this.Select(COL_ID + "=" + id);
                    foreach (DataRow dr in rr)
                    {
                        r.ImportRow(dr);
                    }
                return r;
            }

            /// <summary>
            /// Returns the ids of rows whose column named TableModello.COL_NOME ("nome") equals the
            /// name, or every id for a null or empty name.
            /// </summary>
            public System.Collections.ArrayList GetIdByName(string pName)
            {
                System.Collections.ArrayList id = new System.Collections.ArrayList();
                if (!string.IsNullOrEmpty(pName))
                {
                    DataRow[] rr = this.Select(TableModello.COL_NOME + "='" + DataTableEx.SafeString(pName) + "'");
                    foreach (DataRow dr in rr)
                    {
                        id.Add((int)dr[COL_ID]);
                    }
                }
                else
                {
                    foreach (DataRow dr in Rows)
                    {
                        id.Add((int)dr[COL_ID]);
                    }
                }
                return id;
            }

            /// <summary>
            /// Keyed by id; the ident key and behaviour are the values that can differ.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_TEMPLATEVERBEHAVIOR, TableModelloVersioning.COL_TEMPLATEVERIDENTKEY };
            }

        }
        /// <summary>
        /// Links a template ident key to a referenced ident key, forming chains that
        /// SelectByIndentKey follows.
        /// </summary>
        public class TableModelloVersione : DataTableEx
        {
            public const string NAME = "ModelloVersione";
            public const string COL_TEMPLATE_IDENTKEY = "template_identkey";
            public const string COL_TEMPLATE_IDENTKEYREF = "template_identkeyref";

            public TableModelloVersione()
                : base(0)
            { }
            public TableModelloVersione(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableModelloVersione(DataSet pDataSet)
                : base(pDataSet, "ModelloVersione")
            { }

            protected override void Initialize()
            {
                Columns.Add(COL_TEMPLATE_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_TEMPLATE_IDENTKEYREF, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableModelloVersione(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableModelloVersione(_table.Clone());
            }


            #region DataTableWrapper<TableModelloVersione> Members

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMPLATE_IDENTKEY);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_TEMPLATE_IDENTKEY, COL_TEMPLATE_IDENTKEYREF };
            }

            #endregion

            /// <summary>
            /// Returns the chain that starts at identkey: the key itself, then its row's reference,
            /// then that key's reference, as long as exactly one row matches. With rows A→B and
            /// B→C, "A" gives [A, B, C]; zero or several rows for a key end the chain. Matched rows
            /// must hold a string reference, and the chain must not loop back, since each step
            /// recurses.
            /// </summary>
            public System.Collections.Generic.List<string> SelectByIndentKey(string identkey)
            {
                System.Collections.Generic.List<string> r = new System.Collections.Generic.List<string>();
                r.Add(identkey);

                DataRow[] dr = this.Select(COL_TEMPLATE_IDENTKEY + " = '" + identkey + "'");
                if (dr.Length == 1)
                {
                    string identKeyRef = (string)dr[0][COL_TEMPLATE_IDENTKEYREF];
                    r.AddRange(SelectByIndentKey(identKeyRef));
                }

                return r;
            }
            /// <summary>
            /// Copies the rows for one template ident key into a new table, which is empty when
            /// none match.
            /// </summary>
            public TableModelloVersione FilterByIdentkey(string identkey)
            {
                TableModelloVersione r = null;

                r = new TableModelloVersione((System.Data.DataTable)null);
                DataRow[] rr = this.Select(COL_TEMPLATE_IDENTKEY + "='" + identkey + "'");
                foreach (DataRow dr in rr)
                {
                    r.ImportRow(dr);
                }
                return r;
            }
        }
        /// <summary>
        /// Lists ident keys of activities and tasks per template ident key; activity rows leave
        /// idlavoro DBNull.
        /// </summary>
        public class TableModelloVerZero : DataTableEx
        {
            public const string NAME = "TableModelloVerZero";
            public const string COL_TEMPLATEIDENTKEY = "tmpidentkey";
            public const string COL_IDATTIVITA = "idattivita";
            public const string COL_IDLAVORO = "idlavoro";
            public const string COL_IDENTKEY = "identkey";

            public TableModelloVerZero()
                : base(0)
            { }
            public TableModelloVerZero(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableModelloVerZero(DataSet pDataSet)
                : base(pDataSet, "TableModelloVerZero")
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_TEMPLATEIDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_IDATTIVITA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDLAVORO, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDENTKEY, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableModelloVerZero(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableModelloVerZero(_table.Clone());
            }

            #region DataTableWrapper<TableModelloVerZero> Members

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMPLATEIDENTKEY, COL_IDATTIVITA, COL_IDLAVORO, COL_IDENTKEY);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_TEMPLATEIDENTKEY, COL_IDATTIVITA, COL_IDLAVORO, COL_IDENTKEY };
            }

            #endregion

            /// <summary>
            /// Matches only activity-level rows, those whose idlavoro is null. The literals
            /// "tmpidentkey" and "idattivita" equal COL_TEMPLATEIDENTKEY and COL_IDATTIVITA.
            /// </summary>
            public DataRow[] SelectActivity(string templateIdentKey, int activityId)
            {
                return this.Select("tmpidentkey='" + templateIdentKey + "' AND idattivita="+activityId+" AND " + TableModelloVerZero.COL_IDLAVORO+ " IS NULL");
            }

            /// <summary>
            /// Matches the row of one task under a template ident key and activity id.
            /// </summary>
            public DataRow[] SelectTask(string templateIdentKey, int activityId, int taskId)
            {
                return this.Select("tmpidentkey='" + templateIdentKey + "' AND idattivita=" + activityId + " AND idlavoro=" + taskId );
            }
        }
        /// <summary>
        /// Activities keyed by template id and activity id, with the template name, description,
        /// note, sequence, a DateTime deadline and other text attributes.
        /// </summary>
        public class TableAttivita : DataTableEx
        {
            public const string NAME = "Attivita";
            public const string COL_MODELLOID = "idmodellopratica";
            public const string COL_MODELLONOME = "nomemodellopratica";
            public const string COL_ID = "idAttivita";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_NOTE = "note";
            public const string COL_SEQUENZA = "sequenza";
            public const string COL_SCADENZA = "scadenza";
            public const string COL_TESTO_AVVISO = "testoavviso";
            public const string COL_SUBPRATICA = "idmodellosubpratica";
            public const string COL_TIPO_ATTIVITA = "tipoattivita";
            public const string COL_BOOKMARK = "bookmark";
            public const string COL_DATABANK = "databank";
            public const string COL_IDENTKEY = "identkey";

            public TableAttivita() : base(0) { }
            public TableAttivita(System.Data.DataTable pData) : base(pData) { }
            public TableAttivita(DataSet pDataSet) : base(pDataSet, "Attivita") { }

            protected override void InitializeBase() { TableName = NAME; }

            protected override void Initialize()
            {
                Columns.Add(COL_MODELLOID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_MODELLONOME, System.Type.GetType("System.String"));
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
                Columns.Add(COL_NOTE, System.Type.GetType("System.String"));
                Columns.Add(COL_SEQUENZA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_SCADENZA, System.Type.GetType("System.DateTime"));
                Columns.Add(COL_TESTO_AVVISO, System.Type.GetType("System.String"));
                Columns.Add(COL_SUBPRATICA, System.Type.GetType("System.String"));
                Columns.Add(COL_TIPO_ATTIVITA, System.Type.GetType("System.String"));
                Columns.Add(COL_BOOKMARK, System.Type.GetType("System.String"));
                Columns.Add(COL_DATABANK, System.Type.GetType("System.String"));
                Columns.Add(COL_IDENTKEY, System.Type.GetType("System.String"));
            }
            public override DataTableEx Copy() { return new TableAttivita(_table.Copy()); }

            public override DataTableEx Clone() { return new TableAttivita(_table.Clone()); }

            /// <summary>
            /// Key (template id, activity id). CompareColsGet leaves out the template id and name,
            /// so in a mapped comparison differing template ids are not reported.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_MODELLOID, COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_DESCRIZIONE, COL_NOTE, COL_SEQUENZA, COL_SCADENZA, COL_TESTO_AVVISO, COL_SUBPRATICA, COL_TIPO_ATTIVITA, COL_BOOKMARK, COL_DATABANK, COL_IDENTKEY };
            }

            /// <summary>
            /// Template ids are translated through the map, while the activity id must match as it
            /// stands: the map key is the template id and the key columns are template id and
            /// activity id.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_MODELLOID);

                CTKeyMap comp = 
                    new CTKeyMap(tmpTab, new List<string>() { COL_MODELLOID }, new List<string>() { COL_MODELLOID, COL_ID });

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            /// <summary>
            /// Static, so it runs on any DataTable that has an idmodellopratica column.
            /// </summary>
            public static DataRow[] FilterByTemplateId(System.Data.DataTable t, int templateId)
            {
                return t.Select(COL_MODELLOID + "=" + templateId);
            }

            /// <summary>
            /// Filters on both template id and activity id.
            /// </summary>
            public static DataRow[] FilterByActivityId(System.Data.DataTable t, int templateId, int activityId)
            {
                return t.Select(COL_MODELLOID + "=" + templateId + " AND " + COL_ID + "=" + activityId);
            }
        }
        /// <summary>
        /// Per-language activity descriptions keyed by template, activity and language.
        /// </summary>
        public class TableAttivitaDesc : DataTableEx
        {
            public const string NAME = "Attivitadesc";
            public const string COL_MODELLOID = "idmodellopratica";
            public const string COL_ID = "idAttivita";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_LANGUAGE = "langid";

            public TableAttivitaDesc() : base(0) { }
            public TableAttivitaDesc(System.Data.DataTable pData) : base(pData) { }
            public TableAttivitaDesc(DataSet pDataSet) : base(pDataSet, "Attivitadesc") { }

            protected override void InitializeBase() { TableName = NAME; }

            protected override void Initialize()
            {
                Columns.Add(COL_MODELLOID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy() { return new TableAttivitaDesc(_table.Copy()); }

            public override DataTableEx Clone() { return new TableAttivitaDesc(_table.Clone()); }

            /// <summary>
            /// One row per language entry from the value list, all for the given template and
            /// activity.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtAttivitaDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, int pIdModello, int pIdAttivita, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);

                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtAttivitaDesc.NewRow();
                    r[COL_MODELLOID] = pIdModello;
                    r[COL_ID] = pIdAttivita;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_DESCRIZIONE] = v[languageId];
                    pDtAttivitaDesc.Rows.Add(r);
                }
            }

            /// <summary>
            /// Language id to description for one activity of one template.
            /// </summary>
            public static List4Language GetDesc(System.Data.DataTable pDtAttivitaDesc, int pIdModello, int pIdAttivita)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtAttivitaDesc.Select(COL_MODELLOID + "=" + pIdModello + " AND " + COL_ID + "=" + pIdAttivita);

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESCRIZIONE]);
                }

                return v;
            }

            /// <summary>
            /// The key includes language, so each language row is matched on its own and only the
            /// description is compared.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_MODELLOID, COL_ID, COL_LANGUAGE);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_DESCRIZIONE };
            }

            /// <summary>
            /// Includes language in the key columns, unlike TableModelloDesc's mapped comparison.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_MODELLOID);

                CTKeyMap comp = 
                    new CTKeyMap(tmpTab, new List<string>() { COL_MODELLOID }, new List<string>() {COL_MODELLOID, COL_ID, COL_LANGUAGE});

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }
        }
        /// <summary>
        /// Links a (template key, activity key) pair to the pair it refers to; NavigateTrough
        /// follows these links until it reaches a given template key.
        /// </summary>
        public class TableAttivitaVersione : DataTableEx
        {
            public const string NAME = "AttivitaVersione";
            public const string COL_TEMPLATE_IDENTKEY = "template_identkey";
            public const string COL_TEMPLATE_IDENTKEYREF = "template_identkeyref";
            public const string COL_ACTIVITY_IDENTKEY = "activity_identkey";
            public const string COL_ACTIVITY_IDENTKEYREF = "activity_identkeyref";

            public TableAttivitaVersione()
                : base(0)
            { }
            public TableAttivitaVersione(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableAttivitaVersione(DataSet pDataSet)
                : base(pDataSet, "AttivitaVersione")
            { }

            protected override void Initialize()
            {
                Columns.Add(COL_TEMPLATE_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_ACTIVITY_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_TEMPLATE_IDENTKEYREF, System.Type.GetType("System.String"));
                Columns.Add(COL_ACTIVITY_IDENTKEYREF, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableAttivitaVersione(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableAttivitaVersione(_table.Clone());
            }


            #region DataTableWrapper<TableModelloVersione> Members

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMPLATE_IDENTKEY, COL_ACTIVITY_IDENTKEY);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_TEMPLATE_IDENTKEY, COL_ACTIVITY_IDENTKEY, COL_TEMPLATE_IDENTKEYREF, COL_ACTIVITY_IDENTKEYREF };
            }

            #endregion

            /// <summary>
            /// Copies the rows whose template ident key equals templateIdentkey into a new table.
            /// </summary>
            public TableAttivitaVersione FilterByIdentkey(string templateIdentkey)
            {
                TableAttivitaVersione r = null;

                r = new TableAttivitaVersione((System.Data.DataTable)null);
                DataRow[] rr = this.Select(COL_TEMPLATE_IDENTKEY + "='" + templateIdentkey + "'");
                foreach (DataRow dr in rr)
                {
                    r.ImportRow(dr);
                }
                return r;
            }

            /// <summary>
            /// Follows references from the unique row for the starting pair. When the referenced
            /// template key equals templateIndentKeyTo it returns the referenced activity key;
            /// otherwise it recurses from the referenced pair. With (T1, a1)→(T2, a2) and (T2,
            /// a2)→(T3, a3), start (T1, a1) and target T3 recurse once and return "a3". No unique
            /// row, or a DBNull reference, gives null.
            /// </summary>
            public string NavigateTrough(string templateIndentKeyFrom, string activityIdentKeyFrom, string templateIndentKeyTo)
            {
                string r = null;
                DataRow[] dr = this.Select(COL_TEMPLATE_IDENTKEY + "='" + templateIndentKeyFrom + "' AND " + COL_ACTIVITY_IDENTKEY + "='" + activityIdentKeyFrom + "'");
                if (dr.Length == 1)
                {
                    object tRef = dr[0][COL_TEMPLATE_IDENTKEYREF];
                    object aRef = dr[0][COL_ACTIVITY_IDENTKEYREF];
                    if (tRef != DBNull.Value)
                    {
                        if ((string)tRef == templateIndentKeyTo)
                        {
                            if (aRef != DBNull.Value)
                                r = (string)aRef;
                        }
                        else if (aRef != DBNull.Value)
                        {
                            r = NavigateTrough((string)tRef, (string)aRef, templateIndentKeyTo);
                        }
                    }
                }
                return r;
            }
        }
        /// <summary>
        /// Tasks keyed by template, activity and task id, with description, note, sequence, two
        /// Int32 deadline columns and text attributes.
        /// </summary>
        public class TableLavoro : DataTableEx
        {
            public const string NAME = "Lavori";
            public const string COL_IDMODELLO = "idmodellopratica";
            public const string COL_IDATTIVITA = "idattivita";
            public const string COL_ID = "idlavoro";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_NOTE = "note";
            public const string COL_SEQUENZA = "sequenza";
            /// <summary>
            /// COL_SCADENZA__OLD__ is neither added by Initialize nor compared; the deadline
            /// columns Initialize adds are scadenzanorm and scadenzaoper.
            /// </summary>
            public const string COL_SCADENZA__OLD__ = "scadenza";
            public const string COL_SCADENZA_NORM = "scadenzanorm";
            public const string COL_SCADENZA_OPER = "scadenzaoper";
            public const string COL_TESTO_AVVISO = "testoavviso";
            public const string COL_OPERAZIONE = "operazione";
            public const string COL_OPEPARAMS = "opeparams";
            public const string COL_ESTRAPDB1 = "estrapDb";
            public const string COL_ALLEGATI1 = "allegati";
            public const string COL_BOOKMARK = "bookmark";
            public const string COL_DATABANK = "databank";
            public const string COL_IDENTKEY = "identkey";
            public const string COL_ALTINDEX = "altindex";

            public TableLavoro()
                : base(0)
            { }
            public TableLavoro(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableLavoro(DataSet pDataSet) : base(pDataSet, "Lavori") { }

            protected override void InitializeBase() { TableName = NAME; }

            protected override void Initialize()
            {
                Columns.Add(COL_IDMODELLO, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDATTIVITA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
                Columns.Add(COL_NOTE, System.Type.GetType("System.String"));
                Columns.Add(COL_SEQUENZA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_SCADENZA_NORM, System.Type.GetType("System.Int32"));
                Columns.Add(COL_SCADENZA_OPER, System.Type.GetType("System.Int32"));
                Columns.Add(COL_TESTO_AVVISO, System.Type.GetType("System.String"));
                Columns.Add(COL_OPERAZIONE, System.Type.GetType("System.String"));
                Columns.Add(COL_OPEPARAMS, System.Type.GetType("System.String"));
                Columns.Add(COL_ESTRAPDB1, System.Type.GetType("System.String"));
                Columns.Add(COL_ALLEGATI1, System.Type.GetType("System.String"));
                Columns.Add(COL_BOOKMARK, System.Type.GetType("System.String"));
                Columns.Add(COL_DATABANK, System.Type.GetType("System.String"));
                Columns.Add(COL_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_ALTINDEX, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableLavoro(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableLavoro(_table.Clone());
            }

            /// <summary>
            /// Key (template, activity, task).
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_IDMODELLO, COL_IDATTIVITA, COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            /// <summary>
            /// The template id is left out of the compared columns, so a mapped comparison does not
            /// report it.
            /// </summary>
            protected override string[] CompareColsGet()
            {
                return new string[] { COL_IDATTIVITA, COL_ID, COL_DESCRIZIONE, COL_NOTE, COL_SEQUENZA, COL_SCADENZA_NORM, COL_SCADENZA_OPER, COL_TESTO_AVVISO, COL_OPERAZIONE, COL_OPEPARAMS, COL_ESTRAPDB1, COL_ALLEGATI1, COL_BOOKMARK, COL_DATABANK, COL_IDENTKEY, COL_ALTINDEX };
            }

            /// <summary>
            /// Translates template ids through the map; activity and task ids must match as they
            /// stand.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_IDMODELLO);

                CTKeyMap comp =
                    new CTKeyMap(tmpTab, new List<string>() { COL_IDMODELLO }, new List<string>() { COL_IDMODELLO, COL_IDATTIVITA, COL_ID});

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            /// <summary>
            /// A null activityId drops the activity condition: (7, null) gives "idmodellopratica=7"
            /// and (7, 3) gives "idmodellopratica=7 AND idattivita=3".
            /// </summary>
            public static DataRow[] FilterByTemplateActivityId(System.Data.DataTable t, int templateId, int? activityId)
            {
                return t.Select(COL_IDMODELLO + "=" + templateId + (activityId != null ? " AND " + COL_IDATTIVITA + "=" + activityId.Value.ToString() : string.Empty));
            }

            /// <summary>
            /// Selects one task by its three ids.
            /// </summary>
            public static DataRow[] FilterByTaskId(System.Data.DataTable t, int templateId, int activityId, int taskId)
            {
                return t.Select(COL_IDMODELLO + "=" + templateId + " AND " + COL_IDATTIVITA + "=" + activityId + " AND " + COL_ID + "=" + taskId);
            }

        }
        /// <summary>
        /// Per-language task descriptions keyed by template, activity, task and language.
        /// </summary>
        public class TableLavoroDesc : DataTableEx
        {
            public const string NAME = "LavoriDesc";
            public const string COL_IDMODELLO = "idmodellopratica";
            public const string COL_IDATTIVITA = "idattivita";
            public const string COL_ID = "idlavoro";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_LANGUAGE = "langid";
            public TableLavoroDesc()
                : base(0)
            { }
            public TableLavoroDesc(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableLavoroDesc(DataSet pDataSet) : base(pDataSet, "LavoriDesc") { }
            
            protected override void InitializeBase()
            {
                TableName = NAME;
            }


            protected override void Initialize()
            {
                Columns.Add(COL_IDMODELLO, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDATTIVITA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableLavoroDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableLavoroDesc(_table.Clone());
            }
            
            /// <summary>
            /// One row per language entry from the value list, all for the given template, activity
            /// and task.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtLavoroDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, int pIdModello, int pIdAttivita, int pIdLavoro, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);

                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtLavoroDesc.NewRow();
                    r[COL_IDMODELLO] = pIdModello;
                    r[COL_IDATTIVITA] = pIdAttivita;
                    r[COL_ID] = pIdLavoro;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_DESCRIZIONE] = v[languageId];
                    pDtLavoroDesc.Rows.Add(r);
                }
            }
            /// <summary>
            /// Language id to description for one task.
            /// </summary>
            public static List4Language GetDesc(System.Data.DataTable pDtLavoroDesc, int pIdModello, int pIdAttivita, int pIdLavoro)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtLavoroDesc.Select(COL_IDMODELLO + "=" + pIdModello + " AND " + COL_IDATTIVITA + "=" + pIdAttivita + " AND " + COL_ID + "=" + pIdLavoro);

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESCRIZIONE]);
                }

                return v;
            }
            #region DataTableWrapper<TableLavoroDesc> Members

            /// <summary>
            /// The key stops at the task id and leaves out language, so each language row is
            /// compared with the first row of t for that task; language is among the compared
            /// columns.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_IDMODELLO, COL_IDATTIVITA, COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_IDATTIVITA, COL_ID, COL_DESCRIZIONE, COL_LANGUAGE };
            }
            /// <summary>
            /// Maps template ids by name; activity and task ids must match as they stand, and
            /// language is not in the key.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_IDMODELLO);

                CTKeyMap comp =
                    new CTKeyMap(tmpTab, new List<string>() { COL_IDMODELLO }, new List<string>() { COL_IDMODELLO, COL_IDATTIVITA, COL_ID });

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }
            #endregion
        }
        /// <summary>
        /// Links a (template, activity, task) ident key triple to the triple it refers to.
        /// </summary>
        public class TableLavoroVersione : DataTableEx
        {
            public const string NAME = "LavoroVersione";
            public const string COL_TEMPLATE_IDENTKEY = "template_identkey";
            public const string COL_TEMPLATE_IDENTKEYREF = "template_identkeyref";
            public const string COL_ACTIVITY_IDENTKEY = "activity_identkey";
            public const string COL_ACTIVITY_IDENTKEYREF = "activity_identkeyref";
            public const string COL_TASK_IDENTKEY = "task_identkey";
            public const string COL_TASK_IDENTKEYREF = "task_identkeyref";

            public TableLavoroVersione()
                : base(0)
            { }
            public TableLavoroVersione(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableLavoroVersione(DataSet pDataSet)
                : base(pDataSet, "LavoroVersione")
            { }

            protected override void Initialize()
            {
                Columns.Add(COL_TEMPLATE_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_ACTIVITY_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_TASK_IDENTKEY, System.Type.GetType("System.String"));
                Columns.Add(COL_TEMPLATE_IDENTKEYREF, System.Type.GetType("System.String"));
                Columns.Add(COL_ACTIVITY_IDENTKEYREF, System.Type.GetType("System.String"));
                Columns.Add(COL_TASK_IDENTKEYREF, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableLavoroVersione(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableLavoroVersione(_table.Clone());
            }



            #region DataTableWrapper<TableModelloVersione> Members

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMPLATE_IDENTKEY, COL_ACTIVITY_IDENTKEY, COL_TASK_IDENTKEY);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_TEMPLATE_IDENTKEY, COL_ACTIVITY_IDENTKEY, COL_TASK_IDENTKEY, COL_TEMPLATE_IDENTKEYREF, COL_ACTIVITY_IDENTKEYREF, COL_TASK_IDENTKEYREF };
            }

            #endregion

            /// <summary>
            /// Copies the rows for one template ident key into a new table.
            /// </summary>
            public TableLavoroVersione FilterByIdentkey(string templateIdentkey)
            {
                TableLavoroVersione r = null;

                r = new TableLavoroVersione((System.Data.DataTable)null);
                DataRow[] rr = this.Select(COL_TEMPLATE_IDENTKEY + "='" + templateIdentkey + "'");
                foreach (DataRow dr in rr)
                {
                    r.ImportRow(dr);
                }
                return r;
            }

            /// <summary>
            /// Walks task references the way TableAttivitaVersione.NavigateTrough walks activity
            /// ones; the third parameter is matched against the task ident key column. When the
            /// template reference equals the target it returns the task reference. Recursion needs
            /// both the activity and the task reference, so a missing one ends the walk with null.
            /// </summary>
            public string NavigateTrough(string templateIndentKeyFrom, string activityIdentKeyFrom, string templateIdentKeyFrom, string templateIndentKeyTo)
            {
                string r = null;
                DataRow[] dr = this.Select(COL_TEMPLATE_IDENTKEY + "='" + templateIndentKeyFrom + "' AND " + COL_ACTIVITY_IDENTKEY + "='" + activityIdentKeyFrom + "' AND " + COL_TASK_IDENTKEY + "='" + templateIdentKeyFrom + "'");
                if (dr.Length == 1)
                {
                    object tRef = dr[0][COL_TEMPLATE_IDENTKEYREF];
                    object aRef = dr[0][COL_ACTIVITY_IDENTKEYREF];
                    object lRef = dr[0][COL_TASK_IDENTKEYREF];
                    if (tRef != DBNull.Value)
                    {
                        if ((string)tRef == templateIndentKeyTo)
                        {
                            if (lRef != DBNull.Value)
                                r = (string)lRef;
                        }
                        else if (aRef != DBNull.Value && lRef != DBNull.Value)
                        {
                            r = NavigateTrough((string)tRef, (string)aRef, (string)lRef, templateIndentKeyTo);
                        }
                    }
                }
                return r;
            }
        }
        /// <summary>
        /// Document lists attached to a template, an activity or a task, per group and language,
        /// with a usage code from the UTILIZZO constants. A row with idattivita and idlavoro both
        /// DBNull belongs to the template, and one with only idlavoro DBNull belongs to the
        /// activity.
        /// </summary>
        public class TableDocumentTemplateActivityTask : DataTableEx
        {
            public const int UTILIZZO_NOTSPECIFIED = 0;
            public const int UTILIZZO_INTERNAL = 1;
            public const int UTILIZZO_EXTERNAL = 2;
            public const string NAME = "Documentilang";
            public const string COL_IDMODELLO = "idmodellopratica";
            public const string COL_IDATTIVITA = "idattivita";
            public const string COL_IDLAVORO = "idlavoro";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_GRUPPO = "gruppo";
            public const string COL_LANGUAGE = "langid";
            public const string COL_ALLEGATI = "allegati";
            public const string COL_USAGE = "usage";

            public TableDocumentTemplateActivityTask()
                : base(0)
            { }
            public TableDocumentTemplateActivityTask(System.Data.DataTable pData)
                : base(pData)
            { }
            public TableDocumentTemplateActivityTask(DataSet pDataSet) : base(pDataSet, "Documentilang") { }

            protected override void InitializeBase() { TableName = NAME; }

            protected override void Initialize()
            {
                Columns.Add(COL_IDMODELLO, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDATTIVITA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDLAVORO, System.Type.GetType("System.Int32"));
                Columns.Add(COL_GRUPPO, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_ALLEGATI, System.Type.GetType("System.String"));
                Columns.Add(COL_USAGE, System.Type.GetType("System.Int32"));
            }

            public override DataTableEx Copy()
            {
                return new TableDocumentTemplateActivityTask(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableDocumentTemplateActivityTask(_table.Clone());
            }

            /// <summary>
            /// Writes one row per group and language entry of pAllegati. A null activity id, task
            /// id or group leaves that column DBNull, and the document list goes into allegati as
            /// given.
            /// </summary>
            public static void AddRows4Export(System.Data.DataTable pDtDocumentiLavoro, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, GroupList4Language pAllegati)
            {
                foreach (string group in pAllegati.Keys)
                {
                    List4LanguageAllegati l = pAllegati[group];

                    foreach (string language in l.Keys)
                    {
                        List4LanguageAllegati.DocInstance d = l[language];
                        DataRow r = pDtDocumentiLavoro.NewRow();
                        r[COL_IDMODELLO] = (int)d.ModelloId;
                        if (d.AttivitaId != null)
                            r[COL_IDATTIVITA] = (int)d.AttivitaId;
                        if (d.LavoroId != null)
                            r[COL_IDLAVORO] = (int)d.LavoroId;
                        r[COL_LANGUAGE] = d.LanguageId;
                        r[COL_ALLEGATI] = d.DocNameList;
                        r[COL_USAGE] = d.Usage;
                        if (d.Group != null)
                            r[COL_GRUPPO] = (int)d.Group;
                        pDtDocumentiLavoro.Rows.Add(r);
                    }
                }
            }
            /// <summary>
            /// Gathers the document lists of one template, activity or task into groups keyed by
            /// GroupList4Language.GetKey, each holding one DocInstance per language.
            /// </summary>
            public static GroupList4Language GetAllegati(System.Data.DataTable pDtDocumentiLavoro, int pModelloId, int? pAttivitaId, int? pLavoroId)
            {
                GroupList4Language v = new GroupList4Language();
                DataRow[] r = null;
                // Chooses the level. Both ids select task rows, an activity id alone selects
                // activity rows with no task, and no activity id selects template rows, ignoring
                // pLavoroId even when it is set.
                if (pAttivitaId != null && pLavoroId != null)
                {
                    r = pDtDocumentiLavoro.Select(COL_IDMODELLO + "=" + pModelloId + " AND " + COL_IDATTIVITA + "=" + pAttivitaId + " AND " + COL_IDLAVORO + "=" + pLavoroId);
                }
                else if (pAttivitaId != null)
                {
                    r = pDtDocumentiLavoro.Select(COL_IDMODELLO + "=" + pModelloId + " AND " + COL_IDATTIVITA + "=" + pAttivitaId + " AND " + COL_IDLAVORO + " IS NULL");
                }
                else
                { 
                    r = pDtDocumentiLavoro.Select(COL_IDMODELLO + "=" + pModelloId + " AND " + COL_IDATTIVITA + " IS NULL AND " + COL_IDLAVORO + " IS NULL");
                }

                foreach (DataRow row in r)
                {
                    // Rows with no group count as group 1.
                    int gruppo = 1;
                    if (row[COL_GRUPPO] != DBNull.Value)
                        gruppo = (int)row[COL_GRUPPO];
                    string gruppoKey = GroupList4Language.GetKey(gruppo);
                    List4LanguageAllegati l = null;
                    // The group entry is created before the empty-list check, so a group whose
                    // rows all have empty lists still appears, with no languages.
                    if (v.ContainsKey(gruppoKey))
                    {
                        l = v[gruppoKey];
                    }
                    else
                    {
                        l = new List4LanguageAllegati();
                        v.Add(gruppoKey, l);
                    }

                    string languageId = (string)row[COL_LANGUAGE];
                    string allegati = null;
                    if (row[COL_ALLEGATI] != DBNull.Value)
                        allegati = (string)row[COL_ALLEGATI];
                    if (!string.IsNullOrEmpty(allegati))
                    {
                        List4LanguageAllegati.DocInstance d = null;
                        // The first row of a group and language fixes the usage, with DBNull
                        // giving UTILIZZO_NOTSPECIFIED; later rows only extend the list.
                        if (l.ContainsKey(languageId))
                        {
                            d = l[languageId];
                        }
                        else
                        {
                            d = new List4LanguageAllegati.DocInstance(pModelloId, pAttivitaId, pLavoroId);
                            d.Group = gruppo;
                            d.LanguageId = languageId;
                            if (row[COL_USAGE] != DBNull.Value)
                                d.Usage = (int)row[COL_USAGE];
                            else
                                d.Usage = UTILIZZO_NOTSPECIFIED;
                            l.Add(languageId, d);
                        }

                        // Lists from several rows are joined with ";": "a.doc" and then "b.doc"
                        // give "a.doc;b.doc".
                        if (!string.IsNullOrEmpty(d.DocNameList))
                            d.DocNameList = d.DocNameList + ";" + allegati;
                        else
                            d.DocNameList = allegati;
                    }
                }

                return v;
            }
            #region DataTableWrapper<TableModello> Members

            /// <summary>
            /// Mapped comparison keyed by template, activity, task and language, without the group
            /// that CompareTableInt keys on.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_IDMODELLO);

                CTKeyMap comp =
                    new CTKeyMap(tmpTab, new List<string>() { COL_IDMODELLO }, new List<string>() {COL_IDMODELLO, COL_IDATTIVITA, COL_IDLAVORO, COL_LANGUAGE});

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            /// <summary>
            /// Key (template, activity, task, group, language), so the same language under two
            /// groups counts as two rows.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_IDMODELLO, COL_IDATTIVITA, COL_IDLAVORO, COL_GRUPPO, COL_LANGUAGE);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_IDATTIVITA, COL_IDLAVORO, COL_GRUPPO, COL_LANGUAGE, COL_ALLEGATI, COL_USAGE };
            }



            #endregion
        }
        /// <summary>
        /// Code and description pairs, keyed by code.
        /// </summary>
        public class TableUic : DataTableEx
        {
            public TableUic(System.Data.DataTable pData) : base(pData) {}

            public const string NAME = "Uic";
            public const string COL_CODE = "code";
            public const string COL_DESC = "descrizione";

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_CODE, System.Type.GetType("System.String"));
                Columns.Add(COL_DESC, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy() { return new TableUic(_table.Copy()); }

            public override DataTableEx Clone() { return new TableUic(_table.Clone()); }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_CODE, COL_DESC };
            }

            /// <summary>
            /// Keyed by code; description changes show in Different.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_CODE);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }
            
        }


        /// <summary>
        /// Relates a file to a template name and a document folder; the key is (file, template
        /// name).
        /// </summary>
        [Serializable()]
        public class TableFileModelli : DataTableEx
        {
            public const string NAME = "FileModelli";
            public const string COL_FILE = "File";
            public const string COL_MODELLO = "Modello";
            public const string COL_DOCUMENTFOLDER = "DocumentFolder";

            public TableFileModelli(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_FILE, System.Type.GetType("System.String"));
                Columns.Add(COL_MODELLO, System.Type.GetType("System.String"));
                Columns.Add(COL_DOCUMENTFOLDER, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableFileModelli(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableFileModelli(_table.Clone());
            }
            #region DataTableWrapper<TableLang> Members

            /// <summary>
            /// Only the document folder can differ once file and template name have matched.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_FILE, COL_MODELLO);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_FILE, COL_MODELLO, COL_DOCUMENTFOLDER };
            }

            #endregion
        }
        /// <summary>
        /// A plain DataTable rather than a DataTableEx, so its constructor builds it complete and
        /// it has no compare support. It holds name, language, last write time and an Int64 length.
        /// </summary>
        public class TableFileDocAttrib : System.Data.DataTable
        {
            public const string NAME = "FileDocAttrib";
            public const string COL_NOME = "nome";
            public const string COL_LANGUAGE = "langid";
            public const string COL_LASTWRITETIME = "LastWriteTime";
            public const string COL_LENGTH = "length";

            public TableFileDocAttrib()
            {
                this.TableName = NAME;
                this.Columns.Add(COL_NOME, System.Type.GetType("System.String"));
                this.Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                this.Columns.Add(COL_LASTWRITETIME, System.Type.GetType("System.DateTime"));
                this.Columns.Add(COL_LENGTH, System.Type.GetType("System.Int64"));
                // Unspecified DateTimeMode keeps the write time free of time-zone adjustment when
                // serialized.
                Columns[COL_LASTWRITETIME].DateTimeMode = DataSetDateTime.Unspecified;

            }
        }
        /// <summary>
        /// Document rename or delete instructions, with a check flag holding DOCUPD_CHECK_YES ("S")
        /// or DOCUPD_CHECK_NO ("N").
        /// </summary>
        public class TableDocumentUpdate : DataTableEx
        {
            public const string NAME = "DocumentUpdate";
            public const string DOCUPD_COL_OPERATION = "operation";
            public const string DOCUPD_COL_NEWNAME = "newname";
            public const string DOCUPD_COL_OLDNAME = "oldname";
            public const string DOCUPD_COL_CHECK = "check";
            public const string DOCUPD_CHECK_NO = "N";
            public const string DOCUPD_CHECK_YES = "S";

            public TableDocumentUpdate(System.Data.DataTable pData) : base(pData) {}

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(DOCUPD_COL_OPERATION, System.Type.GetType("System.String"));
                Columns.Add(DOCUPD_COL_NEWNAME, System.Type.GetType("System.String"));
                Columns.Add(DOCUPD_COL_OLDNAME, System.Type.GetType("System.String"));
                Columns.Add(DOCUPD_COL_CHECK, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableDocumentUpdate(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableDocumentUpdate(_table.Clone());
            }

            /// <summary>
            /// All four columns form the key and are also compared, so a change normally shows as
            /// one row in OnlyIn1 and one in OnlyIn2.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(DOCUPD_COL_OPERATION, DOCUPD_COL_NEWNAME, DOCUPD_COL_OLDNAME, DOCUPD_COL_CHECK);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { DOCUPD_COL_OPERATION, DOCUPD_COL_NEWNAME, DOCUPD_COL_OLDNAME, DOCUPD_COL_CHECK };
            }
        }
        /// <summary>
        /// Operations keyed by name, with type, subtype, product and per-kind settings for modules,
        /// executables, web addresses, code labels and methods. XmlSchemaProvider makes
        /// XmlSerializer call the named static method for the schema type.
        /// </summary>
        [XmlSchemaProvider("GetDataTableSchema"), Serializable()]
        public class TableOperazioni : DataTableEx
        {
            public const string NAME = "Operazioni";
            public const string COL_NOME = "nome";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_TIPO = "tipo";
            public const string COL_SUBTYPE = "opesubtype";
            public const string COL_PRODUCT = "product";
            public const string COL_REDEFINED = "redefined";
            public const string COL_CBL_MODULO = "modulo";
            public const string COL_CBL_APPLICATIVO = "applicativo";
            public const string COL_CBL_PARAMS = "params";
            public const string COL_CBL_CHIAVE = "chiave";
            public const string COL_CBL_RAGGRUPPAMENTO = "raggruppamento";
            public const string COL_CBL_TAB = "tab";
            public const string COL_EXE_PATHNAME = "pathname";
            public const string COL_EXE_PARAMS = "exeparams";
            public const string COL_WEB_URI = "uri";
            public const string COL_WEB_NAVTYPE = "navtype";
            public const string COL_WEB_SUBTYPE = "subtype";
            public const string COL_CODE_LABEL = "label";
            public const string COL_METHOD_ASSEMBLYPATH = "assemblypath";
            public const string COL_METHOD_CLASSNAME = "classname";
            public const string COL_METHOD_METHODNAME = "methodname";

            /// <summary>
            /// Returns the generic schema type that DataTable.GetDataTableSchema supplies for any
            /// DataTable.
            /// </summary>
            public static XmlSchemaComplexType GetDataTableSchema(XmlSchemaSet schemaSet)
            {
                return DataTable.GetDataTableSchema(schemaSet);
            }

            public TableOperazioni()
                : base(0)
            { }
            public TableOperazioni(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_PRODUCT, System.Type.GetType("System.String"));
                Columns.Add(COL_NOME, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
                Columns.Add(COL_TIPO, System.Type.GetType("System.String"));
                Columns.Add(COL_SUBTYPE, System.Type.GetType("System.String"));
                Columns.Add(COL_REDEFINED, System.Type.GetType("System.Boolean"));
                Columns.Add(COL_CBL_MODULO, System.Type.GetType("System.String"));
                Columns.Add(COL_CBL_APPLICATIVO, System.Type.GetType("System.String"));
                Columns.Add(COL_CBL_PARAMS, System.Type.GetType("System.String"));
                Columns.Add(COL_CBL_CHIAVE, System.Type.GetType("System.String"));
                Columns.Add(COL_CBL_RAGGRUPPAMENTO, System.Type.GetType("System.String"));
                Columns.Add(COL_CBL_TAB, System.Type.GetType("System.Int32"));
                Columns.Add(COL_EXE_PATHNAME, System.Type.GetType("System.String"));
                Columns.Add(COL_WEB_URI, System.Type.GetType("System.String"));
                Columns.Add(COL_WEB_NAVTYPE, System.Type.GetType("System.String"));
                Columns.Add(COL_WEB_SUBTYPE, System.Type.GetType("System.String"));
                Columns.Add(COL_CODE_LABEL, System.Type.GetType("System.String"));
                Columns.Add(COL_METHOD_ASSEMBLYPATH, System.Type.GetType("System.String"));
                Columns.Add(COL_METHOD_CLASSNAME, System.Type.GetType("System.String"));
                Columns.Add(COL_METHOD_METHODNAME, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableOperazioni(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableOperazioni(_table.Clone());
            }
            #region DataTableWrapper<TableLang> Members

            /// <summary>
            /// Keyed by name alone; every listed column, name included, is compared.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_NOME);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_PRODUCT, COL_NOME, COL_DESCRIZIONE, COL_TIPO, COL_SUBTYPE, COL_REDEFINED, COL_CBL_MODULO, COL_CBL_APPLICATIVO, COL_CBL_PARAMS, COL_CBL_CHIAVE, COL_CBL_RAGGRUPPAMENTO, COL_CBL_TAB, COL_EXE_PATHNAME, COL_WEB_URI, COL_WEB_NAVTYPE, COL_WEB_SUBTYPE, COL_CODE_LABEL, COL_METHOD_ASSEMBLYPATH, COL_METHOD_CLASSNAME, COL_METHOD_METHODNAME };
            }

            #endregion
        }
        /// <summary>
        /// Name and value parameters per operation. The operation column is named "Operazioni", the
        /// same text as TableOperazioni.NAME.
        /// </summary>
        [XmlSchemaProvider("GetDataTableSchema"), Serializable()]
        public class TableOperationParams : DataTableEx
        {
            public const string NAME = "OperationParams";
            public const string COL_NOME = "Operazioni";
            public const string COL_PARAMNAME = "paramname";
            public const string COL_PARAMVALUE = "paramvalue";

            public static XmlSchemaComplexType GetDataTableSchema(XmlSchemaSet schemaSet)
            {
                return DataTable.GetDataTableSchema(schemaSet);
            }
            public TableOperationParams()
                : base(0)
            { }
            public TableOperationParams(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_NOME, System.Type.GetType("System.String"));
                Columns.Add(COL_PARAMNAME, System.Type.GetType("System.String"));
                Columns.Add(COL_PARAMVALUE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableOperationParams(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableOperationParams(_table.Clone());
            }
            #region DataTableWrapper<TableLang> Members

            /// <summary>
            /// Key (operation, parameter name); only the value can differ once a pair has matched.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_NOME, COL_PARAMNAME);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_NOME, COL_PARAMNAME, COL_PARAMVALUE };
            }

            #endregion
        }
        /// <summary>
        /// Per-language operation descriptions keyed by operation name.
        /// </summary>
        [XmlSchemaProvider("GetDataTableSchema"), Serializable()]
        public class TableOperazioniDesc : DataTableEx
        {
            public const string NAME = "OperazioniDesc";
            public const string COL_NOME = "nome";
            public const string COL_DESCRIZIONE = "descrizione";
            public const string COL_LANGUAGE = "langid";

            public static XmlSchemaComplexType GetDataTableSchema(XmlSchemaSet schemaSet)
            {
                return DataTable.GetDataTableSchema(schemaSet);
            }
            public TableOperazioniDesc()
                : base(0)
            { }
            public TableOperazioniDesc(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_NOME, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableOperazioniDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableOperazioniDesc(_table.Clone());
            }

            /// <summary>
            /// Gives every available language a description of operation pName. With rows present,
            /// a language uses its own row, or else the pImportDefaultLang row, or else the name.
            /// With no rows, every language gets the name. The name fallback is safeName, with
            /// quotes doubled. Rows it "Invio" and en "Send", languages it, en and de, and default
            /// "it" give it "Invio", en "Send", de "Invio".
            /// </summary>
            public static List4Language GetActualDesc(System.Data.DataTable pDtOperazioniDesc, string pName, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, string pImportDefaultLang)
            {
                List4Language v = new List4Language();

                string safeName = DataTableEx.SafeString(pName);

                DataRow[] r = pDtOperazioniDesc.Select(COL_NOME + "='" + safeName + "'");
                if (r.Length > 0)
                {
                    string defaultDesc = safeName;
                    if (!string.IsNullOrEmpty(pImportDefaultLang))
                    {
                        DataRow[] r1 = pDtOperazioniDesc.Select(COL_NOME + "='" + safeName + "' AND " + COL_LANGUAGE + " = '" + pImportDefaultLang + "'");
                        if (r1.Length > 0)
                        {
                            defaultDesc = (string)r1[0][COL_DESCRIZIONE];
                        }
                    }

                    foreach (VALLAREX.DataAccess.Globalization.LanguageInfo l in pLanguageInfo.LanguagesInfoListAvailable)
                    {
                        DataRow[] r1 = pDtOperazioniDesc.Select(COL_NOME + "='" + safeName + "' AND " + COL_LANGUAGE + " = '" + l.Language + "'");
                        if (r1.Length > 0)
                        {
                            v.Add(l.Language, (string)r1[0][COL_DESCRIZIONE]);
                        }
                        else
                        {
                            v.Add(l.Language, defaultDesc);
                        }
                    }
                }
                else
                {
                    foreach (VALLAREX.DataAccess.Globalization.LanguageInfo l in pLanguageInfo.LanguagesInfoListAvailable)
                    {
                        v.Add(l.Language, safeName);
                    }
                }
                return v;
            }

            /// <summary>
            /// Language id to description for one operation name, which is inserted as given.
            /// </summary>
            public static List4Language GetDesc1(System.Data.DataTable pDtOperazioniDesc, string pNome)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtOperazioniDesc.Select(COL_NOME + "='" + pNome + "'");

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESCRIZIONE]);
                }

                return v;
            }
            #region DataTableWrapper<TableLang> Members

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_NOME, COL_DESCRIZIONE, COL_LANGUAGE };
            }

            /// <summary>
            /// Keyed by name alone, so each language row meets the first row of t for that
            /// operation.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_NOME);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            #endregion
        }
        /// <summary>
        /// Links a subject id to a template name with a sequence and a type; the key is (subject,
        /// template name).
        /// </summary>
        public class TableClassifTemaArgomentoModello : DataTableEx
        {
            public const string NAME = "tamargomentomodello";
            public const string COL_ARGOMENTOID = "argomentoid";
            public const string COL_MODELLONOME = "modellonome";
            public const string COL_SEQ = "sequenza";
            public const string COL_TIPOLOGIA = "tipologia";

            public TableClassifTemaArgomentoModello(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ARGOMENTOID, System.Type.GetType("System.String"));
                Columns.Add(COL_MODELLONOME, System.Type.GetType("System.String"));
                Columns.Add(COL_SEQ, System.Type.GetType("System.Int32"));
                Columns.Add(COL_TIPOLOGIA, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableClassifTemaArgomentoModello(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableClassifTemaArgomentoModello(_table.Clone());
            }

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColNotPresent)
            {
                CTKey comp = new CTKey(COL_ARGOMENTOID, COL_MODELLONOME);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ARGOMENTOID, COL_MODELLONOME, COL_SEQ, COL_TIPOLOGIA };
            }
        }
        /// <summary>
        /// The subject and template link widened with the theme id and three studio flags.
        /// </summary>
        public class TableClassifTemaArgomentoModelloEx : DataTableEx
        {
            public const string NAME = "temargomentomodelloEx";
            public const string COL_ARGOMENTOID = "argomentoid";
            public const string COL_MODELLONOME = "modellonome";
            public const string COL_SEQ = "sequenza";
            public const string COL_TIPOLOGIA = "tipologia";
            public const string COL_TEMAID = "temaid";
            public const string COL_ISTHEMESTUDIO = "themestudio";
            public const string COL_ISSUBJECTSTUDIO = "sbjstudio";
            public const string COL_ISTEMPLATESTUDIO = "tmpstudio";

            public TableClassifTemaArgomentoModelloEx(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ARGOMENTOID, System.Type.GetType("System.String"));
                Columns.Add(COL_MODELLONOME, System.Type.GetType("System.String"));
                Columns.Add(COL_SEQ, System.Type.GetType("System.Int32"));
                Columns.Add(COL_TIPOLOGIA, System.Type.GetType("System.String"));
                Columns.Add(COL_TEMAID, System.Type.GetType("System.String"));
                Columns.Add(COL_ISTHEMESTUDIO, System.Type.GetType("System.Boolean"));
                Columns.Add(COL_ISSUBJECTSTUDIO, System.Type.GetType("System.Boolean"));
                Columns.Add(COL_ISTEMPLATESTUDIO, System.Type.GetType("System.Boolean"));
            }

            public override DataTableEx Copy()
            {
                return new TableClassifTemaArgomentoModelloEx(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableClassifTemaArgomentoModelloEx(_table.Clone());
            }
            /// <summary>
            /// Builds the table from a subject table and a link table. Each link row yields one row
            /// per subject row with the same argomentoid, taking the theme from that subject's
            /// argomentotemaid. A link row for s1 with subjects (s1 under t1) and (s1 under t2)
            /// gives two rows. The studio flags stay DBNull, and chaining to the null constructor
            /// builds the columns first.
            /// </summary>
            public TableClassifTemaArgomentoModelloEx(System.Data.DataTable pDtArgo, System.Data.DataTable pDtTAM)
                : this((System.Data.DataTable)null)
            {
                foreach (DataRow r in pDtTAM.Rows)
                {
                    DataRow[] rr = pDtArgo.Select(COL_ARGOMENTOID + " = '" + r[COL_ARGOMENTOID] + "'");
                    foreach (DataRow arg in rr)
                    {
                        DataRow nr = this.NewRow();
                        nr[COL_ARGOMENTOID] = r[COL_ARGOMENTOID];
                        nr[COL_MODELLONOME] = r[COL_MODELLONOME];
                        nr[COL_SEQ] = r[COL_SEQ];
                        nr[COL_TIPOLOGIA] = r[COL_TIPOLOGIA];
                        nr[COL_TEMAID] = arg["argomentotemaid"];
                        this.Rows.Add(nr);
                    }
                }
            }
            /// <summary>
            /// Appends rows to this table. A link row is matched to on-the-fly rows by subject id
            /// and template name together, and the theme comes from the on-the-fly row's temaid.
            /// </summary>
            public void InitFromOnFlyAndTam(System.Data.DataTable pDtOnFly, System.Data.DataTable pDtTAM)
            {
                foreach (DataRow r in pDtTAM.Rows)
                {
                    DataRow[] rr = pDtOnFly.Select(COL_ARGOMENTOID + " = '" + r[COL_ARGOMENTOID] + "' AND " + COL_MODELLONOME  + " = '"+r[COL_MODELLONOME]+"'");
                    foreach (DataRow arg in rr)
                    {
                        DataRow nr = this.NewRow();
                        nr[COL_ARGOMENTOID] = r[COL_ARGOMENTOID];
                        nr[COL_MODELLONOME] = r[COL_MODELLONOME];
                        nr[COL_SEQ] = r[COL_SEQ];
                        nr[COL_TIPOLOGIA] = r[COL_TIPOLOGIA];
                        nr[COL_TEMAID] = arg[COL_TEMAID];
                        this.Rows.Add(nr);
                    }
                }
            }
            /// <summary>
            /// Does what the two-table constructor does, but appends to an existing instance.
            /// </summary>
            public void InitFromArgoAndTam(System.Data.DataTable pDtArgo, System.Data.DataTable pDtTAM)
            {
                foreach (DataRow r in pDtTAM.Rows)
                {
                    DataRow[] rr = pDtArgo.Select(COL_ARGOMENTOID + " = '" + r[COL_ARGOMENTOID] + "'");
                    foreach (DataRow arg in rr)
                    {
                        DataRow nr = this.NewRow();
                        nr[COL_ARGOMENTOID] = r[COL_ARGOMENTOID];
                        nr[COL_MODELLONOME] = r[COL_MODELLONOME];
                        nr[COL_SEQ] = r[COL_SEQ];
                        nr[COL_TIPOLOGIA] = r[COL_TIPOLOGIA];
                        nr[COL_TEMAID] = arg["argomentotemaid"];
                        this.Rows.Add(nr);
                    }
                }
            }

            /// <summary>
            /// Inserts the name as given; SelectByName doubles quotes first.
            /// </summary>
            public DataRow[] SearchByTemplateName(string pTemplateName)
            {
                return this.Select(TableClassifTemaArgomentoModelloEx.COL_MODELLONOME + "='" + pTemplateName + "'");
            }

            /// <summary>
            /// Import.SafeString passes null through, so a null name filters on modellonome=''.
            /// </summary>
            public DataRow[] SelectByName(string pName)
            {
                return Select(COL_MODELLONOME + "='" + Import.SafeString(pName) + "'");
            }

            /// <summary>
            /// The three studio flags are assigned directly from non-nullable bools; the other
            /// fields go through the AddValue helpers, so a null string or an empty NullableInt
            /// becomes DBNull.
            /// </summary>
            public void AddRow(string pThemeId, bool pThemeStudio, string pSubjectId, bool pSubjectStudio, string pTemplateName, bool pTemplateStudio, string pType, NullableInt pSequence)
            {
                DataRow r = this.NewRow();
                
                r[COL_ISTEMPLATESTUDIO] = pTemplateStudio;
                r[COL_ISTHEMESTUDIO] = pThemeStudio;
                r[COL_ISSUBJECTSTUDIO] = pSubjectStudio;
                AddValueStr(r, COL_ARGOMENTOID, pSubjectId);
                AddValueNInt(r, COL_SEQ, pSequence);
                AddValueStr(r, COL_TIPOLOGIA, pType);
                AddValueStr(r, COL_TEMAID, pThemeId);
                AddValueStr(r, COL_MODELLONOME, pTemplateName);

                this.Rows.Add(r);
            }

            /// <summary>
            /// Same conversions as the other AddRowFromDb methods: non-bool flags become DBNull,
            /// and non-string text raises InvalidCastException.
            /// </summary>
            public void AddRowFromDb(object pThemeId, object pIsThemeStudio, object pSubjectId,   object pIsSubjectStudio, object pTemplateName, object pIsTemplateStudio, object pType, object pSequence)
            {
                DataRow r = this.NewRow();
                
                AddValueObjStr(r, COL_TEMAID, pThemeId);
                AddValueObjBool(r, COL_ISTHEMESTUDIO, pIsThemeStudio);
                AddValueObjStr(r, COL_ARGOMENTOID, pSubjectId);
                AddValueObjBool(r, COL_ISSUBJECTSTUDIO, pIsSubjectStudio);
                AddValueObjStr(r, COL_MODELLONOME, pTemplateName);
                AddValueObjBool(r, COL_ISTEMPLATESTUDIO, pIsTemplateStudio);
                AddValueObjStr(r, COL_TIPOLOGIA, pType);
                AddValueObjNInt(r, COL_SEQ, pSequence);

                this.Rows.Add(r);
            }

            /// <summary>
            /// Key (theme, subject, template name).
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMAID, COL_ARGOMENTOID, COL_MODELLONOME);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ARGOMENTOID, COL_MODELLONOME, COL_SEQ, COL_TIPOLOGIA, COL_TEMAID, COL_ISTHEMESTUDIO, COL_ISSUBJECTSTUDIO, COL_ISTEMPLATESTUDIO };
            }
        }
        /// <summary>
        /// Theme, subject and template links that carry an Int32 template id in column
        /// "modelloidFLY", plus theme and subject reference strings.
        /// </summary>
        public class TableClassifTemaArgomentoModelloOnTheFly : DataTableEx
        {
            public const string NAME = "tamargomentomodelloonthefly";
            public const string COL_TEMAID = "temaid";
            public const string COL_MODELLOID = "modelloidFLY";
            public const string COL_ARGOMENTOID = "argomentoid";
            public const string COL_MODELLONOME = "modellonome";
            public const string COL_THEMEREF = "themeref";
            public const string COL_SUBJREF = "subjref";

            public TableClassifTemaArgomentoModelloOnTheFly()
                : base(0)
            { }
            public TableClassifTemaArgomentoModelloOnTheFly(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_TEMAID, System.Type.GetType("System.String"));
                Columns.Add(COL_ARGOMENTOID, System.Type.GetType("System.String"));
                Columns.Add(COL_MODELLONOME, System.Type.GetType("System.String"));
                Columns.Add(COL_MODELLOID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_THEMEREF, System.Type.GetType("System.String"));
                Columns.Add(COL_SUBJREF, System.Type.GetType("System.String"));
            }

            /// <summary>
            /// Filters by template name with quotes doubled; the name must be non-null.
            /// </summary>
            public DataRow[] SearchByTemplateName(string pTemplateName)
            {
                return Select(COL_MODELLONOME + "='" + DataTableEx.SafeString(pTemplateName) + "'");
            }

            public override DataTableEx Copy()
            {
                return new TableClassifTemaArgomentoModelloOnTheFly(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableClassifTemaArgomentoModelloOnTheFly(_table.Clone());
            }

            /// <summary>
            /// The key uses the template id, but the compared columns use the template name and not
            /// the id.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_TEMAID, COL_ARGOMENTOID, COL_MODELLOID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_TEMAID, COL_ARGOMENTOID, COL_MODELLONOME, COL_SUBJREF, COL_THEMEREF };
            }

            /// <summary>
            /// Translates the template id through the map; theme and subject ids must match as they
            /// stand.
            /// </summary>
            public RowCompareResult CompareTableWithMapTable(DataTableEx t, TableModello dtMapThis, TableModello dtMapT, bool chkColsNotPresent)
            {
                System.Data.DataTable tmpTab =
                    DataTableEx.CTKeyMapTemplate.CreateMapTable(_table, dtMapThis, dtMapT, COL_MODELLOID);

                CTKeyMap comp =
                    new CTKeyMap(tmpTab, new List<string>() { COL_MODELLOID }, new List<string>() { COL_TEMAID, COL_ARGOMENTOID, COL_MODELLOID});

                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCondReverse, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }
        }

        /// <summary>
        /// A plain DataTable named ChkDocument with document name, template name and language
        /// columns; it has no wrapper or compare rule.
        /// </summary>
        public class TableCheckDocument : System.Data.DataTable
        {
            public const string DATATABLECHK_DOCUMENT = "ChkDocument";
            public const string CHKDOCUMENT_COL_NOME = "nome";
            public const string CHKDOCUMENT_COL_MODELLO = "modello";
            public const string CHKDOCUMENT_COL_LANGUAGE = "langid";
            public TableCheckDocument()
            {
                TableName = DATATABLECHK_DOCUMENT;
                Columns.Add(CHKDOCUMENT_COL_NOME, System.Type.GetType("System.String"));
                Columns.Add(CHKDOCUMENT_COL_MODELLO, System.Type.GetType("System.String"));
                Columns.Add(CHKDOCUMENT_COL_LANGUAGE, System.Type.GetType("System.String"));
            }
        }
        /// <summary>
        /// A plain DataTable named ChkFunctionUsed with string columns Nome and Modello, which
        /// differ from CHKOPER_COL_NOME and CHKOPER_COL_MODELLO only in letter case.
        /// </summary>
        public class TableCheckFunctionUsed : System.Data.DataTable
        {
            public const string NAME = "ChkFunctionUsed";
            public TableCheckFunctionUsed()
            {
                TableName = NAME;
                Columns.Add("Nome", System.Type.GetType("System.String"));
                Columns.Add("Modello", System.Type.GetType("System.String"));
            }
        }
        /// <summary>
        /// A plain DataTable named ChkModelStruct with a nome column, a nomesub string column and a
        /// subdef bool column.
        /// </summary>
        public class TableStrutturaModelli : System.Data.DataTable
        {
            public const string NAME = "ChkModelStruct";
            public TableStrutturaModelli()
            {
                TableName = NAME;
                Columns.Add("nome", System.Type.GetType("System.String"));
                Columns.Add(STRSUBMODEL_COL_NOME, System.Type.GetType("System.String"));
                Columns.Add(STRSUBMODEL_COL_HASDEFINITION, System.Type.GetType("System.Boolean"));
            }
        }
        /// <summary>
        /// Checkpoints of a progression report with a sequence, keyed by (id, report id).
        /// </summary>
        public class TableProgressCheckPoint : DataTableEx
        {
            public const string NAME = "ProgressCheckPoint";
            public const string COL_ID = "id";
            public const string COL_IDPROGRESSIONREPORT = "idprogressionreport";
            public const string COL_SEQUENZA = "sequenza";

            public TableProgressCheckPoint(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDPROGRESSIONREPORT, System.Type.GetType("System.Int32"));
                Columns.Add(COL_SEQUENZA, System.Type.GetType("System.Int32"));
            }

            public override DataTableEx Copy()
            {
                return new TableProgressCheckPoint(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableProgressCheckPoint(_table.Clone());
            }

            #region DataTableWrapper<TableProgressCheckPoint> Members

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_IDPROGRESSIONREPORT, COL_SEQUENZA };
            }

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID, COL_IDPROGRESSIONREPORT);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            #endregion
        }
        /// <summary>
        /// Per-language checkpoint descriptions.
        /// </summary>
        public class TableProgressCheckPointDesc : DataTableEx
        {
            public const string NAME = "ProgressCheckPointDesc";
            public const string COL_ID = "id";
            public const string COL_IDPROGRESSIONREPORT = "idprogressionreport";
            public const string COL_DESCRIZIONE = "description";

            public const string COL_LANGUAGE = "langid";

            public TableProgressCheckPointDesc(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDPROGRESSIONREPORT, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableProgressCheckPointDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableProgressCheckPointDesc(_table.Clone());
            }

            /// <summary>
            /// Matches pIdProgressionReport against idprogressionreport and pIdModello against the
            /// id column, returning language id to description.
            /// </summary>
            public static List4Language GetDesc(System.Data.DataTable pDtProgCheckProintDesc, int pIdProgressionReport, int pIdModello)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtProgCheckProintDesc.Select(COL_IDPROGRESSIONREPORT + " = " + pIdProgressionReport + " AND " + COL_ID + "=" + pIdModello);

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESCRIZIONE]);
                }

                return v;
            }

            #region DataTableWrapper<TableProgressCheckPointDesc> Members

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_IDPROGRESSIONREPORT, COL_LANGUAGE, COL_DESCRIZIONE };
            }

            /// <summary>
            /// Key (id, report id) without language, so each language row meets the first row of t
            /// for that checkpoint.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID, COL_IDPROGRESSIONREPORT);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }
            #endregion

        }
        /// <summary>
        /// Items of a checkpoint that point at a template, activity and task, with a sequence.
        /// </summary>
        public class TableProgressCheckPointItem : DataTableEx
        {
            public const string NAME = "ProgressCheckPointItem";
            public const string COL_ID = "id";
            public const string COL_IDPROGRESSCHECKPOINT = "idprogresscheckpoint";
            public const string COL_IDPROGRESSIONREPORT = "idprogressionreport";
            public const string COL_SEQUENZA = "sequenza";
            public const string COL_IDMODELLO = "idmodello";
            public const string COL_IDATTIVITA = "idattivita";
            public const string COL_IDLAVORO = "idlavoro";

            public TableProgressCheckPointItem(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            /// <summary>
            /// idmodello is a String column here, while idattivita and idlavoro are Int32.
            /// </summary>
            protected override void Initialize()
            {
                Columns.Add(COL_IDPROGRESSIONREPORT, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDPROGRESSCHECKPOINT, System.Type.GetType("System.Int32"));
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_SEQUENZA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDMODELLO, System.Type.GetType("System.String"));
                Columns.Add(COL_IDATTIVITA, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDLAVORO, System.Type.GetType("System.Int32"));
            }

            public override DataTableEx Copy()
            {
                return new TableProgressCheckPointItem(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableProgressCheckPointItem(_table.Clone());
            }

            #region DataTableWrapper<TableProgressCheckPointItem> Members

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_IDPROGRESSIONREPORT, COL_IDPROGRESSCHECKPOINT, COL_ID, COL_SEQUENZA, COL_IDMODELLO, COL_IDATTIVITA, COL_IDLAVORO  };
            }

            /// <summary>
            /// Key (report id, checkpoint id, id).
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_IDPROGRESSIONREPORT, COL_IDPROGRESSCHECKPOINT, COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            #endregion
        }
        /// <summary>
        /// Progression reports with a studio id and an Int32 periodicity, keyed by (id, studio id).
        /// </summary>
        public class TableProgressionReport : DataTableEx
        {
            public const string NAME = "ProgressionReport";
            public const string COL_ID = "id";
            public const string COL_IDSTUDIO = "idstudio";
            public const string COL_PERIODICITA = "periodicita";

            public TableProgressionReport(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_IDSTUDIO, System.Type.GetType("System.String"));
                Columns.Add(COL_PERIODICITA, System.Type.GetType("System.Int32"));
            }

            public override DataTableEx Copy()
            {
                return new TableProgressionReport(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableProgressionReport(_table.Clone());
            }
            #region DataTableWrapper<TableProgressionReport> Members

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_IDSTUDIO, COL_PERIODICITA };
            }

            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID, COL_IDSTUDIO);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            #endregion
        }
        /// <summary>
        /// Per-language progression report descriptions keyed by report id.
        /// </summary>
        public class TableProgressionReportDesc : DataTableEx
        {
            public const string NAME = "ProgressionReportDesc";
            public const string COL_ID = "id";
            public const string COL_LANGUAGE = "langid";
            public const string COL_DESCRIZIONE = "description";

            public TableProgressionReportDesc(System.Data.DataTable pData)
                : base(pData)
            { }

            protected override void InitializeBase()
            {
                TableName = NAME;
            }

            protected override void Initialize()
            {
                Columns.Add(COL_ID, System.Type.GetType("System.Int32"));
                Columns.Add(COL_LANGUAGE, System.Type.GetType("System.String"));
                Columns.Add(COL_DESCRIZIONE, System.Type.GetType("System.String"));
            }

            public override DataTableEx Copy()
            {
                return new TableProgressionReportDesc(_table.Copy());
            }

            public override DataTableEx Clone()
            {
                return new TableProgressionReportDesc(_table.Clone());
            }

            /// <summary>
            /// One row per language entry from the value list, all for pIdModello as the report id.
            /// </summary>
            public static void AddRows(System.Data.DataTable pDtProgRepDesc, VALLAREX.DataAccess.Globalization.ProductLanguagesInfo pLanguageInfo, int pIdModello, string pValueList)
            {
                Dictionary<string, string> v = VALLAREX.DataAccess.Globalization.ProductLanguagesInfoHelper.FromValueListToDictionary(pLanguageInfo, pValueList);

                foreach (string languageId in v.Keys)
                {
                    DataRow r = pDtProgRepDesc.NewRow();
                    r[COL_ID] = pIdModello;
                    r[COL_LANGUAGE] = languageId;
                    r[COL_DESCRIZIONE] = v[languageId];
                    pDtProgRepDesc.Rows.Add(r);
                }
            }
            /// <summary>
            /// Language id to description for one report id.
            /// </summary>
            public static List4Language GetDesc(System.Data.DataTable pDtModelloDesc, int pIdModello)
            {
                List4Language v = new List4Language();
                DataRow[] r = pDtModelloDesc.Select(COL_ID + "=" + pIdModello);

                foreach (DataRow row in r)
                {
                    v.Add((string)row[COL_LANGUAGE], (string)row[COL_DESCRIZIONE]);
                }

                return v;
            }
            #region DataTableWrapper<TableProgressionReportDesc> Members

            protected override string[] CompareColsGet()
            {
                return new string[] { COL_ID, COL_LANGUAGE, COL_DESCRIZIONE };
            }

            /// <summary>
            /// Keyed by id alone, so each language row meets the first row of t for that report.
            /// </summary>
            protected override RowCompareResult CompareTableInt(DataTableEx t, bool chkColsNotPresent)
            {
                CTKey comp = new CTKey(COL_ID);
                return CompareTableRowSelectedByKey(t, comp.SqlKeyCond, comp.SqlKeyCond, comp.KeyCreate, CompareRow, chkColsNotPresent);
            }

            #endregion
        }
        #endregion

        #region public interface

        /// <summary>
        /// Implemented by DataTableEx.CompareTable, so a caller can compare any wrapper without
        /// knowing its subclass.
        /// </summary>
        public interface IImportTableComparable
        {
            DataTableEx.RowCompareResult CompareTable(DataTableEx t, bool chkColsNotPresent, params string[] colKey);
        }

        /// <summary>
        /// Explicit values fix each operation type's stored number, from undefined 0 to method 7,
        /// whatever the declaration order.
        /// </summary>
        public enum OpeTypeEnum
        {
            undefined = 0,
            word = 1,
            excel = 2,
            exe = 3,
            web = 4,
            bpoint = 5,
            code = 6,
            method = 7
        }
        /// <summary>
        /// Explicit values fix each deadline kind's stored number, from 0 to 4.
        /// </summary>
        public enum TipoScadenzaEnum
        {
            DataPrecisa = 0,
            DataAnno = 1,
            DataMese = 2,
            Intervallo = 3,
            StessaData = 4
        }

        #endregion
       
    }
}
