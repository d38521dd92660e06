/*
 * Wraps a ResultItem list of BozzaElab items together with an error list, and filters the items
 * into a new list using each item's own Select test.
 */
using System;
using System.Collections;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class BozzaElabList : ResultItem
	{		
		public ErrorClassList _errors = new ErrorClassList();

		public BozzaElabList() : base()
		{
		}

		public ArrayList Bozze
		{
			get { return this.List; }
		}

		public BozzaElabList Select(BozzaSelection pSelect)
		{
			BozzaElabList ret = new BozzaElabList();
			if (pSelect != null)
			{
				foreach (BozzaElab bel in Bozze)
				{
					bool AddBel = bel.Select(pSelect);
					if (AddBel) ret.Bozze.Add(bel);
				}
			}
			else ret.Bozze.AddRange(this.Bozze);
			return ret;
		}

        /// <summary>
        /// Counts only items that have at least one rata, movimento or spesa, so the result can be
        /// lower than Bozze.Count.
        /// </summary>
        public int Count()
		{
			int count = 0;
			foreach (BozzaElab bel in Bozze)
			{
				if (bel.Rate.Count > 0 || bel.Movimenti.Count > 0 || bel.Spese.Count > 0) count++;
			}
			return count;
		}


        public ErrorClassList Errors
        {
            get { return _errors; }
        }

    }
}
