/*
 * Reads a typed setting on behalf of a class, scoped by that class's configuration names. It
 * builds a section path from the configuration names of the class's assembly and type, then loads
 * that section and the application settings. Both go to NameValueSectionHelper, which resolves and
 * converts the value. A section or settings collection that is missing becomes an empty
 * collection, so the helper's null-argument checks never trip on them.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;

namespace VALLAREX.Utils.Configuration
{
    /// <summary>
    /// Every member is static and the constructor is private, so the class only groups functions
    /// and is never instantiated.
    /// </summary>
    public sealed class ConfigurationManager2
    {
        private const string E_ARGUMENTNULLEXCEPTION = "argument '{name}' cannot be null";
        private const string S_NAME_PLACEHOLDER = "{name}";

        private ConfigurationManager2()
        {
        }

        /// <summary>
        /// A null provider reaches the helper, which then converts the value with the invariant
        /// culture.
        /// </summary>
        public static TRet GetAppSetting<TClass, TRet>(string name)
        {
            return GetAppSetting<TClass, TRet>(name, (IFormatProvider)null);
        }

        public static TRet GetAppSetting<TClass, TRet>(string name, IFormatProvider provider)
        {
            if (name == null)
                throw new ArgumentNullException("name", "'null' is an invalid configuration setting name.");

            Type classType = typeof(TClass);
            string assemblyName = GetConfigName(classType.Assembly);
            string className = GetConfigName(classType);

            // For an assembly named Foo and a class named Bar, the section path is "Foo/Bar". A
            // section whose handler returns anything but a NameValueCollection fails this cast.
            NameValueCollection classSection = (NameValueCollection)ConfigurationManager.GetSection(assemblyName + "/" + className);
            if (classSection == null)
                classSection = new NameValueCollection();

            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            if (appSettings == null)
                appSettings = new NameValueCollection();

            // With assembly name Foo, a setting called Timeout is looked up in this order: the
            // class section's "Timeout", then the app setting "Foo.Timeout", then the app setting
            // "Timeout". A miss in all three throws ConfigurationErrorsException.
            return NameValueSectionHelper.GetValue<TRet>(name, provider, classSection, appSettings, assemblyName + ".");
        }

        public static TRet GetAppSetting<TClass, TRet>(string name, TRet defaultValue)
        {
            return GetAppSetting<TClass, TRet>(name, defaultValue, (IFormatProvider)null);
        }

        /// <summary>
        /// The default is returned only when none of the three keys exists. A key that is present
        /// but cannot be converted still throws.
        /// </summary>
        public static TRet GetAppSetting<TClass, TRet>(string name, TRet defaultValue, IFormatProvider provider)
        {
            if (name == null)
                throw new ArgumentNullException("name", "'null' is an invalid configuration setting name.");

            Type classType = typeof(TClass);
            string assemblyName = GetConfigName(classType.Assembly);
            string className = GetConfigName(classType);

            NameValueCollection classSection = (NameValueCollection)ConfigurationManager.GetSection(assemblyName + "/" + className);
            if (classSection == null)
                classSection = new NameValueCollection();

            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            if (appSettings == null)
                appSettings = new NameValueCollection();

            return NameValueSectionHelper.GetValue<TRet>(name, defaultValue, provider, classSection, appSettings, assemblyName + ".");
        }

        /// <summary>
        /// A ConfigurationNameAttribute on the assembly overrides its simple name. That name
        /// becomes both the first part of the section path and the app-setting prefix.
        /// </summary>
        public static string GetConfigName(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "assembly"));

            ConfigurationNameAttribute attribute = (ConfigurationNameAttribute)Attribute.GetCustomAttribute(assembly, typeof(ConfigurationNameAttribute));
            if (attribute != null)
                return attribute.Name;
            return assembly.GetName().Name;
        }

        /// <summary>
        /// Without the attribute this is Type.Name, which carries no namespace. Two classes with
        /// the same short name in one assembly therefore share a section.
        /// </summary>
        public static string GetConfigName(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "type"));

            ConfigurationNameAttribute attribute = (ConfigurationNameAttribute)Attribute.GetCustomAttribute(type, typeof(ConfigurationNameAttribute));
            if (attribute != null)
                return attribute.Name;
            return type.Name;
        }
    }
}
