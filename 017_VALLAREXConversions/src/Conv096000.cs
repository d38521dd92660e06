/*
 * Upgrades to release 09.60.00. It runs the embedded delta scripts and base.Update inside one
 * traced transaction, committing on success and logging, rolling back and rethrowing on any
 * exception.
 */
namespace VALLAREX.Conversions {
	using System;
	using System.Xml.Schema;
	using System.Diagnostics;
	using VALLAREX.Cosmo.Business;
	using VALLAREX.DataAccess.Core;
	using VALLAREX.Utils;
	using VALLAREX.Utils.Trace;
	//
	/// <summary>
	/// Classe conversione verso Cosmo release 09.60.00
	/// </summary>
	internal class Conv096000 : Conversion, IConversion {
		public Conv096000() { }

		public Conv096000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { }
		  

		/// <summary>
		/// The commit happens only after both calls succeed.
		/// </summary>
		public override bool Update() {
			using (new TraceContext(TraceEventType.Information)) {
				bool fUpdated = false;
				try {
					//
					this._SmartTransaction = this._dbh.BeginTransaction();
					// fase Update Studio da cosmoamd
					this.UpdateViaEmbeddedDeltasScripts();
					//
					base.Update();
					//
					// termina transazione
					this._SmartTransaction.Commit();
				}
				catch(Exception ex) {
					this._log.WriteException(ex);
					// rollback transazione
					if(this._SmartTransaction != null)  {
						this._SmartTransaction.Rollback();
					}
					//
					throw;
				}
				return fUpdated;
			}
		}
	}
}
