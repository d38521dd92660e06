/*
 * Contract for a void hook that receives a SmartDataSet.SmartDS.
 */
namespace VALLAREX.DataAccess.Interop
{
    public interface IPostPersist
    {
        void DoPostPersist(SmartDataSet.SmartDS p_SmartDS);
    }
}
