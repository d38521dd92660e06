using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data.Common;

using VALLAREX.DataAccess.Core;
using Locale = VALLAREX.Conversions.Locale;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Discovers the delta scripts embedded in this assembly and runs them against the database
	/// through the shared handler, inside one transaction per batch.
	/// </summary>
	class DeltasManager
	{
		private DBHandler m_DBHandler = null;
		private CosmoDB m_CosmoDB = null;

		public DeltasManager(DBHandler p_DBHandler, CosmoDB p_CosmoDB)
		{
			m_DBHandler = p_DBHandler;
			m_CosmoDB = p_CosmoDB;
		}

		public void ApplyDelta(string pfilename)
		{
			using (var mtc = new Utils.Trace.TraceContext())
			{
				try
				{
					mtc.TraceMessage("Executing " + pfilename, System.Diagnostics.TraceEventType.Information);
					m_DBHandler.ExecuteScriptFile(pfilename, DataAccess.Utils.PreProcessSQLOptions.DoReplace, true);
				}
				catch (Exception ex)
				{
					mtc.TraceError(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Runs every pending delta for the given release with no upper bound; -1 means "no stop
		/// internal".
		/// </summary>
		public void ApplyDeltas(String pConvClassVersion, out int pLastInternal, out string pNote)
		{
			ApplyDeltas(pConvClassVersion, -1, out pLastInternal, out pNote);
		}		


		/// <summary>
		/// Only scripts whose release part equals pConvClassVersion are candidates. If the database
		/// is already on that release, only scripts with an internal above the stored one run;
		/// otherwise all of them do. Scripts at or above pStopBeforeThisInternal are skipped, so 8
		/// runs internals 0 to 7 only.
		/// </summary>
		public void ApplyDeltas(String pConvClassVersion, int pStopBeforeThisInternal, out int pLastInternal, out string pNote)
		{
			using (var mtc = new Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
			{
				try
				{
					var mcurrentversion = m_CosmoDB.GetVersion();
					int pcurrentinternal = 0;
					// The stored internal counts only when the database is on this same release;
					// on an older release every script of this release is pending, so the internal
					// is taken as 0.
					if (mcurrentversion == pConvClassVersion)
						pcurrentinternal = m_CosmoDB.Internal();

					pLastInternal = pcurrentinternal;

					// Ordinal-style comparison works because versions are zero-padded "MM.mm.bb":
					// "09.20.00" sorts after "06.30.00". A database newer than this conversion is
					// refused rather than downgraded.
					if (string.Compare(mcurrentversion, pConvClassVersion, StringComparison.InvariantCulture) > 0)
						throw new Exception("CurDBversion (" + mcurrentversion + ") > ConvClassVersion (" + pConvClassVersion + ")");

					using (var mt = m_DBHandler.BeginTransaction())
					{
						mtc.TraceMessage("pCurversion=" + mcurrentversion, System.Diagnostics.TraceEventType.Information);
						mtc.TraceMessage("pConvClassVersion=" + pConvClassVersion, System.Diagnostics.TraceEventType.Information);
						mtc.TraceMessage("pinternal=" + pcurrentinternal, System.Diagnostics.TraceEventType.Information);
												
						var mManifestresources = Assembly.GetExecutingAssembly().GetManifestResourceNames();
						var mResourceNamesDictionary = new Dictionary<string, string>();
						var mResourcesFoundToExecute = new List<ScriptItem>();
						mtc.TraceMessage("trovati " + mResourcesFoundToExecute.Count + " script da eseguire");

						foreach (var mResource in mManifestresources)
						{
							if (mResource.StartsWith(this.GetType().Namespace + ".scripts.delta."))
							{
								mtc.TraceMessage("processing script " + mResource, System.Diagnostics.TraceEventType.Information);
								var mScriptItem = new ScriptItem(mResource);
								mtc.TraceMessage("lName1Normalized=" + mScriptItem.NormalizedName, System.Diagnostics.TraceEventType.Information);
								// Resources differing only by the _sqlsrv/_postgr suffix share one
								// normalized name, so only the first variant found is kept.
								if (!mResourceNamesDictionary.ContainsKey(mScriptItem.NormalizedName))
								{
									mtc.TraceMessage("found script " + mScriptItem.NormalizedName, System.Diagnostics.TraceEventType.Information);
									//verifica se il nome del file mi dice che è il file dello script di Conv corrente, ossio INTERNAL == pinternal
									//e se pcurversion == pConvClassVersion

									if (mScriptItem.NormalizedNameWithoutNoInternalWithDotSeparators == pConvClassVersion)
									{
										mtc.TraceMessage(mScriptItem.NormalizedName + " is a script of the Conv class", System.Diagnostics.TraceEventType.Information);

										//prima di aggiungere lo script alla lista da eseguire devo verificare un paio di cose:
										//1) che nonm sia già stato eseguito
										//2) che non sia uno script successivo a quelli del Conv richiesto (e quindi nograrantito di compatibilità)

										//1)
										//se la pcurversion != pConvClassVersion allora sicuramente lo script non è stato eseguito
										//se pcurversion == pConvClassVersion e se lname1Internal > pinternal sicuramente lo script non è stato eseguito
										if ((mcurrentversion != pConvClassVersion) || ((mcurrentversion == pConvClassVersion) && (pcurrentinternal < mScriptItem.Internal)))
										{
											//2)
											if ((pStopBeforeThisInternal == -1) || (mScriptItem.Internal < pStopBeforeThisInternal))
											{
												mtc.TraceMessage("Adding script " + mScriptItem.NormalizedName, System.Diagnostics.TraceEventType.Information);
												mResourceNamesDictionary.Add(mScriptItem.NormalizedName, mScriptItem.NormalizedName);
												mResourcesFoundToExecute.Add(mScriptItem);
											}
											else
												mtc.TraceMessage("script " + mScriptItem.NormalizedName + " not addedd since pStopBeforeThisInternal=" + pStopBeforeThisInternal, System.Diagnostics.TraceEventType.Information);
										}
									}
								}
							}
						}

						//ordino gli script in ordine di esecuzione
						mResourcesFoundToExecute.Sort();

						// With no pending script pLastInternal keeps the current internal, so the
						// stored value never moves backwards.
						if (mResourcesFoundToExecute.Count > 0)
							pLastInternal = mResourcesFoundToExecute[mResourcesFoundToExecute.Count - 1].Internal;

						foreach (var mScriptItem in mResourcesFoundToExecute)
							ApplyDelta(mScriptItem.ScriptName);

						// pNote is assigned only on the success path; on exception the out
						// parameter is left unassigned, which the rethrow permits.
						pNote = "Aggiornamento Release " + pConvClassVersion + " Internal " + pLastInternal;
						mt.Commit();
					}
				}
				catch (Exception ex)
				{
					mtc.TraceError(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// recupera tutti i delta scripts incorporati (embedded) nell'assembly in esecuzione
		/// ed elimina i duplicati.
		/// restituisce l'elenco ordinato degli scripts.
		/// l'ordinamento avviene considerando la data di rilascio del delta (NormalizedNameWithoutNoInternalWithDotSeparators)
		/// che equivale alla data di rilascio della nuova build da installare (es. versione 10.54.00 -> ordine: 10.54.xx) e
		/// il prgressivo delta dello script all'interno di una data di rilascio.
		/// Il prgressivo è incrementale ad ogni rilascio.
		/// Per convenzione di lavora di decine: es. il release 10.54.00 ha 'N' delta script (10.54.00, 10.54.01, 10.54.02...)
		/// questa convenzione è stata adottata per gestire release che necessitano di pù delta modifiche.
		/// </summary>
		/// <returns></returns>
		public static List<ScriptItem> GetAllDeltaScriptsOrdered()
		{
			// Unlike ApplyDeltas, no version or internal filter applies: every delta of every
			// release is returned.
			using (var tc = new Utils.Trace.TraceContext())
			{
				var mManifestresources = Assembly.GetExecutingAssembly().GetManifestResourceNames();
				var mResourceNamesDictionary = new Dictionary<string, string>();
				var mResourcesFoundToExecute = new List<ScriptItem>();

				foreach (var mResource in mManifestresources)
				{
					//tutti gli script si trovano in questo namespace
					if (mResource.StartsWith(typeof(CosmoDB).Namespace + ".scripts.delta."))
					{
						var mScriptItem = new ScriptItem(mResource);
						if (!mResourceNamesDictionary.ContainsKey(mScriptItem.NormalizedName))
						{
							tc.TraceMessage("Adding script " + mScriptItem.NormalizedName, System.Diagnostics.TraceEventType.Information);
							mResourceNamesDictionary.Add(mScriptItem.NormalizedName, mScriptItem.NormalizedName);
							mResourcesFoundToExecute.Add(mScriptItem);
						}
					}
				}

				//ordino gli script in ordine di esecuzione
				mResourcesFoundToExecute.Sort();
				return mResourcesFoundToExecute;
			}
		}

		/// <summary>
		/// Wraps any failure as DataConversionException 1050 so callers see one conversion error
		/// code rather than the raw database error.
		/// </summary>
		public void ApplyAllDeltas() 
		{
			using (var mtc = new Utils.Trace.TraceContext())
			{
				try
				{
					using (var mt = m_DBHandler.BeginTransaction())
					{
						var mResourcesFoundToExecute = GetAllDeltaScriptsOrdered();

						foreach (var mScriptItem in mResourcesFoundToExecute)
							ApplyDelta(mScriptItem.ScriptName);

						mt.Commit();
					}
				}
				catch (Exception ex)
				{
					mtc.TraceError(ex);
					throw new DataConversionException(1050, Locale.COSMODB_MSG_BPOINTDBKO, ex);
				}
			}
		}
	}
}
