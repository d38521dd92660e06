
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Gestisce le informazioni all'interno del log durante il check/import e export/consolidate
    /// messaggi diagnostici riguardanti i file processati
    /// </summary>
    public interface IImpExpToParcFileLogger
    {
        /// <summary>
        /// Cattura i messaggi diagnostici riguardanti i file processati
        /// </summary>
        /// <param name="pFileName">nome del file</param>
        /// <param name="pMessage">messaggio</param>
        void WriteLog(string pFileName, string pMessage);
    }
}
