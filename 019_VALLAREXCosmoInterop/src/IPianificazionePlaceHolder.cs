/*
 * Planning key with a placeholder flag and IsKeyEqual to compare it with another key.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IPianificazionePlaceHolder: IPianificazioneKey
    {
        bool Placeholder { get; set; }

        bool IsKeyEqual(IPianificazioneKey pKey);
    }
}
