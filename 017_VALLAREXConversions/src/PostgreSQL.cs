namespace VALLAREX.Conversions
{
    using System.Data.SqlClient;

    using VALLAREX.Utils;
    using VALLAREX.Cosmo.Business;
    using VALLAREX.DataAccess;

	/// <summary>
	/// Empty class with only a default constructor and no state.
	/// </summary>
	public class PostgreSQL
	{
		public PostgreSQL()
		{
		}
	}
}
