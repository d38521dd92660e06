/*
 * Looks up string settings by name and converts them to the requested type. Where a provider or
 * section is not given, it defaults to the invariant culture and to the application settings. One
 * family of overloads throws when the key is absent and the other returns a caller-supplied
 * default. The overloads that take two collections try a class-specific collection first, then a
 * prefixed key and then the plain key in the default collection.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;

namespace VALLAREX.Utils.Configuration
{
    public class NameValueSectionHelper
    {
        private const string E_ARGUMENTNULLEXCEPTION = "argument '{name}' cannot be null";
        private const string S_NAME_PLACEHOLDER = "{name}";

        public static T GetValue<T>(string name)
        {
            return GetValue<T>(name, (IFormatProvider)null);
        }

        public static T GetValue<T>(string name, IFormatProvider provider)
        {
            return GetValue<T>(name, provider, (NameValueCollection)null);
        }

        /// <summary>
        /// A missing key throws ConfigurationErrorsException. For example, "1.5" requested as
        /// double under the invariant culture gives 1.5, while "abc" requested as int makes
        /// Convert.ChangeType throw FormatException.
        /// </summary>
        public static T GetValue<T>(string name, IFormatProvider provider, NameValueCollection section)
        {
            if (provider == null)
                provider = CultureInfo.InvariantCulture;
            if (section == null)
                section = ConfigurationManager.AppSettings;

            string value = section != null ? section[name] : null;
            if (value == null)
                throw new ConfigurationErrorsException(string.Format("Could not find configuration value '{0}' into the configuration section", name));

            // Enum.Parse is case-sensitive here and takes either a member name or a numeric
            // string. A flags value can be written as "A, B".
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), value);
            return (T)Convert.ChangeType(value, typeof(T), provider);
        }

        /// <summary>
        /// Checks the arguments before doing any lookup, so a null collection or prefix throws
        /// ArgumentNullException and does not fall through.
        /// </summary>
        public static T GetValue<T>(string name, IFormatProvider provider, NameValueCollection classSection, NameValueCollection defaultSection, string defaultSectionPrefix)
        {
            if (name == null)
                throw new ArgumentNullException("name", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "name"));
            if (classSection == null)
                throw new ArgumentNullException("classSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "classSection"));
            if (defaultSection == null)
                throw new ArgumentNullException("defaultSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSection"));
            if (defaultSectionPrefix == null)
                throw new ArgumentNullException("defaultSectionPrefix", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSectionPrefix"));

            // Each branch first makes sure the key exists, so the single-section overload it
            // delegates to always finds a value. With prefix "App." and name "Port", the keys
            // tried are "Port" in classSection, then "App.Port", then "Port" in defaultSection.
            if (classSection.Get(name) != null)
                return GetValue<T>(name, provider, classSection);
            if (defaultSection.Get(defaultSectionPrefix + name) != null)
                return GetValue<T>(defaultSectionPrefix + name, provider, defaultSection);
            if (defaultSection.Get(name) != null)
                return GetValue<T>(name, provider, defaultSection);

            throw new ConfigurationErrorsException(string.Format("Could not find configuration value '{0}' into the configuration", name));
        }

        public static T GetValue<T>(string name, T defaultValue)
        {
            return GetValue<T>(name, defaultValue, (IFormatProvider)null);
        }

        public static T GetValue<T>(string name, T defaultValue, IFormatProvider provider)
        {
            return GetValue<T>(name, defaultValue, provider, (NameValueCollection)null);
        }

        /// <summary>
        /// The default is returned only when the key is absent. A key that is present with an
        /// unparseable value still throws from the conversion.
        /// </summary>
        public static T GetValue<T>(string name, T defaultValue, IFormatProvider provider, NameValueCollection section)
        {
            if (provider == null)
                provider = CultureInfo.InvariantCulture;
            if (section == null)
                section = ConfigurationManager.AppSettings;

            string value = section != null ? section[name] : null;
            if (value == null)
                return defaultValue;

            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), value);
            return (T)Convert.ChangeType(value, typeof(T), provider);
        }

        /// <summary>
        /// Uses the same three-step order as the throwing overload, but when no key matches it
        /// returns defaultValue instead of throwing.
        /// </summary>
        public static T GetValue<T>(string name, T defaultValue, IFormatProvider provider, NameValueCollection classSection, NameValueCollection defaultSection, string defaultSectionPrefix)
        {
            if (name == null)
                throw new ArgumentNullException("name", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "name"));
            if (classSection == null)
                throw new ArgumentNullException("classSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "classSection"));
            if (defaultSection == null)
                throw new ArgumentNullException("defaultSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSection"));
            if (defaultSectionPrefix == null)
                throw new ArgumentNullException("defaultSectionPrefix", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSectionPrefix"));

            if (classSection.Get(name) != null)
                return GetValue<T>(name, defaultValue, provider, classSection);
            if (defaultSection.Get(defaultSectionPrefix + name) != null)
                return GetValue<T>(defaultSectionPrefix + name, defaultValue, provider, defaultSection);
            if (defaultSection.Get(name) != null)
                return GetValue<T>(name, defaultValue, provider, defaultSection);

            return defaultValue;
        }
    }
}
