using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;

namespace VALLAREX.UpdateGraf
{
    /// <summary>
    /// Compares product versions installed next to the B.Point with those in the migration file's
    /// [Versioning] section; slots are indexed by the i_ fields below, both arrays must keep the
    /// same length.
    /// </summary>
    class clsInfoVers
    {

        #region DEFINIZIONI

        //PREMESSA
        //Partendo dal presupposto che sul sistema di sviluppo siano presenti le versioni del B.Point e
        //dei prodotti aventi le corrette caratteristiche, sara' possibile creare e mantenere aggiornati
        //al miglior livello i files di migrazione contenenti le caratteristiche minime richieste per
        //poter eseguire correttamente le migrazione.

        //REGOLA
        //Non e'  ammesso l'aggiornamento se le versioni o le release del prodotto e/o tipologia sono
        //diverse tra B.Point e contenuti del file di migrazione. Prima dell'operazione di aggiornamento
        //si provvede ad effettuare il confronto tra le caratteristiche dichiarate nel file di migrazione
        //e quelle presenti nei dati grafici del B.Point. In caso di discrepanza
        //viene prodotto un messaggio di errore che riporta il valore registrato nel file di migrazione
        //e quello effettivo.


        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
                                string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
                                 string key, string def, StringBuilder retVal,
                            int size, string filePath);

