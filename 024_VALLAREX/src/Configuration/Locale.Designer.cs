namespace VALLAREX.Configuration {
    /// <summary>
    ///   Classe di risorse di tipo concreto con ricerca delle risorse in base alle impostazioni cultura specifiche.
    /// </summary>
    // Questa classe Ã¨ stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str, oppure ricompilare il progetto Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Locale {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Locale() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALLAREX.Utils.VALLAREX.Configuration.Locale", typeof(Locale).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietÃ  CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse di tipo concreto.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a WSIO wrapper for configuration File.
        /// </summary>
        internal static string _RESOURCE_DESCRIPTION {
            get {
                return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attributo in Kosineric.
        /// </summary>
        internal static string WKICONFIGSTORAGE_MSG_ATTRIBUTEKO {
            get {
                return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_ATTRIBUTEKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore dell&apos;Attributo in Kosineric.
        /// </summary>
        internal static string WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO {
            get {
                return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a ERROR:: IO::C::GetRootTempPath():: Creation of Folder &apos;{0}&apos; failed with message &apos;{1}&apos;.
        /// </summary>
        internal static string WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER {
            get {
                return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chiave in Kosineric.
        /// </summary>
        internal static string WKICONFIGSTORAGE_MSG_KEYKO {
            get {
                return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_KEYKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun Errore.
        /// </summary>
        internal static string WKICONFIGSTORAGE_MSG_NOERRORS {
            get {
                return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_NOERRORS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sezione in Kosineric.
        /// </summary>
        internal static string WKICONFIGSTORAGE_MSG_SECTIONKO {
            get {
                return ResourceManager.GetString("WKICONFIGSTORAGE_MSG_SECTIONKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Produttore in Kosineric.
        /// </summary>
        internal static string XMLCONFIGSTORAGE_MSG_SECTIONNODEKO {
            get {
                return ResourceManager.GetString("XMLCONFIGSTORAGE_MSG_SECTIONNODEKO", resourceCulture);
            }
        }
    }
}
