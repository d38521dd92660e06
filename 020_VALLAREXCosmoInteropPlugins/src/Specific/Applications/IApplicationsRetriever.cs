/*
 * Lists the applications that can be referenced, either flat or as a tree, in a given display
 * language.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.Applications
{
    public interface IApplicationsRetriever
    {
        IList<IWKApplication> GetReferentiableApplications(string displayLanguage);

        ITreeViewItem GetApplicationsTreeView(string displayLanguage);
    }
}
