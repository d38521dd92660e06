/*
 * Collects the outcome of closing practices, activities and tasks as a list of CloseItem entries
 * built on ResultItem with its Id and Data keyed maps. The Build factories record the level, the
 * ids that locate the element and optional numbers such as progress percentage and result detail,
 * and they set the result code. Callers find an element by practice, activity and task ids through
 * GetItem, which uses IsTheElement. ExtractResultForItem goes one step further and flattens the
 * found entry into a ResultClass, with zero for missing values.
 */
using System;
using System.Linq;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class StructureCloseResult
    {
        public const string RESITEM_UPDATEPRACTICEPROGRESS = "updatePracticeProgress";
        public const string RESITEM_UPDATEACTIVITYPROGRESS = "updateActivityProgress";
        [Serializable]
        public class CloseItem : ResultItem
        {
            /// <summary>
            /// Values stored in ResultCode: 0 none, -1 error, 1 not closed, 2 closed.
            /// ExtractResultForItem reports 0 when ResultCode is empty, which reads the same as
            /// RESULT_ITEM_NONE.
            /// </summary>
            public const Int32 RESULT_ITEM_NONE = 0;
            public const Int32 RESULT_ITEM_ERROR = -1;
            public const Int32 RESULT_ITEM_NOTCLOSED = 1;
            public const Int32 RESULT_ITEM_CLOSED = 2;

            /// <summary>
            /// Detail codes stored under DATAKEY_RESULTDETAIL, grouped by range: 0 none, 100 to 104
            /// actions, -100 to -104 errors, and 200 and 201 warnings about rate generation.
            /// </summary>
            public const Int32 RESULT_DETAIL_NONE = 0;
            public const Int32 RESULT_DETAIL_SETNULL = 100;
            public const Int32 RESULT_DETAIL_SETNOTNULL = 101;
            public const Int32 RESULT_DETAIL_SETNOTRELEVANT = 102;
            public const Int32 RESULT_DETAIL_UPDATEPROGRESSPERC = 103;
            public const Int32 RESULT_DETAIL_GENERATERATES = 104;

            public const Int32 RESULT_DETAIL_ERR_OPENACTIVITIES = -100;
            public const Int32 RESULT_DETAIL_ERR_OPENTASKS = -101;
            public const Int32 RESULT_DETAIL_ERR_STARTDATEMINORTHANCLOSEDATE = -102;
            public const Int32 RESULT_DETAIL_ERR_ERRORINSUBLEVEL = -103;
            public const Int32 RESULT_DETAIL_ERR_CUSTOMERNOTACTIVE = -104;
            public const Int32 RESULT_DETAIL_WRN_GENERATERATES_EMPTY = 200;
            public const Int32 RESULT_DETAIL_WRN_GENERATERATES_NOCONDITION = 201;

            /// <summary>
            /// Keys of the Data map. DATAKEY_RESULTDETAIL must stay equal to the literal
            /// "resultDetail" that ExtractResultForItem reads.
            /// </summary>
            public const String DATAKEY_PROGRESSPERC = "progressPerc";
            public const String DATAKEY_RESULTDETAIL = "resultDetail";
            public const String DATAKEY_RATEGEN = "rateGenResult";
            public const String DATAKEY_RATEGENDETAIL = "rateGenDetail";

            
            public const String DATAKEY_LEVEL = "level";


            /// <summary>
            /// Plain holder with public fields for one item's outcome, so callers need not read the
            /// Data map. ExtractResultForItem is the method that fills it.
            /// </summary>
            [Serializable]
            public class ResultClass
            {
                public ResultItemBase.ResultCodeEnum ProcessResult;
                public Int32 Action;
                public Int32 ActionDetail;
                public ResultClass()
                {
                }

            }

            /// <summary>
            /// Adds the key only when a value is supplied. An absent key is therefore how a null
            /// percentage or detail is represented, and readers have to allow for it.
            /// </summary>
            private static void AddNintValue(ResultItem ri, string key, Nullable<Int32> value)
            {
                if (value.HasValue)
                {
                    ri.Data.Add(key, value.Value);
                }
            }

            /// <summary>
            /// Task-level entry. It stores level lavoro and all three ids, so IsTheElement compares
            /// practice, activity and task ids against it.
            /// </summary>
            public static CloseItem BuildTask(Int32 practiceId, Int32 activityId, Int32 taskId, Int32 result, Nullable<Int32> resultdetail, Nullable<Int32> progressPerc)
            {
                CloseItem i = new CloseItem();
                i.Data.Add(DATAKEY_LEVEL, PianificazioneQry.LivelloEnum.lavoro);
                i.Id.Add(IDKEY_PRATICA, practiceId);
                i.Id.Add(IDKEY_ATTIVITA, activityId);
                i.Id.Add(IDKEY_LAVORO, taskId);
                AddNintValue(i, DATAKEY_PROGRESSPERC, progressPerc);
                AddNintValue(i, DATAKEY_RESULTDETAIL, resultdetail);
                i.ResultCode = result;
                return i;
            }

            /// <summary>
            /// Activity-level entry with practice and activity ids only. No task id key is added.
            /// </summary>
            public static CloseItem BuildActivity(Int32 practiceId, Int32 activityId, Int32 result, Nullable<Int32> resultdetail, Nullable<Int32> progressPerc)
            {
                CloseItem i = new CloseItem();
                i.Data.Add(DATAKEY_LEVEL, PianificazioneQry.LivelloEnum.attivita);
                i.Id.Add(IDKEY_PRATICA, practiceId);
                i.Id.Add(IDKEY_ATTIVITA, activityId);
                AddNintValue(i, DATAKEY_PROGRESSPERC, progressPerc);
                AddNintValue(i, DATAKEY_RESULTDETAIL, resultdetail);
                i.ResultCode = result;
                return i;
            }

            /// <summary>
            /// Shorthand that passes empty progress percentage and rate-generation values. Only
            /// level, practice id, result code and any detail get stored.
            /// </summary>
            public static CloseItem BuildPractice(Int32 practiceId, Int32 result, Nullable<Int32> resultdetail)
            {
                return BuildPractice(practiceId, result, resultdetail, default(Nullable<Int32>), default(Nullable<ResultItemBase.ResultCodeEnum>), default(Nullable<Int32>));
            }

            /// <summary>
            /// The rate-generation detail is written only when rateGenResult has a value, so a
            /// detail code passed with a null rateGenResult is dropped. The rate result is stored
            /// as the enum value itself.
            /// </summary>
            public static CloseItem BuildPractice(Int32 practiceId, Int32 result, Nullable<Int32> resultdetail, Nullable<Int32> progressPerc, Nullable<ResultItemBase.ResultCodeEnum> rateGenResult, Nullable<Int32> rateGenResultCode)
            {
                CloseItem i = new CloseItem();
                i.Data.Add(DATAKEY_LEVEL, PianificazioneQry.LivelloEnum.pratica);
                i.Id.Add(IDKEY_PRATICA, practiceId);
                i.ResultCode = result;
                AddNintValue(i, DATAKEY_PROGRESSPERC, progressPerc);
                AddNintValue(i, DATAKEY_RESULTDETAIL, resultdetail);
                if (rateGenResult.HasValue)
                {
                    i.Data.Add(DATAKEY_RATEGEN, rateGenResult.Value);
                    AddNintValue(i, DATAKEY_RATEGENDETAIL, rateGenResultCode);
                }
                return i;
            }

            /// <summary>
            /// Null when the item has no level key, as happens with items not made by the factories
            /// above. Otherwise the stored object is cast back to the level enum.
            /// </summary>
            public PianificazioneQry.LivelloEnum? Level
            {
                get
                {
                    if (Data.ContainsKey(DATAKEY_LEVEL))
                        return (PianificazioneQry.LivelloEnum)Data[DATAKEY_LEVEL];
                    else
                        return null;
                }
            }
            /// <summary>
            /// An item with no practice id never matches. Otherwise the practice id must be equal,
            /// and the activity and task ids are each compared with CompareNInt, which also
            /// receives null values, such as the missing activity id of a practice-level item.
            /// </summary>
            public bool IsTheElement(int practiceId, int? activityId, int? taskId)
            {
                bool retval = false;
                Nullable<int> pratica = (Nullable<int>)this.IdGet(CloseItem.IDKEY_PRATICA);
                Nullable<int> attivita = (Nullable<int>)this.IdGet(CloseItem.IDKEY_ATTIVITA);
                Nullable<int> lavoro = (Nullable<int>)this.IdGet(CloseItem.IDKEY_LAVORO);
                if (pratica != null)
                {
                    //Confronta tutti gli id che vengono passati nella funzione con il contenuto dell'elemento
                    //se c'è corrispondenza si tratta dell'elemento cercato
                    retval = ((pratica.Value == practiceId) && (VALLAREX.Cosmo.Interop.StudioClassesUtils.CompareNInt(attivita, activityId)) && (VALLAREX.Cosmo.Interop.StudioClassesUtils.CompareNInt(lavoro, taskId)));

                };
                return retval;
            }

            /// <summary>
            /// Writes the level name, then the bracketed ids for that level, then " R:" and the
            /// result code. Each id lookup has its own empty catch, so a missing key just leaves
            /// that id out. Returns an empty string when no level is stored.
            /// </summary>
            public override string ToString()
            {
                StringBuilder s = new StringBuilder();
                PianificazioneQry.LivelloEnum? l = this.Level;

                if (l.HasValue)
                {
                    s.Append(l.Value.ToString());
                    switch (l.Value)
                    {
                        case PianificazioneQry.LivelloEnum.attivita:
                            try
                            {
                                s.Append(" [" + Id[CloseItem.IDKEY_PRATICA] + "]");
                            }
                            catch
                            {
                            }
                            try
                            {
                                s.Append(" [" + Id[CloseItem.IDKEY_ATTIVITA] + "]");
                            }
                            catch
                            {
                            }
                            break;
                        case PianificazioneQry.LivelloEnum.lavoro:
                            try
                            {
                                s.Append(" [" + Id[CloseItem.IDKEY_PRATICA] + "]");
                            }
                            catch
                            {
                            }
                            try
                            {
                                s.Append(" [" + Id[CloseItem.IDKEY_ATTIVITA] + "]");
                            }
                            catch
                            {
                            }
                            try
                            {
                                s.Append(" [" + Id[CloseItem.IDKEY_LAVORO] + "]");
                            }
                            catch
                            {
                            }
                            break;
                        case PianificazioneQry.LivelloEnum.pratica:
                            try
                            {
                                s.Append(" [" + Id[CloseItem.IDKEY_PRATICA] + "]");
                            }
                            catch
                            {
                            }
                            break;
                        default:
                            break;
                    }
                    s.Append(" R:" + this.ResultCode.ToString());
                }
                return s.ToString();
            }


        }


        /// <summary>
        /// Starts as an empty list, and the setter replaces it as a whole. Every element has to be
        /// a CloseItem because GetItem casts each one in its foreach.
        /// </summary>
        ResultItemList _closeItemList = new ResultItemList();
        public ResultItemList CloseItemList
        {
            get { return _closeItemList; }
            set { _closeItemList = value; }
        }

        /// <summary>
        /// Scans the whole list without stopping, so when several items match, the last one wins.
        /// Returns null when none match.
        /// </summary>
        public CloseItem GetItem(Int32 practiceId, Nullable<Int32> activityId, Nullable<Int32> taskId)
        {
            CloseItem retval = null;
            foreach (CloseItem ci in this.CloseItemList)
            {
                if (ci.IsTheElement(practiceId, activityId, taskId))
                {
                    retval = ci;
                };
            };
            return retval;
        }

        /// <summary>
        /// Returns null when no item matches. Otherwise Action takes ResultCode, or 0 when it is
        /// empty, and ActionDetail takes the stored detail, or 0 when no detail was stored.
        /// Example: BuildPractice(5, 2, null) gives Action 2 and ActionDetail 0.
        /// </summary>
        public CloseItem.ResultClass ExtractResultForItem(Int32 practiceId, Nullable<Int32> activityId, Nullable<Int32> taskId)
        {
            CloseItem.ResultClass retval = null;
            CloseItem ci = this.GetItem(practiceId, activityId, taskId);
            if (ci != null)
            {
                retval = new CloseItem.ResultClass();
                retval.ProcessResult = ci.Result;
                retval.Action = ci.ResultCode.HasValue ? ci.ResultCode.Value : 0;
                Nullable<Int32> detail = (Nullable<Int32>)ci.DataGet("resultDetail");
                retval.ActionDetail = detail.HasValue ? detail.Value : 0;
            }
            return retval;
        }
    }
}
