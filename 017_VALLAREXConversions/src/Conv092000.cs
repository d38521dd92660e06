using System;

using VALLAREX.DataAccess.Core;
using Locale = VALLAREX.Conversions.Locale;

namespace VALLAREX.Conversions
{
	class Conv092000 : Conversion, IConversion
	{
		public Conv092000() { }

		public Conv092000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { }

		public override bool Update()
		{
			using (new Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				bool mrv = false;
				try
				{
					// The first pass stops before internal 8 so the deltas 0 to 7 run before the
					// in-code step 8.
					this._SmartTransaction = this._dbh.BeginTransaction();

					UpdateViaEmbeddedDeltasScripts(8);

					base.Update();

					int mInt = this._cosmo.Internal();
					string mVersion = _cosmo.GetVersion();
					// Step 8 runs when the database is on another release or below internal 8 on
					// this one, then records internal 8 before the remaining deltas run.
					if (mVersion != "09.20.00" || mInt < 8)
					{
						Upd0008();
						INTERN = 8;
						NOTE = "Aggiornamento release 09.20.00";
						base.Update();
					}
					// Second pass picks up scripts above the internal just recorded, so internal 8
					// is not repeated.
					UpdateViaEmbeddedDeltasScripts();

					base.Update();
					this._SmartTransaction.Commit();

				}
				catch (Exception ex)
				{
					_log.WriteException(ex);
					if (this._SmartTransaction != null)
						this._SmartTransaction.Rollback();
						
					throw;
				}
				return mrv;
			}
		}

		/// <summary>
		/// Imposta RECOVERY MODEL a SIMPLE per contenere
		/// le dimesioni del file di log (solo SQL Server)
		/// </summary>
		private void Upd0008()
		{
			using (new Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				if (this._dbh.Connection.ConnectionStringInfo.DbEngineType == DataAccess.Core.DbEngineType.SQLServer)
				{
					// ALTER DATABASE is refused inside a transaction, and the upgrade's is open: the
					// statement runs on a connection of its own.
					using (SmartConnection mConn = new SmartConnection(_dbh.Connection.ConnectionStringInfo))
					{
						mConn.Open();
						SmartCommand mSC = mConn.CreateCommand();

						// Closing brackets are doubled so a database name containing "]" stays inside
						// the bracketed identifier.
						mSC.CommandText = "ALTER DATABASE [" + _dbh.Connection.Database.Replace("]", "]]") + "] SET RECOVERY " + "SIMPLE";
						mSC.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
