/*
 * Describes requests to exclude or restore movements, along with a string key, a result item and a
 * movement list that drops duplicates. Constructors are protected, so callers build requests
 * through the static Init methods. Each Init method fixes the action, and the constructor it calls
 * decides which ExcludeFrom origin is recorded. The draft subclass passes id 0 to the base
 * constructor and overwrites the id only when an item id is given; it keeps its own draft row id
 * and origin. GetMovimentiResult indexes added movements by id and records an error instead of
 * storing a second movement with the same id.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	#region MovementExcludeSetClass
	[Serializable]
	// ReSharper disable once InconsistentNaming
	public class MovementExcludeSetClass : IMovementExcludeFieldsRead
	{
		#region public static
		/// <summary>
		/// Goes through the three-argument constructor, so no draft id is set and ExcludeFrom
		/// becomes updateRestore.
		/// </summary>
		public static MovementExcludeSetClass InitRestore(MovementExclude.ItemClassEnum itemclass, int id)
		{

			return new MovementExcludeSetClass(itemclass, id, ActionEnum.restore);
		}

		public static MovementExcludeSetClass InitExcludeMovRate(MovementExclude.ItemClassEnum itemclass, int id)
		{

			return new MovementExcludeSetClass(itemclass, id, ActionEnum.exclude);
		}

		/// <summary>
		/// Goes through the four-argument constructor, so the exclude is recorded as draftExclude
		/// rather than updateExclude, and draftId is stored.
		/// </summary>
		public static MovementExcludeSetClass InitExcludeDraft(MovementExclude.ItemClassEnum itemclass, int id, int draftId)
		{
			return new MovementExcludeSetClass(itemclass, id, ActionEnum.exclude, draftId);
		}
		#endregion

		public enum ActionEnum { undefined = 0, exclude = 1, restore = 2 };

		#region private variable
		private ActionEnum _action;
		private NullableInt _draftid = new NullableInt();
		private NullableDatetime _excludeDate = new NullableDatetime();
		private MovementExcludeFields.ExcludeFromEnum _excludefrom;
		protected int _excludeid;
		protected MovementExclude.ItemClassEnum _itemClass;
		#endregion
		#region constructor
		protected MovementExcludeSetClass(MovementExclude.ItemClassEnum itemclass, int id, ActionEnum action, int draftId)
		{
			CommonInit(itemclass, id, action);
			_draftid.Set(draftId);
			// An undefined action matches neither branch and leaves _excludefrom at the enum's
			// default value.
			if (_action == ActionEnum.exclude)
				_excludefrom = MovementExcludeFields.ExcludeFromEnum.draftExclude;
			else if (_action == ActionEnum.restore)
				_excludefrom = MovementExcludeFields.ExcludeFromEnum.updateRestore;
		}
		protected MovementExcludeSetClass(MovementExclude.ItemClassEnum itemclass, int id, ActionEnum action)
		{
			CommonInit(itemclass, id, action);

			if (_action == ActionEnum.exclude)
				_excludefrom = MovementExcludeFields.ExcludeFromEnum.updateExclude;
			else if (_action == ActionEnum.restore)
				_excludefrom = MovementExcludeFields.ExcludeFromEnum.updateRestore;
		}

		private void CommonInit(MovementExclude.ItemClassEnum itemclass, int id, ActionEnum action)
		{
			_itemClass = itemclass;
			_excludeid = id;
			_action = action;
		}
		#endregion



		#region public method
		public ActionEnum Action
		{
			get { return _action; }
		}
		public bool GetExcludeFlag()
		{
			return _action == ActionEnum.exclude;
		}

		public MovementExcludeFields.ExcludeFromEnum ExcludeFrom
		{
			get { return _excludefrom; }
		}
		public int Id
		{
			get { return _excludeid; }
		}

		public int? ExcludeDraftId
		{
			get { return _draftid.Get(); }
		}

		public MovementExclude.ItemClassEnum ItemClass
		{
			get { return _itemClass; }
		}
		public DateTime? ExcludeDate
		{
			get
			{
				return _excludeDate.Get();
			}
			set
			{
				_excludeDate.Set(value);
			}
		}
		#endregion
	}
	#endregion
	#region MovementExcludeFromDraftSetClass
	[Serializable]
	public class MovementExcludeFromDraftSetClass : MovementExcludeSetClass
	{
		#region public static
		public enum ExcludeFromEnum { undefined = 0, draft = 1, draftpreview = 2, draftNotInDraft = 3 }
		public static MovementExcludeFromDraftSetClass InitExclude(MovementExclude.ItemClassEnum itemClass, int draftRowId)
		{
			return new MovementExcludeFromDraftSetClass(itemClass, ActionEnum.exclude, ExcludeFromEnum.draft, draftRowId, null);
		}
		public static MovementExcludeFromDraftSetClass InitPreviewExclude(MovementExclude.ItemClassEnum itemClass, int itemId)
		{
			return new MovementExcludeFromDraftSetClass(itemClass, ActionEnum.exclude, ExcludeFromEnum.draftpreview, null, itemId);
		}
		public static MovementExcludeFromDraftSetClass InitNotInDraftExclude(MovementExclude.ItemClassEnum itemClass, int itemId)
		{
			return new MovementExcludeFromDraftSetClass(itemClass, ActionEnum.exclude, ExcludeFromEnum.draftNotInDraft, null, itemId);
		}
		public static MovementExcludeFromDraftSetClass InitNotInDraftRestore(MovementExclude.ItemClassEnum itemClass, int itemId)
		{
			return new MovementExcludeFromDraftSetClass(itemClass, ActionEnum.restore, ExcludeFromEnum.undefined, null, itemId);

		}
		#endregion

		#region private variables
		private ExcludeFromEnum _excludeFrom;
		private NullableInt _draftRowId = new NullableInt();
		#endregion
		#region constructor
		/// <summary>
		/// The base constructor receives id 0, so Id is only meaningful when itemId is supplied.
		/// InitExclude passes none, so Id stays 0 and only DraftRowId identifies the row. The base
		/// still sets its own ExcludeFrom to updateExclude or updateRestore; the draft origin is
		/// kept separately in _excludeFrom.
		/// </summary>
		protected MovementExcludeFromDraftSetClass(MovementExclude.ItemClassEnum itemClass, ActionEnum action,
											ExcludeFromEnum excludeFrom, int? draftRowId, int? itemId)
			: base(itemClass, 0, action)
		{
			_draftRowId.Set(draftRowId);
			_excludeFrom = excludeFrom;
			if (itemId.HasValue)
				_excludeid = itemId.Value;
		}
		#endregion
		#region public variables
		public int? DraftRowId
		{
			get { return _draftRowId.Get(); }
		}
		#endregion
		#region public method
		/// <summary>
		/// Because it is private, this only hides the base property inside this class. Any outside
		/// caller that reads ExcludeFrom gets the base value, updateExclude or updateRestore, not
		/// the draft origin.
		/// </summary>
		private ExcludeFromEnum ExcludeFrom
		{
			get { return _excludeFrom; }
		}
		#endregion
	}
	#endregion
	#region MovementExcludeKey
	[Serializable]
	public class MovementExcludeKey
	{
		#region protected variables
		protected MovementExclude.ItemClassEnum _itemClass;
		protected int _id;
		#endregion
		#region constructor
		public MovementExcludeKey()
		{
		}
		public MovementExcludeKey(MovementExclude.ItemClassEnum itemClass, int id)
		{

			_itemClass = itemClass;
			_id = id;

		}
		/// <summary>
		/// For example, "3-42" gives ItemClass 3 and Id 42, the reverse of ToKeyString. A null or
		/// empty key, or one with no '-' after its first character, leaves both values at their
		/// defaults. Any failure while parsing is rethrown as a plain Exception that names the key
		/// and both parts.
		/// </summary>
		public MovementExcludeKey(string key)
		{
			string strItemClass = "";
			string strId = "";

			try
			{
				if (!string.IsNullOrEmpty(key))
				{
					int i = key.IndexOf('-');
					if (i > 0)
					{
						strItemClass = key.Substring(0, i);
						strId = key.Substring(i + 1);
						ItemClass = (MovementExclude.ItemClassEnum)int.Parse(strItemClass);
						Id = int.Parse(strId);
					}
				}
			}
			catch
			{
				throw new Exception("Trying to parse: " + key + "(<" + strItemClass + ">,<" + strId + ">)");
			}
		}
		#endregion
		#region Properties
		public MovementExclude.ItemClassEnum ItemClass
		{
			get { return _itemClass; }
			set { _itemClass = value; }
		}

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
		#endregion
		#region Methods
		public string ToKeyString()
		{
			return ((int)(ItemClass)) + "-" + Id;
		}
		#endregion
	}
	#endregion

	#region MovementExcludeResult
	[Serializable]
	public class MovementExcludeResult : ResultItem
	{
		public const string DATA_KEY_ITEMCLASS = "ItemClass";
		public MovementExclude.ItemClassEnum? ItemClass
		{
			// The setter stores the boxed enum, or null, under DATA_KEY_ITEMCLASS, and the getter
			// casts it back.
			get { return (MovementExclude.ItemClassEnum?)DataGet(DATA_KEY_ITEMCLASS); }
			set { DataSet(DATA_KEY_ITEMCLASS, value); }
		}
	}
	#endregion

	[Serializable]
	public class GetMovimentiResult : ArrayList
	{
		/// <summary>
		/// Filled only by the Add override below, so it mirrors the items added that way, keyed by
		/// Id.
		/// </summary>
		public Hashtable MovementById = new Hashtable();
		private ArrayList _errors = new ArrayList();

		/// <summary>
		/// Only IMovimentoPlaceHolder values are stored; anything else is dropped and -1 is
		/// returned. When an id repeats, the first entry is kept and error -4005 is added to
		/// Errors. If the first entry is a Movimento, the error also goes into its own Errors. In
		/// that case -1 is returned instead of an index.
		/// </summary>
		public override int Add(object value)
		{
			int ret = -1;
			if (value is IMovimentoPlaceHolder)
			{
				var id = ((IMovimentoPlaceHolder)value).Id;
				if (!MovementById.ContainsKey(id))
				{
					MovementById.Add(id, value);
					ret = base.Add(value);
				}
				else
				{
					var previous = (IMovimentoPlaceHolder)MovementById[id];
					var err = new ErrorClass(-4005, "Movement included into more than one draft");
					err.ExtendedProperties.Add("id", previous.Id);
					if (previous is Movimento)
						((Movimento)previous).Errors.Add(err);
					_errors.Add(err);
				}
				return ret;
			}
			return ret;

		}

		public ArrayList Errors
		{
			get
			{
				return _errors;
			}
		}
	}
	public class MovementDefinitions
	{
		public enum InitializeStructForNewEnum { none, templatepractice, activity, task };
	}
}
