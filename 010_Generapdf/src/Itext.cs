using System;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections;
using System.IO;
using System.Diagnostics;

namespace Generapdf
{
    /// <summary>
    /// Writes PDF pages by stamping page 1 of a template file and placing field text and images at
    /// coordinates from _TabellaTab.
    /// </summary>
    internal class Itext
    {
        /// <summary>
        /// Handle al documento salvato su file
        /// </summary>
        private PdfWriter _PdfWriter;

        /// <summary>
        /// Handle all'oggetto documento
        /// </summary>
        private Document _DocumentoPdf;

        /// <summary>
        /// Handle alla struttura per la gestione del docummento
        /// </summary>
        private PdfContentByte _PdfContentByte;

        /// <summary>
        /// Handle alla lista dei templates
        /// </summary>
        private Hashtable _ListaTemplates;

        /// <summary>
        /// Immagine corrente da posizionare
        /// </summary>
        private Image _Picture;

        /// <summary>
        /// Coordinate in pixel immagine sinistra su X
        /// </summary>
        private float _nSXPosX;

        /// <summary>
        /// Coordinate in pixel immagine sinistra su Y
        /// </summary>
        private float _nSXPosY;

        /// <summary>
        /// Coordinate in pixel immagine destra su X
        /// </summary>
        private float _nDXPosX;

        /// <summary>
        /// Coordinate in pixel immagine destra su Y
        /// </summary>
        private float _nDXPosY;

        /// <summary>
        /// Row indexes of _CampiValori: row 0 holds the field code as a numeric string, row 1 its
        /// value; fields are columns.
        /// </summary>
        private const int CODICE_CAMPO = 0;	 //Indice dove è presente il codice campo
        private const int VALORE_CAMPO = 1;  //Indice dove è presente il valore campo
        /// <summary>
        /// Row indexes of _TabellaTab: row 0 is the field code, 1 and 2 the two coordinates in
        /// tenths, 3 the font size code.
        /// </summary>
        private const int TABULAZIONE_RIGA = 1; //Indice dove è presente la tabulazione
        private const int TABULAZIONE_COLONNA = 2; //Indice dove è presente la tabulazione
        private const int DIMENSIONE_FONT = 3;      //Indice dove è presente la dimensione del font

        //Macro per i file di temp
        private const string MACRO_TEMP = "";

        //Environment property per folder di temp
        private const string DIR_TEMP_CLI_GRAF = "DIR_TEMP_CLI_GRAF";

        //Macro di temp
        private const string MACROTEMP = "%TEMP%";

        #region "Struttura dati pubbliche"
        /// <summary>
        /// Struttura campi valori
        /// </summary>
        public string[,] _CampiValori = null;

        /// <summary>
        /// Struttura cordinate tabulazioni
        /// </summary>
        public int[,] _TabellaTab = null;
        #endregion

        #region "Parametri passati"
        /// <summary>
        /// STRINGA PARAMETRIZABILE CON LA TIPOLOGIA DI PDF DA STAMPARE SE CAUSALE AZIENDALE O REDDITI
        ///     valori possibili C = AZIENDALE, I = PDF COME IL MODELLO IMPORTATO
        /// </summary>
        private string _TipologiaPDF;

        /// <summary>
        /// Stringa che indica se il pdf deve essere demo o no
        /// </summary>
        private string _Demo;

        /// <summary>
        /// Stringa che indica se il pdf deve essere stampato o non per cinese
        /// </summary>
        private string _Cinese;
        #endregion

        /// <summary>
        /// Evento per segnalare il campo elaborato
        /// </summary>
        public event CampoElaboratoEventHandler CampoElaborato;

