/*
 * Adds a Bozza-Default Manager section (BozzaMovQryBaseDM) to BozzaMovQry, with a Clone that
 * deep-copies both through binary serialization.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable] 
	public class BozzaMovQryEx:BozzaMovQry
	{
		
		private BozzaMovQryBaseDM _movQryDB = new BozzaMovQryBaseDM();

		/// <summary>
		/// The property is get-only, so the section created with the query is the one Clone carries
		/// over.
		/// </summary>
		public BozzaMovQryBaseDM MovQueryDM { get{ return _movQryDB; } }
		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public BozzaMovQryEx Clone()
		{	
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();
			
			bf.Serialize(mStr, this);
			mStr.Flush();

			mStr.Position = 0;
			return (BozzaMovQryEx)bf.Deserialize(mStr);
		}
	}
}
