using System;

using VALLAREX.DataAccess.Interop;
using VALLAREX.Utils;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe Contratto
	/// </summary>
	[Serializable]
	public class ResultItemContratto : ResultItemCP	{

		#region Constanti di classe

		// Indice all'interno del multivector della lista di rate
		private const int INDEX_RATE = 0;

		// Indice all'interno del multivector della lista di pratiche
		private const int INDEX_PRATICHE = 1;

		#endregion

		#region Costruttore/i di classe

		/// <summary>
		/// Costruttore di classe, richiama la classe base e poi esegue un 
		/// overload
		/// </summary>
		public ResultItemContratto()
		{
			// Si aggiunge alla classe base una lista
			base.List.Add(new ResultItemRateList());
			// Si aggiunge alla classe base una lista
			base.List.Add(new ResultItemPraticheList());
		}

		#endregion

		#region Metodi di accesso/modifica

		/// <summary>
		/// Restituisce la lista di rate
		/// </summary>
		public ResultItemRateList Rate
		{
            // The lists are found by position, so the order of the adds in the constructor must
            // match INDEX_RATE and INDEX_PRATICHE.
            get { return ((ResultItemRateList)base.List[INDEX_RATE]); }
            set { base.List[INDEX_RATE] = value; }
		}

		/// <summary>
		/// Restituisce la lista di pratiche collegata questo contratto
		/// </summary>
		public ResultItemPraticheList Pratiche
		{
            // Any further list added to base.List must go after the two added in the constructor,
            // or these indexes would point to the wrong list.
            get { return ((ResultItemPraticheList)base.List[INDEX_PRATICHE]); }
            set { base.List[INDEX_PRATICHE] = value; }
		}

		#endregion

	}
}
