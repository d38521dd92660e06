/*
 * One named, typed value passed with a paging query, held in three public fields that the
 * constructor sets.
 */
using System;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.DataAccess.Paging
{
	[Serializable()]
	public struct PagingParameter
	{
		public SmartDbType ParameterType;
		public string ParameterName;
		public object Value;

		public PagingParameter(string pParameterName, object pValue, SmartDbType pParameterType)
		{
			ParameterName = pParameterName;
			Value =pValue;
			ParameterType = pParameterType;
		}
	}
}
