/*
 * Declares serializable data holders that other code fills and reads. Pratica keeps a practice
 * record's identifiers, texts, dates stored as raw ticks, fee settings, reminder options and three
 * matching groups of totals (consuntivati, stimati, parcellati), and adds one rule,
 * GenerateRateConditionCheck, built from several of those settings. AssScadenze pairs model ids
 * with practice ids. RetNuovaPratica carries an outcome code, a message and a list, and
 * RetNuovaPraticaList finds one by that code. FiltroPraticheQry only collects filter, sort and
 * customer-status choices as values.
 */
using System;
using VALLAREX.Cosmo.Interop;


namespace VALLAREX.Cosmo.Interop {

	/// <summary>
	/// Property bag over private fields. Most setters assign only when the value differs; that
	/// guard just skips a redundant write, and nothing else is raised on change. The constructors
	/// write _idStudio, _idPratica, _nrpratica, _anno and _idSoggFatt, which are not declared in
	/// this class and so come from PraticaBase.
	/// </summary>
	[ Serializable() ]
	public class Pratica : PraticaBase, IGeneraMovimentiPraticaChiusura, IPraticaAgendaAvvisi {

		/// <summary>
		/// A FeeTypeEnum variable defaults to undefined, the member with value 0. Nothing in this
		/// class ties these members to the ONORARIO_* letters; tipoonorario stores a string, not
		/// this enum.
		/// </summary>
		public enum FeeTypeEnum {
			undefined,
			forfait,
			consuntivo,
			inclusoForfaitCumulativo
		}
		/// <summary>
		/// Leaves every field at its initializer. _usernameresp, _titolare, _descr, _idCliente and
		/// _descCliente start as string.Empty, other reference fields start null, numbers start at
		/// 0, and the tick-backed dates read back as DateTime.MinValue.
		/// </summary>
		public Pratica () {		
		}
		#region dati di testata , ma non della tabella
		/// <summary>
		/// Like _titolare, this starts as string.Empty rather than null, and no constructor sets
		/// it.
		/// </summary>
		private string _usernameresp = string.Empty;
		public string usernameresp {
			get {
				return _usernameresp;
			}
			set {
				if ( value != _usernameresp ) {
					_usernameresp = value;
				}
			}
		}

		private string _titolare = string.Empty;
		public string titolare {
			get {
				return _titolare;
			}
			set {
				if ( value != _titolare ) {
					_titolare = value;
				}
			}
		}
		#endregion
		/// <summary>
		/// Delegates to the three-argument overload with no AnnoNr, which in turn passes a null
		/// description.
		/// </summary>
		public Pratica ( string pIdStudio, int id ) : this ( pIdStudio, id, null ) {		}
		public Pratica ( string pIdStudio, int id, AnnoNr yNr ) : this ( pIdStudio, id, yNr, null ) { } 
		/// <summary>
		/// Field initializers run before this body, so a null description replaces the string.Empty
		/// default and Descr then returns null. When yNr is null, the number and year keep the
		/// values PraticaBase gave them; otherwise both are copied from yNr.
		/// </summary>
		public Pratica(string pIdStudio, int id, AnnoNr yNr, string description) {
			_idStudio = pIdStudio;
			_idPratica = id;
			if (yNr != null) {
				_nrpratica = yNr.Nr;
				_anno = yNr.Anno;
			}
			_descr = description;
		}
		/// <summary>
		/// Takes number and year directly and does not set _idPratica, so the id keeps its
		/// inherited value. datainizio is raw ticks stored as given; the datainizio getter passes
		/// it to new DateTime(long), which throws ArgumentOutOfRangeException for a value below
		/// zero or above DateTime.MaxValue.Ticks.
		/// </summary>
		public Pratica ( string pIdStudio, int nr, int anno, string pIdSoggFatt, string descr, long datainizio, string pIdCliente ) {
			_idStudio = pIdStudio;
			_nrpratica = nr;
			_anno = anno;
			_idSoggFatt = pIdSoggFatt;
			_descr = descr;
			_datainizio = datainizio;
			_idCliente = pIdCliente;
		}
		/// <summary>
		/// Same as the seven-argument overload plus the note. The two bodies are written out
		/// separately, so a change to one is not picked up by the other.
		/// </summary>
		public Pratica ( string pIdStudio, int nr, int anno, string pIdSoggFatt, string descr, long datainizio, string pIdCliente, string note ) {
			_idStudio = pIdStudio;
			_nrpratica = nr;
			_anno = anno;
			_idSoggFatt = pIdSoggFatt;
			_descr = descr;
			_datainizio = datainizio;
			_idCliente = pIdCliente;
			_note = note;
		}

		private string _descr = string.Empty;
		public string Descr {
			get {
				return _descr;
			}
			set {
				if ( value != _descr ) {
					_descr = value;
				}
			}
		}

