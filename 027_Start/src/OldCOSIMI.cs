using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VelveDex;

namespace Start
{
    /// <summary>
    /// Starts one of the older COSIMI products, those installed under the client in wk\&lt;prodotto&gt;
    /// with their settings files (*.ini) beside the program. The environment that the product works
    /// on is the first argument of Start: AggiornaFileINI writes it into the settings files, in key
    /// PATH of section [AMBIENTE]; Esegui then starts wk\&lt;prodotto&gt;\&lt;prodotto&gt;.exe from its
    /// folder, with the options that follow the product name.
    /// The original class is not in the repository: this behaviour was specified anew for the suite.
    /// </summary>
    class OldCOSIMI
    {
        /// <summary>
        /// As in Studi and BPointSp, TRUE is 0 and FALSE is 1: return codes, not booleans.
        /// </summary>
        const int TRUE = 0;
        const int FALSE = 1;
        /// <summary>
        /// The options of the product start after the environment and the product name.
        /// </summary>
        const byte NUM_PARAMETRI_MIN = 2;
        const string SEZIONE_AMBIENTE = "AMBIENTE";
        const string CHIAVE_PATH = "PATH";

        private Log _Registratore;
        string[] _sArgs;
        string _sAmbiente = string.Empty;
        string _sProdotto = string.Empty;
        string _sPathClient = string.Empty;
        string _sPathProdotto = string.Empty;

        public OldCOSIMI(string[] args, string sAmbiente, string sPathClient, Log Registratore)
        {
            _sArgs = args;
            _sAmbiente = sAmbiente;
            _sProdotto = args[NUM_PARAMETRI_MIN];
            _sPathClient = sPathClient;
            _sPathProdotto = sPathClient + "\\wk\\" + _sProdotto;
            _Registratore = Registratore;
            _Registratore.Write("OldCOSIMI costruttore: _sAmbiente = " + _sAmbiente + " _sPathProdotto = " + _sPathProdotto);
        }

        /// <summary>
        /// Points every settings file of the product that has an [AMBIENTE] section at the environment.
        /// Returns FALSE when the product folder is missing or a file cannot be written.
        /// </summary>
        public int AggiornaFileINI()
        {
            try
            {
                if (!Directory.Exists(_sPathProdotto))
                {
                    _Registratore.Write("OldCOSIMI - AggiornaFileINI - Non esiste la cartella " + _sPathProdotto);
                    return FALSE;
                }
                foreach (string sFileIni in Directory.GetFiles(_sPathProdotto))
                {
                    // the extension without regard to case, as on Windows (TESEO.INI)
                    if (Path.GetExtension(sFileIni).Equals(".ini", StringComparison.OrdinalIgnoreCase)
                        && ScriviValoreIni(sFileIni, SEZIONE_AMBIENTE, CHIAVE_PATH, _sAmbiente))
                    {
                        _Registratore.Write("OldCOSIMI - AggiornaFileINI - Aggiornato " + sFileIni);
                    }
                }
                return TRUE;
            }
            catch (Exception ex)
            {
                _Registratore.Write("OldCOSIMI - AggiornaFileINI " + ex.ToString());
                MessageBox.Show(ex.ToString(), "OldCOSIMI - AggiornaFileINI", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return FALSE;
            }
        }

        /// <summary>
        /// Starts the product's program and does not wait for it. Returns TRUE when it was started,
        /// -2 when the program is missing (as Studi), FALSE on an exception.
        /// </summary>
        public int Esegui()
        {
            string sProgramma = _sPathProdotto + "\\" + _sProdotto + ".exe";
            string sParametri = string.Empty;
            try
            {
                if (Utility.AggiornaVariabileAmbientePath(_sPathClient + "\\bin"))
                {
                    _Registratore.Write("OldCOSIMI - Esegui - Aggiornamento variabile ambiente path effettuata: " + _sPathClient + "\\bin");
                }
                if (!File.Exists(sProgramma))
                {
                    MessageBox.Show("E' stata rilevata l'assenza del seguente file " + sProgramma + "\nNon e' possibile procedere.", "Start",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    _Registratore.Write("OldCOSIMI - Esegui - Errore manca il file " + sProgramma);
                    return -2;
                }
                for (int i = NUM_PARAMETRI_MIN + 1; i < _sArgs.Length; i++)
                {
                    sParametri += " \"" + _sArgs[i] + "\"";
                }
                _Registratore.Write("OldCOSIMI - Esegui - sProgramma = " + sProgramma);
                Process processo = new Process();
                processo.StartInfo.FileName = sProgramma;
                processo.StartInfo.Arguments = sParametri;
                processo.StartInfo.WorkingDirectory = _sPathProdotto;
                processo.Start();
                processo.Dispose();
                return TRUE;
            }
            catch (Exception ex)
            {
                _Registratore.Write("OldCOSIMI - Esegui - " + ex.ToString());
                MessageBox.Show(ex.ToString(), "OldCOSIMI - Esegui", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return FALSE;
            }
        }

        /// <summary>
        /// Sets key=value in the section of an INI file, names compared without regard to case, as the
        /// Windows profile functions do, which keep the file in the ANSI code page (1252, no byte-order
        /// mark) and its other lines as they are. A file without that section is left alone (false).
        /// </summary>
        private static bool ScriviValoreIni(string sFile, string sSezione, string sChiave, string sValore)
        {
            Encoding codifica = Encoding.GetEncoding(1252);
            string sTesto = File.ReadAllText(sFile, codifica);
            string sFineRiga = sTesto.Contains("\r\n") ? "\r\n" : "\n";
            List<string> righe = new List<string>(sTesto.Split(new string[] { sFineRiga }, StringSplitOptions.None));
            int iSezione = righe.FindIndex(r => r.Trim().Equals("[" + sSezione + "]", StringComparison.OrdinalIgnoreCase));
            if (iSezione < 0)
            {
                return false;
            }
            int iFine = iSezione + 1;
            while (iFine < righe.Count && !righe[iFine].TrimStart().StartsWith("["))
            {
                string sRiga = righe[iFine];
                int iUguale = sRiga.IndexOf('=');
                if (iUguale > 0 && sRiga.Substring(0, iUguale).Trim().Equals(sChiave, StringComparison.OrdinalIgnoreCase))
                {
                    righe[iFine] = sChiave + "=" + sValore;
                    File.WriteAllText(sFile, string.Join(sFineRiga, righe), codifica);
                    return true;
                }
                iFine++;
            }
            // a new key goes after the section's last non-empty line
            while (iFine > iSezione + 1 && righe[iFine - 1].Trim().Length == 0)
            {
                iFine--;
            }
            righe.Insert(iFine, sChiave + "=" + sValore);
            File.WriteAllText(sFile, string.Join(sFineRiga, righe), codifica);
            return true;
        }
    }
}
