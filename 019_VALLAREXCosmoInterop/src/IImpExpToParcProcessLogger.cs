namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Gestisce le informazioni all'interno del log durante il check/import e export/consolidate
    /// messaggi diagnostici all'esterno della cattura delle informazioni per i singoli file
    /// </summary>
    public interface IImpExpToParcProcessLogger
    {
        /// <summary>
        /// Cattura un messaggio all'esterno del processamento dei singoli file
        /// </summary>
        /// <param name="pMessage"></param>
        void WriteLog(string pMessage);
    }
}
