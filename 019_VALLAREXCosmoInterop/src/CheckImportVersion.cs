/*
 * Holds one imported item together with the result of comparing it with another copy of the same
 * item, and writes that record to XML and reads it back. The item sits in Item as a
 * CheckImportModello, CheckImportAttivita, CheckImportLavoro, CheckImportDoc or tree node type.
 * IsEqual compares two records field by field through CompareString, CompareDesc, CompareEnum and
 * NullEqual. It collects one CompareResultItem per finding into a CompareResult whose BaseResult
 * starts at equal and can only change to different. Findings from nested items go into a
 * CompareBagItemList, where each CompareBagItem has a KeyList of the keys it was reached through.
 * GetXml and BuildFromXml mirror each other; some enums are stored by member name and others by
 * their position in description arrays, so renaming or reordering enum members changes how stored
 * XML reads back.
 */
using System;
using System.Xml;
using System.Collections;
using System.Reflection;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for Version.
	/// </summary>
	[Serializable]
	public class CheckImportVersion
	{
		/// <summary>
		/// Text written for BaseResult. Entry i is the text for VersionCompareResultEnum value i,
		/// so the entries must stay in the enum's declaration order. GetXml indexes this array by
		/// the enum's integer value, and BuildFromXml turns the text back into that index with
		/// FindEnumFromString.
		/// </summary>
		private static string[] VersionCompareResultEnumDesc = new string[]{"equal","different","nullvalue"};
        /// <summary>
        /// Uses the same scheme for NullEqualValueEnum, and the entry order must match that enum.
        /// For example, "currentValNull" at index 2 reads back as
        /// NullEqualValueEnum.currentValNull.
        /// </summary>
        private static string[] NullEqualValueEnumDesc = new string[]{"bothnotnull","baseValNull", "currentValNull", "bothnull"};

		/// <summary>
		/// Name of the serialized element. The XML_VERSION_TYPE_* values below are not element
		/// names. Each one is the name of the first attribute on this element, and that attribute's
		/// value is the VersionId, e.g. &lt;Version Model="id" Name="..." Tema="..."
		/// Argomento="..."&gt;.
		/// </summary>
		public const string XML_ROOT = "Version";
		public const string XML_VERSION_TYPE_DOCUMENT = "Document";
		public const string XML_VERSION_TYPE_LAVORO = "Lavoro";
		public const string XML_VERSION_TYPE_ATTIVITA = "Attivita";
		public const string XML_VERSION_TYPE_MODEL = "Model";
		public const string XML_VERSION_TYPE_VERSION = "Version";
		public const string XML_VERSION_TYPE_TREETEMA = "TreeTema";
		public const string XML_VERSION_TYPE_TREEARGO = "TreeArgo";
		public const string XML_VERSION_TYPE_TREEMODEL = "TreeModel";
		public const string XML_VERSION_TYPE_UNKNOWN = "Unknown";
		/// <summary>
		/// Attribute names for item fields. GetXml picks which of them appear according to the
		/// item's runtime type.
		/// </summary>
		public const string XML_FIELD_NAME = "Name";
		public const string XML_FIELD_ID = "Id";
		public const string XML_FIELD_TEMA = "Tema";
		public const string XML_FIELD_ARGOMENTO = "Argomento";
        public const string XML_FIELD_LASTWRITETIME = "LastWriteTime";									 
        public const string XML_FIELD_SIZE = "Size";									 
		/// <summary>
		/// Child element that always holds the sub-tree verdict as a numeric code in its Result
		/// attribute. GetXml and BuildFromXml share the code table.
		/// </summary>
		public const string XML_NODE_SUBTREECOMPARE = "SubTreecompare";
		public const string XML_FIELD_SUBTREECOMPARE_RESULT = "Result";
		public const string XML_NODE_SUBTREEVERSIONBAG = "SubTreeVersionBag";



		private string _id;
		private string _desc;
		/// <summary>
		/// The compared item. Its runtime type selects the branch in IsEqual, GetXml, Clone and the
		/// typed accessors. Null means the item is absent on this side: Existent reports that, and
		/// NullEqual turns it into baseValNull or currentValNull.
		/// </summary>
		private object _item;
		private VersionTypeEnum _versionType;
		/// <summary>
		/// Set by callers, usually with the return value of IsEqual. While it is null, GetXml
		/// writes no VersionCompare child and InBetweenVersionResult reports isnull.
		/// </summary>
		private CompareResult _compareResult ;
		/// <summary>
		/// Starts at nullvalue, which GetXml writes as code "0". Callers set it to summarise the
		/// nested items.
		/// </summary>
		private CheckImportVersion.CompareResult.VersionCompareResultEnum   _compareSubTreeResult = CheckImportVersion.CompareResult.VersionCompareResultEnum.nullvalue ;
		/// <summary>
		/// Starts as an empty list so callers can add to it at once. GetXml skips it while it is
		/// empty, and BuildFromXml replaces it only when a SubTreeVersionBag child is present.
		/// </summary>
		private CompareBagItemList _compareSubTreeVersionBag = new CompareBagItemList();

		/// <summary>
		/// Result of comparing two items. BaseResult is the overall verdict, NullResult says which
		/// side was missing, and VersionCompareItemResultList holds one CompareResultItem per field
		/// that differed or was null.
		/// </summary>
		[Serializable] public class CompareResult
		{
			public const string XML_ROOT = "VersionCompare";
			public const string XML_FIELD_RESULT = "Result";
			public const string XML_FIELD_NULLRESULT = "nullResult";
			/// <summary>
			/// Overall verdict. Its integer values index VersionCompareResultEnumDesc, so
			/// reordering the members changes the stored text.
			/// </summary>
			public enum VersionCompareResultEnum
			{
				equal,
				different,
				nullvalue
			}

			/// <summary>
			/// Per-field verdict. It is stored by member name through ToString and read back by
			/// ItemCompareResultEnumCnvFromXml, so after a member is renamed, older XML reads back
			/// as _void.
			/// </summary>
			public enum ItemCompareResultEnum
			{
				equal,
				different,
				baseValNull,
				compareValNull,
				bothnull,
				_void
			}
			/// <summary>
			/// Field that a CompareResultItem refers to. It is also stored by member name, and
			/// _void is returned when no name matches.
			/// </summary>
			public enum ItemNameEnum
			{
				name,
				tema,
				argomento,
				bookmark,     
				databank,
			    descrizione,
				scadenzanorm, 
				scadenzaoper, 
				operation,    
				lastwritetime,
                size, 
				_void,
                documentusage
			}
			/// <summary>
			/// Says which side of a comparison was null. "Base" is the record IsEqual is called on;
			/// "current" is its argument.
			/// </summary>
			public enum NullEqualValueEnum
			{
				bothnotnull,
				baseValNull,
				currentValNull,
				bothnull
			}
			private VersionCompareResultEnum _versionCompareResult ;
			private ItemCompareResultEnum _itemCompareResultEnum;
			/// <summary>
			/// Defaults to bothnull, so a new CompareResult reports bothnull until IsEqual or
			/// BuildFromXml sets it.
			/// </summary>
			private NullEqualValueEnum _nullEqualvalue = NullEqualValueEnum.bothnull;
			/// <summary>
			/// Must hold only CompareResultItem objects, because GetXml and Clone cast every entry
			/// to that type.
			/// </summary>
			private ArrayList _versionCompareItemResultList = new ArrayList();
            public CompareResult() { }        
            public VersionCompareResultEnum BaseResult
            {
                get { return _versionCompareResult; }
                set { _versionCompareResult = value;}
            }
            /// <summary>
            /// Merges BaseResult and NullResult into one ItemCompareResultEnum. equal and different
            /// map directly. nullvalue maps through NullResult, e.g. nullvalue with baseValNull
            /// gives baseValNull, and with currentValNull gives compareValNull. nullvalue with
            /// bothnotnull matches no inner case and keeps the initial equal.
            /// </summary>
            public ItemCompareResultEnum FullResult
            {
                get 
	            {
		            ItemCompareResultEnum results = ItemCompareResultEnum.equal;
		            switch (_versionCompareResult)
		            {
				            case  VersionCompareResultEnum.different:
					            results =  ItemCompareResultEnum.different ;
					            break ;
				            case  VersionCompareResultEnum.equal:
					            results = ItemCompareResultEnum.equal  ;
					            break ;
				            case  VersionCompareResultEnum.nullvalue:
					            switch (_nullEqualvalue)
					            {
						            case  NullEqualValueEnum.baseValNull:
							            results = ItemCompareResultEnum.baseValNull  ;
							            break ;
						            case NullEqualValueEnum.bothnull:
							            results = ItemCompareResultEnum.bothnull  ;
							            break ;
						            case  NullEqualValueEnum.currentValNull:
							            results = ItemCompareResultEnum.compareValNull  ;
							            break ;
					            }
					            break ;
		            }
		            return results;
	            }
	            
            }
            public NullEqualValueEnum NullResult
            {
                get { return _nullEqualvalue; }
            set { _nullEqualvalue = value;}
            }
            /// <summary>
            /// Returns the live list, so CompareString, CompareEnum and IsEqual add findings to it
            /// directly.
            /// </summary>
            public ArrayList VersionCompareItemResultList
            { get { return _versionCompareItemResultList; } }

 
            /// <summary>
            /// Writes &lt;VersionCompare Result=... nullResult=...&gt; using the description arrays
            /// for both attributes, followed by one ResultItem child per list entry in list order.
            /// </summary>
            public XmlNode GetXml(XmlDocument pDoc)
            { 
                XmlNode e = pDoc.CreateElement(XML_ROOT);
 
                XmlAttribute answerAttr = pDoc.CreateAttribute("Result");
				// Indexes by the enum's integer value; for example, different (1) writes
				// "different".
				answerAttr.Value = VersionCompareResultEnumDesc[(int)BaseResult];
                e.Attributes.Append(answerAttr);

                answerAttr = pDoc.CreateAttribute(XML_FIELD_NULLRESULT);
				answerAttr.Value = NullEqualValueEnumDesc[(int)NullResult];
                e.Attributes.Append(answerAttr);
                foreach(CompareResultItem r in VersionCompareItemResultList)
                {
                    e.AppendChild(r.GetXml(pDoc));
                }
                return e;
            }
            /// <summary>
            /// Reverses GetXml. Both the Result and the nullResult attribute must be present,
            /// because their Value is read without a null check.
            /// </summary>
            public static CompareResult BuildFromXml(XmlNode pNode)
            {
                CompareResult cr = new CompareResult();
                XmlAttribute cResult = pNode.Attributes["Result"];
                XmlAttribute cNullResult = pNode.Attributes[XML_FIELD_NULLRESULT];

		        // Casts the array index back to the enum, which works because the description
		        // arrays follow the enum order.
		        cr.BaseResult = (VersionCompareResultEnum)CheckImportVersion.FindEnumFromString(VersionCompareResultEnumDesc,cResult.Value);

				cr.NullResult = (NullEqualValueEnum)CheckImportVersion.FindEnumFromString(NullEqualValueEnumDesc,cNullResult.Value);

                foreach (XmlNode itemNode in pNode.ChildNodes)
	            {
                    // Child elements with any other name are ignored.
                    if (itemNode.Name == "ResultItem")
                    {
                        cr.VersionCompareItemResultList.Add(CompareResultItem.BuildFromXml(itemNode));
                    }
	            }
                return cr;
            }

            /// <summary>
            /// Copies both verdicts and clones each item, so changes to the copy's list or its
            /// items do not reach the original.
            /// </summary>
            public CompareResult Clone()
            {
		        CompareResult retItem = new CompareResult  ();
		        // valori di base
		        retItem.NullResult =    this.NullResult ;
		        retItem.BaseResult =  this.BaseResult ;

                foreach( CompareResult.CompareResultItem i in _versionCompareItemResultList)
                {
                    retItem.VersionCompareItemResultList.Add(i.Clone());

                }
                return retItem;

            }



          	#region EnumeratorWthDescription

		        /// <summary>
		        /// Maps a stored member name back to ItemNameEnum. It walks the enum's fields by
		        /// reflection and compares each value's name with pValue. Matching is
		        /// case-sensitive, and an unknown or null name returns _void.
		        /// </summary>
		        public static ItemNameEnum ItemNameEnumCnvFromXml(string pValue)
		        {
			        ItemNameEnum pResp = ItemNameEnum._void;
			        foreach(FieldInfo fi in typeof(ItemNameEnum).GetFields())
			        {
				        ItemNameEnum myEnumItem = (ItemNameEnum)fi.GetValue(ItemNameEnum.name);
				        if (pValue == myEnumItem.ToString()) 
				        {
					        pResp = myEnumItem ;
				        }
			        }
			        return pResp ;
		        }
		        /// <summary>
		        /// Does the same name lookup for ItemCompareResultEnum and returns _void when
		        /// nothing matches.
		        /// </summary>
		        public static ItemCompareResultEnum ItemCompareResultEnumCnvFromXml(string pValue)
		        {
			        ItemCompareResultEnum pResp = ItemCompareResultEnum._void;
			        foreach(FieldInfo fi in typeof(ItemCompareResultEnum).GetFields())
			        {
				        ItemCompareResultEnum myEnumItem = (ItemCompareResultEnum)fi.GetValue(ItemCompareResultEnum.equal);
				        if (pValue == myEnumItem.ToString()) 
				        {
					        pResp = myEnumItem ;
				        }
			        }
			        return pResp ;
		        }
          	#endregion


			/// <summary>
			/// One finding: the field (Item), an optional qualifier (SubItem) and the per-field
			/// verdict (Compare). When CompareDesc produced the finding, SubItem is the description
			/// key.
			/// </summary>
			[Serializable] public class CompareResultItem
			{
				public CompareResultItem() { }

				public const string XML_ROOT = "ResultItem";
				public const string XML_FIELD_ITEM = "Item";
				public const string XML_FIELD_SUBITEM = "SubItem";
				public const string XML_FIELD_COMPARE = "Compare";

                public ItemNameEnum Item;
                public ItemCompareResultEnum Compare;

                public string SubItem;
				/// <summary>
				/// Overload without a qualifier; SubItem stays null.
				/// </summary>
				public CompareResultItem(ItemNameEnum pItem,ItemCompareResultEnum pCompare) :
					this(pItem ,null,pCompare)
				{ }
                public CompareResultItem(ItemNameEnum pItem, string pSubItem, ItemCompareResultEnum pCompare)
                {
                    Item = pItem ;
                    SubItem = pSubItem ;
                    Compare = pCompare ;
                }

				/// <summary>
				/// Builds the verdict from a null state: bothnull and baseValNull keep their names,
				/// and currentValNull becomes compareValNull. bothnotnull matches no case and
				/// leaves Compare at its default, equal.
				/// </summary>
				public CompareResultItem(ItemNameEnum pItem,NullEqualValueEnum pNull) :
					this(pItem ,null,pNull)
				{ }
				public CompareResultItem(ItemNameEnum pItem,string pSubItem,NullEqualValueEnum pNull)
				{
					Item = pItem ;
					SubItem = pSubItem ;
					switch (pNull)
					{
						case NullEqualValueEnum.bothnull :
							Compare = ItemCompareResultEnum.bothnull ;
							break ;
						case NullEqualValueEnum.baseValNull :
							Compare = ItemCompareResultEnum.baseValNull ;
							break ;
						case NullEqualValueEnum.currentValNull :
							Compare = ItemCompareResultEnum.compareValNull ;
							break ;
					}
				}

				/// <summary>
				/// Writes &lt;ResultItem Item=... SubItem=... Compare=...&gt; using member names
				/// for both enums, which BuildFromXml matches by name.
				/// </summary>
				public  XmlNode GetXml(XmlDocument pDoc)
				{
					XmlNode e = pDoc.CreateElement(XML_ROOT);

					XmlAttribute answerAttr = pDoc.CreateAttribute(XML_FIELD_ITEM);
					answerAttr.Value = Item.ToString();
					e.Attributes.Append(answerAttr);

					answerAttr = pDoc.CreateAttribute(XML_FIELD_SUBITEM);
					answerAttr.Value = SubItem;
					e.Attributes.Append(answerAttr);

					answerAttr = pDoc.CreateAttribute(XML_FIELD_COMPARE);
					answerAttr.Value = Compare.ToString();
					e.Attributes.Append(answerAttr);
					return e;
				}

				/// <summary>
				/// The Item and Compare attributes are required, because their Value is read
				/// directly. SubItem is optional and stays null when it is absent. Names that no
				/// enum member matches come back as _void.
				/// </summary>
				public static CompareResultItem BuildFromXml(XmlNode pNode)
				{
					CompareResultItem i = new CompareResultItem();
					XmlAttribute ca1 = pNode.Attributes[XML_FIELD_ITEM];
					XmlAttribute cc = pNode.Attributes[XML_FIELD_COMPARE];
					XmlAttribute ca2 = pNode.Attributes[XML_FIELD_SUBITEM];

					i.Item = (CompareResult.ItemNameEnumCnvFromXml(ca1.Value));
					if (ca2 != null)
					{
						i.SubItem = ca2.Value ;
					}
					i.Compare =(CompareResult.ItemCompareResultEnumCnvFromXml(cc.Value));
						
					return i;
				}
				public CompareResultItem Clone()
				{
					CompareResultItem r = new CompareResultItem();
					r.Compare = Compare ;
					r.Item = Item;
					r.SubItem = SubItem;
					return r;
				}
				public override string ToString()
                {
                    return ToStringEx(null) ;
                }
                /// <summary>
                /// With a descriptor, both parts are rendered through it. Without one, member names
                /// are used, e.g. "bookmark - different".
                /// </summary>
                public string ToStringEx(ITagDescriptor pTagDescriptor)
                {
                    if (pTagDescriptor != null)
                    {
                        return pTagDescriptor.ItemNameDesc(Item)
                            + " - " + pTagDescriptor.ItemCompareResultDesc(Compare) ;
                    }
                    return Item.ToString()
                        + " - " + Compare.ToString() ;
                }

			}
		}

		/// <summary>
		/// List of CompareBagItem entries collected from nested comparisons. Add and AddRange both
		/// put a Key at the front of each item's KeyList. When a finding is passed up through
		/// several levels, its KeyList therefore reads from the outermost key to the innermost.
		/// </summary>
		[Serializable] public class CompareBagItemList : ArrayList
		{
			/// <summary>
			/// Adds each entry of pItem to this list under the same key. The items themselves are
			/// added, not copies, so their KeyList changes in place and any other list holding them
			/// sees the change.
			/// </summary>
			public void AddRange(CompareBagItem.Key pKey,ArrayList pItem)
			{
				foreach(CompareBagItem i in pItem)
				{
					Add(pKey,i);

				}
				
			}
			/// <summary>
			/// Inserts at the front rather than appending. For example, an item added with key K1,
			/// whose list is later added to a parent list with key K2, ends with KeyList [K2, K1].
			/// </summary>
			public void Add(CompareBagItem.Key pKey, CompareBagItem pItem)
			{
				Add(pItem);
				pItem.KeyList.Insert(0,pKey);
			}
            public override string ToString()
            {
                return ToStringEx(null) ;
            }
            /// <summary>
            /// Puts one item per line, joined with Environment.NewLine and with no trailing
            /// separator. An empty list gives an empty string.
            /// </summary>
            public string ToStringEx(ITagDescriptor pTagDescriptor)
            {
                System.Text.StringBuilder src = new System.Text.StringBuilder() ;
                foreach (CheckImportVersion.CompareBagItem i in this)
                {
                    if (src.Length > 0)
                    {
                        src.Append(System.Environment.NewLine) ;
                    }
                    src.Append(i.ToStringEx(pTagDescriptor)) ;
                }
                return src.ToString() ;
            }
			// funzioni Static
			public static CompareBagItemList GetRange(VersionTypeEnum pVersionType,ArrayList pList)
			{
                // Wraps every CompareResultItem in pList, such as a CompareResult's
                // VersionCompareItemResultList, in a CompareBagItem tagged with pVersionType. Each
                // new item starts with an empty KeyList, and keys are added later through Add or
                // AddRange. Entries of any other type fail the cast.
                CompareBagItemList bi = new CompareBagItemList() ;
                CompareResult.CompareResultItem cri;
                foreach(object o in pList)
                {
                    cri = (CompareResult.CompareResultItem)o;
					bi.Add(new CompareBagItem(pVersionType, cri));
                }
                return bi;
			}
			/// <summary>
			/// Deep copy: each item is copied through CompareBagItem.Clone, keys included.
			/// </summary>
			public CompareBagItemList Clone()
			{
				CompareBagItemList r = new CompareBagItemList();
				foreach(CompareBagItem i in this)
				{
					r.Add(i.Clone());
				}
				return r;
			}
			/// <summary>
			/// Writes &lt;SubTreeVersionBag&gt; with children named CBI0, CBI1, ... in list order.
			/// The index only keeps the element names distinct; BuildFromXml does not read it.
			/// </summary>
			public XmlNode GetXml(XmlDocument pDoc)
			{ 
				XmlNode e = pDoc.CreateElement(XML_NODE_SUBTREEVERSIONBAG);
				int i = 0;
				foreach(CompareBagItem r in this)
				{
					e.AppendChild(r.GetXml(pDoc,i++));
				}
				return e;
		
			}
			/// <summary>
			/// A null pNode gives an empty list. Every child element goes to
			/// CompareBagItem.BuildFromXml whatever its name, and the return value is added
			/// unchanged.
			/// </summary>
			public static CompareBagItemList BuildFromXml(XmlNode pNode)
			{
				// NB serve xchè XmlElement vuoi dire che ci sono comunque dati
				CompareBagItemList l = new CompareBagItemList();
				if (pNode != null)
				{
					foreach (XmlNode itemNode in pNode.ChildNodes )
					{
						l.Add(CompareBagItem.BuildFromXml(itemNode));
					}
				}
				return l;

			}
		};
		/// <summary>
		/// One finding in a bag: the version type where it was found, a Result of one of the kinds
		/// listed below, and KeyList, the chain of Key objects that locates it.
		/// </summary>
		[Serializable] public class CompareBagItem
		{
			/// <summary>
			/// Identifies one item on a path by type, id and description. ToStringEx shows only the
			/// type and the id.
			/// </summary>
			[Serializable] public class Key
			{
				private const string XMLROOT = "Key";
				private const string XMLATTRIBUTE_VERSIONTYPE = "VersionType";
				private const string XMLATTRIBUTE_ID = "Id";
				private const string XMLATTRIBUTE_DESC = "Desc";
				public VersionTypeEnum VersionType ;
				public string Id;
				public string Desc;
				public Key() { }
				public Key(VersionTypeEnum pVersionType, string pId,string pDesc)
				{
					VersionType = pVersionType ;
					Id = pId ;
					Desc = pDesc ;
				}
				public override string ToString()
                {
                    return ToStringEx(null) ;
                }
                public string ToStringEx(ITagDescriptor pTagDescriptor)
                {
                    if (pTagDescriptor != null)
                    {
                        return pTagDescriptor.VersionTypeDesc(VersionType) + ": " + Id ;
                    }
                    return VersionType.ToString() + ": " + Id ;
                }
				public CompareBagItem.Key Clone()
				{
					CompareBagItem.Key retKey = new CompareBagItem.Key();
					retKey.Desc = this.Desc ; 
					retKey.Id = this.Id ; 
					retKey.VersionType = this.VersionType ;
					return retKey;
				}
				/// <summary>
				/// The element name is "Key" plus the position, e.g. Key0 or Key1; the position is
				/// not read back.
				/// </summary>
				public XmlNode GetXml(XmlDocument pDoc,int pIndex)
				{
					XmlNode  e = pDoc.CreateElement(XMLROOT + pIndex.ToString());
					XmlAttribute answerAttr = pDoc.CreateAttribute("VersionType");
					answerAttr.Value = VersionType.ToString() ;
					e.Attributes.Append(answerAttr);
					answerAttr = pDoc.CreateAttribute("Id");
					answerAttr.Value = Id ;
					e.Attributes.Append(answerAttr);
					answerAttr = pDoc.CreateAttribute(XMLATTRIBUTE_DESC);
					answerAttr.Value = Desc ;
					e.Attributes.Append(answerAttr);
					return e;
				}
				/// <summary>
				/// Reads attributes by name and ignores the element name and any other attributes.
				/// A missing attribute leaves its field at the default, and unknown VersionType
				/// text becomes _void.
				/// </summary>
				public static CompareBagItem.Key BuildFromXml(XmlNode pNode)
				{
					CompareBagItem.Key key = new CompareBagItem.Key();
						foreach (XmlAttribute i in pNode.Attributes)
						{
							if (i.Name == "VersionType")
							{
								key.VersionType =  VersionTypeEnumCnvFromXml(i.Value);
							}
							else if (i.Name == "Id")
							{
								key.Id = i.Value;
							}
							else if (i.Name == XMLATTRIBUTE_DESC)
							{
								key.Desc = i.Value;
							}
						}
					return key;
                } 
			}

			private const string XMLROOT = "CBI";
			private const string XMLATTRIBUTE_VERSIONTYPE = "VersionType";
			private const string XMLNODE_COMPARERESULT = "CompareResult";
			private const string XMLNODE_KEYS = "Keys";
			private const string XMLATTRIBUTE_COMPAREENUM = "Value";
			/// <summary>
			/// Path of keys, outermost first once CompareBagItemList.Add has filled it.
			/// </summary>
			public ArrayList KeyList = new ArrayList() ;
            // il result può assumere i seguenti valori:
            // 1) CompareResultItem   per le operazioni di versioncompare sui 2 elementi (sincrono )
            // 2) ItemCompateResultEnum per segnalare ancora la tipologia del item nel caso 
            //     il segnale di modifica sia stato il check diversificato 
            //     es. tema aggiunto, modello modificato etc.
            // 3) VersionTypeEnum::treeModello   segnale un tema aggiunto modificato, argomento etc. 
			private VersionTypeEnum VersionType;
			private object Result;
			/// <summary>
			/// Result holds a whole CompareResultItem, for a finding about one field.
			/// </summary>
			public CompareBagItem(VersionTypeEnum pVersionType,CompareResult.CompareResultItem pResult)
			{ 
				VersionType = pVersionType ;
				Result = (object)pResult;
			}
			/// <summary>
			/// Result holds only a verdict, for a finding about a whole item.
			/// </summary>
			public CompareBagItem(VersionTypeEnum pVersionType,CompareResult.ItemCompareResultEnum pResult)
			{
				VersionType = pVersionType ;
			Result = (object)pResult;
			}

			public override string ToString()
            {
                return ToStringEx(null) ;
            }
            /// <summary>
            /// Formats as " { type: id, type: id } " followed by the result. Without a descriptor
            /// this gives, for example, " { modello: 12 } name - different".
            /// </summary>
            public string ToStringEx(ITagDescriptor pTagDescriptor)
            {
                System.Text.StringBuilder src = new System.Text.StringBuilder() ;
                src.Append(" { ") ;
                bool bFirst = true ;
                foreach (CheckImportVersion.CompareBagItem.Key i in KeyList)
                {
                    if (bFirst)
                    {
                        bFirst = false ;
                    }
                    else
                    {
                        src.Append(", ") ;
                    }
                    src.Append(i.ToStringEx(pTagDescriptor)) ;
                }
                src.Append(" } ") ;

                // Each branch tests the descriptor and the kind of Result together. Without a
                // descriptor, every kind falls through to Result.ToString().
                if (pTagDescriptor != null && Result is CompareResult.CompareResultItem)
                {
                    src.Append(
                        ((CompareResult.CompareResultItem)Result).ToStringEx(pTagDescriptor)
                        ) ;
                }
				else if (pTagDescriptor != null && Result is VersionTypeEnum)
				{
					src.Append(
						pTagDescriptor.VersionTypeDesc((VersionTypeEnum)Result)
						);
				}
				else if (pTagDescriptor != null && Result is CompareResult.ItemCompareResultEnum)
                {
                    src.Append(
                        pTagDescriptor.ItemCompareResultDesc((CompareResult.ItemCompareResultEnum)Result)
                        ) ;
                }
                else
                {
                    src.Append(Result.ToString()) ;
                }

                return src.ToString() ;
            }


			/// <summary>
			/// Clones a CompareResultItem result and copies an enum result by value, then clones
			/// each key in order.
			/// </summary>
			public CompareBagItem Clone()
			{
				CompareBagItem new_item = null;
				if (this.Result is CompareResult.CompareResultItem)
				{
					new_item = new CompareBagItem(this.VersionType,((CompareResult.CompareResultItem)this.Result).Clone());
				}
				else if (this.Result is CompareResult.ItemCompareResultEnum)
				{
					new_item = new CompareBagItem(this.VersionType,(CompareResult.ItemCompareResultEnum)this.Result);
				}
				foreach(Key k in this.KeyList)
				{
					Key k1 = k.Clone();
					new_item.KeyList.Add(k1);
				}
				return new_item;
			}
			/// <summary>
			/// Writes &lt;CBIn VersionType=...&gt; with a CompareResult child and a Keys child. The
			/// CompareResult child holds either a ResultItem element or a Value attribute,
			/// according to the kind of Result; BuildFromXml uses that to tell the two apart.
			/// </summary>
			public XmlNode GetXml(XmlDocument pDoc,int pIndex)
			{
				// Counter for the Key element names, separate from pIndex.
				int i = 0;
				XmlNode e = pDoc.CreateElement(XMLROOT + pIndex.ToString());

				XmlAttribute answerAttr = pDoc.CreateAttribute(XMLATTRIBUTE_VERSIONTYPE);
				answerAttr.Value = VersionType.ToString();
				e.Attributes.Append(answerAttr);

				XmlNode et1 = pDoc.CreateElement(XMLNODE_COMPARERESULT);
				e.AppendChild(et1);
				if (this.Result is CompareResult.CompareResultItem)
				{
/* nel caso di un item di compareresult diretto 
 * --> <CompareResult><ResultItem..../></CompareResult>
 */
					et1.AppendChild(((CompareResult.CompareResultItem)this.Result).GetXml(pDoc));
				}
				else if (this.Result is CompareResult.ItemCompareResultEnum)
				{
/* nel caso di un compare tipo nuovo vecchio si mette un attributo nel nodo 
 * --> <CompareResult Value="aggiunto / eliminato" />
 */
					answerAttr = pDoc.CreateAttribute(XMLATTRIBUTE_COMPAREENUM);
					answerAttr.Value = ((CompareResult.ItemCompareResultEnum)this.Result).ToString();
					et1.Attributes.Append(answerAttr);
				}

				XmlNode et2 = pDoc.CreateElement(XMLNODE_KEYS);
				e.AppendChild(et2);
				foreach(Key k in KeyList)
				{
					et2.AppendChild(k.GetXml(pDoc,i++));
				}
				return e;
			}
			/// <summary>
			/// Returns null when pNode is null, has no VersionType attribute, or no CompareResult
			/// child gives a result. A Value attribute on CompareResult takes priority over
			/// ResultItem children, and among several ResultItem children the last one is kept.
			/// Keys are read only once a result is found, in document order, so KeyList keeps the
			/// order GetXml wrote.
			/// </summary>
			public static CompareBagItem BuildFromXml(XmlNode pNode)
			{
				VersionTypeEnum vt;
				CompareBagItem i = null;
				if (pNode != null && pNode.Attributes[XMLATTRIBUTE_VERSIONTYPE] != null)
				{
					vt = VersionTypeEnumCnvFromXml(pNode.Attributes[XMLATTRIBUTE_VERSIONTYPE].Value);
					foreach (XmlNode itemNode in pNode.ChildNodes )
					{
						if (itemNode.Name == XMLNODE_COMPARERESULT)
						{
				/* nel caso di un compare tipo nuovo vecchio si legge l'attributo del nodo 
				 * --> <CompareResult Value="aggiunto / eliminato" />
				 */
							if (itemNode.Attributes[XMLATTRIBUTE_COMPAREENUM] != null )
							{
								string s = itemNode.Attributes[XMLATTRIBUTE_COMPAREENUM].Value;
								i = new CompareBagItem(vt,CompareResult.ItemCompareResultEnumCnvFromXml(s));
							}
					/* nel caso di un item di compareresult diretto 
					 * --> <CompareResult><ResultItem..../></CompareResult>
					 */
							else
							{
								foreach (XmlNode resultItemNode in itemNode.ChildNodes )
								{
									if (resultItemNode.Name == "ResultItem")
									{
										i = new CompareBagItem(vt,CompareResult.CompareResultItem.BuildFromXml(resultItemNode));
									}
								}
							}
						}
					}
					if (i != null)
					{
						foreach (XmlNode itemNode in pNode.ChildNodes )
						{
							if (itemNode.Name == XMLNODE_KEYS)
							{
								foreach (XmlNode kNode in itemNode.ChildNodes )
								{
									i.KeyList.Add(Key.BuildFromXml(kNode));
								}
							}

						}

					}
			    }	
				return i;
			}
		};

		/// <summary>
		/// VersionComparerByName: questa classe viene utilizzata per ordinare gli item utilizzando il 
		/// componente interno della classe CheckImportVersion
		/// </summary>
		public class VersionComparerByName:IComparer
		{
			/// <summary>
			/// Orders CheckImportVersion objects by VersionId, ignoring case; for example, "abc"
			/// and "ABC" compare equal. Both arguments must be CheckImportVersion or the cast
			/// throws. String.Compare sorts a null id before any string.
			/// </summary>
			public int Compare( Object oa, Object ob )
			{
				CheckImportVersion a = (CheckImportVersion)oa;
				CheckImportVersion b = (CheckImportVersion)ob;

				return String.Compare( a.VersionId, b.VersionId, true );
			}
		}
		/// <summary>
		/// Stored by member name in bag XML, where VersionTypeEnumCnvFromXml reads it back and
		/// gives _void for unknown text. CheckImportVersion.GetXml instead maps it to the
		/// XML_VERSION_TYPE_* attribute names.
		/// </summary>
		public enum VersionTypeEnum
		{
			modello,
			attivita,
			lavoro,
			documento,
			versione,
			treeTema,
			treeArgom,
			treeModello,
			_void
		}
		/// <summary>
		/// Verdict on one item between two versions, derived from CompareVersionResult by
		/// InBetweenVersionResult.
		/// </summary>
		public enum CompareInBetweenVersionEnum
		{
			isnull,
			isnew,
			isdeleted,
			isequal,
			isdifferent
		}

        /// <summary>
        /// The item, the description and both compare results stay unset; BuildFromXml or the
        /// caller fills them in.
        /// </summary>
        public CheckImportVersion(string pId, VersionTypeEnum pVersionType)
        {
            _id = pId ;
            _versionType = pVersionType ;
        }

		/// <summary>
		/// True when an item is attached. Version entries built by BuildFromXml never have one, so
		/// this is false for them.
		/// </summary>
		public bool Existent 
		{
			get{return (_item!=null);}
		}
		public CompareResult CompareVersionResult
		{
			get{return _compareResult;}
			set{_compareResult = value;}
		}
		public CheckImportVersion.CompareResult.VersionCompareResultEnum CompareSubTreeVersionResult
		{
			get{return (_compareSubTreeResult );}
			set{_compareSubTreeResult = value;}
		}
		public CompareBagItemList CompareSubTreeVersionBag
		{
			get{return _compareSubTreeVersionBag;}
			set{_compareSubTreeVersionBag = value;}
		}
		public string VersionId 
		{
			get{return _id;}
			set{_id = value;}
		}
		public string VersionDesc 
		{
			get{return _desc;}
			set{_desc = value;}
		}
		public VersionTypeEnum  VersionType 
		{
			get{return _versionType ;}
			set{_versionType = value ;}
		}
		public object Item
		{
			get{return _item ;}
			set{_item = value ;}
		}
		/// <summary>
		/// Returns the ModelloId of an attached CheckImportAttivita, the same value GetXml writes
		/// as its Id attribute; null for any other item.
		/// </summary>
		public int? AttivitaId
		{

			get{
				return ((_item is CheckImportAttivita)? ((CheckImportAttivita)_item).ModelloId : (int?) null) ;
				}
		}
		/// <summary>
		/// Id of an attached CheckImportLavoro, or null otherwise.
		/// </summary>
		public int? LavoroId
		{

			get{
				return ((_item is CheckImportLavoro)? ((CheckImportLavoro)_item).Id : (int?) null) ;
				}
		}
		#region versionItem_property

		/// <summary>
		/// Looks up a public Nome property on the item's runtime type by reflection, so it works
		/// for any item type that has one and returns null when the type has none. Item must not be
		/// null, because GetType is called on it.
		/// </summary>
		public string Nome
		{
			get{
				System.Reflection.PropertyInfo p = _item.GetType().GetProperty("Nome") ;
				if (p != null)
				{
					return (string)p.GetValue(_item,null) ;
				}
				else
				{
					return null ;
				}
			}
		}
		/// <summary>
		/// idTema and idArgomento read a CheckImportModello item and return null for every other
		/// item type.
		/// </summary>
		public string idTema
		{
			get{
				if (_item is CheckImportModello)
				{
					return ((CheckImportModello)_item).IdTema ;
				}
				else
				{
					return null ;
				}
			}
		}
		public string idArgomento
		{
			get{
				if (_item is CheckImportModello)
				{
					return ((CheckImportModello)_item).IdArgomento ;
				}
				else
				{
					return null ;
				}
			}
		}

		/// <summary>
		/// Identifying text per item type. CheckImportModello, CheckImportDoc, CheckTreeImportTema
		/// and CheckTreeImportArgomento give their Nome. CheckImportAttivita and CheckImportLavoro
		/// give their numeric Id as text. Any other item, or no item, gives null.
		/// </summary>
		public string Id
		{
			get{
				if (_item is CheckImportModello)
				{
					return ((CheckImportModello)_item).Nome ;
				}
				else if (_item is CheckImportAttivita)
				{
					return ((CheckImportAttivita)_item).Id.ToString() ;
				}
				else if (_item is CheckImportLavoro)
				{
					return ((CheckImportLavoro)_item).Id.ToString() ;
				}
				else if (_item is CheckImportDoc)
				{
					return ((CheckImportDoc)_item).Nome;
				}
				else if (_item is CheckTreeImportTema)
				{
					return ((CheckTreeImportTema)_item).Nome;
				}
				else if (_item is CheckTreeImportArgomento)
				{
					return ((CheckTreeImportArgomento)_item).Nome;
				}
			return null;	
				}
		}
		/// <summary>
		/// Converts the item's Desc with ToHashtable for the five types checked below. Any other
		/// item, including CheckImportDoc, and a missing item give null.
		/// </summary>
		public Hashtable Desc
		{
            get
            {
                if (_item is CheckImportModello)
                {
                    return ((CheckImportModello)_item).Desc.ToHashtable();
                }
                if (_item is CheckImportAttivita)
                {
                    return ((CheckImportAttivita)_item).Desc.ToHashtable();
                }
                if (_item is CheckImportLavoro)
                {
                    return ((CheckImportLavoro)_item).Desc.ToHashtable();
                }
                if (_item is CheckTreeImportTema)
                {
                    return ((CheckTreeImportTema)_item).Desc.ToHashtable();
                }
                if (_item is CheckTreeImportArgomento)
                {
                    return ((CheckTreeImportArgomento)_item).Desc.ToHashtable();
                }
                return null;
            }
		}
		/// <summary>
		/// OperationName and the two Scadenza accessors read fields of a CheckImportLavoro item and
		/// return null for any other item.
		/// </summary>
		public string OperationName
		{
			get{
				if (_item is CheckImportLavoro)
				{
					return ((CheckImportLavoro)_item).OperationName ;
				}
				return null ;
			}
		}
        public string ScadenzaXlsNorm
        {
            get
            {
                if (_item is CheckImportLavoro)
                {
                    return ((CheckImportLavoro)_item).ScadenzaXlsNorm;
                }
                return null;
            }
        }
        public string ScadenzaXlsOper
        {
            get
            {
                if (_item is CheckImportLavoro)
                {
                    return ((CheckImportLavoro)_item).ScadenzaXlsOper;
                }
                return null;
            }
        }

		/// <summary>
		/// LastTimeWrite and Size give the document's timestamp and size. They are null for
		/// non-document items or when the document has no value; IsEqual compares the same two
		/// values.
		/// </summary>
		public DateTime? LastTimeWrite
		{
			get{
				if (_item is CheckImportDoc)
				{
                    return ((CheckImportDoc)_item).LastWriteTime ;
				}
				return null ;
			}
		}
		public long? Size
		{
			get{
				if (_item is CheckImportDoc)
				{
					return ((CheckImportDoc)_item).Size ;
				}
				return null ;
			}
		}
		#endregion

		#region CompareManipulation
		/// <summary>
		/// Translates CompareVersionResult. A null result or bothnull gives isnull. baseValNull
		/// gives isnew, meaning only IsEqual's argument had an item, and currentValNull gives
		/// isdeleted. bothnotnull gives isequal or isdifferent according to BaseResult.
		/// </summary>
		public CompareInBetweenVersionEnum InBetweenVersionResult 
		{
			get
			{
				CompareInBetweenVersionEnum versionResult = CompareInBetweenVersionEnum.isnull ;
				if (( _compareResult !=null))
				{
					switch(_compareResult.NullResult)
					{
						case  CheckImportVersion.CompareResult.NullEqualValueEnum.bothnotnull:
							if (_compareResult.BaseResult == CompareResult.VersionCompareResultEnum.equal )
							{
								versionResult = CompareInBetweenVersionEnum.isequal;
							}
							else 
							{
								versionResult = CompareInBetweenVersionEnum.isdifferent;
							}
							break;
						case CompareResult.NullEqualValueEnum.baseValNull :
							versionResult = CompareInBetweenVersionEnum.isnew;
							break;
						case CheckImportVersion.CompareResult.NullEqualValueEnum.currentValNull:
							versionResult = CompareInBetweenVersionEnum.isdeleted;
							break;
					}
				}
				return versionResult ;
			}

		}

		/// <summary>
		/// Overload without a qualifier: its findings have a null SubItem.
		/// </summary>
		public static void CompareString(ref CompareResult result,CompareResult.ItemNameEnum pCompareItemName,string pBase,string pCurrent,bool pIgnoreCase,bool pMarkBothNull)
		{
			CompareString(ref result,pCompareItemName, pBase, pCurrent,null,pIgnoreCase,pMarkBothNull);
		}

		/// <summary>
		/// Compares one string field and adds a finding when needed. If exactly one side is null,
		/// it adds a baseValNull or currentValNull item and sets BaseResult to different. If both
		/// are null, it adds an item only when pMarkBothNull is set and leaves BaseResult
		/// unchanged. If both are set and differ, it adds a different item and sets BaseResult to
		/// different. Equal values add nothing, and no path sets BaseResult back to equal.
		/// </summary>
		public static void CompareString(ref CompareResult result,CompareResult.ItemNameEnum pCompareItemName,string pBase,string pCurrent,string pLanguageId,bool pIgnoreCase,bool pMarkBothNull)
		{

			CompareResult.NullEqualValueEnum nullvalueresult = NullEqual(pBase,pCurrent);
			bool bmodif ;
			switch (nullvalueresult)
			{
				case CompareResult.NullEqualValueEnum.currentValNull :
				case CompareResult.NullEqualValueEnum.baseValNull :
					result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
					result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(pCompareItemName ,pLanguageId,nullvalueresult));
					break;
				case CheckImportVersion.CompareResult.NullEqualValueEnum.bothnull:
					if (pMarkBothNull)
					{	
						result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(pCompareItemName,pLanguageId,nullvalueresult));
					}
					break;
				case CheckImportVersion.CompareResult.NullEqualValueEnum.bothnotnull:
					bmodif = false ;
					// Example: "Report" against "REPORT" with pIgnoreCase true lowercases both to
					// "report", so nothing is added. With pIgnoreCase false they differ, and a
					// different finding is recorded.
					if (pIgnoreCase)
					{
						bmodif = pBase.ToLower() != pCurrent.ToLower() ;
					}
					else
						bmodif = (pBase != pCurrent)      ;
					if (bmodif)
					{
						result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(pCompareItemName,pLanguageId,CompareResult.ItemCompareResultEnum.different));
						result.BaseResult = CompareResult.VersionCompareResultEnum.different;
					};
					break;
			}
		}
		/// <summary>
		/// Compares two description tables key by key. Each key of pBase is checked, then each key
		/// only pCurrent has, through a case-sensitive CompareString with the key as SubItem and no
		/// both-null mark. Example: base {it:"A", en:"B"} against current {it:"a", fr:"C"} records
		/// it as different, en as currentValNull and fr as baseValNull, and BaseResult becomes
		/// different. Both tables must be non-null and keyed by strings.
		/// </summary>
		public static void CompareDesc(ref CompareResult result,CompareResult.ItemNameEnum pCompareItemName,Hashtable pBase,Hashtable pCurrent)
		{
			ArrayList pCollKey =new ArrayList();
			foreach (string k in pBase.Keys)
			{
				pCollKey.Add(k);
			}
			foreach (string k in pCurrent.Keys)
			{
				if (!pCollKey.Contains(k))
				{
					pCollKey.Add(k);
				}
			}
			foreach (string k in pCollKey)
			{
				// A missing key and a key mapped to null both count as null. Values are cast to
				// string.
				CheckImportVersion.CompareString(ref result,
					pCompareItemName,
					(pBase.ContainsKey(k)? (string)pBase[k]: null),
					(pCurrent.ContainsKey(k)? (string)pCurrent[k]: null),
					k,
					false,
					false) ;
			}
		}
		/// <summary>
		/// Follows the same rules as CompareString for enum values, without a qualifier and with
		/// equality decided by CompareTo. CompareTo requires both values to be of the same enum
		/// type.
		/// </summary>
		public static void CompareEnum(ref CompareResult result,CompareResult.ItemNameEnum pCompareItemName,Enum pBase,Enum pCurrent,bool pMarkBothNull)
		{

			CompareResult.NullEqualValueEnum nullvalueresult = NullEqual(pBase,pCurrent);
			bool bmodif ;
			switch (nullvalueresult)
			{
				case CompareResult.NullEqualValueEnum.currentValNull :
				case CompareResult.NullEqualValueEnum.baseValNull :
					result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
					result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(pCompareItemName,nullvalueresult));
					break;
				case CheckImportVersion.CompareResult.NullEqualValueEnum.bothnull:
					if (pMarkBothNull)
					{	
						result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(pCompareItemName,nullvalueresult));
					}
					break;
				case CheckImportVersion.CompareResult.NullEqualValueEnum.bothnotnull:
					bmodif = false ;
					bmodif = (pBase.CompareTo(pCurrent)!= 0)      ;
					if (bmodif)
					{
						result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(pCompareItemName,CompareResult.ItemCompareResultEnum.different));
						result.BaseResult = CompareResult.VersionCompareResultEnum.different;
					};
					break;
			}
		}

		/// <summary>
		/// Classifies a pair by which side is null; the first argument is the base. Nullable values
		/// passed here are boxed, so an empty DateTime? or long? counts as null. Example: ("x",
		/// null) gives currentValNull and (null, "x") gives baseValNull.
		/// </summary>
		private static CheckImportVersion.CompareResult.NullEqualValueEnum NullEqual(object pBase,object pCurrent)
		{
			CheckImportVersion.CompareResult.NullEqualValueEnum nv = CheckImportVersion.CompareResult.NullEqualValueEnum.bothnotnull ;
			if (pBase != null && pCurrent == null)
			{
				nv = CheckImportVersion.CompareResult.NullEqualValueEnum.currentValNull ;
			}
			else if (pBase == null && pCurrent !=null)
			{
				nv = CheckImportVersion.CompareResult.NullEqualValueEnum.baseValNull ;
			}
			else if (pBase == null && pCurrent == null)
			{
				nv = CheckImportVersion.CompareResult.NullEqualValueEnum.bothnull ;
			}
			return nv;
		}

		/// <summary>
		/// Compares this record's item (base) with p's item (current). If either item is missing,
		/// NullResult records which one and BaseResult becomes nullvalue, with no field findings.
		/// Otherwise BaseResult starts at equal and the branch for the items' shared runtime type
		/// runs its field checks, any of which may add findings and set BaseResult to different.
		/// Items of different types match no branch, so the result stays equal with no findings.
		/// The result is returned and not stored; callers assign it to CompareVersionResult.
		/// </summary>
		public CompareResult IsEqual(CheckImportVersion p)
		{
			CompareResult result = new CompareResult();
			result.BaseResult = CheckImportVersion.CompareResult.VersionCompareResultEnum.equal;

			// Checks only whether each side has an item, not the item types.
			CheckImportVersion.CompareResult.NullEqualValueEnum nullvalueresult = NullEqual(this.Item,p.Item);

			if (nullvalueresult != CheckImportVersion.CompareResult.NullEqualValueEnum.bothnotnull)
			{
				result.NullResult = nullvalueresult;
				result.BaseResult = CheckImportVersion.CompareResult.VersionCompareResultEnum.nullvalue;
			}
			else
			{
				result.NullResult = CheckImportVersion.CompareResult.NullEqualValueEnum.bothnotnull;
				#region confronto modello

				// Model: Nome, IdTema and IdArgomento ignore case and record a finding when both
				// are null. Bookmark and Databank ignore case but record no both-null finding. The
				// descriptions go through CompareDesc.
				if (this.Item is CheckImportModello && p.Item is CheckImportModello)
				{
					CheckImportModello t1 = (CheckImportModello)_item ;
					CheckImportModello t2 = (CheckImportModello)p.Item ;
					CheckImportVersion.CompareString ( ref result,
						CompareResult.ItemNameEnum.name ,
						t1.Nome,
						t2.Nome,
						true,
						true);

					CheckImportVersion.CompareString ( ref result,
						CompareResult.ItemNameEnum.tema ,
						t1.IdTema,
						t2.IdTema,
						true,
						true);

					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.argomento ,
						t1.IdArgomento,
						t2.IdArgomento,
						true,
						true);

					CheckImportVersion.CompareDesc ( ref result, 
						CompareResult.ItemNameEnum.descrizione ,
						t1.Desc.ToHashtable() ,
						t2.Desc.ToHashtable() );

					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.bookmark ,
						t1.Bookmark ,
						t2.Bookmark ,
						true,
						false );

					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.databank ,
						t1.Databank,
						t2.Databank,
						true,
						false);

				}
				#endregion
				#region confronto attività
				else if (Item is CheckImportAttivita && p.Item is CheckImportAttivita)
				{
					// Attivita: compares the descriptions, plus Bookmark and Databank ignoring
					// case, with no both-null findings.
					CheckImportAttivita t1 = (CheckImportAttivita)_item ;
					CheckImportAttivita t2 = (CheckImportAttivita)p.Item ;

					CheckImportVersion.CompareDesc ( ref result, 
						CompareResult.ItemNameEnum.descrizione ,
						t1.Desc.ToHashtable() ,
						t2.Desc.ToHashtable() );

					CheckImportVersion.CompareString ( ref result,
						CompareResult.ItemNameEnum.bookmark , 
						t1.Bookmark,
						t2.Bookmark,
						true,
						false);

					CheckImportVersion.CompareString ( ref result,
						CompareResult.ItemNameEnum.databank , 
						t1.Databank,
						t2.Databank,
						true,
						false);
				}
				#endregion
				#region confronto lavoro
				else if (Item is CheckImportLavoro && p.Item is CheckImportLavoro)
				{
					// Lavoro: compares the descriptions, both Scadenza fields, OperationName,
					// Bookmark, Databank and Altindex. All string checks ignore case and record no
					// both-null findings. ItemNameEnum has no member for Altindex, so its findings
					// are recorded under databank.
					CheckImportLavoro t1 = (CheckImportLavoro)_item ;
					CheckImportLavoro t2 = (CheckImportLavoro)p.Item ;
					CheckImportVersion.CompareDesc ( ref result,
						CompareResult.ItemNameEnum.descrizione,
						t1.Desc.ToHashtable(),
						t2.Desc.ToHashtable() );
					CheckImportVersion.CompareString ( ref result,
						CompareResult.ItemNameEnum.scadenzanorm , 
						t1.ScadenzaXlsNorm, t2.ScadenzaXlsNorm,
						true,
						false);
					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.scadenzaoper , 
						t1.ScadenzaXlsOper, 
						t2.ScadenzaXlsOper,
						true,
						false);

					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.operation , 
						t1.OperationName, t2.OperationName,
						true,
						false);

					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.bookmark , 
						t1.Bookmark, t2.Bookmark,
						true,
						false);
					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.databank , 
						t1.Databank, t2.Databank,
						true,
						false);

					CheckImportVersion.CompareString ( ref result, 
						CompareResult.ItemNameEnum.databank , 
						t1.Altindex, t2.Altindex,
						true,
						false);


				}
				#endregion
				#region confronto documento
				else if (Item is CheckImportDoc && p.Item is CheckImportDoc)
				{
					// Document: the name is compared like a model name. LastWriteTime and Size are
					// compared inline with CompareString's null rules, except that both-null is
					// always recorded. Usage goes through CompareEnum without a both-null finding.
					CheckImportDoc t1 = (CheckImportDoc)_item ;
					CheckImportDoc t2 = (CheckImportDoc)p.Item ;
					CheckImportVersion.CompareString ( ref result,
						CompareResult.ItemNameEnum.name , 
						t1.Nome, t2.Nome,
						true, // ignore case
						true); // mark if both null

                    nullvalueresult = NullEqual(t1.LastWriteTime, t2.LastWriteTime) ;
                    switch (nullvalueresult)
                    {
                        case CompareResult.NullEqualValueEnum.bothnotnull :
                            // DateTime inequality compares ticks only, so any difference down to a
                            // single tick counts as a change, whatever the DateTimeKind.
                            if (t1.LastWriteTime.Value != t2.LastWriteTime.Value)
                            {
                                result.VersionCompareItemResultList.Add(
                                    new CompareResult.CompareResultItem(
                                    CompareResult.ItemNameEnum.lastwritetime
                                    ,CompareResult.ItemCompareResultEnum.different
                                    ));
                                result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
                            }
                            break ;
                        case CompareResult.NullEqualValueEnum.bothnull :
                            // A both-null time is always recorded as a finding but does not change
                            // BaseResult.
                            result.VersionCompareItemResultList.Add(
                                new CompareResult.CompareResultItem(
                                CompareResult.ItemNameEnum.lastwritetime
                                ,nullvalueresult
                                ));
                              break ;
                        case CompareResult.NullEqualValueEnum.baseValNull :
                        case CompareResult.NullEqualValueEnum.currentValNull :
                                result.VersionCompareItemResultList.Add(
                                    new CompareResult.CompareResultItem(
                                    CompareResult.ItemNameEnum.lastwritetime
                                    ,nullvalueresult
                                    ));
                                result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
                            break ;
                    }


                    nullvalueresult = NullEqual(t1.Size, t2.Size) ;
                    switch (nullvalueresult)
                    {
                        case CompareResult.NullEqualValueEnum.bothnotnull :
                            // Sizes must match exactly as long values.
                            if (t1.Size.Value != t2.Size.Value)
                            {
                                result.VersionCompareItemResultList.Add(
                                    new CompareResult.CompareResultItem(
                                    CompareResult.ItemNameEnum.size
                                    ,CompareResult.ItemCompareResultEnum.different
                                    ));
                                result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
                            }
                            break ;
                        case CompareResult.NullEqualValueEnum.bothnull :
                            result.VersionCompareItemResultList.Add(
                                new CompareResult.CompareResultItem(
                                CompareResult.ItemNameEnum.size
                                ,nullvalueresult
                                ));
                            break ;
                        case CompareResult.NullEqualValueEnum.baseValNull :
                        case CompareResult.NullEqualValueEnum.currentValNull :
                                result.VersionCompareItemResultList.Add(
                                    new CompareResult.CompareResultItem(
                                    CompareResult.ItemNameEnum.size
                                    ,nullvalueresult
                                    ));
                                result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
                            break ;
                    }

                    // Usage is compared with CompareTo, so both values must be of the same enum
                    // type.
                    CheckImportVersion.CompareEnum(ref result, 
                        CompareResult.ItemNameEnum.documentusage,
                        t1.Usage,
                        t2.Usage,
                        false);
                    
                }
				#endregion
				#region confronto tema vista
				else if (Item is CheckTreeImportTema && p.Item is CheckTreeImportTema)
				{
					CheckTreeImportTema t1 = (CheckTreeImportTema)_item ;
					CheckTreeImportTema t2 = (CheckTreeImportTema)p.Item ;

					// Tree nodes compare only Desc, as a single value with !=. Null is handled as
					// in CompareString, both-null is always recorded, and Nome is not compared.
					nullvalueresult = NullEqual(t1.Desc, t2.Desc) ;
					switch (nullvalueresult)
					{
						case CompareResult.NullEqualValueEnum.baseValNull :
						case CompareResult.NullEqualValueEnum.currentValNull :
							{
								result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
								result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(CompareResult.ItemNameEnum.descrizione,nullvalueresult));
							}
							break ;
						case CompareResult.NullEqualValueEnum.bothnull :
							result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(CompareResult.ItemNameEnum.descrizione,nullvalueresult));
							break ;
						case CompareResult.NullEqualValueEnum.bothnotnull :
							if (t1.Desc != t2.Desc)
							{
								result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(CompareResult.ItemNameEnum.descrizione
									,CompareResult.ItemCompareResultEnum.different));
								result.BaseResult = CompareResult.VersionCompareResultEnum.different;
							}
							break ;
					}
				}
					#endregion
				#region confronto argomento vista
				else if (Item is CheckTreeImportArgomento && p.Item is CheckTreeImportArgomento)
				{
					CheckTreeImportArgomento t1 = (CheckTreeImportArgomento)_item ;
					CheckTreeImportArgomento t2 = (CheckTreeImportArgomento)p.Item ;

					// Runs the same steps as the tema branch above.
					nullvalueresult = NullEqual(t1.Desc, t2.Desc) ;
					switch (nullvalueresult)
					{
						case CompareResult.NullEqualValueEnum.baseValNull :
						case CompareResult.NullEqualValueEnum.currentValNull :
							{
								result.BaseResult = CompareResult.VersionCompareResultEnum.different ;
								result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(CompareResult.ItemNameEnum.descrizione,nullvalueresult));
							}
							break ;
						case CompareResult.NullEqualValueEnum.bothnull :
							result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(CompareResult.ItemNameEnum.descrizione,nullvalueresult));
							break ;
						case CompareResult.NullEqualValueEnum.bothnotnull :
							if (t1.Desc != t2.Desc)
							{
								result.VersionCompareItemResultList.Add(new CompareResult.CompareResultItem(CompareResult.ItemNameEnum.descrizione
									,CompareResult.ItemCompareResultEnum.different));
								result.BaseResult = CompareResult.VersionCompareResultEnum.different;
							}
							break ;
					}
				}
					#endregion
			}
			return result;
		}
		#endregion

        #region serializzazione

        // in questo caso costuisco un CheckVersion dal nodo xml
        public static CheckImportVersion BuildFromXml(XmlNode pNode)
        {
            // Reverses GetXml. The first attribute must be the type attribute: its name picks the
            // item type and its value becomes VersionId, which matches GetXml writing that
            // attribute first. Item fields come from named attributes and from the first child
            // named Value, which is passed to Desc.BuildFromXml. An unknown type name returns null
            // without reading any children; otherwise the VersionCompare, SubTreecompare and
            // SubTreeVersionBag children are read last.
            CheckImportVersion i = null ;
            // Needs at least one attribute on the node.
            XmlAttribute ca0 = pNode.Attributes[0];
            XmlAttribute ca1 = pNode.Attributes[XML_FIELD_NAME];
			XmlAttribute ca2_1 = pNode.Attributes[XML_FIELD_TEMA];
			XmlAttribute ca2_2 = pNode.Attributes[XML_FIELD_ARGOMENTO];
			
			XmlAttribute ca_id= pNode.Attributes[XML_FIELD_ID];
			XmlAttribute ca_wtime = pNode.Attributes[XML_FIELD_LASTWRITETIME];
			XmlAttribute ca_size = pNode.Attributes[XML_FIELD_SIZE];
			XmlNode value = null;
			foreach (XmlNode itemNode in pNode.ChildNodes)
			{
				if (itemNode.Name ==  "Value")
				{
					value = itemNode;
					break;
				}
			}
			// Matches the attribute name against the XML_VERSION_TYPE_* constants,
			// case-sensitively.
			switch (ca0.Name)
			{

				case XML_VERSION_TYPE_MODEL:
					CheckImportModello t = new CheckImportModello();
					i = new CheckImportVersion(ca0.Value,VersionTypeEnum.modello);
					i._item = t ;
					if (ca1 != null)
					{
						t.Nome = ca1.Value;
					}
					if (value != null)
					{
						t.Desc.BuildFromXml( value);
					}
					if (ca2_1 != null)
					{
						t.IdTema = ca2_1.Value;
					}
					if (ca2_2 != null)
					{
						t.IdArgomento = ca2_2.Value;
					}
					break;
				case XML_VERSION_TYPE_ATTIVITA:
					CheckImportAttivita t2 = new CheckImportAttivita();
					i = new CheckImportVersion(ca0.Value,VersionTypeEnum.attivita);
					i._item = t2 ;
					if (ca_id != null)
					{
						// int.Parse throws on text that is not a whole number. The value goes into
						// ModelloId, the same field GetXml writes as Id for this type.
						t2.ModelloId = int.Parse(ca_id.Value) ;
					}
					if (value != null)
					{
						t2.Desc.BuildFromXml( value);
					}
					break;
				case XML_VERSION_TYPE_LAVORO:
					CheckImportLavoro t3 = new CheckImportLavoro();
					i  = new CheckImportVersion(ca0.Value,VersionTypeEnum.lavoro) ;
					i._item = t3 ;
					if (ca_id != null)
					{
						t3.Id = int.Parse(ca_id.Value) ;
					}
					if (value != null)
					{
						t3.Desc.BuildFromXml( value);
					}
					break;
				case XML_VERSION_TYPE_DOCUMENT:
					CheckImportDoc t4 = new CheckImportDoc();
					i = new CheckImportVersion(ca0.Value,VersionTypeEnum.documento);
					i._item = t4 ;
					if (ca1 != null)
					{
						t4.Nome = ca1.Value;
					}
					// Empty attributes are treated like missing ones and leave LastWriteTime or
					// Size null.
					if (ca_wtime != null && ca_wtime.Value != string.Empty)
					{
						t4.LastWriteTime = DateTime.Parse( ca_wtime.Value );
					}
					if (ca_size != null && ca_size.Value != string.Empty)
					{
						t4.Size = long.Parse( ca_size.Value );
					}
					
					break;
				// Version entries have no item, so Existent is false, and IsEqual on two of them
				// reports nullvalue with bothnull.
				case XML_VERSION_TYPE_VERSION:
					i = new CheckImportVersion(ca0.Value,VersionTypeEnum.versione);
					break;
				case XML_VERSION_TYPE_TREETEMA:
					CheckTreeImportTema t5 = new CheckTreeImportTema();
					i = new CheckImportVersion(ca0.Value,VersionTypeEnum.treeTema);
					i.Item =  t5;
					if (ca1 != null)
					{
						t5.Nome = ca1.Value;
					}
					if (value != null)
					{
						t5.Desc.BuildFromXml( value);
					}
					break;
				case XML_VERSION_TYPE_TREEARGO:
					// Tree argument nodes are rebuilt as CheckTreeImportArgomento instances, so
					// IsEqual takes the argomento branch for them.
					CheckTreeImportArgomento  t6 = new CheckTreeImportArgomento();
					i = new CheckImportVersion(ca0.Value,VersionTypeEnum.treeArgom);
					i.Item =  t6;
					if (ca1 != null)
					{
						t6.Nome = ca1.Value;
					}
					if (value != null)
					{
						t6.Desc.BuildFromXml( value);
					}
					break;
				// TreeModel entries are rebuilt with a CheckTreeImportTema item holding only Nome.
				// IsEqual therefore treats them like tema nodes, and GetXml writes them through
				// the CheckTreeImportTema branch.
				case XML_VERSION_TYPE_TREEMODEL:
					CheckTreeImportTema t7 = new CheckTreeImportTema();
					i = new CheckImportVersion(ca0.Value,VersionTypeEnum.treeModello);
					i.Item = t7;
					if (ca1 != null)
					{
						t7.Nome = ca1.Value;
					}
					break;
				default :
					break ;

			}
			if (i != null)
			{
				foreach (XmlNode itemNode in pNode.ChildNodes )
				{
					if (itemNode.Name == CheckImportVersion.CompareResult.XML_ROOT)
					{
						i.CompareVersionResult = CheckImportVersion.CompareResult.BuildFromXml(itemNode);
					}
					else if (itemNode.Name == XML_NODE_SUBTREECOMPARE)
					{
						XmlAttribute ca = itemNode.Attributes[XML_FIELD_SUBTREECOMPARE_RESULT];
						if (ca != null)
						{
							// The codes differ from the enum's integer values: "0" is nullvalue,
							// "1" is different and "2" is equal, the same table GetXml uses. Any
							// other text reads as nullvalue. Without a Result attribute, the
							// constructor's nullvalue stays.
							switch (ca.Value)
							{
								case   "0" : i.CompareSubTreeVersionResult = CheckImportVersion.CompareResult.VersionCompareResultEnum.nullvalue ;
									break;
								case   "1" : i.CompareSubTreeVersionResult = CheckImportVersion.CompareResult.VersionCompareResultEnum.different ;
									break;
								case   "2" : i.CompareSubTreeVersionResult = CheckImportVersion.CompareResult.VersionCompareResultEnum.equal ;
									break;
								default :
									i.CompareSubTreeVersionResult = CheckImportVersion.CompareResult.VersionCompareResultEnum.nullvalue ;
									break;
							}
						}
					}
					else if (itemNode.Name == XML_NODE_SUBTREEVERSIONBAG)
					{
						// Replaces the default empty list; if several VersionCompare or bag
						// children exist, the last one read wins.
						i._compareSubTreeVersionBag = CompareBagItemList.BuildFromXml(itemNode);
					}
				}
			}
			return i;
		} 


		// costruzione dell'XML in uscita
		public XmlNode GetXml(XmlDocument pDoc)
		{
			// Writes the record as <Version>. Its first attribute is named after VersionType and
			// holds VersionId, and the item's fields follow. Then come the VersionCompare child
			// when a compare result exists, the SubTreecompare child, and the SubTreeVersionBag
			// child when the bag is not empty. BuildFromXml depends on the type attribute coming
			// first.
			XmlNode akRepElement = pDoc.CreateElement(CheckImportVersion.XML_ROOT);

			XmlAttribute answerAttr ;
			switch (_versionType)
			{
				case VersionTypeEnum.modello:
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_MODEL);
					break ;
				case VersionTypeEnum.attivita:
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_ATTIVITA);
					break ;
				case VersionTypeEnum.lavoro:
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_LAVORO);
					break ;
				case VersionTypeEnum.documento:
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_DOCUMENT);
					break ;
				case VersionTypeEnum.versione:
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_VERSION_TYPE_VERSION);
					break ;
				case VersionTypeEnum.treeTema:
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_TREETEMA);
					break ;
				case VersionTypeEnum.treeArgom:
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_TREEARGO);
					break ;
				case VersionTypeEnum.treeModello:
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_TREEMODEL);
					break ;
				// _void writes an Unknown attribute. BuildFromXml does not recognise it and
				// returns null for such a node.
				default :
					answerAttr = pDoc.CreateAttribute(XML_VERSION_TYPE_UNKNOWN);
					break ;
			}
			answerAttr.Value = VersionId;
			akRepElement.Attributes.Append(answerAttr);
			// With no item, only the type attribute is written. For every item-bearing type,
			// BuildFromXml still attaches a new item of the matching type when reading it back.
			if (this._item != null)
			{
				if (this._item is CheckImportModello )
				{
					CheckImportModello pItem = (CheckImportModello)this._item;
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_NAME);
					answerAttr.Value =pItem.Nome;
					akRepElement.Attributes.Append(answerAttr);

					akRepElement.AppendChild(pItem.Desc.GetXml(pDoc));

					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_TEMA);
					answerAttr.Value = pItem.IdTema;
					akRepElement.Attributes.Append(answerAttr);

					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_ARGOMENTO);
					answerAttr.Value = pItem.IdArgomento;
					akRepElement.Attributes.Append(answerAttr);

				}
				else if (this._item is CheckImportAttivita)
				{
					// Activities and jobs write their numeric id in the Id attribute and their
					// Desc as a child element.
					CheckImportAttivita pItem = (CheckImportAttivita)this._item;
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_ID);
					answerAttr.Value = pItem.ModelloId.ToString() ;
					akRepElement.Attributes.Append(answerAttr);
					akRepElement.AppendChild(pItem.Desc.GetXml(pDoc));
				}
				else if (this._item is CheckImportLavoro)
				{
					CheckImportLavoro pItem = (CheckImportLavoro)this._item;
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_ID);
					answerAttr.Value = pItem.Id.ToString() ;
					akRepElement.Attributes.Append(answerAttr);
					akRepElement.AppendChild(pItem.Desc.GetXml(pDoc));
				}
				else if (this._item is CheckImportDoc)
				{
					CheckImportDoc pItem = (CheckImportDoc)this._item;
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_NAME);
					answerAttr.Value = pItem.Nome;
					akRepElement.Attributes.Append(answerAttr);
                    // Time and size are written only when set, which is why BuildFromXml treats
                    // them as optional. The time is formatted with XmlConvert in UTC mode.
                    if (pItem.LastWriteTime != null)
					{
						answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_LASTWRITETIME);
                        answerAttr.Value = System.Xml.XmlConvert.ToString(pItem.LastWriteTime.Value,System.Xml.XmlDateTimeSerializationMode.Utc);
						akRepElement.Attributes.Append(answerAttr);
					}
                    if (pItem.Size != null)
					{
						answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_SIZE);
						answerAttr.Value = pItem.Size.ToString();
						akRepElement.Attributes.Append(answerAttr);
					}
				
				}
				else if (this._item is CheckTreeImportTema)
				{
					CheckTreeImportTema pItem = (CheckTreeImportTema)this._item;
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_NAME);
					answerAttr.Value = pItem.Nome;
					akRepElement.Attributes.Append(answerAttr);
					akRepElement.AppendChild(pItem.Desc.GetXml(pDoc));
				}
				else if (this._item is CheckTreeImportArgomento)
				{
					CheckTreeImportArgomento pItem = (CheckTreeImportArgomento)this._item;
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_NAME);
					answerAttr.Value = pItem.Nome;
					akRepElement.Attributes.Append(answerAttr);
					akRepElement.AppendChild(pItem.Desc.GetXml(pDoc));
				}
				else if (this._item is CheckTreeImportModello)
				{
					CheckTreeImportModello pItem = (CheckTreeImportModello)this._item;
					answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_NAME);
					answerAttr.Value = pItem.Nome;
					akRepElement.Attributes.Append(answerAttr);
				}
			}
			if (this.CompareVersionResult != null)
			{
				akRepElement.AppendChild(this.CompareVersionResult.GetXml(pDoc));
			}

			// sempre un sub compare
			XmlNode e = pDoc.CreateElement(XML_NODE_SUBTREECOMPARE);
			// The element is attached before its Result attribute is set. The attribute is added
			// below through the same node reference, so it still ends up on this element.
			akRepElement.AppendChild(e);

			if (_compareSubTreeVersionBag != null && _compareSubTreeVersionBag.Count > 0)
			{
				akRepElement.AppendChild(_compareSubTreeVersionBag.GetXml(pDoc));
			}
			// setto il valore di compare conclusivo nell'attributo
			string sAttrValue  = null ;
			// Codes: different is "1", equal is "2", and nullvalue or anything else is "0";
			// BuildFromXml reads the same table.
			switch(CompareSubTreeVersionResult)
			{
				case CheckImportVersion.CompareResult.VersionCompareResultEnum.different:
					sAttrValue = "1" ;
					break;
				case CheckImportVersion.CompareResult.VersionCompareResultEnum.equal:
					sAttrValue = "2" ;
					break;
				default :
					sAttrValue = "0" ;
					break;
			}

			answerAttr = pDoc.CreateAttribute(CheckImportVersion.XML_FIELD_SUBTREECOMPARE_RESULT);
			answerAttr.Value = sAttrValue ;
			e.Attributes.Append(answerAttr);

			return akRepElement;

		} 

		#endregion
		#region Clone
		/// <summary>
		/// Copies the id, the type, both compare results and the bag deeply. Item is cloned only
		/// for CheckImportAttivita, CheckImportDoc, CheckImportLavoro and CheckImportModello. Tree
		/// items and Version entries leave the clone with no item, so Existent is false on it.
		/// VersionDesc is not copied.
		/// </summary>
		public CheckImportVersion Clone()
		{
			CheckImportVersion i = new CheckImportVersion(this._id,this.VersionType);
			i.CompareSubTreeVersionResult = CompareSubTreeVersionResult ;
			if (CompareVersionResult != null)
			{
				i.CompareVersionResult = CompareVersionResult.Clone();
			}
			if (_compareSubTreeVersionBag != null)
			{
				i.CompareSubTreeVersionBag = _compareSubTreeVersionBag.Clone();
			}
			if (this.Item is CheckImportAttivita)
			{
				i._item = ((CheckImportAttivita)this.Item).Clone();
			}
			else if (this.Item is CheckImportDoc)
			{
				i._item = ((CheckImportDoc)this.Item).Clone();
			}
			else if (this.Item is CheckImportLavoro)
			{
				i._item = ((CheckImportLavoro)this.Item).Clone();
			}
			else if (this.Item is CheckImportModello)
			{
				i._item = ((CheckImportModello)this.Item).Clone();
			}
			return i;

		}
		#endregion

		#region VersioneTypeDescriptor

        /// <summary>
        /// Gives display text for the enums to the ToStringEx methods, which fall back to member
        /// names when no descriptor is passed.
        /// </summary>
        public interface ITagDescriptor
        {
            string VersionTypeDesc(VersionTypeEnum pType);
            string ItemNameDesc(CompareResult.ItemNameEnum pItemName);
            string ItemCompareResultDesc(CompareResult.ItemCompareResultEnum pItemCompareResult);
        }



		/// <summary>
		/// Name-based lookup used for the VersionType attribute in bag XML; unknown or null text
		/// gives _void.
		/// </summary>
		public static VersionTypeEnum VersionTypeEnumCnvFromXml(string pValue)
		{
			VersionTypeEnum pResp = VersionTypeEnum._void;
			foreach(FieldInfo fi in typeof(VersionTypeEnum).GetFields())
			{
				VersionTypeEnum myEnumItem = (VersionTypeEnum)fi.GetValue(VersionTypeEnum.modello);
				if (pValue == myEnumItem.ToString()) 
				{
					pResp = myEnumItem ;
				}
			}
			return pResp ;
		}


		#endregion
		
        /// <summary>
        /// Linear search that returns the index of the first exact, case-sensitive match, or -1
        /// when there is none. Its callers cast that index to an enum, which is valid only while
        /// the description arrays follow the enum order.
        /// </summary>
        private static int FindEnumFromString(string[] pList,string pItem)
        {
            int respIndex = -1 ;
            for (int i = 0; i < pList.Length; i++)
            {
                if (pList[i] == pItem)
                {
                    respIndex = i ;
                    break ;
                }
            }
            return respIndex ;
        }


	}
}
