/*
 * Mutable result record pairing two integer row identifiers with an outcome value, a status string
 * and an optional exception.
 */
using System;

using System.Data.SqlClient;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.GALLEVEX
{
    public class EsitoTravasoMovimento
    {
        public int RigoBozzaDs
        {
            get { return m_IdRigoBozzaDs; }
            set { m_IdRigoBozzaDs = value; }
        }

        public int RigoParcella
        {
            get { return m_IdRigoParcella; }
            set { m_IdRigoParcella = value; }
        }

        /// <summary>
        /// Holds the zero value of EsitoOperazioneRigoEnum until a caller sets it.
        /// </summary>
        public EsitoOperazioneRigoEnum Esito
        {
            get { return m_esitoTravaso; }
            set { m_esitoTravaso = value; }
        }

        public string StatoRigo
        {
            get { return m_statoRigo; }
            set { m_statoRigo = value; }
        }

        /// <summary>
        /// Stays null unless a caller stores an exception here.
        /// </summary>
        public Exception InnerException
        {
            get { return m_InnerException; }
            set { m_InnerException = value; }
        }

        private int m_IdRigoBozzaDs;

        private int m_IdRigoParcella;

        private EsitoOperazioneRigoEnum m_esitoTravaso;

        private System.Exception m_InnerException;
        private string m_statoRigo = string.Empty;

        /// <summary>
        /// StatoRigo starts as an empty string rather than null, so readers need no null check
        /// unless someone assigns null.
        /// </summary>
        public EsitoTravasoMovimento()
        {
            m_statoRigo = string.Empty;
        }
    }
}
