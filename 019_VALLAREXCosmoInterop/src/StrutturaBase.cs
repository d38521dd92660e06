/*
 * Holds a three-level tree with practice models at the root (ModelliPratiche), activities
 * (Attivita) under each model, and works (Lavori) under each activity. Each level is an ObjList
 * that stores either the full object or an ObjPlaceHolder carrying only its Id and a back-link to
 * the list. Lookups go down by Id: ModelloPraticaGet feeds AttivitaGet, AttivitaGet feeds
 * LavoroGet, and NodeGet walks the same path to fill a node that the subclass creates through
 * CreateNode. Filter marks a tree level by which of its nullable ids are set. The placeholder mode
 * is fixed when the structure is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public abstract class StrutturaBase
    {
        /// <summary>
        /// Stands in for a tree item by Id alone. GetParent climbs through the owning ObjList to
        /// that list's Parent and returns null when no list has been set.
        /// </summary>
        [Serializable]
        public class ObjPlaceHolder : IPlaceHolder, IIdentification
        {
            private int _id;
            private bool _placeHolder;
            private IParentList _parentList;

            public ObjPlaceHolder(bool pPlaceHolder)
            {
                _placeHolder = pPlaceHolder;
            }

            #region IPlaceHolder Members

            public int Id
            {
                set { _id = value; }
                get { return _id; }
            }

            public bool PlaceHolder
            {
                get { return _placeHolder; }
            }

            public IParentList ParentList
            {
                set { _parentList = value; }
                get { return _parentList; }
            }

            public IPlaceHolder GetParent()
            {
                if (_parentList != null)
                {
                    return _parentList.Parent;
                }
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Addresses one level of the tree. Template is always present, Activity is optional, and
        /// Task only counts when Activity is set. MemberwiseClone gives an independent copy because
        /// every field is a value or nullable value type.
        /// </summary>
        [Serializable]
        public class Filter : ICloneable
        {
            public int Template;
            public int? Activity;
            public int? Task;

            public enum IndexLevelEnum
            {
                template,
                activity,
                task
            }

            #region Constructors
            public Filter() 
            { }

            public Filter(int template)
            {
                Template = template;
            }

            public Filter(int template, int activity)
            {
                Template = template;
                Activity = activity;
            }

            public Filter(int template, int activity, int task)
            {
                Template = template;
                Activity = activity;
                Task = task;
            }
            #endregion

            /// <summary>
            /// The level comes from which ids are set. Filter(1,5,9) gives task, Filter(1,5) gives
            /// activity, and a Task set without an Activity still gives template.
            /// </summary>
            public IndexLevelEnum IndexLevel
            {
                get
                {
                    return Activity.HasValue
                        ? Task.HasValue
                            ? IndexLevelEnum.task
                            : IndexLevelEnum.activity
                        : IndexLevelEnum.template;
                }
            }

            /// <summary>
            /// Compares only Activity and Task; Template is not read. Filter(1,5) against
            /// Filter(2,5) gives true. Two filters with no Activity match only when neither has a
            /// Task. With an Activity, the Activity values must match and both Tasks must be unset
            /// or equal.
            /// </summary>
            public bool IsEqual(Filter f)
            {
                bool result = false;
                if (!Activity.HasValue && !f.Activity.HasValue)
                {
                    result = (!Task.HasValue) && 
                             (!f.Task.HasValue);
                }
                else
                {
                    if (Activity.HasValue && f.Activity.HasValue && Activity.Value == f.Activity.Value)
                    {
                        result = (!Task.HasValue && !f.Task.HasValue) ||
                            (Task.HasValue && f.Task.HasValue && Task.Value == f.Task.Value);
                    }
                }
                return result;
            }

            #region ICloneable Members

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion
        }

        #region Interfaces
        public interface IObj : IPlaceHolder, IIdentification, ICloneable
        {
            string Description { get; set; }
            ArrayList ExtendedBranch { get; set; }
        }

        /// <summary>
        /// Both ObjPlaceHolder and full objects implement this, so list code can read Id and the
        /// parent link without knowing which kind a slot holds.
        /// </summary>
        public interface IPlaceHolder : IIdentification
        {
            bool PlaceHolder { get; }
            IParentList ParentList { get; set; }
            IPlaceHolder GetParent();
        }

        public interface IIdentification
        {
            int Id { get; set; }
        }

        public interface IModelloPratica : IObj
        {
            string IdStudio { get; set; }
            ObjList Attivita { get; }
            ArrayList TaskGetAsList();
            ILavoro GetTemplateReferenceFromTask(int pActivityId, int pTaskId);
            ArrayList GetTaskFromTemplateReference(int pTemplateId, int pTemplateActivityId, int pTemplateTaskId);
            ArrayList GetActivityFromTemplateReference(int pTemplateId, int pTemplateActivityId);
            int? ModelloRifId { get; }
            DocumentReferenceList DocumentTemplates { get; }
        }

        public interface IAttivita : IObj, ICloneable
        {
            int ModelloPraticaId { get; set; }
            int? ModelloRifId { get; set; }
            int? AttivitaModelloRifId { get; set; }
            ObjList Lavori { get; }
        }

        public interface ILavoro : IObj, ICloneable
        {
            int ModelloPraticaId { get; set; }
            int AttivitaId { get; set; }
            int? ModelloRifId { get; set; }
            int? AttivitaModelloRifId { get; set; }
            int? LavoroModelloRifId { get; set; }
        }

        /// <summary>
        /// One path through the tree, from a model down to an optional activity and work, together
        /// with the level that path reaches.
        /// </summary>
        public interface INode
        {
            IModelloPratica ModelloPratica { get; set; }
            IAttivita Attivita { get; set; }
            ILavoro Lavoro { get; set; }
            PianificazioneQry.LivelloEnum Level { get; set; }
        }

        /// <summary>
        /// Lets an item reach the node that owns its list; ObjList implements it with the Parent
        /// given at construction.
        /// </summary>
        public interface IParentList
        {
            IPlaceHolder Parent { get; }
        }


        /// <summary>
        /// The typed indexer casts each element to DocumentReference, so anything else added
        /// through the base ArrayList methods makes that cast throw.
        /// </summary>
        [Serializable]
        public class DocumentReferenceList : ArrayList
        {
            public DocumentReference this[int index]
            {
                get { return (DocumentReference)base[index]; }
                set { base[index] = value; }
            }

            /// <summary>
            /// Linear scan that returns the index of the first reference with the given
            /// IdDocumento, or -1. The break leaves i unincremented, so the returned index is the
            /// matching slot.
            /// </summary>
            public int FindPosition(int pIdDocumento)
            {
                bool found = false;
                int i = 0;
                for (i = 0; (i < base.Count) && !found; i++)
                {
                    if ((this[i].Identification.IdDocumento == pIdDocumento))
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }

            /// <summary>
            /// Keeps list order and duplicates; an empty list gives an empty result.
            /// </summary>
            public List<int> IdListGet()
            {
                List<int> result = new List<int>();
                foreach (DocumentReference docRef in this)
                {
                    result.Add(docRef.Identification.IdDocumento);
                }
                return result;
            }

            /// <summary>
            /// Builds a new list of the references whose IdDocumento appears in idList, in this
            /// list's order rather than idList's. Each element costs a linear Contains over idList.
            /// </summary>
            public DocumentReferenceList Filter(List<int> idList)
            {
                DocumentReferenceList result = new DocumentReferenceList();
                foreach (DocumentReference docRef in this)
                {
                    if (idList.Contains(docRef.Identification.IdDocumento))
                    {
                        result.Add(docRef);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// A list for one tree level. _parent is the node that owns it, and _placeholder decides
        /// whether Add(IObj) stores the object itself or an ObjPlaceHolder for it.
        /// </summary>
        [Serializable]
        public class ObjList : ArrayList, IParentList
        {
            private bool _placeholder;
            private IPlaceHolder _parent;

            #region Constructors

            public ObjList()
            { }

            public ObjList(IPlaceHolder pParent, bool pPlaceholder)
            {
                _parent = pParent;
                _placeholder = pPlaceholder;
            }
            #endregion

            public IPlaceHolder Parent
            {
                get { return _parent; }
            }

            /// <summary>
            /// In placeholder mode, only the Id is kept, wrapped in a new ObjPlaceHolder linked
            /// back to this list so its GetParent resolves. Otherwise the object itself is stored.
            /// The return value is the index of the new slot.
            /// </summary>
            public int Add(IObj value, bool pPlaceholder)
            {
                if (pPlaceholder)
                {
                    ObjPlaceHolder o = new ObjPlaceHolder(pPlaceholder);
                    o.Id = value.Id;
                    o.ParentList = this;
                    return base.Add(o);
                }
                else
                {
                    return base.Add(value);
                }
            }

            public int Add(IObj value)
            {
                return Add(value, _placeholder);
            }

            public IPlaceHolder FindObj(int pId)
            {
                int i = FindObjPos(pId);
                if (i >= 0)
                {
                    return GetElementAt(i);
                }
                return null;
            }

            /// <summary>
            /// Casts every element to IPlaceHolder and returns the first slot whose Id matches, or
            /// -1. The list may hold any mix of placeholders and full objects.
            /// </summary>
            public int FindObjPos(int pId)
            {
                bool found = false;
                int i = 0;
                for (i = 0; i < base.Count && (!found); i++)
                {
                    if (((IPlaceHolder)base[i]).Id == pId)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }

            /// <summary>
            /// Overwrites the first slot with that Id, so a placeholder can be swapped for the full
            /// object. Returns false and changes nothing when the Id is absent.
            /// </summary>
            public bool Replace(int pId, IObj pNewItem)
            {
                int i = FindObjPos(pId);
                if (i >= 0)
                {
                    base[i] = pNewItem;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Moves the ids named in pList to the front, in pList order, by swapping. Ids not
            /// found are skipped. Elements not named end up after them, but swaps can change their
            /// relative order. For ids [A,B,C] and pList [C,A], C swaps with slot 0 to give
            /// [C,B,A], then A swaps into slot 1 to give [C,A,B]. A repeated id is found again at
            /// its new front slot and swapped back out. A null pList leaves the list unchanged.
            /// </summary>
            public void SortByList(ArrayList pList)
            {
                if (pList != null)
                {
                    int pos = 0;
                    int currentPos = 0;
                    foreach (int id in pList)
                    {
                        pos = this.FindObjPos(id);

                        if (pos >= 0)
                        {
                            if (pos != currentPos)
                            {
                                object o = this[currentPos];
                                this[currentPos] = this[pos];
                                this[pos] = o;
                            }
                            currentPos++;
                        }
                    }
                }
            }

            /// <summary>
            /// Gives null for any index outside 0..Count-1 instead of throwing.
            /// </summary>
            public IPlaceHolder GetElementAt(int pIndex)
            {
                IPlaceHolder result = null;
                if (pIndex >= 0 && this.Count > pIndex)
                {
                    result = (IPlaceHolder)this[pIndex];
                }
                return result;
            }

            /// <summary>
            /// Placing the items of list in the same order as listed in idList
            /// </summary>
            public static void SortByIdList(ArrayList list, List<int> idList)
            {
                int insertPos = 0;
                for (int posId = 0; posId < idList.Count; posId++)
                {
                    insertPos = SortByIdListStep(insertPos, posId, list, idList);
                }
            }

            /// <summary>
            /// Searches only from insertPos onward, so items already placed are never moved again.
            /// On a match further along, the item is saved, the block [insertPos, searchPos) is
            /// shifted one slot right over the match's slot, and the item goes into insertPos. For
            /// ids [A,B,C,D] and idList [C,A], the first step gives [C,A,B,D] and the second finds
            /// A already at slot 1. Unplaced items keep their relative order. An id with no match
            /// leaves insertPos unchanged.
            /// </summary>
            private static int SortByIdListStep(int insertPos, int posId, ArrayList list, List<int> idList)
            {
                for (int searchPos = insertPos; searchPos < list.Count; searchPos++)
                {
                    if (((IIdentification)list[searchPos]).Id == idList[posId])
                    {
                        if (searchPos != insertPos)
                        {
                            IIdentification i = (IIdentification)list[searchPos];
                            list.SetRange(insertPos + 1, list.GetRange(insertPos, (searchPos-insertPos)));
                            list[insertPos] = i;
                        }
                        insertPos++;
                        break;
                    }
                }
                return insertPos;
            }
        }

        [Serializable]
        public class DocumentReference
        {
            /// <summary>
            /// The four parts are created with each reference, so these getters never return null
            /// and callers change the parts in place.
            /// </summary>
            private DocumentPathProperty _path = new DocumentPathProperty();
            public DocumentPathProperty Path
            {
                get { return this._path; }
            }

            private DocumentOperationProperty _operations = new DocumentOperationProperty();
            public DocumentOperationProperty Operations
            {
                get { return this._operations; }
            }

            private DocumentIdentificationProperty _identification = new DocumentIdentificationProperty();
            public DocumentIdentificationProperty Identification
            {
                get { return this._identification; }
            }

            private DocumentPropertyCustom _custom = new DocumentPropertyCustom();
            public DocumentPropertyCustom Custom
            {
                get { return this._custom; }
            }

            #region ICloneable Members

            /// <summary>
            /// Deep copy made by serializing this object to memory and reading it back. It needs
            /// every object reachable from this reference to be serializable; otherwise Serialize
            /// throws. Position is reset to 0 so Deserialize reads from the start.
            /// </summary>
            public object Clone()
            {
                DocumentReference dr = new DocumentReference();
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                MemoryStream memoryStream = new MemoryStream();
                binaryFormatter.Serialize(memoryStream, this);
                memoryStream.Flush();
                memoryStream.Position = 0;
                dr = (DocumentReference)binaryFormatter.Deserialize(memoryStream);
                return dr;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Root level of the tree. The parameterless constructor leaves it null, so it must be
        /// assigned before any lookup or add.
        /// </summary>
        public ObjList ModelliPratiche;
        protected PianificazioneQry.LivelloEnum _level;
        protected bool _placeHolder;

        #region Constructors
        public StrutturaBase()
        { }

        /// <summary>
        /// The root list gets no parent, and the placeholder flag becomes its default mode for Add.
        /// </summary>
        public StrutturaBase(bool pPlaceHolder)
        {
            _placeHolder = pPlaceHolder;
            ModelliPratiche = new ObjList(null, _placeHolder);
        }

        public StrutturaBase(bool pPlaceHolder, PianificazioneQry.LivelloEnum pLevel)
            : this(pPlaceHolder)
        {
            _level = pLevel;
        }
        #endregion

        public PianificazioneQry.LivelloEnum Level
        {
            get { return this._level; }
            set { this._level = value; }
        }

        /// <summary>
        /// Adds the activity through the model's Attivita list, so that list's own placeholder mode
        /// applies. Returns the model's position in ModelliPratiche, or -1 with nothing added when
        /// the model is absent.
        /// </summary>
        public int AttivitaAdd(int pIdRoot, IAttivita pAttivita)
        {
            int result = ModelliPratiche.FindObjPos(pIdRoot);
            if (result >= 0)
            {
                IModelloPratica modello = (IModelloPratica)ModelliPratiche[result];
                modello.Attivita.Add(pAttivita);
            }
            return result;
        }

        /// <summary>
        /// Returns the position of pIdModello in ModelliPratiche, or -1 when it is absent.
        /// </summary>
        public int LavoroAdd(int pIdPratica, int pIdModello, ILavoro pLavoro)
        {
            int result = -1;
            result = ModelliPratiche.FindObjPos(pIdModello);
            if (result >= 0)
            {
                IModelloPratica modello = (IModelloPratica)ModelliPratiche[result];
                modello.Attivita.FindObjPos(pLavoro.Id);
            }
            return result;
        }

        /// <summary>
        /// A missing model gives 0 rather than an error.
        /// </summary>
        public int AttivitaListCount(int pIdModelloPratica)
        {
            ArrayList l = AttivitaListGet(pIdModelloPratica);
            if (l != null)
            {
                return l.Count;
            }
            return 0;
        }

        public ArrayList AttivitaListGet(int pIdModelloPratica)
        {
            IModelloPratica modello = ModelloPraticaGet(pIdModelloPratica);
            if (modello != null)
            {
                return modello.Attivita;
            }
            return null;
        }

        /// <summary>
        /// The returns inside the using block still dispose the trace context. The second trace
        /// message is written only when the model is not found.
        /// </summary>
        public IModelloPratica ModelloPraticaGet(int pIdModelloPratica)
        {
            using (TraceContext c = new TraceContext())
            {
                c.TraceMessage("pIdModelloPratica=" + pIdModelloPratica);
                int position = ModelliPratiche.FindObjPos(pIdModelloPratica);
                if (position >= 0)
                {
                    return (IModelloPratica)ModelliPratiche[position];
                }
                c.TraceMessage("retur null");
            }
            return null;
        }

        /// <summary>
        /// Null when either the model or the activity under it is missing.
        /// </summary>
        public IAttivita AttivitaGet(int pIdPratica, int pIdAttivita)
        {
            IModelloPratica modello = ModelloPraticaGet(pIdPratica);
            if (modello != null)
            {
                int position = modello.Attivita.FindObjPos(pIdAttivita);
                if (position >= 0)
                {
                    return (IAttivita)modello.Attivita[position];
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Builds on AttivitaGet, so a missing model, activity or work all give null.
        /// </summary>
        public ILavoro LavoroGet(int pIdPratica, int pIdAttivita, int pIdLavoro)
        {
            IAttivita attivita = AttivitaGet(pIdPratica, pIdAttivita);
            if (attivita != null)
            {
                int position = attivita.Lavori.FindObjPos(pIdLavoro);
                if (position >= 0)
                {
                    return (ILavoro)attivita.Lavori[position];
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Picks the activities by which ids are given. With both ids it takes that one activity;
        /// with only a practice id it takes all of that model's activities; with no practice id it
        /// takes every activity of every model. An activity id without a practice id is therefore
        /// ignored. The result flattens the Lavori of the chosen activities, in order, and is empty
        /// rather than null when nothing matches.
        /// </summary>
        public ArrayList TaskGetAsList(int? pPraticeId, int? pActivityId)
        {
            ArrayList l = new ArrayList();
            List<IAttivita> la = new List<IAttivita>();
            if (pPraticeId.HasValue && pActivityId.HasValue)
            {
                IAttivita attivita = AttivitaGet(pPraticeId.Value, pActivityId.Value);
                if (attivita != null)
                {
                    la.Add(attivita);
                }
            }
            else
            {
                if (pPraticeId.HasValue)
                {
                    IModelloPratica o = ModelloPraticaGet(pPraticeId.Value);
                    if (o != null)
                    {
                        foreach (IAttivita a in o.Attivita)
                        {
                            la.Add(a);
                        }
                    }
                }
                else
                {
                    foreach (IModelloPratica o in ModelliPratiche)
                    {
                        foreach (IAttivita a in o.Attivita)
                        {
                            la.Add(a);
                        }
                    }
                }
            }
            foreach (IAttivita a in la)
            {
                l.AddRange(a.Lavori);
            }
            return l;
        }

        /// <summary>
        /// TaskGetAsList never returns null, so an unknown practice or activity yields 0 through
        /// the empty list.
        /// </summary>
        public int LavoriListCount(int pIdPratica, int pIdAttivita)
        {
            ArrayList l = TaskGetAsList(pIdPratica, pIdAttivita);
            if (l != null)
            {
                return l.Count;
            }
            return 0;
        }

        /// <summary>
        /// Returns null when the model, the activity or the work is missing. At template level only
        /// ModelloPratica and Level are filled. The attivita and lavoro levels need pIdAttivita,
        /// and lavoro also needs pIdLavoro; reading .Value on a missing id throws
        /// InvalidOperationException.
        /// </summary>
        protected StrutturaBase.INode NodeGet(PianificazioneQry.LivelloEnum pLevel, int pIdPratica, int? pIdAttivita, int? pIdLavoro)
        {
            INode node = null;
            IModelloPratica modello = ModelloPraticaGet(pIdPratica);
            if (modello != null)
            {
                // The concrete node type comes from the subclass, and one node is created for each
                // successful model lookup.
                node = CreateNode();
                node.ModelloPratica = modello;
                node.Level = pLevel;

                // se livello > 1 cerco attività
                if (pLevel == PianificazioneQry.LivelloEnum.attivita || pLevel == PianificazioneQry.LivelloEnum.lavoro)
                {
                    int position = node.ModelloPratica.Attivita.FindObjPos(pIdAttivita.Value);
                    if (position >= 0)
                    {
                        node.Attivita = (IAttivita)modello.Attivita[position];
                        // se livello = 2 cerco lavoro
                        if (pLevel == PianificazioneQry.LivelloEnum.lavoro)
                        {
                            position = node.Attivita.Lavori.FindObjPos(pIdLavoro.Value);
                            if (position >= 0)
                            {
                                node.Lavoro = (ILavoro)node.Attivita.Lavori[position];
                            }
                            else
                            {
                                node = null;
                            }
                        }
                    }
                    else
                    {
                        node = null;
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Supplies the INode implementation that NodeGet fills; it must return a new, non-null
        /// node.
        /// </summary>
        protected abstract INode CreateNode();
    }
}
