/*
 * Validators for the child rows of DataRelations in a SmartDS. Unlike the row handlers they do not
 * throw on a failed check: each appends a SmartDSValidationErrorInfo to the caller's list and
 * returns nonzero. They return 0 when the check passes or is not configured. Their settings are
 * read from the child table's extended properties.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public class SetHandler
    {
        #region Constructor

        private SetHandler()
        {
        }

        #endregion

        /// <summary>
        /// The module named by setruleclass must implement ISetRule. Its nonzero return is passed
        /// back unchanged after its error text is added to the list.
        /// </summary>
        internal static int EvaluateRuleAssemblyAttributes(SmartContext p_SmartSession, DataRow p_dr, DataRelation p_relation, ref ArrayList p_errlist)
        {
          int ret = 0;

          if (!p_relation.ChildTable.ExtendedProperties.ContainsKey("setruleclass"))
            return 0;

          string err;
          Object setrule = SmartDS.fr_GetModule(p_relation.ChildTable.ExtendedProperties["setruleclass"].ToString());
          ISetRule sr = (ISetRule)setrule;

          ret = sr.SetRule(p_SmartSession, p_dr, out err);
          if (ret != 0)
          {
              p_errlist.Add(new SmartDSValidationErrorInfo(SmartDSErrorCodes.ValSetRuleAssembly, err, "*"));
              return ret;
          }
          return 0;
        }

        /// <summary>
        /// Writes each primary key value followed by a comma, such as "1,A,", for the error
        /// message. A table without a primary key gives an empty string.
        /// </summary>
        static private string pf_dumpParentPKKeys(DataRow p_dr)
        {
          StringBuilder strBuild = new StringBuilder();

          foreach (DataColumn col in p_dr.Table.PrimaryKey)
          {
            strBuild.Append(p_dr[col].ToString() + ",");
          }
          return strBuild.ToString();
        }


        // parsing del min maxocurs
        static private void pf_MinMaxOccursSet(DataRelation p_relation, ref int minoccurs, ref int maxoccurs)
        {
          // Each property has the form RelationName:number and applies only when the name matches
          // this relation, compared case-insensitively; otherwise the defaults stay. Because each
          // property holds one relation, only one relation per child table can carry limits.
          // Example: minOccursset "OrderLines:1" sets minoccurs to 1 only for OrderLines. A
          // missing or non-numeric number throws.
          minoccurs = 0;
          maxoccurs = Int32.MaxValue;
          if (p_relation.ChildTable.ExtendedProperties.ContainsKey("minOccursset"))
            if (p_relation.ChildTable.ExtendedProperties["minOccursset"].ToString().Split(':')[0].ToUpper() == p_relation.RelationName.ToUpper())
              minoccurs = Int32.Parse(p_relation.ChildTable.ExtendedProperties["minOccursset"].ToString().Split(':')[1]);

          if (p_relation.ChildTable.ExtendedProperties.ContainsKey("maxOccursset"))
            if (p_relation.ChildTable.ExtendedProperties["maxOccursset"].ToString().Split(':')[0].ToUpper() == p_relation.RelationName.ToUpper())
              maxoccurs = Int32.Parse(p_relation.ChildTable.ExtendedProperties["maxOccursset"].ToString().Split(':')[1]);
        }

        /// <summary>
        /// Counts the parent's child rows for the relation and checks the count against the limits.
        /// Example: with limits 1 and 3, zero children add a setnum error and return -1, while two
        /// children return 0.
        /// </summary>
        internal static int EvaluateMinMaxAttributes(DataRow p_drParent, DataRelation p_relation, ref ArrayList p_errlist)
        {
          int minoccurs = 0;
          int maxoccurs = Int32.MaxValue;

          pf_MinMaxOccursSet(p_relation, ref minoccurs, ref maxoccurs);
          if (minoccurs == 0 && maxoccurs == Int32.MaxValue) // no tiene valores definidos no se chequea
            return 0;

          DataRow[] children = p_drParent.GetChildRows(p_relation);  //child rows  ...
          if (children.Length < minoccurs || children.Length > maxoccurs)
          {
            p_errlist.Add(new SmartDSValidationErrorInfo(
                                    SmartDSErrorCodes.ValSetMinMax,
                                    String.Format(SmartDS.GetResourceString("setnum"), p_relation.ChildTable.TableName, minoccurs.ToString(), maxoccurs.ToString(),
                                                     children.Length, SetHandler.pf_dumpParentPKKeys(p_drParent)), "*"));
            return -1;
          }
          return 0;

        }
    }
}
