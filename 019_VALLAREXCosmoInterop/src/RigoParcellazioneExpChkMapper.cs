using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Stringhe da esportare nel file di verifica della parcellazione
    /// </summary>
    [Serializable]
    public class RigoParcellazioneExpChkMapper : ExtendedProp
    {
        /// <summary>
        /// Together with the fields below, this holds one row of the billing-export check file,
        /// copied from a RigoParcellazione by CreateFromExp.
        /// </summary>
        private string _externalId;

        /// <summary>
        /// The value is held in a NullableInt wrapper rather than an int? field, and the property
        /// reads and writes through Get and Set.
        /// </summary>
        private NullableInt _idRigoBozza = new NullableInt();
        /// <summary>
        /// Contentore per l'ID della bozza
        /// </summary>
        public int? IdRigoBozza
        {
            get { return _idRigoBozza.Get(); }
            set { _idRigoBozza.Set(value); }
        }

        private string _statofile;
        private string _descrizione;
        private string _cliente;
        private string _soggettoFatturante;
        private string _prestazione;
        private string _esito;
        private string _checkDesc;
        private string _parcellaNr;
        private string _operatorUsername;
        private string _priceListCode;
        private string _draftIdStudio;
        private string _draftDesc;

        /// <summary>
        /// External ID
        /// </summary>
        public string ExternalId
        {
            get { return _externalId; }
            set { _externalId = value; }
        }
        /// <summary>
        /// Stato del file prodotto da COSMO mentre esportava il rigo
        /// </summary>
        public string StatoFile
        {
            get { return _statofile; }
            set { _statofile = value; }
        }
        /// <summary>
        /// Descrizione del rigo
        /// </summary>
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
        /// <summary>
        /// Cliente della pratica del rigo
        /// </summary>
        public string Cliente
        {
            get { return _cliente; }
            set { _cliente = value; }
        }

        /// <summary>
        /// Soggetto fatturante della pratica del rigo (per il cliente soggetto,
        /// sarà ripetuta la stessa stringa del campo Cliente)
        /// </summary>
        public string SoggettoFatturante
        {
            get { return _soggettoFatturante; }
            set { _soggettoFatturante = value; }
        }

        /// <summary>
        /// A DateTime? property backed by a NullableDatetime wrapper, as the other nullable fields
        /// are.
        /// </summary>
        private NullableDatetime _date = new NullableDatetime();
        /// <summary>
        /// Data attività del rigo
        /// </summary>
        public DateTime? Date
        {
            get { return _date.Get(); }
            set { _date.Set(value); }
        }
        /// <summary>
        /// Prestazione del rigo
        /// </summary>
        public string Prestazione
        {
            get { return _prestazione; }
            set { _prestazione = value; }
        }

        /// <summary>
        /// The three draft-row values (quantity, unit amount, total) sit beside the three Parc*
        /// values for the bill row, so the check file can show both sides.
        /// </summary>
        private NullableDecimal _quantita = new NullableDecimal();
        /// <summary>
        /// Quantità del rigo
        /// </summary>
        public decimal? Quantita
        {
            get { return _quantita.Get(); }
            set { _quantita.Set(value); }
        }

        private NullableDecimal _importo = new NullableDecimal();
        /// <summary>
        /// Importo del rigo
        /// </summary>
        public decimal? Importo
        {
            get { return _importo.Get(); }
            set { _importo.Set(value); }
        }

        private NullableDecimal _totale = new NullableDecimal();
        /// <summary>
        /// Totale del rigo
        /// </summary>
        public decimal? Totale
        {
            get { return _totale.Get(); }
            set { _totale.Set(value); }
        }

        /// <summary>
        /// Colonna esito check per effettuare un test
        /// </summary>
        public string Check
        {
            // The value is stored in the field named _esito and not in a field named after Check.
            get { return _esito; }
            set { _esito = value; }
        }

        /// <summary>
        /// Check description
        /// </summary>
        public string CheckDesc
        {
            get { return _checkDesc; }
            set { _checkDesc = value; }
        }

        /// <summary>
        /// These are filled from ParcellaQuantita, ParcellaRicavoUnitario and ParcellaImporto of
        /// the source row.
        /// </summary>
        private NullableDecimal _parcquantita = new NullableDecimal();
        /// <summary>
        /// Quantità del rigo di parcella
        /// </summary>
        public decimal? ParcQuantita
        {
            get { return _parcquantita.Get(); }
            set { _parcquantita.Set(value); }
        }

        private NullableDecimal _parcimporto = new NullableDecimal();
        /// <summary>
        /// Importo del rigo di parcella
        /// </summary>
        public decimal? ParcImporto
        {
            get { return _parcimporto.Get(); }
            set { _parcimporto.Set(value); }
        }

        private NullableDecimal _parctotale = new NullableDecimal();
        /// <summary>
        /// Totale del rigo di parcella
        /// </summary>
        public decimal? ParcTotale
        {
            get { return _parctotale.Get(); }
            set { _parctotale.Set(value); }
        }

        /// <summary>
        /// Parcella Numero
        /// </summary>
        public string ParcNr
        {
            get { return _parcellaNr; }
            set { _parcellaNr = value; }
        }
        /// <summary>
        /// Parcella Data
        /// </summary>
        private NullableDatetime _parcellaDate = new NullableDatetime();
        /// <summary>
        /// The summary above this belongs to the private field, so the public property carries no
        /// summary of its own.
        /// </summary>
        public DateTime? ParcDate
        {
            get { return _parcellaDate.Get(); }
            set { _parcellaDate.Set(value); }
        }
        /// <summary>
        /// Esercizio IVA
        /// </summary>
        private NullableInt _esercizioIva = new NullableInt();
        public int? EsercizioIva
        {
            get { return _esercizioIva.Get(); }
            set { _esercizioIva.Set(value); }
        }

        /// <summary>
        /// Sezionale
        /// </summary>
        private NullableInt _sezionale = new NullableInt();
        public int? Sezionale
        {
            get { return _sezionale.Get(); }
            set { _sezionale.Set(value); }
        }

        /// <summary>
        /// Operator Username
        /// </summary>
        public string OperatorUsername
        {
            get { return _operatorUsername; }
            set { _operatorUsername = value; }
        }

        /// <summary>
        /// Price list code
        /// </summary>
        public string PriceListCode
        {
            get { return _priceListCode; }
            set { _priceListCode = value; }
        }
        /// <summary>
        /// Codice Studio Pratica
        /// </summary>
        public string DraftIdStudio
        {
            get { return _draftIdStudio; }
            set { _draftIdStudio = value; }
        }

        /// <summary>
        /// Draft Description
        /// </summary>
        public string DraftDescription
        {
            get { return _draftDesc; }
            set { _draftDesc = value; }
        }

        /// <summary>
        /// Created Bozze nr.
        /// </summary>
        private NullableInt _draftNr = new NullableInt();
        /// <summary>
        /// This is filled from BozzaNr of the source row, and DraftDate is filled from BozzaData.
        /// </summary>
        public int? DraftNr
        {
            get { return _draftNr.Get(); }
            set { _draftNr.Set(value); }
        }


        /// <summary>
        /// Created Bozze data.
        /// </summary>
        private NullableDatetime _draftDate = new NullableDatetime();
        public DateTime? DraftDate
        {
            get { return _draftDate.Get(); }
            set { _draftDate.Set(value); }
        }
        /// <summary>
        /// Ritorna un oggetto istanziato con i dati forniti.
        /// </summary>
        /// <param name="pExp"></param>
        /// <returns></returns>
        public static RigoParcellazioneExpChkMapper CreateFromExp(RigoParcellazione pExp)
        {
            // This copies every mapped value from pExp, including its underscore-prefixed members.
            // SoggettoFatturante and DraftDescription are not set here and stay null. A null pExp
            // throws NullReferenceException.
            return new RigoParcellazioneExpChkMapper()
            {
                IdRigoBozza = pExp.IdRigoBozza,
                ExternalId = pExp.ExternalId,
                StatoFile = pExp.StatoFile,
                Descrizione = pExp.Descrizione,
                Cliente = pExp.Cliente,
                Date = pExp.Data,
                Prestazione = pExp.Prestazione,
                Quantita = pExp.Quantita,
                Importo = pExp.ImportoUnitario,
                Totale = pExp.ImportoTotale,
                Check = pExp.Check,
                CheckDesc = pExp._checkDesc,
                ParcQuantita = pExp.ParcellaQuantita,
                ParcImporto = pExp.ParcellaRicavoUnitario,
                ParcTotale = pExp.ParcellaImporto,
                ParcNr = pExp.__parcNr,
                ParcDate = pExp.__parcDate,
                EsercizioIva = pExp.__esercizioIva,
                Sezionale = pExp.__sezionale,
                OperatorUsername = pExp.__operatorUsername,
                PriceListCode = pExp.__priceListCode,
                DraftDate = pExp.BozzaData,
                DraftNr = pExp.BozzaNr,
                DraftIdStudio = pExp._idstudio
            };
        }

    }
}
