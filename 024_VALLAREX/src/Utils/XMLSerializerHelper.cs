/*
 * Round-trips objects through XML strings with XmlSerializer. Serialize writes an object using a
 * serializer built for its runtime type, and DeSerialize reads a string back as a given type. A
 * null object, or null or empty data, yields null.
 */
namespace VALLAREX.Utils
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    public static class XMLSerializerHelper
    {

        public static string Serialize(object type)
        {
            return Serialize(type, false);
        }

        public static string Serialize(object type, bool p_EntitizeNewLineHandling)
        {
            if (type == null) return null;

            XmlSerializer ser = new XmlSerializer(type.GetType());
            StringWriter writer = new StringWriter();
            XmlWriter xwriter;
            if (p_EntitizeNewLineHandling)
            {
                // Entitize writes line breaks that would otherwise be normalized as character
                // references, so they survive reading back.
                XmlWriterSettings lsettings = new XmlWriterSettings();
                lsettings.NewLineHandling = NewLineHandling.Entitize;
                xwriter = XmlWriter.Create(writer, lsettings);
            }
            else
            {
                xwriter = new XmlTextWriter(writer);
            }

           
            ser.Serialize(xwriter, type);

            return writer.ToString();
        }


        public static object DeSerialize(Type type, string data)
        {
            return DeSerialize(type, data, false);
        }
        public static object DeSerialize(Type type, string data, bool p_Normalize)
        {
            if (data == null || data == "") return null;

            XmlSerializer ser = new XmlSerializer(type);
            StringReader sreader = new StringReader(data);
            XmlTextReader reader = new XmlTextReader(sreader);
            // With no resolver, external references in the data are not fetched; normalization
            // follows the caller's flag.
            reader.XmlResolver = null;
            reader.Normalization = p_Normalize;
            return ser.Deserialize(reader);
        }
    }
}
