/*
 * Holds one customer-specific pricing customization for a service within a validity period. It
 * stores the service ids, code, description and type; price and discount levels; standard and
 * customized amounts and discounts; the min, max and fixed values and percentages of the selected
 * bracket; a list of customized amounts; flags; and status. The class only stores values and
 * computes nothing. The two dates are the only converted members.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class PersonalizzazioneCliente
	{
		private int _id;
		private int _idanagrafica;
		/// <summary>
		/// An int here, unlike the string customer ids in other interop classes.
		/// </summary>
		private int _idcliente;
		private string _codicelistino;
		private int _idtipotariffa;
		private int _idprestazione;
		private string _codiceprestazione;
		private string _descprestazione;
		private string _tipoprestazione;
		/// <summary>
		/// The price and discount levels are strings here, while ListinoEx keeps them as ints.
		/// </summary>
		private string _livelloprezzo;
		private string _livellosconto;
		private StatusEnum _status;
		/// <summary>
		/// Stored as long and converted through _Date.Get and _Date.Set in the validity properties.
		/// </summary>
		private long _datainizio;
		private long _datafine;
		private bool _appicascaglioni;
		private bool _addebitocliente;
		/// <summary>
		/// The full service object is kept next to the separate IdPrestazione, CodicePrestazione,
		/// DescPrestazione and TipoPrestazione fields. Nothing here keeps them in step.
		/// </summary>
		private PrestazioneSA _prestazione;
		//scaglione selezionato
		private int _idtabellascaglione;
		/// <summary>
		/// Standard amount and discount. The customized values go in _importop and _scontop, so
		/// both can be held side by side.
		/// </summary>
		private decimal _importos;
		private decimal _scontos;
		/// <summary>
		/// The bracket's value limits and fixed value, followed by the matching percentages. No
		/// check here keeps minimum at or below maximum.
		/// </summary>
		private decimal _valoreminimo;
		private decimal _valoremassimo;
		private decimal _valorefisso;
		private decimal _percminima;
		private decimal _percmassima;
		private decimal _percfissa;
		//suolitorio
		private decimal _importop;
		private decimal _scontop;

		/// <summary>
		/// Starts as an empty list, so callers can add amounts directly. The setter may replace it.
		/// </summary>
		private ArrayList _arrayimporti = new ArrayList();

		public DateTime? DataInizioValidita {
			get {return _Date.Get(_datainizio);}
			set {_datainizio = _Date.Set(value);}
		}
		public DateTime? DataFineValidita {
			get {return _Date.Get(_datafine);}
			set {_datafine = _Date.Set(value);}
		}

		public int Id
		{
			get { return _id; }
			set {_id = value;}
		}

		public int IdAnagrafica 
		{
			get { return _idanagrafica; }
			set {_idanagrafica = value;}
		}

		public int IdCliente
		{
			get { return _idcliente; }
			set {_idcliente = value;}
		}

		public string CodiceListino
		{
			get { return _codicelistino; }
			set {_codicelistino = value;}
		}

		public int IdTabellaScaglione
		{
			get { return _idtabellascaglione; }
			set {_idtabellascaglione = value;}
		}

		public int IdTipoTariffa
		{
			get { return _idtipotariffa; }
			set {_idtipotariffa = value;}
		}

		public int IdPrestazione
		{
			get { return _idprestazione; }
			set {_idprestazione = value;}
		}

		public string DescPrestazione
		{
			get { return _descprestazione; }
			set {_descprestazione = value;}
		}

		public string CodicePrestazione
		{
			get { return _codiceprestazione; }
			set {_codiceprestazione = value;}
		}

		public string TipoPrestazione
		{
			get { return _tipoprestazione; }
			set {_tipoprestazione = value;}
		}

		public PrestazioneSA Prestazione {
			get { return _prestazione; }
			set {_prestazione = value;}
		}

		public string LivelloSconto
		{
			get { return _livellosconto; }
			set {_livellosconto = value;}
		}

		public string LivelloPrezzo
		{
			get { return _livelloprezzo; }
			set {_livelloprezzo = value;}
		}

		public decimal ImportoStandard
		{
			get { return _importos; }
			set {_importos = value;}
		}

		public decimal ScontoStandard
		{
			get { return _scontos; }
			set {_scontos = value;}
		}

		public decimal ValoreMinimo
		{
			get { return _valoreminimo; }
			set {_valoreminimo = value;}
		}

		public decimal ValoreMassimo
		{
			get { return _valoremassimo; }
			set {_valoremassimo = value;}
		}

		public decimal ValoreFisso
		{
			get { return _valorefisso; }
			set {_valorefisso = value;}
		}

		public decimal PercMinima
		{
			get { return _percminima; }
			set {_percminima = value;}
		}

		public decimal PercMassima
		{
			get { return _percmassima; }
			set {_percmassima = value;}
		}

		public decimal PercFissa
		{
			get { return _percfissa; }
			set {_percfissa = value;}
		}

		public decimal ImportoPersonalizzato
		{
			get { return _importop; }
			set {_importop = value;}
		}
		public System.Collections.ArrayList ArrayImportiPersonalizzati {
			get{return _arrayimporti;} 
			set{_arrayimporti = value;} 
		}
		public decimal ScontoPersonalizzato
		{
			get { return _scontop; }
			set {_scontop = value;}
		}

		/// <summary>
		/// Backed by _appicascaglioni.
		/// </summary>
		public bool ApplicaScaglioni
		{
			get { return _appicascaglioni; }
			set {_appicascaglioni = value;}
		}

		public bool AddebitoCliente
		{
			get { return _addebitocliente; }
			set {_addebitocliente = value;}
		}

		public StatusEnum Status 
		{
			get	{return _status;}
			set	{_status = value;}
		}

	}
}
