/*
 * Brings the database to internal level 2 of release 04.02.00 inside one transaction, running both
 * steps when the stored version is not "04.02.00" and otherwise only those numbered above the
 * internal counter. Step 1 works on files, not tables. It walks the doubled tree
 * arc\documenti\studio\pratiche\arc\documenti\studio\pratiche under the configured product path
 * and copies each file to the same relative place under the single arc\documenti\studio\pratiche.
 * It then renames the inner arc folder to a free arc_bckN. A rollback does not undo these file
 * changes. Step 2 adds a cascading foreign key from fase to processo.
 */
using System;
using System.Windows.Forms;

using VALLAREX.DataAccess.Core;

using Locale = VALLAREX.Conversions.Locale;

namespace VALLAREX.Conversions
{
	class Conv040200 : Conversion, IConversion
	{
		//costante: identifica il numero corrente dell'aggiornamento del DBInterno (il tag Internal nella tabella cosmonet.config)
		private const int INTERNAL_BUILD = 2;
		//costante: identifica il messaggio di versione del DBInterno da memorizzare nel tag Note della tabella cosmonet.config
		private const string VER_NOTE = "Aggiornamento release 04.02.00";

		public Conv040200() { SetVer(); }

		public Conv040200(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) { SetVer(); }

		private void SetVer()
		{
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
				if (mVersion != "04.02.00")
				{
					Upd0001();
					Upd0002();
				}
				else
				{
					if (mInt < 1)
						Upd0001();
					if (mInt < 2)
						Upd0002();
				}

				//imposta nuova versione
				SetVer();
									
				this._SmartTransaction.Commit();
				base.Update();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				this._SmartTransaction.Rollback();
				throw;
			}
			return mrv;
		}


