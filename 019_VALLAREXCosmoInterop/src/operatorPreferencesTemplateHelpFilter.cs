/*
 * Stores an operator's "only active" filter for template online help as one boolean attribute on
 * the XML root, defaulting to true. FillFromXml and ToXml round-trip that attribute through
 * XMLHelper. IsEmpty is always false, so this preference always counts as having content. Search
 * looks up a template version entry in a OperatorPreferencesTemplateVersion list.
 */
using System;
using System.Xml;
using static VALLAREX.Cosmo.Interop.StudioClassesUtils;


namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// filtri per l'help on line dei modelli
	/// </summary>
	[Serializable()]
	public class OperatorPreferencesTemplateHelpFilter : OperatorPreferencesBase, IOperatorPreferences
	{
		public const string KEY                         = "tempHelpFilter";
		public const string XMLKEY_VALIDITY_ONLYACTIVE  = "active";
		bool _validityOnlyActive = ACTIVE_DEFAULT;
		public const bool   ACTIVE_DEFAULT              = true;

		public OperatorPreferencesTemplateHelpFilter(string operatorUsername) : base(operatorUsername) { }
		
		public override string PreferenceKey
		{
			get { return KEY; }
		}
		public bool ValidityOnlyActive
		{
			get { return _validityOnlyActive; }
			set { _validityOnlyActive = value; }
		}
		// ------------------------ Xml
		
		public override void FillFromXml(string xml)
		{
			XmlNode n = base._FillFromXml(xml);
			if (n != null)
			{
				// A missing attribute resets the flag to true; when the XML has no root element,
				// the current value is left unchanged.
				string read = XMLHelper.AttributeValueGet(n, XMLKEY_VALIDITY_ONLYACTIVE);
				if (read != null) 
				{
					this._validityOnlyActive = XMLHelper.AttributeBoolRead(read, ACTIVE_DEFAULT);
				}
				else
				{
					this._validityOnlyActive = ACTIVE_DEFAULT;
				}
			}
		}
		public override string ToXml()
		{
			XmlNode nRoot = null;
			XmlDocument xmlDoc = base._ToXml(out nRoot); // ccio la root xml
			XMLHelper.AttributeAppend(xmlDoc, nRoot, XMLKEY_VALIDITY_ONLYACTIVE, XMLHelper.AttributeBoolWrite(this._validityOnlyActive));
			return xmlDoc.OuterXml;
		}

		public override bool IsEmpty
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Returns the first entry matching both root id and wk, or null; this is the same test as
		/// OperatorPreferencesTemplateVersion.Search.
		/// </summary>
		public static OperatorPreferencesTemplateVersion.TemplateVer Search(OperatorPreferencesTemplateVersion list, int rootId, bool wk)
		{
			OperatorPreferencesTemplateVersion.TemplateVer ret = null;
			foreach (OperatorPreferencesTemplateVersion.TemplateVer obj in list.Items)
			{
				if (obj.TemplateRootId == rootId && obj.TemplateWk == wk)
				{
					ret = obj;
					break;
				}
			}
			return ret;
		}

	}
}
