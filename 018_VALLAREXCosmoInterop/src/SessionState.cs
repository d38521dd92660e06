namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Elenco degli stati disponibili il manager di connessione 
    /// </summary>
    public enum SessionState
    {
        /// <summary>
        /// Sfida di autenticazione coon controllo della chiave e  trasferimento di chiavi di sessione
        /// </summary>
        Challenge,
        /// <summary>
        /// Sfida d autenticazione con controllo della chiave senza richiesta di password
        /// </summary>
        ChallengeNoPassword,
        /// <summary>
        /// Avviso di password in scadenza
        /// </summary>
        PasswordExpiring,
        /// <summary>
        /// Password scaduta occorre accettare la procedura di aggiornamento delle password
        /// </summary>
        PasswordExpired,
        /// <summary>
        /// Password già modificata (si ritorna a login per continuare il processo di autenticazione)
        /// </summary>
        PasswordChanged,
        /// <summary>
        /// Password in scandenza utente ha forzato l'autologoin durante il preavviso di scadenza 
        /// (si ritorna a login per continuare il processo di autenticazione)
        /// </summary>
        PasswordExpiringIgnore,
        /// <summary>
        /// richiesta la schemata di login (ritorna a challenge dopo aver fornito le informazioni richieste)
        /// </summary>
        Login,
        /// <summary>
        /// errore non prevsito (vedi error messages)
        /// </summary>
        Error,
        /// <summary>
        /// Operatore autenticato sullo studio
        /// </summary>
        Authenticated,
        /// <summary>
        /// Operatore autenticato, con la configurazione dello studio già impostata
        /// </summary>
        Configured
    }
}
