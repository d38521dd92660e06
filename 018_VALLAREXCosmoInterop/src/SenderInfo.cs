/*
 * Holds the sender's name, address and contact fields on top of the base coupon and login data,
 * plus a Studio sub-object with its own Sms and Fax, separate from the sender's Fax. The mail
 * Validate reads the name and address fields, and the SMS Validate reads Studio.Sms. Every field
 * starts as String.Empty and Studio as a new instance, so those reads meet no null unless a caller
 * assigns one.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class StudioSenderInfo
    {
        /// <summary>
        /// The SMS Validate requires it as the sender.
        /// </summary>
        public String Sms = String.Empty;
        public String Fax = String.Empty;
    }

    /// <summary>
    /// Summary description for SenderInfo.
    /// </summary>
    [Serializable]
    public class SenderInfo : CommManagerBaseInfo
    {
        //SenderInfo
        public String Title = String.Empty;
        public String FirstName = String.Empty;
        public String LastName = String.Empty;
        public String Company = String.Empty;
        /// <summary>
        /// Optional in the mail Validate but counted with Street, AddressNumber and AddressDetails
        /// toward the 41-character limit.
        /// </summary>
        public String AddressType = String.Empty;
        public String Street = String.Empty;
        public String AddressNumber = String.Empty;
        public String AddressDetails = String.Empty;
        public String City = String.Empty;
        public String StateOrProvince = String.Empty;
        public String CountryOrRegion = String.Empty;
        public String ZipOrPostalCode = String.Empty;
        public String PostalBox = String.Empty;
        public String Phone = String.Empty;
        public String Fax = String.Empty;
        public String Mobile = String.Empty;
        public String Email = String.Empty;
        public StudioSenderInfo Studio = new StudioSenderInfo();

        /// <summary>
        /// Starts with the base class output, then appends each field as name=value with no
        /// separator; Title, CountryOrRegion and the contact fields appear here even though
        /// Validate does not check them.
        /// </summary>
        public override String ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(base.ToString());
            sb.Append("_TitleSND=" + Title);
            sb.Append("_firstNameSND=" + FirstName);
            sb.Append("_lastNameSND=" + LastName);
            sb.Append("_companySND=" + Company);
            sb.Append("_addressTypeSND=" + AddressType);
            sb.Append("_streetSND=" + Street);
            sb.Append("_addressNumberSND=" + AddressNumber);
            sb.Append("_addressDetailsSND=" + AddressDetails);
            sb.Append("_CitySND=" + City);
            sb.Append("_stateOrProvinceSND=" + StateOrProvince);
            sb.Append("_countryOrRegionSND=" + CountryOrRegion);
            sb.Append("_zipOrPostalCodeSND=" + ZipOrPostalCode);
            sb.Append("_postalBoxSND=" + PostalBox);
            sb.Append("_phoneSND=" + Phone);
            sb.Append("_FaxSND=" + Fax);
            sb.Append("_mobileSND=" + Mobile);
            sb.Append("_emailSND=" + Email);
            sb.Append("StudioSms=" + Studio.Sms);
            sb.Append("StudioFax=" + Studio.Fax);

            return sb.ToString();
        }
    }
}
