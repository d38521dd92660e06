/*
 * Describes transfers of movements between practices and the results they produce.
 * TransferMovementListHeader carries the source and destination practice, their Y numbers and
 * invoice issuers, a transfer type and a preview flag, and the result and query lists each carry
 * one. TransferMovementResultList collects one TransferMovementResult per movement, indexed by
 * movement id, alongside open lists of update-time and status results. TransferMovementResult
 * keeps its values in the ResultItem data and id stores under string keys. The query classes name
 * the practice, activity, task or movements to move and their destination.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using VALLAREX.Cosmo.Interop;
using VALLAREX.DataAccess.Interop;

namespace VALLAREX.Cosmo.Interop
{
	#region TransferMovementResultList obj
	[Serializable()]
	public class TransferMovementListHeader
	{
	    /// <summary>
	    /// Records which kind of transfer the header describes; no member shown here acts on it.
	    /// </summary>
	    public enum TypeEnum
        {
            fromPractice,
            singleMovementList
        }
        private TypeEnum _type;
        private int _sourcepracticeId;
        private string _sourcepracticeYNr;
        private int _destpracticeId;
        private string _destpracticeYNr;
        private string _sourceInvoiceIssuer;
        private string _destInvoiceIssuer;
        /// <summary>
        /// A new header is not a preview until Preview is set.
        /// </summary>
        private bool _preview = false;

        public TransferMovementListHeader(TransferMovementListHeader.TypeEnum pType)
        {
            _type = pType;
        }
        public bool Preview
        {
            get { return _preview; }
            set { _preview = value; }
        }
        public TransferMovementListHeader.TypeEnum Type
        {
            get { return _type; }
            set { _type = value; }
        }
		public int SourcePracticeId {
			get { return _sourcepracticeId; }
			set { _sourcepracticeId = value; }
		}
		public string SourcePracticeYNr {
			get { return _sourcepracticeYNr; }
			set { _sourcepracticeYNr = value; }
		}
        public string SourceInvoiceIssuer
        {
            get { return _sourceInvoiceIssuer; }
            set { _sourceInvoiceIssuer = value; }
        }
		public int DestPracticeId {
			get { return _destpracticeId; }
			set { _destpracticeId = value; }
		}
		public string DestPracticeYNr {
			get { return _destpracticeYNr; }
			set { _destpracticeYNr = value; }
		}
        public string DestInvoiceIssuer
        {
            get { return _destInvoiceIssuer; }
            set { _destInvoiceIssuer = value; }
        }
	}

	[Serializable()]
	public class TransferMovementResultList : ResultItemList
	{
		/// <summary>
		/// Null after the parameterless constructor; the other two constructors set it.
		/// </summary>
		public TransferMovementListHeader TransferMovementHeader;

		/// <summary>
		/// Filled only by Add, keyed by each result's Movement.Id, so GetFromMovementId finds a
		/// result without scanning the list.
		/// </summary>
		private Hashtable _movIdXResult = new Hashtable();
		/// <summary>
		/// UpdateTimeList and UpdateStatusList hand out these list instances themselves, so callers
		/// add to them directly.
		/// </summary>
		private ArrayList _updateTimeList = new ArrayList();
		private ArrayList _updateStatusList = new ArrayList();

        [Serializable()]
		public class PracticeUpdate
		{
			public int Id;
			public string YNr;
			public Cosmo.Interop.RIMovimentoStatusUpdateTime UpdateTimeResult;
		}
        [Serializable()]
        public class PracticeStatus
		{
            public int PracticeId;
            public int ActivityId;
            public int TaskId;
			public string YNr;
            public Cosmo.Interop.RIMovimentoStatusStatoLavoro UpdateStatus;
		}


		#region C'tor
		public TransferMovementResultList () : base()
		{
		}
		public TransferMovementResultList (TransferMovementListHeader.TypeEnum pType) : base()
		{
			this.TransferMovementHeader = new TransferMovementListHeader (pType);
		}
		public TransferMovementResultList (TransferMovementListHeader pHeader) : base()
		{
			this.TransferMovementHeader = pHeader;
		}
		#endregion
		#region Add
		/// <summary>
		/// Only TransferMovementResult items are accepted, and anything else throws. The result is
		/// indexed before it enters the list. Hashtable throws on a second result with the same
		/// movement id, so a duplicate leaves both the index and the list unchanged.
		/// </summary>
		public override int Add(object value)
		{
			if(value is TransferMovementResult)
			{
				_movIdXResult.Add (((TransferMovementResult)value).Movement.Id, value);
				return base.Add (value);
			}
			else
				throw new Exception("Add: invalid object type: " + value.GetType().ToString());
		}
		#endregion
		#region Get From
		/// <summary>
		/// Returns null when no result with that movement id was added, because the Hashtable
		/// indexer yields null for a missing key.
		/// </summary>
		public TransferMovementResult GetFromMovementId (int pMovementId)
		{
			return (TransferMovementResult)_movIdXResult[pMovementId];
		}
		#endregion

		#region Update Time & Status Results
		public ArrayList UpdateTimeList
		{
			get {return _updateTimeList;}
		}
		public ArrayList UpdateStatusList
		{
			get {return _updateStatusList;}
		}
		#endregion
	}
	#endregion

	#region TransferMovementResult class
	[Serializable()]
	public class TransferMovementResult : ResultItem
	{
        #region constants
        /// <summary>
        /// Error codes for transfer results; this class only declares them.
        /// </summary>
        public const int ERR_MOVEMENT_INDRAFT_OR_BILLED = -100;
        public const int ERR_CANT_ASSIGN_TO_INVOICEISSUER = -101;
        public const int ERR_SERVICECODE_TYPE_DIFFERENT = -102;
        public const int ERR_REFERENCE_TASK_NOT_FOUND = -8004;
        public const int ERR_REFERENCE_TASK_FOUND_MORE = -8005;
        public const int ERR_MOV_PRACTICEID_DIFFER_SOURCE_PRATICEID = -103;
        public const int ERR_SERVICECODE_NOTFOUND = -104;

        /// <summary>
        /// Keys under which the properties below store their values through DataGet and DataSet.
        /// </summary>
        public const string KEY_DATA_CheckPermission = "CheckPermission";
        public const string KEY_DATA_MOVEMENT = "smov";
        public const string KEY_DATA_ASSIGNOPERTOPRACT = "assingtoprac";
        public const string KEY_DATA_ASSIGNOPERTOII = "assingtoii";
        public const string KEY_DATA_ASSIGNOPERTOIIDATE = "assingtoiidate";
        public const string KEY_DATA_ASSIGNOPERTOIIDONE = "assingtoiidone";
        #endregion

        #region KEY_DATA_ASSIGNOPETOPRACTDONE
        public const string KEY_DATA_ASSIGNOPETOPRACTDONE = "assingtopracdone";
        #endregion

        /// <summary>
        /// Keys for the destination ids, stored through IdGet and IdSet. They use the same strings
        /// as the destination keys in TransferMovementQry.
        /// </summary>
        public const string KEY_D_PRACTICE = "dpra";
        public const string KEY_D_PRACTICEYN = "dpraynr";
        public const string KEY_D_ACTIVITY = "daact";
        public const string KEY_D_TASK = "dtsk";

		#region c'tor
		public TransferMovementResult()
		{
		}

		/// <summary>
		/// Stores the movement under KEY_DATA_MOVEMENT, so the result can go to
		/// TransferMovementResultList.Add, which reads Movement.Id.
		/// </summary>
		public TransferMovementResult(Movimento m)
		{
            Movement = m;
		}
		#endregion

		#region KEY_DATA_CheckPermission
		public CheckPermissionResult CheckPermission
		{
			get {return (CheckPermissionResult)DataGet (KEY_DATA_CheckPermission);}
			set {DataSet (KEY_DATA_CheckPermission, value);}
		}
		#endregion
        #region Movement
        public Movimento Movement
        {
            get { return (Movimento)DataGet(KEY_DATA_MOVEMENT); }
            set { DataSet(KEY_DATA_MOVEMENT, value); }
        }
		#endregion
        #region Assign operator to Practice
        /// <summary>
        /// Reads as false until set, because a missing key gives null.
        /// </summary>
        public bool AssignOperatorToPracticeReq
        {
            get
            {
                object val;
                val = DataGet(KEY_DATA_ASSIGNOPERTOPRACT);
                if(val != null)
                    return (bool)val;
                else
                    return false;
            }
            set { DataSet(KEY_DATA_ASSIGNOPERTOPRACT, value); }
        }
        #endregion
        #region KEY_DATA_ASSIGNOPETOPRACTDONE
        /// <summary>
        /// Outcome of an assignment; the getters below report an unset value as no.
        /// </summary>
        public enum AssignEnum {no, done, alredydone}
        public AssignEnum AssignOperatorToPracticeDone
        {
            get 
            {
                object val;
                val = DataGet(KEY_DATA_ASSIGNOPETOPRACTDONE);
                if (val != null)
                    return (AssignEnum)val;
                else
                    return AssignEnum.no;
            }
            set { DataSet(KEY_DATA_ASSIGNOPETOPRACTDONE, value); }
        }
        #endregion
        #region Assign operator to InvoiceIssuer
        public bool AssignOperatorToInvoiceIssuerReq
		{
			get {
                object val;
                val = DataGet(KEY_DATA_ASSIGNOPERTOII);
                if (val != null)
                    return (bool)val;
                else
                    return false;
            }
            set { DataSet(KEY_DATA_ASSIGNOPERTOII, value); }
		}
        /// <summary>
        /// Null when no date has been stored.
        /// </summary>
        public DateTime? AssignOperatorToInvoiceIssuerDate
        {
            get { return (DateTime?)DataGet(KEY_DATA_ASSIGNOPERTOIIDATE); }
            set { DataSet(KEY_DATA_ASSIGNOPERTOIIDATE, value); }
        }
        public AssignEnum AssignOperatorToInvoiceIssuerDone
        {
            get
            {
                object val;
                val = DataGet(KEY_DATA_ASSIGNOPERTOIIDONE);
                if (val != null)
                    return (AssignEnum)val;
                else
                    return AssignEnum.no;
            }
            set { DataSet(KEY_DATA_ASSIGNOPERTOIIDONE, value); }
        }
		#endregion
        #region Destination
        /// <summary>
        /// Each destination id reads as null when nothing is stored under its key.
        /// </summary>
        public int? DestPracticeId
        {
            get { return (int?)IdGet(KEY_D_PRACTICE); }
            set { IdSet(KEY_D_PRACTICE, value); }
        }
        public string DestPracticeYNr
        {
            get { return (string)IdGet(KEY_D_PRACTICEYN); }
            set { IdSet(KEY_D_PRACTICEYN, value); }
        }
        public int? DestActivityId
        {
            get { return (int?)IdGet(KEY_D_ACTIVITY); }
            set { IdSet(KEY_D_ACTIVITY, value); }
        }
        public int? DestTaskId
        {
            get { return (int?)IdGet(KEY_D_TASK); }
            set { IdSet(KEY_D_TASK, value); }
        }
        #endregion
	}
	#endregion

	#region TransferMovementQry
	/// <summary>
	/// Names the source practice and an optional destination practice.
	/// </summary>
	[Serializable()]
	public class TransferMovementPresentationQry
	{
		private int _practiceIdSource;
		public int PracticeIdSource {
			get { return _practiceIdSource; }
			set { _practiceIdSource = value; }
		}
		/// <summary>
		/// Held in a NullableInt so the destination can stay unset.
		/// </summary>
		private NullableInt _practiceIdDest = new NullableInt();
		public int? PracticeIdDest {
			get { return _practiceIdDest.Get(); }
			set { _practiceIdDest.Set(value); }
		}

        public TransferMovementPresentationQry()
        {
        }
	}

	/// <summary>
	/// Adds the movements to transfer; the list is created with the query, and only its contents
	/// change.
	/// </summary>
	[Serializable()]
	public class TransferMovementPrepareQry : TransferMovementPresentationQry
	{
		private ArrayList _movementList = new ArrayList();
		public ArrayList MovementList {
			get {return _movementList;}
		}
        public TransferMovementPrepareQry()
            : base()
        {
        }
    }

	/// <summary>
	/// Keeps a transfer header next to the inherited list; the parameterless constructor leaves the
	/// header null.
	/// </summary>
	[Serializable()]
	public class TransferMovementQryList : ResultItemList
	{
		public TransferMovementListHeader TransferMovementHeader;
        public TransferMovementQryList()
            : base()
        {
        }
        public TransferMovementQryList(TransferMovementListHeader.TypeEnum pType)
            : base()
        {
            this.TransferMovementHeader = new TransferMovementListHeader(pType);
        }
    }
    #endregion

    #region TransferMovementQry class
    [Serializable()]
	public class TransferMovementQry : ResultItem
	{
        /// <summary>
        /// The integer ids live in the inherited IdList and are read and written through GetIdValue
        /// and SetIdValue. The Y numbers go through IdGet and IdSet.
        /// </summary>
        public const string KEY_S_PRACTICE = "spra";
        public const string KEY_S_PRACTICEYNR = "spraynr";
        public const string KEY_S_ACTIVITY = "sact";
        public const string KEY_S_TASK = "stsk";
        public const string KEY_S_MOVEMENT = "smov";
        public const string KEY_D_PRACTICE = "dpra";
        public const string KEY_D_PRACTICEYNR = "dpraynr";
        public const string KEY_D_ACTIVITY = "daact";
        public const string KEY_D_TASK = "dtsk";

		public int? SourcePracticeId
		{
            get { return GetIdValue(KEY_S_PRACTICE); }
            set { SetIdValue(KEY_S_PRACTICE, value); }
		}
        public int? SourceActivityId
        {
            get { return GetIdValue(KEY_S_ACTIVITY); }
            set { SetIdValue(KEY_S_ACTIVITY, value); }
        }
        public int? SourceTaskId
        {
            get { return GetIdValue(KEY_S_TASK); }
            set { SetIdValue(KEY_S_TASK, value); }
        }
        public int? SMovementId
        {
            get { return GetIdValue(KEY_S_MOVEMENT); }
            set { SetIdValue(KEY_S_MOVEMENT, value); }
        }
        public int? DestPracticeId
        {
            get { return GetIdValue(KEY_D_PRACTICE); }
            set { SetIdValue(KEY_D_PRACTICE, value); }
        }
        public int? DestActivityId
        {
            get { return GetIdValue(KEY_D_ACTIVITY); }
            set { SetIdValue(KEY_D_ACTIVITY, value); }
        }
        public int? DestTaskId
        {
            get { return GetIdValue(KEY_D_TASK); }
            set { SetIdValue(KEY_D_TASK, value); }
        }

        public string SourcePracticeYNr
		{
			get { return (string)IdGet(KEY_S_PRACTICEYNR);}
			set { IdSet(KEY_S_PRACTICEYNR, value); }
		}
        public string DestPracticeYNr
		{
			get { return (string)IdGet(KEY_D_PRACTICEYNR);}
			set { IdSet(KEY_D_PRACTICEYNR, value); }
		}

        /// <summary>
        /// A stored id is unboxed as int, and a missing key reads as null.
        /// </summary>
        private int? GetIdValue(string pKey)
        {
            if (IdList.ContainsKey(pKey))
                return (int)IdList[pKey];
            else
                return null;
        }
        /// <summary>
        /// Removing the key first lets a set replace an existing id. A null value leaves the key
        /// absent, so it reads back as null.
        /// </summary>
        private void SetIdValue(string pKey, int? pValue)
        {
            IdList.Remove(pKey);
            if (pValue.HasValue)
                IdList.Add(pKey, pValue.Value);
        }

        /// <summary>
        /// Joins the Y number and the three source ids and writes nothing for missing parts. Y
        /// number A, practice 5, no activity and task 7 give "Source-&gt; PracticeYNr: A, Id:
        /// 5,,7".
        /// </summary>
        public string GetSourceDesc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Source-> ");
            sb.Append("PracticeYNr: " + AddDescS(this.SourcePracticeYNr));
            sb.Append(", Id: " + AddDescI(this.SourcePracticeId));
            sb.Append("," + AddDescI(this.SourceActivityId));
            sb.Append("," + AddDescI(this.SourceTaskId));
            return sb.ToString();
        }
        /// <summary>
        /// Same layout as GetSourceDesc, built from the destination fields.
        /// </summary>
        public string GetDestDesc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Dest-> ");
            sb.Append("PracticeYNr: " + AddDescS(this.DestPracticeYNr));
            sb.Append(", Id: " + AddDescI(this.DestPracticeId));
            sb.Append("," + AddDescI(this.DestActivityId));
            sb.Append("," + AddDescI(this.DestTaskId));
            return sb.ToString();
        }

        private static string AddDescI(int? i)
        {
            if (i.HasValue)
                return i.ToString();
            else
                return string.Empty;
        }
        private static string AddDescS(string s)
        {
            if (s == null)
                return string.Empty;
            else
                return s;
        }

	}
	#endregion
}
