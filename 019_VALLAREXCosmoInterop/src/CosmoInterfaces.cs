/*
 * Serializable query and data classes for invoice issuers, their customer links and subject master
 * data, built mostly as get/set properties over nullable wrapper fields or long-encoded dates. The
 * query types stack in layers: ValidityQryAt holds one reference date, ValidityQryAtEx adds a
 * validity flag, ValidityQry adds a from/to range, and the SoggettoFatturante queries add subject
 * codes, date bounds, read flags and filter lists on top. InvoiceIssuerConfig bundles one issuer
 * with a list of customer links and reports a combined modified state. MasterData also provides
 * static helpers that join a one-character subject type to a code and split the result back apart.
 */
namespace VALLAREX.Cosmo.Interop {
	using System;
using VALLAREX.Utils;
using System.Collections;
using VALLAREX.Cosmo.Interop;
using VALLAREX.DataAccess.Interop;
using System.ServiceModel;

	/// <summary>
	/// Root of the validity-query chain. Its fields are protected so that ValidityQry's InitFrom
	/// methods can assign _allowStartDateNull directly instead of going through the property.
	/// </summary>
	[Serializable]
	public class ValidityQryAt {
		/// <summary>
		/// ValidAt sits in a NullableDatetime wrapper, and the property converts it to and from
		/// DateTime? through Get and Set.
		/// </summary>
		protected NullableDatetime _validAt = new NullableDatetime();
		protected bool _allowStartDateNull = false;

		public System.DateTime? ValidAt { get { return _validAt.Get(); } set { _validAt.Set(value); } }
		public bool AllowStartDateNull { get { return _allowStartDateNull; } set { _allowStartDateNull = value; } }

		/// <summary>
		/// Builds a single line of " -Name: value" segments; each subclass extends it by appending
		/// its own segments after base.ToString().
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append(" -ValidAt: " + _validAt.ToShortDateString());
			sb.Append(" -AllowStartDateNull: " + _allowStartDateNull.ToString());

