/*
 * Tree node with descriptions keyed by string, child nodes and the application it refers to.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.Applications
{
    public interface ITreeViewItem
    {
        Dictionary<string,string> Descriptions { get;}
        IList<ITreeViewItem> Children { get; }
        IWKApplication WKApplication { get;}
    }
}
