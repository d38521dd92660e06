/*
 * Builds a document object out of optional component objects (container, identification, operation
 * data, file content, file info, local copy, custom properties, path), records which ones exist in
 * a flag set, and forwards its read properties to them. Constructors choose the components through
 * ContainedDataSet first, then the Init methods copy values into them, so a component must be
 * flagged present before anything writes or reads through it. Reading from a missing component
 * throws NullReferenceException. The rest of the file holds serializable data carriers: template
 * and file records that keep dates as ticks, an exception with negative error codes,
 * query-criteria classes, and a properties class with an instance list and a hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.DataAccess;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Documento dello studio (istanza di documento).
	/// </summary>
	[Serializable]
	public class DocumentoStudio : IDocumentOperationPropertyRead, IDocumentContainer, IDocumentFileContentRead, IDocumentFilePropertiesRead, IDocumentPropertyRead, IDocumentPropertyCustomRead, IDocumentPathPropertyRead, IDocumentIdentificationRead, IDocumentIdentificationBaseRead, IDocumentPropertyLockRead, IDocumentLocalCopyRead
	{
		/// <summary>
		/// Flags pContainedData and every optional flag as present, and each ContainedDataSet call
		/// creates a default component for that flag. Pass single flags: a combined value such as
		/// container|identification sets both bits in _info but matches no case in the switch, so
		/// no component is created for either.
		/// </summary>
		public DocumentoStudio(DocumentoStudio.ContainedDataEnum pContainedData, params DocumentoStudio.ContainedDataEnum[] pContainedDataOptional)
		{
			ContainedDataSet(pContainedData, true);
			foreach (DocumentoStudio.ContainedDataEnum item in pContainedDataOptional)
				ContainedDataSet(item, true);
		}

		/// <summary>
		/// Leaves every component null and _info at none. Because it is private, outside code must
		/// use a constructor that flags at least one component.
		/// </summary>
		private DocumentoStudio()
		{
		}

		#region private members

		//riferimenti alle componenti (interfacce agli oggetti base) che compongono il documento
		private IDocumentLocalCopy _datalocalCopy;
		/// <summary>
		/// Each component field stays null until its flag is set through ContainedDataSet or
		/// ContainedDataValueSet. The forwarding properties further down dereference these fields
		/// without a null check.
		/// </summary>
		private IDocumentContainer _dataContainer;
		private IDocumentFileProperties _dataFileInfo;
		private IDocumentFileContent _datafileContent;
		private IDocumentOperationProperty _dataOperationProperty;
		private IDocumentIdentification _dataIdentification;
		private IDocumentPropertyCustom _dataPropertyCustom;
		private IDocumentPathProperty _dataPathProperty;
		/// <summary>
		/// The lock object is created here regardless of _info, so Lock never returns null on a
		/// newly constructed instance.
		/// </summary>
		private IDocumentPropertyLockFieldsRead _lock = new DocumentPropertyLock();
		//dati aggiuntivi di controllo
		private DocumentoStudio.ContainedDataEnum _info;
		//prima era nella documentIdentification
		private string _idStudio;
		#endregion


		/// <summary>
		/// These public setters assign the field directly and never touch _info, so
		/// ContainedDataPresent can disagree with what is stored. ContainedDataValueSet keeps the
		/// flag and the field in step.
		/// </summary>
		public IDocumentLocalCopy DataLocalCopy
		{
			get
			{
				return this._datalocalCopy;
			}
			set
			{
				this._datalocalCopy = value;
			}

		}

		public IDocumentOperationProperty DataOperationProperty
		{
			get
			{
				return this._dataOperationProperty;
			}
			set
			{
				this._dataOperationProperty = value;
			}
		}

		public IDocumentFileContent DataFileContent
		{
			get
			{
				return this._datafileContent;
			}
			set
			{
				this._datafileContent = value;
			}
		}

		public IDocumentFileProperties DataFileProperties
		{
			get
			{
				return this._dataFileInfo;
			}
			set
			{
				this._dataFileInfo = value;
			}
		}

		public IDocumentPathProperty DataPathProperty
		{
			get
			{
				return this._dataPathProperty;
			}
			set
			{
				this._dataPathProperty = value;
			}
		}

		/// <summary>
		/// InitFromProperty writes through this property, so the propertycustom component must
		/// already exist when that method runs.
		/// </summary>
		public IDocumentPropertyCustom DataPropertyCustom
		{
			get
			{
				return this._dataPropertyCustom;
			}
			set
			{
				this._dataPropertyCustom = value;
			}
		}

		public IDocumentIdentification DataIdentification
		{
			get
			{
				return this._dataIdentification;
			}
			set
			{
				this._dataIdentification = value;
			}
		}

		#region constructors

		/// <summary>
		/// The chained constructor creates a default DocumentContainer. ContainedDataValueSet then
		/// replaces it with a DocumentContainerPratica built from the study id and the three
		/// nullable ids.
		/// </summary>
		public DocumentoStudio(int? pIdPratica, int? pIdAtt, int? pIdLavoro, string pIdStudio, string pDescr) :
			this(DocumentoStudio.ContainedDataEnum.container)
		{
			this.ContainedDataValueSet(DocumentoStudio.ContainedDataEnum.container,
				new DocumentContainerPratica(pIdStudio, pIdPratica, pIdAtt, pIdLavoro));
		}

		/// <summary>
		/// Keeps the default container made by the chained constructor and has it copy from
		/// pContainer, instead of storing the caller's reference.
		/// </summary>
		public DocumentoStudio(IDocumentContainer pContainer) :
				this(DocumentoStudio.ContainedDataEnum.container)
		{
			this.InitFromContainer(pContainer);
		}

		/// <summary>
		/// Stores the caller's identification object itself, replacing the default one the chained
		/// constructor made. A null argument clears both the identification flag and the field.
		/// </summary>
		public DocumentoStudio(IDocumentIdentification pDocumentIdentification) :
			this(DocumentoStudio.ContainedDataEnum.identification)
		{
			this.InitFromIdentification(pDocumentIdentification);
		}

		/// <summary>
		/// Flags identification, pathproperty and propertycustom so that InitFromProperty and
		/// InitFromPath find non-null components to write into.
		/// </summary>
		public DocumentoStudio(IDocumentProperties pDocumentProperty, IDocumentPathProperty pDocumentPathProperty) :
			this(DocumentoStudio.ContainedDataEnum.identification, DocumentoStudio.ContainedDataEnum.pathproperty, DocumentoStudio.ContainedDataEnum.propertycustom)
		{
			InitFromProperty(pDocumentProperty);
			InitFromPath(pDocumentPathProperty);
		}

		/// <summary>
		/// No path component is created here, so PathDb and FileName throw on an instance built
		/// this way.
		/// </summary>
		public DocumentoStudio(IDocumentProperties pDocumentProperty) :
			this(DocumentoStudio.ContainedDataEnum.identification, DocumentoStudio.ContainedDataEnum.propertycustom)
		{
			this.InitFromProperty(pDocumentProperty);
		}

		/// <summary>
		/// Needs both the propertycustom and identification components. Custom fields go into
		/// DataPropertyCustom, identification fields go through this class's setters into
		/// _dataIdentification, and IdStudio lands in the document's own _idStudio field. A null
		/// argument throws on the first read.
		/// </summary>
		public void InitFromProperty(IDocumentProperties pDcumentProperty)
		{
			this.DataPropertyCustom.Descrizione = pDcumentProperty.Descrizione;
			this.DataPropertyCustom.GlobalUsage = pDcumentProperty.GlobalUsage;
			this.DataPropertyCustom.Group = pDcumentProperty.Group;

			this.IdDocumento = pDcumentProperty.IdDocumento;
			this.IdStudio = pDcumentProperty.IdStudio;
			this.LanguageId = pDcumentProperty.LanguageId;
			this.Name = pDcumentProperty.Name;
			this.TipoDocumento = pDcumentProperty.TipoDocumento;
			this.TipoDocumentoDetail = pDcumentProperty.TipoDocumentoDetail;

			this.DataPropertyCustom.DataArchiviazione = pDcumentProperty.DataArchiviazione;
			this.DataPropertyCustom.VersioneArchivio = pDcumentProperty.VersioneArchivio;
			this.DataPropertyCustom.DataStoricizzazione = pDcumentProperty.DataStoricizzazione;
			this.DataPropertyCustom.DataPubblicazione = pDcumentProperty.DataPubblicazione;
			this.DataPropertyCustom.IdDocumentoArchivio = pDcumentProperty.IdDocumentoArchivio;
		}

		/// <summary>
		/// Needs the path component. Only FileName and PathDb are copied.
		/// </summary>
		public void InitFromPath(IDocumentPathProperty pDcumentPathProperty)
		{
			this.DataPathProperty.FileName = pDcumentPathProperty.FileName;
			this.DataPathProperty.PathDb = pDcumentPathProperty.PathDb;
		}

		/// <summary>
		/// Sets the localcopy flag first so DataLocalCopy is non-null. If a local copy already
		/// exists, that object is reused and its four fields are overwritten.
		/// </summary>
		public void InitFromLocalCopy(IDocumentLocalCopy pDocumentLocalCopy)
		{
			this.ContainedDataSet(DocumentoStudio.ContainedDataEnum.localcopy, true);
			this.DataLocalCopy.LocalDownloadPath = pDocumentLocalCopy.LocalDownloadPath;
			this.DataLocalCopy.LocalSourcePath = pDocumentLocalCopy.LocalSourcePath;
			this.DataLocalCopy.LocalPath = pDocumentLocalCopy.LocalPath;
			this.DataLocalCopy.LocalFileName = pDocumentLocalCopy.LocalFileName;
		}

		/// <summary>
		/// Shares the caller's object as the identification component rather than copying its
		/// values.
		/// </summary>
		public void InitFromIdentification(IDocumentIdentification pDocumentIdentification)
		{
			this.ContainedDataValueSet(DocumentoStudio.ContainedDataEnum.identification, pDocumentIdentification);
		}

		#endregion

		#region IDocument Members

		/// <summary>
		/// Returns a new DocumentContainer filled from this document through its IDocumentContainer
		/// getters. It throws when no container component is present, because those getters
		/// dereference _dataContainer.
		/// </summary>
		public DocumentContainer GetContainer()
		{
			DocumentContainer result = new DocumentContainer();
			result.InitFromContainer(this);
			return result;
		}

		#endregion

		#region IDocumentContainer Members

		/// <summary>
		/// Every container getter forwards to _dataContainer and throws NullReferenceException when
		/// the container flag was never set.
		/// </summary>
		public DocumentContainerTypeEnum ContainerType
		{
			get { return this._dataContainer.ContainerType; }
		}

		public int Anno
		{
			get { return this._dataContainer.Anno; }
		}

		public int Nr
		{
			get { return this._dataContainer.Nr; }
		}

		public int? ContractId
		{
			get { return this._dataContainer.ContractId; }
		}

		public int? IdSospeso
		{
			get { return this._dataContainer.IdSospeso; }
		}

		public int? PraticaModelloId
		{
			get { return this._dataContainer.PraticaModelloId; }
		}

		public int? AttivitaId
		{
			get { return this._dataContainer.AttivitaId; }
		}

		public int? LavoroId
		{
			get { return this._dataContainer.LavoroId; }
		}

		/// <summary>
		/// Delegates entirely to the container component and passes pEqualIfBothNull through
		/// unchanged.
		/// </summary>
		public bool CompareContainer(IDocumentContainer pDocumentContainer, bool pEqualIfBothNull)
		{
			return this._dataContainer.CompareContainer(pDocumentContainer, pEqualIfBothNull);
		}

		public void FillAnno(int pAnno, int pNr)
		{
			this._dataContainer.FillAnno(pAnno, pNr);
		}

		/// <summary>
		/// Creates a default container only if none exists. An existing one, including a
		/// DocumentContainerPratica, is kept and filled from pSource.
		/// </summary>
		public void InitFromContainer(IDocumentContainer pSource)
		{
			ContainedDataSet(DocumentoStudio.ContainedDataEnum.container, true);
			this._dataContainer.InitFromContainer(pSource);
		}
		#endregion

		#region IDocumentFilePropertiesRead Members

		/// <summary>
		/// No constructor here flags fileInfo, so callers must attach the component through
		/// ContainedDataSet or ContainedDataValueSet before reading these.
		/// </summary>
		public DateTime CreationTime
		{
			get { return this._dataFileInfo.CreationTime; }
		}

		public DateTime LastWriteTime
		{
			get { return this._dataFileInfo.LastWriteTime; }
		}

		public long Length
		{
			get { return this._dataFileInfo.Length; }
		}
		#endregion

		#region IDocumentFileContentRead Members

		/// <summary>
		/// Returns whatever array the file-content component holds. Reading it throws if the
		/// filecontent flag was never set.
		/// </summary>
		public byte[] ByteArray
		{
			get { return this._datafileContent.ByteArray; }
		}

		#endregion

		#region IDocumentOperationPropertyRead Members

		/// <summary>
		/// The operation component is also never created by a constructor here and must be attached
		/// before these getters are read.
		/// </summary>
		public string QueryEstrapolazioneBpoint
		{
			get { return this._dataOperationProperty.QueryEstrapolazioneBpoint; }
		}

		public DocumentUsageEnum InstanceUsage
		{
			get { return this._dataOperationProperty.InstanceUsage; }
		}

		#endregion

		#region IDocumentLocalCopyRead Members

		/// <summary>
		/// Local-copy getters forward to _datalocalCopy, which is non-null only after
		/// InitFromLocalCopy or an explicit flag or value set.
		/// </summary>
		public string LocalSourcePath
		{
			get { return this._datalocalCopy.LocalSourcePath; }
		}


		public string LocalPath
		{
			get { return this._datalocalCopy.LocalPath; }
		}

		public string LocalFullPath
		{
			get { return this._datalocalCopy.LocalFullPath; }
		}

		public string LocalFileName
		{
			get { return this._datalocalCopy.LocalFileName; }
		}

		public string LocalDownloadPath
		{
			get { return this._datalocalCopy.LocalDownloadPath; }
		}
		#endregion

		#region IDocumentPropertyCustomRead Members

        /// <summary>
        /// Alias that returns Descrizione.
        /// </summary>
        [Obsolete()]
        public string Descr
        {
            get { return this.Descrizione; }
        }

        /// <summary>
        /// Custom-property getters forward to _dataPropertyCustom, which only the
        /// IDocumentProperties constructors create.
        /// </summary>
        public string Descrizione
        {
            get { return this._dataPropertyCustom.Descrizione; }
        }

        public int? Group
        {
            get { return this._dataPropertyCustom.Group; }
        }

        public DateTime DataArchiviazione
        {
            get { return this._dataPropertyCustom.DataArchiviazione; }
        }

        public DateTime DataStoricizzazione
        {
            get { return this._dataPropertyCustom.DataStoricizzazione; }
        }

        public DateTime DataPubblicazione
        {
            get { return this._dataPropertyCustom.DataPubblicazione; }
        }

        public int IdDocumentoArchivio
        {
            get { return this._dataPropertyCustom.IdDocumentoArchivio; }
        }

        public int? VersioneArchivio
        {
            get { return this._dataPropertyCustom.VersioneArchivio; }
        }

        public DocumentUsageEnum GlobalUsage
        {
            get { return this._dataPropertyCustom.GlobalUsage; }
        }

		#endregion

		#region IDocumentPathPropertyRead Members

		/// <summary>
		/// Path getters need the pathproperty component, which only the two-argument properties
		/// constructor creates.
		/// </summary>
		public string PathDb
		{
			get { return this._dataPathProperty.PathDb; }
		}

		public string FileName
		{
			get { return this._dataPathProperty.FileName; }
		}



		#endregion

		#region IDocumentIdentificationRead Members

		/// <summary>
		/// These have setters even though the region holds the read interface. The setters write
		/// through to the identification component, so it must be present.
		/// </summary>
		public int IdDocumento
		{
			get { return this._dataIdentification.IdDocumento; }
			set { this._dataIdentification.IdDocumento= value; }
		}

		public string Name
		{
			get { return this._dataIdentification.Name; }
			set { this._dataIdentification.Name = value; }

		}

		public DocumentTypeEnum TipoDocumento
		{
			get { return this._dataIdentification.TipoDocumento; }
			set { this._dataIdentification.TipoDocumento = value; }

		}

		public DocumentTypeDetailEnum TipoDocumentoDetail
		{
			get { return this._dataIdentification.TipoDocumentoDetail; }
			set { this._dataIdentification.TipoDocumentoDetail = value; }
		}

		public string LanguageId
		{
			get { return this._dataIdentification.LanguageId; }
			set { this._dataIdentification.LanguageId = value; }
		}

		/// <summary>
		/// Kept on the document, not in the identification component. The compare before assigning
		/// gives the same result as a plain assignment.
		/// </summary>
		public string IdStudio
		{
			get { return this._idStudio; }
			set
			{
				if (value != this._idStudio)
				{
					this._idStudio = value;
				}
			}
		}


		#endregion
		#region static members

		/// <summary>
		/// Trova il documento dello studio di identificativo uguale a quello passato
		/// </summary>
		/// <param name="dsList"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		static public DocumentoStudio FindById(List<DocumentoStudio> dsList, int id)
		{
			// Linear scan that returns the first item whose IdDocumento equals id. With
			// duplicates, the earliest one wins. A null list or no match returns null. An item
			// without an identification component throws when it is reached.
			DocumentoStudio result = null;
			if (dsList != null)
			{
				foreach (DocumentoStudio item in dsList)
				{
					if (item.IdDocumento == id)
					{
						result = item;
						break;
					}
				}
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Deep copy made by serializing the whole object graph into memory and reading it back.
		/// Every component object reachable from here must be serializable, or Serialize throws.
		/// </summary>
		public object Clone()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			bf.Serialize(ms, this);
			ms.Flush();
			// Rewinds the stream to the start; without this, Deserialize would begin reading at
			// the end of the written data.
			ms.Position = 0;
			return ((DocumentoStudio)bf.Deserialize(ms));
		}

		/// <summary>
		/// Maps a document detail type to a mail-merge query name. The contract, contractletter and
		/// contractrenewal cases give "Contract"; practice and every other value give "Standard".
		/// An exception is traced and rethrown.
		/// </summary>
		static public string GetDataQueryForTemplate(string pIdStudio, DocumentTypeDetailEnum pDocumentTypeDetail)
		{
			using (TraceContext trctx = new TraceContext())
			{
				string result = null;

				try
				{
					switch (pDocumentTypeDetail)
					{
						case DocumentTypeDetailEnum.contractletter:
						case DocumentTypeDetailEnum.contractrenewal:
						case DocumentTypeDetailEnum.contract:
							result = MAILMERGE_CONTRACT;
							break;
						case DocumentTypeDetailEnum.practice:
							result = MAILMERGE_STANDARD;
							break;
						default:
							result = MAILMERGE_STANDARD;
							break;
					}
				}
				catch (Exception ex)
				{
					trctx.TraceError(ex);
					throw;
				}

				return result;
			}
		}

		/// <summary>
		/// These two constants are the only values GetDataQueryForTemplate returns.
		/// </summary>
		public const string MAILMERGE_STANDARD = "Standard";
		public const string MAILMERGE_CONTRACT = "Contract";

		#region IDocumentPropertyLockRead Members

		public IDocumentPropertyLockFieldsRead Lock{ get { return this._lock; } }

		#endregion
		/// <summary>
		/// Classi che compongono questo documento.
		/// Questa classe intorno a sé una bola di proprietà di accesso ai membri di tutte queste classi
		/// </summary>
		
		[Flags]
		public enum ContainedDataEnum
		{
			/// <summary>
			/// Each value is a distinct power of two, so any combination fits in _info as separate
			/// bits. none is 0.
			/// </summary>
			none = 0,
			container = 1,
			identification = 2,
			operation = 4,
			filecontent = 8,
			fileInfo = 16,
			localcopy = 32,
			propertycustom = 64,
			pathproperty = 128
		}

		/// <summary>
		/// Informazioni sui dati contenuti nei vari interfacciamenti al documento
		/// </summary>
		public ContainedDataEnum Info { get { return this._info; } set { this._info = value; } }

		/// <summary>
		/// True when every bit of pInfo is set. Example: _info = container|identification = 3. For
		/// identification (2), 3 &amp; 2 = 2, so true. For 7 (adding operation), 3 &amp; 7 = 3, not
		/// 7, so false. Passing none always gives true.
		/// </summary>
		public bool ContainedDataPresent(ContainedDataEnum pInfo)
		{
			return ((this._info & pInfo) == pInfo);
		}

		/// <summary>
		/// Updates the bit first, then for a single flag either creates a default component when
		/// none exists or drops the reference when clearing. Setting a flag that is already present
		/// keeps the existing component and its data.
		/// </summary>
		public void ContainedDataSet(ContainedDataEnum pInfo, bool pValue)
		{
			if (pValue)
				this._info |= pInfo;
			else
				this._info &= ~pInfo;

			// Combined values and none match no case, so for them only the bits in _info change.
			switch (pInfo)
			{
				case ContainedDataEnum.container:
					if (!pValue)
						this._dataContainer = null;
					else
						if (this._dataContainer == null)
							this._dataContainer = new DocumentContainer();

					break;
				case ContainedDataEnum.filecontent:
					if (!pValue)
						this._datafileContent = null;
					else
						if (this._datafileContent == null)
							this._datafileContent = new DocumentFileContent();

					break;

				case ContainedDataEnum.fileInfo:
					if (!pValue)
						this._dataFileInfo = null;
					else
						if (this._dataFileInfo == null)
							this._dataFileInfo = new DocFileInfo();

					break;
				case ContainedDataEnum.operation:
					if (!pValue)
						this._dataOperationProperty = null;
					else
						if (this._dataOperationProperty == null)
							this._dataOperationProperty = new DocumentOperationProperty();

					break;
				case ContainedDataEnum.identification:
					if (!pValue)
						this._dataIdentification = null;
					else
						if (this._dataIdentification == null)
							this._dataIdentification = new DocumentIdentificationProperty();

					break;

				case ContainedDataEnum.localcopy:
					if (!pValue)
						this._datalocalCopy = null;
					else
						if (this._datalocalCopy == null)
							this._datalocalCopy = new DocumentLocalCopy();

					break;

				case ContainedDataEnum.propertycustom:
					if (!pValue)
						this._dataPropertyCustom = null;
					else
						if (this._dataPropertyCustom == null)
							this._dataPropertyCustom = new DocumentPropertyCustom();

					break;
				case ContainedDataEnum.pathproperty:
					if (!pValue)
						this._dataPathProperty = null;
					else
						if (this._dataPathProperty == null)
							this._dataPathProperty = new DocumentPathProperty();

					break;
			}
		}

		/// <summary>
		/// The flag follows whether pValue is null, and the field is replaced outright. A value of
		/// the wrong interface type makes the cast throw InvalidCastException.
		/// </summary>
		public void ContainedDataValueSet(ContainedDataEnum pInfo, object pValue)
		{
			if (pValue != null)
				this._info |= pInfo;
			else
				this._info &= ~pInfo;

			switch (pInfo)
			{
				case ContainedDataEnum.container:
					this._dataContainer = (IDocumentContainer)pValue;
					break;
				case ContainedDataEnum.filecontent:
					this._datafileContent = (IDocumentFileContent)pValue;
					break;
				case ContainedDataEnum.fileInfo:
					this._dataFileInfo = (IDocumentFileProperties)pValue;
					break;
				case ContainedDataEnum.operation:
					this._dataOperationProperty = (IDocumentOperationProperty)pValue;
					break;
				case ContainedDataEnum.identification:
					this._dataIdentification = (IDocumentIdentification)pValue;
					break;
				case ContainedDataEnum.localcopy:
					this._datalocalCopy = (IDocumentLocalCopy)pValue;
					break;
				case ContainedDataEnum.propertycustom:
					this._dataPropertyCustom = (IDocumentPropertyCustom)pValue;
					break;
				case ContainedDataEnum.pathproperty:
					this._dataPathProperty = (IDocumentPathProperty)pValue;
					break;
			}
		}



	}

	/// <summary>
	/// Documento template per l'analisi della stampa unione
	/// </summary>
	[Serializable]
	public class TemplateFile
	{
		//dati per la distribuzione
		private byte[] _ByteArray;
		private string _nome;
		/// <summary>
		/// Dates are kept as raw ticks. An unset field is 0, which the getters return as
		/// DateTime.MinValue.
		/// </summary>
		private long _datacreazione;
		private long _datamodifica;
		private string _idStudio = string.Empty;
		private string _language;
		/// <summary>
		/// VersioneArchivio goes through this NullableInt wrapper instead of a plain int? field.
		/// </summary>
		private NullableInt _versionearchivio = new NullableInt();
		private long _dataarchiviazione;
		private long _datastoricizzazione;
		private long _datapubblicazione;
		private int _iddocumentoarchivio;
		private TemplateTypeEnum _tipoDocumento;

		/// <summary>
		/// The compare before assigning has the same effect as a plain assignment.
		/// </summary>
		public string Language
		{
			get
			{
				return this._language;
			}
			set
			{
				if (value != this._language)
				{
					this._language = value;
				}
			}
		}

		public byte[] ByteArray
		{
			get { return this._ByteArray; }
			set { this._ByteArray = value; }
		}

		public string Nome
		{
			get { return this._nome; }
			set { this._nome = value; }
		}

		public TemplateTypeEnum TipoDocumento
		{
			get { return _tipoDocumento; }
			set { _tipoDocumento = value; }
		}

		/// <summary>
		/// Only Ticks is stored, so the Kind of the assigned DateTime is lost. The getter returns a
		/// value with Kind Unspecified. For example, assigning a UTC time reads back as the same
		/// clock time with no kind.
		/// </summary>
		public DateTime DataCreazione
		{
			get
			{
				return new DateTime(_datacreazione);
			}
			set
			{
				if (value.Ticks != this._datacreazione)
				{
					this._datacreazione = value.Ticks;
				}
			}
		}

		public DateTime DataModifica
		{
			get
			{
				return new DateTime(_datamodifica);
			}
			set
			{
				if (value.Ticks != this._datamodifica)
				{
					this._datamodifica = value.Ticks;
				}
			}
		}

		public DateTime DataArchiviazione
		{
			get
			{
				return new DateTime(_dataarchiviazione);
			}
			set
			{
				if (value.Ticks != this._dataarchiviazione)
				{
					this._dataarchiviazione = value.Ticks;
				}
			}
		}

		public DateTime DataStoricizzazione
		{
			get
			{
				return new DateTime(_datastoricizzazione);
			}
			set
			{
				if (value.Ticks != this._datastoricizzazione)
				{
					this._datastoricizzazione = value.Ticks;
				}
			}
		}

		public DateTime DataPubblicazione
		{
			get
			{
				return new DateTime(_datapubblicazione);
			}
			set
			{
				if (value.Ticks != this._datapubblicazione)
				{
					this._datapubblicazione = value.Ticks;
				}
			}
		}

		/// <summary>
		/// Reads and writes delegate to the NullableInt wrapper's Get and Set.
		/// </summary>
		public int? VersioneArchivio
		{
			get { return this._versionearchivio.Get(); }
			set { this._versionearchivio.Set(value); }
		}

		public int IdDocumentoArchivio
		{
			get { return _iddocumentoarchivio; }
			set { _iddocumentoarchivio = value; }
		}

	}


	/// <summary>
	/// Error codes are distinct negative constants from -999 to -988, and each is passed to
	/// InteropException together with the message.
	/// </summary>
	[Serializable]
	public class DocumentException : InteropException
	{
		public const int FILEALREADYEXISTS = -999;
		public const int NOTFOUND = -998;
		public const int PATH_YEARNRNOTDEFINED = -997;
		public const int NULLDCOCUMENTNAME = -996;
		public const int PRATICANONTROVATA = -995;
		public const int IDPRATICAMANCANTE = -994;
		public const int CALLINGSTUDIODIFFERSFROMDOCSTUDIO = -993;
		public const int PENDINGITEMIDNOTDEFINED = -992;
		public const int CONTRACTIDNOTDEFINED = -991;
		public const int CONTRACTNOTFOUND = -990;
		public const int INVALIDCOCUMENTTYPEANDDETAIL = -989;
		public const int DOCUMENTTYPEUNDEFINED = -988;
		
		/// <summary>
		/// Public field that no constructor here sets; callers fill it after construction.
		/// </summary>
		public string File;

		/// <summary>
		/// Builds the exception with a null message and only the code.
		/// </summary>
		public DocumentException(int pErrCode) :
			this(null, pErrCode)
		{
		}

		public DocumentException(string pMessage, int pErrCode) :
			base(pErrCode, pMessage)
		{
			// Also stores the code in the inherited _code field after the base constructor has
			// run.
			this._code = pErrCode;
		}

		/// <summary>
		/// Serialization constructor that lets this [Serializable] exception be rebuilt from
		/// SerializationInfo. All data restoration is left to the base class.
		/// </summary>
		protected DocumentException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context)
		{
		}
	}

	/// <summary>
	/// File di un documento
	/// </summary>
	[Serializable]
	public class FileDocumento
	{
		/// <summary>
		/// Same ticks-based date storage as TemplateFile: unset dates read back as
		/// DateTime.MinValue, and the DateTime Kind is not kept.
		/// </summary>
		private byte[] _ByteArray;
		private string _nome;
		private long _datacreazione;
		private long _datamodifica;

		public DateTime DataCreazione
		{
			get
			{
				return new DateTime(_datacreazione);
			}
			set
			{
				if (value.Ticks != this._datacreazione)
				{
					this._datacreazione = value.Ticks;
				}
			}
		}

		public DateTime DataModifica
		{
			get
			{
				return new DateTime(_datamodifica);
			}
			set
			{
				if (value.Ticks != this._datamodifica)
				{
					this._datamodifica = value.Ticks;
				}
			}
		}

		public byte[] ByteArray
		{
			get { return this._ByteArray; }
			set { this._ByteArray = value; }
		}

		public string Nome
		{
			get { return this._nome; }
			set { this._nome = value; }
		}
	}

	/// <summary>
	/// Query criteria for lock state. The flag and the date bounds are nullable and kept in wrapper
	/// objects, and the name criterion is a SingleFieldQry created once.
	/// </summary>
	[Serializable]
	public class DocumentStudioQryLock
	{
		#region private members
		private NullableBool _isLocked = new NullableBool();
		private SingleFieldQry _name = new SingleFieldQry();
		private string _lockUsername;
		private string _lockMachine;
		private NullableDatetime _lockDateFrom = new NullableDatetime();
		private NullableDatetime _lockDateTo = new NullableDatetime();
		#endregion

		#region public

        public bool? Locked
		{
			get { return this._isLocked.Get(); }
			set { this._isLocked.Set(value); }
		}
		/// <summary>
		/// Read-only reference, so callers set the name criterion by changing the returned object
		/// rather than replacing it.
		/// </summary>
		public SingleFieldQry Name { get { return this._name; } }
		public string LockUsername
		{
			get { return this._lockUsername; }
			set { this._lockUsername = value; }
		}
		public string LockMachine
		{
			get { return this._lockMachine; }
			set { this._lockMachine = value; }
		}
        public DateTime? LockDateFrom
		{
			get { return this._lockDateFrom.Get(); }
			set { this._lockDateFrom.Set(value); }
		}
        public DateTime? LockDateTo
		{
			get { return this._lockDateTo.Get(); }
			set { this._lockDateTo.Set(value); }
		}
		#endregion

	}

	/// <summary>
	/// Adds id, type, language and extension criteria. The defaults are: both type fields
	/// undefined, CheckPath true, IdList empty but non-null, extension lists and LanguageId null.
	/// </summary>
	[Serializable]
	public class DocumentStudioQryBase : DocumentStudioQryLock
	{
		#region private members

		private NullableInt _id = new NullableInt();

		private DocumentTypeForQueryEnum _tipoDocumento = DocumentTypeForQueryEnum.undefined;

		private bool _checkPath = true;

		private ArrayList _idList = new ArrayList();
		private ArrayList _documentExtList;
		private ArrayList _templateExtList;

		private DocumentTypeDetailEnum _tipoDocumentodetail = DocumentTypeDetailEnum.undefined;
		private string _languageId = null;
		private bool _getNumeroCopie;

		#endregion

		#region public members

		/// <summary>
		/// Maps document, template, templateVallarex and undefined to their query types. Any other
		/// enum value leaves TipoDocumento unchanged.
		/// </summary>
		public void InitQryTypeFromDocumentType(DocumentTypeEnum pDocumentType)
		{
			switch (pDocumentType)
			{
				case DocumentTypeEnum.document:
					this.TipoDocumento = DocumentTypeForQueryEnum.instance;
					break;
				case DocumentTypeEnum.template:
					this.TipoDocumento = DocumentTypeForQueryEnum.template;
					break;
				case DocumentTypeEnum.templateVallarex:
					this.TipoDocumento = DocumentTypeForQueryEnum.templatewki;
					break;
				case DocumentTypeEnum.undefined:
					this.TipoDocumento = DocumentTypeForQueryEnum.undefined;
					break;
			}
		}

        /// <summary>
        /// Reverse mapping, where template expands to both template kinds. For example, instance
        /// gives [document], and template gives [template, templateVallarex]. A query type with no
        /// case returns null.
        /// </summary>
        public DocumentTypeEnum[] GetDocumentTypeFromQryType()
        {
            DocumentTypeEnum[] result = null;

            switch (this.TipoDocumento)
			{
                case DocumentTypeForQueryEnum.instance:
                    result = new DocumentTypeEnum[] { DocumentTypeEnum.document };
                    break;
                case DocumentTypeForQueryEnum.template:
                    result = new DocumentTypeEnum[] { DocumentTypeEnum.template, DocumentTypeEnum.templateVallarex };
                    break;
                case DocumentTypeForQueryEnum.templatestudio:
                    result = new DocumentTypeEnum[] { DocumentTypeEnum.template };
                    break;
                case DocumentTypeForQueryEnum.templatewki:
                    result = new DocumentTypeEnum[] { DocumentTypeEnum.templateVallarex };
                    break;
                case DocumentTypeForQueryEnum.undefined:
                    result = new DocumentTypeEnum[] { DocumentTypeEnum.undefined };
                    break;
            }
            return result;
        }

		public bool CheckPath
		{
			get { return this._checkPath; }
			set { this._checkPath = value; }
		}

		public bool GetNumeroCopie
		{
			get { return this._getNumeroCopie; }
			set { this._getNumeroCopie = value; }
		}

		public string LanguageId
		{
			get { return this._languageId; }
			set { this._languageId = value; }
		}

		public DocumentTypeForQueryEnum TipoDocumento
		{
			get { return this._tipoDocumento; }
			set { this._tipoDocumento = value; }
		}
		public DocumentTypeDetailEnum TipoDocumentoDetail
		{
			get { return this._tipoDocumentodetail; }
			set { this._tipoDocumentodetail = value; }
		}

		/// <summary>
		/// No setter, so ids are added to the existing list in place.
		/// </summary>
		public ArrayList IdList { get { return this._idList; } }

		public ArrayList InstanceExtList
		{
			get { return this._documentExtList; }
			set { this._documentExtList = value; }
		}

		public ArrayList TemplateExtList
		{
			get { return this._templateExtList; }
			set { this._templateExtList = value; }
		}

		public int? Id
		{
			get { return this._id.Get(); }
			set { this._id.Set(value); }
		}

		#endregion

	}

	/// <summary>
	/// Classe di transito dati propria dello Studio per la conversione in multistudio
	/// </summary>
	[Serializable]
	public class DocumentStudioQryConvertToMultistudio
	{
		#region private members

		/// <summary>
		/// Id and the two nullable flags go through wrapper objects, and the extension lists stay
		/// null until they are assigned.
		/// </summary>
		private NullableInt _id = new NullableInt();
		private NullableBool _nullPath = new NullableBool();
		private NullableBool _nullStudio = new NullableBool();

		private ArrayList _documentExtList;
		private ArrayList _templateExtList;

		#endregion

		#region public members

		public ArrayList DocumentExtList
		{
			get { return _documentExtList; }
			set { _documentExtList = value; }
		}

		public ArrayList TemplateExtList
		{
			get { return _templateExtList; }
			set { _templateExtList = value; }
		}

		public int? Id
		{
			get { return this._id.Get(); }
			set { this._id.Set(value); }
		}

		public Nullable<bool> NullStudio
		{
			get { return this._nullStudio.Get(); }
			set { this._nullStudio.Set(value); }
		}

		public Nullable<bool> NullPath
		{
			get { return this._nullPath.Get(); }
			set { this._nullPath.Set(value); }
		}

		#endregion
	}

	/// <summary>
	/// DocumentProperties contieve in c o n g l o m e razione 
	///     un oggetto con le properties
	///     un oggetto con le istanze associate a quella proviene (solo studio tradizionale).
	///     un campo stream con il lavoro (solo multistudio) 
	/// Siste solo per il multistudio
	/// </summary>
	[Serializable()]
	public class DocumentStudioWithInstances : DocumentProperties, 
		IDocumentProperties
		, IDocumentPropertyCustom				// campi per documentum
		, IDocumentPropertyCustomRead			// campi per documentum
		, IDocumentIdentification				// campi opzionali per dcoumentom
		, IDocumentIdentificationBase			// campi opzionali per dcoumentom
        , IDocumentIdentificationBaseRead		// campi per per documentum
		, IDocumentPropertyLock					// campi per per documentum
		, IExtendedProps						// campi per documentum
	{
		//istanze (file) associate (non nel multistudio)
		private ArrayList _instances = new ArrayList();
		/// <summary>
		/// Created empty with the object and has no setter, so instances are added to this list in
		/// place.
		/// </summary>
		public ArrayList Instances
		{
			get { return _instances; }
		}
		private Hashtable _extendedProperties = new Hashtable();
		/// <summary>
		/// Created empty with the object and read-only. Entries are added to the returned table.
		/// </summary>
		public Hashtable ExtendedProperties
		{
			get { return _extendedProperties; }
		}

	}
}
