namespace VALLAREX.Conversions
{
	using System;
	using System.Reflection;
	using System.Xml.Schema;
	using System.Text.RegularExpressions;
	using System.Collections;
	using VALLAREX.Cosmo.Business;

	//
	//
	/// <summary>
	/// Classe informazioni di conversione
	/// </summary>
	public class ConversionInfo
	{
		static XmlSchema    xsd;
		private SortedList  _update;
		private LogWriter   _log;
		private string      _curversion = string.Empty;

		/// <summary>
		/// Class found by reflection instead of a manifest; types are sorted by name so versions of
		/// the same key come out in a stable order.
		/// </summary>
		static ConversionInfo() {
		}


		public ConversionInfo(LogWriter pLog) {

			_log                    = pLog;

			_log.WriteMessage("Finding Candidate classes via Reflection (update.manifest ignored)");

			SortedList      h       = new SortedList();

			_update              = new SortedList();

			// Now resolved using reflection to avoid forgetfulness ( we have no schema for the manifest file )
			// In addition, this avoids using xml for the task.  This may cause dependency issues, but for the time
			// being, this seems like the more maintainable approach.

			System.Type[]  tasks = Assembly.GetExecutingAssembly().GetTypes(); // always get this assembly
			TypeComparer   tc    = new TypeComparer();
		    System.Array.Sort(tasks, tc);

			// Case-insensitive, but the StartsWith check below requires "Conv" with that exact
			// case.
			Regex re = new Regex (@"(Conv\d{6})", RegexOptions.IgnoreCase);
			
			for (int idx=0; idx<tasks.Length; idx++) {
				// Name should be like Conv123456 for version 12.34.56

				Match m= re.Match(tasks[idx].Name, 0, tasks[idx].Name.Length);

				if (m.Success && (tasks[idx].Name.StartsWith("Conv")))
				{
					// Example: Conv035020 becomes key "03.50.20"; two-digit parts keep string
					// order the same as version order.
					String t = tasks[idx].Name.Substring(4,2) + "." +
						tasks[idx].Name.Substring(6,2) + "." +
						tasks[idx].Name.Substring(8,2);

					// Several classes can share one key; they are kept in the order of the sorted
					// type list.
					if (!_update.ContainsKey(t)) {
						_update.Add(t, new ArrayList());
					}
					_log.WriteMessage("Adding class " + tasks[idx].Name + " with key " + t + " to list");
					((ArrayList)_update[t]).Add(tasks[idx].Name);
				}
		
			}

		}
		//
		public string CurrentVersion {
			get { return _curversion; }
			set { _curversion = value; }
		}
		//
		public static void ValidationCallback(object sender, ValidationEventArgs args) {
			Console.WriteLine(args.Message);
		}
		//
		// Restituisce una stringa di nomi di classi che rappresentano gli aggiornamenti di una versione non ancora applicata
		// Funzionamento: impostata la versione corrente del prodotto si ottiene l'elenco delle conversioni da compiere.
		public string[] Classes() {
			ArrayList final = new ArrayList();

			_log.WriteMessage("Finding classes to be executed. Provided current product version is " + _curversion);

			// With an empty version the error is shown but the loop still runs, and every key
			// compares greater, so all classes are returned.
			if(_curversion == string.Empty) {
				_log.WriteException(Locale.CONVERSIONINFO_MSG_VSDBKO);
				Console.WriteLine(Locale.CONVERSIONINFO_MSG_IMPVSATT);
			}

			// Trova la chiave dell'array ordinato. Serve per poter accedere agli elementi da cui partire
			int idx = _update.IndexOfKey(_curversion);
			for( int i = 0; i < _update.Count; i++){
				// Equal keys are included, so the current release's conversion runs again; each
				// class decides from its stored internal build what is left.
				if(string.Compare((string)_update.GetKey(i), _curversion, true) >= 0){
					ArrayList classes = (ArrayList)_update.GetByIndex(i);
					for(int j = 0; j < classes.Count; j++){
						_log.WriteMessage("Adding Class " + classes[j].ToString() + " to the list of classes to be executed");
						final.Add(classes[j]);
					}
				}
				else {
					_log.WriteMessage("Skipping version " + _update.GetKey(i).ToString() + " since older than current version " + _curversion);
				}
			}

			return (string[])final.ToArray(typeof(string));
		}
	}

	//
	public class TypeComparer: IComparer {
			/// <summary>
			/// Ordinal by culture on the simple name only; types with the same name in different
			/// namespaces compare equal.
			/// </summary>
			public int Compare(object x, object y) {
				Type t1 = (Type)x;
				Type t2 = (Type)y;
				return String.Compare (t1.Name, t2.Name);
			}
	}
}
