/*
 * Brings the database to release 11.02.00 by applying its embedded delta scripts and recording the
 * resulting version, within one transaction. A failure at any step is logged, the transaction is
 * rolled back and the exception is rethrown to the caller.
 */
#region Using directives
using System;
using VALLAREX.Utils.Trace;
using System.Diagnostics;
#endregion

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Descrizione di riepilogo per Conv110200.
	/// </summary>
	internal class Conv110200 : Conversion, IConversion
	{

		#region Costruttore/distruttore

		public Conv110200()
		{
			
		}

		public Conv110200(DBHandler pDBH, LogWriter pLog)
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
                    // The version and internal number are read here, but neither value is used
                    // before base.Update records the version.
                    _cosmo.GetVersion();
                    _cosmo.Internal();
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

#endregion

	}
}
