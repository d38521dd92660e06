/*
 * Defines serializable data carriers for querying and describing deadline work, deadline and
 * charge types, open items ("Sospeso") with their movements and query filters, a DataTable of
 * practice rows with per-id field lookups, and a tree that indexes template, activity and task
 * ids. Most classes only hold values. Nullable numbers, dates and flags are kept in NullableInt,
 * NullableDatetime and NullableBool wrappers that the properties read and write through Get and
 * Set. Dates in the Sospeso classes are stored as tick counts. A BaseIdStructureTree is rooted at
 * a template node, filled through AddIndex, tested with PartiallyContains and flattened back into
 * BaseIdStructure entries with GetAsList.
 */
using System;
using System.Collections;
using System.Data;
using System.ServiceModel;
using System.Runtime.Serialization;
namespace VALLAREX.Cosmo.Interop
{
    //*****************************************************************************
    /// <summary>
    /// Parametri per la ricerca dei lavori in scadenza
    /// </summary>
    [Serializable]
    public class LavoriInScadenzaQry
    {
        /// <summary>
        /// These selection flags are independent booleans that default to false; the class does not
        /// check them against each other, so any combination (for example both scaduti and
        /// nonScaduti set) can be stored.
        /// </summary>
        private bool _tipoOperativa;
        private bool _tipoNormativa;
        private bool _scaduti;
        private bool _nonScaduti;
        private bool _tutti;
        private bool _inScadenza;
        /// <summary>
        /// The number of days is kept as a string, exactly as assigned; nothing in this class
        /// parses or checks it.
        /// </summary>
        private string _inScadenzaGiorni;
        /// <summary>
        /// Each wrapper is created here and never replaced in this class, so the int?, DateTime?
        /// and bool? properties can call Get and Set on it without a null check.
        /// </summary>
        private NullableInt _annoDa = new NullableInt();
        private NullableInt _annoA = new NullableInt();
        private string _nrPraticaDa;
        private string _nrPraticaA;
        private string _soggettoFatturante;
        private string _titolareCostiRicavi;
        private string _titolareMandato;
        private string _idResponsabile;
        private string _codiceUIC;
        private string _idCliente;
        private NullableInt _idPratica = new NullableInt();
        private NullableInt _idAttivita = new NullableInt();
        private NullableInt _idLavoro = new NullableInt();
        private string _idOperatore;
        private ArrayList _listPratiche = new System.Collections.ArrayList();
        private bool _statoDaIniziare;
        private bool _statoInCorso;
        private bool _statoConcluso;
        private NullableDatetime _scadenzaOperativaDa = new NullableDatetime();
        private NullableDatetime _scadenzaOperativaA = new NullableDatetime();
        private NullableDatetime _scadenzaFiscaleDa = new NullableDatetime();
        private NullableDatetime _scadenzaFiscaleA = new NullableDatetime();
        private bool _nonRilevante;
        private NullableBool _LavoroDiRiferimento = new NullableBool();
        private bool _clientecessato;
        private string _codiceTipoScadenza;
        private string _codiceTipoCarica;
        /// <summary>
        /// This one wrapper backs both IdModelloRif and the obsolete string property ModelloRif, so
        /// writing either one changes what the other returns.
        /// </summary>
        private NullableInt _modelloRIf = new NullableInt();

        #region constructor
        public LavoriInScadenzaQry()
        {
        }

        #endregion

