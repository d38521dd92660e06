/*
 * Represents an Argomento node in a version-check tree: its name, its own version list and the
 * Modello nodes under it. GetXml writes an "Argomento" element with a Name attribute, then the
 * version list, then one child per modello. BuildFromXml reads that same shape back. Temi is kept
 * in memory only and is never written or read.
 */
using System;
using System.Collections;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// CheckVerTreeArgomento
	/// checking import flavour version of an Argomento
	/// </summary>
	[Serializable]
	public class CheckVerTreeArgomento : CheckVerImport
	{
		#region xml
		public const string XML_ROOT="Argomento";
		public const string XML_FIELD_NAME="Name";
		#endregion

		/// <summary>
		/// A non-null list is copied through CloneId limited to the treeArgom type. A null list
		/// leaves the version list unset; BuildFromXml depends on this before it assigns Versions
		/// from the XML.
		/// </summary>
		public CheckVerTreeArgomento( CheckImportVersionList pVersionList )
		{
			if( pVersionList != null )
				_versionList = pVersionList.CloneId(CheckImportVersion.VersionTypeEnum.treeArgom);
		}
		public CheckVerTreeArgomento( CheckImportVersionList pVersionList, string pName ) : this( pVersionList )
		{
			_nome = pName;
		}
		
		string _nome;
		public string Nome
		{
			get { return _nome;}
			set { _nome = value;}
		}


		ArrayList _temi = new ArrayList();
		public ArrayList Temi
		{
			get {return _temi;}
			set{ _temi = value;}
		}

		CheckVerTreeModelloList _modelli = new CheckVerTreeModelloList();
		public CheckVerTreeModelloList Modelli
		{
			get { return _modelli;}
			set { _modelli = value;}
		}

		public XmlNode GetXml( XmlDocument pDoc )
		{
			XmlNode node = pDoc.CreateElement( XML_ROOT );

			XmlAttribute att = pDoc.CreateAttribute( XML_FIELD_NAME );
			att.Value = Nome;
			node.Attributes.Append( att );

			node.AppendChild( _versionList.GetXml( pDoc ) );

			foreach( CheckVerTreeModello itemModello in _modelli )
				node.AppendChild( itemModello.GetXml( pDoc ) );

			return node;
		}


		public static new CheckVerTreeArgomento BuildFromXml( XmlNode pNode )
		{
			CheckVerTreeArgomento rtn = new CheckVerTreeArgomento( null );

			XmlAttribute att = pNode.Attributes[ XML_FIELD_NAME];
			if( att != null )
				rtn._nome = att.Value;

			// A child named "Versions" replaces the version list, and "Modello" children are
			// parsed and appended in document order. Any other child is skipped, so the version
			// list element must carry exactly that name to be restored.
			foreach( XmlNode child in pNode.ChildNodes )
			{
				if( child.Name == "Versions" )
					rtn.Versions = CheckImportVersionList.BuildFromXml( child );
				else if( child.Name == CheckVerTreeModello.XML_ROOT )
					rtn.Modelli.Add( CheckVerTreeModello.BuildFromXml( child ));
			}
			return rtn;
		}

		
		public override object Clone(System.Collections.ArrayList pVersionList, System.Collections.ArrayList pFilterList)
		{
			return null;
		}
	}

	[Serializable]
	public class CheckVerTreeArgomentoList : ArrayList
	{
		public CheckVerTreeArgomento FindVersion( string pName )
		{
			// Scans the list in order and returns the first item whose Nome equals pName by
			// ordinal comparison, or null when none does. Every element must be a
			// CheckVerTreeArgomento, or the loop's cast throws.
			CheckVerTreeArgomento rtn = null;
			foreach( CheckVerTreeArgomento item in this )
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
