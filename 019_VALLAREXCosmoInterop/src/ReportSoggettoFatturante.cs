/*
 * Two flag sets built on UsageReportBase. Each bool property reads and writes a Hashtable entry
 * under its own key. Each class's IsUsed ORs the flags it considers.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class ReportSoggettoFatturante : UsageReportBase
	{
		/// <summary>
		/// Keys belong to each instance's own Hashtable, so sharing strings with ReportTCR causes
		/// no clash.
		/// </summary>
		private const string KEY_PRACTICE = "practice";
		private const string KEY_OPERATOR = "operator";
		private const string KEY_CONTRACTROW = "contractrow";
		private const string KEY_DRAFT = "draft";
		private const string KEY_CONTRACT = "contract";
		public bool Pratica { get { return GetItemReport(KEY_PRACTICE); } set { SetItemReport(KEY_PRACTICE, value); } }
		public bool Operatori { get { return GetItemReport(KEY_OPERATOR); } set { SetItemReport(KEY_OPERATOR, value); } }
		public bool Rigocontratto { get { return GetItemReport(KEY_CONTRACTROW); } set { SetItemReport(KEY_CONTRACTROW, value); } }
		public bool Contratto { get { return GetItemReport(KEY_CONTRACT); } set { SetItemReport(KEY_CONTRACT, value); } }
		public bool Bozza { get { return GetItemReport(KEY_DRAFT); } set { SetItemReport(KEY_DRAFT, value); } }
		/// <summary>
		/// True when Pratica, Operatori, Rigocontratto or Bozza is set.
		/// </summary>
		public override bool IsUsed { get { return Pratica || Operatori || Rigocontratto || Bozza; } }
	}

	[Serializable]
	public class ReportSoggettoFatturanteSa : UsageReportBase
	{
		/// <summary>
		/// Keys for the three flags, stored in this instance's Hashtable.
		/// </summary>
		private const string KEY_OPENPRACTICE = "openpractice";
		private const string KEY_PRACTICEWMOVEMENTTOTRASFER = "practicewmov2transf";
		private const string KEY_DRAFTWITHMOVEMENTTOTRASFER = "draftwmov2transf";
		public bool OpenPractice{ get { return GetItemReport(KEY_OPENPRACTICE); } set { SetItemReport(KEY_OPENPRACTICE, value); } }
		public bool PracticeWMovsToTrasfer{ get { return GetItemReport(KEY_PRACTICEWMOVEMENTTOTRASFER); } set { SetItemReport(KEY_PRACTICEWMOVEMENTTOTRASFER, value); } }
		public bool DraftWMovsToTrasfer{ get { return GetItemReport(KEY_DRAFTWITHMOVEMENTTOTRASFER); } set { SetItemReport(KEY_DRAFTWITHMOVEMENTTOTRASFER, value); } }
		/// <summary>
		/// True if any of the three flags is set.
		/// </summary>
		public override bool IsUsed { get { return OpenPractice || PracticeWMovsToTrasfer || DraftWMovsToTrasfer; } }
	}
}
