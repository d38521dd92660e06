/*
 * Compares two template tasks directly. Both sides are StrutturaModelloPratica.Lavoro, so every
 * field is read from properties rather than dynamic fields. The constructor registers fourteen
 * slots in AvailableFields order, reusing CompareTask's constants for slots 0 to 11 and its own
 * constants for bookmark and databank. DoCompare writes one outcome per requested field into the
 * result array that CompareBase turns into CompareResultItem entries.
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
		/// Confronto fra i dati di un Template.Task e di una Struttura.Task, ovvero fra i dati di una task di template e i valori di
		///  databank di una task di template.
		/// </summary>
		public class CompareTemplateTask : CompareBase
		{
			#region attributes
            /// <summary>
            /// Slot numbers 0 to 11 match CompareTask's constants, which the constructor uses;
            /// bookmark and databank take 12 and 13.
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
			/// <summary>
			/// Slots 12 and 13 exist only here, which is why base gets fourteen slots rather than
			/// CompareTask's twelve.
			/// </summary>
			public const int INDEX_bookmark = 12;
			public const int INDEX_databank = 13;
			#endregion

			/// <summary>
			/// Fourteen slots, 0 to 13. By the end of the loop each one has a comparer and a field
			/// mapping, since AddComparer replaces any earlier registration at the same slot.
			/// </summary>
			public CompareTemplateTask(ProductLanguagesInfo productLanguagesInfo)
				: base(14)
			{
				foreach (FieldFilterEnum ffe in CompareTemplateTask.AvailableFields())
				{
					switch (ffe)
					{
						case TemplateReferenceTree.FieldFilterEnum.operation :
							// Operation is registered as an int comparison.
							AddComparer(CompareTask.INDEX_operation, new CompareItemInt(CompareTask.INDEX_operation), ffe);
							break;
						case TemplateReferenceTree.FieldFilterEnum.sequence :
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
						case TemplateReferenceTree.FieldFilterEnum.bookmark :
							// Bookmark and databank are single strings, not per-language values.
							AddComparer(INDEX_bookmark, new CompareItemString(INDEX_bookmark), ffe);
							break;
						case TemplateReferenceTree.FieldFilterEnum.databank :
							AddComparer(INDEX_databank, new CompareItemString(INDEX_databank), ffe);
							break;
					}
				}
			}

            #region methods
            /// <summary>
            /// Order sets the registration sequence: the combined descrizione and note entries come
            /// before their numbered ones, and databank comes before bookmark.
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
                    TemplateReferenceTree.FieldFilterEnum.note_5,
					TemplateReferenceTree.FieldFilterEnum.databank,
					TemplateReferenceTree.FieldFilterEnum.bookmark
                });
			}

			/// <summary>
			/// For example, fieldList [sequence, bookmark] compares ml1.Sequenza with l2.Sequenza
			/// in slot 1 and the two Bookmark strings in slot 12.
			/// </summary>
			public CompareResultValueEnum[] DoCompare(StrutturaModelloPratica.Lavoro ml1, StrutturaModelloPratica.Lavoro l2, List<FieldFilterEnum> fieldList)
			{
				// Null means every FieldFilterEnum value. Only the cases below write a slot, so
				// operation, though registered, keeps whatever its slot held before.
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
							// Sequenza goes through the int comparer, so its boxed value must be
							// an int or null.
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Sequenza, l2.Sequenza);
							break;
						case FieldFilterEnum.descrizione_1:
							index = INDEX_descrizione_1;
							// Each description slot gets both full Description values; the
							// comparer's language position selects the part compared.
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
							// Notes are handled the same way, by language position within the full
							// Note values.
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, l2.Note);
							break;
						case FieldFilterEnum.note_2:
							index = INDEX_note_2;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, l2.Note);
							break;
						case FieldFilterEnum.note_3:
							index = INDEX_note_3;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, l2.Note);
							break;
						case FieldFilterEnum.note_4:
							index = INDEX_note_4;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, l2.Note);
							break;
						case FieldFilterEnum.note_5:
							index = INDEX_note_5;
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Note, l2.Note);
							break;
						case FieldFilterEnum.bookmark:
							index = INDEX_bookmark;
							// Compared ordinally, with null and empty both treated as missing.
							_checkSum[index] = _compareBase[index].DoCompare(ml1.Bookmark, l2.Bookmark);
							break;
						case FieldFilterEnum.databank:
							index = INDEX_databank;
							// DataBankName is compared the same way, so two names differing only
							// in case count as different.
							_checkSum[index] = _compareBase[index].DoCompare(ml1.DataBankName, l2.DataBankName);
							break;
					}
				}
				// Returns the instance's own array. A second call on the same instance overwrites
				// the slots it visits and leaves the others as they were.
				return _checkSum;
			}
			#endregion
		}
	}
}
