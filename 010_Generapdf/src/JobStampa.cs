/*
 * Turns a tab-separated print job file into a PDF through the Itext writer, one page at a time.
 * CreaPdf first runs LeggiHeaderStampa, which opens the log and the job reader, reads the
 * orientation and the compressed flag, and leaves the reader positioned after the header. Only
 * then does ElaboraPagine read each page's layout name, copy count and field records. Whenever the
 * layout name changes, LeggiFileTabulazioni reloads the position table from a .tab or .tco file.
 * The field table and the position table are instance state handed to the writer before each page,
 * and a progress event is raised for each page.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Generapdf
{
    /// <summary>
    /// The public fields must be assigned before CreaPdf, since the header step reads them
    /// directly. The job reader and the log are opened and closed within one CreaPdf run.
    /// </summary>
    class JobStampa 
    {
        /// <summary>
        /// Row indices into _TabellaTab. Row 0 is filled from the first token of each layout line
        /// without a named constant, and these three rows take tokens two to four.
        /// </summary>
        const int TABULAZIONE_RIGA = 1;
        const int TABULAZIONE_COLONNA = 2;
        const int DIMENSIONE_FONT = 3;
        /// <summary>
        /// Both tables have this many columns, one per layout line or per field record.
        /// </summary>
        const int MAX_NUMERO_TABULAZIONI_PAGINA = 2048;
        /// <summary>
        /// This is the row count of _TabellaTab and also the piece limit passed to Split when
        /// parsing layout lines.
        /// </summary>
        const int NUMERO_CAMPI = 5;

        /// <summary>
        /// Count of layout lines read by the last LeggiFileTabulazioni; it is passed to the writer
        /// with each page.
        /// </summary>
        int _NumeroTabulazioniPresenti;
        /// <summary>
        /// Position table: column i holds the numbers parsed from line i of the current layout
        /// file. It is overwritten in place when the layout changes, and this same array is given
        /// to the writer.
        /// </summary>
        int[,] _TabellaTab = new int[NUMERO_CAMPI, MAX_NUMERO_TABULAZIONI_PAGINA];

        const int CAMPI_INTERSCAMBIO = 2;
        const int CODICE_CAMPO = 0;
        const int VALORE_CAMPO = 1;

        /// <summary>
        /// Row CODICE_CAMPO keeps each record's code as read and row VALORE_CAMPO its value. The
        /// table is reused for every page without clearing, and only the first _NumeroCampiPresenti
        /// columns belong to the current page.
        /// </summary>
        string[,] _CampiValori = new string[CAMPI_INTERSCAMBIO, MAX_NUMERO_TABULAZIONI_PAGINA];
        /// <summary>
        /// Name of the layout file now loaded. It is null until the first page, so the first layout
        /// record always triggers a load.
        /// </summary>
        string _NomeFileTabulazioni;
        /// <summary>
        /// Set by a page's copy block. The write loop decrements it to zero or below, so a page
        /// without that block prints once.
        /// </summary>
        int _NumeroCopieDellaPagina;
        int _NumeroCampiPresenti;
        /// <summary>
        /// Compressed flag from header record 5: the value 1 makes page setup look for a .tco
        /// layout first.
        /// </summary>
        int _StampaInCompresso;

        /// <summary>
        /// Opened by LeggiHeaderStampa. The other methods write to it, so they depend on that call
        /// having run first.
        /// </summary>
        StreamWriter _fileLog = null;

        /// <summary>
        /// Set only by the header's orientation marker, and passed to the writer both when the
        /// document is created and for each page.
        /// </summary>
        bool _bOrientamentoOrizzontale = false;

        public string _NomeFileOutput;
        public string _PathFileJobStampa;
        public string _TipologiaPDF;
        public string _Demo;
        public string _Cinese;

        /// <summary>
        /// Created in the constructor; ElaboraPagine initializes, fills and closes the document
        /// through it.
        /// </summary>
        public Itext _PdfWriterItext;

        /// <summary>
        /// Raised once per page before that page is written, with the page number and its field
        /// count.
        /// </summary>
        public event PaginaElaborataEventHandler PaginaElaborata;


        StreamReader _srFileJobStampa = null;


        /// <summary>
        /// Raises PaginaElaborata only when at least one handler is attached; it is virtual, so a
        /// subclass can intercept the notification.
        /// </summary>
        protected virtual void OnPaginaElaborata(PaginaElaborataEventArgs e)
        {
            if (PaginaElaborata != null)
            {
                PaginaElaborata(this, e);
            }
        }


        public JobStampa()
        {
            _PdfWriterItext= new Itext();


        }

        /// <summary>
        /// Reads the current layout file into _TabellaTab, one column per line, and records the
        /// line count. Each line is split on single spaces into at most five pieces, and the first
        /// four become rows 0 to 3. A missing or empty piece gives 0, so consecutive spaces shift
        /// the numbers: "12  3" splits into "12", "" and "3", giving 12, 0, 3, 0. A non-numeric
        /// piece throws, which shows a message and returns false.
        /// </summary>
        bool LeggiFileTabulazioni()
        {
            try
            {

                int i = 0;

                _fileLog.WriteLine("LeggiFileTabulazioni nome del file " + _NomeFileTabulazioni);
                _fileLog.Flush();

                StreamReader sistampa = new StreamReader(_NomeFileTabulazioni);

                string stringa = "";

                while (stringa != null)
                {
                    stringa = sistampa.ReadLine();

                    if (stringa != null)
                    {

                        // Riga letta correttamente

                        char[] form = new char[]
                            { ' ' };

                        string[] cp = stringa.Split(form, NUMERO_CAMPI);

                        _TabellaTab[0, i] = 0;
                        if (cp.Length >= 1)
                        {
                            if (!String.IsNullOrEmpty(cp[0]))
                            {
                                _TabellaTab[0, i] = Convert.ToInt32(cp[0]);
                            }
                            else
                            {
                                _TabellaTab[0, i] = 0;
                            }
                        }

                        _TabellaTab[TABULAZIONE_RIGA, i] = 0;
                        if (cp.Length >= 2)
                        {
                            if (!String.IsNullOrEmpty(cp[1]))
                            {
                                _TabellaTab[TABULAZIONE_RIGA, i] = Convert.ToInt32(cp[1]);
                            }
                            else
                            {
                                _TabellaTab[TABULAZIONE_RIGA, i] = 0;
                            }
                        }

                        _TabellaTab[TABULAZIONE_COLONNA, i] = 0;
                        if (cp.Length >= 3)
                        {
                            if (!String.IsNullOrEmpty(cp[2]))
                            {
                                _TabellaTab[TABULAZIONE_COLONNA, i] = Convert.ToInt32(cp[2]);
                            }
                            else
                            {
                                _TabellaTab[TABULAZIONE_COLONNA, i] = 0;
                            }
                        }

                        _TabellaTab[DIMENSIONE_FONT, i] = 0;
                        if (cp.Length >= 4)
                        {
                            if (!String.IsNullOrEmpty(cp[3]))
                            {
                                _TabellaTab[DIMENSIONE_FONT, i] = Convert.ToInt32(cp[3]);
                            }
                            else
                            {
                                _TabellaTab[DIMENSIONE_FONT, i] = 0;
                            }
                        }


                        i++;
                    }

                }


                sistampa.Close();
                sistampa.Dispose();

                // Set only after a complete read, so a failed read leaves the previous count in
                // place.
                _NumeroTabulazioniPresenti = i;

                return true;

            }
            catch (Exception ex)
            {
                MessageBox.Show("LeggiFileTabulazioni " + ex.Message);

                return false;

            }





        }

        /// <summary>
        /// Opens the log and the job file, then reads the header. Returns false on an empty file,
        /// when the second line lacks the header marker, or on any exception; in all these cases no
        /// page processing follows.
        /// </summary>
        bool LeggiHeaderStampa()
        {
            string NomeFileLog = "";
            string sLine = "";
            string stringa = "";

            try
            {

                // The log goes next to the output with its extension replaced: "out/job.pdf"
                // becomes "out/job.log".
                NomeFileLog = _NomeFileOutput.Substring(0, _NomeFileOutput.LastIndexOf('.') ) + ".log";
                _fileLog = new StreamWriter(NomeFileLog);


                DateTime tempo = DateTime.Now;


               // Time of day for log lines, without padding, for example 9:5.7.42.
               string stringaOra = tempo.Hour.ToString() + ":" + tempo.Minute.ToString() + "." + tempo.Second.ToString() + "." + tempo.Millisecond.ToString();



                _fileLog.WriteLine("Apro il file " + _PathFileJobStampa +  " " + stringaOra);
                _fileLog.WriteLine("Genero il file " + _NomeFileOutput);
                _fileLog.WriteLine("Tipo PDF " + _TipologiaPDF);
                _fileLog.WriteLine("Demo " + _Demo);
                _fileLog.WriteLine("Cinese " + _Cinese);
                _fileLog.Flush();

                // Only the exact value "S" selects UTF-8; any other value reads the job as Windows
                // code page 1252.
                if (_Cinese.CompareTo("S") == 0)
                {
                    _srFileJobStampa = new StreamReader(_PathFileJobStampa, System.Text.Encoding.UTF8);
                }
                else
                {
                    _srFileJobStampa = new StreamReader(_PathFileJobStampa, Encoding.GetEncoding(1252));
                }


                sLine = _srFileJobStampa.ReadLine();

                if (sLine != null)
                {
                    stringa = sLine;
                }
                else
                {
                    return false;
                }
                

                // Character 61 of the first line sets the orientation: 'O' selects landscape, and
                // anything else leaves portrait.
                if (stringa[60] == 'O')
                {
                    _bOrientamentoOrizzontale = true;
                }


                



                int Numeroc = 1;

                sLine = _srFileJobStampa.ReadLine();

                if (sLine != null)
                {
                    // The second line must begin with code 0000, a tab and EC, or the job is
                    // rejected. If the file ends before this line, the header is still accepted.
                    if (sLine.Substring(0, 7) == "0000\tEC")
                    {
                        // leggo il campo FLAG Compresso = 5   valore 0 o 1
                        // (se è a 1 si cercano tabulazioni con il nome del file con estensione '.tco'
                        //  altrimenti si cercano tabulazioni con il nome del file con estensione '.tab'

                        string Valore="";



                        // Header records run until one has code 0 and value "00". An empty code or
                        // value keeps the previous one, so the test uses the last non-empty pair.
                        // End of file also ends the loop.
                        while (Numeroc != 0 || Valore != "00")
                        {

                            sLine = _srFileJobStampa.ReadLine();

                            if (sLine != null)
                            {
                                string[] cq = sLine.Split('\t');

                                if (!String.IsNullOrEmpty(cq[0]))
                                {
                                    Numeroc = Convert.ToInt32(cq[0]);
                                }

                                if (!String.IsNullOrEmpty(cq[1]))
                                {
                                    Valore = cq[1];
                                }



                                if (Numeroc == 5)
                                {
                                    // Only the first character of the value is used, so "1" and
                                    // "10" both give 1.
                                    _StampaInCompresso = Convert.ToInt32(Valore.Substring(0,1));

                                    _fileLog.WriteLine("FlagCompresso descrizione = >" + Valore + "< " + stringaOra);

                                    _fileLog.WriteLine("_StampaInCompresso = " + _StampaInCompresso + " " + stringaOra);

                                    _fileLog.Flush();

                                }

                            }
                            else
                            {
                                break;
                            }



                        }
 
                    }
                    else
                    {
                        _srFileJobStampa.Close();

                        return false;
                    }



                }




                return true;

            }
            catch (Exception ex)
            {


                MessageBox.Show("LeggiHeaderStampa " + ex.Message);

                _srFileJobStampa.Close();

                return false;

            }

        }


        /// <summary>
        /// Builds the PDF page by page from the remaining job lines. Each page is read in three
        /// parts: setup records until code 0, a copy block only when that terminator's value is
        /// "11", and then field records until code 0 with value "01". Next it loads a changed
        /// layout, hands both tables to the writer, raises the progress event and writes the page
        /// once per copy. On success the job reader, the PDF and the log are closed.
        /// </summary>
        bool ElaboraPagine()
        {

            bool CambiataTabulazione = false;
            string sLine = "";
            int Numeroc;
            string NomeFilePdf = "";

            try
            {


                _PdfWriterItext.InizializzaDocumentoPdf(_NomeFileOutput, _bOrientamentoOrizzontale, _TipologiaPDF, _Demo,_Cinese);

                DateTime Ora_iniziale;

                string stringaOra;

                Int32 Progressivo = 1;

                // This line, and the two lines read after each page's fields, are not parsed. They
                // only decide, by being null or not, whether another page follows.
                sLine = _srFileJobStampa.ReadLine();

                while (sLine != null)
                {
                    string Valore = "";

                    int i;

                    Numeroc = 1;

                    // Setup records: the loop ends at the first record whose code is 0 or below,
                    // and Valore then holds that record's value.
                    while (Numeroc > 0)
                    {

                        sLine = _srFileJobStampa.ReadLine();

                        if (sLine == null)
                        {
                            break;
                        }

                        string[] cp = sLine.Split('\t');

                        if (!String.IsNullOrEmpty(cp[0]))
                        {
                            Numeroc = Convert.ToInt32(cp[0]);
                        }

                        if (!String.IsNullOrEmpty(cp[1]))
                        {
                            Valore = cp[1];
                        }

                        if (Numeroc == 1)
                        {
                            // A code 1 record names the layout. It counts as changed when its name
                            // plus .tab differs from the current file, so while a .tco file is in
                            // use the names never match and the layout is reread on every page.
                            if ((Valore + ".tab") != _NomeFileTabulazioni)
                            {

                                CambiataTabulazione = true;
                                // This name is also handed to the writer for every later page
                                // until the layout changes again.
                                NomeFilePdf = Valore + ".pdf";

                                _fileLog.WriteLine("_StampaInCompresso = " + _StampaInCompresso + " _NomeFileTabulazioni =>" + _NomeFileTabulazioni + "<");

                                if (_StampaInCompresso == 1)
                                {
                                    // In compressed mode .tco is preferred, with a fallback to
                                    // .tab when no such file exists.
                                    _NomeFileTabulazioni = Valore + ".tco";

                                    if (File.Exists(_NomeFileTabulazioni) == false)
                                    {
                                        _NomeFileTabulazioni = Valore + ".tab";
                                    }

                                    _fileLog.WriteLine("_StampaInCompresso = " + _StampaInCompresso + " _NomeFileTabulazioni =>" + _NomeFileTabulazioni + "<");
                                    _fileLog.Flush();

                                }
                                else
                                {
                                    _fileLog.WriteLine("Stampa normale");
                                    _fileLog.Flush();

                                    _NomeFileTabulazioni = Valore + ".tab";
                                }


                            }
                            else
                            {
                                CambiataTabulazione = false;

                            }
                        }
                        
                    }
                    

                    // Copy block: a code 1 record sets the copy count, so the value 3 writes the
                    // page three times.
                    if (Valore == "11")
                    {
                        Numeroc = 1;

                        while (Numeroc > 0)
                        {

 
                            sLine = _srFileJobStampa.ReadLine();

                            if (sLine == null)
                            {
                                break;
                            }


                            string[] cp = sLine.Split('\t');

                            if (!String.IsNullOrEmpty(cp[0]))
                            {
                                Numeroc = Convert.ToInt32(cp[0]);
                            }

                            if (!String.IsNullOrEmpty(cp[1]))
                            {
                                Valore = cp[1];
                            }


                            if (Numeroc == 1)
                            {
                                _NumeroCopieDellaPagina = Convert.ToInt32(Valore);
                            }

                        }

                    }



 
                    sLine = "";
                    i = 0;

                    Ora_iniziale = DateTime.Now;

                    stringaOra = Ora_iniziale.Hour.ToString() + ":" + Ora_iniziale.Minute.ToString() + "." + Ora_iniziale.Second.ToString() + "." +
                        Ora_iniziale.Millisecond.ToString();


                    _fileLog.WriteLine("Leggo la pagina  " + Progressivo + " " + stringaOra);

                    _fileLog.Flush();

                    // Field records for the page: the loop ends at code 0 with value "01", or at
                    // end of file. Records with a non-zero code and a value are stored in order,
                    // so i ends as the field count.
                    while (Numeroc != 0 || Valore != "01")
                    {

                        sLine = _srFileJobStampa.ReadLine();

                        _fileLog.WriteLine("sLine " + sLine);
                        _fileLog.Flush();

                        if (sLine == null)
                        {
                            break;
                        }


                        string[] cp = sLine.Split('\t');


                        if (!String.IsNullOrEmpty(cp[0]))
                        {
                            Numeroc = Convert.ToInt32(cp[0]);
                        }

                        if (!String.IsNullOrEmpty(cp[1]))
                        {
                            Valore = cp[1];
                        }
                        else
                        {
                            // Reset here so that an empty value is skipped instead of repeating
                            // the previous record's value.
                            Valore = "";
                        }


                        if (Numeroc != 0 && Valore != "")
                        {
                            _CampiValori[CODICE_CAMPO, i] = cp[0];
                            _CampiValori[VALORE_CAMPO, i] = Valore;

                            i++;
                        }

                    }


                    // Two lines follow the page terminator and are discarded. The outer loop
                    // checks the second one for null, which ends the job.
                    sLine = _srFileJobStampa.ReadLine();

                        sLine = _srFileJobStampa.ReadLine();



                    // The layout is reloaded after the fields are read, just before the page is
                    // written. If LeggiFileTabulazioni fails, the job stops here.
                    if (CambiataTabulazione)
                    {
                        // File Tabulazioni cambiato leggo il nuovo

                        if (LeggiFileTabulazioni() == false)
                        {
                            _NomeFileTabulazioni = "";

                            _srFileJobStampa.Close();

                            return false;
                        }

                    }

                    _NumeroCampiPresenti = i;


                    Ora_iniziale = DateTime.Now;
                    
                    stringaOra = Ora_iniziale.Hour.ToString() + ":" + Ora_iniziale.Minute.ToString() + "." + Ora_iniziale.Second.ToString() + "." +
                        Ora_iniziale.Millisecond.ToString();

                    _fileLog.WriteLine("Compilo la pagina  " + Progressivo + " del file PDF " + _NomeFileOutput + " " + stringaOra);
                    _fileLog.WriteLine("La pagina  " + Progressivo + " ha " + _NumeroCampiPresenti + " campi presenti" + stringaOra);

                    _fileLog.Flush();

                     

                    // The same array objects are assigned for every page, so the writer sees the
                    // current page's data through these references.
                    _PdfWriterItext._CampiValori = _CampiValori;

                    _PdfWriterItext._TabellaTab = _TabellaTab;


                    PaginaElaborataEventArgs e = new PaginaElaborataEventArgs(Progressivo, _NumeroCampiPresenti);


                    // Listeners get the page number and field count before the page is written.
                    // DoEvents then lets the window process pending messages during the long loop.
                    OnPaginaElaborata(e);

                    Application.DoEvents();



                    // The do-while writes at least one copy, even when the count is 0 or was never
                    // set.
                    do
                    {
                        _PdfWriterItext.ScriviPaginaDocumentoPdf(NomeFilePdf, Progressivo, _NumeroCampiPresenti, _NumeroTabulazioniPresenti, 
                            _bOrientamentoOrizzontale,_fileLog);

                        _NumeroCopieDellaPagina--;
                    } while (_NumeroCopieDellaPagina > 0);
 
                    // Progressivo counts job pages, not written copies: three copies of page 1 are
                    // all written as page 1.
                    Progressivo++;

                }



                _srFileJobStampa.Close();
                _srFileJobStampa.Dispose();




                // The document is closed only after the whole job file has been read.
                _PdfWriterItext.ChiudiDocumentoPdf();


                Ora_iniziale = DateTime.Now;

                stringaOra = Ora_iniziale.Hour.ToString() + ":" + Ora_iniziale.Minute.ToString() + "." + Ora_iniziale.Second.ToString() + "." +
                    Ora_iniziale.Millisecond.ToString();

                _fileLog.WriteLine("Terminata compilazione " + stringaOra);
                _fileLog.Flush();




                // The log is closed only here, on the success path.
                _fileLog.Close();
                _fileLog.Dispose();



                return true;

            }
            catch (Exception ex)
            {


                MessageBox.Show("ElaboraPagine " + ex.Message);

                _srFileJobStampa.Close();

                 

                return false;

            }

  

            
        }




        /// <summary>
        /// Runs one job: the header step must succeed before pages are processed, because it opens
        /// the reader and the log they use. Returns false on any failure, and errors are reported
        /// by message box.
        /// </summary>
        public bool CreaPdf()
        {

            try
            {


                bool Risultato = LeggiHeaderStampa();


                if (Risultato == true)
                {
                    Risultato = ElaboraPagine();
                }


                return Risultato;

            }
            catch (Exception ex)
            {

                MessageBox.Show("CreaPdf " + ex.Message);
                return false;

            }





        }

    }
}
