using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe contenente le proprietà di identificazione di un documento.
    /// </summary>
    [Serializable]
    public class DocumentIdentificationProperty : IDocumentIdentification, IDocumentIdentificationBase, IDocumentIdentificationBaseRead
    {
        #region idDocumento

        /// <summary>
        /// Field che memorizza il valore dell'id documento.
        /// </summary>
        private int _idDocumento;

        /// <summary>
        /// Restituisce o imposta l'ID del documento
        /// </summary>
        public int IdDocumento
        {
            get { return _idDocumento; }
            set { _idDocumento = value; }
        }
        #endregion

        #region DataArchiviazione
        /// <summary>
        /// Field che memorizza il valore della data di archiviazione.
        /// </summary>
        private long _dataarchiviazione;

        /// <summary>
        /// Restituisce o imposta la data di archiviazione del documento
        /// </summary>
        public DateTime DataArchiviazione
        {
            // Stored as ticks: an unset date reads as DateTime.MinValue, and the DateTimeKind is
            // lost.
            get { return new DateTime(_dataarchiviazione); }
            set { if (value.Ticks != _dataarchiviazione) _dataarchiviazione = value.Ticks; }
        }
        #endregion

        #region DataStoricizzazione
        /// <summary>
        /// Field che memorizza il valore della data di storicizzazione.
        /// </summary>
        private long _datastoricizzazione;

        /// <summary>
        /// Restituisce o imposta la data di storicizzazione del documento
        /// </summary>
        public DateTime DataStoricizzazione
        {
            get { return new DateTime(_datastoricizzazione); }
            set { if (value.Ticks != _datastoricizzazione) _datastoricizzazione = value.Ticks; }
        }
        #endregion

        #region DataPubblicazione
        /// <summary>
        /// Field che memorizza il valore della data di pubblicazione.
        /// </summary>
        private long _datapubblicazione;

        /// <summary>
        /// Restituisce o imposta la data di pubblicazione del documento
        /// </summary>
        public DateTime DataPubblicazione
        {
            get { return new DateTime(_datapubblicazione); }
            set { if (value.Ticks != _datapubblicazione) _datapubblicazione = value.Ticks; }
        }
        #endregion

        #region VersioneArchivio
        /// <summary>
        /// NullableInt
        /// </summary>
        private NullableInt _versionearchivio = new NullableInt();
        /// <summary>
        /// Restituisce o imposta la versione del documento in archivio
        /// </summary>
        public Nullable<int> VersioneArchivio
        {
            get { return _versionearchivio.Get(); }
            set { _versionearchivio.Set(value); }
        }
        #endregion

        #region idDocumentoArchivio
        /// <summary>
        /// Field che memorizza il valore dell'id documento di Archivio.
        /// </summary>
        private int _idDocumentoArchivio;

        /// <summary>
        /// Recupera o imposta l'IdDocumento del documento
        /// </summary>
        public int IdDocumentoArchivio
        {
            get { return _idDocumentoArchivio; }
            set { _idDocumentoArchivio = value;}
        }
        #endregion

        #region idStudio
        /// <summary>
        /// Field che memorizza il valore dell'id studio.
        /// </summary>
        private string _idStudio;

        /// <summary>
        /// Restituisce o imposta l'ID dello Studio
        /// </summary>
        public string IdStudio
        {
            get { return _idStudio; }
            set { _idStudio = value; }
        }
        #endregion

        #region nome
        /// <summary>
        /// Field che memorizza il valore del nome.
        /// </summary>
        private string _nome;

        /// <summary>
        /// Restituisce o imposta il nome del documento
        /// </summary>
        public string Name
        {
            get { return _nome; }
            set { _nome = value; }
        }
        #endregion

        #region tipoDocumento
        /// <summary>
        /// Field che memorizza il valore del tipo documento.
        /// </summary>
        private DocumentTypeEnum _tipoDocumento = DocumentTypeEnum.undefined;

        /// <summary>
        /// Restituisce o imposta il tipo di documento
        /// </summary>
        public DocumentTypeEnum TipoDocumento
        {
            get { return _tipoDocumento; }
            set { _tipoDocumento = value; }
        }
        #endregion

        #region tipoDocumentoDetail
        /// <summary>
        /// Field che memorizza il valore del tipo documento.
        /// </summary>
        private DocumentTypeDetailEnum _tipoDocumentoDetail;

        /// <summary>
        /// Restituisce o imposta il tipo di documento
        /// </summary>
        public DocumentTypeDetailEnum TipoDocumentoDetail
        {
            get { return _tipoDocumentoDetail; }
            set { _tipoDocumentoDetail = value; }
        }
        #endregion

        #region languageId
        /// <summary>
        /// Field che memorizza il valore del language id.
        /// </summary>
        private string _languageId;


        /// <summary>
        /// Identificativo della lingua
        /// </summary>
        public string LanguageId
        {
            get
            {
                return this._languageId;
            }
            set
            {
                this._languageId = value;
            }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone would make the copy share the NullableInt with the source. Giving the
        /// copy a new one lets each object change its version without affecting the other. Strings
        /// and enums need no separate copy.
        /// </summary>
        public object Clone()
        {
            DocumentIdentificationProperty copy = (DocumentIdentificationProperty)this.MemberwiseClone();
            copy._versionearchivio = new NullableInt();
            copy._versionearchivio.Set(this._versionearchivio.Get());
            return copy;

        }
        /// <summary>
        /// Identifying fields only. Dates and archive data are left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" -IdDocumento: " + this.IdDocumento);
            sb.Append(" -IdStudio: " + this.IdStudio);
            sb.Append(" -Name: " + this.Name);
            sb.Append(" -TipoDocumento: " + this.TipoDocumento.ToString());
            sb.Append(" -TipoDocumentoDetail: " + this.TipoDocumentoDetail.ToString());
            sb.Append(" -LanguageId: " + this.LanguageId);
            return sb.ToString();
        }
    }
}
