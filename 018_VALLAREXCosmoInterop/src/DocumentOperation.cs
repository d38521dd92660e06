/*
 * Describes an operation that opens a document identified by file name. It can be built empty,
 * with just a file name, or with an ID and description passed on to OperationBase. ToXml writes it
 * as a document element holding a filename child; reading from XML is not supported.
 */
using System;

using System.ServiceModel;
using System.Xml;
using VALLAREX.Utils ;
using VALLAREX.Utils.Trace ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Descrive un'operazione di apertura documento
	/// </summary>
	[System.Serializable]
	public class DocumentOperation :OperationBase
	{
		/// <summary>
		/// il nome del documento
		/// </summary>
		string _filename = string.Empty;

		/// <summary>
		/// Costruttore. Chiama il costruttore dell'istanza base
		/// </summary>
		
		public  DocumentOperation():base()
		{

		}

		/// <summary>
		/// Only the file name is set here; ID and description keep whatever the base constructor
		/// gives them.
		/// </summary>
		public  DocumentOperation(string pFileName):base()
		{
			Constructor(pFileName);
		}

		public DocumentOperation(int pId, string pDescriprion, string pFileName):base(pId,pDescriprion)
		{
			Constructor(pFileName);
		}
		private void Constructor(string pFileName)
		{
			this._filename =pFileName;
		}
		/// <summary>
		/// Costruisce il tipo di istanza
		/// </summary>
		public override OperationType Type
		{
			get{return OperationType.Document;}
		}
		
		/// <summary>
		/// Recupera il nome del documento
		/// </summary>
		public string FileName
		{
			get
			{
				return _filename ;
			}
			set
			{
				_filename  = value;
			}
		}
		#region Xml

		/// <summary>
		/// Always throws NotSupportedException, so a DocumentOperation can only be written to XML,
		/// never read back.
		/// </summary>
		public override OperationBase FromXml(XmlNode pNode)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Crea il nodo &lt;document&gt; dell'xml commands.
		/// </summary>
		/// <param name="pDoc">Il docuemnto interessato</param>
		/// <returns>Il nodo da aggiungere all'xml</returns>
		public override XmlNode ToXml(XmlDocument pDoc)
		{
			// Unlike the other operations, no enabled attribute is written, so the element carries
			// only the file name.
			XmlNode root = pDoc.CreateElement("document");
			XmlNode filename = root.AppendChild(pDoc.CreateElement("filename"));
			filename.AppendChild(pDoc.CreateTextNode(_filename));
			return root;
		}
#endregion
	}
}
