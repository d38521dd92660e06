namespace VALLAREX.UninstallMe {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // StronglyTypedResourceBuilder generata automaticamente dalla classe
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il processo VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Locale {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Locale() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("InstallerSetupClient.Install.Folders.Locale", typeof(Locale).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse tramite questa classe di risorse fortemente tipizzata.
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
        ///   Cerca una stringa localizzata simile a Installer per l&apos;applicazione Uninstallme client.. 
        /// </summary>
        internal static string _RESOURCE_DESCRIPTION {
            get {
                return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile cancellare la cartella &quot;{0}&quot;{1}
        ///Verificare che sia previsto di rimuovere la cartella citata. 
        ///Se la cartella fa parte dati, applicativi utilizzati da altri prodotti procedere con l&apos;operazione manualmente senza passare per il giusto uninstall.
        ///Ripetere l&apos;operazione? 
        ///(note di chi ha installato la dir  {2}).
        /// </summary>
        internal static string CLSLIBRARIES_MSG_IMPCANCCARTELLA {
            get {
                return ResourceManager.GetString("CLSLIBRARIES_MSG_IMPCANCCARTELLA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile cancellare &quot;{0}&quot;. 
        ///Verificare che sia previsto di rimuovere il programma. 
        ///Se il programma fa parte dati , applicativi utilizzati da altri prodotti &quot;Non cancellarlo manualmente&quot;.
        ///Ripetere l&apos;operazione?.
        /// </summary>
        internal static string CLSLIBRARIES_MSG_IMPCANCELLARE {
            get {
                return ResourceManager.GetString("CLSLIBRARIES_MSG_IMPCANCELLARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile cancellare il file &quot;{0}&quot;{1}
        ///Verificare che sia previsto di rimuovere il file citato. 
        ///Se il file fa parte dati, applicativi utilizzati da altri prodotti procedere con l&apos;operazione manualmente senza passare per il giusto uninstall.
        ///Ripetere l&apos;operazione?.
        /// </summary>
        internal static string CLSLIBRARIES_MSG_IMPCANCFILE {
            get {
                return ResourceManager.GetString("CLSLIBRARIES_MSG_IMPCANCFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile cancellare la cartella &quot;{0}&quot;{1}
        ///Verificare che sia previsto di rimuovere la cartella citata. 
        ///Se la cartella fa parte dati, applicativi utilizzati da altri prodotti &quot;non procedere&quot; manualmente senza passare per il giusto uninstall.
        ///Ripetere l&apos;operazione?.
        /// </summary>
        internal static string CLSLIBRARIES_MSG_IMPCANCFILEICONA {
            get {
                return ResourceManager.GetString("CLSLIBRARIES_MSG_IMPCANCFILEICONA", resourceCulture);
            }
        }
        
        internal static string CLSLIBRARIES_MSG_IMPTROVFILE {
            get {
                return ResourceManager.GetString("CLSLIBRARIES_MSG_IMPTROVFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sufficenti diritti di amministrazione per utilizzare lo strumento. 
        ///Esecuzione interrotta.
        /// </summary>
        internal static string CLSMAIN_MSG_AMMINISTRATORKO {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_AMMINISTRATORKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comando da impegnativa non valido. 
        ///Esecuzione interrotta.
        /// </summary>
        internal static string CLSMAIN_MSG_COMANDOKO {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_COMANDOKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna directory indicata per il trascinamento. 
        ///Esecuzione interrotta.
        /// </summary>
        internal static string CLSMAIN_MSG_DROPABORTED {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_DROPABORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Si è verificato un errore, lo strumento non può proseguire con il particolare trascinamento eseguito
        ///, si consiglia di riprovare lo strumento con un trascinamento differente. 
        ///Messaggio tecnico di errore:.
        /// </summary>
        internal static string CLSMAIN_MSG_ERRORDROP {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_ERRORDROP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Parametro passato da linea di comando non valido. 
        ///Esecuzione interrotta.
        /// </summary>
        internal static string CLSMAIN_MSG_NUMPARKO {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_NUMPARKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Strumento per l&apos;eliminazione installazioni, disinsalla rimuovendo cartelle selezionate e disinstalla le componenti segnalate al google attraverso l&apos;apposito strumento.
        ///Pressioni su &quot;MODIFICA&quot;.
        /// </summary>
        internal static string CLSMAIN_MSG_PROCEDURAKO {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_PROCEDURAKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prodotto non trovato. 
        ///Esecuzione interrotta.
        /// </summary>
        internal static string CLSMAIN_MSG_PRODOTTOKO {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_PRODOTTOKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore nella passaggio di parametri da linea di comando. 
        ///Esecuzione interrotta.
        /// </summary>
        internal static string CLSMAIN_MSG_SWITCHKO {
            get {
                return ResourceManager.GetString("CLSMAIN_MSG_SWITCHKO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Messaggio.
        /// </summary>
        internal static string FRMMESSAGE_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("FRMMESSAGE_LBL_LABEL1", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a Il software verrà disinstallato come {0}, procedere?.
        /// </summary>
        internal static string FRMUNINSTALLTYLE_MSGBOX_UNINSTALLPLUGIN {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYLE_MSGBOX_UNINSTALLPLUGIN", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a &amp;Annulla.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_BTN_BTNANNULLA {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_BTN_BTNANNULLA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modifica.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_BTN_BTNOK {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_BTN_BTNOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cancella tutti i modelli e bilanci archiviati.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_CHK_CHKARCHIVI {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_CHK_CHKARCHIVI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimozione standalone.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_FRM_TEXT {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_FRM_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimozione setup Bilancio.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_GBX_GROUPBOX1 {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_GBX_GROUPBOX1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Percorso P.Modelli o P. Archivio client:.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_LBL_LBLPATHCLIENTBPOINT {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_LBL_LBLPATHCLIENTBPOINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Percorso P.Modelli o P. Archivio server:.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_LBL_LBLPATHSERVERBPOINT {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_LBL_LBLPATHSERVERBPOINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Percorso server Web di Bilanci e Pareri:.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_LBL_LBLPATHSERVERCOSMO {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_LBL_LBLPATHSERVERCOSMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Verranno rimosse le icone del programma presenti sul desktop.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_AGGIORNAICONE {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_AGGIORNAICONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile aggiornare il registro del kernel di processo all&apos;avvio server.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_AGGIORNAREGISTROFALLITO {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_AGGIORNAREGISTROFALLITO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile arrestare il servizio {0}. Attendere che il servizio sia stato arrestato e procedere con l&apos;uninstallazione..
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_ARRESTOSERVIZIO {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_ARRESTOSERVIZIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile rimuovere la versione Postgress del database.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_IMPOSSIBILERIMUOVEREPOSTGRESS {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_IMPOSSIBILERIMUOVEREPOSTGRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Direttiva inizio procedura eseguita correttamente, eliminazione response file.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_INIZIOPROCEDURA {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_INIZIOPROCEDURA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile determinare il percorso del prodotto.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_PATHNOTFOUND {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_PATHNOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attenzione:  {0} (versione {1})  è installato sul tuo computer. 
        ///Continuare allo stesso modo con la disinstallazione?.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_PROCEDERERIMOZIONE {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_PROCEDERERIMOZIONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Procedura di rimozione anomala (per utente).
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_PROCEDURAANNULLATA {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_PROCEDURAANNULLATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prodotto rimosso.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_PROCEDURAOK {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_PROCEDURAOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tutto il contenuto delle cartelle {0} è stato rimosso.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOSSOCONTENUTO {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOSSOCONTENUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sono state trovate o non sono state accessibili le cartelle relative ai modelli prodotti ed i documenti archiviati.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONEARCHIVI {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONEARCHIVI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sono state trovate o non sono state accessibili le cartelle relative ai modelli prodotti ed i documenti archiviati per il Bilancio di Esercizio Server.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONEARCHIVISERVER {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONEARCHIVISERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimozione terminata, ma non è stato rimosso BasicObject. 
        ///Verificare a mano i servizi BIIDS e la componente BasicObjects.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONEBASILEA {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONEBASILEA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile rimuovere le cartelle.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONECARTELLE {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONECARTELLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sono state trovate o non sono state accessibili le cartelle della distribuzione client. 
        ///Verificare a mano che la cartella {0} sia libera..
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONECARTELLECLIENT {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONECARTELLECLIENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sono state trovate o non sono state accessibili le cartelle della distribuzione server.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONECARTELLESERVER {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONECARTELLESERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile rimuovere la chiave di registro &quot;{0}&quot;.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONECHIAVE {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONECHIAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile rimuovere il file &quot;ODBC4Applicazioni.config&quot;{0} Eliminarlo manualmente (verificare l&apos;errore).
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONEFILECONFIG {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONEFILECONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Votre logiciel a été désintallé avec succés, mais il n&apos;a pas été possibile éliminer le dossier racine suivant dudit logiciel {0}.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONEPRGUNISTALL {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONEPRGUNISTALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile rimuovere il programma uninstall.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONEPRGUNISTALLFALLITO {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONEPRGUNISTALLFALLITO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile rimuovere le voci dai programmi.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONEPRODOTTI {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONEPRODOTTI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile rimuovere la cartella &quot;{0}&quot;.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONESIAR {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONESIAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sono state trovate o non sono state accessibili le cartelle di installazione relative a COSMO TW.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONETESEO {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONETESEO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Normale rimozione di {0} e tutti i Prodotti installati da se in &quot;{1}\l&quot;.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONETUTTOBILANCIO {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONETUTTOBILANCIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sono state trovate o non sono state accessibili le cartelle relative a tutti i modelli e documenti archiviati installati in &quot;{0}\l&quot; ed &quot;{1}\l&quot;
        ///Impossibile rimuovere cosi le cartelle? Verificare a mano che la cartella &quot;{0}\l&quot; ed &quot;{1}\l&quot; sia libera..
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_RIMOZIONETUTTOMODELLI {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_RIMOZIONETUTTOMODELLI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Selezionare la modalità di rimozione che si desidera utilizzare.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MBX_SELEMODALITARIMOZIONE {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MBX_SELEMODALITARIMOZIONE", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a La preparazione alla disinstallazione del programma verrà avviata.
        ///
        ///Verranno rimosse le seguenti componenti:
        ///
        ///Bilancio di esercizio e Pareri
        ///-Bilanci Client
        ///-Bilanci Server
        ///-Seduteweb/ncs
        ///-Seduteweb/ad-addebiti
        ///-Agenti di calcolo (Siar, Titolario, Basic Objects)
        ///-Nella costruzione della composizione delle voci di bilancio
        ///-Procedure in esplosione di dettaglio.
        ///
        ///Bilanci infrannuali.
        ///-Bilanci Client
        ///-Bilanci Server
        ///-Agenti di calcolo (Siar, Titolario, Basic Objects)
        ///
        ///Per confermare È
        ///necessario procede [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_MSGBOX_PREDISPOSIZIONEUNINSTALL {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_MSGBOX_PREDISPOSIZIONEUNINSTALL", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimozione dell&apos;applicazione client.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_RDO_RADCLIENT {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_RDO_RADCLIENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimozione dell&apos;applicazione server.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_RDO_RADSERVER {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_RDO_RADSERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimozione dell&apos;applicazione standalone.
        /// </summary>
        internal static string FRMUNINSTALLTYPE_RDO_RADSTANDALONE {
            get {
                return ResourceManager.GetString("FRMUNINSTALLTYPE_RDO_RADSTANDALONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore.
        /// </summary>
        internal static string WKIUNISTALLME_GLOB_ERRORE {
            get {
                return ResourceManager.GetString("WKIUNISTALLME_GLOB_ERRORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore chiave di registro:.
        /// </summary>
        internal static string WKIUNISTALLME_GLOB_VALORECHIAVEKO {
            get {
                return ResourceManager.GetString("WKIUNISTALLME_GLOB_VALORECHIAVEKO", resourceCulture);
            }
        }
    }
}
