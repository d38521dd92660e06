using System;

namespace VALLAREX.Utils.Configuration
{
    /*		
     * MetaData Usage: Attribute
     *      Valid On: Assembly, Class
     * Multi-Use Valid: false
     */
    /**
     * @Description: class who permits to add in Class o Assembly the TAG with purpose to have a self-standing to set the configuration
     * @Annotation: annotation specified class
     * */
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public sealed class ConfigurationNameAttribute : Attribute
    {
        /// <summary>
        /// With this attribute on an assembly or a class, its name replaces the default one used to
        /// build configuration section and key names.
        /// </summary>
        private string _sName;
        //constructor
        public ConfigurationNameAttribute(string name)
        {
            //do not call the Name setter from constructor.
            _sName = name;
        }

        //properties
        public string Name
        {
            get { return _sName; }
            set { _sName = value; }
        }
    }
}
