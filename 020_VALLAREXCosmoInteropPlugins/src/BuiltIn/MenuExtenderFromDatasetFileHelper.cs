/*
 * Merges an imported menu DataSet into a target one. The imported pane and operation ids are first
 * shifted so they start just above the target's highest ids. The two sets are then merged with
 * constraints suspended, and the constraints are turned back on afterwards. If turning them back
 * on fails, the private helpers dump every error row into the thrown exception. The ids in the
 * import DataSet are rewritten in place.
 */
using System;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins;
using System.Data; 


namespace VALLAREX.Cosmo.Interop.Plugins.BuiltIn
{
    /// <summary>
    /// The table and column names are shared with callers. The merge itself reads only the id
    /// column of the pane and operation tables, and both tables must exist in both DataSets.
    /// </summary>
    public static class MenuExtenderFromDatasetFileHelper
    {
        #region Constants (table names, col names)
        //===========================================
        // Tables & column managed by the plugin
        // ==========================================
        public const string TABLENAME_PANE = "pane";
        public const string TABLENAME_MENUITEM = "menuitem";
        public const string TABLENAME_OPERATION = "operation";
        public const string TABLENAME_CODEOPERATION = "codeoperation";
        public const string TABLENAME_OPERATIONPARAMS = "operationparam";
        public const string COLNAME_ID = "id";
        public const string COLNAME_NR = "nr";
        public const string COLNAME_NOME = "nome";
        public const string COLNAME_TESTO = "testo";
        public const string COLNAME_DESCRIZIONE = "descrizione";
        public const string COLNAME_VISIBLE = "visible";
        public const string COLNAME_CHECKED = "checked";
        public const string COLNAME_ENABLED = "enabled"; 
        public const string COLNAME_SX = "sx";
        public const string COLNAME_DX = "dx";
        public const string COLNAME_PANEID = "paneid";
        public const string COLNAME_PARENTID = "parentid";
        public const string COLNAME_PARENTNR = "parentnr"; 
        public const string COLNAME_OPERATIONID = "operationid";
        public const string COLNAME_OPERATIONSUBTYPE = "operationsubtype";
        public const string COLNAME_TIPO = "tipo";
        public const string COLNAME_LABEL = "label";
        public const string COLNAME_PARAM = "param";
        public const string COLNAME_ICONA = "icona";
        #endregion Constants (table names, col names)

