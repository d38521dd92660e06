using System;
using System.Runtime.Serialization.Formatters.Binary;


namespace VALLAREX.Cosmo.Interop
{
    #region AddressQry

    /// <summary>
    /// Oggetto di ricerca di indirizzo
    /// </summary>
    [Serializable]
    public class AddressQry : ValidityQry
    {
        private NullableInt _serialId = new NullableInt();
        private string _invoiceissuerCode;

        /// <summary>
        /// Codice progressivo
        /// </summary>
        public int? SerialId
        {
            set { _serialId.Set(value); }
            get { return _serialId.Get(); }
        }

        /// <summary>
        /// Restituisce o imposta il codice del soggetto fatturante
        /// </summary>
        public string SubjectTypeAndCode
        {
            set { _invoiceissuerCode = value; }
            get { return _invoiceissuerCode; }
        }

        /// <summary>
        /// Defaults to All, so a new query does not filter by address type.
        /// </summary>
        private ContactType _addressType = ContactType.All;

        /// <summary>
        /// Tipo di indirizzo
        /// </summary>
        public ContactType AddressType
        {
            set { _addressType = value; }
            get { return _addressType; }
        }

        /// <summary>
        /// Only meaningful for child address types, as the summary says.
        /// </summary>
        private string _addressCustomType;

        /// <summary>
        /// Tipo di indirizzo se child
        /// </summary>
        public string AddressCustomType
        {
            set { _addressCustomType = value; }
            get { return _addressCustomType; }
        }
    }
    #endregion
}
