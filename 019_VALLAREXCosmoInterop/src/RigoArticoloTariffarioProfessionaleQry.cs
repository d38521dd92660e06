/*
 * Holds the criteria of a row query: an optional Id held in a NullableInt wrapper, plus the
 * tariffario code and Articolo strings, which stay null if not set.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]   
    public class RigoArticoloTariffarioProfessionaleQry
    {
        private NullableInt _id = new NullableInt();
        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }

        private string _codtariffarioprofessionale;

        public string CodTariffarioProfessionale
        {
            get { return _codtariffarioprofessionale; }
            set { _codtariffarioprofessionale = value; }
        }

        private string _articolo;

        public string Articolo
        {
            get { return _articolo; }
            set { _articolo = value; }
        }

    }
}
