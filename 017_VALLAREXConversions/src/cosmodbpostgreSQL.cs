/*
 * Implements the PostgreSQL side of the Cosmo database conversions through Npgsql. It checks that
 * the schema and roles exist, creates the tablespace and the database, creates roles, and builds
 * the schema from SQL script files. Database errors arrive wrapped in SmartException. Each method
 * inspects the inner PostgresException's SqlState to decide whether a failure is only logged,
 * turned into a DataConversionException, or rethrown. CreateDatabase clears the Npgsql connection
 * pool and runs CheckConfiguration before any statement, and Build runs all of its scripts in one
 * transaction.
 */
using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Cosmo;
using VALLAREX.Cosmo.Business;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Computer;
using Npgsql;
using VALLAREX.Utils.Trace;
using VALLAREX.Configuration;

namespace VALLAREX.Conversions
{
    /// <summary>Istanza di database vero e proprio, la classe si occupa di tutte le conversioni
    /// sul database Cosmo</summary>
    public class CosmoDBPostGreSQL : CosmoDB
    {
        internal CosmoDBPostGreSQL(DBHandler pDBHandler, LogWriter pLog)
            : base(pDBHandler, pLog)
        {
        }

        public override bool CheckDbIntegrity()
        {
            bool ret = false;

            // SQL di test, 
            // se il DB non c'è la select lancia errore
            string lSql = @"SELECT COUNT(*) FROM cosmonet.version";
            // COUNT(*) comes back from PostgreSQL as bigint, which is why the scalar is unboxed as
            // Int64. A count of 0 returns false.
            SmartCommand lCmd = _dh.GetCommand(lSql);

            try
            {
                // se trova righe il DB c'è
                if ((Int64)lCmd.ExecuteScalar() > 0)
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            catch (SmartException exc)
            {
                // Only SmartException is caught. It is logged and the method returns false, so a
                // missing table and any other database error both read as a failed integrity
                // check, while other exception types propagate.
                PostgresException lNpgex = exc.InnerException as PostgresException;
                if (lNpgex != null)
                {
                    // 42P01: relation "cosmonet.version" does not exist
                    if (lNpgex.SqlState == "42P01")
                    {
                        _log.WriteWarning(Locale.COSMODB_MSG_ENTITADBCOSMOKO);
                    }
                    else
                    {
                        _log.WriteException(exc);
                    }
                }
                else
                {
                    _log.WriteException(exc);
                }
            }
            return ret;
        }

        /// <summary>
        /// Determine if the role exists on the server
        /// </summary>
        public override bool CheckUserExists(string pname)
        {
            // The count is cast to int in SQL because PostgreSQL returns COUNT(*) as bigint and
            // the result is unboxed as int. The role name is passed as a parameter, not spliced
            // into the text.
            SmartCommand lCmd = _dh.GetCommand("SELECT CAST(COUNT(*) as int) FROM pg_roles WHERE rolname = :name");
            lCmd.Parameters.Add(lCmd.CreateParameter("name", SmartDbType.String, pname));
            return (int)lCmd.ExecuteScalar() > 0;
        }

        public override void Build()
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                string lRet = string.Empty;
                // All four scripts share this transaction, so a failure in any of them rolls back
                // everything created before it.
                SmartTransaction lSmartTransaction = _dh.BeginTransaction();
                try
                {
                    // Creazione database vero e proprio
                    _dh.ExecuteScriptFile("bpoint.sql");
                    _dh.ExecuteScriptFile("bpgestudio.sql");
                    _log.WriteMessage(Locale.COSMODB_MSG_ENTITAOK);

                    // inserimento dati e software di base
                    PreProcessSQLOptions lRic = PreProcessSQLOptions.None;
                    // initdata.sql is the only script run with StandardSoftware preprocessing. The
                    // None assignment above is replaced before use.
                    lRic = PreProcessSQLOptions.StandardSoftware;
                    _dh.ExecuteScriptFile("initdata.sql", lRic);

                    _log.WriteMessage(Locale.COSMODB_MSG_INSDATIINIZOK);

                    // inserimento dati di storm
                    _dh.ExecuteScriptFile("storm.sql");
                    _log.WriteMessage(Locale.COSMODB_MSG_ENTITASTORMOK);

                    _log.WriteMessage(Locale.COSMODB_MSG_INSDATIINIZSTORMOK);

                    lSmartTransaction.Commit();
                }
                catch (Exception exc)
                {
                    // Logs a fixed message and the cause, rolls back, and rethrows as
                    // DataConversionException with code 1050, carrying the original exception.
                    _log.WriteException(Locale.COSMODB_MSG_CREAZDBKO);
                    _log.WriteException(exc);
                    if (lSmartTransaction != null)
                    {
                        lSmartTransaction.Rollback();
                    }
                    throw new DataConversionException(1050, Locale.COSMODB_MSG_BPOINTDBKO, exc);
                }
            }
        }

