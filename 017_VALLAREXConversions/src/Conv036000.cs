/*
 * Brings the database to internal level 4 of release 03.60.00 inside one transaction. Update reads
 * the stored version string and the internal counter, then runs the four steps in numeric order:
 * all of them when the stored version is not "03.60.00", otherwise only those numbered above the
 * counter. Step 4 alters movimentosospeso, which step 1 creates, so the order matters. SetVer
 * places INTERN and NOTE before the commit and base.Update. Any exception rolls back every step
 * already run, is logged and is rethrown.
 */
using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Text;

using VALLAREX.DataAccess.Core;
using Locale = VALLAREX.Conversions.Locale;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Upgrade software verso ver. 3.60
	/// </summary>
	class Conv036000 : Conversion,IConversion
	{
		//costante: identifica il numero corrente dell'aggiornamento del DBInterno (il tag Internal nella tabella cosmonet.config)
		private const int INTERNAL_BUILD = 4;
		//costante: identifica il messaggio di versione del DBInterno da memorizzare nel tag Note della tabella cosmonet.config
		private const string VER_NOTE = "Aggiornamento release 3.60";
		public Conv036000() { SetVer(); }

		public Conv036000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { SetVer(); }

		private void SetVer()
		{
			//versione interna
			INTERN = INTERNAL_BUILD;
			//nota sulla versione interna
			NOTE = VER_NOTE;
		}
		public override bool Update()
		{
			bool mrv = false;
			try
			{
				CosmoDB mCosmoDB = CosmoDB.CreateCosmoDB(_dbh, _log);
				string mVersion = mCosmoDB.GetVersion();
				int mInt = mCosmoDB.Internal();

				this._SmartTransaction = this._dbh.BeginTransaction();
				// Example: a database at "03.60.00" with counter 2 skips this branch and runs only
				// Upd0003 and Upd0004, while a database at any other version string runs all four.
				if (mVersion != "03.60.00")
				{
					Upd0001();
					Upd0002();
					Upd0003();
					Upd0004();
				}
				else
				{
					if (mInt < 1)
						Upd0001();
					if (mInt < 2)
						Upd0002();
					if (mInt < 3)
						Upd0003();
					if (mInt < 4)
						Upd0004();
				}

				//imposta nuova versione
				SetVer();

				this._SmartTransaction.Commit();
				// base.Update runs after the commit, with INTERN = 4 and this release's note
				// already set by SetVer.
				base.Update();
			}
			catch (Exception ex)
			{
				// A failure before the commit undoes the schema changes of every step already run
				// in this transaction.
				this._SmartTransaction.Rollback();
				_log.WriteException(ex);

				throw;
			}
			// mrv is never changed, so Update returns false whenever it returns, and failures
			// surface only as the rethrown exception.
			return mrv;
		}

		//aggiunta campi e tabelle per produttività oraria e sospesi
		private void Upd0001()
		{
			_log.WriteMessage("Aggiornamento DB interno 0001...");
			System.Text.StringBuilder mSB = new System.Text.StringBuilder();
			
			//aggiungo campo produttivitaoraria in studio.pratica se non già presente
			mSB.Append("SELECT count(*) FROM information_schema.columns ");
			// The table_catalog filter ties each column check to the database named cosmo.
			mSB.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			mSB.Append("AND table_name = 'pratica' AND column_name = 'produttivitaoraria'");

			// Each guard counts matching rows in information_schema. PostgreSQL returns count(*)
			// as bigint, hence the cast to long. Zero means the column is missing, so running this
			// part again adds nothing.
			SmartCommand mSC = _dbh.GetCommand(mSB.ToString());
			mSC.CommandText = mSB.ToString();
			if ((long)mSC.ExecuteScalar() == 0)
			{
				mSB = new System.Text.StringBuilder();
				mSB.Append("ALTER TABLE studio.pratica ADD COLUMN produttivitaoraria decimal(12,2) NULL");

				mSC.CommandText = mSB.ToString();
				mSC.Parameters.Clear();
				mSC.ExecuteNonQuery();
			}
			
			//aggiungo campo gestioneproduttivitaoraria in studio.gestionestudio se non già presente
			mSB = new System.Text.StringBuilder();
			mSB.Append("SELECT count(*) FROM information_schema.columns ");
			mSB.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			mSB.Append("AND table_name = 'gestionestudio' AND column_name = 'gestioneproduttivitaoraria'");

			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.CommandText = mSB.ToString();
			if ((long)mSC.ExecuteScalar() == 0)
			{
				mSB = new System.Text.StringBuilder();
				mSB.Append("ALTER TABLE studio.gestionestudio ADD COLUMN gestioneproduttivitaoraria boolean NOT NULL DEFAULT false");

				mSC.CommandText = mSB.ToString();
				mSC.Parameters.Clear();
				mSC.ExecuteNonQuery();
			}

			//studio.produttivitaoraria se non già presente
			mSB = new System.Text.StringBuilder();
			// This guard looks in information_schema.tables with no table_catalog filter, unlike
			// the column checks. It reuses the previous command with only its text replaced.
			mSB.Append("SELECT count(*) FROM information_schema.tables ");
			mSB.Append("WHERE table_schema = 'studio' AND table_name = 'produttivitaoraria'");

			//esegue lo script di creazione della tabella
			mSC.CommandText = mSB.ToString();			
			if ((long)mSC.ExecuteScalar() == 0)
			{
				mSB = new System.Text.StringBuilder();
				// One command text carries three statements separated by semicolons: the table,
				// its owner and its grants. The unique constraint allows one row per studio and
				// year, and deleting a gestionestudio row deletes its rows here through ON DELETE
				// CASCADE.
				mSB.Append("CREATE TABLE studio.produttivitaoraria( ");
					mSB.Append("id serial NOT NULL,");
					mSB.Append("idstudio varchar(10) NOT NULL ,");
					mSB.Append("anno integer NOT NULL,");
					mSB.Append("valore decimal(12,2),");
					mSB.Append("CONSTRAINT pk_produttivitaoraria PRIMARY KEY (id),");
					mSB.Append("CONSTRAINT fk_gestionestudio_studio FOREIGN KEY (idstudio) ");
					mSB.Append("REFERENCES studio.gestionestudio (idstudio) MATCH SIMPLE ");
					mSB.Append("ON DELETE CASCADE, ");
					mSB.Append("CONSTRAINT un_produttivitaoraria UNIQUE(idstudio,anno) ");
					mSB.Append(") ");
				mSB.Append("WITHOUT OIDS; ");
				mSB.Append("ALTER TABLE studio.produttivitaoraria OWNER TO wkiadmin; ");
				mSB.Append("GRANT ALL ON TABLE studio.produttivitaoraria TO wkiadmin; ");
				mSB.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.produttivitaoraria TO GROUP wkigroup ;");
				mSC.CommandText = mSB.ToString();
				mSC.ExecuteNonQuery();
			}

			//creo tabella studio.sospeso
			mSB = new System.Text.StringBuilder();
			// sospeso and movimentosospeso are created with no existence check, so this part
			// depends on the counter gate in Update to run only once. If either table exists,
			// CREATE TABLE throws and the whole upgrade rolls back.
			mSB.Append("CREATE TABLE studio.sospeso( ");
			mSB.Append("id serial NOT NULL,");
			mSB.Append("idstudio varchar(10),");
			mSB.Append("idcliente varchar(7),");
			mSB.Append("username varchar(30),");
			mSB.Append("tipo varchar(2),");
			mSB.Append("oggetto varchar(120),");
			mSB.Append("dataapertura timestamp,");
			mSB.Append("datachiusura timestamp,");
			mSB.Append("idpratica int4,");
			mSB.Append("allegato varchar(2000),");
			mSB.Append("CONSTRAINT pk_sospeso PRIMARY KEY (id),");
			mSB.Append("CONSTRAINT fk_sospeso_cliente FOREIGN KEY (idstudio, idcliente) ");
			mSB.Append("REFERENCES studio.cliente (idstudio, id) MATCH SIMPLE ");
			mSB.Append(") ");
			mSB.Append("WITHOUT OIDS; ");
			mSB.Append("ALTER TABLE studio.sospeso OWNER TO wkiadmin; ");
			mSB.Append("GRANT ALL ON TABLE studio.sospeso TO wkiadmin; ");
			mSB.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.sospeso TO GROUP wkigroup ;");
			mSC.CommandText = mSB.ToString();
			mSC.ExecuteNonQuery();

			//creo tabella studio.movimentosospeso
			mSB = new System.Text.StringBuilder();
			// movimentosospeso must follow sospeso, since its foreign key references sospeso (id).
			// ON DELETE CASCADE removes the movements together with their sospeso.
			mSB.Append("CREATE TABLE studio.movimentosospeso( ");
				mSB.Append("id serial NOT NULL, ");
				mSB.Append("idsospeso int4, ");
				mSB.Append("data timestamp, ");
				mSB.Append("username varchar(30) NOT NULL, ");
				mSB.Append("contatto varchar(200), ");
				mSB.Append("descrizione varchar(2000), ");
				mSB.Append("CONSTRAINT pk_movimentosospeso PRIMARY KEY (id), ");
				mSB.Append("CONSTRAINT fk_movimentosospeso_sospeso FOREIGN KEY (idsospeso) ");
				mSB.Append("REFERENCES studio.sospeso (id) MATCH SIMPLE ");
				mSB.Append("ON DELETE CASCADE ");
				mSB.Append(")  ");
			mSB.Append("WITHOUT OIDS; ");
			mSB.Append("ALTER TABLE studio.movimentosospeso OWNER TO wkiadmin; ");
			mSB.Append("GRANT ALL ON TABLE studio.movimentosospeso TO wkiadmin; ");
			mSB.Append("GRANT SELECT, UPDATE, INSERT, DELETE ON TABLE studio.movimentosospeso TO GROUP wkigroup ;");
			mSC.CommandText = mSB.ToString();
			mSC.ExecuteNonQuery();
		}
		/// <summary>
		/// Inserisce nuovo applicativo in cosmonet.Applicativo
		/// per impostazione nuovi diritti su gestione estratti conto.
		/// </summary>
		private void Upd0003()
		{
			_log.WriteMessage("Aggiornamento DB interno 0003...");
			
			System.Text.StringBuilder mSB = new System.Text.StringBuilder();
			// No existence check precedes this insert, so it relies on Update calling Upd0003 only
			// while the counter is below 3.
			mSB.Append("INSERT INTO cosmonet.applicativo (idservizio, id, tipo, denominazione, ");
			mSB.Append("descrizione, folderapplidir1) ");
			mSB.Append("VALUES('SERVIZI', 'estcon', 'R', 'Partite Aperte / Saldaconto', ");
			mSB.Append("'Partite Aperte / Saldaconto', 'estcon')");

			VALLAREX.DataAccess.Core.SmartCommand mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();

		}

		/// <summary>
		/// Aggiunge campo idstudio in tabella studio.movimentosospeso
		/// per la gestione multiutenza di determinati tipi di movimento.
		/// Aggiunge foreign key.
		/// </summary>
		private void Upd0004()
		{
			_log.WriteMessage("Aggiornamento DB interno 0004...");

			// verifica se idstudio già presente
			System.Text.StringBuilder mSB = new System.Text.StringBuilder();
			mSB.Append("SELECT count(*) FROM information_schema.columns ");
			mSB.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			mSB.Append("AND table_name = 'movimentosospeso' AND column_name = 'idstudio'");

			VALLAREX.DataAccess.Core.SmartCommand mSC = _dbh.GetCommand(mSB.ToString());
			mSC.CommandText = mSB.ToString();
			if ((long)mSC.ExecuteScalar() == 0)
			{
				// aggiunge campo e foreign key
				mSB = new System.Text.StringBuilder();
				// The column is NOT NULL with no default, which PostgreSQL accepts only while
				// movimentosospeso has no rows.
				mSB.Append("ALTER TABLE studio.movimentosospeso ADD COLUMN idstudio varchar(10) NOT NULL");
				mSC.CommandText = mSB.ToString();
				mSC.Parameters.Clear();
				mSC.ExecuteNonQuery();

				// The foreign key names idstudio, so it has to come after the column addition. The
				// line breaks and tabs inside the text are only whitespace to SQL.
				String mForeignKey =  "ALTER TABLE studio.movimentosospeso \r\n" +
						"\t\t\t\t\t\tADD CONSTRAINT fk_movimentosospeso_operatoregestionestudio FOREIGN KEY (username,idstudio) \r\n" +
						"\t\t\t\t\t\tREFERENCES studio.operatoregestionestudio (username,idstudio) MATCH SIMPLE";
				mSC.CommandText = mForeignKey;
				mSC.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Widens descrizione to varchar(255) on seven tables, and Update calls it second although
		/// it is declared last. These statements carry no existence checks and assume each table
		/// and column is present.
		/// </summary>
		private void Upd0002()
		{
			_log.WriteMessage("Aggiornamento DB interno 0002...");
			
			System.Text.StringBuilder mSB=null;
			
			SmartCommand mSC=null;

			//cambio tipologia dei campi di testo per tutti quegli oggetti che generano code su SQLServer
			mSB = new System.Text.StringBuilder();
			mSB.Append("ALTER TABLE studio.modellopratica ALTER COLUMN descrizione TYPE varchar(255)");
			// Each statement gets a fresh command from GetCommand instead of reusing one by
			// changing its text.
			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();

			mSB = new System.Text.StringBuilder();
			mSB.Append("ALTER TABLE studio.attivitamodellopratica ALTER COLUMN descrizione TYPE varchar(255)");
			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();
			
			mSB = new System.Text.StringBuilder();
			mSB.Append("ALTER TABLE studio.lavoromodellopratica ALTER COLUMN descrizione TYPE varchar(255) ");
			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();
			
			mSB = new System.Text.StringBuilder();
			mSB.Append("ALTER TABLE studio.pratica ALTER COLUMN descrizione TYPE varchar(255) ");
			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();

			mSB = new System.Text.StringBuilder();
			mSB.Append("ALTER TABLE studio.attivitapratica ALTER COLUMN descrizione TYPE varchar(255) ");
			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();
			
			mSB = new System.Text.StringBuilder();
			mSB.Append("ALTER TABLE studio.lavoropratica ALTER COLUMN descrizione TYPE varchar(255) ");
			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();

			mSB = new System.Text.StringBuilder();
			mSB.Append("ALTER TABLE studio.contratto ALTER COLUMN descrizione TYPE varchar(255)");
			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.ExecuteNonQuery();
		}

	}
}
