/*
 * Upgrades the database to release 03.50.20, internal build 2. Update reads the stored version and
 * internal build, opens a transaction, runs the numbered steps not yet applied, stamps the new
 * build on the object, commits, and then calls base.Update. Upd0001 chains helpers that rewrite
 * description texts in cosmonet and storm tables and add an alias column to studio.pratica. Each
 * helper logs its entry and exit, and rethrows after logging a warning, so a failed statement
 * reaches Update's catch, which rolls back, logs and rethrows.
 */
namespace VALLAREX.Conversions {
	using System;
	using System.Security.Cryptography;
	using Microsoft.Win32;
	using VALLAREX.Cosmo.Business;
	using VALLAREX.DataAccess;
	using VALLAREX.DataAccess.Core;
	using VALLAREX.Utils;
	using System.Text;

	//
	//
	/// <summary>
	/// Classe CONVERSIONE RELEASE Versione PRODOTTO X.X.X Build X
	/// </summary>
	internal class Conv035020 : Conversion, IConversion {
		/// <summary>
		/// Number of the last step this class applies. It is compared with the stored internal
		/// build in Update to decide which steps still need to run.
		/// </summary>
		private const int INTERNAL_BUILD = 2;
		private const string VER_NOTE = "Aggiornamento release 3.50.20";
		/// <summary>
		/// Both constructors call SetVer, so INTERN and NOTE are filled before Update is ever
		/// called.
		/// </summary>
		public Conv035020() { SetVer(); }
		public Conv035020(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) {
			SetVer();			
		}

		private void SetVer(){
			this.INTERN = INTERNAL_BUILD;
			this.NOTE = VER_NOTE;
		}

		/// <summary>
		/// Returns false even when the steps run. A failure does not return at all, because the
		/// exception is always rethrown after rollback.
		/// </summary>
		public override bool Update() {
			bool fUpdated = false;
			try {
            // Target release string. It is compared as exact text with the stored version, so
            // "03.50.20" and "3.50.20" count as different.
            string v3420 = "03.50.20";
            CosmoDB o_CosmoDB = CosmoDB.CreateCosmoDB(_dbh, _log);
				string v = o_CosmoDB.GetVersion();
				int i = o_CosmoDB.Internal();
            // The transaction is opened before any step runs, and it is the one committed or
            // rolled back below.
            _SmartTransaction = this._dbh.BeginTransaction();

            // A database on any other version gets every step. On this version, only steps above
            // the stored build run: with stored build 1, only Upd0002 runs.
            if (v != v3420) {
					Upd0001();
					Upd0002();
				}
				else {
					if (i < 1) {Upd0001();}
					if (i < 2) {Upd0002();}
				}
				// Sets INTERN to 2 and NOTE before the commit, so base.Update, called after the
				// commit, sees the new build.
				this.SetVer();
				this._SmartTransaction.Commit();
				base.Update();
			}
			catch(Exception ex) {
				// Null when the failure happened before BeginTransaction returned, for example
				// while reading the version.
				if(this._SmartTransaction != null) {
					this._SmartTransaction.Rollback();
				}
				this._log.WriteException(ex);
				throw;
			}
			return fUpdated;
		}


		/// <summary>
		/// Runs the helpers in a fixed order. The first one that throws stops the rest.
		/// </summary>
		private void Upd0001() {
			_log.WriteMessage("Aggiornamento DB interno 0001...");

			// This helper also runs the ASQ role update that pf_cosmonetRuoloDefault runs next.
			// Both write the same value, so the row ends up the same either way.
			pf_CosmoNetApplicativo();

			pf_cosmonetRuoloDefault();

			pf_cosmonetprivacyfinalitatrattamento();

			pf_stormTipoModello();

			pf_stormTiposottoModello();
				
			pf_CosmonetPAC();

			// This is the only step that checks the schema first. The others are plain updates
			// that can run again with the same result.
			pf_AddAliasField();
			
		}

		private void Upd0002() {

		}


