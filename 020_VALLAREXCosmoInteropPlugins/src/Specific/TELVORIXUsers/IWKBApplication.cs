namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    /// <summary>
    /// Contains the privilages to be applied by an entity (user or group).
    /// Must be inherited (like Code Executor) on a case by case basis.
    /// </summary>
    public interface IWKBApplication
    {
        /// <summary>
        /// Identifies the application the privilege refers to.
        /// </summary>
        string Code { get; set; }
    }
}
