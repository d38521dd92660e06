#region
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Input;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.Windows.Common;
using VALLAREX.Windows.Win32;
#endregion
namespace VALLAREX.SIO.Client.Render
{
    #region LISTATO

    /// <summary>
    /// Descrive il render del tipo sispac da utilizzare per le finestre di 
    /// help di sispac. Deriva da generic che definisce le interfacce di tutti
    /// i render.
    /// </summary>
    public class SispacOldHelpRender : SispacRender
    {
        #region ATTRIBUTES

        /// <summary>
        /// Layout attualmente in uso
        /// </summary>
        public string _actualLayoutID = null;

        /// <summary>
        /// Rappresenta la modalità di visualizzazione della pagina di inserimento.
        /// Per la pagina di visualizzazione il valore assume 1.
        /// </summary>
        private int _actualModality = 0;

        /// <summary>
        /// Sispac Main Render.
        /// </summary>
        private SispacMainRender _sispacMainRender = null;

        /// <summary>
        /// Indica il numero di campi visualizzati
        /// </summary>
        protected int _fieldIndex;

        /// <summary>
        /// Indica il campo selezionato Accpocor
        /// </summary>
        protected SispacField _selectedField;

        /// <summary>
        /// Se ha il valore TRUE il programma prosegue con la stampa del prossimo
        /// layout, se invece ha il valore FALSE, termina la stampa
        /// </summary>
        protected bool _accept = false;

        /// <summary>
        /// Indica il numero di colonne del layout.
        /// <p>Parametro del layout.</p>
        /// </summary>
        protected int _numCol;

        /// <summary>
        /// Indica il numero di righe del layout.
        /// <p>Parametro del layout.</p>
        /// </summary>
        protected int _numRow;

        #endregion

        #region ENVIRONMENT

        /// <summary>
        /// Costruttore di default.
        /// </summary>
        public SispacOldHelpRender()
        {
        }

        #endregion

        #region FUNCTIONS

        /// <summary>
        /// Restituisce un oggetto WinImage che aggrega lo stato
        /// attuale del video e tutte le informazioni necessarie
        /// al renderer specifico che lo utilizza. Nel caso generale
        /// di renderer frontali con memoria sul server, questo
        /// oggetto verrà restituito dal client.libraries al render
        /// server.
        /// </summary>
        /// <returns></returns>
        public override WinImage GetWinImage()
        {
            return _winImage;
        }

