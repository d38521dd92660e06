/*
 * Picks which TemplateOperatorForStruct entry applies to a template, activity and task position
 * and to an issuer and customer code pair, then checks an operator name against that entry.
 * GetPathTopDown stores a CompareTree result on every entry and orders the matches task first,
 * then activity, then template. GetBestFit walks that order, keeps the best definition match
 * within one Level and returns a copy that carries the chosen Detail. Check compares that detail's
 * Operator. The optional LogWriter delegate receives a trace of each step, and Clone deep-copies
 * the whole list through binary serialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using VALLAREX.Utils;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Master class for Operator Template Match inside the template
    /// </summary>
    [Serializable]
    public class TemplateOperatorList : ArrayList, ICloneable, ITemplateServiceCodeList
    {
        /// <summary>
        /// Optional trace sink; while LogWriter is null, WriteLog does nothing, and selection works
        /// the same either way.
        /// </summary>
        public delegate void LogWriterDelegate(string value);

        public LogWriterDelegate LogWriter;


        /// <summary>
        /// Filter 
        /// </summary>
        /// <param name="templateId">Id of object Template</param>
        /// <param name="activityId">Id of object Activity</param>
        /// <param name="taskId">Id of object Task</param>
        /// <returns>ITemplateServiceCodeList</returns>
        public ITemplateServiceCodeList Filter(int templateId, int? activityId, int? taskId, bool defined)
        {

            // The filtering itself is done by TemplateStructBase.Filter; its results are wrapped
            // in a new TemplateOperatorList so callers get this list type back through
            // ITemplateServiceCodeList.
            TemplateOperatorList list = new TemplateOperatorList();

            list.AddRange(TemplateStructBase.Filter(this, templateId, activityId, taskId, defined));

            return list;
        }

        /// <summary>
        /// Replaces the shallow ArrayList.Clone with a serialize and deserialize round trip, so the
        /// copy holds new element instances; every element must be serializable, or BinaryFormatter
        /// throws.
        /// </summary>
        public override object Clone()
        {
            BinaryFormatter b = new BinaryFormatter();
            MemoryStream m = new MemoryStream();
            b.Serialize(m, this);
            m.Flush();
            // Serialize leaves the stream positioned at its end, so it is rewound before
            // Deserialize reads it back.
            m.Position = 0;
            TemplateOperatorList obj = (TemplateOperatorList) b.Deserialize(m);            
            return obj;
        }

        /// <summary>
        /// Get all element od the List in "path-down" order 
        /// </summary>
        /// <param name="templateId">Id of object Template</param>
        /// <param name="activityId">Id of object Activity</param>
        /// <param name="taskId">Id of object Task</param>
        /// <returns>List of TemplateOperatorForStruct</returns>
        public List<TemplateOperatorForStruct> GetPathTopDown(int templateId, int? activityId, int? taskId)
        {

            List<TemplateOperatorForStruct> listTemplate = new List<TemplateOperatorForStruct>();
            List<TemplateOperatorForStruct> listActivity = new List<TemplateOperatorForStruct>();
            List<TemplateOperatorForStruct> listTask = new List<TemplateOperatorForStruct>();
            TemplateStructBase.CompareTreeEnum comparePart;

            foreach (TemplateOperatorForStruct TSC in this)
            {

                comparePart = TSC.TreeContains(templateId, activityId, taskId);

                // The result is written onto the element itself, even for notContained, so each
                // call overwrites CompareTree on every item; GetBestFit later copies it onto its
                // selection.
                TSC.CompareTree = comparePart;

                if (comparePart != TemplateStructBase.CompareTreeEnum.notContained)
                {

                    switch (comparePart)
                    {

                        case TemplateStructBase.CompareTreeEnum.containedTemplate:
                        case TemplateStructBase.CompareTreeEnum.equalTemplate:

                            listTemplate.Add(TSC);

                            break;

                        case TemplateStructBase.CompareTreeEnum.containedActivity:
                        case TemplateStructBase.CompareTreeEnum.equalActivity:

                            listActivity.Add(TSC);

                            break;

                        case TemplateStructBase.CompareTreeEnum.equalTask:

                            listTask.Add(TSC);

                            break;
                    }
                }

            }

            List<TemplateOperatorForStruct> listGlobal = new List<TemplateOperatorForStruct>();

            //change to Bottom Up order
            listGlobal.AddRange(listTask);
            listGlobal.AddRange(listActivity);
            listGlobal.AddRange(listTemplate);

            return listGlobal;
        }


        /// <summary>
        /// Returns -1 only when c1 is greater than c2 and 0 otherwise, so a candidate replaces the
        /// selection only when its CompareDefinitionEnum value is lower; an equal value keeps the
        /// earlier one.
        /// </summary>
        private int BestDefinitionCheck(TemplateOperatorForStruct.CompareDefinitionEnum c1, TemplateOperatorForStruct.CompareDefinitionEnum c2)
        {

            if (c1 == c2)
                return 0;
            else
                if (c1 < c2)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Get Best Fit (order: Tree, Definition) element of the list
        /// </summary>
        /// <param name="iiSubjectTypeAndCode">Invoice Issuer Code</param>
        /// <param name="customerSubjectTypeAndCode">Customer Code</param>
        /// <param name="templateId">Id of object Template</param>
        /// <param name="activityId">Id of object Activity</param>
        /// <param name="taskId">Id of object Task</param>
        /// <returns>TemplateOperatorForStruct</returns>
        public TemplateOperatorForStruct GetBestFit(string iiSubjectTypeAndCode, string customerSubjectTypeAndCode, int templateId, int? activityId, int? taskId)
        {


            WriteLog("GetBestFits ON :", iiSubjectTypeAndCode, customerSubjectTypeAndCode, templateId, activityId, taskId);

            List<TemplateOperatorForStruct> toDo = GetPathTopDown(templateId, activityId, taskId);


            foreach (TemplateOperatorForStruct p in toDo)
            {
                WriteLog("PathTopDown :", p.ToString());
            }

            TemplateOperatorForStruct ret = null;

            // def holds the definition quality of the current selection, so a later candidate on
            // the same level replaces it only when its definition is better.
            TemplateOperatorForStruct.CompareDefinitionEnum def = TemplateOperatorForStruct.CompareDefinitionEnum.different;

            foreach (TemplateOperatorForStruct t in toDo)
            {

                WriteLog("Loop ON: " + t.ToString());

                

                //only one level
                if (ret != null && ret.Level != t.Level)
                {
                    // Once an entry is selected, the scan stops at the first candidate whose Level
                    // differs from the selection's, so only candidates on that same Level can
                    // still replace it.
                    break;
                }

                //first or Best
                TemplateOperatorForStruct.Detail details = t.DefinitionCompareMethod(iiSubjectTypeAndCode, customerSubjectTypeAndCode);

                // A null Detail, or one that compares as different or invaliddata, never
                // qualifies; the first qualifying one is taken, and later ones win only through
                // BestDefinitionCheck against def.
                if (details != null && details.CompareDefinition!= TemplateOperatorForStruct.CompareDefinitionEnum.different && details.CompareDefinition != TemplateOperatorForStruct.CompareDefinitionEnum.invaliddata) {
                    if (ret == null || BestDefinitionCheck(def, details.CompareDefinition) < 0)
                    {
                        WriteLog("Selected ", t.CompareTree, details, " ON ", templateId, activityId, taskId);

                        // The selection is a CloneNoDetails copy, not the list element;
                        // CompareTree is copied across by hand and the matching Detail is cloned
                        // into Details, which Check reads as Details[0].
                        ret = t.CloneNoDetails();
                        ret.CompareTree = t.CompareTree;
                        def = details.CompareDefinition;

                        ret.Details.Add(details.Clone());
                    }
                }
                

                WriteLog("Loop iteration end");

            }

            WriteLog("GetBestFits exit");


            return ret;

        }

        /// <summary>
        /// Puts a space after each argument and writes null ones as "null", so ("Selected ", x,
        /// null) gives "Selected  x null ".
        /// </summary>
        private void WriteLog(params object[] text)
        {

            if (LogWriter != null)
            {

                StringBuilder b = new StringBuilder();

                foreach (object obj in text)
                {
                    if (obj == null)
                    {
                        b.Append("null ");
                    }
                    else
                    {
                        b.Append(obj.ToString());
                        b.Append(" ");
                    }
                }

                LogWriter(b.ToString());


            }
        }

        /// <summary>
        /// Find element inside the List by id
        /// </summary>
        /// <param name="id">Id of inside element</param>
        /// <returns>TemplateOperatorForStruct</returns>
        public TemplateOperatorForStruct FindBySerial(int id)
        {

            // Linear scan that returns the first entry with the given Id, or null when none has
            // it.
            foreach (TemplateOperatorForStruct t in this)
            {

                if (t.Id == id)
                {
                    return t;
                }
            }
            return null;
        }

        public bool Check(string iiSubjectTypeAndCode, string customerSubjectTypeAndCode, int templateId, int? activityId, int? taskId, string operatorUsername) {

            TemplateOperatorForStruct top = GetBestFit(iiSubjectTypeAndCode, customerSubjectTypeAndCode, templateId, activityId, taskId);

            // True only when a best fit exists, has at least one Detail, and that Detail's
            // Operator equals operatorUsername under ordinal, case-sensitive string equality; in
            // every other case, including no fit, the result is false.
            if (top != null && top.Details.Count > 0 && ((TemplateOperatorForStruct.Detail) top.Details[0]).Operator == operatorUsername) {
                return true;
            }

            return false;
        }
    }

}
