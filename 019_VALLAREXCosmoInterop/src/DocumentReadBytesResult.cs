/*
 * Carries the document id passed to the constructor, an optional name, and a lock object created
 * with the instance and exposed without a setter.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class DocumentReadBytesResult : ResultItemBase
	{
		#region variables
		private int _id = 0;
		private string _name = null;

		DocumentPropertyLock _lock = new DocumentPropertyLock();
		#endregion

		public DocumentReadBytesResult(int pIdDocumento)
		{
			this.Id = pIdDocumento;
		}

		public int Id
		{
			get{return _id;}
			set{_id = value;}
		}
		public string Name
		{
			get{return _name;}
			set{_name = value;}
		}
		public DocumentPropertyLock Lock
		{
			get{return _lock;}
		}
	}
}
