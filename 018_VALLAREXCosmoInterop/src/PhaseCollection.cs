/*
 * Typed list of Phase objects built on CollectionBase, with a casting indexer, a range add and an
 * index-based Move.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class PhaseCollection : CollectionBase
	{
		
		public PhaseCollection()
		{
		}
	
		public Phase this[int pIndex]
		{
			get
			{
				return (Phase)(this.List[pIndex]);
			}
		}
		
		public Phase Add(Phase pPhase)
		{
			this.List.Add(pPhase);
			return pPhase;
		}
		
		/// <summary>
		/// Adds the items in array order and returns the count added, which equals the array
		/// length.
		/// </summary>
		public int AddRange(Phase[] pPhase)
		{
			int pCount = 0;
			foreach(Phase p in pPhase)
			{
				Add(p);
				pCount ++;  
			}
			return pCount;
		}
		
		public void Insert(int pIndex, Phase pPhase)
		{
			this.List.Insert(pIndex, pPhase);
		}
		
        /// <summary>
        /// The removed item leaves a gap first, so pIndexDest counts positions in the shortened
        /// list: [A,B,C] with Move(2,0) becomes [A,B] and then [C,A,B].
        /// </summary>
        public void Move(int pIndexSor, int pIndexDest)
        {
            Phase pPhase = new Phase();
            pPhase = (Phase)(this.List[pIndexSor]);
            Remove(pPhase);
            Insert(pIndexDest, pPhase);
            pPhase = null;
        }
		
		public void Remove(Phase pPhase)
		{
			this.List.Remove(pPhase);
		}
		
		public bool Contains(Phase pPhase)
		{
			return List.Contains(pPhase);
		}
		
		public int IndexOf(Phase pPhase)
		{
			return List.IndexOf(pPhase);
		}

	}
}
