/*
 * Holds one person's identity and contact data with a dirty flag for each field. Each setter
 * stores a new value only when it differs from the current one, and then raises that field's flag.
 * A flag stays raised until Reset clears it, even if the value is later set back to its original.
 * Changed reports whether any flag is raised. Clone copies both values and flags, so a copy
 * reports the same pending changes as its source.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for Person.
	/// </summary>
    [Serializable]
	public class Person : ICloneable
	{
		#region Fields
		/// <summary>
		/// Each value field is paired with a bool flag that only its own setter raises and only
		/// Reset lowers. Strings start as empty rather than null, so a new person never returns
		/// null from a getter until null is assigned.
		/// </summary>
		int _id;
		bool _idChanged;
		string _studioID = String.Empty;
		bool _studioIDChanged;
		string _lastName = String.Empty;
		bool _lastNameChanged;
		string _firstName = String.Empty;
		bool _firstNameChanged;
		/// <summary>
		/// Starts as DateTime's default value, DateTime.MinValue, with its flag lowered.
		/// </summary>
		DateTime _birthdate;
		bool _birthdateChanged;
		string _birthPlace = String.Empty;
		bool _birthplaceChanged;
		string _sex = String.Empty;
		bool _sexChanged;
		string _address = String.Empty;
		bool _addressChanged;
		string _city = String.Empty;
		bool _cityChanged;
		string _fiscID = String.Empty;
		bool _fiscIDChanged;
		string _tel = String.Empty;
		bool _telChanged;
		string _mobile = String.Empty;
		bool _mobileChanged;
		string _fax = String.Empty;
		bool _faxChanged;
		string _email = String.Empty;
		bool _emailChanged;
		string _sede = String.Empty;
		bool _sedeChanged;
		string _ufficio = String.Empty;
		bool _ufficioChanged;
		string _favouriteLanguage = String.Empty;
		bool _favouriteLanguageChanged;
		#endregion

		#region Constructors
        /// <summary>
        /// A new person has every flag lowered, so Changed stays false until some setter receives a
        /// value that differs from the current one.
        /// </summary>
        public Person()
		{
		}
		#endregion

		#region Properties
		public int ID
		{
			get {return _id;}
			set 
			{
				// Assigning the current value leaves the flag untouched. With ID at 0, setting 0
				// keeps IDChanged false, while setting 5 raises it and setting 0 again afterwards
				// does not lower it.
				if(value != _id)
				{
					_id = value;
					_idChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if ID has been changed
		/// </summary>
		public bool IDChanged
		{
			get {return _idChanged;}
		}

		public string StudioID
		{
			get {return _studioID;}
			set 
			{
				// Strings are compared by content through the string != operator, so equal text
				// held in a different instance does not raise the flag. Assigning null to a field
				// that holds the empty default does raise it, because null differs from the empty
				// string.
				if(value != _studioID)
				{
					_studioID = value;
					_studioIDChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if StudioID has been changed
		/// </summary>
		public bool StudioIDChanged
		{
			get {return _studioIDChanged;}
		}


		public string LastName
		{
			get {return _lastName;}
			set 
			{
				if(value != _lastName)
				{
					_lastName = value;
					_lastNameChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if LastName has been changed
		/// </summary>
		public bool LastNameChanged
		{
			get {return _lastNameChanged;}
		}

		public string FirstName
		{
			get {return _firstName;}
			set 
			{
				if(value != _firstName)
				{
					_firstName = value;
					_firstNameChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if FirstName has been changed
		/// </summary>
		public bool FirstNameChanged
		{
			get {return _firstNameChanged;}
		}

		public DateTime Birthdate
		{
			get {return _birthdate;}
			set 
			{
				// DateTime comparison covers the full tick value, so a date that differs only in
				// its time of day still counts as a change.
				if(value != _birthdate)
				{
					_birthdate = value;
					_birthdateChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Birthdate has been changed
		/// </summary>
		public bool BirthdateChanged
		{
			get {return _birthdateChanged;}
		}

		public string BirthPlace
		{
			get {return _birthPlace;}
			set 
			{
				if(value != _birthPlace)
				{
					_birthPlace = value;
					_birthplaceChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if BirthPlace has been changed
		/// </summary>
		public bool BirthPlaceChanged
		{
			get {return _birthplaceChanged;}
		}

		public string Sex
		{
			get {return _sex;}
			set 
			{
				if(value != _sex)
				{
					_sex = value;
					_sexChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Sex has been changed
		/// </summary>
		public bool SexChanged
		{
			get {return _sexChanged;}
		}

		public string Address
		{
			get {return _address;}
			set 
			{
				if(value != _address)
				{
					_address = value;
					_addressChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Address has been changed
		/// </summary>
		public bool AddressChanged
		{
			get {return _addressChanged;}
		}

		public string City
		{
			get {return _city;}
			set 
			{
				if(value != _city)
				{
					_city = value;
					_cityChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if City has been changed
		/// </summary>
		public bool CityChanged
		{
			get {return _cityChanged;}
		}

		public string FiscalID
		{
			get {return _fiscID;}
			set 
			{
				if(value != _fiscID)
				{
					_fiscID = value;
					_fiscIDChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if FiscalID has been changed
		/// </summary>
		public bool FiscalIDChanged
		{
			get {return _fiscIDChanged;}
		}

		public string Telephone
		{
			get {return _tel;}
			set 
			{
				if(value != _tel)
				{
					_tel = value;
					_telChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Tel has been changed
		/// </summary>
		public bool TelephoneChanged
		{
			get {return _telChanged;}
		}

		public string Mobile
		{
			get {return _mobile;}
			set 
			{
				if(value != _mobile)
				{
					_mobile = value;
					_mobileChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Mobile has been changed
		/// </summary>
		public bool MobileChanged
		{
			get {return _mobileChanged;}
		}


		public string Fax
		{
			get {return _fax;}
			set 
			{
				if(value != _fax)
				{
					_fax = value;
					_faxChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Fax has been changed
		/// </summary>
		public bool FaxChanged
		{
			get {return _faxChanged;}
		}

		public string Email
		{
			get {return _email;}
			set 
			{
				if(value != _email)
				{
					_email = value;
					_emailChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Email has been changed
		/// </summary>
		public bool EmailChanged
		{
			get {return _emailChanged;}
		}

		public string Sede
		{
			get {return _sede;}
			set 
			{
				if(value != _sede)
				{
					_sede = value;
					_sedeChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Sede has been changed
		/// </summary>
		public bool SedeChanged
		{
			get {return _sedeChanged;}
		}

		public string Ufficio
		{
			get {return _ufficio;}
			set 
			{
				if(value != _ufficio)
				{
					_ufficio = value;
					_ufficioChanged = true;
				}
			}
		}
		/// <summary>
		/// Check if Ufficio has been changed
		/// </summary>
		public bool UfficioChanged
		{
			get {return _ufficioChanged;}
		}
		
		public string FavouriteLanguage 
		{
			get {return _favouriteLanguage;}
			set 
			{
				if(value != _favouriteLanguage)
				{
					_favouriteLanguage = value;
					_favouriteLanguageChanged = true;
				}
			}
		}

		public bool FavouriteLanguageChanged
		{
			get {return _favouriteLanguageChanged;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Check if any property of the class has been changed
		/// </summary>
		public bool Changed
		{
			// ORs all seventeen flags. It turns true as soon as one property has received a
			// differing value since construction or since the last Reset.
			get{return (
						_idChanged || 
						_studioIDChanged || 
						_lastNameChanged || 
						_firstNameChanged ||
						_birthdateChanged || 
						_birthplaceChanged || 
						_sexChanged || 
						_addressChanged || 
						_cityChanged || 
						_fiscIDChanged ||
						_telChanged ||
						_mobileChanged || 
						_faxChanged || 
						_emailChanged || 
						_sedeChanged || 
						_ufficioChanged ||
						_favouriteLanguageChanged
					);
			}
		}

		/// <summary>
		/// Clears every flag that Changed reads but keeps the current values, which become the new
		/// baseline. For example, after setting LastName and then calling Reset, LastNameChanged is
		/// false while LastName keeps the new text.
		/// </summary>
		public void Reset()
		{
			_idChanged = false;
			_studioIDChanged = false;
			_lastNameChanged = false;
			_firstNameChanged = false;
			_birthdateChanged = false;
			_birthplaceChanged = false;
			_sexChanged = false;
			_addressChanged = false;
			_cityChanged = false;
			_fiscIDChanged = false;
			_telChanged = false;
			_mobileChanged = false;
			_faxChanged = false;
			_emailChanged = false;
			_sedeChanged = false;
			_ufficioChanged = false;
			_favouriteLanguageChanged = false;
		}

		// ICloneable Implementation
		public object Clone()
		{
			// Builds the copy through the parameterless constructor and then writes the private
			// fields directly. Bypassing the setters means flags are copied as they are instead of
			// being raised by the assignments.
			Person p = new Person();
			p._id = _id;
			// Reads the flag through IDChanged, which returns the same field the other lines read
			// directly.
			p._idChanged = IDChanged;
			p._studioID = _studioID;
			p._studioIDChanged = _studioIDChanged;
			p._lastName = _lastName;
			p._lastNameChanged = _lastNameChanged;
			p._firstName = _firstName;
			p._firstNameChanged = _firstNameChanged;
			p._birthdate = _birthdate;
			p._birthdateChanged = _birthdateChanged;
			p._birthPlace = _birthPlace;
			p._birthplaceChanged = _birthplaceChanged;
			p._sex = _sex;
			p._sexChanged = _sexChanged;
			p._address = _address;
			p._addressChanged = _addressChanged;
			p._city = _city;
			p._cityChanged = _cityChanged;
			p._fiscID = _fiscID;
			p._fiscIDChanged = _fiscIDChanged;
			p._tel = _tel;
			p._telChanged = _telChanged;
			p._mobile = _mobile;
			p._mobileChanged = _mobileChanged;
			p._fax = _fax;
			p._faxChanged = _faxChanged;
			p._email = _email;
			p._emailChanged = _emailChanged;
			p._sede = _sede;
			p._sedeChanged = _sedeChanged;
			p._ufficio = _ufficio;
			p._ufficioChanged = _ufficioChanged;
			p._favouriteLanguage = _favouriteLanguage;
			p._favouriteLanguageChanged = _favouriteLanguageChanged;
			// Strings are immutable, so a later assignment on either object replaces only that
			// object's reference and leaves the copy unaffected.
			return p;
		}
		#endregion
	}
}
