/*
 * Upgrades the database to release 05.70.00 in three stages inside one transaction: delta scripts
 * below internal 4, a coded data fix that stamps internal 4, then the remaining delta scripts. The
 * version is written after each stage through base.Update, so the INTERN and NOTE values left by
 * each delta run or by the fix are recorded in turn. The fix fills empty or null pathsis values in
 * cosmonet.studio with an arc/sis folder under the configured default root path.
 */
#region Using directives
using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.Utils.Trace;
using System.Diagnostics;
#endregion


namespace VALLAREX.Conversions
{
    /// <summary>
    /// Descrizione di riepilogo per Conv057000.
    /// </summary>
    internal class Conv057000 : Conversion, IConversion
    {
        #region Costruttore/distruttore

        public Conv057000()
        {

        }

        public Conv057000(DBHandler pDBH, LogWriter pLog)
            : base(pDBH, pLog)
        {
        }

        #endregion


        #region Metodi

        public override bool Update()
        {
            using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool result = false;
                try
                {
                    _SmartTransaction = _dbh.BeginTransaction();
                    // Stops before internal 4 so that the coded fix below runs between the earlier
                    // and the later scripts.
                    UpdateViaEmbeddedDeltasScripts(4);
                    base.Update();
                    _cosmo.GetVersion();
                    int intern = _cosmo.Internal();
                    // Runs the fix only when the stored internal number is below 4, so a rerun
                    // after internal 4 was recorded skips it.
                    if (intern < 4)
                    {
                        Upd0004();
                        INTERN = 4;
                        NOTE = "Aggiornamento release 05.70.00";
                    }
                    base.Update();
                    UpdateViaEmbeddedDeltasScripts();
                    base.Update();

                    _SmartTransaction.Commit();
                }
                catch (Exception ex)
                {
                    _log.WriteException(ex);
                    if (_SmartTransaction != null)
                    {
                        _SmartTransaction.Rollback();
                    }
                    throw;
                }
                return result;
            }
        }

        private void Upd0004()
        {
            using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                SmartCommand dbc = _dbh.Connection.CreateCommand("select cast(count(*) as int) from cosmonet.studio where pathsis is null or pathsis=''");
                int existsnullval = (int)dbc.ExecuteScalar();
                if (existsnullval == 0)
                {
                    tc.TraceMessage("No rows with arcsis null", TraceEventType.Information);
                    return;
                }

                string lpathanag = VALLAREX.Cosmo.Business.CosmoDataManager.GetConfiguredCosmoDataManager().GetCobolRootPaths().PathDefault;
                tc.TraceMessage("lpathanag=" + lpathanag, TraceEventType.Information);
                // Picks the separator from the root path itself: /usr/cosmo becomes
                // /usr/cosmo/arc/sis, while C:\cosmo becomes C:\cosmo\arc\sis.
                if (lpathanag.Contains("/"))
                {
                    lpathanag += "/arc/sis";
                }
                else
                {
                    lpathanag += "\\arc\\sis";
                }
                tc.TraceMessage("lpath=" + lpathanag, TraceEventType.Information);

                // Reuses the counting command with new text; the same null-or-empty condition
                // limits the update to the rows the count found.
                dbc.CommandText =
@"update cosmonet.studio set pathsis=:pathsis where pathsis is null or pathsis=''";

                dbc.Parameters.Add(dbc.CreateParameter("pathsis", SmartDbType.VarChar, lpathanag));
                dbc.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