		private string _idCliente = string.Empty;
		public string IdCliente {
			get {
				return _idCliente;
			}
			set {
				if ( value != _idCliente ) {
					_idCliente = value;
				}
			}
		}

		private string _descCliente = string.Empty;
		public string DescCliente {
			get {
				return _descCliente;
			}
			set {
				if ( value != _descCliente ) {
					_descCliente = value;
				}
			}
		}

		private int _idModello;		
		public int IdModello {
			get {
				return _idModello;
			}
			set {
				if ( value != _idModello ) {
					_idModello = value;
				}
			}
		}

		private string _descrmodello;
		public string DescrModello {
			get {
				return _descrmodello;
			}
			set {
				if ( value != _descrmodello ) {
					_descrmodello = value;
				}
			}
		}

		/// <summary>
		/// Only Ticks are stored, so the getter rebuilds a DateTime with Kind Unspecified and a Utc
		/// or Local Kind set here is lost on read. The default of 0 ticks reads back as
		/// DateTime.MinValue, so an unset date cannot be told apart from MinValue.
		/// </summary>
		private long _datainizio;
		public DateTime datainizio {
			get {
				return new DateTime(  _datainizio );
			}
			set {
				if ( value.Ticks != _datainizio ) {
					_datainizio = value.Ticks;
				}
			}
		}

		/// <summary>
		/// Same tick storage as _datainizio: unset reads as DateTime.MinValue.
		/// </summary>
		private long _datafine;
		public DateTime datafine {
			get { 
				return new DateTime( _datafine );
			}
			set {
				if ( value.Ticks != _datafine ) {
					_datafine = value.Ticks;
				}
			}
		}

		/// <summary>
		/// Same tick storage as _datainizio: unset reads as DateTime.MinValue.
		/// </summary>
		private long _scadoperativa;
		public DateTime scadoperativa {
			get {
				return new DateTime( _scadoperativa );
			}
			set {
				if ( value.Ticks != _scadoperativa ) {
					_scadoperativa = value.Ticks;
				}
			}
		}

		/// <summary>
		/// Same tick storage as _datainizio: unset reads as DateTime.MinValue.
		/// </summary>
		private long _scadfiscale;
		public DateTime scadfiscale {
			get {
				return new DateTime( _scadfiscale );
			}
			set {
				if ( value.Ticks != _scadfiscale ) {
					_scadfiscale = value.Ticks;
				}
			}
		}

		private string _idcodiceuic;
		public string idcodiceuic {
			get {
				return _idcodiceuic;
			}
			set {
				if ( value != _idcodiceuic ) {
					_idcodiceuic = value;
				}
			}
		}

		private string _note;
		public string note {
			get {
				return _note;
			}
			set {
				if ( value != _note ) {
					_note = value;
				}
			}
		}

		private string _oggetto;
		public string oggetto {
			get {
				return _oggetto;
			}
			set {
				if ( value != _oggetto ) {
					_oggetto = value;
				}
			}
		}

		private string _mandato;
		public string mandato {
			get {
				return _mandato;
			}
			set {
				if ( value != _mandato ) {
					_mandato = value;
				}
			}
		}

		/// <summary>
		/// Assigns without the equality guard. A numerically equal decimal with a different scale
		/// therefore replaces the stored one, unlike the guarded decimal setters below.
		/// </summary>
		private decimal _onorario;
		public decimal onorario {
			get{
				return _onorario;
			}
			set {
				_onorario = value;
			}
		}

		private string _tipoonorario;
		/// <summary>
		/// These are the letters tipoonorario is compared against, but its setter does not check
		/// them. GenerateRateConditionCheck uses ordinal, case-sensitive string equality with
		/// ONORARIO_FORFAIT, so "f" does not match.
		/// </summary>
		public const string ONORARIO_FORFAIT = "F";
		public const string ONORARIO_CONSUNTIVO = "C";
		public const string ONORARIO_INCLUSOFORFAIT = "I";
		public string tipoonorario {
			get {
				return _tipoonorario;
			}
			set {
				if ( value != _tipoonorario ) {
					_tipoonorario = value;
				}
			}
		}

		private int _perc;
		public int perc {
			get {
				return _perc;
			}
			set {
				if ( value != _perc ) {
					_perc = value;
				}
			}
		}

		private float _totspese;
		#region spese, tempo, costi e ricavi consuntivati

		/// <summary>
		/// Decimal equality ignores scale, so this guard keeps the old representation when the new
		/// value is numerically equal. Storing 1.0m and then 1.00m leaves 1.0m, which shows when
		/// the value is formatted. The same holds for every guarded decimal total below.
		/// </summary>
		private decimal _totalespeseconsuntivate;
		public decimal SpeseConsuntivate {
			get {
				return _totalespeseconsuntivate;
			}
			set {
				if ( value != _totalespeseconsuntivate ) {
					_totalespeseconsuntivate = value;
				}
			}
		}