        #region public properties
		public bool TipoOperativa
		{
			get { return _tipoOperativa; }
			set { _tipoOperativa = value; }
		}
		public bool TipoNormativa
		{
			get { return _tipoNormativa; }
			set { _tipoNormativa = value; }
		}
		public bool LavoriScaduti
		{
			get { return _scaduti; }
			set { _scaduti = value; }
		}
		public bool LavoriNonScaduti
		{
			get { return _nonScaduti; }
			set { _nonScaduti = value; }
		}
		public bool LavoriTutti
		{
			get { return _tutti; }
			set { _tutti = value; }
		}
		public bool LavoriInScadenza
		{
			get { return _inScadenza; }
			set { _inScadenza = value; }
		}
        public string LavoriInScadenzaGiorni
        {
            get { return _inScadenzaGiorni; }
            set { _inScadenzaGiorni = value; }
        }
        public int? AnnoDa
        {
            get { return _annoDa.Get(); }
            set { _annoDa.Set(value); }
        }
        public int? AnnoA
        {
            get { return _annoA.Get(); }
            set { _annoA.Set(value); }
        }
		public string NrPraticaDa
		{
			get { return _nrPraticaDa; }
			set { _nrPraticaDa = value; }
		}
		public string NrPraticaA
		{
			get { return _nrPraticaA; }
			set { _nrPraticaA = value; }
		}
		public string SoggettoFatturante
		{
			get { return _soggettoFatturante; }
			set { _soggettoFatturante = value; }
		}
		public string TitolareCostiRicavi
		{
			get { return _titolareCostiRicavi; }
			set { _titolareCostiRicavi = value; }
		}
		public string TitolareMandato
		{
			set { _titolareMandato = value; }
			get { return _titolareMandato; }
		}
		public string CodiceUIC
		{
			set { _codiceUIC = value; }
			get { return _codiceUIC; }
		}
		public string IdCliente
		{
			get { return _idCliente; }
			set { _idCliente = value; }
		}
		public int? IdPratica
		{
			get { return _idPratica.Get(); }
			set { _idPratica.Set(value); }
		}
		public int? IdAttivita
		{
			get { return _idAttivita.Get(); }
			set { _idAttivita.Set(value); }
		}
		public int? IdLavoro
		{
			get { return _idLavoro.Get(); }
			set { _idLavoro.Set(value); }
		}                
        public string IdOperatore
        {
            get { return _idOperatore; }
            set { _idOperatore = value; }
        }
        public int? IdModelloRif
        {
            get { return _modelloRIf.Get(); }
            set { _modelloRIf.Set(value); }
        }
        /// <summary>
        /// A string view over the same value that IdModelloRif exposes.
        /// </summary>
        [Obsolete]
        public string ModelloRif
        {
            get 
            { 
                // With no value the getter returns null; otherwise it returns the stored int as
                // text, for example 42 reads back as "42".
                if(!_modelloRIf.Get().HasValue)
                {
                    return null;
                }
                else
                    return _modelloRIf.Get().Value.ToString(); 
            }
            // The setter turns text into the stored int: null or "" clears the value, "abc" fails
            // TryParse and clears it, "0" parses but is also stored as no value, and "15" is
            // stored as 15.
            set
            {
                int? temp = null;
                if (!string.IsNullOrEmpty(value))
                {
                    int r=0;
                    // TryParse uses the current culture with integer style, so surrounding
                    // whitespace such as " 7 " is accepted, while a decimal like "7.5" is rejected
                    // and clears the value.
                    if (int.TryParse(value, out r))
                        if (r != 0) temp = r;
                }
                _modelloRIf.Set(temp);
            }
        }

        public bool StatoDaIniziare
        {
            get { return _statoDaIniziare; }
            set { _statoDaIniziare = value; }
        }
        public bool StatoInCorso
        {
            get { return _statoInCorso; }
            set { _statoInCorso = value; }
        }
        public bool StatoConcluso
        {
            get { return _statoConcluso; }
            set { _statoConcluso = value; }
        }
        public string IdResponsabile
        {
            get { return _idResponsabile; }
            set { _idResponsabile = value; }
        }
        public DateTime? ScadenzaOperativaDa
        {
            set { _scadenzaOperativaDa.Set(value); }
            get { return _scadenzaOperativaDa.Get(); }
        }
        public DateTime? ScadenzaOperativaA
        {
            set { _scadenzaOperativaA.Set(value); }
            get { return _scadenzaOperativaA.Get(); }
        }
        public DateTime? ScadenzaFiscaleDa
        {
            set { _scadenzaFiscaleDa.Set(value); }
            get { return _scadenzaFiscaleDa.Get(); }
        }
        public DateTime? ScadenzaFiscaleA
        {
            set { _scadenzaFiscaleA.Set(value); }
            get { return _scadenzaFiscaleA.Get(); }
        }
		public bool NonRilevante
		{
			set { _nonRilevante = value; }
			get { return _nonRilevante; }
		}
        /// <summary>
        /// A three-state flag: true, false, or null when nothing has been set, unlike the plain
        /// bool filters above.
        /// </summary>
        public bool? LavoroDiRiferimento
        {
            get { return _LavoroDiRiferimento.Get(); }
            set { _LavoroDiRiferimento.Set(value); }
        }
		/// <summary>
		/// The public name differs from the backing field; both refer to the same single flag.
		/// </summary>
		public bool ClientiCessati
		{
			set { _clientecessato= value; }
			get { return _clientecessato; }
		}

        public string CodiceTipoScadenza
        {
            get { return _codiceTipoScadenza; }
            set { _codiceTipoScadenza = value; }
        }
        public string CodiceTipoCarica
        {
            get { return _codiceTipoCarica; }
            set { _codiceTipoCarica = value; }
        }
        #endregion
    }

    //*****************************************************************************
    [Serializable]
    public class TipoScadenza
    {
        private string _codicetiposcadenza;
        private string _descrizionetiposcadenza;
        /// <summary>
        /// Stored as a string rather than a bool; the class puts no limit on its values.
        /// </summary>
        private string _personalizzata;

        public string codicetiposcadenza
        {
            get { return _codicetiposcadenza; }
            set { _codicetiposcadenza = value; }
        }
        public string descrizionetiposcadenza
        {
            get { return _descrizionetiposcadenza; }
            set { _descrizionetiposcadenza = value; }
        }
        public string personalizzata
        {
            get { return _personalizzata; }
            set { _personalizzata = value; }
        }
    }

