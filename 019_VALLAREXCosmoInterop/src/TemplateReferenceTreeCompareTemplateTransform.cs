/*
 * Compares two complete templates field by field. Unlike the other comparers, the constructor maps
 * each slot to its numbered field even for the combined descrizione and note entries. DoCompare
 * finds slots through GetFieldIndex instead of using constants. When the caller passes a field
 * list, any combined descrizione or note entry is first expanded into its five numbered fields, so
 * requesting descrizione compares all five description languages. The outcomes land in the result
 * array that CompareBase filters into CompareResultItem entries.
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
		/// Oggetti di confronto grana piu' fine.
		/// </summary>
		public class CompareTemplate : CompareBase
        {
			#region attributes
            /// <summary>
            /// Sixteen slot constants, 0 to 15, matching the length passed to base.
            /// </summary>
            public const int INDEX_UIF = 0;
            public const int INDEX_tipolavoropivot = 1;
            public const int INDEX_versione = 2;
            public const int INDEX_tipologia = 3;
            public const int INDEX_descrizione_1 = 4;
            public const int INDEX_descrizione_2 = 5;
            public const int INDEX_descrizione_3 = 6;
            public const int INDEX_descrizione_4 = 7;
            public const int INDEX_descrizione_5 = 8;
            public const int INDEX_note_1 = 9;
            public const int INDEX_note_2 = 10;
            public const int INDEX_note_3 = 11;
            public const int INDEX_note_4 = 12;
            public const int INDEX_note_5 = 13;
			public const int INDEX_BOOKMARK = 14;
			public const int INDEX_DATABANK = 15;
			#endregion

			/// <summary>
			/// Each slot ends up registered for exactly one field. Where descrizione and
			/// descrizione_1 both register slot 4, AddComparer replaces the first registration with
			/// an identical one.
			/// </summary>
			public CompareTemplate(ProductLanguagesInfo productLanguagesInfo) 
				: base(16)
            {
                foreach (FieldFilterEnum ffe in CompareTemplate.AvailableFields())
                {
                    switch (ffe)
                    {
					    case TemplateReferenceTree.FieldFilterEnum.uif :
							// The identifier is a single string compared ordinally.
							AddComparer(INDEX_UIF, new CompareItemString(INDEX_UIF), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.tipolavoropivot :
							// The pivot work type is an enum, so the first value passed to
							// DoCompare must be non-null.
							AddComparer(INDEX_tipolavoropivot, new CompareItemEnum(INDEX_tipolavoropivot), FieldFilterEnum.tipolavoropivot);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.versione :
							// Version and tipologia are compared as plain strings.
							AddComparer(INDEX_versione, new CompareItemString(INDEX_versione), FieldFilterEnum.versione);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.tipologia :
							AddComparer(INDEX_tipologia, new CompareItemString(INDEX_tipologia), FieldFilterEnum.tipologia);
							break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione :
							// Each description slot is mapped to its numbered field, not to
							// descrizione, so GetFieldIndex can find it and results report the
							// specific field.
							AddComparer(INDEX_descrizione_1, new CompareItemStringMulti(INDEX_descrizione_1, 0, productLanguagesInfo), FieldFilterEnum.descrizione_1);
							AddComparer(INDEX_descrizione_2, new CompareItemStringMulti(INDEX_descrizione_2, 1, productLanguagesInfo), FieldFilterEnum.descrizione_2);
							AddComparer(INDEX_descrizione_3, new CompareItemStringMulti(INDEX_descrizione_3, 2, productLanguagesInfo), FieldFilterEnum.descrizione_3);
							AddComparer(INDEX_descrizione_4, new CompareItemStringMulti(INDEX_descrizione_4, 3, productLanguagesInfo), FieldFilterEnum.descrizione_4);
							AddComparer(INDEX_descrizione_5, new CompareItemStringMulti(INDEX_descrizione_5, 4, productLanguagesInfo), FieldFilterEnum.descrizione_5);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_1 :
							AddComparer(INDEX_descrizione_1, new CompareItemStringMulti(INDEX_descrizione_1, 0, productLanguagesInfo), FieldFilterEnum.descrizione_1);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_2 :
							AddComparer(INDEX_descrizione_2, new CompareItemStringMulti(INDEX_descrizione_2, 1, productLanguagesInfo), FieldFilterEnum.descrizione_2);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_3 :
							AddComparer(INDEX_descrizione_3, new CompareItemStringMulti(INDEX_descrizione_3, 2, productLanguagesInfo), FieldFilterEnum.descrizione_3);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_4 :
							AddComparer(INDEX_descrizione_4, new CompareItemStringMulti(INDEX_descrizione_4, 3, productLanguagesInfo), FieldFilterEnum.descrizione_4);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_5 :
							AddComparer(INDEX_descrizione_5, new CompareItemStringMulti(INDEX_descrizione_5, 4, productLanguagesInfo), FieldFilterEnum.descrizione_5);
						    break;
                        case TemplateReferenceTree.FieldFilterEnum.note:
							// Notes are registered the same way, from slot 9 for note_1 through
							// slot 13 for note_5.
							AddComparer(INDEX_note_1, new CompareItemStringMulti(INDEX_note_1, 0, productLanguagesInfo), FieldFilterEnum.note_1);
							AddComparer(INDEX_note_2, new CompareItemStringMulti(INDEX_note_2, 1, productLanguagesInfo), FieldFilterEnum.note_2);
							AddComparer(INDEX_note_3, new CompareItemStringMulti(INDEX_note_3, 2, productLanguagesInfo), FieldFilterEnum.note_3);
							AddComparer(INDEX_note_4, new CompareItemStringMulti(INDEX_note_4, 3, productLanguagesInfo), FieldFilterEnum.note_4);
							AddComparer(INDEX_note_5, new CompareItemStringMulti(INDEX_note_5, 4, productLanguagesInfo), FieldFilterEnum.note_5);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_1 :
							AddComparer(INDEX_note_1, new CompareItemStringMulti(INDEX_note_1, 0, productLanguagesInfo), FieldFilterEnum.note_1);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_2 :
							AddComparer(INDEX_note_2, new CompareItemStringMulti(INDEX_note_2, 1, productLanguagesInfo), FieldFilterEnum.note_2);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_3 :
							AddComparer(INDEX_note_3, new CompareItemStringMulti(INDEX_note_3, 2, productLanguagesInfo), FieldFilterEnum.note_3);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_4 :
							AddComparer(INDEX_note_4, new CompareItemStringMulti(INDEX_note_4, 3, productLanguagesInfo), FieldFilterEnum.note_4);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_5 :
							AddComparer(INDEX_note_5, new CompareItemStringMulti(INDEX_note_5, 4, productLanguagesInfo), FieldFilterEnum.note_5);
						    break;
						case TemplateReferenceTree.FieldFilterEnum.bookmark :
							AddComparer(INDEX_BOOKMARK, new CompareItemString(INDEX_BOOKMARK), FieldFilterEnum.bookmark);
							break;
						case TemplateReferenceTree.FieldFilterEnum.databank :
							AddComparer(INDEX_DATABANK, new CompareItemString(INDEX_DATABANK), FieldFilterEnum.databank);
							break;
                    }
                }
            }

            #region methods
            /// <summary>
            /// Order decides registration order; the combined entries come before the numbered ones
            /// they repeat.
            /// </summary>
            public static List<FieldFilterEnum> AvailableFields()
            {
                return new List<FieldFilterEnum>(new FieldFilterEnum[] { 
                    TemplateReferenceTree.FieldFilterEnum.uif,
                    TemplateReferenceTree.FieldFilterEnum.tipolavoropivot,
                    TemplateReferenceTree.FieldFilterEnum.versione,
                    TemplateReferenceTree.FieldFilterEnum.tipologia,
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
					TemplateReferenceTree.FieldFilterEnum.bookmark,
					TemplateReferenceTree.FieldFilterEnum.databank
                });
            }

		    /// <summary>
		    /// Adds f only when it is absent, so expansion never duplicates a field the caller
		    /// already listed.
		    /// </summary>
		    private void FieldListAdd(List<FieldFilterEnum> l, FieldFilterEnum f)
		    {
			    if (!l.Contains(f))
			    {
				    l.Add(f);
			    }
		    }

		    /// <summary>
		    /// For example, fieldList [uif, descrizione] becomes [uif, descrizione, descrizione_1,
		    /// …, descrizione_5]. uif writes slot 0, descrizione itself reaches default, and slots
		    /// 4 to 8 each compare the full Description values at their own language position.
		    /// </summary>
		    public CompareResultValueEnum[] DoCompare(IStrutturaModelloPraticaTemplateComplete m1, IStrutturaModelloPraticaTemplateComplete m2, List<FieldFilterEnum> fieldList)
			{
				// A null list becomes every FieldFilterEnum value, which already includes each
				// numbered field, so no expansion is needed.
				if (fieldList == null)
				{
					fieldList = new List<FieldFilterEnum>();
					foreach (FieldFilterEnum ffe in Enum.GetValues(typeof(FieldFilterEnum)))
					{
						fieldList.Add(ffe);
					}
				}
				else
				{ //add field range like cosmo.tranform
					// Expansion appends to the caller's own list, so the caller sees the added
					// fields after the call.
					if (fieldList.Contains(FieldFilterEnum.descrizione))
					{
						FieldListAdd(fieldList, FieldFilterEnum.descrizione_1);
						FieldListAdd(fieldList, FieldFilterEnum.descrizione_2);
						FieldListAdd(fieldList, FieldFilterEnum.descrizione_3);
						FieldListAdd(fieldList, FieldFilterEnum.descrizione_4);
						FieldListAdd(fieldList, FieldFilterEnum.descrizione_5);
					}
					if (fieldList.Contains(FieldFilterEnum.note))
					{
						FieldListAdd(fieldList, FieldFilterEnum.note_1);
						FieldListAdd(fieldList, FieldFilterEnum.note_2);
						FieldListAdd(fieldList, FieldFilterEnum.note_3);
						FieldListAdd(fieldList, FieldFilterEnum.note_4);
						FieldListAdd(fieldList, FieldFilterEnum.note_5);
					}
				}
				int index;
				foreach (FieldFilterEnum ffe in fieldList)
				{
					switch (ffe)
					{
						case FieldFilterEnum.uif:
                            // The slot comes from the field map built by the constructor. Every
                            // field with a case here is registered, so the lookup does not return
                            // -1.
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Uif, m2.Uif);
							break;
						case FieldFilterEnum.tipolavoropivot:
                            index = GetFieldIndex(ffe);
							// TipoPivot values go to the enum comparer.
							_checkSum[index] = _compareBase[index].DoCompare(m1.TipoPivot, m2.TipoPivot);
							break;
						case FieldFilterEnum.versione:
                            index = GetFieldIndex(ffe);
							// Version goes to a string comparer, so null and empty count as
							// missing.
							_checkSum[index] = _compareBase[index].DoCompare(m1.Version, m2.Version);
							break;
						case FieldFilterEnum.tipologia:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Tipologia, m2.Tipologia);
							break;
						case FieldFilterEnum.descrizione_1:
                            index = GetFieldIndex(ffe);
							// Both full Description values go to every description slot; the
							// language position of the slot's comparer selects the part compared.
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, m2.Description);
							break;
						case FieldFilterEnum.descrizione_2:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, m2.Description);
							break;
						case FieldFilterEnum.descrizione_3:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, m2.Description);
							break;
						case FieldFilterEnum.descrizione_4:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, m2.Description);
							break;
						case FieldFilterEnum.descrizione_5:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Description, m2.Description);
							break;
						case FieldFilterEnum.note_1:
                            index = GetFieldIndex(ffe);
							// Notes use the same per-language selection.
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, m2.Note);
							break;
						case FieldFilterEnum.note_2:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, m2.Note);
							break;
						case FieldFilterEnum.note_3:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, m2.Note);
							break;
						case FieldFilterEnum.note_4:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, m2.Note);
							break;
						case FieldFilterEnum.note_5:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.Note, m2.Note);
							break;
						case FieldFilterEnum.bookmark:
                            index = GetFieldIndex(ffe);
							// Bookmark and DataBankName are compared as whole strings.
							_checkSum[index] = _compareBase[index].DoCompare(m1.Bookmark, m2.Bookmark);
							break;
						case FieldFilterEnum.databank:
                            index = GetFieldIndex(ffe);
							_checkSum[index] = _compareBase[index].DoCompare(m1.DataBankName, m2.DataBankName);
							break;
						// none, the combined descrizione and note entries, and fields this
						// comparer does not handle, such as sequence, write nothing.
						default: break;
					}
				}
				// Returns the instance's own array; slots that were not requested keep earlier
				// outcomes, which are notChecked on a fresh instance.
				return _checkSum;
			}
			#endregion
        }
	}
}
