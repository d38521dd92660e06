/*
 * Holds one filter condition, made of a field name, an operator and a value, and maps operators to
 * SQL text. String values have their single quotes doubled so they can sit inside a single-quoted
 * SQL literal. The doubling happens in both the constructor and the Value setter, on every set, so
 * setting an already escaped string doubles its quotes again.
 */
using System;

namespace VALLAREX.DataAccess.Interop
{
    public struct FilterStruct
    {
      public FilterStruct(string p_FieldName, SQLOperatorEnum p_SQLOperator, object p_value)
      {
        this.FieldName = p_FieldName;
        this.SQLOperator = p_SQLOperator;
        this.m_value = p_value is string ? ((string)p_value).Replace("'", "''") : p_value;
      }
      public string FieldName;
      public SQLOperatorEnum SQLOperator;
      object m_value;
      public object Value
      {
        get { return m_value; }
        set 
        { 
          m_value = value;
          if (m_value is string) 
            m_value = ((string)m_value).Replace("'", "''"); //s_quo text delimiter
        }
      }
			/// <summary>
			/// like is padded with spaces because, unlike the symbolic operators, it needs
			/// whitespace to separate it from the field and value. Any other enum value throws.
			/// </summary>
			public static string FromSQLOperatorEnumToSQLOperatorString(SQLOperatorEnum p_op) 
			{ 
				switch (p_op) 
				{ 
					case SQLOperatorEnum.equal			: return "="; 
					case SQLOperatorEnum.greater		: return ">"; 
					case SQLOperatorEnum.greaterorequal	: return ">="; 
					case SQLOperatorEnum.less			: return "<"; 
					case SQLOperatorEnum.lessorequal	: return "<="; 
					case SQLOperatorEnum.like			: return " like "; 
					default: throw new Exception("Unknown operator" + p_op); 
				} 
			}
    }
}
