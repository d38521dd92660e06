namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Interfaccia implementata da classe che permettono la creazione di coppie albero/oggetto
	/// </summary>
	public interface ISubtreeResult
	{
		/// <summary>
		/// Posizione del cliente da utilizzare per i colori in pratiche/clienti
		/// </summary>
		ResultItemBase.ResultCodeEnum SubTreeResult {get;}
	}
}
