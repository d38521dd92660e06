using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Query per estrarre le preferences di un operatore
	/// </summary>
	[Serializable()]
	public class OperatorPreferencesQuery
	{
		private string _operatorUsername;
		private string _preferenceKey;
		/// <summary>
		/// Despite the name, this holds the list of name/spec pairs to read, separate from
		/// _preferenceKey.
		/// </summary>
		private ReadPrefList _preferencekey = new ReadPrefList();
		public OperatorPreferencesQuery() {  }
		
		/// <summary>
		/// Crea un oggetto di interrogazione per un singolo item
		/// </summary>
		/// <param name="operatorUsername">operatore</param>
		/// <param name="preferencekey">chiave studio</param>
		public OperatorPreferencesQuery(string operatorUsername, string preferencekey) 
			: this(operatorUsername, preferencekey, null)
		{}
		/// <summary>
		/// Crea un oggetto di interrogazione per un singolo item
		/// </summary>
		/// <param name="operatorUsername">operatore</param>
		/// <param name="preferencekey">chiave studio</param>
		/// <param name="spec">specifica</param>
		public OperatorPreferencesQuery(string operatorUsername, string preferencekey, string spec)
		{
			_preferencekey.Add(new ReadPref(preferencekey, spec));
			_operatorUsername = operatorUsername;
		}
		/// <summary>
		/// Here the code becomes the pair name and the key is stored apart, unlike the
		/// three-argument form where the key itself is the name.
		/// </summary>
		public OperatorPreferencesQuery(string operatorUsername, string preferencekey, string preferencecod, string spec)
		{
			_preferencekey.Add(new ReadPref(preferencecod, spec));
			_operatorUsername = operatorUsername;
			_preferenceKey = preferencekey;
		}

		public ReadPrefList PreferenceKeys
		{
			get{ return _preferencekey; }
		}
		public string OperatorUsername
		{
			get{ return _operatorUsername; }
			set{ _operatorUsername = value; }
		}
		/// <summary>
		/// Set only by the four-argument constructor or by callers; the other constructors leave it
		/// null.
		/// </summary>
		public string preferenceKey
		{
			get{ return _preferenceKey; }
			set{ _preferenceKey = value; }
		}

		/// <summary>
		/// elenco di read preference
		/// </summary>
		[Serializable()]
		public class ReadPrefList : ArrayList
		{
		}

		/// <summary>
		/// lettura preferences di un operatore
		/// </summary>
		[Serializable()]
		public class ReadPref
		{
			public string Name;
			public string Spec;

			/// <summary>
			/// Parameterless constructor kept for serializers that need it.
			/// </summary>
			public ReadPref() { }
			public ReadPref(string name, string spec)
			{
				Name = name;
				Spec = spec;
			}
		}
	}
}
