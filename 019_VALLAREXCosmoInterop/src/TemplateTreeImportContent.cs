using System;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Tree import content
    /// </summary>
    [Serializable()]
    public class TemplateTreeImportContent : IResultXml
    {
        /// <summary>
        /// XML root name
        /// </summary>
        public const string XML_ROOT = "TemplateTreeImportContent";
        /// <summary>
        /// Element key used to add "additional information"
        /// </summary>
        public const string EXTPROPKEY_IMPORTTEMPLATE_TREEELEMENT = "EXTPROPKEY_IMPORTTEMPLATE_TREEELEMENT";
        /// <summary>
        /// Initializes object in source type unknown
        /// </summary>
        public TemplateTreeImportContent() { }
        /// <summary>
        /// Initializes object 
        /// </summary>
        public TemplateTreeImportContent(ThemeList.SourceTypeEnum pSourceType)
        {
            // The default constructor skips this line, so ThemeList stays null there and GetXml
            // writes an empty ThemeList element.
            this._themelist = new ThemeList(pSourceType);
        }

        ThemeList _themelist;
        /// <summary>
        /// Child templates list
        /// (excluded subject/theme...)
        /// </summary>
        public ThemeList ThemeList
        {
            get { return _themelist; }
            set { _themelist = value; }
        }

        /// <summary>
        /// List of templates present in export but not in source tree
        /// </summary>
        private System.Collections.ArrayList _templateNotInTree = new System.Collections.ArrayList();

        /// <summary>
        /// List of templates present in export but not in source tree
        /// </summary>
        public System.Collections.ArrayList TemplateNotInTree { get { return _templateNotInTree; } }


        /// <summary>
        /// Set origin "classification"/"thema" of the element
        /// </summary>
        /// <param name="pElement">Element to set the classification</param>
        /// <param name="pClassification">Classification to set, or null to clear it</param>
        static public void SetImportOrigin(IExtendedProps pElement, TemplateIEImportFlags.ClassificationEnum? pClassification)
        {
            // Remove first so Add below cannot hit a duplicate key; passing null just clears the
            // origin.
            pElement.ExtendedProperties.Remove(TemplateTreeImportContent.EXTPROPKEY_IMPORTTEMPLATE_TREEELEMENT);
            if (pClassification.HasValue)
            {
                // The value is stored as the enum itself, and GetImportOrigin later casts it back
                // to that type.
                pElement.ExtendedProperties.Add(TemplateTreeImportContent.EXTPROPKEY_IMPORTTEMPLATE_TREEELEMENT, pClassification.Value);
            }
        }

        /// <summary>
        /// Return origin "classification"/"thema" of the element
        /// </summary>
        static public TemplateIEImportFlags.ClassificationEnum? GetImportOrigin(IExtendedProps pElement)
        {
            // Check the key first so an element with no origin returns null instead of failing the
            // cast.
            if (pElement.ExtendedProperties.ContainsKey(TemplateTreeImportContent.EXTPROPKEY_IMPORTTEMPLATE_TREEELEMENT))
            {
                // Throws InvalidCastException if something else stored a different type under this
                // key.
                return (TemplateIEImportFlags.ClassificationEnum)pElement.ExtendedProperties[TemplateTreeImportContent.EXTPROPKEY_IMPORTTEMPLATE_TREEELEMENT];
            }
            return null;
        }

        #region IResultXml Members
        /// <summary>
        /// Xml data
        /// </summary>
        public virtual XmlNode GetXml(XmlDocument d)
        {
            // A derived class hides XML_ROOT, but this line always uses this class's own constant.
            XmlNode root = d.CreateElement(XML_ROOT);
            if (this._themelist != null)
            {
                root.AppendChild(this._themelist.GetXml(d));
            }
            else
            {
                // Keeps a ThemeList child even when the list is null, so readers get the same
                // shape.
                root.AppendChild(d.CreateElement("ThemeList"));
            }
            return root;
        }
        #endregion
    }
}
