/*
 * AltKey is a settable string, so it can be assigned to an object before the insert.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia che deve essere implementata dagli oggetti sottoposti a insert per identificarli
    /// </summary>
    public interface IInsertIdentify
    {
        string AltKey { get; set; }
    }
}
