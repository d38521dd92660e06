namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per la gestione del contenuto del file
    /// </summary>
    public interface IDocumentFileContent : IDocumentFileContentRead
    {
        /// <summary>
        /// Contenuto file
        /// </summary>
        byte[] ByteArray { get; set; }
    }
}
