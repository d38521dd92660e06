/*
 * Upgrades the database by running the embedded delta scripts and then base.Update, both before
 * the commit of a single transaction. Any exception is logged, the transaction is rolled back if
 * one was opened, and the exception is rethrown. The whole call runs inside an informational trace
 * context.
 */
using System;

using VALLAREX.DataAccess.Core;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// Summary description for Conv060000.
    /// </summary>
    internal class Conv060000 : Conversion, IConversion
    {
        // 01. Base constructors ----------------------------------------------
        public Conv060000() { }

        public Conv060000(DBHandler pDBH, LogWriter pLog)
            : base(pDBH, pLog)
        { }

        // 02. Public methods
        public override bool Update()
        {
            using (new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool abort = false;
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
                    // The null check covers a failure inside BeginTransaction itself, when no
                    // transaction was assigned.
                    if (_SmartTransaction != null)
                        _SmartTransaction.Rollback();
                    throw;
                }
                return abort;
            }
        }
    }
}
