/*
 * Represents a Modello leaf of the version-check tree: a name plus its own version list. It
 * serializes to a "Modello" element with a Name attribute and the version list, and BuildFromXml
 * restores only those two parts, so Argomenti lives in memory only. CheckVerTreeModelloList finds
 * a node by name.
 */
using System;
using System.Xml;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// CheckVerTreeModello
	/// checking import flavour version of a modello
	/// </summary>
	[Serializable]
	public class CheckVerTreeModello : CheckVerImport
	{
		#region xml
		public const string XML_ROOT="Modello";
		public const string XML_FIELD_NAME="Name";

		#endregion

		/// <summary>
		/// BuildFromXml passes null, which leaves the version list unset until the XML supplies
		/// one. Otherwise the list is copied through CloneId, limited to the treeModello type.
		/// </summary>
		public CheckVerTreeModello(CheckImportVersionList pVersionList)
		{
			if( pVersionList != null )
				_versionList = pVersionList.CloneId(CheckImportVersion.VersionTypeEnum.treeModello);
		}

		public CheckVerTreeModello(CheckImportVersionList pVersionList, string pName) : this( pVersionList )
		{
			_nome = pName;
		}

		string _nome;
		public string Nome
		{
			get { return _nome;}
			set { _nome = value;}
		}

		ArrayList _argomenti = new ArrayList();
		public ArrayList Argomenti
		{
			get { return _argomenti;}
			set { _argomenti = value;}
		}
	
		public XmlNode GetXml( XmlDocument pDoc )
		{
			XmlNode node = pDoc.CreateElement( XML_ROOT );

			XmlAttribute att = pDoc.CreateAttribute( XML_FIELD_NAME );
			att.Value = Nome;
			node.Attributes.Append( att );

			node.AppendChild( _versionList.GetXml( pDoc ) );

			return node;
		}


		public static new CheckVerTreeModello BuildFromXml( XmlNode pNode )
		{
			CheckVerTreeModello  rtn = new CheckVerTreeModello( null );

			XmlAttribute att = pNode.Attributes[ XML_FIELD_NAME];
			if( att != null )
				rtn.Nome = att.Value;

			// Only a child named "Versions" is read; any other child, such as an Argomento, is
			// ignored.
			foreach( XmlNode child in pNode.ChildNodes )
				if( child.Name == "Versions" )
					rtn.Versions = CheckImportVersionList.BuildFromXml( child );

			return rtn;
		}

		/// <summary>
		/// Returns null whatever lists are passed in.
		/// </summary>
		public override object Clone(System.Collections.ArrayList pVersionList, System.Collections.ArrayList pFilterList)
		{
			return null;
		}
	}

	[Serializable]
	public class CheckVerTreeModelloList : ArrayList
	{
		public CheckVerTreeModello FindVersion( string pName )
		{
			// Returns the first item whose Nome equals pName by ordinal comparison, or null. Items
			// that are not CheckVerTreeModello make the cast throw.
			CheckVerTreeModello rtn = null;
			foreach( CheckVerTreeModello item in this )
			{
				if( item.Nome == pName )
				{
					rtn = item;
					break;
				}
			}
			return rtn;
		}
	}
}
