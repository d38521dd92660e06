using System;
using System.Collections;
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Class to store one or more selected trees
    /// Default:
    /// Export document file:CHECKED
    /// Export document file infos: undefined false
    /// TreeList: empty, GetSourceType: undefined
    /// </summary>
    [Serializable()]
	public class TemplateExportSelection : TemplateIEExportFlags
	{
        /// <summary>
        /// Holds untyped entries, so nothing stops a non-integer id from being added; readers must
        /// cast each element themselves.
        /// </summary>
        ArrayList _templateIdList = new ArrayList();

        /// <summary>
        /// List of integer Id for templates to include in export
        /// Add to this list to include new tempates
        /// </summary>
        public ArrayList TemplateIdList
        {
            // Only a getter: callers add to or clear this same instance, and it is never null.
            get { return _templateIdList; }
        }


        /// <summary>
        /// Starts with an undefined source type; the property has no setter, so the list is filled
        /// in place rather than replaced.
        /// </summary>
        ThemeList _themeList = new ThemeList(ThemeList.SourceTypeEnum.undefined);
        /// <summary>
        /// Theme list exported
        /// </summary>
        /// <remarks>
        /// Can only be one subject at time.
        /// Possibility to replace the subject
        /// (usefull to move a template from one subject to another)
        /// </remarks>
        public ThemeList Tree
        {
            get { return _themeList; }
        }

        /// <summary>
        /// Stays null until a caller assigns a list, so readers must check for null before
        /// searching it.
        /// </summary>
        ExportTreeReferenceList _treeItemList = null;
        /// <summary>
        /// Classification of category export type 
        /// </summary>
        public ExportTreeReferenceList ExportTreeReferences
        {
            get { return _treeItemList; }
            set { _treeItemList = value; }
        }

        /// <summary>
        /// Has no initializer, so it is null until set; look-ups through it need a null check.
        /// </summary>
        ExportTemplateVersionBehaviorList _exportTemplateVersionBehavior;
        /// <summary>
        /// Give behavior if template is already on target repository
        /// </summary>
        public ExportTemplateVersionBehaviorList ExportTemplateVersionBehavior
        {
            get { return _exportTemplateVersionBehavior; }
            set { _exportTemplateVersionBehavior = value; }
        }

        /// <summary>
        /// Classification treeitem list
        /// </summary>
        /// <remarks>
        /// <para />
        ///Items are selected for each tree level (newtheme / ref theme (tree), newsubject / ref subject (tree), template id)
        /// </remarks>
        [Serializable()]
        public class ExportTreeReferenceList : ArrayList
        {
            /// <summary>
            /// Tree item element
            /// </summary>
            [Serializable()]
            public class TreeItem
            {
                /// <summary>
                /// Initialize object
                /// </summary>
                public TreeItem(TSTBranch.LevelEnum pItemType)
                {
                    // Overrides the field default of template, so the level comes from the caller.
                    ItemType = pItemType;
                }
                /// <summary>
                /// Id of tree item selected
                /// </summary>
                public string Id;
                /// <summary>
                /// Studio Id for the tree item
                /// </summary>
                public string IdStudio;
                /// <summary>
                /// Parent Id of tree item selected
                /// </summary>
                public string ParentId;
                /// <summary>
                /// Type of tree item
                /// </summary>
                public TSTBranch.LevelEnum ItemType = TSTBranch.LevelEnum.template;
                /// <summary>
                /// Classification action enum
                /// </summary>
                public enum ExportTreeSelectionEnum
                {
                    /// <summary>
                    /// The default for a new item is no, so a theme or subject is left out until
                    /// one of the other values is chosen.
                    /// </summary>
                    reference,
                    insupd,
                    no
                } ;
                /// <summary>
                /// Tree export action on the tree element selected
                /// Tree element can be: theme, subject (reference or insupd)
                /// </summary>
                public ExportTreeSelectionEnum ExportTreeSelection = ExportTreeSelectionEnum.no;
            }

            /// <summary>
            /// Access item by index
            /// </summary>
            new public TreeItem this[int index]
            {
                // The cast throws InvalidCastException if an element added through the base
                // ArrayList is not a TreeItem.
                get { return (TreeItem)base[index]; }
                set { base[index] = value; }
            }

            /// <summary>
            /// The theme is appended before its Id is set, so the caller fills Id, IdStudio and
            /// ParentId on the returned item.
            /// </summary>
            public TreeItem AddTheme()
            {
                TreeItem item = new TreeItem(TSTBranch.LevelEnum.theme);
                Add(item);
                return item;
            }

            /// <summary>
            /// Same as AddTheme, but the level is subject; ids are still empty when the item is
            /// added.
            /// </summary>
            public TreeItem AddSubject()
            {
                TreeItem item = new TreeItem(TSTBranch.LevelEnum.subject);
                Add(item);
                return item;
            }

            /// <summary>
            /// Search item
            /// </summary>
            /// <param name="pType">Type of item to search</param>
            /// <param name="pId">Id of the item to search</param>
            public TreeItem Search(TSTBranch.LevelEnum pType, string pId)
            {
                TreeItem ret = null;
                // The first match wins; duplicates of the same type and id after it are never
                // returned. Both type and id must match, so a theme and a subject can share an id.
                foreach (TreeItem item in this)
                {
                    if (item.ItemType == pType && item.Id == pId)
                    {
                        ret = item;
                        break;
                    }
                }
                // Null when nothing matches, including when the list is empty.
                return ret;
            }
        }//end class

    }//end class
}//end namespace
