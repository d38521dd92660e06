namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per la gestione del contenuto del file in read only
    /// </summary>
    public interface IDocumentFileContentRead
    {
        /// <summary>
        /// Contenuto file
        /// </summary>
        byte[] ByteArray { get; }
    }
}
