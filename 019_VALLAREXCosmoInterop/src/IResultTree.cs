namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Risultati strutturati su un albero
    /// </summary>
    public interface IResultTree : IResult, ISubtreeResult
    {
        /// <summary>
        /// Risultato globale
        /// </summary>
        ResultItemBase.ResultCodeEnum GlobalResult { get; }
    }
}
