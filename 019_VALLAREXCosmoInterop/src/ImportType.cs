namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe che definisce i tipi di importazione WKItime: masssivo, puntuale
	/// </summary>
	public enum ImportType
	{
		/// <summary>
		/// Explicit values keep the numeric form fixed regardless of member order.
		/// </summary>
		massivo = 0,
		puntuale = 1 
	}
}
