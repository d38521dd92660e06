namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// interfaccia per il mapper del controllo a tre campi con quantità
	/// </summary>
	public interface IThreeFieldsQuantityMapper
	{
		/// <summary>
		/// mapper del numero
		/// </summary>
		Interop.IDecimalQuantityMapper TxtNumberMapper {get;}

		/// <summary>
		/// mapper del titolo
		/// </summary>
		Interop.ILabelMapper LblTitleMapper {get;}

		/// <summary>
		/// mapper della descrizione
		/// </summary>
		Interop.ILabelMapper LblExplanationMapper {get;}

	}
}
