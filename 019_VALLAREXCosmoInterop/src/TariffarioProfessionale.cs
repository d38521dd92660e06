/*
 * Stores one tariffario record as three strings, the tariffario code, OrdineProfessionale and
 * Descrizione, each a plain get/set property with no validation, so null and empty values are kept
 * as given.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]   
    public class TariffarioProfessionale
    {
        private string _codtariffarioprofessionale;

        public string CodTariffarioProfessionale
        {
            get { return _codtariffarioprofessionale; }
            set { _codtariffarioprofessionale = value; }
        }

        private string _ordineprofessionale;

        public string OrdineProfessionale
        {
            get { return _ordineprofessionale; }
            set { _ordineprofessionale = value; }
        }

        private string _descrizione;

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
    }
}
