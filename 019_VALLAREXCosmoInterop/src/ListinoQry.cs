using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class ListinoQry
	{
		private string _studio;

		public String Studio
		{
			get { return _studio; }
			set { _studio = value; }
		}

		private string _codlistino;

		public String CodListino
		{
			get { return _codlistino; }
			set { _codlistino = value; }
		}

		private string _codtariffarioprofessionale;

		public String CodTariffarioProfessionale
		{
			get { return _codtariffarioprofessionale; }
			set { _codtariffarioprofessionale = value; }
		}

		/// <summary>
		/// Starts as false, not null, so AllListini reads false until set.
		/// </summary>
		private NullableBool _allListini = new NullableBool(false);

		/// <summary>
		/// Questa modalità può restituire anche dei listini che non hanno lo studio valorizzato e per i rispettivi codici
		/// hanno più records.
		/// </summary>
		public bool? AllListini
		{
			get { return _allListini.Get(); }
			set { _allListini.Set(value); }
		}

	}
}