        /// <summary>
        /// Inizializza il renderer del tipo sispac.
        /// </summary>
        /// <param name="pLayout">Il layout da utilizzare (BoxLayout)</param>
        /// <param name="pSispacMainRender">Il render della pagina principale.</param>
        /// <param name="pModality">La modalità di visualizzazione della pagina a finestra.</param>
        public void Initialize(ILayout pLayout, SispacMainRender pSispacMainRender, int pModality)
        {
            _actualModality = pModality;
            _sispacMainRender = pSispacMainRender;
            // The whole window is rebuilt when the layout id differs from the one in use or the
            // form is missing or disposed. Showing the same layout again on a live form reuses
            // the existing form, image and coordinate manager.
            if (_actualLayoutID != (((Layout.Layout) ((SispacLayout) pLayout)).GetId())
                || _mainForm == null || ((Control) _mainForm).IsDisposed)
            {
                _actualLayoutID = ((SispacLayout) pLayout).GetId();

                _startCol = ((SispacLayout) pLayout).Startcol;
                _startRow = ((SispacLayout) pLayout).Startlin;
                _numCol = ((SispacLayout) pLayout).Numcol;
                _numRow = ((SispacLayout) pLayout).Numlin;
                // The image holds Numlin rows for each repetition, so its height is Numlin times
                // Ripetizioni. For example, 5 lines repeated 4 times give an image 20 rows high.
                _winImage = new WinImage(((SispacLayout) pLayout).Numcol, ((SispacLayout) pLayout).Numlin*((SispacLayout) pLayout).Ripetizioni);
                // Resize della form
                if (_mainForm != null)
                {
                    ((Form) _mainForm).Close();
                }
                Rectangle pbounds;

                if (_sispacCoordinateManager != null && _sispacForm != null)
                {
                    // These are half a character cell in pixels. They shift the pop-up half a cell
                    // right of and above its nominal cell.
                    int initRowPixel = _sispacCoordinateManager.RcHeight(1)/2;
                    int initColPixel = _sispacCoordinateManager.RcWidth(1)/2;
                    // The pop-up is placed relative to the main form's screen position. It starts
                    // at column _startCol + 1 and row _startRow + 3, and it is sized in whole
                    // cells of the main page.
                    pbounds = new Rectangle(
                        _sispacForm.Left + _sispacCoordinateManager.RcLeft(_startCol + 1) + initColPixel,
                        _sispacForm.Top + _sispacCoordinateManager.RcTop(_startRow + 3) - initRowPixel,
                        _sispacCoordinateManager.RcWidth(((SispacLayout) pLayout).Numcol),
                        _sispacCoordinateManager.RcHeight(((SispacLayout) pLayout).Numlin));
                }
                else
                {
                    // This is used when no main form is available. The size is a share of the
                    // primary working area based on an 80 by 24 grid. For example, with a working
                    // area 1920 pixels wide and Numcol 40, the width is 960.
                    pbounds = new Rectangle(
                        100,
                        100,
                        Screen.PrimaryScreen.WorkingArea.Width*((SispacLayout) pLayout).Numcol/80,
                        Screen.PrimaryScreen.WorkingArea.Height*((SispacLayout) pLayout).Numlin/24);
                }

                // Inizializza la form da utilizzare nel rendering.
                _mainForm = new SIOForm(
                    pbounds.Top,
                    pbounds.Left,
                    pbounds.Height,
                    pbounds.Width);
                // Imposto il coordinate manager da dover utilizzare per le coordinate dell'area
                _objCoordinateManager = new CoordinateManager(
                    new Size(((SispacLayout) pLayout).Numcol, ((SispacLayout) pLayout).Numlin),
                    _mainForm);
                // Wrapper per la console
                _objInputMainManager = new InputMainManager();
                // Imposto la form in base alle informazioni del layout.
                SIOMainFormInitialize();
                // Ottengo l'handle grafico della console rendering.
                _formGraphics = ((Control) _mainForm).CreateGraphics();
            }
        }

        /// <summary>
        /// Effettua operazioni necessarie allo start del renderer.
        /// Il renderer in questione non ha operazioni associate a questo evento.
        /// Utilizzarle per inserire il codice da eseguire nel rendering Sispac
        /// prima dell'inizio del rendering.
        /// </summary>
        public override void Start()
        {
        }

        /// <summary>
        /// Interfaccia per la lettura dal video dello 
        /// stream di immagine eventualmente associato.
        /// </summary>
        /// <returns></returns>
        public override Stream ReadVideo()
        {
            return null;
        }

        /// <summary>
        /// Interfaccia per la scrittura sul video dello 
        /// stream di immagine eventualmente associato.
        /// </summary>
        public override void WriteVideo(Stream pStream)
        {
        }

        /// <summary>
        /// Effettua operazioni necessarie alla fine del renderer.
        /// Il renderer in questione non ha operazioni associate a questo evento.
        /// Utilizzarle per inserire codice da eseguire nel rendering Sispac
        /// dopo il termine del rendering.
        /// </summary>
        public override void End()
        {
        }

        /// <summary>
        /// Chiude e rilascia le risorse associate al layout gestito dal renderer.
        /// In questo caso si deve chiudere la window aperta in precedenza
        /// </summary>
        public override void Close(ILayout pLayout)
        {
            ((SIOForm) _mainForm).Close();
            ((SIOForm) _mainForm).Dispose();
        }

