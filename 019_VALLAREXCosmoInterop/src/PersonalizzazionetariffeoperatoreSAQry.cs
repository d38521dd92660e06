/*
 * Serializable holder for every property of PersonalizzazionetariffeoperatoreSA except Sconto and
 * PrezzoImporto: Id, the IdStudio and Username strings, IdPrestazione, the two dates and Livello.
 * The int and date properties forward to wrappers created inline, while the two strings live in
 * plain fields and default to null.
 */
using System;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PersonalizzazionetariffeoperatoreSAQry
    {
        #region PROPERTIES

        public int? Id
        {
            get
            {
                return _id.Get();
            }
            set
            {
                _id.Set( value);
            }
        }

        /// <summary>
        /// A plain string with no wrapper, so it can be null directly and is never converted.
        /// </summary>
        public string IdStudio
        {
            get
            {
                return _idstudio;
            }
            set
            {
                _idstudio = value;
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        public int? IdPrestazione
        {
            get
            {
                return _idprestazione.Get();
            }
            set
            {
                _idprestazione.Set( value);
            }
        }

        /// <summary>
        /// The start and end dates are kept in separate wrappers and never compared, so one may be
        /// set without the other.
        /// </summary>
        public DateTime? Datainiziovalidita
        {
            get
            {
                return _datainiziovalidita.Get();
            }
            set
            {
                _datainiziovalidita.Set( value);
            }
        }

        public DateTime? Datafinevalidita
        {
            get
            {
                return _datafinevalidita.Get();
            }
            set
            {
                _datafinevalidita.Set( value);
            }
        }

        /// <summary>
        /// Livello is included here, unlike PersonalizzazionetariffeclienteSAQry, which has no such
        /// property.
        /// </summary>
        public int? Livello
        {
            get
            {
                return _livello.Get();
            }
            set
            {
                _livello.Set( value);
            }
        }

        #endregion
        #region MEMBERS

        private NullableInt _id = new NullableInt();
        private string _idstudio;
        private string _username;
        private NullableInt _idprestazione = new NullableInt();
        private NullableDatetime _datainiziovalidita = new NullableDatetime();
        private NullableDatetime _datafinevalidita = new NullableDatetime();
        private NullableInt _livello = new NullableInt();

        #endregion
    }
}
