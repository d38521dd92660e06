namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per l'identificazione del file
    /// </summary>
    public interface IDocumentFileIdentification
    {
        /// <summary>
        /// Lingua del file
        /// </summary>
        string LanguageId { get; set; }

        /// <summary>
        /// Nome del file e dei links interni
        /// </summary>
        string Name { get; set; }
    }
}
