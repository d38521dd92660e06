/*
 * Gives an entity a readable and writable favourite language.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    public interface IGotFavouriteLanguage
    {
        string FavouriteLanguage { get; set; }
    }
}
