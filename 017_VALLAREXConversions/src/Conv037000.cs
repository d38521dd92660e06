/*
 * Upgrades the database schema and reference data to the 03.70.00 level in ten numbered steps, all
 * run between one BeginTransaction and its Commit. Update reads the stored version and internal
 * counter, picks which steps to run, runs them in numeric order, commits, and then calls the base
 * class to record the new version. Each step creates its own command on the shared connection and
 * executes mostly fixed SQL; Upd0007 also reads a table, empties it, reshapes it and writes the
 * rows back. The steps depend on their order, since later ones drop or alter constraints and
 * columns that earlier ones create or relax. Any failure is logged, the transaction is rolled back
 * and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using VALLAREX.Conversions;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// INTERN and NOTE are inherited members that this class fills from the two constants below.
	/// </summary>
	internal class Conv037000 : Conversion, IConversion
	{
		#region Costanti e Costruttori
		/// <summary>
		/// Number of the last internal step: Update compares the stored counter with it to decide
		/// whether Upd0010 runs, and SetVer copies it into INTERN.
		/// </summary>
		private const int INTERNAL_BUILD = 10;
		private const string VER_NOTE = "Aggiornamento release 3.70";		

		/// <summary>
		/// Both constructors call SetVer, so INTERN and NOTE hold this release's values from
		/// construction on.
		/// </summary>
		public Conv037000(): base()
		{
			this.SetVer();
		}

		public Conv037000(DBHandler pDBH, LogWriter pLog)
			: base(pDBH, pLog)
		{
			this.SetVer();
		}

		private void SetVer()
		{
			INTERN = INTERNAL_BUILD;
			NOTE = VER_NOTE;
		}
		#endregion

		public override bool Update()
		{
			bool ret = false;
			try
			{
				// The version string and internal counter are read before the transaction begins.
				CosmoDB cosmoDB = CosmoDB.CreateCosmoDB(_dbh, _log);
				string WorkVersion = cosmoDB.GetVersion();
				int WorkInternal = cosmoDB.Internal();

				this._SmartTransaction = _dbh.BeginTransaction();

				// The DB is in RC
				if (WorkVersion != "03.70.00")
				{
					// When the stored version differs from 03.70.00, every step runs with no
					// check, so a database at an earlier release gets Upd0001 through Upd0010;
					// Upd0003 is called before Upd0004 even though it is defined after it.
					Upd0001();
					Upd0002();
					Upd0003();
					Upd0004();
					Upd0005();
					Upd0006();
					Upd0007();
					Upd0008();
					Upd0009();
					Upd0010();
				}
				else //The same
				{
					// If this DB is lower that rel.3.7.0 internal=1
					if (WorkInternal < 1)
						Upd0001();
					// Each guard skips steps already applied at this version: with a stored
					// counter of 6, only Upd0007 to Upd0010 run, and with 10 no step runs and only
					// the commit and the version update happen.
					if (WorkInternal < 2)
						Upd0002();
					if (WorkInternal < 3)
						Upd0003();
					if (WorkInternal < 4)
						Upd0004();
					if (WorkInternal < 5)
						Upd0005();
					if (WorkInternal < 6)
						Upd0006();
					if (WorkInternal < 7)
						Upd0007();
					if (WorkInternal < 8)
						Upd0008();
					if (WorkInternal < 9)
						Upd0009();
					if (WorkInternal < INTERNAL_BUILD)
						Upd0010();
				}
				// Sets INTERN and NOTE to this release's constants again right before the commit
				// and the base version update that follows.
				SetVer();
				// Commit comes before base.Update, so the schema changes are already committed
				// when the version is recorded.
				this._SmartTransaction.Commit();

				// Auto update version
				base.Update();

			}
			catch (Exception err)
			{
				// The exception is logged, the transaction is rolled back if one was assigned, and
				// the original exception is rethrown with its stack for the caller.
				this._log.WriteException(err);
				if (this._SmartTransaction != null)
					this._SmartTransaction.Rollback();
				throw;
			}

			return ret;
		}

		
		//aggiunta campi idpratica e modificato alla tabella movimentocontratto
		private void Upd0001()
		{
			// Each new column is added as nullable or with a default before any constraint on it,
			// so existing rows satisfy the new rules.
			this._log.WriteMessage("Aggiornamento DB interno 0001...");
			System.Text.StringBuilder sb;
			SmartCommand cmd = this._dbh.Connection.CreateCommand();
			
			sb = new StringBuilder();
			// idpratica is nullable, so existing rows get NULL and pass the foreign key added
			// next, which under MATCH SIMPLE ignores NULL keys.
			sb.Append("ALTER TABLE studio.movimentocontratto ADD COLUMN idpratica int4 NULL");
			cmd.CommandText = sb.ToString();
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			// The column must exist before this constraint; Upd0008 later drops this constraint by
			// name and recreates it with ON DELETE CASCADE.
			sb = new StringBuilder();
			sb.Append("ALTER TABLE studio.movimentocontratto ");
			sb.Append("ADD CONSTRAINT fk_movimentocontratto_idpratica FOREIGN KEY (idpratica) ");
			sb.Append("REFERENCES studio.pratica ( id) MATCH SIMPLE ");
			sb.Append("ON UPDATE NO ACTION ON DELETE NO ACTION ");
			cmd.CommandText = sb.ToString();
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
			
			sb = new StringBuilder();
			// DEFAULT false fills every existing row, which lets NOT NULL hold on a table that
			// already has data.
			sb.Append("ALTER TABLE studio.movimentocontratto ADD COLUMN modificato boolean NOT NULL DEFAULT false");
			cmd.CommandText = sb.ToString();
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
			
			sb = new StringBuilder();
			sb.Append("ALTER TABLE studio.rigobozza ADD COLUMN checkcode varchar(10) NULL");
			cmd.CommandText = sb.ToString();
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sb = new StringBuilder();
			// Nullable like idpratica, so existing rigobozzatipop rows satisfy the foreign key
			// added below.
			sb.Append("ALTER TABLE studio.rigobozzatipop ADD COLUMN idmovimentocontratto int4 NULL");
			cmd.CommandText = sb.ToString();
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sb = new StringBuilder();
			sb.Append("ALTER TABLE studio.rigobozzatipop ADD CONSTRAINT fk_rigobozzatipop_movimentocontratto ");
			sb.Append("FOREIGN KEY (idmovimentocontratto) REFERENCES studio.movimentocontratto (id) ");
			sb.Append("ON UPDATE NO ACTION ON DELETE NO ACTION;");
			cmd.CommandText = sb.ToString();
			cmd.ExecuteNonQuery();
		}

		//aggiornamento vincoli sospeso, rigocontratto, rigobozzatiporc, rigobozzatipoc, rigobozzatipom
		private void Upd0002()
		{	
			_log.WriteMessage("Aggiornamento DB interno 0002...");
			SmartCommand cmd = this._dbh.Connection.CreateCommand();

			// Clears idpratica values that point at no pratica row, e.g. a sospeso row with
			// idpratica 42 when pratica 42 no longer exists; without this, adding the constraint
			// next would fail on those existing rows.
			string sqlstr = @"UPDATE studio.sospeso SET idpratica = NULL 
					WHERE (NOT idpratica IS NULL) AND (NOT EXISTS (SELECT id FROM studio.pratica p WHERE p.id = idpratica))";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.sospeso
					ADD CONSTRAINT fk_sospeso_pratica FOREIGN KEY (idpratica)
					REFERENCES studio.pratica ( id) MATCH SIMPLE
					ON UPDATE NO ACTION ON DELETE NO ACTION";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

                        // The drop must come first because the constraint is recreated under the
                        // same name; if no such constraint exists the drop fails and the whole
                        // update aborts.
                        sqlstr = @"ALTER TABLE studio.rigocontratto DROP CONSTRAINT fk_rigocontratto_pratica";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.rigocontratto
					ADD CONSTRAINT fk_rigocontratto_pratica FOREIGN KEY (idpratica)
					REFERENCES studio.pratica (id) MATCH SIMPLE
					ON UPDATE NO ACTION ON DELETE NO ACTION";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

                        // idmovimentocontratto becomes optional before its foreign key is rebuilt
                        // below.
                        sqlstr = @"ALTER TABLE studio.rigobozzatiporc ALTER COLUMN idmovimentocontratto DROP NOT NULL";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

                        sqlstr = @"ALTER TABLE studio.rigobozzatiporc DROP CONSTRAINT fk_rigobozzatiporc_movimentocontratto ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			//il vincolo con rigobozza escluso perché insorgono problemi nella cancellazione di rigobozze di fatture
			sqlstr = @"ALTER TABLE studio.rigobozzatiporc
					ADD CONSTRAINT fk_rigobozzatiporc_movimentocontratto FOREIGN KEY (idmovimentocontratto)
					REFERENCES studio.movimentocontratto (id) MATCH SIMPLE
					ON UPDATE NO ACTION ON DELETE NO ACTION";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

                        sqlstr = @"ALTER TABLE studio.rigobozzatipoc DROP CONSTRAINT fk_rigobozzatipoc_movimentocontratto ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			//il vincolo con rigobozza escluso perché insorgono problemi nella cancellazione di rigobozze di fatture
			sqlstr = @"ALTER TABLE studio.rigobozzatipoc
					ADD CONSTRAINT fk_rigobozzatipoc_movimentocontratto FOREIGN KEY (idmovimentocontratto)
					REFERENCES studio.movimentocontratto (id) MATCH SIMPLE
					ON UPDATE NO ACTION ON DELETE NO ACTION";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

                        sqlstr = @"ALTER TABLE studio.rigobozzatipom DROP CONSTRAINT fk_rigobozzatipom_movimento ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			//il vincolo con rigobozza escluso perché insorgono problemi nella cancellazione di rigobozze di fatture
			sqlstr = @"ALTER TABLE studio.rigobozzatipom
					ADD CONSTRAINT fk_rigobozzatipom_movimento FOREIGN KEY (idmovimento)
					REFERENCES studio.movimento (id) MATCH SIMPLE
					ON UPDATE NO ACTION ON DELETE NO ACTION";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
		}

		private void Upd0004()
		{
			try
			{
				// Creates languagesinfo, owned by wkiadmin and readable by wkigroup, with at most
				// one row per country and UI culture pair enforced by uc_country_uiculture.
				_log.WriteMessage("Aggiornamento DB interno 0004... Creazione tabella cosmonet.languagesinfo");
				SmartCommand cmd = this._dbh.Connection.CreateCommand();
				cmd.CommandText = @"CREATE TABLE cosmonet.languagesinfo (
								id serial NOT NULL,
								orderposition int NOT NULL,
								country varchar(50) NOT NULL,
								uiculture varchar(5) NOT NULL,
								CONSTRAINT pk_languagesinfo PRIMARY KEY (id),
								CONSTRAINT uc_country_uiculture UNIQUE (country, uiculture)
								)
								WITHOUT OIDS;
								ALTER TABLE cosmonet.languagesinfo OWNER TO wkiadmin;
								GRANT ALL ON TABLE cosmonet.languagesinfo TO wkiadmin;
								GRANT SELECT ON TABLE cosmonet.languagesinfo TO GROUP wkigroup;
								";
				cmd.ExecuteNonQuery();

				// One multi-statement command adds five descrizione_ columns of 255 characters to
				// menuitem, operation, pane, submenu and submenuitem, and five testo_ columns of
				// 50 characters to all of them but operation.
				cmd.CommandText = @"ALTER TABLE cosmonet.menuitem ADD COLUMN descrizione_1 character varying(255);
							ALTER TABLE cosmonet.menuitem ADD COLUMN descrizione_2 character varying(255);
							ALTER TABLE cosmonet.menuitem ADD COLUMN descrizione_3 character varying(255);
							ALTER TABLE cosmonet.menuitem ADD COLUMN descrizione_4 character varying(255);
							ALTER TABLE cosmonet.menuitem ADD COLUMN descrizione_5 character varying(255);
							ALTER TABLE cosmonet.menuitem ADD COLUMN testo_1 character varying(50);
							ALTER TABLE cosmonet.menuitem ADD COLUMN testo_2 character varying(50);
							ALTER TABLE cosmonet.menuitem ADD COLUMN testo_3 character varying(50);
							ALTER TABLE cosmonet.menuitem ADD COLUMN testo_4 character varying(50);
							ALTER TABLE cosmonet.menuitem ADD COLUMN testo_5 character varying(50);
							ALTER TABLE cosmonet.operation ADD COLUMN descrizione_1 character varying(255);
							ALTER TABLE cosmonet.operation ADD COLUMN descrizione_2 character varying(255);
							ALTER TABLE cosmonet.operation ADD COLUMN descrizione_3 character varying(255);
							ALTER TABLE cosmonet.operation ADD COLUMN descrizione_4 character varying(255);
							ALTER TABLE cosmonet.operation ADD COLUMN descrizione_5 character varying(255);
							ALTER TABLE cosmonet.pane ADD COLUMN descrizione_1 character varying(255);
							ALTER TABLE cosmonet.pane ADD COLUMN descrizione_2 character varying(255);
							ALTER TABLE cosmonet.pane ADD COLUMN descrizione_3 character varying(255);
							ALTER TABLE cosmonet.pane ADD COLUMN descrizione_4 character varying(255);
							ALTER TABLE cosmonet.pane ADD COLUMN descrizione_5 character varying(255);
							ALTER TABLE cosmonet.pane ADD COLUMN testo_1 character varying(50);
							ALTER TABLE cosmonet.pane ADD COLUMN testo_2 character varying(50);
							ALTER TABLE cosmonet.pane ADD COLUMN testo_3 character varying(50);
							ALTER TABLE cosmonet.pane ADD COLUMN testo_4 character varying(50);
							ALTER TABLE cosmonet.pane ADD COLUMN testo_5 character varying(50);
							ALTER TABLE cosmonet.submenu ADD COLUMN descrizione_1 character varying(255);
							ALTER TABLE cosmonet.submenu ADD COLUMN descrizione_2 character varying(255);
							ALTER TABLE cosmonet.submenu ADD COLUMN descrizione_3 character varying(255);
							ALTER TABLE cosmonet.submenu ADD COLUMN descrizione_4 character varying(255);
							ALTER TABLE cosmonet.submenu ADD COLUMN descrizione_5 character varying(255);
							ALTER TABLE cosmonet.submenu ADD COLUMN testo_1 character varying(50);
							ALTER TABLE cosmonet.submenu ADD COLUMN testo_2 character varying(50);
							ALTER TABLE cosmonet.submenu ADD COLUMN testo_3 character varying(50);
							ALTER TABLE cosmonet.submenu ADD COLUMN testo_4 character varying(50);
							ALTER TABLE cosmonet.submenu ADD COLUMN testo_5 character varying(50);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN descrizione_1 character varying(255);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN descrizione_2 character varying(255);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN descrizione_3 character varying(255);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN descrizione_4 character varying(255);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN descrizione_5 character varying(255);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN testo_1 character varying(50);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN testo_2 character varying(50);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN testo_3 character varying(50);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN testo_4 character varying(50);
							ALTER TABLE cosmonet.submenuitem ADD COLUMN testo_5 character varying(50);";

				cmd.ExecuteNonQuery();
				_log.WriteMessage("Aggiornamento DB interno 0004 effettuatop con successo");
			}
			catch (Exception err)
			{
				// Logs a step-specific warning, then rethrows so Update's handler performs the
				// rollback.
				_log.WriteWarning("Error in Conv037000.Upd0004");
				_log.WriteException(err);
				throw;
			}
		}
		private void Upd0003()
		{
			_log.WriteMessage("Aggiornamento DB interno 0003...");
			SmartCommand cmd = this._dbh.Connection.CreateCommand();
			int rigobozzaMaxId = 0;
			using (SmartCommand cmdmax = this._dbh.Connection.CreateCommand())
			{
				cmdmax.Parameters.Clear();
				cmdmax.CommandText = @"SELECT max(id) as maxid FROM studio.rigobozza ";
				object maxid = cmdmax.ExecuteScalar();
				// max(id) is NULL on an empty table and arrives as DBNull, giving a start of 1;
				// otherwise the start is one past the highest id, e.g. max 57 gives 58, so the
				// first nextval does not reuse an existing id. The unboxing cast expects id to
				// come back as a 32-bit int.
				rigobozzaMaxId = (maxid == DBNull.Value) ? 1 : (int)maxid + 1;
			}
			// The start value is an int, so concatenating it into the SQL text yields a plain
			// number.
			string sqlstr = @"CREATE SEQUENCE studio.rigobozza_id_seq START " + rigobozzaMaxId.ToString();
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			// The sequence must exist before the default can name it; new rows without an explicit
			// id now draw their id from it.
			sqlstr = @"ALTER TABLE studio.rigobozza ALTER COLUMN id SET DEFAULT nextval('studio.rigobozza_id_seq')";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.rigobozza_id_seq OWNER TO wkiadmin";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
		}

		private void Upd0005()
		{
			_log.WriteMessage("Aggiornamento DB interno 0005...");
			SmartCommand cmd = this._dbh.Connection.CreateCommand();

			// The check is dropped and recreated under the same name; adding it back validates
			// every existing row, so any tipomovimento other than M, A or S makes this step fail.
			string sqlstr = @"ALTER TABLE studio.movimento DROP CONSTRAINT ck_movimento_tipomovimento ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.movimento ADD CONSTRAINT ck_movimento_tipomovimento CHECK (tipomovimento = 'M'::bpchar OR tipomovimento = 'A'::bpchar OR tipomovimento = 'S'::bpchar) ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();			
		}

		private void Upd0006()
		{
			_log.WriteMessage("Aggiornamento DB interno 0006...");
			SmartCommand cmd = this._dbh.Connection.CreateCommand();

			// Marks as 'S' each movement with a real tipoprestazione (not NULL and not '00') whose
			// start and end times are equal, e.g. tipoprestazione '05' starting and ending at the
			// same instant; this relies on the constraint from Upd0005 accepting 'S'.
			string sqlstr = @" UPDATE studio.movimento SET tipomovimento ='S' 
								WHERE (NOT (tipoprestazione IS NULL OR tipoprestazione = '00')) AND (dataorainizio = dataorafine)  ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();	
		}

		private void Upd0007()
		{
			//modifica della tabella adempimentocliente
			_log.WriteMessage("Aggiornamento DB interno 0007...");
			SmartCommand cmd = this._dbh.Connection.CreateCommand();

			// This foreign key points at adempimentocliente, so it is dropped before that table's
			// rows and primary key are removed.
			string sqlstr = @"ALTER TABLE studio.operatoreclienteadempimento DROP CONSTRAINT fk_operatoreclienteadempimento_adempimentocliente  ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			//vecchi contenuti di adempimentocliente
			sqlstr = @"select distinct idstudio, idcliente, idsoggettofatturante, username, datainiziovalidita from studio.adempimentocliente";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			SmartDataAdapter adapter = this._dbh.Connection.CreateDataAdapter(cmd);
			DataTable dt = new DataTable("cmb");
			adapter.Fill(dt);
			// The rows stay in memory while the table is emptied and reshaped; this copy is what
			// gets reinserted.
			DataTable dtbk = dt.Copy();

			SmartCommand cmdd = this._dbh.Connection.CreateCommand();
			// Removes every row, so the new three-column primary key can be added without clashing
			// with old data.
			string sqlstrd = @"delete from studio.adempimentocliente ";
			cmdd.Parameters.Clear();
			cmdd.CommandText = sqlstrd;
			cmdd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.adempimentocliente DROP CONSTRAINT fk_adempimentocliente_adempimento  ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.adempimentocliente DROP CONSTRAINT pk_adempimentocliente  ";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			// idservizio, idapplicativo and idadempimento are left out of the reinsert below, and
			// they are made nullable before the rows come back.
			sqlstr = @"ALTER TABLE studio.adempimentocliente ALTER COLUMN idservizio DROP NOT NULL";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.adempimentocliente ALTER COLUMN idapplicativo DROP NOT NULL";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			sqlstr = @"ALTER TABLE studio.adempimentocliente ALTER COLUMN idadempimento DROP NOT NULL";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			// The key shrinks to three columns, so the loop must insert at most one row per
			// triple.
			sqlstr = @"ALTER TABLE studio.adempimentocliente 
					ADD CONSTRAINT pk_adempimentocliente PRIMARY KEY (idstudio, idcliente, idsoggettofatturante)";
			cmd.CommandText = sqlstr;
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			SmartCommand cmdins = this._dbh.Connection.CreateCommand();
			// ok marks that the insert command still needs its text and parameters; they are set
			// on the first row only and reused after that, and an empty table inserts nothing.
			bool ok = true;
			Dictionary<string, string> scaricate = new Dictionary<string, string>();
			foreach (DataRow drow in dtbk.Rows)
			{
				if (ok)
				{
					string sqlins = @"insert into studio.adempimentocliente
							(idstudio, idcliente, username, idsoggettofatturante, generazionepraticastd,datainiziovalidita, datafinevalidita, visibileatutti)
							VALUES 
							(:idstudio, :idcliente, :username, :idsoggettofatturante, false, :datainiziovalidita, null, true)";
					cmdins.Parameters.Clear();
					cmdins.CommandText = sqlins;
					// Parameters are filled later by position, so this order must match the index
					// assignments below.
					cmdins.Parameters.Add(cmdins.CreateParameter("idstudio", SmartDbType.String));
					cmdins.Parameters.Add(cmdins.CreateParameter("idcliente", SmartDbType.String));
					cmdins.Parameters.Add(cmdins.CreateParameter("username", SmartDbType.String));
					cmdins.Parameters.Add(cmdins.CreateParameter("idsoggettofatturante", SmartDbType.String));
					cmdins.Parameters.Add(cmdins.CreateParameter("datainiziovalidita", SmartDbType.DateTime));
					ok = false;
				}
				// The key joins the three primary-key values with '@', e.g. studio S1, client C7
				// and soggetto F2 give "S1@C7@F2"; a later row with the same triple but another
				// username is skipped.
				string keydpk = drow["idstudio"] + "@" + drow["idcliente"] + "@" + drow["idsoggettofatturante"];
				if (!scaricate.ContainsKey(keydpk))
				{
					cmdins.Parameters[0].Value = drow["idstudio"];
					cmdins.Parameters[1].Value = drow["idcliente"];
					cmdins.Parameters[2].Value = drow["username"];
					cmdins.Parameters[3].Value = drow["idsoggettofatturante"];
					cmdins.Parameters[4].Value = drow["datainiziovalidita"];

					cmdins.Prepare();
					// Each restored row gets generazionepraticastd false, no datafinevalidita and
					// visibileatutti true, as written in the insert text.
					cmdins.ExecuteNonQuery();
					scaricate.Add(keydpk, "ok");
				}
			}
		}

		private void Upd0008()
		{
			_log.WriteMessage("Aggiornamento DB interno 0008...");
			SmartCommand cmd = this._dbh.Connection.CreateCommand();

			// Replaces the foreign key that Upd0001 created; dropping it by name requires that
			// constraint to exist, so this step fails on a database where Upd0001 never ran.
			string sqlstr = @"ALTER TABLE studio.movimentocontratto DROP CONSTRAINT fk_movimentocontratto_idpratica";
			cmd.CommandText = sqlstr.ToString();
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();

			// With ON DELETE CASCADE, deleting a pratica now also deletes its movimentocontratto
			// rows instead of being refused while they reference it.
			sqlstr = @"ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_idpratica 
								FOREIGN KEY (idpratica) REFERENCES studio.pratica ( id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE";
			cmd.CommandText = sqlstr.ToString();
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
		}

		private void Upd0009()
		{
			_log.WriteMessage("Aggiornamento DB interno 0009...");
			SmartCommand cmd = this._dbh.Connection.CreateCommand();
			// Strips leading and trailing spaces from codiceprestazione in six tables, e.g. ' A1 '
			// becomes 'A1'; NULL values stay NULL.
			cmd.CommandText = "update studio.contratto set codiceprestazione = Trim(codiceprestazione)";
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update studio.movimento set codiceprestazione = Trim(codiceprestazione)";
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update studio.movimentocontratto  set codiceprestazione = Trim(codiceprestazione)";
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update studio.pratica set codiceprestazione = Trim(codiceprestazione)";
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update studio.rigobozza set codiceprestazione = Trim(codiceprestazione)";
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update studio.rigocontratto set codiceprestazione = Trim(codiceprestazione)";
			cmd.Parameters.Clear();
			cmd.ExecuteNonQuery();
		}

		private void Upd0010()
		{
			try
			{
				_log.WriteMessage("Aggiornamento DB interno 0009...");
				SmartCommand cmd = this._dbh.Connection.CreateCommand();


				// Adds three model types in group 2 before the submodel rows that name them in
				// idtipomodello.
				cmd.CommandText = @"INSERT INTO storm.tipomodello (id, idgruppo, descrizione) VALUES ('CESPIT',  2, 'Registro Cespiti');
					INSERT INTO storm.tipomodello (id, idgruppo, descrizione) VALUES ('GIORN',  2, 'Libro Giornale');
					INSERT INTO storm.tipomodello (id, idgruppo, descrizione) VALUES ('INVENT',  2, 'Registro Inventari');";

				cmd.ExecuteNonQuery();
				// Fifteen submodel rows: twelve monthly GIORN entries plus the annual GIOR99, and
				// one each for CESPIT and INVENT, which reuse the parent id as their own id.
				cmd.CommandText = @"INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR01', 'GIORN', 'Libro Giornale Gennaio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR02', 'GIORN', 'Libro Giornale Febbraio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR03', 'GIORN', 'Libro Giornale Marzo');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR04', 'GIORN', 'Libro Giornale Aprile');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR05', 'GIORN', 'Libro Giornale Maggio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR06', 'GIORN', 'Libro Giornale Giugno');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR07', 'GIORN', 'Libro Giornale Luglio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR08', 'GIORN', 'Libro Giornale Agosto');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR09', 'GIORN', 'Libro Giornale Settembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR10', 'GIORN', 'Libro Giornale Ottobre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR11', 'GIORN', 'Libro Giornale Novembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR12', 'GIORN', 'Libro Giornale Dicembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('GIOR99', 'GIORN', 'Libro Giornale Annuale');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('CESPIT', 'CESPIT', 'Registro Cespiti');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES ('INVENT', 'INVENT', 'Registro Inventari');";

				cmd.ExecuteNonQuery();
				_log.WriteMessage("Fine Aggiornamento DB interno 0009...");
			}
			catch (Exception err)
			{
				// Logs and rethrows; the rollback is left to Update's handler.
				_log.WriteException(err,false);
				throw;
			}
		}
	}
}
