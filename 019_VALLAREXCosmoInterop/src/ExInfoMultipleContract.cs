/*
 * Collects the options for generating multiple contracts: user, operators, practice flag, amount
 * and model. It also has optional renewal data (fulfilments, fee type and responsible codes) and
 * an alias set. Everything is plain storage, with no validation.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class ExInfoMultipleContract
	{
		private string _username;
		/// <summary>
		/// Starts out null, unlike the fulfilments list. Callers must assign a list through
		/// Operatori before adding to it.
		/// </summary>
		private ArrayList _alOperatori;
		private bool _withpractice;
		private decimal _importo;
		private int _idmodello;

		//Datì da valorizzare solo in caso di rinnovo automatico
		private ArrayList _adempimenti = new ArrayList();
		private string _tipoonorario;
		private string _uif;
		private string _resp;
		private string _respuif;
		private bool _chiusura;

		// Alias specifici
		private AliasForEntity _aliasValues = new AliasForEntity();
		/// <summary>
		/// Starts as an empty list, so callers can add to it directly. The setter can still replace
		/// it with another list or with null.
		/// </summary>
		public System.Collections.ArrayList Adempimenti {
			get {return _adempimenti;}
			set {_adempimenti = value;}
		}
		public string Username
		{
			get { return _username; }
			set {_username = value;}
		}
		public System.Collections.ArrayList Operatori {
			get {return _alOperatori;}
			set {_alOperatori = value;}
		}
		public bool WithPractice
		{
			get { return _withpractice; }
			set {_withpractice = value;}
		}
		public decimal Importo
		{
			get { return _importo; }
			set {_importo = value;}
		}
		public int IdModello
		{
			get { return _idmodello; }
			set {_idmodello = value;}
		}
		/// <summary>
		/// Opzionale
		/// </summary>
		public string TipoOnorario
		{
			get { return _tipoonorario; }
			set {_tipoonorario = value;}
		}
		/// <summary>
		/// Opzionale
		/// </summary>
		public string CodiceUIF
		{
			get { return _uif; }
			set {_uif = value;}
		}
		/// <summary>
		/// Opzionale
		/// </summary>
		public string Responsabile
		{
			get { return _resp; }
			set {_resp = value;}
		}
		/// <summary>
		/// Opzionale
		/// </summary>
		public string RespUIF
		{
			get { return _respuif; }
			set {_respuif = value;}
		}
		/// <summary>
		/// Opzionale
		/// </summary>
		public bool ParcellaAChiusura
		{
			get { return _chiusura; }
			set {_chiusura = value;}
		}
		/// <summary>
		/// Read-only. The AliasForEntity instance is created along with this object, so callers
		/// fill it in place and cannot swap it.
		/// </summary>
		public AliasForEntity Alias {
			get {return _aliasValues;}
		}
	}
}