		private decimal _totalespesenonfatturabiliconsuntivate;
		public decimal SpeseNonFatturabiliConsuntivate {
			get {
				return _totalespesenonfatturabiliconsuntivate;
			}
			set {
				if ( value != _totalespesenonfatturabiliconsuntivate ) {
					_totalespesenonfatturabiliconsuntivate = value;
				}
			}
		}

		// consuntivato
		private long _totaletempoconsuntivato;
		public long TempoConsuntivato {
			get {
				return _totaletempoconsuntivato;
			}
			set {
				if ( value != _totaletempoconsuntivato ) {
					_totaletempoconsuntivato = value;
				}
			}
		}
		private decimal _totalecostoconsuntivato;
		public decimal CostoConsuntivato {
			get {
				return _totalecostoconsuntivato;
			}
			set {
				if ( value != _totalecostoconsuntivato ) {
					_totalecostoconsuntivato = value;
				}
			}
		}
		private decimal _totalericavoconsuntivato;
		public decimal RicavoConsuntivato {
			get {
				return _totalericavoconsuntivato;
			}
			set {
				if ( value != _totalericavoconsuntivato ) {
					_totalericavoconsuntivato = value;
				}
			}
		}
		private decimal _utiledipraticaconsuntivato;
		public decimal UtilediPraticaConsuntivato {
			get {
				return _utiledipraticaconsuntivato;
			}
			set {
				if ( value != _utiledipraticaconsuntivato ) {
					_utiledipraticaconsuntivato = value;
				}
			}
		}
		#endregion

		#region spese, tempo, costi e ricavi stimati
		// stimato
		private long _totaletempostimato;
		public long TempoStimato {
			get {
				return _totaletempostimato;
			}
			set {
				if ( value != _totaletempostimato ) {
					_totaletempostimato = value;
				}
			}
		}
		private decimal _totalespesestimate;
		public decimal SpeseStimate {
			get {
				return _totalespesestimate;
			}
			set {
				if ( value != _totalespesestimate ) {
					_totalespesestimate = value;
				}
			}
		}

		private decimal _totalespesenonfatturabilistimate;
		public decimal SpeseNonFatturabiliStimate {
			get {
				return _totalespesenonfatturabilistimate;
			}
			set {
				if ( value != _totalespesenonfatturabilistimate ) {
					_totalespesenonfatturabilistimate = value;
				}
			}
		}
		private decimal _totalericavostimato;
		public decimal RicavoStimato {
			get {
				return _totalericavostimato;
			}
			set {
				if ( value != _totalericavostimato ) {
					_totalericavostimato = value;
				}
			}
		}
		private decimal _totalecostostimato;
		public decimal CostoStimato {
			get {
				return _totalecostostimato;
			}
			set {
				if ( value != _totalecostostimato ) {
					_totalecostostimato = value;
				}
			}
		}
		private decimal _utiledipraticastimato;
		public decimal UtilediPraticaStimato {
			get {
				return _utiledipraticastimato;
			}
			set {
				if ( value != _utiledipraticastimato ) {
					_utiledipraticastimato = value;
				}
			}
		}
		#endregion

		#region spese, tempo, costi e ricavi parcellati
		// parcellato da movimenti
		private long _totaletempoparcellato;
		public long TempoParcellato {
			get {
				return _totaletempoparcellato;
			}
			set {
				if ( value != _totaletempoparcellato ) {
					_totaletempoparcellato = value;
				}
			}
		}
		private decimal _totalespeseparcellate;
		public decimal SpeseParcellate {
			get {
				return _totalespeseparcellate;
			}
			set {
				if ( value != _totalespeseparcellate ) {
					_totalespeseparcellate = value;
				}
			}
		}

		private decimal _totalespesenonfatturabiliparcellate;
		public decimal SpeseNonFatturabiliParcellate {
			get {
				return _totalespesenonfatturabiliparcellate;
			}
			set {
				if ( value != _totalespesenonfatturabiliparcellate ) {
					_totalespesenonfatturabiliparcellate = value;
				}
			}
		}
		private decimal _totalericavoparcellato;
		public decimal RicavoParcellato {
			get {
				return _totalericavoparcellato;
			}
			set {
				if ( value != _totalericavoparcellato ) {
					_totalericavoparcellato = value;
				}
			}
		}
		private decimal _totalecostoparcellato;
		public decimal CostoParcellato {
			get {
				return _totalecostoparcellato;
			}
			set {
				if ( value != _totalecostoparcellato ) {
					_totalecostoparcellato = value;
				}
			}
		}
		private decimal _utiledipraticaparcellato;
		public decimal UtilediPraticaParcellato {
			get {
				return _utiledipraticaparcellato;
			}
			set {
				if ( value != _utiledipraticaparcellato ) {
					_utiledipraticaparcellato = value;
				}
			}
		}
		#endregion

