using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// CheckTreeImportModello
	/// classe per gestire la differenza di versione fra classificazioni
	/// memorizza il record di Modello coinvolto nell differenza di versione
	/// </summary>
	[Serializable]
	public class CheckTreeImportModello
	{
		public CheckTreeImportModello()
		{
		}

		/// <summary>
		/// Holds only the Modello name; unlike Tema and Argomento, no description is kept.
		/// </summary>
		public CheckTreeImportModello(string pName)
		{
			_nome = pName;
		}
		string _nome;
		public string Nome
		{
			get{ return _nome;}
			set{ _nome = value;}
		}
	}

}
