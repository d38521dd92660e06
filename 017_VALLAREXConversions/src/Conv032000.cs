/*
 * Brings the database from any earlier version up to release 3.20, internal build 2, in one
 * transaction. Update reads the stored version and internal build, then runs the upgrade steps
 * Upd0001 and Upd0002 in order, skipping steps already applied when the database is already at
 * 03.20.00. Upd0001 adds the contract and draft tables, three columns on studio.movimento, and the
 * foreign keys and check constraint that link them. Upd0002 registers a row in
 * cosmonet.applicativo. Every step first checks the catalog or the target table, so running it
 * again only adds what is missing.
 */
using System;
using System.Text;

using VALLAREX.DataAccess.Core;

namespace VALLAREX.Conversions
{
    // Classe di conversione allo stadio 3.20
    internal class Conv032000 : Conversion, IConversion
    {
        /// <summary>
        /// Highest incremental step this class knows, copied into INTERN by SetVer. Update compares
        /// the stored internal build against 1 and 2 by hand, so a new step needs both a raised
        /// value here and a matching check in Update.
        /// </summary>
        private const int INTERNAL_BUILD = 2;

        /// <summary>
        /// Release note copied into NOTE by SetVer.
        /// </summary>
        private const string VER_NOTE= "Aggiornamento release 3.20";

        #region Costruttori
       /// <summary>
       /// Costruttore di default
       /// </summary>
        public Conv032000() : base()
        {
            // Sets the version fields at construction, so they read 3.20.0 with internal build
            // INTERNAL_BUILD before Update is ever called.
            SetVer();
        }

        /// <summary>
        /// Passes the database handler and log writer to the base constructor, then sets the
        /// version fields the same way as the default constructor.
        /// </summary>
        public Conv032000(DBHandler pDBH, LogWriter pLog) : 
            base(pDBH, pLog)
        {
            SetVer();
        }
        #endregion

        #region Metodi privati
        /// <summary>
        /// Imposta il numero di versione corrente dell'applicazione
        /// </summary> 
        private void SetVer()
        {
            // Target version 3.20.0. With INTERN = 2, this matches the "03.20.00" string and the
            // internal-build thresholds tested in Update.
            MAJOR = 3;
            MINOR = 20;
            BUILD = 0;
            INTERN = INTERNAL_BUILD;
            NOTE = VER_NOTE;
        }
        #endregion
     
        #region IConversion Members

        /// <summary>
        /// Chooses which upgrade steps to run from the stored version and internal build, runs
        /// them, commits, and only then calls the base Update. Any exception rolls the transaction
        /// back, is logged and is rethrown to the caller.
        /// </summary>
        public override bool Update()
        {
            bool rVal = false;
            try
           {                         
                // Version and internal build are read before the transaction is opened, so these
                // reads are not part of it.
                CosmoDB cDB = CosmoDB.CreateCosmoDB(_dbh, _log);
                string ver = cDB.GetVersion();
                int internBuild = cDB.Internal();
                // Started after the reads and committed or rolled back below; the upgrade steps
                // run between these two points.
                _SmartTransaction = _dbh.BeginTransaction();

                // Exact string comparison. Any other stored version, older or differently
                // formatted, runs both steps in full, which relies on each step skipping objects
                // that already exist.
                if (ver != "03.20.00")
                {
                    Upd0001();
                    Upd0002();
                    
                }
                else
               {//aggiornamenti incrementali win internal
                    // Same version but a lower internal build runs only the missing steps. For
                    // example, a stored build of 1 skips Upd0001 and runs Upd0002; a stored build
                    // of 2 runs neither, but still commits and calls base.Update.
                    if(internBuild<1)
                        Upd0001();
                    if (internBuild < 2)
                        Upd0002();                  
                }
                // Resets the version fields to 3.20.0 build INTERNAL_BUILD immediately before
                // commit and base.Update, whatever the steps did in between.
                SetVer();
                // The commit happens before base.Update, so whatever base.Update does runs after
                // this transaction has ended.
                _SmartTransaction.Commit();
                base.Update();
            
            }
            catch (Exception e)
            {
                // Undoes any step already applied in this run. The bare throw then rethrows the
                // same exception with its original stack trace after it is logged.
                _SmartTransaction.Rollback();
                _log.WriteException(e);
                throw;
            }     
            // rVal keeps its initial false on success, because no branch assigns it; a failure
            // reaches the caller only as the rethrown exception.
            return rVal;
        }

