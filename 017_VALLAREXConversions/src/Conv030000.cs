/*
 * Upgrades a PostgreSQL schema to release 3.00 (major 3, minor 0, build 0, internal build 13) as a
 * single Conversion step. Update reads the stored version and internal build through CosmoDB and
 * opens a transaction. It then runs a chain of private UpdNNNN steps: all of them when the stored
 * version is not "03.00.00", otherwise only those numbered above the stored internal build. Each
 * step logs a localized message, then mostly probes information_schema or the pg_ catalogs before
 * issuing DDL, so objects that already exist are skipped. The steps run in a fixed order because
 * later ones alter objects that earlier ones create, and both the constructors and Update call
 * SetVer to fill the inherited version fields.
 */
using System;
using System.Text;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// Gets _dbh, _log, _SmartTransaction, the MAJOR/MINOR/BUILD/INTERN/NOTE fields and a base
    /// Update from Conversion. Apart from those inherited members, the class declares only the two
    /// constants below.
    /// </summary>
    internal class Conv030000 : Conversion, IConversion
    {

        /// <summary>
        /// Internal build number of this release. SetVer stores it in INTERN, and Update uses it as
        /// its last threshold, so a database already at "03.00.00" with an internal build below 13
        /// still gets the final step.
        /// </summary>
        const int INTERNAL_BUILD = 13;
        const string VER_NOTE = "Aggiornamento release 3.00"; //Modificata anche in SetVer()

        #region COSTRUTTORI

        /// <summary>
        /// Both constructors end in SetVer, so an instance built either way reports version 3.0.0
        /// internal 13 before Update is ever called.
        /// </summary>
        public Conv030000() 
        {
            this.SetVer();
        }

        /// <summary>
        /// Passes the database handler and log writer to the Conversion base; Update and every
        /// UpdNNNN step reach them as _dbh and _log.
        /// </summary>
        public Conv030000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog)
        {
            this.SetVer();
        }

        /// <summary>
        /// Writes the target version into the inherited fields: 3, 0, 0, internal 13 and the
        /// release note. It holds no logic, so calling it more than once just writes the same
        /// values again.
        /// </summary>
        private void SetVer()
        {
            this.MAJOR = 3;
            this.MINOR = 0;
            this.BUILD = 0;
            this.INTERN = Conv030000.INTERNAL_BUILD;
            this.NOTE = Conv030000.VER_NOTE;
        }

        #endregion

        #region METODI PUBBLICI

		/// <summary>
		/// Brings the database to 3.00 inside one transaction and commits only after every selected
		/// step returns. An exception from any step skips both Commit and base.Update.
		/// </summary>
		public override bool Update()
        {      
            bool _Result = false;
            try
            {
				// The stored version string and internal build are read before the transaction
				// begins; together they decide which branch below runs.
				CosmoDB VALLAREXCosmoDB = CosmoDB.CreateCosmoDB(this._dbh, this._log);
				string _CosmoVersion = VALLAREXCosmoDB.GetVersion();
                int _CosmoInternalVersion = VALLAREXCosmoDB.Internal();

                // One transaction is kept in _SmartTransaction for the whole chain of steps, so
                // the catch block can still reach it to roll back.
                this._SmartTransaction = this._dbh.BeginTransaction();

				// Any stored version other than exactly "03.00.00" (for example "02.03.00") takes
				// the full path and runs every step in order. Most steps check the catalogs before
				// creating anything, so they skip objects that are already present.
				if (_CosmoVersion != "03.00.00") //versione precedente non aggiornata, procediamo con tutti gli aggiornamenti
				{
					this.Upd0001();//Estensione domini antigua cliente/fornitore
					this.Upd0002();//Nuova tabella relazioneoperatore
                    this.Upd0003();//Cambio constraint cosmonet.coboloperation
                    this.Upd0004();//Prestazioni in movimenti
                    this.Upd0005();//Cambio descrizione
                    this.Upd0006();//Cambio constraint per permettere cancellazione a cascata sui livelli di pratica
                    this.Upd0007();//gestione idstudio e idesterno in visualizzazione e stampa clienti
                    this.Upd0008();//Controllo codici tipoprestazione
                    this.Upd0009();//Cambio constraint in trustoperatoreambienteduplicato che punta a un idstudioduplicato-usernameduplicato e non a idstudio-username
                    this.Upd00011();//Gestione onorario in pratica e gestione modello/versione su template
                    this.Upd00012();//Cambio denominazione struttura organizzativa di servizio con id = ORGSTU
                }
				else //versione già aggiornata per esempio in caso di aggiornamento intermedio di produzione
				{
					// Each check runs one step only when the stored internal build is below that
					// step's number. Example: internal 7 skips Upd0001 to Upd0007 and resumes with
					// Upd0008, Upd0009, Upd00011 and the later checks; internal 13 runs none of
					// them.
					if(_CosmoInternalVersion < 1) //se la ver interna è <1 vuol dire che è stato aggiornato alla versione 2.03 in produzione.
						this.Upd0001();//Estensione domini antigua cliente/fornitore
					if(_CosmoInternalVersion < 2) //se la ver interna è <2 vuol dire che è stato aggiornato alla versione 2.03 in produzione.
						this.Upd0002();//Nuova tabella relazioneoperatore
                    if (_CosmoInternalVersion < 3)
                        this.Upd0003();//Cambio constraint cosmonet.coboloperation
                    if (_CosmoInternalVersion < 4)
                        this.Upd0004();//Prestazioni in movimenti
                    if (_CosmoInternalVersion < 5)
                        this.Upd0005();//Cambio descrizione
                    if (_CosmoInternalVersion < 6)
                        this.Upd0006();//Cambio constraint per permettere cancellazione a cascata sui livelli di pratica
                    if (_CosmoInternalVersion < 7)
                        this.Upd0007();//gestione idstudio e idesterno in visualizzazione e stampa clienti
                    if (_CosmoInternalVersion < 8)
                        this.Upd0008();//Controllo codici tipoprestazione
                    if (_CosmoInternalVersion < 9)
                        this.Upd0009();//Cambio constraint in trustoperatoreambienteduplicato che punta a un idstudioduplicato-usernameduplicato e non a idstudio-username
                   // Internal builds 9 and 10 both pass this check, so either one resumes here at
                   // Upd00011.
                   if (_CosmoInternalVersion < 11)
                        this.Upd00011();//Gestione onorario in pratica e gestione modello/versione su template
                    if (_CosmoInternalVersion < 12)
                        this.Upd00012();//Cambio denominazione struttura organizzativa di servizio con id = ORGSTU
                    // This check is tied to INTERNAL_BUILD. A database stored at internal 12
                    // passes only this check, so it still runs Upd00012 before SetVer reports
                    // internal 13.
                    if( _CosmoInternalVersion < INTERNAL_BUILD)
                        this.Upd00012();//Cambio denominazione struttura organizzativa di servizio con id = ORGSTU
				}

                // Resets the inherited version fields to this release's values, so they hold 3.0.0
                // internal 13 when base.Update is called below.
                SetVer();

                // Commit comes first and base.Update second, so base.Update runs only after every
                // selected step has been committed.
                _SmartTransaction.Commit();
                base.Update();
            }
            catch (Exception ex)
            {
                // Rollback is called before the exception is logged. The bare throw then rethrows
                // the same exception with its stack trace intact, so the caller sees which step
                // failed.
                this._SmartTransaction.Rollback();

				_log.WriteException(ex);

                throw;
            }

            return _Result;

        }

        #endregion

        #region METODI PRIVATI

        /// <summary>
        /// Creates cosmonet.operatoreambienteduplicato and cosmonet.trustoperatoreambienteduplicato
        /// when they are missing, then adds their two foreign keys when those are missing. Tables
        /// come before keys because each key needs its target table, and operatoreambienteduplicato
        /// comes first because the second key references it. Upd0009 later drops the second key by
        /// name, so that name must stay as it is here.
        /// </summary>
        private void Upd0001()
        {
            // Every step starts with its own localized log line, so the log shows which step was
            // running when Update logs and rethrows a failure.
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0001);

            StringBuilder _QryText = new StringBuilder();

            //01. VERIFICO L'ESISTENZA DELLE TABELLE NECESSARIE
            //-------------------------------------------------------------------------------------
            _QryText.Append(@"SELECT count(*) FROM information_schema.tables ");
            _QryText.Append(@"WHERE table_schema = 'cosmonet' AND table_name = 'operatoreambienteduplicato'");
            // One SmartCommand is created here and reused for every later statement in this method
            // by replacing its CommandText.
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            // count(*) yields a PostgreSQL bigint, so the boxed result is unboxed as long;
            // unboxing it as any other numeric type would throw InvalidCastException. A result of
            // zero means the table is absent.
            if ((long)_Command.ExecuteScalar() == 0) //tabella da creare
            {
                _QryText = new StringBuilder();
                // The key (anno, idstudio, username) allows one row per studio, user and year. The
                // same command string also gives ownership to wkiadmin and grants DML rights to
                // group wkigroup.
                _QryText.Append(@"CREATE TABLE cosmonet.operatoreambienteduplicato (anno int2 NOT NULL, ");
                _QryText.Append(@"idstudio varchar(10) NOT NULL, username varchar(30) NOT NULL, ");
                _QryText.Append(@"CONSTRAINT pk_operatoreambienteduplicato PRIMARY KEY(anno, idstudio, username))");
                _QryText.Append(@"WITHOUT OIDS TABLESPACE wkicosmo; ");
                _QryText.Append(@"ALTER TABLE cosmonet.operatoreambienteduplicato OWNER TO wkiadmin; ");
                _QryText.Append(@"GRANT SELECT, INSERT, UPDATE, DELETE ON cosmonet.operatoreambienteduplicato TO GROUP wkigroup;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.tables ");
            _QryText.Append(@"WHERE table_schema = 'cosmonet' AND table_name = 'trustoperatoreambienteduplicato'");
            _Command.CommandText = _QryText.ToString();
            // The command text is swapped for each probe, and the if blocks are independent. A
            // missing second table is therefore created even when the first one already existed.
            if ((long)_Command.ExecuteScalar() == 0) //tabella da creare
            {
                _QryText = new StringBuilder();
                // Each row links an operator (idstudio, username) in a year to a duplicated studio
                // and user. The whole five-column tuple is the primary key, so the same link
                // cannot be stored twice.
                _QryText.Append(@"CREATE TABLE cosmonet.trustoperatoreambienteduplicato (idstudio varchar(10) NOT NULL, ");
                _QryText.Append(@"username varchar(30) NOT NULL, anno int2 NOT NULL, idstudioduplicato varchar(10) NOT NULL, ");
                _QryText.Append(@"usernameduplicato varchar(30) NULL, constraint pk_trustoperatoreambienteduplicato ");
                _QryText.Append(@"PRIMARY KEY(idstudio, username, anno, idstudioduplicato, usernameduplicato)) ");
                _QryText.Append(@"WITHOUT OIDS TABLESPACE wkicosmo; ");
                _QryText.Append(@"ALTER TABLE cosmonet.trustoperatoreambienteduplicato OWNER TO wkiadmin; ");
                _QryText.Append(@"GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE cosmonet.trustoperatoreambienteduplicato TO GROUP wkigroup; ");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            //02. VERIFICO L'ESISTENZA DELLE FOREIGN KEY PER TRUSTOPERATOREAMBIENTEDUPLICATO
            //-------------------------------------------------------------------------------------
            _QryText = new StringBuilder();
            // Constraint existence is looked up by name in pg_constraint joined to pg_namespace. A
            // constraint with the same name on another table in cosmonet would also count as
            // present.
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'cosmonet' AND conname = 'fk_trustoperatoreambienteduplicato_operatore'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // ON DELETE CASCADE removes trust rows when their operatore is deleted, and ON
                // UPDATE CASCADE carries changes to operatore's key columns into those rows.
                _QryText.Append(@"ALTER TABLE cosmonet.trustoperatoreambienteduplicato ADD CONSTRAINT ");
                _QryText.Append(@"fk_trustoperatoreambienteduplicato_operatore FOREIGN KEY (idstudio, username) ");
                _QryText.Append(@"REFERENCES cosmonet.operatore (idstudio, username) ON UPDATE CASCADE ON DELETE CASCADE");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'cosmonet' AND conname = 'fk_trustoperatoreambienteduplicato_operatoreambienteduplicato'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // This key ties (anno, idstudio, username) to operatoreambienteduplicato. When
                // Upd0009 runs later, it drops this name and re-adds it on the duplicated columns
                // instead.
                _QryText.Append(@"ALTER TABLE cosmonet.trustoperatoreambienteduplicato ADD CONSTRAINT ");
                _QryText.Append(@"fk_trustoperatoreambienteduplicato_operatoreambienteduplicato ");
                _QryText.Append(@"FOREIGN KEY (anno, idstudio, username) REFERENCES cosmonet.operatoreambienteduplicato ");
                _QryText.Append(@"(anno, idstudio, username) ON UPDATE CASCADE ON DELETE CASCADE");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates cosmonet.relazioneoperatore with a foreign key for each side of the relation,
        /// both pointing at operatore. It then adds a nullable int4 numerogiorni column to the two
        /// daily calendar tables in schema studio. Each object is created only if its catalog probe
        /// finds it absent.
        /// </summary>
        private void Upd0002()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0002);

            StringBuilder _QryText = new StringBuilder();

            //01. VERIFICO L'ESISTENZA DELLA TABELLA RELAZIONEOPERATORE E DELLE FOREIGN KEY da aggiungere
            //-------------------------------------------------------------------------------------
            _QryText.Append(@"SELECT count(*) FROM information_schema.tables ");
            _QryText.Append(@"WHERE table_schema = 'cosmonet' AND table_name = 'relazioneoperatore'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            if ((long)_Command.ExecuteScalar() == 0) //tabella da creare
            {
                _QryText = new StringBuilder();
                // The primary key covers both operator pairs, so it allows one row per ordered
                // pair: (A, B) and (B, A) are separate rows. tiporelazione is optional and not
                // part of the key.
                _QryText.Append(@"CREATE TABLE cosmonet.relazioneoperatore (idstudio varchar(10) NOT NULL, ");
                _QryText.Append(@"username varchar(30) NOT NULL, idstudiorel varchar(10) NOT NULL, ");
                _QryText.Append(@"usernamerel varchar(30) NOT NULL, tiporelazione varchar(50) NULL, ");
                _QryText.Append(@"CONSTRAINT pk_relazioneoperatore PRIMARY KEY (idstudio, username, idstudiorel, usernamerel) ");
                _QryText.Append(@") WITHOUT OIDS TABLESPACE wkicosmo; ");

                _QryText.Append(@"ALTER TABLE cosmonet.relazioneoperatore OWNER TO wkiadmin; ");
                _QryText.Append(@"GRANT SELECT, INSERT, UPDATE, DELETE ON cosmonet.relazioneoperatore TO GROUP wkigroup;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            // Each key is probed separately from the table, so a rerun on a database that has the
            // table but lacks a key adds only the keys still missing.
            _QryText.Append(@"WHERE nspname = 'cosmonet' AND conname = 'fk_relazioneoperatore_operatore'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // Deleting or renaming an operatore cascades to the rows where that operatore is
                // the first side of a relation.
                _QryText.Append(@"ALTER TABLE cosmonet.relazioneoperatore ADD CONSTRAINT fk_relazioneoperatore_operatore ");
                _QryText.Append(@"FOREIGN KEY (idstudio, username) REFERENCES cosmonet.operatore (idstudio, username) ON UPDATE CASCADE ON DELETE CASCADE; ");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'cosmonet' AND conname = 'fk_relazioneoperatore_operatoreriferimento'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE cosmonet.relazioneoperatore ADD CONSTRAINT fk_relazioneoperatore_operatoreriferimento ");
                // idstudiorel/usernamerel are NOT NULL primary key columns, so deleting a
                // referenced operatore removes the relation row.
                _QryText.Append(@"FOREIGN KEY (idstudiorel, usernamerel) REFERENCES cosmonet.operatore (idstudio, username) ON UPDATE CASCADE ON DELETE CASCADE;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            //ESTENDO DOMINIO NUMERO DI GIORNI CALENDARI 
            _QryText = new StringBuilder();
            // The table_catalog filter makes this probe match only when the connected database is
            // named cosmo. The other column probes in this class use the same filter.
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'calendariogiornalierooperatore'AND column_name = 'numerogiorni'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // The column is added nullable with no default, so existing calendar rows get
                // NULL.
                _QryText.Append(@"ALTER TABLE studio.calendariogiornalierooperatore ADD COLUMN numerogiorni int4 NULL; ");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'calendariogiornalierostudio'AND column_name = 'numerogiorni'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // The studio-wide calendar gets the same probe and the same nullable column,
                // independently of the per-operator table above.
                _QryText.Append(@"ALTER TABLE studio.calendariogiornalierostudio ADD COLUMN numerogiorni int4 NULL; ");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drops the unique constraint uk_coboloperation_key on cosmonet.coboloperation. Its
        /// presence is detected through pg_indexes because PostgreSQL backs a unique constraint
        /// with an index of the same name. Once the constraint is dropped the probe returns 0, so a
        /// later call, such as the one from Upd00012, only logs.
        /// </summary>
        private void Upd0003()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0003);

            StringBuilder _QryText = new StringBuilder();

            _QryText.Append(@"SELECT count(*) FROM pg_indexes WHERE schemaname = 'cosmonet' ");
            _QryText.Append(@"AND tablename = 'coboloperation' AND indexname = 'uk_coboloperation_key'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            if ((long)_Command.ExecuteScalar() != 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE cosmonet.coboloperation DROP CONSTRAINT uk_coboloperation_key");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds two boolean flags to studio.gestionestudio, creates the studio.tipoprestazione
        /// lookup table, adds four columns and a foreign key to studio.movimento, and seeds the
        /// lookup table. The order matters: the key needs both the table and the
        /// movimento.tipoprestazione column, and the seed's final UPDATE needs the code '00' that
        /// the seed inserts first.
        /// </summary>
        private void Upd0004()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0004);

            StringBuilder _QryText = new StringBuilder();

            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'gestionestudio'AND column_name = 'gestionecassa'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // Three statements run in one command: add the column nullable with default false,
                // set every existing row to false, then SET NOT NULL, which would fail if any row
                // still held NULL. The other boolean columns added in this class follow the same
                // pattern.
                _QryText.Append(@"ALTER TABLE studio.gestionestudio ADD COLUMN gestionecassa boolean NULL DEFAULT false; ");
                _QryText.Append(@"UPDATE studio.gestionestudio SET gestionecassa = false; ");
                _QryText.Append(@"ALTER TABLE studio.gestionestudio ALTER COLUMN gestionecassa SET NOT NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'gestionestudio'AND column_name = 'collegamentogestionespesecassa'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // collegamentogestionespesecassa follows the gestionecassa pattern, so every
                // existing row ends up false and the column ends up NOT NULL.
                _QryText.Append(@"ALTER TABLE studio.gestionestudio ADD COLUMN collegamentogestionespesecassa boolean NULL DEFAULT false; ");
                _QryText.Append(@"UPDATE studio.gestionestudio SET collegamentogestionespesecassa = false; ");
                _QryText.Append(@"ALTER TABLE studio.gestionestudio ALTER COLUMN collegamentogestionespesecassa SET NOT NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.tables ");
            _QryText.Append(@"WHERE table_schema = 'studio' AND table_name = 'tipoprestazione'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0) //tabella da creare
            {
                _QryText = new StringBuilder();
                // codice is varchar(2) and the primary key. movimento.tipoprestazione is also
                // varchar(2), so the foreign key below can match it.
                _QryText.Append(@"CREATE TABLE studio.tipoprestazione(codice  varchar(2) NOT NULL, ");
                // This is a regular string, not a verbatim one: the \t escapes become tab
                // characters, which PostgreSQL accepts as whitespace between a column name and its
                // type.
                _QryText.Append("desctipoprestazione\tvarchar(50)\tNULL, descdettaglio\tvarchar(50)\tNULL, ");
                _QryText.Append(@"CONSTRAINT pk_tipoprestazione PRIMARY KEY (codice)) WITHOUT OIDS TABLESPACE wkicosmo; ");
                _QryText.Append(@"ALTER TABLE studio.tipoprestazione OWNER TO wkiadmin; ");
                _QryText.Append(@"GRANT SELECT, INSERT, UPDATE, DELETE ON studio.tipoprestazione TO GROUP wkigroup;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'movimento'AND column_name = 'tipoprestazione'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // tipoprestazione is added nullable, so existing movements have no type until the
                // seed below sets one.
                _QryText.Append(@"ALTER TABLE studio.movimento ADD COLUMN tipoprestazione varchar(2) NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'movimento'AND column_name = 'codiceprestazione'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // codiceprestazione is varchar(5), wider than the two-character tipoprestazione
                // code.
                _QryText.Append(@"ALTER TABLE studio.movimento ADD COLUMN codiceprestazione varchar(5) NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'movimento'AND column_name = 'quantita'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // quantita is stored as PostgreSQL real, a single-precision floating-point type.
                _QryText.Append(@"ALTER TABLE studio.movimento ADD COLUMN quantita real NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'movimento'AND column_name = 'importo'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // importo is added the same way as quantita: real, nullable, with no default.
                _QryText.Append(@"ALTER TABLE studio.movimento ADD COLUMN importo real NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_movimento_tipoprestazione'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // ON DELETE SET NULL clears movimento.tipoprestazione when its code is deleted. ON
                // UPDATE CASCADE rewrites it when a code changes, which is how Upd0008's padded
                // codes reach movimento.
                _QryText.Append(@"ALTER TABLE studio.movimento ADD CONSTRAINT fk_movimento_tipoprestazione ");
                _QryText.Append(@"FOREIGN KEY (tipoprestazione) REFERENCES studio.tipoprestazione (codice) ");
                _QryText.Append(@"ON UPDATE CASCADE ON DELETE SET NULL; ");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
            _QryText = new StringBuilder();
            // The seed runs only on an empty table, so rows added or edited later are not
            // overwritten by a rerun.
            _QryText.Append(@"SELECT count(*) FROM studio.tipoprestazione;");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0) //non ci sono tipi prestazione quindi le inserisco
            {
                _QryText = new StringBuilder();
                // Ten codes are inserted in a single command, starting with '00' (null
                // descriptions), before any movimento row is pointed at '00'.
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('00', null, null); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('01', 'Onorari', 'Servizi c/terzi'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('02', 'Onorari', 'Spese vitto e alloggio'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('10', 'Anticipazioni', 'Spese documentate'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('11', 'Anticipazioni', 'Somme ricevute da clienti'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('12', 'Anticipazioni', 'Somme anticipate per clienti'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('20', 'Diritti e spese non documentate', 'Unico'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('30', 'Somme non soggette a R/A', 'Cessione di beni'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('31', 'Somme non soggette a R/A', 'Somme non soggette a R/A'); ");
                _QryText.Append(@"INSERT INTO studio.tipoprestazione (codice, desctipoprestazione, ");
                _QryText.Append(@"descdettaglio) VALUES ('40', 'Transazioni non contabilizzate', 'Unico'); ");
                // Every movimento row is set to '00'. This happens only together with the seed, so
                // if the table already had types, movimento is left untouched.
                _QryText.Append(@"UPDATE studio.movimento SET tipoprestazione = '00'");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sets the description of code '00' with no existence check. If '00' is absent the UPDATE
        /// touches zero rows and nothing fails; a rerun writes the same value again.
        /// </summary>
        private void Upd0005()  
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0005);
           
            StringBuilder _QryText = new StringBuilder();
            _QryText.Append(@"UPDATE studio.tipoprestazione SET desctipoprestazione = 'Onorari professionali' ");
            _QryText.Append(@"WHERE codice = '00'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            _Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Rebuilds seven foreign keys with ON UPDATE CASCADE ON DELETE SET NULL. They connect
        /// pratica, modellopratica, attivitamodellopratica, lavoromodellopratica, adempimento and
        /// cosmonet.referentiableoperation. A key is replaced only when a constraint with its name
        /// already exists; a missing key is not created here.
        /// </summary>
        private void Upd0006()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0006);

            StringBuilder _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_pratica_modellopratica'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            // The test is > 0, unlike the == 0 used by the create steps: this step replaces a key,
            // so it acts only when the key is already there.
            if ((long)_Command.ExecuteScalar() > 0)
            {
                _QryText = new StringBuilder();
                // The drop and the re-add travel in one command string under the same name, so
                // later probes by name still find the key. Afterwards, deleting a modellopratica
                // sets pratica.idmodello to NULL and keeps the pratica row.
                _QryText.Append(@"ALTER TABLE studio.pratica DROP CONSTRAINT fk_pratica_modellopratica; ");
                _QryText.Append(@"ALTER TABLE studio.pratica ADD CONSTRAINT fk_pratica_modellopratica FOREIGN KEY (idmodello) ");
                _QryText.Append(@"REFERENCES studio.modellopratica (id) ON UPDATE CASCADE ON DELETE SET NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_modellopratica_adempimento'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() > 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE studio.modellopratica DROP CONSTRAINT fk_modellopratica_adempimento; ");
                // With a three-column key, deleting an adempimento sets all three referencing
                // columns of modellopratica to NULL. Each of those columns must therefore be
                // nullable for the delete to succeed.
                _QryText.Append(@"ALTER TABLE studio.modellopratica ADD CONSTRAINT fk_modellopratica_adempimento FOREIGN KEY (idservizio, idapplicativo, idadempimento) ");
                _QryText.Append(@"REFERENCES studio.adempimento (idservizio, idapplicativo, id) ON UPDATE CASCADE ON DELETE SET NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_modellopratica_modellopraticariferimento'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() > 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE studio.modellopratica DROP CONSTRAINT fk_modellopratica_modellopraticariferimento; ");
                // This key references its own table: deleting a modellopratica clears
                // idmodelloriferimento in the models that pointed at it.
                _QryText.Append(@"ALTER TABLE studio.modellopratica ADD CONSTRAINT fk_modellopratica_modellopraticariferimento FOREIGN KEY (idmodelloriferimento) ");
                _QryText.Append(@"REFERENCES studio.modellopratica (id) ON UPDATE CASCADE ON DELETE SET NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_attivitamodellopratica_attivitamodellopraticariferimento'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() > 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE studio.attivitamodellopratica DROP CONSTRAINT fk_attivitamodellopratica_attivitamodellopraticariferimento; ");
                _QryText.Append(@"ALTER TABLE studio.attivitamodellopratica ADD CONSTRAINT fk_attivitamodellopratica_attivitamodellopraticariferimento ");
                _QryText.Append(@"FOREIGN KEY (idmodellopraticariferimento, idattivitariferimento) ");
                // Another key on its own table, this time two columns wide: deleting a referenced
                // attivitamodellopratica row sets both idmodellopraticariferimento and
                // idattivitariferimento to NULL in the rows pointing at it.
                _QryText.Append(@"REFERENCES studio.attivitamodellopratica (idmodellopratica, id) ON UPDATE CASCADE ON DELETE SET NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_attivitamodellopratica_modellosubpratica'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() > 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE studio.attivitamodellopratica DROP CONSTRAINT fk_attivitamodellopratica_modellosubpratica; ");
                _QryText.Append(@"ALTER TABLE studio.attivitamodellopratica ADD CONSTRAINT fk_attivitamodellopratica_modellosubpratica ");
                _QryText.Append(@"FOREIGN KEY (idmodellosubpratica) REFERENCES studio.modellopratica (id) ON UPDATE CASCADE ON DELETE SET NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_lavoromodellopratica_lavoromodellopraticariferimento'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() > 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE studio.lavoromodellopratica DROP CONSTRAINT fk_lavoromodellopratica_lavoromodellopraticariferimento; ");
                _QryText.Append(@"ALTER TABLE studio.lavoromodellopratica ADD CONSTRAINT fk_lavoromodellopratica_lavoromodellopraticariferimento FOREIGN KEY (idmodellopraticariferimento, idattivitariferimento, idlavororiferimento) ");
                _QryText.Append(@"REFERENCES studio.lavoromodellopratica (idmodellopratica, idattivita, id) ON UPDATE CASCADE ON DELETE SET NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'studio' AND conname = 'fk_lavoromodellopratica_referentiableoperation'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() > 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE studio.lavoromodellopratica DROP CONSTRAINT fk_lavoromodellopratica_referentiableoperation; ");
                _QryText.Append(@"ALTER TABLE studio.lavoromodellopratica ADD ");
                // The referenced table is in schema cosmonet. The probe above searched schema
                // studio, because pg_constraint records the schema of the constraint's own table,
                // lavoromodellopratica.
                _QryText.Append(@"CONSTRAINT fk_lavoromodellopratica_referentiableoperation FOREIGN KEY (idoperation) ");
                _QryText.Append(@"REFERENCES cosmonet.referentiableoperation (idoperation) ON UPDATE CASCADE ON DELETE SET NULL; ");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds the non-null boolean deftrust to cosmonet.trustoperatoreambienteduplicato, with
        /// false on every existing row. That table is created by Upd0001, so Upd0001 must have run
        /// first, either in this call or in an earlier one.
        /// </summary>
        private void Upd0007()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0007);

            StringBuilder _QryText = new StringBuilder();

            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'cosmonet' ");
            _QryText.Append(@"AND table_name = 'trustoperatoreambienteduplicato' AND column_name = 'deftrust'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            if ((long)_Command.ExecuteScalar() == 0) 
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE cosmonet.trustoperatoreambienteduplicato ADD COLUMN deftrust boolean NULL DEFAULT false; ");
                _QryText.Append(@"UPDATE cosmonet.trustoperatoreambienteduplicato SET deftrust = false; ");
                _QryText.Append(@"ALTER TABLE cosmonet.trustoperatoreambienteduplicato ALTER COLUMN deftrust SET NOT NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Left-pads one-character type codes with '0', so '1' becomes '01' and matches the
        /// two-character codes seeded in Upd0004. Codes that are already two characters long are
        /// left alone, so a rerun changes nothing.
        /// </summary>
        private void Upd0008()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0008);

            StringBuilder _QryText = new StringBuilder();
            // Through the ON UPDATE CASCADE of fk_movimento_tipoprestazione, each rewritten code
            // is also rewritten in studio.movimento. If '01' already exists, turning '1' into '01'
            // violates the primary key, and Update rolls back and rethrows.
            _QryText.Append(@"UPDATE studio.tipoprestazione SET codice = '0' || codice WHERE codice IN ");
            _QryText.Append(@"(SELECT codice FROM studio.tipoprestazione WHERE length(codice) < 2); ");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            _Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Repoints fk_trustoperatoreambienteduplicato_operatoreambienteduplicato from (anno,
        /// idstudio, username) to (anno, idstudioduplicato, usernameduplicato). After this, a trust
        /// row must reference the duplicated studio and user of that year in
        /// operatoreambienteduplicato.
        /// </summary>
        private void Upd0009() 
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0009);

            StringBuilder _QryText = new StringBuilder();

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            _QryText.Append(@"WHERE nspname = 'cosmonet' AND conname = 'fk_trustoperatoreambienteduplicato_operatoreambienteduplicato'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            // The old key is dropped only if it is present, but the new one below is added
            // unconditionally; dropping first means a rerun can add it again without a name clash.
            if ((long)_Command.ExecuteScalar() != 0)
            {
                _QryText = new StringBuilder();
                _QryText.Append(@"ALTER TABLE cosmonet.trustoperatoreambienteduplicato DROP CONSTRAINT ");
                _QryText.Append(@"fk_trustoperatoreambienteduplicato_operatoreambienteduplicato;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"ALTER TABLE cosmonet.trustoperatoreambienteduplicato ADD CONSTRAINT ");
            _QryText.Append(@"fk_trustoperatoreambienteduplicato_operatoreambienteduplicato ");
            // Adding the key validates existing rows. A row whose (anno, idstudioduplicato,
            // usernameduplicato) has no match in operatoreambienteduplicato makes the ALTER fail,
            // and Update then rolls back and rethrows.
            _QryText.Append(@"FOREIGN KEY (anno, idstudioduplicato, usernameduplicato) REFERENCES cosmonet.operatoreambienteduplicato ");
            _QryText.Append(@"(anno, idstudio, username) ON UPDATE CASCADE ON DELETE CASCADE");
            _Command.CommandText = _QryText.ToString();
            _Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds four columns, each only when its probe returns 0: codiceprestazione and the
        /// non-null flag indicazioneonorario to studio.pratica, the non-null flag ridefinita to
        /// cosmonet.operation, and versione varchar(12) to studio.modellopratica.
        /// </summary>
        private void Upd00011()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT00011);

            StringBuilder _QryText = new StringBuilder();

            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'pratica' AND column_name = 'codiceprestazione'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // varchar(5), the same size as movimento.codiceprestazione from Upd0004.
                _QryText.Append(@"ALTER TABLE studio.pratica ADD COLUMN codiceprestazione varchar(5)NULL; ");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'pratica' AND column_name = 'indicazioneonorario'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // Every existing pratica starts with indicazioneonorario false, and only then is
                // the column made NOT NULL.
                _QryText.Append(@"ALTER TABLE studio.pratica ADD COLUMN indicazioneonorario boolean NULL DEFAULT false; ");
                _QryText.Append(@"UPDATE studio.pratica SET indicazioneonorario = false; ");
                _QryText.Append(@"ALTER TABLE studio.pratica ALTER COLUMN indicazioneonorario SET NOT NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            #region gestione modello/versione per template
            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'cosmonet' ");
            _QryText.Append(@"AND table_name = 'operation' AND column_name = 'ridefinita'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // Every existing operation starts with ridefinita false, and the flag then becomes
                // NOT NULL like the other booleans in this class.
                _QryText.Append(@"ALTER TABLE cosmonet.operation ADD COLUMN ridefinita boolean NULL DEFAULT false; ");
                _QryText.Append(@"UPDATE cosmonet.operation SET ridefinita = false; ");
                _QryText.Append(@"ALTER TABLE cosmonet.operation ALTER COLUMN ridefinita SET NOT NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }

            _QryText = new StringBuilder();
            _QryText.Append(@"SELECT count(*) FROM information_schema.columns ");
            _QryText.Append(@"WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            _QryText.Append(@"AND table_name = 'modellopratica' AND column_name = 'versione'");
            _Command.CommandText = _QryText.ToString();
            if ((long)_Command.ExecuteScalar() == 0)
            {
                _QryText = new StringBuilder();
                // versione is nullable with no default, so existing models get NULL.
                _QryText.Append(@"ALTER TABLE studio.modellopratica ADD COLUMN versione varchar(12) NULL;");
                _Command.CommandText = _QryText.ToString();
                _Command.ExecuteNonQuery();
            }
            #endregion
        }

        /// <summary>
        /// Renames the cosmonet.servizio row with id 'ORGSTU', then calls Upd0003 again. That
        /// repeat only logs when Upd0003's pg_indexes probe no longer finds the index.
        /// </summary>
        private void Upd00012()
        {
            this._log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT00012);
            //DNATI_RIS-2690 Richiesta di modifica in Cosmonet Studio
            //MODIFICA DELLA DESCRIZIONE DEL NODO FIGLIO DA 'ORGSTU - Organizzazione Studio' A 'Direzione Studio' 
            
            StringBuilder _QryText = new StringBuilder();

            // There is no existence check here: if no row has id 'ORGSTU', the UPDATE affects zero
            // rows and the step still succeeds.
            _QryText.Append(@"UPDATE cosmonet.servizio SET denominazione = 'Direzione Studio' WHERE id = 'ORGSTU'");
            SmartCommand _Command = this._dbh.GetCommand(_QryText.ToString());
            _Command.ExecuteNonQuery();
            this.Upd0003();//Cambio constraint cosmonet.coboloperation
        }
        #endregion
    }
}