    //*****************************************************************************
    [Serializable]
    public class TipoRicorrenza
    {
        private string _tiporicorrenza;
        private string _descrizione;

        public string tiporicorrenza
        {
            get { return _tiporicorrenza; }
            set { _tiporicorrenza = value; }
        }
        public string descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
    }

    //*****************************************************************************
    [Serializable]
    public class TipoCarica
    {
        private string _codicetipoCarica;
        private string _descrizionetipoCarica;

        public string codicetipoCarica
        {
            get { return _codicetipoCarica; }
            set { _codicetipoCarica = value; }
        }
        public string descrizionetipoCarica
        {
            get { return _descrizionetipoCarica; }
            set { _descrizionetipoCarica = value; }
        }
    }
    
    //*****************************************************************************
    [Serializable]
    public class LavoriInScadenzaStudio
    {
        private int _id;
        private string _codicetiposcadenza;
        /// <summary>
        /// The two dates may be absent and read back as null, while the plain int fields below fall
        /// back to 0 when never set.
        /// </summary>
        private NullableDatetime _datascadenza = new NullableDatetime();
        private string _descrizionescadenza;
        private NullableDatetime _dataavviso = new NullableDatetime();
        private string _codcliente;
        private int _idanagrafica;
        private string _anagrafica2;
        private string _codicetipocarica;
        private string _descrizionetiposcadenza;
        private string _descrizionetipocarica;
        private string _descCliente;
        private string _personalizzata;
        private string _scadenzaricorrente;
        private string _tiporicorrenza;
        /// <summary>
        /// Cadenza, occurrence count and day of month are plain ints, so an unset value reads as 0
        /// and cannot be told apart from an explicit 0.
        /// </summary>
        private int _cadenza;
        private int _numerooccorrenze;
        private int _giornodelmese;
        private string _giornodellasettimana;
        /// <summary>
        /// Each on/off flag is stored apart from its matching nrgiorni day count; nothing here ties
        /// a flag to its count.
        /// </summary>
        private bool _inserimentoimpegni;
        private bool _generazioneavvisi;
        private bool _generazioneemail;
        private int _nrgiorniimpegno;
        private int _nrgiorniavviso;
        private int _nrgiorniemail;
        /// <summary>
        /// The only nullable id in this class, so a missing master deadline reads as null rather
        /// than 0.
        /// </summary>
        private NullableInt _idscadenzamaster = new NullableInt();

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string codicetiposcadenza
        {
            get { return _codicetiposcadenza; }
            set { _codicetiposcadenza = value; }
        }
        public DateTime? datascadenza
        {
            get { return _datascadenza.Get(); }
            set { _datascadenza.Set(value); }
        }
        public string descrizionescadenza
        {
            get { return _descrizionescadenza; }
            set { _descrizionescadenza = value; }
        }
        public DateTime? dataavviso
        {
            get { return _dataavviso.Get(); }
            set { _dataavviso.Set(value); }
        }
        public int idanagrafica
        {
            get { return _idanagrafica; }
            set { _idanagrafica = value; }
        }

        public string codcliente
        {
            get { return _codcliente; }
            set { _codcliente = value; }
        }
        public string anagrafica2
        {
            get { return _anagrafica2; }
            set { _anagrafica2 = value; }
        }
        public string codicetipocarica
        {
            get { return _codicetipocarica; }
            set { _codicetipocarica = value; }
        }
        public string descrizionetiposcadenza
        {
            get { return _descrizionetiposcadenza; }
            set { _descrizionetiposcadenza = value; }
        }
        public string descrizionetipocarica
        {
            get { return _descrizionetipocarica; }
            set { _descrizionetipocarica = value; }
        }
        public string descCliente
        {
            get { return _descCliente; }
            set { _descCliente = value; }
        }
        public string personalizzata
        {
            get { return _personalizzata; }
            set { _personalizzata = value; }
        }
        public string scadenzaricorrente
        {
            get { return _scadenzaricorrente; }
            set { _scadenzaricorrente = value; }
        }
        public string tiporicorrenza
        {
            get { return _tiporicorrenza; }
            set { _tiporicorrenza = value; }
        }
        public int cadenza
        {
            get { return _cadenza; }
            set { _cadenza = value; }
        }
        public int numerooccorrenze
        {
            get { return _numerooccorrenze; }
            set { _numerooccorrenze = value; }
        }
        public int giornodelmese
        {
            get { return _giornodelmese; }
            set { _giornodelmese = value; }
        }
        public string giornodellasettimana
        {
            get { return _giornodellasettimana; }
            set { _giornodellasettimana = value; }
        }
        public bool inserimentoimpegni
        {
            get { return _inserimentoimpegni; }
            set { _inserimentoimpegni = value; }
        }
        public bool generazioneavvisi
        {
            get { return _generazioneavvisi; }
            set { _generazioneavvisi = value; }
        }
        public bool generazioneemail
        {
            get { return _generazioneemail; }
            set { _generazioneemail = value; }
        }
        public int nrgiorniimpegno
        {
            get { return _nrgiorniimpegno; }
            set { _nrgiorniimpegno = value; }
        }
        public int nrgiorniavviso
        {
            get { return _nrgiorniavviso; }
            set { _nrgiorniavviso = value; }
        }
        public int nrgiorniemail
        {
            get { return _nrgiorniemail; }
            set { _nrgiorniemail = value; }
        }
        public int? idscadenzamaster
        {
            get { return _idscadenzamaster.Get(); }
            set { _idscadenzamaster.Set(value); }
        }
    }

