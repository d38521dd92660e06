/*
 * Keeps the integration wizard's log rows in an ArrayList stored in the current SmartContext's
 * ExtendedInfo under a fixed key. Init must run first: it creates the context if needed and puts a
 * fresh list there, discarding any earlier rows.
 */
using System;
using System.Collections;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Business.Interop
{
    /// <summary>
    /// Summary description for IntegrationWizardLog.
    /// </summary>
    public static class IntegrationWizardLog
    {
        public static void Init()
        {
            SmartContext ctx = SmartContext.GetSmartContext();
            if (ctx == null)
            {
                ctx = SmartContext.CreateSmartContext(true);
            }

            ctx.ExtendedInfo["JaldarelIntegrationLog"] = new ArrayList();
        }

        public static ArrayList LogRows
        {
            get
            {
                SmartContext ctx = SmartContext.GetSmartContext();
                if (ctx == null)
                {
                    ctx = SmartContext.CreateSmartContext(true);
                }
                return ctx.ExtendedInfo["JaldarelIntegrationLog"] as ArrayList;
            }
        }
        public static void AddLogRow(string prow)
        {
            // Each row is prefixed with the local time as day/month/year and 24-hour time,
            // followed by a tab.
            prow = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "\t" + prow;

            SmartContext ctx = SmartContext.GetSmartContext();
            if (ctx != null)
            {
                ArrayList tLogRows = ctx.ExtendedInfo["JaldarelIntegrationLog"] as ArrayList;
                // If there is no context, or no list created by Init, the row is silently dropped.
                // Unlike the other members, this method never creates a context.
                if (tLogRows != null)
                {
                    tLogRows.Add(prow);
                }
            }
        }

    }
}
