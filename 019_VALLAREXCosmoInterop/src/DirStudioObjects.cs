/*
 * Serializable query and result objects for a practice, activity and task structure and for its
 * templates, plus operator and agenda records. StrutturaQry and StrutturaModelloQry carry filter
 * values, read flags that choose which extra data to load, sort choices and an optional
 * HelpQueryClass tree. Each of them clones itself deeply by a round trip through BinaryFormatter,
 * and InitReadFilter copies only the read-related settings from another query of the same type.
 * HelpQueryClass builds a tree of operator groups over numeric field codes and renders it as
 * indented text, optionally naming the fields through an enum. The remaining types hold operator
 * filters, agenda selection state, an XML description reader and service lists that carry error
 * codes.
 */
using System;
using System.Data;

namespace VALLAREX.Cosmo.Interop {

        /// <summary>
        /// Query over the practice structure. Every member must stay serializable, because Clone
        /// copies the object by serializing it; a field of a type without [Serializable] would make
        /// Clone throw.
        /// </summary>
        [Serializable]
        public class StrutturaQry : PianificazioneQry, ICloneable, IExtendedProps
        {
            private bool _getDatiEconomici;
            /// <summary>
            /// Set only through the constructor or DatiEconomiciZeroInit; the parameterless
            /// constructor leaves it false.
            /// </summary>
            private bool _getDatiEconomiciZeroInit;
            private bool _getPracticeOperators;
            private string _attivitaResponsabileUsername;
            private string _lavoroResponsabileUsername;
            private SortPracticeEnum _sortPractice;
            private OrderByDirectionEnum _sortPracticeDirection;

            private SortActivityTaskEnum _sortActivityTask;
            private OrderByDirectionEnum _sortActivityTaskDirection;

            private TipoScadenzaPratica _tipoScadenza;

            private bool _readhasmovements;
            private string _usernamePracticeCanWorkOn;

            private bool _readDocumentTemplates;

            private bool _readOperatorInfo;
            /// <summary>
            /// Optional condition tree; null means no such condition is attached.
            /// </summary>
            private HelpQueryClass _helpQuery = null;

            public StrutturaQry() : this(false) { }

            public StrutturaQry(bool pDatiEconomiciZeroInit) {
                _getDatiEconomiciZeroInit = pDatiEconomiciZeroInit;
            }
         
            /// <summary>
            /// Copies the read settings from qry: DynamicFields becomes a new ArrayList holding the
            /// same elements, so adding or removing entries later does not affect qry. Filters, ids
            /// and sort choices are not touched. qry and its DynamicFields must not be null, or
            /// this throws.
            /// </summary>
            public void InitReadFilter(StrutturaQry qry) {
                DynamicFields = (System.Collections.ArrayList)qry.DynamicFields.Clone();
                ReadAnagData = qry.ReadAnagData;
                ReadHasMovements = qry.ReadHasMovements;
                ReadOperatorInfo = qry.ReadOperatorInfo;
            }

            public bool GetDatiEconomici {
                set { _getDatiEconomici = value; } 
                get { return _getDatiEconomici; }
            }

            public bool DatiEconomiciZeroInit {
                set { _getDatiEconomiciZeroInit = value; } 
                get { return _getDatiEconomiciZeroInit; }
            }

            /// <summary>
            /// Starts true, unlike the other read flags here, which start false.
            /// </summary>
            private bool _readAnagData = true;

            public bool ReadAnagData {
                get { return _readAnagData; }
                set { _readAnagData = value; }
            }

            public bool ReadDocumentTemplates {
                get { return _readDocumentTemplates; }
                set { _readDocumentTemplates = value; }
            }

            /// <summary>
            /// Holders like this one keep nullable values; the matching property reads with Get and
            /// writes with Set, so the holder itself is never replaced.
            /// </summary>
            private NullableInt _operationId = new NullableInt();

                        
            private NullableDatetime _readAnagDataCustomerDateAt = new NullableDatetime();
            public Nullable<DateTime> ReadAnagDataCustomerDateAt { 
                get { return _readAnagDataCustomerDateAt.Get(); } 
                set { _readAnagDataCustomerDateAt.Set(value); }
            }

            public bool GetPracticeOperators {
                set { _getPracticeOperators = value; }
                get { return _getPracticeOperators; }
            }

            public OrderByDirectionEnum SortPracticeDirection {
                get { return _sortPracticeDirection; }
                set { _sortPracticeDirection = value; }
            }

            public SortPracticeEnum SortPractice {
                get { return _sortPractice; }
                set { _sortPractice = value; }
            }

