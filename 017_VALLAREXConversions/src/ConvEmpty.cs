namespace VALLAREX.Conversions
{
    using VALLAREX.Cosmo.Business;
    using VALLAREX.DataAccess;

	//
	//
	/// <summary>
	/// Classe CONVERSIONE RELEASE Versione PRODOTTO X.X.X Build X
	/// </summary>
	public class ConvEmpty : Conversion, IConversion  {
		/// <summary>
		/// Has no handler or log, so it can only be used where no database work is needed.
		/// </summary>
		public ConvEmpty() { }

		public override bool Update() {
			// Returns true without touching the database or recording a version.
			return true;
		}
	}
}
