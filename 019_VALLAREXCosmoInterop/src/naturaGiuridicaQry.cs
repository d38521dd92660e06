/*
 * Query criteria for a legal nature: an optional Id held in a NullableInt, and a code.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	//Query (qry) x Natura Giuridica
	[Serializable()]
	public class NaturaGiuridicaQry
	{
		private NullableInt _id = new NullableInt();
		private string _code;

		public int? Id{get{return _id.Get();} set{_id.Set(value);}}
		public string Code{get{return _code;} set{_code = value;}}
	}
}
