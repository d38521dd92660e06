/*
 * Runs the embedded delta scripts and base.Update inside one transaction and commits only if both
 * succeed. Otherwise it logs the error, rolls back any open transaction and rethrows.
 */
using System;

using VALLAREX.DataAccess.Core;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Summary description for Conv086000.
	/// </summary>
	internal class Conv086000 : Conversion, IConversion
	{
		// 01. Base constructors ----------------------------------------------
		public Conv086000() { }

		public Conv086000(DBHandler pDBH, LogWriter pLog)
			: base(pDBH, pLog)
		{ }

		// 02. Public methods
		public override bool Update()
		{
			using (new TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				bool abort = false;
				try
				{
					_SmartTransaction = _dbh.BeginTransaction();

					UpdateViaEmbeddedDeltasScripts();
					base.Update();
					_SmartTransaction.Commit();
				}
				catch (Exception ex)
				{
					_log.WriteException(ex);
					if (_SmartTransaction != null)
						_SmartTransaction.Rollback();
					throw;
				}
				// Always false here, because failures leave by the rethrown exception.
				return abort;
			}
		}
	}
}
