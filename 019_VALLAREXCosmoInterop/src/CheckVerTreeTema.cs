/*
 * Forms the top level of the version-check tree: a Tema with a name, a version list and
 * CheckVerTreeArgomento children. GetXml nests the whole tree: Tema holds Versions and Argomento
 * elements, and each Argomento holds Versions and Modello elements. BuildFromXml walks the same
 * nesting back down through the Argomento and Modello builders.
 */
using System;
using System.Xml;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// CheckVerTreeTema
	/// checking import flavour version of a Tema
	/// </summary>
	[Serializable]
	public class CheckVerTreeTema : CheckVerImport
	{

		#region xml
		public const string XML_ROOT="Tema";
		public const string XML_FIELD_NAME="Name";
		#endregion

		public CheckVerTreeTema( CheckImportVersionList pVersionList )
		{
			if( pVersionList != null )
				_versionList = pVersionList.CloneId(CheckImportVersion.VersionTypeEnum.treeTema);
		}

		/// <summary>
		/// pTemaId becomes Nome, and it is set after the chained constructor has copied the version
		/// list.
		/// </summary>
		public CheckVerTreeTema( CheckImportVersionList pVersionList, string pTemaId ) : this( pVersionList )
		{
			Nome = pTemaId;
		}
		string _nome;
		public string Nome
		{
			get { return _nome;}
			set { _nome = value;}
		}

		CheckVerTreeArgomentoList _argomenti= new CheckVerTreeArgomentoList();
		public CheckVerTreeArgomentoList Argomenti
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
			foreach( CheckVerTreeArgomento itemArgomento in _argomenti )
				node.AppendChild( itemArgomento.GetXml( pDoc ) );

			return node;
		}


		public static new CheckVerTreeTema BuildFromXml( XmlNode pNode )
		{
			CheckVerTreeTema rtn = new CheckVerTreeTema( null );

			XmlAttribute att = pNode.Attributes[ XML_FIELD_NAME];
			if( att != null )
				rtn._nome = att.Value;

			// Element names must match exactly, "Versions" and "Argomento". A Modello placed
			// directly under Tema, or any other child, is skipped.
			foreach( XmlNode child in pNode.ChildNodes )
			{
				if( child.Name == "Versions" )
					rtn.Versions = CheckImportVersionList.BuildFromXml( child );
				else if( child.Name == CheckVerTreeArgomento.XML_ROOT )
					rtn.Argomenti.Add( CheckVerTreeArgomento.BuildFromXml( child ));
			}
			return rtn;
		}

		public override object Clone(System.Collections.ArrayList pVersionList, System.Collections.ArrayList pFilterList)
		{
			return null;
		}
	}

	[Serializable]
	public class CheckVerTreeTemaList : ArrayList
	{
		public CheckVerTreeTema FindVersion( string tema )
		{
			// Returns the first item whose Nome equals tema by ordinal comparison, or null when
			// none does.
			CheckVerTreeTema rtn = null;
			foreach( CheckVerTreeTema item in this )
			{
				if( item.Nome == tema )
				{
					rtn = item;
					break;
				}
			}
			return rtn;
		}
	}

}
