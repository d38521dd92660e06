namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Carica le percentuali dei soggetti fatturanti
    /// </summary>
    public interface IManageInvoiceIssuer : ICommonData
    {
        /// <summary>
        /// Carica i soggetti fatturanti
        /// </summary>
        /// <param name="pIdStudio">codice studio</param>
        /// <param name="pOperatoreConnesso">codice operatore</param>
        /// <param name="pQry">filtri sui soggetti</param>
        /// <returns>lista soggetti fatturanti</returns>
        SoggettiFatturanti GetInvoiceIssuer(string pIdStudio,
            string pOperatoreConnesso, ISoggettoFatturanteMDQry pQry);
    }
}
