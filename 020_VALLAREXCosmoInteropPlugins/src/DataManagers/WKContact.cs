/*
 * Serializable contact record for a customer. It holds contact and customer type, a postal address
 * split into street, house number, flat number, city, zip code, province and country, plus phone,
 * fax, mobile and email. Each property reads and writes its own private field with no validation
 * or conversion. ExtendedInfo is a get-only Hashtable created with the object, for extra untyped
 * key/value data tied to this contact.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManagers
{
    /// <summary>
    /// Summary description for WKContact.
    /// </summary>
    [System.Serializable]
    public class WKContact
    {
        #region ============= Public Members =============
		public string AddressTypeDescription
		{
			get { return m_AddressTypeDescription; }
			set { m_AddressTypeDescription = value; }
		}

        public WKContactType ContactType
        {
            get { return m_WKContactType; }
            set { m_WKContactType = value; }
        }

        public WKCustomerType CustomerType
        {
            get { return m_AnagType; }
            set { m_AnagType = value; }
        }

        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        public string AddressHouseNumber
        {
            get { return m_AddressHouseNumber; }
            set { m_AddressHouseNumber = value; }
        }

        public string AddressFlatNumber
        {
            get { return m_AddressFlatNumber; }
            set { m_AddressFlatNumber = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string ZipCode
        {
            get { return m_ZipCode; }
            set { m_ZipCode = value; }
        }

        public string Province
        {
            get { return m_Province; }
            set { m_Province = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// qui possono essere inserite informazioni extra relative alla particolare entita' riferita java dalla struttura
        /// </summary>
        public Hashtable ExtendedInfo { get { return m_ExtendedInfo; } }
        #endregion
        #region ===== Private Members =====
        /// <summary>
        /// Starts as an empty string, unlike the other contact strings, which start null until set.
        /// </summary>
        private string m_AddressTypeDescription = string.Empty; 

        /// <summary>
        /// Both type fields start at their types' default values until assigned.
        /// </summary>
        private WKContactType m_WKContactType;
        private WKCustomerType m_AnagType;
        private string m_Address;
        private string m_AddressHouseNumber;
        private string m_AddressFlatNumber;
        private string m_City;
        private string m_ZipCode;
        private string m_Province;
        private string m_Country;
        private string m_Phone;
        private string m_Fax;
        private string m_Mobile;
        private string m_Email;
        /// <summary>
        /// Created at construction and never replaced, so ExtendedInfo is never null and callers
        /// add entries to this one table.
        /// </summary>
        private Hashtable m_ExtendedInfo = new Hashtable();
        #endregion
    }
}
