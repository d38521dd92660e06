/*
 * Brings a database schema and its reference data up to the 04.00.00 level through eleven numbered
 * steps that run in a fixed order. Update reads the stored version string and internal counter
 * through CosmoDB and opens a transaction on the handler. It then runs every step when the version
 * differs from "04.00.00", or otherwise only the steps numbered above the stored counter. Most
 * steps branch on the connection's DbStackType into PostgreSQL and SQL Server variants. After the
 * steps, SetVer sets INTERN to 11, the transaction is committed and base.Update runs; an uncaught
 * exception is logged, the transaction rolled back and the exception rethrown.
 */
using System;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Lancio gli aggiornamenti delle versioni INTERNE. 
	/// </summary>
	internal class Conv040000 : Conversion, IConversion
	{
		/// <summary>
		/// Number of the last step. Update uses it as the bound for Upd0011, and SetVer stores it
		/// in INTERN. With the stored counter at 11 and the version already "04.00.00", no step
		/// runs. Adding a step means raising this value and adding the matching call to both
		/// branches of Update.
		/// </summary>
		private const int INTERNAL_BUILD = 11;
		/// <summary>
		/// Copied into NOTE by SetVer, once at construction and again just before the commit in
		/// Update.
		/// </summary>
		private const string VER_NOTE = @"Aggiornamento release 04.00.00";

		/// <summary>
		/// Runs SetVer so that INTERN and NOTE hold 11 and the release note even when no handler or
		/// log is supplied.
		/// </summary>
		public Conv040000() : base()
		{ SetVer(); }

		/// <summary>
		/// Passes the handler and log to the base constructor. Every step in this class then
		/// reaches the database through _dbh and writes its progress message through _log.
		/// </summary>
		public Conv040000(DBHandler pDBH, LogWriter pLog)
			: base(pDBH, pLog)
		{ SetVer(); }

		/// <summary>
		/// Writes the two constants into the inherited INTERN and NOTE. Both constructors share it,
		/// and Update calls it again before committing.
		/// </summary>
		private void SetVer()
		{
			INTERN = INTERNAL_BUILD;
			NOTE = VER_NOTE;
		}

		/// <summary>
		/// Runs the needed steps and commits them. Whenever the method returns, the result is true,
		/// because every failure is rethrown after logging and rollback; callers learn of a failure
		/// only through the exception.
		/// </summary>
		public override bool Update()
		{
			bool result_ok = false;
			try
			{
				// Version and counter are read before the transaction is opened, so they reflect
				// what was stored before this run started.
				CosmoDB cdb = CosmoDB.CreateCosmoDB(_dbh, _log);
				string dbvers = cdb.GetVersion();
				// Each step number below is compared with iinters, but only when dbvers equals
				// "04.00.00"; for any other version the value is ignored.
				int iinters = cdb.Internal();
				// The transaction is kept in _SmartTransaction so the catch block can roll it
				// back. Each step opens its own commands from _dbh.Connection after this point.
				_SmartTransaction = this._dbh.BeginTransaction();
				// Exact string comparison. Any other stored version, such as "03.09.00" or a
				// differently padded "4.0.0", runs all eleven steps in order, whatever iinters
				// holds.
				if (dbvers != "04.00.00")
				{
					// Order matters. Upd0009 drops constraints of the table that Upd0008 creates,
					// and Upd0010 retypes the tipologiamovimento column that Upd0005 can add on
					// SQL Server.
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
                    Upd0011();
				}
				else
				{
                    // Each guard runs step N only while the stored counter is below N. Example:
                    // iinters = 7 skips Upd0001 to Upd0007 and runs Upd0008, Upd0009, Upd0010 and
                    // Upd0011. iinters = 0 runs all eleven. iinters = 11 runs none, but the method
                    // still commits and calls base.Update.
                    if (iinters < 1)
                        Upd0001();
                    if (iinters < 2)
                        Upd0002();
                    if (iinters < 3)
                        Upd0003();
                    if (iinters < 4)
                        Upd0004();
                    if (iinters < 5)
                        Upd0005();
                    if (iinters < 6)
                        Upd0006();
                    if (iinters < 7)
                        Upd0007();
                    if (iinters < 8)
                        Upd0008();
                    if (iinters < 9)
                        Upd0009();
                    if (iinters < 10)
                        Upd0010();
                    // This last guard uses INTERNAL_BUILD instead of the literal 11, so its bound
                    // moves with the constant, while the earlier guards keep fixed numbers.
                    if (iinters < INTERNAL_BUILD)
                        Upd0011();
				}

				// Re-applies INTERN = 11 and NOTE before the commit, so the fields hold this
				// release's values when base.Update is called.
				SetVer();
				// The commit comes before base.Update, so the steps' work is committed before the
				// base class runs its part.
				_SmartTransaction.Commit();
				base.Update();
				// result_ok becomes true only after both the commit and base.Update return without
				// throwing.
				result_ok = true;
			}
			catch (Exception e)
			{
				// Logs first, then rolls back, then rethrows with a bare throw, which keeps the
				// original stack trace for the caller.
				_log.WriteException(e);
				_SmartTransaction.Rollback();
				throw;
			}

			return result_ok;
		}

		#region Update procedures
		/// <summary>
		/// Step 3 creates studio.codiceassenza with a generated id and a unique codice. It adds a
		/// nullable idcodiceassenza column with a foreign key to that table on two calendar tables,
		/// then seeds seven rows. Every statement runs outside any try block, so an error from any
		/// of them leaves this method and reaches the catch in Update, which rolls back.
		/// </summary>
		private void Upd0003()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0003);
			// Only PostgreSQL and SQL Server have a case. For any other stack type the DDL is
			// skipped, but the seed INSERT after the switch still runs.
			switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.PostgreSql:
					SmartCommand cmd = this._dbh.Connection.CreateCommand();
					// One command text carries several statements, all sent in a single
					// ExecuteNonQuery: the CREATE TABLE with a serial id and uk_codice, then the
					// owner change and the grants.
					cmd.CommandText = @"CREATE TABLE studio.codiceassenza
								(
									id 		serial NOT NULL,
									codice	varchar(5) NOT NULL,
									descrizione varchar(255) NOT NULL,
									CONSTRAINT pk_codiceassenza PRIMARY KEY (id),
									CONSTRAINT uk_codice UNIQUE (codice)
								) WITHOUT OIDS TABLESPACE wkicosmo;
								ALTER TABLE studio.codiceassenza OWNER TO wkiadmin; 
								GRANT SELECT, INSERT, UPDATE, DELETE ON studio.codiceassenza TO GROUP wkigroup;";
                    cmd.ExecuteNonQuery();

					// The column is nullable so that existing calendar rows stay valid. It must
					// exist before the next statement can attach the foreign key to it.
					cmd.CommandText = "ALTER TABLE studio.calendariogiornalierooperatore ADD idcodiceassenza int NULL;";
					cmd.ExecuteNonQuery();
					// RESTRICT on both delete and update means that a codiceassenza row still
					// referenced by any calendar row can be neither deleted nor given a new id.
					cmd.CommandText = @"ALTER TABLE studio.calendariogiornalierooperatore
								  ADD CONSTRAINT fk_calendariogiornalierooperatore_codiceassenza FOREIGN KEY (idcodiceassenza)
									REFERENCES studio.codiceassenza (id) MATCH SIMPLE
									ON UPDATE RESTRICT ON DELETE RESTRICT;";
					cmd.ExecuteNonQuery();

					// The same pair of statements follows for calendariogiornalierostudio, under
					// its own constraint name.
					cmd.CommandText = "ALTER TABLE studio.calendariogiornalierostudio ADD idcodiceassenza int NULL;";
					cmd.ExecuteNonQuery();
					cmd.CommandText = @"ALTER TABLE studio.calendariogiornalierostudio
								  ADD CONSTRAINT fk_calendariogiornalierostudio_codiceassenza FOREIGN KEY (idcodiceassenza)
									REFERENCES studio.codiceassenza (id) MATCH SIMPLE
									ON UPDATE RESTRICT ON DELETE RESTRICT;";
					cmd.ExecuteNonQuery();
					break;
				case DbStackType.MicrosoftSqlServerTCP:
					SmartCommand cmdm = this._dbh.Connection.CreateCommand();
					// SQL Server variant: IDENTITY(1,1) replaces serial, and there is no
					// tablespace, owner or grant clause.
					cmdm.CommandText = @"CREATE TABLE studio.codiceassenza (
									id				int             IDENTITY(1,1) NOT NULL,
									codice			varchar(5)					NOT NULL,
									descrizione varchar(255) NOT NULL,
									CONSTRAINT pk_codiceassenza PRIMARY KEY (id),
									CONSTRAINT uk_codice UNIQUE (codice)  
								);";
					cmdm.ExecuteNonQuery();
					cmdm.CommandText = "ALTER TABLE studio.calendariogiornalierooperatore ADD idcodiceassenza int NULL;";
					cmdm.ExecuteNonQuery();
					// With no ON DELETE or ON UPDATE clause, SQL Server applies its default NO
					// ACTION. That blocks deleting a referenced codiceassenza row, much like
					// RESTRICT on the PostgreSQL side.
					cmdm.CommandText = @"ALTER TABLE studio.calendariogiornalierooperatore  
									ADD CONSTRAINT fk_calendariogiornalierooperatore_codiceassenza 
									FOREIGN KEY (idcodiceassenza) 
									REFERENCES studio.codiceassenza (id);";
					cmdm.ExecuteNonQuery();
					cmdm.CommandText = "ALTER TABLE studio.calendariogiornalierostudio ADD idcodiceassenza int NULL;";
					cmdm.ExecuteNonQuery();
					cmdm.CommandText = @"ALTER TABLE studio.calendariogiornalierostudio
									ADD CONSTRAINT fk_calendariogiornalierostudio_codiceassenza 
									FOREIGN KEY (idcodiceassenza)
									REFERENCES studio.codiceassenza (id) ;";
					cmdm.ExecuteNonQuery();
					break;
			}
			// Runs after the switch whatever the stack type, so both stacks get the same seven
			// rows.
			SmartCommand cmdcodassenza = this._dbh.Connection.CreateCommand();
			// The seven codice values are all distinct, as uk_codice requires. Running this batch
			// again on the same table would hit that unique constraint, and the error would go to
			// Update's rollback.
			cmdcodassenza.CommandText = @"INSERT INTO studio.codiceassenza (codice, descrizione) 
				VALUES ('CA', 'CHIUSURA AZIENDALE');
				INSERT INTO studio.codiceassenza (codice, descrizione) 
				VALUES ('FE', 'FERIE');
				INSERT INTO studio.codiceassenza (codice, descrizione) 
				VALUES ('PR', 'PERMESSO RETRIBUITO');
				INSERT INTO studio.codiceassenza (codice, descrizione) 
				VALUES ('MA', 'MALATTIA');
				INSERT INTO studio.codiceassenza (codice, descrizione) 
				VALUES ('PN', 'PERMESSO NON RETRIBUITO');
				INSERT INTO studio.codiceassenza (codice, descrizione) 
				VALUES ('MO', 'MATERNITA’ OBBLIGATORIA');
				INSERT INTO studio.codiceassenza (codice, descrizione) 
				VALUES ('MF', 'MATERNITA’ FACOLTATIVA');";
			cmdcodassenza.ExecuteNonQuery();
		}

		/// <summary>
		/// Step 4 adds a nullable one-character tipoparcella column to studio.rigobozza: char(1) on
		/// PostgreSQL, nchar(1) on SQL Server. It runs without an existence check. Upd0010 adds the
		/// same column on SQL Server only when it is missing.
		/// </summary>
		private void Upd0004()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0004);
			switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.PostgreSql:
					SmartCommand cmd = this._dbh.Connection.CreateCommand();
					cmd.CommandText = "ALTER TABLE studio.rigobozza ADD COLUMN tipoparcella char(1) NULL";
					cmd.ExecuteNonQuery();
					break;
				case DbStackType.MicrosoftSqlServerTCP:
					SmartCommand cmdm = this._dbh.Connection.CreateCommand();
					cmdm.CommandText = "ALTER TABLE studio.rigobozza ADD tipoparcella nchar(1) NULL";
					cmdm.ExecuteNonQuery();
					break;
			}
		}

        /// <summary>
        /// Step 10 changes nothing on PostgreSQL. On SQL Server it adds tipoparcella only when
        /// ColumnExists reports it missing, so a database where Upd0004 already ran keeps its
        /// column. It then redefines studio.movimento.tipologiamovimento as nullable nchar(1).
        /// Upd0005 adds that column as char(1) on SQL Server when it is missing, and this step
        /// converts it; existing one-character values fit unchanged.
        /// </summary>
        private void Upd0010()
        {
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0010);
            SmartCommand cmd = this._dbh.Connection.CreateCommand();
            switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
            {
                case DbStackType.PostgreSql:
                     break;
                case DbStackType.MicrosoftSqlServerTCP:
                    {
						if (!_dbh.ColumnExists("studio", "rigobozza", "tipoparcella"))
						{
							cmd.CommandText = "ALTER TABLE studio.rigobozza ADD tipoparcella nchar(1) NULL";
							cmd.ExecuteNonQuery();
						}
						// Runs without a guard. If tipologiamovimento does not exist, the ALTER
						// COLUMN fails and the error reaches Update.
						cmd.CommandText = "ALTER TABLE studio.movimento ALTER COLUMN tipologiamovimento nchar(1) NULL";
					    cmd.ExecuteNonQuery();
                        break;
                    }
            }
        }

        /// <summary>
        /// Step 11 works on SQL Server only. It drops the foreign key from
        /// studio.titolarecostiricavi to operatoresoggettofatturante and recreates it under the
        /// same name, passing deleteCascade and doNothing. PostgreSQL and any other stack type are
        /// left untouched.
        /// </summary>
        private void Upd0011()
        {
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0011);
            SmartCommand cmd = this._dbh.Connection.CreateCommand();
            switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
            {
                case DbStackType.PostgreSql:
                    break;
                case DbStackType.MicrosoftSqlServerTCP:
                    {
                        // The drop is not guarded by FKExists, so a database without this
                        // constraint raises an error here and the whole conversion rolls back.
                        cmd.CommandText = @"ALTER TABLE studio.titolarecostiricavi DROP CONSTRAINT 
							fk_titolarecostiricavi_operatoresoggettofatturante";
						cmd.ExecuteNonQuery();
                        // CreateFK takes its arguments in the order every call in this class uses:
                        // child schema, table and columns; then parent schema, table and columns;
                        // then constraint name, delete action and update action. The three-column
                        // lists pair up by position: idsoggettofatturante with
                        // idsoggettofatturante, username with username, idstudio with idstudio.
                        _dbh.CreateFK("studio", "titolarecostiricavi", "idsoggettofatturante, username, idstudio", "studio", "operatoresoggettofatturante", "idsoggettofatturante, username, idstudio", "fk_titolarecostiricavi_operatoresoggettofatturante", DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.doNothing);

                        break;
                    }
            }
        }

        /// <summary>
        /// Step 9 widens the unique key of cosmonet.relazioneruolosoggetto from the four columns
        /// declared in Upd0008 to seven, adding idsoggettorel, idstudiorel and idruolorel. Example:
        /// two rows with equal idsoggetto, idstudio, idruolo and tiporelazione but different
        /// idsoggettorel were rejected before this step and are accepted after it.
        /// </summary>
        private void Upd0009()
        {
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0009);
            SmartCommand cmd = this._dbh.Connection.CreateCommand();
            switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
            {
                case DbStackType.PostgreSql:
                    // The self-referencing foreign key is dropped first because it references the
                    // four columns backed by uk_relazioneruolosoggetto. PostgreSQL refuses to drop
                    // a unique constraint that a foreign key depends on unless CASCADE is given.
                    cmd.CommandText = "alter table cosmonet.relazioneruolosoggetto drop constraint fk_relazioneruolosoggettorel_relazioneruolosoggetto";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table cosmonet.relazioneruolosoggetto drop constraint uk_relazioneruolosoggetto";
                    cmd.ExecuteNonQuery();
                    // The wider key keeps the old name. The self-reference is not recreated, so
                    // after this step the four rel values of a row are not matched against other
                    // rows of the table.
                    cmd.CommandText = "alter table cosmonet.relazioneruolosoggetto add  constraint uk_relazioneruolosoggetto unique (idsoggetto,idstudio,idruolo,idsoggettorel,idstudiorel,idruolorel,tiporelazione)";
                    cmd.ExecuteNonQuery();
                    break;
                case DbStackType.MicrosoftSqlServerTCP:
                    // On SQL Server the self-reference was a disabled constraint plus three
                    // triggers (see Upd0008). So the constraint, the old key and then the three
                    // triggers named after the self-reference are dropped. The
                    // fk_relazioneruolosoggettorel_ruolosoggetto_* triggers remain and keep
                    // checking the link to cosmonet.ruolosoggetto.
                    cmd.CommandText = "alter table cosmonet.relazioneruolosoggetto drop constraint fk_relazioneruolosoggettorel_relazioneruolosoggetto";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table cosmonet.relazioneruolosoggetto drop constraint uk_relazioneruolosoggetto";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "drop trigger cosmonet.fk_relazioneruolosoggettorel_relazioneruolosoggetto_ins";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "drop trigger cosmonet.fk_relazioneruolosoggettorel_relazioneruolosoggetto_upd";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "drop trigger cosmonet.fk_relazioneruolosoggettorel_relazioneruolosoggetto_del";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table cosmonet.relazioneruolosoggetto add  constraint uk_relazioneruolosoggetto unique (idsoggetto,idstudio,idruolo,idsoggettorel,idstudiorel,idruolorel,tiporelazione)";
                    cmd.ExecuteNonQuery();
                    break;
                // Any other stack type returns with no change.
                default:
                    return;
            }
        }
        /// <summary>
        /// Step 8 creates cosmonet.relazioneruolosoggetto. Each row links an (idsoggetto, idstudio,
        /// idruolo) triple of cosmonet.ruolosoggetto to an optional second triple held in the rel
        /// columns, qualified by tiporelazione. PostgreSQL gets all three foreign keys inline with
        /// cascading delete and update. SQL Server gets only the first one inline and emulates the
        /// other two, cascades included, with triggers.
        /// </summary>
        private void Upd0008()
        {
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0008);
            SmartCommand cmd = this._dbh.Connection.CreateCommand();
            switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
            {
                case DbStackType.PostgreSql:
                    // The self-referencing key points at (idsoggetto, idstudio, idruolo,
                    // tiporelazione), which uk_relazioneruolosoggetto in the same statement makes
                    // unique, as PostgreSQL requires of a referenced column set. Under the default
                    // MATCH SIMPLE, a row with a null idsoggettorel, idstudiorel or idruolorel is
                    // not checked, so rows with no partner are accepted.
                    cmd.CommandText = @"CREATE TABLE cosmonet.relazioneruolosoggetto (
	id serial NOT NULL,
	idsoggetto int NOT NULL,
	idstudio varchar(10) NOT NULL,
	idruolo varchar(50) NOT NULL,
	-- per convenzione intendiamo idsoggettorel come il padre di idsoggetto nel caso di strutture ad albero
	idsoggettorel int NULL,
	idstudiorel varchar(10) NULL,
	idruolorel varchar(50) NULL,
	tiporelazione varchar(50) NOT NULL,
	CONSTRAINT pk_relazioneruolosoggetto PRIMARY KEY (id),
    CONSTRAINT uk_relazioneruolosoggetto UNIQUE 
		(idsoggetto,idstudio,idruolo,tiporelazione),
	CONSTRAINT fk_relazioneruolosoggetto_ruolosoggetto 
		FOREIGN KEY (idsoggetto,idstudio,idruolo)
		REFERENCES cosmonet.ruolosoggetto (idsoggetto,idstudio,idruolo) 
		ON DELETE CASCADE ON UPDATE CASCADE,
	CONSTRAINT fk_relazioneruolosoggettorel_ruolosoggetto 
		FOREIGN KEY (idsoggettorel,idstudiorel,idruolorel)
		REFERENCES cosmonet.ruolosoggetto (idsoggetto,idstudio,idruolo) 
		ON DELETE CASCADE ON UPDATE CASCADE,
	CONSTRAINT fk_relazioneruolosoggettorel_relazioneruolosoggetto 
		FOREIGN KEY (idsoggettorel,idstudiorel,idruolorel,tiporelazione)
		REFERENCES cosmonet.relazioneruolosoggetto (idsoggetto,idstudio,idruolo,tiporelazione) 
		ON DELETE CASCADE ON UPDATE CASCADE
) WITHOUT OIDS TABLESPACE wkicosmo;
ALTER TABLE cosmonet.relazioneruolosoggetto OWNER TO wkiadmin; 
GRANT SELECT, INSERT, UPDATE, DELETE ON cosmonet.relazioneruolosoggetto TO GROUP wkigroup;";
					cmd.ExecuteNonQuery();
					break;
				case DbStackType.MicrosoftSqlServerTCP:
					// SQL Server rejects cascading actions on a self-reference, or on a second
					// path to cosmonet.ruolosoggetto. So the table declares only the foreign key
					// to the owning triple with cascades, and the other two keys are added
					// afterwards without actions.
					cmd.CommandText = @"CREATE TABLE cosmonet.relazioneruolosoggetto (
	id int IDENTITY(1,1) NOT NULL,
	idsoggetto int NOT NULL,
	idstudio nvarchar(10) NOT NULL,
	idruolo nvarchar(50) NOT NULL,
	-- per convenzione intendiamo idsoggettorel come il padre di idsoggetto nel caso di strutture ad albero
	idsoggettorel int NULL,
	idstudiorel nvarchar(10) NULL,
	idruolorel nvarchar(50) NULL,
	tiporelazione nvarchar(50) NOT NULL,
	CONSTRAINT pk_relazioneruolosoggetto PRIMARY KEY CLUSTERED (id),
    CONSTRAINT uk_relazioneruolosoggetto UNIQUE 
		(idsoggetto,idstudio,idruolo,tiporelazione),
	CONSTRAINT fk_relazioneruolosoggetto_ruolosoggetto 
		FOREIGN KEY (idsoggetto,idstudio,idruolo)
		REFERENCES cosmonet.ruolosoggetto (idsoggetto,idstudio,idruolo) 
		ON DELETE CASCADE ON UPDATE CASCADE)";
					cmd.ExecuteNonQuery();

				// Added as plain constraints so the catalog records them by name. Both are
				// disabled further down, and the triggers that follow take over their checks and
				// cascades.
				cmd.CommandText = @"ALTER TABLE cosmonet.relazioneruolosoggetto ADD CONSTRAINT 
	fk_relazioneruolosoggettorel_ruolosoggetto 
	FOREIGN KEY (idsoggettorel,idstudiorel,idruolorel)
	REFERENCES cosmonet.ruolosoggetto (idsoggetto,idstudio,idruolo) -- da fare con trigger delete cascade update cascade";
					cmd.ExecuteNonQuery();
					cmd.CommandText = @"ALTER TABLE cosmonet.relazioneruolosoggetto ADD CONSTRAINT 
	fk_relazioneruolosoggettorel_relazioneruolosoggetto 
	FOREIGN KEY (idsoggettorel,idstudiorel,idruolorel,tiporelazione)
	REFERENCES cosmonet.relazioneruolosoggetto (idsoggetto,idstudio,idruolo,tiporelazione) -- da fare con trigger delete cascade update cascade";
					cmd.ExecuteNonQuery();
					// SQL Server does not index foreign key columns on its own, so both
					// ruolosoggetto lookups get explicit indexes. The triggers below search on the
					// rel columns.
					cmd.CommandText = @"CREATE INDEX fk_relazioneruolosoggetto_ruolosoggetto 
				ON cosmonet.relazioneruolosoggetto(idsoggetto,idstudio,idruolo);
			CREATE INDEX fk_relazioneruolosoggettorel_ruolosoggetto 
				ON cosmonet.relazioneruolosoggetto(idsoggettorel,idstudiorel,idruolorel);";
					cmd.ExecuteNonQuery();

					// NOCHECK stops the server enforcing these two constraints on new writes,
					// leaving the triggers as the only enforcement. The constraints stay in the
					// catalog, which is why Upd0009 can still drop
					// fk_relazioneruolosoggettorel_relazioneruolosoggetto by name.
					cmd.CommandText = @"ALTER TABLE cosmonet.relazioneruolosoggetto NOCHECK CONSTRAINT fk_relazioneruolosoggettorel_ruolosoggetto";
					cmd.ExecuteNonQuery();
					cmd.CommandText = @"ALTER TABLE cosmonet.relazioneruolosoggetto NOCHECK CONSTRAINT fk_relazioneruolosoggettorel_relazioneruolosoggetto";
					cmd.ExecuteNonQuery();

					// Insert trigger for the self-reference. It counts inserted rows whose four
					// rel values match an existing row's key, or that hold a null among them, and
					// rolls back with a severity 16 error when fewer rows pass than were inserted.
					// Example: inserting three rows, one of which points at a missing key, gives
					// totcount 3 and countexists 2, so the whole statement is undone. FOR triggers
					// fire after the rows are written, so a row inserted in the same statement can
					// act as the parent of another.
					cmd.CommandText = @"/* BEGIN TRIGGER */
