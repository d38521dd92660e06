/*
 * Provides the shared machinery for every field comparer. A subclass constructor sizes two
 * parallel arrays, one comparer and one result per slot, and registers each slot's comparer with
 * the FieldFilterEnum it reports. The subclass's DoCompare fills result slots. GetResult and
 * GetResultEx then turn the array into CompareResultItem entries filtered by field and by outcome,
 * and the static helpers test for or extract the outcomes that count as differences. The nested
 * comparers decide one outcome per value pair and treat null and empty as missing.
 */
using System;
using System.Collections;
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

		#region Compare Items
		[Serializable]
		public abstract class CompareBase
		{
			#region attributes

			/// <summary>
			/// One outcome per slot, indexed like _compareBase. Entries start as notChecked, the
			/// enum's zero value, until a DoCompare writes them.
			/// </summary>
			protected CompareResultValueEnum[] _checkSum;

			protected ICompareItem[] _compareBase;


            /// <summary>
            /// Maps each slot to the field it reports. GetResultEx reads the field for every slot,
            /// so each slot in range must be registered, or the lookup throws KeyNotFoundException.
            /// </summary>
            protected Dictionary<int, TemplateReferenceTree.FieldFilterEnum> _indexMap = new Dictionary<int, FieldFilterEnum>();

            public CompareResultValueEnum[] CheckSum { get { return _checkSum; } }
			#endregion

			public CompareBase(int len)
			{
				// len fixes the slot count. Slot constants in subclasses must stay below it, or
				// assignments throw IndexOutOfRangeException.
				_checkSum = new CompareResultValueEnum[len];
				_compareBase = new ICompareItem[len];
			}

            /// <summary>
            /// Index mapping, tiene traccia di quali indici corrispondono ai valori filtrati di FieldFilterEnum
            /// </summary>
            protected void AddComparer(int index, ICompareItem comparer, FieldFilterEnum field)
            {
                _compareBase[index] = comparer;
                // Removing first lets a later registration replace an earlier one at the same
                // slot; Dictionary.Add alone would throw ArgumentException on the duplicate key.
                _indexMap.Remove(index);
                _indexMap.Add(index, field);
            }

            /// <summary>
            /// Linear search that returns the first slot mapped to ffe, or -1 when none is. A -1
            /// used as an array index throws IndexOutOfRangeException.
            /// </summary>
            protected int GetFieldIndex(TemplateReferenceTree.FieldFilterEnum ffe)
            {
                int ret = -1;
                foreach(int i in _indexMap.Keys)
                {
                    if (_indexMap[i] == ffe)
                    {
                        ret = i;
                        break;
                    }
                }
                return ret;
            }

            protected FieldFilterEnum GetFieldEnum(int index)
            {
                return _indexMap[index];
            }
                

			#region methods
			/// <summary>
			/// Often we do not need differences (use all)
			/// </summary>
			public virtual CompareResultItemList GetResult()
			{
				// Keeps every field and every outcome except notChecked. For example, results
				// [equal, notChecked, different] give two items, slot 0 equal and slot 2
				// different, each with its mapped field.
				return GetResultEx(null, 
					new CompareResultValueEnumCheck(false, new CompareResultValueEnum[] { CompareResultValueEnum.notChecked } ));
			}

			/// <summary>
			/// Called by subclass to get the array of differences.
			/// </summary>
			/// <param name="checks">specifies which results to keep (in/nin)</param>
            public virtual CompareResultItemList GetResultEx(FieldFilterEnumCheck fields, CompareResultValueEnumCheck checks)
			{
				CompareResultItemList results = new CompareResultItemList();
                bool include = false;
                bool includeField = false;
				// Items come out in slot order, at most one per slot.
				for (int index = 0; index < _checkSum.Length; index++)
				{
                    include = false;
                    includeField = false;
                    CompareResultValueEnum resCheck = _checkSum[index];
                    FieldFilterEnum ffe = this.GetFieldEnum(index);

                    // No field filter, or an empty one, keeps every field.
                    if (fields == null || fields.Values.Count == 0)
                    {
                        includeField = true;
                    }
                    else
                    {
                        includeField = fields.Keep(ffe);
                    }
                    if (includeField)
                    {
                        // Likewise, an absent or empty outcome filter keeps every outcome of a
                        // kept field.
                        if (checks == null || checks.Values.Count == 0)
                        {
                            include = true;
                        }
                        else
                        {
                            include = checks.Keep(resCheck);
                        }
                    }
					if (include)
					{
                        if (includeField)
                        {
                            results.Add(new CompareResultItem(resCheck, ffe));
                        }
					}
				}
				return results;
			}

			/// <summary>
			/// Stops at the first outcome other than notChecked, equal or equalBothNull. nullV1,
			/// nullV2 and different all count as differences, and an empty list gives false.
			/// </summary>
			public static bool IsDifferent(List<CompareResultValueEnum> l)
			{
				bool ret = false;
				foreach (CompareResultValueEnum res in l)
				{
					switch (res)
					{
						case CompareResultValueEnum.notChecked:
						case CompareResultValueEnum.equalBothNull:
						case CompareResultValueEnum.equal: break;
						default:
							ret = true;
							break;
					}
					if (ret) break;
				}
				return ret;
			}

			/// <summary>
			/// Keeps the same difference outcomes IsDifferent looks for, in input order and with
			/// duplicates. For example, [equal, nullV1, different, nullV1] gives [nullV1,
			/// different, nullV1].
			/// </summary>
			public static List<CompareResultValueEnum> DifferencesGet(List<CompareResultValueEnum> l)
			{
                List<CompareResultValueEnum> ret = new List<CompareResultValueEnum>();
				foreach (CompareResultValueEnum res in l)
				{
					switch (res)
					{
						case CompareResultValueEnum.notChecked:
						case CompareResultValueEnum.equalBothNull:
						case CompareResultValueEnum.equal: break;
						default:
							ret.Add(res);
							break;
					}
				}
				return ret; 
			}
			#endregion

			#region subclasses

			[Serializable]
			public class CompareResultValueEnumCheck
			{
				#region attributes
				/// <summary>
				/// Outcomes to match: with Include true they are kept (in), with Include false they
				/// are dropped (nin).
				/// </summary>
				public CompareResultValueEnumList Values = new CompareResultValueEnumList();
				public bool Include = true;
				#endregion

				public CompareResultValueEnumCheck(bool include, params CompareResultValueEnum[] values)
				{
					if (values != null)
					{
						Values.AddRange(values);
					}
					Include = include;
				}

				public bool Keep(CompareResultValueEnum ci)
				{
					// Starting from !Include means an outcome not found in Values is dropped under
					// in and kept under nin. For example, with Include false and Values
					// [notChecked], notChecked gives false and different gives true.
					bool keep = !Include; //set kee to not Include and reset 
					foreach (CompareResultValueEnum checkitem in Values)
					{
						//in
						if (Include)
						{
							if (ci == checkitem)
							{
								keep = true;
								break;
							}
						}
							//nin
						else if (ci == checkitem)
						{
							keep = false;
							break;
						}
					}
					return keep;
				}
			}

            [Serializable]
            public class FieldFilterEnumCheck
			{
				#region attributes
				public List<FieldFilterEnum> Values = new List<FieldFilterEnum>();
				public bool Include = true;
				#endregion

                public FieldFilterEnumCheck(bool include, params FieldFilterEnum[] values)
				{
					if (values != null)
					{
						Values.AddRange(values);
					}
					Include = include;
				}

                public bool Keep(FieldFilterEnum ffe)
				{
					// Same in/nin rule for fields, using List.Contains instead of a loop. Include
					// true with [uif] keeps only uif; Include false with [uif] keeps everything
					// but uif.
					bool keep = !Include; //set kee to not Include and reset 
					if (Include)
					{
						if (Values.Contains(ffe))
						{
							keep = true;
						}
					}
					else if (Values.Contains(ffe))
					{
						keep = false;
					}
					return keep;
				}
			}
			#endregion

			#region subClasses
			public abstract class CompareItemBase : ICompareItem
			{
				#region attributes
				public int Index; //used for de-serialization (I do not trust even a little bit 'system.reflection').
				#endregion

				#region methods
				public abstract CompareResultValueEnum DoCompare(Object v1, Object v2); //ci puo' essere qualsiasi cosa.
				#endregion

				public CompareItemBase(int index)
				{
					Index = index;
				}
			}

			public class CompareItemString : CompareItemBase
			{
				public CompareItemString(int index) : base (index) {}

				#region methods
				/// <summary>
				/// Null and empty strings are treated alike as missing. For example, (null, "")
				/// gives equalBothNull, ("", "a") gives nullV1 and ("a", null) gives nullV2.
				/// </summary>
				public virtual CompareResultValueEnum DoCompareT(String v1, String v2)
				{
					CompareResultValueEnum ret = CompareResultValueEnum.different;
					if (String.IsNullOrEmpty(v1) && String.IsNullOrEmpty(v2))
					{
						ret = CompareResultValueEnum.equalBothNull;
					}
					else if(String.IsNullOrEmpty(v1))
					{
						ret = CompareResultValueEnum.nullV1;
					}
					else if(String.IsNullOrEmpty(v2))
					{
						ret = CompareResultValueEnum.nullV2;
					}
					else
					{
						// String == is ordinal and case-sensitive, so "Abc" against "abc" is
						// different.
						ret = v1 == v2 ? CompareResultValueEnum.equal : CompareResultValueEnum.different;
					}
					return ret;
				}

				public override CompareResultValueEnum DoCompare(Object v1, Object v2) //ci puo' essere qualsiasi cosa.
				{
					// Both arguments must be strings or null; anything else throws
					// InvalidCastException.
					return DoCompareT((String)v1, (String)v2);
				}
				#endregion
			}

			public class CompareItemInt : CompareItemBase
			{
				public CompareItemInt(int index)
					: base(index)
				{
				}

				#region methods
				/// <summary>
				/// Same four-way outcome as the string comparer, with a missing value meaning an
				/// int? that has no value.
				/// </summary>
				public virtual CompareResultValueEnum DoCompareT(int? v1, int? v2)
				{
					CompareResultValueEnum ret = CompareResultValueEnum.different;
					if (!v1.HasValue && !v2.HasValue)
					{
						ret = CompareResultValueEnum.equalBothNull;
					}
					else if(!v1.HasValue)
					{
						ret = CompareResultValueEnum.nullV1;
					}
					else if(!v2.HasValue)
					{
						ret = CompareResultValueEnum.nullV2;
					}
					else
					{
						ret = v1 == v2 ? CompareResultValueEnum.equal : CompareResultValueEnum.different;
					}
					return ret;
				}

				public override CompareResultValueEnum DoCompare(Object v1, Object v2) //ci puo' essere qualsiasi cosa.
				{
					// A boxed int unboxes to an int? with a value and null to one without; boxed
					// values of other types throw InvalidCastException.
					return DoCompareT((int?)v1, (int?)v2);
				}
				#endregion
			}

			public class CompareItemStringMulti : CompareItemString
			{
				#region attributes
				private int _stringIndex;
                private ProductLanguagesInfo _productLanguagesInfo;
				#endregion

                public CompareItemStringMulti(int index, int stringIndex, ProductLanguagesInfo productLanguagesInfo)
					: base (index) 
				{ 
					_stringIndex = stringIndex; 
					_productLanguagesInfo = productLanguagesInfo;
				}

				#region methods
				/// <summary>
				/// Converts both raw values through
				/// ProductLanguagesInfoHelper.FromValueListToDictionary into dictionaries keyed by
				/// language. It then compares only the entry for the language whose Position equals
				/// this comparer's string index.
				/// </summary>
				public override CompareResultValueEnum DoCompareT(String v1, String v2)
				{
					CompareResultValueEnum ret = CompareResultValueEnum.different;

                    Dictionary<string, string> dict1 = ProductLanguagesInfoHelper.FromValueListToDictionary(_productLanguagesInfo, v1);
                    Dictionary<string, string> dict2 = ProductLanguagesInfoHelper.FromValueListToDictionary(_productLanguagesInfo, v2);
					
					LanguageInfo li = null;
					
					// Positions at or beyond the number of available languages count as
					// equalBothNull. For example, with three languages, string indexes 3 and 4
					// always report equalBothNull, so those slots never show as differences.
					if (_stringIndex < _productLanguagesInfo.LanguagesInfoListAvailable.Count)
					{
						foreach (LanguageInfo lang in _productLanguagesInfo.LanguagesInfoListAvailable)
						{
							if (lang.Position == _stringIndex)
							{
								li = lang;
								break;
							} //non dovrebbe mai uscire
						}

						// If no available language has this position, the outcome stays different.
						if (li != null)
						{
						    // Dictionary indexing throws KeyNotFoundException when either
						    // dictionary lacks that language key.
						    ret = base.DoCompareT(dict1[li.Language], dict2[li.Language]);
					    }
				    }
				    else
				    {
						ret = CompareResultValueEnum.equalBothNull;
				    }

					return ret;
				}
				#endregion
			}

			/// <summary>
			/// Comprende TipoPivot e TipoLavoro.
			/// </summary>
			public class CompareItemEnum : CompareItemBase
			{
				public CompareItemEnum(int index)
					: base(index)
				{
				}

				#region methods
				public CompareResultValueEnum DoCompareT(Enum v1, Enum v2)
				{
					CompareResultValueEnum ret = CompareResultValueEnum.different;
					// v1 must not be null. Enum.Equals also requires the same enum type, so values
					// of two different enum types are different even when their numbers match.
					ret = v1.Equals(v2) ? CompareResultValueEnum.equal : CompareResultValueEnum.different;
					return ret;
				}

				public override CompareResultValueEnum DoCompare(Object v1, Object v2) //ci puo' essere qualsiasi cosa.
				{
					return DoCompareT((Enum)v1, (Enum)v2);
				}
				#endregion
			}

			/// <summary>
			/// List of CompareResultValueEnum (in or nin)
			/// </summary>
			[Serializable]
			public class CompareResultValueEnumList : ArrayList
			{
				#region constructors
				public CompareResultValueEnumList()
				{
				}
				#endregion

				#region properties get/set
				/// <summary>
				/// Indexer
				/// </summary>
				public CompareResultValueEnum this[int index]
				{
					get { return (CompareResultValueEnum)base[index]; }
					set { base[index] = value; }
				}
				#endregion
			}
			#endregion

			#region icompareitem

			/// <summary>
			/// Declaration order matters: notChecked is the zero value that every fresh result slot
			/// holds.
			/// </summary>
			public enum CompareResultValueEnum { notChecked, equal, equalBothNull, nullV1, nullV2, different };

			/// <summary>
			/// Parziali confronti che andando a dirigere DoCompareT e ToString
			/// </summary>
			public interface ICompareItem
			{
				#region methods
				CompareResultValueEnum DoCompare(object V1, object V2);
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
