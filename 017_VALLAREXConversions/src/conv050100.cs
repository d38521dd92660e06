using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// La classe implementa la conversione dalla versione successiva a quella precedente del	database mail.
    /// Ci sono 2 mail più importanti:
    /// Nella versione 07 la pk è id_message,seqmsg,version e le FK sono state messe idstudio,id_message e idstudio,id_message,seqmsg,version
    /// poi sono state aggiunte colonne,quelle definite not null sono a default di stringa vuota
    /// </summary>
    class Conv050100 : Conversion, IConversion
    {
        /// <summary>Costruttore non invocabile, ecvitato di usare</summary>
        public Conv050100()
        {
        }

        /// <summary>Costruttore con default</summary>
        public Conv050100(DBHandler pDBH,
            LogWriter pLog)
            : base(pDBH, pLog)
        { }

        ///<summary>
        ///Aggiorna il database Mail. </summary>
        public override bool Update()
        {
            // The scripts and base.Update run in one transaction. Any error is logged, rolled back
            // and rethrown. The return value is always false.
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool ret = false;
                try
                {
                    _SmartTransaction = _dbh.BeginTransaction();
                    UpdateViaEmbeddedDeltasScripts();
                    base.Update();

                    _SmartTransaction.Commit();
                }
                catch (Exception exc)
                {
                    _log.WriteException(exc);
                    // This is null if BeginTransaction threw.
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
