/*
 * Serializable row holding a bool selection flag and four strings, all in plain fields with no
 * wrappers, so Sel starts false and the strings start null. Codice and Descrizione each have a
 * Nuovo counterpart, stored separately.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PrestazioneGrid
    {
        #region PROPERTIES

        /// <summary>
        /// Sel is a plain bool, not bool?, so it cannot express an unset state the way the wrapped
        /// properties in the other types can.
        /// </summary>
        public bool Sel
        {
            get
            {
                return _sel;
            }
            set
            {
                _sel = value;
            }
        }

        public string Codice
        {
            get
            {
                return _codice;
            }
            set
            {
                _codice = value;
            }
        }

        /// <summary>
        /// Setting NuovoCodice leaves Codice as it was; any copying between the two must be done by
        /// the caller.
        /// </summary>
        public string NuovoCodice
        {
            get
            {
                return _nuovocodice;
            }
            set
            {
                _nuovocodice = value;
            }
        }

        public string Descrizione
        {
            get
            {
                return _descrizione;
            }
            set
            {
                _descrizione = value;
            }
        }

        public string NuovaDescrizione
        {
            get
            {
                return _nuovadescrizione;
            }
            set
            {
                _nuovadescrizione = value;
            }
        }

        #endregion

        #region MEMBERS

        private bool _sel;
        private string _codice;
        private string _nuovocodice;
        private string _descrizione;
        private string _nuovadescrizione;

        #endregion
    }
}
