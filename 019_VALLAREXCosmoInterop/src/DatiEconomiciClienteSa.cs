/*
 * Carries economic totals for one anagrafica: TotaleCosto, TotaleRicavo, the two spese totals and
 * three parcellato totals. The values are only stored; nothing here sums them or derives one total
 * from another.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class DatiEconomiciClienteSa
	{
		/// <summary>
		/// The Int32 id defaults to 0 when not set.
		/// </summary>
		private int _idanagrafica;
		/// <summary>
		/// Decimal fields default to 0, so an instance that was never filled reports zero totals,
		/// and a consumer can't tell an unset total from a real zero.
		/// </summary>
		private decimal _totalecosto;
		private decimal _totalericavo;
		private decimal _totalespeserifatturabili;
		private decimal _totalespesenonrifatturabili;
		private decimal _totalericavoparcellato;
		private decimal _totalecostoparcellato;
		private decimal _totalespeserifatturabiliparcellato;

		public Int32 IdAnagrafica
		{
			get { return _idanagrafica; }
			set { _idanagrafica = value; }
		}

		public Decimal TotaleCosto
		{
			get { return _totalecosto; }
			set { _totalecosto = value; }
		}

		public Decimal TotaleRicavo
		{
			get { return _totalericavo; }
			set { _totalericavo = value; }
		}

		public Decimal Totalespeserifatturabili
		{
			get { return _totalespeserifatturabili; }
			set { _totalespeserifatturabili = value; }
		}

		public Decimal Totalespesenonrifatturabili
		{
			get { return _totalespesenonrifatturabili; }
			set { _totalespesenonrifatturabili = value; }
		}

		public Decimal Totalericavoparcellato
		{
			get { return _totalericavoparcellato; }
			set { _totalericavoparcellato = value; }
		}

		public Decimal Totalecostoparcellato
		{
			get { return _totalecostoparcellato; }
			set { _totalecostoparcellato = value; }
		}

		public Decimal Totalespeserifatturabiliparcellato
		{
			get { return _totalespeserifatturabiliparcellato; }
			set { _totalespeserifatturabiliparcellato = value; }
		}
	}
}
