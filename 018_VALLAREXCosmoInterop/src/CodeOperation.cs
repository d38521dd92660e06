/*
 * Describes an operation that runs code identified by a label, with a list of typed parameters
 * kept in the _params list inherited from OperationBase. Callers build it with a label, add
 * parameters with AddParameter, and read them back by index or as an array. ToXml writes the
 * operation as a code element with an enabled attribute, a label child and one param child per
 * parameter, in the order they were added. FromXml returns a new instance rather than filling this
 * one.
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
	/// <summary>
	/// Incapsula un'operazione eseguibile da codice ARK
	/// </summary>
	[System.Serializable]
	public class CodeOperation :OperationBase
	{
		/// <summary>
		/// Label identifying the code to run; it stays null unless a labelled constructor or the
		/// setter supplies one.
		/// </summary>
		private string _label;
	
		public CodeOperation():base()
		{
		}
		public CodeOperation(string pLabel) : base()
		{
			Constructor(pLabel);
		}

		public CodeOperation(int pId, string pDescriprion, string pLabel):base(pId, pDescriprion)
		{
			Constructor(pLabel);
		}
		/// <summary>
		/// Shared by both labelled constructors, so the label is stored the same way whichever base
		/// constructor ran.
		/// </summary>
		private void Constructor(string pLabel)
		{
			this._label = pLabel;
		}
		public override OperationType Type
		{
			get{return OperationType.Code;}
		}
	/// <summary>
	/// L'etichetta dell'operazione (quella associata al codice)
	/// </summary>
		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label=value;
			}
		}
	/// <summary>
	/// Aggiunge un parametro per il codice
	/// </summary>
	/// <param name="pName">Nome del parametro</param>
	/// <param name="pType">Il tipo dei arametri</param>
	/// <param name="pValue">Il valore del parametro</param>
		public void AddParameter (string pName , string pType ,object pValue) 
		{
			// Wraps the three values in a new OperationParam and appends it, so the new
			// parameter's index equals the count before the call; for example, the third call
			// gives index 2. Duplicate names are kept.
			OperationParam o = new OperationParam();
			o.ParamName = pName;
			o.ParamType = pType ;
			o.ParamValue= pValue;
			_params.Add(o) ;
		}
		/// <summary>
		/// Recupera un parametro dalla lista dei parametri
		/// </summary>
		/// <param name="pIndex">Indice del parametro (0=primo)</param>
		/// <returns>il parametro selezionato</returns>
		public OperationParam GetParameter(int pIndex)
		{
			// Indexes straight into the list and casts the result; an index outside 0..count-1
			// throws instead of returning null.
			return (OperationParam)_params[pIndex] ;
		}
		/// <summary>
		/// Recupera l'array dei parametri
		/// </summary>
		/// <returns>un array con la lista dei parametri</returns>
		public OperationParam[] GetParameters()
		{
			// Copies the list slots into a new array of the same length, so replacing array slots
			// does not change the list, while the OperationParam objects themselves are shared.
			OperationParam[] arr = new OperationParam[_params.Count] ;
			for (int i =0 ; i < arr.Length;i++)
			{
				arr[i]=(OperationParam)_params[i] ;
			}
			return arr;
		}

        #region Xml

        public override OperationBase FromXml(XmlNode pNode)
        {
            using (TraceContext ctx = new TraceContext())
            {
                OperationBase ret = new CodeOperation();
                try
                {
                    XmlNodeList list = pNode.ChildNodes;
                    foreach (XmlNode node in list)
                    {
                        // Each child node overwrites Description with the whole inner XML of
                        // pNode. A node with children therefore yields that text, and a node
                        // without children leaves Description unset; the label and parameters are
                        // not read.
                        ret.Description = pNode.InnerXml;
                    }

                    return ret;
                }

                catch (Exception e)
                {
                    ctx.TraceError(e);
                    // throw; rethrows after tracing and keeps the original stack trace.
                    throw;
                }

            }
        }

        /// <summary>
        /// Crea l'elemento &lt;code&gt; dell'xml commands.xml
        /// </summary>
        /// <param name="pDoc">Il documento interessato</param>
        /// <returns>L'elemento &lt;code&gt;</returns>
        public override XmlNode ToXml(XmlDocument pDoc)
        {
            using (TraceContext ctx = new TraceContext())
            {
                try
                {
                    XmlNode root = pDoc.CreateElement("code");
                    XmlAttribute enabled = pDoc.CreateAttribute("enabled");
                    // Enabled is written lower-cased, so a value that prints as True becomes the
                    // attribute value true.
                    enabled.Value = this.Enabled.ToString().ToLower();
                    root.Attributes.Append(enabled);

                    XmlNode label = root.AppendChild(pDoc.CreateElement("label"));
                    label.AppendChild(pDoc.CreateTextNode(_label));

                    // Parameters follow the label element in list order; a parameter added as
                    // ("n", "int", 5) becomes a param element with name n, type int and text 5.
                    if (_params != null)
                        for (int i = 0; i < _params.Count; i++)
                        {
                            OperationParam o = (OperationParam)_params[i];
                            XmlElement param = pDoc.CreateElement("param");

                            XmlAttribute name = pDoc.CreateAttribute("name");
                            name.Value = o.ParamName;
                            param.Attributes.Append(name);

                            XmlAttribute type = pDoc.CreateAttribute("type");
                            type.Value = o.ParamType;
                            param.Attributes.Append(type);

                            // A null value still gets an empty text child, so every param element
                            // has the same shape.
                            if (o.ParamValue != null)
                                param.AppendChild(pDoc.CreateTextNode(o.ParamValue.ToString()));
                            else
                                param.AppendChild(pDoc.CreateTextNode(""));

                            root.AppendChild(param);

                        }

                    return root;
                }

                catch (Exception e)
                {
                    ctx.TraceError(e);
                    throw;
                }
            }
        }

        #endregion
		/// <summary>
		/// Appends the code label on a new line after the base description text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder() ;
			b.Append(base.ToString()) ;
			b.Append("\n") ;
			b.Append("Code label = ");
			b.Append(this._label);
			return b.ToString();
		}
	}
}
