/*
 * Draft movement query that adds a PraticaIds list, which has no setter, so callers fill the
 * instance created here.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class BozzaMovNTQry:BozzaMovQryBase
	{
		private System.Collections.ArrayList _praticaIds = new System.Collections.ArrayList();
		#region ---
		public BozzaMovNTQry()
		{
		}
		#region Properties
		public System.Collections.ArrayList PraticaIds
		{
			get {return _praticaIds;}
			} 
		#endregion
		#endregion
	}
}
