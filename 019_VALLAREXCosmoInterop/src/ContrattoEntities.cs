/*
 * Defines serializable data holders for contracts, contract rows and adempimento queries; they
 * store values, and the only behaviour is one display format. Dates are kept as tick counts behind
 * DateTime properties. Optional filters sit in Nullable helper objects behind nullable properties.
 * Alias strings live in an AliasForEntity instance that each object owns. RigoContratto builds on
 * the abstract RigoContrattoBase, which supplies the contract id, adempimento id, type and alias
 * storage, while Contratto and QryAdempimento stand alone.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	#region RigoContratto
	
	/// <summary>
	/// Abstract with a protected constructor, so instances exist only as derived types such as
	/// RigoContratto; it holds the identifiers those types share.
	/// </summary>
	[Serializable]
	public abstract class RigoContrattoBase
	{
		protected RigoContrattoBase(){}
		
		private int _idcontratto;
		private int _idadempimento;
		private string _tipo;
		/// <summary>
		/// Lower camel case, unlike the other properties; C# member names are case-sensitive, so
		/// callers must write idContratto exactly.
		/// </summary>
		public int idContratto
		{
			get{ return _idcontratto; }
			set{ _idcontratto = value; }
		}
		
		public int IdAdempimento
		{
			get { return _idadempimento; }
			set { _idadempimento = value; }
		}
		
		public string Tipo
		{
			get { return _tipo; }
			set { _tipo = value; }
		}
		
		/// <summary>
		/// Created once per instance and exposed without a setter, so callers change alias values
		/// through this object rather than replacing it.
		/// </summary>
		private AliasForEntity _aliasValues = new AliasForEntity();
		public AliasForEntity Alias
		{
			get{ return _aliasValues; }
		}
	}
	
	/// <summary>
	/// Concrete contract row: economic settings, billing subjects, flags and day counts for
	/// generated items, plus a Status value.
	/// </summary>
	[Serializable]
	public class RigoContratto : RigoContrattoBase
	{
		public RigoContratto(){}
		
		#region collections
		
		/// <summary>
		/// The ArrayList is untyped, so elements are not checked on add. The setter lets the whole
		/// list be replaced, including with null, so readers should not assume a non-null list.
		/// </summary>
		private ArrayList _alOperatori = new ArrayList();
		public ArrayList Operatori
		{
			get{ return _alOperatori; }
			set{ _alOperatori = value; }
		}
		
		#endregion
		
		private string _idcliente;
		public string IdCliente
		{
			get { return _idcliente; }
			set { _idcliente = value; }
		}
			
		private int _idmodello;
		public int IdModello
		{
			get { return _idmodello; }
			set { _idmodello = value; }
		}
	
		private string _modellolettera;
		public string ModelloLettera
		{
			get { return _modellolettera; }
			set { _modellolettera = value; }
		}

		private int _idpratica;
		public int IdPratica
		{
			get { return _idpratica; }
			set { _idpratica = value; }
		}
			
		private string _idsoggettofatturante;
		public string IdSoggettoFatturante
		{
			get { return _idsoggettofatturante; }
			set { _idsoggettofatturante = value; }
		}
			
		private string _idtitolarecostiricavi;
		public string IdTitolareCostiRicavi
		{
			get { return _idtitolarecostiricavi; }
			set{ _idtitolarecostiricavi = value; }
		}
		
		private string _idresponsabile;
		public string IdResponsabile
		{
			get { return _idresponsabile; }
			set { _idresponsabile = value; }
		}
		
		private bool _personalizzacr;
		public bool PersonalizzaCostiRicaviOp
		{
			get { return _personalizzacr; }
			set { _personalizzacr = value; }
		}
		
		private bool _consentiindicazione;
		public bool IndicazioneOnorarioMovimenti
		{
			get{ return _consentiindicazione; }
			set{ _consentiindicazione = value; }
		}
		
		/// <summary>
		/// Stored as a tick count rather than a DateTime. The setter keeps only value.Ticks, so
		/// DateTimeKind is dropped and the getter always returns Kind Unspecified. An instance
		/// whose value was never assigned reads 0 ticks, which is DateTime.MinValue.
		/// </summary>
		private long _datainizio;
		public DateTime DataInizio
		{
			get
			{
				return new DateTime(_datainizio);
			}
			set
			{
				_datainizio = value.Ticks;
			}
		}
			
		/// <summary>
		/// Same tick storage as DataInizio; nothing here ties DataFine to DataInizio, so an end
		/// before the start is accepted.
		/// </summary>
		private long _datafine;
		public DateTime DataFine
		{
			get
			{
				return new DateTime(_datafine);
			}
			set
			{
				_datafine = value.Ticks;
			}
		}
		
		private string _username;
		public string Username
		{
			get { return _username; }
			set { _username = value; }
		}
		
		private string _tipoonorario;
		public string TipoOnorario
		{
			get { return _tipoonorario; }
			set { _tipoonorario = value; }
		}
		
		/// <summary>
		/// A decimal, so amounts keep exact base-ten values with no binary floating-point rounding.
		/// </summary>
		private decimal _onorario;
		public decimal Onorario
		{
			get { return _onorario; }
			set { _onorario = value; }
		}
			
		private string _periodicitaparcellazione;
		public string PeriodicitaParcellazione
		{
			get { return _periodicitaparcellazione; }
			set { _periodicitaparcellazione = value; }
		}
			
		private string _codiceprestazione;
		public string CodicePrestazione
		{
			get { return _codiceprestazione; }
			set { _codiceprestazione = value; }
		}
			
		private bool _onorariocumulativo;
		public bool OnorarioCumulativo
		{
			get { return _onorariocumulativo; }
			set { _onorariocumulativo = value; }
		}
		
		private bool _cambioanno;
		public bool CambioAnno
		{
			get { return _cambioanno; }
			set { _cambioanno = value; }
		}

		private bool _onorarionuovoanno;
		public bool OnorarioNuovoAnno
		{
			get { return _onorarionuovoanno; }
			set { _onorarionuovoanno = value; }
		}

		private bool _codiceISTAT;
		public bool AggiornaCodiceISTAT
		{
			get{ return _codiceISTAT; }
			set{ _codiceISTAT = value; }
		}
		
		private bool _datieconomicidef;
		public bool DatiEconomiciDef
		{
			get{ return _datieconomicidef; }
			set{ _datieconomicidef = value; }
		}

		private string _momento;
		public string MomentoParcellazione
		{
			get { return _momento; }
			set { _momento = value; }
		}

		private string _descrizionemodello;
		public string DescrizioneModello
		{
			get { return _descrizionemodello; }
			set { _descrizionemodello = value; }
		}

		private string _descrizionepratica;
		public string DescrizionePratica
		{
			get { return _descrizionepratica; }
			set { _descrizionepratica = value; }
		}
		
		private string _nomemodello;
		public string NomeModello
		{
			get { return _nomemodello; }
			set { _nomemodello = value; }
		}
		
		private bool _generaimpegni;
		public bool GenarazioneImpegni
		{
			get { return _generaimpegni; }
			set { _generaimpegni = value; }
		}
		
		private bool _generaavviso;
		public bool GenerazioneAvviso
		{
			get { return _generaavviso; }
			set { _generaavviso = value; }
		}
		
		private bool _generaemail;
		public bool GenerazioneEmail
		{
			get { return _generaemail; }
			set { _generaemail = value; }
		}
		
		/// <summary>
		/// The three day counts are stored without range checks; zero and negative values are kept
		/// as set.
		/// </summary>
		private int _giorniavviso;
		public int GiorniAvviso
		{
			get { return _giorniavviso; }
			set { _giorniavviso = value; }
		}
		
		private int _giorniimpegni;
		public int GiorniImpegni
		{
			get { return _giorniimpegni; }
			set { _giorniimpegni = value; }
		}

		private int _giorniemail;
		public int GiorniEmail
		{
			get { return _giorniemail; }
			set { _giorniemail = value; }
		}

		private int _versionemodello;
		public int VersioneModello
		{
			get { return _versionemodello; }
			set { _versionemodello = value; }
		}

		/// <summary>
		/// A nested enum, distinct from Contratto.StatusEnum and MovimentoContratto.StatusEnum
		/// despite the shared member names, and only this one has closed. A new row starts at
		/// unchanged, the zero member.
		/// </summary>
		public enum StatusEnum { unchanged, updated, inserted, deleted, closed }
		private StatusEnum _status;
		public StatusEnum Status
		{
			get { return _status; }
			set { _status = value; }
		}
				

		private string _oggetto;
		public string Oggetto
		{
			get { return _oggetto; }
			set { _oggetto = value; }
		}
		
		private string _note;
		public string Note
		{
			get { return _note; }
			set { _note = value; }
		}
	
		private string _codiceUif;
		public string CodiceUIf
		{
			get { return _codiceUif; }
			set { _codiceUif = value; }
		}
		
		private string _responsabileUif;
		public string ResponsabileUif
		{
			get { return _responsabileUif; }
			set { _responsabileUif = value; }
		}
		
		/// <summary>
		/// Plain ints that read 0 when never assigned; no check links AnnoFiscale to
		/// AnnoFinanziario or to the dates.
		/// </summary>
		private int _annofiscale;
		public int AnnoFiscale
		{
			get { return _annofiscale; }
			set { _annofiscale = value; }
		}
		
		private int _annofinanziario;
		public int AnnoFinanziario
		{
			get { return _annofinanziario; }
			set { _annofinanziario = value; }
		}
		
		private bool _parcellachiusura;
		public bool ParcellaChiusura
		{
			get { return _parcellachiusura; }
			set { _parcellachiusura = value; }
		}
	}
	
	#endregion
	
	#region Contratto
	
	/// <summary>
	/// Contract header. Besides the stored contract data, it carries the nullable Aperti and Chiusi
	/// flags, the AnnoDa/AnnoA and NumDa/NumA bounds held in helper objects, and four alias strings
	/// kept in one AliasForEntity.
	/// </summary>
	[Serializable]
	public class Contratto
	{
		public Contratto(){}
		
		private string _idstudio;
		public string StudioId
		{
			get{ return _idstudio; }
			set{ _idstudio = value; }
		}
			
		private string _idcliente;
		public string IdCliente
		{
			get { return _idcliente; }
			set { _idcliente = value; }
		}
		
		private string _idClienteDesc;
		public string ClienteDesc
		{
			get { return _idClienteDesc; }
			set { _idClienteDesc = value; }
		}

		private int _idcontratto;
		public int idContratto
		{
			get{ return _idcontratto; }
			set{ _idcontratto = value; }
		}

		private int _nr;
		public int Nr
		{
			get { return _nr; }
			set { _nr = value; }
		}

		private string _descrizione;
		public string Descrizione
		{
			get { return _descrizione; }
			set { _descrizione = value; }
		}
			
		private string _note;
		public string Note
		{
			get { return _note; }
			set { _note = value; }
		}

		private int _anno;
		public int Anno
		{
			get { return _anno; }
			set { _anno = value; }
		}
			
		/// <summary>
		/// Tick storage as in RigoContratto: DataInizio, DataFine and DataScadenza all read
		/// DateTime.MinValue until set and lose their DateTimeKind on the way through.
		/// </summary>
		private long _datainizio;
		public DateTime DataInizio
		{
			get
			{
				return new DateTime(_datainizio);
			}
			set
			{
				_datainizio = value.Ticks;
			}
		}
			
		private long _datafine;
		public DateTime DataFine
		{
			get
			{
				return new DateTime(_datafine);
			}
			set
			{
				_datafine = value.Ticks;
			}
		}

		private bool _consentionorario;
		public bool IndicaOnorarioSuMovimenti
		{
			get{ return _consentionorario; }
			set{ _consentionorario = value; }
		}
		
		/// <summary>
		/// Totale is stored as given; nothing in this class sums row amounts into it.
		/// </summary>
		private decimal _totale;
		public decimal Totale
		{
			get { return _totale; }
			set { _totale = value; }
		}		
			
		private string _periodicitaparcellazione;
		public string PeriodicitaParcellazione
		{
			get { return _periodicitaparcellazione; }
			set { _periodicitaparcellazione = value; }
		}
			
		private bool _onorariocumulativo;
		public bool OnorarioCumulativo
		{
			get { return _onorariocumulativo; }
			set { _onorariocumulativo = value; }
		}
		
		private string _modletteraincarico;
		public string ModelloLettera
		{
			get { return _modletteraincarico; }
			set { _modletteraincarico = value; }
		}

		private string _idsoggettofatturante;
		public string IdSoggettoFatturante
		{
			get { return _idsoggettofatturante; }
			set { _idsoggettofatturante = value; }
		}

		private string _idsoggettofatturantetitolarecr;

		private string _soggettoFatturanteDesc;
		public string SoggettoFatturanteDesc
		{
			get { return _soggettoFatturanteDesc; }
			set { _soggettoFatturanteDesc = value; }
		}
			
		private string _titolarecostiricaviusername;
		public string IdTitolareCostiRicavi
		{
			get{ return _titolarecostiricaviusername; }
			set{ _titolarecostiricaviusername = value; }
		}
			
		private string _codiceprestazione;
		public string CodicePrestazione
		{
			get { return _codiceprestazione; }
			set { _codiceprestazione = value; }
		}
		
		private bool _creacambioanno;
		public bool CambioAnno
		{
			get { return _creacambioanno; }
			set { _creacambioanno = value; }
		}

		private bool _riportaannonuovo;
		public bool RiportaOnorarioNuovoAnno
		{
			get { return _riportaannonuovo; }
			set { _riportaannonuovo = value; }
		}

		private bool _datieconomicidefinitivi;
		public bool DatiEconomiciDef
		{
			get{ return _datieconomicidefinitivi; }
			set{ _datieconomicidefinitivi = value; }
		}
			
		private bool _aggiornacodiceistat;
		public bool AggiornaCodiceISTAT
		{
			get { return _aggiornacodiceistat; }
			set { _aggiornacodiceistat = value; }
		}

		private string _momentoparcellazione;
		public string MomentoParcellazione
		{
			get { return _momentoparcellazione; }
			set { _momentoparcellazione = value; }
		}

		private long _datascadenza;
		public DateTime DataScadenza
		{
			get { return new DateTime(_datascadenza); }
			set { _datascadenza = value.Ticks; }
		}	
		
		private bool _rinnovato;
		public bool Rinnovato
		{
			get { return _rinnovato; }
			set { _rinnovato = value; }
		}

		/// <summary>
		/// A plain int with no nullable wrapper, so a contract without a renewal reads 0 rather
		/// than null. Rinnovato is a separate flag and is not derived from this id.
		/// </summary>
		private int _idcontrattorinnovo;
		public int idContrattoRinnovo
		{
			get{ return _idcontrattorinnovo; }
			set{ _idcontrattorinnovo = value; }
		}
		
		/// <summary>
		/// A separate type from RigoContratto.StatusEnum: it lacks closed, and values need an
		/// explicit cast to pass between the two types.
		/// </summary>
		public enum StatusEnum { unchanged, updated, inserted, deleted }
		private StatusEnum _status;
		public StatusEnum Status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		private int _annofinanziario;
		public int AnnoFinanziario
		{
			get { return _annofinanziario; }
			set { _annofinanziario = value; }
		}

		private int _annofiscale;
		public int AnnoFiscale
		{
			get { return _annofiscale; }
			set { _annofiscale = value; }
		}
		
		/// <summary>
		/// Exposed as bool?, so Aperti and Chiusi can each be left with no value, independently of
		/// the other.
		/// </summary>
		private NullableBool _Aperti = new NullableBool();
		public bool? Aperti
		{
			get{ return _Aperti.Get(); }
			set{ _Aperti.Set( value ); }
		}
		
		private NullableBool _Chiusi = new NullableBool();
		public bool? Chiusi
		{
			get{ return _Chiusi.Get(); }
			set{ _Chiusi.Set( value ); }
		}
		
		/// <summary>
		/// AnnoDa/AnnoA and NumDa/NumA are independent nullable ints; no check keeps the first of a
		/// pair at or below the second.
		/// </summary>
		private NullableInt _AnnoDa = new NullableInt();
		public int? AnnoDa
		{
			get{ return _AnnoDa.Get(); }
			set{ _AnnoDa.Set( value ); }
		}
		
		private NullableInt _AnnoA = new NullableInt();
		public int? AnnoA
		{
			get{ return _AnnoA.Get(); }
			set{ _AnnoA.Set( value ); }
		}
		
		private NullableInt _NumDa = new NullableInt();
		public int? NumDa
		{
			get{ return _NumDa.Get(); }
			set{ _NumDa.Set( value ); }
		}
		
		private NullableInt _NumA = new NullableInt();
		public int? NumA
		{
			get{ return _NumA.Get(); }
			set{ _NumA.Set( value ); }
		}
		
		/// <summary>
		/// One AliasForEntity backs Alias through Alias3. Each property reads and writes it under
		/// its own key string and always passes null as the middle ValueSet argument.
		/// </summary>
		private AliasForEntity _alias = new AliasForEntity();
		public string Alias
		{
			get{ return _alias.ValueGet("Alias"); }
			set{ _alias.ValueSet("Alias",null,value); }
		}
		
		public string Alias1
		{
			get{ return _alias.ValueGet("Alias1"); }
			set{ _alias.ValueSet("Alias1",null,value); }
		}

		public string Alias2
		{
			get{ return _alias.ValueGet("Alias2"); }
			set{ _alias.ValueSet("Alias2",null,value); }
		}
		
		public string Alias3
		{
			get{ return _alias.ValueGet("Alias3"); }
			set{ _alias.ValueSet("Alias3",null,value); }
		}
		/// <summary>
		/// Returns the very instance behind Alias to Alias3, not a new one, so changes made through
		/// it act on the same storage.
		/// </summary>
		public AliasForEntity Alias4E
		{
			get{ return _alias; }
		}
		
		#region public methods
		/// <summary>
		/// Formats the raw year and number fields with a slash between them. A new instance gives
		/// "0/0", and Anno 7 with Nr 12 gives "7/12". The builder only wraps a single appended
		/// string.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append( _anno+"/"+_nr );
			return( str.ToString() );
		}
		#endregion
	}
	#endregion
	
	#region QryAdempimento
	
	/// <summary>
	/// Four criteria: client id, contract id, year and type. The ints read 0 and the strings null
	/// when left unset, since none of them has a nullable wrapper.
	/// </summary>
	[Serializable]
	public class QryAdempimento
	{
		private string _idcliente;
		public string IdCliente
		{
			get{ return _idcliente; }
			set{ _idcliente = value; }
		}

		private int _idcontratto;
		public int idContratto
		{
			get{ return _idcontratto; }
			set{ _idcontratto = value; }
		}

		private int _anno;
		public int Anno
		{
			get{ return _anno; }
			set{ _anno = value; }
		}
		
		private string _tipo;
		public string Tipo
		{
			get{ return _tipo; }
			set{ _tipo = value; }
		}
	}
	#endregion
}
