/*
 * Describes one item to be closed: a practice, an activity under it, or a task under that
 * activity, together with its index, the practice year/number value and a customer subject string.
 * The three BuildFor* factories fix the requested close level and fill only the identifiers that
 * level uses. SuppliedDataLevel then compares that requested level with the identifiers actually
 * present. ToString prints only the identifiers that level covers.
 */
using System;
using System.Linq;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// [Serializable] lets the runtime serialize the instance together with all its fields, so each
    /// field type has to support serialization as well.
    /// </summary>
    [Serializable]
    public class StructureCloseClass
    {
        /// <summary>
        /// summure di costanti per descrivere il livello di chiusura richiesto e quelli effettivamente estratti.
        /// </summary>
        public enum LevelEnum
        { undefined, practice, activity, task };

        private LevelEnum _closeLevel;
        private Int32 _index;
        private AnnoNr _pYNr;
        private Int32 _pId;
        /// <summary>
        /// Activity and task ids start as empty NullableInt wrappers created here, so the factories
        /// can call Set on them directly. The practice factory leaves both of them empty.
        /// </summary>
        private NullableInt _aId = new NullableInt();
        private NullableInt _tId = new NullableInt();
        private String _cSubjectTypeandCode;
        
        /// <summary>
        /// Sets only the requested level. Index, ids and customer string keep their default values
        /// until a factory fills them.
        /// </summary>
        public StructureCloseClass(LevelEnum closeLevel)
        {
            _closeLevel = closeLevel;
        }

        public static StructureCloseClass BuildForPractice(Int32 index, AnnoNr yNr, Int32 practiceId, String customerSubjectTypeAndCode)
        {
            StructureCloseClass scc = new StructureCloseClass(LevelEnum.practice);
            scc._index = index;
            scc._pYNr = yNr;
            scc._pId = practiceId;
            scc._cSubjectTypeandCode = customerSubjectTypeAndCode;
            return scc;
        }

        /// <summary>
        /// activityId may be null, and in that case SuppliedDataLevel falls back to practice even
        /// though the item was built for an activity.
        /// </summary>
        public static StructureCloseClass BuildForActivity(Int32 index, AnnoNr yNr, Int32 practiceId, Nullable<Int32> activityId, String customerSubjectTypeAndCode)
        {
            StructureCloseClass scc = new StructureCloseClass(LevelEnum.activity);
            scc._index = index;
            scc._pYNr = yNr;
            scc._pId = practiceId;
            scc._aId.Set(activityId);
            scc._cSubjectTypeandCode = customerSubjectTypeAndCode;
            return scc;
        }

        public static StructureCloseClass BuildForTask(Int32 index, AnnoNr yNr, Int32 practiceId, Nullable<Int32> activityId, Nullable<Int32> taskId, String customerSubjectTypeAndCode)
        {
            StructureCloseClass scc = new StructureCloseClass(LevelEnum.task);
            scc._index = index;
            scc._pYNr = yNr;
            scc._pId = practiceId;
            scc._aId.Set(activityId);
            scc._tId.Set(taskId);
            scc._cSubjectTypeandCode = customerSubjectTypeAndCode;
            return scc;
        }

        public LevelEnum CloseItemType
        {
            get { return _closeLevel; }
        }
        /// <summary>
        /// Returns the deepest level whose ids are actually present, capped by the requested level.
        /// Example: built for task with activityId 7 and taskId null gives activity. Built for task
        /// with activityId null and taskId 9 gives practice, because a task id without an activity
        /// id is not counted. An undefined close level stays undefined.
        /// </summary>
        public LevelEnum SuppliedDataLevel
        {
            get {
                LevelEnum retval = LevelEnum.undefined;
                switch (_closeLevel)
                {
                    case LevelEnum.task:
                        if (_aId.HasValue && _tId.HasValue)
                        {
                            retval = LevelEnum.task;
                        }
                        else
                            if (_aId.HasValue)
                            {
                                retval = LevelEnum.activity;
                            }
                            else
                            {
                                retval = LevelEnum.practice;
                            };
                        break;
                    case LevelEnum.activity:
                        if (_aId.HasValue)
                        {
                            retval = LevelEnum.activity;
                        }
                        else
                        {
                            retval = LevelEnum.practice;
                        };

                        break;
                    case LevelEnum.practice:
                        retval = LevelEnum.practice;
                        break;
                    default:
                        break;
                }
                return retval;
            }
        }
        public Int32 Index
        {
            get { return _index; }
        }
        public AnnoNr PracticeYNr
        {
            get { return _pYNr; }
        }
        public Int32 PracticeId
        {
            get { return _pId; }
        }
        public Nullable<Int32> ActivityId
        {
            get { return _aId.Get(); }
        }
        public Nullable<Int32> TaskId
        {
            get { return _tId.Get(); }
        }

        public String CustomerSubjectTypeandCode
        {
            get { return _cSubjectTypeandCode; }
        }
        /// <summary>
        /// Prints the ids that match SuppliedDataLevel, not the requested level. Any exception
        /// raised while formatting them is caught and its message appended, so the method returns
        /// text instead of throwing.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Index = " + _index.ToString() + ",CloseLevel = " + _closeLevel.ToString() + ", SuppliedDataLevel = " + SuppliedDataLevel);
            try
            {
                switch (SuppliedDataLevel)
                {
                    case LevelEnum.activity:
                        sb.Append(",pr = " + _pId);
                        sb.Append(",act = " + _aId);
                        break;
                    case LevelEnum.practice:
                        sb.Append(",pr = " + _pId);
                        break;
                    case LevelEnum.task:
                        sb.Append(",pr = " + _pId);
                        sb.Append(",act = " + _aId);
                        sb.Append(",tsk = " + _tId);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                sb.Append(e.Message);
            };
            return sb.ToString();
        }
    }
}
