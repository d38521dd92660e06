using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;

namespace VALLAREX.Cosmo.Interop 
{
	/*******************************************************************************/
	/*******************************************************************************/
	/*******************************************************************************/
	/********************  class for check + results   *****************************/
	/*******************************************************************************/
	/*******************************************************************************/
	/*******************************************************************************/

	/// <summary>
	/// Summary description for TSTBranchCheck.
	/// </summary>
	[Serializable]
	public class TSTBranchCheck : TSTBranchQry, IResultXml
	{
		public const string XML_ROOT = "TSTBranchCheck";
		private ResultList _checkResult;
		/// <summary>
		/// base constructor
		/// </summary>
		public TSTBranchCheck(){}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="pQry"></param>
		/// <param name="pCreateResult"></param>
		public TSTBranchCheck(TSTBranchQry pQry, bool pCreateResult)
		{
			// Copies only the four query keys from the source query; the check result is built
			// fresh below and never shared with it.
			Level = pQry.Level;
			SubjectId = pQry.SubjectId;
			TemplateName = pQry.TemplateName;
			ThemeId = pQry.ThemeId;

			// A level outside subject, template and theme leaves _checkResult null, so CheckResult
			// returns null and ToString and GetXml skip the result part.
			switch(Level)
			{
				case TSTBranch.LevelEnum.subject:
					_checkResult = new ResultListSubject(pQry.SubjectId);
					// With pCreateResult false the list starts empty, so HasConflicts returns no
					// and HasErrors returns false until results are added.
					if(pCreateResult)
						_checkResult.Add(new ResultSubject(pQry.SubjectId));
					break;
				case TSTBranch.LevelEnum.template:
					_checkResult = new ResultListTemplate(pQry.TemplateName);
					if(pCreateResult)
						_checkResult.Add(new ResultTemplate(pQry.TemplateName));
					break;
				case TSTBranch.LevelEnum.theme:
					_checkResult = new ResultListTheme(pQry.ThemeId);
					if(pCreateResult)
						_checkResult.Add(new ResultTheme(pQry.ThemeId));
				
					break;
			}
		}

		#region structures

		#region container classes
		/// <summary>
		/// collection of ResultSubject
		/// </summary>
		[Serializable]
		public class ResultListSubject : ResultList
		{
			/// <summary>
			/// Element name written by GetXml; readers of the XML depend on this exact value.
			/// </summary>
			public const string XML_ROOT = "ResultListSubject";
			/// <summary>
			/// indexer
			/// </summary>
			public new ResultSubject this [int index]
			{
				get {return (ResultSubject)base[index];}
				set {base[index] = value;}
			}
			/// <summary>
			/// id of subject
			/// </summary>
			private string _id;
			/// <summary>
			/// id of subject
			/// </summary>
			public string Id
			{
				get {return _id;}
				set {_id = value;}
			}

			/// <summary>
			/// base constructor
			/// </summary>
			public ResultListSubject()
			{
			}
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pId"></param>
			public ResultListSubject(string pId) : base(TSTBranch.LevelEnum.subject)
			{
				_id = pId;
			}

			/// <summary>
			/// insert of new subjects is never enabled
			/// </summary>
			/// <returns></returns>
			public override bool InsertNewEnabled()
			{
				bool ret = false;
				return ret;
			}

			/// <summary>
			/// xml of all results in list
			/// </summary>
			/// <param name="d"></param>
			/// <returns></returns>
			public override XmlNode GetXml(XmlDocument d)
			{
				// Each item becomes a child element in list order; an empty list gives an empty
				// ResultListSubject element.
				XmlNode ret = d.CreateElement(ResultListSubject.XML_ROOT);
				foreach(ResultSubject item in this)
					ret.AppendChild(item.GetXml(d));

				return ret;
			}
		}
		/// <summary>
		/// collection of ResultTheme
		/// </summary>
		[Serializable]
		public class ResultListTheme : ResultList
		{
			public const string XML_ROOT = "ResultListTheme";
			/// <summary>
			/// id of theme
			/// </summary>
			private string _id;
			/// <summary>
			/// id of theme
			/// </summary>
			public string Id
			{
				get {return _id;}
				set {_id = value;}
			}

			/// <summary>
			/// indexer
			/// </summary>
			public new ResultTheme this [int index]
			{
				get {return (ResultTheme)base[index];}
				set {base[index] = value;}
			}

			/// <summary>
			/// base constructor
			/// </summary>
			public ResultListTheme() {}

			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pId"></param>
			public ResultListTheme(string pId) : base(TSTBranch.LevelEnum.theme)
			{
				_id = pId;
			}

