using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Risultato dell'esecuzione delle query, equivale ad un TaskResult con aggiunta di informazioni spcifiche
    /// </summary>
    [Serializable]
    public class DataUpdateFactResult : ResultItem
    {
        /// <summary>
        /// Codes specific to this result; callers compare against these values, so keep them
        /// unchanged.
        /// </summary>
        public const int RESULT_INVALIDSTATE        = -9006;
        public const int RESULT_INVALIDACTION       = -9007;
        public const int RESULT_INVALIDDATE         = -9008;

        public DataUpdateFactResult() : base() {}
    }

}
