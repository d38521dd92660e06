/*
 * Attribute holding one free-text description, set in the constructor and replaceable through
 * Description; without AttributeUsage it may go on any target.
 */
using System;

namespace VALLAREX.Utils.Configuration
{
		public sealed class DescriptionAttribute: Attribute 
		{
			private string _sDescription;
			//constructor
			public DescriptionAttribute(string description) 
			{
				_sDescription = description;
			}
	
			//properties
			public string Description 
			{
				get {return _sDescription;}
				set {_sDescription = value;}
			}
		}
}
