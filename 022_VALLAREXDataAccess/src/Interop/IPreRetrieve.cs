/*
 * Void hook receiving the where and order-by tables plus SmartDS.
 */
namespace VALLAREX.DataAccess.Interop
{
    public interface IPreRetrieve
    {
        void DoPreRetrieve(SmartWhereHashTable p_query, SmartOrderByHashTable p_order, SmartDataSet.SmartDS p_SmartDS);
    }
}
