using System;
using System.Collections;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// List of query tree items
    /// </summary>
    [Serializable()]
    public class TSTBranchQryList : ArrayList
    {
        /// <summary>
        /// Sort result list using "TSTBranch.LevelEnum" values
        /// </summary>
        public TSTBranchQryList GetSorted()
        {
            // Builds a new list and leaves this one unchanged.
            TSTBranchQryList ret = new TSTBranchQryList();
            foreach (TSTBranchQry tQry in this)
            {
                // Three passes put themes first, then subjects, then templates, so parents come
                // before their children. Items with the same level keep their order, and an item
                // of any other level is dropped.
                if (tQry.Level == TSTBranch.LevelEnum.theme) { ret.Add(tQry); }
            }
            foreach (TSTBranchQry tQry in this)
            {
                if (tQry.Level == TSTBranch.LevelEnum.subject) { ret.Add(tQry); }
            }
            foreach (TSTBranchQry tQry in this)
            {
                if (tQry.Level == TSTBranch.LevelEnum.template) { ret.Add(tQry); }
            }
            return ret;
        }
    }//end class
}//end namespace
