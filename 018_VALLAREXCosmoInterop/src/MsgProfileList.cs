/*
 * An ArrayList of Profile objects that rejects duplicate IDs on Add and finds, removes and
 * compares profiles by ID.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class MsgProfileList : ArrayList
	{
		public override int Add(object value)
		{
			int rv = -1;
			Profile pr=null;
			try
			{
				// A value that is not a Profile throws here; the catch leaves pr null, so Add
				// returns -1 without adding.
				pr=(Profile)value;
			}
			catch{}
			if(pr!=null)
			{
				// A duplicate ID is also rejected, with -1 returned instead of an index.
				if(this.FindProfile(pr.ID) < 0)
				{
					rv=base.Add(pr);
				}
			}
			return rv;
		}
		public void Remove(string pId)
		{
			int i = FindProfile(pId);
			if(i>=0)
				base.RemoveAt(i);
		}

		public int FindProfile(string pId)
		{
			int i=0; bool found=false;
			while((i<base.Count)&&(!found))
			{
				Profile p=(Profile)base[i];
				if(p.ID==pId)
					found=true;
				else
					i++;
			}
			if(found)
				return i;
			else return -1;

		}

		public int FindProfile(string pId,Profile.ProfileMode pProfileMode)
		{
			int i=0; bool found=false;
			while((i<base.Count)&&(!found))
			{
				Profile p=(Profile)base[i];
				if((p.ID==pId)&&(p.Mode==pProfileMode))
					found=true;
				else
					i++;
			}
			if(found)
				return i;
			else return -1;
		}
		
		/// <summary>
		/// True only when both lists have the same count and each profile here has a match by both
		/// ID and Mode in pMsgList; order does not matter.
		/// </summary>
		public bool IsEqual(MsgProfileList pMsgList)
		{
			bool ris=true;
			int count=0;

			if(this.Count==pMsgList.Count)
				for(count=0;((ris)&&(count<this.Count));count++)
				{
					Profile pr=(Profile)this[count];
					ris=(pMsgList.FindProfile(pr.ID,pr.Mode)>=0)?true:false;
				}
			else
				ris=false;

			return ris;
		}

	}
}
