/*
 * Holds one postal and phone contact and builds it from a WKContact, copying each field and
 * translating the contact type and customer type on the way. The string fields default to empty
 * strings rather than null. ToString prints "NULL" for both null and empty values, so the two look
 * the same in logs. Extended info is copied entry by entry into a Hashtable that belongs to this
 * instance, so the table itself is never shared with the source.
 */
using System;
using System.Collections;

using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Summary description for Contact.
	/// </summary>
	[Serializable()]  
	public class Contact
	{
		private string _address="";
		private string _city="";
		private string _addressHouseNumber="";
		public string _province="";
		public string _addressTypeDescription="";
		public string _phone="";

		public string _country="";
		
		ContactType _contactType;

		#region mapping
		/// <summary>
		/// Maps each listed WK contact type to the ContactType of the same name. Any value not
		/// listed falls through the switch to the exception below.
		/// </summary>
		private static ContactType pfMapContactTypeEnumFromWKToInt(WKContactType pContactType)
		{
			switch(pContactType)
			{
                case WKContactType.All:
					return ContactType.All;

				case WKContactType.FiscalAddress:
					return ContactType.FiscalAddress;

				case WKContactType.LegalRegisteredHeadquartersOrMainAddress:
					return ContactType.LegalRegisteredHeadquartersOrMainAddress;

				case WKContactType.OperationalHeadquartersOrAdditionalAddress:
					return ContactType.OperationalHeadquartersOrAdditionalAddress;

			}
			// Because this throws, FromWKContact fails on the first contact whose type is
			// unmapped, and so does Contacts.FromWKContacts.
			throw new Exception("Don't know how to map " + pContactType.ToString());
		}
 
		/// <summary>
		/// AnagType goes through Customer.MapFromWKCustomerTypeToString, which throws for any
		/// customer type other than legal or physical person. A contact whose customer type is
		/// Unknown therefore cannot be converted, even when its address fields are valid.
		/// </summary>
		public static Contact FromWKContact( WKContact pIWKContact )
		{
			Contact ret = new Contact();

			ret.Address = pIWKContact.Address;
			ret.AddressFlatNumber = pIWKContact.AddressFlatNumber;
			ret.AddressHouseNumber = pIWKContact.AddressHouseNumber;
			ret.AddressTypeDescription = pIWKContact.AddressTypeDescription;
			ret.AnagType = Customer.MapFromWKCustomerTypeToString(pIWKContact.CustomerType);
			ret.City = pIWKContact.City;
			ret.ContactType = pfMapContactTypeEnumFromWKToInt( pIWKContact.ContactType );
			ret.Country = pIWKContact.Country;
			ret.Email = pIWKContact.Email;
			// Entries are added to this contact's own table, so adding to or removing from either
			// table later does not affect the other.
			foreach(string o in pIWKContact.ExtendedInfo.Keys)
			{
				ret.ExtendedInfo.Add(o, pIWKContact.ExtendedInfo[o]);
			}
			ret.Fax = pIWKContact.Fax;
			ret.Mobile = pIWKContact.Mobile;
			ret.Phone = pIWKContact.Phone;
			ret.Province = pIWKContact.Province;
			ret.ZipCode = pIWKContact.ZipCode;

			return ret;
		}


		#endregion

		/// <summary>
		/// Identifidcativo della sede (tipo sede?).
		/// </summary>
		public string AddressTypeDescription
		{
			get{return _addressTypeDescription;}
			set{_addressTypeDescription=value;}

		}

	
		/// <summary>
		/// Sede, Id o DatiAnagrafici
		/// </summary>
		public ContactType ContactType
		{
			get{return _contactType;}
			set{_contactType=value;}
		}

		/// <summary>
		/// Indirizzo - "Via"
		/// </summary>
		public string Address
		{
			get{return _address;}
			set{_address=value;}
		}
		/// <summary>
		/// Numero di civico
		/// </summary>
		public string AddressHouseNumber
		{
			get{return _addressHouseNumber;}
			set{_addressHouseNumber=value;}

		}

		/// <summary>
		/// Comune
		/// </summary>
		public string City
		{
			get{return _city;}
			set{_city=value;}

		}



		/// <summary>
		/// Provincia
		/// </summary>
		public string Province
		{
			get{return _province;}
			set{_province=value;}

		}

		/// <summary>
		/// Nazione
		/// </summary>
		public string Country
		{
			get{return _country;}
			set{_country=value;}
		}

		public string Phone
		{
			get{return _phone;}
			set{_phone=value;}
		}

        /// <summary>
        /// Created together with the instance and exposed only through a getter, so it is never
        /// null; callers add entries to it rather than replacing it.
        /// </summary>
        private Hashtable m_ExtendedInfo = new Hashtable();

		public Hashtable ExtendedInfo
		{
			get {return this.m_ExtendedInfo;}
		}

		/// <summary>
		/// Every field is shown as "NULL" when it is null or empty, so an untouched "" default and
		/// a missing value print the same way.
		/// </summary>
		public override string ToString()
		{
			return
			"AddressTypeDescription=" + (string.IsNullOrEmpty(this.AddressTypeDescription)?"NULL":this.AddressTypeDescription)
			+ " ContactType=" + this.ContactType.ToString()
			+ " AnagType=" + (string.IsNullOrEmpty(this.AnagType)?"NULL":this.AnagType)
			+ " Address=" + (string.IsNullOrEmpty(this.Address)?"NULL":this.Address)
			+ " AddressHouseNumber=" + (string.IsNullOrEmpty(this.AddressHouseNumber)?"NULL":this.AddressHouseNumber)
			+ " AddressFlatNumber=" + (string.IsNullOrEmpty(this.AddressFlatNumber)?"NULL":this.AddressFlatNumber)
			+ " City=" + (string.IsNullOrEmpty(this.City)?"NULL":this.City)
			+ " ZipCode=" + (string.IsNullOrEmpty(this.ZipCode)?"NULL":this.ZipCode) 
			+ " Province=" + (string.IsNullOrEmpty(this.Province)?"NULL":this.Province) 
			+ " Country=" + (string.IsNullOrEmpty(this.Country)?"NULL":this.Country) 
			+ " Phone=" + (string.IsNullOrEmpty(this.Phone)?"NULL":this.Phone) 
			+ " Fax=" + (string.IsNullOrEmpty(this.Fax)?"NULL":this.Fax) 
			+ " Mobile=" + (string.IsNullOrEmpty(this.Mobile)?"NULL":this.Mobile) 
			+ " Email=" + (string.IsNullOrEmpty(this.Email)?"NULL":this.Email);
		}

		/// <summary>
		/// These public fields default to "", like the private backing fields above, so they read
		/// as empty rather than null until something assigns null.
		/// </summary>
		public string AnagType="";
        
		public string AddressFlatNumber="";
        
		public string ZipCode="";
        
		public string Fax="";
        
		public string Mobile="";
        
		public string Email="";
	}
}
