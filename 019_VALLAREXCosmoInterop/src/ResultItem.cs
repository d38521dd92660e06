using System;
using System.Collections;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Provides a generic type to store method results.
	/// </summary>
	/// <remarks>
	/// A ResultItem should be used in methods to return an object that can store the result
	/// of a method invocation including various details about the results that may have occured
	/// during the invocation.
	/// </remarks>
	[Serializable()]
	public class ResultItem : ResultItemBase, IResultTree
	{
		private const string KEY_MESSAGE = "Message";
		private const string KEY_WARNING = "Warning";
		private const string KEY_ID = "Id";
		private const string KEY_DATA = "Data";
		public const string KEY_TYPE = "Type";

		public const string IDKEY_PRATICA = "_idpratica";
		public const string IDKEY_ATTIVITA = "_idattivita";
		public const string IDKEY_DATAINIZIO = "_datainizio";
		public const string IDKEY_DATAFINE = "_datafine";
		public const string IDKEY_LAVORO = "_idlavoro";
		public const string IDKEY_TEMPLATEID = "_templateid";
		public const string IDKEY_TEMPLATENAME = "_templatename";
		public const string IDKEY_ACTIVITYIDLIST = "_activityIdList";
		public const string IDKEY_TASKIDLIST = "_taskIdList";

		public const string RESDETAIL_USER = "_user";
		public const string RESDETAIL_DATABASE = "_db";
		public const string IDKEY_MOVIMENTO = "_idmovimento";

		public const string DATAKEY_COUNT = "_count";

		public const string KEY_EXCEPTION = "Exception";

		public const string KEY_ROOTLIST = "Root";

		public const string DESCKEY_RESULT = "Result";
		public const string DESCKEY_MESSAGE = "Message";
		public const string DESCKEY_WARNING = "Warning";
		public const string DESCKEY_RESULTCODE = "Code";

		private ResultItemList _list = new ResultItemList();
		private string _message = null;
		private string _key =   null;
		private Exception _exception = null;

		private string _type = null;
		protected string _description = null;

		/// <summary>
		/// Eccezione serializzata come stringa.
		/// </summary>
		private string _exception2String = null;

		/// <summary>
		/// Warning result details.
		/// </summary>
		public ArrayList Warnings = new ArrayList();
		/// <summary>
		/// Ids associated to a result.
		/// </summary>
		public Hashtable Id = new Hashtable(0,(float)1.0);
		/// <summary>
		/// User definable additional information.
		/// </summary>
		public Hashtable Data = new Hashtable(0,(float)1.0);
		/// <summary>
		/// List of error codes.
		/// </summary>
		public ListInt ErrCodeList = new ListInt();
		/// <summary>
		/// List of keys in Data.
		/// </summary>
		/// <remarks>Attention ! It represents a list of keys added to Data not an overall list keys in Data.</remarks>
		public ArrayList DataKeyList = new ArrayList();

		/// <summary>
		/// ResultItem represent the result of a method invocation.
		/// </summary>
		public ResultItem ()
		{
		}
		/// <summary>
		/// ResultItem represent the result of a method invocation.
		/// </summary>
		/// <param name="pKey">Key result method identification.</param>
		public ResultItem (string pKey)
		{
			// The key becomes the XML element name in GetXml, so it must be a valid XML name; null
			// falls back to "ResultItem".
			this.Key = pKey;
		}

		/// <summary>
		/// tipo del ResultItem. Serve per filtrare.
		/// </summary>
		public string Type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		/// <summary>
		/// Detailed message that describes result.
		/// </summary>
		public string Message
		{
			get
			{
				return this._message;
			}
			set
			{
				this._message = value;
			}
		}
		public string	Description
		{
			get
			{
				return this._description;
			}
			set
			{
				this._description = value;
			}
		}
		/// <summary>
		/// Key of method result.
		/// </summary>
		public string Key
		{
			get
			{
				return this._key;
			}
			set
			{
				this._key = value;
			}
		}
		/// <summary>
		/// Exception that may have occured.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return this._exception;
			}
			set
			{
				this._exception = value;
			}
		}
		/// <summary>
		/// Ids associated to a result <seealso cref="Id"/>. 
		/// </summary>
		/// <remarks>Ids must not be Null.</remarks>
		public Hashtable IdList
		{
			get
			{
				return this.Id;
			}
			set
			{
				this.Id = value;
			}
		}
		/// <summary>
		/// List of results nested results.<seealso cref="ResultItemList"/>
		/// </summary>
		public ResultItemList List
		{
			get
			{
				return this._list;
			}
			set
			{
				this._list = value;
			}
		}

		/// <summary>
		/// Creates a ResultItem from an XmlNode.
		/// </summary>
		/// <param name="pNode">Node to incapsulate as ResultItem.</param>
		/// <returns>ResultItem corresponding to the node.</returns>
		/// <remarks>
		/// This method may work along with GetXml, and copies Key, Message,
		/// Warnings and Id from the original ResultItem. No other elements
		/// are copied.
		/// </remarks>
		public static ResultItem BuildFromXml (XmlNode pNode)
		{
			ResultItem ret = null;
			if (pNode != null)
			{
				ret = new ResultItem();
				// FillFromXml recurses through BuildFromXml for every child element that is not
				// Warning, Id or Data, so nesting depth follows the XML depth.
				ResultItem.FillFromXml (ret, pNode);
			}
			return ret;
		}	// BuildFromXml (pNode)

		/// <summary>
		/// Builds a resultItem from an xml node.
		/// </summary>
		public static void FillFromXml (ResultItem result, XmlNode pNode)
		{
			if (pNode != null)
			{
				XmlAttribute  wAttr;
				// The element name is taken as the key, matching GetXml, which writes the key as
				// the element name.
				result.Key = pNode.Name;

				wAttr = pNode.Attributes[ResultItem.KEY_TYPE];
				if (wAttr != null)
					result.Type = wAttr.Value;

				// FromXml runs before Message, Warning, Id and Data are read, so base-class
				// attributes are restored first.
				result.FromXml(pNode);

				wAttr = pNode.Attributes [ResultItem.KEY_MESSAGE];
				if (wAttr != null)
				{
					result.Message = wAttr.Value;
				}
				foreach (XmlNode wNode in pNode.ChildNodes)
				{
					if (wNode.Name == ResultItem.KEY_WARNING)
					{
						foreach (XmlNode wNodeWarning in wNode.ChildNodes)
						{
							// Each warning child's inner text is added, matching the text nodes
							// written by ToXmlWarnings.
							result.Warnings.Add (wNodeWarning.InnerText);
						}
					}
					else if (wNode.Name == ResultItem.KEY_ID)
					{
						foreach (XmlNode wNodeKey in wNode.ChildNodes)
						{
							// Hashtable.Add throws on a duplicate key, so two Id children with the
							// same name make the whole parse fail, and only Id values written as
							// child nodes (nodeInIdNode) are read back.
							result.Id.Add (wNodeKey.Name, wNodeKey.InnerText);
						}
					}
					else if (wNode.Name == ResultItem.KEY_DATA)
					{
						foreach (XmlNode wNodeData in wNode.ChildNodes)
						{
							// Values come back as strings, so a collection written as numbered
							// "value" elements returns as the concatenated inner text, usually
							// empty.
							result.Data.Add (wNodeData.Name, wNodeData.InnerText);
						}
					}
					else
					{
						// Ricorsione: vado ad incapsulare tutto in ResultItem.
						result.List.Add (ResultItem.BuildFromXml(wNode));
					}
				}
			}
		}	// FillFromXml (pNode)

		/// <summary>
		/// Gets all ResultItem with Result == Error.
		/// </summary>
		/// <remarks>
		/// This method collects all child errors DFS.
		/// </remarks>
		/// <returns>A collection of all ResultItems with Error == Result.</returns>
		public ArrayList GetErrorItems ()
		{
			ArrayList wErrorList = new ArrayList();
			// Any result other than success counts, so warnings are collected here as well as
			// errors.
			if (_result != ResultCodeEnum.success)
			{
				wErrorList.Add (this	);
			}
			foreach (Object wList in this.List)
			{
				if (wList is ResultItem)
				{
					wErrorList.AddRange (((ResultItem)wList ).GetErrorItems());
				}
				// Lists contained in lists.
				else if (wList is ResultItemList)
				{
					// Nested ResultItemList entries are searched too, so the list may hold both
					// items and lists.
					wErrorList.AddRange (((ResultItemList)wList ).GetErrorItems());
				}
			}
			return wErrorList;
		}



		/// <summary>
		/// Copies Hashtable content to Data.
		/// </summary>
		/// <param name="h">Content to copy.</param>
		public void DataCopy (Hashtable h)
		{
			if (h != null)
			{
				foreach (Object key in h.Keys)
				{
					// Keys are turned to strings and null values are dropped, because DataSet
					// removes the key and skips the add when the value is null.
					this.DataSet(key.ToString(), h [key]);
				}
			}
		}	// DataCopy

		/// <summary>
		/// Retrieves an element from Data.
		/// </summary>
		/// <param name="pKey">Element key to retrieve.</param>
		/// <returns>Element corresponding to key, null if no such key is present.</returns>
		public Object DataGet(string pKey)
		{
			if (this.Data.ContainsKey(pKey))
			{
				return Data [pKey];
			}
			else
			{
				return null;
			}
		}	// DataGet
		/// <summary>
		/// Adds an element to Data.
		/// </summary>
		/// <param name="pKey">Data element key.</param>
		/// <param name="pValue">Data element value.</param>
		/// <remarks>The method deletes element with the same key if it already exists. If value is null nothing is added.</remarks>
		public void DataSet (string pKey, Object pValue)
		{
			// Remove first so that Add never throws on an existing key; setting null therefore
			// deletes the entry.
			Data.Remove (pKey);
			if (pValue != null)
			{
				Data.Add (pKey, pValue);
			}
		}	// DataSet

		/// <summary>
		/// Retrieves an element from IdList.
		/// </summary>
		/// <param name="pKey">Id element key to retrieve.</param>
		/// <returns>Element corresponding to key, null if no such key is present.</returns>
		public Object IdGet(string pKey)
		{
			if (this.IdList.ContainsKey(pKey))
			{
				return IdList [pKey];
			}
			else
			{
				return null;
			}
		}	// IdGet

		/// <summary>
		/// Adds an element to IdList.
		/// </summary>
		/// <param name="pKey">Id element key.</param>
		/// <param name="pValue">Id element value.</param>
		/// <remarks>The method deletes element with the same key if it already exists. If value is null nothing is added.</remarks>
		public void IdSet (string pKey, Object pValue)
		{
			IdList.Remove (pKey);
			if (pValue != null)
			{
				IdList.Add (pKey, pValue);
			}
		}	// IdSet

		/// <summary>
		/// Result of the whole tree (this node + child tree list)
		/// </summary>
		public new ResultCodeEnum GlobalResult
		{
			get
			{
				// The node's own result is combined with the worst result of the subtree.
				return ResultItemBase.SetResult(_result, SubTreeResult);
			}
		}

		/// <summary>
		/// Result of children
		/// </summary>
		public ResultCodeEnum SubTreeResult
		{
			get
			{
				return List.SubTreeResult;
			}
		}
		/// <summary>
		/// Finds all ResultItems with Key in tree, Depth First. 
		/// </summary>
		/// <param name="pKey">key to search for.</param>
		/// <returns>A list of ResultItems with the given key.</returns>
		/// <remarks>
		/// Searching for roots (ResultItem.Key_Root) returns the same
		/// list as the method ResultItemList.FlatList() or setting  
		/// pRemoveRootNode in ResultItem.GetErrorList.
		/// </remarks>
		public ArrayList FindResult(string pKey)
		{
			ArrayList wList = new ArrayList();
			if (this.Key == pKey)
			{
				wList.Add (this);
			}
			// Every list entry is cast to ResultItem, so a nested ResultItemList here throws
			// InvalidCastException, unlike GetErrorItems.
			foreach (ResultItem wRes in this.List)
			{
				wList.AddRange (wRes.FindResult (pKey));
			}
			return wList;
		}	// FindResult

		// metodo per la ricerca i unresult per
		//la chiave pIdKey (_idmodellolavoro per esempio)
		// il valore di pIdValue e se pCompare (es: <) con isEqual
		public ArrayList FindResultByIdKey(string pIdKey, object pIdValue, IsEqualDelegate isEqual)
		{
			ArrayList wList = new ArrayList();
			// The stored Id value is passed first and the searched value second, so an ordering
			// delegate such as "less than" compares stored against searched.
			if (this.IdList.ContainsKey(pIdKey) && isEqual(this.IdList[pIdKey], pIdValue) )
			{
				wList.Add (this);
			}
			foreach (ResultItem wRes in this.List)
			{
				wList.AddRange (wRes.FindResultByIdKey (pIdKey, pIdValue, isEqual));
			}
			return wList;
		}	// FindResultByIdKey

		public ArrayList FindResultByIdKey(string pIdKey, string pIdValue)
		{
			ArrayList wList = new ArrayList();
			// The comparison is on ToString of the stored value, so an int 5 matches "5"; a null
			// stored value throws NullReferenceException.
			if (this.IdList.ContainsKey(pIdKey) && this.IdList[pIdKey].ToString() == pIdValue )
			{
				wList.Add (this);
			}
			foreach (ResultItem wRes in this.List)
			{
				wList.AddRange (wRes.FindResultByIdKey (pIdKey, pIdValue));
			}
			return wList;
		}	// FindResultByIdKey

		/// <summary>
		/// Gets ResultItem struture as an xml node.
		/// </summary>
		/// <param name="pDoc">Xml document object.</param>
		/// <returns>Xml node corresponding to the ResultItem.</returns>
		public virtual XmlNode GetXml(XmlDocument pDoc)
		{
			return GetXml(pDoc, new GetXmlParams());
		}

		/// <summary>
		/// Gets ResultItem struture as an xml node.
		/// </summary>
		/// <param name="pDoc">Xml document object.</param>
		/// <param name="pGetXmlParams">Serialization options.</param>
		/// <returns>Xml node corresponding to the ResultItem.</returns>
		public virtual XmlNode GetXml(XmlDocument pDoc, GetXmlParams pGetXmlParams)
		{
			// Gestione elemento xml principale
			XmlNode docroot = null;

			if (this.Key != null)
				docroot = pDoc.CreateElement (this.Key);
			else
				docroot = pDoc.CreateElement ("ResultItem");
			XmlAttribute xmlAttr;

			// The Type attribute is written only when not empty, so an empty Type comes back as
			// null after FillFromXml.
			if (!string.IsNullOrEmpty(this.Type))
			{
				xmlAttr = pDoc.CreateAttribute (ResultItem.KEY_TYPE);
				xmlAttr.Value = this.Type;
				docroot.Attributes.Append(xmlAttr);
			}

			// Base-class content is written before Message and children, mirroring the read order
			// in FillFromXml.
			this.ToXml(pDoc, docroot);

			// Messaggio
			if (this.Message != null)
			{
				ResultItem.ToXmlMessage (pDoc, docroot, this.Message);
			}

			// Warning
			if (this.Warnings.Count > 0)
			{
				ResultItem.ToXmlWarnings (pDoc, docroot, this.Warnings);
			}

			// Id
			if (this.Id.Count > 0)
			{
				// In attributeInRootNode mode the Id element is never added; attributes go
				// straight on the root and may clash with Type or Message of the same name.
				bool addNode = true;
				XmlElement elId = pDoc.CreateElement (ResultItem.KEY_ID);
				foreach (Object k in this.Id.Keys)
				{
					object wValue = Id [k];
					string wValueString = null;
					if (wValue != null)
						wValueString = wValue.ToString();
					else
						wValueString = "null";
					
					//salvo l'Id con la fomattazione attribute appropriata
					//se settato
					if (pGetXmlParams.IdDisplayMode == GetXmlParams.IdDisplayModeEnum.attributeInIdNode
						|| pGetXmlParams.IdDisplayMode == GetXmlParams.IdDisplayModeEnum.attributeInRootNode
						)
					{
						//creo un nuovo attribute in id
						XmlAttribute xidAttr = pDoc.CreateAttribute (k.ToString());
						xidAttr.Value = wValueString;
						
						//in base alla modalità dell'attributo lo metto sotto id o nella root
						//sempre che sotto id non ci siano nodi
						if (pGetXmlParams.IdDisplayMode == GetXmlParams.IdDisplayModeEnum.attributeInIdNode)
							elId.Attributes.Append(xidAttr);
						else
						{
							docroot.Attributes.Append(xidAttr);
							//salvo che non dovro salvare poi il nodo ID
							//dal momento che ho messo gli attribute nella root
							addNode = false;
						}

					}
					else
					{
						XmlNode elIdDet = pDoc.CreateElement (k.ToString());
						//Ho tolto la gestione di tipi forzati numerici perchè sembra
						//esserci un baco del parser .net. Sostituisco i tipi ora formattati come numerici
						//con xsd:string
						elIdDet.AppendChild (pDoc.CreateTextNode (wValueString));
						elId.AppendChild (elIdDet);
					}
				}
				//Aggiungo solo se cmq se non ci sono attributi inseriti nella root
				if (addNode)
					docroot.AppendChild (elId);
			}

			
			// Data
			if (this.Data.Count > 0)
			{
				XmlElement elData = pDoc.CreateElement (ResultItem.KEY_DATA);
				foreach (Object k in Data.Keys)
				{
					bool wIsAddingNode = true;
					Object v = Data [k];
					XmlNode elDataDet = pDoc.CreateElement (k.ToString());
					if (v != null)
					{
						if (v is IResultTrace)
						{
							elDataDet.AppendChild (((IResultTrace)v ).GetXml(pDoc));
						}
						else if (v is ICollection)
						{
							// Add detail of "simple" collections.
							ICollection wColl  = (ICollection)v;
							if (wColl.Count > 0)
							{
								// Elements are named value1, value2, ... in collection order; a
								// null element throws on ToString.
								int i = 1;
								foreach (Object o in wColl)
								{
									XmlNode wColEl = pDoc.CreateElement ("value" + i.ToString());
									i++;
									XmlAttribute wSpecialAttr = pDoc.CreateAttribute ("value");
									wSpecialAttr.Value = o.ToString();
									wColEl.Attributes.Append (wSpecialAttr);
									elDataDet.AppendChild (wColEl);
								}
							}
							else if (!pGetXmlParams.DataAddVoidCollection)
								wIsAddingNode = false;
						}
						else
						{
							elDataDet.AppendChild (pDoc.CreateTextNode (v.ToString()));
						}
					}
					else
					{
						elDataDet.AppendChild (pDoc.CreateTextNode ("null"));
					}

					// Aggiunta del singolo elemento seocndo le eccezioni prestabilite.
					if (wIsAddingNode)
						elData.AppendChild (elDataDet);
				}
				// The Data element is skipped when every entry was dropped, e.g. only empty
				// collections with DataAddVoidCollection false.
				if (elData.ChildNodes.Count > 0)
					docroot.AppendChild (elData);
			}

			// Elenco sotto-ResultItem
			foreach (ResultItem r in List)
			{
				if (r != null)
				{
					docroot.AppendChild (r.GetXml(pDoc, pGetXmlParams));
				}
			}

			return docroot;
		}	// GetXml (doc)

		// Ho staccato i metodi per generare l'XML in maniera da poterli utilizzare separatamente.
		public static void ToXmlMessage (XmlDocument pDoc, XmlNode docroot, string message)
		{
			XmlAttribute messageAttr = pDoc.CreateAttribute ("Message");
			messageAttr.Value = message;
			docroot.Attributes.Append(messageAttr);
		}

		public static void ToXmlWarnings (XmlDocument pDoc, XmlNode docroot, ArrayList warnings)
		{
			XmlElement wWarningsEl = pDoc.CreateElement ("Warning");
			int wCurrNode = 1;
			foreach (Object w in warnings)
			{
				// Warning children are named w1, w2, ... in list order; a null warning throws on
				// ToString.
				XmlNode wWarn = pDoc.CreateElement ("w" + wCurrNode.ToString());
				wWarn.AppendChild (pDoc.CreateTextNode (w.ToString()));
				wWarningsEl.AppendChild (wWarn);
				wCurrNode ++;
			}
			docroot.AppendChild (wWarningsEl);
		}

		/// <summary>
		/// Puts a list of error strings into an ArrayList.
		/// </summary>
		/// <param name="pAddWarnings">Flag to enable or not gets into the result tree.</param>
		/// <returns>Error list.</returns>
		public ArrayList GetErrors (bool pAddWarnings)
		{
			ArrayList wRetValue = new ArrayList();
			// Nothing is collected below a success node: children and traces are searched only
			// when this node itself is an error, or a warning with pAddWarnings set.
			if (this.Result == ResultCodeEnum.error  || (pAddWarnings && this.Result == ResultCodeEnum.warning))
			{
				// se ho il Key lo metto nell'output.
				if (!string.IsNullOrEmpty(this.Key))
				{
					wRetValue.Add ("Key= " + Key);
				}
				if (this._resultCode.HasValue)
					wRetValue.Add("Code= " + _resultCode.Get());
				if (!String.IsNullOrEmpty(this.Message))
				{
					wRetValue.Add ("Message = " + this.Message);
				}

				if (this.Exception != null)
				{
					wRetValue.Add ("Exception = " + this.Exception.ToString());
				}
				else if (!String.IsNullOrEmpty(this.Exception2String))
				{
					wRetValue.Add ("Exception = " + this.Exception2String);
				}

				if (pAddWarnings && Warnings.Count > 0)
				{
					for (int i = 0; i < this.Warnings.Count; i++)
					{
						if (Warnings [i] != null)
						{
							wRetValue.Add (Warnings [i].ToString());
						}
					}
				}

				if (Id.Count > 0)
				{
					foreach (Object wKey in Id.Keys)
					{
						Object v = Id [wKey];
						string d = v != null?v.ToString():string.Empty;
						wRetValue.Add (wKey.ToString() + ":" + d);
					}
				}

				foreach (ResultItem r in List)
				{
					if (r != null)
					{
						wRetValue.AddRange (r.GetErrors(pAddWarnings));
					}
				}

				// Ricerca anche su sotto-Trace.
				foreach (Object v in Data.Values)
				{
					if (v is IResultTrace)
					{
						wRetValue.AddRange (((IResultTrace)v).GetErrors(pAddWarnings));
					}
				}
			}

			return wRetValue;
		}	// GetErrors

		/// <summary>
		/// method SetResult
		/// </summary>
		/// <param name="pResultItem">Result to update.</param>
		/// <param name="pIResultList">Results to combine.</param>
		public static void SetResult (IResult pResultItem, ICollection pIResultList)
		{
			// Results only get worse: error overrides everything and warning replaces only
			// success; an empty list leaves the result as it was.
			foreach (IResult wItem in pIResultList)
			{
				if (wItem.Result == ResultCodeEnum.error)
				{
					pResultItem.Result = ResultCodeEnum.error;
				}
				else if (wItem.Result == ResultCodeEnum.warning 
					&& pResultItem.Result == ResultCodeEnum.success)
				{
					pResultItem.Result = ResultCodeEnum.warning;
				}
			}
		}	// SetResult

		public void SetResultEx (IResult pResultItem)
		{
			// The result is combined through ResultItemBase.SetResult, while ResultCode is
			// replaced outright, even by an empty code.
			ResultItemBase.SetResult(this, pResultItem.Result);
			this.ResultCode = pResultItem.ResultCode;
		}

		/// <summary>
		/// serve per serializzare l'eccezione per renderla leggibile fuori dal servizio'
		/// </summary>
		public string Exception2String
		{
			get	{return this._exception2String;}
			set	{this._exception2String = value;}
		}

		/// <summary>
		/// Librerie di conversione tra long e DateTime stile .NET ed ActiveX
		/// </summary>
		public static DateTime? GetDateTime (long pValue)
		{
			// Zero, negative values and DateTime.MinValue ticks all map to null; SetDateTime maps
			// null back to 0, so the pair round-trips.
			if (pValue > 0  &&  pValue != DateTime.MinValue.Ticks)
				return new DateTime (pValue);
			else
				return null;
		}	// GetDateTime

		public static long SetDateTime(DateTime? pValue)
		{
			if (pValue != null)
				return ((DateTime)pValue).Ticks;
			else
				return 0;
		}	// SetDateTime


		//---------------------------------------------------------------------
		// Metodi statici di utilità'.
		//---------------------------------------------------------------------

		/// <summary>
		/// Aggiunge una stringa in coda ad una esistente.
		/// </summary>
		/// <returns>La stringa di partenza se il parametro da aggiungere è vuoto, altrimenti aggiunge con un * in mezzo alle stringhe.</returns>
		public static string CombineMessage (string pCurrent, string pPartToAdd)
		{
			if (!string.IsNullOrEmpty(pPartToAdd))
			{
				// Example: "A" and "B" give "A *B"; an empty part leaves the current text
				// unchanged.
				if (!string.IsNullOrEmpty(pCurrent))
					return pCurrent + " *" + pPartToAdd;
				else
					return pPartToAdd;
			}
			else
				return pCurrent;
		}	// CombineMessage

		#region GetXmlParams

		/// <summary>
		/// Classe che serve per definire i parametri in input al GetXml, per la configurazione di alcuni particolari della serializzazione della Result.
		/// </summary>
		[Serializable()]
		public class GetXmlParams
		{
			public IdDisplayModeEnum IdDisplayMode;
			/// <summary>
			/// Defaults to true, so empty collections in Data are written unless this is turned
			/// off.
			/// </summary>
			public bool DataAddVoidCollection = true;

			#region Constructors

			public GetXmlParams()
				: this (IdDisplayModeEnum.nodeInIdNode)
			{}

			public GetXmlParams (IdDisplayModeEnum pIdDisplayMode)
				: this (pIdDisplayMode, true)
			{}

			public GetXmlParams (IdDisplayModeEnum pIdDisplayMode, bool pDataAddVoidCollection)
			{
				this.IdDisplayMode = pIdDisplayMode;
				this.DataAddVoidCollection = pDataAddVoidCollection;
			}

			#endregion

			#region enum

			/// <summary>
			/// Modalità della visualizzazione dei nodi Id all'interno dell'XML.
			/// </summary>
			public enum IdDisplayModeEnum
			{
				/// <summary>
				/// forzare il tipo dei dati dell'ID (Tipo xsd:string)
				/// e avere quindi una serializzazione più rigida.
				/// </summary>
				nodeInIdNode = 0,
				
				/// <summary>
				/// Visualizza il nodo Id con tutte le chiavi,
				/// dove i valori sono in funzione del tipo
				/// </summary>
				attributeInIdNode,
				
				/// <summary>
				/// Visualizza le chive non più nel nodo Id, ma
				/// come attributi del nodo che le contiene (nodo root)
				/// in Interop.COSMO sono dunque percepite come Attributes
				/// </summary>
				attributeInRootNode
			}	// IdDisplayModeEnum

			#endregion
		}	// class GetXmlParams

		#endregion

		/// <summary>
		/// Confronto tra due valori di Id.
		/// </summary>
		public delegate bool IsEqualDelegate(object v1, object v2);
	} // class ResultItem
}
