namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// interfaccia per il mapper del controllo a tre campi con importo
	/// </summary>
	public interface IThreeFieldsAmountMapper
	{
		/// <summary>
		/// mapper del numero
		/// </summary>
		Interop.IDecimalAmountMapper TxtNumberMapper {get;}
		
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