			/// <summary>
			/// insert of new themes is never enabled
			/// </summary>
			/// <returns></returns>
			public override bool InsertNewEnabled()
			{
				bool ret = false;
				return ret;
			}

			/// <summary>
			/// xml of all results in list
			/// </summary>
			/// <param name="d"></param>
			/// <returns></returns>
			public override XmlNode GetXml(XmlDocument d)
			{
				XmlNode ret = d.CreateElement(ResultListTheme.XML_ROOT);
				foreach(ResultTheme item in this)
					ret.AppendChild(item.GetXml(d));

				return ret;
			}
		}
		/// <summary>
		/// collection of ResultTemplate
		/// </summary>
		[Serializable]
		public class ResultListTemplate : ResultList
		{
			public const string XML_ROOT = "ResultListTemplate";
			/// <summary>
			/// name of template
			/// </summary>
			private string _name;
			/// <summary>
			/// name of template
			/// </summary>
			public string Name
			{
				get {return _name;}
				set {_name = value;}
			}

			/// <summary>
			/// indexer
			/// </summary>
			public new ResultTemplate this [int index]
			{
				get {return (ResultTemplate)base[index];}
				set {base[index] = value;}
			}
			/// <summary>
			/// base constructor
			/// </summary>
			public ResultListTemplate() 
			{
			}
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pName"></param>
			public ResultListTemplate(string pName) : base(TSTBranch.LevelEnum.template)
			{
				_name = pName;
			}

			/// <summary>
			/// insert of a new template is disabled only when the single
			/// result found is not present
			/// </summary>
			/// <returns></returns>
			public override bool InsertNewEnabled()
			{
				// Insert stays enabled for an empty list and for lists of two or more results;
				// only a single result whose tree is notpresent disables it.
				bool ret = true;
				if(Count == 1)
				{
					// The typed indexer casts, so a list holding anything other than
					// ResultTemplate throws InvalidCastException here.
					ResultTemplate item = this[0];
					if(item.TreeResult == ResultTemplate.TreeStructureCheckEnum.notpresent)
						ret = false;
				}
				return ret;
			}

			/// <summary>
			/// xml of all results in list
			/// </summary>
			/// <param name="d"></param>
			/// <returns></returns>
			public override XmlNode GetXml(XmlDocument d)
			{
				XmlNode ret = d.CreateElement(ResultListTemplate.XML_ROOT);
				foreach(ResultTemplate item in this)
					ret.AppendChild(item.GetXml(d));

				return ret;
			}
		}

		/// <summary>
		/// mother abstract class for all results concern one entity
		/// </summary>
		[Serializable]
		public abstract class ResultList : ArrayList, IResultXml, ICloneable
		{
			#region data
			/// <summary>
			/// indexer
			/// </summary>
			public new Result this [int index]
			{
				get {return (Result)base[index];}
				set {base[index] = value;}
			}

			/// <summary>
			/// Set only by the typed constructor; the parameterless constructor leaves it at the
			/// enum's default value.
			/// </summary>
			private TSTBranch.LevelEnum _entityType;
			/// <summary>
			/// entity type found in this branch level
			/// </summary>
			public TSTBranch.LevelEnum EntityType
			{
				get{return _entityType;}
			}
			#endregion

			#region method
			public abstract bool InsertNewEnabled();

			public abstract XmlNode GetXml(XmlDocument d);
			/// <summary>
			/// searches all results for conflict cases
			/// </summary>
			/// <returns>global result status</returns>
			public Result.ConflictEnum HasConflicts()
			{
				// Starts at no, so an empty list reports no conflicts; each item can only raise
				// the result, never lower it.
				Result.ConflictEnum ret = Result.ConflictEnum.no;
				foreach(Result item in this)
					ret = Result.Combine(ret, item.HasConflicts());

				return ret;
			}

			/// <summary>
			/// searches all results for a fatal error 
			/// </summary>
			/// <returns>global result status</returns>
			public bool HasErrors()
			{
				bool ret = false;
				// Short-circuits: once one item reports an error, HasErrors is not called on later
				// items.
				foreach(Result item in this)
					ret = ret || item.HasErrors();

				return ret;
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				foreach(Result item in this)
				{
					sb.Append(item.ToString());
					sb.Append(Environment.NewLine);
				}
				return sb.ToString();
			}
			#endregion

