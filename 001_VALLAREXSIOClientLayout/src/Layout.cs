using System.IO;
using VALLAREX.ExceptionHandlers;

namespace VALLAREX.SIO.Client.Layout
{
    /// <summary>
    /// Implementa una struttura base di tipo formato.
    /// </summary>
    public abstract class Layout : ILayout, ILayoutIdentifier
	{
		#region ATTRIBUTI INTERNI
		protected string _project;
		protected string _id;
		protected string _version;
		/// <summary>
		/// Stays null when the form is built without a stream, and GetLayoutAsStream then returns
		/// null.
		/// </summary>
		protected Stream _stream = null;
		#endregion

		#region COSTRUTTORI
	  
		/// <summary>
		/// Il costruttore senza argomenti della classe di base
		/// e' vuoto.
		/// </summary>
		public Layout()
		{

		}

		/// <summary>
		/// Al costruttore possono essere passati progetto, identificativo e versione del formato
		/// </summary>
		public Layout(string pProject, string pId, string pVersion)
		{
			_project = pProject;
			_id = pId;
			_version = pVersion;
		}

		/// <summary>
		/// Al costruttore puo' essere passato stream di input al formato
		/// </summary>
		public Layout(string pProject, string pId, string pVersion, Stream pStream)
		{
			_project = pProject;
			_id = pId;
			_version = pVersion;
			_stream = pStream;
		}
		#endregion

		#region METODI
		/// <summary>
		/// Chiusura del formato. Implementazione vuota.
		/// </summary>
		public void Close()
		{

		}

		public Stream GetLayoutAsStream()
		{
			return _stream;
		}

		public string GetProject()
		{
			return _project;
		}

		public string GetId()
		{
			return _id;
		}

		public string GetVersion()
		{
			return _version;
		}

		public abstract IField GetField(string pName);

		public abstract IField GetField(int pFieldIndex);

		public abstract int GetFieldIndex(string pName);

		public abstract string GetCaption();
		#endregion
	}
}
