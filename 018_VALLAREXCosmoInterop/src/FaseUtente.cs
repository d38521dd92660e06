/*
 * Serializable record of one user phase of a process: identifiers, step number, state,
 * descriptions, external and COBOL program settings, and four planned or actual dates, all exposed
 * through plain get/set properties. Reset returns an existing instance to empty values so it can
 * be reused, and Clone makes a field-by-field copy. Both touch every field by hand, so a new field
 * must be added to each of them.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Fase Utente: Classe che raccoglie i dati legati a un processo
	/// </summary>
	[Serializable]
	public class FaseUtente : System.ICloneable
	{
		private long _IdProcess;
		private int _passo;
		/// <summary>
		/// _idstato has no initializer, so it is null on a new instance until set, unlike the other
		/// strings, which start empty; Reset turns it into an empty string.
		/// </summary>
		private string _idstato, _pathprgEsterno = string.Empty, _parametriPrgEsterno = string.Empty;
		private string _descrizione = string.Empty, _descrFase = string.Empty, _descrStato = string.Empty, _applicativo=string.Empty;
		private string _programmacb =string.Empty,_parametricb=string.Empty;
		private DateTime _DataInizioEffettiva;
		private DateTime _DataFineEffettiva;
		private DateTime _DataInizioPrevista;
		private DateTime _DataFinePrevista;

		public long IdProcess
		{
			get{return _IdProcess;}
			set{_IdProcess=value;}
		}

		public int Passo
		{
			get{return _passo;}
			set{_passo=value;}
		}
		
		public string IdStato
		{
			get{return _idstato;}
			set{_idstato=value;}
		}
		
		public string DescrizioneProcesso
		{
			get{return _descrizione;}
			set{_descrizione=value;}			
		}
		
		public string PathPrgEsterno
		{
			get{return _pathprgEsterno;}
			set{_pathprgEsterno=value;}			
		}
		public string ParametriPrgEsterno
		{
			get{return _parametriPrgEsterno;}
			set{_parametriPrgEsterno=value;}			
		}
		
		public string DescrizioneFase
		{
			get{return _descrFase;}
			set{_descrFase=value;}			
		}
		public string DescrizioneStato
		{
			get{return _descrStato;}
			set{_descrStato=value;}			
		}
		
		public string ApplicativoCobol
		{
			get{return _applicativo;}
			set{_applicativo=value;}			
		}
		public string ProgrammaCobol
		{
			get{return _programmacb;}
			set{_programmacb=value;}			
		}
		public string ParametriCobol
		{
			get{return _parametricb;}
			set{_parametricb=value;}			
		}
		
		public DateTime DataInizioEffettiva
		{
			get{return _DataInizioEffettiva;}
			set{_DataInizioEffettiva=value;}
		}
		public DateTime DataFineEffettiva
		{
			get{return _DataFineEffettiva;}
			set{_DataFineEffettiva=value;}
		}
		public DateTime DataInizioPrevista
		{
			get{return _DataInizioPrevista;}
			set{_DataInizioPrevista=value;}
		}
		
		public DateTime DataFinePrevista
		{
			get{return _DataFinePrevista;}
			set{_DataFinePrevista=value;}
		}		

		/// <summary>
		/// Dates go to 1 January of year 1, the same value as DateTime.MinValue and the default of
		/// a fresh instance, so a reset object matches a new one on its dates.
		/// </summary>
		public void Reset()
		{
			_IdProcess = 0;
			_passo = 0;
			_idstato = "";
			_pathprgEsterno = "";
			_parametriPrgEsterno = "";
			_descrizione = "";
			_descrFase = "";
			_descrStato = "";
			_applicativo = "";
			_programmacb = "";
			_parametricb = "";
			_DataInizioEffettiva = new DateTime(1,1,1);
			_DataFineEffettiva = new DateTime(1,1,1);
			_DataInizioPrevista = new DateTime(1,1,1);
			_DataFinePrevista = new DateTime(1,1,1);
		}
		/// <summary>
		/// Strings and DateTime values are immutable, so this copy shares nothing that can change,
		/// and later edits to the clone leave the source untouched.
		/// </summary>
		public object Clone()
		{
			FaseUtente f = new FaseUtente();
			f._IdProcess = _IdProcess;
			f._passo =_passo;
			f._idstato =_idstato;
			f._pathprgEsterno=_pathprgEsterno;
			f._parametriPrgEsterno = _parametriPrgEsterno;
			f._descrizione=_descrizione;
			f._descrFase=_descrFase;
			f._descrStato=_descrStato;
			f._applicativo = _applicativo;
			f._programmacb = _programmacb;
			f._parametricb = _parametricb;
			f._DataInizioEffettiva=_DataInizioEffettiva;
			f._DataFineEffettiva=_DataFineEffettiva;
			f._DataInizioPrevista=_DataInizioPrevista;
			f._DataFinePrevista=_DataFinePrevista;

			return f;
		}
	}
}
