/*
 * Compares a template task with a stored task. The template side is StrutturaModelloPratica.Lavoro
 * and the stored side is Struttura.Lavoro, whose sequence and note come from dynamic fields. The
 * constructor registers twelve slots in AvailableFields order, with later entries replacing
 * earlier ones at the same slot. DoCompare fills the requested slots and returns the result array
 * for CompareBase to filter into CompareResultItem entries. CompareTemplateTask borrows these slot
 * constants.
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
		public class CompareTask : CompareBase
		{
			#region attributes
            /// <summary>
            /// Slot numbers 0 to 11, also used by CompareTemplateTask's constructor, so changing
            /// them shifts that class's slots too.
            /// </summary>
            public const int INDEX_operation = 0;
			public const int INDEX_sequenza = 1;
			public const int INDEX_descrizione_1 = 2;
			public const int INDEX_descrizione_2 = 3;
			public const int INDEX_descrizione_3 = 4;
			public const int INDEX_descrizione_4 = 5;
			public const int INDEX_descrizione_5 = 6;
			public const int INDEX_note_1 = 7;
			public const int INDEX_note_2 = 8;
			public const int INDEX_note_3 = 9;
			public const int INDEX_note_4 = 10;
			public const int INDEX_note_5 = 11;
			#endregion

			/// <summary>
			/// Twelve slots. By the end of the loop each has a comparer and a field mapping, since
			/// AddComparer replaces any earlier registration at the same slot.
			/// </summary>
			public CompareTask(ProductLanguagesInfo productLanguagesInfo)
				: base(12)
			{
				foreach (FieldFilterEnum ffe in CompareTask.AvailableFields())
				{
					switch (ffe)
					{
						case TemplateReferenceTree.FieldFilterEnum.operation :
							// Operation is registered as an int comparison.
							AddComparer(CompareTask.INDEX_operation, new CompareItemInt(CompareTask.INDEX_operation), ffe);
							break;
						case TemplateReferenceTree.FieldFilterEnum.sequence :
							// Sequence is an int comparison, with nullV1 or nullV2 when only one
							// side has a value.
							AddComparer(CompareTask.INDEX_sequenza, new CompareItemInt(CompareTask.INDEX_sequenza), ffe);
							break;
						case TemplateReferenceTree.FieldFilterEnum.descrizione :
							AddComparer(CompareTask.INDEX_descrizione_1, new CompareItemStringMulti(CompareTask.INDEX_descrizione_1, 0, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_descrizione_1, new CompareItemStringMulti(CompareTask.INDEX_descrizione_2, 1, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_descrizione_1, new CompareItemStringMulti(CompareTask.INDEX_descrizione_3, 2, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_descrizione_1, new CompareItemStringMulti(CompareTask.INDEX_descrizione_4, 3, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_descrizione_1, new CompareItemStringMulti(CompareTask.INDEX_descrizione_5, 4, productLanguagesInfo), ffe);
							break;
						case TemplateReferenceTree.FieldFilterEnum.descrizione_1 :
							AddComparer(CompareTask.INDEX_descrizione_1, new CompareItemStringMulti(CompareTask.INDEX_descrizione_1, 0, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.descrizione_2 :
							AddComparer(CompareTask.INDEX_descrizione_2, new CompareItemStringMulti(CompareTask.INDEX_descrizione_2, 1, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.descrizione_3 :
							AddComparer(CompareTask.INDEX_descrizione_3, new CompareItemStringMulti(CompareTask.INDEX_descrizione_3, 2, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.descrizione_4 :
							AddComparer(CompareTask.INDEX_descrizione_4, new CompareItemStringMulti(CompareTask.INDEX_descrizione_4, 3, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.descrizione_5 :
							AddComparer(CompareTask.INDEX_descrizione_5, new CompareItemStringMulti(CompareTask.INDEX_descrizione_5, 4, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.note:
							AddComparer(CompareTask.INDEX_note_1, new CompareItemStringMulti(CompareTask.INDEX_note_1, 0, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_note_1, new CompareItemStringMulti(CompareTask.INDEX_note_2, 1, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_note_1, new CompareItemStringMulti(CompareTask.INDEX_note_3, 2, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_note_1, new CompareItemStringMulti(CompareTask.INDEX_note_4, 3, productLanguagesInfo), ffe);
							AddComparer(CompareTask.INDEX_note_1, new CompareItemStringMulti(CompareTask.INDEX_note_5, 4, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.note_1 :
							AddComparer(CompareTask.INDEX_note_1, new CompareItemStringMulti(CompareTask.INDEX_note_1, 0, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.note_2 :
							AddComparer(CompareTask.INDEX_note_2, new CompareItemStringMulti(CompareTask.INDEX_note_2, 1, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.note_3 :
							AddComparer(CompareTask.INDEX_note_3, new CompareItemStringMulti(CompareTask.INDEX_note_3, 2, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.note_4 :
							AddComparer(CompareTask.INDEX_note_4, new CompareItemStringMulti(CompareTask.INDEX_note_4, 3, productLanguagesInfo), ffe);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.note_5 :
							AddComparer(CompareTask.INDEX_note_5, new CompareItemStringMulti(CompareTask.INDEX_note_5, 4, productLanguagesInfo), ffe);
						    break;
					}
				}
			}

            #region methods
            /// <summary>
            /// Order matters: the combined descrizione and note entries come before the numbered
            /// fields that later reuse their slots.
            /// </summary>
            public static List<FieldFilterEnum> AvailableFields()
            {
                return new List<FieldFilterEnum>(new FieldFilterEnum[] { 
                    TemplateReferenceTree.FieldFilterEnum.operation,
					TemplateReferenceTree.FieldFilterEnum.sequence,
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
			/// For example, fieldList [sequence, note_3] compares ml1.Sequenza with the
			/// task_sequence dynamic field in slot 1. It compares ml1.Note with the task_note
			/// dynamic field at language position 2 in slot 9.
			/// </summary>
			public CompareResultValueEnum[] DoCompare(StrutturaModelloPratica.Lavoro ml1, Struttura.Lavoro l2, List<FieldFilterEnum> fieldList)
			{
				// Null means every FieldFilterEnum value. Only the cases below write a slot, so
				// operation keeps whatever its slot held before.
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
							// Unboxing to int throws NullReferenceException on a null dynamic
							// field and InvalidCastException on another type, so the stored
							// sequence must be present.
							int v2 = (int)l2.DynamicFields[StrutturaQry.DynamicFieldEnum.task_sequence];
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Sequenza, v2);
							break;
						case FieldFilterEnum.descrizione_1:
							index = INDEX_descrizione_1;
							// Every description slot gets both full Description values; the slot's
							// language position picks what is compared.
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Description, l2.Description);
							break;
						case FieldFilterEnum.descrizione_2:
							index = INDEX_descrizione_2;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Description, l2.Description);
							break;
						case FieldFilterEnum.descrizione_3:
							index = INDEX_descrizione_3;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Description, l2.Description);
							break;
						case FieldFilterEnum.descrizione_4:
							index = INDEX_descrizione_4;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Description, l2.Description);
							break;
						case FieldFilterEnum.descrizione_5:
							index = INDEX_descrizione_5;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Description, l2.Description);
							break;
						case FieldFilterEnum.note_1:
							index = INDEX_note_1;
							// The stored note is read from the task_note dynamic field and cast to
							// string; null is compared as missing.
							string v6 = (string)l2.DynamicFields[StrutturaQry.DynamicFieldEnum.task_note];
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, v6);
							break;
						case FieldFilterEnum.note_2:
							index = INDEX_note_2;
							string v7 = (string)l2.DynamicFields[StrutturaQry.DynamicFieldEnum.task_note];
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, v7);
							break;
						case FieldFilterEnum.note_3:
							index = INDEX_note_3;
							string v8 = (string)l2.DynamicFields[StrutturaQry.DynamicFieldEnum.task_note];
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, v8);
							break;
						case FieldFilterEnum.note_4:
							index = INDEX_note_4;
							string v9 = (string)l2.DynamicFields[StrutturaQry.DynamicFieldEnum.task_note];
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, v9);
							break;
						case FieldFilterEnum.note_5:
							index = INDEX_note_5;
							string v10 = (string)l2.DynamicFields[StrutturaQry.DynamicFieldEnum.task_note];
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, v10);
							break;
					}
				}
				// Returns the instance's own array; slots outside fieldList keep their earlier
				// outcomes.
				return _checkSum;
			}
			#endregion
		}
    }
}
