/*
 * Loads a flat set of console, sender and proxy settings from the running application's
 * appSettings section into a single CAppConfig object, and writes that object's values back to the
 * executable's configuration file. The object held in _appConfig is shared state: read() fills it,
 * callers inspect or change it through AppConfig, and save() persists it. The order is therefore
 * read, then edit, then save. Every value is handled as a string. The private getParam overloads
 * turn a missing or empty setting into a fallback value.
 */
namespace WSConsole
{
	using System;
	using System.Windows.Forms;
	using System.Configuration;
	using System.Collections.Specialized;

    #region CAppConfigManager
    
	public class CAppConfigManager
	{

		/// <summary>
		/// Created once and reused. read() overwrites this object's fields in place rather than
		/// allocating a new one, so a reference obtained from AppConfig before read() sees the
		/// loaded values.
		/// </summary>
		private CAppConfig _appConfig = new CAppConfig();

		public CAppConfigManager()
		{
		}

        /// <summary>
        /// The setter replaces the shared instance, so later read() and save() calls act on the new
        /// object. Assigning null makes both methods throw NullReferenceException on their first
        /// field access.
        /// </summary>
        public CAppConfig AppConfig
        {
            get { return this._appConfig; }
            set { this._appConfig = value; }
        }

        public void read()
        {
            // The AppSettings indexer returns null for a key that is absent from the file. The
            // string getParam overload below turns that null into string.Empty, so read() does not
            // fail on missing keys.
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            
            // Every key goes through the string overload, so an absent or empty entry becomes
            // string.Empty and any other text is stored unchanged. For example, a missing Coupon
            // key gives Coupon == "", while "ABC" stays "ABC".
            this._appConfig.Coupon                      =   this.getParam( appSettings["WSConsole.Console.Coupon"], "");
            this._appConfig.SecurityCode                =   this.getParam( appSettings["WSConsole.Console.SecurityCode"], "");
            this._appConfig.Login                       =   this.getParam( appSettings["WSConsole.Console.Login"], "");
            this._appConfig.License                     =   this.getParam( appSettings["WSConsole.Console.License"], "");
            this._appConfig.Name                        =   this.getParam( appSettings["WSConsole.Console.Name"], "");
            this._appConfig.Title                       =   this.getParam( appSettings["WSConsole.Sender.Title"], "");
            this._appConfig.firstName                   =   this.getParam( appSettings["WSConsole.Sender.firstName"], "");
  			this._appConfig.lastName                    =   this.getParam( appSettings["WSConsole.Sender.lastName"], "");
            this._appConfig.company                     =   this.getParam( appSettings["WSConsole.Sender.company"], "");
		    this._appConfig.addressType                 =   this.getParam( appSettings["WSConsole.Sender.addressType"], "");
            this._appConfig.street                      =   this.getParam( appSettings["WSConsole.Sender.street"], "");
            this._appConfig.addressNumber               =   this.getParam( appSettings["WSConsole.Sender.addressNumber"], "");
            this._appConfig.addressDetails              =   this.getParam( appSettings["WSConsole.Sender.addressDetails"], "");
            this._appConfig.City                        =   this.getParam( appSettings["WSConsole.Sender.City"], "");
            this._appConfig.stateOrProvince             =   this.getParam( appSettings["WSConsole.Sender.stateOrProvince"], "");
            this._appConfig.countryOrRegion             =   this.getParam( appSettings["WSConsole.Sender.countryOrRegion"], "");
            this._appConfig.zipOrPostalCode             =   this.getParam( appSettings["WSConsole.Sender.zipOrPostalCode"], "");
            this._appConfig.postalBox                   =   this.getParam( appSettings["WSConsole.Sender.postalBox"], "");
            this._appConfig.phone                       =   this.getParam( appSettings["WSConsole.Sender.phone"], "");            
            this._appConfig.Fax                         =   this.getParam( appSettings["WSConsole.Sender.Fax"], "");
            this._appConfig.mobile                      =   this.getParam( appSettings["WSConsole.Sender.mobile"], "");
            this._appConfig.email                       =   this.getParam( appSettings["WSConsole.Sender.email"], "");
            this._appConfig.FromSms                     =   this.getParam( appSettings["WSConsole.Sender.FromSms"], "");
            this._appConfig.FromFax                     =   this.getParam( appSettings["WSConsole.Sender.FromFax"], "");
            // The proxy port is kept as text rather than parsed with the int overload, so a
            // non-numeric port is stored as given.
            this._appConfig.ProxyServer                 =   this.getParam( appSettings["WSConsole.Proxy.Server"], "");
            this._appConfig.ProxyPort                   =   this.getParam( appSettings["WSConsole.Proxy.Port"], "");
            this._appConfig.ProxyDomain                 =   this.getParam( appSettings["WSConsole.Proxy.Domain"], "");            
            this._appConfig.ProxyUserName               =   this.getParam( appSettings["WSConsole.Proxy.UserName"], "");
            this._appConfig.ProxyPassword               =   this.getParam( appSettings["WSConsole.Proxy.Password"], "");
        
        }

