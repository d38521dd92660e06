/*
 * Identifies a layout by project, id and version, each as a string.
 */
namespace VALLAREX.SIO.Client.Layout {
    public interface ILayoutIdentifier {
        string GetProject();
        string GetId();
        string GetVersion();
    }
}