			#region constructor
			/// <summary>
			/// base constructor
			/// </summary>
			public ResultList() {}
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pEntityType"></param>
			public ResultList(TSTBranch.LevelEnum pEntityType)
			{
				_entityType = pEntityType;
			}
			#endregion

			/// <summary>
			/// Deep copy through binary serialization: every item, and everything they hold in
			/// ExtendedProperties, must be serializable or Serialize throws.
			/// </summary>
			public object Clone()
			{
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bF = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				MemoryStream stream = new MemoryStream();
				bF.Serialize(stream, this);
				stream.Flush();
				stream.Position = 0;
				// Deserialize returns the concrete subclass, so the copy keeps its
				// ResultListSubject, Theme or Template type.
				return (ResultList)bF.Deserialize(stream);
			}


		}
		/// <summary>
		/// mother abstract class for results on one element 
		/// </summary>
		[Serializable]
		public abstract class Result : ExtendedProp, IResultXml
		{
			/// <summary>
			/// Combine lets yes outrank every other value; otherwise it keeps the larger value, so
			/// resolvedbycode (2) outranks no (0).
			/// </summary>
			public enum ConflictEnum
			{
				no = 0,
				yes = 1,
				resolvedbycode = 2
			}
			
			/// <summary>
			/// Keys into ExtendedProperties; each accessor removes and re-adds its key, so one key
			/// holds at most one value.
			/// </summary>
			protected const string EXTKEY_CheckModelImport = "CheckModelImport";
			protected const string EXTKEY_TemplateId = "templateid";
			protected const string EXTKEY_TemplateIdList = "templateidList";
			protected const string EXTKEY_TemplateName = "templatename";
			protected const string EXTKEY_ThemeId  = "themeid";
			protected const string EXTKEY_SubjectId  = "subjectid";
			#region abstract methods
			/// <summary>
			/// compares item identity (key)
			/// </summary>
			/// <param name="pItem"></param>
			public abstract bool IsEqual(Result pItem);

			public abstract ConflictEnum HasConflicts();

			public abstract bool HasErrors();

			public abstract override string ToString();
			#endregion
			/// <summary>
			/// Starts at _void; HasConflicts in the subclasses treats any value other than equal as
			/// a real difference.
			/// </summary>
			private CheckImportVersion.CompareResult.ItemCompareResultEnum _contentResult = CheckImportVersion.CompareResult.ItemCompareResultEnum._void;

			#region data
				private TSTBranch.LevelEnum _entityType;
				/// <summary>
				/// entity type found in this branch level
				/// </summary>
				public TSTBranch.LevelEnum EntityType
				{
					get{return _entityType;}
				}

				/// <summary>
				/// result of check on content
				/// </summary>
				public CheckImportVersion.CompareResult.ItemCompareResultEnum ContentResult
				{
					get{return _contentResult;}
					set{_contentResult = value;}
				}
			#endregion
			#region creation functions (FACTORIES)
			/// <summary>
			/// factory method to create a Result for the template
			/// </summary>
			/// <param name="pName"></param>
			/// <returns></returns>
			public static Result CreateResultTemplate(string pName)
			{
				return new ResultTemplate(pName);
			}
			/// <summary>
			/// factory method to create a Result for the theme
			/// </summary>
			/// <param name="pId"></param>
			/// <returns></returns>
			public static Result CreateResulTheme(string pId)
			{
				return new ResultTheme(pId);
			}
			/// <summary>
			/// factory method to create a Result for the subject
			/// </summary>
			/// <param name="pId"></param>
			/// <returns></returns>
			public static Result CreateResultSubject(string pId)
			{
				return new ResultSubject(pId);
			}
			#endregion
			#region constructor
			/// <summary>
			/// base constructor
			/// </summary>
			public Result() {}
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pEntityType"></param>
			public Result(TSTBranch.LevelEnum pEntityType)
			{
				_entityType = pEntityType;
			}
			#endregion
			#region utilities
			/// <summary>
			/// combines two conflict states keeping the higher one
			/// </summary>
			/// <param name="pGlobal"></param>
			/// <param name="pItem"></param>
			/// <returns></returns>
			public static ConflictEnum Combine(ConflictEnum pGlobal, ConflictEnum pItem)
			{
				// A real conflict always wins; otherwise the numeric values decide, e.g.
				// Combine(no, resolvedbycode) gives resolvedbycode because 2 > 0.
				if(pGlobal == ConflictEnum.yes || pItem == ConflictEnum.yes)
					return ConflictEnum.yes;
				if(pGlobal >= pItem)
					return pGlobal;
				else
					return pItem;
			}
			#endregion
		}
		/// <summary>
		/// class of results on a subject structure
		/// </summary>
		[Serializable]
		public class ResultSubject : Result
		{
			public enum ActionEnum
			{
				undefined = 0,
				none = 1,
				insert = 2,
				update = 3,
				error = 4
			}

