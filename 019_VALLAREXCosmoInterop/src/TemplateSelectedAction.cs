using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Template actions
    /// </summary>
    [Serializable]
    public class TemplateSelectedAction
    {
        /// <summary>
        /// Tree import action for each template
        /// </summary>
        public enum ActionEnum
	    {
            /// <summary>Not initialized</summary>
            undefined,
            /// <summary>New version of template</summary>
            insert,
            /// <summary>Update the template selected</summary>
            update,
            /// <summary>Insert a new version (of an already present subject)</summary>
            newversion
        };


        /// <summary>
        /// Templates selection list
        /// </summary>
        /// <remarks>
        /// hashtable of 
        /// templatename-value, key=TemplateParam
        /// </remarks>
        Hashtable _templateSelection = new Hashtable();
        /// <summary>
        /// Templates selection list
        /// </summary>
        /// <remarks>
        /// hashtable of 
        /// templatename-value, key=TemplateParam
        /// </remarks>
        public Hashtable TemplateSelection
        {
            // Only a getter: entries are added to this same table, which is never null.
            get { return _templateSelection; }
        }

        /// <summary>
        /// Template import definition (mandatory)
        /// </summary>
        [Serializable()]
        public class TemplateParam
        {
            /// <summary>Template import action</summary>
            public ActionEnum Action;
            /// <summary>
            /// Template Id to update/ create version 
            /// </summary>
            private NullableInt _templateIdToUpdate = new NullableInt();
            /// <summary>
            /// Template Id to update
            /// </summary>
            public int? TemplateIdToUpdate
            {
                // The value is held in a NullableInt field, so null means no target template was
                // chosen.
                get { return this._templateIdToUpdate.Get(); }
                set { this._templateIdToUpdate.Set(value); }
            }
            /// <summary>
            /// Updated template name 
            /// </summary>
            /// <remarks>
            /// The template name can be changed in target dir environment, 
            /// missing in template export file, 
            /// if template name changes in target environment, it can be set here
            /// </remarks>
            public string Name;
            /// <summary>
            /// Version notification dates for new version
            /// </summary>
            public ValidityRange NewVersionDates = new ValidityRange();
            /// <summary>
            /// Id of template to update with the next version
            /// </summary>
            private NullableInt _successiveVersionTemplateId = new NullableInt();
            /// <summary>
            /// Id of template to update with the next version
            /// </summary>
            public int? SuccessiveVersionTemplateId
            {
                // Null when there is no template to follow with the next version.
                get { return this._successiveVersionTemplateId.Get(); }
                set { this._successiveVersionTemplateId.Set(value); }
            }
        }

        /// <summary>
        /// Tree action definition
        /// </summary>
        [Serializable]
        public class TreeParam
        {
            /// <summary>
            /// Untyped list; the Links summary and the LinkDefinitions class suggest its entries,
            /// but nothing enforces it.
            /// </summary>
            ArrayList _links = new ArrayList();
            /// <summary>Links of the templates selected</summary>
            public ArrayList Links
            {
                get { return _links; }
            }
            ArrayList _themeList = new ArrayList();
            /// <summary>List of theme, with action and new theme name</summary>
            public ArrayList ThemeList
            {
                get { return _themeList; }
            }
            ArrayList _subjectList = new ArrayList();
            /// <summary>List of subject, with action, (theme to be linked to in case of create),  and new subject name</summary>
            public ArrayList SubjectList
            {
                get { return _subjectList; }
            }


            /// <summary>
            /// Link
            /// </summary>
            [Serializable]
            public class LinkDefinitions
            {
                /// <summary>Area</summary>
                public string TemplateName;
                /// <summary>Template Id</summary>
                public int TemplateId;
                /// <summary>Theme action</summary>
                public Import.ClassifDefinitions.UsageEnum ThemeAction;
                /// <summary>Subject Id (could be new => StudioCommander3)</summary>
                public string SubjectId;
                /// <summary>Subject action</summary>
                public Import.ClassifDefinitions.UsageEnum SubjectAction;
                /// <summary>Theme Id (could be new => StudioCommander3)</summary>
                public string ThemeId;
            }

        }
        
        /// <summary>
        /// Defaults to false, so documents are not forced unless a caller sets this.
        /// </summary>
        bool _importDocuments;
        /// <summary>
        /// Force import of documents
        /// </summary>
        public bool ImportDocuments
        {
            get { return _importDocuments; }
            set { _importDocuments = value; }
        }

        /// <summary>
        /// Created with the object and has no setter, so it is never null.
        /// </summary>
        private TreeParam _treeParamDefinition = new TreeParam();
        /// <summary>
        /// Definition of how the templates selected will be inserted in the tree
        /// </summary>
        public TreeParam TreeParamDefinition
        {
            get { return _treeParamDefinition; }
        }

    }//end class
}//end namespace
