using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;

using VALLAREX.DataAccess.Interop;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// This class represents an "activity" or a "task" or a "cost" depending on the
    /// implementing of abstract class.
    /// </summary>
    [Serializable]
    public abstract class ResultItemMS : ResultItemMovBase, IComparable<ResultItemMS>
    {
        #region Const(s)

        /// <summary>
        /// Useful to represent, from point of view of the database, 123/04/56 hh:mm:ss
        /// </summary>
        public const long DATABOZZA = 123456789000000;

        /// <summary>
        /// The key to identify if the record was originated from a movement.
        /// </summary>
        public const string KEY_ORIGINATEDFROMMOVEMENT = "originatedfrommovement";

        /// <summary>
        /// The key to identify the matter unique identifier.
        /// </summary>
        public const string KEY_PRATICAID = "praticaid";

        /// <summary>
        /// The key to identify the matter description.
        /// </summary>
        public const string KEY_PRATICADESC = "praticadesc";

        /// <summary>
        /// The key to identify the activity unique identifier.
        /// </summary>
        public const string KEY_ATTIVITAID = "attivitaid";

        /// <summary>
        /// The key to identify the activity description.
        /// </summary>
        public const string KEY_ATTIVITADESC = "attivitadesc";

        /// <summary>
        /// The key to identify the task unique identifier.
        /// </summary>
        public const string KEY_LAVOROID = "lavoroid";

        /// <summary>
        /// The key to identify the task description.
        /// </summary>
        public const string KEY_LAVORODESC = "lavorodesc";

        /// <summary>
        /// The key to identify the templateid unique identifier.
        /// </summary>
        public const string KEY_TEMPLATEID = "templateid";

        /// <summary>
        /// The key to identify the template description.
        /// </summary>
        public const string KEY_TEMPLATENAME = "templatename";

        /// <summary>
        /// The key to identify the template description.
        /// </summary>
        public const string KEY_TEMPLATEDESC = "templatedesc";

        /// <summary>
        /// The key to identify the activity template unique identifier.
        /// </summary>
        public const string KEY_TEMPLATEACTIVITYID = "templateactivityid";

        /// <summary>
        /// The key to identify the activity template description.
        /// </summary>
        public const string KEY_TEMPLATEACTIVITYDESC = "templateactivitydesc";

        /// <summary>
        /// The key to identify the task template unique identifier.
        /// </summary>
        public const string KEY_TEMPLATETASKID = "templatetaskid";

        /// <summary>
        /// The key to identify the task template description.
        /// </summary>
        public const string KEY_TEMPLATETASKDESC = "templatetaskdesc";

        /// <summary>
        /// The key to identify the template version unique identifier.
        /// </summary>
        public const string KEY_TEMPLATEVER = "templatever";

        /// <summary>
        /// The key to identify the template version description.
        /// </summary>
        public const string KEY_TEMPLATEVERDESC = "templateverdesc";

        /// <summary>
        /// The key to list the movementrif identifier's list
        /// </summary>
        public const string KEY_MOVIMENTORIFIDLIST = "movimentorif";

        /// <summary>
        /// The key to set callExpensesCalculus option
        /// </summary>
        public const string KEY_ACTIONOPTION = "actionoption";

        #endregion

        #region Default constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultItemMS()
        {
            // -1 stands for no matter, activity or task; the nullable wrappers below turn any
            // value of 0 or less into null.
            this.PraticaId = -1;
            this.AttivitaId = -1;
            this.LavoroId = -1;
            this.AttivitaDesc = null;
            this.LavoroDesc = null;
            this.CodicePrestazione = null;
            // Add rather than remove-and-add, because the base constructor stores nothing under
            // this key; a second Add with the same key would fail.
            this.IdList.Add(KEY_QUANTITA, new QuantityObject());
            // The date defaults to the moment of creation, ticks included, so two new items rarely
            // have equal dates.
            this.Date = DateTime.Now;
            this.MovimentoRifId = new ArrayList();
            this.OriginatedFromMovement = false;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets if the record was originated from a movement or not
        /// </summary>
        public bool OriginatedFromMovement
        {
            get { return ((bool)this.IdList[KEY_ORIGINATEDFROMMOVEMENT]); }
            set { this.IdList.Remove(KEY_ORIGINATEDFROMMOVEMENT); this.IdList.Add(KEY_ORIGINATEDFROMMOVEMENT, value); }
        }

        /// <summary>
        /// Gets or sets the matter unique identifier
        /// </summary>
        public int PraticaId
        {
            get { return ((int)this.IdList[KEY_PRATICAID]); }
            set { this.IdList.Remove(KEY_PRATICAID); this.IdList.Add(KEY_PRATICAID, value); }
        }

        /// <summary>
        /// Gets or sets the matter unique identifier. If no matter is associated null
        /// the property equals "-1".
        /// </summary>
        public int? PracticeId
        {
            get 
            {
                int key = PraticaId;
                // Zero and negative ids both read as null, e.g. 0 gives null and 42 gives 42.
                return key <= 0 ? null : (int?)key;
            }
            set
            {
                // Null is stored as -1 so the int-typed PraticaId getter never meets a missing
                // value.
                if (value == null)
                    PraticaId = -1;
                else
                    PraticaId = (int)value;
            }
        }

        /// <summary>
        /// Gets or set the matter descrition
        /// </summary>
        public string PraticaDesc
        {
            get { return ((string)this.IdList[KEY_PRATICADESC]); }
            set { this.IdList.Remove(KEY_PRATICADESC); this.IdList.Add(KEY_PRATICADESC, value); }
        }

        /// <summary>
        /// Gets or sets the activity unique identifier
        /// </summary>
        public int AttivitaId
        {
            get { return ((int)this.IdList[KEY_ATTIVITAID]); }
            set { this.IdList.Remove(KEY_ATTIVITAID); this.IdList.Add(KEY_ATTIVITAID, value); }
        }

        /// <summary>
        /// Gets or sets the activity unique identifier. If no activity is associated null
        /// the property equals "-1".
        /// </summary>
        public int? ActivityId
        {
            get
            {
                int key = AttivitaId;
                // Same mapping as PracticeId: any value of 0 or less means no activity.
                return key <= 0 ? null : (int?)key;
            }
            set
            {
                if (value == null)
                    AttivitaId = -1;
                else
                    AttivitaId = (int)value;
            }
        }
        
        /// <summary>
        /// Gets or set the activity descrition
        /// </summary>
        public string AttivitaDesc
        {
            get { return ((string)this.IdList[KEY_ATTIVITADESC]); }
            set { this.IdList.Remove(KEY_ATTIVITADESC); this.IdList.Add(KEY_ATTIVITADESC, value); }
        }

        /// <summary>
        /// Gets or sets the task unique identifier
        /// </summary>
        public int LavoroId
        {
            get { return ((int)this.IdList[KEY_LAVOROID]); }
            set { this.IdList.Remove(KEY_LAVOROID); this.IdList.Add(KEY_LAVOROID, value); }
        }

        /// <summary>
        /// Gets or sets the task unique identifier. If no task is associated null
        /// the property equals "-1".
        /// </summary>
        public int? TaskId
        {
            get
            {
                int key = LavoroId;
                // Same mapping as PracticeId: any value of 0 or less means no task.
                return key <= 0 ? null : (int?)key;
            }
            set
            {
                if (value == null)
                    LavoroId = -1;
                else
                    LavoroId = (int)value;
            }
        }
        
        /// <summary>
        /// Gets or set the task descrition
        /// </summary>
        public string LavoroDesc
        {
            get { return ((string)this.IdList[KEY_LAVORODESC]); }
            set { this.IdList.Remove(KEY_LAVORODESC); this.IdList.Add(KEY_LAVORODESC, value); }
        }

        /// <summary>
        /// Gets or sets the template unique identifier
        /// </summary>
        public int? TemplateId
        {
            // Template fields are read through IdGet and are not seeded by the constructor, unlike
            // the ids above that are read by direct index.
            get { return ((int?)this.IdGet(KEY_TEMPLATEID)); }
            set { this.IdList.Remove(KEY_TEMPLATEID); this.IdList.Add(KEY_TEMPLATEID, value); }
        }

        /// <summary>
        /// Gets or sets the template name
        /// </summary>
        public string TemplateName
        {
            get { return ((string)this.IdGet(KEY_TEMPLATENAME)); }
            set { this.IdList.Remove(KEY_TEMPLATENAME); this.IdList.Add(KEY_TEMPLATENAME, value); }
        }

        /// <summary>
        /// Gets or sets the activity template unique identifier
        /// </summary>
        public int? TemplateActivityId
        {
            get { return ((int?)this.IdGet(KEY_TEMPLATEACTIVITYID)); }
            set { this.IdList.Remove(KEY_TEMPLATEACTIVITYID); this.IdList.Add(KEY_TEMPLATEACTIVITYID, value); }
        }

        /// <summary>
        /// Gets or sets the task template unique identifier
        /// </summary>
        public int? TemplateTaskId
        {
            get { return ((int?)this.IdGet(KEY_TEMPLATETASKID)); }
            set { this.IdList.Remove(KEY_TEMPLATETASKID); this.IdList.Add(KEY_TEMPLATETASKID, value); }
        }

        /// <summary>
        /// Gets or set the template descrition
        /// </summary>
        public string TemplateDesc
        {
            get { return ((string)this.IdGet(KEY_TEMPLATEDESC)); }
            set { this.IdList.Remove(KEY_TEMPLATEDESC); this.IdList.Add(KEY_TEMPLATEDESC, value); }
        }

        /// <summary>
        /// Gets or set the activity template descrition
        /// </summary>
        public string TemplateActivityDesc
        {
            get { return ((string)this.IdGet(KEY_TEMPLATEACTIVITYDESC)); }
            set { this.IdList.Remove(KEY_TEMPLATEACTIVITYDESC); this.IdList.Add(KEY_TEMPLATEACTIVITYDESC, value); }
        }

        /// <summary>
        /// Gets or set the task template descrition
        /// </summary>
        public string TemplateTaskDesc
        {
            get { return ((string)this.IdGet(KEY_TEMPLATETASKDESC)); }
            set { this.IdList.Remove(KEY_TEMPLATETASKDESC); this.IdList.Add(KEY_TEMPLATETASKDESC, value); }
        }

        /// <summary>
        /// Gets or sets the version unique identifier
        /// </summary>
        public int? TemplateVer
        {
            get { return ((int?)this.IdGet(KEY_TEMPLATEVER)); }
            set { this.IdList.Remove(KEY_TEMPLATEVER); this.IdList.Add(KEY_TEMPLATEVER, value); }
        }

        /// <summary>
        /// Gets or set the version descrition
        /// </summary>
        public string TemplateVerDesc
        {
            get { return ((string)this.IdGet(KEY_TEMPLATEVERDESC)); }
            set { this.IdList.Remove(KEY_TEMPLATEVERDESC); this.IdList.Add(KEY_TEMPLATEVERDESC, value); }
        }

        /// <summary>
        /// Gets or sets the movementRif identifier's list
        /// </summary>
        public ArrayList MovimentoRifId
        {
            get { return ((ArrayList)this.IdList[KEY_MOVIMENTORIFIDLIST]); }
            set { this.IdList.Remove(KEY_MOVIMENTORIFIDLIST); this.IdList.Add(KEY_MOVIMENTORIFIDLIST, value); }
        }

        /// <summary>
        /// Gets or sets the CallExpensesCalculus option
        /// </summary>
        public ActionOption ActionOption
        {
            get { return ((ActionOption)this.IdList[KEY_ACTIONOPTION]); }
            set { this.IdList.Remove(KEY_ACTIONOPTION); this.IdList.Add(KEY_ACTIONOPTION, value); }
        }

        #endregion
        #region IComparable<ResultItemMS> Members

        /// <summary>
        /// Compare two ResultItemMS object instances trough ActivityId
        /// </summary>
        /// <param name="pRi">The ResultItemMS object instance to check against</param>
        /// <returns>The sort ordering</returns>
        public int CompareTo(ResultItemMS pRi)
        {
            // The argument is compared with this item, so sorting gives descending AttivitaId; a
            // null argument throws.
            return (pRi.AttivitaId.CompareTo(this.AttivitaId));
        }

        #endregion

        #region "Specializations"

        /// <summary>
        /// Gets the RowType
        /// </summary>
        public DraftRowTypeEnum TipoRigo
        {
            get
            {
                // Always movexpense for every derived type, because it is not virtual.
                return DraftRowTypeEnum.movexpense;
            }
        }

        #endregion
    }
}
