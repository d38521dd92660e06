/*
 * Finds chart data files under a directory, parses the one the user picks and draws it with
 * TeeChart. SetDirectory must be called before the form loads, because Chart1_Load scans that
 * directory through DeterminaFilePerGrafici. That scan fills the hidden cmbPathFile with full
 * paths and cmbGrafico with titles in the same order. Selecting a title syncs the index into
 * cmbPathFile, runs LeggiFileBoffice to load the header and table into the form's fields, then
 * runs DisegnaGrafico, which builds the series from those fields. Pressing Escape deletes every
 * listed file and closes the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart;


namespace VALLAREX.Windows.Forms
{
    public partial class Chart1 : Form
    {
        /// <summary>
        /// Root folder scanned for chart files. A null value makes the DirectoryInfo constructor
        /// throw at load, and DeterminaFilePerGrafici's message box reports it.
        /// </summary>
        string _sDirectory;

        public void SetDirectory(string psValue)
        {
            _sDirectory = psValue;
        }

        /// <summary>
        /// Header values parsed by LeggiFileBoffice and read by DisegnaGrafico. A key missing from
        /// a file leaves the value from the previously read file in place.
        /// </summary>
        string _sTitoloGrafico = "";
        short _nTipoGrafico;
        short _nTipoVisualizzazione;
        int _nNumeroColonne;
        int _nNumeroRighe;
        bool _bPresenzaBarraStrumenti;

        /// <summary>
        /// Size-1 placeholders, rebuilt from scratch on every read. _TabellaColori holds one colour
        /// per series, _sNomiRiga holds the category labels, and _sColonne[s, 0] is the name of
        /// series s, with _sColonne[s, k] its value for category k-1.
        /// </summary>
        Color[] _TabellaColori = new Color[1];
        string[] _sNomiRiga = new string[1];
        string[,] _sColonne = new string[1, 1];

        public Chart1()
        {
            InitializeComponent();
         }

        private void _tChart_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Evento caricamento della form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart1_Load(object sender, EventArgs e)
        {
            try
            {
                DeterminaFilePerGrafici();
            }

            catch (System.Exception myError)
            {
                MessageBox.Show(myError.ToString(), "Chart1_Load");
            }
        }

        /// <summary>
        /// Determina i file per grafici
        /// </summary>
        private void DeterminaFilePerGrafici()
        {
            try
            {
                // The search pattern matches any extension starting with G, and
                // SearchOption.AllDirectories also descends into subfolders.
                DirectoryInfo di = new DirectoryInfo(_sDirectory);
                String[] stringheRighe;
                String stringaToken;
                int i;

                //cerco tutti i file nella directory
                foreach (FileInfo fiTemp in di.GetFiles("*.G*", SearchOption.AllDirectories))
                {
                    // The path is added before the file is read. An exception further on ends the
                    // whole scan, because the catch is outside the loop, and leaves this path
                    // without a matching title. Earlier entries stay aligned by index.
                    cmbPathFile.Items.Add(fiTemp.FullName);

                    // per ogni file apro in lettura e verifico se è GRAFICO
                    StreamReader streamInputFile = new StreamReader(fiTemp.FullName);
                    string sRiga = "";
                    //vado a pescare solo la riga del titolo
                    for (i = 0; i < 5; i++)
                    {
                        // After five reads sRiga holds the fifth line, which is the title line. A
                        // file with fewer lines leaves null here, and the Split below throws.
                        sRiga = streamInputFile.ReadLine();
                    }
                    streamInputFile.Close();
                    //3 istruzioni per prendere i token della riga
                    stringheRighe = new String[0];
                    stringheRighe = sRiga.Split('|');
                    // The title is the text before the first '|'. For "Vendite|Gen|Feb" that is
                    // "Vendite".
                    stringaToken = stringheRighe[0];
                    cmbGrafico.Items.Add(stringaToken);

                }
                //setto il primo grafico
                cmbGrafico.SelectedIndex = 0;
                // With no files found, the earlier SelectedIndex = 0 on the empty cmbGrafico
                // throws, and the catch shows it. Otherwise setting cmbGrafico already fired
                // cmbGrafico_SelectedIndexChanged, which set this same index.
                cmbPathFile.SelectedIndex = 0;
            }
            catch (System.Exception myError)
            {
                MessageBox.Show(myError.ToString(), "DeterminaFilePerGrafici");
            }

        }
 
        /// <summary>
        /// Legge le caratteristiche del grafico e la tabella
        /// </summary>
        private void LeggiFileBoffice()
        {
            try
           {
                // Resetting here keeps data from the previously shown file out of the new chart.
                _TabellaColori = new Color[1];
                _sNomiRiga = new string[1];
                _sColonne = new string[1, 1];

                StreamReader streaminputFile = new StreamReader((String)cmbPathFile.SelectedItem);
                String sLineaFileinput;

                int nLengthArrayColonne=0;
                // contatore numerazioni righe
                int i = 0;
                
                // array dove metto la stringa divisa in pezzi
                string[] sToken = new string[0];

                //ciclo sul file di input
                while ((sLineaFileinput = streaminputFile.ReadLine()) != null)
                {
                    //verifiche di contenuto di riga
                    //leggiamo solo le righe con dentro tipo grafico ecc...
                    //manipolazioni diverse le ho separate in case

                    switch (i)
                    {
                        //tipo di Grafico
                        case 0:
                            // The key is only honoured on its expected line. Elsewhere it would be
                            // treated as title or series data.
                            if (sLineaFileinput.Contains("TIPO_GRAFICO="))
                            {
                                sToken = sLineaFileinput.Split('=');
                                _nTipoGrafico = Convert.ToInt16(sToken[1]);
                            }
                            break;
                        //tipo di visualizzazione
                        case 1:
                            if (sLineaFileinput.Contains("TIPO_VISUALIZZAZIONE="))
                            {
                                sToken = sLineaFileinput.Split('=');
                                _nTipoVisualizzazione = Convert.ToInt16(sToken[1]);
                            }
                            break;
                        //colori serie 
                        case 2:
                            if (sLineaFileinput.Contains("COLORI_SERIE:"))
                            {
                                // The part after ':' is a ';'-separated list, and the colour table
                                // grows to one entry per item.
                                sToken = sLineaFileinput.Split(':');
                                string sTokenColori = sToken[1];
                                sToken = sTokenColori.Split(';');
                                short nNumeroColori = (short)sToken.Length;
                                System.Array.Resize(ref _TabellaColori, nNumeroColori);
                                for (int k = 0; k < nNumeroColori; k++)
                                {

                                    // Keeps the text after the first '='. A token without '='
                                    // gives IndexOf -1, so the whole token is used.
                                    string sColore = sToken[k].Substring(sToken[k].IndexOf('=') + 1);

                                    // The names match case-sensitively. Anything else must be
                                    // RGB(r,g,b). For example "S1=RGB(10,20,30)" becomes
                                    // "10,20,30" and then Color.FromArgb(10,20,30). Other text
                                    // fails Convert.ToInt32 and aborts the read through the catch.
                                    switch (sColore)
                                    {
                                        case "BLACK":
                                            _TabellaColori[k] = Color.Black;
                                            break;
                                        case "RED":
                                            _TabellaColori[k] = Color.Red;
                                            break;
                                        case "GREEN":
                                            _TabellaColori[k] = Color.Green;
                                            break;
                                        case "YELLOW":
                                            _TabellaColori[k] = Color.Yellow;
                                            break;
                                        case "BLUE":
                                            _TabellaColori[k] = Color.Blue;
                                            break;
                                        case "MAGENTA":
                                            _TabellaColori[k] = Color.Magenta;
                                            break;
                                        case "CYAN":
                                            _TabellaColori[k] = Color.Cyan;
                                            break;
                                        case "WHITE":
                                            _TabellaColori[k] = Color.White;
                                            break;
                                        default:
                                           sColore=sColore.Replace("RGB(","");
                                            sColore=sColore.Replace(")","");
                                            
                                            string[] arrayTokenColorRGB = new string [0];
                                            arrayTokenColorRGB=sColore.Split(',');
                                            _TabellaColori[k] = Color.FromArgb(Convert.ToInt32(arrayTokenColorRGB[0]),Convert.ToInt32(arrayTokenColorRGB[1]),Convert.ToInt32(arrayTokenColorRGB[2]));
                                            break;
                                    }
                                }
                            }
                            break;
                        //barra strumenti
                        case 3:
                            if (sLineaFileinput.Contains("BARRA_STRUMENTI="))
                            {
                                sToken = sLineaFileinput.Split('=');
                                // Only "S" in either case sets the flag. The flag is never set
                                // back to false here.
                                if (sToken[1].ToUpper().Equals("S"))
                                {
                                    _bPresenzaBarraStrumenti = true;
                                }
                            }
                            break;
                        //titoli colonne
                        case 4:
                            sToken = sLineaFileinput.Split('|');
                            _sTitoloGrafico = sToken[0];
                            // The token count minus the title gives the category count.
                            // "Vendite|Gen|Feb|Mar" gives title "Vendite" and 3 names.
                            _nNumeroRighe = sToken.Length - 1;
                            System.Array.Resize(ref _sNomiRiga, _nNumeroRighe);
                            for (int k = 0; k < _nNumeroRighe; k++)
                            {
                                // Array.Resize leaves the new slots null. Appending to null in C#
                                // simply yields the token.
                                _sNomiRiga[k] += sToken[k + 1];
                            }


                            break;

                        default:
                            sToken = sLineaFileinput.Split('|');
                            nLengthArrayColonne = sToken.Length;
                            // Grows _sColonne to (series so far) rows, with a width equal to this
                            // line's token count. For the first series line (i = 5) with 4 tokens
                            // this gives a 1×4 array.
                            ResizeArray(ref _sColonne, (i - 5 + 1), nLengthArrayColonne);
                            for (int k = 0; k < sToken.Length; k++)
                            {
                                _sColonne[i - 5, k] = sToken[k];
                            }
                            break;
                    }
                    i += 1;
                }
                // Counts series lines. An 8-line file gives 3 series. A file shorter than 5 lines
                // leaves a negative count, so DisegnaGrafico adds no series.
                _nNumeroColonne = (i - 5);

                streaminputFile.Close();
                streaminputFile.Dispose();
            }
            catch (System.Exception myError)
            {
                MessageBox.Show(myError.ToString(), "LeggiFileBoffice");
            }
        }

        /// <summary>
        /// Disegna i grafici
        /// </summary>
        private void DisegnaGrafico()
        {

            try
            {
            // Only display type 2 starts in 3D. The later bar, horizontal bar and pie settings
            // depend on this flag.
            if (_nTipoVisualizzazione == 2)
                {
                    _tChart.Aspect.View3D = true;
                }
                else
                {
                    _tChart.Aspect.View3D = false;
                }

                //cancello le serie presenti
                _tChart.Series.Clear();

                // inserisco il titolo del grafico nella parte alta
                _tChart.Header.Text = _sTitoloGrafico;
                //-------------creo le serie in base al numero delle colonne
              
                for (int i = 0; i < _nNumeroColonne; i++)
                {
                    // Codes 1 to 7 pick the series class. Any other code adds nothing, so the
                    // Series[i] access below throws and the catch reports it.
                    switch (_nTipoGrafico)
                    {
                        case 1:
                            _tChart.Series.Add(new Line());
                            break;
                        case 2:
                            _tChart.Series.Add(new Points());
                            break;
                        case 3:
                            _tChart.Series.Add(new Area());
                            break;
                        case 4:
                            _tChart.Series.Add(new FastLine());
                            break;
                        case 5:
                            _tChart.Series.Add(new Bar());
                            break;
                        case 6:
                            _tChart.Series.Add(new HorizBar());
                            break;
                        case 7:
                            _tChart.Series.Add(new Pie());
                            break;
                    }
                    
                    // Colours are used in reverse. With 3 series, series 0 takes colour 2 and
                    // series 2 takes colour 0. The colour list needs at least _nNumeroColonne
                    // entries.
                    _tChart.Series[i].Color = _TabellaColori[_nNumeroColonne - 1 - i];
                    string sVal = _sColonne[i, 0].Trim();
                    _tChart.Series[i].Title = sVal;


                }

                //------------- carico i valori nelle colonne
                 for (int i = 0; i < _nNumeroColonne; i++)
                {
                    for (int j = 0; j < _nNumeroRighe; j++)
                    {
                            _tChart.Series[i].Add(Convert.ToDouble(_sColonne[i, j + 1]), _sNomiRiga[j], _TabellaColori[_nNumeroColonne - 1 - i]);
                    }
                    _tChart.Series[i].Marks.Style = MarksStyles.Value;
                    _tChart.Series[i].Marks.Series.Title = _sColonne[i, 0];

                }
            
        
                _tChart.Legend.LegendStyle = LegendStyles.Series;
                _tChart.Axes.Bottom.Labels.Visible = true;
                // A horizontal bar carries its values on the bottom axis, so those labels show
                // numbers. The other types show the category names there.
                if (_nTipoGrafico == 6) {
                    _tChart.Axes.Bottom.Labels.Style = AxisLabelStyle.Value;
                } else {
                    _tChart.Axes.Bottom.Labels.Style = AxisLabelStyle.Text;
                }
                _tChart.Axes.Bottom.Labels.MultiLine = true;

                //**********************************3dc**************************************
                if (_tChart.Aspect.View3D)
                {
                    // All series share one class, because they were created from a single
                    // _nTipoGrafico. That makes Series[0] representative and lets the casts below
                    // succeed. With zero series this index throws and the catch reports it.
                    if (_tChart.Series[0] is Bar)
                    {
                        int nTemp = 0;
                        for (int i = 0; i < _tChart.Series.Count; i++)
                        {
                            Bar bChart = (Bar)_tChart.Series[i];
                            // With MultiBar None the bars share a slot, and each series is shifted
                            // a further 10 percent: 0, 10, 20 and so on.
                            bChart.OffsetPercent = Convert.ToInt32(10 * nTemp);
                            bChart.MultiBar = MultiBars.None;
                            nTemp += 1;
                        }
                    }
                    else if (_tChart.Series[0] is HorizBar)
                    {
                        foreach (HorizBar bChart in _tChart.Series)
                        {
                            bChart.MultiBar = MultiBars.None;
                        }
                    }
                    else if (_tChart.Series[0] is Pie)
                    {
                        // Pie charts get a fixed tilted view instead of the default 3D aspect.
                        _tChart.Aspect.Perspective = 0;
                        _tChart.Aspect.Rotation = 360;
                        _tChart.Aspect.Chart3DPercent = 20;
                        _tChart.Aspect.Elevation = 300;
                        _tChart.Aspect.Orthogonal = false;

                    }
                    _tChart.Aspect.View3D = true;
                }
                else
                {
                    // In 2D, bar series are placed side by side within each category.
                    if (_tChart.Series[0] is Bar)
                    {
                        foreach (Bar bChart in _tChart.Series)
                        {
                            bChart.MultiBar = MultiBars.Side ;
                        }
                    }
                    else if (_tChart.Series[0] is HorizBar)
                    {

                        foreach (HorizBar bChart in _tChart.Series)
                        {
                            bChart.MultiBar = MultiBars.Side ;
                        }

                    }

                    _tChart.Aspect.View3D = false;
                }

            }
            catch (System.Exception myError)
            {
                MessageBox.Show(myError.ToString(), "DisegnaGrafico");
            }
        }

        /// <summary>
        /// Modifica dimensioni della array di matrici 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="original"></param>
        /// <param name="newCoNum"></param>
        /// <param name="newRoNum"></param>
        private void ResizeArray<T>(ref T[,] original, int newCoNum, int newRoNum)
        {
             try
            {
                // Array.Copy treats both arrays as flat row-major sequences. Row i of the old
                // array, with columnCount cells starting at i*columnCount, is copied to offset
                // i*columnCount2 in the new one. Growing 1×4 to 2×4 copies the 4 old cells to
                // offsets 0 to 3.
                var newArray = new T[newCoNum, newRoNum];
                int columnCount = original.GetLength(1);
                int columnCount2 = newRoNum;
                for (int i = 0; i <= original.GetUpperBound(0); i++)
                    Array.Copy(original, (i * columnCount), newArray, i * columnCount2, columnCount);
                original = newArray;
            }
             catch (System.Exception myError)
             {
                 MessageBox.Show(myError.ToString(), "ResizeArray");
             }
        }

        /// <summary>
        /// stampa grafico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStampaGrafico_Click(object sender, EventArgs e)
        {
            // Opens TeeChart's print preview for the current chart.
            _tChart.Printer.Preview();
        }

        private void Chart1_Resize(object sender, EventArgs e)
        {
            try
            {
                // Skipped while minimized, so the layout is not rebuilt from a minimized window
                // size.
                if (WindowState != FormWindowState.Minimized)
                {
                    // Enforces a minimum of 915×600 before laying out. The chart then fills the
                    // width minus 10 and the height minus 110, and the print button sits below its
                    // right end. A 1000×700 form gives a 990×590 chart and a button at top 625,
                    // left 790.
                    if (this.Width < 915)
                    {
                        this.Width = 915;
                    }

                    if (this.Height < 600)
                    {
                        this.Height = 600;
                    }
                    _tChart.Width = this.Width - 10;
                    _tChart.Height = this.Height - 110;

                    btnStampaGrafico.Top = _tChart.Height + 35;
                    btnStampaGrafico.Left = _tChart.Width - 200;

                }
            }
            catch (System.Exception myError) {
                MessageBox.Show(myError.ToString(), "Chart1_Resize");
            }

        }

        private void cmbGrafico_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both combo boxes were filled in the same order, so the same index gives the path for
            // the chosen title. The index must be set before LeggiFileBoffice reads
            // cmbPathFile.SelectedItem.
            cmbPathFile.SelectedIndex = cmbGrafico.SelectedIndex;
            //prendo i valori del grafico selezionato
            LeggiFileBoffice();
            //disegno il grafico
            DisegnaGrafico();

        }

        /// <summary>
        /// Se premo esc cancello i file dei grafici e chiudo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form even while a combo box has focus.
            if (e.KeyCode == Keys.Escape)
            {
                // Deletes every file found by the scan, not just the one currently shown. A delete
                // that fails is not caught here.
                foreach (String sElemento in cmbPathFile.Items)
                {
                    File.Delete(sElemento);
                }

                Close();
            }
        }

    }
}
