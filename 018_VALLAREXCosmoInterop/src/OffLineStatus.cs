namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Stato off-line. 
    /// </summary>
    public enum OffLineStatus
    {
        /// <summary>
        /// Utilizza la licenza in locale. Default. Non sono presenti allarmi
        /// </summary>
        UseLocalLicense = 0,
        /// <summary>
        /// E' stato effettuato un processo dove le informazioni presenti sono quelle
        /// in locale. Ad esempio non è stato possibile registrare lo studio,
        /// i trusted operators sono quelli in locale. Il flag è stato
        /// resettato. E' disponibile l'informazione da dove proviene
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Non è stato possibile comunicare con il server. Non è possibile utilizzare i
        /// processi alimentati da dato on-line. Il processo NasServicesLogon.BPSVC
        /// necessita di forzatura di modalità
        /// </summary>
        ReadOnly = 2
    }
}