		private bool _costiricavi;
		public bool Costiricavi {
			get {
				return _costiricavi;
			}
			set {
				if ( value != _costiricavi ) {
					_costiricavi = value;
				}
			}
		}

		private bool _indonorario;
		public bool IndOnorario {
			get {
				return _indonorario;
			}
			set {
				if ( value != _indonorario ) {
					_indonorario = value;
				}
			}
		}

		private string _codprest;
		public string CodPrestazione {
			get {
				return _codprest;
			}
			set {
				if ( value != _codprest ) {
					_codprest = value;
				}
			}
		}

		private string _periodicita;
		public string PeriodicitaParcellazione {
			get { return _periodicita; }
			set {
				if ( value != _periodicita ) {
					_periodicita = value;
				}
			}
		}
		private string _momento;
		public string MomentoParcellazione {
			get { return _momento; }
			set {
				if ( value != _momento ) {
					_momento = value;
				}
			}
		}

		/// <summary>
		/// Starts null, and the setter keeps the caller's list reference without copying, so later
		/// changes to that list show through this property.
		/// </summary>
		private System.Collections.ArrayList _operatoripratiche;
		public System.Collections.ArrayList OperatoriPratiche {
			get { return _operatoripratiche; }
			set {
				_operatoripratiche = value;
			}
		}

		/// <summary>
		/// GenarazioneImpegni, GenerazioneAvviso and GenerazioneEmail are plain flags beside the
		/// day counts GiorniImpegni, GiorniAvviso and GiorniEmail. Nothing here links a flag to its
		/// count or checks that a count is non-negative.
		/// </summary>
		private bool _generaimpegni;
		public bool GenarazioneImpegni {
			get {
				return _generaimpegni;
			}
			set {
				_generaimpegni = value;
			}
		}

		private bool _generaavviso;
		public bool GenerazioneAvviso {
			get {
				return _generaavviso;
			}
			set {
				_generaavviso = value;
			}
		}

		private bool _generaemail;
		public bool GenerazioneEmail {
			get {
				return _generaemail;
			}
			set {
				_generaemail = value;
			}
		}
		private int _giorniavviso;
		public int GiorniAvviso {
			get {
				return _giorniavviso;
			}
			set {
				_giorniavviso = value;
			}
		}
		private int _giorniimpegni;
		public int GiorniImpegni {
			get {
				return _giorniimpegni;
			}
			set {
				_giorniimpegni = value;
			}
		}

		private int _giorniemail;
		public int GiorniEmail {
			get {
				return _giorniemail;
			}
			set {
				_giorniemail = value;
			}
		}

		private float _produttivitastimata;
		private float _produttivitaparcellata;
		private decimal _produttivitaconsuntivata;
		/// <summary>
		/// Reads and writes the decimal consuntivata figure; the stimata and parcellata values are
		/// floats with no property of their own in this class.
		/// </summary>
		public decimal Produttivita {
			get {
				return _produttivitaconsuntivata;
			}
			set {
				if ( value != _produttivitaconsuntivata ) {
					_produttivitaconsuntivata = value;
				}
			}
		}

		/// <summary>
		/// Stored as an int here, while FiltroPraticheQry keeps AnnoFiscale and AnnoFinanziario as
		/// strings, so moving a value between the two needs a conversion.
		/// </summary>
		private int _annofiscale;
		public int AnnoFiscale {
			get {
				return _annofiscale;
			}
			set {
				if ( value != _annofiscale ) {
					_annofiscale = value;
				}
			}
		}
		private int _annofinanziario;
		public int AnnoFinanziario {
			get {
				return _annofinanziario;
			}
			set {
				if ( value != _annofinanziario ) {
					_annofinanziario = value;
				}
			}
		}

		private bool _indicazioneforfait;
		public bool IndicazioneForfait {
			get {
				return _indicazioneforfait;
			}
			set {
				_indicazioneforfait = value;
			}
		}

		private long _dataricdatieconom;
		public DateTime DataRicalcoloDatiEconomici {
			get {
				return new DateTime( _dataricdatieconom );
			}
			set {
				if ( value.Ticks != _dataricdatieconom ) {
					_dataricdatieconom = value.Ticks;
				}
			}
		}

		private bool _rinnovato;
		public bool Rinnovato {
			get {
				return _rinnovato;
			}
			set {
				if ( value != _rinnovato ) {
					_rinnovato = value;
				}
			}
		}

