/*
 * Collects the outcome of one document action in the dictionaries and list inherited from
 * ResultItem. Identity values (id, name, new name, language, selected flag and action) are seeded
 * into IdList and read and written through base.Id under string keys. The matching documents, a
 * lock and a detail table live in Data. List holds four fixed slots (core, file, link and elab
 * operation), each read or replaced as a DocumentSingleActionResult by its property. SetResult
 * merges filled slots from another result, and LockCheck picks the lock among the matching
 * documents that compares highest against a caller's lock.
 */
using System;
using System.Collections;
using System.Text;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class DocumentActionResult : ResultItem
    {
		// result
		public const int ERR_DOCUMENT_NAME_EXISTS = -41000;
		public const int OPERATION_CANCELLED = -40099;
		public const int ERR_IDSTUDIO_MISSING = -41001;
		public const int ERR_INVALID_CONTAINER = -41002;
		public const int ERR_INVALID_DOCUMENTTYPE = -41003;
		public const int ERR_DOCUMENT_EXISTS_IN_CONTAINER = -41004;
		public const int ERR_DOCUMENT_NOTFOUND = -41005;
		public const int ERR_NOT_VALLAREX_TEMPLATE = -41006;
		public const int ERR_TOO_MANY_DOCUMENTS = -41007;
		public const int ERR_FILE_CONTENT_VOID_OR_NULL = -41008;
		public const int ERR_FILE_CANCELLED_BY_USER = -41009;
        public const int ERR_DOCUMENTLOCKED = -41010;
        public const int ERR_DOCUMENTWRITEERRORBYLOCK = -41011;
        public const int ERR_DOCUMENTLOCK_DETAIL_USERNAME = -1;
        public const int ERR_DOCUMENTLOCK_DETAIL_MACHINE = -2;
        public const int ERR_DOCUMENTLOCK_DETAIL_DATE = -3;
        public const int ERR_DOCUMENTLOCK_NOTAVAILABLE = -41012;
        
        public const int WRN_CUSTOM_PROPERTIES_NOT_SUPPLIED = 41000;
        public const int WRN_OPERATIONS_NOT_SUPPLIED = 41001;

        public const int RESULT_ACTION_LINKED = 42000;
        public const int RESULT_ACTION_INSERT = 42001;
        public const int RESULT_ACTION_ALREADYPRESENT = 42002;

        private const string KEY_RESULTDETAIL1 = "resultDetail";
        private const string KEY_RESULTLOCK = "resultLock";

        private const string KEY_LOCK = "Lock";
        private const string KEY_SELECTED = "selected";
        private const string KEY_ID = "id";
        private const string KEY_NAME = "name";
        private const string KEY_NEWNAME = "newname";
        private const string KEY_LANGUAGEID = "languageId";
        private const string KEY_DOCUMENTLIST = "documentlist";
        private const string KEY_ACTION = "action";

        private string XML_KEY = "DocumentActionResult";

        /// <summary>
        /// These are fixed indexes into List. The constructor appends four nulls so that each index
        /// exists before the Result* properties read or write it.
        /// </summary>
        private const int RESULT_CORE = 0;
        private const int RESULT_FILE = 1;
        private const int RESULT_LINK = 2;
        private const int RESULT_OPERATION = 3;

        /// <summary>
        /// Seeds the identity and data keys with defaults: id as an empty NullableInt, selected as
        /// false, language, name and new name as null, an empty document list, a fresh lock and an
        /// empty detail table. The action key is not seeded here.
        /// </summary>
        public DocumentActionResult() : base()
        {
            this.IdList.Add(KEY_ID, new NullableInt());
            this.IdList.Add(KEY_LANGUAGEID, null);
            this.IdList.Add(KEY_NAME, null);
            this.IdList.Add(KEY_NEWNAME, null);
            this.IdList.Add(KEY_SELECTED, false);
            this.Data.Add(KEY_DOCUMENTLIST, new ArrayList());
            this.Data.Add(KEY_LOCK, new DocumentPropertyLock());
            this.Data.Add(KEY_RESULTDETAIL1, new Hashtable());

            this.List.Add(null); // core
            this.List.Add(null); // file
            this.List.Add(null); // link
            this.List.Add(null);  // operation
        }
        /// <summary>
        /// Chains to the parameterless constructor first so every key exists, then replaces the id
        /// entry.
        /// </summary>
        public DocumentActionResult(int pIdDocumento) : this()
        {
            this.Id = pIdDocumento;
        }
        /// <summary>
        /// Same chaining as above. This is the only constructor that writes the action entry.
        /// </summary>
        public DocumentActionResult(DocumentActionOption.ActionEnum pAction) : this()
        {
            this.Action = pAction;
        }

        /// <summary>
        /// Describes one matching document: its id (-1 until set), its name and its own
        /// DocumentPropertyLock, filled by Init from the supplied lock fields. ToString prints only
        /// the lock.
        /// </summary>
        [Serializable()]
        public class DocumentData : IDocumentPropertyLock
        {
            private int _id = -1;
            private string _name = null;
            private DocumentPropertyLock _lock = new DocumentPropertyLock();

            public DocumentData()
            {
            }
            public DocumentData(
                            int pId
                            , string pName
                            , IDocumentPropertyLockFields docLock)
            {
                this._id = pId;
                this._name = pName;
                this._lock.Init(docLock);
            }
            public int Id
            {
                get { return _id; }
                set { _id = value; }
            }
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }


            public IDocumentPropertyLockFields Lock
            {
                get { return this._lock; }
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(_lock.ToString());

                return sb.ToString();
            }
        }

        #region property
        /// <summary>
        /// Casts the Data entry to ArrayList. LockCheck iterates it as DocumentData, so an element
        /// of any other type makes that foreach throw an InvalidCastException.
        /// </summary>
        public ArrayList DocumentList
        {
            get
            {
                return (ArrayList)this.Data[KEY_DOCUMENTLIST];
            }
        }

        /// <summary>
        /// The getter returns null when the key is absent. The setter removes the entry and then
        /// adds it again, so it replaces any existing lock.
        /// </summary>
        public IDocumentPropertyLockFields Lock
        {
            get
            {
                IDocumentPropertyLockFields result = null;
                if (this.Data.ContainsKey(KEY_LOCK))
                {
                    result = (IDocumentPropertyLockFields)this.Data[KEY_LOCK];
                }
                return result;
            }
            set
            {
                this.Data.Remove(KEY_LOCK);
                this.Data.Add(KEY_LOCK, value);
            }
        }
        /// <summary>
        /// Starts at the equal level with an empty lock. For each document, it compares the
        /// caller's lock with the document's lock and keeps the document whose result orders
        /// strictly above the current best. The scan stops as soon as the kept level is username,
        /// so later documents are not compared. If no document rises above equal, the fresh empty
        /// lock is returned.
        /// </summary>
        public IDocumentPropertyLockFields LockCheck(IDocumentPropertyLockFields docLock)
        {
            DocumentPropertyLock.LockCompareEnum result = DocumentPropertyLock.LockCompareEnum.equal;
            IDocumentPropertyLockFields docLockResult = new DocumentPropertyLock();
            foreach (DocumentData d in this.DocumentList)
            {
                DocumentPropertyLock.LockCompareEnum r = DocumentPropertyLock.LockCompare(
                                                                docLock
                                                                , d.Lock
                                                                , true
                                                                );

                if (IsLockLevelToReplace(result, r))
                {
                    result = r;
                    docLockResult = d.Lock;
                }

                if (result == DocumentPropertyLock.LockCompareEnum.username)
                {
                    break;
                }

            }
            return docLockResult;
        }
        /// <summary>
        /// Compares the underlying enum values, so the declaration order of LockCompareEnum decides
        /// which lock wins. On ties the earlier document is kept.
        /// </summary>
        private bool IsLockLevelToReplace(DocumentPropertyLock.LockCompareEnum current, DocumentPropertyLock.LockCompareEnum toAssign)
        {
            bool r;
            r = (current < toAssign);
            return r;
        }

        /// <summary>
        /// Unboxes the stored value. The constructor seeds false, so a read before any set returns
        /// false.
        /// </summary>
        public bool Selected
        {
            get { return (bool)base.Id[KEY_SELECTED]; }
            set
            {
                base.Id.Remove(KEY_SELECTED);
                base.Id.Add(KEY_SELECTED, value);
            }
        }

        /// <summary>
        /// True when at least one document has been added to DocumentList.
        /// </summary>
        public bool Exists
        {
            get { return (this.DocumentList.Count > 0); }
        }

        #region IDocumentIdentification Members

        /// <summary>
        /// Each set replaces the entry with a new NullableInt wrapper. The getter unwraps it to
        /// int?.
        /// </summary>
        public int? Id
        {
            get { return ((NullableInt)(base.Id[KEY_ID])).Get(); }
            set
            {
                base.Id.Remove(KEY_ID);
                base.Id.Add(KEY_ID, new NullableInt(value));
            }
        }

        public string Name
        {
            get { return ((string)(base.Id[KEY_NAME])); }
            set
            {
                base.Id.Remove(KEY_NAME);
                base.Id.Add(KEY_NAME, value);
            }
        }

        public string LanguageId
        {
            get { return ((string)(base.Id[KEY_LANGUAGEID])); }
            set
            {
                base.Id.Remove(KEY_LANGUAGEID);
                base.Id.Add(KEY_LANGUAGEID, value);
            }
        }

        public string NewName
        {
            get { return ((string)(base.Id[KEY_NEWNAME])); }
            set
            {
                base.Id.Remove(KEY_NEWNAME);
                base.Id.Add(KEY_NEWNAME, value);
            }
        }
        /// <summary>
        /// The constructor does not seed this key, so the getter depends on Action having been set
        /// first, either by this setter or by the action constructor.
        /// </summary>
        public DocumentActionOption.ActionEnum Action
        {
            get { return (DocumentActionOption.ActionEnum)(base.Id[KEY_ACTION]); }
            set
            {
                base.Id.Remove(KEY_ACTION);
                base.Id.Add(KEY_ACTION, value);
            }
        }

        #endregion
        /// <summary>
        /// Each Result* property casts its fixed slot, so a slot never assigned reads as null.
        /// Assigning replaces the slot in place and leaves List's length unchanged.
        /// </summary>
        public DocumentSingleActionResult ResultCore
        {
            get
            {
                return (DocumentSingleActionResult)this.List[RESULT_CORE];
            }
            set
            {
                this.List[RESULT_CORE] = value;
            }
        }
        public DocumentSingleActionResult ResultFile
        {
            get
            {
                return (DocumentSingleActionResult)this.List[RESULT_FILE];
            }
            set
            {
                this.List[RESULT_FILE] = value;
            }
        }
        public DocumentSingleActionResult ResultLink
        {
            get
            {
                return (DocumentSingleActionResult)this.List[RESULT_LINK];
            }
            set
            {
                this.List[RESULT_LINK] = value;
            }
        }
        public DocumentSingleActionResult ResultElabOperation
        {
            get
            {
                return (DocumentSingleActionResult)this.List[RESULT_OPERATION];
            }
            set
            {
                this.List[RESULT_OPERATION] = value;
            }
        }


        /// <summary>
        /// A null Id prints as "id: ". Example: Id 5 and name a.doc give "id: 5, name: a.doc,
        /// languageId = ..., result: ..., resultCode: ...".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (this.Id != null)
            {
                sb.Append("id: " + this.Id);
            }
            else
            {
                sb.Append("id: " + "");
            }
            sb.Append(", name: " + this.Name +
                        ", languageId = " + this.LanguageId +
                        ", result: " + this.Result +
                        ", resultCode: " + this.ResultCode
            );

            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// Copies each non-null ResultItem from pResult's List into the same index here. Null or
        /// non-ResultItem slots leave this result's slot unchanged. Example: source slots [null, f,
        /// null, e] overwrite only indexes 1 and 3.
        /// </summary>
        public void SetResult(DocumentActionResult pResult)
        {
            int i = 0;
            foreach(object o in pResult.List)
            {
                if(!(o == null) && o is ResultItem)
                {
                    // Pads with nulls only when pResult has more slots than this list. A newly
                    // constructed result already has four.
                    while(this.List.Count <= i)
                    {
                        this.List.Add(null);
                    }
                    this.List[i] = o;
                }
                i++;
            }
        }
    }
}
