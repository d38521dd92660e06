/*
 * Reads a typed setting for a given class by searching three places in turn: a config section
 * named after the class's assembly and type (for example "VALLAREX/Scheduler"), then appSettings
 * under the key prefixed with the assembly name and a dot ("VALLAREX.Port"), then appSettings
 * under the bare key. Both names come from ConfigurationNameAttribute when it is present,
 * otherwise from the assembly's simple name and the type's Name. NameValueSectionHelper does the
 * search and the conversion. Overloads without a default value throw when the key is found
 * nowhere; the others return the default.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;

namespace VALLAREX.Utils.Configuration
{
    public sealed class ConfigurationManager2
    {
        private const string E_ARGUMENTNULLEXCEPTION = "argument '{name}' cannot be null";
        private const string S_NAME_PLACEHOLDER = "{name}";

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private ConfigurationManager2()
        {
        }

        // Accessors
        public static TRet GetAppSetting<TClass, TRet>(string name)
        {
            // TRet is unconstrained, so the null literal cannot convert to it and this call binds
            // to the IFormatProvider overload; the helper then substitutes the invariant culture.
            return GetAppSetting<TClass, TRet>(name, null);
        }


        public static TRet GetAppSetting<TClass, TRet>(string name, IFormatProvider provider)
        {
            if (name == null)
                throw new ArgumentNullException("name", "'null' is an invalid configuration setting name.");
            Type classType = typeof(TClass);
            Assembly classAssembly = classType.Assembly;

            // The assembly name serves twice: as the first segment of the section path and, with a
            // trailing dot, as the prefix tried in appSettings.
            string assemblyName = ConfigurationManager2.GetConfigName(classAssembly);
            string typeName = ConfigurationManager2.GetConfigName(classType);

            // Get the assembly section
            NameValueCollection assemblySection = (NameValueCollection) ConfigurationManager.GetSection(assemblyName + "/" + typeName);

            // A missing section or appSettings is replaced by an empty collection, because the
            // helper rejects null collections with ArgumentNullException; an empty collection just
            // makes that stage of the lookup miss.
            if (assemblySection == null)
                assemblySection = new NameValueCollection();
            NameValueCollection defaultSection = ConfigurationManager.AppSettings;
            if (defaultSection == null)
                defaultSection = new NameValueCollection();

            return NameValueSectionHelper.GetValue<TRet>(name, provider, assemblySection, defaultSection, assemblyName + ".");
        }

        public static TRet GetAppSetting<TClass, TRet>(string name, TRet defaultValue)
        {
            return GetAppSetting<TClass, TRet>(name, defaultValue, null);
        }

        public static TRet GetAppSetting<TClass, TRet>(string name, TRet defaultValue, IFormatProvider provider)
        {
            if (name == null)
                throw new ArgumentNullException("name", "'null' is an invalid configuration setting name.");

            Type classType = typeof(TClass);
            Assembly classAssembly = classType.Assembly;

            string assemblyName = ConfigurationManager2.GetConfigName(classAssembly);
            string typeName = ConfigurationManager2.GetConfigName(classType);

            // Get the assembly section
            NameValueCollection assemblySection = (NameValueCollection)ConfigurationManager.GetSection(assemblyName + "/" + typeName);

            if (assemblySection == null)
                assemblySection = new NameValueCollection();
            NameValueCollection defaultSection = ConfigurationManager.AppSettings;

            if (defaultSection == null)
                defaultSection = new NameValueCollection();

            return NameValueSectionHelper.GetValue<TRet>(name, defaultValue, provider, assemblySection, defaultSection, assemblyName + ".");
        }

        // Helpers
        public static string GetConfigName(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "assembly"));
            // GetCustomAttribute returns null when the attribute is absent, which selects the
            // fallback name; the attribute is single-use, so at most one can match.
            ConfigurationNameAttribute configurationNameAttribute = (ConfigurationNameAttribute)Attribute.GetCustomAttribute(assembly, typeof(ConfigurationNameAttribute));
            if (configurationNameAttribute != null)
                return configurationNameAttribute.Name;
            return assembly.GetName().Name;
        }

        public static string GetConfigName(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type", E_ARGUMENTNULLEXCEPTION.Replace(S_NAME_PLACEHOLDER, "type"));
            ConfigurationNameAttribute configurationNameAttribute = (ConfigurationNameAttribute)Attribute.GetCustomAttribute(type, typeof(ConfigurationNameAttribute));
            if (configurationNameAttribute != null)
                return configurationNameAttribute.Name;
            return type.Name;
        }
    }
}
