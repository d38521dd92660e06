using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe contenente le proprietà di identificazione di un documento.
	/// </summary>
    [Serializable]
    public class DocumentPropertyCustom : IDocumentPropertyCustom, IDocumentPropertyCustomRead
    {
        #region Descrizione
        /// <summary>
        /// Field che memorizza il valore della descrizione.
        /// </summary>
        private string _descrizione;

        /// <summary>
        /// Restituisce o imposta la descrizione del documento
        /// </summary>
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
        #endregion

        #region Group
        /// <summary>
        /// Identificativo di gruppo
        /// </summary>
        private NullableInt _group = new NullableInt();
        /// <summary>
        /// Restituisce o imposta l'identificativo di gruppo del documento
        /// </summary>
        public Nullable<int> Group
        {
            // Stored through NullableInt, so null means the document has no group, which is
            // different from group 0.
            get { return _group.Get(); }
            set { _group.Set(value); }
        }
        #endregion

        #region GlobalUsage
        /// <summary>
        /// Utilizzo globale del documento.
        /// </summary>
        private DocumentUsageEnum _globalUsage = DocumentUsageEnum.notspecified;
        /// <summary>
        /// Restituisce o imposta l'utilizzo globale del documento
        /// </summary>
        public DocumentUsageEnum GlobalUsage
        {
            get { return _globalUsage; }
            set { _globalUsage = value; }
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
            // Dates are stored as ticks, so a date that was never set reads as DateTime.MinValue.
            // The DateTimeKind is not kept: the getter always returns an Unspecified date.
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
            // Null means no archive version has been set.
            get { return _versionearchivio.Get(); }
            set { _versionearchivio.Set(value); }
        }
        #endregion

        #region IdDocumentoArchivio
        /// <summary>
        /// Field che memorizza il valore dell'Id documento di archivio.
        /// </summary>
        private int _iddocumentoarchivio;

        /// <summary>
        /// Restituisce o imposta l'Id documento di archivio
        /// </summary>
        public int IdDocumentoArchivio
        {
            get { return _iddocumentoarchivio; }
            set { _iddocumentoarchivio = value; }
        }

        #endregion

    }
}
