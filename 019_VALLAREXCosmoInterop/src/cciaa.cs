/*
 * Holds a Cciaa entry made of a code and its description, both plain get/set strings, marked
 * serializable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for Cciaa.
	/// </summary>
	[Serializable()]
	public class Cciaa
	{
		private string _code;
		private string _description;
		public string Code
		{
			get{return _code;}
			set{_code = value;}
		}

		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}
	}
}
