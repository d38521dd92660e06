using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
    /// <summary>
    /// Sets a global flag only; the message parameters are ignored.
    /// </summary>
    public class LetturaSisappli : Operation
    {
        /// <summary>
        /// Implementazione del metodo astratto ExecuteCommand
        /// per i parametri che arrivano da cdr da postscript.
        /// </summary>
        /// <param name="pMessage">Messaggio passato a cdr da cix da xdbc.</param>
        /// <returns>IOperationResult</returns>
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // SIOParameter.ForzaSisappli is static and stays set for the rest of the session,
            // since nothing here resets it.
            SIOParameter.ForzaSisappli = true;
            return null;
        }
    }
}