/* INSERT  */
create  TRIGGER fk_relazioneruolosoggettorel_relazioneruolosoggetto_ins
   ON  cosmonet.relazioneruolosoggetto
   FOR INSERT
AS 
BEGIN
set nocount on
declare @totcount int 
select @totcount = count(*) from inserted 

declare @countexists int
select @countexists = count(*) from inserted 
	where exists ( select * from cosmonet.relazioneruolosoggetto where 
  inserted.idsoggettorel = cosmonet.relazioneruolosoggetto.idsoggetto and  inserted.idstudiorel = cosmonet.relazioneruolosoggetto.idstudio and  inserted.idruolorel = cosmonet.relazioneruolosoggetto.idruolo and  inserted.tiporelazione = cosmonet.relazioneruolosoggetto.tiporelazione 
			or (
  inserted.idsoggettorel is null or  inserted.idstudiorel is null or  inserted.idruolorel is null or  inserted.tiporelazione is null 
			)
		)

if @totcount > @countexists 
	begin 
		ROLLBACK TRANSACTION
		RAISERROR ('fk_relazioneruolosoggettorel_relazioneruolosoggetto constraint violation on insert.', -- Message text.
               16, -- Severity.
               1 -- State.
               );
	end

END";
					cmd.ExecuteNonQuery();

					// Delete trigger that emulates ON DELETE CASCADE for the self-reference: rows
					// whose four rel values equal the key of any deleted row are deleted as well.
					// Whether that second delete fires this trigger again depends on the
					// database's recursive trigger setting.
					cmd.CommandText = @"/* DELETE  */
