/*
 * Places an item in a template tree by a template id plus optional activity and task ids, and
 * compares such positions. Level derives the depth from which ids are set, and TreeIsEqual matches
 * a position exactly. TreeContains combines the two to say whether this item equals or encloses
 * another position, and Filter applies either test across an ArrayList. GetKey and
 * GetKeyFromDataRow build the same '$'-joined key from an object or from a DataRow, so the two can
 * be matched. Clone makes a deep copy through binary serialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateStructBase: ExtendedProp, ICloneable
    {
        //Property name
        public const string PROP_TemplateId = "TemplateId";
        public const string PROP_ActivityId = "ActivityId";
        public const string PROP_TaskId = "TaskId";

        //base Members
        protected int _idmodello;
        protected NullableInt _idattivita = new NullableInt();
        protected NullableInt _idlavoro = new NullableInt();
        protected CompareTreeEnum _compareTree;

        public int TemplateId
        {
            get { return _idmodello; }
            set { _idmodello = value; }
        }

        public int? ActivityId
        {
            get { return _idattivita.Get(); }
            set { _idattivita.Set(value); }
        }

        public int? TaskId
        {
            get { return _idlavoro.Get(); }
            set { _idlavoro.Set(value); }
        }

        public CompareTreeEnum CompareTree
        {
            get { return _compareTree; }
            set { _compareTree = value; }
        }

        //Utility for data tables
        public string GetKey()
        {
            // Unset ids become '_'. Template 5 with activity 7 and no task gives '5$7$_', and a
            // template-only item gives '5$_$_'.
            return _idmodello + "$" + (this._idattivita.HasValue ? this._idattivita.Get().Value.ToString() : "_") +
                "$" + (this._idlavoro.HasValue ? this._idlavoro.Get().Value.ToString() : "_");
        }

        public static string GetKeyFromDataRow(DataRow r, string templateKey, string activityKey, string taskKey)
        {
            // Column names are passed in, and DBNull becomes '_' as in GetKey. A row holding 5, 7
            // and DBNull yields '5$7$_', the same key as the matching object; an unknown column
            // name makes the indexer throw.
            return r[templateKey].ToString() + "$" + (r[activityKey] != DBNull.Value ? r[activityKey].ToString() : "_") +
                "$" + (r[taskKey] != DBNull.Value ? r[taskKey].ToString() : "_");
        }

        //Comparer
        public bool TreeIsEqual( int templateId, int? activityId, int? taskId )
        {
            // Nullable ids count as equal when both hold the same value or both are null, so a set
            // id never matches a null one.
            if( ( this.TemplateId == templateId ) &&
                ( ( this.ActivityId == activityId ) || ( this.ActivityId == null && activityId == null ) ) &&
                (( this.TaskId == taskId ) || ( this.TaskId == null && taskId == null) ) )
            {
                    return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Both ids set gives task, only an activity gives activity, otherwise template. A task id
        /// without an activity id therefore still counts as template level.
        /// </summary>
        public static levelEnum GetLevel(int? activityId, int? taskId)
        {
            if (activityId != null && taskId != null)
            {
                return levelEnum.task;
            }
            else if (activityId != null)
            {
                return levelEnum.activity;
            }
            else
            {
                return levelEnum.template;
            }
        }

        public levelEnum Level
        {
            get
            {
                return GetLevel(this.ActivityId, this.TaskId);
            }
        }

        public static bool TreeSameLevel( int? activityIdA, int? taskIdA, int? activityIdB, int? taskIdB )
        {
            return ( GetLevel( activityIdA, taskIdA ) == GetLevel( activityIdB, taskIdB ) );
        }

        /// <summary>
        /// Reports whether the given position equals this item or lies beneath it; a position
        /// broader than this item is never reported as contained.
        /// </summary>
        public CompareTreeEnum TreeContains( int templateId, int? activityId, int? taskId )
        {
            CompareTreeEnum ret = CompareTreeEnum.notContained;

            levelEnum targetLevel = this.Level;
            levelEnum compareLevel = GetLevel( activityId, taskId);

            if( targetLevel == compareLevel )
            {
                switch( targetLevel )
                {
                    case levelEnum.template:
                        // A template-level item that still holds a task id fails here, because
                        // TreeIsEqual requires TaskId to be null.
                        ret = ( TreeIsEqual(templateId, null, null) ? CompareTreeEnum.equalTemplate : CompareTreeEnum.notContained );
                        break;
                    case levelEnum.activity:
                        ret = ( TreeIsEqual( templateId, activityId, null ) ? CompareTreeEnum.equalActivity : CompareTreeEnum.notContained );
                        break;
                    case levelEnum.task:
                        ret = ( TreeIsEqual( templateId, activityId, taskId ) ? CompareTreeEnum.equalTask : CompareTreeEnum.notContained );
                        break;
                }
            }
            else
            {
                // Depths differ and this item has an activity, so only a deeper position under the
                // same template and activity counts. This (5, 7, null) against (5, 7, 9) gives
                // containedActivity; this (5, 7, 9) against (5, 7, null) fails because its TaskId
                // 9 is not null.
                if (this.ActivityId != null)
                {
                    if (activityId != null)
                    {
                        ret = ( TreeIsEqual( templateId, activityId, null) ? CompareTreeEnum.containedActivity : CompareTreeEnum.notContained );
                    }
                    else
                    {
                        // The other position sits at template level while this item is deeper, so
                        // it cannot enclose it.
                        ret = CompareTreeEnum.notContained;
                    }
                }
                else
                {
                    // This item has no activity, so it encloses any deeper position of the same
                    // template: this (5, null, null) against (5, 7, 9) gives containedTemplate.
                    ret = ( TreeIsEqual( templateId, null, null) ? CompareTreeEnum.containedTemplate : CompareTreeEnum.notContained );
                }
            }

            return ret;
        }

        /// <summary>
        /// With defined true, only items at exactly the given position are kept. With false, every
        /// item for which TreeContains reports anything but notContained is kept. Each element is
        /// cast to TemplateStructBase, so an element of another type throws InvalidCastException.
        /// Output order follows the input list.
        /// </summary>
        public static List<TemplateStructBase> Filter( ArrayList _this, int templateId, int? activityId, int? taskId, bool defined )
        {
            List<TemplateStructBase> ret = new List<TemplateStructBase>();

            foreach (TemplateStructBase f in _this)
            {
                if (defined)
                {
                    if (f.TreeIsEqual(templateId, activityId, taskId))
                    {
                        ret.Add(f);
                    }
                }
                else
                {
                    if (f.TreeContains( templateId, activityId, taskId ) != CompareTreeEnum.notContained)
                    {
                        ret.Add(f);
                    }
                }
            }
            return ret;
        }

        public virtual object Clone()
        {
            // Serializes the whole object graph and reads it back, giving a deep copy of the same
            // runtime type. Every referenced type must be serializable, or Serialize throws.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, this);
            stream.Flush();
            stream.Position = 0;
            return formatter.Deserialize(stream);
        }

        public enum levelEnum
        {
            template,
            activity,
            task
        }

        /// <summary>
        /// Zero is notContained, which is also what the CompareTree field holds on a new instance.
        /// </summary>
        public enum CompareTreeEnum
        {
            notContained = 0,
            containedTemplate = 1,
            containedActivity = 2,
            equalTemplate = 3,
            equalActivity = 4,
            equalTask = 5
        }
    }
}
