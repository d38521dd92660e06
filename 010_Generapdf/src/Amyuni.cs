using System;
using Amyuni.PDFCreator;
using System.IO;
using System.Windows.Forms;

namespace Generapdf
{
    
    class Amyuni
    {
        const int CODICE_CAMPO = 0;         // Indice colonna codice campo.
        const int VALORE_CAMPO = 1;         // Indice colonna contenuto campo.

        /// <summary>
        /// Row and column positions live in rows 1 and 2 of _TabellaTab; row 0 holds the field
        /// code, matching row 0 of _CampiValori.
        /// </summary>
        const int TABULAZIONE_RIGA = 1;      // Indice colonna con tabulazione riga.
        const int TABULAZIONE_COLONNA = 2;   // Indice colonna con tabulazione colonna.

        // In cosa x e y sono invertite, 
        // va aggiunto il margine sinistro e quello destro
        const int MARGINE_ORIZZONTALE = 340;

        // In cosa x e y sono invertite, 
        // va aggiunto il margine superiore e quello inferiore
        const int MARGINE_VERTICALE = 120;

        // Definizione dell'evento Campo elaborato.
        public event CampoElaboratoEventHandler CampoElaborato;

        // Variabile del documento PDF da creare
        private IacDocument _DocumentoPdf;

        // Stream file su cui viene salvato il documento PDF.
        private FileStream _StreamPdf;

        // Variabile publica che conterra la matrice con i campi da stampare.
        public string[,] _CampiValori;

        // Variabile publica che conterra la matrice con la tabulazione di ciascun campo.
        public int[,] _TabellaTab;

        /// <summary>
        /// Must be called once before any page is written; it opens the output file for writing,
        /// replacing any existing file, and starts an incremental save that FreeAmyuniPdfCreator
        /// ends.
        /// </summary>
        public bool InitAmyuniPdfCreator(string psFileOutput)
        {
            try
            {
                // *************** Inizio inizializzazione AmyuniPDF Creator ***************

                // Inizializzazioni della libreria
                acPDFCreatorLib.Initialize();
                // Indicazione licenza
                acPDFCreatorLib.SetLicenseKey("Studio Esempio S.r.l.",   // Licensee Name
                                              "YOUR-SERIAL-NUMBER");       // Serial Number

                // Creazione del documento del tipo "Blank"
                _DocumentoPdf = new IacDocument(null);
                _DocumentoPdf.InitBlank();

                // Creazione stream file per il salvataggio documento pdf.
                _StreamPdf = new FileStream(psFileOutput, FileMode.Create, FileAccess.Write, FileShare.Read);

                // Configurazione richiesta al Driver PDF Creator
                _DocumentoPdf.StartSave(_StreamPdf, IacFileSaveOption.acFileSaveView);

                // On failure the error is shown to the user and false is returned, so callers must
                // check the result rather than expect an exception.
                return true;
            }
            catch (IacException Err)
            {
                //personalizzo l'errore
                MessageBox.Show(Err.Message);
            }
            catch (Exception Err)
            {
                //personalizzo l'errore
                MessageBox.Show(Err.Message);
            }

            // Chiusura dello stream file se l'inizializzazione non e' riuscita.
            if (_StreamPdf != null)
            {
                _StreamPdf.Dispose();
                _StreamPdf = null;
            }

            return false;
        }

        /// <summary>
        /// Ends the save, then disposes the document, then terminates the library; this order
        /// matters because the document must be finished while the library is still running.
        /// Calling it without a successful init fails on the null document and returns false.
        /// </summary>
        public bool FreeAmyuniPdfCreator()
        {
            #region "Arresto"
            try
            {
                _DocumentoPdf.EndSave();

                //Distruzione del documento
                _DocumentoPdf.Dispose();

                // Chiusura stream file del documento pdf.
                if (_StreamPdf != null)
                {
                    _StreamPdf.Dispose();
                    _StreamPdf = null;
                }
               
                //Stoppa la libreria
                acPDFCreatorLib.Terminate();

                return true;
            }
            catch (IacException Err)
            {
                //personalizzo l'errore
                MessageBox.Show(Err.Message);
            }
            catch (Exception Err)
            {
                //personalizzo l'errore
                MessageBox.Show(Err.Message);
            }

            return false;
            #endregion "Arresto"

        }

