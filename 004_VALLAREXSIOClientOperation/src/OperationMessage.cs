/*
 * Holds an operation's name and its named parameters in a hashtable keyed by name. Adding a name
 * again replaces its earlier parameter, unknown names look up as null, and GetParameters returns
 * null rather than an empty array when nothing was added.
 */
using System.Collections;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione di riepilogo per OperationMessage.
	/// </summary>
	public class OperationMessage : IOperationMessage
	{
		private Hashtable _params = new Hashtable();
		private string _name;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public IOperationParameter GetParameter(string pName)
		{
			IOperationParameter op = (IOperationParameter) _params[pName];
			return op;
		}

		/// <summary>
		/// Order follows the hashtable's key enumeration, not the order of adding.
		/// </summary>
		public IOperationParameter[] GetParameters()
		{
			IOperationParameter[] ops = null;
			if(_params.Count > 0)
			{
				ops = new IOperationParameter[_params.Count];
				int i = 0;
				foreach(object o in _params.Keys)
				{
					ops[i] = (IOperationParameter) _params[o];
					i++;
				}
			}
			return ops;
		}

		public void AddParameter(string pName, object pValue, object pContainer)
		{
			IOperationParameter op = new OperationParameter();
			op.Name = pName;
			op.Value = pValue;
			if(pContainer != null) op.Container = pContainer;
			// The check keeps Hashtable.Add from throwing on a name already present; that case
			// replaces the parameter instead.
			if(_params[pName] == null)
			{
				_params.Add(pName, op);
			}
			else
			{
				_params[pName] = op;
			}
		}

		public void AddParameter(string pName, object pValue)
		{
			AddParameter(pName, pValue, null);
		}

		public void ClearParameters()
		{
			_params.Clear();
		}

		public override string ToString()
		{
			IOperationParameter[] ps = GetParameters();
			OperationParameter op = null;
			string s = "";
			// The null test covers a message with no parameters, which yields an empty string;
			// each parameter adds one "name value" line.
			for(int i = 0; ps != null && i < ps.Length; i++)
			{
				op = (OperationParameter) ps[i];
				s += op.Name + " " + op.Value + "\n";
			}
			return s;
		}
	}
}
