/*
 * Builds a document query from a base query, from a lock query or from a document container, and
 * Clone deep-copies it. The filters LavoroId, AttivitaId, PraticaId, SospesoId, ContractId and
 * Year are int? values held in NullableInt wrappers. Alongside them are id lists, a container
 * type, a customer id and flags for sub-levels and file info. The container constructor maps each
 * handled container type to the filters that identify it, and throws NotImplementedException for
 * any other type.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class DocumentStudioQry : DocumentStudioQryBase
    {

        /// <summary>
        /// Copies the base-query fields listed here. Fields not listed keep their defaults.
        /// </summary>
        public DocumentStudioQry(DocumentStudioQryBase pQryBase)
        {
            this.CheckPath = pQryBase.CheckPath;
            this.GetNumeroCopie = pQryBase.GetNumeroCopie;
            this.Id = pQryBase.Id;
            this.InstanceExtList = pQryBase.InstanceExtList;
            this.LanguageId = pQryBase.LanguageId;
            this.TemplateExtList = pQryBase.TemplateExtList;
            this.TipoDocumento = pQryBase.TipoDocumento;
            this.TipoDocumentoDetail = pQryBase.TipoDocumentoDetail;
            this.InitFormQryLock(pQryBase);
        }
        /// <summary>
        /// Copies the lock filter fields. Name is filled by calling Init on the existing Name
        /// object rather than by assignment.
        /// </summary>
        public DocumentStudioQry(DocumentStudioQryLock pQryLock)
        {
            this.LockDateFrom = pQryLock.LockDateFrom;
            this.LockDateTo = pQryLock.LockDateTo;
            this.Locked = pQryLock.Locked;
            this.LockMachine = pQryLock.LockMachine;
            this.LockUsername = pQryLock.LockUsername;
            this.Name.Init(pQryLock.Name);
        }
        private void InitFormQryLock(DocumentStudioQryLock pQryLock)
        {
        }

        /// <summary>
        /// A null container leaves every filter at its default, the same as the parameterless
        /// constructor.
        /// </summary>
        public DocumentStudioQry(IDocumentContainer container)
        {
            if (container != null)
            {
                this.DocumentContainerType = container.ContainerType;

                switch (container.ContainerType)
                {
                    case DocumentContainerTypeEnum.undefined:
                        break;

                    // Contract types set only Year and ContractId. Example: a contratto container
                    // with Anno 3 and ContractId 7 gives Year=3 and ContractId=7, and leaves
                    // PraticaId, AttivitaId and LavoroId untouched.
                    case DocumentContainerTypeEnum.modelloContratto:
                    case DocumentContainerTypeEnum.contratto:
                        this.Year = container.Anno;
                        this.ContractId = container.ContractId;
                        break;

                    case DocumentContainerTypeEnum.modelloVallarex:
                    case DocumentContainerTypeEnum.modello:
                    case DocumentContainerTypeEnum.pratica:
                        this.Year = container.Anno;
                        // PraticaId is taken from the container's PraticaModelloId for practices
                        // and for both model types alike.
                        this.PraticaId = container.PraticaModelloId;
                        this.AttivitaId = container.AttivitaId;
                        this.LavoroId = container.LavoroId;
                        break;

                    // The pending item id is appended to PendingItemIdList; SospesoId is not set
                    // here.
                    case DocumentContainerTypeEnum.pendingitem:
                        this.PendingItemIdList.Add(container.IdSospeso);
                        break;

                    default:
                        throw new NotImplementedException("ContainerType: " + container.ContainerType);
                }
            }
        }
        public DocumentStudioQry()
		{
		}

		/// <summary>
		/// Each filter wrapper is created with the instance and changed through Set, so the wrapper
		/// object itself is never replaced.
		/// </summary>
		private NullableInt _lavoroId = new NullableInt();
		public int? LavoroId
		{
			get{ return _lavoroId.Get();}
			set{ _lavoroId.Set(value); }
		}	

		private NullableInt _attivitaId = new NullableInt();
		public int? AttivitaId
		{
			get{ return _attivitaId.Get();}
			set{ _attivitaId.Set(value); }
		}

		private NullableInt _praticad = new NullableInt();
		public int? PraticaId
		{
			get{ return _praticad.Get();}
			set{ _praticad.Set(value); }
		}
        private ArrayList _praticaidlist = new ArrayList();
        public ArrayList PraticaIdList
        {
            get { return _praticaidlist; }
        }

        /// <summary>
        /// Exposed read-only; callers add contract ids to the returned list in place.
        /// </summary>
        public ArrayList ContractIdList
        {
            get { return _contractIdList; }
        }

		private NullableInt _sospesoId = new NullableInt();
		public int? SospesoId
		{
			get{ return _sospesoId.Get();}
			set{ _sospesoId.Set(value); }
		}
        private ArrayList _sospesoidlist = new ArrayList();
        public ArrayList PendingItemIdList
        {
            get { return _sospesoidlist; }
        }


        private NullableInt _contractId = new NullableInt();
        public int? ContractId
        {
            get { return _contractId.Get(); }
            set { _contractId.Set(value); }
        }
        private ArrayList _contractIdList = new ArrayList();

        private NullableInt _year = new NullableInt();
        public int? Year
        {
            get { return _year.Get(); }
            set { _year.Set(value); }
        }

		private bool _getSubLevel = false;
		public bool GetSubLevel
		{
			get{ return _getSubLevel;}
			set{ _getSubLevel = value; }
		}
		private bool _getFileInfo = false;
		public bool GetFileInfo
		{
			get{ return _getFileInfo;}
			set{ _getFileInfo = value; }
		}

        private DocumentContainerTypeEnum _documentContainerType = DocumentContainerTypeEnum.undefined;
        public DocumentContainerTypeEnum DocumentContainerType
        {
            get { return _documentContainerType; }
            set { _documentContainerType = value; }
        }

		private string _customerId = null;
		public string CustomerId
		{
			get{ return _customerId;}
			set{ _customerId = value; }
		}
		/// <summary>
		/// Round-trips the whole query through BinaryFormatter, so the id lists in the copy are
		/// separate from the original's. Every field must stay serializable, and the stream is
		/// rewound before it is read back.
		/// </summary>
		public DocumentStudioQry Clone()
		{
			DocumentStudioQry result = new DocumentStudioQry();
  			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms, this);
			ms.Flush(); 
			ms.Position = 0;
			result = (DocumentStudioQry)bf.Deserialize(ms);

            return result;
		}
		
	}

}
