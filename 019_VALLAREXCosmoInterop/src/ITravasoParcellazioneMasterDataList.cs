namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// contiene tutti i MasterData necessari all'esportazione parcellazioni
	/// </summary>
    public interface ITravasoParcellazioneMasterDataList
    {
        /// <summary>
        /// ricerca il soggetto all'interno della lista
        /// </summary>
        /// <param name="pSubjectTypeandCode">tipo e codice cliente</param>
        /// <param name="pDate">data da considerare</param>
        /// <returns>il master data richiesto</returns>
        TravasoParcellazioneMasterData FindBySubjectTypeAndCode(string pSubjectTypeandCode, System.DateTime pDate);

        /// <summary>
        /// aggiunge un elemento alla lista
        /// </summary>
        /// <param name="item">elemento da aggiungere</param>
        /// <returns>indice dell'elemento</returns>
        int Add(object item);
    }
}
