/*
 * Describes a document classification as mutable data. It has three levels, Gruppo, Modello and
 * SottoModello, each code paired with its own description string. It also holds
 * CodiceAgenziaEntrate and three flags: RilevanzaTributaria, FattureAttive and FatturePassive.
 * ARKDocumentoFullWS holds one in its ClasseDocumento property. The levels are independent fields:
 * nothing checks that a SottoModello comes with a Modello, or that a description matches its code.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ClasseDocumento
    {

        /// <summary>
        /// Each code has a matching description field, and setting one never updates the other, so
        /// both must be filled when a display text is needed.
        /// </summary>
        private string gruppoField;

        private string descrizioneGruppoField;

        private string modelloField;

        private string descrizioneModelloField;

        private string sottoModelloField;

        private string descrizioneSottoModelloField;

        /// <summary>
        /// CodiceAgenziaEntrate is stored as a string, so leading zeros are kept; no format is
        /// checked.
        /// </summary>
        private string codiceAgenziaEntrateField;

        /// <summary>
        /// The three bools default to false and are not exclusive: FattureAttive and FatturePassive
        /// can both be true at once.
        /// </summary>
        private bool rilevanzaTributariaField;

        private bool fattureAttiveField;

        private bool fatturePassiveField;

        /// <remarks/>
        public string Gruppo
        {
            get
            {
                return this.gruppoField;
            }
            set
            {
                this.gruppoField = value;
            }
        }

        /// <remarks/>
        public string DescrizioneGruppo
        {
            get
            {
                return this.descrizioneGruppoField;
            }
            set
            {
                this.descrizioneGruppoField = value;
            }
        }

        /// <remarks/>
        public string Modello
        {
            get
            {
                return this.modelloField;
            }
            set
            {
                this.modelloField = value;
            }
        }

        /// <remarks/>
        public string DescrizioneModello
        {
            get
            {
                return this.descrizioneModelloField;
            }
            set
            {
                this.descrizioneModelloField = value;
            }
        }

        /// <remarks/>
        public string SottoModello
        {
            get
            {
                return this.sottoModelloField;
            }
            set
            {
                this.sottoModelloField = value;
            }
        }

        /// <remarks/>
        public string DescrizioneSottoModello
        {
            get
            {
                return this.descrizioneSottoModelloField;
            }
            set
            {
                this.descrizioneSottoModelloField = value;
            }
        }

        /// <remarks/>
        public string CodiceAgenziaEntrate
        {
            get
            {
                return this.codiceAgenziaEntrateField;
            }
            set
            {
                this.codiceAgenziaEntrateField = value;
            }
        }

        /// <remarks/>
        public bool RilevanzaTributaria
        {
            get
            {
                // RilevanzaTributaria is only stored; this class does not derive it from
                // CodiceAgenziaEntrate.
                return this.rilevanzaTributariaField;
            }
            set
            {
                this.rilevanzaTributariaField = value;
            }
        }

        /// <remarks/>
        public bool FattureAttive
        {
            get
            {
                return this.fattureAttiveField;
            }
            set
            {
                this.fattureAttiveField = value;
            }
        }

        /// <remarks/>
        public bool FatturePassive
        {
            get
            {
                return this.fatturePassiveField;
            }
            set
            {
                this.fatturePassiveField = value;
            }
        }
    }
}