		/// <summary>
		/// Adds studio.pratica.alias only when information_schema reports no such column in catalog
		/// cosmo, so running it a second time leaves the table unchanged.
		/// </summary>
		private void pf_AddAliasField() {
			StringBuilder sb = new StringBuilder();
			//VERIFICA SE COLONNA EXISTS
			sb.Append("SELECT count(*) FROM information_schema.columns ");
			sb.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			sb.Append("AND table_name = 'pratica' AND column_name = 'alias'");
			SmartCommand cmd = _dbh.GetCommand(sb.ToString());
			cmd.CommandText = sb.ToString();
			// The cast unboxes the scalar as a 64-bit integer, so the provider must return
			// count(*) as Int64, or an InvalidCastException is thrown.
			long count = (long)cmd.ExecuteScalar();
			if(count == 0){
				sb = new StringBuilder();
				sb.Append("ALTER TABLE studio.pratica ADD COLUMN alias varchar(20) NULL");
				cmd.CommandText = sb.ToString();
				// The same command object is reused for the ALTER. Clearing its parameters keeps
				// anything left from the first query out of the DDL.
				cmd.Parameters.Clear();
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Each statement is an UPDATE keyed on idservizio, idapplicativo and id. A key with no
		/// matching row changes nothing and does not throw.
		/// </summary>
		private void pf_CosmonetPAC() {
			_log.WriteMessage("Entering pf_CosmonetPAC");
			try{
				SmartCommand cmd = _dbh.GetCommand("update cosmonet.pac  set descrizione ='SR29 - Domanda Indennità Maternità/Paternità'\r\n" +
					", denominazione ='SR29 - Domanda Indennità Maternità/Paternità'\r\n"+
					"where idservizio='SERVIZI' and idapplicativo='TUTMOD' and id='MATPAT'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Ricalcolo/Utilità' , denominazione ='Ricalcolo/Utilità'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'COCOCO' and id='PAGRICA'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Ricalcolo/Utilità' , denominazione ='Ricalcolo/Utilità'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'PAGDTB' and id='PAGRICA'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Ricalcolo/Utilità' , denominazione ='Ricalcolo/Utilità'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'PAGPRE' and id='PAGRICA'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Ricalcolo/Utilità' , denominazione ='Ricalcolo/Utilità'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'SISPAG' and id='PAGRICA'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Ricalcolo/Utilità' , denominazione ='Ricalcolo/Utilità'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'PAGDAL' and id='PAGRICA'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Ricalcolo/Utilità' , denominazione ='Ricalcolo/Utilità'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'PAGENT' and id='PAGRICA'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Novità sui prodotti' , denominazione ='Novità sui prodotti'\r\n"+
					"where idservizio= 'MENUST' and idapplicativo= 'MENUST' and id='NEWSPRO'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Ruoli di responsabilità' , denominazione ='Ruoli di responsabilità'\r\n"+
					"where idservizio= 'ORGSTU' and idapplicativo= 'GESPRI' and id='PRIROLE'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Attività di Fochino' , denominazione ='Attività di Fochino'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'TUTMOD' and id='FOCHINO'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Attività di volo' , denominazione ='Attività di volo'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'TUTMOD' and id='ATTVOLO'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='Atto di notorietà' , denominazione ='Atto di notorietà'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'TUTMOD' and id='SOSTNOT'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.pac set descrizione ='SR06 Domanda Indennità x Degenza Ospedaliera' , denominazione ='SR06 Domanda Indennità x Degenza Ospedaliera'\r\n"+
					"where idservizio= 'SERVIZI' and idapplicativo= 'TUTMOD' and id='DEGOSPE'");
				cmd.ExecuteNonQuery();

			}
			catch(Exception ex){
				// The full exception text goes to the log as a warning before rethrowing, so
				// Update still rolls back.
				_log.WriteWarning("error in pf_CosmonetPAC. Error is " + ex.ToString());
				throw;
			}
			_log.WriteMessage("Exiting pf_CosmonetPAC");
		}

		/// <summary>
		/// Renames the descriptions of the UNI750 and UNI760 model types.
		/// </summary>
		private void pf_stormTipoModello() {
			_log.WriteMessage("Entering pf_stormTipoModello");
			try{
				SmartCommand cmd = _dbh.GetCommand("update storm.TipoModello set descrizione='Modello Unico Società di Persone' where id='UNI750'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update storm.TipoModello set descrizione='Modello Unico Società di Capitale' where id='UNI760'");
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex){
				_log.WriteWarning("error in pf_stormTipoModello. Error is " + ex.ToString());
				throw;
			}
			_log.WriteMessage("Exiting pf_stormTipoModello");
		}

		private void pf_cosmonetprivacyfinalitatrattamento() {
			_log.WriteMessage("Entering pf_cosmonetprivacyfinalitatrattamento");
			try{
				SmartCommand cmd = _dbh.GetCommand("update cosmonet.privacyfinalitatrattamento set descrizione='Finalità trattamento predefinito' where id=1");
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex){
				_log.WriteWarning("error in pf_cosmonetprivacyfinalitatrattamento. Error is " + ex.ToString());
				throw;
			}
			_log.WriteMessage("Exiting pf_cosmonetprivacyfinalitatrattamento");
		}

		private void pf_cosmonetRuoloDefault() {
			_log.WriteMessage("Entering pf_cosmonetRuoloDefault");
			try{
				SmartCommand cmd = _dbh.GetCommand("update cosmonet.ruolodefault set descrizione='Assicurazione Qualità' where id ='ASQ'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.ruolodefault set descrizione='Area Contabilità' where id ='CTB'");
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex){
				_log.WriteWarning("error in pf_cosmonetRuoloDefault. Error is " + ex.ToString());
				throw;
			}
			_log.WriteMessage("Exiting pf_cosmonetRuoloDefault");
		}

		private void pf_CosmoNetApplicativo() {
			_log.WriteMessage("Entering pf_CosmoNetApplicativo");
			try{
				// Same ASQ update as in pf_cosmonetRuoloDefault, followed by the rename of the
				// comuni3 application.
				SmartCommand cmd = _dbh.GetCommand("update cosmonet.ruolodefault set descrizione='Assicurazione Qualità' where id ='ASQ'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update cosmonet.applicativo set denominazione='Archivio PAC condivisi (utilità)',descrizione= 'Archivio PAC condivisi (utilità)'\r\n" +
					"\t\twhere idservizio='SERVIZI' and id='comuni3'");
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex){
				_log.WriteWarning("error in pf_CosmoNetApplicativo. Error is " + ex.ToString());
				throw;
			}
			_log.WriteMessage("Exiting pf_CosmoNetApplicativo");
		}
		
		private void pf_stormTiposottoModello(){
			_log.WriteMessage("Entering pf_stormTiposottoModello");
			try{
				SmartCommand cmd = _dbh.GetCommand("update cosmonet.ruolodefault set descrizione='Assicurazione Qualità' where id ='ASQ'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update storm.TipoSottomodello set descrizione='Mod. Unico Società\u00A0 di Persone' \r\n" +
					"where id='UNI750' and idtipomodello = 'UNI750'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update storm.TipoSottomodello set descrizione='Mod Unico Società\u00A0 di Cap. / Enti non Comm.' \r\n" +
					"where id='UNI760' and idtipomodello = 'UNI760'");
				cmd.ExecuteNonQuery();
				cmd = _dbh.GetCommand("update storm.TipoSottomodello set descrizione='Versamenti Fiscali Unico Società\u00A0 di Persone' \r\n" +
					"where id='VER750' and idtipomodello = 'UNI750'");
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex){
				_log.WriteWarning("error in pf_stormTiposottoModello. Error is " + ex.ToString());
				throw;
			}
			_log.WriteMessage("Exiting pf_stormTiposottoModello");
		}
	}
}
