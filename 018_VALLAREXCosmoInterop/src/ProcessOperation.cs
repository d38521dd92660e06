/*
 * Describes a process step: process ID, step number, state A or C, name, the operation it wraps,
 * and optional start and end dates. ToXml writes a process element with pid, step and state
 * attributes and a name child. It adds start and end children only when those dates were set, and
 * nests the wrapped operation's own XML last. FromXml is not supported.
 */
using System;
using VALLAREX.Cosmo.Interop ;
using System.ServiceModel;
using System.Xml;
using VALLAREX.Utils ;
using VALLAREX.Utils.Trace ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	[System.Serializable]
	public class ProcessOperation :OperationBase
	{
		long _idProcess ;
		int _passo ;
		string _idstato;
		string _processName= string.Empty;
		IOperation _action ;
		//Usate dalla receive per la visualizzazione dello stato del processo sul client
		DateTime _startDate=new DateTime(1,1,1);
		DateTime _endDate=new DateTime(1,1,1);

		public ProcessOperation()
		{
		}

		/// <summary>
		/// Recupera l'id del processo
		/// </summary>
		public long ProcessID
		{
			get
			{
				return _idProcess;
			}
			set
			{
				_idProcess = value;
			}
		}
		/// <summary>
		/// Recupera il passo del processo
		/// </summary>
		public int Passo
		{
			get
			{
				return _passo;
			}
			set
			{
				_passo = value ;
			}
		}
		/// <summary>
		/// Uno stato A o C per attivo o completo
		/// </summary>
		public string IDStato
		{
			get
			{
				return _idstato;
			}
			set
			{
				// Any value other than "A" or "C", including null, is ignored without error.
				// IDStato then keeps its previous value, so it stays null until a valid state is
				// set.
				if(value != null) 
				if(value == "A" || value == "C")
					_idstato = value;
			}
		}
		/// <summary>
		/// Recupera il nome del processo
		/// </summary>
		public string Name
		{
			get
			{
				return _processName;
			}
			set
			{
				_processName = value;
			}
		}
		
		/// <summary>
		/// Restituisce l'operazione cui e' associato il processo
		/// </summary>
		public IOperation Action
		{
			get{ return _action;}
			set{_action = value;}
		}

		public override OperationType  Type
		{
			get{return OperationType.Process;}
		}

		/// <summary>
		/// For UI visualization on the client
		/// </summary>
		public DateTime StartDate
		{
			get{return _startDate;}
			set{_startDate  = value;}
		}

		/// <summary>
		/// For UI visualization on the client
		/// </summary>
		public DateTime EndDate
		{
			get{return _endDate;}
			set{_endDate  = value;}
		}

		public override OperationBase FromXml(XmlNode pNode)
		{
			throw new NotSupportedException();
		}

		public override XmlNode ToXml(XmlDocument pDoc)
		{
			XmlNode root = pDoc.CreateElement("process");
			
			XmlAttribute attr = pDoc.CreateAttribute("pid");
			attr.Value = _idProcess.ToString() ;
			root.Attributes.Append(attr);

			attr = pDoc.CreateAttribute("step");
			attr.Value = _passo.ToString() ;
			root.Attributes.Append(attr);

			attr = pDoc.CreateAttribute("state");
			attr.Value = _idstato ;
			root.Attributes.Append(attr);

			XmlNode element = root.AppendChild(pDoc.CreateElement("name")) ;
			element.AppendChild(pDoc.CreateTextNode(_processName )) ;

			// Start and end children appear only for dates that differ from the unset marker.
			if (_startDate != new DateTime(1,1,1))
			{
				element = root.AppendChild(pDoc.CreateElement("start")) ;
				attr = pDoc.CreateAttribute("type");
				attr.Value = _idstato ;
				root.Attributes.Append(attr);
			}

			if (_endDate != new DateTime(1,1,1))
			{
				element = root.AppendChild(pDoc.CreateElement("end")) ;
				attr = pDoc.CreateAttribute("type");
				attr.Value = _idstato ;
				root.Attributes.Append(attr);
			}
			
			if(_action != null) 
			{
				// The wrapped operation writes itself through IOperation.ToXml using the same
				// document, so its element becomes a child of the process element.
				root.AppendChild(_action.ToXml(pDoc));
			}
			return root;
		}


	}
}
