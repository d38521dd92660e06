/*
 * Carries the data for one new document version: the document date, the IdAnagraficaDocumento with
 * its IdStudio and IdSede, the Versione number, and the file's description, name and content type.
 * Its members repeat a subset of ARKDocumentoFullWS with the same names and types, and
 * DataDocumento uses the same tick storage. Values can therefore be copied property by property
 * between the two classes. Every member is a simple get/set pair with no checks.
 */
using System;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ARKNuovaVersioneRequest
    {
        private long dataDocumentoField;

        /// <remarks/>
        public DateTime DataDocumento
        {
            get
            {
                // Rebuilds the date from ticks with DateTimeKind.Unspecified; if it was never set,
                // it reads as DateTime.MinValue.
                return new System.DateTime(this.dataDocumentoField);
            }
            set
            {
                // Only Ticks survive, so a UTC or Local Kind on the assigned date is lost.
                this.dataDocumentoField = value.Ticks; 
            }
        }

        private int idAnagraficaDocumentoField;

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

        private string idStudioField;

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

        private string idSedeField;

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

        private string descrizioneField;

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
                
        private string fileNameField;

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

        private string contentTypeField;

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

        private int versioneField;

        /// <remarks/>
        public int Versione
        {
            // Defaults to 0, and no link to IdAnagraficaDocumento is enforced; the caller chooses
            // the version number.
            get
            {
                return this.versioneField;
            }
            set
            {
                this.versioneField = value;
            }
        }

    }
}
