/*
 * Brings the database schema to release 04.01.00, internal build 6. Update reads the stored
 * release string and internal build through CosmoDB, then opens a transaction held in the
 * inherited _SmartTransaction. Inside it, six numbered steps run in ascending order: all six when
 * the stored release differs, otherwise only those numbered above the stored build. Most steps add
 * nullable multi-language description columns through _dbh.AlterTableAddColumns, while Upd0005 and
 * Upd0006 send provider-specific SQL through a command. SetVer writes the build number and note
 * into the inherited INTERN and NOTE fields, and base.Update is called after the commit; a failure
 * is logged, rolled back and rethrown.
 */
using System;


using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess;
using VALLAREX.DataAccess.Interop;

namespace VALLAREX.Conversions
{
	/// <summary>
	///		Contiene tutte le istruzioni per l'aggiornamento
	//		di dati per release 04.01.00
	/// </summary>
	internal class Conv040100: Conversion, IConversion
	{
		/// <summary>
		/// Highest step number in this class: the build check in Update compares the stored build
		/// against 1 to 6, so a database stored at build 6 or above in release 04.01.00 runs no
		/// step. A new Upd0007 needs this raised to 7 and a matching guarded call added in both
		/// branches of Update.
		/// </summary>
		private const 	int 		INTERNAL_BUILD 	= 6;
		/// <summary>
		/// Note text that SetVer copies into the inherited NOTE field alongside the build number.
		/// </summary>
		private const 	string 		VER_NOTE 		= "Aggiornamento release 04.01.00";

		/// <summary>Costruttore vuoto</summary>
		public Conv040100() { SetVer(); }

		/// <summary>Costruttore con handler del database e log</summary>
		public Conv040100(DBHandler pDBH, LogWriter pLog) : base(pDBH,pLog) { SetVer(); }

		/// <summary>
		/// Both constructors call this, and Update calls it again after the steps so INTERN and
		/// NOTE hold this release's values at the moment the transaction commits and base.Update
		/// runs.
		/// </summary>
		private void SetVer()
		{
			INTERN = INTERNAL_BUILD;
			NOTE = VER_NOTE;
		}

		/// <summary>Inserisce tutte le colonne di personalizzazione</summary>
		/// <returns>Funzione sempre a false</returns>
		public override bool Update()
		{
			// Never reassigned, so a successful run always returns false; failures are reported by
			// the rethrown exception, not by the return value.
			bool retVal = false;
			try
			{
				// Version and build are read before the transaction starts, so these reads are not
				// part of the work that the catch rolls back.
				CosmoDB db = CosmoDB.CreateCosmoDB(_dbh,_log);
				string stato = db.GetVersion();
				int internbuild = db.Internal();

				// Every step below runs inside this one transaction; if any AlterTableAddColumns
				// call or command throws, the catch rolls back the steps already run in this call.
				_SmartTransaction = _dbh.BeginTransaction();

				// Exact string comparison: any other stored release, older or not, takes this
				// branch and runs all six steps. For example, a stored "04.00.00" runs Upd0001
				// through Upd0006 whatever the build says.
				if (stato != "04.01.00")
				{
					// Order matters for a maintainer adding steps: both branches must call the
					// steps in the same ascending order so a partially upgraded and a fresh
					// database end up with the same schema.
					Upd0001();
					Upd0002();
					Upd0003();
					Upd0004();
					Upd0005();
					Upd0006();
				}
				else
				{
					// Independent ifs, not else-if, so a low build falls through every later
					// check. Stored build 3 skips Upd0001 to Upd0003 and runs Upd0004, Upd0005 and
					// Upd0006; build 0 runs all six; build 6 or higher runs none.
					if (internbuild < 1)
					{	
						Upd0001();
					}
					if (internbuild < 2)
					{	
						Upd0002();
					}	
					if (internbuild < 3)
					{	
						Upd0003();	
					}
					if (internbuild < 4)
					{
						Upd0004();
					}
					if (internbuild < 5)
					{
						Upd0005();
					}
					if (internbuild < 6)
					{
						Upd0006();
					}
				}
				// Re-asserts INTERN = 6 and the note just before commit, so the values handed on
				// reflect this release whichever branch ran.
				SetVer();

				// Commit comes before base.Update here, the reverse of the order in Conv066000 and
				// Conv067000, where base.Update is called first and an exception from it leads to
				// a rollback.
				_SmartTransaction.Commit();
				base.Update();; 
			}		   
			catch (Exception e)
			{
				// The exception is logged before rollback so the log keeps the cause even if
				// Rollback itself throws.
				_log.WriteException(e);
				_SmartTransaction.Rollback();
				// Bare throw keeps the original stack trace and exception type for the caller,
				// which therefore never sees the false return value on failure.
				throw;
			}
			return retVal;
		}