			public enum TreeStructureCheckEnum
			{
				undefined = 0,
				notpresent = 1,
				present = 2,
				differentTheme = 3
			}
			public enum TreeStructureOriginEnum
			{
				undefined = 0,
				referenceToExistent = 1,
				inImport = 2,
				byUser = 3
			}

			/// <summary>
			/// azione che l'import può attuare
			/// </summary>
			private ActionEnum _action = ActionEnum.undefined;

			private TreeStructureCheckEnum _treeResult = TreeStructureCheckEnum.undefined;

			private TreeStructureOriginEnum _treeOrigin = TreeStructureOriginEnum.undefined;

			public ResultSubject()
			{
			}
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pId"></param>
			public ResultSubject(string pId) : base(TSTBranch.LevelEnum.subject)
			{
				Id = pId;
			}

			/// <summary>
			/// action on element
			/// </summary>
			public ActionEnum Action
			{
				get{return _action;}
				set{_action = value;}
			}
			/// <summary>
			/// result status of verification on tree structure
			/// </summary>
			public TreeStructureCheckEnum TreeResult
			{
				get{return _treeResult;}
				set{_treeResult = value;}
			}

			/// <summary>
			/// origin of the tree structure
			/// </summary>
			public TreeStructureOriginEnum TreeOrigin
			{
				get{return _treeOrigin;}
				set{_treeOrigin = value;}
			}

			/// <summary>
			/// id of subject
			/// </summary>
			public string Id
			{
				get
				{
					// Returns null when no id was ever set or it was set to null.
					if(ExtendedProperties.ContainsKey(EXTKEY_SubjectId))
						return (string)ExtendedProperties[EXTKEY_SubjectId];
					else
						return null;
				}
				set
				{
					// Remove before Add keeps the key unique; assigning null just clears it.
					ExtendedProperties.Remove(EXTKEY_SubjectId);
					if(value != null)
						ExtendedProperties.Add(EXTKEY_SubjectId, value);
				}
			}


		
			/// <summary>
			/// compares item identity (key)
			/// </summary>
			/// <param name="pItem"></param>
			/// <returns></returns>
			public override bool IsEqual(Result pItem)
			{
				bool ret = false;
				// Results of different entity types are never equal; with equal types the cast to
				// ResultSubject is assumed to hold.
				if(this.EntityType == pItem.EntityType)
					ret = this.Id == ((ResultSubject)pItem).Id;

				return ret;
			}

			/// <summary>
			/// checks for problems like impossible actions required by
			/// user, serious errors that could have happen ....   
			/// </summary>
			/// <returns>conflict status of the element</returns>
			public override Result.ConflictEnum HasConflicts()
			{
				Result.ConflictEnum ret = Result.ConflictEnum.no;
				// Origins undefined and byUser match no case and report no conflict; HasErrors
				// still flags undefined.
				switch(this.TreeOrigin)
				{
					case TreeStructureOriginEnum.inImport:
						switch(this.TreeResult)
						{
							case TreeStructureCheckEnum.differentTheme:
								ret = Result.ConflictEnum.yes;
								break;
							case TreeStructureCheckEnum.notpresent:
								ret = Result.ConflictEnum.no;
								break;
							case TreeStructureCheckEnum.present:
								// An existing subject counts as resolved automatically only when
								// its content compares equal; any other content result is a real
								// conflict.
								if(this.ContentResult == CheckImportVersion.CompareResult.ItemCompareResultEnum.equal)
									ret = Result.ConflictEnum.resolvedbycode;
								else
									ret = Result.ConflictEnum.yes;
								break;
						}
						break;
					case TreeStructureOriginEnum.referenceToExistent:
						switch(this.TreeResult)
						{
							case TreeStructureCheckEnum.differentTheme:
								ret = Result.ConflictEnum.yes;
								break;
							// A reference to a subject that does not exist cannot be satisfied, so
							// it is a conflict.
							case TreeStructureCheckEnum.notpresent:
								ret = Result.ConflictEnum.yes;
								break;
							case TreeStructureCheckEnum.present:
								ret = Result.ConflictEnum.no;
								break;
						}
						break;
				}
				return ret;
			}

