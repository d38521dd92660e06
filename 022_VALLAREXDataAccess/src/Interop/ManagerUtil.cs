/*
 * Checks that every table named as a key in a filter or order-by collection exists in a SmartDS.
 * If one is missing, it throws SmartDSException with code Internal, naming the first missing
 * table. A null collection passes without any check.
 */
using System.Collections.Generic;
using VALLAREX.DataAccess.Interop.SmartDataSet;
using VALLAREX.DataAccess.Core;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop
{
    public class ManagerUtil
    {
        #region Constructor

        private ManagerUtil()
        {
        }

        #endregion

			public static void CheckFilters(SmartWhereHashTable p_query, SmartDS p_ds) 
			{
				if (p_query == null) 
					return;// we dont need to do

				string err = "";

				if(!pf_check(p_query.Keys, p_ds, ref err))
					throw new SmartDSException(SmartDSErrorCodes.Internal, "Tabella "+err+" dichiarata nella clausola di filtro, non trovata nel Dataset");

			}

			public static void CheckOrdersBy(SmartOrderByHashTable p_order, SmartDS p_ds) 
			{
				if (p_order == null) 
					return;// we dont need to do

				string err = "";

				if(!pf_check(p_order.Keys, p_ds, ref err))
					throw new SmartDSException(SmartDSErrorCodes.Internal, "Tabella "+err+" dichiarata nella clausola di orderby , non trovata nel Dataset");

			}
			
			/// <summary>
			/// Returns false at the first key with no matching table in p_ds.Tables and reports
			/// that key through p_tablename. An empty collection returns true and leaves
			/// p_tablename unchanged.
			/// </summary>
			static bool pf_check(System.Collections.ICollection p_keys, SmartDS p_ds, ref string p_tablename)
			{
				
				foreach (string tabohashtable in p_keys)
				{
					if (p_ds.Tables[tabohashtable] == null)
					{
						p_tablename = tabohashtable;
						return false;
					}
				}
				return true;
			}
	}
}
