namespace VALLAREX.Utils
{
    /// <summary>
    /// Classe di Utility per lo scioglimento di stringhe 
    /// </summary>
    public static class Parse
    {
        /// <summary>
        /// Effettua lo scioglimento della stringa text tramite la TryParse perr restituire un booleano
        /// per xchè sia semplice da utilizzare in if statement
        /// Due args [text,defaultValue] per ottenere in uscita il default value se parse fallisce
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool Bool(string text, bool defaultValue)
        {
            bool result = defaultValue;
            // TryParse sets result to false on failure, so defaultValue must be returned
            // explicitly. Only "true" or "false" in any case is accepted, not "1" or "yes". Null
            // gives the default.
            if (bool.TryParse(text, out result))
            {
                return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// Effettua lo scioglimento della stringa text tramite la TryParse perr restituire un nullable<bool>
        /// Due args [text,defaultValue] per ottenere in uscita il default value se parse fallisce
        /// </summary>
        /// <param name="text"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static bool? NBool(string text, bool? defaultValue)
        {
            bool result = false;
            if (bool.TryParse(text, out result))
            {
                return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// Culture-sensitive integer parse. Overflow such as "2147483648", separators like "1,000"
        /// and null all yield defaultValue.
        /// </summary>
        public static int Int(string text, int defaultValue)
        {
            int result = defaultValue;
            if (int.TryParse(text, out result))
            {
                return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// A null defaultValue yields null for text that does not parse.
        /// </summary>
        public static int? NInt(string text, int? defaultValue)
        {
            int result = 0;
            if (int.TryParse(text, out result))
            {
                return result;
            }
            return defaultValue;
        }
    }
}
