using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class RenewalObj {
		public enum TypeObjEnum:int {
			practice 
			,contract
		}
		public enum TypeAlert:int {
			date
			,datewarning
			,nothing
		}
		public enum TypeDoc:int {
			templatePractice
			,templateMod
			,documentPractice
			,documentMod
			,docandtemplateMod
			,docandtemplatePractice
			,nothing
		}
		public enum TypeJobGen:int {
			frompractice
			,fromtemplate
		}

		private string	_username;				// Utente che effettua il Rinnovo
		private int	_idpraticafrom;				// Id dell'oggetto da rinnovare
		private int	_anno;						// Anno a cui rinnovare
		private decimal	_percentuale;			// Percentuale di rivalutazionee
		private string	_arrotondamento;		// Arrotondamento	
		private string	_idcliente;				// Codice Cliente
		private string	_idsf;					// Codice del Soggetto Fatturante
		/// <summary>
		/// Kept as raw long and exposed as long, unlike the DateTime? wrappers used by the other
		/// classes here.
		/// </summary>
		private long	_datarinnovo;			// Data Rinnovo
		private long	_datainizio;			// Data Inizio del nuovo Adempimento
		private bool	_tempocons;				// Riporto dei tempi consuntivi
		private bool	_tempoforf;				// Riporto dei tempi forfettari
		/// <summary>
		/// Defaults to nothing, so no documents or templates are carried over unless a caller sets
		/// this.
		/// </summary>
		private TypeDoc	_docmodello = TypeDoc.nothing;
		/// <summary>
		/// Defaults to nothing, so no alert is set unless a caller chooses one.
		/// </summary>
		private TypeAlert	_avviso = TypeAlert.nothing;
		private TypeObjEnum	_type;				// Type to renew (practice, contract..)
		private string		_periodicita;		// code of frequency (renew contract)
		private string		_momento;			// code of moment [A, A_P]
		private bool		_personalizzazione;	// added personalization (renew contract)
		private bool		_norilevanti;		// Mantenimento righi non rilevanti  (renew contract)
		private TypeJobGen _jobgeneration;		// type of operators generation (renew contract) 
		private int		_modello;			// model of renewal object (renew contract)
		private decimal _importo;				// amount of renewal object (renew contract)
		// key is code of row of the object on which we want to calculate the fees
		private Hashtable	_importirighi = new Hashtable();	

		public Hashtable ImportiRighi{get{return _importirighi;}set{_importirighi = value;}}
		public TypeObjEnum	TipoRinnovo{get{return _type;}set{_type = value;}} 
		public TypeAlert	TipoAvviso{get{return _avviso;}set{_avviso = value;}} 
		public TypeDoc		TipoRiportoDoc{get{return _docmodello;}set{_docmodello = value;}}
		public TypeJobGen   TipoGenLavori {get{return _jobgeneration;}set{_jobgeneration = value;}}
		public bool			MantieniNonRilevanti{get{return _norilevanti;}set{_norilevanti = value;}}
		public decimal		Importo {get{return _importo;}set{_importo = value;}}
		public string Username
		{
			get { return _username; }
			set {_username = value;}
		}
		public int IdPraticaFrom
		{
			get { return _idpraticafrom; }
			set {_idpraticafrom = value;}
		}
		public int Anno
		{
			get { return _anno; }
			set {_anno = value;}
		}
		public int Modello {
			get { return _modello; }
			set {_modello = value;}
		}
		public decimal Percentuale
		{
			get { return _percentuale; }
			set {_percentuale = value;}
		}
		public string Arrotondamento
		{
			get { return _arrotondamento; }
			set {_arrotondamento = value;}
		}
		public string IdCliente
		{
			get { return _idcliente; }
			set {_idcliente = value;}
		}
		public string IdSoggettoFatturante
		{
			get { return _idsf; }
			set {_idsf = value;}
		}
		/// <summary>
		/// Returns the stored long as is, with no conversion to DateTime.
		/// </summary>
		public long DataRinnovo
		{
			get { return _datarinnovo; }
			set {_datarinnovo = value;}
		}
		public long DataInizio
		{
			get { return _datainizio; }
			set {_datainizio = value;}
		}
		public bool RiportaTempoConsuntivo
		{
			get { return _tempocons; }
			set {_tempocons = value;}
		}
		public bool RiportaTempoForfait
		{
			get { return _tempoforf; }
			set {_tempoforf = value;}
		}
		public string Periodicita
		{
			get { return _periodicita; }
			set {_periodicita = value;}
		}
		public string Momento
		{
			get { return _momento; }
			set {_momento = value;}
		}       
		public bool Personalizzazione
		{
			get { return _personalizzazione; }
			set {_personalizzazione = value;}
		}
	}
}
