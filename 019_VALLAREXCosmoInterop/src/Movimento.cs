/*
 * Holds one serializable movement record and adds its own fields to the invoicing fields inherited
 * from MovimentoParcellato. Those fields cover links to a practice, activity, task or template,
 * timing, costs and revenue, cash account, the exclusion fields and state flags. Most members are
 * plain accessors, and the optional ids are kept in nullable holder objects. Start time is stored
 * as ticks and duration as whole seconds, and DataOraFine, Durata, PracticeYrNr, EntityReference
 * and TipoMovimento are derived from them on each read. Clone copies the whole object graph
 * through binary serialization, and ColumnsList adds this class's report columns to the base list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VALLAREX.DataAccess.Interop;
using VALLAREX.Cosmo.Interop;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class Movimento : MovimentoParcellato, IMovementExcludeFields, IMovementExcludeFieldsRead, IMovimentoPlaceHolder, ICloneable, IInsertIdentify
    {
        #region Constants

        /// <summary>
        /// The _expenseToBeCharged initializer and GetChargeableSafeValue both use the literal
        /// true, which matches this constant without referring to it, so changing it here changes
        /// neither.
        /// </summary>
        public const bool EXPENSECHARGEABLEEFAULTVALUE = true;

        public const string _INFO_KEY_DATIECONOMICI = "datieco";

        #endregion

        #region  Nested enums

        public enum DetailTypeEnum { notspec, phonecall }

        /// <summary>
        /// Because unchanged is 0, a new movement's _status starts as unchanged until a caller sets
        /// another state.
        /// </summary>
        public enum StatusEnum { unchanged = 0, updated, inserted, deleted, movetopractice };

        public enum TipoCalcoloEnum { undef, tariffario, ricavooperatore }

        /// <summary>
        /// Tipo movimento - in particolare si affianca a ContoCassa quando gli si vuole attribuire 
        /// il tipo SPESA che nel conto.tipo è comune anche ai conti di ricavo
        /// </summary>
        public enum MovementTypeEnum { expense = 0, manual = 1, automathic = 2 }

        #endregion

        #region Constants

        /// <summary>
        /// These are the codes TipoMovimento returns. Its setter compares against the literals "A",
        /// "S" and "M", not these constants, so a changed value here would no longer round-trip.
        /// </summary>
        public const string TIPO_MOVIMENTO_MANUALE = "M";
        public const string TIPO_MOVIMENTO_AUTOMATICO = "A";
        public const string TIPO_MOVIMENTO_SPESA = "S";

        public const string MOVDETAILTYPEDB_PHONECALL = "P";
        public const string TIPOCALCOLODB_RICAVOOPERATORE = "O";
        public const string TIPOCALCOLODB_TARIFFARIO = "T";

        #endregion

        #region Miss.Key

        public const string ALTKEYID = "_AltKey_";

        #endregion

        #region Internal Class

        public enum EntityReferenceEnum { undefined = 0, practice, template }

        /// <summary>
        /// Since fromInternal is 0, _origin reads as fromInternal until it is set.
        /// </summary>
        public enum OriginEnum { fromInternal = 0, import = 1, tempiAdempimenti = 2 }

        #endregion

        #region Public Props

        /// <summary>
        /// Builds a value only when both PraticaAnno and PraticaNr are set; if either is null the
        /// result is null. It has no setter, so it is recomputed on each read.
        /// </summary>
        public AnnoNr PracticeYrNr
        {
            get
            {
                if ((PraticaAnno != null) && (PraticaNr != null))
                    return new AnnoNr(PraticaAnno.Value, PraticaNr.Value);
                return null;
            }
        }

        public int? PraticaAnno { get { return this._praticaAnno.Get(); } set { this._praticaAnno.Set(value); } }
        public int? PraticaNr { get { return this._praticaNr.Get(); } set { this._praticaNr.Set(value); } }

        public string PracticeServiceCode { get { return this._praticaCodicePrestazione; } set { this._praticaCodicePrestazione = value; } }
        public PrestIndexValues PrestIndexValues { get { return this._prestIndexValues; } set { this._prestIndexValues = value; } }

        /// <summary>
        /// Id is a plain int, so -1 is how an unsaved or undefined movement is marked here.
        /// </summary>
        private int _id = -1;
        /// <summary>
        /// This value is -1 when not defined
        /// </summary>

        private NullablePositiveInt _idPratica = new NullablePositiveInt(-1); // Cannot have 0 as a value
        private NullablePositiveInt _idAttivita = new NullablePositiveInt(-1); // Cannot have 0 as a value
        private NullablePositiveInt _idLavoro = new NullablePositiveInt(-1); // Cannot have 0 as a value
        /// <summary>
        /// Manual is also the value the TipoMovimento setter falls back to for unknown codes.
        /// </summary>
        private MovementTypeEnum _movementType = MovementTypeEnum.manual;
        private NullableInt _idAgenda = new NullableInt();
        private VALLAREX.Cosmo.Interop.Prestazione.TipoTariffaEnum _tipoTariffa = Prestazione.TipoTariffaEnum.undef;
        private NullableInt _praticaAnno = new NullableInt();
        private NullableInt _praticaNr = new NullableInt();
        private PrestIndexValues _prestIndexValues = new PrestIndexValues();

        private string _operatoreIdStudio;
        private string _operatoreUsername;
        private string _tcrUsername;
        private string _tcrUsernameDesc;
        private string _tcrIdSoggettoFatturante;
        private string _tcrIdSoggettoFatturanteDesc;
        private Movimento.StatusEnum _status;
        private bool _statoLavoroChanged;
        private bool _closed;
        private decimal _costo;
        private decimal _costounitario;
        private decimal _ricavo;
        private decimal _ricavounitario;
        private string _tipoprestazione;
        private string _codicePrestazione;
        private decimal _quantita;
        private decimal _importo;
        private bool _inCassaBanca;
        private string _codiceCassa;
        private string _contoCassa;
        private string _praticatipo;
        private TipoCalcoloEnum _tipoCalcolo;
        private DetailTypeEnum _detailType;
        private bool _travasato;
        private bool _placeholder;
        private decimal _totalAmount;
        private string _praticaCodicePrestazione;
        private bool _expenseToBeCharged = true;

        protected ErrorClassList _errors = new ErrorClassList();

        /// <summary>
        /// Exposed only through the read-only _info property, so callers fill the same table. Clone
        /// serializes its keys and values with the rest of the object, so anything stored in it
        /// must be serializable.
        /// </summary>
        private Hashtable __info = new Hashtable();
        /// <summary>
        /// Start time as DateTime ticks. The default 0 reads back through DataOraInizio as
        /// DateTime.MinValue.
        /// </summary>
        private long _dataorainizio;
        /// <summary>
        /// Duration in whole seconds; Durata, DataOraFine and SetDurata all derive from it.
        /// </summary>
        private long _durataInSec;
        protected string _clienteId;
        private NullableInt _templateId = new NullableInt();
        private NullableInt _templateactivityId = new NullableInt();
        private NullableInt _templateTaskId = new NullableInt();
        /// <remarks>Command can have a undefined bag reference.</remarks>
        private BaseIdStructure _copyFromMovementSourceId;
        /// <summary>Movement origin</summary>
        private Movimento.OriginEnum _origin;
        private NullableInt _fiscalYear = new NullableInt();
        private bool _fiscalYearFromPractice;
        private bool _excludeChanged;
        private bool _excluded;
        private string _username;
        private NullableDatetime _dateExcl = new NullableDatetime();
        private MovementExcludeFields.ExcludeFromEnum _excludefrom;
        private NullableInt _draftId = new NullableInt();
        private NullableInt _excludePracticeId = new NullableInt();
        private NullableInt _excludeContractId = new NullableInt();
        private NullableInt _excludeContractRowId = new NullableInt();
        private string _altKey;

        #endregion Public Props

        #region Public Methods

        public Movimento()
        {
            // Sets the same undef value the _tipoTariffa initializer already gives.
            this.TipoTariffa = VALLAREX.Cosmo.Interop.Prestazione.TipoTariffaEnum.undef;
        }


        #region Obsolete (used made child)

        /// <summary>
        /// This value is -1 when not defined
        /// </summary>
        [Obsolete("Use TaskId")]
        public int LavoroId
        {
            // These int accessors write to the same holders as TaskId, PracticeId and ActivityId,
            // so either form changes the same value.
            get { return _idLavoro.GetInt(); }
            set { this._idLavoro.SetInt(value); }
        }
        [Obsolete("Use PracticeId")]
        public int PraticaId
        {
            get { return _idPratica.GetInt(); }
            set { this._idPratica.SetInt(value); }
        }
        [Obsolete("Use ActivityId")]
        public int AttivitaId
        {
            get { return _idAttivita.GetInt(); }
            set { this._idAttivita.SetInt(value); }
        }
        #endregion

        #region Nullable


        public int Id { get { return this._id; } set { this._id = value; } }


        public int? TaskId { get { return this._idLavoro.Get(); } set { this._idLavoro.Set(value); } }
        public int? PracticeId { get { return this._idPratica.Get(); } set { this._idPratica.Set(value); } }
        public int? ActivityId { get { return this._idAttivita.Get(); } set { this._idAttivita.Set(value); } }


        public string PraticaTipo { get { return this._praticatipo; } set { this._praticatipo = value; } }

        public string OperatoreIdStudio { get { return _operatoreIdStudio; } set { _operatoreIdStudio = value; } }
        public string OperatoreUsername { get { return _operatoreUsername; } set { _operatoreUsername = value; } }

        public string TipoMovimento
        {
            get
            {
                string ret = null;
                // Maps the enum to its one-letter code. The switch covers all three members, so
                // null is returned only for a value outside the enum.
                switch (this._movementType)
                {
                    case Movimento.MovementTypeEnum.automathic: ret = TIPO_MOVIMENTO_AUTOMATICO; break;
                    case Movimento.MovementTypeEnum.expense: ret = TIPO_MOVIMENTO_SPESA; break;
                    case Movimento.MovementTypeEnum.manual: ret = TIPO_MOVIMENTO_MANUALE; break;
                }
                return ret;
            }
            set
            {
                // Any code other than "A", "S" or "M", including null or lowercase letters,
                // becomes manual, so an unknown code is read back as "M".
                switch (value)
                {
                    case "A": this._movementType = Movimento.MovementTypeEnum.automathic; break;
                    case "S": this._movementType = Movimento.MovementTypeEnum.expense; break;
                    case "M": this._movementType = Movimento.MovementTypeEnum.manual; break;
                    default: this._movementType = Movimento.MovementTypeEnum.manual; break;
                }
            }
        }
        public MovementTypeEnum MovementType
        {
            get { return this._movementType; }
            set { this._movementType = value; }
        }
        public DateTime DataOraInizio
        {
            // Only the ticks are stored, so the DateTimeKind of the assigned value is not kept and
            // the getter returns a value with unspecified kind.
            get { return new DateTime(_dataorainizio); }
            set { this._dataorainizio = value.Ticks; }
        }
        public int Durata
        {
            get
            {
                // Rounds seconds to the nearest minute, with 30 seconds rounding up. For 150 s,
                // valore is 2 and reminder is 30, giving 3; for 149 s, reminder is 29, giving 2.
                int valore = (int)(this._durataInSec / 60);
                int reminder = (int)(this._durataInSec % 60);

                if (reminder < 30)
                    return valore;
                else
                    return valore + 1;
            }
            // Whole minutes times 60, so any seconds set through DurataInSec are replaced.
            set { this._durataInSec = value * 60L; }
        }

        public long DurataInSec
        {
            get { return _durataInSec; }
            set { this._durataInSec = value; }
        }
        public string TcrUsername { get { return _tcrUsername; } set { _tcrUsername = value; } }
        public string TcrUsernameDesc { get { return this._tcrUsernameDesc; } set { this._tcrUsernameDesc = value; } }

        public string InvoiceIssuerId { get { return _tcrIdSoggettoFatturante; } set { _tcrIdSoggettoFatturante = value; } }
        public string InvoiceIssuerDesc { get { return this._tcrIdSoggettoFatturanteDesc; } set { this._tcrIdSoggettoFatturanteDesc = value; } }
        public Movimento.StatusEnum Status { get { return this._status; } set { this._status = value; } }

        public int? AgendaId { get { return this._idAgenda.Get(); } set { this._idAgenda.Set(value); } }
        public bool StatoLavoroChanged { get { return this._statoLavoroChanged; } set { this._statoLavoroChanged = value; } }
        public bool Closed { get { return this._closed; } set { this._closed = value; } }
        public decimal Costo { get { return _costo; } set { this._costo = value; } }
        public decimal CostoUnitario { get { return _costounitario; } set { this._costounitario = value; } }
        public decimal RicavoUnitario { get { return _ricavounitario; } set { this._ricavounitario = value; } }
        public decimal Ricavo { get { return this._ricavo; } set { this._ricavo = value; } }
        public string TipoPrestazione1 { get { return this._tipoprestazione; } set { this._tipoprestazione = value; } }
        public string CodicePrestazione { get { return this._codicePrestazione; } set { this._codicePrestazione = value; } }
        public decimal Quantita { get { return this._quantita; } set { this._quantita = value; } }
        public decimal Importo { get { return this._importo; } set { this._importo = value; } }
        public bool InCassaBanca { get { return this._inCassaBanca; } set { this._inCassaBanca = value; } }
        public string CodiceCassa { get { return _codiceCassa; } set { this._codiceCassa = value; } }
        public string ContoCassa { get { return _contoCassa; } set { this._contoCassa = value; } }
        public TipoCalcoloEnum TipoCalcolo { get { return this._tipoCalcolo; } set { this._tipoCalcolo = value; } }

        public Prestazione.TipoTariffaEnum TipoTariffa { get { return this._tipoTariffa; } set { this._tipoTariffa = value; } }

        public DetailTypeEnum DetailType { get { return this._detailType; } set { this._detailType = value; } }
        #endregion Nullable

        public void SetDurata(DateTime pDataFine)
        {
            // DataOraInizio must be set first, because the difference is taken from the stored
            // start ticks. Integer division drops fractional seconds, so an end 150.9 s after
            // start stores 150. An end before the start gives a negative duration.
            _durataInSec = (pDataFine.Ticks - _dataorainizio) / System.TimeSpan.TicksPerSecond;
        }

        public decimal TotalAmount { get { return this._totalAmount; } set { this._totalAmount = value; } }

        public int? TemplateId { get { return this._templateId.Get(); } set { this._templateId.Set(value); } }
        public int? TemplateActivityId { get { return this._templateactivityId.Get(); } set { this._templateactivityId.Set(value); } }
        public int? TemplateTaskId { get { return this._templateTaskId.Get(); } set { this._templateTaskId.Set(value); } }

        public string ClienteId { get { return this._clienteId; } set { this._clienteId = value; } }

        public ErrorClassList Errors { get { return this._errors; } }

        public DateTime DataOraFine
        {
            get
            {
                // Adds the stored seconds to the start, so the result is exact to the second even
                // though Durata rounds to minutes.
                DateTime ret = new DateTime(_dataorainizio);
                return ret.AddSeconds(_durataInSec);
            }
        }

        public bool Travasato { get { return this._travasato; } set { this._travasato = value; } }


        public Hashtable _info { get { return __info; } }

        /// <summary>Command can have a undefined bag reference.</summary>
        public BaseIdStructure CopyFromMovementSourceId { get { return _copyFromMovementSourceId; } set { this._copyFromMovementSourceId = value; } }
        public bool ExpenseChargeable { get { return this._expenseToBeCharged; } set { this._expenseToBeCharged = value; } }

        public bool PlaceHolder { get { return _placeholder; } set { _placeholder = value; } }

        // Nullable version of FiscalYear
        public int? FiscalYear { get { return _fiscalYear.Get(); } set { _fiscalYear.Set(value); } }

        /// <summary>
        /// Origin
        /// </summary>
        public OriginEnum Origin
        {
            get { return this._origin; }
            set { this._origin = value; }
        }

        /// <summary>
        /// Se il movimento è associato ad un periodo straordinario, l'anno fiscale è (eventualmente) contenuto in questa
        /// proprietà.
        /// </summary>
        public bool FiscalYearFromPractice { get { return _fiscalYearFromPractice; } set { _fiscalYearFromPractice = value; } }

        /// <summary>
        /// Reference pratica o aggregato (mettere valore idmov aggregato)
        /// </summary>
        public EntityReferenceEnum EntityReference
        {
            get
            {
                // A practice id wins over a template id when both are set. Undefined is returned
                // only when neither holder has a value.
                EntityReferenceEnum ret = EntityReferenceEnum.undefined;
                if (_idPratica.HasValue)
                    ret = EntityReferenceEnum.practice;
                else if (this._templateId.HasValue)
                    ret = EntityReferenceEnum.template;
                return ret;
            }
        }

        // Returns a boolean value for a nullable boolean property: an undefined value counts as chargeable
        public static bool GetChargeableSafeValue(bool? pValue)
        {
            return (!pValue.HasValue) || (pValue.Value);
        }

        public bool ExcludeChanged { get { return _excludeChanged; } set { _excludeChanged = value; } }
        public bool Excluded { get { return _excluded; } set { _excluded = value; } }
        public string ExcludeUsername { get { return _username; } set { _username = value; } }

        public DateTime? ExcludeDate { get { return this._dateExcl.Get(); } set { this._dateExcl.Set(value); } }
        public MovementExcludeFields.ExcludeFromEnum ExcludeFrom { get { return _excludefrom; } set { _excludefrom = value; } }

        public int? ExcludeDraftId { get { return this._draftId.Get(); } set { this._draftId.Set(value); } }
        public int? ExcludePracticeId { get { return this._excludePracticeId.Get(); } set { this._excludePracticeId.Set(value); } }

        public int? ExcludeContractId { get { return this._excludeContractId.Get(); } set { this._excludeContractId.Set(value); } }
        public int? ExcludeContractRowId { get { return this._excludeContractRowId.Get(); } set { this._excludeContractRowId.Set(value); } }

        /// <summary>
        /// Always movement for this class, whatever the exclusion fields hold.
        /// </summary>
        public MovementExclude.ItemClassEnum ItemClass { get { return MovementExclude.ItemClassEnum.movement; } }

        /// <summary>
        /// This can help in clone support
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The formatter walks the full object graph, including the inherited fields, __info
            // and the nested holder objects, and builds a deep copy. Every object reached must be
            // marked [Serializable] or Serialize throws. MovimentoEx hides this method with its
            // own Clone, but calls through ICloneable or a Movimento reference still reach this
            // version.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, this);
            stream.Flush();
            stream.Position = 0;
            return (Movimento)formatter.Deserialize(stream);
        }

        public string AltKey { get { return _altKey; } set { _altKey = value; } }

        #region IReportable Member

        /// <summary>
        /// Elenco delle colonne del movimento, comprese quelle di MovimentoParcellato.
        /// </summary>
        /// <returns>Elenco delle colonne.</returns>
        public new List<VALLAREX.Cosmo.Interop.IReportableColumn> ColumnsGet()
        {
            List<VALLAREX.Cosmo.Interop.IReportableColumn> l = new List<VALLAREX.Cosmo.Interop.IReportableColumn>();

            // Passes the runtime type together with this class's column list. Because the method
            // hides rather than overrides, calls through an IReportable or MovimentoParcellato
            // reference reach the base method and its shorter list.
            return Reportable.ColumnsGet(GetType(), ColumnsList());
        }

        protected static new List<Reportable.R> ColumnsList()
        {
            // Starts from the base invoicing columns and appends this class's columns. Each entry
            // names a property and optionally its sort field and group-by field; a null entry
            // means no sort field.
            List<Reportable.R> l = MovimentoParcellato.ColumnsList();
            l.AddRange(new Reportable.R[] {
        new Reportable.R("AgendaId"),
        new Reportable.R("AttivitaId", MovimentoQryBase.SortField.FieldEnum.attivita,MovimentoQryBase.GroupByFieldEnum.attivita),
        new Reportable.R("ClienteId", MovimentoQryBase.SortField.FieldEnum.customerId, MovimentoQryBase.GroupByFieldEnum.customerId),
        new Reportable.R("CodicePrestazione", MovimentoQryBase.SortField.FieldEnum.prestazione, MovimentoQryBase.GroupByFieldEnum.prestazione ),
        new Reportable.R("DataOraInizio", MovimentoQryBase.SortField.FieldEnum.data, MovimentoQryBase.GroupByFieldEnum.data),
        new Reportable.R("Id", MovimentoQryBase.SortField.FieldEnum.id),
        new Reportable.R("InvoiceIssuerId", MovimentoQryBase.SortField.FieldEnum.invoiceissuer),
        new Reportable.R("LavoroId", MovimentoQryBase.SortField.FieldEnum.lavoro ),
        new Reportable.R("OperatoreUsername", null),
        new Reportable.R("PracticeId", null),
        new Reportable.R("PracticeYrNr",MovimentoQryBase.SortField.FieldEnum.pratica),
        new Reportable.R("TemplateId", MovimentoQryBase.SortField.FieldEnum.modello),
        new Reportable.R("TemplateActivityId", MovimentoQryBase.SortField.FieldEnum.modelloattivita),
        new Reportable.R("TemplateTaskId", MovimentoQryBase.SortField.FieldEnum.modellolavoro),
        new Reportable.R("TipoCalcolo", MovimentoQryBase.SortField.FieldEnum.tipocalcolo),
        new Reportable.R("TotalAmount", MovimentoQryBase.SortField.FieldEnum.totalAmount ),
      });
            return l;
        }

        #endregion


        #endregion Public Methods
    }
}