			public override bool HasErrors()
			{
				// An error whenever the origin or the action was left undefined, or the action is
				// explicitly error.
				bool ret = (this.TreeOrigin == TreeStructureOriginEnum.undefined ||
					this.Action == ActionEnum.error ||
					this.Action == ActionEnum.undefined );

				return ret;
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();

				sb.Append("Id= " + Id);
				sb.Append(" -Action= " + _action.ToString());
				sb.Append(" -TreeOrigin= " + TreeOrigin.ToString());
				sb.Append(" -TreeResult= " + TreeResult.ToString());


				return sb.ToString();
			}
		}

		/// <summary>
		/// class of results on a theme structure
		/// </summary>
		[Serializable]
		public class ResultTheme : Result
		{
			public enum ActionEnum
			{
				undefined = 0,
				none = 1,
				insert = 2,
				update = 3,
				error = 4
			}

			public enum TreeStructureCheckEnum
			{
				undefined = 0,
				notpresent = 1,
				present = 2
			}
			
			public enum TreeStructureOriginEnum
			{
				undefined = 0,
				referenceToExistent = 1,
				inImport = 2,
				byUser = 3
			}

			/// <summary>
			/// azione che l'import può attuare
			/// </summary>
			private ActionEnum _action = ActionEnum.undefined;

			private TreeStructureCheckEnum _treeResult = TreeStructureCheckEnum.undefined;

			private TreeStructureOriginEnum _treeOrigin = TreeStructureOriginEnum.undefined;

			public ResultTheme()
			{
			}
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pId"></param>
			public ResultTheme(string pId) : base(TSTBranch.LevelEnum.theme)
			{
				Id = pId;
			}

			/// <summary>
			/// action on element
			/// </summary>
			public ActionEnum Action
			{
				get{return _action;}
				set{_action = value;}
			}
			/// <summary>
			/// result status of verification on tree structure
			/// </summary>
			public TreeStructureCheckEnum TreeResult
			{
				get{return _treeResult;}
				set{_treeResult = value;}
			}

			/// <summary>
			/// origin of the tree structure
			/// </summary>
			public TreeStructureOriginEnum TreeOrigin
			{
				get{return _treeOrigin;}
				set{_treeOrigin = value;}
			}

			/// <summary>
			/// id of theme
			/// </summary>
			public string Id
			{
				get
				{
					if(ExtendedProperties.ContainsKey(EXTKEY_ThemeId))
						return (string)ExtendedProperties[EXTKEY_ThemeId];
					else
						return null;
				}
				set
				{
					ExtendedProperties.Remove(EXTKEY_ThemeId);
					if(value != null)
						ExtendedProperties.Add(EXTKEY_ThemeId, value);
				}
			}


		
			/// <summary>
			/// compares item identity (key)
			/// </summary>
			/// <param name="pItem"></param>
			/// <returns></returns>
			public override bool IsEqual(Result pItem)
			{
				bool ret = false;
				if(this.EntityType == pItem.EntityType)
					ret = this.Id == ((ResultTheme)pItem).Id;
				
				return ret;
			}

			/// <summary>
			/// checks for problems like impossible actions required by
			/// user, serious errors that could have happen ....   
			/// </summary>
			/// <returns>conflict status of the element</returns>
			public override Result.ConflictEnum HasConflicts()
			{
				Result.ConflictEnum ret = Result.ConflictEnum.no;
				// Origins undefined and byUser fall through with no conflict; there is no
				// differentTheme state for themes.
				switch(this.TreeOrigin)
				{
					case TreeStructureOriginEnum.inImport:
						switch(this.TreeResult)
						{
							case TreeStructureCheckEnum.notpresent:
								ret = Result.ConflictEnum.no;
								break;
							case TreeStructureCheckEnum.present:
								// An existing theme counts as resolved automatically only when its
								// content compares equal.
								if(this.ContentResult == CheckImportVersion.CompareResult.ItemCompareResultEnum.equal)
									ret = Result.ConflictEnum.resolvedbycode;
								else
									ret = Result.ConflictEnum.yes;
								break;
						}
						break;
					case TreeStructureOriginEnum.referenceToExistent:
						switch(this.TreeResult)
						{
							case TreeStructureCheckEnum.notpresent:
								ret = Result.ConflictEnum.yes;
								break;
							case TreeStructureCheckEnum.present:
								ret = Result.ConflictEnum.no;
								break;
						}
						break;
				}

				return ret;
			}

