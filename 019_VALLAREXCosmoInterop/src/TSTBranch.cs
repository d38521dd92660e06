using System;
using VALLAREX.Cosmo.Interop;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Tree, Subject and Template (TST) object with branch information
	/// </summary>
	[Serializable()]
	public class TSTBranch
	{
        /// <summary>
        /// Level enum
        /// </summary>
        public enum LevelEnum
        {
            /// <summary>Root theme element</summary>
            theme,
            /// <summary>Subject element</summary>
            subject,
            /// <summary>Template element (leaf)</summary>
            template
        }
        /// <summary>
        /// Embty object
        /// </summary>
		public TSTBranch() { }
        /// <summary>
        /// Empty object
        /// </summary>
        /// <param name="pLevel">Level to initialize this object</param>
        public TSTBranch(LevelEnum pLevel)
        {
            // Without this constructor the level stays subject.
            this._level = pLevel;
        }

        /// <summary>
        /// Only the field that matches the level is meant to be filled; nothing enforces it.
        /// </summary>
        LevelEnum _level = LevelEnum.subject;
        /// <summary>Level in the returned tree</summary>
        public LevelEnum Level
        {
            get { return _level; }
            set { _level = value; }
        }

        Tema _tema;
        /// <summary>Theme definition branch (only if Level==theme)</summary>
        public Tema Theme
        {
            get { return _tema; }
            set { _tema = value; }
        }
        Argomento _subj;
        /// <summary>Subject definition branch (only if Level==subject)</summary>
        public Argomento Subject
        {
            get { return _subj; }
            set { _subj = value; }
        }
        StrutturaModelloPratica.Modello _template;
        /// <summary>Template definition branch (only if Level==template)</summary>
        public StrutturaModelloPratica.Modello Template
        {
            get { return _template; }
            set { _template = value; }
        }
        /// <summary>
        /// Return the TSTBranchQry object defining this branch element
        /// </summary>
        public TSTBranchQry GetQuery()
        {
            TSTBranchQry ret = new TSTBranchQry();
            ret.Level = this.Level;
            // The query is filled only from the field that matches the level; if that field is
            // null, only Level is set.
            switch (this.Level)
            {
                case TSTBranch.LevelEnum.theme:
                    if (this.Theme != null) { ret.ThemeId = this.Theme.Id; }
                    break;
                case TSTBranch.LevelEnum.subject:
                    if (this.Subject != null) { ret.ThemeId = this.Subject.IdTema; ret.SubjectId = this.Subject.Id; }
                    break;
                case TSTBranch.LevelEnum.template:
                    // TemplateIdentKey and TemplateIdentKeyVerChain are never set here.
                    if (this.Template != null) { ret.ThemeId = this.Template.IdTema; ret.SubjectId = this.Template.IdArgomento; ret.TemplateName = this.Template.Nome; }
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Output content of object
        /// </summary>
        public override string ToString()
        {
            StringBuilder r = new StringBuilder();
            r.Append(this.Level.ToString());
            // Every non-null field is printed whatever the level, each after a comma.
            if (this.Theme != null) { r.Append(","); r.Append(this.Theme.Id); }
            if (this.Subject != null) { r.Append(","); r.Append(this.Subject.Id);}
            if (this.Template != null) { r.Append(","); r.Append(this.Template.Nome); }
            return r.ToString();
        }
    }//end class
}//end namespace
