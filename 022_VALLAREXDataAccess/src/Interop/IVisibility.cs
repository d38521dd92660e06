/*
 * Given a table and role allow/deny lists, outputs extra join and where text.
 */
namespace VALLAREX.DataAccess.Interop
{
    public interface IVisibility
    {
        void Filter(string p_table, string[] p_RolesWhiteList, string[] p_RolesBlackList, out string p_additionalJoin, out string p_additionalWhere);
    }
}
