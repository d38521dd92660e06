namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Marks the master data entities (customers, invoice issuers).
    /// </summary>
    public interface IMasterDataEntity
    {
    }
}
