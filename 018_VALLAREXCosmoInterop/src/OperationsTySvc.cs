/*
 * Models menu operations. OperationBase keeps the shared data: id, name, description, enabled
 * flag, a list of OperationParam values, free-form extended properties, and the service,
 * application and PAC identifiers. ToWKOperation turns an operation into the plugin-side
 * WKOperation by mapping its type and converting its parameter list into a name-keyed dictionary.
 * DrillOperation and WebOperation are concrete kinds that can write themselves to XML but throw on
 * FromXml. WebOperation also keeps static lookup lists and helpers that convert navigation types
 * to and from letter codes and words.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using VALLAREX.Utils.Trace;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Only ConvertTo is overridden, and destinationType is ignored. A null value yields "(none)",
	/// and any value that is not an IOperation fails the cast with InvalidCastException.
	/// </summary>
	public class OperationTypeConverter: TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			IOperation operation = (IOperation) value; 
			if (operation != null)
				return operation.Type.ToString();
			else
				return "(none)";
		}
	}

	/// <summary>
	/// A value type kept inside an ArrayList, so each entry is boxed; changing a copy taken out of
	/// the list does not change the stored entry.
	/// </summary>
	[Serializable]
	public struct OperationParam
	{
		private string         m_ParamType;
		private string         m_ParamName;
		private object         m_ParamValue;

		/// <summary>
		/// Null fields print as empty text here, because string concatenation treats null as empty.
		/// </summary>
		public override string ToString()
		{
			return " ParamName=" + ParamName +" ParamValue=" +ParamValue +" ParamType="+ ParamType ;
		}
		public string ParamType 
		{
			get { return m_ParamType; }
			set { m_ParamType = value; }
		}

		public string ParamName 
		{
			get { return m_ParamName; }
			set { m_ParamName = value; }
		}

		public object ParamValue 
		{
			get { return m_ParamValue; }
			set { m_ParamValue = value; }
		}
	}



	[Serializable]
	public abstract class OperationBase : IOperation
	{
		public const string TYPE_CODE		= "COD";
		public const string OPETYPE_COSMO	= "CBL";

		protected int _id;
		protected string _name;
		protected string _descriprion;
		protected bool _enabled;
		protected string _key;
		protected ArrayList _params;

		/// <summary>
		/// quale servizio applicativo esegue l'azione
		/// </summary>
		[OptionalField]
		private string m_IDServizio;

		/// <summary>
		/// sotto tipo (es. jscript/vbscript x code operation) o
		/// (es modulo x execution operation) o (es method operation)
		/// </summary>
		[OptionalField]
		private string m_SubType;

		/// <summary>
		/// With OptionalField, binary deserialization of a stream that lacks these fields still
		/// succeeds and leaves them at false or null.
		/// </summary>
		[OptionalField]
		private bool m_automaticpac ;

		/// <summary>
		/// id dell'app pac
		/// </summary>
		[OptionalField]
		private string m_IDApplicativo ;

		/// <summary>
		/// id del paramento pac
		/// </summary>
		[OptionalField]
		private string m_IDPAC ;

		public abstract OperationType Type { get; }
		public abstract XmlNode ToXml(XmlDocument pDoc);
		public abstract OperationBase FromXml(XmlNode pNode);
		/// <summary>
		/// Defaults are id -1, an empty name and description, enabled, and an empty parameter list.
		/// </summary>
		public OperationBase()
		{
			_id = -1;
			_name = string.Empty;
			_descriprion = string.Empty;
			_enabled = true;
			_params = new ArrayList();
		}
		/// <summary>
		/// This overload leaves the description null, which ToString prints as 'null'.
		/// </summary>
		public OperationBase(int pId, string pName)
		{
			_id = pId;
			_name = pName;
			_enabled = true;
			_params = new ArrayList();
		}
		/// <summary>
		/// Traces the operation, then picks Name as the label; when the instance is a
		/// CodeOperation, its Label replaces Name, even when Label is null. SubType is read through
		/// OperationBase, so a WebOperation passes the base field here, not the SubType it hides.
		/// </summary>
		public Plugins.Operations.IWKOperation ToWKOperation()
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceMessage("Operation= " + this.ToString());
				string name = this.Name;

				CodeOperation co = this as CodeOperation ;
				if(co != null)
				{
					tc.TraceMessage("setting Label as name=" + co.Label);
					name = co.Label;
				}

				// Type and parameters are converted here; types with no plugin match, such as
				// Drill, become Unknown.
				return new WKOperation(pfMapType(this.Type), this.SubType, name, pfMapParams(this.Parameters));
			}
		}
		/// <summary>
		/// Writes each property as Key = 'value', with nulls shown as 'null'. It then adds the
		/// CodeOperation label when present and every parameter, boxed OperationParam entries
		/// through their own ToString. Subclasses append their fields after this text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("AutomaticPac = '{0}' ",this.AutomaticPac.ToString()));
			sb.Append(string.Format("Description = '{0}' ",(this.Description==null)?"null":this.Description));
			sb.Append(string.Format("Enabled = '{0}' ",this.Enabled.ToString()));
			sb.Append(string.Format("ID = '{0}' ",this.ID.ToString()));
			sb.Append(string.Format("IDApplicativo = '{0}' ",(this.IDApplicativo==null)?"null":this.IDApplicativo));
			sb.Append(string.Format("IDPAC = '{0}' ",(this.IDPAC==null)?"null":this.IDPAC));
			sb.Append(string.Format("IDServizio = '{0}' ",(this.IDServizio==null)?"null":this.IDServizio));
			sb.Append(string.Format("Key = '{0}' ",(this.Key==null)?"null":this.Key));
			sb.Append(string.Format("Name = '{0}' ",(this.Name==null)?"null":this.Name));
			sb.Append(string.Format("PACCodeToCheck = '{0}' ",(this.PACCodeToCheck==null)?"null":this.PACCodeToCheck));
			sb.Append(string.Format("SubType = '{0}' ",(this.SubType==null)?"null":this.SubType));
			sb.Append(string.Format("Type = '{0}' ",this.Type.ToString()));
			if(this is CodeOperation)
			{
				string lab = ((CodeOperation) this).Label;
				sb.Append(string.Format("Label = '{0}' ",(lab==null)?"null":lab));
			}
			if(this.Parameters != null)
			{
				sb.Append(string.Format("Parameters.Count = '{0}' ",this.Parameters.Count.ToString()));
				foreach(object o in this.Parameters)
				{
					if(o == null)
						sb.Append("parameter = 'null' ");
					else
						sb.Append(string.Format("parameter = '{0}' ", o.ToString()));
				}
			}
			else
				sb.Append("parameters = null ");

			return sb.ToString();
		}

		/// <summary>
		/// The field initializer runs in both constructors, so the table is never null. Callers can
		/// change its contents through ExtendedProps, but not replace it.
		/// </summary>
		private Hashtable _extendedProps = new Hashtable();

		/// <summary>
		/// Codice pac da controllare
		/// </summary>
		public string PACCodeToCheck
		{
			// Returns the three ids joined by underscores only when all are non-empty: "S1", "A2",
			// "P3" give "S1_A2_P3". If any one of them is null or empty, the result is "NA_NA_NA".
			get
			{
				if (String.IsNullOrEmpty(this.m_IDServizio)
						|| String.IsNullOrEmpty(this.m_IDApplicativo)
						|| String.IsNullOrEmpty(this.m_IDPAC))
					return "NA_NA_NA";
				return this.m_IDServizio 
					+ "_" + this.m_IDApplicativo 
					+ "_" + this.m_IDPAC;
			}
		}
		public string Key
		{
			get{ return this._key;}
			set{this._key = value;}
		}

		public string IDServizio
		{
			get
			{
				return this.m_IDServizio ;
			}
			set
			{
				this.m_IDServizio = value;
			}
		}

		public string SubType
		{
			get
			{
				return this.m_SubType ;
			}
			set
			{
				this.m_SubType = value;
			}
		}

		public bool AutomaticPac
		{
			get
			{
				return this.m_automaticpac ;
			}
			set
			{
				this.m_automaticpac = value;
			}
		}

		public string IDApplicativo
		{
			get
			{
				return this.m_IDApplicativo ;
			}
			set
			{
				this.m_IDApplicativo = value;
			}
		}

		public string IDPAC
		{
			get
			{
				return this.m_IDPAC ;
			}
			set
			{
				this.m_IDPAC = value;
			}
		}


		#region IOperation Membri di

		public bool Enabled
		{
			get
			{
				return this._enabled ;
			}
			set
			{
				this._enabled = value;
			}
		}

		/// <summary>
		/// Returns this same instance.
		/// </summary>
		public IOperation Operation
		{
			get
			{
				return this;
			}
		}

		public int ID
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		public string Description
		{
			get
			{
				return this._descriprion;
			}
			set
			{
				this._descriprion = value;
			}
		}

		/// <summary>
		/// Hands out the live list, not a copy, so callers can add or remove entries directly.
		/// </summary>
		public virtual ArrayList Parameters
		{
			get
			{
				return this._params;
			}
		}

		public virtual void AddParameter(OperationParam pOpeParam)
		{
			this._params.Add(pOpeParam);
		}

		public Hashtable ExtendedProps
		{
			get
			{
				return this._extendedProps;
			}
		}


		#endregion
		/// <summary>
		/// Builds a case-insensitive dictionary keyed by ParamName. Null entries and entries that
		/// are not OperationParam are traced and skipped, and a null list yields an empty
		/// dictionary. Dictionary.Add throws ArgumentException when two names match ignoring case,
		/// for example "Id" and "ID", and ArgumentNullException when a name is null.
		/// </summary>
		private Dictionary<string, IWKOperationParam> pfMapParams(ArrayList parameters)
		{
			using (TraceContext tc = new TraceContext())
			{
				Dictionary<string, IWKOperationParam> parametersDictionary = new Dictionary<string, IWKOperationParam>(StringComparer.InvariantCultureIgnoreCase);
				if (parameters != null)
				{
					tc.TraceMessage("parameters.count==" + parameters.Count.ToString());
					foreach (Object parameter in parameters)
					{
						if (parameter != null)
						{
							if (parameter is OperationParam)
							{
								OperationParam p = (OperationParam)parameter;
								WKOperationParam wkParam = new WKOperationParam();
								wkParam.ParamName = p.ParamName;
								wkParam.ParamType = p.ParamType;
								wkParam.ParamValue = p.ParamValue;
								parametersDictionary.Add(wkParam.ParamName, wkParam);
							}
							else
							{
								tc.TraceMessage("param is not castable to OperationParam. Type in paramter=" + parameter.GetType().FullName);
							}
						}
						else
						{
							tc.TraceMessage("param is null");
						}
					}
				}
				else
				{
					tc.TraceMessage("parameters==null");
				}
				return parametersDictionary;
			}
		}
		/// <summary>
		/// Maps only the four types with plugin equivalents; every other value yields Unknown.
		/// </summary>
		private WKOperationType pfMapType(OperationType poperationType)
		{
			switch (poperationType)
			{
				case OperationType.Code:
					return WKOperationType.Code;

				case OperationType.Execution:
					return WKOperationType.Exe;

				case OperationType.Method:
					return WKOperationType.Method;

				case OperationType.Web:
					return WKOperationType.Web;

				default:
					return WKOperationType.Unknown;
			}
		}
	}

	/// <summary>
	/// A drill operation keeps a reference file, a submenu id and a url. Its Type is Drill.
	/// </summary>
	[Serializable]
	public class DrillOperation : OperationBase
	{
		private string _xmlfile;
		private string _submenuID;

		private string _url;

		public DrillOperation()
		{
		}

		public DrillOperation(string pXmlFile)
		{
			this.Constructor(pXmlFile);
		}

		/// <summary>
		/// The second argument becomes the base Name, not Description.
		/// </summary>
		public DrillOperation(int pId, string pDescriprion, string pXmlFile) : base(pId, pDescriprion)
		{
			this.Constructor(pXmlFile);
		}

		private void Constructor(string pXmlFile)
		{
			_xmlfile = pXmlFile;
		}

		public override OperationType Type
		{
			get { return OperationType.Drill; }
		}

		/// <summary>
		/// Read-only, so it is set only by the constructors; the parameterless one leaves it null.
		/// </summary>
		public string XmlFile
		{
			get{ return _xmlfile; }
		}

		public string SubMenu
		{
			get{ return _submenuID; }
			set{ _submenuID = value; }
		}

		public string Url
		{
			get{ return _url; }
			set{ _url = value; }
		}

		public override OperationBase FromXml(XmlNode pNode)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes &lt;drill&gt;&lt;ref&gt;file&lt;/ref&gt;&lt;/drill&gt;; SubMenu and Url are not
		/// written.
		/// </summary>
		public override XmlNode ToXml(XmlDocument pDoc)
		{
			XmlNode root = pDoc.CreateElement("drill");
			XmlNode param = root.AppendChild(pDoc.CreateElement("ref"));
			param.AppendChild(pDoc.CreateTextNode(_xmlfile));
			return root;
		}

		/// <summary>
		/// Appends the submenu id on a new line after the base text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(base.ToString());
			sb.Append("\n");
			sb.Append("Submenu ID = ");
			sb.Append(_submenuID);
			return sb.ToString();
		}

	}

	[Serializable]
	public class WebOperation : OperationBase
	{
		/// <summary>
		/// Pairs a NavigationType with a letter code and a display text, as listed in Types.
		/// </summary>
		[Serializable]
		public class NavigationTypeEnum
		{
			private WebOperation.NavigationType _type;
			private string _id;
			private string _description;
			public WebOperation.NavigationType Type
			{
				get {return this._type; }
			}
			public string ID
			{
				get { return _id; }
			}
			public string Description
			{
				get { return _description; }
			}
			public NavigationTypeEnum(WebOperation.NavigationType pType, string pValue, string pText)
			{
				this._type = pType;
				this._id = pValue;
				this._description = pText;
			}
		}
		[Serializable]
		public class NavigationSubType
		{
			private string _id;
			private string _description;
			public string ID
			{
				get { return _id; }
			}
			public string Description
			{
				get { return _description; }
			}
			public NavigationSubType(string pID, string pDescription)
			{
				this._id = pID;
				this._description = pDescription;
			}
		}

		/// <summary>
		/// The references are readonly and filled once by the static constructor, but the lists
		/// behind them are List instances that callers can still change.
		/// </summary>
		public static readonly IList<NavigationTypeEnum> Types;

		public static readonly IList<NavigationSubType> Subtypes;

		private string _uri;
		private NavigationType _type;
		private string _subtype;

		/// <summary>
		/// Types lists only Default ("D") and Netup ("N"). Subtypes holds single-letter codes that
		/// SubTypeDescription matches ignoring case.
		/// </summary>
		static WebOperation()
		{
			WebOperation.Types = new List<WebOperation.NavigationTypeEnum>();
			WebOperation.Types.Add(new WebOperation.NavigationTypeEnum(WebOperation.NavigationType.Default , "D", "Default"));
			WebOperation.Types.Add(new WebOperation.NavigationTypeEnum(WebOperation.NavigationType.Netup , "N", "Netup"));

			WebOperation.Subtypes = new List<WebOperation.NavigationSubType>();
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("N", "Archivio Novità"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("V", "Visualizza Novità"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("Q", "Archivio Quesiti"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("W", "Visualizza Quesiti"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("A", "Archivio Aggiornamenti"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("D", "Archivio Documenti"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("C", "WebPublisher Area Clienti"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("L", "WebPublisher Login Clienti"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("I", "WebPublisher Amministrazione Intranet"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("E", "WebPublisher Amministrazione Extranet"));
			WebOperation.Subtypes.Add(new WebOperation.NavigationSubType("B", "WebBuilding"));
		}

		/// <summary>
		/// Every constructor funnels into Constructor with NavigationType.Default, except the
		/// overload that takes a type.
		/// </summary>
		public WebOperation()
		{
			Constructor(null, NavigationType.Default, null);
		}

		

		public WebOperation(string pUri)
		{
			Constructor(pUri, NavigationType.Default, null);
		}

		public WebOperation(int pId, string pDescriprion, string pUri) : base(pId, pDescriprion)
		{
			Constructor(pUri, NavigationType.Default, null);
		}

		public WebOperation(string pUri, NavigationType pType, string pSubType)
		{
			Constructor(pUri, pType, pSubType);
		}

		/// <summary>
		/// A null or empty uri or subtype is stored as string.Empty, so ToXml never writes null
		/// text for objects built here; the setters can still store null.
		/// </summary>
		private void Constructor(string pUri, NavigationType pType, string pSubType)
		{
			if (pUri != null && pUri != string.Empty)
				_uri = pUri; 
			else
				_uri = string.Empty;

			_type = pType;

			if (pSubType != null && pSubType != string.Empty)
				_subtype = pSubType;
			else
				_subtype = string.Empty;
		}

		public override OperationType Type
		{
			get { return OperationType.Web; }
		}

		public string Uri
		{
			get{ return _uri ; }
			set{ _uri = value; }
		}

		public NavigationType WebType
		{
			get{ return _type; }
			set{ _type = value; }
		}

		/// <summary>
		/// With new, this hides the base SubType. Code that holds an OperationBase reference, such
		/// as ToWKOperation or the base ToString, reads the separate base field instead of this
		/// one.
		/// </summary>
		public new string SubType
		{
			get{ return _subtype; }
			set{ _subtype = value; }
		}

		/// <summary>
		/// Matches case-sensitively: 'N' gives Netup, 'E' gives ExternalBrowser, and any other
		/// char, 'n' included, gives Default.
		/// </summary>
		public static NavigationType GetWebType(char pType)
		{
			if (pType == 'N')
				return WebOperation.NavigationType.Netup;
			else if (pType == 'E')
				return WebOperation.NavigationType.ExternalBrowser ;
			else
				return WebOperation.NavigationType.Default;
		}

		/// <summary>
		/// Inverse of the char overload: Default gives "D", ExternalBrowser "E", and any other
		/// value "N". Each of the three enum values survives a round trip through both methods.
		/// </summary>
		public static string GetWebType(NavigationType pType)
		{
			if (pType == NavigationType.Default)
				return "D";
			else if(pType == NavigationType.ExternalBrowser )
				return "E";
			else
				return "N";
		}

		#region SubTypeDescription

		/// <summary>
		/// Looks up a description only for Netup with a non-empty subtype, comparing upper-cased
		/// ids: subtype "q" gives "Archivio Quesiti". An unknown code or any other navigation type
		/// gives "-".
		/// </summary>
		public string SubTypeDescription
		{
			get
			{
				string result;
				if (this._type == WebOperation.NavigationType.Netup && this._subtype != null && this._subtype != string.Empty)
				{
					foreach (WebOperation.NavigationSubType current in WebOperation.Subtypes)
					{
						if (current.ID.ToUpper() == this._subtype.ToUpper())
						{
							result = current.Description;
							return result;
						}
					}
					return "-";
				}
				return "-";
			}
		}
		#endregion

		public override OperationBase FromXml(XmlNode pNode)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes &lt;link&gt; with uri, type and subtype children. The type is written as the full
		/// word from NavigationTypeString, not as the letter code used by GetWebType.
		/// </summary>
		public override XmlNode ToXml(XmlDocument pDoc)
		{
			XmlNode root = pDoc.CreateElement("link");

			XmlNode param = root.AppendChild(pDoc.CreateElement("uri"));
			param.AppendChild(pDoc.CreateTextNode(_uri));

			param = root.AppendChild(pDoc.CreateElement("type"));
			param.AppendChild(pDoc.CreateTextNode(NavigationTypeString(_type)));

			param = root.AppendChild(pDoc.CreateElement("subtype"));
			param.AppendChild(pDoc.CreateTextNode(_subtype));

			return root;
		}
		/// <summary>
		/// The default label is shared with Default, so any undefined value cast to NavigationType
		/// yields "Default".
		/// </summary>
		public static string NavigationTypeString(NavigationType pNavigationType)
		{
			switch (pNavigationType)
			{
				case NavigationType.Default :
				default :
					return "Default";
				case NavigationType.Netup :
					return "Netup";
				case NavigationType.ExternalBrowser :
					return "ExternalBrowser";
			}
		}

		/// <summary>
		/// Compares ignoring case: only "netup" in any casing gives Netup, and every other text,
		/// "ExternalBrowser" included, gives Default. A null argument throws NullReferenceException
		/// at ToUpper.
		/// </summary>
		public static NavigationType Parse(string pNavigationTypeString)
		{
			switch (pNavigationTypeString.ToUpper())
			{
				case "NETUP":
					return NavigationType.Netup;

				case "DEFAULT": 
				default :
					return NavigationType.Default;
			}
		}

		/// <summary>
		/// Appends the uri, navigation type word and subtype, each on its own line after the base
		/// text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(base.ToString());
			sb.Append("\n");
			sb.Append("URI = ");
			sb.Append(_uri);
			sb.Append("\n");
			sb.Append("Navigation Type = ");
			sb.Append(NavigationTypeString(_type));
			sb.Append("\n");
			sb.Append("Sub Type = ");
			sb.Append(_subtype);
			return sb.ToString();
		}

		/// <summary>
		/// Default is the first member (0), so an unassigned NavigationType field reads as Default.
		/// </summary>
		public enum NavigationType
		{
			Default ,
			Netup ,
			ExternalBrowser
		}
	}

}
