/*
 * An identified layout that exposes its fields by name or position, a caption, and its content as
 * a stream.
 */
namespace VALLAREX.SIO.Client.Layout {
    public interface ILayout : ILayoutIdentifier {
        void Close();
        IField GetField(string pName);
        IField GetField(int pFieldIndex);
        int GetFieldIndex(string pName);
        System.IO.Stream GetLayoutAsStream();
        string GetCaption();
    }
}