CREATE TRIGGER fk_relazioneruolosoggettorel_relazioneruolosoggetto_del
   ON  cosmonet.relazioneruolosoggetto
   FOR DELETE
AS 
BEGIN
set nocount on
DELETE FROM cosmonet.relazioneruolosoggetto 
WHERE EXISTS (SELECT * FROM deleted
	WHERE 
  cosmonet.relazioneruolosoggetto.idsoggettorel = deleted.idsoggetto and  cosmonet.relazioneruolosoggetto.idstudiorel = deleted.idstudio and  cosmonet.relazioneruolosoggetto.idruolorel = deleted.idruolo and  cosmonet.relazioneruolosoggetto.tiporelazione = deleted.tiporelazione 
)

END";
					cmd.ExecuteNonQuery();

					// Update trigger for the self-reference. @@ROWCOUNT is saved before SET
					// NOCOUNT because a SET statement resets it. If a key column changes in more
					// than one row, the update is refused, since inserted and deleted cannot be
					// paired. With one row, the cross join of inserted and deleted has one row,
					// and children pointing at the old key move to the new one. If a rel column
					// changes, the insert trigger's existence check runs. tiporelazione is in both
					// tests, so changing it both moves children and checks the row's own
					// reference.
					cmd.CommandText = @"/* UPDATE  */
