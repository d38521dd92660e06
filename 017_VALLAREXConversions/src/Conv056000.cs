/*
 * Brings the database to release 05.60.00 by applying this release's embedded delta scripts and
 * then recording the reached version, all inside one transaction that is committed only after
 * every step succeeds. On any exception it writes the error to the log, rolls the transaction back
 * and rethrows, so the caller still sees the failure.
 */
#region Using directives

using System;
using VALLAREX.Utils.Trace;
using System.Diagnostics;

#endregion


namespace VALLAREX.Conversions
{
    /// <summary>
    /// Descrizione di riepilogo per Conv056000.
    /// </summary>
    internal class Conv056000 : Conversion, IConversion
    {
        #region Costruttore/distruttore

        /// <summary>
        /// Leaves the database handler, log and version store unset, so CosmoInstance must be
        /// called before Update.
        /// </summary>
        public Conv056000()
        {

        }

        public Conv056000(DBHandler pDBH, LogWriter pLog)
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

        #endregion
    }
}
