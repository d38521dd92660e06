namespace VALLAREX.DataAccess.Core
{
    public enum DbEngineType
    {
        /// <summary>
        /// Engine parsed from the "dbengine=" pseudo-key; PostgreSQL is the default.
        /// </summary>
        SQLServer, PostgreSQL,
        // Other spellings used by the callers.
        PostGreSQL = PostgreSQL, Npgsql = PostgreSQL, SqlServer = SQLServer
    }
}
