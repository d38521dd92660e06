using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// CheckTreeImportTema
	/// classe per gestire la differenza di versione fra classificazioni
	/// memorizza il record di Tema coinvolto nell differenza di versione
	/// </summary>
	[Serializable]
	public class CheckTreeImportTema
	{

		public CheckTreeImportTema()
		{
		}
		public CheckTreeImportTema( string pNome, List4Language pDesc )
		{
			_nome = pNome;
			_desc = pDesc;
		}

		string _nome;
		public string Nome
		{
			get{ return _nome;}
			set{ _nome = value;}
		}

		/// <summary>
		/// Desc starts as an empty list here, whereas CheckTreeImportArgomento leaves its Desc null
		/// until it is assigned.
		/// </summary>
		List4Language _desc = new List4Language();
		public List4Language Desc
		{
			get{ return _desc;}
			set{ _desc = value;}
		}
	}

}
