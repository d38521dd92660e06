/*
 * Holds one Anagrafica record as mutable data and serves, for example, as the Cliente of
 * ARKDocumentoFullWS. It covers IDStudio and IDSede, Codice and CodAlias, Denominazione with
 * PartitaIVA and CodiceFiscale, the address parts and contacts, and Cognome, Nome, Sesso, DataNa,
 * LocNascita and PvNascita. It also holds two enum classifiers, several flags, and DataImpegno,
 * NumeroAlboCaaf and TipoImpegno. Unlike the ARK document and operator classes, both dates are
 * held as DateTime fields rather than tick counts, so their Kind is kept. Every property is a
 * plain get/set with no validation.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class Anagrafica
    {

        /// <summary>
        /// IDStudio and IDSede use the same names as on ARKSede and ARKOperatore; this class stores
        /// them as given and does not look them up.
        /// </summary>
        private string iDStudioField;

        private string iDSedeField;

        /// <summary>
        /// Codice and CodAlias are two separate strings, and neither is computed from the other.
        /// </summary>
        private string codiceField;

        private string codAliasField;

        /// <summary>
        /// Denominazione is stored alongside Cognome and Nome, and nothing here builds one from the
        /// others, so a caller who fills only Cognome and Nome leaves Denominazione null.
        /// </summary>
        private string denominazioneField;

        private string partitaIVAField;

        private string codiceFiscaleField;

        /// <summary>
        /// The address is split into Indir, Loc, CAP, Prov and, further down, NumCivico. All are
        /// strings, so CAP keeps any leading zeros.
        /// </summary>
        private string indirField;

        private string locField;

        private string cAPField;

        private string provField;

        /// <summary>
        /// Tel, Fax, EMail and SitoWeb are single strings with no format check, matching the
        /// contact fields of ARKSede.
        /// </summary>
        private string telField;

        private string faxField;

        private string eMailField;

        private string sitoWebField;

        private string cognomeField;

        private string nomeField;

        private string sessoField;

        /// <summary>
        /// A DateTime field, not ticks: it defaults to DateTime.MinValue and keeps whatever Kind
        /// the caller assigns.
        /// </summary>
        private DateTime dataNaField;

        /// <summary>
        /// LocNascita and PvNascita are plain strings beside DataNa, and nothing checks that they
        /// are filled together.
        /// </summary>
        private string locNascitaField;

        private string pvNascitaField;

        private string numCivicoField;

        /// <summary>
        /// ApplicativoOrigine and TipoAnagrafica start at the value 0 of their enum types until
        /// set.
        /// </summary>
        private EnumApplicativoOrigine applicativoOrigineField;

        /// <summary>
        /// FromProdComplementare, TenutaConservazione and Intermediario are bools that default to
        /// false.
        /// </summary>
        private bool fromProdComplementareField;

        private EnumAnagrafiche tipoAnagraficaField;

        private bool tenutaConservazioneField;

        private bool intermediarioField;

        /// <summary>
        /// Like DataNa, this is a raw DateTime defaulting to DateTime.MinValue; it is not tied to
        /// TipoImpegno or NumeroAlboCaaf here.
        /// </summary>
        private DateTime dataImpegnoField;

        /// <summary>
        /// NumeroAlboCaaf is a string, so any leading zeros or letters are kept as given.
        /// </summary>
        private string numeroAlboCaafField;

        /// <summary>
        /// An int, 0 when unset; this class gives no meaning to particular values.
        /// </summary>
        private int tipoImpegnoField;

        /// <remarks/>
        public string IDStudio
        {
            get
            {
                return this.iDStudioField;
            }
            set
            {
                this.iDStudioField = value;
            }
        }

        /// <remarks/>
        public string IDSede
        {
            get
            {
                return this.iDSedeField;
            }
            set
            {
                this.iDSedeField = value;
            }
        }

        /// <remarks/>
        public string Codice
        {
            get
            {
                return this.codiceField;
            }
            set
            {
                this.codiceField = value;
            }
        }

        /// <remarks/>
        public string CodAlias
        {
            get
            {
                return this.codAliasField;
            }
            set
            {
                this.codAliasField = value;
            }
        }

        /// <remarks/>
        public string Denominazione
        {
            get
            {
                return this.denominazioneField;
            }
            set
            {
                this.denominazioneField = value;
            }
        }

        /// <remarks/>
        public string PartitaIVA
        {
            get
            {
                return this.partitaIVAField;
            }
            set
            {
                this.partitaIVAField = value;
            }
        }

        /// <remarks/>
        public string CodiceFiscale
        {
            get
            {
                return this.codiceFiscaleField;
            }
            set
            {
                this.codiceFiscaleField = value;
            }
        }

        /// <remarks/>
        public string Indir
        {
            get
            {
                return this.indirField;
            }
            set
            {
                this.indirField = value;
            }
        }

        /// <remarks/>
        public string Loc
        {
            get
            {
                return this.locField;
            }
            set
            {
                this.locField = value;
            }
        }

        /// <remarks/>
        public string CAP
        {
            get
            {
                return this.cAPField;
            }
            set
            {
                this.cAPField = value;
            }
        }

        /// <remarks/>
        public string Prov
        {
            get
            {
                return this.provField;
            }
            set
            {
                this.provField = value;
            }
        }

        /// <remarks/>
        public string Tel
        {
            get
            {
                return this.telField;
            }
            set
            {
                this.telField = value;
            }
        }

        /// <remarks/>
        public string Fax
        {
            get
            {
                return this.faxField;
            }
            set
            {
                this.faxField = value;
            }
        }

        /// <remarks/>
        public string EMail
        {
            get
            {
                return this.eMailField;
            }
            set
            {
                this.eMailField = value;
            }
        }

        /// <remarks/>
        public string SitoWeb
        {
            get
            {
                return this.sitoWebField;
            }
            set
            {
                this.sitoWebField = value;
            }
        }

        /// <remarks/>
        public string Cognome
        {
            get
            {
                return this.cognomeField;
            }
            set
            {
                this.cognomeField = value;
            }
        }

        /// <remarks/>
        public string Nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
            }
        }

        /// <remarks/>
        public string Sesso
        {
            get
            {
                return this.sessoField;
            }
            set
            {
                this.sessoField = value;
            }
        }

        /// <remarks/>
        public DateTime DataNa
        {
            get
            {
                // Returns the stored DateTime directly, so a round trip keeps both the ticks and
                // the Kind, unlike ARKDocumentoFullWS.DataDocumento.
                return this.dataNaField;
            }
            set
            {
                this.dataNaField = value;
            }
        }

        /// <remarks/>
        public string LocNascita
        {
            get
            {
                return this.locNascitaField;
            }
            set
            {
                this.locNascitaField = value;
            }
        }

        /// <remarks/>
        public string PvNascita
        {
            get
            {
                return this.pvNascitaField;
            }
            set
            {
                this.pvNascitaField = value;
            }
        }

        /// <remarks/>
        public string NumCivico
        {
            get
            {
                // NumCivico is kept apart from Indir, so code that prints a full address has to
                // join the two itself.
                return this.numCivicoField;
            }
            set
            {
                this.numCivicoField = value;
            }
        }

        /// <remarks/>
        public EnumApplicativoOrigine ApplicativoOrigine
        {
            get
            {
                // An undefined enum value, for example one cast from an int, is stored and
                // returned without a check.
                return this.applicativoOrigineField;
            }
            set
            {
                this.applicativoOrigineField = value;
            }
        }

        /// <remarks/>
        public bool FromProdComplementare
        {
            get
            {
                return this.fromProdComplementareField;
            }
            set
            {
                this.fromProdComplementareField = value;
            }
        }

        /// <remarks/>
        public EnumAnagrafiche TipoAnagrafica
        {
            get
            {
                // TipoAnagrafica is only stored; nothing in this class changes which other fields
                // apply because of it.
                return this.tipoAnagraficaField;
            }
            set
            {
                this.tipoAnagraficaField = value;
            }
        }

        /// <remarks/>
        public bool TenutaConservazione
        {
            get
            {
                return this.tenutaConservazioneField;
            }
            set
            {
                this.tenutaConservazioneField = value;
            }
        }

        /// <remarks/>
        public bool Intermediario
        {
            get
            {
                return this.intermediarioField;
            }
            set
            {
                this.intermediarioField = value;
            }
        }

        /// <remarks/>
        public DateTime DataImpegno
        {
            get
            {
                return this.dataImpegnoField;
            }
            set
            {
                this.dataImpegnoField = value;
            }
        }

        /// <remarks/>
        public string NumeroAlboCaaf
        {
            get
            {
                return this.numeroAlboCaafField;
            }
            set
            {
                this.numeroAlboCaafField = value;
            }
        }

        /// <remarks/>
        public int TipoImpegno
        {
            get
            {
                return this.tipoImpegnoField;
            }
            set
            {
                this.tipoImpegnoField = value;
            }
        }


    }
}
