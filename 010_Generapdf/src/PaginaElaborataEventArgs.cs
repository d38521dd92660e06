using System;

namespace Generapdf
{
    /// <summary>
    /// Interfaccia per l'evento di gestione della pagina elaborata
    /// </summary>
    public class PaginaElaborataEventArgs : EventArgs
    {
        /// <summary>
        /// The page number and that page's total field count, used by the form to set the progress
        /// bar maximum.
        /// </summary>
        private readonly int nPagina;
        private readonly int nTotaleCampi;

        /// <summary>
        /// A total below 1 makes the form leave the bar as it is.
        /// </summary>
        public PaginaElaborataEventArgs(int nPagina, int nTotaleCampi)
        {
            this.nPagina = nPagina;
            this.nTotaleCampi = nTotaleCampi;
        }

        //Metodo per ottenere il numero della pagina
        public int GetNumeroPagina()
        {
            return nPagina;
        }

        //Metodo per ottenere il totale dei campi
        public int GetNumeroTotaleCampi()
        {
            return nTotaleCampi;
        }
    }
}