create TRIGGER fk_relazioneruolosoggettorel_relazioneruolosoggetto_upd
ON cosmonet.relazioneruolosoggetto 
FOR UPDATE 
AS 
BEGIN
DECLARE @rowcnt int 
SET @rowcnt=@@ROWCOUNT 
set nocount on 
if 
  UPDATE(idsoggetto) or  UPDATE(idstudio) or  UPDATE(idruolo) or  UPDATE(tiporelazione) 
/* CASCADE */
begin 
	IF @rowcnt>1 
		begin 
			ROLLBACK TRANSACTION
			RAISERROR ('Multi-row updates for the PK are not allowed !',16,1) 
			return 
		end 
	else 
	 begin 
		 UPDATE cosmonet.relazioneruolosoggetto
		 SET  
  cosmonet.relazioneruolosoggetto.idsoggettorel = inserted.idsoggetto ,  cosmonet.relazioneruolosoggetto.idstudiorel = inserted.idstudio ,  cosmonet.relazioneruolosoggetto.idruolorel = inserted.idruolo ,  cosmonet.relazioneruolosoggetto.tiporelazione = inserted.tiporelazione 
		FROM inserted, deleted 
		WHERE 
  cosmonet.relazioneruolosoggetto.idsoggettorel = deleted.idsoggetto and  cosmonet.relazioneruolosoggetto.idstudiorel = deleted.idstudio and  cosmonet.relazioneruolosoggetto.idruolorel = deleted.idruolo and  cosmonet.relazioneruolosoggetto.tiporelazione = deleted.tiporelazione 
	end
end 
if 
  UPDATE (idsoggettorel) or  UPDATE (idstudiorel) or  UPDATE (idruolorel) or  UPDATE (tiporelazione) 
/* check as it was an insert on the modification of child keys  */ 
begin 

declare @totcount int 
select @totcount = count(*) from inserted 


declare @countexists int
select @countexists = count(*) from inserted 
	where exists ( select * from cosmonet.relazioneruolosoggetto where 
  inserted.idsoggettorel = cosmonet.relazioneruolosoggetto.idsoggetto and  inserted.idstudiorel = cosmonet.relazioneruolosoggetto.idstudio and  inserted.idruolorel = cosmonet.relazioneruolosoggetto.idruolo and  inserted.tiporelazione = cosmonet.relazioneruolosoggetto.tiporelazione 
			or (
  inserted.idsoggettorel is null or  inserted.idstudiorel is null or  inserted.idruolorel is null or  inserted.tiporelazione is null 
			)
		)

if @totcount > @countexists 
	begin 
		ROLLBACK TRANSACTION
		RAISERROR ('fk_relazioneruolosoggettorel_relazioneruolosoggetto constraint violation on update.', -- Message text.
               16, -- Severity.
               1 -- State.
               );
		return 
	end 
end
END";
					cmd.ExecuteNonQuery();

					// Insert check for the link from the rel triple to cosmonet.ruolosoggetto. It
					// works like the self-reference check but on three columns, and a null in any
					// of them lets the row pass.
					cmd.CommandText = @"/* INSERT  */
create  TRIGGER fk_relazioneruolosoggettorel_ruolosoggetto_ins
   ON  cosmonet.relazioneruolosoggetto
   FOR INSERT
AS 
BEGIN
set nocount on
declare @totcount int 
select @totcount = count(*) from inserted 

declare @countexists int
select @countexists = count(*) from inserted 
	where exists ( select * from cosmonet.ruolosoggetto where 
  inserted.idsoggettorel = cosmonet.ruolosoggetto.idsoggetto and  inserted.idstudiorel = cosmonet.ruolosoggetto.idstudio and  inserted.idruolorel = cosmonet.ruolosoggetto.idruolo 
			or (
  inserted.idsoggettorel is null or  inserted.idstudiorel is null or  inserted.idruolorel is null 
			)
		)


if @totcount > @countexists 
	begin 
		ROLLBACK TRANSACTION
		RAISERROR ('fk_relazioneruolosoggettorel_ruolosoggetto constraint violation on insert.', -- Message text.
               16, -- Severity.
               1 -- State.
               );
	end

END";
					cmd.ExecuteNonQuery();

					// Attached to cosmonet.ruolosoggetto, not to the new table. Deleting a
					// ruolosoggetto row deletes every relazioneruolosoggetto row whose rel triple
					// names it. Rows that name it in idsoggetto, idstudio and idruolo are handled
					// by the declared cascading key.
					cmd.CommandText = @"/* DELETE */
CREATE TRIGGER fk_relazioneruolosoggettorel_ruolosoggetto_del
   ON  cosmonet.ruolosoggetto
   FOR DELETE
AS 
BEGIN
set nocount on
DELETE FROM cosmonet.relazioneruolosoggetto 
WHERE EXISTS (SELECT * FROM deleted
	WHERE 
  cosmonet.relazioneruolosoggetto.idsoggettorel = deleted.idsoggetto and  cosmonet.relazioneruolosoggetto.idstudiorel = deleted.idstudio and  cosmonet.relazioneruolosoggetto.idruolorel = deleted.idruolo 
)

END";
					cmd.ExecuteNonQuery();

					// Also on cosmonet.ruolosoggetto. A key change is refused for more than one
					// row. For a single row, the new key is copied into the rel triple of every
					// referencing row, while the owning triple follows through the declared ON
					// UPDATE CASCADE.
					cmd.CommandText = @"/* UPDATE  */
