using System;
using System.Text;
using System.Collections.Generic;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe contenente le proprietà di un documento.
	/// </summary>
    [Serializable]
    public class DocumentProperties : IDocumentProperties, IDocumentPropertyCustom, IDocumentPropertyCustomRead, IDocumentIdentification, IDocumentIdentificationBase, IDocumentIdentificationBaseRead, IDocumentPropertyLock
    {
        #region Constructors
        public DocumentProperties()
        {
        }

        /// <summary>
        /// Either argument may be null, in which case its group of fields is skipped.
        /// </summary>
        public DocumentProperties(IDocumentPropertyCustom pDocumentPropertyCustom, IDocumentIdentification pDocumentIdentification)
        {
            CopyValues(pDocumentPropertyCustom, pDocumentIdentification, this);
        }

        #endregion

        #region static copy
        /// <summary>
        /// The same source object supplies both the descriptive fields and the identifying fields.
        /// </summary>
        public static void CopyValues(IDocumentProperties pPropertySource, IDocumentProperties pPropertyDest)
        {
            CopyValues(pPropertySource, pPropertySource, pPropertyDest);
        }
        /// <summary>
        /// Copies only description, group, usage and identification. Dates, archive id, archive
        /// version and lock are not copied.
        /// </summary>
        public static void CopyValues(IDocumentPropertyCustom pDocumentPropertyCustom, IDocumentIdentification pDocumentIdentification, IDocumentProperties pPropertyDest)
        {
            if (pDocumentPropertyCustom != null)
            {
                pPropertyDest.Descrizione = pDocumentPropertyCustom.Descrizione;
                pPropertyDest.Group = pDocumentPropertyCustom.Group;
                pPropertyDest.GlobalUsage = pDocumentPropertyCustom.GlobalUsage;
            }
            if (pDocumentIdentification != null)
            {
                pPropertyDest.IdDocumento = pDocumentIdentification.IdDocumento;
                pPropertyDest.IdStudio = pDocumentIdentification.IdStudio;
                pPropertyDest.LanguageId = pDocumentIdentification.LanguageId;
                pPropertyDest.Name = pDocumentIdentification.Name;
                pPropertyDest.TipoDocumento = pDocumentIdentification.TipoDocumento;
                pPropertyDest.TipoDocumentoDetail = pDocumentIdentification.TipoDocumentoDetail;
            }
        }

        #endregion
        #region DataArchiviazione

        /// <summary>
        /// Field che memorizza il valore della data di archiviazione.
        /// </summary>
        private long _dataArchiviazione;

        /// <summary>
        /// Restituisce o imposta la data di archiviazione del documento
        /// </summary>
        public DateTime DataArchiviazione
        {
            get { return new DateTime(_dataArchiviazione); }            
            set { if (value.Ticks != _dataArchiviazione) _dataArchiviazione = value.Ticks; }
        }
        #endregion

        #region DataStoricizzazione

        /// <summary>
        /// Field che memorizza il valore della data di storicizzazione.
        /// </summary>
        private long _dataStoricizzazione;

        /// <summary>
        /// Restituisce o imposta la data di storicizzazione del documento
        /// </summary>
        public DateTime DataStoricizzazione
        {
            get { return new DateTime(_dataStoricizzazione); }
            set { if (value.Ticks != _dataStoricizzazione) _dataStoricizzazione = value.Ticks; }
        }
        #endregion

        #region DataPubblicazione
        /// <summary>
        /// Field che memorizza il valore della data di pubblicazione.
        /// </summary>
        private long _dataPubblicazione;

        /// <summary>
        /// Restituisce o imposta la data di pubblicazione del documento
        /// </summary>
        public DateTime DataPubblicazione
        {
            get
            { return new DateTime(_dataPubblicazione); }
            set
            { if (value.Ticks != _dataPubblicazione) _dataPubblicazione = value.Ticks; }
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
            set { _idDocumentoArchivio = value; }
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

        #region descrizione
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

        #region group
        /// <summary>
        /// Identificativo di gruppo
        /// </summary>
        private NullableInt _group = new NullableInt();
        /// <summary>
        /// Restituisce o imposta l'identificativo di gruppo del documento
        /// </summary>
        public Nullable<int> Group
        {
            get { return _group.Get(); }
            set { _group.Set( value); }
        }
        #endregion

        #region globalUsage
        /// <summary>
        /// Field che memorizza il valore dell'utilizzo globale del documento.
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
            set { _tipoDocumentoDetail = value;}
        }
        #endregion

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

        #region Lock
        /// <summary>
        /// The lock object is created with the instance and is never null. Only Clone replaces it.
        /// </summary>
        IDocumentPropertyLockFields _lock = new DocumentPropertyLock();
        public IDocumentPropertyLockFields Lock
        {
            get { return _lock; }
        }
        /// <summary>
        /// Copies the values into the existing lock object. Passing null clears user, machine and
        /// date.
        /// </summary>
        public void LockInit(IDocumentPropertyLockFields docLock)
        {
            this.Lock.Init(docLock);
        }
        #endregion

        #region Document Type Utilities
        /// <summary>
        /// Restituisce lista dei detail type disponibili per il documento
        /// </summary>
        /// <param name="pDocumentContainerType">tipo container</param>
        /// <param name="pDocumentType">tipo documento</param>
        /// <returns></returns>
        public static List<DocumentTypeDetailEnum> AvailableDocumentTpeDetail(DocumentContainerTypeEnum pDocumentContainerType, DocumentTypeEnum pDocumentType)
        {
            // Any error is traced and then rethrown unchanged.
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    List<DocumentTypeDetailEnum> ltyd = new List<DocumentTypeDetailEnum>();

                    switch (pDocumentContainerType)
                    {
                        case DocumentContainerTypeEnum.modelloVallarex:
                        case DocumentContainerTypeEnum.modello:
                        case DocumentContainerTypeEnum.pratica:
                        case DocumentContainerTypeEnum.pendingitem:
                            // default(DocumentTypeEnum) counts as "no type given" and gets the
                            // same detail as the template types. Any other container or document
                            // type gives an empty list.
                            if (pDocumentType == default(DocumentTypeEnum))
                            {
                                ltyd.Add(DocumentTypeDetailEnum.practice);
                            }
                            else
                                if ((pDocumentType == DocumentTypeEnum.template) || (pDocumentType == DocumentTypeEnum.templateVallarex) )
                                {
                                    ltyd.Add(DocumentTypeDetailEnum.practice);
                                }
                            break;


                        case DocumentContainerTypeEnum.modelloContratto:
                        case DocumentContainerTypeEnum.contratto:
                            if (pDocumentType == default(DocumentTypeEnum))
                            {
                                ltyd.Add(DocumentTypeDetailEnum.contract);
                            }
                            else
                                if ((pDocumentType == DocumentTypeEnum.template) || (pDocumentType == DocumentTypeEnum.templateVallarex) )
                                {
                                    ltyd.Add(DocumentTypeDetailEnum.contract);
                                }
                            break;
   

                    }
                    return ltyd;
                }
                catch (Exception e)
                {
                    tc.TraceError(e);
                    throw;
                }
            }

        }
        #endregion

        /// <summary>
        /// Deep-copies the NullableInt wrappers and the lock so the copy is independent of the
        /// source. Strings and enums are shared as-is.
        /// </summary>
        public object Clone()
        {
            DocumentProperties copy = (DocumentProperties)this.MemberwiseClone();
            copy._group = new NullableInt();
            copy._group.Set(this._group.Get());
            copy._versionearchivio = new NullableInt();
            copy._versionearchivio.Set(this._versionearchivio.Get());
            copy._lock = new DocumentPropertyLock();
            copy._lock.Init(this._lock);
            return copy;
        }

        /// <summary>
        /// Prints only the lock state.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Lock.ToString());
            return sb.ToString();
        }
    }
}
