using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Errore rilevato durante il controllo del file di esportazione prodotto dalla parcellazione
    /// </summary>
    [Serializable]
    public class ParcCheckFileError
    {
        public string FileName;
        public string Message;

        /// <summary>
        /// A parameterless constructor, so the object can be built empty and filled later.
        /// </summary>
        public ParcCheckFileError()
        {
        }

        public ParcCheckFileError(string pFileName, string pMessage)
        {
            FileName = pFileName;
            Message = pMessage;
        }
    }
}
