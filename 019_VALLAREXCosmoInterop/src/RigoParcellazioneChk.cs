/*
 * Represents billing rows as objects that register typed fields with the RigoParcellazioneFields
 * base, either empty or filled from a record string passed to Import. RigoParcellazioneChk holds a
 * checked row with its outcome, invoice data and customer. It can be flattened into a DataTable
 * row: TableCreate defines the columns and ToDataRow fills them one by one, turning nulls into
 * DBNull. RigoParcellazione holds a draft row with draft, practice and status data, and defines
 * the state codes used for the file and database stages. Its private nested class exports the
 * description as numbered lines, word-wrapped and padded to 50 characters, each prefixed by the
 * exported row id and trademark.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Rigo di una parcella ok, vallarex esportata da excel
    /// </summary>
    [Serializable]
    public class RigoParcellazioneChk : RigoParcellazioneFields, IRigoParcellazione, IParcellazioneAppRetData
    {
        public const string EXTPROP_CUSTOMER = "customer";
        public const string EXTPROP_AMOUNT = "amount";
        public const string EXTPROP_QUANTITY = "quantity";
        public const string EXTPROP_TOTAL = "total";
        public const string EXTPROP_CHECKDESC = "chkdesc";

        public const int RECORD_LEN1 = 328;
        public const int RECORD_LEN2 = 342;

        /// <summary>
        /// Typed fields that carry the row's data. Each is created and registered with the base
        /// through AddField in the parameterless constructor, and the public properties below read
        /// and write their Value.
        /// </summary>
        protected FldDataMovimento _data;
        protected FldQuantity _quantita;
        protected FldRicavoUnitario _ricavounitario;
        protected FldTotalAmount _importo;
        protected FldCodPrestazione _prestazione;
        protected FldDescrizione _descrizione;
        protected FldStato _statofile;

        protected FldIdRigpar _idRigpar; //id parcellazione harmonize

        protected FldParcellaNr _parcellaNr; //numero parcella harmonize
        protected FldParcellaData _parcellaData;

        protected FldEsercizioIva _esercizioIva;
        protected FldSezionale _sezionale;

        protected FldCheck _esito;

        protected FldSoggettoFatturante _soggettoFatturante;
        protected FldCliente _cliente;

        /// <summary>
        /// Plain values that are not registered through AddField, so they are set only through the
        /// properties or the constructors.
        /// </summary>
        private string __tiporigo;
        private string __statodb;
        private string __sourceKey;

        //general
        private int __position = -1;

        //parcellazione
        private ArrayList __idmovRiferimento = new ArrayList();
        /// <summary>
        /// Holders behind the int? properties, which reach them through Get and Set. Each row gets
        /// its own holder instances through these initializers, so rows never share them.
        /// </summary>
        private NullableInt __bozzaid = new NullableInt();
        private NullableInt __contrattoid = new NullableInt();
        private NullableInt __idRigoBozzaRif = new NullableInt();
        private NullableInt __idRigoBozza = new NullableInt();

        //attributi sulla bozza
        protected NullableInt __bozzaNr = new NullableInt();
        /// <summary>
        /// In this class the draft number and date are kept in holders, not in registered typed
        /// fields, so they are not among the fields the base holds.
        /// </summary>
        protected NullableDatetime __bozzaData = new NullableDatetime();

        /// <summary>
        /// Filled with the current culture's decimal separator by the parameterless constructor and
        /// written to the "_decimalseparator" column by ToDataRow.
        /// </summary>
        private string _decimalseparator = string.Empty;

        /// <summary>
        /// Captures the decimal separator, then creates each typed field and registers it through
        /// AddField in a fixed order. Every constructor that takes a record chains here before
        /// calling Import, so all fields exist before the record is read.
        /// </summary>
        public RigoParcellazioneChk()
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            _decimalseparator = nfi.NumberDecimalSeparator;

            AddField(_idRigpar = new FldIdRigpar());

            AddField(_parcellaNr = new FldParcellaNr());
            AddField(_parcellaData = new FldParcellaData());
            AddField(_esercizioIva = new FldEsercizioIva());
            AddField(_sezionale = new FldSezionale());

            AddField(_esito = new FldCheck());

            AddField(_data = new FldDataMovimento());
            AddField(_prestazione = new FldCodPrestazione());
            AddField(_descrizione = new FldDescrizione());
            AddField(_quantita = new FldQuantity());
            AddField(_ricavounitario = new FldRicavoUnitario());
            AddField(_importo = new FldTotalAmount());
            AddField(_statofile = new FldStato());

            AddField(_soggettoFatturante = new FldSoggettoFatturante());
            AddField(_cliente = new FldCliente());
        }

        /// <summary>
        /// The chain runs the parameterless constructor, then Import, then sets the position, then
        /// the source key. The record is therefore parsed before either of these two values is set.
        /// </summary>
        public RigoParcellazioneChk(string pSourceKey, int pPostition, string pRecord)
            : this(pPostition, pRecord)
        {
            __sourceKey = pSourceKey;
        }

        /// <summary>
        /// Same chain without a source key. The position replaces the default of -1 only after
        /// Import has run.
        /// </summary>
        public RigoParcellazioneChk(int pPostition, string pRecord)
            : this(pRecord)
        {
            __position = pPostition;
        }

        /// <summary>
        /// costruttore stringa
        /// </summary>
        /// <param name="pRecord"></param>
        public RigoParcellazioneChk(string pRecord)
            : this()
        {
            // Parses the record into the fields registered by the parameterless constructor, which
            // runs first through the chain.
            this.Import(pRecord);
        }

        /// <summary>
        /// Sets only the draft id, number, date and draft row id holders. It does not chain to the
        /// parameterless constructor, so no typed field is created or registered and the decimal
        /// separator stays empty.
        /// </summary>
        public RigoParcellazioneChk(int pBozzaId, int pBozzaNr, DateTime pBozzaData, int pRigoBozzaId)
        {
            _bozzaid = pBozzaId;
            _bozzaNr = pBozzaNr;
            _bozzaData = pBozzaData;
            _idRigoBozza = pRigoBozzaId;
        }

        #region Custom Properties

        public string _sourceKey
        {
            get { return __sourceKey; }
            set { __sourceKey = value; }
        }

        public string _tiporigo
        {
            get { return __tiporigo; }
            set { __tiporigo = value; }
        }

        /// <summary>
        /// Stays -1 unless a positional constructor or this setter assigns a value.
        /// </summary>
        public int _position
        {
            get { return __position; }
            set { __position = value; }
        }

        /// <summary>
        /// ids dei movimenti riferiti
        /// </summary>
        public ArrayList _idmovRiferimento
        {
            get { return __idmovRiferimento; }
        }

        /// <summary>
        /// dati processamento db (risultati salvataggio)
        /// </summary>
        public string _statodb
        {
            get { return __statodb; }
            set { __statodb = value; }
        }

        /// <summary>
        /// The int? properties map null and values through the NullableInt Get and Set methods, so
        /// an unset id comes back as null.
        /// </summary>
        public int? _bozzaid
        {
            get { return __bozzaid.Get(); }
            set { __bozzaid.Set(value); }
        }

        public int? _idRigoBozza
        {
            get { return __idRigoBozza.Get(); }
            set { __idRigoBozza.Set(value); }
        }

        public int? _contrattoid
        {
            get { return __contrattoid.Get(); }
            set { __contrattoid.Set(value); }
        }

        public int? _idRigoBozzaRif
        {
            get { return __idRigoBozzaRif.Get(); }
            set { __idRigoBozzaRif.Set(value); }
        }

        /// <summary>
        /// Outcome of the check, stored in the FldCheck field.
        /// </summary>
        public string Esito
        {
            get { return this._esito.Value; }
            set { this._esito.Value = value; }
        }

        /// <summary>
        /// Int-valued here, although TableCreate declares the EsercizioIva and Sezionale columns as
        /// strings.
        /// </summary>
        public int EsercizioIva
        {
            get { return this._esercizioIva.Value; }
            set { this._esercizioIva.Value = value; }
        }

        public int Sezionale
        {
            get { return this._sezionale.Value; }
            set { this._sezionale.Value = value; }
        }

        #endregion

        #region IRigoParcellazione Members

        public int? _bozzaNr
        {
            get { return __bozzaNr.Get(); }
            set { __bozzaNr.Set(value); }
        }

        public DateTime? _bozzaData
        {
            get { return __bozzaData.Get(); }
            set { __bozzaData.Set(value); }
        }

        /// <summary>
        /// Nullable date of the movement. GetDescKey prints it only when it has a value.
        /// </summary>
        public DateTime? Date
        {
            get { return this._data.Value; }
            set { this._data.Value = value; }
        }

        public decimal? ParcellaQuantita
        {
            get { return this._quantita.Value; }
            set { this._quantita.Value = value; }
        }

        public decimal? ParcellaRicavoUnitario
        {
            get { return this._ricavounitario.Value; }
            set { this._ricavounitario.Value = value; }
        }

        public decimal? ParcellaImporto
        {
            get { return this._importo.Value; }
            set { this._importo.Value = value; }
        }

        public string Prestazione
        {
            get { return this._prestazione.Value; }
            set { this._prestazione.Value = value; }
        }

        public string Descrizione
        {
            get { return this._descrizione.Value; }
            set { this._descrizione.Value = value; }
        }

        public string StatoFile
        {
            get { return this._statofile.Value; }
            set { this._statofile.Value = value; }
        }

        public string ExternalId
        {
            get { return this._idRigpar.Value; }
            set { this._idRigpar.Value = value; }
        }

        public string ParcellaNr
        {
            get { return this._parcellaNr.Value; }
            set { this._parcellaNr.Value = value; }
        }

        public DateTime? ParcellaData
        {
            get { return this._parcellaData.Value; }
            set { this._parcellaData.Value = value; }
        }

        public string Cliente
        {
            get { return _cliente.Value; }
            set { _cliente.Value = value; }
        }

        public string SoggettoFatturante
        {
            get { return this._soggettoFatturante.Value; }
            set { this._soggettoFatturante.Value = value; }
        }

        /// <summary>
        /// The date is written with "yyyy/MM/dd", where "/" is replaced by the current culture's
        /// date separator; if Date has no value that part is empty. With ExternalId "42" and
        /// description "Fee", the key reads "-App.Id = 42  -Date: &lt;date&gt; - Fee".
        /// </summary>
        public string GetDescKey()
        {
            return "-App.Id = " + ExternalId + "  -Date: " + (Date.HasValue ? Date.Value.ToString("yyyy/MM/dd") : string.Empty) + " - " + Descrizione;
        }

        #endregion

        /// <summary>
        /// Column names match the keys ToDataRow writes, so a table from this method fits
        /// ToDataRow. The "_sourceString" and "Len" columns are filled from base members.
        /// </summary>
        public static DataTable TableCreate(string tablename)
        {
            return new DataTable(tablename)
            {
                Columns = {                     
                    new DataColumn("_bozzaData", typeof(System.DateTime)),
                    new DataColumn("_bozzaid", typeof(int)),
                    new DataColumn("_bozzaNr", typeof(int)),                    
                    new DataColumn("Cliente", typeof(string)),                    
                    new DataColumn("_contrattoid", typeof(int)),
                    new DataColumn("Date", typeof(System.DateTime)),
                    new DataColumn("_decimalseparator", typeof(string)),
                    new DataColumn("Descrizione", typeof(string)),
                    new DataColumn("EsercizioIva", typeof(string)),
                    new DataColumn("Esito", typeof(string)),
                    new DataColumn("_idmovRiferimento", typeof(string)),
                    new DataColumn("_idRigoBozza", typeof(int)),
                    new DataColumn("_idRigoBozzaRif", typeof(int)),
                    new DataColumn("ExternalId", typeof(string)),
                    new DataColumn("ParcellaImporto", typeof(decimal)),
                    new DataColumn("ParcellaData", typeof(System.DateTime)),
                    new DataColumn("ParcellaNr", typeof(string)),
                    new DataColumn("_position", typeof(int)),
                    new DataColumn("Prestazione", typeof(string)),                    
                    new DataColumn("ParcellaQuantita", typeof(decimal)),                    
                    new DataColumn("ParcellaRicavoUnitario", typeof(decimal)),
                    new DataColumn("Sezionale", typeof(string)),
                    new DataColumn("SoggettoFatturante", typeof(string)),
                    new DataColumn("_sourceKey", typeof(string)),
                    new DataColumn("_sourceString", typeof(string)),                    
                    new DataColumn("_statodb", typeof(string)),
                    new DataColumn("Statofile", typeof(string)),
                    new DataColumn("_tiporigo", typeof(string)),
                    new DataColumn("Len", typeof(int)),                       
                }
            };
        }

        /// <summary>
        /// NewRow only builds a row with the table's schema; the row is not added, so the caller
        /// must add it to t.Rows. The table needs every column written below, or the indexer
        /// throws.
        /// </summary>
        public DataRow ToDataRow(DataTable t)
        {
            DataRow r = t.NewRow();

            ToDataRowSetValue(r, "_bozzaData", _bozzaData);
            ToDataRowSetValue(r, "_bozzaid", _bozzaid);
            ToDataRowSetValue(r, "_bozzaNr", _bozzaNr);
            ToDataRowSetValue(r, "Cliente", Cliente);
            ToDataRowSetValue(r, "_contrattoid", _contrattoid);
            ToDataRowSetValue(r, "Date", Date);

            // Records the separator captured at construction, so readers of the row know which
            // culture formatted the numbers.
            ToDataRowSetValue(r, "_decimalseparator", _decimalseparator);

            ToDataRowSetValue(r, "Descrizione", Descrizione);
            ToDataRowSetValue(r, "EsercizioIva", EsercizioIva);
            ToDataRowSetValue(r, "Esito", Esito);

            // Joins the referenced movement ids with commas: [12, 7] becomes "12,7". An empty list
            // leaves ids null, which becomes DBNull. Each element is cast to int, so a non-int
            // element throws InvalidCastException.
            string ids = null;
            if (this.__idmovRiferimento != null && this.__idmovRiferimento.Count > 0)
            {
                string sep = "";
                foreach (int id in this.__idmovRiferimento)
                {
                    ids += sep + id;
                    sep = ",";
                }
            }

            ToDataRowSetValue(r, "_idmovRiferimento", ids);
            ToDataRowSetValue(r, "_idRigoBozza", _idRigoBozza);
            ToDataRowSetValue(r, "_idRigoBozzaRif", _idRigoBozzaRif);

            ToDataRowSetValue(r, "ExternalId", ExternalId);            
            ToDataRowSetValue(r, "ParcellaImporto", ParcellaImporto);
            ToDataRowSetValue(r, "ParcellaData", ParcellaData);
            ToDataRowSetValue(r, "ParcellaNr", ParcellaNr);
            ToDataRowSetValue(r, "_position", _position);            
            ToDataRowSetValue(r, "Prestazione", this.Prestazione);            
            ToDataRowSetValue(r, "ParcellaQuantita", this.ParcellaQuantita);            
            ToDataRowSetValue(r, "ParcellaRicavoUnitario", this.ParcellaRicavoUnitario);
            ToDataRowSetValue(r, "Sezionale", this.Sezionale);

            ToDataRowSetValue(r, "SoggettoFatturante", this.SoggettoFatturante);
            ToDataRowSetValue(r, "_sourceKey", _sourceKey);
            ToDataRowSetValue(r, "_sourceString", _sourceString);
            
            ToDataRowSetValue(r, "_statodb", _statodb);
            ToDataRowSetValue(r, "StatoFile", StatoFile);
            ToDataRowSetValue(r, "_tiporigo", _tiporigo);
            ToDataRowSetValue(r, "Len", this.Len);                                                     

            return r;
        }

        /// <summary>
        /// Null becomes DBNull.Value. An int? or DateTime? with no value boxes to null, so empty
        /// nullable properties are stored as DBNull as well.
        /// </summary>
        private void ToDataRowSetValue(DataRow r, string c, object value)
        {
            r[c] = value != null ? value : DBNull.Value;
        }
    }

    /// <summary>
    /// Rigo di una parcella vallarex
    /// </summary>
    [Serializable]
    public class RigoParcellazione : RigoParcellazioneFields, IRigoParcellazione, IParcellazioneAppRetData, IRigoBozzaStato
    {
        /// <summary>
        /// File and database statuses are separate code sets, and one letter can mean different
        /// things in each. For example, "P" is proforma in the file set but the old parcelled state
        /// in the database set, where proforma is the lower-case "p". Comparisons must stay
        /// case-sensitive. The export status is a single space, not an empty string.
        /// </summary>
        public const string STATO_FILE_EXPORT = " ";                    //bozza ancora non esportata
        public const string STATO_FILE_TRAVASATO_ACQUISITO = "T";       //digit originale acquisito / travasato
        public const string STATO_FILE_FATTURATO_OLD = "F";             //digit originale fatturato
        public const string STATO_FILE_PARCELLAREALE = "R";             //vallarex parcella effettuata fatturazione reale
        public const string STATO_FILE_PARCELLAPROFORMA = "P";          //vallarex parcella effettuata fatturazione differita
        public const string STATO_FILE_ANNULLATO = "A";
        public const string STATO_DB_TRAVASATO = "T";
        public const string STATO_DB_PARCELLATO_OLD = "P";
        public const string STATO_DB_PARCELLATOPROFORMA = "p";
        public const string STATO_DB_PARCELLATOREALE = "R";
        public const string STATO_DB_INBOZZA = "B";

        /// <summary>
        /// Parcella type codes that tell proforma from real billing.
        /// </summary>
        public const string PARCELLATIPO_PROFORMA = "P";
        public const string PARCELLATIPO_REALE = "R";

        public const int RECORD_LEN1 = 397;
        public const int RECORD_LEN2 = 396;
        public const int RECORD_LEN3 = 510;

        /// <summary>
        /// Width of each line SplitDesc produces: shorter lines are padded with spaces to this
        /// length, and longer text is wrapped to fit it.
        /// </summary>
        protected const int LDescrizioneAgg = 50;

        /// <summary>
        /// Typed fields behind the public properties. All except _over3000 are registered through
        /// AddField in the parameterless constructor.
        /// </summary>
        protected FldTrademark _trademark;
        protected FldSoggettoFatturante _soggettoFatturante;
        protected FldTcr _tcr;
        protected FldCliente _cliente;
        protected FldDataMovimento _data;
        protected FldIdRigoBozza _idRigoBozza;

        protected FldQuantity _quantita;
        protected FldRicavoUnitario _ricavo;
        protected FldTotalAmount _importo;
        protected FldCodPrestazione _prestazione;
        protected FldDescrizione _descrizione;
        protected FldStato _statofile;

        protected FldBozzaNr _bozzaNr;
        protected FldBozzaDate _bozzaData;

        protected FldIdRigpar _idRigpar; //id parcellazione harmonize

        protected FldParcellaNr _parcellaNr; //numero parcella harmonize
        protected FldParcellaData _parcellaData;

        protected FldEsercizioIva _esercizioIva;
        protected FldSezionale _sezionale;

        protected FldCheck _check;

        protected FldOver3000 _over3000;

        protected FldPracticeYrNr _practiceYrNr;
        protected FldPracticeDesc _practiceDesc;
        protected FldPracticeStartDate _practiceStartDate;

        /// <summary>
        /// Row type as an enum here, whereas RigoParcellazioneChk keeps it as a string.
        /// </summary>
        private DraftRowTypeEnum __tiporigo;
        private string __statodb;
        private bool __descrittivo;
        private string __key;
        private string __idstudio;
        protected string __descrizionebase;
        protected string __checkDesc;
        private string __calcType;
        private string __tipomovimento;

        //general
        private int __position = -1;

        //parcellazione
        private ArrayList __idmovRiferimento = new ArrayList();
        /// <summary>
        /// Holders behind the int? properties. Each row gets its own instances, so unset ids read
        /// as null through Get.
        /// </summary>
        private NullableInt __bozzaid = new NullableInt();
        private NullableInt __contrattoid = new NullableInt();
        private NullableInt __idRigoBozzaRif = new NullableInt();
        private NullableInt __praticaId = new NullableInt();
        private NullableInt __activityId = new NullableInt();
        private NullableInt __taskId = new NullableInt();
        private string _decimalseparator = string.Empty;


        //attributi sulla bozza
        private NullableDatetime ___parcdate = new NullableDatetime();
        /// <summary>
        /// Draft-level attributes kept apart from the registered fields and reached through the
        /// double-underscore properties.
        /// </summary>
        private string ___parcNr;
        private NullableInt ___esercizioIva = new NullableInt();
        private NullableInt ___sezionale = new NullableInt();
        private string ___operatorUsername;
        private string ___priceListCode;

        /// <summary>
        /// Same pattern as RigoParcellazioneChk: capture the decimal separator, then create and
        /// register the typed fields in a fixed order before any chained constructor calls Import.
        /// </summary>
        public RigoParcellazione()
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            _decimalseparator = nfi.NumberDecimalSeparator;

            AddField(_idRigoBozza = new FldIdRigoBozza());

            AddField(_trademark = new FldTrademark());
            AddField(_soggettoFatturante = new FldSoggettoFatturante());
            AddField(_cliente = new FldCliente());
            AddField(_tcr = new FldTcr());

            AddField(_bozzaNr = new FldBozzaNr());
            AddField(_bozzaData = new FldBozzaDate());

            AddField(_data = new FldDataMovimento());
            AddField(_prestazione = new FldCodPrestazione());
            AddField(_descrizione = new FldDescrizione());
            AddField(_quantita = new FldQuantity());
            AddField(_ricavo = new FldRicavoUnitario());
            AddField(_importo = new FldTotalAmount());
            AddField(_statofile = new FldStato());

            AddField(_idRigpar = new FldIdRigpar());

            AddField(_parcellaNr = new FldParcellaNr());
            AddField(_parcellaData = new FldParcellaData());
            AddField(_esercizioIva = new FldEsercizioIva());
            AddField(_sezionale = new FldSezionale());

            AddField(_check = new FldCheck());

            // Created but not passed to AddField, unlike every other typed field here, so Over3000
            // lives only on this object and not among the fields the base holds.
            _over3000 = new FldOver3000();

            AddField(_practiceYrNr = new FldPracticeYrNr());

            AddField(_practiceDesc = new FldPracticeDesc());            

            AddField(_practiceStartDate = new FldPracticeStartDate());
        }

        /// <summary>
        /// The chain runs the parameterless constructor, then Import, then sets the position, then
        /// the key, so the record is parsed before position and key are assigned.
        /// </summary>
        public RigoParcellazione(string pKey, int pPostition, string pRecord)
            : this(pPostition, pRecord)
        {
            __key = pKey;
        }

        public RigoParcellazione(int pPostition, string pRecord)
            : this(pRecord)
        {
            __position = pPostition;
        }

        /// <summary>
        /// costruttore stringa
        /// </summary>
        /// <param name="pRecord"></param>
        public RigoParcellazione(string pRecord)
            : this()
        {
            this.Import(pRecord);
        }        

        /// <summary>
        /// Chains to the parameterless constructor so the typed fields exist before BozzaNr,
        /// BozzaData and IdRigoBozza write into them. The draft id itself goes to its holder.
        /// </summary>
        public RigoParcellazione(int pBozzaId, int pBozzaNr, DateTime pBozzaData, int pRigoBozzaId)
            : this()
        {
            _bozzaid = pBozzaId;
            this.BozzaNr = pBozzaNr;
            this.BozzaData = pBozzaData;
            this.IdRigoBozza = pRigoBozzaId;
        }

        #region Custom Properties

        public string _key
        {
            get { return __key; }
            set { __key = value; }
        }

        public string _idstudio
        {
            get { return __idstudio; }
            set { __idstudio = value; }
        }

        public DraftRowTypeEnum _tiporigo
        {
            get { return __tiporigo; }
            set { __tiporigo = value; }
        }

        public int _position
        {
            get { return __position; }
            set { __position = value; }
        }

        /// <summary>
        /// ids dei movimenti riferiti
        /// </summary>
        public ArrayList _idmovRiferimento
        {
            get { return __idmovRiferimento; }
        }

        /// <summary>
        /// dati processamento db (risultati salvataggio)
        /// </summary>
        public string _statodb
        {
            get { return __statodb; }
            set { __statodb = value; }
        }

        public int? _bozzaid
        {
            get { return __bozzaid.Get(); }
            set { __bozzaid.Set(value); }
        }

        public int? _contrattoid
        {
            get { return __contrattoid.Get(); }
            set { __contrattoid.Set(value); }
        }

        public int? _idRigoBozzaRif
        {
            get { return __idRigoBozzaRif.Get(); }
            set { __idRigoBozzaRif.Set(value); }
        }

        public bool _descrittivo
        {
            get { return __descrittivo; }
            set { __descrittivo = value; }
        }

        public string _descrizioneBase
        {
            get { return __descrizionebase; }
            set { __descrizionebase = value; }
        }
        
        public int? _praticaId
        {
            get { return __praticaId.Get(); }
            set { __praticaId.Set(value); }
        }

        public int? _activityId
        {
            get { return __activityId.Get(); }
            set { __activityId.Set(value); }
        }

        public int? _taskId
        {
            get { return __taskId.Get(); }
            set { __taskId.Set(value); }
        }

        /// <summary>
        /// tipo di calcolo per rigo: [ricavounitario, propcomplessivo, sottostanza]
        /// solo per informazione
        /// </summary>
        public string _calcType
        {
            get { return __calcType; }
            set { __calcType = value; }
        }

        /// <summary>
        /// tipo movimento su harmonize
        /// </summary>
        public string _tipomovimento
        {
            get { return __tipomovimento; }
            set { __tipomovimento = value; }
        }

        public DateTime? __parcDate
        {
            get { return ___parcdate.Get(); }
            set { ___parcdate.Set(value); }
        }

        public string __parcNr
        {
            get { return ___parcNr; }
            set { ___parcNr = value; }
        }

        public int? __esercizioIva
        {
            get { return ___esercizioIva.Get(); }
            set { ___esercizioIva.Set(value); }
        }

        public int? __sezionale
        {
            get { return ___sezionale.Get(); }
            set { ___sezionale.Set(value); }
        }

        public string __operatorUsername
        {
            get { return ___operatorUsername; }
            set { ___operatorUsername = value; }
        }

        public string __priceListCode
        {
            get { return ___priceListCode; }
            set { ___priceListCode = value; }
        }

        #endregion

        #region IRigoParcellazione Members

        /// <summary>
        /// Draft row id held in a registered typed field. ExportDesc places it at the start of
        /// every description line.
        /// </summary>
        public int IdRigoBozza
        {
            get { return this._idRigoBozza.Value; }
            set { this._idRigoBozza.Value = value; }
        }

        public string Trademark
        {
            get { return this._trademark.Value; }
            set { _trademark.Value = value; }
        }

        public string SoggettoFatturante
        {
            get { return this._soggettoFatturante.Value; }
            set { this._soggettoFatturante.Value = value; }
        }

        public string Cliente
        {
            get { return this._cliente.Value; }
            set { this._cliente.Value = value; }
        }        

        public string Check
        {
            get { return this._check.Value; }
            set { this._check.Value = value; }
        }

        public string _checkDesc
        {
            get { return __checkDesc; }
            set { __checkDesc = value; }
        }

        public string Tcr
        {
            get { return this._tcr.Value; }
            set { this._tcr.Value = value; }
        }

        public int BozzaNr
        {
            get { return this._bozzaNr.Value; }
            set { this._bozzaNr.Value = value; }
        }

        /// <summary>
        /// Reads Value.Value, so it throws InvalidOperationException when the draft date field is
        /// empty. _bozzaAnnoNr checks HasValue first.
        /// </summary>
        public DateTime BozzaData
        {
            get { return this._bozzaData.Value.Value; }
            set { this._bozzaData.Value = value; }
        }

        /// <summary>
        /// Pairs the year of the draft date with the draft number. For draft number 15 dated in
        /// year Y, it returns AnnoNr(Y, 15). Without a date it returns null.
        /// </summary>
        public AnnoNr _bozzaAnnoNr
        {
            get 
            {
                if (this._bozzaData.Value.HasValue)
                {
                    return new AnnoNr(this._bozzaData.Value.Value.Year, this._bozzaNr.Value);
                }
                else
                {
                    return null;
                }                
            }
            // The setter discards the value; the pair is always derived from the draft date and
            // number.
            set {  }
        }

        /// <summary>
        /// Like BozzaData, this throws InvalidOperationException when the movement date field is
        /// empty.
        /// </summary>
        public DateTime Data
        {
            get { return this._data.Value.Value; }
            set { this._data.Value = value; }
        }

        public decimal? Quantita
        {
            get { return this._quantita.Value; }
            set { this._quantita.Value = value; }
        }

        public decimal? ImportoUnitario
        {
            get { return this._ricavo.Value; }
            set { this._ricavo.Value = value; }
        }

        public decimal? ImportoTotale
        {
            get { return this._importo.Value; }
            set { this._importo.Value = value; }
        }

        /// <summary>
        /// Always returns null and ignores assignments. The quantity and amounts of this row live
        /// in Quantita, ImportoUnitario and ImportoTotale.
        /// </summary>
        public decimal? ParcellaQuantita
        {
            get { return null; }
            set {  }
        }

        public decimal? ParcellaRicavoUnitario
        {
            get { return null; }
            set { }
        }

        public decimal? ParcellaImporto
        {
            get { return null; }
            set { }
        }

        public string Prestazione
        {
            get { return this._prestazione.Value; }
            set { this._prestazione.Value = value; }
        }

        public string Descrizione
        {
            get { return this._descrizione.Value; }
            set { this._descrizione.Value = value; }
        }

        public string StatoFile
        {
            get { return this._statofile.Value; }
            set { this._statofile.Value = value; }
        }

        public string ExternalId
        {
            get { return this._idRigpar.Value; }
            set { this._idRigpar.Value = value; }
        }

        public string ParcellaNr
        {
            get { return this._parcellaNr.Value; }
            set { this._parcellaNr.Value = value; }
        }

        public DateTime? ParcellaData
        {
            get { return this._parcellaData.Value; }
            set { this._parcellaData.Value = value; }
        }

        /// <summary>
        /// Reads and writes the unregistered _over3000 field.
        /// </summary>
        public string Over3000
        {
            get { return this._over3000.Value; }
            set { this._over3000.Value = value; }
        }

        public AnnoNr PracticeYrNr
        {
            get { return _practiceYrNr.Value; }
            set { _practiceYrNr.Value = value; }
        }

        public string PracticeDesc
        {
            get { return _practiceDesc.Value; }
            set { _practiceDesc.Value = value; }
        }

        public DateTime? PracticeStartDate
        {
            get { return _practiceStartDate.Value; }
            set { _practiceStartDate.Value = value; }
        }

        /// <summary>
        /// Builds the helper from the draft row id, trademark and description, and returns its
        /// export lines as a string array.
        /// </summary>
        public override Array ExportDesc(IExportToParcFieldsOptions pExportOptions)
        {
            RigoDescrizioniAggiuntive rda = new RigoDescrizioniAggiuntive(_idRigoBozza.Value, _trademark.Value, _descrizione.Value);
            return rda.Export(pExportOptions);
        }

        /// <summary>
        /// Data throws if the movement date is empty, and Trim throws if Descrizione is null.
        /// Because k is assigned only after the whole expression succeeds, any failure is traced
        /// and the method returns an empty string.
        /// </summary>
        public string GetDescKey()
        {
            string k = string.Empty;

            try
            {
                k = "-Int.Id = " + IdRigoBozza + "-Ext.Id = " + ExternalId + "  -Date: " + Data.ToString("yyyy/MM/dd") + " - " + this.Descrizione.Trim();
            }
            catch (Exception ex)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                    tc.TraceError(ex);
            }
            
            return k;
        }

        #endregion

        /// <summary>
        /// Uses its own field instances, which are never passed to AddField, only to format the
        /// header, progressive number and description through their Export methods.
        /// </summary>
        private class RigoDescrizioniAggiuntive : RigoParcellazioneFields
        {
            private FldIdRigoBozza _idrigobozza;
            private FldTrademark _trademark;
            private FldProg _prog;
            private FldDescrizione _descrizione;

            public RigoDescrizioniAggiuntive(int pIdRigoBozza, string pTrademark, string pDescrizione)
            {
                _idrigobozza = new FldIdRigoBozza();
                _trademark = new FldTrademark();
                _prog = new FldProg();
                _descrizione = new FldDescrizione();

                _idrigobozza.Value = pIdRigoBozza;
                _trademark.Value = pTrademark;
                _descrizione.Value = pDescrizione;
            }

            /// <summary>
            /// Resets the progressive number on each call, so numbering restarts at 1. A
            /// description that splits into three lines yields rows numbered 1, 2 and 3.
            /// </summary>
            public Array Export(IExportToParcFieldsOptions pExportOptions)
            {
                _prog.Value = 0;

                ArrayList ret = new ArrayList();

                // Header shared by every line: the exported draft row id followed by the exported
                // trademark.
                string h = _idrigobozza.Export(pExportOptions) + _trademark.Export(pExportOptions);

                string d = _descrizione.Value;

                // The optional converter rewrites the description before it is split, so wrapping
                // works on the converted text.
                if (pExportOptions != null && pExportOptions.DescConverter != null)
                {
                    d = pExportOptions.DescConverter.Invoke(d);
                }

                ArrayList tdesc = SplitDesc(d);

                StringBuilder l = null;
                foreach (string dl in tdesc)
                {
                    // Every entry from SplitDesc is padded to at least 50 characters. A blank
                    // source line therefore arrives as spaces, passes this test and still gets its
                    // own numbered row.
                    if (dl.Length > 0)
                    {
                        _prog.Value += 1;
                        l = new StringBuilder(h);
                        l.Append(_prog.Export(pExportOptions));
                        l.Append(dl);
                        ret.Add(l.ToString());
                    }
                }

                return ret.ToArray(typeof(string));
            }

            /// <summary>
            /// Splits the description into lines, trims each one and turns it into one or more
            /// entries of exactly LDescrizioneAgg characters. Short lines are padded, and long
            /// lines are word-wrapped.
            /// </summary>
            private ArrayList SplitDesc(string pDesc)
            {
                ArrayList a = new ArrayList();

                // The appended line break ends the text with a delimiter, so the last line is
                // tokenized like the others.
                VALLAREX.Utils.StringTokenizer st = new VALLAREX.Utils.StringTokenizer(pDesc + "\r\n", "\r\n");
                while (st.HasMoreTokens())
                {
                    string k = st.NextToken().Trim();

                    // Each token is split again on Environment.NewLine, and every piece is trimmed
                    // before wrapping.
                    VALLAREX.Utils.StringTokenizer stl = new VALLAREX.Utils.StringTokenizer(k, System.Environment.NewLine);
                    while (stl.HasMoreTokens())
                    {
                        string d = stl.NextToken().Trim();

                        switch (d)
                        {
                            case null:
                            // An empty line becomes a row of spaces, so blank lines keep their
                            // place in the output.
                            case "":
                                a.Add(d.ToString().PadRight(LDescrizioneAgg));
                                break;
                            default:
                                // A line that already fits is padded to the full width and emitted
                                // as a single entry.
                                if (d.Length <= LDescrizioneAgg)
                                {
                                    a.Add(d.PadRight(LDescrizioneAgg));
                                    break;
                                }

                                StringBuilder sb = new StringBuilder();

                                // Splitting on single spaces yields empty words where spaces
                                // repeat. Such words add nothing to wt, so runs of spaces collapse
                                // to one in the wrapped output.
                                string[] tw = d.Split(new char[] { ' ' });
                                foreach (string wi in tw)
                                {
                                    string ml = wi;
                                    List<string> wt = new List<string>();

                                    // A word longer than the width is cut into full-width chunks:
                                    // a 120-character word gives chunks of 50, 50 and 20.
                                    while (ml.Length > LDescrizioneAgg)
                                    {
                                        wt.Add(ml.Substring(0, LDescrizioneAgg));
                                        ml = ml.Substring(LDescrizioneAgg);
                                    }

                                    if (ml.Length > 0)
                                        wt.Add(ml);

                                    foreach (string l in wt)
                                    {
                                        // Greedy packing adds a piece to the current line only if
                                        // the line length, plus one space, plus the piece fits in
                                        // 50. With words of 30 and 25 characters, 30 + 1 + 25 = 56
                                        // exceeds 50, so the 30-character line is padded and
                                        // emitted and the 25-character word starts a new line.
                                        if (sb.Length == 0)
                                            sb.Append(l);
                                        else if (sb.Length + l.Length + 1 <= LDescrizioneAgg)
                                        {
                                            sb.Append(" ");
                                            sb.Append(l);
                                        }
                                        else
                                        {
                                            a.Add(sb.ToString().PadRight(LDescrizioneAgg));
                                            sb = new StringBuilder();
                                            sb.Append(l);
                                        }
                                    }
                                }

                                // Flushes the last partly filled line, padded to full width.
                                if (sb.Length > 0)
                                    a.Add(sb.ToString().PadRight(LDescrizioneAgg));
                                break;
                        }
                    }
                }

                return a;
            }
        }       
    }
}
