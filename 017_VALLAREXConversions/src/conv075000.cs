/*
 * Runs the embedded delta scripts for this step and records the result through the base Update.
 * Both run inside one transaction that is rolled back if either fails.
 */
using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// Aggiunge solo png,jpg,gif ai mime riconosciuti dal server
    /// </summary>
    class Conv075000 : Conversion, IConversion
    {
        /// <summary>Costruttore non invocabile, ecvitato di usare</summary>
        public Conv075000()
        {
        }

        /// <summary>Costruttore con default</summary>
        public Conv075000(DBHandler pDBH,
            LogWriter pLog)
            : base(pDBH, pLog)
        { }

        ///<summary>
        ///Aggiorna il campo prtorientation del database </summary>
        public override bool Update()
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool ret = false;
                try
                {
                    // Scripts and base.Update share this transaction, so a failure in either
                    // leaves nothing committed.
                    _SmartTransaction = _dbh.BeginTransaction();
                    UpdateViaEmbeddedDeltasScripts();
                    base.Update();

                    _SmartTransaction.Commit();
                }
                catch (Exception exc)
                {
                    // The exception is logged and rethrown after rollback. ret stays false, so a
                    // normal return is false.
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
    }
}