    //*****************************************************************************
    [Serializable]
    public class Sospeso
    {
        /// <summary>
        /// Tipo is a plain string property, and nothing in the class checks that it holds one of
        /// these three codes.
        /// </summary>
        public const string TIPO_ANNOTAZIONE = "A";
        public const string TIPO_ENTRATADOC = "E";
        public const string TIPO_USCITADOC = "U";

        private int _idsospeso;
        private string _idcliente;
        private string _codcliente;
        private string _desccliente;
        private string _username;
        private string _tipo;
        private string _oggetto;
        /// <summary>
        /// Dates are stored as tick counts. A Sospeso whose dates were never set reads back
        /// DateTime.MinValue, because new DateTime(0) is midnight of 1 January of year 1.
        /// </summary>
        private long _dataapertura;
        private long _datachiusura;
        private NullableInt _idpratica = new NullableInt();
        /// <summary>
        /// Never initialised, so a new Sospeso starts as unchanged (0).
        /// </summary>
        private StatusEnum _status;
        private string _allegato;
        /// <summary>
        /// An untyped list created empty; the setter can replace it with another list or with null.
        /// </summary>
        private ArrayList _comunicazioni = new ArrayList();

        public Sospeso()
        {
        }

        /// <summary>
        /// Numbered change states for a Sospeso, with locked as an extra state next to the usual
        /// unchanged, updated, inserted and deleted.
        /// </summary>
        public enum StatusEnum
        {
            unchanged = 0,
            updated = 1,
            inserted = 2,
            deleted = 3,
            locked = 4,
        }

