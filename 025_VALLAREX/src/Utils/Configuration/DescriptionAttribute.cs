/*
 * Attribute that holds one description string, set by the constructor and changeable through
 * Description. It has no AttributeUsage, so the default targets apply.
 */
using System;

namespace VALLAREX.Utils.Configuration
{
	/// <summary>
	/// Summary description for DescriptionAttribute.
	/// </summary>
	public sealed class DescriptionAttribute : Attribute
	{
		private string _sDescription;

		public DescriptionAttribute(string description)
		{
			_sDescription = description;
		}

		public string Description
		{
			get{return _sDescription;}
			set{_sDescription = value;}
		}
	}
}
