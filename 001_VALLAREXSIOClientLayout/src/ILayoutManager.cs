/*
 * Contract to open a layout from a stream, fetch it, and close it, all by identifier.
 */
namespace VALLAREX.SIO.Client.Layout {
    public interface ILayoutManager {
        ILayout GetLayout(ILayoutIdentifier pLayoutId);
        void Close(ILayoutIdentifier pLayoutId);
        bool Open(ILayoutIdentifier pLayoutId, System.IO.Stream pStream);
    }
}
