/*
 * Holds two layers of practice comparison. TemplateReferenceTreeComparePractice is the result node
 * for one practice: it carries field differences, differing and missing activities and missing
 * documents, and gathers missing documents down through activities and tasks. ComparePractice is a
 * field comparer whose constructor registers one comparer per slot in AvailableFields order. Its
 * DoCompare reads each requested field from the template and the practice, hands the pair to that
 * slot's comparer, and records the outcome in the result array that CompareBase later filters into
 * CompareResultItem lists.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Remoting;


using VALLAREX.DataAccess.Globalization;

namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		/// <summary>
		/// Practice compare
		/// </summary>
		[System.Serializable]
		public class TemplateReferenceTreeComparePractice : TemplateReferenceTreeCompare, ITemplateReferenceTreeComparePracticeTemplate
		{
			#region enums
			#endregion

			#region static strong members
			/// <summary>
			/// Builds the result for a practice in one step. The activity and document lists are
			/// kept by reference, while the entries of differences are added to the base list.
			/// </summary>
			public static TemplateReferenceTreeComparePractice CreatePracticeDifferent(int practiceId, TemplateReferenceTreeCompareActivityList activityDifferent,
				TemplateReferenceTreeCompareActivityList activityNotPresent, CompareResultItemList differences, TemplateReferenceTreeCompareDocList docNotPresent)
			{
				TemplateReferenceTreeComparePractice m = new TemplateReferenceTreeComparePractice();
				m.PracticeId = practiceId;
				m.ActivityDifferent = activityDifferent;
				m.ActivityNotPresent = activityNotPresent;
				// AddRange throws ArgumentNullException when differences is null, so an empty list
				// is needed when no field differs.
				m.Differences.AddRange(differences);
				m.DocNotPresent = docNotPresent;
				return m;
			}
			#endregion

			#region attributes
			/// <summary>
			/// Plain int as given to the factory, so unlike the NullableInt ids of other result
			/// types it cannot be unset.
			/// </summary>
			private int _practiceId;
			private TemplateReferenceTreeCompareActivityList _activityDifferent;
			private TemplateReferenceTreeCompareActivityList _activityNotPresent;
			private TemplateReferenceTreeCompareDocList _docNotPresent;
			#endregion

			#region constructors
			private TemplateReferenceTreeComparePractice()
			{
			}
			#endregion

			#region properties get/set

			/// <summary>
			/// Practice id from server (used above all for practice stub creation)
			/// </summary>
			public int PracticeId
			{
				get { return _practiceId; }
				protected set { _practiceId = value; }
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
				// Differing or missing activities do not make the practice count as different
				// here; only its own field differences and missing documents do.
				return _differences.Count > 0 || (_docNotPresent != null && _docNotPresent.Count > 0);
			}

			public TemplateReferenceTreeCompareDocList DocNotPresentGetAll()
			{
				// Collects documents across three levels: this practice's own list, then each
				// differing activity's list, which in turn includes its differing tasks' lists.
				// For example, one document here plus an activity with two own documents and one
				// task with one document yields four.
				TemplateReferenceTreeCompareDocList ret = new TemplateReferenceTreeCompareDocList();
				if (_docNotPresent != null && _docNotPresent.Count > 0)
				{
					ret.AddRange(_docNotPresent);
				}
				if (_activityDifferent != null && _activityDifferent.Count > 0)
				{
					foreach (TemplateReferenceTreeCompareActivity diff in _activityDifferent)
					{
						// Recursion stops at tasks, whose DocNotPresentGetAll returns only their
						// own list.
						ret.AddRange(diff.DocNotPresentGetAll());
					}
				}
				return ret;
			}
			#endregion
		}

        /// <summary>
        /// Dati di template simili a quelli di file.
        /// </summary>
		public class ComparePractice : CompareBase
        {
			#region attributes
            public const int INDEX_UIF = 0;
			public const int INDEX_descrizione_1 = 1;
			public const int INDEX_descrizione_2 = 2;
			public const int INDEX_descrizione_3 = 3;
			public const int INDEX_descrizione_4 = 4;
			public const int INDEX_descrizione_5 = 5;
			public const int INDEX_note_1 = 6;
			public const int INDEX_note_2 = 7;
			public const int INDEX_note_3 = 8;
			public const int INDEX_note_4 = 9;
			public const int INDEX_note_5 = 10;
			#endregion

			/// <summary>
			/// Sizes the comparer and result arrays to eleven slots, 0 to 10. The CompareActivity
			/// constants used below have the same values as this class's own.
			/// </summary>
			public ComparePractice(ProductLanguagesInfo productLanguagesInfo)
                : base(11)
            {
                //NOTE i soli campi su cui permetto modifiche nonstandard, che come tarsformazioni possono solo eliminare valori
                //estraneosi a template non presenti (non è stata prevista la modifica d'un nonstandard)
                //per lo piu' incorreggibile se si vuol conservare in sostanza l'indipendenza dello studio.
                foreach (FieldFilterEnum ffe in ComparePractice.AvailableFields())
                {
                    // Slots are filled in the order AvailableFields returns. AddComparer on an
                    // occupied slot replaces both its comparer and its field mapping, so a later
                    // case overrides an earlier one at the same slot.
                    switch (ffe)
                    {
						case TemplateReferenceTree.FieldFilterEnum.uif :
							// The identifier is a single plain string, so it uses the single-value
							// comparer rather than the per-language one.
							AddComparer(ComparePractice.INDEX_UIF, new CompareItemString(ComparePractice.INDEX_UIF), ffe);
							break;
						case TemplateReferenceTree.FieldFilterEnum.descrizione :
							AddComparer(CompareActivity.INDEX_descrizione_1, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_1, 0, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_descrizione_2, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_2, 1, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_descrizione_3, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_3, 2, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_descrizione_4, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_4, 3, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_descrizione_5, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_5, 4, productLanguagesInfo), ffe);
							break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_1 :
							AddComparer(CompareActivity.INDEX_descrizione_2, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_2, 0, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_2 :
							AddComparer(CompareActivity.INDEX_descrizione_2, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_2, 1, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_3 :
							AddComparer(CompareActivity.INDEX_descrizione_3, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_3, 2, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_4 :
							AddComparer(CompareActivity.INDEX_descrizione_4, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_4, 3, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_5 :
							AddComparer(CompareActivity.INDEX_descrizione_5, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_5, 4, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note:
							AddComparer(CompareActivity.INDEX_note_1, new CompareItemStringMulti(CompareActivity.INDEX_note_1, 0, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_note_1, new CompareItemStringMulti(CompareActivity.INDEX_note_2, 1, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_note_1, new CompareItemStringMulti(CompareActivity.INDEX_note_3, 2, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_note_1, new CompareItemStringMulti(CompareActivity.INDEX_note_4, 3, productLanguagesInfo), ffe);
							AddComparer(CompareActivity.INDEX_note_1, new CompareItemStringMulti(CompareActivity.INDEX_note_5, 4, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_1 :
							AddComparer(CompareActivity.INDEX_note_1, new CompareItemStringMulti(CompareActivity.INDEX_note_1, 0, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_2 :
							AddComparer(CompareActivity.INDEX_note_2, new CompareItemStringMulti(CompareActivity.INDEX_note_2, 1, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_3 :
							AddComparer(CompareActivity.INDEX_note_3, new CompareItemStringMulti(CompareActivity.INDEX_note_3, 2, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_4 :
							AddComparer(CompareActivity.INDEX_note_4, new CompareItemStringMulti(CompareActivity.INDEX_note_4, 3, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_5 :
							AddComparer(CompareActivity.INDEX_note_5, new CompareItemStringMulti(CompareActivity.INDEX_note_5, 4, productLanguagesInfo), ffe);
						    break;
                    }
                }
            }

            #region methods
            /// <summary>
            /// Lists the fields the constructor registers, in registration order. Changing the
            /// order changes which registration wins where cases share a slot.
            /// </summary>
            public static List<FieldFilterEnum> AvailableFields()
            {
                return new List<FieldFilterEnum>(new FieldFilterEnum[] { 
                    TemplateReferenceTree.FieldFilterEnum.uif,
                    TemplateReferenceTree.FieldFilterEnum.descrizione,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_1,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_2,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_3,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_4,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_5,
                    TemplateReferenceTree.FieldFilterEnum.note,
                    TemplateReferenceTree.FieldFilterEnum.note_1,
                    TemplateReferenceTree.FieldFilterEnum.note_2,
                    TemplateReferenceTree.FieldFilterEnum.note_3,
                    TemplateReferenceTree.FieldFilterEnum.note_4,
                    TemplateReferenceTree.FieldFilterEnum.note_5
                });
            }

            /// <summary>
            /// Compares a template with a practice field by field. For example, fieldList [uif,
            /// note_1] writes slot 0 by comparing the template's Uif with the practice's
            /// practice_idcodiceuic dynamic field. It writes slot 6 by comparing Note with
            /// practice_note, and leaves every other slot untouched.
            /// </summary>
            public CompareResultValueEnum[] DoCompare(IStrutturaModelloPraticaTemplateComplete m1, Struttura.Pratica p2, List<FieldFilterEnum> fieldList)
			{
				// A null list means every FieldFilterEnum value. Members without a case below,
				// such as none, descrizione, note or sequence, fall to default and write nothing.
				if (fieldList == null)
				{
					fieldList = new List<FieldFilterEnum>();
					foreach (FieldFilterEnum ffe in Enum.GetValues(typeof(FieldFilterEnum)))
					{
						fieldList.Add(ffe);
					}
				}
				int index;
				foreach (FieldFilterEnum ffe in fieldList)
				{
					switch (ffe)
					{
						case FieldFilterEnum.uif:
							index = INDEX_UIF;
							// The dynamic field is cast to string, so a non-string value throws
							// InvalidCastException, while null passes through and is compared as
							// missing.
							string v2 = (string)p2.DynamicFields[StrutturaQry.DynamicFieldEnum.practice_idcodiceuic];
							_checkSum[index] = _compareBase[index].DoCompare(m1.Uif, v2);
							break;
						case FieldFilterEnum.descrizione_1:
							index = INDEX_descrizione_1;
							// Each description slot gets the same full Description values; the
							// comparer registered at that slot picks its own language position out
							// of them.
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, p2.Description);
							break;
						case FieldFilterEnum.descrizione_2:
							index = INDEX_descrizione_2;
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, p2.Description);
							break;
						case FieldFilterEnum.descrizione_3:
							index = INDEX_descrizione_3;
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, p2.Description);
							break;
						case FieldFilterEnum.descrizione_4:
							index = INDEX_descrizione_4;
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, p2.Description);
							break;
						case FieldFilterEnum.descrizione_5:
							index = INDEX_descrizione_5;
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, p2.Description);
							break;
						case FieldFilterEnum.note_1:
							index = INDEX_note_1;
							// The practice note comes from a dynamic field rather than a property,
							// and is read again for each language slot.
							string v6 = (string)p2.DynamicFields[StrutturaQry.DynamicFieldEnum.practice_note];
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, v6);
							break;
						case FieldFilterEnum.note_2:
							index = INDEX_note_2;
							string v7 = (string)p2.DynamicFields[StrutturaQry.DynamicFieldEnum.practice_note];
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, v7);
							break;
						case FieldFilterEnum.note_3:
							index = INDEX_note_3;
							string v8 = (string)p2.DynamicFields[StrutturaQry.DynamicFieldEnum.practice_note];
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, v8);
							break;
						case FieldFilterEnum.note_4:
							index = INDEX_note_4;
							string v9 = (string)p2.DynamicFields[StrutturaQry.DynamicFieldEnum.practice_note];
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, v9);
							break;
						case FieldFilterEnum.note_5:
							index = INDEX_note_5;
							string v10 = (string)p2.DynamicFields[StrutturaQry.DynamicFieldEnum.practice_note];
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, v10);
							break;
						default: break;
					}
				}
				// Returns the instance's own array, not a copy. The next call overwrites it, and
				// slots not compared in a call keep earlier results, which are notChecked on a
				// fresh instance.
				return _checkSum;
			}

			/// <summary>
			/// Produces an empty string; no field or result is rendered.
			/// </summary>
			public override string ToString()
			{
				StringBuilder ret = new StringBuilder();

				return ret.ToString();
			}
			#endregion
        }
	}
}
