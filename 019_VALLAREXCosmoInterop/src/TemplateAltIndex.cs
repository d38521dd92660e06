/*
 * An alternative index string attached to a template, activity or task position, with its own id
 * and status; the position fields and Clone come from TemplateStructBase.
 */
using System;


namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Clone is not overridden. The inherited binary round trip keeps the runtime type, so cloning
    /// still returns a TemplateAltIndex with its id, status and index copied.
    /// </summary>
    [Serializable]
    public class TemplateAltIndex : TemplateStructBase, ICloneable, ITemplateStructItem
    {

        private int _id;
        private StatusEnum _status;
        private string _altIndex;

        public TemplateAltIndex()
        {
        }


        #region ITemplateStructItem Members

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }

        #endregion

        #region Properties
        public string AltIndex
        {
            get { return _altIndex; }
            set { _altIndex = value; }
        }

        #endregion
    }
}