        #region create db panels
        public override void CreateDatabase(string pDataBaseName, string xplogin, string xpwd)
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                _log.WriteMessage("Enter CreateDatabase with dbname=" + pDataBaseName);
                // dato che la ConnectionFactory è static bisogna invocare il metodo del classica per la chiusura delle connessioni aperte dal classic.
                // sql express apre sempre anche piò di 1 connessione contempraneamente                
                CosmoDB.ClearConnectionPool(DbEngineType.Npgsql);

                // Runs before any statement. Whatever it throws is not caught in this method.
                CheckConfiguration();
                SmartCommand lCmd = _dh.GetCommand(string.Empty);

                string lSql = string.Empty;
                try
                {


                    // Builds the tablespace statement from SQL_TABLESPACE, with #datafolder#
                    // replaced by the data path written with forward slashes, e.g. a\b becomes
                    // a/b.
                    lSql = SQL_TABLESPACE;
                    string lDataFolder = GetDataPath(); // la path viene ricevuta dalla win reg o come parametro dal refresh senza \ finale
                    lDataFolder = lDataFolder.Replace("\\", "/"); // la path viene ricevuta dalla win reg o come parametro dal refresh senza \ finale
                    lSql = lSql.Replace("#datafolder#", lDataFolder);
                    lCmd.CommandText = lSql;
                    lCmd.ExecuteNonQuery();


                }
                catch (SmartException exc)
                {
                    // A tablespace failure never stops the method. The trace is written
                    // best-effort; then 42710 and non-PostgreSQL errors are logged as a warning
                    // and any other SqlState as an exception, and database creation is still
                    // attempted.
                    try
                    {
                        lTraceContextProcInvocation.TraceMessage("Errore creazione tablespace");
                        lTraceContextProcInvocation.TraceError(exc, System.Diagnostics.TraceEventType.Error);
                    }
                    catch { }
                    PostgresException myPGSQLExc = exc.InnerException as Npgsql.PostgresException;
                    if (myPGSQLExc != null)
                    {
                        if (myPGSQLExc.SqlState != "42710")
                        {
                            _log.WriteException(exc);
                        }
                        else
                        {
                            _log.WriteWarning(Locale.COSMODB_MSG_TABLESPACEKO);
                        }
                    }
                    else
                    {
                        _log.WriteWarning(Locale.COSMODB_MSG_TABLESPACEKO);
                    }
                }
                try
                {

                    // An existing database raises InteropException. That is not a SmartException,
                    // so it passes the catch below and reaches the caller.
                    if (!_dh.DatabaseExists(pDataBaseName))
                    {
                        lSql = "CREATE DATABASE #DB# WITH OWNER = wkiadmin ENCODING = 'UNICODE' TABLESPACE = wkicosmo";
                        // QuoteIdentifier lowercases and double-quotes the name. The owner
                        // wkiadmin and the tablespace wkicosmo are fixed in the statement.
                        lSql = lSql.Replace("#DB#", QuoteIdentifier(pDataBaseName));
                        lCmd.CommandText = lSql;
                        // Allows CREATE DATABASE up to 60 seconds.
                        lCmd.CommandTimeout = 60;
                        lCmd.ExecuteNonQuery();
                        // SET bytea_output = 'escape' required by postgresql 9
                        lCmd.CommandText = "SELECT version()";
                        string lver = lCmd.ExecuteScalar().ToString().ToLower();
                        lTraceContextProcInvocation.TraceMessage("lver=" + lver, System.Diagnostics.TraceEventType.Information);
                        // Only a version string starting with "postgresql 9." gets the setting.
                        // "PostgreSQL 9.6.2 on ..." lowercased matches, while "PostgreSQL 12.3
                        // ..." does not.
                        if (lver.StartsWith("postgresql 9."))
                        {
                            _log.WriteMessage("pg version >= 9.0 (" + lver + "). calling SET bytea_output TO 'escape' for the newly created db");
                            lTraceContextProcInvocation.TraceMessage("pg version >= 9.0 (" + lver + "). calling SET bytea_output TO 'escape' for the newly created db", System.Diagnostics.TraceEventType.Information);
                            // ALTER DATABASE stores the setting on the new database, so later
                            // sessions on it use escape output for bytea.
                            lCmd.CommandText = "ALTER DATABASE " + QuoteIdentifier(pDataBaseName) + " SET bytea_output TO 'escape'";
                            lCmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        throw new InteropException("Database " + pDataBaseName + " already exists");
                    }
                }
                catch (SmartException exc)
                {
                    // Here 42710 is logged and swallowed, 55006 becomes DataConversionException
                    // 1040, and every other SmartException, PostgreSQL or not, is rethrown
                    // unchanged.
                    PostgresException myPGSQLExc = exc.InnerException as Npgsql.PostgresException;
                    if (myPGSQLExc != null)
                    {
                        if (myPGSQLExc.SqlState == "42710")
                        {
                            _log.WriteException(exc);
                        }
                        // template1 is met by a other connection.the template cannot be associated as long there ar other attached session.
                        else if (myPGSQLExc.SqlState == "55006")
                        {
                            throw new DataConversionException(1040, Locale.COSMODB_MSG_DBTEMPLATE1KO);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>Racchiude il nome del database tra doppi apici, con le stesse regole di un identificatore non quotato</summary>
        private static string QuoteIdentifier(string pName)
        {
            // Null becomes an empty name, letters are lowercased invariantly, and inner quotes are
            // doubled: My"Db gives "my""db".
            return "\"" + (pName ?? string.Empty).ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        public override void CreateLogins(string pDataBaseName, string xplogin, string xpwd)
        {
            using (VALLAREX.Utils.Trace.TraceContext lTraceContextProcInvocation = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                // One command is reused for all four statements. Each runs in its own try, so a
                // failure in one does not skip the others.
                SmartCommand lCmd = _dh.GetCommand(string.Empty);
                string lSql = string.Empty;
                // roles must already be created on the server side (second with as tablespace name)
                try
                {
                    lSql = SQL_CREATE_LANGUAGE_plpgsql;
                    lCmd.CommandText = lSql;
                    lCmd.ExecuteNonQuery();
                }
                catch (System.Exception ex)
                {
                    // A failure to create the plpgsql language is only traced at Information
                    // level, and the method continues.
                    lTraceContextProcInvocation.TraceError(ex, System.Diagnostics.TraceEventType.Information);
                    // probably already there
                }
                // roles must already be created on the server sid
                try
                {
                    lSql = SQL_WKIADMIN;
                    lCmd.CommandText = lSql;
                    lCmd.ExecuteNonQuery();
                }
                catch (SmartException exc)
                {
                    // For each role statement, 42710 is logged as a warning and any other error as
                    // an exception. Nothing is rethrown, so CreateLogins returns normally even
                    // when no role was created.
                    PostgresException myPGSQLExc = exc.InnerException as Npgsql.PostgresException;
                    // tollerabile
                    if (myPGSQLExc != null)
                    {
                        if (myPGSQLExc.SqlState == "42710")
                        {
                            _log.WriteWarning(Locale.COSMODB_MSG_WKIADMINKO);
                        }
                        else
                        {
                            _log.WriteException(exc);
                        }
                    }
                    else
                    {
                        _log.WriteException(exc);
                    }
                }
                catch (Exception exc)
                {
                    _log.WriteException(exc);
                }
                try
                {
                    // Runs after the admin role statement whatever its outcome.
                    lSql = SQL_WKIUSER;
                    lCmd.CommandText = lSql;
                    lCmd.ExecuteNonQuery();
                }
                catch (SmartException exc)
                {
                    // Same handling as for the admin role, with the user-role warning.
                    PostgresException myPGSQLExc = exc.InnerException as Npgsql.PostgresException;
                    if (myPGSQLExc != null)
                    {
                        if (myPGSQLExc.SqlState == "42710")
                        {
                            _log.WriteWarning(Locale.COSMODB_MSG_WKIUSERKO);
                        }
                        else
                        {
                            _log.WriteException(exc);
                        }
                    }
                    else
                    {
                        _log.WriteException(exc);
                    }
                }
                catch (Exception exc)
                {
                    _log.WriteException(exc);
                }
                try
                {
                    // The group role comes last; its failure is likewise logged and not thrown.
                    lSql = SQL_WKIGROUP;
                    lCmd.CommandText = lSql;
                    lCmd.ExecuteNonQuery();
                }
                catch (SmartException exc)
                {
                    PostgresException myPGSQLExc = exc.InnerException as Npgsql.PostgresException;

                    if (myPGSQLExc != null)
                    {
                        if (myPGSQLExc.SqlState == "42710")
                        {
                            _log.WriteWarning(Locale.COSMODB_MSG_WKIGROUPKO);
                        }
                        else
                        {
                            _log.WriteException(exc);
                        }
                    }
                    else
                    {
                        _log.WriteException(exc);
                    }
                }
                catch (Exception exc)
                {
                    _log.WriteException(exc);
                }
            }
        }

        #endregion
    }
}
