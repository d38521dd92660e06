namespace VALLAREX.Cosmo.Runtime {
    /// <summary>
    ///   Una classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // con uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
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
        ///   Restituisce la classe ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALLAREX.Cosmo.Runtime.Locale", typeof(Locale).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture nel thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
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
        ///   Cerca una stringa localizzata simile a Descrizione della risorsa.
        /// </summary>
        internal static string _RESOURCE_DESCRIPTION {
            get {
                return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a chiave.
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_CHIAVE {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_CHIAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore&lt;BANG&gt; Errore durante la lettura della chiave {0}..
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_ERRREADFILECONFIG {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_ERRREADFILECONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile verificare la disponibilità del modulo {0}..
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_IMPVERIFICADISPMODULO {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_IMPVERIFICADISPMODULO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile verificare la disponibilità del servizio {0}..
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_IMPVERIFICADISPSERVIZIO {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_IMPVERIFICADISPSERVIZIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile verificare l&apos;abilitazione del modulo {0}. Contattare l&apos;assistenza tecnica..
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile verificare il codice del servizio {0}. Contattare l&apos;assistenza tecnica..
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_IMPVERIFICASERVIZIO {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_IMPVERIFICASERVIZIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a prodotto.
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_PRODOTTO {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_PRODOTTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a COSMO_Gest.
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_SEZIONE {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_SEZIONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utente non abilitato ad utilizzare il programma!..
        /// </summary>
        internal static string WKICOSMORUNTIME_GLOB_UTENTENONABILITATO {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_GLOB_UTENTENONABILITATO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile verificare l&apos;abilitazione del modulo {0}. Contattare l&apos;assistenza tecnica (errore={1})..
        /// </summary>
        internal static string WKICOSMORUNTIME_MSG_VERIFICABILITAZIONEMODULO {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_MSG_VERIFICABILITAZIONEMODULO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile verificare l&apos;abilitazione del modulo {0} in quanto non aggiornato o non regolarmente acquisito. Contattare l&apos;assistenza tecnica..
        /// </summary>
        internal static string WKICOSMORUNTIME_MSG_VERIFICAMODULO110 {
            get {
                return ResourceManager.GetString("WKICOSMORUNTIME_MSG_VERIFICAMODULO110", resourceCulture);
            }
        }
    }
}
