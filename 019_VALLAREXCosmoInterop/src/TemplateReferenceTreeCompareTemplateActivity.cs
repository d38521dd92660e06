/*
 * Compares a template activity with a stored activity. The constructor registers eleven comparers:
 * an int comparer for the sequence and a per-language string comparer for each of five description
 * and five note slots. DoCompare reads each requested field from the template activity's
 * properties and from the stored activity's properties or dynamic fields. It stores the outcome in
 * that field's slot and returns the result array that CompareBase filters into items.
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
        /// Lazy loaded from file.
        /// </summary>
		public class CompareActivity : CompareBase
        {
			#region attributes
            /// <summary>
            /// Slot numbers into the comparer and result arrays; they must stay below the eleven
            /// passed to CompareBase.
            /// </summary>
            public const int INDEX_sequenza = 0;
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
			/// Eleven slots, 0 to 10, one per constant above. Every slot gets registered, which
			/// GetResultEx relies on when it reads each slot's field.
			/// </summary>
			public CompareActivity(ProductLanguagesInfo productLanguagesInfo)
                : base(11)
            {
				foreach (FieldFilterEnum ffe in CompareActivity.AvailableFields())
                {
                    switch (ffe)
                    {
                        case TemplateReferenceTree.FieldFilterEnum.sequence:
							// Sequence is numeric, so the int comparer reports nullV1 or nullV2
							// when only one side has a value.
							AddComparer(CompareActivity.INDEX_sequenza, new CompareItemInt(CompareActivity.INDEX_sequenza), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_1 :
							// The third argument is the language position: descrizione_1 reads
							// position 0 and descrizione_5 position 4, and notes follow the same
							// scheme.
							AddComparer(CompareActivity.INDEX_descrizione_1, new CompareItemStringMulti(CompareActivity.INDEX_descrizione_1, 0, productLanguagesInfo), ffe);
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
            /// Unlike the practice and task lists, there are no combined descrizione or note
            /// entries here, so each slot is registered exactly once.
            /// </summary>
            public static List<FieldFilterEnum> AvailableFields()
            {
                return new List<FieldFilterEnum>(new FieldFilterEnum[] { 
                    TemplateReferenceTree.FieldFilterEnum.sequence,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_1,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_2,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_3,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_4,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_5,
                    TemplateReferenceTree.FieldFilterEnum.note_1,
                    TemplateReferenceTree.FieldFilterEnum.note_2,
                    TemplateReferenceTree.FieldFilterEnum.note_3,
                    TemplateReferenceTree.FieldFilterEnum.note_4,
                    TemplateReferenceTree.FieldFilterEnum.note_5
                });
            }

			/// <summary>
			/// For example, fieldList [sequence, note_2] compares ma1.Sequenza with the
			/// activity_sequence dynamic field in slot 0. It compares ma1.Note with the
			/// activity_note dynamic field at language position 1 in slot 7.
			/// </summary>
			public CompareResultValueEnum[] DoCompare(StrutturaModelloPratica.Attivita ma1, Struttura.Attivita a2,
				List<FieldFilterEnum> fieldList)
			{
				// Null means every FieldFilterEnum value; values without a case below write
				// nothing.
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
						case FieldFilterEnum.sequence:
							index = INDEX_sequenza;
							// Unboxing to int throws NullReferenceException when the dynamic field
							// is null and InvalidCastException when it holds another type, so the
							// stored sequence must be present.
							int v2 = (int)a2.DynamicFields[StrutturaQry.DynamicFieldEnum.activity_sequence];
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Sequenza, v2);
							break;
						case FieldFilterEnum.descrizione_1:
							index = INDEX_descrizione_1;
							// Every description slot receives the same two Description values; the
							// slot's comparer picks its own language out of them.
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Description, a2.Description);
							break;
						case FieldFilterEnum.descrizione_2:
							index = INDEX_descrizione_2;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Description, a2.Description);
							break;
						case FieldFilterEnum.descrizione_3:
							index = INDEX_descrizione_3;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Description, a2.Description);
							break;
						case FieldFilterEnum.descrizione_4:
							index = INDEX_descrizione_4;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Description, a2.Description);
							break;
						case FieldFilterEnum.descrizione_5:
							index = INDEX_descrizione_5;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Description, a2.Description);
							break;
						case FieldFilterEnum.note_1:
							index = INDEX_note_1;
							// The stored note is a dynamic field, read once for each requested
							// note slot.
							string v6 = (string)a2.DynamicFields[StrutturaQry.DynamicFieldEnum.activity_note];
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, v6);
							break;
						case FieldFilterEnum.note_2:
							index = INDEX_note_2;
							string v7 = (string)a2.DynamicFields[StrutturaQry.DynamicFieldEnum.activity_note];
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, v7);
							break;
						case FieldFilterEnum.note_3:
							index = INDEX_note_3;
							string v8 = (string)a2.DynamicFields[StrutturaQry.DynamicFieldEnum.activity_note];
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, v8);
							break;
						case FieldFilterEnum.note_4:
							index = INDEX_note_4;
							string v9 = (string)a2.DynamicFields[StrutturaQry.DynamicFieldEnum.activity_note];
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, v9);
							break;
						case FieldFilterEnum.note_5:
							index = INDEX_note_5;
							string v10 = (string)a2.DynamicFields[StrutturaQry.DynamicFieldEnum.activity_note];
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, v10);
							break;
					}
				}
				// Returns the instance's own array; slots not in fieldList keep what an earlier
				// call stored.
				return _checkSum;
			}
            #endregion
        }
    }
}