		/// <summary>
		/// L'agiornamento 0002 crea la FK fk_fase_processo con on delete cascade se non presente
		/// </summary>
		private void Upd0002()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0002);
			// Checking FKExists first lets this step run again without failing on an existing
			// constraint.
			bool mfkExists = this._dbh.FKExists("fk_fase_processo", "cosmonet", "fase", "cosmonet", "processo");
			if (!mfkExists)
			{
				this._dbh.CreateFK("cosmonet", "fase", "idprocesso", "cosmonet", "processo", "id", "fk_fase_processo", DBHandler.DeleteCascadeAction.deleteCascade, DBHandler.UpdateCascadeAction.doNothing);
			}
		}

		/// <summary>
		/// Si occupa di spostare i documenti delle pratiche dall'albero duplicato arc\documenti\studio\pratiche\arc\...
		/// </summary>
		private void Upd0001()
		{
			_log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGDBINT0001);
			string mcosmoPath = "";
			// The product path comes from configuration storage under HKEY_LOCAL_MACHINE. An empty
			// value throws, which rolls back the transaction before any file is touched.
			VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Interop.SystemParameters.PRODUCT_CONFIG, "Server", "PathCosmo", "Locale", "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.HKEY_LOCAL_MACHINE, ref mcosmoPath);

			if (String.IsNullOrEmpty(mcosmoPath))
			{
				throw new Exception("lcosmoPath IsNullOrEmpty");
			}
			_log.WriteMessage("lcosmoPath=" + mcosmoPath);

			// Files are copied, not moved, so the doubled tree stays intact until the rename below
			// turns it into a backup.
			var pBaseSearchPath = Utils.Env.PreparePath(mcosmoPath, "arc\\documenti\\studio\\pratiche\\arc\\documenti\\studio\\pratiche");
			//questa subroutine scompatta il nuovo albero documenti
			pfFixDocumentPath(pBaseSearchPath);

			//mi segna come backup di arc\documenti\studio\pratiche\arc\documenti\studio\pratiche
			string mOriginalArcPath = Utils.Env.PreparePath(mcosmoPath, "arc\\documenti\\studio\\pratiche\\arc");
			if (System.IO.Directory.Exists(mOriginalArcPath))
			{
				// The loop picks the first free suffix: with arc_bck1 and arc_bck2 present, arc is
				// renamed to arc_bck3.
				int index = 1;
				while (true)
				{
					//mBackupPath=c:\arc\documenti\studio\pratiche\arc_bckN
					var mBackupPath = Utils.Env.PreparePath(mcosmoPath, "arc\\documenti\\studio\\pratiche\\arc_bck" + index);
					if (!System.IO.Directory.Exists(mBackupPath))
					{
						//rinomino la cartella originale aggiungendo _bck
						_log.WriteMessage("rename Directory " + pBaseSearchPath + " to " + mBackupPath);
						System.IO.Directory.Move(mOriginalArcPath, mBackupPath);
						break;
					}
					else
						index++;
				}
			}

		}


		private void pfCreateDirIfRequired(string pdir)
		{
			_log.WriteMessage("Target dir=" + pdir);
			if (!System.IO.Directory.Exists(pdir))
			{
				// Recursing on the parent first creates missing ancestors from the top down,
				// stopping at the first one that exists.
				pfCreateDirIfRequired(System.IO.Directory.GetParent(pdir).FullName);

				_log.WriteMessage("Create dir=" + pdir);
				System.IO.Directory.CreateDirectory(pdir);
			}
		}

		private void pf_moveFiles(string pFilePath)
		{
			_log.WriteMessage("SourcePath=" + pFilePath);

			var pSourcePath = pFilePath;
			// Example: ...\pratiche\arc\documenti\studio\pratiche\123\a.pdf becomes
			// ...\pratiche\123\a.pdf. Replace acts on every occurrence of the doubled segment in
			// the path.
			var pToReplace = "arc" + System.IO.Path.DirectorySeparatorChar + "documenti" + System.IO.Path.DirectorySeparatorChar + "studio" + System.IO.Path.DirectorySeparatorChar + "pratiche" + System.IO.Path.DirectorySeparatorChar + "arc" + System.IO.Path.DirectorySeparatorChar + "documenti" + System.IO.Path.DirectorySeparatorChar + "studio" + System.IO.Path.DirectorySeparatorChar + "pratiche";
			var pbyWhat = "arc" + System.IO.Path.DirectorySeparatorChar + "documenti" + System.IO.Path.DirectorySeparatorChar + "studio" + System.IO.Path.DirectorySeparatorChar + "pratiche";
			var mDestPath = pSourcePath.Replace(pToReplace, pbyWhat);

			_log.WriteMessage("NewPath=" + mDestPath);

			pfCreateDirIfRequired(System.IO.Path.GetDirectoryName(mDestPath));
			try
			{
				// An existing target is overwritten. A failed copy is logged and skipped, so the
				// remaining files are still processed.
				System.IO.File.Copy(pFilePath, mDestPath, true);
			}
			catch (Exception ex)
			{
				_log.WriteException("Error copying " + pFilePath + " to " + mDestPath + " error is:" + ex.ToString());
			}
		}

		private void pfFixDocumentPath(string pBaseSearchPath)
		{
			_log.WriteMessage("pBaseSearchPath=" + pBaseSearchPath);
			if (!System.IO.Directory.Exists(pBaseSearchPath))
			{
				// A missing tree is not an error, and Upd0001 still renames the arc folder if it
				// exists.
				_log.WriteMessage("Directory " + pBaseSearchPath + " does not exists. Exiting");
				return;
			}

			// Files at this level are copied before recursing into each subdirectory, so the whole
			// tree is covered depth first.
			string[] mfiles = System.IO.Directory.GetFiles(pBaseSearchPath);
			foreach (string mfilepath in mfiles)
			{
				pf_moveFiles(mfilepath);
			}

			string[] mdirs = System.IO.Directory.GetDirectories(pBaseSearchPath);
			foreach (var mdir in mdirs)
			{
				pfFixDocumentPath(mdir);
			}
		}
	}
}
