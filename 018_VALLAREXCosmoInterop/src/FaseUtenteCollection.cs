/*
 * Typed list of FaseUtente objects over CollectionBase, adding casts and a Move that reorders an
 * element by removing it and then reinserting it.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class FaseUtenteCollection: CollectionBase	
	{
		
		public FaseUtenteCollection()
		{
		}

		public FaseUtente this[int pIndex]
		{
			get
			{
				return (FaseUtente)(this.List[pIndex]);
			}
		}
		
		public FaseUtente Add(FaseUtente pFase)
		{
			this.List.Add(pFase);
			return pFase;
		}
		
		/// <summary>
		/// Returns how many items were added, which is always the array length; a null array throws
		/// when the loop enumerates it.
		/// </summary>
		public int AddRange(FaseUtente[] pFase)
		{
			int pCount = 0;
			foreach(FaseUtente f in pFase)
			{
				Add(f);
				pCount ++;  
			}
			return pCount;
		}
		
		public void Insert(int pIndex, FaseUtente pFase)
		{
			this.List.Insert(pIndex, pFase);
		}
		
		/// <summary>
		/// The destination index applies after removal: for [A,B,C], Move(0,2) first gives [B,C]
		/// and then [B,C,A].
		/// </summary>
		public void Move(int pIndexSor, int pIndexDest)
		{
			FaseUtente pFase = new FaseUtente();
			pFase = (FaseUtente)(this.List[pIndexSor]);
			Remove(pFase);
			Insert(pIndexDest, pFase) ;
			pFase = null;			
		}
		
		public void Remove(FaseUtente pFase)
		{
			this.List.Remove(pFase);
		}
		
		public bool Contains(FaseUtente pFase)
		{
			return List.Contains(pFase);
		}
		
		public int IndexOf(FaseUtente pFase)
		{
			return List.IndexOf(pFase);
		}


	}

}
