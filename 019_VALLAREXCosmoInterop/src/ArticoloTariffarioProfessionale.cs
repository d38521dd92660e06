/*
 * Stores one article record as three independent strings, CodTariffarioProfessionale, Articolo and
 * Descrizione, each a plain get/set over its own private field with no validation, so null or
 * empty values are kept exactly as given.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]   
    public class ArticoloTariffarioProfessionale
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

        private string _descrizione;

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
    }
}
