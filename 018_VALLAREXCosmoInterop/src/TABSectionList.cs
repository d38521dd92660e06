/*
 * An ArrayList of TABSectionHP entries, kept unique by TabName through an overridden Add, with
 * lookup, removal and comparison by name.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for TABSectionList.
	/// </summary>
	[Serializable()]
		public class TABSectionList : ArrayList
	{
		
		/// <summary>
		/// Returns -1 and adds nothing when the value is null or not a TABSectionHP, because the
		/// failed cast is swallowed. It does the same when a tab with the same name is already
		/// present.
		/// </summary>
		public override int Add(object value)
		{
			int retValue=-1;
			TABSectionHP tabSectionHP=null;

			try
			{
				tabSectionHP = (TABSectionHP)value;
			
			}
			catch{}
		
			if(tabSectionHP!=null && FindTab(tabSectionHP.TabName)<0)
			{
				retValue= base.Add(tabSectionHP);
			}
			return retValue;
		}

		public void Remove(string pName)
		{
			int pos =FindTab(pName);
			if(pos>=0)
				this.RemoveAt(pos);
					
		}
	
		/// <summary>
		/// A linear scan by exact name match that returns the index of the first match, or -1.
		/// </summary>
		public int FindTab(string pName)
		{
			int retValue=0;
			bool bFound=false;
			while(retValue< this.Count && !bFound)
			{
				TABSectionHP tabSectionHP = (TABSectionHP)this[retValue];
				
				if(tabSectionHP.TabName== pName)
				{
					bFound=true;
				}
				else
				{
					retValue++;
				}
			}
			if(bFound)
				return retValue;
			else
				return -1;
		}

		/// <summary>
		/// Compares by name only and ignores order. It returns true when both lists have the same
		/// count and every name in this list is found in the other.
		/// </summary>
		public bool IsEqual(TABSectionList pTabList)
		{
			bool retValue=true;
			int z=0;
			if(this.Count==pTabList.Count)
			{
				while(retValue && z<this.Count)
				{
					TABSectionHP tabSectionHP = (TABSectionHP)this[z];
					retValue= pTabList.FindTab(tabSectionHP.TabName)>=0;
					if(retValue)
						z++;
						
				}
			}
			else
			{
				retValue=false;
			}
			return retValue;
		}
	}
}
