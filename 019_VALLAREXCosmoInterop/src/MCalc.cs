/*
 * Keeps a movement or expense entry's amount, quantity, percentage, duration and total fields,
 * reached through mapper interfaces, in step with pricing from a service code (Prestazione).
 * MovementCalc is the entry point. It owns one CommonData, and a MovementCalcStandard and a
 * MovementCalcGroups are built over the same mappers and share that object. Each Trigger method
 * updates CommonData and then picks a path through CommonData.UseStandardCalc. The standard path
 * fills values from unit, percentage or flat-fee tariffs or from the operator's hourly revenue.
 * The group path dispatches through delegate tables keyed by group-table application and tariff
 * type, covering layout, intermediate values, totals and min/max checks. MovementRecalcManager
 * runs the same logic on in-memory mappers, loading an entry with CopyIn and reading the results
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Text;

using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Hierarchy;
using VALLAREX.Utils.EditingItems;
using VALLAREX.Utils.WCF;
using VALLAREX.Cosmo.Interop.Basic;
using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.DataAccess.Dati;
using VALLAREX.DataAccess.Platform.Service;
using VALLAREX.DataAccess.DataLayer2.Infragistics;
using VALLAREX.Utils.v20.Calc;
using VALLAREX.Cosmo.Interop.Hierarchy;
using VALLAREX.Utils.v20.SharedStructure;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop {
	/// <summary>
	/// Only a container: all behaviour lives in the nested types, and the empty constructor sets no
	/// state.
	/// </summary>
	public class MCalc {

		public MCalc(){
		}
			
		/// <summary>
		/// Base for every calculator here. It splits the three-field mapper groups into separate
		/// number and label fields, applies a DescriptionTextFieldEnabling to them and shows result
		/// messages. The fields are protected so that the standard, group and facade subclasses all
		/// drive the same controls.
		/// </summary>
		public class MovementCalcFields {
			/// <summary>
			/// Format string for the exception thrown when the entity type is neither handled nor
			/// nothingToDo; {0} receives the enum name.
			/// </summary>
			protected const string EXC_INVALIDCUSTOMTYPE = "Ivalid CustomType: {0}";
			/// <summary>
			/// Message codes handed to _delegates.Code2StringDesc to get display text. This code
			/// only passes the numbers on, so the wording for each code comes from whoever supplies
			/// the delegate.
			/// </summary>
			public const int UPDATEVALUEFIELDS_MSG_USINGGROUP = 1;
			public const int UPDATEVALUEFIELDS_MSG_GROUPNOTFOUND = 2;
			public const int UPDATEVALUEFIELDS_MSG_GROUPNOTFOUNDAPPROXUSED = 3;
			public const int CTLMOVIMENTOVARFIELDS_MSG_IMPOSTADURATA = 4;
			public const int CTLMOVIMENTOVARFIELDS_MSG_IMPOSTASPESA = 5;
			public const int CTLMOVIMENTOVARFIELDS_MSG_IMPOSTAREPERC = 6;
			public const int CTLMOVIMENTOVARFIELDS_MSG_IMPOSTAREQTA = 7;
			public const int CTLMOVIMENTOVARFIELDS_MSG_IMPOSTAREIMPORTO = 8;
			public const int CTLMOVIMENTOVARFIELDS_MSG_IMPORTOFORFAIT = 9;
			public const int CTLMOVIMENTOVARFIELDS_MSG_IMPORTO = 10;
			
			public const int UPDATEVALUEFIELDS_MSG_LEVELFORCUSTOMERINVOICEISSUERNOTFOUND = 11;
			public const int UPDATEVALUEFIELDS_MSG_CALCERROR = 12;
			public const int UPDATEVALUEFIELDS_MSG_CHECKMINMAXUNITARIA = 13;
			public const int UPDATEVALUEFIELDS_MSG_CHECKMINMAXPERC = 14;
			public const int UPDATEVALUEFIELDS_MSG_CHECKMINMAXFORFAIT = 15;
			public const int WKICOSMOCOMPONENTSSTUDIO_MSG_NODATIECONOMICIOPERATORE = 16;

			/// <summary>
			/// Callback bundle from the constructor. It is used for message text everywhere, and
			/// MovementCalc also uses it to build its data managers.
			/// </summary>
			protected IDelegates _delegates;

			/// <summary>
			/// The amount, quantity, percentage and total mappers that the calculations read and
			/// write; each stays null when its group or number mapper was not supplied.
			/// </summary>
			protected IDecimalAmountMapper _txtImporto;
			protected IDecimalQuantityMapper _txtQuantita;
			protected IPercMapper _txtPerc;
			protected IDecimalNOTNullableNumberMapper _txtImportoTotale;

			protected IDecimalNOTNullableNumberMapper _txtRicavoUnitario;
			protected IDecimalNOTNullableNumberMapper _txtRicavoTotale;
			protected IDecimalNOTNullableNumberMapper _txtCostoTotale;
			protected IDecimalNOTNullableNumberMapper _txtCostoUnitario;
			protected IControlMapper _gBoxCassaBanca;

			protected ILabelMapper _labelAmountDescription;

			protected ILabelMapper _lblPerc;
			protected ILabelMapper _lblPercDescription;

			protected ILabelMapper _lblTotalAmount;
			protected ILabelMapper _lblTotalAmountDescription;
			protected ILabelMapper _lblQuantityDescription;

			protected ILabelMapper _labelCalcModeError;
			protected ILabelMapper _lblQuantity;
			protected ILabelMapper _lblAmount;
			protected ILabelMapper _labelMessage;

			protected ITimeSpanMapper _txtDurata;

			/// <summary>
			/// Bounds objects are created only when the matching number mapper exists, so a null
			/// bound means that field is absent. MinMax intermediate steps fill them, and the
			/// DoCheck handlers read them.
			/// </summary>
			protected MinMaxBound _mmBoundAmount;
			protected MinMaxBound _mmBoundTotalAmount;
			protected MinMaxBound _mmBoundPerc;

			/// <summary>
			/// Any group argument may be null; its number, title and explanation fields then stay
			/// null. SetDescriptionTextAndEnabling and the total calculations dereference
			/// _txtImporto, _txtQuantita and _txtImportoTotale without a check, so callers that
			/// reach those methods must supply the amount, quantity and total groups.
			/// </summary>
			public MovementCalcFields(
				IThreeFieldsAmountMapper pAmount,
				IThreeFieldsQuantityMapper pQuantity,
				IThreeFieldsPercMapper pPerc,

				ITimeSpanMapper pTxtDurata,
				IDecimalNOTNullableNumberMapper pTxtCostoUnitario,
				IDecimalNOTNullableNumberMapper pTxtRicavoUnitario,

				IThreeFieldsAmountMapper pTotalAmount,
				IDecimalNOTNullableNumberMapper pTxtCostoTotale,
				IDecimalNOTNullableNumberMapper pTxtRicavoTotale,

				IControlMapper pCassaBanca,

				ILabelMapper pLabelCalcModeError,
				ILabelMapper pLabelMessage,
				IDelegates code2StringDesc
			) {
				_delegates = code2StringDesc;

				if (pAmount != null) {
					_txtImporto = pAmount.TxtNumberMapper;
					_lblAmount = pAmount.LblTitleMapper;
					_labelAmountDescription = pAmount.LblExplanationMapper;
					if (pAmount.TxtNumberMapper != null) {
						// The amount bound keeps a reference to the same number mapper it will
						// later check, so bound and control stay paired.
						_mmBoundAmount = new MinMaxBound(pAmount.TxtNumberMapper);
					}
				}

				if (pQuantity != null) {
					_txtQuantita = pQuantity.TxtNumberMapper;
					_lblQuantity = pQuantity.LblTitleMapper;
					_lblQuantityDescription = pQuantity.LblExplanationMapper;
				}

				if (pPerc != null) {
					_txtPerc = pPerc.TxtNumberMapper;
					_lblPerc = pPerc.LblTitleMapper;
					_lblPercDescription = pPerc.LblExplanationMapper;
					if (_txtPerc != null) {
						_mmBoundPerc = new MinMaxBound(_txtPerc);
					}
				}
				
				// Duration, cost and revenue mappers come in directly rather than in three-field
				// groups; any of them may be null, and the methods that use them check first.
				_txtDurata = pTxtDurata;
				_txtCostoUnitario = pTxtCostoUnitario;
				_txtCostoTotale = pTxtCostoTotale;
				_txtRicavoUnitario = pTxtRicavoUnitario;
				_txtRicavoTotale = pTxtRicavoTotale;

				if (pTotalAmount != null) {
					_txtImportoTotale = pTotalAmount.TxtNumberMapper;
					_lblTotalAmount = pTotalAmount.LblTitleMapper;
					_lblTotalAmountDescription = pTotalAmount.LblExplanationMapper;
					if (_txtImportoTotale != null) {
						_mmBoundTotalAmount = new MinMaxBound(_txtImportoTotale);
					}
				}

				// Cash/bank box is only enabled or disabled by the standard path, never read.
				_gBoxCassaBanca = pCassaBanca;

				_labelCalcModeError = pLabelCalcModeError;
				_labelMessage = pLabelMessage;
			}

			public IDecimalAmountMapper TxtImporto {
				get {
					return _txtImporto;
				}
			}

			public IDecimalQuantityMapper TxtQuantita { 
				get { 
					return _txtQuantita;
				}
			}
			

			public ITimeSpanMapper TxtDurata {
				get {
					return _txtDurata;
				}
				set {
					_txtDurata = value;
				}
			}

			public ILabelMapper LabelImporto {
				get {
					return _lblAmount;
				}
				set {
					_lblAmount = value;
				}
			}

			/// <summary>
			/// Joins the non-empty messages with commas and shows them; for example ("", "A", null,
			/// "B") gives "A,B" with the label visible. When every message is null or empty, the
			/// label is emptied and hidden. The base version only touches the label;
			/// MovementCalcBase's override records resultCode in the shared data first. Nothing
			/// happens without a message label.
			/// </summary>
			public virtual void CalcResultSetValueAndDisplayMessage(ResultItemBase.ResultCodeEnum resultCode, params string[] pMessage) {
				if (_labelMessage != null) {
					StringBuilder sb=new StringBuilder();
					foreach (string oneMessage in pMessage){
						if (!string.IsNullOrEmpty(oneMessage)){
							if (sb.Length>0) sb.Append(",");
							sb.Append(oneMessage);
						}
					}

					string messages=sb.ToString();
					if (!string.IsNullOrEmpty(messages)) {
						_labelMessage.Text = messages;
						_labelMessage.Visible=true;
					}else{
						_labelMessage.Text = string.Empty;
						_labelMessage.Visible=false;
					}
				}
			}

			/// <summary>
			/// Applies a pending set of UI changes. A text is written only when both the label and
			/// the new value are non-null, and an Enable or Error flag only when it has a value, so
			/// null means leave unchanged. An object built with standard init holds empty strings,
			/// which are non-null, so it does blank every description label.
			/// </summary>
			protected void SetDescriptionTextAndEnabling(DescriptionTextFieldEnabling pDtae) {
				if (_lblAmount!=null && pDtae.LabelAmount!=null) {
					_lblAmount.Text = pDtae.LabelAmount;
				}
				if (_labelAmountDescription != null && pDtae.DescAmount != null) {
					_labelAmountDescription.Text = pDtae.DescAmount;
				}
				if (_lblPercDescription != null && pDtae.DescPerc != null) {
					_lblPercDescription.Text = pDtae.DescPerc;
				}
				if (_lblTotalAmountDescription != null && pDtae.DescTotalAmount != null) {
					_lblTotalAmountDescription.Text = pDtae.DescTotalAmount;
				}
				if (_lblQuantityDescription != null && pDtae.DescQuantity != null) {
					_lblQuantityDescription.Text = pDtae.DescQuantity;
				}
				if (pDtae.EnableAmount.HasValue) {
					_txtImporto.Enabled = pDtae.EnableAmount.Value;
				}
				if (pDtae.EnableAmount.HasValue) {
					_txtImportoTotale.ReadOnly = !pDtae.EnableTotalAmount.Value;
				}
				if (pDtae.EnableTotalAmount.HasValue) {
					_txtImportoTotale.Enabled = pDtae.EnableTotalAmount.Value;
				}
				if (pDtae.EnableQuantity.HasValue) {
					_txtQuantita.Enabled = pDtae.EnableQuantity.Value;
				}
				// The percentage mapper is optional, so each of its settings is guarded while
				// amount, quantity and total are assumed present.
				if (pDtae.EnablePerc.HasValue && _txtPerc != null) {
					_txtPerc.Enabled = pDtae.EnablePerc.Value;
				}

				//  Clears
				if (DisplayAsEmpty(pDtae.ClearAmount)) {
					// A cleared amount is also zeroed silently, so totals computed afterwards read
					// 0 rather than the hidden previous value.
					_txtImporto.DisplayAsEmpty(true);
					_txtImporto.SetValueSilent(0);
				} else {
					_txtImporto.DisplayAsEmpty(false);
				}
				// DisplayAsEmpty is called on these fields on every pass, so a null or false Clear
				// flag actively restores normal display of a previously cleared field.
				_txtImportoTotale.DisplayAsEmpty(DisplayAsEmpty(pDtae.ClearTotalAmount));
				_txtQuantita.DisplayAsEmpty(DisplayAsEmpty(pDtae.ClearQuantity));
				if (_txtPerc != null) {
					_txtPerc.DisplayAsEmpty(DisplayAsEmpty(pDtae.ClearPerc));
				}

				//  Errors
				if (pDtae.ErrorAmount.HasValue) {
					// Error flags are applied last, after enabling and clearing, and only when
					// set; the group path resets them with InitError before its checks.
					_txtImporto.ErrorStatus = pDtae.ErrorAmount.Value;
				}
				if (pDtae.ErrorPerc.HasValue && _txtPerc != null) {
					_txtPerc.ErrorStatus = pDtae.ErrorPerc.Value;
				}
				if (pDtae.ErrorQuantity.HasValue) {
					_txtQuantita.ErrorStatus = pDtae.ErrorQuantity.Value;
				}
				if (pDtae.ErrorTotalAmount.HasValue) {
					_txtImportoTotale.ErrorStatus = pDtae.ErrorTotalAmount.Value;
				}
			}

			/// <summary>
			/// Treats null and false alike, so an unset Clear flag counts as no clear.
			/// </summary>
			private bool DisplayAsEmpty(bool? pValue) {
				if (!pValue.HasValue || !pValue.Value) {
					return false;
				} else {
					return true;
				}
			}

			/// <summary>
			/// Optional lower and upper limit for one numeric control. MinMax intermediate steps
			/// fill Min and Max from the price groups, and the DoCheck handlers compare the
			/// control's current value against them.
			/// </summary>
			protected class MinMaxBound {
				public decimal? Min;
				public decimal? Max;
				public IDecimalNOTNullableNumberMapper Control;
				
				public MinMaxBound(IDecimalNOTNullableNumberMapper pControl) {
					Control = pControl;
				}
			
				/// <summary>
				/// A missing limit leaves that side open and both ends are inclusive. With Min 10
				/// and no Max, 5 fails and 12 passes; with Min 10 and Max 20, 20 passes; with
				/// neither set, every value passes.
				/// </summary>
				public bool CheckBound(decimal pValue) {
					bool ret=true;
					if (Min.HasValue && Max.HasValue) {
						ret = pValue >= Min.Value && pValue <= Max.Value;
					} else if (Min.HasValue) {
						ret = pValue >= Min.Value;
					} else if (Max.HasValue) {
						ret = pValue <= Max.Value;
					}
					return ret;
				}
			}

			/// <summary>
			/// Concrete IDelegates holding eight callbacks. MovementCalc uses them to build
			/// ManageEcoData, ManagePrestazione and PracticeBag, MovementRecalcManager uses them
			/// for its practice/customer and practice/issuer helpers, and every class uses
			/// Code2StringDesc for message text.
			/// </summary>
			public class Delegates : IDelegates {
				/// <summary>
				/// Fetches a structure for a studio and operator matching a query; PracticeBag uses
				/// it to load one practice with its invoice-issuer dynamic field.
				/// </summary>
				public delegate Struttura GetStrutturaDelegate(string studioId, string operatorUsername, StrutturaQry qry);

				private DescriptionTextFieldEnabling.Code2StringDescDelegate _code2StringDesc;
				private GetStrutturaDelegate _getStruttura;
				private ManageEcoData.DatiEconomiciPraticaGetDelegate _datiEconomiciPraticaGet;
				private ManageEcoData.GetDatiEconomiciOperatoreDelegate _getDatiEconomiciOperatore;
				private ManagePrestazione.GetPrestazioneDelegate _getPrestazioneComplete;
				private ManagePriceList.GetInvoiceIssuerPriceListDelegate _getInvoiceIssuerPriceList;
				private ManagePrestazione.WriteLogDelegate _writeLog;
				private ManagePracticeXCustomer.PracticeXCustomerGetDelegate _practiceXCustomer;

				public Delegates(
					DescriptionTextFieldEnabling.Code2StringDescDelegate code2StringDesc,
					GetStrutturaDelegate getStruttura,
					ManageEcoData.DatiEconomiciPraticaGetDelegate datiEconomiciPraticaGet,
					ManageEcoData.GetDatiEconomiciOperatoreDelegate getDatiEconomiciOperatore,
					ManagePrestazione.GetPrestazioneDelegate getPrestazioneComplete,
					ManagePriceList.GetInvoiceIssuerPriceListDelegate getInvoiceIssuerPriceList,
					ManagePrestazione.WriteLogDelegate writeLog,
					ManagePracticeXCustomer.PracticeXCustomerGetDelegate practiceXCustomer
				) {
					_code2StringDesc = code2StringDesc;
					_getStruttura = getStruttura;
					_datiEconomiciPraticaGet = datiEconomiciPraticaGet;
					_getDatiEconomiciOperatore = getDatiEconomiciOperatore;
					_getPrestazioneComplete = getPrestazioneComplete;
					_getInvoiceIssuerPriceList = getInvoiceIssuerPriceList;
					_writeLog = writeLog;
					_practiceXCustomer = practiceXCustomer;
				}

				/// <summary>
				/// Read-only accessors. The callbacks are fixed at construction and no member can
				/// swap them later.
				/// </summary>
				public MovementCalcFields.DescriptionTextFieldEnabling.Code2StringDescDelegate Code2StringDesc {
					get { return _code2StringDesc; }
				}

				public MovementCalcFields.Delegates.GetStrutturaDelegate GetStruttura { 
					get { return _getStruttura; }
				}

				public ManageEcoData.DatiEconomiciPraticaGetDelegate DatiEconomiciPraticaGet { 
					get { return _datiEconomiciPraticaGet; }
				}

				public ManageEcoData.GetDatiEconomiciOperatoreDelegate GetDatiEconomiciOperatore { 
					get { return _getDatiEconomiciOperatore; }
				}

				public ManagePrestazione.GetPrestazioneDelegate GetPrestazioneComplete {
					get { return _getPrestazioneComplete; }
				}

				public ManagePriceList.GetInvoiceIssuerPriceListDelegate GetInvoiceIssuerPriceList {
					get { return _getInvoiceIssuerPriceList; }
				}

				public ManagePrestazione.WriteLogDelegate WriteLog {
					get { return _writeLog; }
				}

				public ManagePracticeXCustomer.PracticeXCustomerGetDelegate PracticeXCustomer { 
					get { return _practiceXCustomer; }
				}
			}

			/// <summary>
			/// A batch of pending changes to labels, enabled states, clear states and error states,
			/// applied in one go by SetDescriptionTextAndEnabling. Null fields mean no change. The
			/// group path starts from an all-null instance and resets chosen sections with the Init
			/// methods, while the standard path and Clear use the fully initialised defaults.
			/// </summary>
			public class DescriptionTextFieldEnabling {
				/// <summary>
				/// Turns one of the numeric message codes into display text; the code is nullable
				/// in the signature, but callers here always pass a constant.
				/// </summary>
				public delegate string Code2StringDescDelegate(int? descCode);

				private Code2StringDescDelegate _code2StringDesc;
				public string GlobalMessage;

				public bool? EnablePerc = null;
				public bool? EnableAmount = null;
				public bool? EnableTotalAmount = null;
				public bool? EnableQuantity = null;

				public string LabelAmount;

				private string _descAmount;
				private string _descQuantity;
				private string _descPerc;
				private string _descTotalAmount;

				public bool? ClearPerc = null;
				public bool? ClearAmount = null;
				public bool? ClearTotalAmount = null;
				public bool? ClearQuantity = null;
			
				public bool? ErrorPerc = null;
				public bool? ErrorAmount = null;
				public bool? ErrorTotalAmount = null;
				public bool? ErrorQuantity = null;

				/// <summary>
				/// With pStandardInit false, every field stays null and the object changes nothing
				/// until its fields are set. With true, it carries the full default state built by
				/// the five Init methods.
				/// </summary>
				public DescriptionTextFieldEnabling(
					bool pStandardInit,
					Code2StringDescDelegate code2StringDesc
				) {
					_code2StringDesc = code2StringDesc;
					if (pStandardInit) {
						InitLabel();
						InitDesc();
						InitEnable();
						InitError();
						InitClear();
					}
				}

				public string DescAmount { 
					get { 
						return _descAmount;
					} 
					set { 
						_descAmount = value;
					}
				}

				public string DescQuantity {
					get {
						return _descQuantity;
					}
					set {
						_descQuantity = value;
					}
				}

				public string DescPerc { 
					get { 
						return _descPerc;
					}
					set {
						_descPerc = value;
					}
				}

				public string DescTotalAmount {
					get {
						return _descTotalAmount;
					}
					set {
						_descTotalAmount = value;
					}
				}

				/// <summary>
				/// Default title for the amount is the empty string, which blanks the amount title
				/// when applied.
				/// </summary>
				public void InitLabel() {
					LabelAmount = string.Empty;
				}

				public void InitDesc () {
					DescAmount = string.Empty;
					DescQuantity = string.Empty;
					DescPerc = string.Empty;
					DescTotalAmount = string.Empty;
				}

				/// <summary>
				/// Default enabling makes percentage, amount and quantity editable and turns the
				/// total-amount field off.
				/// </summary>
				public void InitEnable () {
					EnablePerc = true;
					EnableAmount = true;
					EnableTotalAmount = false;
					EnableQuantity = true;
				}

				/// <summary>
				/// Clears every error flag; the group path calls this just before its checks so
				/// that only fresh check failures show.
				/// </summary>
				public void InitError() {
					ErrorPerc =	false;
					ErrorAmount = false;
					ErrorTotalAmount = false;
					ErrorQuantity = false;
				}

				/// <summary>
				/// Switches every field back to normal display; it does not zero any value.
				/// </summary>
				public void InitClear() {
					ClearPerc =	false;
					ClearAmount = false;
					ClearTotalAmount = false;
					ClearQuantity = false;
				}

				/// <summary>
				/// Text for a possibly missing value: null gives "--", a DateTime gives its short
				/// time string, and anything else uses ToString. Used to build range descriptions,
				/// so a null minimum with a maximum of 50 renders as "--" + "-" + "50", that is
				/// "---50".
				/// </summary>
				public static string GetSafeText(object pValue) {
					string ret="--";
					if (pValue!=null) {
						if (pValue.GetType()==typeof(DateTime)) {
							ret=((DateTime)pValue).ToShortTimeString();
						}else{
							ret=pValue.ToString();
						}
					}
					return ret;
				}
			}

			/// <summary>
			/// Names the input that set off a group recalculation; the test handlers use it to
			/// decide whether the intermediate step should run for that change.
			/// </summary>
			public enum DataTriggerEnum {
				amount,
				quantity,
				perc,
				servicecode,
				customer,
				invoiceissuer,
				date,
				duration,
				user,
				cost,
				revenue,
				calcmode,
				totalamount,
				refamount
			}

			/// <summary>
			/// The callbacks the calculators need, kept behind an interface so that callers can
			/// supply their own implementation.
			/// </summary>
			public interface IDelegates {
				DescriptionTextFieldEnabling.Code2StringDescDelegate Code2StringDesc { get; }
				Delegates.GetStrutturaDelegate GetStruttura { get; }
				ManageEcoData.DatiEconomiciPraticaGetDelegate DatiEconomiciPraticaGet { get; }
				ManageEcoData.GetDatiEconomiciOperatoreDelegate GetDatiEconomiciOperatore { get; }
				ManagePrestazione.GetPrestazioneDelegate GetPrestazioneComplete { get; }
				ManagePriceList.GetInvoiceIssuerPriceListDelegate GetInvoiceIssuerPriceList { get; }
				ManagePrestazione.WriteLogDelegate WriteLog { get; }
				ManagePracticeXCustomer.PracticeXCustomerGetDelegate PracticeXCustomer { get; }
			}
		}

		/// <summary>
		/// Adds the shared CommonData to the field-holding base. MovementCalc passes one CommonData
		/// instance to both its standard and group calculators, so state written through either one
		/// is seen by the other.
		/// </summary>
		public class MovementCalcBase : MovementCalcFields {
			protected CommonData _commonData;

			public MovementCalcBase(
				IThreeFieldsAmountMapper pAmount,
				IThreeFieldsQuantityMapper pQuantity, 
				IThreeFieldsPercMapper pPerc,

				ITimeSpanMapper pTxtDurata,
				IDecimalNOTNullableNumberMapper pTxtCostoUnitario,
				IDecimalNOTNullableNumberMapper pTxtRicavoUnitario,

				IThreeFieldsAmountMapper pTotalAmount,
				IDecimalNOTNullableNumberMapper pTxtCostoTotale,
				IDecimalNOTNullableNumberMapper pTxtRicavoTotale,

				IControlMapper pCassaBanca,

				ILabelMapper pLabelCalcModeError,
				ILabelMapper pLabelMessage,
				CommonData commonData,
				IDelegates code2StringDesc
			) : base(
				pAmount,
				pQuantity,
				pPerc,
				
				pTxtDurata,
				pTxtCostoUnitario,
				pTxtRicavoUnitario,
				
				pTotalAmount,
				pTxtCostoTotale,
				pTxtRicavoTotale,

				pCassaBanca,
				
				pLabelCalcModeError,
				pLabelMessage,
				code2StringDesc
				) {
					_commonData = commonData;
			}
		
			/// <summary>
			/// Stores the result code in the shared data first, so MovementCalc.Result reflects the
			/// last calculation, then updates the message label.
			/// </summary>
			public override void CalcResultSetValueAndDisplayMessage(ResultItemBase.ResultCodeEnum resultCode, params string[] pMessage) {
				_commonData._result = resultCode;
				base.CalcResultSetValueAndDisplayMessage(resultCode, pMessage);
			}

			/// <summary>
			/// Mutable state shared by the facade and both calculators: movement date, customer and
			/// issuer codes, operator, current service code, current practice, calculation type,
			/// last result and annotations. There is no locking, so every trigger must run on one
			/// thread at a time.
			/// </summary>
			public class CommonData {
				/// <summary>
				/// Evaluated on every read of _entityType, so the entity type can change between
				/// calls without notifying anything.
				/// </summary>
				private MovementCalc.FeedMovementTypeDelegate _feedMovementType;

				public DateTime? _datamovimento;
				public string _customerSubjectTypeAndCode;
				public string _idOperatore;
				public string _iiSubjectTypeAndCodeGet;

				/// <summary>
				/// Resolves service codes for a given issuer, customer, operator and date; both
				/// reload routines go through it.
				/// </summary>
				public ManagePrestazione _serviceCodeBag;

				public MovementCalc.PracticeBag _practiceBag;

				/// <summary>
				/// Starts as the price-list calculation, so a new calculator uses tariff values
				/// until TriggerCalcType says otherwise.
				/// </summary>
				public Movimento.TipoCalcoloEnum _calcoloPrestazioniUnitarie = Movimento.TipoCalcoloEnum.tariffario;

				public Prestazione _prestazione;
				public Struttura.Pratica _lastPracticeUsed;

				/// <summary>
				/// Written by the MovementCalcBase override of CalcResultSetValueAndDisplayMessage
				/// and exposed as MovementCalc.Result.
				/// </summary>
				public VALLAREX.Utils.v20.Calc.ResultItemBase.ResultCodeEnum _result;

				/// <summary>
				/// Filled by DoTotalCalc and never trimmed here; it keeps growing across group
				/// calculations until a caller clears it, as MovementRecalcManager.Recalc does.
				/// </summary>
				public List<string> _calcAnnotations = new List<string>();

				/// <summary>
				/// While true, the standard path skips steps that overwrite values and applies only
				/// enabling and labels; CopyIn sets it around loading stored values so they
				/// survive.
				/// </summary>
				public bool _dataInitializing;

				public ManageEcoData _manageEcoData;

				/// <summary>
				/// Operator revenue per hour. Null means not yet loaded; CalcRicavoOperatore sets
				/// it to 0 when no economic data exists.
				/// </summary>
				public decimal? _ricavoOperatore=null;

				/// <summary>
				/// When true, PrestazioneNull disables amount, quantity and cash/bank while no
				/// service code is chosen.
				/// </summary>
				public bool _prestazioneObbligatoria;

				public CommonData(MovementCalc.FeedMovementTypeDelegate feedMovementType){
					_feedMovementType = feedMovementType;
				}

				/// <summary>
				/// Calls the feed delegate on each read, so the delegate must be non-null and
				/// cheap.
				/// </summary>
				public MovementCalc.EntityTypeEnum _entityType {
					get { return _feedMovementType(); }
				}

				/// <summary>
				/// Picks how the total is built. With no service, ricavooperatore gives
				/// noprestazionedurata and any other type gives noprestazionequantita. With a
				/// service and ricavooperatore, a forfait tariff gives durataforfait and any other
				/// tariff gives durata. A service with any other calculation type keeps quantita.
				/// </summary>
				public MCalc.MovementCalc.CalcTotModeEnum GetCalcTotMode() {
					MovementCalc.CalcTotModeEnum ret = MCalc.MovementCalc.CalcTotModeEnum.quantita;

					if (_prestazione == null) {
						if (_calcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore) {
							ret = MCalc.MovementCalc.CalcTotModeEnum.noprestazionedurata;
						} else {
							ret = MCalc.MovementCalc.CalcTotModeEnum.noprestazionequantita;
						}
					} else {
						if (_calcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore) {
							if (_prestazione != null &&
								_prestazione.TipoTariffa == Prestazione.TipoTariffaEnum.forfait) {
								ret = MCalc.MovementCalc.CalcTotModeEnum.durataforfait;
							} else {
								ret = MCalc.MovementCalc.CalcTotModeEnum.durata;
							}
						}
					}
					return ret;
				}
				
				/// <summary>
				/// The group path is chosen only when all of these hold: a data level other than
				/// none, a service code, ApplyGroups true, a calculation type other than
				/// ricavooperatore, and an entity that is not spesa. For example, a movimento with
				/// ApplyGroups true, tariffario type and basic level goes to the group path, and
				/// the same settings on a spesa stay standard. With no service the result is true.
				/// </summary>
				public bool UseStandardCalc() {
					var dataLevel = GetDataLevel();
					if (dataLevel!=Prestazione.DataLevelEnum.none && _prestazione!=null && _prestazione.ApplyGroups.HasValue && _prestazione.ApplyGroups.Value && _calcoloPrestazioniUnitarie != Movimento.TipoCalcoloEnum.ricavooperatore) {
						return _entityType == MovementCalc.EntityTypeEnum.spesa;
					} else {
						return true;
					}
				}

				/// <summary>
				/// Without a service the level counts as basic, which on its own does not force the
				/// group path.
				/// </summary>
				Prestazione.DataLevelEnum GetDataLevel() {
					if (_prestazione != null) {
						return _prestazione.DataLevel;
					} else {
						return Prestazione.DataLevelEnum.basic;
					}
				}
			}
		}
		
		/// <summary>
		/// Group-table path. It reloads the service code for the current issuer, customer, operator
		/// and date into _serviceCodeForGroup, then routes each step through a table of handlers
		/// chosen by the group table's application (fixed values, groups, min/max) and tariff type
		/// (unit, flat fee, percentage).
		/// </summary>
		public class MovementCalcGroups : MovementCalcBase{
			/// <summary>
			/// Public so that MovementCalc can clear it and report it as LastServiceCodeUsed when
			/// groups apply.
			/// </summary>
			public Prestazione 
				_serviceCodeForGroup;

			/// <summary>
			/// Seven dispatch tables filled by InitEngine. Until InitEngine runs they are null, and
			/// any group step would throw NullReferenceException when the dispatcher reads a
			/// handler from them.
			/// </summary>
			private DoSomethigClass
				_doLayout,
				_doIntermediate,
				_doTotal,
				_testIfExecLayout,
				_testIfExecInt,
				_checkValues,
				_checkOnConfirm;
			
			public MovementCalcGroups(
				IThreeFieldsAmountMapper pAmount,
				IThreeFieldsQuantityMapper pQuantity,
				IThreeFieldsPercMapper pPerc,

				ITimeSpanMapper pTxtDurata,
				IDecimalNOTNullableNumberMapper pTxtCostoUnitario,
				IDecimalNOTNullableNumberMapper pTxtRicavoUnitario,

				IThreeFieldsAmountMapper pTotalAmount,
				IDecimalNOTNullableNumberMapper pTxtCostoTotale,
				IDecimalNOTNullableNumberMapper pTxtRicavoTotale,

				IControlMapper pCassaBanca,

				ILabelMapper pLabelCalcModeError,
				ILabelMapper pLabelMessage,
				CommonData commonData,
				IDelegates code2StringDesc
			) : base(
				pAmount,
				pQuantity,
				pPerc,
				
				pTxtDurata,
				pTxtCostoUnitario,
				pTxtRicavoUnitario,
				
				pTotalAmount,
				pTxtCostoTotale,
				pTxtRicavoTotale,

				pCassaBanca,
				
				pLabelCalcModeError,
				pLabelMessage,
				commonData,
				code2StringDesc
				) {
					
			}

			/// <summary>
			/// Runs only when the reload found a service whose group table exists and ApplyGroups
			/// is true. It sets the quantity title to the table's unit description and lets the
			/// layout handler edit the settings object; applying those settings is left to the
			/// caller.
			/// </summary>
			public void _____groupDrawLayout(DataTriggerEnum pDataTrigger, DescriptionTextFieldEnabling pDescriptioEnablingSettings) {
				if (ReloadServiceCodeForGroup()) {
					if (_serviceCodeForGroup.ApplyGroups.HasValue && _serviceCodeForGroup.ApplyGroups.Value && _serviceCodeForGroup.Groups != null && _serviceCodeForGroup.Groups.Table!=null) {
						if (_lblQuantity!=null) {
							_lblQuantity.Text = _serviceCodeForGroup.Groups.Table.UnitDescription;
						}
						_____ExecuteMainSwitchOnTheClassPassed(_serviceCodeForGroup, pDescriptioEnablingSettings, pDataTrigger, _doLayout);
					}
				}
			}

			/// <summary>
			/// Full group recalculation, in this order: both test tables judge the trigger before
			/// anything changes; layout runs with enable and clear defaults restored; intermediate
			/// values run with descriptions reset; errors are reset and values checked; all
			/// settings are applied once; the total is computed only when the check ended ok or
			/// with a warning. A check warning text goes before the total's own message, so both
			/// can show as "warning,calc message". Any check error skips the total and reports
			/// error.
			/// </summary>
			public void _____groupCalcTotal(DataTriggerEnum pDataTrigger) {
				if (ReloadServiceCodeForGroup()) {
					// Starts all-null, so only the sections reset below or set by handlers reach
					// the controls.
					var dtae = new MovementCalcFields.DescriptionTextFieldEnabling(false, _delegates.Code2StringDesc);

					// The layout test handlers return ok in every cell, and an undefined tariff
					// type returns the default ok result, so layout runs whenever the reload
					// succeeds.
					var result1 = _____ExecuteMainSwitchOnTheClassPassed(_serviceCodeForGroup, dtae, pDataTrigger, _testIfExecLayout);
					var execInt = _____ExecuteMainSwitchOnTheClassPassed(_serviceCodeForGroup, dtae, pDataTrigger, _testIfExecInt);

					if (result1.Result == ExecuteMainSwitchClassResult.ResultEnum.ok) {
						// Restores the default enabling and clear state before layout overrides
						// some fields, so a field that the new layout does not mention returns to
						// its default.
						dtae.InitEnable();
						dtae.InitClear();
						_____groupDrawLayout(pDataTrigger, dtae);
					}

					if (execInt.Result == ExecuteMainSwitchClassResult.ResultEnum.ok) {
						// Descriptions are reset only when the intermediate step will run, so
						// ranges written earlier survive a trigger that skips it.
						dtae.InitDesc();
						_____calcIntermediate(pDataTrigger, dtae);
					}

					dtae.InitError();
					// Only the MinMax cells have check handlers; fixed and group tables return the
					// default ok result here.
					var result3 = _____ExecuteMainSwitchOnTheClassPassed(_serviceCodeForGroup, dtae, pDataTrigger, _checkValues);
					SetDescriptionTextAndEnabling(dtae);
					if (
						result3.Result == ExecuteMainSwitchClassResult.ResultEnum.ok ||
						(result3.Result == ExecuteMainSwitchClassResult.ResultEnum.warning)
					) {
						string gcc = string.Empty;
						if (result3.Result == ExecuteMainSwitchClassResult.ResultEnum.warning) {
							gcc = result3.GlobalMessage;
						}
						var result4 = _____ExecuteMainSwitchOnTheClassPassed(_serviceCodeForGroup, dtae, pDataTrigger, _doTotal);
						// A null handler result, which the flat-fee total handlers return, counts
						// as success. Otherwise the code comes from the total step, so a check
						// warning alone still reports success with its message shown.
						CalcResultSetValueAndDisplayMessage((result4 != null ? result4.ResultMap : ResultItemBase.ResultCodeEnum.success), gcc, result4 != null ? result4.GlobalMessage : null);
					} else {
						CalcResultSetValueAndDisplayMessage(ResultItemBase.ResultCodeEnum.error, result3.GlobalMessage);
					}
				}
			}
			
			/// <summary>
			/// Fills derived values and ranges for the current group table into the settings object
			/// without applying them.
			/// </summary>
			public void _____calcIntermediate(DataTriggerEnum pDataTrigger, DescriptionTextFieldEnabling pDescriptioEnablingSettings) {
				if (ReloadServiceCodeForGroup()) {
					_____ExecuteMainSwitchOnTheClassPassed(_serviceCodeForGroup, pDescriptioEnablingSettings, pDataTrigger, _doIntermediate);
				}
			}

			/// <summary>
			/// Reads p.Groups.Table without a null check, so callers must hold a service with a
			/// loaded group table. Returns a fresh default (Result ok, no message) when the tariff
			/// type is undef, the application is unmatched, or the table has no handler for the
			/// cell; otherwise returns whatever the handler gives, which may be null.
			/// </summary>
			ExecuteMainSwitchClassResult _____ExecuteMainSwitchOnTheClassPassed(Prestazione p, DescriptionTextFieldEnabling pDescriptioEnablingSettings, DataTriggerEnum pDataTrigger, DoSomethigClass dsc) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				switch (p.Groups.Table.GroupTableApplication) {
					case Prestazione.GroupTableClass.ApplicationEnum.fixedvalues:
						switch (p.Groups.Table.GroupTableType) {
							case Prestazione.TipoTariffaEnum.undef:
								break;

							case Prestazione.TipoTariffaEnum.unitaria:
								if (dsc.DoForFixedUnitaria != null) {
									ret = dsc.DoForFixedUnitaria(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;

							case Prestazione.TipoTariffaEnum.forfait:
								if (dsc.DoForFixedForfait != null) {
									ret = dsc.DoForFixedForfait(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;

							case Prestazione.TipoTariffaEnum.percentuale:
								if (dsc.DoForFixedPerc != null) {
									ret = dsc.DoForFixedPerc(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;
						}
						break;

					case Prestazione.GroupTableClass.ApplicationEnum.groups:
						switch (p.Groups.Table.GroupTableType) {
							case Prestazione.TipoTariffaEnum.undef:
								break;

							case Prestazione.TipoTariffaEnum.unitaria:
								if (dsc.DoForGroupUnitaria != null) {
									ret = dsc.DoForGroupUnitaria(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;

							case Prestazione.TipoTariffaEnum.forfait:
								if (dsc.DoForGroupForfait != null) {
									ret = dsc.DoForGroupForfait(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;

							case Prestazione.TipoTariffaEnum.percentuale:
								if (dsc.DoForGroupPerc != null) {
									ret = dsc.DoForGroupPerc(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;
						}
						break;

					case Prestazione.GroupTableClass.ApplicationEnum.minmax:
						switch (p.Groups.Table.GroupTableType) {
							case Prestazione.TipoTariffaEnum.undef:
								break;

							case Prestazione.TipoTariffaEnum.unitaria:
								if (dsc.DoForMinMaxUnitaria != null) {
									ret = dsc.DoForMinMaxUnitaria(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;

							case Prestazione.TipoTariffaEnum.forfait:
								if (dsc.DoForMinMaxForfait != null) {
									ret = dsc.DoForMinMaxForfait(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;

							case Prestazione.TipoTariffaEnum.percentuale:
								if (dsc.DoForMinMaxPerc != null) {
									ret = dsc.DoForMinMaxPerc(p, pDescriptioEnablingSettings, pDataTrigger);
								}
								break;
						}
						break;
				}
				return ret;
			}

			/// <summary>
			/// Confirm-time check on the loaded group service. It returns an untouched CheckClass
			/// when no group service is loaded or every check passes, and maps warning and error
			/// onto the CheckClass with the handler's message. A null settings object is passed, so
			/// no field gets an error flag.
			/// </summary>
			public CheckClass CheckData(MovementCalc.CheckDataPrestazioneDelegate checkDataPrestazione) {
				var rs = new CheckClass("CheckData");
				if (_serviceCodeForGroup == null) {
					return rs;
				}
				var result1 = _____ExecuteMainSwitchOnTheClassPassed(_serviceCodeForGroup, null, DataTriggerEnum.totalamount, _checkOnConfirm);
				if (result1.Result == ExecuteMainSwitchClassResult.ResultEnum.error) {
					rs.SetResult(ResultItemBase.ResultCodeEnum.error);
					rs.Add(result1.GlobalMessage);
				} else if (result1.Result == ExecuteMainSwitchClassResult.ResultEnum.warning) {
					rs.SetResult(ResultItemBase.ResultCodeEnum.warning);
					rs.Add(result1.GlobalMessage);
				}
				return rs;
			}
			
			#region Do Layout

			/// <summary>
			/// Fixed flat fee: quantity is locked and the total becomes editable, so the user
			/// enters the total directly; the amount title becomes the fixed literal.
			/// </summary>
			ExecuteMainSwitchClassResult DoLayoutFixedForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				pDescriptionTextFieldEnabling.EnableQuantity = false;
				pDescriptionTextFieldEnabling.EnableTotalAmount = true;
				pDescriptionTextFieldEnabling.LabelAmount = "Importo";
				return null;
			}

			ExecuteMainSwitchClassResult DoLayoutFixedUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				return null;
			}

			ExecuteMainSwitchClassResult DoLayoutFixedPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				return null;
			}

			/// <summary>
			/// Group flat fee: quantity is both blanked and disabled, because the group table sets
			/// it.
			/// </summary>
			ExecuteMainSwitchClassResult DoLayoutGroupForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				pDescriptionTextFieldEnabling.ClearQuantity = true;
				pDescriptionTextFieldEnabling.EnableQuantity = false;
				pDescriptionTextFieldEnabling.LabelAmount = "Importo";
				return null;
			}
			
			/// <summary>
			/// Group percentage: the percentage is blanked and locked, and its description says
			/// that a group is in use.
			/// </summary>
			ExecuteMainSwitchClassResult DoLayoutGroupPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				pDescriptionTextFieldEnabling.ClearPerc = true;
				pDescriptionTextFieldEnabling.EnablePerc = false;
				pDescriptionTextFieldEnabling.DescPerc = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_USINGGROUP);
				return null;
			}

			/// <summary>
			/// Group unit tariff: the amount is blanked and locked because the intermediate step
			/// takes it from the price list.
			/// </summary>
			ExecuteMainSwitchClassResult DoLayoutGroupUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				pDescriptionTextFieldEnabling.ClearAmount = true;
				pDescriptionTextFieldEnabling.EnableAmount = false;
				pDescriptionTextFieldEnabling.DescAmount = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_USINGGROUP);
				return null;
			}
			
			/// <summary>
			/// Min/max flat fee uses the same layout as the fixed flat fee: total editable,
			/// quantity locked.
			/// </summary>
			ExecuteMainSwitchClassResult DoLayoutMinMaxForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				pDescriptionTextFieldEnabling.EnableQuantity = false;
				pDescriptionTextFieldEnabling.EnableTotalAmount = true;
				pDescriptionTextFieldEnabling.LabelAmount = "Importo";
				return null;
			}
			
			/// <summary>
			/// Looks up the group for the current amount and describes its percentage range, for
			/// example "2-5". When only an approximate group was found, the fixed suffix is
			/// appended. When no group is found, the description comes from message code
			/// GROUPNOTFOUND.
			/// </summary>
			ExecuteMainSwitchClassResult DoLayoutMinMaxPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				Prestazione.AmountGroupResult gr = p.Groups.GetGroup(_txtImporto.GetDecimalValue());
				if (gr.Result == Prestazione.AmountGroupResult.ResultEnum.foundApproximate || gr.Result == Prestazione.AmountGroupResult.ResultEnum.found) {
					StringBuilder sb = new StringBuilder();
					sb.Append(gr.Group.PercMin + "-" + gr.Group.PercMax);
					pDescriptionTextFieldEnabling.DescPerc = gr.Group.PercMin + "-" + gr.Group.PercMax;

					if (gr.Result == Prestazione.AmountGroupResult.ResultEnum.foundApproximate) {
						sb.Append(" (scaglione più vicino)");
					}
					pDescriptionTextFieldEnabling.DescPerc = sb.ToString();
				} else {
					pDescriptionTextFieldEnabling.DescPerc = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_GROUPNOTFOUND);
				}
				return null;
			}

			ExecuteMainSwitchClassResult DoLayoutMinMaxUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				pDescriptionTextFieldEnabling.LabelAmount = "Importo";
				return null;
			}
			#endregion

			#region Do Intermediate

			/// <summary>
			/// Each intermediate handler only pairs ExecuteDoIntermediate with its cell's executor;
			/// the current amount field is the reference amount for the group lookup.
			/// </summary>
			ExecuteMainSwitchClassResult DoIntermediateFixedForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				return ExecuteDoIntermediate(p, DoIntermediateExecuteFixedForfait, pDescriptionTextFieldEnabling);
			}

			ExecuteMainSwitchClassResult DoIntermediateFixedUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				return ExecuteDoIntermediate(p, DoIntermediateExecuteFixedUnitaria, pDescriptionTextFieldEnabling);
			}

			ExecuteMainSwitchClassResult DoIntermediateFixedPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				return ExecuteDoIntermediate(p, DoIntermediateExecuteFixedPerc, pDescriptionTextFieldEnabling);
			}

			ExecuteMainSwitchClassResult DoIntermediateGroupForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				return ExecuteDoIntermediate(p, DoIntermediateExecuteGroupForfait, pDescriptionTextFieldEnabling);
			}
			
			ExecuteMainSwitchClassResult DoIntermediateGroupPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				return ExecuteDoIntermediate(p, DoIntermediateExecuteGroupPerc, pDescriptionTextFieldEnabling);
			}

			ExecuteMainSwitchClassResult DoIntermediateGroupUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				return ExecuteDoIntermediate(p, DoIntermediateExecuteGroupUnitaria, pDescriptionTextFieldEnabling);
			}

			ExecuteMainSwitchClassResult DoIntermediateMinMaxForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				return ExecuteDoIntermediate(p, DoIntermediateExecuteMinMaxForfait, pDescriptionTextFieldEnabling);
			}
			
			ExecuteMainSwitchClassResult DoIntermediateMinMaxPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				return ExecuteDoIntermediate(p, DoIntermediateExecuteMinMaxPerc, pDescriptionTextFieldEnabling);
			}

			ExecuteMainSwitchClassResult DoIntermediateMinMaxUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				return ExecuteDoIntermediate(p, DoIntermediateExecuteMinMaxUnitaria, pDescriptionTextFieldEnabling);
			}
			#endregion

			#region Intermediate Do Execute

			/// <summary>
			/// Executors copy back only the values that the CalcResult marks as set, using silent
			/// writes so that setting them does not trigger another recalculation through the UI.
			/// </summary>
			ExecuteMainSwitchClassResult DoIntermediateExecuteFixedForfait(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.amount)) {
					_txtImporto.SetValueSilent(pCalcResult.Amount.Value);
				}
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.totalamount)) {
					_txtImportoTotale.SetValueSilent(pCalcResult.TotalAmount.Value);
				}
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.quantity)) {
					_txtQuantita.SetValueSilent(pCalcResult.Quantity.Value);
				}
				return null;
			}

			ExecuteMainSwitchClassResult DoIntermediateExecuteFixedUnitaria(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.amount)) {
					_txtImporto.SetValueSilent(pCalcResult.Amount.Value);
				}
				// A non-zero Result means the group match was not exact or was missing, and
				// GetCalcResulDesc turns it into the quantity description.
				if (pCalcResult.Result != 0) {
					pDescriptionText.DescQuantity = GetCalcResulDesc(pCalcResult.Result);
				}
				return null;
			}

			ExecuteMainSwitchClassResult DoIntermediateExecuteFixedPerc(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.perc)) {
					_txtPerc.SetValueSilent(pCalcResult.Perc.Value);
				}
				if (pCalcResult.Result != 0) {
					pDescriptionText.DescAmount = GetCalcResulDesc(pCalcResult.Result);
				}
				return null;
			}

			ExecuteMainSwitchClassResult DoIntermediateExecuteGroupForfait(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.quantity)) {
					_txtQuantita.SetValueSilent(pCalcResult.Quantity.Value);
				}
				return null;
			}

			/// <summary>
			/// Group percentage: the percentage field is zeroed whatever the calc result holds; the
			/// mapper is optional, hence the guard.
			/// </summary>
			ExecuteMainSwitchClassResult DoIntermediateExecuteGroupPerc(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				if (_txtPerc != null) {
					_txtPerc.SetValueSilent(0);
				}
				return null;
			}

			/// <summary>
			/// Group unit tariff: the amount is zeroed and marked as coming from the price list,
			/// whatever the calc result holds.
			/// </summary>
			ExecuteMainSwitchClassResult DoIntermediateExecuteGroupUnitaria(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				TxtImporto.SetValueSilent(0);
				TxtImporto.ValueSource = CalcValueSourceEnum.pricelist;
				return null;
			}

			/// <summary>
			/// Stores the allowed total range in the total bound so that DoCheckForMinMaxForfait
			/// can test it, and shows that range as the total description. When quantity is marked,
			/// it is forced to 1 rather than taking the computed quantity.
			/// </summary>
			ExecuteMainSwitchClassResult DoIntermediateExecuteMinMaxForfait(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.amountMinmax)) {
					_mmBoundTotalAmount.Min = pCalcResult.AmountMin;
					_mmBoundTotalAmount.Max = pCalcResult.AmountMax;

					pDescriptionText.DescTotalAmount = DescriptionTextFieldEnabling.GetSafeText(pCalcResult.AmountMin) + "-" + DescriptionTextFieldEnabling.GetSafeText(pCalcResult.AmountMax);
				}
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.quantity)) {
					TxtQuantita.SetValueSilent(1);
				}
				if (pCalcResult.Result != 0) {
					pDescriptionText.DescAmount = GetCalcResulDesc(pCalcResult.Result);
				}
				return null;
			}

			/// <summary>
			/// Stores the allowed percentage range for the later check and shows it as the
			/// percentage description.
			/// </summary>
			ExecuteMainSwitchClassResult DoIntermediateExecuteMinMaxPerc(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText) {
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.percMinmax)) {
					_mmBoundPerc.Min = pCalcResult.PercMin;
					_mmBoundPerc.Max = pCalcResult.PercMax;
					pDescriptionText.DescPerc = DescriptionTextFieldEnabling.GetSafeText(pCalcResult.PercMin) + "-" + DescriptionTextFieldEnabling.GetSafeText(pCalcResult.PercMax);
				}
				if (pCalcResult.Result != 0) {
					pDescriptionText.DescAmount = GetCalcResulDesc(pCalcResult.Result);
				}
				return null;
			}

			/// <summary>
			/// Stores the allowed amount range for the later check and shows it on the amount; any
			/// match note goes to the quantity description.
			/// </summary>
			ExecuteMainSwitchClassResult DoIntermediateExecuteMinMaxUnitaria(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText){
				if (pCalcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.amountMinmax)) {
					_mmBoundAmount.Min = pCalcResult.AmountMin;
					_mmBoundAmount.Max = pCalcResult.AmountMax;
					pDescriptionText.DescAmount = DescriptionTextFieldEnabling.GetSafeText(pCalcResult.AmountMin) + "-" + DescriptionTextFieldEnabling.GetSafeText(pCalcResult.AmountMax);
				}
				if (pCalcResult.Result != 0) {
					pDescriptionText.DescQuantity = GetCalcResulDesc(pCalcResult.Result);
				}
				return null;
			}

			#endregion

			/// <summary>
			/// Convenience overload that reads the reference amount from the amount field at call
			/// time.
			/// </summary>
			ExecuteMainSwitchClassResult ExecuteDoIntermediate(Prestazione p, DoIntermediateDelegate pDelegate, DescriptionTextFieldEnabling dt) {
				decimal referenceAmount = TxtImporto.GetDecimalValue();
				return ExecuteDoIntermediate(p, referenceAmount, pDelegate, dt);
			}

			/// <summary>
			/// Runs only with a movement date and a price-level list. The level in force on that
			/// date selects the group row. Quantity is read with .Value, so a null quantity throws
			/// here. Returns null in every path; all effects happen through the executor and the
			/// settings object.
			/// </summary>
			ExecuteMainSwitchClassResult ExecuteDoIntermediate(Prestazione p, decimal pReferenceAmout, DoIntermediateDelegate pDelegate, DescriptionTextFieldEnabling dt) {
				ExecuteMainSwitchClassResult ret = null;
				if (_commonData._datamovimento.HasValue && p.PriceLevelCustomerInvoiceIssuer != null) {
					var item = p.PriceLevelCustomerInvoiceIssuer.GetItem(_commonData._datamovimento.Value);
					if (item != null && item.Level.HasValue) {
						decimal quantity;
						quantity = TxtQuantita.GetDecimalValue().Value;
						Prestazione.GroupClass.CalcResult calcResult = p.Groups.CalcIntermediateValues(item.Level.Value, pReferenceAmout, quantity);
						pDelegate(calcResult, dt);
						
					}
				}
				return ret;
			}

			/// <summary>
			/// -1 maps to the GROUPNOTFOUND text and 1 to the GROUPNOTFOUNDAPPROXUSED text. Any
			/// other code is shown as its number, so 2 gives "2".
			/// </summary>
			string GetCalcResulDesc(int p) {
				string ret = p.ToString();
				switch (p) {
					case -1: //Missing
						ret = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_GROUPNOTFOUND);
						break;

					case 1:
						ret = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_GROUPNOTFOUNDAPPROXUSED);
						break;
				}
				return ret;
			}
			
			#region Engine
			/// <summary>
			/// Wires every dispatch table to this instance's handlers. The layout, intermediate,
			/// total and both test tables fill all nine cells; the two check tables fill only the
			/// three MinMax cells. Calling it again replaces the tables with equivalent ones.
			/// </summary>
			public void InitEngine() {
				// init engine
				_doLayout = new DoSomethigClass();
				_doLayout.DoForFixedForfait = DoLayoutFixedForfait;
				_doLayout.DoForFixedPerc = DoLayoutFixedPerc;
				_doLayout.DoForFixedUnitaria = DoLayoutFixedUnitaria;

				_doLayout.DoForGroupForfait = DoLayoutGroupForfait;
				_doLayout.DoForGroupPerc = DoLayoutGroupPerc;
				_doLayout.DoForGroupUnitaria = DoLayoutGroupUnitaria;

				_doLayout.DoForMinMaxForfait = DoLayoutMinMaxForfait;
				_doLayout.DoForMinMaxPerc = DoLayoutMinMaxPerc;
				_doLayout.DoForMinMaxUnitaria = DoLayoutMinMaxUnitaria;

				_doIntermediate = new DoSomethigClass();
				_doIntermediate.DoForFixedForfait = DoIntermediateFixedForfait;
				_doIntermediate.DoForFixedPerc = DoIntermediateFixedPerc;
				_doIntermediate.DoForFixedUnitaria = DoIntermediateFixedUnitaria;

				_doIntermediate.DoForGroupForfait = DoIntermediateGroupForfait;
				_doIntermediate.DoForGroupPerc = DoIntermediateGroupPerc;
				_doIntermediate.DoForGroupUnitaria = DoIntermediateGroupUnitaria;

				_doIntermediate.DoForMinMaxForfait = DoIntermediateMinMaxForfait;
				_doIntermediate.DoForMinMaxPerc = DoIntermediateMinMaxPerc;
				_doIntermediate.DoForMinMaxUnitaria = DoIntermediateMinMaxUnitaria;

				_doTotal = new DoSomethigClass();
				_doTotal.DoForFixedForfait = DoTotalFixedForfait;
				_doTotal.DoForFixedPerc = DoTotalFixedPerc;
				_doTotal.DoForFixedUnitaria = DoTotalFixedUnitaria;

				_doTotal.DoForGroupForfait = DoTotalGroupForfait;
				_doTotal.DoForGroupPerc = DoTotalGroupPerc;
				_doTotal.DoForGroupUnitaria = DoTotalGroupUnitaria;

				_doTotal.DoForMinMaxForfait = DoTotalMinMaxForfait;
				_doTotal.DoForMinMaxPerc = DoTotalMinMaxPerc;
				_doTotal.DoForMinMaxUnitaria = DoTotalMinMaxUnitaria;

				_testIfExecLayout = new DoSomethigClass();
				_testIfExecLayout.DoForFixedForfait = DoTestIfExecLayoutForDefault;
				_testIfExecLayout.DoForFixedPerc = DoTestIfExecLayoutForDefault;
				_testIfExecLayout.DoForFixedUnitaria = DoTestIfExecLayoutForDefault;

				_testIfExecLayout.DoForGroupForfait = DoTestIfExecLayoutForDefault;
				_testIfExecLayout.DoForGroupPerc = DoTestIfExecLayoutForDefault;
				_testIfExecLayout.DoForGroupUnitaria = DoTestIfExecLayoutForDefault;

				_testIfExecLayout.DoForMinMaxForfait = DoTestIfExecLayoutForDefault;
				_testIfExecLayout.DoForMinMaxPerc = DoTestIfExecLayoutForDefault;
				_testIfExecLayout.DoForMinMaxUnitaria = DoTestIfExecLayoutForDefault;

				_testIfExecInt = new DoSomethigClass();
				_testIfExecInt.DoForFixedForfait = DoTestIfExecIntForFixedForfait;
				_testIfExecInt.DoForFixedPerc = DoTestIfExecIntForFixedPerc;
				_testIfExecInt.DoForFixedUnitaria = DoTestIfExecIntForFixedUnitaria;

				_testIfExecInt.DoForGroupForfait = DoTestIfExecIntForGroupForfait;
				_testIfExecInt.DoForGroupPerc = DoTestIfExecIntForGroupPerc;
				_testIfExecInt.DoForGroupUnitaria = DoTestIfExecIntForGroupUnitaria;

				_testIfExecInt.DoForMinMaxForfait = DoTestIfExecIntForMinMaxForfait;
				_testIfExecInt.DoForMinMaxPerc = DoTestIfExecIntForMinMaxPerc;
				_testIfExecInt.DoForMinMaxUnitaria = DoTestIfExecIntForMinMaxUnitaria;

				_checkValues = new DoSomethigClass();
				_checkValues.DoForMinMaxUnitaria = DoCheckForMinMaxUnitaria;
				_checkValues.DoForMinMaxPerc = DoCheckForMinMaxPerc;
				_checkValues.DoForMinMaxForfait = DoCheckForMinMaxForfait;

				_checkOnConfirm = new DoSomethigClass();
				_checkOnConfirm.DoForMinMaxUnitaria = DoCheckForMinMaxUnitaria;
				_checkOnConfirm.DoForMinMaxPerc = DoCheckForMinMaxPerc;
				_checkOnConfirm.DoForMinMaxForfait = DoCheckForMinMaxForfait;
			}
			
			/// <summary>
			/// Signature of the executors that ExecuteDoIntermediate calls with the computed group
			/// result.
			/// </summary>
			delegate ExecuteMainSwitchClassResult DoIntermediateDelegate(Prestazione.GroupClass.CalcResult pCalcResult, DescriptionTextFieldEnabling pDescriptionText);

			#region Total DS
			/// <summary>
			/// Flat-fee totals for fixed and min/max tables return null: the total field stays as
			/// the user typed it, and groupCalcTotal reports success.
			/// </summary>
			ExecuteMainSwitchClassResult DoTotalFixedForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return null;
			}

			ExecuteMainSwitchClassResult DoTotalFixedUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger) {
				return DoTotalStandardCalc(p);
			}

			ExecuteMainSwitchClassResult DoTotalFixedPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return DoTotalStandardCalc(p);
			}

			ExecuteMainSwitchClassResult DoTotalGroupForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return DoTotalStandardCalc(p);
			}

			ExecuteMainSwitchClassResult DoTotalGroupPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return DoTotalStandardCalc(p);
			}

			ExecuteMainSwitchClassResult DoTotalGroupUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return DoTotalStandardCalc(p);
			}

			ExecuteMainSwitchClassResult DoTotalMinMaxForfait(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return null;
			}

			ExecuteMainSwitchClassResult DoTotalMinMaxPerc(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return DoTotalStandardCalc(p);
			}
		
			ExecuteMainSwitchClassResult DoTotalMinMaxUnitaria(Prestazione p, DescriptionTextFieldEnabling pDescriptionTextAndEnabling, DataTriggerEnum pDataTrigger){
				return DoTotalStandardCalc(p);
			}

			/// <summary>
			/// Feeds current amount, quantity and percentage to DoTotalCalc. Quantity is unwrapped
			/// with .Value and the percentage mapper is dereferenced, so both must exist and
			/// quantity must be set.
			/// </summary>
			ExecuteMainSwitchClassResult DoTotalStandardCalc(Prestazione p) {
				return DoTotalCalc(p,
					TxtImporto.GetDecimalValue(), 
					TxtQuantita.GetDecimalValue().Value, 
					_txtPerc.GetDecimalValue()
				);
			}

			/// <summary>
			/// Computes the total from the price level in force on the movement date. It writes the
			/// total only when the result marks it, and collects error annotations before plain
			/// ones. Any annotation sets the CALCERROR global message and is appended to the shared
			/// annotation list. A missing level is an error with its own annotation. Without a date
			/// or a level list, it returns ok with a null message and leaves the total unchanged.
			/// </summary>
			ExecuteMainSwitchClassResult DoTotalCalc(Prestazione p, decimal pAmount, decimal pQuantity, decimal pPerc){
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				List<string> annotations = new List<string>();

				if (_commonData._datamovimento.HasValue && p.PriceLevelCustomerInvoiceIssuer != null) {
					var item = p.PriceLevelCustomerInvoiceIssuer.GetItem(_commonData._datamovimento.Value);
					if (item != null && item.Level.HasValue) {
						Prestazione.GroupClass.CalcResult calcResult = p.Groups.CalcTotalAmount(item.Level.Value, pAmount, pQuantity, pPerc);
						if (calcResult.IsCalcValuesSet(Prestazione.GroupClass.CalcResult.CalcValuesEnum.totalamount)) {
							_txtImportoTotale.SetValueSilent(calcResult.TotalAmount.Value);
						}
						foreach (var calcAnnotation in calcResult.AnnotationErrors) {
							annotations.Add(calcAnnotation);
						}
						foreach (var calcAnnotation in calcResult.Annotations) {
							annotations.Add(calcAnnotation);
						}
					} else {
						annotations.Add(_delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_LEVELFORCUSTOMERINVOICEISSUERNOTFOUND));
						ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;	
					}

					string globalMessageString = string.Empty;
					if (annotations.Count>0) {
						_commonData._calcAnnotations.AddRange(annotations);
						ret.DetailMessages.AddRange(annotations);
						globalMessageString = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_CALCERROR);
					}
					ret.GlobalMessage = globalMessageString;

				}
				return ret;
			}
			#endregion

			#region DSTest

			/// <summary>
			/// Layout is never vetoed; this handler fills every cell of the layout test table.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecLayoutForDefault(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				return new ExecuteMainSwitchClassResult() {
					Result = ExecuteMainSwitchClassResult.ResultEnum.ok
				};
			}

			#region ExecuteDs Int

			/// <summary>
			/// Fixed unit tariff: changes to amount, percentage or total skip the intermediate
			/// step. A quantity change runs it only if the quantity control reports a modification.
			/// Every other trigger, including service code, date and customer, runs it.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecIntForFixedUnitaria(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.amount || pDataTrigger == DataTriggerEnum.perc || pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else if (pDataTrigger == DataTriggerEnum.quantity) {
					ret.Result = TxtQuantita.IsValueModified ? ExecuteMainSwitchClassResult.ResultEnum.ok : ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}

			ExecuteMainSwitchClassResult DoTestIfExecIntForFixedPerc(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.quantity || pDataTrigger == DataTriggerEnum.perc || pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}

			/// <summary>
			/// Fixed flat fee: quantity and percentage triggers skip the intermediate step; all
			/// others run it.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecIntForFixedForfait(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.quantity || pDataTrigger == DataTriggerEnum.perc) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else if (pDataTrigger == DataTriggerEnum.quantity && (!TxtQuantita.IsValueModified)) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}
			
			/// <summary>
			/// Min/max unit tariff: amount and total triggers skip recomputing the bounds, because
			/// those fields are what the bounds check.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecIntForMinMaxUnitaria(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.amount || pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}

			/// <summary>
			/// Min/max flat fee: quantity and total triggers skip the intermediate step.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecIntForMinMaxForfait(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.quantity || pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}

			/// <summary>
			/// Min/max percentage: percentage and total triggers skip the intermediate step.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecIntForMinMaxPerc(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.perc ||pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}

			/// <summary>
			/// Group unit tariff: amount, percentage and total triggers skip the intermediate step,
			/// so a typed amount is not reset to zero.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecIntForGroupUnitaria(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.amount || pDataTrigger == DataTriggerEnum.perc || pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}

			/// <summary>
			/// Group flat fee and group percentage skip the intermediate step only for a total
			/// trigger.
			/// </summary>
			ExecuteMainSwitchClassResult DoTestIfExecIntForGroupForfait(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}

			ExecuteMainSwitchClassResult DoTestIfExecIntForGroupPerc(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				ExecuteMainSwitchClassResult ret = new ExecuteMainSwitchClassResult();
				if (pDataTrigger == DataTriggerEnum.totalamount) {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.error;
				} else {
					ret.Result = ExecuteMainSwitchClassResult.ResultEnum.ok;
				}
				return ret;
			}
			#endregion

			#region Check
			/// <summary>
			/// Out-of-range values give a warning, not an error, so groupCalcTotal still computes
			/// the total. With bounds 10 to 20 and an amount of 25, the result is a warning with
			/// the CHECKMINMAXUNITARIA text and the amount is flagged when a settings object was
			/// given.
			/// </summary>
			ExecuteMainSwitchClassResult DoCheckForMinMaxUnitaria(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger){
				var ret = new ExecuteMainSwitchClassResult();
				bool existsContingencyAmount = _mmBoundAmount.CheckBound(TxtImporto.GetDecimalValue());
				ret.Result = existsContingencyAmount ? ExecuteMainSwitchClassResult.ResultEnum.ok : ExecuteMainSwitchClassResult.ResultEnum.warning;
				if (ret.Result != ExecuteMainSwitchClassResult.ResultEnum.ok) {
					ret.GlobalMessage = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_CHECKMINMAXUNITARIA);
					if (pDescriptionTextFieldEnabling != null) {
						pDescriptionTextFieldEnabling.ErrorAmount = true;
					}
				}
				return ret;
			}

			/// <summary>
			/// The same check against the percentage bound; it dereferences the percentage mapper
			/// and its bound, so min/max percentage tables need a percentage field.
			/// </summary>
			ExecuteMainSwitchClassResult DoCheckForMinMaxPerc(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				var ret = new ExecuteMainSwitchClassResult();
				bool existsPerc = _mmBoundPerc.CheckBound(_txtPerc.GetDecimalValue());
				ret.Result = existsPerc ? ExecuteMainSwitchClassResult.ResultEnum.ok : ExecuteMainSwitchClassResult.ResultEnum.warning;
				if (ret.Result != ExecuteMainSwitchClassResult.ResultEnum.ok) {
					ret.GlobalMessage = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_CHECKMINMAXPERC);
					if (pDescriptionTextFieldEnabling != null) {
						pDescriptionTextFieldEnabling.ErrorPerc = true;
					}
				}
				return ret;
			}

			/// <summary>
			/// The same check against the total bound, flagging the total field.
			/// </summary>
			ExecuteMainSwitchClassResult DoCheckForMinMaxForfait(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger) {
				var ret = new ExecuteMainSwitchClassResult();
				bool existsExtimatedAmount = _mmBoundTotalAmount.CheckBound(_txtImportoTotale.GetDecimalValue());
				ret.Result = existsExtimatedAmount ? ExecuteMainSwitchClassResult.ResultEnum.ok : ExecuteMainSwitchClassResult.ResultEnum.warning;
				if (ret.Result != ExecuteMainSwitchClassResult.ResultEnum.ok) {
					ret.GlobalMessage = _delegates.Code2StringDesc(UPDATEVALUEFIELDS_MSG_CHECKMINMAXFORFAIT);
					if (pDescriptionTextFieldEnabling != null) {
						pDescriptionTextFieldEnabling.ErrorTotalAmount = true;
					}
				}
				return ret;
			}
			#endregion

			#endregion

			#endregion

			/// <summary>
			/// With a practice, it needs a service code, a practice found by PracticeBag and an
			/// operator, and uses the practice's invoice-issuer dynamic field and customer. Without
			/// a practice, it needs both subject codes and a service. Both branches read
			/// _datamovimento.Value, so a missing date throws. Returns true only when a service
			/// came back; a null lookup leaves _serviceCodeForGroup null, and an unmet precondition
			/// leaves the previous value in place.
			/// </summary>
			bool ReloadServiceCodeForGroup() {
				bool ret = false;
				if (_commonData._lastPracticeUsed != null) {
					var practice = _commonData._practiceBag.GetPractice(_commonData._lastPracticeUsed.Id);
					if (_commonData._prestazione != null && practice != null && !string.IsNullOrEmpty(_commonData._idOperatore) ) {
						_serviceCodeForGroup = _commonData._serviceCodeBag.GetPrestazioneByII(PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom, _commonData._prestazione.CodicePrestazione, (string)practice.DynamicFields[StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante], practice.ClienteId, _commonData._idOperatore, null, _commonData._datamovimento.Value);
						if (_serviceCodeForGroup != null) {
							ret = true;
						}
					}
				} else if(!string.IsNullOrEmpty(_commonData._customerSubjectTypeAndCode) && !string.IsNullOrEmpty(_commonData._iiSubjectTypeAndCodeGet) && _commonData._prestazione!=null){
					_serviceCodeForGroup = _commonData._serviceCodeBag.GetPrestazioneByII(PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom, _commonData._prestazione.CodicePrestazione, _commonData._iiSubjectTypeAndCodeGet, _commonData._customerSubjectTypeAndCode, _commonData._idOperatore, null, _commonData._datamovimento.Value);
					if (_serviceCodeForGroup != null) {
						ret = true;
					}
				}
				return ret;
			}

			/// <summary>
			/// One handler slot per cell of 3 applications by 3 tariff types; a null slot makes the
			/// dispatcher return its default ok result.
			/// </summary>
			private class DoSomethigClass {
				public delegate ExecuteMainSwitchClassResult DoSomethingDelegate(Prestazione pSet, DescriptionTextFieldEnabling pDescriptionTextFieldEnabling, DataTriggerEnum pDataTrigger);

				public DoSomethingDelegate DoForFixedUnitaria;
				public DoSomethingDelegate DoForFixedForfait;
				public DoSomethingDelegate DoForFixedPerc;

				public DoSomethingDelegate DoForGroupUnitaria;
				public DoSomethingDelegate DoForGroupForfait;
				public DoSomethingDelegate DoForGroupPerc;

				public DoSomethingDelegate DoForMinMaxUnitaria;
				public DoSomethingDelegate DoForMinMaxForfait;
				public DoSomethingDelegate DoForMinMaxPerc;
			}

			/// <summary>
			/// Outcome of one handler. A new instance has Result ok, because ok is the first enum
			/// member, and an empty DetailMessages list.
			/// </summary>
			protected class ExecuteMainSwitchClassResult {
				public ResultEnum Result;
				public string GlobalMessage;
				public enum ResultEnum {
					ok,
					warning,
					error
				}

				/// <summary>
				/// Maps the three outcomes to ResultItemBase codes one to one.
				/// </summary>
				public ResultItemBase.ResultCodeEnum ResultMap {
					get {
						ResultItemBase.ResultCodeEnum ret = ResultItemBase.ResultCodeEnum.success;
						switch (Result) {
							case ResultEnum.error:
								ret = ResultItemBase.ResultCodeEnum.error;
								break;
							case ResultEnum.ok:
								ret = ResultItemBase.ResultCodeEnum.success;
								break;
							case ResultEnum.warning:
								ret = ResultItemBase.ResultCodeEnum.warning;
								break;
						}
						return ret;
					}
				}

				public List<string> DetailMessages = new List<string>();
			}
		}
		
		/// <summary>
		/// Standard path: fills amount, quantity and percentage from the service code's tariff or
		/// from operator revenue and duration, sets enabling, and computes totals. It depends on
		/// the shared CommonData flags, especially _dataInitializing.
		/// </summary>
		public class MovementCalcStandard : MovementCalcBase{
			
			public MovementCalcStandard(
				IThreeFieldsAmountMapper pAmount,
				IThreeFieldsQuantityMapper pQuantity,
				IThreeFieldsPercMapper pPerc,

				ITimeSpanMapper pTxtDurata,
				IDecimalNOTNullableNumberMapper pTxtCostoUnitario,
				IDecimalNOTNullableNumberMapper pTxtRicavoUnitario,

				IThreeFieldsAmountMapper pTotalAmount,
				IDecimalNOTNullableNumberMapper pTxtCostoTotale,
				IDecimalNOTNullableNumberMapper pTxtRicavoTotale,

				IControlMapper pCassaBanca,

				ILabelMapper pLabelCalcModeError,
				ILabelMapper pLabelMessage,

				CommonData commonData,

				IDelegates code2StringDesc
			) : base(
				pAmount,
				pQuantity,
				pPerc,
				
				pTxtDurata,
				pTxtCostoUnitario,
				pTxtRicavoUnitario,
				
				pTotalAmount,
				pTxtCostoTotale,
				pTxtRicavoTotale,

				pCassaBanca,
				
				pLabelCalcModeError,
				pLabelMessage,

				commonData,

				code2StringDesc
				) {
			}

			#region Calcs
			/// <summary>
			/// Unit price-list tariff: the amount comes from the service and is marked as price
			/// list. A quantity of 0 becomes 1 so that the total is not zero, while a null quantity
			/// is left alone. Then total = amount × quantity.
			/// </summary>
			void MovTarUniValues() {
				using (TraceContext tc = new TraceContext()) {
					try {
						TxtImporto.SetValueSilent(_commonData._prestazione.Importo);
						TxtImporto.ValueSource = CalcValueSourceEnum.pricelist;

						decimal? pQuantity = TxtQuantita.GetDecimalValue();
						if (pQuantity.GetValueOrDefault() == 0 && pQuantity.HasValue) {
							TxtQuantita.SetValueSilent(1);
						}

						CalcTotaleQuantitaXImporto();
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}

			/// <summary>
			/// Leaves duration and quantity editable; duration is enabled whether or not a running
			/// timer is attached.
			/// </summary>
			void MovTarUniEnab() {
				using (TraceContext tc = new TraceContext()) {
					try {
						if (TxtDurata is ITimeSpanRunningMapper && ((ITimeSpanRunningMapper)TxtDurata).TimerRunningEnabled) {
							TxtDurata.Enabled = true;
						} else {
							TxtDurata.Enabled = true;
						}

						TxtQuantita.Enabled = true;
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}

			/// <summary>
			/// Percentage tariff under operator revenue: duration and percentage stay editable.
			/// </summary>
			void MovTarPercEnab() {
				if (TxtDurata is ITimeSpanRunningMapper && ((ITimeSpanRunningMapper)TxtDurata).TimerRunningEnabled) {
					TxtDurata.Enabled = true;
				} else {
					TxtDurata.Enabled = true;
				}

				_txtPerc.Enabled = true;
			}

			/// <summary>
			/// Operator-revenue layout: amount and duration are editable, and quantity is locked
			/// because MovRicUniForfPercValues derives it from duration.
			/// </summary>
			void MovRicUniForfEnab() {
				using (TraceContext tc = new TraceContext()) {
					try {
						_txtImporto.Enabled = true;
						TxtDurata.Enabled = true;
						TxtQuantita.Enabled = false;
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}

			/// <summary>
			/// Operator-revenue values. Quantity becomes hours: 90 minutes gives quantita 1.5,
			/// passed as 90 over 60. The hourly rate comes from the revenue field when present,
			/// otherwise from the operator's economic data, and is copied into the amount. The
			/// total is then amount × quantity, for example 60 × 1.5 = 90. The error label is
			/// cleared unless the revenue lookup failed, so its message stays visible.
			/// </summary>
			void MovRicUniForfPercValues(bool pTariffaForfait) {
				using (TraceContext tc = new TraceContext()) {
					try {
						decimal quantita = (decimal)TxtDurata.ValueInMin / 60;
						if (pTariffaForfait &&
							_commonData.GetCalcTotMode() != MovementCalc.CalcTotModeEnum.durataforfait) {
							TxtQuantita.SetValueSilent(1);
						} else {
							TxtQuantita.SetValueSilent(quantita * 60, 60);
						}

						bool clearAnnotations = true;

						// Revenue is reset and reloaded only when both operator and date are
						// known; otherwise the amount keeps its current value.
						if (_commonData._idOperatore != null && _commonData._datamovimento.HasValue) {
							_commonData._ricavoOperatore = null;
							if (_txtRicavoUnitario == null) {
								clearAnnotations = CalcRicavoOperatore();
							} else {
								_commonData._ricavoOperatore = _txtRicavoUnitario.GetDecimalValue();
							}

							if (_commonData._ricavoOperatore.HasValue) {
								if (pTariffaForfait) {
									_txtImporto.SetValueSilent(_commonData._ricavoOperatore.Value);
								} else {
									_txtImporto.SetValueSilent(_commonData._ricavoOperatore.Value);
								}
								_txtImporto.ValueSource = CalcValueSourceEnum.operatorED;
							}
						}

						CalcTotaleQuantitaXImporto();

						if (clearAnnotations) {
							ClearErrorLabel();
						}
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}

			/// <summary>
			/// No service code. When one is mandatory, amount, quantity and cash/bank are locked;
			/// otherwise they are unlocked. Values are zeroed, and the amount's source reset, only
			/// when not initializing and the caller asks for clearing. The cash/bank box is toggled
			/// only when a quantity mapper exists.
			/// </summary>
			void PrestazioneNull(bool clearDataIdServiceCodeNull) {
				using (TraceContext tc = new TraceContext()) {
					try {
						if (_commonData._prestazioneObbligatoria) {
							if (TxtImporto != null) {
								TxtImporto.Enabled = false;
								if (!_commonData._dataInitializing) {
									if (clearDataIdServiceCodeNull) {
										TxtImporto.SetValue(0);
										TxtImporto.ValueSource = CalcValueSourceEnum.undefined;
									}
								}
							}
							if (TxtQuantita != null) {
								TxtQuantita.Enabled = false;
								if (!_commonData._dataInitializing) {
									if (clearDataIdServiceCodeNull) {
										TxtQuantita.SetValue(0);
									}
								}
								if (_gBoxCassaBanca != null) {
									_gBoxCassaBanca.Enabled = false;
								}
							}
						} else {
							if (TxtImporto != null) {
								TxtImporto.Enabled = true;
								if (!_commonData._dataInitializing) {
									if (clearDataIdServiceCodeNull) {
										TxtImporto.SetValue(0);
										TxtImporto.ValueSource = CalcValueSourceEnum.undefined;
									}
								}
							}
							if (TxtQuantita != null) {
								TxtQuantita.Enabled = true;
								if (!_commonData._dataInitializing) {
									if (clearDataIdServiceCodeNull) {
										TxtQuantita.SetValue(0);
									}
								}
								if (_gBoxCassaBanca != null) {
									_gBoxCassaBanca.Enabled = true;
								}
							}
						}
						// Total recomputed after possible zeroing, but not during initialization,
						// so loaded totals stay.
						if (!_commonData._dataInitializing) {
							CalcTotaleQuantitaXImporto();
						}
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}

			/// <summary>
			/// Empties the calc-mode error label, if one was supplied.
			/// </summary>
			void ClearErrorLabel() {
				if (_labelCalcModeError != null) {
					_labelCalcModeError.Text = string.Empty;
				}
			}

			/// <summary>
			/// In the three duration modes, the amount becomes the loaded operator revenue, or 0
			/// when none is loaded, and is marked as operator data.
			/// </summary>
			void CalcImporto() {
				var CalcTotMode = _commonData.GetCalcTotMode();
				if (CalcTotMode == MovementCalc.CalcTotModeEnum.durata ||
					CalcTotMode == MovementCalc.CalcTotModeEnum.durataforfait ||
					CalcTotMode == MovementCalc.CalcTotModeEnum.noprestazionedurata) {
					if (_commonData._ricavoOperatore.HasValue) {
						_txtImporto.SetValueSilent(_commonData._ricavoOperatore.Value);
					} else {
						_txtImporto.SetValueSilent(0);
					}
					_txtImporto.ValueSource = CalcValueSourceEnum.operatorED;
				}
			}

			/// <summary>
			/// Duration modes only: quantity = minutes / 60, passed as numerator and denominator,
			/// then total = amount × quantity. Skipped while initializing.
			/// </summary>
			public void CalcQuantitaImporto() {
				if (!_commonData._dataInitializing) {
					MovementCalc.CalcTotModeEnum CalcTotMode = _commonData.GetCalcTotMode();
					if (CalcTotMode == MovementCalc.CalcTotModeEnum.durata ||
						CalcTotMode == MovementCalc.CalcTotModeEnum.durataforfait ||
						CalcTotMode == MovementCalc.CalcTotModeEnum.noprestazionedurata) {
						if (_txtQuantita != null) {
							_txtQuantita.SetValue(_txtDurata.ValueInMin,60);
						}

						CalcTotaleQuantitaXImporto();
					}
				}
			}

			/// <summary>
			/// For a percentage tariff, total = amount × percentage / 100, for example 1000 × 4 /
			/// 100 = 40. Otherwise total = amount × quantity, for example 50 × 3 = 150. The cast of
			/// the nullable quantity throws if it is null. Does nothing without a total field.
			/// </summary>
			public void CalcTotaleQuantitaXImporto() {
				if (_txtImportoTotale != null) {
					if (_commonData._prestazione != null && _commonData._prestazione.TipoTariffa == Prestazione.TipoTariffaEnum.percentuale) {
						_txtImportoTotale.SetValue(TxtImporto.GetDecimalValue() * _txtPerc.GetDecimalValue()/100);
					} else {
						_txtImportoTotale.SetValue(TxtImporto.GetDecimalValue() * (decimal)TxtQuantita.GetDecimalValue());
					}
				}
			}

			/// <summary>
			/// Each total is minutes × unit rate / 60, for example 90 min × 40 / 60 = 60. A total
			/// is written only when its field, the duration and its unit field all exist.
			/// </summary>
			public void CalcTotaleCostoRicavo() {
				using (TraceContext tc = new TraceContext()) {
					try {
						if (_txtRicavoTotale != null) {
							if (_txtDurata != null && _txtRicavoUnitario != null) {
								_txtRicavoTotale.SetValueSilent((decimal)_txtDurata.ValueInMin * (decimal)_txtRicavoUnitario.GetDecimalValue() / 60);
							}
						}
						if (_txtCostoTotale != null) {
							if (_txtDurata != null && _txtCostoUnitario != null) {
								_txtCostoTotale.SetValueSilent((decimal)_txtDurata.ValueInMin * (decimal)_txtCostoUnitario.GetDecimalValue() / 60);
							}
						}
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}

			/// <summary>
			/// Loads the operator's revenue for the movement date, and for the current practice
			/// when one is set. Returns false only when no economic data exists; in that case
			/// revenue becomes 0 and the error label shows the no-economic-data message. Returns
			/// true, changing nothing, when the date or operator is missing.
			/// </summary>
			public bool CalcRicavoOperatore() {
				bool ret = true;
				using (TraceContext tc = new TraceContext()) {
					try {
						if (_commonData._datamovimento.HasValue && !string.IsNullOrEmpty(_commonData._idOperatore)) {
							var ecoData = _commonData._manageEcoData.GetEconomicData(
								_commonData._idOperatore,
								_commonData._datamovimento.Value,
								(_commonData._lastPracticeUsed != null ? new int?(_commonData._lastPracticeUsed.Id) : null)
							);
							if (ecoData != null) {
								_commonData._ricavoOperatore = ecoData.Revenue;
							} else {
								if (_labelCalcModeError != null) {
									_labelCalcModeError.Text = _delegates.Code2StringDesc(WKICOSMOCOMPONENTSSTUDIO_MSG_NODATIECONOMICIOPERATORE);
								}
								ret = false;
								_commonData._ricavoOperatore = 0;
							}
						}
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
				return ret;
			}
			#endregion

			/// <summary>
			/// Main standard recalculation. It first applies fully initialised defaults, then
			/// branches on entity type, then on whether a service exists, then on tariff type and
			/// calculation type. Value writes sit behind _dataInitializing checks, while enabling
			/// always applies. Entity types other than movimento, spesa and nothingToDo throw. The
			/// amount title is set last from the tariff.
			/// </summary>
			public virtual void CalcValuesInt(bool clearDataIdServiceCodeNull) {
				using (TraceContext tc = new TraceContext()) {
					try {
						// Applying the defaults wipes any descriptions, error flags and clears
						// left by the group path before this path sets its own.
						SetDescriptionTextAndEnabling(new MovementCalcFields.DescriptionTextFieldEnabling(true, _delegates.Code2StringDesc));
						if (_commonData._entityType == MovementCalc.EntityTypeEnum.movimento) {
							if (_commonData._prestazione == null) {
								if (_commonData._calcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore) {
									if (!_commonData._dataInitializing) {
										MovRicUniForfPercValues(false);
									}
									MovRicUniForfEnab();
								} else {
									PrestazioneNull(clearDataIdServiceCodeNull);
								}
							} else {
								switch (_commonData._prestazione.TipoTariffa) {
									case Prestazione.TipoTariffaEnum.unitaria:
										if (_commonData._calcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore) {
											if (!_commonData._dataInitializing) {
												MovRicUniForfPercValues(false);
											}
											MovRicUniForfEnab();
										} else {
											if (!_commonData._dataInitializing) {
												MovTarUniValues();
											}
											MovTarUniEnab();

											ClearErrorLabel();
										}
										break;

									case Prestazione.TipoTariffaEnum.percentuale:
										// Percentage tariff under tariffario: the percentage comes
										// from the service, and the amount stays editable as the
										// base it applies to.
										TxtImporto.Enabled = true;
										if (_commonData._calcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore) {
											if (!_commonData._dataInitializing) {
												MovRicUniForfPercValues(false);
											}
											MovTarPercEnab();
										} else {
											if (!_commonData._dataInitializing) {
												_txtPerc.SetValueSilent(_commonData._prestazione.Percentuale);
											}
											_txtPerc.Enabled = true;

											ClearErrorLabel();
										}
										break;

									// Flat fee under tariffario: amount from the service, quantity
									// fixed at 1 and locked, total recomputed unless initializing.
									case Prestazione.TipoTariffaEnum.forfait:
										if (_commonData._calcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore) {
											if (!_commonData._dataInitializing) {
												MovRicUniForfPercValues(true);
											}
											MovRicUniForfEnab();
										} else {
											if (!_commonData._dataInitializing) {
												TxtImporto.SetValueSilent(_commonData._prestazione.Importo);
												TxtImporto.ValueSource = CalcValueSourceEnum.pricelist;
											}
											TxtImporto.Enabled = true;

											if (!_commonData._dataInitializing) {
												TxtQuantita.SetValueSilent(1);
											}
											TxtQuantita.Enabled = false;
											if (!_commonData._dataInitializing) {
												CalcTotaleQuantitaXImporto();
											}
											ClearErrorLabel();
										}
										break;
								}
							}
						} else if (_commonData._entityType == MovementCalc.EntityTypeEnum.spesa) {
							// For expenses, a missing service code goes through the same handling
							// as for movements; a present one sets values by tariff and re-enables
							// the cash/bank box.
							if (_commonData._prestazione == null) {
								PrestazioneNull(clearDataIdServiceCodeNull);
							} else {
								switch (_commonData._prestazione.TipoTariffa) {
									case Prestazione.TipoTariffaEnum.unitaria:
										if (!_commonData._dataInitializing) {
											TxtImporto.SetValueSilent(_commonData._prestazione.Importo);
											TxtImporto.ValueSource = CalcValueSourceEnum.pricelist;
										}
										TxtImporto.Enabled = true;

										if (!_commonData._dataInitializing) {
											TxtQuantita.SetValueSilent(1);
										}
										TxtQuantita.Enabled = true;
										break;
									case Prestazione.TipoTariffaEnum.percentuale:
										TxtImporto.Enabled = true;
										if (!_commonData._dataInitializing) {
											// Expense percentage is stored in quantity as a
											// fraction: a 22 percent service gives quantity 0.22.
											TxtQuantita.SetValueSilent(_commonData._prestazione.Percentuale / 100);
										}
										TxtQuantita.Enabled = true;
										break;
									case Prestazione.TipoTariffaEnum.forfait:
										if (!_commonData._dataInitializing) {
											TxtImporto.SetValueSilent(_commonData._prestazione.Importo);
											TxtImporto.ValueSource = CalcValueSourceEnum.pricelist;
										}
										TxtImporto.Enabled = true;

										if (!_commonData._dataInitializing) {
											TxtQuantita.SetValueSilent(1);
										}
										TxtQuantita.Enabled = false;
										break;
								}
								if (_gBoxCassaBanca != null) {
									_gBoxCassaBanca.Enabled = true;
								}
							}
						} else if (_commonData._entityType != MovementCalc.EntityTypeEnum.nothingToDo) {
							throw new Exception(string.Format(EXC_INVALIDCUSTOMTYPE, _commonData._entityType.ToString()));
						}

						// The amount title uses the flat-fee wording only for a forfait service;
						// every other case, including no service, uses the plain amount wording.
						if (LabelImporto != null) {
							if (_commonData._prestazione != null) {
								if (_commonData._prestazione.TipoTariffa == Prestazione.TipoTariffaEnum.forfait) {
									LabelImporto.Text = _delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPORTOFORFAIT);
								} else {
									LabelImporto.Text = _delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPORTO);
								}
							}else{
								LabelImporto.Text = _delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPORTO);
							}
						}
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Facade used by callers. It owns the shared CommonData plus a standard and a group
		/// calculator over the same mappers. Trigger methods change one input and recalculate
		/// through the path UseStandardCalc selects; Initialize methods only store. CopyIn and
		/// CopyOut move values between the fields and a movement record.
		/// </summary>
		public class MovementCalc : MovementCalcFields{

			#region PublicEnums
			public enum CalcTotModeEnum {
				quantita, //classic
				durata, //quantità = durata in minuti
				durataforfait, //calcolo tariffa forfait in base alla durata
				noprestazionequantita, //calcolo per i movimenti non collegati ad una prestazione
				noprestazionedurata //calcolo per i movimenti non collegati ad una prestazione calcolo all'interno di una pratica a ricavo operatore
			}

			/// <summary>
			/// Callback after every CalcUpdateValueFields; a caller-supplied feed delegate decides
			/// the entity type in the second constructor.
			/// </summary>
			public delegate void CalcUpdateEventHandler(UpdateValueFieldsTriggerEnum pUpdateValueFieldsTrigger);
			public delegate EntityTypeEnum FeedMovementTypeDelegate();
			public delegate string CheckDataPrestazioneDelegate(Prestazione pPrestazione);
			#endregion

			public enum EntityTypeEnum {
				undefined=0,
				movimento,
				spesa,
				nothingToDo
			};

			public enum UpdateValueFieldsTriggerEnum {
				importo,
				quantita,
				costounitario,
				ricavounitario,
				durata,
				percent,
				totalamount,
				refamount
			};

			private ResultItemBase.ResultCodeEnum _result;

			private int? _movementId;

			/// <summary>
			/// Reads the shared result, which the standard and group calculators write through
			/// their overrides.
			/// </summary>
			public ResultItemBase.ResultCodeEnum Result{
				get {return _commonData._result;}
			}

			public int? MovementId{
				get { return _movementId; }
			}

			/// <summary>
			/// Session whose StudioId and OperatorUsername scope every data manager built in
			/// CommonCtor.
			/// </summary>
			protected ISessionIdentification _session;

			private bool _importoObbligatorio;

			/// <summary>
			/// Public field, so callers may replace or null it after construction; it is checked
			/// for null before each call.
			/// </summary>
			public CalcUpdateEventHandler CalcUpdate;

			/// <summary>
			/// Both calculators are created in CommonCtor and share _commonData with this instance.
			/// </summary>
			MovementCalcGroups _groups;
			MovementCalcStandard _standard;
			MovementCalcBase.CommonData _commonData;

			/// <summary>
			/// Backs the first constructor: FixedEntityType, passed as the feed delegate, returns
			/// it on every read of the entity type.
			/// </summary>
			private EntityTypeEnum _fixedEntityType;

			public MovementCalc(
				ISessionIdentification session,
				EntityTypeEnum pEntityType,
				IThreeFieldsAmountMapper pAmount,
				IThreeFieldsQuantityMapper pQuantity,
				IThreeFieldsPercMapper pPerc,

				ITimeSpanMapper pTxtDurata,
				IDecimalNOTNullableNumberMapper pTxtCostoUnitario,
				IDecimalNOTNullableNumberMapper pTxtRicavoUnitario,

				IThreeFieldsAmountMapper pTotalAmount,
				IDecimalNOTNullableNumberMapper pTxtCostoTotale,
				IDecimalNOTNullableNumberMapper pTxtRicavoTotale,

				IControlMapper pCassaBanca,

				ILabelMapper pLabelCalcModeError,
				ILabelMapper pLabelMessage,

				CalcUpdateEventHandler calcUpdate,

				IDelegates code2StringDesc
			) :	base(
				pAmount,
				pQuantity,
				pPerc,

				pTxtDurata,
				pTxtCostoUnitario,
				pTxtRicavoUnitario,

				pTotalAmount,
				pTxtCostoTotale,
				pTxtRicavoTotale,

				pCassaBanca,

				pLabelCalcModeError,
				pLabelMessage,

				code2StringDesc
			){
				// Stored before CommonCtor so that the feed delegate returns the right value from
				// the first read.
				_fixedEntityType = pEntityType;
				CommonCtor(
					session,
					FixedEntityType,
					pAmount,
					pQuantity,
					pPerc,

					pTxtDurata,
					pTxtCostoUnitario,
					pTxtRicavoUnitario,

					pTotalAmount,
					pTxtCostoTotale,
					pTxtRicavoTotale,

					pCassaBanca,

					pLabelCalcModeError,
					pLabelMessage,

					calcUpdate,
					code2StringDesc
				);
			}

			/// <summary>
			/// Variant where the entity type is read from the caller's delegate each time, so it
			/// can change during the object's life.
			/// </summary>
			public MovementCalc(
				ISessionIdentification session,
				FeedMovementTypeDelegate feedMovementType,
				IThreeFieldsAmountMapper pAmount,
				IThreeFieldsQuantityMapper pQuantity,
				IThreeFieldsPercMapper pPerc,

				ITimeSpanMapper pTxtDurata,
				IDecimalNOTNullableNumberMapper pTxtCostoUnitario,
				IDecimalNOTNullableNumberMapper pTxtRicavoUnitario,

				IThreeFieldsAmountMapper pTotalAmount,
				IDecimalNOTNullableNumberMapper pTxtCostoTotale,
				IDecimalNOTNullableNumberMapper pTxtRicavoTotale,

				IControlMapper pCassaBanca,

				ILabelMapper pLabelCalcModeError,
				ILabelMapper pLabelMessage,

				CalcUpdateEventHandler calcUpdate,

				IDelegates code2StringDesc
			) :	base(
				pAmount,
				pQuantity,
				pPerc,

				pTxtDurata,
				pTxtCostoUnitario,
				pTxtRicavoUnitario,

				pTotalAmount,
				pTxtCostoTotale,
				pTxtRicavoTotale,

				pCassaBanca,

				pLabelCalcModeError,
				pLabelMessage,

				code2StringDesc
			){
				CommonCtor(
					session,
					feedMovementType,
					pAmount,
					pQuantity,
					pPerc,

					pTxtDurata,
					pTxtCostoUnitario,
					pTxtRicavoUnitario,

					pTotalAmount,
					pTxtCostoTotale,
					pTxtRicavoTotale,

					pCassaBanca,

					pLabelCalcModeError,
					pLabelMessage,

					calcUpdate,
					code2StringDesc
				);
			}

			/// <summary>
			/// Shared construction. It builds CommonData with the feed delegate, then the
			/// economic-data, service-code and practice helpers from the session and callbacks,
			/// then the standard and group calculators over the same mappers and shared data. It
			/// finishes with InitEngine so group steps can dispatch. The session must be non-null.
			/// _delegates here is the same object as code2StringDesc, stored by the base
			/// constructor.
			/// </summary>
			void CommonCtor(
				ISessionIdentification session,
				FeedMovementTypeDelegate feedMovementType,
				IThreeFieldsAmountMapper pAmount,
				IThreeFieldsQuantityMapper pQuantity,
				IThreeFieldsPercMapper pPerc,

				ITimeSpanMapper pTxtDurata,
				IDecimalNOTNullableNumberMapper pTxtCostoUnitario,
				IDecimalNOTNullableNumberMapper pTxtRicavoUnitario,

				IThreeFieldsAmountMapper pTotalAmount,
				IDecimalNOTNullableNumberMapper pTxtCostoTotale,
				IDecimalNOTNullableNumberMapper pTxtRicavoTotale,

				IControlMapper pCassaBanca,

				ILabelMapper pLabelCalcModeError,
				ILabelMapper pLabelMessage,

				CalcUpdateEventHandler calcUpdate,

				IDelegates code2StringDesc
			){
				_session = session;
				CalcUpdate = calcUpdate;

				_commonData = new MovementCalcBase.CommonData(feedMovementType);

				_commonData._manageEcoData = new ManageEcoData(
					_session.StudioId,
					code2StringDesc.DatiEconomiciPraticaGet,
					code2StringDesc.GetDatiEconomiciOperatore
				);

				_commonData._serviceCodeBag = new ManagePrestazione(
					_delegates.GetPrestazioneComplete,
					_delegates.GetInvoiceIssuerPriceList,
					_session.StudioId,
					_session.OperatorUsername,
					_delegates.WriteLog
				);


				_commonData._practiceBag = new MovementCalc.PracticeBag(_session, code2StringDesc.GetStruttura);

				_standard = new MovementCalcStandard(
						pAmount,
						pQuantity,
						pPerc,

						pTxtDurata,
						pTxtCostoUnitario,
						pTxtRicavoUnitario,

						pTotalAmount,
						pTxtCostoTotale,
						pTxtRicavoTotale,

						pCassaBanca,

						pLabelCalcModeError,
						pLabelMessage,
						_commonData,
						code2StringDesc
					);

				_groups = new MovementCalcGroups(
						pAmount,
						pQuantity,
						pPerc,

						pTxtDurata,
						pTxtCostoUnitario,
						pTxtRicavoUnitario,

						pTotalAmount,
						pTxtCostoTotale,
						pTxtRicavoTotale,

						pCassaBanca,

						pLabelCalcModeError,
						pLabelMessage,
						_commonData,
						code2StringDesc
					);

				_groups.InitEngine();
			}

			/// <summary>
			/// Rebuilds the group dispatch tables; CommonCtor already calls this once.
			/// </summary>
			public void InitEngine() {
				_groups.InitEngine();
			}

			EntityTypeEnum FixedEntityType() {
				return _fixedEntityType;
			}

			#region Calcs
			public CheckClass CheckData() {
				return CheckData(CheckDataPrestazione);
			}

			/// <summary>
			/// Confirm-time validation. On the standard path: an operator-revenue calculation with
			/// zero duration is an error; a movimento is checked only when it has a service; a
			/// spesa must have a service and pass the service checks; other types except
			/// nothingToDo throw. The group path uses MovementCalcGroups.CheckData instead.
			/// </summary>
			public CheckClass CheckData(CheckDataPrestazioneDelegate checkDataPrestazione) {
				CheckClass ret = new CheckClass("CheckData");
				if (_commonData.UseStandardCalc()) {
					if (_commonData._calcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore && TxtDurata.ValueInMin == 0) {
						ret.Add(_delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPOSTADURATA));
						ret.SetResult(ResultItemBase.ResultCodeEnum.error);
					} else if (_commonData._entityType == MovementCalc.EntityTypeEnum.movimento) {
						if (_commonData._prestazione != null) {
							string errore = CheckDataPrestazione(_commonData._prestazione);
							if (!string.IsNullOrEmpty(errore)) {
								ret.SetResult(ResultItemBase.ResultCodeEnum.error);
								ret.Add(errore);
							}
						}
					} else if (_commonData._entityType == MovementCalc.EntityTypeEnum.spesa) {
						if (_commonData._prestazione == null) {
							ret.Add(_delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPOSTASPESA));
							ret.SetResult(ResultItemBase.ResultCodeEnum.error);
						} else {
							string errore = CheckDataPrestazione(_commonData._prestazione);
							if (!string.IsNullOrEmpty(errore)) {
								ret.SetResult(ResultItemBase.ResultCodeEnum.error);
								ret.Add(errore);
							}
						}
					} else if (_commonData._entityType != MovementCalc.EntityTypeEnum.nothingToDo) {
						throw new Exception(string.Format(EXC_INVALIDCUSTOMTYPE, _commonData._entityType.ToString()));
					}
				} else {
					ret = _groups.CheckData(checkDataPrestazione);
				}

				return ret;
			}
			/// <summary>
			/// Returns one message, or null when all is fine. For an expense with a defined tariff,
			/// a percentage tariff needs a non-zero percentage and any other tariff a non-zero
			/// quantity. A required amount of zero then overrides any earlier message. Each message
			/// ends with a space.
			/// </summary>
			string CheckDataPrestazione(Prestazione pPrestazione){
				string ret = null;
				if (_commonData._entityType == MovementCalc.EntityTypeEnum.spesa && pPrestazione.TipoTariffa!=Prestazione.TipoTariffaEnum.undef) {
					if (pPrestazione.TipoTariffa == Prestazione.TipoTariffaEnum.percentuale) {
						if (_txtPerc.GetDecimalValue() == 0) {
							ret =  _delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPOSTAREPERC) + " ";
						}
					} else if (TxtQuantita.GetDecimalValue() == 0) {
						ret =  _delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPOSTAREQTA) + " ";
					}
				}
				if (_importoObbligatorio && TxtImporto.GetDecimalValue() == 0) {
					ret =  _delegates.Code2StringDesc(CTLMOVIMENTOVARFIELDS_MSG_IMPOSTAREIMPORTO) + " ";
				}
				return ret;
			}
			#endregion

			/// <summary>
			/// The Initialize methods only store state without recalculating, unlike their Trigger
			/// counterparts.
			/// </summary>
			public void InitializeDate(DateTime? movementDate) {
				_commonData._datamovimento = movementDate;
			}
			public void InitializeServiceCode(Prestazione serviceCode) {
				_commonData._prestazione = serviceCode;
			}
			public void InitializeOperator(string value) {
				_commonData._idOperatore = value;
			}
			
			/// <summary>
			/// Exposes the shared flag that suppresses value overwrites in the standard path.
			/// </summary>
			public bool DataInitializing {
				get { return _commonData._dataInitializing; }
				set { _commonData._dataInitializing = value; }
			}
			
			/// <summary>
			/// Recalculation after one field is edited. Amount, quantity and percentage edits
			/// recompute the total; cost and revenue edits also refresh cost and revenue totals. A
			/// duration edit acts only on the standard path, refreshing cost and revenue before
			/// quantity and total. Total and reference-amount edits act only on the group path.
			/// CalcUpdate then runs for every trigger.
			/// </summary>
			public virtual void CalcUpdateValueFields(UpdateValueFieldsTriggerEnum pUpdateValueFieldsTrigger) {
				using (TraceContext tc = new TraceContext()) {
					try {
						switch (pUpdateValueFieldsTrigger) {
							case UpdateValueFieldsTriggerEnum.importo:
								if (_commonData.UseStandardCalc()) {
									_standard.CalcTotaleQuantitaXImporto();
								} else {
									_groups._____groupCalcTotal(DataTriggerEnum.amount);
								}
								break;
							case UpdateValueFieldsTriggerEnum.quantita:
								if (_commonData.UseStandardCalc()) {
									_standard.CalcTotaleQuantitaXImporto();
								} else {
									_groups._____groupCalcTotal(DataTriggerEnum.quantity);
								}
								break;
							case UpdateValueFieldsTriggerEnum.costounitario:
								if (_commonData.UseStandardCalc()) {
									_standard.CalcQuantitaImporto();
									_standard.CalcTotaleCostoRicavo();
								} else {
									_groups._____groupCalcTotal(DataTriggerEnum.cost);
								}
								break;
							case UpdateValueFieldsTriggerEnum.ricavounitario:
								if (_commonData.UseStandardCalc()) {
									_standard.CalcQuantitaImporto();
									_standard.CalcTotaleCostoRicavo();
								} else {
									_groups._____groupCalcTotal(DataTriggerEnum.revenue);
								}
								break;
							case UpdateValueFieldsTriggerEnum.durata:
								if (_commonData.UseStandardCalc()) {
									_standard.CalcTotaleCostoRicavo();
									_standard.CalcQuantitaImporto();
								}
								break;
							case UpdateValueFieldsTriggerEnum.percent:
								if (_commonData.UseStandardCalc()) {
									_standard.CalcTotaleQuantitaXImporto();
								} else {
									_groups._____groupCalcTotal(DataTriggerEnum.perc);
								}
								break;
							case UpdateValueFieldsTriggerEnum.totalamount:
								if (!_commonData.UseStandardCalc()) {
									_groups._____groupCalcTotal(DataTriggerEnum.totalamount);
								}
								break;
							case UpdateValueFieldsTriggerEnum.refamount:
								if (!_commonData.UseStandardCalc()) {
									_groups._____groupCalcTotal(DataTriggerEnum.refamount);
								}
								break;
						}
						if (CalcUpdate != null) {
							CalcUpdate(pUpdateValueFieldsTrigger);
						}
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
			}

			/// <summary>
			/// Forgets the service code, practice and group service and restores default field
			/// state; no value is recalculated.
			/// </summary>
			public void Clear() {
				_commonData._prestazione = null;
				_commonData._lastPracticeUsed = null;

				_groups._serviceCodeForGroup = null;

				SetDescriptionTextAndEnabling(new DescriptionTextFieldEnabling(
					true,
					_delegates.Code2StringDesc
				));
			}

			/// <summary>
			/// Recalculates from the current state; the group path treats it as a service-code
			/// change.
			/// </summary>
			public virtual void CalcValues(bool clearDataIdServiceCodeNull) {
				if (_commonData.UseStandardCalc()) {
					_standard.CalcValuesInt(clearDataIdServiceCodeNull);
				} else {
					_groups._____groupCalcTotal(DataTriggerEnum.servicecode);
				}
			}

			/// <summary>
			/// Replaces the current service with the one matching the practice's issuer and
			/// customer, or the stored subject codes, plus operator and date. The practice branch
			/// also needs a date; the other branch reads the date with .Value. A null lookup leaves
			/// no service. Returns true only when the practice branch found a service; the
			/// subject-code branch returns false even after a replacement.
			/// </summary>
			bool ReloadLoadServiceCode() {
				bool ret = false;
				using (TraceContext tc = new TraceContext()) {
					try {
						if (_commonData._lastPracticeUsed != null) {
							Struttura.Pratica practice = _commonData._practiceBag.GetPractice(_commonData._lastPracticeUsed.Id);

							if (_commonData._prestazione != null && practice != null && !string.IsNullOrEmpty(_commonData._idOperatore) && _commonData._datamovimento.HasValue) {
								_commonData._prestazione = _commonData._serviceCodeBag.GetPrestazioneByII(PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom, _commonData._prestazione.CodicePrestazione, (string)practice.DynamicFields[StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante], practice.ClienteId, _commonData._idOperatore, null, _commonData._datamovimento.Value);
								if (_commonData._prestazione != null) {
									ret = true;
								}
							}
						} else if (!string.IsNullOrEmpty(CustomerSubjectTypeAndCode) && !string.IsNullOrEmpty(IISubjectTypeAndCode) && _commonData._prestazione != null) {
							_commonData._prestazione = _commonData._serviceCodeBag.GetPrestazioneByII(PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom, _commonData._prestazione.CodicePrestazione, IISubjectTypeAndCode, CustomerSubjectTypeAndCode, _commonData._idOperatore, null, _commonData._datamovimento.Value);
						}
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					}
				}
				return ret;
			}
			
			/// <summary>
			/// The result is the stored customer code; the practice lookup only fills PracticeBag's
			/// cache.
			/// </summary>
			string GetCustomerSubjectTypeAndCode() {
				string ret = CustomerSubjectTypeAndCode;
				if (_commonData._lastPracticeUsed != null) {
					var practice = _commonData._practiceBag.GetPractice(_commonData._lastPracticeUsed.Id);
					if (practice != null) {
						var index = _commonData._lastPracticeUsed.ClienteId;
					}
				}
				return CustomerSubjectTypeAndCode;
			}

			/// <summary>
			/// With a practice found in PracticeBag, returns the practice's invoice-issuer dynamic
			/// field; otherwise returns the stored issuer code.
			/// </summary>
			string GetInvoiceIssuer() {
				string ret = IISubjectTypeAndCode;
				if (_commonData._lastPracticeUsed != null) {
					var practice = _commonData._practiceBag.GetPractice(_commonData._lastPracticeUsed.Id);
					if (practice != null) {
						ret = _commonData._lastPracticeUsed.ClienteId;
						ret = (string)practice.DynamicFields[StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante];
					}
				}
				return ret;
			}

			public Prestazione Prestazione{
				get { return _commonData._prestazione; }
			}

			public void TriggerPrestazione(Prestazione value) {
				TriggerPrestazione(value, false);
			}

			/// <summary>
			/// Recalculates only when the reference changes or a reload is forced; assigning the
			/// same object twice does nothing. The path is chosen from the new service. The
			/// standard path reloads the issuer-specific version first, then recalculates with
			/// clearing on, so removing the service zeroes amount and quantity.
			/// </summary>
			public void TriggerPrestazione(Prestazione value, bool forceReload) {
				if (_commonData._prestazione !=value || forceReload) {
					_commonData._prestazione = value;
					if (_commonData.UseStandardCalc()) {
						ReloadLoadServiceCode();
						_standard.CalcValuesInt(true);
					} else {
						_groups._____groupCalcTotal(DataTriggerEnum.servicecode);
					}
				}
			}

			/// <summary>
			/// When the current service applies groups, the issuer-specific service loaded by the
			/// group path is reported instead of the plain one.
			/// </summary>
			public Prestazione LastServiceCodeUsed{
				get{
					if (_commonData._prestazione != null && _commonData._prestazione.ApplyGroups.HasValue && _commonData._prestazione.ApplyGroups.Value) {
						return _groups._serviceCodeForGroup;
					} else {
						return _commonData._prestazione;
					}
				}
			}

			public string IdOperatore{
				get { return _commonData._idOperatore; }
			}

			/// <summary>
			/// Every operator change recalculates; the standard path runs without clearing, so
			/// entered values survive when no service is set.
			/// </summary>
			public void TriggerIdOperatore(string value) {
				_commonData._idOperatore=value;
				if (_commonData.UseStandardCalc()) {
					_standard.CalcValuesInt(false);
				} else {
					_groups._____groupCalcTotal(DataTriggerEnum.user);
				}
			}

			public DateTime? DataMovimento{
				get {return _commonData._datamovimento;}
			}

			/// <summary>
			/// The service reload is skipped during initialization so that a stored entry keeps its
			/// service while its date is loaded.
			/// </summary>
			public void TriggerDataMovimento(DateTime? value) {
				_commonData._datamovimento = value;
				if (_commonData.UseStandardCalc()) {
					if (!_commonData._dataInitializing) {
						ReloadLoadServiceCode();
					}
					_standard.CalcValuesInt(false);
				} else {
					_groups._____groupCalcTotal(DataTriggerEnum.date);
				}
			}

			/// <summary>
			/// Null when no practice is selected or the last lookup found none.
			/// </summary>
			public int? PraticaId{
				get {
					if (_commonData._lastPracticeUsed != null) {
						return _commonData._lastPracticeUsed.Id;
					} else {
						return null;
					}
				}
			}

			/// <summary>
			/// Null clears the practice without recalculating. A new id is looked up through
			/// PracticeBag. Recalculation happens only when asked for and the new practice changes
			/// customer or invoice issuer, or when there was no previous practice: moving from
			/// practice 7 to 9 with the same customer and issuer recalculates nothing. An id that
			/// is not found sets the practice to null and flags no change.
			/// </summary>
			public void TriggerPraticaId(int? value, bool doRecalcIfNeeded) {
				bool doChange = false;
				if (value == null) {
					_commonData._lastPracticeUsed = null;
				} else {
					if (_commonData._lastPracticeUsed == null || _commonData._lastPracticeUsed.Id != value.Value ) {
						var pratica=_commonData._practiceBag.GetPractice(value.Value);
						if (pratica != null) {
							doChange = _commonData._lastPracticeUsed == null ||
								(_commonData._lastPracticeUsed.ClienteId != pratica.ClienteId ||
								(string)pratica.DynamicFields[StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante] != (string)_commonData._lastPracticeUsed.DynamicFields[StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante])
							;
						}
						_commonData._lastPracticeUsed = pratica;
					}
				}
				if (doRecalcIfNeeded) {
					if (doChange) {
						if (_commonData.UseStandardCalc()) {
							ReloadLoadServiceCode();
							_standard.CalcValuesInt(true);
						} else {
							_groups._____groupCalcTotal(DataTriggerEnum.customer);
						}
					}
				}
			}

			/// <summary>
			/// Used only when no practice is set; the reload routines then pair it with
			/// IISubjectTypeAndCode.
			/// </summary>
			public string CustomerSubjectTypeAndCode {
				get { return _commonData._customerSubjectTypeAndCode; }
				set {_commonData._customerSubjectTypeAndCode=value;}
			}
			public string IISubjectTypeAndCode {
				get { return _commonData._iiSubjectTypeAndCodeGet; }
				set { _commonData._iiSubjectTypeAndCodeGet = value; }
			}

			public Movimento.TipoCalcoloEnum CalcoloPrestazioniUnitarie {
				get {return _commonData._calcoloPrestazioniUnitarie;}
			}

			/// <summary>
			/// Stores the type at once but recalculates only outside initialization, which is why
			/// CopyIn can call it while loading.
			/// </summary>
			public void TriggerCalcType(Movimento.TipoCalcoloEnum value) {
				_commonData._calcoloPrestazioniUnitarie = value;
				if (!_commonData._dataInitializing) {
					if (_commonData.UseStandardCalc()) {
						_standard.CalcValuesInt(true);
					} else {
						_groups._____groupCalcTotal(DataTriggerEnum.calcmode);
					}
				}
			}

			/// <summary>
			/// When true, CheckDataPrestazione rejects a zero amount.
			/// </summary>
			public bool ImportoObbligatorio {
				get { return _importoObbligatorio; }
				set { _importoObbligatorio = value; }
			}

			/// <summary>
			/// With a running-timer duration mapper that has its timer feature enabled,
			/// recalculation waits until the timer stops; any other duration mapper recalculates on
			/// each call.
			/// </summary>
			public void txtDurataTrigger() {
				if (TxtDurata is ITimeSpanRunningMapper && ((ITimeSpanRunningMapper)TxtDurata).TimerRunningEnabled) {
					var support = ((ITimeSpanRunningMapper)TxtDurata);
					if (!support.TimerRunning) {
						if (_commonData.UseStandardCalc()) {
							CalcUpdateValueFields(UpdateValueFieldsTriggerEnum.durata);
						} else {
							_groups._____groupCalcTotal(DataTriggerEnum.duration);
						}
					}
				} else {
					if (_commonData.UseStandardCalc()) {
						CalcUpdateValueFields(UpdateValueFieldsTriggerEnum.durata);
					} else {
						_groups._____groupCalcTotal(DataTriggerEnum.duration);
					}
				}
			}

			/// <summary>
			/// Creates the service-code cache and the practice issuer helper on first use. For a
			/// practice entry, it looks up the issuer into a local variable.
			/// </summary>
			public void InitializeFromMovement(Movimento m, ServiceCodeCache.GetPrestazioneDelegate getPrestazione, ManagePracticeInvoiceIssuer.GetStrutturaDelegate getStruttura) {
				if (_serviceCodeCache == null) {
					_serviceCodeCache = new ServiceCodeCache(_session.StudioId, _session.OperatorUsername, getPrestazione);
				}
				var invoiceIssuerId = m.InvoiceIssuerId;
				if (m.PracticeId != null) {
					if (_managePracticeInvoiceIssuer == null) {
						_managePracticeInvoiceIssuer = new ManagePracticeInvoiceIssuer(_session.StudioId, _session.OperatorUsername, getStruttura);
					}
					invoiceIssuerId = _managePracticeInvoiceIssuer.GetInvoiceIssuer((int)m.PracticeId);
				}
			}
			ServiceCodeCache _serviceCodeCache;
			ManagePracticeInvoiceIssuer _managePracticeInvoiceIssuer;

			public List<string> CalcAnnotations { 
				get { return _commonData._calcAnnotations; }
			}

			public EntityTypeEnum EntityType{
				get {return _commonData._entityType;}
			}

			public bool PrestazioneObbligatoria { 
				get { return _commonData._prestazioneObbligatoria; }
				set { _commonData._prestazioneObbligatoria = value; }
			}

			/// <summary>
			/// Loads a stored entry with DataInitializing on, so the triggers and CalcValuesInt
			/// apply only enabling and labels and keep the stored numbers. The percentage field
			/// gets the stored quantity × 100, because percentage entries store the fraction: 0.04
			/// becomes 4. Operator revenue is loaded for operator-revenue entries that have an
			/// operator. The flag is cleared only at the end, not in a finally block.
			/// </summary>
			public void CopyIn(MovimentoEx _mx) {
				DataInitializing = true;

				_movementId = _mx.Id;
				
				if (_txtImporto != null) {
					_txtImporto.SetValueSilent(_mx.Importo);
				}
				if (_txtQuantita != null) {
					_txtQuantita.SetValueSilent(_mx.Quantita);
				}
				if (_txtPerc != null) {
					_txtPerc.SetValueSilent(_mx.Quantita * 100);
				}
				if (_txtDurata != null) {
					TxtDurata.ValueInMin = _mx.Durata;
				}

				InitializeDate(_mx.DataOraInizio);
				TriggerCalcType(_mx.TipoCalcolo);

				_txtImportoTotale.SetValueSilent(_mx.TotalAmount);

				if (CalcoloPrestazioniUnitarie == Movimento.TipoCalcoloEnum.ricavooperatore && !string.IsNullOrEmpty(_mx.OperatoreUsername)) {
					_standard.CalcRicavoOperatore();
				}
			
				_standard.CalcValuesInt(true);
				DataInitializing = false;
			}

			/// <summary>
			/// Writes the fields back to the entry. Duration-based flat fee is saved as a
			/// price-list entry: amount is rate × hours, rounded (80 × 1.5 = 120), with quantity 1.
			/// Other modes store the current calculation type.
			/// </summary>
			public void CopyOut(MovimentoEx _mx) {
				// The first line dereferences the duration mapper, so one is required. Outside the
				// duration flat fee, quantity depends on the mode: durata stores hours rounded to
				// quantity precision (135 min gives 2.25), a percentage service stores percentage
				// / 100 (4 gives 0.04), and any other case stores the quantity field. A missing
				// mapper gives 1. The total and calculation type are taken from the current state.
				_mx.Durata = (int)_txtDurata.ValueInMin;
				
				if (GetCalcTotMode() == CalcTotModeEnum.durataforfait) {
					_mx.Importo = Calc.AmountRoundToPrecision(
						_txtImporto.GetDecimalValue() * _txtQuantita.GetDecimalValue().Value
					);
					_mx.Quantita = 1;
					_mx.TipoCalcolo = VALLAREX.Cosmo.Interop.Movimento.TipoCalcoloEnum.tariffario;
					_mx.TotalAmount = _mx.Importo;
				} else {
					if (_txtImporto != null) {
						_mx.Importo = _txtImporto.GetDecimalValue();
					}
					if (GetCalcTotMode() == CalcTotModeEnum.durata) {
						if (_txtDurata!=null) {
							_mx.Quantita = Calc.QuantityRoundToPrecision(
								_txtDurata.GetDurataDec()
							);
						} else {
							_mx.Quantita = 1;
						}
					} else if (Prestazione != null && Prestazione.TipoTariffa == Prestazione.TipoTariffaEnum.percentuale) {
						if (_txtPerc != null) {
							_mx.Quantita = (_txtPerc.GetDecimalValue() / 100);
						} else {
							_mx.Quantita = 1;
						}
					} else {
						if (_txtQuantita != null) {
							_mx.Quantita = _txtQuantita.GetDecimalValue().Value ;
						} else {
							_mx.Quantita = 1;
						}
					}

					_mx.TotalAmount = _txtImportoTotale.GetDecimalValue();
					_mx.TipoCalcolo = CalcoloPrestazioniUnitarie;
				}
			}

			/// <summary>
			/// Delegates to the shared data, so it reflects the current service and calculation
			/// type.
			/// </summary>
			public MovementCalc.CalcTotModeEnum GetCalcTotMode() {
				return _commonData.GetCalcTotMode();
			}

			/// <summary>
			/// Per-instance cache of practices by id, each loaded with its invoice-issuer dynamic
			/// field. Only found practices are cached, so an unknown id queries again each time;
			/// the returned structure is assumed non-null.
			/// </summary>
			public class PracticeBag {
				ISessionIdentification _userSession;
				MovementCalcFields.Delegates.GetStrutturaDelegate _getStruttura;

				Dictionary<int, Struttura.Pratica> _bag=new Dictionary<int, Struttura.Pratica>();

				public PracticeBag(ISessionIdentification pUserSession, MovementCalcFields.Delegates.GetStrutturaDelegate getStruttura){
					_userSession = pUserSession;
					_getStruttura = getStruttura;
				}

				public Struttura.Pratica GetPractice(int pPracticeId) {
					Struttura.Pratica ret = null;
					if (_bag.ContainsKey(pPracticeId)) {
						ret = _bag[pPracticeId];
					} else {
						var qry = new StrutturaQry();
						qry.IdPratica = pPracticeId;
						qry.DynamicFields.Add(StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante);
						var structure = _getStruttura(_userSession.StudioId, _userSession.OperatorUsername, qry);
						if (structure.Pratiche.Count > 0) {
							ret = (Struttura.Pratica)structure.Pratiche[0];
							_bag.Add(pPracticeId, ret);
						}
					}
					return ret;
				}
			}
		}

		/// <summary>
		/// Recalculates a stored movement without a UI. It builds a MovementCalc over in-memory
		/// mappers with no labels or callback, and reuses service, customer and issuer helpers
		/// created once per manager.
		/// </summary>
		public class MovementRecalcManager {
			private ISessionIdentification _session;
			private MovementCalc.EntityTypeEnum _customType;
			private MovementCalcFields.IDelegates _delegates;
			private MovementCalc _movementCalc;

			public MovementRecalcManager(ISessionIdentification session, MovementCalc.EntityTypeEnum customType, MovementCalcFields.IDelegates delegates) {
				_session=session;
				_customType=customType;
				_delegates = delegates;

				// The helpers are created once per manager and reused by every later
				// CreateMovementCalc, ServiceCodeReload and ServiceCodeChange call.
				_mpp2 = new ManagePrestazione(
					_delegates.GetPrestazioneComplete,
					_delegates.GetInvoiceIssuerPriceList,
					_session.StudioId,
					_session.OperatorUsername
				);
				_mpxc = new ManagePracticeXCustomer(
					_session.StudioId,
					_session.OperatorUsername,
					_delegates.PracticeXCustomer
				);
				_mpxii = new ManagePracticeInvoiceIssuer(
					_session.StudioId,
					_session.OperatorUsername,
					new ManagePracticeInvoiceIssuer.GetStrutturaDelegate(_delegates.GetStruttura)
				);
			}

			/// <summary>
			/// Builds fresh in-memory mappers and a calculator for the entry, then loads it with
			/// CopyIn. The service code is resolved for the issuer and customer, taken from the
			/// practice when there is one, plus the operator and start date. The practice is
			/// attached without recalculating. The finally block clears DataInitializing even when
			/// a step throws.
			/// </summary>
			public void CreateMovementCalc(MovimentoEx m) {
				using (TraceContext tc = new TraceContext()) {
					try {
						Mov = m;
						_amunt = new ThreeAmount();
						_quantity = new ThreeQuantity();
						_percent = new ThreePerc();
						_durata = new Durata();
						// Cost and revenue fields are left null, so the calculators skip the cost
						// and revenue totals for recalculated entries.
						_costoUnitario = null;
						_ricavoUnitario = null;
						_totalAmount = new ThreetotalAmount(m);
						_costoTotale = null;
						_ricavoTotale = null;
						_cassaBanca = new CassaBanca();

						_movementCalc = new MovementCalc(
							_session,
							_customType,
							_amunt,
							_quantity,
							_percent,

							_durata,
							_costoUnitario,
							_ricavoUnitario,

							_totalAmount,
							_costoTotale,
							_ricavoTotale,

							_cassaBanca,

							null,
							null,

							null,

							_delegates
						);
						_movementCalc.CopyIn(m);
						// CopyIn cleared the flag, so it is set again to keep the remaining setup
						// in initializing mode.
						_movementCalc.DataInitializing = true;

						var invoiceIssuer = m.PracticeId == null ? m.InvoiceIssuerId : _mpxii.GetInvoiceIssuer(m.PracticeId.Value);
						var customerId = m.PracticeId == null ? m.ClienteId : _mpxc.CustomerGet(m.PracticeId.Value);

						if (!string.IsNullOrEmpty(m.CodicePrestazione)) {
							_movementCalc.InitializeServiceCode(_mpp2.GetPrestazioneByII(
								PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom,
								m.CodicePrestazione,
								invoiceIssuer,
								customerId,
								m.OperatoreUsername,
								null,
								m.DataOraInizio
							));
						}

						if (m.PracticeId.HasValue) {
							_movementCalc.TriggerPraticaId(m.PracticeId, false);
						}
						_movementCalc.InitializeOperator(m.OperatoreUsername);
					} catch (Exception ex) {
						tc.TraceError(ex);
						throw;
					} finally {
						_movementCalc.DataInitializing = false;
					}
				}
			}
			public MovementCalc MovementCalcClass {
				get { return _movementCalc; }
			}
			/// <summary>
			/// Clears earlier annotations so that only this run's are reported, then recalculates
			/// as if the amount had been edited.
			/// </summary>
			public void Recalc() {
				if (_movementCalc != null) {
					_movementCalc.CalcAnnotations.Clear();
					_movementCalc.CalcUpdateValueFields(MovementCalc.UpdateValueFieldsTriggerEnum.importo);
				}
			}
			/// <summary>
			/// Changes the calculation type; the recalculation runs only when not initializing.
			/// </summary>
			public void RecalcCalcType(Movimento.TipoCalcoloEnum calcType) {
				if (_movementCalc != null) {
					_movementCalc.TriggerCalcType(calcType);
				}
			}

			/// <summary>
			/// Read the in-memory mappers directly, so they show values from the last calculation.
			/// </summary>
			public decimal TotalAmount {
				get { return _totalAmount.TxtNumberMapper.GetDecimalValue(); }
			}
			public decimal Amount {
				get { return _amunt.TxtNumberMapper.GetDecimalValue(); }
			}
			public decimal? Quantity {
				get { return _quantity.TxtNumberMapper.GetDecimalValue(); }
			}
			public MovementCalc.CalcTotModeEnum GetCalcTotMode() {
				return _movementCalc.GetCalcTotMode();
			}

			public List<string> Annotations {
				get { return _movementCalc.CalcAnnotations; }
			}
			public ResultItemBase.ResultCodeEnum CalcResult {
				get {
					return _movementCalc.Result;
				}
			}

			/// <summary>
			/// Fetches the service again for the entry's current issuer, customer, operator and
			/// date. TriggerPrestazione recalculates only when the returned object differs by
			/// reference from the current one. An empty service code changes nothing.
			/// </summary>
			public void ServiceCodeReload() {
				var invoiceIssuer = Mov.PracticeId == null ? Mov.InvoiceIssuerId : _mpxii.GetInvoiceIssuer(Mov.PracticeId.Value);
				var customerId = Mov.PracticeId == null ? Mov.ClienteId : _mpxc.CustomerGet(Mov.PracticeId.Value);
				if (!string.IsNullOrEmpty(Mov.CodicePrestazione)) {
					_movementCalc.TriggerPrestazione(_mpp2.GetPrestazioneByII(
						PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom,
						Mov.CodicePrestazione,
						invoiceIssuer,
						customerId,
						Mov.OperatoreUsername,
						null,
						Mov.DataOraInizio
					));
				}
			}

			/// <summary>
			/// Stores the new code on the entry first so that later reloads use it. An empty code
			/// removes the service, which on the standard path zeroes amount and quantity.
			/// </summary>
			public void ServiceCodeChange(string serviceCode) {
				Mov.CodicePrestazione = serviceCode;
				var invoiceIssuer = Mov.PracticeId == null ? Mov.InvoiceIssuerId : _mpxii.GetInvoiceIssuer(Mov.PracticeId.Value);
				var customerId = Mov.PracticeId == null ? Mov.ClienteId : _mpxc.CustomerGet(Mov.PracticeId.Value);
				if (!string.IsNullOrEmpty(Mov.CodicePrestazione)) {
					_movementCalc.TriggerPrestazione(_mpp2.GetPrestazioneByII(
						PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom,
						Mov.CodicePrestazione,
						invoiceIssuer,
						customerId,
						Mov.OperatoreUsername,
						null,
						Mov.DataOraInizio
					));
				} else {
					_movementCalc.TriggerPrestazione(null);
				}
			}

			private ThreeAmount _amunt;
			private ThreeQuantity _quantity;
			private ThreePerc _percent;
			private Durata _durata;

			private DecimalValue _costoUnitario;
			private DecimalValue _ricavoUnitario;

			private ThreetotalAmount _totalAmount;

			private DecimalValue _costoTotale;
			private DecimalValue _ricavoTotale;

			private CassaBanca _cassaBanca;


			#region ClassMapper


			/// <summary>
			/// Cash/bank box without a control: it reports enabled and ignores changes.
			/// </summary>
			private class CassaBanca : IControlMapper {
				public bool Enabled {
					get {
						return true;
					}
					set {
					}
				}
			}
			
			/// <summary>
			/// Three-field groups with a value holder and no labels, so every label write in the
			/// calculators is skipped.
			/// </summary>
			private class ThreeAmount : IThreeFieldsAmountMapper {
				private IDecimalAmountMapper _amount;

				public ThreeAmount() {
					_amount = new AmountWrapper();
				}
				
				public IDecimalAmountMapper TxtNumberMapper {
					get { return _amount; }
				}
				
				public ILabelMapper LblTitleMapper {
					get {return null;}
				}
				
				public ILabelMapper LblExplanationMapper {
					get {return null;}
				}
			}
			
			private class ThreetotalAmount : IThreeFieldsAmountMapper {
				private IDecimalAmountMapper _totalamount;

				public ThreetotalAmount(Movimento m) {
					_totalamount = new TotalAmountWrapper();
				}
				
				public IDecimalAmountMapper TxtNumberMapper {
					get { return _totalamount; }
				}
				
				public ILabelMapper LblTitleMapper {
					get {return null;}
				}
				
				public ILabelMapper LblExplanationMapper {
					get {return null;}
				}
			}
			
			private class ThreeQuantity : IThreeFieldsQuantityMapper {
				private IDecimalQuantityMapper _quantity;

				public ThreeQuantity() {
					_quantity = new QuantityWrapper();
				}
				
				public IDecimalQuantityMapper TxtNumberMapper {
					get { return _quantity; }
				}
				
				public ILabelMapper LblTitleMapper {
					get {return null;}
				}
				
				public ILabelMapper LblExplanationMapper {
					get {return null;}
				}
			}
			
			private class ThreePerc : IThreeFieldsPercMapper {
				private IPercMapper _perc;

				public ThreePerc() {
					_perc = new PercentWrapper();
				}
				
				public IPercMapper TxtNumberMapper {
					get { return _perc; }
				}
				
				public ILabelMapper LblTitleMapper {
					get {return null;}
				}
				
				public ILabelMapper LblExplanationMapper {
					get {return null;}
				}
			}
			
			/// <summary>
			/// Base for the in-memory number mappers. SetValueSilent is the same as SetValue,
			/// enabled, read-only and error states are fixed, display-as-empty does nothing, and
			/// IsValueModified throws NotImplementedException.
			/// </summary>
			private abstract class BaseNumberNOTNullable :
				IDecimalNOTNullableNumberMapper
			{
				public abstract decimal GetDecimalValue();
				public abstract void SetValue(decimal value);

				public bool ReadOnly {
					get { return false; }
					set { }
				}

				public void SetValueSilent(decimal value) {
					SetValue(value);
				}

				public bool IsValueModified {
					get { throw new NotImplementedException(); }
				}

				public void DisplayAsEmpty(bool value) {
				}

				public bool ErrorStatus {
					get {
						return false;
					}
					set {
					}
				}
				
				public bool Enabled {
					get {	return true;}
					set {}
				}
			}

			/// <summary>
			/// Adds a value slot and a fixed undefined value source, so source assignments made by
			/// the calculators are dropped.
			/// </summary>
			private abstract class MovementNOTNullableDecimalValue : BaseNumberNOTNullable,
				IDecimalAmountMapper,
				IDecimalNOTNullableNumberMapper,
				IDecimalNumberMapper,
				IControlMapper
			{
				protected decimal _value;

				public CalcValueSourceEnum ValueSource {
					get {
						return CalcValueSourceEnum.undefined;
					}
					set {
					}
				}

				public EventHandler ValueSourceChanged {
					get {
						return null;
					}
					set {
					}
				}
			}

			/// <summary>
			/// Nullable counterpart used for quantity; a new instance returns null until a value is
			/// set.
			/// </summary>
			private abstract class BaseNumberNullable :
				IDecimalNullableNumberMapper
			{
				public abstract decimal? GetDecimalValue();
				public abstract void SetValue(decimal value);

				public bool ReadOnly {
					get { return false; }
					set { }
				}

				public void SetValueSilent(decimal value) {
					SetValue(value);
				}

				public bool IsValueModified {
					get { throw new NotImplementedException(); }
				}

				public void DisplayAsEmpty(bool value) {
				}

				public bool ErrorStatus {
					get {
						return false;
					}
					set {
					}
				}
				
				public bool Enabled {
					get {	return true;}
					set {}
				}
			}


			private abstract class MovementNullableDecimalValue : BaseNumberNullable,
				IDecimalNullableNumberMapper
			{
				protected decimal? _value;
			}

			private class AmountWrapper : MovementNOTNullableDecimalValue,
				IDecimalAmountMapper {
				
				public override decimal GetDecimalValue() {
					return _value;
				}

				public override void SetValue(decimal value) {
					_value = value;
				}

				public CalcValueSourceEnum ValueSource {
					get {
						return CalcValueSourceEnum.undefined;
					}
					set {
					}
				}

				public EventHandler ValueSourceChanged {
					get {
						return null;
					}
					set {
					}
				}
			}
			
			private class QuantityWrapper : MovementNullableDecimalValue,
				IDecimalQuantityMapper {

				public override decimal? GetDecimalValue() {
					return _value;
				}

				/// <summary>
				/// A null numerator stores 0. Otherwise the value is the rounded value
				/// QuantityObject computes for numerator over denominator, as for 90 over 60 from a
				/// 90-minute duration.
				/// </summary>
				public void SetValue(decimal? pNum, decimal pDen) {
					if (pNum != null) {
						QuantityObject q = new QuantityObject(pNum.Value, pDen);
						_value = new decimal?(q.RoundedValue.Value); 
					} else {
						_value = 0;
					}
				}
				public void SetValueSilent(decimal? pNum, decimal pDen) {
					SetValue(pNum, pDen);
				}

				/// <summary>
				/// The single-value form stores the number unrounded.
				/// </summary>
				public override void SetValue(decimal value) {
					_value = new decimal?(value);
				}

			}
			
			private class PercentWrapper : MovementNOTNullableDecimalValue,
				IPercMapper {

					public override decimal GetDecimalValue() {
						return _value;
					}

					public override void SetValue(decimal value) {
						_value = value;
					}
			}

			private class TotalAmountWrapper : MovementNOTNullableDecimalValue,
				IDecimalAmountMapper {

				public override decimal GetDecimalValue() {
					return _value;
				}

				public override void SetValue(decimal value) {
					_value = value;
				}

				public CalcValueSourceEnum ValueSource {
					get {
						return CalcValueSourceEnum.undefined;
					}
					set {
					}
				}

				public EventHandler ValueSourceChanged {
					get {
						return null;
					}
					set {
					}
				}
			}
			
			/// <summary>
			/// Plain holder for cost and revenue; MovementRecalcManager passes nulls there, so it
			/// is never instantiated in the code shown.
			/// </summary>
			private class DecimalValue : BaseNumberNOTNullable{
				private decimal _value;
				
				public override decimal GetDecimalValue() {
					return _value;
				}

				public override void SetValue(decimal value) {
					_value = value;
				}
			}
			
			/// <summary>
			/// In-memory duration holding whole minutes in an int; the setter truncates the long it
			/// receives.
			/// </summary>
			private class Durata : ITimeSpanMapper{
				private int _value;
				public bool Enabled{
					get{
						return true;
					}
					set{
					}
				}
				public long ValueInMin{
					get{
						return _value;
					}
					set{
					_value=(int)value;
					}
				}

				/// <summary>
				/// Hours as a decimal: 90 minutes gives 1.5.
				/// </summary>
				public decimal GetDurataDec() {
					return (decimal)_value / 60;
				}
			}
			#endregion

			/// <summary>
			/// Service, practice-to-customer and practice-to-issuer helpers built once in the
			/// constructor.
			/// </summary>
			private ManagePrestazione _mpp2;

			private ManagePracticeXCustomer _mpxc;

			private ManagePracticeInvoiceIssuer _mpxii;
			
			/// <summary>
			/// The entry last passed to CreateMovementCalc; ServiceCodeReload and ServiceCodeChange
			/// read it, so one of them must run before either.
			/// </summary>
			private Movimento Mov;
		}
	}
}