        //--- properties
        public int idSospeso
        {
            get { return _idsospeso; }
            set { _idsospeso = value; }
        }
        public ArrayList Comunicazioni
        {
            get { return _comunicazioni; }
            set { _comunicazioni = value; }
        }
        public string IdCliente
        {
            get { return _idcliente; }
            set { _idcliente = value; }
        }
        public string CodCliente
        {
            get { return _codcliente; }
            set { _codcliente = value; }
        }
        public string DescCliente
        {
            get { return _desccliente; }
            set { _desccliente = value; }
        }
        public string Allegato
        {
            get { return _allegato; }
            set { _allegato = value; }
        }
        public string Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }
        public string Oggetto
        {
            get { return _oggetto; }
            set { _oggetto = value; }
        }
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }
        public DateTime DataApertura
        {
            // Each read builds a new DateTime from the ticks, and the setter keeps only the ticks,
            // so the DateTimeKind of the assigned value is lost and comes back as Unspecified.
            get { return new DateTime(_dataapertura); }
            set { _dataapertura = value.Ticks; }
        }
        public DateTime DataChiusura
        {
            get { return new DateTime(_datachiusura); }
            set { _datachiusura = value.Ticks; }
        }
        public int? IdPratica
        {
            get { return _idpratica.Get(); }
            set { _idpratica.Set(value); }
        }
        public StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    //------------------------------------------------------------------------------
    [Serializable]
    public class QrySospeso : ICloneable
    {
        private string _idstudio;
        private string _idcliente;
        private string _tipo;
        /// <summary>
        /// The four range bounds are kept as ticks; any bound left unset reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        private long _dataaperturada;
        private long _datachiusurada;
        private long _dataaperturaa;
        private long _datachiusuraa;
        private string _username;
        /// <summary>
        /// Both lists start empty. Clone gives the copy its own lists, so adding to one query's
        /// lists does not change the other's.
        /// </summary>
        private ArrayList _sospesiid = new ArrayList();
        private ArrayList _OperatoriPratiche = new ArrayList();
        private NullableInt _praticaid = new NullableInt();
        private string _customerId;
        /// <summary>
        /// Defaults to opened (0) when not set.
        /// </summary>
        private StatusEnum _status;

        #region constructor
        public QrySospeso()
        {
        }
        #endregion

        /// <summary>
        /// Filters by open state; all (2) selects both opened and closed items.
        /// </summary>
        public enum StatusEnum
        {
            opened = 0,
            closed = 1,
            all = 2,
        }

        #region properties

        public ArrayList SospesiId
        {
            get { return _sospesiid; }
            set { _sospesiid = value; }
        }
        public ArrayList OperatoriPratiche
        {
            get { return _OperatoriPratiche; }
            set { _OperatoriPratiche = value; }
        }
        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
        }
        public string IdCliente
        {
            get { return _idcliente; }
            set { _idcliente = value; }
        }
        public DateTime DataAperturaDa
        {
            get { return new DateTime(_dataaperturada); }
            set { _dataaperturada = value.Ticks; }
        }
        public DateTime DataAperturaA
        {
            get { return new DateTime(_dataaperturaa); }
            set { _dataaperturaa = value.Ticks; }
        }
        public DateTime DataChiusuraDa
        {
            get { return new DateTime(_datachiusurada); }
            set { _datachiusurada = value.Ticks; }
        }
        public DateTime DataChiusuraA
        {
            get { return new DateTime(_datachiusuraa); }
            set { _datachiusuraa = value.Ticks; }
        }
        public string Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }
        public StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public int? PraticaId
        {
            get { return _praticaid.Get(); }
            set { _praticaid.Set(value); }
        }
        public string CustomerId
        {
            get { return _customerId; }
            set { _customerId = value; }
        }
        #endregion

        #region metodi public

        /// <summary>
        /// Builds a copy that can be changed without affecting the original. MemberwiseClone copies
        /// every field, which is enough for the strings, longs and the enum, but the list and
        /// wrapper fields would otherwise be shared between the two objects.
        /// </summary>
        public object Clone()
        {
            QrySospeso copy = (QrySospeso)this.MemberwiseClone();

            // ArrayList.Clone is shallow: the copy gets its own list, but the element objects stay
            // shared. A null list stays null.
            copy._sospesiid = _sospesiid == null ? null : (ArrayList)_sospesiid.Clone();
            copy._OperatoriPratiche = _OperatoriPratiche == null ? null : (ArrayList)_OperatoriPratiche.Clone();
            // A fresh wrapper is made so that setting PraticaId on the copy cannot change the
            // original; if the original's wrapper is null, the copy still gets an empty one
            // instead of null.
            copy._praticaid = new NullableInt();
            if (_praticaid != null)
                copy._praticaid.Set(_praticaid.Get());

            return copy;
        }

        #endregion
    }

    //------------------------------------------------------------------------------
    [Serializable]
    public class MovimentoSospeso
    {
        private int _id;
        private int _sospesoId;
        private string _operatoreUsername;
        private long _data;
        private string _descrizione;
        private string _contatto;
        /// <summary>
        /// Defaults to unchanged (0). This enum has no locked member, unlike Sospeso.StatusEnum.
        /// </summary>
        private StatusEnum _status;

        public MovimentoSospeso()
        {
        }

        public enum StatusEnum
        {
            unchanged = 0,
            updated = 1,
            inserted = 2,
            deleted = 3,
        }

        //--- properties
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int IdSospeso
        {
            get { return _sospesoId; }
            set { _sospesoId = value; }
        }
        public string OperatoreUsername
        {
            get { return _operatoreUsername; }
            set { _operatoreUsername = value; }
        }
        public DateTime Data
        {
            get { return new DateTime(_data); }
            // Only the tick count is kept, so the DateTimeKind is dropped. The comparison only
            // skips the write when the ticks are already equal; the stored value ends up the same
            // either way.
            set { if (value.Ticks != _data) _data = value.Ticks; }
        }
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
        public string Contatto
        {
            get { return _contatto; }
            set { _contatto = value; }
        }
        public StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    //------------------------------------------------------------------------------
    [Serializable]
    public class MovimentoSospesoQry
    {
        /// <summary>
        /// Both filters may be absent; an unset id reads as null.
        /// </summary>
        private NullableInt _id = new NullableInt();
        private NullableInt _idSospeso = new NullableInt();

        #region public properties
        public int? Id
        {
            set { _id.Set(value); }
            get { return _id.Get(); }
        }
        public int? IdSospeso
        {
            set { _idSospeso.Set(value); }
            get { return _idSospeso.Get(); }
        }        
        #endregion
    }

    //------------------------------------------------------------------------------
    [Serializable]
    [System.Xml.Serialization.XmlSchemaProvider("GetDataTableSchema")]
    public class PracticeData : DataTable
    {
        /// <summary>
        /// Column names used by the lookup helpers below. GetPracticeData writes the literal "id"
        /// in its filter, which is the same text as FLD_ID.
        /// </summary>
        public const string FLD_ID = "id";
        public const string FLD_RESPONSABILE = "responsabileusername";
        public const string FLD_INVOICEISSUERID = "idsoggettofatturante";
        public const string FLD_CUSTOMERID = "idcliente";
        public const string FLD_YEAR = "anno";
        public const string FLD_NR = "nr";

        /// <summary>
        /// The XmlSchemaProvider attribute on the class finds this method by its name, so renaming
        /// it breaks the schema lookup. It simply returns the standard DataTable schema.
        /// </summary>
        public static System.Xml.Schema.XmlSchemaComplexType GetDataTableSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
        {
            return System.Data.DataTable.GetDataTableSchema(schemaSet);
        }
        /// <summary>
        /// The serialization constructor that binary deserialization of a DataTable subclass calls;
        /// without it the type cannot be rebuilt from a stream.
        /// </summary>
        protected PracticeData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// The parameterless constructor names the table "Pratiche"; the other constructor lets the
        /// caller choose the name.
        /// </summary>
        public PracticeData()
            : base("Pratiche")
        {
        }

        public PracticeData(String tablename) : base(tablename)
        {        
        }

        /// <summary>
        /// Builds a Select filter such as "id = 7" and returns the first matching row, or null when
        /// none matches. Every public lookup below goes through here. DataTable.Select throws if
        /// the table has no id column.
        /// </summary>
        public DataRow GetPracticeData(int pId)
        {
            DataRow[] rows = Select("id = " + pId);
            if (rows.Length > 0)
                return rows[0];
            return null;            
        }

        /// <summary>
        /// Returns null only when no row has the id. The direct cast means the column must hold a
        /// string; a DBNull value makes the cast throw InvalidCastException.
        /// </summary>
        private string GetStringField(int pId, string pFieldName)
        {
            DataRow row = GetPracticeData(pId);
            if (row != null)
                return (string)row[pFieldName];
            return null;
        }

        /// <summary>
        /// Unboxing with (int) needs the stored value to be exactly Int32; a long, a short or
        /// DBNull throws. So null means that no row was found, never an empty field.
        /// </summary>
        private int? GetIntField(int pId, string pFieldName)
        {
            DataRow row = GetPracticeData(pId);
            if (row != null)
                return (int)row[pFieldName];
            return null;
        }

        /// <summary>
        /// Reads the column whose name AliasDefinition.ColNameGet returns for index 0; Alias1 to
        /// Alias3 use indexes 1 to 3 the same way.
        /// </summary>
        public string Alias(int pId)
        {
            return GetStringField(pId, AliasDefinition.ColNameGet(0));
        }
        public string Alias1(int pId)
        {
            return GetStringField(pId, AliasDefinition.ColNameGet(1));
        }
        public string Alias2(int pId)
        {
            return GetStringField(pId, AliasDefinition.ColNameGet(2));
        }
        public string Alias3(int pId)
        {
            return GetStringField(pId, AliasDefinition.ColNameGet(3));
        }
        public string Responsabile(int pId)
        {
            return GetStringField(pId, FLD_RESPONSABILE);
        }
        public string InvoiceIssuerId(int pId)
        {
            return GetStringField(pId, FLD_INVOICEISSUERID);
        }
        public string CustomerId(int pId)
        {
            return GetStringField(pId, FLD_CUSTOMERID);
        }
        /// <summary>
        /// Year and Nr return null only when no row has the id; otherwise they need an int value in
        /// the column.
        /// </summary>
        public int? Year(int pId)
        {
            return GetIntField(pId, FLD_YEAR);
        }
        public int? Nr(int pId)
        {
            return GetIntField(pId, FLD_NR);
        }
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// classe per la creazione di un terzo livello di indice sugli id di struttura della pratica
    /// in pratica l'idea è di creare un albero dell'organizzazione della pratica
    /// esempio
    /// - template 1
    ///     - activity 1
    ///         - task 1
    ///         - task 2
    ///     - activity 2
    ///         - task 1
    ///     - activity 3
    /// - template 2
    ///     - activity 4
    ///     - activity 5
    ///     - activity 6
    /// </summary>
    [Serializable]
    public class BaseIdStructureTree
    {
        /// <summary>
        /// The level decides how PartiallyContains and AddIndexI treat the node: template nodes
        /// hold activities, activity nodes hold tasks, and task nodes are leaves.
        /// </summary>
        private BaseIdStructure.IndexLevelEnum _indexLevel;
        private int _id;
        /// <summary>
        /// The child list. The Tree property returns this same list, so callers can add to it
        /// directly and skip the checks in AddIndex.
        /// </summary>
        private System.Collections.Generic.List<BaseIdStructureTree> _tree = new System.Collections.Generic.List<BaseIdStructureTree>();

        /// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="indexLevel">level of tree indexes</param>
        /// <param name="id">id of element as per level</param>
        public BaseIdStructureTree(BaseIdStructure.IndexLevelEnum indexLevel, int id)
        {
            // The level and id are stored without checks; a tree is only useful to AddIndex and
            // PartiallyContains when its root is at template level.
            _indexLevel = indexLevel;
            _id = id;
        }

        #region properties

        /// <summary>
        /// level of index of this instance
        /// </summary>
        public BaseIdStructure.IndexLevelEnum IndexLevel 
        { 
            get { return _indexLevel;}
            set { _indexLevel = value; }
        }
        /// <summary>
        /// id of element
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// collection of sub elements
        /// </summary>
        public System.Collections.Generic.List<BaseIdStructureTree> Tree { get { return _tree; } }
        #endregion

        /// <summary>
        /// look if a certain BaseIdStructure partially match this index structure
        /// this is usefull if you have to check if BaseIdStructure (the selection) is inside this BaseIdStructureTree (the whole structure)
        /// eg. selection of activity is inside a complete structure(template) 
        /// </summary>
        /// <param name="bis">structure to evaluate</param>
        /// <returns>true if a partial match is found</returns>
        public bool PartiallyContains(BaseIdStructure bis)
        {
            // Only a template-level root is searched; called on an activity or task node it
            // returns false without looking at bis.
            bool ret = false;

            if (IndexLevel == BaseIdStructure.IndexLevelEnum.template)
            {
                ret = PartiallyContainsI(this, bis);
            }
            return ret;
        }
        /// <summary>
        /// recursive part of this.PartiallyContains
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="bis"></param>
        /// <returns></returns>
        private bool PartiallyContainsI(BaseIdStructureTree tree, BaseIdStructure bis)
        {
            // Compares one tree level with the matching id in bis and goes down until bis's own
            // level is reached. Example: with tree template 1 → activity 4 → task 9, bis (1, 4,
            // activity level) matches template 1, goes down, and matches activity 4 → true; bis
            // (1, 5, task 9) finds no activity 5 → false. bis must have non-null ids down to its
            // level, because Nullable.Value throws InvalidOperationException on a null.
            bool ret = false;

            switch (tree.IndexLevel)
            {
                case BaseIdStructure.IndexLevelEnum.template:
                    if (tree.Id == bis.PracticeTemplateId.Value)
                    {
                        if (bis.IndexLevel == BaseIdStructure.IndexLevelEnum.template)
                        {
                            ret = true;
                        }
                        else 
                        {
                            // Stops at the first child that matches; children with other ids
                            // return false, so the loop keeps looking.
                            foreach (BaseIdStructureTree tree2 in tree.Tree)
                            {
                                ret = PartiallyContainsI(tree2, bis);
                                if (ret)
                                    break;
                            }
                        }
                    }
                    break;
                case BaseIdStructure.IndexLevelEnum.activity:
                    if (tree.Id == bis.ActivityId.Value)
                    {
                        if (bis.IndexLevel == BaseIdStructure.IndexLevelEnum.activity)
                        {
                            ret = true;
                        }
                        else
                        {
                            foreach (BaseIdStructureTree tree2 in tree.Tree)
                            {
                                ret = PartiallyContainsI(tree2, bis);
                                if (ret)
                                    break;
                            }
                        }
                    }
                    break;

                // Task nodes have no children, so an id match here is a full match.
                case BaseIdStructure.IndexLevelEnum.task:
                    if (tree.Id == bis.TaskId.Value)
                    {
                        ret = true;
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Numbered results; error is -1 so it can be told apart from the non-negative outcomes.
        /// </summary>
        public enum AddIndexResult
        {
            success = 0,
            error = -1,
            alreadyPresent = 1,
        }


        /// <summary>
        /// aggiunge un indice a un albero di indici (this)
        /// </summary>
        /// <param name="bid">BaseIdStructure da aggiungere a this</param>
        /// <returns>ritorno 1 se l'elemento è già presente</returns>
        public AddIndexResult AddIndex(BaseIdStructure bid)
        {
            // Starts as error, and only a bid that passes all three checks reaches AddIndexI. The
            // root must be a template node, bid must be at activity or task level (an empty or
            // template-level bid is refused), and bid's template id must be present and equal to
            // this.Id. Example: root template 1 and bid (1, 4, 9) → success; adding (1, 4, 9)
            // again → alreadyPresent; bid (2, 4, 9) → error.
            AddIndexResult ret = AddIndexResult.error;

            //errore : il BaseIdStructure passato non fa riferimento a nessun template
            if (this.IndexLevel != BaseIdStructure.IndexLevelEnum.template || bid.IndexLevel == BaseIdStructure.IndexLevelEnum.empty || bid.IndexLevel == BaseIdStructure.IndexLevelEnum.template)
                return AddIndexResult.error;

            //errore : l'id della struttura passato deve essere diverso da null
            if (!bid.PracticeTemplateId.HasValue)
                return AddIndexResult.error;

            //errore : la struttura deve corrispondere a this
            if (bid.PracticeTemplateId.Value != this.Id)
                return AddIndexResult.error;


            ret = AddIndexI(this, bid);

            return ret;
        }

        /// <summary>
        /// helper per this.AddIndex
        /// </summary>
        /// <param name="treeNodeParent">nodo padre di this</param>
        /// <param name="bid">parametro di aggiunta indice</param>
        /// <returns>risultato elaborazione</returns>
        private AddIndexResult AddIndexI(BaseIdStructureTree treeNodeParent, BaseIdStructure bid)
        {
            // Starts as alreadyPresent, which the default branch returns for a node at any other
            // level. The recursion follows which ids bid carries, not bid.IndexLevel.
            AddIndexResult ret = AddIndexResult.alreadyPresent;
            BaseIdStructureTree treeNode;

            switch (treeNodeParent.IndexLevel)
            {
                case BaseIdStructure.IndexLevelEnum.template:
                    // A missing activity node is created under the template before going down. An
                    // activity-level bid whose activity already exists still ends as success,
                    // because the activity branch sees no TaskId. Only a repeated task returns
                    // alreadyPresent.
                    if (bid.ActivityId.HasValue)
                    {
                        //cerco se esiste
                        treeNode = treeNodeParent.FindById(bid.ActivityId.Value);

                        if (treeNode == null)
                        {
                            treeNode = new BaseIdStructureTree(BaseIdStructure.IndexLevelEnum.activity, bid.ActivityId.Value);
                            treeNodeParent.Tree.Add(treeNode);
                        }

                        ret = AddIndexI(treeNode, bid);
                    }else 
                        //l'indice è stato aggiunto correttamente
                        ret = AddIndexResult.success;
                    break;
                case BaseIdStructure.IndexLevelEnum.activity:
                    if (bid.TaskId.HasValue)
                    {
                        //cerco se esiste
                        treeNode = treeNodeParent.FindById(bid.TaskId.Value);

                        // The task is added only if no child has the same id, so one activity
                        // never holds two task nodes with the same id.
                        if (treeNode == null)
                        {
                            treeNode = new BaseIdStructureTree(BaseIdStructure.IndexLevelEnum.task, bid.TaskId.Value);
                            treeNodeParent.Tree.Add(treeNode);

                            //l'indice è stato aggiunto correttamente
                            ret = AddIndexResult.success;
                        }
                        else
                        {
                            ret = AddIndexResult.alreadyPresent;
                        }
                    }else
                        //l'indice è stato aggiunto correttamente
                        ret = AddIndexResult.success;
                    break;

                default:
                    break;
            }

            return ret;
        }


        /// <summary>
        /// fins an index starting from current one
        /// </summary>
        /// <param name="id">id of the index to find</param>
        /// <returns>result of search</returns>
        public BaseIdStructureTree FindById(int id)
        {
            // A linear scan of the direct children that returns the first one with the id, or null
            // when there is none; grandchildren are not searched.
            BaseIdStructureTree ret = null;

            foreach (BaseIdStructureTree btr in _tree)
            {
                if (btr.Id == id)
                {
                    ret = btr;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// convert a BaseIdStructureTree into a list of BaseIdStructure
        /// this is useful when you need to execute a query with filters contained in a list (filter by templates, activities, ecc.)
        /// </summary>
        /// <param name="id">id of the tree to expand</param>
        /// <returns>list extracted from this</returns>
        public System.Collections.Generic.List<BaseIdStructure> GetAsList(int id)
        {
            // Returns an empty list when id differs from this node's Id. Otherwise it gives one
            // BaseIdStructure per leaf path, built as (id, child id, grandchild id) with nulls for
            // missing levels. Example: template 1 with activity 4 (tasks 9 and 10) and activity 5
            // (no tasks) gives (1,4,9), (1,4,10), (1,5,null); a template with no children gives
            // (1,null,null).
            System.Collections.Generic.List<BaseIdStructure> ret = new System.Collections.Generic.List<BaseIdStructure>();

            if(Id == id)
            {
                if(Tree.Count == 0)
                {
                    ret.Add(new BaseIdStructure(id, null,null));
                }else
                {
                    foreach(BaseIdStructureTree tree in Tree)
                    {
                        if (tree.Tree.Count == 0)
                        {
                            ret.Add(new BaseIdStructure(id, tree.Id, null));
                        }else
                        {
                            // Only two levels below this node are read; deeper children, if any
                            // were added through Tree directly, do not appear in the list.
                            foreach(BaseIdStructureTree tree2 in tree.Tree)
                            {
                                ret.Add(new BaseIdStructure(id, tree.Id, tree2.Id));
                            }
                        }
                    }
                }
            }

            return ret;
        }

    
    }
	[Serializable()]
	public class MovementSetParams {
		/// <summary>
		/// Both options default to false, so a new instance asks for neither action.
		/// </summary>
		private bool _closePracticeIfLastTask = false;
		private bool _addOperatorToPractice = false;
		public bool ClosePracticeIfLastTask
		{
			get { return _closePracticeIfLastTask; }
			set { _closePracticeIfLastTask = value; }
		}
		public bool AddOperatorToPractice
		{
			get { return _addOperatorToPractice; }
			set { _addOperatorToPractice = value; }
		}
	}
    [Serializable()]
    public class MovimentoPlaceHolder : IMovimentoPlaceHolder {
        /// <summary>
        /// Defaults to 0 until Id is set.
        /// </summary>
        int _id = 0;
        /// <summary>
        /// Returns true for every instance and has no setter.
        /// </summary>
        public bool PlaceHolder {
            get { return true; }
        }
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
