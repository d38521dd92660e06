/*
 * Holds the rows of a calculation draft in four fixed slots of the inherited List: rates,
 * movements, expenses and errors. The constructor creates the slots, and typed properties reach
 * them through the index constants. Righi flattens the rates, movements and expenses, but not the
 * errors, into one new ArrayList in that order. GetSorted sorts that copy with a comparer chosen
 * by the grouping value. The comparers put ResultItemRata items ahead of ResultItemMS items, and
 * then order by calendar day, activity, work or service code.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Raccoglie tutti gli elementi che compaiono in una bozza calcolo
	/// </summary>
	[Serializable]
	public class RighiBozzaList : ResultItem
	{
		// indici di dichiarazione
		private const int INDEX_RATE = 0;
		/// <summary>
		/// Each index must equal the position of the matching Add call in the constructor, or the
		/// property casts will fail.
		/// </summary>
		private const int INDEX_MOVIM = 1;
		private const int INDEX_SPESE = 2;
		private const int INDEX_ERRORS = 3;

		#region [-- Inner class --]
		/// <summary>
		/// Orders by calendar day only: Date.Date drops the time, so items at 09:00 and 17:00 on
		/// the same day compare equal.
		/// </summary>
		class DateComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object pResultItemMovBase1, object pResultItemMovBase2)
			{
				int ret = 0;
				ResultItemMovBase ResItem1 = (ResultItemMovBase)pResultItemMovBase1;
				ResultItemMovBase ResItem2 = (ResultItemMovBase)pResultItemMovBase2;
				ret = ResItem1.Date.Date.CompareTo(ResItem2.Date.Date);

				return ret;
			}
			#endregion
		}

		class AttLavComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object pResultItemMovBase1, object pResultItemMovBase2)
			{
				int ret = 0;
				ResultItemMovBase ResItem1 = (ResultItemMovBase)pResultItemMovBase1;
				ResultItemMovBase ResItem2 = (ResultItemMovBase)pResultItemMovBase2;
				// Rate items are ordered only among themselves, by day, and always sort ahead of
				// ResultItemMS items.
				if (pResultItemMovBase1 is ResultItemRata && pResultItemMovBase2 is ResultItemRata)
				{
					ret = ResItem1.Date.Date.CompareTo(ResItem2.Date.Date);
				}
				else if (pResultItemMovBase1 is ResultItemRata && pResultItemMovBase2 is ResultItemMS)
				{
					ret = -1;
				}
				else if (pResultItemMovBase1 is ResultItemMS && pResultItemMovBase2 is ResultItemRata)
				{
					ret = 1;
				}
				else
				{
					// Any pair not caught above lands here, so an item that is not a ResultItemMS
					// makes this cast throw InvalidCastException.
					ResultItemMS ResItemMS1 = (ResultItemMS)pResultItemMovBase1;
					ResultItemMS ResItemMS2 = (ResultItemMS)pResultItemMovBase2;

					// attività
					ret = ResItemMS1.AttivitaId.CompareTo(ResItemMS2.AttivitaId);
					// Keys are compared in order: activity, then work, then day. For example,
					// activity 3 against activity 5 gives a negative result whatever the work or
					// the dates.
					if (ret == 0)
					{
						// lavoro
						ret = ResItemMS1.LavoroId.CompareTo(ResItemMS2.LavoroId);
						if (ret == 0)
						{
							// date ms/mov
							ret = ResItemMS1.Date.Date.CompareTo(ResItemMS2.Date.Date);
						}
					}
				}
				return ret;
			}
			#endregion
		}

		class AttPrestComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object pResultItemMovBase1, object pResultItemMovBase2)
			{
				int ret = 0;
				ResultItemMovBase ResItem1 = (ResultItemMovBase)pResultItemMovBase1;
				ResultItemMovBase ResItem2 = (ResultItemMovBase)pResultItemMovBase2;
				if (pResultItemMovBase1 is ResultItemRata && pResultItemMovBase2 is ResultItemRata)
				{
					ret = ResItem1.Date.Date.CompareTo(ResItem2.Date.Date);
				}
				else if (pResultItemMovBase1 is ResultItemRata && pResultItemMovBase2 is ResultItemMS)
				{
					ret = -1;
				}
				else if (pResultItemMovBase1 is ResultItemMS && pResultItemMovBase2 is ResultItemRata)
				{
					ret = 1;
				}
				else
				{
					ResultItemMS ResItemMS1 = (ResultItemMS)pResultItemMovBase1;
					ResultItemMS ResItemMS2 = (ResultItemMS)pResultItemMovBase2;
					// attività
					ret = ResItemMS1.AttivitaId.CompareTo(ResItemMS2.AttivitaId);
					// Same scheme as AttLavComparer, with the service code taking the place of the
					// work id as the second key.
					if (ret == 0)
					{
						// prestazione
						ret = ResItemMS1.CodicePrestazione.CompareTo(ResItemMS2.CodicePrestazione);
						if (ret == 0)
						{
							// date ms/mov
							ret = ResItemMS1.Date.Date.CompareTo(ResItemMS2.Date.Date);
						}
					}
				}
				return ret;
			}
			#endregion
		}

		class AttLavPrestComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object pResultItemMovBase1, object pResultItemMovBase2)
			{
				int ret = 0;
				ResultItemMovBase ResItem1 = (ResultItemMovBase)pResultItemMovBase1;
				ResultItemMovBase ResItem2 = (ResultItemMovBase)pResultItemMovBase2;
				if (pResultItemMovBase1 is ResultItemRata && pResultItemMovBase2 is ResultItemRata)
				{
					ret = ResItem1.Date.Date.CompareTo(ResItem2.Date.Date);
				}
				else if (pResultItemMovBase1 is ResultItemRata && pResultItemMovBase2 is ResultItemMS)
				{
					ret = -1;
				}
				else if (pResultItemMovBase1 is ResultItemMS && pResultItemMovBase2 is ResultItemRata)
				{
					ret = 1;
				}
				else
				{
					ResultItemMS ResItemMS1 = (ResultItemMS)pResultItemMovBase1;
					ResultItemMS ResItemMS2 = (ResultItemMS)pResultItemMovBase2;

					// attività
					ret = ResItemMS1.AttivitaId.CompareTo(ResItemMS2.AttivitaId);
					if (ret == 0)
					{
						// lavoro
						ret = ResItemMS1.LavoroId.CompareTo(ResItemMS2.LavoroId);
						// If either service code is null, ret keeps the work comparison. Two items
						// with equal activity and equal work then compare as 0, and their dates
						// are never checked.
						if (ret == 0 && ResItemMS1.CodicePrestazione != null && ResItemMS2.CodicePrestazione != null)
						{
							// subordinato al fatto che la ms abbia una prestazione
							ret = ResItemMS1.CodicePrestazione.CompareTo(ResItemMS2.CodicePrestazione);
							if (ret == 0)
							{
								ret = ResItemMS1.Date.Date.CompareTo(ResItemMS2.Date.Date);
							}
						}

					}
				}
				return ret;
			}
			#endregion
		}

		#endregion

		public RighiBozzaList()
		{
			// The order of these calls fixes the slot positions that INDEX_RATE through
			// INDEX_ERRORS rely on.
			this.List.Add(new ResultItemRateList());
			this.List.Add(new ResultItemMovimList());
			this.List.Add(new ResultItemSpeseList());
			this.List.Add(new ErrorClassList());
		}

		#region [-- Public properties --]

		/// <summary>
		/// tutti
		/// </summary>
		public int Count
		{
			// Sums only the rates, movements and expenses; error entries are not counted.
			get
			{
				int ret = 0;
				ret += this.Rate.Count;
				ret += this.Movimenti.Count;
				ret += this.Spese.Count;

				return ret;
			}
		}

		public ResultItemRateList Rate
		{
			get { return (ResultItemRateList)List[INDEX_RATE]; }
			// The setter replaces the slot outright. A list of another type would make the typed
			// getters throw on their cast.
			set { this.List[INDEX_RATE] = value; }
		}

		public ResultItemMovimList Movimenti
		{
			get { return (ResultItemMovimList)List[INDEX_MOVIM]; }
			set { this.List[INDEX_MOVIM] = value; }
		}

		public ResultItemSpeseList Spese
		{
			get { return (ResultItemSpeseList)List[INDEX_SPESE]; }
			set { this.List[INDEX_SPESE] = value; }
		}


		public ErrorClassList Errors
		{
			get { return (ErrorClassList)List[INDEX_ERRORS]; }
			set { this.List[INDEX_ERRORS] = value; }
		}

		/// <summary>
		/// Recupera le informazioni dei righi in un ArrayList
		/// </summary>
		public ArrayList Righi
		{
			get
			{
				// Builds a new list on each call, so sorting the result never reorders the stored
				// lists, although the items are the same references.
				ArrayList list = new ArrayList();
				foreach (ResultItemMovBase itm in this.Rate)
				{
					list.Add(itm);
				}
				foreach (ResultItemMovBase itm in this.Movimenti)
				{
					list.Add(itm);
				}
				foreach (ResultItemMovBase itm in this.Spese)
				{
					list.Add(itm);
				}
				return list;
			}
		}

		public ArrayList GetSorted(RaggruppamentoBozzePraticaEnum pRaggruppamento)
		{
			// ArrayList.Sort is not stable, so items the comparer ranks as equal may come out in
			// any relative order.
			ArrayList sorted = this.Righi;
			// attivita1 selects the activity/work ordering. Any grouping value not named here
			// falls through to the plain date order.
			if (pRaggruppamento == RaggruppamentoBozzePraticaEnum.attivita1)
			{
				sorted.Sort(new AttLavComparer());
			}
			else if (pRaggruppamento == RaggruppamentoBozzePraticaEnum.attivitaLavoroPrestazione)
			{
				sorted.Sort(new AttLavPrestComparer());
			}
			else if (pRaggruppamento == RaggruppamentoBozzePraticaEnum.attivitaPrestazione)
			{
				sorted.Sort(new AttPrestComparer());

			}
			else
			{
				sorted.Sort(new DateComparer());
			}
			return sorted;
		}
		#endregion
	}
}