            public OrderByDirectionEnum SortActivityTaskDirection {
                get { return _sortActivityTaskDirection; }
                set { _sortActivityTaskDirection = value; }
            }

            public SortActivityTaskEnum SortActivityTask {
                get { return _sortActivityTask; }
                set { _sortActivityTask = value; }
            }

            public Nullable<Int32> OperationId { 
                get { return _operationId.Get(); } 
                set { _operationId.Set(value); }
            }

            public string AttivitaResponsabileUsername {
                set { _attivitaResponsabileUsername = value; } 
                get { return _attivitaResponsabileUsername; }
            }

            public string LavoroResponsabileUsername {
                set { _lavoroResponsabileUsername = value; } 
                get { return _lavoroResponsabileUsername; }
            }
            
            /// <summary>
            /// List of requested extra fields; InitReadFilter replaces it with a copy taken from
            /// the other query, and the setter can also make it null.
            /// </summary>
            private System.Collections.ArrayList _dynamicFields = new System.Collections.ArrayList();

            public System.Collections.ArrayList DynamicFields {
                get { return _dynamicFields; }
                set { _dynamicFields = value; }
            }
            
            private System.Collections.ArrayList _clienteId = new System.Collections.ArrayList();

            public System.Collections.ArrayList IdCliente {
                get { return _clienteId; }
                set { _clienteId = value; }
            }
            
            /// <summary>
            /// Defaults to all; ActiveCustomerAt is kept apart from it in its own nullable holder.
            /// </summary>
            private ActiveCustomerFlagEnum _clientiattivi = ActiveCustomerFlagEnum.all;
            private NullableDatetime _activeCustomerAt = new NullableDatetime();

            public ActiveCustomerFlagEnum ActiveCustomer {
                get { return _clientiattivi; }
                set { _clientiattivi = value; }
            }
            
            public Nullable<DateTime> ActiveCustomerAt { 
                get { return _activeCustomerAt.Get(); } 
                set { _activeCustomerAt.Set(value); }
            }

            private TipoPraticaEnum _tipoPratica = TipoPraticaEnum.tutte;
            public TipoPraticaEnum TipoPratica {
                get { return _tipoPratica; }
                set { _tipoPratica = value; }
            }
            
            private TipoOnorarioEnum _tipoOnorario = TipoOnorarioEnum.tutti;

            public TipoOnorarioEnum TipoOnorario {
                get { return _tipoOnorario; }
                set { _tipoOnorario = value; }
            }

            public TipoScadenzaPratica TipoScadenza {
                get { return _tipoScadenza; }
                set { _tipoScadenza = value; }
            }
            
            /// <summary>
            /// Exposed through ItemQryList without a setter, so entries are added to this same list
            /// and the list is never swapped out.
            /// </summary>
            private System.Collections.ArrayList _itemQryList = new System.Collections.ArrayList();
            private NullableDatetime _practiceCanWorkOnDate = new NullableDatetime();
        
            private NullableBool _praticheAperte = new NullableBool();
            public Nullable<bool> PraticheAperte { 
                get { return _praticheAperte.Get(); } 
                set { _praticheAperte.Set(value); }
            }

            private NullableBool _praticheIniziate = new NullableBool();
            public Nullable<bool> PraticheIniziate { 
                get { return _praticheIniziate.Get(); } 
                set { _praticheIniziate.Set(value); }
            }

            public bool ReadHasMovements {
                set { _readhasmovements = value; } 
                get { return _readhasmovements; }
            }
            
            public bool ReadOperatorInfo {
                set { _readOperatorInfo = value; } 
                get { return _readOperatorInfo; }
            }
            
            /// <summary>
            /// Starts true, like ReadAnagData.
            /// </summary>
            private bool _readTemplate = true;
            public bool ReadTemplate {
                get { return _readTemplate; } 
                set { _readTemplate = value; } 
            }

            /// <summary>
            /// Callers fill this list in place; the list is created with the query and is never
            /// null unless deserialized otherwise.
            /// </summary>
            public System.Collections.ArrayList ItemQryList { 
                get { return _itemQryList; }
            }
            
            public string PracticeCanWorkOnUsername {
                set { _usernamePracticeCanWorkOn = value; }
                get { return _usernamePracticeCanWorkOn; }
            }

            public Nullable<DateTime> PracticeCanWorkOnDate {
                get { return _practiceCanWorkOnDate.Get(); }
                set { _practiceCanWorkOnDate.Set(value); }
            }

            private NullableBool _indicazioneforfait = new NullableBool();
            public Nullable<bool> Indicazioneforfait {
                get { return _indicazioneforfait.Get(); }
                set { _indicazioneforfait.Set(value); }
            }

