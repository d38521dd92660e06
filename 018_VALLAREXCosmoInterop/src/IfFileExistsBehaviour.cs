namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Comportamento da tenere qualora un file da scaricare esista già nel PC
    /// </summary>
    public enum IfFileExistsBehaviour
    {
        /// <summary>
        /// Avvisa che il file esiste e non effettua lo scarico
        /// </summary>
        DoNotDownloadAgain = 0,
        /// <summary>
        /// Effettua un nuovo scarico. Versione provvisoria dell'interfaccia: con over
        /// di default andrà in errore in quanto i chiamanti non sono allineati
        /// </summary>
        DownloadAgain = 1,
        /// <summary>
        /// Restituisce quanto già scaricato se la versione in locale è maggiore o uguale a quella
        /// indicata nell'extrainfo del documento sul server. Altrimenti, se è più vecchia, effettua
        /// lo scarico della versione del server
        /// </summary>
        Abort = 2
    }
}
