/*
 * Serializable query whose optional year is kept in a NullableInt holder.
 */
using System;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
	[System.Serializable]
	public class ProduttivitaOrariaQry
	{
		public int? Anno
		{
			get { return _anno.Get() ; }
			set { _anno.Set(value) ; }
		}
		private NullableInt _anno = new NullableInt() ;
	}
}
