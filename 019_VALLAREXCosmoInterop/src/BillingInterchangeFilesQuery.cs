using System;

using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Classe di interscambio dell'abstract della fattura (draft)
	/// </summary>
	[Serializable()]  
	public class BillingInterchangeFilesQuery
	{
		/// <summary>
		/// Filter for billing interchange files, by draft row and external id. A null value means
		/// no condition on that field.
		/// </summary>
		private NullableInt _draftRowId = new NullableInt();

		public int? DraftRowId
		{
			get { return _draftRowId.Get(); }
			set { _draftRowId.Set(value); }
		}

        private string _externalId = null;

		/// <summary>
		/// Per ora su abstracts è sempre il draft.IDSystem
		/// </summary>
		public string ExternalId
		{
			set { _externalId=value; }
			get { return _externalId; }
		}
	}
}
