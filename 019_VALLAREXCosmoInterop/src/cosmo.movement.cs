/*
 * Serializable query objects that gather optional filter criteria, sort and grouping settings and
 * read options, with no search logic beyond a few checks. MovimentoQryBase holds most movement
 * criteria, and MovimentoQry adds service-code groups. MovimentoParcellatoQry, RapportinoStatQry
 * and RapportinoQry are smaller, independent criteria sets, and RapportinoStat is a plain record
 * of a count, operator fields and a date. Optional values are exposed as nullable properties,
 * backed by wrapper fields or by strings and tick counts converted through _Bool and _Date. A
 * query can take another's read flags through its constructor, and MovimentoQryBase.Clone
 * deep-copies it by binary serialization.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Clone round-trips the whole object graph through BinaryFormatter, so this attribute is
    /// required. Any field added to this class, and any object placed in its ArrayLists, must also
    /// be serializable, or Clone throws a SerializationException at run time.
    /// </summary>
    [Serializable]
    public class MovimentoQryBase : IMovimentoQryBaseReadFlags, IMovementEntityTypeQry, IMovimentoQryForBilling
    {
        /// <summary>
        /// Every Nullable* wrapper field is created at its declaration and never reassigned. The
        /// properties only change the value a wrapper holds through Set, so a getter never meets a
        /// null wrapper.
        /// </summary>
        private NullableInt _id = new NullableInt();
        private NullableInt _idPratica = new NullableInt();
        private NullableInt _idAttivita = new NullableInt();
        private NullableInt _idLavoro = new NullableInt();
        private string _idStudio = null;
        private string _operatoreUsername = null;
        private string _tipomovimento = null;
        private string _idcliente = null;
        private NullableInt _idAgenda = new NullableInt();
        private NullableInt _annoDa = new NullableInt();
        private NullableInt _annoA = new NullableInt();
        private AnnoNr _nrPraticaDa = null;
        private AnnoNr _nrPraticaA = null;
        /// <summary>
        /// Read options: CalcDatiEconomici, ReadPracticeTemplateInfo and ReadTemplateStructureInfo
        /// start false, while ReadAnagData, ReadOperatorInfo, ReadPracticeStructureInfo,
        /// ReadTaskInfoEx and ReadInfoEx start true. The flags constructor overwrites all eight
        /// with the source's values.
        /// </summary>
        private bool _calcDatiEconomici = false;
        /// <summary>
        /// The sort order starts at sequence. The SortFieldCollection is created once here and has
        /// no setter, so callers add SortField entries to this same instance.
        /// </summary>
        private MovimentoQryBase.SortOrderEnum _sortOrder = SortOrderEnum.sequence;
        private MovimentoQryBase.SortFieldCollection _sortFieldList = new MovimentoQryBase.SortFieldCollection();
        private bool _readPraticaInfoEx = false;
		private NullableDatetime _dataorainizioDa = new NullableDatetime();
		private NullableDatetime _dataorainizioA = new NullableDatetime();
        private bool _readAnagData = true;
        private bool _readOperatorInfo = true;
        private bool _readPracticeStructureInfo = true;
        private bool _readTaskInfoEx = true;
        private bool _readInfoEx = true;
		/// <summary>
		/// _detailType has no initializer, and neither do _calcType and _practiceFeeType further
		/// down. Each therefore starts at whichever member of its enum has the numeric value 0.
		/// </summary>
		private Movimento.DetailTypeEnum _detailType; 
        /// <summary>
        /// Starts as a default ReadExcludeDataClass, with Read false and ReadDetail none. Next to
        /// it, _readDatiBozzaParc starts with ReadType no and KeepOneAmountForGroupedMov false.
        /// </summary>
        private MovimentoQryBase.ReadExcludeDataClass _readEscludeData = new ReadExcludeDataClass(); 
        private NullableBool _travasato = new NullableBool();
        private NullableBool _inBozza = new NullableBool();
        /// <summary>
        /// Defaults to all, the member with explicit value 2, so a new query does not narrow by
        /// item type.
        /// </summary>
        private MovimentoQryBase.SearchItemTypeEnum _searchItemTypeEnum = SearchItemTypeEnum.all;
        private NullableBool _parcellato = new NullableBool();
        private string _soggettoFatturante = null;
        private NullableBool _invoiceIssuerNotDefined = new NullableBool();
        private string _descrizione = null;
        private bool _useHierarchy = false;
        private bool _checkLinkWithUserReport = false;        
        /// <summary>
        /// These untyped ArrayLists have getters but no setters: IdPraticaList, IdList, Operatori
        /// and the later lists are filled by adding to the returned list. Each starts empty, and
        /// nothing here checks the type of the items added.
        /// </summary>
        private System.Collections.ArrayList _idPraticaList = new ArrayList();
        private System.Collections.ArrayList _idList = new ArrayList();        
        private System.Collections.ArrayList _operatori = new ArrayList(); 
        private MovimentoQryBase.ReadBozzaParcData _readDatiBozzaParc = new MovimentoQryBase.ReadBozzaParcData(); 
        private NullableBool _excluded = new NullableBool(); 
        /// <summary>
        /// Defaults to practice. Both EntityReference and the obsolete Hook read and write this one
        /// field.
        /// </summary>
        private Movimento.EntityReferenceEnum _hook = Movimento.EntityReferenceEnum.practice;
        private string _costRevenueOwner = null;
        private System.Collections.ArrayList _customerSubjectTypeAndCodeList = new ArrayList();
		private bool _placeHolder = false;
        private System.Collections.ArrayList _templateGenericItem = new ArrayList();
        private bool _readTemplateStructureInfo = false;
        private NullableInt _durataDa = new NullableInt();
        private NullableInt _durataA = new NullableInt();
        private Movimento.TipoCalcoloEnum _calcType;
        private bool _addIfVoidInvoiceIssuer = true; 	    // Per movimenti senza pratica
        private NullableDecimal _totalFrom = new NullableDecimal();
        private NullableDecimal _totalTo = new NullableDecimal();
        private System.Collections.ArrayList _groupByFields = new ArrayList();
        private NullableBool _serviceCodeNull = new NullableBool();
        private System.Collections.ArrayList _serviceCodeList = new ArrayList();
        private NullableBool _practiceClosed = new NullableBool();

        private Pratica.FeeTypeEnum _practiceFeeType;
        private NullableBool _allowFeeIndication = new NullableBool();
        private NullableBool _practiceServiceCodeDifferent = new NullableBool();
        /// <summary>
        /// Built with the enum's Type, and the Origin getter casts the stored value back to
        /// Movimento.OriginEnum?.
        /// </summary>
        private NullableEnum _origin = new NullableEnum(typeof(Movimento.OriginEnum));
        
        public MovimentoQryBase()
        {
        }

        /// <summary>
        /// Copies only the eight read flags and the draft-read settings from flags; every filter,
        /// sort and exclude setting keeps its default. A null flags gives the same state as the
        /// parameterless constructor. A non-null flags must expose a non-null ReadDatiBozzaParc,
        /// since Clone is called on it.
        /// </summary>
        public MovimentoQryBase(IMovimentoQryBaseReadFlags flags)
        {
            if (flags != null)
            {
                this.CalcDatiEconomici = flags.CalcDatiEconomici;
                this.ReadAnagData = flags.ReadAnagData;
                this.ReadPracticeTemplateInfo = flags.ReadPracticeTemplateInfo;
                this.ReadOperatorInfo = flags.ReadOperatorInfo;
                this.ReadPracticeStructureInfo = flags.ReadPracticeStructureInfo;
                this.ReadTemplateStructureInfo = flags.ReadTemplateStructureInfo;
                this.ReadTaskInfoEx = flags.ReadTaskInfoEx;
                this.ReadInfoEx = flags.ReadInfoEx;
                // Cloned rather than assigned, so the new query and the source never share one
                // ReadBozzaParcData. Changing ReadType or KeepOneAmountForGroupedMov on one later
                // leaves the other unchanged.
                _readDatiBozzaParc = (MovimentoQryBase.ReadBozzaParcData)flags.ReadDatiBozzaParc.Clone();
            }
        }

		public int? Id
		{
			get {return _id.Get();}
			set {_id.Set(value);}
		}

		public int? IdLavoro
		{
			get {return _idLavoro.Get();}
			set {_idLavoro.Set(value);}
		}

		public int? IdPratica 
		{
			get {return _idPratica.Get();}
			set {_idPratica.Set(value);}
		}

		public int? IdAttivita 
		{
			get {return _idAttivita.Get();}
			set {_idAttivita.Set(value);}
		}

		public string IdCliente 
		{
			get {return _idcliente;}
			set {_idcliente = value;}
		}

        public ArrayList CustomerSubjectTypeAndCodeList
        {
            get { return _customerSubjectTypeAndCodeList; }
        }

        public System.Collections.ArrayList TemplateGenericItem
        {
            get { return _templateGenericItem; }
        }

        public string IdStudio 
		{
			get {return _idStudio;}
			set {_idStudio = value;}
		}

		public string OperatoreUsername 
		{
			get {return _operatoreUsername;}
			set {_operatoreUsername = value;}
		}

		public string TipoMovimento
		{
			get {return _tipomovimento;}
			set {_tipomovimento = value;}
		}
		
		public int? AgendaId
		{
			get {return _idAgenda.Get();}
			set {_idAgenda.Set(value);}
		}

		/// <summary>
		/// DataOraInizioDa and DataOraInizioA are independent bounds, and nothing here checks that
		/// the lower one precedes the upper. The same holds for DurataDa/DurataA, AnnoDa/AnnoA,
		/// NrPraticaDa/NrPraticaA and TotalFrom/TotalTo.
		/// </summary>
		public DateTime? DataOraInizioDa
		{
			get {return _dataorainizioDa.Get();}
			set {_dataorainizioDa.Set(value);}
		}

		public DateTime? DataOraInizioA
		{
			get {return _dataorainizioA.Get();}
			set {_dataorainizioA.Set(value);}
		}

        public int? DurataDa
        {
            get { return _durataDa.Get(); }
            set { _durataDa.Set(value); }
        }

        public int? DurataA
        {
            get { return _durataA.Get(); }
            set { _durataA.Set(value); }
        }

		public int? AnnoDa 
		{
			get {return _annoDa.Get();}
			set {_annoDa.Set(value);}
		}

		public int? AnnoA
		{
			get {return _annoA.Get();}
			set {_annoA.Set(value);}
		}

		/// <summary>
		/// Stores the AnnoNr reference as passed, without copying it. Later changes to that object
		/// are therefore seen through this query, and by any other query holding the same
		/// reference.
		/// </summary>
		public AnnoNr NrPraticaDa 
		{
			get {return _nrPraticaDa;}
			set {_nrPraticaDa = value;}
		}

		public AnnoNr NrPraticaA 
		{
			get {return _nrPraticaA;}
			set {_nrPraticaA = value;}
		}

		public MovimentoQryBase.SortOrderEnum SortOrder
		{
			get {return _sortOrder;}
			set {_sortOrder = value;}
		}
        
        public MovimentoQryBase.SortFieldCollection SortFieldList
        {
            get { return _sortFieldList; }
        }

		public bool CalcDatiEconomici
		{
			get {return _calcDatiEconomici;}
			set {_calcDatiEconomici = value;}
		}

        public bool ReadAnagData
        {
            get { return _readAnagData; }
            set { _readAnagData = value; }
        }

		/// <summary>
		/// Backed by _readPraticaInfoEx. The flags constructor copies it like the other read flags.
		/// </summary>
		public bool ReadPracticeTemplateInfo
		{
			get {return _readPraticaInfoEx;}
			set {_readPraticaInfoEx = value;}
		}

        public bool ReadOperatorInfo
        {
            get { return _readOperatorInfo; }
            set { _readOperatorInfo = value; }
        }

        public bool ReadPracticeStructureInfo
        {
            get { return _readPracticeStructureInfo; }
            set { _readPracticeStructureInfo = value; }
        }

        public bool ReadTemplateStructureInfo
        {
            get { return _readTemplateStructureInfo; }
            set { _readTemplateStructureInfo = value; }
        }

        public bool ReadTaskInfoEx
        {
            get { return _readTaskInfoEx; }
            set { _readTaskInfoEx = value; }
        }

        public bool ReadInfoEx
        {
            get { return _readInfoEx; }
            set { _readInfoEx = value; }
        }

        /// <summary>
        /// No setter: callers configure exclusion reading on the returned instance, for example by
        /// calling InitToMaxDetail on it.
        /// </summary>
        public MovimentoQryBase.ReadExcludeDataClass ReadExcludeData
        {
            get { return _readEscludeData;}
        }

        /// <summary>
        /// Only the flags constructor replaces this instance, with a clone of the source's;
        /// everywhere else callers change the returned object in place.
        /// </summary>
        public MovimentoQryBase.ReadBozzaParcData ReadDatiBozzaParc
        {
            get { return _readDatiBozzaParc; }
        }

		public MovimentoQryBase.SearchItemTypeEnum SearchTypeEnum
		{
			get {return _searchItemTypeEnum;}
			set {_searchItemTypeEnum = value;}
		}

		public bool? Travasato
		{
			get {return _travasato.Get();}
			set {_travasato.Set(value);}
		}

		public bool? InBozza
		{
			get {return _inBozza.Get();}
			set {_inBozza.Set(value);}
		}

		public ArrayList Operatori
		{
			get {return _operatori;}
		}
		
		public Movimento.DetailTypeEnum DetailType
		{
			get {return _detailType;}
			set {_detailType = value;}
		}

		public bool? Parcellato
		{
			get {return _parcellato.Get();}
			set {_parcellato.Set(value);}
		}

		public string SoggettoFatturante
		{
			get {return _soggettoFatturante;}
			set {_soggettoFatturante = value;}
		}

        public bool? InvoiceIssuerNotDefined
        {
            get { return _invoiceIssuerNotDefined.Get(); }
            set { _invoiceIssuerNotDefined.Set(value); }
        }

		public string Descrizione
		{
			get {return _descrizione;}
			set {_descrizione = value;}
		}

		public bool UseHierarchy
		{
			get {return _useHierarchy;}
			set {_useHierarchy = value;}
		}

		public bool CheckLinkWithUserReport
		{
			get {return _checkLinkWithUserReport;}
			set {_checkLinkWithUserReport = value;}
		}
		
		public bool PlaceHolder
		{
			get {return _placeHolder;}
			set {_placeHolder = value;}
		}

		public bool? Excluded 
		{
			get {return _excluded.Get();}
			set {_excluded.Set(value);}
		}

        /// <summary>
        /// Forwards both ways to EntityReference, so setting Hook or EntityReference always yields
        /// the same value from either property.
        /// </summary>
        [Obsolete("Use EntityReference")]
        public Movimento.EntityReferenceEnum Hook
        {
            get { return EntityReference; }
            set { EntityReference = value; }
        }
        
        public Movimento.EntityReferenceEnum EntityReference 
        {
			get {return _hook;}
			set {_hook = value;}
        }
        
        /// <summary>
        /// Reports whether a movement linked to entityRefToTest passes the current EntityReference
        /// setting, with undefined meaning no restriction. Example: if EntityReference is
        /// undefined, testing practice or template both return true. If EntityReference is
        /// practice, testing practice returns true and testing template returns false.
        /// </summary>
        public bool IsEntityReferenceFilterSelected(Movimento.EntityReferenceEnum entityRefToTest)
        {
            bool filterIsSelected = false;
            switch (entityRefToTest)
            {
                case Movimento.EntityReferenceEnum.practice: filterIsSelected = (this.EntityReference == Movimento.EntityReferenceEnum.practice || this.EntityReference == Movimento.EntityReferenceEnum.undefined); break;
                case Movimento.EntityReferenceEnum.template: filterIsSelected = (this.EntityReference == Movimento.EntityReferenceEnum.template || this.EntityReference == Movimento.EntityReferenceEnum.undefined); break;
                // Testing undefined returns true whatever EntityReference holds.
                case Movimento.EntityReferenceEnum.undefined: filterIsSelected = true; break; 
            }
            // Any enum value not listed in the switch leaves the flag false.
            return filterIsSelected;
        }
		
		public ArrayList IdPraticaList
		{
			get {return _idPraticaList;}
		}

		public ArrayList IdList
		{
			get {return _idList;}
		}
		
		public string CostRevenueOwner
		{
			get {return _costRevenueOwner;}
			set {_costRevenueOwner = value;}
		}
		
		public bool AddIfVoidInvoiceIssuerForMovWhithoutPractice
		{
			get {return _addIfVoidInvoiceIssuer;}
			set {_addIfVoidInvoiceIssuer = value;}
		}
		
		public Movimento.TipoCalcoloEnum CalcType
		{
			get {return _calcType;}
			set {_calcType = value;}
		}

        public decimal? TotalFrom
        {
            get { return _totalFrom.Get(); }
            set { _totalFrom.Set(value); }
        }

        public decimal? TotalTo
        {
            get { return _totalTo.Get(); }
            set { _totalTo.Set(value); }
        }
        
        public System.Collections.ArrayList GroupByFields
        {
            get { return _groupByFields; }
        }

        public bool? ServiceCodeNull
        {
            get { return _serviceCodeNull.Get(); }
            set { _serviceCodeNull.Set(value);  }
        }

        public System.Collections.ArrayList ServiceCodeList
        {
            get { return _serviceCodeList; }
        }

        public bool? PracticeClosed
        {
            get { return _practiceClosed.Get(); }
            set { _practiceClosed.Set(value); }
        }

        public Pratica.FeeTypeEnum PracticeFeeType
        {
            get { return _practiceFeeType; }
            set { _practiceFeeType = value; }
        }

        public bool? PracticeAllowFeeIndication
        {
            get { return _allowFeeIndication.Get(); }
            set { _allowFeeIndication.Set(value); }
        }

        public bool? PracticeServiceCodeDifferent
        {
            get { return _practiceServiceCodeDifferent.Get(); }
            set { _practiceServiceCodeDifferent.Set(value); }
        }

        public Movimento.OriginEnum? Origin
        {
            get { return (Movimento.OriginEnum?)_origin.Get(); }
            set { _origin.Set(value); }
        }

        /// <summary>
        /// Makes a deep copy by writing this object's whole graph to a MemoryStream with
        /// BinaryFormatter and reading it back. Nested objects such as SortFieldList,
        /// ReadExcludeData, ReadDatiBozzaParc and the ArrayLists with their items are duplicated,
        /// so changes to the clone never reach the original. Because the deserialized object has
        /// the same runtime type as this one, the cast to MovimentoQry succeeds only when Clone is
        /// called on a MovimentoQry or a subclass of it.
        /// </summary>
        public MovimentoQry Clone()
        {
            MovimentoQry oClone = new MovimentoQry();

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter oBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream oMemoryStream = new System.IO.MemoryStream();
            oBinaryFormatter.Serialize(oMemoryStream, this);
            oMemoryStream.Flush();
            // Rewinds the stream after writing. Without this step Deserialize would start reading
            // at the end of the data and fail.
            oMemoryStream.Position = 0;
            oClone = (MovimentoQry)oBinaryFormatter.Deserialize(oMemoryStream);

            return oClone;
        }

        #region   class SortFieldCollection
        [Serializable]
        public class SortFieldCollection : ArrayList
        {
            /// <summary>
            /// Scans the list in order and returns true at the first entry whose Field equals
            /// pField, so duplicates don't change the result. An empty list returns false. Example:
            /// with entries for data and pratica, Contains(pratica) checks data, then matches
            /// pratica and returns true, while Contains(billnr) returns false.
            /// </summary>
            public bool Contains(SortField.FieldEnum pField)
            {
                bool oFound = false;
                // The foreach casts every element to SortField, so an item of any other type
                // throws InvalidCastException.
                foreach (SortField item in this)
                {
                    if (item.Field == pField)
                    {
                        oFound = true;
                        break;
                    }
                }
                return oFound;
            }
        }

        [Serializable]
        public class SortField
        {
            public enum FieldEnum
            {
                pratica,
                attivita,
                lavoro,
                prestazione,
                data,
                tipocalcolo,
                attivitaseq, 
                lavoroseq,
                description,
                customerId,
                movementype,
                draftYrNr,
                draftDate,
                billnr,
                billdate,
                expensetobill,
                totalAmount,
                invoiceissuer, 
                modello, 
                modelloattivita,
                modellolavoro,
                operatordesc, 
                id
            }
            public SortField.FieldEnum Field = SortField.FieldEnum.pratica;
            public OrderByDirectionEnum Direction;
            
            public SortField()
            {
            }
            
            public SortField(SortField.FieldEnum pField) : this(pField, OrderByDirectionEnum.ascending)
            {
            }
            
            public SortField(SortField.FieldEnum pField, OrderByDirectionEnum pDirection)
            {
                Field = pField;
                Direction = pDirection;
            }
        }
        #endregion

        #region   GroupByFieldEnum
        /// <summary>
        /// Lists the same names as SortField.FieldEnum without draftDate and id, so the numeric
        /// values differ from billnr on. For example, billnr is 13 in SortField.FieldEnum but 12
        /// here, which means converting between the two enums by number gives the wrong field.
        /// </summary>
        public enum GroupByFieldEnum
        {
            pratica,
            attivita,
            lavoro,
            prestazione,
            data,
            tipocalcolo,
            attivitaseq,
            lavoroseq,
            description,
            customerId,
            movementype,
            draftYrNr,
            billnr,
            billdate,
            expensetobill,
            totalAmount,
            invoiceissuer, 
            modello,
            modelloattivita, 
            modellolavoro,
            operatordesc
        }
        #endregion
        
        #region   class ReadBozzaParcData
        [Serializable]
        public class ReadBozzaParcData
        {
            public enum ReadTypeEnum
            {
                no, 
                bozza, 
                bozzaparc
            }
            
            private ReadBozzaParcData.ReadTypeEnum _readTypeEnum = ReadTypeEnum.no;
            private bool _keepOneAmountForGroupedMov = false;

            public bool KeepOneAmountForGroupedMov
            {
                get { return _keepOneAmountForGroupedMov; }
                set { _keepOneAmountForGroupedMov = value; }
            }

            public ReadBozzaParcData.ReadTypeEnum ReadType
            {
                get { return _readTypeEnum; }
                set { _readTypeEnum = value; }
            }
            
            /// <summary>
            /// Uses the same serialize-and-rewind round trip as MovimentoQryBase.Clone to return an
            /// independent copy. The result is typed Object, so callers cast it, as the flags
            /// constructor does.
            /// </summary>
            public Object Clone()
            {
                ReadBozzaParcData oClone = new ReadBozzaParcData();
                
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter oBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                System.IO.MemoryStream oMemoryStream = new System.IO.MemoryStream();
                oBinaryFormatter.Serialize(oMemoryStream, this);
                oMemoryStream.Flush();
                oMemoryStream.Position = 0;
                oClone = (ReadBozzaParcData)oBinaryFormatter.Deserialize(oMemoryStream);

                return oClone;
            }
        }
        #endregion
        
        #region   class ReadExcludeDataClass
        [Serializable]
        public class ReadExcludeDataClass
        {
            /// <summary>
            /// Each member is a distinct power of two, so details combine with bitwise OR. All five
            /// together make 31, the value InitToMaxDetail stores.
            /// </summary>
            [FlagsAttribute]
            public enum DetailEnum
            {
                none = 0,
                draft = 1,
                username = 2,
                practice = 4,
                contract = 8, 
                customer = 16
            }
            private bool _readExcludeData;
            private DetailEnum _readExcludeDataDetail = DetailEnum.none;

            public bool Read
            {
                get { return _readExcludeData; }
                set { _readExcludeData = value; }
            }

            public DetailEnum ReadDetail
            {
                get { return _readExcludeDataDetail; }
                set { _readExcludeDataDetail = value; }
            }
            
            /// <summary>
            /// True only when every bit of pDetail is set in ReadDetail. Example: with ReadDetail
            /// set to draft|practice (5), practice (4) gives 5&amp;4 = 4 and returns true, but
            /// draft|username (3) gives 5&amp;3 = 1 and returns false. Passing none (0) always
            /// returns true.
            /// </summary>
            public bool IsReadDetailSet(DetailEnum pDetail)
            {
                return (_readExcludeDataDetail & pDetail) == pDetail;
            }

            /// <summary>
            /// Turns on Read and sets all five detail bits. Read and ReadDetail are otherwise
            /// independent, so setting detail bits alone leaves Read false.
            /// </summary>
            public void InitToMaxDetail()
            {
                _readExcludeData = true;
                _readExcludeDataDetail = DetailEnum.draft | DetailEnum.username | DetailEnum.practice | DetailEnum.contract | DetailEnum.customer;
            }
        }
        #endregion
        
        #region   enum
		public enum SortOrderEnum
		{
            sequence,
			idDate,
            idOper,
            idOperDataRpt,
            fieldlist
		}

        /// <summary>
        /// Has explicit values 0 to 2, so stored or transmitted numbers keep their meaning even if
        /// members are reordered.
        /// </summary>
        public enum SearchItemTypeEnum
        {
            movement = 0,
            expense = 1,
            all = 2
        }
        #endregion
    }

	[Serializable]
	public class MovimentoQry : MovimentoQryBase
	{
        /// <summary>
        /// All three start as empty instances. GruppiPrestazione and ServCodeTypeGroupList have no
        /// setters and are filled in place, while PrestazioniEscluse can be replaced, including
        /// with null.
        /// </summary>
        private ServiceCodeKeyGroup _prestazioniEscluse = new ServiceCodeKeyGroup();
        private ServiceCodeKeyGroupList _gruppiPrestazioni = new ServiceCodeKeyGroupList();
        private ServiceCodeTypeGroupList _servCodeTypeGroupList = new ServiceCodeTypeGroupList();

	    public MovimentoQry()
        {
        }

        public MovimentoQry(IMovimentoQryBaseReadFlags flags) : base(flags)
        {
        }

        public ServiceCodeKeyGroup PrestazioniEscluse
		{
			get {return _prestazioniEscluse;}
			set {_prestazioniEscluse = value;}
		}

		public ServiceCodeKeyGroupList GruppiPrestazione
		{
			get {return _gruppiPrestazioni;}
		}
        
        public ServiceCodeTypeGroupList ServCodeTypeGroupList
        {
            get { return _servCodeTypeGroupList; }
        }

        /// <summary>
        /// Returns whatever _gruppiPrestazioni.GetAsList produces, or a new empty
        /// ServiceCodeKeyGroup when the field is null. The field has no setter, so the null branch
        /// is reached only if deserialization leaves it null.
        /// </summary>
        public ServiceCodeKeyGroup GetListaPrestazioni()
        {
            ServiceCodeKeyGroup oMyList = new ServiceCodeKeyGroup();

            if (_gruppiPrestazioni != null)
            {
                oMyList = _gruppiPrestazioni.GetAsList();
            }
            return oMyList;
        }

        /// <summary>
        /// Copies the items of pGruppoAL into a new ServiceCodeKeyGroup before storing it. Adding
        /// to or removing from pGruppoAL afterwards therefore does not change the stored group.
        /// Each item is cast to ServiceCodeKey, and a null pGruppoAL throws when the foreach
        /// starts.
        /// </summary>
        public void AddGruppoPrestazione(ServiceCodeKeyGroup pGruppoAL)
        {
            ServiceCodeKeyGroup oServCodeKeyList = new ServiceCodeKeyGroup();
            foreach (ServiceCodeKey oServCodeKeyItem in pGruppoAL)
            {
                oServCodeKeyList.Add(oServCodeKeyItem);
            }
            _gruppiPrestazioni.Add(oServCodeKeyList);
        }
	}

    
    [Serializable]
    public class MovimentoParcellatoQry
    {
        private NullableInt _idPratica = new NullableInt();
        /// <summary>
        /// Defaults to tutte, so a new query does not narrow by invoice type.
        /// </summary>
        private MovimentoParcellatoQry.TipoParcellaEnum _tipoparcella = TipoParcellaEnum.tutte;
        private string _customerSubjectAndCode;
        
        public int? IdPratica
        {
            get { return _idPratica.Get(); }
            set { _idPratica.Set(value); }
        }
        
        public MovimentoParcellatoQry.TipoParcellaEnum TipoParcella
        {
            get { return _tipoparcella; }
            set { _tipoparcella = value; }
        }

        public string CustomerSubjectAndCode
        {
            get { return _customerSubjectAndCode; }
            set { _customerSubjectAndCode = value; }
        }
        
        #region   enum
        public enum TipoParcellaEnum
        {
            tutte,
            reale,
            proforma
        }
        #endregion
    }
    
    [Serializable]
    public class RapportinoStatQry
    {
        /// <summary>
        /// The tri-state Approved and Visible are stored as strings produced by _Bool.Set and
        /// converted back by _Bool.Get. The date bounds are stored as long values produced by
        /// _Date.Set, and both start at 0.
        /// </summary>
        private string _idstudio = null;
        private string _operatoreusername = null;
        private string _approved = null;
        private string _visible = null;
        private long _datainizioda = 0;
        private long _datainizioa = 0;
        /// <summary>
        /// A new query has GetFirst false and Ascending true.
        /// </summary>
        private bool _getfirst = false;
        private bool _ascending = true;

        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
        }

        public string OperatoreUsername
        {
            get { return _operatoreusername; }
            set { _operatoreusername = value; }
        }

        public bool? Approved
        {
            get { return _Bool.Get(_approved); }
            set { _approved = _Bool.Set(value); }
        }
        
        public bool? Visible
        {
            get { return _Bool.Get(_visible); }
            set { _visible = _Bool.Set(value); }
        }

        public DateTime? DataInizioDa
        {
            get { return _Date.Get(_datainizioda); }
            set { _datainizioda = _Date.Set(value); }
        }

        public DateTime? DataInizioA
        {
            get { return _Date.Get(_datainizioa); }
            set { _datainizioa = _Date.Set(value); }
        }
        
        public bool GetFirst
        {
            get { return _getfirst; }
            set { _getfirst = value; }
        }

        public bool Ascending
        {
            get { return _ascending; }
            set { _ascending = value; }
        }
    }
    

    [Serializable]
    public class RapportinoStat
    {
        private int _count = 0;
        private string _operatoreusername = null;
        private string _operatoredescrizione = null;
        /// <summary>
        /// The date is held as a raw tick count, starting at 0.
        /// </summary>
        private long _date = 0;

        public string OperatoreUsername
        {
            get { return _operatoreusername; }
            set { _operatoreusername = value; }
        }

        public string OperatoreDescrizione
        {
            get { return _operatoredescrizione; }
            set { _operatoredescrizione = value; }
        }

        /// <summary>
        /// Rebuilds the DateTime from its ticks, so an unset record reads back as
        /// DateTime.MinValue. Only Ticks is stored, which means the Kind of the assigned value is
        /// dropped and reads back as Unspecified.
        /// </summary>
        public DateTime Date
        {
            get { return new DateTime(_date); }
            set { _date = value.Ticks; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
    }

    /// <summary>
    /// Uses the same storage patterns as the other queries: wrapper fields for optional numbers,
    /// _Bool strings for Automatico, Chiuso, Approvato and Visibile, and _Date longs for the date
    /// bounds, each starting at 0.
    /// </summary>
    [Serializable]
    public class RapportinoQry
    {
        private NullableInt _id = new NullableInt();
        private string _idstudio = null;
        private string _operatoreusername = null;
        private string _responsabile = null;
        private NullableInt _praticaid = new NullableInt();
        private NullableInt _attivitaid = new NullableInt();
        private NullableInt _lavoroid = new NullableInt();
        private string _automatico = null;
        private long _datainizioda = 0;
        private long _datainizioa = 0;
        private string _descrizione = null;
        private NullableInt _durata = new NullableInt();
        private string _chiuso = null;
        private string _visibile = null;
        private string _approvato = null;
        private NullableInt _avanzamento = new NullableInt();
        private string _idCliente = null;
        private NullableInt _idMovimento = new NullableInt();
        private NullableInt _idAgenda = new NullableInt();
        private NullableInt _annoDa = new NullableInt();
        private NullableInt _annoA = new NullableInt();
        private AnnoNr _nrPraticaDa = null;
        private AnnoNr _nrPraticaA = null;
        private bool _gestioneRapportini = true;
        private string _soggettoFatturante = null;
        private string _titolareCostiRicavi = null;
        private NullableInt _modello = new NullableInt();
        /// <summary>
        /// An untyped ArrayList with no setter. Unlike MovimentoQryBase.SortFieldList, it has no
        /// Contains(FieldEnum) helper, so callers must scan it themselves.
        /// </summary>
        private System.Collections.ArrayList _sortFieldList = new ArrayList();
        
        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }

        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
        }

        public string OperatoreUsername
        {
            get { return _operatoreusername; }
            set { _operatoreusername = value; }
        }

        public string Responsabile
        {
            get { return _responsabile; }
            set { _responsabile = value; }
        }

        public int? LavoroId
        {
            get { return _lavoroid.Get(); }
            set { _lavoroid.Set(value); }
        }
        
        public int? PraticaId
        {
            get { return _praticaid.Get(); }
            set { _praticaid.Set(value); }
        }
        
        public int? AttivitaId
        {
            get { return _attivitaid.Get(); }
            set { _attivitaid.Set(value); }
        }

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        public int? Avanzamento
        {
            get { return _avanzamento.Get(); }
            set { _avanzamento.Set(value); }
        }

        public int? Durata
        {
            get { return _durata.Get(); }
            set { _durata.Set(value); }
        }

        public bool? Automatico
        {
            get { return _Bool.Get(_automatico); }
            set { _automatico = _Bool.Set(value); }
        }

        public bool? Chiuso
        {
            get { return _Bool.Get(_chiuso); }
            set { _chiuso = _Bool.Set(value); }
        }

        public bool? Approvato
        {
            get { return _Bool.Get(_approvato); }
            set { _approvato = _Bool.Set(value); }
        }

        public bool? Visibile
        {
            get { return _Bool.Get(_visibile); }
            set { _visibile = _Bool.Set(value); }
        }

        public DateTime? DataInizioDa
        {
            get { return _Date.Get(_datainizioda); }
            set { _datainizioda = _Date.Set(value); }
        }

        public DateTime? DataInizioA
        {
            get { return _Date.Get(_datainizioa); }
            set { _datainizioa = _Date.Set(value); }
        }

        public string ClienteId
        {
            get { return _idCliente; }
            set { _idCliente = value; }
        }

        public int? MovimentoId
        {
            get { return _idMovimento.Get(); }
            set { _idMovimento.Set(value); }
        }

        public int? AgendaId
        {
            get { return _idAgenda.Get(); }
            set { _idAgenda.Set(value); }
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

        public AnnoNr NrPraticaDa
        {
            get { return _nrPraticaDa; }
            set { _nrPraticaDa = value; }
        }

        public AnnoNr NrPraticaA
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

        public int? Modello
        {
            get { return _modello.Get(); }
            set { _modello.Set(value); }
        }

        public System.Collections.ArrayList SortFieldList
        {
            get { return _sortFieldList; }
        }

        #region   class SortField
        /// <summary>
        /// A separate type from MovimentoQryBase.SortField, with its own FieldEnum and its own
        /// asc/desc OrderByDirectionEnum. Values of one can't be used for the other. Field defaults
        /// to practice and Direction to asc, and both the parameterless and the one-argument
        /// constructor end with asc.
        /// </summary>
        [Serializable()]
        public class SortField
        {
            public enum FieldEnum
            {
                practice,
				activity,
				task,
                date,
                username
            }
            public enum OrderByDirectionEnum
            {
                asc,
                desc
            }
			public SortField.FieldEnum Field = SortField.FieldEnum.practice;
            public OrderByDirectionEnum Direction = OrderByDirectionEnum.asc;
            
            public SortField()
            { }

            public SortField(SortField.FieldEnum pField) : this(pField, OrderByDirectionEnum.asc)
            { }

            public SortField(SortField.FieldEnum pField, OrderByDirectionEnum pDirection)
            {
                Field = pField;
                Direction = pDirection;
            }
        }
        #endregion
    }
}
