/*
 * Describes an operation addressed to Cosmo through six string settings (Chiave, Group, TabGroup,
 * Module, Application, Params), all starting empty. ToXml writes it as a cosmo element with an
 * enabled attribute and one child element per setting. FromXml is not supported, so conversion
 * runs only toward XML. ToString lists the same settings after the base text.
 */
using System;

using System.Text;
using System.ServiceModel;
using System.Xml;
using VALLAREX.Utils ;
using VALLAREX.Utils.Trace ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	[System.Serializable]
	public class CosmoOperation :OperationBase
	{
		/// <summary>
		/// The fields start as empty strings, so an operation with nothing set still produces an
		/// element for every setting.
		/// </summary>
		string _chiave = string.Empty ;
		string _group = string.Empty ;
		string _tabgroup = string.Empty;
		string _module =string.Empty;
		string _application = string.Empty;
		string _cosmoParams=string.Empty ;
	
		public CosmoOperation():base()
		{
			
		}
		#region properties of the operation
		public override OperationType Type
		{
			get{return OperationType.Cosmo;}
		}


		public string Chiave
		{
			get
			{
				return _chiave ;
			}
			set
			{
				_chiave = value;
			}
		}
		public string Group 
		{
			get
			{
				return _group ;
			}
			set
			{
				_group = value;
			}
		}
		public string TabGroup 
		{
			get
			{
				return _tabgroup ;
			}
			set
			{
				_tabgroup = value;
			}
		}
		public string Module 
		{
			get
			{
				return _module ;
			}
			set
			{
				_module = value;
			}
		}
		public string Application 
		{
			get
			{
				return _application ;
			}
			set
			{
				_application = value;
			}
		}
		public string Params 
		{
			get
			{
				return _cosmoParams ;
			}
			set
			{
				_cosmoParams = value;
			}
		}


		#endregion

		#region Xml

		public override OperationBase FromXml(XmlNode pNode)
		{
			// Always throws NotSupportedException; no CosmoOperation is rebuilt from XML here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Crea l'elemento &lt;cosmo&gt; dell'xml commands.xml
		/// </summary>
		/// <param name="pDoc">Il documento interessato</param>
		/// <returns>L'elemento &lt;cosmo&gt;</returns>
		public override XmlNode ToXml(XmlDocument pDoc)
		{
			// Unlike the code, exec and method operations, this element is built without a trace
			// context, so any exception propagates without being traced here.
			XmlNode root = pDoc.CreateElement("cosmo");
			
			XmlAttribute attr = pDoc.CreateAttribute("enabled");
			attr.Value = this.Enabled.ToString().ToLower() ;
			root.Attributes.Append(attr);

			// Element names are Italian and differ from the property names: Group goes to gruppo,
			// TabGroup to tabgruppo, Module to modulo, Application to programma and Params to
			// param. The child order is fixed as written here.
			XmlNode element = root.AppendChild(pDoc.CreateElement("chiave")) ;
			element.AppendChild(pDoc.CreateTextNode(this._chiave)) ;

			element = root.AppendChild(pDoc.CreateElement("gruppo")) ;
			element.AppendChild(pDoc.CreateTextNode(this._group)) ;

			element = root.AppendChild(pDoc.CreateElement("tabgruppo")) ;
			element.AppendChild(pDoc.CreateTextNode(this._tabgroup)) ;

			element = root.AppendChild(pDoc.CreateElement("modulo")) ;
			element.AppendChild(pDoc.CreateTextNode(this._module)) ;

			element = root.AppendChild(pDoc.CreateElement("programma")) ;
			element.AppendChild(pDoc.CreateTextNode(this._application)) ;

			element = root.AppendChild(pDoc.CreateElement("param")) ;
			element.AppendChild(pDoc.CreateTextNode(this._cosmoParams)) ;
			return root;
		}
		#endregion
		public override string ToString()
		{
			StringBuilder b = new StringBuilder() ;
			b.Append(base.ToString()) ;
			b.Append("\n") ;
			// Lists the settings in a different order from ToXml, with Application before module.
			b.Append("Key = ") ;b.Append(this._chiave);b.Append("\n") ;
			b.Append("group = ") ;b.Append(this._group) ;b.Append("\n") ;
			b.Append("Tabgroup = ") ; b.Append(this._tabgroup);b.Append("\n") ;
			b.Append("Application = ") ; b.Append(this._application);b.Append("\n") ;
			b.Append("module = ") ; b.Append(this._module);b.Append("\n") ;
			b.Append("params = ") ; b.Append(this._cosmoParams);
			return b.ToString();
		}
	}
}
