/*
 * Holds one legal nature entry for display: a numeric Id, a code and a description, each a plain
 * get/set property, marked serializable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// classe per visualizzare il campo Natura Giuridica
	/// </summary>
	[Serializable()]
	public class NaturaGiuridica
	{
		private int _id ;
		private string _code;
		private string _description;

		public int Id
		{
			get{return _id;}
			set{_id = value;}
		}
		public string Code
		{
			get{return _code;}
			set{_code = value;}
		}
		public string Description
		{
			get{return _description;}
			set{_description = value;}
		}
	}
}
