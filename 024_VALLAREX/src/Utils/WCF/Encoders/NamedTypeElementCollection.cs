using System;
using System.Configuration;

namespace VALLAREX.Utils.WCF.Encoders
{
    /// <summary> Named type element that defines an xml element with attributes  for type and name.</summary>
    public class NamedTypeElement : ConfigurationElement
    {
        /// <summary> Gets/sets the name. </summary>
        [ConfigurationProperty("name", DefaultValue = "", IsKey = true, IsRequired = true)]
        public string Name
        {
            // "as" yields null instead of throwing if the stored value is not a string.
            get { return base["name"] as string; }
            set { base["name"] = value; }
        }

        /// <summary> Gets/sets the type. </summary>
        [ConfigurationProperty("type", DefaultValue = "", IsKey = false, IsRequired = true)]
        public string Type
        {
            get { return base["type"] as string; }
            set { base["type"] = value; }
        }

        /// <summary> Gets/sets the type instance. </summary>
        public Type TypeInstance { get; set; }

        /// <summary> Gets/sets the instance. </summary>
        public object Instance { get; set; }

        /// <summary> Creates a named type element. </summary>
        public NamedTypeElement()
        {
        }
    }

    /// <summary> An named type element collection. </summary>
    [ConfigurationCollection(typeof (NamedTypeElement))]
    public class NamedTypeElementCollection : ConfigurationElementCollection
    {
        /// <summary> Creates a new named type element. </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new NamedTypeElement();
        }

        /// <summary> Gets the element key for the given element. </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The name is the collection key, which is why the "name" attribute is marked IsKey
            // and IsRequired.
            return (element as NamedTypeElement).Name;
        }

        /// <summary> Query if this element is load completed. </summary>
        public bool IsLoadCompleted { get; set; }

        /// <summary> Gets a named type element by index. </summary>
        public NamedTypeElement this[int idx]
        {
            // Returns null if the element at this index is not a NamedTypeElement.
            get { return BaseGet(idx) as NamedTypeElement; }
        }
    }
}
