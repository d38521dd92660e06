namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// interfaccia per item di D_TEMPLATESTRUCT
	/// </summary>
	public interface ITemplateStructItem
	{
		/// <summary>
		/// stato dell'item
		/// </summary>
		StatusEnum Status {get; set;}

		/// <summary>
		/// id dell'item
		/// </summary>
		int Id {get;}
	}
}
