/*
 * Updates a database to release 07.60.00 inside one transaction. A first script pass runs, then
 * step 3 renumbers studio.progressionreport rows per idstudio into periodicita, then a second
 * script pass runs. Whether step 3 runs depends on the version and internal counter read after the
 * first pass.
 */
using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.Cosmo.Interop;
using System.Data;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// Aggiorna la nuove colona dela tabella cosmo nel valore richuesto sia dal tipo la tabella cospagemap
    /// </summary>
    class Conv076000 : Conversion, IConversion
    {
        /// <summary>Costruttore non invocabile, ecvitato di usare</summary>
        public Conv076000()
        {
        }

        /// <summary>Costruttore con default</summary>
        public Conv076000(DBHandler pDBH,
            LogWriter pLog)
            : base(pDBH, pLog)
        { }

        ///<summary>
        ///Aggiorna il database Mail. </summary>
        public override bool Update()
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool ret = false;
                try
                {
                    _SmartTransaction = _dbh.BeginTransaction();
                    UpdateViaEmbeddedDeltasScripts(3);
                    base.Update();

                    int lIntern = _cosmo.Internal();
                    string lVer = _cosmo.GetVersion();

                    // Step 3 runs for any version other than "07.60.00". For "07.60.00" it runs
                    // only while the internal counter is below 3, so "07.60.00" with 3 skips it.
                    if (lVer != "07.60.00")
                    {
                        Upd0003();
                        INTERN = 3;
                        NOTE = "Aggiornamento release 07.60.00";
                        // Called right after INTERN and NOTE are set, so base.Update sees them.
                        base.Update();
                    }
                    else if (lVer == "07.60.00" && lIntern < 3)
                    {
                        Upd0003();
                        INTERN = 3;
                        NOTE = "Aggiornamento release 07.00.00";
                        base.Update();
                    }
                    // The parameterless pass runs on every path, after the step-3 decision.
                    UpdateViaEmbeddedDeltasScripts();
                    base.Update();

                    _SmartTransaction.Commit();
                }
                catch (Exception exc)
                {
                    _log.WriteException(exc);
                    if (_SmartTransaction != null)
                    {
                        _SmartTransaction.Rollback();
                    }
                    throw;
                }
                return ret;
            }
        }

        private void Upd0003()
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                // Rows are ordered only by idstudio, so within one idstudio the numbering follows
                // the order the database returns.
                string lSql = "select idstudio,id from studio.progressionreport order by idstudio";
                SmartDataAdapter lAdapter = _dbh.Connection.CreateDataAdapter(lSql);
                SmartCommand lCmd = _dbh.GetCommand("");
                DataTable ltable = new DataTable();
                lAdapter.Fill(ltable);
                // The sentinel makes the first row start a new group unless its idstudio equals
                // the sentinel.
                string lcurrid = "---------------";
                int lperiodity = 0;
                foreach (DataRow lrow in ltable.Rows)
                {
                    // The counter restarts at each new idstudio. Rows (A,10), (A,11), (B,12) get
                    // periodicita 1, 2 and 1.
                    if (lcurrid != (lrow["idstudio"] as string))
                    {
                        lcurrid = (lrow["idstudio"] as string);
                        lperiodity = 0;
                    }
                    lperiodity++;
                    // Issues one UPDATE per row, reusing the same command with a new CommandText
                    // each time.
                    lCmd.CommandText = "update studio.progressionreport set periodicita=" + lperiodity + " where id=" + (lrow["id"].ToString());
                    lCmd.ExecuteNonQuery();

                }
            }
        }
    }
}