            private LanguageQueryEnum _languageQuery = LanguageQueryEnum.current;
            public LanguageQueryEnum LanguageQuery {
                get { return _languageQuery; }
                set { _languageQuery = value; }
            }

            /// <summary>
            /// Text filters of this kind are get-only and created with the query, so callers set
            /// their contents and never replace the instance.
            /// </summary>
            private SingleFieldQry _taskDescription = new SingleFieldQry();
            public SingleFieldQry TaskDescription {
                get { return _taskDescription; }
            }

            private SingleFieldQry _activityDescription = new SingleFieldQry();
            public SingleFieldQry ActivityDescription {
                get { return _activityDescription; }
            }

            private SingleFieldQry _practiceDescription = new SingleFieldQry();
            public SingleFieldQry PracticeDescription {
                get { return _practiceDescription; }
            }            

            private SingleFieldQry _templateTaskAltIndex = new SingleFieldQry();
            public SingleFieldQry TemplateTaskAltIndex {
                get { return _templateTaskAltIndex; }
            }

            public HelpQueryClass HelpQuery {
                set { _helpQuery = value; }
                get { return _helpQuery; }
            }

            /// <summary>
            /// Free-form key/value store shared with callers by reference; reading it and adding to
            /// it changes this query directly.
            /// </summary>
            private System.Collections.Hashtable _extendedProperties = new System.Collections.Hashtable();
            public System.Collections.Hashtable ExtendedProperties {
                get { return _extendedProperties; }
            }

            /// <summary>
            /// ActiveCustomer selects one of these; the values that end in At appear alongside
            /// ActiveCustomerAt, and the default is all.
            /// </summary>
            public enum ActiveCustomerFlagEnum {
                activeAt,
                notActiveAt,
                activeNoDate,
                notActiveNoDate,
                all
            }

            public enum DynamicFieldEnum {
                  pIndicazioneonorario
                , pCodiceprestazione
                , pDescPrestazione
                , pIdSoggettoFatturante
                , pTipoonorario
                , customerFiscalCode
                , customerVatNumber
                , customerType
                , onorarioconcordato
                , indicazioneforfait
                , practiceaccountable
                , expensechargeable
                , costrevenueowner
                , momentoParcellazione
                , periodicitaParcellazione
                , practice_note
                , practice_idcodiceuic
                , generazioneImpegni
                , generazioneAvviso
                , generazioneEmail
                , giorniAvviso
                , giorniEmail
                , giorniImpegni
                , activity_note 
                , activity_sequence
                , task_note 
                , task_sequence
            }

            /// <summary>
            /// Field codes for the leaves of HelpQuery. Numbering starts at 1, so a leaf whose
            /// Field is left at the default 0 has no name here and ToStringEx prints it as the bare
            /// number.
            /// </summary>
            public enum HelpQueryClassFieldEnum {
                practiceYrNrFrom = 1, practiceYrNrTo, practiceYrFrom, practiceYrTo, practiceDesc,
                activityId, activityDescription, templateTaskAltIndex, taskDescription, taskId }
       
            /// <summary>
            /// One entry of ItemQryList; each of the three ids can be left null independently of
            /// the others.
            /// </summary>
            [Serializable]
            public class ItemQry {
                private NullableInt _idPratica    = new NullableInt();
                private NullableInt _idAttivita  = new NullableInt();
                private NullableInt _idLavoro    = new NullableInt();

                public ItemQry() {}

                public ItemQry(Nullable<int> pPracticeId
                               ,Nullable<int> pActivityId
                               ,Nullable<int> pTaskId) {
                    _idPratica.Set(pPracticeId);
                    _idAttivita.Set(pActivityId);
                    _idLavoro.Set(pTaskId);
                }
                
                public Nullable<int> PracticeId {
                    get { return _idPratica.Get();} 
                    set { _idPratica.Set(value); }
                }
                
                public Nullable<int> ActivityId {
                    get { return _idAttivita.Get();} 
                    set { _idAttivita.Set(value); }
                }
                
                public Nullable<int> TaskId {
                    get { return _idLavoro.Get();} 
                    set { _idLavoro.Set(value); }
                }
            }

            public enum SortActivityTaskEnum {                
                id,
                sequence                
            }

            public enum SortPracticeEnum {
                id,
                yrNn,
            }

            public enum TipoOnorarioEnum {
                forfettario,
                consuntivo,
                inclusoincumulativo,
                tutti
            }

            public enum TipoPraticaEnum {
                adempimento,
                professionali,
                tutte
            }

