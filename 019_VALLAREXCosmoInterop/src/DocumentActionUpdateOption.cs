/*
 * Adds file, property, container and locking flags, plus an insert mode and a link elab-operation
 * source, to the link options it inherits. All the booleans start false, DocumentInsertOption
 * starts undefined, and UpdateElabOperation4LinkType starts fromData. DocumentActionOption's
 * Action setter overwrites UpdateFile and UpdateProperties for some actions.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class DocumentActionUpdateOption : DocumentActionUpdateOptionLink
    {
        public enum SourceOptionEnum
        {
            input
            , copy
        }

        public enum DocumentInsertOptionEnum
        {
            undefined
            ,versioned
            ,check
            ,replace
        }
        public DocumentInsertOptionEnum DocumentInsertOption = DocumentInsertOptionEnum.undefined;

        public enum UpdateElabOperation4LinkTypeEnum
        {
            fromSourceDoc
            , fromData
        }
        private UpdateElabOperation4LinkTypeEnum _updateElabOperation4LinkType = UpdateElabOperation4LinkTypeEnum.fromData;
        public UpdateElabOperation4LinkTypeEnum UpdateElabOperation4LinkType
        {
            get { return _updateElabOperation4LinkType; }
            set { _updateElabOperation4LinkType = value; }
        }

		public bool UpdateFile = false;
		public bool UpdateProperties = false;
		public bool LinkToContainer = false;
        /// <summary>
        /// This flag is separate from DocumentInsertProperties.LockDocumentOnInsert; setting one
        /// does not change the other.
        /// </summary>
        public bool LockDocumentOnInsert = false;

        public bool FileReplace = false;

		public DocumentActionUpdateOption()
		{
		}

    }
}
