namespace WSConsole
{
    /// <summary>
    /// Application configuration properties class
    /// </summary>
    public class CAppConfig
    {
        #region Properties

        /// <summary>
        /// Gets or sets the coupon.
        /// </summary>
        /// <value>The coupon.</value>
        public string Coupon 
        { 
            get { return _Coupon; } 
            set { _Coupon = value; } 
        }
        
        /// <summary>
        /// Gets or sets the security code.
        /// </summary>
        /// <value>The security code.</value>
        public string SecurityCode 
        { 
            get { return _SecurityCode; } 
            set { _SecurityCode = value; } 
        }
        
        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>The login.</value>
        public string Login 
        { 
            get { return _Login; } 
            set { _Login = value; } 
        }
        
        /// <summary>
        /// Gets or sets the license.
        /// </summary>
        /// <value>The license.</value>
        public string License 
        { 
            get { return _License; } 
            set { _License = value; } 
        }
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name 
        { 
            get { return _Name; } 
            set { _Name = value; } 
        }
        
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title 
        { 
            get { return _Title; } 
            set { _Title = value; } 
        }
        
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string firstName 
        { 
            get { return _firstName; } 
            set { _firstName = value; } 
        }
        
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string lastName 
        { 
            get { return _lastName; } 
            set { _lastName = value; } 
        }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public string company
        {
            get { return _company; }
            set { _company = value; }
        }
        
        /// <summary>
        /// Gets or sets the type of the address.
        /// </summary>
        /// <value>The type of the address.</value>
        public string addressType 
        { 
            get { return _addressType; } 
            set { _addressType = value; } 
        }
        
        /// <summary>
        /// Gets or sets the street.
        /// </summary>
        /// <value>The street.</value>
        public string street 
        { 
            get { return _street; } 
            set { _street = value; } 
        }
        
        /// <summary>
        /// Gets or sets the number of the address.
        /// </summary>
        /// <value>The number of the address.</value>
        public string addressNumber 
        { 
            get { return _addressNumber; } 
            set { _addressNumber = value; } 
        }
        
        /// <summary>
        /// Gets or sets the address details.
        /// </summary>
        /// <value>The address details.</value>
        public string addressDetails 
        { 
            get { return _addressDetails; } 
            set { _addressDetails = value; } 
        }
        
        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string City 
        { 
            get { return _City; } 
            set { _City = value; } 
        }
        
        /// <summary>
        /// Gets or sets the state or province.
        /// </summary>
        /// <value>The state or province.</value>
        public string stateOrProvince 
        { 
            get { return _stateOrProvince; } 
            set { _stateOrProvince = value; } 
        }
        
        /// <summary>
        /// Gets or sets the country or region.
        /// </summary>
        /// <value>The country or region.</value>
        public string countryOrRegion 
        { 
            get { return _countryOrRegion; } 
            set { _countryOrRegion = value; } 
        }

        /// <summary>
        /// Gets or sets the zip or postal code.
        /// </summary>
        /// <value>The zip or postal code.</value>
        public string zipOrPostalCode
        {
            get { return _zipOrPostalCode; }
            set { _zipOrPostalCode = value; }
        }
        
        /// <summary>
        /// Gets or sets the postal box.
        /// </summary>
        /// <value>The postal box.</value>
        public string postalBox 
        { 
            get { return _postalBox; } 
            set { _postalBox = value; } 
        }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>The phone.</value>
        public string phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        
        /// <summary>
        /// Gets or sets the fax.
        /// </summary>
        /// <value>The fax.</value>
        public string Fax 
        { 
            get { return _Fax; } 
            set { _Fax = value; } 
        }
        
        /// <summary>
        /// Gets or sets the mobile.
        /// </summary>
        /// <value>The mobile.</value>
        public string mobile 
        { 
            get { return _mobile; } 
            set { _mobile = value; } 
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// Gets or sets the FROM sms.
        /// </summary>
        /// <value>The FROM sms.</value>
        public string FromSms
        {
            get { return _FromSms; }
            set { _FromSms = value; }
        }

        /// <summary>
        /// Gets or sets the FROM fax.
        /// </summary>
        /// <value>The FROM fax.</value>
        public string FromFax
        {
            get { return _FromFax; }
            set { _FromFax = value; }
        }

        /// <summary>
        /// Gets or sets the proxy server.
        /// </summary>
        /// <value>The proxy server.</value>
        public string ProxyServer
        {
            get { return _ProxyServer; }
            set { _ProxyServer = value; }
        }

        /// <summary>
        /// Gets or sets the proxy port.
        /// </summary>
        /// <value>The proxy port.</value>
        public string ProxyPort
        {
            get { return _ProxyPort; }
            set { _ProxyPort = value; }
        }

        /// <summary>
        /// Gets or sets the proxy domain.
        /// </summary>
        /// <value>The proxy domain.</value>
        public string ProxyDomain
        {
            get { return _ProxyDomain; }
            set { _ProxyDomain = value; }
        }

        /// <summary>
        /// Gets or sets the name of the proxy user.
        /// </summary>
        /// <value>The name of the proxy user.</value>
        public string ProxyUserName
        {
            get { return _ProxyUserName; }
            set { _ProxyUserName = value; }
        }

        /// <summary>
        /// Gets or sets the proxy password.
        /// </summary>
        /// <value>The proxy password.</value>
        public string ProxyPassword
        {
            get { return _ProxyPassword; }
            set { _ProxyPassword = value; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Every setting starts as an empty string rather than null, so readers can compare against
        /// string.Empty without a null check unless a caller assigns null explicitly.
        /// </summary>
        private string _Coupon = string.Empty;
        private string _SecurityCode = string.Empty;
        /// <summary>
        /// Login, License and Name are the account values the service client sends with each
        /// message, along with the transaction token.
        /// </summary>
        private string _Login = string.Empty;
        private string _License = string.Empty;
        private string _Name = string.Empty;
        /// <summary>
        /// The contact fields from Title through FromFax mirror the sender fields used by the fax
        /// manager, one field per contact property.
        /// </summary>
        private string _Title = string.Empty;
        private string _firstName = string.Empty;
        private string _lastName = string.Empty;
        private string _company = string.Empty;
        private string _addressType = string.Empty;
        private string _street = string.Empty;
        private string _addressNumber = string.Empty;
        private string _addressDetails = string.Empty;
        private string _City = string.Empty;
        private string _stateOrProvince = string.Empty;
        private string _countryOrRegion = string.Empty;
        private string _zipOrPostalCode = string.Empty;
        private string _postalBox = string.Empty;
        private string _phone = string.Empty;
        private string _Fax = string.Empty;
        private string _mobile = string.Empty;
        private string _email = string.Empty;
        private string _FromSms = string.Empty;
        private string _FromFax = string.Empty;
        /// <summary>
        /// Proxy settings are kept as text, including the port. A non-numeric port is not rejected
        /// here and has to be parsed by whoever builds the proxy from these values.
        /// </summary>
        private string _ProxyServer = string.Empty;
        private string _ProxyPort = string.Empty;
        private string _ProxyDomain = string.Empty;
        private string _ProxyUserName = string.Empty;
        /// <summary>
        /// The proxy password is held in memory as a plain string for as long as this object lives.
        /// </summary>
        private string _ProxyPassword = string.Empty;

        #endregion
    }
}
