/*
 * Describes one change to a template reference tree: the action, whether the destination is a
 * template or a practice, and the source and destination ids at each level. The action is
 * inserting an activity, inserting a task or adding a document. No property has a setter, so
 * inside this class only the static factories fill the fields. The public parameterless
 * constructor leaves Action and EntityType at undefined. ActivityNewToTaskNew derives a
 * task-insert request from an activity-insert one, and SourceGet and DestGet regroup the stored
 * ids into BaseIdStructure values.
 */
using System;

using System.Runtime.Serialization;
using System.IO;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateReferenceTreeUpdate : ICloneable
    {
        /// <summary>
        /// Sets the source template and activity and the destination template. The task ids and
        /// document id stay unset, so SourceGet is at activity level and DestGet at template level.
        /// </summary>
        public static TemplateReferenceTreeUpdate ActivityTemplateNew(int sourceTemplateId, int sourceActivityId, int destTemplateId)
        {
            TemplateReferenceTreeUpdate r = new TemplateReferenceTreeUpdate();
            r._action = ActionEnum.activityInsert;
            r._entityType = EntityTypeEnum.template;
            r._sourceTemplateId.Set(sourceTemplateId);
            r._sourceActivityId.Set(sourceActivityId);
            r._destTemplatePracticeId.Set(destTemplateId);
            return r;
        }

        /// <summary>
        /// Differs from ActivityTemplateNew only in EntityType practice; destPracticeId goes into
        /// the same _destTemplatePracticeId field.
        /// </summary>
        public static TemplateReferenceTreeUpdate ActivityPracticeNew(int sourceTemplateId, int sourceActivityId, int destPracticeId)
        {
            TemplateReferenceTreeUpdate r = new TemplateReferenceTreeUpdate();
            r._action = ActionEnum.activityInsert;
            r._entityType = EntityTypeEnum.practice;
            r._sourceTemplateId.Set(sourceTemplateId);
            r._sourceActivityId.Set(sourceActivityId);
            r._destTemplatePracticeId.Set(destPracticeId);
            return r;
        }

        /// <summary>
        /// For example, ActivityPracticeNew(10, 20, 30).ActivityNewToTaskNew(40, 50) returns
        /// TaskPracticeNew(10, 20, 40, 30, 50): source template 10, activity 20 and task 40, with
        /// destination practice 30 and activity 50. A new object is returned and this one is left
        /// unchanged. Any action other than activityInsert throws.
        /// </summary>
        public TemplateReferenceTreeUpdate ActivityNewToTaskNew(int sourceTaskId, int destActivityId)
        {
            if (_action == ActionEnum.activityInsert)
            {
                if (_entityType == EntityTypeEnum.practice)
                    return TaskPracticeNew(this.SourceTemplateId.Value, this.SourceActivityId.Value, sourceTaskId,
                        this.DestTemplatePracticeId.Value, destActivityId);
                else
                    return TaskTemplateNew(this.SourceTemplateId.Value, this.SourceActivityId.Value, sourceTaskId,
                        this.DestTemplatePracticeId.Value, destActivityId);
            }
            else
                throw new Exception("invalid action");
        }

        /// <summary>
        /// Fills five ids; DestTaskId and SourceDocumentId stay unset, so DestGet is at activity
        /// level.
        /// </summary>
        public static TemplateReferenceTreeUpdate TaskPracticeNew(int sourceTemplateId, int sourceActivityId, int sourceTaskId,
            int destPracticeId, int destActivityId)
        {
            TemplateReferenceTreeUpdate r = new TemplateReferenceTreeUpdate();
            r._action = ActionEnum.taskInsert;
            r._entityType = EntityTypeEnum.practice;
            r._sourceTemplateId.Set(sourceTemplateId);
            r._sourceActivityId.Set(sourceActivityId);
            r._sourceTaskId.Set(sourceTaskId);
            r._destTemplatePracticeId.Set(destPracticeId);
            r._destActivityId.Set(destActivityId);
            return r;
        }

        /// <summary>
        /// Same as TaskPracticeNew but with EntityType template; the argument named destPracticeId
        /// is stored as the destination template id.
        /// </summary>
        public static TemplateReferenceTreeUpdate TaskTemplateNew(int sourceTemplateId, int sourceActivityId, int sourceTaskId,
            int destPracticeId, int destActivityId)
        {
            TemplateReferenceTreeUpdate r = new TemplateReferenceTreeUpdate();
            r._action = ActionEnum.taskInsert;
            r._entityType = EntityTypeEnum.template;
            r._sourceTemplateId.Set(sourceTemplateId);
            r._sourceActivityId.Set(sourceActivityId);
            r._sourceTaskId.Set(sourceTaskId);
            r._destTemplatePracticeId.Set(destPracticeId);
            r._destActivityId.Set(destActivityId);
            return r;
        }

        /// <summary>
        /// Copies all three levels of both structures as they are, nulls included, so the document
        /// can be aimed at a template, activity or task. These two factories are the only ones that
        /// set DestTaskId and SourceDocumentId. A null sourceIndexes or descIndexes throws
        /// NullReferenceException.
        /// </summary>
        public static TemplateReferenceTreeUpdate DocTemplateAdd(BaseIdStructure sourceIndexes, BaseIdStructure descIndexes, int templateDocId)
        {
            TemplateReferenceTreeUpdate r = new TemplateReferenceTreeUpdate();
            r._action = ActionEnum.docAdd;
            r._entityType = EntityTypeEnum.template;
            r._sourceTemplateId.Set(sourceIndexes.PracticeTemplateId);
            r._sourceActivityId.Set(sourceIndexes.ActivityId);
            r._sourceTaskId.Set(sourceIndexes.TaskId);
            r._destTemplatePracticeId.Set(descIndexes.PracticeTemplateId);
            r._destActivityId.Set(descIndexes.ActivityId);
            r._destTaskId.Set(descIndexes.TaskId);
            r._sourceDocumentId.Set(templateDocId);
            return r;
        }

        /// <summary>
        /// Same as DocTemplateAdd except that EntityType is practice.
        /// </summary>
        public static TemplateReferenceTreeUpdate DocPracticeAdd(BaseIdStructure sourceIndexes, BaseIdStructure descIndexes, int templateDocId)
        {
            TemplateReferenceTreeUpdate r = new TemplateReferenceTreeUpdate();
            r._action = ActionEnum.docAdd;
            r._entityType = EntityTypeEnum.practice;
            r._sourceTemplateId.Set(sourceIndexes.PracticeTemplateId);
            r._sourceActivityId.Set(sourceIndexes.ActivityId);
            r._sourceTaskId.Set(sourceIndexes.TaskId);
            r._destTemplatePracticeId.Set(descIndexes.PracticeTemplateId);
            r._destActivityId.Set(descIndexes.ActivityId);
            r._destTaskId.Set(descIndexes.TaskId);
            r._sourceDocumentId.Set(templateDocId);
            return r;
        }


        public EntityTypeEnum EntityType
        {
            get { return _entityType; }
        }

        public ActionEnum Action
        {
            get { return _action; }
        }

        /// <summary>
        /// Nothing in this class assigns _insertPos after its initializer, so instances built by
        /// the factories report afterPrev.
        /// </summary>
        public InsertPosEnum InsertPos
        {
            get { return _insertPos; }
        }

        public int? SourceTemplateId
        {
            get { return _sourceTemplateId.Get(); }
        }

        public int? SourceActivityId
        {
            get { return _sourceActivityId.Get(); }
        }

        public int? DestTemplatePracticeId
        {
            get { return _destTemplatePracticeId.Get(); }
        }

        public int? DestActivityId
        {
            get { return _destActivityId.Get(); }
        }

        public int? DestTaskId
        {
            get { return _destTaskId.Get(); }
        }

        public int? SourceTaskId
        {
            get { return _sourceTaskId.Get(); }
        }

        public int? SourceDocumentId
        {
            get { return _sourceDocumentId.Get(); }
        }

        /// <summary>
        /// Builds a new BaseIdStructure from the stored ids on each call; changing the result does
        /// not change this request.
        /// </summary>
        public BaseIdStructure SourceGet()
        {
            return new BaseIdStructure(_sourceTemplateId.Get(), _sourceActivityId.Get(), _sourceTaskId.Get());
        }

        public BaseIdStructure DestGet()
        {
            return new BaseIdStructure(_destTemplatePracticeId.Get(), _destActivityId.Get(), _destTaskId.Get());
        }

        /// <summary>
        /// The serializer round trip copies the private fields, so the copy keeps Action,
        /// EntityType, InsertPos and every id.
        /// </summary>
        public object Clone()
        {
            DataContractSerializer b = new DataContractSerializer(GetType());
            MemoryStream ms = new MemoryStream();
            b.WriteObject(ms, this);

            ms.Flush();
            ms.Position = 0;

            return b.ReadObject(ms);
        }
        private InsertPosEnum _insertPos = InsertPosEnum.afterPrev;
        private NullableInt _sourceTemplateId = new NullableInt();
        private NullableInt _sourceActivityId = new NullableInt();
        private NullableInt _destTemplatePracticeId = new NullableInt();
        private NullableInt _destActivityId = new NullableInt();
        private NullableInt _destTaskId = new NullableInt();
        private NullableInt _sourceTaskId = new NullableInt();
        private NullableInt _sourceDocumentId = new NullableInt();


        public TemplateReferenceTreeUpdate()
        { }

        /// <summary>
        /// These stay at the zero value, undefined, until a factory assigns them.
        /// </summary>
        private EntityTypeEnum _entityType;
        private ActionEnum _action;


        public enum EntityTypeEnum
        {
            undefined,
            practice,
            template
        }

        public enum ActionEnum
        {
            undefined,
            activityInsert,
            taskInsert,
            docAdd
        }

        /// <summary>
        /// Of these values, only afterPrev is assigned anywhere in this class.
        /// </summary>
        public enum InsertPosEnum
        { 
            first,
            last,
            befeoreNext,
            afterPrev            
        }


    }
}
