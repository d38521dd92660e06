using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Text;

using VALLAREX.DataAccess.Core;
using Locale = VALLAREX.Conversions.Locale;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Upgrade software verso ver. 3.50
	/// </summary>
	class Conv035000 : Conversion, IConversion
	{
		//costante: identifica il numero corrente dell'aggiornamento del DBInterno (il tag Internal nella tabella cosmonet.config)
		private const int INTERNAL_BUILD = 1;
		//costante: identifica il messaggio di versione del DBInterno da memorizzare nel tag Note della tabella cosmonet.config
		private const string VER_NOTE = "Aggiornamento release 3.50";
		public Conv035000() { SetVer(); }

		public Conv035000(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { SetVer(); }

		/// <summary>
		/// Unlike later conversions, the version numbers are set here explicitly: 3.50.00 with
		/// internal 1.
		/// </summary>
		private void SetVer()
		{
			//versione
			MAJOR = 03;
			MINOR = 50;
			BUILD = 00;
			//versione interna
			INTERN = INTERNAL_BUILD;
			//nota sulla versione interna
			NOTE = VER_NOTE;
		}
		public override bool Update()
		{
			bool mrv = false;
			try
			{
				CosmoDB mCosmoDB = CosmoDB.CreateCosmoDB(_dbh, _log);
				string mVersion = mCosmoDB.GetVersion();
				int mInt = mCosmoDB.Internal();

				this._SmartTransaction = this._dbh.BeginTransaction();
				// Only one step exists, so on 03.50.00 it reruns solely when the stored internal
				// is 0.
				if (mVersion != "03.50.00")
				{
					Upd0001();
				}
				else
				{
					if (mInt < 1)
						Upd0001();
				}

				//imposta nuova versione
				SetVer();

				// Commit before base.Update, so the schema change survives a failure while
				// recording the version.
				this._SmartTransaction.Commit();
				base.Update();
			}
			catch (Exception ex)
			{
				this._SmartTransaction.Rollback();
				_log.WriteException(ex);

				throw;
			}
			return mrv;
		}
		
		private void Upd0001()
		{
			_log.WriteMessage("Aggiornamento DB interno 0001...");
			System.Text.StringBuilder mSB = new System.Text.StringBuilder();
			
			//aggiorno tabella studio.rigobozza
			//aggiungo campo studio.rigobozza.stato se non già presente
			mSB.Append("SELECT count(*) FROM information_schema.columns ");
			mSB.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			mSB.Append("AND table_name = 'rigobozza' AND column_name = 'stato'");

			SmartCommand mSC = _dbh.GetCommand(mSB.ToString());
			mSC.CommandText = mSB.ToString();
			// The column is added only when absent, making the step safe to rerun.
			if ((long)mSC.ExecuteScalar() == 0)
			{
				mSB = new System.Text.StringBuilder();
				mSB.Append("ALTER TABLE studio.rigobozza ADD COLUMN stato varchar(1) NULL");

				mSC.CommandText = mSB.ToString();
				mSC.Parameters.Clear();
				mSC.ExecuteNonQuery();
			}
		}
	}
}
