/*
 * Protection mode: Hardware is 0 and the default, Software is 1.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum ProtectionMode
    {
        Hardware = 0,
        Software = 1
    }
}
