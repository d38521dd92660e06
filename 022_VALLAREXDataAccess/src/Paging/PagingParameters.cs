/*
 * Untyped list meant for PagingParameter items; nothing stops other objects being added.
 */
using System;
using System.Collections;

namespace VALLAREX.DataAccess.Paging
{
	[Serializable()]
	public class PagingParameters : ArrayList
	{
		#region constructors
		public PagingParameters()
		{}
		#endregion
	}
}
