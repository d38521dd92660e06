/*
 * Extends BozzaMovQryEx with the entity-reference and void-invoice-issuer settings of
 * IMovementEntityTypeQry, so one object can serve both as a draft movement query and as a movement
 * entity query.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable] 
	public class BozzaMovQryExWithEntityType : BozzaMovQryEx, IMovementEntityTypeQry
	{
		private bool _addIfVoidInvoiceIssuer = true;

		#region IMovementEntityTypeQry Members
		private Movimento.EntityReferenceEnum _movementhook;
		public Movimento.EntityReferenceEnum EntityReference 
		{
			get { return _movementhook; }
			set { _movementhook = value; }
		}
		
		public bool AddIfVoidInvoiceIssuerForMovWhithoutPractice 
		{
			get { return _addIfVoidInvoiceIssuer; }
			set { _addIfVoidInvoiceIssuer = value; }
		}
		#endregion 
		
		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public new BozzaMovQryEx Clone()
		{	
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();
			
			bf.Serialize(mStr, this);
			mStr.Flush();

			mStr.Position = 0;
			// The returned object is a BozzaMovQryExWithEntityType, but the declared type is
			// BozzaMovQryEx, so callers must cast back to reach EntityReference.
			return (BozzaMovQryExWithEntityType)bf.Deserialize(mStr);
		}
	}
}
