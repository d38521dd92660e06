/*
 * Holds one RitenutaAcconto entry: a code, a description and a decimal rate in Aliquota, all plain
 * get/set properties, marked serializable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for RitenutaAcconto.
	/// </summary>
	[Serializable()]
	public class RitenutaAcconto
	{
		private string _codice;
		private string _description;
		private decimal _aliquota;
		
		public string Code
		{
			get{return _codice;}
			set{_codice = value;}
		}

		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}

		public decimal Aliquota
		{
			get{ return _aliquota; }
			set{ _aliquota = value; }
		}
	}
}
