namespace VALLAREX.UpdateGraf
{
	/// <summary>
	///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
	/// </summary>
	// Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
	// tramite uno strumento quale ResGen o Visual Studio.
	// Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
	// con l'opzione /str oppure ricompilare il progetto VS.
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Locale
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Locale()
		{
		}

		/// <summary>
		///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALLAREX.UpdateGraf.Locale", typeof(Locale).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
		///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a Internal reference key for resources..
		/// </summary>
		internal static string _RESOURCE_DESCRIPTION {
			get {
				return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a xmlst: Attributo {0} non trovato per la chiave: {1}..
		/// </summary>
		internal static string WKICONFIGSTORAGE_MSG_ATTRIBUTEKO {
			get {
				return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_ATTRIBUTEKO", resourceCulture);
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a xmlst: Valore dell&apos;attributo {0} &apos;{1}&apos;  non presente.
		/// </summary>
		internal static string WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO {
			get {
				return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO", resourceCulture);
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a Impossibile creare la cartella: &apos;{0}&apos; - {1}.
		/// </summary>
		internal static string WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER {
			get {
				return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER", resourceCulture);
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a xmlst: Chiave {0} non trovata nella sezione {1}.
		/// </summary>
		internal static string WKICONFIGSTORAGE_MSG_KEYKO {
			get {
				return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_KEYKO", resourceCulture);
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a xmlst: Nessun errore rilevato..
		/// </summary>
		internal static string WKICONFIGSTORAGE_MSG_NOERRORS {
			get {
				return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_NOERRORS", resourceCulture);
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a xmlst: Sezione {0} non trovata..
		/// </summary>
		internal static string WKICONFIGSTORAGE_MSG_SECTIONKO {
			get {
				return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_SECTIONKO", resourceCulture);
			}
		}

		/// <summary>
		///   Cerca una stringa localizzata simile a xmlst: Sezione n. {0} non trovata..
		/// </summary>
		internal static string XMLCONFIGSTORAGE_MSG_SECTIONNODEKO {
			get {
				return ResourceManager.GetString("XMLCONFIGSTORAGE_MSG_SECTIONNODEKO", resourceCulture);
			}
		}
	}
}
