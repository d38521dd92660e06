/*
 * Applies, inside one transaction, the embedded delta scripts not yet run, then calls base.Update
 * before committing. On failure it logs, rolls back when a transaction was begun, and rethrows.
 */
using System;

using VALLAREX.DataAccess.Core;
using Locale = VALLAREX.Conversions.Locale;

namespace VALLAREX.Conversions
{
	class Conv063000 : Conversion, IConversion
	{
		public Conv063000() { }

		public Conv063000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { }

		public override bool Update()
		{
			using (new Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				bool mrv = false;
				try
				{
					this._SmartTransaction = this._dbh.BeginTransaction();
					//applico gli eventuali script delta non eseguiti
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
				// mrv never changes, so success returns false.
				return mrv;
			}
		}
	}
}
