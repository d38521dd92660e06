/*
 * Builds a CustomerQuery for the caller's session from the current SmartContext and, when given,
 * one customer's subject type and code. The culture and operator details come from the context's
 * ExtendedInfo table. A single-customer filter is added only when both identifying fields are set,
 * and each step is traced.
 */
using System;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    public static class Helper
    {
        /// <summary>
        /// pQueryParam must not be null, because its ToString is called for the first trace
        /// message.
        /// </summary>
        public static CustomerQuery FromSingleCustomerToCustomerQuery(Customer pQueryParam)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                lTraceContext.TraceMessage("pQueryParam=" + pQueryParam.ToString());
                CustomerQuery lCustomerQuery = new CustomerQuery();
                
                lTraceContext.TraceMessage("Getting SmartContext");
                SmartContext lSmartContext = SmartContext.GetSmartContext();
                lTraceContext.TraceMessage("SmartContext acquired");

                lCustomerQuery.UICulture = lSmartContext.UICulture;
                lTraceContext.TraceMessage("done lCustomerQuery.UICulture = lSmartContext.UICulture = "
                                           + (lCustomerQuery.UICulture == null ? "NULL" : lCustomerQuery.UICulture));

                // Both checks throw before any value is copied, so a context without extended
                // info, or without an "Id" entry, never yields a query.
                if (lSmartContext.ExtendedInfo == null)
                {
                    throw new Exception("lSmartContext.ExtendedInfo==null");
                }

                //il valore Id potrebbe mancare
                object lO = lSmartContext.ExtendedInfo["Id"];
                if (lO == null)
                {
                    
                    throw new Exception("lSmartContext.ExtendedInfo[SmartContext.WELLKNOWNEXTENDEDINFO_ID] returned null");
                }
                // The cast needs "Id" to hold a boxed int, or it throws. "UserName" and "IdStudio"
                // are read with as, so a missing or non-string entry leaves them null instead of
                // throwing.
                lCustomerQuery.UserID = (int)lSmartContext.ExtendedInfo["Id"];
                lCustomerQuery.OperatorCode = lSmartContext.ExtendedInfo["UserName"] as string;
                lCustomerQuery.IdStudio = lSmartContext.ExtendedInfo["IdStudio"] as string;
                
                lTraceContext.TraceMessage("OperatorCode=" + lCustomerQuery.OperatorCode
                                           +" IdStudio=" + lCustomerQuery.IdStudio
                                           +" UserID=" + lCustomerQuery.UserID
                                           + " UICulture=" + lCustomerQuery.UICulture
                                          );

                // When either field is null or empty, the query is returned with no customer
                // filter in it.
                if (!String.IsNullOrEmpty(pQueryParam.SubjectType) && !String.IsNullOrEmpty(pQueryParam.Code))
                {
                    CustomerQuery.SingleCustomerQry lSimple = new CustomerQuery.SingleCustomerQry();
                    lSimple.SubjectType = pQueryParam.SubjectType;
                    lSimple.Code = pQueryParam.Code;
                    lCustomerQuery.CustomerFilter.Add(lSimple);
                }
                
                
                
                lTraceContext.TraceMessage("CustomerQuery object built");
                return lCustomerQuery;
            }
        }
    }
}
