/*
 * Keeps free-form key/value pairs in a Hashtable and turns them into XML. The static GetXml builds
 * one "ExtendedProp" element with a "prop" child per key. Each value becomes either its own
 * IResultXml output or an "object" element carrying the runtime type name. The instance GetXml
 * simply hands itself to the static one. Two lookup helpers return null, or a caller-supplied
 * default, for keys that are not in the table.
 */
using System;
using System.Collections;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Implementa le chiamate previste tramite interfaccia IExtendedPropsEx
	/// </summary>
    [Serializable()]
	public abstract class ExtendedProp: IExtendedPropsEx, IResultXml
	{
		#region campi privati (Extended)
		/// <summary>
		/// hashtable per campi custom
		/// </summary>
		private Hashtable _extProperties = new Hashtable();
        /// <summary>
        /// Element name of the root node that the static GetXml creates.
        /// </summary>
        public const string XML_ROOT = "ExtendedProp";
		#endregion campi privati (Extended)

		#region costruttori
		/// <summary>
		/// default constructor
		/// </summary>
		protected ExtendedProp()
		{
		}
		#endregion costruttori

		#region Proprietà Extended
		/// <summary>
		/// interfaccia per gestione estesa
		/// </summary>
		public Hashtable ExtendedProperties
		{
			get
			{
				// This hands out the field itself, so callers add and remove entries on the same
				// table that GetXml and the lookup helpers read.
				return _extProperties;
			}
		}

        #region IResultXml Members

        public XmlNode GetXml(XmlDocument d)
        {
            // Delegates to the static overload with this object as the property source.
            return GetXml(d, this);
        }

        /// <summary>
        /// Works on any IExtendedProps, so callers can serialize a property bag without being an
        /// ExtendedProp; the caller's document only creates the nodes, and the returned root is not
        /// attached to it.
        /// </summary>
        public static XmlNode GetXml(XmlDocument d, IExtendedProps ext)
        {
            // prepara dom e nodi principali
            XmlNode root = d.CreateElement(XML_ROOT);

            foreach (object key in ext.ExtendedProperties.Keys)
            {
                // A null value gets no object child, as it has no type.
                object obj = ext.ExtendedProperties[key];
                // The prop element and its key attribute are attached before the value is
                // inspected, so a null value still yields an empty element such as <prop
                // key="x"/>.
                XmlNode prop = d.CreateElement("prop");
                System.Xml.XmlAttribute xmlAttr1 = d.CreateAttribute("key");
                xmlAttr1.Value = key.ToString();
                prop.Attributes.Append(xmlAttr1);
                root.AppendChild(prop);

                // This is tested first, so a value that serializes itself, such as a nested
                // ExtendedProp, is embedded as its own XML instead of the generic object element.
                if (obj is IResultXml)
                {
                    prop.AppendChild(((IResultXml)obj).GetXml(d));
                }
                else if (obj != null)
                {
                    XmlNode o = d.CreateElement("object");
                    System.Xml.XmlAttribute xmlAttr2 = d.CreateAttribute("type");
                    // Type.ToString gives the full type name, e.g. "System.Int32" for an int
                    // value.
                    xmlAttr2.Value = obj.GetType().ToString();
                    o.Attributes.Append(xmlAttr2);
                    prop.AppendChild(o);

                    // Only primitives and strings get a value attribute. A decimal 1.5 or a
                    // DateTime, which are not primitive, yields only type="System.Decimal" or
                    // type="System.DateTime".
                    if (obj.GetType().IsPrimitive || obj is string)
                    {
                        System.Xml.XmlAttribute xmlAttr3 = d.CreateAttribute("value");
                        xmlAttr3.Value = obj.ToString();
                        o.Attributes.Append(xmlAttr3);
                        prop.AppendChild(o);
                    }
                }
            }
            return root;
        }

        #endregion

        #endregion Proprietà Extended
        #region gestione/accesso alle proprietà estese
        /// <summary>
        /// safe-get per extended-property (null se la chiave non esiste)
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object ExtendedPropertiesSafeGet(object key)
        {
            // A key that is present but maps to null also returns null, so this method cannot tell
            // a stored null from a missing key.
            if (_extProperties.ContainsKey(key))
            {
                return _extProperties[key];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// get generico per extended-property
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object ExtendedPropertiesDefaultGet(object key, object defaultValue)
        {
            // The default is used only when the key is absent; a key stored with a null value
            // returns null, not defaultValue.
            if (_extProperties.ContainsKey(key))
            {
                return _extProperties[key];
            }
            else
            {
                return defaultValue;
            }
        }
        #endregion gestione/accesso alle proprietà estese
	}
}
