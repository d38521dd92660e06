/*
 * Represents the comparison result for one activity: ids and description from the template side,
 * ids from the compared side, field differences, and lists of differing tasks, missing tasks and
 * missing documents. Instances come only from the two factories, since the constructor is private.
 * DocNotPresentGetAll gathers this activity's missing documents together with those reported under
 * its differing tasks. The practice and template results call it in turn when they collect
 * documents across the tree.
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
        /// Activity may be different, not present, or not found docs (each of them has its own unique aknowledge).
        /// </summary>
		[Serializable]
		public class TemplateReferenceTreeCompareActivity : TemplateReferenceTreeCompare
		{
			#region static strong members
            /// <summary>
            /// Values diff Template were known at  first time. 
            /// </summary>
			public static TemplateReferenceTreeCompareActivity CreateActivityNotPresent(int templateId, int templateActivityId,
				string templateActivityDesc, int diffTemplateId)
			{
				// Fills only the template-side ids, the description and the compared template id.
				// The compared activity id stays unset and the task and document lists stay null,
				// so readers must check for null.
				TemplateReferenceTreeCompareActivity m = new TemplateReferenceTreeCompareActivity();
				m.TemplateId = templateId;
				m.ActivityId = templateActivityId;
				m.ActivityDesc = templateActivityDesc;
				m._defftemplateId.Set(diffTemplateId);
				return m;
			}
			
            /// <summary>
            /// Values diff Template were known at  first time. 
            /// </summary>
			public static TemplateReferenceTreeCompareActivity CreateActivityDifferent(
				int structTemplateId, int structTemplateActivityId, string structTemplateActivityDesc, int diffTemplateId, int diffTemplateActivityId,
				TemplateReferenceTreeCompareTaskList taskDifferent, TemplateReferenceTreeCompareTaskList taskNotPresent, 
				CompareResultItemList differences, TemplateReferenceTreeCompareDocList docNotPresent)
			{
				TemplateReferenceTreeCompareActivity m = new TemplateReferenceTreeCompareActivity();
				m._templateId.Set(structTemplateId);
				m._templateActivityId.Set(structTemplateActivityId);
				m.ActivityDesc = structTemplateActivityDesc;
				m._defftemplateId.Set(diffTemplateId);
				m._difftemplateActivityId.Set(diffTemplateActivityId);
				m.TaskDifferent = taskDifferent;
				m.TaskNotPresent = taskNotPresent;
				// ArrayList.AddRange throws ArgumentNullException on null, so callers pass an
				// empty CompareResultItemList when nothing differs.
				m.Differences.AddRange(differences);
				m.DocNotPresent = docNotPresent;
				return m;
			}
			#endregion

			#region attributes

			/// <summary>
			/// Each int? property below reads and writes through one of these NullableInt holders
			/// rather than storing an int? directly.
			/// </summary>
			private NullableInt _templateId = new NullableInt(); //may be null
			private NullableInt _templateActivityId = new NullableInt(); //may be null
			private string _templateActivityDesc;

			private NullableInt _defftemplateId = new NullableInt(); //may be null
			private NullableInt _difftemplateActivityId = new NullableInt();

			/// <summary>
			/// Null on results built by CreateActivityNotPresent.
			/// </summary>
			private TemplateReferenceTreeCompareTaskList _taskDifferent;
			private TemplateReferenceTreeCompareTaskList _taskNotPresent;
			private TemplateReferenceTreeCompareDocList _docNotPresent;
			#endregion

			#region constructors
			private TemplateReferenceTreeCompareActivity()
			{
			}
			#endregion

			#region properties get/set
			public int? TemplateId
			{
				get
				{
					return _templateId.Get();
				}
				protected set
				{
					_templateId.Set(value);
				}
			}

			public int? ActivityId
			{
				get
				{
					return _templateActivityId.Get();
				}
				protected set
				{
					_templateActivityId.Set(value);
				}
			}

			/// <summary>
			/// Activity desc
			/// </summary>
			public string ActivityDesc 
			{
				get { return _templateActivityDesc; }
				protected set { _templateActivityDesc = value; } 
			}

			public int? DiffTemplateId
			{
				get
				{
					return _defftemplateId.Get();
				}
				protected set
				{
					_defftemplateId.Set(value);
				}
			}

			public int? DiffActivityId
			{
				get
				{
					return _difftemplateActivityId.Get();
				}
				protected set
				{
					_difftemplateActivityId.Set(value);
				}
			}

            public TemplateReferenceTreeCompareTaskList TaskDifferent
            {
                get
                {
                    return _taskDifferent;
                }
                protected set
                {
                    _taskDifferent = value;
                }
            } 
			public TemplateReferenceTreeCompareTaskList TaskNotPresent
			{
				get 
				{
					return _taskNotPresent;
				}
                protected set
                {
                    _taskNotPresent = value;
                } 
			}

			/// <summary>
			/// Attachments not found.
			/// </summary>
			public TemplateReferenceTreeCompareDocList DocNotPresent
			{
				get
				{
					return _docNotPresent;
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
				// Only this activity's own differences and documents count. A change confined to a
				// child task is visible through TaskDifferent, not through this result.
				return _differences.Count > 0 || (_docNotPresent != null && _docNotPresent.Count > 0);
			}

			public TemplateReferenceTreeCompareDocList DocNotPresentGetAll()
			{
				// Builds a new list on each call. For example, two own missing documents plus
				// differing tasks reporting one and zero give three entries, in that order.
				TemplateReferenceTreeCompareDocList ret = new TemplateReferenceTreeCompareDocList();
				if (_docNotPresent != null && _docNotPresent.Count > 0)
				{
					ret.AddRange(_docNotPresent);
				}
				if (_taskDifferent != null && _taskDifferent.Count > 0)
				{
					// Only TaskDifferent is walked; entries in TaskNotPresent contribute no
					// documents.
					foreach (TemplateReferenceTreeCompareTask diff in _taskDifferent)
					{
						ret.AddRange(diff.DocNotPresentGetAll());
					}
				}
				return ret;
			}

			#endregion
		}
	}
}
