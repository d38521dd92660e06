/*
 * Serializable query whose only member is a private nullable deletion date, kept in a
 * NullableDatetime holder.
 */
using System;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
	[System.Serializable]
	public class ReportSoggettoFatturanteQry
	{
		private NullableDatetime _deletiondate = new NullableDatetime();

		private DateTime? DeletionDate
		{
			get { return _deletiondate.Get(); }
			set { _deletiondate.Set(value); }
		}

		public ReportSoggettoFatturanteQry()
		{
		}
	}
}
