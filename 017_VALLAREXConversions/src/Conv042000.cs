/*
 * Upgrades the database to release 04.20.00, internal build 9. Update reads the stored version and
 * build, opens a transaction, applies the embedded delta scripts, runs Upd0009 when needed, stamps
 * the build, calls base.Update, and commits last. Any exception is logged, rolled back and
 * rethrown.
 */
namespace VALLAREX.Conversions {
	using System;
	using System.Security.Cryptography;
	using Microsoft.Win32;
	using VALLAREX.Cosmo.Business;
	using VALLAREX.DataAccess;
	using VALLAREX.Utils;
	using VALLAREX.DataAccess.Core;
	//
	//
	/// <summary>
	/// Classe CONVERSIONE RELEASE Versione PRODOTTO X.X.X Build X
	/// </summary>
	internal class Conv042000 : Conversion, IConversion {
		private const int INTERNAL_BUILD = 9;
		private const string VER_NOTE = "Aggiornamento release 04.20.00";
		/// <summary>
		/// Unlike the older class, the constructors leave INTERN and NOTE unset. Update calls
		/// SetVer before base.Update.
		/// </summary>
		public Conv042000() { }
		public Conv042000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) {
		}

		private void SetVer(){
			this.INTERN = INTERNAL_BUILD;
			// NOTE carries the build number as well, giving "Aggiornamento release 04.20.00
			// Internal 9".
			this.NOTE = VER_NOTE + " Internal " + INTERN.ToString();
		}


		public override bool Update() {
			bool fUpdated = false;
			try {
				string sVersion = _cosmo.GetVersion();
				int nInternal = _cosmo.Internal();
				//
				this._SmartTransaction     = this._dbh.BeginTransaction();
				//
				// fase Update Studio da cosmoamd
				this.UpdateViaEmbeddedDeltasScripts();
				//
				if(sVersion != "04.20.00"){
					// Runs on any other version, or on 04.20.00 below build 9. The insert in
					// Upd0009 is not guarded by itself, so this check is what keeps it from
					// running twice.
					this.Upd0009();    // prima dei delta-xml
				}
				else {
					if(nInternal < 9) {this.Upd0009();}    // prima dei delta-xml
				}
				this.SetVer();
				base.Update();
				//
				// termina transazione
				this._SmartTransaction.Commit();
			}
			catch(Exception ex) {
				this._log.WriteException(ex);
				if(this._SmartTransaction != null) {
					this._SmartTransaction.Rollback();
				}
				throw;
			}
			return fUpdated;
		}


		/// <summary>
		/// Copies the movement links of studio.rigobozzatipom into movimentorigobozzatipom, then
		/// marks each linked row M or S from its movement. Rows whose movement has any other type
		/// keep their current tipomovimento.
		/// </summary>
		private void Upd0009() {
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0009);
			// Aggiorna nuove tabelle di colegamento dei movimenti origine
			//
			SmartCommand cmd = _dbh.GetCommand("insert into studio.movimentorigobozzatipom(idmovimento, idbozza, idrigobozzatipom)\r\n" +
				"\t\t\t\t\t\t\t(select idmovimento,idbozza, id from studio.rigobozzatipom where NOT idmovimento is NULL)");
			cmd.ExecuteNonQuery();

			// confronta tutti i presenti e definisce il tipo
			cmd.CommandText = "update studio.rigobozzatipom set tipomovimento = 'M'\r\n" +
				"\t\t\t\t\t\twhere studio.rigobozzatipom.idmovimento IS NOT NULL AND EXISTS \r\n" +
				"\t\t\t\t\t\t(select m.id from studio.movimento m where m.id = studio.rigobozzatipom.idmovimento AND m.tipomovimento = 'M')";
			cmd.ExecuteNonQuery();
			//
			cmd.CommandText = "update studio.rigobozzatipom set tipomovimento = 'S'\r\n" +
				"\t\t\t\t\t\twhere studio.rigobozzatipom.idmovimento IS NOT NULL AND EXISTS \r\n" +
				"\t\t\t\t\t\t(select m.id from studio.movimento m where m.id = studio.rigobozzatipom.idmovimento AND m.tipomovimento = 'S')";
			cmd.ExecuteNonQuery();
		}
	}
}