		/// <summary>
		/// Stays 0 until set. Rinnovato is a separate flag, and the setters do not keep the two
		/// consistent.
		/// </summary>
		private int _idpraticarinnovo;
		public int IdPraticaRinnovo {
			get {
				return _idpraticarinnovo;
			}
			set {
				if ( value != _idpraticarinnovo ) {
					_idpraticarinnovo = value;
				}
			}
		}

		private bool _rifatturazione;
		public bool Rifatturazione {
			get {
				return _rifatturazione;
			}
			set {
				if ( value != _rifatturazione ) {
					_rifatturazione = value;
				}
			}
		}
		
		#region gestore azione sulle rate
		/// <summary>
		/// Returns true only when all five tests pass, checked left to right with short-circuit
		/// &amp;&amp;. CodPrestazione must be non-null (an empty string passes).
		/// MomentoParcellazione must differ from string.Empty (null passes, because null !=
		/// string.Empty). PeriodicitaParcellazione must equal exactly "12", IndicazioneForfait must
		/// be true, and tipoonorario must equal ONORARIO_FORFAIT. Example: "P1", "A", "12", true,
		/// "F" gives true; a periodicity of "012" gives false.
		/// </summary>
		public bool GenerateRateConditionCheck() {
			return CodPrestazione != null &&
				MomentoParcellazione != string.Empty &&
					PeriodicitaParcellazione == "12" && 
					IndicazioneForfait &&
					tipoonorario == ONORARIO_FORFAIT;
		}
		#endregion
	
	}



	// tabella legame avvisi impegni email
	[ Serializable() ]
	public class AssScadenze {

		/// <summary>
		/// Model-side ids sit beside the matching practice-side ids and two model descriptions.
		/// Every property is a plain get and set with no check.
		/// </summary>
		private int _idModello;
		private int _idAttModello;
		private int _idLavModello;
		private bool _IsLavoroRif;

		private int _idPratica;
		private int _idAttPratica;
		private int _idLavPratica;

		private string _desAttMod;
		private string _desLavMod;


		public int idModello {
			get { 
				return _idModello;
			}
			set {
				_idModello = value;
			}
		}
		public int idAttModello {
			get {
				return _idAttModello;
			}
			set {
				_idAttModello = value;
			}
		}
		public int idLavModello {
			get {
				return _idLavModello;
			}
			set {
				_idLavModello = value;
			}
		}


		public int idPratica {
			get {
				return _idPratica;
			}
			set {
				_idPratica = value;
			}
		}
		public int idAttPratica {
			get {
				return _idAttPratica;
			}
			set {
				_idAttPratica = value;
			}
		}
		public int idLavPratica {
			get {
				return _idLavPratica;
			}
			set {
				_idLavPratica = value;
			}
		}
		public bool IsLavoroRif {
			get {
				return _IsLavoroRif;
			}
			set {
				_IsLavoroRif = value;
			}
		}
		public string DesAttMod {
			get {
				return _desAttMod;
			}
			set {
				_desAttMod = value;
			}
		}
		public string DesLavMod {
			get {
				return _desLavMod;
			}
			set {
				_desLavMod = value;
			}
		}
		/// <summary>
		/// Arguments map by position: iMod, iAtt and ILav go to the model ids, rif to IsLavoroRif,
		/// iPr, iPra and iprl to the practice ids, datt to DesAttMod and dlav to DesLavMod. There
		/// is no parameterless constructor. Runtime serialization under [Serializable] restores the
		/// fields without calling this one.
		/// </summary>
		public AssScadenze ( int iMod, int iAtt, int ILav, bool rif, int iPr, int iPra, int iprl, string datt, string dlav ) {
			_idModello = iMod;
			_idAttModello = iAtt;
			_idLavModello = ILav;
			_IsLavoroRif = rif;
			_idPratica = iPr; 
			_idAttPratica = iPra;
			_idLavPratica = iprl;
			_desLavMod = dlav;
			_desAttMod = datt;
		}
	}


	/// <summary>
	/// ArrayList subclass whose new indexer casts items to RetNuovaPratica. The cast applies only
	/// when the list is used through this type; through an ArrayList reference, the untyped base
	/// indexer runs. Add and Insert still accept any object, and reading a non-RetNuovaPratica item
	/// through this indexer throws InvalidCastException.
	/// </summary>
	[ Serializable() ]
	public class RetNuovaPraticaList : System.Collections.ArrayList {
		new public RetNuovaPratica this[ int index ] {
			get {
				return ( RetNuovaPratica ) base[ index ];
			}
			set {
				base[ index ] = value;
			}
		}
		/// <summary>
		/// Linear scan that returns the first item whose Result equals pId. It returns null when
		/// pId is negative, the list is empty or nothing matches. break leaves before a++ runs, so
		/// a still indexes the match. Example: with Results 5, 7, 7, Find(7) returns the item at
		/// index 1, and Find(-1) returns null without scanning. A null item reached first throws
		/// NullReferenceException at this[a].Result.
		/// </summary>
		public RetNuovaPratica Find( int pId ) {
			bool trov = false;
			int a = 0;
			if ( pId >= 0 ) {
				for ( ; a < base.Count && ! trov; a++ ) {
					if ( pId >= 0 && this[a].Result == pId ) {
						trov = true;
						break;
					}
				}
			}
			if ( trov ) return this[a];
			return null;
		}
	}
	/// <summary>
	/// Result defaults to 0 and is the value Find matches on. NrPratica and ResultMsg are public
	/// fields with no property wrapper.
	/// </summary>
	[ Serializable() ]
	public class RetNuovaPratica {
		private int _result;
		public int NrPratica;

