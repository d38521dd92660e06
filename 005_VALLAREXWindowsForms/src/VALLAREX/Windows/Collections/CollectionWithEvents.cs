using System;
using System.Collections;

namespace VALLAREX.Windows.Collections
{
	/// <summary>Called when the whole collection is emptied.</summary>
	public delegate void CollectionClear();
	/// <summary>Called when one item is inserted or removed, with its position and value.</summary>
	public delegate void CollectionChange(int pIndex, object pValue);

	/// <summary>
	/// Base of the typed collections of the bars: the list of CollectionBase that tells its owner
	/// before and after every clear, insert and remove.
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
		public event CollectionClear Clearing;
		public event CollectionClear Cleared;
		public event CollectionChange Inserting;
		public event CollectionChange Inserted;
		public event CollectionChange Removing;
		public event CollectionChange Removed;

		protected override void OnClear()
		{
			if (Clearing != null) Clearing();
		}

		protected override void OnClearComplete()
		{
			if (Cleared != null) Cleared();
		}

		protected override void OnInsert(int pIndex, object pValue)
		{
			if (Inserting != null) Inserting(pIndex, pValue);
		}

		protected override void OnInsertComplete(int pIndex, object pValue)
		{
			if (Inserted != null) Inserted(pIndex, pValue);
		}

		protected override void OnRemove(int pIndex, object pValue)
		{
			if (Removing != null) Removing(pIndex, pValue);
		}

		protected override void OnRemoveComplete(int pIndex, object pValue)
		{
			if (Removed != null) Removed(pIndex, pValue);
		}
	}
}
