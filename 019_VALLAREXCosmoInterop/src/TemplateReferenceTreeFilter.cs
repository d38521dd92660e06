/*
 * Describes how a template reference tree comparison is filtered. A Filter holds the action to
 * take, four field filters for activities, tasks, templates and all levels, a list of structural
 * checks, and flags for derived templates, derived practices and deadlines. Each structural check
 * item scopes a missing-activity, missing-task or missing-document check to a template, an
 * activity or a task through its BaseIdStructure ids. StructCheckItemList answers whether
 * comparison results fall inside those scopes. Field filters and check items read and write XML,
 * and Clone copies the whole filter by binary serialization.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Binary;


namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		#region attribute
		#endregion

		#region methods
		#endregion

		[Serializable]
		public class Filter : ExtendedProp, ICloneable
		{
			#region attributes
			/// <summary>
			/// By default the comparison runs and filters by all fields; IsEmpty can be true only
			/// after this is set to compareAndFilterByFields.
			/// </summary>
			private FilterActionEnum _filterAction = FilterActionEnum.compareAndFilterByAll;
			private StructCheckItemList _structchecks = new StructCheckItemList();
			private FilterFields _activityFilterfields = new FilterFields();
			private FilterFields _taskFilterfields = new FilterFields();
			private FilterFields _templateFilterfields = new FilterFields();
			private FilterFields _globalFilterfields = new FilterFields();
			private int _deeplevel;
			/// <summary>
			/// Derived templates, derived practices and deadlines are all included unless turned
			/// off.
			/// </summary>
			private bool _derivedTemplates = true;
			private bool _derivedPractices = true;
			private bool _deadLines = true;
			#endregion

			#region enums
			/// <summary>
			/// Actions a filter can request; compareAndFilterByFields is the only one IsEmpty
			/// accepts.
			/// </summary>
			public enum FilterActionEnum { none, compareAndFilterByAll, compareNoFilter, compareAndFilterByFields };
			/// <summary>
			/// Kinds of structural check; Enum.GetValues in CreateAll visits them in this order.
			/// </summary>
			public enum StructCheckEnum { activityNotPresent, taskNotPresent, docNotPresent };
			#endregion

			#region subclasses
			/// <summary>
			/// Filtri sui campi.
			/// </summary>
			[Serializable]
			public class FilterFields : ICloneable
			{
				#region attributes
				/// <summary>
				/// Holds FieldFilterEnum values in an untyped list; ToXml, FillFromXml and ToList
				/// all treat every element as one.
				/// </summary>
				private ArrayList _filterfields = new ArrayList();
				#endregion

				#region properties
				public ArrayList Fields
				{
					get
					{
						return _filterfields;
					}
				}
				#endregion

				#region methods
				#region serialization methods

				/// <summary>
				/// Writes a Fields element with one text node per field name. Names are written
				/// rather than numbers, so renaming a FieldFilterEnum member changes what gets
				/// stored.
				/// </summary>
				public XmlNode ToXml(XmlDocument d)
				{
					XmlNode n = d.CreateElement("Fields");
					foreach (TemplateReferenceTree.FieldFilterEnum ffe in Fields)
					{
						n.AppendChild(d.CreateTextNode(ffe.ToString()));
					}
					return n;
				}

				/// <summary>
				/// Ignores nodes not named Fields. A child is kept only if its Value is a defined
				/// member name, matched case-sensitively; children whose Value is null, such as
				/// elements, are skipped. Fields are appended, so calling this twice duplicates
				/// them.
				/// </summary>
				public void FillFromXml(XmlNode n)
				{
					if (n.Name == "Fields")
					{
						foreach (XmlNode child in n.ChildNodes)
						{
							if (child.Value != null && Enum.IsDefined(typeof(FieldFilterEnum), child.Value))
							{
								this.Fields.Add((FieldFilterEnum)Enum.Parse(typeof(FieldFilterEnum), child.Value));
							}
						}
					}
				} 
				#endregion

				public List<FieldFilterEnum> ToList()
				{
					// ToArray with a type throws InvalidCastException if any element is not a
					// FieldFilterEnum.
					return new List<FieldFilterEnum>((TemplateReferenceTree.FieldFilterEnum[])_filterfields.ToArray(typeof(TemplateReferenceTree.FieldFilterEnum)));
				}

				public List<FieldFilterEnum> FilterFieldsGet(FilterActionEnum _differences)
				{
					return new List<FieldFilterEnum>();
				}

				public object Clone()
				{
					// The copy shares no objects with the original, so changing one field list
					// leaves the other unchanged.
					BinaryFormatter bf = new BinaryFormatter();
					MemoryStream ms = new MemoryStream();
					//Serializzo in un buffer di memoria e leggo da esso (volendo potrei fare diversamente, non sono necessari i Flush, vedi msdn)
					bf.Serialize(ms, this);
					ms.Flush();
					ms.Position = 0;
					Object clone = bf.Deserialize(ms);
					return clone;
				}
				#endregion
			}

			[Serializable]
			public class StructCheckItemList : ArrayList
			{
				#region constructors
				public StructCheckItemList()
				{
				}
				#endregion

				#region properties get/set
				/// <summary>
				/// Indexer (invalid operation on modification)
				/// </summary>
				public StructCheckItem this[int index]
				{
					// The typed indexer casts each element, so only StructCheckItem instances
					// belong in this list.
					get { return (StructCheckItem)base[index]; }
					set { base[index] = value; }
				}
				#endregion

				#region methods
				/// <summary>
				/// Tells whether any taskNotPresent item covers a task in l. An item with no ids
				/// covers every task; otherwise it matches on as many ids as it has. For example,
				/// template 5 matches every missing task of template 5, while 5/9/3 matches only
				/// that task. An empty l always gives false.
				/// </summary>
				public bool CheckTaskNotPresent(TemplateReferenceTreeCompareTaskList l)
				{
					bool ret = false;
					if (l.Count > 0)
					{
						foreach (StructCheckItem sci in this)
						{
							if (sci.StructCheck == StructCheckEnum.taskNotPresent)
							{
								// An unscoped item ends the search at once.
								if (sci.PracticeTemplateId == null && sci.ActivityId == null && sci.TaskId == null)
								{
									ret = true;
									break;
								}
								else
								{
									foreach (TemplateReferenceTreeCompareTask task in l)
									{
										// Tasks missing any of their three ids are never matched
										// by a scoped item. An item with activity or task ids but
										// no template id falls through every branch below and
										// matches nothing.
										if (task.TemplateId != null && task.ActivityId != null && task.TaskId != null)
										{
											if (sci.PracticeTemplateId != null && sci.ActivityId != null && sci.TaskId != null)
											{
												if (sci.PracticeTemplateId.Value == task.TemplateId.Value)
												{
													if (sci.ActivityId.Value == task.ActivityId.Value)
													{
														if (sci.TaskId.Value == task.TaskId.Value)
														{
															ret = true;
															// This break leaves only the inner loop over tasks.
															// The outer loop keeps going, but ret is never
															// reset, so the answer stays true.
															break; 
														}
													}
												}
											}
											else if (sci.PracticeTemplateId != null && sci.ActivityId != null)
											{
												if (sci.PracticeTemplateId.Value == task.TemplateId.Value)
												{
													if (sci.ActivityId.Value == task.ActivityId.Value)
													{
														ret = true;
														break; 
													}
												}
											}
											else if (sci.PracticeTemplateId != null)
											{
												// Template-only items match any task of that
												// template, whatever its activity.
												if (sci.PracticeTemplateId.Value == task.TemplateId.Value)
												{
													ret = true;
													break;
												}
											}
										}
									}
								}
							}
						}
					}
					return ret;
				}

				/// <summary>
				/// Same scoping rule as CheckTaskNotPresent, one level shallower. An item with no
				/// ids covers every missing activity, a template id covers the activities of that
				/// template, and template plus activity ids cover one activity.
				/// </summary>
				public bool CheckActivityNotPresent(TemplateReferenceTreeCompareActivityList l)
				{
					bool ret = false;
					if (l.Count > 0)
					{
						foreach (StructCheckItem sci in this)
						{
							if (sci.StructCheck == StructCheckEnum.activityNotPresent)
							{
								if (sci.PracticeTemplateId == null && sci.ActivityId == null)
								{
									ret = true;
									break;
								}
								else
								{
									foreach (TemplateReferenceTreeCompareActivity activity in l)
									{
										// Activities missing either id are never matched by a
										// scoped item.
										if (activity.TemplateId != null && activity.ActivityId != null)
										{
											if (sci.PracticeTemplateId != null && sci.ActivityId != null)
											{
												if (sci.PracticeTemplateId.Value == activity.TemplateId.Value)
												{
													if (sci.ActivityId.Value == activity.ActivityId.Value)
													{
														ret = true;
														break;
													}
												}
											}
											else if (sci.PracticeTemplateId != null)
											{
												if (sci.PracticeTemplateId.Value == activity.TemplateId.Value)
												{
													ret = true;
													break;
												}
											}
										}
									}
								}
							}
						}
					}
					return ret;
				}

				/// <summary>
				/// Looks only at docNotPresent items. An unscoped item covers every document;
				/// otherwise a document is covered when BaseIdStructure.IsContained accepts the
				/// item against the document's StructIndexes. Unlike the task and activity checks,
				/// a match also breaks the outer loop.
				/// </summary>
				public bool CheckDocNotPresent(TemplateReferenceTreeCompareDocList l)
				{
					bool ret = false;
					if (l.Count > 0)
					{
						foreach (StructCheckItem sci in this)
						{
							if (sci.StructCheck == StructCheckEnum.docNotPresent)
							{
                                if (sci.PracticeTemplateId == null && sci.ActivityId == null && sci.TaskId == null)
								{
									ret = true;
									break;
								}
								else
								{
									foreach (TemplateReferenceTreeCompareDoc doc in l)
									{
                                        // ret is overwritten for each document, so it stays true
                                        // only when a match triggers the break.
                                        ret = BaseIdStructure.IsContained(sci, doc.StructIndexes);
                                        if (ret) break;
									}
								}
							}
							//break private loop
							if (ret) break;
						}
					}
					return ret;
				}

				/// <summary>
				/// Returns the ids from docList that the most specific matching docNotPresent item
				/// lets through. Sources are the docNotPresent items and targets are the structures
				/// in l. An unscoped source filters docList directly and ends the search.
				/// Otherwise, among sources contained against a target, the one with the highest
				/// IndexLevel wins, with ties keeping the first found. An empty l, or no
				/// docNotPresent items, gives an empty list.
				/// </summary>
				public List<int> CheckDocNotPresent(List<BaseIdStructure> l, List<int> docList)
				{
					List<int> ret = new List<int>();

					StructCheckItemList docsannidatura = FilterByCheckType(StructCheckEnum.docNotPresent);
					if (docsannidatura.Count > 0)
					{
						// Shared across all sources, so a later, less specific match cannot
						// replace an earlier, more specific one.
						BaseIdStructure.IndexLevelEnum _indexmax = BaseIdStructure.IndexLevelEnum.empty;
						if (l.Count > 0)
						{
							//ogni sorgente
							foreach (StructCheckItem docssource in docsannidatura)
							{
								//nessun target
								if (docssource.PracticeTemplateId == null && docssource.ActivityId == null && docssource.TaskId == null)
								{
									// An unscoped source replaces any earlier result and stops the
									// scan of further sources.
									_indexmax = BaseIdStructure.IndexLevelEnum.empty;
									ret = docssource.FilterDocNotPresent(docList);
									break;
								}
								else
								{
									//ogni target
									foreach (BaseIdStructure target in l)
									{
										//escludo i non contenuti
										if (BaseIdStructure.IsContained(docssource, target))
										{
											if (docssource.IndexLevel > _indexmax)
											{
												_indexmax = docssource.IndexLevel;
												ret = docssource.FilterDocNotPresent(docList);
											}
											// A task-level source stops checking further targets
											// once it is contained.
											if (docssource.IndexLevel == BaseIdStructure.IndexLevelEnum.task)
											{ //per le task smetto di indagare.
												break;
											}
										}
									}
									//foreach target
								}
							}
							//foreach source
						}
					}
					return ret;
				}

				/// <summary>
				/// Metodo di utilità che mi estraggo le coppie BaseIdStructure di loro interesse dalla lista di filtri.
				/// </summary>
				public List<BaseIdStructure> GetBaseIdStructureIndexes()
				{
					// Each item is a BaseIdStructure, so the returned list holds the same objects,
					// not copies.
					List<BaseIdStructure> ret = new List<BaseIdStructure>();
					foreach (StructCheckItem structcheck in this)
					{
						ret.Add(structcheck);
					}
					return ret;
				}

				public StructCheckItemList FilterByCheckType(StructCheckEnum checkType)
				{
					// The result is a new list that holds the same items, so changing an item
					// through it changes it here too.
					StructCheckItemList l = new StructCheckItemList();
					foreach (StructCheckItem sci in this)
					{
						if (sci.StructCheck == checkType)
						{
							l.Add(sci);
						}
					}
					return l;
				}

				/// <summary>
				/// Filtra la lista per tipo di check e in caso ne restituisce true se
				/// il tipo di struttura è chiusa (all, ealla casella).
				/// </summary>
				public bool FilterByTreeLevel(StructCheckEnum checkType, StructCheckItem.TreeLevelEnum treeLevel) //practice
				{
					// Starts true, so having no items of checkType, or only unscoped ones, allows
					// the check at every level. Otherwise the result is true when some scoped item
					// has TreeLevel all or exactly treeLevel. For example, a single scoped item
					// with TreeLevel activity gives false for practice and true for activity.
					bool ret = true;
					//Solo se all ho il totale e assoluto diritto di check
					StructCheckItemList scil = new StructCheckItemList();
					scil = this.FilterByCheckType(checkType);
					foreach (StructCheckItem scio in scil)
					{
						if (scio.IndexLevel != BaseIdStructure.IndexLevelEnum.empty)
						{
							ret = (scio.TreeLevel == StructCheckItem.TreeLevelEnum.all || scio.TreeLevel == treeLevel);
							if (ret) break;
						}
					}
					return ret;
				}

				/// <summary>
				/// Wraps the three ids in a BaseIdStructure and delegates to the other overload.
				/// </summary>
				public StructCheckItem Find(StructCheckEnum checkType, Nullable<int> templateId, Nullable<int> activityId, Nullable<int> taskId)
				{
					return this.Find(checkType, new BaseIdStructure(templateId, activityId, taskId));
				}

				/// <summary>
				/// Returns the first item of checkType for which Equal reports a match with bid, or
				/// null when there is none.
				/// </summary>
				public StructCheckItem Find(StructCheckEnum checkType, BaseIdStructure bid)
				{
					StructCheckItem ret = null;
					foreach (StructCheckItem sci in this)
					{
						if (sci.StructCheck == checkType && sci.Equal(bid))
						{
							ret = sci;
							break;
						}
					}
					return ret;
				}

				#endregion
			}

			/// <summary>
			/// Strutture di filtro
			/// </summary>
			[Serializable]
			public class StructCheckItem : BaseIdStructure
			{
				#region enums
				/// <summary>
				/// all is the zero value, so every item has TreeLevel all unless it is set
				/// explicitly.
				/// </summary>
				public enum TreeLevelEnum { all, practice, activity, task }
				#endregion

				#region attributes
				/// <summary>
				/// Items built without a factory, such as those read from XML, start as
				/// taskNotPresent.
				/// </summary>
				private StructCheckEnum _structCheck = StructCheckEnum.taskNotPresent;
				private TreeLevelEnum _treeLevel; //quando structcheck è actNotPresent, o taskNotPresent
				/// <summary>
				/// An empty list means the item applies to every document; see FilterDocNotPresent.
				/// </summary>
				private ListInt _documentIdList = new ListInt();
				#endregion

				#region constructors
				/// <summary>
				/// Private, so items come only from the factories or from CreateFromXml.
				/// </summary>
				private StructCheckItem()
				{
				}
				#endregion

				#region static strong members
				/// <summary>
				/// Builds one item per check type, scoped to the level BaseIdStructure.LevelGet
				/// reports for the ids. For example, ids at activity level, template 5 and activity
				/// 9, give three items, each scoped to 5/9. A task-level triple gives only two,
				/// because activityNotPresent is not scoped to a task. The reported level must
				/// match the ids that are set, since each branch reads .Value on them.
				/// </summary>
				public static List<StructCheckItem> CreateAll(Nullable<int> templateId, Nullable<int> activityId, Nullable<int> taskId)
				{
					List<StructCheckItem> l = new List<StructCheckItem>();

					Array arrayEnum = Enum.GetValues(typeof(StructCheckEnum));
					foreach (StructCheckEnum sce in arrayEnum)
					{
						switch (sce)
						{
							case StructCheckEnum.activityNotPresent :
                                BaseIdStructure.IndexLevelEnum indexLevelaan = BaseIdStructure.LevelGet(templateId, activityId, taskId);
								switch (indexLevelaan)
								{
									// A missing-activity check is not scoped to a single task, so
									// no item is added at this level.
									case BaseIdStructure.IndexLevelEnum.task: //non posso
										break;
									case BaseIdStructure.IndexLevelEnum.empty :
										l.Add(CreateActivityNotPresent());
										break;
									case BaseIdStructure.IndexLevelEnum.activity :
										l.Add(CreateActivityNotPresent(templateId.Value, activityId.Value));
										break;
									case BaseIdStructure.IndexLevelEnum.template :
										l.Add(CreateActivityNotPresent(templateId.Value));
										break;
								}
								break;
							case StructCheckEnum.taskNotPresent :
                                BaseIdStructure.IndexLevelEnum indexLeveltnp = BaseIdStructure.LevelGet(templateId, activityId, taskId);
								switch (indexLeveltnp)
								{
									case BaseIdStructure.IndexLevelEnum.empty :
										l.Add(CreateTaskNotPresent());
										break;
									case BaseIdStructure.IndexLevelEnum.activity :
										l.Add(CreateTaskNotPresent(templateId.Value, activityId.Value));
										break;
									case BaseIdStructure.IndexLevelEnum.template :
										l.Add(CreateTaskNotPresent(templateId.Value));
										break;
									case BaseIdStructure.IndexLevelEnum.task :
										l.Add(CreateTaskNotPresent(templateId.Value, activityId.Value, taskId.Value));
										break;
								}
								break;
							case StructCheckEnum.docNotPresent :
                                BaseIdStructure.IndexLevelEnum indexLeveldnp = BaseIdStructure.LevelGet(templateId, activityId, taskId);
								switch (indexLeveldnp)
								{
									case BaseIdStructure.IndexLevelEnum.empty :
										// Only the unscoped document item sets TreeLevel
										// explicitly, to all, which is the same value the other
										// items get by default.
										l.Add(CreateDocTemplateNotPresent(StructCheckItem.TreeLevelEnum.all));
										break;
									case BaseIdStructure.IndexLevelEnum.activity :
										l.Add(CreateDocTemplateNotPresent(templateId.Value, activityId.Value));
										break;
									case BaseIdStructure.IndexLevelEnum.template :
										l.Add(CreateDocTemplateNotPresent(templateId.Value));
										break;
									case BaseIdStructure.IndexLevelEnum.task :
										l.Add(CreateDocTemplateNotPresent(templateId.Value, activityId.Value, taskId.Value));
										break;
								}
								break;
							// Adding a StructCheckEnum member without a case here makes CreateAll
							// throw.
							default: throw new NotImplementedException("CreateAll:" + sce.ToString());
						}
					}
					return l;
				}

				public static StructCheckItem CreateActivityNotPresent()
				{
					return new StructCheckItem()
					{
						_structCheck = StructCheckEnum.activityNotPresent
					};
				}

				/// <summary>
				/// Builds on the template-level factory, then narrows the item to the activity.
				/// </summary>
				public static StructCheckItem CreateActivityNotPresent(int templateId, int activitId)
				{
					StructCheckItem ret = CreateActivityNotPresent(templateId);
					ret.ActivityId = activitId;
					return ret;
				}

				public static StructCheckItem CreateActivityNotPresent(int templateId)
				{
					return new StructCheckItem()
					{
						_structCheck = StructCheckEnum.activityNotPresent,
						PracticeTemplateId = templateId
					};
				}

				public static StructCheckItem CreateTaskNotPresent()
				{
					return new StructCheckItem()
					{
						_structCheck = StructCheckEnum.taskNotPresent
					};
				}

				public static StructCheckItem CreateTaskNotPresent(int templateId)
				{
					return new StructCheckItem()
					{
						_structCheck = StructCheckEnum.taskNotPresent,
						PracticeTemplateId = templateId
					};
				}

				public static StructCheckItem CreateTaskNotPresent(int templateId, int activityId)
				{
					StructCheckItem ret = CreateTaskNotPresent(templateId);
					ret.ActivityId = activityId;
					return ret;
				}

				/// <summary>
				/// Each deeper overload calls the next shallower one and then adds one id.
				/// </summary>
				public static StructCheckItem CreateTaskNotPresent(int templateId, int activityId, int taskId)
				{
					StructCheckItem ret = CreateTaskNotPresent(templateId, activityId);
					ret.TaskId = taskId;
					return ret;
				}

				public static StructCheckItem CreateDocTemplateNotPresent(TreeLevelEnum treeLevel)
				{
					return new StructCheckItem()
					{
						_structCheck = StructCheckEnum.docNotPresent,
						_treeLevel = treeLevel
					};
				}

				public static StructCheckItem CreateDocTemplateNotPresent(int templateId, int activitId, int taskId)
				{
					StructCheckItem ret = CreateDocTemplateNotPresent(templateId, activitId);
					ret.TaskId = taskId;
					return ret;
				}

				public static StructCheckItem CreateDocTemplateNotPresent(int templateId, int activitId)
				{
					StructCheckItem ret = CreateDocTemplateNotPresent(templateId);
					ret.ActivityId = activitId;
					return ret;
				}

				public static StructCheckItem CreateDocTemplateNotPresent(int templateId)
				{
					return new StructCheckItem()
					{
						_structCheck = StructCheckEnum.docNotPresent,
						PracticeTemplateId = templateId
					};
				}

				#endregion

				#region properties get/set
				public StructCheckEnum StructCheck
				{
					get
					{
						return _structCheck;
					}
					set
					{
						_structCheck = value;
					}
				}

				public TreeLevelEnum TreeLevel
				{
					get
					{
						return _treeLevel;
					}
					set
					{
						_treeLevel = value;
					}
				}
				#endregion

				#region methods
				/// <summary>
				/// Returns an empty list for check types other than docNotPresent. An empty
				/// DocumentIdList passes all of docList; otherwise only ids found in both are kept,
				/// in docList order. For example, docList [3, 7, 9] with DocumentIdList {7, 9, 12}
				/// gives [7, 9].
				/// </summary>
				public List<int> FilterDocNotPresent(List<int> docList)
				{
					List<int> ret = new List<int>();
					if (_structCheck == StructCheckEnum.docNotPresent)
					{
						if (_documentIdList.Count == 0)
						{
							ret.AddRange(docList);
						}
						else
						{
							foreach (int doc in docList)
							{
								if (_documentIdList.Contains(doc))
								{
									ret.Add(doc);
								}
							}
						}
					}
					return ret;
				}

				/// <summary>
				/// Specifies specific documents we need to filter (so overriding general behaviours).
				/// </summary>
				public ListInt DocumentIdList
				{
					get
					{
						return _documentIdList;
					}
				}

				/// <summary>
				/// Narrows this item to sci's scope when both have the same check type and sci lies
				/// within it. An unscoped item always takes sci's ids. A scoped one takes them only
				/// when its IndexLevel compares lower than sci's and sci shares its ids at this
				/// item's level. For example, with template ranking below activity, template 5
				/// merged with 5/9 becomes 5/9, while merging 6/9 leaves it unchanged. StructCheck,
				/// TreeLevel and DocumentIdList are never changed.
				/// </summary>
				public void Merge(StructCheckItem sci)
				{
					if (_structCheck == sci.StructCheck)
					{
						//inoltre non devo confrontare livelli non paragonabili
                        BaseIdStructure.IndexLevelEnum _indexsource = IndexLevel;
                        BaseIdStructure.IndexLevelEnum _indextarget = sci.IndexLevel;
						bool overright = false;
						if (_indexsource == BaseIdStructure.IndexLevelEnum.empty)
						{ //in questo caso il sorgente e' nullo
							overright = true;
						} //in questo caso il target e' piu' parziale
						else if (_indextarget != BaseIdStructure.IndexLevelEnum.empty && _indexsource < _indextarget)
						{
							switch (_indexsource)
							{
								case BaseIdStructure.IndexLevelEnum.template:
									overright = (PracticeTemplateId == sci.PracticeTemplateId);
									break;
								case BaseIdStructure.IndexLevelEnum.activity:
									overright = (PracticeTemplateId == sci.PracticeTemplateId && ActivityId == sci.ActivityId);
									break;
									//non può succedere perche innanzitutto non può dare vero perchè se i task sono uguali allora l'unica strada percorribile è l'assegnazione base
								case BaseIdStructure.IndexLevelEnum.task:
									overright = false;
									break; 
							}
						}
						if (overright)
						{
							// All three ids are copied, so ids that sci leaves unset are cleared
							// here as well.
							PracticeTemplateId = sci.PracticeTemplateId;
							ActivityId = sci.ActivityId;
							TaskId = sci.TaskId;
						}
					}
				}
				#endregion

				#region serialization methods

				/// <summary>
				/// Writes the base ids through ToXmlI, then the check kind and the index level as
				/// attributes.
				/// </summary>
				public XmlNode ToXml(XmlDocument d)
				{
					XmlNode n = d.CreateElement("StructCheckItem");
					//Base
					this.ToXmlI(d, n);
					//item
					XmlAttribute noat = d.CreateAttribute("StructCheck");
					noat.Value = this.StructCheck.ToString();
					n.Attributes.Append(noat);

					XmlAttribute tl = d.CreateAttribute("Level");
					tl.Value = this.IndexLevel.ToString();
					n.Attributes.Append(tl);

					return n;
				}

				/// <summary>
				/// Reads only StructCheckItem elements. PracticeTemplateId is parsed with
				/// int.Parse, which throws FormatException on a non-numeric value; FillFromXmlI
				/// then reads from the same node.
				/// </summary>
				public void FillFromXml(XmlNode n)
				{
					if (n.Name == "StructCheckItem")
					{
						//base
						XmlAttribute att = n.Attributes["PracticeTemplateId"];
						if (att != null)
						{
							PracticeTemplateId = int.Parse(att.Value);
						}
						//item
						att = n.Attributes["StructCheck"];
						if (att != null)
						{
							// An unknown or missing StructCheck value leaves the current kind,
							// which is taskNotPresent on a new item.
							if (att.Value == StructCheckEnum.activityNotPresent.ToString())
							{
								StructCheck = StructCheckEnum.activityNotPresent;
							}
							else if (att.Value == StructCheckEnum.taskNotPresent.ToString())
							{
								StructCheck = StructCheckEnum.taskNotPresent;
							}
							else if (att.Value == StructCheckEnum.docNotPresent.ToString())
							{
								StructCheck = StructCheckEnum.docNotPresent;
							}
						}
						this.FillFromXmlI(n);
					}
				}

				/// <summary>
				/// The only way to build an item outside the factories, since the constructor is
				/// private.
				/// </summary>
				public static StructCheckItem CreateFromXml(XmlNode n)
				{
					StructCheckItem ret = new StructCheckItem();
					ret.FillFromXml(n);
					return ret;
				}

				#endregion

				#region string methods
				public override string ToString()
				{
					StringBuilder ret = new StringBuilder();
					// Prefixes the check kind to the base class's own text.
					ret.Append("-Check: " + _structCheck);
					ret.Append(base.ToString());
					return ret.ToString();
				}
				#endregion
			}
			#endregion

			#region properties get/set
			public FilterActionEnum FilterAction
			{
				get
				{
					return _filterAction;
				}
				set
				{
					_filterAction = value;
				}
			}

			public StructCheckItemList StructChecks
			{
				get
				{
					return this._structchecks;
				}
			}

			/// <summary>
			/// Repeatable Practice analisys.
			/// </summary>
			public FilterFields ActivityFilterFields
			{
				get
				{
					return _activityFilterfields;
				}
			}

			/// <summary>
			/// Repeatable Practice analisys.
			/// </summary>
			public FilterFields TaskFilterFields
			{
				get
				{
					return _taskFilterfields;
				}
			}

			public FilterFields TemplateFilterFields
			{
				get
				{
					return _templateFilterfields;
				}
			}

			/// <summary>
			/// Repeatable Practice analisys.
			/// </summary>
			public FilterFields GlobalFilterFields
			{
				get
				{
					return _globalFilterfields;
				}
			}

			public bool DerivedTemplates
			{
				get
				{
					return _derivedTemplates;
				}
				set
				{
					_derivedTemplates = value;
				}
			}

			public bool DerivedPractices
			{
				get
				{
					return _derivedPractices;
				}
				set
				{
					_derivedPractices = value;
				}
			}

			public bool DeadLines
			{
				get
				{
					return _deadLines;
				}
				set
				{
					_deadLines = value;
				}
			}

			/// <summary>
			/// Private, so only code inside Filter can read or set the depth.
			/// </summary>
			private int DeepLevel
			{
				get
				{
					return _deeplevel;
				}
				set
				{
					_deeplevel = value;
				}
			}

			/// <summary>
			/// True only when FilterAction is compareAndFilterByFields and all four field lists and
			/// the structural checks are empty. A default Filter, whose action is
			/// compareAndFilterByAll, is never empty.
			/// </summary>
			public bool IsEmpty
			{
				get
				{
					return this.FilterAction == TemplateReferenceTree.Filter.FilterActionEnum.compareAndFilterByFields &&
						this.ActivityFilterFields.Fields.Count == 0 && this.GlobalFilterFields.Fields.Count == 0 &&
						this.StructChecks.Count == 0 && this.TaskFilterFields.Fields.Count == 0 &&
						this.TemplateFilterFields.Fields.Count == 0;
				}
			}
			#endregion

			#region methods
			public object Clone()
			{
				// Round trip through binary serialization, which copies the structural checks and
				// all four field filters along with the filter.
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream ms = new MemoryStream();
				//Serializzo in un buffer di memoria e leggo da esso (volendo potrei fare diversamente, non sono necessari i Flush, vedi msdn)
				bf.Serialize(ms, this);
				ms.Flush();
				// The stream must be rewound before Deserialize, which reads from the current
				// position.
				ms.Position = 0;
				Object clone = bf.Deserialize(ms);
				return clone;
			}
			#endregion
		}

		/// <summary>
		/// FilterFields stores member names in XML, and the DoCompare methods iterate
		/// Enum.GetValues in declaration order when given no list. Renaming or reordering members
		/// therefore changes both stored filters and comparison order.
		/// </summary>
		public enum FieldFilterEnum
		{ 
			/// <summary>
			/// none is the zero value, and no comparer handles it.
			/// </summary>
			none, 
			uif, tipolavoropivot, versione, tipologia,
			descrizione, descrizione_1, descrizione_2, descrizione_3, descrizione_4, descrizione_5,
            note, note_1, note_2, note_3, note_4, note_5, bookmark, databank, sequence, operation, idmodellosubpratica, tipoAttivita
		}
	}
}