            /// <summary>
            /// The explicit numbers fix each value, so reordering the names does not change the
            /// stored integers; tutte is 0 and therefore the default.
            /// </summary>
            public enum TipoScadenzaPratica {
                tutte = 0,
                nonscadute = 1,
                scadute = 2,
                inscadenza = 3
            }
            #region Clone
            /// <summary>
            /// Deep copy: the whole object graph, including lists, nested queries and the HelpQuery
            /// tree, is written to memory and read back as new objects. Position is reset to 0 so
            /// that Deserialize reads from the start of what was just written. Any non-serializable
            /// object reachable from here, for example inside ExtendedProperties or DynamicFields,
            /// makes Serialize throw.
            /// </summary>
            public object Clone() {
              // QUERY VIA SERIALIZATION/DESERIALIZATION
              System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = 
                  new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
              System.IO.MemoryStream memStr = new System.IO.MemoryStream();
              serializer.Serialize(memStr, this);
              memStr.Flush();
              memStr.Position = 0; 
              return serializer.Deserialize(memStr) as StrutturaQry;
            }
            #endregion
        }

        /// <summary>
        /// Wraps a template query together with the choice of fields to read at template, activity
        /// and task level.
        /// </summary>
        [Serializable]
        public class StrutturaModelloPHQry {
            /// <summary>
            /// Holds a clone taken in the constructor, so later changes to the query passed in do
            /// not reach this object.
            /// </summary>
            public StrutturaModelloQry Query;
            private StrutturaModelloPraticaPH.ModelloPH.AvailableFieldsEnum _templateAvailableFields;
            public StrutturaModelloPraticaPH.ModelloPH.AvailableFieldsEnum TemplateAvailableFields
            {
                get { return _templateAvailableFields; }
                set { _templateAvailableFields = value; }
            }
            private StrutturaModelloPraticaPH.AttivitaPH.AvailableFieldsEnum _activityAvailableFields;
            public StrutturaModelloPraticaPH.AttivitaPH.AvailableFieldsEnum ActivityAvailableFields
            {
                get { return _activityAvailableFields; }
                set { _activityAvailableFields = value; }
            }
            private StrutturaModelloPraticaPH.LavoroPH.AvailableFieldsEnum _taskAvailableFields;
            public StrutturaModelloPraticaPH.LavoroPH.AvailableFieldsEnum TaskAvailableFields
            {
                get { return _taskAvailableFields; }
                set { _taskAvailableFields = value; }
            }

            /// <summary>
            /// Starts from a fresh StrutturaModelloQry, which is cloned like any other.
            /// </summary>
            public StrutturaModelloPHQry() : this(new StrutturaModelloQry()) { }
           
            public StrutturaModelloPHQry(StrutturaModelloQry qry) {
                // qry must not be null; Clone goes through serialization, so its whole graph must
                // be serializable.
                Query = (StrutturaModelloQry)qry.Clone();
            }
        }        

        /// <summary>
        /// Query over the template structure; like StrutturaQry it is cloned by serialization, so
        /// every member must stay serializable.
        /// </summary>
        [Serializable]
        public class StrutturaModelloQry : ValidityQryAtEx, ICloneable, IExtendedProps
        {
            private bool _getDocuments;

            private StudioQueryTypeEnum _studioQueryType;

            private string _nome;
            private string _identKey;
            private bool _getClassification;
            private bool _readDeadlines;
            private bool _readTemplateServiceCodes;

            private bool _readVersionCount;
            private bool _readVersionReferences;
            public StrutturaModelloQry() { }
            /// <summary>
            /// Copies five read flags from qry: classification, deadlines, documents, service codes
            /// and version references. Ids, names, text filters and sort choices are left as they
            /// are; qry must not be null.
            /// </summary>
            public void InitReadFilter(StrutturaModelloQry qry) {
                ReadClassification = qry.ReadClassification;
                ReadDeadlines = qry.ReadDeadlines;
                ReadDocuments = qry.ReadDocuments;
                ReadServiceCodes = qry.ReadServiceCodes;
                ReadVersionReferences = qry.ReadVersionReferences;
            }

            private NullableInt _operationId = new NullableInt();
            public Nullable<int> OperationId { 
                get { return _operationId.Get(); } 
                set { _operationId.Set(value); }
            }

            public StudioQueryTypeEnum StudioQueryType {
                set {_studioQueryType = value; }
                get {return _studioQueryType; }
            }

            public string Nome {
                get { return _nome; }
                set { _nome = value; }
            }
            public string IdentKey {
                get { return _identKey; }
                set { _identKey = value; }
            }

