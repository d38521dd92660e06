/*
 * A single license product type, BPOINTDS, with value 0.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum LicenseProductType
    {
        BPOINTDS, /* Bpoint */
    }
}