			public override bool HasErrors()
			{
				// An error whenever the origin or the action was left undefined, or the action is
				// explicitly error.
				bool ret = (this.TreeOrigin == TreeStructureOriginEnum.undefined ||
					this.Action == ActionEnum.error ||
					this.Action == ActionEnum.undefined );

				return ret;
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();

				sb.Append("Id= " + Id);
				sb.Append(" -Action= " + _action.ToString());
				sb.Append(" -TreeOrigin= " + TreeOrigin.ToString());
				sb.Append(" -TreeResult= " + TreeResult.ToString());


				return sb.ToString();
			}
		}

		/// <summary>
		/// class of results on a pparttern structure
		/// </summary>
		[Serializable]
		public class ResultTemplate : Result, ICloneable
		{
			/// <summary>
			/// stato scelto dall'utente 
			/// </summary>
			public enum ActionEnum
			{
				/// <summary>
				/// il valore viene attribuito solo se c'è un errore in elaborazione
				/// nonostante le verifiche precedenti
				/// </summary>
				undefined = 0,
				/// <summary>
				/// nuova tipologia di modello, struttura e contenuto devono essere inserite
				/// </summary>
				insert = 1,
				/// <summary>
				/// le nuove strutture vengono aggiunte (se ci sono) 
				/// le strutture trovate vengono dunque aggiornate e collegate al
				/// modello in elaborazione
				/// </summary>
				update = 2,
				/// <summary>
				/// il modello in elaborazione diventa una nuova versione
				/// il modello che subisce il versionamneto deve avere stessi livelli di
				/// strutture attualmente connessi
				/// se il versionamento non è permesso deve avvenire un errore
				/// </summary>
				newversion = 3
			}
			/// <summary>
			/// state of internal tree
			/// </summary>
			public enum TreeStructureCheckEnum
			{
				undefined = 0,
				notpresent = 1,
				present = 2,
				differentSubject = 3
			}
			/// <summary>
			/// scelta tipologia di versionamento
			/// </summary>
			public enum NewVerEnum
			{
				/// <summary>
				/// sarà creata alla fine della sequenza delle AnnoVersion
				/// </summary>
				last,
				last1,
				/// <summary>
				/// l'utente sceglie una nuova versione per estenderle validità
				/// </summary>
				user
			}
			/// <summary>
			/// contains info about an insert new version particular situation
			/// of conflict
			/// </summary>
			[Serializable]
			public class TemplateVerToUpdateClass
			{
				/// <summary>
				/// For a new version, New must follow VerToUpdate directly, and Successive, when
				/// present, must follow New directly; anything else is a conflict.
				/// </summary>
				public TemplateVersions.Version VerToUpdate;
				public TemplateVersions.Version New;
				/// <summary>
				/// se un  successivo è presente in quello tipo dee essere contenuto in 
				/// VerToUpdate !!
				/// </summary>
				public TemplateVersions.Version Successive;

				public bool HasConflict
				{
					get
					{
						bool ret = false;
						// Any comparison result other than previousNear, including an overlap or a
						// gap, is a conflict.
						ValidityRange.CompareValueEnum res = ValidityRange.Compare(VerToUpdate, New);
						if(res != ValidityRange.CompareValueEnum.previousNear)
							ret = true;
						else
						{
							// With no successive version only the first comparison decides.
							if(Successive != null)
							{
								res = ValidityRange.Compare(New, Successive);
								if(res != ValidityRange.CompareValueEnum.previousNear)
									ret = true;
							}
						}

						return ret;
					}
				}



			}

			protected const string EXTKEY_TemplateVerToUpdate = "templateverToUpdate";

			#region data
			/// <summary>
			/// azione desiderata per il modello in elaborazione
			/// </summary>
			private ActionEnum _action = ActionEnum.undefined;
			/// <summary>
			/// sempre attribuito dopo verifica su struttura misura in
			/// elaborazione;;
			/// utilizzato per attribbuire una validità di informativa
			/// in modo da permettere o meno le operazioni richieste in 
			/// import
			/// </summary>
			private TreeStructureCheckEnum _treeResult = TreeStructureCheckEnum.undefined;

			/// <summary>
			/// vuol dire che il controllo identifizatore chiave ha dato
			/// esito positivo
			/// </summary>
			private bool _identKeyCheck;

