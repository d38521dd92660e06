namespace VALLAREX.DataAccess.Core
{
    /// <summary>
    /// Driver stack; decomposition handles only these two values.
    /// </summary>
    public enum DbStackType
    {
        SQLClient = 0,
        PostgreSQLNpgsql = 1
    }
}
