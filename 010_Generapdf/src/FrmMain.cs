using System;
using System.Windows.Forms;

namespace Generapdf
{
    public partial class FrmMain : Form
    {
        //Controllo Progress bar
        public ProgressBar pBarAttivita;

        /// <summary>
        /// Built by the designer; the tick of timer1, enabled at start, begins the whole run once
        /// the window exists.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
        }

        #region "Eventi"

        /// <summary>
        /// Evento di tick del timer
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is switched off first so a second tick cannot start another job while
            // CreaPdf runs, because DoEvents in the field handler keeps pumping messages.
            try
            {
                //Blocco il timer
                timer1.Enabled = false;

                //Impostazione valore iniziale progress bar
                pBarAttivita.Value = 1;
                
                //Lancio della generazione del PDF
                JobStampa job = new JobStampa();

                // Both handlers are attached before CreaPdf so the first page and first field
                // already update the window.
                job.PaginaElaborata += PaginaElaborata;

                job._PdfWriterItext.CampoElaborato += CampoElaborato;

                // The job takes all its parameters from Program's static fields, which must be set
                // before the form shows.
                job._PathFileJobStampa = Program._PathFileInput;
                job._NomeFileOutput = Program._PathFileOutput;
                job._TipologiaPDF = Program._TipoPDF;
                job._Demo = Program._Demo;
                job._Cinese = Program._Cinese;
                job.CreaPdf();
                
                //Esco
                Application.Exit();
            }
            catch (Exception ex)
            {
                // An error keeps the window open after the message, since Application.Exit is
                // reached only on success.
                MessageBox.Show("timer1_Tick " + ex.Message);
            }
        }

        /// <summary>
        /// Evento per la barra di progresso
        /// </summary>
        public void PaginaElaborata(object sender, PaginaElaborataEventArgs e)
        {
            // Resets the bar for each page; pages with no fields keep the previous maximum.
            try
            {
                //Ottengo il numero dei campi
                int nCampi = e.GetNumeroTotaleCampi();

                // Refresh repaints the label at once, because the work runs on the UI thread and
                // no paint message would be handled in between.
                lblMessaggio.Text = "Elaborazione in corso della pagina " + e.GetNumeroPagina().ToString();
                lblMessaggio.Refresh();

                //Controllo se ci sono campi
                if (nCampi >= 1)
                {
                    //Impostazione valore iniziale progress bar
                    pBarAttivita.Value = 1;

                    //Passo il valore massimo della barra
                    pBarAttivita.Maximum = nCampi;
                    // Value is set to 1 before Maximum; a Value larger than the new Maximum would
                    // throw when the maximum shrinks.
                    pBarAttivita.Refresh();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("PaginaElaborata " + exp.Message);
            }
        }

        /// <summary>
        /// Evento per la barra di progresso per campi
        /// </summary>
        public void CampoElaborato(object sender, CampoElaboratoEventArgs e)
        {
            // ProgressBar throws ArgumentOutOfRangeException when the field number is outside
            // Minimum..Maximum; the message shows both bounds for that case.
            try
            {
                //Ottengo il numero del campo elaborato
                pBarAttivita.Value = e.GetNumeroCampo();
                pBarAttivita.Refresh();
                
                // Keeps the window responsive during the long loop on the UI thread; it also lets
                // other events run inside the job.
                Application.DoEvents();
            }
            catch (Exception exp)
            {
                MessageBox.Show("CampoElaborato " + exp.Message
                + "\nValore Max " + pBarAttivita.Maximum.ToString() + "\nValore Min " + pBarAttivita.Minimum.ToString());
            }
        }
        #endregion

    }
}
