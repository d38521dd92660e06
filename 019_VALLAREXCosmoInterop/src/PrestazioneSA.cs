/*
 * Stores one prestazione record with codes, descriptions, flags and a validity range. Strings and
 * bools are plain fields, while the optional integers and the end date go through NullableInt and
 * NullableDatetime wrappers, so those Int32? and DateTime? properties read and write through Get
 * and Set. The start date is kept as ticks in a long. Each lowercase property name matches its
 * field name without the underscore.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Prestazione Studio Associato
	/// </summary>
	[Serializable()]
	public class PrestazioneSA
	{
		private int _id;
		private string _codprestazione;
		private string _codlistino;
		private string _codiceiva;
		private string _descriiva;
		private string _tipoprestazione;
		private string _descritipoprestazione;
		/// <summary>
		/// The wrapper is created when the instance is built, so Get and Set can be called at once;
		/// the same holds for the other NullableInt fields and for _datafinevalidita.
		/// </summary>
		private NullableInt _tipotariffa = new NullableInt();
		private string _descritariffa;
		private string _descrizione;
		/// <summary>
		/// Stored as ticks: datainiziovalidita returns new DateTime(ticks), so an unset value reads
		/// as DateTime.MinValue and DateTimeKind is lost; for example, a Utc date comes back as
		/// Unspecified.
		/// </summary>
		private long _datainiziovalidita;
		private string _segnocontabile;
		private string _tipotrattamento;
		private string _azionesucassa;
		private NullableDatetime _datafinevalidita = new NullableDatetime();
		/// <summary>
		/// The three bool flags start false.
		/// </summary>
		private bool _flagritenuta;
		private bool _addebitocliente;
		private bool _applicascaglioni;
		private NullableInt _idrigatariffario = new NullableInt();
		private string _contropartitacontabile;
		private NullableInt _idtabellascaglioni = new NullableInt();
		private string _contributointegrativo;
		private NullableInt _idraggruppamento = new NullableInt();
		private NullableInt _idraggruppamento1 = new NullableInt();

		/// <summary>
		/// Non-nullable, so it reads 0 until set, unlike the nullable ids further down.
		/// </summary>
		public Int32 id
		{
			get { return _id; }
			set { _id = value; }
		}

		public String codprestazione
		{
			get { return _codprestazione; }
			set { _codprestazione = value; }
		}

		public String codlistino
		{
			get { return _codlistino; }
			set { _codlistino = value; }
		}

		public String codiceiva
		{
			get { return _codiceiva; }
			set { _codiceiva = value; }
		}

		public String descriiva
		{
			get { return _descriiva; }
			set { _descriiva = value; }
		}

		public String tipoprestazione
		{
			get { return _tipoprestazione; }
			set { _tipoprestazione = value; }
		}

		public String descritipoprestazione
		{
			get { return _descritipoprestazione; }
			set { _descritipoprestazione = value; }
		}

		public Int32? tipotariffa
		{
			get { return _tipotariffa.Get(); }
			set { _tipotariffa.Set(value); }
		}

		public String descritariffa
		{
			get { return _descritariffa; }
			set { _descritariffa = value; }
		}

		public String descrizione
		{
			get { return _descrizione; }
			set { _descrizione = value; }
		}

		/// <summary>
		/// The setter keeps only value.Ticks.
		/// </summary>
		public DateTime datainiziovalidita
		{
			get { return new DateTime(_datainiziovalidita); }
			set { _datainiziovalidita = value.Ticks; }
		}

		public String segnocontabile
		{
			get { return _segnocontabile; }
			set { _segnocontabile = value; }
		}

		public String tipotrattamento
		{
			get { return _tipotrattamento; }
			set { _tipotrattamento = value; }
		}

		public String azionesucassa
		{
			get { return _azionesucassa; }
			set { _azionesucassa = value; }
		}

		/// <summary>
		/// Optional end date held in the wrapper, unlike the non-nullable start date above.
		/// </summary>
		public DateTime? datafinevalidita
		{
			get { return _datafinevalidita.Get(); }
			set { _datafinevalidita.Set(value); }
		}

		public Boolean flagritenuta
		{
			get { return _flagritenuta; }
			set { _flagritenuta = value; }
		}

		public Boolean addebitocliente
		{
			get { return _addebitocliente; }
			set { _addebitocliente = value; }
		}

		public Boolean applicascaglioni
		{
			get { return _applicascaglioni; }
			set { _applicascaglioni = value; }
		}

		public Int32? idrigatariffario
		{
			get { return _idrigatariffario.Get(); }
			set { _idrigatariffario.Set(value); }
		}

		public String contropartitacontabile
		{
			get { return _contropartitacontabile; }
			set { _contropartitacontabile = value; }
		}

		public Int32? idtabellascaglioni
		{
			get { return _idtabellascaglioni.Get(); }
			set { _idtabellascaglioni.Set(value); }
		}

		public String contributointegrativo
		{
			get { return _contributointegrativo; }
			set { _contributointegrativo = value; }
		}

		public Int32? idraggruppamento
		{
			get { return _idraggruppamento.Get(); }
			set { _idraggruppamento.Set(value); }
		}

		/// <summary>
		/// idraggruppamento and idraggruppamento1 use separate wrappers, so setting one leaves the
		/// other unchanged.
		/// </summary>
		public Int32? idraggruppamento1
		{
			get { return _idraggruppamento1.Get(); }
			set { _idraggruppamento1.Set(value); }
		}
	}
}
