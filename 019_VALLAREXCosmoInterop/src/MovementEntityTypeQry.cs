/*
 * Standalone implementation of IMovementEntityTypeQry holding an entity reference and a switch for
 * movements without a practice. Unlike the draft queries, it is not marked Serializable.
 */
namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Questa classe non è correlata alla selezione Bozze, ma utilizzata per movimenti in generale
	/// </summary>
	public class MovementEntityTypeQry :  IMovementEntityTypeQry
	{
		#region implemetation IMovementTypeQry Members
		private Movimento.EntityReferenceEnum _hook;
		public Movimento.EntityReferenceEnum EntityReference 
		{
			get { return _hook; }
			set { _hook = value; }
		}

		private bool _addIfVoidInvoiceIssuer = true;
		public bool AddIfVoidInvoiceIssuerForMovWhithoutPractice 
		{
			get { return _addIfVoidInvoiceIssuer; }
			set { _addIfVoidInvoiceIssuer = value; }
		}
		#endregion
		
		/// <summary>
		/// The parameterless constructor leaves the switch at true and the entity reference at the
		/// enum's default value.
		/// </summary>
		public MovementEntityTypeQry() { }
		public MovementEntityTypeQry(
			Movimento.EntityReferenceEnum hook, 
			bool addIfVoidInvoiceIssuerForMovWhithoutPractice)
		{ 
			this._hook=hook; 
			this._addIfVoidInvoiceIssuer=addIfVoidInvoiceIssuerForMovWhithoutPractice;
		}

	}
}
