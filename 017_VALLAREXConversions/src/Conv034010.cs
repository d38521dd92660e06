using System;
using System.Windows.Forms;

using VALLAREX.DataAccess.Core;

namespace VALLAREX.Conversions
{
	class Conv034010 : Conversion, IConversion
	{
		//costante: identifica il numero corrente dell'aggiornamento del DBInterno (il tag Internal nella tabella cosmonet.config)
		private const int INTERNAL_BUILD = 1;
		//costante: identifica il messaggio di versione del DBInterno da memorizzare nel tag Note della tabella cosmonet.config
		private const string VER_NOTE = "Aggiornamento release 3.40.10";

		public Conv034010() { SetVer(); }

		public Conv034010(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { SetVer(); }

		/// <summary>
		/// Sets version 3.40.10 with internal 1, matching the "03.40.10" string compared in Update.
		/// </summary>
		private void SetVer()
		{
			//versione
			MAJOR = 03;
			MINOR = 40;
			BUILD = 10;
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
				// Any other stored version runs the single step; on 03.40.10 it reruns only while
				// the internal is below 1.
				if (mVersion != "03.40.10")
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

			//aggiorno tabella studio.gestionestudio
			//aggiungo campo studio.gestionestudio.invioemailpromemoriascadenzalavori se non già presente
			mSB.Append("SELECT count(*) FROM information_schema.columns ");
			mSB.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			mSB.Append("AND table_name = 'gestionestudio' AND column_name = 'invioemailpromemoriascadenzalavori'");

			SmartCommand mSC = _dbh.GetCommand(mSB.ToString());
			mSC.CommandText = mSB.ToString();
			// Checked before altering so a rerun does not fail on an existing column; the boolean
			// default fills existing rows.
			if ((long)mSC.ExecuteScalar() == 0)
			{
				mSB = new System.Text.StringBuilder();
				mSB.Append("ALTER TABLE studio.gestionestudio ADD COLUMN invioemailpromemoriascadenzalavori boolean NOT NULL DEFAULT false");

				mSC.CommandText = mSB.ToString();
				mSC.Parameters.Clear();
				mSC.ExecuteNonQuery();
			}

			//aggiorno tabella studio.agenda
			//aggiungo campo studio.agenda.visibilita se non già presente
			mSB = new System.Text.StringBuilder();
			mSB.Append("SELECT count(*) FROM information_schema.columns ");
			mSB.Append("WHERE table_catalog = 'cosmo' AND table_schema = 'studio' ");
			mSB.Append("AND table_name = 'agenda' AND column_name = 'visibilita'");

			mSC = _dbh.GetCommand(mSB.ToString());
			mSC.CommandText = mSB.ToString();
			// Same existence check for the agenda column, which is nullable so existing rows need
			// no value.
			if ((long)mSC.ExecuteScalar() == 0)
			{
				mSB = new System.Text.StringBuilder();
				mSB.Append("ALTER TABLE studio.agenda ADD COLUMN visibilita varchar(1) NULL");

				mSC.CommandText = mSB.ToString();
				mSC.Parameters.Clear();
				mSC.ExecuteNonQuery();
			}

			//aggiorno tabella studio.rigocontratto, porto username a varchar(30)
			mSB = new System.Text.StringBuilder();
			// Runs unconditionally; setting the same type again on a rerun succeeds, so no
			// existence check is needed.
			mSB.Append("ALTER TABLE studio.rigocontratto ALTER COLUMN username TYPE varchar(30)");

			mSC.CommandText = mSB.ToString();
			mSC.ExecuteNonQuery();
		}
	}
}
