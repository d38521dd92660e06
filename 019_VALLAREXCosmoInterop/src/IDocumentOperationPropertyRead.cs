/*
 * Read-only pair of the Bpoint extraction query string and this instance's DocumentUsageEnum
 * usage. IDocumentOperationProperty repeats both with setters.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Este interfaz es un subconjunto del interfaz IDocumentOperationProperty
    /// y se usa para las de las business que no implementan DocumentBll pero
    /// necesitan de explotar estas propiedades
    /// </summary>
    public interface IDocumentOperationPropertyRead
    {
        string QueryEstrapolazioneBpoint { get; }

        DocumentUsageEnum InstanceUsage { get; }
    }
}
