namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia principale per le proprieta del documento
    /// </summary>
    public interface IDocumentProperties : IDocumentPropertyCustom, IDocumentPropertyCustomRead, IDocumentIdentification, IDocumentIdentificationBase, IDocumentIdentificationBaseRead, IDocumentPropertyLock
    {
        /// <summary>
        /// Clone documento
        /// </summary>
        /// <returns></returns>
        object Clone();
    }
}
