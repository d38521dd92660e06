/*
 * A typed ArrayList of BMessage objects with lookup by either identifier.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class BMessageList : ArrayList
	{
		public BMessageList()
		{
		}

		/// <summary>
		/// Ritorna il messaggi con l'id specificato, altrimenti null
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		public BMessage Find(int pId, int pInternalId)
		{
			bool bFind = false;
			int i = 0;
			
			// A negative pId switches the match to InternalId, and when both ids are negative the
			// scan is skipped and null is returned, e.g. Find(-1, 7) returns the first message
			// whose InternalId is 7.
			if((pId >= 0) ||(pInternalId>=0))
			{
				while(i < this.Count && !bFind)
				{
					if((pId>=0)&&(this[i].Id == pId) ||
					   ((pId<0)&&(this[i].InternalId == pInternalId)))
					{
						bFind = true;
					}
					else
						i++;		
				}
			}
			if(bFind)
				return this[i];
			else
				return null;
		}
		
		public new BMessage this[int index]
		{
			get
			{
				return (BMessage)base[index];
			} 
			set
			{
				base[index] = value;
			}			
		}
	}
}
