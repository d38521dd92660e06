/*
 * Carries the two string criteria of an article query, CodTariffarioProfessionale and Articolo;
 * the setters store whatever they get, null included, and the class itself does no filtering.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]   
    public class ArticoloTariffarioProfessionaleQry
    {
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
