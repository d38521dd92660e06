using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Query per recuperare le informazioni relative ai tipi di assenza (ferie, malattia ecc...)
	/// </summary>
	[Serializable()]
	public class LeaveCodeQry
	{
		/// <summary>
		/// NullableInt keeps the id optional, so a null Id means no filter on id.
		/// </summary>
		private NullableInt _id = new NullableInt();
		private string _codice;

		public Int32? Id
		{
			// Returns null until a value is set.
			get { return _id.Get(); }
			set { _id.Set(value); }
		}

		public String Codice
		{
			get { return _codice; }
			set { _codice = value; }
		}
	}
}
