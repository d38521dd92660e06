/*
 * Upgrades a PostgreSQL database to release 3.30 by running up to four schema steps between
 * BeginTransaction and Commit on the inherited handler. Update reads the stored version string and
 * internal build through CosmoDB and picks which of Upd0001 to Upd0004 to run. It then resets the
 * version fields, commits and calls the base Update; any exception rolls back, is logged and is
 * rethrown. The steps share the inherited _dbh, _log and _SmartTransaction, and they must run in
 * ascending order because later steps alter tables and constraints that Upd0001 creates. Most
 * steps query the PostgreSQL catalogs first and issue DDL only when the object is missing, or
 * present when a key is being re-pointed.
 */
using System;
using System.Text;
using Npgsql;
using VALLAREX.DataAccess.Core;
using VALLAREX.Cosmo;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Conversion for release 3.30.0: it fills the inherited version fields and overrides Update to
	/// apply this release's schema steps.
	/// </summary>
	public class Conv033000 : Conversion , IConversion
	{
		/// <summary>
		/// Equals the number of the last step, Upd0004, and matches the highest internBuild check
		/// in Update; adding a step means raising this value and adding the call in both branches
		/// of Update.
		/// </summary>
		const int INTERNAL_BUILD = 4;
		/// <summary>
		/// Copied into the inherited NOTE field by SetVer.
		/// </summary>
		const string VER_NOTE = "Aggiornamento release 3.30";

		/// <summary>
		/// Sets only the version fields; no handler or log is passed to the base class.
		/// </summary>
		public Conv033000()
		{
			SetVer();
		}

		/// <summary>
		/// Hands the handler and log to the base constructor, since Update reads them back as _dbh
		/// and _log, then sets the version fields.
		/// </summary>
		public Conv033000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog)
		{
			SetVer();
		}

		/// <summary>
		/// Writes 3, 30 and 0 with the internal build and note into inherited fields; these match
		/// the "03.30.00" literal that Update compares against, so that literal must change
		/// whenever MAJOR, MINOR or BUILD changes.
		/// </summary>
		private void SetVer()
		{
			MAJOR=3;
			MINOR=30;
			BUILD=0;
			INTERN=INTERNAL_BUILD;
			NOTE=VER_NOTE;
		}

		/// <summary>
		/// Runs this release's steps and records the release. The stored version is read before the
		/// transaction opens, steps are chosen as described inside, the version fields are
		/// reapplied, the transaction commits and base.Update runs. Any exception in these steps
		/// rolls back, is logged and is rethrown, so the caller gets the original exception.
		/// </summary>
		public override bool Update()
		{
			bool ret=false;
			try
			{
                // Built over the inherited handler and log, so the version reads go through the
                // same handler the steps use.
                CosmoDB cosmodb = CosmoDB.CreateCosmoDB(_dbh, _log);

				//Si legge il valore corrente della versione del DB
				string ver = cosmodb.GetVersion();
				// Compared against the step numbers below and consulted only when ver already
				// equals 03.30.00.
				int internBuild = cosmodb.Internal();

                // The transaction opens after the version reads, so those reads are not part of
                // it; every selected step and the commit use this one _SmartTransaction field.
                _SmartTransaction = _dbh.BeginTransaction();

				// When the stored version differs from 03.30.00, the database has not reached this
				// release yet, so every internal step runs in order. When it already equals
				// 03.30.00, only the steps whose number is above the stored internal build run.
				// Example: internBuild = 2 runs Upd0003 and Upd0004 only.
				if (ver != "03.30.00")
				{
                    Upd0001();
                    Upd0002();
					Upd0003();
                    Upd0004();
				}
				else
				{
					// These are separate ifs, not else-ifs, so every step above the stored build
					// runs in ascending order. Example: internBuild = 0 runs all four steps;
					// internBuild = 4 runs none, and the method still commits and calls
					// base.Update.
					if (internBuild < 1)
					{
						Upd0001();
					}
					if (internBuild < 2)
					{
						Upd0002();
					}
					if (internBuild < 3)
					{
						Upd0003();
					}
                    if (internBuild < 4)
                    {
                        Upd0004();
                    }
				}
				// Called again so that the fields hold 3.30.0 with internal build 4 right before
				// the commit and base.Update.
				SetVer();

				// Commit follows the last selected step; if any step throws, control goes to the
				// catch instead and the transaction is rolled back.
				_SmartTransaction.Commit();

				// Called only after a successful commit.
				base.Update();
			}
			catch(Exception ex)
			{
                // Rollback runs before logging, so the transaction is already released even if
                // WriteException itself throws.
                _SmartTransaction.Rollback();
				_log.WriteException(ex);
				// A bare throw rethrows the same exception with its original stack trace, so the
				// caller can see which step failed.
				throw;
			}
			return ret;
		}

		/// <summary>
		/// Builds the contract tables of the studio schema and their keys, then aligns several
		/// objects. It drops any of rigobozzatipoc, rigobozzatipop, rigocontratto and contratto
		/// that exist and creates six tables. It then adds check and foreign-key constraints, adds
		/// columns to movimento, pratica and modellopratica, seeds an application row, adds a
		/// unique key on cosmonet.studio and updates two role tables.
		/// </summary>
		private void Upd0001()
		{
			_log.WriteMessage("Aggiornamento DB interno 0001...");
			StringBuilder sb = new StringBuilder();
            
            #region Verifica esistenza vecchie tabelle
            //rigobozzatipoc
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigobozzatipoc'");
            // This one command object, named after the first table it checks, carries every
            // statement until the applicativo insert; only its CommandText changes between calls.
            SmartCommand cmd_rigobozzatipoc = _dbh.GetCommand(sb.ToString());
            // count(*) returns a PostgreSQL bigint, which arrives boxed as Int64; the unboxing
            // cast needs that exact type, so a query returning another numeric type would throw
            // InvalidCastException here.
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() != 0)
            {
                sb = new StringBuilder();
                // Tables are dropped dependents first. rigobozzatipoc and rigocontratto reference
                // contratto in the schema this method builds, and PostgreSQL refuses a plain DROP
                // TABLE on a table that other tables still reference, so contratto is dropped
                // last.
                sb.Append("DROP TABLE studio.rigobozzatipoc");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //rigobozzatipop
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigobozzatipop'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() != 0)
            {
                sb = new StringBuilder();
                sb.Append("DROP TABLE studio.rigobozzatipop");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //rigocontratto
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'rigocontratto'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() != 0)
            {
                sb = new StringBuilder();
                sb.Append("DROP TABLE studio.rigocontratto");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //contratto
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.tables ");
            sb.Append("WHERE table_schema = 'studio' AND table_name = 'contratto'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() != 0)
            {
                sb = new StringBuilder();
                sb.Append("DROP TABLE studio.contratto");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }
            #endregion

            //TABELLE : contratto

            sb = new StringBuilder();
            // contratto uses a serial id as its primary key, so new rows number themselves;
            // rigocontratto, movimentocontratto, rigobozzatipoc and rigobozzatiporc later refer to
            // this id.
            sb.Append("CREATE TABLE studio.contratto (id serial NOT NULL, idstudio varchar(10), ");
            sb.Append("anno int4, nr int4, idcliente varchar(7), descrizione varchar(120), ");
            sb.Append("note varchar(2000), idsoggettofatturante varchar(7), idsoggettofatturantetitolarecr varchar(7), ");
            sb.Append("titolarecostiricaviusername varchar(30), totale float4, creacambioanno bool, onorariocumulativo bool, ");
            sb.Append("riportaannonuovo bool, tipoprestazione varchar(2), codiceprestazione varchar(5), aggiornacodiceistat bool, ");
            sb.Append("datieconomicidefinitivi bool, datainizio timestamp, datafine timestamp, modletteraincarico varchar(200), ");
            sb.Append("momentoparcellazione char(1), periodicitaparcellazione varchar(2), ");
            sb.Append("CONSTRAINT pk_contratto PRIMARY KEY (id)) WITHOUT OIDS; ");
            // Ownership goes to wkiadmin and the wkigroup group gets only select, update, insert
            // and delete; the same statements follow every CREATE TABLE in this method, so a new
            // table added here needs them too.
            sb.Append("ALTER TABLE studio.contratto OWNER TO wkiadmin; GRANT ALL ON TABLE studio.contratto TO wkiadmin; ");
            sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.contratto TO GROUP wkigroup;");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            cmd_rigobozzatipoc.ExecuteNonQuery();

            //TABELLE : movimentocontratto

            sb = new StringBuilder();
            // movimentocontratto links to contratto through idcontratto and to a contract row
            // through idrigocontratto; those links become foreign keys in Upd0002 and Upd0004, not
            // here.
            sb.Append("CREATE TABLE studio.movimentocontratto(id serial NOT NULL, idcontratto int4, idrigocontratto  int4, ");
            sb.Append("idstudiooperatore varchar(10) NOT NULL, usernameoperatore varchar(30) NOT NULL, ");
            // tipomovimento defaults to 'C', one of the four letters allowed later by
            // ck_movimentocontratto_tipomovimento, so inserts that omit the column still pass the
            // check.
            sb.Append("tipomovimento char(1) NOT NULL DEFAULT 'C'::bpchar, dataorainizio timestamp, descrizione varchar(2000), ");
            sb.Append("idstudiotcr varchar(10), usernametcr varchar(30), idsoggettofatturantetcr varchar(7), ");
            sb.Append("tipoprestazione varchar(2), codiceprestazione varchar(5), importo float4, travasato boolean, ");
            sb.Append("idbozza int4, CONSTRAINT pk_movimentocontratto PRIMARY KEY (id)) WITHOUT OIDS; ");
            sb.Append("ALTER TABLE studio.movimentocontratto OWNER TO wkiadmin; GRANT ALL ON TABLE studio.movimentocontratto TO wkiadmin; ");
            sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.movimentocontratto TO GROUP wkigroup;");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            cmd_rigobozzatipoc.ExecuteNonQuery();

            //TABELLE : rigocontratto

            sb = new StringBuilder();
            // rigocontratto has no serial column. Its key is the pair (idcontratto, id), so id is
            // numbered within a contract and callers must supply it. Example: contract 7 can hold
            // rows (7,1) and (7,2) while contract 8 also holds (8,1).
            sb.Append("CREATE TABLE studio.rigocontratto(idcontratto int4 NOT NULL, id int4 NOT NULL, idstudio varchar(10), ");
            sb.Append("tipo char(1), idmodello int4, idpratica int4, idsoggettofatturante varchar(7) NOT NULL, ");
            sb.Append("idsoggettofatturantetitolarecr varchar(7) NOT NULL, titolarecostiricaviusername varchar(30), ");
            sb.Append("generazionepratica bool, onorario float4, tipoonorario char(1), creacambioanno bool, ");
            sb.Append("onorariocumulativo bool, riportaannonuovo bool, tipoprestazione varchar(2), codiceprestazione varchar(5), ");
            sb.Append("username varchar(10), aggiornacodiceistat bool, datieconomicidefinitivi bool, datainizio timestamp, datafine timestamp, ");
            sb.Append("modletteraincarico varchar(200), idresponsabile varchar(7), indicazioneonorario bool, ");
            sb.Append("momentoparcellazione char(1), personalizzacroperatori bool, periodicitaparcellazione varchar(2), ");
            sb.Append("CONSTRAINT pk_rigocontratto PRIMARY KEY (idcontratto, id)) WITHOUT OIDS; ");
            sb.Append("ALTER TABLE studio.rigocontratto OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigocontratto TO wkiadmin; ");
            sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigocontratto TO GROUP wkigroup;");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            cmd_rigobozzatipoc.ExecuteNonQuery();

            //TABELLE : operatorerigocontratto

            sb = new StringBuilder();
            // The key covers contract, contract row (idadempimento), studio and username, so an
            // operator appears at most once per contract row. The defaults 'I' and 'W' both fall
            // inside the check constraints added further down.
            sb.Append("CREATE TABLE studio.operatorerigocontratto(idcontratto int4 NOT NULL, idadempimento int4 NOT NULL, ");
            sb.Append("idstudio varchar(10) NOT NULL, username varchar(30) NOT NULL, tipooperatore char(1) NOT NULL DEFAULT 'I'::bpchar, ");
            sb.Append("tipoaccesso char(1) NOT NULL DEFAULT 'W'::bpchar, costoorario float4, ricavoorario float4, ");
            sb.Append("CONSTRAINT pk_operatorerigocontratto PRIMARY KEY (idcontratto, idadempimento, idstudio, username)) WITHOUT OIDS; ");
            sb.Append("ALTER TABLE studio.operatorerigocontratto OWNER TO wkiadmin; GRANT ALL ON TABLE studio.operatorerigocontratto TO wkiadmin; ");
            sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.operatorerigocontratto TO GROUP wkigroup;");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            cmd_rigobozzatipoc.ExecuteNonQuery();

            sb=new StringBuilder();
            // rigobozzatipoc shares its (idbozza, id) key with studio.rigobozza through
            // fk_rigobozzatipoc_rigobozza below, so each of its rows extends one rigobozza row and
            // adds the contract it refers to.
            sb.Append("CREATE TABLE studio.rigobozzatipoc(idbozza integer NOT NULL, id integer NOT NULL, ");
            sb.Append("descrizione character varying(255), idcontratto integer NOT NULL, periodo integer, ");
            sb.Append("importo real, CONSTRAINT pk_rigobozzatipoc PRIMARY KEY (idbozza, id)) WITHOUT OIDS; ");
            sb.Append("ALTER TABLE studio.rigobozzatipoc OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigobozzatipoc TO wkiadmin; ");
            sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigobozzatipoc TO GROUP wkigroup;");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            cmd_rigobozzatipoc.ExecuteNonQuery();

            sb = new StringBuilder();
            // Same shape as rigobozzatipoc plus idrigocontratto, which pairs with idcontratto to
            // reference one rigocontratto row.
            sb.Append("CREATE TABLE studio.rigobozzatiporc(idbozza integer NOT NULL, id integer NOT NULL, ");
            sb.Append("descrizione character varying(255), idcontratto integer NOT NULL, idrigocontratto integer NOT NULL, ");
            sb.Append("periodo integer, importo real, CONSTRAINT pk_rigobozzatiporc PRIMARY KEY (idbozza, id)) WITHOUT OIDS; ");
            sb.Append("ALTER TABLE studio.rigobozzatiporc OWNER TO wkiadmin; GRANT ALL ON TABLE studio.rigobozzatiporc TO wkiadmin; ");
            sb.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.rigobozzatiporc TO GROUP wkigroup;");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            cmd_rigobozzatipoc.ExecuteNonQuery();

            //COLUMNS

            //Aggiunta del vincolo ck_movimentocontratto_tipomovimento tutelato da controllo di esistenza.
            sb = new StringBuilder();
            // Each guarded constraint is looked up by name in pg_constraint, joined to
            // pg_namespace so that only the studio schema counts. The ALTER runs only on a count
            // of zero, so a rerun on a database that already has the constraint does not fail on a
            // duplicate name.
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'ck_movimentocontratto_tipomovimento'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto ADD CONSTRAINT ck_movimentocontratto_tipomovimento ");
                // Only C, R, P and D are accepted; a NULL cannot reach this check because
                // tipomovimento is declared NOT NULL.
                sb.Append("CHECK(tipomovimento = 'C' OR tipomovimento = 'R' OR tipomovimento = 'P' OR tipomovimento = 'D');");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo ck_operatorerigocontratto_tipoaccesso tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'ck_operatorerigocontratto_tipoaccesso'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.operatorerigocontratto ADD CONSTRAINT ck_operatorerigocontratto_tipoaccesso ");
                // Allows R or W, which includes the column default W.
                sb.Append("CHECK(tipoaccesso = 'R' OR tipoaccesso = 'W')");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo ck_operatorerigocontratto_tipooperatore tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'ck_operatorerigocontratto_tipooperatore'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.operatorerigocontratto ADD CONSTRAINT ck_operatorerigocontratto_tipooperatore ");
                sb.Append("CHECK(tipooperatore = 'I' OR tipooperatore = 'R')");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //FOREIGN KEY

            //Aggiunta del vincolo fk_contratto_cliente tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_contratto_cliente'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.contratto ADD CONSTRAINT fk_contratto_cliente ");
                // The customer is matched on the pair (idstudio, idcliente) against cliente
                // (idstudio, id). With CASCADE on both actions, changing a customer key updates
                // its contracts, and deleting the customer deletes them.
                sb.Append("FOREIGN KEY (idstudio, idcliente) REFERENCES studio.cliente (idstudio, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_contratto_soggettofatturante tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_contratto_soggettofatturante'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.contratto ADD CONSTRAINT fk_contratto_soggettofatturante ");
                // Here the billing subject references studio.cliente; Upd0002 drops this
                // constraint and recreates it against studio.soggettofatturante, so after a full
                // run it references soggettofatturante.
                sb.Append("FOREIGN KEY (idstudio, idsoggettofatturante) REFERENCES studio.cliente (idstudio, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_movimentocontratto_operatoregestionestudio tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_movimentocontratto_operatoregestionestudio'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_operatoregestionestudio ");
                // The operator columns map by position to operatoregestionestudio (idstudio,
                // username); deleting the operator deletes that operator's movements.
                sb.Append("FOREIGN KEY (idstudiooperatore, usernameoperatore) REFERENCES studio.operatoregestionestudio (idstudio, username) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_movimentocontratto_tipoprestazione tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_movimentocontratto_tipoprestazione'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_tipoprestazione ");
                sb.Append("FOREIGN KEY (tipoprestazione) REFERENCES studio.tipoprestazione (codice) ");
                // SET NULL instead of CASCADE keeps the movements when their service type is
                // deleted and clears only tipoprestazione, which is possible because that column
                // allows nulls.
                sb.Append("ON UPDATE CASCADE ON DELETE SET NULL;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_movimentocontratto_titolarecostiricavi tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_movimentocontratto_titolarecostiricavi'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_titolarecostiricavi ");
                // The local columns must follow the referenced key's order:
                // idsoggettofatturantetcr to idsoggettofatturante, idstudiotcr to idstudio,
                // usernametcr to username. PostgreSQL accepts this only if those three referenced
                // columns carry a primary or unique key.
                sb.Append("FOREIGN KEY (idsoggettofatturantetcr, idstudiotcr, usernametcr) REFERENCES studio.titolarecostiricavi (idsoggettofatturante, idstudio, username) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigocontratto_modellopratica tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_modellopratica'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT fk_rigocontratto_modellopratica ");
                // Deleting a practice model only clears idmodello on the contract rows and leaves
                // the rows in place.
                sb.Append("FOREIGN KEY (idmodello) REFERENCES studio.modellopratica (id) ON UPDATE CASCADE ON DELETE SET NULL;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigocontratto_pratica tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_pratica'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT fk_rigocontratto_pratica ");
                // As with the model, deleting a practice clears idpratica and keeps the contract
                // row.
                sb.Append("FOREIGN KEY (idpratica) REFERENCES studio.pratica (id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE SET NULL;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigocontratto_operatoregestionestudio tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_operatoregestionestudio'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT fk_rigocontratto_operatoregestionestudio ");
                sb.Append("FOREIGN KEY (idstudio, username) REFERENCES studio.operatoregestionestudio (idstudio, username) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigocontratto_operatoregestionestudio tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_operatoregestionestudio'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT fk_rigocontratto_operatoregestionestudio ");
                sb.Append("FOREIGN KEY (idstudio, username) REFERENCES studio.operatoregestionestudio (idstudio, username) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigocontratto_soggettofatturante tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_soggettofatturante'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT fk_rigocontratto_soggettofatturante ");
                // rigocontratto references soggettofatturante directly, so, unlike contratto, it
                // needs no re-pointing in Upd0002.
                sb.Append("FOREIGN KEY (idstudio, idsoggettofatturante) REFERENCES studio.soggettofatturante (idstudio, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigocontratto_contratto tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigocontratto_contratto'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigocontratto ADD CONSTRAINT fk_rigocontratto_contratto ");
                // This key needs contratto to exist, which it does because contratto was created
                // earlier in this method. Deleting a contract removes its rows, and through
                // fk_operatorerigocontratto_rigocontratto it also removes their operators.
                sb.Append("FOREIGN KEY (idcontratto) REFERENCES studio.contratto (id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_operatorerigocontratto_operatoregestionestudio tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_operatorerigocontratto_operatoregestionestudio'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.operatorerigocontratto ADD CONSTRAINT fk_operatorerigocontratto_operatoregestionestudio ");
                sb.Append("FOREIGN KEY (idstudio, username) REFERENCES studio.operatoregestionestudio(idstudio, username) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_operatorerigocontratto_rigocontratto tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_operatorerigocontratto_rigocontratto'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.operatorerigocontratto ADD CONSTRAINT fk_operatorerigocontratto_rigocontratto ");
                // idadempimento holds the contract-row number: the pair (idcontratto,
                // idadempimento) matches rigocontratto's primary key (idcontratto, id).
                sb.Append("FOREIGN KEY (idcontratto, idadempimento) REFERENCES studio.rigocontratto(idcontratto, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigobozzatipoc_rigobozza tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipoc_rigobozza'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigobozzatipoc ADD CONSTRAINT fk_rigobozzatipoc_rigobozza ");
                // With the same (idbozza, id) on both sides, each rigobozzatipoc row shares its
                // identity with one rigobozza row, and deleting that rigobozza row deletes it.
                sb.Append("FOREIGN KEY (idbozza, id) REFERENCES studio.rigobozza(idbozza, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigobozzatipoc_contratto tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipoc_contratto'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigobozzatipoc ADD CONSTRAINT fk_rigobozzatipoc_contratto ");
                // Deleting a contract also removes the rigobozzatipoc rows that point at it.
                sb.Append("FOREIGN KEY (idcontratto) REFERENCES studio.contratto(id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigobozzatiporc_rigobozza tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatiporc_rigobozza'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigobozzatiporc ADD CONSTRAINT fk_rigobozzatiporc_rigobozza ");
                sb.Append("FOREIGN KEY (idbozza, id) REFERENCES studio.rigobozza(idbozza, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_rigobozzatiporc_rigocontratto tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatiporc_rigocontratto'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigobozzatiporc ADD CONSTRAINT fk_rigobozzatiporc_rigocontratto ");
                // References the contract row by its full composite key, the same pair that forms
                // rigocontratto's primary key.
                sb.Append("FOREIGN KEY (idcontratto, idrigocontratto) REFERENCES studio.rigocontratto(idcontratto, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //sistemato pk_relazioneoperatore
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            // This lookup targets the cosmonet schema. The block runs whenever
            // pk_relazioneoperatore exists, so it redefines the key on every run, not only on the
            // first.
            sb.Append("WHERE nspname = 'cosmonet' AND conname = 'pk_relazioneoperatore'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() != 0)
            {
                sb = new StringBuilder();
                // The order matters because primary-key columns must be NOT NULL. The old key is
                // dropped, null tiporelazione values become GERARCHIASTUDIO, the column is made
                // NOT NULL, and the key is recreated with tiporelazione as its fifth column, all
                // in one command text.
                sb.Append("ALTER TABLE cosmonet.relazioneoperatore DROP CONSTRAINT pk_relazioneoperatore; ");
                sb.Append("UPDATE cosmonet.relazioneoperatore SET tiporelazione = 'GERARCHIASTUDIO' WHERE tiporelazione IS NULL; ");
                sb.Append("ALTER TABLE cosmonet.relazioneoperatore ALTER COLUMN tiporelazione SET NOT NULL; ");
                sb.Append("ALTER TABLE cosmonet.relazioneoperatore ADD CONSTRAINT pk_relazioneoperatore ");
                sb.Append("PRIMARY KEY (idstudio, username, idstudiorel, usernamerel, tiporelazione); ");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            //Aggiunta del campo codicecassabanca su tabella movimento se non è precedentemente stato aggiunto.
            sb = new StringBuilder();
            // information_schema.columns lists only the current database, so the table_catalog
            // filter can match only when the connected database is named cosmo.
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'movimento' AND column_name = 'codicecassabanca'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // The new column is nullable, so existing movimento rows get NULL and need no
                // default.
                sb.Append("ALTER TABLE studio.movimento ADD COLUMN codicecassabanca char(2) NULL;");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            // Aggiunta del campo momentoparcellazione su tabella pratica se non è precedentemente stato aggiunto.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'pratica' AND column_name = 'momentoparcellazione'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.pratica ADD COLUMN momentoparcellazione char(1) NULL");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            // Aggiunta del campo periodicitaparcellazione su tabella pratica se non è precedentemente stato aggiunto.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'pratica' AND column_name = 'periodicitaparcellazione'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.pratica ADD COLUMN periodicitaparcellazione varchar(2) NULL");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            // Aggiunta del campo tipologia sulla tabella pratica.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'pratica' AND column_name = 'tipologia'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // The column and its A/P check are added in one command and only together. A rerun
                // finds the column and skips both statements.
                sb.Append("ALTER TABLE studio.pratica ADD COLUMN tipologia char(1) NULL; ");
                sb.Append("ALTER TABLE studio.pratica ADD CONSTRAINT ck_pratica_tipologia ");
                sb.Append("CHECK(tipologia = 'A' OR tipologia = 'P'); ");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            // Aggiunta del campo tipologia sulla tabella modellopratica.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'modellopratica' AND column_name = 'tipologia'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Same pattern as for pratica: the column and ck_modellopratica_tipologia are
                // added together, gated on the column being absent.
                sb.Append("ALTER TABLE studio.modellopratica ADD COLUMN tipologia char(1) NULL; ");
                sb.Append("ALTER TABLE studio.modellopratica ADD CONSTRAINT ck_modellopratica_tipologia ");
                sb.Append("CHECK(tipologia = 'A' OR tipologia = 'P'); ");
                cmd_rigobozzatipoc.CommandText = sb.ToString();
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            // ALLINEA cosmonet.applicativi
            sb = new StringBuilder();
            // Seeds the detfam application row under SERVIZI only when it is missing, so a rerun
            // inserts no duplicate.
            sb.Append("SELECT count(*) FROM cosmonet.applicativo WHERE idservizio = 'SERVIZI' AND id = 'detfam'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64) cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb=new StringBuilder();
                sb.Append("INSERT INTO cosmonet.applicativo (idservizio, id, tipo, denominazione, descrizione, folderapplidir1, folderapplidir2, folderapplidir3) ");
                sb.Append("VALUES('SERVIZI', 'detfam', 'R', 'Detraz. carichi familiari', 'Detraz. carichi familiari', '_detfa', NULL, NULL )");
                // From here on the method uses this new command object; the earlier one receives
                // no more statements.
                cmd_rigobozzatipoc = _dbh.GetCommand(sb.ToString());
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            sb=new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            // The guard checks the constraint name exactly as it is spelled in the ALTER below;
            // the two strings must stay identical for the guard to work.
            sb.Append("WHERE nspname = 'cosmonet' AND conname = 'uk_studio_trakemark'");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            if ((Int64)cmd_rigobozzatipoc.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Adding UNIQUE fails if cosmonet.studio already holds two rows with the same
                // non-null trademark; PostgreSQL allows any number of NULLs under a unique
                // constraint.
                sb.Append("ALTER TABLE cosmonet.studio ADD CONSTRAINT uk_studio_trakemark UNIQUE (trademark);");
                cmd_rigobozzatipoc = _dbh.GetCommand(sb.ToString());
                cmd_rigobozzatipoc.ExecuteNonQuery();
            }

            // update cosmonet.ruolo e cosmonet.ruolodefault
            sb = new StringBuilder();
            // Both updates run unconditionally. Setting privacy to true again leaves the same
            // result, and a missing AFS row simply updates zero rows.
            sb.Append("UPDATE cosmonet.ruolodefault SET privacy = true WHERE id = 'AFS'; ");
            sb.Append("UPDATE cosmonet.ruolo SET privacy = true WHERE id = 'AFS'; ");
            cmd_rigobozzatipoc.CommandText = sb.ToString();
            cmd_rigobozzatipoc.ExecuteNonQuery();
		}

        /// <summary>
        /// Re-points fk_contratto_soggettofatturante from cliente to soggettofatturante when it
        /// exists. It then adds the foreign keys from movimentocontratto to contratto and to
        /// rigocontratto if they are missing. It relies on the tables that Upd0001 creates, whether
        /// they were created in this run or an earlier one.
        /// </summary>
        private void Upd0002()
        {
            _log.WriteMessage("Aggiornamento DB interno 0002...");
            StringBuilder sb = new StringBuilder();

            //Check su esistenza fk_contratto_soggettofatturante e relativa gestione.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_contratto_soggettofatturante'");
            // This command carries every statement in this method; only its CommandText changes.
            SmartCommand cmd_common = _dbh.GetCommand(sb.ToString());
            if ((Int64)cmd_common.ExecuteScalar() != 0)
            {
                sb = new StringBuilder();
                // PostgreSQL cannot change a foreign key's target in place, so the constraint is
                // dropped and added again under the same name; the existence test above makes this
                // happen only when there is a constraint to replace.
                sb.Append("ALTER TABLE studio.contratto DROP CONSTRAINT fk_contratto_soggettofatturante");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();

                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.contratto ADD CONSTRAINT fk_contratto_soggettofatturante ");
                // Recreating the key checks existing contratto rows, so every non-null (idstudio,
                // idsoggettofatturante) pair must already exist in soggettofatturante or the
                // update rolls back.
                sb.Append("FOREIGN KEY (idstudio, idsoggettofatturante) REFERENCES studio.soggettofatturante (idstudio, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_movimentocontratto_contratto tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_movimentocontratto_contratto'");
            cmd_common.CommandText = sb.ToString();
            if ((Int64)cmd_common.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_contratto ");
                // Deleting a contract then deletes its movements as well.
                sb.Append("FOREIGN KEY (idcontratto) REFERENCES studio.contratto (id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();
            }

            //Aggiunta del vincolo fk_movimentocontratto_rigocontratto tutelato da controllo di esistenza.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_movimentocontratto_rigocontratto'");
            cmd_common.CommandText = sb.ToString();
            if ((Int64)cmd_common.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_rigocontratto ");
                // This version keys on (idcontratto, id), using the movement's own id; Upd0004
                // later drops it and recreates it on (idcontratto, idrigocontratto).
                sb.Append("FOREIGN KEY (idcontratto, id) REFERENCES studio.rigocontratto (idcontratto,id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds idmovimentocontratto to both billing-line tables and links each one to
        /// movimentocontratto.id. Each of the four steps is guarded by a catalog check, so it is
        /// skipped when it was already done.
        /// </summary>
        private void Upd0003()
        {
            _log.WriteMessage("Aggiornamento DB interno 0003...");
            StringBuilder sb = new StringBuilder();
            SmartCommand cmd_common;
            //Aggiunta della colonne idmovimentocontratto alla tabella rigobozzatipoc se non esiste già.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'rigobozzatipoc' AND column_name = 'idmovimentocontratto'");
            cmd_common = _dbh.GetCommand(sb.ToString());
            cmd_common.CommandText = sb.ToString();
            if ((Int64)cmd_common.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // PostgreSQL accepts a NOT NULL column without a default only on a table with no
                // rows, so this step expects rigobozzatipoc to be empty, as it is when Upd0001 has
                // just created it.
                sb.Append("ALTER TABLE studio.rigobozzatipoc ADD COLUMN idmovimentocontratto int4 NOT NULL");
                cmd_common.CommandText = sb.ToString();
                cmd_common.Parameters.Clear();
                cmd_common.ExecuteNonQuery();
            }

            // Aggiunta della colonne idmovimentocontratto alla tabella rigobozzatiporc se non esiste già.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM information_schema.columns ");
            sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
            sb.Append("AND table_name = 'rigobozzatiporc' AND column_name = 'idmovimentocontratto'");
            cmd_common.CommandText = sb.ToString();
            if ((Int64)cmd_common.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                // Same expectation as for rigobozzatipoc: rigobozzatiporc must hold no rows for a
                // NOT NULL column without a default to be added.
                sb.Append("ALTER TABLE studio.rigobozzatiporc ADD COLUMN idmovimentocontratto int4 NOT NULL");
                cmd_common.CommandText = sb.ToString();
                cmd_common.Parameters.Clear();
                cmd_common.ExecuteNonQuery();
            }

            // Aggiunta del vincolo fk_rigobozzatipoc_movimentocontratto.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatipoc_movimentocontratto'");
            cmd_common.CommandText = sb.ToString();
            if ((Int64)cmd_common.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigobozzatipoc ADD CONSTRAINT fk_rigobozzatipoc_movimentocontratto ");
                // Deleting a movement deletes the billing lines that point at it.
                sb.Append("FOREIGN KEY (idmovimentocontratto) REFERENCES studio.movimentocontratto (id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();
            }

            // Aggiunta del vincolo fk_rigobozzatiporc_movimentocontratto.
            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_rigobozzatiporc_movimentocontratto'");
            cmd_common.CommandText = sb.ToString();
            if ((Int64)cmd_common.ExecuteScalar() == 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.rigobozzatiporc ADD CONSTRAINT fk_rigobozzatiporc_movimentocontratto ");
                // Mirrors the rigobozzatipoc key, so both line tables follow their movement on
                // update and delete.
                sb.Append("FOREIGN KEY (idmovimentocontratto) REFERENCES studio.movimentocontratto (id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// When fk_movimentocontratto_rigocontratto exists, replaces it with a key from
        /// (idcontratto, idrigocontratto) to rigocontratto (idcontratto, id). When it does not
        /// exist, nothing is added.
        /// </summary>
        private void Upd0004()
        {
            _log.WriteMessage("Aggiornamento DB interno 0004...");
            StringBuilder sb = new StringBuilder();

            sb = new StringBuilder();
            sb.Append("SELECT count(*) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace ");
            sb.Append("WHERE nspname = 'studio' AND conname = 'fk_movimentocontratto_rigocontratto'");
            SmartCommand cmd_common = _dbh.GetCommand(sb.ToString());
            // Unlike the other guards, this one acts on a non-zero count, because the step only
            // replaces an existing constraint.
            if ((Int64)cmd_common.ExecuteScalar() != 0)
            {
                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto DROP CONSTRAINT fk_movimentocontratto_rigocontratto");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();

                sb = new StringBuilder();
                sb.Append("ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_rigocontratto ");
                // PostgreSQL checks existing rows when it adds a foreign key, so any
                // movimentocontratto row whose two columns are both non-null and match no
                // rigocontratto row makes this fail, and Update's catch rolls back the whole run;
                // rows with either column NULL are not checked.
                sb.Append("FOREIGN KEY (idcontratto, idrigocontratto) REFERENCES studio.rigocontratto (idcontratto, id) ");
                sb.Append("ON UPDATE CASCADE ON DELETE CASCADE;");
                cmd_common.CommandText = sb.ToString();
                cmd_common.ExecuteNonQuery();
            }
        }
    }
}
