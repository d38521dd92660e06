namespace VALLAREX.Conversions
{
    using System;

    using VALLAREX.DataAccess;
    using VALLAREX.DataAccess.Core;
    using VALLAREX.DataAccess.Utils;
    using VALLAREX.Utils;
    using VALLAREX.Utils.Trace;
    using VALLAREX.Cosmo.Business;

    /// <summary>
    /// Conversion class for version 1.10.00
    /// </summary>
    internal class Conv110000 : Conversion, IConversion
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public Conv110000()
        {
        }

        /// <summary>
        /// Constructor with DBHandler and LogWriter parameters
        /// </summary>
        /// <param name="pDBH">DBHandler</param>
        /// <param name="pLog">LogWriter</param>
        public Conv110000(DBHandler pDBH, LogWriter pLog)
            : base(pDBH, pLog)
        {
        }

        /// <summary>
        /// Update method
        /// </summary>
        /// <returns>true if successful</returns>
        public override bool Update()
        {
            using (TraceContext _tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {

                bool bret = false;

                try
                {
                    // The transaction is kept in a field, presumably so the script updates and the
                    // common conversion run within it.
                    _SmartTransaction = _dbh.BeginTransaction();

                    // trigger specific stuff updates
                    // this block contain all updates based on scripts
                    UpdateViaEmbeddedDeltasScripts();

                    // GetVersion and Internal run after the delta scripts and before the common
                    // conversion. Keep this order.
                    _cosmo.GetVersion();
                    _cosmo.Internal();

                    // do the common conversion
                    base.Update();

                    _SmartTransaction.Commit();
                }
                catch (Exception ex)
                {
                    _log.WriteException(ex);
                    // Rollback happens before rethrowing. throw keeps the original stack trace.
                    if (_SmartTransaction != null)
                        _SmartTransaction.Rollback();
                    throw;
                }

                // bret is never set to true, so a successful run returns false. A failure is
                // reported by the rethrown exception.
                return bret;
            }
        }
    }
}
