/*
 * Models a tree of imported models and the results of comparing model versions, and writes those
 * results to and reads them back from XML. ModelItem nodes are linked by name through
 * ModelItemRoot.SetRel. GetSortedList flattens the tree depth-first, and GetData turns the first
 * two levels into rows of an Import.TableStrutturaModelli table. The comparison results nest
 * model, attivita, lavoro and document nodes, each a CheckVerImport carrying its own
 * CheckImportVersionList. GetXml writes each node as an element holding a Versions child plus its
 * children, and the static BuildFromXml reads those element names back. Clone and Filter walk the
 * same nesting, keeping only the listed version ids and, at model level, only models whose
 * per-version results match a CheckFilter.
 */
using System;
using System.Xml;
using System.Collections;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Forwards rows, columns, selection, case sensitivity and naming to a wrapped DataTable; every
	/// public constructor leaves _table non-null, falling back to an empty table named "dt1".
	/// </summary>
	[Serializable]
	public class DataTableWrapper
	{
		protected DataTable _table;

		/// <summary>
		/// Gives derived classes an empty table with the chosen name, so they can add their own
		/// columns before use.
		/// </summary>
		protected DataTableWrapper(string tablename)
		{
			_table = new DataTable(tablename);
		}

		public DataTableWrapper(DataTable dt)
		{
			if (dt!=null) _table = dt;
			else _table = new DataTable("dt1");
		}
		/// <summary>
		/// The named table is copied with DataTable.Copy, so later edits through the wrapper do not
		/// touch pDataSet; a null DataSet or an unknown table name yields an empty "dt1" table
		/// instead of an exception.
		/// </summary>
		public DataTableWrapper(DataSet pDataSet, string tablename)
		{
			if (pDataSet!=null && 
				pDataSet.Tables.Contains(tablename)) 
			{
				_table = pDataSet.Tables[tablename].Copy();
			}
			else _table = new DataTable("dt1");
		}

		public DataTable Table
		{
			get 
			{
				return _table;
			}
		}
		public DataRowCollection Rows
		{
			get
			{
				return _table.Rows;
			}
		}
		/// <summary>
		/// Filter expression in DataTable.Select syntax; the result is an array of matching rows,
		/// empty when nothing matches.
		/// </summary>
		public DataRow[] Select(string text)
		{
			return _table.Select(text);
		}

		public bool CaseSensitive
		{
			get
			{
				return _table.CaseSensitive;
			}
			set
			{
				_table.CaseSensitive = value;
			}
		}
		public DataRow NewRow()
		{
			return _table.NewRow();
		}
		/// <summary>
		/// ImportRow copies the row, with its values and row state, into this table; the source row
		/// stays in its own table.
		/// </summary>
		public void ImportRow(DataRow r)
		{
			_table.ImportRow(r);
		}
		
		public string TableName
		{
			get
			{
				return _table.TableName;
			}
			set
			{
                _table.TableName = value;
			}
		}
		public DataColumnCollection Columns
		{
			get
			{
				return _table.Columns;
			}
		}
	}
	/// <summary>
	/// Node of a name-keyed model tree, with children held in Models. The same node may be added
	/// under several parents, so traversals rely on SearchKey rather than on tree shape to visit
	/// each node once.
	/// </summary>
	public class ModelItem
	{
		/// <summary>
		/// Starts empty; GetSortedList overwrites it with the current traversal key to mark the
		/// node as already listed.
		/// </summary>
		public string SearchKey = String.Empty;
		public ModelItem Parent;
		public string Name;
		public ArrayList Models = new ArrayList();
		/// <summary>
		/// VersionNr reads and writes through this holder rather than through a plain field.
		/// </summary>
		private NullableInt _versionNr = new NullableInt();
		public int? Id; 
		public string Version;
		public bool ForceUpdate;
		public string IdentKey;
		public bool HasDefinition;

		/// <summary>
		/// Linear scan of the direct children only, returning the first whose Name equals pName by
		/// ordinal, case-sensitive comparison, or null.
		/// </summary>
		public ModelItem Search(string pName)
		{
			ModelItem foundItem = null;
			foreach (ModelItem item in Models)
			{
				if (item.Name == pName)
				{
					foundItem = item;
					break;
				}
			}
			return foundItem;
		}
		/// <summary>
		/// Checks this node's own Name, then runs Search on each direct child in order. Each
		/// child's own name is therefore not compared, while the grandchildren are. SetRel calls
		/// Search first, so it still covers the direct children.
		/// </summary>
		public ModelItem SearchDeep(string pName)
		{
			ModelItem foundItem = null;
			if (Name == pName) foundItem = this;
			else
			{
				foreach (ModelItem item in Models)
				{
					foundItem = item.Search(pName);
					if (foundItem!=null) break;
				}
			}
			return foundItem;
		}
		/// <summary>
		/// Pre-order flattening. Example: root children A and B, with B also under A. A is added,
		/// then A's recursion adds B, and B is skipped at root level, giving [A, B]. A shared node
		/// is listed once per key, and a cycle stops at the first node that already carries the
		/// key.
		/// </summary>
		public ArrayList GetSortedList(string pSearchKey)
		{
			ArrayList list = new ArrayList();
			foreach (ModelItem item in Models)
			{
				// A node already stamped with this key was listed earlier in the same traversal,
				// so it and its subtree are skipped.
				if (item.SearchKey != pSearchKey)
				{
					list.Add(item);
					item.SearchKey = pSearchKey;
					foreach (ModelItem childItem in item.Models)
					{
						// The recursion runs once per child of item. After the first call every
						// descendant carries the key, so later calls return empty lists.
						list.AddRange(item.GetSortedList(pSearchKey));
					}
				}
			}
			return list;
		}

		public int? VersionNr
		{
			get
			{
				return _versionNr.Get();
			}
			set
			{
				_versionNr.Set(value);
			}
		}

	}
	/// <summary>
	/// Top of the model tree. Models holds the top-level models, ExistentModels is a separate list
	/// searched only by SearchExistent, and each parameterless GetSortedList call uses a fresh
	/// traversal key.
	/// </summary>
	public class ModelItemRoot : ModelItem
	{
		public ArrayList ExistentModels = new ArrayList();
		/// <summary>
		/// Returns a fixed root name and discards assignments. Code inside ModelItem, such as
		/// SearchDeep, still reads the inherited instance field.
		/// </summary>
		static public string Name
		{
			get
			{
				return "__ROOT__";
			}
			set 
			{

			}
		}
		public ModelItem SearchExistent(string pName)
		{
			ModelItem foundItem = null;
			foreach (ModelItem item in ExistentModels)
			{
				if (item.Name == pName)
				{
					foundItem = item;
					break;
				}
			}
			return foundItem;
		}
		/// <summary>
		/// Writes only two levels. Example: A with children B and C, plus leaf D, gives rows (A,
		/// B), (A, C) and (D). Grandchildren are not written.
		/// </summary>
		public Import.TableStrutturaModelli GetData()
		{
			Import.TableStrutturaModelli table = new Import.TableStrutturaModelli();
			DataRow r, rsub;
			foreach (ModelItem item in Models)
			{
				if (item.Models.Count == 0)
				{
					r = table.NewRow();
					r["nome"] = item.Name;
					table.Rows.Add(r);
				}
				else
				{
					foreach (ModelItem itemsub in item.Models)
					{
						rsub = table.NewRow();
						rsub["nome"] = item.Name;
						rsub["nomesub"] = itemsub.Name;
						rsub["subdef"] = itemsub.HasDefinition;
						table.Rows.Add(rsub);
					}
				}
			}
			return table;
		}
		/// <summary>
		/// Links the child only when the parent is a top-level model. The child is looked for among
		/// the top-level models first, then through SearchDeep. A missing parent or child leaves
		/// the tree unchanged, and repeated calls add the same child again.
		/// </summary>
		public void SetRel(string pParentModelName, string pChildModelName)
		{
			ModelItem itemParent = Search(pParentModelName);
			if (itemParent != null)
			{
				ModelItem itemChild = Search(pChildModelName);
				if (itemChild != null)
				{
					itemParent.Models.Add(itemChild);
				}
				else 
				{
					// SearchDeep on the root starts with the inherited instance Name field, then
					// reaches the children of the top-level models.
					itemChild = SearchDeep(pChildModelName);
					if (itemChild != null)
					{
						itemParent.Models.Add(itemChild);
					}
				}
			}
		}
		/// <summary>
		/// A new GUID per call differs from every key stamped by earlier traversals, so all
		/// reachable nodes are listed again.
		/// </summary>
		public ArrayList GetSortedList()
		{
			return GetSortedList(System.Guid.NewGuid().ToString());
		}
	}
	/// <summary>
	/// Options shared by the two parameter shapes, which differ only in whether data arrives as one
	/// DataSet or as a list of them; CheckCultureType defaults to mono.
	/// </summary>
	[Serializable]
	public abstract class CheckModelImportParamBase
	{
		public enum CheckCultureTypeEnum
		{
			multi = 0,
			mono = 1
		}
		public ArrayList ListaModelli;
		public bool ShowDifferences;
		public bool CheckDocuments;
		public CheckCultureTypeEnum CheckCultureType = CheckCultureTypeEnum.mono;
	}
	[Serializable]
	public class CheckModelImportListParam : CheckModelImportParamBase
	{
		public ArrayList DataSetList;
	}
	[Serializable]
	public class CheckModelImportParam : CheckModelImportParamBase
	{
		public DataSet DataSet;
	}

	/// <summary>
	/// Base of every comparison node. It holds the per-version results, which the Versions setter
	/// replaces as a whole, and makes each node supply a Clone filtered by version id and
	/// CheckFilter list.
	/// </summary>
	[Serializable]
	public abstract class CheckVerImport
	{
		protected CheckImportVersionList _versionList = new CheckImportVersionList();

		public CheckImportVersionList Versions
		{
			get
			{
				return _versionList;
			}
			set
			{
				_versionList = value;
			}
		}
		/// <summary>
		/// Keeps the Versions entries whose VersionId appears in pVersionList, in Versions order.
		/// Each element of pVersionList is cast to string by the foreach, so the list must hold
		/// only strings.
		/// </summary>
		protected CheckImportVersionList FilterVersion(ArrayList pVersionList)
		{
			CheckImportVersionList list = new CheckImportVersionList();
			bool found;
			foreach (CheckImportVersion item in Versions)
			{
				found = false;
				foreach (string id in pVersionList)
				{
					if (item.VersionId == id)
					{
						found = true;
						break;
					}
				}
				if (found) list.Add(item);
			}
			return list;
		}
		public abstract object Clone(ArrayList pVersionList, ArrayList pFilterList);
	}

	/// <summary>
	/// Root of a model comparison: one version list plus one CheckVerImportModello per compared
	/// model.
	/// </summary>
	[Serializable]
	public class CheckModelImport : CheckVerImport, IResultXml 
	{
		private CheckVerImportModelloList _modelli = new CheckVerImportModelloList();

		public CheckVerImportModelloList Modelli
		{
			get
			{
				return _modelli;
			}
			set
			{
				_modelli = value;
			}
		}
		/// <summary>
		/// Returns the index of the first version with that id, or -1; SearchById uses it to index
		/// _versionList.
		/// </summary>
		public int SearchPosById(string pVersionId)
		{
			int found = -1;
			int i = 0;
			foreach (CheckImportVersion item in _versionList)
			{
				if (item.VersionId == pVersionId) 
				{
					found = i;
					break;
				}
				i++;
			}
			return found;
		}
		public CheckImportVersion SearchById(string pVersionId)
		{
			CheckImportVersion found = null;
			int pos = SearchPosById(pVersionId);
			if (pos >= 0) found = _versionList[pos];
			return found;
		}
		/// <summary>
		/// The element is created in a new document holding only the XML declaration but is not
		/// appended to it, so callers must insert or import it themselves.
		/// </summary>
		public XmlNode GetXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode xmlDeclNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
			doc.AppendChild(xmlDeclNode);
			XmlNode node = GetXml(doc);
			return node;
		}
		/// <summary>
		/// Produces a CheckImport element whose first child is Versions, followed by one Model
		/// element per entry in _modelli.
		/// </summary>
		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement("CheckImport");
			node.AppendChild(_versionList.GetXml(pDoc));
			foreach (CheckVerImportModello item in _modelli)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			return node;
		}
		/// <summary>
		/// Only direct children named Versions or Model are read, in any order, and others are
		/// ignored. A later Versions element replaces an earlier one.
		/// </summary>
		static public CheckModelImport BuildFromXml(XmlNode pNode)
		{
			CheckModelImport resultItem = new CheckModelImport();
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == CheckImportVersionList.XML_ROOT)
				{
					resultItem.Versions = CheckImportVersionList.BuildFromXml(node);
				}
				else if (node.Name == CheckVerImportModello.XML_ROOT)
				{
					resultItem.Modelli.Add(CheckVerImportModello.BuildFromXml(node));
				}
			}
			return resultItem;
		}
		/// <summary>
		/// A null pVersionList returns this same instance, unfiltered and not copied. Otherwise
		/// Clone returns a new tree in which models rejected by the filters are missing.
		/// </summary>
		public CheckModelImport Filter(ArrayList pVersionList, ArrayList pFilter)
		{
			CheckModelImport filterResult = null;
			if (pVersionList == null) filterResult = this;
			else filterResult = (CheckModelImport) Clone(pVersionList, pFilter);
			return filterResult;
		}
		/// <summary>
		/// Model-level Clone returns null for a model that matches no filter, and such models are
		/// left out of the copy.
		/// </summary>
		public override object Clone(ArrayList pVersionList, ArrayList pFilterList)
		{
			CheckModelImport v = new CheckModelImport();
			v.Versions = Versions.Clone(pVersionList);
			CheckVerImportModello child;
			foreach (CheckVerImportModello item in _modelli)
			{
				child = (CheckVerImportModello) item.Clone(pVersionList, pFilterList);
				if (child != null) v.Modelli.Add(child);
			}
			return v;
		}
	}
	/// <summary>
	/// Same shape as CheckModelImport, with Tema entries in place of models; its XML root element
	/// carries the same CheckImport name.
	/// </summary>
	[Serializable]
	public class CheckTreeImport : CheckVerImport
	{
		private CheckVerTreeTemaList _temi = new CheckVerTreeTemaList();

		public CheckVerTreeTemaList Temi
		{
			get
			{
				return _temi;
			}
			set
			{
				_temi = value;
			}
		}

		public int SearchPosById(string pVersionId)
		{
			int found = -1;
			int i = 0;
			foreach (CheckImportVersion item in _versionList)
			{
				if (item.VersionId == pVersionId) 
				{
					found = i;
					break;
				}
				i++;
			}
			return found;
		}
		public CheckImportVersion SearchById(string pVersionId)
		{
			CheckImportVersion found = null;
			int pos = SearchPosById(pVersionId);
			if (pos >= 0) found = _versionList[pos];
			return found;
		}
		public XmlNode GetXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode xmlDeclNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
			doc.AppendChild(xmlDeclNode);
			XmlNode node = GetXml(doc);
			return node;
		}
		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement("CheckImport");
			node.AppendChild(_versionList.GetXml(pDoc));
			foreach (CheckVerTreeTema item in _temi)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			return node;
		}
		static public CheckTreeImport BuildFromXml(XmlNode pNode)
		{
			CheckTreeImport resultItem = new CheckTreeImport();
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == CheckImportVersionList.XML_ROOT)
				{
					resultItem.Versions = CheckImportVersionList.BuildFromXml(node);
				}
				else if (node.Name == "Tema")
				{
					resultItem.Temi.Add(CheckVerTreeTema.BuildFromXml(node));
				}
			}
			return resultItem;
		}
		public CheckTreeImport Filter(ArrayList pVersionList, ArrayList pFilter)
		{
			CheckTreeImport filterResult = null;
			if (pVersionList == null) filterResult = this;
			else filterResult = (CheckTreeImport) Clone(pVersionList, pFilter);
			return filterResult;
		}
		public override object Clone(ArrayList pVersionList, ArrayList pFilterList)
		{
			CheckTreeImport v = new CheckTreeImport();
			v.Versions = Versions.Clone(pVersionList);
			CheckVerTreeTema child;
			foreach (CheckVerTreeTema item in _temi)
			{
				child = (CheckVerTreeTema) item.Clone(pVersionList, pFilterList);
				if (child != null) v.Temi.Add(child);
			}
			return v;
		}
	}	
	/// <summary>
	/// Holds themes, subjects and templates as three separate flat lists sharing one version list.
	/// </summary>
	[Serializable]
	public class CheckTreeImportAsLinear : CheckVerImport
	{
		private CheckVerTreeTemaList _temi = new CheckVerTreeTemaList();
		private CheckVerTreeArgomentoList _subj = new CheckVerTreeArgomentoList();
		private CheckVerTreeModelloList _template = new CheckVerTreeModelloList();

		public CheckVerTreeTemaList Theme
		{
			get
			{
				return _temi;
			}
			set
			{
				_temi = value;
			}
		}

		public CheckVerTreeArgomentoList Subject
		{
			get
			{
				return _subj;
			}
			set
			{
				_subj = value;
			}
		}

		public CheckVerTreeModelloList Template
		{
			get
			{
				return _template;
			}
			set
			{
				_template = value;
			}
		}

		public XmlNode GetXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode xmlDeclNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
			doc.AppendChild(xmlDeclNode);
			XmlNode node = GetXml(doc);
			return node;
		}
		/// <summary>
		/// Children are written grouped by kind, all Tema entries before all Argomento and Modello
		/// entries, whatever their original interleaving.
		/// </summary>
		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement("CheckImportTreeLinear");
			node.AppendChild(_versionList.GetXml(pDoc));
			foreach (CheckVerTreeTema item in _temi)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			foreach (CheckVerTreeArgomento item in _subj)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			foreach (CheckVerTreeModello item in _template)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			return node;
		}
		/// <summary>
		/// Each direct child is routed to its list by element name alone; unknown names are
		/// ignored.
		/// </summary>
		static public CheckTreeImportAsLinear BuildFromXml(XmlNode pNode)
		{
			CheckTreeImportAsLinear resultItem = new CheckTreeImportAsLinear();
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == CheckImportVersionList.XML_ROOT)
				{
					resultItem.Versions = CheckImportVersionList.BuildFromXml(node);
				}
				else if (node.Name == "Tema")
				{
					resultItem.Theme.Add(CheckVerTreeTema.BuildFromXml(node));
				}
				else if (node.Name == "Argomento")
				{
					resultItem.Subject.Add(CheckVerTreeArgomento.BuildFromXml(node));
				}
				else if (node.Name == "Modello")
				{
					resultItem.Template.Add(CheckVerTreeModello.BuildFromXml(node));
				}
			}
			return resultItem;
		}

		public CheckTreeImportAsLinear Filter(ArrayList pVersionList, ArrayList pFilter)
		{
			CheckTreeImportAsLinear filterResult = null;
			if (pVersionList == null) filterResult = this;
			else filterResult = (CheckTreeImportAsLinear) Clone(pVersionList, pFilter);
			return filterResult;
		}
		/// <summary>
		/// Each of the three lists is filtered independently; an entry whose Clone returns null is
		/// dropped from its own list only.
		/// </summary>
		public override object Clone(ArrayList pVersionList, ArrayList pFilterList)
		{
			CheckTreeImportAsLinear v = new CheckTreeImportAsLinear();
			v.Versions = Versions.Clone(pVersionList);
			CheckVerTreeTema child;
			foreach (CheckVerTreeTema item in _temi)
			{
				child = (CheckVerTreeTema) item.Clone(pVersionList, pFilterList);
				if (child != null) v.Theme.Add(child);
			}
			CheckVerTreeArgomento subject;
			foreach (CheckVerTreeArgomento item in _subj)
			{
				subject = (CheckVerTreeArgomento) item.Clone(pVersionList, pFilterList);
				if (subject != null) v.Subject.Add(subject);
			}
			CheckVerTreeModello template;
			foreach (CheckVerTreeModello item in _template)
			{
				template = (CheckVerTreeModello) item.Clone(pVersionList, pFilterList);
				if (template != null) v.Template.Add(template);
			}
			return v;
		}
	}	
	/// <summary>
	/// ArrayList of CheckImportVersion entries with a typed indexer, lookup by id, filtered copying
	/// and XML serialisation under the Versions element.
	/// </summary>
	[Serializable]
	public class CheckImportVersionList : System.Collections.ArrayList
	{
		public const string XML_ROOT = "Versions";
		private CheckImportVersion.VersionTypeEnum _versionType;
		/// <summary>
		/// The cast throws InvalidCastException if something other than a CheckImportVersion was
		/// stored through the untyped ArrayList API.
		/// </summary>
		public new CheckImportVersion this[int index]
		{
			get
			{
				return (CheckImportVersion) base[index];
			}
			set
			{
				base[index]= value;
			}
		}
		/// <summary>
		/// Linear lookup returning the first entry with that id, or null.
		/// </summary>
		public CheckImportVersion this[string pVersionId]
		{
			get
			{
				CheckImportVersion item = null;
				foreach (CheckImportVersion o in GetRange(0, Count))
				{
					if (o.VersionId == pVersionId) 
					{
						item = o;
						break;
					}
				}
				return item;
			}
		}

		/// <summary>
		/// Builds a fresh entry per version from only its VersionId and the given type. The nested
		/// node constructors use this to start each level with the same version ids. The type is
		/// also stored in _versionType on this list.
		/// </summary>
		public CheckImportVersionList CloneId(CheckImportVersion.VersionTypeEnum pVersionType)
		{
			_versionType = pVersionType;
			CheckImportVersionList list = new CheckImportVersionList();
			foreach (CheckImportVersion item in GetRange(0, Count))
			{
				list.Add(new CheckImportVersion(item.VersionId,  pVersionType));
			}
			return list;
		}
		/// <summary>
		/// Null pVersionList keeps every entry; otherwise only listed ids are kept, in this list's
		/// order, each copied via its own Clone. Example: [v1, v2, v3] with pVersionList [v3, v1]
		/// gives [v1, v3].
		/// </summary>
		public CheckImportVersionList Clone(ArrayList pVersionList)
		{
			CheckImportVersionList list = new CheckImportVersionList();
			bool insert;
			foreach (CheckImportVersion item in GetRange(0, Count))
			{
				insert = false;
				if (pVersionList == null) insert = true;
				else
				{
					foreach (string versionId in pVersionList)
					{
						if (item.VersionId == versionId) { insert = true; break; }
					}
				}
				if (insert) list.Add(item.Clone());
			}
			return list;
		}
		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement(XML_ROOT);
			foreach (CheckImportVersion item in this)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			return node;
		}
		/// <summary>
		/// Only children named Version become entries; an empty Versions element yields an empty
		/// list.
		/// </summary>
		static public CheckImportVersionList BuildFromXml(XmlNode pNode)
		{
			CheckImportVersionList resultItem = new CheckImportVersionList();
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == "Version")
				{
					resultItem.Add(CheckImportVersion.BuildFromXml(node));
				}
			}
			return resultItem;
		}
	}
	/// <summary>
	/// One selection rule for model-level Clone: a FilterItem kind plus an optional VersionId. A
	/// null VersionId applies the rule to every retained version.
	/// </summary>
	[Serializable]
	public class CheckFilter
	{
		public enum FilterItemEnum
		{
			all = 0,
			newmodels = 1,
			deletedmodels = 2,
			differentmodels = 3,
			modifiedmodels = 4
		}
		private FilterItemEnum _filterItem;
		private string _versionid;

		public FilterItemEnum FilterItem
		{
			get
			{
				return _filterItem;
			}
			set
			{
				_filterItem = value;
			}
		}
		public string VersionId
		{
			get
			{
				return _versionid;
			}
			set
			{
				_versionid = value;
			}
		}
	}

	[Serializable]
	public class CheckVerImportModelloList : System.Collections.ArrayList
	{
		public new CheckVerImportModello this[int index]
		{
			get
			{
				return (CheckVerImportModello) base[index];
			}
			set
			{
				base[index]= value;
			}
		}

		/// <summary>
		/// Returns every entry whose Nome equals pName, as a new list that is empty when none
		/// match.
		/// </summary>
		public CheckVerImportModelloList Find(string pName)
		{
			CheckVerImportModelloList list = new CheckVerImportModelloList();
			foreach (CheckVerImportModello item in this)
			{
				if (item.Nome == pName) list.Add(item);
			}
			return list;
		}

	}
	/// <summary>
	/// Comparison result for one model, named by Nome, holding its CheckVerImportAttivita children.
	/// </summary>
	[Serializable]
	public class CheckVerImportModello : CheckVerImport
	{
		public const string XML_ROOT = "Model";
		public const string XML_FIELD_NAME = "Name";
		private string _nome;
		private ArrayList _attivita = new ArrayList();

		/// <summary>
		/// A non-null list seeds this node with the same version ids, typed as modello. Null keeps
		/// the empty base list, which BuildFromXml and Clone replace through Versions.
		/// </summary>
		public CheckVerImportModello(CheckImportVersionList pVersionList)
		{
			if (pVersionList != null) _versionList = pVersionList.CloneId(CheckImportVersion.VersionTypeEnum.modello);
		}
		public string Nome
		{
			get
			{
				return _nome;
			}
			set
			{
				_nome = value;
			}
		}
		public ArrayList Attivita
		{
			get
			{
				return _attivita;
			}
			set
			{
				_attivita = value;
			}
		}
		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement(XML_ROOT);
			XmlAttribute attrib = pDoc.CreateAttribute(XML_FIELD_NAME);
			attrib.Value = this.Nome;
			node.Attributes.Append(attrib);
			node.AppendChild(_versionList.GetXml(pDoc));
			foreach (CheckVerImportAttivita item in _attivita)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			return node;
		}
		/// <summary>
		/// The Name attribute is optional, and Nome stays null when it is missing.
		/// </summary>
		static public CheckVerImportModello BuildFromXml(XmlNode pNode)
		{
			CheckVerImportModello resultItem = new CheckVerImportModello(null);
			XmlAttribute attrib = pNode.Attributes[XML_FIELD_NAME];
			if (attrib!=null) resultItem._nome = attrib.Value;
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == CheckImportVersionList.XML_ROOT)
				{
					resultItem.Versions = CheckImportVersionList.BuildFromXml(node);
				}
				else if (node.Name == CheckVerImportAttivita.XML_ROOT)
				{
					resultItem.Attivita.Add(CheckVerImportAttivita.BuildFromXml(node));
				}
			}
			return resultItem;
		}
		/// <summary>
		/// Filters other than the four model kinds, such as all, keep the model outright. Example:
		/// modifiedmodels on v2, where v2 is not isnew and its CompareSubTreeVersionResult is not
		/// equal, keeps the model. A null return tells the caller to drop the model.
		/// </summary>
		public override object Clone(ArrayList pVersionList, ArrayList pFilterList)
		{
			CheckVerImportModello resultItem = new CheckVerImportModello(null);
			resultItem.Versions = Versions.Clone(pVersionList);
			bool addModel = false;
			// pFilterList is enumerated directly, so it must not be null. An empty list matches
			// nothing and the model is dropped.
			foreach (CheckFilter filter in pFilterList)
			{
				if (filter.FilterItem == CheckFilter.FilterItemEnum.newmodels || 
					filter.FilterItem == CheckFilter.FilterItemEnum.differentmodels ||
					filter.FilterItem == CheckFilter.FilterItemEnum.deletedmodels ||
					filter.FilterItem == CheckFilter.FilterItemEnum.modifiedmodels)
				{
					// Only versions kept by pVersionList are examined, so results for excluded
					// versions never select a model.
					foreach (CheckImportVersion item in resultItem.Versions)
					{
						bool doCheck = false;
						if (filter.VersionId != null)
						{
							if (item.VersionId == filter.VersionId)
							{
								doCheck = true;
							}
						}
						else 
						{
							doCheck = true;
						}
						if (doCheck)
						{
							if (filter.FilterItem == CheckFilter.FilterItemEnum.newmodels || 
								filter.FilterItem == CheckFilter.FilterItemEnum.differentmodels)
							{
								if (item.InBetweenVersionResult == CheckImportVersion.CompareInBetweenVersionEnum.isnew) 
								{
									addModel = true;
									// The break leaves only the version loop. addModel is never
									// reset, so later filters cannot undo a match.
									break;
								}
							}
							if (!addModel)
							{
								if (filter.FilterItem == CheckFilter.FilterItemEnum.deletedmodels ||
									filter.FilterItem == CheckFilter.FilterItemEnum.differentmodels)
								{
									if (item.InBetweenVersionResult == CheckImportVersion.CompareInBetweenVersionEnum.isdeleted) 
									{
										addModel = true;
										break;
									}
								}
							}
							if (!addModel)
							{
								if (filter.FilterItem == CheckFilter.FilterItemEnum.modifiedmodels ||
									filter.FilterItem == CheckFilter.FilterItemEnum.differentmodels)
								{
									if (item.InBetweenVersionResult == CheckImportVersion.CompareInBetweenVersionEnum.isdifferent ||
										(item.InBetweenVersionResult != CheckImportVersion.CompareInBetweenVersionEnum.isnew && item.CompareSubTreeVersionResult != CheckImportVersion.CompareResult.VersionCompareResultEnum.equal)) 
									{
										addModel = true;
										break;
									}
								}
							}
						}
					}
				}
				else 
				{
					addModel = true;
				}
			}
			// Attivita are copied only for kept models, each through its own Clone with the same
			// arguments.
			if (addModel)
			{
				resultItem.Nome = Nome;
				foreach (CheckVerImportAttivita attivita in _attivita)
				{
					resultItem.Attivita.Add(attivita.Clone(pVersionList, pFilterList));
				}
				return resultItem;
			}
			else
			{
				return null;
			}
		}

	}
	/// <summary>
	/// Comparison result for one attivita, identified by Id, holding its CheckVerImportLavoro
	/// children.
	/// </summary>
	[Serializable]
	public class CheckVerImportAttivita : CheckVerImport
	{
		public const string XML_ROOT = "Attivita";
		public const string XML_FIELD_ID = "Id";
		public int _id;
		private ArrayList _lavori = new ArrayList();

		public CheckVerImportAttivita(CheckImportVersionList pVersionList)
		{
			if (pVersionList != null) _versionList = pVersionList.CloneId(CheckImportVersion.VersionTypeEnum.attivita);
		}
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		public ArrayList Lavori
		{
			get
			{
				return _lavori;
			}
			set
			{
				_lavori = value;
			}
		}
		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement(XML_ROOT);
			XmlAttribute attrib = pDoc.CreateAttribute(XML_FIELD_ID);
			attrib.Value = this.Id.ToString();
			node.Attributes.Append(attrib);
			node.AppendChild(_versionList.GetXml(pDoc));
			foreach (CheckVerImportLavoro item in _lavori)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			return node;
		}
		static public CheckVerImportAttivita BuildFromXml(XmlNode pNode)
		{
			CheckVerImportAttivita resultItem = new CheckVerImportAttivita(null);
			XmlAttribute attrib = pNode.Attributes[XML_FIELD_ID];
			// int.Parse throws on a non-integer attribute; a missing attribute leaves Id at 0.
			if (attrib!=null) resultItem._id = int.Parse(attrib.Value);
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == CheckImportVersionList.XML_ROOT)
				{
					resultItem.Versions = CheckImportVersionList.BuildFromXml(node);
				}
				else if (node.Name == CheckVerImportLavoro.XML_ROOT)
				{
					resultItem.Lavori.Add(CheckVerImportLavoro.BuildFromXml(node));
				}
			}
			return resultItem;
		}
		/// <summary>
		/// Every lavoro is copied with its versions narrowed to pVersionList; no node at this level
		/// is dropped.
		/// </summary>
		public override object Clone(ArrayList pVersionList, ArrayList pFilterList)
		{
			CheckVerImportAttivita resultItem = new CheckVerImportAttivita(null);
			resultItem.Versions = Versions.Clone(pVersionList);
			resultItem.Id = Id;
			foreach (CheckVerImportLavoro lavoro in _lavori)
			{
				resultItem.Lavori.Add(lavoro.Clone(pVersionList, pFilterList));
			}
			return resultItem;
		}
	}
	/// <summary>
	/// Comparison result for one lavoro, identified by Id, holding its CheckVerImportDoc children.
	/// </summary>
	[Serializable]
	public class CheckVerImportLavoro : CheckVerImport
	{
		public const string XML_ROOT = "Lavoro";
		public const string XML_FIELD_ID = "Id";
		private int _id;
		private ArrayList _doc = new ArrayList();

		/// <summary>
		/// A non-null list seeds the version ids, typed as lavoro; null leaves the base class's
		/// empty list.
		/// </summary>
		public CheckVerImportLavoro(CheckImportVersionList pVersionList)
		{
			if (pVersionList != null) _versionList = pVersionList.CloneId(CheckImportVersion.VersionTypeEnum.lavoro);
		}
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		public ArrayList Doc
		{
			get
			{
				return _doc;
			}
			set
			{
				_doc = value;
			}
		}
		public override object Clone(ArrayList pVersionList, ArrayList pFilterList)
		{
			CheckVerImportLavoro resultItem = new CheckVerImportLavoro(null);
			resultItem.Versions = Versions.Clone(pVersionList);
			resultItem.Id = Id;
			foreach (CheckVerImportDoc doc in _doc)
			{
				resultItem.Doc.Add((CheckVerImportDoc)doc.Clone(pVersionList, pFilterList));
			}
			return resultItem;
		}
		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement(XML_ROOT);
			XmlAttribute attrib = pDoc.CreateAttribute(XML_FIELD_ID);
			attrib.Value = this.Id.ToString();
			node.Attributes.Append(attrib);
			node.AppendChild(_versionList.GetXml(pDoc));
			foreach (CheckVerImportDoc item in _doc)
			{
				node.AppendChild(item.GetXml(pDoc));
			}
			return node;
		}
		/// <summary>
		/// Reads the optional Id attribute, which int.Parse must accept, then the Versions and
		/// Document children.
		/// </summary>
		static public CheckVerImportLavoro BuildFromXml(XmlNode pNode)
		{
			CheckVerImportLavoro resultItem = new CheckVerImportLavoro(null);
			XmlAttribute attrib = pNode.Attributes[XML_FIELD_ID];
			if (attrib!=null) resultItem._id = int.Parse(attrib.Value);
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == CheckImportVersionList.XML_ROOT)
				{
					resultItem.Versions = CheckImportVersionList.BuildFromXml(node);
				}
				else if (node.Name == CheckVerImportDoc.XML_ROOT)
				{
					resultItem.Doc.Add(CheckVerImportDoc.BuildFromXml(node));
				}
			}
			return resultItem;
		}
	}
	/// <summary>
	/// Leaf of the comparison tree: one document with its name, usage and per-version results.
	/// </summary>
	[Serializable]
	public class CheckVerImportDoc : CheckVerImport
	{
		public const string XML_ROOT = "Document";
		public const string XML_FIELD_NAME = "Name";
		public const string XML_FIELD_USAGE = "Usage";
		private string _nome;
		private DocumentUsageEnum _documentUsage = DocumentUsageEnum.notspecified;
		private long _lastTimeWrite;
		private NullableLong _size = new NullableLong();

		public CheckVerImportDoc(CheckImportVersionList pVersionList)
		{
			if (pVersionList != null) _versionList = pVersionList.CloneId(CheckImportVersion.VersionTypeEnum.documento);
		}
		public string Nome
		{
			get
			{
				return _nome;
			}
			set
			{
				_nome = value;
			}
		}
		public DocumentUsageEnum Usage
		{
			get
			{
				return _documentUsage;
			}
			set
			{
				_documentUsage = value;
			}
		}

		/// <summary>
		/// Copies Nome and Usage together with the Versions narrowed to pVersionList; documents are
		/// never dropped here.
		/// </summary>
		public override object Clone(ArrayList pVersionList, ArrayList pFilterList)
		{
			return new CheckVerImportDoc(null) 
				{ 
					Versions = Versions.Clone(pVersionList), 
					Nome = Nome,  
					Usage = Usage, 
				};
		}

		public XmlNode GetXml(XmlDocument pDoc)
		{
			XmlNode node = pDoc.CreateElement(XML_ROOT);
			XmlAttribute attrib = pDoc.CreateAttribute(XML_FIELD_NAME);
			attrib.Value = this.Nome;
			node.Attributes.Append(attrib);

			attrib = pDoc.CreateAttribute(XML_FIELD_USAGE);
			// Usage is written as its integer enum value, not as its name.
			attrib.Value = ((int)this.Usage).ToString();
			node.Attributes.Append(attrib);

			node.AppendChild(_versionList.GetXml(pDoc));
			return node;
		}
		/// <summary>
		/// Only the Name attribute and the Versions child are read, so Usage keeps its notspecified
		/// default after reading.
		/// </summary>
		static public CheckVerImportDoc BuildFromXml(XmlNode pNode)
		{
			CheckVerImportDoc resultItem = new CheckVerImportDoc(null);
			XmlAttribute attrib = pNode.Attributes[XML_FIELD_NAME];
			if (attrib!=null) resultItem._nome = attrib.Value;
			foreach (XmlNode node in pNode.ChildNodes)
			{
				if (node.Name == CheckImportVersionList.XML_ROOT)
				{
					resultItem.Versions = CheckImportVersionList.BuildFromXml(node);
				}
			}
			return resultItem;
		}
	}
}