		public int Result {
			get {
				return _result;
			}
			set {
				_result = value;
			}
		}
		/// <summary>
		/// Each instance gets its own empty list, so ArScad is null only if a caller assigns null
		/// to the public field.
		/// </summary>
		public System.Collections.ArrayList ArScad = new System.Collections.ArrayList();
		
		public string ResultMsg = string.Empty;
	}

	/// <summary>
	/// Holds search criteria as values only. Range bounds such as AnnoDa/AnnoA and
	/// NPraticaDa/NrPraticaA are strings with no parsing or order check. String criteria start as
	/// string.Empty, except AnnoFiscale, AnnoFinanziario and TipoOnorario, which start null.
	/// </summary>
	[ Serializable() ]
	public class FiltroPraticheQry {
		#region properties
		/// <summary>
		/// ListIdPratiche, OperatoriPratiche, CampiOrderBy and DirOrderBy all start null, and their
		/// setters keep the caller's reference.
		/// </summary>
		private System.Collections.ArrayList _ListIdPratiche;
		private System.Collections.ArrayList _OperatoriPratiche;
		private bool _filtroOperatoreAperte = false;
		private bool _filtroOperatoreTutte = false;
		private bool _filtroOperatoreAperteOp = false;
		private bool _filtroOperatoreTutteOp = false;

		#region tipologia pratica
		string _idStudio = string.Empty;
		string _codiceCliente = string.Empty;
		string _idSoggettoFatturante = string.Empty;
		string _idTitolareCostiRicavi = string.Empty;
		string _annoDa = string.Empty;
		string _annoA = string.Empty;
		string _nrPraticaDa = string.Empty;
		string _nrPraticaA = string.Empty;
		string _modelloRiferimento = string.Empty;
		string _idResponsabilePratica = string.Empty;
		string _idOperatorePratica = string.Empty;
		string _idTitolareMandato = string.Empty;
		string _codiceUIC = string.Empty;

		#region flag di filtro sulla stesso 
		bool _inCorso;
		bool _concluse;
		bool _scadenzaOperativaTutte;
		bool _scadenzaOperativaInScadenza;
		bool _scadenzaOperativaScadute;
		bool _scadenzaOperativaNonScadute;
		string _giorniScadenzaOperativa = string.Empty;
		bool _altriFiltriTempoImpiegato;
		bool _altriFiltriTipoOnorario;
		bool _altriFiltriPratichePerdita;
		#endregion

		#region filtro sulla forbicina
		/// <summary>
		/// Each bound is its own NullableDatetime created with the filter, and the matching
		/// DateTime? property reads and writes it through Get and Set.
		/// </summary>
		NullableDatetime _dataInizioDa = new NullableDatetime();
		NullableDatetime _dataInizioA = new NullableDatetime();
		NullableDatetime _dataFineDa = new NullableDatetime();
		NullableDatetime _dataFineA = new NullableDatetime();
		NullableDatetime _dataScadenzaOperativaDa = new NullableDatetime();
		NullableDatetime _dataScadenzaOperativaA = new NullableDatetime();
		NullableDatetime _dataScadenzaNormativaDa = new NullableDatetime();
		NullableDatetime _dataScadenzaNormativaA = new NullableDatetime();
		#endregion

		#endregion

		/// <summary>
		/// Created once per filter. Alias has only a getter, so callers can use this object but
		/// cannot replace it.
		/// </summary>
		AliasForQuery _alias = new AliasForQuery();
		private bool _movimentiDaFatturare;
		private string _annofinanziario;
		private string _annofiscale;
		private bool _dainiziare;
		private string _tipoonorario;

		/// <summary>
		/// Separate lists; nothing here keeps their lengths or element types in step.
		/// </summary>
		private System.Collections.ArrayList _campiorderby;
		private System.Collections.ArrayList _dirorderby;
		private bool _notOperatore;
		private bool _justpractice;

