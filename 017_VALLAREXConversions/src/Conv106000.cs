/*
 * Brings the database to release 10.60.00: it applies the embedded delta scripts for this release
 * and records the resulting version inside a single transaction. Commit happens only after both
 * steps succeed; any exception is logged, the transaction is rolled back and the exception is
 * rethrown.
 */
#region Using directives

using System;
using VALLAREX.Utils.Trace;
using System.Diagnostics;

#endregion


namespace VALLAREX.Conversions
{
    /// <summary>
    /// Descrizione di riepilogo per Conv106000.
    /// </summary>
    internal class Conv106000 : Conversion, IConversion
    {
        #region Costruttore/distruttore

        /// <summary>
        /// Without arguments no handler, log or version store is set, so CosmoInstance has to run
        /// before Update.
        /// </summary>
        public Conv106000()
        {

        }

        public Conv106000(DBHandler pDBH, LogWriter pLog)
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
