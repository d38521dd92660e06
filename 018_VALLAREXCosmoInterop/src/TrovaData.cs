/*
 * Plain serializable bag of values, each kept in a private field behind a get/set property with no
 * checks or side effects; nothing is derived and the fields do not depend on each other.
 */
using System;
namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class TrovaData
	{
		/// <summary>
		/// Explicit numbering keeps Undefined at zero, which is the value TipoOper holds in a new
		/// instance.
		/// </summary>
		public enum TipoOpe
		{
			Undefined		= 0,
			Cosmo			= 1,
			Execution		= 2,
			Web				= 3
		}
		/// <summary>
		/// Sets nothing, so strings start null, ints at 0, Abilitata false and TipoOper Undefined.
		/// </summary>
		public TrovaData()
		{
		}
		// Proprietà
		private TipoOpe	_tipoOper;
		public TipoOpe TipoOper
		{
			get{return _tipoOper;}
			set{_tipoOper = value;}
		}
		private string _applicativo;
		public string Applicativo
		{
			get{return _applicativo;}
			set{_applicativo = value;}
		}
		private string _descrizione;
		public string Descrizione
		{
			get{return _descrizione;}
			set{_descrizione = value;}
		}
		private string _descrizioneVoce;
		public string DescrizioneVoce
		{
			get{return _descrizioneVoce;}
			set{_descrizioneVoce = value;}
		}
		private string _programma;
		public string Programma
		{
			get{return _programma;}
			set{_programma = value;}
		}
		private string _parametriComuni;
		public string ParametriComuni
		{
			get{return _parametriComuni;}
			set{_parametriComuni = value;}
		}
		/// <summary>
		/// NumeroRiga and NumeroColonna are separate fields from Riga and Colonna further down;
		/// setting one pair does not change the other.
		/// </summary>
		private int _numeroRiga;
		public int NumeroRiga
		{
			get{return _numeroRiga;}
			set{_numeroRiga = value;}
		}
		private int _numeroColonna;
		public int NumeroColonna
		{
			get{return _numeroColonna;}
			set{_numeroColonna = value;}
		}
		/// <summary>
		/// Chiave and StringKey are independent strings; neither is computed from the other.
		/// </summary>
		private string _chiave;
		public string Chiave
		{
			get{return _chiave;}
			set{_chiave = value;}
		}						
		/// <summary>
		/// Stored as given; null is accepted here as by every other string property.
		/// </summary>
		private string _codicePagina;
		public string CodicePagina
		{
			get{return _codicePagina;}
			set{_codicePagina = value;}
		}				
		private string _descrApplicativo;
		public string DescrApplicativo
		{
			get{return _descrApplicativo;}
			set{_descrApplicativo = value;}
		}
		private string _comando;
		public string Comando
		{
			get{return _comando;}
			set{_comando = value;}
		}		
		private string _titolo;
		public string Titolo
		{
			get{return _titolo;}
			set{_titolo = value;}
		}
		private string _titoloTabella;
		public string TitoloTabella
		{
			get{return _titoloTabella;}
			set{_titoloTabella = value;}
		}
		/// <summary>
		/// Starts false, so an instance is not Abilitata until the setter is called with true.
		/// </summary>
		private bool _abilitata;
		public bool Abilitata
		{
			get{return _abilitata;}
			set{_abilitata = value;}
		}
		private string _descrizioneEstesa;
		public string DescrizioneEstesa
		{
			get{return _descrizioneEstesa;}
			set{_descrizioneEstesa = value;}
		}
		private string _raggruppamento;
		public string Raggruppamento
		{
			get{return _raggruppamento;}
			set{_raggruppamento = value;}
		}
		// Nuovi
		private int	_tabRaggr;
		/// <summary>
		/// An int, while DescrizioneTabRaggr, Raggruppamento and DescrizioneRaggr are separate
		/// strings not derived from it.
		/// </summary>
		public int TabRaggr
		{
			get{return _tabRaggr;}
			set{_tabRaggr = value;}
		}
		private string _descrizioneTabRaggr;
		public string DescrizioneTabRaggr
		{
			get{return _descrizioneTabRaggr;}
			set{_descrizioneTabRaggr = value;}
		}		
		// Nuovissimi
		private string _sezione;
		public string Sezione
		{
			get{return _sezione;}
			set{_sezione = value;}
		}
		private string _tab;
		public string Tab
		{
			get{return _tab;}
			set{_tab = value;}
		}		
		private int _colonna;
		public int Colonna
		{
			get{return _colonna;}
			set{_colonna = value;}
		}
		private int _riga;
		public int Riga
		{
			get{return _riga;}
			set{_riga = value;}
		}		
		private string _stringKey;
		public string StringKey
		{
			get{return _stringKey;}
			set{_stringKey = value;}
		}		
		private string _descrizioneRaggr;
		public string DescrizioneRaggr
		{
			get{return _descrizioneRaggr;}
			set{_descrizioneRaggr = value;}
		}
	}
}
