/*
 * Attribute that can be placed on assemblies and classes. It holds a single name string, which the
 * constructor sets and Name can change later.
 */
using System;

namespace VALLAREX.Utils.Configuration
{
	/// <summary>
	/// Summary description for ConfigurationNameAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
	public sealed class ConfigurationNameAttribute : Attribute
	{
		private string _sName;

		public ConfigurationNameAttribute(string name)
		{
			_sName = name;
		}

		public string Name
		{
			get{return _sName;}
			set{_sName = value;}
		}
	}
}
