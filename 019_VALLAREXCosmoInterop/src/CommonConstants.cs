/*
 * Holds the wildcard used to build LIKE-style search patterns in queries.
 */
namespace VALLAREX.Cosmo.Interop
{
  public static class CommonConstants
  {
    public const string QUERY_LIKE_SEARCH = "%";
  }
}
