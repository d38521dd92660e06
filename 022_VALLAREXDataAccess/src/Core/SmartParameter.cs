using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VALLAREX.DataAccess.Core
{
	/// <summary>
	/// A parameter of a SmartCommand, named without prefix (":name" in the SQL). A null Value is
	/// sent as NULL.
	/// </summary>
	public class SmartParameter
	{
		private DbParameter m_DbParameter;
		private SmartDbType m_SmartDbType = SmartDbType.String;

		internal SmartParameter(DbParameter p_DbParameter)
		{
			m_DbParameter = p_DbParameter;
		}

		internal DbParameter DbParameter
		{
			get { return m_DbParameter; }
		}

		public string ParameterName
		{
			get { return m_DbParameter.ParameterName; }
			set { m_DbParameter.ParameterName = value; }
		}

		/// <summary>
		/// SmartDbType has the numbers of DbType; Text, which DbType lacks, is sent as String.
		/// </summary>
		public SmartDbType SmartDataType
		{
			get { return m_SmartDbType; }
			set
			{
				m_SmartDbType = value;
				m_DbParameter.DbType = value == SmartDbType.Text ? DbType.String : (DbType)(int)value;
			}
		}

		public object Value
		{
			get { return m_DbParameter.Value; }
			set { m_DbParameter.Value = value ?? DBNull.Value; }
		}
	}

	/// <summary>
	/// The parameters of a SmartCommand, by position or by name.
	/// </summary>
	public class SmartParameterCollection
	{
		private DbParameterCollection m_DbParameters;
		private List<SmartParameter> m_List = new List<SmartParameter>();

		internal SmartParameterCollection(DbParameterCollection p_DbParameters)
		{
			m_DbParameters = p_DbParameters;
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		public SmartParameter this[int p_Index]
		{
			get { return m_List[p_Index]; }
		}

		public SmartParameter this[string p_ParameterName]
		{
			get
			{
				int l_Index = IndexOf(p_ParameterName);
				if (l_Index < 0)
					throw new IndexOutOfRangeException("Parameter " + p_ParameterName + " not found");
				return m_List[l_Index];
			}
		}

		public SmartParameter Add(SmartParameter p_SmartParameter)
		{
			m_DbParameters.Add(p_SmartParameter.DbParameter);
			m_List.Add(p_SmartParameter);
			return p_SmartParameter;
		}

		public void Clear()
		{
			m_DbParameters.Clear();
			m_List.Clear();
		}

		internal bool Contains(string p_ParameterName)
		{
			return IndexOf(p_ParameterName) >= 0;
		}

		internal int IndexOf(string p_ParameterName)
		{
			return m_List.FindIndex(delegate(SmartParameter p) { return string.Equals(p.ParameterName, p_ParameterName, StringComparison.OrdinalIgnoreCase); });
		}
	}
}
