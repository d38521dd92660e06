/*
 * InserAndUpdate is 0, so an unassigned field of this enum holds it.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum InitDataWorkMode
    {
        InserAndUpdate = 0,
        Delete = 1
    }
}
