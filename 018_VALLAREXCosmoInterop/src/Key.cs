/*
 * Clone returns a fresh Key, and since Key declares no fields there is nothing more to copy.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for Key.
	/// </summary>
	[Serializable]
	public class Key : ICloneable
	{
		#region ICloneable Members

		public object Clone()
		{
			Key lClone = new Key();
			return lClone;
		}

		#endregion

		
	}
}
