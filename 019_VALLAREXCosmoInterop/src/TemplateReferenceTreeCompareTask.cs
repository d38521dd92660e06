/*
 * Represents the comparison result for one task: template-side ids and description, compared-side
 * ids, field differences, missing documents and two deadline results. The two factories cover the
 * not-present and different cases, and the private constructor makes them the only way to build an
 * instance. Activity results call DocNotPresentGetAll on each differing task when gathering
 * missing documents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;



using VALLAREX.DataAccess.Globalization;

namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		#region attribute
		#endregion

		#region methods
		#endregion

        /// <summary>
        /// A Task may be differents, may miss one or more expected attachments.
        /// </summary>
		[Serializable]
		public class TemplateReferenceTreeCompareTask : TemplateReferenceTreeCompare
		{
			#region static strong members
            /// <summary>
            /// Task not present
            /// </summary>
			public static TemplateReferenceTreeCompareTask CreateTaskNotPresent(int templatepracticeId, int activityId, int taskId,
				string desc, int diffTemplateId, int diffActivityId)
			{
				// A missing task records ids on both sides but no differences, no documents and no
				// deadlines.
				TemplateReferenceTreeCompareTask m = new TemplateReferenceTreeCompareTask(CompareBase.CompareResultValueEnum.nullV2);
				m.TemplateId = templatepracticeId;
				m.ActivityId = activityId;
				m.TaskId = taskId;
				m.TaskDesc = desc;
				m._diffactivityId.Set(diffActivityId);
				m._difftemplatePracticeId.Set(diffTemplateId);
				return m;
			}

            /// <summary>
            /// Task Different.
            /// </summary>
			public static TemplateReferenceTreeCompareTask CreateTaskDifferent(int templatepracticeId, int activityId, int taskId,
				string desc, CompareResultItemList differences, TemplateReferenceTreeCompareDocList docNotPresent,
                CompareResultDeadLine resCompNorm, CompareResultDeadLine resCompOper)
			{
				// A differing task records its field differences, its missing documents and both
				// deadline results.
				TemplateReferenceTreeCompareTask m = new TemplateReferenceTreeCompareTask(CompareBase.CompareResultValueEnum.different);
				m.TemplateId = templatepracticeId;
				m.ActivityId = activityId;
				m.TaskId = taskId;
				m.TaskDesc = desc;
				// AddRange throws ArgumentNullException when differences is null.
				m.Differences.AddRange(differences);
				m._docNotPresent = docNotPresent;
                // Both deadline results are added unconditionally, so a differing task's deadline
                // list always holds exactly two entries, resCompNorm first. Either entry may be
                // null.
                m.CompareResultDeadLines.Add(resCompNorm);
                m.CompareResultDeadLines.Add(resCompOper);
				return m;
			}
			#endregion

			#region enums
			#endregion

			#region attributes
			private NullableInt _templatePracticeId = new NullableInt(); //template_practice in the case of no refresh template upate, or existing id in the case of update
			private NullableInt _taskId = new NullableInt();
			private NullableInt _activityId = new NullableInt();
			private string _taskDesc;
			private NullableInt _diffactivityId = new NullableInt(); //may be null
			private NullableInt _difftemplatePracticeId = new NullableInt(); //may be null

			private TemplateReferenceTreeCompareDocList _docNotPresent;
			#endregion

			#region constructors
			private TemplateReferenceTreeCompareTask(CompareBase.CompareResultValueEnum value)
			{
			}
			#endregion

			#region properties get/set
			public int? TemplateId
			{
				get
				{
					return _templatePracticeId.Get();
				}
				protected set
				{
					_templatePracticeId.Set(value);
				}
			}

			public int? TaskId
			{
				get
				{
					return _taskId.Get();
				}
				protected set
				{
					_taskId.Set(value);
				}
			}

			public int? ActivityId
			{
				get
				{
					return _activityId.Get();
				}
				protected set
				{
					_activityId.Set(value);
				}
			}

			/// <summary>
			/// Task desc
			/// </summary>
			public string TaskDesc 
			{
				get { return _taskDesc; }
				protected set { _taskDesc = value; } 
			}

			public int? DiffActivityId
			{
				get
				{
					return _diffactivityId.Get();
				}
				protected set
				{
					_diffactivityId.Set(value);
				}
			}

			public int? DiffTemplatePracticeId
			{
				get
				{
					return _difftemplatePracticeId.Get();
				}
				protected set
				{
					_difftemplatePracticeId.Set(value);
				}
			}
			public TemplateReferenceTreeCompareDocList DocNotPresent
			{
				get
				{
					return _docNotPresent ;
				}
                protected set
                {
                    _docNotPresent = value;
                }
			}
			#endregion

			#region methods
			public override bool IsDifferent()
			{
				// Missing documents count as a difference even when no field differs.
				return _differences.Count > 0 || (_docNotPresent != null && _docNotPresent.Count > 0);
			}

			public TemplateReferenceTreeCompareDocList DocNotPresentGetAll()
			{
				// Leaf of the document collection: only this task's own list is copied, and an
				// empty list is returned when that list is null.
				TemplateReferenceTreeCompareDocList ret = new TemplateReferenceTreeCompareDocList();
				if (_docNotPresent != null && _docNotPresent.Count > 0)
				{
					ret.AddRange(_docNotPresent);
				}
				return ret;
			}
			#endregion
		}
	}
}
