/*
 * Assembly-level attribute naming a trace source. Trace.GetSourceName uses it in preference to the
 * assembly's own name.
 */
using System;

namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// Summary description for TraceSourceAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class TraceSourceAttribute : Attribute
	{
		private string _sName;

		public TraceSourceAttribute(string sName)
		{
			_sName = sName;
		}

		public string Name
		{
			get{return _sName;}
			set{_sName = value;}
		}
	}
}
