/*
 * Typed list of PhaseInstance objects on CollectionBase; the indexer casts each element, and Move
 * shifts one element to a new position.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class PhaseInstanceCollection : CollectionBase
	{
		
		public PhaseInstanceCollection() {}

		public PhaseInstance this[int pIndex] {
			get {
				return (PhaseInstance)(this.List[pIndex]);
			}
		}
		
		public PhaseInstance Add(PhaseInstance pPhase) {
			this.List.Add(pPhase);
			return pPhase;
		}
		
		public int AddRange(PhaseInstance[] pPhase)
		{
			int pCount = 0;
			foreach(PhaseInstance p in pPhase) {
				Add(p);
				pCount ++;  
			}
			return pCount;
		}
		
		public void Insert(int pIndex, PhaseInstance pPhase) {
			this.List.Insert(pIndex, pPhase);
		}
		
		/// <summary>
		/// Remove drops the first element equal to the one at pIndexSor, matched by reference
		/// because these classes don't override Equals, then Insert places it at pIndexDest in the
		/// shortened list.
		/// </summary>
		public void Move(int pIndexSor, int pIndexDest)
		{
			PhaseInstance pPhase = new PhaseInstance();
			pPhase = (PhaseInstance)(this.List[pIndexSor]);
			Remove(pPhase);
			Insert(pIndexDest, pPhase) ;
			pPhase = null;			
		}
		
		public void Remove(PhaseInstance pPhase) {
			List.Remove(pPhase);
		}
		
		public bool Contains(PhaseInstance pPhase) {
			return List.Contains(pPhase);
		}
		
		public int IndexOf(PhaseInstance pPhase) {
			return List.IndexOf(pPhase);
		}
	}
}
