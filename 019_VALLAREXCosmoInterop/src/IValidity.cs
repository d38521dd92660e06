namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// A validity range that can also be disabled.
    /// </summary>
    public interface IValidity : IValidityRange, IDisabled
    {
    }
}
