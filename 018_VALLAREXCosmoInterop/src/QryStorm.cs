/*
 * Plain serializable query description for Storm: year, document number, archive type, anagraphic
 * type and code, classification id and document id. Nothing is checked or normalised; the ints
 * default to 0 and the strings to null.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Descrive il contenuto di
	/// una generica query per storm
	/// </summary>
	[Serializable]	
	public class QryStorm
	{

		private int _anno;
		public int Anno
		{
			get { return _anno; }
			set { _anno = value; }
		}

		private string _nrdoc;
		public string NrDoc
		{
			get{ return _nrdoc; }
			set{ _nrdoc = value; }
		}

		private string _tipoarchivio;
		public string IdTipoArchivio
		{
			get{ return _tipoarchivio; }
			set{ _tipoarchivio = value; }
		}
		
		/// <summary>
		/// Stores any string as given, unlike CFindAnag.TipoAnagrafica, which forces values other
		/// than "1" and "2" to "1".
		/// </summary>
		private string _tipoanagrafica;
		public string TipoAnagrafica
		{
			get{ return _tipoanagrafica; }
			set{ _tipoanagrafica = value; }
		}

		private string _codiceanagrafica;
		public string CodiceAnagrafica
		{
			get{ return _codiceanagrafica; }
			set{ _codiceanagrafica = value; }
		}
		
		private string _idclassificazione;
		public string IDClassificazioneDocumento
		{
			get{ return _idclassificazione; }
			set{ _idclassificazione = value; }
		}

		private int _iddocumento;
		public int IDDocumento
		{
			get{ return _iddocumento; }
			set{ _iddocumento = value; }
		}
		

	}
}
