/*
 * Two serializable dictionaries keyed by table name. One maps each table to a SmartWhereClause
 * filter and the other to an order-by expression string. Keys compare with
 * InvariantCultureIgnoreCase, so "Orders" and "ORDERS" are the same key and adding both throws.
 * The two-argument constructors create the dictionary with one entry.
 */
using System;
using System.Collections.Generic;

namespace VALLAREX.DataAccess.Interop
{
  [System.Serializable] 
  public class SmartWhereHashTable : Dictionary<string, SmartWhereClause>
  {
    public SmartWhereHashTable(string p_tablename, SmartWhereClause p_filterExpression)
      : base(StringComparer.InvariantCultureIgnoreCase)
    {
      this.Add(p_tablename,p_filterExpression);
    }
    /// <summary>
    /// Used by deserialization; the base Dictionary restores its entries and comparer from the
    /// serialized data.
    /// </summary>
    protected SmartWhereHashTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
    public SmartWhereHashTable(): base(StringComparer.InvariantCultureIgnoreCase) 
    {
    }
  }
  

  [System.Serializable] 
  public class SmartOrderByHashTable : Dictionary<string, string>
  {
    public SmartOrderByHashTable(string p_tablename, string p_OrderExpression)
      : base(StringComparer.InvariantCultureIgnoreCase)
    {
      this.Add(p_tablename, p_OrderExpression);
    }
    /// <summary>
    /// Same deserialization path as for SmartWhereHashTable, restoring entries and comparer.
    /// </summary>
    protected SmartOrderByHashTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
    public SmartOrderByHashTable()
      : base(StringComparer.InvariantCultureIgnoreCase)
    {
    }
  }

}