            private SingleFieldQry _nomeex = new SingleFieldQry();
            public SingleFieldQry NomeEx {
                get { return _nomeex; } 
            }

            private SingleFieldQry _templateDesc = new SingleFieldQry();
            public SingleFieldQry TemplateDesc {
                get { return _templateDesc; } 
            }
           
            private SingleFieldQry _taskAltIndex = new SingleFieldQry();

            public SingleFieldQry TaskAltIndex {
                get { return _taskAltIndex; }
            }
            
            private SingleFieldQry _taskDescription = new SingleFieldQry();

            public SingleFieldQry TaskDescription {
                get { return _taskDescription; }
            }

            private SingleFieldQry _activityDescription = new SingleFieldQry();

            public SingleFieldQry ActivityDescription {
                get { return _activityDescription; }
            }

            public bool ReadClassification {
                get { return _getClassification; }
                set { _getClassification = value; }
            }
            public bool ReadDeadlines {
                get { return _readDeadlines; } 
                set { _readDeadlines = value; } 
            }
            public bool ReadServiceCodes {
                get { return _readTemplateServiceCodes; } 
                set { _readTemplateServiceCodes = value; } 
            }
            public bool ReadVersionCount {
                get { return _readVersionCount; } 
                set { _readVersionCount = value; } 
            }
            public bool ReadVersionReferences {
                get { return _readVersionReferences; } 
                set { _readVersionReferences = value; } 
            }

            /// <summary>
            /// Defaults to the lavoro level of PianificazioneQry.LivelloEnum.
            /// </summary>
            private PianificazioneQry.LivelloEnum _livello = PianificazioneQry.LivelloEnum.lavoro;

            public PianificazioneQry.LivelloEnum Livello {
                get { return _livello; }
                set { _livello = value; }
            }
            
            private NullableInt _id = new NullableInt();

            public Nullable<int> Id { 
                get { return _id.Get(); } 
                set { _id.Set(value); }
            }
            /// <summary>
            /// Get-only, like the text filters; callers add ids to this list in place.
            /// </summary>
            private System.Collections.ArrayList _idList = new System.Collections.ArrayList();

            public System.Collections.ArrayList IdList {
                get { return _idList; }
            }

            private NullableInt _attivitaId = new NullableInt();

            public Nullable<int> AttivitaId { 
                get { return _attivitaId.Get(); } 
                set { _attivitaId.Set(value); }
            }

            private NullableInt _lavoroId = new NullableInt();

            public Nullable<int> LavoroId { 
                get { return _lavoroId.Get(); } 
                set { _lavoroId.Set(value); }
            }

            public bool ReadDocuments {
                set { _getDocuments = value; } 
                get { return _getDocuments; }
            }

            private NullableInt _templateRefId = new NullableInt();

            public Nullable<int> TemplateRefId { 
                get { return _templateRefId.Get(); } 
                set { _templateRefId.Set(value); }
            }

            private SortEnum _sort;

            public SortEnum Sort {
                get { return _sort; } 
                set { _sort = value; }
            }

            public enum SortEnum {
                id,
                sequence
            }

            /// <summary>
            /// Backs both IdRoot and RootId, so the two properties are one value: setting RootId to
            /// 5 makes IdRoot return 5, and setting either to null clears both.
            /// </summary>
            private NullableInt _idRoot = new NullableInt();

            public Nullable<int> IdRoot { 
                get { return _idRoot.Get(); } 
                set { _idRoot.Set(value); }
            }

            public Nullable<int> RootId { 
                get { return _idRoot.Get(); } 
                set { _idRoot.Set(value); }
            }

            private NullableInt _rootIdClass = new NullableInt();

            public Nullable<int> RootIdClass { 
                get { return _rootIdClass.Get(); } 
                set { _rootIdClass.Set(value); }
            }

            /// <summary>
            /// Nested query for template versions; its operator preference settings are get-only
            /// and created with it.
            /// </summary>
            [Serializable]
            public class TemplateVersionQueryDefinition : ValidityQryAtEx
            {
                private OperatorPreferencesUseQuery _useOperatorPref = new OperatorPreferencesUseQuery();                
                public OperatorPreferencesUseQuery OperatorPreferencesUse {
                    get { return _useOperatorPref; }
                }
            }

            /// <summary>
            /// Null until assigned; a query without it carries no version condition object.
            /// </summary>
            private TemplateVersionQueryDefinition _templateVersionQuery = null;

            public TemplateVersionQueryDefinition TemplateVersionQuery { 
                get { return _templateVersionQuery; } 
                set { _templateVersionQuery = value; }
            }

            private HelpQueryClass _helpQuery = null;

