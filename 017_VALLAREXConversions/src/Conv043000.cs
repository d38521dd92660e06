/*
 * Upgrades to release 04.30.00 by applying the embedded delta scripts and calling base.Update
 * inside one transaction. The transaction is committed on success, and on any exception it is
 * logged, rolled back and rethrown.
 */
namespace VALLAREX.Conversions {
	using System;
	using System.Security.Cryptography;
	using Microsoft.Win32;
	using VALLAREX.Cosmo.Business;
	using VALLAREX.DataAccess;
	using VALLAREX.Utils;

	//
	//
	/// <summary>
	/// Classe CONVERSIONE RELEASE Versione PRODOTTO X.X.X Build X
	/// </summary>
	internal class Conv043000 : Conversion, IConversion  {
		public Conv043000() { }
		public Conv043000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) {
		}

		/// <summary>
		/// Returns false on success. The version and build values are read but do not change what
		/// runs.
		/// </summary>
		public override bool Update() {
			bool fUpdated = false;
			try {
				string  sVersion = _cosmo.GetVersion();
				int     nInternal = _cosmo.Internal();
				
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
				throw;
			}
			return fUpdated;
		}

	}
}
