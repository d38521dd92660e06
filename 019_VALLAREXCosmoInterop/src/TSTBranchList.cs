using System;
using System.Collections;
using VALLAREX.Cosmo.Interop;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// List of tree items
    /// </summary>
    [Serializable()]
    public class TSTBranchList : ArrayList
    {
        /// <summary>
        /// Find item in the array by the theme id
        /// </summary>
        public TSTBranch FindTheme(string pThemeId)
        {
            // Returns the first theme entry with this id, or null if there is none.
            TSTBranch ret = null;
            foreach (TSTBranch tb in this)
            {
                // Entries of another level are skipped before Theme is read; a theme entry with a
                // null Theme throws here.
                if (tb.Level == TSTBranch.LevelEnum.theme && tb.Theme.Id == pThemeId)
                {
                    ret = tb;
                    break;
                }
            }//next
            return ret;
        }
        /// <summary>
        /// Find item in the array by the subject id
        /// </summary>
        public TSTBranch FindSubject(string pSubjectId)
        {
            TSTBranch ret = null;
            foreach (TSTBranch tb in this)
            {
                // A subject entry with a null Subject throws here.
                if (tb.Level == TSTBranch.LevelEnum.subject && tb.Subject.Id == pSubjectId)
                {
                    ret = tb;
                    break;
                }
            }//next
            return ret;
        }
        /// <summary>
        /// Find item in the array by a template name
        /// </summary>
        /// <remarks>Items for root id query could contain multiple entries with same name 
        /// (a template could have multiple versions insode same subject, each version will be presnet with the same name
        /// </remarks>
        public ArrayList FindTemplate(string pTemplateName)
        {
            // Returns every match, because versions of one template share a name; the list is
            // empty, never null, when nothing matches.
            ArrayList ret = new ArrayList();
            foreach (TSTBranch tb in this)
            {
                // Template is null-checked here, so a template entry without a Template is simply
                // skipped. The name comparison is case-sensitive.
                if (tb.Level == TSTBranch.LevelEnum.template && tb.Template != null && tb.Template.Nome == pTemplateName)
                {
                    ret.Add(tb);
                }
            }//next
            return ret;
        }

        /// <summary>
        /// split list in sublists depending on their rootId
        /// </summary>
        public static System.Collections.Generic.List<TSTBranchTemplateVersion> SplitByRootId(ArrayList tSTBranchList)
        {
            System.Collections.Generic.List<TSTBranchTemplateVersion> ret = new System.Collections.Generic.List<TSTBranchTemplateVersion>();
            // Entries that are not templates are skipped. Each group takes its subject id and name
            // from the first version it meets.
            foreach (TSTBranch tBranch in tSTBranchList)
            {
                if (tBranch.Level == TSTBranch.LevelEnum.template)
                {
                    System.Collections.Generic.List<TSTBranchTemplateVersion> tFind = ret.FindAll(delegate(TSTBranchTemplateVersion e)
                        {
                            // .Value throws if a template has no version root id.
                            return (e.IdRoot == tBranch.Template.VersionRootId.Value);
                        });
                    TSTBranchTemplateVersion tTVSearch = null;
                    // Each root id should have exactly one group; a second group would mean the
                    // grouping went wrong, and that case throws.
                    if (tFind.Count == 0)
                    {
                        tTVSearch = new TSTBranchTemplateVersion(
                            tBranch.Template.VersionRootId.Value,
                            tBranch.Template.IdArgomento,
                            tBranch.Template.Nome);
                        ret.Add(tTVSearch);
                    }
                    else if (tFind.Count == 1)
                    {
                        tTVSearch = tFind[0];
                    }
                    else
                    {
                        throw new Exception("Found " + tFind.Count + " items for rootid = " + tBranch.Template.VersionRootId);
                    }
                    // Versions are added in input order, so two versions with root 7 end up
                    // together in one group.
                    tTVSearch.List.Add(tBranch);
                }//end if
            }//next
            return ret;
        }


        /// <summary>
        /// Extra data for callers; it is not used by the find methods or ToString.
        /// </summary>
        private System.Collections.Hashtable _extProperties = new System.Collections.Hashtable();
        /// <summary>
        /// Extended property collection
        /// Usefull to save additional information
        /// </summary>
        public System.Collections.Hashtable ExtProperties
        {
            get { return _extProperties; }
        }

        /// <summary>
        /// Output object values
        /// </summary>
        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            foreach (TSTBranch tBranch in this)
            {
                ret.Append(tBranch.ToString());
                ret.Append(Environment.NewLine);
            }
            return ret.ToString();
        }
    }//end class
}//end namespace