        /// <summary>
        /// Rende visibile sul video le informazioni del layout.
        /// </summary>
        public override void Show(ILayout pLayout)
        {
            SispacLayout layout = pLayout as SispacLayout;
            if (layout != null)
            {
                _numCol = layout.Numcol;
                _numRow = layout.Numlin;
                // The whole layout area, Numcol by Numlin, is marked for repainting before the
                // form is shown.
                SetInvalidateArea(new Rectangle(0, 0, _numCol, _numRow));
            }

            // Once the form has been disposed, Show does nothing. It does not rebuild the form.
            if (!((Control) _mainForm).IsDisposed)
            {
                // Windows Taskbar fix (Microsoft Vista)
                // Puntualizzates la seguente problematica in fase di rendering:
                // 1) Pagina di sispac aperta con menu di help aperto.
                // 2) Ridimensionameto della pagina di sispac.
                // 3) La finestra dell'help di sispac viene chiusa.
                // L'informazione che indica che la finestra di help e' stata aperta rimane 
                // memorizzata nella windows taskbar. Questo comporta il presentarsi dell'icona
                // di Form1 nella taskbar in conseguenza del ridimensionamento della form Sispac.
                // Il flag _mainForm.ShowInTaskbar = False non risolve il problema perche'
                // il flag e' di sola scrittura da una volta che la finestra e' stata creata.
                //
                // SOLUZIONE: Creare una form FALSA a partire dalla pagina Sispac in cui collegare la form di help.
                // Il flag ShowIntaskbar di Sispacmain render e' modificabile nel tempo.
                ((SIOForm) _mainForm).Owner = _sispacMainRender._mainForm.Owner;
                ((Control) _mainForm).Show();
                Paint(this, null);
            }
        }

        /// <summary>
        /// Rende visibile sul video il campo specificato
        /// </summary>
        /// <param name="pField">Campo da visualizzare</param>
        public override void Write(IField pField)
        {
        }

        /// <summary>
        /// Inizializza la mainform di sispac secondo determinare exit point.
        /// </summary>
        private void SIOMainFormInitialize()
        {
            ((Control) _mainForm).Paint += new PaintEventHandler(Paint);
            ((Form) _mainForm).Load += new EventHandler(Load);
            ((Form) _mainForm).StartPosition = FormStartPosition.Manual;
            // Checks run in order and the first match wins. Framework "8894" takes priority over
            // JaldarelIcon, which in turn takes priority over "8884" and "8885".
            if (SIOParameter.Framework.Equals("8894"))
            {
                ((Form) _mainForm).Icon =
                    ResourceManager.LoadIcon(GetType(), "VALLAREX.SIO.Client.Render.Images.suite.ico");
            }
            else if (SIOParameter.JaldarelIcon())
            {
                ((Form) _mainForm).Icon =
                    ResourceManager.LoadIcon(GetType(), "VALLAREX.SIO.Client.Render.Images.bpoint.ico");
            }
            else if (SIOParameter.Framework.Equals("8884") || SIOParameter.Framework.Equals("8885"))
            {
                // B Point framework
                ((Form) _mainForm).Icon = ResourceManager.LoadIcon(GetType(), "VALLAREX.SIO.Client.Render.Images.bpoint.ico");
            }
            else
            {
                ((Form) _mainForm).Icon =
                    ResourceManager.LoadIcon(GetType(), "VALLAREX.SIO.Client.Render.Images.jaldarel.ico");
            }
            ((Control) _mainForm).Text = "Informazioni";
            ((Control) _mainForm).BackColor = SystemColors.Desktop;
            ((Form) _mainForm).FormBorderStyle = FormBorderStyle.None;
            ((Form) _mainForm).ControlBox = true;
            ((Form) _mainForm).MinimizeBox = true;
            ((Form) _mainForm).MaximizeBox = false;
            ((Form) _mainForm).ShowInTaskbar = false;
            ((Control) _mainForm).Controls.Add((Control) _objInputMainManager.GetTextBoxObject())  ;
            // Reading Handle forces the window handle to exist, so the close button can be
            // disabled before the form is shown. This runs after all the style properties have
            // been set.
            User32.DisableCloseButton(((Control) _mainForm).Handle.ToInt32());
        }