        #endregion

        /// <summary>
        /// Aggiorna database a 03.20.01
        /// </summary>
        private void Upd0001()
        {
            // Upgrade step for internal build 1. It creates six tables, adds three movimento
            // columns, then adds the constraints, each guarded by an existence check.
            _log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0001);
            
            //inserimento nuove tabelle Contratto, RigoContratto
            StringBuilder sb = new StringBuilder();
            // Counts matching rows in information_schema.tables by schema and table name only. If
            // a table named contratto already exists, it is left as is, even if its columns differ
            // from the definition below.
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'contratto'");

            // One command object is created here and reused for every later query and DDL
            // statement in this method by replacing CommandText.
            SmartCommand sc = _dbh.GetCommand(sb.ToString());

            // PostgreSQL returns count(*) as bigint, which arrives boxed as a long; the direct
            // unboxing cast depends on that type.
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Contract header, keyed by an integer id alone. idstudio and idcliente are later
                // tied to studio.cliente by fk_contratto_cliente.
                sb.Append("CREATE TABLE studio.contratto(id int4 NOT NULL, idstudio varchar(10), ");
                sb.Append("anno int4, idcliente varchar(7), descrizione varchar(120), note varchar(2000), ");
                sb.Append("onorariocumulativo bool, importo float4, periodicita varchar, datainizio timestamp, ");
                sb.Append("CONSTRAINT pk_contratto PRIMARY KEY (id)) WITHOUT OIDS; ");
                // Ownership and grants are sent in the same command text as CREATE TABLE,
                // separated by semicolons. They are therefore applied only when the table is
                // created here, not when it already existed.
                sb.Append("ALTER TABLE studio.contratto OWNER TO wkiadmin; GRANT ALL ON TABLE studio.contratto TO wkiadmin; ");
                sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.contratto TO GROUP wkigroup;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigocontratto'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Contract lines, keyed by (idcontratto, id). No foreign key to contratto is added
                // in this method. The SQL text contains tab characters, which PostgreSQL treats as
                // ordinary whitespace.
                sb.Append("CREATE TABLE studio.rigocontratto(idcontratto int4 NOT NULL, id\tint4 NOT NULL, ");
                sb.Append("idstudio varchar(10), tipo char(1), idmodello int4, idpratica int4, idsoggettofatturante varchar(7) NOT NULL, ");
                sb.Append("idsoggettofatturantetitolarecr varchar(7) NOT NULL, titolarecostiricaviusername varchar(30), ");
                sb.Append("generazionepratica bool, onorario float4, tipoonorario char(1), creacambioanno bool, ");
                sb.Append("onorariocumulativo bool, riportaannonuovo bool, tipoprestazione\t varchar(2) NOT NULL, ");
                sb.Append("codiceprestazione varchar(5) NOT NULL, username varchar(10), aggiornacodiceistat bool, ");
                sb.Append("datieconomicidefinitivi bool, datainizio timestamp, ");
                sb.Append("CONSTRAINT pk_rigocontratto PRIMARY KEY (idcontratto, id)) WITHOUT OIDS;");
                sb.Append("ALTER TABLE studio.rigocontratto OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigocontratto TO wkiadmin; ");
                sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigocontratto TO GROUP wkigroup;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'bozza'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Draft header. The serial id makes PostgreSQL generate the key, unlike contratto,
                // whose id must be supplied.
                sb.Append("CREATE TABLE studio.bozza(id serial NOT NULL, idstudio varchar(10) NOT NULL, anno int4  NOT NULL, ");
                sb.Append("nr int4 NOT NULL, stato char(1), idcliente varchar(7), soggettofatturante varchar(7), ");
                sb.Append("datadefinitiva timestamp, idPratica\tint4, CONSTRAINT pk_bozza PRIMARY KEY (id))WITHOUT OIDS; ");
                sb.Append("ALTER TABLE studio.bozza OWNER TO wkiadmin; GRANT ALL ON TABLE studio.bozza TO wkiadmin; ");
                sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.bozza TO GROUP wkigroup;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigobozza'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Draft lines, keyed by (idbozza, id). This key is the target of the foreign keys
                // from the three typed detail tables below.
                sb.Append("CREATE TABLE studio.rigobozza(idbozza int4 NOT NULL, id int4 NOT NULL, tiporigo char(1), ");
                sb.Append("nrparcella int4, dataparcella timestamp, CONSTRAINT pk_rigobozza PRIMARY KEY (idBozza, id)) WITHOUT OIDS; ");
                sb.Append("ALTER TABLE studio.rigobozza OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigobozza TO wkiadmin; ");
                sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigobozza TO GROUP wkigroup;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigobozzatipom'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Typed detail for a draft line, linked to a movimento row through idmovimento. It
                // shares the (idbozza, id) key of its rigobozza row.
                sb.Append("CREATE TABLE studio.rigobozzatipom(idbozza int4 NOT NULL, id int4 NOT NULL, descrizione\tvarchar(255), ");
                sb.Append("idmovimento int4, data timestamp, durata int4, tipomovimento char(1), quantita float4, ");
                sb.Append("costounitario float4, importo float4, ricavo float4, codiceprestazione varchar(5), ");
                sb.Append("CONSTRAINT pk_rigobozzatipom PRIMARY KEY (idbozza, id)) WITHOUT OIDS; ");
                sb.Append("ALTER TABLE studio.rigobozzatipom OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigobozzatipom TO wkiadmin; ");
                sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigobozzatipom TO GROUP wkigroup;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigobozzatipoc'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Typed detail for a draft line linked to a contract. idcontratto is NOT NULL and
                // later references studio.contratto.
                sb.Append("CREATE TABLE studio.rigobozzatipoc(idbozza int4 NOT NULL, id int4 NOT NULL, descrizione\tvarchar(255), ");
                sb.Append("idcontratto int4  NOT NULL, periodo\tint4, importo float4, ");
                sb.Append("CONSTRAINT pk_rigobozzatipoc PRIMARY KEY (idbozza, id)) WITHOUT OIDS; ");
                sb.Append("ALTER TABLE studio.rigobozzatipoc OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigobozzatipoc TO wkiadmin; ");
                sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigobozzatipoc TO GROUP wkigroup;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigobozzatipop'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Typed detail for a draft line linked to a pratica, with the same key layout as
                // the other two typed tables.
                sb.Append("CREATE TABLE studio.rigobozzatipop(idbozza int4 NOT NULL, id int4 NOT NULL, ");
                sb.Append("descrizione varchar(255), idpratica\tint4 NOT NULL, periodo int4, importo float4, ");
                sb.Append("CONSTRAINT pk_rigobozzatipop PRIMARY KEY (idbozza, id)) WITHOUT OIDS; ");
                sb.Append("ALTER TABLE studio.rigobozzatipop OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigobozzatipop TO wkiadmin; ");
                sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigobozzatipop TO GROUP wkigroup;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            #region Update tabella Movimento
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            // Column checks also filter on table_catalog = 'cosmo', so they only find the column
            // when the connected database has that name. Otherwise the count is 0 and the ALTER
            // below runs.
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'movimento' AND column_name = 'travasato'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Added as nullable, so existing movimento rows simply get NULL, with no default
                // to backfill.
                sb.Append("ALTER TABLE studio.movimento ADD COLUMN travasato bool NULL;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'movimento' AND column_name = 'idbozza'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Must exist before fk_movimento_bozza is added at the end of this method.
                sb.Append("ALTER TABLE studio.movimento ADD COLUMN idbozza int4 NULL;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'movimento' AND column_name = 'tipologiamovimento'");

            sc.CommandText = sb.ToString();

            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimento ADD COLUMN tipologiamovimento char(1) NULL;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            #endregion

            #region Vincoli
            //FK CONTRATTO -> CLIENTE   
            sb = new StringBuilder();
            // Constraint checks look up the name in pg_constraint within schema studio, with no
            // table filter. A same-named constraint on any studio table counts as present.
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_contratto_cliente'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.contratto ADD CONSTRAINT ");
                sb.Append("fk_contratto_cliente FOREIGN KEY (idstudio, idcliente) ");
                // Constraints are added only after all six tables exist, since both sides of each
                // foreign key must be present. If a referenced table such as studio.cliente is
                // missing, the ALTER fails and Update rolls everything back.
                sb.Append("REFERENCES studio.cliente(idstudio, id) ON UPDATE CASCADE ON DELETE CASCADE");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK RIGOCONTRATTO -> MODELLOPRATICA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_modellopratica'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT ");
                sb.Append("fk_rigocontratto_modellopratica FOREIGN KEY (idmodello) ");
                // SET NULL on delete keeps contract lines when their model is deleted, clearing
                // idmodello instead.
                sb.Append("REFERENCES studio.modellopratica(id) ON UPDATE CASCADE ON DELETE SET NULL;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK RIGOCONTRATTO -> PRATICA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_pratica'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT ");
                sb.Append("fk_rigocontratto_pratica FOREIGN KEY (idpratica) ");
                sb.Append("REFERENCES studio.pratica(id) ON UPDATE CASCADE ON DELETE SET NULL;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK RIGOCONTRATTO -> OPERATOREGESTIONESTUDIO
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_operatoregestionestudio'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT ");
                sb.Append("fk_rigocontratto_operatoregestionestudio FOREIGN KEY (idstudio, username) ");
                // Composite key (idstudio, username). Deleting an operator cascades and removes
                // the contract lines that reference it.
                sb.Append("REFERENCES studio.operatoregestionestudio(idstudio, username) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK RIGOCONTRATTO -> SOGGETTOFATTURANTE
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_soggettofatturante'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT ");
                sb.Append("fk_rigocontratto_soggettofatturante FOREIGN KEY (idstudio, idsoggettofatturante) ");
                sb.Append("REFERENCES studio.soggettofatturante(idstudio, id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK RIGOCONTRATTO -> TITOLARECOSTIRICAVI
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_titolarecostiricavi'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT ");
                // Three-column key. It matches only when the line's idstudio,
                // titolarecostiricaviusername and idsoggettofatturantetitolarecr together match a
                // titolarecostiricavi row.
                sb.Append("fk_rigocontratto_titolarecostiricavi FOREIGN KEY (idstudio, titolarecostiricaviusername, idsoggettofatturantetitolarecr) ");
                sb.Append("REFERENCES studio.titolarecostiricavi (idstudio, username, idsoggettofatturante) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK RIGOCONTRATTO -> TIPOPRESTAZIONE
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_tipoprestazione'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT ");
                sb.Append("fk_rigocontratto_tipoprestazione FOREIGN KEY (tipoprestazione) ");
                sb.Append("REFERENCES studio.tipoprestazione(codice) ON UPDATE CASCADE ON DELETE SET NULL;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //CHECK RIGOCONTRATTO -> TIPOONORARIO
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'ck_rigocontratto_tipoonorario'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT ");
                // Limits tipoonorario to 'F' or 'C'. A NULL value still passes, because a CHECK
                // only rejects rows where the expression is false.
                sb.Append("ck_rigocontratto_tipoonorario CHECK (tipoonorario = 'F' OR tipoonorario = 'C');");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK BOZZA -> SOGGETTOFATTURANTE
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_bozza_soggettofatturante'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Columns are listed as (soggettofatturante, idstudio) and paired positionally
                // with (id, idstudio) in the referenced table.
                sb.Append("ALTER TABLE studio.bozza ADD CONSTRAINT fk_bozza_soggettofatturante FOREIGN KEY (soggettofatturante, idstudio) ");
                sb.Append("REFERENCES studio.soggettofatturante(id, idstudio) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK BOZZA -> CLIENTE
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_bozza_cliente'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Same positional pairing as above: idcliente maps to cliente.id and idstudio to
                // cliente.idstudio.
                sb.Append("ALTER TABLE studio.bozza ADD CONSTRAINT fk_bozza_cliente FOREIGN KEY (idcliente, idstudio) ");
                sb.Append("REFERENCES studio.cliente(id, idstudio) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK BOZZA -> PRATICA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_bozza_pratica'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Unlike the rigocontratto link to pratica, deleting a pratica here deletes the
                // draft rather than clearing idpratica.
                sb.Append("ALTER TABLE studio.bozza ADD CONSTRAINT fk_bozza_pratica FOREIGN KEY (idpratica) ");
                sb.Append("REFERENCES studio.pratica(id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }


          //FK RIGOBOZZA -> BOZZA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozza_bozza'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Deleting a draft cascades to its lines. Through the next three keys, it also
                // reaches their typed detail rows.
                sb.Append("ALTER TABLE studio.rigobozza ADD CONSTRAINT fk_rigobozza_bozza FOREIGN KEY (idbozza) ");
                sb.Append("REFERENCES studio.bozza(id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }

            //FK RIGOBOZZATIPOM -> RIGOBOZZA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipom_rigobozza'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // The typed row's own (idbozza, id) key must match an existing rigobozza row, so a
                // typed row can exist only for a line already inserted in rigobozza.
                sb.Append("ALTER TABLE studio.rigobozzatipom ADD CONSTRAINT fk_rigobozzatipom_rigobozza FOREIGN KEY (idbozza, id) ");
                sb.Append("REFERENCES studio.rigobozza(idbozza, id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }



            //FK RIGOBOZZATIPOM -> MOVIMENTO
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipom_movimento'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Deleting a movimento removes the typed detail rows that point to it.
                sb.Append("ALTER TABLE studio.rigobozzatipom ADD CONSTRAINT fk_rigobozzatipom_movimento FOREIGN KEY (idmovimento) ");
                sb.Append("REFERENCES studio.movimento(id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }


            //FK RIGOBOZZATIPOC -> RIGOBOZZA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipoc_rigobozza'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigobozzatipoc ADD CONSTRAINT fk_rigobozzatipoc_rigobozza FOREIGN KEY (idbozza, id) ");
                sb.Append("REFERENCES studio.rigobozza(idbozza, id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }



            //FK RIGOBOZZATIPOC -> CONTRATTO
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipoc_contratto'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Deleting a contract removes the draft detail rows that reference it.
                sb.Append("ALTER TABLE studio.rigobozzatipoc ADD CONSTRAINT fk_rigobozzatipoc_contratto FOREIGN KEY (idcontratto) ");
                sb.Append("REFERENCES studio.contratto(id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }



            //FK RIGOBOZZATIPOP -> RIGOBOZZA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipop_rigobozza'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Same one-to-one key link as the other two typed tables.
                sb.Append("ALTER TABLE studio.rigobozzatipop ADD CONSTRAINT fk_rigobozzatipop_rigobozza FOREIGN KEY (idbozza, id) ");
                sb.Append("REFERENCES studio.rigobozza(idbozza, id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }




            //FK RIGOBOZZATIPOP -> PRATICA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipop_pratica'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Deleting a pratica cascades here as well as to bozza.
                sb.Append("ALTER TABLE studio.rigobozzatipop ADD CONSTRAINT fk_rigobozzatipop_pratica FOREIGN KEY (idpratica) ");
                sb.Append("REFERENCES studio.pratica(id) ON UPDATE CASCADE ON DELETE CASCADE;");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }




            //FK MOVIMENTO -> BOZZA
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_movimento_bozza'");

            sc.CommandText = sb.ToString();
            if ((long)sc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Added last, because it needs both the idbozza column added above and the bozza
                // table. SET NULL keeps movimento rows when their draft is deleted.
                sb.Append("ALTER TABLE studio.movimento ADD CONSTRAINT fk_movimento_bozza FOREIGN KEY (idbozza) ");
                sb.Append("REFERENCES studio.bozza (id) ON UPDATE CASCADE ON DELETE SET NULL; ");

                sc.CommandText = sb.ToString();
                sc.ExecuteNonQuery();
            }
            #endregion

        }

        /// <summary>
        /// Aggiorna database a 03.20.02
        /// </summary>
        private void Upd0002()
        {
            // Upgrade step for internal build 2: registers a single row in cosmonet.applicativo if
            // it is absent.
            _log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0002);

            //Applicativo strutture sanitarie private
            StringBuilder sb = new StringBuilder();
            // Existence is judged by the pair (idservizio, id) alone, so a row with that pair but
            // other values is left unchanged.
            sb.Append("SELECT count(*) FROM cosmonet.applicativo WHERE idservizio = 'SERVIZI' AND id = 'strsan'");

            SmartCommand sc = _dbh.GetCommand(sb.ToString());

            // Same bigint-to-long unboxing as the checks in Upd0001.
            long IsApplicativoStrSaPre = (long)sc.ExecuteScalar();

            if (IsApplicativoStrSaPre  == 0)
            {
                sb = new StringBuilder();
                sb.Append("INSERT INTO cosmonet.applicativo (idservizio, id, tipo, denominazione, descrizione, folderapplidir1, folderapplidir2, folderapplidir3) ");
                // Inserts type 'R' with folder '_strsa'; the second and third folder columns are
                // explicitly NULL.
                sb.Append("VALUES('SERVIZI', 'strsan', 'R', 'Strutture Sanitarie Private', 'Strutture Sanitarie Private', '_strsa', NULL, NULL )");

                // Builds a new command for the insert instead of changing CommandText on the
                // existing one, unlike Upd0001.
                sc = _dbh.GetCommand(sb.ToString());
                sc.ExecuteNonQuery();           
            }
        }
    }
}
