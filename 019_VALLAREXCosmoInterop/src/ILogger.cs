/*
 * Unlike the parcellation loggers here, which return void, this WriteLog reports its outcome as a
 * bool.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface ILogger
    {
        /// <summary>
        /// Metodo per progresso log.
        /// </summary>
        /// <param name="message">Messaggio</param>
        /// <returns>Treu se va a buon fine</returns>
        bool WriteLog(string message);
    }
}
