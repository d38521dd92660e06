namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Texts and keys of this assembly.
    /// </summary>
    internal static class Locale
    {
        internal const string USERSESSION_MSG_STUDIOEUSER = "Indicare lo studio e l'utente";
        internal const string BUSINESSEXCEPTION_MSG_STUDIOSCONOSCIUTO = "Studio sconosciuto";
        /// <summary>
        /// Key under which StudioException.GetObjectData stores the studio id.
        /// </summary>
        internal const string BUSINESSEXCEPTION_MSG_STUDIOID = "StudioID";
    }
}
