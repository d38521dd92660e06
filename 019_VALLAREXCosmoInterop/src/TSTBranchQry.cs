using System;
using VALLAREX.Cosmo.Interop;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Theme,subject, template Id definition object
    /// </summary>
    /// <remarks>
    /// Used by Query classes 
    /// </remarks>
    [Serializable()]
    public class TSTBranchQry
    {
        /// <summary>
        /// Initialize object(empty)
        /// </summary>
        public TSTBranchQry() { }
        /// <summary>
        /// Defaults to subject, not theme, when the level is never set.
        /// </summary>
        TSTBranch.LevelEnum _level = TSTBranch.LevelEnum.subject;
        /// <summary>
        /// Tree element level
        /// </summary>
        public TSTBranch.LevelEnum Level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>API for database access return the template root id if available</summary>
        /// <remarks>Only used when querying by template name in database => return value from main table strumentomodello.idrootmodello</remarks>
        public string ThemeId;
        /// <summary>Subject Id to select [parent for templates]</summary>
        public string SubjectId;
        /// <summary>Template name, Applies only to leaf [Level=template] of tree (last element)</summary>
        public string TemplateName;
        /// <summary>
        /// Template identkey
        /// </summary>
        /// <remarks>
        /// <para />
        /// If a template identkey is defined, only the identkey in the table [strumentomodello] is used as searching key:
        /// searching works as follows: 
        /// (strumentomodello.idkey = qrydef.templateidentkey) 
        /// or 
        /// <para />
        /// contruct query automatically including all versions ? 
        /// from strumentomodello where (1) identkey IN (2)=>
        /// (1) id_argomento = subject id AND idrootmodello = template root id
        /// (2) Tempate-Ident key, set if linking directly with this identkey
        /// This will exclude all other root ids in current subject 
        /// (if they are not identified by a template  identkey)
        /// </remarks>
        public string TemplateIdentKey;
        /// <summary>
        /// Template identkey
        /// </summary>
        /// <remarks>
        /// <para />
        /// If this identkey array is defined, the query will work as follows: 
        /// contruct query automatically including all versions (only id_argomento = subject id must be set) ? 
        /// from strumentomodello where (1) identkey IN (2)=>
        /// (2) id_argomento = subject id TemplateIdentKey is "null" or  idrootmodello = strumentomodello.idrootmodello for the identkey searched in TemplateIdentKey
        /// <para />
        /// select all versions present with same origin / root id
        /// </remarks>
        public ListString TemplateIdentKeyVerChain;

        /// <summary>
        /// Output data of object
        /// </summary>
        public override string ToString()
        {
            StringBuilder r = new StringBuilder();
            r.Append("Level= " + _level.ToString());
            r.Append(" -ThemeId= " + this.ThemeId);
            r.Append(" -SubjectId= " + this.SubjectId);
            r.Append("- TemplateName= " + this.TemplateName);
            r.Append("- TemplateIdentKey= " + this.TemplateIdentKey);
            return r.ToString();
        }
    }//end class 
}//end namespace
