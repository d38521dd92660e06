using System;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// The summary row under a VALLAREXDataGridBisSummary: the SummaryControlContainer of the
	/// VALLAREXDataGridBis line of grids.
	/// </summary>
	public class SummaryBisControlContainer : SummaryControlContainer
	{
		public SummaryBisControlContainer(VALLAREXDataGridBisSummary dgvSum) : base(dgvSum)
		{
			dgvSum.CreateSummary += new EventHandler(dgvSum_CreateSummary);
		}
	}
}
