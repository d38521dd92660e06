using System;
using System.Collections.Generic;
using System.Text;
using VALLAREX.Utils.Trace;
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Conversione della lista delle query su attività e lavoro in una stringa log in formato CVS con caratteri CR,LF
    /// </summary>
    [Serializable]
    public class TransferMovementQryListLog
    {
        /// <summary>
        /// Conversione della lista arrivata dalla prima query secondo il ResultGroupType in una unica
        /// stringa log con caratteri di CR,LF
        /// </summary>
        /// <returns>Stringa log con caratteri di CR,LF</returns>
        public string GetLog(TransferMovementQryList pTransferMovementQryList)
        {
            // The builder is created outside the try, so the text can be returned after the try
            // block ends.
            using (TraceContext tc = new TraceContext())
            {
                StringBuilder sb = new StringBuilder();

                try
                {
                    // As in the result log, the printer gets the list first, and the order of the
                    // Add calls below sets the column order.
                    List<PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>> fieldList = new List<PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>>();
                    PrintDataCsv<TransferMovementQry> oPrintDataCsv = new PrintDataCsv<TransferMovementQry>(fieldList);

                    // For a Delete query, the rows leave out the case columns and the source and
                    // destination cases are printed once as a header. Unlike the result log, no
                    // invoice issuers are shown here.
                    if (pTransferMovementQryList.TransferMovementHeader.Type == TransferMovementQueryType.Delete)
                    {
                        fieldList.Add(new FieldSourceActivity());
                        fieldList.Add(new FieldSourceTask());
                        fieldList.Add(new FieldDestActivity());
                        fieldList.Add(new FieldDestTask());

                        fieldList.Add(new FieldResult());

                        sb.Append("Da: ");
                        sb.Append(Environment.NewLine);
                        sb.Append("Pratica: " + pTransferMovementQryList.TransferMovementHeader.SourcePracticeYNr);
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                        sb.Append("A: ");
                        sb.Append(Environment.NewLine);
                        sb.Append("Pratica: " + pTransferMovementQryList.TransferMovementHeader.DestPracticeYNr);
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                    }
                    else
                    {
                        // The non-Delete column order is source case, source activity and task,
                        // destination case, activity and task, then the result.
                        fieldList.Add(new FieldPracticeYNr());
                        fieldList.Add(new FieldSourceActivity());
                        fieldList.Add(new FieldSourceTask());
                        fieldList.Add(new FieldDestPracticeYNr());
                        fieldList.Add(new FieldDestActivity());
                        fieldList.Add(new FieldDestTask());

                        fieldList.Add(new FieldResult());
                    }
                    // The title line is written first, and each query row is preceded by a
                    // newline. With an empty list, only the title line is returned.
                    sb.Append(oPrintDataCsv.GetTitlePad());
                    sb.Append(Environment.NewLine);
                    foreach (TransferMovementQry oFI in pTransferMovementQryList)
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(oPrintDataCsv.GetValuePad(oFI));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while building the text is traced and rethrown, so no partial
                    // log is returned.
                    tc.TraceError(ex);
                    throw;
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Colonna anno-nr pratica origine
        /// </summary>
        public class FieldPracticeYNr : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna anno-nr pratica origine
            /// </summary>
            public FieldPracticeYNr()
            {
                this.Pad = 9;
            }
            /// <summary>
            /// Titolo della colonna anno-nr pratica origine
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Anno/Nr";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                // The source year/number string is printed as it is. A null value gives an empty
                // cell.
                return o.SourcePracticeYNr;
            }
        }

        /// <summary>
        /// Colonna attività origine
        /// </summary>
        public class FieldSourceActivity : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna attività origine
            /// </summary>
            public FieldSourceActivity()
            {
                this.Pad = 7;
            }
            /// <summary>
            /// Titolo della colonna attività origine
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Attiv.";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                // Activity and task ids are nullable here. An unset id gives an empty cell instead
                // of a number.
                if (o.SourceActivityId == null)
                    return string.Empty;
                else
                    return o.SourceActivityId.Value.ToString();
            }
        }
        /// <summary>
        /// Colonna lavoro origine
        /// </summary>
        public class FieldSourceTask : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna lavoro origine
            /// </summary>
            public FieldSourceTask()
            {
                this.Pad = 7;
            }
            /// <summary>
            /// Titolo della colonna lavoro origine
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Lav.";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                if (o.SourceTaskId == null)
                    return string.Empty;
                else
                    return o.SourceTaskId.Value.ToString();
            }
        }
        /// <summary>
        /// Colonna pratica dest
        /// </summary>
        public class FieldDestPractice : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna pratica dest
            /// </summary>
            public FieldDestPractice()
            {
                this.Pad = 9;
            }
            /// <summary>
            /// Titolo della colonna pratica
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Pr";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                // This column shows the numeric destination case id under the same "Pr" title that
                // FieldDestPracticeYNr uses.
                return o.DestPracticeId.ToString();
            }
        }

        /// <summary>
        /// Colonna anno-nr pratica destinazione
        /// </summary>
        public class FieldDestPracticeYNr : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna anno-nr pratica dest
            /// </summary>
            public FieldDestPracticeYNr()
            {
                this.Pad = 9;
            }
            /// <summary>
            /// Titolo della colonna anno-nr pratica dest
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Pr";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                return o.DestPracticeYNr;
            }
        }

        /// <summary>
        /// Colonna attività dest
        /// </summary>
        public class FieldDestActivity : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna attività dest
            /// </summary>
            public FieldDestActivity()
            {
                this.Pad = 7;

            }
            /// <summary>
            /// Titolo della colonna attività dest
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Attiv.";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                if (o.DestActivityId == null)
                    return string.Empty;
                else
                    return o.DestActivityId.Value.ToString();
            }
        }
        /// <summary>
        /// Colonna lavoro dest
        /// </summary>
        public class FieldDestTask : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna lavoro dest
            /// </summary>
            public FieldDestTask()
            {
                this.Pad = 7;
            }
            /// <summary>
            /// Titolo della colonna lavoro dest
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Lav.";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                if (o.DestTaskId == null)
                    return string.Empty;
                else
                    return o.DestTaskId.Value.ToString();
            }
        }
        /// <summary>
        /// Colonna result
        /// </summary>
        public class FieldResult : PrintDataCsv<TransferMovementQry>.Field<TransferMovementQry>
        {
            /// <summary>
            /// Colonna result
            /// </summary>
            public FieldResult()
            {
                this.Pad = 20;
            }
            /// <summary>
            /// Titolo della colonna result
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Result";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementQry o)
            {
                // The cell shows the query result's enum name, with the code added in parentheses
                // only when the result is not Success and a code is set.
                string s = o.Result.ToString();
                if (o.Result != TransferMovementQueryResultType.Success)
                {
                    if (o.ResultCode != null)
                    {
                        s = s + "(" + o.ResultCode.ToString() + ")";
                    }
                }
                return s;
            }
        }
    }
}
