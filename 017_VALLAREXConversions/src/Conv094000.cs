/*
 * Runs UpdateViaEmbeddedDeltasScripts and then the base Update in one transaction, inside an
 * Information-level trace context. Because base.Update comes before Commit, a failure there also
 * triggers the rollback. Errors are logged and rethrown.
 */
using System;
using VALLAREX.Utils.Trace;
using System.Diagnostics;

namespace VALLAREX.Conversions
{
	class Conv094000 : Conversion, IConversion
	{
		#region Constructors

		public Conv094000() 
			: base()
		{

		}

		public Conv094000(DBHandler pDBH, LogWriter pLog)
			: base(pDBH, pLog)
		{

		}

		#endregion

		public override bool Update()
		{
			using (TraceContext tc = new TraceContext(TraceEventType.Information))
			{

				bool ret = false;
				try
				{

					this._SmartTransaction = _dbh.BeginTransaction();


					UpdateViaEmbeddedDeltasScripts();

					// Auto update version also
					base.Update();

					this._SmartTransaction.Commit();

				}
				catch (Exception err)
				{
					this._log.WriteException(err);
					if (this._SmartTransaction != null)
						this._SmartTransaction.Rollback();
					throw;
				}
				return ret;
			}
		}
		
		
	}
}
