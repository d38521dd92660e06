namespace VALLAREX.DataAccess.Core
{
    /// <summary>
    /// Driver stack; decomposition handles only these two values.
    /// </summary>
    public enum DbStackType
    {
        SQLClient = 0,
        PostgreSQLNpgsql = 1,
        // Other spellings used by the callers; ORACLE has no driver here.
        Npgsql = 1, DotNet = 1, PostgreSql = 1, POSTGRESQL = 1,
        SQLServer = 0, OleDb = 0, MicrosoftSqlServerTCP = 0, SQLSERVER = 0,
        ORACLE = 2
    }
}
