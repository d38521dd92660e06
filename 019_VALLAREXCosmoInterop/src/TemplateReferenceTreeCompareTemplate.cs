/*
 * Represents the top comparison result for a template: field differences, differing and missing
 * activities, and missing documents, all built in one step by CreateTemplateDifferent. Unlike the
 * practice and activity results, IsDifferent here also counts the activity lists.
 * DocNotPresentGetAll walks down through differing activities to their tasks. A
 * TemplateReferenceTree node holds one of these as its Differences.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;


using VALLAREX.DataAccess.Globalization;

namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		#region attributes
		#endregion

		#region properties get/set
		#endregion

		#region methods
		#endregion

		/// <summary>
		/// Template check
		/// </summary>
		[System.Serializable]
		public class TemplateReferenceTreeCompareTemplate : TemplateReferenceTreeCompare, ITemplateReferenceTreeComparePracticeTemplate
		{
			#region enums
			#endregion

			#region static strong members
			public static TemplateReferenceTreeCompareTemplate CreateTemplateDifferent(int practiceId, TemplateReferenceTreeCompareActivityList activityDifferent,
				TemplateReferenceTreeCompareActivityList activityNotPresent, CompareResultItemList differences, TemplateReferenceTreeCompareDocList docNotPresent)
			{
				TemplateReferenceTreeCompareTemplate m = new TemplateReferenceTreeCompareTemplate();
				// The id argument, named practiceId, is stored as TemplatePracticeId.
				m.TemplatePracticeId = practiceId;
				m.ActivityDifferent = activityDifferent;
				m.ActivityNotPresent = activityNotPresent;
				m.Differences.AddRange(differences);
				// AddRange requires a non-null differences argument.
				m.DocNotPresent = docNotPresent;
				return m;
			}
			#endregion

			#region attributes
			private NullableInt _templateId = new NullableInt();
		
			private TemplateReferenceTreeCompareActivityList _activityDifferent;
			private TemplateReferenceTreeCompareActivityList _activityNotPresent;
			private TemplateReferenceTreeCompareDocList _docNotPresent;
			#endregion

			#region constructors
			/// <summary>
			/// Public, unlike the other result constructors, so an empty result can be built
			/// directly. Its activity and document lists stay null, and its differences list stays
			/// empty.
			/// </summary>
			public TemplateReferenceTreeCompareTemplate()
			{
			}
			#endregion

			#region properties get/set
            /// <summary>
            /// Contiene l'id di 'template_practice'.
            /// </summary>
			public int? TemplatePracticeId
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

			public TemplateReferenceTreeCompareActivityList ActivityDifferent
			{
				get 
				{
					return _activityDifferent;
				}
                protected set 
                { 
                    _activityDifferent = value; 
                }
			}

            public TemplateReferenceTreeCompareActivityList ActivityNotPresent
			{
				get 
				{
					return _activityNotPresent;
				}
                protected set 
                { 
                    _activityNotPresent = value; 
                }
			}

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
				// Any non-empty list makes the template different; null lists count as empty.
				return (_differences != null && _differences.Count > 0) ||
					(_activityDifferent != null && _activityDifferent.Count > 0) ||
					(_activityNotPresent != null && _activityNotPresent.Count > 0) ||
					(_docNotPresent != null && _docNotPresent.Count > 0);
			}

			public TemplateReferenceTreeCompareDocList DocNotPresentGetAll()
			{
				// Same collection order as at the practice level: own documents first, then each
				// differing activity's documents, which include those of its differing tasks.
				TemplateReferenceTreeCompareDocList ret = new TemplateReferenceTreeCompareDocList();
				if (_docNotPresent != null && _docNotPresent.Count > 0)
				{
					ret.AddRange(_docNotPresent);
				}
				if (_activityDifferent != null && _activityDifferent.Count > 0)
				{
					foreach (TemplateReferenceTreeCompareActivity diff in _activityDifferent)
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