			/// <summary>
			/// id of template
			/// </summary>
			public int? Id
			{
				get
				{
					if(ExtendedProperties.ContainsKey(EXTKEY_TemplateId))
						return (int)ExtendedProperties[EXTKEY_TemplateId];
					else
						return null;
				}
				set
				{
					ExtendedProperties.Remove(EXTKEY_TemplateId);
					if(value != null)
						ExtendedProperties.Add(EXTKEY_TemplateId, value);
				}
			}

			
			/// <summary>
			/// Read only here; it returns null until the list is placed in ExtendedProperties under
			/// its key.
			/// </summary>
			public ArrayList IdList
			{
				get
				{
					if(ExtendedProperties.ContainsKey(EXTKEY_TemplateIdList))
						return (ArrayList)ExtendedProperties[EXTKEY_TemplateIdList];
					else
						return null;
				}
			}

			/// <summary>
			/// name of template
			/// </summary>
			public string Name
			{
				get
				{
					if(ExtendedProperties.ContainsKey(EXTKEY_TemplateName))
						return (string)ExtendedProperties[EXTKEY_TemplateName];
					else
						return null;
				}
				set
				{
					ExtendedProperties.Remove(EXTKEY_TemplateName);
					if(value != null)
						ExtendedProperties.Add(EXTKEY_TemplateName, value);
				}
			}

			/// <summary>
			/// classe di comparazione modello: informazioni 
			/// </summary>
			public CheckModelImport CheckCompare
			{
				get
				{
					if(ExtendedProperties.ContainsKey(EXTKEY_CheckModelImport))
						return (CheckModelImport)ExtendedProperties[EXTKEY_CheckModelImport];
					else
						return null;
				}
				set
				{
					ExtendedProperties.Remove(EXTKEY_CheckModelImport);
					if(value != null)
						ExtendedProperties.Add(EXTKEY_CheckModelImport, value);
				}
			}

			/// <summary>
			/// informazioni sulla nuova versione da inserire
			/// </summary>
			public TemplateVerToUpdateClass NewVer
			{
				get
				{
					if(ExtendedProperties.ContainsKey(EXTKEY_TemplateVerToUpdate))
						return (TemplateVerToUpdateClass)ExtendedProperties[EXTKEY_TemplateVerToUpdate];
					else
						return null;
				}
				set
				{
					ExtendedProperties.Remove(EXTKEY_TemplateVerToUpdate);
					if(value != null)
						ExtendedProperties.Add(EXTKEY_TemplateVerToUpdate, value);
				}
			}

			public bool NewVersionConflict
			{
				get
				{
					// No new-version information means no version conflict.
					bool ret = (this.NewVer != null && this.NewVer.HasConflict);
					return ret;
				}
			}

			
			#endregion

			#region property
			/// <summary>
			/// ident key check
			/// </summary>
			public bool IdentKeyCheck
			{
				get{return _identKeyCheck;}
				set{_identKeyCheck = value;}
			}

			/// <summary>
			/// action on element
			/// </summary>
			public ActionEnum Action
			{
				get{return _action;}
				set{_action = value;}
			}
			/// <summary>
			/// result status of verification on tree structure
			/// </summary>
			public TreeStructureCheckEnum TreeResult
			{
				get{return _treeResult;}
				set{_treeResult = value;}
			}
			#endregion

			#region contructor
			/// <summary>
			/// base contructor
			/// </summary>
			public ResultTemplate()
			{
			}
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="pName"></param>
			public ResultTemplate(string pName) : base(TSTBranch.LevelEnum.template)
			{
				Name = pName;
			}
			#endregion

			#region methods
			/// <summary>
			/// compares item identity (key)
			/// </summary>
			/// <param name="pItem"></param>
			/// <returns></returns>
			public override bool IsEqual(Result pItem)
			{
				bool ret = false;
				if(this.EntityType == pItem.EntityType)
				{
					// Compares nullable ids: two templates with no id are equal, an id against no
					// id is not.
					int? theId = this.Id;
					int? itmId = ((ResultTemplate)pItem).Id;
					ret = theId == itmId;
				}

				return ret;
			}

