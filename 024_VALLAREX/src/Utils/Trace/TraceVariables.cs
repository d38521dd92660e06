using System.Collections.Specialized;
using System.Diagnostics;

namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// This class represents a NameValueCollection
	/// indexed with the literal string of the format variables that
	/// may appear in trace messages.
	/// </summary>
	internal class TraceVariables : NameValueCollection
	{
		public TraceVariables()
		{
			//fill collection
			Add("{METHODNAME}", string.Empty);
			Add("{CLASSNAME}", string.Empty);
			Add("{ASSEMBLYNAME}", string.Empty);
			Add("{VERSION}", string.Empty);
			Add("{APPDOMAIN}", string.Empty);
			Add("{PROCESSNAME}", string.Empty);
			Add("{MACHINE}", string.Empty);
			Add("{MESSAGE}", string.Empty);
			Add("{CONTEXT}", string.Empty);
			Add("{EXCEPTION}", string.Empty);
			Add("{STACK}", string.Empty);
		}   
	}
}
