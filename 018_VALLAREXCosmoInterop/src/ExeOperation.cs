/*
 * Describes an operation that runs the executable at PathName with a list of typed parameters.
 * Every constructor goes through Constructor, which gives the instance its own new parameter list,
 * so ParamCount and AddParameter work right after construction. ToXml writes an exec element
 * holding the enabled attribute, a pathname child and one param child per entry. FromXml is not
 * supported.
 */
using System;

using System.ServiceModel;
using System.Xml;
using VALLAREX.Utils ;
using VALLAREX.Utils.Trace ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	[System.Serializable]
	public class ExeOperation :OperationBase
	{
		string _pathname = string.Empty;

		public ExeOperation():base()
		{
			Constructor(string.Empty);
		}
		/// <summary>
		/// Costruttore. Chiama il costruttore dell'istanza base
		/// </summary>
		public  ExeOperation(int pId, string pDescriprion , string pPathName):base(pId,pDescriprion)
		{
			Constructor(pPathName);
		}
		private void Constructor(string pPathName)
		{
			this._pathname = pPathName ;
			// Replaces whatever list the base constructor set, so every ExeOperation starts with
			// zero parameters.
			this._params = new System.Collections.ArrayList();
		}
		public override OperationType Type
		{
			get{return OperationType.Execution;}
		}

		public string PathName
		{
			get 
			{
				return _pathname ;
			}
			set 
			{
				_pathname = value;
			}
		}

		public int ParamCount
		{
			get
			{
				return _params.Count;
			}

		}

		public void AddParameter(string pName , string pType ,object pValue) 
		{
			OperationParam o = new OperationParam();
			o.ParamName = pName;
			o.ParamType = pType;
			o.ParamValue= pValue;
			_params.Add(o) ;
		}
		/// <summary>
		/// Stores the given object itself without copying, so later changes to it show up in ToXml.
		/// </summary>
		public void AddParameter(OperationParam pParameter) 
		{
			_params.Add( pParameter) ;
		}

		public OperationParam GetParameter(int pIndex) 
		{
			return (OperationParam)_params[pIndex] ;
		}

		public override OperationBase FromXml(XmlNode pNode)
		{
			throw new NotSupportedException();
		}

		public override XmlNode ToXml(XmlDocument pDoc)
		{
			using (TraceContext ctx = new TraceContext())
			{
				try
				{
					XmlNode root = pDoc.CreateElement("exec");
					
					XmlAttribute attr = pDoc.CreateAttribute("enabled");
					attr.Value = this.Enabled.ToString().ToLower() ;
					root.Attributes.Append(attr);

					XmlNode pathname = root.AppendChild(pDoc.CreateElement("pathname"));
					pathname.AppendChild(pDoc.CreateTextNode(_pathname));
			
					// Parameters are written after pathname in list order; for example, ("file",
					// "string", "a.txt") gives a param with name file, type string and text a.txt.
					// A null value gives an empty text child.
					if( _params != null) 
					for (int i = 0 ; i < _params.Count ; i++) 
					{
						OperationParam o = (OperationParam)_params[i];
						XmlElement param = pDoc.CreateElement("param") ;
				
						XmlAttribute name = pDoc.CreateAttribute("name") ;
						name.Value = o.ParamName;
						param.Attributes.Append(name) ;
				
						XmlAttribute type = pDoc.CreateAttribute("type") ;
						type.Value = o.ParamType;
						param.Attributes.Append(type) ;

						if(o.ParamValue != null) 
							param.AppendChild(pDoc.CreateTextNode(o.ParamValue.ToString()));
						else
							param.AppendChild(pDoc.CreateTextNode(""));
				
						root.AppendChild(param) ;
						
					}

					return root;
				}
				catch(Exception e)
				{
					ctx.TraceError(e);
					throw;
				}
			}
		}
	}
}
