namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Interfaccia per gli oggetti che devono scrivere i log della parcellazione fasi di CHECK
	/// </summary>
    public interface ITravasoParcellazioneChkLogger : ITravasoParcellazioneExpLogger
    {
        /// <summary>
        /// scrive il risultao del controllo
        /// </summary>
        /// <param name="result">risultato del controllo su una parcella</param>
        void WriteCheckResult(CheckParcellazioneResult result);

        /// <summary>
        /// origine della richiesta di controllo
        /// </summary>
        TravasoParcellazioneChkFlag.CheckRequestEnum Request { get; }
    }
}
