/*
 * Void hook receiving the where and order-by tables plus SmartDS.
 */
namespace VALLAREX.DataAccess.Interop
{
    public interface IPostRetrieve
    {
        void DoPostRetrieve(SmartWhereHashTable p_query, SmartOrderByHashTable p_order, SmartDataSet.SmartDS p_SmartDS);
    }
}
