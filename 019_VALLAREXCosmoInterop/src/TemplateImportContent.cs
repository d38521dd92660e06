using System;
using System.Xml;
using System.Collections;
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// import content
    /// </summary>
    [Serializable()]
	public class TemplateImportContent : TemplateTreeImportContent
	{
        /// <summary>
        /// XML root name
        /// </summary>
        public new const string XML_ROOT = "TemplateImportContent";
        /// <summary>
        /// Initializes object in source type unknown
        /// </summary>
        public TemplateImportContent() { }
        /// <summary>
        /// Initializes object 
        /// </summary>
        public TemplateImportContent(ThemeList.SourceTypeEnum pSourceType): base(pSourceType)
        {
        }

        /// <summary>
        /// Both flags keep their enum default until set and are not written by GetXml.
        /// </summary>
        private TemplateIEExportFlags.ExportDocumentEnum _documentPresent;
        private TemplateIEExportFlags.ExportOperationEnum _operationPresent;

        /// <summary>
        /// List of templates-operations defined
        /// </summary>
        ArrayList _operations = new ArrayList();
        /// <summary>
        /// List of templates-operations defined
        /// </summary>
        public ArrayList Operations
        {
            // Untyped list with only a getter; it is not written by GetXml.
            get { return _operations; }
        }

        /// <summary>
        /// Created with the object and not written by GetXml.
        /// </summary>
        DocumentFileList _documents = new DocumentFileList();
        /// <summary>
        /// List of document files defined
        /// </summary>
        public DocumentFileList Documents
        {
            get { return _documents; }
        }


        #region Document file list definitions

        /// <summary>
        /// Document file definition list
        /// </summary>
        [Serializable()]
        public class DocumentFileList : ArrayList
        {
            /// <summary>
            /// Used to find DocumentFile object by name
            /// </summary>
            public DocumentFile FindByName(string pName)
            {
                DocumentFile ret = null;
                foreach (DocumentFile command in this)
                {
                    // The comparison ignores case, so "A.doc" matches "a.doc"; the first match
                    // wins.
                    if (string.Compare(command.Name, pName, true) == 0)
                    {
                        ret = command;
                        break;
                    }
                }//next
                // Null when no name matches or the list is empty.
                return ret;
            }
        }//end class

        /// <summary>
        /// Define document file import value
        /// </summary>
        [Serializable()]
        public class DocumentFile
            {
            /// <summary>Initialize object</summary>
            public DocumentFile(string pName, string pReference)
            {
                _name = pName;
                _reference = pReference;
            }
            /// <summary>Document file name </summary>
            private string _name;
            /// <summary>Document file name </summary>
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            /// <summary>Document file reference on media disk</summary>
            private string _reference;
            /// <summary>Document file reference</summary>
            public string Reference
            {
                get { return _reference; }
                set { _reference = value; }
            }
            /// <summary>
            /// Untyped list, empty at first, with only a getter.
            /// </summary>
            private ArrayList _documentReference = new ArrayList();
            /// <summary>
            /// List of document type/reference on the media disk to export
            /// </summary>
            public ArrayList DocumentReference
            {
                get { return _documentReference; }
            }
        }//end class
        #endregion


        #region IResultXml Members
        /// <summary>
        /// Result information serialized
        /// Usefull to save import export results / logs
        /// </summary>
        new public XmlNode GetXml(XmlDocument d)
        {
            // Wraps the base output, so the result is TemplateImportContent containing
            // TemplateTreeImportContent containing the theme list.
            XmlNode root = d.CreateElement(XML_ROOT);
            // GetXml here hides the base method with new rather than overriding it, so a call
            // through a TemplateTreeImportContent reference runs the base version and leaves out
            // this outer element.
            root.AppendChild(base.GetXml(d));
            return root;
        }
        #endregion 

        /// <summary>
        /// Document present
        /// </summary>
        public TemplateIEExportFlags.ExportDocumentEnum DocumentPresent
        {
            get { return _documentPresent; }
            set { _documentPresent = value; }
        }
        /// <summary>
        /// Operation present on the signature list of each template in the operations list
        /// </summary>
        public TemplateIEExportFlags.ExportOperationEnum OperationPresent
        {
            get { return _operationPresent; }
            set { _operationPresent = value; }
        }
    }
}