        public static void ShiftAndMErge(DataSet pTargetDataSet, DataSet pDatasetToImport)
        {
            using (TraceContext ltrcCtxt = new TraceContext())
            {
                // tabelle pane e operation
                var ltblTargetPane = pTargetDataSet.Tables[TABLENAME_PANE];
                var ltblTargetMenuItem = pTargetDataSet.Tables[TABLENAME_MENUITEM];
                var ltblTargetOperation = pTargetDataSet.Tables[TABLENAME_OPERATION];
                var ltblTargetCodeOperation = pTargetDataSet.Tables[TABLENAME_CODEOPERATION];
                var ltblTargetOperationParam = pTargetDataSet.Tables[TABLENAME_OPERATIONPARAMS];


                var ltblSourcePane = pDatasetToImport.Tables[TABLENAME_PANE];
                var ltblSourceMenuItem = pDatasetToImport.Tables[TABLENAME_MENUITEM];
                var ltblSourceOperation = pDatasetToImport.Tables[TABLENAME_OPERATION];
                var ltblSourceCodeOperation = pDatasetToImport.Tables[TABLENAME_CODEOPERATION];
                var ltblSourceOperationParam = pDatasetToImport.Tables[TABLENAME_OPERATIONPARAMS];




                // -1 means there is no value. Compute returns DBNull for an empty table, which
                // leaves the variable at -1. The (int) casts assume id is an Int32 column.
                int lMaxIDPane = -1;
                int lMinIDPaneToImport = -1;
                int lMaxIdOperation = -1;
                int lMinIdOperationToImport = -1;

                // prove di spostamento per sync
                object lssMaxIDPane = ltblTargetPane.Compute("max(id)", null);
                if (lssMaxIDPane != DBNull.Value)
                {
                    lMaxIDPane = (int)lssMaxIDPane;
                }

                lssMaxIDPane = ltblSourcePane.Compute("min(id)", null);
                if (lssMaxIDPane != DBNull.Value)
                {
                    lMinIDPaneToImport = (int)lssMaxIDPane;
                }

                lssMaxIDPane = ltblTargetOperation.Compute("max(id)", null);
                if (lssMaxIDPane != DBNull.Value)
                {
                    lMaxIdOperation = (int)lssMaxIDPane;
                }

                lssMaxIDPane = ltblSourceOperation.Compute("min(id)", null);
                if (lssMaxIDPane != DBNull.Value)
                {
                    lMinIdOperationToImport = (int)lssMaxIDPane;
                }

                ltrcCtxt.TraceMessage("lMaxIDPane=" + lMaxIDPane + " lMaxIdOperation=" + lMaxIdOperation + " lMinIDPaneToImport=" +
                    lMinIDPaneToImport + " lMinIdOperationToImport=" + lMinIdOperationToImport, System.Diagnostics.TraceEventType.Information);


                // Shift only when the target has panes and its highest id reaches into the
                // imported range. Example: a target max of 10 and an import min of 3 give an
                // offset of 10-3+1=8, so imported ids 3, 4 and 5 become 11, 12 and 13. With an
                // import min of 12 the test fails and the ids are kept. An empty import leaves min
                // at -1, so the test passes, but Select returns no rows.
                if ((lMaxIDPane > -1) && (lMaxIDPane >= lMinIDPaneToImport))
                {
                    // Descending order means each new id is above every id not yet shifted and
                    // below every id already shifted. As a result, no two imported rows share an
                    // id at any point in the loop.
                    foreach (DataRow Row in ltblSourcePane.Select("", "id desc"))
                    {
                        int ln = (int)Row[MenuExtenderFromDatasetFileHelper.COLNAME_ID];
                        int lprogr = ln + (lMaxIDPane - lMinIDPaneToImport) + 1;
                        Row[MenuExtenderFromDatasetFileHelper.COLNAME_ID] = lprogr;
                    }
                }

                // Operation ids get the same shift, using their own offset.
                if ((lMaxIdOperation > -1) && (lMaxIdOperation >= lMinIdOperationToImport))
                {
                    foreach (DataRow Row in ltblSourceOperation.Select("", "id desc"))
                    {
                        int ln = (int)Row[MenuExtenderFromDatasetFileHelper.COLNAME_ID];
                        int lprogr = ln + (lMaxIdOperation - lMinIdOperationToImport) + 1;
                        Row[MenuExtenderFromDatasetFileHelper.COLNAME_ID] = lprogr;
                    }
                }
                
                

                // This is logged after the shift, so the XML shows the renumbered ids.
                ltrcCtxt.TraceMessage("Dumping DS to be merged=" + pDatasetToImport.GetXml(), System.Diagnostics.TraceEventType.Information);

                // Merge runs without constraint checks. Setting EnforceConstraints back to true
                // below checks all the merged rows at once and marks each row that breaks a
                // constraint.
                pTargetDataSet.EnforceConstraints = false;
                pTargetDataSet.Merge(pDatasetToImport);
                
                {
                    try
                    {
                        
                        pTargetDataSet.EnforceConstraints = true;
                    }
                    catch (Exception exc)
                    {
                        ltrcCtxt.TraceError(exc); 
                        // When error rows exist, the original exception is wrapped with their dump
                        // as the message. When there are none, it is rethrown unchanged.
                        string lerrstr = pfGetErrorString(pTargetDataSet);
                        if (!string.IsNullOrEmpty(lerrstr))
                        {
                            ltrcCtxt.TraceMessage("Error Enabling Constraints. Rows with error are=" + lerrstr, System.Diagnostics.TraceEventType.Information);
                            throw new Exception("Error Enabling Constraints. Error is=" + lerrstr, exc);
                        }
                        else
                        {
                            throw;
                        }
                    }
                      
                }
                

            }
        }

        /// <summary>
        /// Concatenates the dump of each row that GetErrors returns, across all tables. Returns an
        /// empty string when no row carries an error.
        /// </summary>
        private static string pfGetErrorString(DataSet pmenuDS)
        {
            string returnValue = ""; 

            foreach (DataTable ldt in pmenuDS.Tables)
            {
                DataRow[] lRowErrors = ldt.GetErrors();

                foreach (DataRow lrow in lRowErrors)
                {
                    returnValue += pfdumprowError(lrow);
                }

            }


            return returnValue; 
        }

        /// <summary>
        /// Writes the table name and then every column as name=value. It then adds one new line per
        /// column in error, with that column's message, e.g. 'Table pane id=4 ... ' followed by
        /// 'Col Error. Name=id Error=...'.
        /// </summary>
        private static string pfdumprowError(DataRow lrow)
        {
            string lRetString = "Table " + lrow.Table.TableName + " ";
            foreach (DataColumn lCol in lrow.Table.Columns)
            {
                lRetString += lCol.ColumnName + "=" + lrow[lCol.ColumnName] + " "; 
            }

            DataColumn[] lcols = lrow.GetColumnsInError();

            foreach (DataColumn lCol in lcols)
            {
                lRetString += System.Environment.NewLine + "Col Error. Name=" + lCol.ColumnName + " Error=" + lrow.GetColumnError(lCol) + " ";
            }


            return lRetString; 
            
            
        }
    }
}