            public HelpQueryClass HelpQuery {
                set { _helpQuery = value; }
                get { return _helpQuery; }
            }

            private System.Collections.Hashtable _extendedProperties = new System.Collections.Hashtable();
            public System.Collections.Hashtable ExtendedProperties {
                get { return _extendedProperties; }
            }

            /// <summary>
            /// Field codes for HelpQuery leaves on template queries; numbering starts at 1, as in
            /// StrutturaQry.
            /// </summary>
            public enum HelpQueryClassFieldEnum {
                templateName = 1, templateDesc, 
                activityId, activityDescription, taskAltIndex, taskDescription, taskId }

            #region Clone
            /// <summary>
            /// Same serialization round trip as StrutturaQry.Clone: a deep copy of the whole graph,
            /// read back from position 0 of the memory stream.
            /// </summary>
            public object Clone() {
              // QUERY VIA SERIALIZATION / DESERIALIZATION
              System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = 
                  new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
              System.IO.MemoryStream memStr = new System.IO.MemoryStream();
              serializer.Serialize(memStr, this);
              memStr.Flush();
              memStr.Position = 0; 
              return serializer.Deserialize(memStr) as StrutturaModelloQry;
            }
            #endregion
        }

        /// <summary>
        /// Node of a condition tree. The public constructors build a group at level 0; AddLevel
        /// hangs a nested group below it and AddField hangs a leaf holding one field code. Group
        /// nodes join their children with Operator, and leaves carry only Field.
        /// </summary>
        [Serializable]
        public class HelpQueryClass {
            /// <summary>
            /// Depth assigned at creation, one more than the parent's; ToStringI indents by its own
            /// level argument and does not read this field.
            /// </summary>
            public int Level;
            public int Field;
            /// <summary>
            /// Every constructor sets this from its oper argument, so this initial value is
            /// replaced at once; leaves get null because they join nothing.
            /// </summary>
            public string Operator = "AND";

            /// <summary>
            /// Children in insertion order; ToStringI prints them in this order.
            /// </summary>
            public System.Collections.Generic.List<HelpQueryClass> _hq= new System.Collections.Generic.List<HelpQueryClass>();
            
            public HelpQueryClass(string oper) : this(false, oper, 0) {
                
            }
            
            /// <summary>
            /// Builds a group and adds one leaf per code. Example: new HelpQueryClass("OR", 1, 2)
            /// gives a group with two leaves whose Field values are 1 and 2.
            /// </summary>
            public HelpQueryClass(string oper, params int[] felist) : this(false, oper, 0) {
                if (felist != null) {
                    foreach (int fe in felist) {
                        AddField(fe);
                    }
                }
            }

            /// <summary>
            /// Same as the params overload, but takes any array; each element is converted to int
            /// in the loop, so an array of int-based enum values can be passed, while elements that
            /// cannot be unboxed to int make the loop throw.
            /// </summary>
            public HelpQueryClass(string oper, System.Array felist) : this(false, oper, 0) {
                if (felist != null) {
                    foreach (int fe in felist) {
                        AddField(fe);
                    }
                }
            }

            private bool _leaf = false;
            /// <summary>
            /// The only way to make a leaf; the public constructors always produce groups.
            /// </summary>
            private HelpQueryClass(bool leaf, string oper, int level) {
                _leaf = leaf;
                Level = level;
                Operator = oper;
            }
                    
            public void SetField(int fe) {
                Field = fe;
            }                
            
            /// <summary>
            /// Returns the new group so the caller can add fields or deeper levels to it.
            /// </summary>
            public HelpQueryClass AddLevel(string oper) {
                HelpQueryClass hq = new HelpQueryClass(false, oper, Level + 1);
                _hq.Add(hq);
                return hq;
            }

            /// <summary>
            /// Adds a leaf directly; unlike AddLevel, nothing is returned, so a leaf cannot be
            /// extended afterwards.
            /// </summary>
            public void AddField(int fe) {
                HelpQueryClass hq = new HelpQueryClass(true, null, Level + 1);
                hq.SetField(fe);
                _hq.Add(hq);
            }

            public bool Leaf {
                get {return _leaf;}
            }

            /// <summary>
            /// Renders the tree with field codes shown as numbers.
            /// </summary>
            public override string ToString() {
            
                return ToStringI(null, 0);
            }

