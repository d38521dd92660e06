namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia del Servizio di DirStudio relativa alle informazioni da restituire al chiamante.
    /// </summary>
    public interface IInfo
    {
        /// <summary>
        /// Restituisce l'anno dell'eserczio corrente.
        /// </summary>
        /// <param name="studioid">Identificativo dello studio</param>
        /// <returns></returns>
        int GetAnnoEsercizioCorrente(string studioid); 
    }
}
