/*
 * Upgrades to release 07.20.00 by applying the embedded delta scripts and then calling base.Update
 * inside one transaction, all within a TraceContext. It commits on success; on failure it logs,
 * rolls back and rethrows.
 */
namespace VALLAREX.Conversions {
	using System;
	using System.Xml.Schema;
	using System.Diagnostics;
	using VALLAREX.Cosmo.Business;
	using VALLAREX.DataAccess.Core;
	using VALLAREX.Utils;
	using VALLAREX.Utils.Trace;
	/// <summary>
	/// Classe conversione verso Cosmo release 07.20.00
	/// </summary>
	internal class Conv072000 : Conversion, IConversion  {
		public Conv072000() { }

		public Conv072000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { }
		
		/// <summary>
		/// Returns false on success, and the exception propagates on failure.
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
					if(this._SmartTransaction != null) {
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
