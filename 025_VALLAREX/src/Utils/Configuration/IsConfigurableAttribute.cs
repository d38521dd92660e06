/*
 * Attribute that holds one boolean flag, set by the constructor and changeable through
 * IsConfigurable. It has no AttributeUsage, so the default targets apply.
 */
using System;

namespace VALLAREX.Utils.Configuration
{
	/// <summary>
	/// Summary description for IsConfigurableAttribute.
	/// </summary>
	public sealed class IsConfigurableAttribute : Attribute
	{
		private bool _bIsConfigurable;

		public IsConfigurableAttribute(bool isConfigurable)
		{
			_bIsConfigurable = isConfigurable;
		}

		public bool IsConfigurable
		{
			get{return _bIsConfigurable;}
			set{_bIsConfigurable = value;}
		}
	}
}
