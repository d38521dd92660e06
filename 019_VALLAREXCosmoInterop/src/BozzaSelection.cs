/*
 * Selection that carries a manager section next to the inherited filters; BozzaQry's constructor
 * clones that section from it.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class BozzaSelection : BozzaSelectionBase
	{
		private BozzaMovQryBaseDM _movQryDB = new BozzaMovQryBaseDM();
		public BozzaMovQryBaseDM MovQueryDM { get{ return _movQryDB; } }

		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public new BozzaSelection Clone()
		{	
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();

			bf.Serialize(mStr, this);
			mStr.Flush();

			mStr.Position = 0;
			// The new modifier hides the base Clone. Called through a BozzaSelectionBase
			// reference, the base Clone still returns a BozzaSelection object.
			return (BozzaSelection)bf.Deserialize(mStr);
		}
	}
}
