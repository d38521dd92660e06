/*
 * Contract for a void hook that receives a SmartDataSet.SmartDS.
 */
namespace VALLAREX.DataAccess.Interop
{
    public interface IPrePersist
    {
        void DoPrePersist(SmartDataSet.SmartDS p_SmartDS);
    }
}
