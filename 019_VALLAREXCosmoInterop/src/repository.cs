namespace VALLAREX.Cosmo.Interop
{
}
