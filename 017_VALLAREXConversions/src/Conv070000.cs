/*
 * Upgrades to release 07.00.00 in three passes inside one transaction: delta scripts up to index 4
 * followed by base.Update, then Upd0004 with build 4 stamped when needed, then the remaining
 * deltas followed by a final base.Update before the commit. All work is inside a TraceContext.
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
	/// Classe conversione verso Cosmo release 06.00.89
	/// </summary>
	internal class Conv070000 : Conversion, IConversion  {
		public Conv070000() { }

		public Conv070000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { }
		
		public override bool Update() {
			using (new TraceContext(TraceEventType.Information)) {
				bool fUpdated = false;
				try {
					//
					this._SmartTransaction = this._dbh.BeginTransaction();
					//
					this.UpdateViaEmbeddedDeltasScripts(4);
					// The version and build are read only after this call, so the check below sees
					// whatever the first pass wrote.
					base.Update();
					//
					int nInternal = _cosmo.Internal();
					string sVersion = _cosmo.GetVersion();
					//
					if(sVersion != "07.00.00") {
						this.Upd0004();    // prima dei delta-xml
						INTERN = 4;
						NOTE = "Aggiornamento release 07.00.00";
						base.Update();
					}
					else {
						// Runs only when the database is already on 07.00.00 but below build 4.
						if((sVersion == "07.00.00") && (nInternal < 4)){
							this.Upd0004();    // prima dei delta-xml
							INTERN = 4;
							NOTE = "Aggiornamento release 07.00.00";
							base.Update();
						}
					}
					//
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


		private void Upd0004() {
		}
	}
}