			/// <summary>
			/// checks for problems like impossible actions required by
			/// user, serious errors that could have happen ....   
			/// </summary>
			/// <returns>ConflictEnum elenco dei conflitti</returns>
			public override Result.ConflictEnum HasConflicts()
			{
				Result.ConflictEnum ret = Result.ConflictEnum.no;

				// TreeResult undefined matches no case and starts at no; the version check below
				// can still raise it.
				switch(this.TreeResult)
				{
					case TreeStructureCheckEnum.present:
						// An existing template is resolved automatically only when the identifier
						// key check passed.
						if(this.IdentKeyCheck)
							ret = Result.ConflictEnum.resolvedbycode;
						else
							ret = Result.ConflictEnum.yes;
						break;
					case TreeStructureCheckEnum.notpresent:
						ret = Result.ConflictEnum.no;
						break;
					case TreeStructureCheckEnum.differentSubject:
						ret = Result.ConflictEnum.yes;
						break;

				}

				// The version check runs only when the tree check did not already report a
				// conflict; resolvedbycode is still overridden to yes by a version conflict.
				if(ret != Result.ConflictEnum.yes)
				{
					bool resVer = this.NewVersionConflict;
					if(resVer)
						ret = Result.ConflictEnum.yes;
				}


				return ret;
			}

			public override bool HasErrors()
			{
				// Unlike subjects and themes, there is no error action value, so undefined is the
				// only action error; a new-version conflict also counts as an error.
				bool ret = (this.Action == ActionEnum.undefined);
				if(!ret)
				{
					if(this.NewVersionConflict)
						ret = true;
				}
				return ret;
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();

				sb.Append("Id= " + Id);
				sb.Append(" -Action= " + _action.ToString());
				sb.Append(" -TreeResult= " + _treeResult.ToString());
				sb.Append(" -CheckCompare= " + (CheckCompare != null ? CheckCompare.ToString() : "null"));
				sb.Append(" -IdentKeyCheck= " + IdentKeyCheck.ToString());

				return sb.ToString();
			}


			/// <summary>
			/// Deep copy through binary serialization: CheckCompare and NewVer in
			/// ExtendedProperties must be serializable or Serialize throws.
			/// </summary>
			public object Clone()
			{
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bF = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				MemoryStream stream = new MemoryStream();
				bF.Serialize(stream, this);
				stream.Flush();
				stream.Position = 0;
				return (ResultTemplate)bF.Deserialize(stream);
			}

			#endregion
		}



		#endregion
		#endregion

		#region property
		public ResultList CheckResult
		{
			get{return _checkResult;}
			}
		#endregion

		#region Object methods
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(base.ToString());
			sb.Append(Environment.NewLine);
			if(_checkResult != null)
			{
				sb.Append(_checkResult.ToString());
			}
			return sb.ToString();
		}
		#endregion

		public XmlNode GetXml(XmlDocument d)
		{
			// With no check result the root element is written empty.
			XmlNode ret = d.CreateElement(TSTBranchCheck.XML_ROOT);
			if(_checkResult != null)
				ret.AppendChild(_checkResult.GetXml(d));
			
			return ret;
		}

	}
	/// <summary>
	/// Holds TSTBranchCheck items; each search method casts every element in turn and throws on any
	/// other type.
	/// </summary>
	[Serializable]
	public class TSTBranchCheckList : ArrayList
	{
		/// <summary>
		/// filter for level
		/// </summary>
		/// <param name="pLevel"></param>
		/// <returns></returns>
		public ArrayList FilterByLevel(TSTBranch.LevelEnum pLevel)
		{
			ArrayList ret = new ArrayList();
			foreach(TSTBranchCheck item in this)
			{
				if(item.Level == pLevel)
					ret.Add(item);
			}
			return ret;
		}

		
		/// <summary>
		/// search for a theme by id
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		public TSTBranchCheck SearchTheme(string pId)
		{
			TSTBranchCheck ret = null;
			foreach(TSTBranchCheck item in this)
			{
				// Returns the first theme match only; later entries with the same id are never
				// returned.
				if(item.Level == TSTBranch.LevelEnum.theme && item.ThemeId == pId)
				{
					ret = item;
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// search for a subject by id
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		public TSTBranchCheck SearchSubject(string pId)
		{
			TSTBranchCheck ret = null;
			foreach(TSTBranchCheck item in this)
			{
				// Returns the first subject match only; later entries with the same id are never
				// returned.
				if(item.Level == TSTBranch.LevelEnum.subject && item.SubjectId == pId)
				{
					ret = item;
					break;
				}
			}

			return ret;
		}
		/// <summary>
		/// search for template by name
		/// </summary>
		/// <param name="pName"></param>
		/// <returns></returns>
		public TSTBranchCheck SearchTemplate(string pName)
		{
			TSTBranchCheck ret = null;
			foreach(TSTBranchCheck item in this)
			{
				// Returns the first template match only, compared by name with ordinal string
				// equality.
				if(item.Level == TSTBranch.LevelEnum.template && item.TemplateName == pName)
				{
					ret = item;
					break;
				}
			}

			return ret;
		}
	}
}