			return sb.ToString();
		} // fine ToString

	} // fine classe


	[Serializable]
	public class ValidityQryAtEx : ValidityQryAt {
		/// <summary>
		/// The field below starts at valid, the first member, unless a caller changes it.
		/// </summary>
		public enum ValidityFlagEnum { valid, notvalidAt, all };

		private ValidityFlagEnum _validityFlag = ValidityFlagEnum.valid;
		public ValidityFlagEnum ValidityFlag { get { return _validityFlag; } set { _validityFlag = value; } }

		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append(base.ToString());
			sb.Append(" -ValidityFlag: " + _validityFlag.ToString());
			return sb.ToString();
		} // fine ToString

	} // fine classe


	/// <summary>
	/// Adds a from/to range and a containment flag to the single reference date and flag it
	/// inherits.
	/// </summary>
	[Serializable]
	public class ValidityQry: ValidityQryAtEx, IValidityQueryCondition {
		private NullableDatetime _validFrom = new NullableDatetime();
		private NullableDatetime _validTo = new NullableDatetime();
		private bool _completelyContained = false;

		public System.DateTime? ValidFrom { get { return _validFrom.Get(); } set { _validFrom.Set(value); } }
		public System.DateTime? ValidTo { get { return _validTo.Get(); } set { _validTo.Set(value); } }
		public bool CompletelyContained { get { return _completelyContained; } set { _completelyContained = value; } }

		/// <summary>
		/// Copies the range, the reference date and both boolean flags from another query. The
		/// three dates go through the properties, so each value passes through this instance's
		/// NullableDatetime wrappers.
		/// </summary>
		public void InitFromValidityQry(ValidityQry pValidityQry) {
			this.ValidFrom = pValidityQry.ValidFrom;
			this.ValidAt = pValidityQry.ValidAt;
			this.ValidTo = pValidityQry.ValidTo;
			this._allowStartDateNull = pValidityQry.AllowStartDateNull;
			this._completelyContained = pValidityQry.CompletelyContained;
		}

		/// <summary>
		/// Switches this query to a point-in-time filter. Only ValidAt and AllowStartDateNull come
		/// from the source; the range is set to null and CompletelyContained to false, so values
		/// left from earlier use cannot mix with the new reference date.
		/// </summary>
		public void InitFromValidityQryAt(ValidityQryAt pValidityQry) {
			this.ValidFrom = null;
			this.ValidAt = pValidityQry.ValidAt;
			this.ValidTo = null;
			this._allowStartDateNull = pValidityQry.AllowStartDateNull;
			this._completelyContained = false;
		}

		/// <summary>
		/// Reduces the query to one date by priority: ValidAt first, then ValidFrom, then ValidTo.
		/// Example: ValidAt null, ValidFrom day D1 and ValidTo day D2 returns D1. When all three
		/// are null the result is the current local time, including the time of day.
		/// </summary>
		public System.DateTime ExtractValiditySingleDate() {
			// The current time is taken up front as the fallback and is overwritten as soon as one
			// of the three dates is set.
			System.DateTime validityDate = System.DateTime.Now;
			if (this.ValidAt != null) {
				validityDate = (System.DateTime)this.ValidAt;
			} else if (this.ValidFrom != null) {
				validityDate = (System.DateTime)this.ValidFrom;
			} else if (this.ValidTo != null) {
				validityDate = (System.DateTime)this.ValidTo;
			}
			return validityDate;
		}

		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append(base.ToString());
			sb.Append(" -ValidFrom: " + _validFrom.ToShortDateString());
			sb.Append(" -ValidTo: " + _validTo.ToShortDateString());
			sb.Append(" -CompletelyContained: " + _completelyContained.ToString());
			sb.Append(" -ValidityFlag: " + this.ValidityFlag.ToString());

			return sb.ToString();
		} // fine ToString

	} // fine classe

	/// <summary>
	/// Base invoice-issuer query. Its date bounds are stored as long values through the _Date
	/// helpers instead of NullableDatetime wrappers, and the Disabilitato flag is stored as a
	/// string.
	/// </summary>
	[Serializable]
	public class SoggettoFatturanteBaseQry: ValidityQry {
        /// <summary>
        /// Created at construction and exposed without a setter, so callers fill the list in place
        /// and never see null.
        /// </summary>
        private ArrayList _subjectTypeAndCodeList = new ArrayList();

        private long _inizioValiditaDa;
        private long _fineValiditaDa;
        private long _inizioValiditaA;
        private long _fineValiditaA;
        private string _disabilitato;
        private long _dataDisabilitatoDa;
        private long _dataDisabilitatoA;
        private string _code;
        private string _subjectType;

        /// <summary>
        /// Write-only alias that sets the same _code field as SubjectTypeAndCode, so whichever of
        /// the two is set last wins.
        /// </summary>
        [ObsoleteAttribute()]
        public string IdAnagrafico {
            set { _code = value; }
        }
        /// <summary>
        /// Unlike MasterData.SubjectTypeAndCode, this property stores the combined value as given
        /// and does not split it; SubjectType is a separate field.
        /// </summary>
        public string SubjectTypeAndCode {
            get { return _code; }
            set { _code = value; }
        }
        public System.Collections.ArrayList SubjectTypeAndCodeList { get { return _subjectTypeAndCodeList;  } }
        public string SubjectType { get { return _subjectType; } set { _subjectType = value; } }
        /// <summary>
        /// Lower bounds (the "Da" properties) are written through _Date.SetDa and upper bounds (the
        /// "A" properties) through _Date.SetA, while both are read back through _Date.Get. A new
        /// bound should follow the same pairing.
        /// </summary>
        public System.DateTime? DataInizioValiditaDa {
            get { return _Date.Get(_inizioValiditaDa); }
            set { _inizioValiditaDa = _Date.SetDa(value); }
        }
        public System.DateTime? DataInizioValiditaA {
            get { return _Date.Get(_inizioValiditaA); }
            set { _inizioValiditaA = _Date.SetA(value); }
        }
        public System.DateTime? DataFineValiditaDa {
            get { return _Date.Get(_fineValiditaDa); }
            set { _fineValiditaDa = _Date.SetDa(value); }
        }
        public System.DateTime? DataFineValiditaA {
            get { return _Date.Get(_fineValiditaA); }
            set { _fineValiditaA = _Date.SetA(value); }
        }
        /// <summary>
        /// The bool? goes through _Bool.Set into a string field and comes back through _Bool.Get,
        /// so null, true and false all stay distinct.
        /// </summary>
        public bool? Disabilitato {
            get { return _Bool.Get(_disabilitato); }
            set { _disabilitato = _Bool.Set(value); }
        }
        public System.DateTime? DataDisabilitatoDa {
            get { return _Date.Get(_dataDisabilitatoDa); }
            set { _dataDisabilitatoDa = _Date.SetDa(value); }
        }
        public System.DateTime? DataDisabilitatoA {
            get { return _Date.Get(_dataDisabilitatoA); }
            set { _dataDisabilitatoA = _Date.SetA(value); }
        }

	} // fine classe

    /// <summary>
    /// Adds read flags and filter lists to the base query. ReadOperators and OperatorDefinedOnly
    /// start as true, the other read flags as false.
    /// </summary>
    [Serializable]
	public class SoggettoFatturanteQry:SoggettoFatturanteBaseQry, ISoggettoFatturanteMDQry {
		/// <summary>
		/// Backs OperatorDefinedOnly even though the field name differs from the property name.
		/// </summary>
		private bool _gestStuDefinedOnly = true;
		private bool _readBilling;
		/// <summary>
		/// Stays null until a caller assigns it, unlike the lists and the Description filter, which
		/// are created up front.
		/// </summary>
		private OperatoriSoggettoFatturanteQry _queryOperatori;
		private bool _readInfo;
		private bool _readAddress;
		private bool _readMasterDataHistory;
		private bool _readOperators = true;
		/// <summary>
		/// Both lists are created eagerly and exposed get-only, so callers add entries in place.
		/// </summary>
		private System.Collections.ArrayList _masterDataSerialIdList = new System.Collections.ArrayList();
		private System.Collections.ArrayList _priceLists = new System.Collections.ArrayList();
		/// <summary>
		/// Created eagerly and exposed without a setter, so callers configure the description
		/// filter on this instance.
		/// </summary>
		private SingleFieldQry _description = new SingleFieldQry();

		/*
		 * Inserisce nella query l'indicatore per la lettura dei dati di 
		 * fatturazione del soggetto fatturante
		 */
		public bool ReadBilling {
			get { return _readBilling; }
			set { _readBilling = value; }
		}
        /*
         * Proprietà che determina la gestione del soggetto fatturante solo come operatore
         * Il default è su true dove le ricerche restituiscono solo i soggetti fatturanti con una riga in st_cnf_soggetti_fatt_operatori
         * Se impostata a false vengono restituiti anche i soggetti fatturanti senza aziende configurate in st_cnf_soggetti_fatt_operatori
         */
        public bool OperatorDefinedOnly {
            get { return _gestStuDefinedOnly; }
            set { _gestStuDefinedOnly = value; }
        }

		public OperatoriSoggettoFatturanteQry QueryOperatori {
			get { return _queryOperatori; }
			set { _queryOperatori = value; }
		}
		public bool ReadDocumentDataInfo {
			get { return _readInfo; }
			set { _readInfo = value; }
		}
		public bool ReadAddress {
			get { return _readAddress; }
			set { _readAddress = value; }
		}
		public bool ReadMasterDataHistory {
			get { return _readMasterDataHistory; }
			set { _readMasterDataHistory = value; }
		}
		public bool ReadOperators {
			get { return _readOperators; }
			set { _readOperators = value; }
		}
		/// <summary>
		/// Lista dei numeri seriali dei dati anagrafici storici
		///	dei soggetti da leggere
		/// </summary>
		public System.Collections.ArrayList MasterDataSerialIdList { get { return _masterDataSerialIdList; } }

		/// <summary>
		/// Ritorna la lista dei codici dei listini da considerare in ricerca.
		/// Se la lista dei listini è vuota i soggetti fatturanti vengono 
		/// identificati in base al codice della tabella CustomerListini
		/// </summary>
		public System.Collections.ArrayList PriceLists { get { return _priceLists; } }

        public SingleFieldQry Description { get { return _description; } }

	} // fine classe


	[Serializable]
	public class SoggettoFatturanteSAQry : SoggettoFatturanteQry {
        /// <summary>
        /// A single serial id in a NullableInt and a list of ids in a ListInt are kept side by
        /// side; both can be filled at the same time.
        /// </summary>
        private NullableInt _serialId = new NullableInt();
        private ListInt _serialIdList = new ListInt();
        private MasterDataLinkedQry _masterDataLinkedQry;
        private bool _readLastModifyDate;
        /// <summary>
        /// Defaults to the active state of MasterDataCompQry.StateEnum.
        /// </summary>
        private MasterDataCompQry.StateEnum _state = MasterDataCompQry.StateEnum.active;
        /// <summary>
        /// Defaults to true.
        /// </summary>
        private bool _useCurrentDateForValidityDate = true;

        /// <summary>
        /// The linked-data query is created here, and its property has no setter, so it lives as
        /// long as this query and callers configure it in place.
        /// </summary>
        public SoggettoFatturanteSAQry() {
            this._masterDataLinkedQry = new MasterDataLinkedQry();
        }
        public bool UseCurrentDateForValidityDate {
            get { return _useCurrentDateForValidityDate; }
            set { _useCurrentDateForValidityDate = value; }
        }
        public MasterDataLinkedQry MasterDataLinkedQry {
            get { return _masterDataLinkedQry; }
        }
        public int? SerialId {
            get { return _serialId.Get(); }
            set {
                this._serialId.Set(value);
            }
        }
        public ListInt SerialIdList { get { return _serialIdList; } }
        public MasterDataCompQry.StateEnum State {
            get { return _state; }
            set {
                _state = value;
            }
        }
        public bool ReadLastModifyDate {
            get { return _readLastModifyDate; }
            set {
                _readLastModifyDate = value;
            }
        }

	} // fine classe
	//---------------------------------------------------------------------------------
	/// <summary>
	/// Classe per le configurazioni della emissione documenti del soggetto fatturante 
    /// alla data del 20/02/2012
	/// </summary>
	[Serializable]
	public class InvoiceIssuerDocumentData {
        /// <summary>
        /// undefined is the first member, so a newly created instance holds it until
        /// NumerazioneNotaCredito is set.
        /// </summary>
        public enum NumerazioneNotaCreditoEnum { undefined, propria, parcella };

        #region private fields
        /// <summary>
        /// Last-issued counters in number/date pairs. Contract and draft numbers are int?, while
        /// the proforma and real bill numbers are strings.
        /// </summary>
        private NullableInt _nrultimocontratto = new NullableInt();
        private NullableDatetime _dataultimocontratto = new NullableDatetime();
        private NullableInt _nrultimabozza = new NullableInt();
        private NullableDatetime _dataultimabozza = new NullableDatetime();
        private NullableDatetime _billPfLastDate = new NullableDatetime();
        private string _billPfLastNr = null;
        private NullableDatetime _billRealLastDate = new NullableDatetime();
        private string _billRealLastNr = null;
        private NumerazioneNotaCreditoEnum _numerazioneNotaCredito;
        #endregion

        #region public properties

        public System.DateTime? ContractLastDate { get { return _dataultimocontratto.Get(); } set { _dataultimocontratto.Set(value); } }
        public int? ContractLastNr { get { return _nrultimocontratto.Get(); } set { _nrultimocontratto.Set(value); } }

        public System.DateTime? DraftLastDate { get { return _dataultimabozza.Get(); } set { _dataultimabozza.Set(value); } }
        public int? DraftLastNr { get { return _nrultimabozza.Get(); } set { _nrultimabozza.Set(value); } }

        public System.DateTime? BillProformaLastDate { get { return _billPfLastDate.Get(); } set { _billPfLastDate.Set(value); } }
        public string BillProformaLastNr { get { return _billPfLastNr; } set { _billPfLastNr = value; } }

        public System.DateTime? BillRealLastDate { get { return _billRealLastDate.Get(); } set { _billRealLastDate.Set(value); } }
        public string BillRealLastNr { get { return _billRealLastNr; } set { _billRealLastNr = value; } }

        public NumerazioneNotaCreditoEnum NumerazioneNotaCredito { get { return _numerazioneNotaCredito; } set { _numerazioneNotaCredito = value; } }

        #endregion

        #region methods
        /// <summary>
        /// Resets the number and date pairs to null through the wrappers and the two string fields.
        /// </summary>
        public void Clear() {
            this._nrultimocontratto.Set(null);
            this._dataultimocontratto.Set(null);
            this._nrultimabozza.Set(null);
            this._dataultimabozza.Set(null);
            this._billPfLastDate.Set(null);
            this._billPfLastNr = null;
            this._billRealLastDate.Set(null);
            this._billRealLastNr = null;
        }

        /// <summary>
        /// Copies all nine values from another instance through its properties. A null argument
        /// returns without changing or resetting anything here.
        /// </summary>
        public void Initialize(InvoiceIssuerDocumentData pInvoiceIssuerDocumentData) {
            if (pInvoiceIssuerDocumentData != null) {
                this._nrultimocontratto.Set(pInvoiceIssuerDocumentData.ContractLastNr);
                this._dataultimocontratto.Set(pInvoiceIssuerDocumentData.ContractLastDate);
                this._nrultimabozza.Set(pInvoiceIssuerDocumentData.DraftLastNr);
                this._dataultimabozza.Set(pInvoiceIssuerDocumentData.DraftLastDate);
                this._billPfLastDate.Set(pInvoiceIssuerDocumentData.BillProformaLastDate);
                this._billPfLastNr = pInvoiceIssuerDocumentData.BillProformaLastNr;
                this._billRealLastDate.Set(pInvoiceIssuerDocumentData.BillRealLastDate);
                this._billRealLastNr = pInvoiceIssuerDocumentData.BillRealLastNr;
                this._numerazioneNotaCredito = pInvoiceIssuerDocumentData.NumerazioneNotaCredito;
            }
        }

        #endregion
	} // fine classe



	//------------------------------------------------------------------------

	/// <summary>
	/// Classe per le configurazioni della fatturazione del soggetto fatturante
	/// alla data del 10/10/2008
	/// </summary>
	[Serializable]
	public class InvoiceIssuerBillingData {
        /// <summary>
        /// Values are explicit, and undefined = 0 is the default for the field below.
        /// </summary>
        public enum DoumentTypeEnum { undefined=0, bill=1, invoice=2};
        public enum TravasoContabilitaEnum { undefined = 0, no = 1, immediato = 2, differito = 3 }

        /// <summary>
        /// The Nullable wrappers keep "not set" apart from false or zero for the tri-state billing
        /// options.
        /// </summary>
        private NullableBool _tariffarioprofessionale = new NullableBool();
        private NullableDecimal _percentualeimponibile = new NullableDecimal();
        private NullableDecimal _minimofatturabile = new NullableDecimal();
        private string _priceListCode;
        private NullableBool _fatturaazero = new NullableBool();
        private string _ritenutaacconto;
        private NullableInt _printAddressId = new NullableInt();
        private DoumentTypeEnum _tipodocumento = DoumentTypeEnum.undefined;
        private TravasoContabilitaEnum _travasocontabilita = TravasoContabilitaEnum.undefined;
        private string _contributointegrativo;
        private string _over3000;

		public System.Nullable<System.Boolean> UseProfessionalTariff { get { return _tariffarioprofessionale.Get(); } set { _tariffarioprofessionale.Set( value ); } }
        public string PriceListCode { get { return _priceListCode; } set { _priceListCode = value; } }
        public System.Nullable<System.Decimal> PercentualeImponibile { get { return _percentualeimponibile.Get(); } set { _percentualeimponibile.Set(value); } }
        public string RitenutaAcconto { get { return _ritenutaacconto; } set { _ritenutaacconto = value; } }
        public System.Nullable<System.Decimal> MinimoFatturabile { get { return _minimofatturabile.Get(); } set { _minimofatturabile.Set(value); } }
        public DoumentTypeEnum DocumentType { get { return _tipodocumento; } set { _tipodocumento = value; } }
		public System.Nullable<System.Boolean> FatturaAZero { get { return _fatturaazero.Get(); } set { _fatturaazero.Set(value); } }
		public TravasoContabilitaEnum TravasoContabilita { get { return _travasocontabilita; } set { _travasocontabilita = value; } }
		public string ContributoIntegrativo { get { return _contributointegrativo; } set { _contributointegrativo = value; } }
		public System.Nullable<int> PrintAddressId { get { return _printAddressId.Get(); } set { _printAddressId.Set(value); } }
        public string Over3000 { get { return _over3000; } set { _over3000 = value; } }
	} // fine classe

	[Serializable]
	public class NewLocsAndFrazioni: INewLoc {
		/// <summary>
		/// Both lists are created eagerly and exposed get-only, so subclasses such as
		/// InvoiceIssuerConfig inherit ready-to-fill lists.
		/// </summary>
		private LocList _newLocs = new LocList();
		private LocFrazioneList _newLocFrazioni = new LocFrazioneList();

		public LocList NewLocs { get { return _newLocs; } }
		public LocFrazioneList NewLocFrazioni { get { return _newLocFrazioni; } }
	}

	//--------------------------------------------------------------------------------

	[Serializable]
	public class InvoiceIssuerConfig: NewLocsAndFrazioni {
		private SoggettoFatturante _invoiceIssuer;
		/// <summary>
		/// An untyped ArrayList. IsModified and ToString cast every entry to LinkCustomerToIIClass,
		/// so adding any other type makes them throw InvalidCastException.
		/// </summary>
		private System.Collections.ArrayList _linkCustomerToII = new System.Collections.ArrayList();

		public InvoiceIssuerConfig() {
			_invoiceIssuer = new SoggettoFatturante();
		}
		/// <summary>
		/// Keeps the reference that is passed in, so changes made through InvoiceIssuer reach the
		/// caller's object too.
		/// </summary>
		public InvoiceIssuerConfig(SoggettoFatturante pInvoiceIssuer) {
			_invoiceIssuer = pInvoiceIssuer;
		}


		public SoggettoFatturante InvoiceIssuer { get { return _invoiceIssuer; } }
		public System.Collections.ArrayList LinkCustomerToII { get { return _linkCustomerToII; } }
		/// <summary>
		/// True when the issuer reports a change; otherwise the link entries are scanned and the
		/// loop stops at the first modified one. Example: issuer unchanged, links [false, true,
		/// false] stops at index 1 and returns true. The issuer is dereferenced without a null
		/// check, so this needs a non-null issuer.
		/// </summary>
		public bool IsModified {
			get {
				bool currRes = false;
				currRes = _invoiceIssuer.IsModified;
				if (!currRes) {
					for (int i = 0; (!currRes) && (i<_linkCustomerToII.Count); i++){
						LinkCustomerToIIClass entry = (LinkCustomerToIIClass)_linkCustomerToII[i];
						currRes = entry.IsModified;
					}
				}

				return currRes;
			}
		}

		/// <summary>
		/// Wraps the issuer and the link list in ToStringFormatter begin/end markers and nests each
		/// link in its own item block. A null issuer or list is skipped instead of printed.
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();

			sb.Append(ToStringFormatter.ClassBegin("InvoiceIssuerConfig"));
			if (_invoiceIssuer != null) { sb.Append(_invoiceIssuer.ToString()); }

			if (_linkCustomerToII != null) {
				sb.Append(ToStringFormatter.ListBegin("SoggettoFatturanteCliente"));
				foreach (LinkCustomerToIIClass entry in _linkCustomerToII) {
					sb.Append(ToStringFormatter.ClassBegin("SoggettoFatturanteClienteItem"));
					sb.Append(entry.ToString());
					sb.Append(ToStringFormatter.ClassEnd());
				}
				sb.Append(ToStringFormatter.ListEnd());
			}

			sb.Append(ToStringFormatter.ClassEnd());
			return sb.ToString();
		} // fine ToString


		/// <summary>
		/// A customer link extended with two public flags, which exist only on this class and not
		/// on SoggettoFatturanteCliente.
		/// </summary>
		[Serializable]
		public class LinkCustomerToIIClass: SoggettoFatturanteCliente {
			/// <summary>
			/// When set, ToString prints ALL instead of the customer code.
			/// </summary>
			public bool AddAll = false;
			/// <summary>
			/// A public field the outer IsModified reads; nothing in this class sets it, so callers
			/// must mark changed entries.
			/// </summary>
			public bool IsModified = false;

			public LinkCustomerToIIClass() {
			}
			/// <summary>
			/// Copies the eleven base properties from the given link, while AddAll and IsModified
			/// keep their false defaults.
			/// </summary>
			public LinkCustomerToIIClass(SoggettoFatturanteCliente sfc) {
				Copy(sfc, this);
			}

			/// <summary>
			/// Returns a new plain link with the same base values; AddAll and IsModified are
			/// dropped.
			/// </summary>
			public SoggettoFatturanteCliente ToSoggettoFatturanteCliente() {
				SoggettoFatturanteCliente sfc = new SoggettoFatturanteCliente();
				Copy(this, sfc);
				return sfc;
			}

			/// <summary>
			/// Shared by both conversion directions. It lists each property by hand, so a property
			/// added to SoggettoFatturanteCliente is not carried over unless it is added here too.
			/// </summary>
			private static void Copy(SoggettoFatturanteCliente sfcFrom, SoggettoFatturanteCliente sfcTo) {
				sfcTo.CodiceListino = sfcFrom.CodiceListino;
				sfcTo.CustomerSubjectTypeAndCode = sfcFrom.CustomerSubjectTypeAndCode;
				sfcTo.DataCessazione = sfcFrom.DataCessazione;
				sfcTo.DataFineValidita = sfcFrom.DataFineValidita;
				sfcTo.DataInizioValidita = sfcFrom.DataInizioValidita;
				sfcTo.Id = sfcFrom.Id;
				sfcTo.IdSoggetto = sfcFrom.IdSoggetto;
				sfcTo.IdTcr = sfcFrom.IdTcr;
				sfcTo.LivelloPrezzo = sfcFrom.LivelloPrezzo;
				sfcTo.LivelloSconto = sfcFrom.LivelloSconto;
				sfcTo.Status = sfcFrom.Status;
			}
			public override string ToString() {
				var sb = new System.Text.StringBuilder();
				sb.Append(" -IdSoggetto: " + this.IdSoggetto);
				sb.Append(" -IdTcr: " + this.IdTcr);
				if (this.AddAll) {
					sb.Append(" -CustomerSubjectTypeAndCode: ALL");
				} else {
					sb.Append(" -CustomerSubjectTypeAndCode: " + this.CustomerSubjectTypeAndCode);
				}
				return sb.ToString();
			} // fine ToString

		}
	}

	/// <summary>
	/// Customer-to-issuer link. Its three dates are stored as long values through _Date.Set and
	/// _Date.Get, not through the Da/A variants used by the query bounds.
	/// </summary>
	[Serializable]
	public class SoggettoFatturanteCliente {
		private int _id;
		private string _idtcr;
		private int _livelloprezzo;
		private string _codicelistino;
		private int _livellosconto;
		private StatusEnum _status;
		private long _datainizio;
		private long _datafine;
		private long _datacessazione;
		private string _idsoggetto;
		private string _cliente;

		public System.Nullable<System.DateTime> DataInizioValidita { get { return _Date.Get(_datainizio); } set { _datainizio = _Date.Set(value); } }
		public System.Nullable<System.DateTime> DataFineValidita { get { return _Date.Get(_datafine); } set { _datafine = _Date.Set(value); } }
		public System.Nullable<System.DateTime> DataCessazione { get { return _Date.Get(_datacessazione); } set { _datacessazione = _Date.Set(value); } }
		/// <summary>
		/// identificativo del soggetto fatturante
		/// </summary>
		public string IdSoggetto { get { return _idsoggetto; } set { _idsoggetto = value; } }
		/// <summary>
		/// Identificativo del cliente (riferimento a BdR)
		/// </summary>
		public string CustomerSubjectTypeAndCode { get { return _cliente; } set { _cliente = value; } }
		/// <summary>
		/// Id di riferimento a BdR per periodi di cessazione
		/// </summary>
		public string IdTcr { get { return _idtcr; } set { _idtcr = value; } }
		/// <summary>
		/// Id da utilizzare per le modifiche in SQL
		/// </summary>
		public int Id { get { return _id; } set { _id = value; } }
		/// <summary>
		/// Livello del prezzo (Configurazione)
		/// </summary>
		public int LivelloPrezzo { get { return _livelloprezzo; } set { _livelloprezzo = value; } }
		public int LivelloSconto { get { return _livellosconto; } set { _livellosconto = value; } }
		/// <summary>
		/// Codice del listino a cui è abbinato il cliente
		/// </summary>
		public string CodiceListino { get { return _codicelistino; } set { _codicelistino = value; } }
		/// <summary>
		/// cliente e tacito rinnovo
		/// </summary>
		public StatusEnum Status { get { return _status; } set { _status = value; } }
		/// <summary>
		/// Prints only the issuer id, the customer code and the status.
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append(" -IdSoggetto: " + this.IdSoggetto);
			sb.Append(" -CustomerSubjectTypeAndCode: " + this.CustomerSubjectTypeAndCode);
			sb.Append(" -Status: " + this.Status);
			return sb.ToString();
		} // fine ToString

	}

	//------------------------------------------------------------------

	[Serializable]
	public class InvoiceIssuerData: IInvoiceIssuerData {
        /// <summary>
        /// Set and get pass the array reference through, so changes a caller makes to the array
        /// later are seen here as well.
        /// </summary>
        private byte[] _logo;
        private string _numerorea;
        private string _numregimprese;
        private string _provcciaa;
		private bool _soggettoInLiquidazione;
		private NullableDecimal _capitalesociale = new NullableDecimal();
		/// <summary>
		/// Created eagerly and exposed get-only, so the disabling data is edited in place.
		/// </summary>
		private Disabling _disabling = new Disabling();

        public byte[] Logo { 
			get { return _logo; } 
			set { _logo = value; } 
		}
		public string NumRegImprese { 
			get { return _numregimprese; } 
			set { _numregimprese = value; } 
		}
		public string Provcciaa {
            get { return _provcciaa; }
            set { _provcciaa = value; }
        }
		public bool SoggettoInLiquidazione {
			get { return _soggettoInLiquidazione; }
			set { _soggettoInLiquidazione = value; }
		}
		public Disabling Disabled { get { return _disabling; } }
		public string NumeroRea {
			get { return _numerorea; }
			set { _numerorea = value; }
		}
		public System.Nullable<System.Decimal> CapitaleSociale {
			get { return _capitalesociale.Get(); }
			set { _capitalesociale.Set(value); }
		}
	}

	[Serializable]
	public class MasterData: IMasterData {
        public enum GenderEnum { unspecified=0, female=1, male=2 };
        /// <summary>
        /// SubjectType values that Description compares against; only PHYSICALSUBJECT changes which
        /// name fields are used.
        /// </summary>
        public const string LEGALSUBJECT = "1";
        public const string PHYSICALSUBJECT = "2";

        protected string _code;
        protected string _denominazione;
        protected string _denominazione2;
        protected string _surname;
        protected string _name;
        protected string _fiscalcode;
        protected string _vat;
        protected string _subjecttypedetail;
        protected string _subjecttype;
        protected string _holderCode;
		/// <summary>
		/// Holds the validity dates; DataInizioValidita and DataFineValidita read and write its
		/// StartDate and EndDate.
		/// </summary>
		protected ValidityRange _validity = new ValidityRange();

		public MasterData() {
		}

		public System.DateTime? DataFineValidita { get { return _validity.EndDate; } set { _validity.EndDate = value; } }
		public System.DateTime? DataInizioValidita { get { return _validity.StartDate; } set { _validity.StartDate = value; } }

		public string MnemonicCode { get { return _code; } set { _code = value; } }
		/// <summary>
		/// The getter returns the type followed by the code, or "" if either part is empty. The
		/// setter splits off the first character as the type. Example: "2XYZ" stores type "2" and
		/// code "XYZ" and reads back as "2XYZ"; "" stores null for both and reads back as "".
		/// </summary>
		public string SubjectTypeAndCode {
			get { return GetSubjectTypeAndCode(_subjecttype, _code); }
			set { string subjectType; string code; SplitSubjectTypeAndCode(value, out subjectType, out code); _subjecttype = subjectType; _code = code; }
		}
		public string Denominazione { get { return _denominazione; } set { _denominazione = value; } }
		public string Denominazione2 { get { return _denominazione2; } set { _denominazione2 = value; } }
		public string Surname { get { return _surname; } set { _surname = value; } }
		public string Name { get { return _name; } set { _name = value; } }
		public string FiscalCode { get { return _fiscalcode; } set { _fiscalcode = value; } }
		public string Vat { get { return _vat; } set { _vat = value; } }
		public string SubjectTypeDetail { get { return _subjecttypedetail; } set { _subjecttypedetail = value; } }
		public string SubjectType { get { return _subjecttype; } set { _subjecttype = value; } }
        public string LinkedMasterDataSubjectTypeAndCode { get { return _holderCode; } set { _holderCode = value; } }
		/// <summary>
		/// Physical subjects get surname and name joined by ConcatString. Any other subject type
		/// returns Denominazione as stored, which may be null.
		/// </summary>
		public virtual string Description {
			get {
				if (_subjecttype == PHYSICALSUBJECT) {
					return ConcatString(_surname, _name);
				}
				return _denominazione;
			}
		}

		/// <summary>
		/// Instance wrapper over GetNotNullString.
		/// </summary>
		public string GetSafeString(string pString) {
			return GetNotNullString(pString);
		}

		/// <summary>
		/// null becomes string.Empty; any other string is returned trimmed.
		/// </summary>
		public static string GetNotNullString(string pString) {
			if (pString != null) { return pString.Trim(); }
			return string.Empty;
		}

		/// <summary>
		/// Joins the non-empty arguments with single spaces and never trims. Example: ("A", null,
		/// "", "B") gives "A B", while a whitespace-only argument counts as non-empty and is kept.
		/// </summary>
		public static string ConcatString(params string[] pString) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			string spacer = string.Empty;
			foreach (string s in pString) {
				if (!string.IsNullOrEmpty(s)) {
					sb.Append(spacer);
					sb.Append(s);
					spacer = " ";
				}
			}
			return sb.ToString();
		} // fine ConcatString

		/// <summary>
		/// Concatenates without a separator and returns "" when either part is null or empty, so a
		/// code without a type is never written half-formed.
		/// </summary>
		public static string GetSubjectTypeAndCode(string pSubjectType, string pCode) {
			if (string.IsNullOrEmpty(pCode)) { return ""; }
			if (string.IsNullOrEmpty(pSubjectType)) { return ""; }
			return pSubjectType + pCode;
		}

		/// <summary>
		/// The type is always exactly one character. Example: input "1" gives type "1" and code "".
		/// Null or empty input sets both outputs to null.
		/// </summary>
		public static void SplitSubjectTypeAndCode(string pSubjectAndCodeType, out string pSubjectType, out string pCode) {
			if (string.IsNullOrEmpty(pSubjectAndCodeType)) {
				pSubjectType = null;
				pCode = null;
				return;
			}
			pSubjectType = pSubjectAndCodeType.Substring(0, 1);
			pCode = pSubjectAndCodeType.Substring(1);
		} // fine SplitSubjectTypeAndCode

		/// <summary>
		/// Returns only the type part of SplitSubjectTypeAndCode, so null or empty input gives
		/// null.
		/// </summary>
		public static string SplitSubjectType(string pSubjectAndCodeType) {
			string retVal = null; string subjectType; string code;
			SplitSubjectTypeAndCode(pSubjectAndCodeType, out subjectType, out code);
			retVal = subjectType;
			return retVal;
		}
		/// <summary>
		/// Returns only the code part of SplitSubjectTypeAndCode, so null or empty input gives
		/// null.
		/// </summary>
		public static string SplitCode(string pSubjectAndCodeType) {
			string retVal = null; string subjectType; string code;
			SplitSubjectTypeAndCode(pSubjectAndCodeType, out subjectType, out code);
			retVal = code;
			return retVal;
		} // fine SplitCode

		/// <summary>
		/// A null bound counts as open. Only the stored bounds are cut to their date part, and
		/// pDate is compared as given. With pDate at midnight, a start or end bound on that same
		/// day passes, so both ends are inclusive.
		/// </summary>
		public bool IsValidAt(DateTime pDate) {
			if (DataInizioValidita != null && !(((DateTime)DataInizioValidita).Date <= pDate)) {
				return false;
			}
			if (DataFineValidita != null) {
				return ((DateTime)DataFineValidita).Date >= pDate;
			}
			return true;
		}

		/// <summary>
		/// Trims both parts and treats whitespace-only as missing. Example: surname "B" and name "
		/// A " gives "B A"; with only one part set, that part alone is returned; with neither set,
		/// the result is null.
		/// </summary>
		public string SurnameName {
			get {
				string retVal = null;
				string fieldName = (!string.IsNullOrEmpty(_name)) ? _name.Trim() : _name;
				string fieldSurname = (!string.IsNullOrEmpty(_surname)) ? _surname.Trim() : _surname;

				if (!string.IsNullOrEmpty(fieldName) && !string.IsNullOrEmpty(fieldSurname)) {
					retVal = fieldSurname + " " + fieldName;
				}
				else if (!string.IsNullOrEmpty(fieldSurname)) {
					retVal = fieldSurname;
				}
				else if (!string.IsNullOrEmpty(fieldName)) {
					retVal = fieldName;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Lists the codes, validity dates and name fields through ToStringFormatter.Item, one
		/// entry per field.
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
            sb.Append(ToStringFormatter.Item("SubjectTypeAndCode", this.SubjectTypeAndCode));
            sb.Append(ToStringFormatter.Item("FiscalCode", this.FiscalCode));
            sb.Append(ToStringFormatter.Item("Vat", this.Vat));
            sb.Append(ToStringFormatter.Item("DataInizioValidita", (object)this.DataInizioValidita));
            sb.Append(ToStringFormatter.Item("DataFineValidita", (object)this.DataFineValidita));
            sb.Append(ToStringFormatter.Item("Name", this.Name));
            sb.Append(ToStringFormatter.Item("Surname", this.Surname));
            sb.Append(ToStringFormatter.Item("Denominazione", this.Denominazione));
			return sb.ToString();
		} // fine ToString

	} // fine classe
}
