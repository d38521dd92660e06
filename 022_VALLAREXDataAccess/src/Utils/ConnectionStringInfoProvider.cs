/*
 * Builds a new ConnectionStringInfo from the given connection string on each call.
 */
namespace VALLAREX.DataAccess.Utils {
  public class ConnectionStringInfoProvider {
    public static ConnectionStringInfo GetConnectionStringInfo(string p_cnstring) {
        return new ConnectionStringInfo(p_cnstring);
    }
  }
}