		/// <summary>
		/// Step 3: adds five descrizione_N columns of width 255 and five denominazione_N columns of
		/// width 50, all nullable, to cosmonet.pac in a single ALTER statement.
		/// </summary>
		private void Upd0003()
		{
			// Each step logs its own message before touching the schema, so if it fails the last
			// logged step identifies where the upgrade stopped.
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0003);
			// The #ADD#, #ADD COLUMN# and #nvarchar# tokens are passed as written;
			// AlterTableAddColumns receives them inside the SQL text rather than literal provider
			// syntax. Keep the same token layout when adding columns.
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.pac #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" + 
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_1 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_2 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_3 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_4 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_5 #nvarchar#(50) NULL;");
		}

		/// <summary>
		/// Step 6: on PostgreSQL only, replaces the foreign key from studio.movimentocontratto
		/// (idcontratto, idrigocontratto) to studio.rigocontratto (idcontratto, id) with one that
		/// cascades updates and deletes. On other stacks the step only logs its message.
		/// </summary>
		private void Upd0006()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0006);
			string sql;
			SmartCommand dbCommand;
			dbCommand = _dbh.Connection.CreateCommand();
			// Any other stack type skips both statements, so the step is a no-op there apart from
			// the log line.
			if (_dbh.Connection.ConnectionStringInfo.DbStackType == DbStackType.POSTGRESQL)
			{
				// The existing constraint has to be dropped first because the new one reuses the
				// same name; adding it while the old one exists would fail. This statement also
				// fails if the constraint is absent, aborting the whole upgrade.
				dbCommand.CommandText = "ALTER TABLE studio.movimentocontratto DROP CONSTRAINT fk_movimentocontratto_rigocontratto";
				dbCommand.ExecuteNonQuery();		
				// The statement is built by concatenation with newline and tab characters that
				// only affect layout; the resulting SQL is a single ALTER TABLE ... ADD
				// CONSTRAINT.
				sql = "ALTER TABLE studio.movimentocontratto ADD CONSTRAINT fk_movimentocontratto_rigocontratto \r\n";
				sql = sql + "\t\t\t\tFOREIGN KEY (idcontratto, idrigocontratto) REFERENCES studio.rigocontratto (idcontratto, id) \r\n";
				sql = sql + "\t\t\t\tON UPDATE CASCADE ON DELETE CASCADE;";
				// The same command object is reused, so its CommandText is replaced before the
				// second execution.
				dbCommand.CommandText =  sql;
				dbCommand.ExecuteNonQuery();
			}
		
		}
		/// <summary>
		/// Step 5: changes studio.rigocontratto.idresponsabile to a 30-character string type. The
		/// Oracle case and any stack type not listed do nothing beyond logging.
		/// </summary>
		private void Upd0005()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0005);
			SmartCommand dbCommand;
			dbCommand = _dbh.Connection.CreateCommand();
			switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.ORACLE:
					break;

				case DbStackType.POSTGRESQL:
					// PostgreSQL form uses ALTER COLUMN ... type; existing values must fit in 30
					// characters or the statement fails and the upgrade rolls back.
					dbCommand.CommandText = "ALTER TABLE studio.rigocontratto ALTER COLUMN idresponsabile type varchar(30)";
					dbCommand.ExecuteNonQuery();
					break;
				
				case DbStackType.SQLSERVER:
					// SQL Server form states NULL explicitly, so the column's nullability is set
					// here rather than left to the session's default for ALTER COLUMN.
					dbCommand.CommandText = "ALTER TABLE studio.rigocontratto ALTER COLUMN idresponsabile nvarchar(30) NULL";
					dbCommand.ExecuteNonQuery();
					break;

			}
		}


		/// <summary>
		/// Step 4: adds five nullable descrizione_N columns of width 255 to cosmonet.processo and
		/// then to cosmonet.fase, as two separate statements.
		/// </summary>
		private void Upd0004()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0004);
			// If the second call fails after this one succeeded, the exception propagates to
			// Update and the rollback covers both tables.
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.processo #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL;");
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.fase #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL;");
		}


		/// <summary>
		/// Step 2: adds five nullable descrizione_N columns of width 120 to cosmonet.ruolo.
		/// </summary>
		private void Upd0002()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0002);
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.ruolo #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(120) NULL;");
		}

		/// <summary>
		/// Step 1: the largest step, nineteen AlterTableAddColumns calls across the cosmonet, storm
		/// and studio schemas. Each adds the numbered 1 to 5 description set, sometimes with a
		/// denominazione set. Widths differ per table from 25 to 255, and tipoprestazione uses
		/// desctipoprestazione_N and descdettaglio_N instead. The calls run in sequence, so a
		/// failure on any table stops the step and the whole upgrade rolls back.
		/// </summary>
		private void Upd0001()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0001);
			SmartCommand dbCommand;
			
			dbCommand = _dbh.Connection.CreateCommand();


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su parametertype
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.parametertype #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(50) NULL;");



			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su profilo
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.profilo #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_1 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_2 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_3 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_4 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_5 #nvarchar#(50) NULL;");


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su ruolodefault
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.ruolodefault #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(120) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(120) NULL;");




			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su servizio
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.servizio #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_1 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_2 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_3 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_4 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_5 #nvarchar#(50) NULL;");


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su statoprocesso
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.statoprocesso #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL;");
			





			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su syspac
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.syspac #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_1 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_2 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_3 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_4 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_5 #nvarchar#(50) NULL;");

			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su tipoente
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.tipoente #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(100) NULL;");

			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su tiporelazione
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.tiporelazione #ADD# \r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(100) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(100) NULL;");

			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su tipostudio
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.tipostudio #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL;");

			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su gruppo
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE storm.gruppo #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(50) NULL;");


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su grupposottomodelli
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE storm.grupposottomodelli  #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(50) NULL;");


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su tipoimmagine
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE storm.tipoimmagine #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(25) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(25) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(25) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(25) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(25) NULL;");


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su volume
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE storm.volume #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(50) NULL;");


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su codiceassenza
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE studio.codiceassenza #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL;");

			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su tipoprestazione
			// DESCRIZIONE SQL:			ADD Campi [ desctipoprestazione_1..5 - descdettaglio_1..5 ]	
			_dbh.AlterTableAddColumns("ALTER TABLE studio.tipoprestazione  #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# desctipoprestazione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# desctipoprestazione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# desctipoprestazione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# desctipoprestazione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# desctipoprestazione_5 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descdettaglio_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descdettaglio_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descdettaglio_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descdettaglio_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descdettaglio_5 #nvarchar#(50) NULL;");



			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su applicativo
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE cosmonet.applicativo #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(255) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(255) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_1 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_2 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_3 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_4 #nvarchar#(50) NULL,\r\n"+
				"\t\t\t\t\t\t\t\t#ADD COLUMN# denominazione_5 #nvarchar#(50) NULL;");


			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su sottochiave
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE storm.sottochiave #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(50) NULL;");

			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su tiposottomodello
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE storm.tiposottomodello #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(50) NULL;");



			// DESCRIZIONE INSERIMENTO:	Campi descrizioni su tipomodello
			// DESCRIZIONE SQL:			ADD Campi [ descrizione_1 - descrizione_2- descrizione_3- descrizione_4- descrizione_5  ]	
			_dbh.AlterTableAddColumns("ALTER TABLE storm.tipomodello #ADD#\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_1 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_2 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_3 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_4 #nvarchar#(50) NULL,\r\n" +
				"\t\t\t\t\t\t\t\t#ADD COLUMN# descrizione_5 #nvarchar#(50) NULL;");
		}
	}
}
