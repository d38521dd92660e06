/*
 * Upgrades to release 10.70.00 by applying the embedded delta scripts and then, when the stored
 * version reads exactly 10.70.00, making sure cosmonet.tempiadempimenti has a nullable varchar(50)
 * pathsis column before the version is recorded. Everything runs in one transaction that is rolled
 * back on any exception, which is then rethrown.
 */
#region Using directives
using System;
using VALLAREX.DataAccess.Core;
using VALLAREX.Utils.Trace;
using System.Diagnostics;
#endregion


namespace VALLAREX.Conversions
{

	/// <summary>
	/// Descrizione di riepilogo per Conv107000.
	/// </summary>
	internal class Conv107000 : Conversion, IConversion
	{

		#region Costruttore/distruttore

		/// <summary>
		/// Used without arguments, the object needs CosmoInstance before Update can reach the
		/// database.
		/// </summary>
		public Conv107000()
		{
			
		}

		public Conv107000(DBHandler pDBH, LogWriter pLog)
			: base(pDBH, pLog)
		{
		}

        #endregion


		#region Metodi

        public override bool Update()
		{
            using (TraceContext tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                bool result = false;
                try
                {
                    _SmartTransaction = _dbh.BeginTransaction();
                    UpdateViaEmbeddedDeltasScripts();
                    string v = _cosmo.GetVersion();
                    _cosmo.Internal();

                    // The comparison is an exact string match, so any other stored version text
                    // skips the column check.
                    if (v == "10.70.00")
                        Upd0001();

                    base.Update();
                    _SmartTransaction.Commit();
                }
                catch (Exception ex)
                {
                    _log.WriteException(ex);
                    if (_SmartTransaction != null)
                    {
                        _SmartTransaction.Rollback();
                    }
                    throw;
                }
                return result;
            }
        }

        private void Upd0001()
        {
            // Counts matching columns first so the ALTER runs only when pathsis is absent, which
            // lets this step be repeated without error.
            SmartCommand dbc = _dbh.Connection.CreateCommand("SELECT cast(count(*) as int) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'tempiadempimenti' AND COLUMN_NAME = 'pathsis'");
            int exists = (int)dbc.ExecuteScalar();
            if (exists == 0)
            {
                dbc.CommandText =
@"ALTER TABLE cosmonet.tempiadempimenti ADD pathsis varchar(50) NULL;";
                dbc.ExecuteNonQuery();
            }
        }
		#endregion

	}
}