		public System.Collections.ArrayList ListIdPratiche {
			get {
				return _ListIdPratiche;
			}
			set {
				_ListIdPratiche = value;
			}
		}
		public System.Collections.ArrayList OperatoriPratiche {
			get {
				return _OperatoriPratiche;
			}
			set {
				_OperatoriPratiche = value;
			}
		}
		public System.Collections.ArrayList CampiOrderBy {
			get {
				return _campiorderby;
			}
			set { 
				_campiorderby = value;
			}
		}
		public System.Collections.ArrayList DirOrderBy {
			get {
				return _dirorderby;
			}
			set {
				_dirorderby = value;
			}
		}
		public bool FiltroOperatoreAperte {
			get {
				return _filtroOperatoreAperte;
			}
			set {
				if ( value != _filtroOperatoreAperte ) {
					_filtroOperatoreAperte = value;
				}
			}
		}
		public bool FiltroOperatoreTutte {
			get {
				return _filtroOperatoreTutte;
			}
			set {
				if ( value != _filtroOperatoreTutte ) {
					_filtroOperatoreTutte = value;
				}
			}
		}
		public bool NotOperatore {
			get { return _notOperatore; }
			set {
				if ( value != _notOperatore ) {
					_notOperatore = value;
				}
			}
		}
		public bool JustPractice {
			get {
				return _justpractice;
			}
			set {
				if ( value != _justpractice ) {
					_justpractice = value;
				}
			}
		}
		public bool FiltroOperatoreAperteOp {
			get {
				return _filtroOperatoreAperteOp;
			}
			set {
				if ( value != _filtroOperatoreAperteOp ) {
					_filtroOperatoreAperteOp = value;
				}
			}
		}
		public bool FiltroOperatoreTutteOp {
			get {
				return _filtroOperatoreTutteOp;
			}
			set {
				if ( value != _filtroOperatoreTutteOp ) {
					_filtroOperatoreTutteOp = value;
				}
			}
		}

		public string CodiceCliente {
			get {
				return _codiceCliente;
			}
			set {
				if ( value != _codiceCliente ) {
					_codiceCliente = value;
				}
			}
		}
		public string IdStudio {
			get {
				return _idStudio;
			}
			set {
				if ( value != _idStudio ) {
					_idStudio = value;
				}
			}
		}
		public string IdSoggettoFatturante {
			get {
				return _idSoggettoFatturante;
			}
			set {
				if ( value != _idSoggettoFatturante ) {
					_idSoggettoFatturante = value;
				}
			}
		}
		public string IdTitolareCostiRicavi {
			get{
				return _idTitolareCostiRicavi;
			}
			set {
				if ( value != _idTitolareCostiRicavi ) {
					_idTitolareCostiRicavi = value;
				}
			}
		}
		public string AnnoDa {
			get {
				return _annoDa;
			}
			set {
				if ( value != _annoDa ) {
					_annoDa = value;
				}
			}
		}
		public string AnnoA {
			get {
				return _annoA;
			}
			set {
				if ( value != _annoA ) {
					_annoA = value;
				}
			}
		}
		public string NPraticaDa {
			get {
				return _nrPraticaDa;
			}
			set {
				if ( value != _nrPraticaDa ) {
					_nrPraticaDa = value;
				}
			}
		}
		public string NrPraticaA {
			get {
				return _nrPraticaA;
			}
			set {
				if ( value != _nrPraticaA ) {
					_nrPraticaA = value;
				}
			}
		}
		public string ModelloRiferimento {
			get {
				return _modelloRiferimento;
			}
			set {
				if ( value != _modelloRiferimento ) {
					_modelloRiferimento = value;
				}
			}
		}
		public string IdResponsabilePratica {
			get {
				return _idResponsabilePratica;
			}
			set {
				if ( value != _idResponsabilePratica ) {
					_idResponsabilePratica = value;
				}
			}
		}
		public string IdOperatorePratica {
			get {
				return _idOperatorePratica;
			}
			set {
				if ( value != _idOperatorePratica ) {
					_idOperatorePratica = value;
				}
			}
		}
		public string IdTitolareMandato {
			get {
				return _idTitolareMandato;
			}
			set {
				if ( value != _idTitolareMandato ) {
					_idTitolareMandato = value;
				}
			}
		}
		public string CodiceUIC {
			get {
				return _codiceUIC;
			}
			set {
				if ( value != _codiceUIC ) {
					_codiceUIC = value;
				}
			}
		}

