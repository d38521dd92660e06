/*
 * Base for per-operator preference objects that are saved as XML under a single "root" element.
 * Subclasses supply PreferenceKey, IsEmpty and ToXml. They build their XML by calling _ToXml and
 * appending to the root node it returns. They read it back by overriding FillFromXml and calling
 * _FillFromXml.
 */
using System;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public abstract class OperatorPreferencesBase : IOperatorPreferencesRemoveValue, IOperatorPreferences
	{
		public const string XMLKEY_ROOT                  = "root";
		public const string SPEC_VALUE_FOR_NULL          = "UNIQUE";
		public const string CODE_VALUE_FOR_NULL          = "";
		/// <summary>
		/// _prefSpec starts as "UNIQUE" and has no setter here, so only subclasses can change it.
		/// </summary>
		protected string _prefSpec = SPEC_VALUE_FOR_NULL;
		protected string _prefCod = CODE_VALUE_FOR_NULL;
		
		private string _operatorUsername;

		public OperatorPreferencesBase(string operatorUsername)
		{
			_operatorUsername = operatorUsername;
		}
		public virtual string PreferenceSpec
		{
			get{ return _prefSpec; }
		}
		public virtual string PreferenceCod
		{
			get { return _prefCod; }
			set { _prefCod = value; }
		}
		public abstract string PreferenceKey { get; }
		/// <summary>
		/// Returns a new document whose only child is the root element; nroot is that element,
		/// ready for attributes or children.
		/// </summary>
		protected XmlDocument _ToXml(out XmlNode nroot)
		{
			XmlDocument xmlDoc = new XmlDocument();
			nroot = xmlDoc.CreateElement(XMLKEY_ROOT);
			xmlDoc.AppendChild(nroot);
			return xmlDoc;
		}
		public abstract string ToXml();
		/// <summary>
		/// Throws XmlException on malformed text, and returns null when the top element is not
		/// named "root".
		/// </summary>
		protected XmlNode _FillFromXml(string xml)
		{
			XmlDocument d = new XmlDocument();
			d.LoadXml(xml);
			return d.SelectSingleNode(XMLKEY_ROOT);
		}
		public string OperatorUsername
		{
			get { return _operatorUsername; }
		}
		public abstract bool IsEmpty { get; }
		public virtual bool Remove(object valueToRemove)
		{
			return false;
		}
		public virtual void FillFromXml(string xml)
		{
		}

	}
}
