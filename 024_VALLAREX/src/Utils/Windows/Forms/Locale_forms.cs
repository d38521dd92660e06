/*
 * Gives strongly typed access to the localized strings of the Locale_forms resources. Each
 * property looks up its key through one lazily created ResourceManager, using Culture when it is
 * set. The log viewer reads its button, label and prompt texts from here.
 */
namespace VALLAREX.Utils.Windows.Forms {
    /// <summary>
    ///   Classe di risorsa fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Locale_forms {
        
        /// <summary>
        /// Created on the first use of ResourceManager and reused for every lookup after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until Culture is set; a null culture makes lookups use the thread's current UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so no instance is needed to read the strings.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Locale_forms() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza memorizzata nella cache della classe ResourceManager utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name exactly, or every
                    // GetString call throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALLAREX.Utils.Windows.Forms.Locale_forms", typeof(Locale_forms).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   successive ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting this affects every later lookup through this class, on all threads, since
            // the field is static.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a .
        /// </summary>
        internal static string _RESOURCE_DESCRIPTION {
            get {
                // Like every property here, returns null when the key is absent from the resources
                // for the culture and its fallbacks.
                return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Esci.
        /// </summary>
        internal static string LOGVIEWER_BTN_CMDEXIT {
            get {
                // Exit button caption, applied by LogViewer.OnLoad in place of the key-named
                // placeholder.
                return ResourceManager.GetString("LOGVIEWER_BTN_CMDEXIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cerca.
        /// </summary>
        internal static string LOGVIEWER_BTN_CMDFIND {
            get {
                // Find button caption, applied by LogViewer.OnLoad.
                return ResourceManager.GetString("LOGVIEWER_BTN_CMDFIND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Trova.
        /// </summary>
        internal static string LOGVIEWER_BTN_LABEL1 {
            get {
                // Caption of the label beside the search box in LogViewer.
                return ResourceManager.GetString("LOGVIEWER_BTN_LABEL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Testo non trovato. Vuoi riprendere la ricerca dall&apos;inzio ?.
        /// </summary>
        internal static string LOGVIEWER_MBX_TXTNOTFOUND {
            get {
                // Prompt LogViewer shows when the search text is not found; answering Yes restarts
                // the search from the start of the log.
                return ResourceManager.GetString("LOGVIEWER_MBX_TXTNOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abort.
        /// </summary>
        internal static string MSGBOX_BUT_ABORT {
            get {
                // The message box button captions from here on are plain lookups of their own
                // keys, with the same culture and fallback rules.
                return ResourceManager.GetString("MSGBOX_BUT_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cancel.
        /// </summary>
        internal static string MSGBOX_BUT_CANCEL {
            get {
                return ResourceManager.GetString("MSGBOX_BUT_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ignore.
        /// </summary>
        internal static string MSGBOX_BUT_IGNORE {
            get {
                return ResourceManager.GetString("MSGBOX_BUT_IGNORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a No.
        /// </summary>
        internal static string MSGBOX_BUT_NO {
            get {
                return ResourceManager.GetString("MSGBOX_BUT_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a OK.
        /// </summary>
        internal static string MSGBOX_BUT_OK {
            get {
                return ResourceManager.GetString("MSGBOX_BUT_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Retry.
        /// </summary>
        internal static string MSGBOX_BUT_RETRY {
            get {
                return ResourceManager.GetString("MSGBOX_BUT_RETRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Yes.
        /// </summary>
        internal static string MSGBOX_BUT_YES {
            get {
                return ResourceManager.GetString("MSGBOX_BUT_YES", resourceCulture);
            }
        }
    }
}