        /// <summary>
        /// Fills one copy of the template with the fields and appends it to the output document.
        /// pNumeroCampi and pNumeroTab must not exceed the second dimension of _CampiValori and
        /// _TabellaTab, or indexing throws. Requires InitAmyuniPdfCreator to have succeeded first.
        /// </summary>
        public bool ScriviPaginaDocumentoPdf(string psDatiFileInput, int NumeroPagina, int pNumeroCampi, int pNumeroTab)
        {
            int iIndice, iIndiceIntero;
            // Every field code in _CampiValori must parse as an integer, or Convert.ToInt32 throws
            // and the whole page is abandoned with an error message.
            string sCodiceCampo, sValoreCampo;
            int iCoordinataLeft, iCoordinataTop;

            try
            {
                // *************** Creazione pagina del documento PDF ***************
                {
                    // Apertura stream del file template.
                    FileStream fs = new FileStream(psDatiFileInput, FileMode.Open, FileAccess.Read, FileShare.Read);
                    
                    // Creazione nuovo documento
                    IacDocument Doc = new IacDocument(null);

                    // Apertura del file template
                    Doc.OpenEx(fs, "");
                
                    // Assegnazione pagine temporanea
                    Doc.CurrentPage = Doc.GetPage(1);
                
                    // Inizio modifiche pagina template.
                    Doc.ReportState = IacReportState.acReportStateRun;

                   
                    // Ciclo per le modifiche al template
                    for (iIndice = 0; iIndice < pNumeroCampi; iIndice++)
                    {
                        // Ciclo per attribuire la tabulazione al rispettivo campo.
                        for (iIndiceIntero = 0; iIndiceIntero < pNumeroTab; iIndiceIntero++)
                        {
                            // Verifica della corrispondenza tra id tabulazione e campo.
                            if (Convert.ToInt32(_CampiValori[CODICE_CAMPO, iIndice]) == _TabellaTab[CODICE_CAMPO, iIndiceIntero])
                            {

                                // Nome del campo nel template.
                                sCodiceCampo = _CampiValori[CODICE_CAMPO, iIndice];
                                // Creazione del campo
                                IacObject oObj = Doc.CurrentPage.CreateObject(IacObjectType.acObjectTypeField, sCodiceCampo);

                                // Codes of 9000 or more get rotated text; the attribute is fetched
                                // by name from the page, which finds the object just created
                                // because it was created with the same name.
                                if (Convert.ToInt32(_CampiValori[CODICE_CAMPO, iIndice]) >= 9000)
                                {
                                    IacAttribute oAttributeTextAngle;
                                    oAttributeTextAngle = Doc.CurrentPage.ObjectByName(sCodiceCampo).AttributeByName("TextAngle");
                                    oAttributeTextAngle.Value = -900;
                                }

                                // Attributo font
                                IacAttribute oAttributeFont;
                                oAttributeFont = oObj.AttributeByName("TextFont");
                                oAttributeFont.Value = "Courier New,10,0,0";

                                // Attributo con coordinata X.
                                IacAttribute oAttributeLeft;
                                oAttributeLeft = oObj.AttributeByName("Left");
                                // Position = stored tab value times 2 plus a fixed margin; for
                                // example a row tab of 50 gives Left = 50*2 + 340 = 440, and a
                                // column tab of 30 gives Top = 30*2 + 120 = 180.
                                iCoordinataLeft = _TabellaTab[TABULAZIONE_RIGA, iIndiceIntero] * 2 + MARGINE_ORIZZONTALE;
                                oAttributeLeft.Value = iCoordinataLeft;
                                
                                // Attributo con coordinata Y.
                                IacAttribute oAttributeTop;
                                oAttributeTop = oObj.AttributeByName("Top");
                                iCoordinataTop = _TabellaTab[TABULAZIONE_COLONNA, iIndiceIntero] * 2 + MARGINE_VERTICALE;
                                oAttributeTop.Value = iCoordinataTop;

                                // Attributo con valore.
                                IacAttribute oAttributeText;
                                oAttributeText = oObj.AttributeByName("Text");
                                sValoreCampo = _CampiValori[VALORE_CAMPO, iIndice];
                                oAttributeText.Value = sValoreCampo;
                   
                                // Evento di ritorno per possibile alimentazione barra di stato esterna.
                                CampoElaboratoEventArgs e = new CampoElaboratoEventArgs(iIndice);
                                // Raised once per field placed, with the field's index, so a
                                // listener can update a progress bar.
                                OnCampoElaborato(e);
                               
                                // Only the first tab entry with a matching code is used; later
                                // duplicates of the same code are ignored, and a field with no
                                // matching tab entry is never placed and raises no event.
                                break;

                            }  // Fine verifica codice tabulazione e campo
                        } // Fine ciclo alla ricerca del campo corrispondente alla tabulazione
                    }
                    

                    // Fine modifiche pagina template.
                    Doc.ReportState = IacReportState.acReportStateStop;

                    //esportazione del documento in memoria
                    System.IO.Stream s = new System.IO.MemoryStream();
                    // The page is saved to a memory stream that is then discarded, so nothing from
                    // this stream reaches the output file.
                    Doc.Save(s, IacFileSaveOption.acFileSaveView);
                    s.Flush();
                    s.Dispose();
                    s = null; //libero la memoria

                    // Aggiunge pagina al documento
                    _DocumentoPdf.Append(Doc);
                    // The output page number is one-based, so NumeroPagina is taken as zero-based.
                    _DocumentoPdf.SavePageNumber(NumeroPagina + 1);

                    // Libera l'area di memoria usata dal documento aggiunto.
                    Doc.Dispose();
                    
                    // Chiude il file template utilizzato.
                    fs.Close();
                    // If an exception is thrown earlier, the template stream and Doc are not
                    // closed, and the template file stays open until collection.
                    fs.Dispose();
                                   

                } // Fine creazione pagina del documento PDF

                return true;

            }
            catch (IacException Err)
            {
                //personalizzo l'errore
                MessageBox.Show(Err.Message);
            }
            catch (Exception Err)
            {
                //personalizzo l'errore
                MessageBox.Show(Err.Message);
            }
            return false;

        }

        protected virtual void OnCampoElaborato(CampoElaboratoEventArgs e)
        {
            // The null check avoids a NullReferenceException when no handler is subscribed.
            if (this.CampoElaborato != null)
            {
                this.CampoElaborato(this, e);
            }

        }
    }
}
