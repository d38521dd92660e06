namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia in lettura delle proprieta del documento
    /// </summary>
    public interface IDocumentPropertyRead : IDocumentPropertyCustomRead, IDocumentPathPropertyRead, IDocumentIdentificationRead, IDocumentIdentificationBaseRead, IDocumentPropertyLockRead
    {
        /// <summary>
        /// Clone documento
        /// </summary>
        /// <returns></returns>
        object Clone();
    }
}
