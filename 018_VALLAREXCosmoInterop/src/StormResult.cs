/*
 * Plain serializable container for a Storm query result: warning and return codes, error text, a
 * DataTable, and a returned document as bytes with its type and name. No field is checked or
 * derived from another.
 */
using System;
using System.Data; 

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Risultato dell'esame di una query da parte di Storm
	/// </summary>
	[Serializable]
	public class StormResult
	{

		private int  _codiceWarning;
		public int CodiceWarning
		{
			get { return _codiceWarning; }
			set { _codiceWarning = value; }
		}
		
		private int _codiceRitorno;
		public int CodiceRitorno
		{
			get{ return _codiceRitorno; }
			set{ _codiceRitorno = value; }
		}
		
		private string _descrizioneErrore;
		public string DescrizioneErrore
		{
			get{ return _descrizioneErrore; }
			set{ _descrizioneErrore = value; }
		}

		private DataTable _dataTable;
		public DataTable DataTable
		{
			get{ return _dataTable; }
			set{ _dataTable = value; }
		}

		/// <summary>
		/// The property stores and returns the same array reference, so changing its bytes after
		/// assignment changes what every reader sees.
		/// </summary>
		private byte[] _retDoc;
		public byte[] RetDoc
		{
			get{ return _retDoc; }
			set{ _retDoc = value; }
		}

		private string _tipoDoc;
		public string TipoDoc
		{
			get{ return _tipoDoc; }
			set{ _tipoDoc = value; }
		}

		private string _nomeDoc;
		public string NomeDoc
		{
			get{ return _nomeDoc; }
			set{ _nomeDoc = value; }
		}
	}

}
