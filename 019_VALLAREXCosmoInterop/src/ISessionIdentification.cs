/*
 * Read-only studio code and operator username that identify the current session; neither can be
 * changed through this interface.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Indentificazione dello studio e dell'operatore connesso
    /// </summary>
    public interface ISessionIdentification
    {
        /// <summary>
        /// Codice dello studio
        /// </summary>
        string StudioId { get; }

        string OperatorUsername { get; }
    }
}
