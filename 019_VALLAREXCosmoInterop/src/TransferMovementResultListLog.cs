using System;
using System.Collections.Generic;
using System.Text;
using VALLAREX.Utils.Trace;
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Conversione della lista dei risultati dello spostamento di movimenti dalla pratica A a B in una stringa con caratteri CR,LF
    /// </summary>
    [Serializable]
    public class TransferMovementResultListLog
    {
        /// <summary>
        /// Conversione del risultato di TransferMovementResult in un'unica stringa con caratteri CR,LF per effettuare
        /// un log 
        /// </summary>
        /// <returns>Formattazione del risultato spostamento da A a B in stringa con CR,LF</returns>
        public string GetTransferMovementResult(TransferMovementResultList pTransferResult)
        {
            // The trace context wraps the whole build. Any failure outside the two update sections
            // is traced and then rethrown, so the caller gets either the full log text or an
            // exception, never part of the text.
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    // The printer is built from this list before any column is added. The Add
                    // calls below set the columns, and their order is the order of the columns in
                    // the title line and in every entry line.
                    List<PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>> fieldList = new List<PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>>();
                    PrintDataCsv<TransferMovementResult> oPrintDataCsv = new PrintDataCsv<TransferMovementResult>(fieldList);

                    // Log in stringa da salvare su file
                    StringBuilder sb = new StringBuilder();
                    // The date and time come from the local clock and use the current culture's
                    // short date and long time formats, so this header line looks different on
                    // machines with different regional settings.
                    sb.Append("Data: ");
                    sb.Append(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString());
                    sb.Append(Environment.NewLine);
                    sb.Append("Modalità: ");
                    // The preview flag only changes this label. The entry table and the update
                    // sections are built the same way in preview mode and in real mode.
                    if (pTransferResult.TransferMovementHeader.Preview)
                        sb.Append("anteprima");
                    else
                        sb.Append("reale");
                    sb.Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                    // For a Delete run, the rows carry no source or destination case number. The
                    // case numbers and invoice issuers are printed once in the header block below
                    // instead. Every other run type puts the source and destination case numbers
                    // on each row and prints no header block.
                    if (pTransferResult.TransferMovementHeader.Type == TransferMovementQueryType.Delete)
                    {
                        // Nella delete movimenti c non ha senso indicare la pratica di destinazione
                        fieldList.Add(new FieldMovId());
                        fieldList.Add(new FieldActivity());
                        fieldList.Add(new FieldTask());
                        fieldList.Add(new FieldMovDate());
                        fieldList.Add(new FieldMovDesc());
                        fieldList.Add(new FieldUsername());
                        fieldList.Add(new FieldServiceCode());
                        fieldList.Add(new FieldActivityDest());
                        fieldList.Add(new FieldTaskDest());
                        fieldList.Add(new FieldAssignOperatorToInvoiceIssuerReq());
                        fieldList.Add(new FieldAssignOperatorToInvoiceIssuerDone());
                        fieldList.Add(new FieldAssignOperatorToInvoiceIssuerDate());
                        fieldList.Add(new FieldAssignOperatorToPracticeReq());
                        fieldList.Add(new FieldAssignOperatorToPracticeDone());
                        fieldList.Add(new FieldResult());

                        // This block is written only for Delete. It shows the source and
                        // destination case year/number and the invoice issuer of each, taken from
                        // the run header.
                        sb.Append("Da: ");
                        sb.Append(Environment.NewLine);
                        sb.Append("Pratica: " + pTransferResult.TransferMovementHeader.SourcePracticeYNr);
                        sb.Append(Environment.NewLine);
                        sb.Append("Soggetto fatturante: " + pTransferResult.TransferMovementHeader.SourceInvoiceIssuer);
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                        sb.Append("A: ");
                        sb.Append(Environment.NewLine);
                        sb.Append("Pratica: " + pTransferResult.TransferMovementHeader.DestPracticeYNr);
                        sb.Append(Environment.NewLine);
                        sb.Append("Soggetto fatturante: " + pTransferResult.TransferMovementHeader.DestInvoiceIssuer);
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                    }
                    else
                    {
                        // The non-Delete column order is id, source case, source activity and
                        // task, date, description, operator, service code, destination case,
                        // activity and task, the operator-assignment columns, then the result.
                        // Keep it in step with the Delete list above, which only drops the two
                        // case columns.
                        fieldList.Add(new FieldMovId());
                        fieldList.Add(new FieldPracticeYNr());
                        fieldList.Add(new FieldActivity());
                        fieldList.Add(new FieldTask());
                        fieldList.Add(new FieldMovDate());
                        fieldList.Add(new FieldMovDesc());
                        fieldList.Add(new FieldUsername());
                        fieldList.Add(new FieldServiceCode());
                        fieldList.Add(new FieldPracticeDestYNr());
                        fieldList.Add(new FieldActivityDest());
                        fieldList.Add(new FieldTaskDest());
                        fieldList.Add(new FieldAssignOperatorToInvoiceIssuerReq());
                        fieldList.Add(new FieldAssignOperatorToInvoiceIssuerDone());
                        fieldList.Add(new FieldAssignOperatorToInvoiceIssuerDate());
                        fieldList.Add(new FieldAssignOperatorToPracticeReq());
                        fieldList.Add(new FieldAssignOperatorToPracticeDone());
                        fieldList.Add(new FieldResult());
                    }
                    // The title line is written first, and each entry line is preceded by a
                    // newline. With an empty result list, the table is just the title line.
                    sb.Append(oPrintDataCsv.GetTitlePad());
                    sb.Append(Environment.NewLine);
                    foreach (TransferMovementResult oFI in pTransferResult)
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(oPrintDataCsv.GetValuePad(oFI));
                    }
                    sb.Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                    sb.Append("Aggiornamento dati economici");
                    sb.Append(Environment.NewLine);
                    // Each case whose financial figures were updated gets one line: year/number,
                    // id in parentheses, then the update result.
                    foreach (TransferMovementResultList.PracticeUpdate oUp in pTransferResult.UpdateTimeList)
                    {
                        // Each line has its own try, so one bad entry, such as a null
                        // UpdateTimeResult, writes an error note and the loop goes on with the
                        // next case. The note has no newline after it, so the next case's line
                        // follows on the same text line.
                        try
                        {
                            sb.Append("Pratica: " + oUp.YNr +"("+oUp.Id + ") " + oUp.UpdateTimeResult.Result);
                            sb.Append(Environment.NewLine);
                        }
                        catch(Exception ex)
                        {
                            sb.Append(" Error in Aggiornamento dati economici log: " + ex.Message);
                        }
                    }

                    // The outer try also covers a failure in reading UpdateStatusList itself. The
                    // error is written into the log, and the text already built is still returned.
                    try
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                        sb.Append("Aggiornamento stato lavoro");
                        sb.Append(Environment.NewLine);

                        foreach (TransferMovementResultList.PracticeStatus oUp in pTransferResult.UpdateStatusList)
                        {
                            try
                            {
                                // Each work status line shows year/number, the case id in
                                // parentheses, the action taken, then its result.
                                sb.Append("Pratica: " + oUp.YNr + "(" + oUp.PracticeId + ") " + oUp.UpdateStatus.Action + " - " + oUp.UpdateStatus.Result);
                                sb.Append(Environment.NewLine);
                            }
                            catch (Exception ex)
                            {
                                sb.Append(" Error in Aggiornamento stato lavoro log: " + ex.Message);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        sb.Append(" Error in Aggiornamento stato lavoro log: " + ex.Message);
                    }
                    // Errors raised inside the two update sections are written into the text and
                    // never reach the outer catch. Only failures in the header or entry table are
                    // traced and rethrown.
                    return sb.ToString();
                }
                catch (Exception ex)
                {
                    // The error is traced here and then rethrown with its original stack.
                    tc.TraceError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Converte true o false in S o N
        /// </summary>
        /// <param name="b">Booleano</param>
        /// <returns>Stringa</returns>
        private static string BoolToYN(bool b)
        {
            // True becomes "S" and false becomes "N". This keeps the request flags to one
            // character inside their 6-wide columns.
            if (b)
                return "S";
            else
                return "N";
        }

        /// <summary>
        /// Colonna anno-nr pratica origine
        /// </summary>
        public class FieldPracticeYNr : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna anno-nr pratica origine
            /// </summary>
            public FieldPracticeYNr()
            {
                // Pad is the column width handed to the printer. The title and every value in this
                // column are laid out to this width.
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
            public override string GetValue(TransferMovementResult o)
            {
                // Year and number are joined with a slash, so year 2023 and number 15 give
                // "2023/15", which fits the 9-wide column.
                return o.Movement.PraticaAnno + "/" + o.Movement.PraticaNr;
            }
        }
        /// <summary>
        /// Colonna attività
        /// </summary>
        public class FieldActivity : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna attività
            /// </summary>
            public FieldActivity()
            {
                this.Pad = 7;
            }
            /// <summary>
            /// Titolo della colonna attività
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
            public override string GetValue(TransferMovementResult o)
            {
                return o.Movement.AttivitaId.ToString();
            }
        }
        /// <summary>
        /// Colonna lavoro
        /// </summary>
        public class FieldTask : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna lavoro
            /// </summary>
            public FieldTask()
            {
                this.Pad = 7;
            }
            /// <summary>
            /// Titolo della colonna lavoro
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
            public override string GetValue(TransferMovementResult o)
            {
                return o.Movement.LavoroId.ToString();
            }
        }
        /// <summary>
        /// Colonna pratica dest
        /// </summary>
        public class FieldPracticeDest : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna pratica dest
            /// </summary>
            public FieldPracticeDest()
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
            public override string GetValue(TransferMovementResult o)
            {
                // This column shows the numeric destination case id. The "Pr" column in the row
                // layouts above comes from FieldPracticeDestYNr, which shares this title.
                return o.DestPracticeId.ToString();
            }
        }

        /// <summary>
        /// Colonna anno-nr pratica destinazione
        /// </summary>
        public class FieldPracticeDestYNr : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna anno-nr pratica dest
            /// </summary>
            public FieldPracticeDestYNr()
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
            public override string GetValue(TransferMovementResult o)
            {
                // The destination year/number string is printed as it is, with no null check. A
                // null value gives an empty cell when appended.
                return o.DestPracticeYNr;
            }
        }

        /// <summary>
        /// Colonna attività dest
        /// </summary>
        public class FieldActivityDest : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna attività dest
            /// </summary>
            public FieldActivityDest()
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
            public override string GetValue(TransferMovementResult o)
            {
                return o.DestActivityId.ToString();
            }
        }
        /// <summary>
        /// Colonna lavoro dest
        /// </summary>
        public class FieldTaskDest : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna lavoro dest
            /// </summary>
            public FieldTaskDest()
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
            public override string GetValue(TransferMovementResult o)
            {
                return o.DestTaskId.ToString();
            }
        }
        /// <summary>
        /// Colonna result
        /// </summary>
        public class FieldResult : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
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
            public override string GetValue(TransferMovementResult o)
            {
                // The cell shows the result enum's name. Only a non-success result with a code
                // gets the code added in parentheses, for example "Error(42)". A success never
                // shows a code, even when one is set.
                string s = o.Result.ToString();
                if (o.Result != TransferMovementResultType.Success)
                {
                    if (o.ResultCode != null)
                    {
                        s = s + "(" + o.ResultCode.ToString() + ")";
                    }
                }
                return s;
            }
        }

        /// <summary>
        /// Colonna AssignOperatorToInvoiceIssuerReq
        /// </summary>
        public class FieldAssignOperatorToInvoiceIssuerReq : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna AssignOperatorToInvoiceIssuerReq
            /// </summary>
            public FieldAssignOperatorToInvoiceIssuerReq()
            {
                this.Pad = 6;
            }
            /// <summary>
            /// Titolo della colonna AssignOperatorToInvoiceIssuerReq
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "SF_r";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                // This is the request flag for assigning the operator to the invoice issuer. It is
                // printed as S or N, and the outcome of the assignment is in the next column.
                return BoolToYN(o.AssignOperatorToInvoiceIssuerReq);
            }
        }

        /// <summary>
        /// Colonna AssignOperatorToInvoiceIssuerDone
        /// </summary>
        public class FieldAssignOperatorToInvoiceIssuerDone : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna AssignOperatorToInvoiceIssuerDone
            /// </summary>
            public FieldAssignOperatorToInvoiceIssuerDone()
            {
                this.Pad = 12;
            }
            /// <summary>
            /// Titolo della colonna AssignOperatorToInvoiceIssuerDone
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "SF_f";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                // The outcome is printed through ToString and has a wider column (12) than the S/N
                // request column.
                return o.AssignOperatorToInvoiceIssuerDone.ToString();
            }
        }


        /// <summary>
        /// Colonna AssignOperatorToInvoiceIssuerDate
        /// </summary>
        public class FieldAssignOperatorToInvoiceIssuerDate : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna AssignOperatorToInvoiceIssuerDate
            /// </summary>
            public FieldAssignOperatorToInvoiceIssuerDate()
            {
                this.Pad = 11;
            }
            /// <summary>
            /// Titolo della colonna AssignOperatorToInvoiceIssuerDate
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "SF_data";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                // When no assignment date is set, the cell is empty. Otherwise the time of day is
                // dropped and the date is printed in the current culture's short format.
                if (o.AssignOperatorToInvoiceIssuerDate == null)
                    return string.Empty;
                else
                    return o.AssignOperatorToInvoiceIssuerDate.Value.Date.ToShortDateString();
            }
        }


  





        /// <summary>
        /// Colonna AssignOperatorToPracticeReq
        /// </summary>
        public class FieldAssignOperatorToPracticeReq : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna AssignOperatorToPracticeReq
            /// </summary>
            public FieldAssignOperatorToPracticeReq()
            {
                this.Pad = 6;
            }
            /// <summary>
            /// Titolo della colonna AssignOperatorToPracticeReq
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "PR_r";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                return BoolToYN(o.AssignOperatorToPracticeReq);
            }
        }

        /// <summary>
        /// Colonna AssignOperatorToPracticeDone
        /// </summary>
        public class FieldAssignOperatorToPracticeDone : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna AssignOperatorToPracticeDone
            /// </summary>
            public FieldAssignOperatorToPracticeDone()
            {
                this.Pad = 12;
            }
            /// <summary>
            /// Titolo della colonna AssignOperatorToPracticeDone
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "PR_f";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                return o.AssignOperatorToPracticeDone.ToString();
            }
        }

        /// <summary>
        /// Colonna data del movimento
        /// </summary>
        public class FieldMovDate : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna data del movimento
            /// </summary>
            public FieldMovDate()
            {
                this.Pad = 11;
            }
            /// <summary>
            /// Titolo della colonna data mov
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Data mov.";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                // Only the date part of the entry's start date and time is printed.
                return o.Movement.DataOraInizio.Date.ToShortDateString();
            }
        }
        /// <summary>
        /// Colonna id del movimento
        /// </summary>
        public class FieldMovId : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna id del movimento
            /// </summary>
            public FieldMovId()
            {
                this.Pad = 8;
            }
            /// <summary>
            /// Titolo della colonna id
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Id";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                return o.Movement.Id.ToString();
            }
        }
        /// <summary>
        /// Colonna username del movimento
        /// </summary>
        public class FieldUsername : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna username del movimento
            /// </summary>
            public FieldUsername()
            {
                // Operator and description both get 50-wide columns, the widest in the table.
                this.Pad = 50;
            }
            /// <summary>
            /// Titolo della colonna username
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Operatore";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                return o.Movement.OperatoreUsername.ToString();
            }
        }
        /// <summary>
        /// Colonna durata del movimento
        /// </summary>
        public class FieldDurata : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna durata del movimento
            /// </summary>
            public FieldDurata()
            {
                this.Pad = 11;
            }
            /// <summary>
            /// Titolo della colonna durata
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Durata.";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                // Durata is taken as minutes and turned into ticks. For example, 90 prints as
                // "01:30:00" and 1470 prints as "1.00:30:00".
                TimeSpan t = new TimeSpan(o.Movement.Durata * TimeSpan.TicksPerMinute);
                return t.ToString();
            }
        }
        /// <summary>
        /// Colonna codice prestazione
        /// </summary>
        public class FieldServiceCode : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna codice prestazione
            /// </summary>
            public FieldServiceCode()
            {
                this.Pad = 7;
            }
            /// <summary>
            /// Titolo della colonna prest
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Prest.";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                // The service code is printed as it is, so a null code gives an empty cell.
                return o.Movement.CodicePrestazione;
            }
        }
        /// <summary>
        /// Colonna descrizione del movimento
        /// </summary>
        public class FieldMovDesc : PrintDataCsv<TransferMovementResult>.Field<TransferMovementResult>
        {
            /// <summary>
            /// Colonna descrizione del movimento
            /// </summary>
            public FieldMovDesc()
            {
                this.Pad = 50;
            }
            /// <summary>
            /// Titolo della colonna descrizione mov
            /// </summary>
            /// <returns>Titolo della colonna</returns>
            public override string GetTitle()
            {
                return "Descrizione mov";
            }
            /// <summary>
            /// Valore da scrivere nella colonna della riga
            /// </summary>
            /// <param name="o">Riga</param>
            /// <returns>Valore</returns>
            public override string GetValue(TransferMovementResult o)
            {
                return o.Movement.Descrizione;
            }
        }
        
    }
}
