/*
 * XPath and date helpers for XML. Both GetNodeSafe overloads run SelectSingleNode and throw an
 * exception with a diagnostic message when nothing matches, instead of returning null. The two
 * date methods convert between DateTime and a fixed-width text form with '-' between the date
 * parts, 'T' before the time and '.' between the time parts.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace VALLAREX.Utils
{
	/// <summary>
	/// Unsafe e Safe navigation di un documento XML
	/// </summary>
	public sealed class XMLUtils
	{
		public static XmlNode GetNodeSafe(
			System.Xml.XmlNode p_node, 
			string p_xpathexpr)
		{

			// This overload also puts the node's OuterXml into the error message.
			System.Xml.XmlNode xndummy = p_node.SelectSingleNode(p_xpathexpr);
			if (xndummy == null)
				throw new Exception("Couldn't find any result applying expression " +
					p_xpathexpr + 
					" to node " + p_node.Name + " whose content is:" + p_node.OuterXml);
			else return xndummy;
		}

		public static XmlNode GetNodeSafe(
			System.Xml.XmlNode p_node, 
			string p_xpathexpr,
			XmlNamespaceManager xmlNamespaceManager)
		{
			
			System.Xml.XmlNode xndummy = p_node.SelectSingleNode(p_xpathexpr, xmlNamespaceManager);
			if (xndummy == null)
				throw new Exception("Couldn't find any result applying expression " +
					p_xpathexpr + 
					" to node " + p_node.Name);
			else return xndummy;
		}

		public static string FromDateToXMLDate(DateTime p_date)
		{
			// Each part is padded with zeros to a fixed width, so the result always has 19
			// characters in the layout that XMLDateToDate reads.
			return p_date.Year.ToString().PadLeft(4,'0') + "-" +
				p_date.Month.ToString().PadLeft(2,'0') + "-" +
				p_date.Day.ToString().PadLeft(2,'0') + "T" +
				p_date.Hour.ToString().PadLeft(2, '0') + "." + 
				p_date.Minute.ToString().PadLeft(2,'0') + "." +
				p_date.Second.ToString().PadLeft(2,'0');
		}

		public static DateTime XMLDateToDate(string p_date)
		{
			// Reads fixed offsets 0, 5, 8, 11, 14 and 17 and ignores the separator characters. A
			// short string makes Substring throw, non-digits make int.Parse throw, and
			// out-of-range parts make the DateTime constructor throw.
			return new DateTime(int.Parse(p_date.Substring(0,4)),
				int.Parse(p_date.Substring(5,2)),
				int.Parse(p_date.Substring(8,2)),
				int.Parse(p_date.Substring(11,2)),
				int.Parse(p_date.Substring(14,2)),
				int.Parse(p_date.Substring(17,2)));
		}
	}
}
