/*
 * Carries one pratica's profitability figures: the identifiers Id, Nr, Anno and IdCliente, the
 * revenue, theoretical revenue, spese and prestazione-cost totals, TipoOnorario, Descrizione and a
 * Status. Nothing here computes the totals; they are only stored.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class RedditivitaPratica
	{
		/// <summary>
		/// Explicit defaults, so an instance that no query has filled still has a defined status
		/// and query mode.
		/// </summary>
		private StatusEnum _status = StatusEnum.undefined;
		private QrueryStudioEnum _qrystudio = QrueryStudioEnum.all;
		private int _id;

		public QrueryStudioEnum QueryStudio
		{
			get { return _qrystudio; }
			set { _qrystudio = value; }

		}

		public Int32 Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public Int32 Nr
		{
			get { return _nr; }
			set { _nr = value; }
		}

		public Int32 Anno
		{
			get { return _anno; }
			set { _anno = value; }
		}

		public Decimal TotaleRicavo
		{
			get { return _totalericavo; }
			set { _totalericavo = value; }
		}

		public Decimal TotaleRicavoTeorico
		{
			get { return _totalericavoteorico; }
			set { _totalericavoteorico = value; }
		}

		public Decimal TotaleSpese
		{
			get { return _totalespese; }
			set { _totalespese = value; }
		}

		public Decimal TotaleCostoPrestazione
		{
			get { return _totalecostoprestazione; }
			set { _totalecostoprestazione = value; }
		}

		public String TipoOnorario
		{
			get { return _tipoonorario; }
			set { _tipoonorario = value; }
		}

		public String Descrizione
		{
			get { return _descrizione; }
			set { _descrizione = value; }
		}

		public StatusEnum Status
		{
			get { return _status; }
			set { _status = value; }
		}

		#region Campi riservati generati da altre classi
		/// <summary>
		/// The fields that back Nr through IdCliente sit in this region below the properties that
		/// use them; their position has no effect on behaviour.
		/// </summary>
		private Int32 _nr;

		private Int32 _anno;

		private decimal _totalericavoteorico;

		private decimal _totalericavo;

		private decimal _totalespese;

		private decimal _totalecostoprestazione;

		private string _tipoonorario;

		private string _descrizione;

		/// <summary>
		/// IdCliente is a string, unlike the Int32 identifiers Id, Nr and Anno, which start at 0.
		/// </summary>
		private string _idCliente;

		public String IdCliente
		{
			get { return _idCliente; }
			set { _idCliente = value; }
		}
		#endregion
	}
}
