namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia dell'oggetto fixable
    /// </summary>
    public interface IFixableObject
    {
        /// <summary>
        /// Metodo di fix
        /// </summary>
        /// <param name="FDelegateWithStudioId">Delegato fix</param>
        /// <param name="anagrListToFix">Lista degli id soggetti su cui applicare la correzione</param>
        /// <returns>Restituisce un'oggetto DiagnosticsResult</returns>
        DiagnosticsResult Fix(FixDelegateWithStudioId FDelegateWithStudioId, System.Collections.ArrayList anagrListToFix);

        /// <summary>
        /// Metodo di diagnostica e correzione
        /// </summary>
        /// <param name="DDelegateWithStudioId">Delegato diagnostica</param>
        /// <param name="FDelegateWithStudioId">Delegato fix</param>
        /// <returns>Restituisce un'oggetto DiagnosticsResult</returns>
        DiagnosticsResult RunAndFix(DiagnosticsDelegateWithStudioId DDelegateWithStudioId, FixDelegateWithStudioId FDelegateWithStudioId);
    }
}
