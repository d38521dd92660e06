/*
 * Typed wrapper over the base class's List that adds, removes, inserts and finds TabPage objects
 * by position or by title.
 */
using System;
using VALLAREX.Windows.Forms;

namespace VALLAREX.Windows.Collections
{
	/// <summary>
	/// Strongly typed collection of TabPage objects.
	/// </summary>
	public class TabPageCollection : CollectionWithEvents 
	{
		public TabPage Add(TabPage pValue) 
		{
			List.Add(pValue);
			return pValue;
		}
		
		public void AddRange(TabPage[] pValues) 
		{
			foreach (TabPage p in pValues)
				Add(p);
		}
		
		public void Remove(TabPage pValue) 
		{
			List.Remove(pValue);
		}
		
		public void Insert(int pIndex, TabPage pValue) 
		{
			List.Insert(pIndex, pValue);
		}
		
		public bool Contains(TabPage pValue) 
		{
			return List.Contains(pValue);
		}
		
		public TabPage this[int index] 
		{
			// The as cast yields null for an entry that is not a TabPage.
			get { return List[index] as TabPage; }
		}

		public TabPage this[string pTitle] 
		{
			get 
			{ 
				// Linear scan with ordinal string equality; returns the first page whose title
				// matches, or null when none does.
				foreach (TabPage p in List)
					if (p.Title == pTitle)
						return p;
				return null;
			}
		}
		
		public int IndexOf(TabPage pValue) 
		{
			return List.IndexOf(pValue);
		}
	}

}