            /// <summary>
            /// Maps each enum value to its name, so leaves print names when their code exists in t.
            /// Enum.Parse returns the boxed enum, and the int cast requires an int-based enum. Two
            /// names with the same value make Add throw. With t null the result equals ToString.
            /// </summary>
            public string ToStringEx(Type t) {
                System.Collections.Generic.Dictionary<int, string> values = null;
                if (t != null) {
                    values = new System.Collections.Generic.Dictionary<int, string>();
                    foreach(var name in Enum.GetNames(t)) {
                        values.Add((int)Enum.Parse(t, name), name);
                    }
                }
                return ToStringI(values, 0);
            }

            /// <summary>
            /// Recursive renderer. A leaf prints its field name or number on one line, indented by
            /// two spaces per level. A group prints its children in order, writes the operator
            /// between consecutive children and wraps each child group in parentheses. Example: a
            /// root "OR" group with leaves 1 and 2 gives "  1", then " OR ", then "  2", each on
            /// its own line.
            /// </summary>
            private string ToStringI(System.Collections.Generic.Dictionary<int, string> values, int level) {
                System.Text.StringBuilder st = new System.Text.StringBuilder();
                string spaceString = (level >0 ? new string(' ', level*2) : "");

                if (Leaf) {
                    if (values != null && values.ContainsKey(this.Field)) {
                        st.AppendLine(spaceString + values[this.Field]);

                    } else {
                        st.AppendLine(spaceString + this.Field);
                    }
                } else {
                    // Stays null for the first child, so the operator is written only between
                    // children and never before the first one.
                    string localOperator = null;
                    foreach(HelpQueryClass hq in this._hq) {
                        if (localOperator != null) {
                            st.AppendLine(spaceString + localOperator);
                        }
                        if (!hq.Leaf) {
                            // Child groups are framed by parentheses at the parent's indentation,
                            // and their content is one level deeper.
                            st.AppendLine(spaceString + " ( ");
                            st.AppendLine(hq.ToStringI(values, level + 1));
                            st.AppendLine(spaceString + " ) ");
                        } else {
                            // Leaves already end with a line break, so Append is used here instead
                            // of AppendLine.
                            st.Append(hq.ToStringI(values, level + 1));
                        }
                        localOperator = " " + Operator + " ";
                    }
                }
                return st.ToString();
            }
        }

        /// <summary>
        /// Base filter for operators: a single username or email, lists of each, and a sort choice.
        /// </summary>
        [Serializable]
        public class OperatoriGestioneStudioBaseQry {
            private string _email;
            public string Email {
                get { return _email; }
                set { _email = value; }
            }

            private bool _readAnagData;
            public bool ReadAnagData {
                get { return _readAnagData; }
                set { _readAnagData = value; }
            }

            private string _username;
            public string Username {
                get { return _username; }
                set { _username = value; }
            }

            /// <summary>
            /// Unlike the lists in the query classes, this one and EmailList start null until a
            /// caller assigns them.
            /// </summary>
            private System.Collections.ArrayList _usernamelist;

            public System.Collections.ArrayList UsernameList {
                get { return _usernamelist; }
                set { _usernamelist = value; }
            }
            private System.Collections.ArrayList _emaillist;
            public System.Collections.ArrayList EmailList {
                get { return _emaillist; }
                set { _emaillist = value; }
            }
           
            /// <summary>
            /// none is 0, so a new query starts with no sort criterion.
            /// </summary>
            public enum SortCriteriaEnum {
                none=0,
                username=1,
                surname=2
            }
            private SortCriteriaEnum _sortCriteria;

            public SortCriteriaEnum SortCriteria {
                get { return _sortCriteria; }
                set { _sortCriteria = value; }
            }
        }

        [Serializable]
        public class OperatoriGestioneStudioQry : OperatoriGestioneStudioBaseQry {
          private NullableInt _praticaId = new NullableInt();
          public Nullable<int> PraticaId {
              get { return _praticaId.Get();} 
              set { _praticaId.Set(value); }
          }

        }

        [Serializable]
        public class OperatoriDistribuzioneQry : OperatoriGestioneStudioQry {
            
            private NullableInt _agendaId = new NullableInt();
            public Nullable<int> AgendaId {
                get { return _agendaId.Get(); }
                set { _agendaId.Set(value); }
            }

            private NullableInt _agendaRifId = new NullableInt();
            public Nullable<int> AgendaRifId {
                get { return _agendaRifId.Get(); } 
                set { _agendaRifId.Set(value); }
            }
        }

        /// <summary>
        /// One agenda row with selection state; the Saved pair is kept apart from Selected and
        /// Updatable so both sets of values can be held at once.
        /// </summary>
        [Serializable]
        public class AgendaDistribuzione {
            private int _id;
            private string _denominazione;
            private string _username;
            private string _cognome;
            private string _nome;
            private bool _selected;
            private bool _updatable;
            private StatusEnum _status;

