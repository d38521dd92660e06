/*
 * Records the outcome of one update to a template reference tree as a tree of result nodes. Each
 * constructed node gets a fresh GUID Key, and ParentKey points at the parent's Key, with null
 * marking the root. A node holds an entity type, a reference item and a destination item, and
 * tracks progress as a Global step plus an ordered StepList. Each Step is a ResultItem that
 * collects errors, warnings and infos into one shared list in its Data table. Clone makes a deep
 * copy through binary serialization, which is why every nested type is marked Serializable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class TemplateReferenceTreeUpdateResult : ExtendedProp ,ICloneable
    {
        #region "Ctor"
        /// <summary>
        /// Deserialization does not run this constructor, so a copy made by Clone keeps the
        /// original's Key instead of getting a new one.
        /// </summary>
        public TemplateReferenceTreeUpdateResult()
        {
            Key = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Only this constructor creates the step list, so an instance built with the parameterless
        /// one returns null from Steps. A null parent leaves ParentKey null, which makes this node
        /// a root.
        /// </summary>
        public TemplateReferenceTreeUpdateResult(TemplateReferenceTreeUpdateResult parent, TemplateReferenceTreeUpdate.EntityTypeEnum entityType, BaseIdStructure refStructItem):this()
        {
            if (parent != null)
            {
                ParentKey = parent.Key;
            }

            _entity = entityType;
            _refItem = refStructItem;
            _stepList = new StepList();
        }
        #endregion "Ctor"

        #region "Errors"
        /// <summary>
        /// Error codes are negative and the warning codes below are positive, matching
        /// ResultItemBase.ResultCodeToEnum, which maps -102 to error and 100 to warning.
        /// </summary>
        public const int ERR_ACTIVITY_REFERENCE_ALREADYPRESENT = -100;
        public const int ERR_TASK_REFERENCE_ALREADYPRESENT = -101;
        public const int ERR_TASK_NOTFOUND = -102;
        public const int ERR_TASK_FOUNDMORE = -103;
        public const int ERR_ACTIVITY_NOTFOUND = -104;
        public const int ERR_ACTIVITY_FOUNDMORE = -105;
        /// <summary>
        /// Inside this class the name ErrorClass means this nested type, so Step.AddErrors accepts
        /// only it, not the namespace-level ErrorClass it extends.
        /// </summary>
        [Serializable()]
        public class ErrorClass : VALLAREX.Cosmo.Interop.ErrorClass
        {
            /// <summary>
            /// Holds the two items the error concerns. ToString below leaves them out, so read
            /// Indexes directly when reporting.
            /// </summary>
            public StructItemIndex Indexes = new StructItemIndex();

            /// <summary>
            /// With no code argument the base parameterless constructor runs, leaving the code at 0
            /// and the description null.
            /// </summary>
            public ErrorClass(BaseIdStructure structItem, BaseIdStructure refStructItem)
            {
                CommonInit(structItem, refStructItem);
            }
            public ErrorClass(BaseIdStructure structItem, BaseIdStructure refStructItem, int pCode)
                : base(pCode)
            {
                CommonInit(structItem, refStructItem);
            }
            public ErrorClass(BaseIdStructure structItem, BaseIdStructure refStructItem, int pCode, string pDescription)
                : base(pCode, pDescription)
            {
                CommonInit(structItem, refStructItem);
            }

            public override string ToString()
            {
                return _code.ToString() + ( (!string.IsNullOrEmpty(_description)) ? "," + _description : string.Empty);
            }

            private void CommonInit(BaseIdStructure structItem, BaseIdStructure refStructItem)
            {
                Indexes.StructItem = structItem;
                Indexes.RefStructItem = refStructItem;
            }
        }
        #endregion "Errors"
        
        #region "Warnings"
        public const int WRN_TASK_DEADLINE_REFERENCETASK_NOTSET = 100;
        public const int WRN_TASK_DEADLINE_REFERENCETASK_TYPE_DIFFERENT = 101;

        /// <summary>
        /// Mirrors the nested ErrorClass above, and Step.AddWarning takes this type rather than the
        /// namespace-level WarningClass.
        /// </summary>
        [Serializable()]
        public class WarningClass : VALLAREX.Cosmo.Interop.WarningClass
        {
            public StructItemIndex Indexes = new StructItemIndex();
            public WarningClass(BaseIdStructure structItem, BaseIdStructure refStructItem)
            {
                CommonInit(structItem, refStructItem);
            }
            public WarningClass(BaseIdStructure structItem, BaseIdStructure refStructItem, int pCode)
                : base(pCode)
            {
                CommonInit(structItem, refStructItem);
            }
            public WarningClass(BaseIdStructure structItem, BaseIdStructure refStructItem, int pCode, string pDescription)
                : base(pCode, pDescription)
            {
                CommonInit(structItem, refStructItem);
            }
            private void CommonInit(BaseIdStructure structItem, BaseIdStructure refStructItem)
            {
                Indexes.StructItem = structItem;
                Indexes.RefStructItem = refStructItem;
            }

            public override string ToString()
            {
                return _code.ToString() + ((!string.IsNullOrEmpty(_description)) ? "," + _description : string.Empty);
            }
        }
        #endregion "Warnings"

        #region "Info"
        /// <summary>
        /// A message-only entry for a Step's result list. It has no code, and its message cannot
        /// change after construction.
        /// </summary>
        [Serializable()]
        public class InfoClass
        {
            string _message;

            public string Message
            {
                get { return _message; }
            }
            public InfoClass(string message)
            {
                _message = message;
            }


            public override string ToString()
            {
                return _message;
            }
        }
        #endregion "Info"

        #region "StructItemIndex"
        [Serializable()]
        public class StructItemIndex
        {
            public BaseIdStructure StructItem;
            public BaseIdStructure RefStructItem;

            public StructItemIndex() { }
            public StructItemIndex(BaseIdStructure structItem, BaseIdStructure refStructItem)
            {
                StructItem = structItem;
                RefStructItem = refStructItem;
            }

            /// <summary>
            /// A missing item is written as "null", so an empty index prints as "-StructItem: null
            /// -RefStructItem: null".
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb= new StringBuilder();
                sb.Append( "-StructItem: " + ((StructItem != null) ? StructItem.ToString() : "null" ));
                sb.Append(" -RefStructItem: " + ((RefStructItem != null) ? RefStructItem.ToString() : "null"));
                return sb.ToString();
            }
        }
        #endregion "StructItemIndex"

        #region "Step and Steps"
        /// <summary>
        /// The indexer uses new, so it hides the ArrayList indexer rather than overriding it. Code
        /// holding the list as an ArrayList gets plain objects, and Add still accepts any object,
        /// which the cast in the getter or in SearchByType would then reject with
        /// InvalidCastException.
        /// </summary>
        [Serializable()]
        public class StepList : ArrayList
        {
            new public Step this[int index]
            {
                get
                {
                    return (Step)base[index];
                }
                set
                {
                    base[index] = value;
                }
            }
            
            /// <summary>
            /// Returns a new list in list order, or an empty list when no step matches.
            /// </summary>
            public List<Step> SearchByType(Step.StepTypeEnum stepType)
            {
                List<Step> liste = new List<Step>();
                foreach (Step step in this)
                {
                    if (step.StepType == stepType) liste.Add(step);
                }
                return liste;
            }
        }

        [Serializable()]
        public class Step : ResultItem
        {
            public enum StepTypeEnum
            {
                undefined = 0,
                taskInsert = 1,
                docLink = 2,
                seqUpdate = 3,
                global = 4,
                activityInsert = 5,
                dueSet = 6,
                progress = 7,
                activityReopen = 8,
                practiceReopen = 9
            }
            const string DATAKEY_RESULT = "_result_";

            const string ACTIVITY_DESC = "ActivityDesc";
            const string TASK_DESC = "TaskDesc";

            const string DOC_ID = "DocId";
            const string DOC_NAME = "DocName";
            const string LAVORODIRIF = "DocName";
            
            StepTypeEnum _stepType;

            public Step(StepTypeEnum step)
            {
                _stepType = step;
            }

            public StepTypeEnum StepType
            {
                get
                {
                    return _stepType;
                }
            }

            /// <summary>
            /// Errors, warnings and infos all go into one ArrayList under the same data key, in the
            /// order added, so a reader must check each element's type to tell them apart.
            /// </summary>
            public void AddWarning(WarningClass w)
            {
                AddData(Data, DATAKEY_RESULT , w);
            }
            public void AddErrors(ErrorClass e)
            {
                AddData(Data, DATAKEY_RESULT, e);
            }
            public void AddInfo(InfoClass i)
            {
                AddData(Data, DATAKEY_RESULT, i);
            }

            /// <summary>
            /// These static forms add to any Hashtable passed in, using the same key and list
            /// layout as the instance methods.
            /// </summary>
            public static void AddWarning(Hashtable data, WarningClass w)
            {
                AddData(data, DATAKEY_RESULT, w);
            }
            public static void AddErrors(Hashtable data, ErrorClass e)
            {
                AddData(data, DATAKEY_RESULT, e);
            }

            /// <summary>
            /// The list is created on first use and appended to afterwards. If the key already
            /// holds something other than an ArrayList, the cast throws InvalidCastException, and a
            /// null data throws NullReferenceException.
            /// </summary>
            internal static void AddData(Hashtable data, string listkey, object o)
            {
                ArrayList list = null;

                if (data.ContainsKey(listkey))
                {
                    list = (ArrayList)data[listkey];
                }
                else
                {
                    list = new ArrayList();
                    data.Add(listkey, list);
                }

                list.Add(o);
            }

            /// <summary>
            /// A null from IdGet reads as null; a stored value of any type other than int throws
            /// InvalidCastException on the cast.
            /// </summary>
            public int? ActivityId
            {
                get
                {
                    return (int?)IdGet(IDKEY_ATTIVITA);
                }
                set
                {
                    IdSet(IDKEY_ATTIVITA, value);
                }
            }


            public string ActivityDesc
            {
                get
                {
                    return (string)IdGet(ACTIVITY_DESC);
                }
                set
                {
                    IdSet(ACTIVITY_DESC, value);
                }
            }
            public int? TaskId
            {
                get
                {
                    return (int?)IdGet(IDKEY_LAVORO);
                }
                set
                {
                    IdSet(IDKEY_LAVORO, value);
                }
            }
            public string TaskDesc
            {
                get
                {
                    return (string)IdGet(TASK_DESC);
                }
                set
                {
                    IdSet(TASK_DESC, value);
                }
            }

            public int? DocId
            {
                get
                {
                    return (int?)IdGet(DOC_ID);
                }
                set
                {
                    IdSet(DOC_ID, value);
                }
            }
            public string DocName
            {
                get
                {
                    return (string)IdGet(DOC_NAME);
                }
                set
                {
                    IdSet(DOC_NAME, value);
                }
            }
            public bool? LavoroDiRiferimento
            {
                get
                {
                    return (bool?)IdGet(LAVORODIRIF);
                }
                set
                {
                    IdSet(LAVORODIRIF, value);
                }
            }

            /// <summary>
            /// Applies the same filter as StepList.SearchByType, for callers holding the list, and
            /// throws on a null steps.
            /// </summary>
            public static List<Step> SearchByType(StepList steps, Step.StepTypeEnum stepType)
            {
                List<Step> liste = new List<Step>();
                foreach (Step step in steps)
                {
                    if (step.StepType == stepType) liste.Add(step);
                }
                return liste;
            }
        }
        #endregion "Step and Steps"

        #region "Members"
        BaseIdStructure _refItem;       /* the element that is inserted into the tree */
        BaseIdStructure _destItem;      /* the element under which the refItem goes ( is her his parent) */
        /* for high complex compound elements there is a tree of results every element has a parent and a unique key */
        /* if ParentKey is null this is the root result */
        public string ParentKey;
        public string Key;
        
        TemplateReferenceTreeUpdate.EntityTypeEnum _entity;
        StepList _stepList;

        /// <summary>
        /// The field initializer creates this step, so every node has a Global step whichever
        /// constructor ran, unlike the step list.
        /// </summary>
        Step _global=new Step(Step.StepTypeEnum.global);    /* step for the overall operation */
        #endregion "Members"

        #region "Properties"
        public BaseIdStructure RefItem
        {
            get
            {
                return _refItem;
            }
        }
        /// <summary>
        /// Only the destination can be set after construction; RefItem and EntityType are fixed by
        /// the constructor.
        /// </summary>
        public BaseIdStructure DestItem
        {
            get
            {
                return _destItem;
            }
            set
            {
                _destItem = value;
            }
        }
        public TemplateReferenceTreeUpdate.EntityTypeEnum EntityType
        {
            get
            {
                return _entity;
            }
        }

        public Step Global
        {
            get { return _global; }
        }
        
        public StepList Steps
        {
            get
            {
                return _stepList;
            }
        }
        #endregion "Properties"

        #region "Methods"
        /// <summary>
        /// Serializes the whole object graph into memory and reads it back, giving a deep copy that
        /// includes the steps, their data and the referenced items. Any object reached that is not
        /// serializable makes Serialize throw SerializationException. Position is reset to 0 so
        /// that Deserialize reads from the start.
        /// </summary>
        public object Clone()
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binF = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

            //serializzazione
            binF.Serialize(memoryStream, this);
            memoryStream.Flush();
            memoryStream.Position = 0;

            return binF.Deserialize(memoryStream);
        }
        #endregion "Methods"
    }
}