create TRIGGER fk_relazioneruolosoggettorel_ruolosoggetto_upd_parent
ON cosmonet.ruolosoggetto 
FOR UPDATE 
AS 
BEGIN
DECLARE @rowcnt int 
SET @rowcnt=@@ROWCOUNT 
set nocount on 
if 
  UPDATE(idsoggetto) or  UPDATE(idstudio) or  UPDATE(idruolo) 
/* CASCADE */
begin 
	IF @rowcnt>1 
		begin 
			ROLLBACK TRANSACTION
			RAISERROR ('Multi-row updates for the PK are not allowed !',16,1) 
			return 
		end 
	else 
	 begin 
		 UPDATE cosmonet.relazioneruolosoggetto
		 SET  
  cosmonet.relazioneruolosoggetto.idsoggettorel = inserted.idsoggetto ,  cosmonet.relazioneruolosoggetto.idstudiorel = inserted.idstudio ,  cosmonet.relazioneruolosoggetto.idruolorel = inserted.idruolo 
		FROM inserted, deleted 
		WHERE 
  cosmonet.relazioneruolosoggetto.idsoggettorel = deleted.idsoggetto and  cosmonet.relazioneruolosoggetto.idstudiorel = deleted.idstudio and  cosmonet.relazioneruolosoggetto.idruolorel = deleted.idruolo 
	end
end 
end";
					cmd.ExecuteNonQuery();


					// A second update trigger on relazioneruolosoggetto, checking only the
					// ruolosoggetto reference of the rel triple. It fires alongside the _upd
					// trigger created above, and SQL Server does not fix the order of the two
					// unless one is set explicitly.
					cmd.CommandText = @"create TRIGGER fk_relazioneruolosoggettorel_ruolosoggetto_upd_child
ON cosmonet.relazioneruolosoggetto 
FOR UPDATE 
AS 
BEGIN

if 
  UPDATE (idsoggettorel) or  UPDATE (idstudiorel) or  UPDATE (idruolorel) 
/* check as it was an insert on the modification of child keys  */ 
begin 

declare @totcount int 
select @totcount = count(*) from inserted 


declare @countexists int
select @countexists = count(*) from inserted 
	where exists ( select * from cosmonet.ruolosoggetto where 
  inserted.idsoggettorel = cosmonet.ruolosoggetto.idsoggetto and  inserted.idstudiorel = cosmonet.ruolosoggetto.idstudio and  inserted.idruolorel = cosmonet.ruolosoggetto.idruolo 
			or (
  inserted.idsoggettorel is null or  inserted.idstudiorel is null or  inserted.idruolorel is null 
			)
		)


if @totcount > @countexists 
	begin 
		ROLLBACK TRANSACTION
		RAISERROR ('fk_relazioneruolosoggettorel_ruolosoggetto constraint violation on update.', -- Message text.
               16, -- Severity.
               1 -- State.
               );
		return 
	end 
end
END";
					cmd.ExecuteNonQuery();

					break;
			}
		}

		/// <summary>
		/// Step 7 seeds storm.tipomodello with ten rows in groups 1 and 2, and
		/// storm.tiposottomodello with 86 rows whose idtipomodello names one of them. The same
		/// batch runs on every stack type. If fk_tipomodello_gruppo from Upd0005 is in place,
		/// groups 1 and 2 must exist in storm.gruppo. A missing group or any duplicate id fails the
		/// batch and reaches Update's rollback.
		/// </summary>
		private void Upd0007()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0007);
			SmartCommand cmd = this._dbh.Connection.CreateCommand();
			// All parent rows come first in the text, so each child's idtipomodello already exists
			// when the child is inserted. Sub-type ids are a prefix plus two digits: 01 to 12 and
			// 99 for most types, 01 to 04 and 99 for IVATR; ISEE, DETFAM and IVA74B have one
			// sub-type each.
			cmd.CommandText = @"INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('ISEE',  1, 'Modelli ISEE');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('DETFAM',  1, 'Detrazioni carichi famigliari');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('REGA',  2, 'Registro IVA acquisti');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('REGC',  2, 'Registro IVA corrispettivi');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('REGV',  2, 'Registro IVA vendite');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('CHIVA',  2, 'Chiusura IVA');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('CH36',  2, 'Chiusura IVA art. 36');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('LETINT',  2, 'Comunicazione lettera d’intento');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('IVATR',  2, 'Modello IVA TR');
INSERT INTO storm.tipomodello (id, idgruppo, descrizione) 
VALUES ('IVA74B',  2, 'Modello IVA 74/BIS');


INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES  
('ISEE','ISEE','Modelli ISEE');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('DETFAM','DETFAM','Detrazioni Carichi Famigliari');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA01','REGA','Registro IVA acquisti gennaio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA02','REGA','Registro IVA acquisti febbraio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA03','REGA','Registro IVA acquisti marzo');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA04','REGA','Registro IVA acquisti aprile');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA05','REGA','Registro IVA acquisti maggio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA06','REGA','Registro IVA acquisti  giugno');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA07','REGA','Registro IVA acquisti  luglio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA08','REGA','Registro IVA acquisti agosto');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA09','REGA','Registro IVA acquisti settembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA10','REGA','Registro IVA acquisti ottobre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA11','REGA','Registro IVA acquisti novembre'); 
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA12','REGA','Registro IVA acquisti dicembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGA99','REGA','Registro IVA acquisti unica/annuale');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC01','REGC','Registro IVA corrispettivi gennaio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC02','REGC','Registro IVA corrispettivi febbraio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC03','REGC','Registro IVA corrispettivi marzo');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC04','REGC','Registro IVA corrispettivi aprile');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC05','REGC','Registro IVA corrispettivi maggio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC06','REGC','Registro IVA corrispettivi giugno');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC07','REGC','Registro IVA corrispettivi luglio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC08','REGC','Registro IVA corrispettivi agosto');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC09','REGC','Registro IVA corrispettivi settembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC10','REGC','Registro IVA corrispettivi ottobre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC11','REGC','Registro IVA corrispettivi novembre'); 
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC12','REGC','Registro IVA corrispettivi dicembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGC99','REGC','Registro IVA corrispettivi unica/annuale');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV01','REGV','Registro IVA vendite gennaio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV02','REGV','Registro IVA vendite febbraio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV03','REGV','Registro IVA vendite marzo');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV04','REGV','Registro IVA vendite aprile');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV05','REGV','Registro IVA vendite maggio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV06','REGV','Registro IVA vendite giugno');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV07','REGV','Registro IVA vendite luglio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV08','REGV','Registro IVA vendite agosto');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV09','REGV','Registro IVA vendite settembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV10','REGV','Registro IVA vendite ottobre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV11','REGV','Registro IVA vendite novembre'); 
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV12','REGV','Registro IVA vendite dicembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('REGV99','REGV','Registro IVA vendite unica/annuale');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV01','CHIVA','Chiusura IVA gennaio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV02','CHIVA','Chiusura IVA febbraio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV03','CHIVA','Chiusura IVA marzo');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV04','CHIVA','Chiusura IVA aprile');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV05','CHIVA','Chiusura IVA maggio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV06','CHIVA','Chiusura IVA giugno');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV07','CHIVA','Chiusura IVA luglio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV08','CHIVA','Chiusura IVA agosto');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV09','CHIVA','Chiusura IVA settembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV10','CHIVA','Chiusura IVA ottobre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV11','CHIVA','Chiusura IVA novembre'); 
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV12','CHIVA','Chiusura IVA dicembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CHIV99','CHIVA','Chiusura IVA unica/annuale');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3601','CH36','Riepilogo chiusure IVA art 36 gennaio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3602','CH36','Riepilogo chiusure IVA art 36 febbraio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3603','CH36','Riepilogo chiusure IVA art 36 marzo');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3604','CH36','Riepilogo chiusure IVA art 36 aprile');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3605','CH36','Riepilogo chiusure IVA art 36 maggio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3606','CH36','Riepilogo chiusure IVA art 36 giugno');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3607','CH36','Riepilogo chiusure IVA art 36 luglio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3608','CH36','Riepilogo chiusure IVA art 36 agosto');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3609','CH36','Riepilogo chiusure IVA art 36 settembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3610','CH36','Riepilogo chiusure IVA art 36 ottobre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3611','CH36','Riepilogo chiusure IVA art 36 novembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3612','CH36','Riepilogo chiusure IVA art 36 dicembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('CH3699','CH36','Riepilogo chiusure IVA art 36 annuale/unica');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT01','LETINT','Comunicazione lettera d’intento gennaio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT02','LETINT','Comunicazione lettera d’intento febbraio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT03','LETINT','Comunicazione lettera d’intento marzo');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT04','LETINT','Comunicazione lettera d’intento aprile');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT05','LETINT','Comunicazione lettera d’intento maggio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT06','LETINT','Comunicazione lettera d’intento giugno');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT07','LETINT','Comunicazione lettera d’intento luglio');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT08','LETINT','Comunicazione lettera d’intento agosto');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT09','LETINT','Comunicazione lettera d’intento settembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT10','LETINT','Comunicazione lettera d’intento ottobre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT11','LETINT','Comunicazione lettera d’intento novembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT12','LETINT','Comunicazione lettera d’intento dicembre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('LINT99','LETINT','Comunicazione lettera d’intento annuale/unica');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('IVTR01','IVATR','Modello IVA TR primo trimestre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('IVTR02','IVATR','Modello IVA TR secondo trimestre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('IVTR03','IVATR','Modello IVA TR terzo trimestre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('IVTR04','IVATR','Modello IVA TR quarto trimestre');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('IVTR99','IVATR','Modello IVA TR annuale /unica');
INSERT INTO storm.tiposottomodello (id, idtipomodello, descrizione) VALUES 
('IVA74B','IVA74B','Modello IVA 74 BIS unica annuale');";
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Step 6 makes three PostgreSQL-only changes, each in its own try block that logs the
		/// exception and carries on, so one failure stops neither the others nor the conversion. On
		/// any other stack type it only writes the step message.
		/// </summary>
		private void Upd0006()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0006);
			if (_dbh.Connection.ConnectionStringInfo.DbStackType != DbStackType.PostgreSql)
				return;
			SmartCommand cmd = this._dbh.Connection.CreateCommand();
			try
			{
				// Guarded by ck_Exists, so a rerun finds the constraint and skips the ALTER. A
				// null tipoonorario still passes, because a CHECK rejects only rows where the
				// condition is false. An existing row with another letter makes the ALTER fail,
				// and the failure is logged.
				if (!_dbh.ck_Exists("ck_rigocontratto_tipoonorario", "studio", "rigocontratto"))
				{
					cmd.CommandText = @"ALTER TABLE studio.rigocontratto ADD CONSTRAINT ck_rigocontratto_tipoonorario CHECK(tipoonorario = 'F' OR tipoonorario = 'C')";
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{ _log.WriteMessage("Exception REceived. Log but continue"); _log.WriteException(ex, false); }
			try
			{
                // Drops fk_movimento_titolarecostiericavi only if it exists, and recreates the
                // same three-column link as fk_movimento_titolarecostiricavi with doNothing for
                // both actions. Once the old name is gone, later runs skip both statements.
                if (_dbh.FKExists("fk_movimento_titolarecostiericavi", "studio", "movimento", "studio", "titolarecostiricavi"))
                {
                    cmd.CommandText = @"ALTER TABLE studio.movimento DROP CONSTRAINT 
							fk_movimento_titolarecostiericavi";
                    cmd.ExecuteNonQuery();
                    _dbh.CreateFK("studio", "movimento", "idsoggettofatturantetcr, usernametcr, idstudiotcr", "studio", "titolarecostiricavi", "idsoggettofatturante, username, idstudio", "fk_movimento_titolarecostiricavi", DBHandler.DeleteCascadeAction.doNothing, DBHandler.UpdateCascadeAction.doNothing);
                }
			}
			catch (Exception ex)
			{ _log.WriteMessage("Exception REceived. Log but continue"); _log.WriteException(ex, false); }
			try
			{
                // Replaces uk_studio_trakemark with uk_studio_trademark on the trademark column
                // when the old name is found; a rerun does nothing. Duplicate trademark values
                // make the ADD fail, and the failure is caught and logged.
                if (_dbh.UK_Exists("uk_studio_trakemark", "cosmonet", "studio"))
                {
					cmd.CommandText = "ALTER TABLE cosmonet.studio DROP CONSTRAINT uk_studio_trakemark";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "ALTER TABLE cosmonet.studio ADD CONSTRAINT uk_studio_trademark UNIQUE (trademark)";
					cmd.ExecuteNonQuery();
                }
			}
			catch (Exception ex)
			{ _log.WriteMessage("Exception REceived. Log but continue"); _log.WriteException(ex, false); }
		}

		/// <summary>
		/// Step 5 holds a long list of PostgreSQL changes, each wrapped so that an exception is
		/// logged and the next change still runs. It also holds a short SQL Server list with no
		/// such wrapping. That list covers in one place the movimento key rename that Upd0006 does
		/// for PostgreSQL.
		/// </summary>
		private void Upd0005()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0005);
				// cmd stays null for stack types without a case; neither branch runs then, so
				// nothing uses it.
				SmartCommand cmd = null;
                switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
                {
                    case DbStackType.PostgreSql:
						//MIGRAZIONI SPECIFICHE PER POSTGRESQL
						cmd = this._dbh.Connection.CreateCommand();
						try
						{
							// Drop and create share this one try block, so a failed drop also
							// skips the create. When no old key exists, CreateFK still runs, so
							// the database gains fk_tipomodello_gruppo either way.
							if (_dbh.FKExists("fk_tipomodello_gruppo", "storm", "tipomodello", "storm", "gruppo"))
							{
								cmd.CommandText = "ALTER TABLE storm.tipomodello DROP CONSTRAINT fk_tipomodello_gruppo";
								cmd.ExecuteNonQuery();
							}
							
							_dbh.CreateFK("storm", "tipomodello", "idgruppo", "storm", "gruppo", "id", 
								"fk_tipomodello_gruppo"
								, DBHandler.DeleteCascadeAction.setNull, DBHandler.UpdateCascadeAction.restrict);
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception REceived. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							// DROP NOT NULL succeeds on an already nullable column in PostgreSQL,
							// so these run without a check. A missing table or column raises an
							// error, which is caught and logged.
							cmd.CommandText = @"ALTER TABLE studio.lavoromodellopratica ALTER COLUMN 
							idmodellopraticariferimento DROP NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception REceived. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							cmd.CommandText = @"ALTER TABLE studio.lavoromodellopratica ALTER COLUMN 
							idattivitariferimento DROP NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception REceived. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							cmd.CommandText = @"ALTER TABLE studio.lavoromodellopratica ALTER COLUMN
							idlavororiferimento DROP NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception REceived. Log but continue"); _log.WriteException(ex, false); }
						// Added only when ColumnExists reports the column missing, so a rerun
						// leaves it alone. It stays char(1) on PostgreSQL; only the SQL Server
						// side is retyped later, by Upd0010.
						if (!_dbh.ColumnExists("studio", "movimento", "tipologiamovimento"))
						{
							try
							{
								cmd.CommandText = "ALTER TABLE studio.movimento ADD COLUMN tipologiamovimento char(1) NULL";
								cmd.ExecuteNonQuery();
							}
							catch (Exception ex)
							{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						try
						{
							cmd.CommandText = @"ALTER TABLE studio.scadenzalavoro ALTER COLUMN
							codicescadenzagerarchia DROP NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							cmd.CommandText = @"ALTER TABLE studio.scadenzaattivita ALTER COLUMN
							codicescadenzagerarchia DROP NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						// The same guard as above, for studio.agenda.visibilita.
						if (!_dbh.ColumnExists("studio", "agenda", "visibilita"))
						{
							try
							{
								cmd.CommandText = @"ALTER TABLE studio.agenda ADD COLUMN 
								visibilita varchar(1) NULL";
								cmd.ExecuteNonQuery();
							}
							catch (Exception ex)
							{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						try
						{
							// TYPE varchar(30) converts the existing values in place. Any value
							// longer than 30 characters makes PostgreSQL reject the change, and
							// the failure is logged.
							cmd.CommandText = @"ALTER TABLE studio.rigocontratto ALTER COLUMN
							username TYPE varchar(30)";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							cmd.CommandText = @"ALTER TABLE studio.rigobozzatiporc ALTER COLUMN
							idmovimentocontratto DROP NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							cmd.CommandText = @"ALTER TABLE cosmonet.menuitem ALTER COLUMN
							enabled DROP NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							// The new default applies only to rows inserted later without a value.
							// Nulls already stored stay null.
							cmd.CommandText = @"ALTER TABLE cosmonet.menuitem ALTER COLUMN
							enabled SET DEFAULT true";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							// The default is set before NOT NULL, but a default does not fill
							// existing rows. So SET NOT NULL below still fails if any row already
							// holds null in modificato; the failure is logged and the column stays
							// nullable.
							cmd.CommandText = @"ALTER TABLE studio.movimentocontratto ALTER COLUMN
							modificato SET DEFAULT false";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							cmd.CommandText = @"ALTER TABLE studio.movimentocontratto ALTER COLUMN
							modificato SET NOT NULL";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							// char(10) pads shorter codes with spaces. A code longer than ten
							// non-space characters stops the retype, and the failure is logged.
							cmd.CommandText = @"ALTER TABLE studio.tipoattivitalavoro ALTER COLUMN
							codice TYPE char(10) ";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							cmd.CommandText = @"ALTER TABLE cosmonet.operatore ALTER COLUMN
							pwdencryption SET DEFAULT FALSE";
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						// Each constraint is dropped, when present, and recreated in separate try blocks.
						// If the drop fails, the create is still attempted under the same name.
						try
						{
							if (_dbh.FKExists("fk_scadenzalavoro_scadenzalavorogerarchia", "studio", "scadenzalavoro", "studio", "scadenzalavoro"))
							{
								cmd.CommandText = @"ALTER TABLE studio.scadenzalavoro DROP CONSTRAINT 
							fk_scadenzalavoro_scadenzalavorogerarchia";
								cmd.ExecuteNonQuery();
							}
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							// A self-referencing key. The four gerarchia columns of a
							// scadenzalavoro row point, by position, at idpratica, idattivita,
							// idlavoro and codicescadenza of another row in the same table, with
							// cascading delete and update.
							_dbh.CreateFK("studio", "scadenzalavoro", "idpraticagerarchia, idattivitagerarchia, idlavorogerarchia, codicescadenzagerarchia", "studio", "scadenzalavoro", "idpratica, idattivita, idlavoro, codicescadenza", 
								"fk_scadenzalavoro_scadenzalavorogerarchia"
								, DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							if (_dbh.FKExists("fk_scadenzalavoromodello_scadenzalavoromodellogerarchia", "studio", "scadenzalavoromodello", "studio", "scadenzalavoromodello"))
							{
								cmd.CommandText = @"ALTER TABLE studio.scadenzalavoromodello DROP CONSTRAINT 
							fk_scadenzalavoromodello_scadenzalavoromodellogerarchia";
								cmd.ExecuteNonQuery();
							}
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						try
						{
							// The same shape for scadenzalavoromodello, pairing idmodellogerarchia
							// with idmodellopratica and the other three columns by position.
							_dbh.CreateFK("studio", "scadenzalavoromodello", "idmodellogerarchia, idattivitagerarchia, idlavorogerarchia, codicescadenzagerarchia", "studio", "scadenzalavoromodello", "idmodellopratica, idattivita, idlavoro, codicescadenza", 
								"fk_scadenzalavoromodello_scadenzalavoromodellogerarchia"
								, DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						}
						catch (Exception ex)
						{ _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						// From here on the FKExists call sits outside the try blocks, so an
						// exception from the check itself is not caught here and reaches Update.
						// Inside each block, drop and create are separate. fk_ruolo_studio is
						// therefore attempted even if the drop failed, and when the old key is
						// absent neither statement runs.
						if(_dbh.FKExists("fk_ruolosoggetto_ruolo", "cosmonet", "ruolo","cosmonet", "studio"))
						{	
						    try
						    {
							    cmd.CommandText = "ALTER TABLE cosmonet.ruolo DROP CONSTRAINT fk_ruolosoggetto_ruolo";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    // The new key is created under a different name than the one
							    // dropped, so after one full run FKExists finds no
							    // fk_ruolosoggetto_ruolo and the block is skipped.
							    _dbh.CreateFK("cosmonet", "ruolo", "idstudio", "cosmonet", "studio", "id", 
								    "fk_ruolo_studio"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						// Five scadenzaattivitamodellotipo tables, with suffixes i, a, d, m and s,
						// get the same treatment. The key ending in _scadenzaattivita is replaced
						// by one ending in _scadenzaattivitamodello on the three shared columns,
						// with cascading delete and update.
						if(_dbh.FKExists("fk_scadenzaattivitamodellotipoi_scadenzaattivita", "studio", "scadenzaattivitamodellotipoi", "studio", "scadenzaattivitamodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzaattivitamodellotipoi DROP CONSTRAINT 
							fk_scadenzaattivitamodellotipoi_scadenzaattivita";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzaattivitamodellotipoi", "idmodellopratica, idattivita, codicescadenza", "studio", "scadenzaattivitamodello", "idmodellopratica, idattivita, codicescadenza", 
								    "fk_scadenzaattivitamodellotipoi_scadenzaattivitamodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzaattivitamodellotipoa_scadenzaattivita", "studio", "scadenzaattivitamodellotipoa", "studio", "scadenzaattivitamodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzaattivitamodellotipoa DROP CONSTRAINT 
							fk_scadenzaattivitamodellotipoa_scadenzaattivita";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzaattivitamodellotipoa", "idmodellopratica, idattivita, codicescadenza", "studio", "scadenzaattivitamodello", "idmodellopratica, idattivita, codicescadenza", 
								    "fk_scadenzaattivitamodellotipoa_scadenzaattivitamodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzaattivitamodellotipod_scadenzaattivita", "studio", "scadenzaattivitamodellotipod", "studio", "scadenzaattivitamodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzaattivitamodellotipod DROP CONSTRAINT 
							fk_scadenzaattivitamodellotipod_scadenzaattivita";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzaattivitamodellotipod", "idmodellopratica, idattivita, codicescadenza", "studio", "scadenzaattivitamodello", "idmodellopratica, idattivita, codicescadenza", 
								    "fk_scadenzaattivitamodellotipod_scadenzaattivitamodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzaattivitamodellotipom_scadenzaattivita", "studio", "scadenzaattivitamodellotipom", "studio", "scadenzaattivitamodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzaattivitamodellotipom DROP CONSTRAINT 
							fk_scadenzaattivitamodellotipom_scadenzaattivita";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzaattivitamodellotipom", "idmodellopratica, idattivita, codicescadenza", "studio", "scadenzaattivitamodello", "idmodellopratica, idattivita, codicescadenza", 
								    "fk_scadenzaattivitamodellotipom_scadenzaattivitamodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzaattivitamodellotipos_scadenzaattivita", "studio", "scadenzaattivitamodellotipos", "studio", "scadenzaattivitamodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzaattivitamodellotipos DROP CONSTRAINT 
							fk_scadenzaattivitamodellotipos_scadenzaattivita";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzaattivitamodellotipos", "idmodellopratica, idattivita, codicescadenza", "studio", "scadenzaattivitamodello", "idmodellopratica, idattivita, codicescadenza", 
								    "fk_scadenzaattivitamodellotipos_scadenzaattivitamodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.ck_Exists("ck_tipo_scadenzaattivita", "studio", "scadenzaattivitamodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzaattivitamodello DROP CONSTRAINT ck_tipo_scadenzaattivita";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzaattivitamodello ADD
						CONSTRAINT ck_tipo_scadenzaattivitamodello CHECK (tipo IN ('D', 'A', 'M', 'I', 'S'));";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						// Five scadenzalavoromodellotipo tables, with suffixes s, i, m, a and d,
						// get the same replacement. Here the key covers four columns, including
						// idlavoro, and points at scadenzalavoromodello.
						if(_dbh.FKExists("fk_scadenzalavoromodellotipos_scadenzalavoro", "studio", "scadenzalavoromodellotipos", "studio", "scadenzalavoromodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzalavoromodellotipos DROP CONSTRAINT 
							fk_scadenzalavoromodellotipos_scadenzalavoro";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzalavoromodellotipos", "idmodellopratica, idattivita, idlavoro, codicescadenza", "studio", "scadenzalavoromodello", "idmodellopratica, idattivita, idlavoro, codicescadenza", 
								    "fk_scadenzalavoromodellotipos_scadenzalavoromodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzalavoromodellotipoi_scadenzalavoro", "studio", "scadenzalavoromodellotipoi", "studio", "scadenzalavoromodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzalavoromodellotipoi DROP CONSTRAINT 
							fk_scadenzalavoromodellotipoi_scadenzalavoro";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzalavoromodellotipoi", "idmodellopratica, idattivita, idlavoro, codicescadenza", "studio", "scadenzalavoromodello", "idmodellopratica, idattivita, idlavoro, codicescadenza", 
								    "fk_scadenzalavoromodellotipoi_scadenzalavoromodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzalavoromodellotipom_scadenzalavoro", "studio", "scadenzalavoromodellotipom", "studio", "scadenzalavoromodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzalavoromodellotipom DROP CONSTRAINT 
							fk_scadenzalavoromodellotipom_scadenzalavoro";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzalavoromodellotipom", "idmodellopratica, idattivita, idlavoro, codicescadenza", "studio", "scadenzalavoromodello", "idmodellopratica, idattivita, idlavoro, codicescadenza", 
								    "fk_scadenzalavoromodellotipom_scadenzalavoromodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzalavoromodellotipoa_scadenzalavoro", "studio", "scadenzalavoromodellotipoa", "studio", "scadenzalavoromodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzalavoromodellotipoa DROP CONSTRAINT 
							fk_scadenzalavoromodellotipoa_scadenzalavoro";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzalavoromodellotipoa", "idmodellopratica, idattivita, idlavoro, codicescadenza", "studio", "scadenzalavoromodello", "idmodellopratica, idattivita, idlavoro, codicescadenza", 
								    "fk_scadenzalavoromodellotipoa_scadenzalavoromodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						if(_dbh.FKExists("fk_scadenzalavoromodellotipod_scadenzalavoro", "studio", "scadenzalavoromodellotipod", "studio", "scadenzalavoromodello"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.scadenzalavoromodellotipod DROP CONSTRAINT 
							fk_scadenzalavoromodellotipod_scadenzalavoro";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "scadenzalavoromodellotipod", "idmodellopratica, idattivita, idlavoro, codicescadenza", "studio", "scadenzalavoromodello", "idmodellopratica, idattivita, idlavoro, codicescadenza", 
								    "fk_scadenzalavoromodellotipod_scadenzalavoromodello"
								    , DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						// Each of weboperation, docoperation and exeoperation gets its id key to
						// cosmonet.operation.id recreated, with cascading delete and update. The
						// old names passed to FKExists differ from the new ones, so once a run
						// succeeds these blocks are skipped.
						if (_dbh.FKExists("fk_webeoperation_operation", "cosmonet", "weboperation", "cosmonet", "operation"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE cosmonet.weboperation DROP CONSTRAINT 
							fk_webeoperation_operation";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("cosmonet", "weboperation", "id", "cosmonet", "operation", "id", 
								    "fk_weboperation_operation", DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						// PostgreSQL looks for fk_gestionestudio_studio, while the SQL Server
						// branch looks for fk_produttivitaoraria_studio. Both replace it with
						// fk_produttivitaoraria_gestionestudio, passing deleteCascade and
						// doNothing.
						if (_dbh.FKExists("fk_gestionestudio_studio", "studio", "produttivitaoraria", "studio", "gestionestudio"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE studio.produttivitaoraria DROP CONSTRAINT 
							fk_gestionestudio_studio";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("studio", "produttivitaoraria", "idstudio", "studio", "gestionestudio", "idstudio", "fk_produttivitaoraria_gestionestudio", DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.doNothing);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
                        if(_dbh.FKExists("fk_codeoperation_operation", "cosmonet", "docoperation", "cosmonet", "operation"))
                        {						
 						    try
						    {
							    cmd.CommandText = @"ALTER TABLE cosmonet.docoperation DROP CONSTRAINT 
							fk_codeoperation_operation";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("cosmonet", "docoperation", "id", "cosmonet", "operation", "id", 
								    "fk_docoperation_operation", DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
                        if (_dbh.FKExists("fk_exeoepration_operation", "cosmonet", "exeoperation", "cosmonet", "operation"))
						{
						    try
						    {
							    cmd.CommandText = @"ALTER TABLE cosmonet.exeoperation DROP CONSTRAINT 
							fk_exeoepration_operation";
							    cmd.ExecuteNonQuery();
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						    try
						    {
							    _dbh.CreateFK("cosmonet", "exeoperation", "id", "cosmonet", "operation", "id", 
								    "fk_exeoperation_operation", DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.updateCascade);
						    }
						    catch (Exception ex)
						    { _log.WriteMessage("Exception Received. Log but continue"); _log.WriteException(ex, false); }
						}
						break;
					// SQL Server list. Every statement runs outside any try block, so the first
					// error leaves this method, and Update rolls back and rethrows.
					case DbStackType.MicrosoftSqlServerTCP:
						//MIGRAZIONI SPECIFICHE PER IL M$SQLEXPRESS
						cmd = this._dbh.Connection.CreateCommand();
						if (!_dbh.ColumnExists("studio", "movimento", "tipologiamovimento"))
						{
							// Added as char(1) here; Upd0010 later redefines it as nchar(1) on SQL
							// Server.
							cmd.CommandText = "ALTER TABLE studio.movimento ADD tipologiamovimento char(1) NULL";
							cmd.ExecuteNonQuery();
						}
						// Runs without a guard. If ck_rigocontratto_tipoonorario already exists,
						// or a row holds a tipoonorario other than 'F', 'C' or null, the ALTER
						// fails and the conversion rolls back.
						cmd.CommandText = @"ALTER TABLE studio.rigocontratto ADD CONSTRAINT ck_rigocontratto_tipoonorario CHECK(tipoonorario = 'F' OR tipoonorario = 'C')";
						cmd.ExecuteNonQuery();
                        // The same rename of the movimento key that Upd0006 does on PostgreSQL,
                        // guarded here only by FKExists.
                        if(_dbh.FKExists("fk_movimento_titolarecostiericavi", "studio", "movimento", "studio", "titolarecostiricavi"))
                        {
						cmd.CommandText = @"ALTER TABLE studio.movimento DROP CONSTRAINT 
							fk_movimento_titolarecostiericavi";
						cmd.ExecuteNonQuery();
						_dbh.CreateFK("studio", "movimento", "idsoggettofatturantetcr, usernametcr, idstudiotcr", "studio", "titolarecostiricavi", "idsoggettofatturante, username, idstudio", 
						"fk_movimento_titolarecostiricavi"
						, DBHandler.DeleteCascadeAction.doNothing, DBHandler.UpdateCascadeAction.doNothing);
                        }
                        // Unlike the other statements in this branch, this pair runs only when the
                        // old key is found, so a rerun after the rename skips it.
                        if (_dbh.FKExists("fk_produttivitaoraria_studio", "studio", "produttivitaoraria", "studio", "gestionestudio"))
						{
						    cmd.CommandText = @"ALTER TABLE studio.produttivitaoraria DROP CONSTRAINT 
							fk_produttivitaoraria_studio";
						    cmd.ExecuteNonQuery();
						    _dbh.CreateFK("studio", "produttivitaoraria", "idstudio", "studio", "gestionestudio", "idstudio", "fk_produttivitaoraria_gestionestudio", DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.doNothing);
						}
                        break;
                }
        }
		/// <summary>
		/// Contains no statements. Step 1 therefore changes nothing, and a stored counter of 0
		/// leads to the same work as a counter of 1.
		/// </summary>
		private void Upd0001()
		{
		}

        /// <summary>
        /// Step 2 adds a one-character stato column to studio.rigobozza when ColumnExists reports
        /// it missing. The check comes before the stack switch, so a rerun does nothing on either
        /// stack.
        /// </summary>
        private void Upd0002()
        {
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0002);
            if (!_dbh.ColumnExists("studio", "rigobozza", "stato"))
            {
                switch (_dbh.Connection.ConnectionStringInfo.DbStackType)
                {
                    case DbStackType.PostgreSql:
                        SmartCommand cmdNew = this._dbh.Connection.CreateCommand();
                        cmdNew.CommandText = "ALTER TABLE studio.rigobozza ADD COLUMN stato varchar(1) NULL";
                        cmdNew.Parameters.Clear();
                        cmdNew.ExecuteNonQuery();
                        break;
                    case DbStackType.MicrosoftSqlServerTCP:
						SmartCommand cmdMs = this._dbh.Connection.CreateCommand();
                        // There is no NULL keyword here, so the nullability of stato follows the
                        // SQL Server session's default-null setting, while the PostgreSQL branch
                        // states NULL explicitly.
                        cmdMs.CommandText = "ALTER TABLE studio.rigobozza ADD stato varchar(1)";
                        cmdMs.Parameters.Clear();
                        cmdMs.ExecuteNonQuery();
                        break;
                    default:
                        return;
                }
            }
        }
		#endregion Update procedures
    }
}