        /// <summary>
        /// Missing key or file yields an empty string; values longer than 254 characters are cut
        /// off by the fixed buffer.
        /// </summary>
        private static string IniReadValue(string Section, string Key, string sfile)
        {
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, sfile );
            return temp.ToString();

        }

        //HASHTABLE delle versioni BPOINT e PRODOTTI comuni all'installazione

        private string _sinimigr = string.Empty;
        private string _spathsearch = string.Empty;

        /// <summary>
        /// A single space marks "no version", so Trim() filters unset slots while Substring calls
        /// on set slots still need six characters.
        /// </summary>
        private string[] BPvers =  { " ", " ", " ", " ", " "  };       // Hashtable vettoriale delle versioni del B.Point
        private string[] GRvers =  { " ", " ", " ", " ", " "  };       // Hashtable vettoriale delle versioni riportate nel file di migrazione

        private string TESEO_INI = "TESEO.INI";
        private string SIAR_INI = "SIAR.INI";
        private string OSRAW_INI = "OSRAW.INI";
        private string WKANBIL_INI = "WkAnbil.INI";
        private string TELVORIX2_INI = "Telvorix2.INI";
        private string TM_INI = "Tuttomodelli.INI";

        /// <summary>
        /// These indexes tie each product to one slot in BPvers and GRvers; changing one means
        /// changing the arrays and the message mapping together.
        /// </summary>
        private int i_TM = 1;
        private int i_SIAR = 2;
        private int i_BILANCIO = 3;
        private int i_BASILEA2 = 4;
        private int i_TESEO = 0;

        #endregion

        //verifica di compatibilita' delle versioni del B.Point e complementari
        public bool IsOkMigration(string filemigr, string pathBpoint, ref string ReturnMess)
        {
            // Stays true when a slot is empty on either side, so a product missing from either
            // source never blocks migration.
            bool ret = true;
            string lstrmess = string.Empty;

            // Both arrays are instance fields and are not reset here, so a second call on the same
            // object keeps migration values from the previous file for keys now absent.
            _sinimigr = filemigr;
            _spathsearch = pathBpoint;
            ReturnMess = string.Empty;

            ReadVersMigr();                 //lettura contenuto della sezione [Versioning]
            ReadVersInstalled();            //lettura versioni installate

            //forzature e semplificazioni per il confronto
            for (int i = 0; i < BPvers.Length; i++)
            {
                //per il b.point viene azzerata la seconda cifra in quanto non fondamentale all'aggiornamento
                if (BPvers[i].Trim() != string.Empty && BPvers[i].Substring(4, 1) == "0")
                {
                    // Values come from FormatVers as six digits "MMmmrr"; if the fifth character
                    // is zero the release pair is forced to "00", e.g. "040107" becomes "040100",
                    // while "040117" is left unchanged.
                    BPvers[i] = BPvers[i].Substring(0, 4) + "00";
                }

                //analogo per il file di migrazione
                if (GRvers[i].Trim() != string.Empty && GRvers[i].Substring(4, 1) == "0")
                {
                    GRvers[i] = GRvers[i].Substring(0, 4) + "00";
                }
                
            }

            //gestione versioni del B.Point
            for (int Ind = 0; Ind < BPvers.Length; Ind++)
            {
                // Only products present on both sides are compared; each mismatch adds one line,
                // so every incompatible product is reported, not just the first.
                if (GRvers[Ind].Trim() != string.Empty && BPvers[Ind].Trim() != string.Empty)
                {
                    if (BPvers[Ind] != GRvers[Ind])
                    {
                        string lstrtipo = string.Empty;
                        if (Ind == i_TM)
                        {
                            lstrtipo = "TuttoModelli";
                        }
                        if (Ind == i_SIAR)
                        {
                            lstrtipo = "Siar";
                        }
                        if (Ind == i_BILANCIO)
                        {
                            lstrtipo = "Bilancio";
                        }
                        if (Ind == i_BASILEA2)
                        {
                            lstrtipo = "Basilea2";
                        }
                        if (Ind == i_TESEO)
                        {
                            lstrtipo = "Teseo";
                        }
                        //error
                        lstrmess = "Versioni di " + lstrtipo + "  non compatibili [B.Point = " + BPvers[Ind] + " complementari = " + GRvers[Ind] + "]";
                        // Messages are separated by "\n"; ReturnMess is empty when the result is
                        // true.
                        ReturnMess += lstrmess + "\n";
                        ret = false;
                    }
                }
            }

            return ret;

        }

        /// <summary>
        /// lettura versioni nella stringa di migrazione
        /// </summary>
        private void ReadVersMigr()
        {
            string versione = string.Empty;

            // A key absent from the migration file leaves the slot at " ", which skips that
            // product in the comparison.
            versione = IniReadValue("Versioning", "TUTTOMODELLI", _sinimigr);
            if (versione != string.Empty)
            {
                GRvers[i_TM] = FormatVers(versione);
            }

            versione = IniReadValue("Versioning", "SIAR", _sinimigr);
            if (versione != string.Empty)
            {
                GRvers[i_SIAR] = FormatVers(versione);
            }

            versione = IniReadValue("Versioning", "BILANCIO", _sinimigr);
            if (versione != string.Empty)
            {
                GRvers[i_BILANCIO] = FormatVers(versione);
            }

            versione = IniReadValue("Versioning", "BASILEA2", _sinimigr);
            if (versione != string.Empty)
            {
                GRvers[i_BASILEA2] = FormatVers(versione);
            }

            versione = IniReadValue("Versioning", "TESEO", _sinimigr);
            if (versione != string.Empty)
            {
                GRvers[i_TESEO] = FormatVers(versione);
            }

        }

        /// <summary>
        /// lettura versioni dei b.point e prodotti collegati
        /// </summary>
        private void ReadVersInstalled()
        {
            BPvers[i_TM] = GetVerTM();
            BPvers[i_TESEO] = GetVerTeseo();
            BPvers[i_SIAR] = GetVerSiar();
            BPvers[i_BILANCIO] = GetVerBilancio();
            BPvers[i_BASILEA2] = GetVerBasilea();
        }

        /// <summary>
        /// Versione Tutto Modelli
        /// </summary>
        private string GetVerTM()
        {
            // The first line of vers.ini holds the version; an empty or missing file returns an
            // empty string.
            string lstrVer = _spathsearch + @"\wk\tm\vers.ini";
            string[] lstrElenco;
            string lstrVers = string.Empty;

            if (System.IO.File.Exists(lstrVer))
            {
                lstrElenco = System.IO.File.ReadAllLines(lstrVer);
                if (lstrElenco.Length > 0)
                {
                    lstrVers = FormatVers( lstrElenco[0] );
                }
            }
            return lstrVers;

        }      
        private string GetVerTeseo()
        {
            string versione = string.Empty;
            string lstrFileini = _spathsearch + @"\wk\teseo\" + TESEO_INI;

            versione = IniReadValue("TESEO", "Versione", lstrFileini);
            return FormatVers( versione );
        }

        private string GetVerSiar()
        {
            string versione = string.Empty;

            // SIAR.INI is passed without a directory, so the profile API looks it up in the
            // Windows directory, not under the B.Point path.
            versione = IniReadValue("SIAR", "Versione", SIAR_INI);
            return FormatVers(versione);
         
        }

        //VERSIONE PRODOTTO BILANCIO
        private string GetVerBilancio()
        {
            string versione = string.Empty;
            String lstrFileini = _spathsearch + @"\wk\bilancio\" + WKANBIL_INI;

            versione = IniReadValue("AMBIENTE", "VRINST", lstrFileini);
            return FormatVers(versione); 
        }

        //VERSIONE PRODOTTO BASILEA 2
        private string GetVerBasilea()
        {
            string versione = string.Empty;
            string lstrFileini = _spathsearch + @"\wk\b2\" + TELVORIX2_INI;
            
            versione = IniReadValue("AMBIENTE", "VRINST", lstrFileini);
            return FormatVers(versione);
        }

        /// <summary>
        /// Normalises "M.m.r" to six digits, major and minor padded to two, e.g. "4.1.7" -&gt; "04"
        /// + "01" + "7" -&gt; "04017" -&gt; "040170". Null or empty gives an empty string.
        /// </summary>
        private string FormatVers(string s)
        {
            string risultato = s;
            string parte = string.Empty;

            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            int sep = s.IndexOf(".");
            if (sep > 0)
            {
                parte = s.Substring(0, sep).PadLeft(2, '0');
                // Assumes the original string has at least two characters; a single-character
                // value with no dot never gets here, but "4." does and becomes "04".
                risultato = parte + risultato.Substring(2);

                s = s.Substring(sep + 1);
                sep = s.IndexOf(".");
                if (sep > 0)
                {
                    parte = s.Substring(0, sep).PadLeft(2, '0');
                    risultato = risultato.Substring(0, 2) + parte + s.Substring(sep + 1);
                }
            }

            // Remaining dots are dropped and the result padded to six; strings already longer than
            // six are kept whole, so comparisons are string equality on these forms.
            return risultato.Replace(".","").PadRight(6, '0');
        }

    }
}
