/*
 * Stores one listino: studio, code, tariffario code, description and a validity range. DataInizio
 * is kept as ticks and DataFine goes through a NullableDatetime wrapper. ReadOnly is computed from
 * Studio on each read rather than stored.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]   
    public class Listino
    {
        private string _studio;

        public string Studio
        {
            get { return _studio; }
            set { _studio = value; }
        }

        private string _codlistino;

        public string CodListino
        {
            get { return _codlistino; }
            set { _codlistino = value; }
        }

        private string _codtariffarioprofessionale;

        public string CodTariffarioProfessionale
        {
            get { return _codtariffarioprofessionale; }
            set { _codtariffarioprofessionale = value; }
        }

        private string _descrizione;

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        /// <summary>
        /// Ticks round-trip the date and time but not DateTimeKind: the getter builds new
        /// DateTime(ticks), so a Utc value comes back as Unspecified. An unset value reads as
        /// DateTime.MinValue, because the ticks are 0.
        /// </summary>
        private long _datainizio;

        public DateTime DataInizio
        {
            get { return new DateTime(_datainizio); }
            set { _datainizio = value.Ticks; }
        }

        private NullableDatetime _datafine = new NullableDatetime();

        public DateTime? DataFine
        {
            get { return _datafine.Get(); }
            set { _datafine.Set(value); }
        }

        private bool _ReadOnly;

        public bool ReadOnly
        {
            // Returns true when Studio is null or empty; for example, Studio "" gives true and
            // Studio "S1" gives false. There is no setter.
            get 
            {
                if (this.Studio == null || this.Studio == String.Empty)
                {
                    return true;
                }
                return false; 
            
            }
        }
    }
}