        /// <summary>
        /// Gestisce la parte di rendering della form principale di sispac.
        /// </summary>
        public void Paint(object sender, PaintEventArgs e)
        {
            Pen redPen = new Pen(Color.Red, 0); // Prepare red pen
            Pen blackPen = new Pen(Color.Black, 0); // Prepare black pen
            // Lets pending window messages run before drawing, so the form is fully shown when the
            // image is painted onto it.
            Application.DoEvents();
            WinPrint((SIOForm) _mainForm, GetInvalidateArea());
            if (SIOParameter.EnableGridDrawing)
            {
                // The loop runs to Width + 1 so the closing edge line is drawn as well. Vertical
                // lines always span rows 1 to 25 and horizontal lines always span columns 1 to 81,
                // whatever the layout size.
                for (int i = 1; i <= _winImage.WinImageSize.Width + 1; i++)
                {
                    Point point1 = new Point(_objCoordinateManager.RcLeft(i), _objCoordinateManager.RcTop(1));
                    Point point2 = new Point(_objCoordinateManager.RcLeft(i), _objCoordinateManager.RcTop(25));
                    _formGraphics.DrawLine(blackPen, point1, point2);
                }
                for (int i = 1; i <= _winImage.WinImageSize.Height + 1; i++)
                {
                    Point point1 = new Point(_objCoordinateManager.RcLeft(1), _objCoordinateManager.RcTop(i));
                    Point point2 = new Point(_objCoordinateManager.RcLeft(81), _objCoordinateManager.RcTop(i));
                    _formGraphics.DrawLine(blackPen, point1, point2);
                } 
            }
            Rectangle rect = ((Control) _mainForm).ClientRectangle;
            Pen p = new Pen(SystemColors.ControlDarkDark, 1);
            // Shrinking the rectangle by one pixel keeps the right and bottom border lines inside
            // the client area.
            rect.Width -= 1;
            rect.Height -= 1;
            _formGraphics.DrawRectangle(p, rect);
            Application.DoEvents();
        }

        /// <summary>
        /// Metodo invocato ogni volta che la form di help viene caricata.
        /// </summary>
        private void Load(object sender, EventArgs e)
        {
            // The coordinates are recalculated on load, before the font is measured against the
            // cell size.
            _objCoordinateManager.Recalculate();
            ((Control) _mainForm).Font = correctFont(GetActualRenderingFont());
            // The input box uses the same corrected font as the form, so typed text lines up with
            // the drawn cells.
            _objInputMainManager.InputFont = ((Control) _mainForm).Font;
        }

        /// <summary>
        /// Ritorna il font da utilizzare per il rendering.
        /// </summary>
        /// <param name="pSourceFont">Font di partenza.</param>
        /// <returns>Il font conformato.</returns>
        protected Font correctFont(Font pSourceFont)
        {
            // The test string has 12 characters, matching the 12 cell widths measured below. The
            // font size is scaled by target width over measured width and then halved. For
            // example, size 10, cells 8 px wide (96 px in all) and a measured width of 120 px give
            // 10 × 96 / 120 × 0.5 = 4.
            string testString = "ATTENZIONEOO";
            SizeF charSize = _objCoordinateManager.CharSize;
            charSize.Width *= 12;
            SizeF toConform = _formGraphics.MeasureString(testString, pSourceFont);
            float fSize = (((pSourceFont.Size * charSize.Width)/toConform.Width)*(float) 0.5);
            Font retVal = new Font(pSourceFont.Name, fSize);
            return retVal;
        }

