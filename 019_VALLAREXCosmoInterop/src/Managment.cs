/*
 * Holds per-language text and per-language document entries, and the records that carry them when
 * checking an import. List4Language maps a language key to a string. List4LanguageAllegati maps a
 * key to a DocInstance and adds one Usage number. GroupList4Language maps a group key to a
 * List4LanguageAllegati, so the three nest from inner to outer. Each of the three dictionaries can
 * write itself to an XmlNode and read back from one, with dictionary keys becoming XML attribute
 * or element names. The CheckImport classes bundle ids, bookmarks and List4Language descriptions,
 * and their Clone methods build new description dictionaries rather than sharing them.
 */
using System;
using System.Collections;
using VALLAREX.DataAccess;
using VALLAREX.DataAccess.Globalization;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Dictionary from a language key to its text, with custom binary serialization. GetObjectData
	/// stores each value under its own key name and the list of keys under the name "#$#". The
	/// protected constructor reads that list first to learn which named values to fetch.
	/// </summary>
	[Serializable]
	public class List4Language : Dictionary<string, string>
	{
		public List4Language()
		{
		}

		/// <summary>
		/// Rebuilds the entries from the key list and does not call the base dictionary's
		/// serialization constructor, so the entries come only from what GetObjectData wrote. For
		/// keys {"en","it"} it reads "#$#" as ["en","it"], then adds GetString("en") and
		/// GetString("it").
		/// </summary>
		protected List4Language( SerializationInfo info, StreamingContext context )
		{
			ArrayList aKeys = ( ArrayList ) info.GetValue("#$#",typeof(ArrayList));
			foreach( String aKey in aKeys )
			{
				Add( aKey, info.GetString( aKey ) );
			}
		}	

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ArrayList aKeys = new ArrayList();
			foreach( string aKey in Keys )
			{
				info.AddValue( aKey, this[ aKey ] );
				aKeys.Add( aKey );
			}
			// The key list is stored under a fixed name so the deserializing constructor can
			// enumerate the value names it must read.
			info.AddValue("#$#",aKeys);
		}

		public const string XML_ROOT = "Value";
		public const string XML_LANGS = "Languages";
		/// <summary>
		/// A null source gives an empty instance; otherwise each pair is copied. No duplicate key
		/// can arise, because the source is itself a dictionary.
		/// </summary>
		public List4Language( Dictionary<string, string> pData )
		{
			if ( pData != null )
			{
				foreach( string aKey in pData.Keys )
				{
					this.Add( aKey, pData[ aKey ] );
				}
			}		
		}

		/// <summary>
		/// Copies the entries into a plain Dictionary that does not share storage with this
		/// instance.
		/// </summary>
		public Dictionary<string, string> GetDictionary()
		{
			Dictionary<string, string> aDictionary = new Dictionary<string,string>();
			foreach( Object aKey in this.Keys )
			{
				if ( aKey is string )
				{
					string aNewKey = (string) aKey;
					if ( this[ aNewKey ] == null || this[ aNewKey ] != null )
					{
						aDictionary.Add( (string) aKey, this[ aNewKey ] );
					}
				}
			}
			return aDictionary;
		}

		/// <summary>
		/// Copies the entries into a non-generic Hashtable, the shape the Hashtable overload of
		/// GetDefaultDesc accepts.
		/// </summary>
		public Hashtable ToHashtable()
		{
			Hashtable aHashtable = new Hashtable();
			foreach(string aKey in this.Keys)
			{
				aHashtable.Add( aKey, this[ aKey ] );
			}
			return aHashtable;
		}

		public System.Xml.XmlNode GetXml(System.Xml.XmlDocument pDoc)
		{
			return GetXml(pDoc, XML_ROOT);
		}
		/// <summary>
		/// Each key becomes an attribute name on one element named pName, so keys must be valid XML
		/// names. For {"en":"Pump"} and the default name this yields &lt;Value en="Pump" /&gt;.
		/// </summary>
		public System.Xml.XmlNode GetXml(System.Xml.XmlDocument pDoc, String pName)
		{
			System.Xml.XmlNode aNode = pDoc.CreateElement(pName);

			System.Xml.XmlAttribute aAttrib;
			foreach (string aKey in this.Keys)
			{
				aAttrib = pDoc.CreateAttribute(aKey);
				aAttrib.Value =  this[aKey];
				aNode.Attributes.Append(aAttrib);
			}

			return aNode;
		}


		/// <summary>
		/// Instance method that ignores this object's contents and returns a new instance filled
		/// from the node's attributes, name to value. A null node gives null rather than an empty
		/// list. It reverses GetXml, but the element name is not checked.
		/// </summary>
		public List4Language BuildFromXml(System.Xml.XmlNode pNode)
		{
            List4Language aRes = null;
			if (pNode != null)
			{
                aRes = new List4Language();

				foreach (System.Xml.XmlAttribute aAttrib in pNode.Attributes)
				{
					aRes.Add(aAttrib.Name, aAttrib.Value);
				}
			}

			return aRes;
		}

		/// <summary>
		/// Copies each pair into a new instance; strings are immutable, so edits to either
		/// dictionary stay separate.
		/// </summary>
		public List4Language Clone()
		{
			List4Language aRes = new List4Language();
			foreach( string key in this.Keys ) 
				aRes.Add( key, this[key] );
			return aRes;
		}

		/// <summary>
		/// Copies the Hashtable into a string dictionary and defers to the other overload. Each
		/// value is cast to string, so a non-string value throws. A null or empty table returns
		/// null without reading pProductLanguagesInfo.
		/// </summary>
		static public string GetDefaultDesc( ProductLanguagesInfo pProductLanguagesInfo, Hashtable pDesc )
		{
			string aGetDesc = null;
			if ( pDesc != null && pDesc.Count > 0 )
			{
				Dictionary<string, string> aDict = new Dictionary<string,string>();
				foreach( string aKey in pDesc.Keys )
				{
					aDict.Add( aKey, (string) pDesc[ aKey ] );
				}

				return GetDefaultDesc(pProductLanguagesInfo, aDict);
			}

			return aGetDesc;
		}

		/// <summary>
		/// Returns the text for the product's default language when present; otherwise the value of
		/// whichever key enumeration yields first; and null for a null or empty dictionary. With
		/// {"en":"Pump","it":"Pompa"}, default "it" gives "Pompa", while default "fr" falls through
		/// to the first enumerated entry.
		/// </summary>
		static public string GetDefaultDesc( ProductLanguagesInfo pProductLanguagesInfo, Dictionary<string,string> pDesc )
		{
			string aGetDesc = null;
			if ( pDesc != null && pDesc.Count > 0 )
			{
				if ( pDesc.ContainsKey( pProductLanguagesInfo.DefaultLanguage ) )
					aGetDesc = pDesc[ pProductLanguagesInfo.DefaultLanguage ];
				else
				{
					foreach( string aLang in pDesc.Keys )
					{
						aGetDesc = pDesc[ aLang ];
						break;
					}
				}
			}
			return aGetDesc;
		}

	}


	/// <summary>
	/// Maps a key, written as an element name under Languages, to a DocInstance, and carries one
	/// Usage number for the whole set.
	/// </summary>
	[Serializable]
	public class List4LanguageAllegati : Dictionary<String,List4LanguageAllegati.DocInstance>
	{
		/// <summary>
		/// Record for one document entry. The three-id constructor sets only the ids, leaving
		/// LanguageId, Usage, Group and DocNameList at their defaults.
		/// </summary>
		public class DocInstance
		{
			public string	LanguageId;
			public int		Usage;
			public int? 	Group;
			public string	DocNameList;
			public int?		ModelloId;
			public int?	    AttivitaId;
			public int?	    LavoroId;
			public DocInstance()
			{
			}

			public DocInstance(int pModelloId, int? pAttivitaId, int? pLavoroId)
			{
				AttivitaId		= pAttivitaId;
				ModelloId		= pModelloId;
				LavoroId		= pLavoroId;
			}

			public System.Xml.XmlNode GetXml(System.Xml.XmlDocument pDoc, String pName)
			{
				return pDoc.CreateElement(pName);
			}

			public static List4LanguageAllegati.DocInstance BuildFromXml(System.Xml.XmlNode pNode)
			{
				DocInstance aRes = new DocInstance();

				return aRes;
			}
			/// <summary>
			/// Copies all seven fields, field by field, into a new instance.
			/// </summary>
			public List4LanguageAllegati.DocInstance Clone()
			{
				return new List4LanguageAllegati.DocInstance() { LanguageId = this.LanguageId, Usage = this.Usage, Group = this.Group, DocNameList = this.DocNameList, ModelloId = this.ModelloId, AttivitaId = this.AttivitaId, LavoroId = this.LavoroId };
			}

		}

		public const string XML_ROOT  = "Value";
		public const string XML_USAGE = "Usage";
		public const string XML_LANGS = "Languages";

		public int	_usage = 0;
		public int Usage
		{
			get{ return _usage; }
			set{ _usage = value; }
		}

		public System.Xml.XmlNode GetXml(System.Xml.XmlDocument pDoc)
		{
			return GetXml(pDoc, XML_ROOT);
		}

		/// <summary>
		/// Produces an element named pName carrying a Usage attribute and a single Languages child
		/// that holds one element per key. BuildFromXml relies on Languages being the first child.
		/// </summary>
		public System.Xml.XmlNode GetXml(System.Xml.XmlDocument pDoc, String pName)
		{
			System.Xml.XmlNode aNode = pDoc.CreateElement(pName);

			System.Xml.XmlAttribute aAttrib;
			aAttrib = pDoc.CreateAttribute(XML_USAGE);
			aAttrib.Value =  _usage.ToString();
			aNode.Attributes.Append(aAttrib);

			System.Xml.XmlNode aNodeLangs = pDoc.CreateElement(XML_LANGS);
			aNode.AppendChild(aNodeLangs);
			foreach (string aKey in this.Keys)
			{
				aNodeLangs.AppendChild( this[aKey].GetXml(pDoc, aKey) );
			}

			return aNode;
		}



		/// <summary>
		/// Reads Usage with int.Parse, so the node must carry a Usage attribute holding an integer
		/// or the call throws. A null node gives null.
		/// </summary>
		public static List4LanguageAllegati BuildFromXml(System.Xml.XmlNode pNode)
		{
            List4LanguageAllegati aRes = null;
			if (pNode != null)
			{
                aRes = new List4LanguageAllegati();

				System.Xml.XmlAttribute aAttrib = pNode.Attributes[XML_USAGE];
				aRes.Usage = int.Parse(aAttrib.Value);

				// Takes the first child as the Languages element, matching the layout GetXml
				// writes. With no children the indexer returns null, and the result holds only
				// Usage.
				System.Xml.XmlNode aLangs = pNode.ChildNodes[0];
				if (aLangs != null)
				{
					foreach (System.Xml.XmlNode aLang in aLangs.ChildNodes)
					{
						aRes.Add(aLang.Name, List4LanguageAllegati.DocInstance.BuildFromXml(aLang));
					}
				}
			}

			return aRes;
		}

		/// <summary>
		/// Clones each DocInstance too, so entries are not shared. Usage is not copied and stays 0
		/// in the result.
		/// </summary>
		public List4LanguageAllegati Clone()
		{
			List4LanguageAllegati aRes = new List4LanguageAllegati();
			foreach( string key in this.Keys ) 
				aRes.Add( key, this[key].Clone() );
			return aRes;
		}
		static public string GetDefaultDesc( ProductLanguagesInfo pProductLanguagesInfo, Hashtable pDesc )
		{
			string aGetDesc = null;
			if ( pDesc != null && pDesc.Count > 0 )
			{
				Dictionary<string, string> aDict = new Dictionary<string,string>();
				foreach( string aKey in pDesc.Keys )
				{
					aDict.Add( aKey, (string) pDesc[ aKey ] );
				}

				return GetDefaultDesc(pProductLanguagesInfo, aDict);
			}

			return aGetDesc;
		}

		/// <summary>
		/// Uses the same selection rule as List4Language.GetDefaultDesc: the default language
		/// first, else the first enumerated entry, else null.
		/// </summary>
		static public string GetDefaultDesc( ProductLanguagesInfo pProductLanguagesInfo, Dictionary<string,string> pDesc )
		{
			string aGetDesc = null;
			if ( pDesc != null && pDesc.Count > 0 )
			{
				if ( pDesc.ContainsKey( pProductLanguagesInfo.DefaultLanguage ) )
					aGetDesc = pDesc[ pProductLanguagesInfo.DefaultLanguage ];
				else
				{
					foreach( string aLang in pDesc.Keys )
					{
						aGetDesc = pDesc[ aLang ];
						break;
					}
				}
			}
			return aGetDesc;
		}

	}


	/// <summary>
	/// Maps a group key, built by GetKey, to that group's List4LanguageAllegati, and holds an
	/// optional Group number of its own.
	/// </summary>
	public class GroupList4Language : Dictionary<string,List4LanguageAllegati>
	{
		public const string XML_ROOT  = "Group";
		public const string XML_GROUP = "Group";
		public const string XML_USAGE = "Usage";
		public const string KEY_GROUP = "G";
		private const string KEY_NOGROUP = "nogroup";


		/// <summary>
		/// Reads and writes through the NullableInt field _group.
		/// </summary>
		public int? Group
		{
			get { return _group.Get(); }
			set { _group.Set(value); }
		}

		/// <summary>
		/// Builds the dictionary key for a group: 5 gives "G5" and null gives "nogroup". Both forms
		/// are usable as XML element names in GetXml.
		/// </summary>
		public static string GetKey( int? pGroup )
		{
			if ( pGroup.HasValue )
				return KEY_GROUP + pGroup.Value;

			return KEY_NOGROUP;
		}


		/// <summary>
		/// Writes a Group root element with one child per key. Each child is the
		/// List4LanguageAllegati XML named after the key, plus a Group attribute repeating that
		/// key.
		/// </summary>
		public System.Xml.XmlNode GetXml(System.Xml.XmlDocument pDoc)
		{
			System.Xml.XmlNode aNode = pDoc.CreateElement(XML_ROOT);
			
			foreach (string aKey in this.Keys)
			{
				System.Xml.XmlNode aGroupNode = this[aKey].GetXml(pDoc, aKey);;
				System.Xml.XmlAttribute aAttrib = pDoc.CreateAttribute(XML_GROUP);
				aAttrib.Value = aKey.ToString();
				aGroupNode.Attributes.Append(aAttrib);

				aNode.AppendChild( aGroupNode );
			}

			return aNode;
		}



		/// <summary>
		/// Keys come back from the child element names, not from their Group attribute. Each child
		/// must carry the Usage attribute that List4LanguageAllegati.BuildFromXml parses. A null
		/// node gives null.
		/// </summary>
		public GroupList4Language BuildFromXml(System.Xml.XmlNode pNode)
		{
			GroupList4Language aRes = null;
			if (pNode != null)
			{
				aRes = new GroupList4Language();

				foreach (System.Xml.XmlNode aGroup in pNode.ChildNodes)
				{
					aRes.Add(aGroup.Name, List4LanguageAllegati.BuildFromXml(aGroup));
				}
			}

			return aRes;
		}

		/// <summary>
		/// Deep-copies each group's entries; the Group property is not carried over.
		/// </summary>
		public GroupList4Language Clone()
		{
			GroupList4Language aRes = new GroupList4Language();
			foreach( string key in this.Keys ) 
				aRes.Add( key, this[key].Clone() );
			return aRes;
		}
		static public string GetDefaultDesc( ProductLanguagesInfo pProductLanguagesInfo, Hashtable pDesc )
		{
			string aGetDesc = null;
			if ( pDesc != null && pDesc.Count > 0 )
			{
				Dictionary<string, string> aDict = new Dictionary<string,string>();
				foreach( string aKey in pDesc.Keys )
				{
					aDict.Add( aKey, (string) pDesc[ aKey ] );
				}

				return GetDefaultDesc(pProductLanguagesInfo, aDict);
			}

			return aGetDesc;
		}

		/// <summary>
		/// Same rule as the other GetDefaultDesc overloads: the default language, else the first
		/// enumerated entry, else null.
		/// </summary>
		static public string GetDefaultDesc( ProductLanguagesInfo pProductLanguagesInfo, Dictionary<string,string> pDesc )
		{
			string aGetDesc = null;
			if ( pDesc != null && pDesc.Count > 0 )
			{
				if ( pDesc.ContainsKey( pProductLanguagesInfo.DefaultLanguage ) )
					aGetDesc = pDesc[ pProductLanguagesInfo.DefaultLanguage ];
				else
				{
					foreach( string aLang in pDesc.Keys )
					{
						aGetDesc = pDesc[ aLang ];
						break;
					}
				}
			}
			return aGetDesc;
		}

		/// <summary>
		/// Flattens all groups into one list, group by group in key enumeration order. The
		/// DocInstance objects are the same references held in the dictionaries, not copies.
		/// </summary>
		public List<List4LanguageAllegati.DocInstance> GetAsList()
		{
			List<List4LanguageAllegati.DocInstance> aRes = new List<List4LanguageAllegati.DocInstance>();
			List4LanguageAllegati aList;
			foreach (string aKey in this.Keys)
			{
				aList = this[aKey];
				foreach( string aKey2 in aList.Keys )
				{
					aRes.Add( aList[aKey2] );
				}
			}
			return aRes;
		}

		private NullableInt _group = new NullableInt();
	}

	#region CheckImportModello
	/// <summary>
	/// Import-check record holding Nome, the Tema and Argomento ids and descriptions, Bookmark,
	/// Databank, and two List4Language sets, Desc and VersionDesc.
	/// </summary>
	[Serializable]
	public class CheckImportModello
	{
		private string	_nome				= null;
		private string	_descrArgomento		= null; 
		private string	_descrTema			= null;
		private string	_idTema				= null;
		private string	_idArgomento		= null;
		private List4Language _descs			= new List4Language();
		private List4Language _verdescs		= new List4Language();
				
		private string	_bookmark		= null;
		private string	_databank		= null;
				
		/// <summary>
		/// Desc and VersionDesc are cloned so the copy can be edited on its own.
		/// </summary>
		public CheckImportModello Clone()
		{
			// Desc and VersionDesc must not be null here, since Clone is called on each of them.
			return new CheckImportModello() 
				{ Nome = this.Nome,
				  DescrArgomento = this.DescrArgomento,
				  DescrTema = this.DescrTema,
				  IdArgomento = this.IdArgomento,
				  IdTema = this.IdTema,
				  Desc = this.Desc.Clone(),
				  VersionDesc = this.VersionDesc.Clone(),
				  Bookmark = this.Bookmark,
				  Databank = this.Databank };
		}

		#region Properties

		public string Nome
		{
			get{ return this._nome; }
			set{ this._nome = value ; }
		}

		public string DescrArgomento 
		{
			get{ return this._descrArgomento; }
			set{ this._descrArgomento = value ; }
		}

		public string DescrTema
		{
			get{ return this._descrTema; }
			set{ this._descrTema = value ; }
		}


		public string IdTema
		{
			get{ return this._idTema; }
			set{ this._idTema = value ; }
		}

		public string IdArgomento
		{
			get{ return this._idArgomento; }
			set{ this._idArgomento = value ; }
		}

		public List4Language Desc
		{
			get{ return this._descs; }
			set{ this._descs = value ; }
		}
		public List4Language VersionDesc
		{
			get{ return this._verdescs; }
			set{ this._verdescs = value ; }
		}

		public string Bookmark
		{
			get{ return this._bookmark; }
			set{ this._bookmark = value ; }
		}

		public string Databank
		{
			get{ return this._databank; }
			set{ this._databank = value ; }
		}
		#endregion
	}
	#endregion

	#region CheckImportAttivita
	/// <summary>
	/// Import-check record with two ids, Sequenza, Bookmark, Databank and one List4Language Desc.
	/// </summary>
	[Serializable]
	public class CheckImportAttivita
	{
		private int		_id;
		private int		_modelloId;
		private int		_sequenza;
		private List4Language _descs			= new List4Language();
		private string	_bookmark			= null;
		private string	_databank			= null;

		#region Properties

		public int Id 
		{
			get{ return this._modelloId; }
			set{ this._modelloId = value ; }
		}

		public int ModelloId 
		{
			get{ return this._id; }
			set{ this._id = value ; }
		}

		public int Sequenza
		{
			get{ return this._sequenza; }
			set{ this._sequenza = value ; }
		}
		public List4Language Desc 
		{
			get{ return this._descs; }
			set{ this._descs = value ; }
		}



		public string Bookmark
		{
			get{ return this._bookmark; }
			set{ this._bookmark = value ; }
		}

		public string Databank
		{
			get{ return this._databank; }
			set{ this._databank = value ; }
		}
		#endregion
		public CheckImportAttivita Clone()
		{
			// Desc is cloned, so it must not be null; the copy gets its own description
			// dictionary.
			return new CheckImportAttivita() {Id = this.Id,
											  ModelloId = this.ModelloId,
											  Sequenza = this.Sequenza,
											  Desc = this.Desc.Clone(),
											  Bookmark = this.Bookmark, 
											  Databank = this.Databank};
		}
	}
	#endregion

	#region CheckImportLavoro
	/// <summary>
	/// Import-check record with three ids, Sequenza, operation and Scadenza strings, Bookmark,
	/// Databank, Altindex and one List4Language Desc.
	/// </summary>
	[Serializable]
	public class CheckImportLavoro
	{
		private int		_id; //ID Lavoro in SDIR
		private int		_modelloId; //ID modello in SDIR
		private int		_attivitaId; //ID attivita in SDIR
		private int		_sequenza;
		private string	_operationName			= null;
		private string	_scadenzaXlsNorm			= null;
		private string	_scadenzaXlsOper			= null;
		private List4Language _descs			= new List4Language();
		private string	_bookmark			= null;
		private string	_databank			= null;
		private string	_altindex			= null;
		#region Properties

		public int ModelloId 
		{
			get{ return this._modelloId; }
			set{ this._modelloId = value ; }
		}
		public int Id 
		{
			get{ return this._id; }
			set{ this._id = value ; }
		}

		public int AttivitaId 
		{
			get{ return this._attivitaId; }
			set{ this._attivitaId = value ; }
		}

		public int Sequenza
		{
			get{ return this._sequenza; }
			set{ this._sequenza = value ; }
		}

		public string OperationName
		{
			get{ return this._operationName; }
			set{ this._operationName = value ; }
		}

		public string ScadenzaXlsNorm 
		{
			get{ return this._scadenzaXlsNorm; }
			set{ this._scadenzaXlsNorm = value ; }
		}
		public string ScadenzaXlsOper 
		{
			get{ return this._scadenzaXlsOper; }
			set{ this._scadenzaXlsOper = value ; }
		}

		public List4Language Desc 
		{
			get{ return this._descs; }
			set{ this._descs = value ; }
		}

		public string Bookmark
		{
			get{ return this._bookmark; }
			set{ this._bookmark = value ; }
		}

		public string Databank
		{
			get{ return this._databank; }
			set{ this._databank = value ; }
		}
		public string Altindex
		{
			get{ return this._altindex; }
			set{ this._altindex = value ; }
		}
		#endregion

		public CheckImportLavoro Clone()
		{
			// Copies every property and clones Desc, which must not be null.
			return new CheckImportLavoro() {Id = this.Id,
											  ModelloId = this.ModelloId,
											  AttivitaId = this.AttivitaId,
											  Sequenza = this.Sequenza,
											  OperationName = this.OperationName,
											  ScadenzaXlsNorm = this.ScadenzaXlsNorm,
											  ScadenzaXlsOper = this.ScadenzaXlsOper,
											  Desc = this.Desc.Clone(),
											  Bookmark = this.Bookmark, 
											  Databank = this.Databank,
											  Altindex = this.Altindex};
		}

	}
	#endregion
}