        public void save()
        {
            // Opening the executable's configuration gives an editable Configuration object that
            // can be saved. The AppSettings collection used by read() only supports reading.
            Configuration config = ConfigurationManager.OpenExeConfiguration( System.Windows.Forms.Application.ExecutablePath );
            // Each key must already exist in the file. The Settings indexer returns null for an
            // unknown key, and setting .Value on it throws NullReferenceException. When that
            // happens, the assignments made so far stay only in memory and nothing is written.
            config.AppSettings.Settings["WSConsole.Console.Coupon"].Value                        =   this._appConfig.Coupon;
            config.AppSettings.Settings["WSConsole.Console.SecurityCode"].Value                  =   this._appConfig.SecurityCode;
            config.AppSettings.Settings["WSConsole.Console.Login"].Value                         =   this._appConfig.Login;
            config.AppSettings.Settings["WSConsole.Console.License"].Value                       =   this._appConfig.License;
            config.AppSettings.Settings["WSConsole.Console.Name"].Value                          =   this._appConfig.Name;
            
            config.AppSettings.Settings["WSConsole.Sender.Title"].Value                         =   this._appConfig.Title;
            config.AppSettings.Settings["WSConsole.Sender.firstName"].Value                     =   this._appConfig.firstName;
            config.AppSettings.Settings["WSConsole.Sender.lastName"].Value                      =   this._appConfig.lastName;
            config.AppSettings.Settings["WSConsole.Sender.company"].Value                       =   this._appConfig.company;
            config.AppSettings.Settings["WSConsole.Sender.addressType"].Value                   =   this._appConfig.addressType;
            config.AppSettings.Settings["WSConsole.Sender.street"].Value                        =   this._appConfig.street;
            config.AppSettings.Settings["WSConsole.Sender.addressNumber"].Value                 =   this._appConfig.addressNumber;
            config.AppSettings.Settings["WSConsole.Sender.addressDetails"].Value                =   this._appConfig.addressDetails;
            config.AppSettings.Settings["WSConsole.Sender.City"].Value                          =   this._appConfig.City;
            config.AppSettings.Settings["WSConsole.Sender.stateOrProvince"].Value               =   this._appConfig.stateOrProvince;
            config.AppSettings.Settings["WSConsole.Sender.countryOrRegion"].Value               =   this._appConfig.countryOrRegion;
            config.AppSettings.Settings["WSConsole.Sender.zipOrPostalCode"].Value               =   this._appConfig.zipOrPostalCode;
            config.AppSettings.Settings["WSConsole.Sender.postalBox"].Value                     =   this._appConfig.postalBox;
            config.AppSettings.Settings["WSConsole.Sender.phone"].Value                         =   this._appConfig.phone;
            config.AppSettings.Settings["WSConsole.Sender.Fax"].Value                           =   this._appConfig.Fax;
            config.AppSettings.Settings["WSConsole.Sender.mobile"].Value                        =   this._appConfig.mobile;
            config.AppSettings.Settings["WSConsole.Sender.email"].Value                         =   this._appConfig.email;
            config.AppSettings.Settings["WSConsole.Sender.FromSms"].Value                       =   this._appConfig.FromSms;
            config.AppSettings.Settings["WSConsole.Sender.FromFax"].Value                       =   this._appConfig.FromFax;
            
            config.AppSettings.Settings["WSConsole.Proxy.Server"].Value                         =   this._appConfig.ProxyServer;
            config.AppSettings.Settings["WSConsole.Proxy.Port"].Value                           =   this._appConfig.ProxyPort;
            config.AppSettings.Settings["WSConsole.Proxy.Domain"].Value                         =   this._appConfig.ProxyDomain;
            config.AppSettings.Settings["WSConsole.Proxy.UserName"].Value                       =   this._appConfig.ProxyUserName;
            config.AppSettings.Settings["WSConsole.Proxy.Password"].Value                       =   this._appConfig.ProxyPassword;

            // Must come after all the assignments, which only change the in-memory Configuration.
            // Modified mode writes back the settings that were changed.
            config.Save( ConfigurationSaveMode.Modified );
        }

        /// <summary>
        /// Returns string.Empty when the raw value is null or has length 0; any other string is
        /// returned as is.
        /// </summary>
        private string getParam( string param, string defaultValue )
        {
            if ( param == null || param.Length == 0)
                return string.Empty;
            else
                return param;
        }

        /// <summary>
        /// Returns defaultValue for null or empty input, or when Convert.ToInt32 throws. For
        /// example, "42" gives 42, while "abc" (format error) or "99999999999" (overflow) both give
        /// defaultValue.
        /// </summary>
        private int getParam( string param, int defaultValue )
        {
            int ret = defaultValue;
            if ( param != null && param.Length > 0 )
            {
                try
                {
                    ret = Convert.ToInt32( param );
                }
                catch ( Exception )
                {
                    ret = defaultValue;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same pattern for booleans: Convert.ToBoolean accepts "true"/"false" in any letter case.
        /// Other text such as "1" throws, and the method then returns defaultValue.
        /// </summary>
        private Boolean getParam( string param, Boolean defaultValue )
        {
            Boolean ret = defaultValue;
            if ( param != null && param.Length > 0 )
            {
                try
                {
                    ret = Convert.ToBoolean( param );
                }
                catch ( Exception )
                {
                    ret = defaultValue;
                }
            }
            return ret;
        }

	}
	#endregion CAppConfigManager
}
