/*
 * An ArrayList of SectionHP items with a typed indexer and a linear search by Id.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for SectionHPList.
    /// </summary>
    [Serializable]
    public class SectionHPList : ArrayList
    {
        public new SectionHP this[int index]
        {
            get { return (SectionHP)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Returns the first section whose Id equals pId, or null when none matches or pId is
        /// negative. The break leaves the loop before ++i runs, so i still points at the match.
        /// </summary>
        public SectionHP Find(int pId)
        {
            bool bTrovato = false;
            int i = 0;
            if (pId >= 0)
            {
                for (i = 0; i < Count && !bTrovato; ++i)
                {
                    if (pId >= 0)
                        if ((this[i].Id == pId))
                        {
                            bTrovato = true;
                            break;
                        }
                }
            }
            if (bTrovato)
                return this[i];
            else
                return null;
        }
    }
}
