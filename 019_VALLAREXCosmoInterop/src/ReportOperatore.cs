/*
 * Usage reports built from named boolean flags, each summed up by IsUsed. UsageReportBase keeps
 * the flags in a Hashtable keyed by short strings. Each subclass exposes them as bool properties
 * bound to its own key constants, and IsUsed ORs the flags that subclass considers. ReportTCR
 * covers practices, contracts, drafts and their rows. ReportOperatore adds eight flags held in
 * ordinary fields, so its IsUsed combines both ways of storing flags.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Utils;


namespace VALLAREX.Cosmo.Interop
{
	#region ReportBase
	[System.Serializable]
	public abstract class UsageReportBase : IUsageReport
	{
		/// <summary>
		/// Flag storage keyed by the subclasses' KEY_ constants; a key that was never set counts as
		/// false.
		/// </summary>
		protected Hashtable x = new Hashtable();
		protected Hashtable _flags = new Hashtable();

		#region Single Getter for Report
		/// <summary>
		/// A missing key reads as false; a present value must be a boxed bool, which is what
		/// SetItemReport stores.
		/// </summary>
		public bool GetItemReport(string pKey)
		{
			return x.ContainsKey(pKey) && (Boolean)x[pKey];
		}
		/// <summary>
		/// Remove comes before Add so that setting a key again overwrites it instead of making
		/// Hashtable.Add throw for a duplicate; Remove does nothing when the key is absent.
		/// </summary>
		public void SetItemReport(string pKey, bool pValue)
		{
			x.Remove(pKey);
			x.Add(pKey, pValue);
		}
		/// <summary>
		/// True when any flag the subclass considers is set.
		/// </summary>
		public abstract bool IsUsed { get; }
		#endregion
	}
	#endregion

	#region TCR Reports
	[Serializable]
	public class ReportTCR : UsageReportBase
	{
		/// <summary>
		/// Hashtable keys behind the properties below; each must stay distinct within the class, or
		/// two properties would share one value.
		/// </summary>
		private const string KEY_PRACTICE = "practice";
		private const string KEY_CONTRACT = "contract";
		private const string KEY_CONTRACTROW = "contractrow";
		private const string KEY_DRAFT = "draft";
		private const string KEY_DRAFTROW = "draftrow";
		public bool PraticaTcr { get { return GetItemReport(KEY_PRACTICE); } set { SetItemReport(KEY_PRACTICE,value); } }
		public bool ContrattoTcr { get { return GetItemReport(KEY_CONTRACT); } set { SetItemReport(KEY_CONTRACT,value); } }
		public bool RigoContrattoTcr { get { return GetItemReport(KEY_CONTRACTROW); } set { SetItemReport(KEY_CONTRACTROW,value); } }
		public bool BozzaTcr { get { return GetItemReport(KEY_DRAFT); } set { SetItemReport(KEY_DRAFT,value); } }
		public bool RigoBozzaTcr {get { return GetItemReport(KEY_DRAFTROW); } set { SetItemReport(KEY_DRAFTROW,value); } }
		/// <summary>
		/// True if any of the five TCR flags is set.
		/// </summary>
		public override bool IsUsed { get { return PraticaTcr || ContrattoTcr || RigoContrattoTcr || BozzaTcr || RigoBozzaTcr; } }
	}
	#endregion

	#region Operator Reports
	[Serializable]
	public class ReportOperatore : ReportTCR
	{
		/// <summary>
		/// These flags live in plain fields, not in the inherited Hashtable, so GetItemReport
		/// cannot see them.
		/// </summary>
		private bool _praticheresponsabile;
		private bool _attivitaresponsabile;
		private bool _lavorousername;
		private bool _agenda;
		private bool _pianificazione;
		private bool _report;
		private bool _movimenti;
		private bool _sospesi;
		public bool PraticheResponsabile { get { return _praticheresponsabile; } set { _praticheresponsabile = value; } }
		public bool AttivitaResponsabile { get { return _attivitaresponsabile; } set { _attivitaresponsabile = value; } }
		public bool LavoroUsername { get { return _lavorousername; } set { _lavorousername = value; } }
		public bool Agenda { get { return _agenda; } set { _agenda = value; } }
		public bool Pianificazione { get { return _pianificazione; } set { _pianificazione = value; } }
		public bool Report { get { return _report; } set { _report = value; } }
		public bool Movimenti { get { return _movimenti; } set { _movimenti = value; } }
		public bool Sospesi { get { return _sospesi; } set { _sospesi = value; } }
		/// <summary>
		/// Adds the eight field-backed flags to the TCR flags checked by base.IsUsed.
		/// </summary>
		public override bool IsUsed { get { return base.IsUsed || _praticheresponsabile || _attivitaresponsabile || _lavorousername || _agenda || _pianificazione || _report || _movimenti || _sospesi ; } }
	}
	#endregion
}
