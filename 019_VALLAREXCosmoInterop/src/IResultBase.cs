/*
 * Minimal read-only result code that IResult, IResultTrace and IResultTree build on.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IResultBase
    {
        ResultItemBase.ResultCodeEnum Result { get; }
    }
}
