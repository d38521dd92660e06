/*
 * Attribute storing one string given to its constructor, exposed read-write as Values.
 */
using System;



namespace VALLAREX.Utils.Configuration
{
		public sealed class ValuesAttribute: Attribute 
		{
			private string _sValues;
			//constructor
			public ValuesAttribute(string values) 
			{
				_sValues = values;
			}
	
			//properties
			public string Values 
			{
				get {return _sValues;}
				set {_sValues = value;}
			}
		}
}
