/*
 * Writable form of the operation properties; it adds setters to the Bpoint extraction query and
 * the instance usage.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Este interfaz se usa para las de las business que implementan DocumentBll
    /// </summary>
    public interface IDocumentOperationProperty : IDocumentOperationPropertyRead
    {
        string QueryEstrapolazioneBpoint { get; set; }

        DocumentUsageEnum InstanceUsage { get; set; }
    }
}
