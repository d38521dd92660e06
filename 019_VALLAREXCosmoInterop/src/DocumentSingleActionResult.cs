/*
 * Describes one part of a document action's outcome. Its identity values (id, name, new name,
 * language, group and lock) are stored under string keys in the inherited Id dictionary, with id
 * and group wrapped in NullableInt. Each concrete subclass supplies GetKey, and the constructors
 * assign its string (File, Core, Link, Rename or Elab) to Key. The parameterless constructor seeds
 * every key, while the id constructor used by Link and Elab writes only id and group.
 */
using System;
using System.Text;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public abstract class DocumentSingleActionResult : ResultItem
    {
        private const string KEY_RESULTDETAIL = "resultDetail";
        private const string KEY_ID = "id";
        private const string KEY_NAME = "name";
        private const string KEY_NEWNAME = "newname";
        private const string KEY_LANGUAGEID = "languageId";
        private const string KEY_GROUP = "group";
        private const string KEY_USERLOCK = "lock";
        /// <summary>
        /// Called from the base constructors before the subclass constructor body runs. The
        /// overrides here return constants, so they depend on no subclass state.
        /// </summary>
        protected abstract string GetKey();
        private string XML_KEY = "DocumentSingleActionResult";

        /// <summary>
        /// Seeds all six keys so each getter finds an entry. Id and group start as empty
        /// NullableInt wrappers; name, new name, language and lock start as null.
        /// </summary>
        public DocumentSingleActionResult()
        {
            this.IdList.Add(KEY_ID, new NullableInt());
            this.IdList.Add(KEY_LANGUAGEID, null);
            this.IdList.Add(KEY_NAME, null);
            this.IdList.Add(KEY_NEWNAME, null);
            this.IdList.Add(KEY_GROUP, new NullableInt());
            this.IdList.Add(KEY_USERLOCK, null);
            this.Key = GetKey();
        }
        /// <summary>
        /// This constructor seeds only Id and Group, so their getters find a NullableInt.
        /// </summary>
        public DocumentSingleActionResult(int pIdDocumento)
        {
            // Name, NewName, LanguageId and Lock get no entry here. Their setters still work
            // because each one removes before adding.
            this.Id = pIdDocumento;
            this.Group = null;
            this.Key = this.GetKey();
        }

        /// <summary>
        /// Each set replaces the entry with a new NullableInt wrapper. The getter unwraps it to
        /// int?.
        /// </summary>
        public int? Id
        {
            get { return ((NullableInt)(base.Id[KEY_ID])).Get(); }
            set
            {
                base.Id.Remove(KEY_ID);
                base.Id.Add(KEY_ID, new NullableInt(value));
            }
        }
        public string Name
        {
            get { return ((string)(base.Id[KEY_NAME])); }
            set
            {
                base.Id.Remove(KEY_NAME);
                base.Id.Add(KEY_NAME, value);
            }
        }
        public string LanguageId
        {
            get { return ((string)(base.Id[KEY_LANGUAGEID])); }
            set
            {
                base.Id.Remove(KEY_LANGUAGEID);
                base.Id.Add(KEY_LANGUAGEID, value);
            }
        }
        public string NewName
        {
            get { return ((string)(base.Id[KEY_NEWNAME])); }
            set
            {
                base.Id.Remove(KEY_NEWNAME);
                base.Id.Add(KEY_NEWNAME, value);
            }
        }
        public int? Group
        {
            get { return ((NullableInt)(base.Id[KEY_GROUP])).Get(); }
            set
            {
                base.Id.Remove(KEY_GROUP);
                base.Id.Add(KEY_GROUP, new NullableInt(value));
            }
        }
        /// <summary>
        /// Stored as the interface reference without wrapping. It is null after the parameterless
        /// constructor until assigned.
        /// </summary>
        public IDocumentPropertyLockFields Lock
        {
            get { return (IDocumentPropertyLockFields)base.Id[KEY_USERLOCK]; }
            set
            {
                base.Id.Remove(KEY_USERLOCK);
                base.Id.Add(KEY_USERLOCK, value);
            }
        }

        /// <summary>
        /// Uses the same layout as DocumentActionResult.ToString, except that the last label reads
        /// "resultDetail" while still printing ResultCode. A null Id prints as "id: ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (this.Id != null)
            {
                sb.Append("id: " + this.Id);
            }
            else
            {
                sb.Append("id: " + "");
            }
            sb.Append(", name: " + this.Name +
                        ", languageId = " + this.LanguageId +
                        ", result: " + this.Result +
                        ", resultDetail: " + this.ResultCode
            );

            return sb.ToString();
        }
    }

    /// <summary>
    /// Subclasses differ only in GetKey and a private XML_KEY string. File, Core and Rename use the
    /// parameterless base constructor, which seeds every key.
    /// </summary>
    [Serializable()]
    public class DocumentSingleActionResultFile : DocumentSingleActionResult
    {
        protected override string GetKey()
        {
            return "File";
        }
        private string XML_KEY = "DocumentFileActionResult";
        public DocumentSingleActionResultFile()
        {
        }
    }

    [Serializable()]
    public class DocumentSingleActionResultCore : DocumentSingleActionResult
    {
        protected override string GetKey()
        {
            return "Core";
        }
        private string XML_KEY = "DocumentCoreActionResult";
        public DocumentSingleActionResultCore()
        {
        }
    }

    /// <summary>
    /// Chains to the id constructor, so only the id and group entries exist at first.
    /// </summary>
    [Serializable()]
    public class DocumentSingleActionResultLink : DocumentSingleActionResult
    {
        private string XML_KEY = "DocumentLinkActionResult";
        public DocumentSingleActionResultLink(int pIdDocumento) : base(pIdDocumento)
        {
        }
        protected override string GetKey()
        {
            return "Link";
        }
    }

    [Serializable()]
    public class DocumentSingleActionResultRename : DocumentSingleActionResult
    {
        protected override string GetKey()
        {
            return "Rename";
        }
        private string XML_KEY = "DocumentSingleActionResultRename";
        public DocumentSingleActionResultRename()
        {
        }
    }

    /// <summary>
    /// Adds two codes in the 44000 range and, like Link, chains to the id constructor.
    /// </summary>
    [Serializable()]
    public class DocumentSingleActionResultElab : DocumentSingleActionResult
    {
        public const int ACTION_OPEELAB_NO_FLAG_SELECTED = 44000;
        public const int ACTION_OPEELAB_NO_SOURCEDATA = 44001;

        private string XML_KEY = "DocumentElabActionResult";
        public DocumentSingleActionResultElab(int pIdDocumento) : base(pIdDocumento)
        {
        }
        protected override string GetKey()
        {
            return "Elab";
        }
    }
}