        /// <summary>
        /// Accept del render.
        /// </summary>
        /// <param name="pLayout">Layout.</param>
        /// <param name="pInputField">Campo in inpu</param>
        /// <param name="pInputValue">Valore di input</param>
        /// <param name="pSIOKeyCode">Tasto premuto</param>
        /// <param name="pGroupField">Campi di gruppo</param>
        public override void Accept(SispacLayout pLayout, SispacField pInputField, ref string pInputValue,
                                    ref int pSIOKeyCode, byte[] pGroupField)
        {
            int x = 0,
                y = 0,
                width = 0,
                height = 0;
            // A message from the end call is shown on line 24 of the main page, unless it starts
            // with the "<<#@#" marker.
            string sMess = Utils.BAToString(SIOEndCall.Messaggio);
            if((sMess != null) && 
                (sMess.StartsWith("<<#@#") == false))
                _sispacMainRender.DisplayLinea24Msg(sMess);

            // Inizializza l'handler di accept
            VALLAREX.SIO.Client.Render.Accept.Initialize(this);


            SispacField selField = null;
            // Keeps the key code received on entry. pSIOKeyCode is overwritten on every key read
            // in the loop, but each ScrollAccept call must still get the original value.
            int xTab = pSIOKeyCode;

            // Fields whose TabF starts with '+' or '<' keep their previous InputTopRC and get a
            // pixel top of 0. Every other field is placed on its own row.
            if (pInputField.IsInputAccpocor() && (pInputField.TabF.StartsWith("+") || pInputField.TabF.StartsWith("<")))
            {
                x = 0;
            }
            else
                _objInputMainManager.InputTopRC = pInputField.Riga + 1;

            _objInputMainManager.InputLeftRC = pInputField.Colonna + 1;
            _objInputMainManager.InputWidthRC = pInputField.VideoFieldSize();
            _objInputMainManager.InputHeightRC = 1;

            if (
                pInputField.IsInputAccpocor() &&
                (pInputField.TabF.StartsWith("+") || pInputField.TabF.StartsWith("<")))
            {
                x = 0;
            }
            else
                x = _objCoordinateManager.RcTop(pInputField.Riga + 1) + 1;
            y = _objCoordinateManager.RcLeft(pInputField.Colonna + 1);
            width = _objCoordinateManager.RcWidth(pInputField.VideoFieldSize(), pInputField.Colonna + 1) + (int) (_objCoordinateManager.CharSize.Width/3);
            height = _objCoordinateManager.RcHeight(1, pInputField.Riga + 1);
            // The input box position is given as top, left, height, width in pixels. Its width
            // adds a third of a character so the last character is not clipped.
            _objInputMainManager.LocateInputObject(x, y, height, width);
            _objInputMainManager._inputField = pInputField;


            // nel caso di accpocor la renderizzazione gestisce gli scorrimenti
            if (pInputField.IsInputAccpocor())
            {
                #region ACCPOCOR

                if (
                    pInputField.TabF.StartsWith("+") ||
                    pInputField.TabF.StartsWith("<"))
                {
                    // nel caso di scorrimenti porto l'input in primo piano (perchè ha coordinate alte)
                    _objInputMainManager.InputBringToFront();
                }

                SIOKeyDescriptor key;
                bool selezioneDiretta = false;
                // The 'I' call prepares the scrolling list and returns the current selection
                // index. That index is used later if only Enter is pressed.
                x = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(pLayout, pInputField, 'I', Utils.IntToBA(0, 4), pInputValue, pGroupField);
                this.Show(pLayout);


                while (true)
                {
                    pInputValue = "";
                    // Fields that start with '+' or '<' open without preselected text. All other
                    // fields start with their content selected.
                    bool initSelect = true;
                    if (
                        pInputField.TabF.StartsWith("+") ||
                        pInputField.TabF.StartsWith("<"))
                    {
                        initSelect = false;
                    }

                    key = _objInputMainManager.StartInput(ref pInputValue, true, initSelect);
                    pSIOKeyCode = key._sioCode;

                    // analizzo se con l'invio premuto è stata scelta una lettera
                    byte[] bInput = Utils.StringToBA(pInputValue);
                    // A single typed character is treated as a direct pick. Letters and digits are
                    // searched only for '+' and '<' fields. Any other character, or any field
                    // type, just reads input again.
                    if (bInput.Length == 1)
                    {
                        byte inputValue = bInput[0];

                        #region CONTROLLO INPUT

                        if (
                            (inputValue >= 65 && inputValue <= 90) ||
                            (inputValue >= 97 && inputValue <= 122))
                        {
                            // lettere sempre ammesse e aggiorno
                            if (pInputField.TabF[0] == '<' || pInputField.TabF[0] == '+')
                            {
                                // campo virtualmemente con riga negativo
                                x = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(
                                    pLayout,
                                    pInputField,
                                    'C',
                                    Utils.IntToBA(xTab, 4),
                                    pInputValue,
                                    pGroupField);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // solo numeri sul resto
                            if ((inputValue >= 48 && inputValue <= 57))
                            {
                                if (pInputField.TabF[0] == '<' || pInputField.TabF[0] == '+')
                                {
                                    // campo virtualmemente con riga negativo
                                    x = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(
                                        pLayout,
                                        pInputField,
                                        'C',
                                        Utils.IntToBA(xTab, 4),
                                        pInputValue,
                                        pGroupField);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        #endregion
                        // A negative index means no list entry matched the typed character, so the
                        // loop waits for another key.
                        if (x < 0)
                        {
                            // non è stato effettuato nessun inserimento di accpocor
                            continue;
                        }
                        selField = (SispacField) pLayout.GetField(x);
                        // A direct pick returns "accpocor#", the typed character, "#" and the
                        // matched field name. For example, typing "A" on field X returns
                        // "accpocor#A#X".
                        pInputValue = "accpocor#" + pInputValue + "#" + selField.Nome;
                        selezioneDiretta = true;
                        break;
                    }
                    if (_objInputMainManager.ISKeyScroll(key))
                    {
                        #region CONTROLLO SCROLL

                        // _sioIndex is one-based into TabF. Only '-', '+', '<' and '>' at that
                        // position scroll the list; any other character ignores the key.
                        char direzione = pInputField.TabF[key._sioIndex - 1];
                        if (direzione != '-' && direzione != '+' && direzione != '<' && direzione != '>')
                        {
                            continue;
                        }
                        if (pInputField.IsInputAccpocor())
                        {
                            // nel caso di accpocor aggiorno le coordinate dell'input 
                            x = VALLAREX.SIO.Client.Render.Accept.ScrollAccept(
                                pLayout,
                                pInputField,
                                direzione,
                                Utils.IntToBA(xTab, 4),
                                pInputValue,
                                pGroupField);
                        }
                        #endregion
                        // The window is redrawn after every scroll so the new list position
                        // becomes visible.
                        this.Show(pLayout);
                    }
                    else
                    {
                        // A stop key or a cancel key ends the loop. Which of the two it was is
                        // checked again after the loop.
                        if (_objInputMainManager.ISKeyStopping(key) || _objInputMainManager.ISKeyCancel(key))
                        {
                            break;
                        }
                    }
                }

                if (!selezioneDiretta)
                {
                    #region ACCPOCOR
                    _objInputMainManager.InputVisible = false;
                    if (_objInputMainManager.ISKeyStopping(key))
                    {
                        _objInputMainManager.StopInput();
                        // With only Enter pressed, the result is the field at the last index
                        // returned by ScrollAccept.
                        if (pInputValue.Equals(""))
                        {
                            // ho premuto solo INVIO
                            selField = (SispacField) pLayout.GetField(x);
                            pInputValue = "accpocor" + selField.Nome;
                        }
                        else
                        {
                            #region CERCO IL NOME DEL CAMPO ACCPOCOR e SPOSTO IL CURSORE
                            // risolvo posizionamento accpocor lineare
                            for (int i = 0; i < pLayout.Numcampi; i++)
                            {
                                selField = (SispacField) pLayout.GetField(i);
                                if (selField.IsSelezioneAccpocor())
                                {
                                    // Rebuilds the text shown on screen at each selectable field's
                                    // position. It reads as many characters as the trimmed input
                                    // has. That text is then compared with the input as typed.
                                    int row = selField.Riga;
                                    int col = selField.Colonna;
                                    // prelevo quanto scritto
                                    string accName =
                                        Convert.ToString(
                                            Convert.ToChar(SispacRender._winImage.GetCharAt(
                                                               row,
                                                               col)));
                                    for (int j = 1; j < pInputValue.Trim().Length; j++)
                                    {
                                        accName +=
                                            Convert.ToString(
                                                Convert.ToChar(SispacRender._winImage.GetCharAt(
                                                                   row,
                                                                   ++col)));
                                    }
                                    if (accName.Equals(pInputValue))
                                    {
                                        // The first field whose screen text equals the input wins,
                                        // and the result is "accpocor" followed by that field's
                                        // name.
                                        pInputValue = "accpocor" + selField.Nome;
                                        break;
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        // Cancelling returns "accpocor" followed by a single space, which sets it
                        // apart from any field name result.
                        pInputValue = "accpocor ";
                    }
                    // Marks the whole 80 by 24 page as needing repainting once the list input
                    // ends.
                    _invalidateArea.X = 0;
                    _invalidateArea.Y = 0;
                    _invalidateArea.Width = 80;
                    _invalidateArea.Height = 24;
                    #endregion
                }

                #endregion
            }
            else
            {
                #region VALORI DEFAULT
                // recupero i valori in input (dipendenti anche dai CONTROLLI/VALORIDEFAULT
                byte[] inpFieldVideo = new byte[pInputField.VideoFieldSize()];
                // Uses what is already on screen at the input position as the starting value. This
                // lets default values and checks shown on the page reach the input.
                for (int i = 0; i < pInputField.VideoFieldSize(); i++)
                {
                    inpFieldVideo[i] =
                        SispacRender._winImage.GetCharAt(_objInputMainManager.InputTopRC - 1,
                                                         _objInputMainManager.InputLeftRC - 1 + i);
                }
                string inpFieldVideoValue = Utils.BAToString(inpFieldVideo);
                // An empty screen read leaves the caller's value in place.
                if (!inpFieldVideoValue.Equals(""))
                {
                    pInputValue = inpFieldVideoValue;
                }

                // se è un campo numerico e il valore è vuoto tronco tutti a zero
                if (pInputField.IsNumData() && pInputValue.Equals(""))
                {
                    // An empty numeric field starts as six zeros, whatever its video size.
                    pInputValue = "000000";
                }

                #endregion

                SIOKeyDescriptor key = _objInputMainManager.StartInput(ref pInputValue, false, true);
                _objInputMainManager.InputVisible = false;
                pSIOKeyCode = key._sioCode;

                // The value is printed back at the field position after input ends.
                PrintField(pLayout, pInputField, Utils.StringToBA(pInputValue));
            }

            #region INPUT ENDS
            // _accept indica che bisogna continuare
            _accept = true;
            ((Form) _mainForm).Close();
            _objInputMainManager.InputVisible = false;
            #endregion
        }

        #region LEGACY
        /// <summary>
        /// Questo metodo pulisce i dati e il listato presentati a pagina, preparando il
        /// frontend all'operazione di rendering di nuovi layout.
        /// </summary>
        public override void EraseScreen()
        {
        }

        /// <summary>
        /// Efettua refresh dello schermo di output, ovvero 
        /// di quanto è stato renderizzato a video.
        /// </summary>
        public override void RefreshScreen()
        {
        }

        /// <summary>
        /// Questo metodo preleva i dati grafici che devono
        /// essere refreshati sul video, cancella il layout che via via
        /// e scrive sul video i dati, mentre l'altro metodo refresh
        /// presenta la pagina a video.
        /// </summary>
        /// <param name="pLayput"></param>
        public override void EraseLayout(ILayout pLayput)
        {
        }

        #endregion

        /// <summary>
        /// Ritorna il rettangolo con le area invalida.
        /// </summary>
        /// <returns></returns>
        public override Rectangle GetInvalidateArea()
        {
            return _invalidateArea;
        }

        /// <summary>
        /// Setta il rettangolo con l'area invalida.
        /// </summary>
        /// <param name="pInvalidateArea">Area invalidata</param>
        public override void SetInvalidateArea(Rectangle pInvalidateArea)
        {
            _invalidateArea = pInvalidateArea;
        }

        /// <summary>
        /// Ritorna il valore di Start Row.
        /// </summary>
        public override int GetStartRow()
        {
            return _startRow;
        }

        /// <summary>
        /// Ritorna il valore di Start Col.
        /// </summary>
        public override int GetStartCol()
        {
            return _startCol;
        }

        /// <summary>
        /// Ritorna il font da utilizzare per il rendering.
        /// </summary>
        /// <returns>Il font da utilizzare per il rendering.</returns>
        protected override Font GetActualRenderingFont()
        {
            Font sourceFont = SIOParameter.ActualRenderingFont;
            // The pop-up font is one point smaller than the current rendering font.
            float size = sourceFont.Size - 1;
            Font fontRetVal = new Font(sourceFont.Name, size);
            return fontRetVal;
        }

        /// <summary>
        /// Metodo utilizzato per passare al renderer un valore
        /// di array di stringhe.
        /// </summary>
        /// <param name="pValues">Valore di stringhe.</param>
        public override void ComboValues(ArrayList pValues)
        {
        }

        /// <summary>
        /// Permette di rendere un campo del layout grafico secondo il valore
        /// in ingresso.
        /// Il campo in questione non viene passato, in quanto è di altissimo 
        /// dettaglio e spesso poco utilizzabile nel contesto del renderer.
        /// Il rendering non viene ancora demandato per PERFORMANCE !!!
        /// </summary>
        /// <param name="pLayout">Il layout al quale il campo appartiene.</param>
        /// <param name="pField">Il campo da renderizzare.</param>
        /// <param name="pValue">Il valore da rendere nel campo.</param>
        public override void PrintField(ILayout pLayout, IField pField, byte[] pValue)
        {
        }

        /// <summary>
        /// Muove il focus sul controllo di input dell'html
        /// </summary>
        public override void InputFocus()
        {
        }
        #endregion
    }

    #endregion
}
