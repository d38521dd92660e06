using System.Configuration;

namespace VALLAREX.Utils.WCF.Encoders
{
    /// <summary> Named type declaration extension.<para>
    /// Defines a named type (e.g. compression provider) that can be loaded into a dynamically generated config section for additional compression providers. </para></summary>
    public sealed class CompressionProvidersSection : ConfigurationSection
    {
        /// <summary> Creates a compression provider section. </summary>
        public CompressionProvidersSection()
        {
        }

        /// <summary> Gets a default collection of item. </summary>
        [ConfigurationProperty("Items", IsDefaultCollection = true)]
        public NamedTypeElementCollection Items
        {
            // IsDefaultCollection lets entries appear directly inside the section element, without
            // an enclosing "Items" element.
            get { return base["Items"] as NamedTypeElementCollection; }
        }
    }
}
