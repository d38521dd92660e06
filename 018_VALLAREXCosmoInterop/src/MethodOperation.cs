/*
 * Describes an operation that calls the method named by ClassName and MethodName, with a list of
 * typed parameters. The constructor gives each instance its own empty list; AddParameter and
 * RemoveParameter edit it, and GetParameter and GetParameters read it. ToXml writes a method
 * element holding the enabled attribute, classname and methodname children, and one param child
 * per entry. FromXml is not supported.
 */
using System;

using System.ServiceModel;
using System.Xml;
using VALLAREX.Utils ;
using VALLAREX.Utils.Trace ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	[Serializable]
    public class MethodOperation : OperationBase
	{
#region private fields

		private string _className = string.Empty;
		private string _methodName = string.Empty;
		
        /// <summary>
        /// MethodParameters is a separate free-text setting: ToXml never writes it and writes only
        /// the entries of the parameter list.
        /// </summary>
        private string _methodParameters = string.Empty;

#endregion private fields

#region constructors

		public MethodOperation():base()
		{
            Constructor();
		}

        void Constructor()
        {
            // Replaces any list set by the base constructor, so a new MethodOperation always
            // starts with zero parameters.
            base._params =   new System.Collections.ArrayList(); 
        }

#endregion constructors





		#region properties of the operation
		public override OperationType Type
		{
			get{return OperationType.Method;}
		}

        
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        public string MethodName
        {
            get { return _methodName; }
            set { _methodName = value; }
        }

        public string MethodParameters
        {
            get
            { return _methodParameters; }
            set
            { _methodParameters = value; }
        }
#endregion



    #region operation params
    /// <summary>
        /// Aggiunge un parametro per il codice
        /// </summary>
        /// <param name="pName">Nome del parametro</param>
        /// <param name="pType">Il tipo dei arametri</param>
        /// <param name="pValue">Il valore del parametro</param>
        public void AddParameter(string pName, string pType, object pValue)
        {
            OperationParam o = new OperationParam();
            o.ParamName = pName;
            o.ParamType = pType;
            o.ParamValue = pValue;
            // The parameter is appended at the end, so its index is the previous count; duplicate
            // names are allowed.
            _params.Add(o);
        }

        public void RemoveParameter(int pIndex)
        {
            // Later parameters shift down by one; for example, removing index 0 from three
            // parameters moves the old index 1 to 0. An index outside 0..count-1 throws.
            _params.RemoveAt(pIndex);
        }
        /// <summary>
        /// Recupera un parametro dalla lista dei parametri
        /// </summary>
        /// <param name="pIndex">Indice del parametro (0=primo)</param>
        /// <returns>il parametro selezionato</returns>
        public OperationParam GetParameter(int pIndex)
        {
            // Indexes directly and casts; an out-of-range index throws rather than returning null.
            return (OperationParam)_params[pIndex];
        }

#endregion

        /// <summary>
        /// Recupera l'array dei parametri
        /// </summary>
        /// <returns>un array con la lista dei parametri</returns>
        public OperationParam[] GetParameters()
        {
            // The array is a new copy of the list slots, so changing array slots leaves the list
            // alone, but the OperationParam objects are shared.
            OperationParam[] arr = new OperationParam[_params.Count];
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = (OperationParam)_params[i];
            }
            return arr;
        }


        #region Xml

        public override OperationBase FromXml(XmlNode pNode)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Crea l'elemento &lt;method&gt; dell'xml commands.xml
        /// </summary>
        /// <param name="pDoc">Il documento interessato</param>
        /// <returns>L'elemento &lt;method&gt;</returns>
        public override XmlNode ToXml(XmlDocument pDoc)
        {
            using (TraceContext ctx = new TraceContext())
            {
                try
                {
                    // Built inside a trace context, so any failure is traced and then rethrown as
                    // is.
                    XmlNode root = pDoc.CreateElement("method");

                    XmlAttribute attr = pDoc.CreateAttribute("enabled");
                    // Enabled is lower-cased, so a value that prints as True is written as true.
                    attr.Value = this.Enabled.ToString().ToLower();
                    root.Attributes.Append(attr);

                    XmlNode className = root.AppendChild(pDoc.CreateElement("classname"));
                    className.AppendChild(pDoc.CreateTextNode(this._className));

                    XmlNode methodname = root.AppendChild(pDoc.CreateElement("methodname"));
                    methodname.AppendChild(pDoc.CreateTextNode(this._methodName));
                    
                    // Parameters follow methodname in list order. For example, ("id", "int", 3)
                    // gives a param with name id, type int and text 3, while a null value gives
                    // the same shape with an empty text child.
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
    }
	
}
