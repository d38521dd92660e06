using System;
using System.Collections.Generic;
using System.Runtime;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Effettua la gestione dei risultati per le operazioni asincrone effettuate da OperatoreSoggettoFatturanteForm.
	/// </summary>
	[Serializable()]
	public class ResultItemOperatoreSoggettoFatturante : ResultItem
	{
		public const string KEY = "ResultItemOperatoreSoggettoFatturante";
		const string KEY_TCRREPORT = "tcrreport";
		const string KEY_OPEREPORT = "opereport";
		//ERROR del rapporto operatore-soggetto fatturante
		public const int ERR_TCRUSED = -999;
		public const int ERR_OPEUSED = -998;
		public ResultItemOperatoreSoggettoFatturante()
			: base(KEY)
		{ }
		/// <summary>
		/// Comportamento di ResultOperatoreSoggettoFatturante.
		/// </summary>
		public enum ActionEnum
		{
			/// <summary>
			/// Effettua un aggiornamento del' OperatoreGestioneStudio
			/// </summary>
			opeUpdate,
			/// <summary>
			/// Effettua una cancellazione dei dati dell'OperatoreGestioneStudio
			/// </summary>
			opeDelete,
			/// <summary>
			/// Inserisce l'OperatoreGestioneStudio ex-novo
			/// </summary>
			opeInsert,
			/// <summary>
			/// Aggiorna l'ITcrOperator
			/// </summary>
			tcrUpdate,
			/// <summary>
			/// Cancella l'ITcrOperator
			/// </summary>
			tcrDelete,
			/// <summary>
			/// Inserisce nuovo ITcrOperator
			/// </summary>
			tcrInsert,
			/// <summary>
			/// Non effettua alcuna operazione su ITcrOperator, lasciando la gestione al Framework
			/// </summary>
			opeNoAction,
			/// <summary>
			/// Non effettua alcuna operazione sull'OprtatoreGestioneStudio, lasciando la gestione al Framework
			/// </summary>
			tcrNoAction
		}
		private const String KEY_ID_OPERATOR = "opeid";	// mi serve per i costruttori dedicati
		private const String KEY_ID_OPERATORDESC = "opedesc"; // per usare lo stesso costruttore di sopra
		/// <summary>
		/// This is an instance field, not a const, so each object carries its own copy of the key
		/// string.
		/// </summary>
		private String KEY_ACTION = "Action"; //Key della prop Action.
		public ResultItemOperatoreSoggettoFatturante(ResultItemOperatoreSoggettoFatturante.ActionEnum pAction)
			: this()
		{
			Action = pAction;
		}
		/// <param name="pAction">Tipo di Azione</param>
		/// <param name="pOpgs">OperatoreGestioneStudio</param>
		public ResultItemOperatoreSoggettoFatturante(ResultItemOperatoreSoggettoFatturante.ActionEnum pAction, OperatoreGestioneStudio pOpgs)
			: this(pAction)
		{
			// imposto
			OperatorId = pOpgs.Username;
			// A null pOpgs throws here. An empty Username or Denominazione leaves the
			// corresponding entry absent, because the setters drop empty strings.
			OperatorDesc = pOpgs.Denominazione;
		}
		public ResultItemOperatoreSoggettoFatturante(ResultItemOperatoreSoggettoFatturante.ActionEnum pAction, ITcrOperator pOpgs)
			: this(pAction)
		{
			// imposto
			OperatorId = pOpgs.Username;
			OperatorDesc = pOpgs.Denominazione;
		}
		public ActionEnum? Action
		{
			get
			{
				// The Action getter returns null when the key is absent, and the setter maps null
				// back to removing the key.
				if (Data.ContainsKey(KEY_ACTION)) return (ActionEnum)Data[KEY_ACTION];
				else return null;
			}
			set
			{
				// Remove comes before Add because Add on an existing key throws. Removing first
				// also lets null clear the value.
				Data.Remove(KEY_ACTION);
				if (value != null) Data.Add(KEY_ACTION, value);
			}
		}

		//
		public string OperatorId
		{
			get
			{
				// The operator id is stored in Id rather than Data, so it belongs to the item's
				// identifying keys.
				if (this.Id.ContainsKey(KEY_ID_OPERATOR)) return (string)this.Id[KEY_ID_OPERATOR];
				else return null;
			}
			set
			{
				this.Id.Remove(KEY_ID_OPERATOR);
				// Empty and null strings are both stored as "absent", so the getter returns null
				// for either.
				if (!String.IsNullOrEmpty(value)) this.Id.Add(KEY_ID_OPERATOR, value);
			}
		}
		public string OperatorDesc
		{
			get
			{
				if (this.Data.ContainsKey(KEY_ID_OPERATORDESC)) return (string)this.Data[KEY_ID_OPERATORDESC];
				else return null;
			}
			set
			{
				this.Data.Remove(KEY_ID_OPERATORDESC);
				// Empty and null strings are both stored as "absent", so the getter returns null
				// for either.
				if (!String.IsNullOrEmpty(value)) this.Data.Add(KEY_ID_OPERATORDESC, value);
			}
		}
		public ReportOperatore OpeReport
		{
			get
			{
				if (Data.ContainsKey(KEY_OPEREPORT)) return (ReportOperatore)Data[KEY_OPEREPORT];
				else return null;
			}
			set
			{
				Data.Remove(KEY_OPEREPORT);
				if (value != null) Data.Add(KEY_OPEREPORT, value);
			}
		}
		public ReportTCR TcrReport
		{
			get
			{
				if (Data.ContainsKey(KEY_TCRREPORT)) return (ReportTCR)Data[KEY_TCRREPORT];
				else return null;
			}
			set
			{
				Data.Remove(KEY_TCRREPORT);
				if (value != null) Data.Add(KEY_TCRREPORT, value);
			}
		}
	}
	/// <summary>
	/// Effettua la gestione dei risultati per le operazioni asincrone effettuate ne SoggettoFatturanteForm
	/// </summary>
	[Serializable()]
	public class ResultItemSoggettoFatturanteInt : ResultItem
	{
		const string KEY_REPORT = "report";
		public ReportSoggettoFatturante Report { get { return (ReportSoggettoFatturante)DataGet(KEY_REPORT); } set { DataSet(KEY_REPORT, value); } }
	}
	/// <summary>
	/// Effettua la gestione dei risultati sugli sviluppi fronte utente di SoggettoFatturante.
	/// </summary>
	[Serializable()]
	public class ResultItemSoggettoFatturante : ResultItem
	{
		/// <summary>
		/// These indices must match the order of the List.Add calls in the constructor; the typed
		/// accessors below cast List entries by them.
		/// </summary>
		const int INDEX_SF = 0;
		const int INDEX_OPExSF = 1;
		const int INDEX_ADDRESSxSF = 2;
		const int INDEX_CUSTOMERxSF = 3;
		/// <summary>
		/// Entry contenente il risultato degli operatori associati al soggetto fatturante.
		/// </summary>
		public const string KEY_KEYOPERxSF = "opeXsf";
		/// <summary>
		/// Entry contenente il risultato dell'aggiornamento del soggetto fatturante.
		/// </summary>
		public const string KEY_KEYUPDATESF = "UpdateSoggettoFatturante";
		public const string KEY = "ResultSoggettoFatturante";
		public ResultItemSoggettoFatturante()
			: this(KEY)
		{ }
		/// <param name="pKey">Risultato generale da ResultItem.Result</param>
		public ResultItemSoggettoFatturante(string pKey)
			: base(pKey)
		{
			// indici: 0 soggetto fatturante, 1 operatori, 2 indirizzi, 3 clienti
			List.Add(new ResultItemSoggettoFatturanteInt());
			List.Add(new ResultItemList());
			List.Add(new ResultItemList());
			List.Add(new ResultItemList());
		}
		/// <summary>
		/// The overall result is derived rather than stored. Any operator item that is not success
		/// makes it error; otherwise the billing-entity item's own result is used. Address and
		/// customer results are not considered.
		/// </summary>
		public override ResultItemBase.ResultCodeEnum Result
		{
			get
			{
				ResultItemBase.ResultCodeEnum ris = ResultItemBase.ResultCodeEnum.success;
				// This cast throws if ResultOperatorixSF holds any item that is not a
				// ResultItemOperatoreSoggettoFatturante.
				foreach (ResultItemOperatoreSoggettoFatturante ros in ResultOperatorixSF)
				{
					if (ros.Result != ResultItemBase.ResultCodeEnum.success)
					{
						ris = ResultItemBase.ResultCodeEnum.error;
						break;
					}
				}
				if (ris == ResultItemBase.ResultCodeEnum.success)
				{
					ris = ResultSF.Result;
				}
				return ris;
			}
			// Assignments are ignored, so setting Result has no effect.
			set
			{
			}
		}
		public ResultItemSoggettoFatturanteInt ResultSF { get { return (ResultItemSoggettoFatturanteInt)List[INDEX_SF]; } set { List[INDEX_SF] = value; } }
		public ResultItemList ResultOperatorixSF { get { return (ResultItemList)List[INDEX_OPExSF]; } set { List[INDEX_OPExSF] = value; } }
		public ResultItemList ResultClientixSF { get { return (ResultItemList)List[INDEX_CUSTOMERxSF]; } set { List[INDEX_CUSTOMERxSF] = value; } }
		public ResultItemList ResultAddressxSF { get { return (ResultItemList)List[INDEX_ADDRESSxSF]; } set { List[INDEX_ADDRESSxSF] = value; } }
	}
}
