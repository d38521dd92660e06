using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// CheckTreeImportArgomento
	/// classe per gestire la differenza di versione fra classificazioni
	/// memorizza il record di Argomento coinvolto nell differenza di versione
	/// </summary>
	[Serializable]
	public class CheckTreeImportArgomento
	{
		public CheckTreeImportArgomento()
		{
		}

		public CheckTreeImportArgomento( string pName, List4Language pDesc )
		{
			_nome = pName;
			_desc = pDesc;
		}
		string _nome;
		public string Nome
		{
			get{ return _nome;}
			set{ _nome = value;}
		}

		/// <summary>
		/// Desc is null until it is set, unlike CheckTreeImportTema, which starts with an empty
		/// list.
		/// </summary>
		List4Language _desc;
		public List4Language Desc
		{
			get{ return _desc;}
			set{ _desc = value;}
		}
	}
}
