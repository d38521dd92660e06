/*
 * A name/value pair numbered Nr within the operation it belongs to. OperationID is fixed by the
 * constructor, while Nr, Name and Value can change; Name and Value start as null.
 */
using System;

using System.ServiceModel;
using VALLAREX.Utils ;
using VALLAREX.Utils.Trace ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	[System.Serializable]
	public class MenuOperationParameter
	{
		private int _operationid;		
		private int _nr ;
		private string _name;
		private string _value;

		public MenuOperationParameter(int pOperationID, int pNr)
		{
			_operationid = pOperationID;
			_nr = pNr ;
		}

		public int OperationID
		{
			get
			{
				return _operationid;
			}
		}

		public int Nr
		{
			get
			{
				return _nr ;
			}
			set
			{
				_nr = value;
			}
		}
		public string Name
		{
			get
			{
				return this._name ;
			}
			set
			{
				_name = value ;
			}
		}
		
		public string Value
		{
			get
			{
				return this._value ;
			}
			set
			{
				_value = value ;
			}
		}

	}
}
