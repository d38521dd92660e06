/*
 * The XmlDocument is passed in because XmlNode instances are created through a document.
 */
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    public interface IResultXml
    {
        XmlNode GetXml(XmlDocument pDoc);
    }
}
