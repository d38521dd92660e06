/*
 * Looks up a named string in a NameValueCollection and converts it to T: enums go through
 * Enum.Parse, everything else through Convert.ChangeType with the invariant culture unless a
 * provider is given. Each overload family fills in missing arguments and ends in a single-section
 * lookup. The class/default variants first pick which section and key hold the value, then hand
 * off to that lookup. Overloads without a default throw ConfigurationErrorsException for a missing
 * key; those with a default return it.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Configuration;

namespace VALLAREX.Utils.Configuration
{
	public class NameValueSectionHelper
	{
		private const string E_ARGUMENTNULLEXCEPTION = "argument '{name}' cannot be null";
		private const string S_NAME_PLACEHOLDER = "{name}";

		public static T GetValue<T>(string name)
		{
			// T is unconstrained, so null cannot convert to it, and this resolves to the
			// IFormatProvider overload rather than the default-value one.
			return GetValue<T>(name, null);
		}

		public static T GetValue<T>(string name, IFormatProvider provider)
		{
			return GetValue<T>(name, provider, null);
		}

		public static T GetValue<T>(string name, IFormatProvider provider, NameValueCollection section)
		{
			// A null provider becomes the invariant culture, so a stored "3.5" parses as 3.5
			// whatever the machine's regional settings are.
			if(provider == null)
				provider = CultureInfo.InvariantCulture;
			if(section == null)
				section = ConfigurationManager.AppSettings;
			string value = (section != null) ? section[name] : null;
			
			// A key absent from the section gives null and fails here. An empty string is still a
			// value and goes on to conversion, where an int target, for example, throws
			// FormatException.
			if(value == null)
				throw new ConfigurationErrorsException(string.Format("Could not find configuration value '{0}' into the configuration section", name, section));

			T op;

			// Enumerated
			if (typeof(T).IsEnum)
			{
				// Enum.Parse accepts member names or numeric strings and is case-sensitive in this
				// overload; an unknown name throws ArgumentException.
				op = (T)Enum.Parse(typeof(T), value);
			}

			// Other
			else
			{
				op = (T)Convert.ChangeType(value, typeof(T), provider);
			}
			return op;
		}

		/// <summary>
		/// Search order: the class section under the bare name, then the default section under
		/// prefix plus name, then the default section under the bare name. Presence is tested with
		/// Get(...) != null, so a key with an empty value stops the search there. The
		/// three-argument overload re-reads and converts each found value.
		/// </summary>
		public static T GetValue<T>(string name, IFormatProvider provider, NameValueCollection classSection, NameValueCollection defaultSection, string defaultSectionPrefix)
		{
			if(name == null)
				throw new ArgumentNullException("name", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "name"));
			if(classSection == null)
				throw new ArgumentNullException("classSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "classSection"));
			if(defaultSection == null)
				throw new ArgumentNullException("defaultSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSection"));
			if(defaultSectionPrefix == null)
				throw new ArgumentNullException("defaultSectionPrefix", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSectionPrefix"));

			// Class section
			if(classSection.Get(name) != null)
				return GetValue<T>(name, provider, classSection);
			// Default prefixed section
			if(defaultSection != null && defaultSection.Get(defaultSectionPrefix + name) != null)
				return GetValue<T>(defaultSectionPrefix + name, provider, defaultSection);
			// Default section
			if(defaultSection != null && defaultSection.Get(name) != null)
				return GetValue<T>(name, provider, defaultSection);
			// Nothing
			throw new ConfigurationErrorsException(string.Format("Could not find configuration value '{0}' into the configuration", name));
		}

		public static T GetValue<T>(string name, T defaultValue)
		{
			return GetValue<T>(name, defaultValue, null);
		}

		public static T GetValue<T>(string name, T defaultValue, IFormatProvider provider)
		{
			return GetValue<T>(name, defaultValue, provider, null);
		}

		public static T GetValue<T>(string name, T defaultValue, IFormatProvider provider, NameValueCollection section)
		{
			if(provider == null)
				provider = CultureInfo.InvariantCulture;
			if(section == null)
				section = ConfigurationManager.AppSettings;
			string value = (section != null) ? section[name] : null;

			T op;

			// Enumerated
			if (typeof(T).IsEnum)
			{
				// With a default, only a missing key falls back; a value that is present but does
				// not parse still throws from Enum.Parse or ChangeType.
				op = (value != null) ? (T)Enum.Parse(typeof(T), value) : defaultValue;
			}

			// Other
			else
			{
				op = (value != null) ? (T)Convert.ChangeType(value, typeof(T), provider) : defaultValue;
			}

			return op;
		}

		/// <summary>
		/// Same search order as the overload without a default, but when no section holds the key
		/// the caller's default is returned instead of throwing.
		/// </summary>
		public static T GetValue<T>(string name, T defaultValue, IFormatProvider provider, NameValueCollection classSection, NameValueCollection defaultSection, string defaultSectionPrefix)
		{
			if(name == null)
				throw new ArgumentNullException("name", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "name"));
			if(classSection == null)
				throw new ArgumentNullException("classSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "classSection"));
			if(defaultSection == null)
				throw new ArgumentNullException("defaultSection", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSection"));
			if(defaultSectionPrefix == null)
				throw new ArgumentNullException("defaultSectionPrefix", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "defaultSectionPrefix"));

			// Class section
			if(classSection.Get(name) != null)
				return GetValue<T>(name, defaultValue, provider, classSection);
			// Default prefixed section
			if(defaultSection != null && defaultSection.Get(defaultSectionPrefix + name) != null)
				return GetValue<T>(defaultSectionPrefix + name, defaultValue, provider, defaultSection);
			// Default section
			if(defaultSection != null && defaultSection.Get(name) != null)
				return GetValue<T>(name, defaultValue, provider, defaultSection);
			// Nothing: return the default value
			return defaultValue;
		}
	}
}
