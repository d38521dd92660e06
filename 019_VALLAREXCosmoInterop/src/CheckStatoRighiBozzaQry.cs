using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Messaggio di richiesta per il controllo della presenza di righi già esportati
    /// </summary>
    [Serializable]
    public class CheckStatoRighiBozzaQry
    {
        /// <summary>
        /// This is the only filter the request carries. It is null until it is set.
        /// </summary>
        private AnnoNr _bozzaAnnoNr;

        /// <summary>
        /// Bozza filtrate per anno-nr.
        /// </summary>
        public AnnoNr BozzaNr
        {
            get { return _bozzaAnnoNr; }
            set { _bozzaAnnoNr = value; }
        }
    }
}
