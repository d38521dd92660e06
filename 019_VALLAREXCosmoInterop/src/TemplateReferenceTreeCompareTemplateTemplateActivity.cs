/*
 * Compares two template activities, both StrutturaModelloPratica.Attivita, reading every field
 * from properties. The constructor registers fifteen comparers, one per slot constant. It uses an
 * enum comparer for the activity type, int comparers for sequence and linked template id,
 * per-language comparers for descriptions and notes, and plain string comparers for bookmark and
 * databank. DoCompare fills the requested slots and returns the result array for CompareBase to
 * filter.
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
		/// Confronto fra i dati di un Template.Attivita e di una 'StrutturaModelloPratica.Attivita',
		///  ovvero fra attività di template e fra attività (di template) che ha i parametri di una pratica, senza la pratica, ma solo con
		///  attivita/attachments.
		/// </summary>
        public class CompareTemplateActivity : CompareBase
        {
            /// <summary>
            /// Slot numbers. Unlike CompareActivity, the type takes slot 0 and sequence moves to
            /// 11, so constants from one class cannot be used with the other.
            /// </summary>
            public const int INDEX_tipoattivita = 0;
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
			public const int INDEX_sequenza = 11;
			public const int INDEX_idmodellosubpratica = 12;
			public const int INDEX_bookmark = 13;
			/// <summary>
			/// Fifteen constants, matching the length passed to base.
			/// </summary>
			public const int INDEX_databank = 14;

            /// <summary>
            /// Fifteen slots, 0 to 14, each registered exactly once, because AvailableFields has no
            /// combined descrizione or note entry here.
            /// </summary>
            public CompareTemplateActivity(ProductLanguagesInfo productLanguagesInfo)
                : base(15)
            {
                foreach (FieldFilterEnum ffe in CompareTemplateActivity.AvailableFields())
                {
                    switch (ffe)
                    {
					    case TemplateReferenceTree.FieldFilterEnum.tipoAttivita :
							// The activity type is an enum value, so it needs the enum comparer,
							// which requires the first value to be non-null.
							AddComparer(INDEX_tipoattivita, new CompareItemEnum(INDEX_tipoattivita), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_1 :
							AddComparer(INDEX_descrizione_1, new CompareItemStringMulti(INDEX_descrizione_1, 0, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_2 :
							AddComparer(INDEX_descrizione_2, new CompareItemStringMulti(INDEX_descrizione_2, 1, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_3 :
							AddComparer(INDEX_descrizione_3, new CompareItemStringMulti(INDEX_descrizione_3, 2, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_4 :
							AddComparer(INDEX_descrizione_4, new CompareItemStringMulti(INDEX_descrizione_4, 3, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.descrizione_5 :
							AddComparer(INDEX_descrizione_5, new CompareItemStringMulti(INDEX_descrizione_5, 4, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_1 :
							AddComparer(INDEX_note_1, new CompareItemStringMulti(INDEX_note_1, 0, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_2 :
							AddComparer(INDEX_note_2, new CompareItemStringMulti(INDEX_note_2, 1, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_3 :
							AddComparer(INDEX_note_3, new CompareItemStringMulti(INDEX_note_3, 2, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_4 :
							AddComparer(INDEX_note_4, new CompareItemStringMulti(INDEX_note_4, 3, productLanguagesInfo), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.note_5 :
							AddComparer(INDEX_note_5, new CompareItemStringMulti(INDEX_note_5, 4, productLanguagesInfo), ffe);
						    break;
                        case TemplateReferenceTree.FieldFilterEnum.sequence:
							// Sequence is compared as an int, with a value missing on one side
							// reported as nullV1 or nullV2.
							AddComparer(INDEX_sequenza, new CompareItemInt(INDEX_sequenza), ffe);
						    break;
					    case TemplateReferenceTree.FieldFilterEnum.idmodellosubpratica :
							AddComparer(INDEX_idmodellosubpratica, new CompareItemInt(INDEX_idmodellosubpratica), ffe); //di fatto è una cosa che non ha senso per l'utente da gestire, piu che altro è una informazione
						    break;
						case TemplateReferenceTree.FieldFilterEnum.bookmark :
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
            /// Lists the fields the constructor registers; each of them also has a case in
            /// DoCompare.
            /// </summary>
            public static List<FieldFilterEnum> AvailableFields()
            {
                return new List<FieldFilterEnum>(new FieldFilterEnum[] { 
                    TemplateReferenceTree.FieldFilterEnum.tipoAttivita,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_1,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_2,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_3,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_4,
                    TemplateReferenceTree.FieldFilterEnum.descrizione_5,
                    TemplateReferenceTree.FieldFilterEnum.note_1,
                    TemplateReferenceTree.FieldFilterEnum.note_2,
                    TemplateReferenceTree.FieldFilterEnum.note_3,
                    TemplateReferenceTree.FieldFilterEnum.note_4,
                    TemplateReferenceTree.FieldFilterEnum.note_5,
                    TemplateReferenceTree.FieldFilterEnum.sequence,
                    TemplateReferenceTree.FieldFilterEnum.idmodellosubpratica,
					TemplateReferenceTree.FieldFilterEnum.bookmark,
					TemplateReferenceTree.FieldFilterEnum.databank
                });
            }

			/// <summary>
			/// For example, fieldList [tipoAttivita, idmodellosubpratica] writes slot 0 from the
			/// two Type values and slot 12 from the two LinkedTemplateId values, leaving the other
			/// thirteen slots as they were.
			/// </summary>
			public CompareResultValueEnum[] DoCompare(StrutturaModelloPratica.Attivita ma1, StrutturaModelloPratica.Attivita a2,
                List<FieldFilterEnum> fieldList)
			{
				// Null means every FieldFilterEnum value; values outside this comparer's fields,
				// such as uif or operation, reach no case.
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
							// Sequenza on both sides goes to the int comparer, so its boxed values
							// must be int or null.
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Sequenza, a2.Sequenza);
							break;
						case FieldFilterEnum.descrizione_1:
							index = INDEX_descrizione_1;
							// Both full Description values go to every description slot; each
							// slot's language position decides what is compared.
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
							// Notes follow the same per-language scheme as descriptions.
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, a2.Note);
							break;
						case FieldFilterEnum.note_2:
							index = INDEX_note_2;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, a2.Note);
							break;
						case FieldFilterEnum.note_3:
							index = INDEX_note_3;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, a2.Note);
							break;
						case FieldFilterEnum.note_4:
							index = INDEX_note_4;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, a2.Note);
							break;
						case FieldFilterEnum.note_5:
							index = INDEX_note_5;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Note, a2.Note);
							break;
						case FieldFilterEnum.bookmark:
							index = INDEX_bookmark;
							// Bookmark and DataBankName are plain strings compared ordinally.
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Bookmark, a2.Bookmark);
							break;
						case FieldFilterEnum.databank:
							index = INDEX_databank;
							_checkSum[index] = _compareBase[index].DoCompare(ma1.DataBankName, a2.DataBankName);
							break;
						case FieldFilterEnum.tipoAttivita:
							index = INDEX_tipoattivita;
							// Both Type values go to Enum.Equals: the first must be non-null, and
							// values of different enum types count as different.
							_checkSum[index] = _compareBase[index].DoCompare(ma1.Type, a2.Type);
							break;
						case FieldFilterEnum.idmodellosubpratica:
							index = INDEX_idmodellosubpratica;
							// LinkedTemplateId goes to the int comparer; when both sides lack a
							// value, the outcome is equalBothNull.
							_checkSum[index] = _compareBase[index].DoCompare(ma1.LinkedTemplateId, a2.LinkedTemplateId);
							break;
					}
				}
				// Returns the instance's own array, which is shared across calls.
				return _checkSum;
			}
            #endregion
        }
        }
}
