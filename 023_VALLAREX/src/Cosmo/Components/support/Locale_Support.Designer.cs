namespace VALLAREX.Cosmo.Components.support {
    /// <summary>
    ///   Classe di risorse fortemente tipizzate per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Locale_Support {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Locale_Support() {
        }
        
        /// <summary>
        ///   Restituisce la cache ResourceManager (riferimento a un'istanza) utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALLAREX.StartDSNet.Shared.Cosmo.Components.support.Locale_Support", typeof(Locale_Support).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse tramite la classe con tipizzazione avanzata di risorse.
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
        ///   Cerca una stringa localizzata simile a Common Support Resource.
        /// </summary>
        internal static string _RESOURCE_DESCRIPTION {
            get {
                return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a File di log del client (file ZIP):.
        /// </summary>
        internal static string SUPPORT_MSGBOX_ERRORCLIENTANDSERVER {
            get {
                return ResourceManager.GetString("SUPPORT_MSGBOX_ERRORCLIENTANDSERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore durante creazione file compresso:.
        /// </summary>
        internal static string SUPPORT_MSGBOX_ERRORCREATINGFILE {
            get {
                return ResourceManager.GetString("SUPPORT_MSGBOX_ERRORCREATINGFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a E&apos; stato creato l&apos;archivio zippato: &quot;&quot;{0}&quot;&quot;.
        /// </summary>
        internal static string WKIRUN_MBX_ZIPFILEOK {
            get {
                return ResourceManager.GetString("WKIRUN_MBX_ZIPFILEOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a E&apos; stato creato l&apos;archivio zippato con
        ///
        ///&quot;&quot;{0}&quot;&quot;.
        /// </summary>
        internal static string WKIRUN_MBX_ZIPFILEOK1 {
            get {
                return ResourceManager.GetString("WKIRUN_MBX_ZIPFILEOK1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a E&apos; stato creato l&apos;archivio zippato: &quot;&quot;{0}&quot;&quot;
        ///
        ///e &quot;&quot;{1}&quot;&quot;.
        /// </summary>
        internal static string WKIRUN_MBX_ZIPFILESOK {
            get {
                return ResourceManager.GetString("WKIRUN_MBX_ZIPFILESOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a E&apos; stato creato l&apos;archivio zippato con
        ///
        ///&quot;&quot;{0}&quot;&quot;
        ///
        ///e &quot;&quot;{1}&quot;&quot;.
        /// </summary>
        internal static string WKIRUN_MBX_ZIPFILESOK1 {
            get {
                return ResourceManager.GetString("WKIRUN_MBX_ZIPFILESOK1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compressione in corso &quot;&quot;{0}&quot;&quot;.
        /// </summary>
        internal static string WKIRUN_MBX_ZIPPING {
            get {
                return ResourceManager.GetString("WKIRUN_MBX_ZIPPING", resourceCulture);
            }
        }
    }
}
