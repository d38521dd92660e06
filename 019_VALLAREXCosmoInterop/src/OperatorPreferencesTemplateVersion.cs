/*
 * Keeps an operator's list of Word template versions as an XML preference. ToXml writes each
 * TemplateVer as a "tv" element under the shared root, with name, wk, id and root id attributes.
 * FillFromXml rebuilds one TemplateVer for each child of that root. Remove, Search and
 * TemplateVerList.Find all match entries on root id together with wk.
 */
using System;
using System.Collections;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// versioni dei modelli MsWord di interesse
	/// </summary>
	[Serializable()]
	public class OperatorPreferencesTemplateVersion : OperatorPreferencesBase, IOperatorPreferences, IOperatorPreferencesRemoveValue
	{
		public const string KEY = "templateVer";
		/// <summary>
		/// Entries are kept in insertion order, and nothing prevents two entries with the same root
		/// id and wk.
		/// </summary>
		TemplateVerList _items = new TemplateVerList();

		public OperatorPreferencesTemplateVersion(string operatorUsername) : base(operatorUsername) {}
		public override string PreferenceKey
		{
			get { return KEY; }
		}
		public TemplateVerList Items
		{
			get{ return _items; }
		}

		/// <summary>
		/// Removes the first match on root id and wk, returning true when something was removed.
		/// </summary>
		public override bool Remove(object valueToRemove)
		{
			bool ret = false;
			if (valueToRemove is TemplateVer)
			{
				TemplateVer t = (TemplateVer)valueToRemove;
				TemplateVer f = this.Items.Find(t.TemplateRootId, t.TemplateWk);
				if (f != null)
				{
					this.Items.Remove(f);
					ret = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// Parsed entries are added after any already in Items, so loading the same XML twice
		/// doubles them; every child node of root becomes a TemplateVer, whatever its element name.
		/// </summary>
		public void FillFromXml(string xml)
		{
			XmlNode n = base._FillFromXml(xml);
			if (n != null)
			{
				TemplateVer tv; 
				foreach (XmlNode c in n.ChildNodes)
				{
					tv = new TemplateVer();
					tv.FillFromXml(c);
					this.Items.Add(tv);
				}
			}
		}
		public override string ToXml()
		{
			XmlNode nRoot = null;
			// Entries are written in list order; an empty list gives just the empty root element.
			XmlDocument xmlDoc = base._ToXml(out nRoot); // cciavam la root xml
			foreach (TemplateVer t in this.Items)
			{
				nRoot.AppendChild(t.ToXml(xmlDoc));
			}
			return xmlDoc.OuterXml;
		}
		public override bool IsEmpty
		{
			get
			{
				return this.Items.Count == 0;
			}
		}
		/// <summary>
		/// Returns the first entry with the given root id and wk, or null; this is the same test as
		/// Items.Find(rootId, wk).
		/// </summary>
		public static TemplateVer Search(OperatorPreferencesTemplateVersion list, int rootId, bool wk)
		{
			TemplateVer ret = null;
			foreach (TemplateVer obj in list.Items)
			{
				if (obj.TemplateRootId == rootId && obj.TemplateWk == wk)
				{
					ret = obj;
					break;
				}
			}
			return ret;
		}
		// Costanti usate per serializzare
		public const string XMLKEY_TEMPLATENAME          = "name";
		public const string XMLKEY_TEMPLATEWK            = "wk";
		public const string XMLKEY_TEMPLATEID            = "id";
		public const string XMLKEY_TEMPLATEROOTID        = "idoot";



		[Serializable()]
		public class TemplateVerList : ArrayList
		{
			public TemplateVer this[int index]
			{
				get { return (TemplateVer)base[index]; }
				set { base[index] = value; }
			}
			public TemplateVer Find(int rootId, bool wk)
			{
				TemplateVer t = null;
				foreach (TemplateVer obj in this)
				{
					if (obj.TemplateRootId == rootId && obj.TemplateWk == wk)
					{
						t = obj;
						break;
					}
				}
				return t; 
			}
			/// <summary>
			/// Matches on root id only, so when both a wk and a non-wk entry share a root id it
			/// returns whichever comes first.
			/// </summary>
			public TemplateVer Find(int rootId) 
			{
				TemplateVer t = null;
				foreach (TemplateVer obj in this)
				{
					if (obj.TemplateRootId == rootId)
					{
						t = obj;
						break;
					}
				}
				return t; 
			}
		}
		/// <summary>
		/// campo di una template ms word della quale sono di intersse e controllo le versioni esterne
		/// </summary>
		[Serializable()]
		public class TemplateVer
		{
			string _templateName;
			bool _templateWk;
			/// <summary>
			/// Id and root id stay -1 when not given, or when the XML value does not parse as an
			/// integer.
			/// </summary>
			int _templateId = -1;
			int _templateRootId = -1;
			
			private ActionEnum _action;
			public enum ActionEnum
			{
				none,
				delete,
				deleteAll,
				insertUpdate
			}

			public TemplateVer() { }
			public TemplateVer(ActionEnum action, string name, bool wk, int rootId, int id)
			{
				_action = action;
				_templateName = name;
				_templateWk = wk;
				_templateId = id;
				_templateRootId = rootId;
			}

			public ActionEnum Action
			{
				get { return _action; }
				set { _action = value; }
			}

			public string TemplateName
			{
				get { return _templateName; }
				set { _templateName = value; }
			}

			public bool TemplateWk
			{
				get { return _templateWk; }
				set { _templateWk = value; }
			}

			public int TemplateId
			{
				get { return _templateId; }
				set { _templateId = value; }
			}

			public int TemplateRootId
			{
				get { return _templateRootId; }
				set { _templateRootId = value; }
			}
			public void FillFromXml(XmlNode n)
			{
				if (n != null)
				{
					XmlAttribute a = n.Attributes[XMLKEY_TEMPLATENAME];
					if (a != null){TemplateName = a.Value;}
					a = n.Attributes[XMLKEY_TEMPLATEWK];
					// bool.Parse accepts "True" and "False" in any case, which is what ToXml
					// writes; any other text throws FormatException.
					if (a != null){TemplateWk = bool.Parse(a.Value);}
					a = n.Attributes[XMLKEY_TEMPLATEID];
					if (a != null) 
					{
						int val =  (-1);
						if (int.TryParse(a.Value, out val)){ TemplateId = val; }
					}
					a = n.Attributes[XMLKEY_TEMPLATEROOTID];
					if (a != null) 
					{
						int val = (-1);
						if (int.TryParse(a.Value, out val)){TemplateRootId = val;}
					}												
				}

			}
			/// <summary>
			/// Example: name "A", wk true, id 5 and root id 3 give a tv element with name="A",
			/// wk="True", id="5" and a root id attribute of "3", which FillFromXml reads back to
			/// the same values.
			/// </summary>
			public XmlNode ToXml(XmlDocument d)
			{
				XmlNode x = d.CreateElement("tv");
				XmlAttribute a;
				a = d.CreateAttribute(XMLKEY_TEMPLATENAME);
				a.Value = this._templateName;
				x.Attributes.Append(a);
				a = d.CreateAttribute(XMLKEY_TEMPLATEWK);
				a.Value = this._templateWk.ToString();
				x.Attributes.Append(a);
				a = d.CreateAttribute(XMLKEY_TEMPLATEID);
				a.Value = this._templateId.ToString();
				x.Attributes.Append(a);
				a = d.CreateAttribute(XMLKEY_TEMPLATEROOTID);
				a.Value = this._templateRootId.ToString();
				x.Attributes.Append(a);
				return x;
			}
		}
	}
}
