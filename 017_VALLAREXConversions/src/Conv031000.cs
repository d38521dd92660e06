/*
 * Upgrades the database to release 3.10 internal build 5 in five numbered steps inside one
 * transaction, then records the version through the base class. Update reads the stored version
 * and internal build to decide which steps still need to run. The steps add a boolean column to
 * studio.pratica, rebuild the ORGSTU application rows, add and then rename the BONFIS application
 * row, and finally repeat the column check. Any failure rolls back the transaction, is logged and
 * is rethrown.
 */
using System;
using System.Text;

using VALLAREX.DataAccess.Core;
using VALLAREX.Utils;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Summary description for Conv031000.
	/// </summary>
	internal class Conv031000 : Conversion, IConversion
	{
		// 01. Base constructors ----------------------------------------------
		public Conv031000() 
		{
			this.SetVer();
		}

		public Conv031000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog)
		{
			this.SetVer();
		}

		/// <summary>
		/// Matches the number of steps: Update's build thresholds end at 5, so a database already
		/// at build 5 runs no step.
		/// </summary>
		private const int		INTERNAL_BUILD	= 5;
		private const string	VER_NOTE		= "Aggiornamento release 3.10";

		private void SetVer()
		{
			this.MAJOR		= 3;
			this.MINOR		= 10;
			this.BUILD		= 0;
			this.INTERN		= INTERNAL_BUILD;
			this.NOTE		= VER_NOTE;
		}

		/// <summary>
		/// Returns abort, which stays false on success; failures leave by the rethrown exception
		/// instead.
		/// </summary>
		public override bool Update()
		{
			bool					abort;
			CosmoDB					cosmoDb;
			string					version;
			int						internalBuild = -1;

			abort = false;

			try
			{
				cosmoDb			= CosmoDB.CreateCosmoDB(_dbh, _log);
				version			= cosmoDb.GetVersion();
				internalBuild	= cosmoDb.Internal();

				_SmartTransaction	= _dbh.BeginTransaction();

				// Any version other than 3.10.00 runs every step; at 3.10.00 only the steps after
				// the stored build run. For example, build 3 runs Upd0004 and Upd0005 only.
				if (version != "03.10.00")
				{
					this.Upd0001();
					this.Upd0002();
					this.Upd0003();
					this.Upd0004();
					this.Upd0005();
				}
				else
				{
					if (internalBuild < 1)		this.Upd0001();
					if (internalBuild < 2)		this.Upd0002();
					if (internalBuild < 3)		this.Upd0003();
					if (internalBuild < 4)		this.Upd0004();
					if (internalBuild < 5)		this.Upd0005();
				}

				// Called again so the version fields hold 3.10.0, build 5, when the commit and
				// base.Update follow.
				this.SetVer();
				_SmartTransaction.Commit();

				// Runs only after the commit, so it is outside the transaction.
				base.Update();
			}
			catch (Exception ex)
			{
				// Undoes every step already executed in this run, so a partly applied build is not
				// kept.
				_SmartTransaction.Rollback();
				_log.WriteException(ex);
				throw;
			}
			
			return abort;
		}

		private void Upd0001()
		{
			SmartCommand			command;

			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0001);

			StringBuilder	sql	= new StringBuilder();

			sql.Append("SELECT count(*) FROM information_schema.columns ");
			sql.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			sql.Append("AND table_name = 'pratica' AND column_name = 'personalizzacostiricavi'");

			command = _dbh.GetCommand(sql.ToString());

			// The column is added only when information_schema reports it missing, so rerunning
			// the step has no effect.
			if ((Int64)command.ExecuteScalar() == 0)
			{
				sql = new StringBuilder();
					
				// The column is added as nullable with a default, every row is set to false, and
				// only then is NOT NULL applied, so existing rows never break the constraint.
				sql.Append("ALTER TABLE studio.pratica ADD COLUMN personalizzacostiricavi boolean NULL DEFAULT false; ");
				sql.Append("UPDATE studio.pratica SET personalizzacostiricavi = false; ");
				sql.Append("ALTER TABLE studio.pratica ALTER COLUMN personalizzacostiricavi SET NOT NULL;");

				command.CommandText = sql.ToString();
				command.ExecuteNonQuery();

			}
		}

		private void Upd0002()
		{
			SmartCommand			command;
			int						i;
			string[,]				appNames;

			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0002);

			appNames	= new string[8,3];

			appNames[0,0]	= "ORGSTU";		appNames[0,1]	= "PARTAB";		appNames[0,2]	= "Parametri e tabelle";
			appNames[1,0]	= "ORGSTU";		appNames[1,1]	= "GESPRI";		appNames[1,2]	= "Gestione privacy";
			appNames[2,0]	= "ORGSTU";		appNames[2,1]	= "CONCLI";		appNames[2,2]	= "Configurazione clienti";
			appNames[3,0]	= "ORGSTU";		appNames[3,1]	= "GESMOD";		appNames[3,2]	= "Gestione modelli di pratica";
			appNames[4,0]	= "ORGSTU";		appNames[4,1]	= "GESPRA";		appNames[4,2]	= "Gestione pratiche";
			appNames[5,0]	= "ORGSTU";		appNames[5,1]	= "ORGCON";		appNames[5,2]	= "Organizzazione e controllo";
			appNames[6,0]	= "ORGSTU";		appNames[6,1]	= "STATIS";		appNames[6,2]	= "Statistiche";
			appNames[7,0]	= "ORGSTU";		appNames[7,1]	= "QRYREP";		appNames[7,2]	= "Query e report";

			StringBuilder	sql	= new StringBuilder();

			sql.Append("SELECT count(*) FROM cosmonet.applicativo WHERE idservizio = 'ORGSTU'");

			command = _dbh.GetCommand(sql.ToString());

			// All existing ORGSTU rows are deleted first, so the inserts below leave exactly these
			// eight applications whatever was there before.
			if ((Int64)command.ExecuteScalar() != 0)
			{
				sql = new StringBuilder();

				sql.Append("DELETE FROM cosmonet.applicativo WHERE idservizio = 'ORGSTU'");

				command.CommandText = sql.ToString();
				command.ExecuteNonQuery();
			}

			sql = new StringBuilder();

			sql.Append("INSERT INTO cosmonet.applicativo (idservizio, id, tipo, denominazione, descrizione) ");
			sql.Append("VALUES (:serid, :appid, 'N', :text, :desc)");

			command.CommandText = sql.ToString();

			// The same command is reused, so leftover parameters are cleared before the four named
			// ones are added for the loop.
			command.Parameters.Clear();
			command.Parameters.Add(command.CreateParameter("serid", SmartDbType.VarChar));
			command.Parameters.Add(command.CreateParameter("appid", SmartDbType.VarChar));
			command.Parameters.Add(command.CreateParameter("text", SmartDbType.VarChar));
			command.Parameters.Add(command.CreateParameter("desc", SmartDbType.VarChar));

			for (i = 0; i < appNames.GetLength(0); i++)
			{
				command.Parameters["serid"].Value	= appNames[i,0];
				command.Parameters["appid"].Value	= appNames[i,1];
				command.Parameters["text"].Value	= appNames[i,2];
				// The description is written with the same text as the name.
				command.Parameters["desc"].Value	= appNames[i,2];

				command.ExecuteNonQuery();
			}
		}

		private void Upd0003()
		{
			SmartCommand			command;

			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0003);

			StringBuilder	sql	= new StringBuilder();

			sql.Append("SELECT count(*) FROM cosmonet.applicativo WHERE idservizio = 'SERVIZI' and id = 'BONFIS'");

			command = _dbh.GetCommand(sql.ToString());

			// Inserts the row only when no uppercase BONFIS row exists.
			if ((Int64)command.ExecuteScalar() == 0)
			{
				sql = new StringBuilder();

				sql.Append("INSERT INTO cosmonet.applicativo (idservizio, id, tipo, denominazione, descrizione, ");
				sql.Append("folderapplidir1, folderapplidir2, folderapplidir3) VALUES ('SERVIZI', 'BONFIS', 'R', ");
				sql.Append("'Bonus Fiscale', 'Bonus Fiscale', '_red', NULL, NULL);");

				command.CommandText = sql.ToString();
				command.ExecuteNonQuery();
			}
		}

		private void Upd0004()
		{
			SmartCommand			command;

			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0004);

			StringBuilder	sql	= new StringBuilder();

			// Changes the id to lowercase without any check. It must run after Upd0003, because
			// Upd0003 looks for the uppercase id.
			sql.Append("UPDATE cosmonet.applicativo SET id = 'bonfis' WHERE idservizio = 'SERVIZI' and id = 'BONFIS'");

			command = _dbh.GetCommand(sql.ToString());
			command.ExecuteNonQuery();
		}

		private void Upd0005()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0005);

			// Repeats the column step; when Upd0001 has already run in the same pass, its
			// existence check makes this call a no-op.
			this.Upd0001();
		}
	}
}
