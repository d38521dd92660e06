/*
 * Models a three-level planning tree of practices, activities and tasks, each carrying optional
 * economic data (estimated and final time, cost, revenue and expenses), and offers lookup,
 * traversal, sorting, cloning and comparison over it. The root Struttura holds the practice list,
 * each Pratica holds its activities and each Attivita its tasks, all in the ObjList built by the
 * shared Obj base, and every AddChild accepts only the level directly below. Template references
 * (ModelloRifId, AttivitaModelloRifId, LavoroModelloRifId) link items to a template, and the
 * root's search methods fan out to every practice and merge the matches. NavigateTree flattens a
 * practice into GenericItem path records in top-down or bottom-up order.
 * CompareEconomicsDataAsList pairs two practices by Id level by level and emits
 * EconomicDataCompareItem records filled by EconomicData.Compare. Copies are made by binary
 * serialization round trips, with a flag deciding whether child lists are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;


using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Root of the tree. Pratiche is the list of practices, and ChildCount and AddChild let generic
    /// tree-building code fill it one practice at a time while the template lookups and SortTree
    /// walk it.
    /// </summary>
    [Serializable]
    public class Struttura : StrutturaBase, IStruttura, IStrutturaRoot
    {
        #region Properties

        /// <summary>
        /// Hands back the same list as Pratiche under an ArrayList type, so a change made through
        /// either property is visible through the other; SortTree iterates this one.
        /// </summary>
        public ArrayList Practices
        {
            get { return Pratiche; }
        }

        /// <summary>
        /// Reads ModelliPratiche from the base class, so the practices the base manages and the
        /// ones this class searches, counts and extends are one collection.
        /// </summary>
        public ObjList Pratiche
        {
            get { return this.ModelliPratiche; }
        }


        #endregion Properties

        public Struttura()
            : base()
        {
        }

        /// <summary>
        /// The placeholder flag and level are handed to the base constructor unchanged; this class
        /// adds no state of its own.
        /// </summary>
        public Struttura(bool pPlaceHolder, PianificazioneQry.LivelloEnum pLevel)
            : base(pPlaceHolder, pLevel)
        {
        }

        #region Methods

        /// <summary>
        /// Hides the base NodeGet so callers get a typed node. The cast lets null through and
        /// succeeds for a Struttura.Node, the type CreateNode builds; any other INode coming back
        /// from the base would throw InvalidCastException.
        /// </summary>
        public new Struttura.Node NodeGet(
            PianificazioneQry.LivelloEnum pLevel,
            int pIdPratica,
            int? pIdAttivita,
            int? pIdLavoro)
        {

            return (Struttura.Node)base.NodeGet(pLevel, pIdPratica, pIdAttivita, pIdLavoro);
        }

        /// <summary>
        /// Looks the practice up by its model id through ModelloPraticaGet and returns null when
        /// nothing is found, so callers must check the result. The using block disposes the
        /// TraceContext on both return paths.
        /// </summary>
        public Struttura.Pratica PraticaGet(int pIdModelloPratica)
        {
            using (TraceContext trace = new TraceContext())
            {
                object o = this.ModelloPraticaGet(pIdModelloPratica);
                if (o != null)
                    return (Struttura.Pratica)o;
                else
                    return null;
            }
        }

        /// <summary>
        /// Factory override that makes the nodes produced for this tree instances of
        /// Struttura.Node, which is what the cast in NodeGet expects.
        /// </summary>
        protected override INode CreateNode()
        {
            return new Node();
        }

        #endregion

        #region Template Reference

        /// <summary>
        /// Returns the template coordinates of a task only when the task exists and all three
        /// reference ids are set; if the task is missing or any one reference is unset the result
        /// is null, never a partly filled structure. A task with ModelloRifId 4,
        /// AttivitaModelloRifId 9 and LavoroModelloRifId 21 yields 4, 9 and 21.
        /// </summary>
        public BaseIdStructure GetTemplateReferenceFromTask(int pPracticeId, int pActivityId, int pTaskId)
        {
            BaseIdStructure id = null;

            Struttura.ILavoro task = base.LavoroGet(pPracticeId, pActivityId, pTaskId);
            if (task != null)
            {
                if (task.ModelloRifId != null &&
                    task.AttivitaModelloRifId != null &&
                    task.LavoroModelloRifId != null)
                {
                    id = new BaseIdStructure();
                    // The int casts cannot fail here because all three nullable references were
                    // checked for null just above.
                    id.PracticeTemplateId = (int)task.ModelloRifId;
                    id.ActivityId = (int)task.AttivitaModelloRifId;
                    id.TaskId = (int)task.LavoroModelloRifId;
                }
            }

            return id;
        }

        /// <summary>
        /// Collects, across every practice in list order, the tasks whose three template ids all
        /// equal the arguments. Each practice does its own matching; the result is a new list that
        /// is empty, not null, when nothing matches.
        /// </summary>
        public ArrayList GetTaskFromTemplateReference(int pTemplateId, int pTemplateActivityId, int pTemplateTaskId)
        {
            ArrayList tasks = new ArrayList();

            // The foreach casts every element to Pratica, which holds as long as practices enter
            // the list through AddChild or another path that adds only Pratica objects.
            foreach (Struttura.Pratica p in this.Pratiche)
            {
                tasks.AddRange(p.GetTaskFromTemplateReference(pTemplateId, pTemplateActivityId, pTemplateTaskId));
            }

            return tasks;
        }

        /// <summary>
        /// Same fan-out as the task search, one level up: an activity matches when both its
        /// template id and its template activity id equal the arguments.
        /// </summary>
        public ArrayList GetActivityFromTemplateReference(int pTemplateId, int pTemplateActivityId)
        {
            ArrayList activitys = new ArrayList();

            foreach (Struttura.Pratica p in this.Pratiche)
            {
                activitys.AddRange(p.GetActivityFromTemplateReference(pTemplateId, pTemplateActivityId));
            }

            return activitys;
        }

        /// <summary>
        /// The practice-level match uses ModelloRifId alone. Several practices can come from the
        /// same template, so all of them are returned, and practices with no reference are skipped.
        /// </summary>
        public ArrayList GetPracticeFromTemplateReference(int pTemplateId)
        {
            ArrayList practices = new ArrayList();

            foreach (Struttura.Pratica p in this.Pratiche)
            {
                if (p.ModelloRifId != null)
                {
                    if (p.ModelloRifId.Value == pTemplateId)
                    {
                        practices.Add(p);
                    }
                }
            }

            return practices;
        }


        #endregion Template Reference

        #region IStrutturaRoot Members

        /// <summary>
        /// Number of practices directly under the root; activities and tasks are not counted.
        /// </summary>
        public int ChildCount
        {
            get { return this.Pratiche.Count; }
        }

        /// <summary>
        /// Only Struttura.Pratica objects are accepted, which keeps the root's loops that cast each
        /// element to Pratica from failing. Anything else, null included, reaches the throw branch
        /// with a message built from the rejected object.
        /// </summary>
        public void AddChild(object c)
        {
            if (c is Struttura.Pratica)
            {
                this.Pratiche.Add(c);
            }
            else
            {
                throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
            }
        }

        #endregion

        #region Sort
        /// <summary>
        /// Reorders the activities of each practice and then the tasks of each activity by the
        /// chosen key and direction. The order of the practices themselves is left as it is. The
        /// result matches calling Pratica.SortTree on every practice.
        /// </summary>
        public void SortTree(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir)
        {
            foreach (Struttura.Pratica practice in Practices)
            {
                practice.Attivita.Sort(new Attivita.Comparer(sort, dir));

                foreach (Struttura.Attivita activity in practice.Attivita)
                {
                    activity.Lavori.Sort(new Lavoro.Comparer(sort, dir));
                }
            }
        }
        #endregion

        #region Nested Classes

        #region GenericItem
        /// <summary>
        /// Path record for one tree node: its level plus the ids leading to it, kept in an array
        /// whose length equals the depth, 1 for a practice, 2 for an activity and 3 for a task.
        /// </summary>
        [Serializable]
        public class GenericItem
        {
            /// <summary>
            /// Positions inside the id array; pass them to GetIndex to read the practice, activity
            /// or task id.
            /// </summary>
            public const int INDEX_PRACTICE = 0;
            public const int INDEX_ACTIVITY = 1;
            public const int INDEX_TASK = 2;

            private PianificazioneQry.LivelloEnum _livello;
            private int[] _indexes;

            /// <summary>
            /// Practice-level item, holding only the practice id.
            /// </summary>
            public GenericItem(int practiceId)
            {
                _livello = PianificazioneQry.LivelloEnum.pratica;
                _indexes = new int[1];
                _indexes[INDEX_PRACTICE] = practiceId;
            }
            /// <summary>
            /// Activity-level item, holding the practice id and the activity id in that order.
            /// </summary>
            public GenericItem(int practiceId, int activityId)
            {
                _livello = PianificazioneQry.LivelloEnum.attivita;
                _indexes = new int[2];
                _indexes[INDEX_PRACTICE] = practiceId;
                _indexes[INDEX_ACTIVITY] = activityId;
            }
            /// <summary>
            /// Task-level item, holding practice, activity and task ids in that order.
            /// </summary>
            public GenericItem(int practiceId, int activityId, int taskId)
            {
                _livello = PianificazioneQry.LivelloEnum.lavoro;
                _indexes = new int[3];
                _indexes[INDEX_PRACTICE] = practiceId;
                _indexes[INDEX_ACTIVITY] = activityId;
                _indexes[INDEX_TASK] = taskId;
            }

            public PianificazioneQry.LivelloEnum Livello
            {
                get { return _livello; }
            }
            /// <summary>
            /// Returns the id stored at the given position. Asking for a position deeper than the
            /// item, such as INDEX_TASK on an activity item, throws IndexOutOfRangeException,
            /// because the array is only as long as the item's level.
            /// </summary>
            public int GetIndex(int level)
            {
                return _indexes[level];
            }
            /// <summary>
            /// Renders the level name followed by each id in brackets: a task item for practice 5,
            /// activity 10 and task 100 prints "lavoro[5][10][100]", and a practice item for 5
            /// prints "pratica[5]".
            /// </summary>
            public override string ToString()
            {
                StringBuilder s = new StringBuilder();

                s.Append(_livello.ToString());

                foreach (int idx in _indexes)
                {
                    s.Append("[" + idx.ToString() + "]");
                }

                return s.ToString();
            }
        }

        #endregion GenericItem

        #region Obj
        /// <summary>
        /// Common base of practices, activities and tasks. It holds identity, description, notes,
        /// the child list, optional economic data, the template reference, error list, document
        /// templates, dynamic fields and extended properties.
        /// </summary>
        [Serializable]
        public abstract class Obj : PianificazioneBase,
            Struttura.IObj, IExtendedProps
        {
            #region Variabili d'istanza

            protected int _id;
            /// <summary>
            /// The children of this item, created in the constructor with this object as owner;
            /// Pratica exposes it as Attivita and Attivita exposes it as Lavori.
            /// </summary>
            protected ObjList _list;
            /// <summary>
            /// Null when the item was built without economic data; every economic property below
            /// checks it before reading or writing.
            /// </summary>
            protected Struttura.EconomicData _datiEconomici;
            private bool _hasmovements;
            /// <summary>
            /// The constructor's choices for economic data and zero initialisation are kept here so
            /// the Clone(bool) overloads can read them back.
            /// </summary>
            protected bool _flagDatiEconomici;
            protected bool _flagZeroInit;

            protected bool _placeholder;

            /// <summary>
            /// Set from outside the class; GetParent reaches the owning item through it and returns
            /// null while it is unset.
            /// </summary>
            protected IParentList _parentList;

            protected string _descrizione;
            protected string _note;

            protected ErrorClassList _errors = new ErrorClassList();

            /// <summary>
            /// The template reference lives in a NullableInt so an item that did not come from a
            /// template can leave it unset.
            /// </summary>
            private NullableInt _modellorifId = new NullableInt();

            protected DocumentReferenceList _documentTemplatelist = new DocumentReferenceList();
            /// <summary>
            /// Unlike ExtendedProperties, this table can be replaced through its setter, including
            /// with null.
            /// </summary>
            protected Hashtable _dynamicFields = new Hashtable();

            private ArrayList _extendedBranch;

            private Hashtable _extProps = new Hashtable();

            /// <summary>
            /// Plain integer, 0 until assigned; no range is enforced anywhere in this class.
            /// </summary>
            private int _perc = 0;

            #endregion variabili d'istanza

            #region Properties

            /// <summary>
            /// When pDatiEconomici is false no EconomicData is created, so the economic properties
            /// read null and ignore writes. pZeroInit only matters when one is created and decides
            /// whether its values start at 0 or unset.
            /// </summary>
            public Obj(bool pPlaceHolder, bool pDatiEconomici, bool pZeroInit)
            {
                _placeholder = pPlaceHolder;
                // The child list receives this object and the same placeholder flag, so children
                // added later share the owner's placeholder setting through it.
                _list = new ObjList(this, _placeholder);
                _flagDatiEconomici = pDatiEconomici;
                _flagZeroInit = pZeroInit;

                if (pDatiEconomici)
                    _datiEconomici = new EconomicData(pZeroInit);

            }
            public int Id
            {
                get { return _id; }
                set
                {
                    _id = value;
                }
            }

            public IParentList ParentList
            {
                get { return this._parentList; }
                set
                {
                    this._parentList = value;
                }
            }

            public string Description
            {
                get { return _descrizione; }
                set { _descrizione = value; }
            }

            public string Note
            {
                get { return _note; }
                set { _note = value; }
            }
            /// <summary>
            /// Reads and writes go through the NullableInt wrapper; null means the item has no
            /// template of origin.
            /// </summary>
            public int? ModelloRifId
            {
                get { return _modellorifId.Get(); }
                set { _modellorifId.Set(value); }
            }

            public bool HasMovements
            {
                get { return _hasmovements; }
                set { _hasmovements = value; }
            }

            /// <summary>
            /// Each economic property forwards to _datiEconomici. With no economic data the getter
            /// returns null and the setter drops the value without error, so a caller cannot tell
            /// an unset value from an item that has no economic data at all.
            /// </summary>
            public long? TempoStimato
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.TempoStimato;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.TempoStimato = value;
                }
            }
            public long? TempoConsuntivo
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.TempoConsuntivo;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.TempoConsuntivo = value;
                }
            }
            public decimal? CostoStimato
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.CostoStimato;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.CostoStimato = value;
                }
            }
            public decimal? CostoConsuntivo
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.CostoConsuntivo;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.CostoConsuntivo = value;
                }
            }
            public decimal? RicavoStimato
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.RicavoStimato;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.RicavoStimato = value;
                }
            }
            public decimal? RicavoConsuntivo
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.RicavoConsuntivo;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.RicavoConsuntivo = value;
                }
            }
            public decimal? SpeseStimato
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.SpeseStimato;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.SpeseStimato = value;
                }
            }
            public decimal? SpeseConsuntivo
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.SpeseConsuntivo;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.SpeseConsuntivo = value;
                }
            }
            /// <summary>
            /// SpeseNonRifatturabiliConsuntivo, SpeseRifatturabiliConsuntivo and
            /// SpeseNonRifatturabiliStimato are forwarded the same way, but EconomicData.Compare
            /// does not check them, so differences in these three produce no compare entry.
            /// </summary>
            public decimal? SpeseNonRifatturabiliConsuntivo
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.SpeseNonRifatturabiliConsuntivo;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.SpeseNonRifatturabiliConsuntivo = value;
                }
            }
            public decimal? SpeseRifatturabiliConsuntivo
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.SpeseRifatturabiliConsuntivo;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.SpeseRifatturabiliConsuntivo = value;
                }
            }

            public decimal? SpeseNonRifatturabiliStimato
            {
                get
                {
                    if (this._datiEconomici == null)
                        return null;
                    else
                        return this._datiEconomici.SpeseNonRifatturabiliStimato;
                }
                set
                {
                    if (this._datiEconomici != null)
                        this._datiEconomici.SpeseNonRifatturabiliStimato = value;
                }
            }

            /// <summary>
            /// Derived from the inherited dates on each read: both set gives closed, only
            /// DataInizio gives started, and anything else gives notstarted, including an item that
            /// has a DataFine but no DataInizio.
            /// </summary>
            public WorkingStatusEnum WorkingStatus
            {
                get
                {
                    if (this.DataInizio != null && this.DataFine != null)
                        return WorkingStatusEnum.closed;
                    else if (this.DataInizio != null)
                        return WorkingStatusEnum.started;
                    else
                        return WorkingStatusEnum.notstarted;
                }
            }


            public ErrorClassList Errors
            {
                get { return _errors; }
            }

            public EconomicData EconomicData
            {
                get { return _datiEconomici; }
            }

            /// <summary>
            /// The setter swaps the whole table, so references to the old table held elsewhere stop
            /// reflecting this item.
            /// </summary>
            public Hashtable DynamicFields
            {
                get { return this._dynamicFields; }
                set { this._dynamicFields = value; }
            }

            public Hashtable ExtendedProperties
            {
                get { return _extProps; }
            }
            public DocumentReferenceList DocumentTemplates
            {
                get { return this._documentTemplatelist; }
            }


            public bool PlaceHolder
            {
                get { return this._placeholder; }
            }

            /// <summary>
            /// Starts null and stays null until something assigns a list.
            /// </summary>
            public ArrayList ExtendedBranch
            {
                get { return _extendedBranch; }
                set { _extendedBranch = value; }
            }
            /// <summary>
            /// Returns the Parent of the owning list, or null when the item has not been attached
            /// to a list.
            /// </summary>
            public IPlaceHolder GetParent()
            {
                if (this._parentList != null)
                    return this._parentList.Parent;
                else
                    return null;
            }

            /// <summary>
            /// Second name for the inherited ScadenzaOperativa; both read and write the same value.
            /// </summary>
            public DateTime? ScadOperativa
            {
                get { return this.ScadenzaOperativa; }
                set { this.ScadenzaOperativa = value; }
            }


            /// <summary>
            /// Second name for the inherited ScadenzaNormativa; both read and write the same value.
            /// </summary>
            public DateTime? ScadFiscale
            {
                get { return this.ScadenzaNormativa; }
                set { this.ScadenzaNormativa = value; }
            }


            public int Perc
            {
                get { return _perc; }
                set { _perc = value; }
            }
            #endregion

        }
        #endregion Obj

        #region Pratica

        /// <summary>
        /// Top-level item. Its children are activities, and it adds study and customer data, year
        /// and number, fiscal and financial years, an alias and the list of defined operators.
        /// </summary>
        [Serializable]
        public class Pratica : Obj,
            IModelloPratica, IStrutturaPractice, IStrutturaRoot
        {
            #region Variabili d'istanza

            private string _idStudio;
            private string _clienteId;
            private string _clienteDesc;
            /// <summary>
            /// Number, year and the two year fields are NullableInt so each can be unset; AnnoNr
            /// and the yrNn sort depend on Anno and Nr being present.
            /// </summary>
            private NullableInt _nr = new NullableInt();
            private NullableInt _anno = new NullableInt();
            private NullableInt _fiscalYear = new NullableInt();
            private NullableInt _financialyear = new NullableInt();

            #endregion

            /// <summary>
            /// Operator rows attached to this practice, searchable by username through
            /// SearchByUsername.
            /// </summary>
            protected DefinedOperatorList _definedOperators = new DefinedOperatorList();

            private AliasForEntity _alias = new AliasForEntity();

            #region Properties

            /// <summary>
            /// Builds a practice that is never a placeholder; the other constructor lets the caller
            /// choose.
            /// </summary>
            public Pratica(bool pDatiEconomici, bool pZeroInit)
                : base(false, pDatiEconomici, pZeroInit)
            {
            }
            public Pratica(bool pPlaceHolder, bool pDatiEconomici, bool pZeroInit)
                : base(pPlaceHolder, pDatiEconomici, pZeroInit)
            {
            }


            public string IdStudio
            {
                get { return _idStudio; }
                set { _idStudio = value; }
            }
            public int? Nr
            {
                get { return _nr.Get(); }
                set { _nr.Set(value); }
            }
            public int? Anno
            {
                get { return _anno.Get(); }
                set { _anno.Set(value); }
            }
            /// <summary>
            /// Needs both Anno and Nr: with Anno 1 and Nr 42 the text is "1/42". If either is unset
            /// the result is the empty string, never null.
            /// </summary>
            public string AnnoNr
            {
                get
                {
                    if (this._anno.HasValue && this._nr.HasValue)
                    {
                        return this._anno.Get().ToString() + "/" + this._nr.Get().ToString();
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            public string ClienteId
            {
                get { return _clienteId; }
                set { _clienteId = value; }
            }
            public string ClienteDesc
            {
                get { return _clienteDesc; }
                set { _clienteDesc = value; }
            }
            public int? FiscalYear
            {
                get { return _fiscalYear.Get(); }
                set { _fiscalYear.Set(value); }
            }
            public int? FinancialYear
            {
                get { return this._financialyear.Get(); ; }
                set { _financialyear.Set(value); }
            }

            public DefinedOperatorList DefinedOperators
            {
                get { return _definedOperators; }
            }

            /// <summary>
            /// The practice's child list of activities, the same ObjList the Obj base created.
            /// </summary>
            public ObjList Attivita
            {
                get { return this._list; }
            }

            public AliasForEntity Alias
            {
                get { return this._alias; }
            }


            #endregion Properties

            #region Methods

            public enum NavigateTreeDirectionEnum { bottonup, topdown }

            /// <summary>
            /// Attraversa l'albero della struttura inserendo all'interno dell'array i genericitem cosi incontrati
            /// </summary>
            /// <param name="navigateTreeDirection">direzione in cui si attraversa l'albero</param>
            /// <param name="deepLevel">Fino a quale livello arrivare</param>
            public ArrayList NavigateTree(
                NavigateTreeDirectionEnum navigateTreeDirection,
                PianificazioneQry.LivelloEnum deepLevel)
            {
                ArrayList items = new ArrayList();

                // In bottonup order children come first and the practice item last; in topdown the
                // practice item comes first. For practice 5 with activity 10 holding tasks 100 and
                // 101 and deepLevel lavoro, topdown gives pratica[5], attivita[5][10],
                // lavoro[5][10][100], lavoro[5][10][101], and bottonup gives the three lower items
                // in reverse level order ending with pratica[5].
                if (navigateTreeDirection == NavigateTreeDirectionEnum.bottonup)
                {
                    // Any deepLevel other than attivita or lavoro, such as pratica, skips the
                    // children and yields only the practice item.
                    if (deepLevel == PianificazioneQry.LivelloEnum.attivita || deepLevel == PianificazioneQry.LivelloEnum.lavoro)
                    {
                        // Each activity decides for itself whether to go down to tasks, based on
                        // the same deepLevel passed along.
                        foreach (Struttura.Attivita activity in Attivita)
                        {
                            items.AddRange(activity.NavigateTree(navigateTreeDirection, deepLevel));
                        }
                    }
                    items.Add(new GenericItem(this.Id));
                    
                }
                else if (navigateTreeDirection == NavigateTreeDirectionEnum.topdown)
                {
                    items.Add(new GenericItem(this.Id));
                    if (deepLevel == PianificazioneQry.LivelloEnum.attivita || deepLevel == PianificazioneQry.LivelloEnum.lavoro)
                    {
                        foreach (Struttura.Attivita activity in Attivita)
                        {
                            items.AddRange(activity.NavigateTree(navigateTreeDirection, deepLevel));
                        }
                    }
                }

                return items;
            }

            /// <summary>
            /// Restituisce la lista dei lavori presenti all'interno della pratica.
            /// Attraversa le varie attività presenti
            /// </summary>
            public ArrayList TaskGetAsList()
            {
                // Tasks come out grouped by activity, in list order. The returned list is new, but
                // it holds the same task objects, so editing a task through it edits the tree.
                ArrayList tasks = new ArrayList();

                foreach (Attivita act in this._list)
                {
                    tasks.AddRange(act.Lavori);
                }

                return tasks;
            }

            /// <summary>
            /// Restituisce la lista delle attività appartenenti alla pratica
            /// </summary>
            public ArrayList ActivityGetAsList()
            {
                ArrayList activitys = new ArrayList();

                // Copying into a new list means adding or removing entries in the result leaves
                // the practice's own Attivita untouched.
                activitys.AddRange(this.Attivita);

                return activitys;

            }

            /// <param name="pCloneSublevel">true se si deve clonare tutta la struttura. false se si vuole clonare solamente la pratica</param>
            public Struttura.Pratica Clone(Boolean pCloneSublevel)
            {
                Struttura.Pratica p = new Struttura.Pratica(this._flagDatiEconomici, this._flagZeroInit);

                // The copy is a serialization round trip: everything reachable through this
                // practice's serializable fields is written to memory and read back as new
                // objects, so the clone shares no child list with the source.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                System.IO.MemoryStream m = new System.IO.MemoryStream();
                bf.Serialize(m, this);

                m.Flush();
                // The stream is rewound to the start because Deserialize reads from the current
                // position, which sits at the end after Serialize.
                m.Position = 0;

                Struttura.Pratica clonedPractice = (Struttura.Pratica)bf.Deserialize(m);
                if (!pCloneSublevel)
                {
                    // The activities are serialized and then dropped, so pCloneSublevel false
                    // yields the practice's own fields with an empty activity list.
                    clonedPractice.Attivita.Clear();
                }

                return clonedPractice;
            }

            /// <summary>
            /// Compares this practice with another, level by level. Activities are paired by Id,
            /// and tasks by Id within the paired activity. Items that exist on only one side are
            /// skipped, not reported. An entry is added for every matched pair with economic data on
            /// both sides, even when its list of differing fields is empty.
            /// </summary>
            public ArrayList CompareEconomicsDataAsList(Struttura.Pratica praticeToCompare)
            {
                ArrayList cmpItems = new ArrayList();

                EconomicDataCompareItem cmpItem;
                // When either practice has no economic data, no practice-level entry is produced,
                // but the activities and tasks are still compared.
                if (this._datiEconomici != null && praticeToCompare.EconomicData != null)
                {
                    cmpItem = this._datiEconomici.Compare(praticeToCompare.EconomicData);
                    cmpItem.Level = EconomicDataCompareItem.LevelEnum.practice;
                    cmpItem.PracticeId1 = this.Id;
                    cmpItem.PracticeId2 = praticeToCompare.Id;
                    cmpItems.Add(cmpItem);
                }


                foreach (Struttura.Attivita act0 in this.Attivita)
                {
                    // A negative position means praticeToCompare has no activity with this Id, and
                    // that activity is passed over.
                    Int32 pos = praticeToCompare.Attivita.FindObjPos(act0.Id);
                    if (pos >= 0)
                    {
                        Struttura.Attivita act1 = (Struttura.Attivita)praticeToCompare.Attivita[pos];

                        if (act0.EconomicData != null && act1.EconomicData != null)
                        {
                            // Activity and task entries leave Level unset, so its getter reports
                            // undefined for them; they are told apart by ActivityId and TaskId
                            // instead.
                            cmpItem = act0.EconomicData.Compare(act1.EconomicData);
                            cmpItem.PracticeId1 = this.Id;
                            cmpItem.PracticeId2 = praticeToCompare.Id;
                            cmpItem.ActivityId = act0.Id;
                            cmpItems.Add(cmpItem);
                        }

                        foreach (Struttura.Lavoro tsk0 in act0.Lavori)
                        {
                            // Tasks are looked up only inside the paired activity, so a task with
                            // the same Id under a different activity is not matched.
                            Int32 pos2 = act1.Lavori.FindObjPos(tsk0.Id);
                            if (pos2 >= 0)
                            {
                                Struttura.Lavoro tsk1 = (Struttura.Lavoro)act1.Lavori[pos2];

                                if (tsk0.EconomicData != null && tsk1.EconomicData != null)
                                {
                                    EconomicDataCompareItem cmpTskItem = tsk0.EconomicData.Compare(tsk1.EconomicData);
                                    cmpTskItem.PracticeId1 = this.Id;
                                    cmpTskItem.PracticeId2 = praticeToCompare.Id;
                                    cmpTskItem.ActivityId = act0.Id;
                                    cmpTskItem.TaskId = tsk0.Id;
                                    cmpItems.Add(cmpTskItem);
                                }
                            }
                        }
                    }
                }

                return cmpItems;
            }

            /// <summary>
            /// Returns the task object itself rather than its reference ids, and only when all
            /// three template ids are set; a missing activity, a missing task or any unset
            /// reference gives null.
            /// </summary>
            public ILavoro GetTemplateReferenceFromTask(int pActivityId, int pTaskId)
            {
                Struttura.Lavoro task = null;
                Struttura.Attivita act = (Struttura.Attivita)this.Attivita.FindObj(pActivityId);
                if (act != null)
                {
                    Struttura.Lavoro tsk = (Struttura.Lavoro)act.Lavori.FindObj(pTaskId);
                    if (tsk != null)
                    {
                        if (tsk.ModelloRifId != null && tsk.AttivitaModelloRifId != null)
                        {
                            if (tsk.LavoroModelloRifId != null)
                            {
                                task = tsk;
                            }
                        }
                    }
                }

                return task;
            }

            /// <summary>
            /// Scans the flattened task list. A task matches only when all three reference ids are
            /// set and each equals its argument: arguments 4, 9 and 21 match a task whose
            /// references are 4, 9 and 21, but not one with 4, 9 and unset.
            /// </summary>
            public ArrayList GetTaskFromTemplateReference(int pTemplateId, int pTemplateActivityId, int pTemplateTaskId)
            {
                ArrayList tasks = this.TaskGetAsList();
                ArrayList tasksTemplateReference = new ArrayList();

                foreach (ILavoro task in tasks)
                {
                    if (task.ModelloRifId != null &&
                        task.AttivitaModelloRifId != null && task.LavoroModelloRifId != null)
                    {
                        if (task.ModelloRifId.Value == pTemplateId)
                        {
                            if (task.AttivitaModelloRifId.Value == pTemplateActivityId)
                            {
                                if (task.LavoroModelloRifId.Value == pTemplateTaskId)
                                {
                                    tasksTemplateReference.Add(task);
                                }
                            }
                        }
                    }
                }

                return tasksTemplateReference;
            }

            /// <summary>
            /// Activities match on two ids only, the template id and the template activity id, and
            /// both must be set.
            /// </summary>
            public ArrayList GetActivityFromTemplateReference(int pTemplateId, int pTemplateActivityId)
            {
                ArrayList activitys = this.ActivityGetAsList();
                ArrayList activitysTemplateReference = new ArrayList();

                foreach (IAttivita activity in activitys)
                {

                    if (activity.ModelloRifId != null &&
                        activity.AttivitaModelloRifId != null)
                    {
                        if (activity.ModelloRifId.Value == pTemplateId)
                        {
                            if (activity.AttivitaModelloRifId.Value == pTemplateActivityId)
                            {
                                activitysTemplateReference.Add(activity);
                            }
                        }
                    }
                }

                return activitysTemplateReference;
            }

            #endregion Methods

            #region IStrutturaRoot Members


            /// <summary>
            /// Number of activities directly under this practice; tasks are not counted.
            /// </summary>
            public int ChildCount
            {
                get { return this.Attivita.Count; }
            }

            /// <summary>
            /// Only Struttura.Attivita objects are accepted, matching the casts made by the loops
            /// over Attivita; anything else, null included, goes to the throw branch.
            /// </summary>
            public void AddChild(object c)
            {
                if (c is Struttura.Attivita)
                {
                    this.Attivita.Add(c);
                }
                else
                {
                    throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
                }
            }

            #endregion

            /// <summary>
            /// Full deep copy, children included, by the same serialization round trip; the result
            /// is typed object, so callers cast it back to Pratica.
            /// </summary>
            public override object Clone()
            {


                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                System.IO.MemoryStream m = new System.IO.MemoryStream();
                bf.Serialize(m, this);

                m.Flush();
                m.Position = 0;

                object clonedObj = bf.Deserialize(m);

                return clonedObj;

            }

            /// <summary>
            /// Deep-copies the whole practice and then empties the copy's Attivita. The activities
            /// are still serialized and rebuilt before being dropped, so the copy costs as much as
            /// a full clone.
            /// </summary>
            public Struttura.Pratica CloneNoTree()
            {
                Struttura.Pratica pratica = (Struttura.Pratica)Clone();
                pratica.Attivita.Clear();
                return pratica;
            }

            #region Sort
            /// <summary>
            /// Sorts this practice's activities and then the tasks within each activity. Tasks
            /// never move between activities, so the two steps could run in either order.
            /// </summary>
            public void SortTree(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir)
            {
                this.Attivita.Sort(new Attivita.Comparer(sort, dir));

                foreach (Struttura.Attivita activity in this.Attivita)
                {
                    activity.Lavori.Sort(new Lavoro.Comparer(sort, dir));
                }
            }
            #endregion

            #region NestedClasses

            /// <summary>
            /// ArrayList of operator rows, with a filter by username.
            /// </summary>
            [Serializable]
            public class DefinedOperatorList : ArrayList
            {
                /// <summary>
                /// Uses exact, case-sensitive string equality and returns every match in list
                /// order, or an empty list. Each element must be an OperatorePraticheRigoContratto,
                /// or the foreach cast throws InvalidCastException.
                /// </summary>
                public ArrayList SearchByUsername(string pUsername)
                {
                    ArrayList tmpArray = new ArrayList();

                    foreach (OperatorePraticheRigoContratto o in this)
                    {
                        if (o.Username == pUsername)
                        {
                            tmpArray.Add(o);
                        }
                    }

                    return tmpArray;
                }
            }
            #endregion

            /// <summary>
            /// IComparer for practices, ordering by Id or by year and number in the requested
            /// direction.
            /// </summary>
            public class Comparer : IComparer
            {
                private StrutturaQry.SortPracticeEnum _sort;
                private OrderByDirectionEnum _dir;

                public Comparer(StrutturaQry.SortPracticeEnum sort, OrderByDirectionEnum dir)
                {
                    _sort = sort;
                    _dir = dir;
                }

                public int Compare(Object a, Object b)
                {
                    Struttura.Pratica aP = (Struttura.Pratica)a;
                    Struttura.Pratica bP = (Struttura.Pratica)b;
                    // k flips the sign of every result, so one set of comparisons serves both
                    // directions.
                    Int32 k = _dir == OrderByDirectionEnum.ascending ? 1 : -1;
                    int value = 0;
                    switch (_sort)
                    {
                        case StrutturaQry.SortPracticeEnum.id:
                            // With a.Id 3 and b.Id 7, ascending gives -1 and descending gives 1;
                            // equal ids give 0 in either direction.
                            if (aP.Id == bP.Id) value = 0;
                            else if (aP.Id > bP.Id) value = k;
                            else if (aP.Id < bP.Id) value = -k;
                            break;
                        case StrutturaQry.SortPracticeEnum.yrNn:
                            // AnnoNr.Compare decides only when both practices have Anno and Nr.
                            // Otherwise value stays 0, so a practice missing either value compares
                            // equal to every other practice.
                            if (aP.Anno != null && aP.Nr != null && bP.Anno != null && bP.Nr != null)
                            {
                                value = VALLAREX.Cosmo.Interop.AnnoNr.Compare(new AnnoNr((int)aP.Anno, (int)aP.Nr), new AnnoNr((int)bP.Anno, (int)bP.Nr)) * k;
                            }
                            break;
                        default:
                            // Sort keys other than id and yrNn raise NotImplementedException
                            // naming the key, during the sort that uses this comparer.
                            throw new NotImplementedException("sort = " + _sort.ToString());
                    }
                    return value;
                }
            }

        }

        #endregion Pratica

        #region Attività
        /// <summary>
        /// Middle level: its children are tasks. It adds a type, a relevance flag, the assigned
        /// operator, the owning practice id, a sequence number and a template activity reference.
        /// </summary>
        [Serializable]
        public class Attivita : Obj,
            IAttivita, IStrutturaActivity, IStrutturaRoot
        {

            #region Variabili d'istanza

            private string _tipo;

            private Boolean _nonrilevante;

            private string _operatoreId;
            private string _operatoreDesc;

            /// <summary>
            /// Backs both PraticaId and ModelloPraticaId.
            /// </summary>
            private int _praticaId;

            private int _sequenza;

            private NullableInt _attivitaModelloRifId = new NullableInt();
            #endregion

            #region Properties

            /// <summary>
            /// The parameterless constructor creates economic data initialised to zero.
            /// </summary>
            public Attivita()
                : this(true, true)
            {
            }
            public Attivita(bool pDatiEconomici, bool pZeroInit)
                : base(false, pDatiEconomici, pZeroInit)
            {
            }

            public Attivita(bool pPlaceHolder, bool pDatiEconomici, bool pZeroInit)
                : base(pPlaceHolder, pDatiEconomici, pZeroInit)
            {


            }

            public int PraticaId
            {
                get { return _praticaId; }
                set { _praticaId = value; }
            }

            /// <summary>
            /// Another name for the same field as PraticaId; setting either one changes what both
            /// return.
            /// </summary>
            public int ModelloPraticaId
            {
                get { return _praticaId; }
                set { _praticaId = value; }
            }

            /// <summary>
            /// The second half of the activity's template reference, paired with the inherited
            /// ModelloRifId by the template searches.
            /// </summary>
            public int? AttivitaModelloRifId
            {
                get { return _attivitaModelloRifId.Get(); }
                set { _attivitaModelloRifId.Set(value); }
            }

            /// <summary>
            /// One of the two keys the activity and task comparers sort by.
            /// </summary>
            public Int32 Sequenza
            {
                get { return _sequenza; }
                set { _sequenza = value; }
            }

            public string Tipo
            {
                get { return _tipo; }
                set { _tipo = value; }
            }

            /// <summary>
            /// The activity's child list of tasks, the same ObjList the Obj base created.
            /// </summary>
            public ObjList Lavori
            {
                get { return this._list; }
            }

            public Boolean NonRilevante
            {
                get { return _nonrilevante; }
                set { _nonrilevante = value; }
            }

            public string OperatoreId
            {
                get { return _operatoreId; }
                set { _operatoreId = value; }
            }

            public string OperatoreDesc
            {
                get { return _operatoreDesc; }
                set { _operatoreDesc = value; }
            }
            #endregion

            #region Methods

            /// <summary>
            /// Deep copy by serialization round trip; pCloneSublevel false empties the copy's
            /// Lavoro list afterwards, leaving the activity's own fields.
            /// </summary>
            public Struttura.Attivita Clone(Boolean pCloneSublevel)
            {
                Struttura.Attivita k = new Struttura.Attivita(this._flagDatiEconomici, this._flagZeroInit);

                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                System.IO.MemoryStream m = new System.IO.MemoryStream();
                bf.Serialize(m, this);

                m.Flush();
                m.Position = 0;

                Struttura.Attivita clonedActivity = (Struttura.Attivita)bf.Deserialize(m);
                if (!pCloneSublevel)
                {
                    clonedActivity.Lavori.Clear();
                }

                return clonedActivity;
            }

            #endregion Methods

            #region IStrutturaRoot Members


            public int ChildCount
            {
                get { return this.Lavori.Count; }
            }

            /// <summary>
            /// Only Struttura.Lavoro objects are accepted, matching the casts made by the loops
            /// over Lavori; anything else, null included, goes to the throw branch.
            /// </summary>
            public void AddChild(object c)
            {
                if (c is Struttura.Lavoro)
                {
                    this.Lavori.Add(c);
                }
                else
                {
                    throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
                }
            }

            #endregion

            #region NavigateTree

            /// <summary>
            /// Same ordering rule as Pratica.NavigateTree one level down: tasks are added only when
            /// deepLevel is lavoro, and the activity item goes before them in topdown and after
            /// them in bottonup.
            /// </summary>
            public ArrayList NavigateTree(
                Struttura.Pratica.NavigateTreeDirectionEnum navigateTreeDirection,
                PianificazioneQry.LivelloEnum deepLevel)
            {
                ArrayList items = new ArrayList();

                if (navigateTreeDirection == Struttura.Pratica.NavigateTreeDirectionEnum.bottonup)
                {
                    if (deepLevel == PianificazioneQry.LivelloEnum.lavoro)
                    {
                        foreach (Struttura.Lavoro task in this.Lavori)
                        {
                            items.AddRange(task.NavigateTree(navigateTreeDirection));
                        }
                    }
                    // The path is built from this activity's own PraticaId field rather than from
                    // the practice it sits under, so the printed path is only as accurate as that
                    // field.
                    items.Add(new GenericItem(this.PraticaId, this.Id));
                }
                else if (navigateTreeDirection == Struttura.Pratica.NavigateTreeDirectionEnum.topdown)
                {
                    items.Add(new GenericItem(this.PraticaId, this.Id));
                    if (deepLevel == PianificazioneQry.LivelloEnum.lavoro)
                    {
                        foreach (Struttura.Lavoro task in this.Lavori)
                        {
                            items.AddRange(task.NavigateTree(navigateTreeDirection));
                        }
                    }
                }

                return items;
            }


            #endregion NavigateTree

            /// <summary>
            /// Returns the first activity whose template id and template activity id both equal the
            /// arguments, or null when none does. A null list makes the foreach throw
            /// NullReferenceException.
            /// </summary>
            public static Struttura.Attivita FindByTemplateReference(List<Struttura.Attivita> list, int templateId, int templateActivityId)
            {
                Struttura.Attivita act = null;

                foreach (Struttura.Attivita a in list)
                {
                    if (a.ModelloRifId != null && a.ModelloRifId == templateId)
                    {
                        if (a.AttivitaModelloRifId != null && a.AttivitaModelloRifId == templateActivityId)
                        {
                            act = a;
                            break;
                        }
                    }
                }

                return act;
            }


            /// <summary>
            /// IComparer for activities by Id or Sequenza; the comparison and the direction
            /// handling are delegated to StudioClassesUtils.IntCompare.
            /// </summary>
            public class Comparer : IComparer
            {
                private StrutturaQry.SortActivityTaskEnum _sort;
                private OrderByDirectionEnum _dir;
                public Comparer(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir)
                {
                    _sort = sort;
                    _dir = dir;
                }

                public int Compare(Object a, Object b)
                {
                    Struttura.Attivita aAct = (Struttura.Attivita)a;
                    Struttura.Attivita bAct = (Struttura.Attivita)b;
                    int value = 0;
                    switch (_sort)
                    {
                        case StrutturaQry.SortActivityTaskEnum.id:
                            value = StudioClassesUtils.IntCompare(aAct.Id, bAct.Id, _dir);
                            break;
                        case StrutturaQry.SortActivityTaskEnum.sequence:
                            value = StudioClassesUtils.IntCompare(aAct.Sequenza, bAct.Sequenza, _dir);
                            break;
                        default:
                            throw new NotImplementedException("sort = " + _sort.ToString());
                    }
                    return value;
                }
            }
        }

        #endregion Attività

        #region Lavoro

        /// <summary>
        /// Leaf level. It adds an operation, a document list, the owning practice and activity ids,
        /// a sequence number, an alternate template index and the task's two template references.
        /// </summary>
        [Serializable]
        public class Lavoro : Obj,
            ILavoro, IStrutturaTask, IStrutturaRoot
        {
            #region Variabili d'istanza

            private string _tipo;
            private int _operationId;
            private string _operationName;
            private string _operationDesc;
            /// <summary>
            /// The task's documents; Clone(false) empties this list in the copy.
            /// </summary>
            private DocumentReferenceList _documenti = new DocumentReferenceList();

            /// <summary>
            /// Backs both PraticaId and ModelloPraticaId, as in Attivita.
            /// </summary>
            private Int32 _praticaId;
            private Int32 _attivitaId;

            private Boolean _nonrilevante;

            private string _operatoreId;
            private string _operatoreDesc;

            private Int32 _sequenza;

            private string _templateAltIndex;

            private NullableInt _attivitaModelloRifId = new NullableInt();
            private NullableInt _lavoroModelloRifId = new NullableInt();

            #endregion

            #region Properties

            /// <summary>
            /// The parameterless constructor creates economic data initialised to zero.
            /// </summary>
            public Lavoro()
                : this(true, true)
            {
            }
            public Lavoro(bool pDatiEconomici, bool pZeroInit)
                : base(false, pDatiEconomici, pZeroInit)
            {
            }

            public Lavoro(bool pPlaceHolder, bool pDatiEconomici, bool pZeroInit)
                : base(pPlaceHolder, pDatiEconomici, pZeroInit)
            {
            }

            public int PraticaId
            {
                get { return _praticaId; }
                set { _praticaId = value; }
            }

            /// <summary>
            /// Another name for the same field as PraticaId; setting either one changes what both
            /// return.
            /// </summary>
            public int ModelloPraticaId
            {
                get { return _praticaId; }
                set { _praticaId = value; }
            }

            public int AttivitaId
            {
                get { return _attivitaId; }
                set { _attivitaId = value; }
            }

            public int? AttivitaModelloRifId
            {
                get { return _attivitaModelloRifId.Get(); }
                set { _attivitaModelloRifId.Set(value); }
            }

            /// <summary>
            /// Together with ModelloRifId and AttivitaModelloRifId this completes the three-part
            /// reference that every task-level template search requires.
            /// </summary>
            public int? LavoroModelloRifId
            {
                get { return _lavoroModelloRifId.Get(); }
                set { _lavoroModelloRifId.Set(value); }
            }

            public string Tipo
            {
                get { return _tipo; }
                set { _tipo = value; }
            }

            public int OperationId
            {
                get { return _operationId; }
                set { _operationId = value; }
            }

            public string OperationName
            {
                get { return _operationName; }
                set { _operationName = value; }
            }

            public string OperationDesc
            {
                get { return _operationDesc; }
                set { _operationDesc = value; }
            }

            public Boolean NonRilevante
            {
                get { return _nonrilevante; }
                set { _nonrilevante = value; }
            }

            public string OperatoreId
            {
                get { return _operatoreId; }
                set { _operatoreId = value; }
            }

            public string OperatoreDesc
            {
                get { return _operatoreDesc; }
                set { _operatoreDesc = value; }
            }

            public Int32 Sequenza
            {
                get { return _sequenza; }
                set { _sequenza = value; }
            }

            public string TemplateAltIndex
            {
                get { return _templateAltIndex; }
                set { _templateAltIndex = value; }
            }

            public DocumentReferenceList Documenti
            {
                get { return _documenti; }
            }
            #endregion

            /// <summary>
            /// Returns the first task whose three template ids all equal the arguments, or null
            /// when none does. A null list makes the foreach throw NullReferenceException.
            /// </summary>
            public static Struttura.Lavoro FindByTemplateReference(
                List<Struttura.Lavoro> list,
                int templateId,
                int templateActivityId,
                int templateTaskId)
            {
                Struttura.Lavoro task = null;

                foreach (Struttura.Lavoro l in list)
                {
                    if (l.ModelloRifId != null && l.ModelloRifId == templateId)
                    {
                        if (l.AttivitaModelloRifId != null && l.AttivitaModelloRifId == templateActivityId)
                        {
                            if (l.LavoroModelloRifId != null && l.LavoroModelloRifId == templateTaskId)
                            {
                                task = l;
                                break;
                            }
                        }
                    }

                }

                return task;
            }

            /// <summary>
            /// Full deep copy by serialization round trip, documents included; the result is typed
            /// object.
            /// </summary>
            public override object Clone()
            {


                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                System.IO.MemoryStream m = new System.IO.MemoryStream();
                bf.Serialize(m, this);

                m.Flush();
                m.Position = 0;

                object clonedObj = bf.Deserialize(m);

                return clonedObj;

            }

            /// <summary>
            /// Here the sublevel is the document list, not child items: pCloneSublevel false
            /// returns a copy whose Documenti is empty, with every other field copied.
            /// </summary>
            public Struttura.Lavoro Clone(Boolean pCloneSublevel)
            {
                Struttura.Lavoro k = new Struttura.Lavoro(this._flagDatiEconomici, this._flagZeroInit);

                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                System.IO.MemoryStream m = new System.IO.MemoryStream();
                bf.Serialize(m, this);

                m.Flush();
                m.Position = 0;

                Struttura.Lavoro clonedTask = (Struttura.Lavoro)bf.Deserialize(m);

                if (!pCloneSublevel)
                {
                    clonedTask.Documenti.Clear();
                }
                return clonedTask;
            }
            #region NavigateTree

            /// <summary>
            /// Always returns exactly one item, built from the task's own PraticaId and AttivitaId
            /// fields; the direction argument does not change the result.
            /// </summary>
            public ArrayList NavigateTree(Struttura.Pratica.NavigateTreeDirectionEnum navigateTreeDirection)
            {
                ArrayList items = new ArrayList();


                items.Add(new GenericItem(this.PraticaId, this.AttivitaId, this.Id));

                return items;
            }
            #endregion NavigateTree

            #region IStrutturaRoot Members


            public int ChildCount
            {
                get { throw new NotImplementedException(); }
            }

            public void AddChild(object c)
            {
                throw new NotImplementedException();
            }
            #endregion

            /// <summary>
            /// IComparer for tasks by Id or Sequenza, the same logic as the activity comparer.
            /// </summary>
            public class Comparer : IComparer
            {
                private StrutturaQry.SortActivityTaskEnum _sort;
                private OrderByDirectionEnum _dir;
                public Comparer(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir)
                {
                    _sort = sort;
                    _dir = dir;
                }

                public int Compare(Object a, Object b)
                {
                    Struttura.Lavoro aAct = (Struttura.Lavoro)a;
                    Struttura.Lavoro bAct = (Struttura.Lavoro)b;
                    int value = 0;
                    switch (_sort)
                    {
                        case StrutturaQry.SortActivityTaskEnum.id:
                            value = StudioClassesUtils.IntCompare(aAct.Id, bAct.Id, _dir);
                            break;
                        case StrutturaQry.SortActivityTaskEnum.sequence:
                            value = StudioClassesUtils.IntCompare(aAct.Sequenza, bAct.Sequenza, _dir);
                            break;
                        default:
                            throw new NotImplementedException("sort = " + _sort.ToString());
                    }
                    return value;
                }
            }
        }

        #endregion Lavoro

        #region Dati Economici

        /// <summary>
        /// Holds eleven nullable values: estimated and final time, cost, revenue and expenses, plus
        /// three further expense values. The Scostamento properties derive final minus estimated
        /// for time, cost, revenue and expenses.
        /// </summary>
        [Serializable]
        public class EconomicData
        {
            private NullableLong _tempoStimato = new NullableLong();
            private NullableLong _tempoConsuntivo = new NullableLong();

            private NullableDecimal _costoStimato = new NullableDecimal();
            private NullableDecimal _costoConsuntivo = new NullableDecimal();

            private NullableDecimal _ricavoStimato = new NullableDecimal();
            private NullableDecimal _ricavoConsuntivo = new NullableDecimal();

            private NullableDecimal _speseStimate = new NullableDecimal();
            private NullableDecimal _speseConsuntivo = new NullableDecimal();
            private NullableDecimal _speseRifatturabiliConsuntivo = new NullableDecimal();
            private NullableDecimal _speseNonRifatturabiliConsuntivo = new NullableDecimal();
            private NullableDecimal _speseNonRifatturabiliStimato = new NullableDecimal();

            /// <summary>
            /// The parameterless constructor leaves every value unset.
            /// </summary>
            public EconomicData()
                : this(false)
            {
            }
            
            /// <summary>
            /// pZeroInit true sets all eleven values to 0, so the differences are computed from
            /// numbers straight away; false leaves each value unset, and its getter returns null
            /// until it is assigned.
            /// </summary>
            public EconomicData(bool pZeroInit)
            {
                if (pZeroInit)
                {
                    this._tempoStimato.Set(0);
                    this._tempoConsuntivo.Set(0);
                    this._costoStimato.Set(0);
                    this._costoConsuntivo.Set(0);
                    this._ricavoStimato.Set(0);
                    this._ricavoConsuntivo.Set(0);

                    this._speseStimate.Set(0);
                    this._speseConsuntivo.Set(0);
                    this._speseRifatturabiliConsuntivo.Set(0);
                    this._speseNonRifatturabiliConsuntivo.Set(0);
                    this._speseNonRifatturabiliStimato.Set(0);
                }
            }
            
            public long? TempoStimato
            {
                get { return _tempoStimato.Get(); }
                set { _tempoStimato.Set(value); }
            }

            public long? TempoConsuntivo
            {
                get { return _tempoConsuntivo.Get(); }
                set { _tempoConsuntivo.Set(value); }

            }

            /// <summary>
            /// Final minus estimated: estimated 120 with final 150 gives 30, and final 90 gives
            /// -30; null when either value is unset.
            /// </summary>
            public long? TempoScostamento
            {
                get
                {
                    if (_tempoConsuntivo.HasValue && _tempoStimato.HasValue)
                    {
                        long? tempoConsuntivo = _tempoConsuntivo.Get();
                        long? tempoStimato = _tempoStimato.Get();

                        if (tempoConsuntivo == null || tempoStimato == null)
                        {
                            return null;
                        }
                        else
                        {
                            Debug.Assert(tempoConsuntivo != null && tempoStimato != null);

                            return tempoConsuntivo.Value - tempoStimato.Value;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            public decimal? CostoStimato
            {
                get { return _costoStimato.Get(); }
                set { _costoStimato.Set(value); }
            }

            public decimal? CostoConsuntivo
            {
                get { return _costoConsuntivo.Get(); }
                set { _costoConsuntivo.Set(value); }
            }

            /// <summary>
            /// Same rule as TempoScostamento, reading both values before testing them: estimated
            /// 200 and final 180 give -20.
            /// </summary>
            public decimal? CostoScostamento
            {
                get
                {
                    decimal? costoConsuntivo = _costoConsuntivo.Get();
                    decimal? costoStimato = _costoStimato.Get();

                    if (costoConsuntivo == null || costoStimato == null)
                    {
                        return null;
                    }
                    else
                    {
                        Debug.Assert(costoConsuntivo != null && costoStimato != null);

                        return costoConsuntivo.Value - costoStimato.Value;
                    }
                }
            }

            public decimal? RicavoStimato
            {
                get { return _ricavoStimato.Get(); }
                set { _ricavoStimato.Set(value); }
            }

            public decimal? RicavoConsuntivo
            {
                get { return _ricavoConsuntivo.Get(); }
                set { _ricavoConsuntivo.Set(value); }
            }

            /// <summary>
            /// Final minus estimated revenue, or null when either value is unset.
            /// </summary>
            public decimal? RicavoScostamento
            {
                get
                {
                    if (_ricavoConsuntivo.HasValue && _ricavoStimato.HasValue)
                    {
                        decimal? ricavoConsuntivo = _ricavoConsuntivo.Get();
                        decimal? ricavoStimato = _ricavoStimato.Get();

                        if (ricavoConsuntivo == null || ricavoStimato == null)
                        {
                            return null;
                        }
                        else
                        {
                            Debug.Assert(ricavoConsuntivo != null && ricavoStimato != null);

                            return ricavoConsuntivo.Value - ricavoStimato.Value;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            public decimal? SpeseStimato
            {
                get { return _speseStimate.Get(); }
                set { _speseStimate.Set(value); }
            }

            public decimal? SpeseConsuntivo
            {
                get { return _speseConsuntivo.Get(); }
                set { _speseConsuntivo.Set(value); }
            }

            /// <summary>
            /// Final minus estimated expenses, or null when either value is unset.
            /// </summary>
            public decimal? SpeseScostamento
            {
                get
                {
                    if (_speseConsuntivo.HasValue && _speseStimate.HasValue)
                    {
                        decimal? speseConsuntivo = _speseConsuntivo.Get();
                        decimal? speseStimate = _speseStimate.Get();

                        if (speseConsuntivo == null || speseStimate == null)
                        {
                            return null;
                        }
                        else
                        {
                            Debug.Assert(speseConsuntivo != null && speseStimate != null);

                            return speseConsuntivo.Value - speseStimate.Value;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            public decimal? SpeseNonRifatturabiliStimato
            {
                get { return _speseNonRifatturabiliStimato.Get(); }
                set { _speseNonRifatturabiliStimato.Set(value); }
            }

            public decimal? SpeseNonRifatturabiliConsuntivo
            {
                get { return _speseNonRifatturabiliConsuntivo.Get(); }
                set { _speseNonRifatturabiliConsuntivo.Set(value); }
            }

            public decimal? SpeseRifatturabiliConsuntivo
            {
                get { return _speseRifatturabiliConsuntivo.Get(); }
                set { _speseRifatturabiliConsuntivo.Set(value); }
            }

            /// <summary>
            /// Records one CompareItem for each of eight fields that differs, with this object's
            /// value first. Nullable inequality treats unset versus 0 as different and unset versus
            /// unset as equal. An estimated cost of 100 here and 120 in pEcoData adds
            /// (costEstimated, 100, 120). A null pEcoData throws NullReferenceException on the
            /// first read.
            /// </summary>
            public EconomicDataCompareItem Compare(Struttura.EconomicData pEcoData)
            {
                EconomicDataCompareItem cmpItems = new EconomicDataCompareItem();

                if (this.CostoConsuntivo != pEcoData.CostoConsuntivo)
                {
                    cmpItems.CompareFields.Add(new
                        EconomicDataCompareItem.CompareItem(
                            EconomicDataCompareItem.FieldCompareEnum.costFinal,
                            this.CostoConsuntivo,
                            pEcoData.CostoConsuntivo));
                }

                if (this.CostoStimato != pEcoData.CostoStimato)
                {
                    cmpItems.CompareFields.Add(new
                        EconomicDataCompareItem.CompareItem(
                            EconomicDataCompareItem.FieldCompareEnum.costEstimated,
                            this.CostoStimato,
                            pEcoData.CostoStimato));
                }

                if (this.RicavoConsuntivo != pEcoData.RicavoConsuntivo)
                {
                    cmpItems.CompareFields.Add(new
                        EconomicDataCompareItem.CompareItem(
                            EconomicDataCompareItem.FieldCompareEnum.revenueFinal,
                            this.RicavoConsuntivo,
                            pEcoData.RicavoConsuntivo));
                }

                if (this.RicavoStimato != pEcoData.RicavoStimato)
                {
                    cmpItems.CompareFields.Add(new
                        EconomicDataCompareItem.CompareItem(
                            EconomicDataCompareItem.FieldCompareEnum.revenueEstimated,
                            this.RicavoStimato,
                            pEcoData.RicavoStimato));
                }

                if (this.SpeseConsuntivo != pEcoData.SpeseConsuntivo)
                {
                    cmpItems.CompareFields.Add(new
                        EconomicDataCompareItem.CompareItem(
                            EconomicDataCompareItem.FieldCompareEnum.expenseFinal,
                            this.SpeseConsuntivo,
                            pEcoData.SpeseConsuntivo));
                }

                if (this.SpeseStimato != pEcoData.SpeseStimato)
                {
                    cmpItems.CompareFields.Add(new
                        EconomicDataCompareItem.CompareItem(
                            EconomicDataCompareItem.FieldCompareEnum.expenseEstimated,
                            this.SpeseStimato,
                            pEcoData.SpeseStimato));
                }

                if (this.TempoConsuntivo != pEcoData.TempoConsuntivo)
                {
                    // Time values are long, so each is converted to decimal for the CompareItem,
                    // keeping null as null.
                    cmpItems.CompareFields.Add
                        (new EconomicDataCompareItem.CompareItem(
                            EconomicDataCompareItem.FieldCompareEnum.timeFinal,
                            (TempoConsuntivo == null) ? (decimal?)null : (decimal)this.TempoConsuntivo,
                            (pEcoData.TempoConsuntivo == null) ? (decimal?)null : (decimal)pEcoData.TempoConsuntivo));
                }

                if (this.TempoStimato != pEcoData.TempoStimato)
                {
                    cmpItems.CompareFields.Add(new
                        EconomicDataCompareItem.CompareItem(
                        EconomicDataCompareItem.FieldCompareEnum.timeEstimated,
                        (TempoStimato == null) ? (decimal?)null : (decimal)this.TempoStimato,
                        (pEcoData.TempoStimato == null) ? (decimal?)null : (decimal)pEcoData.TempoStimato));
                }

                return cmpItems;
            }
        }

        #endregion Dati Economici

        #region Node
        /// <summary>
        /// Bundle of a practice, an activity, a task and a Level value, each a plain settable
        /// property; Struttura.NodeGet returns it typed.
        /// </summary>
        [Serializable]
        public class Node : INode
        {
            private IModelloPratica _modelloPratica;
            private IAttivita _attivita;
            private ILavoro _lavoro;
            private PianificazioneQry.LivelloEnum _level;

            public IModelloPratica ModelloPratica
            {
                get { return _modelloPratica; }
                set { _modelloPratica = value; }
            }
            public IAttivita Attivita
            {
                get { return _attivita; }
                set { _attivita = value; }
            }
            public ILavoro Lavoro
            {
                get { return _lavoro; }
                set { _lavoro = value; }
            }
            public PianificazioneQry.LivelloEnum Level
            {
                get { return _level; }
                set { _level = value; }
            }
        }
        #endregion Node

        #region EconomicDataCompareItem
        /// <summary>
        /// Result record kept in the inherited Data table under fixed keys: the level, the two
        /// practice ids, the activity and task ids, and a list of CompareItem entries for differing
        /// fields.
        /// </summary>
        [Serializable]
        public class EconomicDataCompareItem : ResultItem
        {
            public enum LevelEnum
            {
                undefined,
                practice,
                activity,
                task
            }
            /// <summary>
            /// One differing field and its two values, first from the object Compare was called on
            /// and second from its argument.
            /// </summary>
            [Serializable]
            public class CompareItem
            {
                public FieldCompareEnum Field;
                private NullableDecimal _firstValue = new NullableDecimal();
                private NullableDecimal _secondValue = new NullableDecimal();

                public CompareItem()
                {
                }

                public CompareItem(FieldCompareEnum pField, decimal? pFirstValue, decimal? pSecondValue)
                {
                    this.Field = pField;
                    this.FirstValue = pFirstValue;
                    this.SecondValue = pSecondValue;
                }


                public decimal? FirstValue
                {
                    get { return this._firstValue.Get(); }
                    set { this._firstValue.Set(value); }
                }

                public decimal? SecondValue
                {
                    get { return this._secondValue.Get(); }
                    set { this._secondValue.Set(value); }
                }

            }

            /// <summary>
            /// One value per field EconomicData.Compare checks; undefined is what a CompareItem
            /// built with the empty constructor holds.
            /// </summary>
            public enum FieldCompareEnum
            {
                undefined,
                timeEstimated,
                timeFinal,
                costEstimated,
                costFinal,
                revenueEstimated,
                revenueFinal,
                expenseEstimated,
                expenseFinal
            }

            /// <summary>
            /// Keys into the inherited Data table; each property below reads and writes under one
            /// of them.
            /// </summary>
            private String KEYDATA_LEVEL = "Level";
            private String KEYDATA_FIELDS = "Fields";
            private String KEYDATA_PRACTICEID1 = "PracticeId1";
            private String KEYDATA_PRACTICEID2 = "PracticeId2";
            private String KEYDATA_ACTIVITYID = "ActivityId";
            private String KEYDATA_TASKID = "TaskId";


            /// <summary>
            /// Each new item starts with an empty list under Fields, so CompareFields returns a
            /// list that Compare can add to straight away.
            /// </summary>
            public EconomicDataCompareItem()
            {
                this.Data.Add(KEYDATA_FIELDS, new ArrayList());
            }

            /// <summary>
            /// An unset level reads as undefined. CompareEconomicsDataAsList sets it only on
            /// practice entries.
            /// </summary>
            public LevelEnum Level
            {
                get
                {
                    if (this.Data.ContainsKey(KEYDATA_LEVEL))
                    {
                        return (LevelEnum)this.Data[KEYDATA_LEVEL];
                    }
                    else
                    {
                        return LevelEnum.undefined;
                    }
                }
                set
                {
                    // Removing first means assigning a second time replaces the stored value
                    // instead of adding the key again.
                    this.Data.Remove(KEYDATA_LEVEL);
                    this.Data.Add(KEYDATA_LEVEL, value);
                }
            }
            public int? PracticeId1
            {
                get
                {
                    if (this.Data.ContainsKey(KEYDATA_PRACTICEID1))
                    {
                        return (Int32)this.Data[KEYDATA_PRACTICEID1];
                    }
                    else
                    {
                        return null;
                    }
                }
                // Setting null removes the key, so the getter returns null again; a value is
                // stored as Int32 and unboxed by the getter.
                set
                {
                    this.Data.Remove(KEYDATA_PRACTICEID1);
                    if (value.HasValue)
                    {
                        this.Data.Add(KEYDATA_PRACTICEID1, value.Value);
                    }
                }
            }
            public int? PracticeId2
            {
                get
                {
                    if (this.Data.ContainsKey(KEYDATA_PRACTICEID2))
                    {
                        return (Int32)this.Data[KEYDATA_PRACTICEID2];
                    }
                    else
                    {
                        return null;
                    }
                }
                set
                {
                    this.Data.Remove(KEYDATA_PRACTICEID2);
                    if (value.HasValue)
                    {
                        this.Data.Add(KEYDATA_PRACTICEID2, value.Value);
                    }
                }
            }
            public int? ActivityId
            {
                get
                {
                    if (this.Data.ContainsKey(KEYDATA_ACTIVITYID))
                    {
                        return (Int32)this.Data[KEYDATA_ACTIVITYID];
                    }
                    else
                    {
                        return null;
                    }
                }
                set
                {
                    this.Data.Remove(KEYDATA_ACTIVITYID);
                    if (value.HasValue)
                    {
                        this.Data.Add(KEYDATA_ACTIVITYID, value.Value);
                    }
                }
            }
            public int? TaskId
            {
                get
                {
                    if (this.Data.ContainsKey(KEYDATA_TASKID))
                    {
                        return (Int32)this.Data[KEYDATA_TASKID];
                    }
                    else
                    {
                        return null;
                    }
                }
                set
                {
                    this.Data.Remove(KEYDATA_TASKID);
                    if (value.HasValue)
                    {
                        this.Data.Add(KEYDATA_TASKID, value.Value);
                    }
                }
            }

            /// <summary>
            /// Returns the stored list itself, so adding to it changes this item, as
            /// EconomicData.Compare does.
            /// </summary>
            public ArrayList CompareFields
            {
                get
                {
                    if (this.Data.ContainsKey(KEYDATA_FIELDS))
                    {
                        return (ArrayList)this.Data[KEYDATA_FIELDS];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        #endregion EconomicDataCompareItem

        #region Interfaces

        /// <summary>
        /// Contract shared by practices, activities and tasks: template reference, movement flag,
        /// economic values, start and end dates, derived working status and document templates. Obj
        /// implements it, taking DataInizio and DataFine from its base class.
        /// </summary>
        public interface IObj : StrutturaBase.IObj,
            StrutturaBase.IPlaceHolder, StrutturaBase.IIdentification, ICloneable
        {
            int? ModelloRifId { get; set; }
            bool HasMovements { get; set; }
            long? TempoStimato { get; set; }
            long? TempoConsuntivo { get; set; }
            decimal? CostoStimato { get; set; }
            decimal? CostoConsuntivo { get; set; }
            decimal? RicavoStimato { get; set; }
            decimal? RicavoConsuntivo { get; set; }
            decimal? SpeseNonRifatturabiliConsuntivo { get; set; }
            decimal? SpeseRifatturabiliConsuntivo { get; set; }

            DateTime? DataInizio { get; set; }
            DateTime? DataFine { get; set; }

            WorkingStatusEnum WorkingStatus { get; }
            DocumentReferenceList DocumentTemplates { get; }
        }

        #endregion Interfaces

        #endregion Nested Classes

    }
}