            private bool _selectedSaved;
            private bool _updatableSaved;

            /// <summary>
            /// Built from surname and first name: both present gives "X Y" for surname "X" and name
            /// "Y"; only the surname gives "X"; otherwise the first name is returned, which is null
            /// when both are null.
            /// </summary>
            public string Denominazione {
                get { 
                    if (_cognome != null && _nome != null) {
                        return _cognome + " " + _nome;
                    } else if (_cognome != null) {
                        return _cognome;
                    }

                    return _nome;
                }
            }

            public int IdAgenda {
                get { return _id; }
                set { _id = value; }
            }
            public string Username {
                get { return _username; }
                set { _username = value; }
            }
            public string Cognome {
                get { return _cognome; }
                set { _cognome = value; }
            }
            public string Nome {
                get { return _nome; }
                set { _nome = value; }
            }
            public bool Selected {
                get { return _selected; }
                set { _selected = value; }
            }
            public bool Updatable {
                get { return _updatable; }
                set { _updatable = value; }
            }
            public bool SelectedSaved {
                get { return _selectedSaved; }
                set { _selectedSaved = value; }
            }
            public bool UpdatableSaved {
                get { return _updatableSaved; }
                set { _updatableSaved = value; }
            }
            public StatusEnum Status {
                get { return _status; }
                set { _status = value; }
            }
                        
            private string _cdEsterno;
            public string CdEsterno {
                get { return _cdEsterno; }
                set { _cdEsterno = value; }
            }

            /// <summary>
            /// Deep copy through the same serialization round trip used by the query classes.
            /// </summary>
            public AgendaDistribuzione Clone() {
              System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = 
              new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
              System.IO.MemoryStream memStr = new System.IO.MemoryStream();
              serializer.Serialize(memStr, this);
              memStr.Flush();
              memStr.Position = 0;
              return serializer.Deserialize(memStr) as AgendaDistribuzione;
            }

        }

        /// <summary>
        /// Reads a description stored as an XML attribute in an agenda item's text.
        /// </summary>
        public static class ATTaskAgendaItem {
            public const string XML_KEY_ROOT = "AT";
            public const string XML_KEY_ATTR_DESC = "description";

            /// <summary>
            /// Returns the description attribute when the first node of text is named AT, and null
            /// otherwise. Any load failure, including null or malformed text, is caught and gives
            /// null. Since FirstChild is checked, text that begins with an XML declaration or a
            /// comment also gives null.
            /// </summary>
            public static string GetDesctiption(string text) {
                string res = null;
                try {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    // Clearing the resolver stops LoadXml from fetching any external resource
                    // referenced by the text.
                    doc.XmlResolver = null;
                    doc.LoadXml(text);
                    System.Xml.XmlNode node = doc.FirstChild;
                    if (node.Name == XML_KEY_ROOT) {
                        System.Xml.XmlAttribute attrDesc = node.Attributes[XML_KEY_ATTR_DESC];
                        if (attrDesc != null) {
                            res = attrDesc.Value;
                        }
                    }
                } catch {
                }
                return res;
            }
        }

        /// <summary>
        /// List of services together with the errors found while building it.
        /// </summary>
        public class PrestazioneList : System.Collections.Generic.List<Prestazione> {
             /// <summary>
             /// Error code kept next to the list so callers can compare it with the codes in
             /// Errors.
             /// </summary>
             public const int ERR_PRICELISTNOTFOUND    = -100;
             public PrestazioneErrors Errors = new PrestazioneErrors();
        }

        /// <summary>
        /// Same shape as PrestazioneList, for the complete service items.
        /// </summary>
        public class PrestazioneCompleteList : System.Collections.Generic.List<PrestazioneComplete> {
             public const int ERR_PRICELISTNOTFOUND    = -100;
             public PrestazioneErrors Errors = new PrestazioneErrors();
        }

        /// <summary>
        /// Overall result code plus a list of individual error entries, each with a code and a
        /// dictionary of extra data.
        /// </summary>
        public class PrestazioneErrors {
            public ResultItemBase.ResultCodeEnum Result;
            public System.Collections.Generic.List<ErrClass> ErrCodes = new System.Collections.Generic.List<ErrClass>();
            
            public class ErrClass {
                public int ErrCode;
                /// <summary>
                /// Extra values keyed by name; the dictionary is created empty for each entry.
                /// </summary>
                public System.Collections.Generic.Dictionary<string, object> Data = new System.Collections.Generic.Dictionary<string, object>();
                public ErrClass(int pErrCode) {
                }
            }
        }
}
