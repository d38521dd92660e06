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
    class Conv074000 : Conversion, IConversion
    {
        /// <summary>Costruttore non invocabile, ecvitato di usare</summary>
        public Conv074000()
        {
        }

        /// <summary>Costruttore con default</summary>
        public Conv074000(DBHandler pDBH,
            LogWriter pLog)
            : base(pDBH, pLog)
        { }

        ///<summary>
        ///Aggiorna il database Mail. </summary>
        public override bool Update()
        {
            // The delta scripts and base.Update share one transaction. Any failure is logged,
            // rolled back and rethrown, so the step is applied whole or not at all. The method
            // returns false even on success, so failure is signalled only by the exception.
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool ret = false;
                try
                {
                    _SmartTransaction = _dbh.BeginTransaction();
                    // niente indici e pk e fk solo nuovie colonne e indici  
                    // questo metodo si avvale del manifest x capire quali sono le colonne da aggiungere
                    // abbandono l'approccio col drop e aggiungo sempre solo le colonne
                    UpdateViaEmbeddedDeltasScripts();
                    // Runs after the scripts inside the same transaction, so a rollback also
                    // discards whatever it wrote.
                    base.Update();

                    _SmartTransaction.Commit();
                }
                catch (Exception exc)
                {
                    _log.WriteException(exc);
                    // The null check covers the case where BeginTransaction itself threw.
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
