/*
 * Upgrade step whose Update opens a transaction, runs the inherited
 * UpdateViaEmbeddedDeltasScripts, calls base.Update, then commits. On any exception it logs, rolls
 * back and rethrows; success returns false.
 */
using System;
using System.Diagnostics;
using VALLAREX.DataAccess;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
	/// <summary>
	///		Conversione a smart alpha20
	/// </summary>
	internal class Conv066000 : Conversion, IConversion
	{
		/// <summary>Costruzione vuota</summary>
        public Conv066000(){}
        public Conv066000(	DBHandler pDBH, LogWriter pLog) : base(pDBH,pLog) {}

		/// <summary>Update del database</summary>
		/// <returns>Sempre <code>false</code></returns>
		public override bool Update()
		{
            using (TraceContext tc = new TraceContext(TraceEventType.Information))
			{
				bool retVal = false;
				try
				{
                    _SmartTransaction = _dbh.BeginTransaction();

                    UpdateViaEmbeddedDeltasScripts();

                    // base.Update runs before Commit, so its failure still triggers rollback.
                    base.Update();
					_SmartTransaction.Commit();

				}
				catch (Exception e)
				{
					_log.WriteException(e);
					if (_SmartTransaction != null) _SmartTransaction.Rollback();
					throw;
				}
				return retVal;
            }
		}
	}
}
