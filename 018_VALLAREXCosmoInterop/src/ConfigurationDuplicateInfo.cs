using System;
using System.Collections.Generic;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{

    /// <summary>
    /// Consente di definire tutti gli ambienti duplicati disponibili sul server e censiti sullo Spazio Duplica
    /// </summary>
    [Serializable()]
    public class AmbienteDuplicati
    {
        /// <summary>
        /// Keyed by "year#path", so one year can hold several duplicated environments, and adding
        /// the same year and path again replaces the earlier entry.
        /// </summary>
        System.Collections.Hashtable m_ht = new System.Collections.Hashtable();
        /// <summary>
        /// Holds each year once, as both key and value, so Years and ContainsYear never need to
        /// scan m_ht.
        /// </summary>
        System.Collections.Hashtable m_htYears = new System.Collections.Hashtable();
        /// <summary>
        /// restituisce una stringa rappresentativa dell'oggetto
        /// </summary>
        public override string ToString()
        {
            StringBuilder lreturn = new StringBuilder();
            lreturn.Append("Anni count=" + this.m_htYears.Keys.Count.ToString());
            lreturn.Append(" Items count=" + this.m_ht.Keys.Count.ToString());
            foreach (System.Collections.DictionaryEntry ldictionaryentry in this.m_ht)
            {
                lreturn.Append(" " + ldictionaryentry.Key);
            }

            return lreturn.ToString();

        }


        /// <summary>
        /// Aggiungo un nuovo anno disponibile
        /// </summary>
        public void AddItem(int year, string pPath, AmbienteDuplicato pAmbienteDuplicato)
        {
            // Writing through the indexer rather than Add makes a repeated year or key overwrite
            // the entry instead of throwing.
            this.m_htYears[year] = year;
            this.m_ht[year.ToString() + "#" + pPath] = pAmbienteDuplicato;
        }


        /// <summary>
        /// Restituisce tutti gli anni in forma int censiti nella configurazione dello spazio Duplica
        /// </summary>
        public System.Collections.ICollection Years
        {
            get
            {
                // These keys are boxed ints, so callers cast each item to int.
                return this.m_htYears.Keys;
            }
        }

        /// <summary>
        /// Verifico se esiste configurazione per uno specifico anno
        /// </summary>
        public bool ContainsYear(int pYear)
        {
            return m_htYears.ContainsKey(pYear);
        }

        /// <summary>
        /// Restituisce gli ambienti duplicati associati ad uno specifico anno
        /// </summary>
        public List<AmbienteDuplicato> AmbienteDuplicatiForYear(int pyear)
        {
            return AmbienteDuplicatiForYear(pyear, false);
        }
        /// <summary>
        /// Restituisce gli ambienti duplicati associati ad uno specifico anno
        /// </summary>
        /// <param name="pFromduplicaCFGOnly">se true estraggo solamente quelli provenienti da duplicati.cfg</param>
        public List<AmbienteDuplicato> AmbienteDuplicatiForYear(int pyear, bool pFromduplicaCFGOnly)
        {
            using (VALLAREX.Utils.Trace.TraceContext ltrace = new VALLAREX.Utils.Trace.TraceContext())
            {
                List<AmbienteDuplicato> lreturn = new List<AmbienteDuplicato>();
                foreach (System.Collections.DictionaryEntry ldic in this.m_ht)
                {
                    // This is a plain prefix match on the decimal text of the year, not a split on
                    // '#'. Year 201 also matches the key "2019#...", so it relies on every year
                    // having the same number of digits.
                    if (((string)ldic.Key).StartsWith(pyear.ToString()))
                    {
                        AmbienteDuplicato loAmbienteDuplicato = (AmbienteDuplicato)ldic.Value;

                        // When pFromduplicaCFGOnly is false every match is kept. When it is true,
                        // only environments with FromDuplicaCFG set are kept.
                        if (pFromduplicaCFGOnly == false || loAmbienteDuplicato.FromDuplicaCFG == true)
                        {
                            lreturn.Add(loAmbienteDuplicato);
                            ltrace.TraceMessage("year found=" + pyear.ToString());
                        }
                    }
                    else
                    {
                        // This trace fires once for every non-matching key, so it does not mean
                        // the year is absent overall. An absent year simply gives an empty list.
                        ltrace.TraceMessage("year not found=" + pyear.ToString());
                    }

                }

                return lreturn;
            }
        }
    }


    [Serializable()]
    public class PutAllInitDataIntoDatabaseRequest
    {
        /// <summary>
        /// E' il valore di range per ogni stage di avanzamento previsto
        /// </summary>
        public const int StageRange = 100;


        /// <summary>
        /// il folder di lavoro del lato server nel quale definire l'insieme dei files iniziali necessari per il settignup inziale
        /// il server lo valorizza automaticamente sulla base della plugin instance in fase di verifica della prima connect
        /// </summary>
        private string m_InitDataWorkingdir;

        public VALLAREX.Cosmo.Interop.Plugins.InitDataStage Stage;

        
        /// <summary>
        /// Il folder di lavoro server side
        /// </summary>
        public string InitDataWorkingdir
        {
            get { return m_InitDataWorkingdir; }
            set { m_InitDataWorkingdir = value; }
        }

       
        /// <summary>
        /// E' il path di un directory dalla quale reperire tutti i files dei dati da scaricare su database applicativo
        /// Drive:\directory ove risiedono i files di inizializzazione dati di plugin scelta (ex sis.dll)
        /// </summary>
        public string DirectoryToParse = "";


    }

    [Serializable()]
    public class PutDataIntoDataBaseRequest
    {
        /// <summary>
        ///  true se il file dell'inzializzazione dei dati e' di test inziale ossia corrisponde 
        ///  alla base archivistica principale
        /// </summary>
        public bool IsMainFileOfAMultilinguageFileSet;


        /// <summary>
        /// definisce la modalità di lettura dei dati plugin based utilizzata in questa fase
        /// </summary>
        public InitDataWorkMode InitDataWorkMode;


        /// <summary>
        /// E' il path dal quale reperisco i dati da inizializzare Drive:\percorso sql init file
        /// </summary>
        public string FilePath = "";



    }

    /// <summary>
    /// effettua una richiesta di set configuration al server
    /// </summary>
    [Serializable()]
    public class SetProductActiveLanguagesInfoRequest
    {
        /// <summary>
        /// Se true eseguo una modifica secca sulle preferenze di lingua tramite DROP-ADD sulla chiave PATH
        /// Se false eseguo un ADD
        /// </summary>
        public bool DropExistingSettings = false;


        /// <summary>
        /// serve a tarare la lista delle lingue suggerite in funzione del paese di provenienza
        /// </summary>
        public string Country = "";


    }

    /// <summary>
    /// dettaglia un'ambiente duplicato offline
    /// </summary>
    [Serializable()]
    public class AmbienteDuplicato
    {
        private bool m_FromDuplicaCFG = false;
        /// <summary>
        /// Indica se l'ambiente nel mio interscambio
        /// proviene dalla configurazione dalla configurazione dello spazio di Duplica
        /// </summary>
        public bool FromDuplicaCFG
        {
            get { return m_FromDuplicaCFG; }
            set { m_FromDuplicaCFG = value; }
        }




        private string m_TrademarkOverride;

        /// <summary>
        /// se la chiave e'popolata la uso per effettuare un override del trademark 
        /// sulla base della trademark passato in imput = future usage
        /// </summary>
        public string MappedTrademark(string pinputtrademark)
        {
            using (VALLAREX.Utils.Trace.TraceContext ltrace = new VALLAREX.Utils.Trace.TraceContext())
            {
                string lreturn = pinputtrademark;
                ltrace.TraceMessage("pinputtrademark=" + pinputtrademark + " m_TrademarkOverride=" + this.m_TrademarkOverride);
                
                
                // With no override configured, the input trademark comes back unchanged, null
                // included.
                if (!string.IsNullOrEmpty(this.m_TrademarkOverride))
                {
                    // The override is a comma-separated list of from=to pairs, for example
                    // "A=B,C=D". Given input "C" the method returns "D".
                    string[] lOverRidestring = m_TrademarkOverride.Split(',');
                    foreach (string ls in lOverRidestring)
                    {
                        string[] lSplit2 = ls.Split('=');
                        // Entries without exactly one '=' are skipped. If several pairs match the
                        // same input, the last one wins. Matching is case sensitive.
                        if (lSplit2.Length == 2 && lSplit2[0] == pinputtrademark)
                        {
                            lreturn = lSplit2[1];
                        }
                    }
                }

                ltrace.TraceMessage("lreturn=" + lreturn);

                return lreturn;
            }
        }
        /// <summary>
        /// anno di appartenenza del repoisytory dell'ambiente duplicato
        /// </summary>
        public int Anno;
        private string mDescription;
        /// <summary>
        /// E'il percorso fisico dell'ambiente duplicato
        /// </summary>
        public string Path;
        /// <summary>
        /// data di creazione dell'ambiente duplicato.
        /// Se nullo l'ambiente duplicato e' inesistente
        /// </summary>
        public DateTime DataCreazione;
        /// <summary>
        /// E' l'utente memorizzato con il quale effettuare una login al server
        /// Va quasi sempre ad admin
        /// </summary>
        public string DefaultTrustedLogin;

        /// <summary>
        /// restituisce una descrizione dell'elemento
        /// </summary>
        public override string ToString()
        {
            // Falls back to the path when no description was given.
            if (string.IsNullOrEmpty(this.mDescription))
            {
                return this.Path;
            }
            else
            {
                return this.mDescription;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AmbienteDuplicato(string pAnno, string pPath, string pCreationDate, string pCreationTime, string pDescription)
        {
            using (VALLAREX.Utils.Trace.TraceContext oo = new VALLAREX.Utils.Trace.TraceContext())
            {

                // Objects built by this constructor always count as coming from the Duplica
                // configuration.
                this.FromDuplicaCFG = true;
                this.mDescription = pDescription;
                // int.Parse throws on a non-numeric or null year, so the object is never built
                // with a bad year.
                this.Anno = int.Parse(pAnno);
                this.Path = pPath;
                // Date and time are joined and must be exactly 14 digits, ddMMyyyy then HHmmss,
                // for example "31122009" + "235959". Anything else makes ParseExact throw.
                this.DataCreazione = DateTime.ParseExact(pCreationDate + pCreationTime, "ddMMyyyyHHmmss", new System.Globalization.CultureInfo("it-IT", true));
                this.DefaultTrustedLogin = "admin";
                // Only environments before 2010 read a trademark override. It is looked up in the
                // product settings using the environment path as the key.
                if (this.Anno < 2010)
                {
                    string lkey = pPath;
                    string linfo = "";
                    VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Settings", lkey, "", VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref linfo);
                    oo.TraceMessage("lkey=" + lkey + " loverrideInfo=" + linfo);
                    // An empty setting leaves m_TrademarkOverride null, so MappedTrademark returns
                    // its input unchanged.
                    if (!string.IsNullOrEmpty(linfo))
                    {
                        this.m_TrademarkOverride = linfo;
                    }


                }
            }

        }

    }


    /// <summary>
    /// Consente di far riferimento alle principali chiavi di sistema per mezzo di oggetti tipizzati
    /// Evita l'insorgere di errori legati all'uso di stringhe senza strong type
    /// </summary>
    public class SystemParameters
    {

        /// <summary>
        /// Every product-info accessor resolves the provider fresh for the named configuration.
        /// Nothing is cached here.
        /// </summary>
        private static VALLAREX.Cosmo.Interop.Plugins.Manifest.IPluginInstancesProvider msPluginInstancesProvider(string pConfigurationName)
        {
            return VALLAREX.Cosmo.Interop.Plugins.Manifest.PluginInstancesProvider.ConfiguredProvider(pConfigurationName);
        }

        /// <summary>
        /// This is the configuration store name passed to VALLAREXConfigStorage.GetParameter, so
        /// changing it moves every lookup that uses it.
        /// </summary>
        public static string PRODUCT_CONFIG { get { return "BPOINT"; } }

        /// <summary>
        /// The text of a false setting in the configuration store.
        /// </summary>
        public const string FALSE = "FALSE";

        //BreakPoint = per definire lo stile dei messaggi utilizzati lato launcher

        public static string PRODUCT_BEHAVIOUR(string pConfigurationName){return msPluginInstancesProvider(pConfigurationName).GetLegacyInfo("productbehaviour");}

        public static string PRODUCT_NAME(string pConfigurationName){return msPluginInstancesProvider(pConfigurationName).GetLegacyInfo("productname");}//"archiVista" in futuro meglio parametrizzare

        public static string PRODUCT_DESCRIPTION(string pConfigurationName) { return msPluginInstancesProvider(pConfigurationName).GetLegacyInfo("productdescription"); } //"Knowledge Management studio"
        public static string PRODUCT_COPYRIGHT(string pConfigurationName) { return msPluginInstancesProvider(pConfigurationName).GetLegacyInfo("productcopyright"); }
        public static string PRODUCT_TRADEMARK(string pConfigurationName) { return msPluginInstancesProvider(pConfigurationName).GetLegacyInfo("producttrademark"); }
    }
    

    /// <summary>
    /// consente di definire l'insieme dei percorsi nei quali e'installato il prodotto
    /// </summary>
    [Serializable()]
    public class DupPathInfoList : System.Collections.ArrayList
    {
        /// <param name="pmsg">se false, mi viene passato un messaggio di errore come out parameter</param>
        public bool CheckAllDuplicatedConfigurationAreAssigned(System.Collections.ArrayList pArrayListOf_JaldarelProductConfigurationInfo, out string pmsg)
        {
            StringBuilder lreturn = new StringBuilder();
            foreach (JaldarelProductConfigurationInfo lJaldarelProductConfigurationInfo in pArrayListOf_JaldarelProductConfigurationInfo)
            {
                bool lFound = false;
                // The loop keeps going after a match. The only requirement is at least one DupPath
                // equal to the configuration's SisPathInPathConf, compared with ordinal,
                // case-sensitive string equality.
                foreach (DupPathInfo ldupPathInfo in this)
                {
                    if (ldupPathInfo.DupPath == lJaldarelProductConfigurationInfo.SisPathInPathConf)
                        lFound = true;
                }
                if (!lFound)
                {
                    // Each unassigned configuration adds one newline-terminated line, so the
                    // message lists them all.
                    lreturn.Append("Configurazione " + lJaldarelProductConfigurationInfo.SisPathInPathConf + " (" +
                            lJaldarelProductConfigurationInfo.ConfigurationDescription + ")" +
                                                                               " non assegnata\n");
                }
            }


            // Success is decided only by the message being empty. An empty input list therefore
            // returns true with an empty message.
            pmsg = lreturn.ToString();
            if (string.IsNullOrEmpty(pmsg))
                return true;
            else
                return false;
        }

        /// <summary>
        /// effettua un controllo sul contenuto della collection
        /// </summary>
        public void CheckIsValid()
        {
            bool lFound = false;
            Dictionary<string, string> lHash = new Dictionary<string, string>();

            foreach (DupPathInfo ldpi in this)
            {
                // Blank paths are ignored both for the duplicate check and for the at-least-one
                // rule.
                if (!string.IsNullOrEmpty(ldpi.DupPath))
                {
                    lFound = true;
                    // Duplicates are found with the default ordinal comparer, so paths differing
                    // only in case or a trailing slash count as distinct.
                    if (lHash.ContainsKey(ldpi.DupPath))
                        throw new VALLAREX.Cosmo.Interop.InteropException ("Il percorso " + ldpi.DupPath + " è utiilzzato piu' di una volta");
                    lHash.Add(ldpi.DupPath, null);

                }
            }

            // Throws when the list is empty or every DupPath is blank.
            if (!lFound)
                throw new VALLAREX.Cosmo.Interop.InteropException ("Deve essere selezionato almeno un percorso di configurazione dell'ambiente duplicato ");
        }

    }

    /// <summary>
    /// definisce il percorso di installazione e la sua descrizione associata per una generica installazione
    /// </summary>
    [Serializable()]
    public class DupPathInfo
    {
        private string m_OnlinePath = "";
        /// <summary>
        /// path fisico dell'installazione online di archiVista globalmente intesa
        /// </summary>
        public string OnlinePath
        {
            get { return m_OnlinePath; }
            set { m_OnlinePath = value; }
        }

        private string m_DupPath = "";
        /// <summary>
        /// path fisico dell'intallazione offline che consente il duplicAmbiente
        /// </summary>
        public string DupPath
        {
            get { return m_DupPath; }
            set { m_DupPath = value; }
        }

        private string m_OnlineConfigurationDescription = "";
        /// <summary>
        /// descrizione assegnata dal Sistemista
        /// </summary>
        public string OnlineConfigurationDescription
        {
            get { return m_OnlineConfigurationDescription; }
            set { m_OnlineConfigurationDescription = value; }
        }

        /// <summary>
        /// restituisce l'oggetto in forma stringa
        /// </summary>
        public override string ToString()
        {
            return "OnlinePath=" + this.OnlinePath + " OnlineConfigurationDescription=" + this.OnlineConfigurationDescription + " DupPath=" + this.DupPath;
        }


    }


    /// <summary>
    /// consente di definire un'insieme di percorsi di installazione del prodotto offline
    /// </summary>
    [Serializable()]
    public class JaldarelProductConfigurationInfo
    {

        private string m_SisPathInPathConf = "";
        public string SisPath = "";
        /// <summary>
        ///  typically E/Jaldarel/Sis
        /// </summary>
        public string ConfigurationDescription = "";



        public JaldarelProductConfigurationInfo(string pSisPath, string pSisPathInPathConf, string pConfigurationDescription)
        {
            // Assigned through the property so that any logic later added to its setter also runs
            // at construction.
            this.SisPathInPathConf = pSisPathInPathConf;
            this.SisPath = pSisPath;
            this.ConfigurationDescription = pConfigurationDescription;
        }

        public string SisPathInPathConf
        {
            get { return this.m_SisPathInPathConf; }
            set
            {
                this.m_SisPathInPathConf = value;
            }
        }
        public override string ToString()
        {
            // Shows the path used to match against DupPathInfo.DupPath.
            return this.SisPathInPathConf;
        }

    }




}
