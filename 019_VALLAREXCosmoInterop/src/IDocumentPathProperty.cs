namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per la gestione delle informazioni del percorso del file nel database
    /// </summary>
    public interface IDocumentPathProperty: IDocumentPathPropertyRead
    {
        /// <summary>
        /// Percorso (localID se non clonato) del file all'interno del DB
        /// <para>(STUDIOID\PERCORSO)</para>
        /// </summary>
        string PathDb { get; set; }


        /// <summary>
        /// Nome file +estensione (no path)
        /// </summary>
        string FileName { get; set; }
    }
}
