/*
 * Holds tariffario query criteria with the same three string properties as
 * TariffarioProfessionale: code, OrdineProfessionale and Descrizione. Any left unset stay null,
 * and the class itself does no matching or validation.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]   
    public class TariffarioProfessionaleQry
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
