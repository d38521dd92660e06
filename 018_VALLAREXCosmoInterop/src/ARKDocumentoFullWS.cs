/*
 * Holds one document record as mutable data: its classification as a ClasseDocumento, the client
 * as an Anagrafica, four dates, numbering and version, file name and content type, and an error
 * code, error text and outcome. Each property reads or writes one private field. The exceptions
 * are the four DateTime properties, which keep the value as a tick count in a long and build a new
 * DateTime on every read. No member validates a value or ties one field to another. Because the
 * class is marked Serializable, runtime serialization writes the private fields, so the dates
 * travel as longs.
 */
using System;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Reference-type members start null and value-type members start at zero or false until set,
    /// because no constructor fills defaults.
    /// </summary>
    [System.SerializableAttribute()]
    public class ARKDocumentoFullWS
    {

        /// <summary>
        /// The getter returns this same ClasseDocumento instance, so changing its properties
        /// through the getter also changes this document.
        /// </summary>
        private ClasseDocumento classeDocumentoField;

        private Anagrafica clienteField;

        private string idClienteField;

        /// <summary>
        /// Tick count behind DataDocumento; it is 0 until set, and the getter turns 0 into
        /// DateTime.MinValue.
        /// </summary>
        private long dataDocumentoField;

        /// <summary>
        /// The other three date fields follow the same rule: each holds a raw tick count, which is
        /// 0 both when never set and when set to DateTime.MinValue.
        /// </summary>
        private long dataStoricizzazioneDocumentoField;

        private long dataPubblicazioneDocumentoField;

        private long dataArchiviazioneDocumentoField;

        private int annoField;

        private string annopraticaField;

        private string numeropraticaField;

        private string numeroDocumentoField;

        private string argomentoField;

        private int versioneField;

        private int idAnagraficaDocumentoField;

        private string idClassificazioneDocumentoField;

        private string idSedeField;

        private string idStudioField;

        private string idGruppoField;

        private string idModelloField;

        private string idSottoModelloField;

        private string descrizioneField;

        private string fileNameField;

        private string contentTypeField;

        private string DescrizioneErroreField;

        private int CodiceErroreField;

        private TipoEsito EsitoField;

        /// <remarks/>
        public ClasseDocumento ClasseDocumento
        {
            get
            {
                return this.classeDocumentoField;
            }
            set
            {
                this.classeDocumentoField = value;
            }
        }

        /// <remarks/>
        public Anagrafica Cliente
        {
            get
            {
                return this.clienteField;
            }
            set
            {
                this.clienteField = value;
            }
        }



        /// <remarks/>
        public DateTime DataDocumento
        {
            get
            {
                // new DateTime(long) gives DateTimeKind.Unspecified, so a value assigned with Kind
                // Utc or Local comes back with the same ticks but Kind Unspecified, and later
                // time-zone conversions no longer know what it was.
                return new System.DateTime(this.dataDocumentoField);
            }
            set
            {
                // Only the Ticks are stored; the Kind of the assigned value is dropped here.
                this.dataDocumentoField = value.Ticks;
            }
        }

        public DateTime DataPubblicazioneDocumento
        {
            get
            {
                // Rebuilt from ticks in the same way as DataDocumento; a deserialized tick count
                // outside DateTime's range would make this constructor throw
                // ArgumentOutOfRangeException.
                return new System.DateTime(this.dataPubblicazioneDocumentoField);
            }
            set
            {
                this.dataPubblicazioneDocumentoField = value.Ticks;
            }
        }

        public DateTime DataStoricizzazioneDocumento
        {
            get
            {
                return new System.DateTime(this.dataStoricizzazioneDocumentoField);
            }
            set
            {
                this.dataStoricizzazioneDocumentoField = value.Ticks;
            }
        }

        public DateTime DataArchiviazioneDocumento
        {
            get
            {
                return new System.DateTime(this.dataArchiviazioneDocumentoField);
            }
            set
            {
                this.dataArchiviazioneDocumentoField = value.Ticks;
            }
        }




        /// <remarks/>
        public int Anno
        {
            get
            {
                // A plain int with no range check, 0 when unset, while AnnoPratica below is kept
                // as a string.
                return this.annoField;
            }
            set
            {
                this.annoField = value;
            }
        }

        /// <remarks/>
        public string AnnoPratica
        {
            get
            {
                return this.annopraticaField;
            }
            set
            {
                this.annopraticaField = value;
            }
        }

        /// <remarks/>
        public string NumeroPratica
        {
            get
            {
                return this.numeropraticaField;
            }
            set
            {
                this.numeropraticaField = value;
            }
        }

        /// <remarks/>
        public string NumeroDocumento
        {
            get
            {
                return this.numeroDocumentoField;
            }
            set
            {
                this.numeroDocumentoField = value;
            }
        }

        /// <remarks/>
        public string Argomento
        {
            get
            {
                return this.argomentoField;
            }
            set
            {
                this.argomentoField = value;
            }
        }

        /// <remarks/>
        public int Versione
        {
            // A plain int; nothing here increments it or ties it to IdAnagraficaDocumento, so the
            // caller sets both.
            get
            {
                return this.versioneField;
            }
            set
            {
                this.versioneField = value;
            }
        }

        /// <remarks/>
        public int IdAnagraficaDocumento
        {
            get
            {
                return this.idAnagraficaDocumentoField;
            }
            set
            {
                this.idAnagraficaDocumentoField = value;
            }
        }

        /// <remarks/>
        public string IdSede
        {
            get
            {
                return this.idSedeField;
            }
            set
            {
                this.idSedeField = value;
            }
        }

        /// <remarks/>
        public string IdStudio
        {
            get
            {
                return this.idStudioField;
            }
            set
            {
                this.idStudioField = value;
            }
        }

        /// <remarks/>
        public string Descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }

        /// <remarks/>
        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        /// <remarks/>
        public string ContentType
        {
            get
            {
                return this.contentTypeField;
            }
            set
            {
                this.contentTypeField = value;
            }
        }

        public int CodiceErrore
        {
            get
            {
                // CodiceErrore, DescrizioneErrore and EsitoLettura are independent, and setting
                // one does not update the others, so a reader should check them together.
                return this.CodiceErroreField;
            }
            set
            {
                this.CodiceErroreField = value;
            }
        }

        public string DescrizioneErrore
        {
            get
            {
                return this.DescrizioneErroreField;
            }
            set
            {
                this.DescrizioneErroreField = value;
            }
        }

        public TipoEsito EsitoLettura
        {
            get
            {
                // EsitoLettura reads and writes EsitoField; the property name differs from the
                // field name, which matters when searching for uses or mapping members by name.
                return this.EsitoField;
            }
            set
            {
                this.EsitoField = value;
            }
        }
    }
}
