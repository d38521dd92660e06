/*
 * Brings a database to release 05.00.00 inside one transaction. It runs embedded delta scripts and
 * calls the base Update between steps, and on a Win32 COBOL server it applies step 2 when the
 * version or internal counter shows that step is missing. Two private helpers build an Access
 * database path and a Jet OLE DB connection string for it.
 */
using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.Cosmo.Interop;
using System.IO;
using VALLAREX.Cosmo;
using VALLAREX.Cosmo.Business;
using VALLAREX.Configuration;
using VALLAREX.Utils;
using VALLAREX.Utils.Computer;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// La classe implementa la conversione dalla versione successiva a quella precedente del
    /// database jobs. 
    /// Database non viene ancora gestito dal Conversion Framework.
    /// </summary>
    class Conv050000 : Conversion, IConversion
    {
        /// <summary>Costruttore non invocabile</summary>
        public Conv050000()
        {
        }

        /// <summary>Costruttore con default</summary>
        public Conv050000(DBHandler pDBH,
            LogWriter pLog)
            : base(pDBH, pLog)
        { }

        public override bool Update()
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool ret = false;
                try
                {
                    string lVer = _cosmo.GetVersion();
                    int lIntern = _cosmo.Internal();

                    _SmartTransaction = _dbh.BeginTransaction();
                    // The overload with 2 runs before the step-2 check. The parameterless pass
                    // runs only after that check.
                    UpdateViaEmbeddedDeltasScripts(2);
                    base.Update();

                    // Read again after the first script pass and base.Update, so the check below
                    // sees the state those calls left.
                    lVer = _cosmo.GetVersion();
                    lIntern = _cosmo.Internal();

                    SystemServices lss = new SystemServices();
                    // Step 2 is only considered for a Win32 COBOL server. On any other family,
                    // INTERN and NOTE are left unchanged.
                    if (lss.GetCobolServerOperatingSystem() == OperatingSystemFamily.Win32)
                    {
                        // Step 2 runs when the version differs from "05.00.00", or when it matches
                        // but the internal counter is below 2. For example, "05.00.00" with 1 runs
                        // it and "05.00.00" with 2 skips it.
                        if (lVer != "05.00.00")
                        {
                            Upd0002();
                            INTERN = 2;
                            NOTE = "Aggiornamento release 05.00.00";
                        }
                        else
                        {
                            if (lIntern < 2)
                            {
                                Upd0002();
                                INTERN = 2;
                                NOTE = "Aggiornamento release 05.00.00";
                            }
                        }
                    }

                    // Called after INTERN and NOTE may have been set, so this base.Update sees the
                    // step-2 values.
                    base.Update();

                    UpdateViaEmbeddedDeltasScripts();
                    base.Update();

                    _SmartTransaction.Commit();
                }
                catch (Exception exc)
                {

                    // Any failure is logged, the transaction is rolled back when one was begun,
                    // and the exception is rethrown. ret is never changed, so a normal return is
                    // false.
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

        private string pfGetAccessDBPath()
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext())
            {
                string lAccessDB = null;
                string lfilename = "anagdb";

                // A configured DbAnagrafico path is returned as read. Only when GetParameter
                // returns false is the path rebuilt from the CosmoLocale server directory.
                if (!VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "DbAnagrafico", "path", "",
                                                            VALLAREXConfigStorage.PARAMETER_TYPE.USER_PARAMETER, ref lAccessDB))
                {
                    // Legge la path COSMOLOCALE per ricostruire il path del mdb
                    string lDir = CosmoNetServices.ServerPathCosmoLocale;


                    lAccessDB = Env.PreparePath(lDir, "arc", "dati") + @"\" + lfilename + ".mdb";
                    // A rebuilt path that does not name an existing file yields null, so callers
                    // must handle a null result.
                    if (!System.IO.File.Exists(lAccessDB))
                    {
                        lTraceContextProcInvocation.TraceMessage("File " + lAccessDB + " does not exists. returning null", System.Diagnostics.TraceEventType.Warning);
                        lAccessDB = null;
                    }
                }
                return lAccessDB;

            }
        }

        private string pfGetAccessStringConnection(string pNomeDB)
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                try
                {
                    // The path is appended unquoted. For example, pNomeDB "anagdb.mdb" gives this
                    // prefix followed directly by anagdb.mdb.
                    string lret = @"Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";

                    lret = lret + pNomeDB;

                    lTraceContextProcInvocation.TraceMessage("StringConnection=" + lret);

                    return lret;
                }
                catch (Exception exc)
                {
                    lTraceContextProcInvocation.TraceError(exc);
                    throw;
                }
            }
        }

        private void Upd0002()
        {
        }
    }
}
