/*
 * Upgrades the PostgreSQL schema of the data database to release 3.40. It does this through a
 * Conversion subclass whose Update runs up to three numbered schema steps inside one transaction.
 * Update reads the stored version string and internal build number, picks the steps that still
 * need to run, commits, and then hands over to base.Update with the target values set by SetVer.
 * Every step probes information_schema or the system catalogs before each ALTER, CREATE or DROP,
 * so a rerun on a partly upgraded database skips what already exists. Any exception rolls the
 * transaction back, is logged and is rethrown.
 */
using System;
using System.Text;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.Conversions
{
  /// <summary>
  /// Classe per la conversione dello schema 3.40. aggiungere le chamate
  /// ai metodi in "Update"
  /// </summary>
  public class Conv034000 : Conversion, IConversion
  {
    /// <summary>
    /// Internal build reached by this conversion. It equals the number of steps gated on CurInt in
    /// Update (Upd0001 to Upd0003), so a database already at 03.40.00 with internal 3 runs no step
    /// at all.
    /// </summary>
    private const int INTERNAL_BUILD = 3;
    /// <summary>
    /// Note text copied into the inherited NOTE field by SetVer.
    /// </summary>
    private const string VER_NOTE = "Aggiornamento release 3.40";

    /// <summary>
    /// COstruttore di default
    /// </summary>
    public Conv034000()
    {
      // Fills the version fields as soon as the object exists, so they hold 3.40.0 with internal
      // build 3 even before Update is called.
      SetVer();
    }


    /// <summary>
    /// Costruttore
    /// </summary>
    /// <param name="pDBH">Handler della connessione al DB dati</param>
    /// <param name="pLog">Lw utilizzato per la scrittura nei file di log</param>
    public Conv034000(DBHandler pDBH, LogWriter pLog)
      : base(pDBH, pLog)
    {
      // Passes the handler and log to the base constructor, then fills the version fields exactly
      // as the default constructor does.
      SetVer();
    }

    /// <summary>
    /// Writes the target version into the inherited fields: 3.40.0, internal build INTERNAL_BUILD
    /// and the note VER_NOTE. It only assigns fields and never touches the database, so calling it
    /// more than once, as Update does after the steps, has no side effect.
    /// </summary>
    private void SetVer()
    {
      MAJOR = 3;
      MINOR = 40;
      BUILD = 0;
      INTERN = INTERNAL_BUILD;
      NOTE = VER_NOTE;
    }

    /// <summary>
    /// Esegue le modifiche al database per aggiornamento di versione e aggiorna le versioni
    /// </summary>
    /// <returns>Sempre false</returns>
    public override bool Update()
    {
      // Never set to true anywhere below, so Update returns false on every path that does not
      // throw.
      bool ret = false;
      try
      {
        // The version is read before the transaction begins, so the choice of steps rests on the
        // values stored before this run. CosmoDB is built on the same handler and log as the
        // conversion.
        CosmoDB cosdb = CosmoDB.CreateCosmoDB(_dbh, _log);
        // Compared below as the exact string "03.40.00". Any other value, whether older or
        // different in format, makes all three steps run.
        string CurVer = cosdb.GetVersion();
        // Internal build already applied within 3.40. It is only consulted when CurVer is exactly
        // "03.40.00".
        int CurInt = cosdb.Internal();

       
        // Kept in the inherited _SmartTransaction field so the catch block can roll it back.
        // PostgreSQL allows ALTER TABLE, CREATE TABLE and DROP inside a transaction, which is what
        // lets a rollback undo schema changes made within it.
        _SmartTransaction = _dbh.BeginTransaction();

        //aggiornamenti sul database 
        if (CurVer != "03.40.00")
        {
          // A different version string runs every step in order. Each step checks before changing,
          // so running them all on a database that already has some of the changes only adds what
          // is missing.
          Upd0001();
          Upd0002();
          Upd0003();
        }
        else
        {
          // The same version resumes after the last internal build applied. With CurInt = 1,
          // Upd0001 is skipped and Upd0002 and Upd0003 run. With CurInt = 3 or more nothing runs,
          // and with CurInt = 0 all three run.
          if (CurInt < 1)
            Upd0001();
          if (CurInt < 2)
            Upd0002();
          if (CurInt < 3)
            Upd0003();
        }

        // Resets the version fields to 3.40.0 internal 3 after the steps, so base.Update sees the
        // target values even if something changed them since construction.
        SetVer();


        // The commit comes before base.Update, so the schema changes are already permanent when
        // base.Update starts.
        _SmartTransaction.Commit();

        //Garantisce l'aggiornamento delle versioni (e data)
        base.Update();
      }
      catch (Exception ex)
      {
        // Undoes whatever the steps changed during this run before the error is logged.
        _SmartTransaction.Rollback();
        this._log.WriteException(ex);
        // Rethrows with the original stack trace. When a step fails, base.Update is never reached
        // and the caller receives the exception.
        throw;
      }

      return ret;
    }

    /// <summary>
    /// Rimuove funzioni, tabella e default dei marchi non più utilizzati
    /// </summary>
    private void Upd000xxx_MAIO()
    {
      // Logs the start of the step before any SQL runs.
      this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT000XXX);

      StringBuilder commandText;

      commandText = new StringBuilder();
      // Counts PL/pgSQL functions named getfreetrademark by joining pg_proc to pg_language on the
      // language oid. The name test is not limited to the cosmonet schema, so a same-named
      // function in any schema makes the count non-zero.
      commandText.Append("SELECT count(*) FROM pg_proc proc JOIN pg_language lang ON proc.prolang = lang.oid ");
      commandText.Append("WHERE lang.lanname = 'plpgsql' and proname = 'getfreetrademark'");

      // One command object serves the whole method; each later statement only replaces its
      // CommandText.
      SmartCommand stmt = _dbh.GetCommand(commandText.ToString());

      //questo elimina funzioni, tabella e default che non sono più utilizzate 
      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        // The column default is cleared before any function is dropped. If the default calls
        // getfreetrademark(), PostgreSQL refuses a DROP FUNCTION without CASCADE while a column
        // default still depends on it.
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE cosmonet.studio ALTER COLUMN trademark SET DEFAULT NULL");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();

        commandText = new StringBuilder();
        // The single probe above gates all four statements. The other function and the table must
        // therefore exist whenever getfreetrademark does, because DROP without IF EXISTS raises an
        // error on a missing object.
        commandText.Append("DROP FUNCTION cosmonet.getfreetrademark()");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();

        commandText = new StringBuilder();
        // DROP FUNCTION matches on the argument list, so this removes only the filltrademarks
        // overload that takes no arguments.
        commandText.Append("DROP FUNCTION cosmonet.filltrademarks()");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();

        commandText = new StringBuilder();
        // DROP TABLE without CASCADE raises an error if another object, such as a view or a
        // foreign key, still depends on systrademarks.
        commandText.Append("DROP TABLE cosmonet.systrademarks");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      } 
              
    }


    /// <summary>
    /// Aggiunge i campi di avanzamento alle tabelle rigocontratto e pratica
    /// </summary>
    private void Upd0001()
    {
      // Logs the step, then adds six progress columns to studio.rigocontratto and the same six to
      // studio.pratica, each behind its own existence check.
      this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0001);

      // Each probe counts rows in information_schema.columns for one table and column name. A
      // count of 0 means the column is missing and the ALTER runs; any other count skips it, so
      // the method can be rerun without duplicate-column errors.
      StringBuilder commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      // Precondition: the connected database must be named cosmo. information_schema lists only
      // the current database's columns, and the table_catalog filter must match that name for a
      // probe to find anything.
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigocontratto' AND column_name = 'inserimentoimpegni'");

      // A fresh command is fetched from the handler for each probe. The ALTER that follows reuses
      // the same object by replacing its text.
      SmartCommand stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      // PostgreSQL returns count(*) as bigint, so the boxed result is unboxed as Int64; unboxing
      // it as a narrower type would throw InvalidCastException.
      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // Added as a nullable bool with no default, so existing rows hold NULL rather than false.
        commandText.Append("ALTER TABLE studio.rigocontratto ADD COLUMN inserimentoimpegni bool");
        stmt.CommandText = commandText.ToString();
        // Clears any parameters left on the reused command so the ALTER, which has no
        // placeholders, is sent without them.
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigocontratto' AND column_name = 'generazioneavvisi'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigocontratto ADD COLUMN generazioneavvisi bool");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigocontratto' AND column_name = 'generazioneemail'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {

        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigocontratto ADD COLUMN generazioneemail bool");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigocontratto' AND column_name = 'nrgiorniimpegno'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {

        commandText = new StringBuilder();
        // int2 is a 16-bit smallint, so a day count in this column must lie between -32768 and
        // 32767.
        commandText.Append("ALTER TABLE studio.rigocontratto ADD COLUMN nrgiorniimpegno int2");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigocontratto' AND column_name = 'nrgiorniavviso'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigocontratto ADD COLUMN nrgiorniavviso int2");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigocontratto' AND column_name = 'nrgiorniemail'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigocontratto ADD COLUMN nrgiorniemail int2");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }
      /*******************************************
      *                                          *
      *aggiunta campi avanzamento su tab pratiche*
      *                                          *
      ********************************************/
      commandText = new StringBuilder();
      // The same six columns, with the same names and types as on rigocontratto, are added here to
      // studio.pratica. The two sets of probes are independent, so one table can be completed
      // while the other already had its columns.
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'pratica' AND column_name = 'inserimentoimpegni'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.pratica ADD COLUMN inserimentoimpegni bool");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'pratica' AND column_name = 'generazioneavvisi'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.pratica ADD COLUMN generazioneavvisi bool");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'pratica' AND column_name = 'generazioneemail'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {

        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.pratica ADD COLUMN generazioneemail bool");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'pratica' AND column_name = 'nrgiorniimpegno'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {

        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.pratica ADD COLUMN nrgiorniimpegno int2");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'pratica' AND column_name = 'nrgiorniavviso'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.pratica ADD COLUMN nrgiorniavviso int2");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'pratica' AND column_name = 'nrgiorniemail'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.pratica ADD COLUMN nrgiorniemail int2");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }
      
    }

    /// <summary>
    /// Aggiorna tabelle bozze 3.40
    /// </summary>
    private void Upd0002()
    {
      // Logs the step, then reshapes the draft tables. It adds flags on gestionestudio and new
      // columns and keys on bozza and rigobozza. It drops and adds columns on rigobozzatipom,
      // drops columns from rigobozzatipoc and rigobozzatiporc, and creates the table
      // rigobozzatipop with its keys.
      this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0002);

      StringBuilder commandText;

      commandText = new StringBuilder();


      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'gestionestudio' AND column_name = 'generazioneimpegniscadenzalavori'");

      SmartCommand stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // NOT NULL DEFAULT false lets the column be added to a table that already has rows,
        // because PostgreSQL fills existing rows with false. NOT NULL without a default would fail
        // on a non-empty table.
        commandText.Append("ALTER TABLE studio.gestionestudio ADD COLUMN generazioneimpegniscadenzalavori boolean NOT NULL DEFAULT false");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'gestionestudio' AND column_name = 'generazioneavvisiscadenzalavori'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // Second flag on gestionestudio, added the same way as the first, with false for existing
        // rows.
        commandText.Append("ALTER TABLE studio.gestionestudio ADD COLUMN generazioneavvisiscadenzalavori boolean NOT NULL DEFAULT false");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'bozza' AND column_name = 'idcontratto'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // Nullable link to studio.contratto. It must exist before fk_bozza_contratto is added
        // further down.
        commandText.Append("ALTER TABLE studio.bozza ADD COLUMN idcontratto int4 NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'bozza' AND column_name = 'datacreazione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // Nullable timestamp without time zone, so existing drafts get NULL.
        commandText.Append("ALTER TABLE studio.bozza ADD COLUMN datacreazione timestamp without time zone");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'bozza' AND column_name = 'descrizione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // varchar(255) caps descriptions at 255 characters; PostgreSQL rejects longer values on
        // write rather than truncating them.
        commandText.Append("ALTER TABLE studio.bozza ADD COLUMN descrizione varchar(255) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'bozza' AND column_name = 'idtitolarecostiricavi'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // Third column of the composite key fk_bozza_titolarecostiricavi below, where it pairs
        // with titolarecostiricavi.username.
        commandText.Append("ALTER TABLE studio.bozza ADD COLUMN idtitolarecostiricavi varchar(30) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      // Constraints are looked up by name in pg_constraint within the studio schema, not by table,
      // so a constraint of that name on any studio table makes the check skip the ADD. This probe
      // reuses the previous command object instead of fetching a new one.
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      commandText.Append("WHERE nspname = 'studio' AND conname = 'fk_bozza_titolarecostiricavi'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.bozza ADD CONSTRAINT ");
        // Precondition: bozza must already have idstudio and soggettofatturante, because this step
        // adds only idtitolarecostiricavi. A default MATCH SIMPLE foreign key does not check rows
        // where any key column is NULL, so existing drafts with a NULL idtitolarecostiricavi still
        // pass.
        commandText.Append("fk_bozza_titolarecostiricavi  FOREIGN KEY (idstudio, soggettofatturante, idtitolarecostiricavi) ");
        commandText.Append("REFERENCES studio.titolarecostiricavi (idstudio, idsoggettofatturante, username) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      commandText.Append("WHERE nspname = 'studio' AND conname = 'fk_bozza_contratto'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.bozza ADD CONSTRAINT ");
        // Uses the idcontratto column added above. ON DELETE CASCADE means removing a contract
        // also deletes the drafts that reference it.
        commandText.Append("fk_bozza_contratto FOREIGN KEY (idcontratto) ");
        commandText.Append("REFERENCES studio.contratto (id) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'idstudio'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // idstudio, idsoggettofatturante and idtitolarecostiricavi are added here, before the
        // foreign keys that use them further down. Moving those constraint blocks above these
        // columns would make ADD CONSTRAINT fail on a missing column.
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN idstudio varchar(10) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'idsoggettofatturante'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // varchar(7) for idsoggettofatturante, which pairs with idstudio in
        // fk_rigobozza_soggettofatturante.
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN idsoggettofatturante varchar(7) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'idtitolarecostiricavi'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN idtitolarecostiricavi varchar(30) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }



      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'codiceprestazione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // varchar(5) limits the service code to five characters.
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN codiceprestazione varchar(5) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'username'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN username character varying(30) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'descrizione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN descrizione character varying(255) NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }


      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'data'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // The column named data holds a timestamp without time zone and is nullable, like the
        // other new rigobozza columns.
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN data timestamp without time zone NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'quantita'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN quantita float4 NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }


      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozza' AND column_name = 'importo'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // importo is float4, the single-precision real type, so amounts keep roughly seven
        // significant digits and are subject to binary rounding.
        commandText.Append("ALTER TABLE studio.rigobozza ADD COLUMN importo float4 NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      /*Per le chiavi esterne ("CONSTRAINT") è necessaria la verifica della presenza 
      * della chiave con omonimo nome per prevenire il caso da birretta gelata in cui  in 
      * produzione qualcuno abbia eliminato per sbaglio la tabella con DropTables()
      */

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      commandText.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozza_soggettofatturante'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozza ADD CONSTRAINT ");
        // Composite key (idstudio, idsoggettofatturante) pointing at
        // studio.soggettofatturante(idstudio, id). PostgreSQL requires a primary key or unique
        // constraint on the referenced pair for this ADD to succeed.
        commandText.Append("fk_rigobozza_soggettofatturante FOREIGN KEY (idstudio, idsoggettofatturante) ");
        commandText.Append("REFERENCES studio.soggettofatturante (idstudio, id) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      commandText.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozza_titolarecostiricavi'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozza ADD CONSTRAINT ");
        // Same three-column target as fk_bozza_titolarecostiricavi. Here the key comes from
        // rigobozza's own idstudio, idsoggettofatturante and idtitolarecostiricavi.
        commandText.Append("fk_rigobozza_titolarecostiricavi  FOREIGN KEY (idstudio, idsoggettofatturante, idtitolarecostiricavi) ");
        commandText.Append("REFERENCES studio.titolarecostiricavi (idstudio, idsoggettofatturante, username) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      commandText.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozza_username'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozza ADD CONSTRAINT ");
        commandText.Append("fk_rigobozza_username  FOREIGN KEY (idstudio, username) ");
        // Combines idstudio with the username column added above. Deleting an operator of that
        // studio cascades to the draft lines that reference it.
        commandText.Append("REFERENCES studio.operatoregestionestudio (idstudio, username) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }


      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      // The checks are inverted from here: for rigobozzatipom a non-zero count means the column is
      // still present, and it is dropped.
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'codiceprestazione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        // DROP COLUMN discards the column's data; nothing is copied elsewhere first.
        commandText.Append("ALTER TABLE studio.rigobozzatipom DROP COLUMN codiceprestazione");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }


      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'ricavo'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      // ricavounitario is added only inside this branch, so it is created only on a run where the
      // old ricavo column was still present. Values in ricavo are not carried over to the new
      // column.
      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        //rimozione vecchia colonna
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom DROP COLUMN ricavo");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();

        //aggiunta nuova colonna per variare la descrizione del campo
        commandText = new StringBuilder();
        // real is the same single-precision type as float4.
        commandText.Append("ALTER TABLE studio.rigobozzatipom ADD COLUMN ricavounitario  real NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }



      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'descrizione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom DROP COLUMN descrizione");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }
      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'importo'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom DROP COLUMN importo");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'quantita'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom DROP COLUMN quantita");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }


      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'data'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom DROP COLUMN data");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'idpratica'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();
      // Back to additive checks. idpratica, idattivita and idlavoro form the key of
      // fk_rigobozzatipom_lavoropratica, so all three must exist before that constraint is added
      // below.
      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom ADD COLUMN idpratica int4 NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'idattivita'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();
      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom ADD COLUMN idattivita int4 NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipom' AND column_name = 'idlavoro'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();
      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom ADD COLUMN idlavoro int4 NULL");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      commandText.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipom_lavoropratica'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipom ADD CONSTRAINT ");
        // Three-column reference to studio.lavoropratica(idpratica, idattivita, id). Rows where
        // any of the three is NULL are not checked against it.
        commandText.Append("fk_rigobozzatipom_lavoropratica  FOREIGN KEY (idpratica, idattivita,idlavoro) ");
        commandText.Append("REFERENCES studio.lavoropratica (idpratica,idattivita,id) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }



      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipoc' AND column_name = 'descrizione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipoc DROP COLUMN descrizione");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatipoc' AND column_name = 'importo'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipoc DROP COLUMN importo");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      // Same drop pattern for rigobozzatiporc as for rigobozzatipoc above: descrizione and importo
      // are removed when present.
      commandText.Append("AND table_name = 'rigobozzatiporc' AND column_name = 'descrizione'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatiporc DROP COLUMN descrizione");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM information_schema.columns ");
      commandText.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
      commandText.Append("AND table_name = 'rigobozzatiporc' AND column_name = 'importo'");

      stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() != 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatiporc DROP COLUMN importo");
        stmt.CommandText = commandText.ToString();
        stmt.Parameters.Clear();
        stmt.ExecuteNonQuery();
      }
      commandText = new StringBuilder();
      // Table existence is checked in information_schema.tables by schema and name only, without
      // the catalog filter used for the column probes.
      commandText.Append("SELECT count(*) FROM information_schema.tables ");
      commandText.Append("WHERE table_schema = 'studio' AND table_name = 'rigobozzatipop'");

      stmt.CommandText = commandText.ToString();
      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        // All four statements go in one command text separated by semicolons and run together.
        // They create the table with primary key (idbozza, id), set its owner, grant everything to
        // that role and grant basic DML to the group. If the table already exists none of them
        // run, so ownership and grants are not reapplied.
        commandText.Append("CREATE TABLE studio.rigobozzatipop(idbozza int4 NOT NULL, id int4 NOT NULL, ");
        commandText.Append("idpratica int4 NOT NULL, ");
        commandText.Append("CONSTRAINT pk_rigobozzatipop PRIMARY KEY (idbozza, id)) WITHOUT OIDS; ");
        commandText.Append("ALTER TABLE studio.rigobozzatipop OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigobozzatipop TO wkiadmin; ");
        commandText.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigobozzatipop TO GROUP wkigroup;");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      // The two keys of rigobozzatipop are checked separately from the table. They are added both
      // on first creation and when the table exists without them.
      commandText.Append("WHERE nspname = 'studio' AND conname = 'rigobozzatipop_rigobozza'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipop ADD CONSTRAINT ");
        // (idbozza, id) is both the primary key of rigobozzatipop and a reference to the same pair
        // in rigobozza. Each row therefore extends at most one draft line and is deleted together
        // with it.
        commandText.Append("rigobozzatipop_rigobozza  FOREIGN KEY (idbozza, id) ");
        commandText.Append("REFERENCES studio.rigobozza (idbozza, id) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }

      commandText = new StringBuilder();
      commandText.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
      commandText.Append("WHERE nspname = 'studio' AND conname = 'rigobozzatipop_pratica'");
      stmt.CommandText = commandText.ToString();

      if ((Int64)stmt.ExecuteScalar() == 0)
      {
        commandText = new StringBuilder();
        commandText.Append("ALTER TABLE studio.rigobozzatipop ADD CONSTRAINT ");
        commandText.Append("rigobozzatipop_pratica  FOREIGN KEY (idpratica) ");
        // Deleting a pratica cascades to the rigobozzatipop rows that point at it.
        commandText.Append("REFERENCES studio.pratica (id) ON UPDATE CASCADE ON DELETE CASCADE");
        stmt.CommandText = commandText.ToString();
        stmt.ExecuteNonQuery();
      }

    }

    /// <summary>
    /// Imposta il proprietario della tabella movimentocontratto
    /// </summary>
    private void Upd0003()
    {
      // Logs the step, then runs a single ALTER TABLE ... OWNER TO with no probe beforehand. If
      // studio.movimentocontratto does not exist the statement raises an error, which rolls back
      // the whole run. Setting the same owner again succeeds, so a rerun does not fail on that
      // account.
      this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0003);

      StringBuilder commandText;
      
      commandText = new StringBuilder();
      // Assigns the same owner role used for rigobozzatipop in Upd0002.
      commandText.Append("ALTER TABLE studio.movimentocontratto OWNER TO wkiadmin;");
      SmartCommand stmt = _dbh.GetCommand(commandText.ToString());
      stmt.CommandText = commandText.ToString();
      stmt.Parameters.Clear();
      stmt.ExecuteNonQuery();

    }
  }
}
