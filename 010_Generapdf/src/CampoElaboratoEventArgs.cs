using System;

namespace Generapdf
{
    /// <summary>
    /// Interfaccia per l'evento di gestione del campo elaborato
    /// </summary>
    public class CampoElaboratoEventArgs : EventArgs
    {
        /// <summary>
        /// Field index passed by Itext: the zero-based loop index of _CampiValori, not the field
        /// code.
        /// </summary>
        private readonly int nCampo;

        public CampoElaboratoEventArgs(int nCampo)
        {
            this.nCampo = nCampo;
        }

        //Metodo per ottenere il numero del campo
        public int GetNumeroCampo()
        {
            return nCampo;
        }
    }
}
