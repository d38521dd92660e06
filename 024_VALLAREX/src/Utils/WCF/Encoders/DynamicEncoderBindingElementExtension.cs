using System;
using System.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Xml;
using Microsoft.Services.MidaContexts;
using System.Reflection;

namespace VALLAREX.Utils.WCF.Encoders
{
    /// <summary> BindingElementExtensionElement that describes a dynamic encodings binding element extension. </summary>
    public class DynamicEncoderBindingElementExtension : BindingElementExtensionElement
    {
        /// <summary>Class name.</summary>
        public const string CLASSNAME = "DynamicEncoderBindingElementExtension";

        private const string ProvidersName = "providers";
        private const string AlgorithmsName = "algorithms";
        private const string LevelsName = "levels";

        [ThreadStatic]
        private static IAssemblyContext _assemblyContext;

        private static IAssemblyContext AssemblyContext
        {
            get { return _assemblyContext ?? (_assemblyContext = Microsoft.Services.MidaContexts.AssemblyContext.GetCtxAssembly(Assembly.GetCallingAssembly())); }
        }

        /// <summary> Creates a binding element extension that is able to expose a custom binding element that supports configurable dynamic encoding. </summary>
        public DynamicEncoderBindingElementExtension()
        {
        }

        /// <summary> Gets the type of binding element to enable to use dynamic encoding.</summary>
        public override Type BindingElementType
        {
            // The configuration system uses this type to know which binding element the extension
            // produces.
            get { return typeof (DynamicEncoderMessageBindingElement); }
        }

        /// <summary> Gets/sets the providers on which compression providers are plugged in, separated by '_'.</summary>
        [ConfigurationProperty(ProvidersName, DefaultValue = "CLR")]
        public string Providers
        {
            get { return (string)base[ProvidersName]; }
            set { base[ProvidersName] = value; }
        }

        /// <summary>Gets or sets the compression algorithms to use.</summary>
        [ConfigurationProperty(AlgorithmsName, DefaultValue = CompressionAlgorithm.All)]
        public CompressionAlgorithm Algorithms
        {
            get { return (CompressionAlgorithm) base[AlgorithmsName]; }
            set { base[AlgorithmsName] = value; }
        }

        /// <summary>Gets or sets the compression levels to use.</summary>
        [ConfigurationProperty(LevelsName, DefaultValue = CompressionLevel.All)]
        public CompressionLevel Levels
        {
            get { return (CompressionLevel) base[LevelsName]; }
            set { base[LevelsName] = value; }
        }

        /// <summary>Gets or sets the default message encoding element.</summary>
        [ConfigurationProperty("defaultMessageEncoding", DefaultValue = "textMessageEncoding")]
        public string DefaultMessageEncoding
        {
            get { return (string) base["defaultMessageEncoding"]; }
            set { base["defaultMessageEncoding"] = value; }
        }

        /// <summary>Gets or sets the binary message encoding element.</summary>
        [ConfigurationProperty("BinaryMessageEncoding", DefaultValue = null)]
        public BinaryMessageEncodingElement BinaryMessageEncoding
        {
            get { return (BinaryMessageEncodingElement) base["BinaryMessageEncoding"]; }
            set { base["BinaryMessageEncoding"] = value; }
        }

        /// <summary>Gets or sets the text message encoding element.</summary>
        [ConfigurationProperty("TextMessageEncoding", DefaultValue = null)]
        public TextMessageEncodingElement TextMessageEncoding
        {
            get { return (TextMessageEncodingElement) base["TextMessageEncoding"]; }
            set { base["TextMessageEncoding"] = value; }
        }

        /// <summary>Gets or sets the MTOM message encoding element.</summary>
        [ConfigurationProperty("MtomMessageEncoding", DefaultValue = null)]
        public MtomMessageEncodingElement MtomMessageEncoding
        {
            get { return (MtomMessageEncodingElement) base["MtomMessageEncoding"]; }
            set { base["MtomMessageEncoding"] = value; }
        }

        /// <summary> Determines whether the element is recognized. </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Every unrecognized attribute is accepted and ignored, so the configuration loader
            // never raises an error for one.
            return true;
        }

        /// <summary> Determines whether the encountered element was recognized. </summary>
        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            // Every unrecognized child element is accepted, so loading never fails on an unknown
            // element.
            return true;
        }

        /// <summary> Creates a binding element using the actual configuration data. </summary>
        protected override BindingElement CreateBindingElement()
        {
            DynamicEncoderMessageBindingElement del = new DynamicEncoderMessageBindingElement();
            // The new element gets the same settings that ApplyConfiguration copies onto any
            // existing element.
            this.ApplyConfiguration(del);
            return del;
        }

        /// <summary> Applies the actual configuration to a binding element. </summary>
        public override void ApplyConfiguration(BindingElement bindingElement)
        {
            // The base call copies the common binding settings before the dynamic-encoding values
            // are set.
            base.ApplyConfiguration(bindingElement);
            DynamicEncoderMessageBindingElement deb = (DynamicEncoderMessageBindingElement) bindingElement;
            deb.DefaultMessageEncoding = this.DefaultMessageEncoding;
            // This walks all declared properties. Only those whose value is a
            // BindingElementExtensionElement, such as the binary, text and MTOM encoding elements,
            // become inner encoders.
            PropertyInformationCollection properties = this.ElementInformation.Properties;
            foreach (object property in properties)
            {
                PropertyInformation information = property as PropertyInformation;
                if (information != null)
                {
                    BindingElementExtensionElement value = information.Value as BindingElementExtensionElement;
                    if (value != null)
                    {
                        // CreateBindingElement is protected on extension elements, so it is
                        // reached through reflection. The declared property type must expose it as
                        // a non-public instance method.
                        MethodInfo method = information.Type.GetMethod("CreateBindingElement", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod);
                        MessageEncodingBindingElement innerElement = method.Invoke(value, null) as MessageEncodingBindingElement;
                        value.ApplyConfiguration(innerElement);
                        // Each inner encoder is keyed by its configuration property name, e.g.
                        // "BinaryMessageEncoding".
                        deb.InnerBindingElements.Add(information.Name, innerElement);
                    }
                }
            }
            // Providers, algorithms and levels are copied as configured, or as their defaults
            // "CLR", All and All.
            deb.Providers   = this.Providers;
            deb.Algorithms  = this.Algorithms;
            deb.Levels      = this.Levels;
        }
    }
}
