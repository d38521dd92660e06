using System;
using System.Collections;

using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Base abstract class for the "movements" and the "costs".
    /// </summary>
    [Serializable]
    public abstract class ResultItemMovBase : ResultItem
    {
        #region Const(s)

        /// <summary>
        /// A flat rate value
        /// </summary>
        public const int TARIFFA_UNITARIA = 0;

        /// <summary>
        /// A lumpsum rate value
        /// </summary>
        public const int TARIFFA_FORFAIT = 1;

        /// <summary>
        /// A percentage rate value
        /// </summary>
        public const int TARIFFA_PERCENTUALE = 2;

        /// <summary>
        /// Represent a "A" (fascicolo di tipo Attivita').
        /// </summary>
        public const string PRATICATIPO_ADEMPIMENTO = "A";

        /// <summary>
        /// Represent a "P" (fascicolo di tipo Professionale).
        /// </summary>
        public const string PRATICATIPO_PROFESSIONALE = "P";

        /// <summary>
        /// Represent a "P" (Proforma).
        /// </summary>
        public const string PARCELLATIPO_PROFORMA = "P";

        /// <summary>
        /// Represent a "R" (Reale).
        /// </summary>
        public const string PARCELLATIPO_REALE = "R";

        /// <summary>
        ///  The key to identify the movement unique identifier.
        /// </summary>
        public const string KEY_ID = "id";

        /// <summary>
        /// The key to identify the amount of the movement and the total selected amount of the movement.
        /// </summary>
        public const string KEY_IMPORTO = "importo";

        /// <summary>
        /// The key to identify the movement date.
        /// </summary>
        public const string KEY_DATE = "date";

        /// <summary>
        /// The key to identify the movement description.
        /// </summary>
        public const string KEY_DESCRIPTION = "description";

        /// <summary>
        /// The key to identify the movement state.
        /// </summary>
        public const string KEY_STATORIGO = "statorigo";

        /// <summary>
        /// The key to identify the movement's operator.
        /// </summary>
        public const string KEY_OPERATORE = "operatore";
        
        /// <summary>
        /// The key to identify the movement's operator description.
        /// </summary>
        public const string KEY_OPERATOREDESC = "operatoredesc";

        /// <summary>
        /// The key to identify the movement service type.
        /// </summary>
        public const string KEY_CODICEPRESTAZIONE = "codiceprest";

        /// <summary>
        /// The key to identify the movement group service type.
        /// </summary>
        public const string KEY_GRUPPOPRESTAZIONE = "gruppoprest";

        /// <summary>
        /// The key to identify the movement group service type with code type.
        /// </summary>
        public const string KEY_SERVICECODETYPEGROUPS = "sctypegroup";

        /// <summary>
        /// The key to identify the movement fare type.
        /// </summary>
        public const string KEY_TIPOTARIFFA = "tipotariffa";

        /// <summary>
        /// The key to identify the movement quantity.
        /// </summary>
        public const string KEY_QUANTITA = "quantita";

        /// <summary>
        /// The key to identify the matter type.
        /// </summary>
        public const string KEY_PRATICATIPO = "praticatipo";

        /// <summary>
        /// The key to identify the total amount of the movement.
        /// </summary>
        public const string KEY_TOTAL = "total";

        /// <summary>
        /// The key to identify the study unique identifier.
        /// </summary>
        public const string KEY_IDSTUDIO = "idstudio";

        /// <summary>
        /// The key to identify the billing customer.
        /// </summary>
        public const string KEY_SOGGETTOFATTURANTE = "soggettofatturante";
        
        /// <summary>
        /// The key to identify the description of the billing customer.
        /// </summary>
        public const string KEY_SOGGETTOFATTURANTEDESC = "soggettofatturantedesc";

        /// <summary>
        /// The key to identify the tcr unique identifier.
        /// </summary>
        public const string KEY_TCR = "tcr";

        /// <summary>
        /// The key to identify the description of the tcr.
        /// </summary>
        public const string KEY_TCRDESC = "tcrdesc";

        /// <summary>
        /// The key to identify the bill type.
        /// </summary>
        public const string KEY_PARCELLATIPO = "tipoparcella";
        
        /// <summary>
        /// The key to identify the bill unique identifier.
        /// </summary>
        public const string KEY_PARCELLANR = "nrparcella";
        
        /// <summary>
        /// The key to identify the bill date.
        /// </summary>
        public const string KEY_PARCELLADATA = "dataparcella";
        
        /// <summary>
        /// The key to identify the bill quantity.
        /// </summary>
        public const string KEY_PARCELLAQUANTITA = "parcellaquantita";
        
        /// <summary>
        /// The key to identify the bill amount.
        /// </summary>
        public const string KEY_PARCELLAIMPORTO = "parcellaimporto";
        
        /// <summary>
        /// The key to identify the bill total amount.
        /// </summary>
        public const string KEY_PARCELLATOTALE = "parcellatotale";
        
        /// <summary>
        /// The key to identify the movement action.
        /// </summary>
        public const string KEY_ACTION = "action";

        /// <summary>
        /// The key to identify the movement's customer type and external identifier
        /// </summary>
        public const string KEY_CUSTOMERCODE = "customercode";

        /// <summary>
        /// Y=Yes.
        /// </summary>
        public const string SELECTED_YES = "Y";

        /// <summary>
        /// N=No.
        /// </summary>
        public const string SELECTED_NO = "N";

        /// <summary>
        /// The key to identify if movement is selected or not.
        /// </summary>
        public const string KEY_SELECTED = "selected";

        /// <summary>
        /// The key to identify if movement is descriptive or not.
        /// </summary>
        public const string KEY_DESCRITTIVO = "descrittivo";

        /// <summary>
        /// The key to identify the relative row id in order to manage the synchronization between the draft and the contract.
        /// </summary>
        public const string KEY_IDRIGOBOZZARIF = "rigoforfaitcontrattorif";

        /// <summary>
        /// The key to identify the links between spent row.
        /// </summary>
        public const string KEY_LINKID = "linkid";

        /// <summary>
        /// The key to identify the external id.
        /// </summary>
        public const string KEY_EXTERNALID = "externalid";

        /// <summary>
        /// The key to identify the draft id referenced by a cost
        /// </summary>
        public const string KEY_BOZZA_ID = "bozzaid";

        /// <summary>
        /// The key to identify the date referenced by a cost
        /// </summary>
        public const string KEY_BOZZA_DATA = "bozzadata";

        /// <summary>
        /// The key to identify the number of row draft of a cost
        /// </summary>
        public const string KEY_BOZZA_NR = "bozzanr";

        /// <summary>
        /// The key to identify, if a cost has to included in a draft
        /// </summary>
        public const string KEY_EXCLUDED = "excluded";

        /// <summary>
        /// The key to identify, the list IndexWithServiceCodeType
        /// </summary>
        public const string KEY_PRESTINDEXVALUES = "prestIndexValues";

        public const string KEY_EXCLUDEDTOBILLING = "excludedtobilling";

        public const string KEY_ERRORS = "errors";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the type of the movement
        /// </summary>
        public abstract string TipoMovimento { get; set; }

        /// <summary>
        /// Gets or sets the errors occured.
        /// </summary>
        public ErrorClassList Errors
        {
            get
            {
                // Reads the key without a check, so this relies on the constructor having stored
                // an error list.
                return (ErrorClassList)base.Id[KEY_ERRORS];
            }
            set
            {
                // Every bag setter removes and then adds, because adding an existing key would
                // fail; removing a missing key does nothing.
                base.Id.Remove(KEY_ERRORS);
                base.Id.Add(KEY_ERRORS, value);
            }
        }

        #endregion
        #region Constructor(s)

        /// <summary>
        /// Default constructor
        /// </summary>
        public ResultItemMovBase()
        {
            // The constructor seeds every key that a getter below casts straight to a value type.
            // Without these entries, reading a property such as Descrittivo or ParcellaQuantita
            // would fail.
            this.ParcellaData = _Date.Get(0);
            this.Descrittivo = false;
            this.TipoTariffa = Prestazione.TipoTariffaEnum.undef;
            this.ParcellaQuantita = 0;
            this.ParcellaTotale = 0;
            this.ParcellaImporto = 0;
            this.BozzaId = null;
            this.BozzaData = null;
            this.BozzaNr = null;
            this.PrestIndexValues = new PrestIndexValues();
            this.ExcludedToBilling = false;
            // Errors is set last, so a derived constructor always starts with an empty, non-null
            // error list.
            this.Errors = new ErrorClassList();
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets the unique identifier of a movement or a cost
        /// </summary>
        public int? Id
        {
            // Not seeded by the constructor; reading it before it is set depends on how the base
            // bag handles a missing key.
            get { return ((int?)base.Id[KEY_ID]); }
            set { base.Id.Remove(KEY_ID); base.Id.Add(KEY_ID, value); }
        }

        /// <summary>
        /// Gets or sets the amount of the cost
        /// </summary>
        public decimal Importo
        {
            // Cast straight to decimal, so it fails if the value was never set. Importo and
            // Quantita are both read by TotalAmount and RoundDecimal.
            get { return ((decimal)base.Id[KEY_IMPORTO]); }
            set { base.Id.Remove(KEY_IMPORTO); base.Id.Add(KEY_IMPORTO, value); }
        }

        /// <summary>
        /// Gets or sets the date of a movement or a cost
        /// </summary>
        public DateTime Date
        {
            // Stored as ticks (a long) rather than as a DateTime, so whatever reads the bag
            // directly must convert back.
            get { return (new DateTime((long)base.Id[KEY_DATE])); }
            set { base.Id.Remove(KEY_DATE); base.Id.Add(KEY_DATE, value.Ticks); }
        }

        /// <summary>
        /// Gets or sets the description of a movement or a cost
        /// </summary>
        public string Description
        {
            get { return ((string)base.Id[KEY_DESCRIPTION]); }
            set { base.Id.Remove(KEY_DESCRIPTION); base.Id.Add(KEY_DESCRIPTION, value); }
        }

        /// <summary>
        /// Gets or sets the state of a movement or a cost
        /// </summary>
        public StatoRigoBozzaEnum StatoRigo
        {
            // StatoRigo is kept in IdList, not in base.Id like the identity fields above; keys are
            // split between the two bags and must be read from the same one they were written to.
            get { return ((StatoRigoBozzaEnum)this.IdList[KEY_STATORIGO]); }
            set { this.IdList.Remove(KEY_STATORIGO); this.IdList.Add(KEY_STATORIGO, value); }
        }

        /// <summary>
        /// Gets or sets the movement's or cost's operator unique identifier
        /// </summary>
        public string Operatore
        {
            get { return ((string)base.Id[KEY_OPERATORE]); }
            set { base.Id.Remove(KEY_OPERATORE); base.Id.Add(KEY_OPERATORE, value); }
        }

        /// <summary>
        /// Gets or sets the movement's or cost's operator description
        /// </summary>
        public string OperatoreDesc
        {
            get { return ((string)base.Id[KEY_OPERATOREDESC]); }
            set { base.Id.Remove(KEY_OPERATOREDESC); base.Id.Add(KEY_OPERATOREDESC, value); }
        }

        /// <summary>
        /// Gets or sets the movement or cost quantity unique identifier
        /// </summary>
        public decimal Quantita
        {
            // The cast expects a decimal; ResultItemMS seeds this key with a QuantityObject, so it
            // must be set to a decimal before it is read.
            get { return ((decimal)this.IdList[KEY_QUANTITA]); }
            set { this.IdList.Remove(KEY_QUANTITA); this.IdList.Add(KEY_QUANTITA, value); }
        }

        /// <summary>
        /// Gets or sets the total amount of the cost
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                // An explicit total wins even if quantity or amount change later. With no total
                // stored the value is computed, e.g. quantity 2.5 at amount 40 gives 100. A stored
                // null also falls back to the computed value.
                if (this.IdList.ContainsKey(KEY_TOTAL) && (this.IdList[KEY_TOTAL] != null))
                {
                    return ((decimal)(this.IdList[KEY_TOTAL]));
                }
                else
                {
                    return (this.Quantita * this.Importo);
                }
            }
            set { this.IdList.Remove(KEY_TOTAL); this.IdList.Add(KEY_TOTAL, value); }
        }

        /// <summary>
        /// Gets or sets movement or cost service type unique identifier
        /// </summary>
        public string CodicePrestazione
        {
            get { return ((string)this.IdList[KEY_CODICEPRESTAZIONE]); }
            set { this.IdList.Remove(KEY_CODICEPRESTAZIONE); this.IdList.Add(KEY_CODICEPRESTAZIONE, value); }
        }

        /// <summary>
        /// Gets or sets movement or cost service type group
        /// </summary>
        public ArrayList GruppoPrestazioni
        {
            get { return ((ArrayList)this.IdList[KEY_GRUPPOPRESTAZIONE]); }
            set { this.IdList.Remove(KEY_GRUPPOPRESTAZIONE); this.IdList.Add(KEY_GRUPPOPRESTAZIONE, value); }
        }

        /// <summary>
        /// Gets or sets movement or cost service type group with code type
        /// </summary>
        public ArrayList ServiceCodeTypeGroup
        {
            get { return ((ArrayList)this.IdList[KEY_SERVICECODETYPEGROUPS]); }
            set { this.IdList.Remove(KEY_SERVICECODETYPEGROUPS); this.IdList.Add(KEY_SERVICECODETYPEGROUPS, value); }
        }

        /// <summary>
        /// Gets or sets movement cost calculation type
        /// </summary>
        public virtual Movimento.TipoCalcoloEnum TipoCalcolo
        {
            // The base always reports undef; derived types override to give a real calculation
            // type.
            get
            {
                return Movimento.TipoCalcoloEnum.undef;
            }
        }

        /// <summary>
        /// Gets or sets the movement or costo's fare type
        /// </summary>
        public Prestazione.TipoTariffaEnum TipoTariffa
        {
            get { return ((Prestazione.TipoTariffaEnum)this.IdList[KEY_TIPOTARIFFA]); }
            set { this.IdList.Remove(KEY_TIPOTARIFFA); this.IdList.Add(KEY_TIPOTARIFFA, value); }
        }

        /// <summary>
        /// Gets or sets movement or costo's study unique identifier
        /// </summary>
        public string IdStudio
        {
            get { return ((string)base.Id[KEY_IDSTUDIO]); }
            set { base.Id.Remove(KEY_IDSTUDIO); base.Id.Add(KEY_IDSTUDIO, value); }
        }

        /// <summary>
        /// Gets or sets billing customer
        /// </summary>
        public string SoggettoFatturante
        {
            get { return ((string)base.Id[KEY_SOGGETTOFATTURANTE]); }
            set { base.Id.Remove(KEY_SOGGETTOFATTURANTE); base.Id.Add(KEY_SOGGETTOFATTURANTE, value); }
        }

        /// <summary>
        /// Gets or sets billing Customer description
        /// </summary>
        public string SoggettoFatturanteDesc
        {
            get { return ((string)base.Id[KEY_SOGGETTOFATTURANTEDESC]); }
            set { base.Id.Remove(KEY_SOGGETTOFATTURANTEDESC); base.Id.Add(KEY_SOGGETTOFATTURANTEDESC, value); }
        }

        /// <summary>
        /// Gets or sets movement or cost TCR unique identifier
        /// </summary>
        public string Tcr
        {
            get { return ((string)base.Id[KEY_TCR]); }
            set { base.Id.Remove(KEY_TCR); base.Id.Add(KEY_TCR, value); }
        }

        /// <summary>
        /// Gets or sets movement or cost TCR description
        /// </summary>
        public string TcrDesc
        {
            get { return ((string)base.Id[KEY_TCRDESC]); }
            set { base.Id.Remove(KEY_TCRDESC); base.Id.Add(KEY_TCRDESC, value); }
        }

        /// <summary>
        /// Gets or sets the movement or cost action.
        /// </summary>
        public string Action
        {
            get { return ((string)this.IdList[KEY_ACTION]); }
            set { this.IdList.Remove(KEY_ACTION); this.IdList.Add(KEY_ACTION, value); }
        }

        /// <summary>
        /// Gets or sets the bill type of a movement or a cost
        /// </summary>
        public string ParcellaTipo
        {
            get { return ((string)this.IdList[KEY_PARCELLATIPO]); }
            set { this.IdList.Remove(KEY_PARCELLATIPO); this.IdList.Add(KEY_PARCELLATIPO, value); }
        }

        /// <summary>
        /// Gets or sets the type of matter unique identifier
        /// </summary>
        public string PraticaTipo
        {
            get { return ((string)this.IdList[KEY_PRATICATIPO]); }
            set { this.IdList.Remove(KEY_PRATICATIPO); this.IdList.Add(KEY_PRATICATIPO, value); }
        }

        /// <summary>
        /// Gets or sets the type and the external id of the customer
        /// </summary>
        public string CustomerSubjectTypeAndCode
        {
            get { return ((string)this.IdList[KEY_CUSTOMERCODE]); }
            set { this.IdList.Remove(KEY_CUSTOMERCODE); this.IdList.Add(KEY_CUSTOMERCODE, value); }
        }

        /// <summary>
        /// Gets or sets the bill unique identifier of a movement or a cost
        /// </summary>
        public string ParcellaNr
        {
            get { return ((string)this.IdList[KEY_PARCELLANR]); }
            set { this.IdList.Remove(KEY_PARCELLANR); this.IdList.Add(KEY_PARCELLANR, value); }
        }

        /// <summary>
        /// Gets or sets the bill date of a movement or a cost
        /// </summary>
        public DateTime? ParcellaData
        {
            get 
            {
                // The stored value is a long produced by _Date.Set, so the constructor's
                // _Date.Get(0) seed keeps this getter from failing.
                return _Date.Get((long)this.IdList[KEY_PARCELLADATA]);
            }
            set 
            {
                this.IdList.Remove(KEY_PARCELLADATA); 
                this.IdList.Add(KEY_PARCELLADATA, _Date.Set(value));
            }
        }

        /// <summary>
        /// Gets or sets the bill quantity of a movement or a cost
        /// </summary>
        public decimal ParcellaQuantita
        {
            get { return ((decimal)this.IdList[KEY_PARCELLAQUANTITA]); }
            set { this.IdList.Remove(KEY_PARCELLAQUANTITA); this.IdList.Add(KEY_PARCELLAQUANTITA, value); }
        }

        /// <summary>
        /// Gets or sets the bill amount of a movement or a cost
        /// </summary>
        public decimal ParcellaImporto
        {
            get { return ((decimal)this.IdList[KEY_PARCELLAIMPORTO]); }
            set { this.IdList.Remove(KEY_PARCELLAIMPORTO); this.IdList.Add(KEY_PARCELLAIMPORTO, value); }
        }

        /// <summary>
        /// Gets or sets the bill total amount of a movement or a cost
        /// </summary>
        public decimal ParcellaTotale
        {
            get { return ((decimal)this.IdList[KEY_PARCELLATOTALE]); }
            set { this.IdList.Remove(KEY_PARCELLATOTALE); this.IdList.Add(KEY_PARCELLATOTALE, value); }
        }

        /// <summary>
        /// Gets or sets if movement or a cost is selected or not
        /// </summary>
        public string Selected
        {
            get { return ((string)this.IdList[KEY_SELECTED]); }
            set { this.IdList.Remove(KEY_SELECTED); this.IdList.Add(KEY_SELECTED, value); }
        }

        /// <summary>
        /// Gets or sets if movement or a cost is in without rate or costs description mode
        /// </summary>
        public bool Descrittivo
        {
            get { return ((bool)this.IdList[KEY_DESCRITTIVO]); }
            set { this.IdList.Remove(KEY_DESCRITTIVO); this.IdList.Add(KEY_DESCRITTIVO, value); }
        }

        /// <summary>
        /// Gets or sets the row referenced by a draft
        /// </summary>
        public int? IdRigoBozzaRif
        {
            get { return (int?)IdList[KEY_IDRIGOBOZZARIF]; }
            set { IdList.Remove(KEY_IDRIGOBOZZARIF); IdList.Add(KEY_IDRIGOBOZZARIF, value); }
        }

        /// <summary>
        /// Gets or sets the row referenced by a contracts - draft, only during insert processing
        /// </summary>
        public int? KeyLinkId4Insert
        {
            // Stored wrapped in NullableInt, so a null value still leaves a non-null bag entry.
            // This key has no seed in the constructor, so it must be set before it is read.
            get { return ((NullableInt)IdList[KEY_LINKID]).Get(); }
            set { IdList.Remove(KEY_LINKID); IdList.Add(KEY_LINKID, new NullableInt(value)); }
        }

        /// <summary>
        /// Gets or sets the external id.
        /// </summary>
        public string ExternalId
        {
            get { return ((string)IdList[KEY_EXTERNALID]); }
            set { IdList.Remove(KEY_EXTERNALID); IdList.Add(KEY_EXTERNALID, value); }
        }

        /// <summary>
        /// Gets or sets the bozza id referenced by a cost
        /// </summary>
        public int? BozzaId
        { 
            get { return ((int?)IdList[KEY_BOZZA_ID]); }
            set { IdList.Remove(KEY_BOZZA_ID); IdList.Add(KEY_BOZZA_ID, value); }
        }

        /// <summary>
        /// Gets or sets the bozza date referenced by a cost
        /// </summary>
        public DateTime? BozzaData
        { 
            // Wrapped in NullableDatetime; the constructor stores a wrapper holding null, so
            // reading it right after construction gives null.
            get { return ((NullableDatetime)IdList[KEY_BOZZA_DATA]).Get(); }
            set { IdList.Remove(KEY_BOZZA_DATA); IdList.Add(KEY_BOZZA_DATA, new NullableDatetime(value)); }
        }

        /// <summary>
        /// Gets or sets the bozza nr row referenced by a cost
        /// </summary>
        public int? BozzaNr
        { 
            // Same wrapper approach as KeyLinkId4Insert. The constructor seeds it with null, so
            // the getter has a wrapper to unwrap.
            get { return ((NullableInt)IdList[KEY_BOZZA_NR]).Get(); }
            set { IdList.Remove(KEY_BOZZA_NR); IdList.Add(KEY_BOZZA_NR, new NullableInt(value)); }
        }

        /// <summary>
        /// Gets or Sets the excluded property, it indicate if a cost is excludeded or not.
        /// </summary>
        public bool Excluded
        {
            // Not seeded by the constructor, so reading it before it is set fails on the bool
            // cast.
            get { return ((bool)IdList[KEY_EXCLUDED]); }
            set { IdList.Remove(KEY_EXCLUDED); IdList.Add(KEY_EXCLUDED, value); }
        }

        /// <summary>
        /// Gets or sets the list of PrestIndexValues
        /// </summary>
        public PrestIndexValues PrestIndexValues
        {
            get { return ((PrestIndexValues)IdList[KEY_PRESTINDEXVALUES]); }
            set { IdList.Remove(KEY_PRESTINDEXVALUES); IdList.Add(KEY_PRESTINDEXVALUES, value); }
        }

        /// <summary>
        /// Gets or sets the excluded to included into the document
        /// </summary>
        public bool ExcludedToBilling
        {
            get { return ((bool)IdList[KEY_EXCLUDEDTOBILLING]); }
            set { IdList.Remove(KEY_EXCLUDEDTOBILLING); IdList.Add(KEY_EXCLUDEDTOBILLING, value); }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Calculate the round 
        /// </summary>
        public virtual void RoundDecimal()
        {
            // Both fields are rounded in place. Rounding before totals are computed keeps
            // TotalAmount consistent with the stored precision.
            this.Importo = ResultItemMovBase.ImportoRound(this.Importo);
            this.Quantita = ResultItemMovBase.QuantitaRound(this.Quantita);
        }

        /// <summary>
        /// Round the value using the precision set for the amounts
        /// </summary>
        /// <param name="pValue">The rounded amount</param>
        /// <returns>An amount rounded</returns>
        public static decimal ImportoRound(decimal pValue)
        {
            // decimal.Round with no mode uses banker's rounding, e.g. 2.345 at two places gives
            // 2.34, not 2.35.
            return decimal.Round(pValue, NumericPrecision.AMOUNT);
        }

        /// <summary>
        /// Round the value using the precision set for the quantity
        /// </summary>
        /// <param name="pValue">The rounded quantity</param>
        /// <returns>A quantity value</returns>
        public static decimal QuantitaRound(decimal pValue)
        {
            // Same midpoint-to-even rule, applied at the quantity precision.
            return decimal.Round(pValue, NumericPrecision.QUANTITY);
        }

        /// <summary>
        /// Select the movements to include in the draft
        /// </summary>
        /// <param name="pResultItemMovBase">The ResultItemMovBase to check</param>
        /// <param name="pSelect">The draft selection</param>
        /// <returns>True if the update is completed</returns>
        public static bool Select(ResultItemMovBase pResultItemMovBase, BozzaSelection pSelect)
        {
            // Starts as selected, so a null selection includes every movement.
            bool blnSelect = true;

            if (pSelect != null)
            {
                if (blnSelect == true)
                {
                    blnSelect = true;
                    // Upper date bound, inclusive. Only the date part is compared, so any time on
                    // the end day still passes.
                    if (pSelect.MovQuery.MovimentoA != null)
                    {
                        blnSelect = pResultItemMovBase.Date.Date <= pSelect.MovQuery.MovimentoA.Value.Date;
                    }
                    blnSelect = blnSelect == false ? false : blnSelect;
                }

                if (blnSelect == true)
                {
                    blnSelect = true;

                    // Lower date bound, inclusive, again compared on the date part only.
                    if (pSelect.MovQuery.MovimentoDa != null)
                    {
                        blnSelect = pResultItemMovBase.Date.Date >= pSelect.MovQuery.MovimentoDa.Value.Date;
                    }
                    blnSelect = blnSelect == false ? false : blnSelect;
                }

                bool blnOperatore = true;
                if (blnSelect == true)
                {

                    // The operator filter applies only when both the selection list and the
                    // movement's operator are non-empty; a movement with no operator always passes
                    // this step.
                    if (pSelect.MovQuery.Operatori != null && pSelect.MovQuery.Operatori.Count > 0 && pResultItemMovBase.Operatore != null && pResultItemMovBase.Operatore != string.Empty)
                    {
                        blnOperatore = false;
                        foreach (string operatore in pSelect.MovQuery.Operatori)
                        {
                            if (pResultItemMovBase.Operatore == operatore)
                            {
                                blnOperatore = true;
                                break;
                            }
                        }
                    }

                    blnSelect = blnSelect == false ? false : blnOperatore;
                }

                if (blnSelect == true)
                {

                    blnSelect = true;
                    // The service-code filter applies only when the list is enabled and the
                    // movement has a code. The trimmed code is looked up as of the movement date,
                    // so a code valid on another date does not match.
                    if (pSelect.MovQueryDM.UsaListaPrestazioni == true && pResultItemMovBase.CodicePrestazione != null && pResultItemMovBase.CodicePrestazione != string.Empty)
                    {
                        blnSelect = false;
                        ServiceCodeKeyGroup pListaPrestazioni = pSelect.MovQueryDM.GetListaPrestazioni();
                        if (pListaPrestazioni.Find(pResultItemMovBase.CodicePrestazione.Trim(), pResultItemMovBase.Date) != null)
                        {
                            blnSelect = true;
                        }
                    }
                    blnSelect = blnSelect == false ? false : blnSelect;
                }
                if (blnSelect == true)
                {
                    bool blnTipoPratica = true;
                    // A movement with a null matter type passes whatever matter type is selected;
                    // otherwise the selection must match its "A" or "P" code.
                    if (pSelect.TipoPratica != StrutturaQry.TipoPraticaEnum.tutte && pResultItemMovBase.PraticaTipo != null)
                    {
                        blnTipoPratica = (pSelect.TipoPratica == StrutturaQry.TipoPraticaEnum.adempimento && pResultItemMovBase.PraticaTipo == ResultItemMovBase.PRATICATIPO_ADEMPIMENTO) ||
                                         (pSelect.TipoPratica == StrutturaQry.TipoPraticaEnum.professionali && pResultItemMovBase.PraticaTipo == ResultItemMovBase.PRATICATIPO_PROFESSIONALE);
                    }
                    blnSelect = blnSelect == false ? false : blnTipoPratica;
                }
            }
            // The filters run in order and each runs only while the result is still true, so the
            // first failing filter decides the outcome.
            return (blnSelect);
        }

        #endregion
    }
}
