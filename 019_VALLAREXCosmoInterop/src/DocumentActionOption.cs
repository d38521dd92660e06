/*
 * Describes which action to perform on a document and seeds the inherited update flags from it.
 * Setting Action stores the value and gives UpdateFile, UpdateProperties and UpdateElabOperation
 * preset values for the two import-from-wk actions, link and rename; other actions leave the flags
 * as they were. Because the setter overwrites these flags, a caller who wants different flags must
 * set them after Action. An optional extra parameter object is supplied at construction and
 * exposed read-only, and DocumentActionOptionExtraParLinkContainerToContainer is a separate
 * serializable class carrying one GetSubLevel flag.
 */
using System;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class DocumentActionOption : DocumentActionUpdateOption
    {
        public enum ActionEnum
        {
            undefined = 0
            , insertFromImportWk = 1
            , updateFromImportWk = 2
            , link = 3
            , unlink = 4
            , copyAndLink = 5
            , rename = 6
            , insertFromImportStudio = 7
            , updateFromImportStudio = 8
            , linkContainerToContainer = 9
        }

		private ActionEnum _action = ActionEnum.undefined;
        protected object _extraPar = null;
        public ActionEnum Action
        {
            get { return _action; }
            // Example: assigning link gives UpdateFile=false, UpdateProperties=true and
            // UpdateElabOperation=true. Assigning rename afterwards clears all three.
            set
            {
                _action = value;

                // default update option
                switch (_action)
                {
                    case ActionEnum.insertFromImportWk:
                        this.UpdateFile = true;
                        this.UpdateProperties = true;
                        this.UpdateElabOperation = true;
                        break;

                    case ActionEnum.link:
                        this.UpdateFile = false;
                        this.UpdateProperties = true;
                        this.UpdateElabOperation = true;
                        break;

                    case ActionEnum.updateFromImportWk:
                        this.UpdateFile = true;
                        this.UpdateProperties = true;
                        this.UpdateElabOperation = true;
                        break;

                    case ActionEnum.rename:
                        this.UpdateFile = false;
                        this.UpdateProperties = false;
                        this.UpdateElabOperation = false;
                        break;

                    // unlink, copyAndLink and every unlisted value keep whatever flags were
                    // already set, including those left by an earlier Action assignment.
                    case ActionEnum.unlink:
                    case ActionEnum.copyAndLink:
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// True only for linkContainerToContainer; false for every other action, including
        /// undefined.
        /// </summary>
        public bool MultipleAction
        {
            get
            {
                if (this._action == ActionEnum.linkContainerToContainer)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public object ExtraPar
        {
            get { return _extraPar; }
        }

        public DocumentActionOption()
        {
        }
        /// <summary>
        /// ExtraPar has no setter, so outside subclasses, which can write the protected field, this
        /// constructor is the way to supply it.
        /// </summary>
        public DocumentActionOption(object extraPar)
        {
            _extraPar = extraPar;
        }
    }

    [Serializable()]
    public class DocumentActionOptionExtraParLinkContainerToContainer
    {
        private bool _getSubLevel = false;
        public bool GetSubLevel
        {
            get { return _getSubLevel; }
            set { _getSubLevel = value; }
        }
    }
}