        /// <summary>
        /// Crea il pdf con le specifiche passate
        /// </summary>
        public void CreaPdf()
        {
            try
            {
               //File input
                PdfReader pdfAlpha = new PdfReader("C:\\Temp\\Amyuni_Trial\\Jaldarel\\priv01.pdf");
               // Output has one page per input page, all sized like page 1 of the input.
               int nPages = pdfAlpha.NumberOfPages;
                    
               Rectangle rctPag = pdfAlpha.GetPageSize(1);
               float fAltezza = rctPag.Height;
               Document doc = new Document(new Rectangle(rctPag.Width, fAltezza));

                PdfWriter pw = PdfWriter.GetInstance(doc, new FileStream("C:\\Temp\\Amyuni_Trial\\Jaldarel\\esito1.pdf", FileMode.Create));
                doc.Open();
                PdfContentByte cb = pw.DirectContent;

                int nPagina = 0;
                while (nPagina < nPages)
                {
                    // NewPage must come before writing on a page; the first call opens page 1.
                    doc.NewPage();
                    nPagina++;

                    //Testo alpha numerici
                    BaseFont bfAlpha = BaseFont.CreateFont(BaseFont.COURIER, BaseFont.WINANSI, false);
                   
                    //inizializzazione cinese
                    String sValoreCampo;

                    //Gestione cinese
                    String sPathIText;
                    
                    sPathIText = "C:\\Sorg.NET\\GeneraPdf\\Generapdf\\bin\\Debug\\iTextAsian.dll";
                    // The resource DLLs must be registered before creating the STSong-Light font,
                    // or CreateFont cannot find the CJK font and CMap.
                    BaseFont.AddToResourceSearch(sPathIText);

                    sPathIText = "C:\\Sorg.NET\\GeneraPdf\\Generapdf\\bin\\Debug\\iTextAsianCmaps.dll";
                    BaseFont.AddToResourceSearch(sPathIText);

                    //Testo cinese
                    BaseFont bfCinese = BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", BaseFont.NOT_EMBEDDED);

                    // Text operations must sit between BeginText and EndText; the font change
                    // below stays inside the same block.
                    cb.BeginText();
                    cb.SetFontAndSize(bfAlpha, 10);

                    sValoreCampo = "page 1";
                    // coordinate x e y dell'iniio della scrittura nella pagina
                    cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, sValoreCampo, 400, 400, 0);

                    sValoreCampo = "page1 : 全澳甲流确诊病例已破";
                    cb.SetFontAndSize(bfCinese, 10);
                    cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, sValoreCampo, 450, 350, 0);

                    cb.EndText();
                }
                doc.Close();
            }
            catch (DocumentException de)
            {
                Console.Error.WriteLine(de.Message);
            }
            catch (IOException ioe)
            {
                Console.Error.WriteLine(ioe.Message);
            }
        }

        /// <summary>
        /// Inizializza il documento
        /// </summary>
        /// <param name="psFileOutput">File output</param>
        /// <param name="bOrientamentoOrizzontale">se true si ha l'orientamento orizzontale del documento</param>
        /// <param name="psTipoDocumento">se C AZIENDALE, se I PDF come da modello</param>
        /// <param name="psDemo">se S documento DEMO</param>
        /// <param name="psCinese">se S per campi cinese</param>
        /// <returns>TRUE se tutto ok</returns>
        public bool InizializzaDocumentoPdf(string psFileOutput, bool bOrientamentoOrizzontale, string psTipoDocumento, string psDemo, string psCinese)
        {
            // Landscape uses rotated A4, 842 by 595 points; otherwise iTextSharp's default A4
            // portrait, 595 by 842.
            try
            {
                if (bOrientamentoOrizzontale)
                {
                    _DocumentoPdf = new Document(PageSize.A4.Rotate());
                }
                else
                {
                    _DocumentoPdf = new Document();
                }

                // The file is created or overwritten here; Open must follow GetInstance so the
                // writer listens to the document.
                _PdfWriter = PdfWriter.GetInstance(_DocumentoPdf, new FileStream(psFileOutput, FileMode.Create));
                _DocumentoPdf.Open();
                _PdfContentByte = _PdfWriter.DirectContent;

                // Templates are cached by file path for the life of this document, so each
                // template file is read only once.
                _ListaTemplates = new Hashtable();

                _TipologiaPDF = psTipoDocumento;
                _Demo = psDemo;
                _Cinese = psCinese;

                return true;
            }
            catch (DocumentException de)
            {
                MessageBox.Show("InizializzaDocumentoPdf" + de.Message);
            }
            catch (IOException ioe)
            {
                MessageBox.Show("InizializzaDocumentoPdf" + ioe.Message);
            }

            return false;
        }

        /// <summary>
        /// Chiude il documento 
        /// </summary>
        /// <returns>True o False se con errore</returns>
        public bool ChiudiDocumentoPdf()
        {
            try
            {
                // The document is closed before the writer, which ends the last page and writes
                // the file.
                _DocumentoPdf.Close();
                _DocumentoPdf = null;
                _PdfWriter.Close();
                _PdfWriter = null;

                return true;
            }
            catch (DocumentException de)
            {
                MessageBox.Show("ChiudiDocumentoPdf " + de.Message);
            }
            catch (IOException ioe)
            {
                MessageBox.Show("ChiudiDocumentoPdf " + ioe.Message);
            }

            return false;
        }

        /// <summary>
        /// Scrive la pagina del documento gestendo senza di clipper
        /// </summary>
        /// <param name="psDatiFileInput">File di dati per riposizionare i valori</param>
        /// <param name="NumeroPagina">Indica il numero di pagina da stampare</param>
        /// <param name="pNumeroCampi">Parametro passato dal VO per maggiore prestazione numero di campi dato da stampare</param>
        /// <param name="pNumeroTab">Parametro passato dal VO per maggiore prestazione numero di tabulazioni anagrafiche</param>
        /// <param name="bOrientamentoOrizzontale">se true si ha l'orientamento orizzontale del documento</param>
        /// <returns>True se tutto ok</returns>
        public bool ScriviPaginaDocumentoPdf(string psDatiFileInput, int NumeroPagina, int pNumeroCampi, int pNumeroTab, bool bOrientamentoOrizzontale, StreamWriter _fileLog)
        {
            try
            {
                //Variabile per gestione campi da scrivere
                string sValoreCampo;

                //Varibili per testo editor
                float fPosX = 0;
                float fPosY = 0; 

                //Variabile per gestione tipologia stampa
                bool bAziendale = true;

                //Scritura per il log
                _fileLog.WriteLine("ScriviPaginaDocumentoPdf file immagine PDF " + psDatiFileInput);
                // Flush after each log line keeps the log complete if the process stops mid-page.
                _fileLog.Flush();
                
                //Gestione tipo pdf Aziendale o Reddititi se c'è C la pagina sarà in quel formato
                //                                           se c'è I Rispettera il modello originale
                if (_TipologiaPDF.CompareTo("C") == 0)
                {
                    _fileLog.WriteLine("ScriviPaginaDocumentoPdf CASO AZIENDALE ");
                    _fileLog.Flush();
                    bAziendale = true;
                }
                else if (_TipologiaPDF.CompareTo("I") == 0)
                {
                    _fileLog.WriteLine("ScriviPaginaDocumentoPdf CASO PDF COLORE NATIVO ");
                    _fileLog.Flush();
                    bAziendale = false;
                }

                //Stampo la prossima pagina
                _DocumentoPdf.NewPage();

                //Struttura della lista dei template
                PdfImportedPage template=null;

                //Confronto se già esiste il template in memoria
                if (_ListaTemplates.ContainsKey(psDatiFileInput))
                {
                    // Looks up the cached imported page by path; ContainsKey already proved the
                    // key exists.
                    foreach (DictionaryEntry miaVoce in _ListaTemplates)
                    {
                        if (miaVoce.Key.Equals(psDatiFileInput))
                        {
                            template = (PdfImportedPage)miaVoce.Value;
                            break;
                        }
                    }
                }
                else
                {
                    //Non esiste, lo carico dal file del modello
                    PdfReader pr = new PdfReader(psDatiFileInput);
                    // The imported page belongs to the writer, so the reader can be closed once it
                    // is registered.
                    template = _PdfWriter.GetImportedPage(pr, 1);

                    //Chiudo il file del modello fornito
                    pr.Close();
                    pr = null;

                    //Registro il template
                    _ListaTemplates.Add(psDatiFileInput, template);
                }

                //Importo  il template nella pagina
                _PdfContentByte.AddTemplate(template, 1, 0, 0, 1, 0, 0);

                //Testo alpha numerici
                BaseFont bfAlpha = BaseFont.CreateFont(BaseFont.COURIER, BaseFont.WINANSI, false);
                
                //Testo alpha numerici
                BaseFont bfAlphaGrassetto = BaseFont.CreateFont(BaseFont.COURIER_BOLD, BaseFont.WINANSI, false);

                //Testo itallico
                BaseFont bfItalico = BaseFont.CreateFont(BaseFont.TIMES_BOLDITALIC, BaseFont.WINANSI, false);

                _fileLog.WriteLine("ScriviPaginaDocumentoPdf CurrentDirectory = " + Environment.CurrentDirectory);

                BaseFont bfCinese=null;
                  // _Cinese and _Demo must be non-null before a page is written;
                  // InizializzaDocumentoPdf sets them.
                  if (_Cinese.CompareTo("S") == 0)
                   {
                      //Risorse per i font asiatici
                      BaseFont.AddToResourceSearch(System.Environment.CurrentDirectory + "\\iTextAsian.dll");

                      //Testo cinese
                      bfCinese = BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", BaseFont.NOT_EMBEDDED);
                  }
                //Stampo i campi
                for (int i=0;i<pNumeroCampi;i++)
                    {
                    // Each field is matched to the first _TabellaTab column with the same code;
                    // fields without a column are skipped and get no progress event.
                    for (int j = 0; j < pNumeroTab; j++)
                            {
                           //Confronto la chiave del campo per recuperare le coordinate
                           if (Convert.ToInt32(_CampiValori[CODICE_CAMPO, i]) == _TabellaTab[0, j])
                            {
                                //Font alphanumerico standard
                                BaseFont bf = bfAlpha;

                                // Two consecutive fields with equal values whose coordinates both
                                // differ by 1 to 6 tenths are printed once in bold; the second is
                                // then skipped. Reading i + 1 needs _CampiValori to have at least
                                // one column past pNumeroCampi - 1.
                                bool bCampoCNAFDoppioGrassetto = false;

                                //Gestione stampa campi cnaf con importi doppia riga in grassetto a partire dalla seconda so che per il cnaf saranno sempre righe doppie
                                //questo messaggio c'è perchè la lista parte da 0 ma la mconto da 1
                                //ALLORA SE IMPORTO ATTUALE -1 O +1 è UGUALE AL PRECEDENTE O SUCCESSIVO DEVONO ESSERE STAMPATI IN GRASSETTO
                                if (_CampiValori[VALORE_CAMPO, i + 1] == _CampiValori[VALORE_CAMPO, i])
                                {
                                    for (int k = 0; k < pNumeroTab; k++)
                                    {
                                        if (Convert.ToInt32(_CampiValori[CODICE_CAMPO, (i + 1)]) == _TabellaTab[0, k])
                                        {
                                            //Gestione array cordiante accettate solo quelle nel cnaf che vuole le due linee come indicato
                                            if (Math.Abs(_TabellaTab[TABULAZIONE_RIGA, k] - _TabellaTab[TABULAZIONE_RIGA, j]) < 7 && Math.Abs(_TabellaTab[TABULAZIONE_COLONNA, k] - _TabellaTab[TABULAZIONE_COLONNA, j]) < 7 &&
                                             Math.Abs(_TabellaTab[TABULAZIONE_RIGA, k] - _TabellaTab[TABULAZIONE_RIGA, j]) != 0 && Math.Abs(_TabellaTab[TABULAZIONE_COLONNA, k] - _TabellaTab[TABULAZIONE_COLONNA, j]) != 0)
                                            {
                                                //Mett el font di tipo bold e Tolgo di mezzo la seconda riga
                                                bf = bfAlphaGrassetto;
                                                // Marks the pair so the loop index moves past the
                                                // second field after printing.
                                                bCampoCNAFDoppioGrassetto = true;
                                                break;
                                            }
                                            else
                                            {
                                                // The search stops at the first column holding the
                                                // next field's code, bold or not.
                                                bf = bfAlpha;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Values differ, so this is a single field in the normal font.
                                    bf = bfAlpha;
                                }


                                //Gestione cinese se campo cinese il font è quello
                                 if (_Cinese.CompareTo("S") == 0)
                                       bf = bfCinese;

                                //Posiziona il cursore sul campo opportuno per la scrittura
                                _PdfContentByte.BeginText();

                                //Dimensione del font per la stampa su anagrafica lo posso cambiare nel db
                                switch (_TabellaTab[DIMENSIONE_FONT, j])
                                {
                                    // The stored size code does not equal the point size: 10
                                    // prints at 12, 12 at 10, 16 at 8, 17 at 7.3.
                                    case 10:
                                        _PdfContentByte.SetFontAndSize(bf, 12);
                                        break;
                                    case 12:
                                        _PdfContentByte.SetFontAndSize(bf, 10);
                                        break;

                                    case 16:
                                        _PdfContentByte.SetFontAndSize(bf, 8);
                                        break;

                                    case 17:
                                        _PdfContentByte.SetFontAndSize(bf, (float)7.3);
                                        break;
                                    
                                    default:
                                        // Unknown codes fall back to 10 points for the company
                                        // layout and 12 for the imported model.
                                        if (bAziendale)
                                        {
                                            _PdfContentByte.SetFontAndSize(bf, 10);
                                            _fileLog.WriteLine("ScriviPaginaDocumentoPdf Aziendale Font default di 10");
                                            _fileLog.Flush();
                              
                                        }
                                        else
                                        {
                                            _PdfContentByte.SetFontAndSize(bf, 12);
                                            _fileLog.WriteLine("ScriviPaginaDocumentoPdf Redditi Font default di 12");
                                            _fileLog.Flush();
                                        }

                                        break;
                                }

                                //Prendo il valore del campo
                                sValoreCampo = _CampiValori[VALORE_CAMPO, i];

                                //Immagini 
                                if (Convert.ToInt32(_CampiValori[CODICE_CAMPO, i]) >= 9900)
                                {
                                        //INformazioni sul codice campo
                                        GestioneImmagine(Convert.ToInt32(_CampiValori[CODICE_CAMPO, i]), sValoreCampo, pNumeroTab, bAziendale, bOrientamentoOrizzontale);
                                }
                                else
                                {
                                    // Codes 9000 to 9899 are vertical text, rotated 90 degrees,
                                    // placed from the bottom-left corner; codes from 9900 go to
                                    // GestioneImmagine.
                                    if (Convert.ToInt32(_CampiValori[CODICE_CAMPO, i]) >= 9000)
                                    {
                                        //-----------------------------------------------------------------------
                                        // Gestione testo verticale
                                        //    Posizionato in modo assoluto su X-Y dal documento
                                        //-----------------------------------------------------------------------

                                        //Calcolo lo spostamento orizzontale
                                        fPosX = ((float)_TabellaTab[TABULAZIONE_COLONNA, j] / 10) + 20;

                                        //Calcolo lo spostamento verticale 
                                        if (bOrientamentoOrizzontale)
                                        {
                                            // Both orientations use the same Y formula.
                                            fPosY = ((float)_TabellaTab[TABULAZIONE_RIGA, j] / 10);
                                        }
                                        else
                                        {
                                            fPosY = ((float)_TabellaTab[TABULAZIONE_RIGA, j] / 10);
                                        }

                                        //Stampo il campo
                                        _PdfContentByte.ShowTextAligned(PdfContentByte.ALIGN_LEFT, sValoreCampo, fPosX, fPosY, 90);
                                    }
                                    else
                                    {
                                        //-----------------------------------------------------------------------
                                        // Gestione testo
                                        //    Le colonne e righe sono espresse in caratteri anagrafica
                                        //-----------------------------------------------------------------------

                                        //Gestione tipologia stampa foglio Aziendale
                                        if (bAziendale)
                                        {
                                            // Row 1 of the table gives X in tenths plus a margin
                                            // of 15 points (company) or 17 (model); for example
                                            // 1200 gives 135 or 137.
                                            fPosX = ((float)_TabellaTab[TABULAZIONE_RIGA, j] / 10) + 15;
                                        }
                                        else
                                        {
                                            fPosX = ((float)_TabellaTab[TABULAZIONE_RIGA,j] / 10) + 17;
                                        }

                                        //Gestione formato landscape
                                        if (bOrientamentoOrizzontale)
                                        {
                                            if (bAziendale)
                                            {
                                                // Y counts from the top: page height minus the value
                                                // in tenths. For landscape, 595.27 - 1000/10 - 5 =
                                                // 490.27 in the company layout.
                                                fPosY = (595.27f - (float)_TabellaTab[TABULAZIONE_COLONNA, j] /10 -5);
                                            }
                                            else
                                            {
                                                fPosY = (595.27f - (float)_TabellaTab[TABULAZIONE_COLONNA, j] /10);
                                            }
                                        }
                                        else
                                        {
                                            // Portrait height is 841.6, so 1000 tenths gives Y
                                            // 741.6.
                                            fPosY = (841.6f - (float)_TabellaTab[TABULAZIONE_COLONNA, j] /10 );		//Calcolo la tabulazione
                                        }

                                        //Stampo il campo
                                        _PdfContentByte.ShowTextAligned(PdfContentByte.ALIGN_LEFT, sValoreCampo, fPosX, fPosY, 0);
                                        
                                        _fileLog.WriteLine("ScriviPaginaDocumentoPdf scrivo in pos X = " + fPosX.ToString() + " Y = " + fPosY.ToString() + "  valore = " + sValoreCampo);
                                        _fileLog.Flush();
                                    }
                                }

                                //Fine del campo
                                _PdfContentByte.EndText();

                                //Controlli sulla stringa di dati da scrivere se corrotta esegue il throw exception
                                _PdfContentByte.SanityCheck();

                                // Evento per la parte grafica con la form
                                CampoElaboratoEventArgs e = new CampoElaboratoEventArgs(i);
                                // Progress reports the loop index i, which can exceed the page's
                                // field count if the caller's total differs.
                                OnCampoElaborato(e);

                                //Refresh del contenuto video
                                Application.DoEvents();


                                //Per campo CNAF doppio riga
                                if (bCampoCNAFDoppioGrassetto)
                                {
                                    //Skippo 1 a causa che ho 2 dati equivalenti che sono un campo
                                    i++;
                                }

                                    // Only the first matching column is used for each field.
                                    break;
                            }
                        }
                 }



                //Gestione DEMO demo
                //Settaggio fatto dopo la stampa accelera notevolmente la stampa
                if (_Demo.CompareTo("S") == 0)
                {
                    //Text itallico nero
                    BaseFont bfItalicoNero = bfItalico;

                    //Posiziona il cursore sul campo opportuno per la scrittura
                    _PdfContentByte.BeginText();

                    //Settaggio in modo da disegnare solo il contorno del carattere
                    _PdfContentByte.SetTextRenderingMode(PdfContentByte.TEXT_RENDER_MODE_STROKE);

                    // 100-point outlined italic drawn after the fields so it sits on top of them;
                    // at 90 degrees it runs up the page from 350,10.
                    _PdfContentByte.SetFontAndSize(bfItalicoNero, 100);

                    _PdfContentByte.ShowTextAligned(PdfContentByte.ALIGN_LEFT, "DEMO   DEMO", 350, 10, 90);

                    //Fine del campo
                    _PdfContentByte.EndText();

                    //Controlli sulla stringa di dati da scrivere se corrotta esegue il throw exception
                    _PdfContentByte.SanityCheck();
                }

                // Only DocumentException and IOException are caught; other errors, such as a bad
                // numeric field code, reach the caller.
                return true;
            }
            catch (DocumentException de)
            {
                MessageBox.Show("ScriviPaginaDocumentoPdf " + de.Message);
            }
            catch (IOException ioe)
            {
                MessageBox.Show("ScriviPaginaDocumentoPdf " + ioe.Message);
            }

            return false;
        }

        /// <summary>
        /// Gestisce un immagine
        /// </summary>
        /// <param name="iCodiceCampo">Il codice campo</param>
        /// <param name="sValoreCampo">Nome file o campo X o Y</param>
        /// <param name="iNumeroTabulazioni">Numero delle tabulazioni per il calcolo di X e Y</param>
        /// <param name="bAziendale">Anagrafica o Redditi</param>
        /// <param name="bOrientamentoOrizzontale">Orientamento</param>
        private void GestioneImmagine(int iCodiceCampo, string sValoreCampo, int iNumeroTabulazioni, bool bAziendale, bool bOrientamentoOrizzontale)
        {
            //Gestione icona cliente
            if (iCodiceCampo == 9910)
            {
                {
                    // 9910 loads the image; 9912 and 9913 give the two corners. They must come in
                    // this order for the image to be drawn on 9913.
                    string sNomeCompletoImmagine = string.Empty;

                    // The %TEMP% check uppercases the value, but Replace is case-sensitive, so
                    // only the exact uppercase form is replaced.
                    if (sValoreCampo.ToUpper().Contains(MACROTEMP))
                    {
                        if (Debugger.IsAttached)
                        {
                            string sFolder = "c:\\temp1";
                            sValoreCampo = sValoreCampo.Replace(MACROTEMP, sFolder);
                        }
                        else
                        {
                            //Cartella temporanea multi user per generapdf
                            string sFolder = System.Environment.GetEnvironmentVariable(DIR_TEMP_CLI_GRAF);
                            sValoreCampo = sValoreCampo.Replace(MACROTEMP, sFolder);
                        }
                    }

                    // A missing file leaves _Picture unchanged, so an image still pending from an
                    // earlier 9910 would be drawn.
                    sNomeCompletoImmagine = sValoreCampo;
                    if (File.Exists(sNomeCompletoImmagine))
                    {
                        //Carico l'immagine, verrà posizionata con le coordinate dei campi 9912 e 9913
                        _Picture = Image.GetInstance(sNomeCompletoImmagine);
                    }
                }

            }

            //gestione posizione dell'angolo sinistro dell'immagine in PIXEL
            if (iCodiceCampo == 9912)
            {
                //Per ogni tabulazione trovo quella corrispondente
                for (int i = 0; i < iNumeroTabulazioni; i++)
                {
                    //Confronto la chiave del campo per recuperare le coordinate
                    if (Convert.ToInt32(sValoreCampo) == _TabellaTab[0, i])
                    {
                        //Calcolo lo spostamento orizzontale
                        if (bAziendale)
                        {
                            // For 9912 and 9913 the value is the code of a _TabellaTab column,
                            // whose coordinates are converted like text: X plus 15 or 17 and Y
                            // from the top.
                            _nSXPosX = ((float)_TabellaTab[TABULAZIONE_RIGA, i] / 10) + 15;
                        }
                        else
                        {
                            _nSXPosX = ((float)_TabellaTab[TABULAZIONE_RIGA, i] / 10) + 17;
                        }

                        //Gestione formato landscape
                        if (bOrientamentoOrizzontale)
                        {
                            if (bAziendale)
                            {
                                _nSXPosY = (595.27f - (float)_TabellaTab[TABULAZIONE_COLONNA, i] / 10 - 5);
                            }
                            else
                            {
                                _nSXPosY = (595.27f - (float)_TabellaTab[TABULAZIONE_COLONNA, i] / 10);
                            }
                        }
                        else
                        {
                            _nSXPosY = (841.6f - (float)_TabellaTab[TABULAZIONE_COLONNA, i] / 10);
                        }

                        // First matching column wins; if none matches, the previous corner values
                        // stay.
                        break;
                    }
                }
            }

            //gestione posizione dell'angolo destro dell'immagine in PIXEL e scrittura dell'immagine
            if (iCodiceCampo == 9913)
            {
                //Per ogni tabulazione trovo quella corrispondente
                for (int i = 0; i < iNumeroTabulazioni; i++)
                {
                    //Confronto la chiave del campo per recuperare le coordinate
                    if (Convert.ToInt32(sValoreCampo) == _TabellaTab[0, i])
                    {
                        //Calcolo lo spostamento orizzontale
                        if (bAziendale)
                        {
                            _nDXPosX = ((float)_TabellaTab[TABULAZIONE_RIGA, i] / 10) + 15;
                        }
                        else
                        {
                            _nDXPosX = ((float)_TabellaTab[TABULAZIONE_RIGA, i] / 10) + 17;
                        }

                        //Gestione formato landscape
                        if (bOrientamentoOrizzontale)
                        {
                            if (bAziendale)
                            {
                                _nDXPosY = (595.27f - (float)_TabellaTab[TABULAZIONE_COLONNA, i] / 10 -5);
                            }
                            else
                            {
                                _nDXPosY = (595.27f - (float)_TabellaTab[TABULAZIONE_COLONNA, i] / 10);
                            }
                        }
                        else
                        {
                            _nDXPosY = (841.6f - (float)_TabellaTab[TABULAZIONE_COLONNA, i] / 10);
                        }

                        break;
                    }
                }

                // Size is the difference between corners: with the left corner at 100,700 and the
                // right at 300,600 the image is 200 by 100 points, with its lower-left corner at
                // 100,600.
                if (_Picture != null)
                {
                    _Picture.ScaleAbsolute(_nDXPosX - _nSXPosX, _nSXPosY - _nDXPosY);

                    _Picture.SetAbsolutePosition(_nSXPosX, _nDXPosY);             
                    _PdfContentByte.EndText();
                    _PdfContentByte.AddImage(_Picture);
                    _PdfContentByte.BeginText();

                    //Rilascio l'immagine
                    _Picture = null;
                }
            }
        }


        /// <summary>
        /// Avvisa che ha elaborato un campo
        /// </summary>
        /// <param name="e">Evento da segnalare</param>
        protected virtual void OnCampoElaborato(CampoElaboratoEventArgs e)
        {
            if (CampoElaborato != null)
                CampoElaborato(this, e);

        }
    }
}