		public bool PraticheInCorso {
			get {
				return _inCorso;
			}
			set {
				if ( value != _inCorso ) {
					_inCorso = value;
				}
			}
		}
		public bool PraticheConcluse {
			get {
				return _concluse;
			}
			set {
				if ( value != _concluse ) {
					_concluse = value;
				}
			}
		}
		public bool ScadenzaOperativaInScadenza {
			get {
				return _scadenzaOperativaInScadenza;
			}
			set {
				if ( value != _scadenzaOperativaInScadenza ) {
					_scadenzaOperativaInScadenza = value;
				}
			}
		}
		public bool ScadenzaOperativaNonScadute {
			get {
				return _scadenzaOperativaNonScadute;
			}
			set {
				if ( value != _scadenzaOperativaNonScadute ) {
					_scadenzaOperativaNonScadute = value;
				}
			}
		}
		public bool ScadenzaOperativaScadute {
			get {
				return _scadenzaOperativaScadute;
			}
			set {
				if ( value != _scadenzaOperativaScadute ) {
					_scadenzaOperativaScadute = value;
				}
			}
		}
		public bool ScadenzaOperativaTutte {
			get {
				return _scadenzaOperativaTutte;
			}
			set {
				if ( value != _scadenzaOperativaTutte ) {
					_scadenzaOperativaTutte = value;
				}
			}
		}
		/// <summary>
		/// Day count kept as a string; it is not parsed or validated here.
		/// </summary>
		public string GiorniScadenzaOperativa {
			get {
				return _giorniScadenzaOperativa;
			}
			set {
				if ( value != _giorniScadenzaOperativa ) {
					_giorniScadenzaOperativa = value;
				}
			}
		}

		public DateTime? DataInizioDa {
			get {
				return _dataInizioDa.Get();
			}
			set {
				_dataInizioDa.Set( value);
			}
		}
		public DateTime? DataInizioA {
			get {
				return _dataInizioA.Get();
			}
			set {
				_dataInizioA.Set( value );
			}
		}
		public DateTime? DataFineDa {
			get {
				return _dataFineDa.Get();
			}
			set {
				_dataFineDa.Set( value );
			}
		}
		public DateTime? DataFineA {
			get {
				return _dataFineA.Get();
			}
			set {
				_dataFineA.Set( value );
			}
		}
		public DateTime? DataScadenzaOperativaDa {
			get {
				return _dataScadenzaOperativaDa.Get();
			}
			set {
				_dataScadenzaOperativaDa.Set( value );
			}
		}
		public DateTime? DataScadenzaOperativaA {
			get {
				return _dataScadenzaOperativaA.Get();
			}
			set {
				_dataScadenzaOperativaA.Set( value );
			}
		}
		public DateTime? DataScadenzaNormativaDa {
			get {
				return _dataScadenzaNormativaDa.Get();
			}
			set {
				_dataScadenzaNormativaDa.Set( value );
			}
		}
		public DateTime? DataScadenzaNormativaA {
			get {
				return _dataScadenzaNormativaA.Get();
			}
			set {
				_dataScadenzaNormativaA.Set( value );
			}
		}

		public bool AltriFiltriTempoImpiegato {
			get {
				return _altriFiltriTempoImpiegato;
			}
			set {
				if ( value != _altriFiltriTempoImpiegato ) {
					_altriFiltriTempoImpiegato = value;
				}
			}
		}
		public bool AltriFiltriTipoOnorario {
			get {
				return _altriFiltriTipoOnorario;
			}
			set {
				if ( value != _altriFiltriTipoOnorario ) {
					_altriFiltriTipoOnorario = value;
				}
			}
		}
		public bool AltriFiltriPratichePerdita {
			get {
				return _altriFiltriPratichePerdita;
			}
			set {
				if ( value != _altriFiltriPratichePerdita ) {
					_altriFiltriPratichePerdita = value;
				}
			}
		}
		public AliasForQuery Alias {
			get { return _alias; }
		}
		public bool MovimentiDaFatturare {
			get {
				return _movimentiDaFatturare;
			}
			set {
				if ( value != _movimentiDaFatturare ) {
					_movimentiDaFatturare = value;
				}
			}
		}
		public string AnnoFiscale {
			get {
				return _annofiscale;
			}
			set {
				if ( value != _annofiscale ) {
					_annofiscale = value;
				}
			}
		}
		public string AnnoFinanziario {
			get {
				return _annofinanziario;
			}
			set {
				if ( value != _annofinanziario ) {
					_annofinanziario = value;
				}
			}
		}
		public bool PraticheDaIniziare {
			get {
				return _dainiziare;
			}
			set {
				if ( value != _dainiziare ) {
					_dainiziare = value;
				}
			}
		}
		public string TipoOnorario {
			get {
				return _tipoonorario;
			}
			set {
				if ( value != _tipoonorario ) {
					_tipoonorario = value;
				}
			}
		}
		/// <summary>
		/// The field is set to nothing explicitly; without the initializer it would default to
		/// disabled, the member with value 0.
		/// </summary>
		public enum StatusCustomer { disabled, active, all, nothing };
		private StatusCustomer _statuscustomer = StatusCustomer.nothing;
		public StatusCustomer CustomerStatus {
			get {
				return _statuscustomer;
			}
			set {
				_statuscustomer = value;
			}
		}

		#endregion
	}

}
