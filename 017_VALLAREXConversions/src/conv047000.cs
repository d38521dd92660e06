using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// La classe implementa la conversione dalla versione successiva a quella precedente del
    /// database schedulazioni. 
    /// Database non viene ancora gestito dal Conversion Framework.
    /// </summary>
    class Conv047000 : Conversion, IConversion
    {
        /// <summary>Costruttore non invocabile</summary>
        public Conv047000()
        {
        }

        /// <summary>Costruttore con default</summary>
        public Conv047000(DBHandler pDBH,
            LogWriter pLog)
            : base(pDBH, pLog)
        { }

        public override bool Update()
        {
            bool ret = false;
            try
            {
                // These are called before the transaction with results discarded. A failure
                // propagates after logging.
                _cosmo.GetVersion();
                _cosmo.Internal();
                _SmartTransaction = _dbh.BeginTransaction();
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
}
