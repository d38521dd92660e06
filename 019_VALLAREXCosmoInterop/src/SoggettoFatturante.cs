using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    #region Definizioni

    /// <summary>
    /// Raccolta dei soggetti fatturanti
    /// </summary>
    [Serializable]
    public class SoggettiFatturanti : ArrayList
    {

        /// <summary>
        /// Definizione delegato su funzione di comparazione
        /// </summary>
        private delegate bool CompareDelegate(SoggettoFatturante pSf, string pValue);
        
        /// <summary>
        /// The typed indexer hides ArrayList's; a cast in any setter fails only on read, because
        /// the base still accepts any object.
        /// </summary>
        public new SoggettoFatturante this[int index]
        {
            get { return (SoggettoFatturante)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Sostituisce un elemento della lista
        /// </summary>
        public bool ReplaceBySubjectTypeAndCode(string pSubjectTypeAndCode, SoggettoFatturante pSoggettoFatturante)
        {
            // Replaces only the first match; other elements with the same code are left alone.
            int pos = FindPosBySubjectTypeAndCode(pSubjectTypeAndCode);
            if (pos >= 0)
            {
                base[pos] = pSoggettoFatturante;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Restituisce un elemento della lista
        /// </summary>
        public SoggettoFatturante FindBySubjectTypeAndCode(string pSubjectTypeAndCode)
        {
            return Find(CompareBySubjectTypeAndCode, pSubjectTypeAndCode);
        }

        /// <summary>
        /// Restituisce un elemento che contiene il valore cercato in una delle proprietà
        /// </summary>
        public SoggettoFatturante FindLike(string value)
        {
            return Find(CompareLike, value);
        }

        /// <summary>
        /// Restituisce la posizione dell'elemento che contiene il valore cercato in una delle proprietà, o -1 se non lo trova
        /// </summary>
        public int FindPosLike(string value)
        {
            return FindPos(CompareLike, value);
        }

        /// <summary>
        /// Restituisce la posizione dell'elemento, oppure -1 se non lo trova
        /// </summary>
        public int FindPosBySubjectTypeAndCode(string pSubjectTypeAndCode)
        {
            return FindPos(CompareBySubjectTypeAndCode, pSubjectTypeAndCode);
        }

        /// <summary>
        /// Funzione di ricerca
        /// </summary>
        private SoggettoFatturante Find(CompareDelegate pComparepSubjectTypeAndCodeDelegate, string pSubjectTypeAndCode)
        {
            int pos = FindPos(pComparepSubjectTypeAndCodeDelegate, pSubjectTypeAndCode);
            if (pos >= 0)
            {
                return this[pos];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Funzione di ricerca
        /// </summary>
        private int FindPos(CompareDelegate pCompareDelegate, string pValue)
        {
            // Linear scan returning the first match; break exits before i++, so i is the matching
            // index.
            bool trovato = false;
            int i;
            for (i = 0; i < base.Count && !trovato; i++)
            {
                SoggettoFatturante sf = this[i];
                if (pCompareDelegate(sf, pValue))
                {
                    trovato = true;
                    break;
                }
            }
            if (trovato)
            {
                return i;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Filtra per valore testuale
        /// </summary>
        public SoggettiFatturanti FilterByText(string text)
        {
            SoggettiFatturanti result = new SoggettiFatturanti();
            foreach (SoggettoFatturante item in this)
            {
                // A null or empty text keeps every item. Otherwise the match is a case-insensitive
                // prefix in the current culture, and a null Description throws.
                if (((string.IsNullOrEmpty(text))
                        || ((item.Description.Length >= text.Length)
                            && (item.Description.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)))))
                    {
                        result.Add(item);
                    }
            }
            return result;
        }

        /// <summary>
        /// Funzione di comparazione
        /// </summary>
        private bool CompareBySubjectTypeAndCode(SoggettoFatturante pSf, string pSubjectTypeAndCode)
        {
            // Plain ordinal equality; a null code never matches, even when searching for null.
            return (pSf.SubjectTypeAndCode != null) && (pSf.SubjectTypeAndCode == pSubjectTypeAndCode);
        }

        /// <summary>
        /// Funzione di comparazione
        /// </summary>
        private bool CompareLike(SoggettoFatturante pSf, string pSubjectTypeAndCode)
        {
            bool trovato = false;
            // A null or empty pattern matches nothing, unlike FilterByText, which keeps
            // everything.
            if (!string.IsNullOrEmpty(pSubjectTypeAndCode))
            {
                // ToLower uses the current culture, so matches can differ between cultures.
                string pSubjectTypeAndCodeLower = pSubjectTypeAndCode.ToLower(); //pattern
                //case insensitive
                if (!string.IsNullOrEmpty(pSf.SubjectTypeAndCode))
                {
                    // Checks the code first and the description only if the code does not contain
                    // the pattern.
                    trovato = pSf.SubjectTypeAndCode.ToLower().Contains(pSubjectTypeAndCodeLower);
                }
                if (!trovato)
                {
                    if (!string.IsNullOrEmpty(pSf.Description))
                    {
                        trovato = pSf.Description.ToLower().Contains(pSubjectTypeAndCodeLower);
                    }
                }
            }
            return trovato;
        }

        /// <summary>
        /// Ordina gli elementi della lista in ordine di codice
        /// </summary>
        /// <param name="pIgnoreCase">Indica se ignorare o meno la distinzione tra maiuscolo e minuscolo</param>
        public void SortByCode(bool pIgnoreCase)
        {
            // Quadratic exchange sort. It is not stable, so items with equal codes can change
            // order. String.Compare puts null codes first.
            for (int i = 0; i < Count - 1; i++)
            {
                for (int j = i + 1; j < Count; j++)
                {
                    SoggettoFatturante curr = this[i];
                    SoggettoFatturante next = this[j];
                    int compareResult = String.Compare(curr.MnemonicCode, next.MnemonicCode, pIgnoreCase);
                    if (compareResult > 0)
                    {
                        this[i] = next;
                        this[j] = curr;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Classe di informazioni sui soggetti fatturanti 
    /// </summary>
    [Serializable]
    public class SoggettoFatturante : MasterDataComp, IStatus, IMasterDataEntity, IMasterDataEntityPoperties
    {
        /// <summary>
        /// Type descriptor for invoice-issuing subjects.
        /// </summary>
        public const string DESCRITTORE = "01";

        private InvoiceIssuerDocumentData _documentData = new InvoiceIssuerDocumentData();
        public ListOfInvoiceIssuerOperator _operatori = new ListOfInvoiceIssuerOperator();
        public InvoiceIssuerBillingData _billingdata = new InvoiceIssuerBillingData();
        private Hashtable _extendedProp = new Hashtable(); //proprietà estese

        public InvoiceIssuerData _invoiceIssuerData = new InvoiceIssuerData();

        #region new logic

        /// <summary>
        /// The flag itself plus whether the system supplied it; read GestStudioDefined before
        /// trusting GestioneTitolariCostiRicavi.
        /// </summary>
        private bool _gestioneTitolariCostiRicavi;
        private bool _gestStudioDefined; //indica se è stato specificato il parametro gestioneTitolariCostiRicavi da sistema, 
        //usato per far comparire l'ultima tab se è stato specificato a true, oppure forzare a false se non è stato specificato

        public bool GestioneTitolariCostiRicavi
        {
            get
            {
                return _gestioneTitolariCostiRicavi;
            }
            set
            {
                _gestioneTitolariCostiRicavi = value;
            }
        }

        public bool GestStudioDefined
        {
            get
            {
                return _gestStudioDefined;
            }
            set
            {
                _gestStudioDefined = value;
            }
        }

        #endregion

        /// <summary>
        /// Used only by DataCessazione; Disabled, DataDisabilitazione and Disabilitato read
        /// _invoiceIssuerData.Disabled instead, so the two dates are stored apart.
        /// </summary>
        protected Disabling _disabling = new Disabling();
        protected StatusEnum _statusInvoiceIssuer = StatusEnum.unchanged;

        protected bool _placeHolder = false;

        /// <summary>
        /// Operatori del soggetto fatturante
        /// </summary>
        public ListOfInvoiceIssuerOperator Operators
        {
            get { return _operatori; }
        }

        public bool PlaceHolder
        {
            get { return _placeHolder; }
            set { _placeHolder = value; }
        }

        private NullableInt _serialId = new NullableInt();

        private long _dataum;

        private EntityLockStatusEnum _entityLockStatus;

        /// <summary>
        /// Start-of-validity date of the cached invoice issuer row, separate from the inherited
        /// validity range.
        /// </summary>
        private NullableDatetime _dataInizioValiditaEntity = new NullableDatetime(); //dal 17/03/09 data inizio validità della cache della tabella InvoiceIssuer

        public SoggettoFatturante()
        {
        }

        public SoggettoFatturante(MasterDataEx pMasterDataEx) : base()
        {
            // Only MasterDataEx fields are copied; addresses, operators and role flags start empty
            // or at defaults.
            MasterDataEx.CopyTo(pMasterDataEx, this);
        }

        public SoggettoFatturante(MasterDataComp pMasterDataComp) : this((MasterDataEx)pMasterDataComp)
        {
            // Each address is cloned so the new issuer does not share address objects with the
            // source.
            foreach (Address address in pMasterDataComp._addresses)
            {
                _addresses.Add(address.Clone());
            }
        }

        /// <summary>
        /// Informazioni di disabilitazione
        /// </summary>
        public Disabling Disabled
        {
            get { return _invoiceIssuerData.Disabled; }
        }

        /// <summary>
        /// Informazioni documentali
        /// </summary>
        public InvoiceIssuerDocumentData DocumentData
        {
            get { return _documentData; }
        }

        /// <summary>
        /// Data disabilitazione
        /// </summary>
        public DateTime? DataDisabilitazione
        {
            set { Disabled.DisabledDate = value; }
            get { return Disabled.DisabledDate; }
        }

        /// <summary>
        /// Indica se il soggetto fatturante è disabilitato
        /// </summary>
        public bool Disabilitato
        {
            set { Disabled.Disabled = value; }
            get { return Disabled.Disabled; }
        }

        /// <summary>
        /// Indicatore di stato
        /// </summary>
        public StatusEnum StatusInvoiceIssuer
        {
            set { _statusInvoiceIssuer = value; }
            get { return _statusInvoiceIssuer; }
        }

        /// <summary>
        /// Indica se ci sono variazioni rispetto al dato caricato
        /// </summary>
        public bool IsModified
        {
            get
            {
                bool result = false;
                // The issuer counts as changed if its own status, any operator, any operator's
                // cost/revenue status or any address has changed. StatusInvoiceIssuer is not
                // checked.
                result = ((_status != StatusEnum.undefined) && (_status != StatusEnum.unchanged));
                if (!result)
                {
                    result = (_operatori.IsModified);
                }
                if (!result)
                {
                    result = (_operatori.IsTcrModified);
                }
                if (!result)
                {
                    result = (_addresses.IsModified);
                }
                return result;
            }
        }
        /// <summary>
        /// Restituisce la posizione di un operatore all'interno della collezione degli operatori, o -1 se non la trova
        /// </summary>
        public int FindOperatorePos(string pId)
        {
            bool trovato = false;
            int i;
            for (i = 0; i < _operatori.Count && !trovato; i++)
            {
                // Case-insensitive match on username; a null operator username or a null pId
                // throws.
                if (((OperatoreGestioneStudio)_operatori[i]).Username.ToLower() == pId.ToLower())
                {
                    trovato = true;
                    break;
                }
            }
            if (trovato)
            {
                return i;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Restituisce un operatore dalla propria collezione, partendo dall'username, o null se non lo trova
        /// </summary>
        public InvoiceIssuerOperator FindOperatore(string pId)
        {
            int key = FindOperatorePos(pId);

            if (key >= 0)
            {
                return (InvoiceIssuerOperator)_operatori[key];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Restituisce la solo lista degli operatori titolari per costi e ricavi
        /// </summary>
        public TitolariCostiRicavi GetTitolariCostiRicavi()
        {
            // Keeps only operators flagged TitolareCostiRicavi, in list order; the operators
            // themselves are shared.
            TitolariCostiRicavi tcrlist = new TitolariCostiRicavi();

            foreach (InvoiceIssuerOperator invoiceIssuerOperator in _operatori)
            {
                if (invoiceIssuerOperator.TitolareCostiRicavi)
                {
                    tcrlist.Add(invoiceIssuerOperator);
                }
            }
            return tcrlist;
        }

        #region Members of IExtendedProp

        /// <summary>
        /// Lista di proprietà aggiuntive di un class agent
        /// </summary>
        public Hashtable ExtendedProp
        {
            get { return _extendedProp; }
        }

        /// <summary>
        /// Restituisce o imposta il numero progressivo di invio dati
        /// </summary>
        public int? SerialId
        {
            set { _serialId.Set(value); }
            get { return _serialId.Get(); }
        }

        #endregion


        /// <summary>
        /// Retituisce o imposta la data di inizio validità del soggetto
        /// </summary>
        public DateTime? DataInizioValiditaEntity
        {
            set { _dataInizioValiditaEntity.Set(value); }
            get { return _dataInizioValiditaEntity.Get(); }
        }

        /// <summary>
        /// Retituisce o imposta la data di cessazione del soggetto
        /// </summary>
        public DateTime? DataCessazione
        {
            set { _disabling.DisabledDate = value; }
            get { return _disabling.DisabledDate; }
        }

        public DateTime? DataUltimaModifica
        {
            // Stored as a long through _Date, so the property round-trips through that encoding
            // instead of keeping a DateTime.
            set { _dataum = _Date.Set(value); }
            get { return _Date.Get(_dataum); }
        }

        public EntityLockStatusEnum LockStatus
        {
            set { _entityLockStatus = value; }
            get { return _entityLockStatus; }
        }

        #region ICloneable Members

        /// <summary>
        /// Hides the MasterDataComp Clone; the whole issuer, operators and addresses included, is
        /// deep copied.
        /// </summary>
        public new object Clone()
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ichkListingBifForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ibichkListingMemStream = new System.IO.MemoryStream();
            ichkListingBifForm.Serialize(ibichkListingMemStream, this);
            ibichkListingMemStream.Flush();
            ibichkListingMemStream.Position = 0;
            return (SoggettoFatturante)ichkListingBifForm.Deserialize(ibichkListingMemStream);
        }

        #endregion

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(ToStringFormatter.ClassBegin("SoggettoFatturante"));
            sb.Append(base.ToString());

            sb.Append(ToStringFormatter.Item("StatusInvoiceIssuer", StatusInvoiceIssuer));

            sb.Append(ToStringFormatter.ListBegin("operatori"));
            foreach (InvoiceIssuerOperator io in _operatori)
            {
                sb.Append(io.ToString());
            }
            sb.Append(ToStringFormatter.ListEnd());

            sb.Append(ToStringFormatter.ClassEnd());
            return sb.ToString();
        }
    }
    #endregion

    /// <summary>
    /// Oggetto dei parametri di inserimento di un soggetto fatturante
    /// </summary>
    [Serializable]
    public class InsertInvoiceIssuerParams
    {

        /// <summary>
        /// How Insert behaves when the base subject already exists.
        /// </summary>
        public enum InsertBehaviorOnMasterDataAlreadyPresentEnum
        {
            no,
            updateMasterdata,
            skipUpdateMasterdata
        }

        private InsertBehaviorOnMasterDataAlreadyPresentEnum _insertBehaviorOnMasterDataAlreadyPresent;
        /// <summary>
        /// Attributo che indica il comportamento della funzione di Insert se l'entità base è già presente a sistema
        /// </summary>
        public InsertBehaviorOnMasterDataAlreadyPresentEnum InsertBehaviorOnMasterDataAlreadyPresent
        {
            set { _insertBehaviorOnMasterDataAlreadyPresent = value; }
            get { return _insertBehaviorOnMasterDataAlreadyPresent; }
        }

        public DataUpdateParam MasterDataUpdateParam = new DataUpdateParam();
        public DataUpdateParam LinkedMasterDataUpdateParam = new DataUpdateParam();

        /// <summary>
        /// Operators and customers are inserted unless turned off.
        /// </summary>
        private bool _insertOperators = true;
        public bool InsertOperators
        {
            set { _insertOperators = value; }
            get { return _insertOperators; }
        }

        private bool _baseforceInsert;
        /// <summary>
        /// Opera un insert o un update in base a che la chiave è presente o meno
        /// </summary>
        public bool BaseForceInsertOrUpdate
        {
            set
            {
                _baseforceInsert = value;
            }
            get
            {
                return _baseforceInsert;
            }
        }

        private bool _insertCustomers = true;
        public bool InsertCustomers
        {
            set { _insertCustomers = value; }
            get { return _insertCustomers; }
        }
    }

    /// <summary>
    /// Classe che contiene i parametri per la update del soggetto fatturante
    /// </summary>
    [Serializable]
    public class InvoiceIssuerUpdateParams
    {
        #region Definizioni

        public enum UpdateTypeEnum
        {
            normal, //aggiornamento in modalità normale
            changeLockStatus
        }

        #endregion

        public DataUpdateParam MasterDataUpdateParam;
        public DataUpdateParam LinkedDataUpdateParam;

        /// <summary>
        /// Tipo di aggiornamento
        /// </summary>
        private UpdateTypeEnum _updateType;
        public UpdateTypeEnum UpdateType { get { return _updateType; } }

        #region Costruttori

        /// <summary>
        /// With this constructor both DataUpdateParam fields stay null.
        /// </summary>
        public InvoiceIssuerUpdateParams(UpdateTypeEnum updateType)
        {
            _updateType = updateType;
        }

        public InvoiceIssuerUpdateParams(UpdateTypeEnum updateType,
            DataUpdateParam pMasterDataUpdateParam,
            DataUpdateParam pLinkedDataUpdateParam) : this(updateType)
        {
            // Both parameters are copied through the DataUpdateParam copy constructor, so later
            // changes by the caller do not reach these params.
            this.MasterDataUpdateParam = new DataUpdateParam(pMasterDataUpdateParam);
            this.LinkedDataUpdateParam = new DataUpdateParam(pLinkedDataUpdateParam);
        }

        #endregion
    }

    /// <summary>
    /// Parametri per la serverAction dei campi personalizzati di aggiorna soggetto fatturante
    /// Si sarebbe potuto optare per un dictionary ma crea problemi nel binding dell'oggetto
    /// </summary>
    [Serializable]
    public class InvoiceIssuerSAUpdateFieldParam
    {
        /// <summary>
        /// Names the fields a custom update may touch; any field missing from _settings falls back
        /// to Default.
        /// </summary>
        public enum FieldEnum
        {
            gestiscetitolaricostiricavi,
            disabilitato,
            datacessazione,
            datainiziovalidita,
            datadisabiilitazione,
            codlistino,
            numerorea,
            numregimprese,
            provcciaa,
            soggettoinliquidazione,
            capitalesociale,
            logo,
            tariffarioprofessionale,
            percentualeimponibile,
            ritenutaacconto,
            minimofatturabile,
            tipodocumento,
            fatturaazero,
            travasocontabilita,
            idindirizzoinstampa,
            contributointegrativo, 
            over3000
        }

        private bool _default;
        private Hashtable _settings = new Hashtable();

        /// <summary>
        /// Se true default imposta tutti i valori non specificati come true se false false
        /// </summary>
        public InvoiceIssuerSAUpdateFieldParam(bool pDefault)
        {
            _default = pDefault;
        }

        /// <summary>
        /// Imposta il valore dei campi non specificati
        /// </summary>
        public bool Default
        {
            get { return _default; }
            set { _default = value; }
        }

        /// <summary>
        /// Restituisce il valore del campo
        /// </summary>
        public bool GetValue(FieldEnum pKey)
        {
            if (_settings.ContainsKey(pKey))
            {
                return (bool)_settings[pKey];
            }
            else
            {
                return _default;
            }
        }

        /// <summary>
        /// Imposta il valore del campo
        /// </summary>
        public void SetValue(FieldEnum pKey, bool pValue)
        {
            // Remove then Add works as an overwrite, because Hashtable.Add throws on a key that
            // already exists.
            _settings.Remove(pKey);
            _settings.Add(pKey, pValue);
        }
    }
}
