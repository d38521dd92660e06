/*
 * Gathers the registry records of the TESEO, SIAR and TM sources under PathDati into one text
 * file, anagra.txt, in the OUTPUT folder. ExecGetAnag checks the source folders and runs TMBP.EXE
 * when PathDati\TM\T exists. It then calls AvviaImport to load each source into tables and
 * AvviaExport to write them out. Each exported record begins with a digit: WriteInfo sends '2'
 * records to the natural-person file and '1' records to the legal-person file, and AvviaExport
 * joins the two with persons first. Duplicates are avoided through call order and lists: TM keys
 * suppress the same codes in TESEO and SIAR, TESEO keys suppress SIAR intermediaries, and people
 * are matched by fiscal code or name.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Windows.Forms; 
 
namespace VALLAREX.UpdateGraf
{
    
	/// <summary>
	/// Instances carry state between phases: AvviaImport fills the tables that the export methods
	/// read, and key lists built by one export method are read by later ones, so calls on one
	/// instance depend on each other.
	/// </summary>
	internal class clsGetAnag
    {
        /// <summary>
        /// Identity of a person or company used only for the duplicate checks in PresenzaInLista.
        /// Being a struct, each ArrayList.Add boxes a copy, so callers can overwrite one variable
        /// after adding it without changing the stored entry.
        /// </summary>
        public struct DatiAnag
        {
            public string Tipo;
            public string Codice;
            public string CodFis;
            public string Cognome;
            public string Nome;
        }

        /// <summary>
        /// Receives a progress text; the class calls it once per phase and once per imported or
        /// exported record, on the thread running ExecGetAnag.
        /// </summary>
        public delegate void GetAnagEventHandler(string AnagName);

        #region campi
        private string _pathDati = string.Empty;
        /// <summary>
        /// Invoked without a null check, so it must be assigned before ExecGetAnag runs; otherwise
        /// the first progress call throws NullReferenceException.
        /// </summary>
        public clsGetAnag.GetAnagEventHandler AnagGetted;
        /// <summary>
        /// Raw tables loaded by AvviaImport, with SIAR split into clients and intermediaries; each
        /// stays an empty table on a fresh instance when its source file is missing.
        /// </summary>
        private DataTable _dtSiarClienti = new DataTable();
        private DataTable _dtSiarInter = new DataTable();
        private DataTable _dtTeseo = new DataTable();
        private DataTable _dtTM = new DataTable();
        /// <summary>
        /// Tables returned by FiltroDt, from which GeneraArray builds the key lists used by the
        /// export methods.
        /// </summary>
        private DataTable _dtSiarClientiFiltered = new DataTable();
        private DataTable _dtSiarInterFiltered = new DataTable();
        private DataTable _dtTeseoFiltered = new DataTable();
        private DataTable _dtTMFiltered = new DataTable();

        /// <summary>
        /// Scratch table shared by all export methods: each read overwrites it, and the export
        /// calls that follow use it at once.
        /// </summary>
        private DataTable _dtAnag = new DataTable();
        private DataTable _dtAnag2 = new DataTable();
        /// <summary>
        /// Holds the representative read for a SIAR intermediary in ExportIntermediariSIAR.
        /// </summary>
        private DataTable _dtAnagRapp = new DataTable();
        /// <summary>
        /// Output folder PathDati\OUTPUT, set by both ExecGetAnag and AvviaImport; the TMBP.EXE
        /// step and all three text files use it.
        /// </summary>
        private String PathElab = String.Empty;
        private String _NameLogFile = String.Empty;
        private String _NameStatusFile = String.Empty;
        private String NomeFileExport = String.Empty;
        /// <summary>
        /// One dbInterface shared by all phases; ClearPath and SetPathDb are called again at the
        /// start of AvviaImport, ExportPersFis and ExportPersGiur before each reads from it.
        /// </summary>
        private dbInterface dbi = new dbInterface();
        /// <summary>
        /// Key lists from GeneraArray, each key a type digit, a six-character code and, for TM
        /// only, the id_ditta. ExportTuttoModelli fills _alTM and ExportTESEO fills _alTESEO, and
        /// later export methods test against them.
        /// </summary>
        private ArrayList _alTESEO = new ArrayList();
        private ArrayList _alSIAR = new ArrayList();
        private ArrayList _alTM = new ArrayList();

        /// <summary>
        /// Row counts per source, zeroed in AvviaImport and raised by FiltroDt.
        /// </summary>
        private int counter_SIAR;
        private int counter_TESEO;
        private int counter_TM;
        /// <summary>
        /// Per-run log created in ExecGetAnag from NameLogFile; AvviaImport, AvviaExport and
        /// ExecGetAnag write through it, so ExecGetAnag must create it first.
        /// </summary>
        private LogWriter _logFile;
        #endregion

        #region proprieta

        /// <summary>
        /// Root folder of the migration data; ExecGetAnag requires at least one of the subfolders
        /// TESEO, BILANCIO, B2, SIAR2003 or TM beneath it and creates OUTPUT there.
        /// </summary>
        public string PathDati
        {
            get { return _pathDati; }
            set { _pathDati = value; }
        }
        /// <summary>
        /// Read when ExecGetAnag creates the LogWriter, so it must be set before that call.
        /// </summary>
        public string NameLogFile
        {
            get { return this._NameLogFile; }
            set { this._NameLogFile = value; }
        }     

        public string NameStatusFile
        {
            get { return this._NameStatusFile; }
            set { this._NameStatusFile = value; }
        }

        #endregion

        /// <summary>
        /// Returns true only when both the import and the export phase succeed. Each failed phase
        /// shows a message box and logs an error, while exceptions raised outside the phases are
        /// logged and rethrown. pPathBPoint is the folder that holds WK\TM\TMBP.EXE.
        /// </summary>
        public bool ExecGetAnag(string pPathBPoint)
        {
            string sOut = string.Empty;
            bool isImportSuccessfull = false;
            bool isExportSuccessfull = false;
            string sPathElab = string.Empty;
            bool bSuccess = false;
            try
            {

                // LOG FILE          
                _logFile = new LogWriter();
                _logFile.FileName = NameLogFile;



                // Creating OUTPUT first gives TMBP.EXE an existing target folder; CreateDirectory
                // does nothing when the folder already exists.
                PathElab = PathDati + @"\OUTPUT";
                // FrmUpdGraf._logfile is a separate log kept by the form; it receives the paths
                // and the command line, while _logFile receives the phase messages.
                FrmUpdGraf._logfile.WriteMessage("pPathBPoint=" + pPathBPoint + " PathElab=" + PathElab, "INF");
                Directory.CreateDirectory(PathElab);


                // The check passes when any one of the five subfolders exists. Only when all are
                // missing does the method stop and return false, after OUTPUT has already been
                // created.
                if (!Directory.Exists(PathDati + @"\TESEO") && !Directory.Exists(PathDati + @"\BILANCIO") && !Directory.Exists(PathDati + @"\B2") && !Directory.Exists(PathDati + @"\SIAR2003") && !Directory.Exists(PathDati + @"\TM"))
                {                
                    MessageBox.Show("La cartella destinazione non contiene i dati di migrazione", "Migrazione Grafici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _logFile.WriteMessage("La cartella destinazione non contiene i dati di migrazione", "ERR");
                    return bSuccess;  
                }
                // The TM preparation step runs only when PathDati\TM\T exists; otherwise
                // AvviaImport goes on with whatever TM file it finds.
                string sPathTmp = PathDati + @"\TM\T";
                if (Directory.Exists(sPathTmp))
                {
                    // ESEGUO MIGRA PER TUTTOMODELLI
                    _logFile.WriteMessage("In corso analisi anagrafiche Tuttomodelli", "INF");
                    AnagGetted("Anagrafiche TUTTOMODELLI - Preparazione in corso.....");
                    
                    // A missing executable raises an exception, which the catch below logs and
                    // rethrows.
                    System.Diagnostics.Process oProc = new System.Diagnostics.Process();
                    oProc.StartInfo.FileName = pPathBPoint + @"\WK\TM\TMBP.EXE";
                    if(!File.Exists(oProc.StartInfo.FileName))
                        throw new   Exception("Il file " + oProc.StartInfo.FileName + " non esiste");
                    // The folders are quoted: a space would split them, and Mono reads a bare backslash as an escape.
                    oProc.StartInfo.Arguments = "MIGRA_TM \"" + sPathTmp + "\" \"" + PathElab + "\"";
                    FrmUpdGraf._logfile.WriteMessage("ExecGetAnag. Filename=" + oProc.StartInfo.FileName + " Arguments=" + oProc.StartInfo.Arguments, "INF");

                    // WaitForExit blocks until the external program ends, so AvviaImport starts
                    // only after it has written into PathElab.
                    oProc.Start();
                    oProc.WaitForExit();
                    _logFile.WriteMessage("Analisi Anagrafiche Tuttomodelli completata", "INF");
                }
                _logFile.WriteMessage("Preparazione file anagrafiche complessivo", "INF");
                // IMPORTO FILE TXT IN DATATABLE

                isImportSuccessfull = AvviaImport();
                _logFile.WriteMessage("AvviaImport terminato con codice di ritorno:" + isImportSuccessfull.ToString(), "INF");
                // Export runs only after a successful import, since it reads the tables the import
                // filled.
                if (isImportSuccessfull)
                {
                    // ESEGUO EXPORT DATATABLE IN FILE TXT
                    _logFile.WriteMessage("Avvio fase generazione file dati anagrafiche", "INF");
                    isExportSuccessfull = AvviaExport();
                    _logFile.WriteMessage("AvviaExport terminato con codice di ritorno:" + isExportSuccessfull.ToString(), "INF");
                }
                else
                {
                    
                    MessageBox.Show("Errore nella fase di import dei dati. Contattare l'assistenza", "Migrazione Grafici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    _logFile.WriteMessage("Preparazione file anagrafiche fallita (1)", "ERR");
                }
                // isExportSuccessfull stays false when the import failed, so in that case the
                // export message box also appears after the import one.
                if (isExportSuccessfull)
                {
                    _logFile.WriteMessage("Uscita da ExecAnag con successo", "INF");
                    bSuccess = true;
                }
                else
                {
                   
                    MessageBox.Show("Errore nella fase di export dei dati. Contattare l'assistenza", "Migrazione Grafici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    _logFile.WriteMessage("Preparazione file anagrafiche fallita (2)", "ERR");
                }
            }
            catch (Exception ex)
            {
                _logFile.WriteMessage("Errore in esecuzione prelievo anagrafiche:" + ex.Message, "ERR");             
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

          
            return bSuccess;
            }


        /// <summary>
        /// Tests whether the text of TestValue parses as an Int32: "35" gives true and "3A" gives
        /// false. Only FormatException is caught, so a number beyond Int32 range raises
        /// OverflowException to the caller, and a null TestValue throws on ToString.
        /// </summary>
        public bool IsNumeric(object TestValue)
        {
            try
            {
                int result = System.Convert.ToInt32(TestValue.ToString());
                return true;
            }
            catch (System.FormatException)
            {
                return false;
            }
        }


        /// <summary>
        /// Turns the filtered table of one source into string keys: type, then code cut or padded
        /// to six characters, then id_ditta for TM. For SIAR a Tipo of 'P' becomes '2' and any
        /// other value '1', matching the digits WriteInfo routes on. Example: SIAR Codice "123"
        /// with Tipo "P" gives "2123   "; TM codice "AB1", tipo_ditta "1" and id_ditta "7" give
        /// "1AB1   7". TipoAna picks the SIAR table and is ignored for the other sources.
        /// </summary>
        private ArrayList GeneraArray(dbInterface.NomeDB NomeDb, string TipoAna)
        {
            string SValore = string.Empty;
            string STipoAna = string.Empty;
            string SIdDitta = string.Empty;
            string SCodice = string.Empty;
            string STipo = string.Empty;
            string STipoIntermed = string.Empty;
            System.Data.DataTable dt = new DataTable();
            ArrayList alAnagYosfin = new ArrayList();


            // Column names differ per source; a TipoAna other than Clienti or Intermediari leaves
            // dt as an empty table, and the result is an empty list.
            if (NomeDb == dbInterface.NomeDB.TESEO)
            {
                SCodice = "CodAnagrafica";
                STipo = "TipoAnagrafica";
                SIdDitta = string.Empty;
                dt = _dtTeseoFiltered.Copy();
            }

            if (NomeDb == dbInterface.NomeDB.SIAR)
            {
                SCodice = "Codice";
                STipo = "Tipo";
                SIdDitta = string.Empty;
                if (TipoAna == "Clienti")
                    dt = _dtSiarClientiFiltered.Copy();
                if (TipoAna == "Intermediari")
                    dt = _dtSiarInterFiltered.Copy();
            }
            if (NomeDb == dbInterface.NomeDB.TM)
            {
                dt = _dtTMFiltered.Copy();
                SCodice = "codice";
                STipo = "tipo_ditta";
                SIdDitta = "id_ditta";
            }

            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // PadRight followed by Substring always yields exactly six characters, so
                    // later code can cut keys at fixed positions: code at 1 to 6, id_ditta from 7.
                    SValore = dt.Rows[i][SCodice].ToString().PadRight(6, ' ').Substring(0, 6);
                    STipoAna = dt.Rows[i][STipo].ToString();
                    if (NomeDb == dbInterface.NomeDB.TM)
                    {
                        SIdDitta = dt.Rows[i][SIdDitta].ToString();
                    }
                    else
                    {
                        SIdDitta = string.Empty;
                    }
                    if (NomeDb == dbInterface.NomeDB.SIAR)
                    {
                        if (STipoAna == "P")
                            STipoAna = "2";
                        else
                            STipoAna = "1";
                    }
                    if (NomeDb == dbInterface.NomeDB.TM)
                    {
                        SValore = SValore.PadRight(6, ' ');
                    }
                    alAnagYosfin.Add(STipoAna + SValore + SIdDitta);
                }
            }
            catch
            { 
            }
            
            // An exception inside the loop is swallowed, so the list holds only the keys built
            // before the failing row.
            return alAnagYosfin;
        }


        /// <summary>
        /// Exports every TM company whose tipo_ditta is not '3', writing the records produced by
        /// the dbInterface TM export calls through WriteInfo. It also fills _alTM, which
        /// PresenzaInTM uses in ExportTESEO, ExportSIAR and ExportIntermediariSIAR, so it must run
        /// before them. _alTM keeps all its keys even if the loop fails, because it is assigned
        /// before the loop starts.
        /// </summary>
        private void ExportTuttoModelli(DataWriter DatiPF, DataWriter DatiPG)
        {
            string sOut = string.Empty;
            string Codice = string.Empty;
            string TipoSog = string.Empty;
            string IdDitta = string.Empty;
            // IMPORTO TUTTOMODELLI
            DataTable dt = new DataTable();
            try
            {

                _alTM = GeneraArray(dbInterface.NomeDB.TM, string.Empty);
                //'Ciclo di esportazione TUTTO MODELLI

                if (_alTM.Count > 0)
                {
                    AnagGetted("Anagrafiche TUTTOMODELLI - Export in corso.....");
                    for (int i = 0; i < _alTM.Count; i++)
                    {
                        // Key layout from GeneraArray: the key "1AB1   7" gives TipoSog "1",
                        // Codice "AB1" and IdDitta "7".
                        Codice = _alTM[i].ToString().Substring(1, 6).Trim();
                        TipoSog = _alTM[i].ToString().Substring(0, 1);
                        IdDitta = _alTM[i].ToString().Substring(7).Trim();

                        AnagGetted("Export di :  " + Codice);
                        //'esporto sogg
                        _dtAnag = dbi.LeggiAnagraficaTM(Codice, TipoSog, IdDitta);

                        // An empty result makes Rows[0] throw, and the catch below then ends the
                        // whole TM loop. Companies with tipo_ditta '3' are skipped here, but their
                        // keys stay in _alTM and still hide matching TESEO and SIAR entries.
                        if (_dtAnag.Rows[0]["tipo_ditta"].ToString() != "3")
                        {

                            sOut = dbi.ExportAnagraficheTM(_dtAnag.Rows[0], true);

                            WriteInfo(DatiPF, DatiPG, sOut);

                            // scrivo gli indirizzi
                            sOut = dbi.ExportIndirizziTM(_dtAnag.Rows[0]);
                            WriteInfo(DatiPF, DatiPG, sOut);
                            //'esporto indirizzo conservazione

                            sOut = dbi.ExportIndirizziFiscaleTM(_dtAnag.Rows[0], "01");
                            WriteInfo(DatiPF, DatiPG, sOut);
                            //'esporto indirizzi fiscale
                            sOut = dbi.ExportIndirizziFiscaleTM(_dtAnag.Rows[0], "02");
                            WriteInfo(DatiPF, DatiPG, sOut);

                            //'esporto capitale sociale
                            sOut = dbi.ExportCapSocialeTM(_dtAnag.Rows[0]);
                            WriteInfo(DatiPF, DatiPG, sOut);

                            //' ATTIVITA'

                            sOut = dbi.ExportAttivitaTM(_dtAnag.Rows[0]);
                            WriteInfo(DatiPF, DatiPG, sOut);

                            //'CERCO UFFICIO
                            sOut = dbi.ExportUfficiTM(_dtAnag.Rows[0]);
                            WriteInfo(DatiPF, DatiPG, sOut);

                            sOut = dbi.ExportTitolareTM(_dtAnag.Rows[0]);
                            WriteInfo(DatiPF, DatiPG, sOut);

                            sOut = dbi.ExportLegaleRappTM(_dtAnag.Rows[0]);
                            WriteInfo(DatiPF, DatiPG, sOut);

                            // SOCI           
                            //' LEGGO SOCI DA TUTTO_MODELLI
                            DataTable dtSoci = dbi.LeggiSociTM(Codice, TipoSog);

                            // For each partner, part A comes first. The ExportLottoSociTM record
                            // follows only when part A produced text, and the ExportTitoliSociTM
                            // record only when that one did. Part B is written in every case, and
                            // j + 1 numbers the partners from 1.
                            for (int j = 0; j < dtSoci.Rows.Count; j++)
                            {
                                // ' genero parte  A 

                                sOut = dbi.ExportSociTM(_dtAnag.Rows[0], dtSoci.Rows[j], "A");
                                WriteInfo(DatiPF, DatiPG, sOut);

                                if (sOut != string.Empty)
                                {
                                    // esporto lotto
                                    sOut = dbi.ExportLottoSociTM(_dtAnag.Rows[0], dtSoci.Rows[j], (j + 1));
                                    WriteInfo(DatiPF, DatiPG, sOut);

                                    if (sOut != string.Empty)
                                    {
                                        // tipo quote
                                        sOut = dbi.ExportTitoliSociTM(_dtAnag.Rows[0], dtSoci.Rows[j], (j + 1));
                                        WriteInfo(DatiPF, DatiPG, sOut);
                                    }
                                }

                                // ' genero parte B
                                sOut = dbi.ExportSociTM(_dtAnag.Rows[0], dtSoci.Rows[j], "B");
                                WriteInfo(DatiPF, DatiPG, sOut);

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so AvviaExport carries on with the TESEO and SIAR
                // exports.
                MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }


        /// <summary>
        /// Exports SIAR intermediaries that have no key in the TESEO list and begin no TM key (TM
        /// keys end with the id_ditta). This must run after ExportTuttoModelli and ExportTESEO,
        /// which fill those lists.
        /// </summary>
        private void ExportIntermediariSIAR(DataWriter DatiPF, DataWriter DatiPG)
        {
            string sOut = string.Empty;
            string Codice = string.Empty;
            string STipo = string.Empty;
            ArrayList alCodiciRappre = new ArrayList();
            try
            {

                // IMPORTO SIAR
                _alSIAR = GeneraArray(dbInterface.NomeDB.SIAR, "Intermediari");
                //'Intermediari SIAR
                if (_alSIAR.Count > 0)
                {
                    AnagGetted("Anagrafiche intermediari SIAR - Export in corso.....");
                    for (int i = 0; i < _alSIAR.Count; i++)
                    {
                        // Codice keeps the padded code from the key: "1AB1   " gives "AB1   " with
                        // its trailing spaces.
                        Codice = _alSIAR[i].ToString().Substring(1, (_alSIAR[i].ToString().Length - 1));
                        STipo = _alSIAR[i].ToString().Substring(0, 1);
                        // _alTESEO is matched by whole key, so a TESEO entry with the same digit
                        // and code hides the intermediary. PresenzaInTM matches by prefix because
                        // TM keys also carry the id_ditta.
                        if ((_alTESEO.IndexOf(_alSIAR[i].ToString()) == -1 && !PresenzaInTM(_alSIAR[i].ToString())))
                        {
                            // The digit is turned back into the letter the SIAR read takes: '2'
                            // becomes 'P' and '1' becomes 'S'. The third argument is "I" here and
                            // "C" in ExportSIAR.
                            if (STipo == "2")
                                STipo = "P";
                            if (STipo == "1")
                                STipo = "S";
                            _dtAnag = dbi.LeggiAnagraficaSIAR(Codice, STipo, "I");
                            AnagGetted("Export di :  " + Codice);

                            // genero esportazione
                            if (_dtAnag.Rows.Count > 0)
                            {
                                sOut = dbi.ExportAnagraficheSIAR(_dtAnag, true, false);
                                WriteInfo(DatiPF, DatiPG, sOut);

                                // scrivo gli indirizzi
                                sOut = dbi.ExportIndirizziSIAR(_dtAnag, "Intermediari");
                                WriteInfo(DatiPF, DatiPG, sOut);

                                //'ESPORTO ANAGRAFICA RAPPRESENTANTE
                                string STipIntermed = _dtAnag.Rows[0]["Tipo_intermed"].ToString();
                                // The representative is exported only for an 'S' entry whose
                                // Tipo_intermed is numeric and between 30 and 41 inclusive, and
                                // whose Cod_Rappr is not blank. && stops at the first false test,
                                // so Convert.ToInt16 runs only after IsNumeric has accepted the
                                // value. A DBNull Cod_Rappr gives an empty string from ToString
                                // and fails the blank test. Example: "35" passes, while "42"
                                // fails.
                                if (IsNumeric(STipIntermed) == true
                                    && _dtAnag.Rows[0]["tipo"].ToString() == "S"
                                    && Convert.ToInt16(_dtAnag.Rows[0]["Tipo_intermed"].ToString()) >= 30 && Convert.ToInt16(_dtAnag.Rows[0]["Tipo_intermed"].ToString()) <= 41
                                    && _dtAnag.Rows[0]["Cod_Rappr"] != null && _dtAnag.Rows[0]["Cod_Rappr"].ToString().Trim() != string.Empty)
                                {

                                    string CodiceRapp = _dtAnag.Rows[0]["Cod_Rappr"].ToString(); //' potrebbe essere gia presente quindi non va inserito
                                    alCodiciRappre.Add(CodiceRapp);
                                    // The representative is read as a 'P' entry with "C", the same
                                    // third argument ExportSIAR uses for clients.
                                    _dtAnagRapp = dbi.LeggiAnagraficaSIAR(_dtAnag.Rows[0]["Cod_Rappr"].ToString(), "P", "C");
                                    if (_dtAnagRapp.Rows.Count > 0)
                                    {
                                        sOut = dbi.ExportAnagraficheRappSIAR(_dtAnag, _dtAnagRapp.Rows[0]);
                                        WriteInfo(DatiPF, DatiPG, sOut);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exports SIAR clients whose code is not in TM, reading each one with its type letter and
        /// "C", then writing its main record and its addresses. Only the TM list is consulted here,
        /// not _alTESEO. Exceptions end the loop silently in the empty catch.
        /// </summary>
        private void ExportSIAR(DataWriter DatiPF, DataWriter DatiPG)
        {
            string sOut = string.Empty;
            string Codice = string.Empty;
            string STipo = string.Empty;
            ArrayList alCodiciRappre = new ArrayList();
            string TMCodice1 = string.Empty;
            string TMCodice2 = string.Empty;
            try
            {

                // IMPORTO SIAR
                _alSIAR = GeneraArray(dbInterface.NomeDB.SIAR, "Clienti");
                //'Client
                if (_alSIAR.Count > 0)
                {
                    AnagGetted("Anagrafiche SIAR - Export in corso.....");
                    for (int i = 0; i < _alSIAR.Count; i++)
                    {
                        Codice = _alSIAR[i].ToString().Substring(1, (_alSIAR[i].ToString().Length - 1));
                        STipo = _alSIAR[i].ToString().Substring(0, 1);
                        // il cod.in tuttomodelli deve essere calcolato

                        if (STipo == "1")
                        {
                            TMCodice1 = "1" + Codice.PadRight(7, ' ').Substring(0, 6);
                            TMCodice2 = "2" + Codice.PadRight(7, ' ').Substring(0, 6);
                        }
                        else
                        {
                            TMCodice1 = "3" + Codice.PadRight(7, ' ').Substring(0, 6);
                            TMCodice2 = string.Empty;

                        }
                        // An empty TMCodice2 means there is no second candidate, so TMCodice1
                        // alone decides.
                        if ((!PresenzaInTM(TMCodice1)) && (TMCodice2 == string.Empty || !PresenzaInTM(TMCodice2)))
                        {
                            if (STipo == "2")
                                STipo = "P";
                            if (STipo == "1")
                                STipo = "S";
                            _dtAnag = dbi.LeggiAnagraficaSIAR(Codice, STipo, "C");
                            AnagGetted("Export di :  " + Codice);

                            //' genero esportazione
                            if (_dtAnag.Rows.Count > 0)
                            {
                                sOut = dbi.ExportAnagraficheSIAR(_dtAnag, true, false);
                                WriteInfo(DatiPF, DatiPG, sOut);
                                //' scrivo gli indirizzi
                                sOut = dbi.ExportIndirizziSIAR(_dtAnag, "Clienti");
                                WriteInfo(DatiPF, DatiPG, sOut);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exports TESEO entries whose code is not in TM: the main record, then every address,
        /// owner or legal representative, company subject, share, share-holder, transfer and
        /// transfer-subject row. It has no try/catch, so an exception reaches AvviaExport, whose
        /// catch fails the whole export. It also fills _alTESEO, which ExportIntermediariSIAR reads
        /// afterwards.
        /// </summary>
        private void ExportTESEO(DataWriter DatiPF, DataWriter DatiPG)
        {

            string sOut = string.Empty;
            DataTable dt = new DataTable();
            string Codice = string.Empty;
            string TMCodice1 = string.Empty;
            string TMCodice2 = string.Empty;

            _alTESEO = GeneraArray(dbInterface.NomeDB.TESEO, string.Empty);
            if (_alTESEO.Count > 0)
            {
                AnagGetted("Anagrafiche TESEO - Export in corso.....");
                for (int i = 0; i < _alTESEO.Count; i++)
                {
                    // Codice is the key without its type digit, still padded to six characters.
                    Codice = _alTESEO[i].ToString().Substring(1, (_alTESEO[i].ToString().Length - 1));

                    // The record is read with type "1" for every key and before the TM test, so an
                    // entry that is skipped is still read.
                    _dtAnag = dbi.LeggiAnagraficaTS(dbInterface.NomeDB.TESEO, "1", Codice);
                    // Same mapping as in ExportSIAR: digit '1' yields TM candidates of type 1 and
                    // 2, anything else type 3. PadRight(7) keeps Substring(1, 6) in range; keys
                    // from GeneraArray already have seven characters.
                    if (_alTESEO[i].ToString().Substring(0, 1) == "1")
                    {
                        TMCodice1 = "1" + _alTESEO[i].ToString().PadRight(7, ' ').Substring(1, 6);
                        TMCodice2 = "2" + _alTESEO[i].ToString().PadRight(7, ' ').Substring(1, 6);
                    }
                    else
                    {
                        TMCodice1 = "3" + _alTESEO[i].ToString().PadRight(7, ' ').Substring(1, 6);
                        TMCodice2 = string.Empty;
                    }
                    if ((!PresenzaInTM(TMCodice1)) && (TMCodice2 == string.Empty || !PresenzaInTM(TMCodice2)))
                    {
                        AnagGetted("Export di :  " + Codice);
                        // genero esportazione
                        if (_dtAnag.Rows.Count > 0)
                        {
                            dbi.InitArrayCodici();
                            sOut = dbi.ExportAnagraficheTS(_dtAnag, true);
                            WriteInfo(DatiPF, DatiPG, sOut);

                            // scrivo gli indirizzi
                            dt = dbi.LeggiIndirizziTS("1", Codice);
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                sOut = dbi.ExportIndirizziTS(_dtAnag, dt.Rows[j]);
                                WriteInfo(DatiPF, DatiPG, sOut);
                            }
                            //' ESPORTO UFFICI
                            dt = dbi.LeggiUffici(Codice);
                            // Only the first office row and the first capital row are exported,
                            // whereas every row of the other detail tables is.
                            if (dt.Rows.Count > 0)
                            {
                                sOut = dbi.ExportUffici(_dtAnag, dt.Rows[0]);
                                WriteInfo(DatiPF, DatiPG, sOut);
                            }
                            //' ESPORTO TITOLARE O LEGALE RAPP
                            dt = dbi.LeggiTitolare(Codice);
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                // A CodFormaGiuridica of "DI", after Trim, selects the owner
                                // export; any other value, blank included, selects the
                                // legal-representative export.
                                if (dt.Rows[j]["CodFormaGiuridica"].ToString().Trim() == "DI")
                                {
                                    sOut = dbi.ExportTitolare(_dtAnag, dt.Rows[j]);
                                }
                                else
                                {
                                    sOut = dbi.ExportLegaleRapp(_dtAnag, dt.Rows[j]);
                                }

                                WriteInfo(DatiPF, DatiPG, sOut);
                            }
                            //' ESPORTO CAP SOCIALE
                            dt = dbi.LeggiCapSociale(Codice);
                            if (dt.Rows.Count > 0)
                            {
                                // One capital row gives two records, one from ExportCapSociale and
                                // one from ExportCapSocialeA.
                                sOut = dbi.ExportCapSociale(_dtAnag, dt.Rows[0]);
                                WriteInfo(DatiPF, DatiPG, sOut);
                                sOut = dbi.ExportCapSocialeA(_dtAnag, dt.Rows[0]);
                                WriteInfo(DatiPF, DatiPG, sOut);
                            }

                            //' ESPORTO SOGG AZIENDA
                            dt = dbi.LeggiSoggettiAzienda(Codice);
                            for (int j = 0; j <= dt.Rows.Count - 1; j++)
                            {
                                sOut = dbi.ExportSoggettiAzienda(_dtAnag, dt.Rows[j]);
                                WriteInfo(DatiPF, DatiPG, sOut);
                            }


                            dt = dbi.LeggiAzioni(Codice);
                            for (int j = 0; j <= dt.Rows.Count - 1; j++)
                            {
                                sOut = dbi.ExportAzioni(_dtAnag, dt.Rows[j]);
                                WriteInfo(DatiPF, DatiPG, sOut);
                            }

                            //ESPORTO TITOLARI AZIENDA

                            dt = dbi.LeggiTitolariAzioni(Codice);
                            for (int j = 0; j <= dt.Rows.Count - 1; j++)
                            {
                                sOut = dbi.ExportTitolariAzioni(_dtAnag, dt.Rows[j]);
                                WriteInfo(DatiPF, DatiPG, sOut);

                            }

                            //ESPORTO TRASFERIMENTO
                            dt = dbi.LeggiTrasferimento(Codice, string.Empty);
                            for (int j = 0; j <= dt.Rows.Count - 1; j++)
                            {
                                sOut = dbi.ExportTrasferimento(_dtAnag, dt.Rows[j]);
                                WriteInfo(DatiPF, DatiPG, sOut);
                                
                            }
                            dt = dbi.LeggiSoggettiTrasf(Codice);
                            for (int j = 0; j <= dt.Rows.Count - 1; j++)
                            {
                                sOut = dbi.ExportSoggettiTrasf(_dtAnag, dt.Rows[j]);
                                WriteInfo(DatiPF, DatiPG, sOut);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes '2' records to anagrapf.txt and '1' records to anagrapg.txt, then builds
        /// anagra.txt as the PF file followed by the PG lines and deletes the two temporary files.
        /// The call order matters: ExportTuttoModelli fills _alTM for the later TESEO and SIAR
        /// checks, and ExportTESEO fills _alTESEO for ExportIntermediariSIAR. Returns false when
        /// any exception reaches the catch.
        /// </summary>
        private bool AvviaExport()
        {
            DataWriter DatiPF  = null;
            DataWriter DatiPG = null;
            bool bRes = true;
            string sFilePF = string.Empty;
            string sFilePG = string.Empty;
            try
            {
                // Old files are removed so that each run starts from empty outputs.
                NomeFileExport = PathElab + @"\anagra.txt";
                if (File.Exists(NomeFileExport))
                    File.Delete(NomeFileExport);

                sFilePF = PathElab + @"\anagrapf.txt";
                if (File.Exists(sFilePF))
                    File.Delete(sFilePF);
                DatiPF = new DataWriter(sFilePF);

                sFilePG = PathElab + @"\anagrapg.txt";
                if (File.Exists(sFilePG))
                    File.Delete(sFilePG);
                DatiPG = new DataWriter(sFilePG);


                AnagGetted("Anagrafiche - Preparazione dati in corso.....");

                //  prima scrivo gli anagrafici  persone fisiche 
                ExportPersFis(DatiPF);
                //  prima scrivo gli anagrafici  parsone giuridiche 
                ExportPersGiur(DatiPG);

                ExportTuttoModelli(DatiPF, DatiPG);

                ExportTESEO(DatiPF, DatiPG);

                ExportSIAR(DatiPF, DatiPG);

                ExportIntermediariSIAR(DatiPF, DatiPG);

                // Both writers are closed before the files are copied and read back.
                DatiPF.Close();
                DatiPG.Close();

             
                // ***COPIO FILE PERSONA FISICA SU FILE ANAGRA.TXT
                File.Copy(sFilePF, NomeFileExport, true);
               
                // ** METTO IN APPEND FILE PERSONA GIURIDICA

                StreamWriter xWriter = File.AppendText(NomeFileExport);
                // ReadLine strips line ends and WriteLine adds Environment.NewLine, so every PG
                // line ends with the platform newline in anagra.txt.
                StreamReader SourceFile = new StreamReader(sFilePG);
                string x2Line;
                while ((x2Line = SourceFile.ReadLine()) != null)
                {
                    xWriter.WriteLine(x2Line);
                }
                SourceFile.Close();
                xWriter.Close();
                // ***CANCELLO I DUE FILE
                File.Delete(sFilePF);
                File.Delete(sFilePG);
            }
            catch (Exception e)
            {
                // On failure the writers are closed and the temporary files stay in OUTPUT;
                // anagra.txt may then be missing or partial.
                bRes = false;
                DatiPF.Close();
                DatiPG.Close();
                _logFile.WriteMessage("Errore preparazione file anagrafico(Avvia Export)" + e.Message, "ERR");
            }
            return bRes;
        }

        /// <summary>
        /// Loads the raw table of each source whose data file exists and passes each non-empty one
        /// through FiltroDt. A missing source leaves its raw and filtered tables as they were,
        /// empty on a fresh instance, so the export methods find nothing for it. Returns false only
        /// when an exception is caught, after a message box and a log entry.
        /// </summary>
        private bool AvviaImport()
        {
            
            bool bRes = true;
            string sOut = string.Empty;
            string sAnag = string.Empty;
            string sPathAnag = string.Empty;

            // PathElab is recomputed here, so the folder is correct even without the assignment
            // made in ExecGetAnag.
            PathElab = PathDati + @"\OUTPUT";

            Directory.CreateDirectory(PathElab);
            try
            {
                // prelevo anagrafiche TESEO in dataset

                // devo leggere teseo, tm e siar per tv
                dbi.ClearPath();
                string sPathTeseo = dbi.SetPathDb(dbInterface.NomeDB.TESEO, PathDati);
                string sPathSiar = dbi.SetPathDb(dbInterface.NomeDB.SIAR, PathDati);
                string sPathTM = dbi.SetPathDb(dbInterface.NomeDB.TM, PathDati);

                counter_SIAR = 0;
                counter_TESEO = 0;
                counter_TM = 0;

                if (File.Exists(sPathTeseo))
                {
                    _dtTeseo = dbi.LeggiPathDb(dbInterface.NomeDB.TESEO, string.Empty);
                    if (_dtTeseo.Rows.Count > 0)
                    {
                        _dtTeseoFiltered = FiltroDt(dbInterface.NomeDB.TESEO, string.Empty);
                    }
                }
                // For TM the test looks for TM_DITTE.XML inside the returned path, whereas TESEO
                // and SIAR test the returned path itself.
                if (File.Exists(sPathTM + @"\TM_DITTE.XML"))
                {
                    _dtTM = dbi.LeggiPathDb(dbInterface.NomeDB.TM, string.Empty);
                    if (_dtTM.Rows.Count > 0)
                    {
                        _dtTMFiltered = FiltroDt(dbInterface.NomeDB.TM, string.Empty);
                    }
                }
                if (File.Exists(sPathSiar))
                {
                    // One SIAR source gives two tables, clients and intermediaries, and each is
                    // filtered separately.
                    _dtSiarClienti = dbi.LeggiPathDb(dbInterface.NomeDB.SIAR, "Clienti");
                    if (_dtSiarClienti.Rows.Count > 0)
                    {
                        _dtSiarClientiFiltered = FiltroDt(dbInterface.NomeDB.SIAR, "Clienti");
                    }
                    _dtSiarInter = dbi.LeggiPathDb(dbInterface.NomeDB.SIAR, "Intermediari");
                    if (_dtSiarInter.Rows.Count > 0)
                    {
                        _dtSiarInterFiltered = FiltroDt(dbInterface.NomeDB.SIAR, "Intermediari");
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore nel rilevamento anagrafiche (Avvia Import)" + e.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logFile.WriteMessage("Errore nel rilevamento anagrafiche (Avvia Import)" + e.Message, "ERR"); 
                bRes = false;
            }

            return bRes;

        }

        /// <summary>
        /// Returns a copy of the raw table chosen by dbname, and by tipo for SIAR, reporting
        /// progress and counting each row. The returned table holds every row of the copy. An
        /// exception is swallowed and the copy returned as it stands; for SIAR with an unknown tipo
        /// it is an empty table.
        /// </summary>
        private DataTable FiltroDt(dbInterface.NomeDB dbname, string tipo)
        {
            int numRighe = 0;
            string Codice = string.Empty;
            string kCodice = string.Empty;
            string kTipo = string.Empty;
            string kCognome = string.Empty;
            string kNome = string.Empty;
            string kDatiExtra = string.Empty;
            string kMessaggio = string.Empty;
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataRow row;
            try
            {

                if (dbname == dbInterface.NomeDB.SIAR)
                {
                    if (tipo == "Clienti") dt = _dtSiarClienti.Copy();
                    if (tipo == "Intermediari") dt = _dtSiarInter.Copy();
                    kCodice = "Codice";
                    kTipo = "Tipo";
                    kCognome = "Cognome_Ragione";
                    kNome = "Nome";
                    if (tipo == "Clienti") kMessaggio = "Anagrafiche SIAR non presenti in COSMO";
                    if (tipo == "Intermediari") kMessaggio = "Anagrafiche Intermediari SIAR non presenti in COSMO";
                }
                if (dbname == dbInterface.NomeDB.TESEO)
                {
                    dt = _dtTeseo.Copy();
                    kCodice = "CodAnagrafica";
                    kTipo = "TipoAnagrafica";
                    kCognome = "Denominazione1";
                    kNome = "Denominazione2";
                    kMessaggio = "Anagrafiche TESEO non presenti in COSMO";
                }
                if (dbname == dbInterface.NomeDB.TM)
                {
                    dt = _dtTM.Copy();
                    kCodice = "codice";
                    kTipo = "tipo_ditta";
                    kCognome = "denom";
                    kNome = "desc_ng";
                    kMessaggio = "Anagrafiche TUTTOMODELLI non presenti in COSMO";
                }

                AnagGetted(kMessaggio + " Attendere.....");
                numRighe = dt.DefaultView.Count;

                for (int i = 0; i <= numRighe - 1; i++)
                {
                    row = dt.Rows[i];
                    Codice = row[kCodice].ToString().Trim();
                    // Reports the trimmed code, surname and name of each row, so the progress
                    // handler is called once per row.
                    AnagGetted("Import di :  " + Codice + " - " + row[kCognome].ToString().Trim() + "  " + row[kNome].ToString().Trim());

                    if (dbname != dbInterface.NomeDB.TM)
                    {
                        if ((!(row[kTipo].ToString().Trim() == "P") && !(row[kTipo].ToString().Trim() == "S")))
                        {
                        }
                    }
                    else 
                    {
                        if ((!(row[kTipo].ToString().Trim() == "3") && !(row[kTipo].ToString().Trim() == "2")))
                        {
                        }
                    }
               
                    // Only the counter of the source being filtered grows; SIAR clients and
                    // intermediaries add to the same counter_SIAR.
                    if (dbname == dbInterface.NomeDB.TESEO)
                    {

                        this.counter_TESEO++;
                    }

                    if (dbname == dbInterface.NomeDB.SIAR)
                    {
                        this.counter_SIAR++;
                    }

                    if (dbname == dbInterface.NomeDB.TM)
                    {
                        this.counter_TM++;
                    }
                }
            }
            catch (Exception)
            {
            }


            return dt;

        }
        /// <summary>
        /// Routes one record by its first character: '2' goes to the PF writer and '1' to the PG
        /// writer, while any other first character or a blank record is dropped. Exceptions are
        /// swallowed, so a null record, or a null writer passed for the side a caller does not use,
        /// loses that record silently. Example: "2AB1..." goes to DatiPF.
        /// </summary>
        private void WriteInfo(DataWriter DatiPF, DataWriter DatiPG, string sout)
        {
            try
            {
                if (sout.Trim() != string.Empty)
                {
                    if (sout.Substring(0, 1) == "2")
                        DatiPF.WriteInfo(sout);
                    if (sout.Substring(0, 1) == "1")
                        DatiPG.WriteInfo(sout);

                }
            }

            catch
            {
            }
        }
        /// <summary>
        /// Writes natural persons to DatiPF. It first writes every TESEO person with their
        /// addresses. It then takes, from each TM company, its owner (T_ fields), its
        /// representative (R_ fields) and each type-'3' partner side A or B, skipping anyone
        /// already listed. TESEO persons join alCodiciPF unchecked, and later TM people are
        /// compared against them and against each other. Reads _dtTM, so AvviaImport must have run
        /// first.
        /// </summary>
        private bool ExportPersFis( DataWriter DatiPF)
        {
               bool bRes = true;
            string sin = string.Empty;
            string sout = string.Empty;
            string sPath = string.Empty;
            DataTable dtAnagTeseo = new DataTable();
            ArrayList alCodiciPF = new ArrayList();
            DataTable dtIndirizzi = new DataTable();
            DataTable dtIndirizzi2 = new DataTable();
            string CodAnagrafica = string.Empty;

            try
            {

                // ** INIZIO DI IMPORT PERSONE FISICHE
                dbi.ClearPath();
                string sPathTeseo = dbi.SetPathDb(dbInterface.NomeDB.TESEO, PathDati);
                string sPathSiar = dbi.SetPathDb(dbInterface.NomeDB.SIAR, PathDati);
                string sPathTM = dbi.SetPathDb(dbInterface.NomeDB.TM, PathDati);
                if (File.Exists(sPathTeseo))
                {
                    // LeggiDBFisGiur is called with "2" here and with "1" in ExportPersGiur.
                    dtAnagTeseo = dbi.LeggiDBFisGiur(dbInterface.NomeDB.TESEO, "2");
                }
                if (dtAnagTeseo.Rows.Count > 0)
                {
                    for (int i = 0; i < dtAnagTeseo.Rows.Count; i++)
                    {
                        DatiAnag da = new DatiAnag();
                        da.Tipo = dtAnagTeseo.Rows[i]["TipoAnagrafica"].ToString();
                        da.Codice = dtAnagTeseo.Rows[i]["CodAnagrafica"].ToString();
                        da.Cognome = dtAnagTeseo.Rows[i]["Denominazione1"].ToString();
                        da.Nome = dtAnagTeseo.Rows[i]["Denominazione2"].ToString();
                        da.CodFis = dtAnagTeseo.Rows[i]["CodFiscale"].ToString();
                        alCodiciPF.Add(da);
                        _dtAnag = dbi.LeggiAnagraficaTS(dbInterface.NomeDB.TESEO, "2", da.Codice);
                        if (_dtAnag.Rows.Count > 0)
                        {
                            sout = dbi.ExportAnagraficheTS(_dtAnag, true);
                            // Passing null as the PG writer means any '1' record produced here is
                            // dropped by WriteInfo.
                            WriteInfo(DatiPF, null, sout);
                            //'scrivo gli indirizzi
                            dtIndirizzi = dbi.LeggiIndirizziTS("2", da.Codice);
                            for (int k = 0; k <= dtIndirizzi.Rows.Count - 1; k++)
                            {
                                sout = dbi.ExportIndirizziTS(_dtAnag, dtIndirizzi.Rows[k]);
                                WriteInfo(DatiPF, null, sout);
                            }
                        }
                    }
                }
                // _dtTM is the raw TM table, not the filtered copy.
                if (_dtTM.Rows.Count > 0)
                {
                    for (int i = 0; i < _dtTM.Rows.Count; i++)
                    {
                        DatiAnag da = new DatiAnag();
                        da.Tipo = "";
                        da.Codice = "";
                        da.Cognome = _dtTM.Rows[i]["T_COGNOME"].ToString();
                        da.Nome = _dtTM.Rows[i]["T_NOME"].ToString();
                        // The fiscal code is padded to 16 characters, but PresenzaInLista trims
                        // both sides, so the padding does not change the match.
                        da.CodFis = _dtTM.Rows[i]["T_CF"].ToString().PadRight(16 ,' ');
                        if (!PresenzaInLista(alCodiciPF, da))
                        {
                            sout = dbi.ExportTitRappTM(_dtTM.Rows[i], "T");
                            WriteInfo(DatiPF, null, sout);
                            // The address record follows only when the person record came out
                            // non-empty.
                            if (sout.Trim() != string.Empty)
                            {
                                sout = dbi.ExportIndirTitRappTM(_dtTM.Rows[i], "T");
                                WriteInfo(DatiPF, null, sout);
                            }
                            // Adding the struct boxes a copy, so reassigning da's fields below
                            // leaves the stored entry unchanged.
                            alCodiciPF.Add(da);
                        }

                        da.Tipo = "";
                        da.Codice = "";
                        da.Cognome = _dtTM.Rows[i]["R_COGNOME"].ToString();
                        da.Nome = _dtTM.Rows[i]["R_NOME"].ToString();
                        da.CodFis = _dtTM.Rows[i]["R_CF"].ToString();
                        if (!PresenzaInLista(alCodiciPF, da))
                        {
                            sout = dbi.ExportTitRappTM(_dtTM.Rows[i], "R");
                            WriteInfo(DatiPF, null, sout);
                            if (sout.Trim() != string.Empty)
                            {
                                sout = dbi.ExportIndirTitRappTM(_dtTM.Rows[i], "R");
                                WriteInfo(DatiPF, null, sout);
                            }
                            alCodiciPF.Add(da);
                        }
                        // dtIndirizzi holds the company's partners here, not addresses; each
                        // partner row carries two sides, A and B, each with its own type field.
                        dtIndirizzi = dbi.LeggiSociTM(_dtTM.Rows[i]["CODICE"].ToString(), _dtTM.Rows[i]["TIPO_DITTA"].ToString());
                        if (dtIndirizzi.Rows.Count > 0)
                        {
                            for (int j = 0; j < dtIndirizzi.Rows.Count; j++)
                            {
                                // Only type '3' sides are taken here; ExportPersGiur takes every
                                // other type.
                                if (dtIndirizzi.Rows[j]["TIPO_SOGG"].ToString() == "3")
                                {
                                    da.Tipo = "";
                                    da.Codice = "";
                                    da.Cognome = dtIndirizzi.Rows[j]["COGNOME"].ToString();
                                    da.Nome = dtIndirizzi.Rows[j]["NOME"].ToString();
                                    da.CodFis = dtIndirizzi.Rows[j]["COD_FISC_P"].ToString();
                                    if (!PresenzaInLista(alCodiciPF, da))
                                    {
                                        sout = dbi.ExportAnagSocioTM(dtIndirizzi.Rows[j], "A");
                                        WriteInfo(DatiPF, null, sout);
                                        if (sout.Trim() != string.Empty)
                                        {
                                            sout = dbi.ExportIndSocioTM(dtIndirizzi.Rows[j], "A");
                                            WriteInfo(DatiPF, null, sout);
                                        }
                                        alCodiciPF.Add(da);
                                    }
                                }
                                if (dtIndirizzi.Rows[j]["TIPO_SOGG1"].ToString() == "3")
                                {
                                    da.Tipo = "";
                                    da.Codice = "";
                                    da.Cognome = dtIndirizzi.Rows[j]["COGNOME1"].ToString();
                                    da.Nome = dtIndirizzi.Rows[j]["NOME1"].ToString();
                                    da.CodFis = dtIndirizzi.Rows[j]["COD_FISC_P1"].ToString();
                                    if (!PresenzaInLista(alCodiciPF, da))
                                    {
                                        sout = dbi.ExportAnagSocioTM(dtIndirizzi.Rows[j], "B");
                                        WriteInfo(DatiPF, null, sout);
                                        if (sout.Trim() != string.Empty)
                                        {
                                            sout = dbi.ExportIndSocioTM(dtIndirizzi.Rows[j], "B");
                                            WriteInfo(DatiPF, null, sout);
                                        }
                                        alCodiciPF.Add(da);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message box names the phase, and the method returns false.
                MessageBox.Show("Errore nel rilevamento anagrafiche (Export PF )" + e.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRes = false;
                DatiPF.Close();
            }
            return bRes;
        }

        /// <summary>
        /// Reports whether da matches an entry already in the list. A non-blank fiscal code is
        /// compared on its own; otherwise surname and name must both match. Both sides are trimmed,
        /// and the comparison is case-sensitive. A da with blank code, surname and name counts as
        /// present, so callers write nothing for it. Example: CodFis "ABC" matches an entry with
        /// "ABC " whatever the names, but not an entry that shares only the names.
        /// </summary>
        private bool PresenzaInLista(ArrayList an, DatiAnag da)
        {
            bool bTrovato = false;
            if (da.CodFis.Trim() == string.Empty && da.Cognome.Trim() == string.Empty && da.Nome.Trim() == string.Empty)
            {
                bTrovato = true;
                return bTrovato;
            }
            for (int i = 0; i < an.Count; i++)
            {
                DatiAnag danag = (DatiAnag)an[i];
                if (da.CodFis.Trim() != string.Empty)
                {
                    if (da.CodFis.Trim() == danag.CodFis.Trim())
                    {
                        bTrovato = true;
                        break;
                    }
                }
                else
                {
                    // With no fiscal code in da, an entry matches on names even when it has a code
                    // of its own.
                    if (da.Cognome.Trim() == danag.Cognome.Trim() && da.Nome.Trim() == danag.Nome.Trim())
                    {
                        bTrovato = true;
                        break;
                    }
                }
             }
            return bTrovato;

        }

        /// <summary>
        /// True when a TM key begins with the given type and 6-character code. TM keys end with the
        /// id_ditta, so the id_ditta that follows is not compared.
        /// </summary>
        private bool PresenzaInTM(string Chiave)
        {
            // Example: the key "1AB1   " matches the TM key "1AB1   7" whatever the id_ditta.
            for (int i = 0; i < _alTM.Count; i++)
            {
                if (_alTM[i].ToString().StartsWith(Chiave, StringComparison.Ordinal))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Writes legal-person partners of TM companies to the PG file. alCodiciPG is seeded with
        /// every TESEO company and every TM company, so a partner who is one of them is not written
        /// again; the seeded entries themselves are not exported here. Each new partner side A or B
        /// whose type is not '3' gets its record and its address record, then joins the list. The
        /// parameter DatiPF receives the PG writer from AvviaExport.
        /// </summary>
        private bool ExportPersGiur( DataWriter DatiPF)
        {
                bool bRes = true;
            string sin = string.Empty;
            string sout = string.Empty;
            string sPath = string.Empty;
            DataTable dtAnagTeseo = new DataTable();
            ArrayList alCodiciPG = new ArrayList();
            DataTable dtIndirizzi = new DataTable();
            DataTable dtIndirizzi2 = new DataTable();
            string CodAnagrafica = string.Empty;

            try
            {

                // ** INIZIO DI IMPORT PERSONE GIURIDICHE
                dbi.ClearPath();
                string sPathTeseo = dbi.SetPathDb(dbInterface.NomeDB.TESEO, PathDati);
                string sPathSiar = dbi.SetPathDb(dbInterface.NomeDB.SIAR, PathDati);
                string sPathTM = dbi.SetPathDb(dbInterface.NomeDB.TM, PathDati);
                if (File.Exists(sPathTeseo))
                {
                    dtAnagTeseo = dbi.LeggiDBFisGiur(dbInterface.NomeDB.TESEO, "1");
                }
                if (dtAnagTeseo.Rows.Count > 0)
                {
                    for (int i = 0; i < dtAnagTeseo.Rows.Count; i++)
                    {
                        DatiAnag da = new DatiAnag();
                        da.Tipo = dtAnagTeseo.Rows[i]["TipoAnagrafica"].ToString();
                        da.Codice = dtAnagTeseo.Rows[i]["CodAnagrafica"].ToString();
                        da.Cognome = dtAnagTeseo.Rows[i]["Denominazione1"].ToString();
                        da.Nome = dtAnagTeseo.Rows[i]["Denominazione2"].ToString();
                        da.CodFis = dtAnagTeseo.Rows[i]["CodFiscale"].ToString();
                        alCodiciPG.Add(da);
                    }
                }
                if (_dtTM.Rows.Count > 0)
                {
                    for (int i = 0; i < _dtTM.Rows.Count; i++)
                    {
                        DatiAnag da = new DatiAnag();
                        da.Tipo = "1";
                        // The stored code is cut or padded to six characters, as in GeneraArray.
                        da.Codice = _dtTM.Rows[i]["CODICE"].ToString().PadRight(6, ' ').Substring(0, 6);
                        da.Cognome = _dtTM.Rows[i]["DENOM"].ToString();
                        // Nome stays empty throughout this method, since only side B sets it
                        // again, and always to empty; without a fiscal code, matching rests on the
                        // denomination alone.
                        da.Nome = "";
                        da.CodFis = _dtTM.Rows[i]["COD_FISC"].ToString();
                        if (!PresenzaInLista(alCodiciPG, da))
                        {
                            alCodiciPG.Add(da);
                        }
                        dtIndirizzi = dbi.LeggiSociTM(_dtTM.Rows[i]["CODICE"].ToString(), _dtTM.Rows[i]["TIPO_DITTA"].ToString());
                        if (dtIndirizzi.Rows.Count > 0)
                        {
                            for (int j = 0; j < dtIndirizzi.Rows.Count; j++)
                            {
                                if (dtIndirizzi.Rows[j]["TIPO_SOGG"].ToString() != "3")
                                {
                                    da.Tipo = "";
                                    da.Codice = "";
                                    da.Cognome = dtIndirizzi.Rows[j]["DENOM"].ToString();
                                    // Side A compares DENOM with COD_FISC_S, while side B compares
                                    // DENOM1 with COD_FISC_P1.
                                    da.CodFis = dtIndirizzi.Rows[j]["COD_FISC_S"].ToString();
                                    if (!PresenzaInLista(alCodiciPG, da))
                                    {
                                        sout = dbi.ExportAnagSocioTMG(dtIndirizzi.Rows[j], "A");
                                        // The writer goes in the PG position, so only '1' records
                                        // are written. Unlike ExportPersFis, the address call runs
                                        // even when the partner record is empty.
                                        WriteInfo(null, DatiPF, sout);
                                        sout = dbi.ExportIndSocioTMG(dtIndirizzi.Rows[j], "A");
                                        WriteInfo(null, DatiPF, sout);
                                        alCodiciPG.Add(da);
                                    }
                                }

                                if (dtIndirizzi.Rows[j]["TIPO_SOGG1"].ToString() != "3")
                                {
                                    da.Tipo = "";
                                    da.Codice = "";
                                    da.Cognome = dtIndirizzi.Rows[j]["DENOM1"].ToString();
                                    da.Nome = "";
                                    da.CodFis = dtIndirizzi.Rows[j]["COD_FISC_P1"].ToString();
                                    if (!PresenzaInLista(alCodiciPG, da))
                                    {
                                        sout = dbi.ExportAnagSocioTMG(dtIndirizzi.Rows[j], "B");
                                        WriteInfo(null, DatiPF, sout);
                                        sout = dbi.ExportIndSocioTMG(dtIndirizzi.Rows[j], "B");
                                        WriteInfo(null, DatiPF, sout);
                                        alCodiciPG.Add(da);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore nel rilevamento anagrafiche ( Export PG )" + e.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRes = false;
                DatiPF.Close();
            }
            return bRes;
        }

	}



}
