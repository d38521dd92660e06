/*
 * Identifies a node in a three-level hierarchy by up to three nullable ids: practice template,
 * activity and task. It provides level detection, equality and containment tests, a string key,
 * and XML round-tripping of those ids. LevelGet and IsContained only count a lower id when every
 * id above it is present. ToXml and ToXmlI write one attribute per present id, and FillFromXml and
 * FillFromXmlI read the same attribute names back. A node written by one side can therefore be
 * read by the other when both use the same root name.
 */
using System;
using System.Text;
using System.Xml;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class BaseIdStructure
    {
        public BaseIdStructure()
        { }

        public BaseIdStructure(int? practiceTemplateId, int? activityId, int? taskId)
        {
            _practiceId.Set(practiceTemplateId);
            _activityId.Set(activityId);
            _taskId.Set(taskId);
        }

        public int? PracticeTemplateId
        {
            get { return _practiceId.Get(); }
            set { _practiceId.Set(value); }
        }

        public int? ActivityId
        {
            get { return _activityId.Get(); }
            set { _activityId.Set(value); }
        }

        public int? TaskId
        {
            get { return _taskId.Get(); }
            set { _taskId.Set(value); }
        }

        /// <summary>
        /// Each field is created at its declaration, which runs before any constructor body, so the
        /// three-argument constructor and the property setters can call Set on it at once.
        /// </summary>
        private NullableInt _taskId = new NullableInt();
        private NullableInt _activityId = new NullableInt();
        private NullableInt _practiceId = new NullableInt();

        /// <summary>
        /// Computed from the current ids on every read rather than stored, so it follows any later
        /// change made through the setters.
        /// </summary>
        public IndexLevelEnum IndexLevel
        {
            get
            {
                return LevelGet(PracticeTemplateId, ActivityId, TaskId);
            }
        }

        /// <summary>
        /// Counts the unbroken run of present ids from the top: (5,7,9) gives task, (5,7,null)
        /// gives activity, (5,null,9) gives template because the missing activity breaks the chain,
        /// and (null,7,9) gives empty.
        /// </summary>
        public static IndexLevelEnum LevelGet(int? templateId, int? activityId, int? taskId)
        {
            IndexLevelEnum r = IndexLevelEnum.empty;
            if (templateId.HasValue && activityId.HasValue && taskId.HasValue)
                r = IndexLevelEnum.task;
            else
                if (templateId.HasValue && activityId.HasValue)
                    r = IndexLevelEnum.activity;
                else
                    if (templateId.HasValue)
                        r = IndexLevelEnum.template;

            return r;            
        }

        public override string ToString()
        {
            StringBuilder r = new StringBuilder();
            r.Append("-PracticeTemplateId: " + StudioClassesUtils.ToStringNInt(PracticeTemplateId, "null"));
            r.Append(" -ActivityId: " + StudioClassesUtils.ToStringNInt(ActivityId, "null"));
            r.Append(" -TaskId: " + StudioClassesUtils.ToStringNInt(TaskId, "null"));
            return r.ToString();
        }

        /// <summary>
        /// The element is created by d but not inserted anywhere; the caller must append the
        /// returned node itself. Ids that are null get no attribute.
        /// </summary>
        public XmlNode ToXml(XmlDocument d, string rootName)
        {
            XmlNode r = d.CreateElement(rootName);
            ToXmlI(d, r);
            return r;
        }



            /// <summary>
            /// Uses "R" as the element name, the same name that FillFromXml(XmlNode) expects.
            /// </summary>
            public XmlNode ToXml(XmlDocument d)
            {
                return ToXml(d, "R");
            }


            protected void ToXmlI(XmlDocument d, XmlNode r)
            {
                XmlAttribute a;
                if (PracticeTemplateId != null)
                {
                    a = d.CreateAttribute("PracticeTemplateId");
                    a.Value = PracticeTemplateId.Value.ToString();
                    r.Attributes.Append(a);
                }
                if (ActivityId != null)
                {
                    a = d.CreateAttribute("ActivityId");
                    a.Value = ActivityId.Value.ToString();
                    r.Attributes.Append(a);
                }
                if (TaskId != null)
                {
                    a = d.CreateAttribute("TaskId");
                    a.Value = TaskId.Value.ToString();
                    r.Attributes.Append(a);
                }
            }

        public void FillFromXml(XmlNode n)
        {
            FillFromXml(n, "R");
        }

            /// <summary>
            /// When the node's name differs from rootName, nothing is read and no error is raised,
            /// so the object keeps its current ids.
            /// </summary>
            public void FillFromXml(XmlNode n, string rootName)
            {
                if (n.Name == rootName)
                    FillFromXmlI(n);
            }


            /// <summary>
            /// A missing attribute leaves the matching property as it was rather than clearing it,
            /// so filling an existing instance merges with its old ids. An attribute whose text is
            /// not an integer makes int.Parse throw FormatException.
            /// </summary>
            protected void FillFromXmlI(System.Xml.XmlNode n)
            {
                XmlAttribute a;
                a = n.Attributes["PracticeTemplateId"];
                if (a != null)
                    PracticeTemplateId = int.Parse(a.Value);
                a = n.Attributes["ActivityId"];
                if (a != null)
                    ActivityId = int.Parse(a.Value);
                a = n.Attributes["TaskId"];
                if (a != null)
                    TaskId = int.Parse(a.Value);
            }

        /// <summary>
        /// True only when one of four patterns holds: no leading id, or one, two or all three
        /// leading ids checked with EqualNotNull while each remaining pair is checked with
        /// BothNull. A null bid throws NullReferenceException on its first property read.
        /// </summary>
        public bool Equal(BaseIdStructure bid)
        {
            bool r = false;
            r = (NullableInt.BothNull(PracticeTemplateId, bid.PracticeTemplateId)
                    && NullableInt.BothNull(ActivityId, bid.ActivityId)
                    && NullableInt.BothNull(TaskId, bid.TaskId)
                   )
                || (NullableInt.EqualNotNull(PracticeTemplateId, bid.PracticeTemplateId) &&
                    NullableInt.BothNull(ActivityId, bid.ActivityId) &&
                    NullableInt.BothNull(TaskId, bid.TaskId)
                   )
                || (NullableInt.EqualNotNull(PracticeTemplateId, bid.PracticeTemplateId) &&
                    NullableInt.EqualNotNull(ActivityId, bid.ActivityId) &&
                    NullableInt.BothNull(TaskId, bid.TaskId)
                   )
                || (NullableInt.EqualNotNull(PracticeTemplateId, bid.PracticeTemplateId) &&
                    NullableInt.EqualNotNull(ActivityId, bid.ActivityId) &&
                    NullableInt.EqualNotNull(TaskId, bid.TaskId)
                   );
            return r;
        }


        /// <summary>
        /// True when b1's ids are a leading part of b2's. For example, b1=(5,null,null) with
        /// b2=(5,7,9) gives true, and b1=(5,7,null) with b2=(5,8,9) gives false. b1=(5,7,9) with
        /// b2=(5,7,null) also gives false because b2 has no task. If either template id is null, r
        /// stays false. When b1 has no activity id, its task id is never looked at.
        /// </summary>
        public static bool IsContained(BaseIdStructure b1, BaseIdStructure b2)
        {
            bool r = false;
            if (b1.PracticeTemplateId != null && b2.PracticeTemplateId != null)
            {
                // Nodes in different templates are not contained, so this branch returns
                // false when the template ids differ.
                if (b1.PracticeTemplateId.Value == b2.PracticeTemplateId.Value)
                {
                    // Узлы первого уровня - совпадают !
                    if (b1.ActivityId != null)
                    {
                        // A b1 activity id needs the same activity id on b2, so a b2 without an
                        // activity gives false here.
                        if (b2.ActivityId != null && b1.ActivityId.Value == b2.ActivityId.Value)
                        {
                            // Узлы второго уровня - совпадают !
                            if (b1.TaskId != null)
                            {
                                if (b2.TaskId != null && b1.TaskId.Value == b2.TaskId.Value)
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return true;
                        }
                        else
                            return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            return r;
        }

        public string GetKey()
        {
            return GetKey(PracticeTemplateId, ActivityId, TaskId);
        }

        /// <summary>
        /// Writes "." for each missing id and joins the three parts with "_": (5,null,9) gives
        /// "5_._9", while (5,null,null) gives "5_._.".
        /// </summary>
        public static string GetKey(int? practiceTemplateId, int? activityId, int? taskId)
        {
            return (practiceTemplateId.HasValue ? practiceTemplateId.Value.ToString() : ".")
                + "_" + (activityId.HasValue ? activityId.Value.ToString() : ".")
                + "_" + (taskId.HasValue ? taskId.Value.ToString() : ".");
        }


        /// <summary>
        /// Ordered from no id to all three ids, matching what LevelGet returns for each depth.
        /// </summary>
        public enum IndexLevelEnum
        { 
            empty,
            template,
            activity,
            task
        }

    }
}
